/// <summary>
/// 本地字串 id.
/// </summary>
public enum TEXT_PACK_MSG
{
	ROULETTE_LACK_MONEY = 2011,
}

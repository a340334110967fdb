/// <summary>
/// 本地字串 id.
/// </summary>
public enum EnumMessageId
{
	ANNOUNCEMENT_POISON_2010 = 2010,
}

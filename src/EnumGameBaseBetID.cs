/// <summary>
/// 桌類遊戲的基本機台 id.
/// </summary>
public enum EnumGameBaseBetID
{
	BET_BASE_ROULETTE = 10000,
	BET_BASE_BJ = 20000,
	BET_BASE_POKER = 30000,
	BET_BASE_BINGO = 60000,
}

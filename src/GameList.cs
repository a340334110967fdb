/// <summary>
/// 大廳2 的桌類遊戲 (基本機台 id).
/// </summary>
public enum GameList
{
	ROULETTE = EnumGameBaseBetID.BET_BASE_ROULETTE,
	BLACKJACK = EnumGameBaseBetID.BET_BASE_BJ,
}

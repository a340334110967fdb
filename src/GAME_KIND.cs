/// <summary>
/// 桌類遊戲的遊戲 id.
/// </summary>
public enum GAME_KIND
{
	GI_BLACKJACK = DefGameID.BLACKJACK,
	GI_ROULETTE = DefGameID.ROULETTE,
}

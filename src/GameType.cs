/// <summary>
/// Game types by game id.
/// </summary>
public static class GameType
{
	public enum GAME_TYPE
	{
		BACCARAT = DefGameID.BLACKJACK,
	}
}

/// <summary>
/// LobbyTableSubject 的通知代碼.
/// </summary>
public static class LobbyTableEvent
{
	public const int UPDATE_ITEM_IMAGE = 1017;
	public const int ADD_GAME_GAMBLER = 1018;
}

/// <summary>
/// GameStateSubject 的通知代碼.
/// </summary>
public static class GameStateEvent
{
	public const int GAMSTATE_NORMAL_FSEXIT = 1200;
	public const int GAMSTATE_ERROR_CLOSENETWORKSEND = 1201;
}

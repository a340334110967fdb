/// <summary>
/// Lobby buttons the server can switch off (sent with CommonEvent.LOBBYBUTTONSTATE / LobbyTableEvent).
/// </summary>
class DefLobbyData
{
	public const int DAILY_RANK = 1;
	public const int HORSERACING_ITEM = 2;
	public const int LOBBY_BOX = 3;
	public const int LOBBY_MAXBET = 4;
}

/// <summary>
/// LobbyTableSubject 的通知代碼.
/// </summary>
public enum EnumLobbySubjet
{
	LOBBY_SUBJECT_ADD_TABLE = DefLobbyEvt.CanOpenGame,	// 機台開放 (bet id)
}

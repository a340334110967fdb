/// <summary>
/// LobbyTableSubject 的通知代碼.
/// </summary>
public enum LobbyTableMsgCode
{
	ON_VIP_LEVELUP = 1036,
	ON_CUR_GAME_CONFIG_CLOSE_FOR_NEW_GAME_OPEN = 1037,
	ON_CUR_GAME_CONFIG_CLOSE = 1038,
}

/// <summary>
/// LobbyTableSubject 的通知代碼.
/// </summary>
public enum LobbyTableMsgCode
{
	ON_VIP_LEVELUP = CommonNotify.UNLOCKED_LEVEL_OBSV_E,	// the VIP lobby unlocks the machine (bet id) on it
	ON_CUR_GAME_CONFIG_CLOSE_FOR_NEW_GAME_OPEN = LobbyTableSubject.NotifyKind_SetTableComingSoon,	// the lobby checks the game's (bet id) tile open, as DefLobbyEvt.CheckOpenGameButton
	ON_CUR_GAME_CONFIG_CLOSE = 1038,
}

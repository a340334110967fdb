/// <summary>
/// 大廳用的 LobbyTableSubject 通知代碼.
/// </summary>
public static class DefLobbyEvt
{
	public const int OnDownloading = CommonNotify.DOWNLOAD_PROGRESS;
	public const int OnFinishDownLoad = CommonNotify.DOWNLOAD_COMPLETE;
	public const int OnLv = CommonNotify.UNLOCKED_LEVEL_OBSV_E;
	public const int CanOpenGame = LobbyTableSubject.NotifyKind_SetTableVisible;
	public const int CheckOpenGameButton = LobbyTableSubject.NotifyKind_SetTableComingSoon;
	public const int ACTIVITY_ON = 1024;
	public const int OPEN_SLOTLOBBY = 1025;
	public const int BACK_OPEN_SLOTLOBBY = LobbyTableSubject.NotifyKind_BackLobby1;	// the top bar's back to the lobby (last_house 0)
	public const int OPEN_HOUSELOBBY = LobbyTableSubject.NotifyKind_GoVipLobby;	// the VIP room, which the top bar's back (last_house 3) also asks for
	public const int TIME_TICK = 1028;
	public const int OPEN_BINGOLOBBY = LobbyTableSubject.NotifyKind_BingoInfo;	// with the bingo game id (60000), as the downloaded bingo's activity sends it
	public const int OpenSlotLobby = LobbyTableSubject.NotifyKind_Slot;	// the slot room's panel (cs_ngui_select_table_slot) shows on it too
	public const int OpenCircleSlotsLobby = LobbyTableSubject.NotifyKind_Mario;	// likewise the Little Mary room's (cs_ngui_select_table_mario)
	public const int OPEN_VIPLOBBY = OPEN_HOUSELOBBY;	// the lobby reads it as OPEN_HOUSELOBBY (VIP room)
	public const int OPENSLOTLOBBY = BACK_OPEN_SLOTLOBBY;	// the lobby reads it as BACK_OPEN_SLOTLOBBY (back from the VIP room)
	public const int OpenRoom = LobbyTableSubject.NotifyKind_GoLobby2;	// the card games' room list, the lobby's second level (the SNS bar hides on it)
}

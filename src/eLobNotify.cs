/// <summary>
/// 俱樂部機台選單收到的 LobbyTableSubject 通知代碼.
/// </summary>
public enum eLobNotify
{
	UPDATE_DOWNLOAD_STATE = LobbyTableSubject.NotifyKind_Progress,		// 下載進度 (slot id, 進度, 完成)
	UPDATE_BG = (int)EnumLobbySubjet.LOBBY_SUBJECT_ADD_TABLE,				// 機台開放 (bet id)
	UPDATE_TABLE_INFO = 1039,
	LOCK_BG = 1040,														// 機台上鎖 (bet id)
	UNLOCK_BG = 1041,													// 機台解鎖 (bet id)
}

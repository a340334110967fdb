/// <summary>
/// 競賽視窗收到與送出的通知代碼 (TournamentSubject, LobbyTableSubject, CommonSubject, ClubSubject).
/// </summary>
public enum E_NotifyID
{
	// TournamentSubject
	tournament_time_update = TournamentSubject.NotifyKind_UpdateInfo,
	tournament_score_update = TournamentSubject.NotifyKind_UpdateSelf,
	on_slot_lobby_rank_msg = TournamentSubject.NotifyKind_MsgReward,
	/// <summary>
	/// This shares NotifyKind_LuckyStarStart with ENUM_NOTIFY_KIND.TOURNAMENT_LUCKY_STATE_UPDATE,
	/// so both windows react to the same notice.
	/// </summary>
	nitify_luckyStar_flash_change = TournamentSubject.NotifyKind_LuckyStarStart,
	on_tournament_updateEnd = TournamentSubject.NotifyKind_UpdateTurnAward,	// 排名更新完成
	tournament_close = TournamentSubject.NotifyKind_CleanTurnAward,			// 競賽結束

	// LobbyTableSubject
	on_table_cacheDataDownload = LobbyTableSubject.NotifyKind_Progress,
	/// <summary>
	/// A failed download arrives as its own kind, separate from the progress notice whose arguments
	/// E_MSG_TYPE indexes.
	/// </summary>
	on_table_cancelDownload = LobbyTableSubject.NotifyKind_DownloadFailed,
	on_table_reCheckLockStatus = LobbyTableSubject.NotifyKind_SetLuck,
	on_tournament_btn_game_visible = LobbyTableSubject.NotifyKind_SetTableVisible,
	on_tournament_btn_game_add = LobbyTableSubject.NotifyKind_SetSTActive,

	// CommonSubject / ClubSubject
	on_u_profile = CommonNotify.COME_INTO_PLAYER_INFO,
	/// <summary>
	/// Opening another player's profile and opening another club come from different sources,
	/// CommonNotify and ClubSubject.
	/// </summary>
	on_club_profile = ClubSubject.NotifyKind_OpenOthersClub,
}

/// <summary>
/// 幸運星視窗收到與送出的 TournamentSubject 通知代碼.
/// </summary>
public enum ENUM_NOTIFY_KIND
{
	/// <summary>
	/// Members take TournamentSubject kinds, so the window's names differ from the subject's. Join
	/// maps to LuckyStarGoLobby.
	/// </summary>
	NOTIFY_CLICK_TOURNAMENT_LUCKY_JOIN = TournamentSubject.NotifyKind_LuckyStarGoLobby,	// 參加: 回大廳
	TOURNAMENT_LUCKY_STATE_UPDATE = TournamentSubject.NotifyKind_LuckyStarStart,
	/// <summary>
	/// Success and error map to the subject's ready and end kinds.
	/// </summary>
	TOURNAMENT_LUCKY_RESULT_SUCCESS = TournamentSubject.NotifyKind_LcukyStarReady,
	TOURNAMENT_LUCKY_RESULT_ERROR = TournamentSubject.NotifyKind_LcukyStarEnd,
	TOURNAMENT_LUCKY_UPDATE_REMAIN_TIME = TournamentSubject.NotifyKind_LuckyStarFreshTime,	// (剩餘秒數)
}

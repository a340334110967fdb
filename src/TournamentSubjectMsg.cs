/// <summary>
/// TournamentSubject 的通知代碼 of the tournament packets.
/// </summary>
public enum TournamentSubjectMsg
{
	UPDATE_NOW_DATA = TournamentSubject.NotifyKind_UpdateInfo,				// 競賽資訊
	UPDATE_PLAYER_DATA = TournamentSubject.NotifyKind_UpdateSelf,			// 自己的分數
	UPDATE_PLAYER_TOTLE_DATA = TournamentSubject.NotifyKind_UpdateSelfInfo,	// 自己的排名
	UPDATE_TOURNAMENT_OVER_DATA = TournamentSubject.NotifyKind_UpdateOverRall,	// 總排名
	UPDATE_LUCKATSTAR_MARK = TournamentSubject.NotifyKind_LuckyStarFreshTime,	// 幸運星剩餘秒數
}

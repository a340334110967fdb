/// <summary>
/// TournamentSubject 的通知代碼 of the tournament main commands.
/// </summary>
public static class TournamentEvent
{
	public const int OUEERYST_STATE = TournamentSubject.NotifyKind_UpdateTurnAward;		// 賽馬競賽狀態更新
	public const int NOW_TIME = TournamentSubject.NotifyKind_LuckyStarStart;				// 幸運星倒數中
	public const int OVERTIME_2_BE_COMING_SOON = TournamentSubject.NotifyKind_LcukyStarReady;	// 幸運星即將結束
	public const int OVER_DELETE = TournamentSubject.NotifyKind_LcukyStarEnd;				// 幸運星關閉
}

/// <summary>
/// DailyLoginSubject 的通知代碼 of the daily login wheel's main-command results.
/// </summary>
public static class DailyLoginceEvent
{
	public const int DAILYLOGIN_TURNTABLERESULT = DailyLoginSubject.NotifyKind_Reward_id;	// 轉盤結果 (獎項)
	public const int DAILYLOGIN_VOTE = DailyLoginSubject.NotifyKind_GetReward;				// 領取結果 (id, 狀態)
	public const int DAILYLOGIN_TURNTABLECLOSE = DailyLoginSubject.NotifyKind_IsOpen;		// 是否開啟 (bool)
}

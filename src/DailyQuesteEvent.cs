/// <summary>
/// DailyQuestSubject 的通知代碼 of the daily quest's main-command results.
/// </summary>
public static class DailyQuesteEvent
{
	public const int DAILYQUEST_DRAW = DailyQuestSubject.NotifyKind_GetReward;	// 領取獎勵 (save id, 倍數)
}

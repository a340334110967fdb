/// <summary>
/// ActivitySubject 的通知代碼 of the lobby's main commands.
/// </summary>
public static class ActivityEvent
{
	public const int DAILY_RANK_NOTIFY = 1030;	// 每日排行榜領獎狀態更新
}

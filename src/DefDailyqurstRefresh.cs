/// <summary>
/// 每日任務更新.
/// </summary>
public static class DefDailyqurstRefresh
{
	public const int NULL = 0;
}

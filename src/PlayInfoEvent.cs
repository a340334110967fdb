/// <summary>
/// PlayInfoSubject 的通知代碼.
/// </summary>
public static class PlayInfoEvent
{
	public const int REFRESH_CREDIT = 1100;
}

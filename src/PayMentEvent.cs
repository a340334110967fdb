/// <summary>
/// PayMentSubject 的通知代碼.
/// </summary>
public static class PayMentEvent
{
	public const int LUCKY_PAY = 1000;
}

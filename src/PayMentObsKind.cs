/// <summary>
/// PayMentSubject 的通知代碼.
/// </summary>
public enum PayMentObsKind
{
	CHECK_RECEIPT_OK = 1001,
}

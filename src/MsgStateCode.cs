/// <summary>
/// CommonSubject 的通知代碼.
/// </summary>
public enum MsgStateCode
{
	RES_SHARES_END = 1090,
}

/// <summary>
/// CommonSubject 的通知代碼.
/// </summary>
public enum MsgGameStateCode
{
	CLOSE_ALL_CONFIG = 1089,
}

/// <summary>
/// CommonSubject 的通知代碼.
/// </summary>
public static class cs_common_subject_base
{
	public const int SID_UPDATE_LOGIN_DATA_ACK = 1069;
}

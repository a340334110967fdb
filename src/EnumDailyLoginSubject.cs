/// <summary>
/// DailyLoginSubject 的通知代碼 of the daily login info packet.
/// </summary>
public enum EnumDailyLoginSubject
{
	DAILYLOGIN_SUBJECT_GET_INFO = DailyLoginSubject.NotifyKind_SetTimer,	// 剩餘時間
	DAILYLOGIN_SUBJECT_UPDATE = DailyLoginSubject.NotifyKind_SetInfo,		// 天數與獎勵資訊
}

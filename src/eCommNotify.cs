/// <summary>
/// 俱樂部機台選單送出的 CommonSubject 通知代碼.
/// </summary>
public enum eCommNotify
{
	VIP_SLOT_ALERT = CommonSubject.NotifyKind_ShowVipInfo,	// VIP 機台未解鎖: 顯示 VIP 資訊
}

/// <summary>
/// 幸運寶箱視窗收到與送出的 CommonSubject 通知代碼.
/// </summary>
public enum enmCommonNotify
{
	NotifyKind_OnLuckyBoxStateChage = CommonSubject.NotifyKind_IsOpenLuckyBox,			// 活動開關 (1 = 開)
	NotifyKind_OnLuckyBoxShowMsg = CommonSubject.NotifyKind_ShowLuckyBox,				// 開啟視窗
	NotifyKind_OnLuckyBoxPlayerState = CommonSubject.NotifyKind_UpdateLuckyBoxInfo,		// (等級, 積分, 大獎數, 剩餘秒數)
	NotifyKind_OnLuckyBoxBigWinMsg = CommonSubject.NotifyKind_GetLuckyBoxReward,		// 獲得獎勵 (訊息)
	NotifyKind_OnLuckyBoxCloseMsg = 1061,											// 視窗關閉
	NotifyKind_getBigWinShowMsg = CommonSubject.NotifyKind_LuckyBoxBigWinOverCheck,	// 大獎訊息結束
}

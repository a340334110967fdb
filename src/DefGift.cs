/// <summary>
/// 大廳與禮物系統之間的 GiftSubject 通知代碼.
/// </summary>
public static class DefGift
{
	public const int OPEN_GIFT_WINDOW = cs_obs_notify_def.NOTIFY_SYS_GIFT_BACK_SHOP;	// 開啟送禮頁
	public const int GET_COUNT = GiftObs.RecvBtn_setGiftNum;							// 禮物數
}

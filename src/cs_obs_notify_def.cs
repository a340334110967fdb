/// <summary>
/// 禮物視窗收到的 GiftSubject 通知代碼.
/// </summary>
public static class cs_obs_notify_def
{
	/// <summary>
	/// Each code down to here is a GiftSubject notify kind under another name, so a gift window
	/// comparing a notice's kind with it matches what GiftSubject sends, and the values follow
	/// GiftSubject's.
	/// </summary>
	public const int NOTIFY_SYS_GIFT_BACK_SHOP = GiftSubject.NotifyKind_LoadComplete;				// 回到送禮頁
	public const int NOTIFY_SYS_GIFT_CLOSE_INFO = GiftSubject.NotifyKind_HideGiftInfo;
	public const int NOTIFY_SYS_GIFT_RECEIVE_UPDATE = GiftSubject.NotifyKind_ShowReceiveGift;
	public const int NOTIFY_SYS_GIFT_RECEIVE_RESET = GiftSubject.NotifyKind_InitReceiveGift;
	public const int NOTIFY_SYS_GIFT_RECEIVE_ADD = GiftSubject.NotifyKind_AddReceiveGift;
	public const int NOTIFY_SYS_GIFT_RECEIVE_REMOVE = GiftSubject.NotifyKind_RemoveReceiveGift;
	public const int NOTIFY_SYS_GIFT_NOTIFY_NUM = GiftSubject.NotifyKind_UpdateReceiveGiftNum;
	public const int NOTIFY_SYS_GIFT_RECEIVE_UPDATE_TEXT = GiftSubject.NotifyKind_DisplayHandleGiftResultText;
	public const int NOTIFY_SYS_GIFT_RECEIVE_FINISH_BUTTON = GiftSubject.NotifyKind_ReceiveGiftFinish;
	/// <summary>
	/// A fixed number rather than a GiftSubject kind, so it keeps this value whatever GiftSubject's
	/// kinds are.
	/// </summary>
	public const int NOTIFY_SYS_GIFT_SELECT_CLOSE = 1016;
}

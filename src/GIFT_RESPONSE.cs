/// <summary>
/// 送禮失敗的回應 that get their own tip, after cs_gift_def's send acks.
/// </summary>
public static class GIFT_RESPONSE
{
	public const int GIFT_RESPONSE_TARGET_BLACK_LIST = 21;		// 對方無法接收
	public const int GIFT_RESPONSE_NO_SPACE_OVERFLOW = 22;		// 對方空間不足
	public const int GIFT_RESPONSE_MISSING_ITEM = 23;			// 找不到禮物道具
	public const int GIFT_RESPONSE_VOIP_DAILY_SEND_FAIL = 24;	// VIP 每日次數已滿
	public const int GIFT_RESPONSE_DAILY_ASK_DAILY_LIMIT = 25;	// 每日索取已滿
	public const int GIFT_RESPONSE_UNDER_VIP_LEVEL = 26;		// VIP 等級不足
}

/// <summary>
/// 禮物 REASON as the gift system branches on them: cs_gift_def's send reasons.
/// </summary>
public static class GiftReason
{
	public const int reqDailySend = cs_gift_def.GIFTSEND_REASON_DAILYGIFT;	// 每日贈送
	public const int reqDailyAsk = cs_gift_def.GIFTSEND_REASON_ASK;			// 索取
	public const int reqInvite = cs_gift_def.GIFTSEND_REASON_INVITE;		// 好友邀請
}

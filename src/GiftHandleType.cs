/// <summary>
/// 處理禮物的方式: cs_gift_def's handle actions.
/// </summary>
public static class GiftHandleType
{
	public const int giftAccept = cs_gift_def.GIFTHANDLE_ACCEPT;
	public const int giftReject = cs_gift_def.GIFTHANDLE_REJECT;
	public const int giftSendBack = cs_gift_def.GIFTHANDLE_SENDBACK;
}

/// <summary>
/// 大廳收到的好友邀請通知代碼 (GiftSubject).
/// </summary>
public static class DefSNS
{
	public const int SNS_GET_REQ_COUNT = GiftObs.RecvBtn_setFriendRequestGiftNum;	// 好友邀請數
}

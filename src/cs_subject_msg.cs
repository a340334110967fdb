/// <summary>
/// SNSInfoSubject 的通知代碼 of the friend list (cs_game_social).
/// </summary>
public static class cs_subject_msg
{
	public const int MSG_SNS_SYNC_FRIEND_ONLINE_INFO_COMPLETE = SNSInfoSubject.NotifyKind_SetOnlineInfo;	// (acc id)
	public const int MSG_SNS_ADD_FRIEND_INFO_COMPLETE = SNSInfoSubject.NotifyKind_UpdateRecommendFriend;	// 推薦玩家
	public const int MSG_SNS_NEW_FRIEND_COMPLETE = SNSInfoSubject.NotifyKind_UpdateSNSInfo;				// 好友名單變更
}

/// <summary>
/// 共用的通知代碼 (LobbyTableSubject, CommonSubject 的 notify kind).
/// </summary>
public static class CommonNotify
{
	public const int DOWNLOAD_PROGRESS = LobbyTableSubject.NotifyKind_Progress;
	public const int DOWNLOAD_COMPLETE = 1015;
	public const int UNLOCKED_LEVEL_OBSV_E = 1016;
	public const int COME_INTO_PLAYER_INFO = CommonSubject.NotifyKind_ShowBaseInfo;
	public const int DATA_SHOW = CommonSubject.EVENT_ID.COMMON_ID_HEAD_SHOT_INFO;	// cs_main sends the profile, club and achievement data on it
	public const int LEAVE_PLAYER_INFO = 1092;
	public const int NOTICE_UPDATE_RANK = 1093;
	public const int NOTICE_UPDATE_ITEMCARD = CommonSubject.SUBJ_ITEM_CARD_LIST;
	public const int NOTICE_UPDATE_ITEMCARD_INFO = CommonSubject.SUBJ_ITEM_CARD_INFO;
	public const int GET_ITEM_CARD = 1067;
	public const int LEVEL_LIMIT = 1068;
}

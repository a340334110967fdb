/// <summary>
/// 俱樂部中心 (cs_club_control) 與俱樂部週賽送給俱樂部視窗的 ClubSubject 通知代碼.
/// </summary>
public static class cs_ngui_csc_pubMsgHandler
{
	/// <summary>
	/// Each constant is the ClubSubject notify kind of that event; the bracketed notes name what
	/// the notice carries.
	/// </summary>
	public const int NotifyEditAnnoucementFromCC = ClubSubject.NotifyKind_OnModifyAnnouncement;		// (公告)
	public const int NotifyUpgradeClubLevelFromCC = ClubSubject.NotifyKind_OnClubLevelUp;
	/// <summary>
	/// Both ladder notices start with the ranking kind; timing adds the time left and top three,
	/// ranking the places around.
	/// </summary>
	public const int NotifyLadderTimingFromClubWeek = ClubSubject.NotifyKind_OnClubRankLadder;		// (種類, 剩餘時間, 前三名)
	public const int NotifyLadderRankingFromClubWeek = ClubSubject.NotifyKind_OnClubRankAround;		// (種類, 前後名次)
	public const int NotifyClubWeekRewardInfoFromClubWeek = ClubSubject.NotifyKind_OnHaveClubRankReward;	// (有無獎勵, 獎勵 id, 名次)
	public const int NotifyGetClubWeekRewardSucceedFromConnection = ClubSubject.NotifyKind_OnGetClubRankReward;
	/// <summary>
	/// Leaving a club is reported with the kicked kind.
	/// </summary>
	public const int NotifyLeaveClubFromCC = ClubSubject.NotifyKind_GetKicked;
	public const int NotifyDismissClubFromCC = ClubSubject.NotifyKind_OnClubDismiss;
	public const int NotifySelfClubDonateSucceedFromCC = ClubSubject.NotifyKind_OnDonateSuccessful;	// (捐款)
	public const int NotifyUpdateClubInvitationListFromCC = ClubSubject.NotifyKind_OnGetInvitationCount;	// (邀請數)
	public const int NotifyGetOneClubRankSucceedFromConnection = ClubSubject.NotifyKind_OnGetOneClubRank;
	/// <summary>
	/// A review of one join request carries the account id and the chosen option.
	/// </summary>
	public const int NotifyRequestFromClubList = ClubSubject.NotifyKind_OnReviewOneRequest;			// (acc id, 選項)
}

/// <summary>
/// Club notification hub: a single shared Subject reached through Instance, whose integer kinds
/// name the club events that attached observers such as ClubObs receive. The kinds run from 1000 to
/// 1037 with no gaps. eNotifyCode and NotifyEvent give other windows alternate names that map onto
/// two of those same numbers. getSubjectKind reports CLUB. The numeric kinds alone cannot identify
/// this subject, because ChatSubject, RenameSubject and PachislotSubject also number their kinds
/// from 1000.
/// </summary>
public class ClubSubject : Subject
{
	static public ClubSubject Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly ClubSubject instance = new ClubSubject();
    }

    /// <summary>
    /// Each kind has a distinct number within this subject. A new kind takes the next free number,
    /// 1038, since 1000 through 1037 are all in use.
    /// </summary>
    public const int NotifyKind_OpenMyClub = 1000;
    public const int NotifyKind_CloseClub = 1001;
    public const int NotifyKind_ShowRandomClub = 1002;
    public const int NotifyKind_ShowClubInvitations = 1003;
    public const int NotifyKind_OnApplyForClubResult = 1004;
    public const int NotifyKind_OnGetSelfClubInfo = 1005;
    public const int NotifyKind_ShowCreateFailed = 1006;
    public const int NotifyKind_OnGetMembersInfo = 1007;
    public const int NotifyKind_OnGetPlayerInfoForClubInvite = 1008;
    public const int NotifyKind_InviteSuccess = 1009;
    public const int NotifyKind_InviteFail = 1010;
    public const int NotifyKind_RemoveMember = 1011;
    public const int NotifyKind_ShowInvitation = 1012;
    public const int NotifyKind_ModifyClass = 1013;
    public const int NotifyKind_OnGetSearchClub = 1014;
    public const int NotifyKind_OpenOthersClub = 1015;
    public const int NotifyKind_OnGetPresidentInfo = 1016;
    public const int NotifyKind_OnGetRequestInfo = 1017;
    public const int NotifyKind_OnGetRequests = 1018;
    public const int NotifyKind_OnAddMemberResult = 1019;
    public const int NotifyKind_OnCreateClubSuccess = 1020;
    public const int NotifyKind_OnModifyAnnouncement = 1021;
    public const int NotifyKind_OnClubLevelUp = 1022;
    public const int NotifyKind_OnClubRankLadder = 1023;
    public const int NotifyKind_OnClubRankAround = 1024;
    public const int NotifyKind_OnHaveClubRankReward = 1025;
    public const int NotifyKind_OnGetClubRankReward = 1026;
    public const int NotifyKind_OnClubDismiss = 1027;
    public const int NotifyKind_GetKicked = 1028;
    public const int NotifyKind_DisableReward = 1029;
    public const int NotifyKind_OnDonateSuccessful = 1030;
    public const int NotifyKind_OnClubSystemOpen = 1031;
    public const int NotifyKind_OnGetInvitationCount = 1032;
    public const int NotifyKind_OnGetOneClubRank = 1033;
    public const int NotifyKind_OnGetMembersAccIDs = 1034;
    public const int NotifyKind_OnGetInvitationUpdate = 1035;
    public const int NotifyKind_OnReviewOneRequest = 1036;
    public const int NotifyKind_InviteClubNum = 1037;       // 邀請數 (int), for the lobby club button

    /// <summary>
    /// The kinds other windows send to the club window.
    /// </summary>
    public enum eNotifyCode
    {
        /// <summary>
        /// Same number as NotifyKind_OpenMyClub (1000), so a message sent under this name arrives
        /// as that kind.
        /// </summary>
        LEAVE_BUTTON_PRESSED_MSG = NotifyKind_OpenMyClub,   // 聊天窗的加入俱樂部鈕
    }

    public static class NotifyEvent
    {
        /// <summary>
        /// Alias of NotifyKind_OnReviewOneRequest (1036). Per its note, the payload is an account
        /// id plus 1 to accept or 2 to reject.
        /// </summary>
        public const int EVENT_CENABLE_MEMBER_EXECUTE = NotifyKind_OnReviewOneRequest;   // 審核申請 (acc id, 1 同意 / 2 拒絕)
    }
		
	/// <summary>
	/// Registers the name ClubSubject with the base Subject.
	/// </summary>
	public ClubSubject() : base("ClubSubject")
	{}
	
	public override SubjectKind getSubjectKind()
    {
        return SubjectKind.CLUB;
    }
}

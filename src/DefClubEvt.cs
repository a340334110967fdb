/// <summary>
/// 大廳與俱樂部之間的 ClubSubject 通知代碼.
/// </summary>
public static class DefClubEvt
{
	public const int ACTION_LIST = ClubSubject.NotifyKind_OpenMyClub;				// 開啟俱樂部
	public const int CLUB_SYSTEM_ON = ClubSubject.NotifyKind_OnClubSystemOpen;		// 俱樂部開放 (bool)
	public const int CLUB_WHOLE_NOTIFY = ClubSubject.NotifyKind_OnGetInvitationCount;	// 邀請數 (int)
	public const int LEAVE_CLUB_MODE = ClubSubject.NotifyKind_InviteClubNum;		// 俱樂部視窗更新的邀請數 (int)
}

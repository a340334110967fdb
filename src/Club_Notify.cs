/// <summary>
/// 玩家資料頁送給俱樂部視窗的 ClubSubject 通知代碼.
/// </summary>
public enum Club_Notify
{
	GO_CLUBINFO_PAGE = ClubSubject.NotifyKind_OpenOthersClub,	// 開啟俱樂部資訊 (club id)
}

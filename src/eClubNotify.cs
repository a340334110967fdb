/// <summary>
/// 俱樂部機台選單送出的 ClubSubject 通知代碼.
/// </summary>
public enum eClubNotify
{
	CHANGE_BTN_CLOSE = 1038,	// 選單關閉 (1)
}

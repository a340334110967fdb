/// <summary>
/// 大廳看板的項目 (看板物件名稱的第二段) 與活動 id.
/// </summary>
public static class DefBillboard
{
	public const int ACTIVITY_DAILY_QURST = 1;
	public const int ACTIVITY_DAILY_LOGIN = 2;
	public const int ACTIVITY_DAILY_BANK = 3;
	public const int LEVEL_BANK = 4;
	public const int ACTIVITY_GAMEINFO = 5;
	public const int ACTIVITY_DAILY_RANK = 6;
	public const int ACTIVITY_ASK_FRIEND = 7;
	public const int ACTIVITY_WEEKCARD = 8;
	public const int ACTIVITY_STREAK_ID = 1;
	public const int ACTIVITY_TURNTABLE_ID = 2;
	public const int SALE_STREAK_ID = 3;
	public const int DAILY_BANK_ATTACKMATCH_INDEX = 0;
	public const int LEVEL_BANK_INDEX = 1;
}

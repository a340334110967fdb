/// <summary>
/// 大廳看板的項目 (看板物件名稱的第二段) 與活動 id.
/// </summary>
public static class DefBillboard
{
	// The activity_list.xml ids, as cs_lobby_main.Awake builds their panels (0 daily quest, 1 daily
	// login, 2 daily bank, 3 level bank, 5 daily rank, 6 money rebound, 8 lucky box).
	public const int ACTIVITY_DAILY_QURST = 0;
	public const int ACTIVITY_DAILY_LOGIN = 1;
	public const int ACTIVITY_DAILY_BANK = 2;
	public const int LEVEL_BANK = 3;
	public const int ACTIVITY_GAMEINFO = 4;
	public const int ACTIVITY_DAILY_RANK = 5;
	public const int ACTIVITY_ASK_FRIEND = 7;
	public const int ACTIVITY_WEEKCARD = 9;
	public const int ACTIVITY_STREAK_ID = 1;
	public const int ACTIVITY_TURNTABLE_ID = 2;
	public const int SALE_STREAK_ID = 3;
	public const int DAILY_BANK_ATTACKMATCH_INDEX = 0;
	public const int LEVEL_BANK_INDEX = 1;
}

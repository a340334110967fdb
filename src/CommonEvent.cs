/// <summary>
/// CommonSubject 的通知代碼.
/// </summary>
public static class CommonEvent
{
	public const int LOBBYBUTTONSTATE = 1070;
	public const int LOBBYBUTTONGATHERINFOTMATIONSTATE = 1071;
	public const int LOBBYLUCKYPAYBTNSTATE = 1072;
	public const int LOBBY_BOX_OPEN_STATE = CommonSubject.NotifyKind_IsOpenLuckyBox;	// 寶箱抽抽樂 (lucky box) 是否開啟
	public const int LOBBY_MAXBET_OPEN_STATE = CommonSubject.NotifyKind_IsOpenMoneyRebound;	// 累積儲值 (money rebound) 是否開啟
	public const int DONT_CROSS_OR_CHANGE_SCENE = 1075;
	public const int UPDATE_CARDCOUNT_IN_POINTER = 1076;
}

/// <summary>
/// 大廳用的 CommonSubject 通知代碼.
/// </summary>
public static class DefCommonEvt
{
	public const int ACTIVITYUI_DDELETE = 1077;
	public const int CONVERTCLUB = 1078;
	public const int CONVERTGATHERINFORMATION = 1079;
	public const int INFO_SHOW_FULLINFO = 1080;
	public const int OPENGATHERINFORMATIONUI = 1081;
	public const int OPEN_SEVENDAYWINDOW = CommonSubject.NotifyKind_ShowDailyLogin;	// cs_ngui_dailylogin opens on it (bool: by a click)
	public const int OPEN_VIP_SLOTLIST = 1083;
	public const int OPEN_WEEKCARD = 1084;
	public const int SHOW_MENU2 = 1085;
}

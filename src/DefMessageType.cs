/// <summary>
/// 大廳使用的訊息視窗 id 與內容來源.
/// </summary>
public static class DefMessageType
{
	public const int DIRECT = MessageEnum.TOTO1_OK;
	public const int MENU_READ_ANNOUNCE = MessageEnum.ACTIVITIE_MSG;
	/// <summary>
	/// SIMPLE_MESSAGE and LEVEL both use MessageEnum.NORMAL, so they open the same window.
	/// </summary>
	public const int SIMPLE_MESSAGE = MessageEnum.NORMAL;
	public const int LEVEL = MessageEnum.NORMAL;
}

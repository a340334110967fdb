/// <summary>
/// 大廳2 的彈出視窗 id.
/// </summary>
public static class PopupName
{
	public const int POPUP_MESSAGE = MessageEnum.TOTO1_OK;
}

/// <summary>
/// 泡泡訊息的視窗 id.
/// </summary>
public static class BubbleMsgManager
{
	public const int TYPE_GM_MSG = MessageEnum.TOTO1_OK;
	public const int TYPE_ITEM_CARD_LIST = MessageEnum.MAIN_ITEMCARD_ALERT_MSG;
}

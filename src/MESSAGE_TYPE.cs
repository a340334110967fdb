/// <summary>
/// 訊息視窗種類 of the coin bank windows.
/// </summary>
public enum MESSAGE_TYPE
{
	DEAL_JSON = MessageEnum.TOTO1_OK_CANCEL,	// 確定/取消, 內容來自字串表
}

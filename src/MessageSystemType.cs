/// <summary>
/// 訊息內容的來源 (the first item of a message-window's content).
/// </summary>
public enum MessageSystemType
{
	WORD = MessageEnum.SYSTEM_DEFAUIT,	// 直接文字
}

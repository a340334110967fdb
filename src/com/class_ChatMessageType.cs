namespace com
{
	/// <summary>
	/// 訊息內容的來源 (the first item of a message-window's content).
	/// </summary>
	public static class class_ChatMessageType
	{
		public const int SYSTEM_MESSAGE = MessageEnum.NORMAL;	// 系統訊息: 伺服器字串表
	}
}

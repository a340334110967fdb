/// <summary>
/// ChatSubject 的通知代碼, as the lobby table window sends and handles them.
/// </summary>
public static class DefChat
{
	public const int ALLCHATICON_SHOW = ChatSubject.NotifyKind_ChatClose;	// 聊天接收開關 (0 開, 1 關)
	public const int NOTIFY_NEW_MSG = ChatSubject.NotifyKind_Say;			// 新訊息
	public const int OPENCHATROOM = ChatSubject.NotifyKind_ShowChatWnd;	// 開啟聊天窗 (bool)
	public const int YES_ON = 0;											// 聊天接收開
}

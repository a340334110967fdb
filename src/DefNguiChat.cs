/// <summary>
/// 聊天訊息種類 as the in-game seat menus read the first item of a chat notice.
/// </summary>
public static class DefNguiChat
{
	public const int CHAT_NORMAL = (int)cs_chat_manager.ChatServerType.PrtSay;	// 同桌說話
}

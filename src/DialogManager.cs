/// <summary>
/// 對話框種類, the message-window ids of cs_g_message_manager.addMessage.
/// </summary>
public class DialogManager
{
	public enum DIALOG_KIND
	{
		MSG_YES_ONLY = MessageEnum.TOTO1_OK,	// 只有確定鈕
	}
}

/// <summary>
/// 訊息視窗種類 of the friend list.
/// </summary>
public static class MessageMgr
{
	public const int MSG_TYPE_NOTICE_0x01 = MessageEnum.TOTO1_OK;			// 提示
	public const int MSG_TYPE_NOTICE_0x02 = MessageEnum.TOTO1_OK_CANCEL;	// 確認/取消
}

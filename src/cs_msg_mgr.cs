/// <summary>
/// 訊息視窗種類 of the gift window.
/// </summary>
public static class cs_msg_mgr
{
	public const int TYPE_FUNCTION_REFRESH = MessageEnum.TOTO1_OK;	// 只有確定鈕
}

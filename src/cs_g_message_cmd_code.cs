/// <summary>
/// cs_main 使用的訊息視窗 id.
/// </summary>
public static class cs_g_message_cmd_code
{
	public const int MSG_WINDOW = MessageEnum.TOTO1_OK;
	public const int MSG_WINDOW_PLAY_ANIMATION = 4;
}

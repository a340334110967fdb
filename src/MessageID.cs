/// <summary>
/// 訊息視窗 id 的別名 (與 MessageEnum 同一組數字).
/// </summary>
public static class MessageID
{
	public const int TOTO1_OK = MessageEnum.TOTO1_OK;
	public const int MESSAGEBOX = MessageEnum.TOTO1_OK;
	public const int BASE = cs_g_message_cmd_code.MSG_WINDOW_PLAY_ANIMATION;
	public const int LEVEL_UP = MessageEnum.LEVELUP;
	public const int FreeSpinEnd = MessageEnum.FEVER_END;
	/// <summary>
	/// This equals LEVEL_UP (both are 50), just as the three AUTHENTICATION ids below equal the win
	/// ids 61, 62 and 65, so one switch over these ids can hold only one name of each pair.
	/// </summary>
	public const int GETMONEYSMS = MessageEnum.LEVELUP;
	public const int AUTHENTICATIONIDNUMBER = MessageEnum.SMALL_WIN;
	public const int AUTHENTICATIONCREDITCARD = MessageEnum.BIG_WIN;
	public const int AUTHENTICATIONPHONENUMBER = MessageEnum.MEGA_WIN;
	public const int ALLSTAR_REWARD = 111;
	public const int OPEN_POST_OFFICE = 112;
	public const int LOGOUT = 113;
}

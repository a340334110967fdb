/// <summary>
/// The message ids cs_ngui_message_racing is made with (the message manager opens the first-login panel for
/// one and the logout panel for the other).
/// </summary>
public enum ConstantMessageName
{
	RACING_FIRSTLOGIN_OK = (int)MessageEnum.MAIN_INVITE_KING_KICK_OUT_MSG,
	RACING_LOGOUT_OK = (int)MessageEnum.MAIN_INVITE_KING_BACK_MSG,
}

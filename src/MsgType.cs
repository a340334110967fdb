/// <summary>
/// Message box kinds: the OK/cancel dialog, the big-win, jackpot and mega-win panels
/// (cs_ngui_message_big_win, _jackpot, _mega_win) and the pachislot billing panel.
/// </summary>
public class MsgType
{
	public const int DIALOG = (int)MessageEnum.TOTO1_OK_CANCEL;
	public const int PLAY_BIGWIN_SHOW = (int)MessageEnum.SMALL_WIN;
	public const int PLAY_JP_SHOW = (int)MessageEnum.BIG_WIN;
	public const int PLAY_MEGAWIN_SHOW = (int)MessageEnum.MEGA_WIN;
	public const int BILLING = (int)MessageEnum.FIRST_PAY_BILLING;
}

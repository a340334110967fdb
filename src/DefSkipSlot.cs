/// <summary>
/// Keys of cs_game_control.isAutoSpinSkip for the slot skip options, as cs_ngui_classic_menu and
/// cs_ngui_diamondstardust_menu use them.
/// </summary>
public enum DefSkipSlot
{
	BigWin = 1,
	NextFreeGame = 4,
	OtherGame = 5,
	FreeGame = 6,
	MapPickGame = 7,
}

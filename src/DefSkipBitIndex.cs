/// <summary>
/// Auto-spin skip options as the player setting (ClientAction.ACTION_SAVE_PLAYER_SETTING) names
/// them; the numbers the other slot menus send.
/// </summary>
public enum DefSkipBitIndex
{
	BigWin = 4,
	FreeGame = 5,
	SubGame = 6,
}

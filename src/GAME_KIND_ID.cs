/// <summary>
/// Game ids of the nine-square games.
/// </summary>
public enum GAME_KIND_ID
{
	SLOTS_NINESQUARE = DefGameID.NINESQUARE,
	SLOTS_NINESQUARE_SHERLOCK = DefGameID.SHERLOCK,
}

/// <summary>
/// Client action values of the five-card poker table: 3 asks to leave the game, as the other scenes' (9, 3) logout action.
/// </summary>
public enum DefCsAction
{
	CS5POKER_25_ACTION_REQ_EXIT_GAME = 3,
}

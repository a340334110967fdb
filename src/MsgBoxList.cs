/// <summary>
/// String ids of the message boxes the classic slot control shows.
/// </summary>
public enum MsgBoxList
{
	// "No free seat" text; cs_game_control shows the same box with string 2040.
	CHECK_GAME_LIST_NOT_IN_GAME = 2040,
}

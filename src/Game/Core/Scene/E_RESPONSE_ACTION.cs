namespace Game.Core.Scene
{
	/// <summary>
	/// Sub-actions of the tournament client action (41): 4 asks for a tournament's state and ranking, as the
	/// bingo and scratch scenes send it.
	/// </summary>
	public enum E_RESPONSE_ACTION
	{
		CHK_TOURNAMENT_STATE = 4,
	}
}

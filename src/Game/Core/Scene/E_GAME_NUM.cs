namespace Game.Core.Scene
{
	/// <summary>
	/// Game numbers the horse bet scene passes on (the in-game tournament panel takes a game id).
	/// </summary>
	public enum E_GAME_NUM
	{
		E_GN_H_BET = DefGameID.HORSERACING,
	}
}

/// <summary>
/// The horse race state the server keeps for the player (cs_player_self_data.playerState): 0 in the lobby,
/// 1 while bets are taken.
/// </summary>
public enum player_state
{
	LOBBY_STATE = 0,
	CONTINUE_BET_STATE = 1,
}

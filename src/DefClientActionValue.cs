/// <summary>
/// Value of client action 9 that leaves the game for the lobby.
/// </summary>
public enum DefClientActionValue
{
	LOBBY = 3,
}

/// <summary>
/// Values of the set-pause client action (enum_action.client_action_set_pause).
/// </summary>
public static class enum_set_pause
{
	// Asks the server to take the player off line, as the other scenes' Escape key does with 3.
	public const int set_pause_request_pause = 3;
}

/// <summary>
/// Client action types of cs_net_sender.sendClientAction used by the classic slot.
/// </summary>
public static class enum_action
{
	// The Escape key sends it; the other game scenes send the same request as sendClientAction(9, 3, 0).
	public const uint client_action_set_pause = 9u;
}

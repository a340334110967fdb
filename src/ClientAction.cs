/// <summary>
/// Client action types of cs_net_sender.sendClientAction used by the slot menu.
/// </summary>
public enum ClientAction
{
	// The other slot menus save their settings as sendClientAction(42, flag, value).
	ACTION_SAVE_PLAYER_SETTING = 42,
}

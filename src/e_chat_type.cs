/// <summary>
/// Kinds of chat line; NORMAL is a player's line said at the table.
/// </summary>
public enum e_chat_type
{
	NORMAL = (int)cs_chat_manager.ChatServerType.PrtSay,
}

/// <summary>
/// Message kinds the classic slot control gives cs_g_message_manager.addMessage.
/// </summary>
public enum EM_MessageType
{
	// The plain message box; cs_game_control asks for the same box with kind 1.
	MessageType_MsgBox = 1,
}

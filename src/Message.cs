/// <summary>
/// Message box kind of a text message with an OK button.
/// </summary>
public enum Message
{
	ADD_MSG_GLOBAL = 1,
}

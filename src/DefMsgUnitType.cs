/// <summary>
/// Message box kind of a text message with an OK button.
/// </summary>
public enum DefMsgUnitType
{
	MSG_SINGLE_OR_MULTI = 1,
}

/// <summary>
/// Message box kind of a text message with an OK button.
/// </summary>
public enum DefMsg
{
	OK_MODAL = 1,
}

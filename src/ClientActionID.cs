/// <summary>
/// Client action 9: a message to the server (value 3 = back to the lobby).
/// </summary>
public enum ClientActionID
{
	MESSSAGE = 9,
}

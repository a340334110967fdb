/// <summary>
/// Kinds of message the bingo windows queue on the message manager (its MessageEnum ids).
/// </summary>
public enum MessageType
{
	GAME = MessageEnum.TOTO1_OK,
}

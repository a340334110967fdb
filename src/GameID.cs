/// <summary>
/// Game ids of the slot-91 machines whose gamble goes through the slots action packet (the next ids after DefGameID's).
/// </summary>
public class GameID
{
	public const int Luckey777 = 20;
	public const int Golden = 21;
}

/// <summary>
/// Seat index of the player's own reels in offline play.
/// </summary>
public enum DefSeat
{
	MY = 0,
}

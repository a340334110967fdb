namespace GameStruct
{
	/// <summary>
	/// Seat count with the banker.
	/// </summary>
	public enum SeatUid
	{
		MAX_SEAT_COUNT = BlackjackDef.SeatNum,
	}
}

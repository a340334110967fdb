namespace GameStruct
{
	/// <summary>
	/// Player seat count (the banker's seat not counted): the seat loops index the five seats' panels.
	/// </summary>
	public enum SeatUid
	{
		MAX_SEAT_COUNT = BlackjackDef.UserSeatNum,
	}
}

namespace GameStruct
{
	/// <summary>
	/// The banker's seat index.
	/// </summary>
	public enum SeatSideUid
	{
		BANKER = BlackjackDef.BankerSeatID,
	}
}

namespace GameStruct
{
	/// <summary>
	/// Pile tags on a seat.
	/// </summary>
	public enum PileUid
	{
		PILE_ONE = BlackjackDef.PILE_TAG_ID_SEAT_ZERO,
		SPLIT_ONE = BlackjackDef.PILE_TAG_ID_SEAT_ONE,
		SPLIT_TWO = BlackjackDef.PILE_TAG_ID_SEAT_TWO,
		INSURANCE = BlackjackDef.PILE_TAG_ID_INSURE,
		ANY_PAIR = BlackjackDef.PILE_TAG_ID_ANYPAIR,
	}
}

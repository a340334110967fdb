namespace blackjackData
{
	/// <summary>
	/// Pile tags of the bets on a seat.
	/// </summary>
	public enum BlackjackPokerPileID
	{
		MAIN_BET = BlackjackDef.PILE_TAG_ID_SEAT_ZERO,
		SPLIT_BET = BlackjackDef.PILE_TAG_ID_SEAT_TWO,
		INSURANCE = BlackjackDef.PILE_TAG_ID_INSURE,
	}
}

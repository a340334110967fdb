namespace blackjackData
{
	/// <summary>
	/// Seat and pile counts: 5 player seats (each with its seat and player panels), 6 seats with the banker; a panel token is seat * TOKEN_ID_FACT + pile tag.
	/// </summary>
	public enum BlackjackConst
	{
		MAX_SEAT_COUNT = BlackjackDef.UserSeatNum,
		MAX_MALL_ROBOT = BlackjackDef.UserSeatNum,
		PILE_INSURANCE = BlackjackDef.PILE_TAG_ID_INSURE,
		TOKEN_ID_FACT = BlackjackDef.MAX_TAG_PILE_NUM,
	}
}

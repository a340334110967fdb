namespace blackjackData
{
	/// <summary>
	/// Bet UI kinds set up by initBetUIValue.
	/// </summary>
	public enum BlackjackBetType
	{
		BASE_CHIP = 0,
	}
}

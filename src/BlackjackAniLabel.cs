namespace blackjackData
{
	/// <summary>
	/// Label animations on the seat bar.
	/// </summary>
	public enum BlackjackAniLabel
	{
		WINNING_LABEL = 0,
	}
}

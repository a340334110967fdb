namespace blackjackData
{
	/// <summary>
	/// Table modes sent by the server; START is also the result flag that opens a new round.
	/// </summary>
	public enum BlackjackGameMode
	{
		START = 0,
		WAIT_BET = 1,
		PLAY = 2,
	}
}

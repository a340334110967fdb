namespace GameStruct
{
	/// <summary>
	/// Table modes as the control reads them: setting seats while bets are taken, then playing (BlackjackGameMode WAIT_BET and PLAY).
	/// </summary>
	public enum ModeUid
	{
		BLACKJACK_MODE_SET_SEAT = 1,
		BLACKJACK_MODE_PLAYING = 2,
	}
}

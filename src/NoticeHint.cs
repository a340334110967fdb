namespace GameStateMachine
{
	/// <summary>
	/// Hints shown on a blackjack hand; they are BlackjackDef's BJ_INFO codes (HINT_TURN is the
	/// blackjack hint that plays the "blackjack" voice, HINT_BUST the bust hint).
	/// </summary>
	public enum NoticeHint
	{
		HINT_NONE = BlackjackDef.BJ_INFO_NONE,
		HINT_TURN = BlackjackDef.BJ_INFO_BLACKJACK,
		HINT_BUST = BlackjackDef.BJ_INFO_BUST,
	}
}

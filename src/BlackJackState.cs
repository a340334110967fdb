namespace GameStruct
{
	/// <summary>
	/// Hand result hints; the numbers are BlackjackDef's BJ_INFO codes.
	/// </summary>
	public enum BlackJackState
	{
		STATE_BLACKJACK = BlackjackDef.BJ_INFO_BLACKJACK,
		STATE_WIN = BlackjackDef.BJ_INFO_WIN,
		STATE_BUST = BlackjackDef.BJ_INFO_BUST,
		STATE_LOSE = BlackjackDef.BJ_INFO_LOSE,
		STATE_SURRENDER = BlackjackDef.BJ_INFO_SURRENDER,
		STATE_PUSH = BlackjackDef.BJ_INFO_PUSH,
	}
}

namespace blackjackData
{
	/// <summary>
	/// Active types sent by sendActive for table actions; the numbers are the local codes of ActTypeBlackjack.
	/// </summary>
	public enum BlackjackServerAction
	{
		GAME_ACTIVE_PLAY_TABLE_BET = ActTypeBlackjack.BJ_ACT_TYPE_BET,
		GAME_ACTIVE_PLAY_ANY_PAIR = ActTypeBlackjack.BJ_ACT_TYPE_BET_ANYPAIR,
		HOST_ACTIVE_TRYOUT_TABLE = ActTypeBlackjack.BJ_ACT_TYPE_TRY_STANDUP,
		GAME_ACTIVE_CLEAR_BET = ActTypeBlackjack.BJ_ACT_TYPE_CLEAR_ALL_BET,
		GAME_ACTIVE_BET_DEAL = ActTypeBlackjack.BJ_ACT_TYPE_READY_TO_DEAL,
	}
}

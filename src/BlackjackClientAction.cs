namespace blackjackData
{
	/// <summary>
	/// Client-side active types sent by sendActive: host init asks to sit, client init asks for the table state.
	/// </summary>
	public enum BlackjackClientAction
	{
		HOST_ACTIVE_INIT = ActTypeBlackjack.BJ_ACT_TYPE_TRY_SITDOWN,
		CLIENT_ACTIVE_INIT = ActTypeBlackjack.BJ_ACT_TYPE_INFO,
	}
}

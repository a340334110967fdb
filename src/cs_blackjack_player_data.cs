namespace blackjackData
{
	/// <summary>
	/// Per-seat player record of the blackjack table; one is made for every seat.
	/// </summary>
	public class cs_blackjack_player_data
	{
	}
}

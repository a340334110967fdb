/// <summary>
/// Bets from this value up are checked against the player's money (at least 20 spins).
/// </summary>
public enum DefBet
{
	SAFE_BETTING = 200000,
}

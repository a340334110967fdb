/// <summary>
/// Nine-square message ids.
/// </summary>
public class define
{
	/// <summary>
	/// Message ids: the pop-ups an auto spin may close (level up 50, free-spin end 60, big win 61, jackpot 62,
	/// mega win 65, fever end) and string 2031 (a bet needs money for 20 spins).
	/// </summary>
	public enum message
	{
		msg_jems = 50,
		msg_jem_bouns = 60,
		msg_bets = 61,
		msg_mystery_prize = 62,
		msg_jem_bouns_change = 65,
		msg_bet_change = (int)MessageEnum.FEVER_END,
		msg_use_safe_bet = 2031,
	}
}

/// <summary>
/// Show states of a pachislot seat's win display: idle, billing, big win (2), jackpot, mega win (5);
/// STATE_MAXIMUM is one past the last.
/// </summary>
public enum POKER_ANI_STATE
{
	STATE_INIT = 0,
	STATE_BILLING = 1,
	STATE_DISPLAY_JACKPOT = 3,
	STATE_MAXIMUM = 6,
}

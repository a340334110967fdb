/// <summary>
/// Big-win levels of a pachislot win, as the other games number them (DefMario's big-win levels):
/// none, a plain win, big (copper), super (silver), jackpot, mega.
/// </summary>
public enum POKER_ANI_BIG_WIN_TYPE
{
	NO_WIN = 0,
	WIN = 1,
	BIG_WIN = 2,
	SUPER_WIN = 3,
	JP_WIN = 4,
	MEGA_WIN = 5,
}

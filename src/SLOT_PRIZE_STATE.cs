/// <summary>
/// Win states of the classic reels (cs_classic_manager.changeState); the same numbers as
/// DefSlot.STATE_*.
/// </summary>
public enum SLOT_PRIZE_STATE
{
	BIG_WIN = DefSlot.STATE_BIG_WIN,
	JACKPOT = DefSlot.STATE_JACKPOT,
	MEGA_WIN = DefSlot.STATE_MEGA_WIN,
}

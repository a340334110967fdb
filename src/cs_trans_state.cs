/// <summary>
/// States of the PaylineMag reels: the win states in the numbers of cs_slot_manager.changeState,
/// and RunGold, the notice that runs a seat's win up (seat, win).
/// </summary>
public class cs_trans_state
{
	public enum MACHINE_CONFIG
	{
		RunGold = GameStateSubject.NotifyKind_SpinFinish,
		// Entered on a win of at least the big-win multiplier.
		SuperWin = DefSlot.STATE_BIG_WIN,
		// Entered on a jackpot (special event 1).
		BigWin = DefSlot.STATE_JACKPOT,
		// Entered on a mega win (special event 2).
		MegaWin = DefSlot.STATE_MEGA_WIN,
	}
}

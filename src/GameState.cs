/// <summary>
/// Reel states (cs_slot_manager.changeState) and the stop notice of the Fortune and Poseidon slots.
/// </summary>
internal class GameState
{
	public const int BIGWIN = DefSlot.STATE_BIG_WIN;
	public const int JACKPOT = DefSlot.STATE_JACKPOT;
	// Fortune enters it on a mega win (special event 2), so it is the mega-win state of the base
	// reels.
	public const int BONUS = DefSlot.STATE_MEGA_WIN;
	public const int SPIN_STOP = GameStateSubject.NotifyKind_SpinStop;
}

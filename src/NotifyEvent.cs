/// <summary>
/// Game-state notices sent by the nine-square reels.
/// </summary>
public class NotifyEvent
{
	public const int PLAY_BIG_WIN = GameStateSubject.NotifyKind_BigWin;
	public const int PLAY_JP_PIRIZE = GameStateSubject.NotifyKind_Jackpot;
	public const int PLAY_MEGA_WIN = GameStateSubject.NotifyKind_MegaWin;
	/// <summary>
	/// This is the same kind as GameState.SPIN_STOP, so the nine-square reel stop and the Fortune
	/// and Poseidon stop arrive as one notice.
	/// </summary>
	public const int HANG_SEAT_SLOT_STOP = GameStateSubject.NotifyKind_SpinStop;
	public const int FREE_SPIN_RABBIT_START = GameStateSubject.NotifyKind_RabbitSpin;
	public const int SLOT_OVERALL_START = GameStateSubject.NotifyKind_Overall;
	public const int SLOT_FEVER_GET_START = GameStateSubject.NotifyKind_FeverAnim;
	/// <summary>
	/// This ends what SLOT_OVERALL_START begins, but under a separate kind, so a listener must
	/// follow both kinds.
	/// </summary>
	public const int SLOT_OVERALL_END = GameStateSubject.NotifyKind_Slot_Overall;
}

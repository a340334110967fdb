/// <summary>
/// Roulette game-state notices (GameStateSubject's roulette kinds).
/// </summary>
public class DefObserverNotify
{
	/// <summary>
	/// Each constant gives a roulette handler name to a GameStateSubject kind, and the names differ
	/// from the kinds. For example, ON_SHOW_RESULT is the spin.
	/// </summary>
	public const int ON_BET = GameStateSubject.NotifyKind_RouletteBet;
	public const int ON_SHOW_COUNT = GameStateSubject.NotifyKind_RouletteUpdaetClock;
	public const int ON_SHOW_RESULT = GameStateSubject.NotifyKind_RouletteSpin;
	public const int ON_UNBET = GameStateSubject.NotifyKind_RouletteClearBet;
	public const int ON_TABLE_NORE_ACTION = GameStateSubject.NotifyKind_RouletteFinishBet;
	public const int ON_USR_REBET = GameStateSubject.NotifyKind_RouletteRebetData;
	public const int ON_SHOW_BTN = GameStateSubject.NotifyKind_RouletteNewRound;
	/// <summary>
	/// This is not a roulette kind: it shares NotifyKind_SpinFinish with the slots' spin-end
	/// notice.
	/// </summary>
	public const int ON_SHOW_INCOME = GameStateSubject.NotifyKind_SpinFinish;
}

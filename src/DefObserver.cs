/// <summary>
/// GameStateSubject notify kinds the slot menu (cs_ngui_slot_menu) answers.
/// </summary>
public class DefObserver
{
	public enum NotifyID
	{
		// (seat, win)
		NOTIFY_SHOW_TOTAL_SCORE = GameStateSubject.NotifyKind_SpinFinish,
		NOTIFY_CHANGE_CARD = GameStateSubject.NotifyKind_Idle,
		// (seat, auto spin, count)
		NOTIFY_AUTO_SPINNING = GameStateSubject.NotifyKind_Spin,
		NOTIFY_CHANGE_CARD_COMPLETE = GameStateSubject.NotifyKind_Gamble,
		// (seat, free spins)
		NOTIFY_FREE_SPIN_START = GameStateSubject.NotifyKind_FreeSpin,
		NOTIFY_FREE_SPIN_END = GameStateSubject.NotifyKind_FreeSpinEnd,
		NOTIFY_BONUS_GAME_END = GameStateSubject.NotifyKind_BonusGameEnd,
		// (seat), when the big-win show has run.
		NOTIFY_RESET_SPIN_BUTTON = GameStateSubject.NotifyKind_BigWin,
		// (seat), when the jackpot show has run.
		NOTIFY_ALL_REWARD_FINISHED = GameStateSubject.NotifyKind_Jackpot,
		// (seat, first combo, -1 to clear the win)
		NOTIFY_COMBO_START = GameStateSubject.NotifyKind_Match3SetComboUI,
		// (seat)
		NOTIFY_COMBO_NEXT = GameStateSubject.NotifyKind_Match3SetComboUI_Add,
		// (seat, win, free spin, any win): Medusa's spin end (cs_slot_manager_medusa).
		NOTIFY_COMBO_SHOW_TOTAL_SCORE = GameStateSubject.NotifyKind_MedusaSpinEnd,
		// Nothing sends this yet; it takes a free kind (after the 1095-1105 that the Mario, nine-square
		// and five-card poker panels use).
		NOTIFY_ALL_COMBO_FINISH = 1107,
	}
}

/// <summary>
/// Notify kinds the slot table's side panels observe, named by subject: PINFO_ = PlayInfoSubject
/// (CommonSubject for the info window), INGAME_ = InGameTableSubject, GAMESTATE_ = GameStateSubject,
/// CHAT_ = ChatSubject. The numbers are those subjects' own kinds.
/// </summary>
internal class DefNotifyType
{
	public const int PINFO_OBS__NOTIFY_LEVELINFO = PlayInfoSubject.NotifyKind_SetMainLevel;
	public const int PINFO_OBS__NOTIFY_GOLD_DATA = PlayInfoSubject.NotifyKind_SetMoney;
	public const int PINFO_OBS__NOTIFY_CHANGE_SHOW_PLAYER_INFO = CommonSubject.NotifyKind_ShowBaseInfo;

	public const int INGAME_OBS__NOTIFY_SLOG_ENTRY_COMPLETE = InGameTableSubject.NotifyKind_JoinTable;
	public const int INGAME_OBS__NOTIFY_EXIT_SLOT = InGameTableSubject.NotifyKind_LeaveTable;

	// A seat's spin starts: its win marks are cleared.
	public const int GAMESTATE_OBS__RESULT_WIN = GameStateSubject.NotifyKind_Spin;
	// A seat's reels stopped, with the win (seat, win).
	public const int GAMESTATE_OBS__CLEAR_WINGOLD = GameStateSubject.NotifyKind_SpinFinish;
	public const int GAMESTATE_OBS__FREESPIN_BEGIN = GameStateSubject.NotifyKind_FreeSpin;
	public const int GAMESTATE_OBS__FREESPIN_END = GameStateSubject.NotifyKind_FreeSpinEnd;
	public const int GAMESTATE_OBS__BONUS_BEGIN = GameStateSubject.NotifyKind_BonusGame;
	public const int GAMESTATE_OBS__FREESPIN_GAME_BEGIN = GameStateSubject.NotifyKind_FreeSpinGame;
	public const int GAMESTATE_OBS__BIGWIN_BEGIN = GameStateSubject.NotifyKind_BigWin;
	public const int GAMESTATE_OBS__JACKPOT_BEGIN = GameStateSubject.NotifyKind_Jackpot;
	public const int GAMESTATE_OBS__MWGA_BEGIN = GameStateSubject.NotifyKind_MegaWin;
	// Another seat's VIP show (seat, slot id, show), sent by cs_slot_manager.playOtherPlayersVipAction.
	public const int GAMESTATE_OBS__SLOT_ANIM_COUNTER_UP = GameStateSubject.NotifyKind_VipAnimation;
	// (seat, combo index, -1), sent by cs_game_control on a match-4 combo spin.
	public const int GAMESTATE_OBS__SLOT_REQUEST_CONTINUE_COMBO_MATCH_4_ON_ANOTHER_PLAYER = GameStateSubject.NotifyKind_Match4SetComboUI;
	// The local seat's overall display (seat), sent by cs_slot_manager when the overall time is up.
	public const int GAMESTATE_OBS__DIGITPANEL_FEVER_BEGIN = GameStateSubject.NotifyKind_Slot_Overall;
	public const int GAMESTATE_OBS__DIGITPANEL_FEVER_BG_BLACK_GATE = GameStateSubject.NotifyKind_PlayBgLight;

	public const int CHAT_OBS__NOTIFY_CHAT_DATA_RECEIVE = ChatSubject.NotifyKind_Say;
}

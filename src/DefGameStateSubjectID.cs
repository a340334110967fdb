/// <summary>
/// Game-state notices of the five-card poker table, as cs_ngui_5Poker_other_menu reads them: a seat's big
/// hand badge, its small reward badge, its cards turned, and money won by a seat (seat, money).
/// </summary>
public enum DefGameStateSubjectID
{
	SUB_IN_GAME_GAME_STATE_SHOW_HIGH_ANIM = GameStateObs.NOF_WIN_GAME_KIND_ELECTION,
	SUB_IN_GAME_GAME_STATE_SHOW_SMALL_REWARD = GameStateObs.NOF_WIN_GAME_KIND_SPIN,
	SUB_IN_GAME_GAME_STATE_SET_FULL_DUE = GameStateObs.NOTIFY_CHANGE_CARD,
	SUB_OTHERS_GET_MONEY = GameStateObs.NOTIFY_ADD_GOLD_JUMP,
}

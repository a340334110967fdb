/// <summary>
/// Game-state notices the Little Mary menu reads: ready to spin (idle), the spin result (seat, auto, count),
/// gamble open, a seat's win (seat, money) and the connection notices (the next free kinds after
/// GameStateSubject's 1094).
/// </summary>
public enum DefGameStateNotice
{
	GSN_GAME_SPIN_START = GameStateSubject.NotifyKind_Idle,
	GSN_GAME_SPIN_END = GameStateSubject.NotifyKind_Spin,
	GSN_GAME_BONUS_AUTO_SPIN_END = GameStateSubject.NotifyKind_Gamble,
	GSN_SET_USER_WIN_COIN = 1095,
	GSN_GAME_SPIN_DISCONNECT = 1096,
	GSN_GAME_SPIN_DISCONNECT_HOLD_AUTO = 1097,
	GSN_GAME_SPIN_RECONNECT = 1098,
}

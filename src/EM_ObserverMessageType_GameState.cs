/// <summary>
/// GameStateSubject notify kinds sent by the classic slot control.
/// </summary>
public enum EM_ObserverMessageType_GameState
{
	GSB_Idle = GameStateSubject.NotifyKind_Idle,
	GSB_Normal = GameStateSubject.NotifyKind_Spin,
	GSB_Gamble_Decision = GameStateSubject.NotifyKind_Gamble,
	GSB_FreeSpinEnd = GameStateSubject.NotifyKind_FreeSpinEnd,
	GSB_Bonus = GameStateSubject.NotifyKind_BonusGame,
	GSB_GambleState = GameStateSubject.NotifyKind_EnterGamble,
	GSB_GambleResult = GameStateSubject.NotifyKind_PlayGamble,
	GSB_CollectGamble = GameStateSubject.NotifyKind_CollectGamble,
}

/// <summary>
/// Game-state notice that gives the buttons back (idle).
/// </summary>
public enum GameStateFun
{
	RELEASE_UI_INTERACTION = GameStateSubject.NotifyKind_Idle,
}

/// <summary>
/// Game-state notices sent by the nine-square control (GameStateSubject's kinds). A bell fever and a free spin
/// share one kind; their third argument tells them apart (0 bell, 1 free spin).
/// </summary>
public class GameEvent
{
	public const int PlayerSpin = GameStateSubject.NotifyKind_Spin;
	public const int ResultAnimationFinish = GameStateSubject.NotifyKind_Idle;
	public const int PlayerGambleDecision = GameStateSubject.NotifyKind_Gamble;
	public const int FreeSpinStart = GameStateSubject.NotifyKind_FreeSpin;
	public const int BellFeverStart = GameStateSubject.NotifyKind_FreeSpin;
	public const int FreeSpinEnd = GameStateSubject.NotifyKind_FreeSpinEnd;
	public const int PlayerGamble = GameStateSubject.NotifyKind_EnterGamble;
	public const int PlayerGambleResult = GameStateSubject.NotifyKind_PlayGamble;
	public const int PlayerGambleCollect = GameStateSubject.NotifyKind_CollectGamble;
	public const int NineSquareColumnStop = GameStateSubject.NotifyKind_ColumnStop;
	public const int UpdatingToken = GameStateSubject.NotifyKind_StopSpinByItemCard;
}

/// <summary>
/// GameStateSubject notify kinds the Match3 slot sends when a win popup has run.
/// </summary>
internal class PopupSubject
{
	public const int POPUP_BIG_WIN = GameStateSubject.NotifyKind_BigWin;
	public const int POPUP_JACKPOT_WIN = GameStateSubject.NotifyKind_Jackpot;
	public const int POPUP_MEGA_WIN = GameStateSubject.NotifyKind_MegaWin;
}

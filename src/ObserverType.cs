/// <summary>
/// Game state notifications the bingo stand-by page follows: the game info update, and the cards being
/// dealt (which opens the match page).
/// </summary>
public class ObserverType
{
	public const int GameState = GameStateSubject.NotifyKind_BingoInfo;
	public const int cs_compressor_state = GameStateSubject.NotifyKind_BingoGetCard;
}

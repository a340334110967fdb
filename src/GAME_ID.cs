/// <summary>
/// Game ids as the game-control routing in cs_main names them. They are the DefGameID ids; the
/// slot group (3, 10, 13, 17) and the nine-square group (8, 19) follow the order of the literal
/// cases in cs_main.onPlayer.
/// </summary>
public class GAME_ID
{
	public const int ID_SLOTS = DefGameID.SLOT;
	public const int ID_SYMBOL = DefGameID.MATCH3;
	public const int ID_SCRATCH = DefGameID.PAYLINEMAG;
	public const int ID_DICE = DefGameID.MATCH4;
	public const int ID_BLACK_JACK = DefGameID.BLACKJACK;
	public const int ID_ROULETTE = DefGameID.ROULETTE;
	public const int ID_MARIO = DefGameID.SMALLMARIO;
	public const int ID_9SQUARE = DefGameID.NINESQUARE;
	public const int ID_FACE = DefGameID.SHERLOCK;
	public const int ID_5POKER = DefGameID.FIVEPOKER;
	public const int ID_PACHISLOT = DefGameID.PACHISLOT;
	public const int ID_CRASSICLORTT = DefGameID.CLASSIC;
	public const int ID_HORSERACING_D = DefGameID.HORSERACING;
}

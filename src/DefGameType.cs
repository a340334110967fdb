/// <summary>
/// 遊戲種類 (與 DefGameID 相同的遊戲 id; 選桌的種類接在後面).
/// </summary>
public static class DefGameType
{
	public const int SLOTTABLE = DefGameID.SLOT;
	public const int SELECT_SPANISH = DefGameID.BLACKJACK;
	public const int SELECT_SHOWHAND = DefGameID.FIVEPOKER;
	/// <summary>
	/// SELECT_SHOWHAND, FIVE_POKER and HAPPY_PAI_GOW share DefGameID.FIVEPOKER, so a switch can use
	/// only one of them as a case label.
	/// </summary>
	public const int FIVE_POKER = DefGameID.FIVEPOKER;
	public const int BINGO_TABLE = DefGameID.BINGO;
	public const int SCRATCH = DefGameID.SCRATCH;
	public const int HORSE_RACE = DefGameID.HORSERACING;
	public const int HAPPY_PAI_GOW = DefGameID.FIVEPOKER;
	/// <summary>
	/// The two VIP kinds are written as numbers, not taken from DefGameID.
	/// </summary>
	public const int VIP_MACHINE = 20;
	public const int VIP_SELECTTABLE = 21;
}

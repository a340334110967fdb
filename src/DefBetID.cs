/// <summary>
/// Lobby button ids of the other games (their game ids in DefOtherGame), and how many buttons a lobby
/// page holds.
/// </summary>
class DefBetID
{
	public const int SHOWHCARD_ID = DefOtherGame.OTHER_GAME_ID_ROULETTE;
	public const int SPANISH_ID = DefOtherGame.OTHER_GAME_ID_BLACKJACK;
	public const int ACTIVITY_ID = DefOtherGame.OTHER_GAME_ID_5POKER;
	public const int LOTTERY_ID = DefOtherGame.OTHER_GAME_ID_LOTTERY;
	public const int BINGO_ID = DefOtherGame.OTHER_GAME_ID_BINGO;
	public const int SCRATCH_ID = DefOtherGame.OTHER_GAME_ID_WHEEL;
	public const int HORSE_RACING_ID = DefOtherGame.OTHER_GAME_ID_HORSE_BET;

	/// <summary>
	/// Slot lobby: three columns of two; VIP lobby: one row of three; scratch lobby: three cards.
	/// </summary>
	public const int PLAYAREA_NUM_OF_PAGES = 6;
	public const int PLAYAREA_NUM_OF_PAGES_VIP = 3;
	public const int PLAYAREA_NUM_OF_PAGES_SCRATCH = 3;
}

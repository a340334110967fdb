using System.Collections.Generic;

/// <summary>
/// The games that are not slot machines. Each has a game id of 10000 and up, used as its bet id in the lobby;
/// its name is the lobby.xml theme of its button and the stem of its plate bundle ("plate{name}.asset"; bingo adds
/// "_{lang}", scratch cards add their card number).
/// </summary>
class DefOtherGame
{
	public const int OTHER_GAME_ID_ROULETTE = 10000;
	public const int OTHER_GAME_ID_BLACKJACK = 20000;
	public const int OTHER_GAME_ID_5POKER = 30000;
	public const int OTHER_GAME_ID_LOTTERY = 40000;
	public const int OTHER_GAME_ID_BINGO = 60000;
	/// <summary>
	/// Scratch cards: 70000 + card number.
	/// </summary>
	public const int OTHER_GAME_ID_WHEEL = 70000;
	public const int OTHER_GAME_ID_HORSE_BET = 80000;

	public static readonly Dictionary<int, string> OTHER_GAME_NAME = new Dictionary<int, string>()
	{
		{ OTHER_GAME_ID_ROULETTE, "roulette" },
		{ OTHER_GAME_ID_BLACKJACK, "blackjack" },
		{ OTHER_GAME_ID_5POKER, "fivepoker" },
		{ OTHER_GAME_ID_LOTTERY, "lottery" },
		{ OTHER_GAME_ID_BINGO, "bingo" },
		{ OTHER_GAME_ID_WHEEL, "scratch" },
		{ OTHER_GAME_ID_HORSE_BET, "horseracing" },
	};

	/// <summary>
	/// The other games this client opens. Entries 1 and 2 are the two table games with lock levels (roulette,
	/// blackjack).
	/// </summary>
	public static readonly List<int> OPEN_MACHINE = new List<int>()
	{
		OTHER_GAME_ID_5POKER,
		OTHER_GAME_ID_ROULETTE,
		OTHER_GAME_ID_BLACKJACK,
		OTHER_GAME_ID_LOTTERY,
		OTHER_GAME_ID_BINGO,
		OTHER_GAME_ID_WHEEL,
		OTHER_GAME_ID_HORSE_BET,
	};
}

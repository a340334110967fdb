using System.Collections.Generic;

/// <summary>
/// Slot machine id lists. Bet ids below UNKNOWN_NUMBER_PREFIX are slot bets; lobby places past the real
/// machines get UNKNOWN_NUMBER_PREFIX + index; the other games sit at 10000 and up.
/// </summary>
class DefSlotID
{
	public const int UNKNOWN_NUMBER_PREFIX = 9900;

	/// <summary>
	/// Slots the server has opened tables for (filled from the table lists), normal and VIP.
	/// </summary>
	public static List<int> SERVER_OPEN_MACHINE = new List<int>();
	public static List<int> SERVER_OPEN_VIP_MACHINE = new List<int>();

	/// <summary>
	/// Nine square machines (their plate bundle holds "ui" and "fever").
	/// </summary>
	public static readonly int[] NS_MACHINE = new int[]
	{
		DefNineSquareSlotID.NS_FRUIT,
		DefNineSquareSlotID.NS_MAHJONG,
		DefNineSquareSlotID.NS_XIYOUJI,
		DefNineSquareSlotID.NS_PILI,
		DefNineSquareSlotID.NS_LUCKYDINER,
		DefNineSquareSlotID.NS_SHERLOCK,
		DefNineSquareSlotID.NS_LOYKRATHONG,
	};

	/// <summary>
	/// Pachislot machines (they download movies).
	/// </summary>
	public static readonly int[] PS_MACHINE = new int[]
	{
		DefPachiSlotID.XIYU,
		DefPachiSlotID.PILI,
	};

	/// <summary>
	/// Slots whose menu changes its sprites by language (their plate bundle holds "ui").
	/// </summary>
	public static readonly int[] CSPRITE_MACHINE = new int[] { 2 };

	/// <summary>
	/// Small Mario machines of the second kind.
	/// </summary>
	public static readonly int[] MARIO2 = new int[] { 58, 65 };

	/// <summary>
	/// Match4 machines.
	/// </summary>
	public static readonly int[] MATCH4 = new int[] { 88 };
}

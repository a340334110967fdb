/// <summary>
/// Holds VIP limits and the numeric indexes of VIP list entries as constants.
/// </summary>
internal class DefVIP
{
	public const int MAX_VIP_LEVEL = 10;

	public const int MAX_VIP_AMOUNT = 15;

	/// <summary>
	/// Same value as VIP_LIST_PAY.
	/// </summary>
	public const uint VIP_LIST_START = 1u;

	public const uint VIP_LIST_PAY = 1u;

	public const uint VIP_LIST_FREECHIPS = 2u;

	public const uint VIP_LIST_SLOT_BET_MAX = 3u;

	public const uint VIP_LIST_MACHINE = 4u;

	public const uint VIP_LIST_AUTOSPIN = 5u;

	public const uint VIP_LIST_DAYREWARD = 6u;

	public const uint VIP_LIST_GIFT = 7u;

	public const uint VIP_LIST_TIMEREWARD = 8u;

	public const uint VIP_LIST_EXP = 9u;

	public const uint VIP_LIST_WINBACK = 10u;

	public const uint VIP_LIST_SAVING = 11u;

	public const uint VIP_LIST_SAVING_MAX = 12u;

	public const uint VIP_LIST_GIFT_SEND = 13u;

	public const uint VIP_LIST_DONATE_MAX = 14u;

	public const uint VIP_LIST_FREESPIN = 16u;

	public const uint VIP_LIST_JACKPOT = 17u;

	/// <summary>
	/// One above JACKPOT, the highest index.
	/// </summary>
	public const uint VIP_LIST_TOTAL = 18u;

	/// <summary>
	/// Equals VIP_LIST_DONATE_MAX, so a START-to-END range spans 1 to 14 and leaves out FREESPIN
	/// (16) and JACKPOT (17).
	/// </summary>
	public const uint VIP_LIST_END = 14u;

	public const uint MAX_AUTO_SPIN_TIMES = 10u;
}

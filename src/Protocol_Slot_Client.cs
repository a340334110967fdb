/// <summary>
/// Defines two separate tables of integer protocol codes for a slots game, one for messages
/// received and one for commands sent. Each table starts with a NONE value of 0. Equal numbers in
/// the two tables mean unrelated things, such as MACHINE_SPIN being 3 here while SPIN is 2 when
/// sending.
/// </summary>
public class ProtocolSlotsRecv
{
	public const int GAMEPRT_SLOTS_NONE = 0;

	public const int GAMEPRT_SLOTS_JOIN_GAME_RESPONSE = 1;

	public const int GAMEPRT_SLOTS_REQUIRE = 2;

	public const int GAMEPRT_SLOTS_MACHINE_SPIN = 3;

	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN = 4;

	public const int GAMEPRT_SLOTS_MACHINE_BONUS_GAME = 5;

	public const int GAMEPRT_SLOTS_MACHINE_IDLE = 6;

	public const int GAMEPRT_SLOTS_MACHINE_GAMBLE_DECISION = 7;

	public const int GMAEPRT_SLOTS_MACHINE_ENTER_GAMBLE = 8;

	public const int GAMEPRT_SLOTS_MACHINE_GAMBLE = 9;

	public const int GAMEPRT_SLOTS_MACHINE_COLLECT_GAMBLE_BANK = 10;

	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN_END = 11;

	public const int GAMEPRT_SLOTS_UPDATE_JACKPOT_COINS = 12;

	public const int GAMEPRT_SLOTS_MACHINE_BONUS_GAME_END = 13;

	/// <summary>
	/// The nine-square codes share one number sequence with the slots codes, so values 14 and 15
	/// are already taken.
	/// </summary>
	public const int GAMEPRT_NINESQUARE_STOP_COLUMN = 14;

	public const int GAMEPRT_NINESQUARE_UPDATE_FEVER = 15;

	public const int GAMEPRT_SLOTS_MACHINE_SPIN_FAST = 16;

	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN_FAST = 17;

	public const int GAMEPRT_SLOTS_MACHINE_COMBO_SPIN = 18;

	public const int GAMEPRT_SLOTS_MACHINE_COMBO_SPIN_FAST = 19;

	public const int GAMEPRT_SLOTS_MACHINE_FREE_COMBO_SPIN = 20;

	public const int GAMEPRT_SLOTS_MACHINE_FREE_COMBO_SPIN_FAST = 21;

	public const int GAMEPRT_SLOTS_MACHINE_FREE_SPIN_GAME = 22;
}
/// <summary>
/// The command codes have their own numbering, independent of the received-message table above.
/// </summary>
public class ProtocolSlotsSend
{
	public const int GAMECMD_SLOTS_NONE = 0;

	public const int GAMECMD_SLOTS_ACTION = 1;

	public const int GAMECMD_SLOTS_SPIN = 2;

	public const int GAMECMD_SLOTS_BONUS_GAME_COLLECT = 3;

	public const int GAMECMD_SLOTS_BONUS_GAME_LEAVE = 4;

	public const int GAMECMD_SLOTS_BONUS_GAME_INFO = 5;

	public const int GAMECMD_NINESQUARE_STOP_COLUMN = 6;

	public const int GAMECMD_SLOTS_SPIN_FAST = 7;

	/// <summary>
	/// No command uses the value 8, so the numbering jumps from 7 to 9.
	/// </summary>
	public const int GAMECMD_SLOTS_SELECT_FREE_SPIN = 9;
}

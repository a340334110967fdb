/// <summary>
/// Slots action codes of the slot-91 gamble: pick a play mode (the slots gamble action) and collect the bank.
/// </summary>
public class CmdId
{
	public static class CmdA
	{
		public const int ActionRequestPlayerSetSlots91PlayModeV1 = DefSlot.SLOTS_ACT_TYPE_GAMBLE;
		public const int ActionRequestPlayerSetSlots91GetV1 = DefSlot.SLOTS_ACT_TYPE_COLLECT_GAMBLE_BANK;
	}
}

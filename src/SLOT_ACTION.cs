/// <summary>
/// Actions the classic slot sends with cs_net_sender_slots.sendAction; the same numbers as
/// DefSlot.SLOTS_ACT_TYPE_*.
/// </summary>
public enum SLOT_ACTION
{
	SPIN_STOP = DefSlot.SLOTS_ACT_TYPE_FINISH_SPIN,
	FREE_SPIN_STOP = DefSlot.SLOTS_ACT_TYPE_FINISH_FREE_SPIN,
	SLOT_STOP = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE,
}

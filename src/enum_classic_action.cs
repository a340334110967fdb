/// <summary>
/// Action codes the classic slot sends with cs_net_sender_slots.sendAction.
/// </summary>
public static class enum_classic_action
{
	// Asks for the latest board and counts again; cs_slot_main sends the same request as
	// DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE.
	public const int RESTART_INFO = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE;
}

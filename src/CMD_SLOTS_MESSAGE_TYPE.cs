/// <summary>
/// Actions the Match3 slot sends with cs_net_sender_slots.sendAction; the same numbers as
/// DefSlot.SLOTS_ACT_TYPE_*.
/// </summary>
public enum CMD_SLOTS_MESSAGE_TYPE
{
	CS_SPIN_END_WAIT_ACTION = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE,
	CS_CASINO_BUY_BONUS_GAME = DefSlot.SLOTS_ACT_TYPE_FINISH_BONUS_GAME,
	CS_CASINO_BUY_FREE_BONUS_GAME = DefSlot.SLOTS_ACT_TYPE_FINISH_FREE_BONUS_GAME,
}

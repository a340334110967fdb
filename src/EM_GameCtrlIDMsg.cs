/// <summary>
/// Action codes the classic slot sends with cs_net_sender_slots.sendAction; the same numbers as
/// DefSlot.SLOTS_ACT_TYPE_*.
/// </summary>
public enum EM_GameCtrlIDMsg
{
	EMSG_GAMECTRL_SIT_DOWN = DefSlot.SLOTS_ACT_TYPE_BUYIN_AND_SITDOWN,
}

/// <summary>
/// Little Mary results that play the running animations (cs_mario_manager_base.GetResultType, DefMario's
/// spin results): the scatter run and the train run.
/// </summary>
public enum EnumSlotResultType
{
	SLOT_RET_TYPE_BIG = DefMario.SMALLMARIO_SPIN_RESULT_SCATTER,
	SLOT_RET_TYPE_MEGA = DefMario.SMALLMARIO_SPIN_RESULT_TRAIN,
}

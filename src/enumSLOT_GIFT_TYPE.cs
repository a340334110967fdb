/// <summary>
/// Big-win level of a Little Mary win from which a big-win panel is shown (DefMario's copper level;
/// silver, jackpot and mega lie above it).
/// </summary>
public enum enumSLOT_GIFT_TYPE
{
	SLOT_GIFT_TYPE_MEGA_WIN = DefMario.SMALLMARIO_BIG_WIN_LEVEL_COPPER,
}

/// <summary>
/// Slot ids of the classic machines that use cs_classic_manager's effect sound table (the diamond
/// classic, 83, has its own manager and sounds); the same numbers as DefClassicSlotID.
/// </summary>
public enum XXX_SOUND
{
	SLOT_CLASSIC_SLOT_CLASSIC = DefClassicSlotID.CS_CLASSIC,
	SLOT_JQH_SLOT_JQH = DefClassicSlotID.CS_SANTACLASSIC,
}

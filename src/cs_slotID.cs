/// <summary>
/// Rooms whose line lights cs_slot_light hides, compared with the table's game id. No DefGameID id
/// is either machine, so they take the first ids after DefGameID's highest room (19).
/// </summary>
public enum cs_slotID
{
	SLOT_WEREWOLF = 20,
	SLOT_4FU,
}

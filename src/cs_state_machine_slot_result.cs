/// <summary>
/// Result states of a spin, in the numbers of cs_slot_manager.changeState.
/// </summary>
public class cs_state_machine_slot_result
{
	public enum STATE_ENUM
	{
		BIGWIN_NORMAL = DefSlot.STATE_BIG_WIN,
		// Entered on a mega win (special event 2).
		SPECIAL_FREESPIN = DefSlot.STATE_MEGA_WIN,
	}
}

/*
 * Machine phase codes 0 to 9. They run from opening through normal play, interlude and small
 * chance to the regular and super bonus phases. Each of those bonus phases has an enter check, the
 * regular one also has an end check, and special play comes last.
 */
using UnityEngine;

internal class DefPachiSlotServerState {
	public const int PACHISLOT_MACHINE_PHASE_OPENING 				= 0;
	public const int PACHISLOT_MACHINE_PHASE_NORMAL					= 1;
	public const int PACHISLOT_MACHINE_PHASE_INTERLUDE				= 2;
	public const int PACHISLOT_MACHINE_PHASE_SMALL_CHANCE			= 3;
	public const int PACHISLOT_MACHINE_PHASE_REGULAR_BONUS_ENTER_CHECK = 4;
	public const int PACHISLOT_MACHINE_PHASE_REGULAR_BONUS			= 5;
	public const int PACHISLOT_MACHINE_PHASE_REGULAR_BONUS_END_CHECK = 6;
	public const int PACHISLOT_MACHINE_PHASE_SUPER_BONUS_ENTER_CHECK = 7;
	public const int PACHISLOT_MACHINE_PHASE_SUPER_BONUS 			= 8;
	public const int PACHISLOT_MACHINE_PHASE_SPECIAL_PLAY 			= 9;
}

/*
 * PachiSlot roommate event codes: 0 is none, 1 is regular bonus, 2 is super bonus and 3 is JP.
 */
using UnityEngine;

internal class DefPachiSlotOtherReward {
	public const int PACHISLOT_ROOMMATE_EVENT_NONE					= 0;
	public const int PACHISLOT_ROOMMATE_EVENT_REGULAR_BONUS			= 1;
	public const int PACHISLOT_ROOMMATE_EVENT_SUPER_BONUS			= 2;
	public const int PACHISLOT_ROOMMATE_EVENT_JP					= 3;
	
}

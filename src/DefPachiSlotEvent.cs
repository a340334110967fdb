/*
 * PachiSlot event codes, running from NON at 0 up to SPIECALICON at 5.
 */
using UnityEngine;

internal class DefPachiSlotEvent {
	public const int NON = 0;
	public const int SPINTOEND = 1; 
	public const int AT = 2;
	public const int BIGSPIN = 3;
	public const int SPEVENT_SP_RECORD = 4;
	public const int JP = 4;
	public const int SPIECALICON = 5;
}

/*
 * One static array that holds six icon IDs.
 */
using UnityEngine;

internal class DefPachiSlotOnlyOne {
	public static readonly  int[] ICON = new int[] {2,6,7,8,9,10};
}

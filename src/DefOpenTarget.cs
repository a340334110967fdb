/*
 * Open target codes: General is 0 and Other is 2, and no code here uses 1.
 */
using UnityEngine;


internal class DefOpenTarget {
	public const int General = 0;
	public const int Other = 2;
}

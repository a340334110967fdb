/*
 * Holds a single advertiser code, Example, which is set to -1.
 */
using UnityEngine;


internal class DefAdvertisers {
	public const int Example = -1;
}

/*
 * Two fixed face codes: GM_TOTO is 99 and GUEST is 98.
 */
using UnityEngine;

internal class DefSysFace {
	public const int GM_TOTO = 99;
	public const int GUEST = 98;
}

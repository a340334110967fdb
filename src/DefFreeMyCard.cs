/*
 * One limit constant, FREE_MY_CARD_LEVEL_LIMIT, which is fixed at 5.
 */
using UnityEngine;


internal class DefFreeMyCard  {
	public const int FREE_MY_CARD_LEVEL_LIMIT = 5;
}

/*
 * Two play area bet codes for horse racing, 1 and 2.
 */
using UnityEngine;


internal class DefHorseRacingArea
{
	public const int PLAYAREA_BET_1 = 1;
	public const int PLAYAREA_BET_2= 2;
}

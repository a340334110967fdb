/*
 * Codes for the nine-square game's overall record, from NONE 0 through BLUE7 13.
 * NINESQUARE_REC_OVERALL_NUM 14 is their count, so the codes can index a 14-entry table directly.
 */
using UnityEngine;
// Nine Square... 공통 정의...

internal class DefNineSquare
{
	public const int NINESQUARE_REC_OVERALL_NONE	= 0;
	public const int NINESQUARE_REC_OVERALL_FRUIT	= 1;
	public const int NINESQUARE_REC_OVERALL_CHERRY	= 2;
	public const int NINESQUARE_REC_OVERALL_ORANGE	= 3;
	public const int NINESQUARE_REC_OVERALL_APPLE	= 4;
	public const int NINESQUARE_REC_OVERALL_GRAPE	= 5;
	public const int NINESQUARE_REC_OVERALL_WATERMELON = 6;
	public const int NINESQUARE_REC_OVERALL_ANYBAR	= 7;
	public const int NINESQUARE_REC_OVERALL_1BAR	= 8;
	public const int NINESQUARE_REC_OVERALL_2BAR	= 9;
	public const int NINESQUARE_REC_OVERALL_3BAR	= 10;
	public const int NINESQUARE_REC_OVERALL_ANY7	= 11;
	public const int NINESQUARE_REC_OVERALL_RED7	= 12;
	public const int NINESQUARE_REC_OVERALL_BLUE7	= 13;
	public const int NINESQUARE_REC_OVERALL_NUM		= 14;
}

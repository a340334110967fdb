/*
 * Two platform codes, plus GAME_ID, which maps each of them to its game ID number.
 */
using System.Collections.Generic;

internal class DefPlatform
{
	public const int UJ = 0;
	public const int UJ_ID = 1;

	public static readonly Dictionary<int, int> GAME_ID = new Dictionary<int, int>
	{
		{ DefPlatform.UJ, 54},
		{ DefPlatform.UJ_ID, 13},
	};

}

/*
 * Bingo item constants in three groups that reuse the same small integers: rarity (0 to 2), item
 * type (1 to 9) and cool-down type (0 to 6). A value means nothing unless its group is known,
 * because, for example, 1 is BASIC, STAR and TYPE_EXP at once.
 */
using UnityEngine;

internal class DefBingoItem {

	public const int BASIC = 1;
	public const int VALUABLE = 2;
	public const int NONE = 0;

	//item type
	public const int STAR = 1;
	public const int EXP = 2;
	public const int DOUBLE_STAR = 3;
	public const int MONEY = 4;
	public const int NON_COLD_DOWN = 5;
	public const int BINGO_NUMBER = 6;
	public const int HELPER = 7;
	public const int THREE_STAR = 8;
	public const int THREE_MONEY = 9;
	
	//coldDownType
	public const int TYPE_NONE = 0;
	public const int TYPE_EXP = 1;
	public const int TYPE_MONEY = 2;
	public const int TYPE_STAR = 3;
	public const int TYPE_BINGO_NUMBER = 4;
	public const int TYPE_CD_END = 5;
	public const int TYPE_HINT = 6;

	public const int ITEM_TYPE_DATA_MONEY = 1;

}

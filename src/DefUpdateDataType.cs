/// <summary>
/// Names update-data codes 1 to 11 as uint constants.
/// </summary>
internal class DefUpdateDataType
{
	public const uint UPDATE_DATA_MONEY = 1u;

	public const uint UPDATE_DATA_POINTS = 2u;

	public const uint UPDATE_DATA_POINTSBONUS = 3u;

	public const uint UPDATE_DATA_CHIPS = 4u;

	public const uint UPDATE_DATA_FINISH_ACHIEVEMENT = 5u;

	public const uint UPDATE_DATA_MAIN_EXP = 6u;

	public const uint UPDATE_DATA_CROWN = 7u;

	public const uint UPDATE_DATA_ACHIEVEMENT_POINT = 8u;

	public const uint UPDATE_DATA_SHOW_ACHI_BUBBLE = 9u;

	public const uint UPDATE_DATA_GAMETABLE_ID = 10u;

	public const uint UPDATE_DATA_ITEMCARD_ID = 11u;

	/// <summary>
	/// One above the last code, 11, so it can serve as an exclusive bound or a size for
	/// code-indexed tables.
	/// </summary>
	public const uint MAX_UPDATE_DATA_NUM = 12u;
}

/// <summary>
/// 網路物件更新的類型 (EN_NET_OBJECT_UPDATE_VALUE_TYPE).
/// </summary>
public enum DefEnNetObjectUpdateType
{
	MONEY,
	POINT,
	POINT_BONUS,
	CHIP,
	FINISH_ACHIEVEMENT,
	MAIN_EXP,
	CROWN,
	ACH_POINT,
	/// <summary>
	/// The explicit 10 skips 8 and 9, so ITEM_CARD_ID is 11 and POINT_MULTI is 12.
	/// </summary>
	GAME_TABLE_ID = 10,
	ITEM_CARD_ID,
	POINT_MULTI,
}

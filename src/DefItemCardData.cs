/// <summary>
/// 道具卡的字串 id.
/// </summary>
public static class DefItemCardData
{
	public const int FIDE_TEXT_CONSTID_ITEM_CARD_ERROR_CODE = 7000;
}

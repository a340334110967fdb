/// <summary>
/// Ids of string.xml texts the code names by constant.
/// </summary>
public class cs_text_data_xml
{
	public enum CONST_ID
	{
		FIDE_TEXT_CONSTID_YOU_HAD_USING_CARD = 10800,
		FIDE_TEXT_CONSTID_CANT_USE_ITEM_CARD_TOURNAMENT,
		FIDE_TEXT_CONSTID_CARD_BAG_FULL,
		FIDE_TEXT_CONSTID_STOP_BONUSFREESPIN_NOTFINISH,
	}
}

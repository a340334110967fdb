/// <summary>
/// Item types a bingo card cell can hold (cs_bingo_content_data.itemType, as the server sends them). 0 is no
/// item; the item-index request uses it as its marker. bingo_item_type.xml is in this order, so the token's
/// value is row 1.
/// </summary>
public class eBINGO_ITEM_TYPE
{
	public const int NONE = 0;
	public const int TOKEN = 1;
	public const int BARN = 2;
	public const int EXP = 3;
	public const int REDSTAR = 4;
}

/// <summary>
/// 商城道具: the shop item id and the item (item.xml proto) it sells.
/// </summary>
public class cs_shop_item_info
{
	private int _id;
	private int _item_proto;

	public cs_shop_item_info(int id, int item_proto)
	{
		_id = id;
		_item_proto = item_proto;
	}

	public int getID
	{
		get { return _id; }
	}

	public int getItemProto
	{
		get { return _item_proto; }
	}
}

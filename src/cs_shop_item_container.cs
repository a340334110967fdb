using System.Collections.Generic;
using TcpNet;

/// <summary>
/// 商城道具: the shops the server lists at login (SHOP_ITEM_INFO), by shop kind, and every shop
/// item by its id.
/// </summary>
public class cs_shop_item_container
{
	private Dictionary<int, cs_shop_page_container> _shops = new Dictionary<int, cs_shop_page_container>();
	private Dictionary<int, cs_shop_item_info> _items = new Dictionary<int, cs_shop_item_info>();

	/// <summary>
	/// Shop count (ushort); each shop: kind (byte), page count (byte); each page: item count (ushort);
	/// each item: shop item id (int), item proto (int). A new list replaces the old one.
	/// </summary>
	public void receiveAllDataFromServer(FlashResponseBase prt)
	{
		_shops.Clear();
		_items.Clear();

		int shop_count = (int)prt.readUnsignedShort();
		for (int s = 0; s < shop_count; s++)
		{
			int kind = prt.readByte();
			int page_count = prt.readByte();
			cs_shop_page_container shop = new cs_shop_page_container();
			for (int p = 0; p < page_count; p++)
			{
				int item_count = (int)prt.readUnsignedShort();
				List<cs_shop_item_info> items = new List<cs_shop_item_info>();
				for (int i = 0; i < item_count; i++)
				{
					cs_shop_item_info info = new cs_shop_item_info(prt.readInt(), prt.readInt());
					items.Add(info);
					_items[info.getID] = info;
				}
				shop.addPage(items);
			}
			_shops[kind] = shop;
		}
	}

	/// <summary>
	/// 商城 of a kind (2 = the gift shop), null before the server has listed it.
	/// </summary>
	public cs_shop_page_container getShopPageContainer(int kind)
	{
		cs_shop_page_container shop;
		_shops.TryGetValue(kind, out shop);
		return shop;
	}

	public cs_shop_item_info getShopItemInfo(int id)
	{
		cs_shop_item_info info;
		_items.TryGetValue(id, out info);
		return info;
	}
}

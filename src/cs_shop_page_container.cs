using System.Collections.Generic;

/// <summary>
/// 一個商城: its pages, each a list of shop items.
/// </summary>
public class cs_shop_page_container
{
	private List<List<cs_shop_item_info>> _pages = new List<List<cs_shop_item_info>>();

	public void addPage(List<cs_shop_item_info> items)
	{
		_pages.Add(items);
	}

	/// <summary>
	/// 頁數內道具數, 0 for a page that isn't there.
	/// </summary>
	public int getPageItemNum(int page)
	{
		if (page < 0 || page >= _pages.Count)
			return 0;
		return _pages[page].Count;
	}

	public cs_shop_item_info getShopItemInfo(int page, int index)
	{
		if (index < 0 || index >= getPageItemNum(page))
			return null;
		return _pages[page][index];
	}

	public int getItemID(int page, int index)
	{
		cs_shop_item_info info = getShopItemInfo(page, index);
		return (info == null) ? 0 : info.getID;
	}

	/// <summary>
	/// The item.xml row of the item sold at page/index.
	/// </summary>
	public cs_item_data_xml getItemData(int page, int index)
	{
		cs_shop_item_info info = getShopItemInfo(page, index);
		if (info == null)
			return null;
		return cs_xml_data.getInstance.getItemData(info.getItemProto);
	}

	/// <summary>
	/// 排序: each page by the items' unlock level, lowest first.
	/// </summary>
	public void sortItem()
	{
		for (int i = 0; i < _pages.Count; i++)
		{
			_pages[i].Sort(compareUnlockLevel);
		}
	}

	private static int compareUnlockLevel(cs_shop_item_info a, cs_shop_item_info b)
	{
		return getUnlockLevel(a).CompareTo(getUnlockLevel(b));
	}

	private static int getUnlockLevel(cs_shop_item_info info)
	{
		cs_item_data_xml data = cs_xml_data.getInstance.getItemData(info.getItemProto);
		return (data == null) ? 0 : data.getUnlockLevel;
	}
}

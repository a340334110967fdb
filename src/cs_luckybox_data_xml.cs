/*
 * Holds one lucky box level: an id, a name id, a box level, a needed point total, a big win count
 * and a total bet limit, all set by the constructor. Six reward slots, each with an item type, a
 * count and an icon string, are filled afterwards by initParm and read back by slot index.
 */
using UnityEngine;

public class cs_luckybox_data_xml  
{
    private int 	_id;		
	private int 	_name_id;	
	private int 	_box_level;	
	private long 	_need_point;	
	private int		_big_win_count;
	private long	_total_bet_limit;

	/// <summary>
	/// The three arrays are parallel and sized 6 when created. Until initParm runs, item types and
	/// counts read 0 and icons read null.
	/// </summary>
	private int[] 	_itemType = new int[6];	
	private long[] 	_count = new long[6];
	private string[] _icon = new string[6];


	public cs_luckybox_data_xml (int id, int name_id, int box_level, long need_point, int big_win_count, long total_bet_limit) 
	{
		_id					= id;
		_name_id			= name_id;
		_box_level			= box_level;
		_need_point			= need_point;
		_big_win_count		= big_win_count;
		_total_bet_limit	= total_bet_limit;
	}
	
    public int getId
    {
        get { return _id; }
    }

	public int getNameId 
	{
        get { return _name_id; }
    }

	public int getBoxLv
	{
        get { return _box_level; }
    }

	public long getNeedPoint
	{
        get { return _need_point; }
    }

	public int getBigWinCount
	{
		get { return _big_win_count; }
	}
	
	public long getTotalBetLimit
	{
		get { return _total_bet_limit; }
	}

	/// <summary>
	/// Indexes 0 to 5 return a slot. An index of 6 or more returns 0 instead of throwing, while a
	/// negative index still throws. getCount and getIcon follow the same rule, with getIcon
	/// returning string.Empty.
	/// </summary>
	public int getItemType(int index)
	{
		if ( index < _itemType.Length ) return _itemType[index];
		else return 0;
	}

	public long getCount(int index)
	{
		if ( index < _count.Length ) return _count[index];
		else return 0;
	}
	
	public string getIcon(int index)
	{
		if ( index < _icon.Length ) return _icon[index];
		else return string.Empty;
	}

	/// <summary>
	/// Argument n fills slot n-1 in all three arrays. Calling this again overwrites every slot.
	/// </summary>
	public void initParm(int type1, long count1, string icon1, 
						int type2, long count2, string icon2, 
						int type3, long count3, string icon3, 
						int type4, long count4, string icon4, 
						int type5, long count5, string icon5, 
						int type6, long count6, string icon6)
	{
		_itemType[0] = type1;
		_count[0] = count1;
		_icon[0] = icon1;

		_itemType[1] = type2;
		_count[1] = count2;
		_icon[1] = icon2;

		_itemType[2] = type3;
		_count[2] = count3;
		_icon[2] = icon3;

		_itemType[3] = type4;
		_count[3] = count4;
		_icon[3] = icon4;

		_itemType[4] = type5;
		_count[4] = count5;
		_icon[4] = icon5;

		_itemType[5] = type6;
		_count[5] = count6;
		_icon[5] = icon6;
	}
}

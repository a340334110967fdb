/*
 * Holds one item card record of ten values, nine ints and a string icon id, which the constructor
 * copies into auto-properties.
 */
using UnityEngine;

public class cs_item_card_data_xml 
{
	/// <summary>
	/// cs_item_card_data_xml
	/// 道具卡 紀錄該道具卡的效果
	/// </summary>
	public cs_item_card_data_xml (int id, int name_id, int title_id, int vip_min, int bet_max, int count_max, int life_limited, string icon_id, int game_id, int theme_id) 
	{
		this.id = id;
		this.name_id = name_id;
		this.title_id = title_id;
		this.vip_min = vip_min;
		this.bet_max = bet_max;
		this.count_max = count_max;
		this.life_limited = life_limited;
		this.icon_id = icon_id;
		this.game_id = game_id;
		this.theme_id = theme_id;
	}

	#region Properties
	/// <summary>
	/// Each property below has a private setter, so only code inside this class can assign it, and
	/// only the constructor does. Code outside the class sees read-only values.
	/// </summary>
	public int id
	{
		get;
		private set;
	}
	public int name_id	
	{
		get;
		private set;
	}
	public int title_id
	{       
		get;
		private set;
	}
	public int vip_min
	{       
		get;
		private set;
	}
	public int bet_max
	{       
		get;
		private set;
	}
	public int count_max
	{
		get;
		private set;
	}
	public int life_limited
	{       
		get;
		private set;
	}
	public string icon_id
	{       
		get;
		private set;
	}
	public int game_id
	{       
		get;
		private set;
	}
	public int theme_id
	{       
		get;
		private set;
	}

	#endregion
}

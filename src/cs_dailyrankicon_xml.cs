/*
 * Holds one daily rank icon row: an id, an icon name and two int ids. Every property has a public
 * setter.
 */
using UnityEngine;

public class cs_dailyrankicon_xml
{
	private int _id;
	private string _icon_name;
	private int _slot_id;
	private int _game_id;
	
	/// <summary>
	/// game_id comes before slot_id here, the reverse of the field order. Both are ints, so swapped
	/// arguments still compile.
	/// </summary>
	public cs_dailyrankicon_xml (int id, string icon_name, int game_id, int slot_id ) 
	{
		_id					= id;
		_icon_name			= icon_name;
		_game_id			= game_id;
		_slot_id			= slot_id;
	}
	
	public int ID 
	{
		get { return this._id; }
		set { this._id = value; }
    }

	public string ICON_NAME 
	{
		get { return this._icon_name; }
		set { this._icon_name = value; }
    }

	public int SLOT_ID 
	{
		get { return this._slot_id; }
		set { this._slot_id = value; }
    }

	public int GAME_ID 
	{
		get { return this._game_id; }
		set { this._game_id = value; }
    }
}

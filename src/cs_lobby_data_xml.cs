/*
 * Holds one lobby entry: an id, a string type and theme, a sort id, a slot id, a top label and an
 * int parameter. All are set once and read through get-only properties.
 */
using UnityEngine;

public class cs_lobby_data_xml  
{
	private int 	_id;
	private string 	_type;
	private string	_theme;
	private int		_sort_id;
	private int	 	_slot_id;
	private string 	_top_label;
	private int		_exc_param;
	
	public cs_lobby_data_xml (int id, string type, string theme, int sort_id, int slot_num, string top_label, int exc_param) 
	{
		_id				= id;
		_type 			= type;
		_theme			= theme;
		_sort_id		= sort_id;
		// The constructor parameter is named slot_num, but it is stored here and returned by
		// getSlot_id.
		_slot_id 		= slot_num;
		_top_label		= top_label;
		_exc_param		= exc_param;
	}
	
    public int getID
    {
        get { return _id; }
    }
	
	public string getType 
	{
		get { return _type; }
	}
	
	public string getTheme 
	{
		get { return _theme; }
	}
	
	public int getSort_id 
	{
		get { return _sort_id; }
	}
	
	public int getSlot_id 
	{
		get { return _slot_id; }
	}
	
	public string getTop_label 
	{
		get { return _top_label; }
	}

	public int getExc_param
	{
		get { return _exc_param; }
	}
}

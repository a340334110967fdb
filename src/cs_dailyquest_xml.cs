/*
 * Holds one daily quest row of ids, a block, a string game id, a reward type, a value and a theme
 * id, all set by the constructor. A separate array of four long parameters is filled later by
 * initParam and read back by index through getParam.
 */
using UnityEngine;

public class cs_dailyquest_xml  
{
	private int		_id;			
	private int		_block;	
	private string	_game_id;	
	private int		_list_title_id;	
	private int		_list_content_id;	
	private int		_icon_id;	
	private int		_reward_type;
	private int		_value;	
	private int		_fix_theme_id;

	private long[] _param;

	public cs_dailyquest_xml (int id, int block, string game_id, int list_title_id, int list_content_id, int icon_id, int reward_type, int value, int fix_theme_id ) 
	{
		_id					= id;
		_block				= block;
		_game_id			= game_id;
		_list_title_id		= list_title_id;
		_list_content_id	= list_content_id;
		_icon_id			= icon_id;
		_reward_type		= reward_type;
		_value				= value;
		_fix_theme_id		= fix_theme_id;
	}
	
    public int getID
    {
        get { return _id; }
    }

	public int getBlock 
	{
		get { return _block; }
	}

	public string GetGame_ID 
	{
		get { return _game_id; }
	}

	public int getList_Title_ID
	{
        get { return _list_title_id; }
    }

	public int getList_Content_ID
	{
        get { return _list_content_id; }
    }

	public int getIcon_ID 
	{
		get { return _icon_id; }
	}

	public int getReward_Type 
	{
		get { return _reward_type; }
	}

	public int getValue
	{
        get { return _value; }
    }

	public int getFix_Theme_ID 
	{
		get { return _fix_theme_id; }
	}

	// ** 非同定參數 **
	public long getParam (int index)
	{
		// An index at or past the array length returns 0, so getParam(4) gives 0. A negative index
		// reaches the array access and throws.
		if ( index < _param.Length ) return _param[index];
		else return 0;
	}

	/// <summary>
	/// Must run before getParam, which reads the array created here. The fourth argument, p6, lands
	/// at index 3. Calling this again replaces the whole array.
	/// </summary>
	public void initParam(long p1, long p2, long p3, long p6)
	{
		_param = new long[4];

		_param[0] = p1;
		_param[1] = p2;
		_param[2] = p3;
		_param[3] = p6;
	}

}

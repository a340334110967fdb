/*
 * Holds one daily rank row: an id, a play-now type, a title id, a string icon id, a group id and
 * three string arguments. Every property has a public setter, so any holder of the instance can
 * change its values after the constructor fills them.
 */
using UnityEngine;

public class cs_dailyrank_xml
{
	private int _id;
	private int _play_now_type;
	private int _title_id;
	private string _icon_id;
	private int _group_id;
	private string _arg1;
	private string _arg2;
	private string _arg3;
	
	/// <summary>
	/// Parameters map one to one onto the fields in declaration order.
	/// </summary>
	public cs_dailyrank_xml (int id, int play_now_type, int title_id, string icon_id, int group_id, string arg1, string arg2, string arg3) 
	{
		_id					= id;
		_play_now_type 		= play_now_type;
		_title_id			= title_id;
		_icon_id			= icon_id;
		_group_id			= group_id;
		_arg1				= arg1;
		_arg2				= arg2;
		_arg3				= arg3;
	}
	
	public int ID 
	{
		get { return this._id; }
		set { this._id = value; }
    }

	public int PLAYNOWTYPE 
	{
		get { return this._play_now_type; }
		set { this._play_now_type = value; }
    }

	public int TITLEID 
	{
		get { return this._title_id; }
		set { this._title_id = value; }
    }

	public string ICONID 
	{
		get { return this._icon_id; }
		set { this._icon_id = value; }
    }

	public int GROUPID 
	{
		get { return this._group_id; }
		set { this._group_id = value; }
    }

	public string ARG1 
	{
		get { return this._arg1; }
		set { this._arg1 = value; }
    }

	public string ARG2 
	{
		get { return this._arg2; }
		set { this._arg2 = value; }
    }

	public string ARG3 
	{
		get { return this._arg3; }
		set { this._arg3 = value; }
    }
}

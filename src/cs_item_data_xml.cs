/*
 * Holds one item definition: an id, icon, outlook and color numbers, a name, a type, a sell value,
 * two int parameters, a time limit, an unlock level, a log level and a comment string. The
 * constructor fills every field and each value is read through a get-only property, so a built
 * record cannot change.
 */
using UnityEngine;

public class cs_item_data_xml
{
	private int 	_id;
	private int 	_icon;
	private int 	_outlook;
	private int 	_color;
	private string 	_name;
	private int 	_type;
	private int 	_sell;
	private int 	_param1;
	private int 	_param2;
	private int		_timeLimit;
	private int		_unlockLevel;
	private int		_logLevel;
	private string	_comment;

	/// <summary>
	/// Takes thirteen positional arguments, eleven ints plus the name and comment strings, in field
	/// order. Swapping two int arguments compiles without any warning.
	/// </summary>
	public cs_item_data_xml (int id, int icon, int outlook, int color, string name, int type, int sell, int param1, int param2, int timeLimit, int unlockLevel, int logLevel ,string comment)
	{
        _id 		= id;
		_icon 		= icon;
		_outlook 	= outlook;
		_color 		= color;
        _name 		= name;
        _type 		= type;
        _sell 		= sell;
        _param1 	= param1;
        _param2 	= param2;
        _timeLimit 	= timeLimit;
		_unlockLevel = unlockLevel;
		_logLevel 	= logLevel;
		_comment 	= comment;
	}

    public int getID
    {
        get { return _id; }
    }

	public int getIcon 
	{
		get { return _icon; }
	}

	public int getOutlook 
	{
		get { return _outlook; }
	}

	public int getColor 
	{
		get { return _color; }
	}

    public string getName
    {
        get { return _name; }
    }

    public int getType
    {
        get { return _type; }
    }

    public int getSell
    {
        get { return _sell; }
    }

    public int getParam1
    {
        get { return _param1; }
    }

    public int getParam2
    {
        get { return _param2; }
    }

    public int getTimeLimit
    {
        get { return _timeLimit; }
    }

	public int getUnlockLevel
	{
		get { return _unlockLevel; }
	}

	public int getLogLevel
	{
		get { return _logLevel; }
	}

	public string getComment
	{
		get { return _comment; }
	}
}

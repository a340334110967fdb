/*
 * Holds one pachislot movie row for a theme: a special event number with an int and a string
 * parameter, a one-hold jump value, and six string names for the standby, spin, one-hold,
 * two-hold, three-hold and continue movies. All twelve values are set once by the constructor and
 * exposed through get-only properties.
 */
using UnityEngine;

public class cs_pachislotmovie_data_xml  
{
	private int _id;
	private int _theme_id;
	private int _sp_event;
	private int _sp_event_param1;
	private string _sp_event_param2;
	private int _oneHold_Jump;
	private string _standby;
	private string _spin;
	private string _oneHold;
	private string _twoHold;
	private string _threeHold;
	private string _continueMovie;



	/// <summary>
	/// Takes twelve positional arguments, ending in a run of six strings. Swapping two of those
	/// strings compiles without warning and swaps what the two matching properties return.
	/// </summary>
	public cs_pachislotmovie_data_xml (int id, int theme_id, int sp_event, int sp_event_param1, string sp_event_param2, int onehold_jump, string standby, string spin, string onehold, string twohold, string threehold, string continuemovie) 
	{
		_id              = id;
		_theme_id        = theme_id;
		_sp_event        = sp_event;
		_sp_event_param1 = sp_event_param1;
		_sp_event_param2 = sp_event_param2;
		_oneHold_Jump    = onehold_jump;
		_standby         = standby;
		_spin            = spin;
		_oneHold         = onehold;
		_twoHold         = twohold;
		_threeHold       = threehold;
		_continueMovie   = continuemovie;
	}	
	
	public int ID
	{
		get{return _id;}
	}

	public int THEME_ID
	{
		get{return _theme_id;}
	}

	public int SP_EVENT
	{
		get{return _sp_event;}
	}

	public int SP_EVENT_PARAM1
	{
		get{return _sp_event_param1;}
	}

	public string SP_EVENT_PARAM2
	{
		get{return _sp_event_param2;}
	}

	public int ONEHOLD_JUMP
	{
		get{return _oneHold_Jump;}
	}

	public string STANDBY
	{
		get{return _standby;}
	}
	
	public string SPIN
	{
		get{return _spin;}
	}

	public string ONEHOLD
	{
		get{return _oneHold;}
	}

	public string TWOHOLD
	{
		get{return _twoHold;}
	}

	public string THREEHOLD
	{
		get{return _threeHold;}
	}

	public string CONTINUEMOVIE
	{
		get{return _continueMovie;}
	}
}

/*
 * Holds one horse for the horse race: an id, a group, five int ratings (speed, start_run, sprint,
 * curve and breakout) and two name strings, name_ch and name_en. All values are set once by the
 * constructor and exposed through get-only properties whose names match the constructor
 * parameters.
 */
using UnityEngine;

public class cs_horserace_horse_data_xml  
{
	private int		_id;			
	private int		_group;	
	private int		_speed;	
	private int		_start_run;	
	private int		_sprint;	
	private int		_curve;	
	private int		_breakout;	
	private string	_name_ch;	
	private string	_name_en;

	public cs_horserace_horse_data_xml (int id, int group, int speed, int start_run, int sprint, int curve, int breakout, string name_ch, string name_en) 
	{
		_id				= id;
		_group			= group;
		_speed			= speed;
		_start_run 		= start_run;
		_sprint 		= sprint;
		_curve 			= curve;
		_breakout 		= breakout;
		_name_ch		= name_ch;
		_name_en		= name_en;

	}
	
    public int id
    {
        get { return _id; }
    }

	public int group 
	{
		get { return _group; }
	}

	public int speed 
	{
		get { return _speed; }
	}

	public int start_run 
	{
		get { return _start_run; }
	}

	public int sprint 
	{
		get { return _sprint; }
	}

	public int curve 
	{
		get { return _curve; }
	}

	public int breakout 
	{
		get { return _breakout; }
	}

	public string name_ch 
	{
		get { return _name_ch; }
	}

	public string name_en 
	{
		get { return _name_en; }
	}
}

/*
 * Holds one pachislot light pattern row: an id, a light count, a beat count, a float beat, a loop
 * value and two strings, notation and pattern. All values are fixed at construction and read
 * through get-only properties.
 */
using UnityEngine;

public class cs_pachislot_light_data_xml  
{
	private int _id;
	private int _light_num;
	private int _beat_num;
	private float _beat;
	private int _loop;
	private string _notation;
	private string _pattern;
	
	public cs_pachislot_light_data_xml (int id,int light_num,int beat_num,float beat,int loop,string notation,string pattern) 
	{
		_id           = id;
		_light_num    = light_num;
		_beat_num     = beat_num;
		_beat         = beat;
		_loop         = loop;
		_notation     = notation;
		_pattern      = pattern;	
	}

	public int ID
	{
		get{return _id;}
	}

	public int LIGHT_NUM
	{
		get{return _light_num;}
	}

	public int BEAT_NUM
	{
		get{return _beat_num;}
	}

	public float BEAT
	{
		get{return _beat;}
	}

	public int LOOP
	{
		get{return _loop;}
	}

	public string NOTATION
	{
		get{return _notation;}
	}

	public string PATTERN
	{
		get{return _pattern;}
	}
}

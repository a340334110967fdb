/*
 * Holds an integer event ID and the untyped parameter array given at construction, exposed through
 * get-only properties.
 */
using UnityEngine;

/// <summary>
/// Bonus game event.
/// </summary>
public class BonusGameEvent{

	private int _eventID;
	private object[] _param;

	public BonusGameEvent( int eventID , params object[] param )
	{
		_eventID = eventID;
		_param = param;
	}

	public int EventID
	{
		get{ return _eventID; }
	}

	public object[] Param
	{
		get{ return _param; }
	}

}

/*
 * Holds a bingo group's ID, player count, state and unsigned timer as settable properties, with no
 * checks on the values.
 */
using UnityEngine;

public class cs_bingo_group_info 
{
	int 		_groupID;
	int			_players;
	int			_state;
	uint		_timer;

	public cs_bingo_group_info()
	{

	}

	public int GroupID
	{
		get { return _groupID;}
		set{ _groupID = value;}
	}
	public int Players
	{
		get { return _players;}
		set{ _players = value;}
	}
	public int State
	{
		get { return _state;}
		set{ _state = value;}
	}
	public uint Timer
	{
		get { return _timer;}
		set{ _timer = value;}
	}
}

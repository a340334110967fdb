/*
 * Holds one level row: the level, its experience as a double, a reward, a point value and four
 * pairs of game and limit values.
 */
using UnityEngine;

public class cs_level_data_xml
{
	private int 	_level;
	private double 	_exp;
	private int 	_reward;
	private int		_point;
	private int[] 	_game;
	private int[]	_limit;
	private int		_game_limit_Num;

	public cs_level_data_xml (int level, double exp, int reward, int point, int game1, int limit1, int game2, int limit2, int game3, int limit3, int game4, int limit4)
	{
        _level		= level;
		_exp 		= exp;
		_reward 	= reward;
		_point		= point;

		// The interleaved game and limit arguments are split into two parallel arrays, so game[i]
		// and limit[i] form one pair. For example, game3 and limit3 both land at index 2.
		_game		= new int[4];
		_limit		= new int[4];
		
		_game[0]	= game1;
		_game[1]	= game2;
		_game[2]	= game3;
		_game[3]	= game4;
		
		_limit[0]	= limit1;
		_limit[1]	= limit2;
		_limit[2]	= limit3;
		_limit[3]	= limit4;
	}
	
    public int getLevel
    {
        get { return _level; }
    }

	public double getExp 
	{
		get { return _exp; }
	}

	public int getReward 
	{
		get { return _reward; }
	}

    public int getPoint
    {
        get { return _point; }
    }

    /// <summary>
    /// Returns the internal array itself, so writing to an element changes this record for every
    /// later reader. The limit property works the same way.
    /// </summary>
    public int[] game
    {
        get { return _game; }
    }

    public int[] limit
    {
        get { return _limit; }
    }
    
	public int getGameLimitNum
	{
		get { return _game_limit_Num; }
	}
}

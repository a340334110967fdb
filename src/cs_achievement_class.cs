/*
 * Tracks which achievements are finished as a map from achievement id to a flag. loadAchievement
 * fills the map from a server bit field, and onFinishAchievement updates it locally.
 * cs_achievement_score_data is a read-only holder of an id, a score and a reward point.
 */
using UnityEngine;
using System.Collections.Generic;
using TcpNet;


public class cs_achievement_info
{
	private Dictionary<uint, bool> _is_finish = new Dictionary<uint, bool>(); 
	
	public cs_achievement_info() { }
	
	public bool isFinishAchievement( uint achievement_id )
	{
		if( _is_finish.ContainsKey( achievement_id ) )
			return _is_finish[achievement_id];

		return false;
	}




	//---------------------------//
	public void loadAchievement( TcpNet.FlashResponseBase prt )
	{ 
		_is_finish.Clear();
		byte serialize_param_type = (byte)prt.readUnsignedByte();

		if(GameConfig.DEBUG) Debug.Log("serialize_param_type = " + serialize_param_type);

		uint size = prt.readUnsignedShort();

		uint value = 0;
		for( int i = 0; i < size; i++ )
		{
			value = prt.readUint();

			for( int j = 0; j < 32; j++ ) 
			{
				uint single_index = (uint)1 << j;
				// Bit j of the i-th word belongs to achievement i*32+j, so bit 3 of the second
				// word (i=1) is id 35.
				int id = i * 32 + j;
				
				_is_finish.Add( (uint)id, (value & single_index) == single_index ); // get and save status...
			}
		}
	}

	public bool isLoadFinish()
	{
		// An empty map counts as not loaded, whether nothing has been loaded yet or a load read a
		// size of zero.
		if( _is_finish.Count == 0 )
			return false;
		
		return true;
	}
	
	public void onFinishAchievement( uint achievement_id )
	{
		if( !_is_finish.ContainsKey(achievement_id) )
			_is_finish.Add(achievement_id, false);
		
		_is_finish[achievement_id] = true;
	}
}

public class cs_achievement_score_data
{
	public cs_achievement_score_data( int id, uint score, uint point )
	{
		_achiID = id;
		_achScore = score;
		_rewardPoint = point;
	}
	
	private int _achiID = 0;
	public  int getAchiID{ get{ return _achiID; } }

	private uint _achScore = 0;
	public  uint getScore{ get{ return _achScore; } }
	
	private uint _rewardPoint = 0;
	public  uint getRewardPoint{ get{ return _rewardPoint; } }
}

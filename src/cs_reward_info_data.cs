/*
 * A data holder pairing an int reward type with an unsigned reward value, both settable without
 * checks.
 */
using UnityEngine;

public class cs_reward_info_data  {

	private int 	_rewardType;
	private uint 	_rewardValue;

    public cs_reward_info_data() { }
    public int rewardType
	{
		get{
			return _rewardType;
		}
		set{
			_rewardType = value;
		}
	}
    public uint rewardValue
	{
		get{
			return _rewardValue;
		}
		set{
			_rewardValue = value;
		}
	}
}

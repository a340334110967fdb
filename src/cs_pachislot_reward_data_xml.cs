/*
 * Holds one pachislot reward row for a theme: a reward number, three reward values and three
 * multipliers. The constructor packs the rewards and the multipliers into two three-element
 * arrays. Each array goes into its own dictionary under the reward number, where getRewardData and
 * getPayData look it up.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_pachislot_reward_data_xml  
{
	private int _id;
	private int _rewardNo;
	private int _theme_id;
	private int _reward_one;
	private int _reward_two;
	private int _reward_three;
	private int _normal_mul;
	private int _regular_mul;
	private int _super_mul;

	/// <summary>
	/// Each dictionary holds exactly one entry, added by the constructor. Nothing else adds to
	/// them.
	/// </summary>
	private Dictionary<int , int[]> dict_reward = new Dictionary<int, int[]>();
	private Dictionary<int , int[]> dict_pay = new Dictionary<int, int[]>();

	public cs_pachislot_reward_data_xml (int id, int themeid ,int rewardno,int rewardone,int rewardtwo,int rewardthree,int normalmul,int regularmul,int supermul) 
	{
		_id           = id;
		_theme_id     = themeid;
		_rewardNo     = rewardno;
		_reward_one   = rewardone;
		_reward_two   = rewardtwo;
		_reward_three = rewardthree;
		_normal_mul   = normalmul;
		_regular_mul  = regularmul;
		_super_mul    = supermul;			

		int[] rewardvalue = new int[3];
		rewardvalue[0] = rewardone;
		rewardvalue[1] = rewardtwo;
		rewardvalue[2] = rewardthree;
		// Keyed by the reward number passed in. Assigning REWARDNO later does not re-key the
		// entry, and the REWARD_ and _MUL setters do not update these arrays.
		dict_reward.Add(this._rewardNo,rewardvalue);

		int[] payvalue = new int[3];
		payvalue[0] = normalmul;
		payvalue[1] = regularmul;
		payvalue[2] = supermul;
		dict_pay.Add(this._rewardNo,payvalue);


	
	}

	public int ID
	{
		get{return this._id;}
		set{this._id = value;}
	}

	public int REWARDNO
	{
		get{return this._rewardNo;}
		set{this._rewardNo = value;}
	}

	public int THEME_ID
	{
		get{return this._theme_id;}
		set{this._theme_id = value;}
	}

	public int REWARD_ONE
	{
		get{return this._reward_one;}
		set{this._reward_one = value;}
	}

	public int REWARD_TWO
	{
		get{return this._reward_two;}
		set{this._reward_two = value;}
	}

	public int REWARD_THREE
	{
		get{return this._reward_three;}
		set{this._reward_three = value;}
	}

	public int NORMAL_MUL
	{
		get{return this._normal_mul;}
		set{this._normal_mul = value;}
	}

	public int REGULAR_MUL
	{
		get{return this._regular_mul;}
		set{this._regular_mul = value;}
	}

	public int SUPER_MUL
	{
		get{return this._super_mul;}
		set{this._super_mul = value;}
	}
	
	public int[] getRewardData(int _rewardKey)
	{
		// Any key other than the constructor's reward number throws KeyNotFoundException. The
		// returned array is the stored one, so changes to it persist.
		return this.dict_reward[_rewardKey];
	}

	public int[] getPayData(int _rewardKey)
	{
		return this.dict_pay[_rewardKey];
	}
}

/*
 * Holds one investment reward row: an id, a group, a type, an int goal and a reward number kept as
 * a string. Every property has a public setter.
 */
using UnityEngine;

public class cs_investment_reward_xml
{
	private int _id;
	private int _group;
	private int _type;
	private int _goal;
	private string _rewardnumber;
	
	public cs_investment_reward_xml (int id, int group, int type, int goal, string rewardnumber) 
	{
		_id					= id;
		_group 				= group;
		_type				= type;
		_goal				= goal;
		_rewardnumber				= rewardnumber;
	}
	
	public int ID 
	{
		get { return this._id; }
		set { this._id = value; }
    }

	public int GROUP 
	{
		get { return this._group; }
		set { this._group = value; }
    }

	public int TYPE 
	{
		get { return this._type; }
		set { this._type = value; }
    }

	public int GOAL 
	{
		get { return this._goal; }
		set { this._goal = value; }
    }

	/// <summary>
	/// Returns the raw string given to the constructor. Nothing here parses it or checks it as a
	/// number.
	/// </summary>
	public string REWARDNUMBER 
	{
		get { return this._rewardnumber; }
		set { this._rewardnumber = value; }
    }
}

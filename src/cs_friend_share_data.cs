/*
 * Holds one friend's shared profile values as public fields with no behavior. Only profileImage
 * has a set default, zero, and nothing validates the values.
 */
using UnityEngine;

//---------------------------------
// self get from friend data.
//---------------------------------
public class cs_friend_share_data
{
	//------------
	public int login_web_type;
	//------------
	public string login_web_UID;
	//------------
	public uint acc_ID;
	//-----------------
	public string nickname;

	//------------
	public double main_exp;
	public double	money;	
	public uint	ach_points;		///< 成就點數	
	public double logout_time;
	public int profileImage = 0;
}

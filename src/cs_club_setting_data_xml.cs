/*
 * Two plain holders: cs_club_setting_data_xml pairs a string name with a long value in public
 * fields, and ClubSetting lists nineteen integer keys numbered 1 to 19.
 */
using UnityEngine;

public class cs_club_setting_data_xml 
{
	public string name;
	public long value;
}

public class ClubSetting
{
	/// <summary>
	/// These are static readonly rather than const, so they cannot be used as case labels in a
	/// switch statement and must be compared with if.
	/// </summary>
	public static readonly int RANK_REWARDED_MAX = 1;
	public static readonly int CREATE_LEVEL_MIN = 2;
	public static readonly int CREATE_ACHIV = 3;
	public static readonly int CREATE_COST = 4;
	public static readonly int UPGRADE_COST2 = 5;
	public static readonly int UPGRADE_COST3 = 6;
	public static readonly int UPGRADE_COST4 = 7;
	public static readonly int UPGRADE_COST5 = 8;
	public static readonly int LEVEL_MAX = 9;
	public static readonly int MEMBERS_MAX1 = 10;
	public static readonly int MEMBERS_MAX2 = 11;
	public static readonly int MEMBERS_MAX3 = 12;
	public static readonly int MEMBERS_MAX4 = 13;
	public static readonly int MEMBERS_MAX5 = 14;
	public static readonly int NAME_LENGTH = 15;
	public static readonly int ANNOUNCE_LENGTH = 16;
	public static readonly int LBOARD_BEGIN = 17;
	public static readonly int LBOARD_PERIOD = 18;
	public static readonly int IS_OPEN = 19;
}

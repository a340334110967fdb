using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain data holder with public fields: RankMin, RankMax and a list of long values.
/// </summary>
public class cs_club_rank_reward_data_xml 
{
	public int RankMin;
	public int RankMax;
	public List<long> RewardVarieties;
}

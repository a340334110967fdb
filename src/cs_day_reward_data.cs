/// <summary>
/// 每日登入獎勵 (DAY_REWOD_RECV_RESULT): the day, friend, club and reputation counts, their
/// multipliers and base rewards, the totals without and with the fan-page bonus, and the extra
/// multipliers shown in the boxes not picked.
/// </summary>
public class cs_day_reward_data
{
	public int running_days;				// 連續登入天數
	public int friend_num;					// 朋友數
	public int active_friend_num;			// 活躍朋友數
	public int cClubLevel;					// 社團等級
	public uint dwReputation;				// 名聲

	public int days_multiply;
	public int friend_multiply;
	public int active_friend_multiply;
	public int cClubBonusMultiply;

	public uint days_bonus_base;
	public uint friend_bonus_base;
	public uint active_friend_bonus_base;
	public uint dwClubLevelReward;
	public uint dwReputaionReward;

	public double total_coins;				// 總獎勵
	public bool fan_bonus;					// 粉絲團加成
	public double total_coins_with_fan_bonus;

	public int[] extra_multiplications = new int[0];
}

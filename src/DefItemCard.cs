/// <summary>
/// 道具卡獎勵的種類與寶箱等級.
/// </summary>
public static class DefItemCard
{
	/// <summary>
	/// Reward types and box levels both run from 1 to 3, so a value of 1 alone doesn't tell which
	/// list it belongs to.
	/// </summary>
	public const int REWARD_TYPE_USER_CASH = 1;
	public const int REWARD_TYPE_BONUS = 2;
	public const int REWARD_TYPE_BOX_LEVEL = 3;
	public const int BOX_LEVEL_NORMAL = 1;
	public const int BOX_LEVEL_CHARM = 2;
	public const int BOX_LEVEL_MAGIC = 3;
}

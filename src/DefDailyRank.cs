


/// <summary>
/// A day selector, where 0 is yesterday and 1 is today, plus rank status codes 0 to 7, so the two
/// groups overlap in value.
/// </summary>
internal class DefDailyRank
{
	public const int YESTERDAY = 0;
	public const int TODAY = 1;
	public const int ST_NORMAL = 0;
	public const int ST_END = 1;
	public const int ST_GETABLE_REWARD_NORMAL = 2;
	public const int ST_END_GETABLE_REWARD = 3;
	public const int ST_GETABLE_REWARD = 4;
	public const int ST_GOT_REWARD = 5;
	public const int ST_RANK_OUTSIDE = 6;
	public const int ST_NOT_RANKED = 7;
}

/// <summary>
/// 本地字串 id.
/// </summary>
public static class DefLocalizeStringID
{
	public const string CB_TITLE_TAKE = "2101";
	public const string RANK_GET_REWARD = "2102";
}

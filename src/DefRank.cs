/// <summary>
/// 排行的狀態.
/// </summary>
public static class DefRank
{
	public const int SERVER_DISABLED = 0;
	public const int SERVER_ENABLED = 1;
	/// <summary>
	/// 50000 is a threshold, not a state like the 0/1 switch.
	/// </summary>
	public const int RANK_CAN_SHOW = 50000;
}

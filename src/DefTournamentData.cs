/// <summary>
/// 幸運星狀態 (CMD_TOURNAMENT_STATE)
/// </summary>
public static class DefTournamentData
{
	public const int LUCKYSTAR_STATE_TIME_OFF = 0;		// 關閉
	public const int LUCKYSTAR_STATE_NO_JOIN = 1;		// 未參加
	public const int LUCKYSTAR_STATE_TIME_COUNTING = 2;	// 倒數中
	public const int LUCKYSTAR_STATE_TIME_CLOCK = 3;	// 時間到
}

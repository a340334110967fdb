/// <summary>
/// 幸運星狀態 (cs_tournament_data.LuckyStarState)
/// </summary>
public enum E_Tournament_LuckyState
{
	Lucky_PENDING = DefTournamentData.LUCKYSTAR_STATE_TIME_COUNTING,	// 幸運星作用中
}

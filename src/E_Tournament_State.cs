/// <summary>
/// 競賽動作 (E_TournamentClientAction.inTournament 的參數)
/// </summary>
public enum E_Tournament_State
{
	get_tournament_info_2 = 2,		// 加入競賽並取得資訊
}

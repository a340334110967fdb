/// <summary>
/// 幸運星動作 (E_TournamentClientAction.testgame 的參數)
/// </summary>
public enum E_Tournament_testgame
{
	check = 0,		// 查詢幸運星
}

/// <summary>
/// 競賽定義
/// </summary>
public class E
{
	/// <summary>
	/// 競賽資訊通知 (TournamentSubjectMsg.UPDATE_NOW_DATA) 的參數位置.
	/// </summary>
	public enum tournamentUpdateProrocl
	{
		Arg_TournamentType = 0,		// 競賽種類
		Arg_POOL = 1,				// 獎池
		Arg_Time = 2,				// 剩餘秒數
	}
}

/// <summary>
/// 競賽排名資料種類
/// </summary>
public enum E_rankData
{
	/// <summary>
	/// Values come from DefTournament, so club and person data keep its numbering.
	/// </summary>
	Club_Data = DefTournament.TOURNAMENT_DATA_CLUB,
	Person_Data = DefTournament.TOURNAMENT_DATA_PERSON,
}

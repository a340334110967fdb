/// <summary>
/// 競賽種類 (tournamentdata.xml type_id)
/// </summary>
public static class TournamentDef
{
	public const int SLOT_TOURNAMENT = 1;		// 老虎機競賽
	public const int GROUP_TOURNAMENT = 2;		// 團體競賽
}

/// <summary>
/// 競賽送給伺服器的 client action 種類: the tournament request (41) and the tournament info / lucky
/// star request (61) the lobby sends.
/// </summary>
public enum E_TournamentClientAction : uint
{
	inTournament = (uint)enumClientActionKind.TOURNAMENT_DATA_REQUEST,
	testgame = 61,
}

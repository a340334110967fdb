/// <summary>
/// Game types of tournamentdata.xml (cs_xml_data.getTournamentGame / getTournamentIDByGameType): 0 slots,
/// 1 bingo, 2 horse racing, 3 scratch.
/// </summary>
public enum eTournamentGameId
{
	BINGO = 1,
}

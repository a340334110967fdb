/// <summary>
/// What cs_xml_data.getTournamentGame answers for a game that takes part in the tournament (its game column
/// is 1).
/// </summary>
public enum eTournament_game_index
{
	NGUI_INGAME_BINGO = 1,
}

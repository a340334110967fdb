/// <summary>
/// One row of tournamentprize.xml: the prize of a rank in a tournament.
/// </summary>
public class cs_tournament_prize_xml
{
	private int	_id;
	private int	_tournament_id;
	private int	_rank;
	private int	_prize;

	public cs_tournament_prize_xml (int id, int tournament_id, int rank, int prize)
	{
		_id				= id;
		_tournament_id	= tournament_id;
		_rank			= rank;
		_prize			= prize;
	}

	public int getTournamentId
	{
		get { return _tournament_id; }
	}

	public int getRank
	{
		get { return _rank; }
	}

	public int getPrize
	{
		get { return _prize; }
	}
}

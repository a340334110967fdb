/// <summary>
/// One row of tournamentoverallprize.xml: the prize of a rank in the overall tournament ranking.
/// </summary>
public class cs_tournament_over_rall_xml
{
	private int		_id;
	private int		_rank;
	private long	_prize;

	public cs_tournament_over_rall_xml (int id, int rank, long prize)
	{
		_id		= id;
		_rank	= rank;
		_prize	= prize;
	}

	public int getRank
	{
		get { return _rank; }
	}

	public long getPrize
	{
		get { return _prize; }
	}
}

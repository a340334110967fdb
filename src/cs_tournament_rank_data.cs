/// <summary>
/// Holds one leaderboard row: score, rank, a data-type value, used and total spins, and references
/// to person and club data, all with plain public get and set and no checks. The constructor sets
/// nothing, so numbers start at 0 and both references start null until assigned.
/// </summary>
public class cs_tournament_rank_data
{
    private double _score;
    private int _rank;
    private int _datatype;

    /// <summary>
    /// Nothing here keeps UsedSpins at or below TotalSpins.
    /// </summary>
    private int _usedSpins;    
    private int _totalSpins;

    /// <summary>
    /// Both stay null until set, so readers must check before use.
    /// </summary>
    private cs_tournament_person_data _person_data;
    private cs_tournament_club_data _club_data;

    public cs_tournament_rank_data()
    {

    }

    public double Score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
        }
    }

    public int Rank
    {
        get
        {
            return _rank;
        }
        set
        {
            _rank = value;
        }
    }

    public int DataTpye
    {
        get
        {
            return _datatype;
        }
        set
        {
            _datatype = value;
        }
    }

    public int UsedSpins
    {
        get
        {
            return _usedSpins;
        }
        set
        {
            _usedSpins = value;
        }
    }

    public int TotalSpins
    {
        get
        {
            return _totalSpins;
        }
        set
        {
            _totalSpins = value;
        }
    }

    public cs_tournament_person_data PersonData
    {
        get
        {
            return _person_data;
        }
        set
        {
            _person_data = value;
        }
    }

    public cs_tournament_club_data ClubData
    {
        get
        {
            return _club_data;
        }
        set
        {
            _club_data = value;
        }
    }
}

/// <summary>
/// Holds one bingo prize table: an id, a bingo total and a prize array.
/// </summary>
public class cs_bingo_prize_xml {           
    private int _id;
    private int _bingo_total;
    /// <summary>
    /// The constructor replaces this array with the caller's, so 200 does not bind its size.
    /// </summary>
    private int[] _prize = new int[200];

    public cs_bingo_prize_xml(
        int id,
        int bingo_total,
        int[] prize)
    {            
        _id = id;
        _bingo_total = bingo_total;
        _prize = prize;
    }

    public int getId
    {
        get { return _id; }
    }

    public int getBingoTotal
    {
        get { return _bingo_total; }
    }

    public int[] getPrize
    {
        get { return _prize; }
    }    
}

/// <summary>
/// Holds an odds array sized at construction. SetOddsByOrder writes one slot and skips orders
/// outside 0 to size minus one, so order 5 with size 5 is ignored.
/// </summary>
public class cs_roulette_self_info
{
    private int _nSize;
    private int[] _nIconOdds;

    public cs_roulette_self_info(int nSize)
    {
        _nSize = nSize;

        _nIconOdds = new int[nSize];
    }

    public int[] Odds
    {
        get { return _nIconOdds; }
    }

    public void SetOddsByOrder(int nOrder, int nOdds)
    {
        if (nOrder >= 0 && nOrder < _nSize)
        {
            _nIconOdds[nOrder] = nOdds;
        }
    }
}

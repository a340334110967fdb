/// <summary>
/// Holds a roulette bet area as two unsigned values, type and param, with public get and set; reset
/// zeroes both.
/// </summary>
public class cs_roulette_area_info
{
    private uint _nType;
    private uint _nParam;

    public cs_roulette_area_info()
    {

    }

    /// <summary>
    /// Only calls reset, zeroing type and param.
    /// </summary>
    public void BetAreaInfo()
    {
        reset();
    }

    public void reset()
    {
        _nType = 0;
        _nParam = 0;
    }

    public uint type
    {
        get 
        { 
            return _nType; 
        }
        set
        { 
            _nType = value; 
        }
    }

    public uint param
    {
        get 
        {
            return _nParam; 
        }
        set
        {
            _nParam = value;
        }
    }
}

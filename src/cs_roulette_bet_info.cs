/// <summary>
/// Three public unsigned amounts for one roulette bet: placed, won and lost.
/// </summary>
public class cs_roulette_bet_info
{
    public uint dwPlacedValue;
    public uint dwWinValue;
    public uint dwLoseValue;

    public cs_roulette_bet_info()
    {

    }
}

/// <summary>
/// Public integer settings for a roulette table: game type, banker id, tempo, bet and buy-in
/// bounds, and base chip value.
/// </summary>
public class cs_roulette_game_info
{
    public int nGameType;
    public int dwBankerNetID;
    public int nTempo;
    public int dwMaxBet;
    public int dwMinBet;
    public int dwMaxBuyIn;
    public int dwMinBuyIn;
    public int dwBaseChipValue;

    public cs_roulette_game_info()
    {
        
    }


    public void roundEndCleanup()
    {
        
    }
}

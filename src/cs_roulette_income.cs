/// <summary>
/// A round flag and a double income; reset returns them to false and 0.
/// </summary>
public class cs_roulette_income
{
    public bool bOnRound;
    public double nIncome;

    public cs_roulette_income()
    {

    }

    public void reset()
    {
        bOnRound = false;
        nIncome = 0;
    }
}

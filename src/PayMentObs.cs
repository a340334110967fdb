/// <summary>
/// Constructing this singleton attaches it to PayMentSubject, so it gets notifications only once
/// Instance has been read.
/// </summary>
public class PayMentObs : Observer
{
	public PayMentObs()
	{
		PayMentSubject.Instance.attachObserver(this);
	}	
	
    public static PayMentObs Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly PayMentObs instance = new PayMentObs();
    }
}

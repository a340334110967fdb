/// <summary>
/// Shared club observer reached through Instance; constructing one attaches it to the ClubSubject
/// singleton.
/// </summary>
public class ClubObs : Observer
{
	public ClubObs()
	{
		ClubSubject.Instance.attachObserver(this);
	}
	
    public static ClubObs Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly ClubObs instance = new ClubObs();
    }
}

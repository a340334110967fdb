/// <summary>
/// Shared pachislot observer reached through Instance; constructing one attaches it to the
/// PachislotSubject singleton.
/// </summary>
public class PachislotObs : Observer
{
	public PachislotObs()
	{
		PachislotSubject.Instance.attachObserver(this);
	}

    public static PachislotObs Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly PachislotObs instance = new PachislotObs();
    }
}

/// <summary>
/// Shared rename observer, reached through Instance, that attaches itself to the RenameSubject
/// singleton when constructed.
/// </summary>
public class RenameObs : Observer
{
	public RenameObs()
	{
		RenameSubject.Instance.attachObserver(this);
	}

    public static RenameObs Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly RenameObs instance = new RenameObs();
    }
}

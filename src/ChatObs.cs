/// <summary>
/// Singleton that attaches itself to ChatSubject when Instance is first read.
/// </summary>
public class ChatObs : Observer
{
	public ChatObs()
	{
		ChatSubject.Instance.attachObserver(this);
	}
	
    public static ChatObs Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly ChatObs instance = new ChatObs();
    }
}

/// <summary>
/// Shared chat observer reached through Instance; each one constructed attaches itself to the
/// ChatSubject singleton for chat notifications.
/// </summary>
public class ChatObs : Observer
{
	// A chat line said at the table.
	public const int NOTIFY_IS_CHAT_MSG = ChatSubject.NotifyKind_Say;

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

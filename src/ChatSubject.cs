/// <summary>
/// Chat notification hub, including club join and leave events passed on to the chat window.
/// </summary>
public class ChatSubject : Subject
{
    static public ChatSubject Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly ChatSubject instance = new ChatSubject();
    }
	
    //Notify kind
    public const int NotifyKind_ChatClose = 1000;
    /// <summary>
    /// The kinds run on from 1000 without gaps, and a listener branches on the number, so a value
    /// must never be reused for a different meaning.
    /// </summary>
    public const int NotifyKind_Say = 1001;
    public const int NotifyKind_ChgChannel = 1002;
    public const int NotifyKind_ChannelState = 1003;
    public const int NotifyKind_SilentTime = 1004;
    public const int NotifyKind_RecvClubID = 1005;
    public const int NotifyKind_LeaveClub = 1006;
    public const int NotifyKind_ShowChatWnd = 1007;

	public ChatSubject() : base("ChatSubject")
	{}
	
	public override SubjectKind getSubjectKind()
    {
        return SubjectKind.CHAT;
    }
}

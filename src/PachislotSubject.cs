/// <summary>
/// Single shared subject for pachislot notifications, reached through Instance. It defines one
/// kind, NotifyKind_Play (1000), and reports PACHISLOT as its subject kind.
/// </summary>
public class PachislotSubject : Subject
{
    static public PachislotSubject Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly PachislotSubject instance = new PachislotSubject();
    }
	
    //Notify kind
    public const int NotifyKind_Play = 1000;

	public PachislotSubject() : base("PachislotSubject")
	{}
	
	public override SubjectKind getSubjectKind()
    {
        return SubjectKind.PACHISLOT;
    }
}

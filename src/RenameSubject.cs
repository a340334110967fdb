/// <summary>
/// Single shared subject for rename notifications, reached through Instance. It defines kinds
/// OpenRename (1000) and FinishRename (1001) and reports RENAME as its subject kind.
/// </summary>
public class RenameSubject : Subject
{
    static public RenameSubject Instance
    {
        get { return Soloist.instance; }
    }

    private class Soloist
    {
        internal static readonly RenameSubject instance = new RenameSubject();
    }

    public const int NotifyKind_OpenRename = 1000;
    public const int NotifyKind_FinishRename = 1001;

	public RenameSubject() : base("RenameSubject")
	{}
	
	public override SubjectKind getSubjectKind()
    {
        return SubjectKind.RENAME;
    }
}

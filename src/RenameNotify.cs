/// <summary>
/// RenameSubject 的通知代碼.
/// </summary>
public static class RenameNotify
{
	/// <summary>
	/// Both codes reuse RenameSubject's notify kinds, so their values always match.
	/// </summary>
	public const int PAGE_OPENED = RenameSubject.NotifyKind_OpenRename;
	public const int RENAMED = RenameSubject.NotifyKind_FinishRename;
}

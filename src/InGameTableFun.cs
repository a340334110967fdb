/// <summary>
/// In-game table notice that shows a seated player.
/// </summary>
public enum InGameTableFun
{
	INIT_MEMBER = InGameTableSubject.NotifyKind_JoinTable,
}

/// <summary>
/// In-game table notices: a player sat down or left.
/// </summary>
public class InGameTableEvent
{
	public const int PlayerComes = InGameTableSubject.NotifyKind_JoinTable;
	public const int PlayerLeave = InGameTableSubject.NotifyKind_LeaveTable;
}

/// <summary>
/// InGameTableSubject notify kinds sent by the classic slot control.
/// </summary>
public enum EM_ObserverMessageType_InGameTable
{
	IGT_UpdateSitDown = InGameTableSubject.NotifyKind_JoinTable,
	IGT_StandUp = InGameTableSubject.NotifyKind_LeaveTable,
}

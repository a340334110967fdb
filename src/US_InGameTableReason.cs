/// <summary>
/// In-game table notices sent by the roulette scene.
/// </summary>
public enum US_InGameTableReason
{
	SIT_DOWN = InGameTableSubject.NotifyKind_JoinTable,
}

/// <summary>
/// SNSInfoSubject 的通知代碼 of the player's own data.
/// </summary>
public static class SNSCommonEvent
{
	public const int UPDATE_PLAYER_SELF_INFO = SNSInfoSubject.NotifyKind_UpdateSNSInfo;	// 升級
}

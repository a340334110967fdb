/// <summary>
/// Player-info notices sent by the roulette scene.
/// </summary>
public enum US_PlayInfoReason
{
	UI_UPDATE_VIP = PlayInfoSubject.NotifyKind_SetMainLevel,
	UPDATE_MONEY = PlayInfoSubject.NotifyKind_SetMoney,
}

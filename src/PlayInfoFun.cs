/// <summary>
/// Player-info notices sent when the scene shows the player.
/// </summary>
public enum PlayInfoFun
{
	INIT_LEVEL = PlayInfoSubject.NotifyKind_SetMainLevel,
	INIT_MONEY = PlayInfoSubject.NotifyKind_SetMoney,
}

/// <summary>
/// PlayInfoSubject 的通知代碼.
/// </summary>
public enum EnumPlayInfoType
{
	PI_UPDATE_JACKPOT_COINS = PlayInfoSubject.NotifyKind_SetJackpot,
	PI_UPDATE_SHARE_REWARD = 1102,
	PI_UPDATE_TIME_REWARD = 1103,
}

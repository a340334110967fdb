/// <summary>
/// CollectBonusSubject 的通知代碼.
/// </summary>
public enum EnumCollectBonusSubject
{
	COLLECT_BONUS_SUBJECT_UPDATE_COINS_ANIAMTION = CollectBonusSubject.NotifyKind_CoinEffect,
}

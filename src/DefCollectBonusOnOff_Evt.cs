/// <summary>
/// 定時獎勵的狀態 (CollectBonusSubject).
/// </summary>
public static class DefCollectBonusOnOff_Evt
{
	public const int BONUS_NOT_YET = CollectBonusSubject.NotifyKind_SetTimer;		// 倒數中 (剩餘時間)
	/// <summary>
	/// BONUS_MAY_GET reuses CollectBonusSubject's ready-to-take kind, and BONUS_GET its coin-effect
	/// kind.
	/// </summary>
	public const int BONUS_MAY_GET = CollectBonusSubject.NotifyKind_ReadyTake;
	public const int BONUS_GET = CollectBonusSubject.NotifyKind_CoinEffect;
}

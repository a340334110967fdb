/// <summary>
/// 定時獎勵的狀態 (CollectBonusSubject).
/// </summary>
public static class DefCollectBonusOnOff_Evt
{
	public const int BONUS_NOT_YET = 1100;
	public const int BONUS_MAY_GET = 1101;
	public const int BONUS_GET = 1102;
}

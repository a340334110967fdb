/// <summary>
/// 禮物的遊戲種類, as betsetting.xml keys them.
/// </summary>
public enum CataUseType
{
	SCRATCH = DefGameID.SCRATCH,
}

/// <summary>
/// 排行的筆數.
/// </summary>
public enum EnumNumberConstant
{
	RANK_LADDER_AWARD = 3,
	RANK_PERSONAL_AWARD = 3,
}

/// <summary>
/// 新聞的顯示區域.
/// </summary>
public enum EnumPlayAreaId
{
	/// <summary>
	/// Areas are numbered from 1; no area uses 0.
	/// </summary>
	TABLE_BUBBLE = 1,
	NOTICE = 2,
	ANNUNCIATE = 3,
	TABLE_ON = 4,
	TABLE_OFF = 5,
	TABLE_NEW = 6,
	ANNUNCIATE2 = 7,
	ANNUNCIATE3 = 8,
	ANNUNCIATE4 = 9,
}

/// <summary>
/// 俱樂部機台選單的分頁字串 (string.xml ids), next to the club room strings 10751-10777.
/// </summary>
public enum eText
{
	SLOT_HOT = 10778,	// 熱門
	LOB_SLOT = 10779,	// 老虎機
	SLOT_VIP = 10780,	// VIP
}

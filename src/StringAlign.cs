/// <summary>
/// 數字圖的對齊旗標.
/// </summary>
public enum StringAlign
{
	LEFT = 1,
	RIGHT = 2,
	CENTER = 4,
	TOP = 8,
	BOTTOM = 16,
	VCENTER = 32,
}

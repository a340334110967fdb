/// <summary>
/// 陣列索引.
/// </summary>
public enum EnumArrayIndex
{
	zero = 0,
}

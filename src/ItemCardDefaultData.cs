/// <summary>
/// 道具卡的預設值.
/// </summary>
public static class ItemCardDefaultData
{
	public const int NoUse = 0;
	public const int NoSelectButton = -1;
}

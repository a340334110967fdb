/// <summary>
/// 共用座標.
/// </summary>
public static class DefPosition
{
	public const float POSITION_0 = 0f;
}

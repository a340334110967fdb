/// <summary>
/// 公告的種類.
/// </summary>
public static class DefMenuType
{
	public const int GAME_INFO = 2;
}

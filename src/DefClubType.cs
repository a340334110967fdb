/// <summary>
/// 俱樂部設定
/// </summary>
public static class DefClubType
{
	public const int USER_LEVEL_NEED = 15;	// 15級開啟俱樂部
}

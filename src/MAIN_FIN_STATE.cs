/// <summary>
/// 大獎結束的狀態.
/// </summary>
public static class MAIN_FIN_STATE
{
	public const int BIG_WIN = 1;
}

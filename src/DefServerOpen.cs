/// <summary>
/// 伺服器開放狀態.
/// </summary>
public static class DefServerOpen
{
	public const int SERVER_OPEN_CLOSE = 0;
	public const int SERVER_OPEN_OPEN = 1;
}

/// <summary>
/// 免費遊戲的狀態.
/// </summary>
public enum FreeGameState
{
	NONE,
	NEXT,
}

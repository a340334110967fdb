/// <summary>
/// Bingo scene pages (cs_bingo_control.CurPage).
/// </summary>
public enum BingoPage
{
	INGAME = 1,
}

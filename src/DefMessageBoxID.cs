/// <summary>
/// 訊息框的字串 id.
/// </summary>
public static class DefMessageBoxID
{
	public const int GAMENAME = 2;
}

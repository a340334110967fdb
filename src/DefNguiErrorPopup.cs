/// <summary>
/// 錯誤訊息的字串 id.
/// </summary>
public static class DefNguiErrorPopup
{
	public const int ERROR_7969 = 7969;
}

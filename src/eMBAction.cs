/// <summary>
/// 訊息內容第一格的字串來源.
/// </summary>
public enum eMBAction
{
	ERROR = 0,
}

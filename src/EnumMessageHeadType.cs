/// <summary>
/// 訊息內容第一格的字串來源.
/// </summary>
public enum EnumMessageHeadType
{
	MSG_TYPE_ALERT = 0,
}

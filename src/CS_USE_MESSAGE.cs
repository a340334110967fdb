/// <summary>
/// 訊息內容的來源.
/// </summary>
public static class CS_USE_MESSAGE
{
	public const int NEW_UNIQUE_MESSAGE = MessageEnum.SYSTEM_DEFAUIT;
}

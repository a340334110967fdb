/// <summary>
/// 發佈相關的常數.
/// </summary>
public static class DefPublish
{
	public const int CHAT_TYPE_SAY_ALL = 0;
	/// <summary>
	/// Key of the stored first-launch flag; it ends in an underscore.
	/// </summary>
	public const string SharedPrefKeyIsFirstOpenApp = "IsFirstOpenApp_";
}

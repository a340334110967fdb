/// <summary>
/// 登入方式 as the gift records key them: DefLoginType's values.
/// </summary>
public static class cs_web_define
{
	public const int LOGIN_WEB_FACEBOOK = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;
	public const int LOGIN_WEB_SN = DefLoginType.LOGIN_WEB_TYPE_CONSOLE;		// UID 為帳號 id
	public const int LOGIN_WEB_COUNT = DefLoginType.LOGIN_WEB_TYPE_NUM;
}

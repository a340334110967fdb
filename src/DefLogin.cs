/// <summary>
/// 俱樂部視窗用的登入定義.
/// </summary>
public static class DefLogin
{
	public const int LOGIN_FB_ID = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;	// Facebook 登入
	public const int LOGIN_WEB_ID = 1;										// 玩家 ID 的 set id (GMethod.generateGID)
}

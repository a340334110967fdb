/// <summary>
/// Login web types as cs_main.onRequire names them; the DefLoginType values.
/// </summary>
public class CMD_LOGIN_WEB
{
	public const int WT_FACEBOOK = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;
	public const int WT_GUEST = DefLoginType.LOGIN_WEB_TYPE_CONSOLE;
}

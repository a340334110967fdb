/// <summary>
/// 玩家的登入方式 as the friend list picks the face image: a Facebook player's face comes from the web.
/// </summary>
public enum UID_TYPE
{
	WEB_NONE = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK,
}

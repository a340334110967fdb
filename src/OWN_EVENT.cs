/// <summary>
/// 玩家資料頁送給伺服器的 client action 種類.
/// </summary>
public enum OWN_EVENT
{
	AVATAR_VIEW_OTHER_INFO = 90,
	AVATAR_VIEW_ITEMCARD = 91,
	AVATAR_ASK_GM_ON_INFO = 92,
}

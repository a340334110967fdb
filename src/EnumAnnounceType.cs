/// <summary>
/// 公告的種類.
/// </summary>
public enum EnumAnnounceType
{
	ANNOUNCE_TYPE_NORMAL = 0,
	ANNOUNCE_TYPE_POSION = 1,
}

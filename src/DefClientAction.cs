/// <summary>
/// 俱樂部牌桌送給伺服器的 client action 種類.
/// </summary>
public static class DefClientAction
{
	public const uint DO_CLUB_TABLE_JOIN = 96;		// 開/加入俱樂部牌桌 (group id, 牌桌)
	public const uint DO_CLUB_TABLE_KICK = 97;		// 踢出俱樂部牌桌 (acc id, 座位)
}

/// <summary>
/// 俱樂部加入條件 (ClubInfo.apply)
/// </summary>
public enum ApplyToClub
{
	AUTO = 0,		// 自動加入
	MANUAL = 1,		// 審核加入
	CLOSE = 2,		// 不開放加入
}

/// <summary>
/// 排行的通知代碼 (RankSubject), OPEN_RANK 是 CommonSubject 的.
/// </summary>
public static class RankNotify
{
	public const int OPENED = RankSubject.NotifyKind_OpenRank;
	public const int UPDATE_LADDER = RankSubject.NotifyKind_UpdateLadder;
	public const int UPDATE_PERSONAL = RankSubject.NotifyKind_UpdatePersonal;
	public const int UPDATE_AWARD = RankSubject.NotifyKind_GottenAward;
	public const int OPEN_RANK = 1091;
}

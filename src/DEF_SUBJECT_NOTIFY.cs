/// <summary>
/// 提示視窗收到與送出的通知代碼 (HintSubject, CommonSubject).
/// </summary>
public enum DEF_SUBJECT_NOTIFY
{
	RANK_OVER = HintSubject.NotifyKind_ShowOverRankHint,	// 好友超越排名 (acc id, 名次)
	NEW_ACHI = HintSubject.NotifyKind_ShowAchiHint,			// 新成就
	OPEN_PROFILE = CommonNotify.COME_INTO_PLAYER_INFO,		// 開啟玩家資料 (acc id)
}

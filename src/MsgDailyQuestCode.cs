/// <summary>
/// DailyQuestSubject 的通知代碼 of the daily quest packets.
/// </summary>
public enum MsgDailyQuestCode
{
	MISSION_POINT_UPDATE = DailyQuestSubject.NotifyKind_SetTimer,		// 剩餘時間
	ALL_QUEST_INFO_UPDATE = DailyQuestSubject.NotifyKind_SetInfo,		// 全部任務
	ONE_QUEST_INFO_UPDATE = DailyQuestSubject.NotifyKind_FreshInfo,		// 單一任務
}

/// <summary>
/// CommonSubject 的通知代碼.
/// </summary>
public enum MsgGameStateCode
{
	CLOSE_ALL_CONFIG = CommonSubject.NotifyKind_ShowDailyQuest,	// sent before the quest list: cs_ngui_dailyquest shows on it
}

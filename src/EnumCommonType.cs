/// <summary>
/// CommonSubject 的通知代碼.
/// </summary>
public enum EnumCommonType
{
	COUNT_ACHIEVEMENT = CommonNotify.DATA_SHOW,	// (1, achievement info), read by cs_ngui_player_info
	COUNT_DAY_REWARD = CommonSubject.NotifyKind_ShowDayReward,	// cs_ngui_day_reward opens on it
	SET_PLAYER_INFO_RANK = 1088,
}

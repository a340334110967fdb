/// <summary>
/// CommonSubject 的通知代碼.
/// </summary>
public enum EnumCommonType
{
	COUNT_ACHIEVEMENT = 1086,
	COUNT_DAY_REWARD = CommonSubject.NotifyKind_ShowDayReward,	// cs_ngui_day_reward opens on it
	SET_PLAYER_INFO_RANK = 1088,
}

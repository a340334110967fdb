/// <summary>
/// 倒數計時 (秒).
/// </summary>
public enum EnumRemainTimer
{
	TIMER_FOUR_HOURS = 14400,
}

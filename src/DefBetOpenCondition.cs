/// <summary>
/// How a bet opens (the condition of the bet settings): 1 level or VIP level, 2 both.
/// </summary>
public enum DefBetOpenCondition
{
	LV_OPEN = 1,
	LV_AND_VIP_OPEN = 2,
}

/// <summary>
/// 大廳2 的房間等級.
/// </summary>
public enum Level_List
{
	level_1,
	level_2,
	level_3,
	level_4,
	level_max,
}

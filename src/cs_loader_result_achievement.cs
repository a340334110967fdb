
/// <summary>
/// Plain data holder pairing a cs_achievement_info with an is_self_achievement flag; it has no
/// behaviour.
/// </summary>
public class cs_loader_result_achievement
{
	public bool									is_self_achievement;
	public cs_achievement_info					achievement_info;
}

/// <summary>
/// 公告 rule param 的位置 (cs_announce_data_xml.getRuleParam).
/// </summary>
public static class DefActivityRuleParam
{
	public const int RULEPARAM_INDEX_0 = 0;
}

namespace cs_user
{
	/// <summary>
	/// VIP 加成種類, as cs_vip_factor_data_xml.getFromType reads them.
	/// </summary>
	public enum VIP_TYPE
	{
		加乘 = 3,		// 每日獎勵加成
	}
}

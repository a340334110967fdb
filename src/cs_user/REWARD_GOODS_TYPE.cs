namespace cs_user
{
	/// <summary>
	/// 獎勵種類, the Type column of wheelreward.xml.
	/// </summary>
	public enum REWARD_GOODS_TYPE
	{
		ADD_MONEY = 1,		// 金幣
		ADD_ITEMCARD = 2,	// 道具卡
		ADD_SCRATCH = 3,	// 刮刮卡
		ADD_BETRATE = 4,	// 押注倍率
	}
}

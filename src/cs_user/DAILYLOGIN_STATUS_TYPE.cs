namespace cs_user
{
	/// <summary>
	/// 免費到付費轉盤的進度
	/// </summary>
	public enum DAILYLOGIN_STATUS_TYPE
	{
		FREETOPAY_NOT_SPIN = 0,			// 免費轉盤未轉
		FREETOPAY_NOT_SPIN_ING = 1,		// 免費轉盤轉動中
		FREETOPAY_NOT_PAID = 2,			// 付費轉盤未付費
		FREETOPAY_PAID_ING = 3,			// 付費轉盤轉動中
		FREETOPAY_FINISH = 4,			// 完成
	}
}

namespace cs_user
{
	/// <summary>
	/// 付費轉盤的價格代碼 (the check code of the daily login info).
	/// </summary>
	public enum SERVER_CASH_TYPE : uint
	{
		CASH_FEE_DAILYLOGIN_300 = 0,
		CASH_FEE_DAILYLOGIN_400 = 1,
		CASH_FEE_DAILYLOGIN_500 = 2,
	}
}

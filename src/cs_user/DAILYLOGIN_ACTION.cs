namespace cs_user
{
	/// <summary>
	/// 每日登入送給伺服器的動作 (the second value of PROTOCOL.C_DAILYLOGIN).
	/// </summary>
	public enum DAILYLOGIN_ACTION : byte
	{
		C_STATUS_0 = 0,		// 要求資訊
		C_STATUS_1 = 1,		// 轉動
		C_STATUS_2 = 2,
		C_STATUS_4 = 4,		// 要求付費轉盤價格
		C_STATUS_5 = 5,		// 前往付費轉盤
	}
}

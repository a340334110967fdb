namespace cs_user
{
	/// <summary>
	/// 每日登入活動種類
	/// </summary>
	public enum ActiveType
	{
		FreetoPay = 0,		// 免費轉盤 + 付費轉盤
		VIP = 1,			// 回鍋玩家轉盤
	}
}

namespace cs_user
{
	/// <summary>
	/// 每日登入活動種類
	/// </summary>
	public enum ActiveType
	{
		FreetoPay = 1,		// 免費轉盤 + 付費轉盤 (the free wheel's reward row)
		VIP = 2,			// 回鍋玩家轉盤
	}
}

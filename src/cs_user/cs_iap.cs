namespace cs_user
{
	/// <summary>
	/// 商品定義
	/// </summary>
	public class cs_iap
	{
		/// <summary>
		/// 每日登入付費轉盤商品 (cs_InAppPurchase_manager's daily wheel items).
		/// </summary>
		public enum PurchaseID_AirdropProduct
		{
			DailyLogin_300 = 15000879,
			DailyLogin_4 = 15001650,
			DailyLogin_5 = 15003500,
		}
	}
}

/// <summary>
/// 儲蓄罐種類, the index of a bank in the coin bank data and in the limited-activity window.
/// </summary>
public enum CoinbankType
{
	NODE_NORMAL_BANK = 0,		// 一般儲蓄罐
	NODE_ACTIVITY_BANK = 1,		// 限時活動儲蓄罐
}

/*
 * Constant tables for purchases: three first-purchase arrays with three entries each, single-item
 * pay constants, and group IDs that tell payment events apart.
 */
using UnityEngine;

public class cs_purchase_def
{
	/// <summary>
	/// The four FIRST_ arrays all have three entries; an entry at a given index in one array sits
	/// beside the entries at the same index in the others.
	/// </summary>
	public static readonly int[] FIRST_ID = { 100, 101, 102 };
	public static readonly int[] FIRST_TOTAL_COINS = { 
		1800000, 
		16000000, 
		90000000 };
	public static readonly int[] FIRST_TOTAL_CASH = { 18, 120, 540 };
	public static readonly int[] FIRST_TOTAL_DISCOUNT = { 67, 75, 80 };

	/// <summary>
	/// Item ID 105 with one million coins for five cash.
	/// </summary>
	public const int FORTUMO_PAYITEM_ID = 105;
	public const int FORTUMO_PAYITEM_TOTAL_COINS = 1000000;
	public const int FORTUMO_PAYITEM_TOTAL_CASH = 5;

    #region PAY WAY
    /// <summary>
    /// 一般付款方式
    /// </summary>
    public const int PAYWAY_GROUPID_NO_EVENT = 1;
    /// <summary>
    /// 行走現金禮包
    /// </summary>
    public const int PAYWAY_GROUPID_WALKCASH = 200000003;
    /// <summary>
    /// 小猪金币
    /// </summary>
    public const int coinbank = 200000004;
    /// <summary>
    /// 每日禮包
    /// </summary>
    public const int dailybank = 200000005;
    /// <summary>
    /// 升級禮包
    /// </summary>
    public const int levelbank = 200000006;
    /// <summary>
    /// 大转盘禮包
    /// </summary> 
    public const int dailywheel = 200000007;
    #endregion
}

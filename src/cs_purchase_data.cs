using UnityEngine;

/// <summary>
/// One purchasable item row; nParam holds the group ID that also marks the pay way.
/// </summary>
public class cs_purchase_data
{
	//唯一編碼
	public int nID;

	public int nPayEventID;

	/// <summary>
	/// 購買類型
	/// 
	/// 1201300001--Coin
	/// 1201300002--Cash
	/// </summary>
	public int nBuyType;

	/// <summary>
	/// 購買金額
	/// </summary>
	public int nBuyCount;

	/// <summary>
	/// 購買獎勵
	/// </summary>
	public int nBuyBonus;

	/// <summary>
	/// Purchase的用
	/// </summary>
	public int nTotalBuyCount;

	/// <summary>
	/// 多少錢
	/// </summary>
	public int nPrice;

	/// <summary>
	/// 是否特價中,
	/// 已由groupID處理返點徒
	/// 結帳用
	/// </summary>
	public bool bIsOnSale;

	/// <summary>
	/// 服務器要求'發送'的校驗碼
	/// </summary>
	public uint dwSPCheckCode;

	/// <summary>
	/// 剩餘時間
	/// </summary>
	public uint dwRemainSec;



	/// <summary>
	/// 通用庫顯示
	/// 
	/// groupID
	/// </summary>
	public int nParam;
}

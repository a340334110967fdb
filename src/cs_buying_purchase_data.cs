/*
 * Holds three callbacks and the string identifiers of one purchase, with each string starting
 * empty rather than null.
 */
using UnityEngine;
using System.Xml.Serialization;
using LitJson;

public class cs_buying_purchase_data
{
	public StartPurchaseFun onStart;
	public MdpCreateFun onMdpCreate;
	public MdpFinishFun onMdpFinish;

	public string purchaseID = string.Empty;
	public string UJTradeID = string.Empty;
	public string UJAppData = string.Empty;
	public string TPOrderNO = string.Empty;
	public string TPVerifyJson = string.Empty;
}

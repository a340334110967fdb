// Stand-in for Prime31's Google In-App Billing plugin (Prime31.GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): there is no store, so billing answers unpaid and every purchase fires purchaseFailedEvent. Only a test's own call (StandInAnswerPaid) makes it answer paid.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string orderId { get; internal set; }
		public string productId { get; internal set; }
		public string developerPayload { get; internal set; }
		public string originalJson { get; internal set; }
		public string signature { get; internal set; }
		public GooglePurchaseState purchaseState { get; internal set; }

		public override string ToString()
		{
			return string.Format("<GooglePurchase> orderId: {0}, productId: {1}, purchaseState: {2}, developerPayload: {3}", orderId, productId, purchaseState, developerPayload);
		}
	}

	public class GoogleSkuInfo
	{
		// Built from the store's product fields: "productId", "price" (and "title", "description", "type").
		public GoogleSkuInfo(Dictionary<string, object> dict)
		{
			object v;
			if (dict.TryGetValue("productId", out v) && v != null) productId = v.ToString();
			if (dict.TryGetValue("price", out v) && v != null) price = v.ToString();
		}

		public string productId { get; private set; }
		public string price { get; private set; }

		public override string ToString()
		{
			return string.Format("<GoogleSkuInfo> productId: {0}, price: {1}", productId, price);
		}
	}

	public class GoogleIABManager : UnityEngine.MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }
		internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void PurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
		internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
		internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
	}

	public static class GoogleIAB
	{
		// Set only by a test that wants purchases to go through. Nothing else sets it.
		public static bool StandInAnswerPaid;

		// Google's answer code for "billing unavailable".
		const int BillingUnavailable = 3;

		static readonly List<GooglePurchase> s_owned = new List<GooglePurchase>();
		static int s_orders;

		// The store connects; billing is there, it just never takes a payment.
		public static void init(string publicKey)
		{
			GoogleIABManager.BillingSupported();
		}

		// The products asked about (with no price known) and the purchases still owned, that is, bought and not yet
		// consumed.
		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			List<GooglePurchase> owned = new List<GooglePurchase>();
			foreach (string sku in skus)
			{
				infos.Add(new GoogleSkuInfo(new Dictionary<string, object> { { "productId", sku }, { "price", "" } }));
				foreach (GooglePurchase p in s_owned)
					if (p.productId == sku) owned.Add(p);
			}
			GoogleIABManager.InventoryQueried(owned, infos);
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (!StandInAnswerPaid)
			{
				GoogleIABManager.PurchaseFailed("Billing unavailable: the stand-in store takes no payment", BillingUnavailable);
				return;
			}
			string order = "STANDIN." + (++s_orders);
			GooglePurchase p = new GooglePurchase
			{
				orderId = order,
				productId = sku,
				developerPayload = developerPayload,
				purchaseState = GooglePurchase.GooglePurchaseState.Purchased,
				signature = "",
			};
			p.originalJson = "{\"orderId\":\"" + order + "\",\"productId\":\"" + sku + "\",\"purchaseState\":0,\"developerPayload\":\"" + developerPayload + "\"}";
			s_owned.Add(p);
			GoogleIABManager.PurchaseSucceeded(p);
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase p = s_owned.Find(x => x.productId == sku);
			if (p == null)
			{
				GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
				return;
			}
			s_owned.Remove(p);
			GoogleIABManager.ConsumeSucceeded(p);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			UnityEngine.Debug.Log(obj);
		}
	}
}

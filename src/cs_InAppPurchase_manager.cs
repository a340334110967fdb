/*
 * Runs in-app purchases through Prime31's Google billing, joining server pay lists to store
 * product data and having the game server verify each receipt. onPayment fills _pay_item_data,
 * readyGetProductDataFromPlatform queries the store for those item IDs, and
 * queryInventorySucceededEvent builds _store_product_data, then calls showPurchase if every ID of
 * the current type is present. A purchase runs readyPurchaseProduct, a server create step
 * (onMdpCreate), the store purchase, a server finish step (onMdpFinish) and a consume.
 * BuyingPurchase holds the one purchase in flight, and its receipt stays in PlayerPrefs until the
 * server confirms it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on a persistent object; initIAP must run before the first onPayment packet, which writes
/// into _pay_item_data without a null check.
/// </summary>
public class cs_InAppPurchase_manager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Access point codes are compared with a pay row's SPCheckCode; getPayTitle picks fixed text
	/// for 5, 6 and 400.
	/// </summary>
	public const int ACCESS_MONEY_POINT_SPCC_FIRST_PAY_MONEY_1 = 1;

	public const int ACCESS_MONEY_POINT_SPCC_FIRST_PAY_MONEY_2 = 2;

	public const int ACCESS_MONEY_POINT_SPCC_FIRST_PAY_MONEY_3 = 3;

	public const int ACCESS_MONEY_POINT_SPCC_COINBANK1 = 5;

	public const int ACCESS_MONEY_POINT_SPCC_COINBANK2 = 6;

	public const int ACCESS_MONEY_POINT_SPCC_COUNT_LUCKYDAY_MONEY = 100;

	public const int ACCESS_MONEY_POINT_SPCC_SEVENDAY_BEGIN = 200;

	public const int ACCESS_MONEY_POINT_SPCC_SEVENDAY_END = 299;

	public const int ACCESS_MONEY_POINT_SPCC_LEVELBANK_BEGIN = 300;

	public const int ACCESS_MONEY_POINT_SPCC_LEVELBANK_END = 399;

	public const int ACCESS_MONEY_POINT_SPCC_DAYLOGINWHEEL = 400;

	/// <summary>
	/// Background name read from the tail of the last pay packet and passed on to the general and
	/// lucky pay UIs.
	/// </summary>
	private string _pay_ment_bg = string.Empty;

	/// <summary>
	/// Set by the billing supported and not-supported events; checkPaymentSupport refuses payments
	/// while it is false unless the virtual product list is on.
	/// </summary>
	private bool _isMDP;

	public const int PAYITEM_BUYTYPE_POINT = 0;

	public const int PAYITEM_BUYTYPE_MONEY = 12;

	/// <summary>
	/// These values mirror the literals stored in _current_purchase_type and tested by every switch
	/// on it; values outside 1 to 7 fall to those switches' default branches.
	/// </summary>
	public const int TYPE_NONE = 0;

	public const int TYPE_GENERAL = 1;

	public const int TYPE_LUCKY = 2;

	public const int TYPE_FIRST = 3;

	public const int TYPE_COINBANK = 4;

	public const int TYPE_DAILYBANK = 5;

	public const int TYPE_LEVELBANK = 6;

	public const int TYPE_DAILYWHEEL = 7;

	public const int PAYITEM_MOBILE_PAYWAY_WALKCASH = 0;

	/// <summary>
	/// Item IDs are a price plus a category offset; the general coin packs use offset 0, so the ID
	/// is the price itself, e.g. 349.
	/// </summary>
	public const int ITEM_THB35 = 35;

	public const int ITEM_THB179 = 179;

	public const int ITEM_THB349 = 349;

	public const int ITEM_THB879 = 879;

	public const int ITEM_THB1650 = 1650;

	public const int ITEM_THB3500 = 3500;

	public const int ITEM_THB6500 = 6500;

	/// <summary>
	/// General pack IDs, largest first; checkProductCorrect needs all seven back from the store for
	/// type 1, and AddPaymentList queues them for every group but walk cash.
	/// </summary>
	private int[] _itemID_list = new int[7]
	{
		6500,
		3500,
		1650,
		879,
		349,
		179,
		35
	};

	/// <summary>
	/// First-pay IDs are 1000000 plus a dollar amount, e.g. 1000020 for 20; onStartMainProduct
	/// subtracts 1000000 again before sending the create request.
	/// </summary>
	public const int ITEM_FIRST_PAY_US3 = 1000003;

	public const int ITEM_FIRST_PAY_US20 = 1000020;

	public const int ITEM_FIRST_PAY_US90 = 1000090;

	/// <summary>
	/// showFirstPayInfo pairs position i here with cs_purchase_def.FIRST_ID[i] and
	/// FIRST_TOTAL_COINS[i], so the three orders must match.
	/// </summary>
	private int[] _itemFirstID_list = new int[3]
	{
		1000003,
		1000020,
		1000090
	};

	/// <summary>
	/// Lucky IDs are 10000000 plus the price, the fixed offset onPayment applies to type 2 rows.
	/// </summary>
	public const int ITEM_LUCKY_PAY_THB179 = 10000179;

	public const int ITEM_LUCKY_PAY_THB349 = 10000349;

	/// <summary>
	/// One slot only; onPayment overwrites it through ItemLuckyIDNow for each lucky row, so the
	/// last row of a packet is the one checked and shown.
	/// </summary>
	private int[] _itemLuckyID_list = new int[1]
	{
		10000179
	};

	/// <summary>
	/// Walk-cash IDs come from group 200000003, whose offset 11000000 plus a row price of 5 gives
	/// 11000005.
	/// </summary>
	public const int ITEM_WALKCASH_US5 = 11000005;

	public const int ITEM_WALKCASH_US10 = 11000010;

	public const int ITEM_WALKCASH_US15 = 11000015;

	private int[] _itemWalkCashID_List = new int[3]
	{
		11000005,
		11000010,
		11000015
	};

	/// <summary>
	/// Coin bank, daily bank, level bank and daily wheel IDs follow the same pattern with offsets
	/// 12000000 to 15000000, e.g. 12000000 + 249.
	/// </summary>
	public const int ITEM_COINBANK_PAY_THB249 = 12000249;

	private int[] _itemCoinBankID_list = new int[1]
	{
		12000249
	};

	public const int ITEM_DAILYBANK_PAY_THB2300 = 13002300;

	private int[] _itemDailyBankID_list = new int[1]
	{
		13002300
	};

	public const int ITEM_LEVELBANK_PAY_THB1150 = 14001150;

	private int[] _itemLevelBankID_list = new int[1]
	{
		14001150
	};

	public const int ITEM_DAYLOGINWHEEL_THB879 = 15000879;

	public const int ITEM_DAYLOGINWHEEL_THB1650 = 15001650;

	public const int ITEM_DAYLOGINWHEEL_THB3500 = 15003500;

	/// <summary>
	/// showPurchase sends the daily wheel prices in this list order.
	/// </summary>
	private int[] _itemDailyWheelID_list = new int[3]
	{
		15000879,
		15001650,
		15003500
	};

	/// <summary>
	/// Maps each item ID to its store product ID; getPurchaseID reads it forwards and getItemID
	/// searches it backwards, so every product ID must stay unique.
	/// </summary>
	private static readonly Dictionary<int, string> PURCHASE_ID_MAP = new Dictionary<int, string>
	{
		{
			35,
			"com.lorvonia.bunnyonline_coin_1"
		},
		{
			179,
			"com.lorvonia.bunnyonline_coin_2"
		},
		{
			349,
			"com.lorvonia.bunnyonline_coin_3"
		},
		{
			879,
			"com.lorvonia.bunnyonline_coin_4"
		},
		{
			1650,
			"com.lorvonia.bunnyonline_coin_5"
		},
		{
			3500,
			"com.lorvonia.bunnyonline_coin_6"
		},
		{
			6500,
			"com.lorvonia.bunnyonline_coin_7"
		},
		{
			1000003,
			"com.lorvonia.bunnyonline.coin_first2.99"
		},
		{
			1000020,
			"com.lorvonia.bunnyonline.coin_first19.99"
		},
		{
			1000090,
			"com.lorvonia.bunnyonline.coin_first89.99"
		},
		{
			10000179,
			"com.lorvonia.bunnyonline_lucky_1"
		},
		{
			10000349,
			"com.lorvonia.bunnyonline_lucky_2"
		},
		{
			11000005,
			"com.lorvonia.bunnyonline.coin_walkcash_5"
		},
		{
			11000010,
			"com.lorvonia.bunnyonline.coin_walkcash_10"
		},
		{
			11000015,
			"com.lorvonia.bunnyonline.coin_walkcash_15"
		},
		{
			12000249,
			"com.lorvonia.bunnyonline_coinbank_1"
		},
		{
			13002300,
			"com.lorvonia.bunnyonline_dailybank_1"
		},
		{
			14001150,
			"com.lorvonia.bunnyonline_levelbank_1"
		},
		{
			15000879,
			"com.lorvonia.bunnyonline_dailywheel_1"
		},
		{
			15001650,
			"com.lorvonia.bunnyonline_dailywheel_2"
		},
		{
			15003500,
			"com.lorvonia.bunnyonline_dailywheel_3"
		}
	};

	private static readonly Dictionary<string, string> ProductID2PriceMap = new Dictionary<string, string>
	{
		{
			"com.lorvonia.bunnyonline_coin_1",
			"35"
		},
		{
			"com.lorvonia.bunnyonline_coin_2",
			"179"
		},
		{
			"com.lorvonia.bunnyonline_coin_3",
			"349"
		},
		{
			"com.lorvonia.bunnyonline_coin_4",
			"879"
		},
		{
			"com.lorvonia.bunnyonline_coin_5",
			"1650"
		},
		{
			"com.lorvonia.bunnyonline_coin_6",
			"3500"
		},
		{
			"com.lorvonia.bunnyonline_coin_7",
			"6500"
		},
		{
			"com.lorvonia.bunnyonline.coin_first2.99",
			"2.99"
		},
		{
			"com.lorvonia.bunnyonline.coin_first19.99",
			"19.99"
		},
		{
			"com.lorvonia.bunnyonline.coin_first89.99",
			"89.99"
		},
		{
			"com.lorvonia.bunnyonline_lucky_1",
			"4.99"
		},
		{
			"com.lorvonia.bunnyonline_lucky_2",
			"9.99"
		},
		{
			"com.lorvonia.bunnyonline.coin_walkcash_5",
			"5"
		},
		{
			"com.lorvonia.bunnyonline.coin_walkcash_10",
			"10"
		},
		{
			"com.lorvonia.bunnyonline.coin_walkcash_15",
			"15"
		},
		{
			"com.lorvonia.bunnyonline_coinbank_1",
			"6.99"
		},
		{
			"com.lorvonia.bunnyonline_dailybank_1",
			"69.99"
		},
		{
			"com.lorvonia.bunnyonline_levelbank_1",
			"32.99"
		},
		{
			"com.lorvonia.bunnyonline_dailywheel_1",
			"24.99"
		},
		{
			"com.lorvonia.bunnyonline_dailywheel_2",
			"49.99"
		},
		{
			"com.lorvonia.bunnyonline_dailywheel_3",
			"99.99"
		}
	};

	/// <summary>
	/// Server pay rows keyed by item ID (price plus category offset); rows are replaced per key and
	/// not cleared between pay lists.
	/// </summary>
	private Dictionary<int, cs_purchase_data> _pay_item_data;

	/// <summary>
	/// Store SKU data keyed by item ID; null until the first full inventory result, then rebuilt
	/// from each one, so it holds only the latest query's products.
	/// </summary>
	private Dictionary<int, cs_store_product> _store_product_data;

	/// <summary>
	/// The one purchase in flight; assign through BuyingPurchase so the loading page follows it.
	/// </summary>
	private cs_buying_purchase_data _buying_purchase;

	/// <summary>
	/// True while a store product query is pending; onPayment drops packets meanwhile, and
	/// queryInventorySucceededEvent clears it.
	/// </summary>
	private bool _isTryingGetProduct;

	/// <summary>
	/// onPayment sends queued IDs to the store only while this is zero; requestPayment stores zero
	/// here and setPaywayComplete resets it for group 200000003.
	/// </summary>
	private int _payway_request_bit;

	/// <summary>
	/// Set by requestLuckyPayment and consumed by the next lucky packet; while false, lucky packets
	/// only broadcast their remaining seconds.
	/// </summary>
	private bool _isOpenLuckyPayUI;

	/// <summary>
	/// Each bank flag marks an outstanding request, so onPayment accepts only one reply of that
	/// type per request.
	/// </summary>
	private bool _coin_bank_request;

	private bool _daily_bank_request;

	private bool _level_bank_request;

	/// <summary>
	/// True after a store purchase failure, so the next inventory result is used only to recover an
	/// owned purchase and its SKU list is ignored.
	/// </summary>
	private bool _isCheckInventoryOnly;

	/// <summary>
	/// Item IDs gathered from one or more pay packets until they go to the store in one query,
	/// after which the list is cleared.
	/// </summary>
	private List<int> request_payment_list = new List<int>();

	private bool _isLuckyPayProcess = true;

	/// <summary>
	/// Type of the last accepted pay list or first-pay setup; -1 before either, which every switch
	/// on it treats as no type.
	/// </summary>
	private int _current_purchase_type = -1;

	/// <summary>
	/// Error text of the last store failure, shown if the follow-up inventory check recovers
	/// nothing.
	/// </summary>
	private string _purchaseFailedError = string.Empty;

	/// <summary>
	/// Last product ID reported to analytics; kept so a failure event can still name the product
	/// after BuyingPurchase is cleared.
	/// </summary>
	private string _purchaseIDToAppsFlyer = string.Empty;

	/// <summary>
	/// The current lucky item ID, held in the single slot of _itemLuckyID_list that
	/// checkProductCorrect and showPurchase read for type 2.
	/// </summary>
	public int ItemLuckyIDNow
	{
		get
		{
			return _itemLuckyID_list[0];
		}
		set
		{
			_itemLuckyID_list[0] = value;
		}
	}

	/// <summary>
	/// Setting a purchase shows the loading page with a localized message, and setting null hides
	/// it, so every path that ends a purchase by assigning null through this property also
	/// dismisses the page.
	/// </summary>
	public cs_buying_purchase_data BuyingPurchase
	{
		get
		{
			return _buying_purchase;
		}
		set
		{
			_buying_purchase = value;
			if (value != null)
			{
				cs_main.getInstance.getNguiLoadPage.showLoadPage(GMethod.getLocalizeString("2110"));
			}
			else
			{
				cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			}
		}
	}

	public bool IsOpenLuckyPayUI
	{
		get
		{
			return _isOpenLuckyPayUI;
		}
	}

	public bool IsLuckyPayProcess
	{
		get
		{
			return _isLuckyPayProcess;
		}
	}

	/// <summary>
	/// Keeps the manager across scene loads so an in-flight purchase and the store event
	/// subscriptions survive scene changes.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Resets caches and flags before a session's pay lists arrive; _current_purchase_type, the
	/// pending ID list and the billing flag keep their values.
	/// </summary>
	public void initIAP()
	{
		_pay_item_data = new Dictionary<int, cs_purchase_data>();
		_store_product_data = null;
		_isOpenLuckyPayUI = false;
		_isLuckyPayProcess = false;
		_isTryingGetProduct = false;
		_coin_bank_request = false;
		_daily_bank_request = false;
		_level_bank_request = false;
		_buying_purchase = null;
	}

	/// <summary>
	/// Unknown item IDs log an error and yield an empty string, which a store query then receives
	/// as a product ID.
	/// </summary>
	public string getPurchaseID(int item_id)
	{
		if (!PURCHASE_ID_MAP.ContainsKey(item_id))
		{
			UnityEngine.Debug.LogError(string.Format("getPurchaseID unknow key {0}", item_id));
			return string.Empty;
		}
		return PURCHASE_ID_MAP[item_id];
	}

	/// <summary>
	/// Reverse lookup by linear search; returns -1 for a product ID not in the map, which
	/// queryInventorySucceededEvent uses to skip unknown SKUs.
	/// </summary>
	public int getItemID(string purchase_id)
	{
		if (!PURCHASE_ID_MAP.ContainsValue(purchase_id))
		{
			UnityEngine.Debug.LogError(string.Format("getItemID unknow Value {0}", purchase_id));
			return -1;
		}
		foreach (KeyValuePair<int, string> item in PURCHASE_ID_MAP)
		{
			if (item.Value == purchase_id)
			{
				return item.Key;
			}
		}
		return -1;
	}

	/// <summary>
	/// Ready once initIAP has run and at least one server or first-pay row has been stored.
	/// </summary>
	public bool isItemDataReady()
	{
		if (_pay_item_data == null)
		{
			return false;
		}
		return _pay_item_data.Count > 0;
	}

	/// <summary>
	/// Logs and returns null for a missing map or ID rather than throwing.
	/// </summary>
	public cs_purchase_data getItemData(int item_id)
	{
		if (_pay_item_data == null)
		{
			UnityEngine.Debug.LogError("_pay_item_data is Null");
			return null;
		}
		if (!_pay_item_data.ContainsKey(item_id))
		{
			UnityEngine.Debug.LogError(string.Format("getItemData unknow key {0}", item_id));
			return null;
		}
		return _pay_item_data[item_id];
	}

	/// <summary>
	/// Same null-and-log behaviour as getItemData, but over the store product data.
	/// </summary>
	public cs_store_product getPurchaseData(int item_id)
	{
		if (_store_product_data == null)
		{
			UnityEngine.Debug.LogError("_store_product_data is Null");
			return null;
		}
		if (!_store_product_data.ContainsKey(item_id))
		{
			UnityEngine.Debug.LogError(string.Format("getPurchaseData unknow key {0}", item_id));
			return null;
		}
		return _store_product_data[item_id];
	}

	/// <summary>
	/// With the virtual product list on, the check always passes; otherwise it needs the billing
	/// supported event, and on failure optionally queues message 2500.
	/// </summary>
	public bool checkPaymentSupport(bool isShowMsg = true)
	{
		if (GameConfig.VIRTUAL_IAP_LIST)
		{
			return true;
		}
		if (!_isMDP)
		{
			if (isShowMsg)
			{
				onSupportFailed();
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Asks the server for the pay list; the reply is handled by onPayment.
	/// </summary>
	public void requestPayment()
	{
		if (checkPaymentSupport())
		{
			int data = 0;
			cs_net_sender.getInstance.sendClientAction(37u, 12, data);
			_payway_request_bit = data;
		}
	}

	/// <summary>
	/// isShowLuckyPaymentUI decides whether the lucky reply in onPayment opens the pay UI or only
	/// updates the remaining time.
	/// </summary>
	public void requestLuckyPayment(bool isShowMsg = true, bool isShowLuckyPaymentUI = true)
	{
		if (checkPaymentSupport(isShowMsg))
		{
			_isOpenLuckyPayUI = isShowLuckyPaymentUI;
			cs_net_sender.getInstance.sendClientAction(23u, 10, 0);
		}
	}

	public void NotOpenLuckyPayUI()
	{
		_isOpenLuckyPayUI = false;
	}

	public void requestFirstPayment()
	{
		if (checkPaymentSupport())
		{
			cs_net_sender.getInstance.sendClientAction(23u, 11, 0);
		}
	}

	/// <summary>
	/// The flag is set before sending so onPayment accepts the matching type 4 reply; nothing is
	/// set when payment is unsupported.
	/// </summary>
	public void requestCoinBankPayment(bool isMsg = true)
	{
		if (checkPaymentSupport(isMsg))
		{
			_coin_bank_request = true;
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("請求server 小豬儲值.....");
			}
			cs_net_sender.getInstance.sendClientAction(45u, 0, 0);
		}
	}

	/// <summary>
	/// Same pattern as the coin bank request, accepted in onPayment as type 5.
	/// </summary>
	public void requestDailyBankPayment(bool isMsg = true)
	{
		if (checkPaymentSupport(isMsg))
		{
			_daily_bank_request = true;
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("請求server 7日銀行儲值.....");
			}
			cs_net_sender.getInstance.sendClientAction(55u, 0, 0);
		}
	}

	/// <summary>
	/// Same pattern again, accepted in onPayment as type 6.
	/// </summary>
	public void requestLevelBankPayment(bool isMsg = true)
	{
		if (checkPaymentSupport(isMsg))
		{
			_level_bank_request = true;
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("請求server 基金儲值.....");
			}
			cs_net_sender.getInstance.sendClientAction(55u, 1, 0);
		}
	}

	/// <summary>
	/// Acts only before billing support is confirmed: reads a short length, then that many UTF
	/// bytes, and passes the text to GoogleIAB.init, whose outcome arrives through
	/// billingSupportedEvent or billingNotSupportedEvent.
	/// </summary>
	public void onMDAP(TcpNet.FlashResponseBase prt)
	{
		if (!_isMDP && prt != null)
		{
			int num = prt.readShort();
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("GET MDP Len:" + num);
			}
			string text = prt.readUTFBytes(num);
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("GET MDP:" + text);
			}
			Prime31.GoogleIAB.init(text);
		}
	}

	/// <summary>
	/// Packets are ignored while a product query or a purchase is under way. Layout: type, group
	/// ID, remaining seconds, background name length, row count, the rows of nine fields each, then
	/// the background name. Unrecognized types and unrequested bank replies return before the rows
	/// are read.
	/// </summary>
	public void onPayment(TcpNet.FlashResponseBase prt)
	{
		if (_isTryingGetProduct)
		{
			return;
		}
		if (BuyingPurchase != null)
		{
			return;
		}
		int purchaseType = prt.readInt();
		int groupID = prt.readInt();
		uint remainSec = prt.readUint();
		uint bgLength = prt.readUnsignedShort();
		int offset = 0;
		// Each accepted type queues item IDs and picks the offset added to each row's price to
		// form its item ID.
		switch (purchaseType)
		{
		// The queued list comes from AddPaymentList and the offset from GetPayitemIDOffset, both
		// chosen by group.
		case 1:
			setPaywayComplete(groupID);
			CommonSubject.Instance.SubjectNotify(1002);
			AddPaymentList(groupID);
			offset = GetPayitemIDOffset(groupID);
			break;
		// Always broadcasts the remaining seconds, but loads prices only when requestLuckyPayment
		// asked for the UI; rows use the fixed offset 10000000, so price 179 becomes 10000179.
		case 2:
		{
			System.Collections.ArrayList arrayList4 = new System.Collections.ArrayList();
			arrayList4.Add((int)remainSec);
			CommonSubject.Instance.SubjectNotify(1030, arrayList4);
			if (!_isOpenLuckyPayUI)
			{
				return;
			}
			_isOpenLuckyPayUI = false;
			_isLuckyPayProcess = true;
			cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
			offset = 10000000;
			break;
		}
		case 4:
		{
			if (!_coin_bank_request)
			{
				return;
			}
			_coin_bank_request = false;
			cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
			for (int j = 0; j < _itemCoinBankID_list.Length; j++)
			{
				request_payment_list.Add(_itemCoinBankID_list[j]);
			}
			offset = GetPayitemIDOffset(groupID);
			break;
		}
		case 5:
		{
			if (!_daily_bank_request)
			{
				return;
			}
			_daily_bank_request = false;
			cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
			for (int k = 0; k < _itemDailyBankID_list.Length; k++)
			{
				request_payment_list.Add(_itemDailyBankID_list[k]);
			}
			offset = GetPayitemIDOffset(groupID);
			break;
		}
		case 6:
		{
			if (!_level_bank_request)
			{
				return;
			}
			_level_bank_request = false;
			cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
			for (int l = 0; l < _itemLevelBankID_list.Length; l++)
			{
				request_payment_list.Add(_itemLevelBankID_list[l]);
			}
			offset = GetPayitemIDOffset(groupID);
			break;
		}
		// Daily wheel replies need no request flag and are accepted whenever no query or purchase
		// is in progress.
		case 7:
		{
			cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
			for (int m = 0; m < _itemDailyWheelID_list.Length; m++)
			{
				request_payment_list.Add(_itemDailyWheelID_list[m]);
			}
			offset = GetPayitemIDOffset(groupID);
			break;
		}
		default:
			return;
		}
		_current_purchase_type = purchaseType;
		int num18 = prt.readUnsignedShort();
		cs_coinbank_manager cBManager = cs_main.getInstance.getCsCBManager;
		for (int i = 0; i < num18; i++)
		{
			cs_purchase_data cs_purchase_data = new cs_purchase_data();
			cs_purchase_data.nID = prt.readInt();
			cs_purchase_data.nPayEventID = prt.readInt();
			cs_purchase_data.nBuyType = prt.readInt();
			cs_purchase_data.nBuyCount = prt.readInt();
			cs_purchase_data.nBuyBonus = prt.readInt();
			cs_purchase_data.nTotalBuyCount = prt.readInt();
			cs_purchase_data.nPrice = prt.readInt();
			cs_purchase_data.bIsOnSale = ((prt.readByte() == 0) ? false : true);
			cs_purchase_data.dwSPCheckCode = prt.readUint();
			cs_purchase_data.dwRemainSec = remainSec;
			cs_purchase_data.nParam = groupID;
			// Copies row i's price as text into coin bank entry i while i is below the entry count
			// minus one.
			if (cBManager.getCoinBankData != null && i < cBManager.getCoinBankData.Count - 1)
			{
				cBManager.getCoinBankData[i].PayMoney = string.Empty + cs_purchase_data.nPrice;
			}
			// Example: a type 4 row priced 249 in group 200000004 gets key 12000000 + 249 =
			// 12000249, matching ITEM_COINBANK_PAY_THB249.
			int key = cs_purchase_data.nPrice + offset;
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("item_id : " + key + " : " + cs_purchase_data);
			}
			// A repeated key replaces the older row, so the latest packet wins.
			if (_pay_item_data.ContainsKey(key))
			{
				_pay_item_data.Remove(key);
			}
			_pay_item_data.Add(key, cs_purchase_data);
			// Lucky rows are queued one by one here because the switch above queues no lucky IDs.
			if (_current_purchase_type == 2)
			{
				request_payment_list.Add(key);
				ItemLuckyIDNow = key;
			}
		}
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("total item_id : " + _pay_item_data.Count);
		}
		_pay_ment_bg = prt.readUTFBytes((int)bgLength);
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("讀取背景名稱 :" + _pay_ment_bg);
		}
		// While the bit is nonzero the IDs stay queued and go out with a later packet's IDs.
		if (_payway_request_bit == 0)
		{
			readyGetProductDataFromPlatform(request_payment_list.ToArray());
			request_payment_list.Clear();
		}
	}

	/// <summary>
	/// Only event type 1 is handled: step 1 broadcasts the remaining time and sets up first-pay
	/// products, step 3 broadcasts completion with zero time; other steps change nothing.
	/// </summary>
	public void updateFirstPayState(int nEventType, int nStep, int nRemainSec)
	{
		switch (nEventType)
		{
		case 1:
			if (nStep == 1)
			{
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
				arrayList.Add(nRemainSec);
				CommonSubject.Instance.SubjectNotify(1031, arrayList);
				showFirstPayInfo(nRemainSec);
			}
			else if (nStep == 3)
			{
				PayMentSubject.Instance.SubjectNotify(1000);
				System.Collections.ArrayList arrayList2 = new System.Collections.ArrayList();
				arrayList2.Add(0);
				CommonSubject.Instance.SubjectNotify(1031, arrayList2);
			}
			break;
		}
	}

	/// <summary>
	/// Builds first-pay rows locally rather than from a packet; nPrice is the ID minus 1000, e.g.
	/// 1000020 gives 999020, and the store query starts at once.
	/// </summary>
	public void showFirstPayInfo(int nRemainSec)
	{
		cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
		_current_purchase_type = 3;
		for (int i = 0; i < _itemFirstID_list.Length; i++)
		{
			cs_purchase_data cs_purchase_data = new cs_purchase_data();
			cs_purchase_data.nID = cs_purchase_def.FIRST_ID[i];
			cs_purchase_data.nPrice = _itemFirstID_list[i] - 1000;
			cs_purchase_data.nTotalBuyCount = cs_purchase_def.FIRST_TOTAL_COINS[i];
			cs_purchase_data.dwRemainSec = (uint)nRemainSec;
			int num = _itemFirstID_list[i];
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("item_id : " + num);
			}
			if (_pay_item_data.ContainsKey(num))
			{
				_pay_item_data.Remove(num);
			}
			_pay_item_data.Add(num, cs_purchase_data);
		}
		readyGetProductDataFromPlatform(_itemFirstID_list);
	}

	/// <summary>
	/// No purchase in flight gives error 2505 with -2. Result 0 carries a length-prefixed trade ID
	/// stored before the purchase's create callback runs; any other result, or no packet, runs the
	/// finish callback and reports 2504 with the result or -3.
	/// </summary>
	public void onMdpCreate(TcpNet.FlashResponseBase prt)
	{
		if (BuyingPurchase == null)
		{
			onPurchaseFailed(2505, new object[1] { -2 });
		}
		else if (prt != null)
		{
			int result = prt.readByte();
			switch (result)
			{
			case 0:
			{
				int num = prt.readShort();
				string uJTradeID = prt.readUTFBytes(num);
				BuyingPurchase.UJTradeID = uJTradeID;
				BuyingPurchase.onMdpCreate();
				break;
			}
			default:
				BuyingPurchase.onMdpFinish();
				onPurchaseFailed(2504, new object[1] { result });
				break;
			}
		}
		else
		{
			BuyingPurchase.onMdpFinish();
			onPurchaseFailed(2504, new object[1] { -3 });
		}
	}

	/// <summary>
	/// As onMdpCreate, but both lengths come before the two strings, so the packet is length,
	/// length, trade ID, app data.
	/// </summary>
	public void onMdpCreateWithAppData(TcpNet.FlashResponseBase prt)
	{
		if (BuyingPurchase == null)
		{
			onPurchaseFailed(2505, new object[1] { -2 });
		}
		else if (prt != null)
		{
			int result = prt.readByte();
			switch (result)
			{
			case 0:
			{
				int num = prt.readShort();
				int num2 = prt.readShort();
				string uJTradeID = prt.readUTFBytes(num);
				string uJAppData = prt.readUTFBytes(num2);
				BuyingPurchase.UJTradeID = uJTradeID;
				BuyingPurchase.UJAppData = uJAppData;
				BuyingPurchase.onMdpCreate();
				break;
			}
			default:
				BuyingPurchase.onMdpFinish();
				onPurchaseFailed(2504, new object[1] { result });
				break;
			}
		}
		else
		{
			BuyingPurchase.onMdpFinish();
			onPurchaseFailed(2504, new object[1] { -3 });
		}
	}

	/// <summary>
	/// Result 0 consumes, deletes the saved receipt and ends the purchase. 191 and 192 end it with
	/// 2505 but skip the consume and keep the receipt, so checkUnfinishedPurchase resends it later.
	/// 152, 182 and all other codes consume and delete the receipt before reporting 2506, 2507 or
	/// 2505.
	/// </summary>
	public void onMdpFinish(TcpNet.FlashResponseBase prt)
	{
		if (BuyingPurchase == null)
		{
			onPurchaseFailed(2505, new object[1] { -2 });
		}
		else if (prt != null)
		{
			int num = prt.readByte();
			switch (num)
			{
			case 0:
				BuyingPurchase.onMdpFinish();
				clearPurchase();
				BuyingPurchase = null;
				break;
			case 191:
			case 192:
				onPurchaseFailed(2505, new object[1] { num });
				break;
			case 152:
			case 182:
				BuyingPurchase.onMdpFinish();
				clearPurchase();
				if (num == 152)
				{
					onPurchaseFailed(2506, new object[1] { num });
				}
				else
				{
					onPurchaseFailed(2507, new object[1] { num });
				}
				break;
			default:
				BuyingPurchase.onMdpFinish();
				clearPurchase();
				onPurchaseFailed(2505, new object[1] { num });
				break;
			}
		}
		else
		{
			onPurchaseFailed(2505, new object[1] { -3 });
		}
	}

	/// <summary>
	/// True when every ID has a server row; an empty list passes.
	/// </summary>
	private bool checkItemCorrect(int[] check_list)
	{
		for (int i = 0; i < check_list.Length; i++)
		{
			if (!_pay_item_data.ContainsKey(check_list[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True only when the store returned every ID of the current type; an unknown type fails.
	/// </summary>
	private bool checkProductCorrect()
	{
		int[] array;
		switch (_current_purchase_type)
		{
		case 1:
			array = _itemID_list;
			break;
		case 3:
			array = _itemFirstID_list;
			break;
		case 2:
			array = _itemLuckyID_list;
			break;
		case 4:
			array = _itemCoinBankID_list;
			break;
		case 5:
			array = _itemDailyBankID_list;
			break;
		case 6:
			array = _itemLevelBankID_list;
			break;
		case 7:
			array = _itemDailyWheelID_list;
			break;
		default:
			return false;
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (!_store_product_data.ContainsKey(array[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Sends the current type's prices to its UI; every type except general also hides the loading
	/// page.
	/// </summary>
	private void showPurchase()
	{
		switch (_current_purchase_type)
		{
		case 1:
		{
			System.Collections.ArrayList arrayList3 = new System.Collections.ArrayList();
			List<int> list = new List<int>(_store_product_data.Keys);
			// Descending order, so the highest item ID comes first, e.g. 6500 before 35.
			list.Sort((int x, int y) => -x.CompareTo(y));
			arrayList3.Add(list.ToArray());
			arrayList3.Add(_pay_ment_bg);
			CommonSubject.Instance.SubjectNotify(1004, arrayList3);
			break;
		}
		case 3:
		{
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			int[] coins = new int[_itemFirstID_list.Length];
			string[] prices = new string[_itemFirstID_list.Length];
			for (int n = 0; n < _itemFirstID_list.Length; n++)
			{
				coins[n] = getItemData(_itemFirstID_list[n]).nTotalBuyCount;
				prices[n] = getPurchaseData(_itemFirstID_list[n]).price;
			}
			System.Collections.ArrayList arrayList2 = new System.Collections.ArrayList();
			arrayList2.Add(coins);
			arrayList2.Add(prices);
			// Remaining time is taken from the first first-pay row; showFirstPayInfo gives all
			// three rows the same value.
			arrayList2.Add((int)getItemData(_itemFirstID_list[0]).dwRemainSec);
			cs_main.getInstance.getCsMM.addMessage(MessageEnum.FIRSTPAY_MSG, arrayList2);
			break;
		}
		// Lucky and bank types skip IDs lacking a server row or store entry and send one message
		// per remaining ID.
		case 2:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			for (int i = 0; i < _itemLuckyID_list.Length; i++)
			{
				cs_purchase_data itemData = getItemData(_itemLuckyID_list[i]);
				if (itemData == null)
				{
					continue;
				}
				cs_store_product purchaseData = getPurchaseData(_itemLuckyID_list[i]);
				if (purchaseData != null)
				{
					System.Collections.ArrayList arrayList4 = new System.Collections.ArrayList();
					arrayList4.Add(itemData.nTotalBuyCount);
					arrayList4.Add(purchaseData.price);
					arrayList4.Add((int)itemData.dwRemainSec);
					arrayList4.Add(itemData.nParam);
					arrayList4.Add(_pay_ment_bg);
					cs_main.getInstance.getCsMM.addMessage(81, arrayList4);
				}
			}
			break;
		case 4:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			for (int j = 0; j < _itemCoinBankID_list.Length; j++)
			{
				cs_purchase_data itemData2 = getItemData(_itemCoinBankID_list[j]);
				if (itemData2 == null)
				{
					continue;
				}
				cs_store_product purchaseData2 = getPurchaseData(_itemCoinBankID_list[j]);
				if (purchaseData2 != null)
				{
					System.Collections.ArrayList arrayList5 = new System.Collections.ArrayList();
					arrayList5.Add(purchaseData2.price);
					CommonSubject.Instance.SubjectNotify(1033, arrayList5);
				}
			}
			break;
		case 5:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			for (int k = 0; k < _itemDailyBankID_list.Length; k++)
			{
				cs_purchase_data itemData3 = getItemData(_itemDailyBankID_list[k]);
				if (itemData3 == null)
				{
					continue;
				}
				cs_store_product purchaseData3 = getPurchaseData(_itemDailyBankID_list[k]);
				if (purchaseData3 != null)
				{
					System.Collections.ArrayList arrayList6 = new System.Collections.ArrayList();
					arrayList6.Add(purchaseData3.price);
					CommonSubject.Instance.SubjectNotify(1044, arrayList6);
				}
			}
			break;
		case 6:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			for (int l = 0; l < _itemLevelBankID_list.Length; l++)
			{
				cs_purchase_data itemData4 = getItemData(_itemLevelBankID_list[l]);
				if (itemData4 == null)
				{
					continue;
				}
				cs_store_product purchaseData4 = getPurchaseData(_itemLevelBankID_list[l]);
				if (purchaseData4 != null)
				{
					System.Collections.ArrayList arrayList7 = new System.Collections.ArrayList();
					arrayList7.Add(purchaseData4.price);
					CommonSubject.Instance.SubjectNotify(1045, arrayList7);
				}
			}
			break;
		// Wheel prices are collected into one list in ID order and sent once, even when some are
		// missing.
		case 7:
		{
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			for (int m = 0; m < _itemDailyWheelID_list.Length; m++)
			{
				cs_purchase_data itemData5 = getItemData(_itemDailyWheelID_list[m]);
				if (itemData5 == null)
				{
					continue;
				}
				cs_store_product purchaseData5 = getPurchaseData(_itemDailyWheelID_list[m]);
				if (purchaseData5 != null)
				{
					arrayList.Add(purchaseData5.price);
				}
			}
			DailyLoginSubject.Instance.SubjectNotify(1006, arrayList);
			break;
		}
		}
	}

	/// <summary>
	/// Needs a server row for every ID, else reports the check failure. In virtual mode it builds
	/// placeholder SKUs and calls the success handler directly with no purchases, so the result
	/// arrives before this returns; otherwise the store answers later through the inventory events.
	/// </summary>
	public void readyGetProductDataFromPlatform(int[] payment_list)
	{
		if (checkItemCorrect(payment_list))
		{
			_isTryingGetProduct = true;
			if (GameConfig.VIRTUAL_IAP_LIST)
			{
				List<Prime31.GoogleSkuInfo> list = new List<Prime31.GoogleSkuInfo>();
				for (int i = 0; i < payment_list.Length; i++)
				{
					Dictionary<string, object> dictionary = new Dictionary<string, object>
					{
						{
							"title",
							"HAPPY"
						},
						{
							"price",
							"G$300"
						},
						{
							"type",
							string.Empty
						},
						{
							"description",
							string.Empty
						},
						{
							"productId",
							PURCHASE_ID_MAP[payment_list[i]]
						}
					};
					Dictionary<string, object> dictionary2 = dictionary;
					Prime31.GoogleSkuInfo item = new Prime31.GoogleSkuInfo(dictionary2);
					list.Add(item);
				}
				queryInventorySucceededEvent(null, list);
			}
			else
			{
				getProductDataFromPlatform(payment_list);
			}
		}
		else
		{
			onItemCheckFailed();
		}
	}

	/// <summary>
	/// Converts item IDs to product IDs in the same order and starts the store query.
	/// </summary>
	public void getProductDataFromPlatform(int[] payment_list)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("getProductDataFromPlatform total:" + payment_list.Length);
		}
		string[] array = new string[payment_list.Length];
		for (int i = 0; i < payment_list.Length; i++)
		{
			array[i] = getPurchaseID(payment_list[i]);
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("getProductDataFromPlatform :" + array[i]);
			}
		}
		Prime31.GoogleIAB.queryInventory(array);
	}

	/// <summary>
	/// A saved unverified receipt is resent first, and that sets BuyingPurchase, so a new purchase
	/// starts only when none is saved or in progress. Only purchaseKind -1 wires the callbacks;
	/// other kinds log and return.
	/// </summary>
	public void readyPurchaseProduct(string purchaseID, int purchaseKind = -1)
	{
		checkUnfinishedPurchase();
		if (BuyingPurchase == null)
		{
			BuyingPurchase = new cs_buying_purchase_data();
			BuyingPurchase.purchaseID = purchaseID;
			switch (purchaseKind)
			{
			case -1:
				BuyingPurchase.onStart = onStartMainProduct;
				BuyingPurchase.onMdpCreate = onMdpCreateMainProduct;
				BuyingPurchase.onMdpFinish = onMdpFinishMainProduct;
				break;
			default:
				UnityEngine.Debug.LogError("未知的商品清單: " + purchaseKind);
				return;
			}
			// When WebType is 2 the store purchase is not started: daily wheel products notify
			// their subject and hide the loading page, others cancel the purchase and queue
			// message 2026.
			if (cs_player_self_data.getInstance.WebType != 2)
			{
				BuyingPurchase.onStart();
			}
			else if (purchaseID == cs_main.getInstance.getCsIAP.getPurchaseID(15000879) || purchaseID == cs_main.getInstance.getCsIAP.getPurchaseID(15001650) || purchaseID == cs_main.getInstance.getCsIAP.getPurchaseID(15003500))
			{
				DailyLoginSubject.Instance.SubjectNotify(1007);
				cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			}
			else
			{
				cs_main.getInstance.getCsIAP.cancelPurchaseProduct();
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
				arrayList.Add(0);
				arrayList.Add(2026);
				arrayList.Add(false);
				cs_main.getInstance.getCsMM.addMessage(0, arrayList);
			}
		}
	}

	public void cancelPurchaseProduct()
	{
		BuyingPurchase = null;
	}

	/// <summary>
	/// True only for check codes 0 and 100.
	/// </summary>
	private bool doesVIPBonusApply(uint SPCheckCode)
	{
		switch (SPCheckCode)
		{
		default:
			return false;
		case 0u:
		case 100u:
			return true;
		}
	}

	/// <summary>
	/// Codes 5, 6 and 400 return fixed text; any other code gives the formatted count, a space and
	/// one of two suffixes chosen by bPlusVipTitle.
	/// </summary>
	private string getPayTitle(uint SPCheckCode, double nBuyCount, bool bPlusVipTitle = false)
	{
		string text = GMethod.conversionCashPoint(nBuyCount) + " ";
		string newValue = string.Empty;
		if (SPCheckCode == 5 || SPCheckCode == 6)
		{
			return cs_xml_data.getInstance.getStr(7255);
		}
		if (SPCheckCode == 400)
		{
			return cs_xml_data.getInstance.getStr(9099);
		}
		if (bPlusVipTitle)
		{
			newValue = cs_xml_data.getInstance.getStr(5009);
		}
		else
		{
			newValue = cs_xml_data.getInstance.getStr(1264);
		}
		text += newValue;
		return text;
	}

	/// <summary>
	/// Recovers the price part of the item ID by subtracting the current type's offset, e.g.
	/// 10000179 - 10000000 = 179 for lucky, then sends the create request with the row's nID and
	/// total coins; the reply comes to onMdpCreate.
	/// </summary>
	public void onStartMainProduct()
	{
		if (BuyingPurchase != null)
		{
			int itemID = getItemID(BuyingPurchase.purchaseID);
			int num = 0;
			switch (_current_purchase_type)
			{
			case 1:
				num = 0;
				break;
			case 3:
				num = 1000000;
				break;
			case 2:
				num = 10000000;
				break;
			case 4:
				num = 12000000;
				break;
			case 5:
				num = 13000000;
				break;
			case 6:
				num = 14000000;
				break;
			case 7:
				num = 15000000;
				break;
			}
			if (GameConfig.DEBUG)
			{
				UnityEngine.Debug.Log("購買 : " + BuyingPurchase.purchaseID + " / " + getItemData(itemID).nID + " / " + (itemID - num) + " / " + getItemData(itemID).nTotalBuyCount);
			}
			cs_net_sender.getInstance.sendMdpCreate(BuyingPurchase.purchaseID, getItemData(itemID).nID, (uint)(itemID - num), getItemData(itemID).nTotalBuyCount);
		}
	}

	/// <summary>
	/// Passes the server trade ID as the purchase payload, which dealWithPurchaseFormInventory
	/// later reads back as developerPayload.
	/// </summary>
	public void onMdpCreateMainProduct()
	{
		Prime31.GoogleIAB.purchaseProduct(BuyingPurchase.purchaseID, BuyingPurchase.UJTradeID);
	}

	/// <summary>
	/// Consuming lets the same product be bought again.
	/// </summary>
	public void onMdpFinishMainProduct()
	{
		Prime31.GoogleIAB.consumeProduct(BuyingPurchase.purchaseID);
	}

	/// <summary>
	/// Paired with OnDisable so a disabled manager receives no store callbacks.
	/// </summary>
	private void OnEnable()
	{
		Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	private void OnDisable()
	{
		Prime31.GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	/// <summary>
	/// Unlocks checkPaymentSupport.
	/// </summary>
	private void billingSupportedEvent()
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("billingSupportedEvent");
		}
		_isMDP = true;
	}

	/// <summary>
	/// GM builds also show the store's error text.
	/// </summary>
	private void billingNotSupportedEvent(string error)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("billingNotSupportedEvent: " + error);
		}
		_isMDP = false;
		if (GameConfig.GM)
		{
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			arrayList.Add(2);
			arrayList.Add("billingNotSupportedEvent: \n" + error);
			cs_main.getInstance.getCsMM.addMessage(1, arrayList);
		}
	}

	/// <summary>
	/// Routes to the per-type failure handling with the store's error text.
	/// </summary>
	private void queryInventoryFailedEvent(string error)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("queryInventoryFailedEvent: " + error);
		}
		onReqItemFailed(error);
	}

	private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
		}
	}

	/// <summary>
	/// Sends the receipt to the server and saves it locally, so checkUnfinishedPurchase can resend
	/// it if no reply arrives. With no purchase in flight the receipt is neither sent nor saved and
	/// error 2505 is shown.
	/// </summary>
	private void purchaseSucceededEvent(Prime31.GooglePurchase purchase)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("purchaseSucceededEvent: " + purchase);
		}
		if (BuyingPurchase != null)
		{
			if (GameConfig.DEBUG)
			{
				string[] obj = new string[7]
				{
					"驗證收據: ",
					BuyingPurchase.UJTradeID,
					" / ",
					purchase.orderId,
					" / ",
					purchase.originalJson,
					null
				};
				Prime31.GooglePurchase googlePurchase = purchase;
				obj[6] = " / " + googlePurchase.signature;
				UnityEngine.Debug.Log(string.Concat(obj));
			}
			cs_net_sender.getInstance.sendMdpFinish(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature);
			recordPurchase(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature, purchase.productId);
		}
		else
		{
			onPurchaseFailed(2505, new object[1] { -2 });
		}
	}

	/// <summary>
	/// Instead of reporting at once, clears the purchase and queries the store for that one product
	/// in check-only mode, so an already owned purchase can still be verified. BuyingPurchase must
	/// be null first because dealWithPurchaseFormInventory refuses owned purchases while one is
	/// set.
	/// </summary>
	private void purchaseFailedEvent(string error, int errorNum)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("purchaseFailedEvent: " + error + "\n" + errorNum);
		}
		if (BuyingPurchase != null)
		{
			string[] skus = new string[1] { BuyingPurchase.purchaseID };
			// Saved before clearing so the later failure analytics event can still name the
			// product.
			_purchaseIDToAppsFlyer = BuyingPurchase.purchaseID;
			BuyingPurchase = null;
			_purchaseFailedError = error + "\n" + errorNum;
			_isCheckInventoryOnly = true;
			_isTryingGetProduct = true;
			Prime31.GoogleIAB.queryInventory(skus);
		}
	}

	private void consumePurchaseSucceededEvent(Prime31.GooglePurchase purchase)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		}
	}

	private void consumePurchaseFailedEvent(string error)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("consumePurchaseFailedEvent: " + error);
		}
	}

	/// <summary>
	/// Recovers at most one owned purchase per result, since the loop stops at the first one
	/// adopted. In check-only mode the SKU list is ignored and 2502 is shown only if nothing was
	/// recovered; otherwise the SKU list replaces _store_product_data and the UI is shown or the
	/// check failure reported.
	/// </summary>
	private void queryInventorySucceededEvent(List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus)
	{
		bool flag = false;
		_isTryingGetProduct = false;
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("queryInventorySucceededEvent");
		}
		if (purchases != null)
		{
			for (int i = 0; i < purchases.Count; i++)
			{
				if (GameConfig.DEBUG)
				{
					Prime31.Utils.logObject(purchases[i]);
				}
				if (dealWithPurchaseFormInventory(purchases[i]))
				{
					flag = true;
					break;
				}
			}
		}
		if (_isCheckInventoryOnly)
		{
			if (!flag)
			{
				onPurchaseFailed(2502, new object[1] { _purchaseFailedError });
			}
			_isCheckInventoryOnly = false;
		}
		else
		{
			if (skus == null)
			{
				return;
			}
			_store_product_data = new Dictionary<int, cs_store_product>();
			for (int j = 0; j < skus.Count; j++)
			{
				if (GameConfig.DEBUG)
				{
					Prime31.Utils.logObject(skus[j]);
				}
				cs_store_product cs_store_product = new cs_store_product();
				string value = skus[j].price;
				// Normalizes a full-width yen sign to the standard one in displayed prices.
				value = value.Replace("￥", "¥");
				cs_store_product.price = value;
				cs_store_product.productId = skus[j].productId;
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.LogWarning(cs_store_product.productId);
				}
				int itemID = getItemID(cs_store_product.productId);
				// SKUs whose product ID is not in the map are skipped; a repeated known ID would
				// make Add throw.
				if (itemID != -1)
				{
					_store_product_data.Add(itemID, cs_store_product);
				}
			}
			if (checkProductCorrect())
			{
				showPurchase();
			}
			else
			{
				onItemCheckFailed();
			}
		}
	}

	/// <summary>
	/// Purchase failures end here: a failed checkout event is logged, message 1 is queued with the
	/// code and its argument, and the purchase is cleared, which hides the loading page.
	/// </summary>
	private void onPurchaseFailed(int error_code, object[] error)
	{
		sendAFInitiatedCheckoutEvent(false);
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		arrayList.Add(0);
		arrayList.Add(error_code);
		arrayList.Add(true);
		arrayList.Add(error);
		cs_main.getInstance.getCsMM.addMessage(1, arrayList);
		BuyingPurchase = null;
	}

	/// <summary>
	/// Queued by checkPaymentSupport when billing is unavailable.
	/// </summary>
	private void onSupportFailed()
	{
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		arrayList.Add(0);
		arrayList.Add(2500);
		arrayList.Add(false);
		cs_main.getInstance.getCsMM.addMessage(1, arrayList);
	}

	/// <summary>
	/// Unknown types return silently; the others notify or hide the loading page, then queue
	/// message 2503.
	/// </summary>
	private void onItemCheckFailed()
	{
		switch (_current_purchase_type)
		{
		case 1:
			CommonSubject.Instance.SubjectNotify(1003);
			break;
		case 3:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			break;
		case 2:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			break;
		case 4:
		case 5:
		case 6:
		case 7:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			break;
		default:
			return;
		}
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		arrayList.Add(0);
		arrayList.Add(2503);
		arrayList.Add(false);
		cs_main.getInstance.getCsMM.addMessage(1, arrayList);
	}

	/// <summary>
	/// Same per-type handling as onItemCheckFailed, but queues 2501 with the store's error text.
	/// </summary>
	private void onReqItemFailed(string error)
	{
		switch (_current_purchase_type)
		{
		case 1:
			CommonSubject.Instance.SubjectNotify(1003);
			break;
		case 3:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			break;
		case 2:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			break;
		case 4:
		case 5:
		case 6:
		case 7:
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			break;
		default:
			return;
		}
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		arrayList.Add(0);
		arrayList.Add(2501);
		arrayList.Add(true);
		arrayList.Add(new object[1] { error });
		cs_main.getInstance.getCsMM.addMessage(1, arrayList);
	}

	/// <summary>
	/// Only group 200000003 changes the bit.
	/// </summary>
	private void setPaywayComplete(int groupID)
	{
		switch (groupID)
		{
		case 200000003:
			_payway_request_bit = 0;
			break;
		}
	}

	/// <summary>
	/// The walk-cash group gets its own IDs; every other group, including 1, gets the general
	/// packs.
	/// </summary>
	private void AddPaymentList(int groupID)
	{
		int[] array = new int[0];
		switch (groupID)
		{
		case 200000003:
			array = _itemWalkCashID_List;
			break;
		default:
			array = _itemID_list;
			break;
		}
		for (int i = 0; i < array.Length; i++)
		{
			request_payment_list.Add(array[i]);
		}
	}

	/// <summary>
	/// Offsets added to row prices to form item IDs; group 1 and any unknown group use 0.
	/// </summary>
	private int GetPayitemIDOffset(int groupID)
	{
		switch (groupID)
		{
		case 1:
			return 0;
		case 200000003:
			return 11000000;
		case 200000004:
			return 12000000;
		case 200000005:
			return 13000000;
		case 200000006:
			return 14000000;
		case 200000007:
			return 15000000;
		default:
			return 0;
		}
	}

	/// <summary>
	/// A saved trade ID means an earlier receipt was never confirmed; the purchase is rebuilt with
	/// only the finish callback and the saved receipt resent, so the reply reaches onMdpFinish. The
	/// purchase stays set until that reply.
	/// </summary>
	public void checkUnfinishedPurchase()
	{
		if (!string.IsNullOrEmpty(PlayerPrefs.GetString("IAP_UJTradeID", string.Empty)))
		{
			UnityEngine.Debug.LogError("重新驗證收據");
			BuyingPurchase = new cs_buying_purchase_data();
			BuyingPurchase.UJTradeID = PlayerPrefs.GetString("IAP_UJTradeID", string.Empty);
			BuyingPurchase.purchaseID = PlayerPrefs.GetString("IAP_ProductID", string.Empty);
			BuyingPurchase.onMdpFinish = onMdpFinishMainProduct;
			cs_net_sender.getInstance.sendMdpFinish(BuyingPurchase.UJTradeID, PlayerPrefs.GetString("IAP_TPOrderNO", string.Empty), PlayerPrefs.GetString("IAP_TPVerifyJson", string.Empty), PlayerPrefs.GetString("IAP_TPSignature", string.Empty));
		}
	}

	/// <summary>
	/// Saves the receipt and writes PlayerPrefs out at once so it survives a crash before the
	/// server confirms; clearPurchase deletes it on confirmation. On mobile it also logs a purchase
	/// event that reads BuyingPurchase and the price map, so BuyingPurchase must be set.
	/// </summary>
	private void recordPurchase(string strUJTradeID, string strTPOrderNO, string strTPVerifyJson, string strTPSignature, string strProcductID = "")
	{
		if (strTPOrderNO == null)
		{
			strTPOrderNO = string.Empty;
		}
		PlayerPrefs.SetString("IAP_UJTradeID", strUJTradeID);
		PlayerPrefs.SetString("IAP_TPOrderNO", strTPOrderNO);
		PlayerPrefs.SetString("IAP_TPVerifyJson", strTPVerifyJson);
		PlayerPrefs.SetString("IAP_TPSignature", strTPSignature);
		PlayerPrefs.SetString("IAP_ProductID", strProcductID);
		PlayerPrefs.Save();
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("af_content_id", BuyingPurchase.purchaseID);
			dictionary.Add("af_quantity", "1");
			dictionary.Add("af_currency", "USD");
			// The mapped price string, e.g. "19.99", is parsed and re-formatted as the revenue
			// value.
			dictionary.Add("af_revenue", Convert.ToDouble(ProductID2PriceMap[BuyingPurchase.purchaseID]).ToString());
			AppsFlyer.trackRichEvent("af_purchase", dictionary);
			sendAFInitiatedCheckoutEvent(true);
		}
	}

	/// <summary>
	/// The content type label follows _current_purchase_type and is empty for unset types; the
	/// product ID is the current purchase's, or the one saved by purchaseFailedEvent when none is
	/// set.
	/// </summary>
	private void sendAFInitiatedCheckoutEvent(bool isSuccess)
	{
		string empty = string.Empty;
		switch (_current_purchase_type)
		{
		case 1:
			empty = "General";
			break;
		case 2:
			empty = "Lucky";
			break;
		case 3:
			empty = "First";
			break;
		case 4:
			empty = "CoinBank";
			break;
		case 5:
			empty = "DailyBank";
			break;
		case 6:
			empty = "LevelBank";
			break;
		case 7:
			empty = "DailyWheel";
			break;
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("af_content_type", empty);
		if (BuyingPurchase != null)
		{
			_purchaseIDToAppsFlyer = BuyingPurchase.purchaseID;
		}
		if (string.IsNullOrEmpty(_purchaseIDToAppsFlyer))
		{
			UnityEngine.Debug.LogError("BuyingPurchase.purchaseID Tracking Error");
		}
		dictionary.Add("af_content_id", _purchaseIDToAppsFlyer);
		dictionary.Add("af_quantity", "1");
		dictionary.Add("af_currency", "USD");
		dictionary.Add("af_payment_info_available", isSuccess ? "1" : "0");
		AppsFlyer.trackRichEvent("af_initiated_checkout", dictionary);
	}

	/// <summary>
	/// Removes the five receipt keys written by recordPurchase.
	/// </summary>
	private void clearPurchase()
	{
		PlayerPrefs.DeleteKey("IAP_UJTradeID");
		PlayerPrefs.DeleteKey("IAP_TPOrderNO");
		PlayerPrefs.DeleteKey("IAP_TPVerifyJson");
		PlayerPrefs.DeleteKey("IAP_TPSignature");
		PlayerPrefs.DeleteKey("IAP_ProductID");
	}

	/// <summary>
	/// Owned products not in the purchased state are consumed and skipped. A purchased one is
	/// adopted only when no purchase is in flight: its payload becomes the trade ID, or "UnknownID"
	/// without one, and its receipt is resent and saved as after a normal purchase. Returns true
	/// only when adopted.
	/// </summary>
	private bool dealWithPurchaseFormInventory(Prime31.GooglePurchase purchase)
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("dealWithPurchaseFormInventory: " + purchase);
		}
		if (purchase.purchaseState != Prime31.GooglePurchase.GooglePurchaseState.Purchased)
		{
			Prime31.GoogleIAB.consumeProduct(purchase.productId);
			return false;
		}
		if (BuyingPurchase != null)
		{
			return false;
		}
		BuyingPurchase = new cs_buying_purchase_data();
		if (purchase.developerPayload != null)
		{
			BuyingPurchase.UJTradeID = purchase.developerPayload;
		}
		else
		{
			BuyingPurchase.UJTradeID = "UnknownID";
		}
		BuyingPurchase.purchaseID = purchase.productId;
		BuyingPurchase.UJAppData = string.Empty;
		BuyingPurchase.onMdpFinish = onMdpFinishMainProduct;
		if (GameConfig.DEBUG)
		{
			string[] obj = new string[7]
			{
				"重新驗證收據: ",
				BuyingPurchase.UJTradeID,
				" / ",
				purchase.orderId,
				" / ",
				purchase.originalJson,
				null
			};
			Prime31.GooglePurchase googlePurchase = purchase;
			obj[6] = " / " + googlePurchase.signature;
			UnityEngine.Debug.Log(string.Concat(obj));
		}
		cs_net_sender.getInstance.sendMdpFinish(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature);
		recordPurchase(BuyingPurchase.UJTradeID, purchase.orderId, purchase.originalJson, purchase.signature, purchase.productId);
		return true;
	}
}

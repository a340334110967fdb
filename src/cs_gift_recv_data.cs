using UnityEngine;

/// <summary>
/// 收到的禮物資料, 使用方式
/// 初始化 _sDataOnline.addRecvGiftData();
/// 顯示於 Bubble show 中, 取出 cs_gift_recv_data.instance.aryData() 之 logo 資訊來顯示, 利用 cs_gift_base_view 取出資料
/// 刪除資料 _sDataOnline.deleteRecvGiftData( giftID ), 
/// 清除資料 cs_gift_recv_data.Destroy()
/// </summary>
public class cs_gift_recv_data
{
	/// <summary>
	/// The reason, shop, proto and count properties below read and write this object directly, so
	/// getGiftData returns live state rather than a snapshot.
	/// </summary>
	private cs_gift_data _giftData = new cs_gift_data();  
    private double _nGiftID = 0;
	private uint _dwSenderAccID = 0;
	private long _addMoney = 0;
	private string _message = string.Empty;
	private string _name = string.Empty;
    private int _loginWebType = 0;
	private string _loginWebUID = string.Empty;

	/// <summary>
	/// Initializes a new instance of the <see cref="cs_gift_recv_data"/> class.
	/// </summary>
	public cs_gift_recv_data ()
	{
	}

	/// <summary>
	///  禮物資料
	/// </summary>
	public void giftData(cs_gift_data gift)
	{
		// Copies the fields into the existing holder; the passed object is not kept, so later
		// changes to it do not affect this one.
		reasonParam = gift.reasonParam;
		shopID = gift.shopID;
		proto = gift.proto;
		count = gift.count;
	}
	
	/// <summary>
	///  禮物資料
	/// </summary>
	public cs_gift_data getGiftData()
	{
		return _giftData;
	}


	/// <summary>
	/// 禮物系統中禮物資料行ID, (0 ~ aryGiftID.Size()-1)
	/// </summary>
    public double giftID	
	{
		get { return _nGiftID; }
		set { _nGiftID = value;}
	}

	/// <summary>
	/// 贈禮者 ID
	/// </summary>
	public uint senderAccID		
	{
		get { return _dwSenderAccID; }
		set { _dwSenderAccID = value;}
	}


	/// <summary>
	///  (來源)：((PROP_ITEM_CATEGORY_GIFT_PACKAGE<< 16) | reason)   
	/// </summary>
	public uint reasonParam	
	{
		// reason and param below are decoded from this packed value on every read, so setting it
		// updates both.
		get { return _giftData.reasonParam; }
		set { _giftData.reasonParam = value;}
	}

	/// <summary>
	/// SHOP_TABLE.shpID 商店物品ID
	/// </summary>
	public uint shopID	
	{
		get { return _giftData.shopID; }
		set { _giftData.shopID = value;}
	}

	/// <summary>
	/// Amount of the proto.(目標) item 物品編號 by item.xml
	/// </summary>
	public uint proto	
	{
		get { return _giftData.proto; }
		set { _giftData.proto = value;}
	}

	/// <summary>
	/// 物品的數量
	/// </summary>
	public uint count	
	{
		get { return _giftData.count; }
		set { _giftData.count = value;}
	}
		
	/// <summary>
	/// 贈送時的原因的參數
	/// </summary>
	public uint param
	{
		get { return _giftData.getParam(); }
	}

	/// <summary>
	/// 贈送時的原因
	/// </summary>
	public uint reason
	{
		get { return _giftData.getReason(); }
	}

	public long addMoney	
	{
		get { return _addMoney; }
		set { _addMoney = value;}
	}

	/// <summary>
	/// 顯示用的訊息
	/// </summary>
	public string message	
	{
		get { return _message; }
		set { _message = value;}
	}

	/// <summary>
	/// 禮物中顯示的名字
	/// </summary>
	public string name	
	{
		get { return _name; }
		set { _name = value;}
	}

	public int loginWebType	
	{
		get { return _loginWebType; }
		set { _loginWebType = value;}
	}

	public string loginWebUID	
	{
		get { return _loginWebUID; }
		set { _loginWebUID = value;}
	}

} //end class 

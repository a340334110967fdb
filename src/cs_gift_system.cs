/*
 * Keeps the client's received gifts, friend-request gifts and daily send/ask records, and turns
 * server gift packets into that state and into UI notifications. Server messages come in through
 * onSvrGiftResponse, which dispatches by command id to the handlers registered in
 * initNetGiftCallbackFunctions. Those handlers read packet fields in a fixed order, update the two
 * received-gift dictionaries or the per-login-web-type daily lists, and notify GiftSubject
 * observers or queue messages through the message manager. Outgoing sends go through
 * cs_net_sender_gift, to recipients taken from the friend roster, filtered by the daily lists and
 * capped by calMaxRecipients. initNetGiftCallbackFunctions must run only once, because
 * registration uses Dictionary.Add, which throws on a duplicate key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;

public class cs_gift_system
{
	/// <summary>
	/// Maps a server command id to its handler. It is filled by initNetGiftCallbackFunctions and
	/// read by onSvrGiftResponse.
	/// </summary>
	private Dictionary<int, ResponseFun> _gift_response_func = new Dictionary<int, ResponseFun>();
	
	/// <summary>
	/// True from init until the first query result has been processed, so the receive-button alert
	/// fires at most once per init.
	/// </summary>
	private bool _bFirstRecvGift;
	/// <summary>
	/// Regular received gifts keyed by giftID. The query handler adds them, and the removeGift
	/// paths and clearActiveGift remove them.
	/// </summary>
	private Dictionary<double, cs_gift_recv_data> _mapRecvGiftData;
	/// <summary>
	/// Gifts with reason 7 whose sender was not found in the social user data when the query result
	/// arrived.
	/// </summary>
	private Dictionary<double, cs_gift_recv_data> _mapRecvFriendRequestGiftData;
	/// <summary>
	/// Recipients chosen by createActiveGift. Its positions match the giftID values that
	/// createActiveGift assigns, which getUIDFromActiveList relies on.
	/// </summary>
	private List<cs_web_UID_info> _activeGiftUID;
	
	/// <summary>
	/// Set once a daily-send update arrives with all low-nibble flag bits set. Until both this and
	/// _bInitDailyAsk are true, getSendGiftFriendList returns null.
	/// </summary>
	private bool _bInitDailySend;
	private bool _bInitDailyAsk;
	
	/// <summary>
	/// Login web type mapped to the UIDs recorded by daily-send updates. isDailySendTimeout checks
	/// it and getDailySendNum counts it.
	/// </summary>
	private Dictionary<int, List<string>> _mapDailySend = new Dictionary<int, List<string>>();
	/// <summary>
	/// Same structure as _mapDailySend, filled by daily-ask updates and read by isDailyAskTimeout
	/// and getDailyAskNum.
	/// </summary>
	private Dictionary<int, List<string>> _mapDailyAsk = new Dictionary<int, List<string>>();
	
	/// <summary>
	/// Both received-gift dictionaries are created here, so init and clearGift can Clear them
	/// without null checks.
	/// </summary>
	public cs_gift_system()
	{
		_mapRecvGiftData = new Dictionary<double, cs_gift_recv_data>();
		_mapRecvFriendRequestGiftData = new Dictionary<double, cs_gift_recv_data>();
	}

	/// <summary>
	/// Returns the field's own dictionary object. Changes made through it skip the count refresh
	/// and observer notifications that addGift and removeGift send.
	/// </summary>
	public Dictionary<double, cs_gift_recv_data> getMapRecvGiftData
	{
		get {
			return _mapRecvGiftData;
		}
	}

	/// <summary>
	/// Returns the live friend-request dictionary. As with getMapRecvGiftData, edits made through
	/// it send no UI notifications.
	/// </summary>
	public Dictionary<double, cs_gift_recv_data> getMapRecvFriendRequestGiftData
	{
		get {
			return _mapRecvFriendRequestGiftData;
		}
	}

	/// <summary>
	/// Resets all per-session state. It clears the received maps but sends no clear notification to
	/// observers.
	/// </summary>
	public void init()
	{
		resetDailySend();
		resetDailyAsk();
		
		_bInitDailySend = false;
		_bInitDailyAsk = false;
		
		// Re-arms the one-time alert raised by the next query result.
		_bFirstRecvGift = true;
		_mapRecvGiftData.Clear();
		_mapRecvFriendRequestGiftData.Clear();
	}
	
	/// <summary>
	/// Unregistered types are logged, not thrown. The packet is then left unread.
	/// </summary>
	public void onSvrGiftResponse(int gift_prtType, FlashResponseBase prt)
	{
		if (GameConfig.DEBUG) {
			Debug.Log("onSvrGiftResponse-> type: " + gift_prtType);
		}

		if (_gift_response_func.ContainsKey(gift_prtType)) {
			_gift_response_func[gift_prtType](prt);
		} else {
			Debug.LogError(string.Format("onSvrGiftResponse 尚未註冊[{0}]", gift_prtType));
		}
	}
	/// <summary>
	/// Throws if recv_type is already registered, because Dictionary.Add rejects duplicate keys.
	/// </summary>
	public void setNetGiftCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
	{
		_gift_response_func.Add(recv_type, pCallbackFunc);
	}

	public void initNetGiftCallbackFunctions()
	{
		setNetGiftCallbackFunc(
			(int)gift_recv_msg.Svr2CltGift.GIFT_CMD_QUERY,
			new ResponseFun(onSvrPrt_QueryGiftResult));
		setNetGiftCallbackFunc(
			(int)gift_recv_msg.Svr2CltGift.GIFT_CMD_HANDLE,
			new ResponseFun(onSvrPrt_HandleGiftAck));
		setNetGiftCallbackFunc(
			(int)gift_recv_msg.Svr2CltGift.GIFT_CMD_ACCEPT,
			new ResponseFun(onSvrPrt_AcceptGiftInfo));
		setNetGiftCallbackFunc(
			(int)gift_recv_msg.Svr2CltGift.GIFT_CMD_SEND, 
			new ResponseFun(onSvrPrt_SendGiftAck));
		setNetGiftCallbackFunc(
			(int)gift_recv_msg.Svr2CltGift.GIFT_CMD_DAILY_SEND, 
			new ResponseFun(onSvrPrt_DailySendUpdate));
		setNetGiftCallbackFunc(
			(int)gift_recv_msg.Svr2CltGift.GIFT_CMD_DAILY_ASK, 
			new ResponseFun(onSvrPrt_DailyAskUpdate));
	}

	/// <summary>
	/// Packet layout is a byte flag, a ushort record count, then that many records in
	/// readPrtGiftRecvData layout. Every record is fully read before any filter runs, so skipped
	/// records never misalign the stream. Records are sorted into three lists, and each list is
	/// then added with its own rules.
	/// </summary>
	void onSvrPrt_QueryGiftResult(FlashResponseBase prt)
	{
		// A nonzero first byte marks a fresh result, so both maps and both UI lists are cleared
		// before adding.
		bool first = ((prt.readByte() == 0) ? false : true);
		int count = (int)prt.readUnsignedShort();
		
		if (first) {
			//is first
			clearGift();
		}
		
		cs_game_social game_social = cs_main.getInstance.getCsGs;
		
		//read gift data
		cs_game_social_user_data isSocialUser = null;
		cs_gift_recv_data gift = null;
		List<cs_gift_recv_data> FriendRequestgifts = new List<cs_gift_recv_data>();
		List<cs_gift_recv_data> acceptedGifts = new List<cs_gift_recv_data>();
		List<cs_gift_recv_data> gifts = new List<cs_gift_recv_data>();
		
		//分類
		for (int i = 0; i < count; ++i)
		{
			// A new instance is made for each record because addGift stores the reference in the
			// map.
			gift = new cs_gift_recv_data();
			
			//read gift data
			if (readPrtGiftRecvData(gift, prt))
			{
				// Records with proto 0 are dropped, and so are records whose proto has no item
				// data.
				if(gift.proto < 1)
					continue;
				
				cs_item_data_xml item = cs_xml_data.getInstance.getItemData((int)gift.proto);
				if (item==null)
					continue;
				
				// Reason is checked before item type. Reason 7 or 6 keeps an item of any type. Any
				// other reason keeps only items of type 300 that pass the proto filter; all others
				// are silently dropped.
				if (gift.reason == 7)
				{
					FriendRequestgifts.Add(gift);
				}
				else if(gift.reason == 6)
				{
					acceptedGifts.Add(gift);
				}
				else if (item.getType == 300)
				{
					// Example: proto 550 falls in 547..552 and is dropped, proto 575 falls in
					// 571..582 and is dropped, and proto 560 is kept. Protos 1 to 3 are also
					// dropped.
					if (gift.proto < 4 ||
					    (gift.proto > 546 && gift.proto < 553) ||
					    (gift.proto > 570 && gift.proto < 583))
						continue;
					
					gifts.Add(gift);
				}
			}
		}
		
		// Reason-6 gifts are added with no social-user check, and before the other groups, so
		// observers receive them first.
		for (int i = 0; i < acceptedGifts.Count; ++i) {
			gift = acceptedGifts[i];
			
			// A giftID already in the map from an earlier result without the first flag makes Add
			// throw.
			addGift(gift);
		}
		
		//社交類
		for (int i = 0; i < gifts.Count; ++i) {
			gift = gifts[i];
			
			// A regular gift is kept only if its sender is in the social user data; otherwise it
			// is logged and dropped.
			isSocialUser = game_social.getGameSocialUserDataByAccID(gift.senderAccID);
			if (isSocialUser != null) {
				addGift(gift);
			}
			else {
				Debug.LogError("read gift from svr failed.");
			}
		}
		
		//非社交類
		for (int i = 0; i < FriendRequestgifts.Count; ++i) {
			gift = FriendRequestgifts[i];
			
			isSocialUser = game_social.getGameSocialUserDataByAccID(gift.senderAccID);
			// This is the reverse of the regular-gift rule: a friend-request gift is kept only
			// when its sender is not a known social user.
			if (isSocialUser==null) {
				addFriendRequestGift(gift);
			}
			else {
				Debug.LogError("read gift from svr failed.");
			}
		}
		
		//update gift count
		if (_mapRecvGiftData.Count > 0 && _bFirstRecvGift) {
			GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_Alert, null);
		}
		
		// The labels are refreshed from the full map counts, not from the numbers added by this
		// packet.
		updateAvailableGiftNumber(_mapRecvGiftData.Count);
		updateFriendRequestGiftNumber(_mapRecvFriendRequestGiftData.Count);
		
		_bFirstRecvGift = false;
	}

	/// <summary>
	/// Packet layout is ushort result, ushort handle type, double giftID, then on success a record
	/// without the message string, and then a word when the record's reason is 7.
	/// </summary>
	void onSvrPrt_HandleGiftAck(FlashResponseBase prt)
	{
		int iResult = (int)prt.readUnsignedShort();
		int handle_type = (int)prt.readUnsignedShort();
		double dfGiftID = prt.readDouble();

		// On failure no record is read, so gift keeps its constructor defaults and only the id
		// from the header identifies the gift.
		cs_gift_recv_data gift = new cs_gift_recv_data();
		
		int iResponse = 0;
		
		//read gift data
		if (iResult == 1)
			readPrtGiftRecvDataWithoutPaddingString(gift, prt);

		// The response word is read before the existence check, so the packet is fully consumed
		// even when the ack is then ignored.
		if (gift.reason == 7) {
			//friends bonus
			iResponse = (int)prt.readC_WORD();
		}
		
		//找不到禮物
		if (_mapRecvGiftData.ContainsKey(dfGiftID)==false &&
		    _mapRecvFriendRequestGiftData.ContainsKey(dfGiftID)==false) {
			// Acks for an id found in neither map are ignored.
			return;
		}
		
		// Result 1 is success. Reason-7 gifts go to invite handling and all others to
		// DoHandleGiftAckOk. Any other result goes to the failure path with wReason 0.
		if (iResult == 1) {
			//success
			if (gift.reason == 7){
				DoHandleInvite(handle_type, gift, iResponse);
			}else{
				DoHandleGiftAckOk(handle_type, gift);
			}
			
		}
		else
		{
			//failed! 
			//func:send tips
			DoHandleGiftAckFailed(0, handle_type, iResult, dfGiftID, iResponse);
		}
	}

	/// <summary>
	/// Packet layout is double giftID, int proto, dword-long count and a byte flag. Ids found only
	/// in the friend-request map are ignored here.
	/// </summary>
	void onSvrPrt_AcceptGiftInfo(FlashResponseBase prt)
	{
		double dfGiftID = prt.readDouble();
		int proto = prt.readInt();
		double nCount = (double)prt.readC_DWORDLONG();
		bool good = ((prt.readByte() == 0) ? false : true);

		//gift exist?
		if (_mapRecvGiftData.ContainsKey(dfGiftID) == false) {
			return;
		}
		
		diaplayAcceptGiftInfo(dfGiftID, proto, nCount, good);
	}
	
	/// <summary>
	/// Reads the result and the sent gift's fields, then builds the message list passed to
	/// addMessage: a leading 1, a text id, and then a flag.
	/// </summary>
	void onSvrPrt_SendGiftAck(FlashResponseBase prt)
	{
		int iResult = (int)prt.readUnsignedShort();
		
		//獲取禮物相關屬性
		cs_gift_data sentGift = new cs_gift_data();
		sentGift.reasonParam = (uint)prt.readUnsignedShort();
		sentGift.shopID = (uint)prt.readUnsignedShort();
		sentGift.proto = (uint)prt.readUnsignedShort();
		sentGift.count = (uint)prt.readUnsignedShort();

		//Tips 內容
		ArrayList list = new ArrayList();
		// Every message list built in this file starts with this value.
		list.Add((int)1);
        if (iResult == 1)
        {
            // On success the text id depends on the gift's reason: 34 for reason 4, 7017 for
            // reason 7, and 24 for anything else.
            if (sentGift.getReason() == 4)
                list.Add((int)34);
            else if (sentGift.getReason() == 7)
            {
                //好友邀請
                list.Add((int)7017);
            }
            else
            {
                list.Add((int)24);
            }
        }
        else
        {
            switch (iResult)
            {
                // These two results end the handler with no message shown.
                case GIFT_RESPONSE.GIFT_RESPONSE_TARGET_BLACK_LIST://感謝您的贈送，但您的好友還在檢查該禮物或無法接收此禮物。
                    return;
                case GIFT_RESPONSE.GIFT_RESPONSE_NO_SPACE_OVERFLOW://（物品欄位不足?、你未有足夠空間儲存這個禮物或指定道具，很感謝您的心意。
                    return;
					
				case GIFT_RESPONSE.GIFT_RESPONSE_MISSING_ITEM://找不到或沒有此禮物道具
				list.Add((int)62);
				break;
                case GIFT_RESPONSE.GIFT_RESPONSE_VOIP_DAILY_SEND_FAIL:
                    //vip次數到了
				list.Add((int)1417);
                    break;
                case GIFT_RESPONSE.GIFT_RESPONSE_DAILY_ASK_DAILY_LIMIT:
                    list.Add((int)7026);
                    break;
                case GIFT_RESPONSE.GIFT_RESPONSE_UNDER_VIP_LEVEL:
                    list.Add((int)7027);
                    break;
                // Unknown results get text 25 with a true flag and the raw result as an argument,
                // and are queued here rather than at the shared ending.
                default:
                //系統發生錯誤,請重新嘗試
                list.Add((int)25);
                list.Add(true);
                list.Add(new object[] { iResult });
                cs_main.getInstance.getCsMM.addMessage(1, list, MsgUniqueType.NORMAL);
                    return;
            }
        }
		
        //一般類型
		list.Add(false);
		
		// The success path and the three listed failure cases arrive here with a false flag
		// appended.
		cs_main.getInstance.getCsMM.addMessage(1, list, MsgUniqueType.NORMAL);
	}

	/// <summary>
	/// The flag byte's high nibble, when all set, clears the daily-send map before this packet's
	/// entries are added; the low nibble, when all set, marks setup complete. Example: 0xFF does
	/// both, 0xF0 starts a fresh list, and 0x0F appends and marks complete. Each entry's header of
	/// type and length is read before any string, so two loops are needed.
	/// </summary>
	void onSvrPrt_DailySendUpdate(FlashResponseBase prt)
	{
		int bit = (int)prt.readByte();
		if ((bit & 0xF0) == 0xF0) {
			//初始化
			resetDailySend();
		}
		
		if ((bit & 0x0F) == 0x0F) {
			//初始化完成
			_bInitDailySend = true;
		}
		
		//read data
		int dataCount = (int)prt.readUnsignedShort();

		//找出有哪些人。
		cs_web_UID_info[] webUIDInfo = new cs_web_UID_info[dataCount];
		for (int i = 0; i < dataCount; ++i)
		{
			webUIDInfo[i] = new cs_web_UID_info();
			webUIDInfo[i].login_web_type = (int)prt.readUnsignedShort();
			webUIDInfo[i].strLenForRead_LoginWebUID = (int)prt.readUnsignedShort();
		}

		for (int i = 0; i < dataCount; ++i)
		{
			// Strings are read in the same order as the headers, each with the length given in its
			// header.
			webUIDInfo[i].login_web_UID = prt.readUTFBytes(webUIDInfo[i].strLenForRead_LoginWebUID);
			
			addDailySend(webUIDInfo[i]);
		}
		
		if (GameConfig.DEBUG) {
			Debug.Log("Send 已送數量 " + getDailySendNum());
		}
	}

	/// <summary>
	/// Same flag and layout rules as onSvrPrt_DailySendUpdate, applied to _mapDailyAsk and
	/// _bInitDailyAsk.
	/// </summary>
	void onSvrPrt_DailyAskUpdate(FlashResponseBase prt)
	{
		int bit = (int)prt.readByte();
		if ((bit & 0xF0) == 0xF0) {
			//初始化
			resetDailyAsk();
		}
		
		if ((bit & 0x0F) == 0x0F) {
			//初始化完成
			_bInitDailyAsk = true;
		}
		
		//read data
		int dataCount = (int)prt.readUnsignedShort();

		//找出有哪些人。
		cs_web_UID_info[] webUIDInfo = new cs_web_UID_info[dataCount];
		for (int i = 0; i < dataCount; ++i)
		{
			webUIDInfo[i] = new cs_web_UID_info();
			webUIDInfo[i].login_web_type = (int)prt.readUnsignedShort();
			webUIDInfo[i].strLenForRead_LoginWebUID = (int)prt.readUnsignedShort();
		}

		for (int i = 0; i < dataCount; ++i)
		{
			webUIDInfo[i].login_web_UID = prt.readUTFBytes(webUIDInfo[i].strLenForRead_LoginWebUID);

			addDailyAsk(webUIDInfo[i]);
		}
		
		if (GameConfig.DEBUG) {
			Debug.Log("Ask 已送數量 " + getDailyAskNum());
		}
	}
	
	/// <summary>
	/// Field order must match the server record exactly. The name, web type and web UID fields are
	/// present only when INDEPENDENT_FRIENDS is set, and a length-prefixed message always ends the
	/// record. It returns false only for null data, and then reads nothing.
	/// </summary>
	bool readPrtGiftRecvData(cs_gift_recv_data data, FlashResponseBase prt)
	{
		//validate
		if (data == null)
			return false;
		
		data.giftID = prt.readDouble();
		data.senderAccID = prt.readUint();
		data.reasonParam = (uint)prt.readUnsignedShort();
		data.shopID = (uint)prt.readUnsignedShort();
		data.proto = (uint)prt.readUnsignedShort();
		data.count = (uint)prt.readUnsignedShort();
		data.addMoney = prt.readC_DWORDLONG();
		if(GameConfig.INDEPENDENT_FRIENDS){
			// Fixed-width fields one byte longer than the key length are read, so the stream
			// advances by the full width whatever the name's length.
			data.name = prt.readUTFBytesCheckZero(key_len_def.KEY_LEN_NAME+1);
			data.loginWebType = prt.readC_WORD();
			data.loginWebUID = prt.readUTFBytesCheckZero(key_len_def.KEY_LEN_LOGIN_WEB_UID+1);
		}
		data.message = prt.readUTF();
		
		return true;
	}

	/// <summary>
	/// Same layout as readPrtGiftRecvData, except the fixed-width fields are always read and there
	/// is no message string. The handle ack uses this layout.
	/// </summary>
	bool readPrtGiftRecvDataWithoutPaddingString(cs_gift_recv_data data, FlashResponseBase prt)
	{
		//validate
		if (data == null)
			return false;
		
		data.giftID = prt.readDouble();
		data.senderAccID = prt.readUint();
		data.reasonParam = (uint)prt.readUnsignedShort();
		data.shopID = (uint)prt.readUnsignedShort();
		data.proto = (uint)prt.readUnsignedShort();
		data.count = (uint)prt.readUnsignedShort();
		data.addMoney = prt.readC_DWORDLONG();
		data.name = prt.readUTFBytesCheckZero(key_len_def.KEY_LEN_NAME+1);
		data.loginWebType = prt.readC_WORD();
		data.loginWebUID = prt.readUTFBytesCheckZero(key_len_def.KEY_LEN_LOGIN_WEB_UID+1);
		return true;
	}

	//add Daily send
	public void addDailySend(cs_web_UID_info webUIDInfo)
	{
		// Duplicates are not checked, so a UID recorded twice is counted twice by getDailySendNum.
		if (webUIDInfo == null)
			return;
		
		int nLoginWebType = webUIDInfo.login_web_type;
		if (_mapDailySend.ContainsKey(nLoginWebType) == false) {
			List<string> vecData = new List<string>();
			vecData.Add(webUIDInfo.login_web_UID);
			_mapDailySend.Add(nLoginWebType, vecData);
		} else {
			_mapDailySend[nLoginWebType].Add(webUIDInfo.login_web_UID);
		}
	}
	
	//add Daily ask
	public void addDailyAsk(cs_web_UID_info webUIDInfo)
	{
		// Same rules as addDailySend, applied to the ask map.
		if (webUIDInfo == null)
			return;
		
		int nLoginWebType = webUIDInfo.login_web_type;
		if (_mapDailyAsk.ContainsKey(nLoginWebType) == false) {
			List<string> vecData = new List<string>();
			vecData.Add(webUIDInfo.login_web_UID);
			_mapDailyAsk.Add(nLoginWebType, vecData);
		} else {
			_mapDailyAsk[nLoginWebType].Add(webUIDInfo.login_web_UID);
		}
	}

	#region 禮物操作處理
	/// <summary>
	/// Sends a successful non-invite ack to the handler for its handle type. Unknown types only
	/// remove the gift.
	/// </summary>
	protected void DoHandleGiftAckOk(int wHandleType, cs_gift_recv_data giftData)
	{
		if (giftData == null)
			return;
		
		switch (wHandleType)
		{
		case GiftHandleType.giftAccept:
			//handle by d action
			DoAcceptGiftSuccess(giftData);
			break;
			
		case GiftHandleType.giftReject:
			DoRejectGiftSuccess(giftData);
			break;
			
		case GiftHandleType.giftSendBack:
			DoSendBackGiftSuccess(giftData);
			break;
			
		default:
			//do nothing, just remove it.
			removeGiftAndDestory(giftData.giftID);
			break;
		}
	}
	
	/// <summary>
	/// For an accept, runs the normal accept path and then shows one text chosen by the response
	/// code: 1, 3, 4 or 5 each have a text, while 0 and any other code show nothing.
	/// </summary>
	protected void DoHandleInvite(int wHandleType, cs_gift_recv_data giftData, int wResponse)
	{
		if (giftData == null)
			return;
		
		switch (wHandleType)
		{
		case GiftHandleType.giftAccept:
			DoAcceptGiftSuccess(giftData);
			ArrayList msg_arr = new ArrayList();
			
			switch (wResponse) {
			case 0:
				break;
			case 1:
				//I have account
				msg_arr.Add((int)1);
				msg_arr.Add((int)7023);
				msg_arr.Add((bool)false);
				cs_main.getInstance.getCsMM.addMessage(1, msg_arr, MsgUniqueType.NORMAL);
				break;
			case 3:
				//Same acount
				msg_arr.Add((int)1);
				msg_arr.Add((int)7024);
				msg_arr.Add((bool)false);
				cs_main.getInstance.getCsMM.addMessage(1, msg_arr, MsgUniqueType.NORMAL);
				break;
			case 4:
				//Same ip
				msg_arr.Add((int)1);
				msg_arr.Add((int)7025);
				msg_arr.Add((bool)false);
				cs_main.getInstance.getCsMM.addMessage(1, msg_arr, MsgUniqueType.NORMAL);
				break;
			case 5:
				//記錄失敗
				msg_arr.Add((int)1);
				msg_arr.Add((int)7027);
				msg_arr.Add((bool)false);
				cs_main.getInstance.getCsMM.addMessage(1, msg_arr, MsgUniqueType.NORMAL);
				break;
			}
			
			break;
			
		case GiftHandleType.giftReject:
			break;
			
		default:
			break;
		}
		
		// Runs for every handle type. Removal is guarded by ContainsKey, so it is harmless when
		// the accept path already removed the gift, and it still refreshes the count label.
		removeFriendRequestGift(giftData.giftID);
	}
	
	//accept送分支
	protected void DoAcceptGiftSuccess(cs_gift_recv_data giftData)
	{
		// Each reason decides which map loses the gift and which removal notification is sent:
		// RecvBtn_removeItem for the ReadyDestory form and RecvBtn_removeItemInstently for the
		// Destory form.
		switch ((int)giftData.reason)
		{
		case GiftReason.reqDailySend:	//送別人（回贈)
			//代表已回贈
			cs_game_social gameSocial = cs_main.getInstance.getCsGs;
			if (gameSocial != null) {
				cs_game_social_user_data user_data = gameSocial.getGameSocialUserDataByAccID(giftData.senderAccID);
				// The send-back command goes out only when the sender's UID, or for SN its account
				// id, is not yet in the daily-send list.
				if (user_data != null &&
				    isDailySendTimeout(user_data.getLoginWebType(), user_data.getUid(), user_data.getAccID())) {
					//回贈
					cs_net_sender_gift.getInstance.sendCmdGiftHandle(giftData.giftID, GiftHandleType.giftSendBack, (int)giftData.reason);
				}
			}
			
			//remove
			removeGiftAndReadyDestory(giftData.giftID);
			break;
			
		case 2:	//被其他人索取，再送人結果
			removeGiftAndDestory(giftData.giftID);
			break;
			
		// The gift stays in the map and the UI here; removal is left to the dialog confirmation.
		case 3:		//免費領取
			//删除属性改为在对话框点击确认后删除
			break;
			
		case GiftReason.reqDailyAsk:		//索取
			removeGiftAndDestory(giftData.giftID);
			break;
			
		case GiftReason.reqInvite:		//邀請社交好友
			removeFriendRequestGiftAndDestory(giftData.giftID);
			break;
			
		default:
			removeGiftAndDestory(giftData.giftID);
			break;
		}
	}
	
	//reject处理
	protected void DoRejectGiftSuccess(cs_gift_recv_data giftData)
	{
		removeGiftAndDestory(giftData.giftID);
	}
	
	//送回處理
	protected void DoSendBackGiftSuccess(cs_gift_recv_data giftData)
	{
		removeGiftAndDestory(giftData.giftID);
	}
	
	/// <summary>
	/// Only an accept with ack 2 or 15, a send-back with ack 11, or an unknown handle type changes
	/// anything. A reject, or any other ack code, is ignored. onSvrPrt_HandleGiftAck always passes
	/// wReason 0.
	/// </summary>
	public void DoHandleGiftAckFailed(int wReason, int wHandleType, int wAck, double dfGiftID, int wResponse)
	{
		//MSG NO
		string language_no = string.Empty;
		
		switch (wHandleType)
		{
		case GiftHandleType.giftAccept:
			
			// Ack 2 on an invite held in the friend-request map notifies acceptResult and removes
			// the gift at once. On any other gift it notifies setLastRow and sends the
			// ReadyDestory removal.
			if (wAck == 2) {
				//禮物達到上限
				language_no = cs_xml_data.getInstance.getStr(1415);
				
				//(徵求好友有獨立顯示)
				if (_mapRecvFriendRequestGiftData.ContainsKey(dfGiftID) &&
				    _mapRecvFriendRequestGiftData[dfGiftID].reason == GiftReason.reqInvite) {
					//不處理，只show log
					ArrayList ar = new ArrayList();
					ar.Add(dfGiftID);
					ar.Add(language_no);
					GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_acceptResult, ar);
					
					//remove
					removeFriendRequestGiftAndDestory(dfGiftID);
				}
				else {
					//不處理，只show log
					ArrayList ar = new ArrayList();
					ar.Add(dfGiftID);
					ar.Add(language_no);
					GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_setLastRow, ar);
					
					//remove
					removeGiftAndReadyDestory(dfGiftID);
				}
			}
			else if (wAck == 15) {
				//禮物索取達到上限
				ArrayList ar = new ArrayList();
				ar.Add((int)1);
				ar.Add((int)9541);
				ar.Add((bool)false);
				cs_main.getInstance.getCsMM.addMessage(1, ar, MsgUniqueType.NORMAL);
			}
			
			break;
			
		case GiftHandleType.giftReject:
			break;
			
		case GiftHandleType.giftSendBack:
			// Ack 11 shows text 1414 on the gift's row and sends the ReadyDestory removal.
			if (wAck == 11) {
				//not found stale card
				language_no = cs_xml_data.getInstance.getStr(1414);
				
				ArrayList ar = new ArrayList();
				ar.Add(dfGiftID);
				ar.Add(language_no);
				GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_setLastRow, ar);
				
				//remove
				removeGiftAndReadyDestory(dfGiftID);
			}
			else if (wReason == GiftReason.reqDailySend || wReason == GiftReason.reqDailyAsk) {
				//回贈 dailySend or dailyAsk 功能未開啟
				//do noting
			}
			break;
			
		// Unknown handle types only remove the gift, at once, from the regular map.
		default:
			removeGiftAndDestory(dfGiftID);
			break;
		}
	}
	#endregion
	
	/// <summary>
	/// Shows the accept text on the gift's row through the setLastRow notification, which carries
	/// the gift id and the text.
	/// </summary>
	public void diaplayAcceptGiftInfo(double nGiftID, int nItemProto, double nItemCount, bool bGood)
	{
		//get msg
		string msg = makeAcceptGiftText(nItemProto, nItemCount, bGood);
		
		//display by gift subject
		ArrayList ar = new ArrayList();
		ar.Add(nGiftID);
		ar.Add(msg);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_setLastRow, ar);
	}
	
	//設置接受訊息
	string makeAcceptGiftText(int nItemProto, double nItemCount, bool bGood)
	{
		//item name
		string item_name = cs_xml_data.getInstance.getGiftNameString(nItemProto, nItemCount);
		
		//提示文字
		string text = string.Empty;
		
		// Both branches build the same VIP-scaled string and differ only in the template text id
		// (1416 when bGood, 1413 otherwise). Example: GiftScale 20 gives weight (20+100)/100 =
		// 1.2, and a count of 50 gives "name X 1.2 = 60 (VIP)".
		string gift_prop = string.Empty;
		double vip_weight = 0;
		double value = 0;
		
		if (bGood) {
			gift_prop = item_name;
			cs_vip_factor_data_xml vip_data = cs_xml_data.getInstance.getVipData((int)cs_player_self_data.getInstance.vip_level);
			vip_weight = ((double)vip_data.GiftScale + 100) / 100.0d;
			value = nItemCount * vip_weight;
			gift_prop += " X " + vip_weight + " = " + value + " (VIP)";
			text = cs_xml_data.getInstance.getStr(1416);
		}
		else {
			gift_prop = item_name;
			cs_vip_factor_data_xml vip_data = cs_xml_data.getInstance.getVipData((int)cs_player_self_data.getInstance.vip_level);
			vip_weight = ((double)vip_data.GiftScale + 100) / 100.0d;
			value = nItemCount * vip_weight;
			gift_prop += " X " + vip_weight + " = " + value + " (VIP)";
			text = cs_xml_data.getInstance.getStr(1413);

			
		}
		
		cs_item_data_xml itemData = cs_xml_data.getInstance.getItemData((int)nItemProto);
		// For items of type 301 the template becomes 5284 and the placeholder is just the raw
		// count, with no VIP scaling.
		if( itemData != null && itemData.getType == 301)  
		{
			text =cs_xml_data.getInstance.getStr(5284);
			
			gift_prop = nItemCount.ToString();
		}
		
		//置換
		text = text.Replace("%gift", gift_prop);
		
		return text;
	}

	/// <summary>
	/// True means this recipient may still be sent to today. If no entry exists for the web type it
	/// returns true. For SN logins the lookup key is the account id as text, so accID 1234 is
	/// searched as "1234".
	/// </summary>
	public bool isDailySendTimeout(int wLoginWebType, string sLoginWebUID, uint dwAccID = 0)
	{
		// no data, receive gift
		if (_mapDailySend.ContainsKey(wLoginWebType) == false) {
			return true;
		}
		
		// SN unique id acc
		if (wLoginWebType == cs_web_define.LOGIN_WEB_SN) {
			sLoginWebUID = dwAccID.ToString();
		}
		
		if (_mapDailySend[wLoginWebType].Contains(sLoginWebUID)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same rules as isDailySendTimeout, applied to the daily-ask list.
	/// </summary>
	public bool isDailyAskTimeout(int wLoginWebType, string sLoginWebUID, uint dwAccID = 0)
	{
		// no data, receive gift
		if (_mapDailyAsk.ContainsKey(wLoginWebType) == false) {
			return true;
		}
		
		// SN unique id acc
		if (wLoginWebType == cs_web_define.LOGIN_WEB_SN) {
			sLoginWebUID = dwAccID.ToString();
		}
		
		if (_mapDailyAsk[wLoginWebType].Contains(sLoginWebUID)) {
			return false;
		}
		return true;
	}
	
	//獲得可送出的禮物對象清單
	public List<cs_web_UID_info> getSendGiftFriendList(cs_gift_data gift, int type, int random = -1)
	{
		// Returns null until both daily lists are set up, or when no recipients are allowed. It
		// collects roster friends allowed by the gift's reason; type 1 also adds non-app Facebook
		// UIDs with acc_id 0. With random -1, or at least as many entries as random, the whole
		// list is returned.
		if (_bInitDailySend == false || _bInitDailyAsk == false) {
			return null;
		}
		
		cs_game_social gameSocial = cs_main.getInstance.getCsGs;
		int maxRecipients = calMaxRecipients(gift);
		if (maxRecipients <= 0) {
			return null;
		}
		
		List<cs_web_UID_info> collect = new List<cs_web_UID_info>();

		List<uint> vecRoster = gameSocial.getFriendRoster();
		int count = vecRoster.Count;
		
		uint accID;
		cs_game_social_user_data user_data = null;
		cs_web_UID_info webUIDInfo = null;
		
		for (int i = 0; i < count; i++)
		{
			accID = vecRoster[i];
			
			user_data = gameSocial.getGameSocialUserDataByAccID(accID);
			// Roster ids missing from the social user data are logged and skipped.
			if (user_data == null) {
				Debug.LogError("getSendGiftFriendList exception.");
			}
			else {
				if (isDailyGiftTimeout((int)gift.getReason(), user_data.getLoginWebType(), user_data.getUid(), user_data.getAccID())) {
					//可送好友
					webUIDInfo = new cs_web_UID_info();
					webUIDInfo.acc_id = accID;
					webUIDInfo.login_web_type = user_data.getLoginWebType();
					webUIDInfo.login_web_UID = user_data.getUid();
					collect.Add(webUIDInfo);
				}
			}
		}
		
		switch (type)
		{
		case 0:
			//只找cross app: 不全
			break;
			
		case 1:
			List<string> vecNonAppUidList = gameSocial.getNonAppFriendUidList();
			int nonAppCount = vecNonAppUidList.Count;
			
			string non_app_uid;
			for (int i = 0; i < nonAppCount; ++i) {
				non_app_uid = vecNonAppUidList[i];
				if (isDailyGiftTimeout((int)gift.getReason(), cs_web_define.LOGIN_WEB_FACEBOOK, non_app_uid, 0)) {
					//可送好友
					webUIDInfo = new cs_web_UID_info();
					webUIDInfo.acc_id = 0;
					webUIDInfo.login_web_type = cs_web_define.LOGIN_WEB_FACEBOOK;
					webUIDInfo.login_web_UID = non_app_uid;
					collect.Add(webUIDInfo);
				}
			}
			break;
		}
		
		if (random == -1 || collect.Count <= random) {
			return collect;
		}
		
		//do random
		List<cs_web_UID_info> response = new List<cs_web_UID_info>();
		
		int ran;
		// Draws without replacement. Example: 8 candidates and random 5 give 5 distinct entries,
		// each removed from collect after it is picked.
		for (int i = 0; i < random; i++) {
			// The int overload of Random.Range excludes its upper bound, so ran is always a valid
			// index.
			ran = UnityEngine.Random.Range(0, collect.Count);
			response.Add(collect[ran]);
			collect.RemoveAt(ran);
			
			if (collect.Count <= 0) {
				break;
			}
		}
		
		return response;
	}

	//確認是否可送
	public bool isDailyGiftTimeout(int reason, int wLoginWebType, string sLoginWebUID, uint dwAccID = 0)
	{
		// Reasons other than daily send and daily ask are never limited by the daily lists.
		switch (reason) {
		case GiftReason.reqDailySend:
			return isDailySendTimeout(wLoginWebType, sLoginWebUID, dwAccID);
			
		case GiftReason.reqDailyAsk:
			return isDailyAskTimeout(wLoginWebType, sLoginWebUID, dwAccID);
			
		default:
			return true;
		}
	}

	//獲得禮物允許送出的最大接收對象
	int calMaxRecipients(cs_gift_data gift)
	{
		// The limit is the smaller of the system maximum and 100 minus the day's recorded count.
		// Example: 97 sent and a system maximum of 50 give min(50, 3) = 3, while 105 sent gives
		// -5, which is clamped to 0.
		if (gift == null)
			return 0;
		
		int sendingReason = (int)gift.getReason();
		int systemMaxRecipients = cs_gift_def.getGiftRequestMaxRecipients(sendingReason);
		int nLeftNumber = 0;
		int nResponseLeftNumber = 0;
		
		switch (sendingReason)
		{
		case GiftReason.reqDailySend:
			nLeftNumber = 100 - getDailySendNum();
			nResponseLeftNumber = Math.Min(systemMaxRecipients, nLeftNumber);
			break;
			
		case GiftReason.reqDailyAsk:
			nLeftNumber = 100 - getDailyAskNum();
			nResponseLeftNumber = Math.Min(systemMaxRecipients, nLeftNumber);
			break;
			
		default:
			//自己的daily limit關掉了，所以可以無限送。
			nResponseLeftNumber = systemMaxRecipients;
			break;
		}

		//清除不合法值
		if (nResponseLeftNumber < 0) {
			nResponseLeftNumber = 0;
		}
		
		return nResponseLeftNumber;
	}

	//產生主動索取功能的可索取對象清單
	public List<cs_gift_recv_data> createActiveGift(int recv_count)
	{
		// Throws away the previous selection, so indexes from an earlier call no longer apply.
		if (_activeGiftUID != null) {
			_activeGiftUID.Clear();
			_activeGiftUID = null;
		}
		
		cs_gift_data maxSelectableGift = getMaxSelectableGift();
		// A null gift makes calMaxRecipients return 0, so this becomes null and an empty list is
		// returned.
		_activeGiftUID = getSendGiftFriendList(maxSelectableGift, 1, 5);
		
		//先送出放在這保留，直到返回後清除
		List<cs_gift_recv_data> gift_List = new List<cs_gift_recv_data>();
		if (_activeGiftUID == null) {
			return gift_List;
		}
		int cycleCount = _activeGiftUID.Count;
		// Integer division caps the count. Example: recv_count 10 allows 2 entries and recv_count
		// 3 allows none.
		if(cycleCount > recv_count/4)
			cycleCount = recv_count/4;
		
		cs_gift_recv_data gift;
		for (int i = 0; i < cycleCount; ++i) {
			gift = new cs_gift_recv_data();
			gift.giftData(maxSelectableGift);
			gift.senderAccID = _activeGiftUID[i].acc_id;
			// giftID is the loop index, so ids run 0, 1, 2 and line up with _activeGiftUID for
			// getUIDFromActiveList.
			gift.giftID = i;
			gift_List.Add(gift);
		}
		
		return gift_List;
	}

	//依據主線最高限制等級，取得該禮物贈與
	public cs_gift_data getMaxSelectableGift()
	{
		//看現在可以選擇的道具是誰。
		uint level = cs_player_self_data.getInstance.full_show_info.main_level;
		// Scans page 0 of shop page container 2. It starts from item 0 and moves to any item whose
		// unlock level is below the player's level and above the current pick's. Example: level 10
		// with unlock levels 1, 5, 10, 3 picks 5, because 10 is not below 10.
		cs_shop_item_container sic = cs_main.getInstance.getSIC;
		cs_shop_page_container spc = sic.getShopPageContainer(2);

		cs_item_data_xml pItemData = spc.getItemData(0, 0);
		cs_shop_item_info pShopInfo = spc.getShopItemInfo(0, 0);

		//item page item count
		int itemNum = spc.getPageItemNum(0);

		// Returns null if the first item or its shop info is missing. The gift built at the end
		// always has reasonParam 5 and count 1.
		if (pItemData == null || pShopInfo == null) {
			return null;
		}
		
		//普通商城第零頁
		for (int i = 0; i < itemNum; ++i)
		{
			cs_item_data_xml tempItemData = spc.getItemData(0, i);
			cs_shop_item_info tmpShopInfo = spc.getShopItemInfo(0, i);
			
			if (tempItemData == null || tmpShopInfo == null) {
				continue;
			}
			
			if((long)level > tempItemData.getUnlockLevel &&
			   tempItemData.getUnlockLevel > pItemData.getUnlockLevel)
			{
				pItemData = tempItemData;
				pShopInfo = tmpShopInfo;
			}
		}
		
		return new cs_gift_data()
		{
			reasonParam = 5,
			shopID = (uint)pShopInfo.getID,
			proto = (uint)pShopInfo.getItemProto,
			count = 1
		};
	}

	//由[主動索取清單]中，找出特定人
	public cs_web_UID_info getUIDFromActiveList(int nIndex)
	{
		// nIndex is expected to be a giftID from createActiveGift; an index past the end gives
		// null.
		if (nIndex >= _activeGiftUID.Count) {
			return null;
		}
		return _activeGiftUID[nIndex];
	}
	
	public int getDailySendNum()
	{
		int count = 0;
		// Only web types from 0 to LOGIN_WEB_COUNT-1 are summed, so entries stored under other
		// keys are not counted.
		for (int i = 0; i < cs_web_define.LOGIN_WEB_COUNT; ++i) {
			if (_mapDailySend.ContainsKey(i)) {
				count += _mapDailySend[i].Count;
			}
		}

		return count;
	}

	public int getDailyAskNum()
	{
		int count = 0;
		// Counts the ask map over the same key range as getDailySendNum.
		for (int i = 0; i < cs_web_define.LOGIN_WEB_COUNT; ++i) {
			if (_mapDailyAsk.ContainsKey(i)) {
				count += _mapDailyAsk[i].Count;
			}
		}

		return count;
	}

	public void sendGift(cs_gift_data gift, List<cs_web_UID_info> vRecipients)
	{
		int maxRecipients = calMaxRecipients(gift);
		// If there are more recipients than calMaxRecipients allows, text 62 is shown and nothing
		// is sent, not even to part of the list.
		if (maxRecipients < vRecipients.Count) {
			ArrayList msg_arr = new ArrayList();
			msg_arr.Add((int)1);
			msg_arr.Add((int)62);
			msg_arr.Add((bool)false);
			
			cs_main.getInstance.getCsMM.addMessage(1, msg_arr, MsgUniqueType.NORMAL);
			return;
		}
		
		//do send gift
		cs_net_sender_gift.getInstance.sendCmdGiftSend(gift, vRecipients);
		
		//Sn inform
		sendSnRequestOfSendGift(gift, vRecipients);
	}

	/// <summary>
	/// Sends to one recipient with no recipient cap and no social-network request.
	/// </summary>
	public void sendActiveGift(cs_gift_data gift, cs_web_UID_info web_UID_info)
	{
		List<cs_web_UID_info> vRecipients = new List<cs_web_UID_info>();
		vRecipients.Add(web_UID_info);
		
		//order send
		cs_net_sender_gift.getInstance.sendCmdGiftSend(gift, vRecipients);
	}

	/// <summary>
	/// Sends a request only when the player is logged in with Facebook, and only to Facebook
	/// recipients. If there are none, nothing is sent.
	/// </summary>
	public void sendSnRequestOfSendGift(cs_gift_data gift, List<cs_web_UID_info> vRecipients)
	{
		if (vRecipients == null)
			return;
		
		cs_game_social gameSocial = cs_main.getInstance.getCsGs;
		if (gameSocial == null)
			return;
		
		//fb login
		if (gameSocial.isFacebookLogin() == false)
			return;
		
		//給予訊息
		string message = cs_gift_def.getGiftRequestMessage((int)gift.getReason(), (int)gift.proto, (int)gift.getParam());
		int vRecipientsCount = vRecipients.Count;
		List<string> uidList = new List<string>();
		for (int i = 0; i < vRecipientsCount; ++i) {
			if (vRecipients[i].login_web_type == cs_web_define.LOGIN_WEB_FACEBOOK) {
				uidList.Add(vRecipients[i].login_web_UID);
			}
		}

		if (uidList.Count <= 0)
			return;
		
		cs_main.getInstance.getCsGs.sendSNInvite(uidList, message);
	}

	/// <summary>
	/// Replaces the map with a new empty dictionary. It is called by init and by daily-send updates
	/// whose high nibble is all set.
	/// </summary>
	public void resetDailySend()
	{
		_mapDailySend.Clear();
		_mapDailySend = null;
		_mapDailySend = new Dictionary<int, List<string>>();
	}

	/// <summary>
	/// Same as resetDailySend, for the ask map.
	/// </summary>
	public void resetDailyAsk()
	{
		_mapDailyAsk.Clear();
		_mapDailyAsk = null;
		_mapDailyAsk = new Dictionary<int, List<string>>();
	}


	/// <summary>
	/// Example: 0 gives "0", 7 gives "7", and 11 gives "10+". Negative counts also show "0".
	/// </summary>
	void updateAvailableGiftNumber(int num)
	{
		string sText = "0";
		if (num > 10) {
			sText = "10+";
		} else if (num > 0) {
			sText = string.Empty + num;
		}

		ArrayList ar = new ArrayList();
		ar.Add(sText);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_setGiftNum, ar);
	}

	/// <summary>
	/// Caps at "99+" instead of "10+", and sends the same list to SNSInfoSubject as well as to
	/// GiftSubject.
	/// </summary>
	void updateFriendRequestGiftNumber(int num)
	{
		string sText = "0";
		if (num > 99) {
			sText = "99+";
		} else if (num > 0) {
			sText = string.Empty + num;
		}

		ArrayList ar = new ArrayList();
		ar.Add(sText);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_setFriendRequestGiftNum, ar);

		SNSInfoSubject.Instance.SubjectNotify(SNSInfoObs.InfoCount, ar);
	}


	/// <summary>
	/// Throws if giftID is already present. The new item is passed to observers only after the map
	/// holds it.
	/// </summary>
	void addGift(cs_gift_recv_data gift)
	{
		_mapRecvGiftData.Add(gift.giftID, gift);

		ArrayList ar = new ArrayList();
		ar.Add(gift);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_addItem, ar);
	}

	void addFriendRequestGift(cs_gift_recv_data gift)
	{
		_mapRecvFriendRequestGiftData.Add(gift.giftID, gift);
		
		ArrayList ar = new ArrayList();
		ar.Add(gift);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_addFriendRequestItem, ar);

	}

	/// <summary>
	/// A missing id is not an error, and the count label is refreshed in every case.
	/// </summary>
	void removeGift(double dfGiftID)
	{
		if (_mapRecvGiftData.ContainsKey(dfGiftID)) {
			_mapRecvGiftData.Remove(dfGiftID);
		}

		updateAvailableGiftNumber(_mapRecvGiftData.Count);
	}

	void removeFriendRequestGift(double dfGiftID)
	{
		if (_mapRecvFriendRequestGiftData.ContainsKey(dfGiftID)) {
			_mapRecvFriendRequestGiftData.Remove(dfGiftID);
		}

		updateFriendRequestGiftNumber(_mapRecvFriendRequestGiftData.Count);
	}
	
	/// <summary>
	/// Tells observers to remove the row at once, unlike removeGiftAndReadyDestory, which sends
	/// RecvBtn_removeItem.
	/// </summary>
	public void removeGiftAndDestory(double dfGiftID)
	{
		removeGift(dfGiftID);

		ArrayList ar = new ArrayList();
		ar.Add(dfGiftID);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_removeItemInstently, ar);
	}
	
	public void removeFriendRequestGiftAndDestory(double dfGiftID)
	{
		removeFriendRequestGift(dfGiftID);

		ArrayList ar = new ArrayList();
		ar.Add(dfGiftID);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_removeFriendRequestItemInstently, ar);
	}

	/// <summary>
	/// Updates the map and count at once, but sends RecvBtn_removeItem rather than the
	/// immediate-removal notification.
	/// </summary>
	public void removeGiftAndReadyDestory(double dfGiftID)
	{
		removeGift(dfGiftID);

		//set ready destory.
		ArrayList ar = new ArrayList();
		ar.Add(dfGiftID);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_removeItem, ar);
	}

	public void removeFriendRequestGiftAndReadyDestory(double dfGiftID)
	{
		removeFriendRequestGift(dfGiftID);
		
		//set ready destory.
		ArrayList ar = new ArrayList();
		ar.Add(dfGiftID);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_removeFriendRequestItem, ar);
	}
	
	/// <summary>
	/// Does not refresh the count labels; onSvrPrt_QueryGiftResult refreshes them after adding the
	/// new records.
	/// </summary>
	void clearGift()
	{
		_mapRecvGiftData.Clear();
		_mapRecvFriendRequestGiftData.Clear();

		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_clearItem, null);
		GiftSubject.Instance.SubjectNotify(GiftObs.RecvBtn_clearFriendRequestItem, null);
	}

	//指删除是送活动卡片
	public void clearActiveGift()
	{
		//all gift
		List<double> vGiftId = new List<double>(_mapRecvGiftData.Keys);
		// Iterates over a copy of the keys, because removing from a Dictionary while enumerating
		// it throws. Only reason-5 gifts are removed.
		foreach (double giftId in vGiftId) {
			if (_mapRecvGiftData[giftId].reason == 5) {
				//主動索取 is 活动卡片
				_mapRecvGiftData.Remove(giftId);
			}
		}
		
		// No per-item removal notification is sent here; only the count label changes.
		updateAvailableGiftNumber(_mapRecvGiftData.Count);
	}

	//邀請送好友
	public void sendInvite(cs_friend_share_data fsData )
	{
		//build gift data
		cs_gift_data gift = new cs_gift_data();
		gift.count = 1;
		gift.proto = 598;
		gift.reasonParam = 7;
		gift.shopID = 0;
		
		cs_web_UID_info UIDInfo = new cs_web_UID_info();
		UIDInfo.acc_id = fsData.acc_ID;
		UIDInfo.login_web_type = fsData.login_web_type;
		UIDInfo.login_web_UID = fsData.login_web_UID;
		
		List<cs_web_UID_info> vRecipients = new List<cs_web_UID_info>();
		vRecipients.Add(UIDInfo);
		
		//送侯
		Send(gift, vRecipients,false);
		
	}

	/// <summary>
	/// Always sends the gift command. The social-network request follows only when bSocialAsk is
	/// true, which sendInvite never passes.
	/// </summary>
	void Send(cs_gift_data gift, List<cs_web_UID_info> vRevRecipients, bool bSocialAsk)
	{
		cs_net_sender_gift.getInstance.sendCmdGiftSend(gift, vRevRecipients);
		
		if (bSocialAsk) {
			sendSnRequestOfSendGift(gift, vRevRecipients);
		}
	}
}

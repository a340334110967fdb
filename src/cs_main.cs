/*
 * Picks which server announcements to show the player and queues them as message windows. It also
 * sends join-area and visit-friend requests and maps login-failure codes to message boxes. The
 * connect, close and error callbacks show status boxes and can start a timed reconnect coroutine.
 * After an error they rebuild the network agent object. initResponseFunc binds each message id to
 * its packet handler. The methods share state: _stateShowNetCloseMsgBox decides whether the next
 * close shows a box, and _isNetError, set in onSvrConnectError, makes the next onSvrConnectClose
 * recreate the net agent.
 */
using UnityEngine;
using System.Collections;
using TcpNet;
using System.Collections.Generic;

public partial class cs_main : cs_proc_base
{
	void showActivities()
	{
		// The count is read once, and each index is fetched in turn. Null entries are skipped, so
		// a gap in the XML list does not stop the scan.
		int gNum = cs_xml_data.getInstance.getAnnounceNumber();
		for(int i = 0; i < gNum; ++i){
			cs_announce_data_xml a = cs_xml_data.getInstance.getAnnounceData(i);
			if(null == a) continue;
			// Each filter skips only the current announcement. It must match the player's country
			// code, the build's OPEN_TARGET, the login type and the player's main level before any
			// kind-specific check runs.
			if(false == a.isInThisLoc(_cs_player_self_data.Iso3166Code)) continue;
			if(false == a.isInThisAppType(GameConfig.OPEN_TARGET)) continue;
			if(false == a.isInThisLoginType(_cs_player_self_data.WebType)) continue;
			// （20130130）決議：公告的判斷只依照主級別等級就可以 
			if(false == a.isInThisLevel(_cs_player_self_data.full_show_info.main_level)) continue;
			// Every announcement that gets past the checks is queued with message id 80, except
			// kind 4, which uses 79.
			int show_id = 80;
			switch(a.getKind){
			case 1:
				{
					// 先找otherGame 沒找到 才找 slot
					int otherG_id = -1;
					// Rule parameter 0 is looked up as an other-game id first, and -1 means no
					// match. In that case rule parameter 1 is treated as a slot id instead.
					otherG_id = getOtherGameID(a.getRuleParam(0));
					if(-1 == otherG_id){
						// The slot must appear in either the normal or the VIP machine list, or
						// the announcement is dropped.
						if(false == cs_xml_data.getInstance.XmlMachineList.Contains(a.getRuleParam(1)) && 
						false == cs_xml_data.getInstance.XmlVipMachineList.Contains(a.getRuleParam(1))
						){
							// Here continue skips only this announcement; later ones in the
							// list are still checked.
							continue;
						}
						int lockLV = 0;
						// The order of checks matters. If the slot is the one the current slot
						// event applies to, the event's dwLvLimit replaces the XML level. For
						// example, with dwLvLimit 20 and main level 15 the announcement is
						// skipped. Otherwise VIP machines are checked against vip_level, and all
						// others against the slot's XML level.
						if(a.getRuleParam(1) == cs_xml_data.getInstance.getSlotID(_slot_event_data.nBetID)){
							lockLV = (int)_slot_event_data.dwLvLimit;
							if((long)_cs_player_self_data.full_show_info.main_level < lockLV){
								continue;
							}
						}else if(cs_xml_data.getInstance.XmlVipMachineList.Contains(a.getRuleParam(1))){
							// VIP machines compare the player's vip_level, not main_level, with
							// the slot's VIP level.
							lockLV = cs_xml_data.getInstance.getSlotData(a.getRuleParam(1)).getVipLevel;
							if(_cs_player_self_data.vip_level < lockLV){
								continue;
							}
						}else{
							lockLV = cs_xml_data.getInstance.getSlotData(a.getRuleParam(1)).getLevel;
							if((long)_cs_player_self_data.full_show_info.main_level < lockLV){
								continue;
							}
						}
					}else{
						// 沒實作slot_event_data判定 先不開放機台
						if(false == DefOtherGame.OPEN_MACHINE.Contains(otherG_id)){
							continue;
						}

						//===
						int lockLV = 0; // 沒實作slote_event_data判定 現在先不用鎖機台
						// lockLV is 0 here, so this holds only for a negative main level. Unlike
						// the continue statements, return ends the whole method, so no later
						// announcement would be queued.
						if((long)_cs_player_self_data.full_show_info.main_level < lockLV){
							return;
						}
						
						// Only the entries at indexes 1 and 2 of OPEN_MACHINE take this branch.
						// Rule parameter 0 picks the roulette or blackjack lock-level table; if it
						// matches neither, the dictionary stays empty.
						if(otherG_id == DefOtherGame.OPEN_MACHINE[1] || otherG_id == DefOtherGame.OPEN_MACHINE[2]){
							Dictionary<int, int> openTableLv=new Dictionary<int, int>();
							if(a.getRuleParam(0)==cs_roulette_control.GAME_ID){
								openTableLv = cs_xml_data.getInstance.getRouletteLockLV();
							}else if(a.getRuleParam(0)==cs_blackjack_control.GAME_ID){
								openTableLv = cs_xml_data.getInstance.getBlackJackLockLV();
							}
							// Keys 0 to 3 must all be in the dictionary, or the indexer throws
							// KeyNotFoundException. One table is counted for each lock level the
							// main level reaches. With levels {1, 10, 30, 50} and main level 25,
							// openTableForRolBj grows by 2. Nothing here resets the counter, so
							// each call adds again.
							for(int i_tbl = 0;i_tbl<4;i_tbl++){
								if((long)_cs_player_self_data.full_show_info.main_level<openTableLv[i_tbl]){
									continue;
								}
								_cs_player_self_data.full_show_info.openTableForRolBj++;
							}


						}
					}
				}
				break;
			case 2: // PD && Facebook內不開啟玩家資料頁面
				// Kind 2 announcements are shown only while DefGatherinformation.ISOPEN is set.
				if(false == DefGatherinformation.ISOPEN) continue;
				break;
			case 4: 
				show_id = 79;
				break;
			default:
				break;
			}
            // The message payload is an ArrayList whose single element is the announcement object
            // itself.
            cs_g_message_manager td = _cs_g_message_manager;
            int amd = show_id;
            ArrayList amt = new ArrayList();
            amt.Add(a);
            td.addMessage(amd, amt, MsgUniqueType.NORMAL);
		}
	}

	/// <summary>
	/// 嘗試加入game_id的area_group.
	/// </summary>
	public void tryJoinGameArea(int game_id, int bet_id, int gametable_id = 0)
	{
		// GetAreaGroup takes the bet id first and the game id second. If the socket is not
		// connected, the request is silently not sent.
		int area_group = GetAreaGroup(bet_id, game_id);
		if(cs_net_sender.getInstance.isNetConnected())
			cs_net_sender.getInstance.sendTryJoinGameByArea(area_group, gametable_id);
	}

	
	/// <summary>
	/// 向伺服器發送要拜訪朋友的遊戲場要求
	/// </summary>
	public void sendRequestForVisitFriendsGame(uint accID, int onlineGameID, int onlineBetID)
	{
		// All eight game controls get the flag before the request goes out, so whichever game the
		// friend is in, its control already knows this is a join into someone else's table.
		_cs_game_control.isJoinOtherTable = true;
		_cs_mario_control.isJoinOtherTable = true;
		_cs_nineSquare_control.isJoinOtherTable = true;
		_cs_Bj_control.isJoinOtherTable = true;
        _cs_roulette_control.isJoinOtherTable = true;
		_cs_5Poker_control.isJoinOtherTable = true;
		_cs_pachislot_control.isJoinOtherTable = true;
		_cs_classic_control.isJoinOtherTable = true;

		// Only the account id goes to the server. The game and bet ids are used locally to choose
		// which asset bundle to start downloading.
		cs_net_sender.getInstance.sendVisitFriendsGame(accID);

		// For game ids 3, 10, 13, 14 and 17, the bundle id is the slot id found from the bet id.
		// Ids 4, 5, 9 and 16 use fixed bundle ids, and any other id starts no download.
		if(onlineGameID == 3 || onlineGameID == 10 || onlineGameID == 14 || onlineGameID == 13 || onlineGameID == 17)
		{
			int bet_id = onlineBetID;
			int slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
			
			_cs_g_assetbundle_manager.addDownloadFromWeb(slot_id);
		}
		else if(onlineGameID == 4)
		{
			_cs_g_assetbundle_manager.addDownloadFromWeb(20000);
		}
		else if(onlineGameID == 5)
		{
			_cs_g_assetbundle_manager.addDownloadFromWeb(10000);
		}
		else if(onlineGameID == 9)
		{
			_cs_g_assetbundle_manager.addDownloadFromWeb(30000);
		}
		else if(onlineGameID == 16)
		{
			_cs_g_assetbundle_manager.addDownloadFromWeb(80000); //70000 為20131029老虎機 80000為正咖啡廳
		}
	}

	/// <summary>
	/// Server ack codes map to text ids. Codes 2 and 5 share 2004. Any unmapped code, 0 included,
	/// falls through to the generic window 2008, which gets the raw ack as a format argument.
	/// </summary>
	void onShowLoginFailMessageBox(int ack)
	{
		int messageID = 0;
		switch(ack)
		{
		case 1:
			messageID = 2003; // Client_Proc_MsgID.cs中，2003即是ss名稱
			break;
		case 2:
		case 5:
			messageID = 2004;
			break;
		case 3:
			messageID = 2005;
			break;
		case 4:
			messageID = 2002;
			break;
		case 14:
			messageID = 2014;
			break;
		}

		// Clearing the flag stops the next onSvrConnectClose from stacking its own box on top of
		// this login-failure box; that method sets the flag back to true afterwards.
		_stateShowNetCloseMsgBox = false;
		
		ArrayList data = new ArrayList();
		// The payload layout is: a leading 0, the text id, a bool, and for 2008 an object[] of
		// format arguments. The bool is true exactly when the arguments are present.
		data.Add(0);

		if(0 != messageID)
		{
			data.Add(messageID);
			data.Add(false);
			_cs_g_message_manager.addMessage(cs_g_message_cmd_code.MSG_WINDOW, data, MsgUniqueType.NORMAL);
		}
		else
		{
			if(GameConfig.DEBUG)
				Debug.Log("例外的錯誤訊息: " + ack);
			
			data.Add(2008);
			data.Add(true);
			data.Add(new object[]{ack});
			_cs_g_message_manager.addMessage(cs_g_message_cmd_code.MSG_WINDOW, data, MsgUniqueType.NORMAL);
		}
	}
	
	/// <summary>
	/// Fields are read in wire order: two uints, five bytes, then an unsigned short for bet_max and
	/// a final byte. Any change must match the server's packet layout byte for byte.
	/// </summary>
	cs_friend_online_info readPacket_friendOnlineData(FlashResponseBase prt)
	{
		cs_friend_online_info tmp = new cs_friend_online_info();
		tmp.acc_id = prt.readUint();
		tmp.game_table_id = prt.readUint();
		tmp.game_id = prt.readUnsignedByte();
		tmp.area_id = prt.readUnsignedByte();
		tmp.tempo = prt.readUnsignedByte();
		tmp.bet = prt.readUnsignedByte();
		tmp.bet_min = prt.readUnsignedByte();
		tmp.bet_max = prt.readUnsignedShort();
		tmp.bet_base = prt.readUnsignedByte();
		return tmp;
	}

	#region // network communcation base
	public override void onSvrConnectSuccess()
	{
		// Forwarding to the proc manager happens first. Its scene steps see the connect before
		// anything else.
		_proc_manager.onSvrConnectSuccess();
	}

	public override void onSvrConnectClose(bool is_client_drive)
	{
		// The proc manager is told first. The steps below choose at most one box: 2006 with a
		// reconnect countdown when a reconnect is needed, or 2001 when reconnecting is disabled.
		// When reconnect is enabled but not needed, no box appears.
		_proc_manager.onSvrConnectClose(is_client_drive);

		if(getReConnectData.IsNeedReConnect()){
			if(_stateShowNetCloseMsgBox){
				ArrayList data = new ArrayList();
				data.Add(0);
				data.Add(2006); // Client_Proc_MsgID.cs中，2006即是ss名稱
				data.Add(false);
				_cs_g_message_manager.addMessage(cs_g_message_cmd_code.MSG_WINDOW_PLAY_ANIMATION, data, MsgUniqueType.NORMAL);

				// The coroutine is started only when the box is allowed, so a close that follows a
				// login-failure box does not schedule a reconnect.
				MainStartCoroutine("ReConnectToServer");
			}
		}else if(!getReConnectData.isEnableReConnect){ // if reconnect, don't show this MessageBox.
			if(_stateShowNetCloseMsgBox){
				ArrayList data = new ArrayList();
				data.Add(0);
				data.Add(2001); // Client_Proc_MsgID.cs中，2001即是ss名稱
				data.Add(false);
				_cs_g_message_manager.addMessage(cs_g_message_cmd_code.MSG_WINDOW, data, MsgUniqueType.NORMAL);
			}
		}
		// The flag is restored here so that only the one close right after a login-failure box is
		// silenced.
		_stateShowNetCloseMsgBox = true;
		// A close started by the server, not the client, sends the player back to the login scene
		// and resets the chosen item card.
		if(!is_client_drive){
			//===也許可以移去_proc_manager_step_login.cs的NW_CONNECT_CLOSE事件中.
			_proc_manager.next_scene = "_Login";
			_proc_manager.runScene(string.Empty);
			_cs_player_self_data.itemCardID = ItemCardDefaultData.NoUse;
			getInstance.selectCardIndex = ItemCardDefaultData.NoSelectButton;
			// initGameData gets the opposite of isEnableReConnect. It is called with true only
			// when no reconnect will follow.
			if(getReConnectData.isEnableReConnect)
				initGameData(false);
			else
				initGameData(true);
		}
		if(_isNetError){
			// The old agent is found by its object name, which is why the new instance is given
			// the same name below.
			cs_net_agent netAgent = GameObject.Find("_Net_Agnet").GetComponent<cs_net_agent>();
			netAgent.destory();
			
			//載入Net_agnet
			GameObject tmp = (GameObject)Object.Instantiate(ResourcesBundleLoader.Load(string.Format("_prefab/net_agnet")));
			// The new agent is placed at the origin with unit scale.
			tmp.transform.localScale = new Vector3(1,1,1);
			tmp.transform.localPosition = new Vector3(0,0,0);
			tmp.transform.name = "_Net_Agnet";
			
			// The freshly created agent must get this object as its callback target, or server
			// events would not reach these handlers.
			cs_net_agent.getInstance.setCallbackProcBase(this);
			// Clearing the flag limits the rebuild to once per recorded error.
			_isNetError = false;
		}
	}
	/// <summary>
	/// These public wrappers let other classes start coroutines by method name on this
	/// MonoBehaviour, which is how the private ReConnectToServer is reached by name.
	/// </summary>
	public void MainStartCoroutine(string methodName)
	{
		StartCoroutine(methodName);
	}
	public void MainStartCoroutine(string methodName, object objects)
	{
		StartCoroutine(methodName, objects);
	}
	//===
	IEnumerator ReConnectToServer()
	{
		// isReConnecting stays true for the whole countdown. With retryReConnectSec at 3 and yield
		// return 1 waiting one frame, a 60 fps game loops about 180 times. Time.deltaTime is
		// scaled time, so the wait follows Time.timeScale.
		_cs_reconncet_data.isReConnecting = true;
		_cs_reconncet_data.retryReConnectSec = 3;
		while(_cs_reconncet_data.retryReConnectSec > 0)
		{
			yield return 1;
			_cs_reconncet_data.retryReConnectSec -= Time.deltaTime;
		}
		_cs_reconncet_data.isReConnecting = false;
		// 結束reconncting.
		if(_cs_reconncet_data.IsNeedReConnect()){ // 檢查是否可以執行.
			getReConnectData.descReConnectTimes();
			getCsMM.clearMessage(); // endHOTWeen.
			cs_net_sender.getInstance.connectToLastServer(); // connect to last logined server.
		}
	}

	public override void onSvrConnectError(string error_msg)
	{
		// As on close, the proc manager is told first. A pending reconnect shows box 2007 with the
		// remaining retry count as an argument and starts the same countdown coroutine.
		_proc_manager.onSvrConnectError(error_msg);

		if(_cs_reconncet_data.IsNeedReConnect()){
			ArrayList dataEr = new ArrayList();
			dataEr.Add(0);
			dataEr.Add(2007);
			dataEr.Add(true);
			dataEr.Add(new object[]{_cs_reconncet_data.retryReConnectTimes});
			_cs_g_message_manager.addMessage(cs_g_message_cmd_code.MSG_WINDOW_PLAY_ANIMATION, dataEr, MsgUniqueType.NORMAL);
			MainStartCoroutine("ReConnectToServer");
		}else if(!getReConnectData.isEnableReConnect){ // if reconnect, don't show this MessageBox. // Debug only MsgBox
			// With reconnecting disabled, the raw error text is shown only in debug builds, using
			// payload type 2.
			if(GameConfig.DEBUG){
				ArrayList data = new ArrayList();
				data.Add(2);
				data.Add(error_msg);
				_cs_g_message_manager.addMessage(cs_g_message_cmd_code.MSG_WINDOW, data, MsgUniqueType.NORMAL);
			}
		}
		// This is set on every error, so the next onSvrConnectClose destroys and recreates the net
		// agent.
		_isNetError = true;
	}

	/// <summary>
	/// 收到網路封包分推給不同遊戲列隊, 故有id做區分是否為伴隨而來的遊戲資料
	/// </summary>
	public override void onSvrNetEvent(uint recv_type, FlashResponseBase prt)
	{
		// All dispatch is left to the base class. This override adds nothing.
		base.onSvrNetEvent(recv_type, prt);
	}

	public bool isFinishReceiveAllLoginData()
	{
		bool[] Ack;
		// The per-item ack array is broadcast to observers even when loading is not finished, so
		// they can show partial progress. The overall result is returned to the caller.
		bool result = _login_receive_checker.isFinishReceiveAll(out Ack);
		ArrayList data = new ArrayList();
		data.Add(Ack);
		CommonSubject.Instance.SubjectNotify(cs_common_subject_base.SID_UPDATE_LOGIN_DATA_ACK, data);
		return result;
	}

    #region //若為使用一般

    public static uint splitPlayAreaIDToAreaID(uint play_area)
    {
        // A play area packs the area id in bits 12 to 15, the tempo in bits 8 to 11 and the bet id
        // in bits 0 to 7; bits above 15 are ignored. For example, 0x2305 splits into area 2, tempo
        // 3 and bet 5.
        return (play_area & 0xf000) >> 12;
    }
    public static uint splitPlayAreaIDToTempoID(uint play_area)
    {
        return (play_area & 0x0f00) >> 8;
    }
    public static uint splitPlayAreaIDToBetID(uint play_area)
    {
        return (play_area & 0x00ff);
    }
    #endregion
    #endregion
	
	#region // main req net event function

	/// <summary>
	/// 初始化所有要求收到相對應封包需要呼叫的Function
	/// </summary>
	protected void initResponseFunc()
	{
		// base
		setNetCallbackFunc(CS_MESSAGE_ID.NOTHING, onNothing);
		// Each call binds one message id to the handler that reads that packet's fields from the
		// FlashResponseBase it is given. This method must run before packets arrive for their
		// handlers to be called.
		setNetCallbackFunc(CS_MESSAGE_ID.PLAYER, onPlayer);
		setNetCallbackFunc(CS_MESSAGE_ID.SELF, onSelf);
		setNetCallbackFunc(CS_MESSAGE_ID.DESTROY, onDestroy);
		setNetCallbackFunc(CS_MESSAGE_ID.CHANGE_GAMETABLE, onChangeGameTable);
		setNetCallbackFunc(CS_MESSAGE_ID.NOTE, onNote);
		// Wrapping the method in an explicit ResponseFun delegate behaves the same as the
		// method-group form used on the other lines.
		setNetCallbackFunc(CS_MESSAGE_ID.MESSAGE_BOX, new ResponseFun(onMessageBox)); // 不知為何原本只有list, 而只用在net_msg_agent這層做處理.
		setNetCallbackFunc(CS_MESSAGE_ID.MESSAGE_BOX_STRING, onMessageBoxString);

		setNetCallbackFunc(CS_MESSAGE_ID.SERVER_TIME, onServerTime);
		setNetCallbackFunc(CS_MESSAGE_ID.REQUEST_PLAYER_INFO, onRequestPlayerInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.PLAYER_CLUB_INFO, onPlayerClubInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.REQUIRE, onRequire);
		setNetCallbackFunc(CS_MESSAGE_ID.ANSWER, onPrtSay);
		setNetCallbackFunc(CS_MESSAGE_ID.UPDATE_DATA, onUpdateData);
		setNetCallbackFunc(CS_MESSAGE_ID.GAME_CTRL_HEAD, onGameCtrlHead);
		setNetCallbackFunc(CS_MESSAGE_ID.FRIEND_SHARE_DATA, onFriendShareData);
		setNetCallbackFunc(CS_MESSAGE_ID.FRIEND_ONLINE_UPDATE, onFriendOnlineUpdate);
		setNetCallbackFunc(CS_MESSAGE_ID.UPDATE_ALLITEM, onUpdateAllItem);
		setNetCallbackFunc(CS_MESSAGE_ID.SHOP_ITEM_INFO, onShopItemInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.OPEN_BUY_IN, onOpenBuyIn);
		setNetCallbackFunc(CS_MESSAGE_ID.BUY_IN_RESULT, onBuyInResult);
		setNetCallbackFunc(CS_MESSAGE_ID.GIFT_HEAD, onGiftHead);
		setNetCallbackFunc(CS_MESSAGE_ID.PAYMENT, onPayment);
		setNetCallbackFunc(CS_MESSAGE_ID.UPDATE_JACKPOT, onUpdateJackpotCoins);
		setNetCallbackFunc(CS_MESSAGE_ID.SLOTS_EVENT_LEV_LIMIT, onSlotsEventLvLimit);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_BIND_TOKEN, onGetBindToken);
		setNetCallbackFunc(CS_MESSAGE_ID.SYSTEM_SAY, onSystemSay);
		setNetCallbackFunc(CS_MESSAGE_ID.ACHIEVEMENT_DATA, onAchievementData);
		setNetCallbackFunc(CS_MESSAGE_ID.LOAD_FRIEND_SHARE_FAILED, onLoadFriendShareFailed);
		setNetCallbackFunc(CS_MESSAGE_ID.DAY_REWOD_RECV_RESULT, onDayRewardResult);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_DAYREWARD, onGetDayReward);
		setNetCallbackFunc(CS_MESSAGE_ID.TIMEREWARD_REMAIN_TIME, onTimeRewardRemainTime);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_TIMEREWARD, onGetTimeReward);
		setNetCallbackFunc(CS_MESSAGE_ID.PLAYER_FLAGS_INFO_UPDATE, onPlayerExFlagsData);
		setNetCallbackFunc(CS_MESSAGE_ID.LIFE_PACKET, onLifePacket);
		setNetCallbackFunc(CS_MESSAGE_ID.DISPLAY_SHARE_REWARD, onDisplayShareReward);
		setNetCallbackFunc(CS_MESSAGE_ID.LIST_RESERVATION, onListReservationData);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_COINSTOWINBACK, onGetCoinsToWinBack);
		setNetCallbackFunc(CS_MESSAGE_ID.UPDATE_NEWS, onUpdateNews);
		setNetCallbackFunc(CS_MESSAGE_ID.GMDEBUG_INFO, onGmDebugInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.ANNOUNCE, onAnnounce);
		setNetCallbackFunc(CS_MESSAGE_ID.RANKLADDER, onRankLadder);
		setNetCallbackFunc(CS_MESSAGE_ID.RANKPERSONAL, onRankPersonal);
		setNetCallbackFunc(CS_MESSAGE_ID.FRIEND_ROSTER, onFriendRoster);
		setNetCallbackFunc(CS_MESSAGE_ID.SYNC_FRIEND_RESPONSE, onSyncFriendResponse);
		setNetCallbackFunc(CS_MESSAGE_ID.SETTING_SOUND_OR_MUSIC, onSettingSoundMusic);
		setNetCallbackFunc(CS_MESSAGE_ID.RANK_PLAYER_INFO, onRankPlayerInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.RANK_SELF_INFO, onRankSelfInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.RANK_OVERTAKE, onRankOvertake);
		// Mobile Develop Protocol
		setNetCallbackFunc(CS_MESSAGE_ID.MDP_CREATE, onMdpCreate);
		setNetCallbackFunc(CS_MESSAGE_ID.MDP_CREATE_FROM_APPSFLYER, onMdpCreateWithAppData);
		setNetCallbackFunc(CS_MESSAGE_ID.MDP_FINISH, onMdpFinish);
		setNetCallbackFunc(CS_MESSAGE_ID.MDAP, onMDAP);
		// login extra info
		setNetCallbackFunc(CS_MESSAGE_ID.LOGIN_EXTRA_INFO, onLoginExtraInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.IP_ADDRESS, onIPAddress);		
		// game table list
		setNetCallbackFunc(CS_MESSAGE_ID.UPDATE_GAMETABLELIST, onUpdateGameTableList);
		setNetCallbackFunc(CS_MESSAGE_ID.GAMETABLE_PREVIEW_DATA, onGameTablePreviewData);
		// PromoEevent
		setNetCallbackFunc(CS_MESSAGE_ID.PROMOEVENT_ACCUINFO, onPromoEventAccuInfo);
		// vip level up
		setNetCallbackFunc(CS_MESSAGE_ID.VIP_LEVEL_UP, onVipLevelUp);
		setNetCallbackFunc(CS_MESSAGE_ID.VIP_MAX_LEVEL, onSetVipMaxLevel);
		setNetCallbackFunc(CS_MESSAGE_ID.PROMOEVENT_ACCUINCACCU, onPromoEventAccuIncAccu);
		// share promo
		setNetCallbackFunc(CS_MESSAGE_ID.SHARES, onShares);
		// gid
		setNetCallbackFunc(CS_MESSAGE_ID.GID, onGID);
		// ST event
		setNetCallbackFunc(CS_MESSAGE_ID.ST_EVENT_DATA, onSTEventData);
		// VIP limited time sale
		setNetCallbackFunc(CS_MESSAGE_ID.VIP_LIMITED_TIME_SALE_DATA, onVIPLimitedTimeSaleData);

		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_TICKET_INFO, onLotteryTicketInfo);
        //===
        if (GameConfig.TOURNAMENT_LOBBY)
        {
            // Tournament message ids are bound only when GameConfig.TOURNAMENT_LOBBY is on.
            // Otherwise these ids get no handler here.
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_INFO, onTournamentInfo);
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_SELF, onTournamentSelf);
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_RANK, onTournamentRank);
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_REWARD, onTournamentReward);
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_SELF_INFO, onTournamentSelfInfo);
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_OVERRALL, onTournamentOverRall);
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_CLUB_RANK, onTournamenrClubRank);

            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_SPIN_FINISH, onTournamentSpinFinish);
            setNetCallbackFunc(CS_MESSAGE_ID.TOURNAMENT_LUCKY_STAR_INFO, onTournamentLuckyStarInfo);
        }
        //===
        setNetCallbackFunc(CS_MESSAGE_ID.PUSH_ID_REG_TYPE, onPushIDRegType);
		//===
		setNetCallbackFunc(CS_MESSAGE_ID.SEARCH_FRIEND, onSearchFriend);
		setNetCallbackFunc(CS_MESSAGE_ID.RECOMMEND_PLAYER, onRecommendPlayer);
		setNetCallbackFunc(CS_MESSAGE_ID.FRIEND_MODIFY_RESPONSE, onFriendModifyResponse);
		//===
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_INFO, onLotteryInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_BETTING_RESULT, onLotteryBettingResult);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_WINNINGNUMBERS, onLotteryWinningNumbers);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_FINAL_WINNING_INFO, onLotteryFinalWinningInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_AUTO_RESULT, onLotteryAutoResult);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_PASTRESULT, onLotteryPastResults);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_BETTING_HISTORY, onLotteryBettingHistory);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_COINASKINFO, onCoinBankInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_COINASKRES, onCoinBankResult);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_FREQUENCYCHART, onLotteryFrequencyChart);
		setNetCallbackFunc(CS_MESSAGE_ID.LOTTERY_REWARD, onLotteryReward);
		//
		setNetCallbackFunc(CS_MESSAGE_ID.GET_CLUB_MEMBERS, onGetClubMembers);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_CLUB_MEMBER_INFO, onGetClubMemberInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.CREATE_CLUB_SUCCESS, onCreateClubSuccess);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_SELF_CLUB_INFO, onGetSelfClubInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.CREATE_CLUB_FAILED, onCreateClubFailed);
		setNetCallbackFunc(CS_MESSAGE_ID.APPLY_CLUB_FOR_CLUB_JOIN, onApplyClubForClubJoin);
		setNetCallbackFunc(CS_MESSAGE_ID.ADD_CLUB_MEMBER_RES, onAddClubMemberResult);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_CLUB_APPLICATION, onGetClubApplication);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_APPLY_PLAYER_DATA, onGetApplyPlayerData);
		//
		setNetCallbackFunc(CS_MESSAGE_ID.QUIT_CLUB, onQuitClub);
		setNetCallbackFunc(CS_MESSAGE_ID.DISMISS_CLUB, onDismissClub);
		// club modify data
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_MODIFY_CLASS, onModifyClubClass);
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_DONATE, OnClubDonate);
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_LEVEL_UP, OnClubLevelUp);
		// new function
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_APPLY_SETTING, onClubApplySetting);
		setNetCallbackFunc(CS_MESSAGE_ID.RANDOM_CLUB_ID, onGetRandomClubForJoin);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_CLUB_PRESIDENT_INFO, onGetClubPresidentInfo);

		setNetCallbackFunc(CS_MESSAGE_ID.EXPIRED_DISMISS_CLUB, onExpiredDismiss);
		//
		setNetCallbackFunc(CS_MESSAGE_ID.JOIN_CLUB_COOLDOWN, onClubJoinCoolDown);
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_INVITE, onClubInvite);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_CLUB_INVITATION, onGetClubInvitation);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_INVITECLUB_INFO, onGetInviteClubInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.MODIFY_CLUB_ANNOUNCEMENT, OnModifyAnnouncement);
		setNetCallbackFunc(CS_MESSAGE_ID.SEARCH_CLUB_BY_ID, OnSearchClubByID);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_PLAYER_INFO_FOR_CLUB_INVITE, OnGetPlayerInfoForClubInvite);
		setNetCallbackFunc(CS_MESSAGE_ID.IS_CLUB_OPEN, onIsClubSystemOpen);
		// club ladder
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_LADDER, onClubRankLadder);
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_RANK_AROUND, OnClubRankAround);
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_LADDER_RESULT, OnHaveClubLadderReward);
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_LADDER_GET_REWARD_RESULT, OnGetClubLadderReward);
		setNetCallbackFunc(CS_MESSAGE_ID.GET_ONECLUB_RANK, OnGetOneClubRank);
		setNetCallbackFunc(CS_MESSAGE_ID.CLUB_INVITATION_COUNT, OnGetClubInvitatoinCount);
		// daily login 
		setNetCallbackFunc(CS_MESSAGE_ID.DAILY_LOGIN_INFO, GetDailyLoginInfo);

		// day quiz
		setNetCallbackFunc(CS_MESSAGE_ID.DAY_QUIZ_INFO, GetDayQuizInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.DAY_QUIZ_INFO_UPDATE, GetDayQuizInfoUpdate);
		//===chat ===
		setNetCallbackFunc(CS_MESSAGE_ID.CHAT, onChat);
		setNetCallbackFunc(CS_MESSAGE_ID.CHANNEL_ENTER, onChannelEnter);
		setNetCallbackFunc(CS_MESSAGE_ID.CHANNEL_STATE, onChannelState);
		setNetCallbackFunc(CS_MESSAGE_ID.CHANNEL_LEAVE, onChannelLeave);
		setNetCallbackFunc(CS_MESSAGE_ID.SILENT_TIME, onSilentTime);
		// Bingo

		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_INFO, onBingoInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_BUY, onBingoBuy);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_CANCEL_CARD, onBingoCancelCard);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_GET_CARD, onBingoGetCard);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_NUMBER_CALL, onBingoNumberCall);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_HIT_RESPONCE, onBingoHitResponce);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_PLAYER_RANK, onBingoPlayerRank);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_ROUND_RESULT, onBingoRoundResult);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_SLOT_SPIN, onBingoSlotSpin);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_ALLITEM_INFO, onBingoAllItemInfo);

		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_BUY_ITEM, onBingoBuyItem);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_NEXT_ITEM, onBingoNextItem);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_USE_ITEM, onBingoUseItem);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_LOBBY_INFO, onBingoLobbyInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.BINGO_GET_NEW_PRIZE, onBingoGetNewPrize);

		//投資
		setNetCallbackFunc(CS_MESSAGE_ID.INVESTMENT_STATE, onInvestmentState);
		setNetCallbackFunc(CS_MESSAGE_ID.INVESTMENT_MONEY, onInvestmentMoney);

		//刮刮樂
		setNetCallbackFunc(CS_MESSAGE_ID.SCRATCH_GETALLINFO, onScratchGetAllInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.SCRATCH_JOIN, onScratchJoin);
		setNetCallbackFunc(CS_MESSAGE_ID.SCRATCH_LEAVE, onScratchLeave);
		setNetCallbackFunc(CS_MESSAGE_ID.SCRATCH_RESULT, onScratchResult);
		setNetCallbackFunc(CS_MESSAGE_ID.SCRATCH_CLAIM, onScratchClaim);
		setNetCallbackFunc(CS_MESSAGE_ID.SCRATCH_INFO, onScratchInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.SCRATCH_UPDATE_REMAIN, onScratchUpdateRemain);
		//賽馬
		setNetCallbackFunc(CS_MESSAGE_ID.START_HORSE_RACING, OnStartHorseRacing);
		setNetCallbackFunc(CS_MESSAGE_ID.WHR_OPEN_TIME, OnWHROpenTime);
		setNetCallbackFunc(CS_MESSAGE_ID.GAMBLE_HORSE_ID, OnGambleHorseId);
		setNetCallbackFunc(CS_MESSAGE_ID.SHOW_GAMBLE_NOW_TIME, OnShowGambleNowTime);
		setNetCallbackFunc(CS_MESSAGE_ID.SHOW_HORSE_RANK_HISTORY, OnHorseRankHistory);
		setNetCallbackFunc(CS_MESSAGE_ID.GAMBLE_ODDS, OnGambleOdds);
		setNetCallbackFunc(CS_MESSAGE_ID.BET_DATA, OnBetData);
		setNetCallbackFunc(CS_MESSAGE_ID.GAMBLE_JP_AND_RANK, OnGambleJPAndRank);
		setNetCallbackFunc(CS_MESSAGE_ID.WIN_MONEY, OnWinMoney);
		setNetCallbackFunc(CS_MESSAGE_ID.RANKSTDATA, OnRankStData);
		setNetCallbackFunc(CS_MESSAGE_ID.SET_RACING_DATA, OnSetRacingData);
		setNetCallbackFunc(CS_MESSAGE_ID.SET_RACING_FINAL_DATA, OnSetRacingFinalData);
		setNetCallbackFunc(CS_MESSAGE_ID.SET_RACING_AUTO_DATA, OnSetRacingAutoData);
		setNetCallbackFunc(CS_MESSAGE_ID.SET_HORSE_INFO_SESSION_TEXT, OnSetHorseInfoSessionText);
		setNetCallbackFunc(CS_MESSAGE_ID.WHR_SERIALNO, OnWhrSerialno);
		setNetCallbackFunc(CS_MESSAGE_ID.WHR_JP_SERIALNO, OnWhrJPSerialno);

		//金光爆表
		setNetCallbackFunc(CS_MESSAGE_ID.DAILY_BOARD_INFO, OnDailyBoardInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.DAILY_BOARD_PRIZE_INFO, OnDailyBoardPrizeInfo);
		setNetCallbackFunc(CS_MESSAGE_ID.DAILY_BOARD_UPDATE, OnDailyBoardUpdate);

		//===
		setNetCallbackFunc (CS_MESSAGE_ID.MONEY_REBOUND_INFO, OnMoneyReboundInfo);
		//===

        //塔羅牌
        setNetCallbackFunc(CS_MESSAGE_ID.GET_ITEM_CARD_LIST, OnGetItemCardList); //玩家目前的總牌冊
        setNetCallbackFunc(CS_MESSAGE_ID.GET_ITEM_CARD_INFO, OnGetItemCardInfo); //抽牌結果
        setNetCallbackFunc(CS_MESSAGE_ID.GET_ITEM_USE_RESULT, OnGetItemUseResult); //單張牌
        setNetCallbackFunc(CS_MESSAGE_ID.GET_ITEM_CARD_XML_INFO, OnGetItemCardXmlInfo); //牌冊xml
        setNetCallbackFunc(CS_MESSAGE_ID.GET_LUCKY_BOX_INFO, OnGetLuckyBoxInfo); //牌冊聚寶盆

        setNetCallbackFunc(CS_MESSAGE_ID.SET_FIRE_OPEN_APP_DATA, OnSetFireOpenAppData);

	}
	
	/// <summary>
	/// 當接收到空封包
	/// </summary>
	protected void onNothing(FlashResponseBase prt)
	{
		// The packet is not read. Only a debug log is written.
		if(GameConfig.DEBUG)
		{
			Debug.Log("nothing");
		}
	}
	
	/// <summary>
	/// 當收到其他玩家資料
	/// </summary>
	protected void onPlayer(FlashResponseBase prt)
	{
		// The net id must be read before the loader, which consumes the rest of the player fields
		// from the same packet.
		cs_player_data tmp = new cs_player_data();
		tmp.net_id = prt.readUint();

		// 玩家實際資料下載
		_net_obj_loader.loadPlayerData(tmp, prt);
		// The target control is picked by the game of the player's own current table, not by
		// anything in the packet. Slot ids 3, 10, 13 and 17 go to the shared slot control, 8 and
		// 19 to the nine-square control, and 14 to the classic control. For any other game the
		// data is loaded and then dropped.
		switch(_cs_player_self_data.table_Info.game_id){
		case 3:
		case 10:
		case 13:
		case 17:
			_cs_game_control.addSlotsPlayerData(tmp.net_id, tmp);
			break;
		case cs_mario_control.GAME_ID:
			_cs_mario_control.addMarioPlayerData(tmp.net_id, tmp);
			break;
		case 8:
		case 19:
			_cs_nineSquare_control.addSlotsPlayerData(tmp.net_id, tmp);
			break;
		case cs_blackjack_control.GAME_ID:
			_cs_Bj_control.addPlayerData(tmp.net_id, tmp);
			break;
		case cs_roulette_control.GAME_ID:
			_cs_roulette_control.addRoulettePlayerData(tmp.net_id, tmp);
			break;
		case cs_5Poker_control.GAME_ID:
			_cs_5Poker_control.addPlayerData(tmp.net_id, tmp);
			break;
		case cs_pachiSlot_control.GAME_ID:
			_cs_pachislot_control.addPlayerData(tmp.net_id, tmp);
			break;
		case 14:
			_cs_classic_control.addSlotsPlayerData(tmp.net_id, tmp);
			break;
		case cs_horseracing_control.GAME_ID:
			_cs_horseracing_control.addPlayerData(tmp.net_id, tmp);
			break;

		}
	}
	
	/// <summary>
	/// 當收到自身資料
	/// </summary>
	protected void onSelf(FlashResponseBase prt)
	{
		// As in onPlayer, the net id comes first and the loader reads the remaining self fields.
		_cs_player_self_data.net_id = prt.readUint();
		if(GameConfig.DEBUG)
			Debug.Log(string.Format("玩家自身資料 : Net ID:{0}", _cs_player_self_data.net_id));

		// 玩家實際資料下載
		_net_obj_loader.loadPlayerSelfData(_cs_player_self_data, prt);
		// Marking SELF as received feeds the checker that isFinishReceiveAllLoginData consults.
		_login_receive_checker.receiveDoneSELF();
	}
	
	/// <summary>
	/// 當收到遊戲桌關閉
	/// </summary>
	protected void onDestroy(FlashResponseBase prt)
	{
		// The packet body is not read. Only a debug log is written.
		if(GameConfig.DEBUG)
		{
			Debug.Log("onDestroy (沒做任何事)");
		}
	}

	#endregion
}

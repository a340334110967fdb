/*
 * Handles server packets about rewards, ranks, news, friends, payments and game tables for the
 * main class. Each handler reads its payload from the response packet field by field, in the fixed
 * wire order, so a read added, removed or resized shifts every later field. Results are stored in
 * shared fields (_slot_event_data, _day_reward_data, _playerEXFlagData), forwarded to managers, or
 * broadcast through subject notifications as ArrayList payloads whose element order the listeners
 * depend on. The daily reward claim starts the ShowInformation coroutine, which orders the gift
 * query, lucky payment offer, activities and payment window after login.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class cs_main : cs_proc_base
{
    #region private method

    /**
     * 收到buyin封包回應
     */
    protected void onBuyInResult(TcpNet.FlashResponseBase prt)
    {
        // Only logs in debug builds; the packet body is not read here.
        if (GameConfig.DEBUG)
        {
			// buyIn的Popup在request時自己interrupt
            Debug.Log("回傳buyin結果");
        }
    }

	/**
	 * Gift
	 */
	protected void onGiftHead(TcpNet.FlashResponseBase prt)
	{
		// The leading short is the gift acknowledgement code; the gift system reads the rest of
		// the same packet, so it must be read first.
		int _cAck = prt.readShort();
		_gift_system.onSvrGiftResponse(_cAck, prt);
	}

    /// <summary>
    /// Forwards the whole packet to the in-app purchase manager; when that manager is absent,
    /// nothing reads the payload.
    /// </summary>
    protected void onPayment(TcpNet.FlashResponseBase prt)
    {
        if (_cs_InAppPurchase_manager != null)
        {
            _cs_InAppPurchase_manager.onPayment(prt);
        }
    }
	
	/**
	 * 更新jackpot彩池數額
	 */
	protected void onUpdateJackpotCoins(TcpNet.FlashResponseBase prt)
	{
		// 1 byte int: play_area_id
		// 1 byte int: level
		// 8 byte double: coins
		
		int playAreaId = prt.readByte();
		// The level byte is read only to advance to the coins field and is discarded.
		prt.readByte();
		
		// For any other play area the handler returns before reading the 8-byte coin value, so no
		// jackpot update is sent.
		if(playAreaId!=3 && playAreaId!=7 && playAreaId!=8 && playAreaId!=9 && playAreaId!=14 && playAreaId!=16 && playAreaId!=19)
		{
			return;
		}
		
		// The coins are sent as the single double element of the notification list.
		double coins = prt.readDouble();
		ArrayList list = new ArrayList();
		list.Add(coins);
		PlayInfoSubject.Instance.SubjectNotify((int)EnumPlayInfoType.PI_UPDATE_JACKPOT_COINS, list);
	}	
	
	/**
	 * 收到slots限等事件
	 */
	protected void onSlotsEventLvLimit(TcpNet.FlashResponseBase prt)
	{
		// A new event object replaces the old one before the theme check, so a theme of zero or
		// less leaves a fresh object with default fields.
		_slot_event_data = new cs_slots_event_data_lv_limit();
		
		int game_id = prt.readByte();
		// The unsigned value is cast to int; values above int.MaxValue become negative and are
		// rejected by the check below.
		int theme_id = (int)prt.readUint();
		
		if(theme_id <= 0)return;
		
		_slot_event_data.cGameID = game_id;
		_slot_event_data.dwThemeID = theme_id;
		_slot_event_data.dwLvLimit = (int)prt.readUint();
		_slot_event_data.dwIconID = (int)prt.readUint();
		_slot_event_data.nBetID = 0;
		
		// Game 15 does not use the slot XML lookup: its bet ID is the theme plus 70000, e.g. theme
		// 5 gives 70005. Other games take the bet from the slot XML entry, or keep 0 if the theme
		// is not found.
		if(game_id!=15)
		{
			cs_slots_data_xml data = cs_xml_data.getInstance.getSlotData(_slot_event_data.dwThemeID);
			
			if(data != null)
				_slot_event_data.nBetID = data.getBet;
		}
		else
			_slot_event_data.nBetID = theme_id + 70000;
		
		if(GameConfig.DEBUG)
			Debug.LogWarning("通知 client slots 限等活動: " +
				" gameID = " + game_id +
				" dwThemeID = " + _slot_event_data.dwThemeID +
				" LV: " +_slot_event_data.dwLvLimit +
				" Icon: " +_slot_event_data.dwIconID +
				" Bet ID: " + _slot_event_data.nBetID);
	}
    
	/**
	 * 取得綁定token
	 */
    protected void onGetBindToken(TcpNet.FlashResponseBase prt)
    {
        // cAck 0 means success; any other value shows an alert instead of storing the token.
        int cAck = prt.readByte();
        long token = prt.readC_DWORDLONG();

        if (GameConfig.DEBUG)
        {
            Debug.Log("取得綁定token cAck: " + cAck + " token: " + token);
        }

        if (cAck == 0)
        {
            // The token is stored before the social network login cycle starts, so the login that
            // follows can use it.
            _cs_player_self_data.BindToken = token;
            _cs_ngui_load_page.showLoadPage(string.Empty);
            // Logging out before logging in makes the social network session restart.
            getCsGs.logoutFromSocialNetwork();
            getCsGs.loginFromSocialNetwork();
        }
        else
        {
            // Alert list is built in the order the message manager reads it: header value 0,
            // message id 3050, then a false flag.
            ArrayList tmp_list = new ArrayList();
            tmp_list.Add((int)0);
            tmp_list.Add((int)3050);
            tmp_list.Add((bool)false);
            _cs_g_message_manager.addMessage(DefMesasgeType.MSG_TYPE_ALERT, tmp_list, MsgUniqueType.NORMAL);
        }
    }
	
	/**
	 * 接收serve發來的系統消息，更新自己選擇的gameTable
	 */ 
	protected void onSystemSay(TcpNet.FlashResponseBase prt)
	{
		// do nothing
		if(GameConfig.DEBUG)Debug.Log("系統訊息 (不處理)");
	}
	
	/**
	 * 接獲成就相關的通知
	 */ 
	protected void onAchievementData(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)Debug.Log("成就資訊 ");
		// The loader parses the packet into the player data; a null result or missing info ends
		// the handler without notifying.
		cs_loader_result_achievement ret = _net_obj_loader.loadAchievementInfo(_cs_player_self_data, prt);
        if (ret == null || ret.achievement_info == null) return;
        if (ret.is_self_achievement)
        {
            // Only the player's own achievements count toward the login receive checklist.
            _login_receive_checker.receiveDoneACHIEVEMENT_DATA();
        }

        ArrayList tmp_list = new ArrayList();
        // Leading value 1 precedes the achievement info in the notification list.
        tmp_list.Add((int)1);
        tmp_list.Add(ret.achievement_info);
        CommonSubject.Instance.SubjectNotify((int)EnumCommonType.COUNT_ACHIEVEMENT, tmp_list);
	}
	
	public void onPlayerExFlagsData(TcpNet.FlashResponseBase prt)
	{
		// A length byte comes first, then one byte per flag; only the byte value 1 becomes true.
		int array_len = prt.readC_BYTE();
		_playerEXFlagData = new bool[array_len];
		if(_playerEXFlagData != null)
		{
			for(int i = 0;i < _playerEXFlagData.Length;i++)
			{
				// Any value other than 1, including 2 or 255, becomes false.
				_playerEXFlagData[i] = prt.readC_BYTE() == 1 ? true : false;
			}
		}
		// ChatStopFlag
		_cs_chat_manager.IsStopChat = _playerEXFlagData[(int)EnumPlayerExFlags.CHAT_STOP_FLAG];
		//同  DefThemeID.DRAGON
		_cs_game_control.isAutoSpinSkip[1] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_DRAGON_AUTO_SPIN];
		// 五龍
		_cs_game_control.isAutoSpinSkip[4] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_5DRAGONS_AUTO_SPIN];
		// 連線小瑪莉
		_cs_game_control.isAutoSpinSkip[5] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_CONNLINE_AUTO_SPIN];
		// 路達
		_cs_game_control.isAutoSpinSkip[6] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_CONNLINE_AUTO_SPIN];
		// Slots 6 and 7 take the same flag as slot 5; each isAutoSpinSkip index is a theme slot.
		_cs_game_control.isAutoSpinSkip[7] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_CONNLINE_AUTO_SPIN];
		// 熱浪
		_cs_game_control.isAutoSpinSkip[8] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_WAVE_AUTO_SPIN];
		// 獎金球
		_cs_game_control.isAutoSpinSkip[10] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_BALLPRIZE_AUTO_SPIN];

		// The pirate flag is read only when the server sent at least 10 flags; with fewer, slot 11
		// is set to false.
		if(_playerEXFlagData.Length >= 10)
			_cs_game_control.isAutoSpinSkip[11] = _playerEXFlagData[(int)EnumPlayerExFlags.SLOT_TUTORIAL_PIRATE2_AUTO_SPIN];
		else
			_cs_game_control.isAutoSpinSkip[11] = false;
	}
	
	public void onLifePacket(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
			Debug.Log("server回傳存活封包");
		// Tells the network agent that the server's keep-alive reply arrived.
		TcpNet.cs_net_agent.getInstance.recvLifePacket();
	}

	/**
	 * 顯示分享獎勵
	 */
	private void onDisplayShareReward(TcpNet.FlashResponseBase prt)
	{
		// All four fields are read to keep the stream aligned, but only the coin amount is
		// forwarded.
		int type = prt.readInt();
		int ios_share_count = prt.readInt();
		int coins = prt.readInt();		
		// Only the byte value 1 counts as true.
		bool send_feeds = Convert.ToBoolean(prt.readC_BYTE() == 1 ? 1 : 0);
		
		if(GameConfig.DEBUG)
			Debug.Log(string.Format("顯示分享獎勵 {0}/{1}/{2}/{3}", type, ios_share_count, coins, send_feeds));
		
		// 送PlayInfo
		PlayInfoSubject.Instance.SubjectNotify((int)EnumPlayInfoType.PI_UPDATE_SHARE_REWARD, new ArrayList{(double)coins});
	}
	
	/// <summary>
	/// Payload: a short flag, two short lengths, then two strings of those lengths.
	/// </summary>
	private void onListReservationData(TcpNet.FlashResponseBase prt)
	{
		int flag = prt.readShort();
		
		// Both lengths are read before either string, because the wire puts the lengths first.
		List<int> cLens = new List<int>(2);
		List<string> sMsgs = new List<string>(2);
	
		cLens.Insert(0, prt.readShort());
		cLens.Insert(1, prt.readShort());
		sMsgs.Insert(0, prt.readUTFBytes(cLens[0]));
		sMsgs.Insert(1, prt.readUTFBytes(cLens[1]));
		
		// The packet is read fully before this check, so a missing publish panel only skips the
		// output.
		if(_cs_ngui_gm_publish == null)return;
		_cs_ngui_gm_publish.outputWaterResult(flag, sMsgs[0], sMsgs[1]);
	}
	
	/**
	 * 每日登入獎勵的結果給App
	 */
	protected void onDayRewardResult(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
			Debug.Log("收到每日登入獎勵的結果");
		
		// A new data object is built for each packet; fields must be read in exactly this order
		// and width.
		_day_reward_data = new cs_day_reward_data();
		_day_reward_data.running_days = prt.readByte();
		_day_reward_data.friend_num = prt.readByte();
		_day_reward_data.active_friend_num = prt.readByte();
		_day_reward_data.cClubLevel = prt.readByte();
		_day_reward_data.dwReputation = prt.readC_DWORD();
		_day_reward_data.days_multiply = prt.readByte();
		_day_reward_data.friend_multiply = prt.readByte();
		_day_reward_data.active_friend_multiply = prt.readByte();
		_day_reward_data.cClubBonusMultiply = prt.readByte();
		_day_reward_data.days_bonus_base = prt.readUint();
		_day_reward_data.friend_bonus_base = prt.readUint();
		_day_reward_data.active_friend_bonus_base = prt.readUint();
		_day_reward_data.dwClubLevelReward = prt.readC_DWORD();
		_day_reward_data.dwReputaionReward = prt.readC_DWORD();
		_day_reward_data.total_coins = prt.readUint();
		// Fan bonus is true only for the byte value 1.
		_day_reward_data.fan_bonus = prt.readByte()==1?true:false;
		_day_reward_data.total_coins_with_fan_bonus = prt.readUint();
		
		// 倍率資料
		int tmp_len = prt.readInt();
		
		// The multiplier list is length-prefixed; a length of 0 gives an empty array.
		_day_reward_data.extra_multiplications = new int[tmp_len];
		for(int i=0; i < tmp_len; i++)
			_day_reward_data.extra_multiplications[i] = prt.readInt();
		
		ArrayList tmp_list = new ArrayList();
		tmp_list.Add(_day_reward_data);
		// The whole reward object is the single element of the notification list.
		CommonSubject.Instance.SubjectNotify((int)EnumCommonType.COUNT_DAY_REWARD, tmp_list);
	}
	
	/**
	 * 收到成功領取每日登入獎勵的通知
	 */
	protected void onGetDayReward(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
			Debug.Log("收到成功領取每日登入獎勵的通知");

        // Started by name, so it can also be stopped by name through StopCoroutine.
        StartCoroutine("ShowInformation");

		// The custom URL handler is initialized before the URL bonus check, which runs 2 seconds
		// later.
		_appCustomUrl.initialize();
        StartCoroutine(delayCheckUrlBonus(2.0f));
	}

    /// <summary>
    /// Runs the post-login popup sequence. It queries gifts, optionally requests the lucky payment
    /// offer, shows activities, waits for queued messages, claims the exchange reward, waits for
    /// the lucky pay UI, and then opens the payment window if nothing else took its place.
    /// </summary>
    IEnumerator ShowInformation()
    {
        //Move up 20m packets are more organized, let the server can be organized to send data 2012/02/06
        cs_net_sender_gift.getInstance.sendCmdQueryGift();

        //請求幸運推薦 win_back_lucky_payment visible = true; 順便讀
        bool isOpenLuckyPaymentUI = true;
        // Both popups are suppressed when the money rebound or daily login window is already open.
        bool isOpenPaymentUI = true;		//通常就開了
        
        //目前既有活動打開，就不顯示樂透幸運儲值
        if (cs_lobby_main.getInstance.getNguiActivityMoneyRebound != null && cs_lobby_main.getInstance.getNguiActivityMoneyRebound.IsOpen
            || cs_lobby_main.getInstance.getNguiDailyLogin != null && cs_lobby_main.getInstance.getNguiDailyLogin.IsOpen)
        {
            isOpenLuckyPaymentUI = false;
            isOpenPaymentUI = false;
        }

        // The lucky payment offer is requested only for players whose main level is at least 1;
        // the flag passed here decides whether its UI may open.
        if(_cs_player_self_data.full_show_info.main_level >= 1) //判斷vip等級是否有領，沒領的話，才顯示
            _cs_InAppPurchase_manager.requestLuckyPayment(false, isOpenLuckyPaymentUI);

        // Activities are shown before waiting, so their messages join the message queue the loop
        // below drains.
        showActivities();

        // waitNguiCreateUnique
        while (_cs_g_message_manager.isWorkMsg())
        {
            // Polls every 0.25 s until the message manager has no message in progress.
            yield return new WaitForSeconds(0.25f);
        }

        // 換寶每日登入獎勵活動
        if (cs_xml_data.getInstance.getActBtnData(6).getState == 1
            && cs_lobby_main.getInstance.getNguiActivityMoneyRebound != null
            && cs_lobby_main.getInstance.getNguiActivityMoneyRebound.IsOpen)
        {
            // Sent only when activity button 6 is in state 1 and the money rebound window is open.
            cs_net_sender.getInstance.sendClientAction((uint)EnumSendAction.ACTION_CHANGE_MONEY_GET_CLAIM, 0, 0);
        }

        // 等待幸運推薦結果
        int waitRequestLuckyPaymentResponse = 0;
        // The counter allows four 0.25 s waits, about one second, before the lucky pay UI is
        // force-closed. The force-close branch does not yield, so the loop ends only when
        // NotOpenLuckyPayUI clears IsOpenLuckyPayUI.
        while (_cs_InAppPurchase_manager.IsOpenLuckyPayUI)
        {
            if (waitRequestLuckyPaymentResponse > 3)
            {
                _cs_InAppPurchase_manager.NotOpenLuckyPayUI();
            }
            else
            {
                waitRequestLuckyPaymentResponse++;
                yield return new WaitForSeconds(0.25f);
            }
        }

        // 儲值視窗確認關閉後再開啟 "目前沒有處理幸運推薦的購買中斷流程"
		if (!_cs_InAppPurchase_manager.IsLuckyPayProcess
			&& !_cs_InAppPurchase_manager.IsOpenLuckyPayUI
			&& isOpenPaymentUI
			)   
        {
            //若都沒選則開啟儲值視窗 (上面 無法中斷給領幸運推薦的turekesu_byte去確定是否給

            getInstance.getCsIAP.requestPayment();
        }

		// 通知玩家幸運星活動已開始，以及活動狀態
		callTournamentLuckyStarMessage();
    }

	/**
	 * 收到定時獎勵的剩於時間
	 */
	protected void onTimeRewardRemainTime(TcpNet.FlashResponseBase prt)
	{
		// Remaining seconds until the next timed reward; passed straight to the countdown.
		int remainTime = prt.readInt();
		
		if(GameConfig.DEBUG)
			Debug.Log("收到定時獎勵的剩於時間 " + remainTime);
		
		setRemainSec(remainTime);
	}
	
	/**
	 * 收到成功領取定時獎勵的通知
	 */
	protected void onGetTimeReward(TcpNet.FlashResponseBase prt)
	{
		// Three unsigned values in order: base reward, VIP extra, and the bonus part kept separate
		// from the total.
		uint dwTimeRewardCoin = prt.readUint();
		uint dwVIPTimeReward = prt.readUint();
        // 只是部分,實際還要乘上賭神的加成;
        uint turekesu_coin = prt.readUint();
		
		// The displayed total is base plus VIP reward; the third value is sent as its own list
		// element.
		uint total_coins = dwTimeRewardCoin + dwVIPTimeReward;
		
		if(GameConfig.DEBUG)
			Debug.Log("收到成功領取定時獎勵的通知 :" + 
				dwTimeRewardCoin + " / " + 
				dwVIPTimeReward + " / " +
                turekesu_coin);

        // Triggers the coin animation before the reward icon notification.
        CollectBonusSubject.Instance.SubjectNotify((int)EnumCollectBonusSubject.COLLECT_BONUS_SUBJECT_UPDATE_COINS_ANIAMTION, null);

		// 通知PlayInfo activity顯示一張獲得定時獎勵的圖示
		PlayInfoSubject.Instance.SubjectNotify((int)EnumPlayInfoType.PI_UPDATE_TIME_REWARD
			, new ArrayList(){ (double)total_coins, (double)turekesu_coin});
		
		int vip_level = _cs_player_self_data.vip_level;
        int maxTimeCollectTime = -1;

        // The VIP table gives minutes, converted to seconds; e.g. a TimeRewardTime of 120 gives
        // 7200.
        if (cs_xml_data.getInstance.getVipData(vip_level) != null)
            maxTimeCollectTime = cs_xml_data.getInstance.getVipData(vip_level).TimeRewardTime * 60;

		// VIP level 0, a missing VIP entry, or a non-positive time falls back to the four-hour
		// timer.
		if(vip_level>0 && maxTimeCollectTime>0)
			setRemainSec(maxTimeCollectTime);
		else
			setRemainSec((int)EnumRemainTimer.TIMER_FOUR_HOURS);
	}
	

    protected void onGetCoinsToWinBack(TcpNet.FlashResponseBase prt)
    {
        // The win-back amount is the single element of the prompt's parameter list.
        double win_back_coins = prt.readDouble();

        ArrayList list = new ArrayList();
        list.Add(win_back_coins);
        _cs_g_message_manager.addMessage((int)EnumStringTableType.STR_TYPE_WIN_BACK_COINS_PROMPT, list, MsgUniqueType.NORMAL);
    }
	
	public void onUpdateNews(TcpNet.FlashResponseBase prt)
    {
        // A word count prefixes the records; each record is read completely even if it is then
        // filtered out, which keeps the stream aligned.
        for (int i = prt.readC_WORD(), j = 0; j < i; j++)
        {
            cs_news_content content = new cs_news_content();
            content.news_expiration_time = prt.readC_DWORDLONG();
            content.news_game_table_id = (uint)prt.readC_DWORD();
            content.news_game_id = (uint)prt.readC_BYTE();
            content.news_play_area_id = (uint)prt.readC_WORD();
            content.news_acc_id = (uint)prt.readC_DWORD();
            content.news_type = (uint)prt.readC_WORD();
            content.news_param_A = prt.readC_DWORD();
            content.news_param_B = prt.readC_DWORD();
            content.news_param_str_len = (int)prt.readC_WORD();
            // The string length is read just before the string, as the last field of each record.
            content.news_param_str = prt.readUTFBytes(content.news_param_str_len);
			
			if(GameConfig.DEBUG)
				Debug.Log("更新新聞(事件類型) : "+content.news_type);
			
            if (content != null)
            {
                //新聞仍在有效期限內
                if ((content.isAllAreaWinNews() && DoNeedTriggerSlotsNews(content))
					|| content.news_play_area_id == (int)EnumPlayAreaId.TABLE_BUBBLE	//樂透
					|| content.news_play_area_id == (int)EnumPlayAreaId.NOTICE	//系統訊息（公告）
					|| content.news_play_area_id == (int)EnumPlayAreaId.ANNUNCIATE	//公告
					
					//目前有效才轉發
					|| content.news_play_area_id == (int)EnumPlayAreaId.TABLE_ON
					|| content.news_play_area_id == (int)EnumPlayAreaId.TABLE_OFF
					|| content.news_play_area_id == (int)EnumPlayAreaId.TABLE_NEW
					
					// GM
					|| content.news_play_area_id == (int)EnumPlayAreaId.ANNUNCIATE2
					|| content.news_play_area_id == (int)EnumPlayAreaId.ANNUNCIATE3
					|| content.news_play_area_id == (int)EnumPlayAreaId.ANNUNCIATE4
					)
                {
                      //是否為樂透
                      if (content.news_play_area_id == (uint)EnumPlayAreaId.TABLE_BUBBLE)
                      {
                          // Lottery news carry a number of seconds in the string field, which is
                          // replaced by its formatted time text before forwarding.
                          int nTime = int.Parse(content.news_param_str);
                          content.news_param_str = GMethod.getTimeFromSecForLottery(nTime);
                      }

                      // Each passing record is sent in its own notification, one per record.
                      ArrayList tmp_list = new ArrayList();
                      tmp_list.Add(content);
                      NewsSubject.Instance.SubjectNotify((int)EnumNewsSubject.NEWS_SUBJECT_ADD_NEWS_CONTENT, tmp_list);
                }
            }
        }
    }
	
	/*
	 * 只為了讓Jp不轉播
	 * */
	private bool DoNeedTriggerSlotsNews(cs_news_content news_content)
	{
		// True only when the player's locale value equals the news record's parameter A, so win
		// news from other locales are not relayed.
		if (_cs_player_self_data.GET_LOCALE_TEMPO() == (int)news_content.news_param_A)
        {
			//排除JP轉播
			return true;
		}
		return false;
	}
	
	/**
	 * GM debug訊息
	 */
	private void onGmDebugInfo(TcpNet.FlashResponseBase prt)
	{
		// A word length prefix followed by the UTF-8 message text.
		int str_len = prt.readC_WORD();
		string msg = prt.readUTFBytes(str_len);
		
		// The message goes to the GM publish output.
		printGMMsgForPublish(msg);
	}
	
	/**
	 * 通知posion活動的訊息
	 */
	public void onAnnounce(TcpNet.FlashResponseBase prt)
    {
        if (prt != null)
        {
			// 56 Byte
			cs_announce_contence announcr_content = new cs_announce_contence();
			// Fields: type byte, countdown DWORD, three word lengths, then the three strings in
			// the same order.
			announcr_content.cType = prt.readC_BYTE();
			announcr_content.nTimeCountdown = (int)prt.readC_DWORD();
			int str_param1 = prt.readC_WORD();
			int str_param2 = prt.readC_WORD();
			int str_param3 = prt.readC_WORD();
			
			// The first string holds the server UTC time that is converted to local time below.
			announcr_content.sStrParam1 = prt.readUTFBytes(str_param1);
			announcr_content.sStrParam2 = prt.readUTFBytes(str_param2);
			announcr_content.sStrParam3 = prt.readUTFBytes(str_param3);
			
			int msg_id = 0;
		
			// Only the poison announcement type produces a message; other types are read and
			// dropped.
			if(announcr_content.cType == (int)EnumAnnounceType.ANNOUNCE_TYPE_POSION)	// posion
			{
				msg_id = (int)EnumMessageId.ANNOUNCEMENT_POISON_2010;
				
				ArrayList tmp_list = new ArrayList();
				// List order for the alert: header type, message id, a true flag, then an object
				// array of format arguments.
				tmp_list.Add((int)EnumMessageHeadType.MSG_TYPE_ALERT);
				if(msg_id!=0){
					tmp_list.Add(msg_id);
                    tmp_list.Add(true);

					string time_str = GMethod.svrUtcTimeToLocalTime(announcr_content.sStrParam1);
					
					if(GameConfig.DEBUG)
						Debug.Log(string.Format("維修UTC時間:{0} 當地時間:{1}", announcr_content.sStrParam1, time_str));
                    // The local time string is the only format argument for the alert text.
                    tmp_list.Add(new object[] { time_str });

					_cs_g_message_manager.addMessage(DefMesasgeType.MSG_TYPE_ALERT, tmp_list, MsgUniqueType.NORMAL);
				}
			}
        }
    }

	/**
     * 更新全體玩家排行榜(不限等級)
     */
	public void onRankLadder(TcpNet.FlashResponseBase prt)
	{
        // Nothing is read when the rank manager is missing.
        if (prt != null && _cs_rank_manager != null)
        {
			// 更新排行榜
            int countType = prt.readC_WORD();
            // The second header word is used as the byte length of each entry's name effect
            // string, and the third as the length of the account name.
            int timeType = prt.readC_WORD();
            int infoLen = prt.readC_WORD();
			int listCount = prt.readC_WORD();

			// The entry count is capped at RANK_LADDER_AWARD; entries beyond the cap are not read.
			if (listCount > (int)EnumNumberConstant.RANK_LADDER_AWARD)
            {
				listCount = (int)EnumNumberConstant.RANK_LADDER_AWARD;
			}

            for (int i = (int)EnumArrayIndex.zero; i < listCount; i++)
            {
				// The first DWORD of each entry is skipped.
				prt.readC_DWORD();
                int accountIndex = (int)prt.readC_DWORD();
				string accountName = prt.readUTFBytesCheckZero(infoLen);
				int level = prt.readC_WORD();
				int hasFans = prt.readUnsignedByte();
				string name_effect = prt.readUTFBytes(timeType);
				double value = prt.readDouble();
				int accountID = (int)prt.readC_DWORD();
				int enableIcon = (int)prt.readC_DWORD();
				
                // Entry i is stored under the count type; the ladder is marked new with the final
                // count and then refreshed.
                _cs_rank_manager.setRankLadderDataInfo(countType, i,
                        accountIndex, accountName, level, hasFans, name_effect, value, 
                        accountID, enableIcon);
            }

			// 更新資料
			_cs_rank_manager.setLadderNew(countType, listCount);
			_cs_rank_manager.setDataLadder(countType);
		}
	}
	
	/**
     * 更新個人排行榜(需滿足等級)
     */
	public void onRankPersonal(TcpNet.FlashResponseBase prt)
	{
        if (prt != null && _cs_rank_manager != null)
        {
			// 更新排行榜
			// 6Byte(count_type + time_type + info_len)
            int countType = prt.readC_WORD();
            int timeType = prt.readC_WORD();
            int infoLen = prt.readC_WORD();

			// The personal list has no count field; exactly RANK_PERSONAL_AWARD entries are read,
			// in the same entry layout as the ladder.
			for (int i = (int)EnumArrayIndex.zero; i < (int)EnumNumberConstant.RANK_PERSONAL_AWARD; i++)
            {
				prt.readC_DWORD();
                int accountIndex = (int)prt.readC_DWORD();
				string accountName = prt.readUTFBytesCheckZero(infoLen);
				int level = prt.readC_WORD();
				int hasFans = prt.readUnsignedByte();
				string name_effect = prt.readUTFBytes(timeType);
				double value = prt.readDouble();
				int accountID = (int)prt.readC_DWORD();
				int enableIcon = (int)prt.readC_DWORD();
                _cs_rank_manager.setRankPersonalDataInfo(countType, i,
                        accountIndex, accountName, level, hasFans, name_effect, value,
                        accountID, enableIcon);
			}

			// 更新資料
			_cs_rank_manager.setPersonalNew(countType);
			// The personal ranking is marked new and then refreshed for this count type.
			_cs_rank_manager.setDataPersonal(countType);
		}
	}
	
    /**
	 * 收到使用者FB的名單
	 */
    protected void onFriendRoster(TcpNet.FlashResponseBase prt)
    {
		
		if(!_cs_game_social.isInitSocial)
		{
			_cs_game_social.isInitSocial = true;
			
			uint len = prt.readUint();
	        uint[] roster = new uint[len];
	        for (int i = 0; i < (int)len; i++)
	        {
	            roster[i] = prt.readUint();
	        }
			
			_cs_game_social.onSvrFriendRoster(roster);
			_cs_game_social.initGameSocial(_cs_player_self_data);
			
			if(GameConfig.DEBUG)
				Debug.Log("收到好友名單: " + roster.Length);
		}else if(_cs_game_social.isAvaliable())
		{
			_cs_game_social.sendSocialReady();
		}
		_login_receive_checker.receiveDoneFRIEND_ROSTER();
	}

    protected void onSyncFriendResponse(TcpNet.FlashResponseBase prt)
    {
        uint friend_sync_type = (uint)prt.readByte();
        uint len = prt.readUint();
        uint[] roster = new uint[len];
        for (int i = 0; i < (int)len; i++)
        {
            roster[i] = prt.readUint();
        }

        if (_cs_game_social)
        {
            if ((friend_sync_type & (uint)EnumSyncType.ST_MASK_BE_FRIEND) == (uint)EnumSyncType.ST_MASK_BE_FRIEND)
            {
                _cs_game_social.onSvrSyncAddFriendResponse(friend_sync_type, roster);
            }
            else
            {
                _cs_game_social.onSvrSyncFriendResponse(friend_sync_type, roster);
            }
        }
    }

	public void onSettingSoundMusic(TcpNet.FlashResponseBase prt)
	{
		if(prt != null)
		{
			bool play_sound = Convert.ToBoolean(prt.readC_BYTE()==1?1:0);
			bool play_music = Convert.ToBoolean(prt.readC_BYTE()==1?1:0);
			
			if(GameConfig.DEBUG)
				Debug.Log("server傳送 client 音樂音效播放設定 play_sound:" + 
					play_sound + " / play_music:" + play_music);
		}
	}
	
	/**
	 * 傳送 player 資訊內相關的排行 e.g. jp/13/all
	 */
	public void onRankPlayerInfo(TcpNet.FlashResponseBase prt)
	{
		if(prt != null)
		{
			// Three DWORD ranks, then a byte that is reduced by 1, e.g. 0 gives -1 and 3 gives 2.
			int highest_level_rank = (int)prt.readC_DWORD();
			int highest_biggest_coins_rank = (int)prt.readC_DWORD();
			int highest_biggest_slots_coins_rank = (int)prt.readC_DWORD();
			int highest_can_clim_in_ranking_type = prt.readC_BYTE()-1;
			
			if(GameConfig.DEBUG)
				Debug.Log("傳送玩家資訊相關的排行");
			
			// The four ints are sent in read order; listeners index them by position.
			CommonSubject.Instance.SubjectNotify((int)EnumCommonType.SET_PLAYER_INFO_RANK
					, new ArrayList(){(int)highest_level_rank
						,(int)highest_biggest_coins_rank
						,(int)highest_biggest_slots_coins_rank
						,(int)highest_can_clim_in_ranking_type
						});
		}
	}
	
	/**
	 * 傳送玩家自己排行 e.g. 2/S/1~1393/2/30000.00/0.00/0.00(index/type/user_num/award_state/award_amount/personal_amount2)
	 */
	public void onRankSelfInfo(TcpNet.FlashResponseBase prt)
	{
		if(prt != null)
		{
			if(GameConfig.DEBUG)
				Debug.Log("傳送玩家自己相關的排行和領取獎勵內容");
			
			// The current and test rank indexes come first.
			int nowRankIndex = (int)prt.readC_DWORD();
			int testRankIndex = (int)prt.readC_DWORD();
			
			bool isAward = (prt.readC_BYTE()==1);
			int reward_type = prt.readC_BYTE();
			int reward_coins = (int)prt.readC_DWORD();
			
			// Eight DWORD level rewards follow the reward coins; all are read even when the rank
			// manager is missing.
			int[] lvReward = new int[8];
			for(int i=0; i < 8; i++)
				lvReward[i] = (int)prt.readC_DWORD();
				
			if (_cs_rank_manager != null )
            {
				_cs_rank_manager.setSelfRank(nowRankIndex, testRankIndex);//設置該玩家的排名
				_cs_rank_manager.setAward(isAward, reward_type, lvReward, reward_coins);//看能否領獎　哪一種獎　
				// Cleared after the new self rank arrives so the ranking window may open again.
				_cs_rank_manager.HasBeenOpenRank = false;	// 可以開啟新排行榜
			}
		}
	}
	
	/**
	 * 傳送玩家的排行被超越 e.g. 13/418/50000.00(personal_type/user_index/amount)
	 */
	public void onRankOvertake(TcpNet.FlashResponseBase prt)
	{
		if(prt != null)
		{
			if(GameConfig.DEBUG)
				Debug.LogError("傳送玩家排名被好友超過的資訊");
			
			// Two DWORDs, the ranking type and the level icon id, become hint type 1.
			int personal_type = (int)prt.readC_DWORD();
			int lv_icon_id = (int)prt.readC_DWORD();
			
			ArrayList tmp_list;
			tmp_list = new ArrayList();
			tmp_list.Add(personal_type);
			tmp_list.Add(lv_icon_id);
			
			_cs_hint_manager.addHint(1, tmp_list);
		}
	}
	
	/**
	 * 接收儲值訂單
	 */
	public void onMdpCreate(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
			Debug.Log("接收儲值訂單");
		// The purchase manager reads the rest of the order packet.
		_cs_InAppPurchase_manager.onMdpCreate(prt);
	}
	
	/**
	 * 接收儲值訂單
	 */
	public void onMdpCreateWithAppData(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
			Debug.Log("接收儲值訂單with AppData");
		_cs_InAppPurchase_manager.onMdpCreateWithAppData(prt);
	}
	
	/**
	 * 接收儲值結果
	 */
	public void onMdpFinish(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
			Debug.Log("接收儲值結果");
		_cs_InAppPurchase_manager.onMdpFinish(prt);
	}

	public void onMDAP(TcpNet.FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
			Debug.Log("Android儲值init");
		
		// Forwarded to the purchase manager, which reads the packet.
		_cs_InAppPurchase_manager.onMDAP(prt);
	}

    /// 記錄IP來源地區, 讓client可以限制使用機台
    public void onLoginExtraInfo(TcpNet.FlashResponseBase prt)
    {
        // A short length prefix, then the ISO 3166 region code string, stored on the player data
        // singleton.
        int str_len = prt.readShort();
        string strIso3166Code = prt.readUTFBytes(str_len);
        if (GameConfig.DEBUG)
            Debug.LogError("取得ip來源地區 :" + strIso3166Code);
        cs_player_self_data.getInstance.Iso3166Code = strIso3166Code;
    }

    // 記錄IP
    public void onIPAddress(TcpNet.FlashResponseBase prt)
    {
        // Same layout as the region code: short length, then the address text.
        int str_len = prt.readShort();
        string ip_address = prt.readUTFBytes(str_len);
        if (GameConfig.DEBUG)
            Debug.LogError("取得ip :" + ip_address);
        cs_player_self_data.getInstance.IPAddress = ip_address;
    }
    
    /**
	 * 更新遊戲桌列表
	 */
    protected void onUpdateGameTableList(TcpNet.FlashResponseBase prt)
    {
		// Every field is read in wire order even when unused, because the later fields depend on
		// the offsets.
		int status = prt.readUnsignedByte();
		/*int type = */prt.readUnsignedByte();
		/*int characteristic = */prt.readUnsignedByte();
		/*int association = */prt.readUnsignedByte();
		/*double flat = */prt.readUnsignedByte();		// no meaning and no used
		/*ushort winningOdds = */prt.readUnsignedShort();
		uint slot_num = prt.readUint();
		/*int game_mode = */prt.readUnsignedByte();	// no used
		int area_id = prt.readUnsignedByte();
		ushort play_ids = prt.readUnsignedShort();
		int mini_coin = prt.readUnsignedByte();
		ushort tempo = prt.readUnsignedShort();
		int exp = prt.readUnsignedByte();
		int basic_multiple = prt.readUnsignedByte();
		ushort resource_changs = prt.readUnsignedShort();
		/*int free_time = */prt.readUnsignedByte();	// no used

		// The packed play area value is turned into a bet id; 0 ends the handler with no table
		// added.
		int play_bet_id = (int)splitPlayAreaIDToBetID(play_ids);
		
		if(play_bet_id == 0)
			return;
		
		bool isSlotsMini = false;
		
		// 小瑪莉冠詞 200
		if(area_id == DefGameID.SMALLMARIO)
		{
			isSlotsMini = true;
			
			if (GameConfig.DEBUG)
				Debug.Log("更新小瑪莉資訊...play_bet_id = " + play_bet_id);

			// Small Mario bet ids are offset by 200, e.g. 3 becomes 203.
			play_bet_id += 200;
		}
		
		if(area_id == DefGameID.ROULETTE)
		{
			if (GameConfig.DEBUG)
				Debug.Log("更新輪盤資訊");
			
			// Limits are a mantissa times 10 to the exponent, e.g. mini_coin 5 with exp 3 gives a
			// minimum bet of 5000. The table index is the bet id minus 1, so bet id 1 fills entry
			// 0.
			_cs_roulette_control._roulette_game_info[play_bet_id - 1].dwMinBet	= (int)(mini_coin * Mathf.Pow(10, exp));
			_cs_roulette_control._roulette_game_info[play_bet_id - 1].dwMaxBet	= (int)(tempo * Mathf.Pow(10, exp));
			_cs_roulette_control._roulette_game_info[play_bet_id - 1].dwMinBuyIn	= (int)(basic_multiple * Mathf.Pow(10, exp));
			_cs_roulette_control._roulette_game_info[play_bet_id - 1].dwMaxBuyIn	= (int)(resource_changs * Mathf.Pow(10, exp));
			
			// 依最小轉數為
			play_bet_id = cs_xml_data.getInstance.getBetID((int)EnumGameBaseBetID.BET_BASE_ROULETTE);
		}

		if(area_id == DefGameID.BLACKJACK)
		{
			if (GameConfig.DEBUG)
				Debug.Log("更新21點資訊");
			
			// Same scaling as roulette: tempo 100 with exp 3 gives a maximum bet of 100000.
			_cs_Bj_control._bj_game_info[play_bet_id - 1].dwMinBet 		= (int)(mini_coin * Mathf.Pow(10, exp));
			_cs_Bj_control._bj_game_info[play_bet_id - 1].dwMaxBet 		= (int)(tempo * Mathf.Pow(10, exp));
			_cs_Bj_control._bj_game_info[play_bet_id - 1].dwMinBuyIn	= (int)(basic_multiple * Mathf.Pow(10, exp));
			_cs_Bj_control._bj_game_info[play_bet_id - 1].dwMaxBuyIn 	= (int)(resource_changs * Mathf.Pow(10, exp));
			
			// 依最小轉數為
			play_bet_id = cs_xml_data.getInstance.getBetID((int)EnumGameBaseBetID.BET_BASE_BJ);
		}
		
		if(area_id == DefGameID.FIVEPOKER)
		{
			if (GameConfig.DEBUG)
				Debug.Log("更新5Pk資訊");
			
			// 依最小轉數為
			play_bet_id = cs_xml_data.getInstance.getBetID((int)EnumGameBaseBetID.BET_BASE_POKER);
		}
		
		if(area_id == DefGameID.BINGO)
		{
			if (GameConfig.DEBUG)
				Debug.Log("更新Bingo資訊");
			
			// 依最小轉數為
			play_bet_id = cs_xml_data.getInstance.getBetID((int)EnumGameBaseBetID.BET_BASE_BINGO);
		}

		// Horse racing always uses its fixed bet id.
		if(area_id == DefGameID.HORSERACING)
			play_bet_id = DefBetID.HORSE_RACING_ID;

		if(area_id == DefGameID.MATCH4)
		{
			if (GameConfig.DEBUG)
				Debug.Log("更新鑽石資訊");
		}
		
		// 轉換options_id
		
		if(GameConfig.DEBUG)
			Debug.Log("更新遊戲桌列表 play_bet_id : "+ play_bet_id +" (play_areaID : "+play_ids+")");

        // Small Mario entries always take the slot branch, even if their offset id appears in
        // OPEN_MACHINE.
        if (DefOtherGame.OPEN_MACHINE.Contains(play_bet_id) && !isSlotsMini)
        {
            ArrayList list = new ArrayList();
            list.Add(play_bet_id);           
            LobbyTableSubject.Instance.SubjectNotify((int)EnumLobbySubjet.LOBBY_SUBJECT_ADD_TABLE, list);
        }else{
			// Slots are listed only when the slot id is in the normal or VIP machine list; Small
			// Mario skips this check.
			int slot_id = cs_xml_data.getInstance.getSlotID(play_bet_id);
			
			// 小瑪莉跟 slot列表比較,可以是任一小瑪莉
			// slots比較,只能是該slot,所以才會需要再一個isSlotsMini
			if(cs_xml_data.getInstance.XmlMachineList.Contains(slot_id)
					|| cs_xml_data.getInstance.XmlVipMachineList.Contains(slot_id)
					|| isSlotsMini)	// 小瑪莉不須判斷
			{
				// 判斷並加入可使用機台
				if (cs_xml_data.getInstance.isVipSlot(slot_id) <= 0)
				{
                    // Non-VIP slots (isVipSlot 0 or less) go to the open machine list, others to
                    // the VIP list; each id is added at most once.
                    if (!DefSlotID.SERVER_OPEN_MACHINE.Contains(slot_id))
                    {
                        DefSlotID.SERVER_OPEN_MACHINE.Add(slot_id);
                    }
                }
                else
                {
                    if (!DefSlotID.SERVER_OPEN_VIP_MACHINE.Contains(slot_id))
                    {
                        DefSlotID.SERVER_OPEN_VIP_MACHINE.Add(slot_id);
                    }
                }

                ArrayList list = new ArrayList();
                list.Add(play_bet_id);
                LobbyTableSubject.Instance.SubjectNotify((int)EnumLobbySubjet.LOBBY_SUBJECT_ADD_TABLE, list);
			}
		}
	}

	/**
	 * 取得遊戲桌的預覽資訊
	 */
	protected void onGameTablePreviewData(TcpNet.FlashResponseBase prt)
	{
		// Only logs in debug builds; the payload is not read.
		if (GameConfig.DEBUG)
			Debug.Log("回傳遊戲桌預覽資訊 (沒作用)");
	}
	
	/**
	 * 促銷活動累積資訊
	 */
	protected void onPromoEventAccuInfo(TcpNet.FlashResponseBase prt)
	{
		// The end flag and remaining time come first; a count of 0 or less returns before any
		// record is read.
		bool end = prt.readC_BYTE() == 1;
        int left_time = (int)prt.readC_DWORD();
        int num = (int)prt.readC_BYTE();
		if(num <= 0)return;
		
		int[] id = new int[num];
		int[] condition = new int[num];
		int[] reward = new int[num];
        int[] unique = new int[num];
		
        // Each record is a byte id, a word condition, a word reward and a byte unique flag.
        for (int i = 0; i < (int)num; i++)
        {
			id[i] = (int)prt.readC_BYTE();
			condition[i] = (int)prt.readC_WORD();
			reward[i] = (int)prt.readC_WORD();
            unique[i] = (int)prt.readC_BYTE();
        }

        // The object array order (end, time, count, then the four arrays) is the order the
        // activity manager reads.
        _cs_activity_manager.openActivity(new object[]{end, left_time, num, id, condition, reward, unique});
	}

	protected void GetDailyLoginInfo(TcpNet.FlashResponseBase prt)
    {
        int cAck = prt.readC_BYTE();
        int totalReward = (int)prt.readC_DWORD();

        int dailylogin_days = prt.readC_BYTE();
        int friend_num = prt.readC_BYTE();
        int friendStatus_num = prt.readC_BYTE();
        int verifyfb_status = prt.readC_BYTE();
        int EX_Count = prt.readC_BYTE();
        int EX_Count_Paging = prt.readC_BYTE();
        uint b_Iscollected = prt.readC_DWORD();

		// All three rows are EX_Count wide, so the counts for rows 0 and 2 must not exceed
		// EX_Count.
		int[,] animationId = new int[3,EX_Count];
        int[,] type = new int[3, EX_Count];//extra_type
        int[,] bonusMultiply = new int[3, EX_Count];//ReDailyLogin_multiple
		
		// Row 0 is filled for verifyfb_status entries, row 1 for EX_Count, and row 2 for
		// EX_Count_Paging, matching their order on the wire.
		for (int m = 0; m < verifyfb_status; m++) 
		{
			animationId[0,m] = prt.readC_BYTE();
			type[0,m] = (int)prt.readC_DWORD();
			bonusMultiply[0,m] = (int)prt.readC_DWORD();
		}		
		for (int n = 0; n < EX_Count; n++) 
		{
			animationId[1,n] = prt.readC_BYTE();
			type[1,n] = (int)prt.readC_DWORD();
			bonusMultiply[1,n] = (int)prt.readC_DWORD();
		}
		for (int s = 0; s < EX_Count_Paging; s++) 
		{
			animationId[2,s] = prt.readC_BYTE();
			type[2,s] = (int)prt.readC_DWORD();
			bonusMultiply[2,s] = (int)prt.readC_DWORD();
		}
		
        ArrayList list = new ArrayList();
        list.Add(totalReward);

        ArrayList list1 = new ArrayList();
        list1.Add(dailylogin_days);
        list1.Add(friend_num);
        list1.Add(friendStatus_num);
        list1.Add(verifyfb_status);
        list1.Add(EX_Count);
        list1.Add(EX_Count_Paging);
        list1.Add(b_Iscollected);
        
        list1.Add(animationId);
       	list1.Add(type);
       	list1.Add(bonusMultiply);
        
        // The total reward notification is sent first, followed by the detailed update whose list
        // order matches the reads above.
        DailyLoginSubject.Instance.SubjectNotify((int)EnumDailyLoginSubject.DAILYLOGIN_SUBJECT_GET_INFO, list);
        DailyLoginSubject.Instance.SubjectNotify((int)EnumDailyLoginSubject.DAILYLOGIN_SUBJECT_UPDATE, list1);
    }
	
	#endregion	
}

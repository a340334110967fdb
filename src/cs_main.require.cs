/*
 * Handles server response packets for the partial cs_main class. onRequire reads a protocol code
 * and two integer arguments, then sends each known code to player data, UI notification subjects,
 * the message manager, or a reply through cs_net_sender. onGameCtrlHead reads a sub-protocol and
 * passes the rest of the packet to the controller that matches the current table's game_id, so
 * that id must be set before such packets arrive. The other handlers each read one fixed packet
 * layout from the FlashResponseBase reader, in order, and hand the result to the social, shop,
 * login-check or message components. Every reader call moves the read position forward, so the
 * field order in each handler must match the server's layout exactly.
 */
using TcpNet;
    using UnityEngine;
using System.Collections.Generic;
using System.Collections;



/// <summary>
/// 伺服器回應處理
/// </summary>
public partial class cs_main : cs_proc_base {

    /// <summary>
    /// Reads a fixed header: a short code, then int main_ID, then int sub_ID. It branches on the
    /// code. main_ID and sub_ID change meaning from case to case; they can be a level, an on/off
    /// flag, a player state, an error code or a reward amount.
    /// </summary>
    public void onRequire(FlashResponseBase prt) {
        // A negative short becomes a very large value after the cast to uint, so the upper bound
        // check below filters it out along with real out-of-range codes.
        uint url = (uint)prt.readShort();   // protocol
		int main_ID = prt.readInt();
        int sub_ID = prt.readInt();

        // Codes above 48 are dropped before the switch. A new code numbered past 48 needs this
        // bound raised as well as a new case.
        if (url > 48) {
            return;
        }
       

        // Cases are grouped by feature. CMD_NOW_PLAYER_STATE and CMD_UPDATE_AUTO leave with return
        // instead of break. Here that has the same effect, because nothing follows the switch.
        switch (url) {
            case CMD_MAIN.CMD_EMOTION:             // 2
                if (GameConfig.DEBUG)
                    Debug.Log("播放表情");
                // Emotions are shown only while the player's table is blackjack. Under any other
                // game_id the code is ignored after the debug log.
                if (_cs_player_self_data.table_Info.game_id == GAME_ID.ID_BLACK_JACK) {
                    cs_blackjack_main.getInstance.showMyEmotion(main_ID, sub_ID);
                }
                break;
            case CMD_MAIN.CMD_NICKNAME:             // 3
                if (GameConfig.DEBUG)
                    Debug.LogWarning("要求暱稱");

                string userName = _cs_player_self_data.UserName;
                // Replies with string action 1 carrying the stored user name. When the name is
                // null or empty, no reply is sent at all.
                if (!string.IsNullOrEmpty(userName)) {
                    cs_net_sender.getInstance.sendStringAction(1, userName);
                }
                break;
            case CMD_MAIN.CMD_UPDATE:             // 4
                if (GameConfig.DEBUG)
                    Debug.Log("更新更衣室");

                break;
            case CMD_MAIN.CMD_FIRST:             // 5
                if (GameConfig.DEBUG)
                    Debug.Log("一開始進到哪一個 PROC");
                // Only a start in the beauty salon proc takes the shortened character-creation
                // path. It sets _new_char, sends a fixed default outfit array to the free fitting
                // room, and may report a registration event. Any other main_ID leaves this case
                // with no effect.
                if (main_ID == cs_proc_base.PROC_BEATY_SALON) {
                    if (GameConfig.DEBUG)
                        Debug.LogError("簡化新創角流程");
                    _new_char = true;
                    // The array is sent exactly as written. Its length and element order must stay
                    // in step with what sendFreeFittingRoom and the server expect.
                    cs_net_sender.getInstance.sendFreeFittingRoom(new int[] { 0, 18, 4, 4, 5, 0, 0, 0, 18, 18, 22, 0, 0, 0, 0, 2, 0, 0, 0, 2 });
                    // #0048201 新註冊引導回報
                    string str_facebook = null;
                    // Only Facebook and guest logins get a label. Any other WebType leaves
                    // str_facebook null, so the tracking block below is skipped.
                    switch(_cs_player_self_data.WebType)
                    {
                        case CMD_LOGIN_WEB.WT_FACEBOOK:
                            str_facebook = "Facebook";
                        break;
                        case CMD_LOGIN_WEB.WT_GUEST:
                            str_facebook = "Guest";
                        break;
                    }
                    if(string.IsNullOrEmpty(str_facebook) == false) {
                        // iOS/Android 新註冊引導(符合條件)，回傳一次事件達成API
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("af_complete_registration", str_facebook);
                        // Reports a completed registration to AppsFlyer, with the login label
                        // under the af_complete_registration key. It fires once for each CMD_FIRST
                        // that starts in the beauty salon.
                        AppsFlyer.trackRichEvent(AFInAppEvents.COMPLETE_REGISTRATION, dic);
                    }
                }
                break;
            case CMD_MAIN.CMD_ASK_READY:             // 6
                if (GameConfig.DEBUG)
                    Debug.Log("詢問 social 準備完成");
                break;
            case CMD_MAIN.CMD_LEVEL_UP:             // 7
                if (GameConfig.DEBUG)
                    Debug.Log("升級");

                //Main level up then check Myicon mission is complete or not
                if (main_ID == 5 && _myCardInstance != null && Application.platform == RuntimePlatform.Android) {
                    // Runs only on Android, only when the MyCard instance exists, and only when
                    // the new level is exactly 5. It submits the mission through the
                    // FreeMyCard_SDK_Plugin component on that object.
                    _myCardInstance.GetComponent<FreeMyCard_SDK_Plugin>().SubmitMissionComplete();

                    if (GameConfig.DEBUG)
                        Debug.Log("已經提升到五級");

                }

                // Level 1, and any level not above the stored main_level, are skipped, so a
                // repeated or stale level-up does not show the popup or the unlocks again.
                // Example: with stored level 9, main_ID 10 passes, while 9 or 1 does not.
                if (main_ID != 1 && main_ID > _cs_player_self_data.full_show_info.main_level) {
                    ArrayList _dataArr = new ArrayList();
                    _dataArr.Add(true);
                    _dataArr.Add(main_ID);
                    // The level-up popup gets the payload [true, newLevel] and is queued before
                    // the level 15 post office unlock, so the popup comes first in the queue.
                    _cs_g_message_manager.addMessage(MessageID.LEVEL_UP, _dataArr);
                    //解鎖十五等電子郵件
                    if (main_ID == 15) {
                        _cs_g_message_manager.addMessage(MessageID.OPEN_POST_OFFICE);
                    }
                    // Player info subscribers are told to refresh once per accepted level-up,
                    // before the lobby unlock scans below run.
                    SNSInfoSubject.Instance.SubjectNotify(SNSCommonEvent.UPDATE_PLAYER_SELF_INFO, null);

                    cs_xml_data getXmlInstance = cs_xml_data.getInstance;
                    // Scans each server-open slot machine. When a machine's unlock level equals
                    // the new level, the lobby is told to refresh that machine's table image,
                    // identified by its bet id. The event override replaces the XML level with
                    // dwLvLimit when cGameID is 0 and the theme id matches.
                    for (int i = 0; i < DefSlotID.SERVER_OPEN_MACHINE.Count; i++) {
                        cs_slots_data_xml nowSlotData = getXmlInstance.getSlotData(DefSlotID.SERVER_OPEN_MACHINE[i]);
                        if (nowSlotData != null) {
                            int openMcLv = nowSlotData.getLevel;
                            //特別活動 2013/6/14
                            if (_slot_event_data.cGameID == 0 && nowSlotData.getID == _slot_event_data.dwThemeID)
                                openMcLv = (int)_slot_event_data.dwLvLimit;
                            // Only an exact match triggers the refresh. A player who jumps from
                            // level 9 straight to 11 gets no refresh for a machine unlocked at 10.
                            if (main_ID == openMcLv) {
                                ArrayList _data = new ArrayList() { getXmlInstance.getBetID(DefSlotID.SERVER_OPEN_MACHINE[i]) };
                                LobbyTableSubject.Instance.SubjectNotify(LobbyTableEvent.UPDATE_ITEM_IMAGE, _data);
                            }
                        }
                    }

                    // Runs the same check for scratch games, with three differences: only entries
                    // whose getAction is 1 count, the event override applies when cGameID is 15,
                    // and the lobby item id is the scratch id plus 70000. For example, scratch id
                    // 3 becomes item 70003.
                    List<int> _scratch_queue = getXmlInstance.XmlScratchIDList;
                    for (int i = 0; i < _scratch_queue.Count; i++) {
                        int _id = _scratch_queue[i];
                        cs_scratch_data_xml nowScratchData = getXmlInstance.getScratchData(_id);
                        if (nowScratchData != null && nowScratchData.getAction == 1) {
                            int openGameLv = nowScratchData.getLevel;
                            //特別活動 2017/02/06
                            if (_slot_event_data.cGameID == 15 && _id == _slot_event_data.dwThemeID)
                                openGameLv = (int)_slot_event_data.dwLvLimit;
                            if (main_ID == openGameLv) {
                                ArrayList _data = new ArrayList() { _id + 70000 };
                                LobbyTableSubject.Instance.SubjectNotify(LobbyTableEvent.UPDATE_ITEM_IMAGE, _data);
                            }
                        }
                    }
                }

                break;
            case CMD_MAIN.CMD_RELEASE:             // 8
                if (GameConfig.DEBUG)
                    Debug.Log("嘗試離開遊戲(檢查通過的回應)");
                // Sends client action (9, 3, 1) only while the connection is up; a disconnected
                // client sends nothing. The item-card branch below sends the same action with 0 as
                // its last argument.
                if (cs_net_sender.getInstance.isNetConnected()) {
                    cs_net_sender.getInstance.sendClientAction(9, 3, 1);
                }
                break;
            case CMD_MAIN.CMD_GIFT:             // 9
                if (GameConfig.DEBUG)
                    Debug.Log("通知 client 開啟收禮中心");
                break;
            case CMD_MAIN.CMD_LOG_CONTROL:             // 10
                if (GameConfig.DEBUG)
                    Debug.Log("通知 client 開啟 gm 控制介面");
                // The GM publish panel is created on first request and kept in
                // _cs_ngui_gm_publish. Later requests only enable the existing panel again.
                if (_cs_ngui_gm_publish == null) {
                    _cs_ngui_gm_publish = new cs_ngui_gm_publish();
                    _cs_ngui_gm_publish.create("panel_publish_log_menu", true);
                }
                _cs_ngui_gm_publish.enablePanel(true);
                break;
            case CMD_MAIN.CMD_FITTING:             // 11
                if (GameConfig.DEBUG)
                    Debug.Log("要求進入房間(紙娃娃房間)");

                break;
            case CMD_MAIN.CMD_REPLACE_UID:             // 12
                if (GameConfig.DEBUG)
                    Debug.Log("更新家具圖的 UID(紙娃娃房間)");
                break;
            case CMD_MAIN.CMD_LOGIN_FAIL:             // 13
                if (GameConfig.DEBUG) Debug.Log("登入失敗回應");
                // If a reconnect is pending and dealWithReConnectFail accepts main_ID, the code
                // queues base message 2007 with the retry count as its argument, clears
                // _stateShowNetCloseMsgBox, and starts the ReConnectToServer coroutine. In both
                // other paths the login-failure box for main_ID is shown instead.
                if (_cs_reconncet_data.IsNeedReConnect()) {
                    if (_cs_reconncet_data.dealWithReConnectFail(main_ID)) {
                        ArrayList _data  = new ArrayList();
            
                        _data.Add(0);
                        _data.Add(2007);
                        _data.Add(true);
                        _data.Add(new object[1]{_cs_reconncet_data.retryReConnectTimes});

                        _cs_g_message_manager.addMessage(MessageID.BASE, _data);
                        _stateShowNetCloseMsgBox = false;
                        MainStartCoroutine("ReConnectToServer");
                    } else {
                        onShowLoginFailMessageBox(main_ID);
                    }
                } else {
                    onShowLoginFailMessageBox(main_ID);
                }

                // The agent is disconnected in every branch of this case, the retry path included,
                // so the reconnect coroutine always starts from a closed connection.
                TcpNet.cs_net_agent.getInstance.disconnect(false);
                break;
            case CMD_MAIN.CMD_PAY_TOTAL:             // 14
                // The first-pay state update gets the fixed value 1 followed by both packet
                // arguments, unchanged.
                getCsIAP.updateFirstPayState(1, main_ID, sub_ID);
                break;
            case CMD_MAIN.CMD_PAY_SELF:             // 15
                if (GameConfig.DEBUG)
                    Debug.Log("儲值活動:累積儲值");
                break;
            case CMD_MAIN.CMD_PAY_FEE:             // 16
                if (GameConfig.DEBUG)
                    Debug.Log("儲值活動:免費回饋");
                break;
            case CMD_MAIN.CMD_PAY_RUN:             // 17
                if (GameConfig.DEBUG)
                    Debug.Log("儲值活動:幸運儲值");
                // Only the pair (0, 0) acts. It fires the lucky-pay notice and sets the lobby
                // lucky-pay button state to 0. Any other pair does nothing beyond the debug log.
                if (main_ID == 0 && sub_ID == 0) {
                    PayMentSubject.Instance.SubjectNotify(PayMentEvent.LUCKY_PAY);
                    //非儲值狀態則關閉
                    ArrayList _data = new ArrayList();
                    _data.Add(0);
                    CommonSubject.Instance.SubjectNotify(CommonEvent.LOBBYLUCKYPAYBTNSTATE, _data);
                }
                break;
            case CMD_MAIN.CMD_RANK_OPEN:            // 1
                if (GameConfig.DEBUG)
                    Debug.Log("開啟排行榜");
                // Both arguments go straight to the rank manager, which decides what opening the
                // leaderboard means for them.
                _cs_rank_manager.OnServerReq(main_ID, sub_ID);
                break;
            case CMD_MAIN.CMD_RANK_GET:            // 19
                if (GameConfig.DEBUG)
                    Debug.Log("通知 client 更新排名");
                // Only main_ID is taken from the packet; the second argument to setSelfRank is
                // fixed at -1, and sub_ID is not used.
                _cs_rank_manager.setSelfRank(main_ID,-1);
                break;
            case CMD_MAIN.CMD_LOGIN_CHECK_PROMO://20
                // This log runs without the GameConfig.DEBUG check, so it prints in every build.
                UnityEngine.Debug.Log("// 取得獎勵");
                // The [main_ID, sub_ID] pair is wrapped in an object array, the same shape the
                // free-money case below uses.
                _cs_activity_manager.collectCompleteActivity(new object[] { main_ID, sub_ID });
                break;
            case CMD_MAIN.CMD_PING:            // 21
                // Answers the server's ping at once. Neither argument is used, and nothing is
                // logged.
                cs_net_sender.getInstance.sendPingClientResponse();
                break;
            case CMD_MAIN.CMD_FREE_MONEY:                  //22
                if (GameConfig.DEBUG)
                   Debug.Log(string.Format("通知client活動領錢結果 {0}/{1}", main_ID, sub_ID));

                // The reward goes to the turntable collector only while the activity turntable
                // panel exists and is visible. Otherwise the general activity collector receives
                // the same [main_ID, sub_ID] pair.
                if (cs_lobby_main.getInstance.getNguiActivityTurntable!=null && cs_lobby_main.getInstance.getNguiActivityTurntable.visible)
                    _cs_activity_manager.collectCompletActivityTurntable(new object[] { main_ID, sub_ID });
                else
                    _cs_activity_manager.collectCompleteActivity(new object[] { main_ID, sub_ID });
                break;
            case CMD_MAIN.CMD_REVISE_NICKNAME:        // 24
                // Only sets the rename permission flag. No message or UI notification is sent from
                // here.
                _cs_player_self_data.CanRename = true;
                break;
            
            case CMD_MAIN.CMD_REVISE_AD_REWARD:        // 25
                getCsADM.ShowAddMoneyEffect();
                break;
            
            case CMD_MAIN.CMD_X_AD_REVIEWS_AVAILABLE:        // 27
                // main_ID becomes the rewarded video count and sub_ID the ad reward value on the
                // ad manager. Both overwrite the previous values.
                getCsADM.RewardedVideoNum = main_ID;
                getCsADM.ADReward = sub_ID;
                break;
                
            // 可發言等級
            case CMD_MAIN.CMD_SYNC_CHAT_LEVEL:              //28
                if (GameConfig.DEBUG)
                    Debug.Log(string.Format("通知 client 聊天可發言等級 {0}",main_ID));
                // The server's chat level overwrites MinChatLv directly, without comparing it to
                // the old value.
                getChatMgr.MinChatLv = main_ID;  
                break;
                
            case CMD_MAIN.CMD_PROMOTION_CHECK:              //30
                if (GameConfig.DEBUG)
                    Debug.Log("// 取得獎勵");
                // sub_ID is cast to double for the credit refresh, then sent again together with
                // main_ID to the daily quest draw. The two notifications fire in that order.
                PlayInfoSubject.Instance.SubjectNotify(PlayInfoEvent.REFRESH_CREDIT, new ArrayList() {(double)sub_ID});
                DailyQuestSubject.Instance.SubjectNotify(DailyQuesteEvent.DAILYQUEST_DRAW,new ArrayList() {main_ID,sub_ID});
                break;
				case CMD_MAIN.CMD_IS_DOOR_OPEN:
						if (GameConfig.DEBUG)
							Debug.Log(string.Format ("通知 client : 銀行類型->{0}, 是否關閉->{1}", main_ID, sub_ID));
						// When sub_ID is 0, the lobby button state is sent as main_ID + 2 (bank
						// type 0 gives 2, type 1 gives 3). Any other sub_ID is saved as daily bank
						// data when main_ID is 0, and as level bank data otherwise.
						if (sub_ID == 0) {
						ArrayList lobbyDate31 = new ArrayList ();
						lobbyDate31.Add (main_ID+2);
						CommonSubject.Instance.SubjectNotify (CommonEvent.LOBBYBUTTONSTATE,lobbyDate31);
						} else {
						CommonSubject.Instance.SubjectNotify (main_ID == 0 ? CommonSubject.NotifyKind_SaveDailyBankData : CommonSubject.NotifyKind_SaveLevelBankData, new ArrayList { sub_ID });
						}
						break;
            case CMD_MAIN.CMD_CLOSE_GATHERINFOTMATION:
                // main_ID 0 marks gather-information as open. main_ID 1 marks it closed, shows
                // reward message 89 with sub_ID as its argument, and refreshes lobby button 4. Any
                // other value does nothing.
                if (main_ID == 0) {
                    DefGatherinformation.ISOPEN = true;
                } else if (main_ID == 1) {
                    DefGatherinformation.ISOPEN = false;
                    //成功(獎勵)
                    ArrayList _data = new ArrayList();
                    _data.Add(MessageEnum.NORMAL);
                    _data.Add(89);
                    _data.Add(true);
                    _data.Add(new object[] { sub_ID });
                    _cs_g_message_manager.addMessage(MessageID.MESSAGEBOX, _data, MsgUniqueType.REWORD_GATHERINFOTMATION);

                    //關閉按鈕刷新
                    ArrayList lobbyData = new ArrayList();
                    lobbyData.Add(4);
                    CommonSubject.Instance.SubjectNotify(CommonEvent.LOBBYBUTTONSTATE, lobbyData);
                    // The same one-element list holding 4 is reused for the second notification.
                    CommonSubject.Instance.SubjectNotify(CommonEvent.LOBBYBUTTONGATHERINFOTMATIONSTATE, lobbyData);
                }
                break;
                
            
            //通知活動請求結果
            case CMD_MAIN.CMD_PROMOTION_REC_REWARD:
                if (GameConfig.DEBUG)
                    Debug.Log("輪盤結果：" + main_ID);
                // The turntable result is sent on as a one-element list holding main_ID. sub_ID is
                // not used.
                DailyLoginSubject.Instance.SubjectNotify(DailyLoginceEvent.DAILYLOGIN_TURNTABLERESULT,new ArrayList() {main_ID});
                break;
            case CMD_MAIN.CMD_PROMOTION_PROCESS_NOTIFY:

                if (GameConfig.DEBUG)
                    Debug.Log("成功失敗id :" + main_ID + ", 目前狀態->" + sub_ID);
                
                // Both the result id and the current state go to the daily login vote handler, in
                // that order.
                DailyLoginSubject.Instance.SubjectNotify(DailyLoginceEvent.DAILYLOGIN_VOTE,new ArrayList() {main_ID,sub_ID});
                
                break;
            case CMD_MAIN.CMD_WHEEL_IS_OPEN:
                if (GameConfig.DEBUG)
                    Debug.Log("通知 client : 是否關閉->" + main_ID);
                // Any value other than 1 turns off lobby button 1 and sends TURNTABLECLOSE with
                // false. A value of 1 sends only TURNTABLECLOSE with true and leaves the lobby
                // button untouched.
                if (main_ID != 1) {
                    ArrayList lobbyDate31 = new ArrayList();
                    lobbyDate31.Add(1);
                    ArrayList lobbyDate32 = new ArrayList();
                    lobbyDate32.Add(false);
                    CommonSubject.Instance.SubjectNotify(CommonEvent.LOBBYBUTTONSTATE, lobbyDate31);
                    DailyLoginSubject.Instance.SubjectNotify(DailyLoginceEvent.DAILYLOGIN_TURNTABLECLOSE,lobbyDate32);
                }
                else
                {
                    ArrayList lobbyDate32 = new ArrayList();
                    lobbyDate32.Add(true); 
                    DailyLoginSubject.Instance.SubjectNotify(DailyLoginceEvent.DAILYLOGIN_TURNTABLECLOSE,lobbyDate32);
                }
                break;
						case CMD_MAIN.CMD_SYNC_BET:                   // 35
							// main_ID is incremented before any use, so a server value of 4 is
							// logged and passed on as 5. playerState is reset to 0 even when no
							// horse-bet scene exists.
							main_ID++;
				    cs_player_self_data.getInstance.playerState = 0;
							cs_horsebet_main horsebet = cs_horsebet_main.getInstance;
							if (horsebet != null) {
								if (GameConfig.DEBUG) {
									Debug.Log ("賽馬傳送剩餘時間(因為本場還在其他狀態): " + main_ID);
								}
								// AskStartGamble gets the incremented value, and then the loading
								// view is shown. Both happen only when cs_horsebet_main exists.
								horsebet.AskStartGamble (main_ID);
								horsebet.ShowHorseLoading ();
								// sub_ID 1 queues an ALLSTAR_REWARD message with the payload [0,
								// 0, false]. In this case that happens only inside the horse-bet
								// null check.
								if (sub_ID == 1) {
									// 有中獎要顯示
									ArrayList _data = new ArrayList ();
									_data.Add (0);
									_data.Add (0);
									_data.Add (false);
									getInstance.getCsMM.addMessage (MessageID.ALLSTAR_REWARD, _data, MsgUniqueType.NORMAL);
								}
							}
							break;
            case CMD_MAIN.CMD_NOW_PLAYER_STATE:            // 34
                if (GameConfig.DEBUG)
                    Debug.Log("playerState: " + main_ID);
                // 以防萬一，加個防爆扯
                if (cs_horseracing_main.getInstance != null)
                    return;

                // Reached only when cs_horseracing_main is absent, because the check above returns
                // out of onRequire entirely. In that early-return case playerState keeps its old
                // value.
                cs_player_self_data.getInstance.playerState = main_ID;
                // 錦標賽中略下注畫面，回復下注畫面並且下注
                if (getInstance.getCsHorseRacing.IsTournament)
                {
                    // In a tournament, state 1 reopens the tournament UI, but only if the player
                    // came from the lobby and the horse-bet scene exists. The tournament UI
                    // notification needs only state 1 and the horse-bet scene.
                    if (main_ID == 1 && getInstance.getCsHorseRacing.IsFromLobby && cs_horsebet_main.getInstance != null)
                        // 尚在賽馬大廳
                        cs_horsebet_main.getInstance.autoShowTournametUI();
                    // 通知更新UI
                    if (main_ID == 1 && cs_horsebet_main.getInstance != null)
                        TournamentSubject.Instance.SubjectNotify(TournamentEvent.OUEERYST_STATE);
                }
                // The win message here depends only on sub_ID. Unlike CMD_SYNC_BET, it does not
                // need a horse-bet scene.
                if (sub_ID == 1) {
                    // 有中獎要顯示
                    ArrayList _data = new ArrayList();
                    _data.Add(0);
                    _data.Add(0);
                    _data.Add(false);
                    getInstance.getCsMM.addMessage(MessageID.ALLSTAR_REWARD, _data, MsgUniqueType.NORMAL);
                }
                break;
            // NOTE: 本場押注金額
            case CMD_MAIN.CMD_NOW_MONEY:

                // main_ID is stored as the current bet value in the shared GambleData singleton,
                // replacing the previous value.
                Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.SetBetValue(main_ID);
                break;
            // NOTE: 更新自動按鈕狀態
            case CMD_MAIN.CMD_UPDATE_AUTO:
                // 還未更新賽馬UI 先跳出
                if (cs_horsebet_main.getInstance == null)
                    return;
                // nState: 0 關閉狀態, 1 開啟狀態, 2 押注中
                // nCount: 連續局數
                cs_horsebet_main.getInstance.SetAutoState(main_ID, sub_ID);
                break;
            // NOTE: 賽馬狀態
            case CMD_MAIN.CMD_IS_OPEN_HORSE_BET:
                if (GameConfig.DEBUG)
                    Debug.Log("賽馬狀態: " + main_ID);
                // tableType is stored before the branch, so it changes even when neither branch
                // below acts.
                _cs_horseracing_control.tableType = main_ID;
                // 回到大廳
                if(main_ID == 0)
                {
                    // State 0 leaves to the lobby, but only when either horse scene exists and the
                    // network is connected. It sends action 58 with the horse-racing table type,
                    // sets game and table ids to 0, runs loadScene with _Lobby as the next scene,
                    // and records horse racing as the last game type.
                    if ((cs_horseracing_main.getInstance != null || cs_horsebet_main.getInstance != null) )
                    {
                        if (cs_net_sender.getInstance.isNetConnected())
                        {
                            cs_net_sender.getInstance.sendClientAction(58, getInstance.getCsHorseRacing.tableType, 0);
                            //改場換 Lobby
                            getInstance.getPM.next_scene = "_Lobby";
                            cs_player_self_data.getInstance.table_Info.game_table_id = 0;
                            cs_player_self_data.getInstance.table_Info.game_id = 0;
                            getInstance.getPM.runScene("loadScene");
                            cs_player_self_data.getInstance.lastGameTypeID = GAME_ID.ID_HORSERACING_D;

                        }
                    }
                }
                // 正常，去賽馬遊戲場
                else
                {
                    // Any non-zero state loads the horse-bet scene through the asset-bundle
                    // loader, but only when the racing scene is loaded. The horse-racing lobby
                    // item is added in either case.
                    if (cs_horseracing_main.getInstance != null) {
                        getInstance.getPM.next_scene = "_InGameHorseBet";
                        getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                   }

                    ArrayList _data1 = new ArrayList();
                    _data1.Add(DefLobbyData.HORSERACING_ITEM);
                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableEvent.ADD_GAME_GAMBLER, _data1);
                }
                break;
						case CMD_MAIN.CMD_TOURNAMENT_STATE:
							if (GameConfig.DEBUG)
								UnityEngine.Debug.LogWarning ("通知玩家幸運星(main) 狀態 = " + main_ID);

							// LuckyStarState is stored first. Each of the three known states maps
							// to its own tournament notification, and other values send none.
							_cs_tournament_data.LuckyStarState = main_ID;
							if (main_ID == DefTournamentData.LUCKYSTAR_STATE_TIME_OFF) {
								//狀態0 偵測到關閉
								TournamentSubject.Instance.SubjectNotify (TournamentEvent.OVER_DELETE);
							} else if (main_ID == DefTournamentData.LUCKYSTAR_STATE_TIME_COUNTING) {
								//狀態2 time count
								TournamentSubject.Instance.SubjectNotify (TournamentEvent.NOW_TIME);
							} else if (main_ID == DefTournamentData.LUCKYSTAR_STATE_TIME_CLOCK) {
								//狀態3 out time
								TournamentSubject.Instance.SubjectNotify (TournamentEvent.OVERTIME_2_BE_COMING_SOON);
							}
							// Every state above LUCKYSTAR_STATE_NO_JOIN also sends action 61.
							// IsGetInfoOnly works as a one-shot flag: when it is set, this reply
							// clears it and sets IsCallMessage to false; otherwise IsCallMessage
							// is set to true.
							if (main_ID > DefTournamentData.LUCKYSTAR_STATE_NO_JOIN) {
								cs_net_sender.getInstance.sendClientAction (61, 0, 0);
								if (_cs_tournament_data.IsGetInfoOnly) {
									_cs_tournament_data.IsCallMessage = false;
									_cs_tournament_data.IsGetInfoOnly = false;
								} else {
									_cs_tournament_data.IsCallMessage = true;
								}
							}
							break;
						case CMD_MAIN.CMD_DAILY_RANK_GET_PRIZE:
							// Only main_ID 1 is handled. sub_ID becomes the daily rank state, -1
							// is sent as the rank notify payload, and message box 2200 shows
							// myPrize as its argument.
							if (main_ID == 1) {
								if (GameConfig.DEBUG)
									UnityEngine.Debug.Log (string.Format ("通知 client : 每日排行榜領取獎勵更新狀態->{0}", sub_ID));
								_cs_dailyRank_control.state = sub_ID;
								//跳出MSG BOX提醒
								ArrayList _data = new ArrayList ();
								_data.Add (-1);
								ActivitySubject.Instance.SubjectNotify (ActivityEvent.DAILY_RANK_NOTIFY, _data);
								// myPrize is read after the notify, so any change the notify makes
								// to it shows in the box.
								long showScore = _cs_dailyRank_control.myPrize;
								cs_g_message_manager _mgr = getInstance.getCsMM;
								_mgr.addMessage (MessageID.MESSAGEBOX, new ArrayList () {
									0,
									2200,
									true,
									new object[1]{ showScore }
								}, MsgUniqueType.NORMAL);
							}
							break;
						case CMD_MAIN.CMD_DAILY_RANK_IS_OPEN:
							if (GameConfig.DEBUG)
								Debug.Log (string.Format ("通知 client : 每日排行榜是否關閉->{0}", main_ID));
							// Only 0 sends the daily rank entry to the lobby button state. Other
							// values only log.
							if (main_ID == 0) {
								//大廳UI關閉
								ArrayList _data = new ArrayList ();
								_data.Add (DefLobbyData.DAILY_RANK);
								CommonSubject.Instance.SubjectNotify (CommonEvent.LOBBYBUTTONSTATE, _data);
							}
							break;
						case CMD_MAIN.CMD_USE_ITEMCARD:
							// msgData starts empty and is reassigned for most error codes. The
							// success path sends it empty with DONT_CROSS_OR_CHANGE_SCENE.
							ArrayList msgData = new ArrayList ();
							switch (sub_ID) {
							case 0: //使用卡片成功
								if (GameConfig.DEBUG) {
									Debug.Log ("使用卡片成功");
								}
								// With selectCardIndex at -1, the scene handling is skipped and
								// only action 65 is sent.
								if (getInstance.selectCardIndex != -1) {
									// The card's XML entry is looked up with xmlID - 1, so xmlID
									// is treated as one-based. For example, xmlID 3 reads entry 2.
									cs_item_card_data_xml tempData = cs_xml_data.getInstance.getItemCardData (getInstance.itemCardListData [getInstance.selectCardIndex].xmlID - 1);
									// Only cards with a non-zero game_id move the player. In the
									// lobby the card joins the themed table. At the same bet table
									// it only sends the no-change notice. Anywhere else it sends
									// action (9, 3, 0), sets isCloseItemCardChangeSence and stores
									// the theme id in inGameChangeTableByItemCardID.
									if (tempData.game_id != 0) {
										if (getInstance.getPM.scene_name == "_Lobby") {
											int tableID;
											tableID = cs_xml_data.getInstance.getBetID (tempData.theme_id);
											GMethod.tryJoinGameArea (tableID);
										} else if (cs_player_self_data.getInstance.table_Info.getBetID () == cs_xml_data.getInstance.getBetID (tempData.theme_id)) {
											// 已經在目標遊戲場
											CommonSubject.Instance.SubjectNotify (CommonEvent.DONT_CROSS_OR_CHANGE_SCENE, msgData);
										} else {
											getInstance.isCloseItemCardChangeSence = true;
											cs_net_sender.getInstance.sendClientAction (9, 3, 0);
											getInstance.inGameChangeTableByItemCardID = tempData.theme_id;
										}
									}
								}
								// Action 65 follows every success, whether or not a table change
								// was started. Among the failures, only code 1 also sends it.
								cs_net_sender.getInstance.sendClientAction (65, 0, 0);
								break;
							case 1: //找不到指定ID的卡片
								if (GameConfig.DEBUG) {
									Debug.Log ("找不到指定ID的卡片");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, "找不到指定ID的卡片" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								cs_net_sender.getInstance.sendClientAction (65, 0, 0);
								break;
							case 2: //已有使用中的道具卡
								if (GameConfig.DEBUG) {
									Debug.Log ("已有使用中的道具卡");
								}
                                msgData = new ArrayList() { MessageEnum.NORMAL, (int)cs_text_data_xml.CONST_ID.FIDE_TEXT_CONSTID_YOU_HAD_USING_CARD, false };
                                getInstance.getCsMM.addMessage(MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
                                // Besides the message, code 2 pushes the current item card count
                                // through UPDATE_CARDCOUNT_IN_POINTER.
                                ArrayList updateHorseRacingData = new ArrayList() { getInstance.itemCardListData.Count };
                                CommonSubject.Instance.SubjectNotify(CommonEvent.UPDATE_CARDCOUNT_IN_POINTER, updateHorseRacingData);
								
								break;
							case 3: //沒有使用中的道具卡
								if (GameConfig.DEBUG) {
									Debug.Log ("沒有使用中的道具卡");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, "沒有使用中的道具卡" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 4: //指定ID與使用中的道具卡ID不同
								if (GameConfig.DEBUG) {
									Debug.Log ("指定ID與使用中的道具卡ID不同");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, "指定ID與使用中的道具卡ID不同" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 5: //使用效期已過
								if (GameConfig.DEBUG) {
									Debug.Log ("使用效期已過");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, "使用效期已過" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 6: //使用效期中
								if (GameConfig.DEBUG) {
									Debug.Log ("使用效期中");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, "使用效期中" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 7: //VIP等級不足
								if (GameConfig.DEBUG) {
									Debug.Log ("VIP等級不足");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, "VIP等級不足" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 8: //錯誤機台
								if (GameConfig.DEBUG) {
									Debug.Log ("錯誤機台");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT,"錯誤機台" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 9: //錯誤投注金額
								if (GameConfig.DEBUG) {
									Debug.Log ("錯誤投注金額");
								}

							    // Finds the active card's xmlID by matching itemCardID against the
							    // card list. If several entries share that ID, the last one in the
							    // list wins.
							    List<cs_item_card_data> tempList = getInstance.itemCardListData;
							    int tempXmlID = 0;
							    int betMax = 0;
							    for (int i = 0; i < tempList.Count; i++) {
							        if (tempList[i].ID == cs_player_self_data.getInstance.itemCardID) {
							            tempXmlID = tempList[i].xmlID;
							        }
							    }
							    betMax = cs_xml_data.getInstance.getItemCardData(tempXmlID - 1).bet_max;

                                // The %s placeholder in text 9540 is replaced with the card's
                                // bet_max. For example, a bet_max of 500 puts "500" into the
                                // message.
                                string message = cs_xml_data.getInstance.getStr(9540).Replace("%s", betMax.ToString());
							    msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT,message, false};
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 10: //沒有滿線
								if (GameConfig.DEBUG) {
									Debug.Log ("沒有滿線");
								}
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, "沒有滿線" };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 11: //為了競爭公平不得使用道具
								if (GameConfig.DEBUG) {
									Debug.Log ("為了競賽公平性，不得使用道具。");
								}
								msgData = new ArrayList () { MessageEnum.NORMAL, (int)cs_text_data_xml.CONST_ID.FIDE_TEXT_CONSTID_CANT_USE_ITEM_CARD_TOURNAMENT, false };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 12: //背包已滿
								if (GameConfig.DEBUG) {
									Debug.Log ("背包已滿，不可使用，請清理背包。");
								}
                                msgData = new ArrayList() { MessageEnum.NORMAL, (int)cs_text_data_xml.CONST_ID.FIDE_TEXT_CONSTID_CARD_BAG_FULL, false };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 13:
								// Codes 13 to 16 show the shared item-card error text with the
								// code number appended as a string, so code 13 shows that text
								// followed by "13".
								string ItemCardErrorCode13 = cs_xml_data.getInstance.getStr (DefItemCardData.FIDE_TEXT_CONSTID_ITEM_CARD_ERROR_CODE) + 13;
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, ItemCardErrorCode13, false };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 14:
								string ItemCardErrorCode14 = cs_xml_data.getInstance.getStr (DefItemCardData.FIDE_TEXT_CONSTID_ITEM_CARD_ERROR_CODE) + 14;
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, ItemCardErrorCode14, false };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 15:
								string ItemCardErrorCode15 = cs_xml_data.getInstance.getStr (DefItemCardData.FIDE_TEXT_CONSTID_ITEM_CARD_ERROR_CODE) + 15;
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, ItemCardErrorCode15, false };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 16:
								string ItemCardErrorCode16 = cs_xml_data.getInstance.getStr (DefItemCardData.FIDE_TEXT_CONSTID_ITEM_CARD_ERROR_CODE) + 16;
								msgData = new ArrayList () { MessageEnum.SYSTEM_DEFAUIT, ItemCardErrorCode16, false };
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							case 17:
								if (GameConfig.DEBUG) {
									Debug.Log ("玩家有中斷Bonus、FreeSpin未完成");
								}
								msgData = new ArrayList () { MessageEnum.NORMAL, (int)cs_text_data_xml.CONST_ID.FIDE_TEXT_CONSTID_STOP_BONUSFREESPIN_NOTFINISH, false};
								getInstance.getCsMM.addMessage (MessageID.MESSAGEBOX, msgData, MsgUniqueType.NORMAL);
								break;
							}
							// After the per-code message, codes 1 and 7 to 11 also post
							// GAMSTATE_NORMAL_FSEXIT. Success and the other codes do not.
							if (sub_ID == 1 || sub_ID == 7 || sub_ID == 8 || sub_ID == 9 || sub_ID == 10 || sub_ID == 11) {
								GameStateSubject.Instance.SubjectNotify (GameStateEvent.GAMSTATE_NORMAL_FSEXIT);
							}
							break;
						case CMD_MAIN.CMD_SYNC_MAXBET:
							if (GameConfig.DEBUG)
								Debug.Log (string.Format ("通知 client : 累積儲值是否開啟->{0}", main_ID));
							// The max-bet open state is always notified. main_ID 0 also sends the
							// LOBBY_MAXBET entry to the lobby button state.
							ArrayList _dataSyncMaxBetOpen = new ArrayList ();
							_dataSyncMaxBetOpen.Add (main_ID);
							CommonSubject.Instance.SubjectNotify (CommonEvent.LOBBY_MAXBET_OPEN_STATE, _dataSyncMaxBetOpen);
							if (main_ID == 0) {
								ArrayList _data = new ArrayList ();
								//累積儲值
								_data.Add (DefLobbyData.LOBBY_MAXBET);
								CommonSubject.Instance.SubjectNotify (CommonEvent.LOBBYBUTTONSTATE, _data);
							}
							break;
						case CMD_MAIN.CMD_IS_BOX_OPEN:
							if (GameConfig.DEBUG)
								Debug.Log (string.Format ("通知 client : 寶箱抽抽樂是否開啟->{0}", main_ID));
							// Follows the max-bet pattern: the box open state is always notified,
							// and 0 also sends the LOBBY_BOX entry to the lobby button state.
							ArrayList isBoxOpen = new ArrayList ();
							isBoxOpen.Add (main_ID);
							CommonSubject.Instance.SubjectNotify (CommonEvent.LOBBY_BOX_OPEN_STATE, isBoxOpen);
							if (main_ID == 0) {
								ArrayList _dataBoxOpenCheck = new ArrayList ();
								_dataBoxOpenCheck.Add (DefLobbyData.LOBBY_BOX);
								CommonSubject.Instance.SubjectNotify (CommonEvent.LOBBYBUTTONSTATE, _dataBoxOpenCheck);
							}

							break;
            default:
                break;

        }
    }
    /// <summary>
    /// Skips one unsigned byte, reads the sub-protocol, and passes the reader, now at the remaining
    /// bytes, to the controller for the current game_id. Slots, symbol, scratch and dice share
    /// _cs_game_control; 9-square and face share _cs_nineSquare_control. For a game_id not listed,
    /// the rest of the packet is left unread.
    /// </summary>
    protected void onGameCtrlHead(FlashResponseBase prt) {
        prt.readUnsignedByte();
        int subProtocol = prt.readShort();
        switch (_cs_player_self_data.table_Info.game_id) {
            // 老虎機, W1, W2, W3
            case GAME_ID.ID_SLOTS:
            case GAME_ID.ID_SYMBOL:
            case GAME_ID.ID_SCRATCH:
            case GAME_ID.ID_DICE:
                _cs_game_control.onSvrGameCtrlResponse(subProtocol, prt);
                break;
            // 超級瑪利歐
            case GAME_ID.ID_MARIO:
                _cs_mario_control.onSvrMarioCtrlResponse(subProtocol, prt);
                break;
            // 幸運九宮格
            case GAME_ID.ID_9SQUARE:
            case GAME_ID.ID_FACE:
                _cs_nineSquare_control.onSvrGameCtrlResponse(subProtocol, prt);
                break;
            //21點
            case GAME_ID.ID_BLACK_JACK:
                _cs_Bj_control.onSvrBlackjackCtrlResponse(subProtocol, prt);
                break;
            // 輪盤
            case GAME_ID.ID_ROULETTE:
                _cs_roulette_control.onSvrRouletteCtrlResponse(subProtocol, prt);
                break;
            // 5Poker
            case GAME_ID.ID_5POKER:
                _cs_5Poker_control.onSvr5PokerCtrlResponse(subProtocol, prt);
                break;
            // 電子彈珠台
            case GAME_ID.ID_PACHISLOT:
                _cs_pachislot_control.onSvrPachiSlotCtrlResponse(subProtocol, prt);
                break;
            // 賽馬
            case GAME_ID.ID_HORSERACING_D:
                _cs_horseracing_control.onSvrHorseRacingCtrlResponse(subProtocol, prt);
                break;
           
            //經典拉霸
            case GAME_ID.ID_CRASSICLORTT:
                _cs_classic_control.onSvrGameCtrlResponse(subProtocol, prt);
                break;
        }
    }

    /// <summary>
    /// Reads a fixed layout. The two string lengths come early in the header, but the strings
    /// themselves are read last, after all fixed-size blocks, so the lengths are held in locals
    /// until then.
    /// </summary>
    protected void onFriendShareData(FlashResponseBase prt) {
        cs_friend_share_data fs_data = new cs_friend_share_data();

        fs_data.login_web_type = prt.readUnsignedShort();               // 0x02
        int len_login_web_UID = prt.readShort();
        fs_data.acc_ID = prt.readUint();                                // 0x06
        int len_nickname = prt.readShort();  
        fs_data.main_exp = prt.readDouble();                            // 0x10
        fs_data.money = prt.readDouble();                               // 0x20
        fs_data.ach_points = prt.readUint();                            // 0x30
        fs_data.logout_time = prt.readDouble();                         // 0x34
        // This double is read and thrown away only to move past its position, keeping later fields
        // aligned.
        prt.readDouble();                               // 0x3C
        fs_data.profileImage = prt.readUnsignedByte();
        // Twenty unsigned shorts and one unsigned byte are read and discarded. Only the read
        // position matters here.
        for (int i = 0; i < 20; ++i) {                                      // 20 * 2 = 40
            prt.readUnsignedShort();   // friend_data[i]                0x40
        }
        prt.readUnsignedByte();                 // 0x6C

        // Each of the ten records is a short, a byte, a short and a double, all discarded. The
        // loop only moves the reader to where the strings begin.
        for (int i = 0; i < 10; ++i) {                                      // 10 * 11 = 110
            prt.readUnsignedShort();   // lastDressTable[i] (17.17)     0x6D
            prt.readUnsignedByte();    // bonusCount[i] (173)            0x6F
            prt.readUnsignedShort();   // lastMoa_ID[i] (173)            0x70
            prt.readDouble();     // lastBonusTime[i] (17.17)       0x72
        }

        fs_data.login_web_UID = prt.readUTFBytes(len_login_web_UID);
        fs_data.nickname = prt.readUTFBytes(len_nickname);

        // The whole packet is read before this check, so parsing does not depend on whether the
        // social component is present.
        if (_cs_game_social) {
            _cs_game_social.onSvrFriendShareData(fs_data);
        }
    }

    protected void onLoadFriendShareFailed(FlashResponseBase prt) {
        cs_web_UID_info p = new cs_web_UID_info();
        // Reads account id, web type, then a length-prefixed UID. The length is kept on the info
        // object along with the decoded string.
        p.acc_id = prt.readUint();
        p.login_web_type = prt.readShort();
        p.strLenForRead_LoginWebUID = prt.readShort();
        p.login_web_UID = prt.readUTFBytes(p.strLenForRead_LoginWebUID);
        if (_cs_game_social) {
            _cs_game_social.onSvrLoadFriendShareFailed(p);
        }
    }

    protected void onUpdateAllItem(FlashResponseBase prt) {
        if (GameConfig.DEBUG)
            Debug.Log("更新全部道具");
        // Reads nothing from the packet. It only marks UPDATE_ALL_ITEM as received for the login
        // checker.
        _login_receive_checker.receiveDoneUPDATE_ALL_ITEM();
    }

    protected void onFriendOnlineUpdate(FlashResponseBase prt) {
        if (GameConfig.DEBUG)
            Debug.Log("收到更新的線上好友資訊");
        // The friend count is an unsigned short, so at most 65535 entries follow. Each entry is
        // read by readPacket_friendOnlineData, and null results are skipped.
        int friends_length = prt.readUnsignedShort();
        for (int i = 0; i < friends_length; ++i) {
            cs_friend_online_info data = null;
            data = readPacket_friendOnlineData(prt);
            if (data != null) {
                // A game_table_id of uint.MaxValue is passed as false; any other table id is
                // passed as true with the same data.
                if (data.game_table_id == uint.MaxValue) {
                    _cs_game_social.updateFriendOnlineData(false, data);
                } else {
                    _cs_game_social.updateFriendOnlineData(true, data);
                }
            }
        }
    }

    protected void onShopItemInfo(FlashResponseBase prt) {
        // The whole packet goes to the shop container, which does its own reading.
        _ShopItemContainer.receiveAllDataFromServer(prt);
    }

    protected void onOpenBuyIn(FlashResponseBase prt) {
        if (GameConfig.DEBUG)
            Debug.Log("開啟buyin視窗");
        // The double is read only to move to the error byte. Error code 0 stops the network send
        // state and queues the game-name base message. Non-zero codes do nothing here.
        prt.readDouble();
        int error_code = prt.readUnsignedByte();


        if (error_code == 0) {
            GameStateSubject.Instance.SubjectNotify(GameStateEvent.GAMSTATE_ERROR_CLOSENETWORKSEND);
            ArrayList _data = new ArrayList() {
                0,
                DefMessageBoxID.GAMENAME,
                false
            };
            _cs_g_message_manager.addMessage(MessageID.BASE, _data, MsgUniqueType.NORMAL);

        }
    }
}

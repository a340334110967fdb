/*
 * Decodes server replies for lotteries, clubs, chat channels, bingo and horse betting on the
 * partial cs_main, plus logout and launch-URL bonus helpers. Each handler reads fields from the
 * FlashResponseBase strictly in wire order, because reads are sequential and a skipped or
 * reordered read shifts every later field. Results either go into shared controllers (getCsBingo,
 * getCsLo, _cs_chat_manager, GambleData) or are packed into an ArrayList and sent through a
 * subject singleton; where a notify carries null or no payload, listeners read the controller
 * instead. Club replies are passed on unread to _cs_club_control with a numeric code. Several
 * bingo handlers depend on state set earlier, such as BetSelection, CurPage, GameState and the
 * current scene name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;
using UnityEngine.SceneManagement;
using Game.Gamble;
public partial class cs_main : cs_proc_base
{
    /// <summary>
    /// Flattens a betting-history reply into one ArrayList for LotteryWinPrize: four header values,
    /// then per bonus its ID, prize, total, bet count, that many sorted bet numbers and n sorted
    /// bonus IDs. The outer loop runs bonusCount times, and n only sets how many trailing bytes
    /// each bonus block has. Listeners must walk the list using betCount and n to find each block's
    /// start.
    /// </summary>
    protected void onLotteryBettingHistory(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryBettingHistory");
        // SelectedLotteryID, BettingID, BonusCount, N, N * [EachBonusID, EachBonusPrize, TotalPrize, BetCount, BetCount * [SelectedNums]]
        ArrayList arrayData = new ArrayList();
        // Entries are boxed as int, long or double according to the local they come from, and
        // unboxing needs that exact type, so a listener must cast each position to the matching
        // type.
        int selectedLotteryID = prt.readInt();
        arrayData.Add(selectedLotteryID);
        int bettingID = prt.readInt();
        arrayData.Add(bettingID);
        int bonusCount = prt.readC_BYTE();
        arrayData.Add(bonusCount);
        int n = prt.readC_BYTE();
        arrayData.Add(n);

        // These per-bonus arrays are filled only to be copied into arrayData; the list is the sole
        // output.
        long[] eachBonusID = new long[bonusCount];
        long[] eachBonusPrize = new long[bonusCount];
        double[] totalPrize = new double[bonusCount];
        int[] betCount = new int[bonusCount];
        int[][] selectedNums = new int[bonusCount][];
        int[][] currentBonusIDs = new int[bonusCount][];

        for (int i = 0; i < bonusCount; i++)
        {
            List<int> num_list = new List<int>();
            List<int> bonusID_list = new List<int>();
            eachBonusID[i] = prt.readC_DWORD();
            arrayData.Add(eachBonusID[i]);
            eachBonusPrize[i] = prt.readC_DWORD();
            arrayData.Add(eachBonusPrize[i]);
            // Stored as double, so the list holds a boxed double at this position, not a long.
            totalPrize[i] = prt.readC_DWORDLONG();
            arrayData.Add(totalPrize[i]);
            betCount[i] = prt.readC_BYTE();
            arrayData.Add(betCount[i]);

            selectedNums[i] = new int[betCount[i]];

            // Bet numbers are read before the bonus IDs, so this loop has to finish before the
            // next one starts reading.
            for (int j = 0; j < betCount[i]; j++)
            {
                selectedNums[i][j] = prt.readC_BYTE();
                num_list.Add(selectedNums[i][j]);
            }
            // The list gets the numbers in ascending order, not wire order: bytes 7, 3, 9 are
            // added as 3, 7, 9.
            num_list.Sort();
            for (int x = 0; x < num_list.Count; x++)
            {
                arrayData.Add(num_list[x]);
            }

            // Every bonus carries exactly n ID bytes, using the n read in the header.
            currentBonusIDs[i] = new int[n];
            for (int j = 0; j < n; j++)
            {
                currentBonusIDs[i][j] = prt.readC_BYTE();
                bonusID_list.Add(currentBonusIDs[i][j]);
            }
            bonusID_list.Sort();
            for (int x = 0; x < bonusID_list.Count; x++)
            {
                arrayData.Add(bonusID_list[x]);
            }
        }
        GameStateSubject.Instance.SubjectNotify((int)GameStateSubject.SUBJECT_TYPE.LotteryWinPrize, arrayData);

    }
    /// <summary>
    /// Stores the frequency chart in getCsLo before notifying, and the notify carries null, so
    /// LotteryFrequency listeners have to read the chart from getCsLo.
    /// </summary>
    protected void onLotteryFrequencyChart(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryFrequencyChart");
        long lotteryID = prt.readC_DWORD();
        int totalGames = prt.readInt();
        int n = prt.readC_BYTE();
        int[] list = new int[n];
        // The chart holds n ints; with n = 0 the array is empty and nothing more is read.
        for (int i = 0; i < list.Length; i++)
        {
            list[i] = prt.readInt();

        }

        instance.getCsLo.SetFrequencyChart(lotteryID, totalGames, n, list);
        GameStateSubject.Instance.SubjectNotify((int)GameStateSubject.SUBJECT_TYPE.LotteryFrequency, null);
    }
    /// <summary>
    /// Queues message 88 carrying the total bonus count, total prize and n, in that order; the
    /// handler makes no other state change.
    /// </summary>
    protected void onLotteryReward(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryReward");
        long totalBonusCount = prt.readC_DWORD();
        long totalPrizeWon = prt.readC_DWORDLONG();
        int n = prt.readC_BYTE();
        ArrayList arr_rewarData = new ArrayList();
        arr_rewarData.Add(totalBonusCount);
        arr_rewarData.Add(totalPrizeWon);
        arr_rewarData.Add(n);
        getCsMM.addMessage(88, arr_rewarData, MsgUniqueType.NORMAL);
    }
    // 俱樂部較正
    protected void onGetClubMembers(TcpNet.FlashResponseBase prt)
    {
        // Every club handler below passes the unread packet on, so _cs_club_control parses all
        // fields itself and the integer code is the only thing that tells the replies apart. The
        // codes do not follow declaration order (the success reply is 209 and the failure reply
        // 208), so match handlers by number, not by position.
        _cs_club_control.onSvrPacketRcv(205, prt);
    }
    protected void onGetClubMemberInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(206, prt);
    }
    protected void onCreateClubSuccess(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(209, prt);
    }
    protected void onGetSelfClubInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(207, prt);
    }
    protected void onCreateClubFailed(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(208, prt);
    }
    protected void onApplyClubForClubJoin(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(211, prt);
    }
    protected void onAddClubMemberResult(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(210, prt);
    }
    protected void onGetClubApplication(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(212, prt);
    }
    protected void onGetApplyPlayerData(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(213, prt);
    }
    protected void onQuitClub(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(214, prt);
    }
    protected void onDismissClub(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(215, prt);
    }
    protected void onModifyClubClass(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(216, prt);
    }
    protected void OnClubDonate(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(217, prt);
    }
    protected void OnClubLevelUp(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(218, prt);
    }
    protected void onClubApplySetting(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(219, prt);
    }
    protected void onGetRandomClubForJoin(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(220, prt);
    }
    protected void onGetClubPresidentInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(221, prt);
    }
    protected void onExpiredDismiss(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(222, prt);
    }
    protected void onClubJoinCoolDown(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(223, prt);
    }
    protected void onClubInvite(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(224, prt);
    }
    protected void onGetClubInvitation(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(225, prt);
    }
    protected void onGetInviteClubInfo(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(226, prt);
    }
    protected void OnModifyAnnouncement(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(227, prt);
    }
    protected void OnSearchClubByID(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(228, prt);
    }
    protected void OnGetPlayerInfoForClubInvite(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(229, prt);
    }
    protected void onIsClubSystemOpen(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(230, prt);
    }
    protected void onClubRankLadder(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(231, prt);
    }
    protected void OnClubRankAround(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(232, prt);
    }
    protected void OnHaveClubLadderReward(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(234, prt);
    }
    protected void OnGetClubLadderReward(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(235, prt);
    }
    protected void OnGetOneClubRank(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(237, prt);
    }
    protected void OnGetClubInvitatoinCount(TcpNet.FlashResponseBase prt)
    {
        _cs_club_control.onSvrPacketRcv(238, prt);
    }

    # region 聊天室較正
    /// <summary>
    /// Handles a message from a player at the same table. The text length is read before emotionID,
    /// but the text itself comes last, so the length must be kept until the final read.
    /// </summary>
    protected void onPrtSay(TcpNet.FlashResponseBase prt)
    {
        uint pNetID = prt.readUint();
        int nSeatID = prt.readInt();
        uint readLength = prt.readUnsignedShort();
        int emotionID = prt.readInt();
        string content = prt.readUTFBytes((int)readLength);

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("聊天室封包_收到同桌訊息  ," + "netID = " + pNetID + " ,nSeatID = " + nSeatID + " ,content = " + content + " ,emotionID = " + emotionID);
        }

        ArrayList _chatData = new ArrayList();
        // The first entry is the ChatServerType tag, which separates this layout (net ID, seat,
        // text, emotion) from the longer Chat layout built in onChat.
        _chatData.Add(cs_chat_manager.ChatServerType.PrtSay);
        _chatData.Add(pNetID);
        _chatData.Add(nSeatID);
        _chatData.Add(content);
        _chatData.Add(emotionID);

        // The chat manager stores the entry before listeners are notified with the same list.
        _cs_chat_manager.addNewChatWithNetID(_chatData);
        ChatSubject.Instance.SubjectNotify(ChatSubject.CHAT_NOTIFY_TYPE.SAY_ANS_CHAT, _chatData);
    }

    /// <summary>
    /// Handles a channel message. The three string lengths come before emotionID and the three
    /// strings follow in nickname, content, webUID order, so the lengths and the strings must stay
    /// in matching order.
    /// </summary>
    protected void onChat(TcpNet.FlashResponseBase prt)
    {
        int pType = prt.readC_BYTE();
        int pFaceIndex = prt.readC_BYTE();
        int pLoginType = prt.readUnsignedShort();
        // The account ID is read as a DWORD and then cast to int.
        int pAccID = (int)prt.readC_DWORD();
        int pNicknameLength = prt.readShort();
        int pContentLength = prt.readShort();
        int pWebUIDLength = prt.readShort();
        int emotionID = prt.readInt();
        string name = prt.readUTFBytes(pNicknameLength);
        string content = prt.readUTFBytes(pContentLength);
        string webUID = prt.readUTFBytes(pWebUIDLength);

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("聊天室封包_收到頻道訊息  ," + "type = " + pType + " ,faceIndex = " + pFaceIndex + " ,loginType = " + pLoginType + " ,accID = " + pAccID + " ,name = " + name + " ,content = " + content + " ,webUID = " + webUID + " ,emotionID = " + emotionID);
        }

        // Type 5 is the value onChannelEnter treats as the club channel; while ClubID is zero or
        // below, club messages are dropped before they reach the chat manager or any listener.
        if (_cs_chat_manager.ClubID <= 0 && pType == 5)
        {
            return;
        }

        ArrayList _chatData = new ArrayList();
        _chatData.Add(cs_chat_manager.ChatServerType.Chat);
        _chatData.Add(pType);
        _chatData.Add(pFaceIndex);
        _chatData.Add(pLoginType);
        _chatData.Add(pAccID);
        _chatData.Add(name);
        _chatData.Add(content);
        _chatData.Add(webUID);
        _chatData.Add(emotionID);

        // The list here has nine entries, led by the Chat tag; listeners index into it by
        // position.
        _cs_chat_manager.addNewChat(_chatData, false);
        ChatSubject.Instance.SubjectNotify(ChatSubject.CHAT_NOTIFY_TYPE.SAY_ANS_CHAT, _chatData);
    }

    /// <summary>
    /// Handles the reply to a channel join. Type 5 sets the club channel and always notifies
    /// success. Type 9 sets the language room and updates the chat status. Any other type reads
    /// only AckType and the type byte and does nothing else.
    /// </summary>
    protected void onChannelEnter(TcpNet.FlashResponseBase prt)
    {
        int AckType = prt.readShort();
        int type = prt.readC_BYTE();
        if (type == 5)
        {
            int clubID = prt.readInt();
            int clubroomid = prt.readInt();
            // Only clubID is passed to the chat manager; clubroomid is read just to consume its
            // field.
            _cs_chat_manager.onClubChennel(clubID);
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("俱樂部聊天封包_clubID = " + clubID);
            }
            ChatSubject.Instance.SubjectNotify(ChatSubject.CHAT_NOTIFY_TYPE.SAY_ANS_CLUB_SUCCESS, null);
        }
        else if (type == 9)// 頻道
        {
            int languateID = prt.readInt();
            int roomNum = prt.readInt();
            // A negative language or room ID is logged and ends the handler, so the channel,
            // status and listeners stay as they were.
            if (languateID < 0 || roomNum < 0)
            {
                Debug.LogError("聊天室封包_回傳頻道錯誤 AckType = " + AckType + "  ,type = " + type + "  ,languateID = " + languateID + "  , roomID = " + roomNum);
                return;
            }
            else
            {
                // The channel is recorded before the ack is checked, so a failed ack still leaves
                // the chosen language and room set.
                _cs_chat_manager.onSetChennel(type, languateID, roomNum);
                if (GameConfig.DEBUG)
                {
                    Debug.LogWarning("聊天室封包_回傳進入頻道訊息 AckType = " + AckType + "  ,type = " + type + "  ,languateID = " + languateID + "  , roomID = " + roomNum);
                }

                // A successful ack sets RoomFirst and notifies. A failed ack only moves the
                // status: Stop becomes RoomFirst and every other status becomes RoomNormal, with
                // no notification.
                if (_cs_chat_manager.checkEnterRoomResult(AckType) == true)
                {
                    _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomFirst;
                    ChatSubject.Instance.SubjectNotify(ChatSubject.CHAT_NOTIFY_TYPE.SAY_ANS_SUCCESS, null);
                }
                else
                {
                    if(_cs_chat_manager.Status == cs_chat_manager.ChatStatus.Stop)
                    {
                        _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomFirst;
                    }
                    else
                    {
                        _cs_chat_manager.Status = cs_chat_manager.ChatStatus.RoomNormal;
                    }                    
                }
            }
        }

    }

    /// <summary>
    /// Reads the whole leave reply before checking it, so the packet is fully consumed whatever the
    /// outcome.
    /// </summary>
    protected void onChannelLeave(TcpNet.FlashResponseBase prt)
    {
        int AckType = prt.readShort();
        int type = prt.readC_BYTE();
        int param1 = (int)prt.readInt();
        int param2 = (int)prt.readInt();
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("聊天室封包_回傳頻道錯誤/離開俱樂部 AckType = " + AckType + "  ,type = " + type + "  ,param1 = " + param1 + "  , param2 = " + param2);
        }
        // Only a successful ack for type 5 (club) turns off club chat and stops the icon
        // highlight; any other leave reply is only logged.
        if (_cs_chat_manager.checkEnterRoomResult(AckType) == true && type == 5)// 離開俱樂部結果
        {
            ChatSubject.Instance.SubjectNotify(ChatSubject.CHAT_NOTIFY_TYPE.CLUB_CHAT_Off, null);
            _cs_chat_manager.IsIconShine = false;
        }
    }

    /// <summary>
    /// Reports the state of each room in a language channel to listeners as language ID, room count
    /// and the raw state bytes.
    /// </summary>
    protected void onChannelState(TcpNet.FlashResponseBase prt)
    {
        int languageID = prt.readShort();
        int roomID = prt.readInt();
        // The length read here is discarded; roomID is what sets how many state bytes follow.
        prt.readC_StringLen();
        // roomID acts as a count: a value of 3 reads 3 state bytes, one per room.
        byte[] states = prt.readByteArray(roomID);
        string printStates = string.Empty;
        // The text is built even when DEBUG is off, but it is used only by the log below.
        for (int i = 0; i < states.Length; i++)
        {
            printStates += states[i] + "。 ";
        }

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("聊天室封包_頻道 languateID = " + languageID + "  ,roomNum = " + roomID + "  ,state = " + printStates);
        }

        ArrayList _chatData = new ArrayList();
        _chatData.Add(languageID);
        _chatData.Add(roomID);
        _chatData.Add(states);

        ChatSubject.Instance.SubjectNotify(ChatSubject.CHAT_NOTIFY_TYPE.LANGUATE_AND_ROOM_STATE, _chatData);
    }

    protected void onSilentTime(TcpNet.FlashResponseBase prt)
    {
        // The remaining mute time arrives as a DWORD and is cast to int before it is sent to
        // listeners.
        int remainTime = (int)prt.readC_DWORD();
        if (GameConfig.DEBUG)
        {
            Debug.Log("剩餘禁言時間 = " + remainTime);
        }
        ArrayList _chatData = new ArrayList();
        _chatData.Add(remainTime);

        ChatSubject.Instance.SubjectNotify(ChatSubject.CHAT_NOTIFY_TYPE.SILENT_TIME, _chatData);
    }
    #endregion
    public override void isGoOutsideScene(bool display)
    {
        _proc_manager.isGoOutsideScene(display);
    }
    /// <summary>
    /// Resets session state and drops the server connection. The net-close flag is cleared first,
    /// before disconnect runs.
    /// </summary>
    public void logout()
    {
        Debug.LogWarning("logout!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        _stateShowNetCloseMsgBox = false;

        // Asset bundle buffers, UI bundles and download flags are cleared so the next session
        // starts without bundles from this one.
        _cs_g_assetbundle_manager.clearBuffer();
        _cs_g_assetbundle_manager.clearUIAssetbundle();
        _cs_g_assetbundle_manager.resetDownloadFlag();

        // 重新設定狀態讓使用者有機會繼續領自己的File
        _cs_player_self_data.isFinishEnterLobby = false;
        _cs_player_self_data.CanRename = false;

        // The activity-list flag is reset so a later session starts with it false again.
        instance.isCloseActivityList = false;
        TcpNet.cs_net_agent.getInstance.disconnect(false);
    }

    /// <summary>
    /// Sends the "bs" bonus parameter from a launch URL to the server at most once for each
    /// distinct string. It returns early when the parameter is empty or the connection is down, and
    /// in those cases lastSentBonusString stays as it was, so a later call can still send it.
    /// </summary>
    private void checkUrlBonus()
    {
        if (_appCustomUrl.isLaunchedByURL)
        {
            string bonusStr = _appCustomUrl.GetParamByID("bs");
            if (bonusStr.Equals(string.Empty))
            {
                Debug.LogWarning("isLaunchByURL but bonusStr is empty.");
                return;
            }

            if (!_cs_net_agent.isConnected())
            {
                Debug.LogWarning("isLaunchByURL but connection to server is lost.");
                return;
            }

            // lastSentBonusString changes only after a send, so repeating the same string is
            // skipped while a new string from another launch is sent.
            if (!_appCustomUrl.lastSentBonusString.Equals(bonusStr))
            {
                cs_net_sender.getInstance.sendGetUrlBonus(bonusStr);
                _appCustomUrl.lastSentBonusString = bonusStr;
                Debug.Log("isLaunchByURL, send success, str: " + bonusStr);
            }
            else
            {
                Debug.LogWarning("isLaunchByURL command already sent. str: " + bonusStr);
            }
        }
        else if(GameConfig.DEBUG)
        {
            Debug.LogWarning("[checkUrlBonus] isLaunchByURL false.");
        }
    }

    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine. WaitForSeconds uses scaled time, so
    /// a time scale of zero holds the check back.
    /// </summary>
    public IEnumerator delayCheckUrlBonus(float howLong)
    {        
        yield return new WaitForSeconds(howLong);
        checkUrlBonus();
    }
    public void CheckFBAppIsOpen()
    {
        StartCoroutine(delayCheckFBAppIsOpen());
    }
    /// <summary>
    /// Waits one second, then opens the fan page only if IsGamePasueCallback is still false; if it
    /// has been set by then, nothing happens.
    /// </summary>
    public IEnumerator delayCheckFBAppIsOpen()
    {
        yield return new WaitForSeconds(1.0f);
        if (!GMethod.IsGamePasueCallback)// 如果不是使用者在App外處理自己事情
        {
            GMethod.gotoFanPage();
        }
    }

    #region bingo
    /// <summary>
    /// Handles a bingo group status packet. All six fields are read before any branching, so the
    /// packet is fully consumed even when the reply is ignored. In the lobby only the group ID and
    /// state go to listeners; elsewhere only the group matching BetSelection updates getCsBingo.
    /// </summary>
    private void onBingoInfo(TcpNet.FlashResponseBase prt)
    {
        int groupID = prt.readC_BYTE();
        int totalPlayers = prt.readC_int();
        int gameState = prt.readC_BYTE();
        int gameStateParam1 = prt.readC_int();
        int autoTimes = prt.readC_int();
        int autoCD = prt.readC_int();

        if (instance.getPM.scene_name == "_Lobby")
        {
            ArrayList data = new ArrayList();
            data.Add(groupID);
            data.Add(gameState);
            GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_LOBBY_INFO, data);
        }
        else
        {
            if (groupID != this.getCsBingo.BetSelection)
                return;

            // This compares the stored GameState with the new one before it is overwritten below,
            // so moving the two lines apart would break the check. A change from nonzero to 0
            // while in the bingo scene queues message 7977, then sends a cancel if cards were
            // bought or else goes back to the selection page.
            if (this.getCsBingo.GameState != 0 && gameState == 0 && instance.getPM.scene_name == "_InGameBingo")
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add(1);
                arrayList.Add(7977);
                arrayList.Add(false);
                instance.getCsMM.addMessage(1, arrayList, MsgUniqueType.NORMAL);

                if (this.getCsBingo.CardAmount != 0)
                {
                    // onBingoCancelCard handles the server reply and returns to the selection page
                    // there, so this branch does not change pages itself.
                    cs_net_sender_bingo.getInstance.SendBingoBuyCancel(this.getCsBingo.BetSelection);
                }
                else
                {
                    cs_bingo_main.getInstance.GotoSelectionPage();
                }
            }

            this.getCsBingo.GroupID = groupID;
            this.getCsBingo.TotalPlayers = totalPlayers;
            this.getCsBingo.GameState = gameState;
            this.getCsBingo.GameStateParam1 = gameStateParam1;
            this.getCsBingo.AutoTimes = autoTimes;
            this.getCsBingo.AutoCD = autoCD;
            // State is stored on every page, but listeners hear of it only while CurPage is 0.
            if (this.getCsBingo.CurPage != 0)
                return;
            GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_BASIC_INFO_CHANGE);
        }
    }

    private void onBingoBuy(TcpNet.FlashResponseBase prt)
    {
        int errorCode = prt.readC_BYTE();
        ArrayList data = new ArrayList();
        data.Add(errorCode);
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_BUY, data);
    }

    /// <summary>
    /// On return code 0 it goes back to the selection page and sets CardAmount to 0. If
    /// cs_bingo_main is missing, CardAmount keeps its value, so onBingoInfo would still take the
    /// cancel path.
    /// </summary>
    private void onBingoCancelCard(TcpNet.FlashResponseBase prt)
    {
        int returnCode = prt.readC_BYTE();
        ArrayList data = new ArrayList();
        if (returnCode == 0)
        {
            if (cs_bingo_main.getInstance != null)
            {
                cs_bingo_main.getInstance.GotoSelectionPage();
                this.getCsBingo.CardAmount = 0;
            }
        }
    }

    /// <summary>
    /// Rebuilds the player's cards and the drawn numbers, then calls InitGame. On the wire the draw
    /// count comes before the cards, but the drawn numbers come after all card data.
    /// </summary>
    private void onBingoGetCard(TcpNet.FlashResponseBase prt)
    {
        int ResultCode = prt.readC_int();
        double galleryNo = prt.readC_DWORDLONG();
        this.getCsBingo.PlayCards.Clear();
        int groupID = prt.readC_int();
        int gameState = prt.readC_BYTE();
        int cardNum = prt.readC_BYTE();
        int drawNum = prt.readC_BYTE();

        // DrawNumbers is assigned again below in every case; with drawNum 0 it ends up as an empty
        // array, not null.
        if (drawNum != 0)
            this.getCsBingo.DrawNumbers = null;

        double oriMyTotalPrize = prt.readC_DWORDLONG();
        Dictionary<int, cs_bingo_card_data> playerCards = new Dictionary<int, cs_bingo_card_data>();
        // Cards are keyed 0 to cardNum-1 in arrival order. Each card reads its ID, then one
        // number/itemType byte pair for each slot in data.bingoCard, so the slot count there must
        // match what the server sends.
        for (int i = 0; i < cardNum; i++)
        {
            cs_bingo_card_data data = new cs_bingo_card_data();
            data.cardID = prt.readC_DWORDLONG();
            for (int j = 0; j < data.bingoCard.Length; j++)
            {
                data.bingoCard[j] = new cs_bingo_content_data();
                data.bingoCard[j].number = prt.readC_BYTE();
                data.bingoCard[j].itemType = prt.readC_BYTE();
            }
            playerCards.Add(i, data);
        }

        this.getCsBingo.PlayCards = playerCards;

        ArrayList data1 = new ArrayList();
        data1.Add(ResultCode);
        data1.Add(galleryNo);
        data1.Add(groupID);
        data1.Add(gameState);
        data1.Add(oriMyTotalPrize);
        int[] drawList = new int[drawNum];
        for (int k = 0; k < drawList.Length; k++)
        {
            drawList[k] = prt.readC_BYTE();
        }
        this.getCsBingo.DrawNumbers = drawList;
        // InitGame runs only after both PlayCards and DrawNumbers are assigned, and before
        // listeners get BINGO_INGAME_GETCARD.
        this.getCsBingo.InitGame();

        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_GETCARD, data1);
    }

    private void onBingoNumberCall(TcpNet.FlashResponseBase prt)
    {
        // When CurPage is not 1, the handler returns before reading anything, so that called
        // number is never added to getCsBingo.
        if (this.getCsBingo.CurPage != 1)
            return;
        int retun = prt.readC_BYTE();
        int callNumber = prt.readC_BYTE();
        this.getCsBingo.AddNewNumber(callNumber);
        ArrayList data = new ArrayList();
        data.Add(retun);
        data.Add(callNumber);
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_NEW_NUMBER_CALL, data);
    }

    private void onBingoHitResponce(TcpNet.FlashResponseBase prt)
    {
        double galleryID = prt.readC_DWORDLONG();
        int status = prt.readC_BYTE();
        ArrayList data = new ArrayList();
        data.Add(galleryID);
        data.Add(status);
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_HIT, data);
    }

    /// <summary>
    /// Player names and web UIDs are fixed-width fields of 33 and 129 bytes. The list order differs
    /// from the wire order: playerID and prizeChange, read early, are added last.
    /// </summary>
    private void onBingoPlayerRank(TcpNet.FlashResponseBase prt)
    {
        int returnCode = prt.readC_int();
        int rank = prt.readC_int();
        double playerID = prt.readC_DWORDLONG();
        double prizeChange = prt.readC_DWORDLONG();
        uint faceIndex = prt.readC_DWORD();
        string nickname = prt.readUTFBytes(33);
        int talkAuthority = prt.readC_BYTE();
        string webUID = prt.readUTFBytes(129);
        ArrayList data = new ArrayList();
        data.Add(returnCode);
        data.Add(rank);
        data.Add(faceIndex);
        data.Add(nickname);
        data.Add(talkAuthority);
        data.Add(webUID);
        data.Add(playerID);
        data.Add(prizeChange);
        GameStateSubject.Instance.SubjectNotify((int)GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_PLAYER_RANK, data);
    }

    /// <summary>
    /// myTotalPrize is added to MyTotalPrize rather than replacing it, so two results of 500 and
    /// 300 leave MyTotalPrize 800 higher than before.
    /// </summary>
    private void onBingoRoundResult(TcpNet.FlashResponseBase prt)
    {
        double myRoundPrize = prt.readC_DWORDLONG();//该局彩金
        double myTotalPrize = prt.readC_DWORDLONG();//目前总彩金
        int myBets = prt.readC_int();
        ArrayList data = new ArrayList();
        data.Add(myRoundPrize);
        data.Add(myTotalPrize);
        data.Add(myBets);
        this.getCsBingo.AddToPlayerSelfRank(myBets);
        this.getCsBingo.MyTotalPrize += myTotalPrize;
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_ROUND_RESULT, data);
    }

    private void onBingoSlotSpin(TcpNet.FlashResponseBase prt)
    {
        int action = prt.readC_BYTE();
        double rotateParam = prt.readC_DWORDLONG();
        ArrayList data = new ArrayList();
        data.Add(action);
        data.Add(rotateParam);
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_SLOT_SPIN, data);
    }

    /// <summary>
    /// Both counts come first, then the use items, then the buy items; counts of 2 and 3 read 5
    /// ints, and the two arrays go to listeners in that order.
    /// </summary>
    private void onBingoAllItemInfo(TcpNet.FlashResponseBase prt)
    {
        int useItemNum = prt.readC_BYTE();
        int buyItemNum = prt.readC_BYTE();

        int[] useItems = new int[useItemNum];
        int[] buyItems = new int[buyItemNum];

        for (int i = 0; i < useItems.Length; i++)
        {
            useItems[i] = prt.readC_int();
        }

        for (int j = 0; j < buyItems.Length; j++)
        {
            buyItems[j] = prt.readC_int();
        }

        ArrayList data = new ArrayList();
        data.Add(useItems);
        data.Add(buyItems);

        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_GET_ITEMS, data);
    }

    /// <summary>
    /// A nonzero returnCode queues an error message and returns before the item ints are read.
    /// Success reads exactly ten ints into items.
    /// </summary>
    private void onBingoBuyItem(TcpNet.FlashResponseBase prt)
    {

        int result = prt.readC_BYTE();
        int returnCode = prt.readC_BYTE();
        int[] items = new int[10];
        if (returnCode != 0)
        {
            ArrayList arrayList = new ArrayList();
            arrayList.Add(0);
            // Each code from 1 to 3 adds its own text ID between the leading 0 and the trailing
            // false.
            switch (returnCode)
            {
                case 1:
                    arrayList.Add(40142);
                    break;
                case 2:
                    arrayList.Add(40141);
                    break;
                case 3:
                    arrayList.Add(40144);
                    break;
            }
            arrayList.Add(false);
            instance.getCsMM.addMessage(1, arrayList, MsgUniqueType.NORMAL);
            return;
        }

        for (int i = 0; i < items.Length; i++)
        {
            items[i] = prt.readC_int();
        }
        if (returnCode == 0)
        {
            ArrayList data = new ArrayList();
            data.Add(result);
            data.Add(items);
            GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_BUY_ITEM_INFO, data);
        }
    }

    /// <summary>
    /// Stores the item index and notifies with no payload, so listeners read ItemIndex from
    /// getCsBingo.
    /// </summary>
    private void onBingoNextItem(TcpNet.FlashResponseBase prt)
    {
        int itemIndex = prt.readC_BYTE();
        this.getCsBingo.ItemIndex = itemIndex;
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_NEXT_ITEM);
    }

    /// <summary>
    /// Processes per-card item effects. Each entry maps its card ID to a local card index and reads
    /// an action byte; actions 6 and 5 end the whole handler, leaving any later entries in the
    /// packet unread.
    /// </summary>
    private void onBingoUseItem(TcpNet.FlashResponseBase prt)
    {
        int totalGamesInRound = prt.readC_BYTE();
        for (int i = 0; i < totalGamesInRound; i++)
        {
            double gallery = prt.readC_DWORDLONG();
            int cardIndex = this.getCsBingo.GetBingoCardIndexByCardID(gallery);
            int actionID = prt.readC_BYTE();
            // Action 6 reads one new number, sets Helper, asks for the next item index, notifies
            // once and plays the remind sound.
            if (actionID == 6)
            {
                int newNumber = prt.readC_BYTE();
                this.getCsBingo.Helper = true;
                cs_net_sender_bingo.getInstance.SendBingoItemIndexRequest(this.getCsBingo.BetSelection);
                ArrayList data = new ArrayList();
                data.Add(cardIndex);
                data.Add(actionID);
                data.Add(newNumber);
                GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_USE_ITEM_INFO, data);
                this.getCsBingo.playSound(cs_bingo_control.soundType.Remind);
                return;
            }
            else if (actionID == 5)
            {
                // Action 5 clears the item cooldown flag, asks for the next item index and plays
                // the cooling sound, with no notification.
                this.getCsBingo.ItemsHaveColdDown = false;
                cs_net_sender_bingo.getInstance.SendBingoItemIndexRequest(this.getCsBingo.BetSelection);
                this.getCsBingo.playSound(cs_bingo_control.soundType.Cooling);
                return;
            }
            else
            {
                int amount = prt.readC_BYTE();
                // Other actions send one notification per replaced number: action 3 with amount 2
                // sends two notifications for the same card.
                for (int j = 0; j < amount; j++)
                {
                    int replacedNumber = prt.readC_BYTE();
                    ArrayList data = new ArrayList();
                    data.Add(cardIndex);
                    data.Add(actionID);
                    data.Add(replacedNumber);
                    GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_INGAME_USE_ITEM_INFO, data);
                }
            }
        }
    }

    /// <summary>
    /// Replaces Group_Info with a new list; each group reads a byte ID, an int player count, a byte
    /// state and a DWORD timer. Listeners get no payload and read Group_Info.
    /// </summary>
    private void onBingoLobbyInfo(TcpNet.FlashResponseBase prt)
    {
        int groupAmount = prt.readC_BYTE();
        List<cs_bingo_group_info> groupInfo = new List<cs_bingo_group_info>();

        for (int i = 0; i < groupAmount; i++)
        {
            cs_bingo_group_info data = new cs_bingo_group_info();
            data.GroupID = prt.readC_BYTE();
            data.Players = prt.readC_int();
            data.State = prt.readC_BYTE();
            data.Timer = prt.readC_DWORD();
            groupInfo.Add(data);
        }

        this.getCsBingo.Group_Info = groupInfo;
        LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.SUBJECT_TYPE.BINGO_LOBBYINFO_UPDATE);
    }

    private void onBingoGetNewPrize(TcpNet.FlashResponseBase prt )
    {
        int serialNo = prt.readC_int();
        int groupID = prt.readC_int();
        double newAssets = prt.readC_DWORDLONG();
        ArrayList data = new ArrayList();
        data.Add(serialNo);
        data.Add(groupID);
        data.Add(newAssets);
        GameStateSubject.Instance.SubjectNotify(GameStateSubject.SUBJECT_TYPE.BINGO_GET_NEW_PRIZE, data);
    }
    #endregion
    /// <summary>
    /// Ready 0 leaves horse racing: if connected, it sends client action 58 with the table type,
    /// clears the table and game IDs, sets the next scene to the lobby and loads it. Ready 1 sets
    /// playerState to 1 and starts a new game. Any other value does nothing.
    /// </summary>
    private void OnStartHorseRacing(TcpNet.FlashResponseBase prt)
    {
        int ready = prt.readByte();
        if (ready == 0)
        {
            if (cs_net_sender.getInstance.isNetConnected())
            {
                cs_net_sender.getInstance.sendClientAction(58, instance.getCsHorseRacing.tableType, 0);
                // next_scene is set before runScene("loadScene"), so the loader sees the lobby as
                // its target.
                instance.getPM.next_scene = "_Lobby";
                cs_player_self_data.getInstance.table_Info.game_table_id = 0;
                cs_player_self_data.getInstance.table_Info.game_id = 0;
                instance.getPM.runScene("loadScene");
            }
        }
        else if (ready == 1)
        {
            cs_player_self_data.getInstance.playerState = 1;
            if (cs_horsebet_main.getInstance != null)
            {
                cs_horsebet_main.getInstance.NewGameInit();
            }
        }
    }
    private void OnWHROpenTime(TcpNet.FlashResponseBase prt)
    {
    }
    /// <summary>
    /// Replaces horseNumber with exactly six unsigned-short IDs, then tells the bet screen, if
    /// open, to reload the horses.
    /// </summary>
    private void OnGambleHorseId(TcpNet.FlashResponseBase prt)
    {
        SingletonBase<GambleData>.Instance.horseNumber.Clear();
        string result = string.Empty;
        for (int i = 0; i < 6; i++)
        {
            int id = prt.readUnsignedShort();
            result += id + " ,";
            SingletonBase<GambleData>.Instance.horseNumber.Add(id);
        }
        if (cs_horsebet_main.getInstance != null)
        {
            cs_horsebet_main.getInstance.LoadHorseInfo();
        }
    }
    /// <summary>
    /// Stores the end time from an hour byte and a minute byte, then starts the countdown display
    /// if the bet screen is open.
    /// </summary>
    private void OnShowGambleNowTime(TcpNet.FlashResponseBase prt)
    {
        int hour = prt.readC_BYTE();
        int min = prt.readC_BYTE();
        SingletonBase<GambleData>.Instance.SetReciprocalEndTime(hour, min);
        cs_horsebet_main horsebet = cs_horsebet_main.getInstance;
        if (horsebet != null)
        {
            horsebet.StartShowGambleTime();
        }
    }
    /// <summary>
    /// Each of seven entries packs rank, ID, position and hot value in decimal digits. For
    /// 20000051234500248: rank = 2, the rest 51234500248 gives ID 5, the rest 1234500248 gives pos
    /// of about 123.45, and 248 gives hot 2.48.
    /// </summary>
    private void OnHorseRankHistory(TcpNet.FlashResponseBase prt)
    {
        for (int i = 1; i <= 7; ++i)
        {
            double winType = prt.readC_DWORDLONG();
            int rank = (int)(winType / System.Math.Pow(10d, 16d));
            winType %= System.Math.Pow(10d, 16d);
            int id = (int)(winType / System.Math.Pow(10d, 10d));
            winType %= System.Math.Pow(10d, 10d);
            // This division is not cast to int, so the lower digits remain as a small fraction of
            // pos.
            float pos = (float)(winType / System.Math.Pow(10d, 5d)) / 100f;
            winType %= System.Math.Pow(10d, 5d);
            float hot = (float)(winType / System.Math.Pow(10d, 0d)) / 100f;
            cs_horsebet_main horsebet = cs_horsebet_main.getInstance;
            if (horsebet != null)
            {
                horsebet.ShowHistory(i, rank, id, pos, hot);
            }
        }
    }
    /// <summary>
    /// Builds 21 keys ("1" to "6" for single horses, then "1|2" to "5|6" for the 15 pairs) and
    /// reads one unsigned short for each key, in that order.
    /// </summary>
    private void OnGambleOdds(TcpNet.FlashResponseBase prt)
    {
        var keys = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            string key = (i + 1).ToString();
            keys.Add(key);
        }
        for (int i = 1; i <= 5; i++)
        {
            for (int j = i + 1; j <= 6; j++)
            {
                string key = string.Format("{0}|{1}", i, j);
                keys.Add(key);
            }
        }
        for (int i = 0; i < keys.Count; i++)
        {
            int data = prt.readUnsignedShort();
            // The value is divided by 100 and rounded to one decimal place, so 1234 is stored as
            // 12.3.
            double val = data / 100f;
            SingletonBase<GambleData>.Instance.odds[keys[i]] = System.Math.Round(val, 1);
        }
        cs_horsebet_main horsebet = cs_horsebet_main.getInstance;
        if (horsebet != null)
        {
            horsebet.ShowOdds();
            horsebet.ShowHot();
        }
    }
}

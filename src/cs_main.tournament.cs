/*
 * Handles server push packets for daily quests, VIP level-ups, promotions, tournaments, the lucky
 * star, friend lookup, the coin bank and the lottery. Each handler reads fields from a
 * FlashResponseBase in the exact wire order, so any change to read order or width misaligns every
 * later field. Results are written into shared state (player self data, tournament data, coin bank
 * manager) or sent to subscribers through Subject notifications and the message manager.
 * Subscribers read those ArrayList payloads by position. Tournament reward and lucky-star messages
 * are not queued at once: a coroutine waits until no loading or horse-racing scene is active
 * before adding them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

using TcpNet;
using System.Text;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;

using Facebook.Unity;
using UnityEngine.SceneManagement;

//=============================================================================
public partial class cs_main : cs_proc_base {

    /// <summary>
    /// Reads a DWORD of mission points, then a BYTE count of quest records. Each record is BYTE
    /// index, WORD desc, BYTE status, BYTE received and WORD valid, stored into five parallel
    /// arrays that share the same index.
    /// </summary>
    protected void GetDayQuizInfo(TcpNet.FlashResponseBase prt)
    {
        int mission_points = (int)prt.readC_DWORD();
        int nCount = prt.readC_BYTE();

        // A zero or negative count logs and returns before any array is built, so no notification
        // is sent and the rest of the packet is left unread.
        if (nCount <= 0)
        {
            UnityEngine.Debug.LogError("cSize = " + nCount);
            return;
        }

        int[] mission_index = new int[nCount];
        int[] mission_desc = new int[nCount];
        int[] mission_status = new int[nCount];
        int[] received_count = new int[nCount];
        int[] valid_count = new int[nCount];

        // The five reads advance the packet cursor. Reordering or resizing any of them would shift
        // every later record.
        for (int i = 0; i < nCount; i++)
        {
            mission_index[i] = prt.readC_BYTE();
            mission_desc[i] = prt.readC_WORD();
            mission_status[i] = prt.readC_BYTE();
            received_count[i] = prt.readC_BYTE();
            valid_count[i] = prt.readC_WORD();
        }

        // Subscribers index these lists by position, as the arg markers show. This list holds only
        // the points.
        ArrayList ArrMissionPoint = new ArrayList { /*arg 0*/ mission_points };

        // Index 0 is the count and indexes 1 to 5 are the parallel arrays of that length.
        ArrayList ArrQuestInfo = new ArrayList
        {
            /*arg 0*/ nCount,
            /*arg 1*/ mission_index,
            /*arg 2*/ mission_desc,
            /*arg 3*/ mission_status,
            /*arg 4*/ received_count,
            /*arg 5*/ valid_count
        };

        // When the player asked for the quests, the panel is refreshed without conditions. Other
        // config panels are closed first, then the points are sent, then the full list.
        if (getInstance.DailyquestRequsetFromUser == true)
        {
            CommonSubject.Instance.SubjectNotify((int)MsgGameStateCode.CLOSE_ALL_CONFIG, null);
            DailyQuestSubject.Instance.SubjectNotify((int)MsgDailyQuestCode.MISSION_POINT_UPDATE ,ArrMissionPoint);
            DailyQuestSubject.Instance.SubjectNotify((int)MsgDailyQuestCode.ALL_QUEST_INFO_UPDATE, ArrQuestInfo);
        }
        else if (getInstance.DailyquestRequsetFromUser == false)
        {
            // Unrequested pushes surface the panel only if at least one mission has status 1. For
            // example, statuses {0,1,0} send all three notifications, while {0,0,0} send nothing.
            bool NeedShowQuestIcon = false;
            for (int i = 0; i < mission_status.Length; i++)
            {
                if (mission_status[i] == 1)
                {
                    NeedShowQuestIcon = true;
                }
            }

            if (NeedShowQuestIcon)
            {
                CommonSubject.Instance.SubjectNotify((int)MsgGameStateCode.CLOSE_ALL_CONFIG, null);
                DailyQuestSubject.Instance.SubjectNotify((int)MsgDailyQuestCode.MISSION_POINT_UPDATE, ArrMissionPoint);
                DailyQuestSubject.Instance.SubjectNotify((int)MsgDailyQuestCode.ALL_QUEST_INFO_UPDATE, ArrQuestInfo);
            }
        }
    }

    /// <summary>
    /// Single-quest delta: BYTE index, WORD desc and BYTE status are forwarded as a three-item
    /// list. No stored state is touched.
    /// </summary>
    protected void GetDayQuizInfoUpdate(TcpNet.FlashResponseBase prt)
    {
        int mission_index = prt.readC_BYTE();
        int mission_desc = prt.readC_WORD();
        int mission_status = prt.readC_BYTE();

        ArrayList ArrQuestInfoUpdate = new ArrayList
        {
            /*arg 0*/ mission_index,
            /*arg 1*/ mission_desc,
            /*arg 2*/ mission_status
        };

        DailyQuestSubject.Instance.SubjectNotify((int)MsgDailyQuestCode.ONE_QUEST_INFO_UPDATE, ArrQuestInfoUpdate);
    }

    /// <summary>
    /// Reads no fields from the packet. It queues message 52 and refreshes the VIP texture. Then,
    /// if VIP slots are open in the config, it checks which server-opened VIP machines this
    /// level-up just unlocked.
    /// </summary>
    public void onVipLevelUp(TcpNet.FlashResponseBase prt)
	{
		_cs_g_message_manager.addMessage( 52 , null , MsgUniqueType.NORMAL );
        getCsCBManager.doUpdateVipTexture();

        if (!GameConfig.VIPSLOTS_OPEN) { return; }

        cs_xml_data xml = cs_xml_data.getInstance;

        // Each listed machine ID is looked up in the XML slot data. IDs with no slot data are
        // skipped.
        for (int i = 0; i < DefSlotID.SERVER_OPEN_VIP_MACHINE.Count; i++)
        {
            cs_slots_data_xml slotData = xml.getSlotData(DefSlotID.SERVER_OPEN_VIP_MACHINE[i]);

            if (slotData != null)
            {
                int vipRequestLevel = slotData.getVipLevel;
                int newLevel = this._cs_player_self_data.vip_level;
                int oldLevel = this._cs_player_self_data.vip_level_old;

                // Only a threshold crossing notifies. With a required level of 3, old level 2 and
                // new level 4 fire, but old 3 and new 4 do not. This relies on vip_level and
                // vip_level_old already being set on the player data.
                if (oldLevel < vipRequestLevel && newLevel >= vipRequestLevel)
                {
                    // Each crossed machine gets its own message 54 carrying its ID, plus a
                    // separate lobby notification carrying its bet.
                    ArrayList args = new ArrayList();
                    args.Add(slotData.getID);
                    _cs_g_message_manager.addMessage(54, args, MsgUniqueType.NORMAL);

                    ArrayList args2 = new ArrayList();
                    args2.Add(slotData.getBet);
                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableMsgCode.ON_VIP_LEVELUP, args2);
                }
            }
        }
    }

    /// <summary>
    /// Stores the server's maximum VIP level in _vipMaxLv. No notification is sent.
    /// </summary>
    protected void onSetVipMaxLevel(TcpNet.FlashResponseBase prt)
    {
        _vipMaxLv = (int)prt.readC_DWORD();
    }

    protected void onPromoEventAccuIncAccu(TcpNet.FlashResponseBase prt)
	{
		// State, type and count are passed to the activity manager as an object array in read
		// order.
		int nState = prt.readC_BYTE();
		int nType = prt.readC_BYTE();
		int nCount = prt.readC_WORD();
        _cs_activity_manager.updateData(new object[] { nState, nType, nCount });
	}

	protected void onShares(TcpNet.FlashResponseBase prt)
	{
		// The fields are read as money (DWORDLONG held as a double), count, two ticket bytes and
		// type. They are sent in a different order: type, tickets, golden tickets, count, money.
		double nMoney = prt.readC_DWORDLONG();
		int nCount = (int)prt.readC_DWORD();
		int nTickets = prt.readC_BYTE();
		int nGoldenTickets = prt.readC_BYTE();
		int nType = prt.readC_BYTE();

        var args = new ArrayList();
        args.Add(nType); args.Add(nTickets); args.Add(nGoldenTickets); args.Add(nCount); args.Add(nMoney);

        CommonSubject.Instance.SubjectNotify((int)MsgStateCode.RES_SHARES_END, args);
	}

	protected void onGID(TcpNet.FlashResponseBase prt)
	{
		// The account ID and callback token are DWORDs, followed by a short length and that many
		// UTF-8 bytes.
		uint nAccid = prt.readC_DWORD();


		uint callback = prt.readC_DWORD();

		int size = prt.readShort();
		string gid = prt.readUTFBytes(size);

		// The string is stored on the player only when the account is the local player. The
		// callback below runs in every case, with the account and the string.
		if (nAccid == _cs_player_self_data.full_show_info.accID)
		{
			_cs_player_self_data.GID = gid;
		}

		cs_gid_callback.GetInstance.OnCallBack(callback, nAccid, gid);
	}

	protected void onSTEventData (TcpNet.FlashResponseBase prt)
	{
		// A byte of 1 means true and any other value means false.
		bool bEvent = prt.readByte() == 1 ? true : false;
		int uniqueActID = (int)prt.readC_DWORD();
		int spinTimes = prt.readC_int();

		// The flag, activity ID and spin count go to the turntable opener in read order.
		_cs_activity_manager.openActivityTurntable(new object[] {bEvent,uniqueActID,spinTimes });
    }

	protected void onVIPLimitedTimeSaleData(TcpNet.FlashResponseBase prt)
	{
		// Writes the limited-time sale fields straight into player self data.
		// checkActivityTimedOffer runs last, so it sees the new values.
		this._cs_player_self_data.vipRank = prt.readC_BYTE();
		this._cs_player_self_data.bonusMoney = (int)prt.readC_DWORD();
		this._cs_player_self_data.eventActive = prt.readC_BYTE() == 1 ? true : false;
		this._cs_player_self_data.count = prt.readC_WORD();
		// The array is sized from the WORD count, and exactly that many DWORDs follow. A count of
		// 0 gives an empty array.
		this._cs_player_self_data.leftTime = new int[this._cs_player_self_data.count];

		for(int i = 0; i < this._cs_player_self_data.count; i++)
		{
			this._cs_player_self_data.leftTime[i] = (int)prt.readC_DWORD();
		}
			
		//記錄接收時間來相互換算目前實際剩餘時間
		this._cs_player_self_data.updateTime = DateTime.UtcNow;

		_cs_activity_manager.checkActivityTimedOffer();
	}

	protected void onLotteryTicketInfo(TcpNet.FlashResponseBase prt)
	{
		UnityEngine.Debug.Log ("onLotteryTicketInfo");

		// Reads a level byte and a count byte. A count of 0 or less returns before anything is
		// collected.
		int nLv = prt.readC_BYTE ();
		int nCount = prt.readC_BYTE ();

		if (nCount <= 0)
			return;

		var fLeftTime = new double[nCount];

		// Each left time is a double and is logged as it is read.
		for(int i = 0; i < nCount; i++)
		{
			fLeftTime [i] = prt.readDouble ();
			UnityEngine.Debug.Log (i+" : "+fLeftTime [i]);
		}

        _cs_activity_manager.collectActivity(new object[] { nLv, fLeftTime });
    }

    protected void onTournamentInfo(TcpNet.FlashResponseBase prt)
    {
        // The shared header is game ID, last score, tournament time and event time. Only
        // tournamentTime is stored on the tournament data; the rest go to subscribers.
        int gameID = prt.readC_WORD();
        double lastScore = prt.readC_DWORDLONG();
        int tournamentTime = prt.readC_int();
        double event_time = prt.readDouble();
        _cs_tournament_data.tournamentTime = tournamentTime;

        // The type byte selects a guild tail (0) or a person tail (1). Any other value reads no
        // tail, so subscribers get only five items.
        int type = prt.readC_BYTE();
        // Payload order is gameID, lastScore, tournamentTime, event_time, type, then one club or
        // person data object.
        ArrayList args = new ArrayList();
        args.Add(gameID);
        args.Add(lastScore);
        args.Add(tournamentTime);
        args.Add(event_time);
        args.Add(type);
        switch(type)
        {
            case 0:
                //公會
                uint guildIndex = prt.readC_DWORD();//DWORD
                // Guild tail: a DWORD index, two WORDs, a DWORD leader ID, then a WORD length
                // followed by that many UTF-8 bytes of name.
                UInt16 WordGuildLogo = prt.readUnsignedShort(); //WORD
                UInt16 Background = prt.readUnsignedShort(); //WORD
                UInt64 LeaderID = prt.readC_DWORD(); //DWORD
                UInt16 i_size = prt.readUnsignedShort(); //WORD
                string nickname = prt.readUTFBytes(i_size);//UTF8
                args.Add(new cs_tournament_club_data(guildIndex, WordGuildLogo, Background, LeaderID, i_size, nickname));
                break;
            case 1:
                //個人
                uint id = prt.readC_DWORD();
                // The person nickname is a fixed 33-byte field with no length prefix. The icon URL
                // that follows is WORD-length-prefixed.
                string nickName = prt.readUTFBytes(33);//UTF8(33) 
                int iconType = prt.readC_BYTE();
                ushort iconData = prt.readUnsignedShort();
                string iconUrl = prt.readUTFBytes(iconData);
                args.Add(new cs_tournament_person_data(id, nickName, iconType, iconData, iconUrl));
                break;
        }
        // The current tournament entry is broadcast but not stored, apart from tournamentTime
        // above.
        TournamentSubject.Instance.SubjectNotify((int)TournamentSubjectMsg.UPDATE_NOW_DATA, args);
    }

    protected void onTournamentSelf(TcpNet.FlashResponseBase prt)
    {
        //[B_2_C] CPacket_TournamentSelf
        double score = prt.readDouble();
        // This packet uses plain readDouble and readInt rather than the C_ readers used elsewhere.
        // The widths must match the server layout.
        int spin_time = prt.readInt();
        int totalCount = prt.readInt();
        double Reward_Coin = prt.readDouble();
        int rank = prt.readInt();
        int remainCount = prt.readInt();

        // Convert.ToBoolean on a bool returns it unchanged. A byte of 1 is true and anything else
        // is false.
        bool Has_Doubler = System.Convert.ToBoolean(prt.readC_BYTE() == 1 ? true : false);
        bool Has_Luckystar = System.Convert.ToBoolean(prt.readC_BYTE() == 1 ? true : false);

        if(GameConfig.DEBUG)
            Debug.LogWarning("競賽排行更新自己...score:" + score+", 轉數 = " + spin_time + " / "+ totalCount + ",  積分加倍 = " + Has_Doubler + ",  幸運星效果 = " + Has_Luckystar);

        // Eight items in read order. Subscribers of UPDATE_PLAYER_DATA index them by position.
        ArrayList args = new ArrayList();
        args.Add(score);
        args.Add(spin_time);
        args.Add(totalCount);
        args.Add(Reward_Coin);
        args.Add(rank);
        args.Add(remainCount);
        args.Add(Has_Doubler);
        args.Add(Has_Luckystar);

        TournamentSubject.Instance.SubjectNotify((int)TournamentSubjectMsg.UPDATE_PLAYER_DATA, args);
    }

    protected void onTournamentRank(TcpNet.FlashResponseBase prt)
    {
        // The byte read into type is used as the number of rank entries that follow.
        int gameID = prt.readC_WORD();
        int type = prt.readUnsignedByte();
        if(GameConfig.DEBUG)
            Debug.Log("競賽排行更新...type:" + gameID + ",  資料筆數:" + type);
        // Each entry has a fixed header (score, rank, used and total spins, tail type) and a guild
        // or person tail laid out as in onTournamentInfo.
        cs_tournament_rank_data[] tournamentRankData = new cs_tournament_rank_data[type];
        for (int i = 0; i < type; i++)
        {
            cs_tournament_rank_data data = new cs_tournament_rank_data();

            data.Score = prt.readDouble();
            data.Rank = prt.readInt();
            data.UsedSpins = prt.readInt();
            data.TotalSpins = prt.readInt();
            // A tail type other than 0 or 1 reads nothing more, leaving both ClubData and
            // PersonData unset for that entry.
            data.DataTpye = prt.readUnsignedByte();
            switch (data.DataTpye)
            {
                case 0:
                    //公會
                    uint guildIndex = prt.readC_DWORD();//DWORD
                    UInt16 WordGuildLogo = prt.readUnsignedShort(); //WORD
                    UInt16 Background = prt.readUnsignedShort(); //WORD
                    UInt64 LeaderID = prt.readC_DWORD(); //DWORD
                    UInt16 i_size = prt.readUnsignedShort(); //WORD
                    string nickname = prt.readUTFBytes(i_size);//UTF8
                    data.ClubData = new cs_tournament_club_data(guildIndex, WordGuildLogo, Background, LeaderID, i_size, nickname);
                    break;
                case 1:
                    //個人
                    uint id = prt.readC_DWORD();
                    string nickName = prt.readUTFBytes(33);//UTF8(33) 
                    int iconType = prt.readUnsignedByte();
                    ushort iconData = prt.readUnsignedShort();
                    string iconUrl = prt.readUTFBytes(iconData);
                    data.PersonData = new cs_tournament_person_data(id, nickName, iconType, iconData, iconUrl);
                    break;
            }
            tournamentRankData[i] = data;
            if(GameConfig.DEBUG)
                Debug.Log("競賽排行更新_分數:" + tournamentRankData[i].Score + ",   排行:" + tournamentRankData[i].Rank);
        }
        // An empty list returns before writing, so tournamentType and tournamentRankInfo keep
        // their previous values.
        if(type == 0)
        {
            return;
        }
        _cs_tournament_data.tournamentType = gameID;
        _cs_tournament_data.tournamentRankInfo = tournamentRankData;
    }

    protected void onTournamentReward(TcpNet.FlashResponseBase prt)
    {
        // Reads type, game ID, rank, reward and bonus coins, the luck ratio and the final coins.
        // The message is not queued here; it goes through checkMessageDelay as kind 0.
        int type = prt.readUnsignedByte();
        int gameID = prt.readC_WORD();
        int rank = (int)prt.readC_DWORD();
        double rewardCoin = prt.readC_DWORDLONG();
        double bonusCoin = prt.readC_DWORDLONG();
        double luckRatio = prt.readDouble();
        double finalCoin = prt.readC_DWORDLONG();

        if(GameConfig.DEBUG)
            Debug.LogWarning("競賽結束名次獎金...type:" + gameID + ",  名次:" + rank + ",  獎金:" + rewardCoin + ",  加成後獎金:" + bonusCoin + ",  幸運星加成" + luckRatio + ",  最後加總 = " + finalCoin);
        // Seven items in read order. Index 0 is the type byte.
        ArrayList param = new ArrayList();
        param.Add(type);
        param.Add(gameID);
        param.Add(rank);
        param.Add(rewardCoin);
        param.Add(bonusCoin);
        param.Add(luckRatio);
        param.Add(finalCoin);

        StartCoroutine(checkMessageDelay(param, 0));
    }

    /// <summary>
    /// Polls once per second while the active scene is "_Loading" or "_InGameHorseRacing", or while
    /// horse racing is not in the foreground. It then dispatches by type. If no wait is needed, it
    /// dispatches at once inside StartCoroutine.
    /// </summary>
    IEnumerator checkMessageDelay(ArrayList args, int type)
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("checkMessageDelay");
        
        //跳轉遊戲時會有短暫畫面去讀取資料，如果剛好在此時domessage會導致訊息被系統清掉，因此需等待過程中的遊戲端ID跟目前在執行的ID對照
        string activeSceneName = SceneManager.GetActiveScene().name;

        while (activeSceneName == "_Loading" || activeSceneName == "_InGameHorseRacing"
            || !_cs_horseracing_control.IsForeground)
        {
            yield return new WaitForSeconds(1f);
            activeSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            if (GameConfig.DEBUG)
                Debug.Log("wait loading...");
        }
        // Dispatch happens only after the loop exits, so a reward that arrives during a scene
        // change is held until that scene has loaded.
        callTournamentRewardMessage(args, type);
    }
    /// <summary>
    /// Kind 0 queues message 53 under TOURNAMENT uniqueness, and kind 1 queues 102 under
    /// TOURNAMENT_STAR. Any other kind queues nothing.
    /// </summary>
    void callTournamentRewardMessage(ArrayList param, int type)
    {
        switch (type)
        {
            case 0:
                getInstance.getCsMM.addMessage(53, param, MsgUniqueType.TOURNAMENT);
                break;
            case 1:
                param[0] = _luckystar_timer_remain_sec;//因為需要延遲才顯示訊息，所以將數值直接更新為遞減值。
                getInstance.getCsMM.addMessage(102, param, MsgUniqueType.TOURNAMENT_STAR);
                break;
        }
            
    }

    protected void onTournamentSelfInfo(TcpNet.FlashResponseBase prt)
    {
        //[S_2_C] 玩家於公會競賽排行榜中更新自己資訊
        int type = prt.readUnsignedShort();

        // Reads a WORD type, then the game ID as a four-byte int, unlike the WORD game ID in the
        // other tournament packets.
        int gameID = prt.readInt();

        //Type值：0: 公會  1:個人
        int typeGuildOrPerson = prt.readC_BYTE();

        double score = prt.readDouble();

        // Rank arrives as a double and is forwarded as one.
        double rank = prt.readDouble();

        ushort iSize = prt.readUnsignedShort();

        // The name is WORD-length-prefixed. The length itself is not forwarded, so the payload has
        // six items.
        string guildName = prt.readUTFBytes(iSize);
        ArrayList args = new ArrayList();
        args.Add(type);
        args.Add(gameID);
        args.Add(typeGuildOrPerson);
        args.Add(score);
        args.Add(rank);
        args.Add(guildName);

        TournamentSubject.Instance.SubjectNotify((int)TournamentSubjectMsg.UPDATE_PLAYER_TOTLE_DATA, args);
    }

    protected void onTournamentOverRall(TcpNet.FlashResponseBase prt)
    {

        // Final standings: a count byte, then entries whose integer fields use readC_int. Tails
        // are laid out as in the rank handlers.
        int i_Count = prt.readC_BYTE();
        cs_tournament_rank_data[] s_data = new cs_tournament_rank_data[i_Count];
        for (int i = 0; i < i_Count; i++)
        {

            s_data[i] = new cs_tournament_rank_data();
            s_data[i].Score = prt.readDouble();
            s_data[i].Rank = prt.readC_int();
            s_data[i].UsedSpins = prt.readC_int();
            s_data[i].TotalSpins = prt.readC_int();
            // This log is not gated by GameConfig.DEBUG, so it runs for every entry.
            Debug.Log("onTournamentOverRall :" + s_data[i].UsedSpins + " / " + s_data[i].TotalSpins);
            s_data[i].DataTpye = prt.readC_BYTE();

            switch (s_data[i].DataTpye)
            {
                case 0:
                    //公會
                    uint guildIndex = prt.readC_DWORD();//DWORD
                    UInt16 WordGuildLogo = prt.readUnsignedShort(); //WORD
                    UInt16 Background = prt.readUnsignedShort(); //WORD
                    UInt64 LeaderID = prt.readC_DWORD(); //DWORD
                    UInt16 i_size = prt.readUnsignedShort(); //WORD
                    string nickname = prt.readUTFBytes(i_size);//UTF8
                    s_data[i].ClubData = new cs_tournament_club_data(guildIndex, WordGuildLogo, Background, LeaderID, i_size, nickname);
                    break;
                case 1:
                    //個人
                    uint id = prt.readC_DWORD();
                    string nickName = prt.readUTFBytes(33);//UTF8(33) 
                    int iconType = prt.readUnsignedByte();
                    ushort iconData = prt.readUnsignedShort();
                    string iconUrl = prt.readUTFBytes(iconData);
                    s_data[i].PersonData = new cs_tournament_person_data(id, nickName, iconType, iconData, iconUrl);
                    break;
            }
        }


        // Unlike the rank handlers, a zero count still notifies, with a count of 0 and an empty
        // array.
        ArrayList args = new ArrayList();
        args.Add(i_Count);
        args.Add(s_data);

        TournamentSubject.Instance.SubjectNotify((int)TournamentSubjectMsg.UPDATE_TOURNAMENT_OVER_DATA, args);
    }

    protected void onTournamenrClubRank(TcpNet.FlashResponseBase prt)
    {
        // Same wire layout as onTournamentRank, but results go to tournamentRankInfoInClub. Both
        // handlers write tournamentType, so the last one to receive data sets it.
        int gameID = prt.readC_WORD();
        int type = prt.readUnsignedByte();
        if (GameConfig.DEBUG)
            Debug.LogError("競賽排行更新...type:" + gameID + ",  資料筆數:" + type);
        cs_tournament_rank_data[] tournamentRankData = new cs_tournament_rank_data[type];
        for (int i = 0; i < type; i++)
        {
            cs_tournament_rank_data data = new cs_tournament_rank_data();

            data.Score = prt.readDouble();
            data.Rank = prt.readInt();
            data.UsedSpins = prt.readInt();
            data.TotalSpins = prt.readInt();
            data.DataTpye = prt.readUnsignedByte();
            switch (data.DataTpye)
            {
                case 0:
                    //公會
                    uint guildIndex = prt.readC_DWORD();//DWORD
                    UInt16 WordGuildLogo = prt.readUnsignedShort(); //WORD
                    UInt16 Background = prt.readUnsignedShort(); //WORD
                    UInt64 LeaderID = prt.readC_DWORD(); //DWORD
                    UInt16 i_size = prt.readUnsignedShort(); //WORD
                    string nickname = prt.readUTFBytes(i_size);//UTF8
                    data.ClubData = new cs_tournament_club_data(guildIndex, WordGuildLogo, Background, LeaderID, i_size, nickname);
                    break;
                case 1:
                    //個人
                    uint id = prt.readC_DWORD();
                    string nickName = prt.readUTFBytes(33);//UTF8(33) 
                    int iconType = prt.readUnsignedByte();
                    ushort iconData = prt.readUnsignedShort();
                    string iconUrl = prt.readUTFBytes(iconData);
                    data.PersonData = new cs_tournament_person_data(id, nickName, iconType, iconData, iconUrl);
                    break;
            }
            tournamentRankData[i] = data;
            if(GameConfig.DEBUG)
                Debug.Log("競賽排行更新_分數:" + tournamentRankData[i].Score + ",   排行:" + tournamentRankData[i].Rank);
        }
        // An empty list returns and leaves the stored club ranking and tournamentType unchanged.
        if (type == 0)
        {
            return;
        }
        _cs_tournament_data.tournamentType = gameID;
        _cs_tournament_data.tournamentRankInfoInClub = tournamentRankData;
    }

    protected void onTournamentSpinFinish(TcpNet.FlashResponseBase prt)
    {
        // The game ID is read to advance the cursor. Only rank and win coins go into message 101.
        int game_id= prt.readC_WORD();
        int Rank = prt.readInt();
        double winCoin = prt.readDouble();
        ArrayList param = new ArrayList();
        param.Add(Rank);
        param.Add(winCoin);
        getInstance.getCsMM.addMessage(101, param, MsgUniqueType.TOURNAMENT);
    }

    protected void onTournamentLuckyStarInfo(TcpNet.FlashResponseBase prt)
    {
        //cState: BYTE // 0:關閉 1:開啟 2:配對中 3:配對成功  4:失敗
        //nRemainderSec 剩餘秒数: UINT(完成配對後起算加成效果時間)

        int cState = prt.readC_BYTE();
        // The remaining seconds are a DWORD cast to int.
        int nRemainderSec = (int)prt.readC_DWORD();
        // The table rate is read here only for the debug log.
        float tournamentLuckystarRate = cs_xml_data.getInstance.getTournamentLuckystarRate();
        _cs_tournament_data.LuckyStarState = cState;
        // State and remaining seconds are stored before the message check, because
        // callTournamentLuckyStarMessage reads LuckyStarState.
        setRemainSec_luckystar(nRemainderSec);

        // The message opens only if it is not already open, a call was requested, and the state is
        // 2 or 3. IsMessageOpen is set and IsCallMessage cleared first, so a repeat push falls to
        // the mark update instead of queuing again.
        if (!_cs_tournament_data.IsMessageOpen && _cs_tournament_data.IsCallMessage && (cState == 2 || cState == 3))
        {
            _cs_tournament_data.IsMessageOpen = true;
            _cs_tournament_data.IsCallMessage = false;
            callTournamentLuckyStarMessage();
        }
        else
        {
            // In every other case, subscribers get only the remaining seconds, to update the
            // lucky-star mark.
            ArrayList args = new ArrayList();
            args.Add(nRemainderSec);

            TournamentSubject.Instance.SubjectNotify((int)TournamentSubjectMsg.UPDATE_LUCKATSTAR_MARK, args);
        }
        if (GameConfig.DEBUG)
            Debug.LogWarning("應求_幸運星狀態(main) = " + cState + ",  剩餘時間 = " + nRemainderSec + ",  幸運星倍率(讀表) = " + tournamentLuckystarRate);
    }

    void callTournamentLuckyStarMessage()
    {
        // A timer of zero or less queues nothing.
        if (_luckystar_timer_remain_sec <= 0)
            return;

        // States 2 and 3 queue a deferred message carrying the remaining seconds and the table
        // rate, through checkMessageDelay kind 1. Other states do nothing.
        if (_cs_tournament_data.LuckyStarState == 2 || _cs_tournament_data.LuckyStarState == 3)
        {
            ArrayList param = new ArrayList();
            param.Add(_luckystar_timer_remain_sec);
            param.Add(cs_xml_data.getInstance.getTournamentLuckystarRate());
            StartCoroutine(checkMessageDelay(param, 1));
        }
    }

    /// <summary>
    /// Maps one game ID to another: 5→10000, 4→20000, 9→30000, 11→60000, 15→70000, 16→80000. Any
    /// other ID returns -1, which callers must treat as no mapping.
    /// </summary>
    int getOtherGameID(int _gameID)
    {
        int otherGameID = -1;
        switch (_gameID)
        {
            case 5:
                otherGameID = 10000;
                break;
            case 4:
                otherGameID = 20000;
                break;
            case 9:
                otherGameID = 30000;
                break;
            case 11:
                otherGameID = 60000;
                break;
            case 15:
                otherGameID = 70000;
                break;
            case 16:
                otherGameID = 80000;
                break;
            default:
                if (GameConfig.DEBUG)
                    Debug.Log("error gameID!!: " + _gameID);
                break;
        }

        return otherGameID;
    }

    protected void onPushIDRegType(TcpNet.FlashResponseBase prt)
    {
        // Reads one int status and changes no state. In debug builds each known code is logged;
        // unlisted codes log nothing.
        int type = prt.readInt();
        if (GameConfig.DEBUG)
        {
            switch (type)
            {
                case 1:
                    Debug.Log("PushID 註冊中");
                    break;
                case 0:
                    Debug.Log("PushID 註冊完成");
                    break;
                case 2:
                    Debug.Log("DB 插入 PushID 失敗");
                    break;
                case 3:
                    Debug.Log("DB 更新 PushID 失敗");
                    break;
                case 4:
                    Debug.Log("HTTP 連線 PushService 失敗");
                    break;
                case 14:
                    Debug.Log("PushID 沒有執行註冊");
                    break;
                case 11:
                    Debug.Log("PushID 加入群組失敗");
                    break;
                case 8:
                    Debug.Log("PushID iOS 註冊失敗");
                    break;
                case 7:
                    Debug.Log("PushID Android 註冊失敗");
                    break;
            }
        }
    }

	/// <summary>
	/// 顯示目標玩家
	/// </summary>
	/// <param name="prt">Prt.</param>
	protected void onSearchFriend(TcpNet.FlashResponseBase prt)
	{
		// Profile reply: the two string lengths come early among the fixed fields, but the strings
		// themselves are at the end of the packet.
		cs_friend_share_data friend_info = new cs_friend_share_data ();

		// 玩家請求查詢回覆[S_2_C]
		friend_info.login_web_type = prt.readUnsignedShort();
		// W_Size and C_Size are kept until the end, where they size the UID and nickname reads.
		int W_Size = prt.readShort();
		friend_info.acc_ID = prt.readUint();				// Account ID
		int C_Size = prt.readShort();
		friend_info.main_exp= prt.readDouble();				// Total Experience of all Games
		friend_info.money = prt.readDouble();				// Balance
		friend_info.ach_points= prt.readUint();				// Achievement Points
		friend_info.logout_time = prt.readDouble();			// Last Logout Time in Second
		// This double is read and discarded to keep the cursor aligned.
		prt.readDouble();									// DUmmy
		friend_info.profileImage= prt.readUnsignedByte();	// Profile image No.

		ArrayList args = new ArrayList();

		// An account ID of 0 queues message 1 with (1, 7014, false). Parsing still continues, and
		// the profile message below is skipped.
		if (friend_info.acc_ID == 0) {
			args.Add (1);
			args.Add (7014);
			args.Add (false);
			_cs_g_message_manager.addMessage( 1, args , MsgUniqueType.NORMAL );
		}

		// Twenty WORDs, one byte, and ten groups of WORD, BYTE, WORD and double are read and
		// dropped. They must still be consumed so the two strings start at the right offset.
		for (int i = 0; i < 20; i++)
		{
			prt.readUnsignedShort();
		}

		prt.readUnsignedByte();

		for (int i = 0; i < 10; i++)
		{
			prt.readUnsignedShort();
			prt.readUnsignedByte();
			prt.readUnsignedShort();
			prt.readDouble();
		}

		friend_info.login_web_UID = prt.readUTFBytes (W_Size);			// Web Login UID Name
		friend_info.nickname = prt.readUTFBytes (C_Size);         		// Character Nickname 

		// args only gets items in the zero-ID branch, so here message 87 receives just the friend
		// info.
		if (friend_info.acc_ID != 0) {
			args.Add (friend_info);
			_cs_g_message_manager.addMessage( 87, args , MsgUniqueType.NORMAL );
		}
	}
		
	protected void onRecommendPlayer(TcpNet.FlashResponseBase prt)
	{
		// Same layout as onSearchFriend. A zero ID logs and returns before the skipped blocks and
		// the strings are read.
		cs_friend_share_data friend_info = new cs_friend_share_data ();

		// 玩家請求查詢回覆[S_2_C]
		friend_info.login_web_type = prt.readUnsignedShort();
		int W_Size = prt.readShort();
		friend_info.acc_ID = prt.readUint();				// Account ID
		int C_Size = prt.readShort();
		friend_info.main_exp= prt.readDouble();				// Total Experience of all Games
		friend_info.money = prt.readDouble();				// Balance
		friend_info.ach_points= prt.readUint();				// Achievement Points
		friend_info.logout_time = prt.readDouble();			// Last Logout Time in Second
		prt.readDouble();									// DUmmy
		friend_info.profileImage= prt.readUnsignedByte();	// Profile image No.

		ArrayList args = new ArrayList();

		if (friend_info.acc_ID == 0) {
            Debug.LogError("Recommend Player Error");
            return;
		}

		// The same discarded blocks are consumed so the strings at the end are read at the right
		// offset.
		for (int i = 0; i < 20; i++)
		{
			prt.readUnsignedShort();
		}

		prt.readUnsignedByte();

		for (int i = 0; i < 10; i++)
		{
			prt.readUnsignedShort();
			prt.readUnsignedByte();
			prt.readUnsignedShort();
			prt.readDouble();
		}

        friend_info.login_web_UID = prt.readUTFBytes(W_Size);           // Web Login UID Name
        friend_info.nickname = prt.readUTFBytes(C_Size);                // Character Nickname 


		// When _cs_game_social is null, the parsed player is dropped. Otherwise it is stored and
		// the view is refreshed, in that order.
		if (_cs_game_social != null)
		{
			_cs_game_social.setRecommendPlayer( friend_info );
			_cs_game_social.updateRecommendPlayer ();
		}
	}

	/// <summary>
	/// 批量加入好友
	/// </summary>
	/// <param name="prt">Prt.</param>
	protected void onFriendModifyResponse(TcpNet.FlashResponseBase prt)
	{
		// 好友資料修改回覆[S_2_C]
		int header		= prt.readC_BYTE();			// Packet Header
		// After the header, result and two WORD counts, only header 2 is handled. For it,
		// nRequestOK DWORD account IDs follow, and each is removed through the social component.
		int subHeader	= prt.readC_BYTE();			// Result
		int nRequestOK	= prt.readC_WORD();			// Request OK Count
		int nNOK		= prt.readC_WORD();			// Request NOK Count
				
		//通知接受
		if(header == 2)
		{
			uint friend_accID = 0;
			// Requested by me, there is no notification window
			// Request OK ID List
			for(int i=0;i<nRequestOK;i++)
			{
				friend_accID = prt.readC_DWORD();             // Friend Account ID
				_cs_game_social.removeFriend(friend_accID);
			}
		}
	}

    protected void onCoinBankInfo(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.Log("===================onCoinbankInfo=================");

        // A count byte of 0 logs and returns, leaving the previous coin bank list in place.
        int cSize = prt.readByte();
        if (cSize == 0)
        {
            if (GameConfig.DEBUG)
                Debug.LogError("CoinBankInfo is fail");
            return;
        }

        // The list is cleared before new entries are added, so entries from earlier packets do not
        // pile up.
        if (_cs_coinbank_manager.getCoinBankData.Count > 0)
            _cs_coinbank_manager.getCoinBankData.Clear();

        int cID = -1;
        int nRemainderSec = 0;
        int flag = 0;
        int cEnable = 0;

        for (int i = 0; i < cSize; i++)
        {
            int cID_ = prt.readByte();
            int cNowWater_ = prt.readInt();
            int cMaxWater_ = prt.readInt();
            int nRemainderSec_ = prt.readInt();
            // The current and maximum values are DWORDLONGs held as doubles.
            double dllNowWater_ = (double)prt.readC_DWORDLONG();// 更新為Int64
            double dllMaxWater_ = (double)prt.readC_DWORDLONG();// 更新為Int64
            int nPaymentItem_ = prt.readInt();
            int nMulitl_ = prt.readInt();
            int nFlag_ = prt.readInt();
            int cEnable_ = prt.readByte();		// 0x00:不允許、 0x01:允許

            // The current value is capped at the maximum. For example, now 1200 and max 1000
            // become 1000.
            if (dllNowWater_ > dllMaxWater_)
                dllNowWater_ = dllMaxWater_;

            // Remaining seconds are stored as a string on the entry.
            cs_coinbank_data data = new cs_coinbank_data(cID_, "" + nRemainderSec_, dllNowWater_, dllMaxWater_, nPaymentItem_);
            _cs_coinbank_manager.addData(data);

            // These locals are overwritten on each pass, so after the loop they hold the last
            // entry's values. Only cEnable feeds IsEnable.
            nRemainderSec = nRemainderSec_;
            cID = cID_;
            flag = nFlag_;
            cEnable = cEnable_;
            if (GameConfig.DEBUG)
            {
                Debug.Log("cID: " + cID_);
                Debug.Log("nRemainderSec: " + nRemainderSec_);
                Debug.Log("dllNowWater: " + dllNowWater_);
                Debug.Log("dllMaxWater: " + dllMaxWater_);
                Debug.Log("nPaymentItem: " + nPaymentItem_);
                Debug.Log("nMulitl: " + nMulitl_);
                Debug.Log("nFlag: " + nFlag_);
                Debug.Log("cEnable:" + cEnable_);
            }
        }

        if (cSize == 1)
            _cs_coinbank_manager.ActivityType = 0;
        else
        {
            if (nRemainderSec > 0)
                _cs_coinbank_manager.ActivityType = 0;
            else
                _cs_coinbank_manager.ActivityType = 0;
        }

        _cs_coinbank_manager.TextureType = 0;
        _cs_coinbank_manager.IsEnable = cEnable;

        // If the activity UI was requested before the data arrived, the flag is cleared and the
        // limited coin bank activity opens with the new data.
        if (_cs_coinbank_manager.IsOpenActivityUI)
        {
            _cs_coinbank_manager.IsOpenActivityUI = false;
            getInstance.getCsActivityManager.openActivityCoinBankLim();
        }

    }

    protected void onCoinBankResult(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("===================onCoinBankResult=================");
        }

        int nBankType = prt.readByte();
        // A zero byte is a loss and any other value is a win.
        bool bWin = prt.readByte() == 0 ? false : true;

        if (bWin == false)
        {
            // A loss reports failure code 2505 to the coin bank manager and stops.
            _cs_coinbank_manager.onPurchaseFailedForFree(2505, new object[] { -999 });
            return;
        }

        if (nBankType == 0) //商店
        {
            // A win on bank type 0 breaks the shop bank. Type 1 disables the limited bank and
            // collects its completed activity. Other types do nothing.
            _cs_coinbank_manager.doHitBroken();
        }
        else if (nBankType == 1)//限時
        {
            _cs_coinbank_manager.IsEnable = 0;
            _cs_activity_manager.collectCompletActivityCoinbankLim(null);
        }

    }

    protected void onLotteryInfo(TcpNet.FlashResponseBase prt)
    {
        // When machine 40000 is in the open list, its config is closed before the lottery info is
        // applied.
        if (DefOtherGame.OPEN_MACHINE.Contains(40000))
        {
            ArrayList args = new ArrayList();
            args.Add(40000);
            LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableMsgCode.ON_CUR_GAME_CONFIG_CLOSE_FOR_NEW_GAME_OPEN, args);
        }

        int type = prt.readC_BYTE();
        // Reads type, a remaining int, then JP and donate coins as DWORDLONGs, and passes them to
        // the lottery object in that order.
        int nRemaind = prt.readInt();
        long JPCoin = prt.readC_DWORDLONG();
        long DonateCoin = prt.readC_DWORDLONG();
        instance.getCsLo.LotteryInfo(type, nRemaind, JPCoin, DonateCoin);

        GameStateSubject.Instance.SubjectNotify(1063, null);
        LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableMsgCode.ON_CUR_GAME_CONFIG_CLOSE, null);
        ArrayList args2 = new ArrayList();
        // The JP coin is sent as a double to refresh the current game info.
        args2.Add((double)JPCoin);
        PlayInfoSubject.Instance.SubjectNotify((int)PlayInfoMsgCode.REFRESH_CURRENT_PLAY_GAME_INFO, args2);
    }

    protected void onLotteryBettingResult(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryBettingResult");
        // Reads a DWORD bet and a win byte. It differs from onLotteryAutoResult only in passing
        // false rather than true as the last argument.
        long betV = prt.readC_DWORD();
        int bWin = prt.readC_BYTE();
        instance.getCsLo.BettingResult(betV, bWin, false);

    }

    protected void onLotteryAutoResult(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryAutoResult");
        long betV = prt.readC_DWORD();
        int bWin = prt.readC_BYTE();

        instance.getCsLo.BettingResult(betV, bWin, true);

    }

    protected void onLotteryWinningNumbers(TcpNet.FlashResponseBase prt)
    {
        int len = prt.readC_BYTE();
        ArrayList args = new ArrayList();
        // The first item is len minus one. Each number byte is then shifted down by one. For
        // example, len 3 with bytes 5, 12, 80 gives args [2, 4, 11, 79].
        args.Add((int)(len - 1));//0~2
        int[] WiningNumbers = new int[len];

        for (int i = 0; i < len; i++)
        {
            WiningNumbers[i] = (int)prt.readC_BYTE() - 1;// 獎號0~79
            args.Add(WiningNumbers[i]);
        }
        GameStateSubject.Instance.SubjectNotify(1064, args);
    }

    protected void onLotteryFinalWinningInfo(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryFinalWinningInfo");
        // Reads a level byte and a length-prefixed run of number bytes to consume the packet.
        // Notification 1065 is sent with no payload.
        int Lv = prt.readC_BYTE();
        int nLenth = prt.readC_BYTE();
        int[] nums = new int[nLenth];
        string str = string.Empty;

        for (int i = 0; i < nums.Length; i++)
        {
            nums[i] = prt.readC_BYTE();
            // Each number is written as two digits plus a space, so 7 becomes "07 " and 42 becomes
            // "42 ".
            str += (nums[i] < 10 ? "0" + nums[i].ToString() + " " : nums[i].ToString() + " ");
        }

        GameStateSubject.Instance.SubjectNotify(1065, null);
    }

    protected void onLotteryJPWinner(TcpNet.FlashResponseBase prt)
    {
        // Reads the winner count, then a fixed WORD byte length for every winner block.
        int len = prt.readC_BYTE();    //得獎人數量
        int len_per_winner = prt.readC_WORD();

        byte[][] check_byte = new byte[len][];
        string[] getStr = new string[len];

        for (int i = 0; i < len; i++)
        {
            check_byte[i] = prt.readByteArray(len_per_winner);
            // A block whose first byte is 0 becomes an empty string. Otherwise the whole
            // fixed-size block is decoded as UTF-8, including any trailing bytes.
            if (check_byte[i][0] == 0)
                getStr[i] = string.Empty;
            else
                getStr[i] = System.Text.Encoding.UTF8.GetString(check_byte[i]);
        }
    }

    protected void onLotteryPastResults(TcpNet.FlashResponseBase prt)
    {
        Debug.Log("onLotteryPastResults");

        // All past results are flattened into one ArrayList: six header values, then for each
        // record getCoin, getCoinJP, winningLen winning bytes, and winningLen pairs of int and
        // coin. With winningLen 2 and nCount 1, that is 6 + 2 + 2 + 4 = 14 items.
        ArrayList args = new ArrayList();
        int recordID = prt.readInt();
        args.Add(recordID);
        int lv = prt.readC_BYTE();
        args.Add(lv);
        int nAccID = prt.readC_BYTE();
        args.Add(nAccID);
        int nLen = prt.readC_BYTE();
        args.Add(nLen);
        int winningLen = prt.readC_BYTE();
        args.Add(winningLen);
        int nCount = prt.readC_BYTE();

        args.Add(nCount);

        // The per-record arrays mirror what is appended to args. Subscribers must walk args using
        // winningLen and nCount, which are its fifth and sixth items.
        long[] getCoin = new long[nCount];
        long[] getCoinJP = new long[nCount];
        int[][] winningArray = new int[nCount][];
        int[][] numArray = new int[nCount][];
        long[][] winningCoin = new long[nCount][];

        for (int i = 0; i < nCount; i++)
        {
            // The regular coin is a DWORD widened to long, while the JP coin is a DWORDLONG.
            getCoin[i] = (long)prt.readC_DWORD();
            args.Add(getCoin[i]);
            getCoinJP[i] = (long)prt.readC_DWORDLONG();
            args.Add(getCoinJP[i]);
            winningArray[i] = new int[winningLen];
            for (int j = 0; j < winningLen; j++)
            {
                winningArray[i][j] = (int)prt.readC_BYTE();
                args.Add(winningArray[i][j]);
            }
            numArray[i] = new int[winningLen];
            winningCoin[i] = new long[winningLen];

            // The second block has the same winningLen as the winning bytes. Each step reads a
            // four-byte int and then an eight-byte coin.
            for (int j = 0; j < winningLen; j++)
            {
                numArray[i][j] = prt.readInt();
                args.Add(numArray[i][j]);
                winningCoin[i][j] = (long)prt.readC_DWORDLONG();
                args.Add(winningCoin[i][j]);
            }
        }
        // Notification 1061 carries the whole flattened list.
        GameStateSubject.Instance.SubjectNotify(1061, args);
    }

}

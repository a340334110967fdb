using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Random = UnityEngine.Random;

//	New Class For Lobby Table
//	Define Data includes slot id, bet id, state for
public class TableState
{
    // Win states of a slot table (cs_slot_manager.changeState).
    public const int TABLE_WIN = DefSlot.STATE_BIG_WIN;
    public const int TABLE_FULL_WIN = DefSlot.STATE_MEGA_WIN;
    public const int TABLE_JACKPOT_WIN = DefSlot.STATE_JACKPOT;

    public int nSlotID;
    public int nBetID;
    public eTableState state;
    public int Progress;
    public bool isScratch;
    public cs_slots_data_xml slotInfo;

    /// <summary>
    /// Starts as comingsoon. If slot data is missing it returns early, leaving nSlotID, nBetID and
    /// the state unset beyond that.
    /// </summary>
    public TableState(int SlotID)
	{
		state = eTableState.comingsoon;

		//	Use Default Value
		slotInfo	= cs_xml_data.getInstance.getSlotData(SlotID);

		if (slotInfo == null)
		{
			return;
		}

		nSlotID = SlotID;
		nBetID	= slotInfo.getBet;

        UpdateTable();
	}

    public void UpdateTable()
    {
        // The checks run in order: level lock, then VIP lock, then cache. An earlier lock returns
        // before the later checks.
        int nLevel	= (int)cs_player_self_data.getInstance.full_show_info.main_level;

        int nSlotLevel		= slotInfo.getLevel;
        int nSlotVipLevel	= slotInfo.getVipLevel;
        int nSlotSpState	= slotInfo.getSpState;

        string strThemeName = slotInfo.getThemeName;
        if (nLevel < nSlotLevel)
        {
            state		= eTableState.lvlocked;

            return;
        }

        int isVIP = slotInfo.getIsVip;

        cs_slots_event_data_lv_limit slotEventData = cs_main.getInstance.SlotEventData;
        // The VIP-level check is skipped for the event's theme machine, unless the event game id
        // is 15.
        if (slotEventData != null && nSlotID == slotEventData.dwThemeID && slotEventData.cGameID != 15) // 如果有vip活動並且機台是指定的vip機台,並且活動不為刮刮樂
        {
            //不檢查vip等級
            if (GameConfig.DEBUG)
            {
                Debug.Log("vip活動機台!不檢查vip等級，檢查玩家等級");
            }
        }
        else
        {
            int nPlayerVipLv = cs_player_self_data.getInstance.vip_level;
            if (nPlayerVipLv < nSlotVipLevel)
            {
                state = eTableState.viplocked;
                return;
            }
        } 

        //	Validation for Table is on standby or was locked
        if (state == eTableState.comingsoon || state == eTableState.lvlocked || state == eTableState.viplocked)
        {		
            //	Check for Cache
            if (checkCacheData(nBetID))
            {
                state		= eTableState.open;
            }
            else if (getNewVer() != -1) // 遊戲有更新
            {
                state = eTableState.canDownload;
            }
            else // 更新錯誤(誤判目前遊戲有更新，實際上沒更新) 有快取
            {
                state = eTableState.open;
            }
        }
    }

    //	for 3 cases: 1. has cache and has new version 2. doesn't has cache and has new version 3. Error case(err record no new version but indeed has a new version)
    public int getNewVer()
    {
        string k = getCacheKey();

        return cs_xml_data.getInstance.getVer(k);
    }
	//	Method for Check Player's Cache File
    //	key of cacheKey should use id of indivital slot!!! not just use id of bon!!!
    private string getCacheKey()
    {
        // 刮刮樂快取同步增加
        string k = string.Empty;
        if (isScratch)
        {
            // A scratch bet id above 70000 is stored back into nBetID with the 70000 offset
            // removed. For example, 70012 becomes 12, and the key uses the 70000 name plus "12".
            if (nBetID > 70000)
                nBetID -= 70000;

            k = DefOtherGame.OTHER_GAME_NAME[70000];
            k = k + nBetID.ToString();

            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("刮刮樂 checkCacheData subKey = " + k);
            }
        }
        else if (DefOtherGame.OTHER_GAME_NAME.ContainsKey(nBetID) && nBetID >= DefSlotID.UNKNOWN_NUMBER_PREFIX) // 比較特殊的只服了五個檔案的
        {
            k = DefOtherGame.OTHER_GAME_NAME[nBetID];

            if (nBetID == 60000)
            {
                k = k + "_" + GMethod.getLanguageFileNameWithSpecialCase();
            }
        }
        else if (nBetID < DefSlotID.UNKNOWN_NUMBER_PREFIX) //老虎機 滾輪類
        {
            k = cs_xml_data.getInstance.getSlotID(nBetID).ToString();
        }

        // An unmatched id yields an empty key, and getVer and the PlayerPrefs lookup are then made
        // with that key.
        if (string.IsNullOrEmpty(k))
        {
            return string.Empty;
        }

        string cacheKey = string.Format("plate{0}.asset", k);
        return cacheKey;
    }

    // 檢查機台快取版本 --(使用 bet id)
    public bool checkCacheData(int bet_id, bool isScratch = false)
    {
        string cacheKey = getCacheKey();
        int _new_ver = getNewVer();
        int _cache_ver = PlayerPrefs.GetInt(cacheKey);
        if (GameConfig.DEBUG) Debug.Log(string.Format("checkCacheData : new ver {0}/cache ver{1}",_new_ver,_cache_ver));
        // A missing PlayerPrefs entry reads as 0, so a cache version of 0 counts as no cache. A
        // new version of -1 counts as unknown.
        if (_cache_ver == 0 || _new_ver == -1 )
        {
            return false;
        }
        if (_new_ver <= _cache_ver)
        {	//	有快取 且 快取版本大於等於遊戲資源版本
            return true;
        }
        return false;
    }
    public void setDownloadState(int progress, bool finish)
	{
		// Every call marks the table as downloading. The finish flag switches it to open in the
		// same call.
		state		= eTableState.downloading;

		Progress	= progress;

		if(finish)
		{
			state = eTableState.open;
		}
	}
}

/// <summary>
///			機台下載流程 你只需要監控下載存流量 然後回報table.setDownloadState()即可
/// </summary>
public class cs_ngui_table_base : cs_ngui_base
{
    protected Dictionary<int, TableState>	all_bet_data	= new Dictionary<int, TableState>();

    public cs_ngui_table_base() :base(false, false, null)
	{

	}


    // 傳入當下的包含表  建立class 資料
    protected void InitTable(List<int> xmlOpenList)
    {
        // Rebuilt from scratch. Duplicate slot ids keep their first TableState.
        all_bet_data.Clear();
        for (int i = 0; i < xmlOpenList.Count; ++i)
        {
            int nSlotID = xmlOpenList[i];
            if (all_bet_data.ContainsKey(nSlotID) == false)
                all_bet_data[nSlotID] = new TableState(nSlotID);
        }
    }
    public void UpdateTable(int bet_id)
    {
        // The lookup is keyed by slot id, so the bet id is converted first. Unknown ids are
        // ignored.
        int slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
        if (all_bet_data.ContainsKey(slot_id))
        {
            all_bet_data[slot_id].UpdateTable();
        }
    }
	public void setDownloadState(int slotId, int progress, bool finish)
	{
        if (all_bet_data.ContainsKey(slotId))
			all_bet_data[slotId].setDownloadState(progress,finish);
	}
}

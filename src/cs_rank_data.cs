/*
 * Keeps ranking data sent by the server and the tables that describe rank rewards. The server
 * writes entries with the set*DataInfo methods, marks a list as loaded with setLadderNew or
 * setPersonalNew, and then pushes it to the UI with setDataLadder or setDataPersonal, which raise
 * notices through RankSubject. Requests go out through cs_net_sender, and server replies come back
 * in OnServerReq. The manager's arrays are null until init runs, so init must be called before any
 * other manager method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A fixed-capacity list of ranking entries. The _info array is allocated once, while the reported
/// Size and Type can change later through OnUpdate.
/// </summary>
public class cs_rank_data_list {
	private int _nInfoSize;
	public cs_rank_payer_info[] _info;
	private int _nRankType = -1;

	/// <summary>
	/// Every slot is filled with a fresh entry so that setters can write fields directly without
	/// null checks. A size of 0 gives an empty array.
	/// </summary>
	public cs_rank_data_list(int nInfoSize) {
		_nInfoSize = nInfoSize;
		_info = new cs_rank_payer_info[_nInfoSize];
		for (int i = 0 ; i < _nInfoSize ; ++i) {
			_info[i] = new cs_rank_payer_info ();
		}
	}

	public int Type {
		get { return _nRankType; }
	}

	public int Size {
		get { return _nInfoSize; }
	}

	/// <summary>
	/// Only the reported type and count change; _info keeps its length from construction. The
	/// manager always passes a size of 3 or less, which matches the capacity of 3 it allocates.
	/// </summary>
	public void OnUpdate(int nRankType, int nInfoSize) {
		_nRankType = nRankType;
		_nInfoSize = nInfoSize;
	}

	/// <summary>
	/// The type starts at -1, so the list counts as empty until OnUpdate is given a non-negative
	/// type. The manager's isLoading* methods rely on this.
	/// </summary>
	public bool IsNothing() {
		return _nRankType < 0;
	}
}

public class cs_rank_def {
	/// <summary>
	/// These three ranking types double as indexes into the manager's cache arrays, and
	/// RANKING_TYPE_CACHE_MAX_NUM (3) is the length of those arrays.
	/// </summary>
	public const int RANKING_TYPE_EXP						= 0;
	public const int RANKING_TYPE_WINMONEYTHISWEEK      	= 1;
	public const int RANKING_TYPE_WINMONEYLASTWEEK      	= 2;
	public const int RANKING_TYPE_CACHE_MAX_NUM				= 3;

	// 排行種類 as the profile page's rank tabs name them
	public const int kind_ladder_level						= RANKING_TYPE_EXP;
	public const int kind_personal_this						= RANKING_TYPE_WINMONEYTHISWEEK;
	public const int kind_personal_last						= RANKING_TYPE_WINMONEYLASTWEEK;

	public const int RANKING_TYPE_DEFAULT					= 1;
	/// <summary>
	/// The number of entries read or written for each list; it matches the capacity of 3 given to
	/// each list in init.
	/// </summary>
	public const int RANKING_LADDER_RANGE					= 3;
	/// <summary>
	/// The highest rank that GetRankStr shows; any larger rank is displayed as this value.
	/// </summary>
	public const int RANKING_PERSONAL_MAX					= 50000;
	public const int RANKING_AWARD_LAST					    = 10000;//實際獎池 / 條件 不同

	public const int RANK_STATE_NONE						= 0;
	public const int RANK_STATE_UP							= 1;
	public const int RANK_STATE_DROW						= 2;
	public const int RANK_STATE_DOWN						= 3;
	public const int RANK_STATE_NEW							= 4;

	/// <summary>
	/// The RANK_ACT values and the RANK_REQ values overlap. For example, RANK_REQ_OPEN_AWARD and
	/// RANK_ACT_OPENED are both 2, and OnServerReq tests for the former.
	/// </summary>
	public const int RANK_ACT_CLOSE							= 0;
	public const int RANK_ACT_OPEN							= 1;
	public const int RANK_ACT_OPENED						= 2;
	public const int RANK_ACT_SWITCH						= 3;
	public const int RANK_ACT_OPEN_AWARD					= 4;
	public const int RANK_ACT_GET_AWARD						= 5;

	public const int RANK_REQ_CLOSE							= 0;
	public const int RANK_REQ_OPEN							= 1;
	public const int RANK_REQ_OPEN_AWARD					= 2;
	public const int RANK_REQ_CLOSE_AWARD					= 3;

	/// <summary>
	/// The length of the award list used by setAward. It matches the eight entries in
	/// RANK_BONUS_ANGLE and the eight amounts in each default reward row.
	/// </summary>
	public const int RANK_AWARD_LIST_NUM					= 8;

	/// <summary>
	/// Award levels run from 0 to 13, and RANK_AWARD_LEVEL_NUM (14) is how many there are. The
	/// BONUS_RANK, BONUS_MIN and BONUS_MAX arrays each have 14 entries indexed by level; for
	/// example, level 4 gives "501~1000", "3M" and "24M".
	/// </summary>
	public const int RANK_AWARD_LEVEL_NONE					= 0;
	public const int RANK_AWARD_LEVEL_5001_TO_10000			= 1;
	public const int RANK_AWARD_LEVEL_2501_TO_5000			= 2;
	public const int RANK_AWARD_LEVEL_1001_TO_2500			= 3;
	public const int RANK_AWARD_LEVEL_501_TO_1000			= 4;
	public const int RANK_AWARD_LEVEL_251_TO_500			= 5;
	public const int RANK_AWARD_LEVEL_101_TO_250			= 6;
	public const int RANK_AWARD_LEVEL_51_TO_100				= 7;
	public const int RANK_AWARD_LEVEL_26_TO_50				= 8;
	public const int RANK_AWARD_LEVEL_11_TO_25				= 9;
	public const int RANK_AWARD_LEVEL_4_TO_10				= 10;
	public const int RANK_AWARD_LEVEL_3_TO_3				= 11;
	public const int RANK_AWARD_LEVEL_2_TO_2				= 12;
	public const int RANK_AWARD_LEVEL_1_TO_1				= 13;
	public const int RANK_AWARD_LEVEL_NUM					= 14;

	public static readonly string[]  BONUS_RANK	= {			"NONE"
                                        						,"5001~10000"
                                        						,"2501~5000"
                                        						,"1001~2500"
                                        						,"501~1000"
                                        						,"251~500"
                                        						,"101~250"
                                        						,"51~100"
                                        						,"26~50"
                                        						,"11~25"
                                        						,"4~10"
                                        						,"3"
                                        						,"2"
                                        						,"1"};

	public static readonly string[]  BONUS_MIN  = {			"NONE"
                                        						,"1M"
                                        						,"1.5M"
                                        						,"2M"
                                        						,"3M"
                                        						,"4M"
                                        						,"5M"
                                        						,"7.5M"
                                        						,"10M"
                                        						,"15M"
                                        						,"20M"
                                        						,"30M"
                                        						,"50M"
                                        						,"100M"};

	public static readonly string[]  BONUS_MAX  = {			"NONE"
                                        						,"8M"
                                        						,"12M"
                                        						,"16M"
                                        						,"24M"
                                        						,"32M"
                                        						,"40M"
                                        						,"60M"
                                        						,"80M"
                                        						,"120M"
                                        						,"160M"
                                        						,"240M"
                                        						,"400M"
                                        						,"800M"};

	/// <summary>
	/// Eight angles spaced 45 degrees apart, one per slot of the award list.
	/// </summary>
	public static readonly float[]  RANK_BONUS_ANGLE = {	0.0f
											                ,45.0f
											                ,90.0f
											                ,135.0f
											                ,180.0f
											                ,225.0f
											                ,270.0f
											                ,315.0f};

	/// <summary>
	/// The index is an award level from 0 to 13; anything outside that range throws
	/// IndexOutOfRangeException. obj needs children named label_rank, label_min and label_max that
	/// carry a UILabel.
	/// </summary>
	public static void setRankBonusInfo(int index, GameObject obj){
		obj.transform.Find("label_rank").GetComponent<UILabel>().text = BONUS_RANK[index];
		obj.transform.Find("label_min").GetComponent<UILabel>().text = BONUS_MIN[index];	
		obj.transform.Find("label_max").GetComponent<UILabel>().text = BONUS_MAX[index];
	}
	
	/// <summary>
	/// Returns an empty string for ranks of 0 or below. Ranks from 1 to 50000 use localized string
	/// "262" with the rank inserted, and larger ranks use "261" with 50000 inserted. For example,
	/// 42 gives Format("262"-text, "42") and 60000 gives Format("261"-text, "50000").
	/// </summary>
	public static string GetRankStr(int nRank) {
		string strTmp = string.Empty;

		if (nRank > RANKING_PERSONAL_MAX) {
			strTmp = GMethod.getLocalizeString("261");			
		} else if (nRank > 3 || (nRank == 3 || nRank == 2 || nRank == 1)) {
			strTmp = GMethod.getLocalizeString("262");
		} else {
			return string.Empty;
		}
		
		string strRank = string.Empty;
		
		if (nRank > RANKING_PERSONAL_MAX) {
			strRank = RANKING_PERSONAL_MAX + string.Empty;
		} else {
			strRank = nRank + string.Empty;
		}
		
		return string.Format(strTmp, strRank);
	}

    #region club rank adjustment
    /// <summary>
    /// The rank label shows one number when both bounds are equal and "low~high" otherwise. The min
    /// and max labels take the first and last amounts of the reward row. With the default tables,
    /// index 3 shows "4~10" with 2000000 and 20000000 passed to conversionCash. A negative or
    /// too-large index shows "0", while its rewards come from the last default row.
    /// </summary>
    public static void setClubRankBonusInfo(int index, GameObject obj)
    {
        RankBound bound = getRankBound(index);
        obj.transform.Find("label_rank").GetComponent<UILabel>().text = bound.low == bound.high ? bound.low.ToString() : bound.low.ToString()+"~"+bound.high.ToString();
        obj.transform.Find("label_min").GetComponent<UILabel>().text = GMethod.conversionCash(getRewardList(index)[0], 0);
        obj.transform.Find("label_max").GetComponent<UILabel>().text = GMethod.conversionCash(getRewardList(index)[getRewardList(index).Count - 1], 0);
    }

    /// <summary>
    /// The XML reward list wins whenever it has any rows; otherwise the count is the seven default
    /// bounds.
    /// </summary>
    public static int getRewardListCount()
    {
        int listCount = cs_xml_data.getInstance.getClubRankRewardList().Count;
        if (listCount > 0) return listCount;
        else return rankBounds.Count;
    }

    /// <summary>
    /// An XML row is used when it exists at this index. Past the end of the XML list, the default
    /// bound at the same index is used, so a short XML list can be followed by default rows. A
    /// negative or out-of-range index gives (0, 0).
    /// </summary>
    public static RankBound getRankBound(int index)
     {
         if (index >= 0 && cs_xml_data.getInstance.getClubRankRewardList().Count > index)
         {
             cs_club_rank_reward_data_xml rrow = cs_xml_data.getInstance.getClubRankRewardList()[index];
             return new RankBound(rrow.RankMin, rrow.RankMax);
         }
         else if (index >= 0 && rankBounds.Count > index)
         {
             return rankBounds[index];
         }
         else
         {
             return new RankBound(0, 0);
         }
     }

	 /// <summary>
	 /// Uses the same order of preference as getRankBound, except that a negative or too-large
	 /// index falls back to the last default row (200000 to 5000000) instead of an empty result.
	 /// Default rows are returned as the shared static list instances, not copies.
	 /// </summary>
	 public static List<long> getRewardList(int index)
     {
         if (index >= 0 && cs_xml_data.getInstance.getClubRankRewardList().Count > index)
         {
             cs_club_rank_reward_data_xml rrow = cs_xml_data.getInstance.getClubRankRewardList()[index];
			 return rrow.RewardVarieties;
         }
         else if (index >= 0 && rewardList.Count > index)
         {
             return rewardList[index];
         }
         else
         {
             return rewardList[rewardList.Count - 1];
         }

     }
    #endregion
    #region Rank Reward default
    /// <summary>
    /// Seven default rank ranges: 1, 2, 3, 4-10, 11-25, 26-50 and 51-100. Each index lines up with
    /// the row of the same index in rewardList.
    /// </summary>
    private static readonly List<RankBound> rankBounds = new List<RankBound>
    {
        new RankBound(1, 1),
        new RankBound(2, 2),
        new RankBound(3, 3),
        new RankBound(4, 10),
        new RankBound(11, 25),
        new RankBound(26, 50),
        new RankBound(51, 100),
    };

    /// <summary>
    /// An immutable pair of inclusive rank bounds; both are read-only once constructed.
    /// </summary>
    public class RankBound
    {
        private int _low = 0;
        private int _high = 0;

        public RankBound(int lowValue, int highValue)
        {
            _low = lowValue;
            _high = highValue;
        }

        public int low
        {
            get { return _low; }
        }

        public int high
        {
            get { return _high; }
        }
    }

    /// <summary>
    /// Seven rows of eight amounts each. Each row rises from left to right, and the rows shrink as
    /// the rank ranges in rankBounds get lower.
    /// </summary>
    private static readonly List<List<long>> rewardList = new List<List<long>>
    {
        new List<long>{ 10000000, 20000000, 25000000, 30000000, 35000000, 40000000, 50000000, 60000000 },
        new List<long>{ 5000000, 10000000, 15000000, 20000000, 25000000, 30000000, 35000000, 40000000 },
        new List<long>{ 3000000, 6000000, 9000000, 12000000, 15000000, 20000000, 25000000, 30000000 },
        new List<long>{ 2000000, 4000000, 6000000, 8000000, 10000000, 13000000, 16000000, 20000000 },
        new List<long>{ 1000000, 2000000, 3000000, 4000000, 6000000, 8000000, 10000000, 12000000 },
        new List<long>{ 500000, 1000000, 2000000, 3000000, 4000000, 5000000, 6000000, 8000000 },
        new List<long>{ 200000, 400000, 600000, 1000000, 2000000, 3000000, 4000000, 5000000 },
    };
    #endregion

}



/// <summary>
/// Holds the player's own weekly ranks, the ladder and personal list caches for each ranking type,
/// and the state of the award list. Everything is set up by init.
/// </summary>
public class cs_rank_manager {
	private int _nRankThisWeek 								= 0;
	private int _nRankLastWeek 								= 0;
	private cs_rank_data_list[] _dataRankLadder				= null;
	private cs_rank_data_list[] _dataRankPersonal			= null;
	private int[] _nAwardList								= null;
	private bool _bCanAward									= false;
	private int _nAwardLevel								= 0;
	private int _nGetAward									= 0;
	/// <summary>
	/// A value of -1 means no slot in _nAwardList has been picked as the won amount.
	/// </summary>
	private int _nAwardGetIndex								= -1;
	private bool _bHasBeenOpenRank							= false;

	public int RankThisWeek {
		get { return _nRankThisWeek; }
	}

	public int RankLastWeek {
		get { return _nRankLastWeek; }
	}

	public int[] GetAwardList {
		get { return _nAwardList; }
	}

	public bool CanAward {
		get { return _bCanAward; }
	}

	public int GetAwardLevel {
		get { return _nAwardLevel; }
	}

	public int GetAwardMoney {
		get { return _nGetAward; }
	}

	public int GetAwardGetIndex {
		get { return _nAwardGetIndex; }
	}

	public bool HasBeenOpenRank {
		get { return _bHasBeenOpenRank; }
		set { _bHasBeenOpenRank = value; }
	}

	/// <summary>
	/// Builds three lists per cache, each with capacity 3, and clears all award state. Calling it
	/// again replaces the lists, so every isLoading* check reads false again.
	/// </summary>
	public void init() {
		_nRankThisWeek 						= 0;
		_nRankLastWeek 						= 0;
		_dataRankLadder						= new cs_rank_data_list[cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM];
		_dataRankPersonal					= new cs_rank_data_list[cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM];
		for (int i = 0 ; i < cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM ; ++i) {
			_dataRankLadder[i] 				= new cs_rank_data_list(3);
			_dataRankPersonal[i] 			= new cs_rank_data_list(3);
		}
		_nAwardList							= new int[cs_rank_def.RANK_AWARD_LIST_NUM];
		for (int i = 0 ; i < cs_rank_def.RANK_AWARD_LIST_NUM ; ++i) {
			_nAwardList[i] = 0;
		}
		_bCanAward							= false;
		_nAwardLevel						= 0;
		_nGetAward							= 0;
		_nAwardGetIndex						= -1;
		_bHasBeenOpenRank					= false;
	}

	/// <summary>
	/// Sends the open request (value 1). ReqOpenAward sends RANK_ACT_OPEN_AWARD (value 4) instead.
	/// </summary>
	public void ReqOpen() {
        cs_net_sender.getInstance.sendRankActType(cs_rank_def.RANK_REQ_OPEN, 0);
	}

	public void ReqOpenAward() {
        cs_net_sender.getInstance.sendRankActType(cs_rank_def.RANK_ACT_OPEN_AWARD, 0);
	}

	/// <summary>
	/// CanAward is cleared before the send, so it reads false at once, whatever the server later
	/// replies.
	/// </summary>
	public void GetAward() {
		_bCanAward = false;
        cs_net_sender.getInstance.sendRankActType(cs_rank_def.RANK_ACT_GET_AWARD, 0);
	}

	/// <summary>
	/// Type 1 opens the rank with nValue and records that it has been opened. Type 2 triggers
	/// OpenAward. Types 0 and 3, and every other value including 4 and 5, change nothing.
	/// </summary>
	public void OnServerReq(int nType, int nValue) {
		switch (nType) {
			case cs_rank_def.RANK_ACT_CLOSE : {
				//do nothing
			}
				break;
			case cs_rank_def.RANK_ACT_OPEN : {
				openRank(nValue);
				_bHasBeenOpenRank = true;
			}
				break;
			case cs_rank_def.RANK_REQ_OPEN_AWARD : {
				OpenAward();
			}
				break;
			case cs_rank_def.RANK_ACT_SWITCH : {
				//do nothing
			}
				break;
			default : break;
		}
	}

	/// <summary>
	/// Passes the time to RankSubject under code 1001 as a one-item list.
	/// </summary>
	public void openRank(int time) {
		RankSubject.Instance.SubjectNotify(1001, new System.Collections.ArrayList(){time});
	}

	/// <summary>
	/// Checks the first three entries of last week's personal list against the player's account ID
	/// and queues message 86 for each match. If that list was never written, its entries still hold
	/// account ID 0.
	/// </summary>
	public void OpenAward() {
		for (int i = 0 ; i < cs_rank_def.RANKING_LADDER_RANGE ; ++i) {
			if (_dataRankPersonal[cs_rank_def.RANKING_TYPE_WINMONEYLASTWEEK]
				._info[i]._nAccID == cs_player_self_data.getInstance.full_show_info.accID) {

				cs_main.getInstance.getCsMM.addMessage(86, new System.Collections.ArrayList(){_dataRankPersonal[cs_rank_def.RANKING_TYPE_WINMONEYLASTWEEK]._info[i]}, MsgUniqueType.NORMAL);
			}
		}
	}

	/// <summary>
	/// Entries whose type or index is out of range are dropped without any error. Writing entries
	/// does not change the list's Size or Type; setLadderNew does that. Experience scores are
	/// divided by 100, so 12345 is stored as 123.45.
	/// </summary>
	public void setRankLadderDataInfo(int nType, int nIndex, int nAccID, string sNickName, int nLevel, int profileImage, string sWebUID
		, double fScore, int nRank, int nRelative) {
		if (nType >= 0 && nType < cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM
			&& nIndex >= 0 && nIndex < cs_rank_def.RANKING_LADDER_RANGE)
		{
			_dataRankLadder[nType]._info[nIndex]._nAccID 						= nAccID;
			_dataRankLadder[nType]._info[nIndex]._sWebUID 						= sWebUID;
			_dataRankLadder[nType]._info[nIndex]._sNickName 					= sNickName;
			_dataRankLadder[nType]._info[nIndex]._nLevel 						= nLevel;
			_dataRankLadder[nType]._info[nIndex]._profileImage 					= profileImage;
			_dataRankLadder[nType]._info[nIndex]._nRank 						= nRank;
			_dataRankLadder[nType]._info[nIndex]._nRelative						= nRelative;
			if (cs_rank_def.RANKING_TYPE_EXP == nType) {
				_dataRankLadder[nType]._info[nIndex]._fScore 						= fScore / 100.0;
			} else {
				_dataRankLadder[nType]._info[nIndex]._fScore 						= fScore;
			}
		}
	}

	/// <summary>
	/// Marks the ladder list as loaded and records how many entries it holds. Sizes outside 0 to 3,
	/// or invalid types, are ignored.
	/// </summary>
	public void setLadderNew(int nType, int nSize) {
		if (nType >= 0 && nType < cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM
		    && nSize >= 0 && nSize <= cs_rank_def.RANKING_LADDER_RANGE)
		{
			_dataRankLadder[nType].OnUpdate(nType, nSize);
		}
	}

	/// <summary>
	/// Follows the same rules as the ladder setter: out-of-range input is ignored, and experience
	/// scores are stored divided by 100.
	/// </summary>
	public void setRankPersonalDataInfo(int nType, int nIndex, int nAccID, string sNickName, int nLevel, int profileImage, string sWebUID
		, double fScore, int nRank, int nRelative) {
		if (nType >= 0 && nType < cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM
		    && nIndex >= 0 && nIndex < cs_rank_def.RANKING_LADDER_RANGE)
		{
			_dataRankPersonal[nType]._info[nIndex]._nAccID 						= nAccID;
			_dataRankPersonal[nType]._info[nIndex]._sWebUID 					= sWebUID;
			_dataRankPersonal[nType]._info[nIndex]._sNickName 					= sNickName;
			_dataRankPersonal[nType]._info[nIndex]._nLevel 						= nLevel;
			_dataRankPersonal[nType]._info[nIndex]._profileImage 				= profileImage;
			_dataRankPersonal[nType]._info[nIndex]._fScore 						= fScore;
			_dataRankPersonal[nType]._info[nIndex]._nRank 						= nRank;
			_dataRankPersonal[nType]._info[nIndex]._nRelative					= nRelative;
			if (cs_rank_def.RANKING_TYPE_EXP == nType) {
				_dataRankPersonal[nType]._info[nIndex]._fScore 						= fScore / 100.0;
			} else {
				_dataRankPersonal[nType]._info[nIndex]._fScore 						= fScore;
			}
		}
	}

	/// <summary>
	/// The size is always set to 3, no matter how many entries were actually written.
	/// </summary>
	public void setPersonalNew(int nType) {
		if (nType >= 0 && nType < cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM)
		{
			_dataRankPersonal[nType].OnUpdate(nType, cs_rank_def.RANKING_LADDER_RANGE);
		}
	}

	/// <summary>
	/// Sends the ladder list for this type under code 1002; an invalid type sends nothing.
	/// setDataPersonal does the same with code 1003.
	/// </summary>
	public void setDataLadder(int nType) {
		if (nType >= 0 && nType < cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM)
		{
			RankSubject.Instance.SubjectNotify(1002, new System.Collections.ArrayList(){_dataRankLadder[nType]});
		}
	}

	public void setDataPersonal(int nType) {
		if (nType >= 0 && nType < cs_rank_def.RANKING_TYPE_CACHE_MAX_NUM)
		{
			RankSubject.Instance.SubjectNotify(1003, new System.Collections.ArrayList(){_dataRankPersonal[nType]});
		}
	}

	/// <summary>
	/// There is no bounds check here, so an invalid type, or a call made before init, throws.
	/// </summary>
	public cs_rank_data_list getDataLadder(int nType) {
		return _dataRankLadder[nType];
	}

	public cs_rank_data_list getDataPersonal(int nType) {
		return _dataRankPersonal[nType];
	}

	/// <summary>
	/// Returns true once setLadderNew has stored a type for this list; the matching personal check
	/// relies on setPersonalNew.
	/// </summary>
	public bool isLoadingLadder(int nType) {
		return !_dataRankLadder[nType].IsNothing();
	}

	public bool isLoadingPersonal(int nType) {
		return !_dataRankPersonal[nType].IsNothing();
	}

	/// <summary>
	/// A negative argument leaves that week's stored rank unchanged, so either week can be updated
	/// on its own.
	/// </summary>
	public void setSelfRank(int nRankWTW, int nRankWLW) {
		if (nRankWTW >= 0) {
			_nRankThisWeek 								= nRankWTW;
		}
		if (nRankWLW >= 0) {
			_nRankLastWeek 								= nRankWLW;
		}
	}

	/// <summary>
	/// The list is shuffled first. When awards are enabled, the first eight values are copied and
	/// the last slot equal to nGetMoney becomes the winning index; for example, if the won amount
	/// sits at position 3 after the shuffle, the index is 3. vListInt needs at least eight values.
	/// When awards are disabled, the old list and index are kept.
	/// </summary>
	public void setAward(bool bEnable, int nAwardLevel = 0, int[] vListInt = null, int nGetMoney = 0) {
		cs_random.RandomShuffleVectorInt (vListInt);
		_bCanAward										= bEnable;
		_nAwardLevel 									= nAwardLevel;
		_nGetAward 										= nGetMoney;
		if (_bCanAward && _nAwardList != null && vListInt != null) {
			_nAwardGetIndex								= -1;
			for (int i = 0 ; i < cs_rank_def.RANK_AWARD_LIST_NUM ; ++i) {
				_nAwardList[i]							= vListInt[i];
				if (_nAwardList[i] == nGetMoney) {
					_nAwardGetIndex						= i;
				}
			}

			// _nAwardGetIndex is reset above, so it is still -1 here only when the amount is
			// missing.
			if (_nAwardGetIndex == -1) {
				// Overwriting slot 0 makes sure the won amount appears in the list and that the
				// index points to it.
				_nAwardList[0]							= nGetMoney;
				_nAwardGetIndex							= 0;
			}
		}
	}
}

//顯示用資料
public class cs_rank_payer_info {
	/// <summary>
	/// The default ID of 0 is what OpenAward compares against when this entry was never written.
	/// </summary>
	public int _nAccID 										= 0;
	public string _sWebUID 									= string.Empty;
	public string _sNickName 								= string.Empty;
	public int _nLevel 										= 0;
	/// <summary>
	/// For the experience type, this holds the server value divided by 100.
	/// </summary>
	public double _fScore 									= 0;
	public int _nRank 										= 0;
	public int _nRelative									= 0;
	public int _profileImage								= 0;
}

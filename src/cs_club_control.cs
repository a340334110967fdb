/*
 * Keeps the client's cached view of the player's club and turns club packets from the server into
 * cached state and observer notifications. initNetClubCallbackFunctions fills a map from packet
 * type to handler, and onSvrPacketRcv dispatches each incoming packet through that map. Each
 * handler reads the packet fields in a fixed order, replaces or patches the cached lists (own
 * club, members, applicants, join, search and invitation lists, rank ladders) and then calls
 * ClubSubject.SubjectNotify with an ArrayList payload. Failed results go through onRecvFailed,
 * which maps an error code to a message id through per-operation tables and queues it on the main
 * message manager. Several handlers send follow-up requests through cs_net_sender, and the replies
 * arrive as later packets that fill in entries created earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using LitJson;
using UnityEngine;

public class cs_club_control
{
	// no need to init here
	public static readonly int CLUB_UNLOCK_LEVEL = 15;
	
	//----------------------------------------------------------

	#region ========== Member Variable ========== 

	//[public]
	// [system]
	private bool _isSystemOpen;
	// [core]
	private Dictionary<int, ResponseFun> _club_response_func;
	// [self Club Info]
	private List<SelfClubInfo> 		_clubInfo;

	// [ClubMemberData]
	private List<ClubMember>	 	_clubMemberInfo;
	// [Request]
	private List<cs_player_full_show_info> 	_clubRequestList;
	// [club info]
	private List<ClubInfo>			_clubJoinList;
	private List<ClubInfo>			_clubInvitationList;
	private List<ClubInfo>			_clubSearchList;
	//
	private Dictionary<int, Dictionary<int, ClubInfoRank>> _clubRankTop3;
	/// <summary>
	/// Same shape as the top-3 map above: outer keys are rank types 0, 1 and 2 created in the
	/// constructor, and each inner map is keyed by rank_number and refilled by OnClubRankAround.
	/// </summary>
	private Dictionary<int, Dictionary<int, ClubInfoRank>> _clubRankAround;
	/// <summary>
	/// Set by OnClubRankAround for rank type 0 to the entry whose club_id equals myClub's. It
	/// becomes null when that list arrives empty, and stays null before any such packet.
	/// </summary>
	private ClubInfoRank _myRank;
	/// <summary>
	/// Seconds remaining as sent in a type 0 ladder packet. GetTimeLeft subtracts the seconds
	/// elapsed since _getTimeLeftUtcStamp: 3600 received, then read 100 seconds later, gives 3500.
	/// </summary>
	private long _timeLeft;
	private DateTime _getTimeLeftUtcStamp;

	// [public]
	public uint		selfAccId;

	// [dummy]
	private cs_friend_online_info		_dummyOnlineInfo;
	/// <summary>
	/// Returned by myClub when there is no club, so callers never receive null. Writes made through
	/// myClub in that state, such as in onModifyClubClass or OnModifyAnnouncement, land on this
	/// shared object.
	/// </summary>
	private SelfClubInfo 				_dummySelfClubInfo;
	/// <summary>
	/// Empty map handed out by GetRankTop3 and GetRankAround for rank types that have no entry. The
	/// same instance is returned each time.
	/// </summary>
	private Dictionary<int, ClubInfoRank> _dummyDicClubRankInfo;
	// [local variable]
	private float _getSelfClubInfoInterval = 5000f;

	// [result codes]
	public readonly int CLUB_CREATE_SUCCESS;
	/// <summary>
	/// Each handler compares the result byte it reads against one of these fields to choose between
	/// its success path and onRecvFailed.
	/// </summary>
	public readonly int CLUB_LEVELUP_SUCCESS;
	public readonly int CLUB_APPLY_SETTING_SUCCESS;
	public readonly int CLUB_DONATE_SUCCESS;
	public readonly int CLUB_MODIFY_CLASS_SUCCESS;
	public readonly int CLUB_ADD_MEMBER_SUCCESS;
	public readonly int CLUB_MODIFY_ANNOUN_SUCCESS;
	public readonly int CLUB_DISMISS_SUCCESS;
	public readonly int CLUB_QUIT_SUCCESS;
	public readonly int CLUB_APPLY_SUCCESS;
	public readonly int CLUB_INVITE_SUCCESS;
	#endregion
	//----------------------------------------------------------
	#region ========== Constructor ==========

	public cs_club_control()
	{
		// Every container is allocated here, so ClearAllContainers and the getters never meet a
		// null list.
		_club_response_func	= new Dictionary<int, ResponseFun>();
		_clubInfo			= new List<SelfClubInfo>();
		_clubMemberInfo		= new List<ClubMember>();
		_clubRequestList	= new List<cs_player_full_show_info>();
		_clubJoinList		= new List<ClubInfo>();
		_clubInvitationList	= new List<ClubInfo>();
		_clubSearchList		= new List<ClubInfo>();
		// Only rank types 0, 1 and 2 exist. onClubRankLadder drops packets of any other type, and
		// ClearAllContainers empties the inner maps but keeps these keys.
		_clubRankTop3		= new Dictionary<int, Dictionary<int, ClubInfoRank>>() { 
				{ 0, new Dictionary<int, ClubInfoRank>()}, 
				{ 1, new Dictionary<int, ClubInfoRank>()}, 
				{ 2, new Dictionary<int, ClubInfoRank>()}, 
		};
		_clubRankAround		= new Dictionary<int, Dictionary<int, ClubInfoRank>>() { 
				{ 0, new Dictionary<int, ClubInfoRank>()}, 
				{ 1, new Dictionary<int, ClubInfoRank>()}, 
				{ 2, new Dictionary<int, ClubInfoRank>()}, 
		};
		// Gives GetTimeLeft a defined base time before the first type 0 ladder packet sets it
		// again.
		_getTimeLeftUtcStamp = DateTime.UtcNow;

		_dummySelfClubInfo	= new SelfClubInfo();
		_dummyDicClubRankInfo = new Dictionary<int, ClubInfoRank>();
	}
	//  club size from size_level
	private readonly int[] _ClubSize = { 0, 5, 6, 7, 8, 10, 12, 14, 16, 18, 20 };
	/// <summary>
	/// The first item of every ArrayList passed to onRecvFailed and the selector of its switch.
	/// Every member up to Announce has its own error table. CoolDown maps directly to one message
	/// id, and Search falls through to the default branch.
	/// </summary>
	private enum   RecvType { 
		Create,
		AddMember,
		Quit,
		Dismiss,
		Promote,
		Donate,
		Upgrade,
		Config,
		Apply,
		Invite,
		GetInvite,
		Announce,
		CoolDown,		// handle this by myself
		Search,
	}
	/// <summary>
	/// Each failure table is indexed by the server's error code. A 0 entry, or a code past the end
	/// of the table, means no message is shown. For example, a Create failure with code 2 yields
	/// 7310, and code 9 yields nothing.
	/// </summary>
	private readonly int[]	_2strCreateFail = { 0,
		0,
		7310,
		7384,
		7385,
		7386,
		7387,
		7387,
		7333,
		0,
		7308,
		7309,
		7388,
		7389,
		7610
	};
	/// <summary>
	/// Indexed by the byte error code from onAddClubMemberResult. Entry 5 is 7330, the id that
	/// onRecvFailed formats with a time value taken from the third payload item.
	/// </summary>
	private readonly int[]	_2strAddMemberFail = { 
		0,
		7392,	// ~:club_id NOT exist [fix FlashResponseBase]
		0,
		7365,
		7364,
		7330,
		7611,
		7363,
		7625,
		7626,
		7627
	};
	/// <summary>
	/// For a quit failure, only code 6 produces a message.
	/// </summary>
	private readonly int[]	_2strQuitFail = { 
		0,
		0,
		0,
		0,
		0,
		0,
		7612,
	};
	/// <summary>
	/// For a dismiss failure, only code 3 produces a message.
	/// </summary>
	private readonly int[]	_2strDismissFail = { 
		0,
		0,
		0,
		7613,
	};
	private readonly int[]	_2strPromoteFail = { 
		0,
		0,
		7603,
		7390,
		7391,
		7392,
		7393,
		7620
	};
	private readonly int[]	_2strDonateFail = { 
		0,
		0,
		7394,
		7395,
		7396,
		7624
	};
	private readonly int[]	_2strUpgradeFail = { 
		0,
		0,
		7397,
		7398,
		7399
	};
	private readonly int[]	_2strConfigFail = { 
		0,
		0,
		7400,
		7601
	};
	/// <summary>
	/// Every entry is 0, so an apply failure never queues a message. onApplyClubForClubJoin still
	/// notifies observers afterwards.
	/// </summary>
	private readonly int[]	_2strApplyFail = { 
		0,
		0,
		0,
		0
	};
	private readonly int[]	_2strInviteFail = { 
		0,
		0,
		7601,
		7333
	};
	private readonly int[]	_2strGetInviteFail = { 
		0,
		0,
		7392,	// ~:club_id NOT exist [fix FlashResponseBase]
	};
	private readonly int[]	_2strAnnounceFail = { 
		0,
		0,
		7603,
		7604,
		7389,
	};



	#endregion
	//----------------------------------------------------------

	#region ========== init ========== 

	public bool isSystemOpen { get { return _isSystemOpen; } }

	/// <summary>
	/// Resets the cached club data, marks the system closed and forgets the own account id. The
	/// handler map is left as it is, so registrations survive a reset.
	/// </summary>
	public void init()
	{
		ClearAllContainers();
		_isSystemOpen = false;
		selfAccId = 0;
	}

	/// <summary>
	/// Empties the lists and the inner rank maps. _myRank, _timeLeft and the handler map are left
	/// unchanged. It is used by init, by the player's own quit and by dismissal.
	/// </summary>
	private void ClearAllContainers()
	{
		_clubInfo.Clear();
		_clubMemberInfo.Clear();
		_clubRequestList.Clear();
		_clubJoinList.Clear();
		_clubInvitationList.Clear();
		_clubSearchList.Clear();
		foreach(var v in _clubRankTop3.Values)
		{
			v.Clear();
		}
		foreach(var v in _clubRankAround.Values)
		{
			v.Clear();
		}
	}

	/// <summary>
	/// Binds each packet type to its handler. Dictionary.Add throws on a duplicate key, so calling
	/// this a second time fails at the first type that is already registered. Registration order
	/// makes no difference to dispatch.
	/// </summary>
	public void initNetClubCallbackFunctions()
	{
		setNetClubCallbackFunc(205, this.onGetClubMembers);
		setNetClubCallbackFunc(206, this.onGetClubMemberInfo);
	    setNetClubCallbackFunc(207, this.onGetSelfClubInfo);
		setNetClubCallbackFunc(209, this.onCreateClubSuccess);
		setNetClubCallbackFunc(208, this.onCreateClubFailed);
		setNetClubCallbackFunc(211, this.onApplyClubForClubJoin);
		setNetClubCallbackFunc(210, this.onAddClubMemberResult);
		setNetClubCallbackFunc(212, this.onGetClubApplication);
		setNetClubCallbackFunc(213, this.onGetApplyPlayerData);
	    setNetClubCallbackFunc(214, this.onQuitClub);
		setNetClubCallbackFunc(215, this.onDismissClub);
		setNetClubCallbackFunc(216, this.onModifyClubClass);
		setNetClubCallbackFunc(217, this.OnClubDonate);
		setNetClubCallbackFunc(218, this.OnClubLevelUp);
		setNetClubCallbackFunc(219, this.onClubApplySetting);
		// 7. join
		setNetClubCallbackFunc(220, this.onGetRandomClubForJoin);
		setNetClubCallbackFunc(221, this.onGetClubPresidentInfo);
		setNetClubCallbackFunc(222, this.onExpiredDismiss);
		setNetClubCallbackFunc(223, this.onClubJoinCoolDown);
		setNetClubCallbackFunc(224, this.onClubInvite);
		setNetClubCallbackFunc(225, this.onGetClubInvitation);
		setNetClubCallbackFunc(226, this.onGetInviteClubInfo);
		setNetClubCallbackFunc(227, this.OnModifyAnnouncement);
		setNetClubCallbackFunc(228, this.OnSearchClubByID);
		setNetClubCallbackFunc(229, this.OnGetPlayerInfoForClubInvite);
		setNetClubCallbackFunc(230, this.onIsClubSystemOpen);
		
		setNetClubCallbackFunc(231, this.onClubRankLadder);
		setNetClubCallbackFunc(232, this.OnClubRankAround);
		setNetClubCallbackFunc(234, this.OnHaveClubLadderReward);
		setNetClubCallbackFunc(235, this.OnGetClubLadderReward);
		setNetClubCallbackFunc(237, this.OnGetOneClubRank);
	    setNetClubCallbackFunc(238, this.OnGetClubInvitatoinCount);
	}

	/// <summary>
	/// Adds one packet type to the dispatch map. A type that is already registered makes Add throw
	/// instead of replacing the handler.
	/// </summary>
	public void setNetClubCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
	{
		this._club_response_func.Add(recv_type, pCallbackFunc);
	}
	#endregion
	
	#region ========== Public SelfClubInfo ========== 
	/// <summary>
	/// Only the first cached entry counts, and an entry whose club_id is 0 counts as having no
	/// club.
	/// </summary>
	public bool hasClub
	{
		get
		{
			if (_clubInfo.Count > 0 && _clubInfo[0].club_id != 0)
				return true;
			return false;
		}
	}
	/// <summary>
	/// The first cached club when hasClub is true, otherwise the shared dummy object. This lets
	/// callers read and write fields without checking for null.
	/// </summary>
	public SelfClubInfo myClub
	{
		get
		{
			if (hasClub)
				return _clubInfo[0];
			return _dummySelfClubInfo;
		}
	}

	/// <summary>
	/// Linear search of the cached clubs by id. When nothing matches it logs an error and returns
	/// null. The donate, level-up and apply-setting handlers use the result directly.
	/// </summary>
	private SelfClubInfo getClubData(uint club_id)
	{
		for (int i = 0; i < _clubInfo.Count; ++i)
		{
			SelfClubInfo info = _clubInfo[i];
			if (info.club_id == club_id)
				return info;
		}
		UnityEngine.Debug.LogError("getClubData null. club_id: " + club_id);
		return null;
	}
	/// <summary>
	/// Removes only the first cached club with a matching id, and does nothing when no entry
	/// matches.
	/// </summary>
	private void removeClubData(uint club_id)
	{
		for (int i = 0; i < _clubInfo.Count; ++i)
		{
			if (_clubInfo[i].club_id == club_id)
			{
				_clubInfo.RemoveAt(i);
				break;
			}
		}
		return;
	}
	#endregion
	
	#region ========== Public Data ========== 
	/// <summary>
	/// Linear search of the member list by account id. Returns null when the member is not cached,
	/// and onQuitClub passes that null on to observers.
	/// </summary>
	public ClubMember getClubMemberData(uint acc_id)
	{
		for (int i = 0; i < _clubMemberInfo.Count; ++i)
		{
			ClubMember info = _clubMemberInfo[i];
			if (info.acc_id == acc_id)
				return info;
		}
		return null;
	}

	public void removeClubMemberData(uint acc_id)
	{
		for (int i = 0; i < _clubMemberInfo.Count; ++i)
		{
			if (_clubMemberInfo[i].acc_id == acc_id)
			{
				_clubMemberInfo.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Returns 0 for members whose class fails ClubClass.canReview, and also when there is no club,
	/// because the dummy's class is checked instead.
	/// </summary>
	public int getRequestsCount()
	{
		if (ClubClass.canReview(myClub._class))
			return _clubRequestList.Count;
		return 0;
	}

	/// <summary>
	/// Builds "current / max". Configured limits are used only when the XML data is loaded,
	/// MEMBERS_MAX1 is nonzero and the level is within LEVEL_MAX. Otherwise the fallback table is
	/// indexed by level, so that path needs a level from 0 to 10. For example, a level 3 club of 4
	/// members without XML data gives "4 / 7".
	/// </summary>
	public string clubSizeToString(ClubInfo obj)
	{
		if (cs_xml_data.getInstance.isXMLReadFinish)
		{
			long membersMax = cs_xml_data.getInstance.getClubSetting(ClubSetting.MEMBERS_MAX1);
            
            long clubLevelMax = cs_xml_data.getInstance.getClubSetting(ClubSetting.LEVEL_MAX);
            
            if (membersMax != 0 && obj.level <= clubLevelMax)
			{
				// Levels 1 to 5 read their own setting. Any other level that still passes the
				// LEVEL_MAX check keeps this default of 5.
				long ClubSize = 5;
				switch (obj.level)
				{
				case 1: ClubSize = cs_xml_data.getInstance.getClubSetting(ClubSetting.MEMBERS_MAX1); break;
				case 2: ClubSize = cs_xml_data.getInstance.getClubSetting(ClubSetting.MEMBERS_MAX2); break;
				case 3: ClubSize = cs_xml_data.getInstance.getClubSetting(ClubSetting.MEMBERS_MAX3); break;
				case 4: ClubSize = cs_xml_data.getInstance.getClubSetting(ClubSetting.MEMBERS_MAX4); break;
				case 5: ClubSize = cs_xml_data.getInstance.getClubSetting(ClubSetting.MEMBERS_MAX5); break;
				}
				return obj.club_size + " / " + ClubSize;
			}
		}
		
		//! Default value
		return obj.club_size + " / " + _ClubSize[obj.level];
	}

	/// <summary>
	/// Display form, for example title "Aces" with id 42 gives "Aces ( ID: 42 )".
	/// </summary>
	public string clubTitleToString(ClubInfo obj)
	{
		return obj.title + " ( ID: " + obj.club_id + " )";
	}

	//----------------------------------------------------------
	// Error code  definitions.
	// object: n number of object1
	// success
	// 2: null arguments
	// 
	// ## CreateClubResult (3)
	// part of CreateClub result
	// Failure Case:
	//  3: invalid club name length
	// 	4: invalid club purpose length
	// 	5: invalid club announcement length
	// 	6: invalid club banner range
	// 	7: invalid club apply range
	//  8: invalid club size level range
	// 	9: invalid club title
	// 	10: not enough achievment to create a club
	// 	11: not enough money to create a club
	// 	12: invalid LC status to create a club
	// 	13: invalid initial money
	// 	14: terrible... fail for some reason... please tell another player to help repoting
	//	15: invalid club id

	// ## AddClubMemberAskResult (11)
	// part of AddClubMemberAsk result
	// Failure Case:
	//	0: club full ( applicant or inviter ) [club_id NOT fit]
	//	1: [club_id NOT exist] [club_
	//	2: p have club ( applicant or inviter )
	//	3: null applicants vector
	//	4: target achieve min_member_ach requirement
	//	5: u SHOULD NOT be here
	//	6: no permission
	//	7: [club_member_info_list NOT fit]
	//	8: duplicat applicant
	//	9: [target already have club]
	//	10:[fix FlashResponseBase]

	// ## ApplyClub (16 )
	// Failure Case:
	//	3: wrong arg
	//	4: duplicated apply
	//	5: already have club
	//	6: invalid LC status
	// 	8: CLUB_MODIFY_ANNOUN_FAIL
	//  13: wrong info 
	//	15: !GMethod.IsAccInCache(club_president_acc_id)
	// 	16: achievement not enough
	// 	14: Join cooldown
	// SUCCESS: 0 - CLUB_APPLY_INVITE_SUCCESS
	//			1 - CLUB_APPLY_SUCCESS
	//			2 - CLUB_REJOIN_SUCCESS
	// object: int sub_code(we should send applyOrAskResult)

	// ## QuitClubResult (12)
	// CLUB_QUIT_SUCCESS
	// club_quit_extinguish_name club_repu:interger(because 22)
	// 
	// ## DismissClubResult (13)
	// store_id
	// store_name
	// 
	// ## ModifyClubClassS2C (14) ## 
	// store_id
	// store_name
	// new_class

	// ModifyClubAppay_results
	// object: 0.) class promotion result
	//		Failure Case:
	//		1: no permission
	//		2: target not exist [wtf fix FlashResponseBase]
	//		3: already that class
	//		4: you can't demote your subordinates
	//		5: you can't promote your subordinates
	//		6: target not in your club
	//		7: fix FlashResponseBase
	//		8: unique president! 
	// Success:
	//		0: CLUB_PRESIDENT_DEMOTE_SUCCESS( "CLUB_PRESIDENT_DEMOTE_SUCCESS")						
	//		1: CLUB_PRESIDENT_RECRUIT_SUCCESS( "CLUB_PRESIDENT_RECRUIT_SUCCESS")
	
	// ClubDonate
	// object: 0.) donate_result define
	//		Failure Case:
	//		1- wrong_club_id: donate failed because the player donated to the wrong club_id
	//		2- donate_money_not_match: donate failed because the amount of money donated doesn't match client's records
	//		3- not_enough_money: not enough money to donate
	//		4- exceed_daily_donate_limit: exceed the daily donation limit
	//		5- fix FlashResponseBase:
	// Success:
	//		0: CLUB_DONATE_SUCCESS
	// obj #1 : double new_club_money 
	// obj #2 : double new_donate_limit
	// obj #3 : double new_self_today_total
	
	// LevelUpClub
	// object: 0.) levelup result define
	//		Failure Case:
	//		1- wrong_club_id: LevelUp failed because the player donated to the wrong club_id
	//		2- level_status_not_match: ??
	//		3- not_enough_money: LevelUp failed because not enough money in the club
	//		4- level_max: the club has reached the highest level and can't be levelup anymore
	//		5- fix FlashResponseBase:
	// Success:
	//		0- CLUB_LEVELUP_SUCCESS
	// object #1: int	new_club_level
	// object #2: int64 new_club_money
	
	// ClubApplySetting
	// object: 0.) setting result define
	//		Failure Case:
	//		1: invalid apply setting
	//			CLUB_APPLY_SETTING_INVALID	"CLUB_APPLY_SETTING_INVALID"
	//			wrong_club_id: LevelUp failed because the player donated to the wrong club_id
	//			apply_status_not_match: ??
	//		2: fix FlashResponseBase
	// Success:
	//		0- CLUB_APPLY_SETTING_SUCCESS
	// object #1: int	new_club_apply_setting
	
	// InviteClub
	// object: 0.) invite result define
	//		Failure Case:
	//		0: club full [MSG 6001]
	//		1: ouch! club system has problem NOT your fault try again later. [MSG 732]
	//		2: [MSG 6004]
	//		3: null applicants vector
	//		4: target have already received or applied [MSG 6002]
	//		5: u SHOULD NOT be here
	//		6: no permission [MSG 6010]
	//		7: null member info list
	//		8: duplicat applicant
	//		9: target already have club [MSG 6002]
	//		10: not achieved to join [MSG 6011]
	// Success:
	//		0- CLUB_INVITE_SUCCESS
	
	// ModifyAnnouncement
	// object: 0.) modify announcement result define
	//		Failure Case:
	//		1- not_in_club
	//		2- no_permission
	//		3- string_too_long
	//		4- empty_string
	//		5- fix FlashResponseBase
	// Success:
	//		0- CLUB_MODIFY_ANNOUN_SUCCESS: modify announcement success
	// object #1 : str	string announcement
	
	// SearchClubByID
	// object: 0.) search club result
	//		Failure Case:
	//		invalid_club_id
	//		Success:
	//		0: search success
	//	object #1 : int32 int seq
	//	object #2 : double int club_id
	//	object #3~: club_info_event vector<club_info_event*>

	#endregion
	
	#region ========== RECV and SEND message of CLUB ========== 
	public void onRecvFailed(ArrayList arg)
	{
		// arg[0] is a RecvType and arg[1] the error code. CoolDown and AddMember also supply
		// arg[2], which message 7330 formats. Negative codes are dropped before any lookup.
		RecvType type = (RecvType)arg[0];
		int error_code = (int)arg[1];

		if (error_code < 0)
		{
			return;
		}

		int msg_id = 0;

		switch (type)
		{
		case RecvType.Create:
			// Every table case follows the same guard: a code beyond the table, or one mapped to
			// 0, returns without showing anything. For example, a Dismiss failure with code 3
			// shows 7613, and code 1 is silent.
			if (_2strCreateFail.Length - 1 < error_code)
				return;
			if (_2strCreateFail[error_code] == 0)
				return;
			msg_id = _2strCreateFail[error_code];
			break;
		case RecvType.AddMember:
            if (_2strAddMemberFail.Length - 1 < error_code)
				return;
			if (_2strAddMemberFail[error_code] == 0)
				return;
			msg_id = _2strAddMemberFail[error_code];
			break;
		case RecvType.Quit:
			if (_2strQuitFail.Length - 1 < error_code)
				return;
			if (_2strQuitFail[error_code] == 0)
				return;
			msg_id = _2strQuitFail[error_code];
			break;
		case RecvType.Dismiss:
			if (_2strDismissFail.Length - 1 < error_code)
				return;
			if (_2strDismissFail[error_code] == 0)
				return;
			msg_id = _2strDismissFail[error_code];
			break;
		case RecvType.Promote:
			if (_2strPromoteFail.Length - 1 < error_code)
				return;
			if (_2strPromoteFail[error_code] == 0)
				return;
			msg_id = _2strPromoteFail[error_code];
			break;
		case RecvType.Donate:
			if (_2strDonateFail.Length - 1 < error_code)
				return;
			if (_2strDonateFail[error_code] == 0)
				return;
			msg_id = _2strDonateFail[error_code];
			break;
		case RecvType.Upgrade:
			if (_2strUpgradeFail.Length - 1 < error_code)
				return;
			if (_2strUpgradeFail[error_code] == 0)
				return;
			msg_id = _2strUpgradeFail[error_code];
			break;
		case RecvType.Config:
			if (_2strConfigFail.Length - 1 < error_code)
				return;
			if (_2strConfigFail[error_code] == 0)
				return;
			msg_id = _2strConfigFail[error_code];
			break;
		case RecvType.Apply:
			if (_2strApplyFail.Length - 1 < error_code)
				return;
			if (_2strApplyFail[error_code] == 0)
				return;
			msg_id = _2strApplyFail[error_code];
			break;
		case RecvType.Invite:
			if (_2strInviteFail.Length - 1 < error_code)
				return;
			if (_2strInviteFail[error_code] == 0)
				return;
			msg_id = _2strInviteFail[error_code];
			break;
		case RecvType.GetInvite:
			if (_2strGetInviteFail.Length - 1 < error_code)
				return;
			if (_2strGetInviteFail[error_code] == 0)
				return;
			msg_id = _2strGetInviteFail[error_code];
			break;
		case RecvType.Announce:
			if (_2strAnnounceFail.Length - 1 < error_code)
				return;
			if (_2strAnnounceFail[error_code] == 0)
				return;
			msg_id = _2strAnnounceFail[error_code];
			break;
		// CoolDown bypasses the tables. onClubJoinCoolDown passes its time value as both the code
		// and arg[2], so a negative time is already dropped by the early return.
		case RecvType.CoolDown:
			msg_id = 7330;
			break;
		default:
        	// Reached by the Search type, which has no case. It queues raw text with 2 as the
        	// first item instead of a message id, for example "type :13 code: 5".
        	ArrayList arrList_1 = new ArrayList();
			arrList_1.Add(2);
			arrList_1.Add(String.Format("type :{0} code: {1}", (int)arg[0], (int)arg[1]));
			cs_main.getInstance.getCsMM.addMessage(1, arrList_1, MsgUniqueType.NORMAL);
			return;
		}

		// Payload layout: the leading 1, the message id, a flag telling whether format arguments
		// follow, then the argument array when the flag is true.
		ArrayList arrList = new ArrayList();
		arrList.Add(1);
		arrList.Add(msg_id);
		// 7330 needs arg[2] as seconds. The CoolDown and AddMember callers supply it, so an
		// AddMember failure with code 5 shows kInfo formatted by GMethod.getTimeFromSec.
		if (msg_id == 7330)
		{
			arrList.Add(true);
            String sTime = GMethod.getTimeFromSec((int)arg[2]);
			arrList.Add( new object[] { sTime });
		}
		else if (msg_id == 7620)
		{
			arrList.Add(true);
			arrList.Add( new object[] { 
					cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_LEVEL_MIN),
					cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_ACHIV)
				} );
		}
		else if (msg_id == 7309)
		{
			arrList.Add(true);
			arrList.Add( new object[] { 
					cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_ACHIV)
				} );
		}
		else
		{
			arrList.Add(false);
		}
		cs_main.getInstance.getCsMM.addMessage(1, arrList, MsgUniqueType.NORMAL);
	}

	/// <summary>
	/// Null until OnClubRankAround finds the own club in a type 0 list, and null again after that
	/// list arrives empty.
	/// </summary>
	public ClubInfoRank GetMyRank()
	{
		return _myRank;
	}
	public Dictionary<int, ClubInfoRank> GetRankTop3(int type)
	{
		if (_clubRankTop3.ContainsKey(type))
			return _clubRankTop3[type];
		return _dummyDicClubRankInfo;
	}
	public Dictionary<int, ClubInfoRank> GetRankAround(int type)
	{
		if (_clubRankAround.ContainsKey(type))
			return _clubRankAround[type];
		return _dummyDicClubRankInfo;
	}
	/// <summary>
	/// Looks only at the rank type 2 top list. Any entry there counts as ranks having been
	/// received.
	/// </summary>
	public bool ReceivedRankOnce()
	{
		if (GetRankTop3(2).Count > 0)
			return true;
		return false;
	}
	/// <summary>
	/// Only rank type 0 is tracked, and every other type returns 0. The value decreases by one per
	/// elapsed second and is not clamped at zero.
	/// </summary>
	public long GetTimeLeft(int type = 0)
	{
		if (type == 0)
		{
			return _timeLeft - (long)DateTime.UtcNow.Subtract(_getTimeLeftUtcStamp).TotalSeconds;
		}
		return 0;
	}
	/// <summary>
	/// Packet types with no registered handler are ignored. Each handler must read exactly the
	/// fields its packet carries, because the reads advance through the packet.
	/// </summary>
	public void onSvrPacketRcv(int recv_type, TcpNet.FlashResponseBase prt)
	{
		if (!this._club_response_func.ContainsKey(recv_type))
			return;

		this._club_response_func[recv_type](prt);
	}
	/// <summary>
	/// Replaces the member list with bare records, then notifies observers with the account ids and
	/// requests each member's details. The detail replies are merged by onGetClubMemberInfo. An
	/// empty list sends neither the notification nor the request.
	/// </summary>
	private void onGetClubMembers(TcpNet.FlashResponseBase prt)
	{
        int member_num = prt.readInt();
		List<uint> targets = new List<uint>(); //Key_List
		_clubMemberInfo.Clear();
		for (int i = 0; i < member_num; ++i)
		{
			ClubMember memberData = new ClubMember();
			memberData.acc_id	= prt.readC_DWORD();
			memberData.club_id	= prt.readC_DWORD();
			memberData._class	= prt.readInt();
			memberData.reputation = prt.readC_DWORD();

			_clubMemberInfo.Add(memberData);
			targets.Add(memberData.acc_id);
		}

		// notify
		if (targets.Count > 0)
		{
	        ArrayList arrList = new ArrayList();
			arrList.Add(targets);
			ClubSubject.Instance.SubjectNotify(1034, arrList);
			cs_net_sender.getInstance.sendGetClubMemberInfo(targets);
		}
	}

	/// <summary>
	/// Merges one player record into the cached member with the same account id, then notifies with
	/// that member. A record for an account that is not cached is discarded.
	/// </summary>
	private void onGetClubMemberInfo(TcpNet.FlashResponseBase prt)
	{
		cs_friend_online_info onlineData = new cs_friend_online_info();
		// onlineData is non-null and readOnlineData is true, so readPlayerInfo replaces it through
		// the ref parameter with the freshly parsed online block.
		cs_friend_share_data shareData = this.readPlayerInfo(prt, true, ref onlineData);
		for (int i = 0; i < _clubMemberInfo.Count; ++i)
		{
			ClubMember info = _clubMemberInfo[i];
			if (info.acc_id == shareData.acc_ID)
			{
				onlineData.acc_id = shareData.acc_ID;
				info.shareData = shareData;
				info.onlineInfo = onlineData;
				ArrayList arrList_1 = new ArrayList();
				arrList_1.Add(info);
				ClubSubject.Instance.SubjectNotify(1007, arrList_1);
				break;
			}
		}
	}
	
	/// <summary>
	/// Each club record is prefixed by the player's class and reputation in that club. The cached
	/// club list is rebuilt, and the president ids are collected while reading. Observers are
	/// notified at the end even when the packet holds no clubs.
	/// </summary>
	private void onGetSelfClubInfo(TcpNet.FlashResponseBase prt)
	{
		int club_count = prt.readInt();
		List<uint> targets = new List<uint>(); //Key_List

		// READ CLUB INFO
		_clubInfo.Clear();
		for (int i = 0; i < club_count; ++i)
		{
		    int self_club_class = prt.readInt();
			uint self_reputation = prt.readC_DWORD();
			SelfClubInfo clubInfo = new SelfClubInfo();
			readSelfClubInfo(clubInfo, prt);
			clubInfo._class = self_club_class;
			clubInfo.reputation = self_reputation;

			_clubInfo.Add(clubInfo);
			targets.Add(clubInfo.club_president_acc_id);
		}

		// Only the first entry is treated as the own club. Its "me" record and the follow-up
		// requests depend on it having a nonzero club_id.
		if (_clubInfo.Count > 0)
		{
			SelfClubInfo clubInfo = _clubInfo[0];
			if (clubInfo.club_id != 0)
			{
				// set my info
		        cs_player_full_show_info otherInfo = cs_player_self_data.getInstance.full_show_info;
				selfAccId = otherInfo.accID;
				clubInfo.me.acc_id		= selfAccId;
		       	clubInfo.me.club_id		= clubInfo.club_id;
				cs_friend_share_data sharedata = new cs_friend_share_data();
				sharedata.acc_ID			= otherInfo.accID;		
				sharedata.ach_points		= otherInfo.ach_points;		
				sharedata.login_web_type	= otherInfo.login_web_type;		
				sharedata.login_web_UID		= otherInfo.login_web_UID;		
				sharedata.main_exp			= otherInfo.main_exp;		
				sharedata.money				= otherInfo.money;		
				sharedata.nickname			= otherInfo.nickname;		
				sharedata.profileImage		= otherInfo.profileImage;
				clubInfo.me.shareData	= sharedata;

				cs_player_self_data playerData = cs_player_self_data.getInstance;
				cs_friend_online_info onlineInfo = new cs_friend_online_info();
				onlineInfo.acc_id 		= otherInfo.accID;
				onlineInfo.area_id		= playerData.play_area_id;
				// The bet is derived from the play area id through splitPlayAreaIDToBetID, not
				// read separately.
				onlineInfo.bet			= (int)cs_main.splitPlayAreaIDToBetID((uint)playerData.play_area_id);
				onlineInfo.game_id		= playerData.table_Info.game_id;
				onlineInfo.game_table_id= playerData.table_Info.game_table_id;
				clubInfo.me.onlineInfo	= onlineInfo;

				// send target[Get_President_Data]
				List<uint> presidentList = new List<uint>();
				presidentList.Add(clubInfo.club_president_acc_id);
				cs_net_sender.getInstance.sendGetClubPresidentInfo(presidentList);

				// get clubApply for admin or above
				if (ClubClass.canReview(clubInfo._class))
				{
					cs_net_sender.getInstance.sendGetClubApplication(clubInfo.club_id);
				}
			}
		}

		// notify
		ClubSubject.Instance.SubjectNotify(1005, null);
	}

	/// <summary>
	/// Forwards the new club's fields to observers in the order they were read, and does not touch
	/// the cached club list.
	/// </summary>
	private void onCreateClubSuccess(TcpNet.FlashResponseBase prt)
	{
		// create newly then set data into SelfClubInfo
		ArrayList arrList = new ArrayList();
		uint		kClubId = prt.readC_DWORD();
		string		kClubName = TcpNet.FlashResponseBase.readString(prt);
		int 		kClubApply = prt.readByte();
		int			kClubSize = prt.readC_WORD();	// 9.
		int			kClubBanner = prt.readC_WORD();
		uint		kClubPresAcc = prt.readC_DWORD();
		int			kClubLevel = prt.readInt();
		int			kClubSuccess = prt.readByte();
		arrList.Add(kClubId);
		arrList.Add(kClubName);
		arrList.Add(kClubApply);
		arrList.Add(kClubSize);
		arrList.Add(kClubBanner);
		arrList.Add(kClubPresAcc);
		arrList.Add(kClubLevel);
		arrList.Add(kClubSuccess);
		
        ClubSubject.Instance.SubjectNotify(1020, arrList);
	}
	
	/// <summary>
	/// Observers get the success byte and error code first. Then the code goes through the Create
	/// table for a user message.
	/// </summary>
	private void onCreateClubFailed(TcpNet.FlashResponseBase prt)
	{
		int kSuccess = prt.readByte();
		int kErrCode = prt.readInt();

		ArrayList arrList = new ArrayList();
		arrList.Add(kSuccess);
		arrList.Add(kErrCode);
        ClubSubject.Instance.SubjectNotify(1006, arrList);

		// recv fail
		ArrayList arrList_1 = new ArrayList();
		arrList_1.Add(RecvType.Create);
		arrList_1.Add(kErrCode);
		onRecvFailed(arrList_1);
	}
	
	/// <summary>
	/// Only a success byte of 1 counts as success. Any other value is treated as an Apply error
	/// code, and because that table is all zeros, only the notification 1001 follows.
	/// </summary>
	private void onApplyClubForClubJoin(TcpNet.FlashResponseBase prt)
	{
		int kSuccess = prt.readByte();
        if (kSuccess == 1)
        {
			// player_apply.script
	        ArrayList arrList = new ArrayList();
			arrList.Add(kSuccess);
			ClubSubject.Instance.SubjectNotify(1004, arrList);
        }
        else
        {
			ArrayList arrList_1 = new ArrayList();
			arrList_1.Add(RecvType.Apply);
			arrList_1.Add(kSuccess);
			onRecvFailed(arrList_1);

           	ClubSubject.Instance.SubjectNotify(1001, null);
        }
	}

	/// <summary>
	/// Read order is club id, account id, class, an info int, then two bytes. On success the own
	/// club is fetched again. On failure kInfo travels as arg[2] for message 7330.
	/// </summary>
	private void onAddClubMemberResult(TcpNet.FlashResponseBase prt)
	{
		ClubMember info = new ClubMember();
		info.club_id= prt.readC_DWORD();
		info.acc_id	= prt.readC_DWORD();
		info._class	= prt.readInt();
		int kInfo	= prt.readInt();
		int kSuccess= prt.readByte();
		int kErrCode= prt.readByte(); 
		if (kErrCode == CLUB_ADD_MEMBER_SUCCESS)
		{
			ArrayList arrList_2 = new ArrayList();
			arrList_2.Add(info);
            arrList_2.Add(kSuccess);
			arrList_2.Add(kErrCode);
			ClubSubject.Instance.SubjectNotify(1019, arrList_2);
			
			//get self club info anyway
			cs_net_sender.getInstance.sendGetSelfClubInfo();
		}
		else
	    {
			// recv fail
			ArrayList arrList_1 = new ArrayList();
			arrList_1.Add(RecvType.AddMember);
			arrList_1.Add(kErrCode);
			arrList_1.Add(kInfo);
			onRecvFailed(arrList_1);
			
	        ClubSubject.Instance.SubjectNotify(1001, null);
		}
	}

	/// <summary>
	/// Rebuilds the applicant list with entries that hold only an account id. Observers get the
	/// ids, and onGetApplyPlayerData fills in each entry when its details arrive.
	/// </summary>
	private void onGetClubApplication(TcpNet.FlashResponseBase prt)
	{
		int num = prt.readInt();
		List<uint> targets = new List<uint>();	// for send CS_ApplyInfo
		_clubRequestList.Clear();

		for (int i = 0; i < num; ++i)
		{
			uint playerAccId = prt.readC_DWORD();
			cs_player_full_show_info playerInfo = new cs_player_full_show_info();
			playerInfo.accID	= playerAccId;
			_clubRequestList.Add(playerInfo);
			targets.Add(playerAccId);
		}

		ArrayList arrList = new ArrayList();
		arrList.Add(targets);
		ClubSubject.Instance.SubjectNotify(1018, arrList);
	}
	/// <summary>
	/// Copies the parsed fields into the matching request entry in place, so references already
	/// held elsewhere see the update. A record for an account that is not cached is dropped.
	/// </summary>
	private void onGetApplyPlayerData(TcpNet.FlashResponseBase prt)
	{
		cs_player_full_show_info info = new cs_player_full_show_info();
		info.accID			= prt.readC_DWORD();
		info.login_web_UID  = TcpNet.FlashResponseBase.readString(prt);
		info.login_web_type	= prt.readC_WORD(); 
		info.nickname		= TcpNet.FlashResponseBase.readString(prt);
		info.profileImage 	= prt.readByte();
		info.main_exp		= prt.readDouble();
		info.ach_points		= prt.readC_DWORD();
		info.money			= prt.readDouble();
		for (int i = _clubRequestList.Count - 1; i >= 0; --i)
		{
			cs_player_full_show_info request = _clubRequestList[i];
			if (request.accID == info.accID)
			{
				// set member request data
				request.login_web_UID = info.login_web_UID;
				request.login_web_type = info.login_web_type;
				request.nickname = info.nickname;
				request.profileImage = info.profileImage;
				request.main_exp = info.main_exp;
				request.ach_points = info.ach_points;
				request.money = info.money;
				// notify
                ArrayList arrList = new ArrayList();
                arrList.Add(request);
				ClubSubject.Instance.SubjectNotify(1017, arrList);
				break;
			}
		}
	}
	
	/// <summary>
	/// The int after the two ids is read only to keep the following bytes aligned. On success, the
	/// player's own departure clears all caches. Another member's departure notifies observers with
	/// that member, or null if not cached, before removing it.
	/// </summary>
	private void onQuitClub(TcpNet.FlashResponseBase prt)
	{
		uint    stepOutClubId = prt.readC_DWORD(); 
		uint    stepOutAccId = prt.readC_DWORD(); 
		int	    unknown	= prt.readInt();
		int		success = prt.readByte();
        int		err_code = prt.readByte();
		if (err_code == CLUB_QUIT_SUCCESS)
		{
			// quit club FlashResponseBase
			if (selfAccId == stepOutAccId)
			{
				// clear self data
				ClearAllContainers();
				// notify
				ClubSubject.Instance.SubjectNotify(1028, null);
			}
			else
			{
				// clear someon else stepOutAccId data
				ClubMember member = getClubMemberData(stepOutAccId);

				ArrayList arrList = new ArrayList();
				arrList.Add(member);
			    ClubSubject.Instance.SubjectNotify(1011, arrList);
				// remove it
				removeClubMemberData(stepOutAccId);
			}
		}
		else
		{
		    ArrayList arrList = new ArrayList();
			arrList.Add(RecvType.Quit);
			arrList.Add(err_code);
			onRecvFailed(arrList);
		}
	}

	/// <summary>
	/// The club id and name are read only to reach the result byte. A successful dismissal clears
	/// every cache, just as the player's own quit does.
	/// </summary>
	private void onDismissClub(TcpNet.FlashResponseBase prt)
	{
		// clear self data
		prt.readC_DWORD();//uint	kClubId
		TcpNet.FlashResponseBase.readString(prt);//string kClubName
		int kErrCode = prt.readByte();
		if (kErrCode == CLUB_DISMISS_SUCCESS)
		{
			ClearAllContainers();
			// notify
			ClubSubject.Instance.SubjectNotify(1027, null);
		}
		else
		{
			// failed
			ArrayList arrList = new ArrayList();
			arrList.Add(RecvType.Dismiss);
			arrList.Add(kErrCode);
			onRecvFailed(arrList);
		}
	}

	/// <summary>
	/// When the changed account is the player's own, myClub's class is updated, which affects
	/// getRequestsCount. If there is no club, this writes to the dummy object.
	/// </summary>
	private void onModifyClubClass(TcpNet.FlashResponseBase prt)
	{
		uint	kAccId = prt.readC_DWORD();//uint	kAccId
		int		kClass = prt.readInt();//int	kClass
		int		kErrCode = prt.readByte();//int	kErrCode
		//success
		if (kErrCode == CLUB_MODIFY_CLASS_SUCCESS)
		{
			if (selfAccId == kAccId)
			{
				myClub._class = kClass;
			}

            ArrayList arrList = new ArrayList();
            arrList.Add(kAccId);
            arrList.Add(kClass);
            ClubSubject.Instance.SubjectNotify(1013, arrList);
		}
		else
		{
            ArrayList arrList = new ArrayList();
			arrList.Add(RecvType.Promote);
			arrList.Add(kErrCode);
			onRecvFailed(arrList);
		}
		
	}

	/// <summary>
	/// kMoney replaces the club's money and kToday the player's own total for the day. Only the
	/// donated amount is forwarded to observers.
	/// </summary>
	private void OnClubDonate(TcpNet.FlashResponseBase prt)
	{
		uint	kClubId = prt.readC_DWORD();
		double	kDonate = prt.readDouble();
		double	kMoney = prt.readDouble();
		double	kToday = prt.readDouble();
		int		kErrCode = prt.readByte();//int	kErrCode
		//success
		if (kErrCode == CLUB_DONATE_SUCCESS)
		{
			SelfClubInfo clubData = getClubData(kClubId);
			clubData.property_money = kMoney;
			clubData.me.self_today_total = kToday;
            ArrayList arrList = new ArrayList();
            arrList.Add(kDonate);
			ClubSubject.Instance.SubjectNotify(1030, arrList);
			
		}
		else
		{
            ArrayList arrList = new ArrayList();
			arrList.Add(RecvType.Donate);
			arrList.Add(kErrCode);
			onRecvFailed(arrList);
		}
	}
	
	/// <summary>
	/// The money arrives as a 64-bit value. The size text is rebuilt because the maximum depends on
	/// level: without XML data, a level change from 2 to 3 turns "4 / 6" into "4 / 7".
	/// </summary>
	private void OnClubLevelUp(TcpNet.FlashResponseBase prt)
	{
		uint	kClubId = prt.readC_DWORD();
		int		kLevel = prt.readInt();
		double	kMoney = prt.readC_DWORDLONG();
		int		kErrCode = prt.readByte();//int	kErrCode
		//success
		if (kErrCode == CLUB_LEVELUP_SUCCESS)
		{
			SelfClubInfo clubData = getClubData(kClubId);
			clubData.level = kLevel;
			clubData.property_money = kMoney;
			clubData.club_size_view = clubSizeToString(clubData);
			
            ClubSubject.Instance.SubjectNotify(1022, null);
			
		}
		else
		{
            ArrayList arrList = new ArrayList();
			arrList.Add(RecvType.Upgrade);
			arrList.Add(kErrCode);
			onRecvFailed(arrList);
		}
	}
	
	/// <summary>
	/// On success only the apply setting of the matching cached club changes.
	/// </summary>
	private void onClubApplySetting(TcpNet.FlashResponseBase prt)
	{
        uint	kClubId = prt.readC_DWORD();
        int		kApply = prt.readByte();
        int		kErrCode = prt.readByte();
        if (kErrCode == CLUB_APPLY_SETTING_SUCCESS)
        {
			SelfClubInfo clubData = getClubData(kClubId);
			clubData.apply = kApply;

            ClubSubject.Instance.SubjectNotify(1000, null);
			
        }
        else
        {
            ArrayList arrList = new ArrayList();
			arrList.Add(RecvType.Config);
			arrList.Add(kErrCode);
			onRecvFailed(arrList);

        }
		
	}
	
	/// <summary>
	/// Replaces the join list with full club records. The same list instance is handed to
	/// observers, so later president updates made in place reach them.
	/// </summary>
	private void onGetRandomClubForJoin(TcpNet.FlashResponseBase prt)
	{
        int num = prt.readInt();
		_clubJoinList.Clear();
		for (int i = 0; i < num; ++i)
		{
			ClubInfo clubInfo = new ClubInfo();
			readClubInfo(clubInfo, prt);
			_clubJoinList.Add(clubInfo);
		}

		// notify
        ArrayList arrList = new ArrayList();
        arrList.Add(_clubJoinList);
		ClubSubject.Instance.SubjectNotify(1002, arrList);
	}
	
	/// <summary>
	/// Parses a player record without online data and attaches it to the first club, scanned from
	/// the end, whose president matches. The own clubs are searched first, then the join list, then
	/// the search list. Only one club is updated, and one notification is sent, per packet.
	/// </summary>
	private void onGetClubPresidentInfo(TcpNet.FlashResponseBase prt)
	{
        cs_friend_share_data info = this.readPlayerInfo(prt, false, ref _dummyOnlineInfo);
		for (int i = _clubInfo.Count - 1; i >= 0; --i)
		{
			ClubInfo club = _clubInfo[i];
			if (club.club_president_acc_id == info.acc_ID)
			{
				// set data
				club.club_president_data = info;
				// notify
                ArrayList arrList = new ArrayList();
                arrList.Add(club);
				ClubSubject.Instance.SubjectNotify(1016, arrList);
				return;
			}
		}
		for (int i = _clubJoinList.Count - 1; i >= 0; --i)
		{
			ClubInfo club = _clubJoinList[i];
			if (club.club_president_acc_id == info.acc_ID)
			{
				// set data
				club.club_president_data = info;
				// notify
                ArrayList arrList = new ArrayList();
                arrList.Add(club);
				// player_join.script
				ClubSubject.Instance.SubjectNotify(1016, arrList);
				return;
			}
		}
		for (int i = _clubSearchList.Count - 1; i >= 0; --i)
		{
			ClubInfo club = _clubSearchList[i];
			if (club.club_president_acc_id == info.acc_ID)
			{
				// set data
				club.club_president_data = info;
				// notify
                ArrayList arrList = new ArrayList();
                arrList.Add(club);
				// player_join.script
				ClubSubject.Instance.SubjectNotify(1016, arrList);
				return;
			}
		}
	}
	/// <summary>
	/// Consumes this packet's fields without changing any state.
	/// </summary>
	private void onExpiredDismiss(TcpNet.FlashResponseBase prt)
	{
        prt.readC_DWORD();  // club_id
        prt.readC_DWORD();  // pres
        TcpNet.FlashResponseBase.readString(prt);       // name
		prt.readInt();      // exist_club_count
 		prt.readByte();     // exist
	}
	
	/// <summary>
	/// The time is passed twice: as the code, so negative values are dropped, and as arg[2] for
	/// formatting message 7330.
	/// </summary>
	private void onClubJoinCoolDown(TcpNet.FlashResponseBase prt)
	{
		int time = prt.readInt();
        int kErrCode = time;
		ArrayList arrList = new ArrayList();
		arrList.Add(RecvType.CoolDown);
		arrList.Add(kErrCode);
		arrList.Add(time);
		onRecvFailed(arrList);
	}
	
	private void onClubInvite(TcpNet.FlashResponseBase prt)
	{
		int kSuccess = prt.readByte();//int kSuccess
		if (kSuccess == CLUB_INVITE_SUCCESS)
		{
			ClubSubject.Instance.SubjectNotify(1009, null);
		}
		else
		{
			// send fail
			ArrayList arrList_1 = new ArrayList();
			arrList_1.Add(RecvType.Invite);
			arrList_1.Add(kSuccess);
			onRecvFailed(arrList_1);
		}
	}
	
	/// <summary>
	/// The retrieve byte is read only to advance. The invitation list is rebuilt with entries that
	/// hold only a club id, and observers get just the count. Details are fetched separately
	/// through GetClubInvitationDetail.
	/// </summary>
	private void onGetClubInvitation(TcpNet.FlashResponseBase prt)
	{
		int kRetrieve = prt.readByte();
		int sendCount = prt.readInt();	// 29.
		
		List<uint> targets = new List<uint>();
		_clubInvitationList.Clear();
		for (int i = 0; i < sendCount; ++i)
		{
			ClubInfo clubInfo = new ClubInfo();
			clubInfo.club_id = prt.readC_DWORD();
            targets.Add(clubInfo.club_id);
			_clubInvitationList.Add(clubInfo);
		}

		// notify
        ArrayList arrList = new ArrayList();
        arrList.Add(sendCount);
		ClubSubject.Instance.SubjectNotify(1032, arrList);
	}
	/// <summary>
	/// Requests details for every cached invitation id. Nothing is sent when the list is empty.
	/// </summary>
	public void GetClubInvitationDetail()
	{
		List<uint> targets = new List<uint>();
		for (int i = 0; i < _clubInvitationList.Count; ++i)
		{
			targets.Add(_clubInvitationList[i].club_id);
		}

		if (_clubInvitationList.Count > 0)
			cs_net_sender.getInstance.sendGetInviteClubInfo(targets);
	}
	
	/// <summary>
	/// Copies the fields of each detail record into the invitation entry with the same club id.
	/// Entries without a matching record keep only their id. Observers then get the cached list
	/// itself.
	/// </summary>
	private void onGetInviteClubInfo(TcpNet.FlashResponseBase prt)
	{
		// match
        int close = prt.readInt();
		List<ClubInfo> _clubInvitationDetailList = new List<ClubInfo>();
		for (int i = 0; i < close; ++i)
		{
			ClubInfo clubInfo = new ClubInfo();
			readClubInfo(clubInfo, prt);
			_clubInvitationDetailList.Add(clubInfo);
		}

		// fill data to OriginList
		for (int i = _clubInvitationList.Count - 1; i >= 0; --i)
		{
			var origin = _clubInvitationList[i];
			for (int j = _clubInvitationDetailList.Count - 1; j >= 0; --j)
			{
				var target = _clubInvitationDetailList[j];
				if (origin.club_id == target.club_id)
				{
					origin.level = target.level;                     
					origin.title = target.title;                     
					origin.purpose = target.purpose;                 
					origin.announcement = target.announcement;               
					origin.property_money = target.property_money;           
					origin.banner = target.banner;                  
					origin.apply = target.apply          ;           
					origin.club_size = target.club_size      ;           
					origin.club_president_acc_id = target.club_president_acc_id;
					origin.flag_style	= target.flag_style;
					origin.flag_pattern = target.flag_pattern;
					origin.flag_color = target.flag_color;
					origin.club_size_view = target.club_size_view;
					origin.club_title_view = target.club_title_view;
				}
			}
		}

		// notify
        ArrayList arrList = new ArrayList();
        arrList.Add(_clubInvitationList);
		ClubSubject.Instance.SubjectNotify(1012, arrList);
	}
	
	
	/// <summary>
	/// The announcement string is read whatever the result. Only success updates myClub and
	/// notifies, and a failure is dropped without calling onRecvFailed.
	/// </summary>
	private void OnModifyAnnouncement(TcpNet.FlashResponseBase prt)
	{
		int kSuccess = prt.readByte();
		string kNewAnnouncement = TcpNet.FlashResponseBase.readString(prt);

		if (kSuccess == CLUB_MODIFY_ANNOUN_SUCCESS)
		{
			myClub.announcement = kNewAnnouncement;

			ArrayList arrList = new ArrayList();
			arrList.Add(kNewAnnouncement);
			ClubSubject.Instance.SubjectNotify(1021, arrList);
		}
	}
	
	
	/// <summary>
	/// Each result is prefixed by a sequence number and a club id. These are skipped because
	/// readClubInfo reads the club id again. Only the first result gets a president request and a
	/// notification. An empty result queues message 7618.
	/// </summary>
	private void OnSearchClubByID(TcpNet.FlashResponseBase prt)
	{
        int club_num = prt.readInt();
		_clubSearchList.Clear();
		for (int i = 0; i < club_num; ++i)
		{
			prt.readInt();			// seq
			prt.readC_DWORD();		// club_id
			ClubInfo club = new ClubInfo();
			readClubInfo(club, prt);
			_clubSearchList.Add(club);
		}
		if (_clubSearchList.Count > 0)
		{
	        List<uint> targets = new List<uint>();
			targets.Add(_clubSearchList[0].club_president_acc_id);
			cs_net_sender.getInstance.sendGetClubPresidentInfo(targets);
			//player_join.script
			ArrayList arrList = new ArrayList();
			arrList.Add(_clubSearchList[0]);
			ClubSubject.Instance.SubjectNotify(1014, arrList);
		}
		else
		{
			ArrayList arrList = new ArrayList();
			arrList.Add(1);
			arrList.Add(7618);
			arrList.Add(false);
			cs_main.getInstance.getCsMM.addMessage(1, arrList, MsgUniqueType.NORMAL);
		}
	}
	
	
	private void OnGetPlayerInfoForClubInvite(TcpNet.FlashResponseBase prt)
	{
        cs_friend_share_data info = this.readPlayerInfo(prt, false, ref _dummyOnlineInfo);
		// notify "club_invite_player_result"
        ArrayList arrList = new ArrayList();
        arrList.Add(info);
		ClubSubject.Instance.SubjectNotify(1008, arrList);
	}
	
    /// <summary>
    /// Any nonzero short means open. Opening fetches the own club at once, and observers get the
    /// flag in both cases.
    /// </summary>
    private void onIsClubSystemOpen(TcpNet.FlashResponseBase prt)
    {
		_isSystemOpen = (prt.readShort() == 0) ? false : true;
		
		if (isSystemOpen)
		{
			// if opem . do request info immediately(ignore interval)
			cs_net_sender.getInstance.sendGetSelfClubInfo();
			if (GameConfig.DEBUG)
				UnityEngine.Debug.Log("Club system opem by server, get self club data now");
		}
		else
		{
			// go action
			UnityEngine.Debug.LogWarning("Club system closed by server");
		}

		// notify something.
        ArrayList arrList = new ArrayList();
        arrList.Add(_isSystemOpen);
        ClubSubject.Instance.SubjectNotify(1031, arrList);
    }
	/// <summary>
	/// The time is read for every rank type but stored only for type 0. Unknown types return before
	/// their entries are read. When two entries share a rank_number, the first one is kept.
	/// </summary>
	private void onClubRankLadder(TcpNet.FlashResponseBase prt)
	{
		int kRankType = prt.readC_WORD();
		int kMapCount = prt.readC_WORD();
		long kTime = (long)prt.readC_DWORDLONG();
		if (!_clubRankTop3.ContainsKey(kRankType))
			return;
		Dictionary<int, ClubInfoRank> clubInfoList = _clubRankTop3[kRankType];
		clubInfoList.Clear();

		if (kRankType == 0)
		{
			_timeLeft = kTime;
			_getTimeLeftUtcStamp = DateTime.UtcNow;
		}

	    for (int i = 0; i < kMapCount; ++i)
	    {
			ClubInfoRank clubInfo = readRankClubInfo(prt);
			int key = (int)clubInfo.rank_number;
			if (!clubInfoList.ContainsKey(key))
				clubInfoList.Add(key, clubInfo);
	    }

        ArrayList arrList = new ArrayList();
        arrList.Add(kRankType);
		arrList.Add(kTime);
        arrList.Add(clubInfoList);
        ClubSubject.Instance.SubjectNotify(1023, arrList);
	}
	/// <summary>
	/// For type 0, _myRank becomes the last entry whose club_id matches myClub. If the list is not
	/// empty but has no match, the previous _myRank stays.
	/// </summary>
	private void OnClubRankAround(TcpNet.FlashResponseBase prt)
	{
		int kRankType = prt.readC_WORD();
		int kMapCount = prt.readC_WORD();
		if (!_clubRankAround.ContainsKey(kRankType))
			return;
		Dictionary<int, ClubInfoRank> clubInfoList = _clubRankAround[kRankType];
		clubInfoList.Clear();

	    for (int i = 0; i < kMapCount; ++i)
	    {
			ClubInfoRank clubInfo = readRankClubInfo(prt);
			int key = (int)clubInfo.rank_number;
			if (!clubInfoList.ContainsKey(key))
				clubInfoList.Add(key, clubInfo);
	    }
		if (kRankType == 0)
		{
			if (kMapCount == 0)
				_myRank = null;
			else
				foreach (var v in clubInfoList.Values)
					if (v.club_id == myClub.club_id)
						_myRank = v;

		}
			
        ArrayList arrList = new ArrayList();
        arrList.Add(kRankType);
        arrList.Add(clubInfoList);
        ClubSubject.Instance.SubjectNotify(1024, arrList);
	}
	/// <summary>
	/// Forwards the rank type, rank and one ranked club record to observers without caching them.
	/// </summary>
	private void OnHaveClubLadderReward(TcpNet.FlashResponseBase prt)
	{
		int kType = prt.readC_WORD();
		int kRank = prt.readC_WORD();
        ClubInfoRank clubInfo = readRankClubInfo(prt);
        ArrayList arrList = new ArrayList();
        arrList.Add(kType);
        arrList.Add(kRank);
        arrList.Add(clubInfo);
        ClubSubject.Instance.SubjectNotify(1025, arrList);
	}
	private void OnGetClubLadderReward(TcpNet.FlashResponseBase prt)
	{
		double money = prt.readDouble();
		ArrayList arrList = new ArrayList();
        arrList.Add(money);
        ClubSubject.Instance.SubjectNotify(1026, arrList);
	}
	/// <summary>
	/// Reads eight 32-bit fields and forwards only the first, the rank type, and the fifth, the
	/// club id.
	/// </summary>
	private void OnGetOneClubRank(TcpNet.FlashResponseBase prt)
	{
		uint type = prt.readC_DWORD();
		prt.readC_DWORD();		// rank
		prt.readC_DWORD();
		prt.readC_DWORD();
		uint clubId = prt.readC_DWORD();
		prt.readC_DWORD();		// level
		prt.readC_DWORD();
		prt.readC_DWORD();

        ArrayList arrList = new ArrayList();
		arrList.Add(type);
		arrList.Add(clubId);
		ClubSubject.Instance.SubjectNotify(1033, arrList);
	}
	
	/// <summary>
	/// Uses the same notification id as onGetClubInvitation, so observers receive a count from
	/// either packet.
	/// </summary>
	private void OnGetClubInvitatoinCount(TcpNet.FlashResponseBase prt)
	{
        int count = prt.readC_int();
        ArrayList arrList = new ArrayList();
        arrList.Add(count);
		ClubSubject.Instance.SubjectNotify(1032, arrList);
	}
	#endregion

	#region ========== util ==========
	/// <summary>
	/// Reads the shared club fields, then the club table fields. The static DefaultNotifyClubTable
	/// flag makes the table-assignment message fire once when the table id changes from 0 to
	/// nonzero. It stays quiet until a packet with table 0 sets the flag again.
	/// </summary>
	public SelfClubInfo readSelfClubInfo(SelfClubInfo obj, TcpNet.FlashResponseBase prt)
	{
		readClubInfo(obj, prt);
		uint oldTableId = obj.club_table;
		//this
		obj.club_table = prt.readC_DWORD();		// 22.Club Table ID
		obj.club_betID = prt.readC_int();			// 36.Club Table Bet
		obj.club_table_count = prt.readC_BYTE();	// 39.
		int nextAsignTime = prt.readInt();
		obj.club_table_time = new GameTimerSimple();
		obj.club_table_time.Init(nextAsignTime, true);
		if (SelfClubInfo.DefaultNotifyClubTable)
		{
			if (oldTableId == 0 && obj.club_table != 0)
			{
				// club assign you to a CT for the first time after logined
			    int nSlotID = cs_xml_data.getInstance.getSlotID(obj.club_betID);
				string gameShortName = cs_xml_data.getInstance.getSlotsShortGameNameBySlotsDataID(nSlotID);
				ArrayList arrList_1 = new ArrayList();
				arrList_1.Add(1);
				arrList_1.Add(10772);
				arrList_1.Add(true);
				arrList_1.Add( new object[] { gameShortName});
				cs_main.getInstance.getCsMM.addMessage(1, arrList_1, MsgUniqueType.NORMAL);
			}
			else if (oldTableId != 0 && obj.club_table == 0)
			{
				// CT table closed
			}
			SelfClubInfo.DefaultNotifyClubTable = false;
		}
		else
		{
			if (obj.club_table == 0)
			{
				SelfClubInfo.DefaultNotifyClubTable = true;
			}
		}

		// Always reads five table member slots, so club_table_member must already hold five
		// entries.
		for (int i=0; i<5; ++i)
		{
			obj.club_table_member[i].acc_ID = prt.readC_DWORD();		// 40.
			obj.club_table_member[i].nickname = TcpNet.FlashResponseBase.readString(prt);
			obj.club_table_member[i].profileImage  = prt.readInt();
			obj.club_table_member[i].login_web_type = prt.readInt();
			obj.club_table_member[i].login_web_UID = TcpNet.FlashResponseBase.readString(prt);
		}
		return obj;
	}
	/// <summary>
	/// The field order must match the packet layout. The size and title text are built last,
	/// because they need the level, size and id read above.
	/// </summary>
	public ClubInfo readClubInfo(ClubInfo obj, TcpNet.FlashResponseBase prt)
	{
		obj.club_id				= prt.readC_DWORD();
		obj.level				= prt.readInt();
		obj.title				= TcpNet.FlashResponseBase.readString(prt);
		obj.purpose				= TcpNet.FlashResponseBase.readString(prt);
		obj.announcement		= TcpNet.FlashResponseBase.readString(prt);
		obj.property_money		= prt.readC_DWORDLONG();
		obj.banner				= prt.readInt();
		obj.apply				= prt.readByte();
		obj.club_size			= prt.readInt();
		obj.club_president_acc_id = prt.readC_DWORD();
		obj.flag_style			= prt.readC_WORD();
		obj.flag_pattern		= prt.readC_WORD();
		obj.flag_color			= prt.readC_DWORD();
		obj.club_size_view		= clubSizeToString(obj);
		obj.club_title_view		= clubTitleToString(obj);
		return obj;
	}
	
    /// <summary>
    /// Fixed layout: a uint table id, five unsigned bytes, an unsigned short for the maximum bet,
    /// then one more byte.
    /// </summary>
    private cs_friend_online_info readPacketFriendOnlineData(TcpNet.FlashResponseBase prt)
    {
        cs_friend_online_info online_info = new cs_friend_online_info();

        online_info.game_table_id   = prt.readUint();
        online_info.game_id         = (int)prt.readUnsignedByte();
        online_info.area_id         = (int)prt.readUnsignedByte();
        online_info.tempo           = (int)prt.readUnsignedByte();
        online_info.bet             = (int)prt.readUnsignedByte();

        // 新增
        online_info.bet_min         = (int)prt.readUnsignedByte();
        online_info.bet_max         = (int)prt.readUnsignedShort();
        online_info.bet_base        = (int)prt.readUnsignedByte();

        return online_info;
    }

    /// <summary>
    /// The two string lengths are read early, but the strings themselves only after the fixed
    /// blocks. Those blocks are 20 shorts, one byte, and ten records of short, byte, short and
    /// double. The online block is read only when requested and obj is non-null. An empty nickname
    /// falls back to the web UID.
    /// </summary>
    public cs_friend_share_data readPlayerInfo(TcpNet.FlashResponseBase prt, bool readOnlineData, ref cs_friend_online_info obj)
	{
		cs_friend_share_data info = new cs_friend_share_data();

		info.login_web_type = prt.readUnsignedShort();
		int login_web_uid_length = prt.readShort();
		info.acc_ID = prt.readUint();
		int nickname_length = prt.readShort();
		info.main_exp = prt.readDouble();
		info.money = prt.readDouble();
		info.ach_points = prt.readUint();

		info.logout_time = prt.readDouble();
		
		double dummy = prt.readDouble();

		info.profileImage = prt.readUnsignedByte();

        for (int i = 0; i < 20; i++)
        {
            prt.readUnsignedShort();
        }

		// 玩家 成就右侧的列表
        prt.readUnsignedByte();
        
		// 武将列表
        for (int i = 0; i < 10; i++)
        {
            prt.readUnsignedShort();        // 武将ID
            prt.readUnsignedByte();         // 武将等级 0-none
            prt.readUnsignedShort();        // 武将当前的TagID
            prt.readDouble();               // 武将上次被攀升1级的时间
        }

        // 第二紀錄	player_online_info_event online_info;
        if (readOnlineData && obj != null)
        {
        	obj = this.readPacketFriendOnlineData(prt);
        }

		info.login_web_UID = prt.readUTFBytes(login_web_uid_length);
		info.nickname = prt.readUTFBytes(nickname_length);
		if (info.nickname == string.Empty)
		{
			info.nickname = info.login_web_UID;
		}
		
		return info;
	}


	/// <summary>
	/// Fixed layout for a ranked club: rank, two scores, id, name, then level and the avatar
	/// fields.
	/// </summary>
	private ClubInfoRank readRankClubInfo(TcpNet.FlashResponseBase prt)
	{
		ClubInfoRank info = new ClubInfoRank();
		info.rank_number	= prt.readC_DWORD();
		info.score1			= prt.readDouble();
		info.score2			= prt.readDouble();
		info.club_id		= prt.readC_DWORD();
		info.club_name		= TcpNet.FlashResponseBase.readString(prt);
		info.club_level		= prt.readC_WORD();
		info.club_avatar_baner	= prt.readC_WORD();
		info.club_avatar_pattern= prt.readC_WORD();
		info.club_avatar_color	= prt.readC_DWORD();
		return info;
	}
	#endregion
}

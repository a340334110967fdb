/*
 * Holds rewarded-video ad state and reports the outcome. Callers set RewardStatus and ADReward;
 * RewardChecking then either asks the server to credit the reward or shows an error message, and
 * resets the status to REJECTED either way. Audio toggling, the reward effect and video hiding act
 * only while _isRunAD is true.
 */
using System.Collections;
using UnityEngine;

public class cs_advertising_manager {
	public enum REWARD_STATUS : int
	{
		APPROVED = 0,
		REJECTED,
		TIMEOUT,
		USER_CLOSED_EARLY
	}

	private int _rewardedVideoNum;
	private bool _isADTopPosition;
	private bool _isRunAD;
	private bool _isShowRewardVido;
	private double _ADReward;
	private float _tryGetRewardedVideoTime;
	private float _canTryGetRewardedVideoTime = 3f;
	/// <summary>
	/// REJECTED is the default, so RewardChecking without a fresh status reports a rejection.
	/// </summary>
	private REWARD_STATUS _rewardStatus = REWARD_STATUS.REJECTED;

	public cs_advertising_manager () {}

	public int RewardedVideoNum {
		get{return _rewardedVideoNum;}
		set{_rewardedVideoNum = value;}
	}

	public bool IsADTopPosition {
		get{return _isADTopPosition;}
	}

	public bool IsRunAD {
		get{return _isRunAD;}
	}

	public bool IsShowRewardVido {
		get {return _isShowRewardVido;}
	}

	public REWARD_STATUS RewardStatus {
		set{_rewardStatus = value;}
	}

	public double ADReward {
		set{_ADReward = value;}
	}

	public void InitExample() {}
	public void SetUserName(uint accID){}
	public void PreloadingRewardedVideo(){}
	public void ShowRewardedVideo(){}

	public void HiddenRewardedVideo(){
		if (_isRunAD) {
			SetGameAudioOn (true);
			_isShowRewardVido = false;
			PreloadingRewardedVideo ();
		}
	}

	public void SetGameAudioOn(bool bl) {
		if (_isRunAD) {
			if (bl) {
				// A missing Sound preference reads as -1, so audio comes back on unless it was
				// stored as 0.
				if (PlayerPrefs.GetInt ("Sound", -1) != 0) {
					cs_main.getInstance.getCsAudioM.on ();
				}
			} else {
				cs_main.getInstance.getCsAudioM.off ();
			}
		}
	}

	public void ShowAddMoneyEffect() {
		if (_isRunAD) {
			PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.SHOW_REWARD_VIDEO, new ArrayList(){_ADReward});
			string msg = string.Format(GMethod.getLocalizeString("737"), _ADReward);
			ArrayList arg_list = new ArrayList();
			arg_list.Add(CS_USE_MESSAGE.NEW_UNIQUE_MESSAGE);
			arg_list.Add(msg);
			arg_list.Add("ADEffect");
			cs_main.getInstance.getCsMM.addMessage (cs_g_message_manager.INDEX_NEW_UNIQUE, arg_list, MsgUniqueType.NORMAL);
			// Zeroed after display, so a second call shows 0 rather than repeating the reward.
			_ADReward = 0;
		}
	}

	public void RewardChecking() {
		string msg = "Error: unknown";
		switch(_rewardStatus)
		{
		case REWARD_STATUS.APPROVED:
			Debug.Log ("看完廣告，請求 server 加錢");
			// Only this case contacts the server; every other status falls through to the message
			// below.
			cs_net_sender.getInstance.sendClientAction (NetAction.C_WATCH_AD_VIDEO_TYPE, (int)CS_YouAD_CltOpType.Do, 0);
			break;
		case REWARD_STATUS.REJECTED:
			msg = "Error: ADLRJ";
			break;
		case REWARD_STATUS.TIMEOUT:
			msg = "Error: ADLTO";
			break;
		case REWARD_STATUS.USER_CLOSED_EARLY:
			msg = "Error: ADLCE";
			break;
		default:
			break;
		}

		if (_rewardStatus != REWARD_STATUS.APPROVED) {
			ArrayList arg_list = new ArrayList();
			arg_list.Add(CS_USE_MESSAGE.NEW_UNIQUE_MESSAGE);
			arg_list.Add(msg);
			cs_main.getInstance.getCsMM.addMessage (cs_g_message_manager.INDEX_NEW_UNIQUE, arg_list, MsgUniqueType.NORMAL);
		}

		// Resetting means each status is checked once; a repeat call without a new status shows
		// Error: ADLRJ.
		_rewardStatus = REWARD_STATUS.REJECTED;
	}

	public void Init() {
	}

	private bool IsShowADInThisVersion(cs_advertising_data_xml ADData) {
		// -1 means any version; otherwise the ad shows up to and including that version, e.g.
		// client 120 against 125 is true, 130 is false.
		if (ADData.Version == -1) {
			return true;
		}

		if (GameConfig.VERSION_TO_INT <= ADData.Version) {
			return true;
		}

		return false;
	}

	private bool IsShowADInThisVIPLevel(cs_advertising_data_xml ADData) {
		int viplv = ADData.GetVIPToPosition (cs_player_self_data.getInstance.vip_level);
		// -1 from GetVIPToPosition hides the ad for this VIP level; 0 also marks top placement,
		// and this method never clears that flag.
		if (viplv == -1) {
			return false;
		}

		if (viplv == 0) {
			_isADTopPosition = true;
		}

		return true;
	}

	private void SendOpenADRewardVideoType() {
		if (GameConfig.DEBUG) {
			Debug.Log ("玩家要看廣告，通知 server 紀錄狀態");
		}
		cs_net_sender.getInstance.sendClientAction (NetAction.C_WATCH_AD_VIDEO_TYPE, (int)CS_YouAD_CltOpType.Request, 0);
	}

	private void ShowMessage(string msg) {
		ArrayList arg_list = new ArrayList();
		arg_list.Add(CS_USE_MESSAGE.NEW_UNIQUE_MESSAGE);
		arg_list.Add(msg);
		cs_main.getInstance.getCsMM.addMessage (cs_g_message_manager.INDEX_NEW_UNIQUE, arg_list, MsgUniqueType.NORMAL);
	}
}

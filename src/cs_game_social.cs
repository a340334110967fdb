/*
 * Keeps the game's friend list in a Unity component that survives scene loads. It merges two
 * sources: friends fetched page by page from the Facebook Graph friends endpoint, and friend-share
 * records that the game server returns by account ID. Both sources fill the same
 * cs_game_social_user_data objects, which are indexed by social-network UID in _mapUID2User and by
 * account ID in _mapAccID2User, while wait lists record which server replies are still
 * outstanding. init must run first because it creates the state manager and every collection;
 * initGameSocial then registers the local player and starts the network fetch, and the state
 * manager, ticked from Update, drives the later steps. The posting, invite and permission methods
 * wrap a cs_facebook_object and report each publish action to the server through cs_net_sender.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using Facebook.Unity;
using UnityEngine.Networking;

public class cs_game_social : MonoBehaviour
{
	/// <summary>
	/// isFacebookLogin compares the player's WebType with this value, so 0 is what counts as a
	/// Facebook login here.
	/// </summary>
	public const int LOGING_WEB_TYPE = 0;
	public const string FQL_USER = ("uid,+name,+is_app_user");
	/// <summary>
	/// isFinishedFeedPostCoolDown compares this against a difference in minutes, so 240 means 240
	/// minutes between feed posts on the same day.
	/// </summary>
	private const int FEED_POST_CD_MSEC = 4 * 60;
	
	private cs_game_social_state_manager _stateMng;
	private cs_facebook_object _fbObj;
	private bool _bSnInit;
	private bool _bSnSelfRecv;
	private bool _bSnFriendRecv;
	private bool _bSvrFriendRosterRecv;
	private bool _bSvrSyncFriendResponsed;
	/// <summary>
	/// Guest players are never added to this map, so a guest's record can only be reached through
	/// _mapAccID2User.
	/// </summary>
	private Dictionary<string, cs_game_social_user_data> _mapUID2User;
	private Dictionary<uint, cs_game_social_user_data> _mapAccID2User;
	/// <summary>
	/// UIDs from the Graph fetch in arrival order; addSocialFriendData fills this list and
	/// _all_friend_SNData together, so every entry here has a matching key there.
	/// </summary>
	private List<string> _friend_uid;
	private Dictionary<string, cs_social_network_user> _all_friend_SNData;
	private List<string> _vAppFriendUids;
	private List<string> _vNonAppFriendUids;
	/// <summary>
	/// Refilled by each Graph fetch, then filtered by syncAddFriendAfterGameDbFriendShareReady down
	/// to UIDs whose records still lack share data.
	/// </summary>
	private List<string> _vSyncAddFriendUids;
	private List<uint> _vSyncDelFriendAccIDs;
	/// <summary>
	/// Friend roster by account ID. getFriendRoster returns this same list, so callers see every
	/// later Add and Remove.
	/// </summary>
	private List<uint> _setFriendAccID;
	/// <summary>
	/// Account IDs whose share data has been requested but has not arrived; isFriendSharedAvaliable
	/// is true only while this is empty.
	/// </summary>
	private List<uint> _setWaitFriendShare;
	/// <summary>
	/// Accounts from add-friend sync replies; when share data for one of them arrives,
	/// MSG_SNS_NEW_FRIEND_COMPLETE is sent.
	/// </summary>
	private List<uint> _setWaitAddFriendShare;
	/// <summary>
	/// Starts at DateTime.MinValue, whose Day is 1 and time is 00:00, so the first cooldown check
	/// passes on any other day of the month.
	/// </summary>
	private System.DateTime _tLastFeedTime;
	private bool _is_init_social = false;
	/// <summary>
	/// postImageDelayToSN reads this name back from Application.persistentDataPath.
	/// </summary>
	private string screenShotFileName = "post_image.png";
	private cs_game_social_user_data _gsRecommendPlayer;
	private int _fetchFriendInfoOffset;
	/// <summary>
	/// Page size for the Graph friends request; a page shorter than this ends the paging in
	/// fetchFriendInfo.
	/// </summary>
	private int _fetchFriendInfoLimit = 50;
	/// <summary>
	/// Cleared by onSvrFriendRoster when the server sends a non-empty roster, so initSocialNetwork
	/// then skips the Graph fetch.
	/// </summary>
	private bool _isNeedToFetchFriendInfo = true;

	public void screenPostImage()
	{
		screenPostImage (0f);
	}

	public void screenPostImage(float delay)
	{
		StartCoroutine (IEScreenPostImage (delay));
	}

	/// <summary>
	/// Waiting for end of frame lets the frame finish rendering before the capture;
	/// Mathf.Approximately treats a very small delay as zero and skips the timed wait.
	/// </summary>
	IEnumerator IEScreenPostImage(float delay)
	{
		if (Mathf.Approximately (delay, 0f)) {
			yield return new WaitForEndOfFrame();
		} else {
			yield return new WaitForSeconds (delay);
			yield return new WaitForEndOfFrame();
		}
		Application.CaptureScreenshot (screenShotFileName);
	}

	public bool isInitSocial
	{
		get {return _is_init_social;}
		set {_is_init_social = value;}
	}

	void Awake()
	{
		// The component and the cs_facebook_object built here live across scene loads and exist
		// before init, so isSocialNetworkAvaliable works even before init is called.
		DontDestroyOnLoad(gameObject);
		_fbObj = new cs_facebook_object ();
		_fbObj.init ();
	}

	void Start()
	{
	}

	void Update()
	{
		// Nothing is ticked until init creates the state manager.
		if( _stateMng != null )
		{
			_stateMng.onUpdate();
		}
	}

	/// <summary>
	/// Replaces the state manager and every map and list, so a second call discards all friend
	/// records gathered so far.
	/// </summary>
	public void init()
	{
		_stateMng = new cs_game_social_state_manager (this);
		_bSnInit = false;
		_bSnSelfRecv = false;
		_bSnFriendRecv = false;
		_bSvrFriendRosterRecv = false;
		_bSvrSyncFriendResponsed = false;

		_mapUID2User = new Dictionary<string, cs_game_social_user_data> ();
		_mapAccID2User = new Dictionary<uint, cs_game_social_user_data> ();

        _friend_uid = new List<string>();
        _all_friend_SNData = new Dictionary<string, cs_social_network_user>();
        _vAppFriendUids = new List<string> ();
		_vNonAppFriendUids = new List<string> ();
		_vSyncAddFriendUids = new List<string>();
		_vSyncDelFriendAccIDs = new List<uint>();

		_setFriendAccID = new List<uint> ();
		_setWaitFriendShare = new List<uint> ();
		_setWaitAddFriendShare = new List<uint> ();

		_tLastFeedTime = System.DateTime.MinValue;
		isInitSocial = false;
	}

	/// <summary>
	/// Registers the local player only if no record exists for its account ID yet. The
	/// social-network start runs only once, because initSocialNetwork sets _bSnInit and nothing
	/// here clears it.
	/// </summary>
	public void initGameSocial (cs_player_data self_player)
	{
		if (self_player != null) {
			cs_game_social_user_data gsUserDat = getGameSocialUserDataByAccID (self_player.full_show_info.accID);
			if (gsUserDat == null) {
				gsUserDat = new cs_game_social_user_data ();
				// The literal 2 is passed to markOnlineStatus as it stands for the local player's
				// own record.
				gsUserDat.markOnlineStatus (2);
				cs_friend_share_data fsDat = loadPlayerFriendShare (self_player);
				gsUserDat.setFriendSharedData (fsDat);
				// The null lookup above ensures this Add never meets an existing key.
				_mapAccID2User.Add (fsDat.acc_ID, gsUserDat);
				if( fsDat.login_web_type != cs_game_social_user_data.LOGIN_WEB_TYPE_GUEST 
					&& !_mapUID2User.ContainsKey( fsDat.login_web_UID ) )
				{
					_mapUID2User.Add( fsDat.login_web_UID, gsUserDat );
				}
			}
		}
		if( !_bSnInit )
		{
			_stateMng.changeState( cs_game_social_state_manager.STATE_INIT_SOCIAL );
			initSocialNetwork();
		}
	}

	// external client 與 social network做connection
	private void initSocialNetwork()
	{
		// Set before the fetches so that a repeat initGameSocial call does not start them again.
		_bSnInit = true;
        getSnSelfAndInBuffer();
        if (_isNeedToFetchFriendInfo)
        {
            getSnFriend();
        }
	}

	/// <summary>
	/// Builds the self entry from the player singleton and attaches it to the record that
	/// initGameSocial created. If initGameSocial got a null player and no record exists, this only
	/// logs, but _bSnSelfRecv is still set.
	/// </summary>
	public void getSnSelfAndInBuffer()
	{
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		cs_social_network_user snSelf = new cs_social_network_user(self_data.UID, self_data.UserName, true);
		if( snSelf != null )
		{
			_bSnSelfRecv = true;
			// build social friend data
			cs_game_social_user_data selfSNData = getGameSocialUserDataByAccID( self_data.full_show_info.accID );
			if( selfSNData != null )
			{
                selfSNData.setSnData(snSelf);
                if ( GameConfig.DEBUG) {
                    Debug.Log("=== On SnSelf , Build SnSelfData OK ! ===");
                }
			}
			else
			{
                if ( GameConfig.DEBUG) {
                    Debug.Log("=== On SnSelf , Build SnSelfData Failed (selfSNData == Null) !! ===");
                }
			}
		}
		else
		{
            if ( GameConfig.DEBUG) {
                Debug.Log ("=== On SnSelf , Build SnSelfData Failed (snSelf == Null)!! ===");
            }

		}
	}

	public void getSnFriend()
	{
		getFriendInfo();
	}

    /// <summary>
    /// Attaches each fetched friend's network data to its record and creates a UID-only record when
    /// none exists; such records are never added to _mapAccID2User here.
    /// </summary>
    public void addSnFriendDataInBuffer()
    {
		int cnt = _friend_uid.Count;
		for( int i=0;i<cnt;++i )
		{
            string friend_uid = _friend_uid[i];
            cs_social_network_user snFriend = _all_friend_SNData[friend_uid];
			cs_game_social_user_data fSNData = getGameSocialUserDataByUID( friend_uid );
			if( fSNData == null )
			{
				fSNData = new cs_game_social_user_data();
				if( !_mapUID2User.ContainsKey( friend_uid ) )
				{
                    _mapUID2User.Add( friend_uid, fSNData );
				}
			}
			if( fSNData != null )
			{
				fSNData.setSnData( snFriend );
			}
		}
	}

	// step 1
	public void onSvrFriendRoster(uint[] acc_id_buf)
	{
		if( acc_id_buf == null ){ return; }

		_bSvrFriendRosterRecv = true;
        int acc_id_cnt = acc_id_buf.Length;
        if (acc_id_cnt > 0)
        {
            _isNeedToFetchFriendInfo = false;
            _bSnFriendRecv = true;
        }
		uint account_id = 0;
		for( int i=0;i<acc_id_cnt;i++ )
		{
			account_id = acc_id_buf[i];
			_setFriendAccID.Add( account_id );
			_setWaitFriendShare.Add( account_id );
		}
		// The whole buffer goes out in one request; replies come back one account at a time
		// through onSvrFriendShareData or onSvrLoadFriendShareFailed.
		cs_net_sender.getInstance.sendGetFriendShareByAccID( acc_id_buf );

	}
	// step 2
	public void onSvrFriendShareData(cs_friend_share_data fsData)
	{
		if( fsData == null ){ return; }
		string login_web_UID = fsData.login_web_UID;
		uint account_id = fsData.acc_ID;
		_setWaitFriendShare.Remove( account_id );
		cs_game_social_user_data gsUserDat = getGameSocialUserDataByAccID( account_id );
		
		if( gsUserDat == null )
		{
			gsUserDat = new cs_game_social_user_data();
			
			// If the UID already belongs to a record made by the Graph fetch, that record keeps
			// the UID slot and this new record is reachable only by account ID.
			if( fsData.login_web_type != cs_game_social_user_data.LOGIN_WEB_TYPE_GUEST 
			   && !_mapUID2User.ContainsKey( login_web_UID ) )
			{
				_mapUID2User.Add(login_web_UID, gsUserDat);
			}
		}
		
		if( gsUserDat != null )
		{
			gsUserDat.setFriendSharedData (fsData);
			// This runs even when gsUserDat was found under account_id, so share data arriving
			// twice for one account replaces the existing entry.
			_mapAccID2User[account_id] = gsUserDat;
			if(fsData.login_web_type != cs_game_social_user_data.LOGIN_WEB_TYPE_GUEST) 
			{
				_vAppFriendUids.Add ( fsData.login_web_UID );
			}
		}
		// The Count check only skips the Contains scan when nothing is waiting.
		if ( _setWaitAddFriendShare.Count > 0 && _setWaitAddFriendShare.Contains( account_id ))
		{
			_setWaitAddFriendShare.Remove(account_id);
            SNSInfoSubject.Instance.SubjectNotify(cs_subject_msg.MSG_SNS_NEW_FRIEND_COMPLETE, null);
        }
	}

	/// <summary>
	/// A failed load removes the account from the roster and from both wait lists, and moves its
	/// UID to the non-app list, so the wait on _setWaitFriendShare can still drain.
	/// </summary>
	public void onSvrLoadFriendShareFailed(cs_web_UID_info webUIDInfo)
	{
		if( webUIDInfo == null ){return;}
		if (GameConfig.DEBUG) {
			Debug.Log ("onSvrLoadFriendShareFailed");
		}
		_setFriendAccID.Remove( webUIDInfo.acc_id );
		_setWaitFriendShare.Remove( webUIDInfo.acc_id );
		_vNonAppFriendUids.Add( webUIDInfo.login_web_UID );
		_setWaitAddFriendShare.Remove( webUIDInfo.acc_id);
	}

	public void onSvrSyncFriendResponse( uint packet_page_mask, uint[] new_sync_friend )
	{
		// Marks the sync complete only when every bit of MASK_SYNC_FRIEND_PAGE_ALL is set in
		// packet_page_mask. The check comes before the null test, so a final page without IDs
		// still completes the sync.
		if( ( packet_page_mask & cs_game_social_state_manager.MASK_SYNC_FRIEND_PAGE_ALL ) == 
		   cs_game_social_state_manager.MASK_SYNC_FRIEND_PAGE_ALL )
		{
			_bSvrSyncFriendResponsed = true;
			setSocialStateDisplayStrID("Synchronizing facebook friend's information ...");
		}
		
		if( new_sync_friend == null ){return;}
		uint account_id = 0;
		int cnt = new_sync_friend.Length;
		for( int i=0;i<cnt;++i )
		{
			account_id = new_sync_friend[i];
			_setFriendAccID.Add(account_id);
			_setWaitFriendShare.Add(account_id);
		}
	}

	/// <summary>
	/// IDs go to _setWaitAddFriendShare rather than _setWaitFriendShare, so add-friend replies
	/// never hold back isFriendSharedAvaliable.
	/// </summary>
	public void onSvrSyncAddFriendResponse( uint packet_page_mask, uint[] new_sync_friend )
	{
		if( new_sync_friend == null ){return;}
		uint account_id = 0;
		int cnt = new_sync_friend.Length;
		for( int i=0;i<cnt;++i )
		{
			account_id = new_sync_friend[i];
			_setFriendAccID.Add(account_id);
			_setWaitAddFriendShare.Add(account_id);
		}
	}

	// 將 local 端遊戲資料 load 出來的 社群 friend share data 轉 client 端遊戲內 異動的 friend share data (local 端的資料)
	private cs_friend_share_data loadPlayerFriendShare(cs_player_data player)
	{
		// Returns null for a null player; initGameSocial calls this only with a non-null one.
		// logout_time is set to the current UTC time instead of a stored value.
		if( player != null )
		{
			cs_friend_share_data fsDat = new cs_friend_share_data();
			fsDat.login_web_type = player.full_show_info.login_web_type;
			fsDat.login_web_UID = player.full_show_info.login_web_UID;
			fsDat.acc_ID = player.full_show_info.accID;
			fsDat.nickname = player.full_show_info.nickname;
			fsDat.main_exp = player.full_show_info.main_exp;
			fsDat.money = player.full_show_info.money;
			fsDat.ach_points = player.full_show_info.ach_points;
			fsDat.logout_time = GMethod.getNowUTCTime();
			fsDat.profileImage = player.full_show_info.profileImage;
			return fsDat;
		}
		return null;
	}
	#region sync friend
	public void syncFriendAfterGameDbFriendShareReady()
	{
		syncAddFriendAfterGameDbFriendShareReady();
	}

	// call when social state prepared complete
	private void syncAddFriendAfterGameDbFriendShareReady()
	{
		cs_game_social_user_data gsUserDat = null;
		string fUID = null;
		// 檢查 client 端已存在的資料，判斷是否尚未 loaded friend share
		int cnt = _vSyncAddFriendUids.Count;
		List<string> vUIDsToLoad = new List<string>();
		for( int i=0;i<cnt;i++ )
		{
			fUID = _vSyncAddFriendUids[i];
			gsUserDat = getGameSocialUserDataByUID( fUID );
			if( gsUserDat == null )
			{
				continue;
			}
			if( gsUserDat.isRecvFriendSharedData() )
			{
				continue;
			}
			vUIDsToLoad.Add(fUID);
			if(GameConfig.DEBUG) Debug.Log ("需要加入同步的名單: " +  fUID);
		}
		_vSyncAddFriendUids = vUIDsToLoad;
		sendSyncAddFriendToGameServer ();
	}


	// 透過遊戲 server作 DB add friend
	private void sendSyncAddFriendToGameServer()
	{
		// Sends UIDs in packets of at most 200, and only the last packet is flagged. With 450 UIDs
		// it sends 200, 200 and then 50 flagged last; with exactly 200 it sends a single flagged
		// packet. An empty list still sends one empty flagged packet, because the do-while body
		// runs once.
		if( _vSyncAddFriendUids == null ){ return; }

		int nPackSize = 200;
		int cnt_AddFriend = _vSyncAddFriendUids.Count;
		if (GameConfig.DEBUG) {
			Debug.Log ("要同步的好友數量: " + cnt_AddFriend);
		}
		int vUIDsIdx = 0;
		bool bLastPacket = false;
		do
		{
			int nCnt = cnt_AddFriend;
			if( nCnt > nPackSize )
			{
				nCnt = nPackSize;
			}
			else
			{
				bLastPacket = true;
			}

			string[] aUIDs = new string[nCnt];
			string strUID = string.Empty;
			for( int i=0;i<nCnt;i=i+1 )
			{
				strUID = _vSyncAddFriendUids[vUIDsIdx];
				vUIDsIdx++;
				aUIDs[i] = strUID; 
			}
			cs_net_sender.getInstance.sendSyncAddFriend(bLastPacket, 0, aUIDs );
			cnt_AddFriend -= nCnt;
		}
		while( cnt_AddFriend > 0 );
	}

	// call when social state prepared complete
	// 更新 local 存檔中好友清單資訊
	private void syncDelFriendAfterGameDbFriendShareReady()
	{
		// The roster is copied into an array first because the loop removes entries from
		// _setFriendAccID while walking it.
		_vSyncDelFriendAccIDs = new List<uint> ();
		uint delAccID = 0;
		cs_game_social_user_data gsUserDat = null;
		int cnt_del = _setFriendAccID.Count;
		uint[] recvUIDs = new uint[cnt_del];
		for( int i=0;i<cnt_del;i++ )
		{
			recvUIDs[i] = _setFriendAccID[i];
		}
		for( int i=0;i<cnt_del;i++ )
		{
			delAccID = recvUIDs[i];
			gsUserDat = getGameSocialUserDataByAccID( delAccID );
			if( gsUserDat == null )
			{
				continue;
			}
			// Only friends who log in through Facebook are considered; a Facebook friend whose
			// record never got social-network data is removed from the roster and reported for
			// deletion.
			if( gsUserDat.getLoginWebType() != cs_game_social_user_data.LOGIN_WEB_TYPE_FACEBOOK )
			{
				continue;
			}
			if( !gsUserDat.isRecvSnData() )
			{
				_vSyncDelFriendAccIDs.Add( delAccID );
				_setFriendAccID.Remove( delAccID );
			}
		}
		// The delete list is sent even when it is empty.
		cs_net_sender.getInstance.sendSyncDelFriend(_vSyncDelFriendAccIDs);
	}
	#endregion
	#region app no app friend uids
	public void initAppAndNonAppFriends()
	{
		initAppFriendUIDs();
		initNonAppFriendUIDs();
	}
	// vAppFriendUids中 全部都是 friend share data
	private void initAppFriendUIDs()
	{
		// Rebuilt from the roster each time: every non-guest friend with a record contributes its
		// UID.
		_vAppFriendUids = new List<string>();
		if (GameConfig.DEBUG) {
			Debug.Log ("initAppFriendUIDs");
		}
		int cnt = _setFriendAccID.Count;
		for( int i=0;i<cnt;i++ )
		{
			cs_game_social_user_data gsUserDat = getGameSocialUserDataByAccID( _setFriendAccID[i] );
			if( gsUserDat != null )
			{
				int iLoginType = gsUserDat.getLoginWebType();
				if( iLoginType != cs_game_social_user_data.LOGIN_WEB_TYPE_GUEST )
				{
					_vAppFriendUids.Add( gsUserDat.getUid() );
					if( GameConfig.DEBUG) Debug.Log(gsUserDat.getName());
					if( GameConfig.DEBUG) Debug.Log(gsUserDat.getUid());
				}
			}
		}
	}

	private void initNonAppFriendUIDs()
	{
		// The list is reset before the login check, so a non-Facebook login leaves it empty, and
		// UIDs added earlier by onSvrLoadFriendShareFailed are discarded.
		_vNonAppFriendUids = new List<string>();
		if( !isFacebookLogin() ){ return; }
		int cnt = _friend_uid.Count;
        for (int i = 0; i < cnt; i++)
        {
            string friend_uid = _friend_uid[i];
            cs_game_social_user_data fSNData = getGameSocialUserDataByUID(friend_uid);
            if (fSNData != null)
            {
                // A Graph friend counts as non-app only when its record's account ID is not in the
                // roster; UIDs with no record are skipped.
                if (_setFriendAccID.Contains(fSNData.getAccID()))
                {
                    continue;
                }
                _vNonAppFriendUids.Add(friend_uid);
            }
        }
	}
	#endregion

	/// <summary>
	/// Ignores accounts that are not in the roster or have no record. data_existed chooses between
	/// online and same-game-offline, and the notification carries the account ID in an ArrayList.
	/// </summary>
	public void updateFriendOnlineData( bool data_existed, cs_friend_online_info friend_online_info )
	{
		if( friend_online_info == null ){ return; }
		if( !_setFriendAccID.Contains(friend_online_info.acc_id) ){ return; }

		cs_game_social_user_data gsUserDat = getGameSocialUserDataByAccID (friend_online_info.acc_id);
		if (gsUserDat == null) {
			return;
		}
		gsUserDat.setOnlineInfo( friend_online_info );
		
		if( data_existed )
		{
			gsUserDat.markOnlineStatus( cs_game_social_user_data.ONLINE_STATUS_ONLINE );
		}
		else
		{
			gsUserDat.markOnlineStatus( cs_game_social_user_data.ONLINE_STATUS_SAME_GAME_OFFILNE );
		}
		if( GameConfig.DEBUG) Debug.Log("SNS UI更新" );
		ArrayList vSubjectChangeData = new ArrayList();
		vSubjectChangeData.Add( gsUserDat.getAccID() );
		SNSInfoSubject.Instance.SubjectNotify( cs_subject_msg.MSG_SNS_SYNC_FRIEND_ONLINE_INFO_COMPLETE, vSubjectChangeData );
	}

	public List<uint> getFriendRoster()
	{
		// Returns the live list rather than a copy.
		return _setFriendAccID;
	}

	public List<string> getAppFriendUidList()
	{
		return _vAppFriendUids;
	}
	
	public List<string> getNonAppFriendUidList()
	{
		return _vNonAppFriendUids;
	}

	public cs_game_social_user_data getGameSocialUserDataByUID( string uid )
	{
		if( _mapUID2User.ContainsKey( uid ) )
		{
			return _mapUID2User[uid];
		}
		return null;
	}

	public cs_game_social_user_data getGameSocialUserDataByAccID( uint acc_ID )
	{
		if( _mapAccID2User.ContainsKey( acc_ID ) )
		{
			return _mapAccID2User[acc_ID];
		}
		return null;
	}

	public void changeState(int state)
	{
		_stateMng.changeState(state);
	}

	public void sendSocialReady()
	{
		// Sends nothing unless the state manager is in STATE_READY.
		if( !isAvaliable() ){ return; }
		
		cs_net_sender.getInstance.sendSocialReady ();
	}

	public bool isFriendRosterAvaliable()
	{
		return _bSvrFriendRosterRecv;
	}

	public bool isAvaliable()
	{
		if( _stateMng.getCurrentStateType() == cs_game_social_state_manager.STATE_READY )
		{
			return true;
		}
		return false;
	}

	public bool isFriendSharedAvaliable()
	{
		if( _setWaitFriendShare.Count > 0 ){ return false; }
		return true;
	}

	public bool isSocialNetworkDataAvaliable()
	{
		return _bSnSelfRecv && _bSnFriendRecv;
	}

	public bool isRecvSnSelf()
	{
		return _bSnSelfRecv;
	}

	public bool isRecvSnFriend()
	{
		return _bSnFriendRecv;
	}

	public bool isSvrSyncFriendResponsed()
	{
		return _bSvrSyncFriendResponsed;
	}

	#region social system
	/// <summary>
	/// The checks run in order and the cooldown check comes last. That check updates _tLastFeedTime
	/// when it passes, so a true result starts a new cooldown even if no post follows.
	/// </summary>
	public bool canPostFeed()
	{
		if (!GameConfig.FACEBOOK_PUBLISH) {
			return false;
		}
		if(!isSocialNetworkAvaliable() ){ return false; }
		if(!isFacebookLogin() ){ return false; }
		if(!_bSnSelfRecv ){ return false; }
		if(!isFinishedFeedPostCoolDown() ){ return false; }
		
		return true;
	}
	public bool canPostImage()
	{
		if (!GameConfig.FACEBOOK_PUBLISH) {
			return false;
		}
		if(!isSocialNetworkAvaliable() ){ return false; }
		if(!isFacebookLogin() ){ return false; }
		if(!_bSnSelfRecv ){ return false; }
		
		return true;
	}

	// check 4 mins pass or new day
	private bool isFinishedFeedPostCoolDown()
	{
		System.DateTime now = System.DateTime.Now;
        if (GameConfig.DEBUG) {
            Debug.Log(string.Format("塗鴉牆CD時間_new:{0}/{1}/{2}", now.Day, now.Hour, now.Minute));
        }
        if (GameConfig.DEBUG) {
            Debug.Log(string.Format("塗鴉牆CD時間_oid:{0}/{1}/{2}", _tLastFeedTime.Day, _tLastFeedTime.Hour, _tLastFeedTime.Minute));
        }
			
		if( now.Day != _tLastFeedTime.Day )
		{
			_tLastFeedTime = now;
			return true;
		}
		int time = now.Hour*60 + now.Minute;
		int lasttime = _tLastFeedTime.Hour*60 + _tLastFeedTime.Minute;

		if( ( time - lasttime ) >= cs_game_social.FEED_POST_CD_MSEC)
		{
			_tLastFeedTime = now;
			return true;
		}		
		return false;
	}
	#endregion
	public void setSocialStateDisplayStrID( string str )
	{
		// State messages are only logged, and only in debug builds.
		if( GameConfig.DEBUG) Debug.Log( str );
	}

	public void addStateCompleteLog( bool bOk, int state_id, int result, int frames )
	{
		string str = string.Format("{0}_id: {1} result:{2} time: {3}", bOk, state_id, result, frames );
		if(GameConfig.DEBUG) Debug.Log(str);
	}

	/// <summary>
	/// Removes the friend from every index; the UID comes from the record, so this must run before
	/// the record is dropped from _mapAccID2User.
	/// </summary>
	public void removeFriend( uint accID )
	{
		cs_game_social_user_data gsUserDat = getGameSocialUserDataByAccID( accID );
		if( gsUserDat == null )
		{
			return;
		}
		_vAppFriendUids.Remove( gsUserDat.getUid() );
		_mapUID2User.Remove( gsUserDat.getUid() );
		_mapAccID2User.Remove( accID );
		_setFriendAccID.Remove( accID );
		SNSInfoSubject.Instance.SubjectNotify( cs_subject_msg.MSG_SNS_NEW_FRIEND_COMPLETE,null);
	}

	public void setRecommendPlayer( cs_friend_share_data fsData )
	{
		if( fsData == null ){ return; }
		// The recommended player gets its own record and is not put into either map.
		_gsRecommendPlayer = new cs_game_social_user_data();
		_gsRecommendPlayer.setFriendSharedData( fsData );
	}

	public cs_game_social_user_data getRecommendPlayer()
	{
		return _gsRecommendPlayer;
	}

	public void updateRecommendPlayer()
	{
		SNSInfoSubject.Instance.SubjectNotify( cs_subject_msg.MSG_SNS_ADD_FRIEND_INFO_COMPLETE,null);
	}

	#region facebook api
	public bool isSocialNetworkAvaliable()
	{
		return _fbObj.isInit;
	}

	public void bindFacebook()
	{
	}

	public bool isFacebookLogin()
	{
		// Reads the player singleton's WebType, not the SDK login state.
		if (cs_player_self_data.getInstance.WebType == cs_game_social.LOGING_WEB_TYPE ) {
			return true;
		}
		return false;
	}

	public void loginFromSocialNetwork()
	{
		_fbObj.login();
    }
	public void logoutFromSocialNetwork()
	{
		_fbObj.logout();
	}

	public void LogInWithPublishPermissions()
	{
		_fbObj.LogInWithPublishPermissions();
	}

	public string getSNAccessToken()
	{
		return _fbObj.getAccessToken();
	}

	/// <summary>
	/// Needs publish permission first. When canPostImage is false it falls back to bindFacebook,
	/// and without permission nothing happens.
	/// </summary>
	public void postImageToSN()
	{
		if (checkPublishPermissions ()) {
			if(canPostImage() )
			{
				cs_net_sender.getInstance.sendClientAction( CSPCodec.ACTION_FACEBOOK_TEXT_, 2, 0 );
				// The action is reported before the delayed post, so it is counted even if the
				// image upload later fails.
				StartCoroutine(postImageDelayToSN(1.5f));
			}
			else
			{
				bindFacebook();	
			}
		}
	}

	/// <summary>
	/// Waits 1.5 seconds, then hands the screenshot path under persistentDataPath to the wrapper
	/// with an empty caption.
	/// </summary>
	private IEnumerator postImageDelayToSN(float delay)
	{
		yield return new WaitForSeconds (delay);
		string image_path = Application.persistentDataPath + "/"+ screenShotFileName;
		_fbObj.postImage( image_path, string.Empty);
	}

	public void postMessageToSN( string post_message )
	{
		// Unlike the image and feed paths, the message posts check only the login type and not
		// canPostFeed or publish permission.
		if( isFacebookLogin() )
		{
			cs_net_sender.getInstance.sendClientAction( CSPCodec.ACTION_FACEBOOK_TEXT_, 2, 0 );
			_fbObj.postMessage( post_message );
		}
		else
		{
			bindFacebook();
		}
	}

	public void postMessageToSN(string post_message, string link, string link_name, string link_picture, string caption)
	{
		if( isFacebookLogin() )
		{
			cs_net_sender.getInstance.sendClientAction( CSPCodec.ACTION_FACEBOOK_TEXT_, 2, 0 );
			_fbObj.postMessage( post_message, link, link_name, link_picture, caption );
		}
		else
		{
			bindFacebook();
		}
	}

	/// <summary>
	/// With publish permission the feed is posted without a dialog, otherwise through a dialog.
	/// Both paths still go through canPostFeed and its cooldown.
	/// </summary>
	public void postFeedToSN( string link, string name, string picture, string caption, string actions )
	{
		if (checkPublishPermissions ()) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add( "link", link );
			parameters.Add( "name", name );
			parameters.Add( "picture", picture );
			parameters.Add( "caption", caption );

			createFeedNoDialog (parameters);

		} else {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add( "link", link );
			parameters.Add( "name", name );
			parameters.Add( "picture", picture );
			parameters.Add( "caption", caption );
			createFeedDialog(parameters);
		}
	}
    #region check permissions

    public bool checkPublishPermissions()
    {
        // Returns false without an SDK login or a current access token.
        if (!FB.IsLoggedIn)
        {
            Debug.LogError("[checkPublishPermissions] IsLoggedIn is false.");
            return false;
        }
        AccessToken access = AccessToken.CurrentAccessToken;
        if (access == null)
        {
            Debug.LogError("[checkPublishPermissions] current access token is null.");
            return false;
        }

        cs_player_self_data sefl_info = cs_player_self_data.getInstance;
		// canPublishActions is set to true for every permission entry, so the result is true when
		// the token lists any permission at all, or when the flag was already true.
		foreach (string perm in AccessToken.CurrentAccessToken.Permissions)
		{
			sefl_info.canPublishActions = true;
		}
		if (sefl_info.canPublishActions)
		{
			return true;
		}
		else
		{
			return false;
		}
    }

    #endregion

    public void createFeedDialog(Dictionary<string, string> parameters)
	{
		// When canPostFeed fails for a user who is logged in, for example during cooldown, nothing
		// is posted or reported.
		if (canPostFeed ()) {
			cs_net_sender.getInstance.sendClientAction (CSPCodec.ACTION_FACEBOOK_TEXT_, 2, 0);
			_fbObj.createFeedDialog (parameters);
		} else {
			if (!isFacebookLogin ()) {
				bindFacebook ();
			}
		}
	}

	public void createFeedNoDialog(Dictionary<string, string> parameters)
	{
		if( canPostFeed() )
		{
            cs_net_sender.getInstance.sendClientAction(CSPCodec.ACTION_FACEBOOK_TEXT_, 2, 0);
			_fbObj.createFeedNoDialog(parameters);
		}
        else
        {
        	if (!isFacebookLogin ()) {
				bindFacebook ();	
			}
		}
	}

	public void sendSNInvite(List<string> fb_id, string caption)
	{
		// Invites need only the Facebook login type; other login types fall back to bindFacebook.
		if( isFacebookLogin() )
		{
			_fbObj.sendInvite( fb_id, caption );
		}
		else
		{
			bindFacebook();
		}
	}

    public void getFriendInfo()
    {
        // Paging restarts from offset 0. The coroutine is started by name, so
        // StopCoroutine("fetchFriendInfo") can cancel it. For other login types nothing is
        // fetched, and _bSnFriendRecv can then only be set by onSvrFriendRoster.
        if (isFacebookLogin())
        {
            _fetchFriendInfoOffset = 0;

            string url = string.Format("https://graph.facebook.com/me/friends?access_token={0}&offset={1}&limit={2}", getSNAccessToken(), _fetchFriendInfoOffset , _fetchFriendInfoLimit);
            StartCoroutine("fetchFriendInfo", url);
        }
    }

	/// <summary>
	/// Reads friends in pages of _fetchFriendInfoLimit. A page shorter than the limit sets
	/// _bSnFriendRecv, and a full page leads to another request. For 120 friends, offsets 0, 50 and
	/// 100 return 50, 50 and 20 friends, and the flag is set on the third page. If a request fails,
	/// cnt stays 0, so paging stops and the flag stays unset.
	/// </summary>
	IEnumerator fetchFriendInfo(string url)
    {
        UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.Send();
        if (www.isError || www.responseCode >=400)
        {
            Debug.LogError(string.Format("fetch friend info Friend, error: {0}, response code: {1}, url: {2}", www.error, www.responseCode, GameConfig.DEBUG? hideAccessToken(url) : "please open GC.debug"));
            www.Dispose();
        }
        else
        {
            // Both buffers are cleared only after a successful first response, so a failed fetch
            // keeps the previous friend data.
            _friend_uid.Clear();
            _all_friend_SNData.Clear();
            int cnt = 0;
            // Json.jsonDecode can return any of three container types; the branches below run the
            // same steps for each one.
            object obj = Json.jsonDecode(www.downloadHandler.text);
            www.Dispose();
            if (obj != null)
            {
                if (obj.GetType() == typeof(Dictionary<string, object>))
                {
                    Dictionary<string, object> dict = obj as Dictionary<string, object>;
                    if (dict != null && dict.ContainsKey("data"))
                    {
                        object value = dict["data"];
                        List<object> list = value as List<object>;
                        cnt = list.Count;
						// Restarted only when the response has a data key; addSocialFriendData
						// appends to it on every page.
						_vSyncAddFriendUids = new List<string>();
                        for (int i = 0; i < cnt; i++)
                        {
                            Dictionary<string, object> pair = list[i] as Dictionary<string, object>;
                            string uid = pair["id"].ToString();
                            string name = pair["name"].ToString();

                            addSocialFriendData(uid, name);
                        }

                        if (cnt < _fetchFriendInfoLimit)
                        {
                            _bSnFriendRecv = true;
                        }
                    }
                }
                else if (obj.GetType() == typeof(Hashtable))
                {
                    Hashtable ub = obj as Hashtable;
                    if (ub != null && ub.ContainsKey("data"))
                    {
                        object value = ub["data"];
                        ArrayList list = value as ArrayList;
                        cnt = list.Count;
						_vSyncAddFriendUids = new List<string>();
                        for (int i = 0; i < cnt; i++)
                        {
                            Hashtable pair = list[i] as Hashtable;
                            string uid = pair["id"].ToString();
                            string name = pair["name"].ToString();

                            addSocialFriendData(uid, name);
                        }

                        if (cnt < _fetchFriendInfoLimit)
                        {
                            _bSnFriendRecv = true;
                        }
                    }
                }
                else if (obj.GetType() == typeof( JsonObject))
                {
                    JsonObject sub = obj as JsonObject;
                    if (sub != null && sub.ContainsKey("data"))
                    {
                        object value = sub["data"];
                        JsonArray list = value as JsonArray;
                        cnt = list.Count;
						_vSyncAddFriendUids = new List<string>();
                        for (int i = 0; i < cnt; i++)
                        {
                            JsonObject pair = list[i] as JsonObject;
                            string uid = pair["id"].ToString();
                            string name = pair["name"].ToString();

                            addSocialFriendData(uid, name);
                        }

                        if (cnt < _fetchFriendInfoLimit)
                        {
                            _bSnFriendRecv = true;
                        }
                    }
                }
                else
                {
                    if (GameConfig.DEBUG) Debug.Log("1133 getFriends data is " + obj.GetType());
                }

            }
            // cnt is reset before each request, so a failed or unrecognised page ends the loop.
            while (cnt >= _fetchFriendInfoLimit)
            {
                //fetch infomation again
                _fetchFriendInfoOffset += _fetchFriendInfoLimit;
                cnt = 0;
                url = string.Format("https://graph.facebook.com/me/friends?access_token={0}&offset={1}&limit={2}", getSNAccessToken(), _fetchFriendInfoOffset, _fetchFriendInfoLimit);
                www = UnityWebRequest.Get(url);
                yield return www.Send();
                if (www.isError || www.responseCode >= 400)
                {
                    Debug.LogError(string.Format("fetch friend info Friend, error: {0}, response code: {1}, url: {2}", www.error, www.responseCode, GameConfig.DEBUG ? hideAccessToken(url) : "please open GC.debug"));
                    www.Dispose();
                }
                else
                {
                    obj = Json.jsonDecode(www.downloadHandler.text);
                    www.Dispose();
                    if (obj != null)
                    {
                        if (obj.GetType() == typeof(Dictionary<string, object>))
                        {
                            Dictionary<string, object> dict = obj as Dictionary<string, object>;
                            if (dict != null && dict.ContainsKey("data"))
                            {
                                object value = dict["data"];
                                List<object> list = value as List<object>;
                                cnt = list.Count;
                                for (int i = 0; i < cnt; i++)
                                {
                                    Dictionary<string, object> pair = list[i] as Dictionary<string, object>;
                                    string uid = pair["id"].ToString();
                                    string name = pair["name"].ToString();

                                    addSocialFriendData(uid, name);
                                }

                                if (cnt < _fetchFriendInfoLimit)
                                {
                                    _bSnFriendRecv = true;
                                }
                            }
                        }
                        else if (obj.GetType() == typeof(Hashtable))
                        {
                            Hashtable ub = obj as Hashtable;
                            if (ub != null && ub.ContainsKey("data"))
                            {
                                object value = ub["data"];
                                ArrayList list = value as ArrayList;
                                cnt = list.Count;
                                for (int i = 0; i < cnt; i++)
                                {
                                    Hashtable pair = list[i] as Hashtable;
                                    string uid = pair["id"].ToString();
                                    string name = pair["name"].ToString();

                                    addSocialFriendData(uid, name);
                                }

                                if (cnt < _fetchFriendInfoLimit)
                                {
                                    _bSnFriendRecv = true;
                                }
                            }
                        }
                        else if (obj.GetType() == typeof(JsonObject))
                        {
                            JsonObject sub = obj as JsonObject;
                            if (sub != null && sub.ContainsKey("data"))
                            {
                                object value = sub["data"];
                                JsonArray list = value as JsonArray;
                                cnt = list.Count;
                                for (int i = 0; i < cnt; i++)
                                {
                                    JsonObject pair = list[i] as JsonObject;
                                    string uid = pair["id"].ToString();
                                    string name = pair["name"].ToString();

                                    addSocialFriendData(uid, name);
                                }

                                if (cnt < _fetchFriendInfoLimit)
                                {
                                    _bSnFriendRecv = true;
                                }
                            }
                        }
                        else
                        {
                            if (GameConfig.DEBUG) Debug.Log("1133 getFriends data is " + obj.GetType());
                        }

                    }
                }
            }
        }
    }

	private string hideAccessToken( string url )
	{
		string token = getSNAccessToken();
		// Returns the url unchanged when either the token or the url is null or empty; otherwise
		// every occurrence of the token becomes "***".
		if( string.IsNullOrEmpty( token ) || string.IsNullOrEmpty( url ) )
		{
			return url;
		}
		return url.Replace( token, "***" );
	}

	private void addSocialFriendData( string uid, string name )
	{
		if (GameConfig.DEBUG) {
			Debug.Log( string.Format("FB friend uid:{0}, name:{1}", uid, name ));
		}
		cs_social_network_user friend = new cs_social_network_user(uid, name, true);
		_friend_uid.Add(uid);
		// Dictionary.Add throws if the same UID comes back twice in one fetch, because the map is
		// cleared only at the first page.
		_all_friend_SNData.Add(uid, friend);
		_vSyncAddFriendUids.Add(uid);
	}


	public void getMePermissions()
	{
		// Asks for the permissions only for a Facebook login and a present player singleton.
		if( isFacebookLogin() )
		{
			cs_player_self_data pSelf = cs_player_self_data.getInstance;
			if( pSelf != null )
			{
				_fbObj.requestMePermissions( pSelf );
			}
		}
	}
	#endregion
}

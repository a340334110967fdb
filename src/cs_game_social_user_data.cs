/*
 * Merges one person's social-network record with the server's friend-share record and online
 * status, and answers queries from whichever source is set. The friend-share record takes
 * precedence where both exist, and getters fall back to the social-network data, an empty string
 * or zero when a source is missing.
 */
using UnityEngine;

public class cs_game_social_user_data
{
	public const int OFFLINE     = 0;
	public const int ONLINE_FRIEND = 1;
	public const int ONLINE_SELF   = 2;
	public const int JUST_LEAVE   = 3;
	public const int ONLINE_STATUS_NUM = 4;

	public const int ONLINE_STATUS_ONLINE = ONLINE_FRIEND;				// 在牌桌上
	public const int ONLINE_STATUS_SAME_GAME_OFFILNE = JUST_LEAVE;		// 剛離開牌桌

	public const int LOGIN_WEB_TYPE_FACEBOOK = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;
	public const int LOGIN_WEB_TYPE_GUEST = DefLoginType.LOGIN_WEB_TYPE_CONSOLE;
	
	
	/// <summary>
	/// Negative sentinels that getLogoutTime returns in place of a real time while the person is
	/// online.
	/// </summary>
	public const double LOGOUT_TIME_FRIEND_ONLINE = -1;//頭像停在右上角一直show online
	public const double LOGOUT_TIME_SELF_ONLINE   = -2;
	
	
	private cs_social_network_user _snData;
	private cs_friend_share_data _fsData;

	private cs_friend_online_info _online_info;
	private int _online_status;
	
	public cs_game_social_user_data()
	{
		_snData = null;
		_fsData = null;
		_online_status = OFFLINE;	
	}
	
	public void setSnData(cs_social_network_user snData)
	{
		_snData = snData;	
	}
	
	public void setFriendSharedData(cs_friend_share_data fsData)
	{
		_fsData = fsData;	
	}
	
	
	public bool isRecvSnData()
	{
		if( _snData!=null )
			return true;
		
		return false;	
	}
	
	
	public bool isRecvFriendSharedData()
	{
		if( _fsData!=null )
		 	return true;
		
		return false;	
	}
	
	
	
	//取得UID
	public string getUid()
	{
		// The UID comes from the friend-share record when it is present, even if a social-network
		// record also exists.
		if( _fsData!=null )
			return _fsData.login_web_UID;
		else if( _snData!=null )
			return _snData.getUID;
		
		return System.String.Empty;	
	}
	
	//取得名字
	public string getName()
	{
		if( _fsData!=null )
		{
			// Only the exact empty string falls back to the social-network name, so a null
			// nickname is returned as is; with an empty nickname and no social-network record the
			// empty string is returned.
			if( _fsData.nickname!=System.String.Empty )
				return _fsData.nickname;
			else if( _snData!=null )
				return _snData.getName;
		}
		else
		{
			if ( _snData!=null )
				return _snData.getName;
		}
		
		return System.String.Empty;	
	}
	public void setName(string name)
	{
		// Renaming changes only the friend-share record. Without one it does nothing, and getName
		// keeps reporting the social-network name.
		if (_fsData != null) {
			_fsData.nickname = name ;		
		}	
	}
	
	
	
	
	//取得登入方式
	public int getLoginWebType()
	{
		if( _fsData!=null )
		{
			return _fsData.login_web_type;
		}
		
		return 0;
	}
	
	
	//取得ACCID
	public uint getAccID()
	{
		if( _fsData!=null )
			return _fsData.acc_ID;
		
		return 0;	
	}
	
	
	//取得主角經驗	
	public double getMainExp()
	{
		if( _fsData!=null )
			return _fsData.main_exp;
		
		return 0;	
	}
	
	//取得金錢
	public double getMoney()
	{
		if( _fsData!=null )
			return _fsData.money;
		
		return 0;	
	}
	
	
	//取得成就點數
	public uint getAchievementPoints()
	{
		if( _fsData!=null )
			return _fsData.ach_points;
		
		return 0;	
	}
	
	
	
	//標記ONLINE狀態
	public void markOnlineStatus(int Status)
	{
		// Out-of-range codes are ignored and the previous status stays.
		if( Status<OFFLINE || Status>=ONLINE_STATUS_NUM )
		{
			return;	
		}
		
		_online_status = Status;
		
		if( Status==JUST_LEAVE )
		{
			// Leaving stamps the current UTC time as the logout time, which getLogoutTime then
			// reports.
			if( _fsData!=null )
				_fsData.logout_time = GMethod.getNowUTCTime();
		}	
	}
	
	
	//取得離驚時間
	public double getLogoutTime()
	{
		if( _fsData!=null )
		{
			// Example: a friend marked ONLINE_FRIEND yields -1; after markOnlineStatus(JUST_LEAVE)
			// the stamped time is returned instead.
			if( _online_status==ONLINE_SELF )
				return LOGOUT_TIME_SELF_ONLINE;
			
			if( _online_status==ONLINE_FRIEND )
				return LOGOUT_TIME_FRIEND_ONLINE;
			
			return _fsData.logout_time;
		}
		
		return 0;	
	}
	


	//取得頭像
	public int getProfileImage()
	{
		if(_fsData!= null)
			return _fsData.profileImage;
		
		return 0;
	}
	
	
	//設定頭像是否是自訂義的圖案
	public void setProfileImage(int profileImage)
	{
		if( _fsData!=null )
			_fsData.profileImage = profileImage;
	}
	
	
	//是否在線
	public bool isOnline()
	{
		return  (_online_status==ONLINE_SELF  ||  _online_status==ONLINE_FRIEND);
	}
	
	
	// 是否剛離開
	public bool isJustLeave()
	{
		return (_online_status==JUST_LEAVE);	
	}
	
	
	//設定ONLINE狀態
	public void setOnlineInfo(cs_friend_online_info online_info)
	{
		_online_info = online_info;	
	}
	
	
	//取得目前遊玩的GAME ID
	public int getOnlineGameID()
	{
		// -1 means no online info has been set, for both the game id and the bet.
		if( _online_info==null )
			return -1;
		
		return _online_info.game_id;
	}
	
	
	
	//取得目前遊玩VIP 房間或高速吃角子房間的BET
	public int getOnlineBetID()
	{
		if( _online_info==null )
			return -1;
		
		return _online_info.bet;	
	}
}

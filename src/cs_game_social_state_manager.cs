/*
 * Drives the social setup as a state machine. changeState only records the requested state; the
 * next onUpdate applies it by leaving the old state, building a fresh one with createState and
 * entering it, then updates the current state. The normal chain is roster, friend share, social
 * network, friend sync, then available, and the network check can jump straight to available.
 */
using UnityEngine;

public class cs_game_social_state_manager : cs_game_social_state_base
{
	public const int GS_STATE_NONE = 0;	
	public const int GS_STATE_CHECK_GAME_FRIEND_ROSTER = 1;
	public const int GS_STATE_CHECK_GAME_FRIEND_SHARE = 2;
	public const int GS_STATE_CHECK_GAME_SOCIAL_NETWORK = 3;
	public const int GS_STATE_SYNC_SN_FRIENDS = 4;
	public const int GS_STATE_AVALIABLE = 5;
	
	
	/// <summary>
	/// Count of valid ids, so changeState accepts 0 to 5.
	/// </summary>
	public const int GS_STATE_NUM = 6;

	public const int STATE_INIT_SOCIAL = GS_STATE_CHECK_GAME_FRIEND_ROSTER;	// 開始社交初始化
	public const int STATE_READY = GS_STATE_AVALIABLE;

	// 好友同步: every page of the roster has been sent (the bit after EnumSyncType.ST_MASK_BE_FRIEND)
	public const uint MASK_SYNC_FRIEND_PAGE_ALL = 0x02;
	
	
	private cs_game_social_state_base _cur_state;
	private int _cur_state_type;
	private int _next_state_type;
	/// <summary>
	/// Set by changeState and cleared in tryDoChangeState, so of several requests made before one
	/// update only the last is applied.
	/// </summary>
	private bool _need_change_state;
	
	public cs_game_social_state_manager(cs_game_social game_social) : base(game_social) {
		_need_change_state = false;
		_cur_state = null;
		_cur_state_type = GS_STATE_NONE;
		_next_state_type = GS_STATE_NONE;
	}

		
	public override void onEnter()
	{
	}
	
	public override void onLeave()
	{
		
	}
	
	public override void onUpdate()
	{
		tryDoChangeState();
		if( _cur_state!=null ) 
			_cur_state.onUpdate();
	}
	
	public void tryDoChangeState()
	{
		if( !_need_change_state )
			return;
		
		//離開舊的狀態
		if( _cur_state!=null )
		{
			// The old state is left before the new one is created, so both are never active
			// together.
			_cur_state.onLeave();
			_cur_state = null;	
			_cur_state_type = GS_STATE_NONE;
		}

		//進入下個狀態
		cs_game_social_state_base next_state = createState( _next_state_type );
		// GS_STATE_NONE and unknown ids yield null after an error log, so the machine ends with no
		// current state and onUpdate does nothing more.
		if( next_state!=null )
		{
			_cur_state = next_state;
			_cur_state_type = _next_state_type;
			_cur_state.onEnter(); 
		}
		
		_need_change_state = false;
	}
	
	
	public void changeState(int state_type)
	{
		// Out-of-range ids are ignored and any pending request is kept.
		if( state_type<0 || state_type>=GS_STATE_NUM )
		{
			return;
		}
		
		_next_state_type = state_type;
		_need_change_state = true;
	}
	
	
	public int getCurrentStateType()
	{
		return _cur_state_type;
	}
	
	
	public cs_game_social_state_base createState(int state_type)
	{
		switch(state_type)
		{
		case GS_STATE_CHECK_GAME_FRIEND_ROSTER:		//檢查FRIEND ROSTER是否已更新
			return new cs_game_social_state_check_GFRoster(_game_social);
			
		case GS_STATE_CHECK_GAME_SOCIAL_NETWORK:	//檢查是否登入SN中
			return new cs_game_social_state_check_SNetwork(_game_social);
			
		case GS_STATE_CHECK_GAME_FRIEND_SHARE:		//檢查伺服器傳下來的的FRIEND SHARE是否已更新

			return new cs_game_social_state_check_GFShare(_game_social);
			
		case GS_STATE_SYNC_SN_FRIENDS:				//同步伺服器中的FRIENDS , 是否和SN FRIENDS一致
			return new cs_game_social_state_SSFriends(_game_social);
			
		case GS_STATE_AVALIABLE:					//結束
			return new cs_game_social_state_avaliable(_game_social);
		
		}
		
		Debug.LogError("Null stata " + state_type);
		return null;
	}
}

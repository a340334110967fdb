/*
 * Polls each update until the game friend roster is available, then goes to the friend-share
 * check; after too many failed polls it goes there anyway and logs a timeout.
 */
using UnityEngine;


public class cs_game_social_state_check_GFRoster : cs_game_social_state_base
{
	private const string ENTER_STATE_MSG = "Initializing game friends ...";
	
	private const int CHECK_FRAME = 1;
	private const int TIMEOUT_FRAME = 300;
	
	
	public cs_game_social_state_check_GFRoster(cs_game_social game_social) : base(game_social) {
	}
	
	
	public override void onEnter()
	{
		base.onEnter();
		_game_social.setSocialStateDisplayStrID(ENTER_STATE_MSG);
	}
	
	public override void onLeave()
	{
		base.onLeave();	
	}
	
	
	public override void onUpdate()
	{
		if( _is_complete )
			return;
		
		if( _game_social.isFriendRosterAvaliable() )
		{
			handleSuccess(cs_game_social_state_manager.GS_STATE_CHECK_GAME_FRIEND_SHARE);
		}
		else
		{
			++_cnt_timeout;	
			// Strict greater-than means the timeout fires on the 301st failed check, one check
			// later than a >= test would.
			if( _cnt_timeout>TIMEOUT_FRAME )
			{
				handleTimeout(cs_game_social_state_manager.GS_STATE_CHECK_GAME_FRIEND_SHARE);
			}
		}
	}
}

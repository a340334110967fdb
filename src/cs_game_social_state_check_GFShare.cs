/*
 * Polls each update until friend-share data is available, then moves on to the social-network
 * check; after 900 failed polls it moves on regardless and logs a timeout.
 */
using UnityEngine;


public class cs_game_social_state_check_GFShare : cs_game_social_state_base
{
	private const string ENTER_STATE_MSG = "Initializing friend's information ...";
	
	private const int CHECK_FRAME = 1;
	private const int TIMEOUT_FRAMS = 900;
	
	public cs_game_social_state_check_GFShare(cs_game_social game_social) : base(game_social) {
		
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
		
		if( _game_social.isFriendSharedAvaliable() )
		{
			handleSuccess(cs_game_social_state_manager.GS_STATE_CHECK_GAME_SOCIAL_NETWORK);
		}
		else
		{
			++_cnt_timeout;
			// With >= the 900th failed check is the last, and success and timeout lead to the same
			// next state.
			if( _cnt_timeout>=TIMEOUT_FRAMS )
			{
				handleTimeout(cs_game_social_state_manager.GS_STATE_CHECK_GAME_SOCIAL_NETWORK);
			}
		}
	}
}

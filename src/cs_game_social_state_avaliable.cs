/*
 * Final state: on entry it builds the app and non-app friend lists, then signals that social data
 * is ready.
 */
using UnityEngine;


public class cs_game_social_state_avaliable  : cs_game_social_state_base
{
	public cs_game_social_state_avaliable(cs_game_social game_social) : base(game_social) {
		
	}
	
	
	public override void onEnter()
	{
		_game_social.initAppAndNonAppFriends();
		_game_social.sendSocialReady();
	}
}

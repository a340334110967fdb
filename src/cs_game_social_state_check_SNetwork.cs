/*
 * Waits for social-network data, then buffers the friend data and goes on to friend sync. A
 * timeout or a lost Facebook login skips the sync and goes straight to the available state.
 */
using UnityEngine;


public class cs_game_social_state_check_SNetwork : cs_game_social_state_base
{
	private const string ENTER_STATE_MSG = "Initializing facebook ...";
	
	private const int CHECK_FRAME = 1;
	private const int TIMEOUT_FRAME = 900; //20~30秒 , 因為如果sn fb如果已登入 大概數秒 如果剛開始未登入 約6秒逾時 所以設長一點
   
   
	
	public cs_game_social_state_check_SNetwork(cs_game_social game_social) : base(game_social) {
		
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
		
		if( _game_social.isSocialNetworkDataAvaliable() )  //只有facebook回應  或 不是在玩facebook的時候 會判斷到true 
		{
			if( GameConfig.DEBUG )
				Debug.Log("把sn資料存入buffer");
			
			_game_social.addSnFriendDataInBuffer();
			handleSuccess(cs_game_social_state_manager.GS_STATE_SYNC_SN_FRIENDS);
		}
		else
		{
			++_cnt_timeout;	
			// A Facebook logout ends the wait on the next failed check, even the first one, and is
			// logged the same way as a timeout.
			if( _cnt_timeout>=TIMEOUT_FRAME || !_game_social.isFacebookLogin() )  //如果facebook已經斷線 也當作逾時
			{
				handleTimeout(cs_game_social_state_manager.GS_STATE_AVALIABLE);	
			}
		}
	}
}

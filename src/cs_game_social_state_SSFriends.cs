/*
 * Starts the server friend sync on entry, then polls each update until the server has answered and
 * friend-share data is available. It moves to the available state on success and on timeout alike,
 * and logs why it timed out.
 */
using UnityEngine;


public class cs_game_social_state_SSFriends : cs_game_social_state_base
{
	
	private const string	ENTER_STATE_MSG = "Synchronizing facebook friends ...";
	private const int CHECK_FRAME = 1;
	/// <summary>
	/// Counted in onUpdate calls, so the limit is 600 frames, and the wall time depends on the
	/// frame rate.
	/// </summary>
	private const int TIMEOUT_FRAME = 600;//10秒,和facebook的timeout一樣

	
	private const int SR_TIMEOUT_SVR_NO_RESPONSE = 2;
	private const int SR_TIMEOUT_FSHARE = 3;
	
	public cs_game_social_state_SSFriends(cs_game_social game_social) : base(game_social) {
	}
	
	
	public override void onEnter()
	{
		base.onEnter();
		_game_social.setSocialStateDisplayStrID(ENTER_STATE_MSG);
		_game_social.syncFriendAfterGameDbFriendShareReady();	
	}
	
	
	public override void onLeave()
	{
		base.onLeave();	
	}
	
	
	public override void onUpdate()
	{
		if( _is_complete )
			return;
		
		if( _game_social.isSvrSyncFriendResponsed() && _game_social.isFriendSharedAvaliable() )  //1.更新伺服器資料完成 2.所有FRIEND SHARE 如果KEY沒有對應到SN的FB ID就會自動刪除 所以判斷更新後的FRIENDSHARE內是否存在 即可判斷 
		{
			handleSuccess(cs_game_social_state_manager.GS_STATE_AVALIABLE);
		}
		else
		{
			++_cnt_timeout;	
			// With >= the 600th failed check ends the state.
			if( _cnt_timeout>=TIMEOUT_FRAME )   //伺服器回應  或 取得隊友資料(因為可能會因為其中任何一人忙碌 而要等很久才會取得) 均有可能   所以刪除的TIMEOUT 不能表示 已經完成
			{
				handleTimeout(cs_game_social_state_manager.GS_STATE_AVALIABLE);	
			}
		}
	}
	
	protected override void handleTimeout(int state)
	{
		completeStateAndChangeToNext(state);
		
		// A missing server answer is logged as reason 2, and an answered sync whose friend share
		// is still not ready is logged as reason 3.
		if( !_game_social.isSvrSyncFriendResponsed() )
		{
			_game_social.addStateCompleteLog(false,state,SR_TIMEOUT_SVR_NO_RESPONSE,_cnt_timeout);	
		}
		else
		{
			_game_social.addStateCompleteLog(false,state,SR_TIMEOUT_FSHARE,_cnt_timeout);	
		}
	}
}

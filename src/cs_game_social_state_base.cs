/*
 * Base for the social setup states: subclasses poll in onUpdate, and handleSuccess or
 * handleTimeout mark the state complete, request the next state and log the outcome with the
 * failed-check count.
 */
using UnityEngine;

public class cs_game_social_state_base
{
	protected cs_game_social _game_social;
	
	private const int SR_OK = 1;
	private const int SR_TIMEOUT = 2;
	
	protected bool _is_complete;
	protected int _check_init_cnt;
	protected int _cnt_timeout;
	
	public cs_game_social_state_base(cs_game_social game_social)
	{
		_game_social = game_social;	
	}
	
	public virtual void onEnter()
	{
		// Subclasses call this first so that a re-entered state starts with fresh counters.
		_is_complete = false;
		_check_init_cnt = 0;
		_cnt_timeout = 0;
	}
	
	public virtual void onLeave()
	{
	}
	
	public virtual void onUpdate()
	{
	}
	
	
	protected void completeStateAndChangeToNext(int state)
	{
		// Set before the next state is requested, so later onUpdate calls on this object stop
		// polling.
		_is_complete = true;
		_game_social.changeState(state);	
	}
	
	protected virtual void handleSuccess(int state)
	{
		completeStateAndChangeToNext(state);
		_game_social.addStateCompleteLog(true,state,SR_OK,_cnt_timeout);
	}
	
	
	protected virtual void handleTimeout(int state)
	{
		completeStateAndChangeToNext(state);
		_game_social.addStateCompleteLog(false,state,SR_TIMEOUT,_cnt_timeout);
	}
}

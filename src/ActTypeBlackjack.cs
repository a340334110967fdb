/*
 * Integer codes for blackjack actions in two groups, local app-logic steps and play actions, with
 * NONE as 0 for both.
 */
using UnityEngine;

internal class ActTypeBlackjack
{
	public  const int BJ_ACT_TYPE_NONE						= 0;
	
	//App Logic(Local)
	public  const int BJ_ACT_TYPE_TRY_SITDOWN				= 1;
	public  const int BJ_ACT_TYPE_TRY_STANDUP				= 2;
	public  const int BJ_ACT_TYPE_BET						= 3;
	public  const int BJ_ACT_TYPE_BET_ANYPAIR				= 4;
	public  const int BJ_ACT_TYPE_RESPONSE					= 5;
	public  const int BJ_ACT_TYPE_INFO						= 6;
	public  const int BJ_ACT_TYPE_CLEAR_ALL_BET				= 7;
	public  const int BJ_ACT_TYPE_READY_TO_DEAL				= 8;
	public  const int BJ_ACT_TYPE_RE_INSURE					= 9;
	public  const int BJ_ACT_TYPE_RE_INSURE_ALL				= 10;
	
	//BlackJack Action(Server and Local)
	public  const int BJ_ACT_TYPE_HIT						= 1;
	public  const int BJ_ACT_TYPE_STAND						= 2;
	public  const int BJ_ACT_TYPE_SPLIT						= 3;
	public  const int BJ_ACT_TYPE_DOUBLE					= 4;
	public  const int BJ_ACT_TYPE_SURRENDER					= 5;
	public  const int BJ_ACT_TYPE_INSURE					= 6;
	public  const int BJ_ACT_TYPE_NO_INSURE					= 7;
}

/*
 * Shows a club's rank and a reward wheel, spins the wheel once to the given reward, then asks the
 * server for the club ladder reward. The constructor clamps rewardIndex to the size of reward list
 * 0. V_Create maps the rank to a tier, fills the tier table, shuffles that tier's rewards onto the
 * wheel labels and converts rewardIndex to the shuffled slot. The turn button moves the state from
 * WAIT to SPIN, and the spin sequence's callback moves it to OVER, which shows the amount and
 * sends the request. If no tier applies, the turn button is hidden and only close remains.
 */
using UnityEngine;
using Holoville.HOTween;

public sealed class cs_ngui_message_club_rank_bonus : cs_ngui_base
{
	/// <summary>
	/// Number of full turns before the wheel stops; it is also the base of the spin time in
	/// seconds.
	/// </summary>
	private const int CYCLE = 6;

	private const int STATE_NONE = 0;
	private const int STATE_WAIT = 1;
	private const int STATE_SPIN = 2;
	private const int STATE_OVER = 3;

	private int _nState = STATE_NONE;

	private GameObject _btn_x;
	private GameObject _btn_turn;

	private GameObject _message;
	private GameObject _btn_message_ok;

	private ClubInfoRank _info = null;
	private int _rewardTier;
	private int _rewardIndex;
	private long[] _shflRewardArray;
	private int _count = 0;		// GM用，點數旋轉

	//	----------
	//	函式定義
	//	----------
	public cs_ngui_message_club_rank_bonus(ClubInfoRank info, int rewardIndex) : base (true, false, null)
	{
		_prefabName		= "message/panel_message_get_rank_bonus";
		_rewardIndex	= rewardIndex;

		_info = info;

		_pixelPerfect	= false;

		// rewardIndex is 1-based and is checked against the size of tier 0's list; any value
		// outside that range falls back to 1.
		if( _rewardIndex < 1 || _rewardIndex > cs_rank_def.getRewardList( 0 ).Count )
		{
			Debug.LogError( "_rewardIndex out of range: " + _rewardIndex );
			_rewardIndex = 1;
		}
	}

	/**
	 * Create
	 */
	override protected void V_Create()
	{
		_btn_x 			= bindGameObject( "button_x"			);
		_btn_turn		= bindGameObject( "button_turn"			);

		_message 		= bindGameObject( "panel_message"		);
		_btn_message_ok	= bindGameObject( "panel_message/button_ok"	);

		_message.SetActive( false );

		_rewardTier = setRewardTier( (int)_info.rank_number );		// 取得可用的獎勵層級
		
		// setRewardTier returns the list count when the rank fits no tier, so this branch means
		// there is nothing to claim.
		if( _rewardTier > cs_rank_def.getRewardListCount() - 1 )		// 沒有獎勵可領
		{
			_btn_turn.SetActive( false );
			setOrder(DefNguiOrder.MESSAGE);
			return;
		}
		else
		{
			setRankInfo();
			createBonusList( _rewardTier );
			
			// shuffle奖励值
			_shflRewardArray = cs_rank_def.getRewardList( _rewardTier ).ToArray();
			// ToArray gives a copy, so only this array is shuffled in place and the source list
			// keeps its order for the lookup below.
			cs_random.RandomShuffleVectorInt<long>(_shflRewardArray);
			
			setAwardList( _shflRewardArray );
			
			// 摸index别(原排序值代表的suffle后位置)
			for( int i = 0; i < _shflRewardArray.Length; i++ )
			{
				if( _shflRewardArray[i] == cs_rank_def.getRewardList( _rewardTier )[ _rewardIndex - 1 ] )
				{
					_rewardIndex = i;
					break;
				}
			}
			
			changeState( STATE_WAIT );
		}
		// Only reached when a tier exists; the early return above sets the draw order itself.
		setOrder(DefNguiOrder.MESSAGE);
	} // V_Create

	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if( e.fromGameObj.Equals( _btn_x ) )
			{
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if( e.fromGameObj.Equals( _btn_turn ) )
			{
				// A spin starts only from WAIT, so further turn presses do nothing, and play also
				// hides the button.
				if( _nState == STATE_WAIT )
				{
					changeState( STATE_SPIN );
				}
			}
			else if( e.fromGameObj.Equals( _btn_message_ok ) )
			{
				_message.SetActive( false );
			}

			return true;
		}
		
		return false;
	} // V_OnNguiWndEvent

	override protected void V_postVisible( bool isVisible )
	{
	}

	override protected void V_Destroy()
	{
		destroyObserver();
	}

	private void changeState( int state )
	{
		_nState = state;

		switch( _nState )
		{
		case STATE_NONE:
			break;
		case STATE_WAIT:
			break;
		case STATE_SPIN:
			play();
			break;
		case STATE_OVER:
			end();
			break;
		}
	}

	/// <summary>
	/// Walks the tiers from last to first. A rank above tier i's high bound returns i + 1, and a
	/// rank inside it returns i. For bounds 1-10 and 11-50, rank 30 gives 1, rank 5 gives 0 and
	/// rank 60 gives 2, which is the count and means no reward. A rank in a gap between tiers falls
	/// to the next higher index.
	/// </summary>
	private int setRewardTier( int rank )
	{
		for( int i = cs_rank_def.getRewardListCount() - 1; i >= 0; --i )
		{
			if( rank > cs_rank_def.getRankBound( i ).high )
			{
				return i + 1;
			}
			else if( rank >= cs_rank_def.getRankBound( i ).low )
			{
				return i;
			}
		}

		// Reached when the rank is below every tier's low bound, for example rank 0, and gives the
		// same no-reward result.
		return cs_rank_def.getRewardListCount();
	}

	private void setRankInfo()
	{
		if( _info == null )
		{
			return;
		}

		bindGameObject( "info_my_rank/label_id" ).GetComponent<UILabel>().text = _info.club_name.ToString();
		bindGameObject( "info_my_rank/label_order" ).GetComponent<UILabel>().text = cs_rank_def.GetRankStr( (int)_info.rank_number );
		bindGameObject( "info_my_rank/label_score" ).GetComponent<UILabel>().text = GMethod.conversionCash( _info.score1, 0);

		// hide facebook 頭像
		GameObject userAvatar = bindGameObject ("info_my_rank/button_face");
		userAvatar.SetActive (false);
		
		// show club flag
		GameObject clubFlag = bindGameObject ("info_my_rank/obj_club_flag");
		clubFlag.SetActive (true);
		
		GMethod.showClubFlag (clubFlag, _info.club_avatar_baner, _info.club_avatar_pattern, _info.club_avatar_color);
	}

	private void createBonusList( int rewardTier )
	{
		GameObject content = bindGameObject( "content/Scroll_rank_bonus_info" + "/content" );

		GameObject templatePrefabObj = GMethod.loadPrefab( "_prefab/ngui/rank/list_rank_bonus_short_info" );
		
		if (templatePrefabObj != null)			// 讀取成功
		{
			int rewardSize = cs_rank_def.getRewardListCount();
			
			for (int i = 0;i<rewardSize;i++)
			{
				GameObject uiObj = GameObject.Instantiate(templatePrefabObj) as GameObject;
				
				uiObj.transform.parent 		 = content.transform;
				uiObj.transform.localScale 	 = new Vector3(1, 1, 1);
				// Rows sit 50 units apart starting at -30, so row 2 lands at y = -130.
				uiObj.transform.localPosition= new Vector3(0, -30 - 50 * i, 0);
				uiObj.transform.localRotation= templatePrefabObj.transform.localRotation;
				
				uiObj.transform.Find( "sprite_color_bar" ).gameObject.SetActive( false );
				// Even rows hide the purple bar, which stripes the table; the player's tier row
				// then swaps its bar for the colour bar in setMyAwardLevel.
				if( i % 2 == 0 )
				{
					uiObj.transform.Find( "sprite_purple_bar" ).gameObject.SetActive( false );
				}
				
				cs_rank_def.setClubRankBonusInfo( i, uiObj );

				if (i == rewardTier )
				{
					setMyAwardLevel( uiObj );
				}
			}
		}
	}

	private void setMyAwardLevel( GameObject list )
	{
		list.transform.Find( "sprite_purple_bar" ).gameObject.SetActive( false );
		list.transform.Find( "sprite_color_bar" ).gameObject.SetActive( true );
	}

	private void play()
	{
		_btn_x.SetActive( false );
		_btn_turn.SetActive( false );

		bindGameObject( "panel_circle/sprite_wheel_spin" ).SetActive( false );

		GameObject turnObj = bindGameObject( "panel_circle/turn_circle_obj" );

		// Spin time grows with the target angle: 6 s plus the fraction of a turn, so an angle of
		// 180 gives 6.5 s and an end angle of 6 × 360 + 180 = 2340 degrees, slowed by EaseOutQuad.
		float durationTime = CYCLE + 1.00f * ( ClubReward.RANK_REWARD_ANGLE[ _rewardIndex ] / 360f );
		float angleEnd = CYCLE * 360f + ClubReward.RANK_REWARD_ANGLE[ _rewardIndex ];

		var sequence = new Sequence (new SequenceParms());
		sequence.Append (HOTween.To (turnObj.transform, durationTime, new TweenParms ().Prop ("eulerAngles", new Vector3 (0, 0, angleEnd)).Ease (EaseType.EaseOutQuad)));
		// This tween moves to the position the wheel already holds, so it is a 1 s rest before
		// turnFinish moves the state to OVER.
		sequence.Append (HOTween.To (turnObj.transform, 1.0f, new TweenParms ().Prop ("localPosition", turnObj.transform.localPosition).OnStepComplete ( turnFinish )));

		sequence.Play ();
	}

	private void end()
	{
		_btn_x.SetActive( true );

		showEndMessage();

		// The request is sent after the amount is already shown; this panel does not wait for a
		// reply.
		cs_net_sender.getInstance.sendGetClubLadderReward();		// 送出訊息，領取獎勵
	}

	// 轉完
	private void turnFinish()
	{
		Debug.LogWarning( "good job!!!club_rank_bonus::turnFinish!!!" );

		changeState( STATE_OVER );
	}

	private void showEndMessage()
	{		
		UILabel coinLabel = bindLabel("panel_message/label_coin");
		// _rewardIndex now holds the shuffled slot, which is the same index that chose the wheel's
		// end angle in play.
		coinLabel.text = GMethod.conversionCashPoint((double)_shflRewardArray[_rewardIndex], 3, ",") + "!";

		_message.SetActive( true );
	}

	// 設定排名獎勵輪盤內的各獎勵點數
	private void setAwardList( long[] list )
	{
		GameObject turnObj = bindGameObject( "panel_circle/turn_circle_obj" );

		for( int i = 0; i < list.Length; i++ )
		{
			// Label i shows shuffled value i, so the prefab needs labels named label_score_0
			// upward, one for each reward in the tier.
			turnObj.transform.Find( string.Format( "label_score_{0}", i ) ).GetComponent < UILabel >().text = GMethod.conversionCash( list[ i ], 1);
		}
	}
}

/*
 * Plays the end-of-round win presentations for one seat: billing, big/super win, mega win and
 * jackpot. OnGetBigWin and OnBilling store the amounts and, for some win types, call changeState;
 * other callers can use changeState directly. Update then counts frames and starts the matching
 * coroutine. For the local player (uiID 0), each coroutine posts a message to the shared message
 * manager, waits until the manager shows it, plays sounds, and afterwards hides the coins and
 * reports completion to the network sender. For other seats, it asks the child prize manager to
 * show a coin particle effect on otherPlayTargetForNgui.
 */
using UnityEngine;
using System.Collections;

public class cs_pachiSlot_manager : MonoBehaviour {
    private int _seat_id = -1;
    private int _ui_id = -1;

    public int seatID {
        get{ return _seat_id;}
        set{ _seat_id = value;}
    }

    public int uiID {
        get{ return _ui_id;}
        set{ _ui_id = value;}
    }

    /// <summary>
    /// Pending win data filled by OnGetBigWin or OnBilling and read by the play coroutines, which
    /// copy it into message args and then zero some of it.
    /// </summary>
    private double bigWinCoin;
    private int bigWinType;
    private int bigWinPrefab;
    private double bigWinBonus;
    private double bigWinSBonus;

    private GameObject _pachiSlot_prize_manager;
    public GameObject otherPlayTargetForNgui{
        get{return _otherPlayTargetForNgui;}
        set{_otherPlayTargetForNgui = value;}
    }
    private GameObject _otherPlayTargetForNgui;
    private cs_pachiSlot_prize_manager _cs_pachiSlot_prize_manager;
    /// <summary>
    /// Lazily caches the component; bindPachiSlotPrizeManager must have run first, because
    /// _pachiSlot_prize_manager is dereferenced here without a null check.
    /// </summary>
    private cs_pachiSlot_prize_manager getCsPachiSlotPrizeManager() {
        if (_cs_pachiSlot_prize_manager == null) {
            _cs_pachiSlot_prize_manager = _pachiSlot_prize_manager.GetComponent<cs_pachiSlot_prize_manager>() as cs_pachiSlot_prize_manager;
        }
        return _cs_pachiSlot_prize_manager;
    }


	// Use this for initialization
	void Start () {

	}
    //狀態
    private int _state = 0;
    /// <summary>
    /// Counts Update calls since the last changeState; the delayed cases fire their coroutine once
    /// when it reaches 50 and then stay at 50, so the coroutine is not restarted until changeState
    /// runs again.
    /// </summary>
    private int _state_frame = 0;
    //-----------
	// Update is called once per frame
	void Update () {
		// Cases 2, 3 and 5 wait about 50 frames after changeState before starting their coroutine,
		// so the real delay depends on the frame rate.
		switch(_state){
		case 1:
            if( GameConfig.DEBUG ) {
                Debug.Log("顯示結算");
            }
			// For a non-player seat playBilling does nothing and leaves _state at 1, so this case
			// runs again on every frame.
			playBilling( isPlayer() );
			break;
		case 2:
			//播放 bigwin
			if( _state_frame < 50 ) {
				_state_frame += 1;
				if( _state_frame >= 50 ) {
                    if( GameConfig.DEBUG ) {
                        Debug.Log("顯示 big win");
                    }
					StartCoroutine(playBigWinCoin( isPlayer() ));
				};
			};
			break;
        case 5:
            // 如果玩家已離開該座號 取消播放
            if( cs_main.getInstance.getCs5Poker.getNetIdFromSeatId[_seat_id] == 0 ) {
                _state = (int)POKER_ANI_STATE.STATE_INIT;
                return;
            }
            if( _state_frame < 50 ) {
                _state_frame += 1;
                if( _state_frame >= 50 ) {
                    if( GameConfig.DEBUG ) {
                        Debug.Log("顯示 mega win");
                    }
                    StartCoroutine( playMegaWinCoin( isPlayer() ) );
                };
            };
            break;
        case 3:
            if( _state_frame < 50 ) {
                _state_frame += 1;
                if( _state_frame >= 50 ) {
                    if( GameConfig.DEBUG ) {
                        Debug.Log("顯示 Jackpot");
                    }
                    StartCoroutine( playJackpotCoin( isPlayer() ) );
                };
            };
		break;
		}
	}
	/// <summary>
	/// 顯示結算...玩家點選...
	/// </summary>
	private void playBilling( bool isPlayer ) {
		// The message args are the boxed bonus, second bonus and total coin values, in that order.
		if( isPlayer ) {
			System.Collections.ArrayList args = new System.Collections.ArrayList();
			args.Add( bigWinBonus );
            args.Add( bigWinSBonus );
            args.Add( bigWinCoin );
    		cs_main.getInstance.getCsMM.addMessage( (int)MsgType.BILLING, args, MsgUniqueType.NORMAL );
			// Only the player path clears the state, which stops Update from posting the billing
			// message again on the next frame.
			_state = 0;
		} else {
			
		}
	}
	/// <summary>
	/// 顯示Bigwin盃(4)...玩家點選...
	/// </summary>
	private System.Collections.IEnumerator playBigWinCoin( bool isPlayer ) {
        int coin_type = 0;
        float wait_time = 7.5f;

        // BIG_WIN uses coin type 0 with 7.5 s and SUPER_WIN uses type 1 with 15 s; any other
        // stored type ends the coroutine without showing anything.
        if ( this.bigWinType == (int)POKER_ANI_BIG_WIN_TYPE.BIG_WIN ) {
            coin_type = 0;
            wait_time = 7.5f;
        }else if ( this.bigWinType == (int)POKER_ANI_BIG_WIN_TYPE.SUPER_WIN ) {
            coin_type = 1;
            wait_time = 15f;
        }else{
            yield break;
        }

		System.Collections.ArrayList args = new System.Collections.ArrayList();
        cs_ngui_message_big_win _cs_ngui_message_big_win = null;
        if( isPlayer ) {
            if( GameConfig.DEBUG ) {
                Debug.LogWarning(bigWinType);
            }
    		args.Add( bigWinCoin );
            args.Add( bigWinType );
            args.Add( bigWinPrefab );
    		cs_main.getInstance.getCsMM.addMessage( (int)MsgType.PLAY_BIGWIN_SHOW, args, MsgUniqueType.NORMAL );
            // Clearing these fields is safe at this point because args already holds boxed copies
            // of the values.
            bigWinCoin = 0;
            bigWinType = 0;
            bigWinPrefab = 0;

            GMethod.askRateUs();
            // Polls every 0.3 s until the message manager is actually showing this message, so
            // GetNguiMessageObj returns the big win object and not an earlier message.
            while( cs_main.getInstance.getCsMM.GetMsgType() != (int)MsgType.PLAY_BIGWIN_SHOW ) {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;
            // Passing wait_time selects the sound: 7.5 is not above 8, so copper plays; 15 is
            // above 8, so silver plays.
            playSound_winBigWin(wait_time);
        } else {
            // The prize manager gets the same padded duration and runs its own hide and destroy
            // timer for this effect.
            getCsPachiSlotPrizeManager().showCoin( _otherPlayTargetForNgui, coin_type, wait_time * 1.1f );
        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_ui_id);   
        GameStateSubject.Instance.SubjectNotify(1007, tempArgs );
		//播放完所有錢幣後....進入新狀態
		yield return new WaitForSeconds( wait_time * 1.1f );
        if( isPlayer ) {
            if( _cs_ngui_message_big_win != null ) {
                if( GameConfig.DEBUG ) {
                    Debug.Log("停止 big win : (hideCoin now !!)");
                }
                _cs_ngui_message_big_win.hideCoin();
                // The completion message is sent only when the NGUI object was found; otherwise
                // only an error is logged.
                onBigWinSpinComplete();
            } else {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType() );
            }
            stopSound_winBigWin(wait_time);
        }
		// The coroutine ends after this extra 3 s, with no further work.
		yield return new WaitForSeconds( 3 );
	}
	/// <summary>
	/// 顯示MegaWin盃(5)
	/// </summary>
	private System.Collections.IEnumerator playMegaWinCoin( bool isPlayer ) {
        // Mega win always uses coin type 3, which the prize manager shows as the banknote effect,
        // with 15 s padded to 16.5 s.
        int coin_type = 3;
        float wait_time = 15f;

        System.Collections.ArrayList args = new System.Collections.ArrayList();
        cs_ngui_message_mega_win mega_win = null;
        if( isPlayer ) {
            if( GameConfig.DEBUG ) {
                Debug.Log(bigWinCoin);
            }
    		args.Add( bigWinCoin );
    		cs_main.getInstance.getCsMM.addMessage( (int)MsgType.PLAY_MEGAWIN_SHOW, args, MsgUniqueType.NORMAL );
            // Only the coin amount is cleared here; bigWinType and bigWinPrefab keep their values.
            bigWinCoin = 0;

            GMethod.askRateUs();
            while( cs_main.getInstance.getCsMM.GetMsgType() != (int)MsgType.PLAY_MEGAWIN_SHOW ) {
                yield return new WaitForSeconds(0.3f);
            }
            mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win;
            playSound_winMegaWin();
        } else {
            getCsPachiSlotPrizeManager().showCoin( _otherPlayTargetForNgui, coin_type, wait_time * 1.1f );

        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_ui_id);   
        GameStateSubject.Instance.SubjectNotify(1009, tempArgs );
		//播放完所有錢幣後....進入新狀態
		yield return new WaitForSeconds( wait_time * 1.1f );
        if( isPlayer ) {
            if( mega_win != null ) {
                if( GameConfig.DEBUG ) {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                mega_win.hideCoin();
                onMegaSpinComplete();
            } else {
                Debug.LogError("MegaWin can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType() );
            }
            stopSound_winMegaWin();
        }
	    yield return new WaitForSeconds( 3 );
	}

    /// <summary>
    /// 顯示Jackpot (10)
    /// </summary>
    private System.Collections.IEnumerator playJackpotCoin( bool isPlayer ) {
        // Jackpot uses coin type 2, the gold effect, with 6 s padded to 6.6 s.
        int coin_type = 2;
        float wait_time = 6f;
        System.Collections.ArrayList args = new System.Collections.ArrayList();
        cs_ngui_message_jackpot _cs_ngui_message_jackpot = null ;
        if( isPlayer ) {
            if( GameConfig.DEBUG ) {
                Debug.Log("playJackpotCoin" );
            }
            args.Add( bigWinCoin );
            cs_main.getInstance.getCsMM.addMessage( (int)MsgType.PLAY_JP_SHOW, args, MsgUniqueType.NORMAL );
            bigWinCoin = 0;
            bigWinPrefab = 0;
            GMethod.askRateUs();
            while( cs_main.getInstance.getCsMM.GetMsgType() != (int)MsgType.PLAY_JP_SHOW ) {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_jackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot;
            playSound_winJackpot_sound();
        } else {
            getCsPachiSlotPrizeManager().showCoin( _otherPlayTargetForNgui, coin_type, wait_time * 1.1f );
        }
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_ui_id);   
        GameStateSubject.Instance.SubjectNotify(1008, tempArgs );
        //播放完所有錢幣後....進入新狀態
        yield return new WaitForSeconds( wait_time * 1.1f );
        if( isPlayer ) {
            if( _cs_ngui_message_jackpot != null ) {
                if( GameConfig.DEBUG ) {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_jackpot.hideCoin();
                // onJackpotSpinComplete only logs, so unlike big and mega win no display-end
                // message is sent from this path.
                onJackpotSpinComplete();
            } else {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType() );
            }
            stopSound_winJackpot_sound();
        }
        yield return new WaitForSeconds( 3 );
    }

    /// <summary>
    /// uiID 0 marks the local player's seat; every other uiID, including the default -1, is treated
    /// as another player.
    /// </summary>
    public bool isPlayer() {
        if( _ui_id == 0 ) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Must run before any non-player presentation, because getCsPachiSlotPrizeManager relies on
    /// the object found here.
    /// </summary>
    public void bindPachiSlotPrizeManager() {
        _pachiSlot_prize_manager = transform.Find("pachiSlot_prize_manager").gameObject;
    }

    /// <summary>
    /// Stops running presentation coroutines but leaves _state and _state_frame as they are.
    /// </summary>
    public void initPachiSlotAniState() {
        StopAllCoroutines();
    }

    public void changeState( int state ) {
        // Both bounds are exclusive: STATE_INIT itself and anything at or above STATE_MAXIMUM are
        // ignored here.
        if( state <= (int)POKER_ANI_STATE.STATE_INIT || state >= (int)POKER_ANI_STATE.STATE_MAXIMUM ) {
            return;
        }
        _state = state;
        _state_frame = 0;
    }

	/// <summary>
	/// 收到bigwin前置動作 
	/// </summary>
	public void OnGetBigWin( double fGetMoney, int cBigWinType, int _bigWinPrefab ) {
        if( GameConfig.DEBUG ) {
            Debug.Log("OnGetBigWin" );
        }
        // The values are stored before the switch, so even an unknown type that hits default
        // leaves them in place.
        bigWinType = cBigWinType;
		this.bigWinCoin = fGetMoney;
		this.bigWinPrefab = _bigWinPrefab;
        switch ( cBigWinType ) {
        case (int)POKER_ANI_BIG_WIN_TYPE.NO_WIN:
            break;
        case (int)POKER_ANI_BIG_WIN_TYPE.WIN:
            break;
        case (int)POKER_ANI_BIG_WIN_TYPE.BIG_WIN:
            break;
        case (int)POKER_ANI_BIG_WIN_TYPE.SUPER_WIN:
            break;
        // Only a jackpot starts a state from here; for the other listed types the values are
        // stored and the state is left to separate changeState calls.
        case (int)POKER_ANI_BIG_WIN_TYPE.JP_WIN: 
            changeState( (int)POKER_ANI_STATE.STATE_DISPLAY_JACKPOT );
            
            //若為玩家
            if ( isPlayer() ) {
                // For the player, the background music volume is lowered and the jackpot intro
                // sound plays now, about 50 frames before the jackpot coroutine starts.
                cs_main.getInstance.getCsAudioM.closeBGMusicVol( false );
                playSound_winJackpot();
            }
            break;
        case (int)POKER_ANI_BIG_WIN_TYPE.MEGA_WIN:
            break;
        default:
            return;
        }
    }

	/// <summary>
	/// 收到金幣前置動作 
	/// </summary>
    public void OnBilling( double fbonus, double fsbonus, double ftotalmoney, int _cBigWinType ) {
        // The amounts are stored for every type, but only WIN switches to the billing state.
        bigWinBonus = fbonus;
        bigWinSBonus = fsbonus;
        bigWinCoin = ftotalmoney;
        switch ( _cBigWinType ) {
        case (int)POKER_ANI_BIG_WIN_TYPE.WIN:
            changeState( (int)POKER_ANI_STATE.STATE_BILLING );
            break;
        default :
            return;
        }
    }

	/// <summary>
	/// 表演結束
	/// </summary>
    public void onBigWinSpinComplete() {
        if( GameConfig.DEBUG ) {
            Debug.Log("bigwin callback");
        }
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }

    public void onMegaSpinComplete() {
        if( GameConfig.DEBUG ) {
            Debug.Log("megawin callback");
        }
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }

    public void onJackpotSpinComplete() {
        if( GameConfig.DEBUG ) {
            Debug.Log("jp callback");
        }
    }

    //表演jp訊息
	private IEnumerator IEShowJPAni( float time ) {
		yield return new WaitForSeconds( time );
		changeState( (int)POKER_ANI_STATE.STATE_DISPLAY_JACKPOT );
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.closeBGMusicVol( false );
            playSound_winJackpot();
        }
	}
    public void playSound_reelStop() {
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.playEffectSound( "slot_stop", false );
        }
    }

    public void playSound_winJackpot() {
        if ( isPlayer() ) {
            // Builds the clip name "bonus_11".
            string unitySymbolName = string.Format("bonus_{0}",11);
            cs_main.getInstance.getCsAudioM.playEffectSound( unitySymbolName, false );
        }
    }

    public void playSound_winBonus() {
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.playEffectSound( "slot_bonus", false );
        }
    }

    public void playSound_winScatter() {
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.playEffectSound( "slot_free", false );
        }
    }

    /// <summary>
    /// The default of 0 falls into the copper branch.
    /// </summary>
    public void playSound_winBigWin( float wait_time = 0 ) {
        if( isPlayer() != true ) {
            return;
        }
        if( wait_time > 8 ) {
            cs_main.getInstance.getCsAudioM.playEffectSound( "slot_big_win_silver", false );
        } else {
            cs_main.getInstance.getCsAudioM.playEffectSound( "slot_big_win_copper", false );
        }
    }

    public void stopSound_winBigWin( float wait_time = 0 ) {
        if( isPlayer() != true ) {
            return;
        }
        // Copper is stopped in every case; with wait_time above 8, silver is stopped as well.
        cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_big_win_copper" );
        if( wait_time > 8 ) {
            cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_big_win_silver" );
        } else {
            cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_big_win_copper" );
        }
    }

    public void playSound_winMegaWin() {
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.playEffectSound( "slot_mega_win", false );
        }
    }

    public void stopSound_winMegaWin() {
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_mega_win" );
        }
    }

    public void playSound_winJackpot_sound() {
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.playEffectSound( "slot_jp_win", false );
        }
    }

    public void stopSound_winJackpot_sound() {
        if ( isPlayer() ) {
            cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_jp_win" );
        }
    }
}

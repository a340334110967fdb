/*
 * Drives the big-win, mega-win and jackpot celebrations for one seat of the five-card poker table.
 * OnGetBigWin stores the win amount, type and prefab and moves a small frame-counted state machine
 * in Update into state 2, 5 or 3, and once 50 frames have passed that state starts the matching
 * coroutine. Each coroutine takes one of two paths: for the local player (uiID 0) it queues a
 * message on the shared message manager, waits until that message is showing, plays and later
 * stops a sound, hides the coins and reports the display end to the server; for other seats it
 * asks the child prize manager to show coins. Both paths raise a GameStateSubject event carrying
 * uiID and then wait 1.1 times the display length.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;


public class cs_5Poker_manager : MonoBehaviour {
    #region params
    /// <summary>
    /// Win amount, type and prefab are set together by OnGetBigWin and read later by the
    /// coroutines; the local-player path clears the ones it sends right after queuing the message,
    /// while other seats leave them as they are.
    /// </summary>
    private double bigWinCoin;
    private int bigWinType;
    private int bigWinPrefab;

    /// <summary>
    /// Both ids start at -1 until assigned from outside; seatID indexes getNetIdFromSeatId in state
    /// 5, and uiID decides isPlayer and is sent with every win event.
    /// </summary>
    private int _seat_id = -1;
    private int _ui_id = -1;

    public int seatID
    {
        get
        {
            return _seat_id;
        }
        set 
        {
            _seat_id = value;
        }
    }

    public int uiID
    {
        get
        {
            return _ui_id;
        }
        set
        {
            _ui_id = value;
        }
    }

    /// <summary>
    /// Set by bind5PokerPrizeManager, which must run before getCs5PokerPrizeManager is first
    /// called, because the lazy lookup below reads this object.
    /// </summary>
    GameObject _5Poker_prize_manager;
    private cs_5Poker_prize_manager _cs_5Poker_prize_manager;
    /// <summary>
    /// Looks up the component once and caches it, so later calls skip GetComponent.
    /// </summary>
    private cs_5Poker_prize_manager getCs5PokerPrizeManager()
    {
        if(_cs_5Poker_prize_manager == null)
        {
            _cs_5Poker_prize_manager = _5Poker_prize_manager.GetComponent<cs_5Poker_prize_manager>();
        }

        return _cs_5Poker_prize_manager;
    }
    #endregion
    // Use this for initialization
	void Start () {
	    
	}
	/// <summary>
	/// _state picks the celebration (2 big win, 5 mega win, 3 jackpot, anything else idle);
	/// _state_frame counts Update calls since the last changeState.
	/// </summary>
	int _state ;
    int _state_frame;
	// Update is called once per frame
	void Update () {
        // Each active state counts up to 50 frames and starts its coroutine only on the frame the
        // counter reaches 50; the counter then stays at 50, so the coroutine is not started again
        // until changeState resets it. At 60 fps, for example, this is a delay of about 0.8 s.
        switch (_state)
        {
            case 2:
                if (_state_frame < 50f)
                {
                    _state_frame++;
                    if (_state_frame >= 50)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 big win");
                        }

                        StartCoroutine(playBigWinCoin(this.isPlayer()));
                    }
                }
                break;
            case 5:
                // The mega win is dropped and the machine goes idle when this seat currently maps
                // to net id 0; the check runs on every frame, before and after the counter reaches
                // 50.
                if (cs_main.getInstance.getCs5Poker.getNetIdFromSeatId[_seat_id] == 0)
                {
                    _state = 0;
                    return;
                }

                if (_state_frame < 50f)
                {
                    _state_frame++;
                    if (_state_frame >= 50)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 mega win");
                        }

                        StartCoroutine(playMegaWinCoin(this.isPlayer()));
                    }
                }
                break;
            case 3: // JP Win
                if (_state_frame < 50f)
                {
                    _state_frame++;
                    if (_state_frame >= 50)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("顯示 Jackpot");
                        }

                        StartCoroutine(playJackpotCoin(this.isPlayer()));
                    }
                }
                break;
        }
	}

    /// <summary>
    /// Only bigWinType 3 (coin_type 1, 15 s) and 2 (coin_type 0, 7.5 s) play; any other type ends
    /// the coroutine before anything is shown or notified. The type is read here, 50 frames after
    /// OnGetBigWin stored it.
    /// </summary>
    IEnumerator playBigWinCoin(bool isPlayer)
    {
        int coin_type = 0;
        float wait_time = 7.5f;
        if (bigWinType == 3)
        {
            coin_type = 1;
            wait_time = 15f;
        }
        else if (bigWinType == 2)
        {
            coin_type = 0;
            wait_time = 7.5f;
        }
        else
        {
            yield break;
        }

        ArrayList args = new ArrayList();
        cs_ngui_message_big_win _cs_ngui_message_big_win = null;
        if (isPlayer == true)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning(this.bigWinType);
            }

            // Amount, type and prefab are passed in this order, and the fields are cleared right
            // after queuing so a later win starts from zero.
            args.Add(bigWinCoin);
            args.Add(bigWinType);
            args.Add(bigWinPrefab);

            cs_main.getInstance.getCsMM.addMessage(0x3d, args, MsgUniqueType.NORMAL);
            bigWinCoin = 0;
            bigWinType = 0;
            bigWinPrefab = 0;

            GMethod.askRateUs();

            // Polls every 0.3 s until the manager's current message is the one just queued, so
            // GetNguiMessageObj below returns the big-win panel rather than an earlier message.
            while (cs_main.getInstance.getCsMM.GetMsgType() != 0x3d)
            {
                yield return new WaitForSeconds(0.3f);
            }

            _cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;

            // wait_time also picks the track: above 8 s (the 15 s of type 3) the silver one,
            // otherwise copper.
            this.playSound_winBigWin(wait_time);
        }
        else
        {
            // Other seats get coins from the prize manager for the same 1.1 × wait_time as the
            // hold below, e.g. 7.5 × 1.1 = 8.25 s.
            getCs5PokerPrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        // trigger event start --> bigWin = 1007
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_ui_id);
        GameStateSubject.Instance.SubjectNotify(1007, tempArgs);

        // Holds the display 10% longer than wait_time: 8.25 s for type 2, 16.5 s for type 3.
        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer == true)
        {
            // The reference is null when the current message object was not a
            // cs_ngui_message_big_win; then the coins stay up and no display end is sent, only an
            // error is logged.
            if (_cs_ngui_message_big_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 big win : (hideCoin now !!)");
                }
                _cs_ngui_message_big_win.hideCoin();
                onBigWinSpinComplete();
            }
            else
            {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            this.stopSound_winBigWin(wait_time);
        }

        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Same flow as playBigWinCoin with fixed values: coin_type 3 and 15 s (16.5 s with the 1.1
    /// factor), a message carrying only the amount, and event 1009. There is no type check, so it
    /// runs whenever state 5 reaches 50 frames.
    /// </summary>
    IEnumerator playMegaWinCoin(bool isPlayer)
    {
        int coin_type = 3;
        float wait_time = 15f;

        ArrayList args = new ArrayList();
        cs_ngui_message_mega_win mega_win = null;
        if (isPlayer == true)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log(this.bigWinCoin);
            }
            args.Add(bigWinCoin);
            cs_main.getInstance.getCsMM.addMessage(0x41, args, MsgUniqueType.NORMAL);
            bigWinCoin = 0;
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 0x41)
            {
                yield return new WaitForSeconds(0.3f);
            }

            mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win;
            this.playSound_winMegaWin();
        }
        else
        {
            getCs5PokerPrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        // trigger event start --> megaWin = 1009
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_ui_id);
        GameStateSubject.Instance.SubjectNotify(1009, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer == true)
        {
            if (mega_win != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                mega_win.hideCoin();
                onMegaSpinComplete();
            }
            else
            {
                Debug.LogError("MegaWin can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            this.stopSound_winMegaWin();
        }

        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// Jackpot variant: coin_type 2 and 30 s, so the hold below lasts 33 s; the message carries
    /// amount then prefab, and completion also clears the table's isJp flag through
    /// onJackpotSpinComplete.
    /// </summary>
    IEnumerator playJackpotCoin(bool isPlayer)
    {
        int coin_type = 2;
        float wait_time = 30f;

        ArrayList args = new ArrayList();
        cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;
        if (isPlayer == true)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("playJackpotCoin");
            }
            args.Add(bigWinCoin);
            args.Add(bigWinPrefab);
            cs_main.getInstance.getCsMM.addMessage(0x3e, args, MsgUniqueType.NORMAL);
            bigWinCoin = 0;
            bigWinPrefab = 0;
            GMethod.askRateUs();
            while (cs_main.getInstance.getCsMM.GetMsgType() != 0x3e)
            {
                yield return new WaitForSeconds(0.3f);
            }

            _cs_ngui_message_jackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot;

            this.playSound_winJackpot_sound();
        }
        else
        {
            getCs5PokerPrizeManager().showCoin(coin_type, wait_time * 1.1f);
        }

        // trigger event start --> jackpot win  = 1008
        ArrayList tempArgs = new ArrayList();
        tempArgs.Add(_ui_id);
        GameStateSubject.Instance.SubjectNotify(1008, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f);

        if (isPlayer == true)
        {
            if (_cs_ngui_message_jackpot != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("停止 Jackpot : (hideCoin now !!)");
                }
                _cs_ngui_message_jackpot.hideCoin();
                onJackpotSpinComplete();
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }
            this.stopSound_winJackpot_sound();
        }
        
        yield return new WaitForSeconds(3f);
    }

    /// <summary>
    /// A uiID of 0 marks the local player's own seat; every sound helper and every message-panel
    /// path is gated on this.
    /// </summary>
    public bool isPlayer()
    {
        if (_ui_id == 0)
            return true;

        return false;
    }

    /// <summary>
    /// Throws if no child named 5Poker_prize_manager exists, because gameObject is read from the
    /// Find result.
    /// </summary>
    public void bind5PokerPrizeManager()
    {
        _5Poker_prize_manager = transform.Find("5Poker_prize_manager").gameObject;
    }

    /// <summary>
    /// Stops every coroutine on this component, including a pending IEShowJPAni and any running win
    /// display; a stopped display never hides its coins or sends its display end. _state is not
    /// reset, so a state still below 50 frames keeps counting.
    /// </summary>
    public void init5pokerAniState()
    {
        this.StopAllCoroutines();
    }
    /// <summary>
    /// Only 1 to 5 are accepted; other values are ignored without touching the current state. The
    /// frame counter restarts at 0 so the next celebration waits its full 50 frames.
    /// </summary>
    public void changeState(int state)
    {
        if(state <= 0 || state >= 6)
        {
            return;
        }
        _state = state;
        _state_frame = 0;
    }
    /// <summary>
    /// Fields are stored before the type is checked, so types 0 and 1 still overwrite a pending
    /// amount without starting a display. Types 2 and 3 share state 2 and are told apart inside
    /// playBigWinCoin; 5 goes to mega win and 4 to jackpot.
    /// </summary>
    public void OnGetBigWin(double fGetMoney, int cBigWinType, int _bigWinPrefab)
    {
        if (GameConfig.DEBUG) { Debug.Log("OnGetBigWin"); }
        
        bigWinType = cBigWinType;
        bigWinCoin = fGetMoney;
        bigWinPrefab = _bigWinPrefab;
        switch (cBigWinType)
        {
            case 0:
            case 1:
                return;
            case 2:
            case 3:
                this.changeState(2);
                break;
            case 5:
                this.changeState(5);
                break;
            case 4:
                // With the table's isJp flag set, the jackpot state is entered one second later
                // through IEShowJPAni; both paths then do the same state change, music call and
                // sound.
                if (cs_main.getInstance.getCs5Poker.isJp)
                {
                    StartCoroutine(IEShowJPAni(1f));
                }
                else
                {
                    changeState(3);

                    if (this.isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                        this.playSound_winJackpot();
                    }
                }

                break;
            default:
                return;
        }

    }
    /// <summary>
    /// Called from playBigWinCoin once the panel has been hidden, to report the end of the display
    /// to the server.
    /// </summary>
    public void onBigWinSpinComplete()
    {
        if (GameConfig.DEBUG) { Debug.Log("bigwin callback"); }
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }
    public void onMegaSpinComplete()
    {
        if (GameConfig.DEBUG) { Debug.Log("megawin callback"); }
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }
    public void onJackpotSpinComplete()
    {
        if (GameConfig.DEBUG) { Debug.Log("jp callback"); }
        cs_main.getInstance.getCs5Poker.isJp = false;
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }

    #region sound setting
    /// <summary>
    /// Delayed form of the jackpot entry used by OnGetBigWin; init5pokerAniState cancels it if it
    /// is still waiting.
    /// </summary>
    IEnumerator IEShowJPAni(float time)
    {
        yield return new WaitForSeconds(time);
        changeState(3);

        if (this.isPlayer())
        {
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
            this.playSound_winJackpot();
        }
    }

    /// <summary>
    /// Every sound helper returns without playing when this seat is not the local player, so other
    /// seats stay silent.
    /// </summary>
    public void playSound_reelStop()
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop");
    }

    public void playSound_winJackpot()
    {
        if (this.isPlayer() == false)
            return;
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_11");
    }

    public void playSound_winBonus()
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_bonus");
    }

    public void playSound_winScatter()
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_free");
    }

    public void playSound_winBigWin(float wait_time = 0)
    {
        if (this.isPlayer() == false)
            return;

        if (wait_time > 8)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver"); // BigWin 銀色音樂
        }
        else
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper"); // BigWin 銅色音樂
        }
    }

    /// <summary>
    /// The copper track is stopped in every case, then the track chosen by the same 8 s threshold
    /// as playSound_winBigWin.
    /// </summary>
    public void stopSound_winBigWin(float wait_time = 0)
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper"); // 停止 BigWin 銅色音樂
        if (wait_time > 8)
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver"); // 停止 BigWin 銀色音樂
        }
        else
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper"); // 停止 BigWin 銅色音樂
        }
        
    }

    public void playSound_winMegaWin()
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win");
    }

    public void stopSound_winMegaWin()
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
    }

    public void playSound_winJackpot_sound()
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win");
    }

    public void stopSound_winJackpot_sound()
    {
        if (this.isPlayer() == false)
            return;

        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
    }
    #endregion
}

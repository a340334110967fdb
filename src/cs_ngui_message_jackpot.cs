/*
 * Plays a jackpot win: it counts the coin amount up on a scrolling label with sound, shows coin
 * and firework particles, and on the normal jackpot panel blinks two lights in a loop. The second
 * constructor makes the same class drive the poker royal flush panel. The share and close buttons
 * stay hidden until hideCoin runs. Clicking either button, or an auto-spin skip through
 * checkAutoSpinSkip, runs clearJackpot, which tells the current game that the win is finished and
 * closes the panel. rejectAutoSpinSkip turns the skip off as soon as the player acts.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;

public sealed class cs_ngui_message_jackpot : cs_ngui_base,cs_ngui_message_autospinskip_interface
{
	/// <summary>
	/// Seconds of coin count-up and of the scroll sound; 30 by default, cut to 6 for game 12.
	/// </summary>
	private int COIN_SCROLL_TIME = 30;
    /// <summary>
    /// Normal jackpot panel. _fivePokerJp stays 0, which enables the light blink when no jackpot
    /// panel is registered on cs_main.
    /// </summary>
    public cs_ngui_message_jackpot(double coin, bool isBundlePrefab = false, GameObject panelPrefab = null) : base(true, isBundlePrefab, panelPrefab)
	{
		_prefabName = "message/panel_message_jackpot";
		_pixelPerfect = false;
		_coin = coin;
	}

    /// <summary>
    /// Royal flush panel for the poker game. gameReward is kept in _fivePokerJp, and a value of 3
    /// reads the coin label from rewardTarget.
    /// </summary>
    public cs_ngui_message_jackpot(double coin,int gameReward) : base(true, false)
    {
        _prefabName = "inGame5Poker/panel_message_royal_flush";
        _pixelPerfect = false;
        _coin = coin;
        _fivePokerJp = gameReward;
    }

    //------------

    protected override void V_Create()
    {
        if (GameConfig.DEBUG)
            Debug.Log("V_Create : " + _coin + " [_coin]");

        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");
        _title = bindSprite("Sprite(title)");

        // Both buttons wait for hideCoin, so they cannot be clicked during the count-up.
        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        if (_fivePokerJp == 0 && cs_main.getInstance.PanelMessageJackpot == null)
        {
            //------------

            //光閃爍
            _light_1 = bindSprite("Sprite(light)_1");
            _light_2 = bindSprite("Sprite(light)_2");
            _light_1.alpha = 0f;
            _light_2.alpha = 1f;
            // Each blink tick lasts 0.09 s, so the 8-tick cycle in hotween_onDecSec makes one full
            // blink take 0.72 s.
            float process_sec = 0.09f;

            _openSeq = new Sequence(new SequenceParms().AutoKill(true));

            _openSeq.AppendCallback(hotween_onDecSec);
            _openSeq.AppendInterval(process_sec);

            // loops = -1 repeats forever, which is why V_Destroy has to kill this sequence.
            _openSeq.loops = -1;
            _openSeq.Play();
        }//end if(_fivePokerJp == 0)

        //-----------
        //金額處理

        //分數跑數
        if (_fivePokerJp == 3)  _label_coin = (cs_scroll_value)_panelGameObj.transform.Find("rewardTarget/label_coin").GetComponent<cs_scroll_value>();
        else
        {
            _label_coin = (cs_scroll_value)_panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
            _label_ui_coin = (UILabel)_panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();
        }
        
        // Games 12 and 7 move the panel to y = -79 and 165 units left of its current x, unless the
        // game reports FULL, which keeps x.
        if(cs_player_self_data.getInstance.game_id == 12 || cs_player_self_data.getInstance.game_id == 7)
        {
            bool full = false;
            Vector3 pos = new Vector3(_panelGameObj.transform.localPosition.x - 165, -79, _panelGameObj.transform.localPosition.z);
            if(cs_player_self_data.getInstance.game_id == 12)
            {
                COIN_SCROLL_TIME = 6;
                _title.enabled = false;
                full = cs_pachiSlot_main.getInstance.FULL;
            } else if(cs_player_self_data.getInstance.game_id == 7)
            {
                full = cs_mario_main.getInstance.FULL;
            }

            if(full == true)
            {
                pos = new Vector3(_panelGameObj.transform.localPosition.x, -79, _panelGameObj.transform.localPosition.z);   
            }

            _panelGameObj.transform.localPosition = pos;
        }

        _label_coin.PlayScrollValue(_coin, COIN_SCROLL_TIME);
        cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value");

		// Stops the scroll sound after the same COIN_SCROLL_TIME the count-up uses: 30 s, or 6 s
		// in game 12.
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		seq.AppendInterval(COIN_SCROLL_TIME);
		seq.AppendCallback(this.StopScrollValue);
		seq.Play();

        //特效Prefab動態給值處理
        if (cs_main.getInstance.ParticleCoin != null)
        {
            // A shared particle prefab from cs_main is preferred and copied under this panel; the
            // bundled inner_big_win prefab is loaded only when none was set.
            _effect_coin = cs_main.getInstance.ParticleCoin;
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
            }
            else
            {
                _effect_coin = (GameObject)GameObject.Instantiate(_effect_coin);
                _effect_coin.transform.parent = _panelGameObj.transform;

                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;

                // The five child systems are found by name, so the prefab must contain each of
                // them.
                _effect_firework    = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_diamond     = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold   = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }
        }

        //特效Prefab動態給值處理
        if(_effect_coin == null)
        {
            string path = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", path));
            }
            else
            {
                _effect_coin = (GameObject)GameObject.Instantiate(_effect_coin);
                _effect_coin.transform.parent = _panelGameObj.transform;

                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;

                _effect_firework    = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_diamond     = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold   = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }
        }
        // Game 12 keeps the gold coins playing for 7 seconds.
        if (cs_player_self_data.getInstance.game_id == 12)
        {
            //老虎機要放久一點
            ParticleSystem ps = _effect_coin_gold.GetComponent<ParticleSystem>();
            ParticleSystem.MainModule main = ps.main;
            main.duration = 7f;
        }

        //效果處理
        _effect_diamond.SetActive(false);
        // Only fireworks and gold coins play at first; diamond, silver and copper stay off.
        _effect_firework.SetActive(true);
        _effect_coin_gold.SetActive(true);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);

        //------------

        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                // Acting on the panel cancels auto-spin skipping first, so checkAutoSpinSkip
                // cannot close it again afterwards.
                rejectAutoSpinSkip();

                cs_game_social gs = cs_main.getInstance.getCsGs;
                // Without a social login the panel just closes. With publish permission the image
                // is posted and the panel closes. Otherwise a login asking for publish permission
                // starts and the panel stays open for another click.
                if(gs.isFacebookLogin() == false)
                {
                    clearJackpot();
                }
                else
                {
                    if(gs.checkPublishPermissions())
                    {
                        gs.postImageToSN();
                        clearJackpot();
                    }
                    else
                    {
                        gs.LogInWithPublishPermissions();
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearJackpot();
            }

            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (true == isVisible) { }
    }

    protected override void V_Destroy()
    {
        // Stops the endless light sequence; _openSeq is null when the lights were never started.
        if (_openSeq != null)
            _openSeq.Kill();
    }

    
    //------------

    GameObject _btn_enter;  //丟至社群網路按鈕
    GameObject _btn_x;      //關閉按鈕
    UISprite _title;        //標題(ex : 恭禧獲得JACKPOT)
    UISprite _light_1; //光01
    UISprite _light_2; //光02
    Sequence _openSeq;      //光閃爍用
    /// <summary>
    /// Tick counter for the light blink.
    /// </summary>
    int _count;

    GameObject                              _effect_coin;
    GameObject                              _effect_firework;
    GameObject                              _effect_diamond;
    GameObject                              _effect_coin_gold;
    GameObject                              _effect_coin_silver;
    GameObject                              _effect_coin_copper;

    //--------
    
    private void clearJackpot()
    {
        // Reads table_Info.game_id. Games 8, 10, 13, 14, 17, 19 and 3 send COMPLETE to the slot
        // server, game 7 tells cs_mario_main that the big win ended, and other games only close
        // the panel.
        switch (cs_player_self_data.getInstance.table_Info.game_id)
        {
            case 8:         //牧場物語
            case 10:        //鬼太郎
            case 13:        //Demon King
            case 14:        //魔幻王國
            case 17:        //雪乃姬
            case 19:        //六堵樓
            case 3:         //慢活隨便玩
                //全破
                cs_net_sender_slots.getInstance.sendAction(cs_net_sender_slots.eNetCmdType.COMMAND_TYPE_COMPLETE, 0, 0); break;

            case 7: //瑪莉歐 - 通知結束大贏提示
                cs_mario_main.getInstance.OnFinishBigWin(MAIN_FIN_STATE.BIG_WIN); break;
        }

        cs_main.getInstance.getCsMM.clearMessage();
    }

    /// <summary>
    /// 0 for the normal jackpot panel; otherwise the gameReward value from the royal flush
    /// constructor.
    /// </summary>
    private int _fivePokerJp;
    #region fun

    public void hideCoin()
    {
        // Sends skip message code 3 with true to each game main that exists; rejectAutoSpinSkip
        // later sends the same code with false.
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(3, true);
        }

        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(3, true);
        }

        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(3, true);
        }

        // The screen image call runs while the share and close buttons are still hidden.
        cs_main.getInstance.getCsGs.screenPostImage();

        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);

        // Without effects, the buttons are shown and nothing else changes. Otherwise the gold
        // coins and every firework system stop looping and finish their current cycle.
        if (_effect_coin == null)
            return;

        if (_effect_coin_gold == null || _effect_firework == null)
            return;

        ParticleSystem.MainModule main = _effect_coin_gold.GetComponent<ParticleSystem>().main;
        main.loop = false;

        ParticleSystem[] list = _effect_firework.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < list.Length; i++)
        {
            main = list[i].main;
            main.loop = false;
        }            
    }
    #endregion
    private void hotween_onDecSec() //光閃爍
    {
        // Cycle of 8 ticks: at count 3 light 1 turns on and light 2 off, and at each multiple of 8
        // they swap back. Light 1 therefore shows for 5 ticks and light 2 for 3.
        ++_count;
        if (_count % 8 == 0)
        {
            _light_1.alpha = 0f;
            _light_2.alpha = 1f;
        }
        else if (_count % 8 == 3)
        {
            _light_1.alpha = 1f;
            _light_2.alpha = 0f;
        }
    }

    private double _coin;
    private UILabel _label_ui_coin;
    private cs_scroll_value _label_coin;

    //------------

    public void rejectAutoSpinSkip()
    {
        // Once false, checkAutoSpinSkip does nothing, so a skip can close the panel at most once
        // and never after a click.
        _can_autospin_skip = false;
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(3, false);
        }

        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(3, false);
        }

        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(3, false);
        }
    }

    bool _can_autospin_skip = true;
    public void checkAutoSpinSkip()
    {
        if (!_can_autospin_skip)
            return;
        // Closes the panel the same way the close button does, but without cancelling skipping.
        clearJackpot();
    }

    public void AutoFireWorkStop()
    {
        // Stops the particle system on the firework object at once, rather than letting it wind
        // down as hideCoin does.
        _effect_firework.GetComponent<ParticleSystem>().Stop();
    }

    private void StopScrollValue()
    {
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
	}
}

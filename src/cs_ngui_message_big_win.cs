/*
 * Big-win popup with a scrolling coin count and tiered particle effects. Three constructors set
 * the mode through _slot_id: -1 for the type-driven path, -2 for five-card poker prefabs without a
 * coin scroll, and a real slot id for tiers based on the win-to-bet multiplier from slot XML data.
 * The buttons start hidden; the public hideCoin reveals them, stops the tier particles from
 * looping and requests a screen capture. Closing runs game-specific finish steps, a common
 * notification and an activity check, then clears the message. checkAutoSpinSkip closes the same
 * way unless a button has already rejected skipping.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 大獎判定，目前以倍率來判定大獎
/// </summary>
public sealed class cs_ngui_message_big_win : cs_ngui_base,cs_ngui_message_autospinskip_interface
{

    GameObject _btn_enter;
    GameObject _btn_x;

    GameObject _effect_coin;
    GameObject _effect_coin_firework;
    GameObject _effect_coin_diamond;
    GameObject _effect_coin_gold;
    GameObject _effect_coin_silver;
    GameObject _effect_coin_copper;

    GameObject _effect_coin_now;

    cs_scroll_value _label_coin;

    double _coin;
    double _total_bet;
    int _slot_id;
    /// <summary>
    /// This tier code is read only when _slot_id is -1 or -2: 3 selects gold and 2 selects silver.
    /// The slot constructor sets it to -1.
    /// </summary>
    int _type_for_mario; //馬利用的值 給的銅銀銅值
    //建構子

    bool _can_autospin_skip = true;

    public cs_ngui_message_big_win(double coin, int type)
        :
        base(true, false, null)
    {
        _prefabName = "message/panel_message_big_win";
        _pixelPerfect = false; //這裡隨便改的，以前沒這東西
        _coin = coin;
        _total_bet = -1f;
        _slot_id = -1; //給-1表示是馬力歐的
        _type_for_mario = type;
    }

    public cs_ngui_message_big_win(double coin, int type, int newGameType, int prefabType)
        :
        base(true, false, null)
    {

        // If newGameType is not ICON_5POKER, this constructor leaves _prefabName and _pixelPerfect
        // unset.
        if (newGameType == (int)gamePlayMethod.ICON_5POKER)
        {
            if (prefabType == (int)TypeOf5pokerGame.poker_five_of_a_kind)
            {
                _prefabName = "inGame5Poker/panel_message_five_of_a_kind"; //五條
            }
            else if (prefabType == (int)TypeOf5pokerGame.poker_straight_flush)
            {
                _prefabName = "inGame5Poker/panel_message_straight_flush"; //同花順
            }
            else
            {
                _prefabName = "inGame5Poker/panel_message_four_of_a_kind"; //鐵支
            }
            _pixelPerfect = false; //從10寫 //這裡隨便改的，以前沒這東西
        }
        _coin = coin;
        _total_bet = -1f;
        _slot_id = -2; //5Poker
        _type_for_mario = type;
    }

    public cs_ngui_message_big_win(double coin, double total_bet, int slot_id, bool isBundlePrefab = false, GameObject panelPrefab = null)
        :
        base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_big_win";
        _pixelPerfect = false; //這裡隨便改的，以前沒這東西
        _coin = coin;
        _total_bet = total_bet;
        _slot_id = slot_id;
        _type_for_mario = -1; //給-1表示不是馬力歐的
    }
    protected override void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");

        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        // The cs_scroll_value component on label_coin drives the counting animation.
        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();


        // For game_id 7 the panel moves to the origin. When not FULL it is shifted 165 left of its
        // current x, so x 0 becomes -165.
        if (cs_player_self_data.getInstance.game_id == 7) //如果是mario 則會校正位置
        {
            bool isFull = cs_mario_main.getInstance.FULL;

            Vector3 pos = Vector3.zero;
            if (!isFull)
            {
                pos = new Vector3(_panelGameObj.transform.localPosition.x - 165f, DefPosition.POSITION_0, _panelGameObj.transform.localPosition.z);
            }

            _panelGameObj.transform.localPosition = pos;
        }

        // The shared ParticleCoin template is cloned first. The inner_big_win prefab is loaded
        // only when no clone was made. Either clone is parented to the panel with its transform
        // reset, and it must contain the five named particle children.
        if (cs_main.getInstance.ParticleCoin != null) //Original Particle
        {
            _effect_coin = cs_main.getInstance.ParticleCoin;

            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));

            }
            else
            {
                _effect_coin = Object.Instantiate(_effect_coin) as GameObject;

                _effect_coin.transform.parent = _panelGameObj.transform;
                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;

                _effect_coin_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_coin_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }

        }

        if (_effect_coin == null)
        {
            string prefabPath = "_prefab/ngui/message/inner_big_win";
			_effect_coin = ResourcesBundleLoader.Load (prefabPath, typeof(GameObject)) as GameObject;
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", prefabPath));


            }
            else
            {
                _effect_coin = Object.Instantiate(_effect_coin) as GameObject;

                _effect_coin.transform.parent = _panelGameObj.transform;
                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;

                _effect_coin_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_coin_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }
        }

        // Scroll length in seconds. It is also the delay before StopScrollValue is called.
        int _timeForScroll = 7; //記數跑得時間
        _effect_coin_now = null;

        if (_slot_id != -1 && _slot_id != -2) //不是馬利歐
        {
            cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(_slot_id);
            if (GameConfig.DEBUG)
            {
                Debug.Log("SilverBigWinMul : " + slot_data.getSilverBigWinMul + " CopperBigWinMul : " + slot_data.getCopperBigWinMul);
            }
            // The tier is coin divided by total bet, with silver checked first. For example, 300
            // won on a 10 bet is 30x: silver with a 15 s scroll if SilverBigWinMul is at most 30,
            // else copper with 7 s if CopperBigWinMul is at most 30. Otherwise only an error is
            // logged, no effect is chosen and the scroll stays at 7 s.
            if (_coin / _total_bet >= slot_data.getSilverBigWinMul)
            { //銀獎
                _timeForScroll = 15;
                _effect_coin_diamond.SetActive(false);
                _effect_coin_firework.SetActive(false);
                _effect_coin_gold.SetActive(false);
                _effect_coin_silver.SetActive(true);
                _effect_coin_copper.SetActive(false);
                _effect_coin_now = _effect_coin_silver;
            }
            else if (_coin / _total_bet >= slot_data.getCopperBigWinMul)
            {
                _timeForScroll = 7;
                _effect_coin_diamond.SetActive(false);
                _effect_coin_firework.SetActive(false);
                _effect_coin_gold.SetActive(false);
                _effect_coin_silver.SetActive(false);
                _effect_coin_copper.SetActive(true);
                _effect_coin_now = _effect_coin_copper;
            }
            else
            {
                Debug.LogError("big win effect error");
            }
        }
        else if (_type_for_mario == 3) //是馬利歐
        {
            _timeForScroll = 15;
            _effect_coin_firework.SetActive(false);
            _effect_coin_diamond.SetActive(false);
            _effect_coin_gold.SetActive(true);
            _effect_coin_silver.SetActive(false);
            _effect_coin_copper.SetActive(false);
            _effect_coin_now = _effect_coin_gold;
        }
        else if (_type_for_mario == 2)
        {
            _timeForScroll = 7;
            _effect_coin_firework.SetActive(false);
            _effect_coin_diamond.SetActive(false);
            _effect_coin_gold.SetActive(false);
            _effect_coin_silver.SetActive(true);
            _effect_coin_copper.SetActive(false);
            _effect_coin_now = _effect_coin_silver;
        }
        else
        {
            Debug.LogError("big win effect error") ;
        }
        //數字滾動
        if (_slot_id == -2)
        {
            _label_coin.enabled = false;
            _label_coin.gameObject.SetActive(false);



            bindSprite("rewardTarget/RewardTitle");
        }
        else
        {
            _label_coin.PlayScrollValue(_coin, _timeForScroll);
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value", false);

            Sequence punch = new Sequence(new SequenceParms().AutoKill(true));
            punch.AppendInterval(_timeForScroll);
            punch.AppendCallback(StopScrollValue);
            punch.Play();
        }


        setOrder(DefNguiOrder.MESSAGE);
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                // rejectAutoSpinSkip runs first, so a later checkAutoSpinSkip call does nothing
                // once a button has been used.
                rejectAutoSpinSkip();
                cs_game_social cgs = cs_main.getInstance.getCsGs;
                if (!cgs.isFacebookLogin())
                {
                    clearBigWin();

                    return true;
                }

                if (cgs.checkPublishPermissions())
                {
                    cgs.postImageToSN();
                    clearBigWin();

                }
                else
                {
                    // Without publish permission, only the permission request runs. The popup
                    // stays open with skip already rejected.
                    cgs.LogInWithPublishPermissions();
                }

            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearBigWin();

            }

            return true; //表示這個的event, 有被處理過了 檔掉一切有碰撞到的view的nguiEvent
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        { //開啟時

        }
    }

    protected override void V_Destroy()
    {

    }

    /// <summary>
    /// 點了之後要做的事情
    /// </summary>
    void clearBigWin()
    {
        // Game ids 3, 8, 10, 13, 14, 17 and 19 send slot action 9 with zeros. Game 7 calls
        // OnFinishBigWin(61). Any other id goes straight to the common steps below.
        switch (cs_player_self_data.getInstance.table_Info.game_id)
        {
            case 8:
            case 10:
            case 13:
            case 14:
            case 17:
            case 19:
            case 3:
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                break;
            case 7:
                cs_mario_main.getInstance.OnFinishBigWin(61);
                break;
        }
        
            // These steps run for every game id, with clearMessage last.
            CommonSubject.Instance.SubjectNotify(1062, null);
            cs_main.getInstance.getCsActivityManager.check();
            cs_main.getInstance.getCsMM.clearMessage();
    }

    /// <summary>
    /// 隱藏Coin
    /// </summary>
    public void hideCoin()
    {
        // Each game-main singleton that is non-null is sent checkAutoSpinSkipMsg(1, true). The
        // null checks let this run whichever of them exist.
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }
        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }
        if (cs_5Poker_main.getInstance != null)
        {
            cs_5Poker_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }


        cs_main.getInstance.getCsGs.screenPostImage();

        // The buttons are shown before the early returns below, so the popup can still be closed
        // when no effect is set.
        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);

        if (_effect_coin == null)
        {
            return; //有時候會出現null狀況
        }
        if (_effect_coin_now == null)
        {
            return; //有時候會出現null狀況
        }
        // Turning loop off on every particle system under the chosen tier lets the particles run
        // out instead of repeating.
        ParticleSystem[] pss = _effect_coin_now.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            ParticleSystem.MainModule pmain = pss[i].main;
            pmain.loop = false;
        }
    }
    public void rejectAutoSpinSkip()
    {
        // After this flag is set, checkAutoSpinSkip returns early. Each existing game main then
        // receives checkAutoSpinSkipMsg(1, false).
        _can_autospin_skip = false;
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }
        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }
        if (cs_5Poker_main.getInstance != null)
        {
            cs_5Poker_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }
    }

    public void checkAutoSpinSkip()
    {
        // A skip closes the popup only if neither button has rejected skipping.
        if (!_can_autospin_skip) return;

        //一定觸發事件
        clearBigWin();
    }

    void StopScrollValue()
    {
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }
}

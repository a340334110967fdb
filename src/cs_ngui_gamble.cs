/*
 * Runs a double-or-nothing side game on an NGUI panel: the player picks the angel or the devil to
 * double the bank or lose it, or collects the bank. Game-state notifications 1010, 1011 and 1012
 * start a round with a bank, deliver a result and confirm a collect, while button clicks send the
 * choice or the collect request to one of two network senders chosen by the table's game id. A
 * result is turned into a winning side and a losing side. A chain of public step methods then
 * swaps sprite instances and records its progress in anim_state, and setState publishes the round
 * outcome in state. The bank, the doubled win, the chosen button and the portrait list are shared
 * across these steps, and a result only animates once a button click has recorded a choice.
 */
using System.Collections.Generic;
using System;
using Holoville.HOTween;
using UnityEngine;

using obj_float_int = DefObj.float_int;

/// <summary>
/// 天堂和地獄
/// </summary>
public class cs_ngui_gamble : cs_ngui_base
{
    /// <summary>
    /// Round outcome read through the public state field: setState writes Win, LastWin or Lose, and
    /// doCollect writes Collect about one second after a collect is confirmed.
    /// </summary>
    public const int STATE_Nothing = 1;
    public const int STATE_Win = 2;
    public const int STATE_LastWin = 3;
    public const int STATE_Lose = 4;
    public const int STATE_Collect = 5;

    /// <summary>
    /// Animation steps recorded in anim_state. Each actionProcess method sets its own value, and
    /// setState returns it to ANIM_STATE_NOTHING.
    /// </summary>
    public const int ANIM_STATE_NOTHING = 0;
    public const int ANIM_STATE_PLAYING_ONE = 1;
    public const int ANIM_STATE_PLAYING_TWO = 2;
    public const int ANIM_STATE_PLAYING_THREE = 3;
    public const int ANIM_STATE_PLAYING_FOUR = 4;
    public const int ANIM_STATE_PLAYING_FIVE = 5;
    public const int ANIM_STATE_SUCCESS = 6;
    public const int ANIM_STATE_FAILURE = 7;
    public const int ANIM_STATE_ENTER_FAILURE = 8;
    /// <summary>
    /// No method in this class calls the next step, so callers outside the class read this field to
    /// decide when to call actionProcessTwo, Three, Four, Five, Success, Failuer and setState.
    /// </summary>
    public int anim_state = ANIM_STATE_NOTHING;
    public int frame = 0;

    public const int DELAY_TO_ACTINO_PRO_TWO = 25;
    public const int DELAY_TO_ACTINO_PRO_THREE = 25;
    public const int DELAY_TO_ACTINO_PRO_FOUR = 40;
    public const int DELAY_TO_ACTINO_PRO_FIVE = 40;
    public const int DELAY_TO_ACTINO_PRO_END = 40;
    public const int DELAY_TO_SET_STATE = 25;
    public const int DELAY_FAILUR_TO_SET_STATE = 80;
    
    GameObject _btn_1;
    GameObject _btn_2;
    GameObject _btn_collect;

    /// <summary>
    /// Holds one side's sprite prefabs. Because this is a struct, assigning it to the win or lose
    /// slot copies the four references rather than sharing one instance.
    /// </summary>
    private struct Prefab_state
    {
        public GameObject normal;
        public GameObject defeated;
        public GameObject rebirth;
        public GameObject fire_Ball;
    }
    Prefab_state _prefab_angel_state;
    Prefab_state _prefab_devil_state;
    /// <summary>
    /// Filled by playGambleAnim with copies of the angel or devil set, for the side that won the
    /// round and the side that lost it. The player's own side may be either one.
    /// </summary>
    Prefab_state _prefab_win_sprite_state;
    Prefab_state _prefab_lost_sprite_state;

    
    GameObject _sprite_angel_arrow;
    GameObject _sprite_devil_arrow;

    GameObject _sprite_angel_aperture;
    GameObject _sprite_devil_aperture;

    GameObject _prefab_ball_collision;
    GameObject _prefab_ball_init;

    GameObject _prefab_head_portrait_angel;
    GameObject _prefab_head_portrait_divel;
    
    
    GameObject _sprite_win_state;
    GameObject _sprite_Lose_state;
    GameObject _sprite_ball_state;
    /// <summary>
    /// One portrait is added for each step forward in actionProcessTwo. Reset destroys them all,
    /// and until then each new portrait is placed 110 units to the right of the previous one.
    /// </summary>
    List<GameObject> _list_head_portrait; //前進步數動畫

    GameObject _label_explanation;

    UILabel _label_bank;
    UILabel _label_win;

    /// <summary>
    /// Copied from the last playGame call and read by the step methods and setState, so they must
    /// not change while the animation runs.
    /// </summary>
    bool _isWin = false;
    bool _isFinal = false;

    public int state = STATE_Nothing;
    /// <summary> 1 天使,2 惡魔 </summary>
    int _playerSelectButNum = -1;

    /// <summary>
    /// Stays at -1 until the first initGame, and Bank returns that value before then.
    /// </summary>
    double _bank = -1;
    public double Bank
    {
        get { return _bank; }
    }
    /// <summary>
    /// Always recomputed as twice the bank while a round is open, and set to zero on a final win, a
    /// loss or a collect.
    /// </summary>
    double _win = -1;

    public cs_ngui_gamble() : base(false, false, null)
    {
        _prefabName = "inGame/gamble/panel_slot_gamble";
        _pixelPerfect = false;

        // Registers with GameStateObs.Instance. V_OnNguiBridge acts only on GAME_STATE subjects.
        attachObesrvCb(GameStateObs.Instance);
    }
    
    /// <summary>
    /// Binds the panel's buttons, labels and arrow and aperture sprites by child name, then loads
    /// the angel, devil, ball and portrait prefabs. The first angel, devil and ball instances are
    /// parented under _panelGameObj, so the panel must already exist here, and the panel starts
    /// hidden.
    /// </summary>
    protected override void V_Create()
    {
        _btn_1 = bindGameObject("button_angel");
        _btn_2 = bindGameObject("button_devil");
        _btn_collect = bindGameObject("button_collect");

        _label_bank = bindLabel("label_bank");
        _label_win = bindLabel("label_double");

        _label_explanation = bindGameObject("Label_explanation");
        // Shown in actionProcessThree to explain the round's result, and hidden again by
        // actionProcessFive and Reset.
        _label_explanation.SetActive(false);

        //==angel  step 1 箭頭
        //left up
        _sprite_angel_arrow = bindGameObject("Sprite_angel_arrow");
        //==angel  step 1 光圈
        _sprite_angel_aperture = bindGameObject("Sprite_angel_aperture");
        //==devil  step 1 箭頭
        //right down
        _sprite_devil_arrow = bindGameObject("Sprite_devil_arrow");
        //==devil  step 1 光圈
        _sprite_devil_aperture = bindGameObject("Sprite_devil_aperture");

        string url_prefab_angel_normal  = "_prefab/ngui/inGame/gamble/Sprite_angel_normal";
        string url_prefab_angel_defeated                    = "_prefab/ngui/inGame/gamble/Sprite_angel_defeated";
        string url_prefab_angel_rebirth = "_prefab/ngui/inGame/gamble/Sprite_angel_rebirth";

        string url_prefab_devil_normal  = "_prefab/ngui/inGame/gamble/Sprite_devil_normal";
        string url_prefab_devil_defeated                    = "_prefab/ngui/inGame/gamble/Sprite_devil_defeated";
        string url_prefab_devil_rebirth = "_prefab/ngui/inGame/gamble/Sprite_devil_rebirth";

        string url_prefab_ball_init         = "_prefab/ngui/inGame/gamble/Sprite_ball_init";
        string url_prefab_ball_collision    = "_prefab/ngui/inGame/gamble/Sprite_ball_collision";
        string url_prefab_angel_ball            = "_prefab/ngui/inGame/gamble/Sprite_ball_angel_fire";
        string url_prefab_devil_ball            = "_prefab/ngui/inGame/gamble/Sprite_ball_devil_fire";

        string url_prefab_head_portrait_angel   = "_prefab/ngui/inGame/gamble/Sprite_head_portrait_angel";
        string url_prefab_head_portrait_divel   = "_prefab/ngui/inGame/gamble/Sprite_head_portrait_divel";

        _prefab_angel_state                 = new Prefab_state();
        _prefab_devil_state                 = new Prefab_state();

        _prefab_angel_state.normal          = ResourcesBundleLoader.Load(url_prefab_angel_normal, typeof(GameObject)) as GameObject;
        _prefab_angel_state.defeated                                    = ResourcesBundleLoader.Load(url_prefab_angel_defeated, typeof(GameObject)) as GameObject;
        _prefab_angel_state.rebirth         = ResourcesBundleLoader.Load(url_prefab_angel_rebirth, typeof(GameObject)) as GameObject;
        _prefab_angel_state.fire_Ball       = ResourcesBundleLoader.Load(url_prefab_angel_ball, typeof(GameObject)) as GameObject;

        _prefab_devil_state.normal          = ResourcesBundleLoader.Load(url_prefab_devil_normal, typeof(GameObject)) as GameObject;
        _prefab_devil_state.defeated                                    = ResourcesBundleLoader.Load(url_prefab_devil_defeated, typeof(GameObject)) as GameObject;
        _prefab_devil_state.rebirth         = ResourcesBundleLoader.Load(url_prefab_devil_rebirth, typeof(GameObject)) as GameObject;
        _prefab_devil_state.fire_Ball       = ResourcesBundleLoader.Load(url_prefab_devil_ball, typeof(GameObject)) as GameObject;

        _prefab_ball_collision              = ResourcesBundleLoader.Load(url_prefab_ball_collision, typeof(GameObject)) as GameObject;
        _prefab_ball_init                   = ResourcesBundleLoader.Load(url_prefab_ball_init, typeof(GameObject)) as GameObject;

        _prefab_head_portrait_angel         = ResourcesBundleLoader.Load(url_prefab_head_portrait_angel, typeof(GameObject)) as GameObject;
        _prefab_head_portrait_divel         = ResourcesBundleLoader.Load(url_prefab_head_portrait_divel, typeof(GameObject)) as GameObject;

        // These three live instances are what changeAnimGObj destroys and replaces at each
        // animation step. They start as the idle angel, the idle devil and the collision ball.
        _sprite_win_state                       = instantiateAnimGObj(_prefab_angel_state.normal);
        _sprite_Lose_state                      = instantiateAnimGObj(_prefab_devil_state.normal);
        _sprite_ball_state                      = instantiateAnimGObj(_prefab_ball_collision);
        
        _list_head_portrait = new List<GameObject>();

        setOrder(DefNguiOrder.GAMBLE);
        visible = false;
    }

    /// <summary>
    /// Any click on this panel returns true, even one that matches no button. Every other event
    /// type returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // For game ids 3, 8, 10, 13, 17 and 19 the choice goes out as slots action 7 with 1
            // for angel or 2 for devil, and game 7 uses the mario sender instead. Any other game
            // id sends nothing but still records the choice and hides the buttons.
            if (e.fromGameObj.Equals(_btn_1))
            {
                switch (cs_player_self_data.getInstance.table_Info.game_id)
                {
                    case 8:
                    case 10:
                    case 13:
                    case 17:
                    case 19:
                    case 3:
                        {
                            cs_net_sender_slots.getInstance.sendAction(7, 1, 0);
                            break;
                        }
                    case 7:
                        {
                            cs_net_sender_mario.getInstance.SendGambleSelect(1, 0);
                            break;
                        }
                }

                // Hiding all three buttons right after sending keeps a second request from going
                // out. Inside this class only initGame shows them again.
                _playerSelectButNum = 1;
                setButtonState(false);
            }
            else if (e.fromGameObj.Equals(_btn_2))
            {
                switch (cs_player_self_data.getInstance.table_Info.game_id)
                {
                    case 8:
                    case 10:
                    case 13:
                    case 17:
                    case 19:
                    case 3:
                        {
                            cs_net_sender_slots.getInstance.sendAction(7, 2, 0);
                            break;
                        }
                    case 7:
                        {
                            cs_net_sender_mario.getInstance.SendGambleSelect(2, 0);
                            break;
                        }
                }

                _playerSelectButNum = 2;
                setButtonState(false);
            }
            else if (e.fromGameObj.Equals(_btn_collect))
            {
                // Collect goes out as slots action 8, or for game 7 as a gamble-get request that
                // carries the current bank value.
                switch (cs_player_self_data.getInstance.table_Info.game_id)
                {
                    case 8:
                    case 10:
                    case 13:
                    case 17:
                    case 19:
                    case 3:
                    {
                            cs_net_sender_slots.getInstance.sendAction(8, 0, 0);
                            break;
                    }
                        case 7:
                    {
                            cs_net_sender_mario.getInstance.SendGambleGet(_bank);
                            break;
                    }
                }


                setButtonState(false);
            }

            return true;
        }
        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// Each args entry is unboxed by a direct cast, so the notifier must box exactly a double or a
    /// bool. A boxed int, for example, would throw InvalidCastException.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case 1010:
                    {
                        // The first 1010 notification builds the panel on demand, before initGame
                        // touches its labels.
                        if (_panelGameObj == null)
                            create(DefNguiNameID.GAMBLE, true);
                        // Later 1011 and 1012 notifications do not create the panel. They are
                        // dropped with a logged error if the panel is not visible.
                        initGame((double)args[0]);
                        break;
                    }
                case 1011:
                    {
                        playGame((bool)args[0], (bool)args[1], (double)args[2]);
                        break;
                    }
                case 1012:
                    {
                        collectGamble((double)args[0]);
                        break;
                    }
            }
        }
        
    }
    protected override void V_Destroy()
    {
    }
    
    /// <summary>
    /// 初始化小玩法
    /// </summary>
    /// <param name="bank">取得場景現有的庫存金幣</param>
    void initGame(double bank)
    {
        _bank = bank;
        _label_bank.text = GMethod.conversionCashPoint( _bank,3, ",");
        // The doubled value is the amount at stake on the next pick: a bank of 1,500 shows a win
        // of 3,000.
        _win = _bank * 2;
        _label_win.text = GMethod.conversionCashPoint( _win, 3, ",");


       

        // Shows the angel, devil and collect buttons, then sets the angel and devil visibility a
        // second time.
        setButtonState(true);
        setSelectButton(true);
        cs_main.getInstance.getCsAudioM.playBGMusic(5);

        visible = true;

        Transitions("In");
    }

    /// <summary>
    /// "In" plays the panel's TweenScale forward and "Out" plays it in reverse. Any other string
    /// does nothing, and the panel root must carry a TweenScale.
    /// </summary>
    public void Transitions(string InOrOut)
    {
        if (InOrOut.Equals("In"))
        {
            _panelGameObj.GetComponent<TweenScale>().Play(true);
        }
        else if (InOrOut.Equals("Out"))
        {
            _panelGameObj.GetComponent<TweenScale>().Play(false);
        }
    }

    /// <summary>
    /// Reports how far the panel's scale tween has progressed, from 0 to 1, so callers can tell
    /// when an In or Out transition has finished.
    /// </summary>
    public float GetTweenFactor()
    {
        return _panelGameObj.GetComponent<TweenScale>().tweenFactor;
    }

    /// <summary>
    /// 遊戲過程
    /// </summary>
    /// <param name="is_win">是否獲勝</param>
    /// <param name="is_final">是否最後一次的勝利,不管結果如何,如果是 win 則累加值會歸零,或是失敗後請求回收因為值會回到最一開始的值,此時 bank 會回傳該值 </param>
    /// <param name="bank">如果本次猜中非最終勝利時,則繼續累積到庫存裡</param>
    void playGame(bool is_win, bool is_final, double bank)
    { 
        if (!visible)
        {
            Debug.LogError("gamble 尚未顯示");
            return;
        }
        
        setButtonState(false);

        _isWin = is_win;
        _isFinal = is_final;
        _bank = bank;
        // The labels are not refreshed here. actionProcessThree scrolls them to these values once
        // the result animation reaches that step.
        _win = _bank * 2;

        playGambleAnim();
    }

    /// <summary>
    /// Copies the prefab's local position, rotation and scale after reparenting, so the clone sits
    /// where the prefab was laid out inside the panel. Unity names the clone after the prefab,
    /// which is what the name checks for "angel" rely on.
    /// </summary>
    GameObject instantiateAnimGObj(GameObject prefab)
    {
        GameObject temp                 = GameObject.Instantiate(prefab) as GameObject;
        temp.transform.parent           = _panelGameObj.transform;
        temp.transform.localPosition    = prefab.transform.localPosition;
        temp.transform.localRotation    = prefab.transform.localRotation;
        temp.transform.localScale       = prefab.transform.localScale;

        return temp;
    }

    /// <summary>
    /// Destroys the current instance, if any, and returns a new one. Callers must store the return
    /// value back into their field.
    /// </summary>
    GameObject changeAnimGObj(GameObject target, GameObject prefab)
    {
        if (target != null)
            GameObject.Destroy(target);

        return instantiateAnimGObj(prefab);
    }

    void deleteAnimGObj(GameObject GObj)
    {
        if(GObj != null)
            GameObject.Destroy(GObj);

    }

    /// <summary>
    /// Works out which side won the round from the player's pick and the result, then starts the
    /// first step.
    /// </summary>
    void playGambleAnim()
    {
        // A result that arrives before any button click was recorded is ignored. The recorded pick
        // is never cleared, so later rounds reuse the previous pick until a new click replaces it.
        if (_playerSelectButNum < 1)
        {
            if (GameConfig.DEBUG)
                Debug.Log("錯誤,使用者未選擇");
            return;
        }

        // With a win the chosen side is the winner: picking the devil (2) and winning makes the
        // devil the win side. With a loss the other side wins: picking the angel (1) and losing
        // makes the devil the win side.
        if (_isWin)
        {
            if (_playerSelectButNum == 1)//unit:使用者選擇,左邊天使,右邊惡魔,沒有選擇
            {
                _prefab_win_sprite_state = _prefab_angel_state;
                _prefab_lost_sprite_state = _prefab_devil_state;

            }
            else
            {
                _prefab_win_sprite_state = _prefab_devil_state;
                _prefab_lost_sprite_state = _prefab_angel_state;
            }
        }
        else
        {
            if (_playerSelectButNum == 1)//unit:使用者選擇,左邊天使,右邊惡魔,沒有選擇
            {
                _prefab_win_sprite_state = _prefab_devil_state;
                _prefab_lost_sprite_state = _prefab_angel_state;
            }
            else
            {
                _prefab_win_sprite_state = _prefab_angel_state;
                _prefab_lost_sprite_state = _prefab_devil_state;
            }
        }

        if (GameConfig.DEBUG)
            Debug.Log(_isWin);

        actionProcessOne();
    }

    #region update move Sprite
    /// <summary>
    /// start game 、 succ behavior
    /// </summary>
    void actionProcessOne()
    {
        // The idle arrows and apertures are hidden while the result plays. actionProcessSuccess
        // and Reset show them again.
        _sprite_angel_arrow.SetActive(false);
        _sprite_angel_aperture.SetActive(false);
        _sprite_devil_arrow.SetActive(false);
        _sprite_devil_aperture.SetActive(false);

        _sprite_win_state   = changeAnimGObj(_sprite_win_state, _prefab_win_sprite_state.normal);
        _sprite_Lose_state  = changeAnimGObj(_sprite_Lose_state, _prefab_lost_sprite_state.normal);
        // The ball is replaced with the winning side's fire ball.
        _sprite_ball_state  = changeAnimGObj(_sprite_ball_state, _prefab_win_sprite_state.fire_Ball);

        anim_state = ANIM_STATE_PLAYING_ONE;
    }
    /// <summary>
    /// 前進一個步數
    /// </summary>
    public void actionProcessTwo()
    {
        
        // The win sprite prefab must have children named Sprite_2 and Sprite_3. Transform.Find
        // returns null otherwise, and this line throws.
        _sprite_win_state.transform.Find("Sprite_2").gameObject.SetActive(false);
        _sprite_win_state.transform.Find("Sprite_3").gameObject.SetActive(true);
        _sprite_Lose_state = changeAnimGObj(_sprite_Lose_state, _prefab_lost_sprite_state.defeated);
        // The winning side's portrait is added whether or not the player won.
        addHeadPortrait();

        anim_state = ANIM_STATE_PLAYING_TWO;

    }
    /// <summary>
    /// Destroys the losing sprite, shows the explanation text and scrolls the labels to the values
    /// from playGame. It then branches on the result: a final win goes to ANIM_STATE_SUCCESS, any
    /// other win to ANIM_STATE_PLAYING_THREE, and a loss to ANIM_STATE_ENTER_FAILURE.
    /// </summary>
    public void actionProcessThree()
    {
        if (_sprite_Lose_state != null) GameObject.Destroy(_sprite_Lose_state);

        _label_explanation.SetActive(true);
        _label_explanation.GetComponent<TweenAlpha>().ResetToBeginning();
        // The text is chosen by the winning side and whether it matches the pick: angel wins and
        // angel picked gives key 440, angel wins and devil picked gives 441, devil wins and devil
        // picked gives 442, and devil wins and angel picked gives 443.
        if (_sprite_win_state.name.Contains("angel"))
        {
            if (_playerSelectButNum == 1)
            {
                _label_explanation.GetComponent<UILabel>().text = GMethod.getLocalizeString("440");
            }
            else
            {
                _label_explanation.GetComponent<UILabel>().text = GMethod.getLocalizeString("441");
            }
        }
        else
        {
            if (_playerSelectButNum == 2)
            {
                _label_explanation.GetComponent<UILabel>().text = GMethod.getLocalizeString("442");
            }
            else
            {
                _label_explanation.GetComponent<UILabel>().text = GMethod.getLocalizeString("443");
            }
        }
        // On a final win, key 444 replaces the text chosen above and the win value drops to zero
        // before it is scrolled.
        if (_isWin)
        {
            if (_isFinal)
            {
                anim_state = ANIM_STATE_SUCCESS;
                _label_explanation.GetComponent<UILabel>().text = GMethod.getLocalizeString("444");
                _win = 0;
            }
            else
                anim_state = ANIM_STATE_PLAYING_THREE;
        }
        else
        {
            anim_state = ANIM_STATE_ENTER_FAILURE;

        }
            
        _label_explanation.GetComponent<TweenAlpha>().Play(true);
        // Scrolls the bank label to the current bank and the win label to the current win, each
        // with an argument of 1.
        _label_bank.GetComponent<cs_scroll_value>().PlayScrollValue(_bank, 1);
        _label_win.GetComponent<cs_scroll_value>().PlayScrollValue(_win, 1);

    }

    public void actionProcessFour()
    {
        // Swaps in the losing side's rebirth sprite, while the win sprite keeps its advanced look.
        _sprite_Lose_state = changeAnimGObj(_sprite_Lose_state, _prefab_lost_sprite_state.rebirth);


        
        anim_state = ANIM_STATE_PLAYING_FOUR;
    }
    /// <summary>
    /// Returns the scene to its pre-result look so another pick can follow a non-final win. The
    /// explanation is hidden, the loser goes back to idle, the winner's Sprite_2 and Sprite_3
    /// children are restored, and the ball is swapped for the init ball.
    /// </summary>
    public void actionProcessFive()
    {
        _label_explanation.SetActive(false);
        _sprite_Lose_state = changeAnimGObj(_sprite_Lose_state, _prefab_lost_sprite_state.normal);

        _sprite_win_state.transform.Find("Sprite_2").gameObject.SetActive(true);
        _sprite_win_state.transform.Find("Sprite_3").gameObject.SetActive(false);
        _sprite_ball_state = changeAnimGObj(_sprite_ball_state, _prefab_ball_init);

        anim_state = ANIM_STATE_PLAYING_FIVE;

    }
    /// <summary>
    /// Restores the collision ball and the idle arrows and apertures, then marks the animation as a
    /// success.
    /// </summary>
    public void actionProcessSuccess()
    {
        _sprite_ball_state = changeAnimGObj(_sprite_ball_state, _prefab_ball_collision);
        _sprite_angel_arrow.SetActive(true);
        _sprite_angel_aperture.SetActive(true);
        _sprite_devil_arrow.SetActive(true);
        _sprite_devil_aperture.SetActive(true);

        anim_state = ANIM_STATE_SUCCESS;
    }
    /// <summary>
    /// Only records the failure step, and changes no sprite.
    /// </summary>
    public void actionProcessFailuer()
    {
        anim_state = ANIM_STATE_FAILURE;
    }

    /// <summary>
    /// Publishes the outcome and clears anim_state. A non-final win keeps both values, so a bank of
    /// 400 still shows a win of 800. A final win zeroes only the win, and a loss zeroes both.
    /// </summary>
    public void setState()
    {
        if (_isWin)
        {
            if (_isFinal)
            {
                state = STATE_LastWin;
                _win = 0;
            }
            else
            {
                state = STATE_Win;
            }
        }
        else
        {
            _bank = 0;
            _win = 0;
            state = STATE_Lose;
        }

        anim_state = ANIM_STATE_NOTHING;
    }


    /// <summary>
    /// Each portrait after the first copies the previous portrait's TweenPosition endpoints,
    /// shifted right by 110 units. If the previous one runs from x = -200 to x = -150, the new one
    /// runs from -90 to -40. Both prefabs must carry a TweenPosition.
    /// </summary>
    void addHeadPortrait()
    {
        GameObject tmp = null;
        // The portrait follows the side shown by the win sprite, not the player's pick.
        if (_sprite_win_state.name.Contains("angel"))
        {
            tmp = instantiateAnimGObj(_prefab_head_portrait_angel);
        }
        else
        {
            tmp = instantiateAnimGObj(_prefab_head_portrait_divel);
        }
        if (tmp == null)
            return;

        // The first portrait keeps the endpoints from its own prefab.
        if (_list_head_portrait.Count == 0)
        {
            _list_head_portrait.Add(tmp);
        }
        else
        {
            int index = _list_head_portrait.Count - 1;

            Vector3 from = _list_head_portrait[index].GetComponent<TweenPosition>().from;
            Vector3 to = _list_head_portrait[index].GetComponent<TweenPosition>().to;

            tmp.GetComponent<TweenPosition>().from = new Vector3(from.x + 110, from.y, from.z);
            tmp.GetComponent<TweenPosition>().to = new Vector3(to.x + 110, to.y, to.z);

            _list_head_portrait.Add(tmp);
        }
    }

    /// <summary>
    /// Puts the scene back to its idle layout: angel on the win slot, devil on the lose slot, the
    /// collision ball and the arrows and apertures shown. It then destroys every portrait, so the
    /// next round's portraits start again from the prefab position.
    /// </summary>
    public void Reset()
    {
        _label_explanation.SetActive(false);
        _sprite_angel_arrow.SetActive(true);
        _sprite_angel_aperture.SetActive(true);
        _sprite_devil_arrow.SetActive(true);
        _sprite_devil_aperture.SetActive(true);
        _sprite_win_state = changeAnimGObj(_sprite_win_state, _prefab_angel_state.normal);
        _sprite_Lose_state = changeAnimGObj(_sprite_Lose_state, _prefab_devil_state.normal);
        _sprite_ball_state = changeAnimGObj(_sprite_ball_state, _prefab_ball_collision);


        // Destroying and then clearing drops every reference, so later code never finds a
        // destroyed portrait in the list.
        for (int i = 0; i < _list_head_portrait.Count; i++)
        {
            GameObject.Destroy(_list_head_portrait[i]);
        }
        _list_head_portrait.Clear();
    }
    #endregion

    /// <summary>
    /// 收回金錢
    /// </summary>
    /// <param name="win">服務器端所剩餘的庫存</param>
    void collectGamble(double win)
    {
        // Writes the bank value from the collect confirmation and zeroes the win, then hides the
        // buttons. One second later doCollect sets state to STATE_Collect.
        if (!visible)
        {
            Debug.LogError("gamble 尚未顯示");
            return;
        }

        _bank        = win;
        _label_bank.text = GMethod.conversionCashPoint(_bank, 3, ",");
        _win         = 0;
        _label_win.text = GMethod.conversionCashPoint(_win, 3, ",");

        setButtonState(false);

        PELMEVOTimer aTimer  = new PELMEVOTimer();

        aTimer.Elapsed += new System.Timers.ElapsedEventHandler(doCollect);
        // An interval of 1000 ms with AutoReset false makes the timer fire its Elapsed handler a
        // single time.
        aTimer.Interval  = 1000; //1秒
        aTimer.Enabled   = true;
        aTimer.AutoReset = false;

    }
    
    /// <summary>
    /// 設置玩法介面元件是否可點選或是隱藏,動畫時,玩法結束時
    /// </summary>
    /// <param name="is_enabled"></param>
    public void setButtonState(bool is_enabled)
    {
        // Toggles all three buttons together, so the collect button is hidden and shown along with
        // the angel and devil buttons.
        GameObject[] buttons = new GameObject[]{ _btn_1, _btn_2, _btn_collect };
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetActive(is_enabled);
        }
    }
    /// <summary>
    /// 設置是選擇勝利按鈕或是收回金錢按鈕可見
    /// </summary>
    /// <param name="is_active"></param>
    public void setSelectButton(bool is_active)
    {
        // Toggles only the angel and devil buttons and leaves the collect button as it is.
        _btn_1.SetActive(is_active);
        _btn_2.SetActive(is_active);
    }
    /// <summary>
    /// Signature matches System.Timers.ElapsedEventHandler. It sets state to Collect and changes
    /// nothing else.
    /// </summary>
    void doCollect(object source, System.Timers.ElapsedEventArgs e)
    {
        state = cs_ngui_gamble.STATE_Collect;
    }
}

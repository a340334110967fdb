/*
 * Runs the five-card poker "gamble" round, a big-or-small guess on two animated dice, shown in an
 * NGUI panel. A GS_GAME_5pk_START notification opens the panel through initGame with the bank at
 * stake. A button click sends the player's choice to the server. GS_GAME_5pk_LOSE then hands the
 * server's verdict to playGame, which sets the bank, the win and the state. An outside caller must
 * then run playGambleAnim, which rolls dice faked to match that verdict, shows the titles and the
 * history mark, and finally resets the panel or closes it. The state field gates clicks: buttons
 * respond only while it is STATE_Nothing, and resetGameSet is the only place that sets it back.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;
using System;

/// <summary>
/// 	5Poker - buble Game
/// </summary>
public class cs_ngui_5Poker_gamble : cs_ngui_base
{
    //狀態
    public int state = STATE_Nothing;

    /// <summary>
    /// Click handling is allowed only in this state; resetGameSet returns here after every animated
    /// round.
    /// </summary>
    public const int STATE_Nothing = 1;                                 //等待

    public const int STATE_Win = 2;                                     //贏了

    /// <summary>
    /// Set by playGame when the server flags the round as final, whether the result was a win or a
    /// draw.
    /// </summary>
    public const int STATE_LastWin = 3;                                     //直接贏

    public const int STATE_Lose = 4;                                  //輸了

    public const int STATE_Collect = 5;                                  //領錢中

    public const int STATE_Draw = 7;                                       //打和

    /// <summary>
    /// One animated die and its shadow sprite. It remembers their starting positions so reset can
    /// put them back after each roll.
    /// </summary>
    private class Dice
    {
        #region 參數值
        private GameObject dice;
        private GameObject diceShader;
        private UISprite dice_ResultNum;
        private UISprite dice_ResultTurn;
        /// <summary>
        /// Captured once in create and restored by reset, so every roll starts from the same place.
        /// </summary>
        Vector3 orgVec = Vector3.zero;
        Vector3 orgShaodwVec = Vector3.zero;
        #endregion

        public Dice()
        {
        }

        /// <summary>
        /// Must run before followingPath or reset, because both use the objects and child sprites
        /// bound here. Ends with reset so the result face starts hidden.
        /// </summary>
        public void create(GameObject _go, GameObject _goShader)
        {
            dice = _go;
            diceShader = _goShader;
            this.dice_ResultNum = _go.transform.Find("resultNum").GetComponent<UISprite>();
            this.dice_ResultTurn = _go.transform.Find("resultTurn").GetComponent<UISprite>();
            this.orgVec = dice.transform.localPosition;
            this.orgShaodwVec = diceShader.transform.localPosition;
            reset();
        }

        /// <summary>
        /// The face is chosen by sprite name alone: a value of 3 gives "vpk_dice03". Callers pass 1
        /// to 6.
        /// </summary>
        public void setResultNum(int _str)
        {
            string _spriteName = "vpk_dice0" + _str;
            dice_ResultNum.spriteName = _spriteName;
        }

        /// <summary>
        /// Builds two auto-killed sequences, one for the die and one for its shadow, from five
        /// three-point curved legs taken from rows 0 to 4 of pathList. Each row's last point equals
        /// the next row's first point, so the die moves without jumps. Legs last 0.5, 0.3, 0.2, 0.2
        /// and then slowTime seconds, so a roll takes 1.4 s with slowTime 0.2 and 1.6 s with 0.4.
        /// The tumbling sprite shows during the roll, and the result face appears only after the
        /// last leg.
        /// </summary>
        public void followingPath(Vector3[,] pathList, float slowTime)
        {
            dice_ResultTurn.enabled = true;
            // AutoKill disposes each sequence when it finishes, so every roll builds new sequences
            // rather than replaying old ones.
            Sequence mySequence = new Sequence(new SequenceParms()
                            .AutoKill(true));
            Sequence mySequenceShader = new Sequence(new SequenceParms()
                            .AutoKill(true));

            // 滾骰子 1
            Vector3[] path = new Vector3[3];
            // Each shadow point is the die point moved down: 60 units at the ends of a leg and 110
            // at its middle. The shadow therefore falls farther behind the die at the top of each
            // bounce.
            Vector3[] path_Shader = new Vector3[3];

            path[0] = pathList[0, 0];
            path[1] = pathList[0, 1];
            path[2] = pathList[0, 2];

            //影子
            path_Shader[0] = pathList[0, 0] + new Vector3(0, -60, 0);
            path_Shader[1] = pathList[0, 1] + new Vector3(0, -110, 0);
            path_Shader[2] = pathList[0, 2] + new Vector3(0, -60, 0);

            // 滾骰子 1
            Tweener tweener = HOTween.To(dice.transform, 0.5f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
                .Ease(EaseType.Linear)
                .OnComplete(playSound));
            // Each die leg plays the bounce sound from its OnComplete, so one roll plays the sound
            // five times.
            mySequence.Append(tweener);

            //影子 1
            Tweener tweener2 = HOTween.To(diceShader.transform, 0.5f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path_Shader, PathType.Curved))
                .Ease(EaseType.Linear));
            // The shadow legs use the same durations as the die legs, so the two sequences stay in
            // step even though they play on their own.
            mySequenceShader.Append(tweener2);
            //-------------------------------------------------------
            // 滾骰子 2
            Vector3[] path2 = new Vector3[3];
            Vector3[] path_Shader2 = new Vector3[3];

            path2[0] = pathList[1, 0];
            path2[1] = pathList[1, 1];
            path2[2] = pathList[1, 2];

            //影子
            path_Shader2[0] = pathList[1, 0] + new Vector3(0, -60, 0);
            path_Shader2[1] = pathList[1, 1] + new Vector3(0, -110, 0);
            path_Shader2[2] = pathList[1, 2] + new Vector3(0, -60, 0);


            // 滾骰子 2
            Tweener tweener3 = HOTween.To(dice.transform, 0.3f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path2, PathType.Curved))
                .Ease(EaseType.Linear)
                .OnComplete(playSound));
            mySequence.Append(tweener3);

            //影子 2
            Tweener tweener4 = HOTween.To(diceShader.transform, 0.3f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path_Shader2, PathType.Curved))
                .Ease(EaseType.Linear));
            mySequenceShader.Append(tweener4);
            //-------------------------------------------------------
            // 滾骰子 3
            Vector3[] path3 = new Vector3[3];
            Vector3[] path_Shader3 = new Vector3[3];

            path3[0] = pathList[2, 0];
            path3[1] = pathList[2, 1];
            path3[2] = pathList[2, 2];

            //影子
            path_Shader3[0] = pathList[2, 0] + new Vector3(0, -60, 0);
            path_Shader3[1] = pathList[2, 1] + new Vector3(0, -110, 0);
            path_Shader3[2] = pathList[2, 2] + new Vector3(0, -60, 0);

            //骰子 3
            Tweener tweener5 = HOTween.To(dice.transform, 0.2f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path3, PathType.Curved))
                .Ease(EaseType.Linear)
                .OnComplete(playSound));
            mySequence.Append(tweener5);

            //影子 3
            Tweener tweener6 = HOTween.To(diceShader.transform, 0.2f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path_Shader3, PathType.Curved))
                .Ease(EaseType.Linear));
            mySequenceShader.Append(tweener6);

            //-------------------------------------------------------
            // 滾骰子 4
            Vector3[] path4 = new Vector3[3];
            Vector3[] path_Shader4 = new Vector3[3];

            path4[0] = pathList[3, 0];
            path4[1] = pathList[3, 1];
            path4[2] = pathList[3, 2];

            //影子
            path_Shader4[0] = pathList[3, 0] + new Vector3(0, -60, 0);
            path_Shader4[1] = pathList[3, 1] + new Vector3(0, -110, 0);
            path_Shader4[2] = pathList[3, 2] + new Vector3(0, -60, 0);

            //骰子 4
            Tweener tweener7 = HOTween.To(dice.transform, 0.2f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path4, PathType.Curved))
                .Ease(EaseType.Linear)
                .OnComplete(playSound));
            mySequence.Append(tweener7);

            //影子 4
            Tweener tweener8 = HOTween.To(diceShader.transform, 0.2f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path_Shader4, PathType.Curved))
                .Ease(EaseType.Linear));
            mySequenceShader.Append(tweener8);
            //-------------------------------------------------------
            // 滾骰子 5
            Vector3[] path5 = new Vector3[3];
            Vector3[] path_Shader5 = new Vector3[3];

            path5[0] = pathList[4, 0];
            path5[1] = pathList[4, 1];
            path5[2] = pathList[4, 2];

            //影子
            path_Shader5[0] = pathList[4, 0] + new Vector3(0, -30, 0);
            path_Shader5[1] = pathList[4, 1] + new Vector3(0, -110, 0);
            path_Shader5[2] = pathList[4, 2] + new Vector3(0, -30, 0);

            //骰子 5
            Tweener tweener9 = HOTween.To(dice.transform, slowTime, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path5, PathType.Curved))
                .Ease(EaseType.Linear)
                .OnComplete(playSound));
            mySequence.Append(tweener9);

            //影子 5
            Tweener tweener10 = HOTween.To(diceShader.transform, slowTime, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path_Shader5, PathType.Curved))
                .Ease(EaseType.Linear));
            mySequenceShader.Append(tweener10);

            // 回合結束
            mySequence.AppendCallback(showResult, dice_ResultNum);

            mySequence.Play();
            mySequenceShader.Play();

            // 畫出路徑
            HOTween.showPathGizmos = true;
        }

        /// <summary>
        /// Casts the sprite passed to AppendCallback back out of the event, shows it, and hides the
        /// tumbling sprite.
        /// </summary>
        private void showResult(TweenEvent data)
        {
            UISprite _numSprite = (UISprite)data.parms[0];
            _numSprite.enabled = true;
            dice_ResultTurn.enabled = false;
        }

        private void playSound()
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8), false);
        }

        /// <summary>
        /// Puts die and shadow back at the positions captured in create and hides the result face,
        /// ready for the next setResultNum and followingPath.
        /// </summary>
        public void reset()
        {
            dice.transform.localPosition = orgVec;
            diceShader.transform.localPosition = orgShaodwVec;
            dice_ResultNum.enabled = false;

        }
    }

    //參數
    private GameObject test;
    private GameObject test1;

    //骰子物件 
    private Dice _diceOne = new Dice();
    /// <summary>
    /// Both dice are built here but stay unusable until V_Create calls create on them.
    /// </summary>
    private Dice _diceTwo = new Dice();

    private GameObject _btn_1;
    private GameObject _btn_2;
    private GameObject _btn_collect;
    private GameObject _show_word;
    private GameObject _clickTxt;
    private UISprite _isThanTitle;
    private UISprite _isWinTitle;

    //箭頭
    private UISprite[] _arrowTitle = new UISprite[2];

    //歷史紀錄Title
    private UISprite[] _histroyTmp = new UISprite[11];


    /// <summary>
    /// The player's choice: 1 for Button_Bigger, 2 for Button_Smaller, -1 when no choice is
    /// pending. playGambleAnim refuses to run while it is 0 or less.
    /// </summary>
    private int _playerSelectButNum = -1;

    /// <summary>
    /// Index of the history slot to fill. initGame sets it to -1 and playGame increments it, so a
    /// session's first result goes into slot 0.
    /// </summary>
    private int _number = -1;
    /// <summary>
    /// Raw result code from the server: 3 means win, 2 draw, 1 lose, matching the titles
    /// setMiddleTitle picks.
    /// </summary>
    private int _isWin = -1;
    /// <summary>
    /// Marks a round the server ends. resetGameSet reads it to grey out the choice buttons, and
    /// resetAni clears it afterwards.
    /// </summary>
    private bool _isFinal = false;

    /// <summary>
    /// Amount at stake, shown in label_bank. It is -1 until initGame runs and is set to 0 on a
    /// loss.
    /// </summary>
    private double _bank = -1;
    /// <summary>
    /// Amount shown in label_double, normally twice the bank. It is set to 0 when the round is lost
    /// or final.
    /// </summary>
    private double _win = -1;

    //骰子的位置
    private Vector3[,] _hitTablePosForDiceOne = new Vector3[5, 3];
    /// <summary>
    /// Waypoint table for die two; followingPath reads rows 0 to 4. Row 4 of both tables is
    /// rewritten by setHitTableWay before each roll.
    /// </summary>
    private Vector3[,] _hitTablePosForDiceTwo = new Vector3[6, 3];

    #region 顯示文字
    UILabel _label_bank;
    UILabel _label_win;
    #endregion


    /// <summary>
    /// Sets the prefab to load and registers with GameStateObs so the game-state notifications
    /// reach V_OnNguiBridge.
    /// </summary>
    public cs_ngui_5Poker_gamble()
        : base(false, false, null)
    {
        _prefabName = "inGame5Poker/gamble/panel_5Poker_gamble";
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    //取得玩的 Bank
    public double Bank
    {
        // Reports -1 until initGame has run, and 0 after a loss.
        get { return _bank; }
    }

    /// <summary>
    /// Binds the panel's children, fills both dice waypoint tables with their default (right-hand)
    /// last bounce, and leaves the panel hidden until initGame.
    /// </summary>
    protected override void V_Create()
    {

        // Each die is paired with its own shadow object so the shadow tweens can follow the die's
        // path.
        this._diceOne.create(bindGameObject("Dice_1"), bindGameObject("DiceShadow_1"));
        this._diceTwo.create(bindGameObject("Dice_2"), bindGameObject("DiceShadow_2"));

        this._btn_1 = bindGameObject("Button_Bigger");
        this._btn_2 = bindGameObject("Button_Smaller");
        this._btn_collect = bindGameObject("button_collect");
        _show_word = bindGameObject("show_word");


        _isThanTitle = bindSprite("show_word/IsThanTitle");
        _isWinTitle = bindSprite("show_word/IsWinTitle");

        //箭頭
        this._clickTxt = bindGameObject("ClickTxt");
        this._arrowTitle[0] = bindSprite("Arrow_blue");
        this._arrowTitle[1] = bindSprite("Arrow_red");


        //歷史紀錄 Title
        for (int i = 0; i < this._histroyTmp.Length; i++)
        {
            _histroyTmp[i] = bindSprite("history_results/historyTmp_" + i);
            // History marks keep their fade tween switched off until setHistoyrTitle writes a
            // result into that slot.
            _histroyTmp[i].gameObject.GetComponent<TweenAlpha>().enabled = false;
        }

        _label_bank = bindLabel("label_bank");
        _label_win = bindLabel("label_double");


        //骰子1 預設右上的路徑
        this._hitTablePosForDiceOne[0, 0] = new Vector3(-819, 82, 0);
        this._hitTablePosForDiceOne[0, 1] = new Vector3(-566, 140, 0);
        this._hitTablePosForDiceOne[0, 2] = new Vector3(-326, -11, 0);

        this._hitTablePosForDiceOne[1, 0] = new Vector3(-326, -11, 0);
        this._hitTablePosForDiceOne[1, 1] = new Vector3(-222, 102, 0);
        this._hitTablePosForDiceOne[1, 2] = new Vector3(-64, 104, 0);

        this._hitTablePosForDiceOne[2, 0] = new Vector3(-64, 104, 0);
        this._hitTablePosForDiceOne[2, 1] = new Vector3(-11, 164, 0);
        this._hitTablePosForDiceOne[2, 2] = new Vector3(50, 190, 0);

        this._hitTablePosForDiceOne[3, 0] = new Vector3(50, 190, 0);
        this._hitTablePosForDiceOne[3, 1] = new Vector3(85, 136, 0);
        this._hitTablePosForDiceOne[3, 2] = new Vector3(91, 107, 0);

        //骰子1  彈跳 2 種
        this._hitTablePosForDiceOne[4, 0] = new Vector3(91, 107, 0);   //center
        //右路徑
        this._hitTablePosForDiceOne[4, 1] = new Vector3(50, 112, 0);
        this._hitTablePosForDiceOne[4, 2] = new Vector3(10, 111, 0);


        //骰子2 預設左下的路徑
        this._hitTablePosForDiceTwo[0, 0] = new Vector3(-819, -256, 0);
        this._hitTablePosForDiceTwo[0, 1] = new Vector3(-622, -58, 0);
        this._hitTablePosForDiceTwo[0, 2] = new Vector3(-360, -83, 0);

        this._hitTablePosForDiceTwo[1, 0] = new Vector3(-360, -83, 0);
        this._hitTablePosForDiceTwo[1, 1] = new Vector3(-240, 49, 0);
        this._hitTablePosForDiceTwo[1, 2] = new Vector3(-47, 58, 0);

        this._hitTablePosForDiceTwo[2, 0] = new Vector3(-47, 58, 0);
        this._hitTablePosForDiceTwo[2, 1] = new Vector3(87, 136, 0);
        this._hitTablePosForDiceTwo[2, 2] = new Vector3(213, 192, 0);

        this._hitTablePosForDiceTwo[3, 0] = new Vector3(213, 192, 0);
        this._hitTablePosForDiceTwo[3, 1] = new Vector3(246, 83, 0);
        this._hitTablePosForDiceTwo[3, 2] = new Vector3(97, 95, 0);

        //骰子2   彈跳 2 種
        this._hitTablePosForDiceTwo[4, 0] = new Vector3(97, 95, 0);   //center
        //右路徑
        this._hitTablePosForDiceTwo[4, 1] = new Vector3(135, 35, 0);
        this._hitTablePosForDiceTwo[4, 2] = new Vector3(188, 8, 0);

        //設置窗口
        setOrder(DefNguiOrder.GAMBLE);

        // Hidden until GS_GAME_5pk_START reaches initGame.
        visible = false;
    }

    /// <summary>
    /// Handles only clicks made while state is STATE_Nothing. All other events return false, and
    /// handled clicks return true.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType != NguiEventType.onClick)
            return false;

        if (state != STATE_Nothing)
            return false;

        if (e.fromGameObj.Equals(_btn_1))
        {
            // The choice is stored before the request goes out. playGambleAnim later reads it both
            // to fake the dice and to pick the title.
            _playerSelectButNum = 1;

            // Luckey777 and Golden tables send their choices through the slots command path; every
            // other table uses the 5Poker gamble request.
            if (cs_player_self_data.getInstance.table_Info.game_id == GameID.Luckey777
                || cs_player_self_data.getInstance.table_Info.game_id == GameID.Golden)
            {
                cs_net_sender_slots.getInstance.sendAction(CmdId.CmdA.ActionRequestPlayerSetSlots91PlayModeV1, DefSlot91V1.PlayMode.ChooseCainOrStone, 0);
            }
            else
            {
                //5Poker 抽 選 7
                cs_net_sender_5Poker.getInstance.sendSelectGamble(1);
            }


            // Only the chosen button stays visible; resetGameSet shows both again.
            _btn_2.SetActive(false);
            _clickTxt.SetActive(false);

            //關箭頭
            _arrowTitle[0].enabled = false;
            _arrowTitle[1].enabled = false;

            // Colliders stay off until resetGameSet, so a second choice can't be sent while the
            // server result and the animation are pending.
            setButtonState(false);
        }
        else if (e.fromGameObj.Equals(_btn_2))
        {
            _playerSelectButNum = 2;

            if (cs_player_self_data.getInstance.table_Info.game_id == GameID.Luckey777
                || cs_player_self_data.getInstance.table_Info.game_id == GameID.Golden)
            {
                cs_net_sender_slots.getInstance.sendAction(CmdId.CmdA.ActionRequestPlayerSetSlots91PlayModeV1, DefSlot91V1.PlayMode.ChooseBigOrSmall, 0);
            }
            else
            {
                //5Poker 抽 選 8
                cs_net_sender_5Poker.getInstance.sendSelectGamble(2);
            }


            _btn_1.SetActive(false);
            _clickTxt.SetActive(false);


            //關箭頭
            _arrowTitle[0].enabled = false;
            _arrowTitle[1].enabled = false;

            setButtonState(false);
        }

        else if (e.fromGameObj.Equals(_btn_collect))
        {


            if (cs_player_self_data.getInstance.table_Info.game_id == GameID.Luckey777
              || cs_player_self_data.getInstance.table_Info.game_id == GameID.Golden)
            {
                cs_net_sender_slots.getInstance.sendAction(CmdId.CmdA.ActionRequestPlayerSetSlots91GetV1, DefSlot91V1.PlayMode.ChooseGet, 0);
            }
            else
            {
                // Sends the current bank as the amount to collect.
                cs_net_sender_5Poker.getInstance.sendGambleGet(_bank);
            }

            _clickTxt.SetActive(false);
            _arrowTitle[0].enabled = false;
            _arrowTitle[1].enabled = false;

            setButtonState(false);


            if (cs_player_self_data.getInstance.table_Info.game_id == GameID.Luckey777
              || cs_player_self_data.getInstance.table_Info.game_id == GameID.Golden)
            {
                // Hands the bank back to the calling game: the nine-square menu for Luckey777 and
                // Golden, the 5Poker main screen otherwise.
                cs_nineSquare_main.getInstance.getNguiNineSquareMenu.setWinNum(_bank);

                GameStateSubject.Instance.SubjectNotify(GameStateObs.GS_GAME_SLOTS_STATE_OVER, null);
            }
            else
            {
                cs_5Poker_main.getInstance.setGambleBtn(false);
                cs_5Poker_main.getInstance.openControl();
                cs_5Poker_main.getInstance.setUIWinCoin(_bank);
            }


            // Swaps the gamble music back to the slot-game music before the panel closes.
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
            cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.AUDIO_SLOT_GAME);

            // Runs the closing transition before resetGameSet, so the server gets its display-end
            // notice while _bank still holds the collected amount.
            Transitions("Out");


            resetGameSet();
        }

        return true;
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Visibility maps directly onto the panel object's active flag.
        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// Reacts only to game-state notifications. START opens and starts a round, and LOSE delivers
    /// the server's verdict.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {

            switch (notify_kind)
            {

                case GameStateObs.GS_GAME_5pk_START:
                    // The panel is created the first time START arrives and reused after that.
                    if (null == _panelGameObj)
                        create(DefNguiNameID.GAMBLE, true);

                    // args[0] must be a boxed double, the bank at stake.
                    initGame((double)args[0]);

                    break;

                case GameStateObs.GS_GAME_5pk_LOSE:
                    Debug.Log("go to playGamble");
                    // args must hold an int result code, a bool final flag and a double bank, in
                    // that order.
                    playGame((int)args[0], (bool)args[1], (double)args[2]);

                    break;

                case GameStateObs.GS_GAME_5pk_OVER:


                    break;
            }
        }
    }

    protected override void V_Destroy()
    {

    }

    #region 遊戲的流程

    //1. 開始遊戲
    private void initGame(double bank)
    {

        _bank = bank;
        _label_bank.text = GMethod.conversionCashPoint(_bank, 3, ",");         //現在扣有的Cash
        _win = _bank*2;
        _label_win.text = GMethod.conversionCashPoint(_win, 3, ",");    //贏下去的Cash
        setButtonState(true);
        setSelectButton(true);

        // Undoes the grey tint setButtonFinishState leaves after a final round.
        _btn_1.transform.Find("Background").GetComponent<UISprite>().color = new Color(1, 1, 1);
        _btn_2.transform.Find("Background").GetComponent<UISprite>().color = new Color(1, 1, 1);

        _btn_1.transform.Find("SpriteTitle").GetComponent<UISprite>().color = new Color(1, 1, 1);
        _btn_2.transform.Find("SpriteTitle").GetComponent<UISprite>().color = new Color(1, 1, 1);
        _show_word.SetActive(false);
        _arrowTitle[0].enabled = true;
        _arrowTitle[1].enabled = true;
        _clickTxt.SetActive(true);

        for (int i = 0; i < this._histroyTmp.Length; i++)
        {
            _histroyTmp[i].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            _histroyTmp[i].gameObject.GetComponent<TweenAlpha>().enabled = false;
        }
        // Reset to -1 because playGame increments it before use, so the first result lands in
        // history slot 0.
        _number = -1;

        cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.AUDIO_GAMBLE);
        visible = true;
        Transitions("In");
    }


    /// <summary>
    /// "In" plays the panel's scale tween forward and "Out" plays it back. "Out" also tells the
    /// 5Poker sender the display has ended, and it asks the main game to move on when the bank has
    /// been lost (equals 0).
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
            //InPlayingFinshState=2, 自身停止
            cs_net_sender_5Poker.getInstance.sendDisplayEnd(OnDisplayEndState.InPlayingFinshState);
            if (_bank == 0)
            {
                //bank 沒剩的時候來傳送
                cs_5Poker_main.getInstance.cmdPressGameState();
            }

        }

    }

    //2. 來回答
    private void playGame(int is_win, bool _isFin, double bank)
    {

        if (visible == false)
        {
            Debug.LogError("gamble 尚未顯示");
            return;
        }

        setButtonState(false);

        // Advanced once per result, so it always points at the history slot that setHistoyrTitle
        // fills for this round.
        _number++;
        _isWin = is_win;
        _isFinal = _isFin;

        // A win takes the server's new bank and doubles it for the next stake: a bank of 200 shows
        // a win of 400. On a final win the win value is 0, since no next stake is offered.
        if (_isWin == 3)
        {
            _bank = bank;
            _win = _bank * 2;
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
        else if (_isWin == 2)
        {
            if (_isFinal)
            {
                state = STATE_LastWin;
                _win = 0;
            }
            else
            {
                state = STATE_Draw;
            }
        }
        else if (_isWin == 1)
        {

            // A loss zeroes both values. This zero is what makes Transitions("Out") call
            // cmdPressGameState.
            _bank = 0;
            _win = 0;
            state = STATE_Lose;
        }
    }

    //1.執行動畫表現
    public void playGambleAnim()
    {
        if (_playerSelectButNum <= 0)
        {
            if (GameConfig.DEBUG)
                Debug.Log("錯誤,使用者未選擇");
            return;
        }

        if (GameConfig.DEBUG)
            Debug.Log("isWin: " + _isWin);

        if (GameConfig.DEBUG)
            Debug.Log("bank: " + _bank);

        Sequence Seq = null;
        Seq = new Sequence(new SequenceParms()
                            .AutoKill(true));
        Seq.AppendCallback(diceAni);    //1.執行動畫

        Seq.AppendInterval(3);

        // _isWin is boxed when the sequence is built, so the title uses the result current at this
        // call.
        Seq.AppendCallback(MiddleTitleAni, _isWin);  //2.中間標題 顯示
        Seq.AppendInterval(1);

        Seq.AppendCallback(setHistoyrTitle);  //紀錄 tmp_
        Seq.AppendInterval(1);
        Seq.AppendCallback(resetAni);  //4.関掉 gamble , 計算 bank , win , 金額

        Seq.Play();

    }

    //3.1 開始骰子動畫
    private void diceAni()
    {
        // Random.Range with ints excludes the upper bound, so this is 0 or 1 and selects the right
        // or left final bounce.
        int ranTableWay = UnityEngine.Random.Range(0, 2);
        this.setHitTableWay(ranTableWay);   //路徑

        float[] ranTableTime = new float[2];  //時間
        ranTableTime = this.setHitTableTime(ranTableWay);

        // Yields 1 to 6.
        int dice_01 = UnityEngine.Random.Range(1, 7);

        if (_isWin == 3)
        {

            if (_playerSelectButNum == 1)
            {
                //玩家選 大 
                if (dice_01 == 1)
                    dice_01 = dice_01 + 1;

                int rann2to13 = UnityEngine.Random.Range(8, 13);
                int dice_02 = rann2to13 - dice_01;

                if (dice_02 > 6)
                    dice_02 = 6;

                this._diceOne.setResultNum(dice_01);
                this._diceOne.followingPath(_hitTablePosForDiceOne, ranTableTime[0]);

                this._diceTwo.setResultNum(dice_02);
                this._diceTwo.followingPath(_hitTablePosForDiceTwo, ranTableTime[1]);
            }
            else if (_playerSelectButNum == 2)
            {
                //玩家選 小
                if (dice_01 == 6)
                    dice_01 = dice_01 - 1;

                int dice_02 = UnityEngine.Random.Range(1, 7);
                if (dice_01 + dice_02 > 6)
                    dice_02 = 6 - dice_01;

                this._diceOne.setResultNum(dice_01);
                this._diceOne.followingPath(_hitTablePosForDiceOne, ranTableTime[0]);

                this._diceTwo.setResultNum(dice_02);
                this._diceTwo.followingPath(_hitTablePosForDiceTwo, ranTableTime[1]);
            }



        }
        else if (_isWin == 1)
        {

            if (_playerSelectButNum == 1)
            {
                //玩家選 大 
                if (dice_01 == 6)
                    dice_01 = dice_01 - 1;

                int dice_02 = UnityEngine.Random.Range(1, 7);
                if (dice_01 + dice_02 > 6)
                    dice_02 = 6 - dice_01;

                this._diceOne.setResultNum(dice_01);
                this._diceOne.followingPath(_hitTablePosForDiceOne, ranTableTime[0]);

                this._diceTwo.setResultNum(dice_02);
                this._diceTwo.followingPath(_hitTablePosForDiceTwo, ranTableTime[1]);
            }
            else if (_playerSelectButNum == 2)
            {
                //玩家選 小
                if (dice_01 == 1)
                    dice_01 = dice_01 + 1;

                int rann2to13 = UnityEngine.Random.Range(8, 13);
                int dice_02 = rann2to13 - dice_01;

                if (dice_02 > 6)
                    dice_02 = 6;

                this._diceOne.setResultNum(dice_01);
                this._diceOne.followingPath(_hitTablePosForDiceOne, ranTableTime[0]);

                this._diceTwo.setResultNum(dice_02);
                this._diceTwo.followingPath(_hitTablePosForDiceTwo, ranTableTime[1]);

            }

        }
        else if (_isWin == 2)
        {
            // A draw shows a total of exactly 7; die one from 1 to 6 keeps die two from 6 to 1.
            int dice_02 = 7 - dice_01;

            this._diceOne.setResultNum(dice_01);
            this._diceOne.followingPath(_hitTablePosForDiceOne, ranTableTime[0]);

            this._diceTwo.setResultNum(dice_02);
            this._diceTwo.followingPath(_hitTablePosForDiceTwo, ranTableTime[1]);

        }

    }


    //設置彈跳位置
    void setHitTableWay(int _way)
    {

        if (_way == 0)
        {
            //骰子1  彈跳 2 種 第 4  重置
            this._hitTablePosForDiceOne[4, 0] = new Vector3(91, 107, 0);   //center

            //右路徑
            this._hitTablePosForDiceOne[4, 1] = new Vector3(50, 112, 0);
            this._hitTablePosForDiceOne[4, 2] = new Vector3(10, 111, 0);

            //骰子2   彈跳 2 種
            this._hitTablePosForDiceTwo[4, 0] = new Vector3(97, 95, 0);   //center
            //右路徑
            this._hitTablePosForDiceTwo[4, 1] = new Vector3(135, 35, 0);
            this._hitTablePosForDiceTwo[4, 2] = new Vector3(188, 8, 0);



        }
        else if (_way == 1)
        {

            //骰子1  彈跳 2 種 第 4  重置
            this._hitTablePosForDiceOne[4, 0] = new Vector3(91, 107, 0);   //center

            //左路徑
            this._hitTablePosForDiceOne[4, 1] = new Vector3(0, 124, 0);
            this._hitTablePosForDiceOne[4, 2] = new Vector3(-5, 132, 0);

            //骰子2   彈跳 2 種
            this._hitTablePosForDiceTwo[4, 0] = new Vector3(97, 95, 0);   //center

            //左路徑
            this._hitTablePosForDiceTwo[4, 1] = new Vector3(115, 75, 0);
            this._hitTablePosForDiceTwo[4, 2] = new Vector3(143, 59, 0);

        }

    }

    //設置彈跳時間
    float[] setHitTableTime(int _way)
    {
        float[] _time = new float[2];
        if (_way == 0)
        {
            _time[0] = 0.2f;    //骰子1 右邊路徑 ，快
            _time[1] = 0.4f;  //骰子2 右邊路徑，慢
        }
        else if (_way == 1)
        {
            _time[0] = 0.4f;  //骰子1 左邊路徑，慢
            _time[1] = 0.2f;    //骰子2 左邊路徑，快
        }

        return _time;
    }

    //3.2 出現Title
    private void MiddleTitleAni(TweenEvent data)
    {
        // Unboxes the result code that playGambleAnim attached to the callback.
        int _winState = (int)data.parms[0];   //轉換字型狀況

        setMiddleTitle(_winState);  //設置Title
    }

    //3.3 結束
    private void resetAni()
    {
        // Must run before _isFinal is cleared, because resetGameSet reads the flag to choose
        // between final mode and open mode.
        resetGameSet(); //重置

        _isFinal = false;
        if (_isWin == 1)    //輸了
        {

            if (cs_player_self_data.getInstance.table_Info.game_id == GameID.Luckey777
             || cs_player_self_data.getInstance.table_Info.game_id == GameID.Golden)
            {
                cs_nineSquare_main.getInstance.getNguiNineSquareMenu.setWinNum(_bank);

                GameStateSubject.Instance.SubjectNotify(GameStateObs.GS_GAME_SLOTS_STATE_OVER, null);
            }
            else
            {
                cs_5Poker_main.getInstance.setGambleBtn(false);
                cs_5Poker_main.getInstance.closeControl();
                cs_5Poker_main.getInstance.setStartBtn(false);
                cs_5Poker_main.getInstance.setUIWinCoin(_bank);
            }

            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
            cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.AUDIO_SLOT_GAME);


            Transitions("Out");
        }
    }

    //3.4 後續重置
    private void resetGameSet()
    {
        //tween後 要reset， tmp才能飛
        _isThanTitle.gameObject.GetComponent<TweenPosition>().ResetToBeginning();



        _playerSelectButNum = -1;   //玩家選擇數字 重置
        _diceOne.reset();
        _diceTwo.reset();

        _show_word.SetActive(false);
        _btn_1.SetActive(true);
        _btn_2.SetActive(true);

        // After a final round only Collect stays clickable: both choice buttons are greyed and
        // lose their colliders. Otherwise the prompt, the arrows and all three buttons come back.
        if (_isFinal)
        {
            setButtonFinishState(false);
            _btn_collect.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            _clickTxt.SetActive(true);

            //開箭頭
            _arrowTitle[0].enabled = true;
            _arrowTitle[1].enabled = true;
            setButtonState(true);
        }


        // Re-opens click handling in V_OnNguiWndEvent.
        state = STATE_Nothing;
    }

    #endregion

    #region 外部動作

    //設置 Button 反灰
    public void setButtonState(bool is_enabled)
    {
        // Toggles only the colliders of both choice buttons and Collect; their look is unchanged.
        GameObject[] _btnList = new GameObject[3] { _btn_1, _btn_2, _btn_collect };
        for (int i = 0; i < _btnList.Length; i++)
        {
            _btnList[i].GetComponent<BoxCollider>().enabled = is_enabled;
        }
    }

    //設置樣式的反灰
    public void setButtonFinishState(bool is_enabled)
    {
        // Greys both choice buttons to half brightness whatever is_enabled is; only the colliders
        // follow the argument. initGame restores the white colour.
        GameObject[] _btnList = new GameObject[2] { _btn_1, _btn_2 };
        for (int i = 0; i < _btnList.Length; i++)
        {
            _btnList[i].transform.Find("Background").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            _btnList[i].transform.Find("SpriteTitle").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            _btnList[i].GetComponent<BoxCollider>().enabled = is_enabled;
        }
    }

    //切換 大 / 小 按鈕
    public void setSelectButton(bool is_active)
    {
        _btn_1.SetActive(is_active);
        _btn_2.SetActive(is_active);
    }

    //Middle TitleAni
    public void setMiddleTitle(int IsWin)
    {
        // Chinese and Simplified map to "tw", Thailand to "th", and everything else to "us", as
        // the suffix of the sprite names.
        string language = "tw";
        if (Localization.language == "Chinese" || Localization.language == "Simplified")
        {
            language = "tw";
        }
        else if (Localization.language == "Thailand")
        {
            language = "th";
        }
        else
        {
            language = "us";
        }

        // The comparison title shows the total the dice actually showed. On a win it matches the
        // choice ("bt7" for bigger, "SmallerThan7" for smaller); on a loss it is the opposite.
        if (IsWin == 3)
        {
            if (this._playerSelectButNum == 1)
            {
                this._isThanTitle.spriteName = "vpk_bt7_txt_" + language;
                this._isThanTitle.gameObject.GetComponent<TweenPosition>().Play(true);
                this._isWinTitle.spriteName = "vpk_youwin_" + language;
            }
            else if (this._playerSelectButNum == 2)
            {
                this._isThanTitle.spriteName = "vpk_SmallerThan7_" + language;
                this._isThanTitle.gameObject.GetComponent<TweenPosition>().Play(true);
                this._isWinTitle.spriteName = "vpk_youwin_" + language;
            }
        }
        else if (IsWin == 1)
        {
            if (this._playerSelectButNum == 1)
            {

                this._isThanTitle.spriteName = "vpk_SmallerThan7_" + language;
                this._isThanTitle.gameObject.GetComponent<TweenPosition>().Play(true);
                this._isWinTitle.spriteName = "vpk_youlose_txt_" + language;

            }
            if (this._playerSelectButNum == 2)
            {

                this._isThanTitle.spriteName = "vpk_bt7_txt_" + language;
                this._isThanTitle.gameObject.GetComponent<TweenPosition>().Play(true);
                this._isWinTitle.spriteName = "vpk_youlose_txt_" + language;
            }
        }
        else if (IsWin == 2)
        {
            // A draw uses the "sp" comparison sprite and the draw-game title whatever the choice
            // was.
            this._isThanTitle.spriteName = "vpk_sp_txt_" + language;
            this._isThanTitle.gameObject.GetComponent<TweenPosition>().Play(true);
            this._isWinTitle.spriteName = "vpk_drawgame_" + language;
        }
        this._isThanTitle.MakePixelPerfect();
        this._isWinTitle.MakePixelPerfect();
        this._show_word.SetActive(true);

        // The labels scroll to the values playGame set, so on a loss both count down to 0.
        this._label_bank.GetComponent<cs_scroll_value>().PlayScrollValue(_bank, 1);
        this._label_win.GetComponent<cs_scroll_value>().PlayScrollValue(_win, 1);
    }

    //設置歷史的信號
    public void setHistoyrTitle()
    {
        string language = "tw";
        // Only "tw" and "us" exist here, so Thailand gets the "us" history sprites.
        if (Localization.language == "Chinese" || Localization.language == "Simplified")
        {
            language = "tw";
        }
        else
        {
            language = "us";
        }

        //和局
        if (this._isWin == 2)
        {
            this._histroyTmp[this._number].spriteName = "vpk_history_T_" + language;
            this._histroyTmp[this._number].MakePixelPerfect();
        }
        else
        {
            // Reads the title setMiddleTitle just set, so this callback must run after
            // MiddleTitleAni in the sequence.
            string[] _isThank = (this._isThanTitle.spriteName.Split('_'));
            if (_isThank[1].Equals("bt7"))
            {
                this._histroyTmp[this._number].spriteName = "vpk_history_B_" + language;
                this._histroyTmp[this._number].MakePixelPerfect();
            }

            else if (_isThank[1].Equals("SmallerThan7"))
            {
                this._histroyTmp[this._number].spriteName = "vpk_history_S_" + language;
                this._histroyTmp[this._number].MakePixelPerfect();
            }
        }
        // Enabling the tween starts the slot's fade-in. initGame rewinds and disables these tweens
        // again for the next session.
        this._histroyTmp[this._number].gameObject.GetComponent<TweenAlpha>().enabled = true;
    }

    #endregion
}

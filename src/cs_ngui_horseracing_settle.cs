/*
 * Builds and runs the settlement screen shown after a horse race. V_Create binds the panel's
 * widgets and copies the odds and bets tables. ShowResult is then called from outside: it reads
 * the finishing order from RacingMgr, adds one grid row per paying single or pair bet, shows the
 * lottery numbers, picks a coin effect and sound by how large the win is, adds any star or jackpot
 * prize to the round total and reports that total through GambleData.Settlement. fixedUpdate must
 * be pumped each frame. On an ordinary result it counts down to the betting scene, and it stops
 * the coin particles when their timers run out. The _isChangeToGambleScene flag is shared by the
 * countdown and the button handlers, so the scene change or return request is sent only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

using Game.Core.Common;
using Game.Core.Data;
using Game.Gamble;

//======================================================================//
///
/// <summary>
/// This Scroipt is the Ngui View Panel of SettlementResult Pgae.
/// 
/// 這個腳本是賽馬的結算視窗畫面。
/// </summary>
///
//======================================================================//


public class cs_ngui_horseracing_settle : cs_ngui_base
{

    /// <summary>
    /// Read in V_Create and read again in ShowResult, so the lottery branch always uses
    /// GambleData's value at the time the result is shown.
    /// </summary>
    public LotteryType lotteryType;

    /// <summary>
    /// Found by type in V_Create; ShowResult and JpNumberPrint read its ranking, which lists horse
    /// numbers by finishing place.
    /// </summary>
    private RacingMgr _racingMgr;
    private RacingSoundBase _racingSound;

    //Ngui Component
    [SerializeField] UIGrid _detailGrid;

    [SerializeField] UILabel _jpMoneyWin;   //JP獎金顯示
    [SerializeField] UILabel _totalWin;     //Total遊戲獲勝金額顯示
    [SerializeField] UILabel _jpLabel;      //JP獎金Label
    [SerializeField] UILabel _bigWinLabel;  //大獎提示文字Label
    [SerializeField] UILabel _totalWinNoBetLabel;//本局無下注提示文字Label

    //GameObject
    [SerializeField] GameObject[] _printDetail = new GameObject[3]; //0為 各個獲勝名次 Prefab、1為 各個獲勝二名次之組合 Prefab、2為 JP獎金贏得五個號碼的顯示

    [SerializeField] GameObject _coin_Burst;    //出錢特效
    [SerializeField] GameObject _btnEnd;        //離開結算畫面
    [SerializeField] GameObject _btnPostFB;     //發佈到FB貼文按鈕
    [SerializeField] GameObject _btnPostLine;   //發佈到Line貼文按鈕

    [SerializeField] GameObject _groupCountDown;//倒數計時群組
    [SerializeField] UISprite _bigTitle;        //大獎抬頭
    [SerializeField] UISprite _finalCountDown;  //顯示最終倒數數字
    
    /// <summary>
    /// V_Create binds index 0 to the middle anchor, 1 to the left and 2 to the right; RepositionBtn
    /// depends on that order.
    /// </summary>
    [SerializeField] Transform[] _btnAnchors = new Transform[3];//遊戲三個錨點

    [SerializeField] Transform _lotteryParent;    //抽籤號碼字串轉儲位置

    [SerializeField] ParticleSystem _coinFall;       //噴錢特效
    [SerializeField] ParticleSystem _coinHeap;       //錢堆特效
    /// <summary>
    /// showScreenPostImage adds 2 seconds to this, so the screenshot is taken 3.5 seconds after the
    /// result appears.
    /// </summary>
    const float SCREENSHOT_WAIT_SECOND = 1.5f;       //等候一定時間StreenShot
    /// <summary>
    /// Start speeds are written to a particle system's main module in ShowResult; a higher value is
    /// used for a larger win tier.
    /// </summary>
    const float COIN_START_SPEED_BURST = 0.22f;
    const float COIN_START_SPEED_BIG = 0.13f;
    const float COIN_START_SPEED_MID = 0.05f;
    const float COIN_START_SPEED_SMALL = 0.01f;
    /// <summary>
    /// Fall durations are the thresholds that fixedUpdate compares with the fall system's elapsed
    /// time; zero means the fall is never stopped by the timer.
    /// </summary>
    const float COIN_FALL_DURATION_BURST = 0f;
    const float COIN_FALL_DURATION_BIG = 5f;
    const float COIN_FALL_DURATION_MID = 4f;
    const float COIN_FALL_DURATION_SMALL = 3f;
    const float COIN_FALL_DURATION_MICRO = 2f;

    //Data
    public List<int> LotteryNum;

    
    /// <summary>
    /// Snapshot of RacingMgr.ranking taken in ShowResult; index 0 is the winner and the Check
    /// methods walk it by place.
    /// </summary>
    List<int> ranking;

    /// <summary>
    /// Local copies filled in V_Create. A single-horse entry is keyed by the horse number as a
    /// string, and a pair is keyed by GambleData.CombineKey. The Check and Print methods index
    /// these directly, so a missing key throws.
    /// </summary>
    Dictionary<string, double> odds = new Dictionary<string, double>();
    Dictionary<string, double> bets = new Dictionary<string, double>();

    //ExtraData
    double totalWin;
    /// <summary>
    /// The bet unit from GambleData; the Bingo_Three bonus is five times this.
    /// </summary>
    int betsValue;

    public const float SETTLE_INIT_COUNTDOWN = 5f; //顯示畫面時間倒數5秒

    /// <summary>
    /// Seconds left before the automatic move to the betting scene; fixedUpdate counts it down only
    /// while _bigWin is false.
    /// </summary>
    float Timer;

    /// <summary>
    /// Set per win tier in ShowResult; fixedUpdate stops the fall once the system's time passes it,
    /// and zero disables the stop.
    /// </summary>
    float _coinFallTime;    //噴錢時間計時
    float _coinHeapTime;    //錢幣堆積時間

    /// <summary>
    /// Set by whichever path first leaves the screen (End, FB or the timeout), so action 60 or the
    /// scene load is issued at most once.
    /// </summary>
    bool _isChangeToGambleScene = false;
    /// <summary>
    /// ShowResult writes this field directly to stop the countdown without showing buttons; writing
    /// IsBigWin later lays the buttons out.
    /// </summary>
    bool _bigWin;           //是否有大獎

    /// <summary>
    /// Bet unit times five, e.g. a bet value of 200 gives 1000; ShowResult shows it and adds it to
    /// totalWin for Bingo_Three.
    /// </summary>
    int BingoFour;          //中三星彩 = 下注值的5倍
  
    /// <summary>
    /// Passes false, false to the base, names the panel prefab, turns off pixel-perfect scaling and
    /// registers with GameStateObs for callbacks.
    /// </summary>
    public cs_ngui_horseracing_settle()
        : base(false, false)
    {
        _prefabName = "inGameHorseRacing/panel_settle";
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    /// <summary>
    /// The getter has no side effects; the setter shows the End button in both cases, shows FB only
    /// for a big win, always hides Line, and then re-anchors whichever buttons are visible.
    /// </summary>
    bool IsBigWin 
    {
        get{ return _bigWin; }

        set {
            _bigWin = value;

            if (_bigWin)//true | trun to screen screenShot and ShowPost
            {
                _btnEnd.SetActive(true);
                _btnPostFB.SetActive(true);
                _btnPostLine.SetActive(false);
            }
            else
            {
                _btnEnd.SetActive(true);
                _btnPostFB.SetActive(false);
                _btnPostLine.SetActive(false);
            }

            RepositionBtn();
        }
    }

    /// <summary>
    /// Returns before formatting when DEBUG is off, so the format string and arguments cost nothing
    /// in normal builds.
    /// </summary>
    void DebugLog(string fmt, params object[] args) 
    {
        if (!GameConfig.DEBUG) return;
        Debug.Log(string.Format(fmt, args));
    }

    
    /// <summary>
    /// Runs before ShowResult. It must bind every widget that ShowResult, fixedUpdate and the click
    /// handler use, and it hides all three buttons until IsBigWin's setter runs.
    /// </summary>
    protected override void V_Create()
    {
        //初始化倒數計時
        Timer = SETTLE_INIT_COUNTDOWN;

        _racingSound    = DataContainerManager.Instance.GetRacingSound();
        _racingMgr      = UnityEngine.Object.FindObjectOfType<RacingMgr>();


        LotteryNum = GambleData.Instance.GetLotteryNum();
        betsValue = GambleData.Instance.GetBetValue();                      //下注值
        lotteryType = GambleData.Instance.GetLotteryType();

        _detailGrid = bindGameObject("ScrollView/Grid").GetComponent<UIGrid>();

        _jpMoneyWin = bindLabel("ForegroundPanel/Group_JpWin/Label_JpMoney");
        _totalWin = bindLabel("Group_TotalWin/Label_TotalWin");
        _jpLabel = bindLabel("ForegroundPanel/Group_JpWin/Label_JpNotWin");
        _bigWinLabel = bindLabel("Group_BigTitle/Label_BigWinTitle");
        _totalWinNoBetLabel = bindLabel("Group_TotalWin/Label_TotalWinText");

        _coin_Burst = bindGameObject("Group_CoinEffect/Group_CoinBurst");

        _printDetail[0] = bindGameObject("ScrollView/Group_FirstWinSample");
        _printDetail[1] = bindGameObject("ScrollView/Group_SecondWinSample");
        _printDetail[2] = bindGameObject("ForegroundPanel/Group_JpWin/Sprite_Icon_Jp");

        _btnEnd = bindGameObject("ForegroundPanel/Btn_End");
        _btnPostFB = bindGameObject("ForegroundPanel/Btn_PostFB");
        _btnPostLine = bindGameObject("ForegroundPanel/Btn_PostLine");

        _groupCountDown = bindGameObject("Group_TimeCountDown");
        _bigTitle = bindSprite("Group_BigTitle/Sprite_T_BigTitle");
        _finalCountDown = bindSprite("Group_TimeCountDown/CountDownNum");

        // Children of this group are indexed by lottery position in JpNumberPrint, so it needs at
        // least as many children as LotteryNum has entries.
        _lotteryParent = _panelGameObj.transform.Find("ForegroundPanel/Group_JpWin/Group_Ranking").GetComponent<Transform>();

        _btnAnchors[0] = _panelGameObj.transform.Find("ForegroundPanel/Anchor/Anchor_mid").GetComponent<Transform>();
        _btnAnchors[1] = _panelGameObj.transform.Find("ForegroundPanel/Anchor/Anchor_left").GetComponent<Transform>();
        _btnAnchors[2] = _panelGameObj.transform.Find("ForegroundPanel/Anchor/Anchor_right").GetComponent<Transform>();

        _coinFall = _panelGameObj.transform.Find("Group_CoinEffect/Group_CoinBurst").GetComponent<ParticleSystem>();
        _coinHeap = _panelGameObj.transform.Find("Group_CoinEffect/Group_CoinBurst/Group_Coin").GetComponent<ParticleSystem>();

        // Starts with the picture title shown and the text title hidden;
        // SetWinLabelTitalMsgAndActive swaps them.
        _bigTitle.gameObject.SetActive(true);
        _bigWinLabel.gameObject.SetActive(false);

        _printDetail[2].SetActive(false);

        BingoFour = betsValue * 5;

        _btnEnd.SetActive(false);
        _btnPostFB.SetActive(false);
        _btnPostLine.SetActive(false);

        //複製odds，避免被更改
        foreach(KeyValuePair<string, double> kvp in GambleData.Instance.odds)
        {
            odds.Add(kvp.Key, kvp.Value);
        }

        //複製下注投注情況，避免被更改
        foreach(KeyValuePair<string, double> kvp in GambleData.Instance.bets)
        {
            bets.Add(kvp.Key, kvp.Value);
        }
    }


    /// <summary>
    /// Every click returns true. End, and FB without a Facebook login, both send action 60 once. FB
    /// with publish permission posts the screenshot before sending it. FB without permission only
    /// requests it, so the player can press FB again.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btnEnd))
            {
                if (!_isChangeToGambleScene)
                {
                    _isChangeToGambleScene = true;
                    
                    //回到翻牌，由第三段回到第一段
                    cs_net_sender.getInstance.sendClientAction(60, 0, 0);
                    
                }
            }
            else if (e.fromGameObj.Equals(_btnPostFB))

            {
                // Returned from cs_main's getter and used for the Facebook login check, the
                // permission check and the post.
                cs_game_social _gameSocial = cs_main.getInstance.getCsGs;
                
                if (!_gameSocial.isFacebookLogin()) {
                    
                    if (!_isChangeToGambleScene)
                    {
                        _isChangeToGambleScene = true;

                        //回到翻牌，由第三段回到第一段
                        cs_net_sender.getInstance.sendClientAction(60, 0, 0);
                        
                    }
                    return true;
                }
                
                //已經登入，如果有啟用發貼FB權限，在進行下一動，否則要求發貼權限
                if (_gameSocial.checkPublishPermissions())
                {
                    
                    _gameSocial.postImageToSN();
                    if (!_isChangeToGambleScene)
                    {
                        _isChangeToGambleScene = true;

                        //回到翻牌，由第三段回到第一段
                        cs_net_sender.getInstance.sendClientAction(60, 0, 0);
                        
                    }
                }
                else
                {
                    // No action 60 is sent on this path, so the screen stays open and the
                    // countdown stays stopped on a big win.
                    _gameSocial.LogInWithPublishPermissions();
                }

            }
        }
        return true;
    }

    /// <summary>
    /// Shows or hides the whole panel object.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Timer is decreased by Time.deltaTime, so it counts real frame time wherever this is called.
    /// The sprite name uses the floor of Timer; for example, 4.3 seconds shows "hourse_time_4".
    /// </summary>
    public void fixedUpdate()
    {
        if (!IsBigWin)
        {
            Timer -= Time.deltaTime;
            _finalCountDown.spriteName = "hourse_time_" + Mathf.Floor(Timer);
            // Once Timer reaches zero, the next scene is set and loaded once; the flag stops this
            // block from reloading on later frames.
            if (Timer <= 0)
            {
                if(!_isChangeToGambleScene)
                {
                    _isChangeToGambleScene = true;
                    
                    cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
                    cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                }
            }
        }

        // _coinHeapTime is 3 after ShowResult, so the heap freezes three seconds into its play
        // time.
        if (_coinHeap.isPlaying && _coinHeap.time > _coinHeapTime)
        {
            _coinHeap.Pause();  //錢幣堆積特效持續一段時間後就靜止住
            Debug.Log("heap pause");
        }

        // The nonzero check keeps the Bingo_five burst, which sets the time to 0, running. Turning
        // loop off before Stop lets the emitted coins finish falling.
        if (_coinFall.isPlaying && _coinFall.time > _coinFallTime && _coinFallTime != 0)
        {
            ParticleSystem.MainModule coinFallLoop = _coinFall.main;
            coinFallLoop.loop = false;
            _coinFall.Stop(false);   //掉幣特效持續一段時間後就停止
            // Raises the threshold to 20 seconds, so this branch cannot fire again until the
            // system's time passes that.
            _coinFallTime = 20f;
            Debug.Log("fall stop");
            
        }

    }

    /// <summary>
    /// This Method to ShowResult.
    /// 
    /// 顯示結果視窗視界的方法。
    /// </summary>
    public void ShowResult()
    {
        // Call once after the race ends and after V_Create. The order is: detail rows, lottery
        // label, lottery numbers, effect tier, total and Settlement, then buttons.
        if (GameConfig.DEBUG) Debug.LogWarning("----顯示結果視窗----");

        bool isDoubleOdds = false;
        totalWin = 0;

        ranking = _racingMgr.ranking;           //排名

        GambleData _gambleData = GambleData.Instance;

        //Get language
        string _getLanguage = Localization.language;
        string _language = string.Empty;
        // Only these two Localization language names pick the "tw" title sprites; any other
        // language uses "us".
        if (_getLanguage == "Chinese" || _getLanguage == "Simplified")
        {
            _language = "tw";
        }
        else
        {
            _language = "us";
        }

        // Each mode prints rows with a nonzero bet first (isZero false), then zero-bet rows
        // (isZero true). Normal and DoubleOdds list the winner and the top-two pair. GodHorse
        // lists the top six and five pairs. DoubleLine lists the top two and the pairs among the
        // top three.
        switch (_gambleData.racingType){     //玩家下的遊戲賽道種類，大標題依種類有所不同
            case GambleData.RacingType.Normal:
                _bigTitle.spriteName = "hourse_payout_result_"+_language; //得獎名次
                _bigTitle.MakePixelPerfect();

                CheckFirstWinBets(1, false, isDoubleOdds);       //普通賽馬玩法
                CheckSecondWinBets(2, false, isDoubleOdds);
                CheckFirstWinBets(1, true, isDoubleOdds);
                CheckSecondWinBets(2, true, isDoubleOdds);
                

                break;

            case GambleData.RacingType.GodHorse:
                _bigTitle.spriteName = "hourse_payout_result_"+_language; //得獎名次
                _bigTitle.MakePixelPerfect();

                CheckFirstWinBets(6, false, isDoubleOdds);       //神馬賽馬玩法
                CheckSecondWinBets(6, false, isDoubleOdds);
                CheckFirstWinBets(6, true, isDoubleOdds);
                CheckSecondWinBets(6, true, isDoubleOdds);
                

                break;

            case GambleData.RacingType.DoubleLine:
                _bigTitle.spriteName = "hourse_payout_atff_"+_language;//fifi，得獎名次
                _bigTitle.MakePixelPerfect();

                CheckFirstWinBets(2, false, isDoubleOdds);       //FI對決賽馬玩法
                CheckSecondWinBets(3, false, isDoubleOdds);
                CheckFirstWinBets(2, true, isDoubleOdds);
                CheckSecondWinBets(3, true, isDoubleOdds);


                break;

            case GambleData.RacingType.DoubleOdds:
                _bigTitle.spriteName = "hourse_payout_double_"+_language;  //一擲千金結算畫面
                _bigTitle.MakePixelPerfect();
                // Set before the Check calls in this case, so only DoubleOdds rows show the badge
                // and twice the win.
                isDoubleOdds = true;

                CheckFirstWinBets(1, false, isDoubleOdds);       //一擲千金賽馬玩法
                CheckSecondWinBets(2, false, isDoubleOdds);
                CheckFirstWinBets(1, true, isDoubleOdds);
                CheckSecondWinBets(2, true, isDoubleOdds);

                break;
        }

        lotteryType     = GambleData.Instance.GetLotteryType();

        if (GameConfig.DEBUG)
            Debug.Log("lotteryType: " + lotteryType);
        // The None and Bingo_None cases right-align text in a 494-wide label and clear the money
        // text. Bingo_Three left-aligns in 159 so the bonus fits beside it.
        switch (lotteryType)                    //依中獎類別依賠償不同而不同的顯示及增加額外獎金
        {
            case LotteryType.None:
                _jpLabel.text = Localization.Get("42076", true);//無中獎
                _jpLabel.alignment = NGUIText.Alignment.Right;
                _jpLabel.width = 494;
                _jpMoneyWin.text = null;

                break;

            case LotteryType.Bingo_None:
                _jpLabel.text = Localization.Get("42075", true);
                _jpLabel.alignment = NGUIText.Alignment.Right;
                _jpLabel.width = 494;
                _jpMoneyWin.text = null;

                break;

            case LotteryType.Bingo_Three:
                _jpLabel.text = "中三星彩";
                _jpLabel.alignment = NGUIText.Alignment.Left;
                _jpLabel.width = 159;
                    
                    _jpMoneyWin.text = BingoFour.ToString();
                    //addtoTotal
                    totalWin += BingoFour;

                break;

            case LotteryType.Bingo_five:
                //中五星那個部分先清空
                _jpLabel.text = null;

                break;

        }

        // Runs for every result; it hides the number group when the player holds no lottery
        // number.
        JpNumberPrint();  //號碼開米

        UISprite btnSprite = _btnEnd.transform.GetChild(0).GetComponent<UISprite>();
        if (btnSprite == null)
        {
            Debug.Log("no sp");
        }


        //初始化特效，播放前應讓特效處於一個暫停的狀態
        _coinHeapTime = 3f;

        // This module belongs to _coinHeap, so the startSpeed values below are written to the heap
        // system even though _coinFall is the one that plays.
        ParticleSystem.MainModule _coinFallMain = _coinHeap.main;

        //print money info
        if (lotteryType == LotteryType.Bingo_five)
        {
            _bigTitle.spriteName = "hourse_payout_bigwin";
            _bigTitle.MakePixelPerfect();

            _coinFallTime = 0f;
            _coinFallMain.startSpeed = COIN_START_SPEED_BURST;  //讓掉幣變慢
            _coinFall.Play(true);                           //噴錢最大爆發

            // Sets the field, not the property, so the countdown stops but the buttons stay hidden
            // until showScreenPostImage runs the setter.
            _bigWin = true;         //先設true讓倒數數字不跑數
            _finalCountDown.spriteName = string.Empty;

            if (_racingSound)
                _racingSound.PlaysprayMoneySoundSound();

            double bigMoney = _gambleData.starWinMoney;
            _jpMoneyWin.text = GMethod.conversionCashPoint(bigMoney, 3, ",");

            //add to total
            totalWin += bigMoney;

        }
        else if (_gambleData.jpWinMoney != 0)    //targetWin為本場JP獎金
        {
            _bigTitle.spriteName = "hourse_payout_jackpot";
            _bigTitle.MakePixelPerfect();

            double jpMoney = _gambleData.jpWinMoney;
            //add to total
            totalWin += jpMoney;

            _bigWin = true;         //先設true讓倒數數字不跑數
            _finalCountDown.spriteName = string.Empty;

            JpMoneyPrint(jpMoney);
        }
        else if (_gambleData.GetTotal(ranking) == 0 && _gambleData.GetTotalBetMoney() != 0)
        {
            if (_racingSound)
                _racingSound.PlaynoWinSound();
        }
        else if (_gambleData.GetTotal(ranking) !=0 )
        {
            // Tiers are multiples of the bet value. With a bet of 100, a total of 1200 is more
            // than 8 times but at most 15 times, so it takes the small tier with a 3-second fall.
            if (_gambleData.GetTotal(ranking) <= Convert.ToUInt64(_gambleData.GetBetValue()) * 8)
            {
                _coinFallTime = COIN_FALL_DURATION_MICRO;
                // Play(false) starts only the fall system itself, not its children, for the
                // smallest tier.
                _coinFall.Play(false);                           //噴錢短暫爆發
                if (_racingSound)
                    _racingSound.PlaySmallWinSound();
            }
            else if (_gambleData.GetTotal(ranking) <= Convert.ToUInt64(_gambleData.GetBetValue()) * 15)
            {
                _coinFallTime = COIN_FALL_DURATION_SMALL; //持續一段時間後就停止
                _coinFallMain.startSpeed = COIN_START_SPEED_SMALL;  //讓掉幣變慢
                _coinFall.Play(true);                           //噴錢爆發
                if (_racingSound)
                    _racingSound.PlaysprayMoneySoundSound();
            }
            else if (_gambleData.GetTotal(ranking) <= Convert.ToUInt64(_gambleData.GetBetValue()) * 30)
            {
                _coinFallTime = COIN_FALL_DURATION_MID; //持續一段時間後就停止
                _coinFallMain.startSpeed = COIN_START_SPEED_MID;  //讓掉幣慢一點
                _coinFall.Play(true);                           //噴錢爆發
                if (_racingSound)
                    _racingSound.PlaysprayMoneySoundSound();
            }
            else if (_gambleData.GetTotal(ranking) > Convert.ToUInt64(_gambleData.GetBetValue()) * 30)
            {
                _coinFallTime = COIN_FALL_DURATION_BIG; //持續一段時間後就停止
                _coinFallMain.startSpeed = COIN_START_SPEED_BIG;  //讓掉幣慢一點
                _coinFall.Play(true);                           //噴錢最大爆發

                _finalCountDown.spriteName = string.Empty;
                if (_racingSound)
                    _racingSound.PlaysprayMoneySoundSound();
            }

        }

            // Big-win rounds hide the countdown because fixedUpdate will not run it.
            if (_bigWin)
            _groupCountDown.SetActive(false);
        else
            _groupCountDown.SetActive(true);

       
        if (lotteryType == LotteryType.Bingo_Three)
        {
            //打開中三星字串觀嗎
            if (_gambleData.racingType == GambleData.RacingType.Normal)
            {
                SetWinLabelTitalMsgAndActive("恭喜!!中三星彩啦!!");
            }
        }

        
        // Added after the lottery, star and jackpot amounts, so totalWin is the whole round payout
        // sent to Settlement.
        totalWin += _gambleData.GetTotal(ranking);

        //回報遊戲主體叫用資料變數
        _gambleData.Settlement(totalWin);

        if (GameConfig.DEBUG) Debug.LogWarning("最後金額 = " + totalWin);

        //一定會跑數動畫，除非本場無押注
        if (_gambleData.GetTotalBetMoney()!= 0)
        {
            TotalWinNumPrint(totalWin);
        }
        else
        {
            //沒下注所以秀出為零
            _totalWin.text = string.Empty;
            _totalWinNoBetLabel.text = "本場無押注";
        }
        
        
        //顯示btn條件：有大獎
        if (_bigWin)
        {
            //顯示結算畫面3.5秒後截圖分享
            showScreenPostImage();
        }
        else
        {
            //1.顯示結算畫面後，會倒數5秒後才有btn
            //1.未倒數完成前onclick也是無效果的
            //2.需要倒數完後就會回到1
            //isBigWin = setter才是顯示btn，飛到1
            IsBigWin = _bigWin;

        }
    }

    /// <summary>
    /// The HOTween sequence is auto-killed when done. It waits 3.5 seconds, takes and posts the
    /// screenshot, waits 0.5 seconds more, then shows the buttons.
    /// </summary>
    private void showScreenPostImage()
    {
        Sequence s = null;
        s = new Sequence(new SequenceParms().AutoKill(true));
        s.AppendInterval(SCREENSHOT_WAIT_SECOND + 2f);            //結算畫面顯示一定時間(1.5秒)後再截圖，再等候大獎特效時間(2秒)實際為3.5秒
        s.AppendCallback(screenPostImage);                          //執行截圖分享議程
        s.AppendInterval(0.5f);
        s.AppendCallback(showBtnEnable);                            //0.5秒

        s.Play();
    }

    private void screenPostImage()
    {
        cs_main.getInstance.getCsGs.screenPostImage();
    }

    /// <summary>
    /// _bigWin is true on this path, so the setter shows End and FB, and RepositionBtn takes its
    /// two-button branch.
    /// </summary>
    private void showBtnEnable()
    {
        IsBigWin = _bigWin;
    }

    /// <summary>
    /// Swaps the title sprite for a text banner; ShowResult uses this only for Bingo_Three in
    /// Normal mode.
    /// </summary>
    private void SetWinLabelTitalMsgAndActive(string msg)
    {
        _bigWinLabel.text = msg;
        _bigWinLabel.gameObject.SetActive(true);
        _bigTitle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clones the single-horse row prefab as the last grid child. Child 0 is the horse sprite,
    /// child 1 the stake, child 2 the odds, child 3 the win and child 6 the double badge. The bet
    /// and odds lookups throw if the horse has no key.
    /// </summary>
    void Print_FirstWin(int _f,  bool isDoubleOdds)    //ONE組合
    {
        GameObject _printObj_First = UnityEngine.Object.Instantiate(_printDetail[0]);
        _printObj_First.transform.parent = _detailGrid.transform;
        _printObj_First.transform.SetSiblingIndex(_detailGrid.transform.childCount);
        _printObj_First.transform.localScale = Vector3.one;
        _printObj_First.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("hourse_number_{0}", _f);

        _printObj_First.transform.GetChild(1).GetComponent<UILabel>().text = GMethod.conversionCash(bets[_f.ToString()], 1);
        _printObj_First.transform.GetChild(2).GetComponent<UILabel>().text = odds[_f.ToString()].ToString();

        if (isDoubleOdds)
        {
            _printObj_First.transform.GetChild(6).gameObject.SetActive(true);
            // The win is odds times stake, doubled here; for example, odds 3.5 and a stake of 100
            // give 350, shown as 700.
            double _win = GetFirstWin(_f) * 2;
            _printObj_First.transform.GetChild(3).GetComponent<UILabel>().text = GMethod.conversionCashPoint(_win, 3, ",");
        }
        else
        {
            _printObj_First.transform.GetChild(6).gameObject.SetActive(false);
            double _win = GetFirstWin(_f);
            _printObj_First.transform.GetChild(3).GetComponent<UILabel>().text = GMethod.conversionCashPoint(_win, 3, ",");
        }

        _detailGrid.enabled = true;
    }

    /// <summary>
    /// Returns 0 when the horse has no stake entry; otherwise it multiplies the copied odds by the
    /// copied stake.
    /// </summary>
    double GetFirstWin(int _firstOne)
    {
        if (bets.ContainsKey(_firstOne.ToString()))
        {
            return odds[_firstOne.ToString()] * bets[_firstOne.ToString()];
        }
        return 0;
    }

    /// <summary>
    /// Same layout as Print_FirstWin, but with two horse sprites in children 0–1, stake 2, odds 3,
    /// win 4 and the badge in child 7. The key comes from CombineKey, so its order is whatever that
    /// method produces.
    /// </summary>
    void Print_SecondWin(int _f, int _s, bool isDoubleOdds)     //TWO組合
    {
        GambleData _gambleData = GambleData.Instance;

        GameObject _printObj_Second = UnityEngine.Object.Instantiate(_printDetail[1]);
        _printObj_Second.transform.parent = _detailGrid.transform;
        _printObj_Second.transform.SetSiblingIndex(_detailGrid.transform.childCount);
        _printObj_Second.transform.localScale = Vector3.one;
        _detailGrid.enabled = true;

        string _key = _gambleData.CombineKey(_f, _s);

        // The smaller horse number is always drawn on the left, whichever finished first.
        if (_f < _s)
        {
            _printObj_Second.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("hourse_number_{0}", _f);
            _printObj_Second.transform.GetChild(1).GetComponent<UISprite>().spriteName = string.Format("hourse_number_{0}", _s);
        }
        else
        {
            _printObj_Second.transform.GetChild(0).GetComponent<UISprite>().spriteName = string.Format("hourse_number_{0}", _s);
            _printObj_Second.transform.GetChild(1).GetComponent<UISprite>().spriteName = string.Format("hourse_number_{0}", _f);
        }
        _printObj_Second.transform.GetChild(2).GetComponent<UILabel>().text = GMethod.conversionCash(bets[_key], 1);
        _printObj_Second.transform.GetChild(3).GetComponent<UILabel>().text = odds[_key].ToString();

        if (isDoubleOdds)
        {
            _printObj_Second.transform.GetChild(7).gameObject.SetActive(true);
            double _win = GetDoubleWin(_f, _s) * 2;
            _printObj_Second.transform.GetChild(4).GetComponent<UILabel>().text = GMethod.conversionCashPoint(_win, 3, ",");
        }
        else
        {
            _printObj_Second.transform.GetChild(7).gameObject.SetActive(false);
            double _win = GetDoubleWin(_f, _s);
            _printObj_Second.transform.GetChild(4).GetComponent<UILabel>().text = GMethod.conversionCashPoint(_win, 3, ",");
        }

    }

    /// <summary>
    /// Pair version of GetFirstWin, using the same CombineKey key, so a pair with no stake entry
    /// yields 0.
    /// </summary>
    double GetDoubleWin(int _first, int _second)
    {
        string _key = GambleData.Instance.CombineKey(_first, _second);
        if (bets.ContainsKey(_key))
        {
            return odds[_key] * bets[_key];
        }
        return 0;
    }


    /// <summary>
    /// Prints the horses in the first `amount` places. (bets == 0) == isZero picks staked rows when
    /// isZero is false. A horse numbered 7 is passed over and the window grows by one. With ranking
    /// 7,3,5 and amount 1, horse 3 is printed.
    /// </summary>
    void CheckFirstWinBets(int amount, bool isZero, bool isDoubleOdds)
    {
        GambleData _gambleData = GambleData.Instance;

        for (int i = 0; i < amount; i++)
        {
            // Skips only the one place it lands on, so it relies on ranking[i + 1] existing.
            if (ranking[i] == 7)
            {
                i++;
                amount++;
            }

            if (bets[ranking[i].ToString()] == 0 == isZero)
            {
                Print_FirstWin(ranking[i], isDoubleOdds);
            }
        }
    }

    /// <summary>
    /// Pairs each of the first two places (after skipping 7) with the later places below amount.
    /// With amount 3 this gives (r0,r1), (r0,r2) and (r1,r2). With amount 6, the break keeps only
    /// (r0,r1) for the winner, then pairs r1 with r2 to r5.
    /// </summary>
    void CheckSecondWinBets(int amount, bool isZero, bool isDoubleOdds)//賠率組合變數
    {
        GambleData _gambleData = GambleData.Instance;

        for (int i = 0; i < 2; i++)
        {
            if (ranking[i] == 7)
            {
                i++;
                amount++;
            }

            for (int j = i + 1; j < amount; j++)
            {
                string _key = _gambleData.CombineKey(ranking[i], ranking[j]);
                if (bets[_key] == 0 == isZero)
                {
                    Print_SecondWin(ranking[i], ranking[j], isDoubleOdds);  //FI向前組合|隨機亂數第一名第二名
                }
                //如果不是第一名，直接跳出
                if (i == 0 && amount == 6)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Draws each drawn lottery number into the matching child and turns on that child's first
    /// child when the player's number at the same index matches. myLotteryNumber must be at least
    /// as long as LotteryNum.
    /// </summary>
    void JpNumberPrint()//獎號
    {
        
        if (GambleData.Instance.myLotteryNumber.Count == 0)
        {
            _lotteryParent.gameObject.SetActive(false);
            return;
        }


        // _num is a copy of _racingMgr.ranking, so RemoveAt(0) trims only the copy, dropping its
        // head until it is no longer than LotteryNum.
        List<int> _num = new List<int>(_racingMgr.ranking);
        while (_num.Count > LotteryNum.Count)
        {
            _num.RemoveAt(0);
        }
        

        // LotteryNum was read in V_Create, so the numbers drawn are those known when the panel was
        // created.
        for (int i = 0; i < LotteryNum.Count; i++)
        {
            _lotteryParent.GetChild(i).GetComponent<UISprite>().spriteName = string.Format("hourse_number_{0}",LotteryNum[i]);

            if (LotteryNum[i] == GambleData.Instance.myLotteryNumber[i])
            {
                _lotteryParent.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                _lotteryParent.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Animates the jackpot amount with cs_scroll_value and shows the jackpot icon prefab.
    /// </summary>
    void JpMoneyPrint(double _jpMoney)
    {
        cs_scroll_value _jpMoneyJS = _jpMoneyWin.GetComponent<cs_scroll_value>();
        _jpMoneyJS.PlayScrollValue(_jpMoney, 3);
        _printDetail[2].SetActive(true);
    }

    /// <summary>
    /// Clears the no-bet text so only the scrolling total shows; the second argument is the same 3
    /// used for the jackpot scroll.
    /// </summary>
    void TotalWinNumPrint(double _total)
    {
        _totalWinNoBetLabel.text = string.Empty;

        cs_scroll_value _totalWinScript = _totalWin.GetComponent<cs_scroll_value>();

        //支持位數
        _totalWinScript.PlayScrollValue(_total, 3);
    }

    /// <summary>
    /// 重新排列三個按鈕
    /// 
    ///     發佈現金獎、JackPot獎、中獎=》uIsBigWin => true
    ///     無發佈現金獎、JackPot獎、中獎 => return false
    /// </summary>
    void RepositionBtn()
    {
        // Buttons are collected in the order FB, Line, End. With one button it goes to the middle
        // anchor. With two, FB goes left and End right. With three, FB goes left, Line to the
        // middle and End right.
        List<GameObject> _btnActiveList = new List<GameObject>();

        if (_btnPostFB.activeSelf)
        {
            _btnActiveList.Add(_btnPostFB);
        }
        if (_btnPostLine.activeSelf)
        {
            _btnActiveList.Add(_btnPostLine);
        }
        if (_btnEnd.activeSelf)
        {
            _btnActiveList.Add(_btnEnd);
        }
        switch (_btnActiveList.Count)
        {
            case 1:
                _btnActiveList[0].transform.position = _btnAnchors[0].position;
                break;

            case 2:
                _btnActiveList[0].transform.position = _btnAnchors[1].position;
                _btnActiveList[1].transform.position = _btnAnchors[2].position;
                
                //save last few of will be screen shot rank record
                cs_net_sender.getInstance.sendClientAction(59,0, 0);
                break;

            case 3:
                _btnActiveList[0].transform.position = _btnAnchors[1].position;
                _btnActiveList[1].transform.position = _btnAnchors[0].position;
                _btnActiveList[2].transform.position = _btnAnchors[2].position;
                break;
        }
    }
}

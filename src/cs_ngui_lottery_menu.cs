/*
 * Drives a 6-of-49 lottery screen built on NGUI. It has a ticket page where the player toggles 49
 * number balls, a betting-history page, a past-results page browsed by month and a hot-number
 * chart, plus a modal dialog layer and an animated drawing show. V_Create binds every widget by
 * path and sets the first button states. Clicks arrive in V_OnNguiWndEvent, while server replies
 * and state changes arrive as numbered notifications in V_OnNguiBridge, which fill the PastResults
 * and BettingHistory caches and then redraw pooled rows. SwitchMode reads the shared mode number
 * to decide whether the countdown runs, the waiting dialog appears or the drawing show starts.
 * During the show each drawn ball moves through a chain of HOTween tweens whose completion
 * callbacks start the next step, while FixedUpdate runs a small state machine for the ring of
 * lights.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using System;

public sealed class cs_ngui_lottery_menu : cs_ngui_base
{

    // 整體
    private GameObject FlowwriterRoot;      // 流字物件
    /// <summary>
    /// Scrolling label whose effect calls FlowwriterFin each time a pass ends.
    /// </summary>
    private UILabel Flowwriter;
    /// <summary>
    /// Position in the combined flow-text list built in FlowwriterFin; it advances once per
    /// finished pass.
    /// </summary>
    private int nowFlow;
    private UILabel TimeNum;                // 時間
    private UITagsCombo tags;               // 分頁
    /// <summary>
    /// Remaining seconds for the countdown label; it normally changes through CountDownTime so the
    /// label follows.
    /// </summary>
    private int countDownTime;              // 倒數時間
    private Tweener CountDownTween;
    /// <summary>
    /// Countdown tweens this property by name, so every tween step passes through the setter and
    /// refreshes TimeNum. Writing the backing field directly leaves the label unchanged.
    /// </summary>
    public int CountDownTime
    {
        get { return countDownTime; }
        set
        {
            TimeNum.text = GMethod.getTimeFromSecForLottery(value);
            countDownTime = value;
        }
    }
    
    // 訊息
    private GameObject MSG_lottery;         // 訊息
    /// <summary>
    /// Ball count; it sizes every per-ball array and is the upper bound on the number of picks.
    /// </summary>
    private const int ALL_NUM = 49;         // 全部數量
    private GameObject Dlg_Combo;           // Dlg_Combo
    private GameObject Dlg_Drawing;         // Dlg_Drawing
    private GameObject lb_Sec;              // 秒數
    private GameObject Dlg_PastResults;     // Dlg_PastResults
    private GameObject Dlg_PickConfirm;     // Dlg_PickConfirm
    private GameObject ComboClose;          // ComboClose
    private GameObject _sencedBox;          // SencedBox
    /// <summary>
    /// One background per ball, bg1..bg49, in the detail dialog; index i is ball number i+1.
    /// ShowMSG and SortDetail recolour them.
    /// </summary>
    private UISprite[] ComboBallBg = new UISprite[ALL_NUM]; // 空心球
    private UILabel ComboTime;              // ComboTime
    /// <summary>
    /// Six rows of two labels: index 0 is the RewardSet label and index 1 the Money label. V_Create
    /// resets both to 0.
    /// </summary>
    private UILabel[][] _lbl_total_bet = new UILabel[6][]; // 中獎紀錄
    private GameObject[] _go_total_bet = new GameObject[6]; // 中獎紀錄Box
    /// <summary>
    /// Up to six markers, placed over the detail balls whose numbers were opened.
    /// </summary>
    private GameObject[] ComboLight = new GameObject[6]; // 燈
    /// <summary>
    /// True only while the first tab is active. CheckMSG shows the waiting dialog only when this is
    /// true.
    /// </summary>
    private bool tagsNowPage = true;       // TagsNowPage
    private UIScrollView ComboInnerDraggable;// ComboInnerDraggable
    private int endsSec;                    // 倒數秒數
    private Tweener EndsSecTween;           // 倒數秒數
    /// <summary>
    /// ShowMSG tweens EndsSec to 0 by name, so each tween step runs this setter and rewrites the
    /// seconds label before storing the value.
    /// </summary>
    public int EndsSec
    {
        get { return endsSec; }
        set
        {
            if (endsSec == 0)
            {
                lb_Sec.GetComponent<UILabel>().text = "";
            }
            else
            {
                lb_Sec.GetComponent<UILabel>().text = "";
            }

            endsSec = value;
        }
    }
    /// <summary>
    /// Set when the waiting dialog is requested and read by CheckMSG; mode 1 clears it.
    /// </summary>
    private bool needDrawingMSG;            // needDrawingMSG
    private GameObject PastResClose;        // PastResClose
    private UILabel Draw;                   // Draw
    private UILabel DrawDate;               // DrawDate
    private UILabel TotalPrize;             // TotalPrize
    /// <summary>
    /// Six number balls in the past-results dialog, one per drawn number.
    /// </summary>
    BallWithNum[] pastResultsBall = new BallWithNum[6];// 上月開獎
    /// <summary>
    /// Six prize-tier rows; SetOnePastResult fills tier i from player[index][i] and
    /// totalGold[index][i].
    /// </summary>
    PastResultsLabel[] pastResultsLabel = new PastResultsLabel[6];// 上月開獎
    private GameObject PickConClose;        // PickConClose
    private GameObject PickConOK;           // PickConOK
    private GameObject PickConCancel;       // PickConCancel
    /// <summary>
    /// Twelve slots (MAX_BET_UI). SortConfirm shows one slot per submitted number, up to twelve,
    /// and hides the rest.
    /// </summary>
    BallWithNum[] pickConfirmBall = new BallWithNum[6 + 6];// 已登錄按鈕
    /// <summary>
    /// Left and right x bounds; SortConfirm spreads the visible confirm balls evenly between them.
    /// </summary>
    private int ballStartPosX = -338;       // 最左邊
    private int ballEndPosX = 337;          // 最右邊
    private GameObject PickDetail;          // PickDetail

    private GameObject Button_teaching;     // Button_teaching
    private GameObject Button_clear;        // Button_clear
    private GameObject Button_pick;         // 選6個號碼
    private GameObject Button_submit;       // Button_submit

    private GameObject _panel_pick_dlg;     // 選6個號碼
    private GameObject _Dlg_PickConfirm;    // 選6個號碼
    private GameObject _Dlg_PickRepone;     // 選6個號碼
    private GameObject Button_pick_close;   // 選6個號碼
    private GameObject Button_pick_confirm; // 選6個號碼
    /// <summary>
    /// The multiplier buttons are named Button_1, Button_10, Button_100 and Button_1000, and the
    /// click handler reads the multiplier from the text after the underscore.
    /// </summary>
    private GameObject[] _goChooseBet = new GameObject[4]; // 下注金額
    private UISprite[] _spChooseBet = new UISprite[4]; // 下注金額選擇
    private UILabel _lbl_gold_bet;          // 下注金豆
    /// <summary>
    /// Multiplier for a multi-bet. OpenManyCheck sets the default and ChooseBet changes it.
    /// </summary>
    private int now_bet = 1;                // 選幾倍下注

    private GameObject Button_repone_close;// 選6個號碼
    private GameObject Button_repone_confirm;// 選6個號碼
    private UILabel _lbl_repone_msg;        // 回應語

    /// <summary>
    /// Indexed by the BALL_TYPE constants in order NONE, SELECT_SELF, SELECT_COM, COMBO, so
    /// nBallType[i] picks a sprite name directly.
    /// </summary>
    private string[] BALL_TYPE_NAME = { // 發球圖片狀態
        "lot_ball_white_bg",
        "lot_ball_green_bg",
        "lot_ball_yellow_bg",
        "lot_ball_reb_bg",
    };

    /// <summary>
    /// Starts at -1 so the first SwitchMode call always sees a change and hides the dialogs.
    /// </summary>
    private int nowMode = -1;               // 現在模式
    private Vector3 v3_LabelPosTW = new Vector3(162, -88, 0);
    private Vector3 v3_LabelPosUS = new Vector3(82, -88, 0);
    // 每個球
    private GameObject[] btnBall = new GameObject[ALL_NUM]; // 單一按鈕
    /// <summary>
    /// Per-ball state holding BALL_TYPE values; index i is ball number i+1.
    /// </summary>
    private int[] nBallType = new int[ALL_NUM]; // 按鈕類別
    private UISprite[] spBall = new UISprite[ALL_NUM]; // 按鈕圖

    // 按鈕事件
    private int[] nComPickNum = new int[6] { -1, -1, -1, -1, -1, -1 }; // 電腦猜的號碼
    /// <summary>
    /// True when 6..49 balls are picked. CheckSubmit needs this and MoneySubmit together to enable
    /// the submit button.
    /// </summary>
    private bool PickSubmit = false;        // 按鈕是否正常
    /// <summary>
    /// True when the player's money covers the computed cost; CountMoney sets it.
    /// </summary>
    private bool MoneySubmit = false;       // 金錢是否正常

    // 計算金錢
    private const int MAX_PICK = 6;         // 一開始六顆球
    /// <summary>
    /// Row size of the confirm and history ball groups. It is also the multiplier in the
    /// PastResults key year*12+month.
    /// </summary>
    private const int MAX_BET_UI = 12;      // UI最大球數(存獎金_獎項)
    private const int MAX_BET = ALL_NUM;    // 最大球數
    /// <summary>
    /// Entry k is the number of 6-number tickets covered by a pick of k+6 numbers, C(k+6, 6). Six
    /// picks give 1, seven give 7, eight give 28, and entry 43 (49 picks) gives 13983816.
    /// CountMoney indexes it with picks minus six.
    /// </summary>
    private long[] nComboCount = new long[] { // 所有球類組合
        1,7,28,84,210,462,924,1716,
        3003,5005,8008,12376,18564,27132,38760,54264,
        74613,100947,134596,177100,230230,296010,376740,475020,
        593775,736281,906192,1107568,1344904,1623160,1947792,2324784,
        2760681,3262623,3838380,4496388,5245786,6096454,7059052,8145060,
        9366819,10737573,12271512,13983816,
    };
    /// <summary>
    /// Balls the player chose by hand. Once the total passes six, every pick is folded into this
    /// count.
    /// </summary>
    private int nNowPickCount;              // 現在選的號碼
    /// <summary>
    /// Balls the computer filled in; this is set to 0 when the total passes six.
    /// </summary>
    private int nComPickCount;              // 電腦幫選的號碼
    private UILabel lbGoldCount;            // 金錢總額

    // 歷史中獎號碼
    private int HISTORY_DATA_IN_PAGE = 20;  // 每次跑20顆球
    /// <summary>
    /// Pooled history rows. Element 0 is the template that clones are made from, and it is never
    /// destroyed.
    /// </summary>
    private List<HistoryList> record_group = new List<HistoryList>(); // 歷史資訊
    private GameObject HistoryNodata;       // 歷史中獎紀錄nodata
    private GameObject HistoryLoading;      // 歷史中獎紀錄loading
    private GameObject HistoryContents;     // 歷史中獎紀錄內容
    private UIScrollView HistoryInnerPanel; // 歷史中獎紀錄的inner
    private UIScrollBar HistoryScrollBar;   // 歷史中獎紀錄的bar
    private cs_lottery_betting_history BettingHistory; // BettingHistory
    /// <summary>
    /// Set after a successful bet or notification 1065. The history tab clears its rows and
    /// re-requests page 1 only while this is true.
    /// </summary>
    private bool needUpdateHistory = true; // 歷史紀錄是否需要更新

    // 過往開獎號碼
    private GameObject PageResLeftContents; // 左分頁內容物
    private UIScrollView LeftInnerPanel;    // 左分頁的inner
    private UIScrollBar LeftScrollBar;      // 左分頁的bar
    /// <summary>
    /// Past results cached per month under key year*12+month; for example month 3 of year Y is
    /// Y*12+3. Months 1..12 keep the keys distinct.
    /// </summary>
    Dictionary<int, cs_lottery_past_results> PastResults = new Dictionary<int, cs_lottery_past_results>();
    /// <summary>
    /// Month viewed on the past-results page. Like every clock read in this class, it is shifted to
    /// UTC+8.
    /// </summary>
    private DateTime PastResultsTime = DateTime.UtcNow.AddHours(8);
    private GameObject PageResRightContents;// 右分頁內容物
    private UIScrollView RightInnerPanel;   // 右分頁的inner
    private UIScrollBar RightScrollBar;     // 右分頁的bar
    /// <summary>
    /// Last snapped step of the month list; a new request is sent only when the snapped step
    /// changes.
    /// </summary>
    private int lastBarIndex;               // 最後屬位置
    /// <summary>
    /// Subtracted from the current month number to get the list step when the view is clamped to
    /// the earliest allowed month.
    /// </summary>
    private const int STARTMONTHS = 8;      // 最早資料位置
    /// <summary>
    /// Number of month labels in the left list. It is also the history row-pool size in
    /// SetHistoryBall and the lit-index buffer size in showLightEnd.
    /// </summary>
    private const int YYYYMM_COUNT = 20;    // 年月長度
    /// <summary>
    /// Month labels: slot 19 is the current month and slot 0 is nineteen months earlier.
    /// </summary>
    private YYYYMM[] yyyymm = new YYYYMM[YYYYMM_COUNT];
    private GameObject PastNodata;          // 上月開獎號碼nodata
    private GameObject PastLoading;         // 上月開獎號碼loading
    /// <summary>
    /// Pooled day rows for the right-hand list; element 0 is the template.
    /// </summary>
    private List<DayRecord> day_record = new List<DayRecord>(); // 當日獎項
    private int RESULTS_DATA_IN_PAGE = 20;  // 每次跑20顆球

    // 熱門號碼
    private const int HOTNUM_NUM = 5;       // 熱門號碼數量
    /// <summary>
    /// The chart has 49 rows, but SortFrequencyChart rewrites only the first five with the hot
    /// numbers.
    /// </summary>
    private UILabel[] TableNum = new UILabel[ALL_NUM]; // 號碼
    private UILabel[] TableFrequency = new UILabel[ALL_NUM]; // 出現次數
    private UILabel[] TableChosen = new UILabel[ALL_NUM]; // 被挑機率

    // 開獎秀
    private GameObject DrawingShowRoot;     // 開獎秀
    /// <summary>
    /// One helper per ball that moves it along the curved chute while its EllipseY property is
    /// tweened.
    /// </summary>
    private TweenEllipseY[] DrawingEllipseY = new TweenEllipseY[ALL_NUM]; // 球Y移動物件
    private ShowBall[] show_ball = new ShowBall[MAX_PICK];

    /// <summary>
    /// Tumbling balls; index i shows number i+1.
    /// </summary>
    private GameObject[] ball = new GameObject[ALL_NUM]; // 劃出來的球
    private Tweener[] ballTweenPos = new Tweener[ALL_NUM]; // 球的移動
    private Tweener[] ballTweenRol = new Tweener[ALL_NUM]; // 球的自轉
    /// <summary>
    /// Resting points for result positions 0..5, placed 71 units apart from right to left.
    /// </summary>
    private Vector3[] locate = new Vector3[]{ // 球的位置
        new Vector3 (774, -231, 0),
        new Vector3 (703, -231, 0),
        new Vector3 (632, -231, 0),
        new Vector3 (561, -231, 0),
        new Vector3 (490, -231, 0),
        new Vector3 (419, -231, 0),
    };
    /// <summary>
    /// Tumbling balls get one of two depths at random, in front of or behind the glass; OUT_DEPTH
    /// draws a drawn ball above both.
    /// </summary>
    private const int INNER_BACK_DEPTH = 31; // 內部背後
    private const int INNER_FRONT_DEPTH = 33; // 內部正前面
    private const int OUT_DEPTH = 41;       // 球掉落
    /// <summary>
    /// drawingResault[p] is the 0-based index of the ball drawn at position p, or -1 while unknown.
    /// </summary>
    private int[] drawingResault = new int[] {-1, -1, -1, -1, -1, -1}; // 表示開獎順序 ex:1號1位 2號2位
    private const int RADIUS = 205;         // 半徑
    /// <summary>
    /// Thirty lights around the machine. Every light pattern indexes this array with wrap-around.
    /// </summary>
    UISprite[] light_ball = new UISprite[30]; // 燈
    private float fastLightTime = 6;
    showLightType m_lightType = showLightType.IDOL;
    private bool isDrawing = false; //是否開獎秀中
    private bool hasPrepareDrawing = false; //開獎秀開啟準備道具
    /// <summary>
    /// The left month list snaps to 17 steps, and barPoint is the scroll-value distance between two
    /// steps.
    /// </summary>
    private int barStep = 17;
    private float barPoint = 0.06f;
    /// <summary>
    /// Count of balls already placed in result slots; it picks the next locate target and the next
    /// show_ball slot.
    /// </summary>
    private int DrawingIndex = 0;           // 表示開獎順序 ex:1號1位 2號2位
    /// <summary>
    /// Shared by all light patterns: a 0/1 phase for IDOL and NUM, and the moving head index for
    /// FIRE and END.
    /// </summary>
    public int lightSwitchForTween;        // 表示燈號進度
    private bool lightSwitch = false;       // 當前燈號開關
    /// <summary>
    /// Ticks since the last NUM flash; light_end_count does the same for END.
    /// </summary>
    private int light_num_count;         // 跳過的次數
    private int light_end_count;         // 跳過的次數
    /// <summary>
    /// Number of NUM flashes so far. After more than six, FixedUpdate leaves NUM.
    /// </summary>
    private int light_reFire_count;      // 從特殊又回到一般
    /// <summary>
    /// Head position saved in DrawingDone and restored when NUM ends, so the FIRE sweep resumes
    /// where it stopped.
    /// </summary>
    private int light_ID;      // 用來存上個狀態，並回到上個狀態             

    /// <summary>
    /// Localised string ids for the scrolling text. Row 0 is shared by every tab and row tab+1 is
    /// added for the current tab, so tab 1 uses only the shared row.
    /// </summary>
    private int[][] ALL_FLOW = new int[][]{ // 流水字號
        new[]{866, 867, 868},
        new[]{886, 887, 888, 889},
        new int[0],
        new[]{858, 859},
        new[]{873}
    };

    // 訊息類別
    public class msgType
    {
        /// <summary>
        /// Mode values for ShowMSG. Zero falls to its default case, which hides every dialog.
        /// </summary>
        public const int nothing = 0; // 沒有訊息
        public const int combo = 1; // 歷史中獎紀錄
        public const int drawing = 2; // Dlg_Drawing
        public const int pastRes = 3; // 過往開獎號碼
        public const int pickCon = 4; // 選號確認
    }

    // 發球按鈕狀態
    private class BALL_TYPE
    {
        /// <summary>
        /// Values double as indices into BALL_TYPE_NAME.
        /// </summary>
        public const int NONE = 0;              // 什麼事情都沒做
        public const int SELECT_SELF = 1;       // 手動選號
        public const int SELECT_COM = 2;        // 電腦代選
        public const int COMBO = 3;             // 備選
    }

    /// <summary>
    /// Sets the prefab path and registers with GameStateObs, whose notifications arrive in
    /// V_OnNguiBridge.
    /// </summary>
    public cs_ngui_lottery_menu()
        : base(false, false)
    {
        _prefabName = "inGameLottery/panel_lottery_menu";
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    /// <summary>
    /// Binds widgets by path and sets starting states. Order matters: tags is fetched before
    /// FlowwriterFin, which indexes ALL_FLOW by tags.nowpage. lbGoldCount exists before CountMoney,
    /// and the ball, slot and light arrays are bound before SwitchMode, which may start the drawing
    /// show at once.
    /// </summary>
    protected override void V_Create()
    {
        // 整體
        FlowwriterRoot = bindGameObject("Flowwriter");
        Flowwriter = bindLabel("Flowwriter/Label(post_word)");
        // Each finished pass of the scrolling effect calls FlowwriterFin, which loads the next
        // line.
        Flowwriter.GetComponent<FlowwriterEffect>().SetFinishCallback(FlowwriterFin);
        TimeNum = bindLabel("Label(time_num)");

        // 訊息
        MSG_lottery = bindGameObject("panel_lottery_dlg");
        // The dialog layer starts hidden; ShowMSG or CheckMSG opens it.
        MSG_lottery.SetActive(false);
        Dlg_Combo = bindGameObject("panel_lottery_dlg/Dlg_Combo");
        Dlg_Drawing = bindGameObject("panel_lottery_dlg/Dlg_Drawing");
        Dlg_PastResults = bindGameObject("panel_lottery_dlg/Dlg_PastResults");
        Dlg_PickConfirm = bindGameObject("panel_lottery_dlg/Dlg_PickConfirm");
        ComboInnerDraggable = bindGameObject("panel_lottery_dlg/Dlg_Combo/inner").GetComponent<UIScrollView>();
        ComboClose = bindGameObject("panel_lottery_dlg/Dlg_Combo/Button_close");
        // Paths bg1..bg49 line up index i with ball number i+1.
        for (int i = 0; i < ComboBallBg.Length; i++)
        {
            ComboBallBg[i] = bindSprite("panel_lottery_dlg/Dlg_Combo/inner/Contents/bg" + (i + 1));
        }
        ComboTime = bindLabel("panel_lottery_dlg/Dlg_Combo/Label (time)");
        for (int i = 0; i < ComboLight.Length; i++)
        {
            ComboLight[i] = bindGameObject("panel_lottery_dlg/Dlg_Combo/inner/Contents/light" + (i + 1));
        }
        for (int i = 0; i < _lbl_total_bet.Length; i++)
        {
            _lbl_total_bet[i] = new UILabel[2];
            _lbl_total_bet[i][0] = bindLabel("panel_lottery_dlg/Dlg_Combo/inner/Contents/Offset" + i + "/RewardSet");
            _lbl_total_bet[i][1] = bindLabel("panel_lottery_dlg/Dlg_Combo/inner/Contents/Offset" + i + "/Money");
            _lbl_total_bet[i][0].text = "" + 0;
            _lbl_total_bet[i][1].text = "" + 0;
        }
        for (int i = 0; i < _go_total_bet.Length; i++)
        {
            _go_total_bet[i] = bindGameObject("panel_lottery_dlg/Dlg_Combo/inner/Contents/Offset" + i);
            _go_total_bet[i].SetActive(false);
        }
        _sencedBox = bindGameObject("panel_lottery_dlg/Dlg_Combo/inner/Contents/SencedBox");
        _sencedBox.SetActive(false);
        lb_Sec = bindGameObject("panel_lottery_dlg/Dlg_Drawing/Label (sec)");
        PastResClose = bindGameObject("panel_lottery_dlg/Dlg_PastResults/Button_close");
        Draw = bindLabel("panel_lottery_dlg/Dlg_PastResults/table_all/table_all_contents/table_01/Label_Draw");
        DrawDate = bindLabel("panel_lottery_dlg/Dlg_PastResults/table_all/table_all_contents/table_01/Label_DrawDate");
        TotalPrize = bindLabel("panel_lottery_dlg/Dlg_PastResults/table_all/table_all_contents/table_01/Label_TotalPrize");
        // Past-results balls use sprite prefix 0 of BallWithNum and have no shadow.
        for (int i = 0; i < 6; i++)
        {
            pastResultsBall[i] = new BallWithNum();
            pastResultsBall[i].Init(bindGameObject("panel_lottery_dlg/Dlg_PastResults/table_all/table_all_contents/ball_group/ball" + i), 0);
        }
        for (int i = 0; i < pastResultsLabel.Length; i++)
        {
            pastResultsLabel[i] = new PastResultsLabel();
            pastResultsLabel[i].Init(bindGameObject("panel_lottery_dlg/Dlg_PastResults/table_all/table_all_contents/table_02_" + (i + 3)));
        }
        // Confirm balls also take a shadow object that follows their visibility, x and scale.
        for (int i = 0; i < MAX_BET_UI; i++)
        {
            pickConfirmBall[i] = new BallWithNum();
            pickConfirmBall[i].Init(bindGameObject("panel_lottery_dlg/Dlg_PickConfirm/ball_" + i), 0, bindGameObject("panel_lottery_dlg/Dlg_PickConfirm/ballshadow" + i));
        }
        PickConClose = bindGameObject("panel_lottery_dlg/Dlg_PickConfirm/Button_close");
        PickConOK = bindGameObject("panel_lottery_dlg/Dlg_PickConfirm/Button_confirm");
        PickConCancel = bindGameObject("panel_lottery_dlg/Dlg_PickConfirm/Button_cancel");
        PickDetail = bindGameObject("panel_lottery_dlg/Dlg_PickConfirm/Button_detail");

        tags = _panelGameObj.gameObject.GetComponent<UITagsCombo>();
       
        // 流字
        FlowwriterFin();

        // 功能
        Button_teaching = bindGameObject("Page_BuyTickets/Button_teaching");
        Button_clear = bindGameObject("Page_BuyTickets/Button_clear");
        Button_pick = bindGameObject("Page_BuyTickets/Button_pick");
        Button_submit = bindGameObject("Page_BuyTickets/Button_submit");

        // 選號
        _panel_pick_dlg = bindGameObject("panel_pick_dlg");
        _Dlg_PickConfirm = bindGameObject("panel_pick_dlg/Dlg_PickConfirm");
        Button_pick_close = bindGameObject("panel_pick_dlg/Dlg_PickConfirm/Button_pick_close");
        Button_pick_confirm = bindGameObject("panel_pick_dlg/Dlg_PickConfirm/Button_pick_confirm");
        _goChooseBet[0] = bindGameObject("panel_pick_dlg/Dlg_PickConfirm/Button_1");
        _goChooseBet[1] = bindGameObject("panel_pick_dlg/Dlg_PickConfirm/Button_10");
        _goChooseBet[2] = bindGameObject("panel_pick_dlg/Dlg_PickConfirm/Button_100");
        _goChooseBet[3] = bindGameObject("panel_pick_dlg/Dlg_PickConfirm/Button_1000");
        for (int a = 0; a < _spChooseBet.Length; a++)
        {
            _spChooseBet[a] = _goChooseBet[a].transform.Find("Background").GetComponent<UISprite>();
        }
        _lbl_gold_bet = bindGameObject("panel_pick_dlg/Dlg_PickConfirm/label_pick_num").GetComponent<UILabel>();
        _Dlg_PickRepone = bindGameObject("panel_pick_dlg/Dlg_PickRepone");
        Button_repone_close = bindGameObject("panel_pick_dlg/Dlg_PickRepone/Button_repone_close");
        Button_repone_confirm = bindGameObject("panel_pick_dlg/Dlg_PickRepone/Button_repone_confirm");
        _lbl_repone_msg = bindGameObject("panel_pick_dlg/Dlg_PickRepone/Label").GetComponent<UILabel>();

        // 按鈕狀態
        Button_clear.GetComponent<BoxCollider>().enabled = false;
        // Clear and submit start disabled because nothing is picked yet; SwitchNumSelect and
        // CheckSubmit turn them on later.
        UIButton[] allcomp = Button_clear.GetComponents<UIButton>();
        foreach (UIButton ub in allcomp)
        {
            ub.isEnabled = false;
            ub.disabledColor = Color.gray;
        }
        Button_submit.GetComponent<BoxCollider>().enabled = false;
        allcomp = Button_submit.GetComponents<UIButton>();
        foreach (UIButton ub in allcomp)
        {
            ub.isEnabled = false;
            ub.disabledColor = Color.gray;
        }

        // 每個號碼球設定
        for (int i = 0; i < btnBall.Length; i++)
        {
            // Buttons Button_ball_num1..49; each starts in NONE with the white sprite.
            btnBall[i] = bindGameObject("Page_BuyTickets/Button_ball_num"+(i+1));
            nBallType[i] = BALL_TYPE.NONE;
            spBall[i] = btnBall[i].transform.Find("Sprite (lot_ball_bg)").GetComponent<UISprite>();
            spBall[i].spriteName = BALL_TYPE_NAME[nBallType[i]];
        }

        // 計算錢達
        lbGoldCount = bindLabel("Page_BuyTickets/label_gold_num");
        // With zero picks this shows 0 and refreshes the submit button through CheckSubmit.
        CountMoney();

        // 歷史開獎
        HistoryList hDay = new HistoryList();
        // Only the template history row is bound here; SetHistoryBall clones the rest.
        hDay.Init(bindGameObject("Page_History/InnerPanel/Contents/RecordGroup_0"));
        record_group.Add(hDay);
        record_group[0].SetActive(false);
        HistoryNodata = bindGameObject("Page_History/nodata");
        HistoryNodata.SetActive(false);
        HistoryLoading = bindGameObject("Page_History/loading");
        HistoryContents = bindGameObject("Page_History/InnerPanel/Contents");
        HistoryInnerPanel = bindGameObject("Page_History/InnerPanel").GetComponent<UIScrollView>();
        // The end of a history drag triggers paging in SortInnerPanel.
        HistoryInnerPanel.onDragFinished = SortInnerPanel;
        HistoryScrollBar = bindGameObject("Page_History/ScrollBar").GetComponent<UIScrollBar>();
        needUpdateHistory = true;
        BettingHistory = null;

        // 過往開獎號碼
        PageResLeftContents = bindGameObject("Page_PastResults/LeftInnerPanel/Contents");
        // The end of a drag on either past-results list triggers snapping (left) or paging
        // (right).
        LeftInnerPanel = bindGameObject("Page_PastResults/LeftInnerPanel").GetComponent<UIScrollView>();
        LeftInnerPanel.onDragFinished = SortLeftInnerPanel;
        LeftScrollBar = bindGameObject("Page_PastResults/LeftScrollBar").GetComponent<UIScrollBar>();
        PageResRightContents = bindGameObject("Page_PastResults/RightInnerPanel/Contents");
        RightInnerPanel = bindGameObject("Page_PastResults/RightInnerPanel").GetComponent<UIScrollView>();
        RightInnerPanel.onDragFinished = SortRightInnerPanel;
        RightScrollBar = bindGameObject("Page_PastResults/RightScrollBar").GetComponent<UIScrollBar>();
        // Slot i shows month PastResultsTime + (i − 19). Months before a fixed earliest month are
        // hidden.
        for (int i = 0; i < YYYYMM_COUNT; i++)
        {
            yyyymm[i] = new YYYYMM();
            yyyymm[i].Init(bindGameObject("Page_PastResults/LeftInnerPanel/Contents/yymm" + i));
            yyyymm[i].SetYear(PastResultsTime.AddMonths(i - YYYYMM_COUNT + 1).Year);
            yyyymm[i].SetMonth(PastResultsTime.AddMonths(i - YYYYMM_COUNT + 1).Month);
            var time = PastResultsTime.AddMonths(i - YYYYMM_COUNT + 1);
            if (time < new DateTime(2014, 8, 1))
            {
                yyyymm[i].SetActive(false);
            }
        }
        DayRecord tDay = new DayRecord();
        // Only the template day row is bound; SetPastResult clones more as pages arrive.
        tDay.Init(bindGameObject("Page_PastResults/RightInnerPanel/Contents/Button_dayrecord0"));
        day_record.Add(tDay);
        PastNodata = bindGameObject("Page_PastResults/RightInnerPanel/Contents/nodata");
        PastLoading = bindGameObject("Page_PastResults/RightInnerPanel/Contents/loading");

        // 熱門號碼
        for (int i = 0; i < ALL_NUM; i++)
        {
            // Chart rows start as 01..49 with zero counts and 0.00%.
            TableNum[i] = bindLabel("page_FrequencyChart/InnerPanel/Contents/FrequencyChart_table/table_type" + (i + 1) + "/num_ballnumber");
            // Pads to two digits: 5 becomes "05".
            TableNum[i].text = ((i + 1) < 10 ? "0" : "") + (i + 1);
            TableFrequency[i] = bindLabel("page_FrequencyChart/InnerPanel/Contents/FrequencyChart_table/table_type" + (i + 1) + "/num_frequency");
            TableFrequency[i].text = "0";
            TableChosen[i] = bindLabel("page_FrequencyChart/InnerPanel/Contents/FrequencyChart_table/table_type" + (i + 1) + "/num_chosenby");
            TableChosen[i].text = "0.00%";
        }

        // 開獎秀
        DrawingShowRoot = bindGameObject("Ani_drawingshow");
        // Runs before the balls are bound. HideDrawing only stops tweens that already exist, and
        // none do yet.
        HideDrawing();
        for (int i = 0; i < ALL_NUM; i++)
        {
            ball[i] = bindGameObject("Ani_drawingshow/glass_box/ball/ball" + (i + 1));
            DrawingEllipseY[i] = new TweenEllipseY();
            DrawingEllipseY[i].Init(ball[i]);
        }
        for (int i = 0; i < MAX_PICK; i++)
        {
            show_ball[i] = new ShowBall();
            show_ball[i].Init(bindGameObject("Ani_drawingshow/show_ball0" + (i+1)));
            show_ball[i].SetACtive(false);
        }
        for (int i = 0; i < light_ball.Length; i++)
        {
            light_ball[i] = bindSprite("Ani_drawingshow/light_ball/Sprite_" + i);
        }

        // 背景音樂
        cs_main.getInstance.getCsAudioM.playBGMusic(2);
        // Draw order is set before SwitchMode, which may open the waiting dialog or start the
        // drawing show immediately.
        setOrder(DefNguiOrder.LOTTERY_MENU);
        SwitchMode();
    }
    
    
    /// <summary>
    /// Handles clicks in a fixed order: tab buttons (only when moving to a different tab), dialog
    /// buttons, action buttons, multiplier buttons, then a fallback that scans ball buttons, day
    /// rows and history rows. Every click returns true, press events return the pressed flag, and
    /// other events return false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {

        if (e.evnetType == NguiEventType.onClick)
        {
            // Ticket tab: only the flag and the waiting-dialog check change.
            if (e.fromGameObj.Equals(tags.combo[0].SelectedBtn) && tags.nowpage != 0)
            {
                tagsNowPage = true;
                CheckMSG();
            }
            else if (e.fromGameObj.Equals(tags.combo[1].SelectedBtn) && tags.nowpage != 1)
            {
                // History tab: the pool is cleared and page 1 requested only when the cache is
                // stale; otherwise the rows already built stay.
                if (needUpdateHistory)
                {
                    clearHistoryResult();
                    cs_lottery_main.getInstance.RequireHistory(1, HISTORY_DATA_IN_PAGE);
                }
                tagsNowPage = false;
                CheckMSG();
            }
            else if (e.fromGameObj.Equals(tags.combo[2].SelectedBtn) && tags.nowpage != 2)
            {
                // Past-results tab: page 1 of the viewed month is requested only when that month
                // has no cache entry.
                if(!CheckPastResults())
                {
                    cs_lottery_main.getInstance.RequireResults(PastResultsTime.Year, PastResultsTime.Month, 1, RESULTS_DATA_IN_PAGE);
                }
                tagsNowPage = false;
                CheckMSG();
            }
            else if (e.fromGameObj.Equals(tags.combo[3].SelectedBtn) && tags.nowpage != 3)
            {
                // Chart tab: it redraws from current data at once and asks for fresh data;
                // notification 1066 redraws again when the data arrives.
                SortFrequencyChart();
                cs_lottery_main.getInstance.RequireFrequencyChart(cs_main.getInstance.getCsLo._lTimeStamp);
                tagsNowPage = false;
                CheckMSG();
            }
            else if (e.fromGameObj.Equals(PickConCancel) || e.fromGameObj.Equals(PickConOK) || e.fromGameObj.Equals(PickConClose))
            {
                // Any button of the confirm dialog closes it and resets the ticket page to no
                // picks.
                HideMSG();
                NumClear();
                BtnSetActive(Button_pick, true);
                BtnSetActive(Button_clear, false);
                PickSubmit = false;
                CheckSubmit();
            }
            else if (e.fromGameObj.Equals(PickDetail))
            {
                // The detail button opens the combo dialog without args, so the ball colours stay
                // as SortDetail set them at submit time; the ticket page is then reset.
                ShowMSG(msgType.combo);
                NumClear();
                BtnSetActive(Button_pick, true);
                BtnSetActive(Button_clear, false);
                PickSubmit = false;
                CheckSubmit();
            }
            else if (e.fromGameObj.Equals(ComboClose))
            {
                // Scroll position is reset so the next open starts at the top.
                ComboInnerDraggable.ResetPosition();
                HideMSG();
            }
            else if (e.fromGameObj.Equals(PastResClose))
            {
                HideMSG();
            }
            else if (e.fromGameObj.Equals(Button_teaching))
            {
                cs_lottery_main.getInstance.showPaytable();
            }
            else if (e.fromGameObj.Equals(Button_clear))
            {
                NumClear();
                BtnSetActive(Button_pick, true);
                BtnSetActive(Button_clear, false);
                PickSubmit = false;
                CheckSubmit();
            }
            else if (e.fromGameObj.Equals(Button_pick))
            {
                // The pick button clears current picks and opens the multiplier panel instead of
                // filling in numbers.
                NumClear();
                OpenManyCheck();
            }
            else if (e.fromGameObj.Equals(Button_pick_close) || e.fromGameObj.Equals(Button_repone_close) || e.fromGameObj.Equals(Button_repone_confirm))
            {
                CloseManyCheck();
            }
            else if (e.fromGameObj.Equals(_goChooseBet[0]) || e.fromGameObj.Equals(_goChooseBet[1]) || e.fromGameObj.Equals(_goChooseBet[2]) || e.fromGameObj.Equals(_goChooseBet[3]))
            {
                // The multiplier comes from the button name: "Button_100" splits into "Button" and
                // "100".
                string[] sArray = e.fromGameObj.name.Split('_');
                int mtp = int.Parse(sArray[1]);
                ChooseBet(mtp);
            }
            else if (e.fromGameObj.Equals(Button_pick_confirm))
            {
                long tTime = cs_main.getInstance.getCsLo.GetTime();
                // Sends a multi-bet with the current multiplier; ShowMSG(0) closes other dialogs
                // until notification 1060 reports the result.
                cs_lottery_main.getInstance.SendManyNumber(tTime, now_bet);
                ShowMSG(0);
            }
            else if (e.fromGameObj.Equals(Button_submit))
            {
                // Repeats the 6..49 rule so a click with too few picks sends nothing.
                if (nNowPickCount + nComPickCount < MAX_PICK || nNowPickCount + nComPickCount > ALL_NUM)
                {
                    return true;
                }
                long tTime = cs_main.getInstance.getCsLo.GetTime();
                // Numbers are collected in ascending order and 1-based: indices 2, 9 and 30 become
                // 3, 10 and 31. The ascending walks in SortDetail and ShowMSG depend on this
                // order.
                int[] send_num = new int[nNowPickCount + nComPickCount];
                int num_i = 0;
                for (int i = 0; i < ALL_NUM; i++)
                {
                    if (nBallType[i] != BALL_TYPE.NONE)
                    {
                        send_num[num_i] = i + 1;
                        num_i++;
                    }
                }
                cs_lottery_main.getInstance.SendNumber(tTime, (nNowPickCount + nComPickCount), send_num);
                ShowMSG(0);
                // Confirm and detail views are filled now, so they are ready when the reply opens
                // a dialog.
                SortConfirm(send_num);
                SortDetail(send_num);
            }
            else
            {
                // Ball buttons are matched by reference. CountMoney runs on every pass of this
                // loop, whether or not the ball matched.
                for (int i = 0; i < btnBall.Length; i++)
                {
                    if (e.fromGameObj.Equals(btnBall[i]))
                    {
                        SwitchNumSelect(i);
                    }
                    CountMoney();
                }

                for (int i = 0; i < day_record.Count; i++)
                {
                    // A day-row click opens the past-results dialog for that row's index in the
                    // viewed month.
                    if (e.fromGameObj.Equals(day_record[i].Btn))
                    {
                        int sType = msgType.pastRes;
                        ArrayList tAy = new ArrayList();
                        tAy.Add(i);
                        ShowMSG(sType, tAy);
                    }
                }

                for (int i = 0; i < record_group.Count; i++)
                {
                    // History rows are named RecordGroup_N with their record index, so the index
                    // read here stays correct after rows are reused for later pages.
                    if (e.fromGameObj.Equals(record_group[i].GetCombo()))
                    {
                        ArrayList tAy = new ArrayList();
                        string[] sArray = record_group[i].List.gameObject.name.Split('_');
                        tAy.Add(int.Parse(sArray[1]));
                        ShowMSG(msgType.combo, tAy);
                    }
                }
            }

            return true;
        }
		if (e.evnetType == NguiEventType.onPress)
		{
			// Press events report the pressed state as the handled flag.
			return (bool)e.value;
		}

		return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Only GAME_STATE notifications are handled. Each kind uses its own positional args
        // layout.
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case 1060:
                    // Notification 1060: args[0] is a result code. Zero opens the success dialog
                    // and marks history stale; any other value closes the dialogs and, in debug
                    // builds, posts the code as a message.
                    int nResult = (int)args[0];
                    if (nResult == 0) // 無錯誤
                    {
                        // 顯示選號成功
                        ShowMSG(msgType.pickCon);
                        needUpdateHistory = true;
                        BettingHistory = null;
                    }
                    else
                    {
                        // 顯示錯誤
                        if (GameConfig.DEBUG)
                        {
                            ArrayList alParam;
                            alParam = new ArrayList();
                            alParam.Add(2);
                            alParam.Add("lottery error code : " + nResult);
                            cs_main.getInstance.getCsMM.addMessage(1, alParam);
                        }

                        // 隱藏下注成功
                        HideMSG();
                    }
                    break;
                case 1061:
                    // Notification 1061 is one page of a month's results. Args are year, month,
                    // total pages, page, numbers per draw and rows in the page, then for each row
                    // a lotteryTime, a gold total, the drawn numbers and one (winner count, prize
                    // total) pair per tier.
                    int resultIndex = (int)args[0] * MAX_BET_UI + (int)args[1];
                    cs_lottery_past_results past_res;
                    if (!PastResults.ContainsKey(resultIndex))
                    {
                        past_res = new cs_lottery_past_results();
                        past_res.nYear = (int)args[0];
                        past_res.nMonth = (int)args[1];
                    }
                    else
                    {
                        past_res = PastResults[resultIndex];
                    }
                    past_res.nTotalPage = (int)args[2];
                    past_res.nNowPage = (int)args[3];
                    past_res.numNum = (int)args[4];
                    past_res.nDataInPage = (int)args[5];
                    // p walks args from index 6. It advances over every field even when a row is
                    // already cached, so later rows are read from the right offset.
                    int p = 6;
                    // Page 2 with 7 rows gives sP = 20 and eP = 27, covering rows 20..26.
                    int sP = (past_res.nNowPage - 1) * RESULTS_DATA_IN_PAGE;
                    int eP = sP + past_res.nDataInPage;
                    for (int i = sP; i < eP; i++)
                    {
                        // Cached rows keep their values and only new indices are appended, so a
                        // page is stored correctly only when its first index equals the current
                        // list length.
                        if (i >= past_res.lotteryTime.Count)
                        {
                            past_res.lotteryTime.Add((long)args[p]);
                        }
                        p++;
                        if (i >= past_res.gold.Count)
                        {
                            past_res.gold.Add((long)args[p]);
                        }
                        p++;
                        if (i >= past_res.num.Count)
                        {
                            past_res.num.Add(new int[past_res.numNum]);
                            for (int j = 0; j < past_res.numNum; j++)
                            {
                                past_res.num[i][j] = (int)args[p];
                                p++;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < past_res.numNum; j++)
                            {
                                p++;
                            }
                        }
                        if (i >= past_res.player.Count)
                        {
                            past_res.player.Add(new int[past_res.numNum]);
                        }
                        if (i >= past_res.totalGold.Count)
                        {
                            past_res.totalGold.Add(new long[past_res.numNum]);
                        }
                        // Winner counts and prize totals are overwritten on every page, unlike the
                        // other fields.
                        for (int k = 0; k < past_res.numNum; k++)
                        {
                            past_res.player[i][k] = (int)args[p];
                            p++;
                            past_res.totalGold[i][k] = (long)args[p];
                            p++;
                        }
                    }
                    // Stored under the same key whether the entry is new or updated.
                    if (PastResults.ContainsKey(resultIndex))
                    {
                        PastResults[resultIndex] = past_res;
                    }
                    else
                    {
                        PastResults.Add(resultIndex, past_res);
                    }
                    
                    // Only this page's rows are redrawn; pooled rows from eP on are hidden.
                    for (int i = sP; i < eP; i++)
                    {
                        SetPastResult(i, past_res.lotteryTime[i], past_res.num[i]);
                    }
                    HidePastResult(eP);

                    // The nodata marker is shown when the page had no rows.
                    if (past_res.nDataInPage == 0)
                    {
                        PastNodata.SetActive(true);
                    }
                    else
                    {
                        PastNodata.SetActive(false);
                    }
                    PastLoading.SetActive(false);
                    break;
                case 1062:
                    // Notification 1062 is one page of betting history. A new history object is
                    // made only after the cache was dropped by a bet or by 1065.
                    if (BettingHistory == null)
                    {
                        BettingHistory = new cs_lottery_betting_history();
                    }
                    // 預見的到歷史紀錄內容複製功能
                    BettingHistory.nTotalPage = (int)args[0];
                    BettingHistory.nNowPage = (int)args[1];
                    BettingHistory.nDataInPage = (int)args[2];
                    BettingHistory.nOpenNum = (int)args[3];
                    // With page size 20, page 3 with 5 rows covers indices 40..44.
                    int hSP = (BettingHistory.nNowPage - 1) * HISTORY_DATA_IN_PAGE;
                    int hEP = hSP + BettingHistory.nDataInPage;
                    // Cursor into args, starting after the four header values: total pages, page,
                    // rows in page and opened numbers per draw. Each row then has buyTime,
                    // lotteryTime, gold (double), pick count, the picks and the opened numbers.
                    int timeNum = 4; // nOpenNum
                    for (int i = hSP; i < hEP; i++)
                    {
                        if (i >= BettingHistory.buyTime.Count)
                        {
                            BettingHistory.buyTime.Add((long)args[timeNum]);
                        }
                        timeNum++;
                        if (i >= BettingHistory.lotteryTime.Count)
                        {
                            BettingHistory.lotteryTime.Add((long)args[timeNum]);
                        }
                        timeNum++;
                        if (i >= BettingHistory.gold.Count)
                        {
                            BettingHistory.gold.Add((double)args[timeNum]);
                        }
                        timeNum++;
                        if (i >= BettingHistory.numNum.Count)
                        {
                            BettingHistory.numNum.Add((int)args[timeNum]);
                        }
                        timeNum++;
                        // Picks are read using the count just stored for this row, so rows with 6
                        // and 12 numbers can be mixed in one page.
                        if (i >= BettingHistory.num.Count)
                        {
                            BettingHistory.num.Add(new int[BettingHistory.numNum[i]]);
                            for (int j = 0; j < BettingHistory.numNum[i]; j++)
                            {
                                BettingHistory.num[i][j] = (int)args[timeNum];
                                timeNum++;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < BettingHistory.numNum[i]; j++)
                            {
                                timeNum++;
                            }
                        }
                        if (i >= BettingHistory.open.Count)
                        {
                            BettingHistory.open.Add(new int[BettingHistory.nOpenNum]);
                            for (int j = 0; j < BettingHistory.nOpenNum; j++)
                            {
                                BettingHistory.open[i][j] = (int)args[timeNum];
                                timeNum++;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < BettingHistory.nOpenNum; j++)
                            {
                                timeNum++;
                            }
                        }
                    }

                    for (int i = hSP; i < hEP; i++)
                    {
                        // Each row goes through the pool, which grows or wraps as needed.
                        SetHistoryBall(i, BettingHistory.num[i], BettingHistory.lotteryTime[i], BettingHistory.gold[i], true);
                    }
                    HideHistoryBall(hEP);

                    // hEP is 0 only on page 1 with no rows.
                    if (hEP == 0)
                    {
                        HistoryNodata.SetActive(true);
                    }
                    else
                    {
                        HistoryNodata.SetActive(false);
                    }
                    HistoryLoading.SetActive(false);
                    // The cache is now valid, so returning to the tab does not request again.
                    needUpdateHistory = false;
                    break;
                // Notification 1063: the mode changed, so the shared mode number is applied again.
                case 1063:
                    // 模式更改
                    SwitchMode();
                    break;

                // Notification 1064: args[0] is the draw position and args[1] the 0-based index of
                // the ball drawn there.
                case 1064:// 1 position 1 number
                    drawingResault[(int)args[0]] = (int)args[1];
                    // The first 1064 seen while the show is not running, for example after opening
                    // the screen mid-draw, carries earlier results in args[2] (position p−1),
                    // args[3] (p−2) and so on. These are placed before the show starts, and the
                    // current month's cache is dropped so it is fetched again.
                    if (!isDrawing)
                    {
                        ResetPastResult();
                        for (int i = ((int)args[0] - 1), j = 2; i >= 0 && j < args.Count ; i--, j++ )
                        {
                            drawingResault[i] = ((int)args[j]);
                        }
                        DrawingSetNum();

                        ShowDrawing();
                    }
                    // The ball just drawn is always animated out of the tumbler.
                    DrawingGetNum((int)args[1]);

                    break;
                case 1065:
                    // Notification 1065 marks history stale so the tab fetches it again.
                    needUpdateHistory = true;
                    BettingHistory = null;
                    break;

                case 1066:
                    // Notification 1066 redraws the chart from the shared data.
                    SortFrequencyChart();
                    break;

                default:
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
		// Showing and hiding the whole screen toggles the root panel object.
		_panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Runs on Unity's fixed timestep, so light speed is counted in ticks. IDOL and FIRE step every
    /// tick. NUM flashes first after three ticks and then every two, and END steps first after six
    /// ticks and then every five.
    /// </summary>
    public void FixedUpdate()
    {

        switch (m_lightType)
        {
            case showLightType.IDOL:
                showLightIdol();
                break;
            case showLightType.FIRE:
                showLightFire();
                break;
            case showLightType.NUM:
                // After seven flashes the lights leave NUM: to END once all six balls are out,
                // otherwise back to FIRE at the saved head position.
                if (light_reFire_count > 6)
                {
                    if (DrawingIndex == 6)
                    {
                        m_lightType = showLightType.END;
                    }
                    else
                    {
                        m_lightType = showLightType.FIRE;
                    }
                    light_reFire_count = 0;
                    lightSwitchForTween = light_ID;
                }
                else if (light_num_count == 2)
                {
                    showLightNum();
                    light_num_count = 0;
                    light_reFire_count++;
                }
                light_num_count++;
                break;
            case showLightType.END:
                if (light_end_count == 5)
                {
                    showLightEnd();
                    light_end_count = 0;
                }
                light_end_count++;
                break;
        }
    }

    /// <summary>
    /// Kills any running countdown tween, loads the remaining seconds from the shared data, and
    /// tweens CountDownTime to 0 over that many seconds. With linear easing it drops one per
    /// second, so 90 counts down over 90 seconds.
    /// </summary>
    public void Countdown()
    {
        if (CountDownTween != null)
        {
            CountDownTween.Pause();
            CountDownTween.Kill();
        }

        // The backing field is set so the tween starts from the new value; the label updates on
        // the tween's first step.
        countDownTime = cs_main.getInstance.getCsLo._nLastTime;
        CountDownTween = HOTween.To(this, CountDownTime, new TweenParms().Prop("CountDownTime", 0).Ease(EaseType.Linear));
    }

    /// <summary>
    /// Applies the shared mode number. A mode change hides the dialogs first, and every mode other
    /// than 3 stops the drawing show and resets the light counters to IDOL.
    /// </summary>
    public void SwitchMode()
    {
        // 沒有倒數要取消了
        if (nowMode != cs_main.getInstance.getCsLo._nType)
        {
            HideMSG();
        }

        nowMode = cs_main.getInstance.getCsLo._nType;

        if (nowMode != 3)
        {
            light_num_count = 0;
            light_end_count = 0;
            light_reFire_count = 0;
            m_lightType = showLightType.IDOL;
            HideDrawing();
        }
        switch (nowMode)
        {
            // Mode 0 stops the countdown, shows zero time and starts the waiting dialog from
            // _nLastTime. The tab reset runs only when a countdown tween existed.
            case 0:
                if (CountDownTween != null)
                {
                    CountDownTween.Pause();
                    CountDownTween.Kill();
                    tags.nowpage = 0;
                    tagsNowPage = true;
                }
                TimeNum.text = GMethod.getTimeFromSecForLottery(0);
                // 不精確的秒數
                int mtp = msgType.drawing;
                ArrayList iAy = new ArrayList();
                iAy.Add(cs_main.getInstance.getCsLo._nLastTime);
                ShowMSG(mtp, iAy);
                break;
            // Mode 1 runs the normal countdown and clears the waiting-dialog and drawing flags.
            case 1:
                Countdown();
                needDrawingMSG = false;
                isDrawing = false;
                break;
            // Mode 2 runs the countdown plus the waiting dialog and resets balls and result slots.
            // hasPrepareDrawing then lets mode 3 start the show before any number is known.
            case 2:
                if (CountDownTween != null)
                {
                    CountDownTween.Pause();
                    CountDownTween.Kill();
                }
                Countdown();
                // 精確的秒數
                int mtp2 = msgType.drawing;
                ArrayList iAy2 = new ArrayList();
                iAy2.Add(cs_main.getInstance.getCsLo._nLastTime);
                ShowMSG(mtp2, iAy2);
                ResetDrawingResault();
                hasPrepareDrawing = true;
                break;
            // Mode 3 stops the countdown. The show starts when a result is known or mode 2
            // prepared it; otherwise the waiting dialog shows zero seconds.
            case 3:
                if (CountDownTween != null)
                {
                    CountDownTween.Pause();
                    CountDownTween.Kill();
                    tags.nowpage = 0;
                    tagsNowPage = true;
                }
                TimeNum.text = GMethod.getTimeFromSecForLottery(0);
                if (drawingResault[0] == -1 && !hasPrepareDrawing)
                {
                    // 0秒
                    int mtp3 = msgType.drawing;
                    ArrayList iAy3 = new ArrayList();
                    iAy3.Add(0);
                    ShowMSG(mtp3, iAy3);
                }
                else
                {
                    // ShowDrawing sets isDrawing, so repeated mode-3 notifications do not restart
                    // the show.
                    if (!isDrawing)
                    {
                        ResetPastResult();
                        ShowDrawing();
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Picks the next scrolling line. The trailing spaces keep a gap before the text repeats.
    /// </summary>
    public void FlowwriterFin()
    {
        if (cs_main.getInstance.getCsLo._nType == 0)
        {
            // In mode 0 a fixed localised line is shown and the rotation does not advance.
            Flowwriter.text = GMethod.getLocalizeString(897.ToString()) + "             ";
            return;
        }
        // On tab 0, ALL_FLOW[1] has 4 ids and ALL_FLOW[0] has 3, so nowFlow cycles 0..6. Values
        // 0..3 read the tab row and 4..6 read shared entries 0..2.
        nowFlow = (nowFlow + 1) % (ALL_FLOW[tags.nowpage + 1].Length + ALL_FLOW[0].Length);

        string str;

        if (nowFlow < ALL_FLOW[tags.nowpage + 1].Length)
        {
            str = GMethod.getLocalizeString(ALL_FLOW[tags.nowpage + 1][nowFlow].ToString());
        }
        else
        {
            str = GMethod.getLocalizeString(ALL_FLOW[0][nowFlow - ALL_FLOW[tags.nowpage + 1].Length].ToString());
        }


        // One placeholder kind is replaced per text, checked in this order. When its data is not
        // there yet (hot number 0, time label "00", jackpot 0), the text is skipped by recursing
        // to the next entry.
        if (str.Contains("{num}"))
        {
            if (cs_main.getInstance.getCsLo._nHotNum[0] != 0)
            {
                str = str.Replace("{num}", cs_main.getInstance.getCsLo.GetHotNumString());
            }
            else
            {
                FlowwriterFin();
                return;
            }
        }
        else if (str.Contains("{time}"))
        {
            if (TimeNum.text != "00")
            {
                str = str.Replace("{time}", TimeNum.text);
            }
            else
            {
                FlowwriterFin();
                return;
            }
        }
        else if (str.Contains("{money}"))
        {
            if (cs_main.getInstance.getCsLo._nRewardJP != 0)
            {
                str = str.Replace("{money}", GMethod.conversionCashPoint((double)cs_main.getInstance.getCsLo._nRewardJP, 3, ","));
                // {money2} is filled only when {money} was filled.
                if (str.Contains("{money2}"))
                {
                    str = str.Replace("{money2}", GMethod.conversionCashPoint((double)cs_main.getInstance.getCsLo._nReward2nd, 3, ","));
                }
            }
            else
            {
                FlowwriterFin();
                return;
            }
        }


        Flowwriter.text = str + "             ";
    }

    // 訊息背景顯示
    private void ShowMSG(int mode, ArrayList args = null)
    {
        // ShowMSG opens one dialog; args depends on mode (history index for combo, seconds for
        // drawing, row index for pastRes). While the drawing show runs, every request only hides
        // the dialog layer.
        if (isDrawing)
        {
            HideMSG();
            return;
        }

        MSG_lottery.SetActive(true);
        switch (mode)
        {
            case msgType.combo:
                // 已開獎畫面
                CheckMSG();

                // CheckMSG runs first, so the waiting dialog's visibility reflects the current tab
                // before the combo dialog is shown.
                MSG_lottery.SetActive(true);
                Dlg_Combo.SetActive(true);
                Dlg_PastResults.SetActive(false);
                Dlg_PickConfirm.SetActive(false);
                CloseManyCheck();

                // Without args the ball colours stay as SortDetail left them.
                if (args != null)
                {
                    int index = (int)args[0];
                    // i points at the next picked number. Numbers are ascending, so one pass over
                    // 49 balls finds them all, and the clamp keeps i on the last number after it
                    // matches. For picks 3, 10 and 31, balls 3, 10 and 31 are coloured and the
                    // rest white.
                    int i = 0;
                    for (int j = 0; j < ComboBallBg.Length; j++)
                    {
                        if (j + 1 == BettingHistory.num[index][i])
                        {
                            // More than six numbers use the red sprite; exactly six use the green
                            // one.
                            if (BettingHistory.num[index].Length > 6)
                                ComboBallBg[j].spriteName = "lot_ball_reb_bg";
                            else
                                ComboBallBg[j].spriteName = "lot_ball_green_bg";

                            i = Mathf.Clamp(i + 1, 0, BettingHistory.num[index].Length - 1);
                        }
                        else
                        {
                            ComboBallBg[j].spriteName = "lot_ball_white_bg";
                        }
                    }

                    // Each non-zero opened number gets a marker placed at a fixed offset from that
                    // ball's background.
                    for (int j = 0; j < BettingHistory.nOpenNum; j++)
                    {
                        if (BettingHistory.open[index][j] == 0)
                        {
                            ComboLight[j].SetActive(false);
                        }
                        else
                        {
                            ComboLight[j].SetActive(true);

                            ComboLight[j].transform.localPosition = ComboBallBg[BettingHistory.open[index][j]-1].transform.localPosition + new Vector3(-3.7301f, 3.2891f, 513);
                        }
                    }

                    // buyTime is seconds since the Unix epoch. new DateTime() plus 1969 years is
                    // the epoch, and 8 hours shifts it to UTC+8.
                    ComboTime.text = string.Format("{0:yyyy\\/MM\\/dd H:mm}", new DateTime().AddYears(1969).AddHours(8).AddSeconds(BettingHistory.buyTime[index]));
                }
                break;

            case msgType.drawing:
                needDrawingMSG = true;
                CheckMSG();
                // 等待開獎
                int second = (int)args[0];
                // Any running seconds tween is replaced, so EndsSec counts linearly from args[0]
                // to zero over that many seconds.
                lb_Sec.GetComponent<UILabel>().text = "";
                if (EndsSecTween != null)
                {
                    EndsSecTween.Pause();
                    EndsSecTween.Kill();
                }
                EndsSec = second;
                EndsSecTween = HOTween.To(this, second, new TweenParms().Prop("EndsSec", 0).Ease(EaseType.Linear));
                break;

            case msgType.pastRes:
                // 上次中獎號碼
                Dlg_Combo.SetActive(false);
                CheckMSG();
                MSG_lottery.SetActive(true);
                Dlg_PastResults.SetActive(true);
                Dlg_PickConfirm.SetActive(false);
                // args[0] is a row index into the viewed month's cached results.
                int n = (int)args[0];
                SetOnePastResult(n);
                CloseManyCheck();
                break;

			case msgType.pickCon:
                //確認號碼對話
                Dlg_Combo.SetActive(false);
                CheckMSG();
                Dlg_PastResults.SetActive(false);
                MSG_lottery.SetActive(true);
                // A multi-bet shows the reply dialog with the multiplier placed into localised
                // text 899. A normal submit shows the confirm dialog filled by SortConfirm.
                if (cs_main.getInstance.getCsLo._isManyBet)
                {
                    OpenReponeCheck();
                    string word = string.Format(GMethod.getLocalizeString("899"), now_bet);
                    _lbl_repone_msg.text = word;
                }
                else
                {
                    Dlg_PickConfirm.SetActive(true);
                }
                break;

            // hide all
            default:
                // Any other mode, including 0, hides the three content dialogs and the multi-bet
                // panel but leaves the layer active.
                Dlg_Combo.SetActive(false);
                CheckMSG();
                Dlg_PastResults.SetActive(false);
                Dlg_PickConfirm.SetActive(false);
                CloseManyCheck();
                break;
        }
    }

    /// <summary>
    /// Hides every dialog and the layer; the multi-bet panel is left as it is.
    /// </summary>
    private void HideMSG()
    {
        Dlg_Combo.SetActive(false);
        Dlg_Drawing.SetActive(false);
        Dlg_PastResults.SetActive(false);
        Dlg_PickConfirm.SetActive(false);
        MSG_lottery.SetActive(false);
    }

    /// <summary>
    /// Shows the waiting dialog only on the first tab, when requested and outside the show, and
    /// returns whether it did. Otherwise only the waiting dialog is hidden.
    /// </summary>
    private bool CheckMSG()
    {
        if (tagsNowPage&&needDrawingMSG && !isDrawing)
        {
            MSG_lottery.SetActive(true);
            Dlg_Combo.SetActive(false);
			Dlg_Drawing.SetActive(true);
			Dlg_PastResults.SetActive(false);
			Dlg_PickConfirm.SetActive(false);
            CloseManyCheck();
            return true;
        }
        Dlg_Drawing.SetActive(false);
        return false;
    }

    // 過往開獎
    private int[] getLotteryTotalBet(int _total_sel_number, int _total_winning_number)
    {
        // Counts winning tickets per tier from six matches down to one. For more than six picks it
        // scans combo entries 1..258 for the same pick and hit counts and reverses
        // getTotalMatchTicket; with no match the result stays all zeros. For six picks, one ticket
        // lands at index 6 − hits (3 hits → index 3), and zero hits gives all zeros.
        int[] _total_bet = new int[6];
        if (_total_winning_number > 0 && _total_sel_number > MAX_PICK)
        {
            for (int i = 1; i <= 258; i++)
            {
                cs_lottery_combo_xml combo_xml = cs_xml_data.getInstance.getLotteryCombo(i);
                if (_total_sel_number == combo_xml.getTotalSelNumber && _total_winning_number == combo_xml.getTotalWinningNumber)
                {
                    _total_bet[0] = combo_xml.getTotalMatchTicket[5];
                    _total_bet[1] = combo_xml.getTotalMatchTicket[4];
                    _total_bet[2] = combo_xml.getTotalMatchTicket[3];
                    _total_bet[3] = combo_xml.getTotalMatchTicket[2];
                    _total_bet[4] = combo_xml.getTotalMatchTicket[1];
                    _total_bet[5] = combo_xml.getTotalMatchTicket[0];
                    return _total_bet;
                }
            }
        }
        else if (_total_winning_number > 0 && _total_sel_number == MAX_PICK)
        {
            if (_total_winning_number == 1)
                _total_bet = new int[] { 0, 0, 0, 0, 0, 1 };
            else if (_total_winning_number == 2)
                _total_bet = new int[] { 0, 0, 0, 0, 1, 0 };
            else if (_total_winning_number == 3)
                _total_bet = new int[] { 0, 0, 0, 1, 0, 0 };
            else if (_total_winning_number == 4)
                _total_bet = new int[] { 0, 0, 1, 0, 0, 0 };
            else if (_total_winning_number == 5)
                _total_bet = new int[] { 0, 1, 0, 0, 0, 0 };
            else if (_total_winning_number == 6)
                _total_bet = new int[] { 1, 0, 0, 0, 0, 0 };
        }
        return _total_bet;
    }

    /// <summary>
    /// Inserts a comma every three digits from the right. Inserting at i never shifts characters
    /// left of i, so scanning right to left is enough: "1234567" gets commas at 4 and then 1,
    /// giving "1,234,567".
    /// </summary>
    private string getMoneyTranf(double _payMoney)
    {
        string _moneyTranf = "" + _payMoney;
        int strLen = _moneyTranf.Length;
        int count = 0;
        for (int i = strLen - 1; i > 0; i--)
        {
            count++;
            if (count == 3)
            {
                _moneyTranf = _moneyTranf.Insert(i, ",");
                count = 0;
            }
        }
        return _moneyTranf;
    }
    
    /// <summary>
    /// Colours the detail dialog for a just-submitted pick using the same ascending walk as
    /// ShowMSG's combo case. It hides all markers since nothing is opened yet and stamps the
    /// current UTC+8 time. number must be ascending and non-empty.
    /// </summary>
    private void SortDetail(int[] number)
    {
        int i = 0;
        for (int j = 0; j < ComboBallBg.Length; j++)
        {
            if (j + 1 == number[i])
            {
                if (number.Length > 6)
                    ComboBallBg[j].spriteName = "lot_ball_reb_bg";
                else
                    ComboBallBg[j].spriteName = "lot_ball_green_bg";

                i = Mathf.Clamp(i + 1, 0, number.Length - 1);
            }
            else
            {
                ComboBallBg[j].spriteName = "lot_ball_white_bg";
            }
        }
        for (int j = 0; j < MAX_PICK; j++)
        {
            ComboLight[j].SetActive(false);
        }
        // The label shows the submit time, not a draw time.
        ComboTime.text = string.Format("{0:yyyy\\/MM\\/dd H:mm}", DateTime.UtcNow.AddHours(8));
    }

    /// <summary>
    /// Fills the past-results dialog from row index of the viewed month. That month must be cached,
    /// which holds when the row was drawn from it.
    /// </summary>
    private void SetOnePastResult(int index)
    {
        Draw.text = "";

        // Draw times are epoch seconds shown as a UTC+8 date.
        string str_time = string.Format("{0:yyyy\\/MM\\/dd}", new DateTime().AddYears(1969).AddHours(8).AddSeconds(PastResults[PastResultsTime.Year * MAX_BET_UI + PastResultsTime.Month].lotteryTime[index]));

        DrawDate.text = str_time; // 時間
        TotalPrize.text = PastResults[PastResultsTime.Year * MAX_BET_UI + PastResultsTime.Month].gold[index].ToString(); // 總獎金
        for (int i = 0; i < pastResultsBall.Length; i++)
        {
            pastResultsBall[i].SetNum(PastResults[PastResultsTime.Year * MAX_BET_UI + PastResultsTime.Month].num[index][i]);// 球狀態
        }
        for (int i = 0; i < pastResultsLabel.Length; i++)
        {
            int w = PastResults[PastResultsTime.Year * MAX_BET_UI + PastResultsTime.Month].player[index][i];
            long p = PastResults[PastResultsTime.Year * MAX_BET_UI + PastResultsTime.Month].totalGold[index][i];
            pastResultsLabel[i].SetWinner(w);// 獎人數
            pastResultsLabel[i].SetPrizeMoneyEach(p);// 本獎金額
            // In the top two tiers with no winners, the prize each shows 0 and the pool moves to
            // the next-estimate column. Other tiers pass -1, which shows blank.
            if (i == 0 || i == 1)
            {
                if(w == 0)
                {
                    pastResultsLabel[i].SetPrizeMoneyEach(0);
                    pastResultsLabel[i].SetNextEstimatedPrize(p);
                    continue;
                }
            }
            pastResultsLabel[i].SetNextEstimatedPrize(-1);// 下注金額
        }
    }

    /// <summary>
    /// Shows up to twelve numbers spread between ballStartPosX and ballEndPosX and hides the unused
    /// slots. Six numbers step by 675/5 = 135, giving x = -338, -203, -68, 67, 202 and 337 at scale
    /// 0.52 + 6 × 0.08 = 1.0; twelve numbers give scale 0.52. At least two numbers are needed.
    /// </summary>
    private void SortConfirm(int[] number)
    {
        int i = 0;
        for (i = 0; i < number.Length && i < MAX_BET_UI; i++)
        {
            pickConfirmBall[i].SetNum(number[i]);
            pickConfirmBall[i].SetPositionX(ballStartPosX + i * (ballEndPosX - ballStartPosX) / (Mathf.Clamp(number.Length, 0, MAX_BET_UI) - 1));
            pickConfirmBall[i].SetScale((0.52f + (MAX_BET_UI - Mathf.Clamp(number.Length, 0, MAX_BET_UI)) * 0.08f));
            // Rewinds each ball's entry tween so it plays again when the dialog opens.
            pickConfirmBall[i].Ball.GetComponent<TweenPosition>().ResetToBeginning();
            pickConfirmBall[i].SetActive(true);
        }
        for (; i < MAX_BET_UI; i++)
            pickConfirmBall[i].SetActive(false);
    }

    /// <summary>
    /// Toggles one ball and rebalances counts; selecting is refused once 49 are picked. Past six
    /// picks, computer picks fold into nNowPickCount and every pick becomes COMBO. At six or fewer,
    /// COMBO balls return to SELECT_SELF. Button states are recomputed at the end.
    /// </summary>
    private void SwitchNumSelect(int num, bool isSelf = true)
    {
        // Since the fold, COMBO balls are counted in nNowPickCount, so they decrement it.
        if (nBallType[num] == BALL_TYPE.SELECT_SELF || nBallType[num] == BALL_TYPE.COMBO)
        {
            nBallType[num] = BALL_TYPE.NONE;
            spBall[num].spriteName = BALL_TYPE_NAME[nBallType[num]];
            nNowPickCount--;
        }
        else if (nBallType[num] == BALL_TYPE.SELECT_COM)
        {
            nBallType[num] = BALL_TYPE.NONE;
            spBall[num].spriteName = BALL_TYPE_NAME[nBallType[num]];
            nComPickCount--;
        }
        else if (nBallType[num] == BALL_TYPE.NONE)
        {
            if (nNowPickCount + nComPickCount >= ALL_NUM)
                return;

            if (isSelf)
            {
                nBallType[num] = BALL_TYPE.SELECT_SELF;
                nNowPickCount++;
            }
            else
            {
                nBallType[num] = BALL_TYPE.SELECT_COM;
                nComPickCount++;
            }
        }

        // 5 by hand plus 1 by computer stays as it is. A 7th hand pick makes 7 > 6, so counts
        // become 7 and 0 and all seven balls turn COMBO.
        if (nNowPickCount + nComPickCount > MAX_PICK)
        {
            nNowPickCount = nNowPickCount + nComPickCount;
            nComPickCount = 0;
            for (int i = 0; i < ALL_NUM; i++)
            {
                if (nBallType[i] != BALL_TYPE.NONE && nBallType[i] != BALL_TYPE.COMBO)
                {
                    nBallType[i] = BALL_TYPE.COMBO;
                    spBall[i].spriteName = BALL_TYPE_NAME[nBallType[i]];
                }
            }
        }
        else
        {
            // Only the toggled ball needs a new sprite here; the loop below demotes any COMBO
            // balls.
            spBall[num].spriteName = BALL_TYPE_NAME[nBallType[num]];
            for (int i = 0; i < ALL_NUM; i++)
            {
                if (nBallType[i] == BALL_TYPE.COMBO)
                {
                    nBallType[i] = BALL_TYPE.SELECT_SELF;
                    spBall[i].spriteName = BALL_TYPE_NAME[nBallType[i]];
                }
            }
        }

        // The pick button is enabled only below six hand picks.
        if (nNowPickCount < MAX_PICK)
            BtnSetActive(Button_pick, true);
        else
            BtnSetActive(Button_pick, false);
        if (nNowPickCount + nComPickCount > 0)
            BtnSetActive(Button_clear, true);
        else
            BtnSetActive(Button_clear, false);
        // Submit needs 6..49 picks, then CheckSubmit adds the money condition.
        if (nNowPickCount + nComPickCount >= MAX_PICK && nNowPickCount + nComPickCount <= ALL_NUM)
        {
            PickSubmit = true;
            CheckSubmit();
        }
        else
        {
            PickSubmit = false;
            CheckSubmit();
        }
    }

    private void QuickPick()
    {
        // QuickPick first undoes earlier computer picks listed in nComPickNum, leaving hand picks
        // alone.
        for (int i = 0; i < nComPickNum.Length; i++)
        {
            if (nComPickNum[i] != -1 && nBallType[nComPickNum[i]] == BALL_TYPE.SELECT_COM)
            {
                SwitchNumSelect(nComPickNum[i], false);
                nComPickNum[i] = -1;
            }
        }
        // Draws random balls until hand and computer picks total six; with 4 hand picks, i runs 4
        // and 5 and fills nComPickNum slots 0 and 1. A collision with a picked ball retries the
        // same slot by stepping i back.
        for (int i = nNowPickCount; i < MAX_PICK; i++)
        {
            int tt = UnityEngine.Random.Range(0, ALL_NUM);
            if (nBallType[tt] == BALL_TYPE.NONE)
            {
                nComPickNum[i - nNowPickCount] = tt;
                SwitchNumSelect(tt, false);
            }
            else
            {
                i--;
                continue;
            }
        }
        // Set directly after the loop to six minus hand picks.
        nComPickCount = MAX_PICK - nNowPickCount;
        CountMoney();
    }

    private void NumClear()
    {
        // Tracked computer picks are removed first so nComPickNum is reset, then every remaining
        // pick is toggled off, leaving both counts at zero.
        for (int i = 0; i < nComPickNum.Length; i++)
        {
            if (nComPickNum[i] != -1 && nBallType[nComPickNum[i]] == BALL_TYPE.SELECT_COM)
            {
                SwitchNumSelect(nComPickNum[i], false);
                nComPickNum[i] = -1;
            }
        }
        for (int i = 0; i < ALL_NUM; i++)
        {
            if (nBallType[i] != BALL_TYPE.NONE)
            {
                SwitchNumSelect(i);
            }
        }
        CountMoney();
    }

    private void CountMoney()
    {
        // Below six picks the total shows 0 and MoneySubmit keeps its old value.
        if (nNowPickCount + nComPickCount < MAX_PICK)
        {
            lbGoldCount.text = "0";
        }
        else
        {
            // Cost = tickets × ticket price from lottery info 1, with tickets = nComboCount[picks
            // − 6]. Eight picks cost 28 tickets. The label turns red when the player's money falls
            // short.
            lbGoldCount.text = GMethod.conversionCashPoint((nComboCount[nNowPickCount + nComPickCount - MAX_PICK] * cs_xml_data.getInstance.getLotteryInfo(1).getTicketPay).ToString(), 3, ",");
            if (nComboCount[nNowPickCount + nComPickCount - MAX_PICK] * cs_xml_data.getInstance.getLotteryInfo(1).getTicketPay > cs_player_self_data.getInstance.full_show_info.money)
            {
                lbGoldCount.color = Color.red;
                MoneySubmit = false;
            }
            else
            {
                lbGoldCount.color = Color.yellow;
                MoneySubmit = true;
            }
        }
        CheckSubmit();
    }

    private void CheckSubmit()
    {
        // The submit button is enabled only when both the pick and money checks pass.
        if (PickSubmit && MoneySubmit)
        {
            BtnSetActive(Button_submit, true);
        }
        else
        {
            BtnSetActive(Button_submit, false);
        }
    }

    // open_num 選號驗證
    private void OpenManyCheck()
    {
        // Opens the multiplier panel with 10× preselected, or 1× when the player cannot afford ten
        // tickets, then refreshes the cost label and confirm button.
        for (int i = 0; i < _spChooseBet.Length; i++)
        {
            _spChooseBet[i].spriteName = "lot_btn_pick_bg";
        }
        // 餘額不足900顆球關掉選10
        if (cs_player_self_data.getInstance.full_show_info.money < 10 * cs_xml_data.getInstance.getLotteryInfo(1).getTicketPay)
        {
            // 自動開關選1倍
            _spChooseBet[0].spriteName = "lot_btn_choose_bg";
            now_bet = 1;
        }
        else
        {
            // 自動開關選10倍
            _spChooseBet[1].spriteName = "lot_btn_choose_bg";
            now_bet = 10;
        }
        SetChcekMoney();
        _panel_pick_dlg.SetActive(true);
        _Dlg_PickConfirm.SetActive(true);
        _Dlg_PickRepone.SetActive(false);
    }

    // 關閉多球選號驗證
    private void CloseManyCheck()
    {
        // Hides the multi-bet panel and both of its sub-dialogs.
        _panel_pick_dlg.SetActive(false);
        _Dlg_PickConfirm.SetActive(false);
        _Dlg_PickRepone.SetActive(false);
    }

    // open_num 回應訊息
    private void OpenReponeCheck()
    {
        // Shows the multi-bet panel with the reply dialog in place of the multiplier choice.
        _panel_pick_dlg.SetActive(true);
        _Dlg_PickConfirm.SetActive(false);
        _Dlg_PickRepone.SetActive(true);
    }

    // 選擇幾倍被選號碼的下注
    private void ChooseBet(int _choose)
    {
        // Only 1, 10, 100 and 1000 highlight a button; any other value is still stored.
        now_bet = _choose;
        for (int i = 0; i < _spChooseBet.Length; i++)
        {
            _spChooseBet[i].spriteName = "lot_btn_pick_bg";
        }

        if (now_bet == 1)
        {
            _spChooseBet[0].spriteName = "lot_btn_choose_bg";
        }
        else if (now_bet == 10)
        {
            _spChooseBet[1].spriteName = "lot_btn_choose_bg";
        }
        else if (now_bet == 100)
        {
            _spChooseBet[2].spriteName = "lot_btn_choose_bg";
        }
        else if (now_bet == 1000)
        {
            _spChooseBet[3].spriteName = "lot_btn_choose_bg";
        }

        SetChcekMoney();
    }

    /// <summary>
    /// Cost = multiplier × ticket price; 10× at price P costs 10P. When this exceeds the player's
    /// money the label turns red and confirm is disabled.
    /// </summary>
    private void SetChcekMoney()
    {
        string strbet = "" + ((now_bet * cs_xml_data.getInstance.getLotteryInfo(1).getTicketPay));
        _lbl_gold_bet.text = GMethod.conversionCashPoint(strbet, 3, ",");

        if (now_bet * cs_xml_data.getInstance.getLotteryInfo(1).getTicketPay > cs_player_self_data.getInstance.full_show_info.money)
        {
            _lbl_gold_bet.color = Color.red;
            BtnSetActive(Button_pick_confirm, false);
        }
        else
        {
            _lbl_gold_bet.color = Color.yellow;
            BtnSetActive(Button_pick_confirm, true);
        }
    }

    // 改變異色
    private void BtnSetActive(GameObject btn, bool isActive)
    {
        // Greys or restores a button. On disable, the collider and UIButtons go off before
        // recolouring; on enable, they come on after. The button needs at least two children with
        // sprites, and any TweenColor on it or those children gets from and to set to the same
        // colour.
        Color ttcolor;
        if (isActive)
            ttcolor = Color.white;
        else
            ttcolor = Color.gray;

        if(!isActive)
        {
            btn.GetComponent<BoxCollider>().enabled = isActive;
            UIButton[] allcomp = btn.GetComponents<UIButton>();
            foreach (UIButton ub in allcomp)
            {
                ub.isEnabled = isActive;
                ub.disabledColor = ttcolor;
            }
        }
        btn.transform.GetChild(0).GetComponent<UISprite>().color = ttcolor;
        btn.transform.GetChild(1).GetComponent<UISprite>().color = ttcolor;
        if (btn.GetComponent<TweenColor>())
        {
            btn.GetComponent<TweenColor>().from = ttcolor;
            btn.GetComponent<TweenColor>().to = ttcolor;
        }
        if (btn.transform.GetChild(0).GetComponent<TweenColor>())
        {
            btn.transform.GetChild(0).GetComponent<TweenColor>().from = ttcolor;
            btn.transform.GetChild(0).GetComponent<TweenColor>().to = ttcolor;
        }
        if (btn.transform.GetChild(1).GetComponent<TweenColor>())
        {
            btn.transform.GetChild(1).GetComponent<TweenColor>().from = ttcolor;
            btn.transform.GetChild(1).GetComponent<TweenColor>().to = ttcolor;
        }
        if (isActive)
        {
            UIButton[] allcomp = btn.GetComponents<UIButton>();
            foreach (UIButton ub in allcomp)
            {
                ub.isEnabled = isActive;
                ub.disabledColor = ttcolor;
            }
            btn.GetComponent<BoxCollider>().enabled = isActive;
        }
    }

    /// <summary>
    /// Writes one history row. Each index below 20 clones the template 184 units below the last
    /// row, so the pool holds one row more than filled; HideHistoryBall hides the extra. From index
    /// 20 on, rows are reused modulo 20 and renamed with the real record index for clicks and
    /// paging.
    /// </summary>
    private void SetHistoryBall(int index, int[] number, long time, double gold, bool isCombo = false, bool isLocked = false)
    {
        if (index < YYYYMM_COUNT)
        {
            // At index 0, clones left from an earlier fill are destroyed so the pool is rebuilt
            // from the template.
            if (index == 0 && record_group.Count > 1)
                clearHistoryResult();
            if (index == 0 && record_group.Count > 1)
                clearHistoryResult();
            if (index == 0 && record_group.Count > 1)
                clearHistoryResult();
            if (index == 0 && record_group.Count > 1)
                clearHistoryResult();
            GameObject childObj = (GameObject)GameObject.Instantiate(record_group[0].List);
            childObj.name = "RecordGroup_" + record_group.Count;
            childObj.transform.parent = record_group[0].List.transform.parent;
            childObj.transform.localPosition = record_group[record_group.Count - 1].List.transform.localPosition + new Vector3(0, -184, 0);
            childObj.transform.localScale = record_group[0].List.transform.localScale;
            HistoryList hDay = new HistoryList();
            hDay.Init(childObj);
            record_group.Add(hDay);

            // The back box shows when the row's first opened number is non-zero.
            if (BettingHistory.open[index][0] == 0)
            {
                record_group[index].SetBoxActive(false);
            }
            else
            {
                record_group[index].SetBoxActive(true);
            }
        }
        else if (index >= YYYYMM_COUNT)
        {
            int index_temp = index;
            // Repeated subtraction gives index mod 20, so record 47 goes to row 7.
            while (index >= YYYYMM_COUNT)
            {
                index -= YYYYMM_COUNT;
            }
            // 第二個開始
            record_group[index].List.gameObject.name = "RecordGroup_" + index_temp;

            if (BettingHistory.open[index_temp][0] == 0)
            {
                record_group[index].SetBoxActive(false);
            }
            else
            {
                record_group[index].SetBoxActive(true);
            }
        }
        
        // Seconds into the UTC+8 day (28800 s is 8 hours). If time % 86400 = 70000, this gives
        // 98800, which wraps to 12400.
        long time_temp = time % 86400 + 28800;
        if (time_temp - 86400 >= 0)
        {
            time_temp = time_temp - 86400;
        }
        record_group[index].SetNum(number);
        record_group[index].SetDate(time);
        record_group[index].SetTime(GMethod.getTimeFromSec(time_temp));
        record_group[index].SetGold(GMethod.conversionCashPoint(gold.ToString(), 3, ","));
        record_group[index].SetCombo(isCombo);
        record_group[index].SetLocked(isLocked);
        record_group[index].SetActive(true);

        // The collider and scrollbar are reset to the top after every row write.
        HistoryContents.GetComponent<BoxCollider>().center = new Vector3(-121, -887.6f, 0);
        HistoryScrollBar.value = 0;
    }

    private void HideHistoryBall(int index)
    {
        // Hides pooled rows from index on, including the extra clone left by SetHistoryBall.
        for (int i = index; i < record_group.Count; i++)
        {
            record_group[i].SetActive(false);
        }
    }

    private void SortInnerPanel()
    {
        // Runs when a history drag ends. The collider follows the scroll position first, even when
        // there is no data.
        HistoryContents.GetComponent<BoxCollider>().center = new Vector3(-121, -130 - HistoryInnerPanel.transform.localPosition.y, 0);
        if (BettingHistory == null)
        {
            return;
        }
        if (BettingHistory.nNowPage > BettingHistory.nTotalPage)
        {
            return;
        }
        float ys = HistoryInnerPanel.gameObject.transform.localPosition.y;
        
        // Row under the view is floor((y + 128) / 213) + 1; y = 3070 gives floor(15.01) + 1 = 16.
        int unUseActive = Mathf.FloorToInt((ys + 128) / 213f);
        int theUnUseActive = unUseActive + 1;

        // Only the exact value 16 triggers a request, and only when a later page exists.
        if (theUnUseActive == 16 && BettingHistory.nNowPage != BettingHistory.nTotalPage)
        {
            cs_lottery_main.getInstance.RequireHistory(BettingHistory.nNowPage + 1, HISTORY_DATA_IN_PAGE);
            HistoryLoading.SetActive(true);
        }
        // At 0, the previous twenty records are written back into the pool.
        if(theUnUseActive == 0)
        {
            // The first row's name holds the record index it shows; 0 means the list is already at
            // the start.
            string[] sArray = record_group[0].List.gameObject.name.Split('_');
            int oriNum = int.Parse(sArray[1]);
            if(oriNum > 0)
            {
                int back = oriNum - 1;
                // With the first row named RecordGroup_20, records 19 down to 0 go into rows 19
                // down to 0.
                int i = HISTORY_DATA_IN_PAGE - 1;
                for ( ; back >= oriNum - HISTORY_DATA_IN_PAGE; back--, i--)
                {
                    if (BettingHistory.open[back][0] == 0)
                    {
                        record_group[i].SetBoxActive(false);
                    }
                    else
                    {
                        record_group[i].SetBoxActive(true);
                    }

                    record_group[i].List.gameObject.name = "RecordGroup_" + back;
                    int[] number = BettingHistory.num[back];
                    long time = BettingHistory.lotteryTime[back];
                    double gold = BettingHistory.gold[back];
                    long time_temp = time % 86400 + 28800;
                    if (time_temp - 86400 >= 0)
                    {
                        time_temp = time_temp - 86400;
                    }
                    record_group[i].SetNum(number);
                    record_group[i].SetDate(time);
                    record_group[i].SetTime(GMethod.getTimeFromSec(time_temp));
                    record_group[i].SetGold(GMethod.conversionCashPoint(gold.ToString(), 3, ","));
                    record_group[i].SetCombo(true);
                    record_group[i].SetLocked(false);
                    record_group[i].SetActive(true);
                }
                
                // The page counter moves back one, and the scrollbar and collider are placed near
                // the end of the refilled block.
                BettingHistory.nNowPage = BettingHistory.nNowPage - 1;
                HistoryScrollBar.value = 0.98f;
                HistoryContents.GetComponent<BoxCollider>().center = new Vector3(-121, -3172, 0);
            }
        }
    }

    private void clearHistoryResult()
    {
        // Destroys every clone, keeps the template and renames it for index 0, so the pool holds
        // one row.
        for (int i = record_group.Count - 1; i >= 1; i--)
        {
            record_group[i].Destory();
            record_group.RemoveAt(i);
        }
        record_group[0].List.gameObject.name = "RecordGroup_" + 0;
    }

    private void SortLeftInnerPanel()
    {
        // Snaps the month list to one of 17 steps from the top. Value 0.6 gives round(0.4 × 17) =
        // 7 months back, and step 17 is pulled back to 16.
        int selected_value = Mathf.RoundToInt((1 - LeftScrollBar.value) * barStep);
        if (selected_value == barStep)
        {
            selected_value = barStep - 1;
        }
        // Bar target for the step: 1 − 7 × 0.06 − 0.01 = 0.57 for step 7.
        float newValue = 1 - selected_value * barPoint - 0.01f;

        PastResultsTime = DateTime.UtcNow.AddHours(8);
        int nowmonths = DateTime.UtcNow.AddHours(8).Month;
        PastResultsTime = PastResultsTime.AddMonths(-selected_value);
        // A month before the earliest allowed one is clamped to it, and the step is derived from
        // the current month number minus STARTMONTHS.
        if (PastResultsTime < new DateTime(2014, 8, 1))
        {
            PastResultsTime = new DateTime(2014, 8, 1);
            selected_value = nowmonths - STARTMONTHS;
            newValue = 1 - selected_value * barPoint - 0.01f;
        }

        // A changed month requests page 1, clears the right list and shows loading.
        if (selected_value != lastBarIndex)
        {
            cs_lottery_main.getInstance.RequireResults(PastResultsTime.Year, PastResultsTime.Month, 1, RESULTS_DATA_IN_PAGE);
            HidePastResult(0);
            PastLoading.SetActive(true);
            lastBarIndex = selected_value;
        }

        // The tween goes 0.02 below the step value, floored at 0; step 7 tweens to 0.55 over 0.3
        // s.
        float a = newValue - 0.02f;
        if (a < 0)
        {
            a = 0;
        }
        // When the snap ends, ResetLeftInnerPanel scrolls the right list to its top.
        HOTween.To(LeftScrollBar, 0.3f, new TweenParms().Prop("scrollValue", a).Ease(EaseType.EaseInSine).OnComplete(ResetLeftInnerPanel));
        PageResRightContents.GetComponent<BoxCollider>().center = new Vector3(0, -1050 - RightInnerPanel.transform.localPosition.y, 0);
    }

    private void ResetLeftInnerPanel()
    {
        RightScrollBar.value = 0;
    }

    private void SortRightInnerPanel()
    {
        // Requests the next page once the right scrollbar passes (total − 10) / total, where total
        // is the rows loaded; 20 rows give a threshold of 0.5.
        int sortNum = 5;
        int out_num = 5;
        
        PageResRightContents.GetComponent<BoxCollider>().center = new Vector3(0, -1050 - RightInnerPanel.transform.localPosition.y, 0);

        // Nothing happens when the month is not cached or its last page is already loaded.
        int index = PastResultsTime.Year * MAX_BET_UI + PastResultsTime.Month;
        if (!PastResults.ContainsKey(index))
        {
            return;
        }
        if (PastResults[index].nNowPage >= PastResults[index].nTotalPage)
        {
            return;
        }
        float total = (PastResults[index].nNowPage - 1) * RESULTS_DATA_IN_PAGE + PastResults[index].nDataInPage;
        float check = (total - sortNum - out_num) / total;
        if (RightScrollBar.value > check)
        {
            cs_lottery_main.getInstance.RequireResults(PastResultsTime.Year, PastResultsTime.Month, PastResults[index].nNowPage + 1, RESULTS_DATA_IN_PAGE);
            PastLoading.SetActive(true);
        }
    }

    private bool CheckPastResults()
    {
        // Whether the viewed month has a cache entry.
        if (PastResults.ContainsKey(PastResultsTime.Year * MAX_BET_UI + PastResultsTime.Month))
        {
            return true;
        }
        return false;
    }

    private void SetPastResult(int index, long time, int[] num)
    {
        // When the pool is short, the template is cloned 119 units below the last row. Rows are
        // written in order, so each call adds at most one.
        if (index >= day_record.Count)
        {
            GameObject childObj = (GameObject)GameObject.Instantiate(day_record[0].Btn);
            childObj.name = "Button_dayrecord" + day_record.Count;
            childObj.transform.parent = day_record[0].Btn.transform.parent;
            childObj.transform.localPosition = day_record[day_record.Count - 1].Btn.transform.localPosition + new Vector3(0, -119, 0);
            childObj.transform.localScale = day_record[0].Btn.transform.localScale;
            DayRecord tDay = new DayRecord();
            tDay.Init(childObj);
            day_record.Add(tDay);
        }

        DateTime tDateTime = new DateTime();
        // Epoch seconds shifted to UTC+8.
        tDateTime = tDateTime.AddYears(1969).AddHours(8).AddSeconds(time);
        day_record[index].SetMonth(tDateTime.Month);
        day_record[index].SetDay(tDateTime.Day);
        // Ticks are 100 ns units, so Ticks / 10^7 is seconds, and % 86400 gives seconds into the
        // UTC+8 day.
        day_record[index].SetTime(GMethod.getTimeFromSec((int)(tDateTime.Ticks / 10000000 % 86400)));
        day_record[index].SetNum(num);
        day_record[index].SetActive(true);
    }

    /// <summary>
    /// Hides pooled rows from index on. With rows left, nodata moves 119 below the last pooled row;
    /// with none, nodata is shown and both markers go to the origin. The caller sets nodata's final
    /// visibility.
    /// </summary>
    private void HidePastResult(int index)
    {
        for (int i = index; i < day_record.Count; i++)
        {
            day_record[i].SetActive(false);
        }
        if (index > 0)
        {
            PastNodata.transform.localPosition = day_record[day_record.Count - 1].Btn.transform.localPosition + new Vector3(0, -119, 0);
            PastLoading.transform.position = new Vector3(0.05635f, -0.18635f, -0.63f);
        }
        else
        {
            PastNodata.transform.localPosition = Vector3.zero;
            PastNodata.SetActive(true);

            PastLoading.transform.localPosition = Vector3.zero;
        }
    }

    private void clearPastResult()
    {
        // Destroys every pooled row including the template.
        for (int i = day_record.Count - 1; i >= 0; i--)
        {
            day_record[i].Destory();
            day_record.RemoveAt(i);
        }
    }

    private void RemovePastResult(int key)
    {
        // Drops one month's cached results by key.
        PastResults.Remove(key);
    }

    private void ResetPastResult()
    {
        // Drops the current month's cache so the tab fetches it again with the new draw.
        DateTime tDateTime = DateTime.UtcNow.AddHours(8);
        PastResults.Remove(tDateTime.Year * MAX_BET_UI + tDateTime.Month);
    }

    private void SortFrequencyChart()
    {
        // Writes the five hot numbers into the first five chart rows, and a zero entry leaves its
        // row unchanged. Chosen % is times × 100 / total, truncated: 12 of 300 gives 4%.
        int total_count = cs_main.getInstance.getCsLo._nTotalTimes;
        int tNum;
        for (int i = 0; i < 5; i++)
        {
            tNum = cs_main.getInstance.getCsLo._nHotNum[i];
            if (tNum == 0)
            {
                continue;
            }
            TableNum[i].text = "" + tNum;
            TableFrequency[i].text = "" + cs_main.getInstance.getCsLo._nNumTimes[tNum - 1];
            TableChosen[i].text = (int)(100f * cs_main.getInstance.getCsLo._nNumTimes[tNum - 1] / total_count) + "%";
        }
    }

    public void ResetDrawingResault()
    {
        // Clears every result and hides every result slot.
        for (int i = 0; i < drawingResault.Length; i++)
        {
            drawingResault[i] = -1;
            show_ball[i].SetACtive(false);
        }
        for (int i = 0; i < ALL_NUM; i++)
        {
            // Scatters balls around (-291, -51) with integer offsets from -200 to 199.
            ball[i].transform.localPosition = new Vector3(-291 + UnityEngine.Random.Range(-200, 200),
                                                           -51 + UnityEngine.Random.Range(-200, 200),
                                                           0);
        }

        // Resets the slot index and both show flags so the next show starts from slot 0.
        DrawingIndex = 0;
        isDrawing = false;
        hasPrepareDrawing = false;
    }

    public void ShowDrawing()
    {
        // Starts the show with FIRE lights and a sound effect, hides the scrolling text, dialogs
        // and tabs, and sets isDrawing, which blocks ShowMSG.
        m_lightType = showLightType.FIRE;
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
        isDrawing = true;
        FlowwriterRoot.SetActive(false);
        HideMSG();
        DrawingShowRoot.SetActive(true);
        for (int i = 0; i < ALL_NUM; i++)
        {
            // Each ball gets a random animation speed of 30..59 frames per second and its first
            // tumble tween.
            ball[i].GetComponent<UISpriteAnimation>().framesPerSecond = UnityEngine.Random.Range(30, 60);
            ball[i].GetComponent<UISpriteAnimation>().enabled = true;
            DrawingNewTween(i);
        }
        tags.SetActive(false);
    }

    public void HideDrawing()
    {
        // Stops every ball's position tween and restores the scrolling text and tabs.
        FlowwriterRoot.SetActive(true);
        DrawingShowRoot.SetActive(false);
        for (int i = 0; i < ALL_NUM; i++)
        {
            if (ballTweenPos[i] != null)
            {
                ballTweenPos[i].Pause();
                ballTweenPos[i].Kill();
            }
        }
        tags.SetActive(true);
    }

    public void DrawingContinueTween(TweenEvent parms)
    {
        // OnComplete of a tumble tween; parms[0] is the ball index given to OnComplete.
        int i = (int)(((object[])parms.parms)[0]);
        DrawingNewTween(i);
    }

    public void DrawingNewTween(int i)
    {
        // A ball already drawn freezes on its number sprite and its tumble chain stops.
        for (int j = 0; j < MAX_PICK; j++)
        {
            if (i == drawingResault[j])
            {
                ball[i].GetComponent<UISpriteAnimation>().enabled = false;
                // Index 4 gives "lot_show_ball05" and index 20 gives "lot_show_ball21".
                ball[i].GetComponent<UISprite>().spriteName = "lot_show_ball" + (i < 9 ? "0" : "") + (i + 1);
                return;
            }
        }
        
        // Target is a random point at radius 125..204 and a random angle.
        float aa = (UnityEngine.Random.Range(125, RADIUS));
        float bb = UnityEngine.Random.value * Mathf.PI * 2f;

        Vector3 EndPos = new Vector3(
            aa * Mathf.Cos(bb),
            aa * Mathf.Sin(bb),
            0);
        // If that target is lower than the ball, it is moved to the full radius 205 at the angle
        // halfway toward straight down (1.5π), so π becomes 1.25π.
        if (EndPos.y < ball[i].transform.localPosition.y)
        {
            aa = (RADIUS);
            bb = (bb - Mathf.PI * 1.5f) / 2 + Mathf.PI * 1.5f;

            EndPos = new Vector3(
            aa * Mathf.Cos(bb),
            aa * Mathf.Sin(bb),
            0);
        }
        // Duration is distance / 820, so the ball moves 820 units per second, easing in when it
        // falls and out when it rises.
        float timeTween = Vector3.Distance(EndPos, ball[i].transform.localPosition) / 820f;
        EaseType _EaseTimeT = (EndPos.y < ball[i].transform.localPosition.y) ? EaseType.EaseInSine : EaseType.EaseOutSine;
        // A random depth puts the ball in front of or behind the glass for this step.
        ball[i].GetComponent<UISprite>().depth = ((UnityEngine.Random.value > 0.5f) ? INNER_BACK_DEPTH : INNER_FRONT_DEPTH);


        if (ballTweenPos[i] != null)
        {
            ballTweenPos[i].Pause();
            ballTweenPos[i].Kill();
        }

        // OnComplete passes the index, so the chain continues with a new tumble step.
        ballTweenPos[i] = HOTween.To(ball[i].transform, timeTween, new TweenParms().Prop("localPosition", EndPos).Ease(_EaseTimeT).OnComplete(DrawingContinueTween, i));
        ballTweenRol[i] = HOTween.To(ball[i].transform, timeTween, new TweenParms().
            Prop("localEulerAngles", new Vector3(0f, 0f, ball[i].transform.localEulerAngles.z + UnityEngine.Random.Range(-180, 180))).Ease(_EaseTimeT));
    }

    public void DrawingGetNum(int i)
    {
        // Starts the pickup of a drawn ball: 0.6 s to the pickup point, then DrawingUpNum,
        // DrawingRollNum, DrawingOutNum and DrawingDone. Killing the old tweens keeps the tumble
        // chain from retargeting it.
        ball[i].GetComponent<UISprite>().depth = INNER_BACK_DEPTH;

        if (ballTweenPos[i] != null)
        {
            ballTweenPos[i].Pause();
            ballTweenPos[i].Kill();
        }
        ballTweenPos[i] = HOTween.To(ball[i].transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(5.999817f, 127.7601f, 0)).Ease(EaseType.Linear).OnComplete(DrawingUpNum, i));

        if (ballTweenRol[i] != null)
        {
            ballTweenRol[i].Pause();
            ballTweenRol[i].Kill();
        }
    }

    public void DrawingUpNum(TweenEvent parm)
    {
        // Second step: a 0.6 s rise to y 258, then the roll.
        int i = (int)(((object[])parm.parms)[0]);
        
        if (ballTweenPos[i] != null)
        {
            ballTweenPos[i].Pause();
            ballTweenPos[i].Kill();
        }
        ballTweenPos[i] = HOTween.To(ball[i].transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(5.999817f, 258, 0)).Ease(EaseType.Linear).OnComplete(DrawingRollNum, i));
    }

    public void DrawingRollNum(TweenEvent parm)
    {
        int i = (int)(((object[])parm.parms)[0]);
        // The ball is drawn on top and its animation stops on its number sprite.
        ball[i].GetComponent<UISprite>().depth = OUT_DEPTH;
        DrawingEllipseY[i].ellipseY = 258;
        
        ball[i].GetComponent<UISpriteAnimation>().enabled = false;
        ball[i].GetComponent<UISprite>().spriteName = "lot_show_ball" + (i < 9 ? "0" : "") + (i + 1);
        // EllipseY is tweened from 258 to −258 over 0.6 s so the ball follows the chute curve,
        // while it spins 2 or 3 full turns over 1.05 s.
        ballTweenPos[i] = HOTween.To(DrawingEllipseY[i], 0.6f, new TweenParms().Prop("EllipseY", -258f).Ease(EaseType.Linear).OnComplete(DrawingOutNum, i));
        ballTweenRol[i] = HOTween.To(ball[i].transform, 1.05f, new TweenParms().Prop("localEulerAngles",
            new Vector3(0f, 0f, (int)(UnityEngine.Random.Range(2, 4)) * -360)).Ease(EaseType.Linear));
    }

    public void DrawingOutNum(TweenEvent parm)
    {
        // The target is locate[DrawingIndex] read at this moment, which is the count of balls that
        // finished before this one.
        int i = (int)(((object[])parm.parms)[0]);
        
        if (ballTweenPos[i] != null)
        {
            ballTweenPos[i].Pause();
            ballTweenPos[i].Kill();
        }
        ballTweenPos[i] = HOTween.To(ball[i].transform, 0.5f, new TweenParms().Prop("localPosition", locate[DrawingIndex]).Ease(EaseType.Linear).OnComplete(DrawingDone, i));
    }

    public void DrawingDone(TweenEvent parm)
    {
        // Fills the next result slot and advances DrawingIndex. Effect 1 plays on the sixth ball
        // and effect 3 otherwise.
        int i = (int)(((object[])parm.parms)[0]);
        show_ball[DrawingIndex].SetNum(i + 1);
        show_ball[DrawingIndex].SetACtive(true);
        DrawingIndex++;
        if (DrawingIndex == 6)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
        }
        else
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
        }
        // The lights switch to NUM after saving the head position in light_ID; the ball spins back
        // upright.
        m_lightType = showLightType.NUM;
        light_ID = lightSwitchForTween;
        fastLightTime = 6;
        ballTweenRol[i] = HOTween.To(ball[i].transform, 1.05f, new TweenParms().
            Prop("localEulerAngles", new Vector3(0f, 0f, 0)).Ease(EaseType.Linear));
    }

    public void DrawingSetNum()
    {
        // Used when the show is joined mid-draw. From position 5 down, every known ball except the
        // latest goes straight into its slot and adds to DrawingIndex; DrawingGetNum animates the
        // latest. With results at positions 0..2, positions 1 and 0 are placed, DrawingIndex
        // becomes 2, and the position-2 ball drops into slot 2.
        bool wantHide = false;
        for (int i = drawingResault.Length - 1; i >= 0; i--)
        {
            if (drawingResault[i] != -1)
            {
                if (wantHide)
                {
                    if (ballTweenPos[drawingResault[i]] != null)
                    {
                        ballTweenPos[drawingResault[i]].Pause();
                        ballTweenPos[drawingResault[i]].Kill();
                    }
                    ball[drawingResault[i]].GetComponent<UISprite>().depth = OUT_DEPTH;
                    ball[drawingResault[i]].transform.localPosition = locate[i];
                    ball[drawingResault[i]].GetComponent<UISpriteAnimation>().enabled = false;
                    ball[drawingResault[i]].GetComponent<UISprite>().spriteName = "lot_show_ball" + (drawingResault[i] < 9 ? "0" : "") + (drawingResault[i] + 1).ToString();
                    show_ball[i].SetNum(drawingResault[i] + 1);
                    show_ball[i].SetACtive(true);
                    DrawingIndex++;
                }
                wantHide = true;
            }
        }
    }

    public void showLightIdol()
    {
        // Alternates even and odd lights between dim and full each call. Any other value left from
        // FIRE or END resets to 0.
        if (lightSwitchForTween == 0)
        {
            for (int i = 0; i < light_ball.Length; i++)
            {
                if (i % 2 == 0)
                {
                    light_ball[i].color = new Color(0.5f, 0.5f, 0.5f);
                }
                else
                {
                    light_ball[i].color = new Color(1f, 1f, 1f);
                }
            }
            lightSwitchForTween = 1;
        }
        else if (lightSwitchForTween == 1)
        {
            for (int i = 0; i < light_ball.Length; i++)
            {
                if (i % 2 == 0)
                {
                    light_ball[i].color = new Color(1f, 1f, 1f);
                }
                else
                {
                    light_ball[i].color = new Color(0.5f, 0.5f, 0.5f);
                }
            }
            lightSwitchForTween = 0;
        }
        else
        {
            lightSwitchForTween = 0;
        }
    }
    
    public void showLightFire()
    {
        int[] lightIcon = new int[5];
        // Lights five consecutive lights ending at the head, wrapping below 0 to 29, and dims the
        // rest. The head then moves back one, so the band runs down the ring; head 2 lights 2, 1,
        // 0, 29 and 28.
        if (lightSwitchForTween < 0)
        {
            lightSwitchForTween = light_ball.Length - 1;
        }
        for (int i = 0; i < 5; i++)
        {
			int index = lightSwitchForTween - i;
            if (index < 0)
            {
				index = light_ball.Length + index;
            }
			light_ball[index].color = new Color(1f, 1f, 1f);
			lightIcon[i] = index;
        }

		for (int i = light_ball.Length - 1; i >= 0; i--)
		{
            if (i == lightIcon[0] || i == lightIcon[1] || i == lightIcon[2] || i == lightIcon[3] || i == lightIcon[4])
			{
				continue;
			}
			light_ball[i].color = new Color(0.5f, 0.5f, 0.5f);
		}
		lightSwitchForTween--;
    }

    public void showLightNum()
    {
        // Switches all thirty lights fully on or off each call.
        if (lightSwitchForTween == 0)
        {
            for (int i = 0; i < light_ball.Length ; i++)
            {
                light_ball[i].color = new Color(1f, 1f, 1f);
            }
            lightSwitchForTween = 1;
        }
        else if (lightSwitchForTween == 1)
        {
            for (int i = 0; i < light_ball.Length; i++)
            {
                light_ball[i].color = new Color(0.5f, 0.5f, 0.5f);
            }
            lightSwitchForTween = 0;
        }
        else
        {
            lightSwitchForTween = 0;
        }
    }

    public void showLightEnd()
    {
        // Lights four groups of five. Each group starts 3, 4 and 3 indices below the last light of
        // the previous one, leaving gaps of 2, 3 and 2 lights; the head moves back one per call.
        // lightIcon holds the 20 lit indices.
        int[] lightIcon = new int[YYYYMM_COUNT];
        int[] tempLightIcon = new int[5];
        if (lightSwitchForTween < 0)
        {
            lightSwitchForTween = light_ball.Length - 1;
        }
        tempLightIcon = showLightIcon(lightSwitchForTween);
        for (int i = 0; i < 5; i++)
        {
            lightIcon[i] = tempLightIcon[i];
        }
        int reset_count = tempLightIcon[4];


        int reset_count2 = reset_count - 3;
        if (reset_count2 < 0)
        {
            reset_count2 = light_ball.Length + reset_count2;
        }
        tempLightIcon = showLightIcon(reset_count2);
        for (int i = 0; i < 5; i++)
        {
            lightIcon[i + 5] = tempLightIcon[i];
        }
        reset_count = tempLightIcon[4];

        int reset_count3 = reset_count - 4;
        if (reset_count3 < 0)
        {
            reset_count3 = light_ball.Length + reset_count3;
        }
        tempLightIcon = showLightIcon(reset_count3);
        for (int i = 0; i < 5; i++)
        {
            lightIcon[i + 10] = tempLightIcon[i];
        }
        reset_count = tempLightIcon[4];

        int reset_count4 = reset_count - 3;
        if (reset_count4 < 0)
        {
            reset_count4 = light_ball.Length + reset_count4;
        }
        tempLightIcon = showLightIcon(reset_count4);
        for (int i = 0; i < 5; i++)
        {
            lightIcon[i + 15] = tempLightIcon[i];
        }

        for (int i = light_ball.Length - 1; i >= 0; i--)
        {
            if (i == lightIcon[0] || i == lightIcon[1] || i == lightIcon[2] || i == lightIcon[3] || i == lightIcon[4] ||
                i == lightIcon[5] || i == lightIcon[6] || i == lightIcon[7] || i == lightIcon[8] || i == lightIcon[9] ||
                i == lightIcon[10] || i == lightIcon[11] || i == lightIcon[12] || i == lightIcon[13] || i == lightIcon[14] ||
                i == lightIcon[15] || i == lightIcon[16] || i == lightIcon[17] || i == lightIcon[18] || i == lightIcon[19])
            {
                continue;
            }
            light_ball[i].color = new Color(0.5f, 0.5f, 0.5f);
        }
        lightSwitchForTween--;
    }

    private int[] showLightIcon(int _iconNum)
    {
        // Lights five lights from _iconNum downward with wrap and returns their indices. The last
        // entry is where showLightEnd measures the next group from.
        int[] lightIcon = new int[5];
        for (int i = 0; i < 5; i++)
        {
            int index = _iconNum - i;
            if (index < 0)
            {
                index = light_ball.Length + index;
            }
            light_ball[index].color = new Color(1f, 1f, 1f);
            lightIcon[i] = index;
        }
        return lightIcon;
    }

    public class BallWithNum
    {
        /// <summary>
        /// Two-digit ball made of a background and two digit sprites; the type picks the name
        /// prefix. An optional shadow follows its visibility, x and scale.
        /// </summary>
        public GameObject Ball;
        private GameObject Shadow;
        private UISprite Bg;
        private UISprite Left_num;
        private UISprite Right_num;

        private string[] SpriteName = {
            "lot_dlg_ballnum",
            "lot_show_num",
            "lot_ball_num_",
        };
        private int SprintNameType;

        public BallWithNum()
        {

        }

        public void Init(GameObject root, int type, GameObject shadow = null)
        {
            Ball = root;
            Bg = root.transform.Find("sprite_bg").GetComponent<UISprite>();
            Left_num = root.transform.Find("sprite_left_num").GetComponent<UISprite>();
            Right_num = root.transform.Find("sprite_right_num").GetComponent<UISprite>();
            SprintNameType = type;
            Shadow = shadow;
        }

        public void SetNum(int num)
        {
            // Tens and units digits: 7 gives prefix+"0" and prefix+"7", and 42 gives prefix+"4"
            // and prefix+"2".
            Left_num.spriteName = SpriteName[SprintNameType] + Mathf.FloorToInt(num / 10);
            Right_num.spriteName = SpriteName[SprintNameType] + num % 10;
        }

        public void SetActive(bool isActive)
        {
            Ball.SetActive(isActive);
            if (Shadow != null)
                Shadow.SetActive(isActive);
        }

        public void SetPositionX(int x)
        {
            // TweenPosition from/to x are updated too, so the entry tween keeps the new x.
            Ball.transform.localPosition = new Vector3(x, Ball.transform.localPosition.y, Ball.transform.localPosition.z);
            Ball.GetComponent<TweenPosition>().to = new Vector3(x, Ball.GetComponent<TweenPosition>().to.y, Ball.GetComponent<TweenPosition>().to.z);
            Ball.GetComponent<TweenPosition>().from = new Vector3(x, Ball.GetComponent<TweenPosition>().from.y, Ball.GetComponent<TweenPosition>().from.z);
            if (Shadow != null)
                Shadow.transform.localPosition = new Vector3(x, Shadow.transform.localPosition.y, Shadow.transform.localPosition.z);
        }

        public void SetScale(float scale)
        {
            // Shadow y = 23.7 + 50 × (1 − scale): scale 1.0 gives 23.7 and scale 0.52 gives 47.7.
            Ball.transform.localScale = new Vector3(scale, scale, 1);
            if (Shadow != null)
            Shadow.transform.localPosition = new Vector3(Shadow.transform.localPosition.x, 23.7f + (50 * (1 - scale)), Shadow.transform.localPosition.z);
        }
    }

    public class PastResultsLabel
    {
        /// <summary>
        /// Three labels per prize tier: winners, prize each and next estimate.
        /// </summary>
        private UILabel Winners;
        private UILabel PrizeMoneyEach;
        private UILabel NextEstimatedPrize;

        public PastResultsLabel()
        {
            
        }

        public void Init(GameObject root)
        {
            Winners = root.transform.Find("Label (num_01)").GetComponent<UILabel>();
            PrizeMoneyEach = root.transform.Find("Label (num_02)").GetComponent<UILabel>();
            NextEstimatedPrize = root.transform.Find("Label (num_03)").GetComponent<UILabel>();
        }

        public void SetWinner(int winners)
        {
            Winners.text = "" + winners;
        }

        public void SetPrizeMoneyEach(long money)
        {
            PrizeMoneyEach.text = "" + money;
        }

        public void SetNextEstimatedPrize(long money)
        {
            // Zero or negative shows blank, which SetOnePastResult uses to hide the estimate.
            if (money > 0)
            {
                NextEstimatedPrize.text = "" + money;
            }
            else
            {
                NextEstimatedPrize.text = "";
            }
        }
    }

    private class HistoryList
    {
        /// <summary>
        /// One history row with up to twelve number balls, date sprites, time, gold and two
        /// buttons.
        /// </summary>
        private const int MAX_NUM = 12;
        public GameObject List;
        private GameObject Combo;
        private GameObject Locked;
        private GameObject Back;

        private UISprite MonthLeft;
        private UISprite MonthRight;
        private UISprite DayLeft;
        private UISprite DayRight;
        private UILabel TimeText;
        private UILabel GoldText;
        GameObject[] HistoryBall = new GameObject[MAX_NUM];
        UISprite[] LeftNum = new UISprite[MAX_NUM];
        UISprite[] RightNum = new UISprite[MAX_NUM];
        private string spriteName = "lot_monthmun_";

        public HistoryList()
        {

        }

        public void Init(GameObject root)
        {
            List = root;
            for (int i = 0; i < MAX_NUM; i++)
            {
                HistoryBall[i] = root.transform.Find("ball" + (i + 1)).gameObject;
                LeftNum[i] = HistoryBall[i].transform.Find("Sprite (lot_ball_num_0)").GetComponent<UISprite>();
                RightNum[i] = HistoryBall[i].transform.Find("Sprite (lot_ball_num_1)").GetComponent<UISprite>();
            }
            Combo = root.transform.Find("Button_combo").gameObject;
            Locked = root.transform.Find("Button_retain").gameObject;
            Back = root.transform.Find("Sprite (lot_recordbg_back)").gameObject;
            MonthLeft = root.transform.Find("Sprite (lot_monthmun_num1)").GetComponent<UISprite>();
            MonthRight = root.transform.Find("Sprite (lot_monthmun_num2)").GetComponent<UISprite>();
            DayLeft = root.transform.Find("Sprite (lot_day_num1)").GetComponent<UISprite>();
            DayRight = root.transform.Find("Sprite (lot_day_num2)").GetComponent<UISprite>();
            TimeText = root.transform.Find("Label (time_num)").GetComponent<UILabel>();
            GoldText = root.transform.Find("label_gold_num").GetComponent<UILabel>();
        }

        public void SetActive(bool isActive)
        {
            List.SetActive(isActive);
        }

        public void Destory()
        {
            GameObject.Destroy(List);
        }

        public void SetBoxActive(bool isActive)
        {
            Back.SetActive(isActive);
        }

        public void SetNum(int[] num)
        {
            // Shows at most twelve numbers and hides the remaining balls.
            int i = num.Length;
            if (i > MAX_NUM)
            {
                i = MAX_NUM;
            }
            for (int j = 0; j < i; j++)
            {
                LeftNum[j].spriteName = "lot_ball_num_" + Mathf.FloorToInt(num[j] / 10);
                RightNum[j].spriteName = "lot_ball_num_" + num[j] % 10;
                HistoryBall[j].SetActive(true);
            }
            for (int j = i; j < MAX_NUM; j++)
            {
                HistoryBall[j].SetActive(false);
            }
        }

        public void SetDate(long date)
        {
            // Epoch seconds shown in UTC+8 as two-digit month and day sprites, each digit with a
            // leading "0". Month 9 gives "lot_monthmun_00" and "lot_monthmun_09".
            DateTime tDateTime = new DateTime();
            tDateTime = tDateTime.AddYears(1969).AddHours(8).AddSeconds(date);
            MonthLeft.spriteName = spriteName + ((Mathf.FloorToInt(tDateTime.Month / 10) < 10) ? "0" : "") +Mathf.FloorToInt(tDateTime.Month / 10);
            MonthRight.spriteName = spriteName + ((tDateTime.Month % 10 < 10) ? "0" : "") +tDateTime.Month % 10;
            DayLeft.spriteName = spriteName + ((Mathf.FloorToInt(tDateTime.Day / 10) < 10) ? "0" : "") + Mathf.FloorToInt(tDateTime.Day / 10);
            DayRight.spriteName = spriteName + ((tDateTime.Day % 10 < 10) ? "0" : "") + tDateTime.Day % 10;
        }

        public void SetTime(string time)
        {
            TimeText.text = time;
        }

        public void SetGold(string gold)
        {
            GoldText.text = gold;
        }

        public void SetCombo(bool isCombo)
        {
            Combo.SetActive(isCombo);
        }

        public GameObject GetCombo()
        {
            return Combo;
        }

        public void SetLocked(bool isLocked)
        {
            Locked.SetActive(isLocked);
        }
    }

    private class YYYYMM
    {
        /// <summary>
        /// Month label made of four year digits, two month digits and a slash. SetActive toggles
        /// the sprites rather than the object.
        /// </summary>
        private UISprite month0;
        private UISprite month1;
        private UISprite year0;
        private UISprite year1;
        private UISprite year2;
        private UISprite year3;
        private UISprite slash;

        public YYYYMM()
        {
        }

        public void Init(GameObject root)
        {
            year0 = root.transform.Find("year0").GetComponent<UISprite>();
            year1 = root.transform.Find("year1").GetComponent<UISprite>();
            year2 = root.transform.Find("year2").GetComponent<UISprite>();
            year3 = root.transform.Find("year3").GetComponent<UISprite>();
            month0 = root.transform.Find("month0").GetComponent<UISprite>();
            month1 = root.transform.Find("month1").GetComponent<UISprite>();
            slash = root.transform.Find("slash").GetComponent<UISprite>();
        }

        public void SetYear(int year)
        {
            // data
            int sp = Mathf.FloorToInt(year / 1000);
            // Splits the year into digits: 1234 gives "lot_yearmun_01", "lot_yearmun_02",
            // "lot_yearmun_03" and "lot_yearmun_04".
            year0.spriteName = "lot_yearmun_0" + sp;
            sp = Mathf.FloorToInt(year / 100) % 10;
            year1.spriteName = "lot_yearmun_0" + sp;
            sp = Mathf.FloorToInt(year / 10) % 10;
            year2.spriteName = "lot_yearmun_0" + sp;
            sp = (year % 10);
            year3.spriteName = "lot_yearmun_0" + sp;
        }

        public void SetMonth(int month)
        {
            // Month 11 gives "lot_yearmun_01" twice, and month 3 gives "lot_yearmun_00" and
            // "lot_yearmun_03".
            int sp = Mathf.FloorToInt(month / 10);
            month0.spriteName = "lot_yearmun_0" + sp;
            sp = (month % 10);
            month1.spriteName = "lot_yearmun_0" + sp;
        }

        public void SetActive(bool _active)
        {
            year0.enabled = _active;
            year1.enabled = _active;
            year2.enabled = _active;
            year3.enabled = _active;
            month0.enabled = _active;
            month1.enabled = _active;
            slash.enabled = _active;
        }
    }

    private class DayRecord
    {
        private const int BALL_NUM = 6;
        /// <summary>
        /// Clickable day row; Init points its event forwarder at the row itself so V_OnNguiWndEvent
        /// can match clicks against Btn.
        /// </summary>
        public GameObject Btn;
        private UISprite month0;
        private UISprite month1;
        private UISprite day0;
        private UISprite day1;
        private UILabel time;
        private UISprite[] leftnum = new UISprite[BALL_NUM];
        private UISprite[] rightnum = new UISprite[BALL_NUM];
        private string spriteName = "lot_monthmun_";

        public DayRecord()
        {
        }

        public void Init(GameObject root)
        {
            Btn = root;
            Btn.GetComponent<FenmeRel_ForwardEvents>().fromGameObj = Btn;
            month0 = Btn.transform.Find("Sprite (lot_monthmun_01)").GetComponent<UISprite>();
            month1 = Btn.transform.Find("Sprite (lot_monthmun_02)").GetComponent<UISprite>();
            day0 = Btn.transform.Find("Sprite (lot_monthmun_04)").GetComponent<UISprite>();
            day1 = Btn.transform.Find("Sprite (lot_monthmun_05)").GetComponent<UISprite>();
            time = Btn.transform.Find("Label (time_num)").GetComponent<UILabel>();
            for (int i = 0; i < BALL_NUM; i++)
            {
                leftnum[i] = Btn.transform.Find("ball0" + (i + 1) + "/Sprite (lot_ball_num_0)").GetComponent<UISprite>();
                rightnum[i] = Btn.transform.Find("ball0" + (i + 1) + "/Sprite (lot_ball_num_1)").GetComponent<UISprite>();
            }
        }

        public void SetActive(bool isActive)
        {
            Btn.SetActive(isActive);
        }

        public void Destory()
        {
            GameObject.Destroy(Btn);
        }

        public void SetMonth(int month)
        {
            // Same two-digit scheme as HistoryList.SetDate: month 12 gives "lot_monthmun_01" and
            // "lot_monthmun_02".
            month0.spriteName = spriteName + ((Mathf.FloorToInt(month / 10) < 10) ? "0" : "") +Mathf.FloorToInt(month / 10);
            month1.spriteName = spriteName + ((month % 10 < 10) ? "0" : "") +month % 10;
        }

        public void SetDay(int day)
        {
            day0.spriteName = spriteName + ((Mathf.FloorToInt(day / 10) < 10) ? "0" : "") +Mathf.FloorToInt(day / 10);
            day1.spriteName = spriteName + ((day % 10 < 10) ? "0" : "") +day % 10;
        }

        public void SetTime(string sTime)
        {
            time.text = sTime;
        }

        public void SetNum(int[] num)
        {
            // Reads exactly six numbers, so num must hold at least six.
            for (int i = 0; i < BALL_NUM; i++)
            {
                leftnum[i].spriteName = "lot_ball_num_" + Mathf.FloorToInt(num[i] / 10);
                rightnum[i].spriteName = "lot_ball_num_" + num[i] % 10;
            }
        }
    }

    private class TweenEllipseY
    {
        /// <summary>
        /// Lets HOTween move a ball along a curve by tweening one float; the setter computes x from
        /// y.
        /// </summary>
        private GameObject ball;
        public float ellipseY = 258;

        public TweenEllipseY()
        {

        }
        public void Init(GameObject obj)
        {
            ball = obj;
        }

        public float EllipseY
        {
            get
            {
                return ellipseY;
            }
            set
            {
                // The expression below equals (y − 23)², so x = −√(90601 − 1.3664 (y − 23)²) + 20
                // traces the left half of an ellipse, widest at y = 23 where x = −301 + 20 = −281.
                // At y = 258, x ≈ −103. When the root term is not positive, roughly below y = −234
                // or above 280, the position stays as it was.
                ellipseY = value;
                // a = ((258 - y) ^ 2) * -1.3664 + 90601
                // ball.x = -Math.Sqrt(a);

                float aa = (ellipseY * ellipseY - 46f * ellipseY + 529f) * -1.36640215110511f + 90601f;
                float xx = -99999f;
                if (aa > 0)
                {
                    xx = -Mathf.Pow(aa, 0.5f);
                    ball.transform.localPosition = new Vector3(xx + 20f, ellipseY);
                }
            }
        }
    }

    private class ShowBall
    {
        /// <summary>
        /// Result slot; SetACtive toggles its digits and background, not the root object.
        /// </summary>
        GameObject ball;
        UISprite leftNum;
        UISprite rightNum;
        UISprite bg;
        public ShowBall()
        {

        }
        public void Init(GameObject obj)
        {
            ball = obj;
            leftNum = ball.transform.Find("Sprite (lot_dlg_ballnum01)").GetComponent<UISprite>();
            rightNum = ball.transform.Find("Sprite (lot_dlg_ballnum02)").GetComponent<UISprite>();
            bg = ball.transform.Find("Sprite (lot_show_ballbg)").GetComponent<UISprite>();

        }
        public void SetACtive(bool isActive)
        {
            leftNum.gameObject.SetActive(isActive);
            rightNum.gameObject.SetActive(isActive);
            bg.gameObject.SetActive(isActive);
        }
        public void SetNum(int num)
        {
            // Same tens and units split as BallWithNum, using the lot_dlg_ballnum prefix.
            leftNum.spriteName = "lot_dlg_ballnum" + Mathf.FloorToInt(num / 10);
            rightNum.spriteName = "lot_dlg_ballnum" + num % 10;
        }
    }

    private enum showLightType
    {
        /// <summary>
        /// IDOL is the resting pattern that SwitchMode restores outside mode 3.
        /// </summary>
        IDOL,
        FIRE,
        NUM,
        END
    }
}

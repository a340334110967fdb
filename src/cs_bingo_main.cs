/*
 * Runs the bingo sub-game scene. Awake builds every bingo page and shared panel, hides several of
 * them, loads patch data, then registers this component as the current process and as the
 * singleton. Start announces the player's level and money and asks for jackpot info. Update polls
 * the bingo server and handles the Escape and Menu keys, while FixedUpdate drives the panels'
 * per-step updates, a repeating jackpot request and the news ticker. The navigation methods switch
 * the visible page and set CurPage on the shared bingo state (0 selection, 1 match, 2 result),
 * which both update loops read. OnDestroy tears everything down and clears the singleton.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;

/*
 * 類別的用途 : 子遊戲
 */
public class cs_bingo_main : cs_proc_base
{
	/// <summary>
	/// Set only at the end of Awake and reset to null in OnDestroy, so getInstance returns null
	/// during Awake and after the scene is destroyed.
	/// </summary>
	private static cs_bingo_main _instance = null;

	/// <summary>
	/// True only when tournaments are open and the game entry queried with 1 is flagged as a
	/// tournament. Only Update reads it, to drive the ranking timer.
	/// </summary>
	private bool _isTournament = false;

    /// <summary>
    /// Seconds gathered between bingo polling requests in Update.
    /// </summary>
    private float _timer = 0;

    /// <summary>
    /// Counts FixedUpdate steps. A jackpot request goes out each time it reaches 250, which is 5 s
    /// at Unity's default 0.02 s fixed step.
    /// </summary>
    private int _ping_jp_timer = 0;
	// <select page>
	private cs_ngui_bingo_menu _cs_ngui_bingo_menu;
	// <shop page>
	private cs_ngui_bingo_shop _cs_ngui_bingo_shop;
	// <ingame page>
	private cs_ngui_bingo_inGame _cs_ngui_bingo_inGame;
	// <result page>
	private cs_ngui_bingo_result _cs_ngui_bingo_result;
	// <standby page>
	private cs_ngui_bingo_standby _cs_ngui_bingo_standby;
    // <information page>
    private cs_ngui_bingo_information _cs_ngui_bingo_information;
    // <jpreward page>
    private cs_ngui_bingo_jpreward _cs_ngui_bingo_jpreward;
    // <background>
    private cs_ngui_bingo_background _cs_ngui_bingo_background;
    
    // <tournament ranking>
    private cs_ngui_bingo_tournament_ranking _cs_ngui_bingo_tournament_ranking;

    // <top bar>
    private cs_ngui_top_bar _cs_ngui_top_bar;
	// <player info>
	private cs_ngui_player_info _cs_ngui_player_info;
    // <rename>
    private cs_ngui_rename _cs_ngui_rename;
	// <in app purchase>
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
	// <paytable>
	private cs_ngui_paytable_bingo _cs_ngui_paytable;
	// <hint>
	private cs_ngui_hint _cs_ngui_hint;
	// <club>
	private cs_ngui_club _cs_ngui_club;
    // <news>
    private cs_ngui_news _cs_ngui_news;

    /// <summary>
    /// Scene root "bingo_main_game". _main_pos keeps its load-time local position so
    /// isGoOutsideScene can restore it after moving it away.
    /// </summary>
    private GameObject _main;
    private Vector3 _main_pos;
    private GameObject _other_game;

	public cs_bingo_main()
	{

	}

	public cs_ngui_bingo_menu getNguiBingoMenu{
		get { return _cs_ngui_bingo_menu; }
	}

	public cs_ngui_bingo_shop getNguiBingoShop{
		get { return _cs_ngui_bingo_shop; }
	}

	public cs_ngui_bingo_inGame getNguiBingoinGame{
		get { return _cs_ngui_bingo_inGame; }
	}

	public cs_ngui_bingo_result getNguiBingoResult{
		get { return _cs_ngui_bingo_result; }
	}

	public cs_ngui_bingo_standby getNguiBingoStandBy{
		get { return _cs_ngui_bingo_standby; }
	}

	public cs_ngui_bingo_information getNguiBingoInformation{
		get { return _cs_ngui_bingo_information; }
	}

	public cs_ngui_bingo_jpreward getNguiBingoJPreward{
		get { return _cs_ngui_bingo_jpreward; }
	}

    public cs_ngui_bingo_background getNguiBingoGround
    {
        get { return _cs_ngui_bingo_background; }
    }

	public cs_ngui_bingo_tournament_ranking getNguiBingoTournamentRanking
	{
		get { return _cs_ngui_bingo_tournament_ranking; }
	}

    public cs_ngui_top_bar getNguiTopBar{
        get { return _cs_ngui_top_bar; }
    }

	public cs_ngui_player_info getNguiPlayerInfo{
		get { return _cs_ngui_player_info; }
	}

    public cs_ngui_rename getNguiRename
    {
        get { return _cs_ngui_rename; }
    }

	public cs_ngui_InAppPurchase getNguiInAppPurchase{
		get { return _cs_ngui_InAppPurchase; }
	}

	public cs_ngui_paytable_bingo getNguiPayTable{
		get { return _cs_ngui_paytable; }
	}
	
	public cs_ngui_hint getNguiHint{
		get { return _cs_ngui_hint; }
	}

	public cs_ngui_club getNguiClub{
		get { return _cs_ngui_club; }
	}

    public cs_ngui_news getNguiNews{
        get { return _cs_ngui_news; }
    }

    /// <summary>
    /// In debug builds a null instance is logged as an error, but null is still returned, so
    /// callers must check it.
    /// </summary>
    static public cs_bingo_main getInstance
    {
        get
        {
            if (_instance == null && GameConfig.DEBUG)
                Debug.LogError("bingo main instance == null");
            return _instance;
        }
    }

    /// <summary>
    /// Order matters here: _main must be found before its position is stored, the panels exist
    /// before loadPatchData adds the paytable, and _instance is assigned last.
    /// </summary>
    void Awake()
    {
		Debug.Log("bingo main Awake");

		bool isTournamentGame = cs_xml_data.getInstance.getGameIsTournament(1);
		if(cs_xml_data.getInstance.isTournamentOpen() && isTournamentGame)
			_isTournament = true;

        // Sets up HOTween before any panel can start tweens. OnDestroy pauses and kills all
        // tweens.
        HOTween.Init(true, true, true);

		_main = GameObject.Find("bingo_main_game");
		_main_pos = _main.transform.localPosition;

		// <select>
		_cs_ngui_bingo_menu = new cs_ngui_bingo_menu();
		_cs_ngui_bingo_menu.create( DefNguiNameID.BINGO_MENU , true );

		// <ingame>
		_cs_ngui_bingo_inGame = new cs_ngui_bingo_inGame();
		_cs_ngui_bingo_inGame.create( DefNguiNameID.BINGO_INGAME , true );
		_cs_ngui_bingo_inGame.visible = false;

		// <shop>
		_cs_ngui_bingo_shop = new cs_ngui_bingo_shop();
		_cs_ngui_bingo_shop.create( DefNguiNameID.BINGO_SHOP , true );
		_cs_ngui_bingo_shop.visible = false;

		// <result>
		_cs_ngui_bingo_result = new cs_ngui_bingo_result();
		_cs_ngui_bingo_result.create( DefNguiNameID.BINGO_RESULT , true );
		_cs_ngui_bingo_result.visible = false;

		// <standby>
		_cs_ngui_bingo_standby = new cs_ngui_bingo_standby();
		_cs_ngui_bingo_standby.create( DefNguiNameID.BINGO_STANDBY , false );

        // <informaion>
        _cs_ngui_bingo_information = new cs_ngui_bingo_information();
        // PlayerPrefs.GetInt returns 0 for a missing key, so the information page is created with
        // true until "FirstBingo" is stored as non-zero.
        if (PlayerPrefs.GetInt("FirstBingo") == 0)
            _cs_ngui_bingo_information.create(DefNguiNameID.BINGO_INFORMATION, true);
        else
            _cs_ngui_bingo_information.create(DefNguiNameID.BINGO_INFORMATION, false);

        // <jpreward>
        _cs_ngui_bingo_jpreward = new cs_ngui_bingo_jpreward();
		_cs_ngui_bingo_jpreward.create( DefNguiNameID.BINGO_JPREWARD , true );
		_cs_ngui_bingo_jpreward.visible = false;

		// The hint panel is built only when cs_main exists, so _cs_ngui_hint can stay null.
		// FixedUpdate checks for that.
		if(cs_main.getInstance != null){
			// <hint>
			_cs_ngui_hint = new cs_ngui_hint( cs_main.getInstance.getCsHm );
			_cs_ngui_hint.create( DefNguiNameID.HINT , true );
		}

		// <top_bar>
		_cs_ngui_top_bar = new cs_ngui_top_bar( true );
		_cs_ngui_top_bar.create( DefNguiNameID.TOP_BAR , true );
		_cs_ngui_top_bar.setOrder( DefNguiOrder.BINGO_TOP_BAR );
		// On the bingo top bar the plain jackpot objects are switched on and the "_LOT_" variants
		// are switched off.
		_cs_ngui_top_bar._jpGO.SetActive(true);
		_cs_ngui_top_bar._jpTextGO.SetActive(true);
		_cs_ngui_top_bar._jp_LOT_GO.SetActive(false);
		_cs_ngui_top_bar._jpText_LOT_GO.SetActive(false);
		_cs_ngui_top_bar._jpNumGO.enabled = true;

		// <player_info>
		_cs_ngui_player_info = new cs_ngui_player_info();
		_cs_ngui_player_info.create( DefNguiNameID.PLAYER_INFO , true );

        // <rename>
        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

		// <in_app_purchase>
		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create( DefNguiNameID.IN_APP_PURCHASE , true );

		// <club>
		_cs_ngui_club = new cs_ngui_club();
		_cs_ngui_club.create( DefNguiNameID.CLUB , true );
		
        // <background>
        _cs_ngui_bingo_background = new cs_ngui_bingo_background();
        _cs_ngui_bingo_background.create(DefNguiNameID.BINGO_BACKGROUND, true);
    
        // <news>
		_cs_ngui_news = new cs_ngui_news("bingo_main");
		_cs_ngui_news.create( DefNguiNameID.NEWS , true );

		// <tournament-rank>
		_cs_ngui_bingo_tournament_ranking = new cs_ngui_bingo_tournament_ranking();
		_cs_ngui_bingo_tournament_ranking.create( DefNguiNameID.BINGO_TOURNAMENT_RANKING , true );
		_cs_ngui_bingo_tournament_ranking.visible = false;

		GameObject _main_object = _main.transform.Find ("main_object").gameObject;

        loadPatchData();

        // Registers this component as the process manager's current process when cs_main is
        // present.
        if (cs_main.getInstance != null)
            cs_main.getInstance.getPM.objProcNow = this;

        _instance = gameObject.GetComponent<cs_bingo_main>();
        Debug.Log("_instance : " + _instance);
    }

	// Use this for initialization
    void Start()
    {
		// Clears the day-reward flag when the bingo scene starts.
		cs_player_self_data.getInstance.canGetDayReward = false;
		
	    cs_main p_main = cs_main.getInstance;

	    p_main.getCsHm.start(true);
	    p_main.getCsAudioM.playBGMusic(3);

	    if (cs_main.getInstance == null)
	    {
	        Debug.LogError("cs_main is null");
	    }

        {
            cs_player_self_data user = cs_player_self_data.getInstance;
            ArrayList args = new ArrayList() { user.net_id, user.full_show_info.main_level, 0 };
            // Event 1000 carries the net id, the main level and 0. Event 1001 below carries the
            // net id and the money.
            PlayInfoSubject.Instance.SubjectNotify(1000, args);
        }
        {
            cs_player_self_data user = cs_player_self_data.getInstance;
            ArrayList args = new ArrayList() { user.net_id, user.full_show_info.money};
            PlayInfoSubject.Instance.SubjectNotify(1001, args);
        }
        // First jackpot request. FixedUpdate repeats it every 250 steps.
        cs_net_sender.getInstance.sendJackpotInfo(3, cs_player_self_data.getInstance.GET_LOCALE_TEMPO());
    }
	
	void OnEnable()
	{
		int seat_id = cs_player_self_data.getInstance.SeatID;
    }

    /// <summary>
    /// Makes the player stand up first, then destroys each page and panel, then checks the message
    /// manager, unloads audio patch data and stops all tweens.
    /// </summary>
    void OnDestroy()
    {
		cs_main.getInstance.getCsRc.selfStandUp();

		_cs_ngui_bingo_menu.destroy();
		_cs_ngui_bingo_inGame.destroy();
		_cs_ngui_bingo_shop.destroy();
		_cs_ngui_bingo_result.destroy();
		_cs_ngui_bingo_information.destroy();
		_cs_ngui_bingo_standby.destroy();
		_cs_ngui_bingo_jpreward.destroy();

		_cs_ngui_top_bar.destroy();
		_cs_ngui_player_info.destroy();
        _cs_ngui_rename.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_hint.destroy();
		_cs_ngui_club.destroy();
        _cs_ngui_news.destroy();
        _cs_ngui_bingo_background.destroy();
        _cs_ngui_bingo_tournament_ranking.destroy();

        cs_main.getInstance.getCsMM.checkClearMessage();
		cs_main.getInstance.getCsAudioM.unloadPatchData();

        // Stops playing all tweens
        HOTween.Pause();
        // Destroys all tweens
        HOTween.Kill();
		_instance = null;

		if(GameConfig.DEBUG)
			Debug.Log("in game was destroyed");
    }

    void Update()
    {
        _timer += Time.deltaTime;
		// Outside the match page (CurPage != 1) a bingo request with the current BetSelection goes
		// out once the timer passes 1 s. Subtracting 1 keeps the remainder, so 1.03 becomes 0.03
		// instead of 0.
		if(_timer > 1.0f && cs_main.getInstance.getCsBingo.CurPage != 1){
           cs_net_sender_bingo.getInstance.SendBingoRequest(0, cs_main.getInstance.getCsBingo.BetSelection);
           _timer -= 1.0f;
        }

        // Escape sends client action 9 only when no message is in progress and the network is
        // connected.
        if (Input.GetKeyDown(KeyCode.Escape) &&
            !cs_main.getInstance.getCsMM.isWorkMsg() &&
            cs_net_sender.getInstance.isNetConnected())
        {
            cs_net_sender.getInstance.sendClientAction(9u, 3, 0); // 要求離線
        }

        if (Input.GetKeyDown(KeyCode.Menu)) {
            _cs_ngui_top_bar.setMenuActive();
        }

		if (_isTournament) {
            _cs_ngui_bingo_tournament_ranking.timeUpdate();
		}

		if(_cs_ngui_club != null)
			_cs_ngui_club.Update();

		if(_cs_ngui_player_info != null)
			_cs_ngui_player_info.Update();
    }

	void FixedUpdate()
    {
        // The guard holds because the counter is reset to 0 as soon as it reaches 250.
        if (_ping_jp_timer < 250)
        {
            _ping_jp_timer++;
            if (_ping_jp_timer >= 250)
            {
                cs_net_sender.getInstance.sendJackpotInfo(3, cs_player_self_data.getInstance.GET_LOCALE_TEMPO());
                _ping_jp_timer = 0;
            }
        }

		// Called without a null check, unlike the other panels here.
		_cs_ngui_player_info.FixedUpdate();

		if(_cs_ngui_hint != null)
        	_cs_ngui_hint.FixedUpdate();

		if(_cs_ngui_bingo_menu != null)
			_cs_ngui_bingo_menu.Update();

		// The in-game page updates only while CurPage is 1. The result and shop pages below update
		// only while they are visible.
		if(_cs_ngui_bingo_inGame != null && cs_main.getInstance.getCsBingo.CurPage == 1)
			_cs_ngui_bingo_inGame.Update();

		if(_cs_ngui_bingo_result != null && _cs_ngui_bingo_result.visible)
			_cs_ngui_bingo_result.Update();

		if(_cs_ngui_bingo_shop != null && _cs_ngui_bingo_shop.visible)
			_cs_ngui_bingo_shop.Update();

        // News ticker. In state 0 nothing happens. In state 1 the item stays up for 2000 steps,
        // then FrameOut runs. In state 2 the ticker waits 250 steps, then ShowNextNews runs. Each
        // step adds 1 to ShowFrame, so one item is shown for 40 s at a 0.02 s step.
        switch (_cs_ngui_news.State)
        {
            case 0:
                break;
            case 1:
                if (_cs_ngui_news.ShowFrame < 2000)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 2000)
                    {
                        _cs_ngui_news.FrameOut();
                    }
                }
                break;
            case 2:
                if (_cs_ngui_news.ShowFrame < 250)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 250)
                    {
                        _cs_ngui_news.ShowNextNews();
                    }
                }
                break;
        }

    }

	/// <summary>
	/// Does nothing when there is no asset bundle manager, and then _cs_ngui_paytable stays null.
	/// Otherwise it loads the bingo music patch and builds the paytable from the buffered data
	/// before clearing the buffer, so the reads must come before clearBuffer.
	/// </summary>
	private void loadPatchData()
    {
        cs_g_assetbundle_manager p_am = cs_main.getInstance.getCsAM;
        if (p_am != null)
        {
            cs_main.getInstance.getCsAudioM.loadPatchData_bingo(p_am.data_buffer.getMusicPatch);

            _cs_ngui_paytable = new cs_ngui_paytable_bingo( "paytable/panel_paytable_bingo" );
            _cs_ngui_paytable.create( DefNguiNameID.PAYTABLE , true );
            _cs_ngui_paytable.creatContent();
            
            if (p_am != null)
            {
                p_am.clearBuffer();
            }
        }
    }

	/// <summary>
	/// Hides every page before showing the shop. OpenBingoShopPageInGame below shows the shop over
	/// the current page. Neither one changes CurPage.
	/// </summary>
	public void OpenBingoShopPage(){
		HideAllPage();
		_cs_ngui_bingo_shop.visible = true;
	}

	public void OpenBingoShopPageInGame(){
		_cs_ngui_bingo_shop.visible = true;
	}

	public void CloseBingoShop(){
		_cs_ngui_bingo_shop.visible = false;
	}

	/// <summary>
	/// Stops the "bonus_16" effect and keeps the jackpot reward page open when the robot is enabled
	/// or started and that page is showing. Setting CurPage to 2 keeps Update polling the server.
	/// </summary>
	public void GotoResultPage(){
		cs_main.getInstance.getCsAudioM.stopEffectSound("bonus_16");
		if((cs_main.getInstance.getCsBingo.StartBingoRobot || cs_main.getInstance.getCsBingo.BingoRobot) && _cs_ngui_bingo_jpreward.visible)
			HideAllPageWithoutJpReward();
		else
			HideAllPage();
		cs_main.getInstance.getCsBingo.CurPage = 2;

		// Robot enabled and already running: the card amount is stored for the next round and one
		// play is used up.
		if(cs_main.getInstance.getCsBingo.StartBingoRobot && cs_main.getInstance.getCsBingo.BingoRobot){
            cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = cs_main.getInstance.getCsBingo.CardAmount;
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes--;
		}

		// This check comes after the decrement, so the round that starts the robot uses no play.
		// For example, with BingoRobot true, StartBingoRobot false and CardAmount 4, the robot
		// starts with 4 cards and 999 plays. The next result leaves 998.
		if(!cs_main.getInstance.getCsBingo.StartBingoRobot && cs_main.getInstance.getCsBingo.BingoRobot){
			cs_main.getInstance.getCsBingo.StartBingoRobot = true;
            cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = cs_main.getInstance.getCsBingo.CardAmount;
			cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = 999;
		}

		// Cleared only after the robot blocks have copied it.
		cs_main.getInstance.getCsBingo.CardAmount = 0;

		_cs_ngui_bingo_result.visible = true;
	}

	public void GotoStandBy()
	{
		HideAllPage();
		_cs_ngui_bingo_standby.visible = true;
	}

	/// <summary>
	/// CurPage 0 is the selection page. Only the menu is made visible.
	/// </summary>
	public void GotoSelectionPage(){
		HideAllPage();
		cs_main.getInstance.getCsBingo.CurPage = 0;
		_cs_ngui_bingo_menu.visible = true;
	}

	public void OpenBingoInformationPage(){
		_cs_ngui_bingo_information.visible = true;
	}

	public void CloseBingoInformationPage(){
		_cs_ngui_bingo_information.visible = false;
	}

	/// <summary>
	/// Takes the news frame out and sets CurPage to 1. This stops polling in Update and starts the
	/// in-game page's update in FixedUpdate.
	/// </summary>
	public void GotoMatchPage(){
		_cs_ngui_news.FrameOut();
		HideAllPage();
		cs_main.getInstance.getCsBingo.CurPage = 1;
		_cs_ngui_bingo_inGame.visible = true;
	}

	/// <summary>
	/// Hides only the menu, so other visible pages stay up. Cached rank info is cleared, then the
	/// ranking for the tournament of the group at index BetSelection is requested with client
	/// action 41.
	/// </summary>
	public void OpenBingoTournamentRanking()
	{
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_tournament_ranking.visible = true;

		cs_main.getInstance.getTournamentData.tournamentRankInfo = null;
		int tournamentID = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection).tournament_id;
        cs_net_sender.getInstance.sendClientAction(41u, 4, tournamentID);
	}

	/// <summary>
	/// Hides every bingo page except the information page and leaves CurPage unchanged.
	/// </summary>
	public void HideAllPage(){
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_inGame.visible = false;
		_cs_ngui_bingo_shop.visible = false;
		_cs_ngui_bingo_result.visible = false;
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_standby.visible = false;
		_cs_ngui_bingo_jpreward.visible = false;
		_cs_ngui_bingo_tournament_ranking.visible = false;
	}

	/// <summary>
	/// Same as HideAllPage, but leaves the jackpot reward page as it is, which GotoResultPage
	/// relies on during robot play.
	/// </summary>
	public void HideAllPageWithoutJpReward(){
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_inGame.visible = false;
		_cs_ngui_bingo_shop.visible = false;
		_cs_ngui_bingo_result.visible = false;
		_cs_ngui_bingo_menu.visible = false;
		_cs_ngui_bingo_standby.visible = false;
		_cs_ngui_bingo_tournament_ranking.visible = false;
	}

	public void ShowJPreward(bool flag){
		_cs_ngui_bingo_jpreward.visible = flag;
	}

	public bool GetJprewardState(){
		return _cs_ngui_bingo_jpreward.visible;
	}

	/// <summary>
	/// After reconnecting, sends login. If the pending scene is "_Lobby", it then switches to
	/// "loadScene".
	/// </summary>
	public override void onSvrConnectSuccess()
	{
		if (GameConfig.DEBUG)
			Debug.Log("從遊戲聽切換server : LOGIN OK");
		cs_net_sender.getInstance.sendLogin(); // 送出登入

		if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
			cs_main.getInstance.getPM.runScene("loadScene");
	}

	/// <summary>
	/// Connection close and seat display need no handling in the bingo scene.
	/// </summary>
	public override void onSvrConnectClose(bool is_client_drive)
	{
	}

    public override void initDisplayInfo(int seat_id)
    {
    }

    /// <summary>
    /// When false, the top bar, the menu and the main game object are moved 1000 units down, out of
    /// view. When true, the top bar and the menu return to 0,0 and the main object returns to the
    /// position it had at load.
    /// </summary>
    public override void isGoOutsideScene(bool display)
	{
		if(display){
			_cs_ngui_top_bar.setPosition(0,0);
			_cs_ngui_bingo_menu.setPosition(0,0);
			_main.transform.localPosition = _main_pos;
		}else{
			_cs_ngui_top_bar.setPosition(0,-1000);
			_cs_ngui_bingo_menu.setPosition(0,-1000);
			_main.transform.localPosition = new Vector3 (-162,-1000,0);
		}
	}
}

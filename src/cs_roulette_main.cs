/*
 * Builds the roulette scene when this component wakes and tears it down when it is destroyed.
 * Awake creates the NGUI panels and attaches the mask prefabs. It then makes one
 * panel_roulette_kind instance per seat: the local player's goes under the first roulette object
 * and the others fill the remaining ones in seat order, with the managers stored by seat ID.
 * loadPatchData then takes the background, prize, plate, music and paytable from the asset bundle
 * manager's buffer and clears it. Start publishes the player's own VIP and money and each other
 * seated player's sit-down through the subjects. isGoOutsideScene hides the views by moving them
 * to y -1000, or brings them back in one of two layouts chosen by _full.
 */
using System;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class cs_roulette_main : cs_proc_base
{
    /// <summary>
    /// Assigned at the end of Awake and reset to null in OnDestroy; getInstance hands back null
    /// outside that window.
    /// </summary>
    private static cs_roulette_main _instance = null;

    /// <summary>
    /// Element 0 hosts the local player's roulette and the rest host other seats. The length must
    /// equal DefRoulette.MAX_PLAYER_OF_PLAYER_UNIT or Awake stops before any manager is built.
    /// </summary>
    public GameObject[] _roulette_game;

    //--------------
    private cs_roulette_manager[] _cs_roulette_manager;
    /// <summary>
    /// Selects the layout in ShowRoulette and isGoOutsideScene: when true the other players' area
    /// and menu stay at y -1000 and the main game sits centred at (0, -65).
    /// </summary>
    private bool _full = false;
    //--------------
    private cs_ngui_roulette_menu _cs_ngui_roulette_menu;
    private cs_ngui_roulette_other_menu _cs_ngui_roulette_other_menu;
    private cs_ngui_top_bar _cs_ngui_top_bar;
    private cs_ngui_player_info _cs_ngui_player_info;
    private cs_ngui_rename _cs_ngui_rename;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_paytable_roulette _cs_ngui_paytable;
    private cs_ngui_hint _cs_ngui_hint;
    private cs_ngui_club _cs_ngui_club;

    private GameObject _main;
    private GameObject _other_game;

    public cs_ngui_roulette_menu getNguiRouletteMenu
    {
        get { return _cs_ngui_roulette_menu; }
    }

    public cs_ngui_roulette_other_menu getNguiRouletteOtherMenu
    {
        get { return _cs_ngui_roulette_other_menu; }
    }

    public cs_ngui_top_bar getNguiTopBar
    {
        get { return _cs_ngui_top_bar; }
    }

    public cs_ngui_player_info getNguiPlayerInfo
    {
        get { return _cs_ngui_player_info; }
    }

    public cs_ngui_rename getNguiRename
    {
        get { return _cs_ngui_rename; }
    }

    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get { return _cs_ngui_InAppPurchase; }
    }

    public cs_ngui_paytable_roulette getNguiPayTable
    {
        get { return _cs_ngui_paytable; }
    }

    public cs_ngui_hint getNguiHint
    {
        get { return _cs_ngui_hint; }
    }

    public cs_ngui_club getNguiClub
    {
        get { return _cs_ngui_club; }
    }

    public static cs_roulette_main getInstance
    {
        get
        {
            // The error is logged only in debug builds, and the null is still returned to the
            // caller.
            if (_instance == null && GameConfig.DEBUG)
                Debug.LogError("roulette main instance == null");

            return _instance;
        }
    }

    void Awake()
    {
        // Initialises HOTween before any tween is made; OnDestroy pauses and kills every tween at
        // the end of the scene.
        HOTween.Init(true, true, true);

        // Both objects are found by name, so they must exist in the scene at Awake time, or the
        // transform accesses below throw.
        _main = GameObject.Find("roulette_main_game");
        _other_game = GameObject.Find("roulette_other_game");

        // Create Roulette Menu
        _cs_ngui_roulette_menu = new cs_ngui_roulette_menu();
        _cs_ngui_roulette_menu.create(DefNguiNameID.ROULETTE_MENU, true);
        _cs_ngui_roulette_other_menu = new cs_ngui_roulette_other_menu();
        _cs_ngui_roulette_other_menu.create(DefNguiNameID.ROULETTE_OTHER_MENU, true);

        //create subhint
        _cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
        _cs_ngui_hint.create(DefNguiNameID.HINT, true);

        //------------
        GameObject container = _main.transform.Find("main_object").gameObject;
        string main_mask = @"_prefab/sm2/inGame/main_roulette_mask";
        GameObject go_main_mask = ResourcesBundleLoader.Load(main_mask) as GameObject;
        GameObject main_mask_go = GameObject.Instantiate(go_main_mask) as GameObject;
        main_mask_go.transform.parent = container.transform;
        main_mask_go.transform.localPosition = go_main_mask.transform.localPosition;
        main_mask_go.transform.localScale = go_main_mask.transform.localScale;

        //------------
        string other_mask = @"_prefab/sm2/inGame/other_roulette_mask";
        GameObject go_other_mask = ResourcesBundleLoader.Load(other_mask) as GameObject;
        GameObject other_mask_go = GameObject.Instantiate(go_other_mask) as GameObject;
        other_mask_go.transform.parent = _other_game.transform;
        other_mask_go.transform.localPosition = go_other_mask.transform.localPosition;
        other_mask_go.transform.localScale = go_other_mask.transform.localScale;

        //------------
        for (int i = 1; i < _roulette_game.Length; i++)
        {
            Vector3 p = _roulette_game[i].transform.localPosition;
            _roulette_game[i].transform.localPosition = new Vector3(p.x + 1.5f, p.y - 11f, p.z);
            _roulette_game[i].transform.localScale = new Vector3(0.15f, 0.18f, 0.22f);
        }

        //------------
        if (_roulette_game.Length != DefRoulette.MAX_PLAYER_OF_PLAYER_UNIT)
        {
            Debug.LogError("座位與物件數量不符合");
            return;
        }

        _cs_roulette_manager = new cs_roulette_manager[_roulette_game.Length];

        string kind_patch = @"_prefab/sm2/inGame/panel_roulette_kind";
        GameObject go_kind = (GameObject)ResourcesBundleLoader.Load(kind_patch);
        // Next free non-local slot; it starts at 1 because slot 0 is reserved for the player, and
        // it advances only for other seats.
        int count = 1;

        // With six seats and the player in seat 2: seats 0 and 1 go to slots 1 and 2, seat 2 goes
        // to slot 0, and seats 3 to 5 go to slots 3 to 5. The other-menu receives count - 1, so
        // seats 0, 1, 3, 4, 5 bind to entries 0 to 4. SeatID must be one of the indices here, or
        // count runs past the array on the last seat.
        for (int i = 0; i < _roulette_game.Length; i++)
        {
            GameObject obj = GameObject.Instantiate(go_kind) as GameObject;

            if (i == cs_player_self_data.getInstance.SeatID)
            {
                obj.transform.parent = _roulette_game[0].transform;

                if (GameConfig.DEBUG)
                    Debug.Log("Seat id/Mang id : " + i + "/" + 0);
            }
            else
            {
                obj.transform.parent = _roulette_game[count].transform;

                if (GameConfig.DEBUG)
                    Debug.Log("Seat id/Mang id : " + i + "/" + count);

                _cs_ngui_roulette_other_menu.bindFromSeatID(i, (count - 1));

                count++;
            }

            // As with the masks, the prefab's local values are applied after parenting so each
            // instance matches the prefab's placement under its new parent.
            obj.transform.localScale = go_kind.transform.localScale;
            obj.transform.localPosition = go_kind.transform.localPosition;

            // Managers are indexed by seat ID, not by slot, so _cs_roulette_manager[i] is seat i
            // wherever its object sits; initDisplayInfo relies on this.
            _cs_roulette_manager[i] = obj.GetComponent<cs_roulette_manager>();
            // bindRoulettePrizeManager runs before seatID is assigned on the next line.
            _cs_roulette_manager[i].bindRoulettePrizeManager();
            _cs_roulette_manager[i].seatID = i;
        }

        // create top bar
        _cs_ngui_top_bar = new cs_ngui_top_bar(true);
        _cs_ngui_top_bar.create(DefNguiNameID.TOP_BAR, true);
        _cs_ngui_top_bar._jpGO.SetActive(false);
        _cs_ngui_top_bar._jpTextGO.SetActive(false);
        _cs_ngui_top_bar._jpNumGO.enabled = false;

        // create player info
        _cs_ngui_player_info = new cs_ngui_player_info();
        _cs_ngui_player_info.create(DefNguiNameID.PLAYER_INFO, true);

        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);
        // Must follow both the roulette menu, which parents the background, and the manager array,
        // which receives the plate.
        loadPatchData();

        // Hands this object to the process manager as objProcNow; _instance is only set after
        // everything above has run.
        cs_main.getInstance.getPM.objProcNow = this;
        _instance = gameObject.GetComponent<cs_roulette_main>();
    }

    void Start()
    {
        // Clears canGetDayReward when the roulette scene starts.
        cs_player_self_data.getInstance.canGetDayReward = false;

        cs_main main = cs_main.getInstance;

        main.getCsHm.start(true);
        main.getCsAudioM.playBGMusic(3);

        //------------
        if (cs_main.getInstance == null)
            Debug.LogError("cs_main is null");

        //------------
        for (int i = 0; i < DefRoulette.MAX_PLAYER_OF_PLAYER_UNIT; i++)
        {
            uint net_id = main.getCsRc.getNetIdFromSeatId[i];

            if (net_id == cs_player_self_data.getInstance.net_id)
            {
                //玩家本人
                cs_player_self_data data = cs_player_self_data.getInstance;

                // VIP payload is {net id, main level, 0}; the money payload that follows is {net
                // id, money}.
                ArrayList ndata = new ArrayList() { data.net_id, data.full_show_info.main_level, 0 };
                
                PlayInfoSubject.Instance.SubjectNotify((int)US_PlayInfoReason.UI_UPDATE_VIP, ndata);

                ndata = new ArrayList() { data.net_id, data.full_show_info.money };

                PlayInfoSubject.Instance.SubjectNotify((int)US_PlayInfoReason.UPDATE_MONEY, ndata);
            }
            else if (net_id != uint.MinValue) //玩家有效(已經坐下)
            {
                // The seat is looked up again from the net ID, and the sit-down is sent only when
                // that lookup does not return -1.
                int seat_id = main.getCsRc.getSeatIdFromNetId(net_id);

                if ( seat_id != -1)
                {
                    ArrayList pair = new ArrayList() { net_id, seat_id };
                    InGameTableSubject.Instance.SubjectNotify((int)US_InGameTableReason.SIT_DOWN, pair);
                }
            }
        }
    }

    void OnEnable()
    {
        int playerSeatID = cs_player_self_data.getInstance.SeatID;
        if ((playerSeatID >= 0 && playerSeatID < 6))
        {
        }
    }

    void OnDestroy()
    {
        // Stands the local player up before the UI is torn down.
        cs_main.getInstance.getCsRc.selfStandUp();

        _cs_ngui_roulette_menu.destroy();
        _cs_ngui_roulette_other_menu.destroy();
        _cs_ngui_top_bar.destroy();
        _cs_ngui_player_info.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        // The paytable exists only if loadPatchData found an asset manager, so it alone is
        // null-checked.
        if (_cs_ngui_paytable != null)
            _cs_ngui_paytable.destroy();
        _cs_ngui_hint.destroy();

        _cs_ngui_club.destroy();

        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getCsAudioM.unloadPatchData();

        // Pauses and then kills all running HOTween tweens, not just those started by this scene.
        HOTween.Pause();
        HOTween.Kill();

        _instance = null;

        if (GameConfig.DEBUG)
            Debug.Log("in game was destroyed");
    }

    /// <summary>
    /// Only initialised to false here; while it is true and _full is false, Update calls
    /// StartCoroutine("testOther") every frame, which looks the coroutine up by name on this
    /// component.
    /// </summary>
    private bool testOtherFlag = false;

    void Update()
    {
        //============load end Patch
        if (testOtherFlag && !_full)
        {
            StartCoroutine("testOther");
        }

        // Escape sends client action (9, 3, 0) only when no message is being shown and the network
        // is connected.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
                cs_net_sender.getInstance.sendClientAction(9, 3, 0);
        }

        if (Input.GetKeyDown(KeyCode.Menu))
        {
            _cs_ngui_top_bar.setMenuActive();
        }

        // Club and player info are null-checked because an early return in Awake can leave them
        // uncreated.
        if (_cs_ngui_club != null)
            _cs_ngui_club.Update();

        if (_cs_ngui_player_info != null)
            _cs_ngui_player_info.Update();
    }

    /// <summary>
    /// Forwards the physics-rate tick to player info and the hint panel.
    /// </summary>
    void FixedUpdate()
    {
        _cs_ngui_player_info.FixedUpdate();
        _cs_ngui_hint.FixedUpdate();
    }

    #region game event
    public void onSpin(bool auto)
    {

    }

    public void OnGetMoney(double fGetMoney, int cBigWinType)
    {

    }

    public void OnOtherGetMoney(double fGetMoney, int cBigWinType, int nSeat)
    {

    }

    public void upBetNumber()
    {

    }

    public void goBetNumber(int targetBet)
    {

    }

    public void ChangeBestBet()
    {

    }

    public void setStakeNum(int id, int stake)
    {

    }

    public void upStakeNum(int id)
    {

    }

    public void goMaxStake()
    {

    }

    public void goMinStake()
    {

    }
    #endregion

    #region BonusGame

    public void danceRoulette()
    {

    }
    #endregion

    /// <summary>
    /// When getCsAM is null nothing here loads, including the paytable, which is why showPaytable,
    /// ShowRoulette and OnDestroy null-check it.
    /// </summary>
    private void loadPatchData()
    {
        cs_g_assetbundle_manager assetm = cs_main.getInstance.getCsAM;

        if (assetm != null)
        {
            //=====load Background=====
            GameObject backg = assetm.data_buffer.getBackground;
            GameObject inst_backg = GameObject.Instantiate(backg) as GameObject;
            // The background is parented to the roulette menu panel, and initBackground runs only
            // after it is in place.
            inst_backg.transform.parent = _cs_ngui_roulette_menu.panelGameObj.transform;
            inst_backg.transform.localScale = backg.transform.localScale;
            inst_backg.transform.localPosition = backg.transform.localPosition;
            _cs_ngui_roulette_menu.initBackground();

            //=====load Prize Object=====
            GameObject prize_obj = GameObject.Instantiate(assetm.data_buffer.getPrize) as GameObject;
            prize_obj.transform.localScale = new Vector3(1f, 1f, 1f);
            prize_obj.transform.localPosition = new Vector3(0, 0, 0);
            prize_obj.transform.name = "prize_object";

            //=====load plate=====
            GameObject plate_go = assetm.data_buffer.getPlate;

            // Every seat's manager receives the same plate object from the buffer.
            for (int i = 0; i < _roulette_game.Length; i++)
            {
                _cs_roulette_manager[i].initPlate(plate_go);
            }

            //=====load Music=====
            cs_main.getInstance.getCsAudioM.loadPatchData(assetm.data_buffer.getMusicPatch);

            //=====load payTable content=====
            _cs_ngui_paytable = new cs_ngui_paytable_roulette("paytable/panel_paytable_roulette");
            _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
            _cs_ngui_paytable.creatContent();

            // The buffer is cleared only after the background, prize, plate, music and paytable
            // have all been taken from it.
            assetm.clearBuffer();
        }
    }

    public void showPaytable()
    {
        if (_cs_ngui_paytable != null)
            _cs_ngui_paytable.Show();
    }

    public void ShowRoulette()
    {
        // Re-activates the main game. The other players' area is moved back to the origin only in
        // the non-_full layout.
        _main.SetActive(true);
        if (_cs_ngui_paytable != null)
            _cs_ngui_paytable.Init();
        _cs_ngui_hint.visible = true;
        _cs_ngui_roulette_menu.visible = true;


        if (!_full)
        {
            _other_game.transform.localPosition = new Vector3(0, 0, 0);
        }
        _cs_ngui_top_bar.visible = true;

        cs_main.getInstance.getCsAudioM.playBGMusic(3);
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
    }

    #region net
    //======================== cs_proc_base_multi ===================
    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG)
            Debug.Log("從遊戲聽切換server : LOGIN OK");

        // Sends login on reconnect; the scene switches to "loadScene" only when the pending next
        // scene is "_Lobby".
        cs_net_sender.getInstance.sendLogin();

        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
            cs_main.getInstance.getPM.runScene("loadScene");
    }

    public override void onSvrConnectClose(bool is_client_drive)
    {

    }
    //======================== cs_proc_base_multi ==================

    public override void initDisplayInfo(int seat_id)
    {
        // seat_id must be a valid seat index, because the managers are stored by seat ID.
        _cs_roulette_manager[seat_id].initRouletteState();
    }

    public override void setSpinInfo(int seat_id, cs_roulette_income roulette_income, long getMoney = -1L)
    {
        // A seat_id of -1 stands for the local player's own seat.
        if (seat_id == -1) seat_id = cs_player_self_data.getInstance.SeatID;
        else if (getMoney != -1L)
        {

        }

        if (seat_id == cs_player_self_data.getInstance.SeatID)
        {//玩家本人

        }
    }
    #endregion

    /// <summary>
    /// Visibility is done by position rather than activation. With display true and _full false,
    /// the main game sits at (-162, 0, 0) beside the other area at the origin; with display false,
    /// every view drops to y -1000, and the main game keeps its x of -162.
    /// </summary>
    public override void isGoOutsideScene(bool display)
    {
        if (display)
        {//顯示
            _cs_ngui_top_bar.setPosition(0, 0);
            _cs_ngui_roulette_menu.setPosition(0, 0);
            
            if (_full)
            {
                _cs_ngui_roulette_other_menu.setPosition(0, -1000);
                _main.transform.localPosition = new Vector3(0, -65, 0);
                _other_game.transform.localPosition = new Vector3(0, -1000, 0);
            }
            else
            {
                _cs_ngui_roulette_other_menu.setPosition(0, 0);
                _main.transform.localPosition = new Vector3(-162, 0, 0);
                _other_game.transform.localPosition = new Vector3(0, 0, 0);
            }
       }
        else
        {//關閉
            _cs_ngui_top_bar.setPosition(0, -1000);
            _cs_ngui_roulette_menu.setPosition(0, -1000);
            _cs_ngui_roulette_other_menu.setPosition(0, -1000);
            _main.transform.localPosition = new Vector3(-162, -1000, 0);
            _other_game.transform.localPosition = new Vector3(0, -1000, 0);
        }
    }
}

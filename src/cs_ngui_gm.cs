/*
 * Builds an in-game developer panel. Depending on the current scene and GameConfig.ENVIRONMENT, it
 * shows login setup, a free-text command box and per-game sections whose buttons step numeric
 * labels and send text commands through cs_net_sender. V_Create binds every widget by its
 * hierarchy path, restores the last login choices from PlayerPrefs and starts collapsed.
 * V_OnNguiWndEvent then routes each click to the handler of every section that is active, and most
 * send buttons call switchTool(true) to collapse again. Numeric settings live only as label text,
 * parsed with int.Parse on each step and written back. On login, comboAccount copies the chosen
 * account, server and paths into the static fields and GameConfig.SUB_PATH and saves them, while
 * held VIP amount buttons run timers whose callbacks are reposted to the captured main
 * SynchronizationContext.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using TcpNet;
using UnityEngine;

public sealed class cs_ngui_gm : cs_ngui_base {
    /// <summary>
    /// GM指定帳號
    /// </summary>
    public static string GM_ACCOUNT = null;

    /// <summary>
    /// GMGameServerIP
    /// </summary>
    public static string GM_GAME_SERVER_IP = null;

    /// <summary>
    /// GMGameServerPort
    /// </summary>
    public static int GM_GAME_SERVER_PORT = 0;

    /// <summary>
    /// 使用的雲端ServerURL
    /// </summary>
    public static string GM_PATH_URL = null;

    /// <summary>
    /// Account prefixes offered in the login popup. The first entry is the fallback when
    /// PlayerPrefs holds no DevAccount value, and comboAccount joins the chosen prefix to the
    /// account number label as text.
    /// </summary>
    private List<string> LIST_GM_ACCOUNT = new List<string>() {
    	"tester1",
    	"tester2",
        "tester3"
    };

    /// <summary>
    /// Refers to whichever of the public or private server dictionaries the status label currently
    /// selects; assignment shares the dictionary instance rather than copying it. comboAccount
    /// looks the chosen server name up in it, and it stays null until initGameServerList runs in
    /// V_Create.
    /// </summary>
    private Dictionary<string, string> DIC_TEMP_GAME_SERVER = null;

    /// <summary>
    /// PlayerPrefs key under which the selected server name is read and saved. It is either
    /// DevPublicServer or DevPrivateServer, kept in step with DIC_TEMP_GAME_SERVER, so each of the
    /// two server lists remembers its own last choice.
    /// </summary>
    private string _tempDefPlayerPrefsDevServer = string.Empty;

    //公用的遊戲主機 server:port
    private Dictionary<string, string> DIC_GM_PUBLIC_GAME_SERVER = new Dictionary<string, string>() {
        { "FCTS_91",    "192.168.199.91:17401" },
        { "LORVONIA_DEV",   "203.0.113.10:27403" },
        { "LORVONIA_ALPHA", "203.0.113.10:17401" },
        { "LORVONIA_REAL",  "203.0.113.11:17401" },
        { "LORVONIA_REVIEW","203.0.113.10:27401" }
    };

    //個人使用的遊戲主機 server:port
    private Dictionary<string, string> DIC_GM_PRIVATE_GAME_SERVER = new Dictionary<string, string>() {
        { "Tester2", "10.1.162.125:17403" },
        { "Tester1", "10.1.162.104:17404" }
    };

    /// <summary>
    /// Maps the path-server popup keys to base URLs. The popup shows only the keys; comboAccount
    /// copies the value for the selected key into the static GM_PATH_URL.
    /// </summary>
    private Dictionary<string, string> DIC_GM_PATH_URL = new Dictionary<string, string>() {
        { "FCTS_94",  "http://192.168.199.94/gow/" },
        { "LORVONIA_ALPHA", "http://203.0.113.12/patch/" },
        { "LORVONIA_REAL",  "http://patch.gamehost.example/LV/" },
        { "LORVONIA_DEV+REVIEW",  "http://203.0.113.12/patch_review/" }
    };

    /// <summary>
    /// Maps project popup keys to sub-path names. comboAccount writes the value for the selected
    /// key into GameConfig.SUB_PATH at login.
    /// </summary>
    private Dictionary<string, string> DIC_GM_PATH_PORJECT = new Dictionary<string, string>() {
        { "預設", "mlv" },
        { "測試用", "mlv_test" },
        { "tester4", "mlv_tester4" },
        { "賽馬", "mlv_realhorseracing" },
        { "每日任務", "mlv_dailyquest" },
        { "多福多財", "mlv_activityIndepand" },
        { "每日排行榜", "mlv_dailyRank" },
        { "福爾摩斯", "mlv_diamondClassic" },
        { "五龍運財", "mlv_fivedragons" }
    };

    /// <summary>
    /// Indices of the login check boxes. Each index selects the child check_box_N in V_Create and
    /// picks which setting that box toggles in checkLoginEvent.
    /// </summary>
    public const int CheckKind_Debug_mode       = 0;
    public const int CheckKind_Facebook_publish = 1;
    public const int CheckKind_virtual_iap      = 2;
    public const int CheckKind_sound            = 3;
    public const int CheckKind_GMshow_flag      = 4;
    /// <summary>
    /// Lies outside the 0 to CheckKind_Max - 1 range that the check box array and both check box
    /// loops cover.
    /// </summary>
    public const int CheckKind_Roll_mode        = 99;

    /// <summary>
    /// Equals 5 and sizes _check_box, so check_box_0 through check_box_4 are the ones bound and
    /// toggled.
    /// </summary>
    public const int CheckKind_Max              = CheckKind_GMshow_flag + 1;

    /// <summary>
    /// Root objects of the panel sections. switchTool activates them according to the scene, and
    /// V_OnNguiWndEvent passes clicks only to the sections whose activeSelf is true.
    /// </summary>
    GameObject _GM_info;
    GameObject _GM_cmd;
    GameObject _GM_login;
    GameObject _GM_lobby;
    GameObject _GM_ingame;
    GameObject _GM_mario;
    GameObject _GM_nineSquare;
    GameObject _GM_blackjack;
    GameObject _GM_5Poker;
    GameObject _GM_match3;
    GameObject _GM_paylineMag;
    GameObject _GM_pachislot;
    GameObject _GM_scratch;
    GameObject _GM_match4;

    /// <summary>
    /// Each timer is created on the first press of its VIP amount button and reused on later
    /// presses. Both raise ContinuedControlNum, which tells them apart by comparing the sender.
    /// </summary>
    System.Timers.Timer _timer_vip_up_num = null;
    System.Timers.Timer _timer_vip_down_num = null;
    /// <summary>
    /// Running amount that the hold timers add to or subtract from. It is separate from the label
    /// text, so single clicks that change the label do not change it, and the next timer tick
    /// writes this value back over the label.
    /// </summary>
    private int _vip_pa_num = 0;
    /// <summary>
    /// Tick counter shared by both hold timers. A value of 0 means the slow first tick has not
    /// happened yet, and each later tick makes the step larger. Releasing either button resets it
    /// to 0.
    /// </summary>
    private int _tempInterval = 0;
    /// <summary>
    /// Captured in V_Create so that timer callbacks can be reposted to the thread that created the
    /// panel, because System.Timers.Timer raises Elapsed on worker threads.
    /// </summary>
    private System.Threading.SynchronizationContext _mainContext = null;

    /***********************************/
    GameObject _button_open;
    /// <summary>
    /// Background sprite and label of the open button. The GM show flag check box enables or
    /// disables these two components without deactivating the button object itself.
    /// </summary>
    UISprite _sp_open;
    UILabel _lbl_open;
    /***********************************/
    GameObject _button_info_x;
    UILabel _label_info_acc;
    UILabel _label_info_location;
    UILabel _label_info_version;
    UILabel _label_info_independent;
    UILabel _label_info_machine;
    UILabel _label_info_language;
    UILabel _label_info_environment;
    UILabel _label_info_game_server;
    UILabel _label_info_path_server;
    UILabel _label_info_path_project;
    /***********************************/
    GameObject _button_cmd_enter;
    UILabel _label_cmd;
    UIPopupList _popup_list;
    /***********************************/
    GameObject _login_list;
    GameObject _button_acc_num_up;
    GameObject _button_acc_num_down;
    GameObject _button_login;
    GameObject _button_clear_bundle;
    GameObject _button_clear_data;
    GameObject _button_clear_all;
    GameObject _button_server_status;
    GameObject _list_game_server;
    GameObject _list_path_server;
    GameObject _list_path_project;
    /// <summary>
    /// One check box per CheckKind index. Its child named Sprite_x is active exactly when the
    /// related setting is on.
    /// </summary>
    GameObject[] _check_box = new GameObject[CheckKind_Max];

    UILabel _label_acc;
    UILabel _label_acc_num;
    UILabel _label_game_server;
    UILabel _label_game_server_status;
    UILabel _label_path_server;
    UILabel _label_path_project;
    /***********************************/
    GameObject _button_vip_go;
    GameObject _button_vip_num_up;
    GameObject _button_vip_num_down;
    GameObject _button_vip_pa_up;
    GameObject _button_vip_pa_down;
    UILabel _label_vip_num;
    UILabel _label_vip_pa;

    GameObject _button_OpComSonTable_go;
    GameObject _button_OpComSonTable_pa_up;
    GameObject _button_OpComSonTable_pa_down;
    UILabel _label_OpComSonTable_num;

    GameObject _button_tournament_luckyStar;
    /***********************************/
    GameObject _button_iw_go;
    GameObject _button_iv_go;
    /***********************************/
    GameObject _button_ib_go;
    GameObject _button_ib_num_up;
    GameObject _button_ib_num_down;
    UILabel _label_ib_num;
    UILabel _label_ib_pa;
    /***********************************/
    GameObject _button_if_go;
    GameObject _button_if_num_up;
    GameObject _button_if_num_down;
    UILabel _label_if_num;
    /***********************************/
    GameObject _button_mt_go;
    UILabel _label_mt_pa;
    /***********************************/
    GameObject _button_ms_go;
    UILabel _label_ms_pa;
    /***********************************/
    GameObject _button_mjp_go;
    /***********************************/
    GameObject _button_nfb_go;
    GameObject _button_nfs_go;
    GameObject _button_nfull_go;
    GameObject _button_nfull_fruit_go;
    GameObject _button_nfull_anyBar_go;
    GameObject _button_nfull_any7_go;
    GameObject _button_nfull_num_up;
    GameObject _button_nfull_num_down;
    UILabel _label_full_type;
    /***********************************/
    GameObject _button_bj_go;
    /// <summary>
    /// Six packet rows with two values each, bound to GM_Bj/PacketSet_i/Label_pa0 and Label_pa1.
    /// checkBlackJackEvent sends them as the first two columns of each row.
    /// </summary>
    UILabel[,] _label_bj_pa = new UILabel[6,2];
    /***********************************/
    GameObject _button_vib_num_up;
    GameObject _button_vib_num_down;
    GameObject _button_vib_go;

    GameObject _button_vir_go;

    UILabel _label_vib_num;
    UILabel _label_vib_pa;
    UILabel _label_vir_pa;
    /***********************************/
    GameObject _button_m3_combo_num_up;
    GameObject _button_m3_combo_num_down;
    GameObject _button_m3_flv_num_up;
    GameObject _button_m3_flv_num_down;
    GameObject _button_m3_combo_go;
    GameObject _button_m3_bin_win_go;
    UILabel _label_m3_combo;
    UILabel _label_m3_flv;
    UILabel _label_m3_win_bet;
    /***********************************/
    GameObject _button_gameflow;
    GameObject _button_waterfull;
    GameObject _button_jp;
    UILabel _label_gameflow;
    UILabel _label_waterfull;
    UILabel _label_jp;
    /***********************************/
    GameObject _button_pd_go;
    GameObject _button_pd_num_up;
    GameObject _button_pd_num_down;
    UILabel _label_pd_num;
    /***********************************/
    GameObject _button_pf_go;
    GameObject _button_pf_num_up;
    GameObject _button_pf_num_down;
    UILabel _label_pf_num;
    /***********************************/
    GameObject _button_pw_go;
	/***********************************/
	GameObject _button_sh_prize_num_up;
	GameObject _button_sh_prize_num_down;
	GameObject _button_sh_count_num_up;
	GameObject _button_sh_count_num_down;
	GameObject _button_sh_prize_go;
	GameObject _button_sh_count_go;
	GameObject _button_sh_share_prize2_go;
	GameObject _button_sh_share_prize11_go;

	UILabel _label_sh_prize;
	UILabel _label_sh_count;
    /***********************************/
    // match 4
    GameObject _button_combo;
    GameObject _button_combo_up;
    GameObject _button_combo_down;
    GameObject _button_bonus;
    GameObject _button_scatter;

    UILabel _label_m4_combo;
    UILabel _label_m4_win_bet;
    /***********************************/
    public cs_ngui_gm()
        : base(true, false, null) {
        // Prefab path for this panel, passed to the base class through this field.
        this._prefabName = "GM/panel_GM_menu";
        this._pixelPerfect = false;
    }

    /// <summary>
    /// Binds every widget under the prefab, fills the fixed info labels and restores the login
    /// choices from PlayerPrefs, then collapses the tool. _mainContext is captured first because it
    /// must belong to the thread that runs creation.
    /// </summary>
    protected override void V_Create() {
        _mainContext = System.Threading.SynchronizationContext.Current;
        _GM_info = bindGameObject("GM_info");
        _GM_cmd = bindGameObject("GM_cmd");
        _GM_login = bindGameObject("GM_login");
        _GM_lobby = bindGameObject("GM_lobby");
        _GM_ingame = bindGameObject("GM_ingame");
        _GM_mario = bindGameObject("GM_mario");
        _GM_nineSquare = bindGameObject("GM_nineSquare");
        _GM_blackjack = bindGameObject("GM_Bj");
        _GM_5Poker = bindGameObject("GM_5Poker");
        _GM_match3 = bindGameObject("GM_match3");
        _GM_paylineMag = bindGameObject("GM_paylinemag");
        _GM_pachislot = bindGameObject("GM_pachislot");
        _GM_scratch = bindGameObject("GM_scratch");
        _GM_match4 = bindGameObject("GM_match4");

        _button_open = bindGameObject("button_open");
        // The open button's own sprite and label are found by child name so that the show flag
        // check box can hide them later.
        _sp_open = _button_open.transform.Find("Background").GetComponent<UISprite>();
        _lbl_open = _button_open.transform.Find("Label").GetComponent<UILabel>();

        _button_info_x = bindGameObject("GM_info/button_x");
        _label_info_acc = bindLabel("GM_info/Label_acc");
        _label_info_location = bindLabel("GM_info/Label_location");
        _label_info_machine = bindLabel("GM_info/Label_machine");
        _label_info_language = bindLabel("GM_info/Label_language");
        _label_info_environment = bindLabel("GM_info/Label_environment");
        _label_info_game_server = bindLabel("GM_info/Label_game_server");
        _label_info_path_server = bindLabel("GM_info/Label_path_server");
        _label_info_path_project = bindLabel("GM_info/Label_path_project");

        // Each value from 0 to 3 sets a fixed environment text. Any other value leaves the label
        // with whatever text the prefab gives it.
        if (GameConfig.ENVIRONMENT == 0) {
            _label_info_environment.text = "環境 : FC_TS";
        } else if (GameConfig.ENVIRONMENT == 1) {
            _label_info_environment.text = "環境 : BETA";
        } else if (GameConfig.ENVIRONMENT == 2) {
            _label_info_environment.text = "環境 : 外版";
        } else if (GameConfig.ENVIRONMENT == 3) {
            _label_info_environment.text = "環境 : FC_95";
        }

        _label_info_version = bindLabel("GM_info/Label_version");
        _label_info_version.text = "版本 : " + GameConfig.VERSION;

        _label_info_independent = bindLabel("GM_info/Label_independent");
        _label_info_independent.text = "目前語言 : " + GMethod.getLanguageFileName();

        _button_cmd_enter = bindGameObject("GM_cmd/button_cmd");
        _label_cmd = bindLabel("GM_cmd/cmd/Label_cmd");
        _popup_list = bindGameObject("GM_cmd/cmd").GetComponent<UIPopupList>();

        _button_vip_go = bindGameObject("GM_lobby/vip_set/button_go");
        _button_vip_num_up = bindGameObject("GM_lobby/vip_set/button_num_up");
        _button_vip_num_down = bindGameObject("GM_lobby/vip_set/button_num_down");
        _button_vip_pa_up = bindGameObject("GM_lobby/vip_set/button_pa_up");
        _button_vip_pa_down = bindGameObject("GM_lobby/vip_set/button_pa_down");
        // VIP level starts at 1, the lower end of the 1 to 15 range that checkLobbyEvent keeps,
        // and the VIP amount starts at 0.
        _label_vip_num = bindLabel("GM_lobby/vip_set/Label_num"); _label_vip_num.text = "1";
        _label_vip_pa = bindLabel("GM_lobby/vip_set/Label_pa"); _label_vip_pa.text = "0";

        _button_OpComSonTable_go = bindGameObject("GM_lobby/OpComSonTable_set/button_go");
        _button_OpComSonTable_pa_up = bindGameObject("GM_lobby/OpComSonTable_set/button_pa_up");
        _button_OpComSonTable_pa_down = bindGameObject("GM_lobby/OpComSonTable_set/button_pa_down");
        _label_OpComSonTable_num = bindLabel("GM_lobby/OpComSonTable_set/Label_pa");

        _button_tournament_luckyStar = bindGameObject("GM_lobby/button_tournament_star/button_go");

        //login
        string login_path = "GM_login";
        _login_list = bindGameObject(login_path + "/account/Panel_account/List_account");
        // The saved DevAccount value becomes the popup value even if it is not one of the list
        // items. Without a saved value, the first list item is used.
        _login_list.GetComponent<UIPopupList>().items = LIST_GM_ACCOUNT;
        _login_list.GetComponent<UIPopupList>().value = PlayerPrefs.GetString(
                                                        "DevAccount",
                                                        LIST_GM_ACCOUNT[0]);

        _label_acc = bindLabel(login_path + "/account/Panel_account/List_account/Label");

        _list_game_server = bindGameObject(login_path + "/panel_server/List_server");
        _label_game_server = bindLabel(login_path + "/panel_server/List_server/Label");
        _button_server_status = bindGameObject(login_path + "/panel_server/button_server_status");
        _label_game_server_status = bindLabel(login_path + "/panel_server/button_server_status/label");
        // Must be set before initGameServerList, which reads this text to choose between the
        // public and private server dictionaries.
        _label_game_server_status.text = PlayerPrefs.GetString("DevServerStatus", "公用");
        // Requires _list_game_server and _label_game_server_status to be bound already, so it has
        // to stay after the four bindings above.
        initGameServerList();

        _list_path_server = bindGameObject(login_path + "/panel_path_server/List_server");
        // The popup items are the keys of DIC_GM_PATH_URL. comboAccount later uses the label's
        // selected text directly as an index into that dictionary.
        List<string> dic_key_list = new List<string>();
        foreach (var key in DIC_GM_PATH_URL.Keys) {
            dic_key_list.Add(key);
        }

        _list_path_server.GetComponent<UIPopupList>().items = dic_key_list;
        _list_path_server.GetComponent<UIPopupList>().fontSize = 40;
        _list_path_server.GetComponent<UIPopupList>().value = PlayerPrefs.GetString(
                                                        "DevPathServer",
                                                        dic_key_list[0]);

        _label_path_server = bindLabel(login_path + "/panel_path_server/List_server/Label");

        _list_path_project = bindGameObject(login_path + "/panel_path_project/List_project");
        // Same pattern for projects: the keys fill the popup, the saved DevPathProject value or
        // the first key is selected, and comboAccount looks the label text up again at login.
        List<string> dic_key_project_list = new List<string>();
        foreach (var key in DIC_GM_PATH_PORJECT.Keys) {
            dic_key_project_list.Add(key);
        }

        _list_path_project.GetComponent<UIPopupList>().items = dic_key_project_list;
        _list_path_project.GetComponent<UIPopupList>().fontSize = 40;
        _list_path_project.GetComponent<UIPopupList>().value = PlayerPrefs.GetString(
                                                        "DevPathProject",
                                                        dic_key_project_list[0]);

        _label_path_project = bindLabel(login_path + "/panel_path_project/List_project/Label");

        _button_acc_num_up = bindGameObject(login_path + "/account/button_num_up");
        _button_acc_num_down = bindGameObject(login_path + "/account/button_num_down");
        _button_login = bindGameObject(login_path + "/account/button_go");

        _button_clear_bundle = bindGameObject(login_path + "/button_clear_bundle");
        _button_clear_data = bindGameObject(login_path + "/button_clear_data");
        _button_clear_all = bindGameObject(login_path + "/button_clear_all");

        // Binds check_box_0 through check_box_4 and shows each X sprite so it mirrors the current
        // value of its setting.
        for (int i = 0; i < CheckKind_Max; ++i) {
            _check_box[i] = bindGameObject(login_path + "/check_box_" + i);
            bool is_check = false;
            switch (i) {
                case CheckKind_Debug_mode:
                    is_check = GameConfig.DEBUG;
                    break;
                case CheckKind_Facebook_publish:
                    is_check = GameConfig.FACEBOOK_PUBLISH;
                    break;
                case CheckKind_virtual_iap:
                    is_check = GameConfig.VIRTUAL_IAP_LIST;
                    break;
                case CheckKind_sound:
                    // The Sound pref is read with a default of -1. A value of 1 or a missing value
                    // shows as checked, and only 0 shows as unchecked; any other stored number
                    // also shows as checked.
                    if (PlayerPrefs.GetInt("Sound", -1) == 1) {
                        is_check = true;
                    } else if (PlayerPrefs.GetInt("Sound", -1) == 0) {
                        is_check = false;
                    } else {
                        is_check = true;
                    }
                    break;
                case CheckKind_GMshow_flag:
                    is_check = GameConfig.SHOWFLAG;
                    break;
                case CheckKind_Roll_mode:
                    is_check = GameConfig.ROLL_MODE;
                    break;
                default:
                    break;
            }
            _check_box[i].transform.Find("Sprite_x").gameObject.SetActive(is_check);
        }

        _label_acc_num = bindLabel(login_path + "/account/Label_num");
        // Account number is stored as text and defaults to 1. Login appends it to the account
        // prefix.
        _label_acc_num.text = PlayerPrefs.GetString("DevAccountNum", "1");

        //ingame
        _button_iw_go = bindGameObject("GM_ingame/bigwin_set/button_go");
        _button_iv_go = bindGameObject("GM_ingame/vipAnim_set/button_go");

        _button_ib_go = bindGameObject("GM_ingame/bonus_set/button_go");
        _button_ib_num_up = bindGameObject("GM_ingame/bonus_set/button_num_up");
        _button_ib_num_down = bindGameObject("GM_ingame/bonus_set/button_num_down");
        // Bonus count starts at 1 and payout at 300. Only the count has up and down buttons, so
        // the payout stays at 300 unless the label is edited.
        _label_ib_num = bindLabel("GM_ingame/bonus_set/Label_num"); _label_ib_num.text = "1";
        _label_ib_pa = bindLabel("GM_ingame/bonus_set/Label_pa"); _label_ib_pa.text = "300";

        _button_if_go = bindGameObject("GM_ingame/freespin_set/button_go");
        _button_if_num_up = bindGameObject("GM_ingame/freespin_set/button_num_up");
        _button_if_num_down = bindGameObject("GM_ingame/freespin_set/button_num_down");
        // No default is written here, so the prefab text must parse as an integer before the up,
        // down or go buttons are used.
        _label_if_num = bindLabel("GM_ingame/freespin_set/Label_num");

        //mario
        _button_mt_go = bindGameObject("GM_mario/train_set/button_go");
        _label_mt_pa = bindLabel("GM_mario/train_set/Label_pa"); _label_mt_pa.text = "300";

        _button_ms_go = bindGameObject("GM_mario/scatter_set/button_go");
        _label_ms_pa = bindLabel("GM_mario/scatter_set/Label_pa"); _label_ms_pa.text = "1";

        _button_mjp_go = bindGameObject("GM_mario/mariojp_set/button_go");

        //nine square
        _button_nfb_go = bindGameObject("GM_nineSquare/btn_go_fever_bell/button_go");
        _button_nfs_go = bindGameObject("GM_nineSquare/btn_go_fever_star/button_go");
        _button_nfull_go = bindGameObject("GM_nineSquare/btn_go_full/button_go");
        _button_nfull_fruit_go = bindGameObject("GM_nineSquare/btn_go_full_fruit/button_go");
        _button_nfull_anyBar_go = bindGameObject("GM_nineSquare/btn_go_full_anyBar/button_go");
        _button_nfull_any7_go = bindGameObject("GM_nineSquare/btn_go_full_any7/button_go");

        _button_nfull_num_up = bindGameObject("GM_nineSquare/btn_full_up");
        _button_nfull_num_down = bindGameObject("GM_nineSquare/btn_full_down");
        _label_full_type = bindLabel("GM_nineSquare/btn_go_full/Label");

        //black jack
        _button_bj_go = bindGameObject("GM_Bj/button_go");
        // Each of the six rows gets two numeric labels, both set to 0.
        for (int i = 0; i < 6; i++) {
            for (int j = 0; j < 2; j++) {
                _label_bj_pa[i, j] = bindLabel("GM_Bj/PacketSet_" + i + "/Label_pa" + j);
                _label_bj_pa[i, j].text = "0";
            }
        }

        //video pocker
        _button_vib_num_up = bindGameObject("GM_5Poker/bonus_set/button_num_up");
        _button_vib_num_down = bindGameObject("GM_5Poker/bonus_set/button_num_down");
        _button_vib_go = bindGameObject("GM_5Poker/bonus_set/button_go");

        _button_vir_go = bindGameObject("GM_5Poker/reward_set/button_go");

        _label_vib_num = bindLabel("GM_5Poker/bonus_set/Label_num"); _label_vib_num.text = "1";
        _label_vib_pa = bindLabel("GM_5Poker/bonus_set/Label_pa"); _label_vib_pa.text = "300";
        // The payout label is set but hidden. The bonus send button uses only the count label.
        _label_vib_pa.enabled = false;
        _label_vir_pa = bindLabel("GM_5Poker/reward_set/Label_pa"); _label_vir_pa.text = "6";

        // match3
        _button_m3_combo_num_up = bindGameObject("GM_match3/combo_set/button_combo_up");
        _button_m3_combo_num_down = bindGameObject("GM_match3/combo_set/button_combo_down");
        _button_m3_flv_num_up = bindGameObject("GM_match3/combo_set/button_flv_up");
        _button_m3_flv_num_down = bindGameObject("GM_match3/combo_set/button_flv_down");
        _button_m3_combo_go = bindGameObject("GM_match3/combo_set/button_go");
        _button_m3_bin_win_go = bindGameObject("GM_match3/bigwin_set/button_go");

        _label_m3_combo = bindLabel("GM_match3/combo_set/Label_combo");
        _label_m3_flv = bindLabel("GM_match3/combo_set/Label_flv");
        _label_m3_win_bet = bindLabel("GM_match3/combo_set/Label_winbet");

        // paylinemag
        _button_pd_go = bindGameObject("GM_paylinemag/dice_set/button_go");
        _button_pd_num_up = bindGameObject("GM_paylinemag/dice_set/button_num_up");
        _button_pd_num_down = bindGameObject("GM_paylinemag/dice_set/button_num_down");
        _label_pd_num = bindLabel("GM_paylinemag/dice_set/Label_num");

        _button_pf_go = bindGameObject("GM_paylinemag/freespin_set/button_go");
        _button_pf_num_up = bindGameObject("GM_paylinemag/freespin_set/button_num_up");
        _button_pf_num_down = bindGameObject("GM_paylinemag/freespin_set/button_num_down");
        _label_pf_num = bindLabel("GM_paylinemag/freespin_set/Label_num");

        _button_pw_go = bindGameObject("GM_paylinemag/bigwin_set/button_go");

        _button_gameflow = bindGameObject("GM_pachislot/button_gameflow");
        _button_waterfull = bindGameObject("GM_pachislot/button_waterfull");
        _button_jp = bindGameObject("GM_pachislot/button_jp");

        // Pachislot labels default to 1, 1 and 2. Their text is sent as typed, with only a check
        // for empty text.
        _label_gameflow = bindLabel("GM_pachislot/PacketSet_0/Label_pa0"); _label_gameflow.text = "1";
        _label_waterfull = bindLabel("GM_pachislot/PacketSet_1/Label_pa0"); _label_waterfull.text = "1";
        _label_jp = bindLabel("GM_pachislot/PacketSet_2/Label_pa0"); _label_jp.text = "2";

        _button_sh_prize_num_up = bindGameObject("GM_scratch/prize_set/content/button_num_up");
        _button_sh_prize_num_down = bindGameObject("GM_scratch/prize_set/content/button_num_down");
        _button_sh_count_num_up = bindGameObject("GM_scratch/count_set/content/button_num_up");
        _button_sh_count_num_down = bindGameObject("GM_scratch/count_set/content/button_num_down");

        _button_sh_prize_go = bindGameObject("GM_scratch/prize_set/button_go");
        _button_sh_count_go = bindGameObject("GM_scratch/count_set/button_go");
        _button_sh_share_prize2_go = bindGameObject("GM_scratch/button_prize2_go");
        _button_sh_share_prize11_go = bindGameObject("GM_scratch/button_prize11_go");

        _label_sh_prize = bindLabel("GM_scratch/prize_set/content/Label_num");
        _label_sh_count = bindLabel("GM_scratch/count_set/content/Label_num");

        //match 4
        _button_combo       = bindGameObject("GM_match4/button_combo");
        _button_combo_up    = bindGameObject("GM_match4/button_combo_up");
        _button_combo_down  = bindGameObject("GM_match4/button_combo_down");
        _button_bonus       = bindGameObject("GM_match4/button_bonus");
        _button_scatter     = bindGameObject("GM_match4/button_scatter");

        _label_m4_combo     = bindLabel("GM_match4/Label_combo");
        _label_m4_win_bet   = bindLabel("GM_match4/Label_winbet");

        // Starts collapsed so that only the open button shows, then sets the panel to the GM tool
        // draw order.
        switchTool(true);
        setOrder(DefNguiOrder.GM_TOOL);
    }

    /// <summary>
    /// Press events drive the hold-to-repeat timers of the VIP amount buttons. Click events go to
    /// each active section and then to the open and close buttons. Returns true for clicks and
    /// false for everything else.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e) {
        if (e.evnetType == NguiEventType.onPress) {
            if (e.fromGameObj.Equals(_button_vip_pa_up)) {
                // A press value of true means the button went down, so the timer starts with its
                // 2000 ms first delay. False means release: the timer stops, the tick counter
                // resets and the slow first delay is restored so the next hold starts over.
                if ((bool)e.value) {
                    if (_timer_vip_up_num == null) {
                        _timer_vip_up_num = new System.Timers.Timer();
                        _timer_vip_up_num.Elapsed += new ElapsedEventHandler(ContinuedControlNum);
                        _timer_vip_up_num.Interval = 2000;
                    }

                    _timer_vip_up_num.Enabled = true;
                } else {
                    _timer_vip_up_num.Enabled = false;
                    _tempInterval = 0;
                    _timer_vip_up_num.Interval = 2000;
                }
            } else if (e.fromGameObj.Equals(_button_vip_pa_down)) {
                if ((bool)e.value) {
                    if (_timer_vip_down_num == null) {
                        _timer_vip_down_num = new System.Timers.Timer();
                        _timer_vip_down_num.Elapsed += new ElapsedEventHandler(ContinuedControlNum);
                        _timer_vip_down_num.Interval = 2000;
                    }

                    _timer_vip_down_num.Enabled = true;
                } else {
                    _timer_vip_down_num.Enabled = false;
                    _tempInterval = 0;
                    _timer_vip_down_num.Interval = 2000;
                }
            }
        }

        // Several sections can be active at once, such as the command box and a game section, so
        // each active one checks the sender in turn. A handler that calls switchTool(true)
        // deactivates the sections checked after it, so those are skipped for this click.
        if (e.evnetType == NguiEventType.onClick) {
            if (_GM_login.activeSelf) {
                checkLoginEvent(e);
            }
            if (_GM_cmd.activeSelf) {
                checkCmdEvent(e);
            }
            if (_GM_lobby.activeSelf) {
                checkLobbyEvent(e);
            }
            if (_GM_ingame.activeSelf) {
                checkInGameEvent(e);
            }
            if (_GM_mario.activeSelf) {
                checkMarioEvent(e);
            }
            if (_GM_nineSquare.activeSelf) {
                checkNineSquareEvent(e);
            }
            if (_GM_blackjack.activeSelf) {
                checkBlackJackEvent(e);
            }
            if (_GM_5Poker.activeSelf) {
                checkVideoPokerEvent(e);
            }
            if (_GM_match3.activeSelf) {
                checkMatch3Event(e);
            }
            if (_GM_paylineMag.activeSelf) {
                checkPaylineMagEvent(e);
            }
            if (_GM_pachislot.activeSelf) {
                checkPachiSlotEvent(e);
            }
			if (_GM_scratch.activeSelf) {
    			checkScratchEvent(e);
			}
            if (_GM_match4.activeSelf) {
                checkMatch4Event(e);
            }

            // The open button expands the tool for the current scene, and the info panel's close
            // button collapses it again.
            if (e.fromGameObj.Equals(_button_open)) {
                switchTool(false);
            } else if (e.fromGameObj.Equals(_button_info_x)) {
                switchTool(true);
            }

            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible) {
    }

    protected override void V_Destroy() {
    }

    /// <summary>
    /// Fills the game server popup from the dictionary that the status label text selects. It then
    /// selects the server saved for that dictionary, or the first key when none is saved.
    /// </summary>
    private void initGameServerList() {
        List<string> list = new List<string>();
        int setCount = -1;
        string setGameServer = string.Empty;

        switch (_label_game_server_status.text) {
            case "公用":
                DIC_TEMP_GAME_SERVER = DIC_GM_PUBLIC_GAME_SERVER;
                _tempDefPlayerPrefsDevServer = "DevPublicServer";
                setCount = 0;
                break;
            case "個人":
                DIC_TEMP_GAME_SERVER = DIC_GM_PRIVATE_GAME_SERVER;
                setCount = 0;
                _tempDefPlayerPrefsDevServer = "DevPrivateServer";
                break;
        }

        // Only the keys go into the popup. The host:port values stay in the dictionary for
        // comboAccount.
        foreach (var key in DIC_TEMP_GAME_SERVER) {
            list.Add(key.Key);
        }

        _list_game_server.GetComponent<UIPopupList>().items = list;
        _list_game_server.GetComponent<UIPopupList>().fontSize = 40;
        // The saved value is applied as it is. setCount 0 makes the first key the fallback.
        _list_game_server.GetComponent<UIPopupList>().value = PlayerPrefs.GetString(
                                                                        _tempDefPlayerPrefsDevServer,
                                                                        list[setCount]);
    }

    /// <summary>
    /// Flips the status label between the two status texts and rebuilds the popup from the other
    /// dictionary, restoring that dictionary's own saved selection. The new status text is saved
    /// only when login calls gmInfoSave.
    /// </summary>
    private void switchGameServerList() {
        List<string> list = new List<string>();
        int setCount = -1;

        switch (_label_game_server_status.text) {
            case "公用":
                _label_game_server_status.text = "個人";
                DIC_TEMP_GAME_SERVER = DIC_GM_PRIVATE_GAME_SERVER;
                _tempDefPlayerPrefsDevServer = "DevPrivateServer";
                setCount = 0;
                break;
            case "個人":
                _label_game_server_status.text = "公用";
                DIC_TEMP_GAME_SERVER = DIC_GM_PUBLIC_GAME_SERVER;
                _tempDefPlayerPrefsDevServer = "DevPublicServer";
                setCount = 0;
                break;
        }

        foreach (var key in DIC_TEMP_GAME_SERVER) {
            list.Add(key.Key);
        }

        _list_game_server.GetComponent<UIPopupList>().items = list;
        _list_game_server.GetComponent<UIPopupList>().fontSize = 40;
        _list_game_server.GetComponent<UIPopupList>().value = PlayerPrefs.GetString(
                                                                        _tempDefPlayerPrefsDevServer,
                                                                        list[setCount]);
    }

    /// <summary>
    /// Handles the login section: stepping the account number, logging in, three levels of local
    /// data clearing, switching the server list, and toggling the setting check boxes.
    /// </summary>
    private void checkLoginEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_acc_num_up)) {
            // The account number has no bounds. Stepping down from 1 gives 0 and then negative
            // numbers such as -1, which comboAccount appends as text.
            int changeNum = int.Parse(_label_acc_num.text);
            changeNum++;
            _label_acc_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_acc_num_down)) {
            int changeNum = int.Parse(_label_acc_num.text);
            changeNum--;
            _label_acc_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_login)) {
            // Order matters. The load page is shown first; then comboAccount fills the static
            // login fields and PlayerPrefs before the login type and the reconnect record are set;
            // finally the tool collapses.
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
            comboAccount();
            cs_login_main.getInstance.getNguiLoginMenu.current_login_type = 1;
            cs_main.getInstance.getReConnectData.recordLoginBySelf(1, true);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_clear_bundle)) {
            // Deletes the files under the persistent data path before clearing bundles. Only a
            // false result from clearBundle posts the error message.
            GMethod.deleteFile(Application.persistentDataPath);

            if (!GMethod.clearBundle()) {
                ArrayList msgData = new ArrayList();
                msgData.Add(2);
                msgData.Add("刪除bundle失敗");
                cs_main.getInstance.getCsMM.addMessage(1, msgData, MsgUniqueType.NORMAL);
            }
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_clear_data)) {
            // Removes only these three saved keys, leaving the GM login choices and the sound
            // setting in place.
            PlayerPrefs.DeleteKey("qpKey");
            PlayerPrefs.DeleteKey("FirstFacebookPlayer");
            PlayerPrefs.DeleteKey("FirstByFlash");

            if (DefAndroidApp.IS_SHOW_EX_LOGIN_UI) {
                cs_login_main.getInstance.getNguiLoginMenu.addExLogin();
            }
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_clear_all)) {
            // Removes every saved pref, including the GM login choices and the Sound value, then
            // clears the Unity download cache and the persistent files.
            PlayerPrefs.DeleteAll();
            Caching.CleanCache();
            GMethod.deleteFile(Application.persistentDataPath);
            if (DefAndroidApp.IS_SHOW_EX_LOGIN_UI) {
                cs_login_main.getInstance.getNguiLoginMenu.addExLogin();
            }
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_server_status)) {
            switchGameServerList();
        } else {
            // Any other click is matched against the check boxes. The matching box toggles its
            // setting and mirrors the new state on its X sprite.
            for (int i = 0; i < CheckKind_Max; ++i) {
                if (e.fromGameObj.Equals(_check_box[i])) {
                    bool isCheck = false;
                    switch (i) {
                        case CheckKind_Debug_mode:
                            GameConfig.DEBUG = !GameConfig.DEBUG;
                            isCheck = GameConfig.DEBUG;
                            break;
                        case CheckKind_Facebook_publish:
                            GameConfig.FACEBOOK_PUBLISH = !GameConfig.FACEBOOK_PUBLISH;
                            isCheck = GameConfig.FACEBOOK_PUBLISH;
                            break;
                        case CheckKind_virtual_iap:
                            GameConfig.VIRTUAL_IAP_LIST = !GameConfig.VIRTUAL_IAP_LIST;
                            isCheck = GameConfig.VIRTUAL_IAP_LIST;
                            break;
                        case CheckKind_sound:
                            // Sound follows the audio manager's actual state rather than a
                            // GameConfig flag. The new state is written to the Sound pref and
                            // saved at once, so V_Create shows it on the next run.
                            if (cs_main.getInstance.getCsAudioM.isOn) {
                                cs_main.getInstance.getCsAudioM.off();
                                PlayerPrefs.SetInt("Sound", 0);
                            } else {
                                cs_main.getInstance.getCsAudioM.on();
                                PlayerPrefs.SetInt("Sound", 1);
                            }
                            isCheck = cs_main.getInstance.getCsAudioM.isOn;
                            PlayerPrefs.Save();
                            break;
                        case CheckKind_GMshow_flag:
                            // Turning the show flag off hides the open button's sprite and label
                            // but leaves the button active and clickable.
                            GameConfig.SHOWFLAG = !GameConfig.SHOWFLAG;
                            isCheck = GameConfig.SHOWFLAG;
                            _sp_open.enabled = isCheck;
                            _lbl_open.enabled = isCheck;
                            break;
                        case CheckKind_Roll_mode:
                            GameConfig.ROLL_MODE = !GameConfig.ROLL_MODE;
                            isCheck = GameConfig.ROLL_MODE;
                            break;
                        default:
                            break;
                    }
                    _check_box[i].transform.Find("Sprite_x").gameObject.SetActive(isCheck);
                }
            }
        }
    }
    
    /// <summary>
    /// Collapses the tool, records the typed text in the popup history and runs it. The history
    /// keeps at most five entries and drops the oldest. Duplicates are allowed, and empty text is
    /// neither recorded nor run.
    /// </summary>
    private void checkCmdEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_cmd_enter)) {
            switchTool(true);
            string cmdTxt = _label_cmd.text;
            if (!string.IsNullOrEmpty(cmdTxt)) {
                _popup_list.items.Add(cmdTxt);
                // Example: with five entries, adding a sixth makes the count 6, so entry 0 is
                // removed and the latest five remain.
                if (_popup_list.items.Count > 5) {
                    _popup_list.items.RemoveAt(0);
                }
            }

            executeStrCommand(cmdTxt);
        }
    }

    /// <summary>
    /// Handles the lobby tools: stepping and applying the VIP level and amount, stepping and
    /// opening a table number, and a fixed tournament command.
    /// </summary>
    private void checkLobbyEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_vip_num_up)) {
            int changeNum = int.Parse(_label_vip_num.text);
            changeNum++;
            // VIP level wraps from 15 back to 1 going up, but going down it stops at 1 instead of
            // wrapping.
            if (changeNum > 15) {
                changeNum = 1;
            }
            _label_vip_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_vip_num_down)) {
            int changeNum = int.Parse(_label_vip_num.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = 1;
            }
            _label_vip_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_vip_pa_up)) {
            int changeNum = int.Parse(_label_vip_pa.text);
            changeNum++;
            _label_vip_pa.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_vip_pa_down)) {
            int changeNum = int.Parse(_label_vip_pa.text);
            changeNum--;
            if (changeNum < 0) {
                changeNum = 0;
            }
            _label_vip_pa.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_vip_go)) {
            string tempStr = string.Format("VIP 等級: {0} 儲值總金額: {1}",
                                            _label_vip_num.text,
                                            _label_vip_pa.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            // Applies the values locally rather than sending a command. The level is set directly,
            // and the total paid is the amount label times 100, so 5 becomes 500. Listeners are
            // then told through onVipLevelUp and subject notification 1006.
            cs_player_self_data.getInstance.vip_level = int.Parse(_label_vip_num.text);
            cs_player_self_data.getInstance.total_pay = int.Parse(_label_vip_pa.text) * 100;
            cs_main.getInstance.onVipLevelUp(null);
            CommonSubject.Instance.SubjectNotify(1006, null);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_OpComSonTable_pa_up)) {
            int changeNum = int.Parse(_label_OpComSonTable_num.text);
            changeNum++;
            _label_OpComSonTable_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_OpComSonTable_pa_down)) {
            int changeNum = int.Parse(_label_OpComSonTable_num.text);
            changeNum--;
            if (changeNum < 0) {
                changeNum = 0;
            }
            _label_OpComSonTable_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_OpComSonTable_go)) {
            string tempStr = string.Format("開啟的盤面是{0}", _label_OpComSonTable_num.text);
            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }
            
            // The table number is parsed again and passed as an int inside an ArrayList to
            // LobbyTableSubject under notification id 1003.
            ArrayList newData = new ArrayList();
            newData.Add(int.Parse(_label_OpComSonTable_num.text));

            LobbyTableSubject.Instance.SubjectNotify(1003, newData);
            switchTool(true);

        } else if (e.fromGameObj.Equals(_button_tournament_luckyStar)) {

            // Fixed command text. Only the debug log depends on GameConfig.DEBUG.
            string strCmd = "settluckystar 0";

            if (GameConfig.DEBUG) {
                Debug.Log("exec > " + strCmd);
            }

            cs_net_sender.getInstance.sendStrCommand(strCmd);
            switchTool(true);

        }
    }

    /// <summary>
    /// Handles the general slot tools: stepping and sending the bonus count, choosing a free-spin
    /// layout, and sending the big-win and VIP animation layouts.
    /// </summary>
    private void checkInGameEvent(aNguiEvent e) {
        // The bonus count range is 1 to 3, or 1 to 5 when the player's game_id is 5. It is read on
        // each click, so it follows the current game.
        int bonusCount = 3;       

        if (cs_player_self_data.getInstance.game_id == 5) {
            bonusCount = 5;
        }

        if (e.fromGameObj.Equals(_button_ib_num_up)) {
            int changeNum = int.Parse(_label_ib_num.text);
            changeNum++;
            // Wraps both ways. With a range of 5, going up from 5 gives 1 and going down from 1
            // gives 5.
            if (changeNum > bonusCount) {
                changeNum = 1; // 3, 5
            }
            _label_ib_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_ib_num_down)) {
            int changeNum = int.Parse(_label_ib_num.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = bonusCount; // 3,5
            }
            _label_ib_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_ib_go))  {
            // Sends the count and the payout with a fixed 0 between them; for example, count 2
            // gives slotsbonus 2 0 300.
            string tempStr = string.Format("slotsbonus {0} 0 {1}",
                                            _label_ib_num.text,
                                            _label_ib_pa.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_if_num_up)) {
            int changeNum = int.Parse(_label_if_num.text);
            changeNum++;
            if (changeNum > 3) {
                changeNum = 1;
            }
            _label_if_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_if_num_down)) {
            int changeNum = int.Parse(_label_if_num.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = 3;
            }
            _label_if_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_if_go)) {
            // Values 1 to 3 each map to a fixed layout. Any other value sends nothing and leaves
            // the tool open.
            int inputInt = int.Parse(_label_if_num.text);
            string tempStr = null;
            switch (inputInt) {
                case 1:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 9 9 9 10";
                    break;
                case 2:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 10";
                    break;
                case 3:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 2";
                    break;
            }
            if (tempStr != null) {
                if (GameConfig.DEBUG) {
                    Debug.Log(tempStr);
                }

                cs_net_sender.getInstance.sendStrCommand(tempStr);
                switchTool(true);
            }
        } else if (e.fromGameObj.Equals(_button_iw_go)) {
            //盤面上無瑪莉歐時
            string tempStr = null;
            // Picks one of two fixed layouts from the fractional part of Time.time. At 12.7 s the
            // fraction is 0.7, above 0.5, so the first layout is sent; at 12.3 s the second is
            // sent.
            float getLong = Time.time;
            if ((getLong - Mathf.FloorToInt(getLong)) > 0.5f) {
                tempStr = "slotslayout 1 1 1 4 4 5 8 4 4 4 4 5 9 8";
            } else {
                tempStr = "slotslayout 7 7 5 7 7 7 7 7 7 7 6 6 6 6 5";
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_iv_go)) {
			//盤面上無瑪莉歐時
            string tempStr = string.Empty;
            // The layout depends on the slot id looked up from the current table's bet id. Slot
            // ids 48 and 25, 53, and 58 and 65 each have their own layout.
            int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
            int slotID = cs_xml_data.getInstance.getSlotID(bet_id);
            if (slotID == 48 || slotID == 25) {
                tempStr = "slotslayout 1 5 5 1 6 6 1 7 7 8 8 8 9 9 9";
            } else if (slotID == 53) {
                tempStr = "slotslayout 1 7 7 1 8 8 1 9 9 10 10 10 11 11 11";
			} else if (slotID == 58 || slotID == 65) {
                tempStr = "slotslayout 7 7 1 8 8 1 9 9 1 10 10 10 11 11 11";
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>
    /// Mario section: each button sends one command, built from its label or fixed, and then
    /// collapses the tool.
    /// </summary>
    private void checkMarioEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_mt_go)) {
            string tempStr = string.Format("mariotrain {0}", 
                                            _label_mt_pa.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_ms_go))  {
            string tempStr = string.Format("marioscatter {0}",
                                            _label_ms_pa.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_mjp_go)) {
            string tempStr = "mariojp";

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>
    /// Nine-square section: the full-type number cycles from 4 to 13, and each send button posts a
    /// layout of nine values.
    /// </summary>
    private void checkNineSquareEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_nfull_num_up)) {
            int changeNum = int.Parse(_label_full_type.text);
            changeNum++;
            // Wraps between 4 and 13: up from 13 gives 4, and down from 4 gives 13.
            if (changeNum > 13) {
                changeNum = 4;
            }
            _label_full_type.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_nfull_num_down)) {
            int changeNum = int.Parse(_label_full_type.text);
            changeNum--;
            if (changeNum < 4) {
                changeNum = 13;
            }
            _label_full_type.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_nfb_go)) {
            string tempStr = "slotslayout 5 10 5 10 3 10 9 10 9";
            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_nfs_go)) {
            string tempStr = "slotslayout 5 4 2 13 12 13 2 2 2";
            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_nfull_go)) {
            int changeNum = int.Parse(_label_full_type.text);
            // Fills all nine positions with the same value, so type 7 sends slotslayout followed
            // by nine 7s.
            string tempStr = string.Format("slotslayout {0} {0} {0} {0} {0} {0} {0} {0} {0}",
                                            changeNum);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_nfull_fruit_go)) {
            string tempStr = "slotslayout 9 10 11 12 13 12 11 10 9";
            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_nfull_anyBar_go)) {
            string tempStr = "slotslayout 6 7 8 7 6 7 8 8 8";
            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_nfull_any7_go)) {
            string tempStr = "slotslayout 4 4 4 5 5 5 4 5 4";
            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }
            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>
    /// Blackjack section: builds a 6 by 19 table whose first two columns come from the labels and
    /// whose other columns are 0, then sends it through the blackjack sender.
    /// </summary>
    private void checkBlackJackEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_bj_go)) {
            int[,] result = new int[6, 19];
            for (int i = 0; i < 6; i++) {
                for (int j = 0; j < 19; j++) {
                    if(j == 0 || j == 1) {
                        // The parse is tried first so that any non-numeric label logs the
                        // exception and returns before anything is sent or the tool closes.
                        try {
                            int.Parse(_label_bj_pa[i, j].text);
                        } catch (Exception exc) {
                            Debug.Log(exc);
                            return;
                        }

                        result[i, j] = int.Parse(_label_bj_pa[i, j].text);
                    } else {
                        result[i, j] = 0;
                    }
                }
            }

            cs_net_sender_blackjack.getInstance.sendGmActive(result);

            switchTool(true);
        }
    }

    /// <summary>
    /// Video poker section: the bonus count cycles from 1 to 5 and is sent with mode 0; the reward
    /// value is capped and sent with mode 1.
    /// </summary>
    private void checkVideoPokerEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_vib_num_up)) {
            int changeNum = int.Parse(_label_vib_num.text);
            changeNum++;
            if (changeNum > 5) {
                changeNum = 1;
            }

            _label_vib_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_vib_num_down)) {
            int changeNum = int.Parse(_label_vib_num.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = 5;
            }

            _label_vib_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_vib_go)) {
            string tempStr = string.Format("fivepk {0} {1}",
                                                0,
                                                _label_vib_num.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_vir_go)) {
            // The reward value is capped at 10 and written back to the label before sending, so 12
            // becomes 10 and fivepk 1 10 is sent. A non-numeric label logs the exception and
            // returns. No lower bound is applied.
            int changeNum = 6;

            try {
                changeNum = int.Parse(_label_vir_pa.text);
            } catch (Exception exc) {
                Debug.Log(exc);
                return;
            }

            if (changeNum > 10) {
                changeNum = 10;
            }

            _label_vir_pa.text = string.Empty + changeNum;

            string tempStr = string.Format("fivepk {0} {1}",
                                                1,
                                                _label_vir_pa.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>
    /// Match-3 section: combo (1 to 5) and level (0 to 6) wrap both ways. The go button sends them
    /// with the win-bet label text, and the big-win button picks one of two fixed combos.
    /// </summary>
    private void checkMatch3Event(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_m3_combo_num_up)) {
            int changeNum = int.Parse(_label_m3_combo.text);
            changeNum++;
            if (changeNum > 5) {
                changeNum = 1;
            }

            _label_m3_combo.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_m3_combo_num_down)) {
            int changeNum = int.Parse(_label_m3_combo.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = 5;
            }

            _label_m3_combo.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_m3_flv_num_up)) {
            int changeNum = int.Parse(_label_m3_flv.text);
            changeNum++;
            // Level wraps through 0: up from 6 gives 0, and down from 0 gives 6.
            if (changeNum > 6) {
                changeNum = 0;
            }

            _label_m3_flv.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_m3_flv_num_down)) {
            int changeNum = int.Parse(_label_m3_flv.text);
            changeNum--;
            if (changeNum < 0) {
                changeNum = 6;
            }

            _label_m3_flv.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_m3_combo_go)) {
            string tempStr = string.Format("setcombo {0} {1} {2}",
                                                _label_m3_combo.text,
                                                _label_m3_flv.text,
                                                _label_m3_win_bet.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_m3_bin_win_go)) {
            string tempStr = null;
            // Uses the same Time.time fraction test as the slot big win: a fraction above 0.5
            // sends a win bet of 400, otherwise 100.
            float getLong = Time.time;
            if ((getLong - Mathf.FloorToInt(getLong)) > 0.5f) {
                tempStr = "setcombo 1 0 400";
            } else {
                tempStr = "setcombo 1 0 100";
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>
    /// Pachislot section: the game flow and fill commands carry the player's account id and the
    /// label text, and the jackpot button sends three commands in a row.
    /// </summary>
    private void checkPachiSlotEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_gameflow)) {
            string tempStr = _label_gameflow.text;
            // Empty label text returns early without sending anything or collapsing the tool.
            if (string.IsNullOrEmpty(tempStr)) {
                return;
            }

            if (GameConfig.DEBUG) {
                Debug.Log("gameflow: " + tempStr);
            }

            uint accID = cs_player_self_data.getInstance.full_show_info.accID;
            string sendCmd = "jumpgameflow " + accID + " " +  tempStr;

            cs_net_sender.getInstance.sendStrCommand(sendCmd);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_waterfull)) {
            string tempStr = _label_waterfull.text;
            if (string.IsNullOrEmpty(tempStr)) {
                return;
            }

            if (GameConfig.DEBUG) {
                Debug.Log("waterfull: " + tempStr);
            }

            uint accID = cs_player_self_data.getInstance.full_show_info.accID;
            string sendCmd = "fillslotswater " + accID + " " +  tempStr;

            cs_net_sender.getInstance.sendStrCommand(sendCmd);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_jp)) {
            // Sends in order: set the jackpot for the label's value, set its range, then reset the
            // jackpot cooldown. The tool collapses only after all three are passed to the sender.
            string stgCmd00 = "setslotsjackpot " + _label_jp.text + " 20000000 0";
            cs_net_sender.getInstance.sendStrCommand(stgCmd00);

            string stgCmd01 = "setslotsjackpotrange " + _label_jp.text + " 20000000 20000000";
            cs_net_sender.getInstance.sendStrCommand(stgCmd01);

            string stgCmd02 = "resetslotsjackpotcd";
            cs_net_sender.getInstance.sendStrCommand(stgCmd02);

            switchTool(true);
        }
    }

    /// <summary>
    /// Payline section: the dice value wraps from 1 to 6, the free-spin choice from 1 to 3 selects
    /// the same three layouts as the general slot section, and big win uses the same Time.time
    /// choice.
    /// </summary>
    private void checkPaylineMagEvent(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_pd_num_up)) {
            int changeNum = int.Parse(_label_pd_num.text);
            changeNum++;
            if (changeNum > 6) {
                changeNum = 1;
            }
            _label_pd_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_pd_num_down)) {
            int changeNum = int.Parse(_label_pd_num.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = 6;
            }
            _label_pd_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_pd_go)) {
            string tempStr = string.Format("setdice {0}",
                                            _label_pd_num.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_pf_num_up)) {
            int changeNum = int.Parse(_label_pf_num.text);
            changeNum++;
            if (changeNum > 3) {
                changeNum = 1;
            }
            _label_pf_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_pf_num_down)) {
            int changeNum = int.Parse(_label_pf_num.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = 3;
            }
            _label_pf_num.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_pf_go)) {
            int inputInt = int.Parse(_label_pf_num.text);
            string tempStr = null;
            switch (inputInt) {
                case 1:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 9 9 9 10";
                    break;
                case 2:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 10";
                    break;
                case 3:
                    tempStr = "slotslayout 2 1 1 2 3 4 5 2 7 8 9 2 9 9 2";
                    break;
            }
            if (tempStr != null) {
                if (GameConfig.DEBUG) {
                    Debug.Log(tempStr);
                }

                cs_net_sender.getInstance.sendStrCommand(tempStr);
                switchTool(true);
            }
        } else if (e.fromGameObj.Equals(_button_pw_go)) {
            //盤面上無瑪莉歐時
            string tempStr = null;
            float getLong = Time.time;
            if ((getLong - Mathf.FloorToInt(getLong)) > 0.5f) {
                tempStr = "slotslayout 1 1 1 4 4 5 8 4 4 4 4 5 9 8";
            } else {
                tempStr = "slotslayout 7 7 5 7 7 7 7 7 7 7 6 6 6 6 5";
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>
    /// Match-4 section: the combo wraps from 1 to 15, and the bonus and scatter buttons send fixed
    /// fill values for the player's account.
    /// </summary>
    private void checkMatch4Event(aNguiEvent e) {
        if (e.fromGameObj.Equals(_button_combo)) {
            UnityEngine.Debug.Log("使用GM指令 Combo ");

            string tempStr = string.Format("setcombo {0} {1}",
                                            _label_m4_combo.text,
                                            _label_m4_win_bet.text);

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if(e.fromGameObj.Equals(_button_combo_up)) {
            int changeNum = int.Parse(_label_m4_combo.text);
            changeNum++;
            if(changeNum > 15) {
                changeNum = 1;
            }

            _label_m4_combo.text = changeNum + string.Empty;
        }
        else if(e.fromGameObj.Equals(_button_combo_down)) {
            int changeNum = int.Parse(_label_m4_combo.text);
            changeNum--;
            if(changeNum < 1) {
                changeNum = 15;
            }

            _label_m4_combo.text = changeNum + string.Empty;
        }
        else if(e.fromGameObj.Equals(_button_bonus)) {
            // The unsigned account id is cast to int before it is formatted into the command.
            int accID = (int)cs_player_self_data.getInstance.full_show_info.accID;
            string tempStr = string.Format("fillslotswater {0} 14",
                                            accID);

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
        else if(e.fromGameObj.Equals(_button_scatter)) {
            int accID = (int)cs_player_self_data.getInstance.full_show_info.accID;
            string tempStr = string.Format("fillslotswater {0} 11",
                                            accID);

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        }
    }

    /// <summary>
    /// Scratch section: acts only while the top bar's ScratchState is 1. In any other state, every
    /// click here is ignored, including the up and down buttons.
    /// </summary>
    private void checkScratchEvent(aNguiEvent e) {
        if(cs_scratch_main.getInstance.getNguiTopBar.ScratchState != 1)
            return;
        // Account and scratch id are read once per click, before the button is matched, and are
        // used by the send buttons.
        int accID = (int)cs_player_self_data.getInstance.full_show_info.accID;
        int ScratchID = cs_scratch_main.getInstance.getCurInGameData.scratchID;
        if (e.fromGameObj.Equals(_button_sh_prize_num_up)) {
            int changeNum = int.Parse(_label_sh_prize.text);
            changeNum++;
            // Prize number wraps from 1 to 9 both ways.
            if (changeNum > 9) {
                changeNum = 1;
            }
            _label_sh_prize.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_sh_prize_num_down)) {
            int changeNum = int.Parse(_label_sh_prize.text);
            changeNum--;
            if (changeNum < 1) {
                changeNum = 9;
            }
            _label_sh_prize.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_sh_prize_go)) {
            string tempStr = string.Format("fillscratchwater {0} {1}",
                                                accID,
                                                _label_sh_prize.text);

            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_sh_count_num_up)) {
            // Count has no upper bound and stops at 0 going down.
            int changeNum = int.Parse(_label_sh_count.text);
            changeNum++;
            _label_sh_count.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_sh_count_num_down)) {
            int changeNum = int.Parse(_label_sh_count.text);
            changeNum--;
            if (changeNum < 0) {
                changeNum = 0;
            }
            _label_sh_count.text = changeNum + string.Empty;
        } else if (e.fromGameObj.Equals(_button_sh_count_go)) {
			// Sends account, scratch id, current bet and count in that order; for example, account
			// 123, scratch 4, bet 100 and count 2 give addscratch 123 4 100 2.
			string tempStr = string.Format("addscratch {0} {1} {2} {3}",
													accID,
                                                 	ScratchID,
                                                 	cs_scratch_main.getInstance.getCurBet,
													_label_sh_count.text);
            if (GameConfig.DEBUG) {
                Debug.Log(tempStr);
            }

            cs_net_sender.getInstance.sendStrCommand(tempStr);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_sh_share_prize2_go)) {
			int curTempo = cs_player_self_data.getInstance.GET_LOCALE_TEMPO();
			string cmdTxt = string.Format("fillscratchcommon {0} 2",
                                                      accID);

			if (GameConfig.DEBUG) {
                Debug.Log(cmdTxt);
            }

            cs_net_sender.getInstance.sendStrCommand(cmdTxt);
            switchTool(true);
        } else if (e.fromGameObj.Equals(_button_sh_share_prize11_go)) {
			int curTempo = cs_player_self_data.getInstance.GET_LOCALE_TEMPO();
			string cmdTxt = string.Format("fillscratchcommon {0} 11",
                                                      accID);

			if (GameConfig.DEBUG) {
                Debug.Log(cmdTxt);
            }

            cs_net_sender.getInstance.sendStrCommand(cmdTxt);
            switchTool(true);
		}
    }

    /// <summary>
    /// Resolves the login selections. Only when the server label text is a key of the current
    /// dictionary does it set the static account, host, port, path URL and GameConfig.SUB_PATH and
    /// save them. Otherwise it logs an error and leaves them unchanged, and the caller still goes
    /// on with the login steps.
    /// </summary>
    private void comboAccount() {
        if (DIC_TEMP_GAME_SERVER.ContainsKey(_label_game_server.text)) {
            // The account is the prefix label joined to the number label as text, so prefix abc
            // with number 3 gives abc3.
            GM_ACCOUNT = _label_acc.text + _label_acc_num.text;

            // The dictionary value has the form host:port. The part after the colon is parsed as
            // the port, so a value ending in :17401 gives 17401.
            string[] strSplit = DIC_TEMP_GAME_SERVER[_label_game_server.text].Split(':');
            GM_GAME_SERVER_IP = strSplit[0];
            GM_GAME_SERVER_PORT = int.Parse(strSplit[1]);

            // The path server and project label texts are used directly as dictionary keys.
            GM_PATH_URL = DIC_GM_PATH_URL[_label_path_server.text];

            GameConfig.SUB_PATH = DIC_GM_PATH_PORJECT[_label_path_project.text];

            gmInfoSave();
        } else {
            Debug.LogError(string.Format("用 {0} 找不到 GM_GAME_SERVER_NAME", _label_game_server.text));
        }
    }

    /// <summary>
    /// GM登入後，會將資料Save起來留存使用(UI)
    /// </summary>
    private void gmInfoSave() {
        // Each selection is saved under the key that V_Create and the server list methods read, so
        // the next run restores it. The server name goes under the key of whichever dictionary is
        // currently shown.
        PlayerPrefs.SetString("DevAccount", _label_acc.text);
        PlayerPrefs.SetString("DevAccountNum", _label_acc_num.text);
        PlayerPrefs.SetString(_tempDefPlayerPrefsDevServer, _label_game_server.text);
        PlayerPrefs.SetString("DevServerStatus", _label_game_server_status.text);
        PlayerPrefs.SetString("DevPathServer", _label_path_server.text);
        PlayerPrefs.SetString("DevPathProject", _label_path_project.text);
    }

    /// <summary>
    /// Passing close as true collapses the tool to the open button. Passing false hides the button,
    /// shows the info panel and the sections for the current scene, then refreshes the info labels.
    /// </summary>
    private void switchTool(bool close) {
        if (close) {
            _button_open.SetActive(true);
            _GM_info.SetActive(false);
            _GM_cmd.SetActive(false);
            _GM_login.SetActive(false);
            _GM_lobby.SetActive(false);
            _GM_ingame.SetActive(false);
            _GM_mario.SetActive(false);
            _GM_nineSquare.SetActive(false);
            _GM_blackjack.SetActive(false);
            _GM_5Poker.SetActive(false);
            _GM_match3.SetActive(false);
            _GM_paylineMag.SetActive(false);
            _GM_pachislot.SetActive(false);
            _GM_scratch.SetActive(false);
            _GM_match4.SetActive(false);
        } else {
            _button_open.SetActive(false);
            _GM_info.SetActive(true);
            if (cs_main.getInstance.getPM.scene_name.Equals("_Login")) {
                _GM_login.SetActive(true);
                // In environments 1 and 2 the account and server choice panels are hidden, leaving
                // only the clear buttons and check boxes in the login section.
                if (GameConfig.ENVIRONMENT == 1 || GameConfig.ENVIRONMENT == 2) {
                    bindGameObject("GM_login/account").SetActive(false);
                    bindGameObject("GM_login/panel_server").SetActive(false);
                    bindGameObject("GM_login/panel_path_server").SetActive(false);
                    bindGameObject("GM_login/panel_path_project").SetActive(false);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_Lobby")) {
                _GM_cmd.SetActive(true);
                // Game and lobby sections appear only in environments 0 and 3. Other environments
                // get just the command box.
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_lobby.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGame")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_ingame.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGameMario")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_mario.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGameNineSquare")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_nineSquare.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGameBlackjack")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_blackjack.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGame5Poker")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_5Poker.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGameMatch3")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_match3.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGamePaylineMag")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_paylineMag.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGamePachiSlot")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_pachislot.SetActive(true);
                }
            } else if (cs_main.getInstance.getPM.scene_name.Equals("_InGameBingo")) {
                // Bingo scenes show only the command box.
                _GM_cmd.SetActive(true);
            } else if(cs_main.getInstance.getPM.scene_name.Equals("_InGameClassic")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_ingame.SetActive(true);
                }
            }
            else if(cs_main.getInstance.getPM.scene_name.Equals("_InGameScratch")) {
                // State 0 shows only the command box. Any other state also shows the scratch
                // section in environments 0 and 3, although checkScratchEvent acts only in state
                // 1.
                if(cs_scratch_main.getInstance.getNguiTopBar.ScratchState == 0) {
                    _GM_cmd.SetActive(true);
                } else {
                    _GM_cmd.SetActive(true);
                    if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                        _GM_scratch.SetActive(true);
                    }
                }
            }
            else if(cs_main.getInstance.getPM.scene_name.Equals("_InGameDiamondStardust")) {
                _GM_cmd.SetActive(true);
                if (GameConfig.ENVIRONMENT == 0 || GameConfig.ENVIRONMENT == 3) {
                    _GM_match4.SetActive(true);
                }
            }

            // The info labels are refreshed each time the tool opens.
            setPlayerInfo();
        }
    }

    /// <summary>
    /// Hold-to-repeat tick for both VIP amount timers. The first tick, after 2000 ms, shortens the
    /// interval to 100 ms without changing the amount. Each later tick n, counting from 2, moves
    /// the amount by 2n. For example, ticks 2, 3 and 4 add 4, 6 and 8, so _vip_pa_num grows by 18.
    /// </summary>
    private void ContinuedControlNum(object source, ElapsedEventArgs e) {
        // System.Timers.Timer raises Elapsed on a worker thread, so the call is reposted to the
        // captured main context and the label is touched only there.
        if (_mainContext != null && System.Threading.SynchronizationContext.Current != _mainContext) {
            _mainContext.Post(delegate { ContinuedControlNum(source, e); }, null);
            return;
        }
        // A tick that was posted just before release is dropped once the timer has been disabled.
        if (!((System.Timers.Timer)source).Enabled) {
            return;
        }
        // The sender decides the direction. Both timers share _tempInterval and _vip_pa_num, so a
        // hold in one direction continues from the amount the other left.
        if (source == _timer_vip_up_num) {
            if (_tempInterval == 0) {
                _tempInterval++;
                _timer_vip_up_num.Interval = 100;
            } else {
                _tempInterval++;
                _vip_pa_num = _vip_pa_num + 2 * _tempInterval;
                _label_vip_pa.text = _vip_pa_num.ToString();
            }
        } else if (source == _timer_vip_down_num) {
            if (_tempInterval == 0) {
                _tempInterval++;
                _timer_vip_down_num.Interval = 100;
            } else {
                _tempInterval++;
                // Going down stops at 0.
                _vip_pa_num = _vip_pa_num - 2 * _tempInterval;
                if (_vip_pa_num < 0) {
                    _vip_pa_num = 0;
                }
                _label_vip_pa.text = _vip_pa_num.ToString();
            }
        }
    }

    /// <summary>
    /// Fills the info labels from the player data. Account, country code, locale and language are
    /// always set. The machine name is set only with a positive account id and a known slot id, and
    /// the server and path names only when login_web_type is 1.
    /// </summary>
    private void setPlayerInfo() {
        cs_player_self_data playerData = cs_player_self_data.getInstance;
        if (playerData != null) {
            setAccID((int)playerData.full_show_info.accID);
            setLocation(playerData.Iso3166Code);
            setLanguageLocation(playerData.LanguageLocale);
            setLanguage(GMethod.getLanguageFileName());

            if (playerData.full_show_info.accID > 0) {
                int xmlSlotId = cs_xml_data.getInstance.getSlotID((int)playerData.table_Info.getBetID());
                // A result of -1 from getSlotID means no slot matched, and the machine label keeps
                // its previous text.
                if (xmlSlotId != -1) {
                    setMachine(cs_xml_data.getInstance.getSlotData(xmlSlotId).getThemeName);
                }
            }

            if (playerData.full_show_info.login_web_type == 1) {
                setGameServer(_label_game_server.text);
                setParhServer(_label_path_server.text);
                setPathProject(_label_path_project.text);
            }
        }
    }

    private void setAccID(int id) {
        _label_info_acc.text = "AccID : " + id;
    }

    private void setLocation(string str) {
        _label_info_location.text = "國家 : " + str;
    }

    private void setMachine(string str) {
        _label_info_machine.text = "機台 : " + str;
    }

    private void setLanguageLocation(string str) {
        _label_info_language.text = "語言分遊戲區 : " + str;
    }

    private void setLanguage(string str) {
        _label_info_independent.text = "目前語言 : " + str; 
    }

    private void setGameServer(string str) {
        _label_info_game_server.text = "遊戲環境 : " + str;
    }

    private void setParhServer(string str) {
        _label_info_path_server.text = "資源路徑 : " + str;
    }

    private void setPathProject(string str) {
        _label_info_path_project.text = "資源項目 : " + str;
    }
    
    /// <summary>
    /// 執行指令
    /// </summary>
    /// <param name="command"></param>
    public void executeStrCommand(string command) {
        // Runs a typed command. Text that starts with a slash and is longer than two characters is
        // sent to the server without the slash. Anything else is split on spaces, and the first
        // word chooses a local action. Empty text does nothing.
        if (string.IsNullOrEmpty(command)) {
            return;
        }

        // Example: /mariojp becomes mariojp and is sent. A two-character text such as /a goes to
        // the word switch instead and matches nothing.
        if (command.Length > 2 && command[0].Equals('/')) {
            string strCmd = command.Substring(1);

            if (GameConfig.DEBUG) {
                Debug.Log("exec > " + strCmd);
            }

            cs_net_sender.getInstance.sendStrCommand(strCmd);

        } else {
            // Splitting on single spaces keeps empty words, so double spaces produce empty
            // arguments. Unknown first words do nothing.
            string[] strSplit = command.Split(' ');
            switch (strSplit[0]) {
                case "shares":
                    if (strSplit.Length < 6) {
                        Debug.LogError("Try: shares [seat id:0~3] [value:0~3] [machine:0~2] [coin_num:0~n] [money:0~n]");
                    } else {
                        CommonSubject.Instance.SubjectNotify(1032, new ArrayList
                        {
                            Convert.ToInt32(strSplit[1]),
                            Convert.ToInt32(strSplit[2]),
                            Convert.ToInt32(strSplit[3]),
                            Convert.ToInt32(strSplit[4]),
                            Convert.ToDouble(strSplit[5])
                        });
                    }
                    break;
                case "luckypay": {
                        // The second and fifth arguments are passed as text and the others are
                        // converted to int, then the list is posted as message 81.
                        if (strSplit.Length < 6) {
                            Debug.LogError("Try: luckypay [count id:0~] [price:0~] [sec:0~] [remain:0~] [jpg:XXXOOO]");
                        } else {
                            ArrayList arrData = new ArrayList();
                            arrData.Add(Convert.ToInt32(strSplit[1]));
                            arrData.Add(strSplit[2]);
                            arrData.Add(Convert.ToInt32(strSplit[3]));
                            arrData.Add(Convert.ToInt32(strSplit[4]));
                            arrData.Add(strSplit[5]);
                            cs_main.getInstance.getCsMM.addMessage(81, arrData, MsgUniqueType.NORMAL);
                        }
                        break;
                    }
                case "firstpay": {
                        // Posts message 82 with fixed sample arrays and the number 100, ignoring
                        // any arguments.
                        ArrayList arrData = new ArrayList();
                        arrData.Add(new int[] { 1, 2, 3 });
                        arrData.Add(new string[] { "A", "B", "C" });
                        arrData.Add(100);
                        cs_main.getInstance.getCsMM.addMessage(82, arrData, MsgUniqueType.NORMAL);
                    }
                    break;
                case "backlobby": {
                        // Sends the client action only while the sender reports a connection.
                        if (cs_net_sender.getInstance.isNetConnected()) {
                            cs_net_sender.getInstance.sendClientAction(9u, 3, 0);
                        }
                    }
                    break;
                case "logout": {
                        // Posts message 0 with fixed parameters, ignoring any arguments.
                        ArrayList arrPrm = new ArrayList();
                        arrPrm.Add(0);
                        arrPrm.Add(2018);
                        arrPrm.Add(false);
                        cs_main.getInstance.getCsMM.addMessage(0, arrPrm, MsgUniqueType.NORMAL);
                    }
                    break;
                case "sendmsg":
                    string theNewWord = string.Empty;
                    for (int i = 1; i < strSplit.Length; ++i) {
                        theNewWord += strSplit[i] + " ";
                    }
                    break;
                case "sendline":
                    string lineURL = "line://msg/text/";
                    // URL commands append every following word, each followed by %20, to a scheme
                    // prefix and open the result. For example, two words a and b give the prefix
                    // followed by a%20b%20.
                    for (int i = 1; i < strSplit.Length; ++i) {
                        lineURL += strSplit[i] + "%20";
                    }
                    GMethod.OpenUrl(lineURL);
                    break;
                case "sendskype":
                        string skypeURL = "skype://users?";
                        for (int i = 1; i < strSplit.Length; ++i) {
                            skypeURL += strSplit[i] + "%20";
                        }
                        GMethod.OpenUrl(skypeURL);
                        break;
                case "sendwhatsapp":
                        string whatsURL = "whatsapp://send?text=";
                        for (int i = 1; i < strSplit.Length; ++i) {
                            whatsURL += strSplit[i] + "%20";
                        }
                        GMethod.OpenUrl(whatsURL);
                        break;
                case "sendfb":
                    if (strSplit.Length < 3) {
                        // With fewer than two arguments, the usage text goes into the command
                        // label and the tool is reopened, because checkCmdEvent collapsed it
                        // before running the command.
                        _label_cmd.text = "sendfb [FID] [TEXT]";
                        switchTool(false);
                    } else {
                        // The first argument goes into the URL path, and the remaining words form
                        // the text.
                        string fbURL = "fb://publish/profile/" + strSplit[1] + "?text=";
                        for (int i = 2; i < strSplit.Length; ++i) {
                            fbURL += strSplit[i] + "%20";
                        }
                        GMethod.OpenUrl(fbURL);
                    }
                    break;
                case "sendfbm":
                    if (strSplit.Length < 3) {
                        _label_cmd.text = "sendfbm [FID] [TEXT]";
                        switchTool(false);
                    } else {
                        string fbURL = "fb-messenger://user-thread/" + strSplit[1] + "/";
                        for (int i = 1; i < strSplit.Length; ++i) {
                            fbURL += strSplit[i] + "%20";
                        }
                        GMethod.OpenUrl(fbURL);
                    }
                    break;
                case "sendtwitter":
                    string twURL = "twitter://post?message=";
                    for (int i = 1; i < strSplit.Length; ++i) {
                        twURL += strSplit[i] + "%20";
                    }
                    GMethod.OpenUrl(twURL);
                    break;
                case "sendthis":
                    // No prefix is added, so the words themselves form the URL.
                    string this3URL = string.Empty;
                    for (int i = 1; i < strSplit.Length; ++i) {
                        this3URL += strSplit[i] + "%20";
                    }
                    GMethod.OpenUrl(this3URL);
                    break;
                case "disconnect":
                    // disconnect and timeout act on the network agent directly, with no arguments.
                    cs_net_agent.getInstance.disconnect(false);
                    break;
                case "timeout":
                    cs_net_agent.getInstance.forceSetTimeOut();
                    break;
            }
        }
    }
}

/*
 * Runs the login scene. On wake it creates the login menu and registers itself both as the process
 * manager's current process and as the static instance. On start it applies stored sound settings
 * and clears bundles when the stored bundle version differs from the configured one. FixedUpdate
 * waits delayTick fixed steps after the menu sets a login type, then starts the matching login
 * request. A successful server connection sends the login message and switches to the lobby scene,
 * while a closed connection only hides the load page.
 */
using UnityEngine;

public class cs_login_main : cs_proc_base
{
    public cs_ngui_login_menu getNguiLoginMenu
    {
        get { return _cs_ngui_login_menu; }
    }

    public static cs_login_main getInstance
    {
        get 
        {
            // Logs the null case only in debug builds; callers still receive null.
            if (_instance == null && GameConfig.DEBUG) Debug.LogError("cs_login_main instance == null");
            return _instance; 
        }
    }
	// Use this for initialization
	void Awake ()
	{
	    cs_main.Create();

        _cs_ngui_login_menu = new cs_ngui_login_menu();
        _cs_ngui_login_menu.create(DefNguiNameID.LOGIN_MENU, true);

        cs_main.getInstance.getPM.objProcNow = this;
        // OnDestroy clears this reference, so getInstance returns null once the scene is gone.
        _instance = gameObject.GetComponent<cs_login_main>();
	}

    // Use this for initialization
    void Start()
    {
        // The default of -1 means an unset key leaves sound on; only a stored 0 turns it off.
        if (PlayerPrefs.GetInt("Sound", -1) == 0)
        {
            cs_main.getInstance.getCsAudioM.off();
        }

        if (PlayerPrefs.GetInt("PushReceive", -1) == 0)
        {
        }
        string bundle_unity_version = PlayerPrefs.GetString("BundleUnityVersion", "none");
        // The "none" default covers a first run, and any other mismatch also clears bundles;
        // storing the new version means the clear happens once per version change.
        if (bundle_unity_version.Equals("none") || !bundle_unity_version.Equals(GameConfig.BUNDLE_UNITY_VERSION))
        {
            GMethod.clearBundle();
            PlayerPrefs.SetString("BundleUnityVersion", GameConfig.BUNDLE_UNITY_VERSION);
        }
    }

    void OnEnable()
    {
        // Runs on every enable, not just the first.
        cs_main.getInstance.getCsAudioM.playBGMusic(1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetKeyDown(KeyCode.F8))
        {
            // The panel is created once; later F8 presses find the kept reference and do nothing.
            if (_cs_ngui_gm == null) {
                _cs_ngui_gm = new cs_ngui_gm();
                _cs_ngui_gm.create("panel_GM_menu", true);
            }
        }
    }

    void FixedUpdate()
    {
        // A type of -1 means no pending login. Example: the menu sets type 1 with the frame count
        // at 0; each fixed step adds one, and on the 25th step the count reaches delayTick, the
        // console login info request runs, and both fields reset. Types other than 0, 1 and 2 just
        // reset.
        if(_cs_ngui_login_menu.current_login_type != -1 && _cs_ngui_login_menu.login_delay_frame < delayTick)
        {
            ++_cs_ngui_login_menu.login_delay_frame;

            if(_cs_ngui_login_menu.login_delay_frame >= delayTick)
            {
                switch(_cs_ngui_login_menu.current_login_type)
                {
                    case 0:
                        cs_main.getInstance.getCsGs.loginFromSocialNetwork();
                        break;
                    case 1:
                        cs_main.getInstance.getCsWS.getConsoleLoginInfo();
                        break;
                    case 2:
                        cs_main.getInstance.getCsWS.getExternalLoginInfo();
                        break;
                }

                // Without this reset the count would stay at delayTick and the guard above would
                // block every later login.
                _cs_ngui_login_menu.login_delay_frame = 0;
                _cs_ngui_login_menu.current_login_type = -1;
            }
        }
    }

    void OnDestroy()
    {
        _cs_ngui_login_menu.destroy();
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        _instance = null;

        if (GameConfig.DEBUG)
            Debug.Log("login was destroyed");
    }

    // socket

    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG)
            Debug.Log("Connect: LOGIN OK (TO GO LOOBY)");
        // The game id is cleared before the login is sent, and next_scene is set before runScene
        // is called.
        cs_player_self_data.getInstance.table_Info.game_id = 0;

        cs_net_sender.getInstance.sendLogin();

        cs_main.getInstance.getPM.next_scene = "_Lobby";
        cs_main.getInstance.getPM.runScene("loadSceneWithXML");
    }

    public override void onSvrConnectClose(bool is_client_drive)
    {
        // The is_client_drive flag is ignored; either kind of close just hides the load page.
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
    }
    private cs_ngui_login_menu _cs_ngui_login_menu;
    private cs_ngui_gm _cs_ngui_gm;

    /// <summary>
    /// Number of fixed steps between choosing a login type and starting that login.
    /// </summary>
    private const int delayTick = 25;

    private static cs_login_main _instance = null;
}

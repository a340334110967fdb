/*
 * Drives the loading screen between the lobby and each game scene. Update runs a per-scene state
 * machine that waits for all login data, sends the game's sit-down or init request where there is
 * one, and then starts the coroutine given by getPM.action_type. Those loaders fetch settings XML
 * (loadSceneWithXML), the UI asset bundles listed by getLoadUIBundleName and, for games, a plate
 * bundle whose assets go to the asset manager. Each loader ends with SceneManager.LoadSceneAsync
 * on getPM.scene_name, or with an error dialog and a disconnect. Every step reports through
 * showLoadingProgress, which only raises a target that updateLoadingProgress approaches by 5
 * points per frame. FixedUpdate and onSvrConnectSuccess share the controllers' isChangeRoom flags:
 * FixedUpdate retries joining another room every CHANGE_TIMER fixed ticks, and onSvrConnectSuccess
 * resets the state machine to LOGIN_DATA after a reconnect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A single live instance is reached through the static _instance, which Awake sets and OnDestroy
/// clears. getInstance is therefore null whenever no loading object exists, and callers such as
/// onSvrConnectSuccess check for that.
/// </summary>
public class cs_load_main : cs_proc_base {

  // 換房重進遊戲基本上不會撈xml
  // 為了讓玩家能更快速的跟上前一個table的一切資料
  // 讓部分load的流程依賴於尚未換房成功的TABLE
  // Table Id 的改變 - 代表換房成功

  public const int CHANGE_TIMER = 180;

  /// <summary>
  /// Backing field for getInstance. It holds this component from Awake until OnDestroy.
  /// </summary>
  private static cs_load_main _instance = null;
  /// <summary>
  /// The load states form the range 0 to LOAD_STATE_NUM - 1 that changeState accepts. NONE means
  /// idle: Update does nothing until another state is set, either by Start or by
  /// onSvrConnectSuccess after a reconnect.
  /// </summary>
  public const int LOAD_STATE_NONE = 0;
  /// <summary>
  /// LOGIN_DATA waits for cs_main to report that all login data has arrived. Most in-game branches
  /// then send their sit-down or init request, while the Lobby branch starts its loader straight
  /// away.
  /// </summary>
  public const int LOAD_STATE_LOGIN_DATA = 1;
  /// <summary>
  /// SITDOWN waits for the game controller's isSitDown flag, where the scene has such a controller,
  /// before it starts the loader coroutine.
  /// </summary>
  public const int LOAD_STATE_SITDOWN = 2;
  /// <summary>
  /// Exclusive upper bound of the state range and not a state itself; changeState rejects it.
  /// </summary>
  public const int LOAD_STATE_NUM = 3;
  /// <summary>
  /// A table change inside a game waits for the relogin's data and sits down again at the new table.
  /// </summary>
  public const int STATE_CHANGE_SCENE = LOAD_STATE_LOGIN_DATA;

  /// <summary>
  /// Current step of the Update state machine. Only changeState writes it, so it always stays
  /// within 0..2.
  /// </summary>
  private int _cur_state = 0;
  /// <summary>
  /// Counts FixedUpdate ticks while the current game's controller has isChangeRoom set. Awake
  /// resets it to 0, and so does each tryJoinOtherRoom call.
  /// </summary>
  public int _change_timer = 0;

  /// <summary>
  /// Value shown on the bar. Each Update moves it toward _max_loading_progress in steps of 5.
  /// </summary>
  private int _cur_loading_progress = 0;
  /// <summary>
  /// Highest progress any step has reported so far, capped at 100. It never goes down, so a later
  /// report that is lower than an earlier one leaves the target unchanged.
  /// </summary>
  private int _max_loading_progress = 0;

  /// <summary>
  /// Loading bar widget, created in Awake and destroyed in OnDestroy. updateLoadingProgress writes
  /// _cur_loading_progress into it on every Update that does not return early.
  /// </summary>
  private cs_ngui_loading_bar _cs_ngui_loading_bar = null;
  /// <summary>
  /// Scene load started by whichever loader coroutine reaches its success branch. Each loader
  /// overwrites it and then polls isDone until the scene has loaded.
  /// </summary>
  private AsyncOperation async;



  /// <summary>
  /// Relative folder for language-independent XML. getXmlPathFromLanguage adds it in front of every
  /// name except update.xml and the three language files.
  /// </summary>
  private string COMMON_PATH = "common/setting/";
  /// <summary>
  /// Folder for the language-dependent XML files (item, achievement, string). loadSceneWithXML
  /// replaces this starting value with the current language's folder before any request uses it.
  /// </summary>
  private string LANGUAGE_PATH = "us/setting/";

  /// <summary>
  /// Returns the live loader, or null between OnDestroy and the next Awake.
  /// </summary>
  public static cs_load_main getInstance {
    get {
      return _instance;
    }
  }
  //---------------------------------------------------------------------------
  void Awake() {
    // The bar is created first so that the first updateLoadingProgress call in Update has a widget
    // to write to.
    _cs_ngui_loading_bar = new cs_ngui_loading_bar();
    _cs_ngui_loading_bar.create(DefNguiNameID.LOADING_BAR, true);

    // Hands this component to getPM as objProcNow.
    cs_main.getInstance.getPM.objProcNow = this;
    // UnlockFPS(true) here is paired with UnlockFPS(false) in OnDestroy, so the setting lasts only
    // as long as this loader lives.
    GMethod.UnlockFPS(true);
    _change_timer = 0;

    _cur_loading_progress = 0;
    _max_loading_progress = 0;

    // GetComponent returns the first cs_load_main on this GameObject, which is this one as long as
    // only one is attached.
    _instance = this.gameObject.GetComponent<cs_load_main>();
  }
  //---------------------------------------------------------------------------
  void Start() {
    // Starting in LOGIN_DATA makes the first Update frames wait for login data. Awake has already
    // set _instance, so getInstance and the state machine are ready together.
    changeState(LOAD_STATE_LOGIN_DATA);
    cs_main.getInstance.getCsAudioM.playBGMusic((int)eBGM.LOBBY_BGM);
    // Hides the load page held by cs_main. From here on, progress is shown on this component's own
    // bar.
    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
  }

  //---------------------------------------------------------------------------
  void OnDestroy() {
    // Undoes the UnlockFPS(true) from Awake and releases the bar. Clearing _instance makes
    // getInstance return null, so onSvrConnectSuccess stops reaching a destroyed loader.
    GMethod.UnlockFPS(false);
    _cs_ngui_loading_bar.destroy();
    _instance = null;

    if (GameConfig.DEBUG) {
      Debug.Log("loadings was destroyed");
    }
  }
  //---------------------------------------------------------------------------
  void Update() {
    // The branch is chosen every frame from getPM.scene_name, so a scene name written during one
    // frame takes effect on the next. Every branch ends in updateLoadingProgress unless it returns
    // early.
    cs_main main = cs_main.getInstance;
    switch (main.getPM.scene_name) {
    case "_Lobby":
      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        // The lobby has no sit-down step. Once all login data is in, it may redirect the target
        // scene and then starts the loader at once.
        if (main.isFinishReceiveAllLoginData() == true) {
          // These checks run in order and each one assigns scene_name, so the last match wins: a
          // pending item-card change overrides both _SimpleNewChar cases. isNewChar and
          // isCloseItemCardChangeSence are cleared so each applies once, while inGameChgTableID is
          // not changed here.
          if (main.isNewChar == true) {
            main.getPM.scene_name = "_SimpleNewChar";
            main.isNewChar = false;
          }

          // Any inGameChgTableID other than -1 also sends the load to _SimpleNewChar.
          if (main.inGameChgTableID != -1) {
            main.getPM.scene_name = "_SimpleNewChar";
          }

          if (main.isCloseItemCardChangeSence) {
            main.getPM.scene_name = "_ItemCardChangeSence";
            main.isCloseItemCardChangeSence = false;
          }

          // scene_name is final at this point, and the loader coroutines read it only when they
          // call LoadSceneAsync, so the redirect above decides which scene loads. No load
          // coroutine in this class is called directly; StartCoroutine with getPM.action_type is
          // the only start point shown for them.
          StartCoroutine(main.getPM.action_type);
          // Moving to NONE right after starting the coroutine keeps later frames from starting it
          // a second time.
          changeState(LOAD_STATE_NONE);
        }
        break;
      case LOAD_STATE_SITDOWN:
        break;
      }
      break;

    // The four slot-family scenes share the controller from getCsGc. They differ only in the game
    // id set on the slots sender before the sit-down request.
    case "_InGame":
    case "_InGameMatch3":
    case "_InGameDiamondStardust":
    case "_InGamePaylineMag":
      cs_game_control game_ctrl = main.getCsGc;

      // Until the scene's controller exists, the method returns here. That also skips
      // updateLoadingProgress at the end, so the bar stays frozen instead of creeping ahead.
      if (game_ctrl == null) { return; }

      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        if (main.isFinishReceiveAllLoginData() == true) {
          // Machine config is applied once login data is complete and before the sit-down request
          // goes out.
          game_ctrl.setMachineConfig();

          // Scene name maps to game id: _InGameMatch3 gives MATCH4, _InGamePaylineMag gives
          // PAYLINE_MAG, _InGameDiamondStardust gives DIAMOND_LIGHT, and plain _InGame gives SLOT.
          // The id is set on the sender before sendAction is called.
          if (main.getPM.scene_name == "_InGameMatch3") {
            cs_net_sender_slots.getInstance.setGameID = DefGameID.GAME_ID_MATCH4;
          } else if (main.getPM.scene_name == "_InGamePaylineMag") {
            cs_net_sender_slots.getInstance.setGameID = DefGameID.GAME_ID_PAYLINE_MAG;
          } else if (main.getPM.scene_name == "_InGameDiamondStardust") {
            cs_net_sender_slots.getInstance.setGameID = DefGameID.GAME_ID_DIAMOND_LIGHT;
          } else {
            cs_net_sender_slots.getInstance.setGameID = DefGameID.GAME_ID_SLOT;
          }

          // The request is sent once, because the state moves to SITDOWN straight away and later
          // frames only poll isSitDown. The bar target rises to 10 at the same time.
          cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SLOTS_REQ_SIT_DOWN, 0, 0);
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        // The loader starts only after the controller reports isSitDown. Until then each frame
        // passes through, and only the bar moves, up to the target of 10.
        if (game_ctrl.isSitDown == true) {
          StartCoroutine(main.getPM.action_type);
          changeState(LOAD_STATE_NONE);

          showLoadingProgress(20);
        }
        break;
      }
      break;
    case "_InGameMario":
      cs_mario_control mario_ctrl = main.getCsMc;

      if (mario_ctrl == null) { return; }

      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        if (main.isFinishReceiveAllLoginData() == true) {
          // Mario asks for init info instead of sending a sit-down action. Its controller's
          // isSitDown flag is still what releases the loader.
          cs_net_sender_mario.getInstance.SendReqInitInfo();
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        if (mario_ctrl.isSitDown == true) {
          StartCoroutine(main.getPM.action_type);
          changeState(LOAD_STATE_NONE);

          showLoadingProgress(20);
        }
        break;
      }
      break;
    case "_InGameRoulette":
      cs_roulette_control rlt_ctrl = main.getCsRc;

      if (rlt_ctrl == null) { return; }

      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        if (main.isFinishReceiveAllLoginData() == true) {
          // Roulette uses its own sender and action enum, and no machine config step comes before
          // its request.
          cs_net_sender_roulette.getInstance.SendAction(ROULETTE_ACTION.ROULETTE_REQ_SIT_DOWN, 0, 0);
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        if (rlt_ctrl.isSitDown == true) {
          StartCoroutine(main.getPM.action_type);
          changeState(LOAD_STATE_NONE);

          showLoadingProgress(20);
        }
        break;
      }
      break;
    case "_InGameNineSquare":
      cs_nineSquare_control nineSquare_ctrl = main.getCsNSc;

      if (nineSquare_ctrl == null) { return; }
      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:

        if (main.isFinishReceiveAllLoginData() == true) {
          nineSquare_ctrl.setMachineConfig();

          // The game id comes from the table. The bet id from table_Info maps through getSlotID to
          // a slot id, and only NS_SHERLOCK switches to GAME_ID_NINE_SQUARE_LUCKYDINER; every
          // other slot keeps GAME_ID_NINE_SQUARE.
          int gameType = DefGameID.GAME_ID_NINE_SQUARE;
          uint table = cs_player_self_data.getInstance.table_Info.getBetID();
          int slotID = cs_xml_data.getInstance.getSlotID((int)table);
          if (slotID == DefNineSquareSlotID.NS_SHERLOCK) {
            gameType = DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER;
          }

          cs_net_sender_slots.getInstance.setGameID = gameType;
          cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SLOTS_REQ_SIT_DOWN, 0, 0);
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        if (nineSquare_ctrl.isSitDown == true) {
          StartCoroutine(main.getPM.action_type);
          changeState(LOAD_STATE_NONE);

          showLoadingProgress(20);
        }
        break;
      }
      break;
    case "_InGameBlackjack":
      cs_blackjack_control bj_ctrl = main.getCsBjc;

      if (bj_ctrl == null) { return; }

      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        // Blackjack waits for login data but sends nothing. Its SITDOWN case does not read
        // bj_ctrl.isSitDown, so the loader starts on the frame after login data completes.
        if (main.isFinishReceiveAllLoginData() == true) {
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        StartCoroutine(main.getPM.action_type);
        changeState(LOAD_STATE_NONE);

        showLoadingProgress(20);
        break;
      }
      break;
    case "_InGame5Poker":
      cs_5Poker_control poker_ctrl = main.getCs5Poker;

      if (poker_ctrl == null) {
        return;
      }

      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        if (main.isFinishReceiveAllLoginData() == true) {
          // 5 Poker, like Mario, requests init info rather than a sit-down action, and then waits
          // on its controller's isSitDown.
          cs_net_sender_5Poker.getInstance.SendReqInitInfo();
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        if (poker_ctrl.isSitDown == true) {
          StartCoroutine(main.getPM.action_type);
          changeState(LOAD_STATE_NONE);

          showLoadingProgress(20);
        }
        break;
      }
      break;
    case "_InGamePachiSlot":
      cs_pachiSlot_control pachiSlot_ctrl = main.getCsPachiSlot;

      if (pachiSlot_ctrl == null) {
        return;
      }

      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        if (main.isFinishReceiveAllLoginData() == true) {

          // Pachi slot applies its machine config and then sends the sit-down through its own
          // sender and PACHISLOT action enum.
          pachiSlot_ctrl.setMachineConfig();

          cs_net_sender_pachiSlot.getInstance.sendAction(PACHISLOT_ACTION.PACHISLOT_REQ_SIT_DOWN, 0, 0);
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        if (pachiSlot_ctrl.isSitDown == true) {
          StartCoroutine(main.getPM.action_type);
          changeState(LOAD_STATE_NONE);

          showLoadingProgress(20);
        }
        break;
      }
      break;
    case "_InGameScratch":
    case "_InGameLottery":

      // These scenes have no controller and no login-data check. LOGIN_DATA moves to SITDOWN on
      // the first frame and the loader starts on the next, with the bar target going to 10 and
      // then 20.
      switch (_cur_state) {
      case LOAD_STATE_NONE:

        break;
      case LOAD_STATE_LOGIN_DATA:

        changeState(LOAD_STATE_SITDOWN);
        showLoadingProgress(10);
        break;
      case LOAD_STATE_SITDOWN:
        StartCoroutine(main.getPM.action_type);
        changeState(LOAD_STATE_NONE);
        showLoadingProgress(20);
        break;

      }
      break;

    case "_InGameBingo":

      // Bingo follows the same two-frame progression as scratch and lottery, without waiting for
      // login data.
      switch (_cur_state) {
      case LOAD_STATE_NONE:

        break;
      case LOAD_STATE_LOGIN_DATA:

        changeState(LOAD_STATE_SITDOWN);
        showLoadingProgress(10);
        break;
      case LOAD_STATE_SITDOWN:
        StartCoroutine(main.getPM.action_type);
        changeState(LOAD_STATE_NONE);
        showLoadingProgress(20);
        break;

      }
      break;

    case "_InGameClassic":

      cs_classic_control classic_ctrl = main.getCsClassic;

      if (classic_ctrl == null) { return; }

      switch (_cur_state) {
      case LOAD_STATE_NONE:
        break;
      case LOAD_STATE_LOGIN_DATA:
        if (main.isFinishReceiveAllLoginData() == true) {
          classic_ctrl.setMachineConfig();

          // Classic goes through the slots sender with GAME_ID_CLASSIC, after its own machine
          // config.
          cs_net_sender_slots.getInstance.setGameID = DefGameID.GAME_ID_CLASSIC;

          cs_net_sender_slots.getInstance.sendAction(SLOTS_ACTION.SLOTS_REQ_SIT_DOWN, 0, 0);
          changeState(LOAD_STATE_SITDOWN);
          showLoadingProgress(10);
        }
        break;
      case LOAD_STATE_SITDOWN:
        if (classic_ctrl.isSitDown == true) {
          StartCoroutine(main.getPM.action_type);
          changeState(LOAD_STATE_NONE);

          showLoadingProgress(20);
        }
        break;
      }
      break;
    case "_InGameHorseBet":

      // Horse bet skips both waits and starts its loader on the second frame.
      switch (_cur_state) {
      case LOAD_STATE_NONE:

        break;
      case LOAD_STATE_LOGIN_DATA:

        changeState(LOAD_STATE_SITDOWN);
        showLoadingProgress(10);
        break;
      case LOAD_STATE_SITDOWN:
        StartCoroutine(main.getPM.action_type);
        changeState(LOAD_STATE_NONE);
        showLoadingProgress(20);
        break;

      }

      break;
    case "_InGameHorseRacing":

      // Horse racing follows the same two-frame progression as horse bet.
      switch (_cur_state) {
      case LOAD_STATE_NONE:

        break;
      case LOAD_STATE_LOGIN_DATA:

        changeState(LOAD_STATE_SITDOWN);
        showLoadingProgress(10);

        break;
      case LOAD_STATE_SITDOWN:
        StartCoroutine(main.getPM.action_type);
        changeState(LOAD_STATE_NONE);
        showLoadingProgress(20);
        break;

      }

      break;

    // Any other scene leaves the state untouched, and only the bar keeps moving.
    default:


      break;

    }

    // Runs for every branch that did not return early, so during a load the bar moves toward its
    // target every frame.
    updateLoadingProgress();

  }

  //---------------------------------------------------------------------------
  void FixedUpdate() {
    // The switch is keyed on the table's game id, not on the scene name. For the game whose
    // controller has isChangeRoom set, the counter grows by one per fixed tick. Once past
    // CHANGE_TIMER it calls tryJoinOtherRoom and restarts, giving one retry every 181 ticks until
    // onSvrConnectSuccess clears the flag.
    switch (cs_player_self_data.getInstance.table_Info.game_id) {
    case DefGameID.GAME_ID_SLOT:
    case DefGameID.GAME_ID_MATCH4:
    case DefGameID.GAME_ID_PAYLINE_MAG:
    // Diamond Light shares the getCsGc controller with the slot family.
    case DefGameID.GAME_ID_DIAMOND_LIGHT:
      if (cs_main.getInstance.getCsGc.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsGc.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;
    case DefGameID.GAME_ID_MARIO_SLOT:
      if (cs_main.getInstance.getCsMc.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsMc.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;
    case DefGameID.GAME_ID_NINE_SQUARE:
      if (cs_main.getInstance.getCsNSc.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsNSc.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;
    // Lucky Diner tables use the same getCsNSc controller as nine square.
    case DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER:
      if (cs_main.getInstance.getCsNSc.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsNSc.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;
    case DefGameID.GAME_ID_BLACKJACK:
      if (cs_main.getInstance.getCsBjc.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;
    case DefGameID.GAME_ID_ROULETTE:
      if (cs_main.getInstance.getCsRc.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsRc.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;
    case DefGameID.GAME_ID_5POKER:
      if (cs_main.getInstance.getCs5Poker.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCs5Poker.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;

    case DefGameID.GAME_ID_PACHI_SLOT:
      if (cs_main.getInstance.getCsPachiSlot.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsPachiSlot.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;
    // Classic also reads its flag from getCsGc.
    case DefGameID.GAME_ID_CLASSIC:
      if (cs_main.getInstance.getCsGc.isChangeRoom) {
        _change_timer++;
        if (_change_timer > CHANGE_TIMER) {
          cs_main.getInstance.getCsGc.tryJoinOtherRoom();
          _change_timer = 0;
        }
      }
      break;


    // Games not listed here never count.
    default:


      break;
    }


  }

  //---------------------------------------------------------------------------
  IEnumerator loadScene() {
    // Loads only the UI bundles and then the scene, with no plate bundle and no XML. Any failure
    // shows a dialog listing what failed and disconnects instead of loading.
    string error_msg = string.Empty;

    // Cached bundle requests need Caching.ready to be true, so the loop yields one frame at a time
    // until it is.
    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();

    string[] ui_name = getLoadUIBundleName();
    // A null list means getLoadUIBundleName met an unknown game id. That becomes part of
    // error_msg, and the download loop is skipped.
    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadScene) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      // Bundles share 90 progress points in whole numbers. With 4 bundles unit is 22, and bundle
      // i=2 at half downloaded reports 22*2 + 11 = 55. The lost remainder (here 2) is covered when
      // 100 is reported at the end. A non-null list always has at least one name, so the divisor
      // is at least 1.
      int unit = 90 / ui_name.Length;

      string lang = string.Empty;
      // Nine square, 5 Poker and Lucky Diner tables use the special-case language file name, and
      // every other game uses the plain one.
      if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE) ||
        (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_5POKER) ||
        (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER))
        lang = GMethod.getLanguageFileNameWithSpecialCase();
      else
        lang = GMethod.getLanguageFileName();

      for (int i = 0; i < ui_name.Length; ++i) {
        // The version is looked up first because the path is built from the name, the language and
        // that version.
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);

        // The using block disposes the request after the bundle is read, whether or not it failed.
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          // While the download runs, progress is reported every frame from downloadProgress.
          while (!www.isDone) {
            showLoadingProgress(unit * i + (int)(www.downloadProgress * unit));
            yield return null;
          }

          // A transport error and an HTTP status of 400 or higher both count as failure. The path
          // is logged only in DEBUG builds, the bundle name is added to error_msg, and the
          // remaining bundles are still tried.
          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load asset bundle failed, error: {0}, response code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            // Of the bundle's asset names, the first one that contains the bundle name is used. If
            // none matches, the placeholder text goes to LoadAsset, which finds nothing, so obj is
            // null and only a warning is logged.
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = asset.LoadAsset(assetName) as GameObject;
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            // Yielding a plain object waits one frame. obj is then registered with the manager
            // even when it is null.
            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);
            // Unload(false) frees the bundle data but keeps objects already loaded from it, so the
            // registered obj stays usable.
            asset.Unload(false);
          }
        }
      }
    }

    // Any collected error blocks the scene load. The dialog args are action ERROR, message
    // DOWNLOAD_FILE_ERROR_IN_SCENE, true, and the error text as a format argument; after that the
    // network agent is disconnected.
    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();
      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_SCENE);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      // On success the target goes to 100 and the coroutine waits half a second so the bar can
      // catch up. From 0 it needs 20 frames at 5 points per frame.
      showLoadingProgress(100);

      yield return new WaitForSeconds(0.5f);

      // scene_name is read here, not when the coroutine starts, so any change made to it before
      // this point decides the scene.
      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
      while (!async.isDone) {
        yield return null;
      }
      yield return async;
    }
  }
  //---------------------------------------------------------------------------
  IEnumerator loadSceneWithXML() {
    // Every login (also a reconnect that replays the last login packet) loads the whole XML data afresh.
    cs_xml_data.getInstance.initXMLData();
    // progrees_unit is recomputed for each phase: XML files fill 0 to 30, UI bundles 35 to 60, and
    // the extra plate 70 to 95, with 100 reported once everything has succeeded.
    int progrees_unit = 5;
    int max_progrees_unit = 0;
    int cur_index = 0;

    // The URL template is patch URL + SUB_PATH + "/" + relative path + "?v=" + version. For
    // slots.xml at version 12 it ends in "/common/setting/slots.xml?v=12".
    string PATCH_XML_PATH = cs_player_self_data.getInstance.PatchURL + GameConfig.SUB_PATH + "/{0}?v={1}";
    // The language folder for item, achievement and string is set here from the current language,
    // before getXmlPathFromLanguage uses it.
    if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE) ||
      (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER))
      LANGUAGE_PATH = string.Format("{0}/setting/", GMethod.getLanguageFileNameWithSpecialCase());
    else
      LANGUAGE_PATH = string.Format("{0}/setting/", GMethod.getLanguageFileName());
    // update.xml must stay first. It is fetched on its own and passed to loadVer, and every later
    // file is requested with the version that getVer returns for its name.
    string[] xml_name = new string[] {"update.xml",
                       "item.xml",
                       "achievement.xml",
                       "slots.xml",
                       "level.xml",
                       "betsetting.xml",
                       "vipfactor.xml",
                       "string.xml",
                       "activity.xml",
                       "announce.xml",
                       "tournamentprize.xml",
                       "tournamentdata.xml",
                       "themes.xml",
                       "changeshow.xml",
                       "chatfilter.xml",
                       "lotterycombo.xml",
                       "lotteryinfo.xml",
                       "coinbank.xml",
                       "tournamentoverallprize.xml",
                       "clubsetting.xml",
                       "clubrankreward.xml",
                       "pachislot_gameflow.xml",
                       "pachislotLight.xml",
                       "pachislot_reward.xml",
                       "pachislot_symbol.xml",
                       "pachislotSound.xml",
                       "clubrankreward.xml",
                       "bingo_info.xml",
                       "bingoline.xml",
                       "bingo_item_pack.xml",
                       "bingo_item_type.xml",
                       "activity_list.xml",
                       "investmentreward.xml",
                       "scratch.xml",
                       "slot_animation_setting.xml",
                       "slot_animation_play.xml",
                       "lobby.xml",
                       "dayquizsetting.xml",
                       "horse_data.xml",
                       "dailyboard.xml",
                       "dailyboardicon.xml",
                       "itemcard.xml",
                       "wheelreward.xml",
                       "luckybox.xml"
    };
    // Records which files loaded. Names still false after the loop are listed in error_msg.
    bool[] xml_finish = new bool[xml_name.Length];
    for (int i = 0; i < xml_finish.Length; ++i) {
      xml_finish[i] = false;
    }

    // With the 44 names listed, ceil(30/44) = 1 point per file. The guard keeps the divisor at 1
    // if the list were empty.
    progrees_unit = Mathf.CeilToInt(30f / (xml_name.Length > 0 ? xml_name.Length : 1));
    if (GameConfig.DEBUG) {
      Debug.Log("progrees_unit: " + progrees_unit);
    }

    // Reports 1 * (0 + 1) = 1 before the first request is sent.
    showLoadingProgress((progrees_unit * (cur_index + 1)));

    // update.xml gets a query value of whole seconds taken from DateTime.Now.Ticks, so its URL
    // changes every second. Every other file is requested with its published version.
    using (UnityWebRequest www = UnityWebRequest.Get(
         string.Format(PATCH_XML_PATH, getXmlPathFromLanguage(xml_name[cur_index]), System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond))) {
      www.Send();
      while (!www.isDone) { yield return null; }

      if (www.isError || www.responseCode >= 400) {
        Debug.LogError(string.Format("load version xml failed, error: {0}, response code: {1}", www.error, www.responseCode));
      } else {
        // loadVer is called directly rather than through LoadXmlDataFromWWW, so setCurFileName is
        // not updated for this file.
        cs_xml_data.getInstance.loadVer(www.downloadHandler.text);
        xml_finish[cur_index] = true;
      }
    }
    cur_index++;

    // The loop starts at 1 because index 0 was handled above. cur_index moves in step with i and
    // indexes both arrays.
    for (int i = 1; i < xml_name.Length; ++i) {
      using (UnityWebRequest www = UnityWebRequest.Get(string.Format(PATCH_XML_PATH, getXmlPathFromLanguage(xml_name[cur_index]), cs_xml_data.getInstance.getVer(xml_name[cur_index])))) {
        www.Send();
        while (!www.isDone) { yield return null; }

        // A failed file is logged and left unmarked, and the loop goes on so that all failures can
        // be reported together.
        if (www.isError || www.responseCode >= 400) {
          Debug.LogError(string.Format("load xml failed, error: {0}, response code: {1}, name: {2}", www.error, www.responseCode, xml_name[cur_index]));
        } else {
          LoadXmlDataFromWWW(www, xml_name[cur_index]);
          xml_finish[cur_index] = true;
        }
      }

      // File k (counting from 0) reports k + 1 points, capped at 30, so file 29 and every later
      // one report 30.
      max_progrees_unit = progrees_unit * (cur_index + 1);
      if (max_progrees_unit > 30)
        max_progrees_unit = 30;

      showLoadingProgress(max_progrees_unit);
      cur_index++;
    }

    // Failed names are joined as "[name] " pieces, for example "[item.xml] [lobby.xml] ".
    string error_msg = string.Empty;
    for (int i = 0; i < xml_finish.Length; ++i) {
      if (!xml_finish[i]) {
        error_msg += "[" + xml_name[i] + "] ";
      }
    }

    // 35 marks the end of the XML phase even if some files failed. A failure is acted on only at
    // the end of the coroutine.
    showLoadingProgress(35);


    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();


    string[] ui_name = getLoadUIBundleName();

    // UI bundles share 30 points starting at 35. With 3 bundles the unit is ceil(30/3) = 10,
    // giving targets of 45 and 55 and then 65, which is capped to 60. Each target is set when its
    // request starts, not during the download.
    progrees_unit = Mathf.CeilToInt(30f / (ui_name != null && ui_name.Length > 0 ? ui_name.Length : 1));
    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithXML) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE) ||
        (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER))
        lang = GMethod.getLanguageFileNameWithSpecialCase();
      else
        lang = GMethod.getLanguageFileName();

      for (int i = 0; i < ui_name.Length; ++i) {
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);


        // Each UI bundle is requested the same way as in loadScene, with the same error checks and
        // asset lookup.
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          max_progrees_unit = 35 + progrees_unit * (i + 1);
          if (max_progrees_unit > 60)
            max_progrees_unit = 60;

          showLoadingProgress(max_progrees_unit);

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = asset.LoadAsset(assetName) as GameObject;
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }


      }
    }

    // 65 ends the UI phase. The plate download then reports 70 + downloadProgress * 25, which runs
    // from 70 to 95.
    showLoadingProgress(65);
    // A fixed plate bundle is fetched at this point. If getVer returns -1 for its name, the step
    // is skipped without adding an error.
    string plate_name = string.Format("plate{0}.asset", 7);
    int plate_ver = cs_xml_data.getInstance.getVer(plate_name);
    progrees_unit = 25;

    if (plate_ver != -1) {
      string plate_path = cs_main.getInstance.getCsAM.getCommonPath(plate_name, plate_ver);

      using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(plate_path, plate_ver)) {
        www.Send();
        while (!www.isDone) {
          showLoadingProgress(70 + (int)(www.downloadProgress * progrees_unit));
          yield return null;
        }

        if (www.isError || www.responseCode >= 400) {
          Debug.LogError(string.Format("preloaded plate failed, error: {0}, response code: {1}, path: {2}",
            www.error, www.responseCode, (GameConfig.DEBUG ? plate_path : "please open GC.debug")));
          error_msg += "[" + plate_name + "] ";
        } else {
          // After a successful download the version is stored in PlayerPrefs under the bundle
          // name. The bundle is unloaded right away without any asset being loaded from it.
          PlayerPrefs.SetInt(plate_name, plate_ver);
          PlayerPrefs.Save();
          AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);

          asset.Unload(false);
        }

      }
    }
    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();

      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_SCENE);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      // XMLReadFinish and the client action are called only when every file and bundle succeeded,
      // just before the scene load.
      cs_xml_data.getInstance.XMLReadFinish();
      cs_net_sender.getInstance.sendClientAction(34, 3, 0);

      showLoadingProgress(100);

      yield return new WaitForSeconds(0.5f);

      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);
      while (!async.isDone) {
        yield return null;
      }

      yield return async;
    }
  }

  //---------------------------------------------------------------------------
  IEnumerator loadSceneWithAssetbundle() {
    // Loader for in-game scenes. It fetches the UI bundles at 20 + 10 points each, then one plate
    // bundle chosen from the table's slot id, and passes the plate's named assets to
    // initDataBuffer before loading the scene.
    string error_msg = string.Empty;

    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();
    string[] ui_name = getLoadUIBundleName();

    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithAssetbundle) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      // The special-case language name is used for nine square unless Localization.language is
      // "Thailand", and always for Lucky Diner.
      if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE && Localization.language != "Thailand") ||
        (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER))
        lang = GMethod.getLanguageFileNameWithSpecialCase();
      else
        lang = GMethod.getLanguageFileName();

      int progress_unit = 10;
      for (int i = 0; i < ui_name.Length; ++i) {
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          // Targets 30, 40, 50 and so on are set as each request starts. Six bundles already reach
          // 80, and because showLoadingProgress never lowers the target, the plate phase's 80 adds
          // nothing after that.
          showLoadingProgress(20 + (progress_unit * (i + 1)));

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = (GameObject)asset.LoadAsset(assetName);
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }
      }
    }

    // The slot id comes from the table's bet id. An id of zero or less skips the plate phase
    // entirely and replaces error_msg with a text containing the id.
    int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
    int id = cs_xml_data.getInstance.getSlotID(bet_id);

    if (id > 0) {
      GameObject background = null;
      GameObject plate = null;
      GameObject prize = null;
      GameObject patch_music = null;
      GameObject bonusGame = null;
      GameObject freeSpinGame = null;

      GameObject paytableAtlas = null;
      GameObject slotPanalSideBar = null;

      GameObject ui = null;
      GameObject fever = null;
      GameObject vipAnim = null;
      GameObject marioSlot = null;
      GameObject slotAnim = null;
      GameObject particleCoin = null;
      GameObject particleOtherCoin = null;

      GameObject panelMessageBigWin = null;
      GameObject panelFreeSpinEnd = null;
      GameObject panelMessageMegaWin = null;
      GameObject panelMessageJackPot = null;

      string download_name = string.Empty;
      int download_ver = -1;

      // 多國語系, 小遊戲可能需要多下載一個LANGUAGE
      if (GameConfig.MULTI_LANG_LOAD_BONUSGAME
        && (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_SLOT)
        && (cs_player_self_data.getInstance.table_Info.game_id != DefGameID.GAME_ID_CLASSIC)
        && (Localization.language != "Chinese") && (Localization.language != "English") && (Localization.language != "Vietnam")) {
        // The extra language bundle is fetched only when the config flag is on, the table is
        // GAME_ID_SLOT, and the language is not Chinese, English or Vietnam. Because && binds
        // tighter than ||, the id test reads: id up to 32 except 25, or one of the listed ids. For
        // example, id 25 fails and id 44 passes.
        if ((id <= 32) && (id != 25)
          || (id == 34) || (id == 37)
          || (id == 43) || (id == 44)
          || (id == 45) || (id == 48)
          || (id == 51) || (id == 53)
          || (id == 55) || (id == 61)
          || (id == 67) || (id == 76)) {
          // Debug builds show a dialog before the extra download.
          if (GameConfig.DEBUG) {
            ArrayList list = new ArrayList() { 2, "下載多國語系小遊戲" };
            cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, list);
          }

          // For id 44, download_name is "_plate44", its version comes from getVer("_plate44"), and
          // the file requested is "_plate44_{language}.asset" on the language path.
          download_name = string.Format("_plate{0}", id);

          download_ver = cs_xml_data.getInstance.getVer(download_name);
          if (download_ver == -1) {
            // This is a plain assignment, so a version error here replaces any UI bundle errors
            // already in error_msg.
            error_msg = string.Format("小遊戲版號錯誤[{0}]/[{1}]\n", id, download_ver);
          } else {
            string asset_name = string.Empty;
            string langPath = string.Empty;
            if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE)
              || (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER)) {
              asset_name = string.Format("{0}_{1}.asset", download_name, GMethod.getLanguageFileNameWithSpecialCase());
              langPath = cs_main.getInstance.getCsAM.getLangPath(asset_name, GMethod.getLanguageFileNameWithSpecialCase(), download_ver);
            } else {
              asset_name = string.Format("{0}_{1}.asset", download_name, GMethod.getLanguageFileName());
              langPath = cs_main.getInstance.getCsAM.getLangPath(asset_name, GMethod.getLanguageFileName(), download_ver);
            }

            using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(langPath, download_ver)) {
              www.Send();

              showLoadingProgress(80);
              while (!www.isDone) {
                yield return null;
              }

              if (www.isError || www.responseCode >= 400) {
                Debug.LogError(string.Format("load plate assetbundle failed, error: {0}, response code: {1}, palte id: {2}",
                  www.error, www.responseCode, id));
                error_msg = string.Format("載入失敗[{0}]/[{1}]/[{2}]\n", id, www.error, www.responseCode);
              } else {
                // Only the first asset whose name contains "bonusgame" is loaded. Once found,
                // bonusGame is set, which later stops the main plate's bonusGame from being loaded
                // over it.
                AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
                //bonusGame

                string[] names = asset.GetAllAssetNames();
                for (int i = 0; i < names.Length; ++i) {
                  if (names[i].Contains("bonusgame")) {
                    bonusGame = (GameObject)asset.LoadAsset(names[i]);
                    break;
                  }
                }
                yield return bonusGame;


                showLoadingProgress(80);

                asset.Unload(false);
              }


            }
          }

        }
      }

      // Plate bundle name: table games take their entry from DefOtherGame.OTHER_GAME_NAME and
      // switch id to the matching OTHER_GAME_ID, with horse bet using the lottery entry. Bingo
      // adds "_" and the special-case language. Ids between 70000 and 80000 use the wheel name
      // plus the offset, so 70003 gives "plate{wheel name}3.asset" and keeps id. Any other id
      // gives "plate{id}.asset", for example plate12.asset.
      if (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_ROULETTE) {
        download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_ROULETTE]);
        id = DefOtherGame.OTHER_GAME_ID_ROULETTE;
      } else if (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_BLACKJACK) {
        download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_BLACKJACK]);
        id = DefOtherGame.OTHER_GAME_ID_BLACKJACK;
      } else if (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_HORSE_BET) {
        download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_LOTTERY]);
        id = DefOtherGame.OTHER_GAME_ID_LOTTERY;
      } else if (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_5POKER) {
        download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_5POKER]);
        id = DefOtherGame.OTHER_GAME_ID_5POKER;
      } else if (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_BINGO) {
        string special_case = DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_BINGO] + "_" + GMethod.getLanguageFileNameWithSpecialCase();
        download_name = string.Format("plate{0}.asset", special_case);
        id = DefOtherGame.OTHER_GAME_ID_BINGO;
      } else if ((id > 70000) && (id < 80000)) {
        string special_case = DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_WHEEL] + (id - 70000);
        download_name = string.Format("plate{0}.asset", special_case);
      } else {
        download_name = string.Format("plate{0}.asset", id);
      }


      // A missing version (-1) replaces error_msg with a text containing the id and skips the
      // download.
      download_ver = cs_xml_data.getInstance.getVer(download_name);
      if (download_ver == -1) {
        error_msg = string.Format("盤面版號錯誤[{0}]/[{1}]\n", id, download_ver);
      } else {
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(cs_main.getInstance.getCsAM.getCommonPath(download_name, download_ver), download_ver)) {
          www.Send();
          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load plate assetbundle failed, error: {0}, response code: {1}, palte id: {2}",
              www.error, www.responseCode, id));
            error_msg = string.Format("載入失敗[{0}]/[{1}]/[{2}]\n", id, www.error, www.responseCode);
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(download_name)) {
                assetName = names[j];
                break;
              }
            }

            // Assets are loaded by short name. A CSPRITE machine loads ui, and then at most one of
            // the next branches runs, checked in order: nine-square machines (ui and fever), Mario
            // 2 (ui and slot), Match4 (ui), any other GAME_ID_SLOT table (fever), and the diamond
            // classic slot (freeSpinGame).
            if (cs_xml_data.getInstance.isCSPRITEMachine(id) != false) {
              ui = (GameObject)asset.LoadAsset("ui");
            }

            if (cs_xml_data.getInstance.isNSMachine(id)) {
              ui = (GameObject)asset.LoadAsset("ui");
              fever = (GameObject)asset.LoadAsset("fever");
              yield return ui;

              showLoadingProgress(80);
            } else if (cs_xml_data.getInstance.isMario2(id)) {
              ui = (GameObject)asset.LoadAsset("ui");
              marioSlot = (GameObject)asset.LoadAsset("slot");
              //loading ui first
              yield return ui;

              showLoadingProgress(80);
            } else if (cs_xml_data.getInstance.isMatch4(id)) {
              ui = (GameObject)asset.LoadAsset("ui");

              //loading ui first
              yield return ui;

              showLoadingProgress(80);
            } else if (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_SLOT) {
              fever = (GameObject)asset.LoadAsset("fever");
            } else if (id == DefClassicSlotID.CS_DIAMONDCLASSIC) {
              freeSpinGame = (GameObject)asset.LoadAsset("freeSpinGame");
            }

            // Sherlock also takes freeSpinGame and bonusGame from this plate, and both then skip
            // the fallback loads further down.
            if (id == DefNineSquareSlotID.NS_SHERLOCK) {
              freeSpinGame = (GameObject)asset.LoadAsset("freeSpinGame");
              bonusGame = (GameObject)asset.LoadAsset("bonusGame");
              yield return bonusGame;
            }

            bool isNeedAnimation = true; // 只有老虎機 / 其他遊戲固定為 false
            // Other games, Match4 tables and Diamond Light tables skip the XML-driven vipAnim and
            // slotAnim loads.
            if (cs_xml_data.getInstance.IsOtherGame(id) ||
              (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_MATCH4) ||
              (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_DIAMOND_LIGHT)) {
              isNeedAnimation = false;
            }

            // 只有老虎機 / 其他遊戲不載入xml所設定的動畫, 遊戲本身已有動畫
            if (isNeedAnimation) {
              // PaylineMag's machine binds vipAnim whatever its flags (cs_slot_main.loadPatchData).
              if (cs_xml_data.getInstance.isVipSlot(id) > 0 || cs_xml_data.getInstance.isChangeShowSlot(id) || cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_PAYLINE_MAG) {
                vipAnim = (GameObject)asset.LoadAsset("vipAnim");
                //loading ui first
                yield return vipAnim;

                showLoadingProgress(80);
              }
            }

            // slotAnim is loaded only when animation is allowed and the slot is flagged as an
            // animation slot.
            if ((isNeedAnimation) && (cs_xml_data.getInstance.IsAnimationSlot(id))) {
              if (GameConfig.DEBUG) {
                Debug.Log("IsAnimationSlot");
              }

              slotAnim = (GameObject)asset.LoadAsset("slotAnim");
              //loading ui first
              yield return slotAnim;
              showLoadingProgress(80);
            }

            // background, plate, prize and patch_music are loaded for every game. Each is followed
            // by a one-frame yield and a higher bar target: 85, 90, 95 and 100.
            background = (GameObject)asset.LoadAsset("background");
            yield return background;

            showLoadingProgress(85);

            // The side bar is optional. It is loaded only when the bundle contains an asset of
            // that name, and otherwise stays null.
            if (asset.Contains("panelslotsidebar")) {
              slotPanalSideBar = (GameObject)asset.LoadAsset("panelslotsidebar");
              yield return patch_music;
              showLoadingProgress(85);
            }



            plate = (GameObject)asset.LoadAsset("plate");
            yield return plate;

            showLoadingProgress(90);

            prize = (GameObject)asset.LoadAsset("prize");
            yield return prize;

            showLoadingProgress(95);

            patch_music = (GameObject)asset.LoadAsset("patch_music");
            yield return patch_music;

            showLoadingProgress(100);

            // Operator precedence shapes this test: (bonusGame is null and the table is slot,
            // Match4, 5 Poker or PaylineMag) or the table is Diamond Light. Inside, bonusGame and
            // freeSpinGame are each loaded only if still null, so values from the language bundle
            // or the Sherlock branch are kept.
            if ((bonusGame == null) &&
                 ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_SLOT) ||
                  (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_MATCH4) ||
                  (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_5POKER) ||
                  (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_PAYLINE_MAG))
                 && (cs_player_self_data.getInstance.table_Info.game_id != DefGameID.GAME_ID_CLASSIC)
                  || cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_DIAMOND_LIGHT) {
              if (GameConfig.DEBUG) {
                ArrayList list = new ArrayList() { 2, "不用額外下載多國語系小遊戲" };
                cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, list);
              }

              if (bonusGame == null) {
                bonusGame = (GameObject)asset.LoadAsset("bonusGame");
                yield return bonusGame;
              }
              if (freeSpinGame == null) {
                freeSpinGame = (GameObject)asset.LoadAsset("freeSpinGame");
                yield return freeSpinGame;
              }
            }

            // These locals are all still null here, so each asset is always requested. A name
            // missing from the bundle gives null, which is passed on unchanged.
            if (paytableAtlas == null) {
              var p = asset.LoadAsset("paytable");
              paytableAtlas = (GameObject)p;
            }

            if (particleCoin == null) {
              particleCoin = (GameObject)asset.LoadAsset("particleCoin");
              yield return particleCoin;
            }

            if (particleOtherCoin == null) {
              particleOtherCoin = (GameObject)asset.LoadAsset("particleOtherCoin");
              yield return particleOtherCoin;
            }

            if (panelMessageBigWin == null) {
              panelMessageBigWin = (GameObject)asset.LoadAsset("panelMessageBigWin");
              yield return panelMessageBigWin;
            }

            if (panelMessageMegaWin == null) {
              panelMessageMegaWin = (GameObject)asset.LoadAsset("panelMessageMegaWin");
              yield return panelMessageMegaWin;
            }

            if (panelMessageJackPot == null) {
              panelMessageJackPot = (GameObject)asset.LoadAsset("panelMessageJackPot");
              yield return panelMessageJackPot;
            }

            if (panelFreeSpinEnd == null) {
              panelFreeSpinEnd = (GameObject)asset.LoadAsset("panelFreeSpinEnd");
              yield return panelFreeSpinEnd;
            }

            // Every collected object, null or not, is handed to the asset manager under the id
            // chosen above. This happens before Unload(false), which keeps the objects alive.
            cs_main.getInstance.getCsAM.initDataBuffer(id, marioSlot, ui, fever, vipAnim, background, plate, prize, bonusGame, patch_music, slotAnim, freeSpinGame, paytableAtlas, slotPanalSideBar
                        , particleCoin, particleOtherCoin, panelMessageBigWin, panelMessageMegaWin, panelMessageJackPot, panelFreeSpinEnd);


            asset.Unload(false);
          }
        }
      }

      // Half-second pause after the plate phase, before the error check. It is skipped when the
      // slot id was invalid.
      yield return new WaitForSeconds(0.5f);
    } else {
      error_msg = string.Format("佇列資料錯誤[{0}]", id);
    }

    // In-game failures use DOWNLOAD_FILE_ERROR_IN_GAME and otherwise follow the same
    // dialog-and-disconnect path as the lobby loaders.
    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();

      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_GAME);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

      while (!async.isDone) {
        yield return null;
      }

      yield return async;
    }
  }

  IEnumerator loadLotteryWithAssetbundle() {
    // Lottery loader. It always uses the special-case language name for the UI bundles, then the
    // fixed lottery plate from DefOtherGame. The plate's background, plate, prize, patch_music and
    // bonusGame go to the 14-argument initDataBuffer, with null for the last two slots.
    string error_msg = string.Empty;

    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();
    string[] ui_name = getLoadUIBundleName();

    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithAssetbundle) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      lang = GMethod.getLanguageFileNameWithSpecialCase();


      int progress_unit = 10;
      for (int i = 0; i < ui_name.Length; ++i) {
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          // With 3 UI bundles the targets are 30, 40 and 50, and the plate assets then move the
          // bar to 85, 90, 95 and 100.
          showLoadingProgress(20 + (progress_unit * (i + 1)));

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; j++) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = (GameObject)asset.LoadAsset(assetName);
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }
      }
    }

    GameObject background = null;
    GameObject plate = null;
    GameObject prize = null;
    GameObject patch_music = null;
    GameObject bonusGame = null;
    GameObject freeSpinGame = null;

    GameObject ui = null;
    GameObject fever = null;
    GameObject vipAnim = null;
    GameObject marioSlot = null;
    GameObject slotAnim = null;

    string download_name = string.Empty;
    int download_ver = -1;

    // The plate name is built from OTHER_GAME_NAME at the lottery index, and id is fixed to
    // OTHER_GAME_ID_LOTTERY rather than read from the table.
    download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_LOTTERY]);
    int id = DefOtherGame.OTHER_GAME_ID_LOTTERY;


    download_ver = cs_xml_data.getInstance.getVer(download_name);
    if (download_ver == -1) {
      error_msg = string.Format("盤面版號錯誤[{0}]/[{1}]\n", id, download_ver);
    } else {
      using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(cs_main.getInstance.getCsAM.getCommonPath(download_name, download_ver), download_ver)) {
        www.Send();
        while (!www.isDone) {
          yield return null;
        }

        if (www.isError || www.responseCode >= 400) {
          Debug.LogError(string.Format("load plate assetbundle failed, error: {0}, response code: {1}, palte id: {2}",
            www.error, www.responseCode, id));
          error_msg = string.Format("載入失敗[{0}]/[{1}]/[{2}]\n", id, www.error, www.responseCode);
        } else {
          AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
          background = (GameObject)asset.LoadAsset("background");
          yield return background;

          showLoadingProgress(85);

          plate = (GameObject)asset.LoadAsset("plate");
          yield return plate;

          showLoadingProgress(90);

          prize = (GameObject)asset.LoadAsset("prize");
          yield return prize;

          showLoadingProgress(95);

          patch_music = (GameObject)asset.LoadAsset("patch_music");
          yield return patch_music;

          showLoadingProgress(100);

          bonusGame = (GameObject)asset.LoadAsset("bonusGame");
          yield return bonusGame;




          cs_main.getInstance.getCsAM.initDataBuffer(id, marioSlot, ui, fever, vipAnim, background, plate, prize, bonusGame, patch_music, slotAnim, freeSpinGame, null, null);


          asset.Unload(false);
        }
      }
    }

    // The pause runs on both success and failure, before the error check.
    yield return new WaitForSeconds(0.5f);

    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();

      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_GAME);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

      while (!async.isDone) {
        yield return null;
      }

      yield return async;
    }
  }

  IEnumerator loadPachislotWithAssetbundle() {
    // Pachi slot loader. It fetches the UI bundles, then the slot's plate bundle, then the movie
    // files for the slot, caching them under persistentDataPath with a local version file. The
    // scene loads only if no step set error_msg.
    string error_msg = string.Empty;

    // ver is reused: the UI loop overwrites it for each bundle, and it is reset to -1 before the
    // movie version is read from disk.
    int ver = -1;
    GameObject slotAnim = null;

    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();
    string[] ui_name = getLoadUIBundleName();

    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithAssetbundle) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      lang = GMethod.getLanguageFileNameWithSpecialCase();

      int progress_unit = 10;
      for (int i = 0; i < ui_name.Length; ++i) {
        ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          showLoadingProgress(20 + (progress_unit * (i + 1)));

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = (GameObject)asset.LoadAsset(assetName);
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }
      }
    }

    GameObject background = null;
    GameObject plate = null;
    GameObject prize = null;
    GameObject patch_music = null;
    GameObject bonusGame = null;
    GameObject freeSpinGame = null;

    GameObject ui = null;
    GameObject fever = null;
    GameObject vipAnim = null;
    GameObject marioSlot = null;

    string download_name = string.Empty;
    int download_ver = -1;
    int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
    int id = cs_xml_data.getInstance.getSlotID(bet_id);

    // The plate name comes straight from the slot id, for example plate30.asset for slot 30.
    download_name = string.Format("plate{0}.asset", id);

    download_ver = cs_xml_data.getInstance.getVer(download_name);
    if (download_ver == -1) {
      error_msg = string.Format("盤面版號錯誤[{0}]/[{1}]\n", id, download_ver);
    } else {
      using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(cs_main.getInstance.getCsAM.getCommonPath(download_name, download_ver), download_ver)) {
        www.Send();
        while (!www.isDone) {
          yield return null;
        }

        if (www.isError || www.responseCode >= 400) {
          Debug.LogError(string.Format("load plate assetbundle failed, error: {0}, response code: {1}, palte id: {2}",
            www.error, www.responseCode, id));
          error_msg = string.Format("載入失敗[{0}]/[{1}]/[{2}]\n", id, www.error, www.responseCode);
        } else {
          AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
          background = (GameObject)asset.LoadAsset("background");
          yield return background;

          // This phase only reaches 80, leaving 80 to 100 for the movie downloads.
          showLoadingProgress(71);

          plate = (GameObject)asset.LoadAsset("plate");
          yield return plate;

          showLoadingProgress(72);

          prize = (GameObject)asset.LoadAsset("prize");
          yield return prize;

          showLoadingProgress(73);

          patch_music = (GameObject)asset.LoadAsset("patch_music");
          yield return patch_music;

          showLoadingProgress(75);

          bonusGame = (GameObject)asset.LoadAsset("bonusGame");
          yield return bonusGame;


          showLoadingProgress(80);

          ui = (GameObject)asset.LoadAsset("ui");

          yield return ui;

          // The pachi slot plate also supplies ui, which is passed on together with the same set
          // as the lottery and bingo loaders.
          cs_main.getInstance.getCsAM.initDataBuffer(id, marioSlot, ui, fever, vipAnim, background, plate, prize, bonusGame, patch_music, slotAnim, freeSpinGame, null, null);

          asset.Unload(false);
        }
      }
    }


    bool isWriteReady = false;
    // The movie names come from cs_pachislot_moviename for this slot id.
    cs_pachislot_moviename movieTmp = new cs_pachislot_moviename(id);
    List<string> movieList = movieTmp.MOVIENAME;
    string movie_download_name = id + "pachiSlotVideoVer";
    int movie_download_ver = -1;
    movie_download_ver = cs_xml_data.getInstance.getVer(movie_download_name);
    // A missing published movie version sets error_msg, which later blocks the scene load.
    if (movie_download_ver == -1) {
      error_msg = string.Format("影片版號錯誤[{0}]/[{1}]\n", id, movie_download_ver);
    }

    ver = -1;

    string txt = Application.persistentDataPath + "/" + id + "MoiveFileVersion.txt";
    GMethod.deleteTxtFile(txt);
    // The local version file holds text such as "version_5". Splitting on '_' gives "5", which
    // parses to 5. A missing or empty file leaves ver at 0, which forces every movie to download.
    ArrayList infoall = GMethod.loadFile(Application.persistentDataPath, id + "MovieFileVersion.txt");

    if (infoall == null || infoall.Count == 0) {
      ver = 0;
    } else {
      for (int i = 0; i < infoall.Count; i++) {
        string newInfo = string.Empty + infoall[0];
        string[] list = newInfo.Split('_');
        ver = int.Parse(list[1]);
      }
    }

    // Movies are downloaded when nothing is stored yet or the stored version is older than the
    // published one.
    if (ver == 0 || ver < movie_download_ver) {
      Debug.Log("movieList.Count = " + movieList.Count);
      for (int i = 0; i < movieList.Count; i++) {
        // Each movie is fetched from pachislotMovieData/{id}/{name}.ogv and written to
        // persistentDataPath/{id}/{name}.
        string path_movie = id + "/" + movieList[i];
        string download_movie = "pachislotMovieData/" + path_movie + ".ogv";
        using (UnityWebRequest www = UnityWebRequest.Get(cs_main.getInstance.getCsAM.getCommonMoviePath(download_movie, ver))) {
          www.Send();
          int count = 0;
          while (!www.isDone) {
            // Frame-count timeout: after more than 10000 frames, about 167 s at 60 fps, error_msg
            // is set and the wait stops.
            if (count > 10000) {
              error_msg = string.Format("下載失敗-Time Out[{0}]/[{1}]\n", download_movie, www.error);
              break;
            }
            yield return count++;
          }

          byte[] movieByte = www.downloadHandler.data;

          // An empty body sets error_msg and stops the loop, so the version file is not written
          // and the next run downloads again.
          if (movieByte.Length != 0) {
            GMethod.writerBinaryToFile(Application.persistentDataPath + "/" + id, Application.persistentDataPath + "/" + path_movie, movieByte);

            // Progress is 80 + (int)(0.16 * i). Movie 10 adds 1 (1.6 truncated), so the bar moves
            // only a little across the list.
            int pos = (int)(20 * i * 0.008f);
            showLoadingProgress(80 + pos);

            // The version file is written only after the last movie is saved, so a run that stops
            // midway leaves the stored version unchanged.
            if (i == movieList.Count - 1) {
              GMethod.createFile(Application.persistentDataPath, id + "MovieFileVersion.txt", "version_" + movie_download_ver);
              isWriteReady = true;
            }
          } else {
            error_msg = string.Format("下載失敗-Data Fail[{0}]/[{1}]\n", download_movie, www.error);
            break;
          }
        }
      }
    } else {
      // The cached movies are current, so nothing is downloaded.
      isWriteReady = true;
      showLoadingProgress(100);
    }

    yield return new WaitForSeconds(0.5f);

    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();

      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_GAME);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

      while (!async.isDone) {
        yield return null;
      }

      while (isWriteReady == false) {
        yield return null;
      }
      yield return async;
    }
  }// loadPachislotWithAssetbundle

  IEnumerator loadBingoWithAssetbundle() {
    // Bingo loader. It fetches the UI bundles with the special-case language name, then the bingo
    // plate, whose common assets go to the 14-argument initDataBuffer.
    string error_msg = string.Empty;

    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();
    string[] ui_name = getLoadUIBundleName();

    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithAssetbundle) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      lang = GMethod.getLanguageFileNameWithSpecialCase();

      int progress_unit = 10;
      for (int i = 0; i < ui_name.Length; ++i) {
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          showLoadingProgress(20 + (progress_unit * (i + 1)));

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = (GameObject)asset.LoadAsset(assetName);
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }
      }
    }

    GameObject background = null;
    GameObject plate = null;
    GameObject prize = null;
    GameObject patch_music = null;
    GameObject bonusGame = null;
    GameObject freeSpinGame = null;

    GameObject ui = null;
    GameObject fever = null;
    GameObject vipAnim = null;
    GameObject marioSlot = null;
    GameObject slotAnim = null;

    string download_name = string.Empty;
    int download_ver = -1;


    // The plate name is the bingo entry of OTHER_GAME_NAME plus "_" and the special-case language,
    // giving "plate{bingo name}_{language}.asset".
    string normalSuperSpecialCase = DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_BINGO] + "_" + GMethod.getLanguageFileNameWithSpecialCase();
    download_name = string.Format("plate{0}.asset", normalSuperSpecialCase);

    int id = DefOtherGame.OTHER_GAME_ID_BINGO;

    download_ver = cs_xml_data.getInstance.getVer(download_name);
    if (download_ver == -1) {
      error_msg = string.Format("盤面版號錯誤[{0}]/[{1}]\n", id, download_ver);
    } else {
      using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(cs_main.getInstance.getCsAM.getCommonPath(download_name, download_ver), download_ver)) {
        www.Send();
        while (!www.isDone) {
          yield return null;
        }

        if (www.isError || www.responseCode >= 400) {
          Debug.LogError(string.Format("load plate assetbundle failed, error: {0}, response code: {1}, palte id: {2}",
            www.error, www.responseCode, id));
          error_msg = string.Format("載入失敗[{0}]/[{1}]/[{2}]\n", id, www.error, www.responseCode);
        } else {
          AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
          background = (GameObject)asset.LoadAsset("background");
          yield return background;

          showLoadingProgress(85);

          plate = (GameObject)asset.LoadAsset("plate");
          yield return plate;

          showLoadingProgress(90);

          prize = (GameObject)asset.LoadAsset("prize");
          yield return prize;

          showLoadingProgress(95);

          patch_music = (GameObject)asset.LoadAsset("patch_music");
          yield return patch_music;

          showLoadingProgress(100);

          bonusGame = (GameObject)asset.LoadAsset("bonusGame");
          yield return bonusGame;


          cs_main.getInstance.getCsAM.initDataBuffer(id, marioSlot, ui, fever, vipAnim, background, plate, prize, bonusGame, patch_music, slotAnim, freeSpinGame, null, null);


          asset.Unload(false);
        }
      }
    }

    yield return new WaitForSeconds(0.5f);

    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();

      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_GAME);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

      while (!async.isDone) {
        yield return null;
      }

      yield return async;
    }
  }

  IEnumerator loadHorseBetWithAssetbundle() {
    // Horse bet loader. After the UI bundles it loads horse_racing_anchor, scene_c01 and
    // patch_music from the horse bet plate and passes them to the 4-argument initDataBuffer.
    string error_msg = string.Empty;

    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();
    string[] ui_name = getLoadUIBundleName();

    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithAssetbundle) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE)
        || (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER))
        lang = GMethod.getLanguageFileNameWithSpecialCase();
      else
        lang = GMethod.getLanguageFileName();

      int progress_unit = 10;
      for (int i = 0; i < ui_name.Length; ++i) {
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          showLoadingProgress(20 + (progress_unit * (i + 1)));

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response Code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = (GameObject)asset.LoadAsset(assetName);
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }
      }
    }

    GameObject horseRacingMod = null;
    GameObject horseRacingStyle = null;
    GameObject patch_music = null;

    string download_name = string.Empty;
    int download_ver = -1;

    download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_HORSE_BET]);
    int id = DefOtherGame.OTHER_GAME_ID_HORSE_BET;

    download_ver = cs_xml_data.getInstance.getVer(download_name);
    if (download_ver == -1) {
      error_msg = string.Format("盤面版號錯誤[{0}]/[{1}]\n", id, download_ver);
    } else {
      using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(cs_main.getInstance.getCsAM.getCommonPath(download_name, download_ver), download_ver)) {
        www.Send();
        while (!www.isDone) {
          yield return null;
        }

        if (www.isError || www.responseCode >= 400) {
          Debug.LogError(string.Format("load plate assetbundle failed, error: {0}, response code: {1}, palte id: {2}",
            www.error, www.responseCode, id));
          error_msg = string.Format("載入失敗[{0}]/[{1}]/[{2}]\n", id, www.error, www.responseCode);
        } else {
          AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
          horseRacingMod = (GameObject)asset.LoadAsset("horse_racing_anchor");
          yield return horseRacingMod;

          showLoadingProgress(80);

          horseRacingStyle = (GameObject)asset.LoadAsset("scene_c01");
          yield return horseRacingStyle;

          showLoadingProgress(90);

          patch_music = (GameObject)asset.LoadAsset("patch_music");
          yield return patch_music;

          showLoadingProgress(100);

          cs_main.getInstance.getCsAM.initDataBuffer(id, horseRacingMod, horseRacingStyle, patch_music);

          asset.Unload(false);
        }
      }
    }

    // The target of 100 after the pause is set on failure too. It changes nothing if 100 was
    // already reported.
    yield return new WaitForSeconds(0.5f);
    showLoadingProgress(100);

    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();

      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_GAME);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

      while (!async.isDone) {
        yield return null;
      }

      yield return async;
    }
  }

  IEnumerator loadHorseRacingWithAssetbundle() {
    // Horse racing uses the same plate name and id as horse bet. Only the first progress mark
    // differs (85 instead of 80).
    string error_msg = string.Empty;

    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();
    string[] ui_name = getLoadUIBundleName();

    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithAssetbundle) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE) ||
        (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER))
        lang = GMethod.getLanguageFileNameWithSpecialCase();
      else
        lang = GMethod.getLanguageFileName();

      int progress_unit = 10;
      for (int i = 0; i < ui_name.Length; ++i) {
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          showLoadingProgress(20 + (progress_unit * (i + 1)));

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response Code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle";
            string[] names = asset.GetAllAssetNames();
            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = (GameObject)asset.LoadAsset(assetName);
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }
      }
    }

    GameObject horseRacingMod = null;
    GameObject horseRacingStyle = null;

    GameObject patch_music = null;

    string download_name = string.Empty;
    int download_ver = -1;

    download_name = string.Format("plate{0}.asset", DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OTHER_GAME_ID_HORSE_BET]);
    int id = DefOtherGame.OTHER_GAME_ID_HORSE_BET;

    download_ver = cs_xml_data.getInstance.getVer(download_name);
    if (download_ver == -1) {
      error_msg = string.Format("盤面版號錯誤[{0}]/[{1}]\n", id, download_ver);
    } else {
      using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(cs_main.getInstance.getCsAM.getCommonPath(download_name, download_ver), download_ver)) {
        www.Send();
        while (!www.isDone) {
          yield return null;
        }

        if (www.isError || www.responseCode >= 400) {
          Debug.LogError(string.Format("load plate assetbundle failed, error: {0}, response code: {1}, palte id: {2}",
            www.error, www.responseCode, id));
          error_msg = string.Format("載入失敗[{0}]/[{1}]/[{2}]\n", id, www.error, www.responseCode);
        } else {
          AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
          horseRacingMod = (GameObject)asset.LoadAsset("horse_racing_anchor");
          yield return horseRacingMod;

          showLoadingProgress(85);

          horseRacingStyle = (GameObject)asset.LoadAsset("scene_c01");
          yield return horseRacingStyle;

          showLoadingProgress(90);

          patch_music = (GameObject)asset.LoadAsset("patch_music");
          yield return patch_music;

          showLoadingProgress(100);

          cs_main.getInstance.getCsAM.initDataBuffer(id, horseRacingMod, horseRacingStyle, patch_music);
          asset.Unload(false);
        }
      }
    }

    yield return new WaitForSeconds(0.5f);
    showLoadingProgress(100);

    if (!string.IsNullOrEmpty(error_msg)) {
      ArrayList args = new ArrayList();

      args.Add((int)eMBAction.ERROR);
      args.Add((int)GStringTable.ECID.DOWNLOAD_FILE_ERROR_IN_GAME);
      args.Add(true);
      args.Add(new object[] { error_msg });
      cs_main.getInstance.getCsMM.addMessage(ePopNameType.COMMON_POP_DIALOG_MSG, args);

      TcpNet.cs_net_agent.getInstance.disconnect();
      yield return null;
    } else {
      async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

      while (!async.isDone) {
        yield return null;
      }

      yield return async;
    }
  }

  IEnumerator loadDiamondStardustAssetbundle() {
    // Loads only the UI bundles and then the scene, with no plate bundle and no initDataBuffer
    // call.
    string error_msg = string.Empty;

    while (Caching.ready == false) {
      if (GameConfig.DEBUG)
        Debug.Log("Cache is not ready");
      yield return null;
    }

    cs_g_assetbundle_manager asset_mag = cs_main.getInstance.getCsAM;
    asset_mag.clearUIAssetbundle();

    string[] ui_name = getLoadUIBundleName();

    if (ui_name == null) {
      error_msg += "未知的遊戲編號(loadSceneWithAssetbundle) [" + cs_player_self_data.getInstance.table_Info.game_id + "] ";
    } else {
      string lang = string.Empty;
      if ((cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE)
        || (cs_player_self_data.getInstance.table_Info.game_id == DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER)) {
        lang = GMethod.getLanguageFileNameWithSpecialCase();
      } else {
        lang = GMethod.getLanguageFileName();
      }

      int progress_unit = 10;
      for (int i = 0; i < ui_name.Length; ++i) {
        int ver = getLoadUIBundleVer(ui_name[i]);
        string path = getLoadUIBundlePath(ui_name[i], lang, ver);
        using (UnityWebRequest www = GMethod.LoadFromCacheOrDownload(path, ver)) {
          www.Send();

          showLoadingProgress(20 + (progress_unit * (i + 1)));

          while (!www.isDone) {
            yield return null;
          }

          if (www.isError || www.responseCode >= 400) {
            Debug.LogError(string.Format("load ui assetbundle failed, error: {0}, response Code: {1}, path: {2}",
              www.error, www.responseCode, (GameConfig.DEBUG ? path : "please open GC.debug")));
            error_msg += "[" + ui_name[i] + "] ";
          } else {
            AssetBundle asset = DownloadHandlerAssetBundle.GetContent(www);
            string assetName = "ui_name not found in asset bundle"; //assetName的初始值

            string[] names = asset.GetAllAssetNames();

            for (int j = 0; j < names.Length; ++j) {
              if (names[j].Contains(ui_name[i])) {
                assetName = names[j];
                break;
              }
            }
            GameObject obj = asset.LoadAsset(assetName) as GameObject;
            if (obj == null) {
              Debug.LogWarning(ui_name[i] + " load failed.");
            }

            yield return obj;
            asset_mag.addUIAssetbundle(ui_name[i], obj);

            asset.Unload(false);
          }
        }
      }
    }

    // No error dialog is raised here. Failed bundles are only logged above, and the scene load
    // starts whatever error_msg holds.
    async = SceneManager.LoadSceneAsync(cs_main.getInstance.getPM.scene_name);

    while (!async.isDone) {
      yield return null;
    }

    yield return async;
  }
  //---------------------------------------------------------------------------
  private void LoadXmlDataFromWWW(UnityWebRequest www, string fileName) {
    // Records the file name on cs_xml_data and passes the text to the loader that matches the
    // exact file name. Names with no case fall to default and are ignored, though the caller still
    // marks them as loaded.
    cs_xml_data.getInstance.setCurFileName = fileName;
    switch (fileName) {
    case "update.xml":
      // loadSceneWithXML passes update.xml to loadVer directly, and this case handles the same
      // name when it arrives here.
      cs_xml_data.getInstance.loadVer(www.downloadHandler.text);
      break;
    case "item.xml":
      cs_xml_data.getInstance.loadItem(www.downloadHandler.text);
      break;
    case "achievement.xml":
      cs_xml_data.getInstance.loadAch(www.downloadHandler.text);
      break;
    case "slots.xml":
      cs_xml_data.getInstance.loadSlot(www.downloadHandler.text);
      break;
    case "level.xml":
      cs_xml_data.getInstance.loadLevel(www.downloadHandler.text);
      break;
    case "vipfactor.xml":
      cs_xml_data.getInstance.loadVip(www.downloadHandler.text);
      break;
    case "string.xml":
      cs_xml_data.getInstance.loadString(www.downloadHandler.text);
      break;
    case "activity.xml":
      cs_xml_data.getInstance.loadActivity(www.downloadHandler.text);
      break;
    case "announce.xml":
      cs_xml_data.getInstance.loadAnnounce(www.downloadHandler.text);
      break;
    case "tournamentprize.xml":
      cs_xml_data.getInstance.loadTournamentPrize(www.downloadHandler.text);
      break;
    case "tournamentdata.xml":
      cs_xml_data.getInstance.loadTournamentData(www.downloadHandler.text);
      break;
    case "themes.xml":
      cs_xml_data.getInstance.loadThemes(www.downloadHandler.text);
      break;
    case "changeshow.xml":
      cs_xml_data.getInstance.loadVipChangeShow(www.downloadHandler.text);
      break;
    case "emojiutf8bytes.xml":
      cs_xml_data.getInstance.loadEmojiUtf8(www.downloadHandler.text);
      break;
    case "chatfilter.xml":
      cs_xml_data.getInstance.loadChatFilterData(www.downloadHandler.text);
      break;
    case "lotterycombo.xml":
      cs_xml_data.getInstance.loadLotteryCombo(www.downloadHandler.text);
      break;
    case "lotteryinfo.xml":
      cs_xml_data.getInstance.loadLotteryInfo(www.downloadHandler.text);
      break;
    case "promotion.xml":
      break;
    case "coinbank.xml":
      cs_xml_data.getInstance.loadCoinBank(www.downloadHandler.text);
      break;
    case "tournamentoverallprize.xml":
      cs_xml_data.getInstance.loadTournamentOverRallPrize(www.downloadHandler.text);
      break;
    case "clubsetting.xml":
      cs_xml_data.getInstance.loadClubSetting(www.downloadHandler.text);
      break;
    case "clubrankreward.xml":
      cs_xml_data.getInstance.loadClubRankReward(www.downloadHandler.text);
      break;
    case "pachislot_gameflow.xml":
      cs_xml_data.getInstance.loadPachiSlotMovieSetting(www.downloadHandler.text);
      break;
    case "pachislotLight.xml":
      cs_xml_data.getInstance.loadPachislotLightSetting(www.downloadHandler.text);
      break;
    case "pachislot_reward.xml":
      cs_xml_data.getInstance.loadPachiSlotRewardData(www.downloadHandler.text);
      break;
    case "pachislot_symbol.xml":
      cs_xml_data.getInstance.loadPachiSlotSymbolData(www.downloadHandler.text);
      break;
    case "pachislotSound.xml":
      cs_xml_data.getInstance.loadPachiSlotSoundData(www.downloadHandler.text);
      break;
    case "bingo_info.xml":
      cs_xml_data.getInstance.loadBingoGroupInfo(www.downloadHandler.text);
      break;
    case "bingoline.xml":
      cs_xml_data.getInstance.loadBingoLines(www.downloadHandler.text);
      break;
    case "bingo_item_pack.xml":
      cs_xml_data.getInstance.loadBingoItemPack(www.downloadHandler.text);
      break;
    case "bingo_prize.xml":
      cs_xml_data.getInstance.loadBingoPrize(www.downloadHandler.text);
      break;
    case "bingo_item_type.xml":
      cs_xml_data.getInstance.loadBingoItemTypeData(www.downloadHandler.text);
      break;
    case "activity_list.xml":
      cs_xml_data.getInstance.loadAllActivityBtn(www.downloadHandler.text);
      break;
    case "investmentreward.xml":
      cs_xml_data.getInstance.loadInvestmentReward(www.downloadHandler.text);
      break;
    case "scratch.xml":
      cs_xml_data.getInstance.loadScratch(www.downloadHandler.text);
      break;
    case "slot_animation_setting.xml":
      cs_xml_data.getInstance.loadSlotAnimationSetting(www.downloadHandler.text);
      break;
    case "slot_animation_play.xml":
      cs_xml_data.getInstance.loadSlotAnimationPlay(www.downloadHandler.text);
      break;
    case "lobby.xml":
      cs_xml_data.getInstance.loadLobby(www.downloadHandler.text);
      break;
    case "dayquizsetting.xml":
      cs_xml_data.getInstance.loadDailyQuest(www.downloadHandler.text);
      break;
    case "horse_data.xml":
      cs_xml_data.getInstance.loadHorseData(www.downloadHandler.text);
      break;
    case "dailyboard.xml":
      cs_xml_data.getInstance.loadDailyRank(www.downloadHandler.text);
      break;
    case "dailyboardicon.xml":
      cs_xml_data.getInstance.loadDailyRankIcon(www.downloadHandler.text);
      break;
    case "betsetting.xml":
      cs_xml_data.getInstance.loadBetSetting(www.downloadHandler.text);
      break;
    case "itemcard.xml":
      cs_xml_data.getInstance.loadItemCard(www.downloadHandler.text);
      break;
    case "wheelreward.xml":
      cs_xml_data.getInstance.loadWheelReward(www.downloadHandler.text);
      break;
    case "luckybox.xml":
      cs_xml_data.getInstance.loadLuckyBox(www.downloadHandler.text);
      break;
    default:
      break;
    }
  }
  //---------------------------------------------------------------------------
  public void changeState(int state_type) {
    // Out-of-range values are ignored, so changeState(3) or changeState(-1) leaves the current
    // state as it was.
    if (state_type < LOAD_STATE_NONE || state_type >= LOAD_STATE_NUM) {
      return;
    }

    _cur_state = state_type;
  }
  //---------------------------------------------------------------------------
  private void showLoadingProgress(int progress) {
    // Only ever raises the target: after reports of 45 and then 30, the target stays 45. Values
    // over 100 become 100.
    if (progress > 100)
      progress = 100;

    if (_max_loading_progress < progress)
      _max_loading_progress = progress;
  }
  //---------------------------------------------------------------------------
  private void updateLoadingProgress() {
    // Moves 5 points per call while below the target, so it can pass a target that is not a
    // multiple of 5: with a target of 32 it shows 30 and then 35. From 0, reaching 100 takes 20
    // frames.
    if (_cur_loading_progress < _max_loading_progress) {
      _cur_loading_progress += 5;
    }
    _cs_ngui_loading_bar.setProgress(_cur_loading_progress);
  }
  private string getXmlPathFromLanguage(string xml_name) {
    // update.xml sits at the root of the sub path, item, achievement and string use the language
    // folder, and every other file uses the common folder. For example, "lobby.xml" becomes
    // "common/setting/lobby.xml".
    string s = string.Empty;
    switch (xml_name) {
    case "update.xml":
      s = xml_name;
      break;
    case "item.xml":
    case "achievement.xml":
    case "string.xml":
      s = LANGUAGE_PATH + xml_name;
      break;
    default:
      s = COMMON_PATH + xml_name;
      break;
    }

    return s;
  }
  //---------------------------------------------------------------------------
  public string[] getLoadUIBundleName() {
    // Builds the UI bundle list for the table's game id: two base bundles, tournament extras when
    // a tournament is open, and names for each game. An unknown game id logs an error and returns
    // null.
    int nGameID = cs_player_self_data.getInstance.table_Info.game_id;
    int table = -1;
    int slotID = -1;

    int refID = 0;
    string temp = string.Empty;
    // Activity 2 uses the prefix "_scratch_" and activity 4 uses "_weekicon_", and refID is rule
    // param 1 of the activity data. For example, activity 2 with param 15 at a table whose slot id
    // is 15 adds "_scratch_15". Game branches add it only when refID matches the slot id, and the
    // lobby adds it whenever refID is above 0.
    if (cs_main.getInstance.getCsActivityManager != null) {
      cs_activity_data_xml data = null;
      switch (cs_main.getInstance.getCsActivityManager.GetActiviteID) {
      case 2: //scratch
        temp = "_scratch_";
        data = cs_main.getInstance.getCsActivityManager.GetActiviteData;
        if (data != null) {
          refID = data.getRuleParam(1); //1: table_id
        }
        break;
      case 4: //week_lottery
        temp = "_weekicon_";
        data = cs_main.getInstance.getCsActivityManager.GetActiviteData;
        if (data != null) {
          refID = data.getRuleParam(1); //1: table_id
        }
        break;
      }
    }

    List<string> ret_val = new List<string> { "_share_lang_2dui", "_in_game_2dui"};

    bool isTournamentOpen = cs_xml_data.getInstance.isTournamentOpen();

    if (isTournamentOpen) {
      ret_val.AddRange(new string[] { "_tournament_reward_2dui", "_tournament_luckystar_2dui"});
    }

    switch (nGameID) {
    case DefGameID.GAME_ID_CSROOT:
      // The lobby drops _in_game_2dui but keeps _share_lang_2dui, so the list never ends up empty.
      ret_val.Remove("_in_game_2dui");
      if (refID > 0) {
        ret_val.Add(temp + refID.ToString());
      }

      ret_val.AddRange(new string[] { "_lobby_theme", "_gift_item_2dui", "_lobby_lang_2dui", "_vip_2dui", "_coinbank_2dui", "_bingo_2dui", "_bingo_sliced_2dui", "_daily_rank", "_bonuswheel" });
      if (isTournamentOpen) {
        ret_val.AddRange(new string[] { "_world_tournament_map", "_tournament_lobby_2dui" });
      }
      break;
    case DefGameID.GAME_ID_SLOT:
    case DefGameID.GAME_ID_MATCH4:
    case DefGameID.GAME_ID_PAYLINE_MAG:
      table = (int)cs_player_self_data.getInstance.table_Info.getBetID();
      slotID = cs_xml_data.getInstance.getSlotID(table);
      if ((refID > 0) && (refID == slotID)) {
        ret_val.Add(temp + refID.ToString());
      }

      ret_val.AddRange(new string[] { "_lobby_lang_2dui", "_slot_2dui" });
      // The in-game tournament UI is added only when tournaments are open and the slot's data
      // marks it as a tournament slot.
      if (isTournamentOpen &&
        cs_xml_data.getInstance.getSlotData(slotID).getIsTournament == 1) {
        ret_val.Add("_tournament_ingame_2dui");
      }
      break;
    case DefGameID.GAME_ID_MARIO_SLOT:
      ret_val.Add("_mario_2dui");


      table = (int)cs_player_self_data.getInstance.table_Info.getBetID();
      slotID = cs_xml_data.getInstance.getSlotID(table);

      if (isTournamentOpen &&
        cs_xml_data.getInstance.getSlotData(slotID).getIsTournament == 1) {
        ret_val.Add("_tournament_ingame_2dui");
      }
      break;
    case DefGameID.GAME_ID_NINE_SQUARE:
    case DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER:
      table = (int)cs_player_self_data.getInstance.table_Info.getBetID();
      slotID = cs_xml_data.getInstance.getSlotID(table);
      string nsBillingBGAltasUiName = string.Empty;
      // Each known nine-square slot id has its own bundle name.
      if (slotID == DefNineSquareSlotID.NS_FRUIT) {
        nsBillingBGAltasUiName = "_nine_square_2dui";
      } else if (slotID == DefNineSquareSlotID.NS_MAHJONG) {
        nsBillingBGAltasUiName = "_nine_square_mahjong_2dui";
      } else if (slotID == DefNineSquareSlotID.NS_XIYOUJI) {
        nsBillingBGAltasUiName = "_nine_square_xiyouji_2dui";
      } else if (slotID == DefNineSquareSlotID.NS_PILI) {
        nsBillingBGAltasUiName = "_nine_square_pili_2dui";
      } else if (slotID == DefNineSquareSlotID.NS_LUCKYDINER) {
        nsBillingBGAltasUiName = "_nine_square_luckydiner_2dui";
      } else if (slotID == DefNineSquareSlotID.NS_SHERLOCK) {
        nsBillingBGAltasUiName = "_nine_square_sherlock_2dui";
      } else if (slotID == DefNineSquareSlotID.NS_LOYKRATHONG) {
        nsBillingBGAltasUiName = "_nine_square_loykrathong_2dui";
      }

      if ((refID > 0) && (refID == slotID)) {
        ret_val.Add(temp + refID.ToString());
      }
      ret_val.Add(nsBillingBGAltasUiName);

      if (isTournamentOpen &&
        cs_xml_data.getInstance.getSlotData(slotID).getIsTournament == 1) {
        ret_val.Add("_tournament_ingame_2dui");
      }
      break;
    // These games get only the base bundles plus the tournament extras.
    case DefGameID.GAME_ID_BLACKJACK:
    case DefGameID.GAME_ID_ROULETTE:
    case DefGameID.GAME_ID_HORSE_BET:
      break;
    case DefGameID.GAME_ID_5POKER:
      ret_val.Add("_slot_2dui");
      break;
    case DefGameID.GAME_ID_PACHI_SLOT:
      table = (int)cs_player_self_data.getInstance.table_Info.getBetID();
      slotID = cs_xml_data.getInstance.getSlotID(table);
      string pachiSlotBillingAtlasUiName = string.Empty;
      if (slotID == DefPachiSlotID.XIYU) {
        pachiSlotBillingAtlasUiName = "_pachislot_billing_atlas";
      } else if (slotID == DefPachiSlotID.PILI) {
        pachiSlotBillingAtlasUiName = "_pachislot_billing_pili";
      }

      ret_val.Add(pachiSlotBillingAtlasUiName);
      if (isTournamentOpen &&
        cs_xml_data.getInstance.getSlotData(slotID).getIsTournament == 1) {
        ret_val.Add("_tournament_ingame_2dui");
      }
      break;
    case DefGameID.GAME_ID_BINGO:
      ret_val.AddRange(new string[] { "_bingo_2dui", "_bingo_effect_2dui", "_bingo_sliced_2dui", "_bingo_helper_2dui" });

      bool isBingoTournamentOpen = false;
      // The bingo tournament UI is added only if tournaments are open and getTournamentGame(i, 1)
      // returns 1 for at least one i from 1 to 3.
      for (int i = 1; i <= 3; ++i) {
        int tournament = cs_xml_data.getInstance.getTournamentGame(i, 1);
        if (tournament == 1) {
          isBingoTournamentOpen = true;
        }
      }

      if (isTournamentOpen && isBingoTournamentOpen) {
        ret_val.AddRange(new string[] { "_tournament_lobby_2dui", "_tournament_ingame_2dui" });
      }
      break;
    case DefGameID.GAME_ID_CLASSIC:
      table = (int)cs_player_self_data.getInstance.table_Info.getBetID();
      slotID = cs_xml_data.getInstance.getSlotID(table);
      if ((refID > 0) && (refID == slotID)) {
        ret_val.Add(temp + refID.ToString());
      }

      ret_val.AddRange(new string[] { "_lobby_lang_2dui", "_slot_2dui" });
      if (slotID == DefClassicSlotID.CS_DIAMONDCLASSIC) {
        ret_val.Add("_diamondclassic");
      }
      if (isTournamentOpen && cs_xml_data.getInstance.getSlotData(slotID).getIsTournament == 1) {
        ret_val.Add("_tournament_ingame_2dui");
      }
      break;
    case DefGameID.GAME_ID_SCRATCH:
      ret_val.AddRange(new string[] { "_lobby_lang_2dui", "_scratch_lobby_2dui" });

      if (isTournamentOpen) {
        ret_val.AddRange(new string[] { "_tournament_lobby_2dui", "_tournament_ingame_2dui" });
      }
      break;
    case DefGameID.GAME_ID_HORSE:
      // GAME_ID_HORSE reads the IsTournament flag of the horse racing component from cs_main.
      if (isTournamentOpen && cs_main.getInstance.getCsHorseRacing.IsTournament) {
        ret_val.Add("_tournament_ingame_2dui");
      }
      break;
    case DefGameID.GAME_ID_DIAMOND_LIGHT:
      table = (int)cs_player_self_data.getInstance.table_Info.getBetID();
      slotID = cs_xml_data.getInstance.getSlotID(table);

      if (isTournamentOpen &&
        cs_xml_data.getInstance.getSlotData(slotID).getIsTournament == 1) {
        ret_val.Add("_tournament_ingame_2dui");
      }
      ret_val.AddRange(new string[] { "_lobby_lang_2dui", "_slot_match4_2dui", "_slot_2dui" });

      break;
    default:
      // Null makes each loader add an unknown-game text to error_msg.
      Debug.LogError("getLoadUIBundleName() 下的 GameID 不應該跑到 default");
      return null;
    }

    return ret_val.ToArray();
  }
  //---------------------------------------------------------------------------
  private string getLoadUIBundlePath(string ui_name, string lang, int ver) {
    // Names map to paths in three groups. Theme bundles use the file name from themes data on the
    // common path. The listed common bundles use "{name}.asset" on the common path. Any other name
    // is language specific as "{name}_{lang}.asset" on the language path, unless it starts with
    // _scratch or _weekicon. For example, "_slot_2dui" becomes "_slot_2dui_{lang}.asset". A theme
    // with no data returns an empty path.
    string path = string.Empty;
    switch (ui_name) {
    case "_lobby_theme":
    case "_gift_item_2dui":

      cs_themes_data_xml theme_data = cs_xml_data.getInstance.getThemesData(ui_name);
      if (theme_data != null) {
        string download_file_name = string.Format("{0}.asset", theme_data.getFileName);
        path = cs_main.getInstance.getCsAM.getCommonPath(download_file_name, ver);
      }

      break;
    case "_coinbank_2dui":
    case "_diamondclassic":
    case "_world_tournament_2dui":
    case "_world_tournament_map":
    case "_tournament_luckystar_2dui":
    case "_tournament_lobby_2dui":
    case "_tournament_ingame_2dui":
    case "_tournament_reward_2dui":
    case "_world_tournament_sliceable_2dui":
    case "_pachislot_billing_atlas":
    case "_pachislot_billing_pili":
    case "_daily_rank":
    case "_bonuswheel":
    case "_scratch_lobby_2dui":
    case "_bingo_2dui":
    case "_bingo_sliced_2dui":
    case "_bingo_effect_2dui":
    case "_bingo_helper_2dui":
    case "_luckybox_2dstyle_tourney":
      string new_file_name = string.Format("{0}.asset", ui_name);
      path = cs_main.getInstance.getCsAM.getCommonPath(new_file_name, ver);
      break;
    default:
      if ((ui_name.StartsWith("_scratch", System.StringComparison.Ordinal)) || (ui_name.StartsWith("_weekicon", System.StringComparison.Ordinal))) {
        string download_file_name = string.Format("{0}.asset", ui_name);
        path = cs_main.getInstance.getCsAM.getCommonPath(download_file_name, ver);
      } else {
        string download_file_name = string.Format("{0}_{1}.asset", ui_name, lang);
        path = cs_main.getInstance.getCsAM.getLangPath(download_file_name, lang, ver);
      }
      break;
    }
    return path;
  }
  //---------------------------------------------------------------------------
  private int getLoadUIBundleVer(string ui_name) {
    // Theme bundles take their version from themes data, or -1 when the data is missing. Every
    // other name is looked up with getVer.
    if (ui_name.Equals("_lobby_theme") || ui_name.Equals("_gift_item_2dui")) {
      cs_themes_data_xml theme_data = cs_xml_data.getInstance.getThemesData(ui_name);
      if (theme_data == null) {
        return -1;
      } else {
        return theme_data.getVer;
      }
    } else {
      return cs_xml_data.getInstance.getVer(ui_name);
    }

  }

  /// <summary>
  /// After a connect, the login is sent first. If the current game's controller has isChangeRoom
  /// set, the state machine returns to LOGIN_DATA so Update waits for the new login data and sits
  /// down again, and clearing the flag stops FixedUpdate's retry counting.
  /// </summary>
  public override void onSvrConnectSuccess() {
    if (GameConfig.DEBUG)
      Debug.Log("Loading : LOAD 切換房間");
    //emit login		
    cs_net_sender.getInstance.sendLogin();

    switch (cs_player_self_data.getInstance.table_Info.game_id) {
    case DefGameID.GAME_ID_SLOT:
    case DefGameID.GAME_ID_MATCH4:
    case DefGameID.GAME_ID_PAYLINE_MAG:
    case DefGameID.GAME_ID_DIAMOND_LIGHT:

      if (cs_main.getInstance.getCsGc.isChangeRoom) {
        // getInstance is this component while it lives, and the null check covers a call that
        // arrives after OnDestroy.
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCsGc.isChangeRoom = false;
      }
      break;
    case DefGameID.GAME_ID_MARIO_SLOT:
      if (cs_main.getInstance.getCsMc.isChangeRoom) {
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCsMc.isChangeRoom = false;
      }
      break;
    case DefGameID.GAME_ID_NINE_SQUARE:
    case DefGameID.GAME_ID_NINE_SQUARE_LUCKYDINER:
      if (cs_main.getInstance.getCsNSc.isChangeRoom) {
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCsNSc.isChangeRoom = false;
      }
      break;
    case DefGameID.GAME_ID_BLACKJACK:
      if (cs_main.getInstance.getCsBjc.isChangeRoom) {
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCsBjc.isChangeRoom = false;
      }
      break;
    case DefGameID.GAME_ID_ROULETTE:
      if (cs_main.getInstance.getCsRc.isChangeRoom) {
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCsRc.isChangeRoom = false;
      }
      break;
    case DefGameID.GAME_ID_5POKER:
      if (cs_main.getInstance.getCs5Poker.isChangeRoom) {
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCs5Poker.isChangeRoom = false;
      }
      break;
    case DefGameID.GAME_ID_PACHI_SLOT:
      if (cs_main.getInstance.getCsPachiSlot.isChangeRoom) {
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCsPachiSlot.isChangeRoom = false;
      }
      break;
    case DefGameID.GAME_ID_CLASSIC:
      if (cs_main.getInstance.getCsGc.isChangeRoom) {
        cs_load_main load = getInstance;
        if (load != null) {
          load.changeState(cs_load_main.LOAD_STATE_LOGIN_DATA);
        }
        cs_main.getInstance.getCsGc.isChangeRoom = false;
      }
      break;
    }
  }

  /// <summary>
  /// Close and error events are only logged, and only in DEBUG builds; no state changes.
  /// </summary>
  public override void onSvrConnectClose(bool is_client_drive) {
    if (GameConfig.DEBUG) {
      Debug.LogWarning("load socket Close");
    }
  }

  public override void onSvrConnectError(string error_msg) {
    if (GameConfig.DEBUG) {
      Debug.LogWarning("load socket error");
    }
  }
}

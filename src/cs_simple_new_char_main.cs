/*
 * Scene proc that routes network events to itself and moves the player into a game. Awake
 * registers it as cs_main's current proc and as the static instance, and OnDestroy clears that
 * instance. Start does one of two things. If cs_main.inGameChgTableID is -1, it joins the game
 * area using the bet id configured for slot data 7, provided the player's level is high enough.
 * Otherwise it jumps to that id and resets it. On a successful connection it sends login and then
 * runs the scene named by the proc manager's next_scene, with an action string chosen per scene.
 * Close and error events only log in debug builds.
 */
using UnityEngine;
using TcpNet;

/// <summary>
/// 載入新角色的Main
/// </summary>
public class cs_simple_new_char_main : cs_proc_base {

    private static cs_simple_new_char_main _instance = null;
	
	/// <summary>
	/// 取得實體
	/// </summary>
	public static cs_simple_new_char_main getInstance {
		get {
			if (_instance == null && GameConfig.DEBUG) {
				Debug.LogError("cs_simple_new_char_main instance == null");                
			}

			return _instance;
		}

	}

    void Awake() { 
        // Done in Awake so that connection events caused by the join in Start reach this object.
        cs_main.getInstance.getPM.objProcNow    = this;
        _instance                               = gameObject.GetComponent<cs_simple_new_char_main>();
    }

	void Start() { 
        cs_main.getInstance.getCsAudioM.playBGMusic(0);
        //從房間大廳來到遊戲
        if(cs_main.getInstance.inGameChgTableID == -1) {
                cs_main.getInstance.HandlePlayerComeInGame();
                var _objPlayer = cs_player_self_data.getInstance;
                // When slot 7 needs a higher level than the player's main level, it logs and
                // returns without joining.
                if(cs_xml_data.getInstance.getSlotData(7).getLevel > _objPlayer.full_show_info.main_level){
                    Debug.LogError("We don't have correct slot data.");
                    return;
                }
                
                int _bet_id = cs_xml_data.getInstance.getBetID(7);

                //Enter game area
                GMethod.tryJoinGameArea(_bet_id);
        } else {
            if(GameConfig.DEBUG){
                Debug.Log("競賽聽換桌:" + cs_main.getInstance.inGameChgTableID);
            }
            gotoSlot(cs_main.getInstance.inGameChgTableID);
            // Reset after use, so a later Start takes the lobby path.
            cs_main.getInstance.inGameChgTableID = -1;
        }
    }

    void OnDestroy() {
        _instance    = null;

        if (GameConfig.DEBUG) {
            Debug.Log("_simple_new_char_main was destroyed");
        }
	}

    public override void onSvrConnectSuccess() {
         if (GameConfig.DEBUG) {
             Debug.Log("從假大廳切換server : LOGIN OK");
         }
        // Login is sent before the scene switch. A next_scene not listed in the switch runs no
        // scene at all.
        cs_net_sender.getInstance.sendLogin();

        // runScene loads _Login directly, and loads _Loading for any other scene with a non-empty
        // action; several scene names share the same action string.
        switch(cs_main.getInstance.getPM.next_scene){
            case "_InGame":
            case "_InGameMario":
            case "_InGameNineSquare":
            case "_InGameMatch3":
            case "_InGamePaylineMag":
            case "_InGameClassic":
                cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
                break;

            case "_InGamePachiSlot":
                cs_main.getInstance.getPM.runScene("loadPachislotWithAssetbundle");
                break;  


            case "_InGameLottery":
                cs_main.getInstance.getPM.runScene("loadLotteryWithAssetbundle");
                break;

            case "_InGameScratch":
                cs_main.getInstance.getPM.runScene("loadScene");
                break; 

            case "_InGameHorseBet":
                cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                break;
        }
    }

    /// <summary>
    /// 連線關閉
    /// </summary>
    public override void onSvrConnectClose(bool is_client_drive) {
         if (GameConfig.DEBUG) {
             Debug.LogWarning("load socket Close");
         }
    }

    /// <summary>
    /// Response 連線錯誤
    /// </summary>
    public override void onSvrConnectError(string error_msg) {
         if (GameConfig.DEBUG) {
             Debug.LogWarning("load socket error");
         }
    }

    /// <summary>
    /// Same join as the lobby path, but with a bet id given by the caller and no level check.
    /// </summary>
    public void gotoSlot(int bet_id) {

        cs_main.getInstance.getCsAudioM.playBGMusic(0);
        //Enter game area
        GMethod.tryJoinGameArea(bet_id);
    }
	
}

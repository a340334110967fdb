/*
 * Scene process used when changing table by item card. Awake makes it the process manager's
 * current process and the static instance. Start plays background music and joins the game area
 * whose bet id is looked up for cs_main's inGameChangeTableByItemCardID. On a successful server
 * connection it sends a login and then runs a loader scene chosen by next_scene.
 */
using UnityEngine;

public class cs_itemcard_change_sence_main : cs_proc_base {

    private static cs_itemcard_change_sence_main _instance = null;
    /// <summary>
    /// Logs an error but still returns null when there is no instance, that is, before Awake or
    /// after OnDestroy.
    /// </summary>
    public static cs_itemcard_change_sence_main getInstance {
        get {
            if (_instance == null) {
                Debug.LogError("cs_itemcard_change_sence_main instance == null");
            }

            return _instance;
        }
    }



    void Awake() {

        cs_main.getInstance.getPM.objProcNow = this;
        _instance = gameObject.GetComponent<cs_itemcard_change_sence_main>();
    }

    // Use this for initialization
    void Start() {
        cs_main.getInstance.getCsAudioM.playBGMusic(0);
		int bet_id=cs_xml_data.getInstance.getBetID(cs_main.getInstance.inGameChangeTableByItemCardID);
		GMethod.tryJoinGameArea(bet_id);


    }


    void OnDestroy() {
        // Cleared so that getInstance reports null once this object is gone.
        _instance = null;
        if (GameConfig.DEBUG) {
            Debug.Log("_simple_new_char_main was destroyed");
        }
    }

	public override void onSvrConnectSuccess ()
	{
		if (GameConfig.DEBUG) {
			Debug.Log("從假大廳切換server : LOGIN OK");
		}
		cs_net_sender.getInstance.sendLogin();
		// next_scene selects the loader scene; a value not listed here starts no scene at all.
		switch (cs_main.getInstance.getPM.next_scene) {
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
		// The scratch scene uses the plain loadScene loader rather than an asset-bundle loader.
		case "_InGameScratch":
			cs_main.getInstance.getPM.runScene("loadScene");
			break;
		case "_InGameHorseBet":
			cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
			break;
		}
	}
	public override void onSvrConnectClose (bool is_client_drive)
	{
		if (GameConfig.DEBUG) {
			Debug.LogWarning("load socket Close");	}

	}
	
	public override void onSvrConnectError (string error_msg)
	{
		if (GameConfig.DEBUG) {
			Debug.LogWarning("load socket error");	}

	}

	/// <summary>
	/// Repeats the steps of Start, but with a bet id given by the caller instead of the item-card
	/// lookup.
	/// </summary>
	public void gotoSlot(int bet_id)
	{
		cs_main.getInstance.getCsAudioM.playBGMusic(0);
		
		GMethod.tryJoinGameArea(bet_id);
	}

}

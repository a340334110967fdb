/*
 * Plays the nine-square fever and full animations for the local player's seat over a dimming
 * background. V_Create instantiates the fever prefab held by the asset-bundle manager under the
 * fever anchor, and wires its controller to the full anchor and to feverAnimEnd. Game-state
 * notifies 1034 and 1033 then start the fever or full animation when the seat matches the player's
 * own. When the fever animation finishes, feverAnimEnd clears it and sends action 9 through
 * cs_net_sender_slots. fullAnimEnd, which is public, undoes the full animation.
 */
using UnityEngine;
using System.Collections;

public class cs_ngui_nineSquare_feverGet : cs_ngui_base {
    private GameObject _obj_blackBg;
    private GameObject _obj_fever;
    private GameObject _obj_overall;
    private GameObject _obj_overall_root;
    private cs_ns_fever_base _feverCrl;

    public cs_ngui_nineSquare_feverGet() : base(false, false, null) {
        _prefabName = "inGameNineSquare/panel_nineSquare_feverGet";
        _pixelPerfect = false;
        
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create() {
        _obj_fever = bindGameObject("obj_feverAnchor");
        _obj_overall_root = bindGameObject("obj_fullAnchor");
        _obj_blackBg = bindGameObject("black_bg");

        _obj_blackBg.SetActive(false);

        // Machine 85 gets a 1100-wide dimmer and, in the 1034 handler, no dimmer at all.
        int mid = cs_main.getInstance.getCsNSc.MachineID;

        if(mid == 85)
        {
            _obj_blackBg.GetComponent<UIWidget>().width = 1100;
        }


        cs_g_assetbundle_manager game = cs_main.getInstance.getCsAM;
        // _feverCrl is only assigned here, when the asset manager exists.
        if (game != null) {
            GameObject fever = (GameObject)GameObject.Instantiate(game.data_buffer.getFever);
            fever.transform.parent = _obj_fever.transform;
            fever.transform.localPosition = Vector3.zero;
            fever.transform.localScale = Vector3.one;

            _feverCrl = fever.GetComponent<cs_ns_fever_base>();
            _feverCrl.create();
            _feverCrl.init();
            _feverCrl.fullInit(_obj_overall_root);
            _feverCrl.cb_feverFinish = feverAnimEnd;
        }
        setOrder(DefNguiOrder.NINESQUARE_FEVERGET);
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
        if(suject.getSubjectKind() == SubjectKind.GAME_STATE) {
            if (notify_kind == 1034) {
                // args holds the seat id, the player index and the fever icon GameObject, in that
                // order; only the local seat reacts.
                if ((int)args[0] == cs_player_self_data.getInstance.SeatID) {
                    int mid = cs_main.getInstance.getCsNSc.MachineID;
                    if (mid == 85)
                    {
                        //特別處理ShowTime
                    }
                    else
                    {
                        _obj_blackBg.SetActive(true);
                    }
                    
                    int playerIndex = (int)args[1];
                    GameObject feverIconObj = (GameObject)args[2];
                    _feverCrl.playFever(playerIndex, feverIconObj);
                }
            }  else if(notify_kind == 1033) {
                int seatId = (int)args[0];
                if (seatId == cs_player_self_data.getInstance.SeatID) {
                    _obj_blackBg.SetActive(true);
                    int playerIndex = (int)args[1];
                    GameObject feverIconObj = (GameObject)args[2];
                    _feverCrl.playFull(playerIndex, feverIconObj);
                }
            }
        }
    }

    public void fullAnimEnd() {
        if (_obj_blackBg && _obj_blackBg.activeSelf) _obj_blackBg.SetActive(false);
        _feverCrl.clearFull();
    }

    private void feverAnimEnd() {
        // Runs as the controller's cb_feverFinish: clears the fever, lifts the dimmer and sends
        // action 9 with two zero arguments.
        _feverCrl.clear();
        _obj_blackBg.SetActive(false);
		if(GameConfig.DEBUG)
			Debug.Log("playBonusAnimationThenSend 結束準備進入下一個狀態");
		//暫時直接結束
		cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
    }

	/// <summary>
	/// Full mode shows the panel at scale 1, offset to (177, -38); normal mode scales it to 0.89 on
	/// all three axes at x and y 0. Both keep the current z.
	/// </summary>
	public void changeMode(bool isFull){
		if(isFull){
			_panelGameObj.transform.localScale = new Vector3(1,1,1);
			this._panelGameObj.transform.localPosition = new Vector3(177,-38,this._panelGameObj.transform.localPosition.z);
		}else{
			_panelGameObj.transform.localScale = new Vector3(0.89f,0.89f,0.89f);
			this._panelGameObj.transform.localPosition = new Vector3(0,0,this._panelGameObj.transform.localPosition.z);
		}
	}
}

/*
 * Runs the on-screen control panel of a pachislot machine. V_Create binds buttons, colliders and
 * sprites from the panel hierarchy. V_OnNguiWndEvent turns NGUI clicks and presses into spin,
 * hold, auto-spin, bet and pay-table calls. The game logic calls public setters to redraw digit
 * counters, lamps and icons. Whether a button is usable is held in BoxCollider.enabled flags,
 * which the handlers and continueBtnState switch between rounds; the auto-spin counters live on
 * cs_main's pachislot object. The S icons are animated through HOTween sequences, and the nested
 * Effect class clones effect templates under a target, keeps them hidden until playEffect and
 * destroys them all together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_pachislot_meau : cs_ngui_base {
	/// <summary>
	/// Registers with both observers so that V_OnNguiBridge receives their notifications; only
	/// pachislot notifications are acted on below.
	/// </summary>
	public cs_ngui_pachislot_meau():base(false, true) {
		_pixelPerfect = false;
		this.attachObesrvCb(GameStateObs.Instance);					// 遊戲狀態更動的通知
		this.attachObesrvCb(PachislotObs.Instance);					// Pachislot狀態更動的通知
	}

	#region Game_Obj
	/// <summary>
	/// Indexes into btnCollider and _sprite_Btn: slot 0 is the spin button and slots 1 to 3 are the
	/// three hold buttons.
	/// </summary>
	private enum btnTitle{
		SPIN = 0,
		ONEHOLE = 1,
		TWOHOLE = 2,
		THREEHOLE = 3
	};

	private GameObject _btn_Spin;
	private GameObject _btn_OneHold;
	private GameObject _btn_TwoHold;
	private GameObject _btn_ThreeHold;
	private GameObject _btn_Auto;
	/// <summary>
	/// Clicking it acts on the first enabled button in btnCollider order, spin first, then holds 1
	/// to 3.
	/// </summary>
	private GameObject _btnAllRun;      // 全選+auto
	private GameObject _btnBet;
	private GameObject _btnPayTable;

	private BoxCollider autoCollider;
	private BoxCollider maxBetCollider;
	private BoxCollider allRunCollider;
	private BoxCollider betCollider;
	private BoxCollider paytableCollider;

	/// <summary>
	/// Scrolling counter under Score_Title/Number; tweenGcount resets and animates it, and it sits
	/// on the same node as _sprite_BonusGCount.
	/// </summary>
	private cs_pachislot_score_texture ani_GCount;

	private GameObject[] _AT_2dGo = new GameObject[3];

	private BoxCollider[] btnCollider = new BoxCollider[4];

	private UISprite[] _sprite_Btn = new UISprite[4];
	/// <summary>
	/// Reward lamps; V_Create maps them to reward IDs 1 to 4 and 7 to 9 through dic_IconLight.
	/// </summary>
	private UISprite[] _sprite_Light = new UISprite[7];
	/// <summary>
	/// Each digit array is drawn right-aligned: the last sprite holds the last character, and
	/// unused leading sprites are disabled.
	/// </summary>
	private UISprite[] _sprite_BetNum = new UISprite[10];
	private UISprite[] _sprite_GameMoney = new UISprite[11];
	private UISprite[] _sprite_GameCount = new UISprite[6];
	private UISprite[] _sprite_SBonusCount = new UISprite[6];
	private UISprite[] _sprite_BonusCount = new UISprite[6];
	private UISprite[] _sprite_BonusGCount = new UISprite[6];

	private UISprite[] _sprite_BetIcon = new UISprite[3];
	private UISprite[] _sprite_BetLight = new UISprite[3];
	private UISprite[] _sprite_ATIcon = new UISprite[3];
	/// <summary>
	/// S icons shown on the three hold buttons; they are indexed 0 to 2 by hold position, which is
	/// also the index used by SSpin_turn and _shakeSeq.
	/// </summary>
	private UISprite[] _sprite_SIcon = new UISprite[3];

	//Text
	private UISprite _sp_auto;
	private UISprite _sp_stop;
	private UISprite _sp_bet;
	private UISprite _sp_automark;
	private UILabel _lbl_auto_count;
	private UISprite[] _sp_start = new UISprite[2];
	private UISprite[] _sp_replay = new UISprite[2];
	private UISprite[] _sp_bonus = new UISprite[2];

	private TweenColor[] _AT_2d_TweenColor = new TweenColor[3];

	#endregion
	/// <summary>
	/// Set by setBetNum and sent as the bet with every spin request this panel makes.
	/// </summary>
	private int bet_coin;			// 下注金額
	/// <summary>
	/// Hold indices whose S icon appeared, in the order they appeared; SSpin_count tracks how many
	/// entries it has, and resetSIcon clears both.
	/// </summary>
	private List<int> SSpin_turn = new List<int>();
	private int SSpin_count;		
	private int G_count;

	private bool _isOpenBet;
	public bool IsOpenBet{
		get{
			return _isOpenBet;
		}
		set{
			_isOpenBet = value;
		}
	}

	private bool isReplay;					// 得到後繼續要顯示replay
	/// <summary>
	/// Set to true once spin, all-run or auto is clicked, so the bet-lock message on
	/// Mark_Button_bet is suppressed; setBetBoxCollider(true) clears it again.
	/// </summary>
	private bool isBetMessageMark;          // 設置是否要跳訊息的機制
	/// <summary>
	/// Maps a reward ID to its lamp sprite; IDs not in the map are ignored by showIconLight.
	/// </summary>
	Dictionary<int,UISprite> dic_IconLight = new Dictionary<int, UISprite>();
	/// <summary>
	/// When true, spins call the local serverMessage instead of the network sender, and the
	/// auto-spin count is fixed at 999.
	/// </summary>
	private bool isTest = false;			// 本地測試

	private cs_pachi_light_control _lightControl;

	private Effect _effect;

	/// <summary>
	/// Every field is filled here, so the other methods depend on this having run first. It ends
	/// with initBtnState to put the panel into its idle state.
	/// </summary>
	protected override void V_Create(){
		// All effects are cloned from templates under this panel's root and parented to whichever
		// object is passed to the create methods.
		_effect = new Effect(_panelGameObj);

		_btn_Spin = this.bindGameObject("Machine_Base/Button_spin");
		_btn_OneHold = this.bindGameObject("Machine_Base/Button_1");
		_btn_TwoHold = this.bindGameObject("Machine_Base/Button_2");
		_btn_ThreeHold = this.bindGameObject("Machine_Base/Button_3");
		_btn_Auto = this.bindGameObject("Machine_Base/Button_auto");
		_btnAllRun = this.bindGameObject("Button_allRun");
		_btnBet = this.bindGameObject("Button_bet");
		_btnPayTable = this.bindGameObject("Button_PayTable");

		_AT_2dGo[0] = this.bindGameObject("AT_2dAni_L");
		_AT_2dGo[1] = this.bindGameObject("AT_2dAni_M");
		_AT_2dGo[2] = this.bindGameObject("AT_2dAni_R");

		btnCollider[(int)btnTitle.SPIN] = _btn_Spin.GetComponent<BoxCollider>();
		btnCollider[(int)btnTitle.ONEHOLE] = _btn_OneHold.GetComponent<BoxCollider>();
		btnCollider[(int)btnTitle.TWOHOLE] = _btn_TwoHold.GetComponent<BoxCollider>();
		btnCollider[(int)btnTitle.THREEHOLE] = _btn_ThreeHold.GetComponent<BoxCollider>();
		autoCollider = _btn_Auto.GetComponent<BoxCollider>();
		allRunCollider = _btnAllRun.GetComponent<BoxCollider>();
		betCollider = _btnBet.GetComponent<BoxCollider>();
		paytableCollider = _btnPayTable.GetComponent<BoxCollider>();
			
		_sprite_Btn[(int)btnTitle.SPIN] = _btn_Spin.transform.Find("Background").GetComponent<UISprite>();
		_sprite_Btn[(int)btnTitle.ONEHOLE] = _btn_OneHold.transform.Find("Background").GetComponent<UISprite>();
		_sprite_Btn[(int)btnTitle.TWOHOLE] = _btn_TwoHold.transform.Find("Background").GetComponent<UISprite>();
		_sprite_Btn[(int)btnTitle.THREEHOLE] = _btn_ThreeHold.transform.Find("Background").GetComponent<UISprite>();
		_sp_auto = _btn_Auto.transform.Find("Auto_Text").GetComponent<UISprite>();
		_sp_stop = _btn_Auto.transform.Find("Stop_Text").GetComponent<UISprite>();
		_sp_bet = _btnBet.transform.Find("Mark").GetComponent<UISprite>();
		_sp_automark = _btn_Auto.transform.Find("Mark").GetComponent<UISprite>();
		_lbl_auto_count = _btn_Auto.transform.Find("Label").GetComponent<UILabel>();

		_sprite_Light[0] = this.bindSprite("RightDown_Backplane/Reward_Light_1");
		_sprite_Light[1] = this.bindSprite("RightDown_Backplane/Reward_Light_2");
		_sprite_Light[2] = this.bindSprite("RightDown_Backplane/Reward_Light_3");
		_sprite_Light[3] = this.bindSprite("RightDown_Backplane/Reward_Light_4");
		// Light_5 and Light_6 are not bound, so array slots 4 to 6 hold lamps 7 to 9.
		_sprite_Light[4] = this.bindSprite("RightDown_Backplane/Reward_Light_7");
		_sprite_Light[5] = this.bindSprite("RightDown_Backplane/Reward_Light_8");
		_sprite_Light[6] = this.bindSprite("RightDown_Backplane/Reward_Light_9");

		for (int i = 0; i < _sprite_BetNum.Length; i++) {
			_sprite_BetNum[i] = this.bindSprite("LeftDown_Backplane/Bet_Backplane/Number/" + i);
		}
		for(int i=0; i< _sprite_GameMoney.Length;i++){
			_sprite_GameMoney[i] = this.bindSprite("Left_Backplane/GameMoney/Number/"+ i);
		}
		for(int i =0; i<_sprite_GameCount.Length;i++){
			_sprite_GameCount[i] = this.bindSprite("Left_Backplane/GameCount/Number/"+ i);
			_sprite_SBonusCount[i] = this.bindSprite("Left_Backplane/S_BonusTitle/Number/"+ i);
			_sprite_BonusCount[i] = this.bindSprite("Left_Backplane/BonusTitle/Number/"+ i);
			_sprite_BonusGCount[i] = this.bindSprite("Score_Title/Number/"+ i);
		}

		for(int i =0; i<_sprite_BetIcon.Length;i++){
			_sprite_BetIcon[i] = this.bindSprite("LeftDown_Backplane/Bet_Light_"+i);
			_sprite_BetLight[i] = this.bindSprite("LeftDown_Backplane/Bet_Light_"+ i + "/Light");
		}

		for(int i =0; i<_AT_2dGo.Length;i++){
			_sprite_ATIcon[i] = _AT_2dGo[i].transform.Find("Background").GetComponent<UISprite>();
			_AT_2d_TweenColor[i] = _AT_2dGo[i].transform.Find("Background").GetComponent<TweenColor>();
		}

		// Both this component and the _sprite_BonusGCount sprites are taken from
		// Score_Title/Number.
		ani_GCount = _panelGameObj.transform.Find("Score_Title/Number").GetComponent<cs_pachislot_score_texture>();

		_sprite_SIcon[0] = _btn_OneHold.transform.Find("S_Sprite").GetComponent<UISprite>();
		_sprite_SIcon[1] = _btn_TwoHold.transform.Find("S_Sprite").GetComponent<UISprite>();
		_sprite_SIcon[2] = _btn_ThreeHold.transform.Find("S_Sprite").GetComponent<UISprite>();

		_sp_start[0] = this.bindSprite("LeftDown_Backplane/Bet_Light_Start");
		_sp_replay[0] = this.bindSprite("LeftDown_Backplane/Bet_Light_RePlay");
		_sp_bonus[0] = this.bindSprite("LeftDown_Backplane/Bet_Light_Bonus");
		_sp_start[1] = this.bindSprite("LeftDown_Backplane/Bet_Light_Start/Light");
		_sp_replay[1] = this.bindSprite("LeftDown_Backplane/Bet_Light_RePlay/Light");
		_sp_bonus[1] = this.bindSprite("LeftDown_Backplane/Bet_Light_Bonus/Light");

		//放到字典
		dic_IconLight.Add(1,_sprite_Light[0]);
		dic_IconLight.Add(2,_sprite_Light[1]);
		dic_IconLight.Add(3,_sprite_Light[2]);
		dic_IconLight.Add(4,_sprite_Light[3]);
		dic_IconLight.Add(7,_sprite_Light[4]);
		dic_IconLight.Add(8,_sprite_Light[5]);
		dic_IconLight.Add(9,_sprite_Light[6]);

		_lightControl = this.bindGameObject("Light").GetComponent<cs_pachi_light_control>();

		initBtnState();
	}

	/// <summary>
	/// Returns true for every click and press event, whether or not a branch matched, and false for
	/// any other event type. Clicks start game actions; presses on the hold buttons take a hold at
	/// once and play the press animation.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e){
		//按下Spin
		if (e.evnetType == NguiEventType.onClick) {
			// The UIButtonColor.isEnabled check keeps a greyed-out button from starting a spin
			// even if its collider still receives the click.
			if (e.fromGameObj.Equals(_btn_Spin) && (_btn_Spin.GetComponent<UIButtonColor>().isEnabled)) {
				
				isBetMessageMark = true;       //按照左下角後解除下注鎖定

				bool moneyEnough = checkMoneyEnoughJoinGame ();
				if (moneyEnough) {
					if(!isTest){
						cs_net_sender_pachiSlot.getInstance.sendSpin (bet_coin,false,3);
					}else{
						cs_main.getInstance.getCsPachiSlot.serverMessage ();
					}
				}

				//按下全選
			} else if (e.fromGameObj.Equals (_btnAllRun)) {
				// Disabled first, so a second click cannot fire again before the round re-enables
				// it in continueBtnState.
				allRunCollider.enabled = false;

				isBetMessageMark = true;       //按照左下角後解除下注鎖定

				// Only the first enabled collider is acted on, because each branch returns. If
				// nothing is enabled, the loop ends, the all-run button stays disabled and the
				// method returns true below.
				for(int i=0;i<this.btnCollider.Length;i++){
					if(this.btnCollider[i].enabled){
						if(i==0){    //spin鍵

							bool moneyEnough = checkMoneyEnoughJoinGame ();
							if (moneyEnough) { 
								if(!isTest){
									cs_net_sender_pachiSlot.getInstance.sendSpin (bet_coin,false,3);
								}else{
									cs_main.getInstance.getCsPachiSlot.serverMessage ();
								}
							}

							return true;
						}else if(i==1){
							// All three hold colliders are switched off before the hold is taken,
							// so only one hold happens per click.
							setBtnBoxCollider(1,false);
							setBtnBoxCollider(2,false);
							setBtnBoxCollider(3,false);
							cs_pachiSlot_main.getInstance.delayBtnColor(1);
							cs_pachiSlot_main.getInstance.touchOneHold ();
							return true;
						}else  if(i==2){
							setBtnBoxCollider(1,false);
							setBtnBoxCollider(2,false);
							setBtnBoxCollider(3,false);
							cs_pachiSlot_main.getInstance.delayBtnColor(2);
							cs_pachiSlot_main.getInstance.touchTwoHold ();
							return true;
						}else if(i==3){
							setBtnBoxCollider(1,false);
							setBtnBoxCollider(2,false);
							setBtnBoxCollider(3,false);
							cs_pachiSlot_main.getInstance.delayBtnColor(3);
							cs_pachiSlot_main.getInstance.touchThreeHold ();
							return true;
						}
					}
				}

				//按下auto
			} else if (e.fromGameObj.Equals (_btn_Auto) && (_btn_Auto.GetComponent<UIButtonColor>().isEnabled)) {
				isBetMessageMark = true;       //按照左下角後解除下注鎖定

				bool moneyEnough = checkMoneyEnoughJoinGame ();
				if (moneyEnough) {
					// Flips the auto-spin switch. Starting reloads the VIP count and shows the
					// stop text; stopping reloads the count and shows the auto text.
					if (cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch == true) {
						cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch = false;
						initAutoSpinCount (false);
					} else {
						cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch = true;
						initAutoSpinCount (true);
					}

					cs_pachiSlot_main.getInstance.touchAutoSpin ();
				} 

				//開啟下注Menu
			} else if (e.fromGameObj.Equals (_btnBet) && (_btnBet.GetComponent<UIButtonColor>().isEnabled)) {
				cs_pachiSlot_main.getInstance.upBetNumber();
				//按下paytable
			} else if (e.fromGameObj.Equals (_btnPayTable) && (_btnPayTable.GetComponent<UIButtonColor>().isEnabled)) {
				cs_pachiSlot_main.getInstance.showPaytable();
			}else if((e.fromGameObj.name).Equals("Mark_Button_bet")){

				// No message is shown after a spin, all-run or auto click has locked betting for
				// the round, or while auto spin runs.
				if (isBetMessageMark) {
					return true;
				}

				if (cs_main.getInstance.getCsPachiSlot.isAutoSpin) {        //按照自動啟動下注不能按
					return true;
				}

				// Queues the message using the argument list this message queue expects: two ints
				// and a bool.
				ArrayList array = new ArrayList ();
				array.Add ((int)0);
				array.Add ((int)40052);
				array.Add ((bool)false);	
				cs_main.getInstance.getCsMM.addMessage (0, array, MsgUniqueType.NORMAL);
			}

			return true;
		} else if (e.evnetType == NguiEventType.onPress) {

			if (e.fromGameObj.Equals (_btn_Spin) && (_btn_Spin.GetComponent<UIButtonColor> ().isEnabled)) {
			} else if (e.fromGameObj.Equals (_btn_OneHold) && (_btn_OneHold.GetComponent<UIButtonColor> ().isEnabled)) {
				// Pressing any hold locks all three holds and the auto button until the round
				// restores them, then takes this hold, plays the press dip and plays the sound.
				setBtnBoxCollider (1, false);
				setBtnBoxCollider (2, false);
				setBtnBoxCollider (3, false);
				autoCollider.enabled = false;
				cs_pachiSlot_main.getInstance.touchOneHold ();
				setBtnOffset (1);
				cs_pachiSlot_main.getInstance.playSound ("au_ge_16", false);
			} else if (e.fromGameObj.Equals (_btn_TwoHold) && (_btn_TwoHold.GetComponent<UIButtonColor>().isEnabled)) {
				setBtnBoxCollider (1, false);
				setBtnBoxCollider (2, false);
				setBtnBoxCollider (3, false);
				autoCollider.enabled = false;
				cs_pachiSlot_main.getInstance.touchTwoHold ();
				setBtnOffset (2);
				cs_pachiSlot_main.getInstance.playSound ("au_ge_16", false);
			} else if (e.fromGameObj.Equals (_btn_ThreeHold) && (_btn_ThreeHold.GetComponent<UIButtonColor>().isEnabled)) {
				setBtnBoxCollider (1, false);
				setBtnBoxCollider (2, false);
				setBtnBoxCollider (3, false);
				autoCollider.enabled = false;
				cs_pachiSlot_main.getInstance.touchThreeHold ();
				setBtnOffset (3);
				cs_pachiSlot_main.getInstance.playSound ("au_ge_16", false);
			}else if(e.fromGameObj.Equals(_btnPayTable)&& (_btnPayTable.GetComponent<UIButtonColor>().isEnabled)){
			}else if(e.fromGameObj.Equals(_btn_Auto)&& (_btn_Auto.GetComponent<UIButtonColor>().isEnabled)){
			}else if(e.fromGameObj.Equals(_btnBet)&& (_btnBet.GetComponent<UIButtonColor>().isEnabled)){
			}else if((e.fromGameObj.name).Equals("Mark_Hold_1")){
				// Replays the dip only when the button shows the enabled white colour (r == 1) and
				// rests at y == 1, the position resetBtnOffset leaves it in, so press animations
				// never overlap.
				if(_sprite_Btn[1].color.r==1){
					if(_sprite_Btn[1].gameObject.transform.localPosition.y==1f){
						setBtnOffset (1);
					}
				}
			}else if((e.fromGameObj.name).Equals("Mark_Hold_2")){
				if(_sprite_Btn[2].color.r==1){
					if(_sprite_Btn[2].gameObject.transform.localPosition.y==1f){
						setBtnOffset (2);
					}
				}
			}else if((e.fromGameObj.name).Equals("Mark_Hold_3")){
				if(_sprite_Btn[3].color.r==1){
					if(_sprite_Btn[3].gameObject.transform.localPosition.y==1f){
						setBtnOffset (3);
					}
				}
			}

			return true;
		}
		return false;
	}

	protected override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
		// Only the pachislot subject is handled; game-state notifications arrive here but are
		// ignored.
		if(suject.getSubjectKind()==SubjectKind.PACHISLOT){		// slot data狀態檢查
			switch (notify_kind) {
			case 1000:{														//顯示獎勵圖形
				
				// Notify kind 1000 carries the reward ID in args[0], which is passed to the light
				// controller.
				_lightControl.Play((int)args[0]);
			}
				break;
			}
		}
	}


	protected override void V_postVisible(bool isVisible){
		this._panelGameObj.SetActive (isVisible);
	}

	protected override void V_Destroy(){
	}

	/// <summary>
	/// The hold and bet colliders start disabled, while spin, auto and all-run keep their scene
	/// state. All three bet lamps start lit, every counter shows 0 and the AT icons are hidden.
	/// </summary>
	private void initBtnState(){

		btnCollider [(int)btnTitle.ONEHOLE].enabled = false;
		btnCollider [(int)btnTitle.TWOHOLE].enabled = false;
		btnCollider [(int)btnTitle.THREEHOLE].enabled = false;
		betCollider.enabled = false;

		initAutoSpinCount (false);
		showBetLight (0, true);
		showBetLight (1, true);
		showBetLight (2, true);

		setGameMoney (0);
		setGameCount (0);
		setSBonusCount (0);
		setBonusCount (0);
		ani_GCount.init();
		setBonusGCount (0);
		this.closeATIcon();
	}

	/// <summary>
	/// Returns true on every call, so each moneyEnough branch in this class takes the enough-money
	/// path.
	/// </summary>
	private bool checkMoneyEnoughJoinGame(){
		return true;
	}

	/// <summary>
	/// The bet is stored for later spins and then drawn right-aligned. For example, with 10 sprites
	/// and a formatted string of 4 characters, characters 3 down to 0 go to sprites 9 down to 6,
	/// and sprites 0 to 5 are disabled.
	/// </summary>
	public void setBetNum(int num){
		if (GameConfig.DEBUG) {
			Debug.Log ("=====設定下注=====: " + num);
		}
		bet_coin = num;
		string str = string.Empty + num;
		// Each character of the formatted string becomes sprite "number_" plus that character, so
		// every character this formatting produces needs a matching atlas sprite.
		str = GMethod.conversionCashPoint (str, 3, "c");
		int strLeng = str.Length;
		int spriteLeng = _sprite_BetNum.Length;
		// A string longer than the sprite row is cut to its leftmost characters, so the rightmost
		// characters are the ones not drawn.
		if (strLeng > spriteLeng) {
			strLeng = spriteLeng;
		}
		for(int i= strLeng - 1 ;i>=0;i--){
			spriteLeng--;
			string stt = str.Substring(i, 1);
			_sprite_BetNum [spriteLeng].spriteName = "number_"+stt;
			_sprite_BetNum [spriteLeng].enabled = true;
		}

		for (int i = 0; i < (_sprite_BetNum.Length - strLeng); i++) {
			_sprite_BetNum [i].enabled = false;
		}
	}

	/// <summary>
	/// Loads the per-VIP-level auto-spin allowance into the game's autoSpinCount and shows it;
	/// start only chooses between the auto and stop captions.
	/// </summary>
	public void initAutoSpinCount(bool start){
		int count = 0;

		if (!isTest) {
			cs_vip_factor_data_xml temp = cs_xml_data.getInstance.getVipData (cs_player_self_data.getInstance.vip_level);
			count = temp.AutoSpinCount;
		} else {
			count = 999;
		}

		cs_main.getInstance.getCsPachiSlot.autoSpinCount = count;
		setAutoSpinCount (start, count);
	}

	public void setAutoSpinCount(bool start, int num){
		// Values outside 0 to 9999 leave the label and captions unchanged; the caller's
		// autoSpinCount is still whatever was set.
		if (num > 9999 || num<0) {
			return;
		}

		_lbl_auto_count.text = string.Empty+num;

		if (start) {
			_sp_auto.enabled = false;
			_sp_stop.enabled = true;
		} else {
			_sp_auto.enabled = true;
			_sp_stop.enabled = false;
		}
	}

	/// <summary>
	/// Uses the same right-aligned, clipped drawing as setBetNum, over 11 sprites.
	/// </summary>
	public void setGameMoney(double num){
		UISprite[] _Sprite = _sprite_GameMoney;
		string str = string.Empty + num;
		str = GMethod.conversionCashPoint (str, 3, "c");
		int strLeng = str.Length;
		int spriteLeng = _Sprite.Length;
		if (strLeng > spriteLeng) {
			strLeng = spriteLeng;
		}
		for(int i= strLeng - 1 ;i>=0;i--){
			spriteLeng--;
			string stt = str.Substring(i, 1);
			_Sprite [spriteLeng].spriteName = "number_"+stt;
			_Sprite [spriteLeng].enabled = true;
		}

		for (int i = 0; i < (_Sprite.Length - strLeng); i++) {
			_Sprite [i].enabled = false;
		}
	}

	/// <summary>
	/// The string is not clipped here. For example, 42 over 6 sprites puts '2' in slot 5 and '4' in
	/// slot 4 and disables slots 0 to 3.
	/// </summary>
	public void setGameCount(int num){
		UISprite[] _Sprite = _sprite_GameCount;
		string str = string.Empty + num;
		int strLeng = str.Length;
		int spriteLeng = _Sprite.Length;
		for(int i= strLeng - 1 ;i>=0;i--){
			spriteLeng--;
			string stt = str.Substring(i, 1);
			_Sprite [spriteLeng].spriteName = "number_"+stt;
			_Sprite [spriteLeng].enabled = true;
		}
			
		for (int i = 0; i < (_Sprite.Length-strLeng); i++) {
			_Sprite [i].enabled = false;
		}
	}

	/// <summary>
	/// Same right-aligned digit drawing as setGameCount, over the S bonus row.
	/// </summary>
	public void setSBonusCount(int num){
		UISprite[] _Sprite = _sprite_SBonusCount;
		string str = string.Empty + num;
		int strLeng = str.Length;
		int spriteLeng = _Sprite.Length;
		for(int i= strLeng - 1 ;i>=0;i--){
			spriteLeng--;
			string stt = str.Substring(i, 1);
			_Sprite [spriteLeng].spriteName = "number_"+stt;
			_Sprite [spriteLeng].enabled = true;
		}

		for (int i = 0; i < (_Sprite.Length-strLeng); i++) {
			_Sprite [i].enabled = false;
		}
	}

	/// <summary>
	/// Same right-aligned digit drawing as setGameCount, over the bonus row.
	/// </summary>
	public void setBonusCount(int num){
		UISprite[] _Sprite = _sprite_BonusCount;
		string str = string.Empty + num;
		int strLeng = str.Length;
		int spriteLeng = _Sprite.Length;
		for(int i= strLeng - 1 ;i>=0;i--){
			spriteLeng--;
			string stt = str.Substring(i, 1);
			_Sprite [spriteLeng].spriteName = "number_"+stt;
			_Sprite [spriteLeng].enabled = true;
		}

		for (int i = 0; i < (_Sprite.Length-strLeng); i++) {
			_Sprite [i].enabled = false;
		}
	}

	/// <summary>
	/// Draws the static digits on the Score_Title row that ani_GCount also animates.
	/// </summary>
	public void setBonusGCount(int num){
		UISprite[] _Sprite = _sprite_BonusGCount;
		string str = string.Empty + num;
		int strLeng = str.Length;
		int spriteLeng = _Sprite.Length;
		for(int i= strLeng - 1 ;i>=0;i--){
			spriteLeng--;
			string stt = str.Substring(i, 1);
			_Sprite [spriteLeng].spriteName = "number_"+stt;
			_Sprite [spriteLeng].enabled = true;
		}

		for (int i = 0; i < (_Sprite.Length-strLeng); i++) {
			_Sprite [i].enabled = false;
		}
	}
		
	/// <summary>
	/// The counter is reset before scrolling, so each call animates from its reset value to _gCount
	/// over _gDuartion seconds.
	/// </summary>
	public void tweenGcount(double _gCount,float _gDuartion){
		ani_GCount.resetCoin ();
		ani_GCount.playScrollTexture (_gCount,_gDuartion,true);
	}
		
	/// <summary>
	/// Called between rounds. It copies the auto switch into isAutoSpin, then either spends one
	/// auto spin and sends the next request, or gives the controls back to the player. For example,
	/// a count of 3 allows three follow-up spins that show 2, 1 and 0; the fourth call drops it to
	/// -1 and ends auto mode.
	/// </summary>
	public void continueBtnState(){

		cs_main.getInstance.getCsPachiSlot.isAutoSpin = cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch;
		if (cs_main.getInstance.getCsPachiSlot.isAutoSpin) {
			bool moneyEnough = checkMoneyEnoughJoinGame ();

			cs_main.getInstance.getCsPachiSlot.autoSpinCount--;
			int autoSpinCount = cs_main.getInstance.getCsPachiSlot.autoSpinCount;
			// A negative count means the allowance is used up. Auto mode is switched off,
			// IsContinueAutoFlag is raised, and spin, auto, all-run, pay table and bet are
			// re-enabled.
			if (autoSpinCount < 0 || !(moneyEnough)) {
				initAutoSpinCount (false);
				cs_main.getInstance.getCsPachiSlot.isAutoSpin = false;
				cs_main.getInstance.getCsPachiSlot.AutoSpinSwitch = false;
				cs_pachiSlot_main.getInstance.IsContinueAutoFlag = true;
				btnCollider[0].enabled = true;
				setBtnBoxColor(0);
				autoCollider.enabled = true;
				allRunCollider.enabled = true;
				paytableCollider.enabled = true;
				setBetBoxCollider (true);
				setBetBtnColor ();

			} else {
				// While auto continues, spin, all-run, pay table and bet stay locked so the player
				// cannot start a spin alongside it; the second sendSpin argument is true here,
				// unlike in manual spins.
				btnCollider[0].enabled = false;
				allRunCollider.enabled = false;
				isBetMessageMark = true;       //按照左下角後解除下注鎖定
				paytableCollider.enabled = false;
				setBetBoxCollider (false);
				setBetBtnColor ();
				setAutoSpinCount(true, autoSpinCount);

				if (!isTest) {
					cs_net_sender_pachiSlot.getInstance.sendSpin (bet_coin,true,3);
				}else{
					cs_main.getInstance.getCsPachiSlot.serverMessage ();
				}

			}

		} else {
			// Not in auto mode: spin, auto, all-run, pay table and bet are re-enabled, and the
			// auto count is reloaded with the auto caption.
			btnCollider[0].enabled = true;
			this.setBtnBoxColor(0);
			this.openAutoBtn();
			allRunCollider.enabled = true;
			paytableCollider.enabled = true;
			setBetBoxCollider (true);
			setBetBtnColor ();
			initAutoSpinCount (false);

		}
	}
		

	/// <summary>
	/// Locks spin, every hold, all-run and bet; the auto collider is left as it is.
	/// </summary>
	public void checkAutoEnable(){
		for (int i = 0; i < btnCollider.Length; i++) {
			btnCollider [i].enabled = false;
		}
		allRunCollider.enabled=false;
		setBetBoxCollider (false);
		setBetBtnColor ();
	}

	/// <summary>
	/// Locks auto, spin and bet before touchSpin, so the same spin cannot be started twice from
	/// this panel.
	/// </summary>
	public void checkSpinEnable(){
		autoCollider.enabled = false;
		this.setBtnBoxCollider(0,false);
		setBetBoxCollider (false);
		cs_pachiSlot_main.getInstance.touchSpin();
	}


	public void setBtnBoxCollider(int _btnID,bool _isEnable){
		this.btnCollider [_btnID].enabled = _isEnable;
	}

	public void setBtnAutoCollider(bool _isEnable){
		this.autoCollider.enabled = _isEnable;
	}

	public void setBtnAllRunCollider(bool _isEnable){
		this.allRunCollider.enabled = _isEnable;
	}

	/// <summary>
	/// True while any hold collider is enabled.
	/// </summary>
	public bool checkBtnStateIsNeedAutoCount(){
		bool needAutoCount = false;
		if (btnCollider [1].enabled || btnCollider [2].enabled || btnCollider [3].enabled) {
			needAutoCount = true;
		}
		return needAutoCount;
	}

	/// <summary>
	/// Dips the button face to y = -6 over 0.15 s; its completion callback receives _btnID and
	/// raises the face to y = 1.
	/// </summary>
	private void setBtnOffset(int _btnID){
		TweenParms parms = new TweenParms ();
		parms.Prop("localPosition", new Vector3(0,-6,0));

		parms.OnComplete(resetBtnOffset, (int)_btnID);

		HOTween.To(_sprite_Btn[_btnID].gameObject.transform, 0.15f, parms);
	}

	/// <summary>
	/// Reads the button index passed through OnComplete and settles the face at y = 1 in 0.05 s,
	/// the rest position the Mark_Hold checks look for.
	/// </summary>
	private void resetBtnOffset(TweenEvent data){
		int _btnID = (int)data.parms[0];
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(0, 1, 0));

		HOTween.To(_sprite_Btn[_btnID].gameObject.transform, 0.05f, parms);
	}


	/// <summary>
	/// The colour follows the collider: white when enabled, half grey when disabled. The Mark_Hold
	/// checks rely on red being exactly 1 for the white case.
	/// </summary>
	public void setBtnBoxColor(int _btnID){
		if (btnCollider [_btnID].enabled) {
			this._sprite_Btn [_btnID].color = new Color (1, 1, 1, 1);
		} else {
			this._sprite_Btn [_btnID].color = new Color (0.5f, 0.5f, 0.5f, 1);
		}
	}

	/// <summary>
	/// Same two colours as setBtnBoxColor, chosen by the argument instead of the collider state.
	/// </summary>
	public void setBtnBoxMarkColor(int _btnID,bool _enable){
		if (_enable) {
			this._sprite_Btn [_btnID].color = new Color (1, 1, 1, 1);
		} else {
			this._sprite_Btn [_btnID].color = new Color (0.5f, 0.5f, 0.5f, 1);
		}
	}

	/// <summary>
	/// Shows the three AT icons at full white with their colour tweens rewound and stopped;
	/// playATIcon then starts them one at a time.
	/// </summary>
	public void showATIcon(){
		for(int i =0; i<_AT_2dGo.Length;i++){
			this._sprite_ATIcon [i].color = new Color (1, 1, 1, 1);
			this._AT_2d_TweenColor [i].ResetToBeginning ();
			this._AT_2d_TweenColor [i].enabled = false;
			_AT_2dGo [i].SetActive (true);  
		}
	}

	/// <summary>
	/// Sets the tween duration before enabling it, so the run uses the new duration.
	/// </summary>
	public void playATIcon(int _which, float _duration){
		this._AT_2d_TweenColor [_which].duration = _duration;
		this._AT_2d_TweenColor [_which].enabled = true;
	}

	public void closeATIcon(){
		for(int i =0; i<_AT_2dGo.Length;i++){
			this._AT_2d_TweenColor [i].ResetToBeginning ();
			this._AT_2d_TweenColor [i].enabled = false;
			_AT_2dGo [i].SetActive (false);  
			this._sprite_ATIcon [i].color = new Color (1, 1, 1, 1);
		}
	}

	/// <summary>
	/// The E effect is cloned under the chosen AT icon and shown. After _delay seconds
	/// destoryATEffect destroys every effect in the shared list, including any S-icon effects still
	/// alive.
	/// </summary>
	public void showATEffect(int _which,float _delay){
		this._effect.createE (_AT_2dGo[_which]);
		this._effect.playEffect ();
		Sequence seq = null;
		seq = new Sequence (new SequenceParms().AutoKill (true));
		seq.AppendInterval (_delay);
		seq.AppendCallback(this.destoryATEffect);
		seq.Play();
	}

	public void destoryATEffect(){
		this._effect.destory ();
	}

	/// <summary>
	/// Every S icon gets the sprite named by the number and starts at five times its size. The
	/// sequence then calls playSIconAni for icons 0, 1 and 2, 0.15 s apart.
	/// </summary>
	public void showSIcon(int _SIcon){
		for(int i=0;i<_sprite_SIcon.Length;i++){
			_sprite_SIcon [i].spriteName = string.Empty+_SIcon;
			_sprite_SIcon [i].gameObject.transform.localScale = new Vector3 (5, 5, 1);
		}
		Sequence seq = null;
		seq = new Sequence (new SequenceParms().AutoKill (true));
		seq.AppendCallback (playSIconAni, 0);
		seq.AppendInterval(0.15f);
		seq.AppendCallback (playSIconAni, 1);
		seq.AppendInterval (0.15f);
		seq.AppendCallback (playSIconAni, 2);
		seq.AppendInterval (0.15f);
		seq.Play();
	}

	/// <summary>
	/// Tweens one icon to opaque white and back to unit scale over 0.15 s; after resetSIcon the
	/// alpha is 0, so this fades the icon in while it shrinks.
	/// </summary>
	public void playSIconAni(TweenEvent data){
		int index = (int)data.parms[0];
		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		parms1.Prop ("color", new Color (1, 1, 1, 1));
		parms1.Ease(EaseType.Linear);
		parms2.Prop ("localScale", Vector3.one);
		parms2.Ease(EaseType.Linear);
		HOTween.To (_sprite_SIcon [index], 0.15f, parms1);
		HOTween.To (_sprite_SIcon [index].gameObject.transform, 0.15f, parms2);       
	}

	/// <summary>
	/// A shown icon is recorded and the effect is chosen by how many have shown so far. A failed
	/// icon gets the D effect, which stays hidden until the fail shake ends.
	/// </summary>
	public void playSIcon(int _index,int _rewardType,bool _isShow){
		if (_isShow) {
			SSpin_turn.Add (_index);
			SSpin_count++;
			checkSIconState (SSpin_count, _rewardType);
		} else {
			_effect.createD (_sprite_SIcon [_index].gameObject);
			playSIconFail (_index);
		}
	}

	/// <summary>
	/// One hit puts a B effect, picked by reward type 6 to 9, on that icon and shakes it. Two hits
	/// swap to C effects with endless shakes on both. Three hits stop those shakes and put B and A
	/// effects on all three.
	/// </summary>
	private void checkSIconState(int _count,int _rewardType){
		if (_count == 1) {
			int index = SSpin_turn [0];

			switch (_rewardType) {
			case 6:
				_effect.createB_five (_sprite_SIcon [index].gameObject);
				break;
			case 7:
				_effect.createB_six (_sprite_SIcon [index].gameObject);
				break;
			case 8:
				_effect.createB_seven (_sprite_SIcon [index].gameObject);
				break;
			case 9:
				_effect.createB_night (_sprite_SIcon [index].gameObject);
				break;
			default:
				Debug.Log("can not find rewardType: " + _rewardType);
				break;
			}

			playSIconSuccess(index);
		} else if (_count == 2) {
			playEffectForTwo (SSpin_turn);
		} else if (_count == 3) {
				//把消失的動畫拿掉
				for (int i = 0; i < SSpin_turn.Count; i++) {
					int index = SSpin_turn [i];
						// The looping shakes from the two-hit state are killed and their slots
						// cleared before the three-hit effects start, so shake can build them anew
						// later.
						if (_shakeSeq [index] != null) {
							_shakeSeq [index].Kill ();
							_shakeSeq [index] = null;
						}
				}


				playEffectForThree (SSpin_turn,_rewardType);
		}
	}

	private void playEffectForTwo(List<int> _list_data){
		// Earlier effects are destroyed first. Each playEffect call inside the loop shows every
		// effect created so far.
		_effect.destory ();
		for(int i=0;i<_list_data.Count;i++){
			int index = _list_data [i];
			GameObject gos = _sprite_SIcon [index].gameObject;
			_effect.createC (gos);
			_effect.playEffect ();
			shake (index);
		}
	}

	private void playEffectForThree(List<int> _list_data,int _rewardType){
		// Clears the two-hit C effects. The B and A clones made here stay hidden until each icon's
		// success shake ends and finishSIconSuccess shows them.
		_effect.destory ();

		for (int i = 0; i < _list_data.Count; i++) {
			int index = _list_data [i];

			switch (_rewardType) {
			case 6:
				_effect.createB_five (_sprite_SIcon [index].gameObject);
				break;
			case 7:
				_effect.createB_six (_sprite_SIcon [index].gameObject);
				break;
			case 8:
				_effect.createB_seven (_sprite_SIcon [index].gameObject);
				break;
			case 9:
				_effect.createB_night (_sprite_SIcon [index].gameObject);
				break;
			default:
				Debug.Log("can not find rewardType: " + _rewardType);
				break;
			}

			GameObject gos = _sprite_SIcon [index].gameObject;
			_effect.createA (gos);
			playSIconSuccess (index);
		}
	}

	///
	/// shake A
	///
	private Sequence[] _shakeSeq = new Sequence[3];

	/// <summary>
	/// The sequence is cached per icon and set to loop forever (-1), so a repeat call only resumes
	/// it; it ends only when checkSIconState or resetSIcon kills it and clears the slot.
	/// </summary>
	private void shake(int _id){
		int index = _id;
		if (_shakeSeq [index] == null) {
			_shakeSeq [index] = new Sequence ( new SequenceParms().AutoKill (true));
			_shakeSeq [index].AppendCallback (playMoveLeft, index);
			_shakeSeq [index].AppendInterval(0.05f);
			_shakeSeq [index].AppendCallback (playMoveRight, index);
			_shakeSeq [index].AppendInterval(0.05f);
			_shakeSeq [index].loops = -1;
		}

		_shakeSeq [index].Play ();
	}


	/// <summary>
	/// Three left-right swings at 0.05 s each, 0.3 s in all, then every pending effect in the
	/// shared list is shown.
	/// </summary>
	private void playSIconSuccess(int _id){
		int index = _id;

		Sequence seq = null;
		seq = new Sequence (new SequenceParms().AutoKill (true));
		seq.AppendCallback (playMoveLeft,index);
		seq.AppendInterval(0.05f);
		seq.AppendCallback (playMoveRight, index);
		seq.AppendInterval (0.05f);
		seq.AppendCallback (playMoveLeft,index);
		seq.AppendInterval(0.05f);
		seq.AppendCallback (playMoveRight, index);
		seq.AppendInterval (0.05f);
		seq.AppendCallback (playMoveLeft,index);
		seq.AppendInterval(0.05f);
		seq.AppendCallback (playMoveRight, index);
		seq.AppendInterval (0.05f);
		seq.AppendCallback(finishSIconSuccess);
		seq.Play();
	}

	private void finishSIconSuccess(){
		_effect.playEffect ();
	}

	/// <summary>
	/// Same three swings as the success shake, after which finishSIcon shows the effects and greys
	/// the icon.
	/// </summary>
	private void playSIconFail(int _id){
		int index = _id;
		Sequence seq = null;
		seq = new Sequence (new SequenceParms().AutoKill (true));
		seq.AppendCallback (playMoveLeft,index);
		seq.AppendInterval(0.05f);
		seq.AppendCallback (playMoveRight, index);
		seq.AppendInterval (0.05f);
		seq.AppendCallback (playMoveLeft,index);
		seq.AppendInterval(0.05f);
		seq.AppendCallback (playMoveRight, index);
		seq.AppendInterval (0.05f);

		seq.AppendCallback (playMoveLeft,index);
		seq.AppendInterval(0.05f);
		seq.AppendCallback (playMoveRight, index);
		seq.AppendInterval (0.05f);

		seq.AppendCallback(finishSIcon, index);
		seq.Play();
	}

	/// <summary>
	/// Moves only x, to -3, keeping y and z; the 0.05 s length matches the sequence gaps, so each
	/// swing ends before the next one starts.
	/// </summary>
	private void playMoveLeft(TweenEvent data){
		int index = (int)data.parms[0];
		TweenParms parms = new TweenParms ();
		Vector3 vector3 = _sprite_SIcon [index].transform.localPosition;
		Vector3 toVector = new Vector3 (-3, vector3.y, vector3.z);
		parms.Prop ("localPosition", toVector);
		parms.Ease(EaseType.Linear);
		HOTween.To (_sprite_SIcon[index].transform, 0.05f, parms);
	}

	/// <summary>
	/// Mirror of playMoveLeft, moving x to +3.
	/// </summary>
	private void playMoveRight(TweenEvent data){
		int index = (int)data.parms[0];
		TweenParms parms = new TweenParms ();
		Vector3 vector3 = _sprite_SIcon [index].transform.localPosition;
		Vector3 toVector = new Vector3 (3, vector3.y, vector3.z);
		parms.Prop ("localPosition", toVector);
		parms.Ease(EaseType.Linear);
		HOTween.To (_sprite_SIcon[index].transform, 0.05f, parms);
	}

	/// <summary>
	/// Greys the failed icon to half intensity over 0.1 s after showing its D effect.
	/// </summary>
	private void finishSIcon(TweenEvent data){
		int index = (int)data.parms [0];
		_effect.playEffect ();
		TweenParms parms1 = new TweenParms();
		parms1.Prop ("color", new Color (0.5f, 0.5f, 0.5f, 1));
		parms1.Ease(EaseType.Linear);
		HOTween.To (_sprite_SIcon [index], 0.1f, parms1); 

	}

	/// <summary>
	/// The argument is not read. It kills every shake loop, makes all S icons transparent, clears
	/// the hit record and destroys all effects, ready for the next showSIcon.
	/// </summary>
	public void resetSIcon(int _isShow){
		for (int i = 0; i < _shakeSeq.Length; i++) {
			if (_shakeSeq [i] != null) {
				_shakeSeq [i].Kill ();
				_shakeSeq [i] = null;
			}
		}

		for(int i=0;i<_sprite_SIcon.Length;i++){
			_sprite_SIcon [i].color = new Color (1, 1, 1, 0);
		}
			
		SSpin_count = 0;
		SSpin_turn.Clear ();
		_effect.destory ();
	}


	//auto
	public void openAutoBtn(){
		autoCollider.enabled = true;
		// An alpha of 0 hides the grey mark over the auto button; closeAutoBtn uses 0.5 to dim it.
		_sp_automark.color = new Color (0.5f, 0.5f, 0.5f, 0);
	}

	public void closeAutoBtn(){
		autoCollider.enabled = false;
		_sp_automark.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	}

	//bet
	public void setBetBoxCollider(bool _enable){
			if (_enable) {
			isBetMessageMark = false;       //按照左下角後解除下注鎖定
				int state = cs_pachiSlot_main.getInstance.SERVERSTATE;
				bool switchState = ((state == 0) || (state == 1));
				if (cs_main.getInstance.getCsPachiSlot.isAutoSpin)
					switchState = false;
				betCollider.enabled = false;
			} else {
				betCollider.enabled = _enable;
			}
	}

	public void setBetOpen(){
			betCollider.enabled = true;
			setBetBtnColor ();
	}

	/// <summary>
	/// The grey mark over the bet button is transparent when the collider is enabled and 35% opaque
	/// when it is not.
	/// </summary>
	public void setBetBtnColor(){
		if (betCollider.enabled) {
			this._sp_bet.color = new Color (0.5f, 0.5f, 0.5f, 0);
		} else {
			this._sp_bet.color = new Color (0.5f, 0.5f, 0.5f, 0.35f);
		}
	}

	public void setMaxBtnVisible(bool _isEnable){
	}

	//LightGift
	public void showIconLight(int _lightID){

		// IDs without a lamp, such as 5 and 6, are ignored.
		if (!dic_IconLight.ContainsKey (_lightID)) {
			return;
		}
		// Reward 1 also arms the replay lamp, which checkReplayLight shows once and then clears.
		if (_lightID == 1) {
			isReplay=true;
		}
		UISprite lightSprite = dic_IconLight [_lightID];
		lightSprite.color=new Color(1f,1f,1f,1f);
	}

	public void resetIconLight(){
		foreach (KeyValuePair<int,UISprite> pair in dic_IconLight)
		{
			// Lamps are dimmed to half grey instead of hidden.
			pair.Value.color = new Color (0.5f, 0.5f, 0.5f, 1f);
		}
	}

	//指示燈
	public void showBetLightAni(){
		showBetLight (0, false);
		showBetLight (1, false);
		showBetLight (2, false);

		Sequence seq = null;
		seq = new Sequence (new SequenceParms().AutoKill (true));
		seq.AppendInterval (0.3f);
		seq.AppendCallback (playBetLight,0,true);
		seq.AppendInterval (0.1f);
		seq.AppendCallback (playBetLight,1,true);
		seq.AppendInterval (0.1f);
		seq.AppendCallback (playBetLight,2,true);
		seq.Play();
	}

	/// <summary>
	/// Unpacks the lamp index and the on flag passed through AppendCallback.
	/// </summary>
	private void playBetLight(TweenEvent data){
		int index = (int)data.parms[0];
		bool enable = (bool)data.parms[1];
		showBetLight (index, enable);
	}

	/// <summary>
	/// The "_2" suffix selects the lit sprite; index 0 to 2 picks the 1-, 2- or 3-bet icon, and the
	/// light underneath switches between "f_06" and "f_06_2".
	/// </summary>
	private void showBetLight(int _index,bool _enable){
		int index = _index;
		string indexText = string.Empty;
		string iconLightText = string.Empty;
		if (_enable) {
			iconLightText = "_2";
		}
		if (index == 0) {
			indexText = "f_04_1bet";
		} else if (index == 1) {
			indexText = "f_04_2bet";
		} else if (index == 2) {
			indexText = "f_04_3bet";
		}
		this._sprite_BetIcon[index].spriteName= indexText + iconLightText;
		this._sprite_BetLight [index].spriteName = "f_06" + iconLightText;

	}
		
	public void checkBonusLight(){

		int state = cs_pachiSlot_main.getInstance.SERVERSTATE;

		// Server states 5 to 8 light the bonus lamp; every other state turns it off.
		if(state==5||state==6
			||state==7||state==8){
			showBonus(true);
		}else{
			showBonus(false);
		}

	}

	/// <summary>
	/// Shows the replay lamp only if reward 1 was lit since the last call, then disarms it.
	/// </summary>
	public void checkReplayLight(){
		showReplay (isReplay);
		isReplay = false;
	}

	public void showStart(bool _show){
		if(_show){
			_sp_start[0].spriteName="f_05_start_2";
			_sp_start[1].spriteName="f_06_2";
		}else{
			_sp_start[0].spriteName="f_05_start";
			_sp_start[1].spriteName="f_06";
		}
	}

	public void showReplay(bool _show){
		if(_show){
			_sp_replay[0].spriteName="f_05_replay_2";
			_sp_replay[1].spriteName="f_06_2";
		}else{
			_sp_replay[0].spriteName="f_05_replay";
			_sp_replay[1].spriteName="f_06";
		}
	}

	public void showBonus(bool _show){
		if(_show){
			_sp_bonus[0].spriteName="f_05_bonus_2";
			_sp_bonus[1].spriteName="f_06_2";
		}else{
			_sp_bonus[0].spriteName="f_05_bonus";
			_sp_bonus[1].spriteName="f_06";
		}
	}

	public void changeMode(bool isFull){
	}


	/// <summary>
	/// One instance is shared by every effect in the panel. effect_list holds every live clone, so
	/// playEffect and destory always act on all of them together, and _goEffect only keeps the last
	/// clone made.
	/// </summary>
	class Effect{

		private GameObject parent;
		private GameObject _goEffect;
		private List<GameObject> effect_list = new List<GameObject>();

		public Effect(GameObject _parent){
			this.parent = _parent;
		}

		public void createA(GameObject _go){
			// The template is found under the panel root and cloned; the clone is parented to the
			// target, centred, renamed and left inactive until playEffect.
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_A")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = Vector3.zero;
			_goEffect.transform.localScale = new Vector3 (1.5f, 1.8f, 1);
			_goEffect.name = "Effect_A";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		public void createB_five(GameObject _go){
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_B_5")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = Vector3.zero;
			_goEffect.transform.localScale = Vector3.one;
			_goEffect.name = "Effect_B_6";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		public void createB_six(GameObject _go){
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_B_6")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = Vector3.zero;
			_goEffect.transform.localScale = Vector3.one;
			_goEffect.name = "Effect_B_7";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		public void createB_seven(GameObject _go){
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_B_7")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = Vector3.zero;
			_goEffect.transform.localScale = Vector3.one;
			_goEffect.name = "Effect_B_8";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		public void createB_night(GameObject _go){
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_B_8")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = Vector3.zero;
			_goEffect.transform.localScale = Vector3.one;
			_goEffect.name = "Effect_B_9";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		public void createC(GameObject _go){
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_C")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = Vector3.zero;
			_goEffect.transform.localScale = Vector3.one;
			_goEffect.name = "Effect_C";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		public void createD(GameObject _go){
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_D")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = new Vector3(0,0,0);
			_goEffect.transform.localScale = Vector3.one;
			_goEffect.name = "Effect_D";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		public void createE(GameObject _go){
			_goEffect = UnityEngine.Object.Instantiate(this.bindGameObject ("Effect/Effect_E")) as GameObject;
			_goEffect.transform.parent = _go.transform;
			_goEffect.transform.localPosition = new Vector3(0,0,0);
			_goEffect.transform.localScale = Vector3.one;
			_goEffect.name = "Effect_E";
			_goEffect.SetActive(false);
			effect_list.Add (_goEffect);
		}

		/// <summary>
		/// Paths are resolved relative to the panel root given to the constructor.
		/// </summary>
		private GameObject bindGameObject(string path){
			return GMethod.bindGameObject (parent, path);
		}

		public void playEffect(){
			for(int i=0;i<effect_list.Count;i++){
				effect_list [i].SetActive (true);
			}
		}

		/// <summary>
		/// Destroys every clone and empties the list, so later create calls start from an empty
		/// set.
		/// </summary>
		public void destory(){
			for(int i=0;i<effect_list.Count;i++){
				UnityEngine.Object.Destroy (effect_list [i]);
			}
			effect_list.Clear ();
		}
	}
}

/*
 * Drives the bottom menu of a classic slot screen built on NGUI. V_Create binds the prefab's
 * buttons, labels and hint objects. V_OnNguiWndEvent turns clicks, presses and drags into calls on
 * cs_classic_main and the classic controller. V_OnNguiBridge reacts to game-state notifications by
 * enabling or disabling buttons, resetting auto-spin and showing win and free-spin numbers.
 * Per-slot layout data sits in dictionaries keyed by slot id 7, 75 or 83, so the constructor must
 * get one of those ids. Auto-spin state is shared with cs_classic_control through AutoSpinSwitch
 * and autoSpinCount. Auto-skip choices are shared through the isAutoSpinSkip array of
 * cs_game_control.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public sealed class cs_ngui_classic_menu : cs_ngui_base
{
	GameObject _btn_spin = null, _btn_bet = null, _btn_linemax = null, _btn_fastSpin = null;
	//hint
	GameObject _dragHintH = null, _dragHintHArr0 = null, _dragHintHArr1 = null, _dragHintV = null;
	/// <summary>
	/// World-space x of the touch and the bet index when a press on the bet button begins; onDrag
	/// measures the drag from these values.
	/// </summary>
	float _dragStartX, _dragStartY;
	int   _dragStartVal;

	GameObject _btn_playmax = null, _btn_coin = null, _btn_fastSpinC = null;
	GameObject _btn_auto = null;
	GameObject _obj_auto_skip = null;
	FenmeRel_LongPressController _LPC = null;
	GameObject _btn_skip_big_win = null;
	GameObject _btn_skip_free_spin = null;
	GameObject _btn_skip_bonus_game = null;
	/// <summary>
	/// Four digit sprites on the auto button; index 0 is the ones digit, so the display holds at
	/// most four digits (0 to 9999).
	/// </summary>
	GameObject[] _auto_number = null;
	GameObject _btn_paytable = null;

	UILabel _label_bet = null;
	UILabel _label_line = null;
	//First Play
	GameObject _object_first_play = null;
	GameObject _object_first_auto_skip = null;
	UILabel _label_coin = null;
	UILabel _label_total = null;
	UILabel _label_win = null;

	//free spin
	GameObject _object_free_spin = null;
	GameObject _label_free_spin = null;
	UISprite _sprite_light_1 = null, _sprite_light_2 = null;

	int _count = 0;

	TweenPosition[] _tps;

	int _game_id = 0;
	int _slot_id = -1;
    /// <summary>
    /// Windowed-mode local position of the coin label, keyed by the slot id that cs_xml_data
    /// resolves from the current bet id.
    /// </summary>
    Dictionary<int, Vector3> _label_coin_exception_position = new Dictionary<int, Vector3>
    {
        { 7,  new Vector3(58,  -102, -1) },
        { 75, new Vector3(72,  -102, -1) },
        { 83, new Vector3(30,  -185, -1) },
    };
    /// <summary>
    /// Coin label position used by changeMode(true), keyed by this menu's own _slot_id.
    /// </summary>
    Dictionary<int, Vector3> _label_coin_exception_position_Full = new Dictionary<int, Vector3>
    {
        { 7,  new Vector3(258,  -77, -1) },
        { 75, new Vector3(273,  -73, -1) },
        { 83, new Vector3(258,  -77, -1) },
    };
    /// <summary>
    /// Prefab path per slot id; the constructor indexes it, so any id other than 7, 75 or 83 throws
    /// KeyNotFoundException there.
    /// </summary>
    Dictionary<int, string> _menu_map = new Dictionary<int, string>
    {
        { 7,  "inGameClassic/panel_classic_menu" },
        { 75, "inGameClassic/panel_classic_menu" },
        { 83, "inGameClassic/panel_classic_menu_diamond" },
    };
	/// <summary>
	/// Per slot, the first four values are x offsets added to auto-count digits 0 to 3, and the
	/// fifth is the shared y. Slot 83 with three digits gives x = 91-23 = 68, 61-18 = 43, 31-13 =
	/// 18, and y = 15.
	/// </summary>
	Dictionary<int, float[]> _label_auto_numeber_offset = new Dictionary<int, float[]>
	{
		{ 7,  new float[] {0F,0F,0F,0F,0F} },
		{ 75, new float[] {0F,0F,0F,0F,0F} },
		{ 83, new float[] {-23,-18,-13,0,15} },
	};

	/// <summary>
	/// Per slot, {tween duration in seconds, vertical distance} for the fast-spin button's slide in
	/// SetFastSpin.
	/// </summary>
	Dictionary<int, float[]> _fast_btn_offset = new Dictionary<int, float[]>
	{
		{ 7,  new float[] {0.2F,5} },
		{ 75, new float[] {0.2F,5} },
		{ 83, new float[] {0.05F,10} },
	};

	/// <summary>
	/// Where the auto-skip long-press panel moves to when shown in windowed mode; it starts from
	/// (193, -565, 0).
	/// </summary>
	Dictionary<int, Vector3> LPCSetMovePosition = new Dictionary<int, Vector3>
	{
		{ 7,  new Vector3(193, -65, 0) },
		{ 75, new Vector3(193, -65, 0) },
		{ 83, new Vector3(193, -155, 0) },
	};

	//fast spin
	bool _isFastSpin = false;

	cs_game_control _game_control = null;
	cs_classic_control _classic_control = null;

	/// <summary>
	/// Slots marked true append a language suffix to sprite names through _str_loc.
	/// </summary>
	Dictionary<int, bool> _is_need_loc = new Dictionary<int, bool>{
		{7, false},
		{75, false},
		{83, true},
	};
	/// <summary>
	/// Stays empty for slots that need no localization, so sprite names such as "stop" are used
	/// unchanged.
	/// </summary>
	string _str_loc = string.Empty;
	/// <summary>
	/// Reused buffer for digit positions; only x and y are ever written, so z stays 0.
	/// </summary>
	Vector3 _tempPos = Vector3.zero;

	/// <summary>
	/// Runs before V_Create. It picks the prefab and language suffix from the slot id and registers
	/// for game-state notifications that arrive in V_OnNguiBridge.
	/// </summary>
	public cs_ngui_classic_menu(int slot_id) : base(false, false)
	{
		_prefabName = _menu_map [slot_id];	
		_pixelPerfect = false;
		_slot_id = slot_id;
		if (_is_need_loc [_slot_id]) {
			// "Chinese" or "Simplified" selects the "_tw" sprite set; every other language falls
			// back to "_us".
			if (Localization.language == "Chinese" || Localization.language == "Simplified") {
				_str_loc = "_tw";
			} else {
				_str_loc = "_us";
			}
		}
		attachObesrvCb (GameStateObs.Instance);
	}
	protected override void V_Create()
	{
		_game_control = cs_main.getInstance.getCsGc;
		_classic_control = cs_main.getInstance.getCsClassic;
		_game_id = cs_player_self_data.getInstance.table_Info.game_id;
		_btn_bet = bindGameObject("menu_button_1/button_bet");
		_btn_linemax = bindGameObject("menu_button_1/button_line");
		_btn_fastSpin = bindGameObject("menu_button_1/button_fastspin");
		_dragHintH = bindGameObject ("menu_button_1/dragHintH");
		_dragHintHArr0 = bindGameObject ("menu_button_1/dragHintH/dragHintHArr0");
		_dragHintHArr1 = bindGameObject ("menu_button_1/dragHintH/dragHintHArr1");
		_dragHintV = bindGameObject ("menu_button_1/dragHintV");
		_btn_paytable = bindGameObject("menu_button_1/button_paytable");
		_btn_auto = bindGameObject ("menu_button_2/button_auto");
		_btn_skip_big_win = bindGameObject ("menu_button_2/object_auto_skip/button_skip_big_win");
		// The tick sprites start from the shared skip flags; these indices match the ones
		// SetAutoSkipFlag toggles (1 for big win, 4 for free spin, 6 for bonus).
		_btn_skip_big_win.transform.Find ("sprite_tick").gameObject.SetActive (_game_control.isAutoSpinSkip [1]);
		_btn_skip_free_spin = bindGameObject ("menu_button_2/object_auto_skip/button_skip_free_spin");
		_btn_skip_free_spin.transform.Find ("sprite_tick").gameObject.SetActive (_game_control.isAutoSpinSkip [4]);
		_btn_skip_bonus_game = bindGameObject ("menu_button_2/object_auto_skip/button_skip_bonus_game");
		_btn_skip_bonus_game.transform.Find ("sprite_tick").gameObject.SetActive (_game_control.isAutoSpinSkip [6]);
		_obj_auto_skip = bindGameObject ("menu_button_2/object_auto_skip");
		_LPC = _obj_auto_skip.GetComponent<FenmeRel_LongPressController> ();
		_LPC.SetShowCompleteCallBack( ShowFirstAutoSkipHinetComplete );
		// Parks the auto-skip panel at its hidden position; _LPC then slides it between that point
		// and the slot's shown position.
		_obj_auto_skip.transform.localPosition = new Vector3 (193, -565, 0);
		_LPC.SetMovePosition (new Vector3 (193, -565, 0), LPCSetMovePosition [_slot_id]);
		_auto_number = new GameObject[4];
		for (int i = 0; i < _auto_number.Length; i++) {
			_auto_number [i] = bindGameObject ("menu_button_2/button_auto/Number_" + i);
		}
		_btn_spin = bindGameObject("menu_button_3/button_spin");
		_label_bet = bindLabel ("menu_info/label_bet_num");
		_label_line = bindLabel ("menu_info/label_line_num");
		//First Play
		_object_first_play = bindGameObject ("menu_button_2/button_auto/FirstPlayHintAnchor");
		_object_first_auto_skip = bindGameObject ("menu_button_2/button_auto/anchor_first_auto_skip_hint");
		// A value of 1 marks a tournament machine, which changes how the first-play hint is
		// handled below.
		int _TournamentID = _classic_control.getMachineConfig.isTournament;
		// When this check returns true, the first-play hint takes priority and the auto-skip hint
		// stays hidden. On tournament machines whose "FirstTournamentSpin" pref was never set, the
		// first-play hint is hidden too.
		if (GMethod.CheckFlagPlayerPrefsJudgeSetActive ("FirstPlay",_object_first_play)) {
			_object_first_auto_skip.SetActive (false);
			if (_TournamentID == 1 && PlayerPrefs.GetInt ("FirstTournamentSpin", -1) == -1) {
				_object_first_play.SetActive (false);
			}
		} else if((_game_control.isAutoSpinSkip[8]) == true) {
			_object_first_auto_skip.SetActive (false);
		} else {
			_object_first_auto_skip.SetActive (true);
		}
		_label_coin = bindLabel ("menu_info/label_coin_num");
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID ();
		int _slotID = cs_xml_data.getInstance.getSlotID(betID);
		// The dictionary is indexed by the slot id resolved from the bet id, so that id must also
		// be 7, 75 or 83.
		_label_coin.transform.localPosition = _label_coin_exception_position [_slotID];
		_label_total = bindLabel ("menu_info/label_total_num");
		_label_win = bindLabel ("menu_info/label_win_num");
		_object_free_spin = bindGameObject("free_spin_info");
		_object_free_spin.SetActive(false);
		//free spin special ui
		_sprite_light_1 = bindSprite ("free_spin_info/Sprite(light)_1");
		_sprite_light_2 = bindSprite ("free_spin_info/Sprite(light)_2");
		_sprite_light_1.alpha = 1;
		_sprite_light_2.alpha = 0;
		_btn_linemax.SetActive(false);
		_btn_playmax = bindGameObject("menu_button_1/button_playmax");
		_btn_fastSpin.SetActive(false);
		_btn_coin = bindGameObject("menu_button_1/button_coin");
		_btn_coin.SetActive(true);
		_btn_fastSpinC = bindGameObject("menu_button_1/button_fastspin_classic");
		_btn_fastSpinC.SetActive(true);
		_label_coin.gameObject.SetActive(true);
		// Every action button starts disabled; notifications 1000 or 1002 in V_OnNguiBridge open
		// them again.
		hideAllButton();

		setOrder(DefNguiOrder.CLASSIC_MENU);
	}

	/// <summary>
	/// Handles click, press and drag. The bool result is passed back to the base class.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{ 
		// Each button branch checks UIButtonColor.isEnabled, so buttons disabled by hideAllButton
		// ignore clicks.
		if (e.evnetType == NguiEventType.onClick) {

			cs_classic_main.getInstance.getNguiTopBar.setMenuActive (false); //將功能選單關閉
			if (_object_first_auto_skip.activeSelf) {
				_object_first_auto_skip.SetActive (false);
			}
			if (e.fromGameObj.Equals (_btn_spin) && _btn_spin.GetComponent<UIButtonColor> ().isEnabled) {
				cs_classic_main.getInstance.onSpin(false, _isFastSpin);
				//First Play
				GMethod.CompleteFirstUse ("FirstPlay", _object_first_play);
			}
			else if (e.fromGameObj.Equals (_btn_bet) && _btn_bet.GetComponent<UIButtonColor> ().isEnabled) {
				cs_classic_main.getInstance.upBetNumber();
			}
			else if (e.fromGameObj.Equals (_btn_linemax) && _btn_linemax.GetComponent<UIButtonColor>().isEnabled) {
				// Max-line and play-max change the setting first and then start a spin with the
				// current fast-spin mode.
				cs_classic_main.getInstance.maxLineNumber(); 
				cs_classic_main.getInstance.onSpin(false, _isFastSpin);
			}
			else if (e.fromGameObj.Equals (_btn_fastSpin) && _btn_fastSpin.GetComponent<UIButtonColor> ().isEnabled) {
				SetFastSpin(!_isFastSpin);
			}
			else if (e.fromGameObj.Equals (_btn_fastSpinC) && _btn_fastSpinC.GetComponent<UIButtonColor> ().isEnabled) {
				SetFastSpin(!_isFastSpin);
			}
			else if (e.fromGameObj.Equals (_btn_playmax) && _btn_playmax.GetComponent<UIButtonColor>().isEnabled) {
				cs_classic_main.getInstance.upCoinNumber(true);
				cs_classic_main.getInstance.onSpin(false, _isFastSpin);
			}
			else if (e.fromGameObj.Equals (_btn_coin) && _btn_coin.GetComponent<UIButtonColor>().isEnabled) {
				cs_classic_main.getInstance.upCoinNumber(false);
			}
			else if (e.fromGameObj.Equals (_btn_paytable) && _btn_paytable.GetComponent<UIButtonColor>().isEnabled) {
				cs_classic_main.getInstance.showPaytable();
			}
			else if (e.fromGameObj.Equals (_btn_auto) && _btn_auto.GetComponent<UIButtonColor>().isEnabled) {
				// The long-press controller decides whether the auto button may act as a click, so
				// a press that opened the skip panel is not also treated as a toggle.
				if (_LPC.CheckDependButtonCanClick ()) {
					if (_classic_control != null) {
						// Starting needs auto off and a positive remaining count. Any other state
						// stops auto and resets the count display.
						if (_classic_control.AutoSpinSwitch == false && _classic_control.autoSpinCount > 0) {
							// Reloads the VIP count into the controller and shows the stop sprite
							// before the switch is turned on.
							initAutoSpinCount (true);
							_classic_control.AutoSpinSwitch = true;
							_classic_control.AutoSpinTimer = 0;
							// If a spin is already running, only the switch is set; isAutoSpin is
							// set straight away only when idle.
							if (!_classic_control.isSpin) {
								_classic_control.isAutoSpin = true;
							}


							//First Play
							GMethod.CompleteFirstUse ("FirstPlay", _object_first_play);
						} else {
							_classic_control.AutoSpinSwitch = false;
							initAutoSpinCount (false);
						}
					} 
				}
			}
			else if (e.fromGameObj.Equals (_btn_skip_big_win)) {
				SetAutoSkipFlag (4, _btn_skip_big_win);
				return true;
			}
			else if (e.fromGameObj.Equals (_btn_skip_bonus_game)) {
				SetAutoSkipFlag (6, _btn_skip_bonus_game);
				return true;
			}
			else if (e.fromGameObj.Equals (_btn_skip_free_spin)) {
				SetAutoSkipFlag (5, _btn_skip_free_spin);
				return true;
			}

			// if Click any button, miss auto skip long press panel
			if (_LPC.IsShowPanel) {
				_LPC.HidePanel ();
			}

			return true;
		} 
		else if (e.evnetType == NguiEventType.onPress) {
			// e.value is true on press and false on release.
			if ((bool)e.value) {
				// While a drag hint is already showing, a second press is ignored and reported as
				// not handled.
				if (_dragHintH.activeSelf || _dragHintV.activeSelf) {
					return false;
				}

				if (e.fromGameObj.Equals (_btn_bet)) {
					_dragHintH.transform.localPosition = e.fromGameObj.transform.localPosition;
					_dragStartX = UICamera.currentCamera.ScreenToWorldPoint (UICamera.currentTouch.pos).x;
					_dragStartVal = cs_classic_main.getInstance.Current_bet_index; 
					((TweenAlpha)_dragHintHArr0.GetComponent<TweenAlpha> ()).enabled = true;
					((TweenAlpha)_dragHintHArr1.GetComponent<TweenAlpha> ()).enabled = true;
					_dragHintH.SetActive ((bool)e.value);
				} else if (e.fromGameObj.Equals (_btn_auto)) {
					if (_classic_control != null && _classic_control.AutoSpinSwitch == false) {
						_LPC.StartLongPressCount ();
					}
				}
			}
			else if (e.fromGameObj.Equals (_btn_bet)) {
				// On release the arrow sprites' alpha drops to 0 and the hint hides, which also
				// ends drag handling because onDrag needs the hint active.
				_dragHintHArr0.GetComponent<UISprite> ().color = new Color (_dragHintHArr0.GetComponent<UISprite> ().color.r, _dragHintHArr0.GetComponent<UISprite> ().color.g, _dragHintHArr0.GetComponent<UISprite> ().color.b, 0);
				_dragHintHArr1.GetComponent<UISprite> ().color = new Color (_dragHintHArr0.GetComponent<UISprite> ().color.r, _dragHintHArr0.GetComponent<UISprite> ().color.g, _dragHintHArr0.GetComponent<UISprite> ().color.b, 0);
				_dragHintH.SetActive ((bool)e.value);
			} else if (e.fromGameObj.Equals (_btn_auto)) {
				if (_classic_control != null && _classic_control.AutoSpinSwitch == false) {
					_LPC.StopLongPressCount ();
				}
			}
			// Reports the press as handled and the release as not handled.
			return (bool)e.value;
		}
		else if (e.evnetType == NguiEventType.onDrag) {
			if (e.fromGameObj.Equals (_btn_bet) && _dragHintH.activeSelf) {
				// Each 0.121012 world units of horizontal drag moves the bet by one step. Starting
				// at index 3, a drag of +0.3 gives floor(2.48) = 2, so index 5. A drag of -0.05
				// gives floor(-0.41) = -1, so index 2. Results below 0 are clamped to 0.
				int newBetInx = _dragStartVal + Mathf.FloorToInt ((UICamera.currentCamera.ScreenToWorldPoint (UICamera.currentTouch.pos).x - _dragStartX) / 0.121012f);
				if (newBetInx < 0)
					newBetInx = 0;
				// goBetNumber is called only when the index really changes, not on every drag
				// event.
				if (newBetInx != cs_classic_main.getInstance.Current_bet_index)
					cs_classic_main.getInstance.goBetNumber (newBetInx);
			}

		}

		return false;
	}

	/// <summary>
	/// Reacts to game-state notifications by kind. Most kinds carry a seat id in args[0] and act
	/// only when it is the local player's seat.
	/// </summary>
	protected override void V_OnNguiBridge (Subject suject, int notify_kind, System.Collections.ArrayList args)
	{
		if (suject.getSubjectKind () == SubjectKind.GAME_STATE) {
			switch(notify_kind)
			{
			case 999:
				if ((int)args[0] == cs_player_self_data.getInstance.SeatID)
				{
					double cashValue = (double)args[1];
					this.setWinNum(cashValue);
				}
				break;
			case 1000:
				// Kind 1000 disables everything, then opens the spin button and the five setting
				// buttons again, turns auto-spin off and restores the full VIP count display.
				hideAllButton();
				this.openSelectButton(true, new GameObject[]{_btn_bet, _btn_coin, _btn_playmax, _btn_paytable, _btn_fastSpinC});
				_classic_control.AutoSpinSwitch = false;
				initAutoSpinCount (false);
				break;
			case 1001:
				int data_start = (int)args[0];
				if (data_start == cs_player_self_data.getInstance.SeatID) {
					hideAllButton ();
					// For kind 1001, args[1] says whether the count should be shown and args[2] is
					// the remaining count; a count of 0 or less also turns auto off.
					bool start = (bool)args[1];
					if (start) {
						int count = (int)args[2];
						if (count <= 0) {
							_classic_control.AutoSpinSwitch = false;
						}
						setAutoSpinCount (true, count);
					}
				}
				break;
			case 1002:
				// Kind 1002 re-enables the buttons like 1000 but leaves AutoSpinSwitch as it is.
				hideAllButton();
				this.openSelectButton(true, new GameObject[]{_btn_bet, _btn_coin, _btn_playmax, _btn_paytable, _btn_fastSpinC});
				initAutoSpinCount(false);
				break;
			case 1003:
				int a = (int)args[0];
				if (a == cs_player_self_data.getInstance.SeatID) {
					this.setFreeSpinNum((int)args[1]);
					_object_free_spin.SetActive (true);
				}
				break;
			case 1004:
				int b = (int)args[0];
				if (b == cs_player_self_data.getInstance.SeatID) {
					_object_free_spin.SetActive (false);
				}
				break;
			case 1007:
			case 1008:
			case 1009:
				int c = (int)args[0];
				if (c == cs_player_self_data.getInstance.SeatID) {
					// For kinds 1007 to 1009, auto-spin is reset only if it is already off or its
					// count is used up; a running auto-spin with count left continues.
					if (!_classic_control.AutoSpinSwitch || _classic_control.autoSpinCount <= 0) {
						_classic_control.AutoSpinSwitch = false;
						initAutoSpinCount (false);
					}
				}
				break;
			}
		} 
	}

	protected override void V_postVisible (bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy ()
	{
	}
		
	public void setLineNum(int num) {
		_label_line.text = "" + num;
	}

	public void setCoinNum(int num) {
		_label_coin.text = "" + num;
	}

	public void setBetNum(int num) {
		// Shows the amount through GMethod.conversionCashPoint with the arguments 3 and ",".
		_label_bet.text = GMethod.conversionCashPoint ((double)num, 3, ",");
	}

	public void setTotalNum(int num) {
		_label_total.text = GMethod.conversionCashPoint ((double)num, 3, ",");
	}

	public void setWinNum(double num, bool callByGamble = false) {
		// The win label animates toward the new value through its cs_scroll_value component;
		// callByGamble is not read.
		_label_win.GetComponent<cs_scroll_value> ().PlayScrollValue (num);
	}


	/// <summary>
	/// Resets the remaining auto-spin count to the total for the player's VIP level, in both the
	/// controller and the display. start picks the stop sprite or the auto sprite.
	/// </summary>
	public void initAutoSpinCount (bool start)
	{
		//controller
		int totalCount = cs_xml_data.getInstance.getVipData (cs_player_self_data.getInstance.vip_level).AutoSpinCount;
		_classic_control.autoSpinCount = totalCount;
		this.setAutoSpinCount (start, totalCount);
	}

	//設定次數顯示
	public void setAutoSpinCount(bool start, int num) {
		// Values outside 0 to 9999 cannot fit the four digit sprites, so the display is left
		// unchanged.
		if (num > 9999 || num < 0)
			return;

		List<int> nums = new List<int>();

		int int_number = num;
		int counter = 0;
		// Splits the number into digits, ones first. The do-while makes 0 still show one digit;
		// 250 gives [0, 5, 2] with counter 3.
		do
		{
			nums.Add(int_number % 10);
			int_number /= 10;
			counter++;
		} while (int_number != 0);

		for (int i = 0; i < _auto_number.Length; i++) {
			_auto_number[i].SetActive(false);
		}

		for (int i = 0; i < counter; i++)
		{
			// Digit sprites are named "auto" plus the digit, so the atlas needs auto0 to auto9.
			_auto_number[i].GetComponent<UISprite>().spriteName = "auto" + nums[i];
			_auto_number[i].SetActive(true);
		}
		UISprite atLabel = _btn_auto.transform.Find ("Label").GetComponent<UISprite>();
		if (start)
			atLabel.spriteName = "stop"+_str_loc;
		else
			atLabel.spriteName	= "auto100"+_str_loc;
		atLabel.MakePixelPerfect ();

		//做偏移
		float pos_0 = _label_auto_numeber_offset [_slot_id] [0]; 
		float pos_1 = _label_auto_numeber_offset [_slot_id] [1]; 
		float pos_2 = _label_auto_numeber_offset [_slot_id] [2]; 
		float pos_3 = _label_auto_numeber_offset [_slot_id] [3]; 
		float pos_y = _label_auto_numeber_offset [_slot_id] [4]; 

		// The flag chooses between slot-specific layout with offsets and one shared layout that
		// ignores the slot tables.
		if (!GameConfig.AUTO_STYLE_ALL_CHANGE) {

			//params
			for (int i = 0; i < _auto_number.Length; i++) 
			{
				// Resets scale for one to three digits; the four-digit case below shrinks the
				// digits again.
				_auto_number [i].transform.localScale = Vector3.one;
			}

			//typical
			switch (counter) {
			case 1:
				setAutoNumPosition (0, 61 + pos_0,pos_y);
				break;
			case 2:
				setAutoNumPosition (0, 73 + pos_0,pos_y);
				setAutoNumPosition (1, 43 + pos_1,pos_y);
				break;
			case 3:
				// Digit 0 gets the largest x, so the ones digit sits rightmost; with zero offsets,
				// 250 is placed at x 91, 61, 31.
				setAutoNumPosition (0, 91 + pos_0,pos_y);
				setAutoNumPosition (1, 61 + pos_1,pos_y);
				setAutoNumPosition (2, 31 + pos_2,pos_y);
				break;
			case 4:
				UIWidget _autoLebel = _btn_auto.transform.Find ("Label").GetComponent<UIWidget>();
				int _autoLebelWidth = 100;
				float _numberScale = 0.88f;
				// Slot 83 uses fixed positions, narrower digits (0.85) and a 86-wide label moved
				// to x -85.5, and ignores the x offsets.
				if (_slot_id == 83) {
					_numberScale = 0.85f;
					_autoLebelWidth = 86;
					atLabel.gameObject.transform.localPosition = new Vector3 (-85.5f, pos_y, 0);

					setAutoNumPosition (0, 70, pos_y);
					setAutoNumPosition (1, 50, pos_y);
					setAutoNumPosition (2, 30, pos_y);
					setAutoNumPosition (3, 10, pos_y);
				} else {
					setAutoNumPosition (0, 91.5f + pos_0, pos_y);
					setAutoNumPosition (1, 65f + pos_1, pos_y);
					setAutoNumPosition (2, 38.5f + pos_2, pos_y);
					setAutoNumPosition (3, 12f + pos_3, pos_y);
				}
				_autoLebel.SetDimensions (_autoLebelWidth, _autoLebel.height);



				for (int i = 0; i < _auto_number.Length; i++) 
				{
					_auto_number [i].transform.localScale = new Vector3 (_numberScale, 1, 1);
				}

				break;
			}
		} else {
			// This layout uses 0.88 scale and a 100-wide label for every digit count, with y fixed
			// at 0.
			for (int i = 0; i < _auto_number.Length; i++) 
			{
				_auto_number [i].transform.localScale = new Vector3 (0.88f, 1, 1);
			}

			UIWidget _autoLebel = _btn_auto.transform.Find ("Label").GetComponent<UIWidget>();
			_autoLebel.SetDimensions (100, _autoLebel.height);

			switch (counter) 
			{
			case 1:
				setAutoNumPosition (0, 53.5f, 0);
				break;
			case 2:
				setAutoNumPosition (0, 65, 0);
				setAutoNumPosition (1, 38.5f, 0);
				break;
			case 3:
				setAutoNumPosition (0, 80, 0);
				setAutoNumPosition (1, 53.5f, 0);
				setAutoNumPosition (2, 27, 0);
				break;
			case 4:
				setAutoNumPosition (0, 91.5f, 0);
				setAutoNumPosition (1, 65f, 0);
				setAutoNumPosition (2, 38.5f, 0);
				setAutoNumPosition (3, 12f, 0);
				break;
			}
		}
	}

	/// <summary>
	/// Moves one digit sprite. posY defaults to 0, and z is always 0 because _tempPos.z is never
	/// set.
	/// </summary>
	private void setAutoNumPosition(int index, float posX, float posY = 0)
	{
		_tempPos.x = posX;
		_tempPos.y = posY;
		_auto_number[index].transform.localPosition = _tempPos;
	}

	/// <summary>
	/// Rebuilds the free-spin number each time. The previous container is destroyed and a new child
	/// of the free-spin panel is made at (-30, 290, 0) for createNumber to fill.
	/// </summary>
	public void setFreeSpinNum(int num) {
		if (_label_free_spin != null) {
			GameObject.Destroy (_label_free_spin);
			_label_free_spin = null;
		}
		_label_free_spin = new GameObject ();
		_label_free_spin.transform.parent = _object_free_spin.transform;
		_label_free_spin.transform.localScale = Vector3.one;
		_label_free_spin.transform.localPosition = new Vector3 (-30, 290, 0);
		createNumber ("freespin", num, 5, _label_free_spin, 2);
	}
		
	//將選到的button打開
	public void openSelectButton(bool spin_btn, GameObject[] btn_buf) {
		_btn_spin.SetActive (spin_btn);
		//NGUI Enabled
		for (int i = 0; i < btn_buf.Length; i++) {
			UIButton[] uib = btn_buf [i].GetComponents<UIButton>();
			if (uib.Length > 0) {
				uib [0].isEnabled = true;
			} else {
				btn_buf [i].SetActive (true);
			}
		}
	}

	//先隱藏全部的button
	public void hideAllButton() {
		//spin
		_btn_spin.SetActive (false);
		//array
		GameObject[] btn_buf = null;
		// The same five buttons that the 1000 and 1002 notifications reopen through
		// openSelectButton.
		btn_buf = new GameObject[]{_btn_bet, _btn_coin, _btn_playmax, _btn_paytable, _btn_fastSpinC};
		//NGUI Enabled
		for (int i = 0; i < btn_buf.Length; i++) {
			UIButton[] uib = btn_buf [i].GetComponents<UIButton>();
			if (uib.Length > 0) {
				uib [0].isEnabled = false;
			} else {
				btn_buf [i].SetActive (false);
			}
		}
		//關掉HINT
		_dragHintHArr0.GetComponent<UISprite> ().color = new Color (_dragHintHArr0.GetComponent<UISprite> ().color.r, _dragHintHArr0.GetComponent<UISprite> ().color.g, _dragHintHArr0.GetComponent<UISprite> ().color.b, 0);
		_dragHintHArr1.GetComponent<UISprite> ().color = new Color (_dragHintHArr0.GetComponent<UISprite> ().color.r, _dragHintHArr0.GetComponent<UISprite> ().color.g, _dragHintHArr0.GetComponent<UISprite> ().color.b, 0);
		_dragHintH.SetActive (false);
		_dragHintV.SetActive (false);
	}

	/// <summary>
	/// Switches between full and windowed layouts by moving the bound groups, resizing the auto
	/// button's collider and background, and re-aiming the auto-skip panel. The groups are looked
	/// up again on every call.
	/// </summary>
	public void changeMode(bool isFull) {
		GameObject _infoObj = bindGameObject("menu_info");
		GameObject _menu1 = bindGameObject("menu_button_1");
		GameObject _menu2 = bindGameObject("menu_button_2");
		GameObject _menu3 = bindGameObject("menu_button_3");
		if (isFull) {
			_infoObj.transform.localPosition = new Vector3 (10,-115,0);
			_infoObj.transform.Find("label_coin_num").localPosition = _label_coin_exception_position_Full[_slot_id];
			// In full mode menu_button_1 is not deactivated but moved to y -1000, out of view.
			_menu1.transform.localPosition = new Vector3 (0,-1000f,0);
			_menu2.transform.localPosition = new Vector3 (295,-25,0);
			_menu3.transform.localPosition = new Vector3 (150,-65,0);
			_dragHintV.transform.localScale = new Vector3 (1.206f, 1.206f, 1);
			BoxCollider _auto_collider = _btn_auto.GetComponent<BoxCollider>();
			_auto_collider.size = new Vector3 (321, 71, 1);
			GameObject _autoObjBG = _btn_auto.transform.Find("Background").gameObject;
			_autoObjBG.GetComponent<UIWidget>().SetDimensions(321,71);
			_LPC.SetMovePosition (new Vector3 (193, -565, 0), new Vector3 (193, -155, 0));
			_object_free_spin.transform.localPosition = new Vector3 (170, 0, 0);
		} else {
			_infoObj.transform.localPosition = new Vector3 (0,0,0);
			_infoObj.transform.Find("label_coin_num").localPosition = _label_coin_exception_position[_slot_id];
			_menu1.transform.localPosition = new Vector3 (0,0,0);
			_menu2.transform.localPosition = new Vector3 (0,0,0);
			_menu3.transform.localPosition = new Vector3 (0,0,0);
			_dragHintV.transform.localScale = Vector3.one;
			BoxCollider _auto_collider = _btn_auto.GetComponent<BoxCollider>();
			_auto_collider.size = new Vector3 (242, 112, 0);
			GameObject _autoObjBG = _btn_auto.transform.Find("Background").gameObject;
			_autoObjBG.GetComponent<UIWidget>().SetDimensions(242,112);
			// Windowed mode uses the target (193, -65, 0) here for every slot, while V_Create
			// takes it from LPCSetMovePosition.
			_LPC.SetMovePosition (new Vector3 (193, -565, 0), new Vector3 (193, -65, 0));
			_object_free_spin.transform.localPosition = new Vector3 (0, 0, 0);
		}
	}

	/// <summary>
	/// Sets the mode and slides the classic fast-spin button from its current position. It moves
	/// down by the slot distance when turned on and up when turned off, so the button returns only
	/// when calls alternate. For slot 83 the slide is 10 units over 0.05 seconds.
	/// </summary>
	public void SetFastSpin(bool isFastSpin) {
		_isFastSpin = isFastSpin;
			//Fast move offset
			GameObject btnFastSpin = _btn_fastSpinC;
			Vector3 btnFastSpinPos = btnFastSpin.transform.localPosition;
			float _a = _fast_btn_offset [_slot_id] [0];
			float _b = _fast_btn_offset [_slot_id] [1];
			TweenPosition.Begin (btnFastSpin.gameObject, _a, isFastSpin ? new Vector3 (btnFastSpinPos.x, btnFastSpinPos.y - _b, btnFastSpinPos.z) : new Vector3 (btnFastSpinPos.x, btnFastSpinPos.y + _b, btnFastSpinPos.z));
			UISprite _btnFastSpinLabel = btnFastSpin.transform.Find ("Label").GetComponent<UISprite> ();
			// The sprite shows the action the next tap will take: "FASTSPIN_off" while fast spin
			// is on, plus the language suffix.
			_btnFastSpinLabel.spriteName = isFastSpin ? "FASTSPIN_off" : "FASTSPIN_on";
			_btnFastSpinLabel.spriteName += _str_loc;
			if(GameConfig.DEBUG)
				Debug.Log ("_btn_fastSpin = " + _isFastSpin);
		// The mode is also copied to the controller; onSpin calls in this class pass _isFastSpin
		// directly as well.
		if (_classic_control != null) {
			_classic_control.isFastSpin = _isFastSpin;
		}
	}

	/// <summary>
	/// Registered with the long-press controller in V_Create. It acts only the first time: it sets
	/// flag 8, hides the hint and reports to the server once.
	/// </summary>
	public void ShowFirstAutoSkipHinetComplete(){
		if (_game_control.isAutoSpinSkip[8] == false) {
			_game_control.isAutoSpinSkip [8] = true;
			_object_first_auto_skip.SetActive (false);
			cs_net_sender.getInstance.sendClientAction(42, 7, 1);
		}
	}

	/// <summary>
	/// Maps a skip option to the shared flags and toggles them. 4 toggles index 1, 5 toggles index
	/// 4, and 6 toggles 6, 7 and 5 together from index 6's old value. The tick and the value sent
	/// over the network both follow the new state.
	/// </summary>
	private void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
	{
		GameObject gObj_tick = gObj.transform.Find ("sprite_tick").gameObject;

		bool preBool = false;
		switch (defExFlag) 
		{
		case 4:
			preBool = _game_control.isAutoSpinSkip [1];
			_game_control.isAutoSpinSkip [1] = !preBool;
			break;
		case 6:
			preBool = _game_control.isAutoSpinSkip [6];
			_game_control.isAutoSpinSkip [6] = !preBool;
			_game_control.isAutoSpinSkip [7] = !preBool;
			_game_control.isAutoSpinSkip [5] = !preBool;
			break;
		case 5:
			preBool = _game_control.isAutoSpinSkip [4];
			_game_control.isAutoSpinSkip [4] = !preBool;
			break;
		}
		gObj_tick.SetActive (!preBool);
		cs_net_sender.getInstance.sendClientAction (42, (int)defExFlag, (!preBool) ? 1 : 0);
	}
}

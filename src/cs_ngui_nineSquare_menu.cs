using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Control panel of the nine-square slot: spin, stop, the three column holds, auto spin, fast spin,
/// gamble, bet and paytable buttons, the bet/line/total/win labels, the free spin count and the fever
/// (bell and star) counts. It follows the nine-square game state through GameStateObs: a spin of this
/// seat leaves only stop and the holds usable, idle gives the spin buttons back, a gamble decision
/// opens the gamble button. The diamond stardust menu builds on it.
/// </summary>
public class cs_ngui_nineSquare_menu : cs_ngui_base
{
	/// <summary>
	/// GameStateSubject kinds the panels of the nine-square family follow.
	/// </summary>
	public enum gameStateKind
	{
		STATE_GET_WIN = GameStateSubject.NotifyKind_SpinFinish,
		STATE_RETURN_OK_SPIN = GameStateSubject.NotifyKind_Idle,
		STATE_RETURN_AUTO_SPIN = GameStateSubject.NotifyKind_Spin,
		STATE_RETURN_OK_GAMBLE = GameStateSubject.NotifyKind_Gamble,
		STATE_FREESPIN_COUNT = GameStateSubject.NotifyKind_FreeSpin,
		STATE_FREESPIN_OVER = GameStateSubject.NotifyKind_FreeSpinEnd,
		STATE_SHOW_RESULT_START_ANIME = GameStateSubject.NotifyKind_BonusGame,
		STATE_COLUMN_STOP = GameStateSubject.NotifyKind_ColumnStop,
		STATE_ADD_COMBO_BAR = GameStateSubject.NotifyKind_Match4SetComboUI_Add,
		STATE_SHOW_COMBO_ICON = GameStateSubject.NotifyKind_Match4SetComboUI,
		STATE_ADD_COMBO_COUNT = GameStateSubject.NotifyKind_Match4ShowComboUI,
		STATE_SHOW_COMBO_FINISH = GameStateSubject.NotifyKind_Match4FreeSpinEnd,
		STATE_SERVER_COMBO_BUNUS_END = GameStateSubject.NotifyKind_Match4Winning,
		// Kinds without a GameStateSubject constant take the next free numbers after 1098.
		GAMMIC_TYPE_ND = 1099,
		GAMMIC_TYPE_GAMBLE_HISTORY = 1100,
		STATE_IS_SHOWED_WIN = 1101,
		STATE_BIG_WIN_FINISH = 1102,
	}

	GameObject _btn_spin;
	GameObject _btn_spinStop;
	GameObject _btn_fastSpin;
	GameObject _btn_auto;
	GameObject[] _auto_number;
	GameObject _btn_gamble;
	GameObject _btn_bet;
	GameObject _btn_paytable;
	GameObject[] _btn_hold;

	UILabel _label_bet;
	UILabel _label_line;
	UILabel _label_total;
	UILabel _label_win;
	UILabel _label_bell;
	UILabel _label_star;

	GameObject _object_free_spin;
	GameObject _label_free_spin;
	GameObject _fever_info;
	GameObject _total_score_multi;

	bool _isFastSpin = false;

	public cs_ngui_nineSquare_menu()
	{
		_prefabName = "inGameNineSquare/panel_nineSquare_menu";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_btn_spin = bindGameObject("menu_button_4/button_spin");
		_btn_spinStop = bindGameObject("menu_button_4/button_spinStop");
		_btn_auto = bindGameObject("menu_button_2/button_auto");
		_btn_fastSpin = bindGameObject("menu_button_1/button_fastspin");
		_btn_gamble = bindGameObject("menu_button_1/button_gamble");
		_btn_bet = bindGameObject("menu_button_1/button_bet");
		_btn_paytable = bindGameObject("menu_button_1/button_paytable");

		_btn_hold = new GameObject[3];
		for (int i = 0; i < _btn_hold.Length; i++)
		{
			_btn_hold[i] = bindGameObject("menu_button_3/button_hold_" + (i + 1));
		}

		_auto_number = new GameObject[4];
		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i] = bindGameObject("menu_button_2/button_auto/Number_" + i);
		}

		_label_bet = bindLabel("menu_info/label_bet_num");
		_label_line = bindLabel("menu_info/label_line_num");
		_label_total = bindLabel("menu_info/label_total_num");
		_label_win = bindLabel("menu_info/label_win_num");

		_fever_info = bindGameObject("fever_info");
		_label_bell = bindLabel("fever_info/label_bell_num");
		_label_star = bindLabel("fever_info/label_star_num");

		_object_free_spin = bindGameObject("free_spin_info");
		_object_free_spin.SetActive(false);

		// Until the first idle notice only spin, bet and paytable can be used.
		hideAllButton();
		openSelectButton(true, new GameObject[] { _btn_bet, _btn_paytable });

		base.setOrder(DefNguiOrder.NINESQUARE_MENU);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			cs_nineSquare_control control = cs_main.getInstance.getCsNSc;

			if (e.fromGameObj.Equals(_btn_spin))
			{
				if (_btn_spin.GetComponent<UIButton>().isEnabled)
					cs_nineSquare_main.getInstance.onSpin(false);
			}
			else if (e.fromGameObj.Equals(_btn_spinStop))
			{
				if (_btn_spinStop.GetComponent<UIButton>().isEnabled)
					cs_nineSquare_main.getInstance.sendAction_stopSpin();
			}
			else if (e.fromGameObj.Equals(_btn_auto))
			{
				if (_btn_auto.GetComponent<UIButton>().isEnabled)
				{
					// The first click switches auto spin on (it starts at once unless a spin is
					// running); a click while it is on switches it off.
					if (!control.AutoSpinSwitch && control.autoSpinCount > 0)
					{
						initAutoSpinCount(true);
						control.AutoSpinSwitch = true;
						control.AutoSpinTimer = 0;
						if (!control.isSpin)
						{
							control.isAutoSpin = true;
						}
					}
					else
					{
						control.AutoSpinSwitch = false;
						initAutoSpinCount(false);
					}
				}
			}
			else if (e.fromGameObj.Equals(_btn_fastSpin))
			{
				if (_btn_fastSpin.GetComponent<UIButton>().isEnabled)
					SetFastSpin(!_isFastSpin);
			}
			else if (e.fromGameObj.Equals(_btn_gamble))
			{
				if (_btn_gamble.GetComponent<UIButton>().isEnabled && cs_net_sender.getInstance.isNetConnected())
					cs_net_sender_slots.getInstance.sendAction(DefSlot.SLOTS_ACT_TYPE_ENTER_GAMBLE, 0, 0);
			}
			else if (e.fromGameObj.Equals(_btn_bet))
			{
				if (_btn_bet.GetComponent<UIButton>().isEnabled)
					cs_nineSquare_main.getInstance.upBetNumber();
			}
			else if (e.fromGameObj.Equals(_btn_paytable))
			{
				if (_btn_paytable.GetComponent<UIButton>().isEnabled)
					cs_nineSquare_main.getInstance.showPaytable();
			}
			else
			{
				for (int i = 0; i < _btn_hold.Length; i++)
				{
					if (e.fromGameObj.Equals(_btn_hold[i]))
					{
						if (_btn_hold[i].GetComponent<UIButton>().isEnabled)
							cs_nineSquare_main.getInstance.setdAction_stopColumn(i + 1);
						break;
					}
				}
			}
		}
		else if (e.evnetType == NguiEventType.onPress)
		{
			GameObject[] pressButtons = new GameObject[] { _btn_auto, _btn_gamble, _btn_bet, _btn_paytable };
			for (int i = 0; i < pressButtons.Length; i++)
			{
				if (e.fromGameObj.Equals(pressButtons[i]) && pressButtons[i].GetComponent<UIButton>().isEnabled)
				{
					SetPress(pressButtons[i], (bool)e.value);
				}
			}
			return (bool)e.value;
		}
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
		{
			return;
		}

		int selfSeat = cs_player_self_data.getInstance.SeatID;
		cs_nineSquare_control control = cs_main.getInstance.getCsNSc;

		switch (notify_kind)
		{
			case (int)gameStateKind.STATE_RETURN_AUTO_SPIN:
				// A spin of this seat: only stop and the column holds can be used until idle.
				if ((int)args[0] == selfSeat)
				{
					hideAllButton();
					_btn_spinStop.SetActive(true);
					openSelectButton(false, _btn_hold);
					if ((bool)args[1])
					{
						setAutoSpinCount(true, (int)args[2]);
					}
					setWinNum(0);
				}
				break;

			case (int)gameStateKind.STATE_COLUMN_STOP:
				// A stopped column can no longer be held.
				if ((int)args[0] == selfSeat)
				{
					int column = (int)args[1];
					if (column >= 1 && column <= _btn_hold.Length)
					{
						_btn_hold[column - 1].GetComponent<UIButton>().isEnabled = false;
					}
				}
				break;

			case (int)gameStateKind.STATE_RETURN_OK_SPIN:
				// Idle: the spin buttons come back; the nine-square control adds the fever counts
				// (bell, star).
				hideAllButton();
				openSelectButton(true, new GameObject[] { _btn_bet, _btn_paytable });
				if (!control.AutoSpinSwitch || control.autoSpinCount <= 0)
				{
					control.AutoSpinSwitch = false;
					initAutoSpinCount(false);
				}
				if (args != null && args.Count >= 2)
				{
					setBellAndStarCount((int)args[1], (int)args[0]);
				}
				break;

			case (int)gameStateKind.STATE_RETURN_OK_GAMBLE:
				// The win may be gambled: the gamble button joins the spin buttons.
				hideAllButton();
				openSelectButton(true, new GameObject[] { _btn_bet, _btn_paytable, _btn_gamble });
				initAutoSpinCount(false);
				break;

			case (int)gameStateKind.STATE_FREESPIN_COUNT:
				if ((int)args[0] == selfSeat)
				{
					setFreeSpinNum((int)args[1]);
					_object_free_spin.SetActive(true);
				}
				break;

			case (int)gameStateKind.STATE_FREESPIN_OVER:
				if ((int)args[0] == selfSeat)
				{
					_object_free_spin.SetActive(false);
				}
				break;

			case NotifyEvent.HANG_SEAT_SLOT_STOP:
				// The win of this seat's spin (seat, win, bells, stars), sent as its nine cells land.
				if ((int)args[0] == selfSeat)
				{
					setWinNum((double)args[1]);
				}
				break;
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	public void setLineNum(int num)
	{
		_label_line.text = num.ToString();
	}

	public virtual void setBetNum(int num)
	{
		_label_bet.text = GMethod.conversionCashPoint(num, 3, ",");
	}

	public virtual void setTotalNum(int num)
	{
		_label_total.text = GMethod.conversionCashPoint(num, 3, ",");
	}

	public void setWinNum(double num)
	{
		_label_win.text = GMethod.conversionCashPoint(num, 3, ",");
	}

	/// <summary>
	/// The fever counts of this seat: stars and bells collected towards a fever.
	/// </summary>
	public void setBellAndStarCount(int star, int bell)
	{
		_label_star.text = star.ToString();
		_label_bell.text = bell.ToString();
	}

	/// <summary>
	/// Puts the fever symbols of the machine's plate beside the fever counts.
	/// </summary>
	public void setFeverIcon(GameObject plate)
	{
		if (plate == null)
		{
			return;
		}
		GameObject icon = (GameObject)GameObject.Instantiate(plate);
		icon.transform.parent = _fever_info.transform;
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// The free-game panel's win multiplier shown while a free game pays a multiple of the win.
	/// </summary>
	public void addTotalScoreMulti(GameObject go)
	{
		_total_score_multi = go;
		_total_score_multi.SetActive(false);
	}

	/// <summary>
	/// Shows the multiplied win (fromScore x multi = toScore) on the free-game panel, or hides it.
	/// </summary>
	public void showTotalScoreMulti(bool show, double fromScore = 0, double toScore = 0, int multi = 1)
	{
		if (_total_score_multi == null)
		{
			return;
		}
		_total_score_multi.SetActive(show);
		if (!show)
		{
			return;
		}
		Transform score = _total_score_multi.transform.Find("score");
		if (score != null)
		{
			score.GetComponent<UILabel>().text = GMethod.conversionCashPoint(fromScore, 3, ",") + " x " + multi;
		}
		setWinNum(toScore);
	}

	public virtual void setFreeSpinNum(int num)
	{
		if (_label_free_spin != null)
		{
			GameObject.Destroy(_label_free_spin);
			_label_free_spin = null;
		}
		_label_free_spin = new GameObject();
		_label_free_spin.transform.parent = _object_free_spin.transform;
		_label_free_spin.transform.localScale = Vector3.one;
		_label_free_spin.transform.localPosition = Vector3.zero;
		createNumber("freespin", num, 5, _label_free_spin, 2);
	}

	/// <summary>
	/// Spin is shown or hidden; each listed button is enabled, or shown when it has no UIButton.
	/// </summary>
	public virtual void openSelectButton(bool spin_btn, GameObject[] btn_buf)
	{
		_btn_spin.SetActive(spin_btn);
		for (int i = 0; i < btn_buf.Length; i++)
		{
			UIButton[] btns = btn_buf[i].GetComponents<UIButton>();
			if (btns.Length > 0)
				btns[0].isEnabled = true;
			else
				btn_buf[i].SetActive(true);
		}
	}

	public virtual void hideAllButton()
	{
		_btn_spin.SetActive(false);
		_btn_spinStop.SetActive(false);

		// Fast spin stays usable during a spin (the reels take it up at once).
		List<GameObject> hideObjs = new List<GameObject>() { _btn_bet, _btn_gamble, _btn_paytable };
		hideObjs.AddRange(_btn_hold);
		for (int i = 0; i < hideObjs.Count; i++)
		{
			UIButton[] btns = hideObjs[i].GetComponents<UIButton>();
			if (btns.Length > 0)
				btns[0].isEnabled = false;
			else
				hideObjs[i].SetActive(false);
		}
	}

	public virtual void initAutoSpinCount(bool start)
	{
		cs_vip_factor_data_xml vipData = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
		this.setAutoSpinCount(start, vipData.AutoSpinCount);
	}

	/// <summary>
	/// Shows the auto spin count (0 to 9999) on the auto button's digit sprites, ones digit first.
	/// </summary>
	public virtual void setAutoSpinCount(bool start, int num)
	{
		if (num > 9999 || num < 0)
			return;

		List<int> numBuf = new List<int>();
		int temp = num;
		do
		{
			numBuf.Add(temp % 10);
			temp /= 10;
		} while (temp != 0);

		for (int i = 0; i < _auto_number.Length; i++)
		{
			_auto_number[i].SetActive(i < numBuf.Count);
			if (i < numBuf.Count)
			{
				_auto_number[i].GetComponent<UISprite>().spriteName = "ninesquare_auto_" + numBuf[i];
			}
		}

		UISprite sprBtn = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
		sprBtn.spriteName = start ? "word_btn_6_2" : "word_btn_6_1";
	}

	/// <summary>
	/// Swaps a button background's "_1"/"_2" sprite, or moves its label 13 down while pressed.
	/// </summary>
	public virtual void SetPress(GameObject btn, bool isPress)
	{
		UIButton[] btn_list = btn.GetComponents<UIButton>();
		for (int j = 0; j < btn_list.Length; j++)
		{
			GameObject target = btn_list[j].tweenTarget;
			if (target == null)
			{
				return;
			}
			if (target.name.Equals("Background"))
			{
				UISprite btnBg = target.GetComponent<UISprite>();
				string val = btnBg.spriteName;
				btnBg.spriteName = val.Substring(0, val.Length - 2) + (isPress ? "_2" : "_1");
			}
			else if (target.name.Equals("Label"))
			{
				if (isPress)
					target.transform.localPosition -= new Vector3(0, 13, 0);
				else
					target.transform.localPosition += new Vector3(0, 13, 0);
			}
		}
	}

	public virtual void SetFastSpin(bool isFastSpin)
	{
		_isFastSpin = isFastSpin;
		UISprite btnLabel = _btn_fastSpin.transform.Find("Label").GetComponent<UISprite>();
		btnLabel.spriteName = _isFastSpin ? "word_btn_5" : "word_btn_4";
		cs_nineSquare_main.getInstance.changeFastSpinEnable(_isFastSpin);
	}

	public virtual void ShowFirstAutoSkipHinetComplete()
	{
	}

	/// <summary>
	/// Full layout moves the bet buttons off screen; normal layout puts them back.
	/// </summary>
	public virtual void changeMode(bool isFull)
	{
		GameObject menu1 = bindGameObject("menu_button_1");
		menu1.transform.localPosition = isFull ? new Vector3(0, -1000, 0) : Vector3.zero;
	}
}

/*
 * Runs a classic reel slot grid in Unity. It builds a width-by-height grid of plate objects and
 * spins them column by column toward the symbols in a cs_slots_result_data. Once every plate has
 * reported through stop, it picks a win presentation. The presentation hands off through two
 * pieces of shared state: the _animation_name and _run_prize_animation pair, which Update turns
 * into a coroutine, and the _state and _state_frame countdown, which delays the big, mega and
 * jackpot coin shows. bindSlotPrizeManager must run before initPlate or runSlot, and bindLineLayer
 * before any line-light method. Spin and stop actions go to the server only when this seat is the
 * local player's.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using UnityEngine;


public class cs_classic_manager : MonoBehaviour
{
	/// <summary>
	/// Signature of the one-shot handler that runSlot picks and afterStop calls with the result
	/// once every plate has stopped.
	/// </summary>
	public delegate void spinEndCallback(cs_slots_result_data spin_result);
	protected spinEndCallback _spinEndCallback;

	// slots服務
	protected int _seat_id = -1;

	/// <summary>
	/// Set to null at the start of runSlot and assigned only after the plates have their targets.
	/// spinPlatePlane, afterStop, isBigWin and the coin coroutines all read it.
	/// </summary>
	protected cs_slots_result_data _slots_result_data;
	protected bool _is_free_spin;
	/// <summary>
	/// Cell count, width times height. It is set in initPlate.
	/// </summary>
	protected int MAX_PLATE;

	/// <summary>
	/// Local position of the plate at column 0, row 0. OFF_X and OFF_Y are the step per column and
	/// per row.
	/// </summary>
	public float OP_X = -1;
	public float OP_Y = -1;

	public float OFF_X = -1;
	public float OFF_Y = -1;

	public int _width = -1;
	public int _height = -1;

	/// <summary>
	/// One row step past the last row. Awake derives it from the inspector values.
	/// </summary>
	[HideInInspector]
	public float FINAL_Y = -1;

	[HideInInspector]
	public float READY_Y = -1;

	protected GameObject _slot_line_layer;
	protected GameObject _slot_prize_manager;

	protected cs_classic_prize_manager _cs_classic_prize_manager;
	protected cs_slot_line_layer _cs_slot_line_layer;

	protected GameObject[] _classic_plate;

	/// <summary>
	/// Maps a grid index to a plate slot. initPlate fills it with 0 to 8, so the grid index
	/// i*_height+j must stay below 9.
	/// </summary>
	protected int[] _plate_id;

	protected int[] _prize_line;
	protected PrizeInfo[][] _prize_plate_info;
	/// <summary>
	/// One-frame trigger. Update clears it and starts the coroutine named by _animation_name.
	/// </summary>
	protected bool _run_prize_animation;
	protected bool _run_icon_animation;
	protected string _animation_name = string.Empty;

	/// <summary>
	/// Number of plates that have stopped in the current spin. afterStop sets it back to 0.
	/// </summary>
	protected int _stop_conut;

	/// <summary>
	/// Win-show state that Update polls. Values 2, 5 and 3 count frames in _state_frame before
	/// starting a coin coroutine.
	/// </summary>
	protected int _state;
	protected int _state_frame;

	protected int _slot_id = -1;

	/// <summary>
	/// Sound names keyed by slot id and indexed by SLOT_EFFECT_SOUND. An empty entry makes
	/// playSound_reelStop skip the reel-stop sound. A _slot_id with no key here makes the
	/// dictionary lookup throw.
	/// </summary>
	private Dictionary<int, string[]> _slot_effect_sound = new Dictionary<int, string[]>
		{
			{(int)XXX_SOUND.SLOT_CLASSIC_SLOT_CLASSIC, new string[]
				{"slot_stop","slot_classic_win"}},
			{(int)XXX_SOUND.SLOT_JQH_SLOT_JQH, new string[]
				{string.Empty, "slot_win"}}
		};

	public int seatID
	{
		get { return _seat_id; }
		set { _seat_id = value; }
	}

	/// <summary>
	/// Fetches the component on the first call and caches it. _slot_prize_manager must already be
	/// set by bindSlotPrizeManager.
	/// </summary>
	protected cs_classic_prize_manager getCsSlotPrizeManager()
	{
		if (_cs_classic_prize_manager == null)
		{
			_cs_classic_prize_manager = _slot_prize_manager.GetComponent (typeof(cs_classic_prize_manager)) as cs_classic_prize_manager;
		}
		return _cs_classic_prize_manager;
	}

	protected cs_slot_line_layer getCsSlotLineLayer()
	{
		if (_cs_slot_line_layer == null)
		{
			_cs_slot_line_layer = _slot_line_layer.GetComponent (typeof(cs_slot_line_layer)) as cs_slot_line_layer;
		}
		return _cs_slot_line_layer;
	}

	/// <summary>
	/// _seat_id starts at -1, so before seatID is assigned this matches only if the local player's
	/// seat is also -1.
	/// </summary>
	public bool isPlayer()
	{
		return _seat_id == cs_player_self_data.getInstance.SeatID ? true : false;
	}

	//bind物件
	//LINE背板
	public void bindLineLayer(string name)
	{
		// Setting transform.parent keeps the world pose, so the next two lines copy the prefab's
		// local scale and position back onto the copy.
		GameObject s = (GameObject)ResourcesBundleLoader.Load(name);
		this._slot_line_layer = (GameObject)GameObject.Instantiate (s);
		this._slot_line_layer.transform.parent = this.gameObject.transform;
		this._slot_line_layer.transform.localScale = s.transform.localScale;
		this._slot_line_layer.transform.localPosition = s.transform.localPosition;
	}

	public void bindSlotPrizeManager()
	{
		this._slot_prize_manager = this.transform.Find("slot_prize_manager").gameObject;
	}

	/// <summary>
	/// Reads the slot id for the current bet, then creates one plate per cell, column by column.
	/// Each plate gets its start frame and, for indexes below 9, an entry in the prize manager's
	/// position list. For example, with a height of 3, column 1 and row 2 give index 5, placed at
	/// OP_X+OFF_X and OP_Y+2*OFF_Y.
	/// </summary>
	public virtual void initPlate(GameObject obj, int[] start_frame)
	{
		
		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID ();
		_slot_id = cs_xml_data.getInstance.getSlotID (bet_id);

		cs_changeshow_data_xml cs_boss_data = cs_xml_data.getInstance.getVipChangeShowData ("slot_id", _slot_id);

		this.MAX_PLATE = this._width * this._height;
		this._classic_plate = new GameObject[this.MAX_PLATE];
		this._plate_id = new int[9]{ 0, 1, 2, 3, 4, 5, 6, 7, 8 };

		for (int i = 0; i < this._width; ++i)
		{
			for (int j = 0; j < this._height; ++j)
			{
				float x = OP_X + OFF_X * i;
				float y = OP_Y + OFF_Y * j;
				GameObject cs_plate = (GameObject)GameObject.Instantiate (obj);
				cs_plate.AddComponent<cs_classic_plate> ();
				cs_plate.transform.parent = this.gameObject.transform;
				cs_plate.transform.localScale = new Vector3 (1f, 1f, 1f);
				cs_plate.transform.localPosition = new Vector3 (x, y, 0f);
				cs_plate.transform.name = "plate_" + _plate_id [i * this._height + j];
				// Passes the column number to the plate.
				cs_plate.GetComponent<cs_classic_plate> ().addCycleNum (i);
				this._classic_plate [_plate_id [i * this._height + j]] = cs_plate;
				PackedSprite fsl = cs_plate.GetComponent<PackedSprite> ();
				if (_plate_id [i * this._height + j] < 9)
				{
					int num = start_frame [_plate_id [i * this._height + j]];
					// Folds symbol ids above 3 down by 3, so start frame 5 shows frame 2. runSlot
					// applies the same fold to the final symbols.
					num = num <= 3 ? num : num - 3;
					fsl.SetFrame ("slot", num);
				}

				//產生位置(不包含人偶)
				if (_plate_id [i * this._height + j] < 9)
				{
					// Adds positions in creation order, which matches plate index order.
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(x,y,0f));
				}
			}
		}
	}

	protected void Awake()
	{
		// For example, with OP_Y 100, OFF_Y -50 and a height of 3, FINAL_Y is -50. The inspector
		// values are read here, before initPlate runs.
		this.FINAL_Y = OP_Y + OFF_Y * this._height;
		this.READY_Y = OP_Y;
	}

	protected void Start()
	{
	}

	protected virtual void Update()
	{
		// Clearing the flag first means the named coroutine starts once.
		// playFullClassicPrizeAnimation sets the flag again at its end and so repeats itself.
		if (this._run_prize_animation)
		{
			this._run_prize_animation = false;
			StartCoroutine(this._animation_name);
		}

		switch (this._state)
		{
			case 2:
				//連線動畫播一定時間後才播big win
				if (_state_frame < 100)
				{
					_state_frame++;
					if (_state_frame >= 100)
					{
						if (GameConfig.DEBUG)
							Debug.Log ("顯示 big win");
						StartCoroutine (this.playBigWinCoin (isPlayer()));
					}
				}
				break;
			case 5:
				if (_state_frame < 100)
				{
					_state_frame++;
					if (_state_frame >= 100)
					{
						if (GameConfig.DEBUG)
							Debug.Log ("顯示 mega win");
						StartCoroutine (this.playMegaWinCoin (isPlayer()));
					}
				}
				break;
			case 3:
				// The jackpot branch waits only 15 frames instead of 100.
				if (this._state_frame < 15)
				{
					this._state_frame++;
					if (this._state_frame >= 15)
					{
						if (GameConfig.DEBUG)
							Debug.Log ("顯示 Jackpot");
						StartCoroutine (this.playJackpotCoin (isPlayer()));
					}
				}
				break;
		}
	}

	/// <summary>
	/// Starts every plate in column i (grid indexes i*_height to i*_height+_height-1), then waits
	/// 0.15 s before the next column, so the columns start in a staggered cascade.
	/// </summary>
	protected virtual IEnumerator spinPlatePlane()
	{
		bool fastSpin = _slots_result_data.fastspin;
		for (int i = 0; i < _width; ++i)
		{
			for (int j = i * _height; j < _height + i * _height; ++j)
			{
				cs_classic_plate plate = this._classic_plate [_plate_id [j]].GetComponent<cs_classic_plate> ();

				plate.Spin (fastSpin, false);
			}
			yield return new WaitForSeconds (0.15f);
		}
	}

	/// <summary>
	/// Runs only for the local player. It checks grid indexes 1, 4 and 7, which with a height of 3
	/// are the middle cell of each column. If none of those cells holds a wild, the coroutine ends
	/// here without sending SLOT_STOP.
	/// </summary>
	IEnumerator playClassicWildPrizeAnimation()
	{
		this._run_icon_animation = false;
		if (!isPlayer ())
			yield break;
		bool _isFullScreen = cs_classic_main.getInstance.isFullScreen ();
		
		cs_ngui_message_wild_win wild_win = new cs_ngui_message_wild_win (_isFullScreen);
		List<int> _wild_ID = new List<int> ();
		for (int i = 1; i < 9; i += 3) {
			if (_slots_result_data.source_symbol_types [i] == (int)SLOT_ICON.JQH2_CLASSIC_WILD)
			{
				_wild_ID.Add (i);
			}
		}
		if (_wild_ID.Count <= 0)
			yield break;
		// Divides the win by 2 to the power of the wild count, and each wild then doubles it back.
		// For example, a win of 1000 with 3 wilds gives a base of 125, then 250, 500 and 1000. The
		// cast happens before the division, so the division is on integers.
		int _coin_base_value = (int)this._slots_result_data.win_line_value / (1 << _wild_ID.Count);
		for (int i = 0; i < _wild_ID.Count; i++) {
			// Hides the wild plates while the prize layer in mode 1 plays over them, then shows
			// them again.
			this._classic_plate [_wild_ID [i]].SetActive (false);
		}

		getCsSlotPrizeManager().showClassicPrize(1, 0);
		yield return new WaitForSeconds(1f);

		for (int i = 0; i < _wild_ID.Count; i++) {
			this._classic_plate [_wild_ID [i]].SetActive (true);
		}

		getCsSlotPrizeManager().showClassicPrize(0, 0);
		yield return new WaitForSeconds(0.5f);

		getCsSlotPrizeManager().hidePrize(0);
		yield return new WaitForSeconds(0.5f);
		playSound_winWildWin ();
		for (int i = 0; i < _wild_ID.Count; i++) {
			getCsSlotPrizeManager ().showClassicWildScale (i);
			yield return new WaitForSeconds (1f);
			int _coin_scale_value = _coin_base_value * 2;
			wild_win.showCoinScale (_coin_base_value, _coin_scale_value);
			_coin_base_value = _coin_scale_value;
			yield return new WaitForSeconds (1f);
		}

		yield return new WaitForSeconds(2f);
		wild_win.destroyCoin ();
		if (isPlayer ())
		{
			cs_net_sender_slots.getInstance.sendAction ((int)SLOT_ACTION.SLOT_STOP, 0, 0);
		}
	}

	/// <summary>
	/// Plays the mode-1 icon pass only on the first run after afterStop, because
	/// _run_icon_animation is cleared here. It then blinks the prize once and sets
	/// _run_prize_animation so Update starts it again. The loop continues until initSlotState stops
	/// coroutines.
	/// </summary>
	IEnumerator playFullClassicPrizeAnimation()
	{
		if (this.isPlayer () && _run_icon_animation)
		{
			_run_icon_animation = false;
			getCsSlotPrizeManager ().showClassicPrize (1, 0);
			yield return new WaitForSeconds (1f);
		}
		getCsSlotPrizeManager().showClassicPrize(0, 0);
		yield return new WaitForSeconds(0.5f);
		getCsSlotPrizeManager().hidePrize(0);
		yield return new WaitForSeconds(0.5f);
		this._run_prize_animation = true;
	}

	/// <summary>
	/// Blinks the prize twice, 0.45 s per cycle, and does not set the trigger again, so it runs
	/// once before sending SLOT_STOP.
	/// </summary>
	IEnumerator playClassicPrizeAnimationThenSend()
	{
		for (int count = 0; count < 2; count++)
		{
			getCsSlotPrizeManager().showClassicPrize(0, 0);
			yield return new WaitForSeconds(0.25f);
			getCsSlotPrizeManager().hidePrize(0);
			yield return new WaitForSeconds(0.2f);
		}
		if(GameConfig.DEBUG)
			Debug.Log("playClassicPrizeAnimationThenSend 結束準備進入下一個狀態");
		if (this.isPlayer ())
		{
			cs_net_sender_slots.getInstance.sendAction ((int)SLOT_ACTION.SLOT_STOP, 0, 0);
		}
	}

	protected virtual IEnumerator playBigWinCoin(bool isPlayer)
	{
		// For example, a bet of 10 on 9 lines with multiplier 1 gives a total of 90. A win of 1800
		// is then 20 times the bet and is compared with the slot's silver and copper multipliers.
		double total_bet = this._slots_result_data.play_bet * this._slots_result_data.play_line * this._slots_result_data.play_mul;
		cs_slots_data_xml _data=cs_xml_data.getInstance.getSlotData(_slot_id);
		int coin_type = (int)PRIZE_COIN_TYPE.COPPER;
		float wait_time = 7.5f;
		// A silver big win gets 15 s. Anything else keeps the copper default of 7.5 s, including
		// ratios below the copper multiplier.
		if(_slots_result_data.win_line_value/total_bet>=_data.getSilverBigWinMul){
			coin_type=(int)PRIZE_COIN_TYPE.SILVER;
			wait_time=15f;
		}else if(_slots_result_data.win_line_value/total_bet>=_data.getCopperBigWinMul){
			coin_type=(int)PRIZE_COIN_TYPE.COPPER;
			wait_time=7.5f;
		}
		ArrayList args = new ArrayList ();
		cs_ngui_message_big_win _cs_ngui_message_big_win = null;
		if (isPlayer)
		{
			if(GameConfig.DEBUG)
				Debug.LogWarning (this._slots_result_data.win_line_value);
			args.Add (this._slots_result_data.win_line_value);
			if(GameConfig.DEBUG)
				Debug.LogWarning (total_bet);
			args.Add (total_bet);
			if(GameConfig.DEBUG)
				Debug.LogWarning (this._slot_id);

			args.Add (this._slot_id);

			cs_main.getInstance.getCsMM.addMessage ((int)MessageEnum.SMALL_WIN, args,MsgUniqueType.NORMAL);
			GMethod.askRateUs ();

			// Polls every 0.3 s until the message manager's current message is SMALL_WIN. Only
			// then can the shown message object be fetched.
			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)MessageEnum.SMALL_WIN)
			{
				yield return new WaitForSeconds (0.3f);
			}

			_cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_big_win;

			//播放大贏音效
			this.playSound_winBigWin(wait_time);
		}
		else
		{
			// Other seats see only the prize manager's coin effect, for the same padded time.
			getCsSlotPrizeManager().showCoin(coin_type, (wait_time * 1.1f));
		}

		ArrayList tempArgs = new ArrayList();
		tempArgs.Add(_seat_id);
		// This finished event is sent as soon as the show starts, not after the wait.
		GameStateSubject.Instance.SubjectNotify((int)STATE_EVENT_TYPE.REGISTED_BIG_WIN_RUN_FINISHED, tempArgs);

		// Waits 10% longer than the show time, for example 7.5 s becomes 8.25 s and 15 s becomes
		// 16.5 s.
		yield return new WaitForSeconds(wait_time*1.1f);

		if (isPlayer)
		{
			if(GameConfig.DEBUG)
				Debug.Log("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType() + " <------------------------");
			if(GameConfig.DEBUG)
				Debug.Log("_cs_ngui_message_big_win (2) : " + _cs_ngui_message_big_win + " <------------------------");
			
			if (_cs_ngui_message_big_win != null)
			{
				if(GameConfig.DEBUG)
					Debug.Log("停止 big win : (hideCoin now !!)");
				_cs_ngui_message_big_win.hideCoin();
			}
			else
			{
				Debug.LogError ("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType ());
			}
			//停止播放大贏音效
			this.stopSound_winBigWin(wait_time);
		}

		yield return new WaitForSeconds(3f);
	}

	/// <summary>
	/// Follows the same sequence as playBigWinCoin, with a fixed MEGA coin and 15 s (16.5 s after
	/// padding). The queued message carries only the win value.
	/// </summary>
	protected virtual IEnumerator playMegaWinCoin(bool isPlayer)
	{
		int coin_type = (int)PRIZE_COIN_TYPE.MEGA;
		float wait_time = 15f;
		ArrayList args = new ArrayList ();
		cs_ngui_message_mega_win mega_win = null;
		if (isPlayer)
		{
			if(GameConfig.DEBUG)
				Debug.Log("playMegaWinCoin : " + this._slots_result_data.win_line_value + " [win_line_value]");

			args.Add (this._slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage ((int)MessageEnum.MEGA_WIN, args,MsgUniqueType.NORMAL);

			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)MessageEnum.MEGA_WIN)
			{
				yield return new WaitForSeconds (0.3f);
			}

			mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_mega_win;

			//播放Mega音效
			this.playSound_winMegaWin();
		}
		else
		{
			getCsSlotPrizeManager().showCoin(coin_type, (wait_time * 1.1f));
		}

		ArrayList tempArgs = new ArrayList();
		tempArgs.Add(_seat_id);
		GameStateSubject.Instance.SubjectNotify((int)STATE_EVENT_TYPE.REGISTED_MEGA_WIN_RUN_FINISHED, tempArgs);

		yield return new WaitForSeconds(wait_time*1.1f);

		if (isPlayer)
		{
			if (mega_win != null)
			{
				if(GameConfig.DEBUG)
					Debug.Log("停止 Jackpot : (hideCoin now !!)");
				mega_win.hideCoin();
			}
			else
			{
				Debug.LogError ("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType ());
			}
			//停止播放Mega音效
			this.stopSound_winMegaWin();
		}

		yield return new WaitForSeconds(3f);
	}

	/// <summary>
	/// Follows the same sequence with a 30 s show, padded to 33 s. It queues and waits for the
	/// BIG_WIN message type and reads the shown object as cs_ngui_message_jackpot.
	/// </summary>
	protected virtual IEnumerator playJackpotCoin(bool isPlayer)
	{
		int coin_type = (int)PRIZE_COIN_TYPE.JACKPOT;
		float wait_time = 30f;
		ArrayList args = new ArrayList ();
		cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;
		if (isPlayer)
		{
			if(GameConfig.DEBUG)
				Debug.Log("playJackpotCoin : " + this._slots_result_data.win_line_value + " [win_line_value]");

			args.Add (this._slots_result_data.win_line_value);
			cs_main.getInstance.getCsMM.addMessage ((int)(MessageEnum.BIG_WIN), args,MsgUniqueType.NORMAL);

			GMethod.askRateUs ();

			while (cs_main.getInstance.getCsMM.GetMsgType () != (int)MessageEnum.BIG_WIN)
			{
				yield return new WaitForSeconds (0.3f);
			}

			_cs_ngui_message_jackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj () as cs_ngui_message_jackpot;

			//播放Jackpot音效
			this.playSound_winJackpot_sound();
		}
		else
		{
			getCsSlotPrizeManager().showCoin(coin_type, (wait_time * 1.1f));
		}

		ArrayList tempArgs = new ArrayList();
		tempArgs.Add(_seat_id);
		GameStateSubject.Instance.SubjectNotify((int)STATE_EVENT_TYPE.REGISTED_JACKPOT_RUN_FINISHED, tempArgs);

		yield return new WaitForSeconds(wait_time*1.1f);

		if (isPlayer)
		{
			if (_cs_ngui_message_jackpot != null)
			{
				if(GameConfig.DEBUG)
					Debug.Log("停止 Jackpot : (hideCoin now !!)");
				_cs_ngui_message_jackpot.hideCoin();
			}
			else
			{
				Debug.LogError ("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType ());
			}
			//停止播放Jackpot音效
			this.stopSound_winJackpot_sound();
		}

		yield return new WaitForSeconds(3f);
	}

	/// <summary>
	/// Does anything only while the prize manager reports a prize layer. In that case
	/// StopAllCoroutines also ends any running spin cascade or coin show on this component.
	/// </summary>
	public virtual void initSlotState(int state = 0)
	{
		if (this.getCsSlotPrizeManager ().isPrizeLayer ())
		{
			this._run_prize_animation = false;
			this.getCsSlotPrizeManager().clearPrizeLayer();
			this.StopAllCoroutines ();
			this._animation_name = string.Empty;
		}
	}

	/// <summary>
	/// Order matters here. The old result is cleared, running animations are stopped, and the end
	/// callback is chosen from free_spin and special_event 1. Then the plates get their targets,
	/// and the result is stored only after that, just before the cascade starts.
	/// </summary>
	public virtual void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
	{
		this._slots_result_data = null;
		this._is_free_spin = free_spin;

		this.initSlotState();

		if (!this._is_free_spin)
		{
			_spinEndCallback = new spinEndCallback(onSpinComplete);
			if (slots_result_data.special_event == 1)
				this._spinEndCallback = new spinEndCallback(onJackpotSpinComplete);
		}
		else
		{
			_spinEndCallback = new spinEndCallback(onFreeSpinComplete);
			if (slots_result_data.special_event == 1)
				this._spinEndCallback = new spinEndCallback(onJackpotFreeSpinComplete);
		}

		this.getCsSlotPrizeManager().registerClassicPrizeLayer(slots_result_data);

		for (int i = 0; i < slots_result_data.source_symbol_types.Length; ++i)
		{
			cs_classic_plate plate = this._classic_plate [i].GetComponent<cs_classic_plate> ();
			int slot_type = slots_result_data.source_symbol_types [i];
			// Folds symbol types the same way initPlate does and clamps negatives to 0. For
			// example, type 5 becomes 2 and type -1 becomes 0.
			if (slot_type <= 3)
				plate._final_plate = slot_type;
			else
				plate._final_plate = slot_type - 3;
			if (plate._final_plate < 0) plate._final_plate = 0;
		}
		this._slots_result_data = slots_result_data;
		StartCoroutine ("spinPlatePlane"); 
	}

	/// <summary>
	/// Builds one PrizeInfo array per prize line from explicit positions. It sets neither
	/// _slots_result_data nor _spinEndCallback, which afterStop reads.
	/// </summary>
	public void runSlot(int[] final_plate, int[] prize_line, int[][] prize_pos)
	{
		this.initSlotState();

		this._prize_line = prize_line;
		this._prize_plate_info = new PrizeInfo[this._prize_line.Length][];
		this.getCsSlotPrizeManager().setPrizeLayerNum(this._prize_line.Length);
		for (int i = 0; i < this._prize_line.Length; ++i)
		{
			PrizeInfo[] prize_info = new PrizeInfo[prize_pos[i].Length];
			for (int j = 0; j < prize_pos[i].Length; ++j)
			{
				PrizeInfo temp;
				// For example, with positions {0,3,6} and final_plate[3] equal to 2, the second
				// entry is prize_index 2 and pos_index 3.
				temp.prize_index = final_plate[prize_pos[i][j]];
				temp.pos_index = prize_pos[i][j];
				prize_info[j] = temp;
			}
			this._prize_plate_info[i] = prize_info;
			this.getCsSlotPrizeManager().setPrizeLayer(i, this._prize_plate_info[i]);
		}

		for (int i = 0; i < final_plate.Length; ++i)
		{
			cs_classic_plate plate = this._classic_plate [i].GetComponent<cs_classic_plate> ();
			plate._final_plate = final_plate [i];
		}
		StartCoroutine ("spinPlatePlane"); 
	}

	/// <summary>
	/// Called once per stopped plate. The spin ends when the count reaches width times height.
	/// panel_object is not read.
	/// </summary>
	public virtual void stop(GameObject panel_object)
	{
		this._stop_conut++;
		this.playSound_reelStop();

        if (this._stop_conut == this._width * this._height)
        {
		
			GameStateSubject.Instance.SubjectNotify((int)STATE_EVENT_TYPE.REGISTED_SLOT_STOP_SOUND, null);
            this.afterStop();
        }
	}

	/// <summary>
	/// Fires the end callback once and then clears it, so it is not sent twice. It reports the win
	/// to the table and then picks the presentation. The checks run in priority order: jackpot
	/// (special_event 1), mega (2), big win, wild, auto spin, and then the plain loop. Update
	/// starts the chosen coroutine on the next frame.
	/// </summary>
	protected virtual void afterStop()
	{
		if(_spinEndCallback != null)
		{
			_spinEndCallback(this._slots_result_data);
			_spinEndCallback = null;
		}

		ArrayList a = new ArrayList();
		a.Add(_seat_id);
		a.Add(_slots_result_data.win_line_value);
		GameStateSubject.Instance.SubjectNotify((int)STATE_EVENT_TYPE.REGISTED_TABLE_INFO_UPDATE, a);

		// When there is a prize layer but win_line_number is 0, no SLOT_STOP is sent here.
		if (this.getCsSlotPrizeManager().isPrizeLayer())
		{
			if (this._slots_result_data.win_line_number > 0)
			{
				if (isPlayer ())
					cs_main.getInstance.getCsAudioM.closeBGMusicVol ();
				if (this._slots_result_data.special_event == 1)//jackpot
				{
					this._animation_name = "playFullClassicPrizeAnimation";
					this.changeState ((int)SLOT_PRIZE_STATE.JACKPOT);
					this.playSound_winJackpot ();
				} else if (this._slots_result_data.special_event == 2)//mega 
				{
					this._animation_name = "playFullClassicPrizeAnimation";
					this.changeState ((int)SLOT_PRIZE_STATE.MEGA_WIN);
					this.playSound_winLine (); 
				} else if (this.isBigWin ())//big win 
				{
					this._animation_name = "playFullClassicPrizeAnimation";
					this.changeState((int)SLOT_PRIZE_STATE.BIG_WIN);
					this.playSound_winLine (); 
				}
				else if(_slots_result_data.WildWinScale > 0 && _slots_result_data.special_event >= 0) // wild symbol
				{
					this._animation_name = "playClassicWildPrizeAnimation";
					this.playSound_winLine (); 
				}
				else if (this.isPlayer () && cs_main.getInstance.getCsGc.AutoSpinSwitch)
				{
					this._animation_name = "playClassicPrizeAnimationThenSend";
					this.playSound_winLine (); 
				}
				else
				{
					this._animation_name = "playFullClassicPrizeAnimation";
					if (this.isPlayer())
					{
						cs_net_sender_slots.getInstance.sendAction((int)SLOT_ACTION.SLOT_STOP, 0, 0);
						this.playSound_winLine (); 
					}
				}
				this._run_prize_animation = true;
				_run_icon_animation = true;
			}
		}
		else if (this.isPlayer())
		{
			//自己
			cs_net_sender_slots.getInstance.sendAction((int)SLOT_ACTION.SLOT_STOP, 0, 0);
		}
		this._stop_conut = 0;
	}

	public void changeState(int state)
	{
		// Accepts only 1 to 5. Resetting _state_frame restarts the countdown in Update.
		if (state <= 0 || state >= 6)
			return;
		this._state = state;
		this._state_frame = 0;
	}

	/// <summary>
	/// Uses the machine config's copper multiplier. playBigWinCoin instead reads multipliers from
	/// the slot XML data. For example, a win of 900 on a total bet of 90 is 10 times the bet.
	/// </summary>
	public virtual bool isBigWin()
	{
		double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;

		double win_mul = _slots_result_data.win_line_value / total_bet;

		if (win_mul >= cs_main.getInstance.getCsClassic.getMachineConfig.copper_big_win_mul)
			return true;
		return false;
	}

	public void showPrizelLine(int prize_line)
	{
		this.getCsSlotLineLayer()._line_buffer[prize_line].SetActive(true);
	}

	public void hidePrizelLine(int prize_line)
	{
		this.getCsSlotLineLayer()._line_buffer[prize_line].SetActive(false);
	}

	public void setBetLight(int num, bool isLower = false)
	{
		if (num == (int)SLOT_BET.LINE_1_BET)
		{
			foreach (var line in this.getCsSlotLineLayer()._line_buffer)
			{
				line.SetActive(false);
			}
		}

		int i = 0;
		for (; i < num; ++i)
		{
			this.getCsSlotLineLayer()._line_buffer[i].SetActive(true);
		}

		if (isLower)
		{
			for (; i < this.getCsSlotLineLayer()._line_buffer.Length; ++i)
			{
				this.getCsSlotLineLayer()._line_buffer[i].SetActive(false);
			}
		}
	}

	//spinEndCallback
	public void onSpinComplete(cs_slots_result_data spin_result)
	{ 
		if (this.isPlayer())
		{
			cs_net_sender_slots.getInstance.sendAction((int)SLOT_ACTION.SPIN_STOP, 0, 0);
		}
	}

	/// <summary>
	/// Passes the stored result rather than its argument. It sends the same SPIN_STOP as a normal
	/// spin.
	/// </summary>
	public void onJackpotSpinComplete(cs_slots_result_data spin_result)
	{
		//獎池轉完
		onSpinComplete(this._slots_result_data);
	}

	//FreeSpinEnd
	public void onFreeSpinComplete(cs_slots_result_data spin_result)
	{
		if (this.isPlayer())
		{
			cs_net_sender_slots.getInstance.sendAction((int)SLOT_ACTION.FREE_SPIN_STOP, 0, 0);
		}
	}

	public void onJackpotFreeSpinComplete(cs_slots_result_data spin_result)
	{
		//轉完
		onFreeSpinComplete(this._slots_result_data);
	}

	public void playSound_reelStop()
	{
		// Slots whose reel-stop entry is empty play nothing per stop. The lookup still requires
		// _slot_id to be a key.
		if (_slot_effect_sound[_slot_id][(int)SLOT_EFFECT_SOUND.STOP] == string.Empty )
			return;
		
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(_slot_effect_sound[_slot_id][(int)SLOT_EFFECT_SOUND.STOP]);
		}
	}

	/// <summary>
	/// Does not check for an empty name the way playSound_reelStop does.
	/// </summary>
	public virtual void playSound_winLine()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(_slot_effect_sound[_slot_id][(int)SLOT_EFFECT_SOUND.WIN]);
		}
	}
	public void playSound_winJackpot()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_classic_jp");
		}
	}

	/// <summary>
	/// 播放大贏音效
	/// </summary>
	/// <param name="wait_time">等待多久時間.</param>
	public void playSound_winBigWin(float wait_time = 0f)
	{
		if (isPlayer())
		{
			if (wait_time > 8f)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver");
			}
			else
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper");
			}
		}
	}

	public void stopSound_winBigWin(float wait_time = 0f)
	{
		if (isPlayer())
		{
			// Stops the copper sound in every case, then stops the sound matching wait_time.
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");

			if (wait_time > 8f)
			{
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
			}
			else
			{
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
			}
		}
	}

	public void playSound_winMegaWin()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win");
		}
	}

	public void stopSound_winMegaWin()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		}
	}

	public void playSound_winWildWin()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_wild_win");
		}
	}
	
	public void playSound_winJackpot_sound()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win");
		}
	}
	
	public void stopSound_winJackpot_sound()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
		}
	}
}

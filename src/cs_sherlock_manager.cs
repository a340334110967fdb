/*
 * Runs a nine-cell slot board alongside a second set of extra reels, laid out _width by _height.
 * initPlate must run first, because it builds both sets of reels and caches the multiplier-line
 * objects. The public runSlot turns a server result into symbols, win lines, highlight cells and a
 * spin-end callback, then the private overload spins both sets and decodes the extra reels' final
 * frames from the packed show data. Small reels report through stop() and extra reels through
 * spinStop(). After every extra reel has stopped, spinStop picks a coroutine name, and Update
 * starts it on the next frame along with any frame-counted big, mega or jackpot display.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cs_sherlock_manager : cs_nineSquare_manager
{

	/// <summary>
	/// Set in initPlate to _width * _height; spinStop waits until _stopCount2 reaches this value
	/// before it handles the result.
	/// </summary>
	private int MAX_PLATE_2 = -1;					//共有幾張盤
	/// <summary>
	/// Indexed by the values held in _plate_id_2, not directly by grid position.
	/// </summary>
	private GameObject[] _sherlock_plate;        // 輪轉軸子
	
	/// <summary>
	/// Maps the flat index i * _height + j (column i, row j) to a slot in _sherlock_plate; the
	/// order is the identity here.
	/// </summary>
	private int[] _plate_id_2;		//軸子順序

	//位置 offset
	public float OP_X = -1f;
	/// <summary>
	/// Extra reel positions are OP + OFF * index, e.g. OP_X 100 with OFF_X 50 puts column 2 at x =
	/// 200.
	/// </summary>
	public float OP_Y = -1f;
	public float OFF_X = -1f;
	public float OFF_Y = -1f;
	public int _width = -1;
	public int _height = -1;
	[HideInInspector]
	public float FINAL_Y = -1f;
	[HideInInspector]
	public float READY_Y = -1f;
	
	/// <summary>
	/// Set when the decoded frame at index 2 is positive; it gates the multiplier animation and the
	/// multiplied score display.
	/// </summary>
	private bool showExtraLine = false;			//是否顯示分數倍數
	private GameObject _go_extraLine;			//分數倍數的動畫
	private PackedSprite _ps_extraLine;			//分數倍數的動畫(PS component)
	private PackedSprite _ps_extra_bg;     		//上下盤面
	/// <summary>
	/// Counts spinStop calls from extra reels and is reset at the start of every spin.
	/// </summary>
	private int _stopCount2 = 0;					//停到第幾格
	/// <summary>
	/// Win multiplier; only 2 to 5 are kept, and anything else falls back to 1.
	/// </summary>
	private int combo = 1;
	/// <summary>
	/// Index of the small reel that stop() and Update both check; stop() also compares the stop
	/// count against this same number.
	/// </summary>
	private int target_stop = 8;

	// Use this for initialization
	protected override void Start ()  {
		// Depends on OP_Y, OFF_Y and _height being set in the Inspector before Start runs.
		FINAL_Y = OP_Y + OFF_Y * _height;
		READY_Y = OP_Y - OFF_Y * 0;
		_show_line_count = 1;
		_show_line_count_time = 1.0f;
	}
	
	// Update is called once per frame
	protected override void Update () {
		// spinStop sets this flag after choosing _animation_name, so the prize coroutine starts
		// here, by name, on the following frame.
		if (_run_prize_animation){
			_run_prize_animation = false;
			StartCoroutine(_animation_name);
		}

		switch (_state) {
		case 2: //big win
			// With an overall type from 1 to 13 the coin display starts at once, and setting
			// _state_frame to 1 stops it from restarting on later frames.
			if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType < 14) {
				if (_state_frame == 0) {
					_state_frame = 1;
					StartCoroutine(playBigWinCoin(isPlayer()));
				}
			} else {
				// In other cases it waits 100 frames; the coroutine starts on the frame that
				// reaches 100, and the guard then blocks any repeat.
				if (_state_frame < 100) {
					_state_frame++;
					if (_state_frame >= 100) {
						if(GameConfig.DEBUG) {Debug.Log("顯示 big win");}
						StartCoroutine(playBigWinCoin(isPlayer()));
					}
				}
			}
			break;
		case 5: //mega win
			if (_slots_result_data.overallType >= 1 && _slots_result_data.overallType < 14) {
				if (_state_frame == 0) {
					_state_frame = 1;
					StartCoroutine(playMegaWinCoin(isPlayer()));
				}
			} else {
				if (_state_frame < 100) {
					_state_frame++;
					if (_state_frame >= 100) {
						if(GameConfig.DEBUG) {Debug.Log("顯示 mega win");}
						StartCoroutine(playMegaWinCoin(isPlayer()));
					}
				}
			}
			break;
		case 3: //jackpot win
			// Jackpot waits 15 frames before its coin display.
			if (_state_frame < 15) {
				_state_frame++;
				if (_state_frame >= 15) {
					if(GameConfig.DEBUG) {Debug.Log("顯示 Jackpot");}
					StartCoroutine(playJackpotCoin(isPlayer()));
				}
			}
			break;
		}
		
		// Checked every frame: on slot 85, once the target reel has its stop pressed and is in run
		// state 1, the extra reels are stopped after 0.6 s.
		if (_slot_id == 85 && _cs_nineSquare_plate[target_stop]._isStopPressed && _cs_nineSquare_plate[target_stop]._runState == 1) {
			StartCoroutine(delayStopSpin(.6f));
		}
	}
	
	//initial slot
	public override void initPlate(GameObject obj, int[] start_frame) {
		showExtraLine = false;
		_curState = "initPlate";
		getCsNineSquarePrizeManager().seatID = _seat_id;
		if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}
		//slot
		if (cs_main.getInstance != null) {
			// The slot id comes from the table's bet id through the XML data.
			int bet_id = (int) (cs_player_self_data.getInstance.table_Info.getBetID());
			_slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
		}
		
		//取得盤面prefab
		_overallPlate = GameObject.Find("prize_object");
		// The per-seat layout supplies the start frames for the extra reels.
		ExtraReelLayout _cs_extra_reel_layout = cs_main.getInstance.getCsNSc.getExtraReelLayout[_seat_id];
		int[] _start_frame = _cs_extra_reel_layout.start_frame;
		// Maps build order to grid cell: build order 0, 1, 2 gives cells 0, 3, 6, all at x = -261,
		// so reels are built one column at a time.
		_plate_id = new int[]{0, 3, 6, 1, 4, 7, 2, 5, 8};

		//初始化軸子
		Vector3[] vect = new Vector3[]{
			new Vector3(-261, 174, -30),
			new Vector3(0, 174, -30),
			new Vector3(261, 174, -30),
			new Vector3(-261, 0, 40),
			new Vector3(0, 0, 40),
			new Vector3(261, 0, 40),
			new Vector3(-261, -174, 110),
			new Vector3(0, -174, 110),
			new Vector3(261, -174, 110),
		};
		// Each of the 9 copies is named plate_1 to plate_9 by its cell. start_frame and the
		// background lookup use the build index instead.
		for (int i = 0; i < 9; i++) {
			GameObject plate_obj = (GameObject)Instantiate(obj);
			plate_obj.transform.parent = gameObject.transform;
			plate_obj.transform.localScale = new Vector3(1, 1, 1);
			plate_obj.transform.localPosition = vect[_plate_id[i]];
			plate_obj.transform.name = "plate_" + (_plate_id[i] + 1);
			_slot_plate[i] = plate_obj;
			cs_nineSquare_plate _cs_nineSquare_plate = _slot_plate[i].gameObject.GetComponentInChildren<cs_nineSquare_plate>();
			bool _is_slots = true;
			_cs_nineSquare_plate.initSlot(start_frame[i], _plate_id[i] + 1, _is_slots);
			this._cs_nineSquare_plate[i] = _cs_nineSquare_plate;
			_slot_plateBg[i] = base.transform.Find("PlateBg/UnitPlateBg" + i).gameObject;
		}

		// The extra reel count; both the array size and spinStop's completion test rely on it.
		MAX_PLATE_2 = _width * _height;
		_sherlock_plate = new GameObject[MAX_PLATE_2];
		_plate_id_2 = new int[] {0, 1, 2, 3, 4};
		// Column i, row j map to flat index i * _height + j, e.g. with _height 1, column 3 is
		// index 3.
		for (int i = 0; i < _width; i++) {
			for (int j = 0; j < _height; j++) {
				float posX = OP_X + OFF_X * i;
				float posY = OP_Y + OFF_Y * j;
				GameObject plate_obj = (GameObject)Instantiate(obj);
				plate_obj.AddComponent<cs_sherlock_plate>();
				plate_obj.transform.parent = gameObject.transform;
				plate_obj.transform.localScale = new Vector3(1, 1, 1);
				plate_obj.transform.localPosition = new Vector3(posX, posY, 0);
				plate_obj.transform.name = "super_plate_" + _plate_id_2[(i * _height) + j];
				// Each extra reel receives its column index.
				plate_obj.GetComponent<cs_sherlock_plate>().addCycleNum(i);
				_sherlock_plate[_plate_id_2[(i * _height) + j]] = plate_obj;

				//動態調整圖片
				PackedSprite psSherlock = plate_obj.transform.Find("RotationBase/UnitGroup/UnitPlate1").GetComponent<PackedSprite>();
				// Only ids under 9 take a start frame. A negative frame is raised to 0, then shown
				// on the "freereel" sprite and kept as the reel's target id.
				if (_plate_id_2[(i * _height) + j] < 9) {
					int start = 0;
					start = _start_frame[_plate_id_2[(i * _height) + j]];
					start = start < 0 ? 0 : start;
					psSherlock.SetFrame("freereel", start);
					plate_obj.GetComponent<cs_sherlock_plate>()._target_id = start;
				}
			}
		}
		// The multiplier-line animation stays hidden until a spin yields a multiplier.
		_go_extraLine = base.gameObject.transform.Find("panel_nineSquare_line/super_line").gameObject;
		_ps_extraLine = _go_extraLine.GetComponent<PackedSprite>();
		_go_extraLine.SetActive(false);
		_ps_extra_bg = base.gameObject.transform.Find("right_platebg").GetComponent<PackedSprite>();
	}
	
	//set wheel parameter and slot handle
	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin) {
		_curState = "runSlot_設置盤面";
		if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}
		
		//取得贏分線表現結果
		this._slots_result_data = null;
		this._slots_result_data = slots_result_data;
		
		//目前使否是在bonus game跳出之前的slot遊戲中
		this._is_free_spin = free_spin;
		//是否轉到轉到bonus game
		this._is_bonus_spin = bonus_spin;

		// Runs the base class's per-spin reset after the new result is stored.
		initSlotState();

		//額外設定 
		if(isPlayer()){
			// Clears the multiplied-score display for the local player before each spin.
			cs_nineSquare_main.getInstance.showTotalScoreMulti(false, 0, 0, 1);
		}
		//普通轉動
		if (!_is_free_spin && !_is_bonus_spin) {
			// Plate type 0 is normal, 2 is bonus and 1 is free spin; special_event 1 switches to
			// the jackpot variant of each callback. The bonus flag is tested before the free-spin
			// flag, so bonus wins when both are set.
			setPlateType(0);
			_spinEndCallback = onSpinComplete;
			if (slots_result_data.special_event == 1) { //jackpot
				_spinEndCallback = onJackpotSpinComplete;
			}
		//bonus 中的轉動
		} else if (_is_bonus_spin) {
			setPlateType(2);
			_spinEndCallback = onBonusSpinComplete;
			if (slots_result_data.special_event == 1) { //jackpot
				_spinEndCallback = onJackpotBonusSpinComplete;
			}
		//freespin 中的轉動
		} else if (_is_free_spin) {
			setPlateType(1);
			_spinEndCallback = onFreeSpinComplete;
			if (slots_result_data.special_event == 1) { //jackpot
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}

		//設定聲光陣列
		int[] finalSymbol = new int[slots_result_data.source_symbol_types.Length];
		List<int> list = new List<int>();
		// Highlight cells hold symbol type 4 or 5 on normal spins, or any nonzero symbol on bonus
		// spins; free spins collect none.
		for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++) {
			int temp = slots_result_data.source_symbol_types[i];
			finalSymbol[i] = temp;
			if(!_is_bonus_spin && !_is_free_spin) {
				if (temp == 4 || temp == 5) {
					list.Add(i);
				}
			} else if(_is_bonus_spin) {
				if (temp != 0) {
					list.Add(i);
				}
			}
		}
		// A bonus result always adds the centre cell, 4.
		if (slots_result_data.bonus) {
			list.Add(4);
		}
		int[] _prize_pos = list.ToArray();
		list.RemoveRange(0, list.Count);
		
		//沒贏或是贏到一種symbol 
		//，沒有spin動畫
		//，_prize_pos = null
		//，一進來就show  全贏和整線贏
		if (!_is_bonus_spin) {
			// Outside bonus spins, fewer than two highlights become null. If the bonus flag is
			// set, the centre alone remains, e.g. one type-5 cell plus the centre gives 2 - 1 = 1,
			// which becomes {4}.
			if (!slots_result_data.bonus && _prize_pos.Length < 2) {
				_prize_pos = null;
			} else if (slots_result_data.bonus && (_prize_pos.Length - 1) < 2) {
				_prize_pos = null;
				_prize_pos = new int[]{4};
			}
		}

		//設定中獎線
		List<int> line_list = new List<int>();
		// Win lines come from the result; with no lines but an overall type from 1 to 13, all
		// eight lines from 0 to 7 are used.
		if (slots_result_data.win_line_number > 0) {
			for (int i = 0; i < slots_result_data.win_line_number; i++) {
				SlotsWinLineData temp = slots_result_data.win_line_datas[i];
				line_list.Add(temp.win_line_id);
			}
		} else if (slots_result_data.win_line_number == 0 &&
				   (slots_result_data.overallType >= 1 && slots_result_data.overallType < 14)) {
			for (int i = 0; i < 8; i++) {
				line_list.Add(i);
			}
		}
		int[] _prize_line = line_list.ToArray();
		list.RemoveRange(0, list.Count);
		line_list.RemoveRange(0, line_list.Count);
			
		//!*! rabbit spin reel pos
		int rabbitReelPos = slots_result_data.rabbitReelPos;
		// A rabbit position from 0 to 8 overwrites that cell's symbol and sets the flag that sends
		// spinStop down the rabbit path.
		if(rabbitReelPos >= 0 && rabbitReelPos < 9) {
			_is_rabbit_spin = true;
			finalSymbol[rabbitReelPos] = (int)SymbolId.RABBIT;
		}
			
		runSlot(finalSymbol, _prize_line, _prize_pos);
	}
	
	/*
	 * Run Slot
	 * @param final_plate - wheel end position
	 * @param prize_line - win line
	 * @param prize_pos - wheel bling position
	 */
	private void runSlot(int[] final_plate, int[] prize_line, int[] prize_pos) {
		// The counters reset here so that stop() and spinStop count only this spin's reels.
		_stopCount = 0;
		_stopCount2 = 0;
		combo = 1;
		showExtraLine = false;
		_curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";
		if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}

		//初始化小盤面重新開始出線
		_ps_extraLine.StopAnim();
		// The multiplier line is rewound to frame 0 and hidden before the reels move.
		_ps_extraLine.SetFrame("playAmin", 0);
		_go_extraLine.SetActive(false);

		//判斷並切換盤面
		if (!_is_free_spin && !_is_bonus_spin) {
			// A bonus spin leaves the extra background unchanged.
			SetPlateType(0);
		} else if (_is_free_spin) {
			SetPlateType(1);
		}

		if(isPlayer()) {
			cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		}

		//小盤面輪子帶入結果
		for (int i = 0; i < 9; i++) {
			// Each small reel gets its final symbol before it is spun.
			getCsNineSquarePlate[i]._endFrame = final_plate[i];
			getCsNineSquarePlate[i].spin();
		}

		//大盤面輪子帶入結果
		//Fast Spin
		bool __isFastSpin = _isFastSpin;

		//show_type, show_data_a, show_data_b
		int[] show_type = null;
		long[] show_data_a = null;
		long[] show_data_b = null;
		int[] frame_tmp = new int[MAX_PLATE_2];
		if (_slots_result_data.ShowTypeSize > 0) {
			show_type = new int[_slots_result_data.ShowTypeSize];
			show_data_a = new long[_slots_result_data.ShowTypeSize];
			show_data_b = new long[_slots_result_data.ShowTypeSize];
			for (int i = 0; i < _slots_result_data.ShowTypeSize; i++) {
				show_type[i] = _slots_result_data.ShowType[i];
				show_data_a[i] = _slots_result_data.ShowDataA[i];
				show_data_b[i] = _slots_result_data.ShowDataB[i];
			}
		}

		// Without show data, a two-zero array is used, so every extra reel stops on frame 0.
		if (show_data_b == null) {
			show_data_b = new long[2];
			show_data_b[0] = 0;
			show_data_b[1] = 0;
		}
		
		// ShowDataA[0] gives the reel count, and ShowDataB[0] packs three decimal digits per reel
		// with the last reel lowest. For example, count 3 and 7005012 decode to frames 7, 5, 12.
		long show_x_b1 = show_data_b[0];
		int line_size = show_data_a != null ? (int)show_data_a[0] : 0;
		for (int i = line_size; i > 0; i--) {
			frame_tmp[i - 1] = (int)(show_x_b1 % 1000);
			show_x_b1 /= 1000;
		}
		
		// A positive third frame turns on the multiplier with combo = frame - 2, e.g. 5 gives 3.
		// Frame 12 gives 10, which falls back to 1 while the line still shows.
		if (frame_tmp[2] > 0) {
			combo = frame_tmp[2] - 2;
			if (combo < 2 || combo > 5) combo = 1;
			showExtraLine = true;
		}
		
		// Each extra reel gets its decoded frame by flat index and spins with the fast-spin flag
		// copied at the start of this spin.
		for (int i = 0; i < _width; i++) {
			for (int j = (i*_height); j < (_height + (i*_height)); j++) {
				cs_sherlock_plate temp = _sherlock_plate[_plate_id_2[j]].GetComponent<cs_sherlock_plate>();
				temp._final_plate = frame_tmp[j];
				temp.Spin(__isFastSpin, false);
			}
		}
		_prize_line = prize_line;
		// A null prize_pos keeps the previous _prize_frame.
		if(prize_pos != null) {
			_prize_frame = prize_pos;
		}

		/* 轉動狀態 */
		_isSpin = true;
		
		/* 啟動fastSpin */
		if (_isFastSpin) {
			// It is started by name so setFastSpinState can stop it by the same name.
			StartCoroutine("fastSpinStop");
		}
	}
	
	/* 自動停轉 */
	protected override IEnumerator fastSpinStop() {
		_curState = "fastSpinStop";
		if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}
		yield return new WaitForSeconds(0.85f);
		// After 0.85 s, sends action 11 to the server.
		cs_net_sender_slots.getInstance.sendAction(11, 0, 0); //click fast
	}

	/* 由SymbolPlate中stop呼叫，player點停止時所有盤面都會stop */
	public override void stop() {
		// 計數
		_stopCount++;
		/* Play停止聲音 */
		playSound_reelStop();
		// Each small reel calls this once it stops. When the count reaches target_stop and that
		// reel's stop was not pressed, the extra reels are stopped too.
		if (_stopCount == target_stop && !_cs_nineSquare_plate[target_stop]._isStopPressed) {
			stopSpin();
		}
	}
	
	/* 強制停止 for leave */
	public override void leaveAndStopSpin() {
		// Resets both plate-type setters to 0 before force-stopping all nine small reels.
		setPlateType(0);
		SetPlateType(0);
		for (int i = 0; i < 9; i++) {
			getCsNineSquarePlate[i].stopByPlayer();
		}
	}
	
	/* 設置是否要fastSpin */
	public override void setFastSpinState(bool enable) {
		_curState = "setFastSpinState = " + enable;
		if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}
		this._isFastSpin = enable;
		// Acts only during a spin. Fast mode sends the stop at once, or after 0.85 s in free
		// spins, and clears _isSpin so a later toggle doesn't resend it. Turning fast mode off
		// cancels a pending delayed stop.
		if (_isSpin) {
			if (_isFastSpin && _is_free_spin) {
				StartCoroutine("fastSpinStop");
				_isSpin = false;
			} else if (_isFastSpin) {
				cs_net_sender_slots.getInstance.sendAction(11, 0, 0); //click fast
				_isSpin = false;
			} else if (!_isFastSpin) {
				StopCoroutine("fastSpinStop");
			}
		}
	}
	
	//特殊事件
	//中線的動畫
	public override void playSound_winLine() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
		}
	}
	
	//改變盤面
	private void SetPlateType(int type) {
		// Any positive type plays the background animation with 1 as the second argument; type 0
		// or lower uses 0.
		if (type > 0) {
			_ps_extra_bg.PlayAnim(0, 1);
		} else {
			_ps_extra_bg.PlayAnim(0, 0);
		}
	}
	
	//自動停轉
	public void superStop(GameObject panel_object) {
	}
	
	/**
	 * Callback when plate stop
	 **/
	//數字柱停氣
	public void spinStop(GameObject panel_object) {
		// Called by every extra reel; the result is handled only once all MAX_PLATE_2 reels have
		// reported.
		_stopCount2++;
		if (_stopCount2 >= MAX_PLATE_2) {
			//全部轉完callback
			_isSpin = false;

			//is_rabbit_spin
			if (!_is_rabbit_spin) {
				
				_curState = "stop__is_rabbit_spin";
				if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}
				
				// The spin-end callback runs at most once per spin, because it is cleared right
				// after the call.
				if (_spinEndCallback != null) {
					_spinEndCallback(_slots_result_data);
					_spinEndCallback = null;
				}
				
				//player seat_id資料確認
				if(_seat_id == -1){
					return;
				}
				
				//_slots_result_data資料確認
				if(_slots_result_data == null){
					Debug.Log("_slots_result_data = null");
					return;
				}
				
				//Play Score MultiAnimation
				if (isPlayer() && _slots_result_data.win_line_value > 0 && showExtraLine) {
					if (combo >= 2 && combo <= 5) {
						double winBaseValue = _slots_result_data.win_line_value / combo;
						//NGUI Sherlock current bet Win
						cs_nineSquare_main.getInstance.showTotalScoreMulti(true, winBaseValue, _slots_result_data.win_line_value, combo);
					}
				}

				ArrayList args = new ArrayList();
				args.Add(_seat_id);
				args.Add(_slots_result_data.win_line_value);
				args.Add(_slots_result_data.bellCount);
				args.Add(_slots_result_data.starCount);
				// Notifies reward event 999 with seat, win value, bell count and star count.
				GameStateSubject.Instance.SubjectNotify(999, args); //player reward
						
				//動畫 打印結果
				if (_slots_result_data.win_line_value > 0 || _slots_result_data.bonus || _slots_result_data.scatter) {
					if(isPlayer()) {
						//關閉BGM音樂
						cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
					}
					
					//以下動畫是取win time，if most token==6 <= this order
					if (_slots_result_data.bonus) {//Bonus Game
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________bonus");}
						_animation_name = "playGetFeverAnimationThenSend";
						playSound_getFever();
					} else if (_slots_result_data.scatter) {//Free Game
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________free spin");}
						_animation_name = "playGetFeverAnimationThenSend";
						playSound_getFever();
						//顯示貝殼獲得數量
						if (_is_free_spin && isPlayer()) {
							int freeSpinCount = cs_main.getInstance.getCsNSc.delayShowFreespincount;
							ArrayList freeArgs = new ArrayList();
							freeArgs.Add(_seat_id);
							freeArgs.Add(freeSpinCount);
							freeArgs.Add(1);
							// Notifies event 1003 with the seat, the delayed free-spin count and
							// 1.
							GameStateSubject.Instance.SubjectNotify(1003, freeArgs);
						}
					} else if(_slots_result_data.overallType > 0 && _slots_result_data.overallType < 14){
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________overallType = " + _slots_result_data.overallType);}
						_animation_name = "playOverallAnimationThenSend";
						playSound_winLine();
					} else if(_slots_result_data.special_event == 1){ //jackpot
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________JP");}
						_animation_name = "playFullPrizeAnimation";
						// Moves into Update's jackpot branch; the other changeState calls below
						// use the mega and big-win branches.
						changeState(3);
						playSound_winJackpot();
					} else if(_slots_result_data.special_event == 2){ //mega
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________Mega Win");}
						_animation_name = "playFullPrizeAnimation";
						changeState(5);
						playSound_winLine();
					} else if (isBigWin()) {
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________Big Win");}
						_animation_name = "playFullPrizeAnimation";
						changeState(2);
						playSound_winLine();
						playSound_winBigWin(0);
					} else if (_is_free_spin) {
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________free spining");}
						_animation_name = "playLinePrizeAnimationThenSend";
						playSound_winLine();
					} else if (_is_bonus_spin) {
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________bonus_spin");}
						_animation_name = "playLinePrizeAnimationThenSend";
						playSound_winLine();
					} else if (isPlayer() && cs_main.getInstance.getCsNSc.AutoSpinSwitch) { 
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________auto spin");}
						_animation_name = "playLinePrizeAnimationThenSend";
						playSound_winLine();
					} else {
						if(GameConfig.DEBUG) {Debug.Log("neneSquare________________normal spin(沒特殊事件)");}
						_animation_name = "playFullPrizeAnimation";
////PLAY中線動畫
						if(isPlayer()){
							// On a normal spin, the local player sends action 9 right away.
							cs_net_sender_slots.getInstance.sendAction(9, 0, 0); //hide line
							playSound_winLine();
						}
					}
					//顯示分數倍數動畫
					if (showExtraLine) {
						_go_extraLine.SetActive(true);
						_ps_extraLine.PlayAnim("playAmin");
					}
					// Update picks up this flag and starts the chosen coroutine.
					_run_prize_animation = true;
				} else {
					if (isPlayer()) {
						cs_net_sender_slots.getInstance.sendAction(9, 0, 0); //hide line
					}
				}
			} else {
				// The rabbit path skips the callback and reward, sends event 1032 and starts
				// rabbitSpin instead.
				ArrayList args = new ArrayList();
				args.Add(_seat_id);
				GameStateSubject.Instance.SubjectNotify(1032, args); //play rabbit animation
				StartCoroutine("rabbitSpin");
			}
		}
	}
	
	//手動停止全部
	private void stopSpin() {
		_curState = "stopSpin_手動停止全部";
		if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}
		// Force-stops every extra reel in column order.
		for (int i = 0; i < _width; i++) {
			for (int j = (i*_height); j < (_height + (i*_height)); j++) {
				cs_sherlock_plate temp = _sherlock_plate[_plate_id_2[j]].GetComponent<cs_sherlock_plate>();
				temp.stopByPlayer();
			}
		}
	}
	
	// Sherlock內部 play number Animation
	private IEnumerator playLinePrizeAnimationThenSendForSherlock() {
		_curState = "playLinePrizeAnimationThenSendForSherlock";
		if(GameConfig.DEBUG) {Debug.Log("_curState = " + _curState);}
		
		yield return new WaitForSeconds(0.1f);
		// Blinks lines and frames three times, 0.3 s on and 0.1 s off, and then leaves them shown:
		// about 1.5 s in total.
		for (int count = 0; count < 3; count++) {
			getCsNineSquareLineLayer().showLineEffect(_prize_line);
			getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
			yield return new WaitForSeconds(0.3f);
			getCsNineSquareLineLayer().hiddenLine();
			getCsNineSquarePrizeManager().hiddenAllPrize_frame();
			yield return new WaitForSeconds(0.1f);
		}
		getCsNineSquareLineLayer().showLineEffect(_prize_line);
		getCsNineSquarePrizeManager().showPrize_frame(_prize_frame);
		yield return new WaitForSeconds(0.2f);

		// combo is clamped again here, then the multiplied score and reward notice are shown, with
		// a 2 s hold before the line is hidden.
		if (isPlayer() && showExtraLine) {
			if (combo < 2 || combo > 5) combo = 1;
			double _winBaseValue = _slots_result_data.win_line_value / combo;
			//NGUI Sherlock current bet Win
			cs_nineSquare_main.getInstance.showTotalScoreMulti(true, _winBaseValue, _slots_result_data.win_line_value, combo);

			ArrayList args = new ArrayList();
			args.Add(_seat_id);
			args.Add(_slots_result_data.win_line_value);
			args.Add(_slots_result_data.bellCount);
			args.Add(_slots_result_data.starCount);
			GameStateSubject.Instance.SubjectNotify(999, args); //player reward
			yield return new WaitForSeconds(2);
		}
		if(GameConfig.DEBUG) {Debug.Log("playLinePrizeAnimationThenSendForSherlock 結束準備進入下一個狀態");}
		
		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0); //hide line
		}
	}
	
	
	//延遲停止轉動
	private IEnumerator delayStopSpin(float time) {
		// Update starts this with a 0.6 s delay.
		yield return new WaitForSeconds(time);
		stopSpin ();
	}
}

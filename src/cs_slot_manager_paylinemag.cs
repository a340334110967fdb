/*
 * Runs a slot machine with a board-game layer on top. For the local player with a nonzero step
 * count, runSlot plays a dice animation, and runBalloon tweens a balloon along an 18-square loop.
 * Landing on square 8 or 14 starts a second move (a full lap, or a walk back to square 0), and
 * squares passed or landed on light or clear five landmark markers. Then spinPlatePlane spins the
 * reels. Once they stop, afterStop picks a prize coroutine by name. That coroutine flashes win
 * lines, plays an icon for each winning symbol whose landmark is lit, turns that marker off,
 * notifies RunGold and sends action 9. initSlotState resets the per-spin state: _runState,
 * _hasBonusShow, _needSend and _bonusIconList.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core.Easing;
using System.Collections.Generic;

public class cs_slot_manager_paylinemag : cs_slot_manager
{
	/// <summary>
	/// TIME_MOVE is the length of an ordinary balloon path tween. TIME_MOVE_AROUND and TIME_DELAY
	/// apply only while _runState is STATE_SECOND_RUNNING, that is, during the lap or the walk
	/// back.
	/// </summary>
	private const float TIME_MOVE = 0.5f;
	private const float TIME_MOVE_AROUND = 1.0f;
	private const float TIME_DELAY = 0.5f;

	/// <summary>
	/// Indexes into _targetPos. Squares 2, 6, 10, 12 and 16 carry landmark markers and are the keys
	/// of _dicLandmarkBonus. Squares 8 and 14 trigger the second move.
	/// </summary>
	private const int INDEX_START_POINT = 0;
	private const int INDEX_BIG_BEN = 2;
	private const int INDEX_REST = 4;
	private const int INDEX_EGYPT = 6;
	private const int INDEX_AROUND_WORLD = 8;
	private const int INDEX_TAJ_MAHAL = 10;
	private const int INDEX_GREAT_WALL = 12;
	private const int INDEX_BACK = 14;
	private const int INDEX_MOUNT_FUJI = 16;

	/// <summary>
	/// Second-move state. runBalloon sets WILL when the roll will land on 8 or 14.
	/// cb_balloon_move_fin sets RUNNING as that move starts, then NONE when it ends.
	/// </summary>
	private const int STATE_SECOND_NONE = 0;
	private const int STATE_SECOND_WILL = 1;
	private const int STATE_SECOND_RUNNING = 2;

	/// <summary>
	/// Each value becomes the suffix of the "vipAnim_{type}" effect name in playSound_vipShow.
	/// </summary>
	private const int SOUND_TYPE_GET_LANDMARK = 1;
	private const int SOUND_TYPE_WIN_BONUS = 2;
	private const int SOUND_TYPE_AROUNDWORLD = 3;
	private const int SOUND_TYPE_BACK = 4;

	private GameObject _goDice;
	private GameObject _goBalloon;
	/// <summary>
	/// Square index of the balloon. balloon_run keeps it in 0..17 with a modulo.
	/// </summary>
	private int _balloonCurPosIndex;
	private int _runState;
	/// <summary>
	/// Makes the landmark bonus sequence run at most once per spin, across both prize coroutines.
	/// </summary>
	private bool _hasBonusShow;
	/// <summary>
	/// Set only in afterStop's fallback branch. It lets playFullPrizeAnimation send action 9
	/// itself.
	/// </summary>
	private bool _needSend;
	/// <summary>
	/// Records which second move is running, so TriggerAction knows whether passing a marker lights
	/// it or clears it.
	/// </summary>
	private int _aroundStartPos;

	protected cs_slot_prize_manager_paylinemag _cs_prize_manager;

	/// <summary>
	/// Fetches the component once from _slot_prize_manager and caches it for later calls.
	/// </summary>
	protected cs_slot_prize_manager_paylinemag getPrizeManager() {
		if(_cs_prize_manager == null) {
			_cs_prize_manager = _slot_prize_manager.GetComponent<cs_slot_prize_manager_paylinemag>();
		}
		return _cs_prize_manager;
	}

	private int _diceNum;
	/// <summary>
	/// Eighteen local positions forming a rectangular loop. Square 0 is bottom right; the loop runs
	/// left along the bottom to 4, up the left side to 8, right along the top to 14, and down the
	/// right side to 17, then wraps to 0.
	/// </summary>
	private Vector3[] _targetPos = new Vector3[] {
		new Vector3(530, -280, -10),
		new Vector3(250, -280, -10),
		new Vector3(0, -280, -10),//大笨鐘
		new Vector3(-250, -280, -10),
		new Vector3(-535, -280, -10),//休息
		new Vector3(-535, -160, -10),
		new Vector3(-535, -20, -10),//埃及金字塔
		new Vector3(-535, 170, -10),
		new Vector3(-535, 280, -10),//環遊世界
		new Vector3(-312, 280, -10),
		new Vector3(-165, 280, -10),
		new Vector3(0, 280, -10),
		new Vector3(155, 280, -10),
		new Vector3(310, 280, -10),
		new Vector3(530, 280, -10),
		new Vector3(530, 170, -10),
		new Vector3(530, -20, -10),
		new Vector3(530, -160, -10)
	};

	//對應 cs_config_slot 橘燈物件順序
	private List<int> _bonusIconList = new List<int>();
	//對應 _targetPos 物件,並以index值替代 key
	private Dictionary<int, GameObject> _dicLandmarkBonus = new Dictionary<int, GameObject>();

	public override void bindLineLayer(string name) {
		base.bindLineLayer(name);

		// Stretches the line layer to match the enlarged plate layout.
		_slot_line_layer.transform.localScale = new Vector3(2f, 1.6f, 2f);
	}

	//建立遊戲中層的視覺圖層
	public override void bindSlotVipAnimManager() {
		// Instantiates the VIP show layer and finds the dice, the balloon and the five landmark
		// markers used later by runDice, balloon_run and landmark_bonus_set.
		GameObject slot_vip_show_layer = (GameObject)GameObject.Instantiate(cs_main.getInstance.getCsAM.data_buffer.getVipAnim);
		slot_vip_show_layer.transform.parent = this.gameObject.transform;
		slot_vip_show_layer.transform.localScale = Vector3.one;
		slot_vip_show_layer.transform.localPosition = new Vector3(0, 0, -25);//-25
		slot_vip_show_layer.transform.name = "_vipShow_object";

		slot_vip_show_layer.transform.Find("BaseGameObject").gameObject.SetActive(true);
		_goDice = slot_vip_show_layer.transform.Find("BaseGameObject/dice").gameObject;
		_goBalloon = slot_vip_show_layer.transform.Find("BaseGameObject/balloon").gameObject;

		string rootName = "BaseGameObject/targetBonus/";
		// Each marker is keyed by its square index, so the balloon's position can look up its
		// marker directly.
		_dicLandmarkBonus.Add(INDEX_BIG_BEN, slot_vip_show_layer.transform.Find(rootName + "x2_bigBen").gameObject);
		_dicLandmarkBonus.Add(INDEX_EGYPT, slot_vip_show_layer.transform.Find(rootName + "x2_egypt").gameObject);
		_dicLandmarkBonus.Add(INDEX_TAJ_MAHAL, slot_vip_show_layer.transform.Find(rootName + "x2_tajMahal").gameObject);
		_dicLandmarkBonus.Add(INDEX_GREAT_WALL, slot_vip_show_layer.transform.Find(rootName + "x2_greatWall").gameObject);
		_dicLandmarkBonus.Add(INDEX_MOUNT_FUJI, slot_vip_show_layer.transform.Find(rootName + "x2_mountFuji").gameObject);

		_dicLandmarkBonus[INDEX_BIG_BEN].transform.localPosition = new Vector3(85, -270f, 0);
		_dicLandmarkBonus[INDEX_EGYPT].transform.localPosition = new Vector3(-525, 64, 0);
		_dicLandmarkBonus[INDEX_TAJ_MAHAL].transform.localPosition = new Vector3(-100, 285, 0);
		_dicLandmarkBonus[INDEX_GREAT_WALL].transform.localPosition = new Vector3(210, 285, 0);
		_dicLandmarkBonus[INDEX_MOUNT_FUJI].transform.localPosition = new Vector3(525, 64, 0);

		// Every marker starts hidden. A marker's active flag is its lit state, read by
		// check_landmark_active.
		_dicLandmarkBonus[INDEX_BIG_BEN].SetActive(false);
		_dicLandmarkBonus[INDEX_EGYPT].SetActive(false);
		_dicLandmarkBonus[INDEX_TAJ_MAHAL].SetActive(false);
		_dicLandmarkBonus[INDEX_GREAT_WALL].SetActive(false);
		_dicLandmarkBonus[INDEX_MOUNT_FUJI].SetActive(false);

		//骰子和氣球初始化設定
		_goDice.SetActive(false);
		_goDice.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		_goBalloon.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
		_goBalloon.transform.localPosition = _targetPos[INDEX_START_POINT];
		// Hides the dice and starts the balloon's looping bob at square 0.
		balloon_standby();

		GameObject objBonusShow = slot_vip_show_layer.transform.Find("BaseGameObject/bonusShow").gameObject;
		// Hands the bonusShow object to the prize manager, which plays icons from it in
		// showIconBonus.
		getPrizeManager().initIconBonus(objBonusShow);
	}

	//修改位置,圖騰
	public override void initPlate(GameObject obj, int[] start_frame) {
		if (isPlayer()) {
			OP_X = -394;
			OP_Y = 300f;
			OFF_X = 197f;
			OFF_Y = -150f;
			this.gameObject.transform.localScale = new Vector3(1, 0.95f, 1);
			// FINAL_Y is the y of the row just past the grid. For example, a _height of 4 gives
			// 300 + (-150 × 4) = -300.
			FINAL_Y = OP_Y + OFF_Y * _height;
			READY_Y = OP_Y;
		}
		//----------------
		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		_slot_id = cs_xml_data.getInstance.getSlotID(bet_id);

		MAX_PLATE = _width * _height;
		_slot_plate = new GameObject[MAX_PLATE];

		//調整側面行
		_plate_id =  new int[] {
			15, 0, 1, 2, 16,
			3, 4, 5, 17,
			6, 7, 8, 18,
			9, 10, 11, 19,
			12, 13, 14
		};

		for (int i = 0; i < _width; i++) {
			for (int j = 0; j < _height; j++) {
				float pos_x = OP_X + OFF_X * i;
				float pos_y = OP_Y + OFF_Y * j;


				GameObject plate_obj = (GameObject)GameObject.Instantiate(obj);
				plate_obj.AddComponent<cs_slot_plate>();
				plate_obj.transform.parent = this.gameObject.transform;
				plate_obj.transform.localScale = new Vector3(1f, 1f, 1f);
				plate_obj.transform.localPosition = new Vector3(pos_x, pos_y, 0.0f);
				plate_obj.transform.name = "plate_" + _plate_id[i * _height + j];

				plate_obj.GetComponent<cs_slot_plate>().addCycleNum(i);

				// Stored by plate id rather than grid order, so _slot_plate[n] is result cell n in
				// runSlot and in the win-line loops.
				_slot_plate[_plate_id[i * _height + j]] = plate_obj;

				//橫列 0 ~ 2 ,直列 0 ~ 4
				PackedSprite ps = plate_obj.GetComponent<PackedSprite>();
				if (_plate_id[i * _height + j] < 15) {
					// start_frame holds 1-based symbols, so 1 is subtracted to get the frame.
					ps.SetFrame("slot", start_frame[ _plate_id[i * _height + j] ] - 1);
				}
				//上下兩排隨便給
				else {
					// Extra cells show a random symbol in [0, symbol_type_num), since no result
					// covers them.
					int randomSymbol = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
					ps.SetFrame("slot", randomSymbol);
				}
				if (_plate_id[i * _height + j] < 15) {
					// Only visible cells record a prize position, in grid traversal order.
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(pos_x, pos_y, 0f));
				}
			}
		}
	}

	//實際跑分效果 
	protected override IEnumerator playFullPrizeAnimation() {
		//取得獲獎路線
		int[] win_line = new int[_slots_result_data.win_line_number];
		for(int i = 0 ; i < win_line.Length ; i++) {
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}

		yield return new WaitForSeconds(0.1f);

		for(int i = 0 ; i < 1 ; i++) {
			for(int k = 0 ; k < win_line.Length ; k++) {
				showPrizelLine(win_line[k]);
			}

			yield return new WaitForSeconds(0.25f);

			for(int k = 0 ; k < win_line.Length ; k++) {
				hidePrizelLine(win_line[k]);
			}

			yield return new WaitForSeconds(0.2f);
		}

		yield return new WaitForSeconds(0.2f);

		//bonus顯示
		if(isPlayer() && !_hasBonusShow) {
			_hasBonusShow = true;

			//檢查獎項目
			if(check_win_bonus()) {
				playSound_vipShow(SOUND_TYPE_WIN_BONUS);
				bool hasBonus = false;

				for(int i = 0 ; i < _bonusIconList.Count ; i++) {
					int winSymbolIndex = _bonusIconList[i];
					int landmarkKey = symbolIndexToMapIndex(winSymbolIndex);

					// Only 0-based symbols 8–12 map to a key. Any other symbol maps to -1, which
					// is not a key, so it is skipped.
					if(check_landmark_active(landmarkKey)) {
						if(GameConfig.DEBUG) {
							Debug.LogWarning("顯示連線bonus動畫 winSymbolIndex = " + winSymbolIndex + ", landmarkKey = " + landmarkKey);
						}
						hasBonus = true;
						getPrizeManager().showIconBonus(winSymbolIndex);
						yield return new WaitForSeconds(1.0f);

						//關閉點燈效果--> by model
						landmark_bonus_set(landmarkKey, false);

						yield return new WaitForSeconds(0.6f);
					}
				}

				//顯示跑分跑錢
				if(hasBonus) {
					ArrayList args = new ArrayList();
					args.Add(_seat_id);
					args.Add(_slots_result_data.win_line_value);
					// The payload is the seat and win_line_value, sent only when at least one
					// landmark icon was shown.
					GameStateSubject.Instance.SubjectNotify((int)cs_trans_state.MACHINE_CONFIG.RunGold, args);
					yield return new WaitForSeconds(0.8f);

					if(GameConfig.DEBUG) {
						Debug.LogWarning("一般 spin 跑錢動畫");
					}
				}
			}

			//playBonusAnimationThenSend會發送action9-->測試先移到這裡
			//在paylinemag還是有BONUS的動畫
			if(_needSend) {
				if(GameConfig.DEBUG) {
					Debug.Log("playFullPrizeAnimation bonus顯示結束，可以進入下一個狀態");
				}
				cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			}
		}

		//中獎路線
		for(int m = 0 ; m < win_line.Length ; m++) {
			SlotsWinLineData line_data = _slots_result_data.win_line_datas[m];

			for (int j = 0; j < line_data.win_symbol_number; j++) {
				//訊號為line_data.win_locIDs[j], 該軸為是line_data.win_locIDs[j] % _width
				_slot_plate[line_data.win_locIDs[j]].SetActive(false);
			}

			if(isPlayer()) {
				// The vipAnim value is passed only for the local player; other seats pass 0.
				getCsSlotPrizeManager().showPrize(m, _slots_result_data.vipAnim);
			} else {
				getCsSlotPrizeManager().showPrize(m, 0);
			}
			for(int k = 0 ; k < 3 ; k++) {
				showPrizelLine(win_line[m]);

				yield return new WaitForSeconds(0.5f);

				hidePrizelLine(win_line[m]);

				yield return new WaitForSeconds(0.5f);
			}
			getCsSlotPrizeManager().hidePrize(m);

			//將中獎訊號打開
			for(int k = 0 ; k < line_data.win_symbol_number ; k++) {
				_slot_plate[line_data.win_locIDs[k]].SetActive(true);
			}

			yield return new WaitForSeconds(0.5f);
		}
		_run_prize_animation = true;
	}
 
	/// <summary>
	/// Same line flash and landmark bonus as playFullPrizeAnimation, but with no per-line prize
	/// loop. It ends by sending action 9 for the local player whether or not a bonus showed.
	/// afterStop picks it for free spins and auto spin.
	/// </summary>
	protected override IEnumerator playLinePrizeAnimationThenSend() {
		//取得獲獎路線
		int[] win_line = new int[_slots_result_data.win_line_number];
		for(int i = 0 ; i < win_line.Length ; i++) {
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}

		//線燈效果
		yield return new WaitForSeconds(0.1f);
		for(int i = 0 ; i < 1 ; i++) {
			for(int k = 0 ; k < win_line.Length ; k++) {
				showPrizelLine(win_line[k]);
			}

			yield return new WaitForSeconds(0.25f);

			for(int k = 0 ; k < win_line.Length ; k++) {
				hidePrizelLine(win_line[k]);
			}

			yield return new WaitForSeconds(0.2f);
		}

		//顯示獲獎骰子位置bonus,跑分跑錢
		if(isPlayer() && !_hasBonusShow) {
			_hasBonusShow = true;

			//檢查獎項目
			if(check_win_bonus()) {
				playSound_vipShow(SOUND_TYPE_WIN_BONUS);
				bool hasBonus = false;

				for(int i = 0 ; i < _bonusIconList.Count ; i++) {
					int winSymbolIndex = _bonusIconList[i];
					int landmarkKey = symbolIndexToMapIndex(winSymbolIndex);

					if(check_landmark_active(landmarkKey)) {
						if(GameConfig.DEBUG) {
							Debug.LogWarning("顯示連線bonus動畫 winSymbolIndex = " + winSymbolIndex + ", landmarkKey = " + landmarkKey);
						}

						hasBonus = true;
						getPrizeManager().showIconBonus(winSymbolIndex);
						yield return new WaitForSeconds(1.0f);

						//關閉特殊圖示點燈效果--> by model
						landmark_bonus_set(landmarkKey, false);

						yield return new WaitForSeconds(0.6f);
					}
				}

				//顯示跑分跑錢
				if(hasBonus) {
					ArrayList args = new ArrayList();
					args.Add(_seat_id);
					args.Add(_slots_result_data.win_line_value);
					GameStateSubject.Instance.SubjectNotify((int)cs_trans_state.MACHINE_CONFIG.RunGold, args);
					yield return new WaitForSeconds(0.8f);

					if(GameConfig.DEBUG) {
						Debug.LogWarning("auto spin 跑錢動畫");
					}
				}
			}
		}

		if(GameConfig.DEBUG) {
			Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
		}

		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}
	}

	/// <summary>
	/// Returns true at the first winning symbol whose landmark marker is lit.
	/// </summary>
	private bool check_win_bonus() {
		bool hasBonus = false;
		for(int i = 0 ; i < _bonusIconList.Count ; i++) {
			int winSymbolIndex = _bonusIconList[i];
			int landmarkKey = symbolIndexToMapIndex(winSymbolIndex);

			if(check_landmark_active(landmarkKey)) {
				hasBonus = true;
				break;
			}
		}

		return hasBonus;
	}

	//	修改橘燈bonus物件控制
	public override void initSlotState() {
		// Clears the previous spin's prize display. StopAllCoroutines also stops any dice,
		// balloon-wait, spin or prize coroutine still running on this component.
		if(getCsSlotPrizeManager().isPrizeLayer()) {
			_run_prize_animation = false;

			for (int i = 0 ; i < MAX_PLATE ; i ++) {
				_slot_plate[i].SetActive(true);
			}

			//prize端 reset 中獎線樣本，打開反白。
			hideAllLine();

			getCsSlotPrizeManager().clearPrizeLayer();
			StopAllCoroutines();

			_animation_name = string.Empty;
		}

		if(isPlayer()) {
			_runState = STATE_SECOND_NONE;
			_hasBonusShow = false;
			_needSend = false;
			_bonusIconList.Clear();
		}
	}

	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin) {
		// The result is assigned again only after setup, at the end of this method.
		_slots_result_data = null;

		_is_free_spin = free_spin;
		initSlotState();
		hideAllLine();

		if(!_is_free_spin) {
			_spinEndCallback = onSpinComplete;

			// special_event 1 selects the jackpot variant of the callback, in both normal and free
			// spin mode.
			if(slots_result_data.special_event == 1) {
				_spinEndCallback = onJackpotSpinComplete;
			}
		} else {
			_spinEndCallback = onFreeSpinComplete;

			if(slots_result_data.special_event == 1) {
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}
		getCsSlotPrizeManager().registerPrizeLayer(slots_result_data, seatID);

		//註冊橘燈bonus
		for(int i = 0 ; i < slots_result_data.win_line_number ; i++) {
			SlotsWinLineData line_data = slots_result_data.win_line_datas[i];
			// win_symbol is 1-based and stored 0-based without duplicates, so a symbol winning on
			// two lines triggers its bonus once. For example, win_symbol 9 is stored as 8, which
			// maps to square 2.
			if(!_bonusIconList.Contains(line_data.win_symbol - 1)) {
				_bonusIconList.Add(line_data.win_symbol - 1);
			}
		}

		//最終轉換後顯示的符號
		for (int i = 0 ; i < slots_result_data.source_symbol_types.Length ; i++) {
			cs_slot_plate slot_plate = _slot_plate[i].GetComponent<cs_slot_plate>();
			slot_plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
		}

		// The balloon's start square comes from the result each spin, not from where the last
		// tween left it.
		_balloonCurPosIndex = slots_result_data.start_pos;
		_slots_result_data = slots_result_data;

		//擲骰子並移動氣球只限本機...
		if(isPlayer() && _slots_result_data.step_num != 0) {
			StartCoroutine("runDice");
		} else {
			StartCoroutine("spinPlatePlane");
		}
	}

	//擲骰子動畫
	private IEnumerator runDice() {
		// Plays dice animation 0, then the animation numbered by step_num, then starts runBalloon
		// about 0.55 s after entry.
		yield return new WaitForSeconds(0.15f);
		_goDice.SetActive(true);
		_goDice.transform.GetComponent<PackedSprite>().PlayAnim(0);

		yield return new WaitForSeconds(0.2f);
		_diceNum = _slots_result_data.step_num;
		_goDice.transform.GetComponent<PackedSprite>().PlayAnim(_diceNum);

		yield return new WaitForSeconds(0.2f);
		StartCoroutine("runBalloon");
	}

	//移動氣球
	private IEnumerator runBalloon() {
		// Waits 1 s for the move, or 2 s when a second move follows. For example, start 5 with a
		// roll of 3 lands on 8, sets WILL and waits 2 s.
		float waitTime = 1f;

		if(_balloonCurPosIndex + _diceNum == INDEX_AROUND_WORLD || _balloonCurPosIndex + _diceNum == INDEX_BACK) {
			_runState = STATE_SECOND_WILL;
			waitTime += 1;
		}

		//移動軌跡
		balloon_run(_balloonCurPosIndex, _diceNum);

		//等移動結束後, 進入正常轉軸
		yield return new WaitForSeconds(waitTime);
		StartCoroutine ("spinPlatePlane");
	}

	private void balloon_standby() {
		_goDice.SetActive(false);

		// Kills any earlier bob by its id before starting a new one, so only one looping tween
		// exists. The bob moves y by -10 relative to the current position, back and forth every
		// 0.5 s.
		HOTween.Kill("standby");
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(0, -10f, 0), true);
		parms.Loops(-1, LoopType.Yoyo);
		parms.Ease(EaseType.Linear);
		parms.Id("standby");
		HOTween.To(_goBalloon.transform, 0.5f, parms);
	}

	/// <summary>
	/// Builds step+1 points from the start square, wrapping at 18. For example, start 15 with 4
	/// steps visits 15, 16, 17, 0, 1 and ends at (15+4) % 18 = 1. A lap uses 18 steps, so 19 points
	/// from 8 back to 8.
	/// </summary>
	private void balloon_run(int start, int step) {
		HOTween.Pause("standby");
		Vector3[] path = new Vector3 [step + 1];

		if(step == 0) {
			return;
		}

		for(int i = 0 ; i < path.Length ; i++) {
			path[i] = _targetPos[(start + i) % _targetPos.Length];
		}

		float duration = TIME_MOVE;
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new PlugVector3Path(path, PathType.Linear));
		parms.Ease(EaseType.Linear);
		if(_runState == STATE_SECOND_RUNNING) {
			parms.Delay(TIME_DELAY);
			duration = TIME_MOVE_AROUND;
			if(GameConfig.DEBUG && isPlayer() ) {
				Debug.LogWarning("跑整圈!! 起始位置 = " + start + ",   步數 = " + step);
			}
		}
		parms.OnComplete(cb_balloon_move_fin);
		HOTween.To(_goBalloon.transform, duration, parms);

		// The index is updated as the tween starts, so cb_balloon_move_fin reads the destination
		// square.
		_balloonCurPosIndex += step;
		_balloonCurPosIndex %= _targetPos.Length;
	}

	private void balloon_runBack() {
		HOTween.Pause("standby");
		// Fifteen points from square 14 down to 0: back along the top, down the left side and
		// along the bottom to the start.
		Vector3[] path = new Vector3 [15];

		for(int i = 0 ; i < path.Length ; i++) {
			path[i] = _targetPos[(INDEX_BACK - i) % _targetPos.Length];
		}

		float duration = TIME_MOVE;
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new PlugVector3Path(path, PathType.Linear));
		parms.Ease(EaseType.Linear);
		if(_runState == STATE_SECOND_RUNNING) {
			parms.Delay(TIME_DELAY);
			duration = TIME_MOVE_AROUND;
		}
		parms.OnComplete(cb_balloon_move_fin);
		HOTween.To(_goBalloon.transform, duration, parms);
		_balloonCurPosIndex = 0;
	}

	private void cb_landmark_bonus_check(TweenEvent data) {
	}

	/// <summary>
	/// Called when any balloon tween completes. It restarts the bob, advances the second-move
	/// state, then lights the marker at the current square. Squares 0, 8 and 14 have no marker, so
	/// those calls do nothing.
	/// </summary>
	private void cb_balloon_move_fin()
	{
		balloon_standby();

		if(_balloonCurPosIndex == INDEX_AROUND_WORLD) {
			if(_runState == STATE_SECOND_WILL) {
				_runState = STATE_SECOND_RUNNING;
				_aroundStartPos = INDEX_AROUND_WORLD;
				// Eighteen steps from square 8 returns to 8. When that lap completes with RUNNING,
				// the branch below sets NONE.
				balloon_run(_balloonCurPosIndex, _targetPos.Length);
				playSound_vipShow(SOUND_TYPE_AROUNDWORLD);
			} else if(_runState == STATE_SECOND_RUNNING) {
				_runState = STATE_SECOND_NONE;
			}
		} else if(_balloonCurPosIndex == INDEX_BACK) {
			if(_runState == STATE_SECOND_WILL) {
				_runState = STATE_SECOND_RUNNING;
				_aroundStartPos = INDEX_BACK;
				balloon_runBack();
				playSound_vipShow(SOUND_TYPE_BACK);
			} else if(_runState == STATE_SECOND_RUNNING) {
				_runState = STATE_SECOND_NONE;
			}
		}

		landmark_bonus_set(_balloonCurPosIndex, true);
	}

	/// <summary>
	/// Ignores keys without a marker. Hiding is immediate. Showing an already lit marker does
	/// nothing. Otherwise it pops the marker from 3× scale to 1× over 0.5 s with EaseInOutBack and
	/// plays the landmark sound.
	/// </summary>
	private void landmark_bonus_set(int key, bool show = true) {
		if(!_dicLandmarkBonus.ContainsKey(key))
			return;

		GameObject go = _dicLandmarkBonus[key];
		TweenParms parms = new TweenParms();

		if(show) {
			if(go.activeInHierarchy) {
				return;
			}

			go.transform.localScale = Vector3.one * 3;
			go.SetActive(true);
			parms.Prop("localScale", Vector3.one);
			parms.Ease(EaseType.EaseInOutBack);

			playSound_vipShow(SOUND_TYPE_GET_LANDMARK);
		} else {
			go.SetActive(false);
			return;
		}

		HOTween.To(go.transform, 0.5f, parms);
	}

	private bool check_landmark_active(int key) {
		if(!_dicLandmarkBonus.ContainsKey(key))
			return false;

		GameObject go = _dicLandmarkBonus[key];
		return go.activeInHierarchy;
	}

	//bonus index轉 planet index
	private int symbolIndexToMapIndex(int symbolIndex) {
		int retPlanet = -1;
		switch(symbolIndex) {
			case 8:
			retPlanet = INDEX_BIG_BEN;
			break;
			case 9:
			retPlanet = INDEX_EGYPT;
			break;
			case 10:
			retPlanet = INDEX_TAJ_MAHAL;
			break;
			case 11:
			retPlanet = INDEX_GREAT_WALL;
			break;
			case 12:
			retPlanet = INDEX_MOUNT_FUJI;
			break;
		}
		return retPlanet;
	}

	/// <summary>
	/// Responds only to "Enter" events during a second move. During the lap, each marker passed is
	/// lit. During the walk back, each lit marker passed is cleared.
	/// </summary>
	public void TriggerAction(cs_TriggerBoxParam param) {
		if(_runState != STATE_SECOND_RUNNING) {
			return;
		}

		if(param._triggerMode.Equals("Enter"))  {
			GameObject go = param._gameObject;
			// Everything after the first five characters of the trigger object's name is parsed as
			// the square key. int.Parse throws if that remainder is not an integer.
			int key = int.Parse(go.name.Substring(5));

			if(_aroundStartPos == INDEX_AROUND_WORLD) {
				if(!check_landmark_active(key)) {
					landmark_bonus_set(key, true);
					if(GameConfig.DEBUG && isPlayer()) {
						Debug.LogWarning("環遊世界_路過, key = " + key);
					}
				}
			} else if(_aroundStartPos == INDEX_BACK) {
				if(check_landmark_active(key)) {
					landmark_bonus_set(key, false);
					if(GameConfig.DEBUG && isPlayer()) {
						Debug.LogWarning("退回原點_路過, key = " + key);
					}
				}
			}
		}
	}

	//訊號轉換圖案(動作)
	protected override IEnumerator spinPlatePlane() {
		//骰子動畫等待時間 --> 有在投骰子的玩家先等待再開始轉動球台
		if(!isPlayer() && _slots_result_data.step_num != 0) {
			// Other seats do not move the balloon. They wait 3.3 s when the roll ends on 8 or 14,
			// or 1.8 s otherwise, roughly covering the local dice and balloon timing.
			if(_slots_result_data.start_pos + _slots_result_data.step_num == INDEX_AROUND_WORLD || _slots_result_data.start_pos + _slots_result_data.step_num == INDEX_BACK) {
				yield return new WaitForSeconds(3.3f);
			} else {
				yield return new WaitForSeconds(1.8f);
			}
		}

		bool fastSpin = _slots_result_data.fastspin;
		for (int i = 0 ; i < _width ; i++) {
			// j walks column i's slice of _plate_id, so each column's plates start together. The
			// yield below staggers columns by 0.15 s.
			for (int j = i * _height ; j < _height + i * _height ; j++) {
				cs_slot_plate slot_plate_script = 
					_slot_plate[
					_plate_id[j]
					].GetComponent<cs_slot_plate>();

				slot_plate_script.Spin(fastSpin, false);
			}

			//設定開始時間差
			yield return new WaitForSeconds(0.15f);
		}
	}

	protected override void afterStop()
	{
		// The callback is cleared after one call, so a second afterStop for the same result does
		// not repeat it.
		if(_spinEndCallback != null) {
			_spinEndCallback(_slots_result_data);
			_spinEndCallback = null;
		}

		//Spin中含獎金，跑分動畫
		ArrayList args = new ArrayList();
		args.Add(_seat_id);
		args.Add(_slots_result_data.ori_win);
		// Notifies RunGold with ori_win for every stop, separately from the line-bonus RunGold
		// sent by the prize coroutines.
		GameStateSubject.Instance.SubjectNotify((int)cs_trans_state.MACHINE_CONFIG.RunGold, args);

		//顯示獩獎訊號
		if(getCsSlotPrizeManager().isPrizeLayer()) {
			if(_slots_result_data.win_line_number > 0 || _slots_result_data.bonus || _slots_result_data.scatter)  {
				//Close Music when Prize Animation
				if( isPlayer() ) {
					cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
				}

				// Branches are checked in priority order: bonus, scatter, jackpot (special_event
				// 1), mega (special_event 2), big win, free spin, auto spin, then plain spin. The
				// first match sets the coroutine name.
				if(_slots_result_data.bonus)  {
					_animation_name = "playBonusAnimationThenSend";
					playSound_winBonus();
				} else if(_slots_result_data.scatter) {
					_animation_name = "playFreeSpinAnimationThenSend";
					playSound_winScatter();
				} else if(_slots_result_data.special_event == 1) {
					_animation_name = "playFullPrizeAnimation";
					changeState((int)cs_trans_state.MACHINE_CONFIG.BigWin);
					playSound_winJackpot();
				} else if(_slots_result_data.special_event == 2) {
					_animation_name = "playFullPrizeAnimation";
					changeState((int)cs_trans_state.MACHINE_CONFIG.MegaWin);
					playSound_winLine();
				} else if(isBigWin()) {
					_animation_name = "playFullPrizeAnimation";
					changeState((int)cs_trans_state.MACHINE_CONFIG.SuperWin);
					playSound_winLine();
				} else if(_is_free_spin) {
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine();
				} else if(isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch) {
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine();
				} else {
					_animation_name = "playFullPrizeAnimation";

					//只在本機上送出9 消息, 送出後, 會 呼叫changeState (...)
					//並 進入 cs_trans_state_wait_data 等候
					if(isPlayer()) {
						_needSend = true;
						playSound_winLine();
					}
				}

				_run_prize_animation = true;
			}
		} else {
			//結束場景動畫，送訊息
			if(isPlayer()) {
				cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			}
		}

		_stop_conut = 0;
	}

	public override void playSound_winLine() {
		//一般中獎音效
		if(isPlayer()) {
			// Only the local player hears win sounds; other seats play nothing.
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", false);
		}
	}

	//bonus_vip show sound play
	private void playSound_vipShow(int type) {
		//一般中獎音效
		if(isPlayer()) {
			//如果使用原本slot_manager 會撥放 win_bonus.ogg win_scatter.ogg win_jackpot.ogg 這路個音檔
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", type), false);
		}
	}
}

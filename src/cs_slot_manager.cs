/*
 * Runs one seat's slot reel board. It builds the grid of reel cells, spins them toward a server
 * result, counts reel stops, and once every cell has stopped chooses a win animation, a VIP show,
 * or a request for the next state. runSlot stores the result and the completion callback,
 * spinPlatePlane starts the reels one after another, and each stopped cell calls stop, whose last
 * call leads to afterStop. afterStop picks a coroutine by name and raises _run_prize_animation for
 * Update to start; it may also set _state, whose frame counter in Update delays the big-win,
 * mega-win and jackpot coin shows. Most sounds, popups and next-state requests happen only for the
 * local player's seat, while other seats get lighter coin and overall displays.
 * bindSlotPrizeManager must run before initPlate, and initPlate must run before
 * bindSlotVipAnimManager and any spin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class cs_slot_manager : MonoBehaviour
{
	/// <summary>
	/// Signature of the handler that afterStop calls once with the finished spin result; runSlot
	/// picks which handler to use.
	/// </summary>
	public delegate void spinEndCallback(cs_slots_result_data spin_result);
	/// <summary>
	/// Set by runSlot and cleared by afterStop right after it is invoked, so it fires at most once
	/// per spin.
	/// </summary>
	protected spinEndCallback _spinEndCallback;
	/// <summary>
	/// Result of the current spin, read by the stop logic and by nearly every animation coroutine;
	/// runSlot sets it to null first and assigns the new result only after the plates have their
	/// targets.
	/// </summary>
	protected cs_slots_result_data _slots_result_data;
	protected bool _is_free_spin;
	
	/// <summary>
	/// Starts at -1 and is compared with the local player's SeatID in isPlayer, so an unassigned
	/// seat never counts as the player.
	/// </summary>
	protected int _seat_id = -1;
    public int seatID {
        get { return _seat_id; }
        set { _seat_id = value; }
    }
	
	/// <summary>
	/// OP_X/OP_Y give the local position of the first cell; OFF_X is the step between reels and
	/// OFF_Y the step between cells of one reel (see initPlate).
	/// </summary>
	public float OP_X = -1f;
	public float OP_Y = -1f;
	public float OFF_X = -1f;
	public float OFF_Y = -1f;

	/// <summary>
	/// _width is the reel count (outer loop) and _height the cell count per reel. The 20-entry
	/// _plate_id table makes initPlate work only when their product is 20, for example 5 reels of 4
	/// cells.
	/// </summary>
	public int _width = -1;
	public int _height = -1;
	protected int MAX_PLATE;
	
	/// <summary>
	/// FINAL_Y and READY_Y are derived in Awake from the inspector values and hidden from the
	/// inspector so they are not edited by hand.
	/// </summary>
	[HideInInspector]
	public float FINAL_Y = -1f;
	[HideInInspector]
	public float READY_Y = -1f;

	protected GameObject _slot_line_layer;
	protected GameObject _slot_prize_manager;
	protected GameObject _slot_vipAnim_manager;

    protected cs_slot_prize_manager _cs_slot_prize_manager;
    protected cs_slot_line_layer _cs_slot_line_layer;

	/// <summary>
	/// Indexed by cell id, not by creation order; ids 0-14 are the result cells, 15-19 the extra
	/// cell on top of each reel.
	/// </summary>
	protected GameObject[] _slot_plate;
	/// <summary>
	/// Maps creation index (reel * _height + cell) to cell id: each reel's first-created cell gets
	/// an id from 15 up, the other three get consecutive result ids.
	/// </summary>
	protected int[] _plate_id;

	/// <summary>
	/// Filled only by the runSlot overload that takes explicit prize lines and positions.
	/// </summary>
	protected int[] _prize_line;
	protected PrizeInfo[][] _prize_plate_info;

	/// <summary>
	/// Raised by afterStop and by playFullPrizeAnimation; Update lowers it and starts the coroutine
	/// named in _animation_name.
	/// </summary>
	protected bool _run_prize_animation;
	// 判斷是第幾個結束 曲盤動畫
	protected int _stop_conut;
	
	
	// 判斷該玩家是否為自己
    public bool isPlayer() {
        // True only when this board's seat matches the local player's seat.
        return (_seat_id == cs_player_self_data.getInstance.SeatID)? true: false;
    }

	/// <summary>
	/// Must name a coroutine method of this component, because Update starts it by string;
	/// initSlotState empties it.
	/// </summary>
	protected string _animation_name = string.Empty;
	
	// 主盤面的四種特殊狀態
	protected int _state;
	/// <summary>
	/// Counts Update frames since the last changeState; the big-win and mega-win shows start at 100
	/// frames, the jackpot show at 15.
	/// </summary>
	protected int _state_frame;

	// 是否為vip滾輪
	public bool _isVipSlot;
	/// <summary>
	/// _isChangeShowSlot, _slot_id and _vipMode are filled by initPlate from the bet id and the XML
	/// data; _vipMode stays -1 when the slot has no change-show entry.
	/// </summary>
	public bool _isChangeShowSlot;
	protected int _slot_id = -1;
	public int _vipMode = -1;

	// vipShow框架
	protected cs_vipShow_base _vipShow = null;

	/// <summary>
	/// Set by playVipAction_mode1 and consumed by playVipSubAnimation on the next spin, which then
	/// plays the "after" sub show unconditionally.
	/// </summary>
	protected bool _needShowVipEndAnim;
	
	// VIP 魔術的選擇
	protected const int VIPACT_MODE1_ANIM = 1;
	/// <summary>
	/// These values match the cases of the _vipMode switch in stop.
	/// </summary>
	protected const int VIPACT_MODE2_ICON = 2;
	protected const int VIPACT_MODE3_BONUS = 3;
	protected const int VIPACT_MODE4_RICH = 4;

	public bool sound_once = true;

	public int[] stack_icon = new int[15];
    public int[] stack_line = new int[5];

	public int[] last_spin_icon = new int[5];

	// slot animation manager;
	protected cs_slot_animation_manager _slot_animation_manager;
	
	/// <summary>
	/// Caches the component on first use; bindSlotPrizeManager must have run, or
	/// _slot_prize_manager is null and the call throws.
	/// </summary>
	protected cs_slot_prize_manager getCsSlotPrizeManager() {
		if (_cs_slot_prize_manager == null) {
			_cs_slot_prize_manager = _slot_prize_manager.GetComponent<cs_slot_prize_manager>();
		}
		return _cs_slot_prize_manager;
	}
	
	/// <summary>
	/// Same lazy cache for the line layer; bindLineLayer must have run first.
	/// </summary>
	protected cs_slot_line_layer getCsSlotLineLayer() {
		if (_cs_slot_line_layer == null) {
			_cs_slot_line_layer = _slot_line_layer.GetComponent<cs_slot_line_layer>();
		}
		return _cs_slot_line_layer;
	}

	
	// 設定背景
	public virtual void setBackground(GameObject obj) {
	}

	// 綁定連線
	public virtual void bindLineLayer(string name) {
		// Loads the prefab by name and clones it under this board. Assigning transform.parent
		// keeps world values, so the prefab's local scale and position are copied afterwards to
		// place the clone relative to this board.
		GameObject line_layer = (GameObject)ResourcesBundleLoader.Load(name);
		_slot_line_layer = (GameObject)Instantiate(line_layer);
		_slot_line_layer.transform.parent = this.gameObject.transform;
		_slot_line_layer.transform.localScale = line_layer.transform.localScale;
		_slot_line_layer.transform.localPosition = line_layer.transform.localPosition;
	}

	// 綁定得獎魔術
	public void bindSlotPrizeManager() {
		// Transform.Find returns null when the child is missing, and reading .gameObject on it
		// then throws, so the board prefab must contain a child with this exact name.
		_slot_prize_manager = this.transform.Find("slot_prize_manager").gameObject;
	}

	//綁定vip魔術
	public virtual void bindSlotVipAnimManager() {

		// Clones the VIP show prefab held by the asset manager's data buffer and places it under
		// the board at z -25.
		GameObject vipObject = (GameObject)Instantiate(cs_main.getInstance.getCsAM.data_buffer.getVipAnim);
		vipObject.transform.parent = this.gameObject.transform;
		vipObject.transform.localScale = new Vector3(1, 1, 1);
		vipObject.transform.localPosition = new Vector3(0, 0, -25);
		vipObject.transform.name = "_vipShow_object";
		_vipShow =   vipObject.transform.GetComponent<cs_vipShow_base>();
		
		// initData needs _slot_id, and the loop below reads _slot_plate, so initPlate must already
		// have run.
		_vipShow.initData(_slot_id);
		_vipShow.initShow();

		// Copies the local positions of result cells 0-14 so the VIP show can place its effects
		// over each cell.
		for (int  i = 0; i < 15 ; i ++ ){
			_vipShow._animPos[i] = _slot_plate[i].transform.localPosition;
		}
	}

	// 綁定滾輪動畫
	public virtual void bindSlotAnimationManager(GameObject slotAnim){
		// Logs an error instead of throwing when the object lacks the component; playSlotAnimation
		// then stays a no-op.
		_slot_animation_manager = slotAnim.GetComponent<cs_slot_animation_manager>();
		if (_slot_animation_manager)
		{
			_slot_animation_manager.init(_slot_id);
		}else
		{
			Debug.LogError("cs_slot_animation_manager script not found!!!");
		}
	}
	
	// 初始化盤面
	public virtual void initPlate(GameObject obj, int[] start_frame) {
		// The slot id, VIP flags and VIP mode all come from the current table's bet id through the
		// XML data, so the table info must be set before the board is built.
		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		_slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
		_isVipSlot = (cs_xml_data.getInstance.isVipSlot(_slot_id) > 0)?true:false;
		_isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(_slot_id);
		
		cs_changeshow_data_xml tempData = cs_xml_data.getInstance.getVipChangeShowData("slot_id",_slot_id);
		if (tempData != null)
		{
			_vipMode = tempData.getShowType;
		}

		// Also the length of _slot_plate and the loop bound in initSlotState.
		MAX_PLATE = _width * _height;
		
		_slot_plate = new GameObject[MAX_PLATE];
		_plate_id = new int[]{15,0,1,2,16,3,4,5,17,6,7,8,18,9,10,11,19,12,13,14};
		
		// Example: OP_X = -200, OFF_X = 100, OP_Y = 150, OFF_Y = -100 puts reel 2, cell 1 at (0,
		// 50).
		for (int row = 0; row < _width; row++) {
			for( int column = 0; column < _height; column++) {
				// 求出盤面上的 X軸 和 Y軸
				float xx = OP_X + OFF_X * row; 
				float yy = OP_Y + OFF_Y * column;
				
				// Prefab物件實體化 放入父子關係下 放正確的座標
				GameObject obj1 = (GameObject)Instantiate(obj);
				obj1.AddComponent<cs_slot_plate>();

				obj1.transform.parent = this.gameObject.transform;
				obj1.transform.localScale = new Vector3(1, 1, 1);
				obj1.transform.localPosition = new Vector3(xx, yy, 0);
				// Objects are named by cell id, so "plate_15" is the top cell of the first reel.
				obj1.transform.name = "plate_" + _plate_id[row * _height + column];
				
				// 循環次數配置
				obj1.GetComponent<cs_slot_plate>().addCycleNum(row);
				
				// 初始滾輪物件
				_slot_plate[_plate_id[row * _height + column]] = obj1;
				
				PackedSprite ps = obj1.GetComponent<PackedSprite>();

				// start_frame holds 1-based symbols for cells 0-14 and needs at least 15 entries;
				// a value of 3 shows sprite frame 2.
				if (_plate_id[row * _height + column] < 15) {
					ps.SetFrame("slot", start_frame[_plate_id[row * _height + column]]-1);
				}
				else {
					// The top cells show a random symbol; Random.Range with ints excludes the
					// upper bound, so frames run from 0 to symbol_type_num - 1.
					int rand = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
					ps.SetFrame("slot", rand);
				}

				// 設定盤面座標
				if (_plate_id[row * _height + column] < 15) {
					// Result cell ids rise in creation order (0,1,2 on the first reel, 3,4,5 on
					// the second), so _prize_position ends up indexed by cell id; entries are
					// appended, so each initPlate call adds 15 more.
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(xx, yy, 0));
				}
			}
		}
		getCsSlotPrizeManager().seatID = _seat_id;

	}

	// 初始化時執行的動作
	protected void Awake() {
		// Example: OP_Y = 150, OFF_Y = -100 and _height = 4 give FINAL_Y = -250, one step past the
		// last cell.
		FINAL_Y = OP_Y + OFF_Y * _height;
		READY_Y = OP_Y;
	}
	// Use this for initialization
	protected void Start () {
		
	}

	// Update is called once per frame
	protected void Update () {
        // Starting the named coroutine here defers it to the next frame, after afterStop or
        // playFullPrizeAnimation has finished setting the name and flag.
        if (_run_prize_animation) {
            _run_prize_animation = false;
            StartCoroutine(_animation_name);
        }
		// Once _state_frame reaches its threshold it stops counting, so each show starts once;
		// changeState must reset the frame for another show.
		switch (_state) {
            // 主盤面的時間刻度開始
			case DefSlot.STATE_BIG_WIN:
				if (_state_frame < 100) {
					_state_frame++;
					if (_state_frame >= 100) {
						if (GameConfig.DEBUG) {
							Debug.Log("顯示 big win");
						}
						StartCoroutine(playBigWinCoin(isPlayer()));
					}
				}
				break;
			case DefSlot.STATE_MEGA_WIN:
				if (_state_frame < 100) {
					_state_frame++;
					if (_state_frame >= 100) {
						if (GameConfig.DEBUG) {
							Debug.Log("顯示 mega win");
						}
						StartCoroutine(playMegaWinCoin(isPlayer()));
					}
				}
				break;
			case DefSlot.STATE_JACKPOT:
				if (_state_frame < 15) {
					_state_frame++;
					if (_state_frame >= 15) {
						if (GameConfig.DEBUG) {
							Debug.Log("顯示 Jackpot");
						}
						StartCoroutine(playJackpotCoin(isPlayer()));
					}
				}
				break;
		}
	}

	// 曲盤面滾動 - 一般模式
	protected virtual IEnumerator spinPlatePlane() {
		
		// Starts every cell of a reel together, then waits 0.15 s before the next reel, so with 5
		// reels the last starts 0.6 s after the first.
		bool fastSpin = _slots_result_data.fastspin;
		// 第幾行
		for (int row = 0; row < _width; row ++) {
			// Here column runs over creation indexes of the current reel and is mapped to a cell
			// id through _plate_id.
			for (int column = (row * _height); column < _height + (row * _height); column ++) {
				cs_slot_plate plate = _slot_plate[_plate_id[column]].GetComponent<cs_slot_plate>();
				
				// 開燈骰子-vip魔術
				if (_isChangeShowSlot && _vipMode == 2)
				{
					cs_changeshow_data_xml tempData = cs_xml_data.getInstance.getVipChangeShowData("slot_id",_slot_id);
					
					if (tempData != null)
					{
						if (row == tempData.getSpSymbolRow)
						{
							plate.Spin(fastSpin,true);
						}else
						{
							plate.Spin(fastSpin, false);
						}
					}else
					{
						plate.Spin(fastSpin, false);
					}
				}else{
					plate.Spin(fastSpin, false);
				}
			}
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	// 曲盤面結束後 顯示得獎接續的動畫 - 一般模式 <播放大獎，中獎線連連看，獨立 Coroutine>
	protected virtual IEnumerator playFullPrizeAnimation() {
		
		// 開啟隱藏3個prize_reel
		if (getCsSlotPrizeManager().isAllReelPrize())
		{
			// The full-reel prize effect is hidden after the configured payout delay, on its own
			// coroutine, while the line display below continues.
			StartCoroutine(hideReelEffect(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
		}
		
		// Collects the ids of the winning lines; win_line_number must not exceed the length of
		// win_line_datas.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i ++) {
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		yield return new WaitForSeconds(0.1f);
		
		int count =0;
		// All winning lines flash together twice, 0.45 s per round.
		while(count < 2)
		{
			for (int i = 0; i < win_line.Length; i ++) {
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.25f);
			
			for (int i = 0; i < win_line.Length; i ++) {
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.2f);
				
			count++;
		}

		yield return new WaitForSeconds(0.2f);
		
		// The full-reel prize is shown for 1 s between the group flash and the per-line sequence.
		if (getCsSlotPrizeManager().isAllReelPrize()) {
			getCsSlotPrizeManager().showAllReelPrize();
			yield return new WaitForSeconds(1.0f);
			getCsSlotPrizeManager().hideAllReelPrize();
		}

		// Each line in turn: its winning cells are hidden behind prize layer j, the line flashes
		// three times (2.4 s), then the cells return, followed by 0.5 s of pause.
		for (int j = 0; j < win_line.Length; j ++) {
			SlotsWinLineData line_data = _slots_result_data.win_line_datas[j];
			for (int i = 0; i < line_data.win_symbol_number; i ++) {
				_slot_plate[line_data.win_locIDs[i]].SetActive(false);
				
				// VIP cell effects are shown only on the player's board in VIP mode 2 when the
				// result carries a VIP animation.
				if (_isChangeShowSlot && _vipMode == 2 && isPlayer() && _slots_result_data.vipAnim != 0)
				{
					_vipShow.onPlateShowByIndex(line_data.win_locIDs[i]);
				}
			}
			
			// Only the player's board passes the result's VIP animation to the prize layer; other
			// seats always pass 0.
			if (isPlayer()) {
				getCsSlotPrizeManager().showPrize(j,_slots_result_data.vipAnim);
			}else
			{
				getCsSlotPrizeManager().showPrize(j,0);
			}
			// --------------------------------- 閃爍次數 ------------------------------------
			int count2 =0;
			while(count2 < 3)
			{
				showPrizelLine(win_line[j]);
				yield return new WaitForSeconds(0.3f);
				hidePrizelLine(win_line[j]);
				yield return new WaitForSeconds(0.5f);
				
				count2++;
			}
			// --------------------------------- 閃爍次數 ------------------------------------

			getCsSlotPrizeManager().hidePrize(j);
			for (int i = 0; i < line_data.win_symbol_number; i ++) {
				_slot_plate[line_data.win_locIDs[i]].SetActive(true);
			}
			
			yield return new WaitForSeconds(0.5f);
		}

		// Raising the flag with _animation_name unchanged makes Update start this coroutine again,
		// so the display loops until initSlotState stops it.
		_run_prize_animation = true;
	}

	// 秀盤面結束後 顯示得獎接續的動畫 - 一般模式 , 特別盤面 <播放大獎，中獎線連連看，獨立 Coroutine>
	private IEnumerator playSpecailShowTypeAnimation(){
		// Gives the special show types one extra second before the normal end-of-spin handling.
		yield return new WaitForSeconds(1f);
		afterStop();
	}
    
	// 完全動畫結束後 才換下一個狀態
	private IEnumerator playOverallAnimationThenSend() {
		// Waits the payout delay, then either notifies the overall-finished event with the seat
		// (player) or shows the overall result on another seat's board.
		yield return new WaitForSeconds(cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime);
		
		if (isPlayer()) {
			// 相當於該玩家的overall時間結束
			System.Collections.ArrayList arg_list = new System.Collections.ArrayList();
			arg_list.Add(_seat_id);
			GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_Slot_Overall, arg_list);
		} else {
			// 此時 獎倍是否顯示在 overall移動至中獎的位置裡面
			getCsSlotPrizeManager().showOtherOverall();
		}


		// Mega win is checked before big win; when neither applies, only the player's board
		// requests the next state here.
		if (_slots_result_data.special_event == DefSlot.SLOTS_SPECIAL_EVENT_MEGA_WIN) {
			changeState(DefSlot.STATE_MEGA_WIN);
		}
		else if (isBigWin()) {
			changeState(DefSlot.STATE_BIG_WIN);
		} else {
			if (GameConfig.DEBUG) {
			Debug.Log("playOverallAnimationThenSend 結束準備進入下一個狀態");
			}
			if (isPlayer()) {
				cs_net_sender_slots.getInstance.sendAction(DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE, 0, 0);
			}
		}
		
		// After 2 s the overall display is closed: the player's overall popup ends, other seats
		// hide their overall layer.
		yield return new WaitForSeconds(2 + 0);
		

		// 此時是確實影片不見的時間
		if (isPlayer()) {
			cs_slot_main.getInstance.getNguiSlotOverall.fullAnimEnd();
		} else {
			//，獎倍不見了在Overall移動到背景的顯示區域
			getCsSlotPrizeManager().hideOtherOverall();
		}
	}
	
	// 曲盤面結束後 顯示得獎接續的動畫 - Bonus 模式 <播放大獎，中獎線連連看，等待緩衝時間，Bonus動畫，緩衝時間等待後獨立 Coroutine>
	private IEnumerator playBonusAnimationThenSend() {

		// Bonus flow: winning lines flash twice if there are any, the bonus cells are covered by
		// prize layer 0 for 1.7 s, then 1.8 s later the player requests the next state.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i ++) {
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		// 開啟隱藏3個prize_reel
		if (getCsSlotPrizeManager().isAllReelPrize())
		{
			// Unlike playFullPrizeAnimation, the full-reel effect here is hidden after a fixed 0.5
			// s.
			StartCoroutine(hideReelEffect(0.5f));
		}
		
		// --- 畫線顯示 ---
		if (win_line.Length > 0) {
			yield return new WaitForSeconds(0.1f);
			
			int count =0;
			while(count < 2)
			{
				for (int i = 0; i < win_line.Length; i ++) {
					showPrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.25f);
				
				for (int i = 0; i < win_line.Length; i ++) {
					hidePrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.2f);
				
				count++;
			}

			yield return new WaitForSeconds(0.5f);
		}
		// --- 畫線顯示 ---
		
		SlotsWinBonusData bonus_data = _slots_result_data.win_bonus_data;
		
		// 隱藏有中獎的圖示 icon_motion 秀出來 
		for (int i = 0; i < bonus_data.loc.Length; i ++) {
			// bonus_data.loc holds cell ids, used directly as _slot_plate indexes.
			_slot_plate[bonus_data.loc[i]].SetActive(false);
		}
		
		// 秀出bonus的動畫
		getCsSlotPrizeManager().showPrize(0,0);
		yield return new WaitForSeconds(1.7f);
		getCsSlotPrizeManager().hidePrize(0);
		
		// 恢復顯示有中獎的圖示
		for (int i = 0; i < bonus_data.loc.Length; i ++) {
			_slot_plate[bonus_data.loc[i]].SetActive(true);
		}
		
		yield return new WaitForSeconds(1.8f);
		
		if(GameConfig.DEBUG) {
			Debug.Log("playBonusAnimationThenSend 結束準備進入下一個狀態");
		}
		
		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction(DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE, 0, 0);
		}
	}
	
	// 曲盤面結束後 顯示得獎接續的動畫 - FreeSpin 模式 <播放大獎，中獎線連連看，等待緩衝時間，FSGame 動畫，緩衝時間等待後獨立 Coroutine>
	protected virtual IEnumerator playFreeSpinAnimationThenSend() {
		
		// Same structure as the bonus flow, but the covered cells come from the scatter data and
		// the closing wait is 0.8 s.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i ++) {
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		
		// 開啟隱藏3個prize_reel
		if (getCsSlotPrizeManager().isAllReelPrize())
		{
			StartCoroutine(hideReelEffect(0.5f));
		}
		
		// --- 畫線顯示 ---
		if (win_line.Length > 0) {
			yield return new WaitForSeconds(0.1f);
			
			int count =0;
			while(count < 2)
			{
				for (int i = 0; i < win_line.Length; i ++) {
					showPrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.25f);
				
				for (int i = 0; i < win_line.Length; i ++) {
					hidePrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.2f);
				
				count++;
			}
			yield return new WaitForSeconds(0.2f);
			
		}
		
		
		SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
		
		// 隱藏有中獎的圖示 icon_motion 秀出來 
		for (int i = 0; i < Scatter_data.loc.Length; i ++) {
			_slot_plate[Scatter_data.loc[i]].SetActive(false);
		}
		
		// 秀出bonus的動畫
		getCsSlotPrizeManager().showPrize(0,0);
		yield return new WaitForSeconds(1.7f);
		getCsSlotPrizeManager().hidePrize(0);
		
		// 恢復顯示有中獎的圖示
		for (int i = 0; i < Scatter_data.loc.Length; i ++) {
			_slot_plate[Scatter_data.loc[i]].SetActive(true);
		}
		yield return new WaitForSeconds(0.8f);
		
		if(GameConfig.DEBUG) {
			Debug.Log("playFreeSpinAnimationThenSend 結束準備進入下一個狀態");
		}
		
		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction(DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE, 0, 0);
		}
	}

	// 曲盤面結束後 顯示得獎接續的動畫 - 自動模式 <播放中獎線連連看，獨立 Coroutine>
	protected virtual IEnumerator playLinePrizeAnimationThenSend() {
		// Short form used for free spins and auto spin: lines flash twice as a group, with no
		// per-line sequence, then the player requests the next state.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i ++) {
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}

		// 開啟隱藏3個prize_reel
		if (getCsSlotPrizeManager().isAllReelPrize())
		{
			StartCoroutine(hideReelEffect(0.5f));
		}
		
		yield return new WaitForSeconds(0.1f);
		
		int count =0;
		while(count < 2)
		{
			for (int i = 0; i < win_line.Length; i ++) {
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.25f);
			
			for (int i = 0; i < win_line.Length; i ++) {
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.2f);
			
			count++;
		}
		
		if(GameConfig.DEBUG) {
			Debug.Log("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
		}
		if (isPlayer()) {
			cs_net_sender_slots.getInstance.sendAction(DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE, 0, 0);
		}
	}
	
	// 曲盤面結束後 顯示得獎接續的動畫 - Icon 模式 <播放大獎，中獎icon，等待緩衝時間，排列icon模式，獨立 Coroutine>
	protected virtual IEnumerator playIconPrizeAnimation() {
		// Ends at once by default; the method is virtual so a derived board can supply an icon
		// display.
		yield break;
	}
	
	/// <summary>
	/// Waits the given number of seconds, then hides the full-reel prize effect.
	/// </summary>
	private IEnumerator hideReelEffect(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		getCsSlotPrizeManager().hideAllReelPrize();
	}
	
	// 秀出中大獎
	protected virtual IEnumerator playBigWinCoin(bool isPlayer) {
		// ------ 計算獎倍 ----
		double total_bet = (long)_slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul; 
		cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);
		int coin_type = 0;
		float wait_time = 7.5f;
		// Thresholds here come from the per-slot XML data. Example: win 5000 on a total bet of 250
		// gives ratio 20; if the silver threshold is 20, coin type 1 with 15 s is chosen,
		// otherwise coin type 0 with 7.5 s.
		if ((_slots_result_data.win_line_value / total_bet) >= _data.getSilverBigWinMul) {
			coin_type = 1;
			wait_time = 15f;
		}
		else if ((_slots_result_data.win_line_value / total_bet) >= _data.getCopperBigWinMul) {
			coin_type = 0;
			wait_time = 7.5f;
		}
		
		System.Collections.ArrayList args = new System.Collections.ArrayList();
		cs_ngui_message_big_win cs_bw = null;

		// ------ 秀出現在獲得多少分數，和等待時間結束 ----
		if (isPlayer) {
			if (GameConfig.DEBUG) {
				Debug.LogWarning(_slots_result_data.win_line_value);
			}
			args.Add(_slots_result_data.win_line_value);

			if (GameConfig.DEBUG) {
				Debug.LogWarning(total_bet);
			}
			args.Add(total_bet);

			if (GameConfig.DEBUG) {
				Debug.LogWarning(_slot_id);
			}
			args.Add(_slot_id);

			// The popup is queued; the loop below polls every 0.3 s until the message manager's
			// current type is SMALL_WIN, and only then takes the popup object.
			cs_main.getInstance.getCsMM.addMessage((int)MessageEnum.SMALL_WIN, args, MsgUniqueType.NORMAL);

			GMethod.askRateUs();			
			
			while (cs_main.getInstance.getCsMM.GetMsgType() != (int)MessageEnum.SMALL_WIN) {
				yield return new WaitForSeconds(0.3f);
			}
			
			cs_bw = (cs_ngui_message_big_win)(cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win);
			// The wait time is passed so the sound picks silver for 15 s and copper for 7.5 s.
			playSound_winBigWin(wait_time);
		} else {
			// Other seats show only a coin effect on the board, lasting as long as the wait below.
			getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
		}
		
		System.Collections.ArrayList tempArgs = new System.Collections.ArrayList();
		tempArgs.Add(_seat_id);
		
		GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_BigWin, tempArgs);
		// The show lasts 110 % of the wait time: 8.25 s for copper, 16.5 s for silver.
		yield return new WaitForSeconds(wait_time * 1.1f);
		
		// playerFunc
		if (isPlayer) {
			if (GameConfig.DEBUG) {
				Debug.Log("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType() + " <------------------------");
				Debug.Log("_cs_ngui_message_big_win (2) : " + (cs_bw != null ? cs_bw.ToString() : "null") + " <------------------------");
			}

			if (cs_bw != null) {
				if (GameConfig.DEBUG) {
					Debug.Log("停止 big win : (hideCoin now !!)");
				}
				cs_bw.hideCoin();
			}
			else {
				// If the current popup is not a big-win popup, the cast yields null and the coin
				// cannot be hidden, which is logged as an error.
				Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}
			
			stopSound_winBigWin(wait_time);
		}
		// A final 3 s pause keeps the coroutine alive after the show ends.
		yield return new WaitForSeconds(3);
    }
	
	// 秀出中特大獎
	protected virtual IEnumerator playMegaWinCoin(bool isPlayer) {
		// ------ 計算獎倍 ----
		int coin_type = 3;
		float wait_time = 15f;
		
		System.Collections.ArrayList args = new System.Collections.ArrayList();
		cs_ngui_message_mega_win cs_mw = null;

		// ------ 秀出現在獲得多少分數，和等待時間結束 ----
		if (isPlayer) {
			if (GameConfig.DEBUG) {
				Debug.Log("playMegaWinCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
			}
			args.Add(_slots_result_data.win_line_value);
			
			cs_main.getInstance.getCsMM.addMessage((int)MessageEnum.MEGA_WIN, args, MsgUniqueType.NORMAL);

			GMethod.askRateUs();	
			
			while (cs_main.getInstance.getCsMM.GetMsgType() != (int)MessageEnum.MEGA_WIN) {
				yield return new WaitForSeconds(0.3f);
			}
			
			cs_mw = (cs_ngui_message_mega_win)(cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win);
			playSound_winMegaWin();
		} else {
			getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
		}
		
		System.Collections.ArrayList tempArgs = new System.Collections.ArrayList();
		tempArgs.Add(_seat_id);
		
		GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_MegaWin, tempArgs);

		yield return new WaitForSeconds(wait_time * 1.1f);
        
		if(isPlayer){
            if (cs_mw != null) {
				if (GameConfig.DEBUG) {
					Debug.Log("停止 Jackpot : (hideCoin now !!)");
				}
				cs_mw.hideCoin();
			}
			else {
				Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}
			
			stopSound_winMegaWin();
		}
        yield return new WaitForSeconds(3);
    }

	// 秀出大獎
	protected virtual IEnumerator playJackpotCoin(bool isPlayer) {
		// ------ 計算獎倍 ----
		int coin_type = 2;
		// Jackpot uses coin type 2 and 30 s, shown for 33 s; its popup is queued as BIG_WIN and
		// waited for in the same way.
		float wait_time = 30f;
		
		System.Collections.ArrayList args = new System.Collections.ArrayList();
		cs_ngui_message_jackpot cs_jp = null;
		
		// ------ 秀出現在獲得多少分數，和等待時間結束 ----
		if (isPlayer) {
			if (GameConfig.DEBUG) {
				Debug.Log("playJackpotCoin : " + _slots_result_data.win_line_value + " [win_line_value]");
			}
			args.Add(_slots_result_data.win_line_value);
			
			cs_main.getInstance.getCsMM.addMessage((int)MessageEnum.BIG_WIN, args, MsgUniqueType.NORMAL);

			GMethod.askRateUs();
			
			while (cs_main.getInstance.getCsMM.GetMsgType() != (int)MessageEnum.BIG_WIN) {
				yield return new WaitForSeconds(0.3f);
			}
			cs_jp = (cs_ngui_message_jackpot)(cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot);
			playSound_winJackpot_sound();
		} else {
			getCsSlotPrizeManager().showCoin(coin_type, wait_time * 1.1f);
		}
		
		System.Collections.ArrayList tempArgs = new System.Collections.ArrayList();
		tempArgs.Add(_seat_id);
		
		GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_Jackpot, tempArgs);
		yield return new WaitForSeconds(wait_time * 1.1f);
			
		if (isPlayer) {
			if (cs_jp != null) {
				if (GameConfig.DEBUG) {
					Debug.Log("停止 Jackpot : (hideCoin now !!)");
				}
				cs_jp.hideCoin();
			}
			else {
				Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
			}
			
			stopSound_winJackpot_sound();
		}
		yield return new WaitForSeconds(3);
	}

	// vip魔術子動畫
	protected IEnumerator playVipSubAnimation(bool isPlayer){
		// Runs only on the player's board. Example: with a sub-show rate of 30,
		// Random.Range(0,100) yields 0-99 and the show plays on about 30 % of spins, or always
		// when the result has a VIP animation.
		if (isPlayer)
		{
			if (_needShowVipEndAnim == true){//代表不管如何都要放影片 因為滾輪後主動畫有放影片
				_needShowVipEndAnim = false;
				
				// notify Subject
				GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_VipSubAnimation, null);
				
				// shape cd ,vip cd(9 + randnum1~30 sec)
				_vipShow.playSubShow_after(_slots_result_data.fastspin);
			}else
			{
				int rand = UnityEngine.Random.Range(0,100);
				int rate = 0;
				
				cs_changeshow_data_xml tempData = cs_xml_data.getInstance.getVipChangeShowData("slot_id",_slot_id);
				
				if (tempData != null)
				{
					rate = tempData.getSubShowRate;
				}
				
				if (rand < rate || _slots_result_data.vipAnim > 0)
				{//存檔比率 or (一接還傳得獎的vipshow 肯定要開)
					// notify Subject
					GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_VipSubAnimation, null);
					
					// shape cd ,vip cd(9 + randnum1~30 sec)
					_vipShow.playSubShow_before(_slots_result_data.fastspin);
				}
			}
		}
		yield break;
	}

	// vip魔術
	protected virtual IEnumerator playVipAction_mode1(bool isPlayer){
		// Sets the flag that makes the next spin play the "after" sub show, then hides every cell
		// whose replace entry is not -1 while the plate show runs.
		if (isPlayer){
			_needShowVipEndAnim = true;
			
			int[] replaceAry = _vipShow.getReplaceSymbolAry();

			// 播放主畫面shape动画
			_vipShow.playMainShow();
						
			// The show durations are stored as strings; float.Parse throws if a stored value is
			// not a number.
			yield return new WaitForSeconds(float.Parse(_vipShow.GetRegistedVipShowParam((int)(VIPSHOWTIME.VIPSHOW_MAINSHOWTIME))));
			
			// 轉換滾輪開始
			for(int i = 0; i < replaceAry.Length;i ++){
				int val = replaceAry[i];
				
				// 藏起目前的盤面
				if (val != -1){
					_slot_plate[i].SetActive(false);
				}
			}
			
			// 滾輪上的動畫
			_vipShow.playPlateShow(false);
			
			yield return new WaitForSeconds(float.Parse(_vipShow.GetRegistedVipShowParam((int)(VIPSHOWTIME.VIPSHOW_PLATESHOWTIME))));
			
			_vipShow.showTrueSymbolAnim();
			
			yield return new WaitForSeconds(0.80f);
			
			_vipShow.hideTrueSymbolLayer();
			
			// 轉換滾輪結束 出現主圖示
			for(int i = 0; i < _slot_plate.Length;i ++){
				_slot_plate[i].SetActive(true);
				_slot_plate[i].GetComponent<cs_slot_plate>().changeFinalEndPlate();
			}			
		}else
		{
			StartCoroutine(playOtherPlayersVipAction());
		}
		
		// After 1 s the spin ends the usual way: through the special show type if the result has
		// one, otherwise through afterStop.
		yield return new WaitForSeconds(1f);
		
		if(_slots_result_data.ShowTypeSize > 0){
			StartCoroutine("playSpecailShowTypeAnimation");
		}else{
			afterStop();
		}
	}
	
	/// <summary>
	/// Mode 2 first removes the special icon cell, runs the main show for 2.7 s, then restores that
	/// cell with the special icon frame.
	/// </summary>
	protected IEnumerator playVipAction_mode2(bool isPlayer){
		if (isPlayer){
			
			int[] replaceAry = _vipShow.getReplaceSymbolAry();
		
			// 拿掉特殊圖示
			_slot_plate[_vipShow._specialIconIndex].SetActive(false);
						
			// VIP秀開始(出現眼睛魔術師)
			_vipShow.playMainShow();
					
			yield return new WaitForSeconds(2.7f);
			
			// 結束魔術師
			_vipShow.hideMainShowlLayer();
			
			// 滾輪上的動畫
			_vipShow.playPlateShow(true);
			
			yield return new WaitForSeconds(1f);
			
			
			// 恢復 開燈骰子圖示
			_slot_plate[_vipShow._specialIconIndex].GetComponent<PackedSprite>().SetFrame("slot", _vipShow._specialIconID);
			
			// 轉換滾輪開始
			for(int i = 0; i < replaceAry.Length;i ++){
				int val = replaceAry[i];
				
				// 藏起目前的盤面
				if (val != -1){
					// Replaced cells are hidden, but their "word" child is turned on and placed at
					// a fixed offset.
					_slot_plate[i].SetActive(false);
					
					_slot_plate[i].transform.Find("word").gameObject.SetActive(true);
					_slot_plate[i].transform.Find("word").gameObject.transform.localPosition = new Vector3(0,-45,-5);
				}
			}
			
			//滾輪動畫
			_vipShow.playPlateShow(false);
			
			yield return new WaitForSeconds(1f);
			
			// 資料 與 轉換盤面開始
			int trueSymbol = cs_xml_data.getInstance.getVipShowType2True(_slots_result_data.vipAnim,false);
			
			for(int i = 0; i < _slots_result_data.source_symbol_types.Length;i ++){
				int val = _slots_result_data.source_symbol_types[i];
				if (val != trueSymbol){
					_slot_plate[i].SetActive(true);
					_slot_plate[i].GetComponent<cs_slot_plate>().changeFinalEndPlate();
				}else{
					_slot_plate[i].transform.localScale = Vector3.zero;
				}
			}
		}else
		{
			StartCoroutine(playOtherPlayersVipAction());
		}
		yield return new WaitForSeconds(1f);
        
        
        if(_slots_result_data.ShowTypeSize > 0){
            StartCoroutine("playSpecailShowTypeAnimation");
        }else{
            afterStop();
        }
    }
    
	/// <summary>
	/// Modes 3 and 4 play nothing on the board; they only wait 0.5 s before ending the spin.
	/// </summary>
	protected IEnumerator playVipAction_mode3(bool isPlayer){
		yield return new WaitForSeconds(0.5f);

		if(_slots_result_data.ShowTypeSize > 0){
			StartCoroutine("playSpecailShowTypeAnimation");
		}else{
			afterStop();
		}
	}

	protected IEnumerator playVipAction_mode4(bool isPlayer){
		yield return new WaitForSeconds(0.5f);

		if(_slots_result_data.ShowTypeSize > 0){
			StartCoroutine("playSpecailShowTypeAnimation");
		}else{
			afterStop();
		}
	}
	
	/// <summary>
	/// For other seats: notifies the VIP animation event with true, reveals every final symbol
	/// after 2.6 s, and 1 s later sends the same list again with the last value set to false.
	/// </summary>
	protected virtual IEnumerator playOtherPlayersVipAction() {
		System.Collections.ArrayList arg_list = new System.Collections.ArrayList();

		arg_list.Add(_seat_id);
		arg_list.Add(_slot_id);
		arg_list.Add(true);
		
		GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_VipAnimation, arg_list);
		
		yield return new WaitForSeconds(2.6f);
		
		for(int i = 0; i < _slot_plate.Length;i ++){
			_slot_plate[i].SetActive(true);
			_slot_plate[i].GetComponent<cs_slot_plate>().changeFinalEndPlate();
		}
		
		yield return new WaitForSeconds(1f);
		
		// The same list object is reused, replacing its third item, so the second notification
		// carries the seat and slot ids with false.
		arg_list.RemoveAt(2);
		arg_list.Add(false);
		
		GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_VipAnimation, arg_list);
	}
	
	// 外層playSlotAnimation會去呼叫
	public void playSlotAnimation(int reward_type , params object[] param){
		if (_slot_animation_manager){
			int reward_no = getSlotRewardNumber(reward_type , param);
			_slot_animation_manager.PlayByReward(reward_no);
		}
	}


	// 初始化盤面狀態
	public virtual void initSlotState() {
		
		// Board cleanup runs only if a prize layer was registered: all cells shown, lines hidden,
		// prize and reel-prize layers cleared.
		if (getCsSlotPrizeManager().isPrizeLayer()) {
			_run_prize_animation = false;
			for(int i = 0; i < MAX_PLATE; i++) {
				_slot_plate[i].SetActive(true);
			}
			
			hideAllLine();
			getCsSlotPrizeManager().clearPrizeLayer();
			
			// ---贈道魔術
			getCsSlotPrizeManager().clearReelPrizeLayer();
		}
		
		// Undoes the VIP mode 2 changes on the player's board: scale back to one and the first
		// child of each cell hidden.
		if (_isChangeShowSlot && isPlayer())
		{
			// hide changeshow object
			_vipShow.hideVipAnimLayer();
			
			_vipShow.reset();
			
			for(int i = 0; i < _slot_plate.Length;i ++){
				_slot_plate[i].transform.localScale = Vector3.one;
				
				if (_slot_plate[i].transform.childCount > 0)
				{
					_slot_plate[i].transform.GetChild(0).gameObject.SetActive(false);
				}
			}
		}
		
		// Stops every coroutine of this board, including looping prize displays and VIP shows, so
		// runSlot must call this before starting the new spin.
		StopAllCoroutines();
		// initData
		_animation_name = string.Empty;
	}
    /// <summary>
    /// Three-argument overload that only logs in the base board.
    /// </summary>
    public virtual void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin)
    {
		Debug.LogWarning("--runSlot--");
       
    }

	// 執行hit-game -- SlotBase的runSlot
	public virtual void runSlot(cs_slots_result_data slots_result_data, bool free_spin) {
		_slots_result_data = null;
		_is_free_spin = free_spin;
		initSlotState();
		hideAllLine();
		
		if (!_is_free_spin)
		{
			// Callback choice: normal spin uses onSpinComplete, free spin uses onFreeSpinComplete,
			// and a jackpot result switches to the jackpot variant of each.
			_spinEndCallback = onSpinComplete;
			if (slots_result_data.special_event == DefSlot.SLOTS_SPECIAL_EVENT_JACKPOT)
			{
				_spinEndCallback = onJackpotSpinComplete;
			}
		}else
		{
			_spinEndCallback = onFreeSpinComplete;
			if (slots_result_data.special_event == DefSlot.SLOTS_SPECIAL_EVENT_JACKPOT)
			{
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}
		
		// The prize layer is registered before the spin starts, so afterStop can already see it.
		getCsSlotPrizeManager().registerPrizeLayer(slots_result_data,seatID);
		
		if(_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer()){
			_vipShow.registerVipShow(slots_result_data);
		}
		
		// For a normal VIP packet each cell also gets the VIP mode and a first symbol; source
		// symbols are 1-based, so symbol 4 becomes frame 3.
		if (_isChangeShowSlot && slots_result_data.vipAnim > 0  && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
		{
			// Index i is used as the cell id, so source_symbol_types lists the result cells in id
			// order.
			for (int i = 0; i < slots_result_data.source_symbol_types.Length; i ++) {
				cs_slot_plate plate = _slot_plate[i].GetComponent<cs_slot_plate>();
				
				plate._vipMode = _vipMode;
				
				plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
				
				plate._final_plate_first = slots_result_data.source_symbol_types_first[i] - 1;
			}
		}else
		{
			for (int i = 0; i < slots_result_data.source_symbol_types.Length; i ++) {
				cs_slot_plate plate = _slot_plate[i].GetComponent<cs_slot_plate>();
				
				plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
			}
		}
		
		_slots_result_data = slots_result_data;
		
		//
		// run spin
		//
		StartCoroutine("spinPlatePlane");
		
		// The sub-animation roll runs alongside the spin.
		if (_isChangeShowSlot)
		{
			StartCoroutine(playVipSubAnimation(isPlayer()));
		}
		
	}

	// 執行hit-game -- DrawPigIcon的runSlot
	public virtual void runSlot(int[] final_plate, int[] prize_line, int[][] prize_pos) {
		// Overload with explicit prize data: prize_pos[i] lists the cell ids of prize line i.
		// Example: prize_pos[0] = {0,3,6} records pos 0, 3, 6 with the symbols final_plate holds
		// at those ids.
		initSlotState();
		hideAllLine();
		
		_prize_line = prize_line;
		_prize_plate_info = new PrizeInfo[_prize_line.Length][];
		getCsSlotPrizeManager().setPrizeLayerNum(_prize_line.Length);

		for (int i = 0; i < _prize_line.Length; i ++) {
			PrizeInfo[] prizeInfo = new PrizeInfo[prize_pos[i].Length];
			for (int j = 0; j < prize_pos[i].Length; j ++) {
				PrizeInfo temp;
				temp.prize_index = final_plate[prize_pos[i][j]];
				temp.pos_index = prize_pos[i][j];
				prizeInfo[j] = temp;
			}
			_prize_plate_info[i] = prizeInfo;
			getCsSlotPrizeManager().setPrizeLayer(i, _prize_plate_info[i]);
		}

		for (int i = 0; i < final_plate.Length; i ++) {
			cs_slot_plate plate = _slot_plate[i].GetComponent<cs_slot_plate>();
			// These final_plate values are used as given, without the 1-based adjustment of the
			// result overload.
			plate._final_plate = final_plate[i];
		}
		
		StartCoroutine("spinPlatePlane");

		if (_isChangeShowSlot) {
			StartCoroutine(playVipSubAnimation(isPlayer()));
		}
	}

	public virtual void stop(GameObject panel_object) {
		// Called once per stopping cell; the count includes the top cells, so with 20 cells the
		// end-of-spin logic runs on the 20th call, and the count is reset only in afterStop.
		_stop_conut ++;
		playSound_reelStop();
		if (_stop_conut == _width * _height) {
			GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_VipSubAnimationFinish, null);
			
			// A VIP action runs only when the slot is a change-show slot and the result has a VIP
			// animation; _vipMode 0 goes straight to the normal ending.
			if (_isChangeShowSlot && _slots_result_data.vipAnim > 0){
				
				if (_vipMode != 0){
					
					switch(_vipMode) {
					case 1:	
						StartCoroutine(playVipAction_mode1(isPlayer()));
						break;
					case 2:	
						StartCoroutine(playVipAction_mode2(isPlayer()));
						break;
					// Modes 3 and 4 reach afterStop through their own coroutines.
					case 3:	
						StartCoroutine(playVipAction_mode3(isPlayer()));
						break;
					case 4:	
						StartCoroutine(playVipAction_mode4(isPlayer()));
						break;
					}
				}else {
					if(_slots_result_data.ShowTypeSize > 0){
						StartCoroutine("playSpecailShowTypeAnimation");
					}else{
						afterStop();
					}
				}
			}else{

				if(_slots_result_data.ShowTypeSize > 0){
					StartCoroutine("playSpecailShowTypeAnimation");
				}else{
					afterStop();
				}
			}
		}
	}

	/// <summary>
	/// Shows the win before the free-spin multiplier; example: 3000 won at multiple 3 gives a base
	/// of 1000. Multiples of 1 or less show nothing.
	/// </summary>
	public void showGetMultipleCoin() {
		if (_slots_result_data.FreeSpinMultiple > 1) {
            double freeSpin_Result = _slots_result_data.win_line_value / _slots_result_data.FreeSpinMultiple;
			cs_slot_main.getInstance.getNguiSlotMenu.showFreeSpinTotalScoreMulti(true, freeSpin_Result, _slots_result_data.win_line_value, _slots_result_data.FreeSpinMultiple);
		}
	}

	public virtual void showReelStopShow(GameObject objPlate) {
		
		// 確認是否此支滾輪為設定要播特殊圖案的滾輪
        int fianlIndex = System.Array.IndexOf(_slot_plate, objPlate);
		// Reads the cached field directly, which the getter filled during initPlate.
		int tempFinalIndex = _cs_slot_prize_manager.getFinalplateIndex();
		
		// The icon sound plays only on the player's board, only for the cell marked by the prize
		// manager, and only when the pay count is at least 1 but below the overall threshold;
		// resetting the mark keeps it to once per spin.
		if(isPlayer() && fianlIndex == tempFinalIndex && _slots_result_data.AmounPayCount > 0 && _slots_result_data.AmounPayCount < cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum){
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_icon_{0}", false);//聲音CD
			sound_once = false;
			
			_cs_slot_prize_manager.resetFinalplateIndex();
		}		
		
		// 確認是否為設定中獎的圖示滾輪 並 藏起中獎動畫 - 顯示reel prize;
        _cs_slot_prize_manager.showReelPrizeLayer(fianlIndex);
	}

	/// <summary>
	/// End of spin: runs and clears the completion callback, notifies SpinFinish with seat and win,
	/// then chooses the follow-up display.
	/// </summary>
	protected virtual void afterStop() {
		if (_spinEndCallback != null) {
			_spinEndCallback(_slots_result_data);
            _spinEndCallback = null;
		}

		System.Collections.ArrayList arglist = new System.Collections.ArrayList();
		arglist.Add(_seat_id);
		arglist.Add(_slots_result_data.win_line_value);
		GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_SpinFinish, arglist);

		// The overall branch wins over everything else when the pay count reaches the configured
		// threshold; a threshold of 0 disables it. It runs the overall sequence and the looping
		// full display together.
		if (_slots_result_data.AmounPayCount >= cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum &&
			cs_main.getInstance.getCsGc.getMachineConfig.amountPay1ShowNum != 0) {

			StartCoroutine("playOverallAnimationThenSend");
			_animation_name = "playFullPrizeAnimation";
			_run_prize_animation = true;
			// 播放音效
			playSound_winLine();
			playSound_winOverall();
		}
		else if (getCsSlotPrizeManager().isPrizeLayer() || _slots_result_data.win_line_value > 0) {
			// Priority inside the win branch: bonus, scatter, jackpot, mega win, big win, free
			// spin, player's auto spin, then the default full display.
			if (_slots_result_data.win_line_number > 0 || _slots_result_data.bonus || _slots_result_data.scatter || _slots_result_data.AmounPayCount > 0) {

				if(isPlayer())
					cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);

				if (_slots_result_data.bonus) {
					_animation_name = "playBonusAnimationThenSend";						
					playSound_winBonus();
				}
				else if (_slots_result_data.scatter) {
					_animation_name = "playFreeSpinAnimationThenSend";
					playSound_winScatter();
					
					if (isPlayer()) {
						playSlotAnimation(DefSlot.REWARD_PLATE_SCATTER);						
					}
				}
				else if (_slots_result_data.special_event == DefSlot.SLOTS_SPECIAL_EVENT_JACKPOT) {
					_animation_name = "playFullPrizeAnimation";
					changeState(DefSlot.STATE_JACKPOT);
					playSound_winJackpot();
					if (isPlayer()) {
						playSlotAnimation(DefSlot.REWARD_JACKPOT);
					}
				}
				else if (_slots_result_data.special_event == DefSlot.SLOTS_SPECIAL_EVENT_MEGA_WIN) {
					_animation_name = "playFullPrizeAnimation";
					changeState(DefSlot.STATE_MEGA_WIN);
					playSound_winLine();
					if (isPlayer()) {
						playSlotAnimation(DefSlot.REWARD_MEGAWIN);
					}
				}
				else if (isBigWin()) {
					_animation_name = "playFullPrizeAnimation";
					changeState(DefSlot.STATE_BIG_WIN);
					playSound_winLine();
					if (isPlayer()) {
						playSlotAnimation(DefSlot.REWARD_BIGWIN);
					}
				}
				else if (_is_free_spin) {
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine();
				}
				else if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch) {
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine();
				}
				else {
					// The default case requests the next state at once for the player, while the
					// full display keeps looping on the board.
					_animation_name = "playFullPrizeAnimation";
					
					if (isPlayer()) {
						cs_net_sender_slots.getInstance.sendAction(DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE, 0, 0);
						
						playSound_winLine();
						playSlotAnimation(DefSlot.REWARD_PLATE_FULLLINES);
					}
				}
				_run_prize_animation = true;
			}
		}else {
			// No win at all: the player's board asks for the next state directly.
			if (isPlayer()) {
				cs_net_sender_slots.getInstance.sendAction(DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE, 0, 0);
			}
		}
		
		if (isPlayer() && _slots_result_data.FreeSpinMultiple > 1 && _slots_result_data.win_line_value > 0) {
			showGetMultipleCoin();
		}
		
		
		// Resetting the stop count here readies stop for the next spin; paths through VIP
		// coroutines keep it at its final value until they reach afterStop.
		_stop_conut = 0;
		
    }
    // 改變當前狀態
	public void changeState(int state) {

		// Only states 1-5 are accepted; any other value leaves the current state and frame
		// unchanged.
		if (state >= 6 || state <= 0) {
			return;
		}

		_state = state;
		_state_frame = 0;
	}

	// 是否為大獎
	public virtual bool isBigWin() {
		// Example: bet 10 × 25 lines × 1 = 250 and win 5000 give ratio 20, a big win if the
		// machine's copper threshold is 20 or less. A zero bet gives an infinite ratio for any
		// positive win.
		double total_bet = (long)_slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul; 
		
		if ((_slots_result_data.win_line_value / total_bet) >= cs_main.getInstance.getCsGc.getMachineConfig.copper_big_win_mul) {
			return true;
		}
		else {
			return false;
		}
	}
	
	// 動畫顯示中獎線
	public void showPrizelLine(int prize_line) {
		
		// Line ids at or beyond the number of drawn lines are ignored.
		if (prize_line < getCsSlotLineLayer()._line_buffer.Length) {
			getCsSlotLineLayer()._line_buffer[prize_line].SetActive(true);
		}
	}
	
	// 動畫不顯示中獎線
	public void hidePrizelLine(int prize_line) {
		
		if (prize_line < getCsSlotLineLayer()._line_buffer.Length) {
			getCsSlotLineLayer()._line_buffer[prize_line].SetActive(false);
		}
	}


	// --- 下注顯示 ---
	public void setBetLight(int num , bool isLower = false) 
	{
		if (num == 1)
		{
			foreach (GameObject obj in getCsSlotLineLayer()._line_buffer) 
			{
				obj.SetActive(false);
			}
		}
		
		int tempplus = 0;
		for(int i = 0;i< num;i ++)
		{
			getCsSlotLineLayer()._line_buffer[i].SetActive(true);
			
			tempplus ++;
		}
		
		if (isLower)
		{
			for (; tempplus < getCsSlotLineLayer()._line_buffer.Length; tempplus ++)
			{
				getCsSlotLineLayer()._line_buffer[tempplus].SetActive(false);
			}
		}
	}



	// 全部不顯示中獎線
	public virtual void hideAllLine() {
		foreach (GameObject obj in getCsSlotLineLayer()._line_buffer) {
			obj.SetActive(false);
		}
	}
	
	// 全部顯示中獎線
	public virtual void showAllPrizelLine() {

		for (int i = 0; i < getCsSlotLineLayer()._line_buffer.Length; i ++) {
			getCsSlotLineLayer()._line_buffer[i].SetActive(true);
		}
	}

	
	public void onSpinComplete(cs_slots_result_data spin_result) {
		if (isPlayer()) {
			// Sends action code 4 when a normal spin finishes, from the player's board only.
			cs_net_sender_slots.getInstance.sendAction(4, 0, 0);
		}
	}
	
	/// <summary>
	/// The jackpot variants forward the stored result, which is the same object afterStop passes
	/// in.
	/// </summary>
	public void onJackpotSpinComplete(cs_slots_result_data spin_result) {
		onSpinComplete(_slots_result_data);
	}
	
	public void onFreeSpinComplete(cs_slots_result_data spin_result) {
		if (isPlayer()) {
			// Free-spin completion sends action code 5 instead.
			cs_net_sender_slots.getInstance.sendAction(5, 0, 0);
		}
	}
	
	public void onJackpotFreeSpinComplete(cs_slots_result_data spin_result) {
		onFreeSpinComplete(_slots_result_data);
	}
	
	
	public void playSound_reelStop() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop", false);
		}
	}

	public virtual void playSound_winLine() {
		if (isPlayer()) {
			// Five or more winning lines pick the many-line sound.
			if (_slots_result_data.win_line_number >= 5) {
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_many_line", false);
			}
			else {
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_win" , false);
			}
		}
	}

	public void playSound_winJackpot() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp", false);
		}
	}
	
	public void playSound_winJackpot_sound() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
		}
	}
	
	public void playSound_winBonus() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_bonus", false);
		}
	}
	
	public virtual void playSound_winScatter() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_free", false);
		}
	}
	
	public void playSound_winBigWin(float wait_time = 0f) {
		if (isPlayer()) {
			// Above 8 s means the 15 s silver show, otherwise the 7.5 s copper show;
			// stopSound_winBigWin uses the same rule, so both must get the same wait time.
			if (wait_time > 8f) {
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
			} else {
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
			}
		}
	}
	
	public void stopSound_winBigWin(float wait_time = 0f) {
		if (isPlayer()) {
			if (wait_time > 8f) {
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
			} else {
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
			}
		}
	}

	public void playSound_winMegaWin() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
		}
	}
	
	public void stopSound_winMegaWin() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		}
	}
	
	public void playSound_winOverall() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_overall", false);
		}
	}

	public void stopSound_winJackpot_sound() {
		if (isPlayer()) {
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
		}
	}


	// 取得回傳特效主ID
	public int getSlotRewardNumber(int reward_type , params object[] param){
		// Returns reward_type unchanged unless a case below finds a more specific number.
		int rew_no = reward_type;
		
		switch(reward_type){
			case (int)DefSlot.REWARD_PLATE_BONUS :
				
				int bonus_symbol_num = -1;
				if (param != null){
					// The bonus number is the base plus the symbol count passed as the single
					// parameter, which must be a boxed int or the cast throws; example: base + 3
					// for three symbols.
					if(param.Length == 1){
						bonus_symbol_num = (int)param[0];
						bonus_symbol_num = (int)DefSlot.REWARD_PLATE_BONUS + bonus_symbol_num;
						
						if(GameConfig.DEBUG) {Debug.Log("REWARD_PLATE_BONUS");}
						if(GameConfig.DEBUG) {Debug.Log("bonus reward_no = " + bonus_symbol_num);}
						return bonus_symbol_num;
					}
				}
				
				break;
			case (int)DefSlot.REWARD_PLATE_SCATTER :
				
				
				if(_slots_result_data == null){
					Debug.LogWarning("_slots_result_data is Null!!!");
					return rew_no;
				}
				
				SlotsWinScatterData s_scatter_symbol_data = _slots_result_data.win_scatter_data;
				
				if(s_scatter_symbol_data != null){
					// The scatter number is the base plus the number of scatter cells in the
					// current result.
					int scatter_symbol_num = s_scatter_symbol_data.loc.Length;
					scatter_symbol_num = (int)DefSlot.REWARD_PLATE_SCATTER + scatter_symbol_num;
					
					if(GameConfig.DEBUG) {Debug.Log("REWARD_PLATE_SCATTER");}
					if(GameConfig.DEBUG) {Debug.Log("scatter symbol num = " + (scatter_symbol_num - 800) );}
					return scatter_symbol_num;
				}
				
				break;
			case (int)DefSlot.REWARD_BIGWIN :
				
				if(_slots_result_data == null){
					Debug.LogWarning("_slots_result_data is Null!!!");
					return rew_no;
				}
				
				double total_bet = (long)_slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul; 
				
				// Big wins split into silver and copper by the machine-config ratios; a ratio
				// below copper falls through to reward_type.
				if ((_slots_result_data.win_line_value / total_bet) >= cs_main.getInstance.getCsGc.getMachineConfig.silver_big_win_mul) {
					if(GameConfig.DEBUG) {Debug.Log("REWARD_BIGWIN_SILVER");}
					return ((int)DefSlot.REWARD_BIGWIN_SILVER);
				}else if ((_slots_result_data.win_line_value / total_bet) >= cs_main.getInstance.getCsGc.getMachineConfig.copper_big_win_mul) {
					if(GameConfig.DEBUG) {Debug.Log("REWARD_BIGWIN_COPPER");}
					return ((int)DefSlot.REWARD_BIGWIN_COPPER);
				}
				break;
			
			case (int)DefSlot.REWARD_MEGAWIN :
				if(_slots_result_data == null){
					Debug.LogWarning("_slots_result_data is Null!!!");
					return rew_no;
				}
				// Mega win and jackpot return their own constant only when the result's special
				// event matches.
				if(_slots_result_data.special_event == DefSlot.SLOTS_SPECIAL_EVENT_MEGA_WIN) {
					if(GameConfig.DEBUG) {Debug.Log("REWARD_MEGAWIN");}
					return ((int)DefSlot.REWARD_MEGAWIN);
				}
				break;
			
			case (int)DefSlot.REWARD_JACKPOT :
				if(_slots_result_data == null){
					Debug.LogWarning("_slots_result_data is Null!!!");
					return rew_no;
				}	
				if(_slots_result_data.special_event == DefSlot.SLOTS_SPECIAL_EVENT_JACKPOT) {
					if(GameConfig.DEBUG) {Debug.Log("REWARD_JACKPOT");}
					return ((int)DefSlot.REWARD_JACKPOT);
				}
				break;
		}
		return rew_no;
	}
}

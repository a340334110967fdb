/*
 * Runs a cascading slot board. It builds the shown plates, one extra plate per column and a hidden
 * set of "ready" plates. The first result is spun through spinPlatePlane; each later combo result
 * clears winning and bonus-blasted plates, slides the survivors along their column and drops ready
 * plates into the emptied cells. runSlot keeps a combo result in _slots_ready_data until
 * resetPlate promotes it to _slots_result_data. afterStop then reports the result, picks the next
 * prize animation by name or asks the server for the next state, while the coin coroutines play
 * the big-win, mega-win and jackpot celebrations. Indexes 0 to 15 name the shown cells, four per
 * column, and _startPos holds their home positions in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class cs_slot_manager_diamondstardust : cs_slot_manager
{

	/// <summary>
	/// Home positions of the shown cells. initPlate fills them in plate-id order, so _startPos[i]
	/// is where shown plate i rests; dropPlatePlane and resetPlate move plates back to these.
	/// </summary>
	private List<Vector3> _startPos = new List<Vector3>();
	/// <summary>
	/// Rest positions of the ready plates under anchor_ready, indexed like _slot_plate_ready;
	/// resetPlate returns the ready plates here after each drop.
	/// </summary>
	private List<Vector3> _startPos_ready = new List<Vector3>();

	//主盤要先結算 等全部結算後才進入下一個盤面

	private GameObject[] _slot_plate_ready;//下個盤面

	/// <summary>
	/// Result of the pending combo step. runSlot stores it while the current board cascades,
	/// resetPlate makes it the current result, and a fresh spin in runSlot sets it back to null.
	/// </summary>
	private cs_slots_result_data _slots_ready_data;

	/// <summary>
	/// Number of shown cells, _width * (_height - 1), which leaves out the extra plate each column
	/// carries; every cascade loop runs from 0 to this count.
	/// </summary>
	private int MAX_SHOW_PLATE;

	/// <summary>
	/// Combo level taken from the bonus data of the current combo step. At 5 or more the high-combo
	/// clear sound plays, and afterStop does not request the next state on a no-win result.
	/// </summary>
	private int _comboNum;

	/// <summary>
	/// True until a line-win sound has played. afterStop clears it after playing the sound and sets
	/// it again on no-win, jackpot or full-prize results, so the line-win sound plays once per run
	/// of line wins.
	/// </summary>
	private bool _isWinLine = true;
	protected cs_slot_prize_manager_diamondstardust _cs_diamindstardust_prize_manager;

	/// <summary>
	/// Looks up the diamond-stardust prize manager on _slot_prize_manager once and caches it for
	/// later calls.
	/// </summary>
	protected cs_slot_prize_manager_diamondstardust getDiamondStardustPrizeManager()
	{
		if (_cs_diamindstardust_prize_manager == null)
		{
			_cs_diamindstardust_prize_manager = _slot_prize_manager.GetComponent<cs_slot_prize_manager_diamondstardust> ();
		}
		return _cs_diamindstardust_prize_manager;
	}

	public override void bindSlotVipAnimManager ()
	{
	}

	public override void initPlate(GameObject obj, int[] start_frame)
	{
		// The selected bet ID gives the slot ID, which then decides the VIP flag and the VIP show
		// type.
		int selectID = (int)cs_player_self_data.getInstance.table_Info.getBetID ();
		
		_slot_id = cs_xml_data.getInstance.getSlotID (selectID);
		/*由於初始化決定了場景，所以直接在這邊判斷遊戲場景*/
		if (cs_xml_data.getInstance.isVipSlot(_slot_id) > 0)
			_isVipSlot = true;
		else
			_isVipSlot = false;

		cs_changeshow_data_xml obj_result=cs_xml_data.getInstance.getVipChangeShowData("slot_id",_slot_id);
		if (obj_result != null)
			_vipMode = obj_result.getShowType;


		// The plate table below is laid out for 4 columns of 5, which gives 16 shown cells and 20
		// plates in all.
		MAX_SHOW_PLATE = _width * (_height - 1);
		MAX_PLATE = _width * _height;
		_slot_plate = new GameObject[MAX_PLATE];
		_slot_plate_ready = new GameObject[_slot_plate.Length];

		// Maps grid slot x * _height + y to a plate id. The first slot of each column gets an
		// extra id from 16 to 19, and the other four slots get 4x to 4x + 3, so column 1 holds 4,
		// 5, 6 and 7.
		_plate_id = new int[]{
			16,0,1,2,3,
			17,4,5,6,7,
			18 , 8,9,10,11,
			19 , 12,13,14,15
		};

		for (int x = 0; x < _width; x++)
		{
			for (int y = 0; y < _height; y++)
			{
				float x_pos = OP_X + OFF_X * x;
				float y_pos = OP_Y + OFF_Y * y;

				// Column-major grid slot looked up in _plate_id; for x = 2 and y = 3 this is 13,
				// which maps to plate 10.
				int pos = x * _height + y;
				
				GameObject item = GameObject.Instantiate(obj) as GameObject;
				item.AddComponent<cs_slot_plate_diamondstardust>();
				item.transform.parent = gameObject.transform.Find ("anchor_main").gameObject.transform;
				item.transform.localScale = Vector3.one * 1.2f;
				item.transform.localPosition = new Vector3(x_pos, y_pos, 0);
				item.name = "plate_" + _plate_id[pos];
				
				item.GetComponent<cs_slot_plate>().addCycleNum(x);
				
				PackedSprite packed_sprite = item.GetComponent<PackedSprite>();

				// Shown cells take their starting symbol from start_frame, whose values are
				// 1-based, and record their position. Ids 0 to 15 are met in increasing order, so
				// _startPos and _prize_position end up indexed by plate id.
				if (_plate_id[pos] < 16)
				{
					getDiamondStardustPrizeManager()._prize_position.Add(new Vector3(x_pos , y_pos , 0));
					_startPos.Add(new Vector3(x_pos , y_pos , 0));
					packed_sprite.SetFrame("slot" , start_frame[_plate_id[pos]] - 1);
				} 
				else
				{
					// Extra plates get a random symbol. The int overload of Random.Range excludes
					// its upper bound, so frames run from 0 to symbol_type_num - 1.
					int frame_num = UnityEngine.Random.Range(0 , cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
					packed_sprite.SetFrame("slot" , frame_num);
				}
								
				// _slot_plate is indexed by plate id, not by grid slot, so indexes 16 to 19 hold
				// the extra plates.
				_slot_plate[_plate_id[pos]] = item;
				
			}
		}
		
		// Ready plates start 100 units below OP_Y and step 50 units further per row than the shown
		// plates, under their own anchor.
		float plate_ready_op_y = OP_Y - 100;
		float plate_ready_off_y = OFF_Y + 50;

		for (int x = 0; x < _width; x++)
		{
			// Only _height - 1 rows are built, giving one ready plate per shown cell.
			for (int y = 0; y < _height - 1; y++)
			{
				float x_pos = OP_X + OFF_X * x;
				float y_pos = plate_ready_op_y + plate_ready_off_y * y;
				
				// With _height of 5 this is x * 4 + y, the same id as the shown cell in that
				// column and row order, so _slot_plate_ready[i] refills shown cell i.
				int pos = x * (_height - 1) + y;
				GameObject item = GameObject.Instantiate(obj) as GameObject;
				item.AddComponent<cs_slot_plate_diamondstardust>();
				item.transform.parent = gameObject.transform.Find ("anchor_ready").gameObject.transform;
				item.transform.localScale = Vector3.one * 1.2f;
				item.transform.localPosition = new Vector3(x_pos, y_pos, 0);
				item.name = "plate_" + pos;
				// Ready plates stay hidden until dropPlatePlane needs them.
				item.SetActive(false);
								
				_slot_plate_ready[pos] = item;
				_startPos_ready.Add(new Vector3(x_pos , y_pos , 0));
				
			}
		}
	}

	/// <summary>
	/// Flashes every winning line once for 0.25 seconds. Then, for the local player, it sends
	/// action 9 to ask the server for the next state.
	/// </summary>
	protected override IEnumerator playLinePrizeAnimationThenSend () {

		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++)
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}

		yield return new WaitForSeconds(0.1f);

		int count = 0;
		// The body of this loop runs once.
		while(count < 1)
		{
			for (int i = 0; i < win_line.Length; i++)
			{
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.25f);
			for (int i = 0; i < win_line.Length; i++)
			{
				hidePrizelLine(win_line[i]);
			}
			count ++;
		}

		if (GameConfig.DEBUG)
			Debug.Log ("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
		
		if (isPlayer ())
			cs_net_sender_slots.getInstance.sendAction (9 , 0 , 0);
	}

	protected override IEnumerator playBigWinCoin(bool isPlayer){
		// Stake of the spin is bet times lines times multiplier, for example 10 * 20 * 1 = 200.
		double total_bet = (long)_slots_result_data.play_bet
			* (int)_slots_result_data.play_line
				* (int)_slots_result_data.play_mul;

		cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData(_slot_id);
		int coin_type = 0;
		float wait_time = 7.5f;
		// The win used for the celebration is the seat's total win plus the combo multiplier
		// money.
		double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id] + 
			(double)_slots_result_data.winComboMulMoney;
		// Thresholds come from the slot's XML data. A ratio at or above the silver multiplier gets
		// coin type 1 for 15 seconds; any other ratio keeps type 0 for 7.5 seconds. Example: a
		// stake of 200, a win of 3000 and a silver multiplier of 10 give a ratio of 15, so type 1.
		if(total_win/total_bet >= _data.getSilverBigWinMul){
			coin_type = 1;
			wait_time = 15f;
		}
		else if(total_win/total_bet >= _data.getCopperBigWinMul){
			coin_type = 0;
			wait_time = 7.5f;
		}
		
		ArrayList args = new ArrayList();
		cs_ngui_message_big_win _cs_ngui_message_big_win = null;
		// The local player gets big-win message 61 carrying win, stake and slot ID; other seats
		// only get coins from the prize manager.
		if (isPlayer) {
			if(GameConfig.DEBUG)
				Debug.LogWarning("BigWin:"+total_win);
			args.Add(total_win);
			if(GameConfig.DEBUG)
				Debug.LogWarning(total_bet);
			args.Add(total_bet);
			if(GameConfig.DEBUG)
				Debug.LogWarning(_slot_id);
			args.Add(_slot_id);	//传递slotID
			cs_main.getInstance.getCsMM.addMessage(
				61 , 
				args , MsgUniqueType.NORMAL);

			GMethod.askRateUs();
			
			// Polls every 0.3 seconds until the message manager's current type is 61, so the
			// object read next is the big-win window; if that type never comes up, the coroutine
			// keeps waiting here.
			while(cs_main.getInstance.getCsMM.GetMsgType() != 61){
				yield return new WaitForSeconds(0.3f);
			}
			_cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;

			playSound_winBigWin(wait_time);
		} 
		else {
			// Coins for other seats last 10 percent longer than wait_time, matching the wait
			// below: 7.5 seconds becomes 8.25.
			getCsSlotPrizeManager().showCoin(coin_type , wait_time * 1.1f);
		}
		
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add(_seat_id);
		// Raises event 1007 with the seat when the big win starts.
		GameStateSubject.Instance.SubjectNotify (1007 , tempArgs);
		yield return new WaitForSeconds(wait_time * 1.1f);
		if (isPlayer) {
			
			if(GameConfig.DEBUG)
				Debug.Log("GetMsgType (2) : " + 
			          cs_main.getInstance.getCsMM.GetMsgType() + " <------------------------");
			
			if(GameConfig.DEBUG)
				Debug.Log("_cs_ngui_message_big_win (2) : " + 
			          _cs_ngui_message_big_win + " <------------------------");
			
			//用 hideCoin 比較安全 , 會去判斷目前存的是不是 大中小
			if(_cs_ngui_message_big_win != null){
				if(GameConfig.DEBUG)
					Debug.Log("停止 big win : (hideCoin now !!)");
				
				_cs_ngui_message_big_win.hideCoin();
			}
			else
				Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + 
				               cs_main.getInstance.getCsMM.GetMsgType());
			
			stopSound_winBigWin(wait_time);
		}
		
		// An extra 3 seconds passes after the coins stop before the coroutine ends.
		yield return new WaitForSeconds(3f);
	}

	/// <summary>
	/// Follows the same steps as playBigWinCoin with fixed values: coin type 3, 15 seconds (16.5
	/// with the 10 percent margin), message 65 carrying only the win, and event 1009.
	/// </summary>
	protected override IEnumerator playMegaWinCoin(bool isPlayer){
		int coin_type = 3;
		float wait_time = 15f;
		
		double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id] + 
			(double)_slots_result_data.winComboMulMoney;
		
		ArrayList args = new ArrayList();
		cs_ngui_message_mega_win mega_win = null;
		if (isPlayer) {
			
			if(GameConfig.DEBUG)
				Debug.Log("playMegaWinCoin : " + total_win.ToString () + " [win_line_value]");

			args.Add(total_win);
			cs_main.getInstance.getCsMM.addMessage(
				65 , 
				args , MsgUniqueType.NORMAL);

			
			GMethod.askRateUs();
			
			// Waits until message 65 is current before taking the mega-win window.
			while(cs_main.getInstance.getCsMM.GetMsgType() != 65){
				yield return new WaitForSeconds(0.3f);
			}
			mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win;

			
			playSound_winMegaWin();
		} else {
			getCsSlotPrizeManager().showCoin(coin_type , wait_time * 1.1f);
		}
		
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add(_seat_id);
		GameStateSubject.Instance.SubjectNotify (1009 , tempArgs);
		yield return new WaitForSeconds(wait_time * 1.1f);

		if (isPlayer) {
			if(mega_win != null){
				if(GameConfig.DEBUG)
					Debug.Log("停止 Mega win : (hideCoin now !!)");
				
				mega_win.hideCoin();
			}
			else
				Debug.LogError("Mega win can NOT hideCoin() because the MsgType is : " + 
				               cs_main.getInstance.getCsMM.GetMsgType());
			stopSound_winMegaWin();
		}

		yield return new WaitForSeconds(3f);
	}

	/// <summary>
	/// Follows the same steps as the big-win coroutine with coin type 2, 30 seconds (33 with the
	/// margin), message 62 and event 1008.
	/// </summary>
	protected override IEnumerator playJackpotCoin (bool isPlayer)
	{
		int coin_type = 2;
		float wait_time = 30f;
		
		double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id] + 
			(double)_slots_result_data.winComboMulMoney;
		
		ArrayList args = new ArrayList();
		cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;
		if (isPlayer) {
			
			if(GameConfig.DEBUG)
				Debug.Log("playJackpotCoin : " + total_win.ToString () + " [win_line_value]");
			
			args.Add(total_win);
			cs_main.getInstance.getCsMM.addMessage(
				62 , 
				args , MsgUniqueType.NORMAL);
			
			
			GMethod.askRateUs();
			
			while(cs_main.getInstance.getCsMM.GetMsgType() != 62){
				yield return new WaitForSeconds(0.3f);
			}
			_cs_ngui_message_jackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot;
			playSound_winJackpot_sound();
		} else {
			getCsSlotPrizeManager().showCoin(coin_type , wait_time * 1.1f);
		}
		
		ArrayList tempArgs = new ArrayList();
		tempArgs.Add(_seat_id);
		GameStateSubject.Instance.SubjectNotify (1008 , tempArgs);
		yield return new WaitForSeconds(wait_time * 1.1f);
		
		if (isPlayer) {
			if(_cs_ngui_message_jackpot != null){
				if(GameConfig.DEBUG)
					Debug.Log("停止 Jackpot : (hideCoin now !!)");
				
				_cs_ngui_message_jackpot.hideCoin();
			}
			else
				Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + 
				               cs_main.getInstance.getCsMM.GetMsgType());
			
			stopSound_winJackpot_sound();
		}
		
		yield return new WaitForSeconds(3f);
	}
	
	/// <summary>
	/// Flashes all winning lines once with 0.2-second gaps, then returns without sending anything
	/// to the server.
	/// </summary>
	protected override IEnumerator playFullPrizeAnimation()
	{
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++)
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		yield return new WaitForSeconds(0.1f);
		
		int count = 0;
		while(count < 1)
		{
			for (int i = 0; i < win_line.Length; i++)
			{
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.25f);
			for (int i = 0; i < win_line.Length; i++)
			{
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds(0.2f);
			count ++;
		}
		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// Plays the scatter result. Each scatter plate is hidden while the prize manager plays its
	/// free-spin effect at that location, and the effect layer shows for 0.7 seconds. Then the
	/// plates come back and the local player sends action 9.
	/// </summary>
	protected override IEnumerator playFreeSpinAnimationThenSend () {	
		
		SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
		for (int i = 0; i < Scatter_data.loc.Length; i++)
		{
			_slot_plate[Scatter_data.loc[i]].SetActive(false);

			getDiamondStardustPrizeManager().PlayMatchFreeSpinPrize(Scatter_data.loc[i]);
		}
		getDiamondStardustPrizeManager().showMatchPrize();
		
		yield return new WaitForSeconds (0.7f);
		
		getDiamondStardustPrizeManager().hideMatchPrizeLayer();
		
		// Shows again the same plates hidden above, so the board is whole before the next state.
		for (int i = 0; i < Scatter_data.loc.Length; i++)
		{
			_slot_plate[Scatter_data.loc[i]].SetActive(true);
		}
		
		yield return new WaitForSeconds (0.3f);
		
		if (GameConfig.DEBUG)
			Debug.Log ("playFreeSpinAnimation 結束準備進入下一個狀態");
		
		if (isPlayer ())
			cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
		
	}


	/// <summary>
	/// Flashes the winning lines if there are any. It then hides the plates of the first win line
	/// while the match-prize layer plays for 1.7 seconds, and restores them.
	/// </summary>
	protected override IEnumerator playIconPrizeAnimation()
	{
		int[] win_line = new int[_slots_result_data.win_line_number];
		for (int i = 0; i < win_line.Length; i++)
		{
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}
		if (win_line.Length > 0) {
			yield return new WaitForSeconds(0.1f);
			
			int count = 0;
			while(count < 1)
			{
				for (int i = 0; i < win_line.Length; i++)
				{
					showPrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.25f);
				for (int i = 0; i < win_line.Length; i++)
				{
					hidePrizelLine(win_line[i]);
				}
				yield return new WaitForSeconds(0.2f);
				count ++;
			}
			yield return new WaitForSeconds(0.2f);
		}
		
		SlotsWinScatterData Scatter_data = _slots_result_data.win_scatter_data;
		
		// Only the cells of the first win line are hidden and restored.
		for (int i = 0; i < _slots_result_data.win_line_datas [0].win_locIDs.Length; i++) {
			_slot_plate [_slots_result_data.win_line_datas [0].win_locIDs [i]].SetActive (false);
		}
		
		getDiamondStardustPrizeManager().showMatchPrize();
		
		yield return new WaitForSeconds (1.7f);
		
		getDiamondStardustPrizeManager().hideMatchPrizeLayer();
		
		for (int i = 0; i < _slots_result_data.win_line_datas [0].win_locIDs.Length; i++) {
			_slot_plate [_slots_result_data.win_line_datas [0].win_locIDs [i]].SetActive (true);
		}
		
		yield return new WaitForSeconds (0.8f);
		
		if (GameConfig.DEBUG)
			Debug.Log ("playJPWildAnimation 結束準備進入下一個狀態");
		
	}

	/// <summary>
	/// Runs one cascade step: clears winning plates, runs the bonus blast if there is one, slides
	/// surviving plates, drops ready plates into the empty cells, then promotes the pending result
	/// with resetPlate and finishes through afterStop. Fast spins scale the main timings by 0.7
	/// instead of 0.85.
	/// </summary>
	IEnumerator dropPlatePlane()
	{
		bool fastSpin = _slots_result_data.fastspin;
		
		float timeRate = fastSpin ? 0.7f : 0.85f;
		
		yield return new WaitForSeconds (0.2f * timeRate);
		
		// Starts the 0.35-second shrink of the winning plates; the waits below leave time for it
		// before the board is read again.
		deleteWinLinePlate ();
		
		// Other seats skip this pause, and in the bonus steps below they wait 0.1 seconds instead
		// of 0.4.
		if (isPlayer ())
			yield return new WaitForSeconds (fastSpin ? 0.35f : 0.4f);
		
		// A bonus with a location blasts a cross through its first location: that cell's column
		// plus the cell at the same place in every other column.
		if (_slots_result_data.bonus && _slots_result_data.win_bonus_data.loc.Length > 0) {
			
			yield return new WaitForSeconds (isPlayer () ? 0.4f : 0.1f);

			int bonusLoc = _slots_result_data.win_bonus_data.loc [0];
			_slot_plate [bonusLoc].SetActive (false);
			getDiamondStardustPrizeManager ().PlayMatchBonusPrize (bonusLoc);
			
			yield return new WaitForSeconds (isPlayer () ? 0.4f : 0.1f);

			playSound_winBonus ();
			getDiamondStardustPrizeManager ().playMatchBonusLightning (bonusLoc , isPlayer());
			
			yield return new WaitForSeconds (isPlayer () ? 0.4f : 0.1f);
			
			// Every cell in the cross with a symbol value of 3 or more is hidden and shrunk. The
			// symbol array is handed to the prize manager before its per-icon lightning runs.
			List<int> bombLocList = getBonusBombPlateLocs (bonusLoc);
			getDiamondStardustPrizeManager().Symbol = _slots_result_data.source_symbol_types;
			
			for (int j = 0; j < bombLocList.Count; j++) {
				_slot_plate [bombLocList [j]].SetActive (false);
			}
			
			getDiamondStardustPrizeManager ().playMatchBonusLightningOnEachIcon (bombLocList);
			
			yield return new WaitForSeconds (isPlayer () ? 0.4f : 0.1f);
			
			deleteBombWildPlate (bombLocList);
			
			yield return new WaitForSeconds (isPlayer () ? 0.4f : 0.1f);
			
			getDiamondStardustPrizeManager().hideMatchPrizeLayer();
			bombLocList = null;
		}
		
		// getFullIndex also starts moving the surviving plates; its list holds the cells they will
		// occupy once they land.
		List<int> fullList = getFullIndex ();
		
		bool ifDelay = checkDelay (fullList);
		
		if (ifDelay && isPlayer ())
			yield return new WaitForSeconds (fastSpin ? 0.35f : 0.4f);
		
		for (int i = 0; i < MAX_SHOW_PLATE; i++)
		{
			// Each ready plate moves under the main anchor, so its move to _startPos happens in
			// the same space as the shown plates.
			_slot_plate_ready[i].transform.parent = _slot_plate[i].transform.parent;
			
			// Cells that survivors will fill keep their ready plate hidden. The other cells show
			// the symbol from the pending result, and the moveDown below runs for hidden plates as
			// well.
			if(!fullList.Contains(i)){
				_slot_plate_ready[i].SetActive(true);
				
				PackedSprite ready_spirte = _slot_plate_ready[i].GetComponent<PackedSprite>();
				int index = _slots_ready_data.source_symbol_types[i] - 1;
				ready_spirte.SetFrame("slot", index);
			}
			
			
			// Each ready plate lands after a random 0.4 to 0.5 seconds times timeRate, so landing
			// times vary from plate to plate.
			float time = UnityEngine.Random.Range(0.4f , 0.5f) * timeRate;
			
			_slot_plate_ready[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(_startPos[i] , time);
		}
		
		yield return new WaitForSeconds(1.0f * timeRate);
		
		fullList = null;
		
		// resetPlate snaps every shown plate back to its home position with the pending symbols
		// before afterStop reports the step.
		resetPlate ();
		
		afterStop ();
	}

	/// <summary>
	/// Returns the shown cells in the same column as LocID (same i / 4) or at the same place within
	/// a column (same i % 4) whose symbol value is 3 or more; LocID itself counts if its symbol
	/// qualifies. For LocID 6 the cross is 4, 5, 6, 7 plus 2, 10 and 14.
	/// </summary>
	List<int> getBonusBombPlateLocs(int LocID)
	{
		List<int> locList = new List<int> ();
		
		for (int i = 0; i < MAX_SHOW_PLATE; i++)
		{
			bool judge = false;
			
			if(i % 4 == LocID % 4){
				judge = true;
			}else if(i/4 == LocID/4){
				judge = true;
			}
			
			if(judge && _slots_result_data.source_symbol_types[i] - 1 >= 2){
				locList.Add(i);
			}
		}
		return locList;
	}

	/// <summary>
	/// Shows the match-prize layer and plays the clear sound for the combo level. It then starts a
	/// 0.35-second shrink on the cells of each of the win_line_number lines, and for the local
	/// player raises event 1088.
	/// </summary>
	void deleteWinLinePlate()
	{
		int[] win_line = new int[_slots_result_data.win_line_number];
		
		getDiamondStardustPrizeManager().showMatchPrize();

		if (_comboNum < 5)
			playSound_deletePlate ();
		else
			playSound_deletePlateHighCombo ();
		
		for (int i = 0; i < win_line.Length; i++)
		{
			SlotsWinLineData win_data = _slots_result_data.win_line_datas[i];
			for (int j = 0; j < win_data.win_symbol_number; j++) {
				_slot_plate [win_data.win_locIDs [j]].GetComponent<cs_slot_plate_diamondstardust>().scaleToZero(0.35f);
			}
		}

		if (isPlayer ())
			GameStateSubject.Instance.SubjectNotify (1088 , null);
	}

	/// <summary>
	/// Plans the slide of surviving plates. Each active plate in a column of four moves by OFF_Y
	/// times the number of inactive cells after it in that column, at 0.3 seconds per cell, and its
	/// landing index is added to the list. Example: with cells 1 and 3 cleared, plate 0 moves two
	/// cells to 2 and plate 2 moves one cell to 3; the list holds 2 and 3, and ready plates fill 0
	/// and 1.
	/// </summary>
	List<int> getFullIndex()
	{
		List<int> list = new List<int>(); 
		
		for (int i = 0; i < MAX_SHOW_PLATE; i++)
		{
			// A cell counts as cleared only when its GameObject is inactive.
			if (_slot_plate[i].activeSelf) {
				//每4個判斷一次
				int xDif = i%4;
				
				// The last cell of a column has nothing after it, so it stays where it is.
				if (xDif != 3) {
					
					float dropTime = 0.3f;
					if (xDif == 0) {
						
						if (!_slot_plate [i + 1].activeSelf
						    && !_slot_plate [i + 2].activeSelf
						    && !_slot_plate [i + 3].activeSelf) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y*3, dropTime*3);
							list.Add(i+3);
						} else if (!_slot_plate [i + 1].activeSelf 
						           && !_slot_plate [i + 2].activeSelf) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y*2, dropTime*2);
							list.Add(i+2);
						} else if (!_slot_plate [i + 1].activeSelf 
						           && !_slot_plate [i + 3].activeSelf) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y*2, dropTime*2);
							list.Add(i+2);
						} else if (!_slot_plate [i + 2].activeSelf 
						           && !_slot_plate [i + 3].activeSelf) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y*2, dropTime*2);
							list.Add(i+2);
						} else  if (!_slot_plate [i + 1].activeSelf 
						            || !_slot_plate [i + 2].activeSelf 
						            || !_slot_plate [i + 3].activeSelf) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y, dropTime);
							list.Add(i+1);
						} else {
							list.Add(i);
						}
						
					} else if (xDif == 1) {
						
						if (!_slot_plate [i + 1].activeSelf
						    && !_slot_plate [i + 2].activeSelf
						    ) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y*2, dropTime*2);
							list.Add(i+2);
						} else  if (!_slot_plate [i + 1].activeSelf 
						            || !_slot_plate [i + 2].activeSelf) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y, dropTime);
							list.Add(i+1);
						} else {
							list.Add(i);
						}
						
					} else if (xDif == 2) {
						
						if (!_slot_plate [i + 1].activeSelf) {
							_slot_plate[i].GetComponent<cs_slot_plate_diamondstardust>().moveDown(OFF_Y, dropTime);
							list.Add(i+1);
						} else {
							list.Add(i);
						}
					}
				} else {
					list.Add (i);
				}
			}
		}
		
		return list;
	}

	/// <summary>
	/// Returns true when any cell left for a ready plate has an index that is not a multiple of 3.
	/// For refill cells 0 and 1, 1 % 3 is 1, so dropPlatePlane takes the extra pause.
	/// </summary>
	bool checkDelay(List < int > fullList)
	{
		bool ifDelay = false;
		
		List<int> indexList = new List<int> ();
		
		for (int i = 0; i< MAX_SHOW_PLATE; i++) {
			if (!fullList.Contains (i))
				indexList.Add (i);
		}
		
		for (int j = 0; j < indexList.Count; j++) {
			
			int index = indexList[j];
			int xDif = index % 3;
			
			if (xDif != 0) {
				ifDelay = true;
				break;
			}
		}
		
		indexList = null;
		
		return ifDelay;
	}

	/// <summary>
	/// Finishes a step. If a pending result exists it becomes the current result: every shown plate
	/// takes its symbol, reappears and returns to its home position and scale 1.2, and the prize
	/// layer is rebuilt for a jackpot or scatter. Without one, the shown plates are only
	/// reactivated. In both cases the ready plates go back hidden under anchor_ready at their rest
	/// positions.
	/// </summary>
	void resetPlate () {

		if (_slots_ready_data != null)
		{
			_slots_result_data = _slots_ready_data;
			for (int i = 0; i < MAX_SHOW_PLATE; i++)
			{
				PackedSprite packed_sprite = _slot_plate[i].GetComponent<PackedSprite>();
				int index = _slots_result_data.source_symbol_types[i] - 1;
				packed_sprite.SetFrame("slot", index);

				_slot_plate [i].SetActive (true);
				_slot_plate [i].transform.localPosition = _startPos [i];
				_slot_plate [i].transform.localScale = Vector3.one * 1.2f;
			}
			
			// Clears the layer before registering, so it carries only the new result.
			if(_slots_result_data.special_event == 1 || _slots_result_data.scatter){
				getDiamondStardustPrizeManager().clearMatchPrizeLayer();
				getDiamondStardustPrizeManager().registerMatchPrizeLayer (_slots_result_data);
			}
			
		}
		else
		{
			for (int i = 0; i < MAX_SHOW_PLATE; i++)
			{
				_slot_plate [i].SetActive (true);
			}
		}

		for (int i = 0; i < MAX_SHOW_PLATE; i++)
		{
			_slot_plate_ready [i].transform.parent = gameObject.transform.Find ("anchor_ready").gameObject.transform;
			_slot_plate_ready [i].SetActive (false);
			_slot_plate_ready [i].transform.localPosition = _startPos_ready [i];
		}
			
	}

	/// <summary>
	/// Returns the machine to an idle state. StopAllCoroutines also ends any cascade or celebration
	/// still running on this component.
	/// </summary>
	public override void initSlotState()
	{
		//初始slot狀態為平面
		_run_prize_animation = false;
		
		hideAllLine();

		getDiamondStardustPrizeManager().clearMatchPrizeLayer();
		
		//取消所有播放動畫
		StopAllCoroutines();
		
		_animation_name = string.Empty;
	}

	public override void runSlot(cs_slots_result_data slots_result_data , bool free_spin , bool combo_spin)
	{
		
		_is_free_spin = free_spin;
		initSlotState();
		hideAllLine();
		
		_comboNum = 0;
		
		// Picks the callback that afterStop calls once: bonus-spin versions for combo steps, plain
		// ones otherwise, and the jackpot version whenever special_event is 1, in both normal and
		// free spins.
		if (!_is_free_spin)
		{
			if (combo_spin)
			{
				_spinEndCallback = new spinEndCallback(onBonusSpinComplete);
			}
			else
			{
				_spinEndCallback = new spinEndCallback(onSpinComplete);
			}
			
			if (slots_result_data.special_event == 1)
			{
				_spinEndCallback = new spinEndCallback(onJackpotSpinComplete);
			}
		}
		else
		{
			if (combo_spin)
			{
				_spinEndCallback = new spinEndCallback(onFreeBonusSpinComplete);
			}
			else
			{
				_spinEndCallback = new spinEndCallback(onFreeSpinComplete);
			}
			
			if (slots_result_data.special_event == 1)
			{
				_spinEndCallback = new spinEndCallback(onJackpotFreeSpinComplete);
			}
		}
		
		// A fresh spin, or a combo step with no current board, spins the reels. resetPlate runs
		// before the new result is stored, so it first promotes any result left over from the
		// previous combo and restores the board.
		if (!combo_spin || _slots_result_data == null)
		{
			if(slots_result_data.special_event == 1 || slots_result_data.scatter){
				getDiamondStardustPrizeManager().registerMatchPrizeLayer (slots_result_data);
			}
			resetPlate();
			for (int i = 0; i < slots_result_data.source_symbol_types.Length; i++)
			{
				//start spin
				cs_slot_plate plate = _slot_plate [i].GetComponent<cs_slot_plate>();
				// Symbol values are 1-based, while sprite frames are 0-based.
				plate._final_plate = slots_result_data.source_symbol_types[i] - 1;
			}
			_slots_result_data = null;
			_slots_ready_data = null;
			_slots_result_data = slots_result_data;
			StartCoroutine ("spinPlatePlane");
		}
		else
		{
			// In a combo step the new result waits in _slots_ready_data while the board still
			// shows the current one.
			_slots_ready_data = null;
			_slots_ready_data = slots_result_data;
			
			// StartCoroutine runs dropPlatePlane only up to its first wait, so _comboNum, set
			// below, is in place before deleteWinLinePlate reads it.
			StartCoroutine("dropPlatePlane");
			getDiamondStardustPrizeManager().registerMatchPrizeLayer (_slots_result_data);
			
			ArrayList args2 = new ArrayList ();
			args2.Add (this._seat_id);
			if (_slots_result_data.bonus){
				args2.Add (_slots_result_data.win_bonus_data.level);
				_comboNum = _slots_result_data.win_bonus_data.level;
			}
			else{
				args2.Add (0);
				_comboNum = 0;
			}
			
			// Event 1086 carries the seat and the bonus level, or 0 when there is no bonus.
			GameStateSubject.Instance.SubjectNotify (1086 , args2);
		}
	}

	
	/// <summary>
	/// Counts stop calls and finishes the spin once the count reaches _width * _height, extra
	/// plates included (20 on a 4 by 5 grid). afterStop resets the count.
	/// </summary>
	public override void stop(GameObject panel_object)
	{
		_stop_conut ++;

		playSound_reelStop ();
		
		if (_stop_conut == _width * _height)
		{
			afterStop();
		}
	}

	

	/// <summary>
	/// For the local player, sends action 12 to tell the server a combo-step spin has finished.
	/// </summary>
	public void onBonusSpinComplete(cs_slots_result_data spin_result)
	{
		if (isPlayer ())
		{
			if(GameConfig.DEBUG)
				Debug.Log ("通知 Server Spin 完成 , 讓 Server 回傳接下來的動作");		
			cs_net_sender_slots.getInstance.sendAction(12 , 0 , 0 );
		}
	}

	/// <summary>
	/// The free-spin version of the combo-step report, sent as action 13 for the local player.
	/// </summary>
	public void onFreeBonusSpinComplete(cs_slots_result_data spin_result)
	{
		if (isPlayer ())
		{
			cs_net_sender_slots.getInstance.sendAction(13 , 0 , 0 );
		}
	}


	/// <summary>
	/// Plays the clear sound for the combo level and starts a 0.35-second shrink on each blasted
	/// cell.
	/// </summary>
	void deleteBombWildPlate(List<int> locList)
	{
		if (_comboNum < 5)
			playSound_deletePlate ();
		else
			playSound_deletePlateHighCombo ();
		
		for (int i = 0; i < locList.Count; i++) {
			int index = locList[i];
			_slot_plate[index].GetComponent<cs_slot_plate_diamondstardust>().scaleToZero(0.35f);
		}
	}


	/// <summary>
	/// This and the other sound helpers play only for the local player's seat.
	/// </summary>
	void playSound_deletePlate()
	{
		if (isPlayer ()){
			cs_main.getInstance.getCsAudioM.playEffectSound ("slot_many_line", false);
		}
	}

	public void playSound_starDouble()
	{
		if (isPlayer ()){
			cs_main.getInstance.getCsAudioM.playEffectSound ("effect_slot_star_double", false);
		}
	}

	void playSound_deletePlateHighCombo()
	{
		if (isPlayer ()){
			cs_main.getInstance.getCsAudioM.playEffectSound ("effect_slot_many_line_high", false);
		}
	}

	/// <summary>
	/// Called after a spin or cascade. It runs and clears the chosen callback, publishes event 999
	/// with the seat, line win, combo multiplier, combo multiplier money and combo total, then
	/// picks the next step.
	/// </summary>
	protected override void afterStop()
	{
		if (_spinEndCallback != null)
		{
			_spinEndCallback(_slots_result_data);
			_spinEndCallback = null;
		}
		
		ArrayList args = new ArrayList();
		args.Add(_seat_id);		
		args.Add (_slots_result_data .win_line_value);
		
		args.Add(_slots_result_data.comboMul);
		args.Add(_slots_result_data.winComboMulMoney);
		args.Add(_slots_result_data.comboTotalWinMoney);
		
		GameStateSubject.Instance.SubjectNotify(999 , args);
		
		// Any line win, bonus, scatter or special event queues a prize animation by name. Scatter
		// comes first, then jackpot event 1, full-prize event 2, and finally line wins.
		if (_slots_result_data.win_line_number > 0 
		    || _slots_result_data.bonus 
		    || _slots_result_data.scatter
		    || _slots_result_data.special_event != 0) {

			//停止背景音樂
			if (isPlayer () && _slots_result_data.bonus 
			    && _slots_result_data.win_bonus_data.level == 1){
				cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
			}

			if(_slots_result_data.scatter)
			{
				_animation_name = "playFreeSpinAnimationThenSend";
				playSound_winScatter();
			}
			else if(_slots_result_data.special_event == 1)
			{
				_animation_name = "playIconPrizeAnimation";
				// Jackpot and full-prize results switch to states 3 and 5, and for the local
				// player raise event 1092.
				changeState(3);
				
				if (isPlayer()) {
					GameStateSubject.Instance.SubjectNotify(1092 , null);
				}
				playSound_winJackpot();
				_isWinLine = true;
			}
			else if(_slots_result_data.special_event == 2)
			{
				
				_animation_name = "playFullPrizeAnimation";
				changeState(5);
				
				if (isPlayer()) {
					GameStateSubject.Instance.SubjectNotify(1092 , null);
				}
				_isWinLine = true;
			}
			else if (_is_free_spin)
			{
				_animation_name = "playLinePrizeAnimationThenSend";
				if (_isWinLine)
				{
					playSound_winLine();
					_isWinLine = false;
				}
			}
			else if (isPlayer() && cs_main.getInstance.getCsGc.AutoSpinSwitch)
			{
				_animation_name = "playLinePrizeAnimationThenSend";
				if (_isWinLine)
				{
					playSound_winLine();
					_isWinLine = false;
				}
			}
			else
			{
				_animation_name = "playLinePrizeAnimationThenSend";
				if (isPlayer() && _isWinLine)
				{
					playSound_winLine();
					_isWinLine = false;
				}
			}
			
			// Marks that the animation named in _animation_name is pending.
			_run_prize_animation = true;
		}
		else
		{
			// With no line, bonus, scatter or event, a positive total win that counts as big still
			// gets the full-prize animation and state 2.
			if (cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id] > 0 && isBigWin())
			{
				_animation_name = "playFullPrizeAnimation";
				
				changeState(2);
				
				if (isPlayer()) {
					GameStateSubject.Instance.SubjectNotify(1092 , null);
				}
				_isWinLine = true;
			}
			else
			{
				// Otherwise the local player asks the server for the next state with action 9,
				// unless the combo has reached 5; after the request _comboNum drops to 0.
				if (isPlayer() && _comboNum < 5)
				{
					if(GameConfig.DEBUG)
						Debug.Log ("Spin 結束，要求Server的下一個狀態");
					
					cs_net_sender_slots.getInstance.sendAction(9 , 0 , 0);
					_comboNum = 0;
				}
				_isWinLine = true;
			}
		}
		
		// Reset here so the next spin's stop calls count from zero.
		_stop_conut = 0;
	}
	/// <summary>
	/// Turns on every line object in the line layer's buffer.
	/// </summary>
	public override void showAllPrizelLine()
	{
		//show all line
		for(int i = 0 ; i < getCsSlotLineLayer()._line_buffer.Length ; i ++)
		{
			getCsSlotLineLayer()._line_buffer[i].SetActive(true);
		}
	}

	/// <summary>
	/// Compares total win (seat total plus combo multiplier money) divided by stake (bet * lines *
	/// multiplier) with the machine's copper big-win multiplier. A stake of 200 and a win of 1200
	/// give a ratio of 6, so a threshold of 5 returns true. This threshold comes from the machine
	/// config, while playBigWinCoin reads its thresholds from the slot XML data.
	/// </summary>
	public override bool isBigWin()
	{
		double total_bet = (long)_slots_result_data.play_bet
			* (int)_slots_result_data.play_line
				* (int)_slots_result_data.play_mul;
		
		double total_win = cs_main.getInstance.getCsGc.getResultTotalWin[_seat_id] + 
			(double)_slots_result_data.winComboMulMoney;
		
		double win_rate = total_win / total_bet;
		
		if (win_rate >= cs_main.getInstance.getCsGc.getMachineConfig.copper_big_win_mul)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Plays the line-win sound for the local player only.
	/// </summary>
	public override void playSound_winLine()
	{
		if (isPlayer ()){
			cs_main.getInstance.getCsAudioM.playEffectSound ("slot_win", false);
		}
	}	
	
}

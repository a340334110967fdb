/*
 * Client-side controller for one five-seat slot table that turns server game-control packets into
 * local seat, spin and auto-spin state and observer notifications. initNetSlotCallbackFunctions
 * maps each message id to a handler, and onSvrGameCtrlResponse routes every incoming packet to its
 * handler. Each handler reads fields from the FlashResponseBase in a fixed order, updates the
 * shared seat buffer, result array or flags, and notifies the GameState, InGameTable or PlayInfo
 * subjects. setMachineConfig must run before the sit-down response arrives, because that handler
 * drops the packet while _machine_config is null. Auto-spin counters and timers are exposed as
 * properties so code outside this class can drive the next spin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

/// <summary>
/// Seats are indexed 0 to 4 throughout, and each handler that receives a seat byte outside that
/// range returns before reading the rest of the packet.
/// </summary>
public class cs_classic_control
{
	/// <summary>
	/// Built from XML slot data by setMachineConfig; its bet_buffer is filled later by
	/// onSvr_joinGameResponse.
	/// </summary>
	private cs_slots_machine_config _machine_config;
	/// <summary>
	/// Keyed by message id; Dictionary.Add throws on a duplicate key, and init does not clear this
	/// map, so registering the same id twice on one instance throws.
	/// </summary>
	private Dictionary<int, ResponseFun> _game_ctrl_response_func = new Dictionary<int, ResponseFun>();
	/// <summary>
	/// Maps seat index to the net id seated there; 0 marks an empty seat, which is what
	/// checkSitDown searches for and what stand-up writes back.
	/// </summary>
	private uint[] _slots_seat_buf = new uint[5];
	/// <summary>
	/// Holds other players only; getSlotsPlayerData answers for the local player from the self-data
	/// singleton instead.
	/// </summary>
	private Dictionary<uint, cs_player_data> _slots_player_data = new Dictionary<uint, cs_player_data>();
	/// <summary>
	/// One parsed spin result per seat, replaced on each spin or free spin for that seat and null
	/// until the first one.
	/// </summary>
	private cs_slots_result_data[] _slots_result_data = new cs_slots_result_data[5];
	/// <summary>
	/// Layout index to byte values, rebuilt from scratch on each sit-down response; null before the
	/// first one.
	/// </summary>
	private Dictionary<int, int[]> _slots_start_layout;
	private bool _is_sitdown;
	private bool _change_room;
	private bool _joinOtherTable;
	private bool _is_inBonus;
	private bool _is_fastSpin;
	private bool _endFreeSpin;
	private bool _is_spin;
	private bool _autospin_switch;
	/// <summary>
	/// Set to 5, 15 or 20 by the spin and bonus handlers and only stored here; the consumer is
	/// outside this class.
	/// </summary>
	private int _autospin_delay_frame;
	private int _autospin_timer;
	private bool _is_autospin;
	private int _auto_spin_count;
	/// <summary>
	/// Starts at 1, grows by 50 per tryJoinOtherRoom call and returns to 1 when the local player
	/// sits down.
	/// </summary>
	private int _try_join_other_counter = 1;
	/// <summary>
	/// Taken from the high 16 bits of the free-spin count field.
	/// </summary>
	private int spined_count;

	public cs_classic_control ()
	{

	}

	public cs_slots_machine_config getMachineConfig {
		get {
			return _machine_config;
		}
	}

	/// <summary>
	/// Returns the live array rather than a copy, so a caller that writes into it changes the seat
	/// state read by checkSitDown.
	/// </summary>
	public uint[] getNetIdFromSeatId {
		get {
			return _slots_seat_buf;
		}
	}

	/// <summary>
	/// Linear scan returning the first matching seat or -1. Passing 0 therefore returns the first
	/// empty seat, e.g. [12, 0, 7, 0, 0] gives 1.
	/// </summary>
	public int getSeatIdFromNetId(uint net_id)
	{
		for (int i = 0; i < 5; i++) {
			if (_slots_seat_buf[i] == net_id) {
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// A stale entry for the same net id is replaced instead of making Dictionary.Add throw; the
	/// warning only shows in debug builds.
	/// </summary>
	public void addSlotsPlayerData(uint net_id, cs_player_data player_data)
	{
		if (_slots_player_data.ContainsKey(net_id)) {
			if (GameConfig.DEBUG) {
				Debug.LogWarning("其他玩家資訊尚未被清除");
			}

			_slots_player_data.Remove(net_id);
		}
		_slots_player_data.Add(net_id, player_data);
	}

	/// <summary>
	/// The local player is checked first, so it never needs an entry in the dictionary. An unknown
	/// net id logs an error and returns null, so callers must handle null.
	/// </summary>
	public cs_player_data getSlotsPlayerData(uint net_id)
	{
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (player_self_data.net_id == net_id) {
			return player_self_data;
		}

		if (null == _slots_player_data) {
			Debug.LogError("_slots_player_data is null");
			return null;
		}
		
		if (! _slots_player_data.ContainsKey(net_id)) {
			Debug.LogError(string.Format("_slots_player_data unknow key {0}", net_id));
			return null;
		}
		
		return _slots_player_data[net_id];
	}

	public cs_slots_result_data[] getResultData {
		get {
			return _slots_result_data;
		}
	}

	/// <summary>
	/// Null until the first sit-down response has been parsed.
	/// </summary>
	public Dictionary<int, int[]> getStartLayout {
		get {
			return _slots_start_layout;
		}
	}

	public bool isSitDown {
		get {
			return _is_sitdown;
		}
	}

	public bool isChangeRoom {
		get {
			return _change_room;
		}
		set {
			_change_room = value;
		}
	}

	public bool isJoinOtherTable {
		get {
			return _joinOtherTable;
		}
		set {
			_joinOtherTable = value;
		}
	}

	public bool isInBonus {
		get {
			return _is_inBonus;
		}
	}

	public bool isFastSpin {
		get {
			return _is_fastSpin;
		}
		set {
			_is_fastSpin = value;
		}
	}

	
	public bool isEndFreeSpin {
		get {
			return _endFreeSpin;
		}
		set {
			_endFreeSpin = value;
		}
	}

	public bool isSpin {
		get {
			return _is_spin;
		}
	}

	public bool AutoSpinSwitch {
		get {
			return _autospin_switch;
		}
		set {
			_autospin_switch = value;
		}
	}
	
	public int AutoSpinDelayFrame {
		get {
			return _autospin_delay_frame;
		}
		set {
			_autospin_delay_frame = value;
		}
	}
	
	public int AutoSpinTimer {
		get {
			return _autospin_timer;
		}
		set {
			_autospin_timer = value;
		}
	}
	
	public bool isAutoSpin {
		get {
			return _is_autospin;
		}
		set {
			_is_autospin = value;
		}
	}
	
	public int autoSpinCount {
		get {
			return _auto_spin_count;
		}
		set {
			_auto_spin_count = value;
		}
	}

	public int spinedCount {
		get {
			return spined_count;
		}
		set {
			spined_count = value;
		}
	}

	/// <summary>
	/// Resets seat, player, result and spin state for a fresh table. _is_inBonus, _endFreeSpin,
	/// _autospin_delay_frame, spined_count, the start layout, the handler map and the join counter
	/// keep their values.
	/// </summary>
	public void init()
	{
		_machine_config = null;
		_is_sitdown = false;
		_change_room = false;
		_joinOtherTable = false;
		_slots_result_data = new cs_slots_result_data[5];
		_slots_seat_buf = new uint[5];
		_slots_player_data = new Dictionary<uint, cs_player_data>();
		_is_spin = false;
		_autospin_switch = false;
		_autospin_timer = 0;
		_is_autospin = false;
		_auto_spin_count = 0;
		_is_fastSpin = false;
	}

	/// <summary>
	/// Stores a new delegate wrapping the callback; a second registration for the same recv_type
	/// throws from Dictionary.Add.
	/// </summary>
	public void setNetGameCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
	{
		_game_ctrl_response_func.Add(recv_type, new ResponseFun(pCallbackFunc));
	}

	/// <summary>
	/// A packet whose type has no handler is only logged, and none of its payload is read.
	/// </summary>
	public void onSvrGameCtrlResponse(int game_ctrl_prtType, FlashResponseBase prt)
	{
		if (_game_ctrl_response_func.ContainsKey(game_ctrl_prtType)) {
			_game_ctrl_response_func[game_ctrl_prtType](prt);
		} else {
			Debug.LogError(string.Format("onSvrGameCtrlResponse 尚未註冊[{0}]", game_ctrl_prtType));
		}
	}

	/// <summary>
	/// Registers fourteen handlers. Call it once per instance, since re-registering an id throws.
	/// </summary>
	public void initNetSlotCallbackFunctions()
	{
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_UPDATE_PLAY_STATE, onSvr_require);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_SIT_DOWN_REQUEST, onSvr_joinGameResponse);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_SPIN, onSvr_doMachineSpin);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_FASTSPIN, onSvr_doMachineFastSpin);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_BONUSGAME_REQUEST, onSvr_doMachineBonusGame);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_FREESPIN_REQUEST, onSvr_doMachineFreeSpin);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_FREEFASTSPIN_REQUEST, onSvr_doMachineFreeFastSpin);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_IDLE_REQUEST, onSvr_doMachineIdle);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_GAMBLE_DECISION_REQUEST, onSvr_doMachineGambleDecision);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_ENTER_GAMBLE_REQUEST, onSvr_doMachineEnterGamble);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_GAMBLE_REQUEST, onSvr_doMachineGamble);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_COLLECT_GAMBLEBANK_REQUEST, onSvr_doMachineCollectGambleBank);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_FREESPIN_END_REQUEST, onSvr_doMachineFreeSpinEnd);
		setNetGameCtrlCallbackFunc((int)EMsgGameCtrlIDNsg.EMSG_GAMECTRL_JACKPOT_COINS_UPDATE_REQUEST, onSvr_updateJackpotCoins);
	}

	/// <summary>
	/// Play-state notification: a ushort subtype and two ints are read before the range check, so
	/// the whole payload is consumed even when the subtype is ignored. The subtype is unsigned, so
	/// only values 7 and above are rejected.
	/// </summary>
	public void onSvr_require(FlashResponseBase prt)
	{
		uint packet_type = prt.readUnsignedShort();
		int avg1 = prt.readInt();
		int avg2 = prt.readInt();
		if (0 > packet_type || 7 <= packet_type) {
			return;
		}

		EM_PLAYSTATE_NTF ntf_type = (EM_PLAYSTATE_NTF)packet_type;
		switch (ntf_type) {
			// avg1 is the net id and avg2 the seat. If another player took the seat we had
			// requested (ReadySeatID), checkSitDown(true) goes straight to the room-change path.
			// The break then skips writing the seat buffer. Example: we asked for seat 2 and net
			// id 77 sits there, so _change_room becomes true and _slots_seat_buf[2] is left
			// unchanged.
			case EM_PLAYSTATE_NTF.EM_PLAYSTATE_NTF_SIT_DOWN:
			uint net_id = (uint)avg1;
			int seat_id = avg2;
			if (GameConfig.DEBUG) {
				Debug.Log("server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id);
			}
			cs_player_self_data player_self_data = cs_player_self_data.getInstance;
			if (player_self_data.net_id == net_id) {
				selfSitDown(seat_id);
			} else {
				if (player_self_data.ReadySeatID == seat_id) {
					checkSitDown(true);
					break;
				}
				ArrayList message_arraylist = new ArrayList();
				message_arraylist.Add(net_id);
				message_arraylist.Add(seat_id);
				InGameTableSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_InGameTable.IGT_UpdateSitDown, message_arraylist);
			}
			_slots_seat_buf[avg2] = net_id;
			break;

			// For another player, the seat display is reset and observers receive the seat index.
			// The seat is marked empty for every player, including the local one.
			case EM_PLAYSTATE_NTF.EM_PLAYSTATE_NTF_STAND_UP:
			uint net_id2 = (uint)avg1;
			int seat_id2 = avg2;
			if (GameConfig.DEBUG) {
				Debug.Log("server 通知 client 有玩家離座 net id: " + net_id2 + " seat id: " + seat_id2);
			}
			cs_player_self_data player_self_data2 = cs_player_self_data.getInstance;
			if (player_self_data2.net_id != net_id2) {
				cs_main.getInstance.getPM.initDisplayInfo(seat_id2);
				ArrayList message_arraylist2 = new ArrayList();
				message_arraylist2.Add(seat_id2);
				InGameTableSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_InGameTable.IGT_StandUp, message_arraylist2);
			}
			_slots_seat_buf[avg2] = 0;
			break;

			// Leaving the bonus clears _is_inBonus and sends action 9 with zero arguments, the
			// same action sent after a free-spin end.
			case EM_PLAYSTATE_NTF.EM_PLAYSTATE_NTF_BONUS_GAME_END:
			if (GameConfig.DEBUG) {
				Debug.Log("通知 client 完成 bonus, 可以切回到房間畫");
			}
			_is_inBonus = false;
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			
			break;

			// Acknowledged only with a debug log; avg1 and avg2 are not used.
			case EM_PLAYSTATE_NTF.EM_PLAYSTATE_NTF_CAN_BET_RESULT:
			if (GameConfig.DEBUG) {
				Debug.Log("通知 client 購買下注金額資格的回應");
			}
			break;

			// avg1 is stored as the buy-play-bet value.
			case EM_PLAYSTATE_NTF.EM_PLAYSTATE_NTF_CAN_BET:
			if (GameConfig.DEBUG) {
				Debug.Log("通知 client 更新購買下注金額的資格");
			}
			cs_xml_data.getInstance.setBuyPlayBet((uint)avg1);
			break;
			default:
			if (GameConfig.DEBUG) {
				Debug.LogError("onSvr_require : " + packet_type);
			}
			break;
		}
	}

	/// <summary>
	/// Field order is slot byte (unused), bet count byte, five seat uints, that many bet uints,
	/// layout count byte, then each layout as a length byte followed by that many bytes. Example: a
	/// bet count of 3 reads three uints into a new three-element bet_buffer.
	/// </summary>
	public void onSvr_joinGameResponse(FlashResponseBase prt)
	{
		if (null == _machine_config) {
			Debug.LogError("_machine_config is null");
			return;
		}
		int i = 0;
		int slot_id = prt.readByte();
		int bet_buffer_size = prt.readByte();
		// 1~5 seat info
		for (i = 0; i < 5; i ++) {
			uint tmp_id = prt.readUint();
			_slots_seat_buf[i] = tmp_id;
			if (GameConfig.DEBUG) {
				Debug.Log(string.Format("座位狀態:{0}/{1}", i, tmp_id));
			}
		}
		// 1~bet_buffer_size
		_machine_config.bet_buffer = new uint[bet_buffer_size];
		for (i = 0; i < bet_buffer_size; i ++) {
			_machine_config.bet_buffer[i] = prt.readUint();
			if (GameConfig.DEBUG) {
				Debug.Log(string.Format("押注{0}/{1}", i, _machine_config.bet_buffer[i]));
			}
		}
		// ! debug purpose
		if (_machine_config.bet_buffer.Length <= 0) {
			Debug.LogError("_machine_config.bet_buffer size null");
		}
		int layout_num = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log(string.Format("機台數量:{0}", layout_num));
		}
		// Layouts are keyed 0 to layout_num-1 in arrival order.
		_slots_start_layout = new Dictionary<int, int[]>();
		for (i = 0; i < layout_num; i ++) {
			int layout_size = prt.readByte();
			if (GameConfig.DEBUG) {
				Debug.Log(string.Format("layout_size:{0}", layout_size));
			}
			int[] layout = new int[layout_size];
			for (int ii = 0; ii < layout_size; ii ++) {
				layout[ii] = prt.readByte();
				if (GameConfig.DEBUG) {
					Debug.Log(string.Format("layout:{0}", layout[ii]));
				}
			}
			_slots_start_layout.Add(i, layout);
		}
		// Runs only after the seat buffer is filled, so checkSitDown sees current occupancy.
		checkSitDown();
	}

	public void onSvr_doMachineSpin(FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
		{
			Debug.LogWarning("=== 一般spin ===");
		}
		doMachineFastSpin(prt, false);
	}

	public void onSvr_doMachineFastSpin(FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
		{
			Debug.LogWarning("=== 一般fast spin ===");
		}
		doMachineFastSpin(prt, true);
	}

	/// <summary>
	/// Shared body for normal and fast spins. comboSpin defaults to false and is not passed by
	/// either handler above, so the auto-spin count is decremented on each of the local player's
	/// auto spins.
	/// </summary>
	private void doMachineFastSpin(FlashResponseBase prt, bool fastSpin, bool comboSpin = false)
	{
		int seat_id = prt.readByte();
		
		if (GameConfig.DEBUG) {
			Debug.Log("Spin :" + seat_id + ", Fastspin :" + fastSpin + ",  Combospin = " + comboSpin);
		}
		
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		// The result is parsed for every seat, so observers' spins also consume the full result
		// layout and are shown through setSpinInfo.
		_slots_result_data[seat_id] = readPacket_spinResult(prt, fastSpin);
		cs_main.getInstance.getPM.setSpinInfo(seat_id, _slots_result_data[seat_id], false);
		
		ArrayList spin_message = new ArrayList();
		spin_message.Add(seat_id);
		// For the local seat the message becomes [seat, true, remaining] when auto-spin is on with
		// at least one spin left, else [seat, false]. Other seats send only [seat]. Example: count
		// 3 becomes 2 and the message is [seat, true, 2].
		if (seat_id == player_self_data.SeatID) {
			_is_spin = true;
			cs_main.getInstance.getCsAudioM.openBGMusicVol();
			if( _autospin_switch && _auto_spin_count >= 1)
			{
				spin_message.Add(true);
				if(!comboSpin)
					_auto_spin_count--;
				spin_message.Add(_auto_spin_count);
			}
			else
			{
				spin_message.Add(false);
			}
			
			// A winning spin gets a 5-frame auto-spin delay, a losing one 20.
			if (_slots_result_data[seat_id].win_line_value > 0) {
				_autospin_delay_frame = 5;
			} else {
				_autospin_delay_frame = 20;

			}
		} else {
			// for observer display only
		}
		GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_Normal, spin_message);
	}
	
	/// <summary>
	/// After the seat check, six fields are read for any seat: uint, byte, double, byte, int, int.
	/// The local player gets them as [money, param1, rank, rank count], with the double cast to int
	/// (fraction dropped). Other seats only trigger a GSB_Bonus notice with the seat.
	/// </summary>
	public void onSvr_doMachineBonusGame(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("BonusGame :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		uint param1 = prt.readUint();
		int param2 = prt.readByte();
		double pmoney = prt.readDouble();
		int b3 = prt.readByte();
		int selfRank = prt.readInt();
		int rankCount = prt.readInt();

		
		if (seat_id == player_self_data.SeatID) {
			_is_inBonus = true;
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
			int[] numberArray = new int[]{(int)pmoney, (int)param1, selfRank, rankCount};
			
			cs_main.getInstance.getPM.setBonusGameInfo(param2, b3, numberArray);
			_autospin_delay_frame = 15;
		} else {
			// for observer display only
			ArrayList message_arraylist = new ArrayList();
			message_arraylist.Add(seat_id);
			GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_Bonus, message_arraylist);
			
		}
	}

	public void onSvr_doMachineFreeSpin(FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
		{
			Debug.LogWarning("===__ onSvr_doMachineFreeSpin __===");
		}
		doMachineFreeSpin(prt, false);
	}

	public void onSvr_doMachineFreeFastSpin(FlashResponseBase prt)
	{
		if(GameConfig.DEBUG)
		{
			Debug.LogWarning("===__ onSvr_doMachineFreeFastSpin __===");
		}
		doMachineFreeSpin(prt, true);
	}

	/// <summary>
	/// The packed count int puts spined_count in bits 16 and up and the remaining count in the low
	/// byte, plus one. Bits 8 to 15 are dropped. Example: 0x00030002 gives spined_count 3 and
	/// spin_count 3.
	/// </summary>
	private void doMachineFreeSpin(FlashResponseBase prt, bool fastspin, bool comboSpin = false)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("FreeSpin :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		int spin_count = prt.readInt();
		int normalFS =0;
		spined_count = spin_count >>16;
		spin_count = spin_count & 0xFF;
		spin_count++;
		 
		if (GameConfig.DEBUG) {
			Debug.Log("FreeSpin 剩餘次數:" + spin_count);
		}
		// Read to keep the packet aligned; the value is not used.
		int total_free_spin = prt.readByte();
		if (seat_id == player_self_data.SeatID) {
			if( cs_main.getInstance.getCsAudioM.hasMusic(cs_audio_manager.AUDIO_FREESPIN))
				cs_main.getInstance.getCsAudioM.playBGMusic(cs_audio_manager.AUDIO_FREESPIN);
			
			// A low byte of 0 gives spin_count 1, which marks the last free spin for the local
			// player.
			if (spin_count == 1) {
				_endFreeSpin = true;
			}
		}
		// Passing true to setSpinInfo marks this result as a free spin, unlike the normal spin
		// path.
		_slots_result_data[seat_id] = readPacket_spinResult(prt, fastspin);
		cs_main.getInstance.getPM.setSpinInfo(seat_id, _slots_result_data[seat_id], true);
		
		if (seat_id == player_self_data.SeatID) {
			_is_spin = true;
			cs_main.getInstance.getCsAudioM.openBGMusicVol();
		} else {
			// for observer display only
		}

		// Runs for a free spin at any seat, not only the local one.
		cs_main.getInstance.getReConnectData.DisableReConnect();
	}

	/// <summary>
	/// The local player's spin ends here. With auto-spin off, observers get the idle notice and
	/// music volume drops. With it on, _is_autospin is raised and the timer reset so the next spin
	/// can be triggered by the auto-spin driver.
	/// </summary>
	public void onSvr_doMachineIdle(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("idle :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		if (seat_id == player_self_data.SeatID) {
			_is_spin = false;
			if(!_autospin_switch)
			{
				GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_Idle, null);
				cs_main.getInstance.getCsAudioM.closeBGMusicVol();
			}
			else
			{
				_is_autospin =true;
				_autospin_timer = 0;
			}
			
		} else {
			// for observer display only
		}
	}

	/// <summary>
	/// Same branching as onSvr_doMachineIdle, but the notice is GSB_Gamble_Decision.
	/// </summary>
	public void onSvr_doMachineGambleDecision(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("GambleDecision :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		if (seat_id == player_self_data.SeatID) {
			_is_spin = false;
			if(!_autospin_switch)
			{
				GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_Gamble_Decision, null);
				cs_main.getInstance.getCsAudioM.closeBGMusicVol();
			}
			else
			{
				_is_autospin =true;
				_autospin_timer = 0;
			}
		} else {
			// for observer display only
		}
	}

	/// <summary>
	/// The gold amount is read only for the local seat; for other seats the rest of the packet is
	/// left unread.
	/// </summary>
	public void onSvr_doMachineEnterGamble(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("EnterGamble :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		if (seat_id == player_self_data.SeatID) {
			double gold = prt.readDouble();
			ArrayList message_arraylist = new ArrayList();
			message_arraylist.Add(gold);
			GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_GambleState, message_arraylist);
		} else {
			// for observer display only
		}
	}

	/// <summary>
	/// Two bytes become booleans (nonzero is true) and are followed by a double, all read only for
	/// the local seat and forwarded in that order.
	/// </summary>
	public void onSvr_doMachineGamble(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("Gamble :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		if (seat_id == player_self_data.SeatID) {
			bool param1 = prt.readByte() == 0 ? false : true;
			bool param2 = prt.readByte() == 0 ? false : true;
			double pmoney = prt.readDouble();
			ArrayList message_arraylist = new ArrayList();
			message_arraylist.Add(param1);
			message_arraylist.Add(param2);
			message_arraylist.Add(pmoney);
			GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_GambleResult, message_arraylist);
		} else {
			// for observer display only
		}
	}

	/// <summary>
	/// The collected amount is read and forwarded only for the local seat.
	/// </summary>
	public void onSvr_doMachineCollectGambleBank(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("GambleBank :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		if (seat_id == player_self_data.SeatID) {
			double pmoney = prt.readDouble();
			ArrayList message_arraylist = new ArrayList();
			message_arraylist.Add(pmoney);
			GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_CollectGamble, message_arraylist);
		} else {
			// for observer display only
		}
	}

	/// <summary>
	/// The count and amount are read for any seat but not used. For the local seat, action 9 is
	/// sent, observers receive the seat, and music volume drops.
	/// </summary>
	public void onSvr_doMachineFreeSpinEnd(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("FreeSpinEnd :" + seat_id);
		}
		if (0 > seat_id || 5 <= seat_id) {
			return;
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		if (null == player_self_data) {
			return;
		}
		int spin_count = prt.readInt();
		double pmoney = prt.readDouble();
		if (seat_id == player_self_data.SeatID) {
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
			ArrayList message_arraylist = new ArrayList();
			message_arraylist.Add(seat_id);
			GameStateSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_GameState.GSB_FreeSpinEnd, message_arraylist);
			cs_main.getInstance.getCsAudioM.closeBGMusicVol();
		} else {
			// for observer display only
		}
	}
	
	/// <summary>
	/// Carries no seat byte; the jackpot value goes to PlayInfo observers for every client.
	/// </summary>
	public void onSvr_updateJackpotCoins(FlashResponseBase prt)
	{
		double coins = prt.readDouble();
		ArrayList message_arraylist = new ArrayList();
		message_arraylist.Add(coins);
		PlayInfoSubject.Instance.SubjectNotify((int)EM_ObserverMessageType_PlayInfo.PIU_JackpotCoins, message_arraylist);
	}

	/// <summary>
	/// Clearing ReadySeatID to -1 stops onSvr_require from treating later sit-downs as a lost seat
	/// request. The join counter is also reset.
	/// </summary>
	public void selfSitDown(int seat_id)
	{
		if (GameConfig.DEBUG) {
			Debug.Log("自己坐下 : " + seat_id);
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		player_self_data.ReadySeatID = -1;
		player_self_data.SeatID = seat_id;
		_is_sitdown = true;
		resetTryJoinOtherCounter();
	}

	/// <summary>
	/// Only self-related state and other players' data are cleared; the seat buffer keeps its
	/// entries until stand-up notices arrive.
	/// </summary>
	public void selfStandUp()
	{
		if (GameConfig.DEBUG) {
			Debug.Log("自己離桌");
		}
		cs_player_self_data player_self_data = cs_player_self_data.getInstance;
		player_self_data.SeatID = -1;
		_is_sitdown = false;
		_joinOtherTable = false;
		_slots_player_data.Clear();
	}
	
	/// <summary>
	/// Unless check_room is set, it first asks for the reconnect seat if reconnect is enabled and
	/// that seat is free. Otherwise it asks for the first empty seat, recording it in ReadySeatID.
	/// Example: seats [5, 0, 9, 0, 0] with no reconnect request seat 1. If no seat is free, or
	/// check_room is true, _change_room is set. A message box is also queued when _joinOtherTable
	/// is set.
	/// </summary>
	private void checkSitDown(bool check_room = false)
	{
		if(!check_room)
		{
			if(cs_main.getInstance.getReConnectData.isEnableReConnect)
			{
				int reSeatID = cs_main.getInstance.getReConnectData.lastSeatID;
				
				if(reSeatID < 5 && _slots_seat_buf[reSeatID] == 0)
				{
					if (GameConfig.DEBUG) 
					{
						Debug.Log("Reconnect跟server請求坐下 seat id : " + reSeatID);
					}
					
					cs_player_self_data.getInstance.ReadySeatID = reSeatID;
					cs_net_sender_slots.getInstance.sendAction((int)EM_GameCtrlIDMsg.EMSG_GAMECTRL_SIT_DOWN, reSeatID, (int)0);
					return;
				}
			}


			for (int i = 0; i < 5; i ++) {
				if (_slots_seat_buf[i] == 0) {
					if (GameConfig.DEBUG) {
						Debug.Log("跟server請求坐下 seat id : " + i);
					}
					cs_player_self_data.getInstance.ReadySeatID = i;
					cs_net_sender_slots.getInstance.sendAction((int)EM_GameCtrlIDMsg.EMSG_GAMECTRL_SIT_DOWN, i, (int)0);
					return;
				}
			}
		}

		if (GameConfig.DEBUG) {
			Debug.LogWarning("沒空位了 ,換桌");
		}
		_change_room = true;
		if (_joinOtherTable) {
			ArrayList parameter_list2 = new ArrayList();
			parameter_list2.Add((int)0);
			parameter_list2.Add((int)MsgBoxList.CHECK_GAME_LIST_NOT_IN_GAME);
			parameter_list2.Add(false);
			cs_main.getInstance.getCsMM.addMessage((int)EM_MessageType.MessageType_MsgBox, parameter_list2, MsgUniqueType.NORMAL);
		}
	}
	
	public void resetTryJoinOtherCounter()
	{
		_try_join_other_counter = 1;
	}
	
	/// <summary>
	/// The counter goes 1, 51, 101 and so on while below 10000, so it stops at 10001 (9951 plus
	/// 50). The current value is sent on every call.
	/// </summary>
	public void tryJoinOtherRoom()
	{
		if (_try_join_other_counter < 10000) {
			_try_join_other_counter += 50;
		}
		cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
	}
	
	/// <summary>
	/// Field order must match the server exactly, because each optional block is read only when its
	/// flag or count is nonzero. That covers the bonus and scatter blocks, the second symbol array
	/// when vipAnim is above 0, the pay multiple when the count is above 0, and the ShowType
	/// entries. Skipping a block wrongly shifts every later field.
	/// </summary>
	private cs_slots_result_data readPacket_spinResult(FlashResponseBase prt, bool isfastspin)
	{
		cs_slots_result_data slots_data = new cs_slots_result_data();
		slots_data.fastspin = isfastspin;
		slots_data.play_bet = prt.readUint();
		if (GameConfig.DEBUG) {
			Debug.Log("單線下注金額 : " + slots_data.play_bet);
		}
		slots_data.play_line = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("下注線數 : " + slots_data.play_line);
		}
		slots_data.play_mul = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("下注金額倍率 : " + slots_data.play_mul);
		}
		int symbol_size = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("symbol_size : " + symbol_size);
		}
		slots_data.source_symbol_types = new int[symbol_size];
		string output = string.Empty;
		for(int i=0;i<symbol_size;i++)
		{
			slots_data.source_symbol_types[i] = prt.readByte();
			output += string.Format(" {0}",slots_data.source_symbol_types[i]);
		}
		if (GameConfig.DEBUG) {
			Debug.Log(output);
		}
		// The win amount also drives the auto-spin delay chosen in doMachineFastSpin.
		slots_data.win_line_value = prt.readDouble();
		if (GameConfig.DEBUG) {
			Debug.Log("連線贏得金額 : " + slots_data.win_line_value);
		}
		slots_data.special_event = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("特殊事件 : " + slots_data.special_event);
		}
		slots_data.bonus = prt.readByte() == 0 ? false : true;
		if (GameConfig.DEBUG) {
			Debug.Log("有沒有 Bonus : " + slots_data.bonus);
		}
		slots_data.scatter = prt.readByte() == 0 ? false : true;
		if (GameConfig.DEBUG) {
			Debug.Log("有沒有 Scatter : " + slots_data.scatter);
		}
		slots_data.win_line_number = prt.readByte();
		int win_line_count = slots_data.win_line_number;
		if (GameConfig.DEBUG) {
			Debug.Log("中獎線資訊,中了 : " + win_line_count);
		}
		slots_data.win_line_datas = new SlotsWinLineData[win_line_count];
		string win_line_infor = string.Empty;
		// Each win line is a line id byte, a symbol byte, a count byte and that many location
		// bytes.
		for (int i = 0; i < win_line_count; i ++) {
			SlotsWinLineData line_data = new SlotsWinLineData();
			line_data.win_line_id = prt.readByte();
			line_data.win_symbol = prt.readByte();
			win_line_infor += string.Format("line {0} :", line_data.win_line_id); 
			line_data.win_symbol_number = prt.readByte();
			line_data.win_locIDs = new int[line_data.win_symbol_number];
			for (int ii = 0; ii < line_data.win_symbol_number; ii ++) {
				line_data.win_locIDs[ii] = prt.readByte();
				win_line_infor += string.Format(" {0}", line_data.win_locIDs[ii]);
			}
			slots_data.win_line_datas[i] = line_data;
			if (GameConfig.DEBUG) {
				Debug.Log(win_line_infor);
			}
			win_line_infor = string.Empty;
		}
		// 看狀況
		if (slots_data.bonus) {
			slots_data.win_bonus_data = new SlotsWinBonusData();
			slots_data.win_bonus_data.level = prt.readByte();
			if (GameConfig.DEBUG) {
				Debug.LogWarning("combo次數 : " + slots_data.win_bonus_data.level);
			}
			// A bonus with zero line winnings is logged as an error, but parsing goes on so the
			// packet stays aligned.
			if (slots_data.win_line_value == 0) {
				Debug.LogError("error 盤面!!");
			}
			
			int phcount = prt.readByte();
			slots_data.win_bonus_data.loc = new int[phcount];
			for (int ii = 0; ii < phcount; ii ++) {
				slots_data.win_bonus_data.loc[ii] = prt.readByte();
			}
		}
		if (slots_data.scatter) {
			slots_data.win_scatter_data = new SlotsWinScatterData();
			slots_data.win_scatter_data.level = prt.readByte();
			int scount = prt.readByte();
			slots_data.win_scatter_data.loc = new int[scount];
			for (int ii = 0; ii < scount; ii ++) {
				slots_data.win_scatter_data.loc[ii] = prt.readByte();
			}
		}
		
		slots_data.vipAnim = (int)prt.readC_DWORD();
		if(slots_data.vipAnim > 0)
		{
			// The second array has the same length as the first. Its values are appended to the
			// same debug string, so the logged line lists both arrays.
			slots_data.source_symbol_types_first = new int[symbol_size];
			for(int i=0;i<symbol_size;i++)
			{
				slots_data.source_symbol_types_first[i] = prt.readByte();
				output += string.Format(" {0}",slots_data.source_symbol_types_first[i]);
			}
			
			if (GameConfig.DEBUG) {
				Debug.Log(output);	
			}
		}
		
		slots_data.AmounPayCount = prt.readByte();
		if(slots_data.AmounPayCount>0)
			slots_data.AmounPayMultiple = prt.readShort();
		
		slots_data.ShowTypeSize =  prt.readByte();
		if(slots_data.ShowTypeSize>0)
		{
			slots_data.ShowType     = new int[slots_data.ShowTypeSize]; 
			slots_data.ShowDataA	= new long[slots_data.ShowTypeSize]; 
			slots_data.ShowDataB	= new long[slots_data.ShowTypeSize];
			// Each entry is a word followed by two 64-bit values, stored in three parallel arrays
			// of ShowTypeSize length.
			for(int i=0;i<slots_data.ShowTypeSize;i++)
			{
				slots_data.ShowType[i] = prt.readC_WORD();
				slots_data.ShowDataA[i] = prt.readC_DWORDLONG();
				slots_data.ShowDataB[i] = prt.readC_DWORDLONG();
			}
		}

		// Always the last field read, after every optional block.
		slots_data.WildWinScale = prt.readByte();
		if (GameConfig.DEBUG) {
			Debug.Log("Wild加倍倍率 : " + slots_data.WildWinScale);
		}
		
		return slots_data;
	}

	/// <summary>
	/// The config is derived in three steps: the table's bet id gives the slot id, which gives the
	/// slot XML data, whose fields are copied into a new config. bet_buffer is left unset here and
	/// is filled by onSvr_joinGameResponse, so this call must come first.
	/// </summary>
	public void setMachineConfig()
	{
		_machine_config = null;
		//取出目前所在 player selfdata 中房間 ID
		uint room_id = cs_player_self_data.getInstance.table_Info.getBetID();
		//由 room_id換出固有的 slot_id
		int slot_id = cs_xml_data.getInstance.getSlotID((int)room_id);
		//由 slot_id取得機台的參數設定
		cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
		_machine_config = new cs_slots_machine_config();
		_machine_config.str_game_theme = slot_data.getThemeName;
		_machine_config.machine_type = slot_data.getMachineType;
		_machine_config.symbol_type_num = slot_data.getSymbolTypeNum;
		_machine_config.reel_num = slot_data.getReelNum;
		_machine_config.row_num = slot_data.getRowNum;
		_machine_config.max_bet_line = slot_data.getMaxBetLine;
		_machine_config.copper_big_win_mul = slot_data.getCopperBigWinMul;
		_machine_config.silver_big_win_mul = slot_data.getSilverBigWinMul;
		_machine_config.tournamentType = slot_data.getTournamentType;
		_machine_config.isTournament = slot_data.getIsTournament;
	}

}

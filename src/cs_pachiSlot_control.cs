/*
 * Keeps the client-side state of a five-seat slot table and turns server packets into calls on the
 * game's main controller and UI subjects. Handlers are registered by packet type in a dictionary
 * by initNetPachiSlotCallbackFunctions, and onSvrPachiSlotCtrlResponse dispatches to them. Each
 * handler reads its packet fields in a fixed order. Three structures are shared by the handlers:
 * the seat array of net ids, the UI-slot array of seat indexes, and the dictionary of other
 * players. A local simulation (serverMessage) steps through server states with random icons,
 * without the network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TcpNet;
using LitJson;
using UnityEngine;

public class cs_pachiSlot_control
{
	public const int GAME_ID = DefGameID.PACHISLOT;
	private cs_slots_machine_config _machine_config;
	// 是否在自動轉動中
	private bool _autospin_switch;
	private bool _is_autospin;
	private float _autospin_delay_frame = 1.0f;
	/// <summary>
	/// Starts at 10, but init overwrites it with 1000.
	/// </summary>
	private int _auto_spin_count = 10;
	// 是否在位子上
	private bool _is_sitdown;
	// 是否換桌了
	private bool _change_room;
	// 玩家BetData
	private cs_mario_bet_data _cs_pachiSlot_bet_data;
	// 接收伺服器封包的函式
	private Dictionary<int, ResponseFun> _pachiSlot_ctrl_response_func = new Dictionary<int, ResponseFun>();
	// 換桌的機率
	private int _try_join_other_counter = 1;
	// 是否要跟server要其他房間的玩家資料
	private bool _joinOtherTable;
	// 是否已預載結果
	private bool _isPrepare;
	// 玩家進入遊戲的第一次衝擊
	private bool _isFirstEnter = true;



	/// <summary>
	/// Holds one seat's net id; onResInitInfo reads five of these from the packet, in seat order.
	/// </summary>
	private struct SeatData
	{
		private uint _dwNetID;

		public uint dwNetID
		{ get { return _dwNetID; } }

		/// <summary>
		/// Each call advances the packet's read position, so seats must be initialized in order.
		/// </summary>
		public void Init(ref FlashResponseBase prt)
		{
			_dwNetID = prt.readUint();
		}
	}
	
	public cs_slots_machine_config getMachineConfig
	{
		get { return _machine_config; }
	}

	public float AutoSpinDelayFrame
	{
		get
		{
			return _autospin_delay_frame;
		}
		set
		{
			_autospin_delay_frame = value;
		}
	}

	public bool AutoSpinSwitch
	{
		get
		{
			return _autospin_switch;
		}
		set
		{
			_autospin_switch = value;
		}
	}

	public bool isAutoSpin
	{
		set { _is_autospin = value; }
		get { return _is_autospin; }
	}

	public int autoSpinCount
	{
		get
		{
			return _auto_spin_count;
		}
		set
		{
			_auto_spin_count = value;
		}
	}

	public bool isSitDown
	{
		get { return _is_sitdown; }
	}

	public bool isChangeRoom
	{
		get
		{
			return _change_room;
		}
		set
		{
			_change_room = value;
		}
	}

	public bool isJoinOtherTable
	{
		set{_joinOtherTable = value;}
		get{return _joinOtherTable;}
	}

	public bool isPrepare
	{
		set{_isPrepare = value;}
		get{return _isPrepare;}
	}

	public bool IsFirstEnter
	{
		set{_isFirstEnter = value;}
		get{return _isFirstEnter;}
	}

	public struct otherPlayerData
	{
		private int _SPEvent;
		private int _Record;
		private double _llWinMoney;

		public int SPEvent
		{
			set{_SPEvent = value;}
			get{return _SPEvent;}
		}

		public int Record
		{
			set{_Record = value;}
			get{return _Record;}
		}

		public double llWinMoney
		{
			set{_llWinMoney = value;}
			get{return _llWinMoney;}
		}
	}

	/// <summary>
	/// Indexed by UI slot, not by seat; onResRoommateSpin fills it.
	/// </summary>
	private otherPlayerData[] _otherPlayerData = new otherPlayerData[5];
	// 其他玩家資料
	public otherPlayerData[] OtherPlayerData
	{
		get { return _otherPlayerData;}
	}

	private int _nSeat = -1;

	public int PlayerSeat
	{
		get { return _nSeat; }
	}

	/// <summary>
	/// 押注資訊
	/// </summary>
	public cs_mario_bet_data BetData
	{
		// Returns null, after logging, until onResInitInfo has built the bet data.
		get{
			if(_cs_pachiSlot_bet_data == null) 
				Debug.LogError("_cs_pachiSlot_bet_data is null");
			return _cs_pachiSlot_bet_data;
		}
	}

	/// <summary>
	/// uint[] 傳回一個陣列去找目前座位上的玩家net id;若net id = 0 表示無玩家坐著，若net id != 0 即有玩家
	/// </summary>
	/// <returns>
	/// The net identifier from seat identifier.	
	/// </returns>
	public uint[] getNetIdFromSeatId
	{
		get{ return _pachiSlot_seat_buf;}
	}

	/// <summary>
	/// tseat_sn []例如：uint[] _pachiSlot_seat_buf = [net ID_0, net ID_1,net ID_2,0,0]
	/// 	輸入玩家net id 若無玩家的net id回-1;此net id為0時，不可能為玩家!!
	/// 	若有玩家net id輸出為0,1,2,3,4 (位置設定)
	/// </summary>
	/// <returns>
	/// The seat identifier from net identifier.
	/// </returns>
	/// <param name='net_id'>
	/// Net_id.
	/// </param>
	// 取得座位號碼
	public int getSeatIdFromNetId(uint net_id)
	{
		// Linear scan that returns the first match. Because empty seats hold 0, passing 0 returns
		// the first empty seat. Example: seats [7,9,0,0,0] and net id 9 give 1.
		for(int i=0; i<5; ++i)
		{
			if(_pachiSlot_seat_buf[i] == net_id)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// 玩家id對應到UI的id 0為左 4為右
	/// </summary>
	/// <returns>
	/// The user interface identifier from seat I.
	/// </returns>
	public int getUIIdFromSeatID(int _seatID)
	{
		// Inverse lookup of the UI array. Slot 0 is the local player (set by selfSitDown), and
		// other players fill from slot 1. Example: UI array [2,0,4,-1,-1] with seat 4 gives 2;
		// seat 3 gives -1.
		for(int i=0; i<5;++i)
			if(_pachiSlot_UI_buf[i] == _seatID)
				return i;
		return -1;
	}

	// UI對應到座位ID
	public int getSeatIDFromUiID(int _uiID)
	{
		// No bounds check: a value outside 0–4 throws IndexOutOfRangeException, and an empty slot
		// returns -1.
		return _pachiSlot_UI_buf[_uiID];
	}
	/// <summary>
	/// uint net_id ; 輸入玩家 net_id
	/// </summary>
	/// <param name='net_id'>
	/// Net_id.
	/// </param>
	public void addPlayerData(uint net_id, cs_player_data player_data)
	{
		// Replaces a stale entry, because Dictionary.Add throws on a duplicate key.
		if(_pachiSlot_player_data.ContainsKey(net_id))
		{
			if(GameConfig.DEBUG) Debug.LogWarning("其他玩家資訊尚未被清除");
			_pachiSlot_player_data.Remove(net_id);
		}
		_pachiSlot_player_data.Add(net_id, player_data);
	}

	/// <summary>
	/// 取得玩家資料
	/// </summary>
	/// <returns>
	/// The player data.
	/// </returns>
	/// <param name='net_id'>
	/// Net_id.
	/// </param>
	public cs_player_data getPlayerData(uint net_id)
	{
		// The local player's own net id is answered from the singleton before the dictionary is
		// consulted.
		cs_player_self_data player_data = cs_player_self_data.getInstance;
		if (player_data.net_id == net_id)
		{
			return player_data;		
		}
		if(_pachiSlot_player_data == null)
		{
			Debug.LogError("_pachislot_player_data is null");
			return null;
		}
		
		if(!_pachiSlot_player_data.ContainsKey(net_id))
		{
			Debug.LogError(string.Format("_pachislot_player_data unknow key {0}", net_id));
			return null;	
		}
		return _pachiSlot_player_data[net_id];

	}

	/// <summary>
	/// UI slot to seat index, with -1 meaning empty.
	/// </summary>
	private int[] _pachiSlot_UI_buf = new int[]{-1,-1,-1,-1,-1};
	/// <summary>
	/// Seat index to net id, with 0 meaning an empty seat; onResInitInfo replaces the whole array.
	/// </summary>
	private uint[] _pachiSlot_seat_buf = new uint[5];
	/// <summary>
	/// Other players keyed by net id; selfStandUp clears it.
	/// </summary>
	private Dictionary<uint, cs_player_data> _pachiSlot_player_data = new Dictionary<uint, cs_player_data>();

	/// <summary>
	/// Resets only the flags and config. The seat, UI and player collections, the handler table,
	/// _isPrepare and _isFirstEnter keep their values.
	/// </summary>
	public void init()
	{
		_machine_config = null;
		_is_sitdown = false;
		_change_room = false;
		_joinOtherTable = false;
		_is_autospin = false;
		_auto_spin_count = 1000; // 設定好loding進入時的autospincount，等server送狀態回來改變
	}

	public void setNetPachiSlotCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
	{
		// Dictionary.Add throws on a repeated recv_type, so registration must run once per
		// instance.
		_pachiSlot_ctrl_response_func.Add(recv_type, pCallbackFunc.Invoke);
	}

	/// <summary>
	/// 處理Server送來的封包
	/// </summary>
	/// <param name='pachiSlot_ctrl_prtType'>
	/// Pachi slot_ctrl_prt type.
	/// </param>
	/// <param name='prt'>
	/// Prt.
	/// </param>
	public void onSvrPachiSlotCtrlResponse(int pachiSlot_ctrl_prtType, FlashResponseBase prt)
	{
		// Unregistered packet types are logged, not thrown.
		if(_pachiSlot_ctrl_response_func.ContainsKey(pachiSlot_ctrl_prtType))
			_pachiSlot_ctrl_response_func[pachiSlot_ctrl_prtType](prt);
		else
			Debug.LogError(string.Format("onSvrPachiSlotCtrlResponse 尚未註冊[{0}]", pachiSlot_ctrl_prtType));
	}

	/// <summary>
	/// 註冊Server送來的封包處理
	/// </summary>
	public void initNetPachiSlotCallbackFunctions()
	{
		// Types 6 and 8–11 are not registered, so those packets reach the error log in
		// onSvrPachiSlotCtrlResponse.
		setNetPachiSlotCtrlCallbackFunc(1, 	onResInitInfo);
		setNetPachiSlotCtrlCallbackFunc(2, 	onSvr_require);
		setNetPachiSlotCtrlCallbackFunc(3, 	onResPachiSlotSpin);
		setNetPachiSlotCtrlCallbackFunc(4, 	onResFinishSpin);
		setNetPachiSlotCtrlCallbackFunc(5, 	onResRoommateSpin);
		setNetPachiSlotCtrlCallbackFunc(7, 	onSvr_doMachineIdle);
		setNetPachiSlotCtrlCallbackFunc(12, onSvr_updateJackpotCoins);
	}
	
	/// <summary>
	/// Server要求client做的動作
	/// </summary>
	/// <param name='prt'>
	/// Prt.
	/// </param>
	public void onSvr_require(FlashResponseBase prt)
	{
		// The read order (unsigned short, then two ints) must match the packet layout. The meaning
		// of para1 and para2 depends on cmd.
		uint cmd = prt.readUnsignedShort();
		int para1 = prt.readInt();
		int para2 = prt.readInt();

		// Commands 7 and above are dropped silently. Commands 0 and 6 pass this check and reach
		// the default branch's log.
		if(cmd < 0 || cmd >= 7)
		{
			return;
		}
		
		switch(cmd)
		{
		case 1: // (RSPC_SITDOWN) 告知有玩家坐下
			uint net_id = (uint)para1;
			int seat_id = para2;	
			
			if(GameConfig.DEBUG) Debug.Log("server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id);
			
			cs_player_self_data csPSD = cs_player_self_data.getInstance;
			
			// The local player's own sit-down is handled only by selfSitDown.
			if(csPSD.net_id == net_id) // 玩家自己
			{
				this.selfSitDown(seat_id);
			}
			else
			{
				// Another player has taken the seat this client requested. checkSitDown(true)
				// skips the free-seat search and goes straight to the change-room path.
				if(csPSD.ReadySeatID == seat_id)
				{
					checkSitDown(true);
					return;
				}
				
				// para2 is the same value as seat_id.
				_pachiSlot_seat_buf[para2] = net_id;
				// 把座位的ID換到UI上
				for(int i=1; i<_pachiSlot_UI_buf.Length; ++i)
				{
					if(_pachiSlot_UI_buf[i] == -1)
					{
						_pachiSlot_UI_buf[i] = seat_id;
						break;
					}
				}
				
				ArrayList altmp = new ArrayList();
				altmp.Add(net_id);
				altmp.Add(seat_id);
				// Subject event 1000 carries [net id, seat id].
				InGameTableSubject.Instance.SubjectNotify(1000, altmp);
			}
			break;
		case 2: // (RSPC_STANDUP) 告知有玩家離座
			uint net_id_tmp = (uint)para1;
			int seat_id_tmp = para2;
			
			if(GameConfig.DEBUG) Debug.Log("server 通知 client 有玩家離座 net id: " + net_id_tmp + " seat id: " + seat_id_tmp);
			
			cs_player_self_data csPSD_tmp = cs_player_self_data.getInstance;
			
			// The local player's own stand-up is ignored here; selfStandUp resets the local state.
			if(csPSD_tmp.net_id == net_id_tmp) // 玩家自己
			{
			}
			else
			{
				// Order: reset the display, notify 1001 with the seat, drop the player data, empty
				// the seat, then free the UI slot.
				cs_main.getInstance.getPM.initDisplayInfo(seat_id_tmp);
				
				ArrayList altmp = new ArrayList();
				altmp.Add(seat_id_tmp);
				InGameTableSubject.Instance.SubjectNotify(1001, altmp);
				_pachiSlot_player_data.Remove(net_id_tmp);
				_pachiSlot_seat_buf[seat_id_tmp] = 0;
				// 玩家ID轉換成UI的id
				int uiID = getUIIdFromSeatID(seat_id_tmp);
				// A seat with no UI slot returns here, after the seat has already been emptied.
				if(uiID == -1 || uiID > 5)
				{
					if(GameConfig.DEBUG) Debug.LogError("同步玩家時, uiID尚未實作: " + uiID);
					return;
				}
				_pachiSlot_UI_buf[uiID] = -1;
			}
			break;
		case 3: // 通知可以回到房間下注盤了
			if(GameConfig.DEBUG) Debug.Log("通知 client 完成 bonus, 可以切回到房間畫");
			// Acknowledges the end of the bonus by sending the slot-game-end request with zero
			// parameters.
			cs_net_sender_pachiSlot.getInstance.sendAction((int)cs_net_sender_pachiSlot.MarioBossSendType.CS_MARIOBOSS_SLOTGAME_END_REQ, 0, 0);
			break;
		case 4:	// 告知是否有可以押注大金額試玩慶祝旋轉的資格
			if(GameConfig.DEBUG) Debug.Log("通知 client 購買下注金額資格的回應");
			break;
		case 5:	// 更新購買下注大金額資格
			if(GameConfig.DEBUG) Debug.Log("通知 client 更新購買下注金額的資格");
			// para1 is cast to uint, so a negative value wraps to a large number.
			cs_xml_data.getInstance.setBuyPlayBet((uint)para1);
			break;
			
		default:
			if(GameConfig.DEBUG) Debug.LogError("onSvr_require : " + cmd);
			break;
		}
	}

	
	// server 更新BIG WIN 的app端
	public void onSvr_updateJackpotCoins(FlashResponseBase prt)
	{
		// The packet holds one double, forwarded as subject event 1003.
		double currentMoney = prt.readDouble();
		ArrayList alTmp = new ArrayList();
		alTmp.Add(currentMoney);
		PlayInfoSubject.Instance.SubjectNotify(1003, alTmp);
	}

	// server 更新小斑比個人狀態，歸零、移除網路物件等
	public void onSvr_doMachineIdle(FlashResponseBase prt)
	{
		// Read order is byte, byte, byte, int. _castType is read only to move past its field.
		int _seatID = prt.readByte();
		int _castType = prt.readByte();
		int _isRemoveMario = prt.readByte();
		int _isActionDone = prt.readInt();

		// An out-of-range seat returns after all fields are read, so the packet stays fully
		// consumed.
		if(_seatID < 0 || _seatID >= 5)
		{
			return;
		}

		cs_player_self_data csPsd = cs_player_self_data.getInstance;		
		if(csPsd == null)
		{
			return;
		}

		// 處理資訊
		if(_seatID == csPsd.SeatID)
		{
			// Only the local seat acts, passing the action-done and remove flags to the main
			// controller.
			cs_pachiSlot_main.getInstance.getServerToContinue(_isActionDone, _isRemoveMario);
		}
		else
		{
		}
	}
	/// <summary>
	/// 壓線初始化
	/// </summary>
	/// <param name='prt'>
	/// Prt.
	/// </param>
	protected void onResInitInfo(FlashResponseBase prt)
	{
		if(GameConfig.DEBUG) Debug.Log("onResInitInfo: ");

		//初始化BetData
		int game_idx = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		// The bet data is built from the table's bet id, mapped to a slot id, before any packet
		// field is read.
		int slot_idx = cs_xml_data.getInstance.getSlotID(game_idx);
		
		_cs_pachiSlot_bet_data = new cs_mario_bet_data(
			cs_player_self_data.getInstance.table_Info.game_id,
			slot_idx);

		//get Layout Type
		//08Layout Type : byte -> (top = 0 , middle = 1 , bottom = 2)
		int cLayoutType = prt.readByte();
		// The layout byte is only logged.
		if(cLayoutType == 0)
			if(GameConfig.DEBUG) Debug.Log("cLayoutType: " + cLayoutType);
		
		// 09 BYTE MaxSeat
		int i = 0;
		// This byte sets the length of the bet list read below.
		int nMaxSeat = prt.readByte();
		//每位玩家net_id
		SeatData[] seat_info = new SeatData[5];
		// Five net ids are always read, whatever nMaxSeat is.
		for(i = 0; i < seat_info.Length; i++)
			seat_info[i].Init(ref prt);
		
		uint[] net_id = new uint[5];
		bool bLogin = true;
		for(i = 0; i < 5; i++)
		{
			net_id[i] = seat_info[i].dwNetID;
			// bLogin stays true only when every seat holds a non-zero net id.
			if(net_id[i] == uint.MinValue)
				bLogin = false;
		}
		
		// The array reference is replaced, not copied into.
		_pachiSlot_seat_buf = net_id;
		
		// Only when at least one seat is free are occupied seats mapped to UI slots and the bet
		// levels read; with a full table those bytes are left unread.
		if(!bLogin)
		{
			// Example: seats [0,7,0,9,0] set UI slot 1 to seat 1 and UI slot 2 to seat 3.
			int pachiSlot_UI_id = 1;
			for(i = 0; i < _pachiSlot_seat_buf.Length; i++)
				if(_pachiSlot_seat_buf[i] != uint.MinValue)
				{
					_pachiSlot_UI_buf[pachiSlot_UI_id] = i;
					pachiSlot_UI_id++;
				}
			
			//get Bet Setting //收到的大小，會只收到該支機台有用的level size而已
			uint[] list_bet = new uint[nMaxSeat];
			for(i = 0; i < nMaxSeat; i++)
			{	
				list_bet[i] = prt.readUint();
				if(GameConfig.DEBUG) Debug.Log("vnBetBase[" + i + "] : " + list_bet[i]);
			}
			BetData.SetBetBase(list_bet);
			
			// The last entry is taken as the bet limit. Example: [10,20,50] gives 50. With
			// nMaxSeat 0, index -1 throws.
			double vnMaxBet = list_bet[nMaxSeat - 1];
			BetData.SetBetLimit((int)vnMaxBet);
		}

		// Called without an argument, so it searches for a free seat.
		checkSitDown();
	}

	/// <summary>
	///	玩家轉動
	/// </summary>
	/// <param name='prt'>
	/// Prt.
	/// </param>
	protected void onResPachiSlotSpin(FlashResponseBase prt)
	{
		int seat_id = prt.readByte();
		if(GameConfig.DEBUG) Debug.Log("Spin :" + seat_id);
		
		// A bad seat returns before the remaining fields are read.
		if (seat_id < 0 || seat_id >= 5) return;
		
		cs_player_self_data player_data = cs_player_self_data.getInstance;
		
		if (player_data == null)
			return;
		
		//強制規定順序
		int nGameID 		= (int)prt.readC_DWORD();
		int line_num 		= prt.readByte();		//壓線
		int multi_level 	= prt.readByte(); 		//每線壓注

		int nResultLine 	= multi_level - 1;	//轉動最後結果

		// These defaults apply when nStateCount is 0: state 2, money 0, index 1.
		int serverState 	= 2;
		double spinGameMoney = 0d;
		int state_idx 		= 1;
		//每UI狀態跳躍
		int nStateCount 	= prt.readByte(), i = 0;
		// Each entry overwrites the previous one, so only the last entry's values are used.
		// Example: a last entry of (5, 100, 0) gives state 5, money 100 and index 6.
		for(i = 0; i < nStateCount; i++)
		{
			serverState  = prt.readByte();
			spinGameMoney 	 = prt.readDouble();
			state_idx = prt.readInt();
			
			// A non-positive state becomes 2. A non-positive index becomes state + 1 (state 4
			// gives 5).
			if(serverState <= 0)
				serverState = 2;//serverState 2 - 0:開場 //1:正常 //2:過場 //3:Regular Bonus轉動判定 //4:BONUS判定 //5:Regular Bonus轉動 //6:Regular Bonus結束判定//7:BG進入判定 //8:視訊轉動 //9:特殊演出
			if(state_idx <= 0)
				state_idx = serverState + 1;
		}
		
		//收到幾個送幾個
		int poker_card = 0;
		// Read for every seat, so the packet is consumed even when the spin is another player's.
		poker_card = prt.readByte();
		
		//自己
		if(seat_id == player_data.SeatID)
		{
			if(GameConfig.DEBUG) serverLogMessage(line_num, nResultLine, serverState);
					
			// State is forwarded before the win amount is saved into UI slot 1.
			cs_pachiSlot_main.getInstance.getServerStateMessage(serverState, line_num, nResultLine, state_idx, poker_card);
			//配合表演


			cs_pachiSlot_main.getInstance.saveUINum(1, 0, spinGameMoney);
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Spin結束，ui跳出面板
	/// </summary>
	/// <param name='prt'>
	/// Prt.
	/// </param>
	protected void onResFinishSpin(FlashResponseBase prt)
	{
		//強制規定順序
		int seat_id = prt.readByte();
		
		if (seat_id < 0 || seat_id >= 5)
			return;
		
		cs_player_self_data player_data = cs_player_self_data.getInstance;
		
		if (player_data == null)
			return;
		
		//強制規定順序
		int ubSPEvent 	= prt.readByte(); //表演
		// Read order: byte event, then four words. The money double follows only when the event is
		// 1.
		int wMulti 		= prt.readC_WORD();	//倍率
		int line_num 		= prt.readC_WORD();
		int multi_level 	= prt.readC_WORD();
		int time_idx 		= prt.readC_WORD();
		
		double llTotalGetMoney = 0f;

		if(ubSPEvent == 1)
			llTotalGetMoney = prt.readDouble();		
		
		if(seat_id == player_data.SeatID)
		{
			if(GameConfig.DEBUG) Debug.Log("cSPEvent :" + ubSPEvent);
			if(GameConfig.DEBUG) Debug.Log("llTotalGetMoney :" + llTotalGetMoney);
			
			if(ubSPEvent == 1) //bonus
			{
				//upload game info
				cs_pachiSlot_main.getInstance.SaveOnBilling(line_num, multi_level, llTotalGetMoney);
			}
			
			// UI values 2–4 are set immediately; value 5 is only saved.
			cs_pachiSlot_main.getInstance.setUINum(2, wMulti,0f);
			cs_pachiSlot_main.getInstance.setUINum(3, multi_level,0f);
			cs_pachiSlot_main.getInstance.setUINum(4, line_num,0f);
			
			cs_pachiSlot_main.getInstance.saveUINum(5, time_idx,0f);
		}
	}
		
	/// <summary>
	/// 其他玩家轉動
	/// </summary>
	/// <param name='prt'>
	/// Prt.
	/// </param>
	public void onResRoommateSpin(FlashResponseBase prt)
	{
		//強制規定順序
		int otherSeatID 	= prt.readByte(); //輪到誰轉
		int SPEvent 		= prt.readByte(); //表演
		int serverState 		= prt.readInt();	//server回傳狀態
		int nResultLine 	= prt.readInt(); //停下停在哪一行
		double SpinGainMoney 	= prt.readDouble();	//轉輪得分
		
		if(GameConfig.DEBUG) Debug.Log("RoommateSpin :" + otherSeatID);
		
		int otherPlayUIID = getUIIdFromSeatID(otherSeatID);
		
		// Indexes the seat array directly, so otherSeatID must be 0–4.
		uint otherPlayNetId = (uint)getNetIdFromSeatId[otherSeatID];
		
		// Seats with no UI slot are ignored entirely, including the notification.
		if(otherPlayUIID != -1)
		{
			_otherPlayerData[otherPlayUIID].SPEvent = SPEvent;
			_otherPlayerData[otherPlayUIID].Record = serverState;
			_otherPlayerData[otherPlayUIID].llWinMoney = SpinGainMoney;
			
			ArrayList altmp = new ArrayList();
			altmp.Add(otherPlayNetId);
			altmp.Add(0);
			altmp.Add(nResultLine);
			// Subject event 1000 carries [net id, 0, result line].
			PlayInfoSubject.Instance.SubjectNotify(1000, altmp);
			
			// State reaches the main controller only after isPrepare has been set.
			if(_isPrepare)
			{
				cs_pachiSlot_main.getInstance.setOtherPlayerState(otherPlayUIID, SPEvent, serverState);
			}
		}
	}
	
	
	/// <summary>
	/// 自己玩家坐下
	/// </summary>
	/// <param name='seat_id'>
	/// Seat_id.
	/// </param>
	public void selfSitDown(int seat_id)
	{
		if(GameConfig.DEBUG) {
			Debug.Log("自己坐下 : " + seat_id);
		}

		cs_player_self_data player_data = cs_player_self_data.getInstance;
		// Clears the pending request that onSvr_require checks, and claims UI slot 0.
		player_data.ReadySeatID = -1;
		player_data.SeatID = seat_id;
		_is_sitdown = true;
		resetTryJoinOtherCounter();

		_pachiSlot_seat_buf[seat_id] = player_data.net_id;
		_pachiSlot_UI_buf[0] = seat_id; // 確定坐下 決定自己的UI位
	}
	
	/// <summary>
	/// 使用者自己離座
	/// </summary>
	public void selfStandUp()
	{
		if(GameConfig.DEBUG) Debug.Log("自己離桌");
		// Clears every UI slot, including other players'; the seat array is left unchanged.
		for(int i=0; i<5;++i)
			_pachiSlot_UI_buf[i] = -1;
		
		cs_player_self_data player_data = cs_player_self_data.getInstance;
		player_data.SeatID = -1;
		_is_sitdown = false;
		_joinOtherTable = false;
		_isPrepare = false;
		_pachiSlot_player_data.Clear();
	}

	/// <summary>
	/// 設定機台參數
	/// </summary>
	public void setMachineConfig()
	{
		// The config is rebuilt from the slot XML data selected by the table's bet id.
		_machine_config = null;
	
		uint bet_Id = cs_player_self_data.getInstance.table_Info.getBetID();
		int nXmlNum = cs_xml_data.getInstance.getSlotID((int)bet_Id);
		
		cs_slots_data_xml csSlotXmlData = cs_xml_data.getInstance.getSlotData(nXmlNum);
		
		_machine_config = new cs_slots_machine_config();
		
		_machine_config.str_game_theme 				= csSlotXmlData.getThemeName;
		_machine_config.machine_type 				= csSlotXmlData.getMachineType;
		_machine_config.symbol_type_num 			= csSlotXmlData.getSymbolTypeNum;
		_machine_config.reel_num 					= csSlotXmlData.getReelNum;
		_machine_config.row_num 					= csSlotXmlData.getRowNum;
		_machine_config.max_bet_line 				= csSlotXmlData.getMaxBetLine;
		_machine_config.copper_big_win_mul 			= csSlotXmlData.getCopperBigWinMul;
		_machine_config.silver_big_win_mul 			= csSlotXmlData.getSilverBigWinMul;
		_machine_config.tournamentType				= csSlotXmlData.getTournamentType;
		_machine_config.isTournament				= csSlotXmlData.getIsTournament;
	}

	public void resetTryJoinOtherCounter()
	{
		_try_join_other_counter = 1;
	}


	public void tryJoinOtherRoom()
	{
		// Grows by 50 per call while below 10000. Starting from 1 it goes 51, 101, … and stops at
		// 10001.
		if(_try_join_other_counter < 10000)
			_try_join_other_counter += 50;
		
		cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
	}

	private void checkSitDown(bool check_room = false)
	{
		// With check_room false, a free seat is searched for; with true, only the change-room path
		// runs.
		if(!check_room)
		{
			// On reconnect, the last seat is requested first if it is below 5 and empty.
			if (cs_main.getInstance.getReConnectData.isEnableReConnect)
			{
				int seat_id_tmp = cs_main.getInstance.getReConnectData.lastSeatID;
				if(seat_id_tmp < 5 &&  _pachiSlot_seat_buf[seat_id_tmp] == 0)
				{
					if(GameConfig.DEBUG) Debug.Log("Reconnect跟server請求坐下 seat id : " + seat_id_tmp);
					cs_player_self_data.getInstance.ReadySeatID = seat_id_tmp;
					cs_net_sender_pachiSlot.getInstance.SendTrySitDown(seat_id_tmp);
					return;
				}
			}
			
			// Otherwise the lowest empty seat is requested. ReadySeatID is recorded so
			// onSvr_require can detect a conflict.
			for (int i = 0; i < 5; ++i)
			{
				if(_pachiSlot_seat_buf[i] == 0)
				{
					if(GameConfig.DEBUG) Debug.Log("跟server請求坐下 seat id : " + i);
					cs_player_self_data.getInstance.ReadySeatID = i;
					cs_net_sender_pachiSlot.getInstance.SendTrySitDown(i);
					return;
				}
			}
		}
		
		// Reached when no seat is free or the requested seat was taken.
		if(GameConfig.DEBUG) Debug.LogWarning("沒空位了 ,換桌");
		
		_change_room = true;
		// 新機種換桌
		if(_joinOtherTable)
		{		
			ArrayList alTmp = new ArrayList();
			alTmp.Add(0);
			alTmp.Add(2040);
			alTmp.Add(false);
			cs_main.getInstance.getCsMM.addMessage(1, alTmp, MsgUniqueType.NORMAL);
		}
	}

	//公用函式
	public void serverMessage()
	{
		// Simulation: step -1 sends the opening state 0, then the step advances to 0.
		if(serverStep == -1)
		{
			serverLogMessage(0, 0, 0);
			cs_pachiSlot_main.getInstance.getServerStateMessage(0, 0, 0, 1, 0);
		}
		else if(serverStep == 0 || serverStep == 1 ) //普通
		{
			// icon_idx is 0–3 and nStateResult is 0–2. state_idx is taken before icon_idx may be
			// forced to 1. Example: icon_idx 2 gives icon 3 and state_idx 4; if nStateResult is 0,
			// icon 2 is sent with state_idx still 4.
			int icon_idx = UnityEngine.Random.Range(0, 4);
			int nStateResult = UnityEngine.Random.Range(0, 3);
			int state_idx = iconTmp[icon_idx] + 1;
			
			if(nStateResult == 0){ icon_idx = 1; }

			int hash_point = 0;
			serverLogMessage(serverStep, nStateResult, iconTmp[icon_idx]);
			cs_pachiSlot_main.getInstance.getServerStateMessage(iconTmp[icon_idx], serverStep, nStateResult, state_idx, hash_point);
			
			double test_cash =  1500000;
			cs_pachiSlot_main.getInstance.saveUINum(1, 0, test_cash);
			if(state_idx == 69)
			  	cs_pachiSlot_main.getInstance.SaveOnBilling(10, 0, test_cash);
			// Returns before the increment, so steps 0 and 1 repeat on every call.
			return;
		}
		else if(serverStep == 2) // 準備過場Bonus
		{
			int icon_idx = UnityEngine.Random.Range(0, 4);
			int result_type = 1;
			serverLogMessage(serverStep, result_type, iconTmp[icon_idx]);
			cs_pachiSlot_main.getInstance.getServerStateMessage(iconTmp[icon_idx], serverStep, result_type, 1, 0);
		}
		else if(serverStep == 3) // 過場Bonus用
		{
			// At step 3, each call counts a run. On the fourth run the step jumps to 4. Otherwise
			// the step is set to 2 and the increment below brings it back to 3.
			SmallSenceRun++;
			
			if(SmallSenceRun == 4)
			{
				int icon_idx = UnityEngine.Random.Range(0, 4);
				int result_type = 1;
				serverLogMessage(serverStep, result_type, iconTmp[icon_idx]);
				cs_pachiSlot_main.getInstance.getServerStateMessage(iconTmp[icon_idx], serverStep, result_type, 1, 0);
				SmallSenceRun = 0;
				serverStep = 4;
				return;
			}
			else
			{
				int icon_idx = UnityEngine.Random.Range(0, 4);
				int result_type = 1;
				serverLogMessage(serverStep, result_type, iconTmp[icon_idx]);
				cs_pachiSlot_main.getInstance.getServerStateMessage(iconTmp[icon_idx], serverStep, result_type, 1, 0);
				serverStep = 2;	// 在來一次過場
			}
		}
		else if(serverStep == 4 )
		{
			// Picks one of the three strong icons.
			int icon_idx = UnityEngine.Random.Range(0, 3);
			int result_type = 2;//100%中
			serverLogMessage(serverStep, result_type, strongIcon[icon_idx]);
			cs_pachiSlot_main.getInstance.getServerStateMessage(strongIcon[icon_idx], serverStep, result_type, 1, 0);
		}
		// Steps above 4 match no branch and only keep increasing.
		serverStep += 1;
	}
	
	//server方模擬回去; 如果是斑比，收到此封包開始使用超強斑比的演出
	public void serverToContinue()
	{
		// Simulates the continue signal with action-done 1 and no removal.
		cs_pachiSlot_main.getInstance.getServerToContinue(1, 0);
	}
	
	/// <summary>
	/// 模擬server octopus的狀態使用
	/// </summary>
	int SmallSenceRun = 0;//run場數
	int serverStep = -1;//-1 = 起機, 0普通, 1(大場兩), 2過場, 3(特獎判定)
	int[] iconTmp = {1,2,3,4};
	int[] strongIcon = {7,8,9};


	/// <param name='_serverState'>
	/// serverStep	: serverState	: NextState
	/// 開機		: 99			: 開場
	/// 第一轉		: 0				: 普通
	/// 第二轉		: 1				: 過場
	/// 第三轉		: 2				: 準備過場
	/// 第四轉		: 3				: 特獎進入判定
	/// 第五轉		: 4				: 特獎
	/// </param>
	/// <param name='_isBingo'>
	/// 0 猴子沒中
	/// 1 猜想中?
	/// 2 必中
	/// </param>
	private void serverLogMessage(int _serverState, int _isBingo, int _icon)
	{
		// The prefix depends on _isBingo, followed by the icon name; an unknown icon adds an empty
		// name.
		string speratorMessage = string.Empty;
		if(_isBingo==0)speratorMessage = "不會中, ";
		else if(_isBingo==1)speratorMessage = "可能會中, ";
		else if(_isBingo==2)speratorMessage = "一定會中, ";
		speratorMessage += IconFromString(_icon);

		// An unknown state logs a different message and drops the prefix.
		switch (_serverState) {
			case 99: Debug.Log("server回傳開場, "+speratorMessage);
				break;
			case 0: Debug.Log("server回傳開場狀態, "+speratorMessage);
				break;
			case 1: Debug.Log("server回傳普通狀態, "+speratorMessage);
				break;
			case 2: Debug.Log("server回傳過場, "+speratorMessage);
				break;
			case 3: Debug.Log("server回傳Regular Bonus進入判定, "+speratorMessage);
				break;
			case 4: Debug.Log("server回傳BONUS判定, "+speratorMessage);
				break;
			case 5: Debug.Log("server回傳Regular Bonus, "+speratorMessage);
				break;
			case 6: Debug.Log("server回傳Regular Bonus結束判定, "+speratorMessage);
				break;
			case 7: Debug.Log("server回傳特獎進入判定, "+speratorMessage);
				break;
			case 8: Debug.Log("server回傳特獎, "+speratorMessage);
				break;
			case 9: Debug.Log("server回傳特殊演出, "+speratorMessage);
				break;
			default: Debug.Log("無法預知的狀態... ServerState: " + _serverState);
				break;
		}
	}


	private string IconFromString(int _strNO)
	{
		// Numbers not listed return an empty string.
		string theIcon = string.Empty;
		//3西瓜 
		//8西遊 
		//4銅鐘 
		//1藍再 
		//2櫻桃FRUIT_CHERRY
		//7BAR 
		//10藍7 
		//6BONUS 紅
		//9紅7 
		//5西遊BB
		switch (_strNO) {
			case 3: theIcon = "西瓜"; 
				break;
			case 8: theIcon = "西遊"; 
				break;
			case 4: theIcon = "銅鐘"; 
				break;
			case 1: theIcon = "藍再"; 
				break;
			case 2: theIcon = "櫻桃"; 
				break;
			case 7: theIcon = "BAR"; 
				break;
			case 10: theIcon = "藍7"; 
				break;
			case 6: theIcon = "BONUS"; 
				break;
			case 9: theIcon = "紅7"; 
				break;
			case 5: theIcon = "西遊BB"; 
				break;
		}
	
		return theIcon;
	}
}

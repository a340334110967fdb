/*
 * Routes numbered game-control packets from the server to the handlers registered in
 * initNetSlotCallbackFunctions, and decodes each payload by reading its fields in a fixed order
 * from FlashResponseBase. Results are kept per seat in five-slot arrays: seat net ids, parsed spin
 * results and running win totals. The UI and audio learn of them through subject notifications and
 * cs_main managers. The handlers share spin and auto-spin flags that the idle and gamble-decision
 * packets clear or re-arm. setMachineConfig must run before the join response, because that
 * response returns early on a null config. init must run before any spin handler for games 10 or
 * 17, since only init allocates the win-total array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

// slot 遊戲中所有 socket 收到 server 送來的 response 以及client端需求協調

public class cs_game_control
{
	// Keys of isAutoSpinSkip (1 big win, 4 free spin, 5-7 bonus games, 8 first hint seen) and the
	// setting flags client action 42 saves them with (4 big win, 5 free spin, 6 bonus, 7 first hint).
	public enum AutoSpinType { BIG_WIN = 1, FREE_SPIN = 4, BONUS_GOD_FORTUNE = 5, BONUS = 6, CHRISTMAS_GIFTS = 7, FIRST = 8 }
	/// <summary>
	/// Carries the same numbers as AutoSpinType's dictionary keys (1, 4, 5, 6, 7, 8) under
	/// different member names, so either enum can index isAutoSpinSkip.
	/// </summary>
	public enum DefISAutoSpinSkip { BigWin = 1, FreeGame = 4, BonusGame = 5, MarioSpecialGame = 6, StampMission = 7, FirstMario = 8 }
	/// <summary>
	/// Its values line up with the save flags listed for AutoSpinType (4, 5, 6, 7). They do not
	/// match DefISAutoSpinSkip, which gives the same names different numbers, so the two enums
	/// cannot be cast into each other.
	/// </summary>
	public enum DefAutoSkipFlag { BigWin = 4, FreeGame = 5, MarioSpecialGame = 6, FirstMario = 7 }

	/// <summary>
	/// Packet type number to handler. It is filled once by initNetSlotCallbackFunctions and is
	/// never cleared by init, so registrations survive table changes.
	/// </summary>
	private Dictionary< int, ResponseFun > _game_ctrl_response_func;
	/// <summary>
	/// Null until setMachineConfig builds it. init resets it to null, and onSvr_joinGameResponse
	/// refuses to run while it is null.
	/// </summary>
	private cs_slots_machine_config _machine_config;

	// 目前桌上已經有的玩家 數據
	private uint[] _slots_seat_buf;						// 每位置上玩家 netId
	/// <summary>
	/// Holds other players only. getSlotsPlayerData answers for the local player from
	/// cs_player_self_data before it looks here.
	/// </summary>
	private Dictionary< uint, cs_player_data > _slots_player_data;	// 其他player資訊 key: net_id

	// spin結果, 每個位置互不影響
	private cs_slots_result_data[] _slots_result_data;		// 每個位置的spin 每條線得分
	/// <summary>
	/// Keyed by machine index 0 to machine count minus 1 as read from the join packet. A new
	/// dictionary replaces the old one on each join.
	/// </summary>
	private Dictionary< int, int[] > _slots_start_layout;	// 起始圖  key = slot id, layout = symbol list
	/// <summary>
	/// Running win sum per seat for games 10 and 17. Non-combo spins reset it and combo spins add
	/// to it. It is allocated only in init, not in the constructor.
	/// </summary>
	private double[] _result_total_win;						// 連線贏得金額總共

	// join other room 沒人坐下時尋找其他room
	private int _try_join_other_counter = 1;	// 找尋其他房間 參考值

	// 遊戲狀態相關
	private bool _is_sitdown;
	private bool _change_room;	// server 告知沒有空位置, client 提出換桌要求
	private bool _joinOtherTable;	// 加入其他房間
	/// <summary>
	/// Set when the local seat enters a bonus or free-spin game, and cleared only by result code 3
	/// of onSvr_require.
	/// </summary>
	private bool _is_inBonus;	// 正在Bonus game
	private bool _is_fastSpin;	// 是否為fast spin
	/// <summary>
	/// In this class it becomes true when a spin or free-spin result arrives for the local seat,
	/// and false again on an idle (type 6) or gamble-decision (type 7) packet for that seat.
	/// </summary>
	private bool _is_spin;		// 送出 spin 要求, 等待 server 回應前 client不可發送下個 request
	private bool _is_autospin = false;

	/// <summary>
	/// The user's auto-spin on/off choice. The idle and gamble-decision handlers read it to decide
	/// whether to re-arm auto spin or hand control back to the UI.
	/// </summary>
	private bool _autospin_switch;
	/// <summary>
	/// Frames to wait before the next automatic action: 5 after a winning spin, 20 after a losing
	/// one, 15 when a bonus or free-spin game starts.
	/// </summary>
	private int _autospin_delay_frame;
	/// <summary>
	/// Reset to 0 whenever auto spin is re-armed by an idle or gamble-decision packet. Counting it
	/// up is left to callers of AutoSpinTimer.
	/// </summary>
	private int _autospin_timer;
	/// <summary>
	/// Remaining automatic spins. Each non-combo result for the local seat decrements it while the
	/// switch is on and it is at least 1.
	/// </summary>
	private int _auto_spin_count;
	private bool _is_autospin_skip_msg = true;
	private float _autospin_skip_time = 5.0f;				// 5秒跳過
	private float _bonusGameStartSkipTime = 5.0f;		// 開始Bonus game跳過, 預設5秒
	private float _bonusGameEndSkipTime = 5.0f;			// 結算Bonus game跳過, 預設5秒
	/// <summary>
	/// Every key starts false except 9. The getter returns this live dictionary, so callers change
	/// these entries directly.
	/// </summary>
	private Dictionary<int, bool> _is_autospin_skip = new Dictionary<int, bool>()    // 判斷遊戲是不是支援5秒自動跳過訊息功能
		{
			{4,false},{5,false},{1,false},{3,false},{2,false},{6,false},{7,false},{8,false},{9,true},{10,false},{11,false}
		};
	/// <summary>
	/// Raised by doMachineFreeSpin when the last free spin arrives. The next normal spin for the
	/// local seat consumes it to switch background music to track 3, but only if music 11 exists.
	/// </summary>
	private bool _endFreeSpin = false;						//用來判斷音樂更換判斷

	/// <summary>
	/// Allocates the handler map and the five-seat buffers. The win-total array and the start
	/// layout are left null until init and the join response create them.
	/// </summary>
	public cs_game_control()
	{
		_game_ctrl_response_func = new Dictionary< int, ResponseFun >();
		_slots_seat_buf = new uint[ 5 ];
		_slots_player_data = new Dictionary< uint, cs_player_data >();
		_slots_result_data = new cs_slots_result_data[ 5 ];
	}


	public cs_slots_machine_config getMachineConfig							{ get{ return _machine_config; } }
	public uint[] getNetIdFromSeatId										{ get{ return _slots_seat_buf; } }
	/// <summary>
	/// Linear scan of the five seats that returns -1 when the id is absent. An id of 0 matches the
	/// first empty seat: with seats [12, 5, 0, 0, 7], getSeatIdFromNetId(0) returns 2.
	/// </summary>
	public int getSeatIdFromNetId( uint net_id )
	{
		for( int i=0; i<5; i++ )
		{
			if( net_id == _slots_seat_buf[ i ] )
				return i;
		}
		return -1;
	}
	/// <summary>
	/// A stale entry for the same net id is removed first, so a repeated add replaces the old data
	/// instead of throwing on the duplicate key.
	/// </summary>
	public void addSlotsPlayerData( uint net_id, cs_player_data player_data )
	{
		if( _slots_player_data.ContainsKey( net_id ) == true )
        {
			if( GameConfig.DEBUG )
				Debug.LogWarning( "其他玩家資訊尚未被清除" );
			_slots_player_data.Remove( net_id );
        }

		_slots_player_data.Add( net_id, player_data );
    }
	/// <summary>
	/// The local player is answered from the singleton, so it never needs an entry here. An unknown
	/// id logs an error and returns null rather than throwing, so callers must check for null.
	/// </summary>
	public cs_player_data getSlotsPlayerData( uint net_id )
	{
		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data.net_id == net_id )
		{
			return self_player_data;
		}
		else
		{
			if( _slots_player_data == null )
			{
				Debug.LogError( "_slots_player_data is null" );
				return null;
			}
			
			if( _slots_player_data.ContainsKey( net_id ) == false )
			{
				Debug.LogError( string.Format( "_slots_player_data unknow key {0}", net_id ) );
				return null;
			}

			return _slots_player_data[ net_id ];
		}
	}

	/// <summary>
	/// Returns the live array, not a copy, so callers see later packets overwrite entries in place.
	/// </summary>
	public cs_slots_result_data[] getResultData								{ get{ return _slots_result_data; } }
	public Dictionary< int, int[] > getStartLayout							{ get{ return _slots_start_layout; } }
	public double[] getResultTotalWin										{ get{ return _result_total_win; } }

	public bool isSitDown													{ get{ return _is_sitdown; } }

	public bool isChangeRoom												{ get{ return _change_room; } set{ _change_room = value; } }
	public bool isJoinOtherTable											{ get{ return _joinOtherTable; } set{ _joinOtherTable = value; } }
	public bool isInBonus													{ get{ return _is_inBonus; } }
	public bool isFastSpin													{ get{ return _is_fastSpin; } set{ _is_fastSpin = value; } }
	public bool isSpin														{ get{ return _is_spin; } }
	public bool AutoSpinSwitch												{ get{ return _autospin_switch; } set{ _autospin_switch = value; } }
	public int AutoSpinDelayFrame											{ get{ return _autospin_delay_frame; } set{ _autospin_delay_frame = value; } }
	public int AutoSpinTimer												{ get{ return _autospin_timer; } set{ _autospin_timer = value; } }
	public bool isAutoSpin													{ get{ return _is_autospin; } set { _is_autospin = value; } }
	public int autoSpinCount												{ get{ return _auto_spin_count; } set{ _auto_spin_count = value; } }

	public bool isAutoSpinSkipMsg											{ get{ return _is_autospin_skip_msg; } set{ _is_autospin_skip_msg = value; } }
	public float autoSpinSkipTime											{ get{ return _autospin_skip_time; } set{ _autospin_skip_time = value; } }

	public float BonusGameStartSkipTime										{ get{ return _bonusGameStartSkipTime; } }
	public float BonusGameEndSkipTime										{ get{ return _bonusGameEndSkipTime; } }
	public Dictionary< int , bool > isAutoSpinSkip							{ get{ return _is_autospin_skip; } }

	/// <summary>
	/// Resets per-table state before a table is entered and allocates the win-total array that the
	/// spin handlers need. It leaves the handler map, _is_inBonus, _endFreeSpin, the start layout
	/// and the skip settings untouched.
	/// </summary>
	public void init()
	{
		_machine_config = null;
		_is_sitdown = false;
		_change_room = false;
		_joinOtherTable = false;

		_slots_result_data = new cs_slots_result_data[ 5 ];
		_result_total_win = new double[ 5 ];

		_slots_seat_buf = new uint[ 5 ];
		_slots_player_data = new Dictionary< uint, cs_player_data >();
		_is_spin = false;

		_autospin_switch = false;
		_autospin_timer = 0;
		_is_autospin = false;
		_auto_spin_count = 0;

		_is_fastSpin = false;
	}

	/// <summary>
	/// Dictionary.Add throws on a recv_type that is already present, so each type can be registered
	/// only once per instance.
	/// </summary>
	public void setNetGameCtrlCallbackFunc( int recv_type, ResponseFun pCallbackFunc )
	{
		_game_ctrl_response_func.Add( recv_type, new ResponseFun( pCallbackFunc ) );
	}

	// 收到 gamectrl 相關 packet
	public void onSvrGameCtrlResponse( int game_ctrl_prtType, FlashResponseBase prt )
	{
		// An unregistered type is logged and dropped rather than thrown, so an unknown packet does
		// not stop later packets from being handled.
		if( _game_ctrl_response_func.ContainsKey( game_ctrl_prtType ) )
		{
			_game_ctrl_response_func[ game_ctrl_prtType ]( prt );
		}
		else
			Debug.LogError( string.Format( "onSvrGameCtrlResponse 尚未註冊[{0}]", game_ctrl_prtType ) );
	}

	/// <summary>
	/// 註冊 slot 所有 server 送來的指令
	/// </summary>
	public void initNetSlotCallbackFunctions()
	{
		// Call once per instance: a second call throws at the first Add. Types 18 to 21 go to the
		// combo handlers, which reuse the spin and free-spin parsers.
		setNetGameCtrlCallbackFunc( 2, onSvr_require );				// 坐下/離座
		setNetGameCtrlCallbackFunc( 1, onSvr_joinGameResponse );	// 成功入桌
		setNetGameCtrlCallbackFunc( 3, onSvr_doMachineSpin );		// spin
		setNetGameCtrlCallbackFunc( 16, onSvr_doMachineFastSpin );	// fast spin
		setNetGameCtrlCallbackFunc( 5, onSvr_doMachineBonusGame );	// bonus game
		setNetGameCtrlCallbackFunc( 22, onSvr_doMachineFreeSpinGame );	// bonus free game
		setNetGameCtrlCallbackFunc( 4, onSvr_doMachineFreeSpin );	// bonus free game (free spin)
		setNetGameCtrlCallbackFunc( 17, onSvr_doMachineFreeFastSpin );	// bonus free game (free fast spin)
		setNetGameCtrlCallbackFunc( 6, onSvr_doMachineIdle );		// 顯示單一位置SPIN結果
		setNetGameCtrlCallbackFunc( 7, onSvr_doMachineGambleDecision );	// 顯示 Gamble 決定 結果 (剛中獎結算時)
		setNetGameCtrlCallbackFunc( 8, onSvr_doMachineEnterGamble );			// 顯示 Gamble最大下注金額 (進入Gamble)
		setNetGameCtrlCallbackFunc( 9, onSvr_doMachineGamble );					// 顯示 Gamble兩選一 結果 (進入Gamble中)
		setNetGameCtrlCallbackFunc( 10, onSvr_doMachineCollectGambleBank );	// 顯示 Gamble累積總金額 (Gamble結束)
		setNetGameCtrlCallbackFunc( 11, onSvr_doMachineFreeSpinEnd );		// BONUS FREE-SPIN 結束
		setNetGameCtrlCallbackFunc( 12, onSvr_updateJackpotCoins );	// 大獎獎池金額
		setNetGameCtrlCallbackFunc( 18, onSvr_doMachineComboSpin );
		setNetGameCtrlCallbackFunc( 19, onSvr_doMachineComboSpinFast );
		setNetGameCtrlCallbackFunc( 20, onSvr_doMachineFreeComboSpin );
		setNetGameCtrlCallbackFunc( 21, onSvr_doMachineFreeComboSpinFast );
	}


	/*
	 * 通知 client 其他玩家坐/離桌
	 * 坐下時需要紀錄
	 * 離桌時清掉該位置記錄下來的 net id
	 */
	public void onSvr_require( FlashResponseBase prt )
	{
		// Layout: unsigned short result code, int net id, int seat id. All three are read before
		// validation, so the read position is the same for every code.
		uint result_code = prt.readUnsignedShort();
		// Request_Response
		int userNetId = prt.readInt();	// 長度4
		int seatId = prt.readInt();

		// Codes 7 and above return silently. Codes 0 and 6 pass this guard and end in the default
		// log branch.
		if( result_code < 0 || result_code >= 7 ) return;

		switch( result_code ){
		// Seat taken. The local player goes through selfSitDown. Another player arriving at the
		// seat we are waiting for makes checkSitDown(true) flag a room change, and the early
		// return then skips recording that seat. Any other arrival notifies 1000 with [net id,
		// seat].
		case 1:{
				uint net_id = (uint)userNetId;
				int seat_id = seatId;
				if( GameConfig.DEBUG )
					Debug.Log( "server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id );

				cs_player_self_data self_player_data = cs_player_self_data.getInstance;
				if( self_player_data.net_id == net_id )
				{
					selfSitDown( seat_id );
				}
				else
				{
					// 正等待Join Game 請不要Request Player Data
					if( self_player_data.ReadySeatID == seat_id )
					{
						checkSitDown( true );	// 防呆 怕遺失回應導致 封包循環
						return;
					}
					else
					{
						// 送自己訊息 需要更新其他玩家資料
						var msg = new System.Collections.ArrayList();
						msg.Add( net_id );
						msg.Add( seat_id );
						InGameTableSubject.Instance.SubjectNotify( 1000, msg );
					}
				}
	
				// Reached both for the local player and for ordinary other players, so the seat
				// buffer stays in step with the server.
				_slots_seat_buf[ seatId ] = net_id;
			}
			break;

		// Seat freed. For another player the seat display is reset and 1001 is notified with
		// [seat]. The seat is cleared to 0 in both branches, including the local player's.
		case 2:{
				uint net_id = (uint)userNetId;
				int seat_id = seatId;
				if( GameConfig.DEBUG )
					Debug.Log( "server 通知 client 有玩家離座 net id: " + net_id + " seat id: " + seat_id );

				cs_player_self_data self_player_data = cs_player_self_data.getInstance;
				if( self_player_data.net_id == net_id )
				{
					// 目前不會自己離座
				}
				else
				{
					cs_main.getInstance.getPM.initDisplayInfo( seat_id );

					var msg = new System.Collections.ArrayList();
					msg.Add( seat_id );
					InGameTableSubject.Instance.SubjectNotify( 1001, msg );
				}

				_slots_seat_buf[ seatId ] = 0;	// 清除 該位置 net id
			}
			break;
			
		// Bonus finished: clears _is_inBonus and sends action 9 to the server with zero arguments.
		case 3:{
				if( GameConfig.DEBUG )
					Debug.Log( "通知 client 完成 bonus, 可以切回到房間畫" );

				_is_inBonus = false;
				cs_net_sender_slots.getInstance.sendAction( 9, 0, 0 );
			}
			break;
		case 4:{
				if( GameConfig.DEBUG )
					Debug.Log( "通知 client 購買下注金額資格的回應" );
			}
			break;
		case 5:{
				if( GameConfig.DEBUG )
					Debug.Log( "通知 client 更新購買下注金額的資格" );

				// This code reuses the net-id field as the value passed to setBuyPlayBet.
				cs_xml_data.getInstance.setBuyPlayBet( (uint)userNetId );
				break;
			}
		default:
			if( GameConfig.DEBUG )
				Debug.LogError( "onSvr_require : " + result_code );
			break;
		}
	}

	/// <summary>
	/// 成功入桌
	/// </summary>
	public void onSvr_joinGameResponse( FlashResponseBase prt )
	{
		// Requires setMachineConfig to have run, because bet_buffer is written into the config
		// object.
		if( _machine_config == null )
		{
			Debug.LogError( "_machine_config is null" );
			return;
		}

        // Layout: byte bet size (discarded), byte bet count, five uint seat net ids, bet-count
        // uints of bets, byte machine count, then for each machine a byte length followed by that
        // many symbol bytes.
        int board_idx = 0;
		prt.readByte();	// bet size
		int bet_count = prt.readByte();
		// 每個位置是否有人
		for( board_idx=0; board_idx< 5; board_idx++ )
		{
			uint net_id = prt.readUint();
			_slots_seat_buf[ board_idx ] = net_id;
			if( GameConfig.DEBUG )
				Debug.Log( string.Format( "座位狀態:{0}/{1}", board_idx, net_id ) );
		}
		// 押注金額設定
		_machine_config.bet_buffer = new uint[ bet_count ];
		for( board_idx=0; board_idx<bet_count; board_idx++ )
		{
			_machine_config.bet_buffer[board_idx] = prt.readUint();
			
			if( GameConfig.DEBUG )
				Debug.Log( string.Format( "押注{0}/{1}", board_idx, _machine_config.bet_buffer[board_idx] ) );
		}
		// 遊戲加入空資料檢查
		if( _machine_config.bet_buffer.Length <= 0 )
			Debug.LogError( "_machine_config.bet_buffer size null" );

		// 機台數目
		int machine_num = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( string.Format( "機台數量:{0}", machine_num ) );
		
		// Machine index is the key. Adding the same index twice cannot happen because the loop
		// counter is unique.
		_slots_start_layout = new Dictionary<int,int[]>();
		for( int machine = 0; machine<machine_num; machine++ )
		{
			int layout_size = prt.readByte();	// layout size
			if( GameConfig.DEBUG )
				Debug.Log( string.Format( "layout_size:{0}", layout_size ) );
			int[] layout = new int[ layout_size ];
			for( int t_layout = 0; t_layout<layout_size; t_layout++ )
			{
				layout[ t_layout ] = prt.readByte();
				
				if( GameConfig.DEBUG )
					Debug.Log( string.Format( "layout:{0}", layout[ t_layout ] ) );
			}
			_slots_start_layout.Add( machine, layout );
      }

		// With the seats now known, requests a free seat or flags a room change.
		checkSitDown(false);
	}

	public void onSvr_doMachineComboSpin( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "=== onSvr_doMachineComboSpin ===" );
		// Combo spins share the normal spin parser with comboSpin true. This keeps the auto-spin
		// count unchanged and adds to the running total instead of resetting it.
		doMachineFastSpin( prt, false, true );
	}

	public void onSvr_doMachineComboSpinFast( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "=== onSvr_doMachineComboSpinFast ===" );
		doMachineFastSpin( prt, true, true );
	}

	public void onSvr_doMachineFreeComboSpin( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( " === onSvr_doMachineFreeComboSpin ===" );
		// Free combo spins take a separate path that only adds to the running total and sends no
		// state notification.
		doMachineComboFreeSpin( prt, false );
	}

	public void onSvr_doMachineFreeComboSpinFast( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "=== onSvr_doMachineFreeComboSpinFast ===" );
		doMachineComboFreeSpin( prt, true );
	}

	/// <summary>
	/// 執行 SPIN
	/// </summary>
	public void onSvr_doMachineSpin( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "=== 一般spin ===" );
		doMachineFastSpin( prt, false, false );
	}
	
	/// <summary>
	/// 執行 FAST SPIN
	/// </summary>
	public void onSvr_doMachineFastSpin( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "=== 一般fast spin ===" );
		doMachineFastSpin( prt, true, false );
	}
	
	/// <summary>
	/// Spin與FastSpin 處理
	/// </summary>
	/// <param name="prt"></param>
	/// <param name="fastSpin"></param>
	private void doMachineFastSpin( FlashResponseBase prt, bool fastSpin, bool comboSpin = false )
	{
		// The seat byte comes first. An out-of-range seat returns without reading the rest of the
		// packet.
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "Spin :" + seat_id + ", Fastspin :" + fastSpin + ",  Combospin = " + comboSpin );
		if( seat_id <0 || seat_id>= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
            return;
		// 解析每個位置的spin結果
		_slots_result_data[ seat_id ] = readPacket_spinResult( prt, fastSpin );

		// Only games 10 and 17 pass the combo flag on to setSpinInfo.
		if( self_player_data.table_Info.game_id == 10 || self_player_data.table_Info.game_id == 17 )
		{
			// 多傳一個參數 告知是combo還是一般spin
			cs_main.getInstance.getPM.setSpinInfo( seat_id, _slots_result_data[ seat_id ], false, comboSpin );
		}
		else
			cs_main.getInstance.getPM.setSpinInfo( seat_id, _slots_result_data[ seat_id ], false );

		// Payload for notification 1001: [seat] for other players, [seat, false] for the local
		// seat without auto spin, and [seat, true, remaining count] with auto spin.
		System.Collections.ArrayList result_info = new System.Collections.ArrayList();
		result_info.Add( seat_id );
		if( seat_id == self_player_data.SeatID )
		{
			_is_spin = true;
			// 此為控制免費轉結束後背景音樂輸出之關鍵
			if( true == cs_main.getInstance.getCsAudioM.hasMusic(11))
			{
				if(true == _endFreeSpin)
				{
					cs_main.getInstance.getCsAudioM.playBGMusic(3);
					_endFreeSpin = false;
				}
			}
			cs_main.getInstance.getCsAudioM.openBGMusicVol( true );

			// auto spin
			if( _autospin_switch && _auto_spin_count >= 1 )
			{
				result_info.Add( true );	// auto spin to server
				if( !comboSpin )
					_auto_spin_count--;
				result_info.Add( _auto_spin_count );
			}
			else
				result_info.Add( false );	// auto spin to server

			if( _slots_result_data[seat_id].win_line_value > 0 )
				_autospin_delay_frame = 5;
			else
				_autospin_delay_frame = 20;
		}
		else
		{
		}
		GameStateSubject.Instance.SubjectNotify( 1001, result_info );


		// Game 10: a non-combo spin zeroes the seat total and notifies 1070 with [seat, 1, -1],
		// and every spin then adds its win. A normal spin winning 100 gives a total of 100, and a
		// following combo spin winning 50 gives 150.
		if( self_player_data.table_Info.game_id == 10 )
		{
			if( comboSpin == false )
			{
				if( GameConfig.DEBUG )
					Debug.LogWarning( "1st set total win = 0" );

				_result_total_win[seat_id] = 0;

				System.Collections.ArrayList subjectMsg = new System.Collections.ArrayList();
				subjectMsg.Add( seat_id );
				subjectMsg.Add( 1 );
				subjectMsg.Add( -1 );
				GameStateSubject.Instance.SubjectNotify( 1070, subjectMsg );
			}

			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  spin____cur_totalWin = " + _result_total_win[seat_id] );

			_result_total_win[seat_id] += _slots_result_data[ seat_id ].win_line_value;

			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id] );
		}
		else if( self_player_data.table_Info.game_id == 17 )
		{
			// Game 17 follows the same reset-then-add rule, but notifies 1087 with [seat, 0, -1].
			if( comboSpin == false )
			{
				if( GameConfig.DEBUG )
					Debug.LogWarning( "1st set total win = 0" );

				_result_total_win[ seat_id ] = 0;
				
				System.Collections.ArrayList subjectMsg = new System.Collections.ArrayList();
				subjectMsg.Add( seat_id );
				subjectMsg.Add( 0 );
				subjectMsg.Add( -1 );
				GameStateSubject.Instance.SubjectNotify( 1087, subjectMsg );
			}
			
			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  spin____cur_totalWin = " + _result_total_win[seat_id] );
			
			_result_total_win[seat_id] += _slots_result_data[ seat_id ].win_line_value;
			
			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id] );

		}
	}

	/// <summary>
	/// 執行 BONUS GAME
	/// </summary>
	public void onSvr_doMachineBonusGame( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "BonusGame :" + seat_id );
		if( seat_id <0 || seat_id>= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
            return;

		// Layout after the seat: uint bet, byte multiplier, double win, byte level, int jackpot
		// type, int jackpot bet. All of it is read for every valid seat, so the packet is consumed
		// whoever triggered it.
		uint play_bet = prt.readUint();
		int bonus_mul = prt.readByte();
		double win_value = prt.readDouble();
		int level = prt.readByte();
		int jackpot_type = prt.readInt();
		int jackpot_bet_play = prt.readInt();
		
		// 設置連連看遊戲
		if( seat_id == self_player_data.SeatID )
		{
			_is_inBonus = true;

			cs_main.getInstance.getCsAudioM.closeBGMusicVol( false );

			// The cast to int drops the fraction of the win, so 123.9 becomes 123.
			int[] bonus_result_datum = new int[]{ (int)win_value, (int)play_bet, jackpot_type, jackpot_bet_play };
			cs_main.getInstance.getPM.setBonusGameInfo( bonus_mul, level, bonus_result_datum );

			_autospin_delay_frame = 15;	// 呼叫link相關物件
		}
		else
		{
			// 其他玩家 bonus game開始
			System.Collections.ArrayList result_info = new System.Collections.ArrayList();
			result_info.Add( seat_id );
			// Other players' bonus starts only raise notification 1005 with [seat]. No local state
			// changes.
			GameStateSubject.Instance.SubjectNotify( 1005, result_info );
		}
	}

	/// <summary>
	/// 執行 BONUS FREE-SPIN GAME
	/// </summary>
	public void onSvr_doMachineFreeSpinGame( FlashResponseBase prt )
	{
		// Unlike the other handlers, the player check comes before the seat byte is read, so
		// nothing is consumed when the singleton is null.
		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
			return;

		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "FreeSpinGame :" + seat_id );
		if( seat_id <0 || seat_id>= 5 )
			return;

		if( seat_id == self_player_data.SeatID )
		{
			// Mirrors the bonus start: marks the bonus, mutes the music and starts the free-spin
			// game. Other seats get notification 1090 instead.
			_is_inBonus = true;
			
			cs_main.getInstance.getCsAudioM.closeBGMusicVol( false );
			
			cs_main.getInstance.getPM.StartFreeSpinGame();

			_autospin_delay_frame = 15;	// 呼叫link相關物件
		}
		else
		{
			// 其他玩家 free spin game開始
			System.Collections.ArrayList result_info = new System.Collections.ArrayList();
			result_info.Add( seat_id );
			GameStateSubject.Instance.SubjectNotify( 1090, result_info );
		}
	}

	public void onSvr_doMachineFreeSpin( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "===__ onSvr_doMachineFreeSpin __===" );
		doMachineFreeSpin( prt, false, false );
	}

	public void onSvr_doMachineFreeFastSpin( FlashResponseBase prt )
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "===__ onSvr_doMachineFreeFastSpin __===" );
		// Omits the combo argument, so it defaults to false.
		doMachineFreeSpin( prt, true );
	}

	/// <summary>
	/// Layout: seat byte, int free-spin count, byte multiplier, then a full spin result. The count
	/// is increased by 1 before use, and slots 79 and 82 split it into a total count and a
	/// remaining count.
	/// </summary>
	private void doMachineFreeSpin( FlashResponseBase prt, bool fastspin, bool comboSpin = false )
	{
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "FreeSpin :" + seat_id );
		if( seat_id < 0 || seat_id >= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
            return;
		uint game_id = cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID( (int)game_id );

		int free_spin_times = prt.readInt();

		int free_spin_total_times = 0;
		// For these slots the int carries two counts. 196610 (0x00030002) gives a total of 3 and 2
		// remaining, and the increment makes it 3.
		if( slot_id == 79 || slot_id == 82 )
		{
			free_spin_total_times = free_spin_times / 65536;
			free_spin_times = free_spin_times % 65536;
			free_spin_times ++;

			if( GameConfig.DEBUG )
				Debug.Log( "FreeSpin 累積次數:" + free_spin_total_times );
			if( GameConfig.DEBUG )
				Debug.Log( "FreeSpin 剩餘次數:" + free_spin_times );
		}
		else
		{
			// 前端畫面初始會變成 0, 所以在此+1次
			free_spin_times ++;

			if( GameConfig.DEBUG )
				Debug.Log( "FreeSpin 剩餘次數:" + free_spin_times );
		}

		// The multiplier is read before the spin result. It is shown in the menu for the local
		// seat and stored on the parsed result for every seat.
		int multiple = prt.readByte();

		if(seat_id == self_player_data.SeatID)
		{
			// 通知遊戲畫面更改 freespin倍率
			cs_slot_main.getInstance.getNguiSlotMenu.setFreeSpinMulti( multiple );

			// FreeSpin聲音控制
			if( true == cs_main.getInstance.getCsAudioM.hasMusic( 11 ) )
			{
				cs_main.getInstance.getCsAudioM.playBGMusic( 11 );
			}

			// After the increment a value of 1 means the raw remaining count was 0, so this is the
			// last free spin and _endFreeSpin is armed.
			if( free_spin_times == 1 )
			{
				_endFreeSpin = true;
			}
		}

		// 藍海特別額外圖示相關
		if( slot_id == 79 && seat_id == self_player_data.SeatID )
		{
			// Slot 79 only, local seat only. The first child of the slot game object carries the
			// manager whose end flag tracks the last free spin.
			GameObject blueSea_gameobkect = GameObject.Find( "SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/slot_game_0" ).transform.GetChild( 0 ).gameObject;
			cs_slot_manager_medusa manager = blueSea_gameobkect.GetComponent< cs_slot_manager_medusa >();
			if( free_spin_times == 1 ) 
			{
				manager._free_spin_end = true;
			} 
			else 
			{
				manager._free_spin_end = false;
			}
		}

		_slots_result_data[ seat_id ] = readPacket_spinResult( prt, fastspin );
		_slots_result_data[ seat_id ].FreeSpinMultiple = multiple;
		// Free spins always pass true for the free flag. Only games 10 and 17 add the combo flag,
		// which is false on these paths.
		if( self_player_data.table_Info.game_id != 10 && self_player_data.table_Info.game_id != 17 )
			cs_main.getInstance.getPM.setSpinInfo( seat_id, _slots_result_data[ seat_id ], true );
        // 多傳一個參數 告知是否為combo
        else
            cs_main.getInstance.getPM.setSpinInfo( seat_id, _slots_result_data[ seat_id ], true, comboSpin );

		if( seat_id == self_player_data.SeatID )
		{
			_is_spin = true;
			cs_main.getInstance.getCsAudioM.openBGMusicVol( true );
		}
		else
		{
		}

		System.Collections.ArrayList result_info = new System.Collections.ArrayList();
		result_info.Add( seat_id );
		// Notification 1003 carries [seat, count], where the count is the total for slots 79 and
		// 82 and the remaining count for other slots.
		if( slot_id == 79 || slot_id == 82 )
		{
			result_info.Add( free_spin_total_times );
		}
		else
		{
			result_info.Add( free_spin_times );
		}

		GameStateSubject.Instance.SubjectNotify( 1003, result_info );

		// Free spins in game 10 always reset before adding, so the total equals this spin's win.
		// Notification 1070 goes only to the local seat. Game 17 does the same with 1087 and
		// [seat, 1, -1].
		if( self_player_data.table_Info.game_id == 10 )
		{
			_result_total_win[seat_id] = 0;

			if( seat_id == cs_player_self_data.getInstance.SeatID )
			{
				System.Collections.ArrayList subjectMsg = new System.Collections.ArrayList();
				subjectMsg.Add( seat_id );
				subjectMsg.Add( 1 );
				subjectMsg.Add( -1 );
				GameStateSubject.Instance.SubjectNotify( 1070, subjectMsg );
			}

			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id] );
			
			_result_total_win[seat_id] += _slots_result_data[ seat_id ].win_line_value;

			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id] );
		}
		else if( self_player_data.table_Info.game_id == 17 )
		{
			_result_total_win[seat_id] = 0;
			
			if( seat_id == cs_player_self_data.getInstance.SeatID )
			{
				System.Collections.ArrayList subjectMsg = new System.Collections.ArrayList();
				subjectMsg.Add( seat_id );
				subjectMsg.Add( 1 );
				subjectMsg.Add( -1 );
				GameStateSubject.Instance.SubjectNotify( 1087, subjectMsg );
			}
			
			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id] );
			
			_result_total_win[seat_id] += _slots_result_data[ seat_id ].win_line_value;
			
			if( GameConfig.DEBUG )
				Debug.LogWarning( "seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id] );
		}

		// 重置 是否有接收過 Server 的結果封包
		cs_main.getInstance.getReConnectData.DisableReConnect();
	}

	/// <summary>
	/// Applies to any game: parses the result, marks it as free and combo, and adds the win to the
	/// seat total without resetting it. No state notification is sent, and reconnect tracking is
	/// disabled at the end.
	/// </summary>
	private void doMachineComboFreeSpin( FlashResponseBase prt, bool fastspin )
	{
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "ComboFreeSpin :" + seat_id );
		if( seat_id < 0 || seat_id >= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
			return;

		_slots_result_data[ seat_id ] = readPacket_spinResult( prt, fastspin );
		cs_main.getInstance.getPM.setSpinInfo( seat_id, _slots_result_data[ seat_id ], true, true );

		if( seat_id == self_player_data.SeatID )
		{
			_is_spin = true;
			cs_main.getInstance.getCsAudioM.openBGMusicVol( true );
		}
		else
		{
		}

		if( GameConfig.DEBUG )
			Debug.LogWarning( "seat = " + seat_id + ",  spin____cur_totalWin = " + _result_total_win[seat_id] );

		_result_total_win[seat_id] += _slots_result_data[ seat_id ].win_line_value;

		if( GameConfig.DEBUG )
			Debug.LogWarning( "seat = " + seat_id + ",  spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id] );

		// 重置 是否有接收過 Server 的結果封包
		cs_main.getInstance.getReConnectData.DisableReConnect();
	}

	/// <summary>
	/// 執行閒置
	/// </summary>
	public void onSvr_doMachineIdle( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "idle :" + seat_id );
		if( seat_id <0 || seat_id>= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
            return;

		// Only the local seat matters. With auto spin off, control returns to the UI via 1000 and
		// the music is muted; with it on, auto spin is re-armed with the timer at 0.
		if( seat_id == self_player_data.SeatID )
        {
			_is_spin = false;

			if( !_autospin_switch )
            {
				GameStateSubject.Instance.SubjectNotify( 1000, null );
				cs_main.getInstance.getCsAudioM.closeBGMusicVol( true );
            }
            else
            {
                _is_autospin = true;
                _autospin_timer = 0;
            }
        }
		else
		{
		}
	}
	
	/// <summary>
	/// 執行Gamble決定結果
	/// </summary>
	public void onSvr_doMachineGambleDecision( FlashResponseBase prt )
	{
		// Same handling as idle, but the manual path notifies 1002.
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "GambleDecision :" + seat_id );
		if( seat_id <0 || seat_id>= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
            return;
		
		if( seat_id == self_player_data.SeatID )
        {
			_is_spin = false;
			if( !_autospin_switch )
			{
				GameStateSubject.Instance.SubjectNotify( 1002, null );
				cs_main.getInstance.getCsAudioM.closeBGMusicVol( true );
			}
            else
            {
                _is_autospin = true;
                _autospin_timer = 0;
            }
        }
		else
		{
		}
	}

	/// <summary>
	/// 執行進入Gamble
	/// </summary>
	public void onSvr_doMachineEnterGamble( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "EnterGamble :" + seat_id );
		if( seat_id <0 || seat_id>= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
            return;

		// The max-bet double is read only for the local seat, so other seats' packets are left
		// unread past the seat byte.
		if( seat_id == self_player_data.SeatID )
        {
			double max_bet = prt.readDouble();
			// GUI
			System.Collections.ArrayList max_bet_region = new System.Collections.ArrayList();
			max_bet_region.Add( max_bet );
			GameStateSubject.Instance.SubjectNotify( 1010, max_bet_region );
		}
		else
		{
		}
	}
	
	/// <summary>
	/// 執行Gamble
	/// </summary>
	public void onSvr_doMachineGamble( FlashResponseBase prt )
	{
		int GambleSeat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "Gamble :" + GambleSeat_id );
		if( GambleSeat_id <0 || GambleSeat_id>= 5 )
			return;

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
            return;

		// Layout for the local seat: win byte, start byte, double total. Any non-zero byte counts
		// as true.
		if( GambleSeat_id == self_player_data.SeatID )
        {
			bool is_Win = prt.readByte() == 0 ? false : true;	// 中/沒中
			bool is_Start = prt.readByte() == 0 ? false : true;	// 出始
			double bet_total = prt.readDouble();

			// GUI  Gamble雙方動畫
			System.Collections.ArrayList Gamble = new System.Collections.ArrayList();
			Gamble.Add( is_Win );
			Gamble.Add( is_Start );
			Gamble.Add( bet_total );
			GameStateSubject.Instance.SubjectNotify( 1011, Gamble );
		}
		else
		{
		}
	}
	
	/// <summary>
	/// 執行 GambleBank
	/// </summary>
	public void onSvr_doMachineCollectGambleBank( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "GambleBank :" + seat_id );
		if( seat_id <0 || seat_id>= 5 )
			return;
		
		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
			return;

		if( seat_id == self_player_data.SeatID )
		{
			// Only the local seat's packet carries the collected amount that is read here.
			double gamble_bet = prt.readDouble();
			// GUI   累積總GAMBLE動畫
			System.Collections.ArrayList bing_award = new System.Collections.ArrayList();
			bing_award.Add( gamble_bet );
			GameStateSubject.Instance.SubjectNotify( 1012, bing_award );
		}
	}

	/// <summary>
	/// 執行 BONUS FREE－SPIN結束
	/// </summary>
	public void onSvr_doMachineFreeSpinEnd( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log( "FreeSpinEnd :" + seat_id );
		if( seat_id <0 || seat_id>= 5 )
			return;
		
		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		if( self_player_data == null )
			return;
		
		// 總倍率
		int multiple = prt.readInt();
		// 總贏分
		double total_win = prt.readDouble();
		
		if( seat_id == self_player_data.SeatID )
		{
			// A win shows message 60 for all games except 17, which notifies 1089 instead. A zero
			// win skips the summary and sends action 9 at once. Either way, 1004 is notified and
			// the music is muted.
			if( total_win > 0 )
			{
				if( self_player_data.table_Info.game_id != 17 )
				{
					System.Collections.ArrayList free_spin_msg = new System.Collections.ArrayList();
					free_spin_msg.Add( multiple );
					free_spin_msg.Add( total_win );
					cs_main.getInstance.getCsMM.addMessage( 60, free_spin_msg, MsgUniqueType.NORMAL );

				}
				else
				{
					System.Collections.ArrayList free_game_end_data = new System.Collections.ArrayList();
					free_game_end_data.Add( multiple );
					free_game_end_data.Add( total_win );
					GameStateSubject.Instance.SubjectNotify( 1089, free_game_end_data );
				}
			}
			else
			{
				// 強制換畫面
				cs_net_sender_slots.getInstance.sendAction( 9, 0, 0 );
			}

			// Free Spin 結束
			System.Collections.ArrayList result_info = new System.Collections.ArrayList();
			result_info.Add( seat_id );
			GameStateSubject.Instance.SubjectNotify( 1004, result_info );
			cs_main.getInstance.getCsAudioM.closeBGMusicVol( true );
		}
		else
		{
		}
	}
	
	/// <summary>
	/// 執行 大獎獎池增加
	/// </summary>
	public void onSvr_updateJackpotCoins( FlashResponseBase prt )
	{
		// No seat byte: the packet holds a single double for the jackpot pool, forwarded to
		// PlayInfoSubject as 1003.
		double award_value = prt.readDouble();
		
		System.Collections.ArrayList data_list = new System.Collections.ArrayList();
		data_list.Add( award_value );
		PlayInfoSubject.Instance.SubjectNotify( 1003, data_list );
	}

	/// <summary>
	/// 玩家坐下(自己)
	/// </summary>
	public void selfSitDown( int seat_id )
	{
		// server 通知來的 	
		if( GameConfig.DEBUG )
			Debug.Log( "自己坐下 : " + seat_id );

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		// Clears the pending seat request so that a later sit notice for another player is no
		// longer treated as a clash with ours.
		self_player_data.ReadySeatID = -1;
		self_player_data.SeatID = seat_id;
		_is_sitdown = true;

		resetTryJoinOtherCounter();	// 需要重新計算其他參數
	}

	/// <summary>
	/// 玩家離座 自己
	/// </summary>
	public void selfStandUp()
	{
		// server 並不會告知, 自己離座

		if( GameConfig.DEBUG )
			Debug.Log( "自己離桌" );

		cs_player_self_data self_player_data = cs_player_self_data.getInstance;
		// Zeroes every seat's win total, which needs init to have allocated the array.
		for( int i=0, length=_result_total_win.Length; i<length; i++ )
			_result_total_win[ i ] = 0;

		self_player_data.SeatID = -1;		// 紀錄自己目前位置 = 沒坐位置

		_is_sitdown = false;				// 確認 是否坐下
		_joinOtherTable = false;
		// Other players' data is cleared here, but _slots_seat_buf keeps its values until the next
		// join response or seat packet.
		_slots_player_data.Clear();			// 清空所有其他玩家資訊
	}

	/// <summary>
	/// With check_room false, the last seat from reconnect data is tried first, then the first
	/// empty seat. For seats [12, 0, 0, 7, 9] that is seat 1. ReadySeatID records the seat awaiting
	/// the server's answer. If no seat is free, or check_room is true, _change_room is set.
	/// </summary>
	private void checkSitDown( bool check_room = false )
	{
		if( false == check_room )
		{
			// 檢查reconnect 上次位置
			if( cs_main.getInstance.getReConnectData.isEnableReConnect )
			{
				int ReConnectSeatID = cs_main.getInstance.getReConnectData.lastSeatID;

				// The reconnect seat is used only if its index is below 5 and that seat is still
				// empty. Otherwise the normal scan runs.
				if( ReConnectSeatID < 5 && _slots_seat_buf[ ReConnectSeatID ] == 0 )
				{
					// 跟 server 要坐下
					if( GameConfig.DEBUG )
						Debug.Log( "Reconnect跟server請求坐下 seat id : " + ReConnectSeatID );
					
					cs_player_self_data.getInstance.ReadySeatID = ReConnectSeatID;
					cs_net_sender_slots.getInstance.sendAction( 1, ReConnectSeatID, 0 );
					return;
				}
			}

			for( int i=0; i<5; i++ )
			{
				if( _slots_seat_buf[ i ] == 0 )
				{
					// 跟 server 要坐下
					if( GameConfig.DEBUG )
						Debug.Log( "跟server請求坐下 seat id : " + i );
					cs_player_self_data.getInstance.ReadySeatID = i;
					cs_net_sender_slots.getInstance.sendAction( 1, i, 0 );
					return;
				}
			}
		}
		
		// 沒空位, 換桌確認
		if( GameConfig.DEBUG )
			Debug.LogWarning( "沒空位了 ,換桌" );
		_change_room = true;

		// 如果是嘗試加入其他桌, 沒加入成功則跳回到房間
		if( _joinOtherTable == true )
		{
			System.Collections.ArrayList do_change_room = new System.Collections.ArrayList();
			do_change_room.Add( 0 );
			do_change_room.Add( 2040 );
			do_change_room.Add( false );
			cs_main.getInstance.getCsMM.addMessage( 1, do_change_room, MsgUniqueType.NORMAL );
		}
	}

	public void resetTryJoinOtherCounter()
	{
		_try_join_other_counter = 1;
	}
	
	/// <summary>
	/// Each call widens the value by 50 before sending it, so repeated failures send 51, 101, 151
	/// and so on, up to 10001.
	/// </summary>
	public void tryJoinOtherRoom(){
		if( _try_join_other_counter<10000 )
			_try_join_other_counter += 50;
		cs_net_sender.getInstance.sendTryJoinOtherRoom( _try_join_other_counter );
	}

	/// <summary>
	/// Reads one spin result in strict order: bet, lines, multiplier, symbols, win, event, bonus
	/// and scatter flags, win lines, optional bonus and scatter blocks, VIP data, pay counts, show
	/// entries, then extra fields for games 13 and 17. Any field read out of order shifts every
	/// field after it.
	/// </summary>
	private cs_slots_result_data readPacket_spinResult( FlashResponseBase prt, bool isfastspin )
	{
		// 解析每個位置的spin結果
		cs_slots_result_data result = new cs_slots_result_data();

		result.fastspin = isfastspin;
		result.play_bet = prt.readUint();           // 單線下注金額
		if( GameConfig.DEBUG )
			Debug.Log("單線下注金額 : "+result.play_bet);

		result.play_line = prt.readByte();          // 下注線數
		if( GameConfig.DEBUG )
			Debug.Log("下注線數 : "+result.play_line);

		result.play_mul = prt.readByte();           // 下注金額倍率
		if( GameConfig.DEBUG )
			Debug.Log("下注金額倍率 : "+result.play_mul);

		int symbol_size = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log("symbol_size : "+symbol_size);
		// The symbol count byte sizes the grid. The VIP normal block later reads a second grid of
		// the same size.
		result.source_symbol_types = new int[ symbol_size ];
		string output = string.Empty;
		for( int i=0; i<symbol_size; ++i )
        {
            result.source_symbol_types[ i ] = prt.readByte();
            output += string.Format(" {0}", result.source_symbol_types[i]);
        }
		if( GameConfig.DEBUG )
			Debug.Log( output );
		

		result.win_line_value = prt.readDouble();
		if( GameConfig.DEBUG )
			Debug.Log("連線贏得金額 : "+result.win_line_value);

		result.special_event = prt.readByte();
		if( GameConfig.DEBUG )
			Debug.Log("特殊事件 : "+result.special_event);

		// These two flags decide whether the bonus and scatter blocks appear further on.
		result.bonus = prt.readByte() == 0 ? false : true;
		if( GameConfig.DEBUG )
			Debug.Log("有沒有 Bonus : "+result.bonus);


		result.scatter = prt.readByte() == 0 ? false : true;
		if( GameConfig.DEBUG )
			Debug.Log("有沒有 Scatter : "+result.scatter);

		// 中獎線資訊
		result.win_line_number = prt.readByte();
		int winline_count = result.win_line_number;
		if( GameConfig.DEBUG )
			Debug.Log("中獎線資訊,中了 : "+winline_count);
		// Each win line is: line id byte, symbol byte, count byte, then that many location bytes.
		result.win_line_datas = new SlotsWinLineData[ winline_count ];
		string line_output = string.Empty;
		for( int i=0; i<winline_count; ++i )
		{
			SlotsWinLineData slots_win_line = new SlotsWinLineData();
			
			slots_win_line.win_line_id = prt.readByte();
			slots_win_line.win_symbol = prt.readByte();
			line_output += string.Format( "line {0} :",slots_win_line.win_line_id );
			slots_win_line.win_symbol_number = prt.readByte();
			slots_win_line.win_locIDs = new int[ slots_win_line.win_symbol_number ];
			for( int j=0; j<slots_win_line.win_symbol_number; ++j )
            {
                slots_win_line.win_locIDs[ j ] = prt.readByte();
                line_output += string.Format(" {0}", slots_win_line.win_locIDs[j]);
            }
			result.win_line_datas[ i ] = slots_win_line;

			if( GameConfig.DEBUG )
				Debug.Log( line_output );
			
			line_output = string.Empty;
		}

		// 獎金轉盤
		if( result.bonus == true )
		{
			// Present only when the bonus flag is set: a level byte, then a count byte followed by
			// that many locations.
			result.win_bonus_data = new SlotsWinBonusData();
			result.win_bonus_data.level   = prt.readByte();
			if( GameConfig.DEBUG )
				Debug.LogWarning("combo次數 : "+result.win_bonus_data.level);
			if( result.win_line_value == 0 )
				Debug.LogError( "error 盤面!!" );

			int winLineLoc = prt.readByte();
			result.win_bonus_data.loc = new int[ winLineLoc ];
			for( int i=0; i<winLineLoc; ++i )
				result.win_bonus_data.loc[ i ] = prt.readByte();
		}

		// scatter
		if( result.scatter == true )
		{
			// Present only when the scatter flag is set, with the same level, count and locations
			// shape as the bonus block.
			result.win_scatter_data = new SlotsWinScatterData();
			result.win_scatter_data.level = prt.readByte();						// Scatter出現的次數 = level

			int length = prt.readByte();
			result.win_scatter_data.loc  = new int[length];

			for( int  i=0; i<length; ++i )
                result.win_scatter_data.loc[ i ] = prt.readByte();	// Scatter出現的位置
		}

		// A positive DWORD adds a type byte. The normal type adds a second symbol grid, and the
		// reel-change type adds multiplier and reel bytes. Other types read nothing more.
		result.vipAnim = (int)prt.readC_DWORD();
		if( result.vipAnim > 0 )
		{
			result.vipPacketType = (VIPPacketType)prt.readByte();
			if( result.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL )
			{
				result.source_symbol_types_first = new int[ symbol_size ];
				for( int i=0; i<symbol_size; ++i )
				{
					result.source_symbol_types_first[ i ] = prt.readByte();
					// Appends to the first grid's debug string, so the log shows both grids
					// together.
					output += string.Format( " {0}", result.source_symbol_types_first[ i ] );
				}
				if( GameConfig.DEBUG )
					Debug.Log( output );
			}
			else if( result.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE )
			{
				result.reelChangeInfo = new SlotsVIPReelChangeInfo();
				result.reelChangeInfo.multiplier = prt.readByte();
				result.reelChangeInfo.reels = prt.readByte();
			}

		}

		// 各遊戲特別關卡及免費玩
		result.AmounPayCount = (int)prt.readByte();
		// The short multiplier is present only when the count byte is non-zero.
		if( result.AmounPayCount >0 )
			result.AmounPayMultiple = (int)prt.readShort();
		
		result.ShowTypeSize = (int)prt.readByte();
		if( result.ShowTypeSize>0 )
		{
			result.ShowType = new int[result.ShowTypeSize];
			result.ShowDataA = new long[result.ShowTypeSize];
			result.ShowDataB = new long[result.ShowTypeSize];
			// Each show entry is a WORD type followed by two DWORDLONG values.
			for( int i=0; i<result.ShowTypeSize; ++i )
			{
				result.ShowType[ i ] = (int)prt.readC_WORD();
				result.ShowDataA[ i ] = prt.readC_DWORDLONG();
				result.ShowDataB[ i ] = prt.readC_DWORDLONG();
			}
		}

		// These checks use the local table's game id, which applies to every seat's packet at that
		// table. Game 13 adds a DWORDLONG split into nibbles, two ints and a double.
		if( cs_player_self_data.getInstance.table_Info.game_id == 13 )
		{
			double num = prt.readC_DWORDLONG();    // multiplier
			
			result.symbol_rate = fromNumber( num );
			result.start_pos = prt.readC_int();	// 起始點
			result.step_num = prt.readC_int();		// 步數
			result.ori_win = prt.readDouble();		// 原始金額
			if( GameConfig.DEBUG )
				Debug.Log( "multiplier = " + num + ",  起始點 = " + result.start_pos + ",  步數 = " + result.step_num + ",  原始金額" + result.ori_win );
		}

		if( cs_player_self_data.getInstance.table_Info.game_id == 17 )
		{
			// Game 17 appends a combo multiplier byte and two doubles.
			result.comboMul = prt.readByte();
			result.winComboMulMoney = prt.readDouble();
			result.comboTotalWinMoney = prt.readDouble();
		}
		return result;
	}

	public void setMachineConfig()
	{
		_machine_config = null;

		// The bet id from the table info is mapped to a slot id, and the slot's XML data fills the
		// local machine settings that the join response needs.
		uint game_id = cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID( (int)game_id );
		cs_slots_data_xml slots_xml = cs_xml_data.getInstance.getSlotData( slot_id );

		// local 端的設定
		_machine_config = new cs_slots_machine_config();
		_machine_config.str_game_theme = slots_xml.getThemeName;
		_machine_config.machine_type = slots_xml.getMachineType;
		_machine_config.symbol_type_num = slots_xml.getSymbolTypeNum;
		_machine_config.symbolList = slots_xml.getSymbolList();
		_machine_config.reel_num = slots_xml.getReelNum;
		_machine_config.row_num = slots_xml.getRowNum;
		_machine_config.max_bet_line = slots_xml.getMaxBetLine;
		_machine_config.copper_big_win_mul = slots_xml.getCopperBigWinMul;
		_machine_config.silver_big_win_mul = slots_xml.getSilverBigWinMul;
		_machine_config.tournamentType = slots_xml.getTournamentType;
		_machine_config.isTournament = slots_xml.getIsTournament;
		_machine_config.scatterRule = slots_xml.getScatterRule;
		_machine_config.bonusRule = slots_xml.getBonusRule;
		_machine_config.amountPay1ShowNum = slots_xml.getAmountPay1ShowNum;

		_machine_config.earlyPlaySymbol = slots_xml.getEarlyPlaySymbol();
		_machine_config.delayPlayPayoutTime = slots_xml.getDelayPlayPayoutTime;
	}

	/// <summary>
	/// Splits the integer part into 16 nibbles, lowest first. For 801 (0x321), results[0] is 1,
	/// results[1] is 2, results[2] is 3 and the rest are 0. Any fraction is dropped by the cast to
	/// long.
	/// </summary>
	private int[] fromNumber( double dlMultiplier )
	{
		// 轉換運算 每4 bit一組
		byte bits_mask = 0xf;//15
		int[] results = new int[16];
		long value = (long)dlMultiplier;
		for( int i=0; i<16; ++i )
		{
			results[ i ] = (int)( value & bits_mask );
			value = value >> 4;
		}

		return results;
	}

}

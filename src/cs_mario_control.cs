/*
 * Keeps the client-side state of one five-seat table and routes server packets to handlers by
 * numeric packet type. initNetMarioCallbackFunctions fills a type-to-handler dictionary, and
 * onSvrMarioCtrlResponse looks up each incoming type and calls its handler. Each handler reads
 * packet fields in a fixed order, updates the seat table, result data or autospin flags, and
 * raises notifications on the subject singletons. OnInfoInit has to run before the other handlers,
 * because it builds the light, layout, odds and bet data and then asks the server for a seat
 * through checkSitDown. The seat array _mario_seat_buf uses 0 for an empty seat and is shared by
 * the sit and stand handlers, the other-player spin handlers and checkSitDown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_mario_control
{
	public const int GAME_ID = DefGameID.SMALLMARIO;
	private bool _is_spin;
	private bool _is_gamble;
	private bool _autospin_switch;
	/// <summary>
	/// OnSpinEnd sets this to 60, and callers read it through AutoSpinDelayFrame.
	/// </summary>
	private int _autospin_delay_frame;
	/// <summary>
	/// OnStateWait and OnSpinEnd reset this to 0 when autospin continues, so any caller counting
	/// frames against AutoSpinDelayFrame starts again from zero.
	/// </summary>
	private int _autospin_timer;
	private bool _is_autospin;
	/// <summary>
	/// Each own-spin handler lowers this by one while the switch is on and the count is at least 1,
	/// and puts the remaining count into its notification.
	/// </summary>
	private int _auto_spin_count;
	public bool isSpin
	{
		get
		{
			return this._is_spin;
		}
		set
		{
			this._is_spin = value;
		}
	}
	public bool AutoSpinSwitch
	{
		get
		{
			return this._autospin_switch;
		}
		set
		{
			this._autospin_switch = value;
		}
	}
	public int AutoSpinDelayFrame
	{
		get
		{
			return this._autospin_delay_frame;
		}
		set
		{
			this._autospin_delay_frame = value;
		}
	}
	public int AutoSpinTimer
	{
		get
		{
			return this._autospin_timer;
		}
		set
		{
			this._autospin_timer = value;
		}
	}
	public bool isAutoSpin
	{
		get
		{
			return this._is_autospin;
		}
		set
		{
			this._is_autospin = value;
		}
	}
	public int autoSpinCount
	{
		get
		{
			return this._auto_spin_count;
		}
		set
		{
			this._auto_spin_count = value;
		}
	}
	/// <summary>
	/// Clears only the autospin switch, timer, flag and count; the delay frame, spin flag and seat
	/// data keep their values.
	/// </summary>
	public void init()
	{
		this._autospin_switch = false;
		this._autospin_timer = 0;
		this._is_autospin = false;
		this._auto_spin_count = 0;
	}
	public const uint MARIO_STATE_SEAT_SELECT = 0u;
	public const uint MARIO_STATE_PLAYING = 1u;
	private cs_mario_layout_data _MarioLayoutData;
	private cs_mario_light_data[] _MarioDataLight;
	private cs_mario_odds_data _MarioOddsData;
	private cs_mario_bet_data _cs_mario_bet_data;
	private bool _is_sitdown;
	private bool _change_room;
	private bool _joinOtherTable;
	/// <summary>
	/// Filled by setNetMarioCtrlCallbackFunc, which uses Dictionary.Add, so registering the same
	/// packet type twice throws ArgumentException.
	/// </summary>
	private Dictionary<int, ResponseFun> _mario_ctrl_response_func = new Dictionary<int, ResponseFun>();
	/// <summary>
	/// Only the local player's spins write into this shared instance; other players' spins each get
	/// a new cs_mario_result_data.
	/// </summary>
	private cs_mario_result_data _MarioResultData = new cs_mario_result_data();
	private int _nSeat = -1;
	public int PlayerSeat
	{
		get
		{
			return this._nSeat;
		}
	}
	/// <summary>
	/// Logs an error while no bet data exists (before OnInfoInit) but still returns null, so
	/// callers must handle null themselves.
	/// </summary>
	public cs_mario_bet_data BetData
	{
		get
		{
			if (this._cs_mario_bet_data == null)
			{
				Debug.LogError("_cs_mario_bet_data is null");
			}
			return this._cs_mario_bet_data;
		}
	}
	public cs_mario_odds_data OddsDate
	{
		get
		{
			return this._MarioOddsData;
		}
	}
	public cs_mario_layout_data LayoutData
	{
		get
		{
			return this._MarioLayoutData;
		}
	}
	public cs_mario_result_data ResultData
	{
		get
		{
			return this._MarioResultData;
		}
	}
	/// <summary>
	/// Indexes the array directly, so it throws before OnInfoInit has created the array, and for
	/// any seat outside 0..4.
	/// </summary>
	public cs_mario_light_data GetMachineLightData(int nSeat)
	{
		return this._MarioDataLight[nSeat];
	}
	/// <summary>
	/// Index is the seat id 0..4, the value is the occupant's net id, and 0 marks a free seat.
	/// OnInfoInit replaces the whole array.
	/// </summary>
	private uint[] _mario_seat_buf = new uint[5];
	/// <summary>
	/// Returns the live array rather than a copy, so writes through it change the seat state that
	/// checkSitDown reads.
	/// </summary>
	public uint[] getNetIdFromSeatId
	{
		get
		{
			return this._mario_seat_buf;
		}
	}
	/// <summary>
	/// Linear scan that returns the first seat holding net_id, or -1 if no seat does. For example,
	/// with {0, 77, 0, 0, 0}, net id 77 gives 1; net id 0 gives 0, the first free seat.
	/// </summary>
	public int getSeatIdFromNetId(uint net_id)
	{
		for (int i = 0; i < 5; i++)
		{
			if (this._mario_seat_buf[i] == net_id)
			{
				return i;
			}
		}
		return -1;
	}
	private Dictionary<uint, cs_player_data> _mario_player_data = new Dictionary<uint, cs_player_data>();
	/// <summary>
	/// A repeated net id replaces the old entry instead of throwing, with a warning logged in debug
	/// builds.
	/// </summary>
	public void addMarioPlayerData(uint net_id, cs_player_data player_data)
	{
		if (this._mario_player_data.ContainsKey(net_id))
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("其他玩家資訊尚未被清除");
			}
			this._mario_player_data.Remove(net_id);
		}
		this._mario_player_data.Add(net_id, player_data);
	}
	/// <summary>
	/// The local player is checked first, so it never has to be in the dictionary. Net ids that are
	/// not in the dictionary log an error and return null.
	/// </summary>
	public cs_player_data getMarioPlayerData(uint net_id)
	{
		cs_player_self_data instance = cs_player_self_data.getInstance;
		if (instance.net_id == net_id)
		{
			return instance;
		}
		if (this._mario_player_data == null)
		{
			Debug.LogError("_mario_player_data is null");
			return null;
		}
		if (!this._mario_player_data.ContainsKey(net_id))
		{
			Debug.LogError(string.Format("_mario_player_data unknow key {0}", net_id));
			return null;
		}
		return this._mario_player_data[net_id];
	}
	public bool isSitDown
	{
		get
		{
			return this._is_sitdown;
		}
	}
	public bool isChangeRoom
	{
		get
		{
			return this._change_room;
		}
		set
		{
			this._change_room = value;
		}
	}
	public bool isJoinOtherTable
	{
		get
		{
			return this._joinOtherTable;
		}
		set
		{
			this._joinOtherTable = value;
		}
	}
	public void setNetMarioCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
	{
		this._mario_ctrl_response_func.Add(
			recv_type, 
			pCallbackFunc
		);
	}
	/// <summary>
	/// Types with no registered handler are logged and dropped. Type 27 is not registered, so it
	/// always takes this path.
	/// </summary>
	public void onSvrMarioCtrlResponse(int mario_ctrl_prtType, TcpNet.FlashResponseBase prt)
	{
		if (this._mario_ctrl_response_func.ContainsKey(mario_ctrl_prtType))
		{
			this._mario_ctrl_response_func[mario_ctrl_prtType](prt);
		}
		else
		{
			Debug.LogError(string.Format("onSvrMarioCtrlResponse 尚未註冊[{0}]", mario_ctrl_prtType));
		}
	}
	/// <summary>
	/// Starts at 1 and grows by 50 on each tryJoinOtherRoom call; resetTryJoinOtherCounter brings
	/// it back to 1.
	/// </summary>
	private int _try_join_other_counter = 1;
	public cs_mario_control()
	{
	}
	/// <summary>
	/// Meant to run once per instance, because a second call would hit duplicate keys in
	/// Dictionary.Add.
	/// </summary>
	public void initNetMarioCallbackFunctions()
	{
		this.setNetMarioCtrlCallbackFunc(1, new ResponseFun(this.OnInfoInit));
		this.setNetMarioCtrlCallbackFunc(2, new ResponseFun(this.OnInfoJP));
		this.setNetMarioCtrlCallbackFunc(3, new ResponseFun(this.OnStateWait));
		this.setNetMarioCtrlCallbackFunc(4, new ResponseFun(this.OnSitDown));
		this.setNetMarioCtrlCallbackFunc(5, new ResponseFun(this.OnStandUp));
		this.setNetMarioCtrlCallbackFunc(6, new ResponseFun(this.OnSpin));
		this.setNetMarioCtrlCallbackFunc(7, new ResponseFun(this.OnSpinNothing));
		this.setNetMarioCtrlCallbackFunc(8, new ResponseFun(this.OnSpinScatter));
		this.setNetMarioCtrlCallbackFunc(9, new ResponseFun(this.OnSpinTrain));
		this.setNetMarioCtrlCallbackFunc(10, new ResponseFun(this.OnSpinJP));
		this.setNetMarioCtrlCallbackFunc(11, new ResponseFun(this.OnSpinEnd));
		this.setNetMarioCtrlCallbackFunc(12, new ResponseFun(this.OnGambleOpen));
		this.setNetMarioCtrlCallbackFunc(13, new ResponseFun(this.OnGambleResult));
		this.setNetMarioCtrlCallbackFunc(14, new ResponseFun(this.OnGambleEnd));
		this.setNetMarioCtrlCallbackFunc(15, new ResponseFun(this.OnGetMoney));
		this.setNetMarioCtrlCallbackFunc(16, new ResponseFun(this.OnOtherSitDown));
		this.setNetMarioCtrlCallbackFunc(17, new ResponseFun(this.OnOtherStandUp));
		this.setNetMarioCtrlCallbackFunc(18, new ResponseFun(this.OnOtherSpin));
		this.setNetMarioCtrlCallbackFunc(19, new ResponseFun(this.OnOtherSpinNothing));
		this.setNetMarioCtrlCallbackFunc(20, new ResponseFun(this.OnOtherSpinScatter));
		this.setNetMarioCtrlCallbackFunc(21, new ResponseFun(this.OnOtherSpinTrain));
		this.setNetMarioCtrlCallbackFunc(22, new ResponseFun(this.OnOtherSpinJP));
		this.setNetMarioCtrlCallbackFunc(23, new ResponseFun(this.OnOtherGambleStart));
		this.setNetMarioCtrlCallbackFunc(24, new ResponseFun(this.OnOtherGambleEnd));
		this.setNetMarioCtrlCallbackFunc(25, new ResponseFun(this.OnOtherGetMoney));
		this.setNetMarioCtrlCallbackFunc(26, new ResponseFun(this.OnOtherEndGibWin));
		this.setNetMarioCtrlCallbackFunc(28, new ResponseFun(this.OnSpinSlot));
		this.setNetMarioCtrlCallbackFunc(29, new ResponseFun(this.OnOtherSpinSlot));
	}
	private void ReqInitData()
	{
		cs_net_sender_mario.getInstance.SendReqInitInfo();
	}
	/// <summary>
	/// The reads must match the server's field order exactly: bet-base count, layout byte, five
	/// seat net ids, five light triplets, 24 icons, 11 odds words, bet limit, then the bet bases.
	/// </summary>
	protected void OnInfoInit(TcpNet.FlashResponseBase prt)
	{
		// The first byte gives how many bet-base dwords come at the end of the packet; the second
		// byte goes to the layout data constructor.
		int num = prt.readByte();
		int num2 = prt.readByte();
		uint[] array = new uint[5];
		for (int i = 0; i < 5; i++)
		{
			array[i] = prt.readC_DWORD();
		}
		this._mario_seat_buf = array;
		this._MarioDataLight = new cs_mario_light_data[5];
		for (int i = 0; i < 5; i++)
		{
			int num3 = prt.readByte();
			int num4 = prt.readByte();
			int num5 = prt.readByte();
			this._MarioDataLight[i] = new cs_mario_light_data(num3, num4, num5);
		}
		// The loop below reads exactly 24 icons, which matches the second constructor argument.
		this._MarioLayoutData = new cs_mario_layout_data(num2, 24, 14);
		for (int j = 0; j < 24; j++)
		{
			int num6 = prt.readByte();
			this._MarioLayoutData.SetLayoutIcon(j, num6);
		}
		this._MarioOddsData = new cs_mario_odds_data(11);
		for (int k = 0; k < 11; k++)
		{
			int num6 = prt.readC_WORD();
			this.OddsDate.SetOddsByOrder(k, num6);
		}
		uint num7 = prt.readC_DWORD();
		uint[] array2 = new uint[num];
		for (int l = 0; l < num; l++)
		{
			array2[l] = prt.readC_DWORD();
		}
		// Needs the local player's table_Info already set, because the bet id from it is mapped to
		// a slot id through the XML data before the bet data is built.
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		this._cs_mario_bet_data = new cs_mario_bet_data(cs_player_self_data.getInstance.table_Info.game_id, slotID);
		this.BetData.SetBetBase(array2);
		this.BetData.SetBetLimit((int)num7);
		// Clears any spin in progress, then picks a seat using the seat table that was just read,
		// trying the reconnect seat first and then the lowest free seat.
		this._is_spin = false;
		this.checkSitDown(false);
	}
	/// <summary>
	/// The 64-bit value is passed on as a double in a one-element list with notification 1003.
	/// </summary>
	protected void OnInfoJP(TcpNet.FlashResponseBase prt)
	{
		long num = prt.readC_DWORDLONG();
		ArrayList arrayList = new ArrayList();
		arrayList.Add((double)num);
		PlayInfoSubject.Instance.SubjectNotify(1003, arrayList);
	}
	/// <summary>
	/// With autospin off, it raises notification 1000 and lowers the background music. With
	/// autospin on, it only sets the autospin flag and resets the timer.
	/// </summary>
	protected void OnStateWait(TcpNet.FlashResponseBase prt)
	{
		Debug.Log("OnStateWait");
		this._is_spin = false;
		if (!this._autospin_switch)
		{
			GameStateSubject.Instance.SubjectNotify(1000, null);
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
		}
		else
		{
			this._is_autospin = true;
			this._autospin_timer = 0;
		}
	}
	/// <summary>
	/// ReadySeatID goes back to -1, so a later OnOtherSitDown on this seat is not treated as
	/// someone taking the seat being claimed. The local net id is then written into the seat table.
	/// </summary>
	protected void OnSitDown(TcpNet.FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("自己坐下");
		}
		int num = prt.readByte();
		cs_player_self_data instance = cs_player_self_data.getInstance;
		instance.ReadySeatID = -1;
		instance.SeatID = num;
		this._is_sitdown = true;
		this.resetTryJoinOtherCounter();
		this._mario_seat_buf[num] = instance.net_id;
	}
	/// <summary>
	/// Clears the other-player records and the join-other-table flag along with the local seat.
	/// </summary>
	public void OnStandUp(TcpNet.FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("自己離桌");
		}
		cs_player_self_data instance = cs_player_self_data.getInstance;
		instance.SeatID = -1;
		this._is_sitdown = false;
		this._joinOtherTable = false;
		this._mario_player_data.Clear();
	}
	/// <summary>
	/// Shared by OnSpin, OnSpinNothing and OnSpinSlot. It reads the odds byte, a byte and a word,
	/// plus three bytes unless slotWin. It marks a spin as running and ends any gamble.
	/// </summary>
	private void SetNormalData(TcpNet.FlashResponseBase prt, bool slotWin = false)
	{
		cs_main.getInstance.getCsAudioM.playBGMusic(3);
		cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		int odds_id = prt.readByte();
		int num = prt.readByte();
		int num2 = prt.readC_WORD();
		byte[] array = null;
		if (!slotWin)
		{
			array = new byte[3];
			array = prt.readByteArray(3);
		}
		this.ResultData.SetNormalData(num2, num, odds_id, array);
		this._is_spin = true;
		this._is_gamble = false;
		ArrayList arrayList = new ArrayList();
		arrayList.Add(cs_player_self_data.getInstance.SeatID);
		// The list becomes [seat, true, remaining] or [seat, false]. For example, with the switch
		// on and a count of 3 it sends [seat, true, 2], while a count of 0 sends [seat, false]
		// even with the switch on.
		if (this._autospin_switch && this._auto_spin_count >= 1)
		{
			arrayList.Add(true);
			this._auto_spin_count--;
			arrayList.Add(this._auto_spin_count);
		}
		else
		{
			arrayList.Add(false);
		}
		GameStateSubject.Instance.SubjectNotify(1001, arrayList);
		// Seat -1 and jackpot -1L are what the local player's spins pass to setSpinInfo; the
		// other-player handlers pass a real seat and jackpot value.
		cs_main.getInstance.getPM.setSpinInfo(-1, this.ResultData, -1L);
	}
	protected void OnSpin(TcpNet.FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("====== OnSpin ======");
		}
		this.SetNormalData(prt, false);
	}
	protected void OnSpinNothing(TcpNet.FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("====== OnSpinNothing ======");
		}
		this.SetNormalData(prt, false);
	}
	protected void OnSpinSlot(TcpNet.FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("====== OnSpinSlot ======");
		}
		this.SetNormalData(prt, true);
	}
	/// <summary>
	/// Follows the same flow as SetNormalData, but the packet holds a count, a byte, a word, and
	/// then that many icon bytes.
	/// </summary>
	protected void OnSpinScatter(TcpNet.FlashResponseBase prt)
	{
		cs_main.getInstance.getCsAudioM.playBGMusic(3);
		cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		int num = prt.readC_BYTE();
		int num2 = prt.readC_BYTE();
		int num3 = prt.readC_WORD();
		int[] array = new int[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = prt.readC_BYTE();
		}
		this.ResultData.SetScatterData(num3, num2, array);
		this._is_spin = true;
		this._is_gamble = false;
		ArrayList arrayList = new ArrayList();
		arrayList.Add(cs_player_self_data.getInstance.SeatID);
		if (this._autospin_switch && this._auto_spin_count >= 1)
		{
			arrayList.Add(true);
			this._auto_spin_count--;
			arrayList.Add(this._auto_spin_count);
		}
		else
		{
			arrayList.Add(false);
		}
		GameStateSubject.Instance.SubjectNotify(1001, arrayList);
		cs_main.getInstance.getPM.setSpinInfo(-1, this.ResultData, -1L);
	}
	/// <summary>
	/// The three bytes are passed to SetTrainData in the reverse of the order they are read, with
	/// the word first.
	/// </summary>
	protected void OnSpinTrain(TcpNet.FlashResponseBase prt)
	{
		cs_main.getInstance.getCsAudioM.playBGMusic(3);
		cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		int num = prt.readC_BYTE();
		int num2 = prt.readC_BYTE();
		int num3 = prt.readC_BYTE();
		int num4 = prt.readC_WORD();
		this.ResultData.SetTrainData(num4, num3, num2, num);
		this._is_spin = true;
		this._is_gamble = false;
		ArrayList arrayList = new ArrayList();
		arrayList.Add(cs_player_self_data.getInstance.SeatID);
		if (this._autospin_switch && this._auto_spin_count >= 1)
		{
			arrayList.Add(true);
			this._auto_spin_count--;
			arrayList.Add(this._auto_spin_count);
		}
		else
		{
			arrayList.Add(false);
		}
		GameStateSubject.Instance.SubjectNotify(1001, arrayList);
		cs_main.getInstance.getPM.setSpinInfo(-1, this.ResultData, -1L);
	}
	/// <summary>
	/// The packet carries only one word, which is stored as the jackpot base.
	/// </summary>
	protected void OnSpinJP(TcpNet.FlashResponseBase prt)
	{
		cs_main.getInstance.getCsAudioM.playBGMusic(3);
		cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		int jpBase = prt.readC_WORD();
		this.ResultData.SetJPData(jpBase);
		this._is_spin = true;
		this._is_gamble = false;
		ArrayList arrayList = new ArrayList();
		arrayList.Add(cs_player_self_data.getInstance.SeatID);
		if (this._autospin_switch && this._auto_spin_count >= 1)
		{
			arrayList.Add(true);
			this._auto_spin_count--;
			arrayList.Add(this._auto_spin_count);
		}
		else
		{
			arrayList.Add(false);
		}
		GameStateSubject.Instance.SubjectNotify(1001, arrayList);
		cs_main.getInstance.getPM.setSpinInfo(-1, this.ResultData, -1L);
	}
	/// <summary>
	/// Each flag byte counts as true only when it equals 1.
	/// </summary>
	protected void OnSpinEnd(TcpNet.FlashResponseBase prt)
	{
		cs_main.getInstance.getCsAudioM.playBGMusic(3);
		cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		bool canGamble = prt.readC_BYTE() == 1;
		bool flag = prt.readC_BYTE() == 1;
		this._is_spin = false;
		if (flag)
		{
			this._autospin_delay_frame = 60;
		}
		else
		{
			this._autospin_delay_frame = 60;
		}
		// Without autospin, a result that allows a gamble raises 1002, and any other result raises
		// 1000. With autospin on, the gamble option is skipped and the next spin is armed.
		if (!this._autospin_switch)
		{
			if (canGamble)
			{
				GameStateSubject.Instance.SubjectNotify(1002, null);
			}
			else
			{
				GameStateSubject.Instance.SubjectNotify(1000, null);
			}
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
		}
		else
		{
			this._is_autospin = true;
			this._autospin_timer = 0;
		}
	}
	/// <summary>
	/// Setting _is_gamble makes the next OnGetMoney send 1012 instead of passing the payout to
	/// cs_mario_main.
	/// </summary>
	protected void OnGambleOpen(TcpNet.FlashResponseBase prt)
	{
		double num = prt.readDouble();
		ArrayList arrayList = new ArrayList();
		arrayList.Add(num);
		GameStateSubject.Instance.SubjectNotify(1010, arrayList);
		this._is_gamble = true;
	}
	protected void OnGambleResult(TcpNet.FlashResponseBase prt)
	{
		int num = prt.readByte();
		double num2 = prt.readDouble();
		bool item = false;
		bool item2 = true;
		// Result byte 2 gives (false, true), 3 gives (true, false) and 4 gives (true, true). Any
		// other value keeps the defaults, which are the same as 2.
		switch (num)
		{
		case 2:
			item = false;
			item2 = true;
			break;
		case 3:
			item = true;
			item2 = false;
			break;
		case 4:
			item = true;
			item2 = true;
			break;
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(item);
		arrayList.Add(item2);
		arrayList.Add(num2);
		GameStateSubject.Instance.SubjectNotify(1011, arrayList);
	}
	protected void OnGambleEnd(TcpNet.FlashResponseBase prt)
	{
	}
	/// <summary>
	/// Reads the amount as a double and then the page byte. The route depends on whether
	/// OnGambleOpen came first; the gamble path clears the flag again.
	/// </summary>
	protected void OnGetMoney(TcpNet.FlashResponseBase prt)
	{
		cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
		double num = prt.readDouble();
		int page = prt.readByte();
		if (!this._is_gamble)
		{
			cs_mario_main.getInstance.OnGetMoney(num, page);
		}
		else
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(num);
			GameStateSubject.Instance.SubjectNotify(1012, arrayList);
			this._is_gamble = false;
		}
	}
	protected void OnOtherSitDown(TcpNet.FlashResponseBase prt)
	{
		uint num = prt.readC_DWORD();
		int num2 = prt.readByte();
		if (GameConfig.DEBUG)
		{
			Debug.Log("server 通知 client 有玩家坐下 net id: " + num + " seat id: " + num2);
		}
		cs_player_self_data instance = cs_player_self_data.getInstance;
		// Another player has taken the seat this client asked for, so checkSitDown(true) skips the
		// seat search and marks a room change. For example, with ReadySeatID 2 and net id 55
		// arriving at seat 2, this branch runs.
		if (instance.net_id != num && instance.ReadySeatID == num2)
		{
			this.checkSitDown(true);
		}
		else
		{
			// Any other sit-down, including the local player's own, is shown and recorded in the
			// seat table.
			ArrayList arrayList = new ArrayList();
			arrayList.Add(num);
			arrayList.Add(num2);
			InGameTableSubject.Instance.SubjectNotify(1000, arrayList);
			arrayList = new ArrayList();
			arrayList.Add(num2);
			GameStateSubject.Instance.SubjectNotify(1000, arrayList);
			this._mario_seat_buf[num2] = num;
		}
	}
	protected void OnOtherStandUp(TcpNet.FlashResponseBase prt)
	{
		uint num = prt.readC_DWORD();
		int num2 = prt.readByte();
		if (GameConfig.DEBUG)
		{
			Debug.Log("server 通知 client 有玩家離座 net id: " + num + " seat id: " + num2);
		}
		// The display for the seat is reset, and the seat goes back to 0 so that checkSitDown
		// treats it as free.
		cs_main.getInstance.getPM.initDisplayInfo(num2);
		ArrayList arrayList = new ArrayList();
		arrayList.Add(num2);
		InGameTableSubject.Instance.SubjectNotify(1001, arrayList);
		this._mario_seat_buf[num2] = 0u;
	}
	/// <summary>
	/// The net id comes first, then the odds and a byte, then the 8-byte jackpot unless isNothing,
	/// the word, and three bytes unless slotWin. A new result object keeps the local ResultData
	/// untouched.
	/// </summary>
	private void SetOtherNormalData(TcpNet.FlashResponseBase prt, bool slotWin = false, bool isNothing = false)
	{
		uint num = prt.readC_DWORD();
		int odds_id = prt.readByte();
		int num2 = prt.readByte();
		long jack_pot_value = 0L;
		if (!isNothing)
		{
			jack_pot_value = prt.readC_DWORDLONG();
		}
		int num3 = prt.readC_WORD();
		byte[] play_line_columns = null;
		if (!slotWin)
		{
			play_line_columns = new byte[3];
			play_line_columns = prt.readByteArray(3);
		}
		cs_mario_result_data cs_mario_result_data = new cs_mario_result_data();
		cs_mario_result_data.SetNormalData(num3, num2, odds_id, play_line_columns);
		// An unknown net id gives -1; setSpinInfo is then skipped, but the notification still goes
		// out with -1 as the seat.
		int seatIdFromNetId = this.getSeatIdFromNetId(num);
		if (seatIdFromNetId >= 0 && seatIdFromNetId < 5)
		{
			cs_main.getInstance.getPM.setSpinInfo(seatIdFromNetId, cs_mario_result_data, jack_pot_value);
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(seatIdFromNetId);
		if (!slotWin)
		{
			GameStateSubject.Instance.SubjectNotify(1001, arrayList);
		}
		else
		{
			GameStateSubject.Instance.SubjectNotify(1023, arrayList);
		}
	}
	protected void OnOtherSpin(TcpNet.FlashResponseBase prt)
	{
		this.SetOtherNormalData(prt, false, false);
	}
	protected void OnOtherSpinNothing(TcpNet.FlashResponseBase prt)
	{
		this.SetOtherNormalData(prt, false, true);
	}
	protected void OnOtherSpinSlot(TcpNet.FlashResponseBase prt)
	{
		this.SetOtherNormalData(prt, true, false);
	}
	/// <summary>
	/// In this packet the count comes first and the jackpot comes before the win word, which
	/// differs from the local scatter packet. It raises notification 1020.
	/// </summary>
	protected void OnOtherSpinScatter(TcpNet.FlashResponseBase prt)
	{
		uint num = prt.readC_DWORD();
		int num2 = prt.readC_BYTE();
		int num3 = prt.readC_BYTE();
		long jack_pot_value = prt.readC_DWORDLONG();
		int num4 = prt.readC_WORD();
		int[] array = new int[num2];
		for (int i = 0; i < num2; i++)
		{
			array[i] = prt.readC_BYTE();
		}
		cs_mario_result_data cs_mario_result_data = new cs_mario_result_data();
		cs_mario_result_data.SetScatterData(num4, num3, array);
		int seatIdFromNetId = this.getSeatIdFromNetId(num);
		if (seatIdFromNetId >= 0 && seatIdFromNetId < 5)
		{
			cs_main.getInstance.getPM.setSpinInfo(seatIdFromNetId, cs_mario_result_data, jack_pot_value);
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(seatIdFromNetId);
		GameStateSubject.Instance.SubjectNotify(1020, arrayList);
	}
	/// <summary>
	/// The bytes are passed to SetTrainData in reverse order, as in OnSpinTrain, and notification
	/// 1021 follows.
	/// </summary>
	protected void OnOtherSpinTrain(TcpNet.FlashResponseBase prt)
	{
		uint num = prt.readC_DWORD();
		int num2 = prt.readByte();
		int num3 = prt.readByte();
		int num4 = prt.readByte();
		long jack_pot_value = prt.readC_DWORDLONG();
		int num5 = prt.readC_WORD();
		cs_mario_result_data cs_mario_result_data = new cs_mario_result_data();
		cs_mario_result_data.SetTrainData(num5, num4, num3, num2);
		int seatIdFromNetId = this.getSeatIdFromNetId(num);
		if (seatIdFromNetId >= 0 && seatIdFromNetId < 5)
		{
			cs_main.getInstance.getPM.setSpinInfo(seatIdFromNetId, cs_mario_result_data, jack_pot_value);
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(seatIdFromNetId);
		GameStateSubject.Instance.SubjectNotify(1021, arrayList);
	}
	protected void OnOtherSpinJP(TcpNet.FlashResponseBase prt)
	{
		uint num = prt.readC_DWORD();
		long jack_pot_value = prt.readC_DWORDLONG();
		int num2 = prt.readC_WORD();
		cs_mario_result_data cs_mario_result_data = new cs_mario_result_data();
		cs_mario_result_data.SetJPData(num2);
		int seatIdFromNetId = this.getSeatIdFromNetId(num);
		if (seatIdFromNetId >= 0 && seatIdFromNetId < 5)
		{
			cs_main.getInstance.getPM.setSpinInfo(seatIdFromNetId, cs_mario_result_data, jack_pot_value);
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add(seatIdFromNetId);
		GameStateSubject.Instance.SubjectNotify(1001, arrayList);
	}
	protected void OnOtherGambleStart(TcpNet.FlashResponseBase prt)
	{
	}
	protected void OnOtherGambleEnd(TcpNet.FlashResponseBase prt)
	{
	}
	/// <summary>
	/// Every field is read before the null check, so the whole packet is consumed even when
	/// cs_mario_main has no instance. The second byte is read and discarded.
	/// </summary>
	protected void OnOtherGetMoney(TcpNet.FlashResponseBase prt)
	{
		uint num = prt.readC_DWORD();
		prt.readByte();
		int page = prt.readByte();
		double num3 = prt.readDouble();
		if (cs_mario_main.getInstance == null)
		{
			return;
		}
		// The seat passed on is -1 if the net id is not in the seat table.
		cs_mario_main.getInstance.OnOtherGetMoney(num3, page, this.getSeatIdFromNetId(num));
	}
	protected void OnOtherEndGibWin(TcpNet.FlashResponseBase prt)
	{
	}
	public void OnTryBetUnsafe(int nNextBet)
	{
		cs_player_self_data instance = cs_player_self_data.getInstance;
		if (instance == null)
		{
			return;
		}
	}
	/// <summary>
	/// With check_room false, it first tries the reconnect seat if that seat is below 5 and empty,
	/// then the lowest empty seat. It records ReadySeatID, sends the request and returns. For
	/// example, with {9, 0, 4, 0, 0} and no reconnect, it picks seat 1.
	/// </summary>
	private void checkSitDown(bool check_room = false)
	{
		if (!check_room)
		{
			if (cs_main.getInstance.getReConnectData.isEnableReConnect)
			{
				int lastSeatID = cs_main.getInstance.getReConnectData.lastSeatID;
				if (lastSeatID < 5 && this._mario_seat_buf[lastSeatID] == 0u)
				{
					if (GameConfig.DEBUG)
					{
						Debug.Log("Reconnect跟server請求坐下 seat id : " + lastSeatID);
					}
					cs_player_self_data.getInstance.ReadySeatID = lastSeatID;
					cs_net_sender_mario.getInstance.SendTrySitDown(lastSeatID);
					return;
				}
			}
			for (int i = 0; i < 5; i++)
			{
				if (this._mario_seat_buf[i] == 0u)
				{
					if (GameConfig.DEBUG)
					{
						Debug.Log("跟server請求坐下 seat id : " + i);
					}
					cs_player_self_data.getInstance.ReadySeatID = i;
					cs_net_sender_mario.getInstance.SendTrySitDown(i);
					return;
				}
			}
		}
		// This is reached when no seat is free or check_room is true. It sets the room-change
		// flag, and queues the message only when joining another table was requested.
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("沒空位了 ,換桌");
		}
		this._change_room = true;
		if (this._joinOtherTable)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(0);
			arrayList.Add(2040);
			arrayList.Add(false);
			cs_main.getInstance.getCsMM.addMessage(1, arrayList, MsgUniqueType.NORMAL);
		}
	}
	public void resetTryJoinOtherCounter()
	{
		this._try_join_other_counter = 1;
	}
	/// <summary>
	/// Each call raises the counter by 50 until it reaches 10000 or more, so the value sent goes 1,
	/// 51, 101 and so on up to 10001, and then stays there.
	/// </summary>
	public void tryJoinOtherRoom()
	{
		if (this._try_join_other_counter < 10000)
		{
			this._try_join_other_counter += 50;
		}
		cs_net_sender.getInstance.sendTryJoinOtherRoom(this._try_join_other_counter);
	}
}

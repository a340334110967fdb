/*
 * Builds the five-card poker game's client requests and sends them through the shared TCP agent.
 * Every request starts from initGamePacket, which writes the egame protocol, this game's event
 * byte and a command short. Each method then appends its own fields in a fixed order and passes
 * the packet to cs_net_agent. When IsTest is set, most methods skip the send and call the matching
 * handler on cs_main's 5Poker object directly, so the game flow runs locally without server
 * replies. sendDisplayEnd(int) and sendDisplayBegin call their local handler in every mode.
 */
using UnityEngine;


public class cs_net_sender_5Poker {
	//=======================================
	// START : fake begin
	bool IsTest = false;
	// START : fake begin
	//=======================================

	//
	// 可共用的 Sender 模組
	//

	private const uint protocol_egame = 18;
	/// <summary>
	/// Event byte that routes protocol 18 packets to this game; the cmd_ values below are the
	/// command shorts written right after it.
	/// </summary>
	private const int ev_egame_5Poker = 9;

	private const int cmd_test = 0;
	private const int cmd_info = 1;
	private const int cmd_sit = 2;
	private const int cmd_stand = 3;
	private const int cmd_begin = 4;
	private const int cmd_peek = 5;
	private const int cmd_change = 6;
	private const int cmd_deal = 7;
	private const int cmd_open_bonus = 8;
	private const int cmd_close_bonus = 9;
	private const int cmd_open_gamble = 10;
	private const int cmd_select_gamble = 11;
	private const int cmd_close_gamble = 12;
	private const int cmd_display_end = 13;
	private const int cmd_send_str_command = 15;
	
	/// <summary>
	/// Created on the first getInstance read and reused afterwards; the public constructor still
	/// allows separate instances.
	/// </summary>
	private static cs_net_sender_5Poker _instance;
	public cs_net_sender_5Poker() {}
	public static cs_net_sender_5Poker getInstance {
		get {
			if (_instance == null) {
				_instance = new cs_net_sender_5Poker();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Header shared by every request here: protocol 18 as the packet type, then the event byte,
	/// then the command as a short. Callers append their payload after it, so the field order after
	/// this point is what the server parses.
	/// </summary>
	public TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type) {
		
		TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr(protocol_egame);
		request.writeByte(ev_egame_5Poker);
		request.writeShort(protocol_game_type);
		
		return request;
	}

	public void testPacket() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_test);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	/// <summary>
	/// This overload builds the same packet as SendTrySitDown: the sit command followed by the seat
	/// as one byte.
	/// </summary>
	public void testPacket(int seatID) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_sit);
		request.writeByte(seatID);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/**
	 *	初始化遊戲, 要求技台資料
	 */
	public void SendReqInitInfo() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_info);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	/// <summary>
	/// 嘗試入座
	/// </summary>
	/// <param name="cSeat">C seat.</param>
	public void SendTrySitDown(int cSeat) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_sit);
		request.writeByte(cSeat);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	/// <summary>
	/// 嘗試離座
	/// </summary>
	public void SendTryStandUp() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_stand);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// 開始 base Game
	/// </summary>
	public void sendReqBegin(int betLevel, int AIType) {
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_begin);

		// The bet level is cast to uint before writing, so a negative value is not rejected; -1
		// would go out as 4294967295.
		request.writeDword((uint)betLevel);
		request.writeByte(AIType);

		if (GameConfig.DEBUG) { Debug.Log("sendReqBegin ---> betLevel: " + betLevel + ", AIType: " + AIType); }

		//=======================================
		// START : fake begin
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}

		// In test mode the server's begin reply is replaced by calling onResBegin and then
		// onUpdatePeek(4) on the local game object, in that order.
		if (IsTest) {
			cs_main.getInstance.getCs5Poker.onResBegin();
			cs_main.getInstance.getCs5Poker.onUpdatePeek(4);
		}
		// START : fake begin
		//=======================================
	}

	/// <summary>
	/// 開始 base Game - 帶自動遊戲次數
	/// </summary>
	public void sendReqBegin(int betLevel, int AIType, int isAuto)
	{

		// Same layout as the two-argument form, with isAuto appended as one more byte after
		// AIType.
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_begin);
		
		request.writeDword((uint)betLevel);
		request.writeByte(AIType);
		request.writeByte(isAuto);

		if (GameConfig.DEBUG) { Debug.Log("sendReqBegin ---> betLevel: " + betLevel + ", AIType: " + AIType + ", isAuto: " + isAuto); }

		//=======================================
		// START : fake begin
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		if (IsTest) {
			cs_main.getInstance.getCs5Poker.onResBegin();
			cs_main.getInstance.getCs5Poker.onUpdatePeek(4);
		}
		// START : fake begin
		//=======================================
	}

	/// <summary>
	/// 要求 Peek 動作
	/// </summary>
	public void sendReqPeek(int cardIndex) {

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_peek);
		int cardNo = cardIndex;
		// The card index is written unchanged as a single byte.
		request.writeByte(cardNo);
		
		if (GameConfig.DEBUG) { Debug.Log("sendReqPeek ---> cardNo: " + cardNo); }
		
		
		//=======================================
		// START : fake begin
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		if (IsTest) {
			// In test mode the peek reply is simulated by passing the same index straight to
			// onResPeek.
			cs_main.getInstance.getCs5Poker.onResPeek(cardIndex);
		}
		// START : fake begin
		//=======================================
	}
	
	/// <summary>
	/// 要求 Change 動作
	/// </summary>
	public void sendReqChange(int cardIndex) {

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_change);
		int cardNo = cardIndex;
		request.writeByte(cardNo);
		
		if (GameConfig.DEBUG) { Debug.Log("sendReqChange ---> cardNo: " + cardNo); }
		
		//=======================================
		// START : fake begin
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		if (IsTest) {
			// In test mode the change reply is simulated by passing the same index straight to
			// onResChange.
			cs_main.getInstance.getCs5Poker.onResChange(cardIndex);
		}
		// START : fake begin
		//=======================================
	}

	/// <summary>
	/// 要求 Deal 動作
	/// </summary>
	public void sendReqDeal(int[] _cardData) {

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_deal);

		// Writes one byte per array entry, in order, with no length prefix, so the server must
		// already know the count; {0, 2, 4} yields three bytes after the header. A null array
		// throws before anything is sent.
		for (int i = 0; i < _cardData.Length; i++) {
			request.writeByte(_cardData[i]);

			if (GameConfig.DEBUG) { Debug.Log("sendReqDeal ---> i: " + i + " , _cardData: " + _cardData[i]); }
		}
		
		//=======================================
		// START : fake begin
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		if (IsTest) {
			cs_main.getInstance.getCs5Poker.onResDeal();
		}
		// START : fake begin
		//=======================================
	}

	/// <summary> 展示結束, 要求 server 演算 win_money 送回  </summary>
	public void sendDisplayEnd(int _cType)
	{
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_display_end);
		request.writeByte(_cType);
		if (GameConfig.DEBUG) { Debug.Log("sendDisplayEnd ---> _cType: " + _cType); }

		// In test mode only the send is skipped; the call to onDisplayEnd below runs in both
		// modes.
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		// onDisplayEnd runs right after the send, without waiting for any server reply.
		cs_main.getInstance.getCs5Poker.onDisplayEnd(_cType);
	}

	/// <summary>
	/// 秀牌面英文, 要求 server 演算 win_money 送回
	/// </summary>
	public void sendDisplayEnd() {
		// This variant always sends type 0 and, unlike the int overload, triggers no local
		// handler.
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_display_end);
		int _cType = 0;
		request.writeByte(_cType);
		if (GameConfig.DEBUG) { Debug.Log("sendDisplayEndForBonusgame ---> _cType: " + _cType); }


		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
	}

	/// <summary>
	/// Bonus Game , 要求開啟 bonus game
	/// </summary>
	public void sendBonusOpen() {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 開啟 bonus game"); }

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_open_bonus);
		
		//=======================================
		// START : fake begin
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		if (IsTest) {
			// In test mode onBonusOpen is called locally instead of waiting for the server.
			cs_main.getInstance.getCs5Poker.onBonusOpen();
		}
		// START : fake begin
		//=======================================
	}
	
	/// <summary>
	/// Bonus Game , 要求 server 領取 bonus game 獎勵
	/// </summary>
	public void sendCollectBonusGame(double win_money) {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 領取 bonus game 獎勵 :" + cmd_close_bonus); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_close_bonus);
		// The bonus win amount follows the header as a double; in test mode nothing is sent and no
		// local handler runs.
		request.writeDouble(win_money);
		
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
	}

	/// <summary>
	/// 要求開啟 gamble
	/// </summary>
	public void sendGambleOpen() {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 開啟 gamble"); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_open_gamble);
		
		//=======================================
		// START : fake begin
		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		if (IsTest) {
			// In test mode onGambleOpen is called locally instead of waiting for the server.
			cs_main.getInstance.getCs5Poker.onGambleOpen();
		}
		// START : fake begin
		//=======================================
	}

	/// <summary>
	/// 要求 server 演算 Gamble 結果,送回給 client
	/// </summary>
	public void sendSelectGamble(int _index) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_select_gamble);

		if (GameConfig.DEBUG) { Debug.Log("GAMBLE SELECT: " + _index); }

		// The chosen gamble index is written as one byte after the header.
		request.writeByte(_index);

		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
		
		if (IsTest) {
			// In test mode onGambleResult is called locally instead of waiting for the server's
			// result.
			cs_main.getInstance.getCs5Poker.onGambleResult();
		}
	}

	/// <summary>
	/// Gamble 結束領錢
	/// </summary>
	public void sendGambleGet(double fGetMoney) {
		// The packet carries only the header; in test mode nothing is sent.
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_close_gamble);

		if (!IsTest) {
			TcpNet.cs_net_agent.getInstance.send(request);
		}
	}

	/// <summary>
	///  client 隱藏倍率時, 向 server 要求 完整顯示倍率 (rainbow 機器)
	/// </summary>
	/// <param name="sStrCommand">指令字串.</param>
	public void sendStrCommand(string sStrCommand)
	{
		TcpNet.FlashRequestWithStr _send_data = this.initGamePacket(cmd_send_str_command);
		// The command string follows the header, and this request is sent even when IsTest is set.
		_send_data.writeString(sStrCommand);
		TcpNet.cs_net_agent.getInstance.send(_send_data);
	}

	/// <summary>
	/// 要求開始展示牌局
	/// </summary>
	public void sendDisplayBegin() {
		// Sends no packet; it only calls onDisplayBegin on the local game object.
		cs_main.getInstance.getCs5Poker.onDisplayBegin();
	}
}

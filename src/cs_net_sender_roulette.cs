/*
 * Builds roulette requests on egame protocol 18 with event byte 5, each starting with
 * initGamePacket's event byte and command short. There is a fixed test packet, a generic action, a
 * bet on one area and a chip exchange, and each is sent through cs_net_agent.
 */
using UnityEngine;

public class cs_net_sender_roulette {

	//
	// 試玩 遊戲本身 的 Sender 模組
	//

	private const uint protocol_egame = 18;
	private const int ev_egame_roulette = 5;

	private const int cmd_test = 1;
	private const int cmd_action = 2;
	private const int cmd_bet = 3;
	private const int cmd_exchange = 4;
	
	private static cs_net_sender_roulette _instance;
	public cs_net_sender_roulette() {}
	public static cs_net_sender_roulette getInstance {
		get {
			if(_instance == null) {
				_instance = new cs_net_sender_roulette();
			}
			return _instance;
		}
	}
	
	public TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type) {
		
		TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr(protocol_egame);
		request.writeByte(ev_egame_roulette);		
		request.writeShort(protocol_game_type);
		
		return request;
	}
	
	public void SendTest() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_test);
		// Sends fixed values in short, string, byte, string order, which exercises both
		// writeString and the numeric writers in one packet.
		request.writeShort(12345);
		request.writeString("Test String A");
		request.writeByte(123);
		request.writeString("Test String B");
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	/// <summary>
	/// 要求執行動作
	/// </summary>
	public void SendAction(int nType, int nValueA, int nValueB) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_action);
		// Action type as a short, then the two values as ints.
		request.writeShort(nType);
		request.writeInt(nValueA);
		request.writeInt(nValueB);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	/// <summary>
	/// 要求下注
	/// </summary>
	public void SendBet(uint dwAreaID, uint nValue) {
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_bet);
		
		// The area ID is narrowed to int and written as one byte, while the bet amount goes out as
		// a full dword.
		request.writeByte((int)dwAreaID);
		request.writeDword(nValue);
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	/// <summary>
	/// 要求兌換籌碼
	/// </summary>
	public void SendChipExchange(double nExchangeValue, int nType, double dfValueA, double dfValueB) {
		
		// Zero or negative exchange values are dropped without sending.
		if (nExchangeValue <= 0) {
			return;
		}
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_exchange);
		// The amount and the two extra values are doubles and the type is an int, in this order.
		request.writeDouble(nExchangeValue);
		request.writeInt(nType);
		request.writeDouble(dfValueA);
		request.writeDouble(dfValueB);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
}

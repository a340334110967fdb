/*
 * Sends requests for the pachi slot game over egame protocol 18 with event byte 12. Sitting down
 * is sent as a special action: command 1 carrying the SitDown action code, the seat and a zero
 * int, the same short-int-int layout that sendAction uses for other codes. Spin and leave have
 * their own commands. MarioBossSendType names the action code for asking the next state after a
 * bonus.
 */
using UnityEngine;
using FishExecManager;

public class cs_net_sender_pachiSlot {
	
	//
	// 馬到成功 的 Sender 模組
	//

	private const uint protocol_egame = 18;
	private const int ev_egame_pachi_slot = 12;

	/// <summary>
	/// cmd_pachi_open and cmd_pachi_action share the value 1, so SendTrySitDown and sendAction go
	/// out under the same command.
	/// </summary>
	private const int cmd_pachi_open = 1;
	private const int cmd_pachi_action = 1;
	private const int s2c_egame_pachi_slot_go_spin = 2;
	private const int cmd_took_leave = 4;
	
	private static cs_net_sender_pachiSlot _instance;
	public cs_net_sender_pachiSlot() {}
	public static cs_net_sender_pachiSlot getInstance {
		get {
			if(_instance == null) {
				_instance = new cs_net_sender_pachiSlot();
			}
			return _instance;
		}
	}
	
	public TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type) {
		
		TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr(protocol_egame);
		request.writeByte(ev_egame_pachi_slot);		
		request.writeShort(protocol_game_type);
		
		return request;
	}

	public void SendTrySitDown(int cSeat) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_pachi_open);
		
		// The SitDown code comes from FishExecManager's eSpecialAction and is written as a short
		// ahead of the seat.
		int uParam1 = (int)eSpecialAction.SitDown;
		request.writeShort(uParam1);
		request.writeInt(cSeat);
		request.writeInt(0);
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	public void SendTryStandUp() {
		// Leaving sends only the header under command 4.
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_took_leave);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	//===================================================================================
	
	//
	// 要求執行特殊動作
	//
	public void sendAction(int type, int valueA, int valueB) {
		
		if (GameConfig.DEBUG) { Debug.Log("要求 server 執行動作 :" + type); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_pachi_action);
		
		// Action type as a short, then the two values as ints; this layout is the one
		// SendTrySitDown also uses.
		request.writeShort(type);
		request.writeInt(valueA);
		request.writeInt(valueB);
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	/// <summary>
	/// Sends the spin.
	/// </summary>
	/// <param name="play_bet">Play bet.</param>
	/// <param name="by_auto_spin">If set to <c>true</c> by auto spin.</param>
	public void sendSpin(int play_bet, bool by_auto_spin, int bet_mul = 3) {
		
		if (GameConfig.DEBUG) { Debug.Log("要求 server 執行 Spin :" + s2c_egame_pachi_slot_go_spin); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(s2c_egame_pachi_slot_go_spin);
		
		// The bet goes out as an unsigned dword and the auto flag as byte 1 or 0 through
		// Convert.ToInt32.
		request.writeDword((uint)play_bet);
		request.writeByte(System.Convert.ToInt32(by_auto_spin));
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	// Special actions sent with sendAction: after a bonus the client asks for the next state.
	public enum MarioBossSendType {
		/// <summary>
		/// Aliases DefPachiSlot's request-next-state action code, for passing as sendAction's type.
		/// </summary>
		CS_MARIOBOSS_SLOTGAME_END_REQ = DefPachiSlot.PACHISLOT_ACT_TYPE_REQUEST_NEXT_STATE,
	}
}

/*
 * Builds the classic slot machines' requests on egame protocol 18. The event byte is not fixed
 * here: initGamePacket writes the static _gameID, so setGameID must hold the right machine before
 * any request is built, and a change applies to every caller. Spins come as a normal command and a
 * fast-spin command. The bonus flow has collect, play-info and leave requests, and there are also
 * a free-spin result and a single-column stop. Each is sent through cs_net_agent.
 */
using UnityEngine;

public class cs_net_sender_slots {

	//
	// 經典老虎機 的 Sender 模組
	// 實做特別注意: 老虎機本身包含 「免費試玩」 、 「付費連線 + 試玩」兩個版本
	//   -> 兩種版本都要實作用這個物件實做 (避免兩個地方實做有所不一)
	//

	private const uint protocol_egame = 18;

	/// <summary>
	/// Command shorts written after the game ID byte; value 8 is not defined here.
	/// </summary>
	private const int cmd_special_action = 1;
	private const int cmd_spin = 2;
	private const int cmd_close_bonus = 3;
	private const int cmd_leave_bonus = 4;
	private const int cmd_sendBonusPlayInfo = 5;
	private const int cmd_stop_column = 6;
	private const int cmd_spin__9xfastspin = 7;
	private const int cmd_send_freeSpin_result_data = 9;

	// Action codes of sendAction that other screens name; a finished jackpot show asks for the next state.
	public static class eNetCmdType {
		/// <summary>
		/// Aliases DefSlot's request-next-state code, passed as sendAction's type.
		/// </summary>
		public const int COMMAND_TYPE_COMPLETE = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE;
	}

	/// <summary>
	/// Static, so it is shared by all instances; it defaults to 3 until setGameID assigns another
	/// value.
	/// </summary>
	private static int _gameID = 3;
	public int setGameID {
		set { _gameID = value; }
		get { return _gameID; }
	}
	
	private static cs_net_sender_slots _instance;
	public cs_net_sender_slots() {}
	public static cs_net_sender_slots getInstance {
		get {
			if(_instance == null) {
				_instance = new cs_net_sender_slots();
			}
			return _instance;
		}
	}

	public TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type) {
		
		TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr(protocol_egame);
		// The game ID byte takes the place that a fixed event constant holds in the other senders.
		request.writeByte(_gameID);		
		request.writeShort(protocol_game_type);
		
		return request;
	}

	//
	// 要求執行特殊動作
	//
	public void sendAction(int type, int valueA, int valueB) {
		
		if (GameConfig.DEBUG) { Debug.Log("要求 server 執行動作 :" + type); }

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_special_action);

		// Action type as a short, then the two values as ints.
		request.writeShort(type);
		request.writeInt(valueA);
		request.writeInt(valueB);	

		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// Sends the spin.
	/// </summary>
	/// <param name="play_line">Play line.</param>
	/// <param name="play_bet">Play bet.</param>
	/// <param name="by_auto_spin">If set to <c>true</c> by auto spin.</param>
	public void sendSpin(int play_line, int play_bet, int bet_mul, bool by_auto_spin) {

		if (GameConfig.DEBUG) { Debug.Log("求 server 執行 Spin :" + cmd_spin); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_spin);

		// Field order: line count byte, bet as unsigned dword, multiplier byte, auto flag byte 1
		// or 0.
		request.writeByte(play_line);
		request.writeDword((uint)play_bet);
		request.writeByte(bet_mul);
		request.writeByte(System.Convert.ToInt32(by_auto_spin));

		TcpNet.cs_net_agent.getInstance.send(request);
	}

	public void sendSpin(int play_line, int play_bet, int bet_mul, bool by_auto_spin, bool fastspin) {
		
		if (GameConfig.DEBUG) { Debug.Log("求 server 執行 Spin :" + cmd_spin__9xfastspin); }
		
		// Uses command 7 instead of the normal spin command, and appends a fast-spin flag byte
		// after the auto flag.
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_spin__9xfastspin);
		
		request.writeByte(play_line);
		request.writeDword((uint)play_bet);
		request.writeByte(bet_mul);
		request.writeByte(System.Convert.ToInt32(by_auto_spin));
		request.writeByte(System.Convert.ToInt32(fastspin));
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// Bonuses the game, 要求 server 領取 bonus game 獎勵
	/// </summary>
	/// <param name="win_money">Win money.</param>
	public void sendCollectBonusGame(double win_money) {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 領取 bonus game 獎勵 :" + cmd_close_bonus); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_close_bonus);
		// The collected amount is written as a double after the header.
		request.writeDouble(win_money);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
//================================================
	public void sendBonusPlayInfo(int paramA, double paramB, double paramC) {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 傳送 bonus game 過程資料 :" + cmd_sendBonusPlayInfo); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_sendBonusPlayInfo);

		// paramA is written as an int, followed by paramB and paramC as doubles.
		request.writeInt(paramA);
		request.writeDouble(paramB);
		request.writeDouble(paramC);

		TcpNet.cs_net_agent.getInstance.send(request);
	}
//================================================	
	public void sendLeaveBonusGame(double win_money) {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 離開 bonus game :" + cmd_leave_bonus); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_leave_bonus);
		// The amount is sent on leaving the bonus, using the same double layout as the collect
		// request.
		request.writeDouble(win_money);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
//=============
	public void sendFreeSpinGameResult(ScatterGameResult gameResult) {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 傳送 free spin game 結果資料 :" + cmd_send_freeSpin_result_data); }

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_send_freeSpin_result_data);

		// Spin count and multiplier are each written as one byte.
		request.writeByte(gameResult.spinTimes);
		request.writeByte(gameResult.multiplier);

		TcpNet.cs_net_agent.getInstance.send(request);
	}

//===
	/// <summary>
	/// Sends the chip exchange.
	/// 目前用不到, 不送出封包
	/// </summary>
	public void sendChipExchange(double nExchangeValue, int nType, double dfValueA, double dfValueB) {
		
		if (nExchangeValue <= 0) {
			return;
		}
    }

	public void sendStopColumn(int column) {
		if (GameConfig.DEBUG) { Debug.Log("通知 server 9軸 停止單一column :" + cmd_stop_column); }
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_stop_column);
		// The column index is written as an int.
		request.writeInt(column);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
}

/*
 * Builds the plumber slot game's requests on egame protocol 18 with event byte 7. Each method
 * starts from initGamePacket's event byte and command short, appends its fields in a fixed order
 * and sends the packet through cs_net_agent. The init and stand requests carry no payload and the
 * sit request carries a seat byte. The spin carries the total bet, nine per-line values and an
 * auto flag. The gamble steps carry the selected item and money amounts as doubles.
 */
using UnityEngine;

public class cs_net_sender_mario {

	//
	// 快樂水管工 的 Sender 模組
	//

	private const uint protocol_egame = 18;
	private const int ev_egame_mario = 7;

	private const int cmd_mario_init_info = 1;
	private const int cmd_mario_sit_down = 2;
	private const int cmd_mario_stand_up = 3;
	private const int cmd_mario_spin = 4;
	private const int cmd_mario_spin_end = 5;
	private const int cmd_mario_gamble_open = 6;
	private const int cmd_mario_gamble_select = 7;
	private const int cmd_mario_gamble_get = 8;
	private const int cmd_mario_gamble_end = 9;
	private const int cmd_mario_bigwin_end = 10;
	private const int cmd_mario_buy_bet = 11;

	private static cs_net_sender_mario _instance;
	public cs_net_sender_mario() {}
	public static cs_net_sender_mario getInstance {
		get {
			if(_instance == null) {
				_instance = new cs_net_sender_mario();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Writes protocol 18, the mario event byte and the command short that every request below
	/// begins with.
	/// </summary>
	public TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type) {
				
		TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr(protocol_egame);
		request.writeByte(ev_egame_mario);		
		request.writeShort(protocol_game_type);

		return request;
	}

	/// <summary>
	/// 初始化遊戲, 要求技台資料
	/// </summary>
	public void SendReqInitInfo() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_init_info);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// 嘗試入座
	/// </summary>
	/// <param name="cSeat">C seat.</param>
	public void SendTrySitDown(int cSeat) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_sit_down);
		// The seat number is written as a single byte.
		request.writeByte(cSeat);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// 嘗試離座
	/// </summary>
	public void SendTryStandUp() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_stand_up);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// 開始 base Game
	/// </summary>
	public void SendSpin(cs_mario_bet_data sBetData, bool bIsAutoSpin) {

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_spin);
		
		// The total bet goes out as an unsigned dword, followed by exactly nine per-line bytes.
		request.writeDword((uint)sBetData.BetNow);

		for (int i = 0; i < 9; i++) {

			int _setNow = sBetData.GetBetValue(i);
			// Each line value is capped at 9 before sending, so 12 goes out as 9; values below 9,
			// negatives included, pass unchanged.
			if (_setNow > 9) {
				_setNow = 9;
			}

			request.writeByte(_setNow);
		}

		// The auto-spin flag is the last byte: 1 when automatic, 0 otherwise.
		if (bIsAutoSpin) {
			request.writeByte(1);
		}
		else {
			request.writeByte(0);
		}

		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// Spin結束動作(亂數)
	/// </summary>
	/// <param name="nStopIndex">亂數(0,1,2)</param>
	public void SendSpinEnd(int nStopIndex, int nOddsL, int nOddsR) {

		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_spin_end);
		
		// Three bytes in order: the stop index, the left odds and the right odds.
		request.writeByte(nStopIndex);
		request.writeByte(nOddsL);
		request.writeByte(nOddsR);
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// Gamble遊戲開啟
	/// </summary>
	public void SendGambleOpen() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_gamble_open);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// Gamble選擇一個
	/// </summary>
	/// <param name="cSelectItem">C select item.</param>
	/// <param name="fGetMoney">F get money.</param>
	public void SendGambleSelect(int cSelectItem, double fGetMoney) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_gamble_select);
		request.writeByte(cSelectItem);
		// The select request carries the chosen item byte and the money amount as a double.
		request.writeDouble(fGetMoney);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// Gamble結束領錢
	/// </summary>
	/// <param name="fGetMoney">F get money.</param>
	public void SendGambleGet(double fGetMoney) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_gamble_get);
		// The collected amount is written as a double after the header.
		request.writeDouble(fGetMoney);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// Gamble結束
	/// </summary>
	public void SendGambleEnd() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_gamble_end);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// BigWin結束
	/// </summary>
	public void SendBigWinEnd() {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_bigwin_end);
		TcpNet.cs_net_agent.getInstance.send(request);
	}

	/// <summary>
	/// 購買下注
	/// </summary>
	public void SendBuyBet(int nItemID) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_mario_buy_bet);
		// The item ID is written as an int, not a byte.
		request.writeInt(nItemID);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
}

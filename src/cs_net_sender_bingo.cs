/*
 * Sends the bingo game's client actions. Each action has its own top-level protocol number, from
 * 58 to 66, and has no game-event or command header. A method creates the packet directly from its
 * protocol constant, appends its fields and sends it through cs_net_agent. A single lazily created
 * instance is shared through getInstance.
 */
using UnityEngine;

public class cs_net_sender_bingo {

	/// <summary>
	/// Each constant here is the packet type itself, not a command under a shared protocol.
	/// </summary>
	private const uint protocol_bingo_action_request = 58;
	private const uint protocol_bingo_action_buy = 59;
	private const uint protocol_bingo_action_buy_cancel = 60;
	private const uint protocol_bingo_action_hit = 61;
	private const uint protocol_bingo_action_bingo = 62;
	private const uint protocol_bingo_action_item_info_request = 63;
	private const uint protocol_bingo_action_buy_item = 64;
	private const uint protocol_bingo_action_use_item = 65;
	private const uint protocol_bingo_action_ingame_exit = 66;

	/// <summary>
	/// Created on the first getInstance read and reused afterwards.
	/// </summary>
	private static cs_net_sender_bingo _instance;
	public cs_net_sender_bingo() {}
	public static cs_net_sender_bingo getInstance {
		get {
			if(_instance == null) {
				_instance = new cs_net_sender_bingo();
			}
			return _instance;
		}
	}

	/// <summary>
	/// A generic request with two fields, type and value, each written as one byte.
	/// </summary>
	public void SendBingoRequest(int nType, int nValueA)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_request);
		send_data.writeByte(nType);
		send_data.writeByte(nValueA);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 買卡片
	/// </summary>
	public void SendBingoBuy(int nType, int nValueA, int nAuto)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_buy);
		// The buy request begins with a byte taken from the player's GET_LOCALE_TEMPO value, ahead
		// of the card fields; no other bingo request carries this prefix.
		send_data.writeByte(cs_player_self_data.getInstance.GET_LOCALE_TEMPO());
		send_data.writeByte(nType);
		send_data.writeByte(nValueA);
		// nAuto is the last byte, after the type and value bytes.
		send_data.writeByte(nAuto);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 取消 打手動卡
	/// </summary>
	public void SendBingoBuyCancel(int nType)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_buy_cancel);
		// Only the card type is sent, as one byte.
		send_data.writeByte(nType);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 打號碼
	/// </summary>
	public void SendBingoHitNumber(int nGroupID, double CardID, int nIndex, int nState)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_hit);
		send_data.writeByte(nGroupID);
		// The card ID travels as a double between the group byte and the index byte; the server
		// reads the fields in this order.
		send_data.writeDouble(CardID);
		send_data.writeByte(nIndex);
		send_data.writeByte(nState);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 出現Bingo
	/// </summary>
	public void SendBingoHitBingo(int nGroupID, double nCardID, int nBingoID)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_bingo);
		// Same group, card ID and trailing byte layout as the hit request, with the bingo ID in
		// place of the index and state.
		send_data.writeByte(nGroupID);
		send_data.writeDouble(nCardID);
		send_data.writeByte(nBingoID);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}
	
	/// <summary>
	/// 要求道具資料
	/// </summary>
	public void SendBingoItemInfoRequset(int nType)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_item_info_request);
		// The server reads this type byte to decide what kind of item data to return.
		send_data.writeByte(nType);		//1: 更新資料
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 買道具
	/// </summary>
	public void SendBingoBuyItem(int nBuyID, int nNumbers)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_buy_item);
		send_data.writeByte(nBuyID);
		// The purchase quantity is written as a single byte after the item ID.
		send_data.writeByte(nNumbers);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 使用道具
	/// </summary>
	public void SendBingoUseItem(int nGroupID, int nItemType)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_use_item);
		send_data.writeByte(nGroupID);
		// The group byte comes first, then the item type byte.
		send_data.writeByte(nItemType);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 要求道具索引
	/// </summary>
	public void SendBingoItemIndexRequest(int nGroupID)
	{
		// Reuses the use-item protocol with the item type fixed at 0, so the server tells an index
		// request from an item use only by that second byte.
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_use_item);
		send_data.writeByte(nGroupID);
		send_data.writeByte(0);	//0: 索引請求
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}

	/// <summary>
	/// 遊戲離開
	/// </summary>
	public void SendBingoInGameExit(int nGroupID)
	{
		TcpNet.FlashRequestWithStr send_data = new TcpNet.FlashRequestWithStr(protocol_bingo_action_ingame_exit);
		// Only the group ID is sent, as one byte.
		send_data.writeByte(nGroupID);
		TcpNet.cs_net_agent.getInstance.send(send_data);
	}
}

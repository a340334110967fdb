/*
 * Sends gift-system requests under protocol 26. initGiftPacket writes the protocol and a command
 * short, with no game event byte. The methods on top of it query the gift list, accept or reject a
 * received gift, and send a gift to a list of recipients, each passing the finished packet to
 * cs_net_agent.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_net_sender_gift {

	//
	// 禮物系統 Sender
	//

	private const uint protocol_sys_gift = 26;

	private const int cmd_gift_query = 1;
	private const int cmd_gift_handle = 2;
	private const int cmd_gift_send = 3;

	// sendCmdGiftHandle's handle type: accept, refuse.
	public const int GIFT_HANDLE_YES = cs_gift_def.GIFTHANDLE_ACCEPT;
	public const int GIFT_HANDLE_NO = cs_gift_def.GIFTHANDLE_REJECT;

	private static cs_net_sender_gift _instance;
	public cs_net_sender_gift() {}
	public static cs_net_sender_gift getInstance {
		get {
			if(_instance == null) {
				_instance = new cs_net_sender_gift();
			}
			return _instance;
		}
	}

	public TcpNet.FlashRequestWithStr initGiftPacket(int protocol_gift_type) {

		TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr(protocol_sys_gift);
		// The gift command short follows the protocol directly.
		request.writeShort(protocol_gift_type);

		return request;
	}
	
	//
	// 禮物資料請求
	//
	public void sendCmdQueryGift() {
		
		TcpNet.FlashRequestWithStr request = this.initGiftPacket(cmd_gift_query);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	//
	// 發送禮物  - 業權方規格
	//
	public void sendCmdGiftSend(cs_gift_data giftData, List<cs_web_UID_info> vRecipients) {
		
		int nRecipients = vRecipients.Count;
		// An empty recipient list sends nothing at all.
		if (nRecipients <= 0) {
			return;
		}
		TcpNet.FlashRequestWithStr request = this.initGiftPacket(cmd_gift_send);
		
		request.writeShort((int)giftData.reasonParam);
		request.writeShort((int)giftData.shopID);
		request.writeShort((int)giftData.proto);
		request.writeShort((int)giftData.count);
		// After the four gift fields come a zero double, a zero short and 400 zero bytes; they
		// keep the fixed layout the server reads before the recipient count.
		request.writeDouble(0);
		request.writeShort(0);
		
		for (int i = 0; i < 400; i++) {
			request.writeByte(0);
		}
		
		// The recipient count short comes before the entries. Each entry is the web type short and
		// the UID string, plus the account ID dword only when GameConfig.INDEPENDENT_FRIENDS is
		// set, so the server must read the same layout.
		request.writeShort(nRecipients);
		for (int i = 0; i < nRecipients; i++) {
			
			request.writeShort(vRecipients[i].login_web_type);
			request.writeString(vRecipients[i].login_web_UID);

			if (GameConfig.INDEPENDENT_FRIENDS) {
				request.writeDword(vRecipients[i].acc_id);
			}
		}
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	//
	// 交易處理: 包含接受(nHandleType=0)、拒絕(nHandleType=1)
	//
	public void sendCmdGiftHandle(double nGiftID, int wHandleType, int wReason) {
		
		TcpNet.FlashRequestWithStr request = this.initGiftPacket(cmd_gift_handle);
		
		// The gift ID is written as a double, followed by the handle type and reason as shorts.
		request.writeDouble(nGiftID);
		request.writeShort(wHandleType);
		request.writeShort(wReason);
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}
}

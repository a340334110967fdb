/*
 * Builds blackjack requests under the shared egame protocol with event byte 4, using
 * initGamePacket's event byte and command short as the header. sendActive sends a generic action.
 * sendRebet sends a re-buy with per-seat amounts, and sendGmActive sends a full card table. Each
 * method sends through cs_net_agent.
 */
using UnityEngine;

public class cs_net_sender_blackjack {
	
	//
	// 二十一點 的 Sender 模組
	//

	private const uint protocol_egame = 18;
	private const int ev_egame_blackjack = 4;

	private const int block_bet_request = 1;
	private const int cmd_rebet = 3;
	private const int cmd_GMBjValue = 4;

	private static cs_net_sender_blackjack _instance;
	public cs_net_sender_blackjack() {}
	public static cs_net_sender_blackjack getInstance {
		get {
			if(_instance == null) {
				_instance = new cs_net_sender_blackjack();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Writes protocol 18, the blackjack event byte and the command short; callers append their
	/// fields after it.
	/// </summary>
	public TcpNet.FlashRequestWithStr initGamePacket(int protocol_game_type) {
		
		TcpNet.FlashRequestWithStr request = new TcpNet.FlashRequestWithStr(protocol_egame);
		request.writeByte(ev_egame_blackjack);		
		request.writeShort(protocol_game_type);
		
		return request;
	}
	
	public void sendActive(int nType, int nValueA, int nValueB) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(block_bet_request);
		// The action type is written as a short and the two values as ints.
		request.writeShort(nType);
		request.writeInt(nValueA);
		request.writeInt(nValueB);
		TcpNet.cs_net_agent.getInstance.send(request);
	}
	

	public void sendRebet(double dfExchangeValue, int userSeatNum, double[] rebetBet,double[] rebetAnyPair, int bWithDeal) {
		
		// A negative exchange value drops the request without sending; zero is still sent.
		if (dfExchangeValue < 0) {
			return;
		}
		
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_rebet);
		request.writeDouble(dfExchangeValue);
		
		//重買免BET
		for (int i = 0; i < userSeatNum; i++)
		{
			request.writeDouble(rebetBet[i]);
		}
		//重買免ANYPAIR
		for (int i = 0; i < userSeatNum; i++)
		{
			request.writeDouble(rebetAnyPair[i]);
		}

		request.writeByte(bWithDeal);

		TcpNet.cs_net_agent.getInstance.send(request);
	}
	
	public void sendGmActive(int[,] cardData) {
		TcpNet.FlashRequestWithStr request = this.initGamePacket(cmd_GMBjValue);
		
		Debug.Log ("=======cmd_GMBjValue=====");
		
		// Writes the table row by row, 6 rows of 19 (0x13) shorts, 114 shorts in all, so cardData
		// must be at least 6 by 19.
		for(int f = 0 ; f < 0x06 ; f++){
			
			for(int s=0;s<0x013;s++)
			{
				request.writeShort(cardData[f,s]);
			} 
			
		}
		
		TcpNet.cs_net_agent.getInstance.send(request);
	}
}

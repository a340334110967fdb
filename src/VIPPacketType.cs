using UnityEngine;

// VIP特別パケットの種類
public enum VIPPacketType{
	/// <summary>
	/// Values start at 1, so 0 does not name a packet type.
	/// </summary>
	VIP_PACKET_TYPE_NORMAL	= 1,	// 通常の特別パケット
	VIP_PACKET_TYPE_REEL_CHANGE = 2,// リール変更パケット
}

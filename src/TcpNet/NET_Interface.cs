/*
 * Declares two callback interfaces: INetEvent for connection events and received data, and
 * INetReceiver for server connect, close, error and typed network events.
 */
using System.Net.Sockets;

namespace TcpNet {
	public interface INetEvent {
		void onConnected();
		void PostConnect();
		void onFirstPacket();
		void onClose();
		void onError(string error_msg);
		void onData(FlashResponseBase r);
	}

	public interface INetReceiver {
		void onSvrConnectSuccess();
		void onSvrConnectClose(bool is_client_drive);
		void onSvrConnectError(string error_msg);

		void onSvrNetEvent(uint recv_type, FlashResponseBase prt);
		void ShowMessage(string sAddMessage);
	}
}

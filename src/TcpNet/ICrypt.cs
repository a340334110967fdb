/*
 * Key setting, encryption and decryption over byte arrays or streams, used by the socket for the
 * key exchange and by FlashPacket for frame payloads.
 */
using System.IO;

namespace TcpNet {
	public interface ICrypt {
		void setKey(MemoryStream buffer, uint offset, uint size);
		void setKey(byte[] buffer, uint offset, uint size);
		void encrypt(MemoryStream data,uint len);
		void encrypt(byte[] bData,uint len);
		void decrypt(MemoryStream data,uint len); 
		void decrypt(byte[] bData,uint len);
	}
}

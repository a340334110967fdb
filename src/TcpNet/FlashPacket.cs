/*
 * Converts between payloads and the wire frame, a 4-byte header followed by the payload, which may
 * be encrypted. The header holds the payload length XORed with PACKET_SIZE_MAGIC, then a copy of
 * the first payload byte and a crypted flag, each XORed with the low byte of the length. The
 * reading constructor uses these bytes to check a frame before exposing its payload through
 * GetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;

namespace TcpNet
{
	internal class FlashPacket
	{
        public const uint PACKET_FLAG_CRYPTED = 1;
        private MemoryStream _data = null;
        public  int m_ReciveSize = 0;

        public static int PACKET_HEAD_SIZE = 4;      //封包起始魔術鍵 和 長度
        public static uint PACKET_SIZE_MAGIC = 0x2358;      //封包起始魔術鍵 和 長度
        public static uint MSG_SIZE_XOR = 0x1357;      //封包起始魔術鍵 和 長度
        
		/// <summary>
		/// Example: 16 payload bytes whose first encrypted byte is 0xAB give the header 0x48, 0x23,
		/// 0xBB, 0x11.
		/// </summary>
		public FlashPacket(byte[] pDataBuf,ushort  dataSize,ICrypt enCrypt,out byte[] bytesTemp)
		{
			_data = new MemoryStream(pDataBuf, 0, dataSize);
			
			byte[] buff = _data.ToArray();
			int pSize = (int)_data.Length;
			
			// Encryption happens before the header is filled, so byte 2 carries the encrypted
			// first byte, which is what the reader compares before decrypting.
			if(enCrypt != null) enCrypt.encrypt(buff, (uint)pSize);
			
			bytesTemp = new byte[PACKET_HEAD_SIZE + pSize];
			buff.CopyTo(bytesTemp, PACKET_HEAD_SIZE);
			bytesTemp[0] = (byte)pSize;
			bytesTemp[1] = (byte)(pSize >> 8);
			
			bytesTemp[2] = bytesTemp[PACKET_HEAD_SIZE];
			
			bytesTemp[3] = 0;
			
			if(enCrypt != null)
			{
				bytesTemp[3] = (byte)PACKET_FLAG_CRYPTED;
			}
			
	        bytesTemp[0] ^= (byte)PACKET_SIZE_MAGIC;
	        bytesTemp[1] ^= (byte)(PACKET_SIZE_MAGIC >> 8);
			bytesTemp[2] ^= (byte)(pSize & 0xFF);
	        bytesTemp[3] ^= (byte)(pSize & 0xFF);
        }

	    private int _read_error_code = 0;
	    
	    /// <summary>
	    /// nReadBufSize is the count of valid bytes in pReadBuf and nStartIndex the frame's offset.
	    /// _read_error_code ends as 0 for a checked frame, 1 when the whole frame has not arrived
	    /// yet, and -2 for a zero length or a failed check.
	    /// </summary>
	    public FlashPacket( byte[] pReadBuf, int nReadBufSize,int nStartIndex, ICrypt deCrypt)
		{
            ushort nMessageSize = BitConverter.ToUInt16(pReadBuf, nStartIndex);
            byte bCmp1 =  pReadBuf[2 + nStartIndex];
            byte bCmp2 = pReadBuf[3 + nStartIndex];
            
            nMessageSize ^= (ushort)PACKET_SIZE_MAGIC;
            bCmp1 ^= (byte)(nMessageSize & 0xFF);
            bCmp2 ^= (byte)(nMessageSize & 0xFF);

            if (nMessageSize <= 0)
            {
                Debug.LogError("[Packet Error]: Packet size(" + nMessageSize + ")");
                _read_error_code = -2;
                return;
            }


            // Set before the completeness check, but GetPacketSize still returns 0 for an
            // incomplete frame because _data stays null.
            m_ReciveSize = nMessageSize + PACKET_HEAD_SIZE;

            if (nReadBufSize - nStartIndex < PACKET_HEAD_SIZE + nMessageSize)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("[Packet Log]: Packet size(" + nMessageSize + ")");
                }
                _read_error_code = 1;
                return;
            }

            int Index = nStartIndex + PACKET_HEAD_SIZE;
            _data = new MemoryStream(pReadBuf, Index, (int)nMessageSize);
        
            // Compares the received first payload byte with its header copy; decryption runs only
            // on a match with the flag bit set and a decrypt object given.
            if (pReadBuf[PACKET_HEAD_SIZE + nStartIndex] == bCmp1)
            {
                if ((bCmp2 & PACKET_FLAG_CRYPTED) != 0)
                {
                    if (deCrypt != null)
                    {
                        deCrypt.decrypt(_data, (uint)nMessageSize);
                    }

                }
            }
            else
            {
                Debug.LogError("[Packet Error]: " + pReadBuf[PACKET_HEAD_SIZE + nStartIndex] + " != " + bCmp1 + ", Packet check error.");
                _read_error_code = -2;
            }
		}
	   
	    public int GetReadErrorCode()
	    {
	        return _read_error_code;
	    }
	    public byte[] GetData()
	    {
	        if(_read_error_code == 0)
	            return _data.ToArray();
	        return null;
	    }
	    public int GetPacketSize()
	    {
	        if(_data != null) return m_ReciveSize;
	        return 0;
	    }
	    public int GetDataSize()
	    {
	        if(_data != null) return (int)_data.Length;
	        return 0;
	    }
	}
}

/*
 * Frames outgoing messages and unframes incoming bytes for a TCP connection whose actual socket
 * calls are left to subclasses through _Connect, Send, Receive and Available. Write queues a
 * payload and tries to flush it, while the subclass's Run calls HandleWrite and HandleRead. Read
 * bytes accumulate in _read_buffer, are cut into FlashPacket frames, queued in _read_packet and
 * handed one by one to _fnIncomingPacket. The first delivered payload is taken as the key for both
 * ICrypt objects; after that, payloads are wrapped in FlashResponseBase and passed to onData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Net.Sockets;

namespace TcpNet
{
	/** FlashSocket，使用ｃ＃實作之socket函示庫 */
	public abstract class AbstractSocket
	{
		/// <summary>
		/// Holds decoded payloads waiting for dispatch, in arrival order.
		/// </summary>
		protected FlashPacketBuffer _read_packet = new FlashPacketBuffer();
		protected byte[] _read_buffer = new byte[READ_BUF_SIZE];
		
		protected FlashPacketBuffer _write_packet = new FlashPacketBuffer();
		/// <summary>
		/// Framed bytes not yet accepted by Send, sized at twice MAX_PACKET_LEN plus one byte.
		/// </summary>
		protected byte[] _write_buffer = new byte[MAX_PACKET_LEN * 2 + 1];
		
		public delegate void fnIncomingPacket(byte[] pBuf, int nSize);

        /// <summary>
        /// Connection states written to state by the subclass's _Connect.
        /// </summary>
        public static readonly uint IDLE = 0;
        public static readonly uint CONNECTING = 1;
        public static readonly uint SUCCESS = 2;
        public static readonly uint FAIL = 3;

		/// <summary>
		/// Send and Receive report transient socket errors with these strings; the read and write
		/// paths treat them as "try later" rather than as failures.
		/// </summary>
		public static readonly string ALREADYINPROGRESS = "AlreadyInProgress";
		public static readonly string TRYAGAIN = "TryAgain";
        public static int READ_BUF_SIZE = 64 * 1024;
		public static int MAX_PACKET_LEN = 65000;
		
		public string host = "";
		public int port  = 0;
		public bool doneConnect = false;

        public uint state = IDLE;

        protected bool _bFirstPacket = false;
		protected int _read_offset  = 0;
		protected int _write_offset = 0;
		protected bool _stop_send = false;
		
		protected INetEvent _eventHandler = null;
		protected fnIncomingPacket _fnIncomingPacket = null;
		
		public ICrypt enCrypt
		{
			set { _encrypt = value; }
		}

		public ICrypt deCrypt
		{
			set { _decrypt = value; }
		}
		protected ICrypt _encrypt = null;
		protected ICrypt _decrypt = null;
	
		protected AbstractSocket(){}
		
		public AbstractSocket(INetEvent eventHandler)
		{
			_eventHandler = eventHandler;
			// Starts in key-exchange mode; waitKeyPacket swaps in pushIncomingPacket after the
			// first payload.
			this._fnIncomingPacket = waitKeyPacket;
		}

		public bool Connect(string ip, int port)
		{
			host = ip;
			this.port = port;
            doneConnect = false;
			_bFirstPacket = false;
            return _Connect(ip, port);
		}
	
		public abstract bool Run();
		
		public abstract void Close();
	
		protected abstract bool _Connect(string ip, int port);

		//等待公钥交换成功
		public void waitKeyPacket(byte[] buffer, int size)
		{
			// The first 4 bytes give the key length and the key bytes follow from offset 4; the
			// same key goes to both the encrypt and decrypt objects.
			uint key_size = BitConverter.ToUInt32(buffer, 0);

			if (_encrypt != null) _encrypt.setKey(buffer, 4, key_size);
			if (_decrypt != null) _decrypt.setKey(buffer, 4, key_size);

			// The handler is switched before onFirstPacket so any payload dispatched afterwards
			// goes to onData.
			_fnIncomingPacket = pushIncomingPacket;
			if (_eventHandler != null)
			{
				_eventHandler.onFirstPacket();
			}
		}

		public void pushIncomingPacket(byte[] buf, int size)
		{
			if (_eventHandler != null)
				_eventHandler.onData(new FlashResponseBase(ref buf, size));
		}
		
		public bool HaveFirstPacket()
		{
			return _bFirstPacket;
		}
	
		/// <summary>
		/// Drains every complete frame currently readable, dispatching after each batch; any
		/// negative result, including -1 for a closed connection, is reported through onError and
		/// returns false.
		/// </summary>
		protected bool HandleRead()
		{
			int response;
			
			while((response = collectResponese()) > 0)
			{
				reciveHandler();
			}
			
			if(response < 0)
			{
				if(_eventHandler!=null)
				_eventHandler.onError("[Socket Error]: couldn't read data(Responese =" + response + ")");
				return false;
			}
			
			return true;
		}
		
		protected abstract int Receive(byte[] buf, int offset, int size, out string error);
		
		private void reciveHandler()
		{
			int size = 0;
			byte[] packets;
			
			// The callback runs before the pop, so the payload stays at the front of the queue
			// while it is handled.
			while((packets = _read_packet.getTop(out size)) != null)
			{
				_fnIncomingPacket(packets, size);
				_read_packet.getPop();
			}
		}
		
		/// <summary>
		/// Returns the number of frames queued, 0 when nothing complete is available yet, -1 when
		/// Receive returns 0 (the peer closed) and -2 on a socket or frame error.
		/// </summary>
		private int collectResponese()
		{
			if(!Available()) return 0;
			// Reads only while the buffer has free space; a full buffer skips the read and just
			// parses what it already holds.
			if(READ_BUF_SIZE - _read_offset > 0)
			{
				string error;
				
				int len = Receive(_read_buffer, _read_offset, READ_BUF_SIZE - _read_offset, out error);
				if (len < 0)
				{
					if(error.Equals(ALREADYINPROGRESS) || error.Equals(TRYAGAIN))
					{
						Debug.LogError("socket read : "+ error);
						return 0;
					}
					else
					{
						if(_eventHandler!=null)
						_eventHandler.onError("[Socket error]: read(errno = " + error + ")");
						return  -2;
					}
				}
				
				if(len == 0)
				{
					
					return -1;
				}
				
				_read_offset += len;
			}
			
			
			int size_collected = 0;
			if(_read_offset < FlashPacket.PACKET_HEAD_SIZE)
			{
				return 0;
			}
			
			int packet_count = 0;
			// Strictly more than a header must remain, since FlashPacket rejects a frame with an
			// empty payload.
			while(_read_offset - size_collected > FlashPacket.PACKET_HEAD_SIZE)
			{
				FlashPacket pack = new FlashPacket(_read_buffer, _read_offset, size_collected, _decrypt);
				int error = pack.GetReadErrorCode();

				if(error < 0) 
				{
					if(_eventHandler!=null)
					_eventHandler.onError("[Socket Error]: couldn't read data(error_code=" + error + ")");
					return -2;
				}
                else if (error == 1)
                {
                    // Error code 1 means the last frame is only partly received; its bytes stay in
                    // the buffer for the next read.
                    break;
                }
				
				
				_bFirstPacket = true;
				
				byte[] data = pack.GetData();
				int data_size = data.Length;
				size_collected += pack.GetPacketSize();

				// The payload length comes from a 16-bit header field, so len equals data_size and
				// this body runs once per frame.
				do
				{
					if(_read_packet.put(data) == 0)
					{
						if(_eventHandler!=null)
						_eventHandler.onError("[Socket Error]: Queue full or out of resource");
						break;
					}
					
					packet_count++;
					ushort len = (ushort)data_size;
					data_size -= len;
				} while(data_size > 0);
			}
			
			if(size_collected > 0)
			{
				// Moves the unparsed tail to the front, e.g. 1000 bytes held with 900 parsed
				// leaves 100 bytes at offset 0 and _read_offset 100.
				int lefted = _read_offset - size_collected;
				if(lefted > 0)
				{
					byte[] tmp = new byte[lefted];
					Array.Copy(_read_buffer, size_collected, tmp, 0, lefted);
					Array.Copy(tmp, _read_buffer, lefted);
				}
				_read_offset -= size_collected;

				return packet_count;
			}
			return 0;
		}
		/// <summary>
		/// data is in SendPacket's layout, a 2-byte length followed by that many bytes; only the
		/// bytes after the length are queued, since framing adds its own header. Returns 0 when
		/// sending is stopped or the flush fails, else 1 even if bytes remain buffered.
		/// </summary>
		public int Write(byte[] data)
		{
			if(_stop_send)
			{
				Debug.Log("stop send is true.");
				return 0;
			}
            ushort len = BitConverter.ToUInt16(data, 0);
            byte[] sendData = new byte[len];

            Array.Copy(data, 2, sendData, 0, len);

            _write_packet.put(sendData);
			
			if(Write() == -1)
			{
				if(_eventHandler!=null)
				_eventHandler.onError("[Socket Error]: ");
				return 0;
			}
			
			return 1;
		}
	
		protected bool HandleWrite()
		{
			int response = Write();
			
			if(response == -1)
			{
				if(_eventHandler!=null)
				_eventHandler.onError("[Socket Error]: couldn't write data");
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Batches queued payloads into one frame appended to _write_buffer, then sends as much of
		/// the buffer as the socket accepts. Returns the bytes sent, 0 when nothing was sent or the
		/// error is transient, and -1 on any other send error.
		/// </summary>
		private int Write()
		{
			int size = 0;
			byte[] buf = _write_packet.getTop(out size);
			if(buf == null && _write_offset > 0) buf = _write_buffer;
			if(buf == null)	return 0;
			
			if(_write_offset + FlashPacket.PACKET_HEAD_SIZE < MAX_PACKET_LEN && !_write_packet.isEmpty())
			{
				byte[] tempBytes = new byte[MAX_PACKET_LEN + 1];
				int totalLen = 0;
				// Example with an empty buffer and queued payloads of 30000, 30000 and 10000
				// bytes: the first two fit (4 + 60000 < 65000), the third would reach 70004, so
				// one frame with 60000 payload bytes is built and 10000 stays queued.
				while(_write_offset + FlashPacket.PACKET_HEAD_SIZE + totalLen < MAX_PACKET_LEN)
				{
					if(_write_offset + FlashPacket.PACKET_HEAD_SIZE + totalLen + _write_packet.getLen() >= MAX_PACKET_LEN)
					{
						break;
					}
					int packetLen = 0;
					byte[] packet = _write_packet.getTop(out packetLen);
					
					if(packet == null)
					{
						break;
					}
					
					Array.Copy(packet, 0, tempBytes, totalLen, packetLen);
					_write_packet.getPop();
					totalLen += packetLen;
				}
				
				if(totalLen > 0)
				{
					byte[] inputCode;
					new FlashPacket(tempBytes, (ushort)totalLen, _encrypt, out inputCode);
					inputCode.CopyTo(_write_buffer, _write_offset);
					_write_offset += inputCode.Length;
				}
			}
			
			if(_write_offset > 0)
			{
                string error;
				int size_sent = Send(_write_buffer, 0, _write_offset, out error);
                
				if(!string.IsNullOrEmpty(error)) Debug.LogError("Send error: "+ error);
				if(size_sent < 0)
				{
					if(error.Equals(ALREADYINPROGRESS) || error.Equals(TRYAGAIN))
					{
						return 0;
					}
					else
						return -1;
				}
				else if(size_sent == 0)
				{
					return 0;
				}
				
				// After a partial send the unsent tail is moved to the front for the next call.
				int lefted = _write_offset - size_sent;
				if(lefted > 0)
				{
					byte[] tmp = new byte[lefted];
					Array.Copy(_write_buffer, size_sent, tmp, 0, lefted);
					Array.Copy(tmp, _write_buffer, lefted);
					_write_offset -= size_sent;
				}
				else
				{
					_write_offset = 0;
				}
				
				return size_sent;
			}
			return 0;
		}
		
		abstract protected bool Available();
		public abstract int Send(byte[] buf, int offset, int size, out string error);
	}
}

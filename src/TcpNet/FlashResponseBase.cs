/*
 * Reads typed values in sequence from one received payload held in a MemoryStream. The constructor
 * consumes the first two bytes as the message id returned by prt and GetPrtType, so later reads
 * start right after it. Integers and doubles are decoded with BitConverter, strings as UTF-8 or a
 * named encoding, and the readC_ methods wrap the basic readers behind CheckReadLength.
 */
using System.IO;
using System.Text;
using UnityEngine;
using System;

namespace TcpNet
{
	/** 封包格式 */
	public class FlashResponseBase
	{
		static public string charsetMultiByte = "utf-8";
		
		ushort _prt;
		MemoryStream _buffer;

		private uint _BufferLength;
		
		public FlashResponseBase() { }
		
		public FlashResponseBase(ref byte[] buf, int size)
		{
			_buffer = new MemoryStream(buf, 0, size);
			// Reading the id moves the stream position to 2, the same point resetReadPos returns
			// to.
			_prt = readUnsignedShort();
			// The stored length includes the two id bytes.
			this._BufferLength = (uint)this._buffer.Length;
		}

        public MemoryStream GetBuffer()
        {
            return _buffer;
        }

		public void resetReadPos()
		{
			_buffer.Seek(0, SeekOrigin.Begin);
			_buffer.ReadByte();
			_buffer.ReadByte();
		}

		public void dump()
		{
			uint begin = (uint)this._buffer.Position;
			uint end = (uint)this._buffer.Length ;
			for (uint i = begin; i < end; ++i)
			{}
			_buffer.Seek(begin, SeekOrigin.Begin);
		}

		public uint BufferLength
		{
			get { return this._BufferLength; }
		}

		public void reset()
		{
			this._prt= 0;
			this._buffer = null;
		}

		
		public ushort prt
		{
			get { return this._prt; }
		}

		public ushort GetPrtType()
		{
			return this._prt;
		}

		/// <summary>
		/// ReadByte gives 0 to 255, or -1 once the stream is exhausted; readUnsignedByte behaves
		/// the same.
		/// </summary>
		public int readByte()
		{
			return this._buffer.ReadByte();
		}
		
		public int readUnsignedByte()
		{
			return this._buffer.ReadByte();
		}
		public byte[] readByteArray(int len)
		{ 
			byte[] buffer = new byte[len];
			this._buffer.Read(buffer, 0, len);
			return buffer;
		}
		
		/// <summary>
		/// If fewer than len bytes remain, Read fills what it can and the rest of the array stays
		/// zero.
		/// </summary>
		private byte[] readUnsignedByteArray(int len)
		{
			byte[] buffer = new byte[len];
			this._buffer.Read(buffer, 0, len);
			return buffer;
		}

		public int readShort()
		{
			return BitConverter.ToInt16(readUnsignedByteArray(2), 0);
		}
		
		public ushort readUnsignedShort()
		{
			return BitConverter.ToUInt16(readUnsignedByteArray(2), 0);
		}
		
		public int readInt()
		{
			return BitConverter.ToInt32(this.readUnsignedByteArray(4), 0);
		}
		
		public uint readUint()
		{
			return (uint)BitConverter.ToUInt32(this.readUnsignedByteArray(4), 0);
		}
		
		public double readDouble()
		{
			return BitConverter.ToDouble(this.readUnsignedByteArray(8), 0);
		}
		
		/// <summary>
		/// Expects a 2-byte length prefix followed by that many UTF-8 bytes.
		/// </summary>
		public string readUTF()
        {
            int length = readUnsignedShort();
            return readUTFBytes(length);
        }
		
		public string readUTFBytes(int length)
		{
			byte[] buffer = this.readUnsignedByteArray(length);
			return Encoding.UTF8.GetString(buffer);
		}

        /// <summary>
        /// Stops at the first zero byte, e.g. bytes 41 42 00 43 decode as "AB"; all length bytes
        /// are consumed either way.
        /// </summary>
        public string readUTFBytesCheckZero(int length)
        {
            byte[] buffer = readUnsignedByteArray(length);

            for (int index = 0; index < buffer.Length; index++)
            {
                if (buffer[index] == 0)
                {
                    byte[] newBt = new byte[index];
                    Array.Copy(buffer, newBt, index);
                    return Encoding.UTF8.GetString(newBt);
                }
            }
            return Encoding.UTF8.GetString(buffer);
        }
		
		/// <summary>
		/// Every byte from the first zero onward is cleared before decoding and trailing zero
		/// characters are trimmed, so bytes 41 42 00 43 with length 4 yield "AB".
		/// </summary>
		public string readMultiByte(int length, string charSet)
		{
			byte[] buffer = this.readUnsignedByteArray(length);
			 
			int charLen = 0;
			for (; charLen < length; charLen++)
			{
				if (buffer[charLen] == 0) break;
			}
			for (; charLen < length; charLen++)
			{
				//while reading "utf-8" charset message. I found that the data will become corrupted. 
				//after reading character from fixed-string buffer,
				//the content will become weird
				//This is the easiest & simplest way to workaround this problem
				 buffer[charLen] = 0;
			}

            string tempStr = Encoding.GetEncoding(charSet).GetString(buffer).TrimEnd('\0');

			return tempStr;
			
		}

		/// <summary>
		/// Returns true in every case, so the readC_ wrappers always go on to the underlying read.
		/// </summary>
		private bool CheckReadLength(int nSize)
		{
			if((this._buffer.Position + nSize) > this._BufferLength)
			{
			}
			return true;
        }

		//---------------------------------------
		// C_DWORD
		//---------------------------------------
		public uint readC_DWORD()
		{
			if (!CheckReadLength(4))
			{
				return 0;
			}
			
			return this.readUint();
		}
		//---------------------------------------
		// C_String
		//---------------------------------------
		public int readC_StringLen()
	    {
			if (!CheckReadLength(2))
			{
				return 0;
			}
			
			return this.readUnsignedShort();
	    }
	    /// <summary>
	    /// Returns null for a length of 0 or less; otherwise decodes with charsetMultiByte.
	    /// </summary>
	    public string readC_String(int length)
	    {
		    if (length > 0) {
				
				if (!CheckReadLength(length))
				{
					return null;
				}
				return this.readMultiByte(length, charsetMultiByte );
			}
			return null;
	    }
	    //---------------------------------------
		// C_BYTE
		//---------------------------------------
		public int readC_BYTE()
		{
			if (!CheckReadLength(1))
			{
				return 0;
			}
				
			return this.readUnsignedByte();
		}
		//---------------------------------------
		// C_char
		//---------------------------------------
		public int readC_char()
		{
			if (!CheckReadLength(1))
			{
				return 0;
			}
				
			return this.readByte();
		}
		//---------------------------------------
		// C_int
		//---------------------------------------
		public int readC_int()
		{
			if (!CheckReadLength(4))
			{
				return 0;
			}
				
			return this.readInt();
		}
		//---------------------------------------
		// C_DWORDLONG
		//-------------------------------------
		public long readC_DWORDLONG()
		{
			if (!this.CheckReadLength(8))
			{
				return 0;
			}
			
			byte[] bt = this.readUnsignedByteArray(8);			
			return BitConverter.ToInt64(bt, 0);
		}
		//---------------------------------------
		// C_WORD
		//------------------------------------------
		public int readC_WORD()
		{
			if (!this.CheckReadLength(2))
			{
				return 0;
			}
			
			return this.readUnsignedShort();
		}

		/// <summary>
		/// Reads a 2-byte length then the string; a zero length gives an empty string instead of
		/// the null that readC_String would return.
		/// </summary>
		public static string readString(FlashResponseBase prt)
		{ int length = 0;
		length = prt.readC_StringLen();
		if( length != 0)
			return prt.readC_String(length);
		return string.Empty;
		}

	}
}

/*
 * Builds binary request packets in a MemoryStream. The base class appends bytes, shorts, ints,
 * doubles and strings in BitConverter's platform byte order, can patch bytes already written, and
 * getSendBytesArray puts a two-byte length in front of the body. The derived class starts the body
 * with a two-byte command and a status byte. It records each string as a four-byte index and keeps
 * the text aside. getPacketData then appends a length table and the zero-terminated string data,
 * and stores the string count in the status byte.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using System;

namespace TcpNet
{
	public class FlashRequestBase
	{
		private MemoryStream _buffer ;
		public FlashRequestBase()
		{
			_buffer = new MemoryStream();
		}

		/// <summary>
		/// Empty hook that does not clear _buffer, so derived overrides reset only their own state.
		/// </summary>
		public virtual void reset()
		{
		}

		public MemoryStream getConstBuffer()
		{
			return _buffer;
		}
		//組出完整的封包byte[] 前兩bytes是封包長度
		public byte[] getSendBytesArray( )
		{
			// The prefix is the body length cast to ushort; a 5-byte body gives 7 bytes starting
			// 05 00 on a little-endian machine. Seeking to 0 lets the whole body be read wherever
			// the last write left the position, which ends up at the end again.
			byte[] bytes = new byte[_buffer.Length + 2];
			BitConverter.GetBytes((ushort)_buffer.Length).CopyTo(bytes,0);
			_buffer.Seek(0,SeekOrigin.Begin);
			_buffer.Read(bytes,2,(int)_buffer.Length);
			return bytes;
		}
		
		public void writeByte(int param)
		{
			byte param_byte = (byte)(param);
			_buffer.WriteByte(param_byte);
		}
		public void writeShort(int param)
		{
			short param_short = (short)(param);
			byte[] bytes = BitConverter.GetBytes( param_short );
			_buffer.Write(bytes,0,bytes.Length);
		}
		
		public void writeInt(int param)
		{
			byte[] bytes = BitConverter.GetBytes( param );
			_buffer.Write(bytes,0,bytes.Length);
		}
		
		public void writeDword(uint param)
		{
			byte[] bytes = BitConverter.GetBytes( param );
			_buffer.Write(bytes,0,bytes.Length);
		}
		
		public void writeDouble(double param)
		{
			byte[] bytes = BitConverter.GetBytes( param );
			_buffer.Write(bytes,0,bytes.Length);
		}	
		
		public void writeUTF(string str)
		{
			byte[] bytes = Encoding.UTF8.GetBytes( str );
			ushort length = (ushort)bytes.Length;
			byte[] length_byte = BitConverter.GetBytes( length );
			_buffer.Write(length_byte,0,length_byte.Length );
			_buffer.Write(bytes,0,(int)length );
		}
		//若沒在String前面加入size請使用此Function writeUTFBytes 
		public void writeUTFBytes(string str)
		{
			byte[] bytes = Encoding.UTF8.GetBytes( str );
			_buffer.Write(bytes,0,bytes.Length );
		}
		
		//寫入多字節字串
		//*****(多位元組字元，亦即是大家常說的「<b>多國語言</b>」，是指某文字字元占用一個以上的位元組來儲存。目前多位元組程式語言包括 Arabic 、  中文(Chinese)、  日文 (Japanese)、  韓文 (Korean) 、  俄文 (Russian)  等等。)*****
		public void writeMultiByte(string str, string charset)
		{
			byte[] bytes = Encoding.GetEncoding(charset).GetBytes( str );			
			_buffer.Write(bytes,0,bytes.Length );
		}
		
		
		/// <summary>
		/// Overwrites two bytes at absolute offset pos, then restores the write position so later
		/// appends still go to the end.
		/// </summary>
		public void setShort(uint pos, int param)
		{
			short param_short = (short)(param);
			byte[] bytes = BitConverter.GetBytes( param_short );
			long cur_pos = _buffer.Position;
			_buffer.Seek(pos,SeekOrigin.Begin);
			_buffer.Write(bytes,0,bytes.Length);
			_buffer.Seek(cur_pos,SeekOrigin.Begin);
		}
		
		protected void setByte(uint pos, int param)
		{
			long cur_pos = _buffer.Position;
			byte param_byte = (byte)(param);
			_buffer.Seek(pos,SeekOrigin.Begin);
			_buffer.WriteByte(param_byte);
			_buffer.Seek(cur_pos,SeekOrigin.Begin);
		}
	}
//配合Flash的Request 製造出相容Flash的packet
/*	Packet Struct
		CMD__ID 		: 指令編號
		Status 		: 東西本來就應該有
		String Count : 後面會附上許多字串 需要知道一共有幾個字串
		String length References : 
		字串長度索引 為了知道每個字串長度，取出時才會取正確資料
		Data Sections :
		真正的字串資料Section 取出裡面資料時，就是將一個字串當作一個陣列，只是裡面東西使用JSON表示
	*/
	public class FlashRequestWithStr:FlashRequestBase
	{
		public static string stringCharset = "utf-8";
		//是否已將所有字串資料 加到realBuffer上 
		//當第一次呼叫getPacketData 為false 之後就是true
		private bool _bRefactorString;
		//第幾個string
		private int _stringCount;
		//List要等到呼叫getPacketData後，才會將其轉成要傳給server 的格式
		private List<string> _strings = new List<string>();
				
		public FlashRequestWithStr(uint cmd)
		{
			if( cmd != uint.MaxValue )
			{
				writeCommand(cmd);
			}
		}

		public FlashRequestWithStr ()
		{
		}
		
		/// <summary>
		/// Lays down the three-byte header: the command truncated to 16 bits at offset 0, and a
		/// status byte at offset 2 that getPacketData later overwrites with the string count.
		/// </summary>
		public void writeCommand(uint cmd)
		{
			writeShort((ushort)cmd);
			//status 現在沒使用 retuen.response 內部邏輯自行判定要不要重送
			writeByte(0);
		}
		
		/// <summary>
		/// Clears only the string bookkeeping so getPacketData will emit strings again; the base
		/// reset is empty, so bytes already in the buffer remain.
		/// </summary>
		public override void  reset()
		{
			base.reset();
			_stringCount = 0;
			_strings.Clear();
			_bRefactorString = false;
		}
		
		//不會使用utfstring 因為Flash那邊會造成ecode Encode Issue
		public void writeString(string str)
		{
			if( str == null)
			{
				UnityEngine.Debug.LogError("writeString(string str), srt is Null");
				_strings.Add(string.Empty);
			}
			else
			{
				_strings.Add(str);
			}
			// The body gets the string's position in _strings (0, 1, 2, ...) as a four-byte
			// placeholder; the text itself is appended only by getPacketData.
			writeDword((uint)_stringCount);
			++_stringCount;
		}

		public int getNumBytesUTF8(string str)
		{
			byte[] bytes = Encoding.UTF8.GetBytes( str );
			return bytes.Length;
		}
		
		public int getNumBytesMultiByte(string str)
		{
			byte[] bytes = Encoding.GetEncoding(stringCharset).GetBytes( str );
			return bytes.Length;
		}
		
		public FlashRequestWithStr getPacketData()
		{
			// Runs once per reset; strings added by writeString after the first call get an index
			// in the body but no table entry or data.
			if(!_bRefactorString)
			{	
				int idx = 0;
				//length
				for(; idx < _stringCount; ++idx)
				{
					// Each table entry is the encoded byte count plus one for the zero terminator
					// written below: "ab" gives 3, then the data 61 62 00.
					writeShort(getNumBytesMultiByte(_strings[idx]) + 1);//str
				}
				idx = 0;
				for(; idx < _stringCount; ++idx)
				{
					writeMultiByte(_strings[idx],stringCharset);
					writeByte(0);
				}
				//字串數量 1 byte 索引在 第2bytes位置
				setByte(2,_stringCount);
				// Offset 2, the status byte from writeCommand, now holds the string count
				// truncated to one byte, so this layout needs writeCommand to have run first.
				_bRefactorString = true;
			}
			return this;
		}
	}
}

// Stand-in for the game server: the client's framing and cipher (src/TcpNet), seen from the server side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// One direction's rolling XOR key. The client's ciphers (TcpNet.Crypt2) XOR a frame with the key
	/// from its first byte and then add the frame length to every key byte. The client decrypts a
	/// received frame through a path that adds the length twice, so the server's sending key rolls
	/// by 2*len and its receiving key by len.
	/// </summary>
	public sealed class RollingKey
	{
		private readonly byte[] _key;
		private readonly int _rollTimes;

		public RollingKey(byte[] key, int rollTimes)
		{
			_key = (byte[])key.Clone();
			_rollTimes = rollTimes;
		}

		public void Apply(byte[] data)
		{
			for (int i = 0; i < data.Length; i++)
				data[i] ^= _key[i % _key.Length];
			byte add = (byte)((data.Length * _rollTimes) & 0xFF);
			for (int i = 0; i < _key.Length; i++)
				_key[i] += add;
		}
	}

	/// <summary>
	/// The 4-byte frame header: u16 length XOR 0x2358, a check byte (first payload byte XOR the
	/// length's low byte) and the flags (bit 0 = encrypted) XOR the length's low byte.
	/// </summary>
	public static class Frame
	{
		public const int HEAD_SIZE = 4;
		public const int FLAG_CRYPTED = 1;

		public static byte[] Encode(byte[] payload, bool crypted)
		{
			int n = payload.Length;
			byte[] frame = new byte[HEAD_SIZE + n];
			frame[0] = (byte)((n & 0xFF) ^ 0x58);
			frame[1] = (byte)(((n >> 8) & 0xFF) ^ 0x23);
			frame[2] = (byte)(payload[0] ^ (n & 0xFF));
			frame[3] = (byte)((crypted ? FLAG_CRYPTED : 0) ^ (n & 0xFF));
			Buffer.BlockCopy(payload, 0, frame, HEAD_SIZE, n);
			return frame;
		}

		/// <summary>
		/// Reads one frame from the stream: returns its payload (still encrypted) and its flags, or
		/// null at the end of the stream.
		/// </summary>
		public static byte[] Read(Stream stream, out int flags)
		{
			flags = 0;
			byte[] head = ReadExactly(stream, HEAD_SIZE);
			if (head == null)
				return null;
			int n = (head[0] | (head[1] << 8)) ^ 0x2358;
			if (n <= 0)
				throw new InvalidDataException("frame length " + n);
			byte[] payload = ReadExactly(stream, n);
			if (payload == null)
				return null;
			if (payload[0] != (byte)(head[2] ^ (n & 0xFF)))
				throw new InvalidDataException("frame check byte");
			flags = head[3] ^ (n & 0xFF);
			return payload;
		}

		private static byte[] ReadExactly(Stream stream, int size)
		{
			byte[] buf = new byte[size];
			int got = 0;
			while (got < size)
			{
				int len = stream.Read(buf, got, size - got);
				if (len <= 0)
					return null;
				got += len;
			}
			return buf;
		}
	}

	/// <summary>
	/// A client request: [u16 cmd][u8 string count][fields][u16 length per string][strings, each
	/// NUL-terminated]. A string field is an inline u32 index into the table at the end; read the
	/// fixed fields in order, then the strings with Strings().
	/// </summary>
	public sealed class Request
	{
		public readonly int Cmd;
		public readonly int StringCount;
		private readonly byte[] _data;
		private int _pos;

		public Request(byte[] payload)
		{
			_data = payload;
			Cmd = BitConverter.ToUInt16(payload, 0);
			StringCount = payload.Length > 2 ? payload[2] : 0;
			_pos = 3;
		}

		public byte[] Payload { get { return _data; } }
		public int Remaining { get { return _data.Length - _pos; } }

		public int ReadByte() { return _pos < _data.Length ? _data[_pos++] : 0; }
		public int ReadShort() { short v = Remaining >= 2 ? BitConverter.ToInt16(_data, _pos) : (short)0; _pos += 2; return v; }
		public int ReadInt() { int v = Remaining >= 4 ? BitConverter.ToInt32(_data, _pos) : 0; _pos += 4; return v; }
		public uint ReadUInt() { uint v = Remaining >= 4 ? BitConverter.ToUInt32(_data, _pos) : 0; _pos += 4; return v; }
		public double ReadDouble() { double v = Remaining >= 8 ? BitConverter.ToDouble(_data, _pos) : 0; _pos += 8; return v; }
		/// <summary>The inline index of a string field.</summary>
		public int ReadString() { return ReadInt(); }

		/// <summary>
		/// The string table, read from the current position (after the last fixed field).
		/// </summary>
		public string[] Strings()
		{
			string[] strings = new string[StringCount];
			int[] lengths = new int[StringCount];
			for (int i = 0; i < StringCount; i++)
				lengths[i] = ReadShort();
			for (int i = 0; i < StringCount; i++)
			{
				int len = Math.Max(0, Math.Min(lengths[i] - 1, Remaining));
				strings[i] = Encoding.UTF8.GetString(_data, _pos, len);
				_pos += lengths[i];
			}
			return strings;
		}
	}

	/// <summary>
	/// A server message: [u16 message type][body], all integers little-endian.
	/// </summary>
	public sealed class Reply
	{
		private readonly MemoryStream _buf = new MemoryStream();

		public Reply(int msgType) { Short(msgType); }

		public Reply Byte(int v) { _buf.WriteByte((byte)v); return this; }
		public Reply Short(int v) { return Bytes(BitConverter.GetBytes((ushort)v)); }
		public Reply Int(int v) { return Bytes(BitConverter.GetBytes(v)); }
		public Reply UInt(uint v) { return Bytes(BitConverter.GetBytes(v)); }
		public Reply Double(double v) { return Bytes(BitConverter.GetBytes(v)); }
		public Reply Bytes(byte[] b) { _buf.Write(b, 0, b.Length); return this; }
		public Reply Utf8(string s) { return Bytes(Encoding.UTF8.GetBytes(s ?? string.Empty)); }
		/// <summary>u16 byte length, then the UTF-8 bytes.</summary>
		public Reply ShortString(string s) { byte[] b = Encoding.UTF8.GetBytes(s ?? string.Empty); Short(b.Length); return Bytes(b); }

		public byte[] ToArray() { return _buf.ToArray(); }
	}
}

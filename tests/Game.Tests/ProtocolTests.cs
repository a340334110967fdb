using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TcpNet;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The framing, cipher and packet layout of src/TcpNet (network.md §1-3), driven through FlashSocket on a
	/// loopback port with the wire bytes written and checked here.
	/// </summary>
	public class ProtocolTests
	{
		/// <summary>Records the socket's callbacks.</summary>
		class Events : INetEvent
		{
			public bool FirstPacket;
			public readonly List<FlashResponseBase> Data = new List<FlashResponseBase>();
			public readonly List<string> Errors = new List<string>();
			public void onConnected() { }
			public void PostConnect() { }
			public void onFirstPacket() { FirstPacket = true; }
			public void onClose() { }
			public void onError(string error_msg) { Errors.Add(error_msg); }
			public void onData(FlashResponseBase r) { Data.Add(r); }
		}

		static byte[] Frame(byte[] payload, int flag)
		{
			int n = payload.Length;
			byte[] f = new byte[4 + n];
			f[0] = (byte)((n & 0xFF) ^ 0x58);
			f[1] = (byte)((n >> 8) ^ 0x23);
			f[2] = (byte)(payload[0] ^ (n & 0xFF));
			f[3] = (byte)(flag ^ (n & 0xFF));
			payload.CopyTo(f, 4);
			return f;
		}

		static byte[] Xor(byte[] data, byte[] key)
		{
			byte[] o = (byte[])data.Clone();
			for (int i = 0; i < o.Length; i++) o[i] ^= key[i % key.Length];
			return o;
		}

		static void Roll(byte[] key, int add)
		{
			for (int i = 0; i < key.Length; i++) key[i] += (byte)add;
		}

		static byte[] ReadExactly(Stream s, int n)
		{
			byte[] b = new byte[n];
			int got = 0;
			while (got < n) got += s.Read(b, got, n - got);
			return b;
		}

		static bool RunUntil(FlashSocket socket, Func<bool> done)
		{
			for (int i = 0; i < 200 && !done(); i++)
			{
				if (!socket.Run()) return false;
				System.Threading.Thread.Sleep(5);
			}
			return done();
		}

		static bool RunFails(FlashSocket socket)
		{
			for (int i = 0; i < 200; i++)
			{
				if (!socket.Run()) return true;
				System.Threading.Thread.Sleep(5);
			}
			return false;
		}

		/// <summary>Connects a FlashSocket (Crypt2 both ways, as the agent sets it) to a loopback listener.</summary>
		static FlashSocket Connect(Events ev, out TcpClient server)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var accept = listener.AcceptTcpClientAsync();
			FlashSocket socket = new FlashSocket(ev);
			socket.enCrypt = new Crypt2();
			socket.deCrypt = new Crypt2();
			Assert.True(socket.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
			server = accept.Result;
			listener.Stop();
			return socket;
		}

		static byte[] KeyFrame(byte[] key)
		{
			byte[] p = new byte[4 + key.Length];
			BitConverter.GetBytes((uint)key.Length).CopyTo(p, 0);
			key.CopyTo(p, 4);
			return Frame(p, 0);
		}

		[Fact]
		public void KeyFrameThenFramesBothWaysUnderRollingKey()
		{
			Events ev = new Events();
			TcpClient server;
			FlashSocket socket = Connect(ev, out server);
			using (server)
			{
				NetworkStream stream = server.GetStream();
				byte[] key = { 0x11, 0x5A, 0xC3 };
				stream.Write(KeyFrame(key));
				Assert.True(RunUntil(socket, () => ev.FirstPacket), "key frame");
				Assert.Empty(ev.Data);

				// Client to server: header check byte and flag, payload encrypted with the key, which then rolls by len.
				FlashRequestWithStr req = new FlashRequestWithStr(33);
				req.writeShort(7);
				req.writeString("uid");
				byte[] plain = req.getPacketData().getSendBytesArray();
				Assert.Equal(1, socket.Write(plain));
				byte[] head = ReadExactly(stream, 4);
				int n = (head[0] | head[1] << 8) ^ 0x2358;
				Assert.Equal(plain.Length - 2, n);
				byte[] body = ReadExactly(stream, n);
				Assert.Equal(body[0], (byte)(head[2] ^ n));
				Assert.Equal(1, head[3] ^ n);
				Assert.Equal(plain[2..], Xor(body, key));

				byte[] sendKey = (byte[])key.Clone();
				Roll(sendKey, n);
				req = new FlashRequestWithStr(4);
				plain = req.getPacketData().getSendBytesArray();
				socket.Write(plain);
				head = ReadExactly(stream, 4);
				body = ReadExactly(stream, 3);
				Assert.Equal(plain[2..], Xor(body, sendKey));

				// Server to client: two frames in one write; the receiving key rolls by 2*len a frame.
				byte[] recvKey = (byte[])key.Clone();
				byte[] m1 = { 50, 0, 0x09, 0x03, 0, 0 };
				byte[] m2 = { 18, 0, 13, 0, 4, 0, 0, 0, 1, 0, 0, 0, 0xFF };
				byte[] f1 = Frame(Xor(m1, recvKey), 1);
				Roll(recvKey, 2 * m1.Length);
				byte[] f2 = Frame(Xor(m2, recvKey), 1);
				byte[] both = new byte[f1.Length + f2.Length];
				f1.CopyTo(both, 0);
				f2.CopyTo(both, f1.Length);
				stream.Write(both);
				Assert.True(RunUntil(socket, () => ev.Data.Count == 2), "two messages");
				Assert.Equal(50, ev.Data[0].prt);
				Assert.Equal(0x309u, ev.Data[0].readUint());
				Assert.Equal(18, ev.Data[1].prt);
				Assert.Equal(13, ev.Data[1].readShort());
				Assert.Equal(4, ev.Data[1].readInt());
				Assert.Equal(1, ev.Data[1].readInt());
				Assert.Equal(0xFF, ev.Data[1].readUnsignedByte());
				Assert.Empty(ev.Errors);
			}
			socket.Close();
		}

		[Fact]
		public void BadFramesAreErrorsAndEnableReconnect()
		{
			EngineHost.Reset();
			cs_main.Create();
			// A zero length, then a check byte that does not match the payload's first byte.
			byte[] zero = { 0x58, 0x23, 0, 0, 1, 2, 3 };
			byte[] badCheck = Frame(new byte[] { 9, 0, 1 }, 0);
			badCheck[2] ^= 0x40;
			foreach (byte[] bad in new[] { zero, badCheck })
			{
				cs_main.getInstance.getReConnectData.DisableReConnect();
				Events ev = new Events();
				TcpClient server;
				FlashSocket socket = Connect(ev, out server);
				using (server)
				{
					NetworkStream stream = server.GetStream();
					stream.Write(KeyFrame(new byte[] { 1, 2 }));
					Assert.True(RunUntil(socket, () => ev.FirstPacket));
					stream.Write(bad);
					Assert.True(RunFails(socket));
					Assert.Contains(ev.Errors, e => e.Contains("error_code=-2"));
					Assert.Empty(ev.Data);
					Assert.True(cs_main.getInstance.getReConnectData.isEnableReConnect);
				}
				socket.Close();
			}
		}

		/// <summary>The label of the message window on screen.</summary>
		static string MessageText()
		{
			GameObject panel = cs_main.getInstance.getCsMM.GetNguiMessageObj().panelGameObj;
			foreach (UILabel label in panel.GetComponentsInChildren<UILabel>(true))
				if (label.name == "label") return label.text;
			return null;
		}

		[Fact]
		public void LoginFailureWhileReconnectingRetriesOrStopsByAck()
		{
			Harness.StartToLobby();
			GameServer.Server server = Harness.Server;
			GameServer.Handler login = server.Commands[2];
			GameServer.Handler life;
			server.Commands.TryGetValue(8, out life);
			int mark = Harness.Mark();
			int attempts = 0;
			try
			{
				// The server drops the connection at the next life packet; the client reconnects and each login is
				// refused: first with an ack that may be retried (3), then with one not listed (9).
				server.Commands[8] = (s, r) => s.Close();
				server.Commands[2] = (s, r) => s.SendRequire(13, ++attempts == 1 ? 3 : 9, 0);
				// The unlisted ack ends reconnecting with message 2008 naming it.
				string failText = string.Format(GMethod.getLocalizeString("2008"), 9);
				Assert.True(Harness.Until(() => attempts == 2 && cs_main.getInstance.getCsMM.isWorkMsg() && MessageText() == failText, 3000), "attempts " + attempts);
				Assert.False(cs_main.getInstance.getReConnectData.isEnableReConnect);
			}
			finally
			{
				server.Commands[2] = login;
				if (life != null) server.Commands[8] = life; else server.Commands.Remove(8);
			}
			Assert.Equal(2, Harness.Sent(2, mark).Length);
			// Two retries were spent.
			Assert.Equal(cs_reconnect_data.DEFAULT_RECONNECT_TIMES - 2, cs_main.getInstance.getReConnectData.retryReConnectTimes);
			Assert.False(TcpNet.cs_net_agent.getInstance.isConnected());
		}

		[Fact]
		public void Crypt1XorsWithWrappingKeyAndCrypt2RollsIt()
		{
			byte[] key = { 1, 2, 3, 0xFE, 0xFF };
			Crypt1 c1 = new Crypt1();
			byte[] data = { 10, 20, 30 };
			c1.encrypt(data, 3);
			Assert.Equal(new byte[] { 10, 20, 30 }, data); // empty key: no-op
			c1.setKey(key, 3, 2);
			c1.encrypt(data, 3);
			Assert.Equal(new byte[] { 10 ^ 0xFE, 20 ^ 0xFF, 30 ^ 0xFE }, data);
			c1.decrypt(data, 3);
			Assert.Equal(new byte[] { 10, 20, 30 }, data);
			// A shorter second key overwrites from the start and keeps the old tail.
			c1.setKey(new byte[] { 7 }, 0, 1);
			c1.encrypt(data, 3);
			Assert.Equal(new byte[] { 10 ^ 7, 20 ^ 0xFF, 30 ^ 7 }, data);

			Crypt2 c2 = new Crypt2();
			c2.setKey(key, 0, 5);
			byte[] a = new byte[3];
			c2.encrypt(a, 3);
			Assert.Equal(new byte[] { 1, 2, 3 }, a);
			byte[] b = new byte[1];
			c2.encrypt(b, 1);
			Assert.Equal(new byte[] { 4 }, b); // +3 after a 3-byte frame
			// The stream decrypt passes through the virtual encrypt: +2*len.
			MemoryStream ms = new MemoryStream(new byte[2]);
			c2.decrypt(ms, 2);
			Assert.Equal(new byte[] { 5, 6 }, ms.ToArray());
			byte[] c = new byte[1];
			c2.encrypt(c, 1);
			Assert.Equal(new byte[] { 9 }, c);
		}

		[Fact]
		public void RequestWithStringLaysOutFieldsThenStringTable()
		{
			FlashRequestWithStr req = new FlashRequestWithStr(2);
			req.writeShort(1);
			req.writeString("uid");
			req.writeByte(0x1FF);
			req.writeString(null);
			req.writeString("é");
			req.writeInt(-1);
			byte[] bytes = req.getPacketData().getSendBytesArray();
			byte[] expected = {
				22 + 6 + 8, 0,       // length prefix
				2, 0, 3,             // cmd, string count patched over the status byte
				1, 0, 0, 0, 0, 0, 0xFF, 1, 0, 0, 0, 2, 0, 0, 0, 0xFF, 0xFF, 0xFF, 0xFF,
				4, 0, 1, 0, 3, 0,    // lengths with the NUL
				(byte)'u', (byte)'i', (byte)'d', 0, 0, 0xC3, 0xA9, 0 };
			Assert.Equal(expected, bytes);
			// A second getPacketData appends nothing; the payload can be sent again as is.
			Assert.Equal(expected, req.getPacketData().getSendBytesArray());
			// Without a command (uint.MaxValue) nothing is written before the fields.
			FlashRequestWithStr raw = new FlashRequestWithStr(uint.MaxValue);
			raw.writeUTF("ab");
			Assert.Equal(new byte[] { 4, 0, 2, 0, (byte)'a', (byte)'b' }, raw.getSendBytesArray());
		}

		[Fact]
		public void ResponseReadersStopAtEndOfBody()
		{
			byte[] body = { 36, 0, 5, 0, (byte)'a', (byte)'b', 0, (byte)'x', 0, 2, 0, (byte)'h', (byte)'i', 0x80 };
			FlashResponseBase r = new FlashResponseBase(ref body, body.Length);
			Assert.Equal(36, r.prt);
			Assert.Equal((uint)body.Length, r.BufferLength);
			int len = r.readC_StringLen();
			Assert.Equal(5, len);
			Assert.Equal("ab", r.readC_String(len)); // cut at the first NUL
			Assert.Equal("hi", FlashResponseBase.readString(r));
			Assert.Equal(0x80, r.readUnsignedByte());
			// Past the end: bytes read -1, wider values 0, strings empty.
			Assert.Equal(-1, r.readByte());
			Assert.Equal(0, r.readShort());
			Assert.Equal(0, r.readInt());
			Assert.Equal(0.0, r.readDouble());
			Assert.Equal(string.Empty, FlashResponseBase.readString(r));
			Assert.Null(r.readC_String(0));
			r.resetReadPos();
			Assert.Equal(5, r.readShort());
			Assert.Equal("ab", r.readUTFBytesCheckZero(5).TrimEnd('\0'));
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using GameServer;

namespace Game.Tests
{
	/// <summary>
	/// Another player at a connection of its own, kept open until disposed (plain frames of the client's layout): logs
	/// in as the account with an auth code the server issues, sends requests, and keeps the messages it is sent (read
	/// and deciphered on a thread of its own).
	/// </summary>
	internal sealed class OtherPlayer : System.IDisposable
	{
		readonly System.Net.Sockets.TcpClient _c = new System.Net.Sockets.TcpClient("127.0.0.1", Harness.Server.TcpPort);
		readonly List<byte[]> _got = new List<byte[]>();

		public OtherPlayer(string account)
		{
			byte[] acc = System.Text.Encoding.UTF8.GetBytes(account), code = System.Text.Encoding.UTF8.GetBytes(Harness.Server.IssueAuthCode(account));
			// LoginFrom: i16 web type 1, the UID, version and auth code (string fields 0-2), u8, u8, 3 × i32, i16; the strings
			_c.GetStream().Write(Frame.Encode(new byte[] { Cmd.LoginFrom, 0, 3, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 2, 0, 0, 0 }.Concat(new byte[16])
				.Concat(System.BitConverter.GetBytes((short)(acc.Length + 1))).Concat(System.BitConverter.GetBytes((short)1))
				.Concat(System.BitConverter.GetBytes((short)(code.Length + 1))).Concat(acc).Concat(new byte[2]).Concat(code).Concat(new byte[1]).ToArray(), false));
			new System.Threading.Thread(Read) { IsBackground = true }.Start();
		}

		void Read()
		{
			try
			{
				int flags;
				RollingKey key = new RollingKey(Frame.Read(_c.GetStream(), out flags).Skip(4).ToArray(), 2);
				for (byte[] m; (m = Frame.Read(_c.GetStream(), out flags)) != null; )
				{
					key.Apply(m);
					lock (_got) _got.Add(m);
				}
			}
			catch (System.Exception) { }
		}

		/// <summary>Sends the request: the command and its fixed fields (a short, an int... as the values' types).</summary>
		public void Send(int cmd, params object[] fields)
		{
			IEnumerable<byte> m = new byte[] { (byte)cmd, (byte)(cmd >> 8), 0 };
			foreach (object f in fields)
				m = m.Concat(f is byte b ? new[] { b } : f is short s ? System.BitConverter.GetBytes(s) : System.BitConverter.GetBytes((int)f));
			_c.GetStream().Write(Frame.Encode(m.ToArray(), false));
		}

		/// <summary>Sends the request: the command, its string count and its fields' bytes.</summary>
		public void Send(int cmd, byte[] fields, int strings)
		{
			_c.GetStream().Write(Frame.Encode(new byte[] { (byte)cmd, (byte)(cmd >> 8), (byte)strings }.Concat(fields).ToArray(), false));
		}

		/// <summary>The messages of the type it was sent so far, each read after its type.</summary>
		public Request[] Got(int msg)
		{
			lock (_got) return _got.Where(m => System.BitConverter.ToUInt16(m, 0) == msg).Select(m => new Request(m.Take(2).Append((byte)0).Concat(m.Skip(2)).ToArray())).ToArray();
		}

		public uint NetId { get { return Got(Msg.Self).First().ReadUInt(); } }

		/// <summary>The (a, b) of each of the game's requires (GAME_CTRL prt, 2 or blackjack's update: i16 code, i32 a, i32 b) of the code told so far.</summary>
		public int[][] Told(int game, int code, int prt = 2)
		{
			return Got(Msg.GameCtrlHead).Where(r => r.ReadByte() == game && r.ReadShort() == prt && r.ReadShort() == code).Select(r => new[] { r.ReadInt(), r.ReadInt() }).ToArray();
		}

		/// <summary>
		/// Starts playing, moves to the game's table of the area (game, type 1, bet; or visits the friend's of that
		/// account id) and joins its game and sits at seat 0 by the game's actions (command, join and sit types): the
		/// program runs until it is told a seat of code (of prt).
		/// </summary>
		public void Sits(int game, int bet, int cmd, int join, int sit, int code, uint friend = 0, int prt = 2)
		{
			Send(Cmd.StartPlaying);
			if (friend != 0)
				Send(Cmd.VisitFriendGame, (int)friend);
			else
				Send(Cmd.ClientAction, (short)Act.JoinGameByArea, game << 16 | 0x1000 | bet, 0);
			foreach (int type in new[] { join, sit })
				Send(Cmd.GameCtrlHead, (byte)game, (short)cmd, (short)type, 0, 0);
			Xunit.Assert.True(Harness.Until(() => Told(game, code, prt).Any(t => t.Contains((int)NetId))), "other player seated");
		}

		public void Dispose() { _c.Close(); }
	}
}

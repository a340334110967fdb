// Stand-in for the game server: the account's first login, its name and picture, the player profile, the Facebook bind token and the move to another game server.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// A new player (settings: new_players) is asked for a name and sent to the new-player start at
	/// its logins until it picks one; a player with a rename (settings: may_rename) is told so at its
	/// logins until it renames; the names and
	/// pictures players pick (string action 1/2, client action 43) are kept for the profile
	/// (PlayerReplies); a bind token is handed out for the Facebook bind (and
	/// checked by the login web service), and a bound account kept as its Facebook id's login; the games of a player on another server (settings:
	/// other_server) are there: a join into a game moves the player to the other game server port
	/// with a fresh auth code.
	/// </summary>
	public static class Account
	{
		// Client commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_STRING_ACTION = 23;
		public const int CMD_GET_BIND_TOKEN = 29;
		// Server messages (ProtocolRecv)
		public const int PRT_GET_BIND_TOKEN = 39;
		// REQUIRE codes (src/DefReqType.cs): need a nickname, the proc to enter first, may rename
		public const int REQ_NEED_NICKNAME = 3;
		public const int REQ_ENTER_PROC = 5;
		public const int REQ_RENAME = 24;
		// src/cs_proc_base.cs PROC_BEATY_SALON: the new-player start
		public const int PROC_BEATY_SALON = 1;
		// String action types (cs_main.onRequire CMD_NICKNAME, cs_lobby_main.RenamePostProcess)
		public const int STR_NICKNAME = 1;
		public const int STR_RENAME = 2;
		// Client actions: the profile picture (RenamePostProcess)
		public const int ACT_PROFILE_IMAGE = 43;
		// Client action: the Facebook fan page liked (NetAction.ClickFbLike, a = 1)
		public const int ACT_FB_LIKE = 3;

		/// <summary>What an account picked: its nickname and profile picture; the bind token handed out.</summary>
		private sealed class Picked
		{
			public string Nickname;
			/// <summary>Whether the account has picked its first name and used its rename.</summary>
			public bool Named;
			public bool Renamed;
			/// <summary>Whether the account liked the fan page (SELF's fan page flag).</summary>
			public bool Liked;
			public int ProfileImage;
			public long BindToken;
			/// <summary>The Facebook id the account is bound to (its Facebook login).</summary>
			public string FacebookId;
		}

		private static readonly ConditionalWeakTable<Server, Dictionary<string, Picked>> _picked =
			new ConditionalWeakTable<Server, Dictionary<string, Picked>>();

		private static Picked Of(Server server, string account)
		{
			Dictionary<string, Picked> all = _picked.GetValue(server, _ => new Dictionary<string, Picked>());
			lock (all)
			{
				Picked p;
				if (!all.TryGetValue(account, out p))
				{
					p = new Picked { Nickname = account };
					all[account] = p;
				}
				return p;
			}
		}

		public static void Register(Server server)
		{
			Handler login = server.Commands[Cmd.StartPlaying];
			server.Commands[Cmd.StartPlaying] = (s, r) =>
			{
				if (s.LoggedIn)
				{
					bool first, rename;
					lock (_picked)
					{
						Picked p = Of(server, s.Account);
						first = !p.Named && server.Listed("new_players", s.Account);
						rename = !p.Renamed && server.Listed("may_rename", s.Account);
					}
					if (first)
					{
						s.SendRequire(REQ_NEED_NICKNAME, 0, 0);
						s.SendRequire(REQ_ENTER_PROC, PROC_BEATY_SALON, 0);
					}
					if (rename)
						s.SendRequire(REQ_RENAME, 0, 0);
				}
				login(s, r);
			};
			server.Commands[CMD_STRING_ACTION] = OnStringAction;
			server.Commands[CMD_GET_BIND_TOKEN] = OnGetBindToken;
			server.ClientActions[ACT_PROFILE_IMAGE] = (s, a, b) => { lock (_picked) Of(s.Server, s.Account).ProfileImage = a; };
			server.ClientActions[ACT_FB_LIKE] = (s, a, b) => { lock (_picked) Of(s.Server, s.Account).Liked = a == 1; };

			ActionHandler join = server.ClientActions[Act.JoinGameByArea];
			server.ClientActions[Act.JoinGameByArea] = (s, a, b) =>
			{
				if ((a >> 16) != 0 && s.Port == server.TcpPort && server.Listed("other_server", s.Account))
					MoveToOtherServer(s, a >> 16, a & 0xFFFF);
				else
					join(s, a, b);
			};
		}

		// i16 type, str text: the name picked at the first login (1) or a rename (2)
		private static void OnStringAction(Session s, Request r)
		{
			int type = r.ReadShort();
			r.ReadString();
			string text = r.Strings()[0];
			if (!s.LoggedIn || (type != STR_NICKNAME && type != STR_RENAME))
				return;
			lock (_picked)
			{
				Picked p = Of(s.Server, s.Account);
				p.Nickname = text;
				p.Named = true;
				if (type == STR_RENAME)
					p.Renamed = true;
			}
		}

		// u8 ack (0 = ok), i64 token
		private static void OnGetBindToken(Session s, Request r)
		{
			if (!s.LoggedIn)
				return;
			long token;
			lock (s.Server.Random) token = s.Server.Random.NextInt64(1, long.MaxValue);
			lock (_picked) Of(s.Server, s.Account).BindToken = token;
			s.Send(new Reply(PRT_GET_BIND_TOKEN).Byte(0).Bytes(System.BitConverter.GetBytes(token)));
		}

		/// <summary>Whether the token is the one last handed out to the account for its bind.</summary>
		public static bool CheckBindToken(Server server, string account, string token)
		{
			if (string.IsNullOrEmpty(account))
				return false;
			lock (_picked)
			{
				long t = Of(server, account).BindToken;
				return t != 0 && t.ToString() == token;
			}
		}

		/// <summary>Binds the account to the Facebook id: a Facebook login with the id enters the account.</summary>
		public static void Bind(Server server, string account, string facebookId)
		{
			lock (_picked) Of(server, account).FacebookId = facebookId;
		}

		/// <summary>The account bound to the Facebook id; the id's own account when none is.</summary>
		public static string BoundTo(Server server, string facebookId)
		{
			Dictionary<string, Picked> all = _picked.GetValue(server, _ => new Dictionary<string, Picked>());
			lock (_picked) lock (all)
				foreach (KeyValuePair<string, Picked> p in all)
					if (facebookId != null && p.Value.FacebookId == facebookId)
						return p.Key;
			return facebookId;
		}

		/// <summary>Forgets what an account picked (a test's own changes put back).</summary>
		public static void Forget(Server server, string account)
		{
			Dictionary<string, Picked> all = _picked.GetValue(server, _ => new Dictionary<string, Picked>());
			lock (all) all.Remove(account);
		}

		/// <summary>Whether the account liked the fan page.</summary>
		public static bool Liked(Server server, string account)
		{
			lock (_picked) return Of(server, account).Liked;
		}

		/// <summary>The nickname and profile picture an account picked (its account name and 0 until it picks).</summary>
		public static void PickedBy(Server server, string account, out string nickname, out int image)
		{
			lock (_picked)
			{
				Picked picked = Of(server, account);
				nickname = picked.Nickname;
				image = picked.ProfileImage;
			}
		}

		/// <summary>
		/// CHANGE_GAMETABLE into the game on the other game server: the address 127.0.0.1, the port
		/// the session is not on, and a fresh auth code for the account as the code the client logs in there with.
		/// </summary>
		private static void MoveToOtherServer(Session s, int game, int playArea)
		{
			byte[] address = Encoding.UTF8.GetBytes("127.0.0.1");
			byte[] code = Encoding.UTF8.GetBytes(s.Server.IssueAuthCode(s.Account));
			int port = s.Port == s.Server.TcpPort ? s.Server.OtherTcpPort : s.Server.TcpPort;
			uint table = (uint)(game * 1000 + (playArea & 0xFF));
			s.Send(new Reply(Msg.ChangeGameTable)
				.UInt(table).Byte(game).Short(playArea)
				.Short(address.Length).Short(port).Short(code.Length)
				.Bytes(address).Bytes(code));
			s.Server.Log(string.Format("{0} -> game {1}, play area 0x{2:X} on port {3}", s.Account, game, playArea, port));
		}
	}
}

// Stand-in for the game server: the login and the login data.
using System;

namespace GameServer
{
	/// <summary>
	/// LoginFrom / LoginFromExternalAcc check the auth code the login web service issued;
	/// StartPlaying answers with the login data the client waits for (SELF, ACHIEVEMENT_DATA,
	/// UPDATE_ALL_ITEM, FRIEND_ROSTER) and the server time; ReLogin (after a table change on the
	/// same server) sends SELF and ACHIEVEMENT_DATA again.
	/// </summary>
	public static class LoginHandlers
	{
		/// <summary>The starting money of an account when the settings give none (start_money).</summary>
		public const double START_MONEY = 1000000;

		public static void Register(Server server)
		{
			server.Commands[Cmd.LoginFrom] = OnLoginFrom;
			server.Commands[Cmd.LoginFromExternalAcc] = OnLoginFromExternalAcc;
			server.Commands[Cmd.StartPlaying] = OnStartPlaying;
			server.Commands[Cmd.ReLogin] = OnReLogin;
			server.Commands[Cmd.LifePacket] = (s, r) => s.Send(new Reply(Msg.LifePacket));
		}

		// i16 web type, str UID, str version, str auth, u8, u8, i32 lat, i32 lng, i32 time, i16 device
		private static void OnLoginFrom(Session s, Request r)
		{
			int webType = r.ReadShort();
			r.ReadString(); r.ReadString(); r.ReadString();
			r.ReadByte(); r.ReadByte();
			r.ReadInt(); r.ReadInt(); r.ReadInt();
			r.ReadShort();
			string[] strings = r.Strings();
			Login(s, webType, strings[0], strings[2]);
		}

		// str account, str version, str auth, then as LoginFrom
		private static void OnLoginFromExternalAcc(Session s, Request r)
		{
			r.ReadString(); r.ReadString(); r.ReadString();
			r.ReadByte(); r.ReadByte();
			r.ReadInt(); r.ReadInt(); r.ReadInt();
			r.ReadShort();
			string[] strings = r.Strings();
			Login(s, 2, strings[0], strings[2]);
		}

		private static void Login(Session s, int webType, string account, string auth)
		{
			if (!s.Server.CheckAuthCode(account, auth))
			{
				// an auth code the server does not know (another server's, or one from before a restart):
				// ack 2, a wrong token, sends the client to a fresh web login
				s.Server.Log("login refused: " + account);
				s.SendRequire(Req.LoginAck, 2, 0);
				return;
			}
			s.Account = account;
			s.WebType = webType;
			s.AccId = s.Server.AccountId(account);
			s.NetId = s.Server.NewNetId();
			s.LoggedIn = true;
			s.Server.Log(string.Format("login: {0} (web type {1}, acc {2})", account, webType, s.AccId));
		}

		private static void OnStartPlaying(Session s, Request r)
		{
			if (!s.LoggedIn)
				return;
			s.GameId = 0;
			s.PlayAreaId = 0;
			s.GameTableId = 0;
			SendSelf(s);
			SendAchievement(s);
			s.Send(new Reply(Msg.UpdateAllItem));
			FriendReplies.SendRoster(s);
			SendServerTime(s);
		}

		private static void OnReLogin(Session s, Request r)
		{
			if (!s.LoggedIn)
				return;
			SendSelf(s);
			SendAchievement(s);
			SendServerTime(s);
		}

		public static void SendServerTime(Session s)
		{
			s.Send(new Reply(Msg.ServerTime).UInt((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
		}

		/// <summary>
		/// u32 net id, the full show info, 20 doll shorts, u8 game, u16 play area, f64 total got,
		/// u8 vip level, f64 total pay, u32 item card, then the UID and nickname bytes.
		/// </summary>
		public static void SendSelf(Session s)
		{
			byte[] uid = System.Text.Encoding.UTF8.GetBytes(s.Account);
			string nickname;
			int image;
			Account.PickedBy(s.Server, s.Account, out nickname, out image);
			byte[] nick = System.Text.Encoding.UTF8.GetBytes(nickname);
			Reply m = new Reply(Msg.Self).UInt(s.NetId);
			m.Byte(0)                 // state
				.UInt(s.AccId)
				.Short(s.WebType)
				.Short(uid.Length)
				.Short(nick.Length)
				.Int(0).Int(0)        // points, points bonus
				.Double(PlayerReplies.Exp(s))     // main exp
				.Short(PlayerReplies.Level(s))    // main level
				.Short(0)             // main title
				.UInt(0)              // flag
				.Double(Coins.Of(s))  // money
				.Double(0)            // chips
				.UInt(0)              // achievement points
				.Double(Coins.Of(s))  // max have money
				.Double(0);           // once win money
			for (int i = 0; i < 2 + 5 + 3; i++) m.Short(0);   // tournament best, special, recent
			for (int i = 0; i < 10; i++) m.Double(0);         // week win
			m.Byte(Account.Liked(s.Server, s.Account) ? 1 : 0).Byte(image);   // fan page, profile image
			for (int i = 0; i < 20; i++) m.Short(0);          // doll data
			m.Byte(s.GameId).Short(s.PlayAreaId).Double(0)    // game, play area, total got
				.Byte(PlayerReplies.VipLevel(s)).Double(PlayerReplies.TotalPay(s))   // vip level, total pay
				.UInt(0)                                       // item card
				.Bytes(uid).Bytes(nick);
			s.Send(m);
		}

		/// <summary>u32, u32 account id (the SELF one), u8 type, u16 word count, u32 words (no achievement done).</summary>
		public static void SendAchievement(Session s)
		{
			Reply m = new Reply(Msg.AchievementData).UInt(0).UInt(s.AccId).Byte(0).Short(4);
			for (int i = 0; i < 4; i++) m.UInt(0);
			s.Send(m);
		}
	}
}

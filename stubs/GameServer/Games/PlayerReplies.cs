// Stand-in for the game server: the player's own screens (profile, achievements, ranking, VIP, saved flags, login extras).
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

namespace GameServer
{
	/// <summary>
	/// A player's profile (REQUEST_PLAYER_INFO) and achievements (ACHIEVEMENT_DATA) as asked by the
	/// profile page (client action 90), the saved auto-skip flags (client action 42, answered and
	/// sent after the login by PLAYER_FLAGS_INFO_UPDATE), and the country of the login (LOGIN_EXTRA_INFO)
	/// when one is set, the ranking (client action 10), the end of a paid order (MDP_FINISH: coins
	/// and VIP level), and the play records: the experience and the spin achievements
	/// a slot spin brings; a finished achievement's reward (achievement.xml reward_money) is paid when
	/// the hint's claim reports it (client action 11), once.
	/// </summary>
	public static class PlayerReplies
	{
		// Client action types (src/OWN_EVENT.cs, the literal 42 of the menus' SetAutoSkipFlag)
		public const int ACT_VIEW_OTHER_INFO = 90;  // OWN_EVENT.AVATAR_VIEW_OTHER_INFO: a = acc id, b = 1 profile / 2 achievements
		public const int ACT_AUTO_SKIP = 42;        // a = flag id, b = 1 on / 0 off
		public const int ACT_SHARE_ACHIEVEMENT = 11; // NetAction.ShareAchievement: a = achievement id, b = 1 share
		public const int ACT_RANK = 10;             // NetAction.RankActType: a = act (cs_rank_def), b = rank type

		// Rank acts and the REQUIRE that opens the ranking (src/cs_rank_data.cs cs_rank_def, src/DefReqType.cs)
		public const int RANK_CLOSE = 0;
		public const int RANK_OPEN = 1;
		public const int RANK_OPENED = 2;
		public const int RANK_SWITCH = 3;
		public const int REQ_OPEN_HITPARADE = 1;
		public const int RANK_TYPE_EXP = 0;
		public const int RANK_TYPE_THIS_WEEK = 1;
		public const int RANK_ROWS = 3;
		public const int RANK_NAME_SIZE = 33;
		/// <summary>The seconds the week's ranking still runs when opened.</summary>
		public const int RANK_SECONDS_LEFT = 3 * 24 * 60 * 60;

		// Replies (src/ProtocolController.cs ProtocolRecv)
		public const int PRT_REQUEST_PLAYERINFO = 16;
		public const int PRT_PLAYER_EX_FLAGS_DATA = 49;
		public const int PRT_LOGIN_EXTRA_INFO = 74;
		public const int PRT_RANK_LADDER = 59;
		public const int PRT_RANK_PERSONAL = 60;
		public const int PRT_RANK_SELF_INFO = 65;
		public const int PRT_UPDATE_DATA = 20;
		public const int PRT_VIP_LEVEL_UP = 68;
		public const int PRT_MDP_FINISH = 72;

		// The purchase's end (src/ProtocolController.cs ProtocolSend): it follows MDP_CREATE
		public const int CMD_MDP_CREATE = 41;
		public const int CMD_MDP_FINISH = 42;
		public const int MDP_OK = 0;
		public const int MDP_NO_ORDER = 191;
		public const int UPDATE_MONEY = 0;

		// UPDATE_DATA types (src/DefEnNetObjectUpdateType.cs), REQUIRE level up (src/DefReqType.cs)
		public const int UPDATE_FINISH_ACHIEVEMENT = 4;
		public const int UPDATE_MAIN_EXP = 5;
		public const int REQ_LEVEL_UP = 7;
		/// <summary>achievement.xml rule type of "spin N times" (rule_param1 = N).</summary>
		public const int RULE_SPINS = 1;

		/// <summary>The flags kept per account; flag id n is kept at index n - FLAG_ID_BASE.</summary>
		public const int FLAGS = 10;
		public const int FLAG_ID_BASE = 3;
		public const int ACH_WORDS = 4;

		/// <summary>What the server keeps of the players for these replies.</summary>
		public sealed class Data
		{
			/// <summary>The achievements each account has finished.</summary>
			public readonly Dictionary<uint, HashSet<int>> Achievements = new Dictionary<uint, HashSet<int>>();
			/// <summary>The finished achievements whose reward each account has been paid.</summary>
			public readonly Dictionary<uint, HashSet<int>> Rewarded = new Dictionary<uint, HashSet<int>>();
			public readonly Dictionary<uint, byte[]> Flags = new Dictionary<uint, byte[]>();
			public readonly Dictionary<uint, double> Exp = new Dictionary<uint, double>();
			public readonly Dictionary<uint, int> Spins = new Dictionary<uint, int>();
			/// <summary>The price of each account's open order, what it has paid in all, and the coins bought.</summary>
			public readonly Dictionary<uint, uint> Orders = new Dictionary<uint, uint>();
			public readonly Dictionary<uint, double> Paid = new Dictionary<uint, double>();
			public readonly Dictionary<uint, double> Bought = new Dictionary<uint, double>();

			public void Clear()
			{
				lock (this)
				{
					Achievements.Clear();
					Rewarded.Clear();
					Flags.Clear();
					Exp.Clear();
					Spins.Clear();
					Orders.Clear();
					Paid.Clear();
					Bought.Clear();
				}
			}
		}

		private static readonly ConditionalWeakTable<Server, Data> _all = new ConditionalWeakTable<Server, Data>();

		public static Data Of(Server server) { return _all.GetValue(server, _ => new Data()); }

		public static void Register(Server server)
		{
			Handler startPlaying = server.Commands[Cmd.StartPlaying];
			server.Commands[Cmd.StartPlaying] = (s, r) =>
			{
				startPlaying(s, r);
				if (!s.LoggedIn)
					return;
				SendFlags(s);
				// the country (ISO 3166 code) the settings give the account (country by account), if any
				System.Text.Json.JsonElement country = s.Server.ForAccount("country", s.Account);
				if (country.ValueKind == System.Text.Json.JsonValueKind.String)
					s.Send(new Reply(PRT_LOGIN_EXTRA_INFO).ShortString(country.GetString()));
			};
			server.ClientActions[ACT_VIEW_OTHER_INFO] = OnViewInfo;
			server.ClientActions[ACT_RANK] = OnRank;
			server.ClientActions[ACT_SHARE_ACHIEVEMENT] = OnAchievementClaimed;
			Handler create = server.Commands[CMD_MDP_CREATE];
			server.Commands[CMD_MDP_CREATE] = (s, r) =>
			{
				// string index, i16 item, u32 price: the order's price is kept for its end
				Request copy = new Request(r.Payload);
				copy.ReadString();
				copy.ReadShort();
				uint price = copy.ReadUInt();
				Data d = Of(s.Server);
				lock (d) d.Orders[s.AccId] = price;
				create(s, r);
			};
			server.Commands[CMD_MDP_FINISH] = OnMdpFinish;
			server.ClientActions[ACT_AUTO_SKIP] = (s, a, b) =>
			{
				Data d = Of(s.Server);
				lock (d)
				{
					byte[] flags = FlagsOf(d, s.AccId);
					int i = a - FLAG_ID_BASE;
					if (i >= 0 && i < FLAGS)
						flags[i] = (byte)(b == 0 ? 0 : 1);
				}
				SendFlags(s);
			};
		}

		/// <summary>
		/// The ranking: opening it answers the player's own ranks and the REQUIRE that opens the
		/// page with the time left; the page opened or switched to a type gets that type's lists.
		/// </summary>
		private static void OnRank(Session s, int act, int type)
		{
			List<Player> ranked = Ranked(s, act == RANK_OPEN ? RANK_TYPE_THIS_WEEK : type);
			int self = ranked.FindIndex(p => p.AccId == s.AccId);
			switch (act)
			{
				case RANK_OPEN:
					// RANK_SELF_INFO: u32 this week's rank, u32 last week's, u8 award, u8 award type, u32 coins, u32[8] level rewards
					Reply me = new Reply(PRT_RANK_SELF_INFO).UInt((uint)(self + 1)).UInt(0).Byte(0).Byte(0).UInt(0);
					for (int i = 0; i < 8; i++) me.UInt(0);
					s.Send(me);
					s.SendRequire(REQ_OPEN_HITPARADE, RANK_OPEN, RANK_SECONDS_LEFT);
					break;
				case RANK_OPENED:
				case RANK_SWITCH:
					int first = System.Math.Max(0, System.Math.Min(self - 1, ranked.Count - RANK_ROWS));
					SendRankList(s, PRT_RANK_LADDER, type, ranked, 0, System.Math.Min(RANK_ROWS, ranked.Count), true);
					SendRankList(s, PRT_RANK_PERSONAL, type, ranked, first, RANK_ROWS, false);
					break;
			}
		}

		/// <summary>The players the server knows (and this one), by the type's score, then by account id.</summary>
		private static List<Player> Ranked(Session s, int type)
		{
			SocialData social = SocialData.Of(s.Server);
			List<Player> all;
			lock (social) all = new List<Player>(social.Players.Values);
			if (!all.Exists(p => p.AccId == s.AccId))
				all.Add(new Player { Server = s.Server, AccId = s.AccId, Account = s.Account, WebType = s.WebType });
			all.Sort((x, y) => Score(x, type) != Score(y, type) ? Score(y, type).CompareTo(Score(x, type)) : x.AccId.CompareTo(y.AccId));
			return all;
		}

		/// <summary>A player's score in a rank type: its exp in the exp type, else its coins.</summary>
		private static double Score(Player p, int type) { return type == RANK_TYPE_EXP ? Exp(p.Server, p.AccId, p.Account) : p.Money; }

		/// <summary>
		/// RANK_LADDER / RANK_PERSONAL: u16 type, u16 UID width, u16 name width, (ladder: u16 rows),
		/// then each row u32, u32 acc id, name, u16 level, u8 profile image, UID, f64 score (coins;
		/// the exp, in hundreds, for the exp type), u32 rank, u32 last rank. A row past the list is empty.
		/// </summary>
		private static void SendRankList(Session s, int msg, int type, List<Player> ranked, int first, int rows, bool ladder)
		{
			Reply m = new Reply(msg).Short(type).Short(0).Short(RANK_NAME_SIZE);
			if (ladder)
				m.Short(rows);
			for (int i = first; i < first + rows; i++)
			{
				Player p = i < ranked.Count ? ranked[i] : null;
				byte[] name = new byte[RANK_NAME_SIZE];
				if (p != null)
				{
					byte[] b = Encoding.UTF8.GetBytes(p.Account);
					System.Array.Copy(b, name, System.Math.Min(b.Length, RANK_NAME_SIZE - 1));
				}
				m.UInt(0).UInt(p == null ? 0 : p.AccId).Bytes(name).Short(p == null ? 0 : Level(s.Server, p.AccId, p.Account)).Byte(0)
					.Double(p == null ? 0 : Score(p, type)).UInt(p == null ? 0u : (uint)(i + 1)).UInt(0);
			}
			s.Send(m);
		}

		/// <summary>
		/// The play records: the stake is added to the experience (a new level is told by
		/// REQUIRE LEVEL_UP and its reward paid before the experience's UPDATE_DATA), a spin achievement whose count
		/// is reached is finished (UPDATE_DATA FINISH_ACHIEVEMENT, value3 1 = newly done), and the
		/// spin counts for the daily quests.
		/// </summary>
		public static void OnSpinPlayed(Session s, double stake)
		{
			Data d = Of(s.Server);
			double oldExp = Exp(s), exp;
			int spins;
			lock (d)
			{
				d.Exp[s.AccId] = exp = oldExp + stake;
				d.Spins.TryGetValue(s.AccId, out spins);
				d.Spins[s.AccId] = ++spins;
			}
			int level = LevelOf(s.Server, exp);
			if (level > LevelOf(s.Server, oldExp))
			{
				s.SendRequire(REQ_LEVEL_UP, level, 0);
				foreach (XmlElement row in Rows(s.Server, "common/setting/level.xml", "level"))
					if (row.GetAttribute("id") == level.ToString())
						Coins.Pay(s, double.Parse(row.GetAttribute("time_reward")));    // the popup's reward (cs_level_data_xml.getReward)
			}
			s.Send(new Reply(PRT_UPDATE_DATA).UInt(s.NetId).UInt(s.AccId).Short(UPDATE_MAIN_EXP).Int(0).Int(0).Double(exp));

			foreach (XmlElement a in Rows(s.Server, "us/setting/achievement.xml", "achievement"))
			{
				int id = int.Parse(a.GetAttribute("id"));
				if (a.GetAttribute("rule_type") != RULE_SPINS.ToString() || int.Parse(a.GetAttribute("rule_param1")) != spins)
					continue;
				lock (d)
				{
					HashSet<int> done;
					if (!d.Achievements.TryGetValue(s.AccId, out done))
						d.Achievements[s.AccId] = done = new HashSet<int>();
					if (!done.Add(id))
						continue;
				}
				s.Send(new Reply(PRT_UPDATE_DATA).UInt(s.NetId).UInt(s.AccId).Short(UPDATE_FINISH_ACHIEVEMENT).Int(id).Int(0).Double(1));
			}
			Social.OnQuestSpin(s);
		}

		/// <summary>
		/// The achievement hint's coins reached the top bar (a = the achievement): its reward_money
		/// is paid once, when the account has finished it.
		/// </summary>
		private static void OnAchievementClaimed(Session s, int id, int share)
		{
			Data d = Of(s.Server);
			lock (d)
			{
				HashSet<int> paid;
				if (!DoneOf(s, s.AccId).Contains(id))
					return;
				if (!d.Rewarded.TryGetValue(s.AccId, out paid))
					d.Rewarded[s.AccId] = paid = new HashSet<int>();
				if (!paid.Add(id))
					return;
			}
			foreach (XmlElement a in Rows(s.Server, "us/setting/achievement.xml", "achievement"))
				if (a.GetAttribute("id") == id.ToString())
					Coins.Pay(s, double.Parse(a.GetAttribute("reward_money")));
		}

		/// <summary>
		/// The store's receipt ends the open order: MDP_FINISH (u8 0 = done, 191 = no order), the
		/// coins bought (UPDATE_DATA money; COINS_PER_PRICE a price unit), and when the pay in all
		/// reaches a new VIP level (vipfactor.xml threshholds), SELF with it before the coins and
		/// VIP_LEVEL_UP after them.
		/// </summary>
		private static void OnMdpFinish(Session s, Request r)
		{
			Data d = Of(s.Server);
			int oldVip, vip;
			double coins;
			lock (d)
			{
				uint price;
				if (!d.Orders.TryGetValue(s.AccId, out price))
				{
					s.Send(new Reply(PRT_MDP_FINISH).Byte(MDP_NO_ORDER));
					return;
				}
				d.Orders.Remove(s.AccId);
				oldVip = VipLevel(s);
				double paid, bought;
				d.Paid.TryGetValue(s.AccId, out paid);
				d.Paid[s.AccId] = paid + price;
				d.Bought.TryGetValue(s.AccId, out bought);
				coins = (double)price * Rewards.COINS_PER_PRICE;
				d.Bought[s.AccId] = bought + coins;
				vip = VipLevel(s);
			}
			s.Send(new Reply(PRT_MDP_FINISH).Byte(MDP_OK));
			if (vip > oldVip)
				LoginHandlers.SendSelf(s);
			Coins.Pay(s, coins);
			if (vip > oldVip)
				s.Send(new Reply(PRT_VIP_LEVEL_UP));
		}

		/// <summary>
		/// The player's experience: an account starts at the exp of its level in the settings'
		/// start_level (by account; level 1 when none).
		/// </summary>
		public static double Exp(Session s) { return Exp(s.Server, s.AccId, s.Account); }

		public static double Exp(Server server, uint acc, string account)
		{
			Data d = Of(server);
			lock (d)
			{
				double exp;
				if (!d.Exp.TryGetValue(acc, out exp))
				{
					System.Text.Json.JsonElement start = server.ForAccount("start_level", account);
					if (start.ValueKind == System.Text.Json.JsonValueKind.Number)
						foreach (XmlElement row in Rows(server, "common/setting/level.xml", "level"))
							if (row.GetAttribute("id") == start.GetInt32().ToString())
								exp = double.Parse(row.GetAttribute("exp")) * 100;
					d.Exp[acc] = exp;
				}
				return exp;
			}
		}

		/// <summary>The player's level (by its experience).</summary>
		public static int Level(Session s) { return LevelOf(s.Server, Exp(s)); }

		public static int Level(Server server, uint acc, string account) { return LevelOf(server, Exp(server, acc, account)); }

		public static double TotalPay(Session s)
		{
			Data d = Of(s.Server);
			double paid;
			lock (d) d.Paid.TryGetValue(s.AccId, out paid);
			return paid;
		}

		/// <summary>The VIP level of the pay in all: the highest vipfactor.xml level whose threshhold it reaches (1 at least).</summary>
		public static int VipLevel(Session s)
		{
			double paid = TotalPay(s);
			int level = 1;
			foreach (XmlElement row in Rows(s.Server, "common/setting/vipfactor.xml", "vip"))
				if (paid >= double.Parse(row.GetAttribute("threshhold")))
					level = System.Math.Max(level, int.Parse(row.GetAttribute("id")));
			return level;
		}

		/// <summary>The vipfactor.xml row of the player's VIP level.</summary>
		public static XmlElement VipRow(Session s)
		{
			string level = VipLevel(s).ToString();
			foreach (XmlElement row in Rows(s.Server, "common/setting/vipfactor.xml", "vip"))
				if (row.GetAttribute("id") == level)
					return row;
			return null;
		}

		/// <summary>The level of an experience: the highest level.xml row whose exp it reaches.</summary>
		private static int LevelOf(Server server, double exp)
		{
			int level = 1;
			foreach (XmlElement row in Rows(server, "common/setting/level.xml", "level"))
				if (exp >= double.Parse(row.GetAttribute("exp")) * 100)     // level.xml keeps exp in hundreds (cs_xml_data.getLevelUpExp)
					level = System.Math.Max(level, int.Parse(row.GetAttribute("id")));
			return level;
		}

		/// <summary>The records of one of the patch server's data files (casino/PATH), under its root.</summary>
		internal static XmlNodeList Rows(Server server, string path, string record)
		{
			XmlDocument doc = new XmlDocument { XmlResolver = null };
			doc.Load(Path.Combine(server.DataDir, "patch", "casino", path));
			return doc.SelectNodes("/*/" + record);
		}

		private static byte[] FlagsOf(Data d, uint acc)
		{
			byte[] flags;
			if (!d.Flags.TryGetValue(acc, out flags))
				d.Flags[acc] = flags = new byte[FLAGS];
			return flags;
		}

		/// <summary>PLAYER_EX_FLAGS_DATA: u8 count, a byte (1 = on) per flag.</summary>
		private static void SendFlags(Session s)
		{
			Data d = Of(s.Server);
			Reply m = new Reply(PRT_PLAYER_EX_FLAGS_DATA).Byte(FLAGS);
			lock (d) m.Bytes(FlagsOf(d, s.AccId));
			s.Send(m);
		}

		private static void OnViewInfo(Session s, int a, int b)
		{
			uint acc = (uint)a;
			string account;
			double money;
			if (acc == s.AccId)
			{
				account = s.Account;
				money = Coins.Of(s);
			}
			else
			{
				Player p;
				SocialData social = SocialData.Of(s.Server);
				lock (social) social.Players.TryGetValue(acc, out p);
				if (p == null)
					return;
				account = p.Account;
				money = p.Money;
			}
			if (b == 2)
				SendAchievements(s, acc);
			else
				SendProfile(s, acc, account, money);
		}

		/// <summary>
		/// REQUEST_PLAYERINFO: the full show info (as in SELF: state, acc id, web type, UID and
		/// nickname lengths, points, exp, level, title, flag, money, chips, achievement points, highest
		/// money, highest win, the achievement and week-win lists, fan page, profile image), then the
		/// UID and nickname bytes.
		/// </summary>
		private static void SendProfile(Session s, uint acc, string account, double money)
		{
			string nickname;
			int image;
			Account.PickedBy(s.Server, account, out nickname, out image);
			byte[] uid = Encoding.UTF8.GetBytes(account);
			byte[] nick = Encoding.UTF8.GetBytes(nickname);
			HashSet<int> done = DoneOf(s, acc);
			Reply m = new Reply(PRT_REQUEST_PLAYERINFO)
				.Byte(0).UInt(acc).Short(0).Short(uid.Length).Short(nick.Length)
				.Int(0).Int(0).Double(Exp(s.Server, acc, account)).Short(Level(s.Server, acc, account)).Short(0).UInt(0)
				.Double(money).Double(0).UInt(AchievementPoints(s, done)).Double(money).Double(0);
			for (int i = 0; i < 2 + 5; i++) m.Short(0);         // tournament best, special
			List<int> recent = new List<int>(done);
			for (int i = 0; i < 3; i++) m.Short(i < recent.Count ? recent[i] : 0);
			for (int i = 0; i < 10; i++) m.Double(0);           // week win
			m.Byte(0).Byte(image).Bytes(uid).Bytes(nick);
			s.Send(m);
		}

		/// <summary>The points of the finished achievements (achievement.xml ach_points).</summary>
		private static uint AchievementPoints(Session s, HashSet<int> done)
		{
			uint points = 0;
			foreach (XmlElement a in Rows(s.Server, "us/setting/achievement.xml", "achievement"))
				if (done.Contains(int.Parse(a.GetAttribute("id"))))
					points += uint.Parse(a.GetAttribute("ach_points"));
			return points;
		}

		/// <summary>ACHIEVEMENT_DATA: u32, u32 acc id, u8 type, u16 words, u32 words (bit j of word i = id i*32+j done).</summary>
		public static void SendAchievements(Session s, uint acc)
		{
			uint[] words = new uint[ACH_WORDS];
			foreach (int id in DoneOf(s, acc))
				if (id >= 0 && id < ACH_WORDS * 32)
					words[id / 32] |= 1u << (id % 32);
			Reply m = new Reply(Msg.AchievementData).UInt(0).UInt(acc).Byte(0).Short(ACH_WORDS);
			foreach (uint w in words) m.UInt(w);
			s.Send(m);
		}

		private static HashSet<int> DoneOf(Session s, uint acc)
		{
			Data d = Of(s.Server);
			lock (d)
			{
				HashSet<int> done;
				return d.Achievements.TryGetValue(acc, out done) ? new HashSet<int>(done) : new HashSet<int>();
			}
		}
	}
}

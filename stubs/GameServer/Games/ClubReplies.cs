// Stand-in for the game server: the club (commands 104-131).
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The club, kept in SocialData: the system is open (told after the login data); clubs are
	/// created, joined (at once when the club joins automatically, else by the president's
	/// approval or by an invitation), shown, managed and left as the requests ask, and ranked by
	/// their money; creating one and donating take the player's coins, a level-up the club's money,
	/// and a club ranked within clubrankreward.xml has its reward. Every reply carries the success
	/// code 0 where cs_club_control reads one.
	/// </summary>
	public static class ClubReplies
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_GET_CLUB_MEMBERS = 104;
		public const int CMD_GET_CLUB_MEMBER_INFO = 105;
		public const int CMD_GET_SELF_CLUB_INFO = 106;
		public const int CMD_CREATE_CLUB = 107;
		public const int CMD_APPLY_FOR_CLUB_JOIN = 108;
		public const int CMD_GET_CLUB_APPLICATION = 109;
		public const int CMD_GET_APPLY_PLAYER_DATA = 110;
		public const int CMD_MODIFY_APPLY_PLAYER = 111;
		public const int CMD_CLUB_FAST_JOIN = 112;
		public const int CMD_QUIT_CLUB = 113;
		public const int CMD_DISMISS_CLUB = 114;
		public const int CMD_MODIFY_CLUB_CLASS = 115;
		public const int CMD_CLUB_DONATE = 116;
		public const int CMD_CLUB_LEVEL_UP = 117;
		public const int CMD_CLUB_APPLY_SETTING = 118;
		public const int CMD_GET_RANDOM_CLUB_FOR_JOIN = 119;
		public const int CMD_GET_CLUB_PRESIDENT_INFO = 120;
		public const int CMD_CLUB_INVITE = 121;
		public const int CMD_GET_CLUB_INVITATIONS = 122;
		public const int CMD_MODIFY_INVITATIONS = 123;
		public const int CMD_GET_INVITE_CLUB_INFO = 124;
		public const int CMD_MODIFY_ANNOUNCEMENT = 125;
		public const int CMD_SEARCH_CLUB_BY_ID = 126;
		public const int CMD_GET_PLAYER_INFO_FOR_CLUB_INVITE = 127;
		public const int CMD_GET_CLUB_LADDER = 128;
		public const int CMD_HAVE_CLUB_LADDER_REWARD = 129;
		public const int CMD_GET_CLUB_LADDER_REWARD = 130;
		public const int CMD_GET_ONE_CLUB_RANK = 131;

		// Replies (ProtocolRecv)
		public const int PRT_GET_CLUB_MEMBERS = 205;
		public const int PRT_GET_CLUB_MEMBER_INFO = 206;
		public const int PRT_GET_SELF_CLUB_INFO = 207;
		public const int PRT_CREATE_CLUB_FAILED = 208;
		public const int PRT_CREATE_CLUB_SUCCESS = 209;
		public const int PRT_ADD_CLUB_MEMBER_RESULT = 210;
		public const int PRT_APPLY_FOR_CLUB_RESULT = 211;
		public const int PRT_GET_CLUB_APPLICATION = 212;
		public const int PRT_GET_APPLY_PLAYER_DATA = 213;
		public const int PRT_QUIT_CLUB = 214;
		public const int PRT_DISMISS_CLUB = 215;
		public const int PRT_MODIFY_CLUB_CLASS = 216;
		public const int PRT_CLUB_DONATE = 217;
		public const int PRT_CLUB_LEVEL_UP = 218;
		public const int PRT_CLUB_APPLY_SETTING = 219;
		public const int PRT_GET_RANDOM_CLUB_FOR_JOIN = 220;
		public const int PRT_GET_CLUB_PRESIDENT_INFO = 221;
		public const int PRT_CLUB_INVITE = 224;
		public const int PRT_GET_CLUB_INVITATIONS = 225;
		public const int PRT_GET_INVITE_CLUB_INFO = 226;
		public const int PRT_MODIFY_ANNOUNCEMENT = 227;
		public const int PRT_SEARCH_CLUB_BY_ID = 228;
		public const int PRT_GET_PLAYER_INFO_FOR_CLUB_INVITE = 229;
		public const int PRT_IS_CLUB_SYSTEM_OPEN = 230;
		public const int PRT_CLUB_RANK_LADDER = 231;
		public const int PRT_HAVE_CLUB_LADDER_REWARD = 234;
		public const int PRT_GET_CLUB_LADDER_REWARD = 235;
		public const int PRT_GET_ONE_CLUB_RANK = 237;

		/// <summary>ClubClass: member, leader (president).</summary>
		public const int MEMBER = 0;
		public const int LEADER = 1;
		/// <summary>ApplyToClub: join at once, by approval, closed.</summary>
		public const int APPLY_AUTO = 0;
		public const int APPLY_MANUAL = 1;
		public const int APPLY_CLOSE = 2;
		/// <summary>The success code cs_club_control compares with (its CLUB_*_SUCCESS, all 0).</summary>
		public const int OK = 0;
		/// <summary>An application taken (onApplyClubForClubJoin); refused.</summary>
		public const int APPLY_TAKEN = 1;
		public const int APPLY_REFUSED = 2;
		/// <summary>Add-member failure: no club to join (the client's "club does not exist", message 7392).</summary>
		public const int ADD_NO_CLUB = 1;
		/// <summary>CreateClub failure: already in a club; not enough money (cs_club_control's CreateClubResult).</summary>
		public const int CREATE_IN_CLUB = 2;
		public const int CREATE_NO_MONEY = 11;
		/// <summary>ClubDonate failure: not enough money; LevelUpClub failure: not enough club money, the top level.</summary>
		public const int DONATE_NO_MONEY = 3;
		public const int LEVELUP_NO_MONEY = 3;
		public const int LEVELUP_MAX = 4;
		/// <summary>The table slots a SELF_CLUB_INFO record always carries.</summary>
		public const int TABLE_SLOTS = 5;
		/// <summary>sendModifyInvitation's answer: accepted.</summary>
		public const int INVITE_ACCEPT = 1;
		public const int APPLICANT_ACCEPT = 1;
		/// <summary>HAVE_CLUB_LADDER_REWARD: a reward to collect; the rewards of a clubrankreward.xml row.</summary>
		public const int HAVE_REWARD = 2;
		public const int LADDER_REWARDS = 8;

		public static void Register(Server server)
		{
			// The system is open: told with the login data (after the login's own replies).
			Handler login = server.Commands[Cmd.StartPlaying];
			server.Commands[Cmd.StartPlaying] = (s, r) =>
			{
				login(s, r);
				if (s.LoggedIn)
					s.Send(new Reply(PRT_IS_CLUB_SYSTEM_OPEN).Short(1));
			};

			server.Commands[CMD_GET_CLUB_MEMBERS] = OnMembers;
			server.Commands[CMD_GET_CLUB_MEMBER_INFO] = (s, r) => OnPlayers(s, r, r.ReadInt(), PRT_GET_CLUB_MEMBER_INFO, true);
			server.Commands[CMD_GET_SELF_CLUB_INFO] = (s, r) => SendSelfClub(s);
			server.Commands[CMD_CREATE_CLUB] = OnCreate;
			server.Commands[CMD_APPLY_FOR_CLUB_JOIN] = OnApply;
			server.Commands[CMD_GET_CLUB_APPLICATION] = (s, r) => SendApplications(s, D(s).FindClub(r.ReadUInt()));
			server.Commands[CMD_GET_APPLY_PLAYER_DATA] = OnApplicantData;
			server.Commands[CMD_MODIFY_APPLY_PLAYER] = OnReview;
			server.Commands[CMD_CLUB_FAST_JOIN] = OnFastJoin;
			server.Commands[CMD_QUIT_CLUB] = OnQuit;
			server.Commands[CMD_DISMISS_CLUB] = OnDismiss;
			server.Commands[CMD_MODIFY_CLUB_CLASS] = OnModifyClass;
			server.Commands[CMD_CLUB_DONATE] = OnDonate;
			server.Commands[CMD_CLUB_LEVEL_UP] = OnLevelUp;
			server.Commands[CMD_CLUB_APPLY_SETTING] = OnApplySetting;
			server.Commands[CMD_GET_RANDOM_CLUB_FOR_JOIN] = OnRandomClubs;
			server.Commands[CMD_GET_CLUB_PRESIDENT_INFO] = (s, r) => OnPlayers(s, r, r.ReadInt(), PRT_GET_CLUB_PRESIDENT_INFO, false);
			server.Commands[CMD_CLUB_INVITE] = OnInvite;
			server.Commands[CMD_GET_CLUB_INVITATIONS] = (s, r) => SendInvitations(s);
			server.Commands[CMD_MODIFY_INVITATIONS] = OnAnswerInvite;
			server.Commands[CMD_GET_INVITE_CLUB_INFO] = OnInviteClubInfo;
			server.Commands[CMD_MODIFY_ANNOUNCEMENT] = OnAnnouncement;
			server.Commands[CMD_SEARCH_CLUB_BY_ID] = OnSearch;
			server.Commands[CMD_GET_PLAYER_INFO_FOR_CLUB_INVITE] = (s, r) =>
			{
				r.ReadString();
				string[] strings = r.Strings();
				Player p = strings.Length > 0 ? D(s).FindByGid(strings[0]) : null;
				s.Send(D(s).PlayerInfo(new Reply(PRT_GET_PLAYER_INFO_FOR_CLUB_INVITE), p, false));
			};
			server.Commands[CMD_GET_CLUB_LADDER] = OnLadder;
			server.Commands[CMD_HAVE_CLUB_LADDER_REWARD] = OnHaveReward;
			server.Commands[CMD_GET_CLUB_LADDER_REWARD] = OnGetReward;
			server.Commands[CMD_GET_ONE_CLUB_RANK] = OnOneRank;
		}

		private static SocialData D(Session s)
		{
			SocialData d = SocialData.Of(s.Server);
			d.See(s);
			return d;
		}

		/// <summary>
		/// ClubInfo as readClubInfo reads it: u32 id, i32 level, title, purpose, announcement
		/// (u16 length + text each), u64 money, i32 banner, u8 apply, i32 members, u32 president,
		/// u16 flag style, u16 flag pattern, u32 flag colour.
		/// </summary>
		private static Reply ClubInfo(Reply m, Club c)
		{
			return m.UInt(c.Id).Int(c.Level).ShortString(c.Title).ShortString(c.Purpose).ShortString(c.Announcement)
				.Bytes(System.BitConverter.GetBytes((ulong)c.Money)).Int(c.Banner).Byte(c.Apply).Int(c.Members.Count)
				.UInt(c.President).Short(c.FlagStyle).Short(c.FlagPattern).UInt(c.FlagColor);
		}

		// → i32 count, each u32 account, u32 club, i32 class, u32 reputation
		private static void OnMembers(Session s, Request r)
		{
			Club c = D(s).ClubOf(s.AccId);
			List<KeyValuePair<uint, int>> members;
			lock (D(s)) members = c != null ? c.Members.ToList() : new List<KeyValuePair<uint, int>>();
			Reply m = new Reply(PRT_GET_CLUB_MEMBERS).Int(members.Count);
			foreach (KeyValuePair<uint, int> kv in members)
				m.UInt(kv.Key).UInt(c.Id).Int(kv.Value).UInt(0);
			s.Send(m);
		}

		// n × u32 account → one player record each (with where it plays for members)
		private static void OnPlayers(Session s, Request r, int n, int reply, bool online)
		{
			SocialData d = D(s);
			for (int i = 0; i < n; i++)
			{
				Player p = d.Find(r.ReadUInt());
				if (p != null)
					s.Send(d.PlayerInfo(new Reply(reply), p, online));
			}
		}

		/// <summary>
		/// i32 count (0 or 1), then i32 own class, u32 reputation, the club, u32 club table, i32
		/// table bet, u8 table count, i32 next table time, 5 × (u32 account, u16 length + name,
		/// i32 profile image, i32 login type, u16 length + UID): the club table and who sits there.
		/// </summary>
		public static void SendSelfClub(Session s)
		{
			SocialData d = D(s);
			Club c = d.ClubOf(s.AccId);
			Reply m = new Reply(PRT_GET_SELF_CLUB_INFO);
			if (c == null)
			{
				s.Send(m.Int(0));
				return;
			}
			lock (d)
			{
				ClubInfo(m.Int(1).Int(c.Members[s.AccId]).UInt(0), c).UInt(c.Table).Int(c.TableBet).Byte(c.TableSeats.Count).Int(0);
				for (int i = 0; i < TABLE_SLOTS; i++)
				{
					Player p = i < c.TableSeats.Count ? d.Find(c.TableSeats[i]) : null;
					if (p == null)
						m.UInt(0).ShortString(string.Empty).Int(0).Int(0).ShortString(string.Empty);
					else
						m.UInt(p.AccId).ShortString(p.Account).Int(0).Int(p.WebType).ShortString(p.Account);
				}
			}
			s.Send(m);
		}

		/// <summary>
		/// Title, purpose, notice (u16 length + bytes each), i16 style, i16 pattern, u32 colour,
		/// u8 apply → CREATE_CLUB_SUCCESS: u32 club, u16 length + title, u8 apply, u16 members,
		/// u16 banner, u32 president, i32 level, u8 success, the club's price (clubsetting.xml
		/// CREATE_COST) taken; or CREATE_CLUB_FAILED (u8 0, i32 code) for a player already in a club
		/// or short of the price; the player joins the club's chat channel.
		/// </summary>
		private static void OnCreate(Session s, Request r)
		{
			SocialData d = D(s);
			string title = Text(r), purpose = Text(r), notice = Text(r);
			int style = r.ReadShort();
			int pattern = r.ReadShort();
			uint color = r.ReadUInt();
			int apply = r.ReadByte();
			if (d.ClubOf(s.AccId) != null || !Coins.Take(s, Setting(s, "CREATE_COST")))
			{
				s.Send(new Reply(PRT_CREATE_CLUB_FAILED).Byte(0).Int(d.ClubOf(s.AccId) != null ? CREATE_IN_CLUB : CREATE_NO_MONEY));
				return;
			}
			Coins.Send(s);
			Club c = d.NewClub(s.AccId);
			c.Title = title;
			c.Purpose = purpose;
			c.Announcement = notice;
			c.FlagStyle = style;
			c.FlagPattern = pattern;
			c.FlagColor = color;
			c.Apply = apply;
			s.Send(new Reply(PRT_CREATE_CLUB_SUCCESS).UInt(c.Id).ShortString(c.Title).Byte(c.Apply)
				.Short(c.Members.Count).Short(c.Banner).UInt(c.President).Int(c.Level).Byte(1));
			SendChannel(s.Server, s.AccId);
		}

		private static string Text(Request r)
		{
			int len = r.ReadShort();
			byte[] b = new byte[System.Math.Max(0, System.Math.Min(len, r.Remaining))];
			for (int i = 0; i < b.Length; i++)
				b[i] = (byte)r.ReadByte();
			return Encoding.UTF8.GetString(b);
		}

		/// <summary>ADD_CLUB_MEMBER_RESULT: u32 club, u32 account, i32 class, i32 info, u8 success, u8 code.</summary>
		private static void SendAdded(Session s, Club c, uint acc, int code)
		{
			s.Send(new Reply(PRT_ADD_CLUB_MEMBER_RESULT).UInt(c != null ? c.Id : 0).UInt(acc)
				.Int(MEMBER).Int(0).Byte(code == OK ? 1 : 0).Byte(code));
		}

		/// <summary>The club's new member joins its club's chat channel, when online.</summary>
		private static void Join(SocialData d, Club c, uint acc)
		{
			lock (d)
			{
				c.Members[acc] = MEMBER;
				c.Applicants.Remove(acc);
				d.InvitationsOf(acc).Remove(c.Id);
			}
			SendChannel(d.Server, acc);
		}

		/// <summary>CHANNEL_ENTERCHL of the player's club's chat to the player, when online and in a club: i16 ack, u8 type 5, i32 club, i32 room.</summary>
		public static void SendChannel(Server server, uint acc)
		{
			SocialData d = SocialData.Of(server);
			Club c = d.ClubOf(acc);
			Session s;
			lock (d) d.Online.TryGetValue(acc, out s);
			if (c != null && s != null)
				s.Send(new Reply(Social.PRT_CHANNEL_ENTERCHL).Short(Social.ACK_SUCCESS).Byte(Social.CHAT_TYPE_CLUB).Int((int)c.Id).Int(Social.CHAT_FIRST_ROOM));
		}

		// u32 club → APPLY result (u8 1 taken, else refused); a club that joins at once adds the player
		private static void OnApply(Session s, Request r)
		{
			SocialData d = D(s);
			Club c = d.FindClub(r.ReadUInt());
			if (c == null || c.Apply == APPLY_CLOSE || d.ClubOf(s.AccId) != null)
			{
				s.Send(new Reply(PRT_APPLY_FOR_CLUB_RESULT).Byte(APPLY_REFUSED));
				return;
			}
			s.Send(new Reply(PRT_APPLY_FOR_CLUB_RESULT).Byte(APPLY_TAKEN));
			if (c.Apply == APPLY_AUTO)
			{
				Join(d, c, s.AccId);
				SendAdded(s, c, s.AccId, OK);
			}
			else
				lock (d) if (!c.Applicants.Contains(s.AccId)) c.Applicants.Add(s.AccId);
		}

		// → i32 count, u32 accounts of the players waiting for approval
		private static void SendApplications(Session s, Club c)
		{
			List<uint> list;
			lock (D(s)) list = c != null ? new List<uint>(c.Applicants) : new List<uint>();
			Reply m = new Reply(PRT_GET_CLUB_APPLICATION).Int(list.Count);
			foreach (uint acc in list)
				m.UInt(acc);
			s.Send(m);
		}

		// i16 count, u32 accounts → each: u32 account, UID, u16 login type, nickname, u8 image, f64 exp, u32 points, f64 money
		private static void OnApplicantData(Session s, Request r)
		{
			SocialData d = D(s);
			int n = r.ReadShort();
			for (int i = 0; i < n; i++)
			{
				Player p = d.Find(r.ReadUInt());
				if (p == null)
					continue;
				s.Send(new Reply(PRT_GET_APPLY_PLAYER_DATA).UInt(p.AccId).ShortString(p.Account).Short(p.WebType)
					.ShortString(p.Account).Byte(0).Double(PlayerReplies.Exp(s.Server, p.AccId, p.Account)).UInt(0).Double(p.Money));
			}
		}

		// u32 account, u8 accept → the applicant joins (ADD_CLUB_MEMBER_RESULT) or is dropped; the list again
		private static void OnReview(Session s, Request r)
		{
			SocialData d = D(s);
			uint acc = r.ReadUInt();
			int accept = r.ReadByte();
			Club c = d.ClubOf(s.AccId);
			if (c == null)
				return;
			if (accept == APPLICANT_ACCEPT)
			{
				Join(d, c, acc);
				SendAdded(s, c, acc, OK);
			}
			else
				lock (d) c.Applicants.Remove(acc);
			SendApplications(s, c);
		}

		// → joins the first club that takes players at once and has room
		private static void OnFastJoin(Session s, Request r)
		{
			SocialData d = D(s);
			Club c = null;
			if (d.ClubOf(s.AccId) == null)
				lock (d) c = d.Clubs.Values.FirstOrDefault(x => x.Apply == APPLY_AUTO);
			if (c == null)
			{
				SendAdded(s, null, s.AccId, ADD_NO_CLUB);
				return;
			}
			Join(d, c, s.AccId);
			SendAdded(s, c, s.AccId, OK);
		}

		// u32 account (self: leave; another: kick) → u32 club, u32 account, i32, u8 success, u8 code; after a kick the club's new info
		private static void OnQuit(Session s, Request r)
		{
			SocialData d = D(s);
			uint acc = r.ReadUInt();
			Club c = d.ClubOf(s.AccId);
			if (c != null)
				lock (d) c.Members.Remove(acc);
			s.Send(new Reply(PRT_QUIT_CLUB).UInt(c != null ? c.Id : 0).UInt(acc).Int(0).Byte(1).Byte(OK));
			if (acc != s.AccId)
				SendSelfClub(s);
		}

		// → u32 club, u16 length + title, u8 code; the club is gone
		private static void OnDismiss(Session s, Request r)
		{
			SocialData d = D(s);
			Club c = d.ClubOf(s.AccId);
			if (c != null)
				lock (d) d.Clubs.Remove(c.Id);
			s.Send(new Reply(PRT_DISMISS_CLUB).UInt(c != null ? c.Id : 0).ShortString(c != null ? c.Title : string.Empty).Byte(OK));
		}

		// u32 account, i32 class → u32 account, i32 class, u8 code; a new leader's old class goes to the leader who made it
		private static void OnModifyClass(Session s, Request r)
		{
			SocialData d = D(s);
			uint acc = r.ReadUInt();
			int cls = r.ReadInt();
			Club c = d.ClubOf(s.AccId);
			if (c != null)
				lock (d)
					if (c.Members.ContainsKey(acc))
					{
						if (cls == LEADER && c.Members[s.AccId] == LEADER)
						{
							c.Members[s.AccId] = c.Members[acc];
							c.President = acc;
						}
						c.Members[acc] = cls;
					}
			s.Send(new Reply(PRT_MODIFY_CLUB_CLASS).UInt(acc).Int(cls).Byte(OK));
		}

		// f64 money → u32 club, f64 donated, f64 club money, f64 today's total, u8 code; the money taken from the player
		private static void OnDonate(Session s, Request r)
		{
			SocialData d = D(s);
			double money = r.ReadDouble();
			Club c = d.ClubOf(s.AccId);
			if (c == null)
				return;
			if (!Coins.Take(s, money))
			{
				s.Send(new Reply(PRT_CLUB_DONATE).UInt(c.Id).Double(0).Double(c.Money).Double(0).Byte(DONATE_NO_MONEY));
				return;
			}
			Coins.Send(s);
			lock (d) c.Money += money;
			s.Send(new Reply(PRT_CLUB_DONATE).UInt(c.Id).Double(money).Double(c.Money).Double(money).Byte(OK));
		}

		/// <summary>
		/// → u32 club, i32 level, u64 money, u8 code: the next level's cost (clubsetting.xml
		/// UPGRADE_COST2..) taken from the club's money; none past LEVEL_MAX or with too little money.
		/// </summary>
		private static void OnLevelUp(Session s, Request r)
		{
			SocialData d = D(s);
			Club c = d.ClubOf(s.AccId);
			if (c == null)
				return;
			double cost = Setting(s, "UPGRADE_COST" + (c.Level + 1));
			int code = c.Level >= Setting(s, "LEVEL_MAX") ? LEVELUP_MAX : c.Money < cost ? LEVELUP_NO_MONEY : OK;
			if (code == OK)
				lock (d)
				{
					c.Money -= cost;
					c.Level++;
				}
			s.Send(new Reply(PRT_CLUB_LEVEL_UP).UInt(c.Id).Int(c.Level).Bytes(System.BitConverter.GetBytes((ulong)c.Money)).Byte(code));
		}

		/// <summary>clubsetting.xml's value of the setting named (0 when none).</summary>
		private static double Setting(Session s, string name)
		{
			foreach (System.Xml.XmlElement e in PlayerReplies.Rows(s.Server, "common/setting/clubsetting.xml", "setting"))
				if (e.GetAttribute("setting_name") == name)
					return double.Parse(e.GetAttribute("setting_value"));
			return 0;
		}

		// u8 apply → u32 club, u8 apply, u8 code
		private static void OnApplySetting(Session s, Request r)
		{
			SocialData d = D(s);
			int apply = r.ReadByte();
			Club c = d.ClubOf(s.AccId);
			if (c == null)
				return;
			c.Apply = apply;
			s.Send(new Reply(PRT_CLUB_APPLY_SETTING).UInt(c.Id).Byte(apply).Byte(OK));
		}

		// → i32 count, the clubs the player could join (all but its own)
		private static void OnRandomClubs(Session s, Request r)
		{
			SocialData d = D(s);
			List<Club> list;
			lock (d) list = d.Clubs.Values.Where(c => !c.Members.ContainsKey(s.AccId)).ToList();
			Reply m = new Reply(PRT_GET_RANDOM_CLUB_FOR_JOIN).Int(list.Count);
			foreach (Club c in list)
				ClubInfo(m, c);
			s.Send(m);
		}

		// i32 count, u32 accounts → each invited to the player's club; u8 code
		private static void OnInvite(Session s, Request r)
		{
			SocialData d = D(s);
			int n = r.ReadInt();
			Club c = d.ClubOf(s.AccId);
			for (int i = 0; i < n; i++)
			{
				uint acc = r.ReadUInt();
				if (c != null)
					lock (d) if (!d.InvitationsOf(acc).Contains(c.Id)) d.InvitationsOf(acc).Add(c.Id);
			}
			s.Send(new Reply(PRT_CLUB_INVITE).Byte(OK));
		}

		// → u8 retrieve, i32 count, u32 clubs that invited the player
		private static void SendInvitations(Session s)
		{
			SocialData d = D(s);
			List<uint> list;
			lock (d) list = d.InvitationsOf(s.AccId).Where(id => d.Clubs.ContainsKey(id)).ToList();
			Reply m = new Reply(PRT_GET_CLUB_INVITATIONS).Byte(1).Int(list.Count);
			foreach (uint id in list)
				m.UInt(id);
			s.Send(m);
		}

		// u32 club, u8 answer → accepted: the player joins (ADD_CLUB_MEMBER_RESULT); the invitations again
		private static void OnAnswerInvite(Session s, Request r)
		{
			SocialData d = D(s);
			Club c = d.FindClub(r.ReadUInt());
			int answer = r.ReadByte();
			if (c != null && answer == INVITE_ACCEPT && d.ClubOf(s.AccId) == null)
			{
				Join(d, c, s.AccId);
				SendAdded(s, c, s.AccId, OK);
			}
			else if (c != null)
				lock (d) d.InvitationsOf(s.AccId).Remove(c.Id);
			SendInvitations(s);
		}

		// i32 count, u32 clubs → i32 count, the clubs
		private static void OnInviteClubInfo(Session s, Request r)
		{
			SocialData d = D(s);
			int n = r.ReadInt();
			List<Club> list = new List<Club>();
			for (int i = 0; i < n; i++)
			{
				Club c = d.FindClub(r.ReadUInt());
				if (c != null)
					list.Add(c);
			}
			Reply m = new Reply(PRT_GET_INVITE_CLUB_INFO).Int(list.Count);
			foreach (Club c in list)
				ClubInfo(m, c);
			s.Send(m);
		}

		// i16 length + text → u8 code, u16 length + the new notice
		private static void OnAnnouncement(Session s, Request r)
		{
			SocialData d = D(s);
			string text = Text(r);
			Club c = d.ClubOf(s.AccId);
			if (c != null)
				c.Announcement = text;
			s.Send(new Reply(PRT_MODIFY_ANNOUNCEMENT).Byte(OK).ShortString(text));
		}

		// u32 club → i32 count, each i32 seq, u32 club, the club
		private static void OnSearch(Session s, Request r)
		{
			Club c = D(s).FindClub(r.ReadUInt());
			Reply m = new Reply(PRT_SEARCH_CLUB_BY_ID).Int(c != null ? 1 : 0);
			if (c != null)
				ClubInfo(m.Int(0).UInt(c.Id), c);
			s.Send(m);
		}

		/// <summary>The clubs by money, richest first.</summary>
		private static List<Club> Ranked(SocialData d)
		{
			lock (d) return d.Clubs.Values.OrderByDescending(c => c.Money).ThenBy(c => c.Id).ToList();
		}

		/// <summary>A ladder entry: u32 rank, f64 score, f64, u32 club, u16 length + name, u16 level, u16 banner, u16 pattern, u32 colour.</summary>
		private static Reply Rank(Reply m, int rank, Club c)
		{
			return m.UInt((uint)rank).Double(c.Money).Double(0).UInt(c.Id).ShortString(c.Title)
				.Short(c.Level).Short(c.FlagStyle).Short(c.FlagPattern).UInt(c.FlagColor);
		}

		// i16 type → u16 type, u16 count, u64 time left, the entries
		private static void OnLadder(Session s, Request r)
		{
			int type = r.ReadShort();
			List<Club> list = Ranked(D(s));
			Reply m = new Reply(PRT_CLUB_RANK_LADDER).Short(type).Short(list.Count).Bytes(new byte[8]);
			for (int i = 0; i < list.Count; i++)
				Rank(m, i + 1, list[i]);
			s.Send(m);
		}

		/// <summary>
		/// → u16 2 (a reward to collect, cs_ngui_club's award button) or 0, u16 the reward (1.. of its
		/// clubrankreward.xml row, drawn among the row's rewards), the club's entry: the stand-in's
		/// ladder counts as the period ended, so the player's club ranked within a row has its reward,
		/// once for the account.
		/// </summary>
		private static void OnHaveReward(Session s, Request r)
		{
			LadderState st = GameHandlers.State<LadderState>(s);
			int rank;
			System.Xml.XmlElement row = RewardRow(s, out rank);
			Club c = D(s).ClubOf(s.AccId);
			if (row == null)
			{
				s.Send(Rank(new Reply(PRT_HAVE_CLUB_LADDER_REWARD).Short(0).Short(0), 0, new Club()));
				return;
			}
			List<int> ids = Enumerable.Range(1, LADDER_REWARDS).Where(i => row.GetAttribute("reward" + i) != "0").ToList();
			st.Reward = ids[GameHandlers.Next(s, 0, ids.Count)];
			s.Send(Rank(new Reply(PRT_HAVE_CLUB_LADDER_REWARD).Short(HAVE_REWARD).Short(st.Reward), rank, c));
		}

		// → f64 the reward told by HAVE_CLUB_LADDER_REWARD, paid once
		private static void OnGetReward(Session s, Request r)
		{
			LadderState st = GameHandlers.State<LadderState>(s);
			int rank;
			System.Xml.XmlElement row = RewardRow(s, out rank);
			double coins = row == null || st.Reward == 0 ? 0 : double.Parse(row.GetAttribute("reward" + st.Reward));
			if (coins > 0)
				lock (_ladderPaid) _ladderPaid.GetValue(s.Server, _ => new HashSet<uint>()).Add(s.AccId);
			s.Send(new Reply(PRT_GET_CLUB_LADDER_REWARD).Double(coins));
			Coins.Pay(s, coins);
		}

		/// <summary>The clubrankreward.xml row of the player's club's rank, while the account has not collected it; null: none.</summary>
		private static System.Xml.XmlElement RewardRow(Session s, out int rank)
		{
			Club c = D(s).ClubOf(s.AccId);
			rank = Ranked(D(s)).IndexOf(c) + 1;
			lock (_ladderPaid)
				if (c == null || _ladderPaid.GetValue(s.Server, _ => new HashSet<uint>()).Contains(s.AccId))
					return null;
			foreach (System.Xml.XmlElement row in PlayerReplies.Rows(s.Server, "common/setting/clubrankreward.xml", "reward"))
				if (int.Parse(row.GetAttribute("rank_start")) <= rank && rank <= int.Parse(row.GetAttribute("rank_end")))
					return row;
			return null;
		}

		/// <summary>The reward HAVE_CLUB_LADDER_REWARD told the connection.</summary>
		private sealed class LadderState
		{
			public int Reward;
		}

		/// <summary>The accounts that collected their club's ladder reward.</summary>
		private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Server, HashSet<uint>> _ladderPaid =
			new System.Runtime.CompilerServices.ConditionalWeakTable<Server, HashSet<uint>>();

		// u32 type, u32 club → u32 type, rank, -, -, u32 club, level, -, -
		private static void OnOneRank(Session s, Request r)
		{
			uint type = r.ReadUInt();
			uint id = r.ReadUInt();
			List<Club> list = Ranked(D(s));
			int idx = list.FindIndex(c => c.Id == id);
			Club club = idx >= 0 ? list[idx] : null;
			s.Send(new Reply(PRT_GET_ONE_CLUB_RANK).UInt(type).UInt((uint)(idx + 1)).UInt(0).UInt(0).UInt(id)
				.UInt(club != null ? (uint)club.Level : 0).UInt(0).UInt(0));
		}
	}
}

// Stand-in for the game server: what it keeps between requests for friends, gifts and clubs.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace GameServer
{
	/// <summary>A player the server knows: its server, account id, account (also its web UID and nickname), web type.</summary>
	public sealed class Player
	{
		public Server Server;
		public uint AccId;
		public string Account;
		public int WebType;
		/// <summary>The account's coins now (its purse).</summary>
		public double Money { get { return Coins.Of(Server, Account); } }
		/// <summary>The player's last logout (Unix seconds): the last time the server saw it.</summary>
		public double LogoutTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		/// <summary>The table a player without a connection sits at (set by a test): game 0 = none, play area.</summary>
		public int GameId;
		public int PlayAreaId;
	}

	/// <summary>A gift waiting in a player's box (cs_gift_recv_data's fields).</summary>
	public sealed class Gift
	{
		public double Id;
		public uint Sender;
		public int ReasonParam;
		public int ShopId;
		public int Proto;
		public int Count;
		public double AddMoney;
	}

	/// <summary>A club (ClubInfo's fields), its members by class, its applicants.</summary>
	public sealed class Club
	{
		public uint Id;
		public int Level = 1;
		public string Title = string.Empty;
		public string Purpose = string.Empty;
		public string Announcement = string.Empty;
		public double Money;
		public int Banner;
		public int Apply;
		public uint President;
		public int FlagStyle;
		public int FlagPattern;
		public uint FlagColor;
		public readonly Dictionary<uint, int> Members = new Dictionary<uint, int>();
		public readonly List<uint> Applicants = new List<uint>();
		/// <summary>The club table (0 = none), its bet id and the players seated at it.</summary>
		public uint Table;
		public int TableBet;
		public readonly List<uint> TableSeats = new List<uint>();
	}

	/// <summary>
	/// One server's social state: players seen, friendships, gift boxes, clubs and invitations.
	/// Requests of every session read and change it under its lock.
	/// </summary>
	public sealed class SocialData
	{
		private static readonly ConditionalWeakTable<Server, SocialData> _all = new ConditionalWeakTable<Server, SocialData>();

		public static SocialData Of(Server server) { return _all.GetValue(server, _ => new SocialData(server)); }

		public readonly Server Server;
		public readonly Dictionary<uint, Player> Players = new Dictionary<uint, Player>();
		public readonly Dictionary<uint, Session> Online = new Dictionary<uint, Session>();
		public readonly Dictionary<uint, List<uint>> Friends = new Dictionary<uint, List<uint>>();
		public readonly Dictionary<uint, List<Gift>> Gifts = new Dictionary<uint, List<Gift>>();
		public readonly Dictionary<uint, Club> Clubs = new Dictionary<uint, Club>();
		/// <summary>Clubs that invited each player.</summary>
		public readonly Dictionary<uint, List<uint>> Invitations = new Dictionary<uint, List<uint>>();
		private double _nextGiftId = 1;
		private uint _nextClubId = 1;

		private SocialData(Server server) { Server = server; }

		/// <summary>Forgets every player seen, friendship, gift, club and invitation (a fresh world).</summary>
		public void Clear()
		{
			lock (this)
			{
				Players.Clear();
				Online.Clear();
				Friends.Clear();
				Gifts.Clear();
				Clubs.Clear();
				Invitations.Clear();
			}
		}

		/// <summary>The player of an account (made known to the server).</summary>
		public Player AddPlayer(string account, int webType = 1)
		{
			lock (this)
			{
				uint acc = Server.AccountId(account);
				Player p;
				if (!Players.TryGetValue(acc, out p))
				{
					p = new Player { Server = Server, AccId = acc, Account = account, WebType = webType };
					Players[acc] = p;
				}
				return p;
			}
		}

		/// <summary>The session's player, now online.</summary>
		public Player See(Session s)
		{
			lock (this)
			{
				Player p = AddPlayer(s.Account, s.WebType);
				p.LogoutTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				Online[s.AccId] = s;
				return p;
			}
		}

		/// <summary>
		/// A closed connection's player is online no more (unless a newer connection holds it): its logout
		/// time is now, and its friends online are told it is at no table.
		/// </summary>
		public void Leave(Session s)
		{
			lock (this)
			{
				Session online;
				if (!Online.TryGetValue(s.AccId, out online) || online != s)
					return;
				Online.Remove(s.AccId);
				Find(s.AccId).LogoutTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			}
			TellFriends(s);
		}

		/// <summary>The player's friends online are told where it plays now (FRIEND_ONLINE_UPDATE: its place).</summary>
		public void TellFriends(Session s)
		{
			Player p;
			List<Session> told = new List<Session>();
			lock (this)
			{
				p = Find(s.AccId);
				foreach (uint acc in FriendsOf(s.AccId))
				{
					Session online;
					if (Online.TryGetValue(acc, out online))
						told.Add(online);
				}
			}
			foreach (Session f in told)
				f.Send(OnlineBlock(new Reply(FriendReplies.PRT_FRIEND_ONLINE_UPDATE).Short(1).UInt(s.AccId), p));
		}

		public Player Find(uint acc)
		{
			lock (this)
			{
				Player p;
				return Players.TryGetValue(acc, out p) ? p : null;
			}
		}

		public List<uint> FriendsOf(uint acc)
		{
			lock (this)
			{
				List<uint> list;
				if (!Friends.TryGetValue(acc, out list))
					Friends[acc] = list = new List<uint>();
				return list;
			}
		}

		public void MakeFriends(uint a, uint b)
		{
			lock (this)
			{
				if (!FriendsOf(a).Contains(b)) FriendsOf(a).Add(b);
				if (!FriendsOf(b).Contains(a)) FriendsOf(b).Add(a);
			}
		}

		public void Unfriend(uint a, uint b)
		{
			lock (this)
			{
				FriendsOf(a).Remove(b);
				FriendsOf(b).Remove(a);
			}
		}

		public List<Gift> GiftsOf(uint acc)
		{
			lock (this)
			{
				List<Gift> list;
				if (!Gifts.TryGetValue(acc, out list))
					Gifts[acc] = list = new List<Gift>();
				return list;
			}
		}

		/// <summary>Puts a gift into the recipient's box.</summary>
		public Gift Give(uint sender, uint recipient, int reasonParam, int shopId, int proto, int count)
		{
			lock (this)
			{
				Gift g = new Gift { Id = _nextGiftId++, Sender = sender, ReasonParam = reasonParam, ShopId = shopId, Proto = proto, Count = count };
				GiftsOf(recipient).Add(g);
				return g;
			}
		}

		public Club NewClub(uint president)
		{
			lock (this)
			{
				Club c = new Club { Id = _nextClubId++, President = president };
				c.Members[president] = ClubReplies.LEADER;
				Clubs[c.Id] = c;
				return c;
			}
		}

		/// <summary>The club the player belongs to, or null.</summary>
		public Club ClubOf(uint acc)
		{
			lock (this)
			{
				foreach (Club c in Clubs.Values)
					if (c.Members.ContainsKey(acc))
						return c;
				return null;
			}
		}

		public Club FindClub(uint id)
		{
			lock (this)
			{
				Club c;
				return Clubs.TryGetValue(id, out c) ? c : null;
			}
		}

		public List<uint> InvitationsOf(uint acc)
		{
			lock (this)
			{
				List<uint> list;
				if (!Invitations.TryGetValue(acc, out list))
					Invitations[acc] = list = new List<uint>();
				return list;
			}
		}

		/// <summary>
		/// The game's friend code of an account (cs_ngui_friends_menu builds the same with
		/// GMethod.generateGID(54, 1, acc)): project 54, set 1, the account XOR-ed with the
		/// magic's masked part on 6 digits, one check digit.
		/// </summary>
		public static string Gid(uint acc)
		{
			const int magic = 24942;
			int dbidc = (magic & 1000000) ^ (int)acc;
			int ck = 0, sn = dbidc, mn = magic, i = 1;
			do
			{
				i++;
				ck += (sn % 10) * i * (mn % 10) + 238;
				sn /= 10;
				mn /= 10;
			}
			while (sn != 0);
			return string.Format("541{0}{1}", dbidc.ToString().PadLeft(6, '0'), ck % 10);
		}

		/// <summary>The known player whose friend code this is, or null.</summary>
		public Player FindByGid(string gid)
		{
			lock (this)
			{
				foreach (Player p in Players.Values)
					if (Gid(p.AccId) == gid)
						return p;
				return null;
			}
		}

		/// <summary>
		/// A player's shown info (cs_friend_share_data, as cs_main.onFriendShareData and
		/// cs_club_control.readPlayerInfo read it): u16 login type, i16 web UID length, u32
		/// account, i16 nickname length, f64 experience (the account's), f64 money, u32 achievement points, f64
		/// logout time (Unix seconds), f64, u8 profile image, 20 × u16, u8, 10 × (u16, u8, u16, f64), [the online
		/// block], the web UID, the nickname. A null player gives an empty record (account 0).
		/// </summary>
		public Reply PlayerInfo(Reply m, Player p, bool online)
		{
			byte[] name = Encoding.UTF8.GetBytes(p != null ? p.Account : string.Empty);
			m.Short(p != null ? p.WebType : 0).Short(name.Length).UInt(p != null ? p.AccId : 0).Short(name.Length)
				.Double(p != null ? PlayerReplies.Exp(Server, p.AccId, p.Account) : 0).Double(p != null ? p.Money : 0).UInt(0)
				.Double(p != null ? p.LogoutTime : 0).Double(0).Byte(0);
			for (int i = 0; i < 20; i++)
				m.Short(0);
			m.Byte(0);
			for (int i = 0; i < 10; i++)
				m.Short(0).Byte(0).Short(0).Double(0);
			if (online)
				OnlineBlock(m, p);
			return m.Bytes(name).Bytes(name);
		}

		/// <summary>
		/// Where a player plays: u32 table (uint.MaxValue when not online), u8 game, u8 area (the
		/// play area's high byte), u8 tempo, u8 bet (its low byte), u8 bet min, u16 bet max, u8 bet base.
		/// </summary>
		public Reply OnlineBlock(Reply m, Player p)
		{
			Session s = null;
			lock (this)
				if (p != null) Online.TryGetValue(p.AccId, out s);
			if (s == null && p != null && p.GameId != 0)
				return m.UInt((uint)(p.GameId * 1000 + (p.PlayAreaId & 0xFF))).Byte(p.GameId).Byte(p.PlayAreaId >> 8).Byte(0).Byte(p.PlayAreaId & 0xFF).Byte(0).Short(0).Byte(0);
			if (s == null)
				return m.UInt(uint.MaxValue).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Short(0).Byte(0);
			return m.UInt(s.GameTableId).Byte(s.GameId).Byte(s.PlayAreaId >> 8).Byte(0).Byte(s.PlayAreaId & 0xFF).Byte(0).Short(0).Byte(0);
		}
	}
}

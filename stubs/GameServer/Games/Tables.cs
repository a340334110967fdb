// Stand-in for the game server: who is at each table and who holds which seat.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GameServer
{
	/// <summary>
	/// One record, per server, of the players at each table (by Session.GameTableId) and the seats each
	/// holds (a blackjack player may take several): a game's join, sit-down and replies go through it; a player
	/// leaves on a table change and on a closed connection, the others told by the game's own leave notice.
	/// </summary>
	public static class Tables
	{
		private sealed class Place
		{
			public uint Table;
			public readonly List<int> Seats = new List<int>();
			public Func<int, Reply> Leave;
		}

		private static readonly ConditionalWeakTable<Server, Dictionary<Session, Place>> _places =
			new ConditionalWeakTable<Server, Dictionary<Session, Place>>();

		private static Dictionary<Session, Place> Places(Session s) { return _places.GetValue(s.Server, k => new Dictionary<Session, Place>()); }

		public static void Register(Server server)
		{
			server.Closed += Leave;
		}

		/// <summary>
		/// Joins the player's table (keeping its seat there) and sends it the others' player data; leave makes the
		/// notice the others get of its seat when it leaves.
		/// </summary>
		public static void Join(Session s, Func<int, Reply> leave)
		{
			Dictionary<Session, Place> places = Places(s);
			lock (places)
			{
				Place p;
				if (!places.TryGetValue(s, out p) || p.Table != s.GameTableId)
					places[s] = p = new Place { Table = s.GameTableId };
				p.Leave = leave;
			}
			foreach (Session o in Others(s))
				SendPlayer(s, o);
		}

		/// <summary>
		/// Takes a seat of count for the player (one more it holds): the asked one if free, else the first free
		/// (-1: none); the others are sent its player data.
		/// </summary>
		public static int Sit(Session s, int asked, int count)
		{
			Dictionary<Session, Place> places = Places(s);
			int seat;
			lock (places)
			{
				uint[] held = Seats(s, count);
				seat = asked >= 0 && asked < count && held[asked] == 0 ? asked : Array.IndexOf(held, 0u);
				if (seat >= 0 && !places[s].Seats.Contains(seat))
					places[s].Seats.Add(seat);
			}
			foreach (Session o in Others(s))
				SendPlayer(o, s);
			return seat;
		}

		/// <summary>The net ids at each of count seats that the table's others hold (0: free).</summary>
		public static uint[] Seats(Session s, int count)
		{
			uint[] seats = new uint[count];
			Dictionary<Session, Place> places = Places(s);
			lock (places)
				foreach (Session o in Others(s))
					foreach (int seat in places[o].Seats.Where(i => i < count))
						seats[seat] = o.NetId;
			return seats;
		}

		/// <summary>The others at the player's table.</summary>
		public static Session[] Others(Session s)
		{
			Dictionary<Session, Place> places = Places(s);
			lock (places)
			{
				Place p;
				return places.TryGetValue(s, out p) ? places.Where(o => o.Key != s && o.Value.Table == p.Table).Select(o => o.Key).ToArray() : new Session[0];
			}
		}

		/// <summary>Sends the reply to everyone at the player's table (or the others only).</summary>
		public static void Send(Session s, Reply m, bool othersOnly = false)
		{
			if (!othersOnly)
				s.Send(m);
			foreach (Session o in Others(s))
				o.Send(m);
		}

		/// <summary>Leaves the player's table; the others are told of each of its seats by the game's leave notice.</summary>
		public static void Leave(Session s)
		{
			Session[] others = Others(s);
			Dictionary<Session, Place> places = Places(s);
			Place p;
			lock (places)
				if (!places.Remove(s, out p))
					return;
			foreach (int seat in p.Seats)
				foreach (Session o in others)
					o.Send(p.Leave(seat));
		}

		/// <summary>
		/// PRT_PLAYER, the player's data another at its table shows at its seat: u32 net id, the show info
		/// (u8 state, u32 account id, u16 web type, u16 UID length, u16 nickname length, u16 level, u16 title,
		/// u32 flag, u32 achievement points, f64 exp, f64 money, f64 chips, u8 profile image), 20 doll shorts,
		/// the UID and nickname bytes (cs_main.loadPlayerData).
		/// </summary>
		private static void SendPlayer(Session to, Session of)
		{
			byte[] uid = System.Text.Encoding.UTF8.GetBytes(of.Account);
			string nickname;
			int image;
			Account.PickedBy(of.Server, of.Account, out nickname, out image);
			byte[] nick = System.Text.Encoding.UTF8.GetBytes(nickname);
			Reply m = new Reply(PRT_PLAYER).UInt(of.NetId).Byte(0).UInt(of.AccId).Short(of.WebType).Short(uid.Length).Short(nick.Length)
				.Short(PlayerReplies.Level(of)).Short(0).UInt(0).UInt(0).Double(PlayerReplies.Exp(of)).Double(Coins.Of(of)).Double(0).Byte(image);
			for (int i = 0; i < 20; i++) m.Short(0);
			to.Send(m.Bytes(uid).Bytes(nick));
		}

		public const int PRT_PLAYER = 1;

		/// <summary>The player's seat at its table (its first, of several), as its sit-down told it; -1: none.</summary>
		public static int SeatOf(Session s)
		{
			Dictionary<Session, Place> places = Places(s);
			Place p;
			lock (places)
				return places.TryGetValue(s, out p) && p.Seats.Count > 0 ? p.Seats[0] : -1;
		}
	}
}

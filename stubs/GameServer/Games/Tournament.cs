// Stand-in for the game server: the tournament round played at a tournament machine.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Xml;

namespace GameServer
{
	/// <summary>
	/// A spin at a tournament machine (data/patch slots.xml: tournament_machine 1, its
	/// tournament_id) counts in that tournament's round: the stake is the player's score and goes
	/// into the round's prize pool (as a bingo room's cards bought do in the room's tournament).
	/// After the spin the server tells the player the round (TOURNAMENT_INFO), its ranking
	/// (TOURNAMENT_RANK) and the player's own place (TOURNAMENT_SELF). A round lasts its
	/// tournamentdata.xml running_sec; at its end the ranked players are paid (End).
	/// </summary>
	public static class Tournament
	{
		// Replies (src/ProtocolController.cs ProtocolRecv)
		public const int PRT_TOURNAMENT_RANK = 80;
		public const int PRT_TOURNAMENT_SELF = 81;
		public const int PRT_TOURNAMENT_INFO = 82;
		public const int PRT_TOURNAMENT_REWARD = 84;

		/// <summary>TOURNAMENT_REWARD's type: a tournament round's reward (0 is the weekly one).</summary>
		public const int REWARD_ROUND = 1;
		/// <summary>tournamentprize.xml's prize is the rank's share of the pool in parts of 10000 (the client's PRIZE_RATE).</summary>
		public const double PRIZE_RATE = 0.0001;
		/// <summary>tournamentdata.xml's activity_multiple and lucky_multiple are percents.</summary>
		public const double PERCENT = 0.01;

		/// <summary>The spins a player has in a round.</summary>
		public const int ROUND_SPINS = 100;
		/// <summary>Ranking rows a TOURNAMENT_RANK carries (the panel's five, then the player's own).</summary>
		public const int RANK_ROWS = 5;
		public const int PERSON = 1;
		public const int WEB_UID_BYTES = 33;

		/// <summary>One player's part in a round.</summary>
		public sealed class Entry
		{
			public uint AccId;
			public string Name;
			public double Score;
			public int Spins;
		}

		/// <summary>A tournament's round: its pool, who has played and its end.</summary>
		public sealed class Round
		{
			public double Pool;
			public System.DateTime End;
			public Timer Ender;
			public readonly Dictionary<uint, Entry> Entries = new Dictionary<uint, Entry>();
		}

		private sealed class Data
		{
			public Dictionary<int, int> MachineOfBet;
			public readonly Dictionary<int, Round> Rounds = new Dictionary<int, Round>();
		}

		private static readonly ConditionalWeakTable<Server, Data> _all = new ConditionalWeakTable<Server, Data>();

		/// <summary>
		/// The round of a tournament on this server (made when first asked, and anew once it has ended),
		/// lasting its running_sec; its timer ends it then (End).
		/// </summary>
		public static Round RoundOf(Server server, int tournament)
		{
			Data d = _all.GetValue(server, _ => new Data());
			lock (d)
			{
				Round r;
				if (d.Rounds.TryGetValue(tournament, out r) && r.End <= System.DateTime.UtcNow)
					End(server, tournament, r);
				if (!d.Rounds.TryGetValue(tournament, out r))
				{
					int sec = int.Parse(Rows(server, "tournamentdata.xml", tournament).First().GetAttribute("running_sec"));
					d.Rounds[tournament] = r = new Round { End = System.DateTime.UtcNow.AddSeconds(sec) };
					Round round = r;
					r.Ender = new Timer(_ => End(server, tournament, round), null, sec * 1000, Timeout.Infinite);
				}
				return r;
			}
		}

		/// <summary>
		/// Tournament t's round r ends, once (when still its round): each ranked player of a
		/// tournamentprize.xml rank gets its prize added to its coins: its share of the pool, times the
		/// tournament's activity_multiple, times its lucky_multiple when the player's lucky star counts
		/// down. Online, the player is told TOURNAMENT_REWARD (u8 type, u16 tournament, u32 rank, u64
		/// prize, u64 with the activity's multiple, f64 lucky star's multiple, u64 paid) and its coins.
		/// </summary>
		private static void End(Server server, int t, Round r)
		{
			Data d = _all.GetValue(server, _ => new Data());
			lock (d)
			{
				Round now;
				if (!d.Rounds.TryGetValue(t, out now) || now != r)
					return;
				d.Rounds.Remove(t);
			}
			r.Ender.Dispose();
			XmlElement data = Rows(server, "tournamentdata.xml", t).First();
			Entry[] ranked = Order(r);
			foreach (XmlElement row in Rows(server, "tournamentprize.xml", t))
			{
				int rank = int.Parse(row.GetAttribute("rank"));
				if (rank > ranked.Length)
					continue;
				Session[] online = server.LoggedIn().Where(s => s.AccId == ranked[rank - 1].AccId).ToArray();
				double prize = System.Math.Floor(r.Pool * double.Parse(row.GetAttribute("prize")) * PRIZE_RATE);
				double bonus = System.Math.Floor(prize * double.Parse(data.GetAttribute("activity_multiple")) * PERCENT);
				double luck = online.Any(s => LuckyStar.Left(s) > 0) ? double.Parse(data.GetAttribute("lucky_multiple")) * PERCENT : 1;
				Coins.Add(server, ranked[rank - 1].Name, System.Math.Floor(bonus * luck));
				foreach (Session s in online)
				{
					s.Send(new Reply(PRT_TOURNAMENT_REWARD).Byte(REWARD_ROUND).Short(t).Int(rank).Bytes(Long(prize)).Bytes(Long(bonus))
						.Double(luck).Bytes(Long(bonus * luck)));
					Coins.Send(s);
				}
			}
		}

		/// <summary>The rows of tournament t in a tournament data file (common/setting).</summary>
		private static IEnumerable<XmlElement> Rows(Server server, string file, int t)
		{
			return PlayerReplies.Rows(server, "common/setting/" + file, "row").Cast<XmlElement>().Where(row => row.GetAttribute("tournament_id") == t.ToString());
		}

		/// <summary>The tournament of the session's machine (its table's bet), 0 when it is no tournament machine.</summary>
		private static int TournamentOf(Session s)
		{
			Data d = _all.GetValue(s.Server, _ => new Data());
			lock (d)
			{
				if (d.MachineOfBet == null)
				{
					d.MachineOfBet = new Dictionary<int, int>();
					XmlDocument doc = new XmlDocument { XmlResolver = null };
					doc.Load(Path.Combine(s.Server.DataDir, "patch", "casino", "common/setting/slots.xml"));
					foreach (XmlElement row in doc.SelectNodes("/root/slot"))
						if (row.GetAttribute("tournament_machine") == "1")
							d.MachineOfBet[int.Parse(row.GetAttribute("bet"))] = int.Parse(row.GetAttribute("tournament_id"));
				}
				int t;
				return d.MachineOfBet.TryGetValue(s.PlayAreaId & 0xFF, out t) ? t : 0;
			}
		}

		/// <summary>
		/// After a spin of the given stake: at a tournament machine, the stake counts; then the round
		/// (SendRound) and TOURNAMENT_SELF (f64 score, i32 used and total spins, f64 ranked score (the
		/// panel's club score: a player's own outside a club), i32 rank, i32 spins left, u8 doubler,
		/// u8 lucky star).
		/// </summary>
		public static void OnSpin(Session s, double stake)
		{
			int t = TournamentOf(s);
			if (t == 0)
				return;
			LuckyStar.Open(s);
			Entry me = Count(s, t, stake);
			int rank = SendRound(s, t);
			s.Send(new Reply(PRT_TOURNAMENT_SELF).Double(me.Score).Int(me.Spins).Int(ROUND_SPINS).Double(me.Score)
				.Int(rank).Int(ROUND_SPINS - me.Spins).Byte(0).Byte(0));
		}

		/// <summary>
		/// Plays (one by default) of the given stake in tournament t: the stake is the player's score and goes
		/// into the round's pool (a stake taken back: negative, no play).
		/// </summary>
		public static Entry Count(Session s, int t, double stake, int plays = 1)
		{
			Round round = RoundOf(s.Server, t);
			Entry me;
			lock (round)
			{
				round.Entries[s.AccId] = me = EntryOf(round, s);
				me.Score += stake;
				me.Spins += plays;
				round.Pool += stake;
			}
			return me;
		}

		/// <summary>
		/// Tournament t's round to the player: TOURNAMENT_INFO (u16 tournament, u64 pool, i32 seconds
		/// left, f64 leader's score, u8 1 = the leader is a person: u32 id, web UID[33] (none), u8 icon
		/// type, u16 name length, name) and TOURNAMENT_RANK (u16 tournament, u8 rows, each f64 score,
		/// i32 rank, i32 used and total spins, u8 1 person as above; the player's own row last, rank 0
		/// when the player has not played). Returns the player's rank.
		/// </summary>
		public static int SendRound(Session s, int t)
		{
			Round round = RoundOf(s.Server, t);
			Entry me;
			Entry[] ranked = Ranked(round, s, out me);
			int rank = System.Array.IndexOf(ranked, me) + 1;
			s.Send(Info(t, round, ranked.FirstOrDefault() ?? me));

			List<Entry> rows = ranked.Take(RANK_ROWS).Where(e => e != me).ToList();
			rows.Add(me);
			Reply list = new Reply(PRT_TOURNAMENT_RANK).Short(t).Byte(rows.Count);
			foreach (Entry e in rows)
				Person(list.Double(e.Score).Int(System.Array.IndexOf(ranked, e) + 1).Int(e.Spins).Int(ROUND_SPINS).Byte(PERSON), e);
			s.Send(list);
			return rank;
		}

		/// <summary>The round's entries, highest score first, and the player's entry (a new one, not in them, when the player has not played).</summary>
		public static Entry[] Ranked(Round round, Session s, out Entry me)
		{
			lock (round)
			{
				me = EntryOf(round, s);
				return Order(round);
			}
		}

		/// <summary>The round's entries, highest score first.</summary>
		private static Entry[] Order(Round round)
		{
			lock (round)
				return round.Entries.Values.OrderByDescending(e => e.Score).ThenBy(e => e.AccId).ToArray();
		}

		/// <summary>A whole number of coins as a u64.</summary>
		private static byte[] Long(double v)
		{
			return System.BitConverter.GetBytes((long)v);
		}

		/// <summary>TOURNAMENT_INFO (see SendRound) of tournament t's round led by the given entry.</summary>
		public static Reply Info(int t, Round round, Entry lead)
		{
			int left = (int)System.Math.Max(0, (round.End - System.DateTime.UtcNow).TotalSeconds);
			return Person(new Reply(PRT_TOURNAMENT_INFO).Short(t).Bytes(Long(round.Pool))
				.Int(left).Double(lead.Score).Byte(PERSON), lead);
		}

		/// <summary>The player's entry in the round, a new one (not in it) when the player has not played.</summary>
		private static Entry EntryOf(Round round, Session s)
		{
			Entry e;
			return round.Entries.TryGetValue(s.AccId, out e) ? e : new Entry { AccId = s.AccId, Name = s.Account ?? string.Empty };
		}

		public static Reply Person(Reply m, Entry e)
		{
			byte[] name = Encoding.UTF8.GetBytes(e.Name);
			return m.UInt(e.AccId).Bytes(new byte[WEB_UID_BYTES]).Byte(0).Short(name.Length).Bytes(name);
		}
	}
}

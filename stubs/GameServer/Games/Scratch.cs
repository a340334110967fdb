// Stand-in for the game server: scratch card replies.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// Scratch cards (cs_net_sender scratch senders, commands 68-73 and 142 → cs_scratch_control):
	/// the cards on sale, join a card, a card bought at its bet (the price) with its winning areas
	/// drawn by the seeded random (the others lose), the claim paying what the card shows, the
	/// remaining counts and the leave.
	/// </summary>
	public static class Scratch
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_SCRATCH_ALL_INFO = 68;
		public const int CMD_SCRATCH_JOIN = 69;
		public const int CMD_SCRATCH_LEAVE = 70;
		public const int CMD_SCRATCH_UPDATE_REMAIN = 71;
		public const int CMD_SCRATCH_RESULT = 72;
		public const int CMD_SCRATCH_CLAIM = 73;
		public const int CMD_SCRATCH_LAYOUT = 142;

		// Replies (ProtocolRecv)
		public const int PRT_SCRATCH_ALL_INFO = 123;
		public const int PRT_SCRATCH_JOIN = 124;
		public const int PRT_SCRATCH_LEAVE = 125;
		public const int PRT_SCRATCH_UPDATE_REMAIN = 126;
		public const int PRT_SCRATCH_RESULT = 127;
		public const int PRT_SCRATCH_CLAIM = 128;

		/// <summary>The cards of data/patch scratch.xml (id, areas).</summary>
		public static readonly int[] IDS = { 1, 2 };
		public static readonly int[] AREAS = { 3, 6 };
		public static readonly uint[] BETS = { 100, 500, 1000 };
		/// <summary>Prize types a winning card area shows (1..PRIZE_TYPES), each paying its type × PRIZE_STEP × bet; as
		/// many as the match card's five-cell area shows apart when it loses (cs_scratch_area_match_win draws them until they differ).</summary>
		public const int PRIZE_TYPES = 5;
		public const int PRIZE_STEP = 5;

		/// <summary>The next card's winning prize types, as a test may fix them (null: drawn).</summary>
		public static int[] Next;

		/// <summary>The prize of the card bought last, paid by its claim.</summary>
		private sealed class State
		{
			public double Prize;
		}

		public static void Register(Server server)
		{
			server.Commands[CMD_SCRATCH_ALL_INFO] = OnAllInfo;
			server.Commands[CMD_SCRATCH_JOIN] = OnJoin;
			server.Commands[CMD_SCRATCH_LEAVE] = (s, r) => s.Send(new Reply(PRT_SCRATCH_LEAVE));
			server.Commands[CMD_SCRATCH_UPDATE_REMAIN] = OnUpdateRemain;
			server.Commands[CMD_SCRATCH_RESULT] = OnResult;
			server.Commands[CMD_SCRATCH_CLAIM] = OnClaim;
			server.Commands[CMD_SCRATCH_LAYOUT] = (s, r) => { };
		}

		// i32 cards, per card (i32 id, i32 owned, i64 top prize, i64 price)
		private static void OnAllInfo(Session s, Request r)
		{
			Reply m = new Reply(PRT_SCRATCH_ALL_INFO).Int(IDS.Length);
			foreach (int id in IDS)
				m.Int(id).Int(0).Bytes(System.BitConverter.GetBytes((long)(BETS[BETS.Length - 1] * PRIZE_TYPES * PRIZE_STEP)))
					.Bytes(System.BitConverter.GetBytes((long)BETS[0]));
			s.Send(m);
		}

		/// <summary>
		/// i32 id, u8 tempo → i32 id, i32 bets, per bet (u32 bet, i32 owned, i32 cumulation,
		/// i32 prizes, per prize (i32 type, i64 prize)).
		/// </summary>
		private static void OnJoin(Session s, Request r)
		{
			int id = r.ReadInt();
			Reply m = new Reply(PRT_SCRATCH_JOIN).Int(id).Int(BETS.Length);
			foreach (uint bet in BETS)
			{
				m.UInt(bet).Int(0).Int(0).Int(PRIZE_TYPES);
				for (int type = 1; type <= PRIZE_TYPES; type++)
					m.Int(type).Bytes(System.BitConverter.GetBytes((long)(bet * type * PRIZE_STEP)));
			}
			s.Send(m);
		}

		// i32 cards, per card (i32 id, i32 remaining, i32 owned)
		private static void OnUpdateRemain(Session s, Request r)
		{
			Reply m = new Reply(PRT_SCRATCH_UPDATE_REMAIN).Int(IDS.Length);
			foreach (int id in IDS)
				m.Int(id).Int(0).Int(0);
			s.Send(m);
		}

		/// <summary>
		/// i32 id, u32 bet, u8 auto → i32 id, u32 bet, i32 owned, i32 cumulation, i32 free,
		/// i32 prizes, the winning areas' prize types (each area wins one type in PRIZE_TYPES + 1; the
		/// areas past the prizes lose, cs_scratch_ctrl); the bet is taken (none bought when the coins are short).
		/// </summary>
		private static void OnResult(Session s, Request r)
		{
			int id = r.ReadInt();
			uint bet = r.ReadUInt();
			if (!Coins.Take(s, bet))
				return;
			Coins.Send(s);
			int index = System.Array.IndexOf(IDS, id);
			int areas = index >= 0 ? AREAS[index] : AREAS[0];
			State st = GameHandlers.State<State>(s);
			List<int> prizes = new List<int>();
			for (int i = 0; i < areas; i++)
			{
				int type = GameHandlers.Next(s, 0, PRIZE_TYPES + 1);
				if (type > 0)
					prizes.Add(type);
			}
			prizes = Next != null ? new List<int>(Next) : prizes;
			Next = null;
			st.Prize = 0;
			Reply m = new Reply(PRT_SCRATCH_RESULT).Int(id).UInt(bet).Int(0).Int(0).Int(0).Int(prizes.Count);
			foreach (int type in prizes)
			{
				st.Prize += (double)bet * type * PRIZE_STEP;
				m.Int(type);
			}
			s.Send(m);
		}

		// i32 id, u32 bet, f64 coins → i32 id, u32 bet, i32 owned; the card's prize paid once
		private static void OnClaim(Session s, Request r)
		{
			int id = r.ReadInt();
			uint bet = r.ReadUInt();
			State st = GameHandlers.State<State>(s);
			s.Send(new Reply(PRT_SCRATCH_CLAIM).Int(id).UInt(bet).Int(0));
			Coins.Pay(s, st.Prize);
			st.Prize = 0;
		}
	}
}

// Stand-in for the game server: pachislot replies.
namespace GameServer
{
	/// <summary>
	/// Pachislot (cs_net_sender_pachiSlot → cs_pachiSlot_control): table info, sit down, a spin
	/// whose stake is taken from the player's coins and told (a stake over them refused) and which draws by
	/// the seeded random at plain rates (or as Next says) a plain spin, a prize (its reward line
	/// lands, paid at the spin's finish and shown in the billing) or the movie mode (a movie flow
	/// whose movies play through before play goes on), the spin finish and the idle that lets the
	/// next spin go.
	/// </summary>
	public static class Pachislot
	{
		public const int GAME = 12;

		// Commands (src/cs_net_sender_pachiSlot.cs)
		public const int CMD_ACTION = 1;
		public const int CMD_SPIN = 2;
		public const int CMD_LEAVE = 4;

		// Replies (cs_pachiSlot_control.initNetPachiSlotCallbackFunctions)
		public const int PRT_INIT_INFO = 1;
		public const int PRT_REQUIRE = 2;
		public const int PRT_SPIN = 3;
		public const int PRT_FINISH_SPIN = 4;
		public const int PRT_ROOMMATE_SPIN = 5;
		public const int PRT_IDLE = 7;

		// Actions (src/DefPachiSlot.cs PACHISLOT_ACT_TYPE_*)
		public const int ACT_JOIN_GAME = 1;
		public const int ACT_SITDOWN = 2;
		public const int ACT_STAND_UP = 3;
		public const int ACT_FINISH_SPIN = 4;
		public const int ACT_REQUEST_NEXT_STATE = 9;

		public const int REQ_SITDOWN = 1;
		public const int REQ_STANDUP = 2;
		/// <summary>The machine's phase a spin plays in (DefPachiSlotServerState: 1 normal).</summary>
		public const int STATE_NORMAL = 1;
		/// <summary>The spin's result (cs_pachiSlot_main isBingo, sent plus one): 0 no line, 2 the reward line lands.</summary>
		public const int RESULT_NONE = 0;
		public const int RESULT_WIN = 2;
		/// <summary>
		/// The movie flows of data/patch pachislot_gameflow.xml, by theme (slot 64 rows 1-3, slot 73 rows 4-6):
		/// the plain flow, the prize flow (sp_event 1: the billing at its end) and the movie mode.
		/// </summary>
		public const int FLOW_PLAIN = 1;
		public const int FLOW_PRIZE = 2;
		public const int FLOW_MOVIE = 3;
		/// <summary>A prize pays the stake times its reward's times (pachislot_reward.xml normal_mul of rewards 1-3).</summary>
		public static readonly int[] PRIZE_TIMES = { 100, 50, 10 };
		public static readonly uint[] BETS = { 1, 2, 3 };

		/// <summary>What a spin draws: a prize (the reward 1-3 whose line lands; 0 none) or the movie mode.</summary>
		public sealed class Outcome
		{
			public int Prize;
			public bool Movie;
		}

		/// <summary>The outcome the next spin draws (one spin, then back to the seeded draw); set by a test.</summary>
		public static Outcome Next;

		/// <summary>The plain rates of the seeded draw: one spin in PRIZE_ODDS wins a prize, one in MOVIE_ODDS plays the movie mode.</summary>
		public const int PRIZE_ODDS = 6;
		public const int MOVIE_ODDS = 6;

		private sealed class State
		{
			public int Seat;
			public uint Bet = 1;
			/// <summary>The last spin's prize, paid at its finish.</summary>
			public double Win;
		}

		public static void Register(Server server)
		{
			GameHandlers.On(server, GAME, CMD_ACTION, OnAction);
			GameHandlers.On(server, GAME, CMD_SPIN, OnSpin);
			GameHandlers.On(server, GAME, CMD_LEAVE, (s, r) =>
			{
				s.Send(Require(REQ_STANDUP, (int)s.NetId, GameHandlers.State<State>(s).Seat));
				Tables.Leave(s);
			});
		}

		private static Reply Require(int code, int a, int b)
		{
			return GameHandlers.Ctrl(GAME, PRT_REQUIRE).Short(code).Int(a).Int(b);
		}

		// i16 type, i32 a, i32 b
		private static void OnAction(Session s, Request r)
		{
			int type = r.ReadShort();
			int a = r.ReadInt();
			r.ReadInt();
			State st = GameHandlers.State<State>(s);
			switch (type)
			{
				case ACT_JOIN_GAME:
				{
					// u8 layout type, u8 bet count, 5 × u32 seat net ids (the seats others at the table hold), the bets
					Tables.Join(s, seat => Require(REQ_STANDUP, (int)s.NetId, seat));
					Reply m = GameHandlers.Ctrl(GAME, PRT_INIT_INFO).Byte(0).Byte(BETS.Length);
					foreach (uint seat in Tables.Seats(s, 5))
						m.UInt(seat);
					foreach (uint bet in BETS)
						m.UInt(bet);
					s.Send(m);
					break;
				}
				case ACT_SITDOWN:
					st.Seat = Tables.Sit(s, a, 5);
					Tables.Send(s, Require(REQ_SITDOWN, (int)s.NetId, st.Seat));
					break;
				case ACT_STAND_UP:
					s.Send(Require(REQ_STANDUP, (int)s.NetId, st.Seat));
					Tables.Leave(s);
					break;
				case ACT_FINISH_SPIN:
				{
					// u8 seat, u8 show event (1: a prize), u16 games, u16 bonus count, u16 super bonus count,
					// u16 time index, with a prize f64 its total; the prize is paid
					Reply m = GameHandlers.Ctrl(GAME, PRT_FINISH_SPIN).Byte(st.Seat).Byte(st.Win > 0 ? 1 : 0)
						.Short(0).Short(st.Win > 0 ? 1 : 0).Short(0).Short(0);
					if (st.Win > 0)
						m.Double(st.Win);
					s.Send(m);
					if (st.Win > 0)
						Coins.Pay(s, st.Win);
					st.Win = 0;
					SendIdle(s, st);
					break;
				}
				case ACT_REQUEST_NEXT_STATE:
					SendIdle(s, st);
					break;
			}
		}

		// u8 seat, u8 cast type, u8 remove, i32 movie flow (the machine's plain one, its standby at the start)
		private static void SendIdle(Session s, State st)
		{
			s.Send(GameHandlers.Ctrl(GAME, PRT_IDLE).Byte(st.Seat).Byte(0).Byte(0).Int(Flow(s, FLOW_PLAIN)));
		}

		/// <summary>The machine's own row of a movie flow: slot 73's flows follow slot 64's (the play area's low byte is the slot).</summary>
		private static int Flow(Session s, int flow)
		{
			return (s.PlayAreaId & 0xFF) == 73 ? flow + FLOW_MOVIE : flow;
		}

		/// <summary>
		/// u32 bet, u8 auto → u8 seat, u32 game id, u8 phase, u8 result + 1, u8 state count, per state
		/// (u8 reward icon, f64 win, i32 movie flow), u8 bonus reward (0: none); the others at the table
		/// ROOMMATE_SPIN (u8 seat, u8 show: 3 a win, 0 none, i32 reel key: 0 the reels stop where they
		/// are, i32 result line, f64 win). A stake over the player's coins is refused: the coins are told
		/// again and no spin comes.
		/// </summary>
		private static void OnSpin(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			st.Bet = r.ReadUInt();
			if (!Coins.Take(s, st.Bet))
			{
				Coins.Send(s);
				return;
			}
			Coins.Send(s);
			Outcome o = Next ?? Draw(s);
			Next = null;
			// the reward a spin plays for: with a prize the one that lands, else one its reels come near
			int icon = o.Prize > 0 ? o.Prize : GameHandlers.Next(s, 1, PRIZE_TIMES.Length + 1);
			st.Win = o.Prize > 0 ? (double)st.Bet * PRIZE_TIMES[o.Prize - 1] : 0;
			int flow = Flow(s, o.Prize > 0 ? FLOW_PRIZE : o.Movie ? FLOW_MOVIE : FLOW_PLAIN);
			s.Send(GameHandlers.Ctrl(GAME, PRT_SPIN).Byte(st.Seat).UInt(GAME).Byte(STATE_NORMAL)
				.Byte((o.Prize > 0 ? RESULT_WIN : RESULT_NONE) + 1)
				.Byte(1).Byte(icon).Double(st.Win).Int(flow)
				.Byte(0));
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_ROOMMATE_SPIN).Byte(st.Seat).Byte(st.Win > 0 ? 3 : 0).Int(0)
				.Int(o.Prize > 0 ? RESULT_WIN : RESULT_NONE).Double(st.Win), true);
		}

		private static Outcome Draw(Session s)
		{
			Outcome o = new Outcome();
			if (GameHandlers.Next(s, 0, PRIZE_ODDS) == 0)
				o.Prize = GameHandlers.Next(s, 1, PRIZE_TIMES.Length + 1);
			else
				o.Movie = GameHandlers.Next(s, 0, MOVIE_ODDS) == 0;
			return o;
		}
	}
}

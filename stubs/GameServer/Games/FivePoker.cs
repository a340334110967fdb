// Stand-in for the game server: 5-card poker replies.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// 5-card poker (cs_net_sender_5Poker → cs_5Poker_control): table info, sit down, a hand
	/// dealt face down from a seeded shuffled deck, peek/change/deal turning its cards, the hand
	/// ranked and paid by the stand-in's pay table at the display end, and the gamble; a ranked hand
	/// brings the bonus game one time in BONUS_ODDS (the seeded draw, or NextBonus), which pays the
	/// bet times its drawn multiple (in tens, as the board lays it out) with the hand's win at its
	/// collect; its board (the play: 2 to 6 dice, and its fortune cards) is drawn at its open.
	/// </summary>
	public static class FivePoker
	{
		public const int GAME = 9;

		// Commands (src/Protocol5PokerController.cs GAMECMD_*)
		public const int CMD_REQ_INIT_INFO = 1;
		public const int CMD_REQ_SIT_DOWN = 2;
		public const int CMD_REQ_STAND_UP = 3;
		public const int CMD_REQ_BEGIN = 4;
		public const int CMD_REQ_PEEK = 5;
		public const int CMD_REQ_CHANGE = 6;
		public const int CMD_REQ_DEAL = 7;
		public const int CMD_REQ_BONUS_OPEN = 8;
		public const int CMD_IND_BONUS_COLLECT = 9;
		public const int CMD_REQ_GAMBLE_OPEN = 10;
		public const int CMD_IND_GAMBLE_SELECT = 11;
		public const int CMD_IND_GAMBLE_GET = 12;
		public const int CMD_IND_DISPLAY_END = 13;
		public const int CMD_IND_GMCMD = 15;

		// Replies (GAMEPRT_*)
		public const int PRT_RES_INIT_INFO = 1;
		public const int PRT_UPD_PEEK_POINT = 3;
		public const int PRT_RES_SIT_DOWN = 5;
		public const int PRT_RES_STAND_UP = 6;
		public const int PRT_RES_BEGIN = 7;
		public const int PRT_RES_PEEK = 8;
		public const int PRT_RES_CHANGE = 9;
		public const int PRT_RES_DEAL = 10;
		public const int PRT_RES_BONUS_OPEN = 11;
		public const int PRT_RES_GAMBLE_OPEN = 12;
		public const int PRT_IND_GAMBLE_RESULT = 13;
		public const int PRT_IND_DISPLAY_BEGIN = 14;
		public const int PRT_IND_DISPLAY_END = 15;

		/// <summary>Display end types: a hand ended, a bonus ended.</summary>
		public const int DISPLAY_END_NORMAL = 0;
		public const int DISPLAY_END_BONUS = 1;

		// Hand ranks (src/DefFivePokerReward.cs)
		public const int ROYAL_FLUSH = 3;
		public const int STRAIGHT_FLUSH = 5;
		public const int FOUR_OF_A_KIND = 6;
		public const int FULL_HOUSE = 7;
		public const int FLUSH = 8;
		public const int STRAIGHT = 9;
		public const int THREE_OF_A_KIND = 10;
		public const int TWO_PAIR = 11;
		public const int ONE_PAIR = 12;
		public const int NO_HAND = 13;
		/// <summary>The stand-in's own pay table (times the bet), by rank 3..13: src holds none.</summary>
		public static readonly int[] PAYS = { 0, 0, 0, 250, 100, 50, 25, 9, 6, 4, 3, 2, 1, 0 };

		// The player's data update (src/ProtocolController.cs PRT_UPDATE_DATA; type 0 = money).
		public const int PRT_UPDATE_DATA = 20;
		public const int UPDATE_MONEY = 0;

		// Gamble results (cs_ngui_5Poker_gamble.playGame)
		public const int GAMBLE_LOST = 1;
		public const int GAMBLE_WON = 3;

		public const int PEEKS = 3;
		// The bets of betsetting.xml's 5-poker rows (the client plays only bets it has settings for).
		public static readonly uint[] BETS = { 100, 500, 1000 };
		public const int BONUS_ODDS = 10;
		public const int BONUS_MULTIPLE_MIN = 10, BONUS_MULTIPLE_MAX = 90;
		/// <summary>The bonus board's plays (cs_BonusReward5Poker.initGameRule: play 1..5 rolls 2..6 dice).</summary>
		public const int BONUS_PLAYS = 5;

		/// <summary>Whether the next ranked hand brings the bonus game (one hand; the seeded draw decides otherwise).</summary>
		public static bool? NextBonus;

		private sealed class State
		{
			public uint Bet;
			public List<int> Deck = new List<int>();
			public int[] Hand = new int[5];
			public bool[] Shown = new bool[5];
			public int BonusMultiple;
			public int Peeks;
			public double Win;
			public double Bank;
		}

		public static void Register(Server server)
		{
			GameHandlers.On(server, GAME, CMD_REQ_INIT_INFO, OnInitInfo);
			GameHandlers.On(server, GAME, CMD_REQ_SIT_DOWN, OnSitDown);
			GameHandlers.On(server, GAME, CMD_REQ_STAND_UP, (s, r) => { s.Send(GameHandlers.Ctrl(GAME, PRT_RES_STAND_UP).UInt(s.NetId)); Tables.Leave(s); });
			GameHandlers.On(server, GAME, CMD_REQ_BEGIN, OnBegin);
			GameHandlers.On(server, GAME, CMD_REQ_PEEK, OnPeek);
			GameHandlers.On(server, GAME, CMD_REQ_CHANGE, OnChange);
			GameHandlers.On(server, GAME, CMD_REQ_DEAL, OnDeal);
			GameHandlers.On(server, GAME, CMD_IND_DISPLAY_END, OnDisplayEnd);
			GameHandlers.On(server, GAME, CMD_REQ_BONUS_OPEN, OnBonusOpen);
			GameHandlers.On(server, GAME, CMD_IND_BONUS_COLLECT, (s, r) =>
			{
				// the bonus and the hand's win paid
				State st = GameHandlers.State<State>(s);
				st.Win += (double)st.Bet * st.BonusMultiple;
				st.BonusMultiple = 0;
				Collect(s, st);
				SendDisplayEnd(s, DISPLAY_END_BONUS);
			});
			GameHandlers.On(server, GAME, CMD_REQ_GAMBLE_OPEN, OnGambleOpen);
			GameHandlers.On(server, GAME, CMD_IND_GAMBLE_SELECT, OnGambleSelect);
			GameHandlers.On(server, GAME, CMD_IND_GAMBLE_GET, (s, r) => { Collect(s, GameHandlers.State<State>(s)); SendDisplayEnd(s, DISPLAY_END_NORMAL); });
			GameHandlers.On(server, GAME, CMD_IND_GMCMD, (s, r) => { });
		}

		/// <summary>
		/// u8 layout type, 5 seats × (u32 net id, 5 cards, u8 type, u8 reward), the seats others at
		/// the table hold (their cards face down), u32 bet limit, u8 bet count, the bets.
		/// </summary>
		private static void OnInitInfo(Session s, Request r)
		{
			Tables.Join(s, seat => GameHandlers.Ctrl(GAME, PRT_RES_STAND_UP).UInt(s.NetId));
			Reply m = GameHandlers.Ctrl(GAME, PRT_RES_INIT_INFO).Byte(0);
			foreach (uint seat in Tables.Seats(s, 5))
				m.UInt(seat).Bytes(new byte[5]).Byte(0).Byte(0);
			m.UInt(BETS[BETS.Length - 1]).Byte(BETS.Length);
			foreach (uint bet in BETS)
				m.UInt(bet);
			s.Send(m);
		}

		// u8 seat → u32 net id, u8 seat (a hand's replies by net id go to everyone at the table)
		private static void OnSitDown(Session s, Request r)
		{
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_RES_SIT_DOWN).UInt(s.NetId).Byte(Tables.Sit(s, r.ReadByte(), 5)));
		}

		// u32 bet, u8 AI type [, u8 auto] → PEEK_POINT (u8 peeks), BEGIN (u32 net id, u8 jackpot)
		private static void OnBegin(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			st.Bet = r.ReadUInt();
			Coins.Add(s, -st.Bet);
			st.Win = 0;
			Coins.Send(s);
			st.Deck = GameHandlers.Shuffled(s, 52);
			for (int i = 0; i < 5; i++)
			{
				st.Hand[i] = Draw(st);
				st.Shown[i] = false;
			}
			st.Peeks = PEEKS;
			// The peeks first: the hand's first step deals at once when it finds none.
			s.Send(GameHandlers.Ctrl(GAME, PRT_UPD_PEEK_POINT).Byte(st.Peeks));
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_RES_BEGIN).UInt(s.NetId).Byte(0));
		}

		/// <summary>
		/// A card as cs_5Poker_pokercard reads it: suit 0..3 in bits 4-5, value 1..13 in the low bits
		/// (0 is a card face down).
		/// </summary>
		private static int Draw(State st)
		{
			int index = 0;
			if (st.Deck.Count > 0)
			{
				index = st.Deck[0];
				st.Deck.RemoveAt(0);
			}
			return (index / 13) << 4 | (index % 13 + 1);
		}

		/// <summary>The hand's rank (src/DefFivePokerReward.cs: 3 royal flush .. 12 one pair, 13 none).</summary>
		public static int Rank(int[] hand)
		{
			int[] count = new int[14];
			bool flush = true;
			foreach (int card in hand)
			{
				count[card & 15]++;
				if ((card >> 4 & 3) != (hand[0] >> 4 & 3))
					flush = false;
			}
			List<int> groups = new List<int>();
			foreach (int n in count)
				if (n > 1)
					groups.Add(n);
			groups.Sort();
			bool high = count[1] == 1 && count[10] == 1 && count[11] == 1 && count[12] == 1 && count[13] == 1;
			bool straight = high;
			for (int low = 1; low <= 9 && !straight; low++)
				straight = count[low] == 1 && count[low + 1] == 1 && count[low + 2] == 1 && count[low + 3] == 1 && count[low + 4] == 1;
			if (straight && flush)
				return high ? ROYAL_FLUSH : STRAIGHT_FLUSH;
			if (groups.Contains(4))
				return FOUR_OF_A_KIND;
			if (groups.Count == 2 && groups[1] == 3)
				return FULL_HOUSE;
			if (flush)
				return FLUSH;
			if (straight)
				return STRAIGHT;
			if (groups.Contains(3))
				return THREE_OF_A_KIND;
			if (groups.Count == 2)
				return TWO_PAIR;
			if (groups.Count == 1)
				return ONE_PAIR;
			return NO_HAND;
		}

		private static Reply Cards(int sub, Session s, State st)
		{
			Reply m = GameHandlers.Ctrl(GAME, sub).UInt(s.NetId);
			for (int i = 0; i < 5; i++)
				m.Byte(st.Shown[i] ? st.Hand[i] : 0);
			return m;
		}

		// u8 card index → the hand with that card turned
		private static void OnPeek(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			int index = r.ReadByte();
			if (index >= 0 && index < 5)
				st.Shown[index] = true;
			if (st.Peeks > 0)
				st.Peeks--;
			Tables.Send(s, Cards(PRT_RES_PEEK, s, st));
			s.Send(GameHandlers.Ctrl(GAME, PRT_UPD_PEEK_POINT).Byte(st.Peeks));
		}

		// u8 card index → the hand with that card replaced
		private static void OnChange(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			int index = r.ReadByte();
			if (index >= 0 && index < 5)
			{
				st.Hand[index] = Draw(st);
				st.Shown[index] = true;
			}
			Tables.Send(s, Cards(PRT_RES_CHANGE, s, st));
		}

		/// <summary>
		/// 5 card bytes → DEAL (all cards turned), then DISPLAY_BEGIN (u32 net id, u8 pref type,
		/// u8 hand rank, u8 jackpot, f64 win); the win is paid at the display end or gambled.
		/// </summary>
		private static void OnDeal(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			for (int i = 0; i < 5; i++)
				st.Shown[i] = true;
			int rank = Rank(st.Hand);
			st.Win = (double)st.Bet * PAYS[rank];
			bool bonus = rank < NO_HAND && (NextBonus ?? GameHandlers.Next(s, 0, BONUS_ODDS) == 0);
			NextBonus = null;
			st.BonusMultiple = bonus ? GameHandlers.Next(s, BONUS_MULTIPLE_MIN / 10, BONUS_MULTIPLE_MAX / 10 + 1) * 10 : 0;
			Tables.Send(s, Cards(PRT_RES_DEAL, s, st));
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_IND_DISPLAY_BEGIN).UInt(s.NetId).Byte(rank).Byte(rank).Byte(bonus ? 1 : 0).Double(st.Win));
		}

		// u8 display type → u32 net id, u8 display type
		private static void OnDisplayEnd(Session s, Request r)
		{
			int type = r.ReadByte();
			if (type == DISPLAY_END_NORMAL)
				Collect(s, GameHandlers.State<State>(s));
			SendDisplayEnd(s, type);
		}

		/// <summary>The hand's win (or the gamble's bank) goes to the money.</summary>
		private static void Collect(Session s, State st)
		{
			if (st.Win <= 0)
				return;
			Coins.Add(s, st.Win);
			st.Win = 0;
			Coins.Send(s);
		}

		private static void SendDisplayEnd(Session s, int type)
		{
			Tables.Send(s, GameHandlers.Ctrl(GAME, PRT_IND_DISPLAY_END).UInt(s.NetId).Byte(type));
		}

		/// <summary>
		/// → u32 bet, u32 multiple (the bonus won: bet × multiple), u8 play (1..5), i32 fortune cards
		/// (at most play − 1: as many as the play's dice beside its change dice hold), i32 0.
		/// </summary>
		private static void OnBonusOpen(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			int play = GameHandlers.Next(s, 1, BONUS_PLAYS + 1);
			s.Send(GameHandlers.Ctrl(GAME, PRT_RES_BONUS_OPEN).UInt(st.Bet).UInt((uint)st.BonusMultiple).Byte(play).Int(GameHandlers.Next(s, 0, play)).Int(0));
		}

		// → f64 the most the gamble can win
		private static void OnGambleOpen(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			st.Bank = st.Win;
			s.Send(GameHandlers.Ctrl(GAME, PRT_RES_GAMBLE_OPEN).Double(st.Bank));
		}

		// u8 choice → u8 win type, u8 finished, f64 bank
		private static void OnGambleSelect(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadByte();
			bool win = GameHandlers.Next(s, 0, 2) == 1;
			st.Bank = win ? st.Bank * 2 : 0;
			st.Win = st.Bank;
			s.Send(GameHandlers.Ctrl(GAME, PRT_IND_GAMBLE_RESULT).Byte(win ? GAMBLE_WON : GAMBLE_LOST).Byte(win ? 0 : 1).Double(st.Bank));
		}
	}
}

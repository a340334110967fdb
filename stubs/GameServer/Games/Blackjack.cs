// Stand-in for the game server: blackjack replies.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// Blackjack (cs_net_sender_blackjack → cs_blackjack_control): the table info, bets on the
	/// seats (main and any pair), clear, deal from a seeded shuffled deck, insurance offered when the
	/// banker shows an ace (half the bet, paid 2:1 on the banker's blackjack), hit/stand/double and,
	/// on the first two cards, surrender (half the bet back) and, on a pair, split (a second bet; each
	/// card a pile of its own, played in turn), the banker drawing to 17, each hand settled against
	/// the banker's, and the rebet.
	/// </summary>
	public static class Blackjack
	{
		public const int GAME = 4;

		// Commands (src/ProtocolBlackjackController.cs GAMECMD_BLACKJACK_*)
		public const int CMD_ACTION = 1;
		public const int CMD_REBET = 3;
		public const int CMD_GM_CARD = 4;

		// Replies (GAMEPRT_BLACKJACK_*)
		public const int PRT_UPDATE = 1;
		public const int PRT_UPDATE_DF = 2;
		public const int PRT_DEAL_CARD = 3;
		public const int PRT_SEAT_BET = 5;
		public const int PRT_REBET = 6;
		public const int PRT_BANKER_INFO = 7;
		public const int PRT_START_PLAY = 9;
		public const int PRT_BUY_INSURANCE = 8;   // i32 seconds, 5 × u8 offered, 5 × f64 bets

		// Action types of CMD_ACTION (src/ActTypeBlackjack.cs)
		public const int ACT_TRY_SITDOWN = 1;
		public const int ACT_TRY_STANDUP = 2;
		public const int ACT_BET = 3;
		public const int ACT_BET_ANYPAIR = 4;
		public const int ACT_RESPONSE = 5;
		public const int ACT_INFO = 6;
		public const int ACT_CLEAR_ALL_BET = 7;
		public const int ACT_READY_TO_DEAL = 8;
		public const int ACT_RE_INSURE = 9;
		// ACT_RESPONSE's b
		public const int ACT_HIT = 1;
		public const int ACT_STAND = 2;
		public const int ACT_DOUBLE = 4;
		public const int ACT_SURRENDER = 5;
		public const int ACT_SPLIT = 3;
		// UPDATE SPLIT: a = seat, b = the piles' new cards (first * 100 + second)
		public const int UPD_SPLIT = 10;
		// The split pile's tag in a panel's token (cs_blackjack_main.pileTagID2PileID: tag 2 is pile 1)
		public const int PILE_TAG_SPLIT = 2;

		// PRT_UPDATE types (cs_blackjack_control.onNetServerType)
		public const int UPD_SHOW_CARD = 1;
		public const int UPD_SEAT = 2;
		public const int UPD_PANEL_ENABLE = 4;
		public const int UPD_CLEAR_SEAT = 6;
		public const int UPD_M_WAIT_BET = 12;
		public const int UPD_M_PLAYING = 13;
		public const int UPD_REMOVE_SEAT = 17;
		public const int UPD_CLOSE_INSURE_MSG = 15;
		public const int UPD_INIT_DONE = 20;
		public const int UPD_BANKER_DONE = 21;
		// PRT_UPDATE_DF types (onNetServerDfType)
		public const int DF_TABLE_BET = 1;
		public const int DF_RESULT_WIN = 4;
		public const int DF_RESULT_PUSH = 5;
		public const int DF_RESULT_BUST = 6;
		public const int DF_RESULT_LOSE = 7;
		public const int DF_INSURE = 2;
		public const int DF_RESULT_SURRENDER = 8;
		public const int PILE_INSURE = 5;         // BlackjackDef.PILE_TAG_ID_INSURE
		public const int INSURE_SEC = 5;
		public const int DF_RESULT_BLACKJACK = 9;
		public const int DF_DOUBLE = 12;

		// Pile tags of TABLE_BET (cs_blackjack_main.prtAddBetOnTable): the main bet, any pair.
		public const int PILE_MAIN = 0;
		public const int PILE_ANY_PAIR = 6;
		// The player's data update (src/ProtocolController.cs PRT_UPDATE_DATA; type 0 = money).
		public const int PRT_UPDATE_DATA = 20;
		public const int UPDATE_MONEY = 0;

		public const int MODE_SET_SEAT = 1;
		public const int SEATS = 5;              // BlackjackDef.UserSeatNum
		public const int BANKER = 5;             // BlackjackDef.BankerSeatID
		public const int CARDS = 19;
		public const int TOKEN_ID_FACT = 7;      // BlackjackDef.MAX_TAG_PILE_NUM
		// Buttons of PANEL_ENABLE (cs_ngui_blackjack_game.setAvalibleBtns): stand 2, hit 4, double 16.
		public const int PANEL_STAND_HIT_DOUBLE = 2 | 4 | 16;
		// surrender 32: on the first two cards; split 8: on a pair
		public const int PANEL_SURRENDER = 32;
		public const int PANEL_SPLIT = 8;
		public const int TEMPO_SEC = 15;

		/// <summary>The hands of the last deal (by seat, the banker's at 5), as drawn so far.</summary>
		public static List<int>[] LastHands;

		private sealed class State
		{
			public double[] Bet = new double[SEATS];
			public double[] AnyPair = new double[SEATS];
			public List<int>[] Hand = new List<int>[SEATS + 1];
			public List<int> Deck = new List<int>();
			public int Turn = -1;
			public bool Joined;
			public bool[] Seated = new bool[SEATS];
			public double[] Insure = new double[SEATS];
			/// <summary>A split seat's second pile and its bet; the pile in play (0 or 1).</summary>
			public List<int>[] Split = new List<int>[SEATS];
			public double[] SplitBet = new double[SEATS];
			public int Pile;
			/// <summary>The seats still to answer the insurance offer, and its clock (INSURE_SEC: unanswered, none bought).</summary>
			public readonly HashSet<int> Insuring = new HashSet<int>();
			public System.Threading.Timer InsureClock;
		}

		public static void Register(Server server)
		{
			GameHandlers.On(server, GAME, CMD_ACTION, OnAction);
			GameHandlers.On(server, GAME, CMD_REBET, OnRebet);
			GameHandlers.On(server, GAME, CMD_GM_CARD, (s, r) => { });
			// leaving the table: the next table starts anew (its info and seat as the first's)
			ActionHandler leave = server.ClientActions[Act.LeaveGame];
			server.ClientActions[Act.LeaveGame] = (s, a, b) => { GameHandlers.Forget<State>(s); leave(s, a, b); };
		}

		private static Reply Update(int type, int a, int b)
		{
			return GameHandlers.Ctrl(GAME, PRT_UPDATE).Short(type).Int(a).Int(b);
		}

		private static Reply UpdateDf(int type, int seat, int pile, double value)
		{
			return GameHandlers.Ctrl(GAME, PRT_UPDATE_DF).Short(type).Short(seat).Short(pile).Double(value);
		}

		// i16 type, i32 a, i32 b
		private static void OnAction(Session s, Request r)
		{
			int type = r.ReadShort();
			int a = r.ReadInt();
			int b = r.ReadInt();
			State st = GameHandlers.State<State>(s);
			switch (type)
			{
				case ACT_TRY_SITDOWN:
					// a = the seat: the table's info and the others' seats the first time at the table, then
					// the player in the seat (a free one), told to everyone at the table
					if (!st.Joined)
					{
						Tables.Join(s, seat => Update(UPD_REMOVE_SEAT, seat, 0));
						SendBankerInfo(s);
						SendOthersSeats(s);
					}
					if (a >= 0 && a < SEATS && (a = Tables.Sit(s, a, SEATS)) >= 0)
					{
						st.Seated[a] = true;
						Tables.Send(s, Update(UPD_SEAT, (int)s.NetId, a));
					}
					if (!st.Joined)
						s.Send(Update(UPD_INIT_DONE, 0, 0));
					st.Joined = true;
					break;
				case ACT_INFO:
					// the table's info, the player's seats and the others'
					SendBankerInfo(s);
					for (int i = 0; i < SEATS; i++)
						if (st.Seated[i])
							s.Send(Update(UPD_SEAT, (int)s.NetId, i));
					SendOthersSeats(s);
					s.Send(Update(UPD_INIT_DONE, 0, 0));
					break;
				case ACT_BET:
					// the seat's pile total (TABLE_BET, pile 0), the money left
					if (a >= 0 && a < SEATS && b > 0)
					{
						st.Bet[a] += b;
						Coins.Add(s, -b);
						s.Send(UpdateDf(DF_TABLE_BET, a, PILE_MAIN, st.Bet[a]));
						Coins.Send(s);
					}
					break;
				case ACT_BET_ANYPAIR:
					if (a >= 0 && a < SEATS && b > 0)
					{
						st.AnyPair[a] += b;
						Coins.Add(s, -b);
						s.Send(UpdateDf(DF_TABLE_BET, a, PILE_ANY_PAIR, st.AnyPair[a]));
						Coins.Send(s);
					}
					break;
				case ACT_CLEAR_ALL_BET:
					for (int i = 0; i < SEATS; i++)
					{
						if (st.Bet[i] > 0 || st.AnyPair[i] > 0)
							s.Send(Update(UPD_CLEAR_SEAT, i, 0));
						Coins.Add(s, st.Bet[i] + st.AnyPair[i]);
						st.Bet[i] = 0;
						st.AnyPair[i] = 0;
					}
					Coins.Send(s);
					break;
				case ACT_READY_TO_DEAL:
					Deal(s, st);
					break;
				case ACT_RESPONSE:
					OnResponse(s, st, a / 2, b);
					break;
				case ACT_RE_INSURE:
					OnInsure(s, st, a, b);
					break;
			}
		}

		/// <summary>An insurance answer: a = the seat (-1 every seat offered), b = 1 buys (half the seat's bet).</summary>
		private static void OnInsure(Session s, State st, int a, int b)
		{
			lock (st)
			{
				foreach (int seat in new List<int>(st.Insuring))
				{
					if (a >= 0 && seat != a)
						continue;
					st.Insuring.Remove(seat);
					if (b == 1)
					{
						st.Insure[seat] = st.Bet[seat] / 2;
						Coins.Add(s, -st.Insure[seat]);
						s.Send(UpdateDf(DF_INSURE, seat, PILE_INSURE, st.Insure[seat]));
						Coins.Send(s);
					}
				}
				if (st.Insuring.Count == 0 && st.Turn == -1)
				{
					st.InsureClock?.Dispose();
					st.InsureClock = null;
					s.Send(Update(UPD_CLOSE_INSURE_MSG, 0, 0));
					NextTurn(s, st);
				}
			}
		}

		/// <summary>The seats the others at the player's table hold (bets and rounds stay each player's own).</summary>
		private static void SendOthersSeats(Session s)
		{
			uint[] held = Tables.Seats(s, SEATS);
			for (int i = 0; i < SEATS; i++)
				if (held[i] != 0)
					s.Send(Update(UPD_SEAT, (int)held[i], i));
		}

		/// <summary>
		/// u8 mode, u32 banker net id (none), 19 × i16 banker cards (none), u8 tempo, i32 tempo
		/// seconds, f64 min bet, max bet, min buy-in, max buy-in.
		/// </summary>
		private static void SendBankerInfo(Session s)
		{
			Reply m = GameHandlers.Ctrl(GAME, PRT_BANKER_INFO).Byte(MODE_SET_SEAT).UInt(0);
			for (int i = 0; i < CARDS; i++)
				m.Short(-1);
			// the room's stakes as the lobby lists them (LobbyHandlers.SendTable): bets from a hundredth, buy-ins ten times the bets
			double max = LobbyHandlers.RoomMaxBet(s.Server, GAME, s.PlayAreaId & 0xFF);
			m.Byte(1).Int(TEMPO_SEC).Double(max / 100).Double(max).Double(max / 10).Double(max * 10);
			s.Send(m);
		}

		/// <summary>A card id 1..52 (as cs_blackjack_pokercard reads it).</summary>
		private static int Draw(State st)
		{
			int card = st.Deck[0] + 1;
			st.Deck.RemoveAt(0);
			return card;
		}

		/// <summary>Hand total: card value (id-1)%13+1, 10 for ten to king, an ace 11 when it fits.</summary>
		private static int Score(List<int> hand)
		{
			int total = 0;
			bool ace = false;
			foreach (int card in hand)
			{
				int value = (card - 1) % 13 + 1;
				if (value > 10)
					value = 10;
				if (value == 1)
					ace = true;
				total += value;
			}
			return ace && total + 10 <= 21 ? total + 10 : total;
		}

		/// <summary>
		/// M_PLAYING, then START_PLAY: 6 × i16 first cards, 6 × i16 second cards (the banker's
		/// face down), 6 × f64 bets, 6 × f64 any pair bets; then the first seat's turn.
		/// </summary>
		private static void Deal(Session s, State st)
		{
			st.Deck = GameHandlers.Shuffled(s, 52);
			for (int i = 0; i <= SEATS; i++)
				st.Hand[i] = new List<int>();
			LastHands = st.Hand;
			for (int round = 0; round < 2; round++)
				for (int i = 0; i <= SEATS; i++)
					if (i == BANKER || st.Bet[i] > 0)
						st.Hand[i].Add(Draw(st));

			s.Send(Update(UPD_M_PLAYING, 0, 0));
			Reply m = GameHandlers.Ctrl(GAME, PRT_START_PLAY);
			for (int round = 0; round < 2; round++)
				for (int i = 0; i <= SEATS; i++)
				{
					if (st.Hand[i].Count == 0)
						m.Short(-1);
					else if (i == BANKER && round == 1)
						m.Short(0);
					else
						m.Short(st.Hand[i][round]);
				}
			for (int i = 0; i <= SEATS; i++)
				m.Double(i < SEATS ? st.Bet[i] : 0);
			for (int i = 0; i <= SEATS; i++)
				m.Double(i < SEATS ? st.AnyPair[i] : 0);
			s.Send(m);
			st.Turn = -1;
			// the banker shows an ace: each seat with a bet is offered insurance first
			st.Insuring.Clear();
			for (int i = 0; i < SEATS; i++)
			{
				st.Split[i] = null;
				st.SplitBet[i] = 0;
				st.Insure[i] = 0;
				if (st.Bet[i] > 0 && (st.Hand[BANKER][0] - 1) % 13 == 0)
					st.Insuring.Add(i);
			}
			if (st.Insuring.Count == 0)
			{
				NextTurn(s, st);
				return;
			}
			Reply offer = GameHandlers.Ctrl(GAME, PRT_BUY_INSURANCE).Int(INSURE_SEC);
			for (int i = 0; i < SEATS; i++)
				offer.Byte(st.Insuring.Contains(i) ? 1 : 0);
			for (int i = 0; i < SEATS; i++)
				offer.Double(st.Insuring.Contains(i) ? st.Bet[i] / 2 : 0);
			s.Send(offer);
			st.InsureClock?.Dispose();
			st.InsureClock = new System.Threading.Timer(_ => OnInsure(s, st, -1, 0), null, INSURE_SEC * 1000, System.Threading.Timeout.Infinite);
		}

		/// <summary>The pile in play of a seat.</summary>
		private static List<int> PileOf(State st, int seat)
		{
			return st.Pile == 1 ? st.Split[seat] : st.Hand[seat];
		}

		/// <summary>
		/// The buttons of a seat's turn: stand, hit, double; on the first two cards (not split)
		/// surrender, and split when they are a pair.
		/// </summary>
		private static int Panel(State st, int seat)
		{
			List<int> hand = st.Hand[seat];
			if (st.Split[seat] != null)
				return PANEL_STAND_HIT_DOUBLE & ~16;    // a split pile: stand, hit
			if (hand.Count != 2)
				return PANEL_STAND_HIT_DOUBLE;
			bool pair = (hand[0] - 1) % 13 == (hand[1] - 1) % 13;
			return PANEL_STAND_HIT_DOUBLE | PANEL_SURRENDER | (pair ? PANEL_SPLIT : 0);
		}

		/// <summary>The panel of the seat's pile in play (token: seat × TOKEN_ID_FACT + the pile's tag).</summary>
		private static void SendPanel(Session s, State st, int seat)
		{
			s.Send(Update(UPD_PANEL_ENABLE, seat * TOKEN_ID_FACT + (st.Pile == 1 ? PILE_TAG_SPLIT : 0), Panel(st, seat)));
		}

		/// <summary>The seat's pile in play is done: its split pile next, else the next seat.</summary>
		private static void EndPile(Session s, State st, int seat)
		{
			if (st.Pile == 0 && st.Split[seat] != null)
			{
				st.Pile = 1;
				SendPanel(s, st, seat);
			}
			else
				NextTurn(s, st);
		}

		/// <summary>Gives the next seat with a bet its panel, or plays the banker when none is left.</summary>
		private static void NextTurn(Session s, State st)
		{
			for (int i = st.Turn + 1; i < SEATS; i++)
			{
				if (st.Hand[i] != null && st.Hand[i].Count > 0)
				{
					st.Turn = i;
					st.Pile = 0;
					SendPanel(s, st, i);
					return;
				}
			}
			st.Turn = SEATS;
			s.Send(Update(UPD_PANEL_ENABLE, SEATS * TOKEN_ID_FACT, 0));
			PlayBanker(s, st);
		}

		/// <summary>DEAL_CARD: i16 seat, i16 card, u8 pile (the banker's and an unsplit seat's: 0).</summary>
		private static void DealTo(Session s, State st, int seat)
		{
			int card = Draw(st);
			int pile = seat < SEATS && st.Turn == seat ? st.Pile : 0;
			(pile == 1 ? st.Split[seat] : st.Hand[seat]).Add(card);
			s.Send(GameHandlers.Ctrl(GAME, PRT_DEAL_CARD).Short(seat).Short(card).Byte(pile));
		}

		// a = token / 2 (seat), b = the action
		private static void OnResponse(Session s, State st, int seat, int act)
		{
			if (seat != st.Turn || seat < 0 || seat >= SEATS)
				return;
			if (act == ACT_HIT)
			{
				DealTo(s, st, seat);
				if (Score(PileOf(st, seat)) >= 21)
					EndPile(s, st, seat);
				else
					SendPanel(s, st, seat);
			}
			else if (act == ACT_SPLIT && (Panel(st, seat) & PANEL_SPLIT) != 0)
			{
				// a second bet; each card a pile, each dealt a new card
				st.SplitBet[seat] = st.Bet[seat];
				Coins.Pay(s, -st.SplitBet[seat]);
				st.Split[seat] = new List<int> { st.Hand[seat][1] };
				st.Hand[seat].RemoveAt(1);
				int first = Draw(st), second = Draw(st);
				st.Hand[seat].Add(first);
				st.Split[seat].Add(second);
				s.Send(Update(UPD_SPLIT, seat, first * 100 + second));
				st.Pile = 0;
				SendPanel(s, st, seat);
			}
			else if (act == ACT_SURRENDER && (Panel(st, seat) & PANEL_SURRENDER) != 0)
			{
				// half the bet back; the hand is out of the round
				double back = st.Bet[seat] / 2;
				s.Send(UpdateDf(DF_RESULT_SURRENDER, seat, 0, back));
				Coins.Pay(s, back);
				st.Bet[seat] = 0;
				st.Hand[seat].Clear();
				NextTurn(s, st);
			}
			else if (act == ACT_DOUBLE)
			{
				Coins.Add(s, -st.Bet[seat]);
				st.Bet[seat] *= 2;
				s.Send(UpdateDf(DF_DOUBLE, seat, 0, st.Bet[seat] / 2));
				DealTo(s, st, seat);
				EndPile(s, st, seat);
			}
			else
			{
				EndPile(s, st, seat);
			}
		}

		/// <summary>
		/// Turns the banker's second card, draws to 17, then settles each seat's hand (win,
		/// blackjack, push, lose, bust: the amount paid back) and opens the next round's bets.
		/// </summary>
		private static void PlayBanker(Session s, State st)
		{
			List<int> banker = st.Hand[BANKER];
			s.Send(Update(UPD_SHOW_CARD, BANKER, banker[1]));
			while (Score(banker) < 17)
				DealTo(s, st, BANKER);
			int bank = Score(banker);
			s.Send(Update(UPD_BANKER_DONE, bank, 0));
			// insurance pays 2:1 on the banker's blackjack
			for (int i = 0; i < SEATS; i++)
			{
				if (st.Insure[i] > 0 && bank == 21 && banker.Count == 2)
					Coins.Add(s, st.Insure[i] * 3);
				st.Insure[i] = 0;
			}
			for (int p = 0; p < SEATS * 2; p++)
			{
				// each seat's hand, then the split piles (their results under the split pile's tag)
				int i = p % SEATS;
				List<int> hand = p < SEATS ? st.Hand[i] : st.Split[i];
				if (hand == null || hand.Count == 0)
					continue;
				int score = Score(hand);
				double bet = p < SEATS ? st.Bet[i] : st.SplitBet[i];
				int result;
				double paid;
				if (score > 21)
				{
					result = DF_RESULT_BUST; paid = 0;
				}
				else if (score == 21 && hand.Count == 2 && st.Split[i] == null)
				{
					result = DF_RESULT_BLACKJACK; paid = bet * 2.5;
				}
				else if (bank > 21 || score > bank)
				{
					result = DF_RESULT_WIN; paid = bet * 2;
				}
				else if (score == bank)
				{
					result = DF_RESULT_PUSH; paid = bet;
				}
				else
				{
					result = DF_RESULT_LOSE; paid = 0;
				}
				s.Send(UpdateDf(result, i, p < SEATS ? 0 : PILE_TAG_SPLIT, paid));
				Coins.Add(s, paid);
			}
			for (int i = 0; i < SEATS; i++)
			{
				st.Bet[i] = 0;
				st.AnyPair[i] = 0;
				st.Split[i] = null;
				st.SplitBet[i] = 0;
			}
			Coins.Send(s);
			s.Send(Update(UPD_CLEAR_SEAT, 0, 0));     // the round's cards and scores leave the table (the client clears every seat)
			s.Send(Update(UPD_M_WAIT_BET, MODE_SET_SEAT, 0));
		}

		/// <summary>
		/// f64 total, 5 × f64 bets, 5 × f64 any pair bets, u8 with deal → per seat REBET (i16 seat,
		/// u8 rebet, f64 bet, f64 any pair), then the deal when asked.
		/// </summary>
		private static void OnRebet(Session s, Request r)
		{
			State st = GameHandlers.State<State>(s);
			r.ReadDouble();
			for (int i = 0; i < SEATS; i++)
				st.Bet[i] = r.ReadDouble();
			for (int i = 0; i < SEATS; i++)
				st.AnyPair[i] = r.ReadDouble();
			int withDeal = r.ReadByte();
			for (int i = 0; i < SEATS; i++)
				if (st.Bet[i] > 0 || st.AnyPair[i] > 0)
				{
					Coins.Add(s, -(st.Bet[i] + st.AnyPair[i]));
					s.Send(GameHandlers.Ctrl(GAME, PRT_REBET).Short(i).Byte(1).Double(st.Bet[i]).Double(st.AnyPair[i]));
				}
			Coins.Send(s);
			if (withDeal != 0)
				Deal(s, st);
		}
	}
}

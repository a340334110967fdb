// Stand-in for the game server: horse racing bet replies and the race.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// Horse racing bets: the client's "ready" client action (CliProtocol.BC_HORSEACE_READY) is
	/// answered by START_HORSE_RACING (betting open), the race's six horses and their odds (seeded
	/// random) and the betting clock starts; a bet slip (GambleBase.SendBetData, raw command 74) is
	/// accepted, its stakes taken from the coins, and sent back as BET_DATA (cs_main.OnBetData). When the
	/// betting time (BET_TIME seconds) is over, the race: the finish order and race type (GAMBLE_JP_AND_RANK), the rows of the horses' gaps (SET_RACING_DATA,
	/// SET_RACING_FINAL_DATA), the slip's payout for that order (WIN_MONEY, paid), then player state 3 (the race
	/// runs) and the betting clock run out (NOW_GAMBLE_LAST_TIME), whose tick finds the state and loads the
	/// race. The settle screen's end (client action 60) is answered by IS_OPEN_HORSE_BET with the table type,
	/// which takes the player back to betting.
	/// </summary>
	public static class HorseRacing
	{
		public const int CMD_PLAYER_WHR_ADD_BET = 74;     // ProtocolSend
		public const int ACT_HORSERACE_READY = 56;        // CliProtocol.BC_HORSEACE_READY: a table type, b tempo
		public const int ACT_BET_AUTO_SWITCH = 57;        // CliProtocol.CS_BET_AUTO_SWITCH: a auto on, b rounds

		// Replies (ProtocolRecv)
		public const int PRT_PLAYER_CAN_START = 131;
		public const int PRT_GAMBLE_HORSEID = 132;
		public const int PRT_NOW_GAMBLE_LAST_TIME = 133;
		public const int PRT_PLAYER_GAMBLE_ODDS = 136;
		public const int PRT_WHR_CALL_BACK_BET_DATA = 137;
		public const int PRT_PLAYER_GAMBLE_JP_RANK = 138;
		public const int PRT_WILL_WIN_MONEY = 139;
		public const int PRT_RACING_END_DATAS = 140;
		public const int PRT_RACING_PROCESS_DATAS = 143;

		// REQUIRE codes (DefReqType)
		public const int REQ_PLAYER_STATE = 34;           // CMD_MAIN.CMD_NOW_PLAYER_STATE
		public const int REQ_WHR_IS_ENABLE = 38;          // CMD_MAIN.CMD_IS_OPEN_HORSE_BET: the table type (0 = to the lobby)
		public const int ACT_SETTLE_SHOT = 59;            // the settle screen's shot buttons shown (no answer)
		public const int ACT_SETTLE_END = 60;             // the settle screen's end: back to betting

		/// <summary>The one horse racing table's type (nonzero: betting open).</summary>
		public const int TABLE = 1;
		/// <summary>Player state of a running race (cs_ngui_horseracing_bet: 3 loads the race scene).</summary>
		public const int RACING = 3;
		/// <summary>The betting time in seconds (NOW_GAMBLE_LAST_TIME: u8 passed, u8 all), all passed when the race starts.</summary>
		public const int BET_TIME = 15;
		/// <summary>The stake of one bet (GambleDefine.STAKE_VALUE_5000, the client's stake unless told another).</summary>
		public const int STAKE = 5000;
		/// <summary>SET_RACING_DATA packets (ten rows of six gaps each) and the gaps' range (as cs_horsebet_main's test data).</summary>
		public const int RACING_PACKETS = 2, GAP_MIN = 10, GAP_MAX = 45;

		/// <summary>
		/// A connection's race: the odds it was offered, the slip's bets (number → count), the betting
		/// clock, and once run the finish order and the payout.
		/// </summary>
		public sealed class Race
		{
			public int[] Odds = new int[ODDS];
			public readonly Dictionary<int, int> Bets = new Dictionary<int, int>();
			public System.Threading.Timer Clock;
			public int[] Order;
			public long Payout;
		}

		/// <summary>START_HORSE_RACING ready 1: betting is open (0 sends the player back to the lobby).</summary>
		public const int READY = 1;
		/// <summary>The horses of a race (cs_main.OnGambleHorseId), of the HORSE_IDS of data/patch horse_data.xml.</summary>
		public const int HORSES = 6;
		public const int HORSE_IDS = 8;
		/// <summary>Odds of the six singles and fifteen pairs (cs_main.OnGambleOdds), in hundredths, drawn in tenths as the client shows them.</summary>
		public const int ODDS = 21;
		public const int ODDS_MIN = 150, ODDS_MAX = 2000;

		public static void Register(Server server)
		{
			server.Commands[CMD_PLAYER_WHR_ADD_BET] = OnAddBet;
			server.ClientActions[ACT_HORSERACE_READY] = OnReady;
			server.ClientActions[ACT_SETTLE_SHOT] = (s, a, b) => { };
			server.ClientActions[ACT_SETTLE_END] = (s, a, b) => s.SendRequire(REQ_WHR_IS_ENABLE, TABLE, 0);
		}

		/// <summary>
		/// The race at the end of the session's betting time: a seeded random finish order; the payout is
		/// the slip's stakes on the winner and on the first two (a pair "ab" is horses a and b) at their odds.
		/// </summary>
		private static void RunRace(Session s)
		{
			if (!s.LoggedIn)
				return;
			{
				Race race = GameHandlers.State<Race>(s);
				int[] order = GameHandlers.Shuffled(s, HORSES).Select(i => i + 1).ToArray();
				Reply rank = new Reply(PRT_PLAYER_GAMBLE_JP_RANK);
				foreach (int horse in order)
					rank.Byte(horse);
				s.Send(rank.Byte(0));                          // race type 0: a plain race (GambleData.RacingType.Normal)
				for (int item = 1; item <= RACING_PACKETS; item++)
				{
					Reply rows = new Reply(PRT_RACING_PROCESS_DATAS).Byte(item);
					for (int i = 0; i < 10 * HORSES; i++)
						rows.Byte(GameHandlers.Next(s, GAP_MIN, GAP_MAX + 1));
					s.Send(rows);
				}
				// the final gaps, horses 1..6: the further ahead, the better placed
				Reply final = new Reply(PRT_RACING_END_DATAS);
				for (int horse = 1; horse <= HORSES; horse++)
					final.Byte(GAP_MAX - 5 * Array.IndexOf(order, horse));
				s.Send(final);
				long payout = 0;
				lock (race)
					foreach (KeyValuePair<int, int> bet in race.Bets)
					{
						int key = OddsIndex(bet.Key, order);
						if (key >= 0)
							payout += (long)bet.Value * STAKE * race.Odds[key] / 100;
					}
				s.Send(new Reply(PRT_WILL_WIN_MONEY).Bytes(BitConverter.GetBytes(payout)).Bytes(BitConverter.GetBytes(0L))
					.Bytes(BitConverter.GetBytes(0L)).Int(0));
				Coins.Pay(s, payout);
				lock (race)
				{
					race.Order = order;
					race.Payout = payout;
				}
				s.SendRequire(REQ_PLAYER_STATE, RACING, 0);
				s.Send(new Reply(PRT_NOW_GAMBLE_LAST_TIME).Byte(BET_TIME).Byte(BET_TIME));
			}
		}

		/// <summary>The odds slot (cs_main.OnGambleOdds' order: singles 1..6, pairs 1|2..5|6) of a winning bet, else -1.</summary>
		private static int OddsIndex(int number, int[] order)
		{
			if (number < 10)
				return number == order[0] ? number - 1 : -1;
			int a = Math.Min(order[0], order[1]), b = Math.Max(order[0], order[1]);
			if (number != a * 10 + b)
				return -1;
			int index = HORSES;
			for (int i = 1; i < a; i++)
				index += HORSES - i;
			return index + b - a - 1;
		}

		// → u8 ready; 6 × u16 horse id; 21 × u16 odds
		private static void OnReady(Session s, int tableType, int tempo)
		{
			s.Send(new Reply(PRT_PLAYER_CAN_START).Byte(READY));
			Reply horses = new Reply(PRT_GAMBLE_HORSEID);
			foreach (int id in GameHandlers.Shuffled(s, HORSE_IDS).GetRange(0, HORSES))
				horses.Short(id + 1);
			s.Send(horses);
			Race race = GameHandlers.State<Race>(s);
			Reply odds = new Reply(PRT_PLAYER_GAMBLE_ODDS);
			lock (race)
			{
				race.Clock?.Dispose();
				race.Clock = new System.Threading.Timer(_ => RunRace(s), null, BET_TIME * 1000, System.Threading.Timeout.Infinite);
				race.Order = null;
				race.Payout = 0;
				race.Bets.Clear();
				for (int i = 0; i < ODDS; i++)
					odds.Short(race.Odds[i] = GameHandlers.Next(s, ODDS_MIN / 10, ODDS_MAX / 10 + 1) * 10);
			}
			s.Send(odds);
		}

		/// <summary>
		/// u8 table type, u8 total, u8 quick, the bet numbers, the bet counts (as many) →
		/// u8 total, u8 entries, the numbers, the counts.
		/// </summary>
		private static void OnAddBet(Session s, Request r)
		{
			r.ReadByte();
			int total = r.ReadByte();
			r.ReadByte();
			int n = r.Remaining / 2;
			int[] nums = new int[n];
			int[] counts = new int[n];
			for (int i = 0; i < n; i++)
				nums[i] = r.ReadByte();
			for (int i = 0; i < n; i++)
				counts[i] = r.ReadByte();
			Race race = GameHandlers.State<Race>(s);
			lock (race)
				for (int i = 0; i < n; i++)
					race.Bets[nums[i]] = (race.Bets.TryGetValue(nums[i], out int had) ? had : 0) + counts[i];
			Coins.Pay(s, -(double)STAKE * counts.Sum());
			Reply m = new Reply(PRT_WHR_CALL_BACK_BET_DATA).Byte(total).Byte(n);
			foreach (int num in nums)
				m.Byte(num);
			foreach (int count in counts)
				m.Byte(count);
			s.Send(m);
		}
	}
}

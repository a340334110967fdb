// Stand-in for the game server: the game replies, registered together, and what they share.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	/// <summary>
	/// Registers every game's replies and gives them the GAME_CTRL_HEAD reply head, the seeded
	/// random and a per-connection state of each game, and the slot machines' jackpot.
	/// </summary>
	public static class GameHandlers
	{
		private static readonly ConditionalWeakTable<Session, Dictionary<Type, object>> _states =
			new ConditionalWeakTable<Session, Dictionary<Type, object>>();

		public static void Register(Server server)
		{
			Slots.Register(server);
			NineSquare.Register(server);
			Mario.Register(server);
			FivePoker.Register(server);
			Blackjack.Register(server);
			Roulette.Register(server);
			Pachislot.Register(server);
			Bingo.Register(server);
			Scratch.Register(server);
			Lottery.Register(server);
			HorseRacing.Register(server);
			Rewards.Register(server);
			BingoTournament.Register(server);
			Gm.Register(server);
			LuckyStar.Register(server);
			TimedOffer.Register(server);
			Social.Register(server);
			Visit.Register(server);
			Account.Register(server);
			PlayerReplies.Register(server);
			PayOffers.Register(server);
			HorseTable.Register(server);
			Tables.Register(server);
		}

		/// <summary>
		/// The slot machines' jackpot after a spin of the slot family or nine-square: the stake taken feeds it a
		/// share (0 for a refused spin), and the player's table is told it (GAME_CTRL 12: f64 coins).
		/// </summary>
		public static void FeedJackpot(Session s, int game, double stake)
		{
			StrongBox<double> jackpot = _jackpots.GetValue(s.Server, k => new StrongBox<double>(LobbyHandlers.JACKPOT_BASE));
			double coins;
			lock (jackpot) coins = jackpot.Value += stake * JACKPOT_SHARE;
			s.Send(Ctrl(game, PRT_JACKPOT).Double(coins));
		}

		/// <summary>GAME_CTRL of the slot family and nine-square: the jackpot's coins (cs_game_control.onSvr_updateJackpotCoins).</summary>
		public const int PRT_JACKPOT = 12;
		/// <summary>The share of each slot stake that feeds the jackpot; it starts at the lobby's base.</summary>
		public const double JACKPOT_SHARE = 0.01;

		private static readonly ConditionalWeakTable<Server, StrongBox<double>> _jackpots = new ConditionalWeakTable<Server, StrongBox<double>>();

		/// <summary>Registers a handler of packet 18 for (game, sub command).</summary>
		public static void On(Server server, int game, int sub, Handler handler)
		{
			server.GameCommands[Server.GameKey(game, sub)] = handler;
		}

		/// <summary>GAME_CTRL_HEAD: u8 game, i16 sub protocol, then the game's fields.</summary>
		public static Reply Ctrl(int game, int sub)
		{
			return new Reply(Msg.GameCtrlHead).Byte(game).Short(sub);
		}

		/// <summary>A draw from the server's seeded random, min inclusive, max exclusive.</summary>
		public static int Next(Session s, int min, int max)
		{
			lock (s.Server.Random) return s.Server.Random.Next(min, max);
		}

		/// <summary>The numbers 0..count-1 in a seeded random order (a shuffled deck).</summary>
		public static List<int> Shuffled(Session s, int count)
		{
			List<int> deck = new List<int>();
			for (int i = 0; i < count; i++)
				deck.Add(i);
			lock (s.Server.Random)
			{
				for (int i = count - 1; i > 0; i--)
				{
					int j = s.Server.Random.Next(0, i + 1);
					int t = deck[i]; deck[i] = deck[j]; deck[j] = t;
				}
			}
			return deck;
		}

		/// <summary>The connection's state of one game (made on first use).</summary>
		public static T State<T>(Session s) where T : class, new()
		{
			Dictionary<Type, object> states = _states.GetValue(s, k => new Dictionary<Type, object>());
			lock (states)
			{
				object state;
				if (!states.TryGetValue(typeof(T), out state))
				{
					state = new T();
					states[typeof(T)] = state;
				}
				return (T)state;
			}
		}

		/// <summary>Drops the connection's state of one game: the next use makes it anew.</summary>
		public static void Forget<T>(Session s)
		{
			Dictionary<Type, object> states = _states.GetValue(s, k => new Dictionary<Type, object>());
			lock (states) states.Remove(typeof(T));
		}
	}
}

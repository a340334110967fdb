// Stand-in for the game server: every account's coins.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	/// <summary>
	/// The coins of each account, kept for the server's life: an account starts with the start money
	/// (Server.StartMoney); stakes are taken and wins paid here, and told by UPDATE_DATA money.
	/// </summary>
	public static class Coins
	{
		// UPDATE_DATA (src/ProtocolController.cs PRT_UPDATE_DATA; type 0 = money)
		public const int PRT_UPDATE_DATA = 20;
		public const int UPDATE_MONEY = 0;

		private static readonly ConditionalWeakTable<Server, Dictionary<string, double>> _all =
			new ConditionalWeakTable<Server, Dictionary<string, double>>();

		/// <summary>The account's coins now.</summary>
		public static double Of(Server server, string account)
		{
			Dictionary<string, double> all = _all.GetValue(server, _ => new Dictionary<string, double>());
			lock (all)
			{
				double coins;
				if (!all.TryGetValue(account ?? string.Empty, out coins))
					all[account ?? string.Empty] = coins = server.StartMoney;
				return coins;
			}
		}

		public static double Of(Session s) { return Of(s.Server, s.Account); }

		/// <summary>Adds (or with a negative amount takes) coins; the coins after.</summary>
		public static double Add(Session s, double amount) { return Add(s.Server, s.Account, amount); }

		/// <summary>Adds coins to an account (online or not); the coins after.</summary>
		public static double Add(Server server, string account, double amount)
		{
			Dictionary<string, double> all = _all.GetValue(server, _ => new Dictionary<string, double>());
			lock (all)
			{
				double coins = Of(server, account) + amount;
				all[account ?? string.Empty] = coins;
				return coins;
			}
		}

		/// <summary>Takes the stake when the account has it; false (nothing taken) when not.</summary>
		public static bool Take(Session s, double stake)
		{
			Dictionary<string, double> all = _all.GetValue(s.Server, _ => new Dictionary<string, double>());
			lock (all)
			{
				if (stake > Of(s))
					return false;
				Add(s, -stake);
				return true;
			}
		}

		/// <summary>Forgets an account's coins: it has the start money again (a test's own changes put back).</summary>
		public static void Forget(Server server, string account)
		{
			Dictionary<string, double> all = _all.GetValue(server, _ => new Dictionary<string, double>());
			lock (all) all.Remove(account);
		}

		/// <summary>UPDATE_DATA money (u32 net id, u32 account, u16 type, i32, i32, f64 coins), to the player and the others at its table.</summary>
		public static void Send(Session s)
		{
			Tables.Send(s, new Reply(PRT_UPDATE_DATA).UInt(s.NetId).UInt(s.AccId).Short(UPDATE_MONEY).Int(0).Int(0).Double(Of(s)));
		}

		/// <summary>Adds the amount and tells the player and its table.</summary>
		public static void Pay(Session s, double amount)
		{
			Add(s, amount);
			Send(s);
		}
	}
}

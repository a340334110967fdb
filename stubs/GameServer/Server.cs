// Stand-in for the game server (TCP) and for the login web service and the patch server (HTTP), on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	/// <summary>A handler of one client command; the request is positioned after the command header.</summary>
	public delegate void Handler(Session session, Request request);
	/// <summary>A handler of one client action type (Cmd.ClientAction: i16 type, i32 a, i32 b).</summary>
	public delegate void ActionHandler(Session session, int a, int b);

	/// <summary>
	/// The plain game server: one TCP port speaking the client's framing and cipher, one HTTP port
	/// for the login web service and the patch files. Replies are looked up by command id in
	/// Commands, by action type in ClientActions and by (game, sub command) in GameCommands; a
	/// game's replies are added by registering handlers there.
	/// </summary>
	public sealed class Server
	{
		public readonly Dictionary<int, Handler> Commands = new Dictionary<int, Handler>();
		public readonly Dictionary<int, ActionHandler> ClientActions = new Dictionary<int, ActionHandler>();
		public readonly Dictionary<int, Handler> GameCommands = new Dictionary<int, Handler>();
		/// <summary>Every request received, in order, each read from its start.</summary>
		public readonly List<Request> Received = new List<Request>();

		/// <summary>Log lines go here (the console by default).</summary>
		public Action<string> Log = Console.WriteLine;
		/// <summary>Seeded random for everything the server draws.</summary>
		public readonly Random Random;
		/// <summary>
		/// The settings file (settings.json, the one the game reads) whose entries say what the
		/// accounts may and have: read afresh at each use; none: no entries.
		/// </summary>
		public string SettingsFile;

		public int TcpPort { get; private set; }
		/// <summary>A second game server port on 127.0.0.1 with the same replies (the server a player is moved to).</summary>
		public int OtherTcpPort { get; private set; }
		public int HttpPort { get; private set; }
		public string DataDir { get; private set; }

		private TcpListener _listener;
		private TcpListener _otherListener;
		private WebServer _web;
		private readonly List<Session> _sessions = new List<Session>();
		private readonly Dictionary<string, string> _authCodes = new Dictionary<string, string>();
		private readonly Dictionary<string, uint> _accIds = new Dictionary<string, uint>();
		private uint _nextAccId = 1001;
		private uint _nextNetId = 1;

		public Server(int seed = 1)
		{
			Random = new Random(seed);
			LoginHandlers.Register(this);
			LobbyHandlers.Register(this);
			GameHandlers.Register(this);
		}

		public static int GameKey(int game, int subCmd) { return (game << 16) | (subCmd & 0xFFFF); }

		/// <summary>
		/// Listens on 127.0.0.1 (port 0 picks a free port; see TcpPort/HttpPort) and serves
		/// dataDir/patch over HTTP.
		/// </summary>
		public void Start(int tcpPort, int httpPort, string dataDir)
		{
			DataDir = dataDir;
			_listener = new TcpListener(IPAddress.Loopback, tcpPort);
			_listener.Start();
			TcpPort = ((IPEndPoint)_listener.LocalEndpoint).Port;
			_otherListener = new TcpListener(IPAddress.Loopback, 0);
			_otherListener.Start();
			OtherTcpPort = ((IPEndPoint)_otherListener.LocalEndpoint).Port;

			_web = new WebServer(this);
			HttpPort = _web.Start(httpPort);

			Thread t = new Thread(() => AcceptLoop(_listener)) { IsBackground = true, Name = "GameServer.accept" };
			t.Start();
			Thread other = new Thread(() => AcceptLoop(_otherListener)) { IsBackground = true, Name = "GameServer.accept" };
			other.Start();
			Log(string.Format("game server on 127.0.0.1:{0}, web on http://127.0.0.1:{1}/ (data {2})", TcpPort, HttpPort, dataDir));
		}

		public void Stop()
		{
			try { _listener?.Stop(); } catch (Exception) { }
			try { _otherListener?.Stop(); } catch (Exception) { }
			_web?.Stop();
			Session[] sessions;
			lock (_sessions) sessions = _sessions.ToArray();
			foreach (Session s in sessions)
				s.Close();
		}

		/// <summary>The players logged in now.</summary>
		public Session[] LoggedIn()
		{
			lock (_sessions) return _sessions.FindAll(s => s.LoggedIn).ToArray();
		}

		/// <summary>The patch URL handed out by the login web service.</summary>
		public string PatchUrl { get { return string.Format("http://127.0.0.1:{0}/patch/", HttpPort); } }

		/// <summary>Issues a fresh auth code for the account's next game server login.</summary>
		public string IssueAuthCode(string account)
		{
			string code = Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
			lock (_authCodes) _authCodes[account] = code;
			return code;
		}

		public bool CheckAuthCode(string account, string code)
		{
			lock (_authCodes)
			{
				string expected;
				return account != null && _authCodes.TryGetValue(account, out expected) && expected == code;
			}
		}

		/// <summary>Each account keeps one account id for the server's life.</summary>
		public uint AccountId(string account)
		{
			lock (_accIds)
			{
				uint id;
				if (!_accIds.TryGetValue(account, out id))
				{
					id = _nextAccId++;
					_accIds[account] = id;
				}
				return id;
			}
		}

		/// <summary>A settings file entry (Undefined when there is none).</summary>
		public JsonElement Setting(string key)
		{
			string file = SettingsFile;
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				return default(JsonElement);
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				JsonElement e;
				return doc.RootElement.TryGetProperty(key, out e) ? e.Clone() : default(JsonElement);
			}
		}

		/// <summary>Whether the settings entry key (a list of accounts) names the account.</summary>
		public bool Listed(string key, string account)
		{
			JsonElement e = Setting(key);
			if (e.ValueKind != JsonValueKind.Array)
				return false;
			foreach (JsonElement a in e.EnumerateArray())
				if (a.ValueKind == JsonValueKind.String && a.GetString() == account)
					return true;
			return false;
		}

		/// <summary>The account's value in the settings entry key (an object by account), else none.</summary>
		public JsonElement ForAccount(string key, string account)
		{
			JsonElement e = Setting(key), v;
			return e.ValueKind == JsonValueKind.Object && account != null && e.TryGetProperty(account, out v) ? v : default(JsonElement);
		}

		/// <summary>The money an account starts with: the settings' start_money, else START_MONEY.</summary>
		public double StartMoney
		{
			get
			{
				JsonElement e = Setting("start_money");
				return e.ValueKind == JsonValueKind.Number ? e.GetDouble() : LoginHandlers.START_MONEY;
			}
		}

		public uint NewNetId() { lock (_accIds) return _nextNetId++; }

		internal void Dispatch(Session session, Request request)
		{
			lock (Received) Received.Add(new Request(request.Payload));
			Handler handler;
			bool found;
			lock (Commands) found = Commands.TryGetValue(request.Cmd, out handler);
			if (!found)
			{
				Log("no handler for command " + request.Cmd);
				return;
			}
			try
			{
				handler(session, request);
			}
			catch (Exception e)
			{
				Log(string.Format("command {0} failed: {1}", request.Cmd, e));
			}
		}

		/// <summary>Told of each connection that closes (the games and the online list let its player go).</summary>
		public event Action<Session> Closed;

		internal void Remove(Session session)
		{
			lock (_sessions) _sessions.Remove(session);
			Action<Session> closed = Closed;
			if (closed != null)
				closed(session);
		}

		private void AcceptLoop(TcpListener listener)
		{
			while (true)
			{
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception) { return; }

				byte[] key = new byte[8];
				lock (Random) Random.NextBytes(key);
				Session session = new Session(this, client, key);
				lock (_sessions) _sessions.Add(session);
				Thread t = new Thread(session.Run) { IsBackground = true, Name = "GameServer.session" };
				t.Start();
			}
		}
	}
}

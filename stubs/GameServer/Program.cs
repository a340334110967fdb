// Stand-in for the game server, the login web service and the patch server: plain, on 127.0.0.1 only.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// dotnet run --project stubs/GameServer [--tcp-port N] [--http-port N] [--data DIR] [--settings FILE]
	/// Ports and data folder default to the settings file (settings.json, looked for upward from
	/// the working folder): game_server_port, web_port, data_dir (relative to the settings file).
	/// The same file's other entries say what accounts may and have (Server.Setting).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string settings = null;
			int tcpPort = -1, httpPort = -1;
			string dataDir = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--tcp-port": tcpPort = int.Parse(args[i + 1]); break;
					case "--http-port": httpPort = int.Parse(args[i + 1]); break;
					case "--data": dataDir = args[i + 1]; break;
					case "--settings": settings = args[i + 1]; break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}

			settings = settings ?? FindSettings();
			if (settings != null)
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(settings)))
				{
					JsonElement root = doc.RootElement;
					JsonElement e;
					if (tcpPort < 0 && root.TryGetProperty("game_server_port", out e)) tcpPort = e.GetInt32();
					if (httpPort < 0 && root.TryGetProperty("web_port", out e)) httpPort = e.GetInt32();
					if (dataDir == null && root.TryGetProperty("data_dir", out e))
						dataDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(settings)), e.GetString());
				}
			}
			if (tcpPort < 0 || httpPort < 0 || dataDir == null)
			{
				Console.Error.WriteLine("no settings file: give --tcp-port, --http-port and --data");
				return 2;
			}

			Server server = new Server();
			server.SettingsFile = settings == null ? null : Path.GetFullPath(settings);
			server.Start(tcpPort, httpPort, dataDir);
			using (ManualResetEvent stop = new ManualResetEvent(false))
			{
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				stop.WaitOne();
			}
			server.Stop();
			return 0;
		}

		private static string FindSettings()
		{
			DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory());
			while (dir != null)
			{
				string file = Path.Combine(dir.FullName, "settings.json");
				if (File.Exists(file))
					return file;
				dir = dir.Parent;
			}
			return null;
		}
	}
}

// Stand-in for the login web service and the patch server: plain HTTP/1.1 GET on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// GET /login?route=console|external&amp;account=A, ?route=facebook&amp;uid=U&amp;token=T (the account bound to U, else U): the login answer
	/// {"result","ip","port","uid","auth","patch_url","app_url"}; ?route=bind&amp;uid=U&amp;token=T&amp;account=A&amp;bind_token=B (B the game server's bind token of A; binds A to U): {"result","uid"}; ?route=report|gather:
	/// a small page. GET /patch/PATH: the file DataDir/patch/PATH. GET /app: the app's page, the link shares carry.
	/// </summary>
	public sealed class WebServer
	{
		private readonly Server _server;
		private TcpListener _listener;

		public WebServer(Server server) { _server = server; }

		public int Start(int port)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Thread t = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer.web" };
			t.Start();
			return ((IPEndPoint)_listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			try { _listener?.Stop(); } catch (Exception) { }
		}

		private void AcceptLoop()
		{
			while (true)
			{
				TcpClient client;
				try { client = _listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					string head = ReadHead(stream);
					if (head == null)
						return;
					string[] line = head.Split("\r\n")[0].Split(' ');
					if (line.Length < 2 || line[0] != "GET")
					{
						Respond(stream, 405, "text/plain", Encoding.UTF8.GetBytes("GET only"));
						return;
					}
					string target = line[1];
					string path = target;
					string query = string.Empty;
					int q = target.IndexOf('?');
					if (q >= 0)
					{
						path = target.Substring(0, q);
						query = target.Substring(q + 1);
					}
					path = Uri.UnescapeDataString(path);

					if (path == "/login")
						Login(stream, ParseQuery(query));
					else if (path == "/app")
						Respond(stream, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body>app</body></html>"));
					else if (path.StartsWith("/patch/"))
						PatchFile(stream, path.Substring("/patch/".Length));
					else
						Respond(stream, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				}
				catch (IOException) { }
			}
		}

		private void Login(Stream stream, Dictionary<string, string> q)
		{
			string route = Get(q, "route");
			string account = null;
			if (route == "console" || route == "external")
				account = Get(q, "account");
			else if (route == "facebook")
				account = string.IsNullOrEmpty(Get(q, "token")) ? null : Account.BoundTo(_server, Get(q, "uid"));
			else if (route == "bind")
			{
				account = string.IsNullOrEmpty(Get(q, "token")) || !Account.CheckBindToken(_server, Get(q, "account"), Get(q, "bind_token")) ? null : Get(q, "uid");
				if (account != null)
					Account.Bind(_server, Get(q, "account"), account);
			}
			else if (route == "report" || route == "gather")
			{
				Respond(stream, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body>" + route + "</body></html>"));
				return;
			}

			string json;
			if (string.IsNullOrEmpty(account))
				json = "{\"result\":1}";
			else if (route == "bind")
				json = string.Format("{{\"result\":0,\"uid\":\"{0}\"}}", JsonEscape(account));
			else
				json = string.Format("{{\"result\":0,\"ip\":\"127.0.0.1\",\"port\":{0},\"uid\":\"{1}\",\"auth\":\"{2}\",\"patch_url\":\"{3}\",\"app_url\":\"http://127.0.0.1:{4}/app\"}}",
					_server.TcpPort, JsonEscape(account), _server.IssueAuthCode(account), _server.PatchUrl, _server.HttpPort);
			_server.Log("web login " + route + ": " + (account ?? "(refused)"));
			Respond(stream, 200, "application/json", Encoding.UTF8.GetBytes(json));
		}

		private void PatchFile(Stream stream, string relative)
		{
			string root = Path.GetFullPath(Path.Combine(_server.DataDir, "patch"));
			string file = Path.GetFullPath(Path.Combine(root, relative));
			if (!file.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(file))
			{
				_server.Log("patch 404: " + relative);
				Respond(stream, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				return;
			}
			string type = file.EndsWith(".xml") ? "text/xml; charset=utf-8" : "application/octet-stream";
			Respond(stream, 200, type, File.ReadAllBytes(file));
		}

		private static string ReadHead(Stream stream)
		{
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				sb.Append((char)b);
				if (sb.Length >= 4 && sb[sb.Length - 1] == '\n' && sb[sb.Length - 2] == '\r' && sb[sb.Length - 3] == '\n' && sb[sb.Length - 4] == '\r')
					return sb.ToString();
				if (sb.Length > 65536)
					return null;
			}
			return null;
		}

		private static void Respond(Stream stream, int status, string contentType, byte[] body)
		{
			string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Method Not Allowed";
			string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
				status, reason, contentType, body.Length);
			byte[] h = Encoding.ASCII.GetBytes(head);
			stream.Write(h, 0, h.Length);
			stream.Write(body, 0, body.Length);
		}

		private static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> q = new Dictionary<string, string>();
			foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string k = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
				string v = eq < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
				q[k] = v;
			}
			return q;
		}

		private static string Get(Dictionary<string, string> q, string key)
		{
			string v;
			return q.TryGetValue(key, out v) ? v : null;
		}

		private static string JsonEscape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
		}
	}
}

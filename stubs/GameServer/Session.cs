// Stand-in for the game server: one client connection.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// One client connection: sends the key frame first, then reads the client's frames and hands
	/// each request to the server's handlers. Nothing encrypted is sent before the client's first
	/// frame (its login), so the key frame never shares a read with an encrypted frame.
	/// </summary>
	public sealed class Session
	{
		public readonly Server Server;
		/// <summary>The server port the client reached (Server.TcpPort or Server.OtherTcpPort).</summary>
		public readonly int Port;
		private readonly TcpClient _client;
		private readonly NetworkStream _stream;
		private readonly object _sendLock = new object();
		private readonly RollingKey _recvKey;
		private readonly RollingKey _sendKey;
		private readonly byte[] _key;

		// The logged-in account and where it is.
		public string Account;
		public int WebType;
		public uint AccId;
		public uint NetId;
		public bool LoggedIn;
		public int GameId;
		public int PlayAreaId;
		public uint GameTableId;

		public Session(Server server, TcpClient client, byte[] key)
		{
			Server = server;
			_client = client;
			_client.NoDelay = true;
			_stream = client.GetStream();
			Port = ((System.Net.IPEndPoint)client.Client.LocalEndPoint).Port;
			_key = key;
			_recvKey = new RollingKey(key, 1);
			_sendKey = new RollingKey(key, 2);
		}

		/// <summary>Sends one message as one encrypted frame.</summary>
		public void Send(Reply reply)
		{
			byte[] payload = reply.ToArray();
			lock (_sendLock)
			{
				_sendKey.Apply(payload);
				byte[] frame = Frame.Encode(payload, true);
				try { _stream.Write(frame, 0, frame.Length); }
				catch (IOException) { }
				catch (ObjectDisposedException) { }
			}
		}

		/// <summary>The REQUIRE message: i16 code, i32 main, i32 sub.</summary>
		public void SendRequire(int code, int main, int sub)
		{
			Send(new Reply(Msg.Require).Short(code).Int(main).Int(sub));
		}

		public void Close()
		{
			try { _client.Close(); } catch (Exception) { }
		}

		internal void Run()
		{
			try
			{
				// The key frame: [u32 key length][key], plain.
				byte[] keyFrame = new byte[4 + _key.Length];
				BitConverter.GetBytes((uint)_key.Length).CopyTo(keyFrame, 0);
				_key.CopyTo(keyFrame, 4);
				lock (_sendLock)
				{
					byte[] frame = Frame.Encode(keyFrame, false);
					_stream.Write(frame, 0, frame.Length);
				}

				while (true)
				{
					int flags;
					byte[] payload = Frame.Read(_stream, out flags);
					if (payload == null)
						break;
					if ((flags & Frame.FLAG_CRYPTED) != 0)
						_recvKey.Apply(payload);
					if (payload.Length < 3)
						continue;
					Server.Dispatch(this, new Request(payload));
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidDataException e)
			{
				Server.Log("bad frame: " + e.Message);
			}
			finally
			{
				// a closed session's clocks (the horse race's) run no more rounds
				LoggedIn = false;
				Close();
				Server.Remove(this);
			}
		}
	}
}

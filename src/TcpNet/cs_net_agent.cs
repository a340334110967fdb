using UnityEngine;

namespace TcpNet
{
	/// <summary>
	/// The game's network agent (prefab "_prefab/net_agnet", object "_Net_Agnet"). It owns the
	/// FlashSocket of the current connection, sends the login packet once the server's key frame
	/// has arrived, runs the socket every frame on the main thread, hands each message to the proc
	/// base (cs_main) and keeps the connection alive with life packets.
	/// </summary>
	public class cs_net_agent : MonoBehaviour, INetEvent
	{
		/// <summary>Seconds between two life packets.</summary>
		public const float LIFE_PACKET_SEC = 10f;
		/// <summary>Seconds without a life packet answer before the connection counts as lost.</summary>
		public const float TIME_OUT_SEC = 30f;
		/// <summary>A close not started by the client is reported this many seconds later.</summary>
		public const float CLOSE_DELAY_SEC = 3f;

		private static cs_net_agent _instance = null;

		private FlashSocket _socket = null;
		private FlashRequestWithStr _first_packet = null;
		private INetReceiver _proc_base = null;

		private bool _is_login = false;
		private float _life_send_sec = 0f;
		private float _life_recv_sec = 0f;
		private bool _is_closing = false;
		private float _close_delay_sec = 0f;

		public static cs_net_agent getInstance
		{
			get
			{
				if (_instance == null)
				{
					GameObject obj = GameObject.Find("_Net_Agnet");
					if (obj == null)
						obj = new GameObject("_Net_Agnet");
					_instance = obj.GetComponent<cs_net_agent>();
					if (_instance == null)
						_instance = obj.AddComponent<cs_net_agent>();
				}
				return _instance;
			}
		}

		void Awake()
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}

		void Update()
		{
			if (_is_closing)
			{
				_close_delay_sec -= Time.deltaTime;
				if (_close_delay_sec <= 0f)
				{
					_is_closing = false;
					if (_proc_base != null)
						_proc_base.onSvrConnectClose(false);
				}
				return;
			}

			if (_socket == null)
				return;

			if (!_socket.Run())
			{
				onClose();
				return;
			}

			if (_is_login)
			{
				_life_send_sec += Time.deltaTime;
				_life_recv_sec += Time.deltaTime;
				if (_life_recv_sec >= TIME_OUT_SEC)
				{
					if (GameConfig.DEBUG)
						Debug.LogWarning("[NetAgent Log]: life packet time out");
					onClose();
					return;
				}
				if (_life_send_sec >= LIFE_PACKET_SEC)
				{
					_life_send_sec = 0f;
					cs_net_sender.getInstance.sendLifePacket();
				}
			}
		}

		void OnDestroy()
		{
			closeSocket();
			if (_instance == this)
				_instance = null;
		}

		/// <summary>
		/// The proc base that receives the connection events and the messages (cs_main).
		/// </summary>
		public void setCallbackProcBase(INetReceiver proc_base)
		{
			_proc_base = proc_base;
		}

		/// <summary>
		/// Opens a new connection; first_packet (the login) is sent when the server's key frame has
		/// arrived. Each connection gets a new FlashSocket and new ciphers, since a FlashSocket
		/// keeps its key handling across Close.
		/// </summary>
		public void connect(string ip, int port, FlashRequestWithStr first_packet)
		{
			closeSocket();
			_is_closing = false;
			_first_packet = first_packet;

			_socket = new FlashSocket(this);
			_socket.enCrypt = new Crypt2();
			_socket.deCrypt = new Crypt2();

			if (_socket.Connect(ip, port))
			{
				PostConnect();
			}
			else
			{
				onClose();
			}
		}

		public void send(FlashRequestWithStr request)
		{
			if (_socket == null || !_socket.HaveFirstPacket())
			{
				if (GameConfig.DEBUG)
					Debug.LogWarning("[NetAgent Log]: send while not connected");
				return;
			}
			_socket.Write(request.getPacketData().getSendBytesArray());
		}

		/// <summary>
		/// Closes the connection. is_client_drive is passed on to onSvrConnectClose: true keeps the
		/// player where he is (scene switch, server move), false sends him back to the login.
		/// </summary>
		public void disconnect(bool is_client_drive = true)
		{
			closeSocket();
			_is_closing = false;
			if (_proc_base != null)
				_proc_base.onSvrConnectClose(is_client_drive);
		}

		public bool isConnected()
		{
			return _socket != null && _socket.IsConnected();
		}

		/// <summary>
		/// The server answered a life packet.
		/// </summary>
		public void recvLifePacket()
		{
			_life_recv_sec = 0f;
		}

		/// <summary>
		/// Lets the next frame find the life packet timed out.
		/// </summary>
		public void forceSetTimeOut()
		{
			_life_recv_sec = TIME_OUT_SEC;
		}

		/// <summary>
		/// Closes the connection and removes the agent; cs_main loads a new one. The object is
		/// deactivated at once, so that GameObject.Find finds the new "_Net_Agnet" before this one
		/// is destroyed at the end of the frame.
		/// </summary>
		public void destory()
		{
			closeSocket();
			_is_closing = false;
			if (_instance == this)
				_instance = null;
			gameObject.SetActive(false);
			Destroy(gameObject);
		}

		private void closeSocket()
		{
			_is_login = false;
			if (_socket != null)
			{
				FlashSocket socket = _socket;
				_socket = null;
				socket.Close();
			}
		}

		#region INetEvent
		public void onConnected()
		{
			if (GameConfig.DEBUG)
				Debug.Log("[NetAgent Log]: connected");
		}

		public void PostConnect()
		{
			_life_send_sec = 0f;
			_life_recv_sec = 0f;
		}

		/// <summary>
		/// The key frame has set the ciphers: the login goes first, then the proc base may send.
		/// </summary>
		public void onFirstPacket()
		{
			if (_first_packet != null)
				_socket.Write(_first_packet.getPacketData().getSendBytesArray());
			_is_login = true;
			_life_send_sec = 0f;
			_life_recv_sec = 0f;
			if (_proc_base != null)
				_proc_base.onSvrConnectSuccess();
		}

		/// <summary>
		/// The server side closed or stopped answering: the socket is closed at once and the close
		/// reported CLOSE_DELAY_SEC later.
		/// </summary>
		public void onClose()
		{
			closeSocket();
			_is_closing = true;
			_close_delay_sec = CLOSE_DELAY_SEC;
		}

		public void onError(string error_msg)
		{
			Debug.LogWarning(error_msg);
			if (_proc_base != null)
				_proc_base.onSvrConnectError(error_msg);
		}

		public void onData(FlashResponseBase r)
		{
			if (_proc_base != null)
				_proc_base.onSvrNetEvent(r.prt, r);
		}
		#endregion
	}
}

// Stand-in for the game server: the GM controller and its string commands.
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The server opens a GM's controller (REQUIRE OPEN_GM_CONTROLLER, cs_main opens
	/// cs_ngui_gm_publish) when a GM account (settings: gm_accounts) enters the lobby; a string command (CMD_STRCMD,
	/// cs_net_sender.sendStrCommand) is answered by GM_DEBUG_INFO with the command done.
	/// </summary>
	public static class Gm
	{
		public const int CMD_STRCMD = 1;                     // ProtocolSend
		public const int PRT_GM_DEBUG_INFO = 57;             // ProtocolRecv
		public const int REQ_OPEN_GM_CONTROLLER = 10;        // DefReqType
		public const string DONE = "done: ";

		public static void Register(Server server)
		{
			server.Commands[CMD_STRCMD] = OnStrCommand;
			ActionHandler activities = server.ClientActions[Rewards.ACT_ACTIVITY_INFO];
			server.ClientActions[Rewards.ACT_ACTIVITY_INFO] = (s, a, b) =>
			{
				activities(s, a, b);
				if (s.GameId == 0 && s.Server.Listed("gm_accounts", s.Account))
					s.SendRequire(REQ_OPEN_GM_CONTROLLER, 0, 0);
			};
		}

		// string command → u16 length, text
		private static void OnStrCommand(Session s, Request r)
		{
			r.ReadString();
			string[] strings = r.Strings();
			byte[] text = Encoding.UTF8.GetBytes(DONE + (strings.Length > 0 ? strings[0] : string.Empty));
			s.Send(new Reply(PRT_GM_DEBUG_INFO).Short(text.Length).Bytes(text));
		}
	}
}

// Stand-in for the game server: the packet ids it speaks, as the client's tables give them.
namespace GameServer
{
	/// <summary>Client commands (src/ProtocolController.cs ProtocolSend, named as src/NetCmd.cs).</summary>
	public static class Cmd
	{
		public const int LoginFrom = 2;             // CMD_VALIDLOGIN_GAMESVR
		public const int LoginFromExternalAcc = 3;  // CMD_VALIDLOGIN_GAMESVR_BY_EXTERNAL_ACC
		public const int StartPlaying = 4;          // CMD_LOGIN
		public const int ReLogin = 5;               // CMD_RELOGIN
		public const int ClientAction = 6;          // CMD_ACTION
		public const int LifePacket = 8;            // CMD_SENDLOOP
		public const int GotoLobby = 12;            // CMD_REQUEST_GAMETABLELIST
		public const int GameCtrlHead = 18;         // CMD_GAME_CTRL_HEAD
		public const int VisitFriendGame = 21;      // CMD_FRIEND_GAME_JOIN
		public const int GetNewJackpotInfo = 28;    // CMD_JACKPOT_INFO
	}

	/// <summary>Client action types of Cmd.ClientAction (src/NetAction.cs and the literal types).</summary>
	public static class Act
	{
		public const int JoinOtherGame = 1;
		public const int JoinGameByArea = 5;
		public const int LeaveGame = 9;             // sendClientAction(9, 3, 0|1)
	}

	/// <summary>Server messages (src/ProtocolController.cs ProtocolRecv, named as src/CS_MESSAGE_ID.cs).</summary>
	public static class Msg
	{
		public const int Self = 2;                  // PRT_SELF
		public const int ChangeGameTable = 6;       // PRT_CHANGEGAMETABLE
		public const int ServerTime = 9;            // PRT_SERVER_TIME
		public const int UpdateGameTableList = 10;  // PRT_UPDATE_GAMETABLELIST
		public const int Require = 18;              // PRT_REQUIRE
		public const int GameCtrlHead = 24;         // PRT_GAME_CTRL_HEAD
		public const int UpdateAllItem = 29;        // PRT_UPDATE_ALL_ITEM
		public const int Jackpot = 36;              // PRT_JACKPOT_INFO
		public const int AchievementData = 42;      // PRT_ACHIEVEMENT_DATA
		public const int LifePacket = 50;           // PRT_NOT_DO_ANY_THING
		public const int FriendRoster = 61;         // PRT_FRIEND_ROSTER
	}

	/// <summary>Request codes of Msg.Require (src/DefReqType.cs).</summary>
	public static class Req
	{
		public const int LeaveGameResponse = 8;     // REQ_TYPE_LEAVE_GAME_RESPONSE
		public const int LoginAck = 13;             // REQ_TYPE_LOGIN_ACK (login failed)
	}
}

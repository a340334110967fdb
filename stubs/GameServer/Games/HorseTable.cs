// Stand-in for the game server: the horse racing table in the lobby's table lists.
namespace GameServer
{
	/// <summary>
	/// When the lobby asks its first table list (the slots', game 3), the server also lists the horse racing
	/// table (UPDATE_GAMETABLELIST of area 16, DefGameID.HORSERACING) as open, so the lobby opens its tile.
	/// </summary>
	public static class HorseTable
	{
		public const int GAME_SLOT = 3;
		public const int GAME_HORSERACING = 16;

		public static void Register(Server server)
		{
			Handler tableList = server.Commands[Cmd.GotoLobby];
			server.Commands[Cmd.GotoLobby] = (s, r) =>
			{
				Request copy = new Request(r.Payload);
				tableList(s, r);
				if (copy.ReadByte() == 1 && copy.ReadByte() == GAME_SLOT)
					s.Send(new Reply(Msg.UpdateGameTableList)
						.Byte(1).Byte(0).Byte(0).Byte(0).Byte(0).Short(0).UInt(1).Byte(0)
						.Byte(GAME_HORSERACING).Short((1 << 12) | 1)
						.Byte(1).Short(100).Byte(2).Byte(10).Short(1000).Byte(0));
			};
		}
	}
}

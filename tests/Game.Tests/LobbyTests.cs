using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group B: lobby, navigation and info.</summary>
	public class LobbyTests
	{
		const int CMD_GOTO_LOBBY = 12, CMD_CLIENT_ACTION = 6, ACT_JOIN_GAME_BY_AREA = 5;

		// Job: Enter lobby / refresh tables
		[Fact]
		public void EnterLobbyAsksEveryTableListAndKeepsTheCardTableLimits()
		{
			int mark = Harness.Mark();
			Harness.StartToLobby();
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsRc._roulette_game_info[0].dwMinBet != 0), "roulette table list");

			// u8 enable, u8 game: each list asked with updates on
			int[][] asked = Harness.Sent(CMD_GOTO_LOBBY, mark).Select(r => new[] { r.ReadByte(), r.ReadByte() }).Take(11).ToArray();
			Assert.Equal(new[] { 3, 10, 13, 7, 8, 5, 4, 9, 12, 14, 17 }, asked.Select(a => a[1]));
			Assert.All(asked, a => Assert.Equal(1, a[0]));
			// The server lists one table of each game: minimum coin 1, tempo 100, exponent 2, basic multiple 10,
			// maximum buy-in 1000; the roulette's bet 1 limits are those scaled by 10^2.
			cs_roulette_game_info roulette = cs_main.getInstance.getCsRc._roulette_game_info[0];
			Assert.Equal(100, roulette.dwMinBet);
			Assert.Equal(10000, roulette.dwMaxBet);
			Assert.Equal(1000, roulette.dwMinBuyIn);
			Assert.Equal(100000, roulette.dwMaxBuyIn);
		}

		// Job: Pick a slot machine and join
		[Fact]
		public void PickSlotMachineDownloadsItAndJoinsItsGame()
		{
			Harness.StartToLobby();
			// lobby.xml's fourth tile: the slot with Slot_ID 1 (bet 1)
			cs_table_info tile = cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[4];
			Assert.True(Harness.Until(() => !tile.isLock), "machine open");

			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "machine downloaded");
			int mark = Harness.Mark();
			Harness.Click(tile.getBtn);

			Assert.True(Harness.Until(() => Harness.Scene == "_InGame", 3000), "slot scene, now " + Harness.Scene);
			GameServer.Request join = Assert.Single(Harness.Sent(CMD_CLIENT_ACTION, mark), r => r.ReadShort() == ACT_JOIN_GAME_BY_AREA);
			int area = join.ReadInt();
			Assert.Equal((int)cs_player_self_data.getInstance.table_Info.game_id, area >> 16);
			Assert.Equal(1, area & 0xFF);
		}
	
		// Job: Pick a card table (BJ/roulette)
		[Fact]
		public void PickRouletteRoomJoinsTheRouletteTable()
		{
			Harness.StartToLobby();
			// lobby.xml's sixth tile: roulette
			cs_table_info tile = cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[6];
			Assert.True(Harness.Until(() => !tile.isLock), "tile open");
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "roulette downloaded");
			Harness.Click(tile.getBtn);
			cs_ngui_select_table2 rooms = cs_lobby_main.getInstance.getNguiSelectTable2;
			Assert.True(Harness.Until(() => rooms.panelGameObj.activeSelf, 3000), "room list");
			EngineHost.RunFrames(2);
			int mark = Harness.Mark();

			Harness.Click("Button_LobbyRoom1");

			Assert.True(Harness.Until(() => Harness.Scene == "_InGameRoulette", 3000), "roulette scene, now " + Harness.Scene);
			GameServer.Request join = Assert.Single(Harness.Sent(CMD_CLIENT_ACTION, mark), r => r.ReadShort() == ACT_JOIN_GAME_BY_AREA);
			int area = join.ReadInt();
			Assert.Equal(5, area >> 16);
			Assert.Equal(1, area & 0xFF);
		}
	
		// Job: Leave game → lobby
		[Fact]
		public void BackButtonInSlotGameLeavesForTheLobby()
		{
			Harness.StartToLobby();
			cs_table_info tile = cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[4];
			Assert.True(Harness.Until(() => !tile.isLock), "tile open");
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "machine downloaded");
			Harness.Click(tile.getBtn);
			Assert.True(Harness.Until(() => Harness.Scene == "_InGame", 3000), "slot scene, now " + Harness.Scene);
			EngineHost.RunFrames(20);
			int mark = Harness.Mark();

			Harness.Click("button_back");

			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 3000), "lobby, now " + Harness.Scene);
			int[][] leave = Harness.Sent(CMD_CLIENT_ACTION, mark).Select(r => new[] { r.ReadShort(), r.ReadInt(), r.ReadInt() }).Where(a => a[0] == 9).ToArray();
			Assert.Equal(new[] { 3, 0 }, leave[0].Skip(1));
			Assert.Equal(0, (int)cs_player_self_data.getInstance.table_Info.game_id);
		}
	}
}

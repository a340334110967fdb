using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group B: lobby, navigation and info.</summary>
	public class LobbyTests
	{
		const int CMD_GOTO_LOBBY = 12, CMD_CLIENT_ACTION = 6, CMD_JACKPOT_INFO = 28, ACT_JOIN_GAME_BY_AREA = 5, ACT_GET_NEWS_LIST = 4;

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
			// Roulette's first room at level.xml's limit 1000: minimum coin 1, tempo 100, basic multiple 10, maximum
			// buy-in 1000, scaled by the exponent 1.
			cs_roulette_game_info roulette = cs_main.getInstance.getCsRc._roulette_game_info[0];
			Assert.Equal(10, roulette.dwMinBet);
			Assert.Equal(1000, roulette.dwMaxBet);
			Assert.Equal(100, roulette.dwMinBuyIn);
			Assert.Equal(10000, roulette.dwMaxBuyIn);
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
	
		// Job: Pick a slot machine and join
		[Fact]
		public void EachMachineOfTheDataIsListedAndOpensAtItsLevel()
		{
			GameServer.PlayerReplies.Of(Harness.Server).Clear();    // the guest's play records (its level) start afresh
			Harness.StartToLobby();
			cs_lobby_main lobby = cs_lobby_main.getInstance;
			cs_ngui_select_table_base[] rooms = { lobby.getNguiSelectTable, lobby.getNguiSelectTableSlot, lobby.getNguiSelectTableMario, lobby.getNguiSelectTableVip };
			// each machine of slots.xml has its tile listed; those of the player's level or below open, the others stay locked
			int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			foreach (int slot in cs_xml_data.getInstance.XmlMachineList.Concat(cs_xml_data.getInstance.XmlVipMachineList))
			{
				cs_slots_data_xml data = cs_xml_data.getInstance.getSlotData(slot);
				cs_table_info[] tiles = rooms.Where(r => r.btn_game.ContainsKey(data.getBet)).Select(r => r.btn_game[data.getBet]).ToArray();
				Assert.True(tiles.Length > 0, "tile of slot " + slot);
				Assert.All(tiles, t => Assert.False(t.isComingsoon, "slot " + slot + " listed"));
				if (data.getVipLevel == 0)
					Assert.All(tiles, t => Assert.Equal(data.getLevel > level, t.isLock));
			}

			// lobby.xml's fifth tile: slot 2 (bet 2), joined at its bet
			cs_table_info tile = lobby.getNguiSelectTable.btn_lobby[5];
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "machine downloaded");
			int mark = Harness.Mark();
			Harness.Click(tile.getBtn);
			Assert.True(Harness.Until(() => Harness.Scene == "_InGame", 3000), "slot scene, now " + Harness.Scene);
			int area = Assert.Single(Harness.Sent(CMD_CLIENT_ACTION, mark), r => r.ReadShort() == ACT_JOIN_GAME_BY_AREA).ReadInt();
			Assert.Equal((3, 2), (area >> 16, area & 0xFF));
		}

		// Job: Pick a slot machine and join
		[Fact]
		public void VipRoomTileOpensTheVipRoom()
		{
			Harness.StartToLobby();
			cs_ngui_select_table lobby = cs_lobby_main.getInstance.getNguiSelectTable;
			GameObject vip = RewardsTests.Ui(lobby, "sub_menu/button_vip"), club = RewardsTests.Ui(lobby, "sub_menu/button_club");
			Assert.False(vip.activeSelf);

			// lobby.xml's third tile: the "viproom" game house
			Harness.Click(lobby.btn_lobby[3].getBtn);

			Assert.True(vip.activeSelf, "VIP room's button shown");
			Assert.False(club.activeSelf);
			Assert.True(RewardsTests.Ui(lobby, "title(sprite)").activeSelf);
			Assert.False(RewardsTests.Ui(lobby, "panel_drag").activeSelf);     // the house grid replaces the table pages

			// the top bar's back leads to the lobby's tiles
			EngineHost.RunFrames(1);
			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_back"));
			Assert.False(vip.activeSelf);
			Assert.True(RewardsTests.Ui(lobby, "panel_drag").activeSelf, "tiles back");
		}

		// Job: Pick a slot machine and join
		[Fact]
		public void SlotsHouseTileShowsTheSlotRoomAndBackBringsTheTilesBack()
		{
			Harness.StartToLobby();
			cs_ngui_select_table lobby = cs_lobby_main.getInstance.getNguiSelectTable;
			cs_ngui_select_table_slot room = cs_lobby_main.getInstance.getNguiSelectTableSlot;
			Assert.False(room.panelGameObj.activeSelf);

			// lobby.xml's first tile: the "slots" game house
			Harness.Click(lobby.btn_lobby[1].getBtn);
			Assert.True(room.panelGameObj.activeSelf, "slot room shown");
			Assert.False(RewardsTests.Ui(lobby, "panel_drag").activeSelf);
			Assert.NotEmpty(room.panelGameObj.GetComponentsInChildren<Transform>().Where(t => t.name == "button_table"));

			EngineHost.RunFrames(1);
			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_back"));
			Assert.False(room.panelGameObj.activeSelf);
			Assert.True(RewardsTests.Ui(lobby, "panel_drag").activeSelf, "tiles back");
		}

		// Job: Pick a card table (BJ/roulette)
		[Fact]
		public void PickRouletteRoomJoinsTheRouletteTable()
		{
			Harness.StartToLobbyAs("club001");     // level 15: every room open
			// lobby.xml's sixth tile: roulette
			cs_table_info tile = cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[6];
			Assert.True(Harness.Until(() => !tile.isLock), "tile open");
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "roulette downloaded");
			Harness.Click(tile.getBtn);
			cs_ngui_select_table2 rooms = cs_lobby_main.getInstance.getNguiSelectTable2;
			Assert.True(Harness.Until(() => rooms.panelGameObj.activeSelf, 3000), "room list");
			EngineHost.RunFrames(2);
			// each room at its stakes: level.xml's roulette limits (1000, 10000, 100000, 1000000) its maximum bets, from a hundredth
			Assert.Equal(new[] { 1000, 10000, 100000, 1000000 }.Select(b => GMethod.conversionCash(b / 100, 0) + " " + GMethod.conversionCash(b, 0)),
				Enumerable.Range(0, 4).Select(i => rooms.min_bet[i].text + " " + rooms.max_bet[i].text));
			int mark = Harness.Mark();

			Harness.Click("Button_LobbyRoom4");

			Assert.True(Harness.Until(() => Harness.Scene == "_InGameRoulette", 3000), "roulette scene, now " + Harness.Scene);
			GameServer.Request join = Assert.Single(Harness.Sent(CMD_CLIENT_ACTION, mark), r => r.ReadShort() == ACT_JOIN_GAME_BY_AREA);
			int area = join.ReadInt();
			Assert.Equal(5, area >> 16);
			Assert.Equal(4, area & 0xFF);
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsRc.isSitDown), "seated");
			// the table plays at room 4's stakes, as listed (the control keeps them in its _gameInfo)
			Assert.Equal(1000000, ((cs_roulette_game_info)typeof(cs_roulette_control).GetField("_gameInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cs_main.getInstance.getCsRc)).dwMaxBet);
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

		// Job: Leave game → lobby
		[Fact]
		public void LeavingBlackjackLandsInItsRoomListWhoseBackShowsTheTiles()
		{
			Harness.StartToLobby();
			Harness.JoinGame(cs_blackjack_control.GAME_ID, 4, "_InGameBlackjack");     // its fourth room
			Assert.True(Harness.Until(() => cs_blackjack_main.getInstance.getIsSelfSeat(0)), "seated");
			Assert.Equal(10000000, cs_blackjack_main.getInstance.gameInfo.maxBet);     // the table plays at room 4's stakes, as listed
			Harness.Click("button_back");
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			cs_ngui_select_table2 rooms = cs_lobby_main.getInstance.getNguiSelectTable2;
			Assert.True(Harness.Until(() => rooms.panelGameObj.activeSelf), "room list");
			EngineHost.RunFrames(1);
			// each room at its stakes: level.xml's blackjack limits (10000, 100000, 1000000, 10000000) its maximum bets, from a hundredth
			Assert.Equal(new[] { 10000, 100000, 1000000, 10000000 }.Select(b => GMethod.conversionCash(b / 100, 0) + " " + GMethod.conversionCash(b, 0)),
				Enumerable.Range(0, 4).Select(i => rooms.min_bet[i].text + " " + rooms.max_bet[i].text));

			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_back"));
			Assert.False(rooms.panelGameObj.activeSelf);
			Assert.True(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiSelectTable, "panel_drag").activeInHierarchy, "tiles back");
		}

		// Job: Open lottery / scratch / horse / bingo lobby
		[Fact]
		public void BingoButtonOpensTheBingoLobbyWithItsRooms()
		{
			Harness.StartToLobby();
			cs_ngui_select_table lobby = cs_lobby_main.getInstance.getNguiSelectTable;
			// lobby.xml's tenth tile: bingo, opened while bingo_info.xml has an open room
			cs_table_info tile = lobby.btn_lobby[10];
			Assert.True(Harness.Until(() => !tile.isLock), "bingo tile open");
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "bingo downloaded");
			int mark = Harness.Mark();

			Harness.Click(tile.getBtn);

			cs_ngui_bingo_lobby rooms = cs_lobby_main.getInstance.getNguiBingoLobby;
			Assert.True(rooms.panelGameObj.activeSelf, "bingo lobby shown");
			Assert.False(lobby.panelGameObj.activeSelf);
			Assert.True(Harness.Until(() => Harness.Sent(GameServer.Bingo.CMD_GET_BINGO_INFO, mark).Any(r => r.ReadByte() == GameServer.Bingo.REQ_LOBBY_INFO)), "lobby info asked");
			UILabel state = rooms.panelGameObj.transform.Find("button_bet_1/Label_Limit_time").GetComponent<UILabel>();
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsBingo.Group_Info.Count == GameServer.Bingo.ROOMS && state.text != ""), "rooms listed");
			// each room open: "Starting", without the closed overlay
			for (int i = 1; i <= GameServer.Bingo.ROOMS; i++)
			{
				Assert.Equal("Starting", rooms.panelGameObj.transform.Find("button_bet_" + i + "/Label_Limit_time").GetComponent<UILabel>().text);
				Assert.False(rooms.panelGameObj.transform.Find("button_bet_" + i + "/closed").gameObject.activeSelf);
			}

			// the top bar's back leads to the lobby's tiles
			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_back"));
			Assert.False(rooms.panelGameObj.activeSelf);
			Assert.True(lobby.panelGameObj.activeSelf, "tiles back");
		}

		// Job: Open lottery / scratch / horse / bingo lobby
		[Fact]
		public void HorseRacingTileOpensTheHorseBetGame()
		{
			Harness.StartToLobby();
			OpenHorseTile();
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameHorseBet", 6000), "horse bet, now " + Harness.Scene);
			Assert.Equal(DefGameType.HORSE_RACE, (int)cs_player_self_data.getInstance.table_Info.game_id);
		}

		// Job: Leave game → lobby
		[Fact]
		public void BackInTheHorseBetSceneLeavesForTheLobbysTiles()
		{
			Harness.StartToLobby();
			OpenHorseTile();
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameHorseBet" && cs_horsebet_main.getInstance != null, 6000), "horse bet, now " + Harness.Scene);
			EngineHost.RunFrames(20);
			int mark = Harness.Mark();

			// the top bar's back: the horse table is left (client action 58, the table type) and the lobby loaded
			Harness.Click(RewardsTests.Ui(cs_horsebet_main.getInstance.getNguiTopBar, "button_back"));
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			Assert.Single(RewardsTests.Actions(58, mark));
			EngineHost.RunFrames(20);
			Assert.True(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiSelectTable, "panel_drag").activeInHierarchy, "tiles");
		}

		/// <summary>The lobby's horse racing tile (lobby.xml's twelfth, opened by the server's horse racing table).</summary>
		public static void OpenHorseTile() { OpenTile(12); }

		/// <summary>The lobby's tile (lobby.xml's index-th, opened by the server's table), downloaded, then clicked.</summary>
		public static void OpenTile(int index)
		{
			cs_table_info tile = cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[index];
			Assert.True(Harness.Until(() => !tile.isLock), "tile open");
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "downloaded");
			EngineHost.RunFrames(1);
			Harness.Click(tile.getBtn);
		}

		// Job: Try another room (table full)
		[Fact]
		public void FullSlotTableTriesAnotherRoomAndSits()
		{
			// settings.json names crowd001 an account that finds its first table full; the user logs in as it
			Harness.StartToLobbyAs("crowd001");
			int mark = Harness.Mark();

			Harness.JoinGame(3, 1, "_InGame");

			Assert.True(Harness.Until(() => cs_main.getInstance.getCsGc.isSitDown, 3000), "seated");
			int[] other = Assert.Single(Harness.Sent(CMD_CLIENT_ACTION, mark).Select(r => new[] { r.ReadShort(), r.ReadInt() }), a => a[0] == GameServer.Act.JoinOtherGame);
			Assert.Equal(51, other[1]);
			Assert.False(cs_main.getInstance.getCsGc.isChangeRoom);
		}

		// Job: Visit a friend's table
		[Fact]
		public void JoinButtonOfAFriendAtRouletteVisitsTheFriendsTable()
		{
			SocialWorld.Data.Clear();
			GameServer.Player pal = SocialWorld.Pal;
			pal.GameId = 5;
			pal.PlayAreaId = 0x1001;
			SocialWorld.Data.MakeFriends(SocialWorld.Me, pal.AccId);
			Harness.StartToLobby();
			int mark = Harness.Mark();

			JoinPal("_InGameRoulette");

			Assert.Equal(pal.AccId, Assert.Single(Harness.Sent(GameServer.Cmd.VisitFriendGame, mark)).ReadUInt());
			// the friend's table (the stand-in numbers tables game × 1000 + bet)
			Assert.Equal(5001u, cs_player_self_data.getInstance.table_Info.game_table_id);
		}

		/// <summary>The user's Join on pal001's row of the lobby's friend bar, once it shows pal001 at a table; runs to the game's scene.</summary>
		static void JoinPal(string scene)
		{
			Transform page = SocialWorld.Obj(cs_lobby_main.getInstance.getNguiSnsBar, "obj_panel_sns_bar/panel_friend/sns_page_0").transform;
			Func<Transform> join = () => page.Cast<Transform>().Where(r => r.Find("label_id").GetComponent<UILabel>().text.StartsWith("pal001")).Select(r => r.Find("button_join")).FirstOrDefault();
			Assert.True(Harness.Until(() => join() != null && join().GetComponent<UIButton>().isEnabled), "friend at a table");
			SocialWorld.ClickRow(join());
			Assert.True(Harness.Until(() => Harness.Scene == scene, 6000), scene + ", now " + Harness.Scene);
		}

		/// <summary>The label of another seat's info panel in a game's other-players menu (the panels skip the player's seat).</summary>
		static UILabel SeatLabel(cs_ngui_base menu, int seat, string label)
		{
			int mine = cs_player_self_data.getInstance.SeatID;
			return SocialWorld.Obj(menu, "info_" + (seat < mine ? seat : seat - 1) + "/" + label).GetComponent<UILabel>();
		}

		static string PalLevel { get { return PlayerReplies.Level(Harness.Server, Harness.Server.AccountId("pal001"), "pal001").ToString(); } }

		// Job: Shared tables
		[Fact]
		public void AFriendsSlotTableIsSharedTheirSeatsSpinAndLeaveShowToEachOther()
		{
			using (OtherPlayer pal = new OtherPlayer("pal001"))
			{
				// slot 84: a tournament machine (slot 1) shows no other seats (GameConfig.TOURNAMENT_LOBBY)
				SocialWorld.Lobby(setup: d => pal.Sits(3, 84, Slots.CMD_ACTION, Slots.ACT_JOIN_GAME, Slots.ACT_BUYIN_AND_SITDOWN, Slots.REQ_PLAYER_SIT_DOWN));
				int seat = pal.Told(3, Slots.REQ_PLAYER_SIT_DOWN).Last(t => t[0] == pal.NetId)[1];

				JoinPal("_InGame");

				// the program sits in another seat, and shows pal001 in its seat with its level and coins
				cs_player_self_data me = cs_player_self_data.getInstance;
				Func<cs_ngui_slot_other_menu> menu = () => cs_slot_main.getInstance.getNguiSlotOtherMenu;
				Assert.True(Harness.Until(() => me.SeatID >= 0 && menu() != null && menu().panelGameObj != null && SeatLabel(menu(), seat, "label_gold_num").text != "0"), "pal001 shown");
				Assert.NotEqual(seat, me.SeatID);
				Assert.Equal(PalLevel, SeatLabel(menu(), seat, "label_level_num").text);
				Assert.Equal(GMethod.conversionCash(Coins.Of(Harness.Server, "pal001")), SeatLabel(menu(), seat, "label_gold_num").text);
				string nickname;
				int image;
				GameServer.Account.PickedBy(Harness.Server, "pal001", out nickname, out image);
				Assert.Equal(nickname, cs_main.getInstance.getCsGc.getSlotsPlayerData(pal.NetId).full_show_info.nickname);
				// pal001 is told of the program's player and its seat
				Assert.Contains(pal.Told(3, Slots.REQ_PLAYER_SIT_DOWN), t => t[0] == me.net_id && t[1] == me.SeatID);
				Assert.Contains(pal.Got(Tables.PRT_PLAYER), r => r.ReadUInt() == me.net_id);

				// pal001's winning spin plays on its machine, its win shown at its seat
				Slots.Next = new Slots.Outcome { Win = 500 };
				pal.Send(18, (byte)3, (short)Slots.CMD_SPIN, (byte)1, 100, (byte)1, (byte)0);
				Assert.True(Harness.Until(() => menu().panelGameObj.GetComponentsInChildren<UILabel>().Any(l => l.text == "+ 500")), "pal001's win shown");

				// pal001's table chat line shows once, in a bubble at its seat, and the program stays at the table
				pal.Send(Social.CMD_SAY, SocialWorld.Line("hi table"), 1);
				Assert.True(Harness.Until(() => SeatLabel(menu(), seat, "label_level_num").transform.parent.Find("chat_obj").gameObject.activeSelf), "bubble at pal001's seat");
				EngineHost.RunFrames(10);
				Assert.Single(cs_main.getInstance.getChatMgr.RecvDate_T.GetChatBuf, c => c.Content == "hi table");
				Assert.Equal("_InGame", Harness.Scene);
				// the program's chat emotion (the fourth, item 4) reaches pal001 from the program's seat
				cs_ngui_chat chat = cs_slot_main.getInstance.getNguiChat;
				SocialWorld.Click(chat, "button_chat");
				SocialWorld.Click(chat, "panel_chat_main/chat_main/panel_input/button_emotion");
				Transform list = SocialWorld.Obj(chat, "panel_chat_main/chat_main/panel_input/tween").transform;
				Assert.True(list.gameObject.activeSelf, "emotion list open");
				SocialWorld.ClickRow(list.Cast<Transform>().FirstOrDefault(b => b.name == "btn_emotion_3"));
				Assert.True(Harness.Until(() => pal.Got(Social.PRT_ANSWER).Any(r => r.ReadUInt() == me.net_id && r.ReadInt() == me.SeatID && r.ReadShort() == 0 && r.ReadInt() == 4)), "pal001 told");
				// and plays in the table's chat view, as it does in pal001's
				GameObject view = SocialWorld.Obj(chat, "panel_chat_main/chat_main/chatViewAnchor/chatView_Table");
				Assert.True(Harness.Until(() => view.GetComponentsInChildren<Transform>(false).Any(t => t.name == "motion4_1")), "emotion played");

				// pal001 leaves: its seat is cleared
				pal.Dispose();
				Assert.True(Harness.Until(() => SeatLabel(menu(), seat, "label_gold_num").text == "0"), "seat cleared");
			}
		}

		[Fact]
		public void AtAFriendsClassicTableTheirWinShowsAtTheirSeat()
		{
			using (OtherPlayer pal = new OtherPlayer("pal001"))
			{
				SocialWorld.Lobby(setup: d => pal.Sits(Slots.CLASSIC, 7, Slots.CMD_ACTION, Slots.ACT_JOIN_GAME, Slots.ACT_BUYIN_AND_SITDOWN, Slots.REQ_PLAYER_SIT_DOWN));
				int seat = pal.Told(Slots.CLASSIC, Slots.REQ_PLAYER_SIT_DOWN).Last(t => t[0] == pal.NetId)[1];

				JoinPal("_InGameClassic");

				cs_player_self_data me = cs_player_self_data.getInstance;
				Func<cs_ngui_classic_other_menu> menu = () => cs_classic_main.getInstance.getNguiClassicOtherMenu;
				Assert.True(Harness.Until(() => me.SeatID >= 0 && cs_classic_main.getInstance != null && menu() != null && menu().panelGameObj != null && SeatLabel(menu(), seat, "label_gold_num").text != "0"), "pal001 shown");

				// pal001's winning spin plays on its machine, its win shown at its seat, and the program stays in the game
				Slots.Next = new Slots.Outcome { Win = 500 };
				pal.Send(18, (byte)Slots.CLASSIC, (short)Slots.CMD_SPIN, (byte)1, 100, (byte)1, (byte)0);
				Assert.True(Harness.Until(() => menu().panelGameObj.GetComponentsInChildren<UILabel>().Any(l => l.text == "+ 500")), "pal001's win shown");
				EngineHost.RunFrames(300);
				Assert.Equal("_InGameClassic", Harness.Scene);

				pal.Dispose();
				Assert.True(Harness.Until(() => SeatLabel(menu(), seat, "label_gold_num").text == "0"), "seat cleared");
			}
		}

		[Fact]
		public void AtAFriendsRouletteTableEachSeesTheOtherSeated()
		{
			using (OtherPlayer pal = new OtherPlayer("pal001"))
			{
				SocialWorld.Lobby(setup: d => pal.Sits(Roulette.GAME, 1, Roulette.CMD_ACTION, Roulette.ACT_SIT_DOWN, Roulette.ACT_BUY_IN_AND_SIT_DOWN, Roulette.REQ_UPDATE_SEAT_INFO));
				int seat = pal.Told(Roulette.GAME, Roulette.REQ_UPDATE_SEAT_INFO).Last(t => t[1] == pal.NetId)[0];

				JoinPal("_InGameRoulette");

				cs_player_self_data me = cs_player_self_data.getInstance;
				Func<cs_ngui_roulette_other_menu> menu = () => cs_roulette_main.getInstance.getNguiRouletteOtherMenu;
				Assert.True(Harness.Until(() => me.SeatID >= 0 && me.SeatID < Roulette.SEATS && menu() != null && menu().panelGameObj != null
					&& SeatLabel(menu(), seat, "label_level_num").text == PalLevel), "pal001 seated");
				Assert.NotEqual(seat, me.SeatID);
				Assert.Contains(pal.Told(Roulette.GAME, Roulette.REQ_UPDATE_SEAT_INFO), t => t[0] == me.SeatID && t[1] == me.net_id);
			}
		}

		[Fact]
		public void AtAFriendsLittleMaryTableTheirWinAndCoinsShowAtTheirSeat()
		{
			using (OtherPlayer pal = new OtherPlayer("pal001"))
			{
				// Little Mary, bet 201 (the lobby's bet 1 of game 7)
				SocialWorld.Lobby(setup: d =>
				{
					pal.Send(Cmd.StartPlaying);
					pal.Send(Cmd.ClientAction, (short)Act.JoinGameByArea, Mario.GAME << 16 | 0x1000 | 1, 0);
					pal.Send(Cmd.GameCtrlHead, (byte)Mario.GAME, (short)Mario.CMD_REQ_INIT_INFO);
					pal.Send(Cmd.GameCtrlHead, (byte)Mario.GAME, (short)Mario.CMD_TRY_SIT_DOWN, (byte)0);
					Assert.True(Harness.Until(() => pal.Got(Msg.GameCtrlHead).Any(r => r.ReadByte() == Mario.GAME && r.ReadShort() == Mario.PRT_SIT_DOWN)), "pal001 seated");
				});

				JoinPal("_InGameMario");

				cs_player_self_data me = cs_player_self_data.getInstance;
				Func<cs_ngui_mario_other_menu> menu = () => cs_mario_main.getInstance.getNguiMarioOtherMenu;
				Assert.True(Harness.Until(() => me.SeatID > 0 && menu() != null && menu().panelGameObj != null && SeatLabel(menu(), 0, "label_level_num").text == PalLevel), "pal001 shown");

				// pal001 spins, one on each of the nine stakes, and its light stops on icon 0's lamp: 100 × 1 × 2
				Mario.NextLamp = 0;
				pal.Send(Cmd.GameCtrlHead, new byte[] { Mario.GAME, Mario.CMD_ON_SPIN, 0, 100, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0 }, 0);
				pal.Send(Cmd.GameCtrlHead, (byte)Mario.GAME, (short)Mario.CMD_ON_SPIN_END, (byte)0, (byte)0, (byte)0);
				Assert.True(Harness.Until(() => menu().panelGameObj.GetComponentsInChildren<UILabel>().Any(l => l.text == "+ 200")), "pal001's win shown");
				// and its seat's coins follow its play
				Assert.True(Harness.Until(() => SeatLabel(menu(), 0, "label_gold_num").text == GMethod.conversionCash(Coins.Of(Harness.Server, "pal001"))), "pal001's coins follow its spin");
			}
		}

		// Job: See jackpots
		[Fact]
		public void JackpotCounterShowsTheServersJackpotInTheLobbyAndMovesWithTheSpinsInAGame()
		{
			int mark = Harness.Mark();
			Harness.StartToLobbyAs("club001");   // at the top level: no level-up popup between the spins
			Transform bar = cs_lobby_main.getInstance.getNguiTopBar.panelGameObj.transform;
			UILabel jp = bar.Find("label_jp_num").GetComponent<cs_scroll_value>()._targetLable;
			double shown = 0;
			Assert.True(Harness.Until(() => double.TryParse(jp.text.Replace(",", ""), out shown) && shown >= GameServer.LobbyHandlers.JACKPOT_BASE), "jackpot shown, now " + jp.text);
			Assert.InRange(shown, GameServer.LobbyHandlers.JACKPOT_BASE, GameServer.LobbyHandlers.JACKPOT_BASE + 100000);
			// u8 game (slots), u8 jackpot handle (the player's locale)
			GameServer.Request ask = Harness.Sent(CMD_JACKPOT_INFO, mark).First();
			Assert.Equal(3, ask.ReadByte());
			Assert.Equal(cs_player_self_data.getInstance.GET_LOCALE_TEMPO(), ask.ReadByte());

			// in a game the jackpot moves: each spin feeds it a share of its stake, told to the table
			Harness.JoinGame(3, 1, "_InGame");
			jp = cs_slot_main.getInstance.getNguiTopBar.panelGameObj.transform.Find("label_jp_num").GetComponent<cs_scroll_value>()._targetLable;
			double[] seen = new double[2];
			GameServer.Request spin = null;
			for (int i = 0; i < 2; i++)
			{
				Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
				spin = Slot.LosingSpin(3, Slot.SpinButton);
				EngineHost.RunFrames(300);
				seen[i] = double.Parse(jp.text.Replace(",", ""));
			}
			double stake = spin.ReadByte() * (double)spin.ReadUInt() * spin.ReadByte();
			Assert.True(seen[0] >= GameServer.LobbyHandlers.JACKPOT_BASE, "in-game jackpot " + seen[0]);
			// (the counter shows whole coins)
			Assert.InRange(seen[1] - seen[0], stake * GameServer.GameHandlers.JACKPOT_SHARE - 1, stake * GameServer.GameHandlers.JACKPOT_SHARE + 1);
		}

		// Job: Read news
		[Fact]
		public void LobbyNewsBannerShowsTheServersNewsItem()
		{
			int mark = Harness.Mark();
			Harness.StartToLobby();
			cs_ngui_news news = cs_lobby_main.getInstance.getNguiNews;
			Assert.True(Harness.Until(() => news.panelGameObj.activeSelf), "news shown");

			GameServer.Request ask = Harness.Sent(CMD_CLIENT_ACTION, mark).First(r => r.ReadShort() == ACT_GET_NEWS_LIST);
			Assert.Equal(1, ask.ReadInt());
			// data/server/news.xml's first item: an announcement (area 3) "lucky777,1500000"
			Assert.Equal("lucky777", news.panelGameObj.transform.Find("NewsButton/NameLabel").GetComponent<UILabel>().text);
			Assert.Equal("1,500,000", news.panelGameObj.transform.Find("NewsButton/NumLabel").GetComponent<UILabel>().text);
		}
	}
}

using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group H: nine-square, Little Mary (Mario) and pachislot, each joined from the lobby.</summary>
	public class ArcadeTests
	{
		const string UI_ANCHOR = "UILayer_Root/UILayer_Camera/UILayer_Anchor/";

		/// <summary>An object of a screen (its prefab instance under the UI anchor), found by path.</summary>
		static GameObject Screen(string panel, string path)
		{
			GameObject go = GameObject.Find(UI_ANCHOR + panel + "(Clone)/" + path);
			Assert.True(go != null, panel + "/" + path);
			return go;
		}

		// Job: Little Mary (Mario) spin
		[Fact]
		public void MarioSpinRunsTheLightToTheDrawnLamp()
		{
			Harness.StartToLobby();
			Harness.JoinGame(7, 1, "_InGameMario");
			cs_mario_control control = cs_main.getInstance.getCsMc;
			int mark = Harness.Mark();

			Harness.Click(Screen("panel_mario_menu", "menu_button_3/button_spin"));
			Assert.True(Harness.Until(() => Harness.Sent(18, mark).Length >= 2, 3000), "spin and spin end");

			// SendSpin: game 7, sub 4, u32 bet, the nine stakes, u8 auto
			GameServer.Request spin = Harness.Sent(18, mark)[0];
			Assert.Equal(7, spin.ReadByte());
			Assert.Equal(4, spin.ReadShort());
			Assert.Equal((uint)control.BetData.BetNow, spin.ReadUInt());
			for (int i = 0; i < 9; i++)
				Assert.Equal(control.BetData.GetBetValue(i), spin.ReadByte());
			Assert.Equal(0, spin.ReadByte());
			// the light run ends on the lamp the reply drew, and the spin end reports that lamp
			GameServer.Request end = Harness.Sent(18, mark)[1];
			Assert.Equal(7, end.ReadByte());
			Assert.Equal(5, end.ReadShort());
			Assert.Equal(control.ResultData.GetIcon % 24, end.ReadByte());
			// the odds display comes to the odds the reply gave (packed: left = type % 4, right = type / 4)
			EngineHost.RunFrames(120);
			Assert.Equal(control.ResultData.OddsType % 4 - 1 + 15, cs_mario_main.getInstance.getNguiMarioMenu.leftOdd);
			Assert.Equal(control.ResultData.OddsType / 4 - 1 + 15, cs_mario_main.getInstance.getNguiMarioMenu.rightOdd);
		}

		// Job: Mario gamble
		[Fact]
		public void MarioGambleDoublesTheLightsWinAndCollectsIt()
		{
			Harness.StartToLobby();
			Harness.JoinGame(7, 1, "_InGameMario");
			cs_mario_control control = cs_main.getInstance.getCsMc;
			Transform menu = GameObject.Find(UI_ANCHOR + "panel_mario_menu(Clone)").transform;
			GameObject spin = menu.Find("menu_button_3/button_spin").gameObject;
			UIButton gamble = menu.Find("menu_button_1/button_gamble").GetComponent<UIButton>();

			// the gamble follows a win: spin until the light stops on a staked lamp (most are)
			for (int i = 0; i < 10; i++)
			{
				int spinMark = Harness.Mark();
				Harness.Click(spin);
				Assert.True(Harness.Until(() => Harness.Sent(18, spinMark).Any(r => r.ReadByte() == 7 && r.ReadShort() == 5) && !control.isSpin), "spin " + i);
				if (gamble.isEnabled) break;
			}
			Assert.True(gamble.isEnabled, "a win offers the gamble");
			Mario.NextGambleWins = true;
			int mark = Harness.Mark();
			Harness.Click(gamble.gameObject);
			Assert.True(Harness.Until(() => GameObject.Find("panel_slot_gamble(Clone)") != null && GameObject.Find("panel_slot_gamble(Clone)").activeInHierarchy), "gamble screen");
			Transform panel = GameObject.Find("panel_slot_gamble(Clone)").transform;
			GameObject angel = panel.Find("button_angel").gameObject, collect = panel.Find("button_collect").gameObject;
			Assert.True(Harness.Until(() => angel.activeInHierarchy), "pick offered");
			// the light's win is the bank at stake, twice it to be won
			double won = Number(panel.Find("label_bank").GetComponent<UILabel>());
			Assert.True(won > 0, "the win in the bank");
			Assert.Equal(won * 2, Number(panel.Find("label_double").GetComponent<UILabel>()));
			Harness.Until(() => false, 5);    // the screen's first frame
			Harness.Click(angel);
			Assert.True(Harness.Until(() => collect.activeInHierarchy), "won, collect offered");
			Harness.Click(collect);
			Assert.True(Harness.Until(() => !panel.gameObject.activeInHierarchy && Harness.Sent(18, mark).Any(r => r.ReadByte() == 7 && r.ReadShort() == 9)), "collected, the gamble over");

			Assert.Equal(won * 2, cs_mario_main.getInstance.getNguiGambel.Bank);
			// SendGambleOpen [6], SendGambleSelect [7] (u8 the angel, f64 0), SendGambleGet [8] (f64 the bank), SendGambleEnd [9]
			Assert.Equal(new[] { 6, 7, 8, 9 }, Harness.Sent(18, mark).Where(r => r.ReadByte() == 7).Select(r => r.ReadShort()));
			Request pick = Harness.Sent(18, mark).Single(r => r.ReadByte() == 7 && r.ReadShort() == 7);
			Assert.Equal(1, pick.ReadByte());
			Request get = Harness.Sent(18, mark).Single(r => r.ReadByte() == 7 && r.ReadShort() == 8);
			Assert.Equal(won * 2, get.ReadDouble());
		}


		// Job: Little Mary (Mario) spin
		[Fact]
		public void MarioStakeButtonRaisesItsStakeWhichTheSpinCarries()
		{
			Harness.StartToLobby();
			Harness.JoinGame(7, 1, "_InGameMario");
			cs_mario_control control = cs_main.getInstance.getCsMc;
			int id = cs_mario_main.getInstance.getNguiMarioMenu.UI_TO_STAKE[0];
			GameObject button = Screen("panel_mario_menu", "mario_info/button_0");
			int stake = control.BetData.GetBetValue(id);
			// the bet button steps through the table's bets (betsetting.xml's, as the server offers them)
			int before = control.BetData.BetNow;
			Harness.Click(Screen("panel_mario_menu", "menu_button_1/button_bet"));
			Assert.Equal(new[] { 100, 500, 1000 }[(System.Array.IndexOf(new[] { 100, 500, 1000 }, before) + 1) % 3], control.BetData.BetNow);

			RewardsTests.Press(button);
			Assert.Equal(stake + 1, control.BetData.GetBetValue(id));
			Assert.Equal((stake + 1).ToString(), button.transform.Find("Label").GetComponent<UILabel>().text);
			int mark = Harness.Mark();
			Harness.Click(Screen("panel_mario_menu", "menu_button_3/button_spin"));
			Request spin = null;
			Assert.True(Harness.Until(() => (spin = Harness.Sent(18, mark).FirstOrDefault(r => r.ReadByte() == 7 && r.ReadShort() == 4)) != null), "spin");
			// SendSpin: game 7, sub 4, u32 bet, the nine stakes
			spin.ReadUInt();
			Assert.Equal(stake + 1, Enumerable.Range(0, 9).Select(i => spin.ReadByte()).ToArray()[id]);
		}

		// Job: Little Mary (Mario) spin
		[Fact]
		public void EachCircleSlotsTileOpensItsMachineWhichSpins()
		{
			Harness.StartToLobbyAs("club001");     // level 15: both machines open
			// lobby.xml's second tile: the "circleslots" game house
			Harness.Click(cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[2].getBtn);
			Assert.Equal(new[] { 201, 202 }, cs_lobby_main.getInstance.getNguiSelectTableMario.mario_bet_id);
			foreach (int bet in new[] { 201, 202 })
			{
				cs_ngui_select_table_mario room = cs_lobby_main.getInstance.getNguiSelectTableMario;
				Assert.True(Harness.Until(() => room.panelGameObj.activeSelf), "circle-slots room");
				cs_table_info tile = room.btn_game[bet];
				EngineHost.RunFrames(1);
				Harness.Click(tile.getBtnDownload);
				Assert.True(Harness.Until(() => tile.isDownload, 3000), "machine downloaded");
				Harness.Click(tile.getBtn);
				Assert.True(Harness.Until(() => Harness.Scene == "_InGameMario", 6000), "Mario scene, now " + Harness.Scene);
				EngineHost.RunFrames(20);
				Assert.Equal(bet, (int)cs_player_self_data.getInstance.table_Info.getBetID());
				int mark = Harness.Mark();
				Harness.Click(cs_mario_main.getInstance.getNguiMarioMenu.panelGameObj.transform.Find("menu_button_3/button_spin").gameObject);
				Assert.True(Harness.Until(() => Harness.Sent(18, mark).Any(r => r.ReadByte() == 7 && r.ReadShort() == 5)), "spin and its end");
				// back: the circle-slots room again
				Harness.Click("button_back");
				Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			}
		}

		/// <summary>A money label's number ("2,500" is 2500; not yet shown is 0).</summary>
		static double Number(UILabel label) { double n; return double.TryParse(label.text.Replace(",", ""), out n) ? n : 0; }

		// Job: Nine-square (fruit/Sherlock) slot, stop reels, fever
		[Fact]
		public void NineSquareSpinDrawsTheBoardAndStopsAColumn()
		{
			Harness.StartToLobby();
			Harness.JoinGame(8, 33, "_InGameNineSquare");
			GameObject spinButton = Screen("panel_nineSquare_menu", "menu_button_4/button_spin");
			Assert.True(spinButton.activeSelf, "spin usable after the sit-down");
			int mark = Harness.Mark();
			GameServer.Slots.Next = new GameServer.Slots.Outcome { Win = 1000 };   // the spin wins a line

			Harness.Click(spinButton);
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsNSc.getResultData[0] != null, 3000), "spin result");
			// the reels come up to speed, then the player holds the first column
			EngineHost.RunFrames(10);
			Harness.Click(Screen("panel_nineSquare_menu", "menu_button_3/button_hold_1"));
			Assert.True(Harness.Until(() => Harness.Sent(18, mark).Length >= 2, 3000), "stop column");

			// sendSpin: game 8, sub 2, u8 lines, u32 bet, u8 bet multiple, u8 auto
			GameServer.Request spin = Harness.Sent(18, mark)[0];
			Assert.Equal(8, spin.ReadByte());
			Assert.Equal(2, spin.ReadShort());
			int lines = spin.ReadByte();
			uint bet = spin.ReadUInt();
			Assert.Contains(bet, cs_main.getInstance.getCsNSc.getMachineConfig.bet_buffer);
			// the reply's board of nine cells, for the bet and lines sent
			cs_slots_result_data result = cs_main.getInstance.getCsNSc.getResultData[0];
			Assert.Equal(bet, result.play_bet);
			Assert.Equal(lines, result.play_line);
			Assert.Equal(9, result.source_symbol_types.Length);
			Assert.Equal(1000, result.win_line_value);
			Assert.Equal(new[] { 0, 3, 6 }, Assert.Single(result.win_line_datas).win_locIDs);
			Assert.All(result.source_symbol_types, symbol => Assert.InRange(symbol, 1, 7));
			// sendStopColumn: game 8, sub 6, i32 column (hold 1 stops the first)
			GameServer.Request stop = Harness.Sent(18, mark)[1];
			Assert.Equal(8, stop.ReadByte());
			Assert.Equal(6, stop.ReadShort());
			Assert.Equal(1, stop.ReadInt());
			// the nine cells land: the menu shows the spin's win
			UILabel win = Screen("panel_nineSquare_menu", "menu_info/label_win_num").GetComponent<UILabel>();
			Assert.True(Harness.Until(() => win.text == "1,000", 3000), "win shown: " + win.text);
		}

		// Job: Nine-square (fruit/Sherlock) slot, stop reels, fever
		[Theory]
		[InlineData(33, 8)]
		[InlineData(85, 19)]     // Sherlock plays as game 19
		public void NineSquareSpinEndsWhenTheNineCellsLandAndTheFifthBellStartsTheFever(int bet, int game)
		{
			Harness.StartToLobby();
			Harness.JoinGame(8, bet, "_InGameNineSquare");
			GameObject spinButton = Screen("panel_nineSquare_menu", "menu_button_4/button_spin");
			// the fever's show (the machine's fever piece in the fever panel)
			GameObject fever = cs_nineSquare_main.getInstance.getNguiNineSquareFeverGet.panelGameObj.GetComponentsInChildren<cs_ns_fever_base>(true)[0].gameObject;
			int first = Harness.Mark();

			// each spin brings a bell; the fifth bell starts the fever, and the next spin follows once its show has asked for the next state (9)
			for (int spin = 1; spin <= NineSquare.FEVER_COUNT + 1; spin++)
			{
				int mark = Harness.Mark();
				Slots.Next = new Slots.Outcome { Bonus = true };
				Harness.Click(spinButton);
				if (spin == NineSquare.FEVER_COUNT)
					Assert.True(Harness.Until(() => fever.activeSelf, 3000), "fever");
				// each cell's landing reaches its own seat's manager: the last one sends the spin's end (action 4)
				Assert.True(Harness.Until(() => Harness.Sent(18, mark).Any(r => r.ReadByte() == game && r.ReadShort() == 1 && r.ReadShort() == 4)
					&& spinButton.activeInHierarchy, 3000), "spin " + spin + " ended");
				Assert.Equal(spin == NineSquare.FEVER_COUNT, Harness.Sent(18, mark).Any(r => r.ReadByte() == game && r.ReadShort() == 1 && r.ReadShort() == 9));
			}
			Assert.Equal(NineSquare.FEVER_COUNT + 1, Harness.Sent(18, first).Count(r => r.ReadByte() == game && r.ReadShort() == 2));
			Assert.False(fever.activeSelf);
			Assert.Equal(1, cs_main.getInstance.getCsNSc.getResultData[0].bellCount);   // counted again from the fever
		}

		// Job: Pachislot: spin, hold reels, movie mode
		[Fact]
		public void PachislotSpinAndThreeHoldsFinishTheGame()
		{
			Harness.StartToLobby();
			Harness.JoinGame(12, 64, "_InGamePachiSlot");
			// the machine's menu is the plate bundle's "ui"
			const string MACHINE = UI_ANCHOR + "ui(Clone)/Machine_Base/";
			GameObject spinButton = GameObject.Find(MACHINE + "Button_spin");
			BoxCollider spinCollider = spinButton.GetComponent<BoxCollider>();
			Assert.False(GameObject.Find(MACHINE + "Button_1").GetComponent<BoxCollider>().enabled, "no hold before a spin");
			double coins = cs_player_self_data.getInstance.full_show_info.money;
			int mark = Harness.Mark();
			Pachislot.Next = new Pachislot.Outcome();   // a plain spin

			// each hold stops its reel; the next one is usable once the stop has played
			PachislotSpin(MACHINE);
			Assert.True(Harness.Until(() => Harness.Sent(18, mark).Length >= 2 && spinCollider.enabled, 3000), "finish and idle");

			// sendSpin: game 12, sub 2, u32 bet, u8 auto
			GameServer.Request spin = Harness.Sent(18, mark)[0];
			Assert.Equal(12, spin.ReadByte());
			Assert.Equal(2, spin.ReadShort());
			uint bet = spin.ReadUInt();
			Assert.True(bet > 0);
			Assert.Equal(0, spin.ReadByte());
			// the stake is taken and the coins told
			Assert.Equal(coins - bet, cs_player_self_data.getInstance.full_show_info.money);
			// the three stopped reels go out as the finish-spin action (sub 1, i16 type 4, i32 plate key)
			GameServer.Request finish = Harness.Sent(18, mark)[1];
			Assert.Equal(12, finish.ReadByte());
			Assert.Equal(1, finish.ReadShort());
			Assert.Equal(4, finish.ReadShort());
		}

		// Job: Pachislot: spin, hold reels, movie mode
		[Theory]
		[InlineData(64)]
		[InlineData(73)]
		public void PachislotBetIsUnlockedByTheMarkOverItsButtonAndChanges(int slot)
		{
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(12, slot, "_InGamePachiSlot");
			// the join plays the gameflow's light event on the menu's light, all five bulbs lit beat by beat
			cs_pachi_light_bulb[] bulbs = GameObject.Find(UI_ANCHOR + "ui(Clone)/Light").GetComponentsInChildren<cs_pachi_light_bulb>();
			Assert.Equal(5, bulbs.Length);
			Assert.True(Harness.Until(() => bulbs.All(b => b.currentPattern != null), 300), "the lights play");
			GameObject bet = GameObject.Find(UI_ANCHOR + "ui(Clone)/Button_bet");
			cs_mario_bet_data data = cs_main.getInstance.getCsPachiSlot.BetData;
			Assert.False(bet.GetComponent<BoxCollider>().enabled, "the bet locked");

			// the mark over the locked button asks whether to change the bet; yes unlocks it
			Harness.Click(GameObject.Find(UI_ANCHOR + "ui(Clone)/Mark_Button_bet"));
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetNguiMessageObj() != null), "the question");
			EngineHost.RunFrames(10);
			Harness.Click(messages.GetNguiMessageObj().panelGameObj.transform.Find("button_ok").gameObject);
			Assert.True(Harness.Until(() => bet.GetComponent<BoxCollider>().enabled), "the bet unlocked");
			int before = data.BetNow;
			Harness.Click(bet);
			Assert.NotEqual(before, data.BetNow);
		}

		/// <summary>A spin of the pachislot from its spin button through its three holds, each stopped once usable.</summary>
		static void PachislotSpin(string machine)
		{
			Harness.Click(GameObject.Find(machine + "Button_spin"));
			for (int i = 1; i <= 3; i++)
			{
				GameObject hold = GameObject.Find(machine + "Button_" + i);
				Assert.True(Harness.Until(() => hold.GetComponent<BoxCollider>().enabled, 3000), "hold " + i);
				UICamera.Notify(hold, "OnPress", true);
				UICamera.Notify(hold, "OnPress", false);
			}
		}

		// Job: Pachislot: spin, hold reels, movie mode
		[Theory]
		[InlineData(64, "xiyu")]
		[InlineData(73, "pili")]     // slot 73 plays its own movie flows (pachislot_gameflow.xml rows 4-6)
		public void PachislotPrizeIsShownAndPaidAndTheMovieModePlaysBackToPlay(int slot, string movies)
		{
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(12, slot, "_InGamePachiSlot");
			const string MACHINE = UI_ANCHOR + "ui(Clone)/Machine_Base/";
			BoxCollider spinCollider = GameObject.Find(MACHINE + "Button_spin").GetComponent<BoxCollider>();
			double coins = Coins.Of(Harness.Server, "club001");
			int mark = Harness.Mark();
			Pachislot.Next = new Pachislot.Outcome { Prize = 3 };   // reward 3's line lands: 10 times the stake

			PachislotSpin(MACHINE);
			// the prize's billing counts up to the prize, and the coins have it
			GameObject billing = null;
			Assert.True(Harness.Until(() => (billing = GameObject.Find("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor/panel_message_billing(Clone)")) != null, 3000), "billing");
			GameServer.Request spin = Harness.Sent(18, mark)[0];
			Assert.Equal(12, spin.ReadByte());
			Assert.Equal(2, spin.ReadShort());
			uint bet = spin.ReadUInt();
			double won = bet * 10;
			cs_pachislot_score_texture total = billing.transform.Find("Billing_Plane/Base/Money").GetComponent<cs_pachislot_score_texture>();
			Assert.True(Harness.Until(() => total.scrollValue == won, 600), "billing total");
			Assert.Equal(coins - bet + won, Coins.Of(Harness.Server, "club001"));
			Assert.Equal(coins - bet + won, cs_player_self_data.getInstance.full_show_info.money);
			// the win is on the machine's game money (its digit sprites, "c" the thousands mark), and the billing closes once shown
			string shown = string.Concat(Enumerable.Range(0, 11).Select(i => GameObject.Find(UI_ANCHOR + "ui(Clone)/Left_Backplane/GameMoney/Number/" + i).GetComponent<UISprite>())
				.Where(sp => sp.enabled).Select(sp => sp.spriteName.Substring("number_".Length)));
			Assert.Equal(won.ToString(), shown.Replace("c", ""));
			GameObject close = billing.transform.Find("button_x").gameObject;
			Assert.True(Harness.Until(() => close.activeInHierarchy && spinCollider.enabled, 600), "billing shown");
			Harness.Click(close);
			Assert.True(Harness.Until(() => billing == null, 300), "billing closed");

			// the movie mode: the machine's movies play through (the movie stand-in reports each finished) before play goes on
			MMT.MobileMovieTexture movie = cs_pachiSlot_main.getInstance._pachi_movie_manager.m_movieTexture;
			Pachislot.Next = new Pachislot.Outcome { Movie = true };
			PachislotSpin(MACHINE);
			Assert.EndsWith("/" + movies + "_movie_n", movie.Path);
			// what plays is the movie the patch server holds, fetched on joining
			Assert.Equal(File.ReadAllBytes(Path.Combine(Harness.Server.DataDir, "patch/casino/pachislotMovieData", slot + "", movies + "_movie_n.ogv")), File.ReadAllBytes(movie.Path));
			Assert.True(Harness.Until(() => spinCollider.enabled, 3000), "back to play");
			Assert.EndsWith("/" + movies + "_standby_p", movie.Path);
			Assert.Equal(coins - 2 * bet + won, Coins.Of(Harness.Server, "club001"));
		}
	}
}

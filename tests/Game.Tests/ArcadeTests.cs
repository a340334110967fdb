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

		// Job: Nine-square (fruit/Sherlock) slot, stop reels, fever
		[Fact]
		public void NineSquareSpinDrawsTheBoardAndStopsAColumn()
		{
			Harness.StartToLobby();
			Harness.JoinGame(8, 33, "_InGameNineSquare");
			GameObject spinButton = Screen("panel_nineSquare_menu", "menu_button_4/button_spin");
			Assert.True(spinButton.activeSelf, "spin usable after the sit-down");
			int mark = Harness.Mark();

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
			Assert.Equal(cs_main.getInstance.getCsNSc.getMachineConfig.bet_buffer[0], bet);
			// the reply's board of nine cells, for the bet and lines sent
			cs_slots_result_data result = cs_main.getInstance.getCsNSc.getResultData[0];
			Assert.Equal(bet, result.play_bet);
			Assert.Equal(lines, result.play_line);
			Assert.Equal(9, result.source_symbol_types.Length);
			Assert.All(result.source_symbol_types, symbol => Assert.InRange(symbol, 1, 7));
			// sendStopColumn: game 8, sub 6, i32 column (hold 1 stops the first)
			GameServer.Request stop = Harness.Sent(18, mark)[1];
			Assert.Equal(8, stop.ReadByte());
			Assert.Equal(6, stop.ReadShort());
			Assert.Equal(1, stop.ReadInt());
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
			int mark = Harness.Mark();

			Harness.Click(spinButton);
			// each hold stops its reel; the next one is usable once the stop has played
			for (int i = 1; i <= 3; i++)
			{
				GameObject hold = GameObject.Find(MACHINE + "Button_" + i);
				Assert.True(Harness.Until(() => hold.GetComponent<BoxCollider>().enabled, 3000), "hold " + i);
				UICamera.Notify(hold, "OnPress", true);
				UICamera.Notify(hold, "OnPress", false);
			}
			Assert.True(Harness.Until(() => Harness.Sent(18, mark).Length >= 2 && spinCollider.enabled, 3000), "finish and idle");

			// sendSpin: game 12, sub 2, u32 bet, u8 auto
			GameServer.Request spin = Harness.Sent(18, mark)[0];
			Assert.Equal(12, spin.ReadByte());
			Assert.Equal(2, spin.ReadShort());
			Assert.True(spin.ReadUInt() > 0);
			Assert.Equal(0, spin.ReadByte());
			// the three stopped reels go out as the finish-spin action (sub 1, i16 type 4, i32 plate key)
			GameServer.Request finish = Harness.Sent(18, mark)[1];
			Assert.Equal(12, finish.ReadByte());
			Assert.Equal(1, finish.ReadShort());
			Assert.Equal(4, finish.ReadShort());
		}
	}
}

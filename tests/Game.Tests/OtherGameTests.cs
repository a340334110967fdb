using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group H: the games the client opens itself (lottery, scratch cards, horse racing, bingo).</summary>
	static class OtherGames
	{
		/// <summary>
		/// The tab bar a screen's prefab holds (UITagsCombo.combo; the art is not shipped): each tab one button
		/// (selected and deselected alike) and one page, children of the blank prefab the screen instantiates.
		/// </summary>
		public static void PrefabTabs(string prefab, int tabs)
		{
			GameObject p = (GameObject)EngineHost.LoadPlaceholder(prefab, typeof(GameObject));
			UITagsCombo bar = p.GetComponent<UITagsCombo>();
			bar.combo = new UITagsCombo.Combo[tabs];
			for (int i = 0; i < tabs; i++)
			{
				GameObject tab = p.transform.Find("tab" + i).gameObject;
				bar.combo[i] = new UITagsCombo.Combo { SelectedBtn = tab, DeselectBtn = tab, OtherSelected = new GameObject[0], OtherDeselect = new GameObject[0], Page = p.transform.Find("page" + i).gameObject };
			}
		}

		/// <summary>The lobby's lottery button (cs_ngui_select_table): the lottery scene by its loader.</summary>
		public static void OpenLottery()
		{
			PrefabTabs("_prefab/ngui/inGameLottery/panel_lottery_menu", 4);
			cs_main.getInstance.getPM.next_scene = "_InGameLottery";
			cs_main.getInstance.getPM.runScene("loadLotteryWithAssetbundle");
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameLottery" && cs_lottery_main.getInstance != null, 6000), "lottery, now " + Harness.Scene);
			EngineHost.RunFrames(20);
		}

		public static GameObject Find(cs_ngui_base wnd, string path)
		{
			Transform t = wnd.panelGameObj.transform.Find(path);
			Assert.True(t != null, path);
			return t.gameObject;
		}
	}

	public class LotteryFixture
	{
		public LotteryFixture()
		{
			Harness.StartToLobby();
			OtherGames.OpenLottery();
		}
	}

	public class LotteryTests : IClassFixture<LotteryFixture>
	{
		static cs_ngui_lottery_menu Menu { get { return cs_lottery_main.getInstance.getNguilotteryMenu; } }

		static void BuyTicket()
		{
			for (int i = 1; i <= 6; i++)
				Harness.Click(OtherGames.Find(Menu, "Page_BuyTickets/Button_ball_num" + i));
			Harness.Click(OtherGames.Find(Menu, "Page_BuyTickets/Button_submit"));
		}

		// Job: Lottery: pick numbers / auto-bet
		[Fact]
		public void PickNumbersAndAutoBet()
		{
			int mark = Harness.Mark();
			GameObject confirm = OtherGames.Find(Menu, "panel_lottery_dlg/Dlg_PickConfirm");
			BuyTicket();
			Assert.False(confirm.activeSelf);
			Assert.True(Harness.Until(() => confirm.activeSelf, 300), "ticket confirmed");

			GameServer.Request ticket = Assert.Single(Harness.Sent(GameServer.Lottery.CMD_REQUEST_LOTTERY_BETTING, mark));
			Assert.Equal((uint)cs_main.getInstance.getCsLo.GetTime(), ticket.ReadUInt());
			Assert.Equal(6, ticket.ReadByte());
			for (int i = 1; i <= 6; i++)
				Assert.Equal(i, ticket.ReadByte());
			Assert.False(cs_main.getInstance.getCsLo._isManyBet);

			// auto-bet: close the confirmation, pick ten tickets, confirm
			Harness.Click(OtherGames.Find(Menu, "panel_lottery_dlg/Dlg_PickConfirm/Button_confirm"));
			Harness.Click(OtherGames.Find(Menu, "Page_BuyTickets/Button_pick"));
			Harness.Click(OtherGames.Find(Menu, "panel_pick_dlg/Dlg_PickConfirm/Button_10"));
			Harness.Click(OtherGames.Find(Menu, "panel_pick_dlg/Dlg_PickConfirm/Button_pick_confirm"));
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsLo._isManyBet, 300), "auto bet result");
			GameServer.Request auto = Assert.Single(Harness.Sent(GameServer.Lottery.CMD_REQUEST_AUTO_LOTTERY_BETTING, mark));
			Assert.Equal((uint)cs_main.getInstance.getCsLo.GetTime(), auto.ReadUInt());
			Assert.Equal(10, auto.ReadInt());
			Assert.True(OtherGames.Find(Menu, "panel_pick_dlg/Dlg_PickRepone").activeSelf);
		}

		// Job: Lottery: history, past results, trend chart, draw show
		[Fact]
		public void HistoryPastResultsAndTrendChart()
		{
			BuyTicket();
			EngineHost.RunFrames(60);
			Harness.Click(OtherGames.Find(Menu, "panel_lottery_dlg/Dlg_PickConfirm/Button_confirm"));

			// history tab: the tickets the server holds, newest first
			int mark = Harness.Mark();
			Harness.Click(OtherGames.Find(Menu, "tab1"));
			GameObject nodata = OtherGames.Find(Menu, "Page_History/nodata");
			GameObject row = OtherGames.Find(Menu, "Page_History/InnerPanel/Contents/RecordGroup_0");
			Assert.True(Harness.Until(() => row.activeSelf, 300), "history row");
			GameServer.Request history = Assert.Single(Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_BETTING_HISTORY, mark));
			Assert.Equal(1, history.ReadInt());
			Assert.Equal(20, history.ReadByte());
			Assert.False(nodata.activeSelf);
			Assert.False(OtherGames.Find(Menu, "Page_History/loading").activeSelf);

			// past results tab: this month's draws (none held)
			Harness.Click(OtherGames.Find(Menu, "tab2"));
			GameObject pastNodata = OtherGames.Find(Menu, "Page_PastResults/RightInnerPanel/Contents/nodata");
			GameObject pastLoading = OtherGames.Find(Menu, "Page_PastResults/RightInnerPanel/Contents/loading");
			Assert.True(Harness.Until(() => !pastLoading.activeSelf, 300), "past results loaded");
			GameServer.Request past = Assert.Single(Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_PAST_RESULTS, mark));
			DateTime month = DateTime.UtcNow.AddHours(8);
			Assert.Equal(month.Year, past.ReadInt());
			Assert.Equal(month.Month, past.ReadByte());
			Assert.Equal(1, past.ReadByte());
			Assert.True(pastNodata.activeSelf);

			// trend chart tab: the frequency chart of the draw on sale (no draw held: every number 0 times, the
			// hot numbers the smallest)
			long lottery = cs_main.getInstance.getCsLo._lTimeStamp;
			Harness.Click(OtherGames.Find(Menu, "tab3"));
			Assert.True(Harness.Until(() => Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_FREQUENCY_CHART, mark).Length == 1, 300), "chart asked");
			EngineHost.RunFrames(30);
			Assert.Equal((uint)lottery, Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_FREQUENCY_CHART, mark)[0].ReadUInt());
			Assert.Equal(GameServer.Lottery.NUMBERS, cs_main.getInstance.getCsLo._nNumTimes.Length);
			Assert.Equal("1,2,3,4,5", cs_main.getInstance.getCsLo.GetHotNumString());
			Assert.Equal("1", OtherGames.Find(Menu, "page_FrequencyChart/InnerPanel/Contents/FrequencyChart_table/table_type1/num_ballnumber").GetComponent<UILabel>().text);
		}
	}
}

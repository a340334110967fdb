using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group H: the games the client opens itself (lottery, scratch cards, horse racing, bingo).</summary>
	static class OtherGames
	{
		/// <summary>The lobby's lottery tile (lobby.xml's ninth, opened by the server's lottery info), downloaded, then clicked.</summary>
		public static void OpenLottery()
		{
			cs_table_info tile = cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[9];
			Assert.True(Harness.Until(() => !tile.isLock && tile.getBtn.GetComponent<UIButton>().isEnabled), "lottery tile open");
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "lottery downloaded");
			EngineHost.RunFrames(1);
			Harness.Click(tile.getBtn);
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
		static double Money { get { return cs_player_self_data.getInstance.full_show_info.money; } }

		static void BuyTicket()
		{
			for (int i = 1; i <= 6; i++)
				Harness.Click(OtherGames.Find(Menu, "Page_BuyTickets/Button_ball_num" + i));
			Harness.Click(OtherGames.Find(Menu, "Page_BuyTickets/Button_submit"));
		}

		/// <summary>The numbers the draw show's balls show (two digits each), in their order.</summary>
		static string Shown()
		{
			return string.Join(",", Enumerable.Range(1, 6).Select(i => OtherGames.Find(Menu, "Ani_drawingshow/show_ball0" + i).transform)
				.Where(b => b.Find("Sprite (lot_show_ballbg)").gameObject.activeSelf)
				.Select(b => b.Find("Sprite (lot_dlg_ballnum01)").GetComponent<UISprite>().spriteName.Substring(15) + b.Find("Sprite (lot_dlg_ballnum02)").GetComponent<UISprite>().spriteName.Substring(15)));
		}

		// Job: Lottery: pick numbers / auto-bet
		[Fact]
		public void PickNumbersAndAutoBet()
		{
			// the top bar's lottery jackpot: the first prize, 10,000 ticket prices
			UILabel jp = cs_lottery_main.getInstance.getNguiTopBar.panelGameObj.transform.Find("label_jp_num").GetComponent<cs_scroll_value>()._targetLable;
			Assert.True(Harness.Until(() => jp.text == "10,000,000", 3000), "lottery jackpot, now " + jp.text);
			int mark = Harness.Mark();
			double coins = Money;
			GameObject confirm = OtherGames.Find(Menu, "panel_lottery_dlg/Dlg_PickConfirm");
			BuyTicket();
			Assert.False(confirm.activeSelf);
			Assert.True(Harness.Until(() => confirm.activeSelf, 3000), "ticket confirmed");
			Assert.Equal(coins - 1000, Money);   // lotteryinfo.xml's ticket_pay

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
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsLo._isManyBet, 3000), "auto bet result");
			GameServer.Request auto = Assert.Single(Harness.Sent(GameServer.Lottery.CMD_REQUEST_AUTO_LOTTERY_BETTING, mark));
			Assert.Equal((uint)cs_main.getInstance.getCsLo.GetTime(), auto.ReadUInt());
			Assert.Equal(10, auto.ReadInt());
			Assert.True(OtherGames.Find(Menu, "panel_pick_dlg/Dlg_PickRepone").activeSelf);
			Assert.Equal(coins - 11 * 1000, Money);

			// back to the lobby, the tile again: the top bar shows the first prize again
			Harness.Click(OtherGames.Find(cs_lottery_main.getInstance.getNguiTopBar, "button_back"));
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			OtherGames.OpenLottery();
			jp = cs_lottery_main.getInstance.getNguiTopBar.panelGameObj.transform.Find("label_jp_num").GetComponent<cs_scroll_value>()._targetLable;
			Assert.True(Harness.Until(() => jp.text == "10,000,000", 3000), "second visit's jackpot, now " + jp.text);
		}

		// Job: Lottery: history, past results, trend chart, draw show
		[Fact]
		public void HistoryPastResultsAndTrendChart()
		{
			GameServer.Lottery.NextNumbers = new[] { 6, 2, 3, 4, 5, 1 };   // the next draw opens the ticket's numbers
			BuyTicket();
			EngineHost.RunFrames(60);
			Harness.Click(OtherGames.Find(Menu, "panel_lottery_dlg/Dlg_PickConfirm/Button_confirm"));

			// the draw comes (settings.json's lottery_draw_sec), its numbers shown one by one, the ticket paid
			double coins = Money;
			Assert.True(Harness.Until(() => Shown() == "06,02,03,04,05,01", 100000), "the draw's six numbers, shown " + Shown());
			GameObject cheque = null;
			Assert.True(Harness.Until(() => (cheque = GameObject.Find("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor/panel_message_check(Clone)")) != null, 30000), "the prize's cheque");
			// six matches: 10,000 ticket prices (and what other tickets of the draw won)
			long prize = long.Parse(cheque.transform.Find("obj_panel/Label(Money)").GetComponent<UILabel>().text.Trim('$', ' ').Replace(",", ""));
			Assert.True(prize >= 10000000, "prize " + prize);
			Assert.Equal(coins + prize, Money);

			// history tab: the tickets the server holds, newest first
			int mark = Harness.Mark();
			Harness.Click(OtherGames.Find(Menu, "tab1"));
			GameObject nodata = OtherGames.Find(Menu, "Page_History/nodata");
			GameObject row = OtherGames.Find(Menu, "Page_History/InnerPanel/Contents/RecordGroup_0");
			Assert.True(Harness.Until(() => row.activeSelf, 3000), "history row");
			GameServer.Request history = Assert.Single(Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_BETTING_HISTORY, mark));
			Assert.Equal(1, history.ReadInt());
			Assert.Equal(20, history.ReadByte());
			Assert.False(nodata.activeSelf);
			Assert.False(OtherGames.Find(Menu, "Page_History/loading").activeSelf);
			Assert.Equal("10,000,000", OtherGames.Find(Menu, "Page_History/InnerPanel/Contents/RecordGroup_0/label_gold_num").GetComponent<UILabel>().text);

			// past results tab: this month's draws, the draw's prizes
			Harness.Click(OtherGames.Find(Menu, "tab2"));
			GameObject pastNodata = OtherGames.Find(Menu, "Page_PastResults/RightInnerPanel/Contents/nodata");
			GameObject pastLoading = OtherGames.Find(Menu, "Page_PastResults/RightInnerPanel/Contents/loading");
			Assert.True(Harness.Until(() => !pastLoading.activeSelf, 3000), "past results loaded");
			GameServer.Request past = Assert.Single(Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_PAST_RESULTS, mark));
			DateTime month = DateTime.UtcNow.AddHours(8);
			Assert.Equal(month.Year, past.ReadInt());
			Assert.Equal(month.Month, past.ReadByte());
			Assert.Equal(1, past.ReadByte());
			Assert.False(pastNodata.activeSelf);
			Harness.Click(OtherGames.Find(Menu, "Page_PastResults/RightInnerPanel/Contents/Button_dayrecord0"));
			Assert.True(long.Parse(OtherGames.Find(Menu, "panel_lottery_dlg/Dlg_PastResults/table_all/table_all_contents/table_01/Label_TotalPrize").GetComponent<UILabel>().text) >= 10000000);

			// two draws more (43 and 13 drawn twice), each showing its own numbers; once settled (the show
			// closed) the trend chart tab counts the three draws, the hot numbers first
			foreach (int[] numbers in new[] { new[] { 43, 13, 7, 21, 35, 49 }, new[] { 13, 43, 8, 9, 10, 11 } })
			{
				GameServer.Lottery.NextNumbers = numbers;
				Assert.True(Harness.Until(() => Shown() == string.Join(",", numbers.Select(n => n.ToString("00"))), 100000), "the draw's numbers, shown " + Shown());
			}
			GameObject show = OtherGames.Find(Menu, "Ani_drawingshow");
			Assert.True(Harness.Until(() => !show.activeSelf, 30000), "the draw settled");
			long lottery = cs_main.getInstance.getCsLo._lTimeStamp;
			Harness.Click(OtherGames.Find(Menu, "tab3"));
			Assert.True(Harness.Until(() => Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_FREQUENCY_CHART, mark).Length == 1, 3000), "chart asked");
			EngineHost.RunFrames(30);
			Assert.Equal((uint)lottery, Harness.Sent(GameServer.Lottery.CMD_GET_LOTTERY_FREQUENCY_CHART, mark)[0].ReadUInt());
			Assert.Equal(GameServer.Lottery.NUMBERS, cs_main.getInstance.getCsLo._nNumTimes.Length);
			Assert.Equal("13,43,1,2,3", cs_main.getInstance.getCsLo.GetHotNumString());
			string[] rows = Enumerable.Range(1, 3).Select(i => string.Join(" ", new[] { "num_ballnumber", "num_frequency", "num_chosenby" }.Select(l =>
				OtherGames.Find(Menu, "page_FrequencyChart/InnerPanel/Contents/FrequencyChart_table/table_type" + i + "/" + l).GetComponent<UILabel>().text))).ToArray();
			Assert.Equal(new[] { "13 2 66%", "43 2 66%", "1 1 33%" }, rows);
		}
	}

	public class BingoFixture
	{
		public BingoFixture()
		{
			Harness.StartToLobby();
		}
	}

	public class BingoTests : IClassFixture<BingoFixture>
	{
		public const int BINGO_GAME = 60000;   // DefOtherGame.OTHER_GAME_ID_BINGO: the lobby's bingo button

		// Job: Bingo: choose room, buy cards
		[Fact]
		public void ChooseRoomAndBuyCards()
		{
			// the lobby's bingo button opens the bingo lobby; the user picks the first room
			int mark = Harness.Mark();
			cs_lobby_main.getInstance.getNguiSelectTable.ShowBingoLobby(BINGO_GAME);
			EngineHost.RunFrames(10);
			Harness.Click(OtherGames.Find(cs_lobby_main.getInstance.getNguiBingoLobby, "button_bet_1"));
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameBingo" && cs_bingo_main.getInstance != null, 6000), "bingo, now " + Harness.Scene);
			EngineHost.RunFrames(20);
			GameServer.Request room = Harness.Sent(GameServer.Bingo.CMD_GET_BINGO_INFO, mark).First(r => r.ReadByte() == GameServer.Bingo.REQ_ROOM_INFO);
			Assert.Equal(1, room.ReadByte());
			Assert.Equal(1, cs_main.getInstance.getCsBingo.BetSelection);

			// two cards
			mark = Harness.Mark();
			Harness.Click(OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoMenu, "button_cards_2"));
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsBingo.PlayCards.Count == 2, 3000), "cards dealt");
			GameServer.Request buy = Assert.Single(Harness.Sent(GameServer.Bingo.CMD_BINGO_BUY_CARD, mark));
			buy.ReadByte();
			Assert.Equal(1, buy.ReadByte());
			Assert.Equal(2, buy.ReadByte());
			Assert.Equal(2, cs_main.getInstance.getCsBingo.CardAmount);
			cs_bingo_card_data card = cs_main.getInstance.getCsBingo.PlayCards[0];
			Assert.Equal(0, card.bingoCard[GameServer.Bingo.FREE_CELL].number);
			for (int i = 0; i < GameServer.Bingo.CELLS; i++)
				if (i != GameServer.Bingo.FREE_CELL)
					Assert.InRange(card.bingoCard[i].number, i / 5 * 15 + 1, i / 5 * 15 + 15);
		}
	}

	public class BingoRoomFixture
	{
		/// <summary>In the first bingo room (the lobby's bingo button, then the room's).</summary>
		public BingoRoomFixture() : this(1) { }

		protected BingoRoomFixture(int room)
		{
			Harness.StartToLobby();
			cs_lobby_main.getInstance.getNguiSelectTable.ShowBingoLobby(BingoTests.BINGO_GAME);
			EngineHost.RunFrames(10);
			Harness.Click(OtherGames.Find(cs_lobby_main.getInstance.getNguiBingoLobby, "button_bet_" + room));
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameBingo" && cs_bingo_main.getInstance != null, 6000), "bingo, now " + Harness.Scene);
			EngineHost.RunFrames(20);
			AutoOff();
		}

		/// <summary>Turns the menu's auto daub off (on as the room opens with auto rounds left), to daub by hand.</summary>
		internal static void AutoOff()
		{
			GameObject auto = OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoMenu, "button_auto");
			Assert.True(Harness.Until(() => auto.activeInHierarchy && auto.transform.Find("label_auto").GetComponent<UILabel>().text != "0", 300), "auto rounds");
			if (auto.transform.Find("sprite_Background").GetComponent<UISlicedSprite>().spriteName == "bingo_button_auto_down")
				Harness.Click(auto);
		}
	}

	public class BingoRoundFixture : BingoRoomFixture
	{
		/// <summary>In the first bingo room with one card bought, the numbers being called.</summary>
		public BingoRoundFixture()
		{
			Harness.Click(OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoMenu, "button_cards_1"));
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsBingo.PlayCards.Count == 1, 3000), "card dealt");
		}
	}

	public class BingoRoundTests : IClassFixture<BingoRoundFixture>
	{
		internal static Transform Card0 { get { return OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoinGame, "panel_bingo_match/card/content/Card0").transform; } }

		static Transform Deep(Transform t, string name)
		{
			if (t.name == name) return t;
			foreach (Transform c in t)
			{
				Transform f = Deep(c, name);
				if (f != null) return f;
			}
			return null;
		}

		/// <summary>The server calls the numbers: waits for a whole line of the card to be called and daubs the line's numbers; the line.</summary>
		internal static int DaubCalledLine(cs_bingo_card_data card, out int[] cells)
		{
			cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
			int line = -1;
			Assert.True(Harness.Until(() =>
			{
				System.Threading.Thread.Sleep(5);
				for (int l = 0; l < bingo.maxLine && line < 0; l++)
					if (cs_xml_data.getInstance.getBingoLines(l).All(i => card.bingoCard[i].number == 0 || bingo.CheckAnswer(card.bingoCard[i].number)))
						line = l;
				return line >= 0;
			}, 12000), "a line of the card called");
			cells = cs_xml_data.getInstance.getBingoLines(line).Where(i => card.bingoCard[i].number != 0).ToArray();
			foreach (int i in cells)
				Harness.Click(Card0.Find("Block" + i).gameObject);
			return line;
		}

		// Job: Bingo: daub numbers & call bingo
		[Fact]
		public void DaubNumbersAndCallBingo()
		{
			cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
			cs_bingo_card_data card = bingo.PlayCards[0];
			// a whole line of the card called, its numbers daubed: each sent, none freezes the card
			int mark = Harness.Mark();
			int line = DaubCalledLine(card, out int[] cells);
			Assert.True(Harness.Until(() => Harness.Sent(GameServer.Bingo.CMD_BINGO_HIT_NUMBER, mark).Length == cells.Length, 3000), "daubs sent");
			GameServer.Request hit = Harness.Sent(GameServer.Bingo.CMD_BINGO_HIT_NUMBER, mark)[0];
			Assert.Equal(1, hit.ReadByte());
			Assert.Equal(card.cardID, hit.ReadDouble());
			Assert.Equal(cells[0], hit.ReadByte());
			Assert.Equal(0, hit.ReadByte());
			EngineHost.RunFrames(30);
			Transform bad = Deep(Card0, "BadResult");
			Assert.True(bad == null || !bad.gameObject.activeInHierarchy, "not frozen");

			// call bingo: the line is claimed; the server ranks it and, the player's one card won, the result page shows
			// and the room's prize is paid (bingo_info.xml room 1: slot_money 5000)
			double money = cs_player_self_data.getInstance.full_show_info.money;
			Harness.Click(Card0.Find("button_bingo_click").gameObject);
			Assert.True(Harness.Until(() => bingo.CurPage == 2, 3000), "result page");
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == money + 5000, 3000), "prize paid");
			GameServer.Request claim = Assert.Single(Harness.Sent(GameServer.Bingo.CMD_BINGO_HIT_BINGO, mark));
			Assert.Equal(1, claim.ReadByte());
			Assert.Equal(card.cardID, claim.ReadDouble());
			Assert.Equal(cs_xml_data.getInstance.getBingoLineID(line), claim.ReadByte());
			Assert.True(cs_bingo_main.getInstance.getNguiBingoResult.visible);
			Assert.Equal(GMethod.conversionCash(5000, 2), OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoResult, "content/goodResult/label_gold").GetComponent<UILabel>().text);
		}
	}

	public class BingoFreezeTests : IClassFixture<BingoRoundFixture>
	{
		// Job: Bingo: daub numbers & call bingo (a wrong daub freezes the card for ten seconds; a round nobody wins ends)
		[Fact]
		public void WrongDaubFreezesTheCardUntilItThaws()
		{
			cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
			cs_bingo_card_data card = bingo.PlayCards[0];
			Transform card0 = OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoinGame, "panel_bingo_match/card/content/Card0").transform;
			GameObject mask = card0.Find("sprite_mask").gameObject, bad = card0.Find("sprite_mask/BadResult").gameObject;
			// once the calling has begun, a number not called yet: the server freezes the card
			Assert.True(Harness.Until(() => { System.Threading.Thread.Sleep(5); return Enumerable.Range(1, 75).Any(bingo.CheckAnswer); }, 2000), "calling");
			int cell = Enumerable.Range(0, GameServer.Bingo.CELLS).First(i => card.bingoCard[i].number != 0 && !bingo.CheckAnswer(card.bingoCard[i].number));
			float daubed = Time.time;
			Harness.Click(card0.Find("Block" + cell).gameObject);
			Assert.True(Harness.Until(() => bad.activeInHierarchy, 300), "frozen");
			// the freeze's implode and explode play and the card thaws ten seconds on
			Assert.True(Harness.Until(() => !mask.activeSelf, 1000), "thawed");
			Assert.InRange(Time.time - daubed, 9.5f, 10.5f);
			Assert.False(bad.activeSelf);
			// nobody calls bingo: the round ends with the 75th number called, on the result page
			Assert.True(Harness.Until(() => { System.Threading.Thread.Sleep(5); return bingo.CurPage == 2; }, 12000), "result page after the last number");
			// the round is over: continue leads to the menu, the room's answers since (polled each second) cancel nothing
			GameObject next = OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoResult, "content/badResult/button_continue");
			Assert.True(Harness.Until(() => next.activeInHierarchy, 300), "continue");
			Harness.Click(next);
			Harness.Until(() => { System.Threading.Thread.Sleep(10); return cs_main.getInstance.getCsMM.isWorkMsg(); }, 300);
			Assert.False(cs_main.getInstance.getCsMM.isWorkMsg(), "no round-cancelled box");
			Assert.True(cs_bingo_main.getInstance.getNguiBingoMenu.visible);
		}
	}

	public class BingoAutoTests : IClassFixture<BingoRoomFixture>
	{
		// Job: Bingo: daub numbers & call bingo (auto daub: the VIP level's auto rounds, their cool-down)
		[Fact]
		public void AutoDaubsTheDrawnNumbersUntilItsRoundsRunOutAndComeBackAfterTheCoolDown()
		{
			cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
			cs_ngui_bingo_menu menu = cs_bingo_main.getInstance.getNguiBingoMenu;
			GameObject auto = OtherGames.Find(menu, "button_auto"), timer = OtherGames.Find(menu, "auto_timer");
			UILabel rounds = auto.transform.Find("label_auto").GetComponent<UILabel>(), back = timer.transform.Find("label_auto").GetComponent<UILabel>();
			// VIP 1: vipfactor.xml's bingo_auto_times 10; auto turned on
			Assert.Equal("10", rounds.text);
			Harness.Click(auto);
			Assert.Equal("bingo_button_auto_down", auto.transform.Find("sprite_Background").GetComponent<UISlicedSprite>().spriteName);
			for (int left = 9; left >= 0; left--)
			{
				int mark = Harness.Mark();
				GameServer.Bingo.Next = Enumerable.Range(0, GameServer.Bingo.BALLS).ToArray();   // a column of the card called by the 15th
				Harness.Click(OtherGames.Find(menu, "button_cards_1"));
				Assert.True(Harness.Until(() => bingo.CurPage == 1 && bingo.PlayCards.Count == 1, 3000), "card dealt");
				cs_bingo_card_data card = bingo.PlayCards[0];
				// the numbers called daubed with no touch, until a line is whole; bingo is called
				int[] line = null;
				Assert.True(Harness.Until(() =>
				{
					System.Threading.Thread.Sleep(5);
					int[] daubed = Harness.Sent(GameServer.Bingo.CMD_BINGO_HIT_NUMBER, mark).Select(r => { r.ReadByte(); r.ReadDouble(); return (int)r.ReadByte(); }).ToArray();
					line = Enumerable.Range(0, bingo.maxLine).Select(l => cs_xml_data.getInstance.getBingoLines(l).Where(i => card.bingoCard[i].number != 0).ToArray()).FirstOrDefault(l => l.All(i => daubed.Contains(i)));
					return line != null;
				}, 3000), "a line daubed");
				Assert.True(line.All(i => bingo.CheckAnswer(card.bingoCard[i].number)));
				Harness.Click(BingoRoundTests.Card0.Find("button_bingo_click").gameObject);
				GameObject next = OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoResult, "content/goodResult/button_continue");
				Assert.True(Harness.Until(() => next.activeInHierarchy, 3000), "bingo won");
				Harness.Click(next);
				// the rounds left count down; at 0 the timer takes the button's place
				Assert.True(Harness.Until(() => left > 0 ? rounds.text == left.ToString() && auto.activeSelf : timer.activeSelf, 300), left + " rounds left");
			}
			// the timer counts down bingo_info.xml's cool_down_sec (30) to the rounds' return
			int first = (int)TimeSpan.Parse(back.text).TotalSeconds;
			Assert.InRange(first, 20, 30);
			Assert.True(Harness.Until(() => { System.Threading.Thread.Sleep(20); return TimeSpan.Parse(back.text).TotalSeconds < first; }, 300), "counting");
			Assert.True(Harness.Until(() => { System.Threading.Thread.Sleep(20); return auto.activeSelf && rounds.text == "10"; }, 2000), "rounds back");
			Assert.False(timer.activeSelf);
		}
	}

	public class BingoShopTests : IClassFixture<BingoRoomFixture>
	{
		// Job: Bingo items / shop
		[Fact]
		public void BuyItemPackage()
		{
			cs_bingo_shop_open();
			cs_ngui_bingo_shop shop = cs_bingo_main.getInstance.getNguiBingoShop;
			int mark = Harness.Mark();
			Assert.Equal("5", OtherGames.Find(shop, "content/Package_1/button_buy/label_items").GetComponent<UILabel>().text);   // bingo_item_pack.xml
			Harness.Click(OtherGames.Find(shop, "content/Package_1/button_buy"));
			// the package's items fly into the shop, each kind with its count
			Assert.True(Harness.Until(() => Harness.Sent(GameServer.Bingo.CMD_BUY_BINGO_ITEM, mark).Length == 1, 3000), "buy sent");
			GameServer.Request buy = Harness.Sent(GameServer.Bingo.CMD_BUY_BINGO_ITEM, mark)[0];
			Assert.Equal(1, buy.ReadByte());
			Assert.Equal(1, buy.ReadByte());
			EngineHost.RunFrames(10);
			int got = 0;
			foreach (Transform t in shop.panelGameObj.transform)
				if (t.name.StartsWith("bingo_item_content"))
					got += int.Parse(t.Find("sprite_count/label_count").GetComponent<UILabel>().text.TrimStart('+'));
			Assert.Equal(GameServer.Bingo.PACKAGE_ITEMS[0], got);
		}

		static void cs_bingo_shop_open()
		{
			Harness.Click(OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoMenu, "button_shop"));
			EngineHost.RunFrames(10);
		}
	}

	/// <summary>In bingo room 2 (bingo_info.xml: tournament 2, tournamentdata.xml's bingo tournament).</summary>
	public class BingoTournamentRoomFixture : BingoRoomFixture
	{
		public BingoTournamentRoomFixture() : base(2) { }
	}

	public class BingoRankingTests : IClassFixture<BingoTournamentRoomFixture>
	{
		// Job: Bingo tournament ranking
		[Fact]
		public void LeaderboardButtonShowsTheTournamentRanking()
		{
			// room 2's tournament is a bingo tournament: the menu shows its leaderboard button
			GameObject button = OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoMenu, "button_leaderborad");
			Assert.True(button.activeInHierarchy);
			int mark = Harness.Mark();
			Harness.Click(button);
			cs_ngui_bingo_tournament_ranking page = cs_bingo_main.getInstance.getNguiBingoTournamentRanking;
			Assert.True(page.visible);
			// the room's tournament is asked, the ranking drawn at the page's refresh: the player's row, the round's pool
			Transform grid = OtherGames.Find(page, "Scroll_btn/UIGrid").transform;
			Assert.True(Harness.Until(() => { System.Threading.Thread.Sleep(5); return grid.Cast<Transform>().Any(r => r.Find("Label_Name").GetComponent<UILabel>().text == "guest001"); }, 4000), "ranking drawn");
			Assert.Equal((4, 2), RewardsTests.Actions(41, mark)[0]);
			GameServer.Tournament.Round round = GameServer.Tournament.RoundOf(Harness.Server, 2);
			Assert.Equal(string.Format(GMethod.getLocalizeString("404"), GMethod.conversionCash(round.Pool, 1)), OtherGames.Find(page, "label_tournament_prize").GetComponent<UILabel>().text);
			double left = (round.End - DateTime.UtcNow).TotalSeconds;
			Assert.InRange(TimeSpan.Parse(OtherGames.Find(page, "label_tournament_timer").GetComponent<UILabel>().text).TotalSeconds, left - 5, left + 5);
		}
	}

	public class HorseBetFixture
	{
		/// <summary>The stake a quick bet takes, and the 1,000,000 the bet screen keeps back (checkMoneyIsCanBuy).</summary>
		public const double MONEY = 2000000;

		/// <summary>Logged in (settings.json's start money is over MONEY), in the horse bet scene.</summary>
		public HorseBetFixture()
		{
			Harness.StartToLobby();
			Assert.True(cs_player_self_data.getInstance.full_show_info.money >= MONEY);
			// the lobby's horse racing tile: the bet scene by its loader
			LobbyTests.OpenHorseTile();
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameHorseBet" && cs_horsebet_main.getInstance != null
				&& cs_player_self_data.getInstance.playerState == 1, 6000), "horse bet open, now " + Harness.Scene);
			EngineHost.RunFrames(20);
		}
	}

	public class HorseBetTests : IClassFixture<HorseBetFixture>
	{
		// Job: Horse racing: place bets (manual / quick / auto)
		[Fact]
		public void ManualQuickAndAutoBets()
		{
			cs_ngui_horseracing_bet bet = cs_horsebet_main.getInstance.getPanelbet;
			UILabel total = OtherGames.Find(bet, "group_bottom/group_bet/Label_TotalBet").GetComponent<UILabel>();
			int stake = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetBetValue();

			// manual: one stake on horse 1, on the slip when the server takes it
			int mark = Harness.Mark();
			Harness.Click(OtherGames.Find(bet, "group_allbet/Btn_Bet_1"));
			Assert.True(Harness.Until(() => total.text == GMethod.conversionCashPoint(stake), 3000), "bet taken");
			GameServer.Request one = Assert.Single(Harness.Sent(GameServer.HorseRacing.CMD_PLAYER_WHR_ADD_BET, mark));
			Assert.Equal(cs_main.getInstance.getCsHorseRacing.tableType, one.ReadByte());
			Assert.Equal((1, 0, 1, 1), (one.ReadByte(), one.ReadByte(), one.ReadByte(), one.ReadByte()));
			Assert.Equal(GMethod.conversionCash(stake), OtherGames.Find(bet, "group_allbet/Btn_Bet_1/Label_BetMoney").GetComponent<UILabel>().text);

			// quick: ten stakes (a single and nine pairs) in one slip
			mark = Harness.Mark();
			Harness.Click(OtherGames.Find(bet, "group_bottom/btn_fastbet"));
			Assert.True(Harness.Until(() => total.text == GMethod.conversionCashPoint(11 * stake), 3000), "quick bet taken");
			GameServer.Request quick = Assert.Single(Harness.Sent(GameServer.HorseRacing.CMD_PLAYER_WHR_ADD_BET, mark));
			quick.ReadByte();
			int kinds = quick.ReadByte();
			Assert.Equal(1, quick.ReadByte());
			int[] picks = Enumerable.Range(0, 2 * kinds).Select(_ => quick.ReadByte()).ToArray();
			Assert.Equal(10, picks.Skip(kinds).Sum());
			Assert.Equal(11, Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.betQuantity);

			// auto: one more round
			mark = Harness.Mark();
			Harness.Click(OtherGames.Find(bet, "group_bottom/btn_plus"));
			Assert.True(Harness.Until(() => RewardsTests.Actions(GameServer.HorseRacing.ACT_BET_AUTO_SWITCH, mark).Length == 1, 3000), "auto sent");
			Assert.Equal((1, 1), RewardsTests.Actions(GameServer.HorseRacing.ACT_BET_AUTO_SWITCH, mark)[0]);
			Assert.Equal("1", OtherGames.Find(bet, "group_bottom/btn_autobet/group_num/Label_num").GetComponent<UILabel>().text);
		}
	}

	public class HorseRaceTests : IClassFixture<HorseBetFixture>
	{
		// Job: Horse racing: watch race & settle
		[Fact]
		public void RaceRunsToTheSettleScreenAndBackToBetting()
		{
			// a stake on each horse, so one of them wins
			cs_ngui_horseracing_bet bet = cs_horsebet_main.getInstance.getPanelbet;
			UILabel total = OtherGames.Find(bet, "group_bottom/group_bet/Label_TotalBet").GetComponent<UILabel>();
			int stake = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetBetValue();
			for (int i = 1; i <= 6; i++)
			{
				Harness.Click(OtherGames.Find(bet, "group_allbet/Btn_Bet_" + i));
				Assert.True(Harness.Until(() => total.text == GMethod.conversionCashPoint(i * stake), 3000), "bet " + i);
			}
			// each horse's ticket line: the stake times its odds as shown
			double[] lines = Enumerable.Range(1, 6).Select(h => Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetFirstWin(h)).ToArray();

			// the betting time runs out on the server's clock, which runs the race: finish order, the horses' gaps,
			// the payout, player state 3, the betting clock
			RacingMgr mgr = null;
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			while (!(Harness.Scene == "_InGameHorseRacing" && (mgr = UnityEngine.Object.FindObjectOfType<RacingMgr>()) != null && mgr._horses.Count == 6)
				&& clock.Elapsed.TotalSeconds < GameServer.HorseRacing.BET_TIME + 10)
			{
				EngineHost.RunFrames(1);
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(mgr != null && mgr._horses.Count == 6, "race running, now " + Harness.Scene);
			GameServer.HorseRacing.Race race = GameServer.GameHandlers.State<GameServer.HorseRacing.Race>(Harness.Server.LoggedIn().OrderBy(s => s.NetId).Last());
			int[] order = race.Order;
			long payout = race.Payout;
			Assert.Equal(order, mgr.ranking);
			Assert.Equal(10 * GameServer.HorseRacing.RACING_PACKETS, Game.Core.Data.DataContainerManager.Instance.GetDataContainer<Game.Racing.RacingData>().GetDiffZDataSize());

			// the horses' head triggers meet the replay line, then the finish line; in the replay the line again
			Assert.True(Harness.Until(() => Time.timeScale < 1f, 3000), "replay");

			// the settle screen: the payout for the stake on the winner; the race's rank board in the server's order
			cs_ngui_horseracing_settle settle = cs_horseracing_main.getInstance.getPanelsettle;
			Assert.True(Harness.Until(() => settle.visible, 1000), "settled");
			UILabel win = OtherGames.Find(settle, "Group_TotalWin/Label_TotalWin").GetComponent<UILabel>();
			Assert.NotEqual(0, payout);
			Assert.Equal(lines[order[0] - 1], payout);     // the winner's ticket line is paid
			Assert.True(Harness.Until(() => win.text == GMethod.conversionCashPoint(payout, 3, ","), 300), "payout shown: " + win.text);
			Assert.Equal(order.Select(h => "hourse_number_" + h), Enumerable.Range(1, 6).Select(i =>
				OtherGames.Find(cs_horseracing_main.getInstance.getPanelracing, "Group_TopRight/Group_Ranking/Group_Number/Sprite_Num" + i).GetComponent<UISprite>().spriteName));

			// the end button: client action 60; the server's answer (the table open) takes the player back to betting
			int mark = Harness.Mark();
			Harness.Click(OtherGames.Find(settle, "ForegroundPanel/Btn_End"));
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameHorseBet" && cs_horsebet_main.getInstance != null, 3000), "back to betting, now " + Harness.Scene);
			Assert.Equal((0, 0), Assert.Single(RewardsTests.Actions(GameServer.HorseRacing.ACT_SETTLE_END, mark)));
			Assert.Equal(GameServer.HorseRacing.TABLE, cs_main.getInstance.getCsHorseRacing.tableType);
		}
	}

	/// <summary>Group I: the GM tools.</summary>
	public class GmTests
	{
		// Job: GM string commands (per game)
		[Fact]
		public void GmConsoleSendsStringCommandAndPrintsTheAnswer()
		{
			// a GM in the lobby (settings.json names gm001 a GM; the user logs in as it): the server opens the GM
			// controller (cs_ngui_gm_publish)
			Harness.StartToLobbyAs("gm001");
			GameObject console = null;
			Assert.True(Harness.Until(() => (console = GameObject.Find("panel_publish_log_menu(Clone)")) != null
				&& console.transform.Find("GM_cmd").gameObject.activeSelf, 3000), "GM console open");
			EngineHost.RunFrames(10);

			// the GM types a command and enters it
			int mark = Harness.Mark();
			Harness.TypeInto(console.transform.Find("GM_cmd/cmd").gameObject, "/addmoney 500");
			Harness.Click(console.transform.Find("GM_cmd/button_cmd").gameObject);
			UILabel log = console.transform.Find("GM_publishLog/obj_scroll_view/data_content").GetComponent<UILabel>();
			Assert.True(Harness.Until(() => log.text.Contains(GameServer.Gm.DONE + "addmoney 500"), 3000), "answer printed");
			GameServer.Request cmd = Assert.Single(Harness.Sent(GameServer.Gm.CMD_STRCMD, mark));
			cmd.ReadString();
			Assert.Equal(new[] { "addmoney 500" }, cmd.Strings());
			// the command line, then the answer once, ended by its newline
			Assert.Equal("exec > addmoney 500\n" + GameServer.Gm.DONE + "addmoney 500\n", log.text);

			// an answer of tab-separated fields: a short one is padded to column 12, a longer one follows after a space
			Harness.Click(console.transform.Find("GM_publishLog/button_clear").gameObject);
			Harness.TypeInto(console.transform.Find("GM_cmd/cmd").gameObject, "/stat\tcoins_paid_today");
			Harness.Click(console.transform.Find("GM_cmd/button_cmd").gameObject);
			Assert.True(Harness.Until(() => log.text.Contains(GameServer.Gm.DONE + "stat"), 3000), "tab answer printed");
			Assert.Equal("exec > stat\tcoins_paid_today\n  " + GameServer.Gm.DONE + "stat coins_paid_today\n", log.text);
		}

		// Job: Dev login: pick server/account (GM)
		[Fact]
		public void F8OnTheLoginScreenOpensTheGmPanelWhoseDevLoginGoesToTheSettingsServer()
		{
			Harness.StartToLogin();
			int mark = Harness.Mark();
			Input.PressKey(KeyCode.F8);
			GameObject gm = null;
			Assert.True(Harness.Until(() => (gm = GameObject.Find("panel_GM_menu(Clone)")) != null), "GM panel");
			// once: F8 again makes no second panel
			Input.PressKey(KeyCode.F8);
			EngineHost.RunFrames(2);
			Assert.Single(GameObject.Find("MessageBox_Root").GetComponentsInChildren<Transform>(true).Where(t => t.name == "panel_GM_menu(Clone)"));

			Harness.Click(gm.transform.Find("button_open").gameObject);
			GameObject login = gm.transform.Find("GM_login/account/button_go").gameObject;
			Assert.True(login.activeInHierarchy);
			EngineHost.RunFrames(1);
			Harness.Click(login);
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			// the console account of settings.json, on the server of settings.json
			Assert.Single(Harness.Sent(2, mark));
			Assert.Equal(Harness.Server.AccountId("guest001"), cs_player_self_data.getInstance.full_show_info.accID);
			Assert.Null(cs_ngui_gm.GM_GAME_SERVER_IP);
		}
	}

	public class ScratchTests
	{
		const string LAYOUT = "type_tournament/";

		// Job: Scratch card: pick, buy, scratch, claim
		[Fact]
		public void PickBuyScratchAndClaimACard()
		{
			Harness.StartToLobby();
			// the lobby's scratch tile (lobby.xml's eleventh; cs_ngui_select_table): the card list asked, the scratch scene loaded
			Harness.Click(cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[11].getBtn);
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameScratch" && cs_scratch_main.getInstance != null, 6000), "scratch, now " + Harness.Scene);
			EngineHost.RunFrames(20);

			// pick the first card: its bundle is downloaded, then the card joined and shown
			Transform card = OtherGames.Find(cs_scratch_main.getInstance.getNguiScratchLobby, "panel_page_0/game_scratch_1").transform;
			Harness.Click(card.Find("button_table").gameObject);
			Assert.True(Harness.Until(() => !card.Find("button_download").gameObject.activeSelf, 6000), "card downloaded");
			int mark = Harness.Mark();
			Harness.Click(card.Find("button_table").gameObject);
			cs_ngui_scratch_menu menu = cs_scratch_main.getInstance.getNguiScratchMenu;
			Assert.True(Harness.Until(() => menu.panelGameObj.activeSelf, 6000), "card shown");
			EngineHost.RunFrames(10);
			Assert.Equal(GameServer.Scratch.IDS[0], Assert.Single(Harness.Sent(GameServer.Scratch.CMD_SCRATCH_JOIN, mark)).ReadInt());

			// claim: the card is bought at its price, scratched off by itself and its prizes claimed; the first prize is shown
			GameServer.Scratch.Next = new[] { 2 };
			double before = cs_player_self_data.getInstance.full_show_info.money;
			Harness.Click(OtherGames.Find(menu, LAYOUT + "menu_button/button_claim"));
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsMM.isWorkMsg() && cs_main.getInstance.getCsMM.GetMsgType() == 67, 3000), "prize shown");
			uint bet = cs_scratch_main.getInstance.getCurBet;
			GameServer.Request buy = Assert.Single(Harness.Sent(GameServer.Scratch.CMD_SCRATCH_RESULT, mark));
			Assert.Equal((GameServer.Scratch.IDS[0], bet), (buy.ReadInt(), buy.ReadUInt()));
			GameServer.Request paid = Assert.Single(Harness.Sent(GameServer.Scratch.CMD_SCRATCH_CLAIM, mark));
			Assert.Equal((GameServer.Scratch.IDS[0], bet), (paid.ReadInt(), paid.ReadUInt()));
			// one area of the three wins, the others lose; the card pays what its winning area shows
			Assert.Equal(new[] { 2 }, cs_scratch_main.getInstance.getResultData.prizeType);
			double prize = 2.0 * bet * GameServer.Scratch.PRIZE_STEP;
			Assert.Equal(prize, paid.ReadDouble());
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before - bet + prize), "price taken, prize paid");
		}
	}
}

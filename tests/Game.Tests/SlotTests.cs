using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The slot machine at the lobby's slot table (game 3, bet 1: slot 1, 25 lines), joined once.</summary>
	public sealed class SlotSession
	{
		public SlotSession()
		{
			// as club001, whom settings.json starts at the top level (15): no level-up popup comes between the spins
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(3, 1, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
			Slot.FirstBet();
		}
	}

	/// <summary>Group H: slot machines.</summary>
	public class SlotTests : IClassFixture<SlotSession>
	{
		const int SLOT_CMD = 18;
		const int GAME = 3;     // DefGameID.SLOT

		/// <summary>The game's spin requests (packet 18, game, sub 7) since the mark, read up to the lines.</summary>
		static Request[] Spins(int mark)
		{
			return Sent(mark).Where(r => r.ReadByte() == GAME && r.ReadShort() == Slots.CMD_SPIN_FAST).ToArray();
		}

		/// <summary>The game's requests since the mark, each to be read from its start.</summary>
		static Request[] Sent(int mark)
		{
			return Harness.Sent(SLOT_CMD, mark).Select(r => new Request(r.Payload)).ToArray();
		}

		/// <summary>The spin's show is over and the machine is idle again (the next state was asked for, spin is back).</summary>
		static bool Idle(int mark)
		{
			return Actions(DefNextState, mark).Length > 0 && Slot.SpinButton.activeInHierarchy;
		}

		const int DefNextState = Slots.ACT_REQUEST_NEXT_STATE;

		/// <summary>The game's actions (packet 18, game, sub 1) of one type since the mark.</summary>
		static Request[] Actions(int type, int mark)
		{
			return Sent(mark).Where(r => r.ReadByte() == GAME && r.ReadShort() == Slots.CMD_ACTION && r.ReadShort() == type).ToArray();
		}

		// Job: Spin a slot machine (incl. fast spin, auto spin)
		[Fact]
		public void SpinShowsTheServersReelsAndTakesTheStake()
		{
			double money = cs_player_self_data.getInstance.full_show_info.money;
			int lines = int.Parse(Slot.Label("menu_info/label_line_num"));
			int bet = Slot.Number("menu_info/label_bet_num");
			int mark = Harness.Mark();
			Slots.Next = new Slots.Outcome();   // no win

			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => Idle(mark)), "spin, then idle");

			Request spin = Assert.Single(Spins(mark));
			Assert.Equal(lines, spin.ReadByte());
			Assert.Equal((uint)bet, spin.ReadUInt());
			Assert.Equal(1, spin.ReadByte());       // multiple
			Assert.Equal(0, spin.ReadByte());       // not auto
			Assert.Equal(Slots.LastBoard.Select(s => s - 1), Slot.Plates().Take(15));
			Assert.Equal(money - bet * lines, cs_player_self_data.getInstance.full_show_info.money);
		}

		// Job: Spin a slot machine (incl. fast spin, auto spin)
		[Fact]
		public void FastSpinButtonTurnsTheFastReelsOnAndOff()
		{
			bool fast = cs_main.getInstance.getCsGc.isFastSpin;
			int mark = Harness.Mark();
			Slots.Next = new Slots.Outcome();   // no win

			Harness.Click(Slot.Button("menu_button_1/button_fastspin"));
			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => Idle(mark)), "spin, then idle");
			Harness.Click(Slot.Button("menu_button_1/button_fastspin"));

			Request spin = Assert.Single(Spins(mark));
			spin.ReadByte(); spin.ReadUInt(); spin.ReadByte(); spin.ReadByte();
			Assert.Equal(fast ? 0 : 1, spin.ReadByte());
			Assert.Equal(fast, cs_main.getInstance.getCsGc.isFastSpin);
		}

		// Job: Spin a slot machine (incl. fast spin, auto spin)
		[Fact]
		public void AutoSpinSpinsOnItsOwnUntilStopped()
		{
			int mark = Harness.Mark();

			// each spin loses (the server's next outcome fixed again as each is drawn)
			System.Func<bool> losing = () => (Slots.Next = Slots.Next ?? new Slots.Outcome()) != null;
			Harness.Click(Slot.Button("menu_button_2/button_auto"));
			Assert.True(Harness.Until(() => losing() && Spins(mark).Length >= 3), "three spins without a click");
			Harness.Click(Slot.Button("menu_button_2/button_auto"));
			int spins = Spins(mark).Length;
			Assert.True(Harness.Until(() => losing() && Slot.SpinButton.activeInHierarchy && !cs_main.getInstance.getCsGc.isSpin), "idle again");
			Harness.Until(() => !losing(), 200);
			Slots.Next = null;

			Request[] auto = Spins(mark);
			Assert.True(auto.Length <= spins + 1, "stopped");
			foreach (Request spin in auto)
			{
				spin.ReadByte(); spin.ReadUInt(); spin.ReadByte();
				Assert.Equal(1, spin.ReadByte());   // by auto spin
			}
		}

		// Job: Spin a slot machine (incl. fast spin, auto spin)
		[Fact]
		public void LineWinCountsUpInTheWinLabelAndTheMachineSpinsOn()
		{
			int mark = Harness.Mark();
			Slots.Next = new Slots.Outcome { Win = 5000 };  // twice the 2,500 stake: below the big-win tiers

			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => Idle(mark) && !cs_main.getInstance.getCsGc.isSpin), "win, then idle");
			Assert.True(Harness.Until(() => Slot.Label("menu_info/label_win_num") == "5,000"), "the win counted up");
			Slot.LosingSpin(GAME, Slot.SpinButton);
		}

		// Job: Change bet / lines / max
		[Fact]
		public void BetAndLineButtonsSetTheStakeTheSpinCarries()
		{
			int mark = Harness.Mark();

			Harness.Click(Slot.Button("menu_button_1/button_bet"));
			Harness.Click(Slot.Button("menu_button_1/right_button_line"));
			int bet = Slot.Number("menu_info/label_bet_num");
			int lines = int.Parse(Slot.Label("menu_info/label_line_num"));
			Slots.Next = new Slots.Outcome();   // no win
			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => Idle(mark)), "spin, then idle");

			Assert.Equal(500, bet);     // the next of the table's bets 100, 500, 1000
			Assert.Equal(1, lines);     // past the 25 lines, back to one
			Assert.Equal(GMethod.conversionCashPoint(500d), Slot.Label("menu_info/label_total_num"));
			Request spin = Assert.Single(Spins(mark));
			Assert.Equal(1, spin.ReadByte());
			Assert.Equal(500u, spin.ReadUInt());

			// back to 100 a line on 25 lines
			Harness.Click(Slot.Button("menu_button_1/button_bet"));
			Harness.Click(Slot.Button("menu_button_1/button_bet"));
			for (int i = 1; i < 25; i++)
				Harness.Click(Slot.Button("menu_button_1/right_button_line"));
		}

		// Job: View paytable
		[Fact]
		public void PaytableButtonOpensTheMachinesPaytable()
		{
			Harness.Click(Slot.Button("menu_button_1/button_paytable"));
			Harness.Until(() => false, 5);

			GameObject paytable = GameObject.Find("panel_slot_paytable(Clone)");
			Assert.True(paytable != null && paytable.activeInHierarchy, "paytable");
			Assert.Equal(cs_xml_data.getInstance.getSlotsFullGameNameBySlotsDataID(1), paytable.transform.Find("label_title").GetComponent<UILabel>().text);
			Assert.Equal(10, paytable.transform.Find("content").GetComponentsInChildren<PackedSprite>().Length);   // the machine's symbols

			Harness.Click(paytable.transform.Find("button_close").gameObject);
			Assert.False(paytable.activeInHierarchy);
		}

		// Job: Slot gamble (double-up)
		[Fact]
		public void GambleDoublesTheWinAndCollectsIt()
		{
			double money = cs_player_self_data.getInstance.full_show_info.money;
			int stake = Slot.Number("menu_info/label_total_num");
			int mark = Harness.Mark();
			Slots.Next = new Slots.Outcome { Win = 5000 };
			Slots.NextGambleWins = true;

			Harness.Click(Slot.SpinButton);
			GameObject gamble = Slot.Button("menu_button_1/button_gamble");
			Assert.True(Harness.Until(() => Idle(mark) && gamble.GetComponent<UIButton>().isEnabled), "win, gamble offered");
			Harness.Click(gamble);
			Assert.True(Harness.Until(() => GameObject.Find("panel_slot_gamble(Clone)") != null && GameObject.Find("panel_slot_gamble(Clone)").activeInHierarchy), "gamble screen");
			GameObject panel = GameObject.Find("panel_slot_gamble(Clone)");
			GameObject angel = panel.transform.Find("button_angel").gameObject, collect = panel.transform.Find("button_collect").gameObject;
			UILabel bank = panel.transform.Find("label_bank").GetComponent<UILabel>(), dbl = panel.transform.Find("label_double").GetComponent<UILabel>();
			Assert.True(Harness.Until(() => bank.text == "5,000" && angel.activeInHierarchy), "the win in the bank, pick offered");
			Assert.Equal("10,000", dbl.text);
			Harness.Until(() => false, 5);    // the screen's first frame
			Harness.Click(angel);
			Assert.True(Harness.Until(() => Actions(Slots.ACT_GAMBLE, mark).Length == 1), "picked");
			Assert.True(Harness.Until(() => collect.activeInHierarchy), "collect offered, anim " + cs_slot_main.getInstance.getNguiGambel.anim_state + " state " + cs_slot_main.getInstance.getNguiGambel.state);
			Harness.Click(collect);
			Assert.True(Harness.Until(() => Actions(Slots.ACT_COLLECT_GAMBLE_BANK, mark).Length == 1 && Slot.SpinButton.activeInHierarchy), "collected, idle");

			Assert.Single(Actions(Slots.ACT_ENTER_GAMBLE, mark));
			Request pick = Actions(Slots.ACT_GAMBLE, mark)[0];
			Assert.Equal(1, pick.ReadInt());        // the angel
			Assert.Equal(money - stake + 10000, cs_player_self_data.getInstance.full_show_info.money);
		}

		// Job: Slot bonus mini-game (about 60 themes)
		[Fact]
		public void BonusGameOpensPlaysOutAndCollectsItsPrize()
		{
			double money = cs_player_self_data.getInstance.full_show_info.money;
			int stake = Slot.Number("menu_info/label_total_num");
			int mark = Harness.Mark();
			Slots.Next = new Slots.Outcome { Bonus = true, Story = 9 };     // story 9 lights the board's top score, 420 a line bet

			Harness.Click(Slot.SpinButton);
			GameObject info = null;
			Assert.True(Harness.Until(() => (info = GameObject.Find("panel_bonusGame_info(Clone)")) != null && info.activeInHierarchy), "the bonus game's start screen");
			GameObject button = info.transform.Find("ButtonAnchor/Button").gameObject;
			Harness.Until(() => false, 60);     // the screen's drop-in (0.75 s)
			Harness.Click(button);              // start
			GameObject box = Object.FindObjectOfType<cs_BonusGame7Bar>().transform.Find("Middle/TouchBox").gameObject;
			box.transform.SendMessage("OnMouseDown");     // the user's touch on the board, as the engine delivers it
			Assert.True(Harness.Until(() => Sent(mark).Count(r => r.ReadByte() == GAME && r.ReadShort() == Slots.CMD_BONUS_COLLECT) == 1 && info.activeInHierarchy, 6000), "the light runs, the prize is collected");

			double prize = Sent(mark).Single(r => r.ReadByte() == GAME && r.ReadShort() == Slots.CMD_BONUS_COLLECT).ReadDouble();
			Assert.Equal(42000, prize);
			UILabel result = info.GetComponentsInChildren<UILabel>(true).First(l => l.name == "NumLabel");
			Assert.EndsWith("420 x 100 = 42,000", result.text);
			Harness.Until(() => false, 60);
			Harness.Click(button);              // close
			Assert.True(Harness.Until(() => Slot.Menu != null && Slot.SpinButton.activeInHierarchy && !info.activeInHierarchy), "back at the machine");
			// the bonus came with its line's win (the smallest, twice the stake)
			Assert.Equal(money - stake + 2 * stake + prize, cs_player_self_data.getInstance.full_show_info.money);
		}

		// Job: Level-up / big-win popups & share
		[Fact]
		public void BigLineWinShowsTheBigWinPopupCountingUpTheWin()
		{
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			Slots.Next = new Slots.Outcome { Win = 50000 };     // 20 times the 2,500 stake: slot 1's silver tier

			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.SMALL_WIN), "big-win popup");
			cs_ngui_message_big_win popup = Assert.IsType<cs_ngui_message_big_win>(messages.GetNguiMessageObj());
			Transform panel = popup.panelGameObj.transform;
			UILabel coin = panel.Find("label_coin").GetComponent<cs_scroll_value>()._targetLable;
			GameObject enter = panel.Find("button_enter").gameObject;
			Assert.False(enter.activeInHierarchy);
			Assert.True(Harness.Until(() => enter.activeInHierarchy), "the count is over, the buttons show");
			Assert.Equal("50,000", coin.text);

			// a guest has no Facebook to share to: the share button closes the popup and asks for the next state
			int mark = Harness.Mark();
			Harness.Click(enter);
			Assert.True(Harness.Until(() => popup.beDestroyed || !messages.isWorkMsg()), "popup closed");
			Assert.True(Harness.Until(() => Idle(mark)), "idle again");
			Assert.Single(Actions(DefNextState, mark));
		}
	}

	/// <summary>Group H: sitting down at a slot machine, from the lobby.</summary>
	public class SlotSitTests
	{
		// Job: Sit at slot machine
		[Fact]
		public void LoadingSitsAtTheFirstFreeSeatBeforeTheSlotSceneOpens()
		{
			Harness.StartToLobby();
			int mark = Harness.Mark();

			Harness.JoinGame(3, 1, "_InGame");

			// the loading scene asks to join the game (sub 1, action 2); the join reply's free seats
			// make the control ask for the first one (action 1, seat 0)
			int[][] actions = Harness.Sent(18, mark).Where(r => r.ReadByte() == 3 && r.ReadShort() == Slots.CMD_ACTION)
				.Select(r => new[] { r.ReadShort(), r.ReadInt() }).ToArray();
			Assert.Equal(new[] { Slots.ACT_JOIN_GAME, Slots.ACT_BUYIN_AND_SITDOWN }, actions.Select(a => a[0]).Take(2));
			Assert.Equal(0, actions[1][1]);
			cs_game_control control = cs_main.getInstance.getCsGc;
			Assert.True(control.isSitDown);
			Assert.Equal(0, cs_player_self_data.getInstance.SeatID);
			Assert.Equal(cs_player_self_data.getInstance.net_id, control.getNetIdFromSeatId[0]);
			Assert.Equal(Slots.BETS, control.getMachineConfig.bet_buffer);
			// the player's own machine is the one in front (slot_game_0)
			Assert.NotNull(GameObject.Find("slot_game_0").GetComponentInChildren<cs_slot_manager>());
		}
	}

	/// <summary>Group H: the special slot variants with their own reel layouts.</summary>
	public class SlotKindTests
	{
		// Job: Special slot variants (Match3, PaylineMag, DiamondStardust/Match4, Fortune, Medusa, Poseidon, ItalianCuisine, VIP slots)
		[Theory]
		[InlineData(79, typeof(cs_slot_manager_medusa))]
		[InlineData(71, typeof(cs_slot_manager_italiancuisine))]
		public void MedusaAndItalianCuisineSpinOnTheirOwnReels(int bet, System.Type manager)
		{
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(3, bet, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
			Assert.IsType(manager, GameObject.Find("slot_game_0").GetComponentInChildren<cs_slot_manager>());
			double money = cs_player_self_data.getInstance.full_show_info.money;
			int stake = Slot.Number("menu_info/label_total_num");

			Slot.LosingSpin(3, Slot.SpinButton);
			Assert.Equal(money - stake, cs_player_self_data.getInstance.full_show_info.money);
			Slot.WinShown();
		}
	}

	/// <summary>The Fortune machine (slot 84) at the slot table, joined once.</summary>
	public sealed class FortuneSlotSession
	{
		public FortuneSlotSession()
		{
			// as club001 (top level: no level-up popup between the spins)
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(3, 84, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
			Slot.FirstBet();
		}
	}

	/// <summary>Group H: the special slot variants.</summary>
	public class SlotVariantTests : IClassFixture<FortuneSlotSession>
	{
		// Job: Special slot variants (Match3, PaylineMag, DiamondStardust/Match4, Fortune, Medusa, Poseidon, ItalianCuisine, VIP slots)
		[Fact]
		public void FortuneMachineSpinsOnItsOwnReelsAndPaytable()
		{
			double money = cs_player_self_data.getInstance.full_show_info.money;

			Request spin = Slot.LosingSpin(3, Slot.SpinButton);
			Assert.Equal(25, spin.ReadByte());
			Assert.Equal(Slots.LastBoard.Select(s => s - 1), Slot.Plates().Take(15));
			Assert.Equal(money - 2500, cs_player_self_data.getInstance.full_show_info.money);
			Harness.Click(Slot.Button("menu_button_1/button_paytable"));
			Harness.Until(() => false, 5);
			GameObject paytable = GameObject.Find("panel_slot_paytable_ScatterRule4(Clone)");   // Fortune's scatter-rule paytable
			Assert.True(paytable != null && paytable.activeInHierarchy, "Fortune paytable");
			Assert.NotNull(paytable.transform.Find("content/page_rule"));                       // with the machine's rule page
			Harness.Click(paytable.transform.Find("button_close").gameObject);
		}

		// Job: Slot free spins (scatter pick game)
		[Fact]
		public void ScatterOpensThePickGameWhosePickPlaysTheFreeSpins()
		{
			double money = cs_player_self_data.getInstance.full_show_info.money;
			int mark = Harness.Mark();
			Slots.Next = new Slots.Outcome { Scatter = true };

			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => GameObject.Find("freeSpinGame(Clone)") != null), "pick game");
			GameObject pick = GameObject.Find("freeSpinGame(Clone)").transform.Find("Middle/ButtonMain/Button1/ClickButton1").gameObject;
			Slots.Next = new Slots.Outcome { Win = 1000 };  // the first free spin wins, times the pick's multiplier
			Harness.Until(() => false, 5);         // the pick game's entry is over, picks are taken
			pick.transform.SendMessage("OnMouseDown");           // the user presses the second button
			// the next free spins lose (the server's next outcome fixed again as each is drawn)
			Assert.True(Harness.Until(() => (Slots.Next = Slots.Next ?? new Slots.Outcome()) != null && GameObject.Find("panelFreeSpinEnd(Clone)") != null, 6000), "free spins' end");
			Slots.Next = null;

			Request result = Harness.Sent(18, mark).Single(r => r.ReadByte() == 3 && r.ReadShort() == Slots.CMD_SELECT_FREE_SPIN);
			Assert.Equal(2, result.ReadByte());     // the pick's spins
			Assert.Equal(3, result.ReadByte());     // and multiplier
			Assert.Equal(2, Harness.Sent(18, mark).Count(r => r.ReadByte() == 3 && r.ReadShort() == Slots.CMD_ACTION && r.ReadShort() == Slots.ACT_FINISH_FREE_SPIN));
			Transform end = GameObject.Find("panelFreeSpinEnd(Clone)").transform;
			Assert.Equal("3", end.Find("label_num").GetComponent<UILabel>().text);
			Assert.Equal("3,000", end.Find("label_win").GetComponent<UILabel>().text);
			Assert.Equal(money - 2500 + 3000, cs_player_self_data.getInstance.full_show_info.money);
			Harness.Until(() => false, 60);         // the screen drops in
			Harness.Click(end.Find("button_enter").gameObject);
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy && !cs_main.getInstance.getCsGc.isSpin), "idle again");
		}
	}

	/// <summary>Group H: the machines whose loading asks their bundle for the VIP show.</summary>
	public class VipShowSlotTests
	{
		// Job: Special slot variants (Match3, PaylineMag, DiamondStardust/Match4, Fortune, Medusa, Poseidon, ItalianCuisine, VIP slots)
		[Theory]
		[InlineData(13, 87, "_InGamePaylineMag")]   // PaylineMag
		[InlineData(3, 82, "_InGame")]              // Poseidon
		public void MachineWithAVipShowSpins(int game, int bet, string scene)
		{
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(game, bet, scene);
			Assert.True(Harness.Until(() => Slot.Menu != null && Slot.SpinButton.activeInHierarchy), "spin button");

			Slot.LosingSpin(game, Slot.SpinButton);
			Slot.WinShown();
		}
	}

	/// <summary>The classic machine (game 14, slot 7: 3 reels, 5 lines, coins), joined once.</summary>
	public sealed class ClassicSlotSession
	{
		public ClassicSlotSession()
		{
			// as club001 (top level: no level-up popup between the spins)
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(14, 7, "_InGameClassic");
			Assert.True(Harness.Until(() => ClassicSpin.activeInHierarchy), "spin button");
		}

		public static GameObject ClassicSpin { get { return GameObject.Find("panel_classic_menu(Clone)").transform.Find("menu_button_3/button_spin").gameObject; } }
	}

	/// <summary>Group H: classic slots.</summary>
	public class ClassicSlotTests : IClassFixture<ClassicSlotSession>
	{
		// Job: Classic slots
		[Fact]
		public void ClassicSpinShowsTheServersReelsAndTakesLinesTimesBetTimesCoins()
		{
			Transform menu = GameObject.Find("panel_classic_menu(Clone)").transform;
			double money = cs_player_self_data.getInstance.full_show_info.money;
			int total = int.Parse(menu.Find("menu_info/label_total_num").GetComponent<UILabel>().text.Replace(",", ""));

			Request spin = Slot.LosingSpin(14, ClassicSlotSession.ClassicSpin);
			int lines = spin.ReadByte(), bet = (int)spin.ReadUInt(), coins = spin.ReadByte();
			Assert.Equal(menu.Find("menu_info/label_line_num").GetComponent<UILabel>().text, lines.ToString());
			Assert.Equal(menu.Find("menu_info/label_coin_num").GetComponent<UILabel>().text, coins.ToString());
			Assert.Equal(total, lines * bet * coins);
			Transform seat = GameObject.Find("slot_game_0").GetComponentInChildren<cs_classic_manager>().transform;
			// the classic reel folds symbol types above 3 down by 3 (cs_classic_manager.runSlot)
			Assert.Equal(Slots.LastBoard.Select(s => s <= 3 ? s : s - 3), Enumerable.Range(0, 9).Select(i => seat.Find("plate_" + i).GetComponent<PackedSprite>().GetCurAnim().GetCurPosition()));
			Assert.Equal(money - total, cs_player_self_data.getInstance.full_show_info.money);
		}
	}

	/// <summary>Group H: machines with their own reel managers (the prefab's), each joined afresh.</summary>
	public class OwnReelMachineTests
	{
		/// <summary>Joins the machine, clicks its spin button twice: each spin is sent, shown, and the next state asked for.</summary>
		static void SpinsTwice(int game, int bet, string scene, string menu, string spin)
		{
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(game, bet, scene);
			GameObject button = null;
			Assert.True(Harness.Until(() => GameObject.Find(menu) != null && (button = GameObject.Find(menu).transform.Find(spin).gameObject).activeInHierarchy), "spin button");
			for (int i = 0; i < 2; i++)
				Slot.LosingSpin(game, button);
		}

		// Job: Classic slots
		[Fact]
		public void DiamondClassicSpinsTwice()
		{
			SpinsTwice(14, 83, "_InGameClassic", "panel_classic_menu_diamond(Clone)", "menu_button_3/button_spin");
		}

		// Job: Special slot variants (Match3, PaylineMag, DiamondStardust/Match4, Fortune, Medusa, Poseidon, ItalianCuisine, VIP slots)
		[Theory]
		[InlineData(10, 86, "_InGameMatch3", "panel_slot_menu(Clone)", "menu_button_3/button_spin")]
		[InlineData(17, 88, "_InGameDiamondStardust", "panel_nineSquare_menu(Clone)", "menu_button_4/button_spin")]
		public void Match3AndDiamondStardustSpinTwice(int game, int bet, string scene, string menu, string spin)
		{
			SpinsTwice(game, bet, scene, menu, spin);
		}
	}

	/// <summary>Group H: each machine of the lobby that the slot server draws for, played on as a user plays it.</summary>
	public class SlotPlayOnTests
	{
		// Job: Slot bonus mini-game (about 60 themes)
		// Job: Slot free spins (scatter pick game)
		[Theory]
		[InlineData(3, 1, "_InGame", null, 150)]      // until its bonus game
		[InlineData(3, 84, "_InGame", null, 150)]     // until its pick game
		[InlineData(3, 2, "_InGame", null, 10)]
		[InlineData(3, 71, "_InGame", null, 10)]
		[InlineData(3, 79, "_InGame", null, 10)]
		[InlineData(3, 82, "_InGame", null, 10)]
		[InlineData(3, 89, "_InGame", null, 10)]
		[InlineData(3, 90, "_InGame", null, 10)]
		[InlineData(14, 7, "_InGameClassic", "panel_classic_menu(Clone)", 10)]
		[InlineData(14, 83, "_InGameClassic", "panel_classic_menu_diamond(Clone)", 10)]
		[InlineData(10, 86, "_InGameMatch3", null, 10)]
		[InlineData(13, 87, "_InGamePaylineMag", null, 10)]
		[InlineData(17, 88, "_InGameDiamondStardust", "panel_nineSquare_menu(Clone)", 10)]
		public void MachinePlaysOnThroughWhatItIsDrawn(int game, int bet, string scene, string menu, int spins)
		{
			Harness.StartToLobbyAs("club001");
			Harness.JoinGame(game, bet, scene);
			System.Func<GameObject> spin = () => menu == null ? cs_slot_main.getInstance.getNguiSlotMenu.panelGameObj.transform.Find("menu_button_3/button_spin").gameObject
				: GameObject.Find(menu).transform.Find(game == 17 ? "menu_button_4/button_spin" : "menu_button_3/button_spin").gameObject;
			System.Func<bool> idle = () => spin().activeInHierarchy && !(game == 14 ? cs_main.getInstance.getCsClassic.isSpin : cs_main.getInstance.getCsGc.isSpin);
			Assert.True(Harness.Until(idle), "spin button");
			int mark = Harness.Mark(), spun = 0, shown = 0;
			bool drawn = false;
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			GameObject info = null, pick = null;
			System.Func<bool> over = () => idle() && !messages.isWorkMsg() && !(info != null && info.activeInHierarchy) && !(pick != null && pick.activeInHierarchy);
			for (int frame = 0; frame < 40000 && !(over() && (drawn || spun >= spins)); frame++)
			{
				Harness.Until(() => false, 1);
				info = GameObject.Find("panel_bonusGame_info(Clone)");
				pick = GameObject.Find("freeSpinGame(Clone)");
				if (!over() && ++shown % 60 != 0)
					continue;
				if (messages.isWorkMsg())           // a popup: the user closes it (the rate-us question: no)
					Harness.Click(messages.GetNguiMessageObj().panelGameObj.transform.Find(messages.GetMsgType() == 0 ? "button_no" : "button_enter").gameObject);
				else if (info != null && info.activeInHierarchy)
				{
					Harness.Click(info.transform.Find("ButtonAnchor/Button").gameObject);    // start, and once collected close
					drawn = true;
				}
				else if (drawn && bet == 1 && Sent(mark, game, Slots.CMD_BONUS_COLLECT).Length == 0)    // the board is touched until its light runs
					Object.FindObjectOfType<cs_BonusGame7Bar>().transform.Find("Middle/TouchBox").SendMessage("OnMouseDown");
				else if (pick != null && pick.activeInHierarchy && !drawn)
				{
					drawn = true;
					pick.transform.Find("Middle/ButtonMain/Button1/ClickButton1").SendMessage("OnMouseDown");
				}
				else if (over() && spun < spins && !drawn)
				{
					spun++;
					Harness.Click(spin());
					Assert.True(Harness.Until(() => !idle(), 300), "spin " + spun + " starts");
				}
			}
			Assert.True(Harness.Until(over), "idle again after " + spun + " spins: spin " + spin().activeInHierarchy + " message " + (messages.isWorkMsg() ? messages.GetMsgType() : -1) + " info " + (info != null && info.activeInHierarchy) + " pick " + (pick != null && pick.activeInHierarchy));

			Assert.Equal(bet == 1 || bet == 84, drawn);
			if (bet == 1)
				Assert.True(Sent(mark, game, Slots.CMD_BONUS_COLLECT).Single().ReadDouble() > 0, "the bonus's prize");
			if (bet == 84)
				Assert.Single(Sent(mark, game, Slots.CMD_SELECT_FREE_SPIN));
			Assert.Equal(Coins.Of(Harness.Server, "club001"), cs_player_self_data.getInstance.full_show_info.money);
			Slot.LosingSpin(game, spin());
		}

		/// <summary>The game's requests of one command since the mark, read past the game and command.</summary>
		static Request[] Sent(int mark, int game, int cmd)
		{
			return Harness.Sent(18, mark).Where(r => r.ReadByte() == game && r.ReadShort() == cmd).ToArray();
		}
	}

	/// <summary>What the slot screen shows, found as the user sees it.</summary>
	public static class Slot
	{
		public static GameObject Menu { get { return GameObject.Find("panel_slot_menu(Clone)"); } }

		public static GameObject SpinButton { get { return Menu.transform.Find("menu_button_3/button_spin").gameObject; } }

		public static GameObject Button(string path) { return Menu.transform.Find(path).gameObject; }

		public static string Label(string path) { return Menu.transform.Find(path).GetComponent<UILabel>().text; }

		/// <summary>The table's first bet, by the bet button: the bet suggested at the join grows with the coins, which other tests' plays move.</summary>
		public static void FirstBet()
		{
			for (int i = 0; i < 3 && Number("menu_info/label_bet_num") != 100; i++)
				Harness.Click(Button("menu_button_1/button_bet"));
		}

		/// <summary>A money label's number ("2,500" is 2500).</summary>
		public static int Number(string path) { return int.Parse(Label(path).Replace(",", "")); }

		/// <summary>
		/// The user's spin of the machine's button on a losing draw, run until the next state is asked for and the
		/// button shows again; the spin request, read past its game and command (checked).
		/// </summary>
		public static Request LosingSpin(int game, GameObject button)
		{
			int mark = Harness.Mark();
			Slots.Next = new Slots.Outcome();   // no win
			Harness.Click(button);
			Assert.True(Harness.Until(() => Harness.Sent(18, mark).Select(r => new Request(r.Payload)).Any(r => r.ReadByte() == game && r.ReadShort() == Slots.CMD_ACTION && r.ReadShort() == Slots.ACT_REQUEST_NEXT_STATE)
				&& button.activeInHierarchy), "spin, then idle");
			Request spin = Assert.Single(Harness.Sent(18, mark).Select(r => new Request(r.Payload)).Where(r => r.ReadByte() == game && r.ReadShort() == Slots.CMD_SPIN_FAST));
			spin = new Request(spin.Payload);
			spin.ReadByte();
			spin.ReadShort();
			return spin;
		}

		/// <summary>The user's spin on a line win of the stake (below the big-win tiers): the menu's win label shows it.</summary>
		public static void WinShown()
		{
			string stake = Label("menu_info/label_total_num");
			Slots.Next = new Slots.Outcome { Win = Number("menu_info/label_total_num") };
			Harness.Click(SpinButton);
			Assert.True(Harness.Until(() => Label("menu_info/label_win_num") == stake), "the win shown, now " + Label("menu_info/label_win_num"));
		}

		/// <summary>The symbol each of the player's plates shows (0-based frame of its "slot" animation), by plate id.</summary>
		public static int[] Plates()
		{
			cs_slot_manager seat = GameObject.Find("slot_game_0").GetComponentInChildren<cs_slot_manager>();
			return Enumerable.Range(0, 20).Select(i => seat.transform.Find("plate_" + i).GetComponent<PackedSprite>().GetCurAnim().GetCurPosition()).ToArray();
		}
	}
}

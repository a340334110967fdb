using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group H card and table games: what they share.</summary>
	public static class CardGames
	{
		/// <summary>The game packets (18: u8 game, i16 sub command) received since the mark, read past their head.</summary>
		public static GameServer.Request[] GameSent(int game, int sub, int mark)
		{
			return Harness.Sent(18, mark).Select(r => new GameServer.Request(r.Payload))
				.Where(r => r.ReadByte() == game && r.ReadShort() == sub).ToArray();
		}

		/// <summary>A fresh program, logged in, joined to the game from the lobby and seated.</summary>
		public static void Join(int gameId, string scene)
		{
			Harness.StartToLobby();
			Harness.JoinGame(gameId, 1, scene);
		}

		public static double Money { get { return cs_player_self_data.getInstance.full_show_info.money; } }
	}

	/// <summary>5-card video poker, joined once for the class.</summary>
	public class CardGameFivePokerFixture
	{
		public CardGameFivePokerFixture()
		{
			// the lobby's fivepoker tile (lobby.xml's eighth) opens 5-poker
			Harness.StartToLobby();
			LobbyTests.OpenTile(8);
			Assert.True(Harness.Until(() => Harness.Scene == "_InGame5Poker", 6000), "5-poker, now " + Harness.Scene);
			Assert.True(Harness.Until(() => cs_main.getInstance.getCs5Poker.isSitDown && cs_5Poker_main.getInstance != null), "seated");
		}
	}

	public class CardGameFivePokerTests : IClassFixture<CardGameFivePokerFixture>
	{
		const string MENU = "UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_5Poker_menu(Clone)/";

		static cs_5Poker_main Main { get { return cs_5Poker_main.getInstance; } }

		static GameObject Card(int i, int ui = 0) { return GameObject.Find(MENU + "Parent_" + ui + "/Card_" + i); }

		/// <summary>Back at the bet step: a hand left at its result is taken (the start button ends it).</summary>
		internal static void ToBetStep()
		{
			// a hand just dealt comes to its result first
			Harness.Until(() => Main.m_GameState == cs_5Poker_main.gameState.BETORSTART || Main.m_GameState == cs_5Poker_main.gameState.GAMBLEORWIN, 300);
			for (int i = 0; i < 3 && Main.m_GameState == cs_5Poker_main.gameState.GAMBLEORWIN; i++)
			{
				// a hand without a win ends by itself
				if (Harness.Until(() => Main.m_GameState != cs_5Poker_main.gameState.GAMBLEORWIN, 300))
					break;
				Harness.Click("Button_Start");
				Harness.Until(() => Main.m_GameState != cs_5Poker_main.gameState.GAMBLEORWIN, 300);
			}
			Assert.True(Harness.Until(() => Main.m_GameState == cs_5Poker_main.gameState.BETORSTART && Main.IsProcessAni), "bet step, now " + Main.m_GameState);
			EngineHost.RunFrames(200);
		}

		/// <summary>Starts a hand and deals it as it stands; answers the cards dealt.</summary>
		internal static int[] PlayHand()
		{
			Harness.Click("Button_Start");
			Assert.True(Harness.Until(() => Main.m_GameState == cs_5Poker_main.gameState.PEEPORDEAL), "hand begun");
			Harness.Until(() => Main.IsProcessAni && Main.TotalTurn > 0, 600);
			EngineHost.RunFrames(200);
			int[] cards = null;
			Harness.Click("Button_Start");
			Assert.True(Harness.Until(() => (cards = Main.cardData).All(c => c != 0)), "cards dealt");
			return cards.ToArray();
		}

		// Job: 5-card video poker hand
		[Fact]
		public void FivePokerHand()
		{
			ToBetStep();
			// the bet steps through the table's bets, one a press
			int[] bets = Enumerable.Range(0, 3).Select(_ => { Harness.Click("Button_Bet"); return cs_main.getInstance.getCs5Poker.BetData.BetNow; }).ToArray();
			Assert.Equal(new[] { 100, 500, 1000 }, bets.OrderBy(b => b));
			double before = CardGames.Money;
			int bet = cs_main.getInstance.getCs5Poker.BetData.BetNow;
			int mark = Harness.Mark();

			Harness.Click("Button_Start");
			Assert.True(Harness.Until(() => Main.m_GameState == cs_5Poker_main.gameState.PEEPORDEAL), "hand begun");
			Assert.Equal((uint)bet, Assert.Single(CardGames.GameSent(9, 4, mark)).ReadUInt());
			Assert.True(Harness.Until(() => CardGames.Money == before - bet), "bet taken");
			Assert.Equal(3, Main.TotalTurn);
			Harness.Until(() => Main.IsProcessAni, 600);
			EngineHost.RunFrames(200);

			// the first card is peeked, then changed
			Harness.Click(Card(0));
			Assert.True(Harness.Until(() => Main.cardData[0] != 0), "card peeked");
			Assert.Equal(0, Assert.Single(CardGames.GameSent(9, 5, mark)).ReadByte());
			int peeked = Main.cardData[0];
			Assert.Equal(new[] { 0, 0, 0, 0 }, Main.cardData.Skip(1).ToArray());
			EngineHost.RunFrames(200);
			Harness.Click(Card(0));
			Assert.True(Harness.Until(() => Main.cardData[0] != peeked), "card changed");
			Assert.Equal(0, Assert.Single(CardGames.GameSent(9, 6, mark)).ReadByte());
			int changed = Main.cardData[0];
			EngineHost.RunFrames(200);

			int[] cards = null;
			GameServer.FivePoker.NextBonus = false;    // no bonus game after this hand
			Harness.Click("Button_Start");
			Assert.True(Harness.Until(() => (cards = Main.cardData.ToArray()).All(c => c != 0)), "cards dealt");
			Assert.Equal(changed, Assert.Single(CardGames.GameSent(9, 7, mark)).ReadByte());
			Assert.Equal(changed, cards[0]);
			Assert.Equal(5, cards.Distinct().Count());

			// the hand's result: its win paid when the hand is taken
			int rank = GameServer.FivePoker.Rank(cards);
			Assert.True(Harness.Until(() => Main.m_GameState == cs_5Poker_main.gameState.GAMBLEORWIN), "result shown");
			Assert.Equal(rank != GameServer.FivePoker.NO_HAND && rank != GameServer.FivePoker.ROYAL_FLUSH, Main.isReward);
			ToBetStep();
			Assert.Equal(before - bet + bet * GameServer.FivePoker.PAYS[rank], CardGames.Money);
		}

		// Job: 5-card video poker hand
		[Fact]
		public void FivePokerNextHandStartsOnceTheBetTitleHasPlayed()
		{
			int mark = Harness.Mark();

			for (int hand = 1; hand <= 2; hand++)
			{
				ToBetStep();
				GameServer.FivePoker.NextBonus = false;    // no bonus game after the hand
				PlayHand();
			}

			Assert.Equal(2, CardGames.GameSent(9, 4, mark).Length);
		}

		// Job: Shared tables
		[Fact]
		public void AtASharedTableEachSeesTheOtherAndItsHand()
		{
			ToBetStep();
			cs_player_self_data me = cs_player_self_data.getInstance;
			cs_5Poker_control poker = cs_main.getInstance.getCs5Poker;
			using (OtherPlayer pal = new OtherPlayer("pal001"))
			{
				// pal001 joins the tile's table (bet 1) and sits; the others' hands come to it by net id (u32, 5 cards)
				pal.Send(GameServer.Cmd.StartPlaying);
				pal.Send(GameServer.Cmd.ClientAction, (short)GameServer.Act.JoinGameByArea, GameServer.FivePoker.GAME << 16 | 0x1000 | 1, 0);
				pal.Send(GameServer.Cmd.GameCtrlHead, (byte)GameServer.FivePoker.GAME, (short)GameServer.FivePoker.CMD_REQ_INIT_INFO);
				pal.Send(GameServer.Cmd.GameCtrlHead, (byte)GameServer.FivePoker.GAME, (short)GameServer.FivePoker.CMD_REQ_SIT_DOWN, (byte)0);
				System.Func<int, uint, GameServer.Request> told = (prt, id) => pal.Got(GameServer.Msg.GameCtrlHead).LastOrDefault(r => r.ReadByte() == GameServer.FivePoker.GAME && r.ReadShort() == prt && (id == 0 || r.ReadUInt() == id));
				System.Func<uint, int[]> hand = id => { GameServer.Request r = told(GameServer.FivePoker.PRT_RES_DEAL, id); return r == null ? null : Enumerable.Range(0, 5).Select(_ => r.ReadByte()).ToArray(); };

				// the program shows pal001 at a seat of its own, with its coins
				int ui = -1;
				Assert.True(Harness.Until(() => told(GameServer.FivePoker.PRT_RES_SIT_DOWN, 0) != null && (ui = poker.getUIIdFromSeatID(poker.getSeatIdFromNetId(pal.NetId))) > 0
					&& SocialWorld.Obj(Main.get5PokerOtherMeau, "info_" + (ui - 1) + "/label_gold_num").GetComponent<UILabel>().text == GMethod.conversionCash(GameServer.Coins.Of(Harness.Server, "pal001"), 0)), "pal001 shown");
				// pal001 was told the program's seat (u8 layout, 5 seats × (u32 net id, 5 cards, u8, u8))
				GameServer.Request info = told(GameServer.FivePoker.PRT_RES_INIT_INFO, 0);
				info.ReadByte();
				Assert.Equal(me.net_id, Enumerable.Range(0, 5).Select(_ => { uint id = info.ReadUInt(); for (int i = 0; i < 7; i++) info.ReadByte(); return id; }).ElementAt(me.SeatID));

				// pal001's hand turns at its seat
				pal.Send(GameServer.Cmd.GameCtrlHead, (byte)GameServer.FivePoker.GAME, (short)GameServer.FivePoker.CMD_REQ_BEGIN, 100, (byte)0);
				pal.Send(GameServer.Cmd.GameCtrlHead, (byte)GameServer.FivePoker.GAME, (short)GameServer.FivePoker.CMD_REQ_DEAL);
				Assert.True(Harness.Until(() => hand(pal.NetId) != null && hand(pal.NetId).SequenceEqual(poker.get5PokerCardData[ui])
					&& Enumerable.Range(0, 5).All(i => Card(i, ui).transform.Find("cardBack").GetComponent<UISprite>().spriteName == "vpk_poker_bg")), "pal001's hand shown");

				// the program's hand reaches pal001
				GameServer.FivePoker.NextBonus = false;    // no bonus game after the hand
				int[] cards = PlayHand();
				Assert.True(Harness.Until(() => hand(me.net_id) != null && hand(me.net_id).SequenceEqual(cards)), "pal001 told the hand");
			}
			ToBetStep();
		}

		// Job: 5-poker gamble & bonus
		[Fact]
		public void FivePokerGamble()
		{
			ToBetStep();
			// hands are played until one wins something to gamble
			int[] cards = null;
			for (int i = 0; i < 40 && !Main.isReward; i++)
			{
				GameServer.FivePoker.NextBonus = false;    // no bonus game after the hand
				cards = PlayHand();
				Harness.Until(() => Main.m_GameState == cs_5Poker_main.gameState.GAMBLEORWIN, 300);
				if (!Main.isReward)
					ToBetStep();
			}
			Assert.True(Main.isReward, "a winning hand");
			EngineHost.RunFrames(400);
			double before = CardGames.Money;
			double win = cs_main.getInstance.getCs5Poker.BetData.BetNow * GameServer.FivePoker.PAYS[GameServer.FivePoker.Rank(cards)];
			Assert.Equal(GMethod.conversionCashPoint(win, 3, ","), GameObject.Find(MENU + "Title_win_num").GetComponent<UILabel>().text);    // the win shown
			int mark = Harness.Mark();

			Harness.Click(MENU + "Button_AI");
			Assert.True(Harness.Until(() => CardGames.GameSent(9, 10, mark).Length == 1), "gamble asked");
			Assert.True(Harness.Until(() => GameObject.Find("Button_Bigger") != null), "gamble screen");
			EngineHost.RunFrames(100);
			Harness.Click("Button_Bigger");
			GameServer.Request select = null;
			Assert.True(Harness.Until(() => (select = CardGames.GameSent(9, 11, mark).SingleOrDefault()) != null), "chosen");
			Assert.Equal(1, select.ReadByte());
			EngineHost.RunFrames(600);

			if (Main.m_GameState == cs_5Poker_main.gameState.BETORSTART)
			{
				// lost: the win is gone, the hand over
				Assert.Equal(before, CardGames.Money);
			}
			else
			{
				// won: the doubled bank is taken
				Harness.Click("button_collect");
				Assert.True(Harness.Until(() => CardGames.GameSent(9, 12, mark).Length == 1), "collected");
				Assert.True(Harness.Until(() => CardGames.Money == before + win * 2), "doubled win paid");
			}
		}
	}

	/// <summary>The 5-poker bonus game, at a table of its own.</summary>
	public class CardGameFivePokerBonusTests : IClassFixture<CardGameFivePokerFixture>
	{
		// Job: 5-poker gamble & bonus
		[Fact]
		public void FivePokerBonusGamePlaysToItsPayAndTheTableGoesOn()
		{
			cs_5Poker_main main = cs_5Poker_main.getInstance;
			CardGameFivePokerTests.ToBetStep();
			int bet = cs_main.getInstance.getCs5Poker.BetData.BetNow;
			double before = CardGames.Money;
			int[] cards = null;
			// hands are played until one ranks; the server's next draw brings the bonus with it
			for (int i = 0; i < 40 && !cs_main.getInstance.getCs5Poker.isInBonus; i++)
			{
				before = CardGames.Money;
				GameServer.FivePoker.NextBonus = true;
				cards = CardGameFivePokerTests.PlayHand();
				Harness.Until(() => main.m_GameState == cs_5Poker_main.gameState.GAMBLEORWIN, 300);
				if (!cs_main.getInstance.getCs5Poker.isInBonus)
					CardGameFivePokerTests.ToBetStep();
			}
			GameServer.FivePoker.NextBonus = null;
			Assert.True(cs_main.getInstance.getCs5Poker.isInBonus, "the bonus game");
			int mark = Harness.Mark();

			// the banners play, the bonus opens on its start screen
			GameObject info = null;
			Assert.True(Harness.Until(() => CardGames.GameSent(9, 8, mark).Length == 1 && (info = GameObject.Find("panel_bonusGame_info(Clone)")) != null && info.activeInHierarchy), "the bonus game's start screen");
			Assert.Equal(3, CardGames.GameSent(9, 13, mark).Single().ReadByte());     // the hand's show ended first
			GameObject button = info.transform.Find("ButtonAnchor/Button").gameObject;
			Harness.Until(() => false, 60);     // the screen's drop-in
			Harness.Click(button);              // start
			// each roll the button offers, until the dice are spent and the end screen shows
			BoxCollider roll = Object.FindObjectOfType<cs_BonusGame5Poker>().transform.Find("vpk_bonus_bg/vpk_btn_bonus").GetComponent<BoxCollider>();
			int rolls;
			for (rolls = 0; rolls < 8 && Harness.Until(() => roll.enabled || info.activeInHierarchy, 3000) && !info.activeInHierarchy; rolls++)
				Harness.Click(roll.gameObject);
			Assert.True(info.activeInHierarchy && rolls >= 2, "the end screen, after " + rolls + " rolls");
			Harness.Until(() => false, 60);
			Harness.Click(button);              // close: the bonus collected

			Assert.True(Harness.Until(() => CardGames.GameSent(9, 9, mark).Length == 1 && main.m_GameState == cs_5Poker_main.gameState.BETORSTART
				&& !cs_main.getInstance.getCs5Poker.isInBonus && !info.activeInHierarchy), "collected, back at the table");
			double prize = Assert.Single(CardGames.GameSent(9, 9, mark)).ReadDouble();
			Assert.True(prize >= bet * GameServer.FivePoker.BONUS_MULTIPLE_MIN && prize <= bet * GameServer.FivePoker.BONUS_MULTIPLE_MAX, "prize " + prize);
			Assert.EndsWith(" x " + bet.ToString("#,0") + " = " + prize.ToString("#,0"), info.GetComponentsInChildren<UILabel>(true).First(l => l.name == "NumLabel").text);
			Assert.True(Harness.Until(() => CardGames.Money == before - bet + bet * GameServer.FivePoker.PAYS[GameServer.FivePoker.Rank(cards)] + prize), "the hand's win and the bonus paid");
			// the table goes on
			CardGameFivePokerTests.ToBetStep();
			GameServer.FivePoker.NextBonus = false;
			CardGameFivePokerTests.PlayHand();
		}
	}

	/// <summary>Blackjack, joined once for the class.</summary>
	public class CardGameBlackjackFixture
	{
		public CardGameBlackjackFixture()
		{
			Harness.StartToLobbyAs("club001");     // level 15: every room open, for a second table
			Harness.JoinGame(cs_blackjack_control.GAME_ID, 1, "_InGameBlackjack");
			Assert.True(Harness.Until(() => cs_blackjack_main.getInstance != null && cs_blackjack_main.getInstance.getIsSelfSeat(0)), "seated");
		}
	}

	public class CardGameBlackjackTests : IClassFixture<CardGameBlackjackFixture>
	{
		static cs_blackjack_main Main { get { return cs_blackjack_main.getInstance; } }

		/// <summary>Ends a hand left in play (stand), back at the bets.</summary>
		static void ToBets()
		{
			if (GameObject.Find("btn_stand") != null)
				Harness.Click("btn_stand");
			Assert.True(Harness.Until(() => GameObject.Find("btn_bethere_0") != null && GameObject.Find("btn_stand") == null), "bets open");
			EngineHost.RunFrames(100);
		}

		// Job: Blackjack: sit, bet, deal
		[Fact]
		public void BlackjackSitBetDeal()
		{
			BetAndDeal();

			// leaving for the room list, a second table (room 2) seats and deals as the first does
			Harness.Click("button_back");
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null && cs_lobby_main.getInstance.getNguiSelectTable2.panelGameObj.activeSelf, 6000), "room list, now " + Harness.Scene);
			EngineHost.RunFrames(1);
			Harness.Click("Button_LobbyRoom2");
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameBlackjack" && Main != null && Main.getIsSelfSeat(0), 6000), "seated at the second table, now " + Harness.Scene);
			Assert.Equal(100000, Main.gameInfo.maxBet);
			BetAndDeal();
		}

		static void BetAndDeal()
		{
			ToBets();
			double before = CardGames.Money;
			int mark = Harness.Mark();

			Harness.Click("btn_bethere_0");
			Assert.True(Harness.Until(() => GameObject.Find("btn_deal_bet") != null), "bet on the table");
			GameServer.Request bet = Assert.Single(CardGames.GameSent(4, 1, mark));
			Assert.Equal(GameServer.Blackjack.ACT_BET, bet.ReadShort());
			Assert.Equal(0, bet.ReadInt());
			int value = bet.ReadInt();
			Assert.True(value > 0);
			Assert.True(Harness.Until(() => CardGames.Money == before - value), "bet taken");

			mark = Harness.Mark();
			Harness.Click("btn_deal_bet");
			Assert.True(Harness.Until(() => GameObject.Find("btn_stand") != null), "cards dealt, the seat's turn");
			GameServer.Request deal = Assert.Single(CardGames.GameSent(4, 1, mark));
			Assert.Equal(GameServer.Blackjack.ACT_READY_TO_DEAL, deal.ReadShort());
			Assert.Equal(0, Main.targetSeatID);
		}

		// Job: Blackjack: hit/stand/split/double/surrender/insurance, rebet
		[Fact]
		public void BlackjackStandAndRebet()
		{
			ToBets();
			Harness.Click("btn_bethere_0");
			Assert.True(Harness.Until(() => GameObject.Find("btn_deal_bet") != null), "bet on the table");
			Harness.Click("btn_deal_bet");
			Assert.True(Harness.Until(() => GameObject.Find("btn_stand") != null), "the seat's turn");
			ScoresShowTheNewHand();
			double staked = CardGames.Money;
			int mark = Harness.Mark();

			Harness.Click("btn_stand");
			Assert.True(Harness.Until(() => GameObject.Find("btn_rebet") != null && GameObject.Find("btn_stand") == null), "hand settled");
			GameServer.Request stand = CardGames.GameSent(4, 1, mark).First();
			Assert.Equal(GameServer.Blackjack.ACT_RESPONSE, stand.ReadShort());
			Assert.Equal(0, stand.ReadInt());
			Assert.Equal(2, stand.ReadInt());
			Assert.True(Harness.Until(() => CardGames.Money != staked || Main.getRebetTotal() > 0), "settled");
			double settled = CardGames.Money;
			double last = Main.getRebetTotal();
			Assert.True(last > 0);

			mark = Harness.Mark();
			Harness.Click("btn_rebet");
			Assert.True(Harness.Until(() => CardGames.Money == settled - last), "the last bet again");
			GameServer.Request rebet = Assert.Single(Harness.Sent(18, mark).Select(r => new GameServer.Request(r.Payload))
				.Where(r => r.ReadByte() == 4 && r.ReadShort() == GameServer.Blackjack.CMD_REBET));
			Assert.Equal(last, rebet.ReadDouble());
			Assert.Equal(last, rebet.ReadDouble());
			Assert.True(Harness.Until(() => GameObject.Find("btn_stand") != null), "dealt again");
			ScoresShowTheNewHand();
		}

		/// <summary>The dealt cards land: the scores are the new hand's own, the seat's two cards and the banker's face-up card.</summary>
		static void ScoresShowTheNewHand()
		{
			System.Collections.Generic.List<int>[] hands = GameServer.Blackjack.LastHands;
			Assert.True(Harness.Until(() => ScoreLabel("poker_0") == ScoreText(hands[0]) && ScoreLabel("Banker") == ScoreText(hands[5].Take(1))),
				ScoreLabel("poker_0") + " for " + ScoreText(hands[0]) + ", banker " + ScoreLabel("Banker") + " for " + ScoreText(hands[5].Take(1)));
		}

		static string ScoreLabel(string pile) { return GameObject.Find("poker").transform.Find(pile + "/chipsNum_1/label").GetComponent<UILabel>().text; }

		/// <summary>A hand's score as the table shows it: the hard total, with an ace also the soft one below 21, 21 alone.</summary>
		static string ScoreText(System.Collections.Generic.IEnumerable<int> cards)
		{
			int[] values = cards.Select(c => System.Math.Min((c - 1) % 13 + 1, 10)).ToArray();
			int hard = values.Sum(), soft = hard + 10;
			return hard == 21 || values.Contains(1) && soft == 21 ? "21" : values.Contains(1) && soft < 21 ? hard + "/" + soft : hard.ToString();
		}
	}

	/// <summary>Roulette, joined once for the class.</summary>
	public class CardGameRouletteFixture
	{
		public CardGameRouletteFixture()
		{
			CardGames.Join(cs_roulette_control.GAME_ID, "_InGameRoulette");
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsRc.isSitDown && cs_roulette_main.getInstance != null), "seated");
		}
	}

	public class CardGameRouletteTests : IClassFixture<CardGameRouletteFixture>
	{
		// Job: Roulette: bet & spin
		[Fact]
		public void RouletteBetAndSpin()
		{
			cs_roulette_control control = cs_main.getInstance.getCsRc;
			int[] history = control.History.ToArray();
			double before = CardGames.Money;
			int mark = Harness.Mark();

			// a straight-up bet on 1 (area 3): the touch shows the area's odds; a chip on the first dozen (area 149);
			// then the spin, fixed on 3
			const string MENU = "UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_roulette_menu(Clone)/";
			const string AREAS = MENU + "background(Clone)/Btn/_";
			GameObject area = GameObject.Find(AREAS + 3);
			UICamera.Notify(area, "OnPress", true);
			Assert.Equal("35", GameObject.Find(MENU + "_Odds_dlg/Odds_dlg/payoutNum").GetComponent<UILabel>().text);
			UICamera.Notify(area, "OnPress", false);
			Harness.Click(area);
			Harness.Click(AREAS + 149);
			GameServer.Request[] bets = null;
			Assert.True(Harness.Until(() => (bets = CardGames.GameSent(5, 3, mark)).Length == 2), "bets sent");
			Assert.Equal(new[] { 3, 149 }, bets.Select(b => b.ReadByte()).ToArray());
			uint value = bets[0].ReadUInt();
			Assert.Equal(value, bets[1].ReadUInt());
			Assert.True(Harness.Until(() => CardGames.Money == before - 2 * value), "bets taken");
			GameServer.Roulette.Next = 3;

			Harness.Click("Btn_Spin");
			Assert.True(Harness.Until(() => !control.History.SequenceEqual(history)), "wheel stopped");
			GameServer.Request spin = CardGames.GameSent(5, 2, mark).First();
			Assert.Equal(GameServer.Roulette.ACT_FINISH_BET, spin.ReadShort());
			Assert.Equal(history.Skip(1).Concat(new[] { 3 }), control.History);
			// the number loses, the dozen pays 2 to 1 and the stake back
			Assert.True(Harness.Until(() => CardGames.Money == before - 2 * value + 3 * value), "settled");
		}
	}
}

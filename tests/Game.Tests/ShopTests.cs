/*
 * Most tests here reach a paid offer through the client's own screens (the shop list, the
 * lucky-pay clock, the first-pay popup after a level-up, the coin bank, and the daily and level
 * banks), click buy, and check that exactly one order-create request went out and that the client
 * ends on message type 1. The last test opens the timed sale and follows it to the shop list
 * without buying. Each step calls Harness.Mark before acting and passes that mark to Harness.Sent
 * or RewardsTests.Actions, so only requests made after the step are counted. BuyEndsUnpaid is the
 * shared buy step. It returns the create request with its leading string already read, so callers
 * read the remaining fields in the order they were written: a short, an unsigned int, an int, then
 * the trailing strings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group D: monetization. Billing answers unpaid, so every purchase ends failed.</summary>
	public class ShopTests
	{
		/// <summary>
		/// Command id of the order-create requests; every buy click here must produce exactly one
		/// of them.
		/// </summary>
		const int CMD_MDP_CREATE = 41;

		/// <summary>The user's buy click: the order is created (its request, read past the receipt string) and billing's failure shown.</summary>
		static GameServer.Request BuyEndsUnpaid(GameObject button)
		{
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			// Taken before the click so that Assert.Single below sees only this click's orders; it
			// fails if there are none or more than one.
			int mark = Harness.Mark();
			Harness.Click(button);
			Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == 1), "purchase failed");
			GameServer.Request create = new GameServer.Request(Assert.Single(Harness.Sent(CMD_MDP_CREATE, mark)).Payload);
			// Callers continue from here with the numeric fields, reading them in the order they
			// were written.
			create.ReadString();
			return create;
		}

		// Job: Buy coins (shop)
		[Fact]
		public void BuyCoins()
		{
			RewardsTests.InLobby();
			cs_ngui_InAppPurchase shop = cs_lobby_main.getInstance.getNguiInAppPurchase;
			int mark = Harness.Mark();
			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_inAppPurchase"));
			Transform list = null;
			// list is assigned inside the lambda, so it keeps the last lookup; the wait ends only
			// once the content holds seven rows.
			Assert.True(Harness.Until(() => (list = shop.panelGameObj.transform.Find("content/iap_content/Scroll_InAppPurchase/content")) != null
				&& list.childCount == 7), "offers shown");
			// Exactly one action of this kind, with these values, is allowed between the mark and
			// now.
			Assert.Equal(new[] { (12, 0) }, RewardsTests.Actions(37, mark));
			Transform first = list.GetChild(0);
			Assert.Equal("6,500,000", first.Find("label_detailed").GetComponent<UILabel>().text);

			// the window stays after its show animation; its first pack's buy ends unpaid
			EngineHost.RunFrames(100);
			mark = Harness.Mark();
			Harness.Click(first.Find("button").gameObject);
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == 1), "purchase failed");
			Assert.Single(Harness.Sent(CMD_MDP_CREATE, mark));
			// After the failure the IAP controller holds no purchase in progress.
			Assert.Null(cs_main.getInstance.getCsIAP.BuyingPurchase);

			// closed and opened again, the offers show once more
			Harness.Click(RewardsTests.Ui(shop, "content/button_x"));
			Assert.True(Harness.Until(() => !shop.visible), "shop closed");
			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_inAppPurchase"));
			// list still refers to the content found before closing; a different first child with
			// the same count of seven shows the rows were rebuilt on reopening.
			Assert.True(Harness.Until(() => shop.visible && list.childCount == 7 && list.GetChild(0) != first), "offers shown again");
		}

		// Job: Lucky-pay / first-pay offers
		[Fact]
		public void LuckyPayOffer()
		{
			RewardsTests.InLobby();
			cs_ngui_day_reward window = RewardsTests.DayRewardTotals();
			int mark = Harness.Mark();
			Harness.Click(RewardsTests.Ui(window, "level_2/button_x"));
			// The day's collect asks for the offer; its countdown shows on the top bar's clock.
			GameObject clock = RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_clock");
			Assert.True(Harness.Until(() => clock.activeInHierarchy), "offer clock");
			// The day's collect sent one action of this kind with these values.
			Assert.Equal(new[] { (10, 0) }, RewardsTests.Actions(23, mark));

			mark = Harness.Mark();
			Harness.Click(clock);
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == 81), "lucky pay offer");
			// The clock click sends the same action again; it is counted from the new mark.
			Assert.Equal(new[] { (10, 0) }, RewardsTests.Actions(23, mark));
			cs_ngui_base offer = messages.GetNguiMessageObj();
			// One frame lets the popup finish appearing before its buy button is clicked.
			EngineHost.RunFrames(1);

			GameServer.Request create = BuyEndsUnpaid(RewardsTests.Ui(offer, "content/button_buy"));
			Assert.Equal(1, create.ReadShort());
			Assert.Equal(179u, create.ReadUInt());
			Assert.Equal(179000, create.ReadInt());
			Assert.Equal(new[] { "com.lorvonia.bunnyonline_lucky_1" }, create.Strings());
			Assert.Null(cs_main.getInstance.getCsIAP.BuyingPurchase);
		}

		// Job: Lucky-pay / first-pay offers
		[Fact]
		public void FirstPayOfferAtLevel15()
		{
			// settings.json starts climber001 at level 14
			Harness.UseAccount("climber001");
			// The finally block switches back to the default account and clears per-player
			// replies, even when an assert fails, so later tests do not start as this account.
			try
			{
				// Cleared before starting, so per-player replies left by other tests do not affect
				// this login.
				GameServer.PlayerReplies.Of(Harness.Server).Clear();
				Harness.StartToLobby();
				Harness.JoinGame(3, 1, "_InGame");
				Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
				// spins until the level-up popup of level 15 (level.xml)
				cs_g_message_manager messages = cs_main.getInstance.getCsMM;
				cs_ngui_base popup = null;
				// Stops as soon as the level-15 popup is kept, and after at most 20 spins; each
				// spin is set to a non-winning outcome.
				for (int spin = 0; popup == null && spin < 20; spin++)
				{
					Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy && !messages.isWorkMsg()), "ready to spin");
					GameServer.Slots.Next = new GameServer.Slots.Outcome();   // no win
					Harness.Click(Slot.SpinButton);
					// Waits up to 600 for a level-up popup; if none comes, the loop simply spins
					// again.
					if (Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.LEVELUP, 600))
					{
						EngineHost.RunFrames(1);
						// Popups for levels below 15 are closed so the next spin can start; only
						// the level-15 popup is kept.
						if (cs_player_self_data.getInstance.full_show_info.main_level == 15)
							popup = messages.GetNguiMessageObj();
						else
							Harness.Click(RewardsTests.Ui(messages.GetNguiMessageObj(), "tween/anchor/button_x"));
					}
				}
				// Fails when 20 spins never reached level 15.
				Assert.NotNull(popup);
				int mark = Harness.Mark();
				Harness.Click(RewardsTests.Ui(popup, "tween/anchor/button_x"));
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.FIRSTPAY_MSG), "first-pay offer");
				// Closing the level-15 popup sends one pay-event action naming the first-pay
				// event.
				Assert.Equal(new[] { (GameServer.PayOffers.PAY_EVENT_FIRST, 0) }, RewardsTests.Actions(GameServer.PayOffers.ACT_PAY_EVENT, mark));
				cs_ngui_base offer = messages.GetNguiMessageObj();
				EngineHost.RunFrames(1);

				GameServer.Request create = BuyEndsUnpaid(RewardsTests.Ui(offer, "content/button_buy"));
				// The expected id and coins are taken from the first entries of cs_purchase_def
				// rather than written as literals.
				Assert.Equal(cs_purchase_def.FIRST_ID[0], create.ReadShort());
				Assert.Equal(3u, create.ReadUInt());
				Assert.Equal(cs_purchase_def.FIRST_TOTAL_COINS[0], create.ReadInt());
				Assert.Equal(new[] { "com.lorvonia.bunnyonline.coin_first2.99" }, create.Strings());
				Assert.Null(cs_main.getInstance.getCsIAP.BuyingPurchase);

				// the offer again from the top bar's clock, closed by its cancel: the next win's popup shows, the machine
				// spins on, and in the lobby the lucky star (open since the first spin at this tournament machine) opens
				EngineHost.RunFrames(10);
				// Dismisses the purchase-failure message before the top bar's clock is clicked.
				Harness.Click(RewardsTests.Ui(messages.GetNguiMessageObj(), "button_ok"));
				Harness.Click(RewardsTests.Ui(cs_slot_main.getInstance.getNguiTopBar, "button_clock"));
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.FIRSTPAY_MSG), "first-pay offer again");
				EngineHost.RunFrames(1);
				// The path must match the object's name exactly as it is spelled.
				Harness.Click(RewardsTests.Ui(messages.GetNguiMessageObj(), "content/button_cancal"));
				Assert.True(Harness.Until(() => !messages.isWorkMsg() && Slot.SpinButton.activeInHierarchy), "offer closed");
				// A set win amount makes the next spin produce the win popup.
				GameServer.Slots.Next = new GameServer.Slots.Outcome { Win = 50000 };
				Harness.Click(Slot.SpinButton);
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.SMALL_WIN), "win popup");
				GameObject enter = RewardsTests.Ui(messages.GetNguiMessageObj(), "button_enter");
				// The enter button is waited for because it becomes active only once the win has
				// been counted.
				Assert.True(Harness.Until(() => enter.activeInHierarchy), "win counted");
				Harness.Click(enter);
				// the rate-us question follows a big win
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.TOTO1_OK_CANCEL), "rate us");
				EngineHost.RunFrames(10);
				Harness.Click(RewardsTests.Ui(messages.GetNguiMessageObj(), "button_no"));
				Slot.LosingSpin(3, Slot.SpinButton);
				Harness.Click("button_back");
				// && stops at a null lobby instance, so its top bar is not read before the lobby
				// exists.
				Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null
					&& RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "label_luckystar_time").activeSelf), "lobby's lucky star icon");
				Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_level"));
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.MAIN_TOURNAMENT_LUCKY), "lucky star");
			}
			finally
			{
				Harness.UseAccount("guest001");
				GameServer.PlayerReplies.Of(Harness.Server).Clear();
			}
		}

		// Job: Break piggy bank (coin bank)
		[Fact]
		public void BreakCoinBank()
		{
			RewardsTests.InLobby();
			GameObject icon = RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_coinback");
			Assert.True(icon.activeInHierarchy, "coin bank icon");
			int mark = Harness.Mark();
			Harness.Click(icon);
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			GameObject panel = null;
			// The panel is looked up by its instantiated clone name and must also be active.
			Assert.True(Harness.Until(() => (panel = GameObject.Find("panel_coinBank(Clone)")) != null && panel.activeInHierarchy), "coin bank shown");
			Assert.Equal(new[] { (0, 0) }, RewardsTests.Actions(45, mark));
			GameObject enter = panel.transform.Find("ScaleTarget/button_enter").gameObject;
			Assert.True(Harness.Until(() => enter.activeInHierarchy), "bank opened");

			Harness.Click(enter);
			// Message type 0 is the break confirmation, whose OK button is the buy click.
			Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == 0), "break asked");
			cs_ngui_base ask = messages.GetNguiMessageObj();
			EngineHost.RunFrames(1);
			GameServer.Request create = BuyEndsUnpaid(RewardsTests.Ui(ask, "button_ok"));
			Assert.Equal(1, create.ReadShort());
			Assert.Equal(249u, create.ReadUInt());
			// The int is read only to reach the strings; its value is not checked here.
			create.ReadInt();
			Assert.Equal(new[] { "com.lorvonia.bunnyonline_coinbank_1" }, create.Strings());
		}

		// Job: Daily bank / level bank (fund)
		[Fact]
		public void DailyAndLevelBanksOpenWithTheServersPriceAndEndUnpaid()
		{
			RewardsTests.InLobby();
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			// Parallel arrays indexed by bank: index 0 is the daily bank and index 1 the level
			// bank, with matching window, activity, server prices and product.
			cs_ngui_base[] banks = { cs_lobby_main.getInstance.getNguiDailyBank, cs_lobby_main.getInstance.getNguiLevelBank };
			int[] acts = { DefBillboard.ACTIVITY_DAILY_BANK, DefBillboard.LEVEL_BANK };
			int[][] prices = { GameServer.PayOffers.DAILYBANK_PRICES, GameServer.PayOffers.LEVELBANK_PRICES };
			string[] products = { "com.lorvonia.bunnyonline_dailybank_1", "com.lorvonia.bunnyonline_levelbank_1" };
			for (int bank = 0; bank < 2; bank++)
			{
				// Each pass waits for no open message, since the previous pass ends by dismissing
				// the failure.
				Assert.True(Harness.Until(() => !messages.isWorkMsg()), "no message");
				int mark = Harness.Mark();
				RewardsTests.ClickActivity(acts[bank]);
				cs_ngui_base window = banks[bank];
				Assert.True(Harness.Until(() => window.visible), "bank " + bank + " shown");
				// The bank index itself is the first value in both the data action and the payment
				// action.
				Assert.Equal(new[] { (bank, 0) }, RewardsTests.Actions(GameServer.PayOffers.ACT_GET_OPENBANK_DATA, mark));
				Assert.Equal(new[] { (bank, 0) }, RewardsTests.Actions(GameServer.PayOffers.ACT_BANK_PAYMENT, mark));
				// Only the daily bank's countdown is checked, against the server's offer seconds
				// formatted as days.
				if (bank == 0)
					Assert.Equal(GMethod.getTimeFromSecWithDay(GameServer.Rewards.OFFER_SEC), RewardsTests.Text(window, "content/label_time"));
				EngineHost.RunFrames(1);

				GameServer.Request create = BuyEndsUnpaid(RewardsTests.Ui(window, "content/button_buy"));
				// By the time the failure shows, the buy has already hidden the bank window.
				Assert.False(window.visible);
				create.ReadShort();
				// The order's price must equal the first of the server's prices for this bank.
				Assert.Equal((uint)prices[bank][0], create.ReadUInt());
				create.ReadInt();
				Assert.Equal(new[] { products[bank] }, create.Strings());
				cs_ngui_base failed = messages.GetNguiMessageObj();
				EngineHost.RunFrames(1);
				// Closes the failure so the next bank starts with no message open.
				Harness.Click(RewardsTests.Ui(failed, "button_ok"));
			}
		}

		// Job: VIP limited-time offer
		[Fact]
		public void VipLimitedTimeOffer()
		{
			// The mark returned by InLobby lets the sale check sent during startup be counted.
			int start = RewardsTests.InLobby();
			// the lobby's offer icon (activity.xml's timed offer) asks the sale; its VIP data answers
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.count == 1), "sale data");
			Assert.Equal(new[] { (GameServer.TimedOffer.SALE_STREAK_ID, -1) }, RewardsTests.Actions(GameServer.TimedOffer.ACT_CHECK_ACCUMULATED_COIN, start));
			// Several objects are named button_table, so the icon is chosen by its sprite; the
			// true argument includes inactive children in the search.
			GameObject icon = GameObject.Find("UILayer_Root").GetComponentsInChildren<Transform>(true)
				.First(t => t.name == "button_table" && t.Find("sprite01").GetComponent<UISprite>().spriteName == "activity_3_01").gameObject;
			Harness.Click(icon);
			cs_ngui_activity_timed_offer offer = cs_lobby_main.getInstance.getNguiActivityTimedOffer;
			Assert.True(Harness.Until(() => offer.visible && RewardsTests.Ui(offer, "content_panel").activeSelf), "offer shown");
			EngineHost.RunFrames(1);
			Assert.True(cs_player_self_data.getInstance.eventActive, "sale on");
			// Exactly one countdown is expected, equal to the server's offer seconds.
			Assert.Equal(new[] { GameServer.TimedOffer.OFFER_SEC }, cs_player_self_data.getInstance.leftTime);

			int mark = Harness.Mark();
			// ClickRow runs a frame before clicking, so the row's button is ready when clicked.
			SocialWorld.ClickRow(RewardsTests.Ui(offer, "content_panel/page_1/button_go").transform);
			// the offer closes and asks the store's offers
			cs_ngui_InAppPurchase shop = cs_lobby_main.getInstance.getNguiInAppPurchase;
			Transform list = null;
			Assert.True(Harness.Until(() => (list = shop.panelGameObj.transform.Find("content/iap_content/Scroll_InAppPurchase/content")) != null
				&& list.childCount == GameServer.Rewards.GENERAL_PRICES.Length), "offers shown");
			// Following the offer sends the same action with the same values as opening the shop
			// from the top bar.
			Assert.Equal(new[] { (12, 0) }, RewardsTests.Actions(GameServer.Rewards.ACT_PAYMENT, mark));
			Assert.False(offer.visible);
		}
	}
}

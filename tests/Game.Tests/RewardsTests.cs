/*
 * Drives the game client from a fresh start to the lobby and works each reward screen as a user
 * would, checking both the labels shown and the requests the client sent to the test server.
 * Harness.Mark takes a place in the record of sent requests, and Actions and Harness.Sent read
 * only what came after it, so each test marks just before the step whose traffic it checks. Ui,
 * Text, Press and Message find and press objects by their path in the scene. Tests that change the
 * account, the launch URL or the server's stored account state put it back in a finally block, so
 * later starts log in as the default user.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group C: rewards and retention, from the lobby.</summary>
	public class RewardsTests
	{
		/// <summary>
		/// Command codes of sent requests: the action command's payloads are what Actions decodes,
		/// the gift command shows a reward was collected, and the rank board command carries the
		/// board query.
		/// </summary>
		const int CMD_ACTION = 6;
		const int CMD_GIFT = 26;
		const int CMD_DAILY_BOARD_GET_INFO = 141;

		/// <summary>The client actions (i16 type, i32 a, i32 b) of one type sent since the mark, as (a, b).</summary>
		internal static (int a, int b)[] Actions(int type, int mark = 0)
		{
			// Each payload is read in its wire order, a short then two ints, before filtering by
			// type; e.g. a payload of type 2 with a 0 and b 0 gives (0, 0) for Actions(2), while
			// one of type 3 is dropped.
			return Harness.Sent(CMD_ACTION, mark).Select(r => new GameServer.Request(r.Payload))
				.Select(r => (t: r.ReadShort(), a: r.ReadInt(), b: r.ReadInt()))
				.Where(x => x.t == type).Select(x => (x.a, x.b)).ToArray();
		}

		/// <summary>The object at the path under a screen's panel.</summary>
		internal static GameObject Ui(cs_ngui_base screen, string path)
		{
			// Transform.Find takes a slash path and finds inactive children too, which lets tests
			// check the activeSelf of hidden parts; a wrong path gives null and .gameObject then
			// throws.
			return screen.panelGameObj.transform.Find(path).gameObject;
		}

		internal static string Text(cs_ngui_base screen, string path)
		{
			// Fails with a null reference if the object at the path has no UILabel.
			return Ui(screen, path).GetComponent<UILabel>().text;
		}

		/// <summary>The user's press on an object, as NGUI delivers it.</summary>
		internal static void Press(GameObject go)
		{
			// NGUI sends a press as a down then an up; handlers that act on release need both, in
			// this order.
			UICamera.Notify(go, "OnPress", true);
			UICamera.Notify(go, "OnPress", false);
		}

		/// <summary>The day reward window as it opens at the lobby, its four cards turned to show the totals.</summary>
		internal static cs_ngui_day_reward DayRewardTotals()
		{
			// Waits for the window, gives it one frame to finish its setup, then turns all four
			// cards; the totals page appears only after that.
			cs_ngui_day_reward window = cs_lobby_main.getInstance.getNguiDayReward;
			Assert.True(Harness.Until(() => window.visible), "day reward window");
			EngineHost.RunFrames(1);
			for (int i = 0; i < 4; i++)
				Press(Ui(window, "level_1/button_item_" + i));
			Assert.True(Harness.Until(() => Ui(window, "level_2").activeSelf), "totals shown");
			return window;
		}

		/// <summary>Starts the program afresh and runs it to the lobby; returns the mark before the start.</summary>
		internal static int InLobby()
		{
			// The mark comes before the start so the caller can check the traffic of the login
			// itself.
			int mark = Harness.Mark();
			Harness.StartToLobby();
			return mark;
		}

		/// <summary>The shown message box made from the named prefab, or null.</summary>
		static GameObject Message(string prefab)
		{
			// Only active boxes count, and the name is matched by prefix so an instance whose name
			// has a suffix still matches; the first match wins.
			foreach (Transform t in GameObject.Find("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor").transform)
				if (t.name.StartsWith(prefab) && t.gameObject.activeInHierarchy)
					return t.gameObject;
			return null;
		}

		/// <summary>The lobby's timed activity button that wears the icon (activity.xml lobby_icon).</summary>
		static GameObject ActivityButton(string icon)
		{
			// Inactive sprites are searched too; the button is the parent of its sprite01 icon,
			// and First throws if no icon matches.
			return cs_lobby_main.getInstance.getNguiSelectTable.panelGameObj.GetComponentsInChildren<UISprite>(true)
				.First(sp => sp.name == "sprite01" && sp.spriteName == icon + "_01").transform.parent.gameObject;
		}

		/// <summary>The user's click on a lobby activity button (act_ID, cs_ngui_select_table).</summary>
		internal static void ClickActivity(int id)
		{
			// GameObject.Find sees only active objects, so the button must already be shown in the
			// lobby.
			GameObject act = GameObject.Find("act_" + id);
			Assert.True(act != null, "act_" + id);
			Harness.Click(act.transform.Find("button_table").gameObject);
		}

		// Job: Daily login reward (day bonus)
		[Fact]
		public void DailyLoginReward()
		{
			// Marked before the start, so the day reward query sent during login is counted.
			int start = InLobby();
			cs_ngui_day_reward window = cs_lobby_main.getInstance.getNguiDayReward;
			Assert.True(Harness.Until(() => window.visible), "day reward window");
			EngineHost.RunFrames(1);
			// Exactly one type-2 action with (0, 0) is sent from login to the window opening.
			Assert.Equal(new[] { (0, 0) }, Actions(2, start));

			for (int i = 0; i < 4; i++)
				Press(Ui(window, "level_1/button_item_" + i));
			// Read right after the presses, while the first page is still there.
			Assert.Equal("x 1", Text(window, "level_1/label_day"));
			Assert.True(Harness.Until(() => Ui(window, "level_2").activeSelf), "totals shown");
			Assert.Equal("x1", Text(window, "level_2/object_days/label_score"));
			Assert.Equal("5K", Text(window, "level_2/object_days/label_info"));
			Assert.Equal("$ 5,000", Text(window, "level_2/Label_today_num"));
			// The page's total is the day's 5,000 plus VIP 1's 500: 5,500.
			Assert.Equal("$ 500", Text(window, "level_2/Label_vip_num"));       // VIP 1's tenth (vipfactor.xml)
			Assert.Equal("$ 5,500", Text(window, "level_2/Label_total_num"));

			int mark = Harness.Mark();
			double before = cs_player_self_data.getInstance.full_show_info.money;
			Harness.Click(Ui(window, "level_2/button_x"));
			// The gift request shows the collect went out; the money is then waited for, since it
			// changes only on the server's reply.
			Assert.True(Harness.Until(() => Harness.Sent(CMD_GIFT, mark).Length > 0), "collected");
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + 5500), "the total paid");
			// The collect sends a second type-2 (0, 0) action, and only one.
			Assert.Equal(new[] { (0, 0) }, Actions(2, mark));
			Assert.True(window.beDestroyed);
		}

		// Job: FB "like" bonus
		[Fact]
		public void FacebookLikeBonus()
		{
			// The server forgets the account in finally, so the like does not carry into later
			// tests.
			try
			{
				InLobby();
				cs_ngui_day_reward window = DayRewardTotals();
				GameObject like = Ui(window, "level_2/button_like");
				Assert.True(like.activeSelf);

				int mark = Harness.Mark();
				Press(like);
				// Waits for the type-3 action, then checks it was sent once, as (1, 0).
				Assert.True(Harness.Until(() => Actions(3, mark).Length > 0), "like sent");
				Assert.Equal(new[] { (1, 0) }, Actions(3, mark));
				Assert.False(like.activeSelf);
				// The like raises a message of the fan-like kind in the message manager.
				Assert.True(cs_main.getInstance.getCsMM.isWorkMsg());
				Assert.Equal((int)MessageListType.SYSTEM_FBLIKE, cs_main.getInstance.getCsMM.GetMsgType());

				// the collect pays the total the page shows: the like pressed on it adds nothing this time
				double before = cs_player_self_data.getInstance.full_show_info.money;
				// "$ 5,500" trimmed of '$' and spaces gives "5,500", and without commas 5500.
				long total = long.Parse(Text(window, "level_2/Label_total_num").Trim('$', ' ').Replace(",", ""));
				Harness.Click(Ui(window, "level_2/button_x"));
				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + total), "page's total paid");

				// the next login's day reward shows the fan bonus, and no like button
				InLobby();
				// A fresh start gives a new login, whose totals page shows the fan bonus line.
				window = DayRewardTotals();
				Assert.False(Ui(window, "level_2/button_like").activeSelf);
				Assert.Equal("$ 1,000", Text(window, "level_2/Label_like_num"));
			}
			finally { GameServer.Account.Forget(Harness.Server, "guest001"); }
		}

		// Job: Daily login calendar / wheel
		[Fact]
		public void DailyLoginWheel()
		{
			InLobby();
			cs_ngui_dailylogin window = cs_lobby_main.getInstance.getNguiDailyLogin;
			// The activity must be on before its lobby button is clicked.
			Assert.True(Harness.Until(() => window.IsOpen), "daily login on");
			int mark = Harness.Mark();
			ClickActivity(DefBillboard.ACTIVITY_DAILY_LOGIN);
			Assert.True(Harness.Until(() => window.visible), "daily login window");
			EngineHost.RunFrames(1);
			// Opening the window sends a type-98 (0, 0) action among others.
			Assert.Contains((0, 0), Actions(98, mark));
			Assert.Equal("1K", Text(window, "date/day1/label_reward"));
			// Slots 1 to 8 are named Free_Wheel_01 to Free_Wheel_08.
			string[] slots = Enumerable.Range(1, 8).Select(i => Text(window, "panel_circle/turn_circle_obj/Free_Wheel_0" + i + "/Number")).ToArray();
			Assert.Equal(new[] { "1K", "2K", "3K", "4K", "5K", "6K", "7K", "8K" }, slots);

			mark = Harness.Mark();
			Harness.Click(Ui(window, "panel_circle/button_spin"));
			// Waits for the stop action (2, 0) and a filled reward label, since the label fills
			// only after the wheel stops.
			Assert.True(Harness.Until(() => Actions(98, mark).Contains((2, 0)) && Ui(window, "Panel_Message/Reward").activeInHierarchy
				&& Text(window, "Panel_Message/Reward/label2-1") != "", 3000), "reward shown");
			Assert.Contains((1, 0), Actions(98, mark));
			Assert.Contains((2, 0), Actions(98, mark));
			// the reward is the slot's the wheel stopped on (slot i at i * 45 degrees)
			int stop = Mathf.RoundToInt(Ui(window, "panel_circle/turn_circle_obj").transform.eulerAngles.z / 45f) % 8;
			Assert.Equal("Coins" + slots[stop], Text(window, "Panel_Message/Reward/label2-1"));
		}

		// Job: Timed "collect bonus" coins
		[Fact]
		public void TimedCollectBonus()
		{
			InLobby();
			GameObject button = Ui(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_collectBonus");
			// The button is enabled only while the bonus can be taken.
			Assert.True(Harness.Until(() => button.GetComponent<UIButton>().isEnabled), "bonus ready");

			int mark = Harness.Mark();
			Harness.Click(button);
			Assert.True(Harness.Until(() => !button.GetComponent<UIButton>().isEnabled), "bonus taken");
			// Exactly one type-83 (0, 0) action is sent for the collect.
			Assert.Equal(new[] { (0, 0) }, Actions(83, mark));
			// the time left comes in the server's second reply
			UILabel time = button.transform.Find("Label_time").GetComponent<UILabel>();
			// Either pattern passes, allowing the countdown to run for under a minute before the
			// label is read.
			Assert.True(Harness.Until(() => System.Text.RegularExpressions.Regex.IsMatch(time.text, @"^(04:00:00|03:59:\d\d)$"), 300), "time left: " + time.text);
		}

		/// <summary>The game's back button, then the lobby's daily quest window opened again.</summary>
		static cs_ngui_dailyquest BackToTheLobbysQuests()
		{
			// Leaves the slot game; the lobby is waited for by scene name and instance, then given
			// 20 frames so its activity buttons exist before ClickActivity looks them up.
			Harness.Click("button_back");
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 3000), "lobby, now " + Harness.Scene);
			EngineHost.RunFrames(20);
			ClickActivity(DefBillboard.ACTIVITY_DAILY_QURST);
			cs_ngui_dailyquest window = cs_lobby_main.getInstance.getNguiDailyQuest;
			Assert.True(Harness.Until(() => window.visible), "daily quest window again");
			return window;
		}

		// Job: Daily quests
		[Fact]
		public void DailyQuests()
		{
			InLobby();
			int mark = Harness.Mark();
			ClickActivity(DefBillboard.ACTIVITY_DAILY_QURST);
			cs_ngui_dailyquest window = cs_lobby_main.getInstance.getNguiDailyQuest;
			Assert.True(Harness.Until(() => window.visible), "daily quest window");
			// Opening the quest window sends one type-81 (0, 0) action.
			Assert.Equal(new[] { (0, 0) }, Actions(81, mark));
			Assert.Equal("Spin Master", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_0/obj_info/label_name"));
			Assert.Equal("+5K", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_0/obj_info/label_coin"));
			Assert.Equal("Big Winner", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_1/obj_info/label_name"));
			Assert.Equal("+10K", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_1/obj_info/label_coin"));
			// The Award button stays hidden until the quest is done.
			Assert.False(Ui(window, "obj_quest_list/obj_scroll_view/grid/Quest_0/button_Award").activeSelf);

			// three spins at a slot machine do "Spin 3 times"; back in the lobby its Award shows and pays
			Harness.JoinGame(3, 1, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
			for (int i = 0; i < 3; i++)
				Slot.LosingSpin(3, Slot.SpinButton);
			window = BackToTheLobbysQuests();
			GameObject award = Ui(window, "obj_quest_list/obj_scroll_view/grid/Quest_0/button_Award");
			Assert.True(award.activeSelf, "Award shows");
			double before = cs_player_self_data.getInstance.full_show_info.money;
			mark = Harness.Mark();
			Harness.Click(award);
			// The first quest's award pays 5,000, and the award action names it as (1, 1).
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + 5000), "award paid");
			Assert.Equal(new[] { (1, 1) }, Actions(GameServer.Social.ACT_DAILY_QUEST_AWARD, mark));
			Assert.True(Harness.Until(() => Ui(window, "obj_quest_list/obj_scroll_view/grid/Quest_0/obj_Awarded").activeSelf), "awarded");

			// winning 100,000 coins at a slot machine does "Big Winner"; its Award pays 10,000
			Harness.JoinGame(3, 1, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button again");
			before = cs_player_self_data.getInstance.full_show_info.money;
			// Sets the server's next spin to win 100,000 before the spin is pressed.
			GameServer.Slots.Next = new GameServer.Slots.Outcome { Win = 100000 };
			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money > before, 3000), "won");
			window = BackToTheLobbysQuests();
			// The row is found by its name label, under obj_info under the quest, so its place in
			// the grid does not matter; Single throws on zero or several matches.
			Transform big = Ui(window, "obj_quest_list/obj_scroll_view/grid").GetComponentsInChildren<UILabel>(true).Single(l => l.name == "label_name" && l.text == "Big Winner").transform.parent.parent;
			award = big.Find("button_Award").gameObject;
			Assert.True(award.activeSelf, "Big Winner's Award shows");
			before = cs_player_self_data.getInstance.full_show_info.money;
			Harness.Click(award);
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + 10000), "Big Winner paid");
		}

		// Job: Daily rank board
		[Fact]
		public void DailyRankBoard()
		{
			InLobby();
			int mark = Harness.Mark();
			ClickActivity(DefBillboard.ACTIVITY_DAILY_RANK);
			cs_ngui_dailyRank_view window = cs_lobby_main.getInstance.getNguiDailyRankViewget;
			Assert.True(Harness.Until(() => window.visible), "daily rank window");
			// Exactly one board request is sent; its fields are read in wire order: byte, byte,
			// short, short.
			GameServer.Request ask = new GameServer.Request(Assert.Single(Harness.Sent(CMD_DAILY_BOARD_GET_INFO, mark)).Payload);
			Assert.Equal(new[] { 1, 0, 1, 50 }, new[] { ask.ReadByte(), ask.ReadByte(), ask.ReadShort(), ask.ReadShort() });
			// The prize text has two spaces and a trailing newline.
			Assert.True(Harness.Until(() => Text(window, "content/prize/label_prize") == "1-10  100,000\n", 300), "prize list");
			Assert.Equal("1", Text(window, "content/self/label_rank"));
			// The board holds one row, the player's own.
			Assert.True(Harness.Until(() => Ui(window, "content/Scroll_panel/anchor").transform.childCount == 1), "board row");
			Transform row = Ui(window, "content/Scroll_panel/anchor").transform.GetChild(0);
			Assert.Equal("guest001", row.Find("label_name").GetComponent<UILabel>().text);
		}

		// Job: Coins to win back
		[Fact]
		public void CoinsToWinBack()
		{
			// settings.json gives loser001 25,000 coins to win back; the user logs in as it
			GameObject panel = null;
			// The account is set back in finally right after the login, so the rest of the test
			// runs as loser001 while later starts use the default.
			Harness.UseAccount("loser001");
			try
			{
				InLobby();
				// The assignment inside the condition keeps the box found on the passing check.
				Assert.True(Harness.Until(() => (panel = Message("panel_message_CoinsToWinBack")) != null), "win back offer");
			}
			finally { Harness.UseAccount("guest001"); }
			Assert.Equal("25,000", panel.transform.Find("label_num").GetComponent<UILabel>().text);

			int mark = Harness.Mark();
			double before = cs_player_self_data.getInstance.full_show_info.money;
			// A few frames let the box settle before its button is clicked.
			EngineHost.RunFrames(10);
			Harness.Click(panel.transform.Find("button_get_coins").gameObject);
			// The failure text carries the money before and after, the charge actions sent and the
			// server's coins for the account.
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + 25000), "coins back: before " + before + " now " + cs_player_self_data.getInstance.full_show_info.money + " actions " + Actions((int)Def.ClientAction.CHARGE, mark).Length + " server " + GameServer.Coins.Of(Harness.Server, "loser001"));
			// The take sends one charge action, (0, 0), and leaves no message working.
			Assert.Equal(new[] { (0, 0) }, Actions((int)Def.ClientAction.CHARGE, mark));
			Assert.False(cs_main.getInstance.getCsMM.isWorkMsg());
		}

		// Job: Item cards (tarot) view/use
		[Fact]
		public void ItemCardViewAndUse()
		{
			InLobby();
			cs_ngui_player_info info = cs_lobby_main.getInstance.getNguiPlayerInfo;
			Harness.Click(Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_face"));
			// The bag button needs its collider on to take a click, so both are waited for.
			Assert.True(Harness.Until(() => info.visible && Ui(info, "button_bag").GetComponent<BoxCollider>().enabled), "profile shown");
			int mark = Harness.Mark();
			Harness.Click(Ui(info, "button_bag"));
			GameObject card = Ui(info, "object_bag/bag_list/button_bag_1");
			// The card shows in the bag once its front is active.
			Assert.True(Harness.Until(() => card.transform.Find("front").gameObject.activeSelf), "card in the bag");
			Assert.Equal("itemcard_1", card.transform.Find("front").GetComponent<UISprite>().spriteName);

			Harness.Click(card);
			Assert.True(Harness.Until(() => Ui(info, "object_bag/button_use_card").activeSelf), "card info");
			Assert.Equal("Double Spin Card", Text(info, "object_bag/card_info/label"));
			Harness.Click(Ui(info, "object_bag/button_use_card"));
			Assert.True(Harness.Until(() => Ui(info, "object_bag/button_cancel_card").activeSelf), "card in use");
			Assert.Equal(GameServer.Rewards.ITEM_CARD_ID, cs_player_self_data.getInstance.itemCardID);
			int id = GameServer.Rewards.ITEM_CARD_ID;
			// Viewing sends (0, 0), then use sends (1, id) and (2, id); Take(3) ignores later
			// actions of this type.
			Assert.Equal(new[] { (0, 0), (1, id), (2, id) }, Actions((int)OWN_EVENT.AVATAR_VIEW_ITEMCARD, mark).Take(3));
		}

		// Job: Lucky wheel (turntable activity)
		[Fact]
		public void LuckyWheel()
		{
			InLobby();
			cs_ngui_activity_turntable window = cs_lobby_main.getInstance.getNguiActivityTurntable;
			Assert.NotNull(window);
			int mark = Harness.Mark();
			Harness.Click(ActivityButton(cs_main.getInstance.getCsActivityManager.GetActivityTurntableIcon));
			Assert.True(Harness.Until(() => window.visible && Ui(window, "content_panel/page_1/button_go").activeInHierarchy), "wheel opened");
			// Opening asks the server for the wheel's data once, with the turntable activity id.
			Assert.Equal(new[] { (GameServer.Rewards.TURNTABLE_ACTIVITY, 0) }, Actions((int)DefFncCtrl.SERVER_FNCCTRL_CHARGEACTIVE_COINS_GETDATA, mark));
			EngineHost.RunFrames(1);
			Harness.Click(Ui(window, "content_panel/page_1/button_go"));
			Assert.True(Harness.Until(() => Ui(window, "content_panel/page_2/button_collect_0").activeInHierarchy), "wheel shown");
			// The labels are sorted so the check does not depend on their order round the wheel.
			string[] slots = Enumerable.Range(0, 8).Select(i => Text(window, "content_panel/page_2/panel_circle/turn_circle_obj/label_score_" + i)).OrderBy(t => t).ToArray();
			Assert.Equal(new[] { "1K", "2K", "3K", "4K", "5K", "6K", "7K", "8K" }, slots);

			double before = cs_player_self_data.getInstance.full_show_info.money;
			EngineHost.RunFrames(1);
			Harness.Click(Ui(window, "content_panel/page_2/button_collect_0"));
			// The prize box can take a while, as the wheel turns first.
			Assert.True(Harness.Until(() => Message("panel_message_TOTO1_OK") != null, 6000), "prize shown");
			Assert.Equal(new[] { (1, 0) }, Actions((int)GameStructure.CS_OPERATION_CODE.ACTION, mark));
			double won = cs_player_self_data.getInstance.full_show_info.money - before;
			// The money gained must be one of the server's wheel awards.
			Assert.Contains(won, GameServer.Rewards.TURNTABLE_AWARDS.Select(x => (double)x));
			// The wheel stopped on the slot that shows the coins won.
			float stop = Ui(window, "content_panel/page_2/panel_circle/turn_circle_obj").transform.eulerAngles.z % 360f;
			// The stop angle is matched to a slot angle within half a degree; that slot's label
			// must show the coins won, formatted as the client formats cash.
			int slot = System.Array.FindIndex(cs_activity_turntable_event.AWARD_BONUS_ANGLE, x => System.Math.Abs(x - stop) < 0.5f);
			Assert.Equal(GMethod.conversionCash(won, 0), Text(window, "content_panel/page_2/panel_circle/turn_circle_obj/label_score_" + slot));

			// opened again after the day's spin: the wheel shows with its go button off
			GameObject ok = Message("panel_message_TOTO1_OK");
			EngineHost.RunFrames(1);
			// Closing the prize box closes the wheel too.
			Harness.Click(ok.transform.Find("button_ok").gameObject);
			Assert.True(Harness.Until(() => !window.visible && Message("panel_message_TOTO1_OK") == null), "wheel closed");
			mark = Harness.Mark();
			Harness.Click(ActivityButton(cs_main.getInstance.getCsActivityManager.GetActivityTurntableIcon));
			Assert.True(Harness.Until(() => window.visible && Ui(window, "content_panel/page_1").activeInHierarchy), "wheel opened again");
			// Reopening asks for the data again, with the same pair.
			Assert.Equal(new[] { (GameServer.Rewards.TURNTABLE_ACTIVITY, 0) }, Actions((int)DefFncCtrl.SERVER_FNCCTRL_CHARGEACTIVE_COINS_GETDATA, mark));
			// After the day's spin the go button's collider is off, so it cannot be clicked.
			Assert.True(Harness.Until(() => !Ui(window, "content_panel/page_1/button_go").GetComponent<BoxCollider>().enabled), "go off");
			EngineHost.RunFrames(100);
			// After 100 more frames the client is still in the lobby.
			Assert.Equal("_Lobby", Harness.Scene);
		}

		// Job: Lucky box (treasure chest)
		[Fact]
		public void LuckyBox()
		{
			InLobby();
			int mark = Harness.Mark();
			// Marked before joining, so the box's request at game start is counted.
			Harness.JoinGame(3, 1, "_InGame");
			cs_ngui_activity_luckybox box = cs_slot_main.getInstance.getNguiActivityLuckyBox;
			Assert.True(Harness.Until(() => box.visible), "lucky box shown");
			Assert.Contains((0, 0), Actions(66, mark));
			// Level 1 needs 1000 points, level 2 2000 (luckybox.xml): 1500 points are 500 of 1000.
			Assert.Equal("500/1000", Text(box, "content/info/notMaxPage/label_bar_info"));
			// The box's time label shows one hour.
			Assert.Equal("01:00:00", Text(box, "content/info/time/label_time"));

			mark = Harness.Mark();
			// A fresh mark, then a wait for the client's LuckyBox progress request, whose first
			// action is (0, 0).
			Assert.True(Harness.Until(() => Actions((int)enumNetClientAction.LuckyBox, mark).Length > 0), "progress asked");
			Assert.Equal((0, 0), Actions((int)enumNetClientAction.LuckyBox, mark)[0]);

			// each page (box level 1 to 4) shows its box and its keys' drops (luckybox.xml)
			EngineHost.RunFrames(1);
			// The first key row is kept and read after each page switch, as the page fills the
			// same rows.
			Transform firstKey = Ui(box, "content/content/anchor").transform.GetChild(0);
			// Page 1 comes last, so its label is checked after the others have changed it.
			foreach (int page in new[] { 2, 3, 4, 1 })
			{
				Harness.Click(Ui(box, "content/button_boxLV" + page));
				EngineHost.RunFrames(1);
				// The chosen page's button has its background at the local origin.
				Assert.Equal(Vector3.zero, Ui(box, "content/button_boxLV" + page + "/Background").transform.localPosition);
				Assert.Equal(GMethod.conversionCashPoint(cs_xml_data.getInstance.getLuckyBox(page).getCount(0)), firstKey.Find("label_info").GetComponent<UILabel>().text);
			}
			// Switching pages leaves the progress bar as it was.
			Assert.Equal("500/1000", Text(box, "content/info/notMaxPage/label_bar_info"));
		}

		// Job: Money rebound / investment
		[Fact]
		public void MoneyRebound()
		{
			// settings.json has the money rebound on for rebound001; the user logs in as it
			Harness.UseAccount("rebound001");
			// Only to the login screen, so the guest click below logs in as this account.
			Harness.StartToLogin();
			cs_ngui_activity_money_rebound window = null;
			try
			{
				Harness.Click("button_guest");
				// Waits up to the longer limit for lobby, instance and shown window; the
				// assignment keeps the window found.
				Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null
					&& (window = cs_lobby_main.getInstance.getNguiActivityMoneyRebound) != null && window.visible, 6000), "rebound shown");
			}
			finally { Harness.UseAccount("guest001"); }
			Assert.True(window.IsOpen);
			// investmentreward.xml group 1: goals 1 and 2, 1 paid; still open after the 3 seconds of its show mask
			EngineHost.RunFrames(250);
			Assert.True(window.visible);
			Assert.Equal("1/2", Text(window, "content/info/label_bar_info"));
			Transform rows = Ui(window, "content/content/Scroll_panel/anchor").transform;
			GameObject take = rows.GetChild(0).Find("button_accept").gameObject;
			Assert.True(take.GetComponent<UIButton>().isEnabled);
			// The first goal is paid and can be taken; the second is not done, so its button is
			// off.
			Assert.False(rows.GetChild(1).Find("button_accept").GetComponent<UIButton>().isEnabled);

			int mark = Harness.Mark();
			double before = cs_player_self_data.getInstance.full_show_info.money;
			Harness.Click(take);
			// Taking pays 10,000 and sends one (1, 0) money rebound action.
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + 10000), "reward paid");
			Assert.Equal(new[] { (1, 0) }, Actions(GameServer.Rewards.ACT_MONEY_REBOUND, mark));
			// The taken row's button turns to the unselected sprite and off, with the window still
			// open.
			Assert.True(Harness.Until(() => take.transform.Find("background").GetComponent<UISprite>().spriteName == "button_profile_unselected3"), "row taken");
			Assert.False(take.GetComponent<UIButton>().isEnabled);
			Assert.True(window.visible);
		}

		// Job: Deep-link URL bonus
		[Fact]
		public void DeepLinkUrlBonus()
		{
			// The launch URL must be set before the start; finally clears it so later starts read
			// none.
			EldaTor.AppCustomUrl.StandInLaunchUrl = "letsvegascasino://open?bs=WELCOME50";
			try
			{
				InLobby();
				// The launch URL is read once the day's reward is taken.
				cs_ngui_day_reward window = DayRewardTotals();
				double before = cs_player_self_data.getInstance.full_show_info.money;
				int mark = Harness.Mark();
				Harness.Click(Ui(window, "level_2/button_x"));
				// the day's reward (with VIP 1's tenth) and the link's bonus
				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + GameServer.Rewards.DAY_BONUS_BASE * 1.1 + GameServer.Rewards.URL_BONUS_COINS), "bonus paid");
				// Exactly one URL bonus request is sent; its first string is skipped and the rest
				// must be just the link's code.
				GameServer.Request sent = Assert.Single(Harness.Sent(GameServer.Rewards.CMD_GET_URL_BONUS, mark));
				sent.ReadString();
				Assert.Equal(new[] { "WELCOME50" }, sent.Strings());
			}
			finally { EldaTor.AppCustomUrl.StandInLaunchUrl = null; }
		}
	
		// Job: Promo/accumulation activities (weekly icons, scratch activity)
		[Fact]
		public void WeeklyIconsPromotion()
		{
			// Marked before the start, so the scratch action from the login is counted.
			int start = InLobby();
			cs_ngui_activity window = cs_lobby_main.getInstance.getNguiActivity;
			int mark = Harness.Mark();
			Harness.Click(ActivityButton(cs_main.getInstance.getCsActivityManager.GetActiviteIcon));
			Assert.True(Harness.Until(() => window.visible && Ui(window, "content_panel").activeInHierarchy), "promotion shown");
			// Opening asks the server once for the streak activity's data.
			Assert.Equal(new[] { (DefBillboard.ACTIVITY_STREAK_ID, 0) }, Actions((int)DefFncCtrl.SERVER_FNCCTRL_CHARGEACTIVE_VIP_GETDATA, mark));
			// The first button is item 2 (done, to take), the second item 6 (0 of 5).
			GameObject done = Ui(window, "content_panel/page_1/obj_dl_atlas/buttonList/button1");
			GameObject other = Ui(window, "content_panel/page_1/obj_dl_atlas/buttonList/button2");
			// The done item's button is on and the other's is off, showing 0 of 5.
			Assert.True(done.GetComponent<UIButton>().isEnabled);
			Assert.False(other.GetComponent<UIButton>().isEnabled);
			Assert.Equal("0/5", other.transform.Find("Label").GetComponent<UILabel>().text);

			double before = cs_player_self_data.getInstance.full_show_info.money;
			EngineHost.RunFrames(1);
			mark = Harness.Mark();
			Harness.Click(done);
			// Taking pays the promo reward and raises a message.
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + GameServer.Rewards.PROMO_REWARD
				&& cs_main.getInstance.getCsMM.isWorkMsg()), "reward taken");
			// Since the start a scratch (0, 1) action was sent; after the click exactly one supply
			// action names the done item.
			Assert.Contains((0, 1), Actions((int)ActivityDef.CLIENT_ACTION_KIND.SCRATCH, start));
			Assert.Equal(new[] { ((int)ActivityDef.CLIENT_ACTION_CONTENT_KIND.SCRATCH_SUPPLY, GameServer.Rewards.PROMO_DONE) },
				Actions((int)ActivityDef.CLIENT_ACTION_KIND.SCRATCH, mark));

			// the window stays with its page, its time counting down, until it is closed
			EngineHost.RunFrames(200);
			// After 200 frames the time still runs; the window then closes on its cancel button.
			Assert.NotEqual("QUEST ENDED", Text(window, "content_panel/page_1/obj_dl_atlas/bottomLayer/remain_time"));
			Harness.Click(Ui(window, "content_panel/button_cancal"));
			Assert.True(Harness.Until(() => !window.visible), "promotion closed");
		}
}
}

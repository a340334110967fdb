using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group C: rewards and retention, from the lobby.</summary>
	public class RewardsTests
	{
		const int CMD_ACTION = 6;
		const int CMD_GIFT = 26;
		const int CMD_DAILY_BOARD_GET_INFO = 141;

		/// <summary>The client actions (i16 type, i32 a, i32 b) of one type sent since the mark, as (a, b).</summary>
		internal static (int a, int b)[] Actions(int type, int mark = 0)
		{
			return Harness.Sent(CMD_ACTION, mark).Select(r => new GameServer.Request(r.Payload))
				.Select(r => (t: r.ReadShort(), a: r.ReadInt(), b: r.ReadInt()))
				.Where(x => x.t == type).Select(x => (x.a, x.b)).ToArray();
		}

		/// <summary>The object at the path under a screen's panel.</summary>
		internal static GameObject Ui(cs_ngui_base screen, string path)
		{
			return screen.panelGameObj.transform.Find(path).gameObject;
		}

		internal static string Text(cs_ngui_base screen, string path)
		{
			return Ui(screen, path).GetComponent<UILabel>().text;
		}

		/// <summary>The user's press on an object, as NGUI delivers it.</summary>
		internal static void Press(GameObject go)
		{
			UICamera.Notify(go, "OnPress", true);
			UICamera.Notify(go, "OnPress", false);
		}

		/// <summary>Starts the program afresh and runs it to the lobby; returns the mark before the start.</summary>
		internal static int InLobby()
		{
			int mark = Harness.Mark();
			Harness.StartToLobby();
			return mark;
		}

		/// <summary>The user's click on a lobby activity button (act_ID, cs_ngui_select_table).</summary>
		static void ClickActivity(int id)
		{
			GameObject act = GameObject.Find("act_" + id);
			Assert.True(act != null, "act_" + id);
			Harness.Click(act.transform.Find("button_table").gameObject);
		}

		// Job: Daily login reward (day bonus)
		[Fact]
		public void DailyLoginReward()
		{
			int start = InLobby();
			cs_ngui_day_reward window = cs_lobby_main.getInstance.getNguiDayReward;
			Assert.True(Harness.Until(() => window.visible), "day reward window");
			EngineHost.RunFrames(1);
			Assert.Equal(new[] { (0, 0) }, Actions(2, start));

			for (int i = 0; i < 4; i++)
				Press(Ui(window, "level_1/button_item_" + i));
			Assert.Equal("x 1", Text(window, "level_1/label_day"));
			Assert.True(Harness.Until(() => Ui(window, "level_2").activeSelf), "totals shown");
			Assert.Equal("x1", Text(window, "level_2/object_days/label_score"));
			Assert.Equal("5K", Text(window, "level_2/object_days/label_info"));
			Assert.Equal("$ 5,000", Text(window, "level_2/Label_today_num"));

			int mark = Harness.Mark();
			Harness.Click(Ui(window, "level_2/button_x"));
			Assert.True(Harness.Until(() => Harness.Sent(CMD_GIFT, mark).Length > 0), "collected");
			Assert.Equal(new[] { (0, 0) }, Actions(2, mark));
			Assert.True(window.beDestroyed);
		}

		// Job: FB "like" bonus
		[Fact]
		public void FacebookLikeBonus()
		{
			InLobby();
			cs_ngui_day_reward window = cs_lobby_main.getInstance.getNguiDayReward;
			Assert.True(Harness.Until(() => window.visible), "day reward window");
			EngineHost.RunFrames(1);
			for (int i = 0; i < 4; i++)
				Press(Ui(window, "level_1/button_item_" + i));
			Assert.True(Harness.Until(() => Ui(window, "level_2").activeSelf), "totals shown");
			GameObject like = Ui(window, "level_2/button_like");
			Assert.True(like.activeSelf);

			int mark = Harness.Mark();
			Press(like);
			Assert.True(Harness.Until(() => Actions(3, mark).Length > 0), "like sent");
			Assert.Equal(new[] { (1, 0) }, Actions(3, mark));
			Assert.False(like.activeSelf);
			Assert.True(cs_main.getInstance.getCsMM.isWorkMsg());
			Assert.Equal((int)MessageListType.SYSTEM_FBLIKE, cs_main.getInstance.getCsMM.GetMsgType());
		}

		// Job: Daily login calendar / wheel
		[Fact]
		public void DailyLoginWheel()
		{
			InLobby();
			cs_ngui_dailylogin window = cs_lobby_main.getInstance.getNguiDailyLogin;
			Assert.True(Harness.Until(() => window.IsOpen), "daily login on");
			int mark = Harness.Mark();
			ClickActivity(DefBillboard.ACTIVITY_DAILY_LOGIN);
			Assert.True(Harness.Until(() => window.visible), "daily login window");
			EngineHost.RunFrames(1);
			Assert.Contains((0, 0), Actions(98, mark));
			Assert.Equal("1K", Text(window, "date/day1/label_reward"));
			string[] slots = Enumerable.Range(1, 8).Select(i => Text(window, "panel_circle/turn_circle_obj/Free_Wheel_0" + i + "/Number")).ToArray();
			Assert.Equal(new[] { "1K", "2K", "3K", "4K", "5K", "6K", "7K", "8K" }, slots);

			mark = Harness.Mark();
			Harness.Click(Ui(window, "panel_circle/button_spin"));
			Assert.True(Harness.Until(() => Actions(98, mark).Contains((2, 0)) && Ui(window, "Panel_Message/Reward").activeInHierarchy
				&& Text(window, "Panel_Message/Reward/label2-1") != "", 3000), "reward shown");
			Assert.Contains((1, 0), Actions(98, mark));
			Assert.Contains((2, 0), Actions(98, mark));
			Assert.StartsWith("Coins", Text(window, "Panel_Message/Reward/label2-1"));
		}

		// Job: Timed "collect bonus" coins
		[Fact]
		public void TimedCollectBonus()
		{
			InLobby();
			GameObject button = Ui(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_collectBonus");
			Assert.True(Harness.Until(() => button.GetComponent<UIButton>().isEnabled), "bonus ready");

			int mark = Harness.Mark();
			Harness.Click(button);
			Assert.True(Harness.Until(() => !button.GetComponent<UIButton>().isEnabled), "bonus taken");
			Assert.Equal(new[] { (0, 0) }, Actions(83, mark));
			Assert.Matches(@"^(04:00:00|03:59:\d\d)$", button.transform.Find("Label_time").GetComponent<UILabel>().text);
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
			Assert.Equal(new[] { (0, 0) }, Actions(81, mark));
			Assert.Equal("Spin Master", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_0/obj_info/label_name"));
			Assert.Equal("+5K", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_0/obj_info/label_coin"));
			Assert.Equal("Big Winner", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_1/obj_info/label_name"));
			Assert.Equal("+10K", Text(window, "obj_quest_list/obj_scroll_view/grid/Quest_1/obj_info/label_coin"));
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
			GameServer.Request ask = new GameServer.Request(Assert.Single(Harness.Sent(CMD_DAILY_BOARD_GET_INFO, mark)).Payload);
			Assert.Equal(new[] { 1, 0, 1, 50 }, new[] { ask.ReadByte(), ask.ReadByte(), ask.ReadShort(), ask.ReadShort() });
			Assert.Equal("1", Text(window, "content/self/label_rank"));
			Assert.Equal("1-10  100,000\n", Text(window, "content/prize/label_prize"));
			Assert.True(Harness.Until(() => Ui(window, "content/Scroll_panel/anchor").transform.childCount == 1), "board row");
			Transform row = Ui(window, "content/Scroll_panel/anchor").transform.GetChild(0);
			Assert.Equal("guest001", row.Find("label_name").GetComponent<UILabel>().text);
		}
	}
}

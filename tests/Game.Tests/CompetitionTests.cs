using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group G: competitions.</summary>
	public class CompetitionTests
	{
		// Job: Join a tournament (slots/bingo/scratch/horse)
		[Fact]
		public void JoinTournament()
		{
			RewardsTests.InLobby();
			int mark = Harness.Mark();
			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_tournament"));
			cs_ngui_tournament_lobby lobby = cs_lobby_main.getInstance.getNguiTournamentLobby;
			Assert.True(Harness.Until(() => lobby.visible && RewardsTests.Actions(41, mark).Length > 0), "tournament lobby");
			Assert.Equal((0, 0), RewardsTests.Actions(41, mark)[0]);

			mark = Harness.Mark();
			Harness.Click(RewardsTests.Ui(lobby, "panel_tournament/area/button_area0"));
			Assert.True(Harness.Until(() => RewardsTests.Ui(lobby, "panel_tournamentdetail").activeSelf
				&& RewardsTests.Text(lobby, "panel_tournamentdetail/group_player/label_tournament_player_name") == "guest001"), "area detail");
			Assert.Contains((1, 1), RewardsTests.Actions(41, mark));
			Assert.Equal("NO. 1", RewardsTests.Text(lobby, "panel_tournamentdetail/group_player/label_tournament_player_ranking"));
		}

		// Job: Play tournament round / lucky star
		[Fact]
		public void LuckyStarFromTheTopBar()
		{
			GameServer.Server server = Harness.Server;
			server.LuckyStarState = GameServer.LuckyStar.STATE_COUNTING;
			try
			{
				int start = RewardsTests.InLobby();
				// the lobby asks the star's state, then (counting down) its info; the top bar's level icon turns into the star
				cs_ngui_top_bar bar = cs_lobby_main.getInstance.getNguiTopBar;
				GameObject time = RewardsTests.Ui(bar, "label_luckystar_time");
				Assert.True(Harness.Until(() => time.activeSelf && RewardsTests.Actions(GameServer.LuckyStar.ACT_LUCKY_STAR, start).Length == 2), "lucky star icon");
				Assert.Equal(new[] { (1, 0), (0, 0) }, RewardsTests.Actions(GameServer.LuckyStar.ACT_LUCKY_STAR, start));

				int mark = Harness.Mark();
				Harness.Click(RewardsTests.Ui(bar, "button_level"));
				cs_g_message_manager messages = cs_main.getInstance.getCsMM;
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == 102), "lucky star message");
				EngineHost.RunFrames(1);

				Assert.Equal(new[] { (0, 0) }, RewardsTests.Actions(GameServer.LuckyStar.ACT_LUCKY_STAR, mark));
				cs_ngui_base lucky = messages.GetNguiMessageObj();
				Assert.True(RewardsTests.Ui(lucky, "Label_ready").activeSelf, "the star's bonus counting down");
				Assert.Equal("x" + cs_xml_data.getInstance.getTournamentLuckystarRate(), RewardsTests.Text(lucky, "Label_star_rate"));
			}
			finally
			{
				server.LuckyStarState = GameServer.LuckyStar.STATE_CLOSED;
			}
		}
	}
}

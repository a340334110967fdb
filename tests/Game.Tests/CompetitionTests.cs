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
	}
}

using System.Linq;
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
			// a spin at slot 1 (tournament 1's machine) counts in tournament 1's round
			Harness.StartToLobby();
			Harness.JoinGame(3, 1, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
			GameServer.Tournament.Round round = GameServer.Tournament.RoundOf(Harness.Server, 1);
			uint me = Harness.Server.AccountId("guest001");
			double before = round.Entries.TryGetValue(me, out GameServer.Tournament.Entry entry) ? entry.Score : 0;
			GameServer.Slots.Next = new GameServer.Slots.Outcome();   // no win
			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => round.Entries.TryGetValue(me, out entry) && entry.Score > before), "spin counted");

			// a card in bingo room 2 (bingo_info.xml: bet 5000, tournament 2, whose round runs 20 s) is the round's only play; at the
			// round's end its first place gets half the pool (tournamentprize.xml 5000 / 10000), times the tournament's 120% and,
			// the spin having opened the lucky star, its 200%: shown (message 53) and paid
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy && !cs_main.getInstance.getCsGc.isSpin), "spun");
			Harness.Click("button_back");
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 3000), "lobby, now " + Harness.Scene);
			cs_lobby_main.getInstance.getNguiSelectTable.ShowBingoLobby(BingoTests.BINGO_GAME);
			EngineHost.RunFrames(10);
			Harness.Click(OtherGames.Find(cs_lobby_main.getInstance.getNguiBingoLobby, "button_bet_2"));
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameBingo" && cs_bingo_main.getInstance != null, 6000), "bingo, now " + Harness.Scene);
			EngineHost.RunFrames(20);
			double money = cs_player_self_data.getInstance.full_show_info.money;
			Harness.Click(OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoMenu, "button_cards_1"));
			cs_g_message_manager messages = cs_main.getInstance.getCsMM;
			Assert.True(Harness.Until(() => { System.Threading.Thread.Sleep(10); return messages.isWorkMsg() && messages.GetMsgType() == 53; }, 5000), "the round's reward");
			Assert.Equal(string.Format(GMethod.getLocalizeString("401"), 1), RewardsTests.Text(messages.GetNguiMessageObj(), "message/Label_rank"));
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == money - 5000 + 5000 * 0.5 * 1.2 * 2), "prize paid");
			// the window counts up to the prize paid and shows the star's multiple of the rate
			Assert.True(Harness.Until(() => RewardsTests.Text(messages.GetNguiMessageObj(), "message/Label_coin") == "6,000", 600), "prize shown");
			Assert.Equal("2.4", RewardsTests.Text(messages.GetNguiMessageObj(), "message/Sprite_bonus_star/Label_bonusRate"));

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
			// the area shows the round: its pool, its leader, the player's score and place
			var ranked = round.Entries.Values.OrderByDescending(e => e.Score).ThenBy(e => e.AccId).ToList();
			Assert.Equal(GMethod.conversionCashPoint(round.Pool, 3, ","), RewardsTests.Text(lobby, "panel_tournamentdetail/bg_theme_title/Label_coin"));
			Assert.Equal(ranked[0].Name, RewardsTests.Text(lobby, "panel_tournamentdetail/group_leader/label_tournament_leader"));
			Assert.Equal(GMethod.conversionCash(entry.Score, 0), RewardsTests.Text(lobby, "panel_tournamentdetail/group_player/label_tournament_player_rankpoint"));
			Assert.Equal("NO. " + (ranked.IndexOf(entry) + 1), RewardsTests.Text(lobby, "panel_tournamentdetail/group_player/label_tournament_player_ranking"));
		}

		// Job: Play tournament round / lucky star
		[Fact]
		public void TournamentRoundRanksTheSpin()
		{
			// a fresh round of tournament 1; as club001 (top level: no level-up popup over the spin)
			GameServer.Tournament.Round round = GameServer.Tournament.RoundOf(Harness.Server, 1);
			lock (round)
			{
				round.Entries.Clear();
				round.Pool = 0;
			}
			Harness.StartToLobbyAs("club001");
			// slot 1 (game 3, bet 1) is a machine of tournament 1 (slots.xml)
			Harness.JoinGame(3, 1, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
			cs_ngui_tournament_inGame panel = cs_slot_main.getInstance.getNguiTournamentInGame;
			Assert.NotNull(panel);
			Transform[] rows = Rows(panel, "panel_rank"), prizes = Rows(panel, "panel_allPrizes");
			uint me = Harness.Server.AccountId("club001");
			int before = round.Entries.TryGetValue(me, out GameServer.Tournament.Entry was) ? was.Spins : 0;
			int mark = Harness.Mark();
			GameServer.Slots.Next = new GameServer.Slots.Outcome();   // no win
			Harness.Click(Slot.SpinButton);
			GameServer.Tournament.Entry entry = null;
			string spins = cs_xml_data.getInstance.getStr(475) + ":{0} / " + GameServer.Tournament.ROUND_SPINS;
			Assert.True(Harness.Until(() => round.Entries.TryGetValue(me, out entry) && entry.Spins == before + 1
				&& rows[0].Find("label_spin").GetComponent<UILabel>().text == string.Format(spins, entry.Spins)), "rank panel updated");

			GameServer.Request spin = Harness.Sent(18, mark).Single(r => r.ReadByte() == 3 && r.ReadShort() == GameServer.Slots.CMD_SPIN_FAST);
			int lines = spin.ReadByte();
			double stake = (double)spin.ReadUInt() * lines * spin.ReadByte();
			Assert.True(entry.Score >= stake);
			// the player's row: rank 1 (the first place's star), its score as the client keeps the ranking
			Assert.Equal(entry.Score, cs_main.getInstance.getTournamentData.tournamentRankInfo.Last().Score);
			Assert.Equal(GMethod.conversionCash(entry.Score, 1), rows[0].Find("label_score").GetComponent<UILabel>().text);
			Assert.True(rows[0].Find("rank/Sprite").gameObject.activeSelf, "first place's star");
			Assert.Equal("1280X800_tournament_other_n01", rows[0].Find("rank/Sprite").GetComponent<UISprite>().spriteName);
			// the first place's prize: the pool (every stake of the round) times its share (tournamentprize.xml 5000 / 10000)
			Assert.Equal(GMethod.conversionCash(round.Pool * 0.5, 1), prizes[0].Find("Label_prize").GetComponent<UILabel>().text);
		}

		/// <summary>The rows the tournament panel made under the list of its rank or prize part.</summary>
		static Transform[] Rows(cs_ngui_tournament_inGame panel, string part)
		{
			Transform list = panel.panelGo.GetComponentsInChildren<Transform>(true).First(t => t.name == "list_anchor" && t.parent.name == part);
			return list.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)")).ToArray();
		}

		// Job: Play tournament round / lucky star
		[Fact]
		public void LuckyStarFromTheTopBar()
		{
			// a spin at a tournament machine (slot 1 of tournament 1) opens the star; back in the lobby
			Harness.StartToLobby();
			Harness.JoinGame(3, 1, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
			GameServer.Slots.Next = new GameServer.Slots.Outcome();   // no win
			Harness.Click(Slot.SpinButton);
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy && !cs_main.getInstance.getCsGc.isSpin), "spun");
			int start = Harness.Mark();
			Harness.Click("button_back");
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 3000), "lobby, now " + Harness.Scene);
			// the lobby asks the star's state, then (counting down) its info; the top bar's level icon turns into the star
			cs_ngui_top_bar bar = cs_lobby_main.getInstance.getNguiTopBar;
			GameObject time = RewardsTests.Ui(bar, "label_luckystar_time");
			Assert.True(Harness.Until(() => time.activeSelf && RewardsTests.Actions(GameServer.LuckyStar.ACT_LUCKY_STAR, start).Length == 2), "lucky star icon");
			Assert.Equal(new[] { (1, 0), (0, 0) }, RewardsTests.Actions(GameServer.LuckyStar.ACT_LUCKY_STAR, start));
			// its time counts down on the top bar as frames pass
			string shown = RewardsTests.Text(bar, "label_luckystar_time");
			Assert.True(Harness.Until(() => string.CompareOrdinal(RewardsTests.Text(bar, "label_luckystar_time"), shown) < 0, 300), "the star's time counts down");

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
	}
}

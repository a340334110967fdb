/*
 * Drives the game client through the lobby's player screens against the test server, checking both
 * what the screens show and the requests the client sent. Each test clears the server's per-player
 * reply data (PlayerReplies) before it starts, and most clear it again in a finally block, so
 * values planted there (achievements, spin counts, flags) do not carry into the next test. The
 * common pattern is to take Harness.Mark(), click a UI element, then read RewardsTests.Actions for
 * one action id since that mark, so only the requests caused by that click are compared. Waits
 * poll with Harness.Until; fixed frame runs are used where a test must show that something did not
 * happen.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group B: the player's own screens from the lobby.</summary>
	public class PlayerTests
	{
		/// <summary>
		/// The server's account id for guest001, the default login; tests cast it to int to compare
		/// it with action fields.
		/// </summary>
		static uint Me { get { return Harness.Server.AccountId("guest001"); } }

		/// <summary>The lobby, started afresh with the server's player data cleared.</summary>
		static void Lobby()
		{
			// Cleared before StartToLobby, so the fresh login reads the emptied player data.
			PlayerReplies.Of(Harness.Server).Clear();
			Harness.StartToLobby();
		}

		/// <summary>The lobby afresh with the play records cleared, then the slot of game 3, bet 1.</summary>
		static void SlotWithPlayRecords()
		{
			PlayerReplies.Of(Harness.Server).Clear();
			Harness.StartToLobby();
			// Game 3 is the slots game, bet 1; the spin button must be active before any test
			// clicks it.
			Harness.JoinGame(3, 1, "_InGame");
			Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
		}

		/// <summary>
		/// Read through the lobby singleton each time, so it follows the current lobby instance
		/// after a restart.
		/// </summary>
		static cs_ngui_player_info Info { get { return cs_lobby_main.getInstance.getNguiPlayerInfo; } }

		/// <summary>The own profile, opened by the top bar's face button.</summary>
		static void OpenOwnProfile()
		{
			Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_face"));
			// The wait needs both the name label to read guest001 and the profile section to be
			// active.
			Assert.True(Harness.Until(() => RewardsTests.Text(Info, "object_profile/label_name") == "guest001"
				&& RewardsTests.Ui(Info, "object_profile").activeInHierarchy), "profile shown");
		}

		// Job: Event announcements / popups
		[Fact]
		public void NewSlotAnnouncementForTheCountryJoinsTheAdvertisedSlot()
		{
			// settings.json gives taiwan001 the country TW (announce.xml: new_slot_luckyseven, loc TW, game 3, slot 2)
			PlayerReplies.Of(Harness.Server).Clear();
			// The finally block switches back to guest001 and clears the data again, so later
			// tests log in as the default account.
			Harness.UseAccount("taiwan001");
			try
			{
				Harness.StartToLobby();
				// The country code comes from the login with taiwan001, not from the client.
				Assert.Equal("TW", cs_player_self_data.getInstance.Iso3166Code);
				// the announcements follow the day reward's collect
				cs_ngui_day_reward reward = RewardsTests.DayRewardTotals();
				Harness.Click(RewardsTests.Ui(reward, "level_2/button_x"));
				cs_g_message_manager messages = cs_main.getInstance.getCsMM;
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetNguiMessageObj() is cs_ngui_message_activities), "announcement shown");
				cs_ngui_base popup = messages.GetNguiMessageObj();
				Assert.True(RewardsTests.Ui(popup, "content/button_quick_play").activeSelf);      // a new slot's announcement
				Assert.False(RewardsTests.Ui(popup, "content/button_gatherinformation").activeSelf);

				EngineHost.RunFrames(1);
				// The mark is taken just before the click, so Actions counts only the requests the
				// quick-play button sent.
				int mark = Harness.Mark();
				Harness.Click(RewardsTests.Ui(popup, "content/button_quick_play"));
				Assert.True(Harness.Until(() => Harness.Scene == "_InGame", 6000), "advertised slot, now " + Harness.Scene);
				(int a, int b) join = Assert.Single(RewardsTests.Actions(Act.JoinGameByArea, mark));
				Assert.Equal(3, join.a >> 16);      // game: slots
				Assert.Equal(2, join.a & 0xFF);     // bet id of slot 2
			}
			finally
			{
				Harness.UseAccount("guest001");
				PlayerReplies.Of(Harness.Server).Clear();
			}
		}

		// Job: View own/other player profile
		[Fact]
		public void OwnProfileFromTheTopBarAndARecommendedPlayersProfile()
		{
			PlayerReplies.Of(Harness.Server).Clear();
			SocialWorld.Lobby();    // newpal is recommended, not a friend
			int mark = Harness.Mark();
			OpenOwnProfile();
			// Opening the own profile sends one view request for Me with kind 1; the achievements
			// tab sends the same id with kind 2.
			Assert.Equal(new[] { ((int)Me, 1) }, RewardsTests.Actions(PlayerReplies.ACT_VIEW_OTHER_INFO, mark));
			// The expected text is the server balance formatted as the labels are, with 3 and ",";
			// both the coin and highest-coins labels must equal it.
			string coins = GMethod.conversionCashPoint(GameServer.Coins.Of(Harness.Server, "guest001"), 3, ",");
			Assert.Equal(coins, RewardsTests.Text(Info, "object_profile/label_coin"));
			Assert.Equal(coins, RewardsTests.Text(Info, "object_profile/label_highest_coins_num"));
			// The add-friend button is hidden on the own profile and shown on newpal's.
			Assert.False(RewardsTests.Ui(Info, "object_profile/button_add_friend").activeSelf);
			Harness.Click(RewardsTests.Ui(Info, "button_back"));

			// the SNS bar's recommended player's face
			cs_lobby_main.getInstance.showSNSBar();
			EngineHost.RunFrames(10);
			mark = Harness.Mark();
			SocialWorld.Click(cs_lobby_main.getInstance.getNguiSnsBar, "obj_panel_sns_bar/obj_recommend/button_face");
			Assert.True(Harness.Until(() => RewardsTests.Text(Info, "object_profile/label_name") == "newpal"
				&& RewardsTests.Ui(Info, "object_profile").activeInHierarchy), "other profile shown");
			// newpal's view request carries newpal's account id, not Me.
			Assert.Equal(new[] { ((int)SocialWorld.NewPal.AccId, 1) }, RewardsTests.Actions(PlayerReplies.ACT_VIEW_OTHER_INFO, mark));
			Assert.Equal(GMethod.conversionCashPoint(GameServer.Coins.Of(Harness.Server, "newpal"), 3, ","), RewardsTests.Text(Info, "object_profile/label_coin"));
			Assert.True(RewardsTests.Ui(Info, "object_profile/button_add_friend").activeSelf);
		}

		// Job: Achievements & share
		[Fact]
		public void AchievementsTabShowsTheFinishedAchievementsInColour()
		{
			Lobby();
			// Written under a lock on the PlayerReplies object, after login but before the profile
			// opens, so the profile's score of 10 comes from this planted achievement.
			lock (PlayerReplies.Of(Harness.Server)) PlayerReplies.Of(Harness.Server).Achievements[Me] = new System.Collections.Generic.HashSet<int> { 1 };
			OpenOwnProfile();
			Assert.Equal("10", RewardsTests.Text(Info, "object_profile/label_achievement"));     // achievement.xml 1: 10 points

			int mark = Harness.Mark();
			Harness.Click(RewardsTests.Ui(Info, "button_achievements"));
			// Fetched before the labels exist; the Until below polls its children until
			// "Achievement 1" appears.
			Transform list = RewardsTests.Ui(Info, "object_achievements/scroll_view_achievements").transform;
			Assert.True(Harness.Until(() => list.GetComponentsInChildren<UILabel>().Any(l => l.text == "Achievement 1")), "achievements shown");
			Assert.Equal(new[] { ((int)Me, 2) }, RewardsTests.Actions(PlayerReplies.ACT_VIEW_OTHER_INFO, mark));
			// The achievement's button is the parent of its name label; a white icon is what the
			// test takes as shown in colour.
			Transform button = list.GetComponentsInChildren<UILabel>().First(l => l.text == "Achievement 1").transform.parent;
			Assert.True(cs_player_self_data.getInstance.achievement_info.isFinishAchievement(1));
			Assert.Equal(Color.white, button.Find("icon").GetComponent<UISprite>().color);
			// the second kind's button (main type 7, cs_achievement_def.ACHI_UI_DISPLAY_ORDER) shows that kind's achievements
			Harness.Click(RewardsTests.Ui(Info, "object_achievements/scroll_view_kind_btn/UIGrid").transform.GetChild(1).gameObject);
			Assert.True(Harness.Until(() => list.GetComponentsInChildren<UILabel>().Any(l => l.text == "Achievement 3")), "second kind shown");
		}

		// Job: Achievements & share
		[Fact]
		public void FirstSpinAchievementHintSharesTheAchievement()
		{
			try
			{
				// The helper also clears the player data, so achievement 4 starts unfinished.
				SlotWithPlayRecords();
				Assert.False(cs_player_self_data.getInstance.achievement_info.isFinishAchievement(4));
				Harness.Click(Slot.SpinButton);     // achievement.xml 4: First Spin (spin once)
				cs_ngui_hint hint = cs_slot_main.getInstance.getNguiHint;
				GameObject enter = RewardsTests.Ui(hint, "posAnchor/achi/button_enter");
				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.achievement_info.isFinishAchievement(4)), "achievement finished");
				// the hint slides in; it takes the click once it is in place
				Assert.True(Harness.Until(() => enter.activeInHierarchy && !Holoville.HOTween.HOTween.IsTweening(hint.posAnchor.transform)), "achievement hint");
				// The hint's icon sprite is named after the achievement id, here 4.
				Assert.Equal("itemicon_4", RewardsTests.Ui(hint, "posAnchor/achi/sprite_achi").GetComponent<UISprite>().spriteName);

				int mark = Harness.Mark();
				// Taken from the server's balance before the claim; the payout check compares the
				// client's money with this plus 500.
				double before = Coins.Of(Harness.Server, "guest001");
				Harness.Click(enter);
				// The wait ends on the first share; the Equal then requires exactly one, for
				// achievement 4 with 1.
				Assert.True(Harness.Until(() => RewardsTests.Actions(PlayerReplies.ACT_SHARE_ACHIEVEMENT, mark).Length > 0), "shared");
				Assert.Equal(new[] { (4, 1) }, RewardsTests.Actions(PlayerReplies.ACT_SHARE_ACHIEVEMENT, mark));
				// the claim pays achievement.xml's reward_money, 500
				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + 500), "reward paid");
			}
			finally
			{
				PlayerReplies.Of(Harness.Server).Clear();
			}
		}

		// Job: Achievements & share
		[Fact]
		public void AchievementHintAfterAnUnclaimedOneTakesNoClickWhileSlidingIn()
		{
			try
			{
				SlotWithPlayRecords();
				cs_ngui_hint hint = cs_slot_main.getInstance.getNguiHint;
				GameObject enter = RewardsTests.Ui(hint, "posAnchor/achi/button_enter");
				UISprite icon = RewardsTests.Ui(hint, "posAnchor/achi/sprite_achi").GetComponent<UISprite>();
				// the first spin's hint (achievement.xml 4) is left to time out; the tenth spin's (achievement.xml 1) follows it
				Slot.LosingSpin(3, Slot.SpinButton);
				Assert.True(Harness.Until(() => enter.activeInHierarchy && icon.spriteName == "itemicon_4"), "first hint");
				// Setting the count to 9 makes the next spin the tenth, which finishes achievement
				// 1.
				lock (PlayerReplies.Of(Harness.Server)) PlayerReplies.Of(Harness.Server).Spins[Me] = 9;
				Slot.LosingSpin(3, Slot.SpinButton);
				// This wait also requires the tween to be running, so the test catches the second
				// hint while it is still sliding; it allows up to 6000.
				Assert.True(Harness.Until(() => icon.spriteName == "itemicon_1" && enter.activeInHierarchy
					&& Holoville.HOTween.HOTween.IsTweening(hint.posAnchor.transform), 6000), "second hint sliding in");

				// a click while it slides in is not taken; the click once it is in place claims it, once
				int mark = Harness.Mark();
				// This first click lands while the hint is still tweening and must not claim.
				Harness.Click(enter);
				Assert.True(Harness.Until(() => !Holoville.HOTween.HOTween.IsTweening(hint.posAnchor.transform)), "in place");
				// The second click comes after the tween has stopped and is the one expected to
				// claim.
				Harness.Click(enter);
				Assert.True(Harness.Until(() => RewardsTests.Actions(PlayerReplies.ACT_SHARE_ACHIEVEMENT, mark).Length > 0), "shared");
				// 300 frames give any extra share request time to arrive before the Equal demands
				// a single (1, 1).
				EngineHost.RunFrames(300);
				Assert.Equal(new[] { (1, 1) }, RewardsTests.Actions(PlayerReplies.ACT_SHARE_ACHIEVEMENT, mark));
			}
			finally
			{
				PlayerReplies.Of(Harness.Server).Clear();
			}
		}

		// Job: Level-up / big-win popups & share
		[Fact]
		public void SpinPastALevelShowsTheLevelUpPopup()
		{
			PlayerReplies.Of(Harness.Server).Clear();
			Facebook.Unity.FB.StandInUserId = cs_setting_file.getString("facebook_user_id");
			Facebook.Unity.FB.StandInToken = cs_setting_file.getString("facebook_token");
			try
			{
				Harness.StartToLogin();
				Harness.Click("button_facebook");
				Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
				Harness.JoinGame(3, 1, "_InGame");
				Assert.True(Harness.Until(() => Slot.SpinButton.activeInHierarchy), "spin button");
				int mark = Harness.Mark();
				double money = cs_player_self_data.getInstance.full_show_info.money;
				// A no-win outcome, so money changes only by the stake and the level reward.
				Slots.Next = new Slots.Outcome();   // no win
				Harness.Click(Slot.SpinButton);
				cs_g_message_manager messages = cs_main.getInstance.getCsMM;
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.LEVELUP), "level-up popup");
				// the spin's stake is the experience won (level.xml: 500 for level 2, exp in hundreds)
				Request spin = Harness.Sent(18, mark).Select(r => new Request(r.Payload)).First(r => r.ReadByte() == 3 && r.ReadShort() == Slots.CMD_SPIN_FAST);
				// The stake is the product of the next byte, uint and byte; for example 2, 250 and
				// 1 give 500.
				double stake = (double)spin.ReadByte() * spin.ReadUInt() * spin.ReadByte();
				// The level is looked up with the stake as experience; it must be above 1, so this
				// one spin crosses a level.
				int level = cs_xml_data.getInstance.getLevelByExp(stake);
				Assert.True(level > 1);
				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.main_level == level), "new level");
				Assert.Equal(stake, cs_player_self_data.getInstance.full_show_info.main_exp);
				cs_ngui_base popup = messages.GetNguiMessageObj();
				int reward = cs_xml_data.getInstance.getLevelData(level).getReward;
				Assert.Equal(reward.ToString(), RewardsTests.Text(popup, "tween/anchor/label_coin_num"));
				// Expected money is the start minus the stake plus the level reward.
				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == money - stake + reward), "the reward paid");
				// Word boundaries keep level 2 from matching inside 12 or 20.
				Assert.Matches("\\b" + level + "\\b", RewardsTests.Text(popup, "tween/anchor/label_level"));   // the new level, in the start's text

				// the share posts the level's feed, linked to the login's app URL, then closes the popup
				EngineHost.RunFrames(1);
				Harness.Click(RewardsTests.Ui(popup, "tween/anchor/button_share"));
				Assert.True(Harness.Until(() => popup.beDestroyed || !messages.isWorkMsg()), "shared and closed");
			}
			finally
			{
				PlayerReplies.Of(Harness.Server).Clear();
				Facebook.Unity.FB.StandInUserId = null;
				Facebook.Unity.FB.StandInToken = null;
				Facebook.Unity.FB.LogOut();
			}
		}

		// Job: Leaderboards (rank)
		[Fact]
		public void RankTabShowsTheWeeksRankingAroundThePlayer()
		{
			PlayerReplies.Of(Harness.Server).Clear();
			// club001 is added to the server's players before login, so it appears in the
			// rankings.
			SocialWorld.Lobby(setup: d => d.AddPlayer("club001"));    // the server knows guest001, pal001, pal002, newpal and club001 (level 15)
			OpenOwnProfile();
			int mark = Harness.Mark();
			Harness.Click(RewardsTests.Ui(Info, "button_rank"));
			Transform list = RewardsTests.Ui(Info, "object_rank/rank_list").transform;
			// Collects the texts of the label_id labels with trailing NULs trimmed, since
			// nicknames arrive NUL-padded.
			System.Func<string[]> names = () => list.GetComponentsInChildren<UILabel>().Where(l => l.name == "label_id").Select(l => l.text.TrimEnd('\0')).ToArray();
			Assert.True(Harness.Until(() => names().Contains("guest001")), "ranking shown");

			(int a, int b)[] acts = RewardsTests.Actions(PlayerReplies.ACT_RANK, mark);
			// The first rank action must be the open with 0; the opened action for this week's
			// personal ranking may come anywhere after it.
			Assert.Equal((PlayerReplies.RANK_OPEN, 0), acts[0]);
			Assert.Contains((PlayerReplies.RANK_OPENED, cs_rank_def.kind_personal_this), acts);
			cs_rank_manager ranks = cs_main.getInstance.getCsRM;
			// Single requires exactly one row with the own account id.
			cs_rank_payer_info me = ranks.getDataPersonal(cs_rank_def.kind_personal_this)._info.Single(r => r._nAccID == Me);
			Assert.Equal(ranks.RankThisWeek, me._nRank);
			Assert.Subset(new System.Collections.Generic.HashSet<string> { "guest001", "pal001", "pal002", "newpal", "club001" }, names().ToHashSet());
			// Rows with account id 0 are skipped; every other ladder row's score must equal the
			// server's coins for its trimmed nickname.
			Assert.All(ranks.getDataLadder(cs_rank_def.kind_personal_this)._info.Where(r => r._nAccID != 0),
				r => Assert.Equal(Coins.Of(Harness.Server, r._sNickName.TrimEnd('\0')), r._fScore));

			// the level tab: by exp, each row at its player's level
			EngineHost.RunFrames(1);
			Harness.Click(RewardsTests.Ui(Info, "object_rank/button_rank_level"));
			cs_rank_payer_info top = ranks.getDataLadder(cs_rank_def.kind_ladder_level)._info[0];
			Assert.True(Harness.Until(() => top._sNickName.TrimEnd('\0') == "club001" && names().Contains("club001")), "level tab shown");
			Assert.Equal(15, top._nLevel);
			// The level tab's score is the player's server exp divided by 100.
			Assert.Equal(PlayerReplies.Exp(Harness.Server, (uint)top._nAccID, "club001") / 100, top._fScore);

			// another tab, and back before it has loaded: the screen and its loading close
			EngineHost.RunFrames(1);
			Harness.Click(RewardsTests.Ui(Info, "object_rank/button_last_week"));
			cs_ngui_load_page loading = cs_main.getInstance.getNguiLoadPage;
			// The loading page is checked at once, right after the last-week tab is clicked.
			Assert.True(loading.visible);
			Harness.Click(RewardsTests.Ui(Info, "button_back"));
			EngineHost.RunFrames(100);
			// After back and 100 frames, both the profile and its loading page must be hidden.
			Assert.False(Info.visible);
			Assert.False(loading.visible);
		}

		// Job: VIP info / VIP level-up
		[Fact]
		public void PaidCoinsRaiseTheVipLevel()
		{
			PlayerReplies.Of(Harness.Server).Clear();
			// The finally block resets this and also has the server forget guest001's coins.
			Prime31.GoogleIAB.StandInAnswerPaid = true;     // this test's purchase is paid
			try
			{
				Harness.StartToLobby();
				Assert.Equal(1, cs_player_self_data.getInstance.vip_level);
				double money = cs_player_self_data.getInstance.full_show_info.money;
				Harness.Click(RewardsTests.Ui(cs_lobby_main.getInstance.getNguiTopBar, "button_inAppPurchase"));
				cs_ngui_InAppPurchase shop = cs_lobby_main.getInstance.getNguiInAppPurchase;
				Transform list = null;
				// list is assigned inside the lambda, so it is available once exactly 7 offers are
				// listed.
				Assert.True(Harness.Until(() => (list = shop.panelGameObj.transform.Find("content/iap_content/Scroll_InAppPurchase/content")) != null
					&& list.childCount == 7), "offers shown");
				EngineHost.RunFrames(1);     // the offers on screen
				int mark = Harness.Mark();
				SocialWorld.ClickRow(list.GetChild(0).Find("button"));     // 6,500,000 coins for 6500: VIP 4 (vipfactor.xml 5000)

				cs_g_message_manager messages = cs_main.getInstance.getCsMM;
				Assert.True(Harness.Until(() => messages.isWorkMsg() && messages.GetMsgType() == MessageEnum.VIP_UP), "VIP level-up");
				// Exactly one purchase-finish command must have been sent since the mark.
				Assert.Single(Harness.Sent(PlayerReplies.CMD_MDP_FINISH, mark));
				Assert.Equal(4, cs_player_self_data.getInstance.vip_level);
				Assert.Equal(6500, cs_player_self_data.getInstance.total_pay);
				// The purchase adds 6,500,000 coins to the client's money.
				Assert.Equal(money + 6500000, cs_player_self_data.getInstance.full_show_info.money);
				cs_ngui_base popup = messages.GetNguiMessageObj();
				Assert.Equal("vip_icon_19", RewardsTests.Ui(popup, "sprite_vipIcon").GetComponent<UISprite>().spriteName);
				// the VIP page shows the new level
				cs_ngui_vip_info page = cs_lobby_main.getInstance.getNguiVipInfo;
				Assert.Equal("vip_icon_19", RewardsTests.Ui(page, "top_bar_not_to_max(Clone)/now_lv").GetComponent<UISprite>().spriteName);

				EngineHost.RunFrames(1);
				Harness.Click(RewardsTests.Ui(popup, "button_ok"));
				// Checked once, right after the click, without a wait; any of the three conditions
				// passes.
				Assert.True(popup.beDestroyed || !messages.isWorkMsg() || messages.GetNguiMessageObj() != popup);
			}
			finally
			{
				Prime31.GoogleIAB.StandInAnswerPaid = false;
				PlayerReplies.Of(Harness.Server).Clear();
				GameServer.Coins.Forget(Harness.Server, "guest001");
			}
		}

		// Job: Settings: sound, auto-skip flags
		[Fact]
		public void SoundButtonAndSavedAutoSkipFlag()
		{
			Lobby();
			cs_ngui_top_bar bar = cs_lobby_main.getInstance.getNguiTopBar;
			Assert.True(cs_main.getInstance.getCsAudioM.isOn);
			Harness.Click(RewardsTests.Ui(bar, "button_set"));
			Harness.Click(RewardsTests.Ui(bar, "sub_menu_set/Scroll_menu/content/button_sound"));
			Assert.False(cs_main.getInstance.getCsAudioM.isOn);
			// The saved Sound preference is 0 when off and 1 when on; pick_list_icon06 is the off
			// icon.
			Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
			Assert.Equal("pick_list_icon06", RewardsTests.Ui(bar, "sub_menu_set/Scroll_menu/content/button_sound/Background").GetComponent<UISprite>().spriteName);
			Harness.Click(RewardsTests.Ui(bar, "sub_menu_set/Scroll_menu/content/button_sound"));
			Assert.True(cs_main.getInstance.getCsAudioM.isOn);
			Assert.Equal(1, PlayerPrefs.GetInt("Sound"));

			try
			{
				Harness.JoinGame(3, 1, "_InGame");
				// Index 1 is the skip-big-win flag; the click below sends it as action (4, 1).
				Assert.False(cs_main.getInstance.getCsGc.isAutoSpinSkip[1]);
				int mark = Harness.Mark();
				Harness.Click(Slot.Button("menu_button_2/object_auto_skip/button_skip_big_win"));
				Assert.True(Harness.Until(() => RewardsTests.Actions(PlayerReplies.ACT_AUTO_SKIP, mark).Length > 0), "flag sent");
				Assert.Equal(new[] { (4, 1) }, RewardsTests.Actions(PlayerReplies.ACT_AUTO_SKIP, mark));

				// the flag is kept by the server: the next login brings it back
				Harness.StartToLobby();
				// A fresh login brings the flag back from the server, so index 1 becomes true.
				Assert.True(Harness.Until(() => cs_main.getInstance.getCsGc.isAutoSpinSkip[1]), "flag saved");
			}
			finally
			{
				PlayerReplies.Of(Harness.Server).Clear();
			}
		}
	}
}

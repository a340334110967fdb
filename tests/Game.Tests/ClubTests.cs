/*
 * Drives the lobby's club screen against the test server's social world. Each test builds its
 * clubs and players in a setup callback, logs in through Start or SocialWorld.Lobby, and opens the
 * screen with OpenClub. It then clicks the screen's buttons through Obj, Click and ClickRow, which
 * resolve paths under the club panel. Each test checks three things: the packets sent since a
 * Harness.Mark, the client's club model in getCC, and the server-side Club read through World. A
 * mark taken after typing or setup limits a check to the packets of the click that follows it.
 */
using System.Linq;
using System.Text;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group F: the club, through cs_ngui_club's own buttons and cs_club_control's handlers.</summary>
	public class ClubTests
	{
		/// <summary>
		/// The same SocialData the setup callbacks fill; some reads after the client acts take its
		/// lock before looking at a club's fields.
		/// </summary>
		static SocialData World { get { return SocialWorld.Data; } }

		/// <summary>club001 (settings.json starts it at level 15, the level the lobby's club button asks).</summary>
		static uint Me { get { return Harness.Server.AccountId("club001"); } }

		/// <summary>The shared lobby with no club in the world, then the given setup, logged in as club001.</summary>
		static void Start(System.Action<SocialData> setup = null)
		{
			// the client learns its club (none, or the one set up) the game's own way: it asks at login
			SocialWorld.Lobby("club001", setup);
			// The expected flag comes from the server world after setup, so a setup that places
			// club001 in a club waits for hasClub true and every other setup waits for false.
			bool mine = World.ClubOf(Me) != null;
			// The client learns its club from a reply, so this polls until its flag matches the
			// world instead of reading it once.
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.hasClub == mine), "own club known");
			EngineHost.RunFrames(5);
		}

		/// <summary>Another player's club, joined at once or by approval.</summary>
		static Club OthersClub(SocialData d, string president, string title, int apply)
		{
			// The president is added as a new player and the club is made under that account;
			// callers set further fields such as Money on the returned club.
			Club c = d.NewClub(d.AddPlayer(president).AccId);
			c.Title = title;
			// APPLY_AUTO lets a quick join enter at once; APPLY_MANUAL leaves joiners to be
			// approved, so a quick join finds no club.
			c.Apply = apply;
			return c;
		}

		/// <summary>
		/// Every Obj path is relative to this screen's panelGameObj.
		/// </summary>
		static cs_ngui_club Screen { get { return cs_lobby_main.getInstance.getNguiClub; } }

		static GameObject Obj(string path)
		{
			Transform t = Screen.panelGameObj.transform.Find(path);
			// A node missing from its path fails here with the path as the message, not later as a
			// null reference.
			Assert.True(t != null, path);
			return t.gameObject;
		}

		/// <summary>
		/// The two frames after the press let the screen's handlers and any page switch run before
		/// the next lookup.
		/// </summary>
		static void Click(string path) { Harness.Click(Obj(path)); EngineHost.RunFrames(2); }

		/// <summary>
		/// A click on a button of a row the screen made from a prefab, once a frame has shown it (a part of an
		/// unshipped prefab is made when first looked for, and gets its panel's forwarder in that frame).
		/// </summary>
		static void ClickRow(Transform t)
		{
			// A row or child that was never made fails here by name.
			Assert.True(t != null, "row button");
			EngineHost.RunFrames(1);
			Harness.Click(t.gameObject);
			EngineHost.RunFrames(2);
		}

		/// <summary>The player's own club, with the given members (account, class).</summary>
		static Club MyClub(SocialData d, string title, params Player[] members)
		{
			// club001 makes the club, so it is the president; each given player is added with
			// MEMBER class, so Pal and Pal2 bring the count to three.
			Club c = d.NewClub(Me);
			c.Title = title;
			// Members is written by key, so a player passed twice is only stored once.
			foreach (Player p in members) c.Members[p.AccId] = ClubReplies.MEMBER;
			return c;
		}

		static string Label(string path) { return Obj(path).GetComponent<UILabel>().text; }

		/// <summary>The lobby's club button (cs_ngui_select_table; it asks level 15).</summary>
		static void OpenClub()
		{
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.isSystemOpen), "club system open");
			SocialWorld.Click(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_club");
			EngineHost.RunFrames(5);
		}

		static string ShortText(GameServer.Request r)
		{
			// The string is length-prefixed: an i16 byte count, then that many bytes as UTF-8;
			// "LuckyStars" comes as 10 and its ten bytes.
			int len = r.ReadShort();
			byte[] b = new byte[len];
			for (int i = 0; i < len; i++) b[i] = (byte)r.ReadByte();
			return Encoding.UTF8.GetString(b);
		}

		// Job: Create club
		[Fact]
		public void ClubButtonOpensTheClubsForALevel15Player()
		{
			// settings.json starts club001 at level 15, the level the lobby's club button asks; the user logs in as it
			Harness.StartToLobbyAs("club001");
			// The cast lets the check compare ints whatever numeric type main_level has.
			Assert.Equal(15, (int)cs_player_self_data.getInstance.full_show_info.main_level);
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.isSystemOpen), "club system open");

			SocialWorld.Click(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_club");
			// Without a club, the screen opens on the find page.
			Assert.True(Harness.Until(() => Screen != null && Screen.visible && Obj("panel_club_find_main").activeInHierarchy), "the clubs");
		}

		// Job: Create club
		[Fact]
		public void CreateClub()
		{
			// Without a setup, club001 has no club, so the find page offers the create button.
			Start();
			OpenClub();
			Click("panel_club_find_main/button_create");
			Harness.TypeInto(Obj("panel_club_create/obj_name/input_name"), "LuckyStars");
			Harness.TypeInto(Obj("panel_club_create/obj_desc/input_desc"), "Spin together");
			// The mark and the money are taken after typing, so only the create and its cost are
			// compared.
			int mark = Harness.Mark();
			double before = cs_player_self_data.getInstance.full_show_info.money;
			Click("panel_club_create/button_ok");
			// Two oks are needed: the form's, then the one on the message box that follows it.
			Click("panel_club_message/button_ok");
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.hasClub), "club created");
			EngineHost.RunFrames(10);
			// the club costs clubsetting.xml's CREATE_COST
			Assert.Equal(before - cs_xml_data.getInstance.getClubSetting(ClubSetting.CREATE_COST), cs_player_self_data.getInstance.full_show_info.money);

			// Exactly one create command went out since the mark; its body opens with the name as
			// a short string.
			GameServer.Request create = Assert.Single(Harness.Sent(ClubReplies.CMD_CREATE_CLUB, mark));
			Assert.Equal("LuckyStars", ShortText(create));
			Assert.Equal("LuckyStars", cs_main.getInstance.getCC.myClub.title);
			// With a club, the screen shows the info page and its name label.
			Assert.Equal("LuckyStars", Label("panel_club_info_main/obj_info/obj_name/label_name"));
		}

		// Job: Join club (apply / quick join / random)
		[Fact]
		public void QuickJoinClub()
		{
			// The only club in the world takes members at once, so the fast join lands in it.
			Start(d => OthersClub(d, "pres001", "OpenDoors", ClubReplies.APPLY_AUTO));
			OpenClub();
			int mark = Harness.Mark();
			Click("panel_club_find_main/button_auto_join");
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.hasClub), "club joined");

			Assert.Single(Harness.Sent(ClubReplies.CMD_CLUB_FAST_JOIN, mark));
			Assert.Equal("OpenDoors", cs_main.getInstance.getCC.myClub.title);
			// A quick join gives plain membership, not a leader's class.
			Assert.Equal(ClubClass.MEMBER, cs_main.getInstance.getCC.myClub._class);
		}

		// Job: Join club (apply / quick join / random)
		[Fact]
		public void QuickJoinWithNoOpenClubSaysSo()
		{
			Start(d => OthersClub(d, "pres003", "ByRequest", ClubReplies.APPLY_MANUAL));
			OpenClub();
			Click("panel_club_find_main/button_auto_join");
			// the answer's "club does not exist" is the client's message 7392
			Assert.True(Harness.Until(() => SocialWorld.ShownTexts().Contains(cs_xml_data.getInstance.getStr(7392))), "no-club message");
			// Without an open club, the client is left without a club.
			Assert.False(cs_main.getInstance.getCC.hasClub);
		}

		// Job: Search club by ID
		[Fact]
		public void SearchClubById()
		{
			uint id = 0;
			// id is set by the setup callback and read once Start has returned.
			Start(d => id = OthersClub(d, "pres002", "FarAway", ClubReplies.APPLY_MANUAL).Id);
			OpenClub();
			Click("panel_club_find_main/button_find");
			// The field's value is set directly, not typed; the search sends what the field holds.
			Obj("panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/input_club_id").GetComponent<UIInput>().value = id.ToString();
			int mark = Harness.Mark();
			Click("panel_club_find/obj_club_list/obj_scroll_view/grid/list_club_search/button_search");
			Assert.True(Harness.Until(() => Harness.Sent(ClubReplies.CMD_SEARCH_CLUB_BY_ID, mark).Length > 0));
			// Twenty frames give the search reply time to fill the list before its labels are
			// read.
			EngineHost.RunFrames(20);

			GameServer.Request search = Assert.Single(Harness.Sent(ClubReplies.CMD_SEARCH_CLUB_BY_ID, mark));
			// The search body is the club's u32 id.
			Assert.Equal(id, search.ReadUInt());
			// Inactive labels are included, so the title matches wherever the result row sits.
			Assert.Contains("FarAway", Screen.panelGameObj.GetComponentsInChildren<UILabel>(true).Select(l => l.text));
		}

		// Job: View club & members
		[Fact]
		public void ViewClubMembers()
		{
			// HomeClub holds club001 and pal001.
			Start(d => MyClub(d, "HomeClub", SocialWorld.Pal));
			OpenClub();
			int mark = Harness.Mark();
			Click("panel_club_info_main/tabs/tab_member_off");
			Assert.True(Harness.Until(() => Harness.Sent(ClubReplies.CMD_GET_CLUB_MEMBER_INFO, mark).Length > 0), "member info asked");
			EngineHost.RunFrames(20);

			Assert.Single(Harness.Sent(ClubReplies.CMD_GET_CLUB_MEMBERS, mark));
			// The member-info request may go out more than once, so only the latest one is read.
			GameServer.Request info = Harness.Sent(ClubReplies.CMD_GET_CLUB_MEMBER_INFO, mark).Last();
			Assert.Equal(2, info.ReadInt());
			Assert.Equal("HomeClub", Label("panel_club_info_main/obj_info/obj_name/label_name"));
			Transform grid = Obj("panel_club_info_main/obj_members/obj_content/obj_scroll_view/grid").transform;
			// pal001's name has to appear among the member grid's labels.
			Assert.Contains("pal001", grid.GetComponentsInChildren<UILabel>(true).Select(l => l.text));
		}

		// Job: Leave / kick / dismiss
		[Fact]
		public void LeaveClub()
		{
			Start(d =>
			{
				Club c = OthersClub(d, "pres003", "LeaveMe", ClubReplies.APPLY_AUTO);
				// club001 is a plain member of pres003's club, not its president.
				c.Members[Me] = ClubReplies.MEMBER;
			});
			OpenClub();
			// The leave button sits on the config page that this button opens.
			Click("panel_club_info_main/obj_info/button_config");
			int mark = Harness.Mark();
			Click("panel_club_config/button_leave_club");
			Click("panel_club_message/button_ok");
			Assert.True(Harness.Until(() => !cs_main.getInstance.getCC.hasClub), "left the club");

			GameServer.Request quit = Assert.Single(Harness.Sent(ClubReplies.CMD_QUIT_CLUB, mark));
			// The quit body carries club001's own account id.
			Assert.Equal(Me, quit.ReadUInt());
			// The server world no longer has club001 in any club.
			Assert.Null(World.ClubOf(Me));
		}

		// Job: Manage: roles, donate, level up, join rules, notice
		[Fact]
		public void DonateToClub()
		{
			// the club's money just short of level 2's cost (clubsetting.xml UPGRADE_COST2)
			double cost2 = cs_xml_data.getInstance.getClubSetting(ClubSetting.UPGRADE_COST2), start = cost2 - 1;
			// mine is kept so the server-side level can be read after the refused upgrade.
			Club mine = null;
			// The club starts one short of level 2's cost: with a cost of 10000 it holds 9999, and
			// any donation makes the upgrade affordable.
			Start(d => (mine = MyClub(d, "RichClub")).Money = start);
			OpenClub();
			Click("panel_club_info_main/obj_info/obj_table/obj_money/button_donate");
			int mark = Harness.Mark();
			double before = cs_player_self_data.getInstance.full_show_info.money;
			Click("panel_club_donate/button_donate");
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.myClub.property_money > start), "donated");
			EngineHost.RunFrames(5);

			// The donation's size isn't fixed by the test; it is read from the donate packet's
			// double body.
			double money = Assert.Single(Harness.Sent(ClubReplies.CMD_CLUB_DONATE, mark)).ReadDouble();
			Assert.True(money > 0);
			Assert.Equal(start + money, cs_main.getInstance.getCC.myClub.property_money);
			// StartsWith leaves room for anything the label shows after the amount.
			Assert.StartsWith(GMethod.conversionCash(start + money), Label("panel_club_info_main/obj_info/obj_table/obj_money/label_money_num"));
			Assert.Equal(before - money, cs_player_self_data.getInstance.full_show_info.money);

			// the level-up takes level 2's cost from the club's money
			Click("panel_club_info_main/obj_info/button_upgrade");
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.myClub.level == 2), "level 2");
			// Worked through: 9999 plus a 500 donation is 10499, and the upgrade leaves 10499 −
			// 10000 = 499.
			Assert.Equal(start + money - cost2, cs_main.getInstance.getCC.myClub.property_money);
			// level 3's cost is more than the club has left: refused
			mark = Harness.Mark();
			Click("panel_club_info_main/obj_info/button_upgrade");
			// The second upgrade is checked by its request going out; the level must stay
			// unchanged afterwards.
			Assert.True(Harness.Until(() => Harness.Sent(ClubReplies.CMD_CLUB_LEVEL_UP, mark).Length > 0), "level-up asked");
			EngineHost.RunFrames(5);
			Assert.Equal(2, cs_main.getInstance.getCC.myClub.level);
			// The server's club is read under World's lock and must still be at level 2.
			lock (World) Assert.Equal(2, mine.Level);
		}

		// Job: Manage: roles, donate, level up, join rules, notice
		[Fact]
		public void JoinRuleChangesByItsToggle()
		{
			Club mine = null;
			Start(d => mine = MyClub(d, "RuleClub"));     // joined at once
			OpenClub();
			Click("panel_club_info_main/obj_info/button_config");
			int mark = Harness.Mark();
			// The checkbox flips the rule to review, but the change is only sent when ok is
			// pressed.
			Click("panel_club_config/obj_options/checkbox_review");
			Click("panel_club_config/button_ok");
			Assert.True(Harness.Until(() => Harness.Sent(ClubReplies.CMD_CLUB_APPLY_SETTING, mark).Length > 0), "rule sent");
			EngineHost.RunFrames(10);

			// The apply-setting body is a single byte, here APPLY_MANUAL.
			Assert.Equal(ClubReplies.APPLY_MANUAL, Assert.Single(Harness.Sent(ClubReplies.CMD_CLUB_APPLY_SETTING, mark)).ReadByte());
			lock (World) Assert.Equal(ClubReplies.APPLY_MANUAL, mine.Apply);
		}

		// Job: Chat (lobby/club/in-game)
		[Fact]
		public void ClubChatReachesTheMembersOnline()
		{
			// Disposing pres005's connection at the end of the block takes it offline for later
			// tests.
			using (OtherPlayer pres = new OtherPlayer("pres005"))
			{
				// The setup makes pres005 a member of club001's club; its StartPlaying then puts
				// it online to receive club chat.
				Start(d => MyClub(d, "ChatClub", d.AddPlayer("pres005")));
				pres.Send(Cmd.StartPlaying);
				// the lobby's chat button, the club page: a line typed there reaches pres005
				cs_ngui_chat chat = cs_lobby_main.getInstance.getNguiChat;
				SocialWorld.Click(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_chat");
				SocialWorld.Click(chat, "panel_chat_main/button_goChatClub");
				Harness.TypeInto(SocialWorld.Obj(chat, "panel_chat_main/chat_main/panel_input/Input"), "hello club");
				SocialWorld.Click(chat, "panel_chat_main/chat_main/panel_input/button_enter");
				// A line counts only if it is of the club chat type and its raw payload holds the
				// typed text.
				Assert.True(Harness.Until(() => pres.Got(Social.PRT_CHANNEL_CHAT).Any(r => r.ReadByte() == Social.CHAT_TYPE_CLUB && Encoding.UTF8.GetString(r.Payload).Contains("hello club"))), "pres005 got the line");

				// pres005's club line shows on the program's club page
				pres.Send(Social.CMD_CHANNEL_SAY, new byte[] { Social.CHAT_TYPE_CLUB }.Concat(SocialWorld.Line("hi club")).ToArray(), 1);
				GameObject view = SocialWorld.Obj(chat, "panel_chat_main/chat_main/chatViewAnchor/chatView_Club");
				// Only active labels count, so the line must be visible on the club page.
				Assert.True(Harness.Until(() => view.GetComponentsInChildren<UILabel>(false).Any(l => l.name == "Label_content" && l.text.Contains("hi club"))), "pres005's line shown");
			}
		}

		// Job: Club ranking & rank reward
		[Fact]
		public void ClubRanking()
		{
			Start(d =>
			{
				// The money sets the order: 100 against 5000 puts SmallClub below TopClub.
				MyClub(d, "SmallClub").Money = 100;
				OthersClub(d, "pres004", "TopClub", ClubReplies.APPLY_AUTO).Money = 5000;
			});
			OpenClub();
			int mark = Harness.Mark();
			Click("panel_club_info_main/tabs/tab_leader_off");
			// The wait is on the reward check; the three ladder requests are compared after twenty
			// frames.
			Assert.True(Harness.Until(() => Harness.Sent(ClubReplies.CMD_HAVE_CLUB_LADDER_REWARD, mark).Length > 0), "ladder asked");
			EngineHost.RunFrames(20);

			// The three ladder types are sorted first, so the order the tab sends them in doesn't
			// matter.
			Assert.Equal(new[] { 0, 1, 2 }, Harness.Sent(ClubReplies.CMD_GET_CLUB_LADDER, mark).Select(r => r.ReadShort()).OrderBy(t => t).ToArray());
			Assert.Contains("TopClub", Screen.panelGameObj.transform.Find("panel_club_info_main/obj_leaderboard").GetComponentsInChildren<UILabel>(true).Select(l => l.text));

			// the club ranks second: clubrankreward.xml's row of ranks 1-3 gives its reward, taken by the wheel
			double before = cs_player_self_data.getInstance.full_show_info.money;
			Click("panel_club_info_main/obj_leaderboard/obj_catagory/button_get_reward");
			Transform wheel = null;
			// The wheel is the active child of the message box anchor whose name starts with the
			// prefix.
			Assert.True(Harness.Until(() => (wheel = GameObject.Find("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor").transform.Cast<Transform>()
				.FirstOrDefault(t => t.name.StartsWith("panel_message_get_rank_bonus") && t.gameObject.activeInHierarchy)) != null), "reward wheel");
			EngineHost.RunFrames(1);
			mark = Harness.Mark();
			Harness.Click(wheel.Find("button_turn").gameObject);
			// The reward is taken as exactly 10000 added to the money read before the claim.
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == before + 10000), "reward paid");
			Assert.Single(Harness.Sent(ClubReplies.CMD_GET_CLUB_LADDER_REWARD, mark));
		}

		// Job: Invite / answer invitations
		[Fact]
		public void AcceptClubInvitation()
		{
			// pres005 (settings.json: level 15) leads InviteClub and invites club001 (level 15) by its ID
			uint id = 0;
			// The first login is as pres005, the president; club001 is only added to the world,
			// not logged in.
			SocialWorld.Lobby("pres005", d =>
			{
				id = OthersClub(d, "pres005", "InviteClub", ClubReplies.APPLY_MANUAL).Id;
				d.AddPlayer("club001");
			});
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.hasClub), "own club known");
			OpenClub();
			Click("panel_club_info_main/tabs/tab_invitation_off");
			// club001 is looked up by its Gid text, typed into the invite form.
			Harness.TypeInto(Obj("panel_club_info_main/obj_invitation/obj_send/obj_enter_id/input_id"), SocialData.Gid(Me));
			Click("panel_club_info_main/obj_invitation/obj_send/obj_enter_id/button_ok");
			Assert.True(Harness.Until(() => Obj("panel_club_invite").activeInHierarchy), "club001 found");
			Click("panel_club_invite/button_ok");
			// The invitation is checked in the server world, not on screen.
			Assert.True(Harness.Until(() => World.InvitationsOf(Me).Contains(id)), "club001 invited");

			// club001 logs in and answers the invitation
			Harness.StartToLobbyAs("club001");
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsGs.isAvaliable()), "social ready");
			OpenClub();
			Assert.True(Harness.Until(() => Harness.Sent(ClubReplies.CMD_GET_CLUB_INVITATIONS).Length > 0));
			EngineHost.RunFrames(10);
			Click("panel_club_find_main/button_find");
			// Opening the find page lists the pending invitations as rows in its grid.
			Assert.True(Harness.Until(() => Obj("panel_club_find/obj_invitation/obj_scroll_view/grid").transform.childCount > 0), "invitation listed");
			Transform row = Obj("panel_club_find/obj_invitation/obj_scroll_view/grid").transform.GetChild(0);
			int mark = Harness.Mark();
			// The row comes from a prefab, so ClickRow gives it a frame before the press.
			ClickRow(row.Find("button_join"));
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.hasClub), "joined by invitation");

			GameServer.Request answer = Assert.Single(Harness.Sent(ClubReplies.CMD_MODIFY_INVITATIONS, mark));
			Assert.Equal(id, answer.ReadUInt());
			// The modify-invitations body is the club id, then 1 to accept.
			Assert.Equal(1, answer.ReadByte());
			Assert.Equal("InviteClub", cs_main.getInstance.getCC.myClub.title);
		}

		// Job: Club table (create/join/kick)
		[Fact]
		public void CreateClubTable()
		{
			Start(d => MyClub(d, "TableClub"));
			OpenClub();
			Click("panel_club_info_main/tabs/tab_room_off");
			// The create button is only checked as active for the club's leader.
			Assert.True(Obj("panel_club_info_main/obj_room/button_room_create").activeSelf, "the leader may open a table");
			int mark = Harness.Mark();
			Click("panel_club_info_main/obj_room/button_room_create");
			// Opening a table takes the client into that table's game scene.
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameClassic", 6000), "table's game joined, now " + Harness.Scene);
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.myClub.club_table != 0), "club table known");

			// a new table (0) of the selected slot (7, classic: game 14, bet 7)
			(int group, int table) = Assert.Single(RewardsTests.Actions(TableSocial.ACT_CLUB_TABLE_JOIN, mark));
			// The group packs the game into its high 16 bits and the bet into its low byte: 14 <<
			// 16 | 7 = 917511 gives (14, 7); table 0 asks for a new table.
			Assert.Equal((14, 7, 0), (group >> 16, group & 0xFF, table));
			Club club = World.ClubOf(Me);
			Assert.Equal(club.Table, cs_main.getInstance.getCC.myClub.club_table);
			// The new table seats club001 alone.
			Assert.Equal(new[] { Me }, club.TableSeats);
			Assert.Equal(1, cs_main.getInstance.getCC.myClub.club_table_count);
		}

		// Job: VIP info / VIP level-up
		[Fact]
		public void VipLockedMachineInTheMachineChangeOpensTheVipPage()
		{
			Start(d => MyClub(d, "VipClub"));
			OpenClub();
			Click("panel_club_info_main/tabs/tab_room_off");
			Click("panel_club_info_main/obj_room/button_room_change");
			// The club screen's machine-change panel is reached through getNguiSelectTable.
			cs_ngui_club_change change = Screen.getNguiSelectTable;
			SocialWorld.Click(change, "button_vip");
			// slots.xml: slot 89 asks VIP 1, slot 90 VIP 2; club001 is VIP 1, so the second row is locked
			Transform row = change.panelGameObj.transform.Find("obj_table_vip/obj_scroll_view/svi01");
			// svi01 is the VIP list's second row, shown with its lock.
			Assert.True(row.gameObject.activeSelf && row.Find("obj_lock").gameObject.activeSelf, "slot 90 listed, locked");
			ClickRow(row.Find("button"));
			// A locked row opens the VIP info page instead of choosing the machine.
			Assert.True(cs_lobby_main.getInstance.getNguiVipInfo.visible, "VIP page");
		}

		// Job: Club table (create/join/kick)
		[Fact]
		public void KickFromAndJoinClubTable()
		{
			Club club = null;
			Start(d =>
			{
				club = MyClub(d, "SeatedClub", SocialWorld.Pal, SocialWorld.Pal2);
				// The seeded table 4242 at bet 7 starts with pal001 and pal002 seated, in that
				// order.
				club.Table = 4242;
				club.TableBet = 7;
				club.TableSeats.AddRange(new[] { SocialWorld.Pal.AccId, SocialWorld.Pal2.AccId });
			});
			OpenClub();
			Click("panel_club_info_main/tabs/tab_room_off");
			const string ROOM = "panel_club_info_main/obj_room/room_member/list_club_member_";
			// Rows follow seat order, so row 1 is pal002 and row 0 is pal001.
			Assert.Equal("pal002", Label(ROOM + "1/obj_info/label_name"));
			Assert.True(Obj(ROOM + "1/obj_options/button_delete").activeSelf, "the leader may kick");
			int mark = Harness.Mark();
			Click(ROOM + "0/obj_options/button_delete");
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.myClub.club_table_count == 1), "kicked");
			EngineHost.RunFrames(5);

			// The kick action carries pal001's account id, with 0 as the table.
			Assert.Equal(new[] { ((int)SocialWorld.Pal.AccId, 0) }, RewardsTests.Actions(TableSocial.ACT_CLUB_TABLE_KICK, mark));
			Assert.Equal(new[] { SocialWorld.Pal2.AccId }, club.TableSeats);
			Assert.Equal("pal002", Label(ROOM + "0/obj_info/label_name"));
			// pal002 moves up to row 0 and the second row is hidden.
			Assert.False(Obj(ROOM + "1").activeSelf, "the kicked player's row is gone");

			// the leader takes a free seat at the club's table through the room's join button
			mark = Harness.Mark();
			Click("panel_club_info_main/obj_room/button_room_join");
			Assert.True(Harness.Until(() => Harness.Scene == "_InGameClassic", 6000), "table's game joined, now " + Harness.Scene);
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.myClub.club_table_count == 2), "seated");
			(int group, int table) = Assert.Single(RewardsTests.Actions(TableSocial.ACT_CLUB_TABLE_JOIN, mark));
			// The join names the existing table: (14, 7, 4242), the same bet packing as a new
			// table.
			Assert.Equal((14, 7, 4242), (group >> 16, group & 0xFF, table));
			// club001 is seated after pal002.
			Assert.Equal(new[] { SocialWorld.Pal2.AccId, Me }, club.TableSeats);
		}

		// Job: Leave / kick / dismiss
		[Fact]
		public void KickLowersTheMemberCountAndMakeLeaderLeavesOneLeader()
		{
			Club mine = null;
			Start(d => mine = MyClub(d, "HandOverClub", SocialWorld.Pal, SocialWorld.Pal2));
			OpenClub();
			const string COUNT = "panel_club_info_main/obj_info/obj_table/obj_members/label_members_text";
			// The info label counts three members: club001, pal001 and pal002.
			Assert.StartsWith("3 /", Label(COUNT));
			Click("panel_club_info_main/tabs/tab_member_off");
			Transform grid = Obj("panel_club_info_main/obj_members/obj_content/obj_scroll_view/grid").transform;
			// The row is found by its name label on each call, so it still resolves after the grid
			// is rebuilt.
			System.Func<string, Transform> row = name => grid.Cast<Transform>().FirstOrDefault(r => r.Find("obj_info/label_name").GetComponent<UILabel>().text == name);
			Assert.True(Harness.Until(() => row("pal001") != null && row("pal002") != null), "members listed");

			// the leader kicks pal002: the info counts two
			ClickRow(row("pal002"));
			// The first row click opens the row's options; the kick is among them.
			ClickRow(row("pal002").Find("obj_options/obj_common_opt/button_kick"));
			Click("panel_club_message/button_ok");
			// The count is matched by its leading number only.
			Assert.True(Harness.Until(() => Label(COUNT).StartsWith("2 /")), "count after the kick, now " + Label(COUNT));

			// the leader makes pal001 leader (button_vice): pal001 is the one leader, the old leader a member
			ClickRow(row("pal001"));
			ClickRow(row("pal001").Find("obj_options/obj_common_opt/button_promote"));
			// Promote opens a sub-menu, and its button_vice hands over the lead.
			ClickRow(row("pal001").Find("obj_options/obj_promote_sub/button_vice"));
			Assert.True(Harness.Until(() => cs_main.getInstance.getCC.myClub._class == ClubReplies.MEMBER), "stepped down");
			// Exactly one member holds LEADER, and it is pal001.
			lock (World) Assert.Equal(new[] { SocialWorld.Pal.AccId }, mine.Members.Where(m => m.Value == ClubReplies.LEADER).Select(m => m.Key));
			// The club's President field moves to pal001 as well.
			Assert.Equal(SocialWorld.Pal.AccId, mine.President);
		}

		// Job: Approve applicants
		[Fact]
		public void ApproveApplicant()
		{
			// pres005 (settings.json: level 15) applies
			uint pres = Harness.Server.AccountId("pres005");
			// pres005 is added to the world and put on the club's applicant list.
			Start(d => MyClub(d, "ReviewClub").Applicants.Add(d.AddPlayer("pres005").AccId));
			OpenClub();
			Click("panel_club_info_main/tabs/tab_invitation_off");
			Assert.True(Harness.Until(() => Harness.Sent(ClubReplies.CMD_GET_APPLY_PLAYER_DATA).Length > 0), "applicants asked");
			EngineHost.RunFrames(10);
			// The invitation tab's badge counts the one applicant.
			Assert.Equal("1", Label("panel_club_info_main/tabs/tab_invitation_off/label_notification_num"));
			Click("panel_club_info_main/obj_invitation/obj_review_requests/button_review");
			Transform list = Obj("panel_club_requests/obj_content/obj_scroll_view").transform;
			Transform row = null;
			// The row is the active child whose name label reads pres005.
			Assert.True(Harness.Until(() => (row = list.Cast<Transform>().FirstOrDefault(r => r.gameObject.activeSelf && r.Find("obj_info/label_name").GetComponent<UILabel>().text == "pres005")) != null), "applicant listed");
			Assert.Equal("15", row.Find("obj_info/obj_stat/label_level").GetComponent<UILabel>().text);
			int mark = Harness.Mark();
			ClickRow(row.Find("button_accept"));
			// The check is made against the server's club, found by the client's club id.
			Assert.True(Harness.Until(() => World.FindClub(cs_main.getInstance.getCC.myClub.club_id).Members.ContainsKey(pres)), "applicant joined");

			GameServer.Request review = Assert.Single(Harness.Sent(ClubReplies.CMD_MODIFY_APPLY_PLAYER, mark));
			Assert.Equal(pres, review.ReadUInt());
			// The review body is the applicant's account id, then 1 to accept.
			Assert.Equal(1, review.ReadByte());
		}
	}
}

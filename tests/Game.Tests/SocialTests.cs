using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The one lobby session the social and club tests share, and the server's social world it
	/// starts with: the account's (guest001's) friends pal001 and pal002 (told by the login's friend roster), and
	/// newpal, a player who is not yet a friend.
	/// </summary>
	internal static class SocialWorld
	{
		public static SocialData Data { get { return SocialData.Of(Harness.Server); } }

		public static uint Me { get { return Harness.Server.AccountId("guest001"); } }

		public static Player Pal { get { return Data.AddPlayer("pal001"); } }
		public static Player Pal2 { get { return Data.AddPlayer("pal002"); } }
		public static Player NewPal { get { return Data.AddPlayer("newpal"); } }


		/// <summary>
		/// The lobby, started afresh with the world above (then the given setup) and logged in as the account
		/// (the friends are its), so that one test's leftovers reach no other.
		/// </summary>
		public static void Lobby(string account = "guest001", System.Action<SocialData> setup = null)
		{
			Data.Clear();
			Data.MakeFriends(Harness.Server.AccountId(account), Pal.AccId);
			Data.MakeFriends(Harness.Server.AccountId(account), Pal2.AccId);
			Data.AddPlayer("newpal");
			if (setup != null) setup(Data);
			Harness.StartToLobbyAs(account);
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsGs.isAvaliable()), "social ready");
			EngineHost.RunFrames(20);
		}

		public static GameObject Obj(cs_ngui_base screen, string path)
		{
			Transform t = screen.panelGameObj.transform.Find(path);
			Assert.True(t != null, path);
			return t.gameObject;
		}

		public static void Click(cs_ngui_base screen, string path) { Harness.Click(Obj(screen, path)); EngineHost.RunFrames(2); }

		public static void Click(GameObject go) { Harness.Click(go); EngineHost.RunFrames(2); }

		/// <summary>
		/// A click on a button of a row a screen made from a prefab, once a frame has shown it (a part of an
		/// unshipped prefab is made when first looked for, and gets its panel's forwarder in that frame).
		/// </summary>
		public static void ClickRow(Transform t)
		{
			Assert.True(t != null, "row button");
			EngineHost.RunFrames(1);
			Harness.Click(t.gameObject);
			EngineHost.RunFrames(2);
		}

		/// <summary>The row under a list's content that has the given button (and whose label_name starts with the text).</summary>
		public static Transform Row(cs_ngui_base screen, string content, string button, string name = "")
		{
			foreach (Transform row in Obj(screen, content).transform)
			{
				Transform label = row.Find("label_name");
				if (row.name.EndsWith("(Clone)") && row.Find(button) != null && label != null && label.GetComponent<UILabel>().text.StartsWith(name))
					return row;
			}
			return null;
		}

		/// <summary>Every label text under the message box layer and the UI layer.</summary>
		public static string[] ShownTexts()
		{
			return new[] { "MessageBox_Root", "UILayer_Root" }.Select(GameObject.Find).Where(g => g != null)
				.SelectMany(g => g.GetComponentsInChildren<UILabel>(false)).Select(l => l.text).ToArray();
		}

		/// <summary>The OK button of the open message box made from the given prefab.</summary>
		public static GameObject MessageButton(string prefab, string button)
		{
			GameObject anchor = GameObject.Find("MessageBox_Root/MessageBox_Camera/MessageBox_Anchor");
			foreach (Transform t in anchor.transform)
				if (t.gameObject.activeInHierarchy && t.name.StartsWith(prefab) && t.Find(button) != null)
					return t.Find(button).gameObject;
			return null;
		}

		/// <summary>Another player at its own connection (plain frames of the client's layout) sends the request and runs the program until done.</summary>
		public static bool OtherPlayerSends(string account, int cmd, byte[] fields, System.Func<bool> done, int strings = 0)
		{
			using (OtherPlayer p = new OtherPlayer(account))
			{
				p.Send(cmd, fields, strings);
				return Harness.Until(done);
			}
		}

		/// <summary>A chat request's fields after its type: str content (string 0), i32 item 0, the string.</summary>
		public static byte[] Line(string text)
		{
			byte[] t = System.Text.Encoding.UTF8.GetBytes(text);
			return new byte[8].Concat(System.BitConverter.GetBytes((short)(t.Length + 1))).Concat(t).Concat(new byte[1]).ToArray();
		}

		public static cs_ngui_friends_menu FriendsMenu { get { return cs_lobby_main.getInstance.getNguiFriendsMenu; } }

		/// <summary>The friends menu, opened by the SNS bar's friends-menu button.</summary>
		public static void OpenFriendsMenu()
		{
			Click(cs_lobby_main.getInstance.getNguiSnsBar, "obj_panel_sns_bar/button_friends_menu");
			EngineHost.RunFrames(10);
			Assert.True(FriendsMenu.panelGameObj.activeInHierarchy, "friends menu open");
		}
	}

	/// <summary>Group E: friends, gifts, chat, emotions and sharing, through the lobby's own screens.</summary>
	public class SocialTests
	{
		// Job: Chat (lobby/club/in-game)
		[Fact]
		public void ChatInLobby()
		{
			SocialWorld.Lobby();
			cs_ngui_chat chat = cs_lobby_main.getInstance.getNguiChat;
			// the lobby's chat button (select table menu)
			SocialWorld.Click(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_chat");
			Harness.TypeInto(SocialWorld.Obj(chat, "panel_chat_main/chat_main/panel_input/Input"), "hello table");
			int mark = Harness.Mark();
			SocialWorld.Click(chat, "panel_chat_main/chat_main/panel_input/button_enter");
			Assert.True(Harness.Until(() => Harness.Sent(Social.CMD_CHANNEL_SAY, mark).Length > 0), "said");
			// the line shows in the lobby's chat view (the channel's rules line, a system line, may come first)
			GameObject view = SocialWorld.Obj(chat, "panel_chat_main/chat_main/chatViewAnchor/chatView_Lobby");
			Assert.True(Harness.Until(() => view.GetComponentsInChildren<UILabel>(false).Any(l => l.name == "Label_content" && l.text.Contains("hello table"))), "line shown");

			GameServer.Request say = Assert.Single(Harness.Sent(Social.CMD_CHANNEL_SAY, mark));
			say.ReadByte();
			say.ReadString();
			Assert.Equal(0, say.ReadInt());
			Assert.Equal("hello table", say.Strings()[0]);
			Assert.Equal("hello table", cs_main.getInstance.getChatMgr.RecvDate_N.GetChatBuf.Last().Content);
			// pal001's line in the same channel (the first room) shows too
			Assert.True(SocialWorld.OtherPlayerSends("pal001", Social.CMD_CHANNEL_SAY, new byte[] { Social.CHAT_TYPE_LOBBY }.Concat(SocialWorld.Line("hi all")).ToArray(),
				() => view.GetComponentsInChildren<UILabel>(false).Any(l => l.name == "Label_content" && l.text.Contains("hi all")), 1), "other's line shown");
		}

		// Job: Sync Facebook friends
		[Fact]
		public void SyncFriendsAtLogin()
		{
			SocialWorld.Lobby();
			cs_game_social gs = cs_main.getInstance.getCsGs;

			GameServer.Request share = Harness.Sent(FriendReplies.CMD_FRIEND_SHARE_ACCID).First();
			int n = share.ReadShort();
			uint[] asked = Enumerable.Range(0, n).Select(_ => share.ReadUInt()).ToArray();
			Assert.Contains(SocialWorld.Pal.AccId, asked);
			Assert.NotEmpty(Harness.Sent(FriendReplies.CMD_SOCIAL_READY));
			Assert.Contains(SocialWorld.Pal.AccId, gs.getFriendRoster());
			Assert.Equal("pal001", gs.getGameSocialUserDataByAccID(SocialWorld.Pal.AccId).getName());
			Assert.Equal(Coins.Of(Harness.Server, "pal001"), gs.getGameSocialUserDataByAccID(SocialWorld.Pal.AccId).getMoney());
			// the SNS bar shows pal001 offline; it logs in at its own connection: online; it logs out: offline
			Transform page = SocialWorld.Obj(cs_lobby_main.getInstance.getNguiSnsBar, "obj_panel_sns_bar/panel_friend/sns_page_0").transform;
			System.Func<Transform> row = () => page.Cast<Transform>().First(r => r.Find("label_id").GetComponent<UILabel>().text.StartsWith("pal001"));
			System.Func<string> light = () => row().Find("sprite_online").GetComponent<UISprite>().spriteName;
			Assert.Equal("red", light());
			using (OtherPlayer pal = new OtherPlayer("pal001"))
			{
				pal.Send(Cmd.StartPlaying);
				Assert.True(Harness.Until(() => light() == "green"), "friend who logged in shown online");
			}
			Assert.True(Harness.Until(() => light() == "red"), "friend who left shown offline");

			// pal001 sits at slot 84: the row's Join takes the program to its table
			using (OtherPlayer pal = new OtherPlayer("pal001"))
			{
				pal.Sits(3, 84, Slots.CMD_ACTION, Slots.ACT_JOIN_GAME, Slots.ACT_BUYIN_AND_SITDOWN, Slots.REQ_PLAYER_SIT_DOWN);
				Assert.True(Harness.Until(() => row().Find("button_join").GetComponent<UIButton>().isEnabled), "friend at a table");
				SocialWorld.ClickRow(row().Find("button_join"));
				Assert.True(Harness.Until(() => Harness.Scene == "_InGame", 6000), "slot scene, now " + Harness.Scene);
				Assert.Equal(SocialWorld.Data.Online[SocialWorld.Pal.AccId].GameTableId, cs_player_self_data.getInstance.table_Info.game_table_id);
			}
		}

		// Job: Search a player by ID
		[Fact]
		public void SearchPlayerById()
		{
			SocialWorld.Lobby();
			SocialWorld.OpenFriendsMenu();
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/button_add_friend");
			string gid = SocialData.Gid(SocialWorld.NewPal.AccId);
			Harness.TypeInto(SocialWorld.Obj(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_search_friend/Input"), gid);
			int mark = Harness.Mark();
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_search_friend/button_ok");
			Assert.True(Harness.Until(() => SocialWorld.ShownTexts().Contains("newpal")), "search result shown");
			SocialWorld.Click(SocialWorld.MessageButton("panel_message_friends_request", "button_no"));

			GameServer.Request search = Assert.Single(Harness.Sent(FriendReplies.CMD_SEARCH_PLAYER, mark));
			search.ReadString();
			Assert.Equal(gid, search.Strings()[0]);
		}

		// Job: Recommended friends
		[Fact]
		public void RecommendedFriend()
		{
			SocialWorld.Lobby();
			cs_ngui_sns_bar bar = cs_lobby_main.getInstance.getNguiSnsBar;
			cs_lobby_main.getInstance.showSNSBar();
			EngineHost.RunFrames(10);
			Assert.Equal("newpal", SocialWorld.Obj(bar, "obj_panel_sns_bar/obj_recommend/label_id").GetComponent<UILabel>().text);
			int mark = Harness.Mark();
			SocialWorld.Click(bar, "obj_panel_sns_bar/obj_recommend/button_invite");
			Assert.True(Harness.Until(() => Harness.Sent(FriendReplies.CMD_SEARCH_PLAYER, mark).Length > 0), "recommended player looked up");

			Assert.Equal(SocialWorld.NewPal.AccId, Harness.Sent(FriendReplies.CMD_GET_GID, mark)[0].ReadUInt());
			GameServer.Request search = Harness.Sent(FriendReplies.CMD_SEARCH_PLAYER, mark)[0];
			search.ReadString();
			Assert.Equal(SocialData.Gid(SocialWorld.NewPal.AccId), search.Strings()[0]);
			Assert.True(Harness.Until(() => SocialWorld.ShownTexts().Contains("newpal")), "recommended player shown");
			SocialWorld.Click(SocialWorld.MessageButton("panel_message_friends_request", "button_no"));
		}

		// Job: Add friend (request / accept)
		[Fact]
		public void AddFriendSendsARequest()
		{
			SocialWorld.Lobby();
			SocialWorld.OpenFriendsMenu();
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/button_add_friend");
			SocialWorld.Obj(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_search_friend/Input/label").GetComponent<UILabel>().text
				= SocialData.Gid(SocialWorld.NewPal.AccId);
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_search_friend/button_ok");
			Assert.True(Harness.Until(() => SocialWorld.ShownTexts().Contains("newpal")), "player found");
			EngineHost.RunFrames(1);
			// the player's last login: the server's time of its logout, in local time
			GameObject ok = SocialWorld.MessageButton("panel_message_friends_request", "button_ok");
			Assert.Equal(new System.DateTime(1970, 1, 1).AddSeconds(SocialWorld.NewPal.LogoutTime).ToLocalTime().ToString("dd MM yyyy HH:mm"),
				ok.transform.parent.Find("label_last_login_time_value").GetComponent<UILabel>().text);
			Assert.True(SocialWorld.NewPal.LogoutTime > 0);
			int mark = Harness.Mark();
			SocialWorld.Click(ok);
			string sent = cs_xml_data.getInstance.getStr(7017);
			Assert.True(Harness.Until(() => SocialWorld.ShownTexts().Contains(sent)), "request sent");

			// a friend-request gift (proto 598, reason 7) to the player's web UID and account id (INDEPENDENT_FRIENDS)
			GameServer.Request send = Assert.Single(Harness.Sent(FriendReplies.CMD_GIFT_HEAD, mark));
			Assert.Equal(FriendReplies.GIFTCMD_GIFT_SEND, send.ReadShort());
			Assert.Equal(FriendReplies.REASON_INVITE, send.ReadShort());
			send.ReadShort();
			Assert.Equal(598, send.ReadShort());
			Assert.Equal(1, send.ReadShort());
			send.ReadDouble();
			send.ReadShort();
			for (int i = 0; i < 400; i++) send.ReadByte();
			Assert.Equal(1, send.ReadShort());
			send.ReadShort();
			send.ReadString();
			Assert.Equal(SocialWorld.NewPal.AccId, send.ReadUInt());
			Assert.Equal(new[] { "newpal" }, send.Strings());
			Gift request = Assert.Single(SocialWorld.Data.GiftsOf(SocialWorld.NewPal.AccId), g => g.Sender == SocialWorld.Me && g.Proto == 598);

			// newpal accepts at its own connection: the player, online, has the new friend at once
			byte[] accept = System.BitConverter.GetBytes((short)FriendReplies.GIFTCMD_HANDLE_GIFT).Concat(System.BitConverter.GetBytes(request.Id))
				.Concat(System.BitConverter.GetBytes((short)FriendReplies.GIFTHANDLE_ACCEPT)).Concat(System.BitConverter.GetBytes((short)FriendReplies.REASON_INVITE)).ToArray();
			Assert.True(SocialWorld.OtherPlayerSends("newpal", FriendReplies.CMD_GIFT_HEAD, accept,
				() => cs_main.getInstance.getCsGs.getFriendRoster().Contains(SocialWorld.NewPal.AccId)), "the new friend told");
			Assert.Equal("newpal", cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(SocialWorld.NewPal.AccId).getName());
		}

		// Job: Add friend (request / accept)
		[Fact]
		public void AcceptFriendRequest()
		{
			SocialWorld.Lobby();
			// newpal's friend request (proto 598, reason 7) waits in the player's gift box; newpal sits at slot bet 1
			Gift request = SocialWorld.Data.Give(SocialWorld.NewPal.AccId, SocialWorld.Me, FriendReplies.REASON_INVITE, 0, 598, 1);
			SocialWorld.NewPal.GameId = 3;
			SocialWorld.NewPal.PlayAreaId = 0x1001;
			SocialWorld.OpenFriendsMenu();
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/button_friend_request");
			const string LIST = "object_tween_friends_menu/object_friend_request/scroll_view_request/content";
			Assert.True(Harness.Until(() => SocialWorld.Row(SocialWorld.FriendsMenu, LIST, "button_yes", "newpal") != null), "request listed");
			int mark = Harness.Mark();
			SocialWorld.ClickRow(SocialWorld.Row(SocialWorld.FriendsMenu, LIST, "button_yes", "newpal").Find("button_yes"));
			uint newpal = SocialWorld.NewPal.AccId;
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(newpal) != null), "friend added");

			GameServer.Request handle = Assert.Single(Harness.Sent(FriendReplies.CMD_GIFT_HEAD, mark));
			Assert.Equal(FriendReplies.GIFTCMD_HANDLE_GIFT, handle.ReadShort());
			Assert.Equal(request.Id, handle.ReadDouble());
			Assert.Equal(FriendReplies.GIFTHANDLE_ACCEPT, handle.ReadShort());
			Assert.Equal(FriendReplies.REASON_INVITE, handle.ReadShort());
			Assert.Contains(newpal, cs_main.getInstance.getCsGs.getFriendRoster());
			Assert.Equal("newpal", cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(newpal).getName());
			Assert.Null(SocialWorld.Row(SocialWorld.FriendsMenu, LIST, "button_yes", "newpal"));

			// the new friend's table is told with the friendship: the SNS bar's join visits it
			Transform page = SocialWorld.Obj(cs_lobby_main.getInstance.getNguiSnsBar, "obj_panel_sns_bar/panel_friend/sns_page_0").transform;
			System.Func<Transform> join = () => page.Cast<Transform>().Where(r => r.Find("label_id").GetComponent<UILabel>().text.StartsWith("newpal")).Select(r => r.Find("button_join")).FirstOrDefault();
			Assert.True(Harness.Until(() => join() != null && join().GetComponent<UIButton>().isEnabled), "new friend at a table");
			SocialWorld.ClickRow(join());
			Assert.True(Harness.Until(() => Harness.Scene == "_InGame", 6000), "slot scene, now " + Harness.Scene);
			Assert.Equal(3001u, cs_player_self_data.getInstance.table_Info.game_table_id);
		}

		// Job: Add friend (request / accept)
		[Fact]
		public void DecliningTheShownRequestWhileANamelessOneWaitsShowsTheEmptyPage()
		{
			SocialWorld.Lobby();
			// newpal's friend request, and one from a sender the server does not know: it comes without a name and is not listed
			SocialWorld.Data.Give(SocialWorld.NewPal.AccId, SocialWorld.Me, FriendReplies.REASON_INVITE, 0, 598, 1);
			SocialWorld.Data.Give(999999, SocialWorld.Me, FriendReplies.REASON_INVITE, 0, 598, 1);
			SocialWorld.OpenFriendsMenu();
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/button_friend_request");
			const string LIST = "object_tween_friends_menu/object_friend_request/scroll_view_request/content";
			Assert.True(Harness.Until(() => SocialWorld.Row(SocialWorld.FriendsMenu, LIST, "button_no", "newpal") != null), "request listed");
			GameObject empty = SocialWorld.Obj(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_friend_request/obj_no_friend_request");
			Assert.False(empty.activeSelf);

			int mark = Harness.Mark();
			SocialWorld.ClickRow(SocialWorld.Row(SocialWorld.FriendsMenu, LIST, "button_no", "newpal").Find("button_no"));
			Assert.True(Harness.Until(() => Harness.Sent(FriendReplies.CMD_GIFT_HEAD, mark).Length > 0), "refusal sent");
			Assert.Null(SocialWorld.Row(SocialWorld.FriendsMenu, LIST, "button_no", "newpal"));
			// no request can be listed, so the page shows its empty-state text again
			Assert.True(empty.activeSelf, "no-request text shown");
		}

		// Job: Delete friend
		[Fact]
		public void DeleteFriend()
		{
			SocialWorld.Lobby();
			uint pal2 = SocialWorld.Pal2.AccId;
			SocialWorld.OpenFriendsMenu();
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/button_delete_friend");
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_delete_friend/button_lv_sort");
			Transform row = null;
			foreach (Transform t in SocialWorld.Obj(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_delete_friend/scroll_friend/content").transform)
				if (t.Find("label") != null && t.Find("label").GetComponent<UILabel>().text == "pal002") row = t;
			SocialWorld.ClickRow(row);
			SocialWorld.Click(SocialWorld.FriendsMenu, "object_tween_friends_menu/object_delete_friend/button_delete");
			Assert.True(Harness.Until(() => SocialWorld.MessageButton("panel_message_TOTO1_OK_CANCEL", "button_ok") != null), "asked to confirm");
			int mark = Harness.Mark();
			SocialWorld.Click(SocialWorld.MessageButton("panel_message_TOTO1_OK_CANCEL", "button_ok"));
			Assert.True(Harness.Until(() => cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(pal2) == null), "friend removed");

			GameServer.Request del = Assert.Single(Harness.Sent(FriendReplies.CMD_FRIENDS_DEL, mark));
			Assert.Equal(1, del.ReadShort());
			del.ReadString();
			Assert.Equal(SocialData.Gid(pal2), del.Strings()[0]);
			Assert.DoesNotContain(pal2, SocialWorld.Data.FriendsOf(SocialWorld.Me));
		}

		// Job: Receive / accept gifts
		[Fact]
		public void AcceptGift()
		{
			SocialWorld.Lobby();
			// two gifts from pal001 of the gift shop's first and last gifts: three Lucky Coins (item.xml 4: a cash gift of 2,000 coins each), then one
			Gift gift = SocialWorld.Data.Give(SocialWorld.Pal.AccId, SocialWorld.Me, 1, 0, FriendReplies.GIFT_ITEMS.First(), 3);
			Gift other = SocialWorld.Data.Give(SocialWorld.Pal.AccId, SocialWorld.Me, 1, 0, FriendReplies.GIFT_ITEMS.Last(), 1);
			double money = cs_player_self_data.getInstance.full_show_info.money;
			cs_ngui_gift screen = cs_lobby_main.getInstance.getNguiGift;
			SocialWorld.Click(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_giveGift");
			SocialWorld.Click(screen, "tween/anchor/obj_main/button_receive");
			const string LIST = "tween/anchor/obj_receive/scroll_view_gift/content";
			Assert.True(Harness.Until(() => SocialWorld.Row(screen, LIST, "button", "pal001") != null), "gift listed");
			EngineHost.RunFrames(5);
			Transform[] rows = SocialWorld.Obj(screen, LIST).transform.Cast<Transform>().Where(t => t.name.EndsWith("(Clone)") && t.Find("button") != null).ToArray();
			Assert.Equal(2, rows.Length);
			int mark = Harness.Mark();
			Transform row = rows[0];
			SocialWorld.ClickRow(row.Find("button"));
			Assert.True(Harness.Until(() => Harness.Sent(FriendReplies.CMD_GIFT_HEAD, mark).Length > 0), "accepted");
			EngineHost.RunFrames(20);

			GameServer.Request handle = Harness.Sent(FriendReplies.CMD_GIFT_HEAD, mark)[0];
			Assert.Equal(FriendReplies.GIFTCMD_HANDLE_GIFT, handle.ReadShort());
			Assert.Equal(gift.Id, handle.ReadDouble());
			Assert.Equal(FriendReplies.GIFTHANDLE_ACCEPT, handle.ReadShort());
			Assert.Equal(new[] { other }, SocialWorld.Data.GiftsOf(SocialWorld.Me));
			Assert.Equal(money + 3 * 2000, cs_player_self_data.getInstance.full_show_info.money);
			// the gift's row loses its take button once the gift is taken; the other one pays too
			Assert.False(row.Find("button").gameObject.activeSelf);
			SocialWorld.ClickRow(rows[1].Find("button"));
			Assert.True(Harness.Until(() => cs_player_self_data.getInstance.full_show_info.money == money + 4 * 2000), "both paid");
			Assert.Empty(SocialWorld.Data.GiftsOf(SocialWorld.Me));
		}

		// Job: Blackjack emotions
		[Fact]
		public void BlackjackEmotionShowsAtTheSeat()
		{
			CardGames.Join(cs_blackjack_control.GAME_ID, "_InGameBlackjack");
			cs_blackjack_main bj = null;
			Assert.True(Harness.Until(() => (bj = cs_blackjack_main.getInstance) != null && bj.getIsSelfSeat(0)), "seated");
			SocialWorld.Click(bj._cs_ngui_blackjack_bgInfo, "btn_emotion");
			Assert.True(SocialWorld.Obj(bj._cs_ngui_blackjack_emotion, "tween").activeSelf, "emotion list open");
			using OtherPlayer pal = new OtherPlayer("pal001");
			cs_player_self_data me = cs_player_self_data.getInstance;
			// the player takes seat 2 too; pal001 visits its table and sits (seat 1), told both of the player's seats
			SocialWorld.Click(bj._cs_ngui_blackjack_bgInfo, "btn_sithere/btn_sithere_2");
			Assert.True(Harness.Until(() => bj.getIsSelfSeat(2)), "second seat");
			pal.Sits(Blackjack.GAME, 0, Blackjack.CMD_ACTION, Blackjack.ACT_INFO, Blackjack.ACT_TRY_SITDOWN, Blackjack.UPD_SEAT, me.full_show_info.accID, Blackjack.PRT_UPDATE);
			Assert.Equal(new[] { 0, 2 }, pal.Told(Blackjack.GAME, Blackjack.UPD_SEAT, Blackjack.PRT_UPDATE).Where(t => t[0] == me.net_id).Select(t => t[1]));
			// the player shows pal001 at its seat; pal001's table chat line reaches the player (blackjack shows no table chat)
			string nickname;
			int image;
			GameServer.Account.PickedBy(Harness.Server, "pal001", out nickname, out image);
			Assert.True(Harness.Until(() => SocialWorld.Obj(bj._cs_ngui_blackjack_game, "info/info_1/Label_name").GetComponent<UILabel>().text == nickname), "pal001 shown");
			pal.Send(Social.CMD_SAY, SocialWorld.Line("hi table"), 1);
			Assert.True(Harness.Until(() => cs_main.getInstance.getChatMgr.RecvDate_T.GetChatBuf.Any(c => c.Content == "hi table")), "table line");
			int mark = Harness.Mark();
			// the list's fourth emotion button ("<x>_emotion_<type>"), its clicks forwarded to the panel
			SocialWorld.ClickRow(SocialWorld.Obj(bj._cs_ngui_blackjack_emotion, "tween/btn_emotion_3").transform);
			GameObject shown = SocialWorld.Obj(bj._cs_ngui_blackjack_emotion, "ani_emotion/motion0/motion4_1");
			Assert.True(Harness.Until(() => shown.activeSelf), "emotion shown at the seat");

			Assert.Equal(new[] { (4, 0) }, RewardsTests.Actions(TableSocial.ACT_PLAY_EMOTION, mark));
			// and pal001 (REQUIRE EMOTION: the player's net id, the item)
			Assert.True(Harness.Until(() => pal.Got(Msg.Require).Any(r => r.ReadShort() == TableSocial.REQ_EMOTION && r.ReadInt() == (int)me.net_id && r.ReadInt() == 4)), "pal001 told");
			// pal001's emotion shows at its seat
			pal.Send(Cmd.ClientAction, (short)TableSocial.ACT_PLAY_EMOTION, 2, 0);
			Assert.True(Harness.Until(() => SocialWorld.Obj(bj._cs_ngui_blackjack_emotion, "ani_emotion/motion1/motion2_1").activeSelf), "pal001's emotion at its seat");
		}

		// Job: Share to Facebook (screenshots/feeds)
		[Fact]
		public void ShareBingoWinToFacebook()
		{
			GameServer.Server server = Harness.Server;
			Facebook.Unity.FB.StandInUserId = cs_setting_file.getString("facebook_user_id");
			Facebook.Unity.FB.StandInToken = cs_setting_file.getString("facebook_token");
			try
			{
				Harness.StartToLogin();
				Harness.Click("button_facebook");
				Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
				Assert.True(Harness.Until(() => cs_main.getInstance.getCsGs.canPostImage()), "sharing ready");
				// a bingo win: the first room, one card, a called line daubed, bingo called
				cs_lobby_main.getInstance.getNguiSelectTable.ShowBingoLobby(BingoTests.BINGO_GAME);
				EngineHost.RunFrames(10);
				Harness.Click(OtherGames.Find(cs_lobby_main.getInstance.getNguiBingoLobby, "button_bet_1"));
				Assert.True(Harness.Until(() => Harness.Scene == "_InGameBingo" && cs_bingo_main.getInstance != null, 6000), "bingo, now " + Harness.Scene);
				EngineHost.RunFrames(20);
				BingoRoomFixture.AutoOff();
				Harness.Click(OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoMenu, "button_cards_1"));
				cs_bingo_control bingo = cs_main.getInstance.getCsBingo;
				Assert.True(Harness.Until(() => bingo.PlayCards.Count == 1), "card dealt");
				cs_bingo_card_data card = bingo.PlayCards[0];
				int[] line = null;
				Assert.True(Harness.Until(() =>
				{
					System.Threading.Thread.Sleep(5);
					line = Enumerable.Range(0, bingo.maxLine).Select(l => cs_xml_data.getInstance.getBingoLines(l))
						.FirstOrDefault(cells => cells.All(i => card.bingoCard[i].number == 0 || bingo.CheckAnswer(card.bingoCard[i].number)));
					return line != null;
				}, 12000), "a line of the card called");
				Transform card0 = OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoinGame, "panel_bingo_match/card/content/Card0").transform;
				foreach (int i in line.Where(i => card.bingoCard[i].number != 0))
					Harness.Click(card0.Find("Block" + i).gameObject);
				EngineHost.RunFrames(30);
				Harness.Click(card0.Find("button_bingo_click").gameObject);
				GameObject share = OtherGames.Find(cs_bingo_main.getInstance.getNguiBingoResult, "content/goodResult/button_share");
				Assert.True(Harness.Until(() => share.activeInHierarchy), "win shown with its share button");

				int mark = Harness.Mark();
				Harness.Click(share);
				// the share is told to the server (95: Facebook post, 2), the screenshot goes to Facebook; back to the cards
				Assert.True(Harness.Until(() => RewardsTests.Actions((int)CSPCodec.ACTION_FACEBOOK_TEXT_, mark).Length > 0), "share told");
				Assert.Equal(new[] { (2, 0) }, RewardsTests.Actions((int)CSPCodec.ACTION_FACEBOOK_TEXT_, mark));
				Assert.Equal(0, bingo.CurPage);
			}
			finally
			{
				Facebook.Unity.FB.StandInUserId = null;
				Facebook.Unity.FB.StandInToken = null;
				Facebook.Unity.FB.LogOut();
			}
		}

		// Job: Send gift
		[Fact]
		public void SendGift()
		{
			SocialWorld.Lobby();
			cs_ngui_gift screen = cs_lobby_main.getInstance.getNguiGift;
			SocialWorld.Click(cs_lobby_main.getInstance.getNguiSelectTable, "sub_menu/button_giveGift");
			Assert.True(screen.panelGameObj.activeInHierarchy, "gift window open");
			Transform item = SocialWorld.Obj(screen, "tween/anchor/obj_main/scroll_view_gift/content").transform.Cast<Transform>()
				.First(t => t.name.EndsWith("(Clone)") && t.GetComponent<UIButton>().isEnabled);
			SocialWorld.ClickRow(item);
			const string LIST = "tween/anchor/obj_send_request/scroll_view_friend/content";
			Transform friend = SocialWorld.Obj(screen, LIST).transform.Cast<Transform>()
				.FirstOrDefault(t => t.name.EndsWith("(Clone)") && t.GetComponentsInChildren<UILabel>(true).Any(l => l.text.StartsWith("pal001")));
			SocialWorld.ClickRow(friend);
			int mark = Harness.Mark();
			SocialWorld.Click(screen, "tween/anchor/obj_send_request/button_ok");
			Assert.True(Harness.Until(() => Harness.Sent(FriendReplies.CMD_GIFT_HEAD, mark).Length > 0), "gift sent");
			EngineHost.RunFrames(10);

			GameServer.Request send = Harness.Sent(FriendReplies.CMD_GIFT_HEAD, mark)[0];
			Assert.Equal(FriendReplies.GIFTCMD_GIFT_SEND, send.ReadShort());
			send.ReadShort();
			send.ReadShort();
			int proto = send.ReadShort();
			Assert.Contains(proto, FriendReplies.GIFT_ITEMS);
			Assert.Contains(SocialWorld.Data.GiftsOf(SocialWorld.Pal.AccId), g => g.Sender == SocialWorld.Me && g.Proto == proto);
		}
	}
}

using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group A: session and account.</summary>
	public class SessionTests
	{
		const int CMD_LOGIN_FROM = 2, CMD_LOGIN_FROM_EXTERNAL = 3, CMD_START_PLAYING = 4, CMD_CLIENT_ACTION = 6,
			CMD_STRING_ACTION = 23, CMD_GET_BIND_TOKEN = 29, CMD_FREE_FITTING_ROOM = 32;
		const int WEB_TYPE_FACEBOOK = 0;  // DefLoginType.LOGIN_WEB_TYPE_FACEBOOK

		/// <summary>The label of the message window on screen.</summary>
		static string MessageText()
		{
			if (!cs_main.getInstance.getCsMM.isWorkMsg())
				return null;
			cs_ngui_base msg = cs_main.getInstance.getCsMM.GetNguiMessageObj();
			return msg == null || msg.panelGameObj == null ? null : msg.panelGameObj.transform.Find("label").GetComponent<UILabel>().text;
		}

		/// <summary>The login packet's strings (UID or account, version, auth), read past its fixed fields.</summary>
		static string[] LoginStrings(GameServer.Request r)
		{
			r.ReadString(); r.ReadString(); r.ReadString();
			r.ReadByte(); r.ReadByte();
			r.ReadInt(); r.ReadInt(); r.ReadInt();
			r.ReadShort();
			return r.Strings();
		}

		static GameObject Child(cs_ngui_base wnd, string path) { return wnd.panelGameObj.transform.Find(path).gameObject; }

		// Job: Launch / splash
		// Job: Log in as guest (device/console)
		[Fact]
		public void GuestLoginReachesLobbyWithSelfData()
		{
			int mark = Harness.Mark();
			Harness.StartToLobby();

			GameServer.Request login = Assert.Single(Harness.Sent(CMD_LOGIN_FROM, mark));
			Assert.Equal(1, login.ReadShort());
			Assert.Equal("guest001", LoginStrings(login)[0]);
			Assert.Single(Harness.Sent(CMD_START_PLAYING, mark));
			Assert.Equal("_Lobby", Harness.Scene);
			Assert.Equal(Harness.Server.AccountId("guest001"), cs_player_self_data.getInstance.full_show_info.accID);
			Assert.Equal("guest001", cs_player_self_data.getInstance.full_show_info.nickname);
			Assert.Equal(GameServer.Coins.Of(Harness.Server, "guest001"), cs_player_self_data.getInstance.full_show_info.money);
		}

		// Job: Log in with Facebook
		[Fact]
		public void FacebookLoginReachesLobbyAsTheFacebookUser()
		{
			GameServer.Server server = Harness.Server;
			Facebook.Unity.FB.StandInUserId = cs_setting_file.getString("facebook_user_id");
			Facebook.Unity.FB.StandInToken = cs_setting_file.getString("facebook_token");
			Harness.StartToLogin();
			int mark = Harness.Mark();

			Harness.Click("button_facebook");

			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			GameServer.Request login = Assert.Single(Harness.Sent(CMD_LOGIN_FROM, mark));
			Assert.Equal(0, login.ReadShort());
			Assert.Equal("100000000000001", LoginStrings(login)[0]);
			Assert.Equal(server.AccountId("100000000000001"), cs_player_self_data.getInstance.full_show_info.accID);
		}

		// Job: Log in with external account
		[Fact]
		public void ExternalAccountLoginReachesLobby()
		{
			GameServer.Server server = Harness.Server;
			Harness.StartToLogin();
			int mark = Harness.Mark();

			Harness.Click("button_ex_login");

			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			GameServer.Request login = Assert.Single(Harness.Sent(CMD_LOGIN_FROM_EXTERNAL, mark));
			Assert.Equal("tester001", LoginStrings(login)[0]);
			Assert.Equal(server.AccountId("tester001"), cs_player_self_data.getInstance.full_show_info.accID);
		}

		// Job: Log in as guest (device/console)
		[Fact]
		public void RefusedLoginShowsTheLoginFailMessage()
		{
			GameServer.Server server = Harness.Server;
			Harness.StartToLogin();
			// Someone else signs in with the account between the web login and the game server login:
			// the auth code the client holds is no longer the current one.
			GameServer.Handler login = server.Commands[CMD_LOGIN_FROM];
			server.Commands[CMD_LOGIN_FROM] = (s, r) => { server.IssueAuthCode("guest001"); login(s, r); };
			int mark = Harness.Mark();
			try
			{
				Harness.Click("button_guest");

				// a wrong token: ack 2, message 2004
				Assert.True(Harness.Until(() => MessageText() == GMethod.getLocalizeString("2004"), 3000), "login fail message, now " + MessageText());
			}
			finally { server.Commands[CMD_LOGIN_FROM] = login; }
			Assert.Single(Harness.Sent(CMD_LOGIN_FROM, mark));
			Harness.Until(() => false, 200);
			Assert.Equal("_Login", Harness.Scene);
			Assert.False(TcpNet.cs_net_agent.getInstance.isConnected());
		}

		// Job: Log out
		[Fact]
		public void LogOutReturnsToLoginScreen()
		{
			Harness.StartToLobby();

			Harness.Click("button_LogOut");
			Assert.True(Harness.Until(() => MessageText() == GMethod.getLocalizeString("2018"), 3000), "logout question, now " + MessageText());
			EngineHost.RunFrames(10);
			Harness.Click(Child(cs_main.getInstance.getCsMM.GetNguiMessageObj(), "button_ok"));

			Assert.True(Harness.Until(() => Harness.Scene == "_Login" && GameObject.Find("button_guest") != null, 3000), "login, now " + Harness.Scene);
			Assert.False(TcpNet.cs_net_agent.getInstance.isConnected());
			Assert.False(cs_player_self_data.getInstance.isFinishEnterLobby);
		}

		// Job: Auto-reconnect / resume last table
		[Fact]
		public void LostConnectionReconnectsAndLogsInAgain()
		{
			Harness.StartToLobby();
			int mark = Harness.Mark();

			// The server drops the connection.
			var sessions = (System.Collections.Generic.List<GameServer.Session>)typeof(GameServer.Server)
				.GetField("_sessions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Harness.Server);
			lock (sessions) foreach (GameServer.Session s in sessions.ToArray()) s.Close();

			Assert.True(Harness.Until(() => Harness.Sent(CMD_START_PLAYING, mark).Length > 0, 3000), "login again");
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			GameServer.Request login = Assert.Single(Harness.Sent(CMD_LOGIN_FROM, mark));
			Assert.Equal(1, login.ReadShort());
			Assert.True(TcpNet.cs_net_agent.getInstance.isConnected());
			// the login loaded the data afresh: each machine is listed once
			Assert.Equal(cs_xml_data.getInstance.getSlotMaxNum(), cs_xml_data.getInstance.XmlSlotList.Count);
		}

		// Job: Auto-reconnect / resume last table
		[Fact]
		public void AfterTheServerRestartsTheUnknownCodeSendsTheClientToAFreshLogin()
		{
			Harness.StartToLobby();
			GameServer.Server server = Harness.Server;
			int tcp = server.TcpPort, http = server.HttpPort;
			// the server restarts on its ports: the auth code the client holds is unknown to it
			server.Stop();
			GameServer.Server restarted = new GameServer.Server { Log = _ => { }, SettingsFile = server.SettingsFile };
			try
			{
				restarted.Start(tcp, http, server.DataDir);
				// the quick reconnect's login is answered ack 2 (a wrong token): a fresh web login, then the game server's
				System.Func<GameServer.Request[]> logins = () => { lock (restarted.Received) return restarted.Received.Where(r => r.Cmd == CMD_LOGIN_FROM).ToArray(); };
				Assert.True(Harness.Until(() => { System.Threading.Thread.Sleep(2); return logins().Length >= 2 && restarted.LoggedIn().Length == 1; }, 6000), "logged in again");
				Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null && TcpNet.cs_net_agent.getInstance.isConnected(), 6000), "lobby, now " + Harness.Scene);
				Assert.Equal("guest001", Assert.Single(restarted.LoggedIn()).Account);
			}
			finally
			{
				restarted.Stop();
				server.Start(tcp, http, server.DataDir);
			}
		}

		// Job: First-time character / name
		[Fact]
		public void FirstLoginGivesTheDefaultNameAndStartsInTheFirstSlot()
		{
			// settings.json names newbie001 a new account; the user logs in as it
			GameServer.Server server = Harness.Server;
			Harness.UseAccount("newbie001");
			int mark = Harness.Mark();
			try
			{
				Harness.StartToLogin();
				Harness.Click("button_guest");

				Assert.True(Harness.Until(() => Harness.Scene == "_SimpleNewChar", 6000), "new player scene, now " + Harness.Scene);
				Assert.True(Harness.Until(() => Harness.Scene == "_InGameClassic", 6000), "first slot, now " + Harness.Scene);
			}
			finally
			{
				Harness.UseAccount("guest001");
			}
			GameServer.Request name = Assert.Single(Harness.Sent(CMD_STRING_ACTION, mark));
			Assert.Equal(1, name.ReadShort());
			name.ReadString();
			Assert.Equal("Guest", name.Strings()[0]);
			Assert.Single(Harness.Sent(CMD_FREE_FITTING_ROOM, mark));
			GameServer.Request join = Assert.Single(Harness.Sent(CMD_CLIENT_ACTION, mark), r => r.ReadShort() == 5);
			int area = join.ReadInt();
			Assert.Equal(cs_xml_data.getInstance.getBetID(7), area & 0xFF);
			Assert.Equal((int)cs_player_self_data.getInstance.table_Info.game_id, area >> 16);
			Assert.False(cs_main.getInstance.isNewChar);

			// the next login keeps the picked name and goes to the lobby
			Harness.UseAccount("newbie001");
			try { Harness.StartToLobby(); }
			finally
			{
				Harness.UseAccount("guest001");
				GameServer.Account.Forget(server, "newbie001");
			}
			Assert.Equal("Guest", cs_player_self_data.getInstance.full_show_info.nickname);
		}

		// Job: Rename / choose avatar
		[Fact]
		public void RenameFromOwnProfileSendsTheNameAndPicture()
		{
			GameServer.Server server = Harness.Server;
			// settings.json names rename001 an account that may rename; the user logs in as it
			Harness.StartToLobbyAs("rename001");
			try
			{
				cs_lobby_main lobby = cs_lobby_main.getInstance;
				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.CanRename), "rename allowed");
				int mark = Harness.Mark();

				Harness.Click(Child(lobby.getNguiTopBar, "button_face"));
				cs_ngui_player_info info = lobby.getNguiPlayerInfo;
				Assert.True(Harness.Until(() => info.visible && Child(info, "object_profile").activeSelf), "own profile");
				UILabel profileName = Child(info, "object_profile/label_name").GetComponent<UILabel>();
				GameObject renameButton = Child(info, "object_profile/button_rename");
				Assert.Equal("rename001", profileName.text);
				Assert.True(renameButton.activeSelf);
				Harness.Click(renameButton);
				Assert.True(Harness.Until(() => lobby.getNguiRename.visible), "rename window");
				EngineHost.RunFrames(2);
				// The offered random name may be longer than the 12 letters allowed: the user types one.
				GameObject nameInput = Child(lobby.getNguiRename, "label_name");
				nameInput.GetComponent<UIInput>().value = "Tester";
				UICamera.Notify(nameInput, "OnSubmit", null);
				Harness.Click(Child(lobby.getNguiRename, "panel_face/button_reroll"));
				Harness.Click(Child(lobby.getNguiRename, "button_ok"));

				Assert.Equal("Tester", cs_player_self_data.getInstance.full_show_info.nickname);
				Assert.Equal("Tester", profileName.text);
				Assert.False(lobby.getNguiRename.visible);
				Assert.False(cs_player_self_data.getInstance.CanRename);
				Assert.True(Harness.Until(() => Harness.Sent(CMD_CLIENT_ACTION, mark).Any(r => r.ReadShort() == 43)), "picture sent");
				GameServer.Request name = Assert.Single(Harness.Sent(CMD_STRING_ACTION, mark));
				Assert.Equal(2, name.ReadShort());
				name.ReadString();
				Assert.Equal("Tester", name.Strings()[0]);
				GameServer.Request image = Assert.Single(Harness.Sent(CMD_CLIENT_ACTION, mark), r => r.ReadShort() == 43);
				Assert.Equal(cs_player_self_data.getInstance.full_show_info.profileImage, image.ReadInt());
			}
			finally { GameServer.Account.Forget(server, "rename001"); }
		}

		// Job: Bind guest account to Facebook
		[Fact]
		public void BindFacebookLinksTheGuestToTheFacebookUser()
		{
			// the server first: it points cs_setting_file at the settings the Facebook account is read from
			GameServer.Server server = Harness.Server;
			Facebook.Unity.FB.StandInUserId = cs_setting_file.getString("facebook_user_id");
			Facebook.Unity.FB.StandInToken = cs_setting_file.getString("facebook_token");
			// a guest's settings menu offers no bind
			Harness.StartToLobby();
			Harness.Click(Child(cs_lobby_main.getInstance.getNguiTopBar, "button_set"));
			Assert.False(Child(cs_lobby_main.getInstance.getNguiTopBar, "sub_menu_set/button_BindFB").activeInHierarchy);
			// an external account's does
			Harness.StartToLogin();
			Harness.Click("button_ex_login");
			Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
			Harness.Click(Child(cs_lobby_main.getInstance.getNguiTopBar, "button_set"));
			GameObject bind = Child(cs_lobby_main.getInstance.getNguiTopBar, "sub_menu_set/Scroll_menu/content/button_BindFB");
			Assert.True(bind.activeInHierarchy);
			int mark = Harness.Mark();
			try
			{
				Harness.Click(bind);

				Assert.True(Harness.Until(() => cs_player_self_data.getInstance.UID == "100000000000001"), "bound, UID " + cs_player_self_data.getInstance.UID);
				Assert.Single(Harness.Sent(CMD_GET_BIND_TOKEN, mark));
				Assert.NotEqual(0, cs_player_self_data.getInstance.BindToken);
				Assert.Equal(WEB_TYPE_FACEBOOK, cs_player_self_data.getInstance.WebType);
				Assert.Equal(WEB_TYPE_FACEBOOK, cs_main.getInstance.getReConnectData.lastLoginMode);

				// logged out, a Facebook login enters the bound account
				Harness.Click("button_LogOut");
				Assert.True(Harness.Until(() => MessageText() == GMethod.getLocalizeString("2018"), 3000), "logout question, now " + MessageText());
				EngineHost.RunFrames(10);
				Harness.Click(Child(cs_main.getInstance.getCsMM.GetNguiMessageObj(), "button_ok"));
				Assert.True(Harness.Until(() => Harness.Scene == "_Login" && GameObject.Find("button_facebook") != null, 3000), "login, now " + Harness.Scene);
				Harness.Click("button_facebook");
				Assert.True(Harness.Until(() => Harness.Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Harness.Scene);
				Assert.Equal(server.AccountId("tester001"), cs_player_self_data.getInstance.full_show_info.accID);
				Assert.Equal("tester001", cs_player_self_data.getInstance.full_show_info.nickname);
			}
			finally { GameServer.Account.Forget(server, "tester001"); }   // the Facebook id logs in as itself again
		}

		// Job: Server move / cross-server
		[Fact]
		public void JoinOnAnotherServerMovesTheConnectionThere()
		{
			// settings.json puts mover001's games on the other server; the user logs in as it
			GameServer.Server server = Harness.Server;
			Harness.StartToLobbyAs("mover001");
			cs_table_info tile = cs_lobby_main.getInstance.getNguiSelectTable.btn_lobby[4];
			Assert.True(Harness.Until(() => !tile.isLock), "machine open");
			Harness.Click(tile.getBtnDownload);
			Assert.True(Harness.Until(() => tile.isDownload, 3000), "machine downloaded");
			int mark = Harness.Mark();
			Harness.Click(tile.getBtn);

			Assert.True(Harness.Until(() => Harness.Scene == "_InGame", 6000), "slot scene, now " + Harness.Scene);
			GameServer.Request login = Assert.Single(Harness.Sent(CMD_LOGIN_FROM, mark));
			Assert.Equal(1, login.ReadShort());
			string[] strings = LoginStrings(login);
			Assert.Equal("mover001", strings[0]);
			Assert.Single(Harness.Sent(CMD_START_PLAYING, mark));
			var sessions = (System.Collections.Generic.List<GameServer.Session>)typeof(GameServer.Server)
				.GetField("_sessions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
			lock (sessions) Assert.Contains(sessions, s => s.Port == server.OtherTcpPort && s.LoggedIn && s.Account == "mover001");
			Assert.True(TcpNet.cs_net_agent.getInstance.isConnected());

			// The other server drops the connection: the quick reconnect logs in there with the code the move gave.
			Assert.True(Harness.Until(() => server.LoggedIn().Length == 1, 6000), "one connection");
			mark = Harness.Mark();
			lock (sessions) foreach (GameServer.Session s in sessions.ToArray()) s.Close();
			Assert.True(Harness.Until(() => Harness.Sent(CMD_LOGIN_FROM, mark).Length > 0 && server.LoggedIn().Length == 1, 6000), "logged in again");
			Harness.Until(() => false, 200);
			GameServer.Request again = Assert.Single(Harness.Sent(CMD_LOGIN_FROM, mark));
			again.ReadShort();
			Assert.Equal(strings[2], LoginStrings(again)[2]);
		}
	}
}

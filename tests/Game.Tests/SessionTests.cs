using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Group A: session and account.</summary>
	public class SessionTests
	{
		const int CMD_LOGIN_FROM = 2, CMD_LOGIN_FROM_EXTERNAL = 3, CMD_START_PLAYING = 4;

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
			Assert.Equal(GameServer.LoginHandlers.START_MONEY, cs_player_self_data.getInstance.full_show_info.money);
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

				Assert.True(Harness.Until(() => MessageText() == GMethod.getLocalizeString("2003"), 3000), "login fail message, now " + MessageText());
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
		}
	}
}

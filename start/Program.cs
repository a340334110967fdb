// The host's part of the program, what Unity does for the game and no more: the scene table, the first scene,
// the frame loop and where the settings file is.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Start
{
	/// <summary>
	/// The scenes the game loads by name, each with its UI roots and its main component. Scenes and prefabs are
	/// not shipped: everything else in a scene is created by the game's own code.
	/// </summary>
	public static class SceneTable
	{
		public const string FIRST_SCENE = "_Splash";

		static readonly Type[] SPLASH = { typeof(cs_splash_main), typeof(cs_MainCreat) };

		public static readonly (string scene, Type main)[] SCENES =
		{
			("_Login", typeof(cs_login_main)),
			("_Loading", typeof(cs_load_main)),
			("_Lobby", typeof(cs_lobby_main)),
			("_SimpleNewChar", typeof(cs_simple_new_char_main)),
			("_ItemCardChangeSence", typeof(cs_itemcard_change_sence_main)),
			("_InGame", typeof(cs_slot_main)),
			("_InGameMatch3", typeof(cs_slot_main)),
			("_InGamePaylineMag", typeof(cs_slot_main)),
			("_InGameDiamondStardust", typeof(cs_slot_main)),
			("_InGameClassic", typeof(cs_classic_main)),
			("_InGameNineSquare", typeof(cs_nineSquare_main)),
			("_InGameMario", typeof(cs_mario_main)),
			("_InGame5Poker", typeof(cs_5Poker_main)),
			("_InGameBlackjack", typeof(cs_blackjack_main)),
			("_InGameRoulette", typeof(cs_roulette_main)),
			("_InGamePachiSlot", typeof(cs_pachiSlot_main)),
			("_InGameBingo", typeof(cs_bingo_main)),
			("_InGameScratch", typeof(cs_scratch_main)),
			("_InGameLottery", typeof(cs_lottery_main)),
			("_InGameHorseBet", typeof(cs_horsebet_main)),
			("_InGameHorseRacing", typeof(cs_horseracing_main)),
		};

		const string SPRITE_LAYER = "SpriteLayer_Root/SpriteLayer_Camera/";
		static readonly string[] SLOT_OBJECTS = { SPRITE_LAYER + "slot_main_game/slot_game_0", "slot_other_game", "prize_object", "prize_generic_object", "prize_effect" };
		// The slot scenes' five seat objects, bound to the main's _slot_game (the player's under the main game, the others'
		// under the other game).
		static readonly string[] SLOT_SEATS = { "_slot_game=" + SPRITE_LAYER + "slot_main_game/slot_game_0", "_slot_game=slot_other_game/slot_game_1",
			"_slot_game=slot_other_game/slot_game_2", "_slot_game=slot_other_game/slot_game_3", "_slot_game=slot_other_game/slot_game_4", "prize_object", "prize_generic_object", "prize_effect" };

		/// <summary>
		/// The objects each scene holds that the game's code finds by name: blank placeholders, as the art is not shipped.
		/// "field=path" also puts the object into the main's array field of that name, in the order given.
		/// </summary>
		static readonly Dictionary<string, string[]> SCENE_OBJECTS = new Dictionary<string, string[]>
		{
			{ "_Lobby", new[] { "lobby_theme_obj" } },
			{ "_InGame", SLOT_SEATS },
			{ "_InGameMatch3", SLOT_SEATS },
			{ "_InGamePaylineMag", SLOT_SEATS },
			{ "_InGameDiamondStardust", SLOT_SEATS },
			{ "_InGameClassic", SLOT_SEATS },
			{ "_InGame5Poker", new[] { "_5Poker_game=" + SPRITE_LAYER + "slot_main_game/slot_game_0", "_5Poker_game=slot_other_game/slot_game_1", "_5Poker_game=slot_other_game/slot_game_2", "_5Poker_game=slot_other_game/slot_game_3", "_5Poker_game=slot_other_game/slot_game_4", "prize_object", "prize_generic_object", "prize_effect" } },
			{ "_InGameNineSquare", new[] { "_nineSquare_game=" + SPRITE_LAYER + "nineSquare_main_game/slot_game_0", "_nineSquare_game=nineSquare_other_game/slot_game_1", "_nineSquare_game=nineSquare_other_game/slot_game_2", "_nineSquare_game=nineSquare_other_game/slot_game_3", "_nineSquare_game=nineSquare_other_game/slot_game_4", "prize_object", "prize_generic_object" } },
			{ "_InGameMario", new[] { "_mario_game=mario_main_game/mario_game_0", "_mario_game=mario_other_game/mario_game_1", "_mario_game=mario_other_game/mario_game_2", "_mario_game=mario_other_game/mario_game_3", "_mario_game=mario_other_game/mario_game_4", "prize_object", "prize_generic_object" } },
			{ "_InGamePachiSlot", new[] { "_pachislot_game=pachislot_main_game/pachislot_game_0", "_pachislot_game=pachislot_other_game/pachislot_game_1", "_pachislot_game=pachislot_other_game/pachislot_game_2", "_pachislot_game=pachislot_other_game/pachislot_game_3", "_pachislot_game=pachislot_other_game/pachislot_game_4" } },
			{ "_InGameRoulette", new[] { "_roulette_game=roulette_main_game/roulette_game_0", "_roulette_game=roulette_other_game/roulette_game_1", "_roulette_game=roulette_other_game/roulette_game_2", "_roulette_game=roulette_other_game/roulette_game_3", "_roulette_game=roulette_other_game/roulette_game_4", "_roulette_game=roulette_other_game/roulette_game_5", "prize_object", "prize_generic_object", "CollisionSimulator/BallAvatar" } },
			{ "_InGameBingo", new[] { "bingo_main_game" } },
			{ "_InGameLottery", new[] { "lottery_main_game" } },
			{ "_InGameHorseRacing", new[] { "ScriptCtrlMain", "CameraMove", "rider_04", "rider_07", "HorseTrigger_1", "HorseTrigger_2", "HorseTrigger_3", "HorseTrigger_4", "HorseTrigger_5", "HorseTrigger_6", "HorseTrigger_7", "DistanceMain/Distance_1", "DistanceMain/Distance_2", "DistanceMain/Distance_3", "DistanceMain/Distance_4", "DistanceMain/Distance_5", "DistanceMain/Distance_6" } },
		};

		/// <summary>
		/// What the shipped prefabs hold that the game's code counts on, put on the prefab's blank placeholder when the
		/// scene is built: "path [Component field=value ...] [+child ...] [!child ...]", where "+name_#N" stands for name_1 .. name_N
		/// and "!child" ("!" the prefab itself) holds no children but those it has.
		/// </summary>
		static readonly string[] SLOT_PREFABS =
		{
			"_prefab/sm2/inGame/panel_slot_kind_0 cs_slot_manager _width=5 _height=4",
			"_prefab/sm2/inGame/panel_slot_kind_fortune cs_slot_manager_fortune _width=5 _height=4",
			"_prefab/sm2/inGame/panel_slot_line_25 +line_#25",
			"plate84/freeSpinGame cs_ScatterGameFortune",
			// the lucky box window's show/hide animation is played by the window (showMsg/hideMsg), not on start
			"_prefab/ngui/activity/luckyBox/panel_activity_luckybox FenmeRel_HOTweenAnimation startRun=False",
			// the info frame's and buttons' parts are all the prefab has of them: the custom buttons and texts are looked for until one is missing
			"plate1/bonusGame cs_BonusGame7Bar +Foreground +Middle +Background +Score +NGUI_Btn_Start_Bg +NGUI_Btn_Close_Bg +NGUI_Btn_Share_Bg +NGUI_Info/Start_Text +NGUI_Info/Close_Text ! !NGUI_Info",
		};

		static readonly Dictionary<string, string[]> PREFAB_VALUES = new Dictionary<string, string[]>
		{
			{ "_InGame", SLOT_PREFABS },
		};

		public static void Register()
		{
			EngineHost.RegisterScene(FIRST_SCENE, () => Build(FIRST_SCENE, SPLASH));
			foreach (var (scene, main) in SCENES)
				EngineHost.RegisterScene(scene, () => Build(scene, main));
		}

		static void Build(string scene, params Type[] mains)
		{
			UiRoot("UILayer_Root", "UILayer_Camera", "UILayer_Anchor");
			UiRoot("MessageBox_Root", "MessageBox_Camera", "MessageBox_Anchor");
			string[] objects;
			List<(string field, GameObject go)> bound = new List<(string, GameObject)>();
			if (SCENE_OBJECTS.TryGetValue(scene, out objects))
				foreach (string entry in objects)
				{
					int eq = entry.IndexOf('=');
					string path = entry.Substring(eq + 1);
					Transform parent = null;
					foreach (string name in path.Split('/'))
					{
						GameObject root = parent == null ? GameObject.Find(name) : null;
						Transform found = parent == null ? (root != null ? root.transform : null) : parent.Find(name);
						if (found == null)
						{
							GameObject blank = (GameObject)UnityEngine.Object.Instantiate(EngineHost.LoadPlaceholder(name, typeof(GameObject)));
							blank.name = name;
							blank.transform.parent = parent;
							found = blank.transform;
						}
						parent = found;
					}
					if (eq > 0)
						bound.Add((entry.Substring(0, eq), parent.gameObject));
				}
			if (PREFAB_VALUES.TryGetValue(scene, out objects))
				foreach (string entry in objects)
				{
					string[] parts = entry.Split(' ');
					GameObject prefab = (GameObject)EngineHost.LoadPlaceholder(parts[0], typeof(UnityEngine.Object));
					Component c = null;
					foreach (string part in parts.Skip(1))
					{
						int eq = part.IndexOf('=');
						if (part.StartsWith("!"))
							EngineHost.Close(part.Length == 1 ? prefab : prefab.transform.Find(part.Substring(1)).gameObject);
						else if (part.StartsWith("+"))
						{
							int n = part.IndexOf('#') < 0 ? 0 : int.Parse(part.Substring(part.IndexOf('#') + 1));
							for (int i = n == 0 ? 0 : 1; i <= n; i++)
								prefab.transform.Find(n == 0 ? part.Substring(1) : part.Substring(1, part.IndexOf('#') - 1) + i);
						}
						else if (eq < 0)
							c = prefab.GetComponent(typeof(cs_slot_main).Assembly.GetType(part));
						else
						{
							System.Reflection.FieldInfo f = c.GetType().GetField(part.Substring(0, eq));
							f.SetValue(c, Convert.ChangeType(part.Substring(eq + 1), f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
						}
					}
				}
			GameObject go = new GameObject(scene);
			foreach (Type main in mains)
			{
				Component c = go.AddComponent(main);
				foreach (var g in bound.GroupBy(b => b.field))
				{
					System.Reflection.FieldInfo f = main.GetField(g.Key);
					if (f != null)
						f.SetValue(c, g.Select(b => b.go).ToArray());
				}
			}
		}

		static void UiRoot(string root, string camera, string anchor)
		{
			GameObject cam = new GameObject(camera);
			cam.AddComponent<Camera>();
			if (root == "UILayer_Root")
				cam.tag = "MainCamera";
			cam.transform.parent = new GameObject(root).transform;
			new GameObject(anchor).transform.parent = cam.transform;
		}
	}

	public static class Program
	{
		/// <summary>
		/// Options: --frames N (stop after N frames; default: run on), --login ROUTE (the login screen's button
		/// the user presses: guest (default), facebook or external), --debug (the game's own debug log), --join GAME_ID BET_ID (join that game from
		/// the lobby through the game's own tryJoinGameArea).
		/// </summary>
		public static int Main(string[] args)
		{
			int frames = int.MaxValue, joinGame = -1, joinBet = 0;
			string login = "guest";
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--frames") frames = int.Parse(args[++i]);
				else if (args[i] == "--login") login = args[++i];
				else if (args[i] == "--debug") GameConfig.DEBUG = true;
				else if (args[i] == "--join") { joinGame = int.Parse(args[++i]); joinBet = int.Parse(args[++i]); }
			}
			// The Facebook sign-in stand-in signs in the account of the settings file.
			Facebook.Unity.FB.StandInUserId = cs_setting_file.getString("facebook_user_id");
			Facebook.Unity.FB.StandInToken = cs_setting_file.getString("facebook_token");
			SceneTable.Register();
			SceneManager.LoadScene(SceneTable.FIRST_SCENE);
			bool joined = joinGame < 0, pressed = false;
			string scene = null;
			for (int f = 0; f < frames; f++)
			{
				EngineHost.RunFrames(1);
				if (SceneManager.GetActiveScene().name != scene)
				{
					scene = SceneManager.GetActiveScene().name;
					Console.WriteLine("[frame " + EngineHost.FrameCount + "] scene " + scene);
				}
				GameObject button = pressed ? null : GameObject.Find("button_" + login);
				if (button != null)
				{
					pressed = true;
					UICamera.Notify(button, "OnClick", null);
				}
				if (!joined && SceneManager.GetActiveScene().name == "_Lobby" && cs_main.getInstance != null)
				{
					joined = true;
					cs_main.getInstance.tryJoinGameArea(joinGame, joinBet);
				}
			}
			return 0;
		}
	}
}

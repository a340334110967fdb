// The host's part of the program, what Unity does for the game and no more: the scene table, the first scene,
// the frame loop and where the settings file is.
using System;
using System.Collections.Generic;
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

		/// <summary>
		/// The objects each scene holds that the game's code finds by name: blank placeholders, as the art is not shipped.
		/// </summary>
		static readonly Dictionary<string, string[]> SCENE_OBJECTS = new Dictionary<string, string[]>
		{
			{ "_Lobby", new[] { "lobby_theme_obj" } },
			{ "_InGame", SLOT_OBJECTS },
			{ "_InGameMatch3", SLOT_OBJECTS },
			{ "_InGamePaylineMag", SLOT_OBJECTS },
			{ "_InGameDiamondStardust", SLOT_OBJECTS },
			{ "_InGameClassic", SLOT_OBJECTS },
			{ "_InGame5Poker", SLOT_OBJECTS },
			{ "_InGameNineSquare", new[] { SPRITE_LAYER + "nineSquare_main_game/slot_game_0", "nineSquare_other_game", "prize_object", "prize_generic_object" } },
			{ "_InGameMario", new[] { "mario_main_game", "mario_other_game", "prize_object", "prize_generic_object" } },
			{ "_InGameRoulette", new[] { "roulette_main_game", "roulette_other_game", "prize_object", "prize_generic_object", "CollisionSimulator/BallAvatar" } },
			{ "_InGameBingo", new[] { "bingo_main_game" } },
			{ "_InGameLottery", new[] { "lottery_main_game" } },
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
			if (SCENE_OBJECTS.TryGetValue(scene, out objects))
				foreach (string path in objects)
				{
					Transform parent = null;
					foreach (string name in path.Split('/'))
					{
						Transform found = parent == null ? (GameObject.Find(name) != null ? GameObject.Find(name).transform : null) : parent.Find(name);
						if (found == null)
						{
							GameObject blank = (GameObject)UnityEngine.Object.Instantiate(EngineHost.LoadPlaceholder(name, typeof(GameObject)));
							blank.name = name;
							blank.transform.parent = parent;
							found = blank.transform;
						}
						parent = found;
					}
				}
			GameObject go = new GameObject(scene);
			foreach (Type main in mains)
				go.AddComponent(main);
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

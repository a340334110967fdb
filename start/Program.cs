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
		/// "field=path" also puts the object into the main's field of that name (an array field in the order given).
		/// What follows the path is set on the object as in PREFABS.
		/// </summary>
		static readonly Dictionary<string, string[]> SCENE_OBJECTS = new Dictionary<string, string[]>
		{
			// the splash's full-screen mask and its three images
			{ FIRST_SCENE, new[] { "mask=splash_mask UISprite", "splashes=splash_1", "splashes=splash_2", "splashes=splash_3" } },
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
		/// What the shipped prefabs hold that the game's code counts on, put on the prefab's blank placeholder when a
		/// scene is built: "prefab[:child/path] [Component] [name=value ...] [+child ...] [!child ...]". A Component part
		/// finds or adds that component; "name=value" sets its field or property, or, before any Component part, the
		/// object's own (active, localPosition); a value of a UnityEngine.Object type is a path under the prefab ("." the
		/// prefab itself), a Vector3 "x,y,z", an array of plain items "a:1,b:2;a:3,b:4". "+name_#N" stands for name_1 .. name_N, and "!child" ("!" the object itself)
		/// holds no children but those it has.
		/// </summary>
		static readonly string[] PREFABS =
		{
			"_prefab/sm2/inGame/panel_slot_kind_0 cs_slot_manager _width=5 _height=4",
			"_prefab/sm2/inGame/panel_slot_kind_fortune cs_slot_manager_fortune _width=5 _height=4",
			"_prefab/sm2/inGame/panel_slot_line_25 +line_#25",
			"plate84/freeSpinGame cs_ScatterGameFortune",
			// the lucky box window's show/hide animation is played by the window (showMsg/hideMsg), not on start
			"_prefab/ngui/activity/luckyBox/panel_activity_luckybox FenmeRel_HOTweenAnimation startRun=False",
			// the info frame's and buttons' parts are all the prefab has of them: the custom buttons and texts are looked for until one is missing
			"plate1/bonusGame cs_BonusGame7Bar +Foreground +Middle +Background +Score +NGUI_Btn_Start_Bg +NGUI_Btn_Close_Bg +NGUI_Btn_Share_Bg +NGUI_Info/Start_Text +NGUI_Info/Close_Text ! !NGUI_Info",
			// slot games
			// slot 1's bonus board is touched through its touch box
			"plate1/bonusGame:Middle/TouchBox cs_TouchBox",
			// slot 84's free-spin pick game: its three picks (spins and multiplier), each button touched through its touch box
			"plate84/freeSpinGame cs_ScatterGameFortune ScatterGameResultData=spinTimes:3,multiplier:1;spinTimes:2,multiplier:3;spinTimes:4,multiplier:2",
			"plate84/freeSpinGame:Middle/ButtonMain/Button0/ClickButton0 cs_TouchBox",
			"plate84/freeSpinGame:Middle/ButtonMain/Button1/ClickButton1 cs_TouchBox",
			"plate84/freeSpinGame:Middle/ButtonMain/Button2/ClickButton2 cs_TouchBox",
			// the Medusa and Italian Cuisine machines' own reel managers
			"_prefab/sm2/inGame/panel_slot_kind_medusa cs_slot_manager_medusa _width=5 _height=4",
			"_prefab/sm2/inGame/panel_slot_kind_italian cs_slot_manager_italiancuisine _width=5 _height=7",
			// a nine-square cell turns one level under the plate prefab's root, so its manager is its plate's parent
			"plate33/plate:plate cs_nineSquare_plate",
			"plate85/plate:plate cs_nineSquare_plate",
			// Little Mary: the win counter counts on from its label's text; the gamble button is a UIButton, which the menu disables rather than hides
			"_prefab/ngui/inGameMario/panel_mario_menu:menu_info/label_win_num UILabel text=0 cs_scroll_value _targetLable=menu_info/label_win_num",
			"_prefab/ngui/inGameMario/panel_mario_menu:menu_button_1/button_gamble UIButton",
			// 5-poker: the bet-or-start title's tween, when it has run, opens the next hand's input (cs_5Poker_main.resetProcess)
			"_prefab/ngui/inGame5Poker/panel_5Poker_menu:Bulletin_BetorStart TweenPosition callWhenFinished=resetProcess",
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
					string[] parts = entry.Split(' ');
					int eq = parts[0].IndexOf('=');
					string path = parts[0].Substring(eq + 1);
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
					Apply(parent.gameObject, parent.root.gameObject, parts);
					if (eq > 0)
						bound.Add((parts[0].Substring(0, eq), parent.gameObject));
				}
			foreach (string entry in PREFABS)
			{
				string[] parts = entry.Split(' ');
				string[] path = parts[0].Split(':');
				GameObject prefab = (GameObject)EngineHost.LoadPlaceholder(path[0], typeof(UnityEngine.Object));
				Apply(path.Length > 1 ? prefab.transform.Find(path[1]).gameObject : prefab, prefab, parts);
			}
			GameObject go = new GameObject(scene);
			foreach (Type main in mains)
			{
				Component c = go.AddComponent(main);
				foreach (var g in bound.GroupBy(b => b.field))
				{
					System.Reflection.FieldInfo f = main.GetField(g.Key);
					if (f != null)
						f.SetValue(c, f.FieldType.IsArray ? Values(f.FieldType.GetElementType(), g.Select(b => b.go).ToArray())
							: Value(f.FieldType, g.First().go));
				}
			}
		}

		// Sets the parts of an entry (after its path) on the object; paths in values are found under root.
		static void Apply(GameObject target, GameObject root, string[] parts)
		{
			Component c = null;
			foreach (string part in parts.Skip(1))
			{
				int eq = part.IndexOf('=');
				if (part.StartsWith("!"))
					EngineHost.Close(part.Length == 1 ? target : target.transform.Find(part.Substring(1)).gameObject);
				else if (part.StartsWith("+"))
				{
					int n = part.IndexOf('#') < 0 ? 0 : int.Parse(part.Substring(part.IndexOf('#') + 1));
					for (int i = n == 0 ? 0 : 1; i <= n; i++)
						target.transform.Find(n == 0 ? part.Substring(1) : part.Substring(1, part.IndexOf('#') - 1) + i);
				}
				else if (eq < 0)
				{
					Type type = typeof(cs_slot_main).Assembly.GetType(part) ?? typeof(UIWidget).Assembly.GetType(part) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + part);
					c = target.GetComponent(type) ?? target.AddComponent(type);
				}
				else
				{
					string name = part.Substring(0, eq), text = part.Substring(eq + 1);
					object on = c != null ? c : name == "active" ? (object)target : target.transform;
					if (SetItems(on, name, text))
						continue;
					if (name == "active")
					{
						target.SetActive(bool.Parse(text));
						continue;
					}
					System.Reflection.FieldInfo f = on.GetType().GetField(name);
					System.Reflection.PropertyInfo p = f == null ? on.GetType().GetProperty(name) : null;
					Type type = f != null ? f.FieldType : p.PropertyType;
					object value;
					if (type == typeof(Vector3))
					{
						float[] xyz = text.Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
						value = new Vector3(xyz[0], xyz[1], xyz[2]);
					}
					else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
						value = Value(type, text == "." ? root : root.transform.Find(text).gameObject);
					else if (type.IsEnum)
						value = Enum.Parse(type, text);
					else
						value = Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
					if (f != null) f.SetValue(on, value); else p.SetValue(on, value);
				}
			}
		}

		// An object as a value of the given type: the object itself, or its component of that type.
		static object Value(Type type, GameObject go)
		{
			return type == typeof(GameObject) ? (object)go : go.GetComponent(type) ?? go.AddComponent(type);
		}

		static Array Values(Type type, GameObject[] gos)
		{
			Array a = Array.CreateInstance(type, gos.Length);
			for (int i = 0; i < gos.Length; i++) a.SetValue(Value(type, gos[i]), i);
			return a;
		}

		// An array field of plain serializable items set from "a:1,b:2;a:3,b:4"; whether the field is one.
		static bool SetItems(object on, string name, string text)
		{
			System.Reflection.FieldInfo f = on.GetType().GetField(name);
			if (f == null || !f.FieldType.IsArray || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
				return false;
			string[] items = text.Split(';');
			Array a = Array.CreateInstance(f.FieldType.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				object item = Activator.CreateInstance(f.FieldType.GetElementType());
				foreach (string[] fv in items[i].Split(',').Select(v => v.Split(':')))
					item.GetType().GetField(fv[0]).SetValue(item, Convert.ChangeType(fv[1], item.GetType().GetField(fv[0]).FieldType, System.Globalization.CultureInfo.InvariantCulture));
				a.SetValue(item, i);
			}
			f.SetValue(on, a);
			return true;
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
				GameObject button = pressed ? null : GameObject.Find(login == "external" ? "button_ex_login" : "button_" + login);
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

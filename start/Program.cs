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
			// the classic main makes its prize_object itself, of the machine's prize (cs_classic_main.cs:1051-1055)
			{ "_InGameClassic", SLOT_SEATS.Where(o => o != "prize_object").ToArray() },
			{ "_InGame5Poker", new[] { "_5Poker_game=" + SPRITE_LAYER + "slot_main_game/slot_game_0", "_5Poker_game=slot_other_game/slot_game_1", "_5Poker_game=slot_other_game/slot_game_2", "_5Poker_game=slot_other_game/slot_game_3", "_5Poker_game=slot_other_game/slot_game_4", "prize_object", "prize_generic_object", "prize_effect" } },
			{ "_InGameNineSquare", new[] { "_nineSquare_game=" + SPRITE_LAYER + "nineSquare_main_game/slot_game_0", "_nineSquare_game=nineSquare_other_game/slot_game_1", "_nineSquare_game=nineSquare_other_game/slot_game_2", "_nineSquare_game=nineSquare_other_game/slot_game_3", "_nineSquare_game=nineSquare_other_game/slot_game_4", "prize_object", "prize_generic_object" } },
			{ "_InGameMario", new[] { "_mario_game=mario_main_game/mario_game_0", "_mario_game=mario_other_game/mario_game_1", "_mario_game=mario_other_game/mario_game_2", "_mario_game=mario_other_game/mario_game_3", "_mario_game=mario_other_game/mario_game_4", "prize_object", "prize_generic_object" } },
			{ "_InGamePachiSlot", new[] { "_pachislot_game=pachislot_main_game/pachislot_game_0", "_pachislot_game=pachislot_other_game/pachislot_game_1", "_pachislot_game=pachislot_other_game/pachislot_game_2", "_pachislot_game=pachislot_other_game/pachislot_game_3", "_pachislot_game=pachislot_other_game/pachislot_game_4" } },
			{ "_InGameRoulette", new[] { "_roulette_game=roulette_main_game/roulette_game_0", "_roulette_game=roulette_other_game/roulette_game_1", "_roulette_game=roulette_other_game/roulette_game_2", "_roulette_game=roulette_other_game/roulette_game_3", "_roulette_game=roulette_other_game/roulette_game_4", "_roulette_game=roulette_other_game/roulette_game_5", "prize_object", "prize_generic_object", "CollisionSimulator/BallAvatar" } },
			{ "_InGameBingo", new[] { "bingo_main_game" } },
			{ "_InGameLottery", new[] { "lottery_main_game" } },
			{ "_InGameHorseRacing", new[] { "ScriptCtrlMain", "CameraMove", "rider_04", "rider_07", "HorseTrigger_1", "HorseTrigger_2", "HorseTrigger_3", "HorseTrigger_4", "HorseTrigger_5", "HorseTrigger_6", "HorseTrigger_7", "DistanceMain/Distance_1", "DistanceMain/Distance_2", "DistanceMain/Distance_3", "DistanceMain/Distance_4", "DistanceMain/Distance_5", "DistanceMain/Distance_6" } },
			// scratch, bingo and horse racing
			// the scratch scene's fog-of-war camera, which draws the scratched-off mask from its two mask sprites
			{ "_InGameScratch", new[] { "FogOfWarCamera tag=FogOfWarTag Camera", "FogOfWarCamera/mask SpriteRenderer", "FogOfWarCamera/maskf SpriteRenderer" } },
		};

		// the win popups' coin counters (PREFABS): it counts on from its label's text
		const string COIN = ":label_coin UILabel text=0 cs_scroll_value _targetLable=label_coin";
		const string BIG_WIN = "/panelMessageBigWin" + COIN, MEGA_WIN = "/panelMessageMegaWin" + COIN, JACKPOT = "/panelMessageJackPot" + COIN;
		// a pachislot light bulb (PREFABS): its color and center sprites, which its pattern lights, and its light's control
		const string BULB = " +Color +Center ! cs_pachi_light_bulb lightControl=Light";

		/// <summary>
		/// What the shipped prefabs hold that the game's code counts on, put on the prefab's blank placeholder when a
		/// scene is built: "prefab[:child/path] [Component] [name=value ...] [+child ...] [!child ...]". A Component part
		/// finds or adds that component (named twice, its second one); "name=value" sets its field (private too) or
		/// property, or, before any Component part, the object's own (active, localPosition, tag); a value of a
		/// GameObject or Component type is a path under the prefab ("." the prefab itself), of another asset type a blank
		/// asset of the type named ("Texture2D"), a Vector3 "x,y,z" (a Vector4 "x,y,z,w"), an array of plain items "a:1,b:2;a:3,b:4" (an object item a path).
		/// "+name_#N" stands for name_1 .. name_N, and "!child" ("!" the object itself) holds no children but those it has.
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
			// the win counters of the machines' menus, the gambles' bank and double, 5-poker's win and the blackjack seats'
			// money count on from their label's text
			"_prefab/ngui/inGame/panel_slot_menu:menu_info/label_win_num UILabel text=0 cs_scroll_value _targetLable=menu_info/label_win_num",
			"_prefab/ngui/inGameClassic/panel_classic_menu:menu_info/label_win_num UILabel text=0 cs_scroll_value _targetLable=menu_info/label_win_num",
			"_prefab/ngui/inGameClassic/panel_classic_menu_diamond:menu_info/label_win_num UILabel text=0 cs_scroll_value _targetLable=menu_info/label_win_num",
			"_prefab/ngui/inGameNineSquare/panel_nineSquare_menu:menu_info/label_win_num UILabel text=0 cs_scroll_value _targetLable=menu_info/label_win_num",
			"_prefab/ngui/inGame/gamble/panel_slot_gamble:label_bank UILabel text=0 cs_scroll_value _targetLable=label_bank",
			"_prefab/ngui/inGame/gamble/panel_slot_gamble:label_double UILabel text=0 cs_scroll_value _targetLable=label_double",
			"_prefab/ngui/inGame5Poker/gamble/panel_5Poker_gamble:label_bank UILabel text=0 cs_scroll_value _targetLable=label_bank",
			"_prefab/ngui/inGame5Poker/gamble/panel_5Poker_gamble:label_double UILabel text=0 cs_scroll_value _targetLable=label_double",
			"_prefab/ngui/inGame5Poker/panel_5Poker_menu:Title_win_num UILabel text=0 cs_scroll_value _targetLable=Title_win_num",
			"_prefab/ngui/inGameBlackJack/panel_blackjack_game:info/info_0/Label_money UILabel text=0 cs_scroll_value _targetLable=info/info_0/Label_money",
			"_prefab/ngui/inGameBlackJack/panel_blackjack_game:info/info_1/Label_money UILabel text=0 cs_scroll_value _targetLable=info/info_1/Label_money",
			"_prefab/ngui/inGameBlackJack/panel_blackjack_game:info/info_2/Label_money UILabel text=0 cs_scroll_value _targetLable=info/info_2/Label_money",
			"_prefab/ngui/inGameBlackJack/panel_blackjack_game:info/info_3/Label_money UILabel text=0 cs_scroll_value _targetLable=info/info_3/Label_money",
			"_prefab/ngui/inGameBlackJack/panel_blackjack_game:info/info_4/Label_money UILabel text=0 cs_scroll_value _targetLable=info/info_4/Label_money",
			// Little Mary's nine stake buttons are UIButtons, which the menu disables rather than hides
			"_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_0 UIButton", "_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_1 UIButton",
			"_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_2 UIButton", "_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_3 UIButton",
			"_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_4 UIButton", "_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_5 UIButton",
			"_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_6 UIButton", "_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_7 UIButton",
			"_prefab/ngui/inGameMario/panel_mario_menu:mario_info/button_8 UIButton",
			// 5-poker's bonus: the three-of-a-kind banner, when it has run, shows the bonus banner in a bonus
			// (cs_5Poker_main.callBackForThree), which, when it has run, opens the bonus game (callBackForBonusgame)
			"_prefab/ngui/inGame5Poker/reward/Award_3ofakind TweenPosition callWhenFinished=callBackForThree",
			"_prefab/ngui/inGame5Poker/reward/Award_bonusgame TweenPosition callWhenFinished=callBackForBonusgame",
			// 5-poker's bonus game: its board's parts (the base's info frame and buttons, the dice, the board, the
			// cards); its roll button sends TouchAction; its score counts on from its label's text
			"platefivepoker/bonusGame cs_BonusGame5Poker +Foreground +Middle +Background +Score +NGUI_Btn_Start_Bg +NGUI_Btn_Close_Bg +NGUI_Btn_Share_Bg +NGUI_Info/Start_Text +NGUI_Info/Close_Text +vpk_bonus_bg +vpk_bonus_animate +Dice_1 +DiceShadow_1 +Dice_2 +DiceShadow_2 +TopMark ! !NGUI_Info",
			"platefivepoker/bonusGame:vpk_bonus_bg/vpk_btn_bonus BoxCollider UIButtonMessage target=. functionName=TouchAction",
			"platefivepoker/bonusGame:vpk_bonus_bg/bonus_score_num UILabel text=0 cs_scroll_value _targetLable=vpk_bonus_bg/bonus_score_num",
			// pachislot: the mark over the locked bet button, whose click offers to open the bet
			"plate64/ui +Mark_Button_bet", "plate73/ui +Mark_Button_bet",
			// pachislot: the menu's light, its five bulbs the light events play (pachislotLight.xml light_num)
			"plate64/ui:Light/bulb_1" + BULB, "plate64/ui:Light/bulb_2" + BULB, "plate64/ui:Light/bulb_3" + BULB, "plate64/ui:Light/bulb_4" + BULB, "plate64/ui:Light/bulb_5" + BULB,
			"plate73/ui:Light/bulb_1" + BULB, "plate73/ui:Light/bulb_2" + BULB, "plate73/ui:Light/bulb_3" + BULB, "plate73/ui:Light/bulb_4" + BULB, "plate73/ui:Light/bulb_5" + BULB,
			// the classic machines' prize plates, one for each of the layers a line win lays over the reels
			"plate7/prize +prize0 +prize1 +prize2 !", "plate83/prize +prize0 +prize1 +prize2 !",
			// the classic, diamond classic, Match3, DiamondStardust, PaylineMag and Poseidon machines' own reel managers
			"_prefab/sm2/inGame/panel_slot_kind_1 cs_classic_manager _width=3 _height=3",
			"_prefab/sm2/inGame/panel_slot_kind_3 cs_classic_manager_diamond _width=3 _height=3",
			"_prefab/sm2/inGame/panel_slot_kind_2 cs_slot_manager_match3 _width=5 _height=4",
			"_prefab/sm2/inGame/panel_slot_kind_diamondstardust cs_slot_manager_diamondstardust _width=4 _height=5",
			"_prefab/sm2/inGame/panel_slot_kind_paylinemag cs_slot_manager_paylinemag _width=5 _height=4",
			"_prefab/sm2/inGame/panel_slot_kind_poseidon cs_slot_manager_poseidon _width=5 _height=4",
			// lobby, top bar and windows
			// the top bar's counters count on from their label's text; the lottery's jackpot sign shows only in the lottery
			"_prefab/ngui/share/panel_top_bar:label_gold_num UILabel text=0 cs_scroll_value _targetLable=label_gold_num",
			"_prefab/ngui/share/panel_top_bar:label_jp_num UILabel text=0 cs_scroll_value _targetLable=label_jp_num",
			"_prefab/ngui/share/panel_top_bar:jp_lottery active=False",
			"_prefab/ngui/share/panel_top_bar:jp_text_lottery active=False",
			// the settings menu's buttons are off until the menu lists them (cs_ngui_top_bar.sortSubSet)
			"_prefab/ngui/share/panel_top_bar:sub_menu_set/button_sound active=False", "_prefab/ngui/share/panel_top_bar:sub_menu_set/button_rateApp active=False",
			"_prefab/ngui/share/panel_top_bar:sub_menu_set/button_user_id active=False", "_prefab/ngui/share/panel_top_bar:sub_menu_set/button_item active=False",
			"_prefab/ngui/share/panel_top_bar:sub_menu_set/button_chat active=False", "_prefab/ngui/share/panel_top_bar:sub_menu_set/button_LogOut active=False",
			"_prefab/ngui/share/panel_top_bar:sub_menu_set/button_BindFB active=False", "_prefab/ngui/share/panel_top_bar:sub_menu_set/button_full active=False",
			"_prefab/ngui/share/panel_top_bar:sub_menu_set/button_contect active=False", "_prefab/ngui/share/panel_top_bar:sub_menu_set/button_goFlash active=False",
			"_prefab/ngui/share/panel_top_bar:sub_menu_set/button_fanPage active=False", "_prefab/ngui/share/panel_top_bar:sub_menu_set/button_share active=False",
			// the win popups' coin counters, in the message prefabs and in each machine's bundle
			"_prefab/ngui/message/panel_message_big_win" + COIN, "_prefab/ngui/message/panel_message_mega_win" + COIN, "_prefab/ngui/message/panel_message_jackpot" + COIN,
			"plate1" + BIG_WIN, "plate2" + BIG_WIN, "plate7" + BIG_WIN, "plate21" + BIG_WIN, "plate33" + BIG_WIN, "plate58" + BIG_WIN, "plate64" + BIG_WIN,
			"plate71" + BIG_WIN, "plate73" + BIG_WIN, "plate79" + BIG_WIN, "plate82" + BIG_WIN, "plate83" + BIG_WIN, "plate84" + BIG_WIN, "plate85" + BIG_WIN,
			"plate86" + BIG_WIN, "plate87" + BIG_WIN, "plate88" + BIG_WIN, "plate89" + BIG_WIN, "plate90" + BIG_WIN, "platefivepoker" + BIG_WIN,
			"plate1" + MEGA_WIN, "plate2" + MEGA_WIN, "plate7" + MEGA_WIN, "plate21" + MEGA_WIN, "plate33" + MEGA_WIN, "plate58" + MEGA_WIN, "plate64" + MEGA_WIN,
			"plate71" + MEGA_WIN, "plate73" + MEGA_WIN, "plate79" + MEGA_WIN, "plate82" + MEGA_WIN, "plate83" + MEGA_WIN, "plate84" + MEGA_WIN, "plate85" + MEGA_WIN,
			"plate86" + MEGA_WIN, "plate87" + MEGA_WIN, "plate88" + MEGA_WIN, "plate89" + MEGA_WIN, "plate90" + MEGA_WIN, "platefivepoker" + MEGA_WIN,
			"plate1" + JACKPOT, "plate2" + JACKPOT, "plate7" + JACKPOT, "plate21" + JACKPOT, "plate33" + JACKPOT, "plate58" + JACKPOT, "plate64" + JACKPOT,
			"plate71" + JACKPOT, "plate73" + JACKPOT, "plate79" + JACKPOT, "plate82" + JACKPOT, "plate83" + JACKPOT, "plate84" + JACKPOT, "plate85" + JACKPOT,
			"plate86" + JACKPOT, "plate87" + JACKPOT, "plate88" + JACKPOT, "plate89" + JACKPOT, "plate90" + JACKPOT, "platefivepoker" + JACKPOT,
			// the tournament reward window's prize and star rate count on from their label's text
			"_prefab/ngui/message/panel_message_getReward_new:message/Label_coin UILabel text=0 cs_scroll_value _targetLable=message/Label_coin",
			"_prefab/ngui/message/panel_message_getReward_new:message/Sprite_bonus_star/Label_bonusRate UILabel text=0 cs_scroll_value _targetLable=message/Sprite_bonus_star/Label_bonusRate",
			// windows that play their show/hide animation themselves (GMethod.showMsg/hideMsg), not on start
			"_prefab/ngui/share/panel_InAppPurchase FenmeRel_HOTweenAnimation startRun=False",
			"_prefab/ngui/activity/panel_activity FenmeRel_HOTweenAnimation startRun=False",
			"_prefab/ngui/activity/panel_activity_timed_offer FenmeRel_HOTweenAnimation startRun=False",
			"_prefab/ngui/activity/panel_activity_turntable FenmeRel_HOTweenAnimation startRun=False",
			"_prefab/ngui/activity/panel_activity_coinbank_limit FenmeRel_HOTweenAnimation startRun=False",
			"_prefab/ngui/activity/moneyRebound/panel_activity_moneyRebound FenmeRel_HOTweenAnimation startRun=False",
			"_prefab/ngui/message/panel_message_firstpay FenmeRel_HOTweenAnimation startRun=False",
			// the money rebound's content waits off screen for the window's slide-in
			"_prefab/ngui/activity/moneyRebound/panel_activity_moneyRebound:content localPosition=0,800,0",
			// the blackjack emotion list's buttons, "<x>_emotion_<type>" for the eight emotions
			"_prefab/ngui/inGameBlackJack/panel_emotion +tween/btn_emotion_0 +tween/btn_emotion_#7",
			// the club list's and invitation list's row buttons, which the club window looks for when clicked
			"_prefab/ngui/club/list_club_info +button_join",
			"_prefab/ngui/club/list_club_invitation +button_join +button_reject",
			// the chat view's scrolled panel starts where the view's clear() puts it back; its scroll bar (the one shown is another)
			"_prefab/ngui/lobby/panel_chatView:scroll_content localPosition=0,-55,0 UIScrollView verticalScrollBar=scroll_bar",
			// the chat's emotion list's buttons, "btn_emotion_<i>" for the eight emotions
			"_prefab/ngui/lobby/panel_chat:panel_chat_main/chat_main/panel_input/tween +btn_emotion_0 +btn_emotion_#7",
			// the GM console's command line: the GM types into it
			"_prefab/ngui/GM_Publish/panel_publish_log_menu:GM_cmd/cmd UIInput label=GM_cmd/cmd/Label_cmd",
			// the club's join rules, one of them on at a time
			"_prefab/ngui/club/panel_club:panel_club_config/obj_options/checkbox_closed UIToggle group=1",
			"_prefab/ngui/club/panel_club:panel_club_config/obj_options/checkbox_review UIToggle group=1",
			"_prefab/ngui/club/panel_club:panel_club_config/obj_options/checkbox_auto UIToggle group=1",
			// the club's applicant list lays out its rows in its clip region, one under another
			"_prefab/ngui/club/panel_club:panel_club_requests/obj_content/obj_scroll_view UIPanel clipping=SoftClip UjScrollView movement=Vertical",
			// the club's machine change lists its hot, slot and VIP machines one under another, three rows in its clip region
			"_prefab/ngui/club/panel_club_room:obj_table_hot/obj_scroll_view UIPanel clipping=SoftClip baseClipRegion=0,0,200,400 UjScrollView movement=Vertical",
			"_prefab/ngui/club/panel_club_room:obj_table_slot/obj_scroll_view UIPanel clipping=SoftClip baseClipRegion=0,0,200,400 UjScrollView movement=Vertical",
			"_prefab/ngui/club/panel_club_room:obj_table_vip/obj_scroll_view UIPanel clipping=SoftClip baseClipRegion=0,0,200,400 UjScrollView movement=Vertical",
			// the lottery menu's tab bar: each tab one button (selected and deselected alike) and one page
			"_prefab/ngui/inGameLottery/panel_lottery_menu UITagsCombo combo=SelectedBtn:tab0,DeselectBtn:tab0,Page:page0;SelectedBtn:tab1,DeselectBtn:tab1,Page:page1;"
				+ "SelectedBtn:tab2,DeselectBtn:tab2,Page:page2;SelectedBtn:tab3,DeselectBtn:tab3,Page:page3",
			// scratch, bingo and horse racing
			// a scratch card's image and its material (which draws it through the fog-of-war mask), in both bet layouts
			"_prefab/ngui/inGameScratch/panel_scratch_ingame:type_normal/scratch_anchor/scratch/main/card_Texture UITexture mainTexture=Texture2D material=Material",
			"_prefab/ngui/inGameScratch/panel_scratch_ingame:type_tournament/scratch_anchor/scratch/main/card_Texture UITexture mainTexture=Texture2D material=Material",
			// a bingo card's freeze: the implode and the explode animations
			"_prefab/ngui/inGameBingo/sprite_mask:BadResult/sprite_background UISpriteAnimation UISpriteAnimation",
			// the horse bet screen's quick bet button (its click is read by name) and the ticket numbers' tweens
			"_prefab/ngui/inGameHorseRacing/panel_bet +group_bottom/btn_fastbet",
			"_prefab/ngui/inGameHorseRacing/panel_bet:Group_ticket_panel/group_ticket/sprite_number_1 TweenScale", "_prefab/ngui/inGameHorseRacing/panel_bet:Group_ticket_panel/group_ticket/sprite_number_2 TweenScale",
			"_prefab/ngui/inGameHorseRacing/panel_bet:Group_ticket_panel/group_ticket/sprite_number_3 TweenScale", "_prefab/ngui/inGameHorseRacing/panel_bet:Group_ticket_panel/group_ticket/sprite_number_4 TweenScale",
			"_prefab/ngui/inGameHorseRacing/panel_bet:Group_ticket_panel/group_ticket/sprite_number_5 TweenScale", "_prefab/ngui/inGameHorseRacing/panel_bet:Group_ticket_panel/group_ticket/sprite_number_6 TweenScale",
			// the racecourse: the race's manager with its track, horses, lead markers and camera; the track's two baits
			// ahead, the six riders and their markers side by side, the markers heading for the first bait
			"platehorseracing/scene_c01 RacingMgr _roadMain=road _horseMain=horses _rabbitCtrl=rabbit _camEvent=camera",
			"platehorseracing/scene_c01:road/bait_0 localPosition=0,0,10 Bait", "platehorseracing/scene_c01:road/bait_1 localPosition=0,0,20",
			"platehorseracing/scene_c01:rabbit RabbitCtrl racingMgr=. curBaitForRabbit=road/bait_0",
			"platehorseracing/scene_c01:horses/rider_01 localPosition=1,0,0", "platehorseracing/scene_c01:horses/rider_02 localPosition=2,0,0", "platehorseracing/scene_c01:horses/rider_03 localPosition=3,0,0",
			"platehorseracing/scene_c01:horses/rider_04 localPosition=4,0,0", "platehorseracing/scene_c01:horses/rider_05 localPosition=5,0,0", "platehorseracing/scene_c01:horses/rider_06 localPosition=6,0,0",
			"platehorseracing/scene_c01:rabbit/rabbit_1 localPosition=1,0,0", "platehorseracing/scene_c01:rabbit/rabbit_2 localPosition=2,0,0", "platehorseracing/scene_c01:rabbit/rabbit_3 localPosition=3,0,0",
			"platehorseracing/scene_c01:rabbit/rabbit_4 localPosition=4,0,0", "platehorseracing/scene_c01:rabbit/rabbit_5 localPosition=5,0,0", "platehorseracing/scene_c01:rabbit/rabbit_6 localPosition=6,0,0",
			// the replay line and the finish line across the track, which the horses' heads meet
			"platehorseracing/scene_c01:_ReplayLine localPosition=0,0,17 BoxCollider isTrigger=True size=100,100,0.2",
			"platehorseracing/scene_c01:_Line localPosition=0,0,21 BoxCollider isTrigger=True size=100,100,0.2",
			// the camera that starts the race when its opening ends, and its flash
			"platehorseracing/scene_c01:camera CameraEvent mgr=. CameraFlash",
			// the settle screen's payout counter, counting up from 0
			"_prefab/ngui/inGameHorseRacing/panel_settle:Group_TotalWin/Label_TotalWin UILabel text=0 cs_scroll_value _targetLable=Group_TotalWin/Label_TotalWin",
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
			List<string> kinds = new List<string>();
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
					// a kind named again in one entry is the object's next component of that kind
					Component[] have = target.GetComponents<Component>().Where(type.IsInstanceOfType).ToArray();
					int k = kinds.Count(kind => kind == part);
					kinds.Add(part);
					c = k < have.Length ? have[k] : target.AddComponent(type);
				}
				else
				{
					string name = part.Substring(0, eq), text = part.Substring(eq + 1);
					if (name == "active")
					{
						target.SetActive(bool.Parse(text));
						continue;
					}
					object on = c != null ? c : target.transform;
					// a serialized field may be private
					System.Reflection.FieldInfo f = on.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
					System.Reflection.PropertyInfo p = f == null ? on.GetType().GetProperty(name) : null;
					Type type = f != null ? f.FieldType : p.PropertyType;
					object value;
					if (type == typeof(Vector3) || type == typeof(Vector4))
					{
						float[] xyz = text.Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
						value = type == typeof(Vector3) ? (object)new Vector3(xyz[0], xyz[1], xyz[2]) : new Vector4(xyz[0], xyz[1], xyz[2], xyz[3]);
					}
					// an asset (a texture, a material): a blank one of the type the value names, e.g. "Texture2D"
					else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
						value = EngineHost.LoadPlaceholder(text, typeof(GameObject).Assembly.GetType("UnityEngine." + text));
					else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
						value = Value(type, text == "." ? root : root.transform.Find(text).gameObject);
					else if (type.IsEnum)
						value = Enum.Parse(type, text);
					else if (type.IsArray)
					{
						// plain serializable items, "a:1,b:2;a:3,b:4"
						string[] items = text.Split(';');
						Array a = Array.CreateInstance(type.GetElementType(), items.Length);
						for (int i = 0; i < items.Length; i++)
						{
							object item = Activator.CreateInstance(type.GetElementType());
							// as serialized: an item's arrays empty, not null; its objects paths under the prefab
							foreach (System.Reflection.FieldInfo af in item.GetType().GetFields().Where(x => x.FieldType.IsArray))
								af.SetValue(item, Array.CreateInstance(af.FieldType.GetElementType(), 0));
							foreach (string[] fv in items[i].Split(',').Select(v => v.Split(':')))
							{
								System.Reflection.FieldInfo itf = item.GetType().GetField(fv[0]);
								itf.SetValue(item, typeof(UnityEngine.Object).IsAssignableFrom(itf.FieldType) ? Value(itf.FieldType, root.transform.Find(fv[1]).gameObject)
									: Convert.ChangeType(fv[1], itf.FieldType, System.Globalization.CultureInfo.InvariantCulture));
							}
							a.SetValue(item, i);
						}
						value = a;
					}
					else
						value = Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
					object old = f != null ? f.GetValue(on) : null;
					if (f != null) f.SetValue(on, value); else p.SetValue(on, value);
					// the blank the scene filled the field with when the component was added goes
					GameObject blank = old is Component ? ((Component)old).gameObject : old as GameObject;
					if (blank != null && (object)blank != value && blank.name == name && blank.transform.parent == target.transform)
						UnityEngine.Object.DestroyImmediate(blank);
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

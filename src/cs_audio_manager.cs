/*
 * Keeps a persistent registry of AudioSources found as named children of this object and of a
 * per-game sound pack, and plays them by key. Music lives in a dictionary keyed by the int AUDIO_
 * constants and effects in one keyed by string. A second string dictionary holds pachislot channel
 * sounds that play alongside the first. init binds the built-in children; a loadPatchData variant
 * places a pack under this object and binds its children, replacing same-key entries, and the
 * matching unload removes those keys and destroys the pack. Playback follows the on/off switch, a
 * special-music substitution set by setSpecialBGMusic, and a volume fade that Update advances each
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Game.Core.Data;
using Game.Core.Common;

public class cs_audio_manager : MonoBehaviour
{

	/// <summary>
	/// Music sources keyed by the AUDIO_ constants (and, for one game, by MAX_BONUS_EFFECT); only
	/// the index in _current_music counts as the current track.
	/// </summary>
	private Dictionary<int, AudioSource> _music_buf = new Dictionary<int, AudioSource>();
	
	/// <summary>
	/// Effect sources keyed by the EFFECT_ strings or, for pachislot packs, by the child name
	/// itself.
	/// </summary>
	private Dictionary<string, AudioSource> _sound_buf = new Dictionary<string, AudioSource>();
	/// <summary>
	/// Each unloadPatchData variant replaces this with a new dictionary, so the next pack gets one
	/// try-bind attempt per name again.
	/// </summary>
	private Dictionary<string, bool> _sound_buf_tryed = new Dictionary<string, bool>(); //bind過的，不再重複執行
	
	/// <summary>
	/// Second pachislot layer, filled by bindSoundChannel with children whose names end in "_1". A
	/// sound and its "_1" counterpart are therefore tracked, played and faded independently.
	/// </summary>
	private Dictionary<string, AudioSource> _sound2_buf = new Dictionary<string, AudioSource>(); 
	
	/// <summary>
	/// -1 means no track is selected; getMusic(-1) finds nothing, so on, off and the volume calls
	/// do nothing until playBGMusic sets an index.
	/// </summary>
	private int _current_music = -1;
	
	/// <summary>
	/// Upper bound for the numbered bonus, free-spin bonus and slot-animation children.
	/// loadPatchData also uses it as a music index for one game.
	/// </summary>
	public const int MAX_BONUS_EFFECT = 50;
	// Roulette effects played as "bonus_{id}": ids 0-37 are the number voices (37 is "00"), the
	// other roulette sounds follow them.
	public enum audioKind {
		INGAME_ROUL_NUM_SINGLE_ZERO = 0,
		INGAME_ROUL_NUMBER_00 = 37,
		/// <summary>
		/// Members after INGAME_ROUL_NUMBER_00 are numbered implicitly, so RED is 38 and
		/// CHIP_PAYOUT is 46; inserting a member shifts every later id.
		/// </summary>
		INGAME_ROUL_RED,
		INGAME_ROUL_USA_BLACK,
		INGAME_ROUL_SYS_WHEELSOUND,
		INGAME_ROUL_MARKER,
		INGAME_ROUL_COUNT_BEEP,
		INGAME_ROUL_SYS_NO_MORE_BET,
		INGAME_ROUL_SYS_PLACE_YOUR_BET,
		INGAME_ROUL_CHIP_PLACE_BET,
		INGAME_ROUL_CHIP_PAYOUT,
	}
	/// <summary>
	/// Music indices used as _music_buf keys; they only need to be distinct, and playBGMusic
	/// compares them to tell whether the requested track is already current.
	/// </summary>
	public const int AUDIO_LOADING = 0;
	public const int AUDIO_LOGIN = 1;
	public const int AUDIO_LOBBY = 2;
	public const int AUDIO_SLOT_GAME = 3;
	public const int AUDIO_BONUS_GAME = 4;
	public const int AUDIO_GAMBLE = 5;
	public const int AUDIO_SLOT_GAME_2 = 6;
	public const int AUDIO_SLOT_GAME_3 = 7;
	
	public const int AUDIO_VIPLOBBY = 8;
	public const int AUDIO_GAMEHOUSE = 9;
	
	public const int AUDIO_TOURNAMENT_BONUS = 10;

	public const int AUDIO_FREESPIN = 11;
	public const int AUDIO_FREESPIN_GAME = 12;


	/// <summary>
	/// Current pack root, a child of this object; it is null when no pack is loaded. bindSound
	/// falls back to it when given no parent, and getAudioClip and every try-bind search it.
	/// </summary>
	public GameObject _patch_music;

	/// <summary>
	/// These constants are dictionary keys, and the child paths they are bound from can differ; for
	/// example init binds key "slot_stop" from child "effect_slot_stop".
	/// </summary>
	public const string EFFECT_SLOT_STOP = "slot_stop";
	public const string EFFECT_SLOT_WIN_LINE = "slot_win";
	public const string EFFECT_SLOT_FREE = "slot_free";
	public const string EFFECT_SLOT_JP = "slot_jp";
	public const string EFFECT_SLOT_MEGA_WIN = "slot_mega_win";
	public const string EFFECT_SLOT_JP_WIN = "slot_jp_win";
	public const string EFFECT_SLOT_BIG_WIN_SILVER = "slot_big_win_silver";
	public const string EFFECT_SLOT_BIG_WIN = "slot_big_win_copper";
	public const string EFFECT_SLOT_SCROLL_VALUE = "slot_scroll_value";

	public const string EFFECT_SLOT_CLASSIC_STOP = "classic_stop";
	public const string EFFECT_SLOT_CLASSIC_WIN_LINE = "slot_classic_win";
	public const string EFFECT_SLOT_CLASSIC_WIN_JP = "slot_classic_jp";
	public const string EFFECT_SLOT_WILD_WIN = "slot_wild_win";

	public const string EFFECT_BONUS_GET_MONEY = "bonus_get_monay";//這組應該是BUY_BONUS_GET_MONEY

	public const string EFFECT_SLOT_BONUS = "slot_bonus";
	public const string EFFECT_SLOT_MANY_LINE = "slot_many_line";
	/// <summary>
	/// Format keys: bonus index 1 gives key "bonus_1", which the loaders bind from child
	/// "effect_bonus_1".
	/// </summary>
	public const string EFFECT_BONUS = "bonus_{0}";
	public const string EFFECT_FREESPIN_BONUS = "freespin_bonus_{0}";
	
	public const string EFFECT_VIP = "vipAnim_{0}";
	public const string EFFECT_SLOT_ANIM = "slot_anim_{0}";

	public const string EFFECT_SLOT_OVERALL = "effect_slot_overall";
	public const string EFFECT_SLOT_FEVERGET = "effect_slot_feverGet";
	public const string EFFECT_SLOT_RABBITSPIN = "effect_slot_rabbitSpin";

	/// <summary>
	/// Highest bingo number tried; bingo children from "effect_bingo_1" upward are bound with the
	/// same string as both key and path.
	/// </summary>
	public const int MAX_BINGO_NUMBER = 75;
	public const string EFFECT_BINGO_NUMBER = "effect_bingo_{0}";
	public const string EFFECT_SLOT_STAR_DOUBLE = "effect_slot_star_double"; // 海王星 獲得雙倍星星的音效、表情
	public const string EFFECT_SLOT_MANY_LINE_HIGH = "effect_slot_many_line_high"; // 海王星 免費遊戲、觸發連線表情


	public const string EFFECT_SLOT_ICON = "slot_icon_{0}"; // 提前播放Icon上音效用的
	public const string EFFECT_JACKPOT_SOUND = "effect_jackpot_sound"; // JP
	public const string EFFECT_MEGA_WIN_SOUND = "effect_mega_win_sound"; // 史詩大勝
	public const string EFFECT_BIG_WIN_SOUND = "effect_big_win_sound_copper"; // 銅牌大勝
	public const string EFFECT_BIG_WIN_SOUND_SILVER = "effect_big_win_sound_silver"; // 銀牌大勝
	public const string EFFECT_BIG_WIN_PREDICT = "effect_big_win_predict"; // 大勝預告 音效


	/// <summary>
	/// Fade states read by Update: FADE_IN and FADE_OUT step the volume of the _fade_index track
	/// every frame until it reaches 1 or 0.
	/// </summary>
	public const int FADE_NO = 0;
	public const int FADE_IN = 1;
	public const int FADE_OUT = 2;

	private int _fade = FADE_NO;
	/// <summary>
	/// Music index the running fade acts on; once it no longer equals _current_music, the fade ends
	/// on the next frame.
	/// </summary>
	private int _fade_index = -1;

	/// <summary>
	/// Global sound switch read by every play method; on() and off() set it.
	/// </summary>
	private bool _switch = true;
	/// <summary>
	/// Only setSpecialBGMusic writes it; checkReplaceMusic substitutes it for any index found in
	/// _beReplacedMusicList.
	/// </summary>
	private int _specialMusic; // 是否有特殊背景音樂 // 給MiniGame用 // -1 表示沒有
	
	/// <summary>
	/// Music indices that checkReplaceMusic swaps for _specialMusic. It is filled with the three
	/// slot-game tracks for tournament bonus and cleared for -1.
	/// </summary>
	private List<int> _beReplacedMusicList = new List<int>();

	private bool isTournamentBonus = false;

	public bool isOn
	{
		get
		{
			return _switch;
		}
	}

	void Awake ()
	{
		// Keeps the manager, and every pack parented under it, alive across scene loads, so
		// bindings survive a scene change.
		DontDestroyOnLoad (gameObject);
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	void Update ()
	{	
		// The fade advances one step per frame here; a fade starts only when openBGMusicVol or
		// closeBGMusicVol is asked to fade.
		switch (_fade) {
		case FADE_NO:
			break;		
		case FADE_IN:
			fade_in ();
			break;
		case FADE_OUT:
			fade_out ();
			break;
		}
	}

	// 直接Bind
	public void init ()
	{
		// Binds the built-in tracks and effects from this object's own children; a path that is
		// not found leaves that key unbound rather than failing.
		bindMusic (AUDIO_LOGIN, gameObject, "music_login");
		bindMusic (AUDIO_LOBBY, gameObject, "music_lobby");
		bindMusic (AUDIO_VIPLOBBY, gameObject, "music_lobby_vip");
		bindMusic (AUDIO_GAMEHOUSE, gameObject, "music_lobby_game_house");
		bindMusic (AUDIO_TOURNAMENT_BONUS, gameObject, "music_tournament_bonus");
		
		bindMusic (AUDIO_GAMBLE, gameObject, "music_gamble");
		
		// These fourteen effect keys are the set saveBuiltInSound keeps when a pachislot pack is
		// unloaded.
		bindSound (EFFECT_SLOT_STOP, gameObject, "effect_slot_stop");
		bindSound (EFFECT_SLOT_WIN_LINE, gameObject, "effect_slot_win_line");	
		bindSound (EFFECT_SLOT_FREE, gameObject, "effect_slot_free");
		bindSound (EFFECT_SLOT_JP, gameObject, "effect_slot_jp");
		bindSound (EFFECT_SLOT_MEGA_WIN, gameObject, "effect_slot_mega_win");
		bindSound (EFFECT_SLOT_JP_WIN, gameObject, "effect_slot_jp_win");
		bindSound (EFFECT_SLOT_BIG_WIN, gameObject, "effect_slot_big_win_copper");
		bindSound (EFFECT_SLOT_BIG_WIN_SILVER, gameObject, "effect_slot_big_win_silver");
		bindSound (EFFECT_SLOT_SCROLL_VALUE, gameObject, "effect_slot_scroll_value");
		
		bindSound (EFFECT_SLOT_CLASSIC_STOP, gameObject, "effect_classic_stop");
		bindSound (EFFECT_SLOT_CLASSIC_WIN_LINE, gameObject, "effect_slot_classic_win_line");
		bindSound (EFFECT_SLOT_CLASSIC_WIN_JP, gameObject, "effect_slot_classic_jp");
		bindSound (EFFECT_SLOT_WILD_WIN, gameObject, "effect_slot_wild_win");
		
		bindSound (EFFECT_BONUS_GET_MONEY, gameObject, "effect_bonus_get_money");//這組應該是BUY_BONUS_GET_MONEY
	}
	
	public void loadPatchDataLobby (GameObject obj)
	{		
		// The lobby pack is moved, not copied: the found child is reparented under this object and
		// takes this object's local scale and position.
		Transform patch_music_unused = obj.transform.Find ("patch_music");
		if (patch_music_unused != null) {
			_patch_music = patch_music_unused.gameObject;
			
			_patch_music.transform.parent = gameObject.transform;		
				
			_patch_music.transform.localScale = gameObject.transform.localScale;
			_patch_music.transform.localPosition = gameObject.transform.localPosition;				

			// Replaces the lobby and game-house music that init bound, and unloadPatchDataLobby
			// binds them back to this object's children. If obj has no "patch_music" child,
			// nothing changes.
			bindMusic (AUDIO_LOBBY, _patch_music, "music_lobby");
			bindMusic (AUDIO_GAMEHOUSE, _patch_music, "music_lobby_game_house");
		}
	}

	public void loadPatchData (GameObject obj)
	{		
		// The pack is instantiated as a copy and parented here with the prefab's local scale and
		// position. It persists with the manager and can be destroyed on unload without touching
		// the prefab.
		_patch_music = GameObject.Instantiate (obj) as GameObject;
		
		_patch_music.transform.parent = gameObject.transform;		

		_patch_music.transform.localScale = obj.transform.localScale;
		_patch_music.transform.localPosition = obj.transform.localPosition;

		// Binding replaces any entry of the same key and stops old music first; keys the pack
		// lacks keep their earlier bindings.
		bindMusic (AUDIO_SLOT_GAME, _patch_music, "music_slot_game");
		bindMusic (AUDIO_BONUS_GAME, _patch_music, "music_bonus_game");
		bindMusic (AUDIO_FREESPIN, _patch_music, "music_slot_game_freespin");
		bindMusic (AUDIO_FREESPIN_GAME, _patch_music, "music_freespin_game");
		
		
		bindSound (EFFECT_SLOT_MANY_LINE, _patch_music, "effect_slot_many_line");
		bindSound (EFFECT_SLOT_BONUS, _patch_music, "effect_slot_bonus");
		// Here key and child name are the same string.
		bindSound (EFFECT_SLOT_OVERALL, _patch_music, EFFECT_SLOT_OVERALL);
		
		// 提前播放Icon上音效用的
		if (cs_player_self_data.getInstance.game_id == 3) {
			int[] arrEarlyPlaySymbol = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
			if (arrEarlyPlaySymbol != null) {
				for (int i = 0; i < arrEarlyPlaySymbol.Length; i++) {
					// Each listed symbol id becomes a child path; for example, symbol 5 gives
					// "effect_slot_icon_5".
					bindSound (EFFECT_SLOT_ICON, _patch_music, "effect_slot_icon_" + arrEarlyPlaySymbol [i]);
				}
			}
		}
		
		//五子棋加賭博小遊戲
		if (cs_player_self_data.getInstance.game_id == 9) {
			// MAX_BONUS_EFFECT serves here as music index 50, which differs from every AUDIO_
			// constant.
			bindMusic (MAX_BONUS_EFFECT, _patch_music, "music_fivepoker_gamble");
		}
		
		//主庫跑馬燈2/23更新
		if (cs_player_self_data.getInstance.game_id == 7) {
			bindMusic (AUDIO_SLOT_GAME_2, _patch_music, "music_slot_train");			
		}
		
		// 海王星 獲得雙倍星星的音效、表情
		if (cs_player_self_data.getInstance.game_id == 17) {
			bindSound (EFFECT_SLOT_STAR_DOUBLE, _patch_music, EFFECT_SLOT_STAR_DOUBLE);
			bindSound (EFFECT_SLOT_MANY_LINE_HIGH, _patch_music, EFFECT_SLOT_MANY_LINE_HIGH);
		}
		
		
		// Children must be numbered without gaps from 1. With effect_bonus_1 to 3 and
		// effect_bonus_5 present, the loop stops at 4 and binds only "bonus_1" to "bonus_3".
		for (int i = 1; i <= MAX_BONUS_EFFECT; i++) {
			string bonus_name = string.Format ("effect_bonus_{0}", i);
			if (_patch_music.transform.Find (bonus_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (bonus_name);
				}
			}
			bindSound (string.Format (EFFECT_BONUS, i), _patch_music, bonus_name);		
		}
		
		for (int i = 1; i <= MAX_BONUS_EFFECT; i++) {
			string bonus_name = string.Format ("effect_freespin_bonus_{0}", i);
			if (_patch_music.transform.Find (bonus_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (bonus_name);
				}
			}
			bindSound (string.Format (EFFECT_FREESPIN_BONUS, i), _patch_music, bonus_name);		
		}
		
		for (int i = 1; i <= MAX_BONUS_EFFECT; i++) {
			string bonus_name = string.Format ("effect_slot_anim_{0}", i);
			if (_patch_music.transform.Find (bonus_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (bonus_name);
				}
			}
			bindSound (string.Format (EFFECT_SLOT_ANIM, i), _patch_music, bonus_name);		
		}
		
		// VIP animation sounds are tried up to 10 rather than MAX_BONUS_EFFECT.
		for (int i = 1; i <= 10; i++) {
			string bonus_name = string.Format ("effect_vipAnim_{0}", i);
			if (_patch_music.transform.Find (bonus_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (bonus_name);
				}
			}
			bindSound (string.Format (EFFECT_VIP, i), _patch_music, bonus_name);		
		}
		
		// Optional pack sounds are bound only if the pack has them. The three win sounds go under
		// the built-in keys (EFFECT_SLOT_MEGA_WIN and the two big-win keys) and replace init's
		// sources while this pack is loaded.
		if (_patch_music.transform.Find (EFFECT_JACKPOT_SOUND) != null) {
			bindSound (EFFECT_JACKPOT_SOUND, _patch_music, EFFECT_JACKPOT_SOUND);
		}
		if (_patch_music.transform.Find (EFFECT_MEGA_WIN_SOUND) != null) {
			bindSound (EFFECT_SLOT_MEGA_WIN, _patch_music, EFFECT_MEGA_WIN_SOUND);
		}
		if (_patch_music.transform.Find (EFFECT_BIG_WIN_SOUND) != null) {
			bindSound (EFFECT_SLOT_BIG_WIN, _patch_music, EFFECT_BIG_WIN_SOUND);
		}
		if (_patch_music.transform.Find (EFFECT_BIG_WIN_SOUND_SILVER) != null) {
			bindSound (EFFECT_SLOT_BIG_WIN_SILVER, _patch_music, EFFECT_BIG_WIN_SOUND_SILVER);
		}
		if (_patch_music.transform.Find (EFFECT_BIG_WIN_PREDICT) != null) {
			bindSound (EFFECT_BIG_WIN_PREDICT, _patch_music, EFFECT_BIG_WIN_PREDICT);
		}
	}

	/// <summary>
	/// Nine-square packs bind three music tracks and three effects; nothing is looked up by number.
	/// </summary>
	public void loadPatchData_nineSquare (GameObject obj)
	{		
		_patch_music = GameObject.Instantiate (obj) as GameObject;
		
		_patch_music.transform.parent = gameObject.transform;		
		
		_patch_music.transform.localScale = obj.transform.localScale;
		_patch_music.transform.localPosition = obj.transform.localPosition;

		
		bindMusic (AUDIO_SLOT_GAME, _patch_music, "music_slot_game");
		bindMusic (AUDIO_SLOT_GAME_2, _patch_music, "music_slot_game_2");
		bindMusic (AUDIO_SLOT_GAME_3, _patch_music, "music_slot_game_3");
		
		
		
		bindSound (EFFECT_SLOT_OVERALL, _patch_music, EFFECT_SLOT_OVERALL);
		bindSound (EFFECT_SLOT_FEVERGET, _patch_music, EFFECT_SLOT_FEVERGET);
		bindSound (EFFECT_SLOT_RABBITSPIN, _patch_music, EFFECT_SLOT_RABBITSPIN);
		
		
	}

	public void loadPatchData_pachislot (GameObject obj, List<string> str_data)
	{		
		_patch_music = GameObject.Instantiate (obj) as GameObject;
		
		_patch_music.transform.parent = gameObject.transform;		
		
		_patch_music.transform.localScale = obj.transform.localScale;
		_patch_music.transform.localPosition = obj.transform.localPosition;
		
		
		// Fixed pachislot sounds keyed by their child names; the first six are the names
		// checkSystemSound treats as system sounds.
		bindSound ("au_ge_01", _patch_music, "au_ge_01");
		bindSound ("au_ge_16", _patch_music, "au_ge_16");
		bindSound ("au_sl_01", _patch_music, "au_sl_01");
		bindSound ("au_ge_05", _patch_music, "au_ge_05");
		bindSound ("au_sl_02", _patch_music, "au_sl_02");
		bindSound ("au_sl_xy_s03", _patch_music, "au_sl_xy_s03");
		bindSound ("music_opening", _patch_music, "music_opening");
		bindSound ("music_st_1", _patch_music, "music_st_1");
		bindSound ("music_bonus", _patch_music, "music_bonus");
		bindSound ("music_sbonus", _patch_music, "music_sbonus");
    
		// While these loops are playing, off() mutes them and on() unmutes them, instead of
		// stopping them. The list is cleared on pachislot unload.
		_checkLoopSound.Add("au_sl_02");
		_checkLoopSound.Add("music_opening");
		_checkLoopSound.Add("music_st_1");
		_checkLoopSound.Add("music_bonus");
		_checkLoopSound.Add("music_sbonus");
        
        
        // For each requested name x, "x" goes into _sound_buf and "x_1" into _sound2_buf, each
        // only if that child exists in the pack.
        for (int i = 0; i < str_data.Count; i++)
        {
            string str_Loop = str_data[i];
            if (_patch_music.transform.Find(str_Loop) != null)
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log(str_Loop);
                }

				bindSound(str_Loop, _patch_music, str_Loop);
            }

			if (_patch_music.transform.Find(str_Loop + "_1") != null)
			{
				if (GameConfig.DEBUG)
				{
					Debug.Log(str_Loop + "_1");
				}
				
				bindSoundChannel(str_Loop + "_1", _patch_music, str_Loop + "_1");
			}
        }
        

	}

	/// <summary>
	/// Bingo packs bind the numbered bonus effects the way loadPatchData does, then bingo sounds 1
	/// to 75, stopping at the first missing number.
	/// </summary>
	public void loadPatchData_bingo (GameObject obj)
	{		
		_patch_music = GameObject.Instantiate (obj) as GameObject;
		
		_patch_music.transform.parent = gameObject.transform;		
		
		_patch_music.transform.localScale = obj.transform.localScale;
		_patch_music.transform.localPosition = obj.transform.localPosition;
		
		bindMusic (AUDIO_SLOT_GAME, _patch_music, "music_slot_game");
		bindMusic (AUDIO_BONUS_GAME, _patch_music, "music_bonus_game");
		
		bindSound (EFFECT_SLOT_MANY_LINE, _patch_music, "effect_slot_many_line");
		bindSound (EFFECT_SLOT_BONUS, _patch_music, "effect_slot_bonus");
		
		
		for (int i = 1; i <= MAX_BONUS_EFFECT; i++) {
			string bonus_name = string.Format ("effect_bonus_{0}", i);
			if (_patch_music.transform.Find (bonus_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (bonus_name);
				}
			}
			bindSound (string.Format (EFFECT_BONUS, i), _patch_music, bonus_name);		
		}
		
		for (int i = 1; i <= MAX_BINGO_NUMBER; i++) {
			string effect_name = string.Format (EFFECT_BINGO_NUMBER, i);
			if (_patch_music.transform.Find (effect_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (effect_name);
				}
			}
			bindSound (string.Format (EFFECT_BINGO_NUMBER, i), _patch_music, effect_name);		
		}
	}

	/// <summary>
	/// Horse-racing packs also load the racing sound object from DataContainerManager, which on()
	/// and off() later switch.
	/// </summary>
	public void loadPatchData_horseracing (GameObject obj)
	{
		_patch_music = GameObject.Instantiate (obj) as GameObject;

		_patch_music.transform.parent = gameObject.transform;

		_patch_music.transform.localScale = obj.transform.localScale;
		_patch_music.transform.localPosition = obj.transform.localPosition;

		RacingSoundBase racingSound = Game.Core.Common.SingletonBase<DataContainerManager>.Instance.GetRacingSound();
		if (racingSound != null)
		{
			racingSound.Load();
		}

		bindMusic (AUDIO_SLOT_GAME, _patch_music, "music_slot_game");
		bindMusic (AUDIO_BONUS_GAME, _patch_music, "music_bonus_game");

		bindSound (EFFECT_SLOT_MANY_LINE, _patch_music, "effect_slot_many_line");
		bindSound (EFFECT_SLOT_BONUS, _patch_music, "effect_slot_bonus");

		for (int i = 1; i <= MAX_BONUS_EFFECT; i++) {
			string bonus_name = string.Format ("effect_bonus_{0}", i);
			if (_patch_music.transform.Find (bonus_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (bonus_name);
				}
			}
			bindSound (string.Format (EFFECT_BONUS, i), _patch_music, bonus_name);		
		}

		for (int i = 1; i <= MAX_BINGO_NUMBER; i++) {
			string effect_name = string.Format (EFFECT_BINGO_NUMBER, i);
			if (_patch_music.transform.Find (effect_name) == null) {
				break;
			} else {
				if (GameConfig.DEBUG) {
					Debug.Log (effect_name);
				}
			}
			bindSound (string.Format (EFFECT_BINGO_NUMBER, i), _patch_music, effect_name);		
		}
	}

	public void unloadPatchDataLobby ()
	{
		// Does nothing unless a lobby pack is loaded. The lobby tracks are rebound to this
		// object's children before the pack that holds the replaced sources is destroyed.
		if (_patch_music != null) {
			bindMusic (AUDIO_LOBBY, gameObject, "music_lobby");
			bindMusic (AUDIO_GAMEHOUSE, gameObject, "music_lobby_game_house");
			
			Destroy (_patch_music);
			
			_patch_music = null;
		}
	}

	public void unloadPatchData ()
	{
		// Removes the pack's music and effect keys before the pack is destroyed below; breakMusic
		// also stops a track that is playing.
		breakMusic (AUDIO_SLOT_GAME);
		breakMusic (AUDIO_BONUS_GAME);
		breakMusic (AUDIO_FREESPIN);
		breakMusic (AUDIO_FREESPIN_GAME);
		
		breakSound (EFFECT_SLOT_MANY_LINE);
		breakSound (EFFECT_SLOT_BONUS);
		
		breakMusic (AUDIO_SLOT_GAME_2);
		breakMusic (AUDIO_SLOT_GAME_3);
		
		breakSound (EFFECT_SLOT_OVERALL);
		breakSound (EFFECT_SLOT_FEVERGET);
		breakSound (EFFECT_SLOT_RABBITSPIN);
		
		// Removes "bonus_1" to "bonus_50" whether or not each was bound; breakSound ignores absent
		// keys.
		for (int i = 1; i <= MAX_BONUS_EFFECT; i++) {
			breakSound (string.Format (EFFECT_BONUS, i));		
		}

		// A pack may have replaced the built-in win sounds; they are bound back before it goes.
		bindSound (EFFECT_SLOT_MEGA_WIN, gameObject, "effect_slot_mega_win");
		bindSound (EFFECT_SLOT_BIG_WIN, gameObject, "effect_slot_big_win_copper");
		bindSound (EFFECT_SLOT_BIG_WIN_SILVER, gameObject, "effect_slot_big_win_silver");

		Destroy (_patch_music);
		
		_patch_music = null; //必要 //關鍵是空的array會造成loadPatchData 判定錯誤致命。
		
		// Forgets which names were try-bound, so the next pack gets one attempt per name again.
		_sound_buf_tryed = new Dictionary<string, bool> ();
	}
	
	public void unloadPatchDataImmediate ()
	{
		breakMusic (AUDIO_SLOT_GAME);
		breakMusic (AUDIO_BONUS_GAME);
		breakMusic (AUDIO_FREESPIN);
		breakMusic (AUDIO_FREESPIN_GAME);
		
		breakSound (EFFECT_SLOT_MANY_LINE);
		breakSound (EFFECT_SLOT_BONUS);
		
		breakMusic (AUDIO_SLOT_GAME_2);
		breakMusic (AUDIO_SLOT_GAME_3);

		breakSound (EFFECT_SLOT_OVERALL);
		breakSound (EFFECT_SLOT_FEVERGET);
		breakSound (EFFECT_SLOT_RABBITSPIN);
		
		for (int i = 1; i <= MAX_BONUS_EFFECT; i++) {
			breakSound (string.Format (EFFECT_BONUS, i));		
		}
		
		// DestroyImmediate removes the pack during this call, whereas Destroy waits until the end
		// of the frame.
		DestroyImmediate (_patch_music);
		
		_patch_music = null; //必要
		
		_sound_buf_tryed = new Dictionary<string, bool> ();
	}

	public void unloadPatchData_pachislot ()
	{
		breakMusic (AUDIO_SLOT_GAME);
		breakMusic (AUDIO_BONUS_GAME);
		breakSound (EFFECT_SLOT_MANY_LINE);
		breakSound (EFFECT_SLOT_BONUS);
        
        // Rather than removing keys one by one, this rebuilds the effect dictionary from the
        // built-in keys, which drops every pack sound at once.
        saveBuiltInSound();
        _sound2_buf.Clear();

		_checkLoopSound.Clear();
		// The next pachislot session starts with no previous one-shot sound to fade.
		lastName = string.Empty;
		
		Destroy (_patch_music);
		
		_patch_music = null; //必要 //關鍵是空的array會造成loadPatchData 判定錯誤致命。
		
		_sound_buf_tryed = new Dictionary<string, bool> ();
	}
    
    /// <summary>
    /// Rebuilds _sound_buf with only the fourteen keys init binds. A key with no source is still
    /// added with a null value, which getSound and hasSound treat as missing.
    /// </summary>
    private void saveBuiltInSound()
    {
        Dictionary<string, AudioSource> nowMusic = new Dictionary<string, AudioSource>();
        nowMusic.Add(EFFECT_SLOT_STOP, getSound(EFFECT_SLOT_STOP));
        nowMusic.Add(EFFECT_SLOT_WIN_LINE, getSound(EFFECT_SLOT_WIN_LINE));
        nowMusic.Add(EFFECT_SLOT_FREE, getSound(EFFECT_SLOT_FREE));
        nowMusic.Add(EFFECT_SLOT_JP, getSound(EFFECT_SLOT_JP));
        nowMusic.Add(EFFECT_SLOT_BIG_WIN, getSound(EFFECT_SLOT_BIG_WIN));
        nowMusic.Add(EFFECT_SLOT_MEGA_WIN, getSound(EFFECT_SLOT_MEGA_WIN));
        nowMusic.Add(EFFECT_SLOT_CLASSIC_STOP, getSound(EFFECT_SLOT_CLASSIC_STOP));
        nowMusic.Add(EFFECT_SLOT_CLASSIC_WIN_LINE, getSound(EFFECT_SLOT_CLASSIC_WIN_LINE));
        nowMusic.Add(EFFECT_SLOT_CLASSIC_WIN_JP, getSound(EFFECT_SLOT_CLASSIC_WIN_JP));
        nowMusic.Add(EFFECT_SLOT_WILD_WIN, getSound(EFFECT_SLOT_WILD_WIN));
        nowMusic.Add(EFFECT_BONUS_GET_MONEY, getSound(EFFECT_BONUS_GET_MONEY));
        nowMusic.Add(EFFECT_SLOT_JP_WIN, getSound(EFFECT_SLOT_JP_WIN));
        nowMusic.Add(EFFECT_SLOT_BIG_WIN_SILVER, getSound(EFFECT_SLOT_BIG_WIN_SILVER));
        nowMusic.Add(EFFECT_SLOT_SCROLL_VALUE, getSound(EFFECT_SLOT_SCROLL_VALUE));
        
        // The values are read from _sound_buf into the temporary dictionary first, because the
        // clear below would otherwise lose them.
        _sound_buf.Clear();
        foreach (KeyValuePair<string, AudioSource> kvp in nowMusic)
        {
            _sound_buf.Add(kvp.Key, kvp.Value);
        }
        
        nowMusic.Clear();
        nowMusic = null;
    }
    		
	/// <summary>
	/// Binds the AudioSource at path under parent to a music key. If the path or component is
	/// missing, the old binding stays. An existing binding is stopped and replaced.
	/// </summary>
	public void bindMusic (int index, GameObject parent, string path)
	{
		// The path is relative to parent and may contain '/' to reach deeper children, as
		// Transform.Find allows.
		Transform trBind = parent.transform.Find (path);
		
		if (trBind != null) {
			AudioSource source = trBind.GetComponent<AudioSource> ();
			
			if (source != null) {
				//加入前檢查是否之前就有，那就先卸下
				AudioSource oldSource = getMusic (index);
				if (oldSource != null) {
					if (oldSource.isPlaying) {
						oldSource.Stop ();
					}
					_music_buf.Remove (index);
					
					if (GameConfig.DEBUG) {
						UnityEngine.Debug.LogWarning ("bindMusic not unload : " + index);
					}
				}
				
				if (GameConfig.DEBUG) {
					UnityEngine.Debug.Log ("bindMusic, index = " + index + "     source=" + source.name);
				}
				
				_music_buf [index] = source; // also over an old binding whose source is already destroyed
			}
		}
	}
    
	/// <summary>
	/// Follows the same replace-on-bind rule as bindMusic, but for _sound_buf and without stopping
	/// the old source. A null parent falls back to _patch_music and an empty path to the name, so
	/// bindSound(name) binds the pack child of that name.
	/// </summary>
	public void bindSound (string name, GameObject parent = null, string path = "")
	{	
		if (parent == null) {
			if (_patch_music != null) {
				parent = _patch_music;
			} else {
				Debug.LogWarning ("bindSound has no parent");
				return;
			}
		}
		
		if (path == string.Empty) {
			path = name;
		}
		
		Transform trBind = parent.transform.Find (path);
		
		if (trBind != null) {
			AudioSource source = trBind.GetComponent<AudioSource> ();
			if (source != null) {
				//加入前檢查是否之前就有，那就先卸下
				AudioSource oldSource = getSound (name);
				// The else branch handles a key whose stored source was destroyed: Unity compares
				// it equal to null, yet the key remains and the Add below would throw on the
				// duplicate.
				if (oldSource != null) {
					_sound_buf.Remove (name);
					if (GameConfig.DEBUG) {
						Debug.LogWarning ("bindSound not unload : " + name);
					}
				} else if (_sound_buf.ContainsKey (name)) {
					_sound_buf.Remove (name);
					if (GameConfig.DEBUG) {
						Debug.LogWarning ("bindSound not unload : " + name);
					}
				}
				_sound_buf.Add (name, source);
				
			}
		}
	}
	
	//這是不被停止的音效。
	public void bindSoundChannel (string name, GameObject parent = null, string path = "")
	{
		// Mirrors bindSound but fills _sound2_buf, which only the Channel play, stop and pause
		// methods and pausePachiSlotSoundChannel read.
		if (parent == null) {
			if (_patch_music != null) {
				parent = _patch_music;
			} else {
				Debug.LogWarning ("bindSound has no parent");
				return;
			}
		}
		
		if (path == string.Empty) {
			path = name;
		}
		
		Transform trBind = parent.transform.Find (path);
		
		if (trBind != null) {
			AudioSource source = trBind.GetComponent<AudioSource> ();
			if (source != null) {
				//加入前檢查是否之前就有，那就先卸下
				AudioSource oldSource = getSoundChannel (name);
				if (oldSource != null) {
					_sound2_buf.Remove (name);
					if (GameConfig.DEBUG) {
						Debug.LogWarning ("bindSound not unload : " + name);
					}
				} else if (_sound2_buf.ContainsKey (name)) {
					_sound2_buf.Remove (name);
					if (GameConfig.DEBUG) {
						Debug.LogWarning ("bindSound not unload : " + name);
					}
				}
				_sound2_buf.Add (name, source);
			}
		}
	}

	/// <summary>
	/// Stops the track if it is playing and drops its key; an unknown index is ignored.
	/// </summary>
	public void breakMusic (int index)
	{
		AudioSource source = getMusic (index);
		
		if (source != null) {
			
			if (source.isPlaying) {
				source.Stop ();
			}
			
			_music_buf.Remove (index);

		} else {
			return;
		}
	}

	/// <summary>
	/// Drops the key without stopping the source, so a sound that is still playing continues until
	/// its clip ends or its object is destroyed.
	/// </summary>
	public void breakSound (string name)
	{
		AudioSource source = getSound (name);
		
		if (source != null) {
			
			_sound_buf.Remove (name);

		} else {
			return;
		}
	}

	public void on ()
	{
		_switch = true;
		gameObject.GetComponent<AudioSource> ().enabled = true;
		
		// off() stopped the current track, so Play restarts it from the beginning, while the
		// looped pachislot sounds that off() only muted continue from where they are.
		AudioSource current = getMusic (_current_music);
		
		if (current != null) {
			current.Play ();
		}
		
		for(int i = 0; i < _checkLoopSound.Count; i++)
		{
			AudioSource audio = getSound(_checkLoopSound[i]);
			if(audio != null && audio.isPlaying)
			{
				audio.mute = false;
			}
		}

        // 各條目回合音樂開啟
        if (DataContainerManager.CheckExist())
		{
            RacingSoundBase racingSound = DataContainerManager.Instance.GetRacingSound();
            if (racingSound)
            {
                racingSound.On();
            }
        }
	}

	public void off ()
	{
		_switch = false;
		gameObject.GetComponent<AudioSource> ().enabled = false;
		
		// The current track is stopped, not muted, so on() replays it from the start.
		AudioSource current = getMusic (_current_music);
		
		if (current != null) {
			current.Stop();
		}
		
		for(int i = 0; i < _checkLoopSound.Count; i++)
		{
			AudioSource audio = getSound(_checkLoopSound[i]);
			if(audio != null && audio.isPlaying)
			{
				audio.mute = true;
			}
		}

		// 各條目回合音樂關閉
		if (DataContainerManager.CheckExist())
		{
			RacingSoundBase racingSound = DataContainerManager.Instance.GetRacingSound();
			if (racingSound)
			{
				racingSound.Off();
			}
		}
	}


	public void setSpecialBGMusic (int index)
	{
		if (GameConfig.DEBUG) {
			Debug.LogWarning ("setSpecialBGMusic : " + index);
		}

		// Stored for any index, but only -1 and AUDIO_TOURNAMENT_BONUS change the replacement
		// list.
		_specialMusic = index;
		
		switch (index) {
		case -1:
			if (_beReplacedMusicList.Count != 0) {
				_beReplacedMusicList.Clear ();
			}
			break;
		case AUDIO_TOURNAMENT_BONUS:
			// Fills the list only when it is empty, so repeated calls add no duplicates.
			if (_beReplacedMusicList.Count == 0) {
				_beReplacedMusicList.Add (AUDIO_SLOT_GAME);
				_beReplacedMusicList.Add (AUDIO_SLOT_GAME_2);
				_beReplacedMusicList.Add (AUDIO_SLOT_GAME_3);
			}				
			break;
		}		
	}

	/// <summary>
	/// Maps a requested music index to the one actually played. With tournament bonus set, 3, 6 or
	/// 7 becomes 10. After setSpecialBGMusic(-1), a call from openBGMusicVol (isPlayNew false)
	/// while 10 is current yields 3, which returns to the slot-game track.
	/// </summary>
	private int checkReplaceMusic (int index, bool isPlayNew = true)
	{
		if (_specialMusic != -1) {
			for (int i = 0; i < _beReplacedMusicList.Count; i++) {
				if (_beReplacedMusicList [i] == index) {
					index = _specialMusic;
				}
			}
		} else if (_current_music == AUDIO_TOURNAMENT_BONUS && isPlayNew == false) {
			index = AUDIO_SLOT_GAME;
		}

		if (GameConfig.DEBUG) {
			Debug.LogWarning ("checkReplaceMusic = " + index);
		}

		return index;
	}

	public void playBGMusic (int index)
	{		
		// If the track after substitution is already current, the method returns without
		// restarting it. With the switch off, only _current_music changes and on() plays it later.
		// Volume is set to 1 after Play, which undoes an earlier fade to 0.
		index = checkReplaceMusic (index);

		//判斷要播放的音樂是否等於正在播放的音樂，若是則return；
		if (_current_music == index) {
			return;
		}

		//判斷現在的音樂是否存在，若是則停止
		AudioSource old_music = getMusic (_current_music);
		
		if (old_music != null && old_music.isPlaying) {
			old_music.Stop ();
		}
		
		_current_music = index;
		
		if (_switch) {
			AudioSource new_music = getMusic (_current_music);
			
			if (new_music != null) {
				new_music.Play ();
				new_music.volume = 1;
			}
		}
	}

	public void openBGMusicVol (bool is_Fade_in = false)
	{		
		// Reapplies substitution to the current track, so leaving tournament bonus switches back
		// to slot-game music here. It then starts the track if it is not playing and raises the
		// volume either at once or by fading.
		int tempIndex = checkReplaceMusic (_current_music, false);

		if (tempIndex != _current_music) {
			AudioSource old_music = getMusic (_current_music);			
			if (old_music != null) {
				old_music.Stop ();
			}

			_current_music = tempIndex;
		}

		AudioSource current = getMusic (_current_music);
				
		if (current != null && !current.isPlaying && _switch) {
			current.Play ();
		}
		
		if (is_Fade_in) {
			
			_fade_index = _current_music;
			_fade = FADE_IN;
			
		} else {
			setCurrentBGMusicVolume (1);
		}
	}

	public void closeBGMusicVol (bool is_Fade_out = false)
	{
		if (GameConfig.DEBUG) {
			Debug.Log ("closeBGMusicVol : " + _current_music);
		}

		// Closing never stops the track: it keeps playing at volume 0 until openBGMusicVol raises
		// it again.
		if (is_Fade_out) {
			
			_fade_index = _current_music;
			_fade = FADE_OUT;
			
		} else {
			setCurrentBGMusicVolume (0);
		}
	}

	/// <summary>
	/// Volume drops by 0.8 per second, so from 1 it reaches 0 in about 1.25 seconds. A missing
	/// source ends the fade. A track change also ends it, setting the old track's volume to 0 at
	/// once.
	/// </summary>
	void fade_out ()
	{
		AudioSource music = getMusic (_fade_index);

		if (music == null) {
			_fade = FADE_NO;
			return;
		}

		if (_fade_index != _current_music) {
			_fade = FADE_NO;
			music.volume = 0;
			if (GameConfig.DEBUG) {
				Debug.LogWarning ("還在fade out的時候換音樂,直接結束fade");
			}
		} else if (music.volume > 0) {
			music.volume -= 0.8f * Time.deltaTime;
		} else {
			_fade = FADE_NO;
		}
	}   

	/// <summary>
	/// Mirror of fade_out: volume rises by 0.8 per second up to 1. If the track changed mid-fade,
	/// the old track is set to full volume and the fade ends.
	/// </summary>
	void fade_in ()
	{
		AudioSource music = getMusic (_fade_index);
		
		if (music == null) {
			_fade = FADE_NO;
			return;
		}

		if (_fade_index != _current_music) {
			_fade = FADE_NO;
			music.volume = 1;
			if (GameConfig.DEBUG) {
				Debug.LogWarning ("還在fade in的時候換音樂,直接結束fade");
			}
		} else if (music.volume < 1) {
			music.volume += 0.8f * Time.deltaTime;
		} else {
			_fade = FADE_NO;
		}
	}

	/// <summary>
	/// Acts only on the current track and does nothing when no track is current.
	/// </summary>
	public void setCurrentBGMusicVolume (float vol)
	{		
		AudioSource current = getMusic (_current_music);

		if (current != null) {
			current.volume = vol;
		}
	}

	/// <summary>
	/// Needs a loaded pack with a child of that name carrying an AudioSource; it returns the clip
	/// without binding anything.
	/// </summary>
	public AudioClip getAudioClip (string name)
	{
		return _patch_music.transform.Find (name).GetComponent<AudioSource> ().clip;
	}

	/// <summary>
	/// A bound sound is stopped and restarted from the beginning. With tryBind, an unbound name is
	/// bound from the pack once but not played in this call; a later call plays it. A name already
	/// tried is not bound again until a pack unload resets _sound_buf_tryed.
	/// </summary>
	public void playEffectSound (string name, bool tryBind = false)
	{

		if (_switch) {
			AudioSource sound = getSound (name);
			
			if (sound != null) {
				if (sound.isPlaying) {
					sound.Stop ();                        
				}
				sound.Play ();                    
			} else if (tryBind && !_sound_buf_tryed.ContainsKey (name)) {
				Debug.LogWarning ("EffectSound is tryBind : " + name);
				_sound_buf_tryed.Add (name, true);
				bindSound (name, _patch_music, name);
			} else {
				Debug.LogWarning ("EffectSound is null");
			}
		}
	}

	/// <summary>
	/// For one-shot, non-system sounds, a different name fades the previous one out over 0.5
	/// seconds, for example lastName "a" and name "b" fades "a" and plays "b". The same name while
	/// it is still playing does nothing. Looping and system sounds skip this check and never become
	/// lastName.
	/// </summary>
	public void playPachiSlotSound (string name, bool _isLoop, bool tryBind = false)
	{	
		if (_switch) {
			if (_isLoop == false && checkSystemSound (name) == false)
            {
				AudioSource sound1 = getSound (lastName);//lastname ge_01 ge_16
				
				if (sound1 != null) {					
					string tempStr = name;//聲音停止使用
					
					if (tempStr.Equals (lastName) == false) {//改變音源
						//克麗歐特拉的chance聲音在後面會再次重跑而被低音所以做修正
						pachiSlotFadeOut (sound1);
					} else if (sound1.isPlaying) {//音效正在撥放就不做事，例如：opening->au_sl_xy_s03
						return;
					}
				}	
			}
			
			AudioSource sound = getSound (name);
			
			if (sound != null) {
				if (sound.isPlaying) {
					sound.Stop ();
				}
				// Volume and mute are reset because an earlier fade may have left this source at 0
				// and off() may have muted it.
				sound.volume = 1;
				sound.mute = false;
				sound.loop = _isLoop;
				sound.Play ();
				
				//運行音效的重覆作斷
				//BuiltIn stop
				if (_isLoop == false && checkSystemSound (name) == false) {
					lastName = name;	
				}
				
			} else if (tryBind && !_sound_buf_tryed.ContainsKey (name)) {
				Debug.LogWarning ("EffectSound is tryBind : " + name);
				_sound_buf_tryed.Add (name, true);
				bindSound (name, _patch_music, name);
			}
		}
	}
	
	//檢查是否是BuiltIn音效
	public bool checkSystemSound (string name)
	{
		bool result = false;
		
		// These are the six fixed sounds bound first in loadPatchData_pachislot; they never become
		// lastName and never trigger a fade of another sound.
		if (name.Equals ("au_ge_01") ||
			name.Equals ("au_ge_16") ||
			name.Equals ("au_sl_01") ||
			name.Equals ("au_ge_05") ||
			name.Equals ("au_sl_02") ||
			name.Equals ("au_sl_xy_s03")) {
			result = true;
		}
		
		return result;
	}
    
	
	/// <summary>
	/// The last one-shot, non-system sound started on each layer, used to fade it out when a
	/// different one starts.
	/// </summary>
	private string lastName = string.Empty;
	private string lastNameChannel = string.Empty;
	
	/// <summary>
	/// Applies the same rules as playPachiSlotSound to _sound2_buf, with its own lastNameChannel,
	/// so the two layers fade independently; try-binding goes through bindSound.
	/// </summary>
	public void playPachiSlotSoundChannel (string name, bool _isLoop, bool tryBind = false)
	{
		if (_switch) {
			if (_isLoop == false && checkSystemSound (name) == false)
            {
				AudioSource sound1 = getSoundChannel (lastNameChannel);//lastname ge_01 ge_16
				
				if (sound1 != null) {					
					string tempStr = name;//聲音停止使用
					
					if (tempStr.Equals (lastNameChannel) == false) {//改變音源
						//克麗歐特拉的chance聲音在後面會再次重跑而被低音所以做修正
						pachiSlotFadeOut (sound1);
					} else if (sound1.isPlaying) {//音效正在撥放就不做事，例如：opening->au_sl_xy_s03
						return;
					}
				}	
			}
			
			AudioSource sound = getSoundChannel (name);
			
			if (sound != null) {
				if (sound.isPlaying) {
					sound.Stop ();
				}
				sound.volume = 1;
				sound.mute = false;
				sound.loop = _isLoop;
				sound.Play ();
				
				//運行音效的重覆作斷
				//BuiltIn stop
				if (_isLoop == false && checkSystemSound (name) == false) {
					lastNameChannel = name;	
				}
				
			} else if (tryBind && !_sound_buf_tryed.ContainsKey (name)) {
				Debug.LogWarning ("EffectSound is tryBind : " + name);
				_sound_buf_tryed.Add (name, true);
				bindSound (name, _patch_music, name);
			}
		}
	}
	
	/// <summary>
	/// Unlike stopEffectSound, this stops the sound even while the switch is off.
	/// </summary>
	public void stopPachiSlotEffectSound (string name)
	{
		AudioSource sound = getSound (name);
		
		if (sound != null) {
			if (sound.isPlaying) {
				sound.Stop ();
			}
		}
	}
	
	/// <summary>
	/// Tweens the source's volume to 0 over 0.5 seconds with linear easing. It does not stop the
	/// source, which keeps playing silently until it is stopped or replayed.
	/// </summary>
	public void pachiSlotFadeOut (AudioSource _sound)
	{
		TweenParms parms1 = new TweenParms ();
		parms1.Prop ("volume", 0);
		parms1.Ease (EaseType.Linear);
		HOTween.To (_sound, 0.5f, parms1);
	}

	/// <summary>
	/// Unlike playEffectSound, it does not stop the source before Play; the tryBind rules are the
	/// same.
	/// </summary>
	public void playBingoEffectSound (string name, bool tryBind = false)
	{
		if (_switch) {
			AudioSource sound = getSound (name);
			
			if (sound != null) {
				sound.Play ();                    
			} else if (tryBind && !_sound_buf_tryed.ContainsKey (name)) {
				Debug.LogWarning ("EffectSound is tryBind : " + name);
				_sound_buf_tryed.Add (name, true);
				bindSound (name, _patch_music, name);
			} else {
				Debug.LogWarning ("EffectSound is null");
			}
		}
	}

	/// <summary>
	/// Does nothing while the switch is off.
	/// </summary>
	public void stopEffectSound (string name)
	{
		if (_switch) {
			AudioSource sound = getSound (name);
			
			if (sound != null) {
				
				if (sound.isPlaying) {
					sound.Stop ();                        
				}

			}
		}
	}

	public void stopPachiSlotEffectSoundChannel (string name)
	{
		AudioSource sound = getSoundChannel (name);
		
		if (sound != null) {
			
			if (sound.isPlaying) {
				sound.Stop ();                        
			}
		}
	}
	
	/// <summary>
	/// Channel 0 pauses from _sound_buf and 1 from _sound2_buf; any other channel does nothing.
	/// </summary>
	public void pausePachiSlotSoundChannel (int channel, string name)
	{
		AudioSource sound = null;
		if (channel == 0) {
			sound = getSound (name);
		} else if (channel == 1) {
			sound = getSoundChannel (name);
		}
		
		if (sound != null) {
			sound.Pause ();
		}
	}

	/// <summary>
	/// Returns null for an unknown index such as -1.
	/// </summary>
	private AudioSource getMusic (int index)
	{
		if (_music_buf.ContainsKey (index)) {
			return _music_buf [index];
		}
		return null;
	}
	
	private AudioSource getSound (string name)
	{
		if (_sound_buf.ContainsKey (name)) {
			return _sound_buf [name];
		}
		return null;
	}
    
	private AudioSource getSoundChannel (string name)
	{
		if (_sound2_buf.ContainsKey (name)) {
			return _sound2_buf [name];
		}
		return null;
	}

	/// <summary>
	/// Also false when the stored source has been destroyed, since Unity compares it equal to null.
	/// </summary>
	public bool hasMusic (int index)
	{
		return getMusic (index) != null;
	}

	public bool hasSound (string name)
	{
		return getSound (name) != null;
	}
    
	/// <summary>
	/// Names of looping pachislot sounds that on() and off() unmute and mute;
	/// loadPatchData_pachislot fills it.
	/// </summary>
	private List<string> _checkLoopSound = new List<string>();
	
	private int _temp_music = -1;

}

/*
 * Handles the main process's server packets: table changes, notes, message boxes, server time,
 * object updates, and player and club info. onChangeGameTable maps the packet's game id to a scene
 * name on the proc manager and records the table on the self data. It then either relogs on the
 * same server and runs a loader scene, or connects to another server. Last, it moves the loading
 * process to the change-scene state if that game's control had isChangeRoom set. onUpdateData uses
 * the game id recorded by onChangeGameTable to find which control owns a non-self player. Results
 * go out through subject notifications, the message manager and the hint manager, never through
 * return values.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using TcpNet;
using UnityEngine;

public partial class cs_main : cs_proc_base
{

	private cs_g_message_manager _cs_g_message_manager;
	/// <summary>
	/// Shared player state: net_id tells this player's own updates from others, and table_Info
	/// receives the table id, game id and play area when the table changes.
	/// </summary>
	private cs_player_self_data _cs_player_self_data;
	/// <summary>
	/// Overwritten by each onServerTime packet; the shown code only writes it.
	/// </summary>
	private uint _serverTime;
	private cs_hint_manager _cs_hint_manager;

	/// <summary>
	/// ＃遊戲控制端
	/// </summary>
	private cs_game_control _cs_game_control;
	/// <summary>
	/// ＃小瑪莉控制端
	/// </summary>
	private cs_mario_control _cs_mario_control;
	/// <summary>
	/// ＃水果盤控制端
	/// </summary>
	private cs_nineSquare_control _cs_nineSquare_control;
	/// <summary>
	/// ＃21點控制端
	/// </summary>
	private cs_blackjack_control _cs_Bj_control;
	/// <summary>
	/// ＃輪盤控制端
	/// </summary>
	private cs_roulette_control _cs_roulette_control;
	/// <summary>
	/// ＃5Pk控制端
	/// </summary>
	private cs_5Poker_control _cs_5Poker_control;
	/// <summary>
	/// ＃柏青斯洛控制端
	/// </summary>
	private cs_pachiSlot_control _cs_pachislot_control;
    /// <summary>
    /// ＃賽馬控制端
    /// </summary>
    private cs_horseracing_control _cs_horseracing_control;
    /// <summary>
    /// ＃經典機台控制端
    /// </summary>
    private cs_classic_control _cs_classic_control;

	/// <summary>
	/// ＃網路物件資訊讀取
	/// </summary>
	private cs_net_object_data_loader _net_obj_loader;
	/// <summary>
	/// Cleared before each relogin or cross-server login, so the following login replies are
	/// checked from a fresh state.
	/// </summary>
	private cs_login_receive_checker _login_receive_checker;
	/// <summary>
	/// Casts whatever proc is registered under "main", so that registration must hold a cs_main or
	/// the cast throws.
	/// </summary>
	public static cs_main getInstance { get { return (cs_main)_proc_manager.getCurProc("main"); } }

    protected void onChangeGameTable(FlashResponseBase prt)
	{
		// The reads must stay in this order because the packet is sequential: uint table id, byte
		// game id, ushort play area, ushort address length, ushort port, ushort key length, then
		// the address bytes and the key bytes. Both lengths come before either string.
		uint gt_id = prt.readUint();
		int game_id = prt.readUnsignedByte();
		uint play_area_id = prt.readUnsignedShort();
		int server_address_length = prt.readUnsignedShort();
		int server_port = prt.readUnsignedShort();
		int server_encrypt_length = prt.readUnsignedShort();
		string server_address = prt.readUTFBytes(server_address_length);
		string server_encrypt = prt.readUTFBytes(server_encrypt_length);

		if (GameConfig.DEBUG) Debug.Log("onChangeGameTable... gamd id = " + game_id);

		// 決定跳到的 scene 與 桌 id
		switch (game_id)
		{
			case GameConfig.GID_LOBBY:
				if (GameConfig.DEBUG) Debug.Log("// 回大廳");
				_proc_manager.next_scene = "_Lobby";
				break;
			// The slot-family ids share one case, and the inner if picks the scene. Any id in this
			// group other than the three named ones falls back to "_InGame".
			case GameConfig.GID_FLASH_SLOTS:
			case GameConfig.GID_Match3:
            case GameConfig.GID_PaylineM:
            case GameConfig.GID_DiamondStardust:
                if (GameConfig.DEBUG)Debug.Log("// 吃角子老虎");
                if(game_id == GameConfig.GID_Match3)
                    _proc_manager.next_scene = "_InGameMatch3";
                else if (game_id == GameConfig.GID_PaylineM)
                    _proc_manager.next_scene = "_InGamePaylineMag";
                else if (game_id == GameConfig.GID_DiamondStardust)
                    _proc_manager.next_scene = "_InGameDiamondStardust";
                else
				    _proc_manager.next_scene = "_InGame";
				break;
			case GameConfig.GID_MARIO:
				if (GameConfig.DEBUG) Debug.Log("// 小瑪莉");
				_proc_manager.next_scene = "_InGameMario";
				break;
			case GameConfig.GID_NINJA_SQUARE:
				if (GameConfig.DEBUG) Debug.Log("// 水果盤");
				_proc_manager.next_scene = "_InGameNineSquare";
				break;
			// GID_FORMAL reuses the nine-square scene, and later it also reuses the nine-square
			// control's isChangeRoom flag.
			case GameConfig.GID_FORMAL:
				if (GameConfig.DEBUG) Debug.Log("// 福爾摩斯");
				_proc_manager.next_scene = "_InGameNineSquare";
				break;
			case GameConfig.GID_BLACKJACK:
				if (GameConfig.DEBUG) Debug.Log("// 21點");
				_proc_manager.next_scene = "_InGameBlackjack";
				// Clears the blackjack control's prepare flag and asks it to initialize again, so
				// the new table starts from scratch after the scene loads.
				_cs_Bj_control.bjMainPrepare = false;
				_cs_Bj_control.needInitial = true;
				break;
			case GameConfig.GID_ROULETTE:
				if (GameConfig.DEBUG) Debug.Log("// 輪盤");
				_proc_manager.next_scene = "_InGameRoulette";
				break;
			case GameConfig.GID_FIVE_POKER:
				if (GameConfig.DEBUG) Debug.Log("// 5Pk");
				_proc_manager.next_scene = "_InGame5Poker";
				break;
			case GameConfig.GID_STEEL_BALL:
				if (GameConfig.DEBUG) Debug.Log("// 柏青斯洛");
				_proc_manager.next_scene = "_InGamePachiSlot";
				break;
			case GameConfig.GID_BINGO:
				if (GameConfig.DEBUG) Debug.Log("//賓果");
				_proc_manager.next_scene = "_InGameBingo";
				break;
			case GameConfig.GID_CLASSIC_SLOTS:
				if (GameConfig.DEBUG) Debug.Log("// 經典機台");
				_proc_manager.next_scene = "_InGameClassic";
				break;
            case GameConfig.GID_HorseBet:
                if (GameConfig.DEBUG) Debug.Log("//賽馬");
                _proc_manager.next_scene = "_InGameHorseBet";
                break;
			default:
				Debug.LogError("onChangeGameTable().no game id.");
				if (game_id == GameConfig.GID_FLASH_SLOTS || game_id == GameConfig.GID_Match3
                    || game_id == GameConfig.GID_PaylineM || game_id == GameConfig.GID_DiamondStardust) _cs_game_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_MARIO) _cs_mario_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_NINJA_SQUARE || game_id == GameConfig.GID_FORMAL) _cs_nineSquare_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_BLACKJACK) _cs_Bj_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_ROULETTE) _cs_roulette_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_FIVE_POKER) _cs_5Poker_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_STEEL_BALL) _cs_pachislot_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_BINGO) { }
				else if (game_id == GameConfig.GID_CLASSIC_SLOTS) _cs_classic_control.isChangeRoom = false;
				else if (game_id == GameConfig.GID_HorseBet) { }

				// An unknown game id stops here, before the table info, the server connection or
				// the scene is touched.
				return;
		}

		// Written only after the id has matched a scene, so table_Info never holds a game id that
		// has no scene.
		_cs_player_self_data.table_Info.game_table_id = gt_id;
		_cs_player_self_data.table_Info.game_id = game_id;
		switch (game_id)
		{
			// 注意 由於各機台 play_area_id 未統一, 所以運算方式要不同!
			case GameConfig.GID_FLASH_SLOTS:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_MARIO:
				// Mario ids are shifted into their own range: a received play area of 3 is stored
				// as 203. Every other game stores the value unchanged.
				_cs_player_self_data.table_Info.play_area_id = play_area_id + 200;
				break;
			case GameConfig.GID_NINJA_SQUARE:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_FORMAL:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_BLACKJACK:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_ROULETTE:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_FIVE_POKER:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_STEEL_BALL:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_BINGO:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
			case GameConfig.GID_CLASSIC_SLOTS:
				_cs_player_self_data.table_Info.play_area_id = play_area_id;
				break;
            case GameConfig.GID_HorseBet:
                _cs_player_self_data.table_Info.play_area_id = play_area_id;
                break;
            case GameConfig.GID_Match3:
            case GameConfig.GID_PaylineM:
            case GameConfig.GID_DiamondStardust:
                _cs_player_self_data.table_Info.play_area_id = play_area_id;
                break;
        }


		// Logged after the store because getBetID is read from table_Info, which now holds the new
		// values.
		if (GameConfig.DEBUG) Debug.LogWarning("play_area : " + play_area_id + "   / game_id : " + game_id + "   / bet id : " + _cs_player_self_data.table_Info.getBetID());

		// 是否要換 server
		if (string.IsNullOrEmpty(server_address) || server_port == 0)
		{
			if (GameConfig.DEBUG) Debug.Log("沒有換伺服器");
			// Clears the checker, sends the relogin, then runs a loader chosen by scene name.
			// Pachislot, bingo and horse bet have their own loaders, the lobby uses the plain
			// loadScene, and the other game scenes use loadSceneWithAssetbundle.
			_login_receive_checker.clearStateForRelogin();
			cs_net_sender.getInstance.sendRelogin();
			if (_proc_manager.next_scene.Equals("_Lobby"))
				_proc_manager.runScene("loadScene");

			else if (_proc_manager.next_scene.Equals("_InGame"))
				_proc_manager.runScene("loadSceneWithAssetbundle");
			else if (_proc_manager.next_scene.Equals("_InGameMatch3"))
                _proc_manager.runScene("loadSceneWithAssetbundle");
            else if (_proc_manager.next_scene.Equals("_InGamePaylineMag"))
                _proc_manager.runScene("loadSceneWithAssetbundle");

			else if (_proc_manager.next_scene.Equals("_InGameMario"))
				_proc_manager.runScene("loadSceneWithAssetbundle");

            else if (_proc_manager.next_scene.Equals("_InGameNineSquare"))
                _proc_manager.runScene("loadSceneWithAssetbundle");
            else if (_proc_manager.next_scene.Equals("_InGameBlackjack"))
				_proc_manager.runScene("loadSceneWithAssetbundle");
			else if (_proc_manager.next_scene.Equals("_InGameRoulette"))
				_proc_manager.runScene("loadSceneWithAssetbundle");
			else if (_proc_manager.next_scene.Equals("_InGame5Poker"))
				_proc_manager.runScene("loadSceneWithAssetbundle");
			else if (_proc_manager.next_scene.Equals("_InGamePachiSlot"))
				_proc_manager.runScene("loadPachislotWithAssetbundle");
			else if (_proc_manager.next_scene.Equals("_InGameBingo"))
				_proc_manager.runScene("loadBingoWithAssetbundle");
			else if (_proc_manager.next_scene.Equals("_InGameClassic"))
				_proc_manager.runScene("loadSceneWithAssetbundle");
			else if (_proc_manager.next_scene.Equals("_InGameScratch"))
				_proc_manager.runScene("loadScene");
			else if (_proc_manager.next_scene.Equals("_InGameHorseBet"))
			    _proc_manager.runScene("loadHorseBetWithAssetbundle");
            else if (_proc_manager.next_scene.Equals("_InGameDiamondStardust"))
                _proc_manager.runScene("loadSceneWithAssetbundle");
        }
		else
		{
			// Cross-server path: the checker is reset for a full login rather than a relogin.
			// connectToOtherServer is only attempted while the current connection is up; otherwise
			// this method does nothing more here.
			if (GameConfig.DEBUG) Debug.Log("跨伺服器");
			_login_receive_checker.clearStateForLogin();
			if (cs_net_sender.getInstance.isNetConnected())
			{
				cs_net_sender.getInstance.connectToOtherServer(server_address, server_port, server_encrypt);
			}
		}

		// Runs after either server path. If the matching control flagged a room change, the
		// loading process moves to STATE_CHANGE_SCENE. The flag is cleared even when there is no
		// loader instance, so it acts at most once per change.
		switch (game_id)
		{
			case GameConfig.GID_FLASH_SLOTS:
			case GameConfig.GID_Match3:
			case GameConfig.GID_PaylineM:
            case GameConfig.GID_DiamondStardust:
            // Horse bet shares the slots control's isChangeRoom flag rather than using the
            // horse-racing control.
            case GameConfig.GID_HorseBet:
				if (_cs_game_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_game_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_MARIO:
				if (_cs_mario_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_mario_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_NINJA_SQUARE:
				if (_cs_nineSquare_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_nineSquare_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_FORMAL:
				if (_cs_nineSquare_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_nineSquare_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_BLACKJACK:
				if (_cs_Bj_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_Bj_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_ROULETTE:
				if (_cs_roulette_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_roulette_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_FIVE_POKER:
				if (_cs_5Poker_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_5Poker_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_STEEL_BALL:
				if (_cs_pachislot_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_pachislot_control.isChangeRoom = false;
				}
				break;
			case GameConfig.GID_CLASSIC_SLOTS:
				if (_cs_classic_control.isChangeRoom)
				{
					cs_load_main load = cs_load_main.getInstance;
					if (load != null) load.changeState(cs_load_main.STATE_CHANGE_SCENE);
					_cs_classic_control.isChangeRoom = false;
				}
				break;
		}
    }

	protected void onNote(FlashResponseBase prt)
	{
		// Layout: short flag, byte type, byte count. Then come count short lengths, and then count
		// strings read with those lengths, so every length precedes every string.
		int is_server_action = prt.readShort();
		int note_type = prt.readUnsignedByte();
		int lengthsIndex = prt.readUnsignedByte();
		List<int> lengths = null;
		List<string> strings = null;
		// The lists are created only for a count above zero. With a count of zero the loops never
		// run, so the null lists are never touched.
		if (lengthsIndex > 0)
		{
			lengths = new List<int>(lengthsIndex);
			strings = new List<string>(lengthsIndex);
		}
		for (int ii = 0; ii < lengthsIndex; ii++)
		{
			// Inserting at ii equals appending, because ii always equals the current list size.
			lengths.Insert(ii, prt.readShort());
		}
		for (int ii = 0; ii < lengthsIndex; ii++)
		{
			strings.Insert(ii, prt.readUTFBytes(lengths[ii]));
		}

		// With a flag of 1 and the strings "a" and "b", this builds "Note:1, a, b". It is logged
		// and published with a second "Note: " prefix.
		string s = "Note:" + is_server_action;
		for (int ii = 0; ii < lengthsIndex; ii++)
		{
			s += ", " + strings[ii];
		}

		Debug.Log("Note: " + s);
		printGMMsgForPublish("Note: " + s);
	}


	protected void onMessageBox(FlashResponseBase prt)
	{
		int str_table = prt.readInt();
		int show_type = prt.readByte();
		// Any nonzero byte counts as true.
		bool withParam = (prt.readByte() == 0 ? false : true);
		// Both ints are always read, whatever withParam says, because the packet layout is fixed.
		int param1 = prt.readInt();
		int param2 = prt.readInt();
		if (GameConfig.DEBUG) Debug.Log ("PRT_MESSAGEBOX MessageBox 圖碼 " + str_table + ", " + show_type + ", " + withParam + ", " + param1 + ", " + param2);
		// The message manager receives a list in this order: the box type 1, the string-table id,
		// the withParam flag, and an object array holding both parameters.
		ArrayList param = new ArrayList ();
		param.Add (1);// type1.   message box
		param.Add(str_table);
		param.Add (withParam);
		param.Add(new object[]{param1, param2});

		_cs_g_message_manager.addMessage(show_type, param, MsgUniqueType.NORMAL);
	}

	protected void onMessageBoxString(FlashResponseBase prt)
	{
		int str_table = prt.readInt();
		int show_type = prt.readByte();
		bool withParam = (prt.readByte() == 0 ? false : true);
		string param1 = string.Empty;
		// The length-prefixed parameter string is present only when the flag byte is nonzero;
		// otherwise param1 stays empty.
		if (withParam)
		{
			int param_1_length = prt.readShort();
			param1 = prt.readUTFBytes(param_1_length);
		}
		if (GameConfig.DEBUG) Debug.LogError ("onMessageBoxString  ,str_id = " + str_table + " ,type = " + show_type + " ,with_param = " + withParam + " ,param1 = " + param1);

        // These two string ids bypass the message manager. The table string gets %s replaced by
        // param1 formatted through GMethod.conversionCashPoint(param1, 3, ","), and #n replaced by
        // a newline. It is then sent as a check-message event.
        if (str_table == 10201 || str_table == 10202)
        {
            string str = cs_xml_data.getInstance.getStr(str_table);
            str = str.Replace("%s", GMethod.conversionCashPoint(param1, 3,","));
            str = str.Replace("#n", "\n");

            ArrayList SendParam = new ArrayList();
            SendParam.Add(str);
            CommonSubject.Instance.SubjectNotify(CommonSubject.EVENT_ID.COMMON_ID_CHECK_MESSAGE, SendParam);
        }
        else
        {
            // Same list shape as onMessageBox, except that the object array holds only the one
            // string parameter.
            ArrayList param = new ArrayList();
            param.Add(1);// type1.   message box
            param.Add(str_table);
            param.Add(withParam);
            param.Add(new object[] { param1 });

            _cs_g_message_manager.addMessage(show_type, param, MsgUniqueType.NORMAL);
        }
    }

	protected void onServerTime(FlashResponseBase prt)
	{
		uint server_time = prt.readUint();
		if (GameConfig.DEBUG) Debug.Log("校正server時間 " + server_time);
		_serverTime = server_time;
	}

	protected void onUpdateData(FlashResponseBase prt)
	{
		// The loader parses the packet into an update object. A null result means nothing is
		// notified.
		cs_update_object_data obj = _net_obj_loader.UpdateDataToObj(prt);
		if (obj != null)
		{
			cs_player_data player = null;

			// An update whose id matches this player's net_id always resolves to the self data,
			// whatever game is active.
			if (obj.net_obj_id == _cs_player_self_data.net_id)
			{
				// 取得更新資料的玩家
				player = _cs_player_self_data;

				// The item-card effect follows the self data's itemCardID: nonzero turns the
				// effect on, zero turns it off.
				if(obj.type == GameConfig.DATA_CHANGE_ITEM_CARD)
				{
					if(_cs_player_self_data.itemCardID != 0)
					{
						if (GameConfig.DEBUG) Debug.Log ("顯示道具卡效果");
						ArrayList param = new ArrayList();
						param.Add(true);
						PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.EVENT_ID.PLAYINFO_ID_EFFECT_ITEMCARD, param);
					}
					else if(_cs_player_self_data.itemCardID == 0)
					{
						if (GameConfig.DEBUG) Debug.Log ("關閉道具卡效果");
						ArrayList param = new ArrayList();
						param.Add(false);
						PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.EVENT_ID.PLAYINFO_ID_EFFECT_ITEMCARD, param);
					}
				}
			}
			else
			{
				// Other players are looked up through the control of the game recorded for the
				// current table. Bingo and any unlisted game id leave player null, so nothing is
				// notified.
				switch (_cs_player_self_data.table_Info.game_id)
				{
					case GameConfig.GID_FLASH_SLOTS: player = _cs_game_control.getSlotsPlayerData (obj.net_obj_id); break;
					case GameConfig.GID_Match3:
                    case GameConfig.GID_PaylineM:
                    case GameConfig.GID_DiamondStardust:
                        player = _cs_game_control.getSlotsPlayerData(obj.net_obj_id); break;
					case GameConfig.GID_MARIO: player = _cs_mario_control.getMarioPlayerData (obj.net_obj_id); break;
					case GameConfig.GID_NINJA_SQUARE: player = _cs_nineSquare_control.getSlotsPlayerData (obj.net_obj_id); break;
					case GameConfig.GID_FORMAL: player = _cs_nineSquare_control.getSlotsPlayerData (obj.net_obj_id); break;
					case GameConfig.GID_BLACKJACK: player = _cs_Bj_control.getPlayerData (obj.net_obj_id); break;
					case GameConfig.GID_ROULETTE: player = _cs_roulette_control.getRoulettePlayerData (obj.net_obj_id); break;
					case GameConfig.GID_FIVE_POKER: player = _cs_5Poker_control.getPlayerData (obj.net_obj_id); break;
					case GameConfig.GID_STEEL_BALL: player = _cs_pachislot_control.getPlayerData (obj.net_obj_id); break;
					case GameConfig.GID_CLASSIC_SLOTS: player = _cs_classic_control.getSlotsPlayerData(obj.net_obj_id); break;
                    case GameConfig.GID_HorseBet: player = _cs_horseracing_control.getPlayerData (obj.net_obj_id); break;
				}
			}

			if (player != null) 
			{
				switch (obj.type)
				{
					case GameConfig.DATA_CHANGE_MONEY:
						// Subscribers receive [net id, money], read from the resolved player's
						// full show info.
						ArrayList param = new ArrayList ();
						param.Add (player.net_id);
						param.Add (player.full_show_info.money);
						PlayInfoSubject.Instance.SubjectNotify (PlayInfoSubject.EVENT_ID.PLAYINFO_ID_UPDATE_MONEY, param);
						break;
					case GameConfig.DATA_CHANGE_GRADE:
						param = new ArrayList ();
						param.Add (player.net_id);
						param.Add (player.full_show_info.main_level);
						// Integer division drops the remainder: a value2 of 12345 gives 123.
						param.Add ((int)(obj.value2 / (uint)100.0));	// int / uint is a long; the level readers unbox an int
						PlayInfoSubject.Instance.SubjectNotify (PlayInfoSubject.EVENT_ID.PLAYINFO_ID_UPDATE_GRADE, param);
						break;
					case GameConfig.DATA_CHANGE_MISSION:
						// Mission hints are raised only for this player, and only once net_id is
						// above zero. A value3 of 1 marks the mission as completed.
						if (_cs_player_self_data.net_id > 0 && player.net_id == _cs_player_self_data.net_id)
						{
							bool isMissioncompleted = (obj.value3 == 1);
							if (isMissioncompleted)
							{
								param = new ArrayList ();
								// Hint list: [value1 as uint, true, completed]. The divination
								// case below sends false in the second slot under the same hint
								// type.
								param.Add ((uint)obj.value1);
								param.Add (true);
								param.Add (isMissioncompleted);
								_cs_hint_manager.addHint (cs_hint_manager.TYPE_ACHIEVEMENT, param);
							}
						}
						break;
					case GameConfig.DATA_CHANGE_DIVINATION_ITEM_NO:
						if (_cs_player_self_data.net_id > 0 && player.net_id == _cs_player_self_data.net_id)
						{
							// A value2 of 1 marks a special star, and only then is a hint added.
							bool IsSpecialStar = (obj.value2 == 1);
							if (IsSpecialStar)
							{
								param = new ArrayList ();
								param.Add ((uint)obj.value1);
								param.Add (false);
								param.Add (IsSpecialStar);
								_cs_hint_manager.addHint (cs_hint_manager.TYPE_ACHIEVEMENT, param);
							}
						}
						break;
				}
			}
		}
	}


	protected void onRequestPlayerInfo(FlashResponseBase prt)
	{
		if (GameConfig.DEBUG) Debug.Log("玩家資訊 ");
		// 讀取 玩家資訊
		cs_player_full_show_info info = _net_obj_loader.loadFullPlayerInfo(prt);
		// A null result from the loader sends no event.
		if (info != null)
		{
			ArrayList param = new ArrayList ();
			// The first element is the type tag that subscribers of the head-shot event receive,
			// followed by the full info object.
			param.Add ((int)cs_player_card.TYPE_IS_HEAD_SHOT_INFO);
			param.Add (info);
			CommonSubject.Instance.SubjectNotify (CommonSubject.EVENT_ID.COMMON_ID_HEAD_SHOT_INFO, param);
		}
	}

	protected void onPlayerClubInfo(FlashResponseBase prt)
	{
		if (GameConfig.DEBUG) Debug.Log("玩家俱樂部資訊");

		// Reads a DWORD club id, then a string through the static readString helper, in that
		// order.
		uint clubId = prt.readC_DWORD();
        string clubName = FlashResponseBase.readString(prt);

        ArrayList param = new ArrayList();
        // Sent on the same head-shot event as onRequestPlayerInfo, but with a literal 0 as the
        // first element, followed by the club id and name.
        param.Add(0);
        param.Add(clubId);
        param.Add(clubName);

        CommonSubject.Instance.SubjectNotify(CommonSubject.EVENT_ID.COMMON_ID_HEAD_SHOT_INFO, param);
    }
}

/*
 * Builds the lobby page for one machine category, shown as a single row of icons. V_Create first
 * lays out icons for every machine whose slot machine type is 3, in ascending configured order. It
 * then fills the inherited _all_bet_id, which drives click matching, separately: the bet id of
 * slot 21 plus that of each DefSlotID.MARIO2 entry that resolves. Every id in _all_bet_id must
 * therefore have a button in _btn_game, because clicks index it directly. Notifications from
 * LobbyTableObs then update download progress, unlock state and panel visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
public class cs_ngui_select_table_mario : cs_ngui_select_table_base {
	/// <summary>
	/// Bet ids of type-3 machines, sorted by configured order, with one icon each. The mario_bet_id
	/// getter hands out this same list object, not a copy.
	/// </summary>
	protected List<int> _mario_bet_id = new List<int>();
	public cs_ngui_select_table_mario() {
		_prefabName = "lobby/panel_select_table_mario";
		_pixelPerfect = false;
		_numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES;
		_xmlCount = cs_xml_data.getInstance.XmlMachineList.Count + 1;
		// The page count is rounded up and always gains one extra page. If _numInPage were 4:
		// 10/4+1 = 3.5, which floors to 3, so _maxCount is 12. An exact multiple such as 8 gives
		// 8/4+1 = 3, also 12.
		_maxCount = Mathf.FloorToInt(_xmlCount / (float)_numInPage + 1) * _numInPage;
		_maxPage = 1;
		_curTable = 0;
		attachObesrvCb(LobbyTableObs.Instance);
	}

	public List<int> mario_bet_id {
		get {
			return _mario_bet_id;
		}
	}

	protected override void V_Create() {
		initOnePage();
		initTableMario();
		// getBetID returns -1 when nothing matches, so unresolved slots never enter the clickable
		// list.
		int _test = cs_xml_data.getInstance.getBetID(21);
		if (_test != -1) {
			_all_bet_id.Add(_test);
		}
		for (int i = 0; i < DefSlotID.MARIO2.Length; i++) {
			_test = cs_xml_data.getInstance.getBetID(DefSlotID.MARIO2[i]);
			if (_test != -1) {
				_all_bet_id.Add(_test);
			}
		}
		// The panel stays hidden until notification 1014 arrives.
		_panelGameObj.SetActive(false);
		setOrder(DefNguiOrder.BASE);
	}

	void initTableMario() {
		List<int> _temp = new List<int>();
		List<int> _mario_list = cs_xml_data.getInstance.XmlMachineList;
		for (int i = 0; i < _mario_list.Count; i++) {
			int _slot_id = _mario_list[i];
			// Machines are sorted by their order value. Each sorted order is then mapped back to a
			// bet id with getBetIDByOrder, so the icon sequence follows configuration rather than
			// list position.
			int _order = cs_xml_data.getInstance.getOrder(_slot_id);
			int _slot_tag = cs_xml_data.getInstance.getSlotMachineType(_slot_id);
			if (_slot_tag == 3) {
				_temp.Add(_order);
			}
		}
		_temp.Sort();
		for (int i = 0; i < _temp.Count; i++) {
			int _slot_id = cs_xml_data.getInstance.getBetIDByOrder(_temp[i]);
			_mario_bet_id.Add(_slot_id);
		}		
		for (int i = 0; i < _mario_bet_id.Count; i++) {
			int _bet_id = _mario_bet_id[i];
			// Icons are spaced 400 units apart starting at x = -200: index 0 sits at -200, 1 at
			// 200 and 2 at 600.
			cs_table_info _btn_info = setGameIcon(0, _bet_id, -200 + i * 400, 0, string.Empty);
			_btn_game.Add(_bet_id, _btn_info);
			_btn_info.setTopLabel(2);
			int _level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			// The player's current main level decides whether the icon is locked or needs a
			// download.
			_btn_info.checkDownloadAndUnlockedOther(_level);
			_btn_info.root.SetActive(true);
            // Data already cached locally shows the icon as fully downloaded.
            if(checkCacheData(_bet_id))
			{
				_btn_info.setProgress(100, true);
			}
		}
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
			Debug.Log(_all_bet_id.Count);

			// The first loop matches the main game button and the second loop matches the separate
			// download button. A click reaches the final return true even when nothing matched, so
			// every click is reported as handled.
			for (int i = 0; i < _all_bet_id.Count; i++) {
				if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtn)) {					
					if (_btn_game[_all_bet_id[i]].isLock) {//鎖了應該就不能點選
						ArrayList _ay = new ArrayList();
						_ay.Add(0);
						_ay.Add(2021);
						_ay.Add(false);///顯示方式
						cs_main.getInstance.getCsMM.addMessage((int)EventLevel.LV_4_GAME_AREA, _ay, MsgUniqueType.NORMAL);
						Debug.LogError("鎖了應該就不能點選 " + _all_bet_id[i]);
					} else if (_btn_game[_all_bet_id[i]].isDownload) {
						if (GMethod.checkMoneyEnoughJoinGame()) {
							cs_ngui_top_bar.last_house = 2;							
							GMethod.tryJoinGameArea(_all_bet_id[i]);
						}
					} else {
						// A zero-sized collider on the download button means downloading is not
						// offered, so the click does nothing.
						if (_btn_game[_all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) {
							// This passes the position i in _all_bet_id, not the bet id itself.
							downloadBundle(i);
						}
					}
					return true;
				}
			}
			for (int i = 0; i < _all_bet_id.Count; i++) {
				if (_all_bet_id[i] == VIPROOM_SPACE) {
					continue;
				}
				if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnDownload)) {
					downloadBundle(i);
					return true;
				}
			}
			return true;
		}
		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
		if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE) {
			switch (notify_kind) {
				case CommonNotify.DOWNLOAD_PROGRESS: {
						// For download events, args[0] is a slot id that must be turned into a bet
						// id. args[1] is the progress and args[2] a flag. Events for machines
						// without an icon here are ignored.
						int _pProgress = cs_xml_data.getInstance.getBetID((int)args[0]);
						if (!_btn_game.ContainsKey(_pProgress)) {
							return;
						}
						_btn_game[_pProgress].setProgress((int)args[1], (bool)args[2]);
					} break;
				case CommonNotify.DOWNLOAD_COMPLETE: {
						int complete_id = cs_xml_data.getInstance.getBetID((int)args[0]);
						if (!_btn_game.ContainsKey(complete_id)) {
							return;
						}
						_btn_game[complete_id].setDownloadState(false);
					} break;
				case CommonNotify.UNLOCKED_LEVEL_OBSV_E: {
						// Here args[0] is already a bet id and is used unconverted.
						int _betId = (int)args[0];
						if (!_btn_game.ContainsKey(_betId)) {
							return;
						}
						_btn_game[_betId].setUnlockLevel(false);
                        if (checkCacheData(_betId))
						{
							_btn_game[_betId].setProgress(100, true);
						}
					} break;
				case LobbyTableObs.GAMEICON_TABLE_CHANGE: {
						setGameBtnVisible((int)args[0]);
					} break;
				case LobbyTableObs.GAMEICON_ACTIVE_CHANGE: {
						setGameBtnVisible((int)args[0]);
					} break;
				// Notification 1014 shows this panel; HIDE_NGUI_PANEL hides it.
				case 1014: {
						_panelGameObj.SetActive(true);
					} break;
				case LobbyTableObs.HIDE_NGUI_PANEL: {//被左右面板蓋住
						_panelGameObj.SetActive(false);
					} break;
			}
		}
	}

	protected override void V_postVisible(bool isVisible) {
	}

	protected override void V_Destroy() {
	}
}

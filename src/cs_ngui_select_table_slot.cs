/*
 * Builds the lobby grid of regular slot machines. SortedBetId orders every machine by its
 * configured order and keeps bet ids below 200. When a level-limit event is active, it also moves
 * that event's machine to the front. initTable then creates _maxCount icons two rows high and
 * fills cells past the real machines with placeholder ids 9900 + i. After that, clicks lock, join
 * or download as on the other lobby pages, recording last_house 1. Notifications update progress,
 * show the panel on 1013 and hide it on 1008 or HIDE_NGUI_PANEL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class cs_ngui_select_table_slot : cs_ngui_select_table_base {
	public cs_ngui_select_table_slot() {
		_prefabName = "lobby/panel_select_table_slot";
		_pixelPerfect = false;
		_numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES;
		// The count is the machine list plus one extra cell.
		_xmlCount = cs_xml_data.getInstance.XmlMachineList.Count + 1;
		_maxCount = Mathf.FloorToInt(_xmlCount / (float)_numInPage + 1) * _numInPage;
		_curTable = 0;
		attachObesrvCb(LobbyTableObs.Instance);
	}

	protected override void V_Create() {
		initOnePage();
		initTable(cs_xml_data.getInstance.XmlMachineList);
		_panelGameObj.SetActive(false);
		setOrder(DefNguiOrder.BASE);
	}

	protected override void initTable(List<int> xmlOpenList) {
		cs_slots_event_data_lv_limit _slots_event_data_lv_limit = cs_main.getInstance.SlotEventData;
		SortedBetId(xmlOpenList, _slots_event_data_lv_limit);
		int _level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
		// Every one of the _maxCount cells gets an icon. Cells past the real bet ids use 9900 + i,
		// so ids stay distinct as dictionary keys.
		for (int i = 0; i < _maxCount; i++) {
			int _slot_id = 9900 + i;
			if (i < _all_bet_id.Count) {
				_slot_id = _all_bet_id[i];
			}

			cs_table_info _btn_info = null;
			_btn_info = setGameIcon(0, _slot_id,
				-340 + (340 * (i / 2)), (i % 2 < 1) ? 90 : -160, string.Empty);
			// setGameIcon can return null, in which case the cell is skipped and gets no _btn_game
			// entry.
			if (_btn_info == null) {
				continue;
			}
			_btn_game.Add(_slot_id, _btn_info);
			_btn_info.setTopLabel(2);
			_btn_info.checkDownloadAndUnlocked(_level, false);
            // Placeholder cells (9900 and above) never get the cache check.
            if (_slot_id < 9900 && checkCacheData(_slot_id))
            {
				_btn_info.setProgress(100, true);
			}
		}
		// This runs only after all icons exist.
		checkReadyWebDownload();
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
			for (int i = 0; i < _all_bet_id.Count; i++) {
				// VIPROOM_SPACE entries are skipped in both click loops on this page.
				if (_all_bet_id[i] == VIPROOM_SPACE) {
					continue;
				}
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
							// last_house records which lobby page started the join: 1 here, 2 on
							// the type-3 page, 3 on the VIP page.
							cs_ngui_top_bar.last_house = 1;							
							GMethod.tryJoinGameArea(_all_bet_id[i]);
						}
					} else {
						if (_btn_game[_all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) {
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
			// Unmatched clicks are still reported as handled.
			return true;
		}
		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
		if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE) {
			switch (notify_kind) {
				case CommonNotify.DOWNLOAD_PROGRESS: {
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
						int _betId = (int)args[0];
						if (!_btn_game.ContainsKey(_betId)) {
							return;
						}
						_btn_game[_betId].setUnlockLevel(false);
						if (checkCacheData(_betId)) {
							_btn_game[_betId].setProgress(100, true);
						}
					} break;
				case LobbyTableObs.GAMEICON_TABLE_CHANGE: {
						setGameBtnVisible((int)args[0]);
					} break;
				case LobbyTableObs.GAMEICON_ACTIVE_CHANGE: {
						setGameBtnVisible((int)args[0]);
					} break;
				case 1013: {
						_panelGameObj.SetActive(true);						
					} break;
				// 1008 falls through to the same hide branch as HIDE_NGUI_PANEL.
				case 1008:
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

	protected override void SortedBetId(List<int> xmlOpenList, cs_slots_event_data_lv_limit slotEventLvLimit = null) {
		List<int> _temp = new List<int>();
		for (int i = 0, _len = xmlOpenList.Count; i < _len; i++) {
			int _slot_id = xmlOpenList[i];
			int _order = cs_xml_data.getInstance.getOrder(_slot_id);
			// When a machine has no order, it is logged and given UNKNOWN_NUMBER_PREFIX + slot_id,
			// so it still takes part in the sort.
			if (_order == -1) {
				Debug.LogError("找不到該order,搜尋的slot_id是 " + _slot_id);
				_order = DefSlotID.UNKNOWN_NUMBER_PREFIX + _slot_id;
			}
			_temp.Add(_order);
		}
		_temp.Sort();
        for (int i = 0, _len = _temp.Count; i < _len; i++)
		{
			int _slot_id = cs_xml_data.getInstance.getBetIDByOrder(_temp[i]);
            // Only bet ids below 200 are listed on this page.
            if (_slot_id < 200)
            {
				_all_bet_id.Add(_slot_id);
			}
		}
		_temp = null;
		// An nBetID of 0 means no event. If the event's theme is a VIP slot and VIP slots are
		// open, the list keeps its sorted order. If the event's bet id is not in the list, the
		// order is likewise left unchanged. Otherwise the id moves to the front: [3, 7, 12] with
		// event 12 becomes [12, 3, 7].
		if (slotEventLvLimit != null && slotEventLvLimit.nBetID != 0) {
			int _isVipSlots = cs_xml_data.getInstance.isVipSlot(slotEventLvLimit.dwThemeID);
			if (_isVipSlots > 0 && GameConfig.VIPSLOTS_OPEN) {
				return;
			}
			if (!_all_bet_id.Remove(slotEventLvLimit.nBetID)) {
				Debug.LogError("_all_bet_id找不到該BetID, 搜尋的slot_id是 " + slotEventLvLimit.dwThemeID);
				return;
			}
			_all_bet_id.Insert(0, slotEventLvLimit.nBetID);
		}
	}
}

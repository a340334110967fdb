/*
 * Builds the VIP machine lobby page. SortedBetId keeps the machines that isVipSlot ranks above
 * zero and sorts them by that rank. It optionally moves the level-limit event machine to the
 * front. base.initTable and this override then place the icons in rows of three and add VIP level
 * labels. Clicks on locked machines raise LEVEL_LIMIT instead of queuing a message. Notification
 * 1008 shows this panel, while 1013 and HIDE_NGUI_PANEL hide it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class cs_ngui_select_table_vip : cs_ngui_select_table_base {
	public cs_ngui_select_table_vip() {
		_prefabName = "lobby/panel_select_table_vip";
		_pixelPerfect = false;		
		_numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES_VIP;
		// Unlike the other pages, no extra cell is added to the count.
		_xmlCount = cs_xml_data.getInstance.XmlVipMachineList.Count;
		_maxCount = Mathf.FloorToInt(_xmlCount / (float)_numInPage + 1) * _numInPage;
		// _maxPage is computed here, e.g. 12 cells at 3 per page gives 4 pages.
		_maxPage = _maxCount / _numInPage;
		_curTable = 2;
		attachObesrvCb(LobbyTableObs.Instance);
	}
	
	protected override void V_Create() {
		initOnePage();
		initTable(cs_xml_data.getInstance.XmlVipMachineList);		
		_panelGameObj.SetActive(false);
	}

	protected override void initTable(List<int> xmlOpenList) {
		// The loop below reads _btn_game for every one of the _maxCount ids, including
		// placeholders UNKNOWN_NUMBER_PREFIX + i. Each of these must already have an entry from
		// base.initTable.
		base.initTable(xmlOpenList);
		for (int i = 0; i < _maxCount; i++) {
			int _slot_id = DefSlotID.UNKNOWN_NUMBER_PREFIX + i;
			if (i < _all_bet_id.Count) {
				_slot_id = _all_bet_id[i];
			}
			cs_table_info _btn_info = _btn_game[_slot_id];
			// The x position repeats every three icons: i=0 is at -340, i=1 at 0, i=2 at 340 and
			// i=3 at -340 again, all at y -50.
			_btn_info.root.transform.localPosition = new Vector3(-340 + 340 * (i % 3), -50, 0);
			int _level = cs_xml_data.getInstance.getSlotsVipLevel(_slot_id);
			// Only machines with a positive VIP level get the label.
			if (_level > 0) {
				_btn_info.setTopVipLabel(_level);
			}
		}
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
			for (int i = 0; i < _all_bet_id.Count; i++) {
				if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtn)) {
					if (_btn_game[_all_bet_id[i]].isLock) {//鎖了應該就不能點選
						// A locked VIP machine broadcasts LEVEL_LIMIT with no arguments.
						CommonSubject.Instance.SubjectNotify(CommonNotify.LEVEL_LIMIT, null);
					} else if (_btn_game[_all_bet_id[i]].isDownload) {
						if (GMethod.checkMoneyEnoughJoinGame()) {
							cs_ngui_top_bar.last_house = 3;							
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
				if (e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnDownload)) {
					downloadBundle(i);
					return true;
				}
			}
		}
		// Unlike the other pages, an unmatched click returns false.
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
				// Notification 1008 shows this panel while the regular slot panel hides on it.
				// 1013 does the reverse.
				case 1008: {
						_panelGameObj.SetActive(true);
					} break;
				case LobbyTableObs.HIDE_NGUI_PANEL: {//被左右面板蓋住
						_panelGameObj.SetActive(false);
					} break;
				case 1013: {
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
			// The slot id is turned into a bet id and back before asking isVipSlot. A result of
			// zero or below excludes the machine.
			int _bet_id = cs_xml_data.getInstance.getBetID(_slot_id);
			int _order = cs_xml_data.getInstance.isVipSlot(cs_xml_data.getInstance.getSlotID(_bet_id));
			if (_order > 0) {
				_temp.Add(_order);
			}
		}
		_temp.Sort();
		for (int i = 0; i < _temp.Count; i++) {
			int _order = _temp[i];
			// A VIP rank that maps back to no bet id is logged and replaced by
			// UNKNOWN_NUMBER_PREFIX + i, where i is its position in the sorted list.
			int _bet_id = cs_xml_data.getInstance.getBetIDByIsVipSlot(_order);
			if (_bet_id == -1) {
				Debug.LogError(string.Format("找不到該BetID,搜尋DefVipSlotID.OPEN_MACHINE的位置是 {0}", i));
				_bet_id = DefSlotID.UNKNOWN_NUMBER_PREFIX + i;
			}
			_all_bet_id.Add(_bet_id);
		}
		// The event machine moves to the front only if it is already listed. Unlike the slot page,
		// there is no VIP-open check and a missing id is not logged.
		if (slotEventLvLimit != null && slotEventLvLimit.nBetID != 0) {
			if (!_all_bet_id.Remove(slotEventLvLimit.nBetID)) {
				return;
			}
			_all_bet_id.Insert(0, slotEventLvLimit.nBetID);
		}
	}
}

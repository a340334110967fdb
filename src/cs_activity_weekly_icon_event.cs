/*
 * Weekly-icon activity event with the same data flow as the week-icons event, but tagged with the
 * WEEKLY_ICON type: open flattens server progress for the UI, collectComplete and leave reuse the
 * week-icons notifications, and go does nothing.
 */
using System.Collections;
using UnityEngine;

public class cs_activity_weekly_icon_event : cs_activity_base_event,cs_activity_interface {

	private int _game_id = 0;
	private int _slot_id = -1;

	private bool  _openUI = false;
	private int		_remainSec = 0;
	private int[]	_accuID;
	private int[]	_curCount;
	private int[]	_maxCount;
	private int[]	_getReward;

	public cs_activity_weekly_icon_event(cs_activity_data_xml data):base(data){
		_game_id = data.getRuleParam (0);
        // Slot id stays -1 unless the game id is one of these six, so Progress then matches only
        // an incoming slot id of -1.
        if (_game_id == 3 || _game_id == 7 || _game_id == 10 || _game_id == 14 || _game_id == 13 || _game_id == 17) {
			_slot_id = data.getRuleParam (1);
		}
	}

	public void open(object[] param){
		_openUI = (bool)param [0];
		_remainSec = (int)param [1];
		int	n = (int)param [2];
		_accuID = (int[])param [3];
		_curCount = (int[])param [4];
		_maxCount = (int[])param [5];
		_getReward = (int[])param [6];

		// Consumes the flag, so the list is built and sent once per open call whose param[0] is
		// true.
		if (_openUI) {
			_openUI = false;
			ArrayList arg_list = new ArrayList ();
			arg_list.Add (((int)cs_activity_data.Type.WEEKLY_ICON));
			arg_list.Add (getPage1DownloadName ());
			arg_list.Add (_game_id);
			arg_list.Add (_slot_id);
			arg_list.Add (_remainSec);
			arg_list.Add (n);
			// Four values per entry follow six header items; each array must hold at least n
			// elements.
			for (int i = 0;i < n; i++) {
				arg_list.Add (_accuID [i]);
				arg_list.Add (_curCount [i]);
				arg_list.Add (_maxCount [i]);
				arg_list.Add (_getReward [i]);
			}
			ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_WEEKLY_ICON_OPEN, arg_list);

		}
	}

	public void go(object[] param){
	}

	public void collect(object[] param){
	}

	public void collectComplete(object[] param){
		int id = (int)param [0];
		int val = (int)param [1];

		// Reuses the week-icons received notification; only the type id differs.
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_WEEK_ICONS_RECEIVED, new ArrayList(){((int)cs_activity_data.Type.WEEKLY_ICON),id,val});
	}

	public void leave(){
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_WEEK_ICONS_CLOSE, new ArrayList(){((int)cs_activity_data.Type.WEEKLY_ICON)});
	}

	public void updateData(object[] param){
	}

	public void check(){
	}
	public void Progress (ArrayList args) {
		int slotID = (int)args[0];
		// This compares the incoming slot id with _slot_id, like the week icons event.
		if (_slot_id == slotID) {
			if ((bool)args [2]) {
				GMethod.tryJoinGameAreaActivity (_game_id, _slot_id);
			}
		}
	}
}

/*
 * Week-icons activity event that forwards server progress for n accumulation entries to the weekly
 * icon UI. The slot id is read from the rule data only for specific game ids and otherwise stays
 * -1. go downloads that slot, and Progress joins the game area when that slot is playing.
 */
using System.Collections;
using UnityEngine;

public class cs_activity_week_icons_event : cs_activity_base_event,cs_activity_interface {

	private int _game_id = 0;
	private int _slot_id = -1;

	private bool  _openUI = false;
	private int		_remainSec = 0;
	private int[]	_accuID;
	private int[]	_curCount;
	private int[]	_maxCount;
	private int[]	_getReward;

	public cs_activity_week_icons_event(cs_activity_data_xml data):base(data){
		_game_id = data.getRuleParam (0);
		// For any other game id, rule param 1 is not read.
		if (_game_id == 3 || _game_id == 7 
            ||_game_id == 10 || _game_id == 14 
            || _game_id == 13 || _game_id == 17) {
			_slot_id = data.getRuleParam (1);
		}
	}

	public void open(object[] param){
		_openUI = (bool)param [0];
		_remainSec = (int)param [1];
		// n is the entry count; each of the four arrays needs at least n elements.
		int	n = (int)param [2];
		_accuID = (int[])param [3];
		_curCount = (int[])param [4];
		_maxCount = (int[])param [5];
		_getReward = (int[])param [6];

		if (_openUI) {
			_openUI = false;

			ArrayList arg_list = new ArrayList ();
			arg_list.Add (((int)cs_activity_data.Type.WEEK_ICONS));
			arg_list.Add (getPage1DownloadName ());
			arg_list.Add (_game_id);
			arg_list.Add (_slot_id);
			arg_list.Add (_remainSec);
			arg_list.Add (n);
			// Flattens entries after six header items, four per entry: n = 2 gives 6 + 8 = 14
			// items.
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
		cs_main.getInstance.getCsAM.addDownloadFromWeb (_slot_id);
	}

	public void collect(object[] param){
	}

	public void collectComplete(object[] param){
		int id = (int)param [0];
		int val = (int)param [1];

		// Forwards the received item id and value with this event's type.
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_WEEK_ICONS_RECEIVED, new ArrayList(){((int)cs_activity_data.Type.WEEK_ICONS),id,val});
	}

	public void leave(){
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_WEEK_ICONS_CLOSE, new ArrayList(){((int)cs_activity_data.Type.WEEK_ICONS)});
	}

	public void updateData(object[] param){
	}

	public void check(){
	}

	public void Progress (ArrayList args) {
		int slotID = (int)args[0];
		bool isPlaying = (bool)args[2];
		if (_slot_id == slotID && isPlaying) {
			GMethod.tryJoinGameAreaActivity(_game_id, _slot_id);
		}
	}

}

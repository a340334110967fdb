/*
 * Scratch activity event that turns server data into UI notifications and a start request. open
 * stores the remaining time and accumulation counters and, when its flag is set, raises the
 * weekly-icon open notification. updateData raises the flag again when a counter reaches its
 * maximum, and check consumes that flag by sending one scratch start action. go queues the slot's
 * download, and Progress joins the game area when the matching slot is playing.
 */
using System.Collections;
using UnityEngine;

public class cs_activity_scratch_event : cs_activity_base_event, cs_activity_interface {

	public const int GAME_ID_INDEX  = 0;
	public const int SLOT_ID_INDEX  = 1;
	public const int START_HOUR_INDEX = 2;
	public const int START_MINUTE_INDEX = 3;

	private const int UI_SCRATCH_COLLECT = 1010;
	private const int UI_SCRATCH_COLLECT_COMPLETE = 1011;

	private int  _activity_game_id;
	private int  _activity_slot_id;
	private int _activity_start_hour;
	private int	_activity_start_minute;
	private bool cOpenUI;
	private int	dwRemainSec;
	private int[] wAccuCount;
	private int[] wMaxAccuCount;
	private int[] cIsGotReward;

	public cs_activity_scratch_event(cs_activity_data_xml data):base(data) {
		_activity_game_id = data.getRuleParam (GAME_ID_INDEX);
		_activity_slot_id = data.getRuleParam (SLOT_ID_INDEX);
		_activity_start_hour = data.getRuleParam (START_HOUR_INDEX);
		_activity_start_minute = data.getRuleParam (START_MINUTE_INDEX);
	}

	public void open(object[] param){

		// Only indices 0, 1, 4, 5 and 6 are read; 2 and 3 are skipped.
		cOpenUI = (bool)param [0];
		dwRemainSec = (int)param [1];
		wAccuCount = (int[])param [4];
		wMaxAccuCount = (int[])param [5];
		cIsGotReward = (int[])param [6];

		// Clearing the flag here keeps check from also sending a start request for the same open.
		if (cOpenUI) {
			cOpenUI = false;
			ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_WEEKLY_ICON_OPEN, new ArrayList(){((int)cs_activity_data.Type.SCRATCH),getPage1DownloadName(),getPage2DownloadName(),getPage3DownloadName(),dwRemainSec,wAccuCount,wMaxAccuCount,cIsGotReward,_activity_start_hour,_activity_start_minute});
		}
	}

	public void go(object[] param){
		cs_main.getInstance.getCsAM.addDownloadFromWeb (_activity_slot_id);
	}

	public void collect(object[] param){
		Debug.Log (param);
		Debug.Log (param [0] + " " + param [1]);
		ActivitySubject.Instance.SubjectNotify (UI_SCRATCH_COLLECT, new ArrayList(){((int)cs_activity_data.Type.SCRATCH),(int)param[0],(double[])param[1]});
	}

	public void collectComplete(object[] param){
		ActivitySubject.Instance.SubjectNotify (UI_SCRATCH_COLLECT_COMPLETE, new ArrayList(){((int)cs_activity_data.Type.SCRATCH),(int)param[0],(int)param[1]});
	}

	public void leave(){
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_WEEK_ICONS_CLOSE, new ArrayList(){((int)cs_activity_data.Type.SCRATCH)});
	}


	public void updateData(object[] param){
		int	idx = (int)param[0];
		int	newCount = (int)param[2];
		// idx is 1-based: idx 2 writes wAccuCount[1] and compares it with wMaxAccuCount[1]; only
		// an exact match sets the flag.
		wAccuCount [idx - 1] = newCount;
		if (wAccuCount [idx - 1] == wMaxAccuCount [idx - 1]) {
			cOpenUI = true;
		}
	}

	public void check(){
		if (cOpenUI == true) {
			cOpenUI = false;
			cs_net_sender.getInstance.sendClientAction (NetAction.C_SCRATCH_START, 0, 0);
		}
	}

	public void Progress (ArrayList args) {
		Debug.Log ("Progress");
		int slotID = (int)args [0];
		bool isPlaying = (bool)args [2];
		// Both conditions must hold; a matching slot that is not playing does nothing.
		if (_activity_slot_id == slotID && isPlaying) {
			GMethod.tryJoinGameAreaActivity(_activity_game_id, _activity_slot_id);
		}
	}
}

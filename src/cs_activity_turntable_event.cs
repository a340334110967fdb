/*
 * Turntable activity event holding eight awards from the rule params in config order, plus a
 * shuffled copy that gives the wheel order. open maps the server's chosen award value to its
 * position on the shuffled wheel, and collect reports that position. collectComplete reports
 * whether an award was granted, and leave resets the position to -1.
 */
using System.Collections;
using UnityEngine;

public class cs_activity_turntable_event : cs_activity_base_event,cs_activity_interface {

	public const int 	AWARD_NUMBER			= 8;
	public static readonly float[] AWARD_BONUS_ANGLE = new float[] {23, 67, 111, 156, 201, 246, 291, 337};

	private const int	UI_TURNTABLE_DISABLED	= 1023;

	private int[]		_award_list  	   		= new int[AWARD_NUMBER];
	private int[]		_turntable_list 		= new int[AWARD_NUMBER];

	private int			_get_award_index    	= -1;

	public cs_activity_turntable_event(cs_activity_data_xml data):base(data){
		for (int i = 0;i < AWARD_NUMBER; i++) {
			_award_list [i] = data.getRuleParam (i);
			_turntable_list [i] = _award_list [i];
		}
		// The shuffled copy fixes the wheel order for this instance; go sends both lists so the UI
		// can map wheel slots to awards.
		cs_random.RandomShuffleVectorInt (_turntable_list);
		
	}

	public void open(object[] param){
		
		bool bl = (bool)param [0];
		int serverIndex = (int)param [1];
		if (bl) {
			_get_award_index = -1;
			for (int i = 0;i < AWARD_NUMBER; i++) {
				// Matches by award value, not index; with duplicate values the last match wins.
				// Example: shuffled {30, 10, 20, …} with serverIndex 10 gives 1.
				if (_turntable_list [i] == serverIndex) {
					_get_award_index = i;
				}
			}
			if (_get_award_index == -1) {
				Debug.LogError ("沒有找到獎勵!!");
				// Falls back to the first slot so collect still reports a usable index.
				_get_award_index = 0;
			}

		} else {
			ActivitySubject.Instance.SubjectNotify (UI_TURNTABLE_DISABLED,new ArrayList(){((int)cs_activity_data.Type.TURNTABLE) });
		}
		
		// Sent in both branches, after the disabled notice when bl is false.
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TURNTABLE_OPEN, new ArrayList(){((int)cs_activity_data.Type.TURNTABLE),getPage1DownloadName(),getPage2DownloadName()});	
	}

	public void go(object[] param){
		
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TURNTABLE_UPDATE, new ArrayList(){((int)cs_activity_data.Type.TURNTABLE),_award_list,_turntable_list});
	}

	public void collect(object[] param){
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TURNTABLE_GET, new ArrayList(){((int)cs_activity_data.Type.TURNTABLE),_get_award_index});
	}

	public void collectComplete(object[] param){

		if ((int)param [0] == 1) {
			ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TURNTABLE_GET_AWARD, new ArrayList(){((int)cs_activity_data.Type.TURNTABLE),(int)param[1]});
		} else {
			ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TURNTABLE_NOT_GET_AWARD, new ArrayList(){((int)cs_activity_data.Type.TURNTABLE)});
		}
	}

	public void leave(){
		_get_award_index = -1;
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TURNTABLE_CLOSE, new ArrayList(){((int)cs_activity_data.Type.TURNTABLE)});
	}

	public void updateData(object[] param){}

	public void check(){
		
	}

}

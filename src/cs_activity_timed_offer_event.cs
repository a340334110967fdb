/*
 * Timed-offer activity event: open and leave raise the offer's open and close notifications, check
 * asks the lobby to refresh its package icon, and the other interface methods do nothing.
 */
using System.Collections;
using UnityEngine;

public class cs_activity_timed_offer_event : cs_activity_base_event,cs_activity_interface{
	

	public cs_activity_timed_offer_event(cs_activity_data_xml data):base(data){
	}

	public void open(object[] param){
        // Passes the type id first, then the three page download names.
        ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TIMED_OFFER_OPEN, new ArrayList(){((int)cs_activity_data.Type.TIMED_OFFER),getPage1DownloadName(),getPage2DownloadName(),getPage3DownloadName()});
	}

	public void go(object[] param){}

	public void collect(object[] param){}

	public void collectComplete(object[] param){}

	public void leave(){
		ActivitySubject.Instance.SubjectNotify (ActivitySubject.UI_TIMED_OFFER_CLOSE, new ArrayList(){((int)cs_activity_data.Type.TIMED_OFFER)});
	}

	public void updateData(object[] param){}

	public void check(){
		LobbyTableSubject.Instance.SubjectNotify (LobbyTableSubject.UPDATE_PACKAGE_ICON, new ArrayList());
	}

	public void Progress (ArrayList args) {}
}

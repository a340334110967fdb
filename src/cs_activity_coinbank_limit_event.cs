/*
 * Coin bank limit activity: open, collectComplete and leave each post an ActivitySubject
 * notification whose first item is interface index 5, using event codes 1024, 1025 and 1026. The
 * other interface methods do nothing.
 */
using UnityEngine;
using System.Collections;

public class cs_activity_coinbank_limit_event : cs_activity_base_event, cs_activity_interface
{	
	public cs_activity_coinbank_limit_event( cs_activity_data_xml data ) : base(data)
	{
	}
	
	public void open( object[] param )
	{
		if(GameConfig.DEBUG) UnityEngine.Debug.Log("cs_activity_coinbank_limit_event open");
		
		// open also passes the first page image name built by the base class, so listeners receive
		// both the interface index and the file to show.
		ActivitySubject.Instance.SubjectNotify( 1024, new System.Collections.ArrayList() { (int)cs_activity_manager.INTERFACE_COINBANK_LIM, base.getPage1DownloadName() });
	}
	public void go( object[] param )
	{
	}
	public void collect( object[] param )
	{
	}
	public void collectComplete( object[] param )
	{
		System.Collections.ArrayList notify_data;
		notify_data = new System.Collections.ArrayList() { (int)cs_activity_manager.INTERFACE_COINBANK_LIM };
		ActivitySubject.Instance.SubjectNotify( 1025, notify_data );
	}
	public void leave()
	{
		System.Collections.ArrayList notify_data;
		notify_data = new System.Collections.ArrayList() { (int)cs_activity_manager.INTERFACE_COINBANK_LIM };
		ActivitySubject.Instance.SubjectNotify( 1026, notify_data );
	}
	public void updateData( object[] param )
	{
	}
	public void check()
	{
	}
	public void Progress(System.Collections.ArrayList args)
	{
	}

}

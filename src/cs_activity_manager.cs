/*
 * Holds activity events in four slots: turntable, timed offer, coin bank limit, and one general
 * slot shared by poke, scratch and weekly icon. addActivity builds each event from its data
 * record, and init empties the slots. Each forwarding method does nothing when its slot is empty,
 * so calls made before addActivity or after init have no effect.
 */
using UnityEngine;
using System;
using System.Collections;
using TcpNet;

public class cs_activity_manager 
{
	//預留介面
	public const int INTERFACE_TURNTABLE = 0;
	public const int INTERFACE_POKE = 1;
	public const int INTERFACE_SCRATCH = 2;
	public const int INTERFACE_TIMED_OFFER = 3;
	public const int INTERFACE_WEEKLY_ICON = 4;
	public const int INTERFACE_COINBANK_LIM = 5;
	public const int INTERFACE_NUM_MAX = 6;

	public const int ACTIVITY_STATE_OFF = 0;
	public const int ACTIVITY_STATE_ON = 1;

	public const string ATLAS_NAME_SCRATCH = "_scratch_";
	public const string ATLAS_NAME_WEEKLY_ICON = "_weekicon_";
	
	private cs_activity_interface _iActivityTurntableManager = null;
	private cs_activity_interface _iActivityTimedOfferManager = null;
	private cs_activity_interface _iActivityCoinbankLimManager = null;
	private cs_activity_interface _iActivityManager = null;
	
	private cs_activity_data_xml _activityData = null;
	private cs_activity_data_xml _activityTurntableData = null;
	private cs_activity_data_xml _activityTimedOfferData = null;
	private cs_activity_data_xml _activityCoinbankLimData = null;
	
	private int activityID = 0;
	private int activityTurntableID = 0;
	private int activityTimedOfferID = 0;
	private int activityCoinbankLimID = 0;
	
	/// <summary>
	/// Icon names are kept per slot and read through the Get...Icon properties; they start as empty
	/// strings.
	/// </summary>
	private string lobbyIcon = string.Empty;
	private string turntableIcon = string.Empty;
	private string timedOfferIcon = string.Empty;
	private string coinBankLimIcon = string.Empty;
	
	public cs_activity_interface GetiActivityTurntableManager{ get { return _iActivityTurntableManager; } }
	public cs_activity_interface GetiActivityTimedOfferManager{ get { return _iActivityTimedOfferManager; } }
	public cs_activity_interface GetiActivityCoinbankLimManager{ get { return _iActivityCoinbankLimManager; } }
	public cs_activity_interface GetiActivityManager{ get { return _iActivityManager; } }
	
	public cs_activity_data_xml GetActiviteData{ get { return _activityData; } }
	public cs_activity_data_xml GetActiviteTurntalbeData{ get { return _activityTurntableData; } }
	public cs_activity_data_xml GetTimedOfferData{ get { return _activityTimedOfferData; } }
	public cs_activity_data_xml GetCoinbankLimData{ get { return _activityCoinbankLimData; } }
	
	public int GetActiviteID{ get { return activityID; } }
	public int GetActivityTurntableID{ get { return activityTurntableID; } }
	public int GetActivityTimedOfferID{ get { return activityTimedOfferID; } }
	public int GetActivityCoinbankLimID{ get { return activityCoinbankLimID; } }
	
	public string GetActiviteIcon{ get { return lobbyIcon; } }
	public string GetActivityTurntableIcon{ get { return turntableIcon; } }
	public string GetActivityTimedOfferIcon{ get { return timedOfferIcon; } }
	public string GetActivityCoinBankLimIcon{ get { return coinBankLimIcon; } }

	//----------------------------------
	public void init()
	{
		_iActivityTurntableManager = null;
		_iActivityCoinbankLimManager = null;
		_iActivityTimedOfferManager = null;
		_iActivityManager = null;
		_activityTurntableData = null;
		_activityTimedOfferData = null;
		_activityCoinbankLimData = null;
		_activityData = null;
		activityTurntableID = 0;
		activityTimedOfferID = 0;
		activityCoinbankLimID = 0;
		activityID = 0;
	}
	
	public void addActivity( int id, cs_activity_data_xml data )
	{
		// A record in the off state is ignored entirely, and any event already in that slot stays
		// in place.
		if( data.getState == ACTIVITY_STATE_OFF )
			return;
		
		// Ids outside 0 to 5 match no case and are ignored. Poke, scratch and weekly icon write
		// the same fields, so only the later of two such calls is kept; adding 1 then 4 leaves a
		// weekly icon event with activityID 4.
		switch(id)
		{
		case INTERFACE_TURNTABLE://0:
		{
			activityTurntableID = id;
			_activityTurntableData = data;
			_iActivityTurntableManager = new cs_activity_turntable_event( data );
			turntableIcon = data.getLobbyIcon;
		}
		break;
		case INTERFACE_POKE://1:
		{
			activityID = id;
			_activityData = data;
			_iActivityManager = new cs_activity_poke_event( data );
			lobbyIcon = data.getLobbyIcon;
		}
		break;
		case INTERFACE_SCRATCH://2:
		{
			activityID = id;
			_activityData = data;
			_iActivityManager = new cs_activity_scratch_event( data );
			lobbyIcon = data.getLobbyIcon;
		}
		break;
		case INTERFACE_TIMED_OFFER:
		{
			activityTimedOfferID = id;
			_activityTimedOfferData = data;
			_iActivityTimedOfferManager = new cs_activity_timed_offer_event( data );
			timedOfferIcon = data.getLobbyIcon;
		}
		break;
		case INTERFACE_WEEKLY_ICON://4:
		{
			activityID = id;
			_activityData = data;
			_iActivityManager = new cs_activity_week_icons_event( data );
			lobbyIcon = data.getLobbyIcon;
		}
		break;
		case INTERFACE_COINBANK_LIM:
		{
			activityCoinbankLimID = id;
			_activityCoinbankLimData = data;
			_iActivityCoinbankLimManager = new cs_activity_coinbank_limit_event( data );
			coinBankLimIcon = data.getLobbyIcon;
		}
		break;
		}
	}
	
	public bool isActivityTime(){ if( _iActivityManager == null ) return false; return true; }
	public bool isActivityTurntableTime(){ if( _iActivityTurntableManager == null ) return false; return true; }

	/// <summary>
	/// This tests the data record rather than the event object; addActivity sets both together and
	/// init clears both, so either test gives the same answer.
	/// </summary>
	public bool isActivityTimedOfferTime(){ if( _activityTimedOfferData == null ) return false; return true; }
	
	public bool isActivityCoinBankLimTime(){ if( _iActivityCoinbankLimManager == null ) return false; return true; }



	/// <summary>
	/// Each wrapper below targets one slot and skips the call when that slot is empty.
	/// </summary>
	public void openActivity(object[] param = null){ if( _iActivityManager != null ) _iActivityManager.open(param); }
	public void openActivityTurntable(object[] param = null){ if( _iActivityTurntableManager != null ) _iActivityTurntableManager.open(param); }
	public void openActivityTimedOffer(object[] param = null){ if( _iActivityTimedOfferManager != null ) _iActivityTimedOfferManager.open(param); }
	public void openActivityCoinBankLim(object[] param = null){ if( _iActivityCoinbankLimManager != null ) _iActivityCoinbankLimManager.open(param); }

	public void goActivity(object[] param = null){ if( _iActivityManager != null ) _iActivityManager.go(param); }
	public void goActivityTurntable(object[] param = null){ if( _iActivityTurntableManager != null ) _iActivityTurntableManager.go(param); }
	public void goActivityTimedOffer(object[] param = null){ if( _iActivityTimedOfferManager != null ) _iActivityTimedOfferManager.go(param); }
	public void goActivityCoinBankLim(object[] param = null){ if( _iActivityCoinbankLimManager != null ) _iActivityCoinbankLimManager.go(param); }

	public void collectActivity(object[] param = null){ if( _iActivityManager != null ) _iActivityManager.collect(param); }
	public void collectActivityTurntable(object[] param = null){ if( _iActivityTurntableManager != null ) _iActivityTurntableManager.collect(param); }


	public void collectCompleteActivity(object[] param = null){ if( _iActivityManager != null ) _iActivityManager.collectComplete(param); }
	public void collectCompletActivityTurntable(object[] param = null){ if( _iActivityTurntableManager != null ) _iActivityTurntableManager.collectComplete(param); }

	public void collectCompletActivityCoinbankLim(object[] param = null){ if( _iActivityCoinbankLimManager != null ) _iActivityCoinbankLimManager.collectComplete(param); }



	/// <summary>
	/// closeActivity takes no parameter; the slot-specific close wrappers accept one, but leave()
	/// receives nothing.
	/// </summary>
	public void closeActivity(){ if( _iActivityManager != null ) _iActivityManager.leave(); }
	public void closeActivityTurntable(object[] param = null){ if( _iActivityTurntableManager != null ) _iActivityTurntableManager.leave(); }
	public void closeActivityTimedOffer(object[] param = null){ if( _iActivityTimedOfferManager != null ) _iActivityTimedOfferManager.leave(); }
	public void closeActivityCoinBankLim(object[] param = null){ if( _iActivityCoinbankLimManager != null ) _iActivityCoinbankLimManager.leave(); }
	
	public void updateData(object[] param = null){ if( _iActivityManager != null ) _iActivityManager.updateData(param); }
	public void check(){ if( _iActivityManager != null ) _iActivityManager.check(); }
	public void checkActivityTimedOffer(){ if( _iActivityTimedOfferManager != null ) _iActivityTimedOfferManager.check(); }

	public void Progress(System.Collections.ArrayList args)
	{
		// Dispatch is by activityID, which only addActivity sets, to 1, 2 or 4. After init it is
		// 0, which lands in the turntable case and does nothing.
		switch( activityID )
		{
		case INTERFACE_TURNTABLE:
		// Poke and timed offer fall through to do nothing. The timed offer id never reaches
		// activityID anyway, because addActivity stores it in activityTimedOfferID.
		case INTERFACE_POKE:
		case INTERFACE_TIMED_OFFER:
			break;
		case INTERFACE_SCRATCH:
			// The cast relies on addActivity setting activityID and the general slot together, so
			// id 2 is always paired with a cs_activity_scratch_event.
			if( _iActivityManager != null )
				((cs_activity_scratch_event)_iActivityManager).Progress(args);
			break;
		case INTERFACE_WEEKLY_ICON:
			if( _iActivityManager != null )
				((cs_activity_week_icons_event)_iActivityManager).Progress(args);
			break;
		}
	}
	
	/// <summary>
	/// The body is empty, so a download failure reported here triggers no action.
	/// </summary>
	public void DownloadFailed()
	{
	}
}

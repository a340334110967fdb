/*
 * Base class for activity events. The constructor copies the id, state, lobby icon and three page
 * names out of a cs_activity_data_xml, which are then exposed read-only. Helper methods build
 * image file names for subclasses.
 */
using UnityEngine;
using TcpNet;

public class cs_activity_base_event
{
	protected int _id;
	protected int _state;
	protected string _lobby_icon;
	protected string _page_name1;
	protected string _page_name2;
	protected string _page_name3;

	public cs_activity_base_event( cs_activity_data_xml data )
	{	
		_id = data.getID;
		_state = data.getState;
		_lobby_icon = data.getLobbyIcon;
		_page_name1 = data.getPageName1;
		_page_name2 = data.getPageName2;
		_page_name3 = data.getPageName3;
	}
	
	public int getID
	{
		get{
			return _id;
		}
	}
	
	public int getState
	{
		get{
			return _state;
		}
	}
	
	public string getLobbyIcon
	{
		get{
			return _lobby_icon;
		}
	}
	
	public string getPageName1
	{
		get{
			return _page_name1;
		}
	}
	
	public string getPageName2
	{
		get{
			return _page_name2;
		}
	}
	
	public string getPageName3
	{
		get{
			return _page_name3;
		}
	}
	
	protected string getPage1DownloadName()
	{
		int ver = cs_xml_data.getInstance.getVer("activity.xml");
		// Produces name_language.jpg with the activity.xml version as a query value; for example,
		// page "spin", language "en" and version 3 give "spin_en.jpg?v=3". The string therefore
		// changes whenever the version does.
		return string.Format("{0}_{1}.jpg?v={2}", _page_name1, GMethod.getLanguageFileNameWithSpecialCase(), ver);
	}
	
	protected string getPage2DownloadName()
	{
		int ver = cs_xml_data.getInstance.getVer("activity.xml");
		return string.Format("{0}_{1}.jpg?v={2}", _page_name2, GMethod.getLanguageFileNameWithSpecialCase(), ver);
	}
	
	protected string getPage3DownloadName()
	{
		int ver = cs_xml_data.getInstance.getVer("activity.xml");
		return string.Format("{0}_{1}.jpg?v={2}", _page_name3, GMethod.getLanguageFileNameWithSpecialCase(), ver);
	}
}

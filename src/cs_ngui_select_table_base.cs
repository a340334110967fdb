/*
 * Builds a lobby or slot-table selection screen and handles paging through it. initPage or
 * initOnePage first fills _page_data with page containers, and setGameIcon returns null for any
 * page not in that list. initTable or initLobbyTable then sorts the opened ids into _all_bet_id or
 * _all_sort_id, creates one icon prefab per position, and registers each button in _btn_game or
 * _btn_lobby for the download, cache and title code to look up later. SwitchPages, refreshTable
 * and HOTweenComplete move between pages by tweening page objects between x = -1280, 0 and 1280,
 * and controlFreshTableBtn hides whichever arrow has no page beyond it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_ngui_select_table_base:cs_ngui_base{
	
	/// <summary>
	/// Arrow buttons that controlFreshTableBtn moves; both need a TweenPosition component, and the
	/// right one also needs the UIPlaySound that PlayButtonSound reads.
	/// </summary>
	protected GameObject _btn_right;
	protected GameObject _btn_left;

	/// <summary>
	/// Exclusive upper bound: the last valid page index is _maxPage - 1, while _minPage is an
	/// inclusive lower bound; CheckTheSwitchPages clamps into this range.
	/// </summary>
	protected int _maxPage;
	protected int _minPage;

	protected int _xmlCount;

	/// <summary>
	/// Loop bound for initTable and initLobbyTable; it may exceed the number of sorted ids, and
	/// then placeholder ids fill the remaining positions.
	/// </summary>
	protected int _maxCount; //大廳總共幾台
	protected int _numInPage; //一個panel有幾台

	/// <summary>
	/// Page currently centred on screen; refreshTable sets it to _next_pageID as soon as the tween
	/// starts.
	/// </summary>
	protected int _cur_pageID;
	/// <summary>
	/// Page being moved to; SwitchPages steps it by one before clamping.
	/// </summary>
	protected int _next_pageID;
	/// <summary>
	/// Used only in speed-drag mode: HOTweenComplete keeps stepping toward it one page at a time
	/// until _cur_pageID equals it.
	/// </summary>
	protected int _target_pageID; //目標panel ID
	protected int _initPageID;

	/// <summary>
	/// 0 restores and saves cs_player_self_data.TablePage, 2 uses TableVipPage, and any other value
	/// starts at page 0 without saving.
	/// </summary>
	protected int _curTable;	//目前是哪個Table

	/// <summary>
	/// Sentinel id for the VIP room entry; setGameIcon builds its prefab but returns null, so it
	/// never gets a _btn_game entry.
	/// </summary>
	protected int VIPROOM_SPACE = 999999;
	
	/// <summary>
	/// False while a page tween runs; set back to true when the tween sequence ends or when
	/// SwitchPages refuses a move.
	/// </summary>
	protected bool _PageTweenIsComplete = true;
	
	/// <summary>
	/// Ordered bet ids; an index into this list is what downloadBundle receives.
	/// </summary>
	protected List<int> _all_bet_id = new List<int>();
	/// <summary>
	/// Ascending sort ids for the lobby; downloadBundle2 indexes into it.
	/// </summary>
	protected List<int> _all_sort_id = new List<int>();

	/// <summary>
	/// Page containers, where the list index is the page number used by setGameIcon and
	/// refreshTable.
	/// </summary>
	protected List<GameObject> _page_data = new List<GameObject>();
	/// <summary>
	/// Keyed by bet id, or by the open-machine id for non-slot games.
	/// </summary>
	protected Dictionary<int, cs_table_info> _btn_game = new Dictionary<int, cs_table_info>();
	/// <summary>
	/// Keyed by sort id; entries whose lobby data has exc param -1 are stored with a null value.
	/// Dictionary.Add throws on a repeated key, so every orderID in a run must be distinct.
	/// </summary>
	protected Dictionary<int, cs_table_info> _btn_lobby = new Dictionary<int, cs_table_info>();


	/// <summary>
	/// Counts start at zero, so a subclass must set _maxPage, _maxCount and the paging bounds
	/// before calling the init methods.
	/// </summary>
	public cs_ngui_select_table_base():base(false,false,null)
	{
		_numInPage = 0;
		
		_xmlCount = 0;
		
		_maxPage = 0;
		_maxCount = 0;
		
		_initPageID = 0;
		
		_curTable = 0;
	}
	
	//-------------

	public List<int> all_bet_id
	{
		get
		{
			return _all_bet_id;
		}
	}
	public List<int> all_sort_id
	{
		get
		{
			return _all_sort_id;
		}
	}

	public Dictionary<int, cs_table_info> btn_game
	{
		get
		{
			return _btn_game;
		}
	}

	public Dictionary<int, cs_table_info> btn_lobby
	{
		get
		{
			return _btn_lobby;
		}
	}
	
	/// <summary>
	/// Page i is reused if _panelGameObj already has a direct child named panel_page_i; otherwise
	/// an empty object is created. Pages are appended in order, so _page_data[i] is page i, and
	/// initFreshTable later parses i back out of the name.
	/// </summary>
	protected void initPage()
	{
		// With _maxPage 0 the loop below adds nothing and only this error is logged.
		if(_maxPage == 0)
		{
			Debug.LogError("_maxPage = 0!");
		}
		
		for(int i=0; i < _maxPage; i++)
		{
			GameObject page;
			
			if(_panelGameObj.transform.Find(string.Format("panel_page_{0}",i)) != null)
			{
				page = bindGameObject(string.Format("panel_page_{0}",i));
			}
			else
			{
				page = new GameObject(string.Format("panel_page_{0}", i));
				
				page.transform.parent = _panelGameObj.transform;
				page.transform.localScale = Vector3.one;
			}

			_page_data.Add(page);
		}
	}
	
	/// <summary>
	/// Single-container mode: the scroll-view grid becomes page 0. This matches the
	/// obj_scroll_view/grid/... paths that setGameIcon binds.
	/// </summary>
	protected void initOnePage()
	{
		GameObject grid_1 = bindGameObject("obj_scroll_view/grid");
		grid_1.transform.localScale = Vector3.one;
		
		_page_data.Add(grid_1);
	}

	/// <summary>
	/// Walks every position up to _maxCount. Each position goes from sort id to bet id to lobby
	/// data, then to one of four branches: a null entry, a slot icon, another game's icon, or a
	/// house icon. checkReadyWebDownload runs once all buttons exist, so downloads that are already
	/// queued show their state.
	/// </summary>
	virtual protected void initLobbyTable(List<int> xmlOpenList)
	{
		SortId(xmlOpenList);
		
		for(int i=0; i<_maxCount; i++)
		{
			// Positions beyond the sorted list use sort id 0.
			int orderID = 0;
			if(i < _all_sort_id.Count)
			{
				orderID = _all_sort_id[i];
			}
			
			int betID =  cs_xml_data.getInstance.SortIDgetID(orderID);

			cs_lobby_data_xml xml_data = null;
			
			xml_data = cs_xml_data.getInstance.getLobbyData(betID);
			
			
			string type 	   = xml_data.getType;
			string theme 	   = xml_data.getTheme;
			string top_label   = xml_data.getTop_label;
			
			cs_table_info move_btn;
			
			// No button is built, but the null still goes into _btn_lobby at the end of the loop.
			if(xml_data.getExc_param==-1)
			{
				move_btn = null;
				//需要判斷開櫃數，要跟開櫃數對應，這樣才能不留白
			}
			else if(type == "game")
			{

				if(theme == "slot")
				{
					int slot_id = xml_data.getSlot_id;
					cs_slots_data_xml slot_xml = null;
					slot_xml = (cs_slots_data_xml)cs_xml_data.getInstance.getSlotData(slot_id);
					// The slot's bet id, not the lobby betID, becomes the _btn_game key.
					int bet_id = slot_xml.getBet;

					move_btn = setGameIcon(0, bet_id, 0, 0,string.Empty);
					// A null icon means page 0 is missing; continue also skips the _btn_lobby
					// entry.
					if(move_btn == null)
						continue;

					_btn_game.Add(bet_id, move_btn);

					int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
								
					move_btn.setTopLabel(2);
					move_btn.checkDownloadAndUnlocked(level, false);
					
					if(bet_id < 9900)
					{
						if(checkCacheData(bet_id, false))
						{
							move_btn.setProgress(100, true);
						}
					}
				}
				else
				{
					int slot_id = -1;
					string bg_name = string.Empty;

					// Every open machine is checked and the last name match wins. With no match,
					// slot_id stays -1, bg_name stays empty and the icon is named game_-1.
					for(int k = 0; k <= DefOtherGame.OPEN_MACHINE.Count - 1; k++)
					{
						if(xml_data.getTheme == DefOtherGame.OTHER_GAME_NAME[DefOtherGame.OPEN_MACHINE[k]])
						{
							slot_id = DefOtherGame.OPEN_MACHINE[k];
							bg_name = DefOtherGame.OTHER_GAME_NAME[slot_id];
						}
					}

					move_btn = setGameIcon(0, slot_id, 0, 0,bg_name);
					if(move_btn == null)
						continue;

					
					
					_btn_game.Add(slot_id, move_btn);
					
					// The 40000 entry gets an extra UILabel child scaled 2x, borrowing the font of
					// the icon's download label, and its button is disabled.
					if(slot_id == 40000)
					{
						GameObject highlight_get_title = new GameObject("text");

						UILabel newUILabel = move_btn.root.transform.Find("button_download/Label").GetComponent<UILabel>();

						highlight_get_title.transform.parent = move_btn.root.transform;
						highlight_get_title.transform.localPosition = new Vector3(70.0F, 70.0F, 0.0F);
						highlight_get_title.transform.localScale = new Vector3(2.0F, 2.0F, 1.0F);
						highlight_get_title.layer = 30;
						
						UILabel new_label = highlight_get_title.AddComponent<UILabel>();

						new_label.depth = 3;
						new_label.bitmapFont = newUILabel.bitmapFont;
						new_label.color = Color.green;

						move_btn.root.SetActive(true);
						
						_btn_game[40000].getBtn.GetComponent<UIButton>().isEnabled = false;
					}

					if(slot_id != 70000) // for 首頁 Scratch
					{
						move_btn.setTopLabel(2);
						
						{				
							int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;
							
							move_btn.checkDownloadAndUnlockedOther(level);
						}
						

						move_btn.root.SetActive(true);

						if(checkCacheData(slot_id, false))
						{
							move_btn.setProgress(100, true);
						}

						
					}
					
					//// for 首頁 Scratch .. 需要做出開關鍵
					else
					{
						// The scratch entry skips the level and cache checks; whether it is
						// enabled depends only on scratchOpenCount.
						if(cs_xml_data.getInstance.scratchOpenCount() > 0)
							_btn_game[70000].getBtn.GetComponent<UIButton>().isEnabled = true;
						else
							_btn_game[70000].getBtn.GetComponent<UIButton>().isEnabled = false;
					}
					
					//add battery level 10 btn disable
					if(slot_id == 60000)
					{
						// Runs after the steps above, so the 60000 button ends up disabled
						// whatever checkDownloadAndUnlockedOther set.
						_btn_game[60000].getBtn.GetComponent<UIButton>().isEnabled = false;
					}



				}//end else not is cs_slots_data_xml
				
				// Stored as 1 or 2 rather than shown now; setGameBtnVisible reads lobby_top_label
				// to choose setGameTitle type 0 or 1.
				if(top_label == "active")
				{
					move_btn.lobby_top_label = 1;
				}
				else if(top_label == "new")
				{
					move_btn.lobby_top_label = 2;
				}
			}
			else
			{
				// Two-row grid using integer division: i=0 gives (-340, 90), i=1 gives (-340,
				// -160), i=2 gives (0, 90) and i=3 gives (0, -160).
				move_btn = setGameHouseIcon(0, betID,
				                            -340+i/2*340,
				                            i%2 < 1 ? 90 : -160);

				if(move_btn == null)
					continue;

				// House icons map active to label 0 and new to label 1 directly, unlike the game
				// branch.
				if(top_label == "active")
				{
					move_btn.setTopLabel(0);
				}
				else if(top_label == "new")
				{
					move_btn.setTopLabel(1);
				}
			}
			
			_btn_lobby.Add(orderID, move_btn);
		}

		checkReadyWebDownload();
	}

	/// <summary>
	/// Appends one sort id per opened id and then sorts ascending. The list is not cleared first,
	/// so a second call duplicates entries.
	/// </summary>
	virtual protected void SortId(List<int> xmlOpenList)
	{
		{
			int numSlots = xmlOpenList.Count;
			for(int i = 0; i < numSlots; ++i)
			{
				int slot_id = xmlOpenList[i];
				cs_lobby_data_xml xml_data = null;

				xml_data = cs_xml_data.getInstance.getLobbyData(slot_id);

				int order = xml_data.getSort_id;
				
				if(order == -1)
				{
					Debug.LogError("找不到該BetID,搜尋的slot_id是 " + slot_id);
					// A missing sort id still gets a key derived from the slot, e.g. slot 12
					// becomes 9912.
					order = 9900 + slot_id;
				}
				
				_all_sort_id.Add(order);
			}
		}
		
		_all_sort_id.Sort();
	}

	
	/// <summary>
	/// Same flow as initLobbyTable for a plain slot table: SortedBetId fills _all_bet_id, and each
	/// position gets an icon registered in _btn_game, then lock, download and cache state are set.
	/// </summary>
	virtual protected void initTable(List<int> xmlOpenList)
	{
		cs_slots_event_data_lv_limit eventData = cs_main.getInstance.SlotEventData;
		
		SortedBetId(xmlOpenList,eventData);
		
		for(int i=0; i<_maxCount; i++)
		{
			// Placeholder id for positions past the sorted list; it is at least
			// UNKNOWN_NUMBER_PREFIX, so the cache check below skips it.
			int betID = DefSlotID.UNKNOWN_NUMBER_PREFIX+i;
			if(i < _all_bet_id.Count)
			{
				betID = _all_bet_id[i];
			}

			cs_table_info slot_btn = setGameIcon(0, betID, 0, 0,string.Empty);
			
			// VIPROOM_SPACE and missing pages return null, so neither gets a _btn_game key.
			if(slot_btn == null)			
				continue;

			_btn_game.Add(betID, slot_btn);

			int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;		
			
			slot_btn.setTopLabel(2);
			slot_btn.checkDownloadAndUnlocked(level, false);
			
			//如果有cache data
			if(betID < DefSlotID.UNKNOWN_NUMBER_PREFIX)
			{
				if(checkCacheData(betID, false))
				{
					slot_btn.setProgress(100, true);
				}
			}
			
		}

		checkReadyWebDownload();
	}

	/// <summary>
	/// Collects each opened slot's order, sorts the orders, maps them back to bet ids, and keeps
	/// only ids below 200. It then rearranges the front of _all_bet_id for an active level-limit
	/// event and the VIP room sentinel.
	/// </summary>
	virtual protected void SortedBetId(List<int> xmlOpenList, cs_slots_event_data_lv_limit slotEventLvLimit=null)
	{
		List<int> sortList = new List<int>();
		
		{
			int numSlots = xmlOpenList.Count;
			for(int i = 0; i < numSlots; ++i)
			{
				int slot_id = xmlOpenList[i];

				int order = cs_xml_data.getInstance.getOrder(slot_id);
				
				if(order == -1)
				{
					Debug.LogError("找不到該order,搜尋的slot_id是 " + slot_id);
					// Fallback order keeps unknown slots in the list with a distinct value, prefix
					// plus slot id.
					order = DefSlotID.UNKNOWN_NUMBER_PREFIX + slot_id;
				}
				
				sortList.Add(order);
			}
		}
		
		sortList.Sort();
		
		{
			int numBetID = sortList.Count;
			for(int i = 0; i < numBetID; ++i)
			{
				int bet_id = cs_xml_data.getInstance.getBetIDByOrder(sortList[i]);
				if(bet_id < 200) //IOS 的24個才不會被過濾
				{
					_all_bet_id.Add(bet_id);
				}
			}
		}
		
		sortList = null;
		
		// Only an event with a nonzero bet id that passed the below-200 filter is handled here.
		if((slotEventLvLimit != null) && (slotEventLvLimit.nBetID != 0) && (slotEventLvLimit.nBetID < 200))
		{
			// If the event's theme is a VIP slot and VIP slots are open, only the VIP sentinel
			// goes to the front; the event bet keeps its sorted position.
			int counter = cs_xml_data.getInstance.isVipSlot((int)slotEventLvLimit.dwThemeID);
			if((counter>0) && GameConfig.VIPSLOTS_OPEN )
			{
				_all_bet_id.Insert(0, VIPROOM_SPACE);
			}
			else
			{
				//百搜大家樂機台高於 10009 所以不能用10009判斷有幾台VIP機台
				if(_all_bet_id.Remove((int)slotEventLvLimit.nBetID)==false)
				{
					Debug.LogError("_all_bet_id找不到該BetID, 搜尋的slot_id是 " + slotEventLvLimit.dwThemeID);
					if(GameConfig.VIPSLOTS_OPEN)
						_all_bet_id.Insert(0, VIPROOM_SPACE);
				}
				else
				{
					// The event bet is moved to the front and the VIP sentinel follows it. For
					// example, [3, 5, 7] with event bet 5 becomes [5, 3, 7] and then [5,
					// VIPROOM_SPACE, 3, 7].
					_all_bet_id.Insert(0, (int)slotEventLvLimit.nBetID);
					if(GameConfig.VIPSLOTS_OPEN)
						_all_bet_id.Insert(1, VIPROOM_SPACE);
				}
			}
		}
		else if(GameConfig.VIPSLOTS_OPEN)
		{
			// Without a usable event, the VIP sentinel is simply placed first when VIP slots are
			// open.
			_all_bet_id.Insert(0, VIPROOM_SPACE);
		}
	}
	
	
	/// <summary>
	/// Instantiates the icon prefab under _page_data[page] at (x, y) and names it
	/// game_&lt;bet_id&gt;, or game_&lt;iconName&gt; for other games. Its children are then bound
	/// by a path built from that name, so names must be unique under the grid. The format uses only
	/// {1}, so page does not affect the path.
	/// </summary>
	protected cs_table_info setGameIcon(int page, int bet_id, int x, int y,string iconName = "")
	{
		// Callers treat null as skip this position.
		if(page >= _page_data.Count)
		{
			Debug.LogError("不存在page: " + page + ",  betID = " + bet_id + ",  slotID = " + cs_xml_data.getInstance.getBetID(bet_id));
			return null;
		}
		
		GameObject icon_root;
		
		if(bet_id == VIPROOM_SPACE)
		{
			GameObject icon_root_prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/button_vipLobby", typeof(GameObject)) as GameObject;
			icon_root = GameObject.Instantiate(icon_root_prefab) as GameObject;
			setVipRoomTitle(icon_root);
		}
		else
		{
			GameObject icon_root_prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/game_", typeof(GameObject)) as GameObject;
			icon_root = GameObject.Instantiate(icon_root_prefab) as GameObject;

			//add scratch title
			if(bet_id == 70000)
				setScratchIconTitle(icon_root);
		}


		icon_root.transform.parent = _page_data[page].transform;
		icon_root.transform.localPosition = new Vector3(x, y, 0);
		icon_root.transform.localScale = Vector3.one;
		icon_root.name = "game_" + bet_id.ToString();
		
		//is real online game icon
		if(iconName != string.Empty)
			icon_root.name = "game_" + iconName;
		
		if(bet_id == VIPROOM_SPACE)
		{
			return null;
		}
		
		
		GameObject gameButton 	    = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_table", 	 page, icon_root.name));
		GameObject downloadButton   = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_download", page, icon_root.name));
		UILabel downloadPercentText = bindLabel(     string.Format("obj_scroll_view/grid/{1}/button_download/Label", page, icon_root.name));
		GameObject lockSignlSprite  = bindGameObject(string.Format("obj_scroll_view/grid/{1}/Sprite_lock", page, icon_root.name));
		GameObject unlockInfo 		= bindGameObject(string.Format("obj_scroll_view/grid/{1}/unlock_obj", 	 page, icon_root.name));
		
		cs_table_info btn = new cs_table_info();
		
		btn.setBackgroundAtlas(bet_id);
		
		// A non-empty iconName marks a non-slot game: the button is initialised by name with
		// slot_level fixed at 1, and otherwise it is initialised by bet id.
		if(iconName != string.Empty)
		{
			btn.init(iconName, icon_root, gameButton, downloadButton, downloadPercentText, lockSignlSprite, unlockInfo);
			
			btn.slot_level = 1;
		}
		else
		{
			btn.init(bet_id, icon_root, gameButton, downloadButton, downloadPercentText, lockSignlSprite, unlockInfo);
		}
		
		return btn;
	}

	/// <summary>
	/// Lobby house icon: the lobby data's theme names the object button_&lt;theme&gt; and picks its
	/// title sprite name. For example, theme abc gives title_abc, and viproom gives viproom_icon.
	/// </summary>
	protected cs_table_info setGameHouseIcon(int page, int id, int x, int y, string iconName = "")
	{

		if(page >= _page_data.Count)
		{
			Debug.LogError("不存在page: " + page + ",  betID = " + id + ",  slotID = " + cs_xml_data.getInstance.getBetID(id));
			return null;
		}

		cs_lobby_data_xml xml_data = null;
		
		xml_data = cs_xml_data.getInstance.getLobbyData(id);

		string theme = xml_data.getTheme;	

		GameObject icon_prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/lobby_button", typeof(GameObject)) as GameObject;
		GameObject icon;
		icon = (GameObject)GameObject.Instantiate(icon_prefab);
		
		icon.transform.parent = _page_data[page].transform;
		icon.transform.localPosition = new Vector3(x, y, 0);
		icon.transform.localScale = Vector3.one;

		icon.name = "button_" + theme;
		
		//is real online game icon
		if(iconName != string.Empty)
		{
			icon.name = "button_" + iconName;
		}

		// iconName is overwritten after naming the object, so the parameter only affects the
		// object's name.
		if(theme == "viproom")
			iconName = theme + "_icon";
		else
			iconName = "title_" + theme;
		
		if(id == VIPROOM_SPACE)
		{
			return null;
		}
		
		GameObject gameButton     = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_table",    page, icon.name));
		GameObject downloadButton = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_download",  page, icon.name));
		
		cs_table_info btn = new cs_table_info();
		
		btn.init(icon, gameButton, iconName, downloadButton);
		
		return btn;
	}
	
	/// <summary>
	/// Machines are checked in XmlVipMachineList order, and the first one that matches either rule
	/// decides the badge. A machine matching the event theme gives the activities badge; otherwise
	/// one with sp state 1 gives the new badge. An earlier sp-state machine therefore wins over a
	/// later event machine, and with no match no badge is added.
	/// </summary>
	private void setVipRoomTitle(GameObject root)
	{

		cs_slots_event_data_lv_limit eventData = cs_main.getInstance.SlotEventData;

		int iconMode = -1;
		
		for(int i=0; i<cs_xml_data.getInstance.XmlVipMachineList.Count; i++)
		{
			int bet = cs_xml_data.getInstance.XmlVipMachineList[i];
			
			cs_slots_data_xml xml = cs_xml_data.getInstance.getSlotData(bet);
			
			if(xml != null)
			{
				if((eventData != null)&& (xml.getID == eventData.dwThemeID))
				{
					iconMode = 0;
					break;
				}
				
				if(xml.getSpState == 1)
				{
					iconMode = 1;
					break;
				}
			}
		}
		
		if(iconMode == -1)
			return;
				
		string sprite_name = string.Empty;
		switch(iconMode)
		{
		case 0:
			sprite_name = "_prefab/ngui/lobby/Sprite_activities";
			break;
		case 1:
			sprite_name = "_prefab/ngui/lobby/Sprite_new";
			break;
		}
		
		GameObject title = null;
		title = new GameObject("top_label");
		
		title.transform.parent = root.transform;
		title.transform.localScale = Vector3.one;
		title.transform.localPosition = Vector3.zero;
		
		GameObject highlight = null;
		highlight = ResourcesBundleLoader.Load(sprite_name, typeof(GameObject)) as GameObject;
		
		// The badge keeps the prefab's own local position and scale under the top_label child.
		GameObject highlight_icon = GameObject.Instantiate(highlight) as GameObject;
		highlight_icon.transform.parent = title.transform;
		highlight_icon.transform.localPosition = highlight.transform.localPosition;
		highlight_icon.transform.localScale = highlight.transform.localScale;
	}

	//add scratch new or active title here
	private void setScratchIconTitle(GameObject root)
	{
		string sprite_name = string.Empty;
		
		int iconMode = cs_xml_data.getInstance.getScratchTiteState();
		
		if(iconMode == 0)
		{
			return;
		}
		else if(iconMode == 1)
		{
			sprite_name = "_prefab/ngui/lobby/Sprite_new";
		}
		else if(iconMode == 2)
		{
			sprite_name = "_prefab/ngui/lobby/Sprite_activities";
		}
		else
		{
			return;
		}
		
		GameObject title = null;
		title = new GameObject("top_label");
		
		title.transform.parent = root.transform;
		title.transform.localScale = Vector3.one;
		
		title.transform.localPosition = Vector3.zero;
		
		GameObject highlight = null;
		highlight = ResourcesBundleLoader.Load(sprite_name, typeof(GameObject)) as GameObject;
		
		GameObject highlight_icon = GameObject.Instantiate(highlight) as GameObject;
		highlight_icon.transform.parent = title.transform;
		highlight_icon.transform.localPosition = highlight.transform.localPosition;
		highlight_icon.transform.localScale = highlight.transform.localScale;
	}

	/// <summary>
	/// Asks the asset manager for slot ids already queued for download, maps each to a bet id, and
	/// flags the matching _btn_game button; ids without a button are ignored.
	/// </summary>
	protected void checkReadyWebDownload()
	{
		int[] downloadSlotIdList = cs_main.getInstance.getCsAM.getDownloadSlotId();
		for(int i = 0; i < downloadSlotIdList.Length; ++i)
		{
			int bet_id = cs_xml_data.getInstance.getBetID(downloadSlotIdList[i]);
			
			if(_btn_game.ContainsKey(bet_id))
			{
				_btn_game[bet_id].setDownloadState(true);
			}
		}
	}
	
	//tScratch: _all_bet_id[index] already holds the scratch id to download
	virtual public void downloadBundle(int index,bool tScratch = false)
	{
		_btn_game[_all_bet_id[index]].setDownloadState(true);

		if(!tScratch)
		{
			int slot_id = cs_xml_data.getInstance.getSlotID(_all_bet_id[index]);
			cs_main.getInstance.getCsAM.addDownloadFromWeb(slot_id);
		}
		else
		{
			cs_main.getInstance.getCsAM.addDownloadFromWeb(_all_bet_id[index]);
		}
	}

	/// <summary>
	/// Lobby variant of the download call: the sort id at index leads to the bet id, then to the
	/// lobby data's slot id, which is queued.
	/// </summary>
	public void downloadBundle2(int index)
	{
		_btn_lobby[_all_sort_id[index]].setDownloadState(true);

		int betID		 = cs_xml_data.getInstance.SortIDgetID(_all_sort_id[index]);
				
		cs_lobby_data_xml xml_data = cs_xml_data.getInstance.getLobbyData(betID);
		
		int    slot_id	 = xml_data.getSlot_id;
		
		cs_main.getInstance.getCsAM.addDownloadFromWeb(slot_id);
	}

	//check read is exist
	public bool checkCacheData(int bet_id, bool isScratch = false)
	{
		string bundle_path = string.Empty;
		
		if(isScratch)
		{
			// Scratch ids above 70000 are reduced to their sub-number, e.g. 70003 appends 3 to the
			// scratch name.
			if(bet_id > 70000)
			{
				bet_id -= 70000;
			}

			bundle_path = DefOtherGame.OTHER_GAME_NAME[70000];
			
			bundle_path += bet_id.ToString();
			
			if(GameConfig.DEBUG) Debug.LogWarning( "刮刮樂 checkCacheData subKey = " + bundle_path );
		}
		else if(DefOtherGame.OTHER_GAME_NAME.ContainsKey(bet_id) && bet_id >= DefSlotID.UNKNOWN_NUMBER_PREFIX)
		{
			bundle_path = DefOtherGame.OTHER_GAME_NAME[bet_id];

			if(bet_id == 60000)
			{
				// The 60000 bundle key also carries a language suffix.
				bundle_path = bundle_path+"_"+ GMethod.getLanguageFileNameWithSpecialCase();
			}

		}
		else if(bet_id < DefSlotID.UNKNOWN_NUMBER_PREFIX)//一般的slot bundle檔用slot ID
		{
			bundle_path = cs_xml_data.getInstance.getSlotID(bet_id).ToString();
		}
		
		// Ids that match none of the three cases leave the path empty, so they are never treated
		// as cached.
		if(string.IsNullOrEmpty(bundle_path))
		{
			return false;
		}
		
		string name = string.Format("plate{0}.asset", bundle_path);
		
		int bundle_online_ver = cs_xml_data.getInstance.getVer(name);
		int bundle_cache_ver = PlayerPrefs.GetInt(name);
		
		if(GameConfig.DEBUG)
		{
				Debug.Log("checkCacheData : new ver " + bundle_online_ver + "/cache ver" + bundle_cache_ver);
		}
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a bundle never saved counts as not
		// cached.
		if(bundle_cache_ver == 0 || bundle_online_ver == -1)
		{
			return false;
		}
		
		if(bundle_online_ver <= bundle_cache_ver)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Activates the button; the title, lock and cache setup runs only when the button is marked
	/// coming-soon. A lobby_top_label set in initLobbyTable overrides the event or sp-state title.
	/// </summary>
	virtual protected void setGameBtnVisible(int bet_id)
	{
		if(_btn_game.ContainsKey(bet_id))
		{
			cs_table_info btn;
			btn = _btn_game[bet_id];
			btn.root.SetActive(true);
			
			if(btn.isComingsoon)
			{
				cs_slots_event_data_lv_limit eventData = cs_main.getInstance.SlotEventData;
				
				// Must run before setGameTitle: for the event bet it also copies the event's level
				// limit into slot_level, which setGameTitle then draws.
				int titleType = getTitleType(eventData, bet_id);

				if(btn.lobby_top_label == 1)
				{
					setGameTitle(bet_id, 0);
				}
				else if(btn.lobby_top_label == 2)
				{
					setGameTitle(bet_id, 1);
				}
				else
				{
					setGameTitle(bet_id, titleType);
				}
				
				bool findItem=false;
				for(int i=0;i<DefOtherGame.OPEN_MACHINE.Count;i++)
				{
					// Open non-slot games (ids of 10000 and above) use the other-game unlock check
					// instead of the slot checks.
					if(bet_id==DefOtherGame.OPEN_MACHINE[i] && bet_id>=10000)//Else都是用slogid. 例如吃角子有兩個bet_id
						findItem=true;
				}

				if(!findItem)
				{
					int counter = cs_xml_data.getInstance.isVipSlot(btn.slot_id);
					if(counter>0)
					{
						// The event's own VIP machine is unlocked by player level unless the
						// event's game id is 15; other VIP machines are checked against the VIP
						// level, their unlock info is hidden and the button is enabled.
						if((eventData != null) && (btn.slot_id == eventData.dwThemeID) && (eventData.cGameID != 15))
						{								
							int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;		
							btn.checkDownloadAndUnlocked(level, false);
							
							if(GameConfig.DEBUG)
							{
								Debug.Log("vip活動機台!不檢查vip等級，檢查玩家等級");
							}
						}
						else
						{
							int level = cs_player_self_data.getInstance.vip_level;
							btn.checkDownloadAndUnlocked(level, true);
							btn.sprite_unlock_info.transform.parent.gameObject.SetActive(false);
							btn.getBtn.GetComponent<UIButton>().isEnabled = true;
						}
						
					}
					else
					{
						int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;		
						btn.checkDownloadAndUnlocked(level, false);
					}
				}
				else
				{
					int level = (int)cs_player_self_data.getInstance.full_show_info.main_level;		
					btn.checkDownloadAndUnlockedOther(level);
				}
				
				if(checkCacheData(bet_id, false))
				{
					btn.setProgress(100, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns 0 when the event targets this bet, 1 when the button's sp state is 1, and -1
	/// otherwise.
	/// </summary>
	private int getTitleType(cs_slots_event_data_lv_limit slotEventLvLimit, int bet_id)
	{
		//原代碼PowerHome vipActivity以出現就優先顯示。。。所以改為只有時間內才會顯示
		int titleType = -1;
		
		if(slotEventLvLimit != null && (slotEventLvLimit.nBetID == bet_id))
		{
			_btn_game[bet_id].slot_level = slotEventLvLimit.dwLvLimit;
			titleType = 0;
		}
		else if(_btn_game[bet_id].sp_state == 1)
		{
			titleType = 1;
		}
		else
		{
			titleType = -1;
		}
		
		return titleType;
	}

	/// <summary>
	/// Sets the top label and draws the button's slot_level digits into its unlock-info sprite.
	/// </summary>
	virtual protected void setGameTitle(int bet_id, int titleType)
	{
		{
			_btn_game[bet_id].setTopLabel(titleType);
		
			createNumber("share_no_num", _btn_game[bet_id].slot_level, -1, _btn_game[bet_id].sprite_unlock_info, 8);
		}
	}

	//--------------------------
	
	protected void initFreshTable()
	{
		// Restores the saved page for the current table and places every page left (-1280), centre
		// (0) or right (1280) of the current one, then positions the arrows. Nothing happens in
		// roll mode.
		const string page_name_head = "panel_page_";
		
		string name;
		int len;
		int len_of_number;
		int subtract_number = 0;
		
		cs_player_self_data cs_ps = cs_player_self_data.getInstance;
		
		if(GameConfig.ROLL_MODE == false)
		{
			// With no player data, _cur_pageID and _next_pageID keep their previous values.
			if(cs_ps != null)
			{
				if(_curTable == 0)
				{
					_cur_pageID = cs_ps.TablePage;
				}
				else if(_curTable == 2)
				{
					_cur_pageID = cs_ps.TableVipPage;
				}
				else
				{
					_cur_pageID = 0;
				}
			
				_next_pageID = _cur_pageID;
			}
			
			foreach(GameObject pageObj in _page_data)
			{
				name = pageObj.transform.name;
				
				len = name.Length;
				
				// For example, panel_page_12 has length 13 and the prefix has length 11, so 2
				// digits are parsed, giving page 12.
				len_of_number = len - page_name_head.Length - subtract_number;
				
				if(GameConfig.DEBUG)
				{
					Debug.Log("initFreshTable : " + name + " " + len_of_number);
				}
				
				// Every page name must follow the panel_page_N pattern from initPage; a name such
				// as grid makes int.Parse throw.
				int pageID = int.Parse(name.Substring(page_name_head.Length, len_of_number));
				
				if(pageID < _cur_pageID)
				{
					pageObj.transform.localPosition = new Vector3(-1280, 0, 0);
				}
				else if(pageID > _cur_pageID)
				{
					pageObj.transform.localPosition = new Vector3(1280, 0, 0);
				}
				else
				{
					pageObj.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
		}
		
		//初始化換台按鈕位置
		if(GameConfig.ROLL_MODE == false)
		{
			controlFreshTableBtn();
		}
	}
	
	/// <summary>
	/// Resets both arrows to ±560 with a 20-unit tween inward, then moves an arrow to ±2000 when
	/// there is no page in its direction. With _minPage 0 and _maxPage 3, page 0 hides the left
	/// arrow, page 2 hides the right one, page 1 shows both, and a single page hides both.
	/// </summary>
	protected void controlFreshTableBtn()
	{
		_btn_right.transform.localPosition = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().from = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().to = new Vector3(540, 0, -5);
		
		_btn_left.transform.localPosition = new Vector3(-560, 0, -5);
		_btn_left.GetComponent<TweenPosition>().from = new Vector3(-560, 0, -5);
		_btn_left.GetComponent<TweenPosition>().to = new Vector3(-540, 0, -5);
		
		if(_cur_pageID == _minPage &&
		   _cur_pageID == _maxPage - 1)
		{
			_btn_left.transform.localPosition = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().from = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().to = new Vector3(-1980, 0, -5);
			_btn_right.transform.localPosition = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().from = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().to = new Vector3(1980, 0, -5);
		}
		else if(_cur_pageID == _minPage)
		{
			_btn_left.transform.localPosition = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().from = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().to = new Vector3(-1980, 0, -5);
		}
		else if(_cur_pageID == _maxPage - 1)
		{
			_btn_right.transform.localPosition = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().from = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().to = new Vector3(1980, 0, -5);
		}
	}
	
	/// <summary>
	/// Shows both arrows without checking the page bounds.
	/// </summary>
	protected void showFreshTableBtn()
	{
		_btn_right.transform.localPosition = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().from = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().to = new Vector3(540, 0, -5);
		
		_btn_left.transform.localPosition = new Vector3(-560, 0, -5);
		_btn_left.GetComponent<TweenPosition>().from = new Vector3(-560, 0, -5);
		_btn_left.GetComponent<TweenPosition>().to = new Vector3(-540, 0, -5);
		
	}
	
	//---------------------Roll Table
	
	private void refreshTable()
	{
		// Moving to the same page is a no-op and leaves _PageTweenIsComplete unchanged.
		if(_next_pageID == _cur_pageID)
		{
			return;
		}
		
		_PageTweenIsComplete = false;
		
		// Moving forward slides the current page out to the left; moving back slides it out to the
		// right.
		if(_cur_pageID < _next_pageID)
		{
			HOTween.To(_page_data[_cur_pageID].transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(-1280, 0, 0)).Ease(EaseType.Linear));
		}
		else
		{
			HOTween.To(_page_data[_cur_pageID].transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(1280, 0, 0)).Ease(EaseType.Linear));
		}
		
		// Only the incoming page's tween carries the completion callback, and both tweens last
		// 0.25 s.
		HOTween.To(_page_data[_next_pageID].transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(HOTweenComplete));
		
		// Updated before the tween ends, so the arrows already reflect the destination page.
		_cur_pageID = _next_pageID;
		
		controlFreshTableBtn();
	}
	
	/// <summary>
	/// In speed-drag mode, finished tweens are chained toward _target_pageID. For example, current
	/// 1 and target 3 arrive at 2, then step right to 3, and only then mark completion.
	/// </summary>
	virtual protected void HOTweenComplete()
	{
		if(GameConfig.SPEED_DRAG_MODE)
		{
			if(_cur_pageID != _target_pageID)
			{
				// The event type drag is neither onDrag nor onClick, so chained steps play no
				// sound and keep the target.
				SwitchPages(_target_pageID > _cur_pageID ? "right" : "left", "drag");
			}
			else
			{
				//狀態為速度較慢下的結束
				_PageTweenIsComplete = true;
			}
		}
		else
		{
			_PageTweenIsComplete = true;
		}
	}
	
	private void PlayButtonSound()
	{					
		// The right arrow's sound settings are used for moves in both directions.
		NGUITools.PlaySound(_btn_right.GetComponent<UIPlaySound>().audioClip, _btn_right.GetComponent<UIPlaySound>().volume, _btn_right.GetComponent<UIPlaySound>().pitch);
	}
	
	/// <summary>
	/// Clamps _next_pageID and _target_pageID into [_minPage, _maxPage - 1] and returns false
	/// whenever it had to clamp. For example, _maxPage 3 and next 3 becomes 2, returning false.
	/// </summary>
	private bool CheckTheSwitchPages()
	{
		if(_next_pageID >= _maxPage)
		{
			_next_pageID = _maxPage - 1;
			_target_pageID = _maxPage - 1;
			return false;
		}
		
		if(_next_pageID < _minPage)
		{
			_next_pageID = _minPage;
			_target_pageID = _minPage;
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Steps the next page by one, validates it, tweens to it and saves it for table 0 or 2. An
	/// unrecognised direction leaves the page unchanged, so refreshTable does nothing, yet the call
	/// still returns true and saves the page.
	/// </summary>
	protected bool SwitchPages(string leftOrRight, string evnetType)
	{
		switch(leftOrRight)
		{
		case "left":
			--_next_pageID;
			break;
		case "right":
			++_next_pageID;
			break;
		}
		
		// A click in speed-drag mode resets the target to the single next page, so chaining stops
		// there.
		if(GameConfig.SPEED_DRAG_MODE && evnetType == "onClick")
		{
			_target_pageID = _next_pageID;
		}
		
		
		if(CheckTheSwitchPages())
		{
			switch(evnetType)
			{
			case "onDrag":
				PlayButtonSound();
				break;
			default:
				break;
			}
			
			refreshTable();
			
			cs_player_self_data cs_ps = cs_player_self_data.getInstance;
			
			if(cs_ps != null)
			{
				if(_curTable == 0)
				{
					cs_ps.TablePage = _next_pageID;
				}
				else if(_curTable == 2)
				{
					cs_ps.TableVipPage = _next_pageID;
				}
			}
			return true;
		}
		else
		{
			// A refused move leaves _next_pageID clamped to the boundary, and the flag is reset so
			// page input is not left blocked.
			_PageTweenIsComplete = true;
			return false;
		}
	}
}

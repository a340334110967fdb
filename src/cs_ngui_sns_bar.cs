/*
 * Shows the lobby's friend bar: the friend roster plus the player, sorted by level or by most
 * recent play and shown four to a page, with a recommended friend and a button that opens the
 * friend menu. Only two page containers exist; arrow clicks slide one out, slide the other in and
 * refill it, so any number of pages reuses the same eight slot widgets. sortListByType builds
 * _sort_list, and refreshList copies the slice for _cur_page into the on-screen container's
 * FriendInfo slots. Notifications from the SNS and lobby table subjects, received in
 * V_OnNguiBridge, trigger these refreshes, show or hide the panel, and can update a single slot.
 * Showing the bar slides it down and refreshes it; hiding slides it back out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public  sealed class cs_ngui_sns_bar:cs_ngui_base
{
	// PRIVATE ////////////////////////////////////////////////////////////////////////////////////////////////////
	#region 變數宣告
	private const int MAX_PAGE_INFO_NUM		= 4;

	// Tabl type
	public const int SORT_TYPE_RECENTLY_PLAYED = 1;	// 最近上線
	public const int SORT_TYPE_LEVEL		= 2;	// 玩家等級
	
	/// <summary>
	/// Direction chosen by sortListByType: ascending for recently played, descending for level.
	/// </summary>
	public const int SORT_ASCEND			= 1;	// 遊戲list昇冪排序
	public const int SORT_DESCEND			= 2;	// 遊戲list降冪排序
	
	private GameObject		_obj_bar;
	private GameObject		_obj_load_page;
	private GameObject		_btn_sequence;
	private UILabel			_label_sequence_switch;
	private GameObject		_btn_right;
	private GameObject		_btn_left;

	private GameObject		_btn_switch;

	private GameObject		_btn_friends_menu;
	
	private GameObject		_obj_recommend;
	private UILabel			_label_recommend_name;
	private GameObject		_obj_recommend_face;
	private GameObject		_btn_recommend_invite;
	private GameObject		_btn_recommend_face;
	private GameObject		_obj_Recommend_load_page;
	
	private List<uint>		_sort_list;

	/// <summary>
	/// Which of the two containers (0 or 1) is on screen; refreshList and slot clicks use it to
	/// pick the _info_buffer list, while _cur_page is the logical page index into _sort_list.
	/// </summary>
	private int				_current_page_id;
	private int				_max_page;
	private int				_cur_page;
	/// <summary>
	/// True from the start of a slide until the incoming page's tween completes; arrow clicks are
	/// ignored meanwhile so the two containers never slide at once.
	/// </summary>
	private bool			_start_scroll;
	
	private List<GameObject> _page_data = new List<GameObject>();

	/// <summary>
	/// Keyed by container index 0 and 1, each holding that container's slot widgets in
	/// left-to-right order.
	/// </summary>
	private Dictionary<int, List<FriendInfo>> _info_buffer = new Dictionary<int, List<FriendInfo>>();
	
	private int	_sort_type = SORT_TYPE_LEVEL;
	#endregion
	// INTERFACE //////////////////////////////////////////////////////////////////////////////////////////////////
	#region 初始化
	public cs_ngui_sns_bar():base(false, false, null)
	{
		_prefabName		= "lobby/panel_sns_bar";
		_pixelPerfect	= false;
		
		//向 SNS模組註冊 Observer
		attachObesrvCb( SNSInfoObs.Instance );
		attachObesrvCb(LobbyTableObs.Instance);
	}
	
	protected override void V_Create () 
	{
		_obj_bar = bindGameObject("obj_panel_sns_bar");		

		_btn_sequence			= bindGameObject("obj_panel_sns_bar/button_sequence");
		_label_sequence_switch	= bindLabel("obj_panel_sns_bar/button_sequence/Label_switch");
		_label_sequence_switch.text	= cs_xml_data.getInstance.getStr(1286);
		_btn_right				= bindGameObject("obj_panel_sns_bar/button_right");
		_btn_left				= bindGameObject("obj_panel_sns_bar/button_left");
		_btn_switch				= bindGameObject("obj_panel_sns_bar/button_switch");
		//
		_btn_friends_menu		= bindGameObject("obj_panel_sns_bar/button_friends_menu");
		
		_obj_recommend			= bindGameObject("obj_panel_sns_bar/obj_recommend");
		_obj_recommend.transform.Find("label_invite").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(1441);
		_label_recommend_name	= bindLabel("obj_panel_sns_bar/obj_recommend/label_id");
		_obj_recommend_face		= bindGameObject("obj_panel_sns_bar/obj_recommend/button_face/face");
		_obj_recommend_face.SetActive(false);
		_btn_recommend_invite	= bindGameObject("obj_panel_sns_bar/obj_recommend/button_invite");
		_btn_recommend_face		= bindGameObject("obj_panel_sns_bar/obj_recommend/button_face");
		_obj_Recommend_load_page = bindGameObject("obj_panel_sns_bar/obj_recommend/load_page");

		// Each slot's face and join buttons get this scroll panel, so a drag that starts on a
		// button still scrolls the friend panel.
		FenmeRel_ScrollPanel			_dragPanel	= bindGameObject("obj_panel_sns_bar/panel_friend/Panel").GetComponent<FenmeRel_ScrollPanel>();
		GameObject _object = bindGameObject("obj_panel_sns_bar/panel_friend");
		// Builds only two containers whatever the page count; container 1 starts 840 units to the
		// right, out of view.
		for (int p = 0; p < 2; ++p)
		{
			// Page Data - 用來區分每個Page
			GameObject _page = new GameObject(string.Format("sns_page_{0}", p));
			_page.transform.parent			= _object.transform;
			_page.transform.localPosition	= new Vector3(840 * p, 0, 0);
			_page.transform.localScale		= Vector3.one;
			_page_data.Add(_page);

			List<FriendInfo> _infoList = new List<FriendInfo>();
			// Page Info
			for (int i = 0; i < MAX_PAGE_INFO_NUM; ++i)
			{
				string _objectName = "_prefab/ngui/lobby/sns_info";
				GameObject _source = ResourcesBundleLoader.Load(_objectName, typeof(GameObject)) as GameObject;
				// A missing prefab is logged and that slot is not created.
				if (_source == null)	Debug.LogError(string.Format("missing prefab: {0}", _objectName));
				if (_source != null)
				{
					GameObject _game_object = UnityEngine.Object.Instantiate(_source) as GameObject;
					_game_object.transform.parent			= _page_data[p].transform;
					_game_object.transform.localPosition	= new Vector3(-420 + 210 * i, -270, 0);
					_game_object.transform.localScale		= Vector3.one;

					FriendInfo _friendInfo = new FriendInfo(	(_game_object.transform.Find("button_face")).gameObject,
																(_game_object.transform.Find("button_join")).gameObject,
																_game_object.transform.Find("label_order").GetComponent<UILabel>(),
																_game_object.transform.Find("label_id").GetComponent<UILabel>(),
																_game_object.transform.Find("label_gold").GetComponent<UILabel>(),
																_game_object.transform.Find("label_sequence").GetComponent<UILabel>(),
																_game_object.transform.Find("sprite_online").GetComponent<UISprite>()
															);
					_infoList.Add(_friendInfo);

					(_game_object.transform.Find("button_face") as Transform).gameObject.GetComponent<FenmeRel_UIDragPanelContents>().draggablePanel = _dragPanel;
					(_game_object.transform.Find("button_join") as Transform).gameObject.GetComponent<FenmeRel_UIDragPanelContents>().draggablePanel = _dragPanel;
				}
			}
			
			// The slot list is stored under the container's index, the key that _current_page_id
			// later selects.
			_info_buffer.Add(p, _infoList);
		}

		_obj_load_page = bindGameObject("obj_panel_sns_bar/load_page");
		createBunnyGirlInCircle(_obj_load_page, 30);
		
		// The hide switch stays off until V_postVisible shows the bar.
		_btn_switch.SetActive(false);
		// 一開始設為 啟用狀態
		FriendsMenuButtonEffect(false);

		// 自 DERIVED CLASS 設定 NGUI 的排序
		setOrder(DefNguiOrder.SNS_BAR);

		//我們已經為了 Toggle 實作了 OnShow 跟 OnHide 氛圍前後衛，這裡請直接設定成 false
		visible			= false;
	}
	/// <summary>
	/// Returns true for every click and press, including clicks that match no button, false for
	/// other event types and for arrow clicks that are blocked or already at the last or first
	/// page.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// click event ==========================================================================================
		if( e.evnetType == NguiEventType.onClick)
		{
			// 按下 右箭頭
			if( e.fromGameObj.Equals( _btn_right ))
			{
				if (_start_scroll) return false;

				// Increments first, then undoes it at the end: with _max_page 3 and _cur_page 2, a
				// click gives 3, is set back to 2 and no slide starts.
				_cur_page++;

				if (_cur_page >= _max_page)
				{
					_cur_page = _max_page-1;
					return false;
				}

				goRight();
			}
			// 按下 左箭頭
			else if( e.fromGameObj.Equals( _btn_left ))
			{
				if (_start_scroll) return false;

				// Same clamp at the start: page 0 goes to -1, is set back to 0, and nothing moves.
				_cur_page--;
				if (_cur_page < 0)
				{
					_cur_page = 0;
					return false;
				}

				goLeft();
			}
            // 按下 sequence
			else if( e.fromGameObj.Equals( _btn_sequence ))
			{
				// Toggles between the two sort types, and the label switches between strings 1285
				// and 1286 to match.
				switch(_sort_type)
				{
					case SORT_TYPE_LEVEL:
						_label_sequence_switch.text = cs_xml_data.getInstance.getStr(1285);
						_sort_type = SORT_TYPE_RECENTLY_PLAYED;
						break;
					case SORT_TYPE_RECENTLY_PLAYED:
						_label_sequence_switch.text = cs_xml_data.getInstance.getStr(1286);
						_sort_type = SORT_TYPE_LEVEL;
						break;
				}

				// Resorts with the new type but keeps _cur_page, so the same page index is shown
				// in the new order.
				_sort_list = sortListByType(_sort_type, cs_main.getInstance.getCsGs.getFriendRoster(), cs_player_self_data.getInstance.full_show_info.accID);

				refreshList();
			}
            // 按下 好友選單
			else if( e.fromGameObj.Equals( _btn_friends_menu ))
			{
				SNSInfoSubject.Instance.SubjectNotify(1002  , null );
			}
            // 按下 Recommend的頭像
			else if( e.fromGameObj.Equals( _btn_recommend_face ))
			{
				ShowRecommendFriendBaseInfo();
			}
            // 按下 Recommend邀請
			else if( e.fromGameObj.Equals( _btn_recommend_invite ))
			{
				RecommendFriendRequest ();
			}
			else
			{
				// Slot clicks are matched against the on-screen container only, since the other
				// one is off view.
				List<FriendInfo> _infoList = _info_buffer[_current_page_id];

				for (int p = 0; p < MAX_PAGE_INFO_NUM; ++p)
				{
					if( e.fromGameObj.Equals( _infoList[p].btn_face))
					{
						cs_game_social_user_data _gs_data = (cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(_infoList[p].accID));
						if (_gs_data != null)
						{
							ArrayList args = new ArrayList();
							args.Add((int)_gs_data.getAccID());
							// Sends the clicked friend's account id, cast to int, with
							// notification 1000 on the common subject.
							CommonSubject.Instance.SubjectNotify(1000, args);
						}
					}
					else if( e.fromGameObj.Equals( _infoList[p].btn_join))
					{
						cs_game_social_user_data _gs_data = (cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(_infoList[p].accID));

						// Asks to visit the friend's current game, passing its online game id and
						// bet id.
						cs_main.getInstance.sendRequestForVisitFriendsGame(_gs_data.getAccID(), _gs_data.getOnlineGameID(), _gs_data.getOnlineBetID());
					}
				}
			}
			return true;
		}
        // on press event ==========================================================================================
        else if(e.evnetType == NguiEventType.onPress)
		{
			// 隱藏
			if(e.fromGameObj.Equals( _btn_switch ))
			{
				// A press, not a click, on the switch hides the bar, which runs the slide-out in
				// V_postVisible.
				visible = false;
			}
			return true;
		}
		return false;
	}
	protected override void V_OnNguiBridge( Subject suject, int notify_kind, ArrayList args )// NGUI - C# 溝通專用
	{
		if (suject.getSubjectKind() == SubjectKind.SNS_INFO)
		{
			switch (notify_kind)
			{
				case 1000:
					setLoading(false);
					break;
				case 1001:
					// Notification 1001 refreshes one friend whose account id is args[0], and only
					// if that friend is on the current logical page.
					List<FriendInfo> _infoList = _info_buffer[_current_page_id];
					if (_sort_list != null)
					{
						uint _accID = (uint)args[0];
						int _index = 0;
						for (int i = _cur_page * MAX_PAGE_INFO_NUM; i < (_cur_page + 1) * MAX_PAGE_INFO_NUM; ++i)
						{
							if (i < _sort_list.Count)
							{
								if (_accID == _sort_list[i])
								{
									cs_game_social_user_data _gs_data = (cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(_sort_list[i]));
									if (_gs_data != null)
									{
										_infoList[_index].update(i + 1, _gs_data, _sort_type);
									}
								}
							}
							// _index advances on every position, even past the list's end, so it
							// stays equal to the slot's position on the page.
							_index++;
						}
					}
					break;
				case 1003:
					// A first argument of "0" turns the friend menu effect off; any other string
					// turns it on.
					if ((string)args[0] == "0")
					{
						FriendsMenuButtonEffect(false);
					}
					else 	FriendsMenuButtonEffect(true);

					break;
				case 1004:
					UpdateRecommendFriend();
					break;
				case 1005:
					UpdateSNSPage();
					break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
		{
			switch(notify_kind)
			{
				// The lobby table subject hides the whole panel with 1006 and shows it again with
				// 1007.
				case 1006:
					_panelGameObj.SetActive(false);
					break;
				case 1007:
					_panelGameObj.SetActive(true);
					break;
			}
		}
	}
	protected override void V_postVisible( bool isVisible)
	{
		// 降板
		if( isVisible)
		{
			// Shown, the bar slides to y -200; hidden, it slides to y -620; both take 0.5 seconds
			// and keep the current z.
			TweenPosition.Begin(_obj_bar, 0.5f, new Vector3(0, -200, _obj_bar.transform.localPosition.z)).method = UITweener.Method.EaseOut;
			_btn_switch.SetActive(true);

			// Each show refreshes the list and the recommended friend, so updates made while
			// hidden appear then.
			refreshList();
			UpdateRecommendFriend ();
		}
		// 收板
		else
		{
			TweenPosition.Begin(_obj_bar, 0.5f, new Vector3(0, -620, _obj_bar.transform.localPosition.z)).method = UITweener.Method.EaseOut;
			_btn_switch.SetActive(false);
		}
	}
	protected override void V_Destroy()
	{
	}
	#endregion
	#region 客製化介面
	// 初始化
	public void init()
	{
		cs_game_social _game_social = cs_main.getInstance.getCsGs;
		if (_game_social != null)
		{
			// One is added for the player, whom sortListByType appends; the page count then rounds
			// up: 7 friends give 8 entries and 2 pages, 8 friends give 9 entries and 3 pages.
			int _nCount = _game_social.getFriendRoster().Count;
			_nCount++;
			_max_page 			= _nCount / MAX_PAGE_INFO_NUM + (_nCount % MAX_PAGE_INFO_NUM == 0 ? 0 : 1);
			if (GameConfig.DEBUG)
				Debug.Log ("page num " + _max_page);
			_cur_page 			= 0;

			// Always sorts by level here, without setting _sort_type.
			_sort_list = sortListByType(SORT_TYPE_LEVEL, _game_social.getFriendRoster(), cs_player_self_data.getInstance.full_show_info.accID);
			
			refreshList();
		}
	}
	public void setLoading(bool visible)
	{
		_obj_load_page.SetActive( visible);
	}
	#endregion
	#region PRIVATE METHOD
	// 向左跳
	private void goLeft()
	{
		int _nextPage;
		// The incoming page is always the other of the two containers.
		if( _current_page_id == 0)	_nextPage = 1;
		else						_nextPage = 0;

		// The incoming container is placed 840 to the left and slides to 0 while the current one
		// slides to +840; only the incoming tween's completion clears _start_scroll.
		_page_data[_nextPage].transform.localPosition = new Vector3(-840, 0, 0);
		HOTween.To(_page_data[_nextPage].transform, 0.5f, new TweenParms().Prop("localPosition",new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(HOTweenComplete));
		HOTween.To(_page_data[_current_page_id].transform, 0.5f, new TweenParms().Prop("localPosition",new Vector3(840, 0, 0)).Ease(EaseType.Linear));
							
		// Swapped before refreshList so the refill goes into the container that is sliding in.
		_current_page_id = _nextPage;

		_start_scroll = true;
		
		refreshList();
	}
	// 向右跳
	private void goRight()
	{
		int _nextPage;
		if( _current_page_id == 0)	_nextPage = 1;
		else						_nextPage = 0;
		
		// Mirror of goLeft: the incoming container starts at +840 and the current one leaves to
		// -840.
		_page_data[_nextPage].transform.localPosition = new Vector3(840, 0, 0);
		HOTween.To(_page_data[_nextPage].transform, 0.5f, new TweenParms().Prop("localPosition",new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(HOTweenComplete));
		HOTween.To(_page_data[_current_page_id].transform, 0.5f, new TweenParms().Prop("localPosition",new Vector3(-840, 0, 0)).Ease(EaseType.Linear));
		
		_current_page_id = _nextPage;
		
		_start_scroll = true;
		
		refreshList();
	}
	/// <summary>
	/// Called when the incoming page's tween ends; it reopens arrow clicks.
	/// </summary>
	private void HOTweenComplete()
	{
		_start_scroll = false;
	}
	public void refreshList()
	{
		// 取得forFriend資訊  改用getfriendlist存的資料
		cs_game_social _game_social = cs_main.getInstance.getCsGs;
		if (_game_social != null && _sort_list != null)
		{
			List<FriendInfo> _infoList = _info_buffer[_current_page_id];
			// 排序
			int _index = 0;
			// Covers one logical page: _cur_page 2 reads _sort_list[8] to [11], and the rank
			// labels read 9 to 12.
			for (int i = _cur_page * MAX_PAGE_INFO_NUM; i < (_cur_page + 1) * MAX_PAGE_INFO_NUM; ++i)
			{
				// Each slot is cleared first, so positions past the end of the list or without
				// social data stay blank.
				_infoList[_index].init();
				if (i < _sort_list.Count)
				{
					cs_game_social_user_data _gs_data = _game_social.getGameSocialUserDataByAccID(_sort_list[i]);
					if (_gs_data != null)
					{
						_infoList[_index].update(i + 1, _gs_data, _sort_type);
					}
				}
				_index++;
			}
		}
		// 隱藏切換鈕
		if (_max_page == 1)
		{
			_btn_left.SetActive(false);
			_btn_right.SetActive(false);
		}
		else if (_cur_page == _max_page-1)
		{
			_btn_right.SetActive(false);
			_btn_left.SetActive(true);
		}
		else if (_cur_page == 0)
		{
			_btn_left.SetActive(false);
			_btn_right.SetActive(true);
		}
		else 
		{			
			_btn_left.SetActive(true);
			_btn_right.SetActive(true);
		}
	}

	/// <summary>
	/// Pairs an account id with the value it is sorted by.
	/// </summary>
	private class SortItem
	{
		public uint accID;
		public double sortItem;
	}

	private double getSortItem(cs_game_social_user_data gsData, int nSortType)
	{
		// A missing user sorts as 0.
		if (gsData == null) return 0;
		switch(nSortType)
		{
		case SORT_TYPE_RECENTLY_PLAYED:
			double _nTimeSec = GMethod.getNowUTCTime();
			double _nLogOutTimeSec = gsData.getLogoutTime();

			// A negative logout time is returned as is, so in ascending order such a friend comes
			// before every friend whose value is 0 or more.
			if (_nLogOutTimeSec < 0)	return _nLogOutTimeSec;	//	在線
			// A logout time later than now counts as 1 second ago.
			if (_nLogOutTimeSec > _nTimeSec)	return 1;		//	下線時間錯誤

			// Seconds since logout: now 1000 and logout 400 give 600; smaller means more recent,
			// which is why this type sorts ascending.
			return (_nTimeSec - _nLogOutTimeSec);
		case SORT_TYPE_LEVEL:
			// 這邊為了驗證假想數值,自己使用真實的主Level
			if (gsData.getAccID() == cs_player_self_data.getInstance.full_show_info.accID)
				return cs_player_self_data.getInstance.full_show_info.main_exp;
			return gsData.getMainExp();
		}
		return 0;
	}
	/// <summary>
	/// Sorts the list_type.
	/// </summary>
	/// <returns>The sorted list_type.</returns>
	/// <param name="nSortType">N sort type.</param>
	/// <param name="vSortingList">Sorting list.</param>
	private List<uint> sortListByType(int nSortType, List<uint> vSortingList, uint self_accid)
	{
		int nSortOrder = SORT_DESCEND;

		int size = vSortingList.Count;
		List<uint> _sortingList = new List<uint>();

		// Works on a copy so the roster passed in is not changed.
		for (int i = 0; i < size; i++)
		{
			uint accID = vSortingList[i];
			_sortingList.Add(accID);
		}
		// Both known types append the player; any other type returns the copy unsorted and without
		// the player.
		switch (nSortType)
		{
			case	SORT_TYPE_RECENTLY_PLAYED:
					_sortingList.Add(self_accid);
					nSortOrder	= SORT_ASCEND;
					break;
			case 	SORT_TYPE_LEVEL: 
					_sortingList.Add(self_accid);
					nSortOrder	= SORT_DESCEND;
					break;
			default:
					if (GameConfig.DEBUG) Debug.Log("PanelFriendInfoList::sortListByType - Sorting Type not Defined");
					return _sortingList;
		}

		//	Define Sorting List for Player Online Time
		// SortItemData 是用來存放sorting 需要的跟friend相關的資料,目前排序僅需要accID跟排序條件
		List<SortItem> _sortingData = new List<SortItem>();
		
		size = _sortingList.Count;
		for (int i = 0; i < size; i++)
		{
			uint uAccID = _sortingList[i];
			
			//	SortItem
			double sortingItem = 0;	
			
			// Accounts without social data are dropped, so the sorted list can be shorter than the
			// roster plus one and the last page can show blank slots.
			cs_game_social_user_data uData = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID(uAccID);
			if (uData != null)
			{
				sortingItem	= getSortItem(uData, nSortType);
			}
			else
			{
				if (GameConfig.DEBUG)	Debug.Log("PanelFriendInfoList::sortListByType - Social Data not existis");
				continue;
			}

			// 把相關欄位放進 _sortingData
			SortItem _sortItem = new SortItem();
			_sortItem.accID = uAccID;
			_sortItem.sortItem = sortingItem;
			_sortingData.Add(_sortItem);
		}
		
		//	Sorting Accounts by Logout Time
		List<uint> _retsortingList = sort(_sortingData, nSortOrder);

		return _retsortingList;
	}
	//	Sub-Routine for Sorting
	private List<uint> sort(List<SortItem> vSortingData, int nSortOrder)
	{		
		// In-place insertion sort; it moves only on strict less or greater, so equal values keep
		// roster order with the player after friends of equal value.
		int i, j;
		int nSize = vSortingData.Count;
		SortItem nVecTemp = null;
		
		for(i = 0; i < nSize; i++)
		{
			nVecTemp = vSortingData[i];
			
			if (nSortOrder == SORT_ASCEND)
			{
				for(j = i; j > 0 && nVecTemp.sortItem < vSortingData[j - 1].sortItem; j--)
				{
					vSortingData[j] = vSortingData[j-1];
				}
			}
			else
			{
				// Descending example: values 5, 9, 7 become 9, 5, 7 after i = 1, then 9, 7, 5
				// after i = 2, where 7 passes 5 but stops at 9.
				for(j = i; j > 0 && nVecTemp.sortItem > vSortingData[j - 1].sortItem; j--)
				{
					vSortingData[j] = vSortingData[j-1];
				}
			}
			vSortingData[j] = nVecTemp;
		}
		
		List<uint> _sortedList = new List<uint>();
		for(i = 0; i < nSize; i++)
		{
			nVecTemp = vSortingData[i];
			_sortedList.Add(nVecTemp.accID);
		}
		
		return _sortedList;
	}

	// 好友狀態 button動畫
	private void FriendsMenuButtonEffect( bool isOpen )
	{
		// Changes the effect child only when its active state differs from the requested one.
		if (_btn_friends_menu.transform.Find("Effect").gameObject.activeSelf == isOpen)	return;

		_btn_friends_menu.transform.Find("Effect").gameObject.SetActive(isOpen);
	}
	// 向伺服器回應點選推薦好友
	private void RecommendFriendRequest()
	{
		cs_game_social_user_data data = cs_main.getInstance.getCsGs.getRecommendPlayer();
		if (data != null)
		{
			// Works in two steps: the server returns the recommended player's GID by account id,
			// then CallbackGID searches the player by that GID.
			cs_net_sender.getInstance.sendGetGID(data.getAccID(), CallbackGID);
		}
	}
	public void CallbackGID(uint accID, string gID)
	{
		cs_net_sender.getInstance.sendSearchPlayer(gID);
	}

	private void UpdateRecommendFriend()
	{
		// Does nothing while hidden; V_postVisible calls it again when the bar is shown.
		if (visible)
		{
			cs_game_social_user_data _data = cs_main.getInstance.getCsGs.getRecommendPlayer();
			if (_data != null)
			{
				// The recommend loading page is turned off once data exists.
				if(_obj_Recommend_load_page.activeSelf == true)
				{
					_obj_Recommend_load_page.SetActive(false);
				}

				_label_recommend_name.text	= _data.getName();
				
				// Login type 0 renames the face object to the uid before the web service shows the
				// profile image; other types show a local image, 98 for a name equal to Guest.
				if (_data.getLoginWebType() == 0)
				{
					_obj_recommend_face.name	= _data.getUid();
					cs_main.getInstance.getCsWS.showProfileImage( _obj_recommend_face, 0 );
				}
				else
				{
					// NUL characters at either end of the name are trimmed before the comparison
					// with Guest.
					if (_data.getName().Trim('\0').CompareTo("Guest") != 0)
					{
						GMethod.showLocalProfileImage(_obj_recommend_face, _data.getProfileImage());
					}
					else 
					{
						GMethod.showLocalProfileImage(_obj_recommend_face, 98);
					}
				}
			}
		}
	}
	private void ShowRecommendFriendBaseInfo(){

		cs_game_social_user_data _gs_data = (cs_main.getInstance.getCsGs.getRecommendPlayer());
		if (_gs_data != null)
		{
			ArrayList args = new ArrayList();
			args.Add((int)_gs_data.getAccID());
			CommonSubject.Instance.SubjectNotify(1000, args);
		}
	}

	// SNS訊息資訊--更新SNS不用打到server
	private void UpdateSNSPage()
	{
		// Same page count and resort as init, but keeps the current sort type and page, and sends
		// nothing to the server.
		cs_game_social _game_social = cs_main.getInstance.getCsGs;
		if (_game_social != null)
		{
			int _nCount = _game_social.getFriendRoster().Count;
			_nCount++;
			_max_page 			= _nCount / MAX_PAGE_INFO_NUM + (_nCount % MAX_PAGE_INFO_NUM == 0 ? 0 : 1);
			_sort_list = sortListByType(_sort_type, _game_social.getFriendRoster(), cs_player_self_data.getInstance.full_show_info.accID);
			refreshList();
		}
	}

	// 往下滑移的小視窗--sns info
	private class FriendInfo
	{
		//	Define Player Info Widget
		private string			_uid;
		/// <summary>
		/// Read by the slot click handlers to look up the friend's social data.
		/// </summary>
		private uint 			_accID;
		private GameObject		_btn_face;
		private GameObject 		_face;
		private GameObject		_btn_join;
		private UILabel			_label_order;
		private UILabel			_label_id;
		private UILabel			_label_gold;
		private UILabel			_label_sequence;
		private UISprite		_sprite_online;
		
		private readonly		string NO_USER			= string.Empty;

		//	Construct Function
		public FriendInfo(
												GameObject			btn_face,
												GameObject			btn_join,
												UILabel				label_order,
												UILabel				label_id,
												UILabel				label_gold,
												UILabel				label_sequence,
												UISprite			sprite_online )
		{
			_label_order		= label_order;
			_btn_face			= btn_face;
			// The face image is the child named face under the face button.
			_face 				= (btn_face.transform.Find("face") as Transform).gameObject;
			_btn_join			= btn_join;
			_label_id			= label_id;
			_label_gold			= label_gold;
			_label_sequence		= label_sequence;
			_sprite_online		= sprite_online;
			// Calling init here makes every new slot start blank.
			init();
		}
		// 取得資料
		public string uid{get{return _uid;}}
		public uint	accID{get{return _accID;}}
		public GameObject btn_face{get{return _btn_face;}}
		public GameObject btn_join{get{return _btn_join;}}

		// 初始化
		public void init()
		{
			_uid				= string.Empty;
			_face.SetActive(false);
			_label_order.text	= string.Empty;
			_label_id.text		= string.Empty;
			_label_gold.text	= string.Empty;
			_label_sequence.text= string.Empty;
			// Red is the offline sprite; update switches to green for online friends.
			_sprite_online.spriteName	= "red";
			
			setJoin(false);
		}
		//	Update With Login Data
		public void update( int order, cs_game_social_user_data data, int sort_type)
		{

			if (GameConfig.DEBUG)	Debug.LogWarning(" Friend info update " + data.getName() + " profileImage " + data.getProfileImage());
			//	uData info
			_uid				= data.getUid();
			_accID				= data.getAccID();
			_face.name			= _uid;

			// When isJustLeave is true the profile image is not requested, so the face stays
			// hidden as init left it.
			if (data.isJustLeave() == false)
			{
				if (data.getLoginWebType() == 0)
				{
					cs_main.getInstance.getCsWS.showProfileImage( _face, 0 );
				}
				else
				{
					if (data.getName().Trim('\0').CompareTo("Guest") != 0)
					{
						GMethod.showLocalProfileImage(_face, data.getProfileImage());
					}
					else 
					{
						GMethod.showLocalProfileImage(_face, 98);
					}
				}
			}	
			
			_label_id.text		= data.getName();
			_label_gold.text	= GMethod.conversionCash(data.getMoney());
			// Rank is one-based, from the position in the sorted list.
			_label_order.text	= string.Empty + order;
			
			//	Apply Online Time Info
			switch(sort_type)
			{
				case SORT_TYPE_RECENTLY_PLAYED:
					_label_sequence.text = GMethod.setLogOutInfo(data.getLogoutTime());
					break;
				case SORT_TYPE_LEVEL:
					// 這邊為了驗證假想數值,自己使用真實的主Level
					double _nMainExp = 0;
					if (data.getAccID() == cs_player_self_data.getInstance.full_show_info.accID)
						_nMainExp =	cs_player_self_data.getInstance.full_show_info.main_exp;
					else _nMainExp = data.getMainExp();
					// The level shown is derived from experience through the XML level table.
					_label_sequence.text = "LV." + cs_xml_data.getInstance.getLevelByExp(_nMainExp);
					break;
			}
			
			_sprite_online.spriteName = data.isOnline() ? "green" : "red";	//	on line or off line

			// Join is enabled only when the friend is online and GMethod.CanJoin accepts their
			// game and bet ids.
			if (data.isOnline() &&  GMethod.CanJoin(data.getOnlineGameID(), data.getOnlineBetID()))
			{
				setJoin(true);
			}
			else
			{
				setJoin(false);
			}
		}
		// 設定是否可加入(有分為可ＪＯＩＮ/ＶＩΡ等級禁止ＪＯＩＮ/ＶＩΡ不能加入ＪＯＩＮ)
		public void setJoin(bool enabled)
		{
			// The join button is disabled rather than hidden, so it stays visible in every slot.
			_btn_join.GetComponent<UIButton>().isEnabled = enabled;
		}
	}
	#endregion
}

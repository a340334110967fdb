/*
 * Drives the weekly collection activity panel, where eight reward buttons are shown for one of two
 * bet groups, small and big, chosen by two tabs. The owner calls InitialActivity to store the
 * remaining seconds, panel root and slot, then SetupUI to bind the child objects, set the language
 * sprites and the date range, and show the small-bet group. Server progress comes in through
 * UpdateAccuData and is kept per accumulation ID in a dictionary. ChangeGroup and RefreshBtn read
 * that dictionary to draw each button, and a click on a claimable button sends a reward request.
 * DecRemainTime counts the remaining time down one second at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cs_ngui_activity_weekly_icon
{
	//變數
	private GameObject _panelGameObj = null;
	private bool _setup_complete = false;
	/// <summary>
	/// Stays -1 until InitialActivity sets it, and TryToDownload skips the download while it is -1.
	/// </summary>
	private int _slot_id = -1;
	private const int MAX_BUTTON_NUM = 8;

	//Cache var
	private GameObject _tab1;
    private GameObject _tab2;
    private GameObject _tab1_title;
    private GameObject _tab2_title;
    private GameObject _tab1_bg;
    private GameObject _tab2_bg;
	private GameObject _collection_title;
	private GameObject _remain_time_title;
	private GameObject _game_text;
	private GameObject _block1_text;
	private GameObject _block2_text;
	private GameObject _block3_text;
	private GameObject _block4_text;
	private GameObject _date_text;
	private GameObject _remain_time;

	/// <summary>
	/// The numeric value is used as a block offset: accumulation ID = group * 8 + mapped button ID.
	/// </summary>
	public enum GroupNo
	{
		None = -1,
		SmallBet = 0,
		BigBet
	};

	private List<GameObject> _buttonList = new List<GameObject>();  
    private List<GameObject> _completeList = new List<GameObject>();  
	/// <summary>
	/// Stays None until ShowUI selects SmallBet, so the buttons only map to IDs 1..16 after setup
	/// has finished.
	/// </summary>
	private GroupNo _now_group = GroupNo.None;

	private int _remainSecond = 0;
	/// <summary>
	/// Collects frame time until one whole second has passed for DecRemainTime.
	/// </summary>
	private float _tempTime = 0f;

	/// <summary>
	/// Holds one reward counter: the current count, the target count and whether the reward was
	/// already claimed.
	/// </summary>
	public class AccuData
	{
		private int _curCount = 0;
		private int _maxCount = 999;
		private int _getReward = 0;//0:no, 1:yes
		public static int GetIndexByAccuID(int accuID)
		{
			// Accepts only IDs 1..8, the values in the map, then returns the button slot that
			// holds that ID.
			if(accuID <= 0 || accuID > MAX_BUTTON_NUM)
				return -1;

			for(int i = 0 ; i < MAX_BUTTON_NUM ; ++i)
			{
				if(_accu_id_map[i] == accuID)
					return i;
			}

			return -1;
		}
		public static int GetAccuIDByIndex(int index)
		{
			// Maps a button slot 0..7 to its accumulation ID, for example slot 0 to 2 and slot 7
			// to 1; out-of-range slots give -1.
			if(index < 0 || index >= MAX_BUTTON_NUM)
				return -1;

			return _accu_id_map[index];
		}
		public void Update(int cur, int max, int getReward)
		{
			_curCount = cur;
			_maxCount = max;
			_getReward = getReward;
		}
		public bool CheckGetReward()
		{
			// A reward can be claimed only once the count reaches the target and it has not been
			// claimed yet.
			if(IsGotReward())
				return false;

			return (_curCount >= _maxCount) ? true : false;
		}
		public bool IsGotReward()
		{
			return (_getReward > 0) ? true : false;
		}
		public int GetCurCount()
		{
			return _curCount;
		}
		public int GetMaxCount()
		{
			return _maxCount;
		}
		/// <summary>
		/// Button slot i shows accumulation ID _accu_id_map[i], so the buttons are not in ID order.
		/// </summary>
		private static int[] _accu_id_map = new int[MAX_BUTTON_NUM]{2,6,7,8,5,4,3,1};
	}
	/// <summary>
	/// Keyed by the full accumulation ID, 1..8 for small bet and 9..16 for big bet.
	/// </summary>
	private Dictionary<int, AccuData> _accuDataDict = new Dictionary<int, AccuData>();

	//建構
	public cs_ngui_activity_weekly_icon()
	{}
	//------------------------------------------------------------------------------
	//接口:收到NGUI事件
	public bool OnClick(aNguiEvent e)//接收nguiEvent事件
	{
		// Clicking the tab that is already selected falls through and returns false, so the event
		// counts as not handled.
		if (e.fromGameObj.Equals(_tab1))
		{
			if(_now_group == GroupNo.BigBet)
			{
				ChangeGroup(GroupNo.SmallBet);
				return true;
			}
		}else if (e.fromGameObj.Equals(_tab2))
		{
			if(_now_group == GroupNo.SmallBet)
			{
				ChangeGroup(GroupNo.BigBet);
				return true;
			}
		}else
		{
			for(int i = 0 ; i < _buttonList.Count ; ++i)
			{
				if (e.fromGameObj.Equals(_buttonList[i]))
				{
					// For example, slot 0 in BigBet gives 1 * 8 + 2 = 10.
					int accuID = (int)_now_group*8 + AccuData.GetAccuIDByIndex(i);
					sendGetRewardPackage(accuID);
					return true;
				}
			}
		}
		return false;
	}

	public void InitialActivity(int remain_sec, GameObject panelGameObj, int game_id, int slot_id)
	{
		_remainSecond = remain_sec;
		_panelGameObj = panelGameObj;
		_slot_id = slot_id;
	}

	/// <summary>
	/// Never returns null: an unknown ID gets a new entry of 0/999, not claimed, so buttons drawn
	/// before server data arrives show 0/999.
	/// </summary>
	private AccuData GetAccuData(int id)
	{
		AccuData data = null;
		if(_accuDataDict.ContainsKey(id))
		{
			data = _accuDataDict[id];
		}else
		{
			data = new AccuData();
			data.Update(0, 999, 0);
			_accuDataDict[id] = data;
		}
		return data;
	}

	public void UpdateAccuData(int id, int curCount, int maxCount, int getReward)
	{
		AccuData data = GetAccuData(id);
		data.Update(curCount, maxCount, getReward);
	}

	private GameObject bindGameObject(string path)
	{
		return GMethod.bindGameObject(_panelGameObj, path);
	}

	//---------------------------------------/
	//setupUI
	//---------------------------------------/
	public void SetupUI()
	{
		for(int i = 0 ; i < MAX_BUTTON_NUM ; ++ i)
		{
			// Only objects that are found get added, so the lists can hold fewer than eight
			// entries, and RefreshBtn indexes both lists with the same position.
			GameObject button = bindGameObject(string.Format("content_panel/page_1/buttonList/button{0}",i+1));
	        if (button)
	        {
	            _buttonList.Add(button);
	        }
			GameObject complete = bindGameObject(string.Format("content_panel/page_1/buttonList/CompletePanel/complete{0}",i+1));
	        if (complete)
	        {
	            _completeList.Add(complete);
	        }
        }
        _tab1 = bindGameObject(string.Format("content_panel/page_1/middleLayer/tab1",0));
        _tab2 = bindGameObject(string.Format("content_panel/page_1/middleLayer/tab2",0));
        _remain_time = bindGameObject(string.Format("content_panel/page_1/bottomLayer/remain_time",0));
        _date_text = bindGameObject(string.Format("content_panel/page_1/date_text",0));
        _tab1_title = bindGameObject(string.Format("content_panel/page_1/middleLayer/tab1_title",0));
        _tab2_title = bindGameObject(string.Format("content_panel/page_1/middleLayer/tab2_title",0));
        _tab1_bg = bindGameObject(string.Format("content_panel/page_1/middleLayer/tab1/Background",0));
        _tab2_bg = bindGameObject(string.Format("content_panel/page_1/middleLayer/tab2/Background",0));
        _collection_title = bindGameObject(string.Format("content_panel/page_1/buttonList/blockList/title",0));
        _remain_time_title = bindGameObject(string.Format("content_panel/page_1/bottomLayer/remain_time_title",0));
        _game_text = bindGameObject(string.Format("content_panel/page_1/bottomLayer/game_text",0));

        _block1_text = bindGameObject(string.Format("content_panel/page_1/buttonList/blockList/block1_text",0));
        _block2_text = bindGameObject(string.Format("content_panel/page_1/buttonList/blockList/block2_text",0));
        _block3_text = bindGameObject(string.Format("content_panel/page_1/buttonList/blockList/block3_text",0));
        _block4_text = bindGameObject(string.Format("content_panel/page_1/buttonList/blockList/block4_text",0));

        // These need the bound objects above and the _remainSecond from InitialActivity, so they
        // must run after the binding and after InitialActivity.
        SetupLanguage();
        calculateDate();

		// The flag must be set before ShowUI, which does nothing until setup has completed.
		_setup_complete = true;
		ShowUI();
    }
    //---------------------------------------/
    //show
    //---------------------------------------/
    public void ShowUI()
    {
    	// Every call resets the view to the small-bet tab.
    	if(!_setup_complete)
    		return;

    	ChangeGroup(GroupNo.SmallBet);
	    UpdateRemainTime();
    }
    private void SetupLanguage()
    {
    	// Any language other than Chinese or Simplified uses the _us sprite set.
    	if(Localization.language != "Chinese" && Localization.language != "Simplified")
		{
			_tab1_title.GetComponent<UISprite>().spriteName = "c1_title_us";
			_tab2_title.GetComponent<UISprite>().spriteName = "c2_title_us";
			_remain_time_title.GetComponent<UISprite>().spriteName = "time_us";
			_game_text.GetComponent<UISprite>().spriteName = "only_us";
			_collection_title.GetComponent<UISprite>().spriteName = "c_text_us";
			_collection_title.transform.localScale = new Vector3(700, 45, 1);
			_collection_title.transform.localPosition = new Vector3(110, 168, 0);
		}else
		{
			_tab1_title.GetComponent<UISprite>().spriteName = "c1_title_tw";
			_tab2_title.GetComponent<UISprite>().spriteName = "c2_title_tw";
			_remain_time_title.GetComponent<UISprite>().spriteName = "time_tw";
			_game_text.GetComponent<UISprite>().spriteName = "only_tw";
		}
    }
    private void ChangeGroup(GroupNo newGroup)
    {
    	_now_group = newGroup;
    	// The shared background is looked up again on every group change.
    	GameObject bg = bindGameObject(string.Format("content_panel/page_1/buttonList/bg", newGroup));
    	if(_now_group == GroupNo.SmallBet)
    	{
    		bg.GetComponent<UISprite>().spriteName = "c1_back_1";
    		_tab1_bg.GetComponent<UISprite>().spriteName = "c_back_b1";
    		_tab2_bg.GetComponent<UISprite>().spriteName = "c_back_b2";
    		// The selected tab's background gets depth 3 so it is drawn above the other tab's
    		// depth 1.
    		_tab1_bg.GetComponent<UISprite>().depth = 3;
    		_tab2_bg.GetComponent<UISprite>().depth = 1;
    		_tab2.transform.localPosition = new Vector3(275, 105, -20);
    		_tab2.transform.localScale = new Vector3(1f, 1f, 1f);
    		if(Localization.language != "Chinese" && Localization.language != "Simplified")
			{
				_block1_text.GetComponent<UISprite>().spriteName = "c1_number_us_1";
				_block2_text.GetComponent<UISprite>().spriteName = "c1_number_us_2";
				_block3_text.GetComponent<UISprite>().spriteName = "c1_number_us_3";
				_block4_text.GetComponent<UISprite>().spriteName = "c1_number_us_4";
    			_collection_title.GetComponent<UISprite>().spriteName = "c_text_us";
    			_collection_title.transform.localScale = new Vector3(700, 45, 1);
				_collection_title.transform.localPosition = new Vector3(110, 173, 0);
			}else
			{
				_block1_text.GetComponent<UISprite>().spriteName = "c1_number_tw_1";
				_block2_text.GetComponent<UISprite>().spriteName = "c1_number_tw_2";
				_block3_text.GetComponent<UISprite>().spriteName = "c1_number_tw_3";
				_block4_text.GetComponent<UISprite>().spriteName = "c1_number_tw_4";
    			_collection_title.GetComponent<UISprite>().spriteName = "c_text_tw";
    			_collection_title.transform.localScale = new Vector3(387, 37, 1);
				_collection_title.transform.localPosition = new Vector3(256, 168, 0);
			}
    	}else if(_now_group == GroupNo.BigBet)
    	{
    		bg.GetComponent<UISprite>().spriteName = "c2_back";
    		_tab1_bg.GetComponent<UISprite>().spriteName = "c_back_b2";
    		_tab2_bg.GetComponent<UISprite>().spriteName = "c_back_b1";
    		_tab1_bg.GetComponent<UISprite>().depth = 1;
    		_tab2_bg.GetComponent<UISprite>().depth = 3;
    		_tab2.transform.localPosition = new Vector3(269, 113, -20);
    		// The negative x scale mirrors tab2 while the big-bet group is selected.
    		_tab2.transform.localScale = new Vector3(-1f, 1f, 1f);
    		if(Localization.language != "Chinese" && Localization.language != "Simplified")
			{
				_block1_text.GetComponent<UISprite>().spriteName = "c2_number_us_1";
				_block2_text.GetComponent<UISprite>().spriteName = "c2_number_us_2";
				_block3_text.GetComponent<UISprite>().spriteName = "c2_number_us_3";
				_block4_text.GetComponent<UISprite>().spriteName = "c2_number_us_4";
    			_collection_title.GetComponent<UISprite>().spriteName = "c_text_us_r235_g213_b172";
    			_collection_title.transform.localScale = new Vector3(700, 45, 1);
				_collection_title.transform.localPosition = new Vector3(110, 173, 0);
			}else
			{
				_block1_text.GetComponent<UISprite>().spriteName = "c2_number_tw_1";
				_block2_text.GetComponent<UISprite>().spriteName = "c2_number_tw_2";
				_block3_text.GetComponent<UISprite>().spriteName = "c2_number_tw_3";
				_block4_text.GetComponent<UISprite>().spriteName = "c2_number_tw_4";
    			_collection_title.GetComponent<UISprite>().spriteName = "c_text_tw_r235_g213_b172";
    			_collection_title.transform.localScale = new Vector3(387, 37, 1);
				_collection_title.transform.localPosition = new Vector3(256, 168, 0);
			}
    	}

    	// Redraws every bound button for the new group, since each group reads its own block of
    	// accumulation IDs.
    	for(int i = 0 ; i < _buttonList.Count ; ++i)
    	{
    		RefreshBtn(i);
    	}
    }

	public void calculateDate()
	{
		uint NowTime = cs_main.getInstance.ServerTime;
        // The activity is treated as one week long (604800 seconds), so its start is a week before
        // its end. For example, with 86400 seconds left, the start is now - 518400 and the end is
        // now + 86400.
        uint stime = NowTime - (uint)(604800 - _remainSecond);
        uint etime = NowTime + (uint)_remainSecond;
        long dtTicks = new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks;
        // Turns Unix seconds into a DateTime: 10,000,000 ticks per second, added to the ticks of
        // 1970-01-01.
        System.DateTime stimeDate = new System.DateTime(stime * (long)10000000 + dtTicks);
        System.DateTime etimeDate = new System.DateTime(etime * (long)10000000 + dtTicks);

        string show_date_text = string.Format("{0}/{1}/{2}~{3}/{4}/{5}", stimeDate.Year, stimeDate.Month, stimeDate.Day, etimeDate.Year, etimeDate.Month, etimeDate.Day);
        _date_text.GetComponent<UILabel>().text = show_date_text;
	}

	//---------------------------------------/
	//count down time
	//---------------------------------------/
	public void DecRemainTime()
	{
		// Once the time reaches zero, later calls do nothing and the label stays on the end text.
		if(_remainSecond <= 0)
			return;

		// Each call adds the frame's delta. At one second the timer resets to 0, so the leftover
		// fraction is dropped, and one second is taken off.
		_tempTime += Time.deltaTime;
		if(_tempTime >= 1f)
		{
        	_tempTime = 0f;
        	SetRemainTime(_remainSecond - 1);
		}
	}
	private void SetRemainTime(int newRemainTime)
	{
		// Clamps the value so the remaining time never goes below zero.
		if(newRemainTime > 0)
			_remainSecond = newRemainTime;
		else
			_remainSecond = 0;
		UpdateRemainTime();
	}
	private void UpdateRemainTime()
	{
		//活動剩餘時間
		if(_remainSecond > 0)
		{
			_remain_time.GetComponent<UILabel>().text = GMethod.getTimeFromSec(_remainSecond);
		}else
		{
			_remain_time.GetComponent<UILabel>().text = "QUEST END";
		}
	}
	//---------------------------------------/
	//Refresh Button
	//---------------------------------------/
	public void RefreshBtn(int index)
	{
		// Uses the same ID rule as OnClick, so a button's display and its claim request refer to
		// the same entry.
		int accuID = (int)_now_group*8 + AccuData.GetAccuIDByIndex(index);
		AccuData data = GetAccuData(accuID);
		int curCount = data.GetCurCount();
		int maxCount = data.GetMaxCount();
		bool isGotReward = data.IsGotReward();
		bool isLanguageEN = false;
		if(Localization.language != "Chinese" && Localization.language != "Simplified")
		{
			isLanguageEN = true;
		}

		GameObject labelObj = _buttonList[index].transform.Find("Label").gameObject;
		UILabel button_label = labelObj.GetComponent<UILabel>();
		GameObject bgObj = _buttonList[index].transform.Find("Background").gameObject;
		UISprite sprite_label = bgObj.GetComponent<UISprite>();
		GameObject completeObj = _completeList[index];
		bool btnActive = false;
		bool showComplete = false;
		// While the count is below the target, the button shows "cur/max" and stays disabled.
		if(curCount < maxCount)
		{
			button_label.text = string.Format("{0}/{1}",curCount,maxCount);
			button_label.color = new Color(255,255,0,255);
		}else
		{
			if(isLanguageEN)
			{
				button_label.text = cs_xml_data.getInstance.getStr(141);
			}else
			{
				button_label.text = cs_xml_data.getInstance.getStr(141);
			}
			button_label.color = new Color(255,255,255,255);
			// Once the target is reached, the button is enabled only if the reward is unclaimed; a
			// claimed reward shows the complete marker and the c3 sprite.
			if(!isGotReward)
			{
				btnActive = true;
			}
			showComplete = !btnActive;
		}
		completeObj.SetActive(showComplete);
		_buttonList[index].GetComponent<UIButton>().isEnabled = btnActive;
		if(showComplete)
		{
			sprite_label.spriteName = "c3_btn";
		}else if(_now_group == GroupNo.BigBet)
		{
			sprite_label.spriteName = "c2_btn";
		}else if(_now_group == GroupNo.SmallBet)
		{
			sprite_label.spriteName = "c1_btn";
		}
	}

	//---------------------------------------/
	//GetReward
	//---------------------------------------/
	private void sendGetRewardPackage(int id)
	{
		AccuData data = GetAccuData(id);
		// Sends nothing unless the count has reached the target and the reward is unclaimed.
		if(!data.CheckGetReward())
			return;

		// Action code 35, with argument 1 and the accumulation ID.
		cs_net_sender.getInstance.sendClientAction(35, 1, id);
	}

	//---------------------------------------/
	//ToDownload
	//---------------------------------------/
	private enum GotoGameState
	{
		None = 0,
		TryToDownload,
		Go
	};
	
	public void TryToDownload()
    {
		if(_slot_id != -1)
		{
			cs_main.getInstance.getCsAM.addDownloadFromWeb(_slot_id);
		}
    }
}

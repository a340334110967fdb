/*
 * Shows a panel listing daily quests and handles clicks on each quest row. A DAILYQUEST 1002
 * notification builds quest_info entries keyed by save ID, groups and sorts them, and creates one
 * row prefab per quest with lines between the rows. Row buttons either send a client action or
 * open another feature. The Goto path for a theme downloads that theme first and joins its game
 * when a LOBBY_TABLE 1000 notification arrives. A System.Timers timer counts _times down, and
 * DAILYQUEST 1001 notifications copy that count into the time label. RemoveAllFromQuestList
 * empties _saveIDtoInfo and _inGrid together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;

public class cs_ngui_dailyquest : cs_ngui_base
{
	/// <summary>
	/// Holds one quest's server data and the row controls it toggles. init must run first, and
	/// initObject must run before UpdateInfo, because UpdateInfo calls SetActive on those
	/// GameObjects.
	/// </summary>
	public class quest_info
	{
		private int _ID;
		private int _xmlID;
		private int _themeID;
		private int _status;
		private int _value;

		private GameObject _quest_Goto;
		private GameObject _quest_Award;
		private GameObject _quest_Awarded;
		private GameObject _quest_NoGoto;
		private GameObject _quest_ItemCard;

		public int getID { get { return _ID; } }
		public int getXmlID { get { return _xmlID; } }
		public int getThemeID { get { return _themeID; } }
		public int getStatus { get { return _status; } }
		public int getValue { get { return _value; } }

		public GameObject getBtn_Goto    { get { return _quest_Goto; } }
		public GameObject getBtn_Award   { get { return _quest_Award; } }
		public GameObject getAwarded     { get { return _quest_Awarded; } }
		public GameObject getNoGoto      { get { return _quest_NoGoto; } }
		public GameObject getBtn_ItemCard { get { return _quest_ItemCard; } }

		public void init(int ID, int Xml_ID,int Theme_ID,int Status, int Value)
		{
			_ID       = ID;
			_xmlID    = Xml_ID;
			_themeID  = Theme_ID;
			_status   = Status;
			_value    = Value;
		}

		public void initObject(GameObject btn_goto, GameObject btn_award, GameObject obj_awarded, GameObject obj_nogoto, GameObject btn_ItemCard)
		{
			_quest_Goto   = btn_goto;
			_quest_Award  = btn_award;
			_quest_Awarded = obj_awarded;
			_quest_NoGoto  = obj_nogoto;
			_quest_ItemCard = btn_ItemCard;
		}

		/// <summary>
		/// Switches the row's four state controls for the given status. 0 shows Goto, 1 shows Award
		/// and 2 shows Awarded, and any other value leaves them unchanged. The two checks below
		/// override that result and run after the switch so they win. The item card button is never
		/// touched here. The passed Status is used, not the stored _status, so a status update from
		/// the server changes the display without changing getStatus.
		/// </summary>
		public void UpdateInfo( int Status )
		{
			switch (Status) 
			{
			case 0:
				_quest_Goto.SetActive(true);
				_quest_Award.SetActive(false);
				_quest_Awarded.SetActive(false);
				_quest_NoGoto.SetActive(false);
				break;
			case 1:
				_quest_Goto.SetActive(false);
				_quest_Award.SetActive(true);
				_quest_Awarded.SetActive(false);
				_quest_NoGoto.SetActive(false);
				break;
			case 2:
				_quest_Goto.SetActive(false);
				_quest_Award.SetActive(false);
				_quest_Awarded.SetActive(true);
				_quest_NoGoto.SetActive(false);
				break;
			}

			cs_dailyquest_xml _xml = cs_xml_data.getInstance.GetDailyQuestData(_xmlID);

			// 未連線獎勵金幣[前往遊戲按鈕]
			if(_xmlID == 1 && Status == 0)
			{
				// Quest XML ID 1 at status 0 shows the NoGoto marker in place of the Goto button.
				_quest_Goto.SetActive(false);
				_quest_NoGoto.SetActive(true);
			}


			// 未連線獎勵WildMagic[不能前往按鈕']
			if(_xml.getBlock == 2)
			{
				// Block 2 hides all four state controls whatever the status is.
				_quest_Goto.SetActive(false);
				_quest_Award.SetActive(false);
				_quest_Awarded.SetActive(false);
				_quest_NoGoto.SetActive(false);
			}
		}
	};


	private GameObject _grid;
	private GameObject _btn_x;
	private UILabel _time;
	/// <summary>
	/// Every quest row and separator line instantiated under _grid, kept so RemoveAllFromQuestList
	/// can destroy them.
	/// </summary>
	private List<GameObject> _inGrid = new List<GameObject>();
	private UIAtlas _iconAtlas1 = null;
	private UIAtlas _iconAtlas2 = null;
	private UIAtlas _iconAtlas3 = null;

	/// <summary>
	/// Save ID to quest. The loops below walk keys 1 to Count, so they expect save IDs to run from
	/// 1 upward.
	/// </summary>
	private Dictionary<int, quest_info> _saveIDtoInfo = new Dictionary<int, quest_info>();
	
	private int _slot_id;
	private int _game_id;
	/// <summary>
	/// Set by a Goto click and cleared once the theme's game is joined from the LOBBY_TABLE 1000
	/// notification.
	/// </summary>
	private bool _join_game = false;
	
	private PELMEVOTimer daily_timer;
	private int _times;

	/// <summary>
	/// Only the prefab name and the observer registrations are set here. Scene objects are bound
	/// later in V_Create.
	/// </summary>
	public cs_ngui_dailyquest():base(false,false,null)
	{
		_prefabName = "lobby/panel_dailyquest";
		_pixelPerfect = false;
		attachObesrvCb(PlayInfoObs.Instance);
		attachObesrvCb(CommonObs.Instance);
		attachObesrvCb(DailyQuestObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
	}
	
	protected override void V_Create()
	{
		// The timer is enabled and then stopped at once, so it does not tick until DAILYQUEST 1000
		// or setRemainSec starts it.
		daily_timer = new PELMEVOTimer ();
		daily_timer.Elapsed += new ElapsedEventHandler(onDecSec);
		daily_timer.Interval = 1000;
		daily_timer.Enabled  = true;
		daily_timer.Stop ();

		_grid  = bindGameObject ("obj_quest_list/obj_scroll_view/grid");
		_btn_x = bindGameObject ("button_x");
		_time  = _panelGameObj.transform.Find ("Label_time_number").GetComponent<UILabel>();

		// The three icon atlases are loaded once here and searched for each row's icon in
		// setDayQuizInfo.
		_iconAtlas1 = ResourcesBundleLoader.Load("_atlas/_achievements1_2dui", typeof(UIAtlas)) as UIAtlas;
		_iconAtlas2 = ResourcesBundleLoader.Load("_atlas/_achievements2_2dui", typeof(UIAtlas)) as UIAtlas;
		_iconAtlas3 = ResourcesBundleLoader.Load("_atlas/_achievements3_2dui", typeof(UIAtlas)) as UIAtlas;

		setOrder(DefNguiOrder.DAILYQUEST);
		visible = false;
	}
	
	/// <summary>
	/// Every click returns true, even one that matches no quest control. Only non-click events
	/// return false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick){

			if(e.fromGameObj.Equals(_btn_x))
			{
				RemoveAllFromQuestList();
				daily_timer.Stop ();
				visible = false;
				return true;
			}

			// Each quest's Goto, Award and ItemCard buttons are compared with the clicked object.
			// The loop indexes keys 1 to Count directly.
			for(int i=1;i<_saveIDtoInfo.Count + 1;i++)
			{
				if(e.fromGameObj.Equals(_saveIDtoInfo[i].getBtn_Goto))
				{
					_join_game = true;

					int xmlid = _saveIDtoInfo[i].getXmlID;
					int _themeId = _saveIDtoInfo[i].getThemeID;

					cs_dailyquest_xml _xml = cs_xml_data.getInstance.GetDailyQuestData(xmlid);

					string _gamename = _xml.GetGame_ID;
					// Parameter 2 of the quest XML picks the action below. Values outside 0 to 8
					// do nothing, but the panel still closes because the value is non-zero.
					long _block = _xml.getParam(2);

					if(_block >= 0 && _block <= 8)
					{
					switch(_block)
					{

						case 0:
							// With no theme, _block is set to 1 so the panel closes after the two
							// lobby notifications. With a theme, _block stays 0 and the panel
							// stays open.
							if(_themeId == 0)
							{
								_block = 1;
								LobbyTableSubject.Instance.SubjectNotify (1007, null); // 清掉
								LobbyTableSubject.Instance.SubjectNotify (1013, null); // 清掉
							}
							else
							{
								// Maps the XML game name to a game ID, with 3 for any name not
								// listed. The ID is only used later when the join happens.
								if(_gamename=="Mario"){
									_game_id = 7;
								}else if(_gamename=="NineSquare"){
									_game_id = 8;
								}else if(_gamename=="Sherlock"){
									_game_id = 19;
								}else if(_gamename=="Classic"){
									_game_id = 14;
								}else if(_gamename=="Match3"){
									_game_id = 10;
								}else if(_gamename=="Pachislot"){
									_game_id = 12;
								}else if(_gamename=="Match4"){
									_game_id = 17;
								}else{
									_game_id = 3;
								}
								
								_slot_id = _themeId;									
								// The load page stays up until DAILYQUEST 1005 or LOBBY_TABLE 1001
								// hides it. The join itself waits for LOBBY_TABLE 1000 with a
								// matching slot ID.
								bindGameObject("load_page").SetActive(true);
								cs_main.getInstance.getCsAM.addDownloadFromWeb(_slot_id);								
							}
							break;

						case 1:
							LobbyTableSubject.Instance.SubjectNotify (1007, null); // 清掉
							LobbyTableSubject.Instance.SubjectNotify (1013, null); // 清掉
							break;

						case 2:
							LobbyTableSubject.Instance.SubjectNotify (1007, null);
							LobbyTableSubject.Instance.SubjectNotify (1008, null);
							break;
					
						case 3: //2:進入俱樂部[進入俱樂部]
							// Players below main level 15 get message 7321 instead of the club
							// notification.
							if(cs_player_self_data.getInstance.full_show_info.main_level < 15)
							{
								ArrayList msg = new ArrayList();
								msg.Add(1);
								msg.Add(7321);
								msg.Add(false);
								cs_main.getInstance.getCsMM.addMessage(1, msg, MsgUniqueType.NORMAL);
							}
							else
								ClubSubject.Instance.SubjectNotify (1000);
							break;
				
						case 4: //3:存錢筒即將升級[購買存錢筒]
							cs_main.getInstance.getCsIAP.requestCoinBankPayment(true);
							break;

						case 5:
							cs_lobby_main.getInstance.showSNSBar();
							break;

						case 6:
							GiftSubject.Instance.SubjectNotify (1001);
							break;

						case 7:
							cs_main.getInstance.getCsIAP.requestPayment();
							break;

						case 8:
							// WebType 2 requests a bind token. Other web types send the same two
							// lobby notifications as case 1.
							if(cs_player_self_data.getInstance.WebType==2)
							{
								if(GameConfig.DEBUG)
									Debug.Log("_btn_bind_fb");
								cs_net_sender.getInstance.sendGetBindToken();
							}else
							{
								LobbyTableSubject.Instance.SubjectNotify (1007, null); // 清掉
								LobbyTableSubject.Instance.SubjectNotify (1013, null); // 清掉
							}
							break;	

					}
					}

					// Only case 0 with a theme leaves _block at 0, which keeps the panel open
					// while the download runs.
					if(_block != 0)
					{
						RemoveAllFromQuestList();
						daily_timer.Stop ();
						visible = false;
					}
					return true;
				}

				if(e.fromGameObj.Equals(_saveIDtoInfo[i].getBtn_Award))
				{
					int _ID = _saveIDtoInfo[i].getID;
					// Sends the save ID. The result comes back as DAILYQUEST 1004, which shows the
					// reward message.
					cs_net_sender.getInstance.sendClientAction(51,1,_ID);
					return true;
				}

				if(e.fromGameObj.Equals(_saveIDtoInfo[i].getBtn_ItemCard))
				{
					int _xmlID = _saveIDtoInfo[i].getXmlID;
					cs_dailyquest_xml _xml = cs_xml_data.getInstance.GetDailyQuestData(_xmlID);
					// This branch does not return, so the loop keeps checking the remaining
					// quests. The method still returns true at the end.
					cs_net_sender.getInstance.sendClientAction(65, 5, _xml.getValue);
				}
			}
			
			return true;
		}
		
		return false;
	}


	protected override void V_OnNguiBridge(Subject suject,int notify_kind,ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch(notify_kind)
			{
				case 1040:
					// 換語系/購買完-> 顯示出來.
					if(visible==false)
						visible = true;
					
					break;

				case 1056:
					// 關閉介面
					RemoveAllFromQuestList();
					daily_timer.Stop ();
					visible = false;
					break;

			}
		}

		if(suject.getSubjectKind() == SubjectKind.DAILYQUEST)
		{
			switch(notify_kind)
			{

			case 1000:
				// 開始計時器
				daily_timer.Start();
				// The timer starts before _times is set from args[0]. The first tick comes one
				// second later.
				_times = (int)args[0];

				break;

			case 1001:
				// 更新剩餘時間
				if(visible == true)
				{
					// The label shows the count kept by onDecSec. At zero or below the panel hides
					// and the list is cleared, but the timer is not stopped here.
					_time.text = GMethod.getTimeFromSec(_times);
					if(_times <= 0)
					{
						visible = false;					
						RemoveAllFromQuestList();
					}
				}

				break;

			case 1005:

					bindGameObject("load_page").SetActive(false);

					break;

			// The args hold the count and then parallel arrays: save IDs, XML IDs, statuses, theme
			// IDs at index 4 and values at index 5. A save ID that is already in the dictionary
			// throws on Add.
			case 1002:

				// 清掉任務列表
				RemoveAllFromQuestList();

				// 進入產生列表祥節
				int count = (int)args[0];
				int[] savelist = (int[])args[1];
				int[] Xml_List = (int[])args[2];
				int[] Status_List = (int[])args[3];
				int[] Value_List = (int[])args[5];
				int[] ThemeID_List = (int[])args[4];

				for(int i=0;i<count;i++)
				{

					quest_info _quest_info = new quest_info();
					_quest_info.init(savelist[i], Xml_List[i], ThemeID_List[i], Status_List[i], Value_List[i]);

					// ID[SaveID] 字典索引 TO 任務實體歐
					_saveIDtoInfo.Add(savelist[i], _quest_info );
				}

				List<int>	savelist_id		= new List<int> ();
				List<int>	noGoto_savelist_id	= new List<int> ();
				List<long>	noGoto_sortlist_id  = new List<long> ();
				List<int>	noCheck_savelist_id	= new List<int> ();
				List<int>	Check_savelist_id  	= new List<int> ();
				List<long>	noCheck_sortlist_id = new List<long> ();
				List<int>	Awarded_savelist_id	= new List<int> ();

				// Quests whose XML parameter 3 is below 11 form the first group, sorted by that
				// parameter. The rest are split by status: 1 keeps key order, 0 is sorted by
				// parameter 3, and 2 goes last. Quests with any other status are not shown.
				for (int i=1;i<_saveIDtoInfo.Count + 1;i++)
				{
					if (_saveIDtoInfo.ContainsKey(i)) {
							

					int _xmlID = _saveIDtoInfo[i].getXmlID;
					cs_dailyquest_xml _questXml = cs_xml_data.getInstance.GetDailyQuestData(_xmlID);
					
					long _block = _questXml.getParam(3);

					if( _block< 11 )
					{
						noGoto_savelist_id.Add(i);
						noGoto_sortlist_id.Add( _questXml.getParam(3) );
					}
					else{
						switch(_saveIDtoInfo[i].getStatus){
						case 0:
							noCheck_savelist_id.Add(i);
							noCheck_sortlist_id.Add( _questXml.getParam(3) );
							break;
						case 1:
							Check_savelist_id.Add(i);
							break;
						case 2:
							Awarded_savelist_id.Add(i);
							break;
						}
					}
					}
				}

				// 各列表內部做排序
				noGoto_savelist_id = SortData (noGoto_savelist_id, noGoto_sortlist_id);
				noCheck_savelist_id = SortData (noCheck_savelist_id, noCheck_sortlist_id);

				// 列表重組
				savelist_id.AddRange (noGoto_savelist_id); 
				savelist_id.AddRange (Check_savelist_id);
				savelist_id.AddRange (noCheck_savelist_id);
				savelist_id.AddRange (Awarded_savelist_id);

				// 依序產生任務節點
				for(int i=0;i<savelist_id.Count;i++)
				{
					quest_info _quest_info = _saveIDtoInfo[savelist_id[i]];
					setDayQuizInfo(i,_quest_info);

					// A line goes after every row except the last, so n rows get n-1 lines.
					if(i<savelist_id.Count-1)
						SetLine(i);
				}

				savelist_id.Clear ();
				noGoto_savelist_id.Clear ();
				noGoto_sortlist_id.Clear ();
				noCheck_savelist_id.Clear ();
				noCheck_sortlist_id.Clear ();
				Check_savelist_id.Clear ();
				Awarded_savelist_id.Clear ();

				break;


			case 1003:
				// 更新任務狀態
				if(visible == true)
				{
					int Recv_SaveID = (int)args[0];
					int Recv_Param = (int)args[1];
					int Recv_Status = (int)args[2];

					// Reads only args[0] and args[2]. A save ID that is not in the dictionary
					// throws.
					quest_info _quest_info = _saveIDtoInfo[Recv_SaveID];
					_quest_info.UpdateInfo ( Recv_Status );
				}

					break;

			case 1004: // 取得獎勵成功	
		
				ArrayList msgData = new ArrayList();

				int RecvSaveID = (int)args[0];
				int RecvXmlID = _saveIDtoInfo[RecvSaveID].getXmlID;

				cs_dailyquest_xml _xml = cs_xml_data.getInstance.GetDailyQuestData(RecvXmlID);
				
				int Reward_Type = _xml.getReward_Type;
				// The secondary amount is 4% of the XML value. For example, a value of 5000 gives
				// 200.
				float Dcoin = _xml.getValue * 0.04f;
				int Multiper = (int)args[1];

				string AwardStrData = "";

				switch(Reward_Type){
					case 1:
					// Reward types 1 and 4 show the same localized text 43106, filled with the
					// multiplier from args[1] and that 4% amount.
					AwardStrData	= string.Format(GMethod.getLocalizeString("43106"),Multiper,Dcoin); 

					msgData.Add(2);
					msgData.Add(AwardStrData);
					msgData.Add("dayquiz");
					cs_main.getInstance.getCsMM.addMessage(1, msgData, MsgUniqueType.NORMAL);
						break;

					case 4:
					AwardStrData	= string.Format(GMethod.getLocalizeString("43106"),Multiper,Dcoin); 

					msgData.Add(2);
					msgData.Add(AwardStrData);
					msgData.Add("dayquiz");
					cs_main.getInstance.getCsMM.addMessage(1, msgData,MsgUniqueType.NORMAL);
						break;

					case 5:

					// Item card data is looked up at the XML value minus one. Its name string
					// replaces %gift in string 1416, which is sent as message type 103.
					cs_item_card_data_xml _data = cs_xml_data.getInstance.getItemCardData( _xml.getValue - 1);
						AwardStrData = string.Format(cs_xml_data.getInstance.getStr(1416).Replace("%gift",string.Format(cs_xml_data.getInstance.getStr(_data.name_id))));
					msgData.Add(2);
					msgData.Add(AwardStrData);
					cs_main.getInstance.getCsMM.addMessage(103, msgData,MsgUniqueType.NORMAL);
						break;
				
				default:
					Debug.Log("錯誤的獎勵類別");
						break;
				}
					break;
			}

		}

		if(suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
		{

			switch(notify_kind)
			{

			// 接收遊戲房間列表完成		
			case 1000:
				
				int game_id2 = _game_id;
				int slot_id = _slot_id;
				
				// The join happens only when args[0] equals the stored slot ID, args[2] is true,
				// and a Goto click is still pending. The flag is then cleared so a later list does
				// not trigger a second join.
				if((int)args[0] == slot_id && (bool)args[2] == (bool)true && _join_game == true)
				{
					GMethod.tryJoinGameAreaActivity(_game_id,_slot_id);
					_join_game = false;
				}

				break;
				
			// 關閉讀取頁面
			case 1001:
				bindGameObject("load_page").SetActive(false);
				
				break;
			}
		
		
		}
			
	}
	
	protected override void V_postVisible(bool isVisible)
	{
		// Keeps the panel object's active state the same as visible.
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
			
	}

	protected void SetLine(int number)
	{
		GameObject inQuest;
		GameObject o_prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/list_dailyquest_line", typeof(GameObject)) as GameObject ;
	
		inQuest = UnityEngine.GameObject.Instantiate(o_prefab) as GameObject;
		
		_inGrid.Add(inQuest);

		inQuest.transform.parent = _grid.transform;
		inQuest.transform.localPosition = new Vector3(0,-70+number*-140,0);
		inQuest.transform.localScale = Vector3.one;
		inQuest.name = "Line_"+number.ToString();
	}

	/// <summary>
	/// An in-place bubble sort of ItemID by SortID. Both lists are changed and ItemID itself is
	/// returned. It swaps only on strictly smaller keys, so equal keys keep their order, and it
	/// stops after a pass with no swap. For example, keys [5,2,9] with IDs [a,b,c] become [2,5,9]
	/// with [b,a,c] after one pass, and the second pass ends the loop.
	/// </summary>
	public List<int> SortData(List<int> ItemID,List<long> SortID)
	{
		int maxrow = ItemID.Count;
		int exchange = 1;
		int k = 1;
		while((k <= maxrow-1) && (exchange==1))
		{
			exchange = 0;
			for (int j=1;j<=(maxrow-1);j++)
			{
				if (SortID[j]<SortID[j-1])
				{
					long temp = SortID[j];
					int index = ItemID[j];
					
					SortID[j] = SortID[j-1];
					ItemID[j] = ItemID[j-1];

					SortID[j-1] = temp;
					ItemID[j-1] = index;

					exchange=1;
				}
			}
			k = k + 1;
		}
		return ItemID;
	}

	private void RemoveAllFromQuestList()
	{
		// Clears the quest map and destroys every row and line together, so indices and scene
		// objects never get out of step.
		_saveIDtoInfo.Clear ();

		for(int i=0;i<_inGrid.Count;i++)
			GameObject.Destroy(_inGrid[i]);

		_inGrid.Clear();
	}

	/// <summary>
	/// Creates row number at y = number * -140, binds its child controls, fills its text and icon,
	/// then hands the controls to info. The bind paths depend on the "Quest_" name being set before
	/// the binds.
	/// </summary>
	public void setDayQuizInfo(int number,quest_info info)
	{
		if(GameConfig.DEBUG)
			Debug.LogWarning(info.getID + "	" + info.getXmlID + "	" + info.getStatus + "	" + info.getThemeID + "	" + info.getValue);
		GameObject inQuestInfo;
		GameObject o_prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/list_dailyquest_info", typeof(GameObject)) as GameObject ;
		
		inQuestInfo = UnityEngine.GameObject.Instantiate(o_prefab) as GameObject;
		
		_inGrid.Add(inQuestInfo);

		inQuestInfo.transform.parent = _grid.transform;
		inQuestInfo.transform.localPosition = new Vector3(0,number*-140,0);
		inQuestInfo.transform.localScale = Vector3.one;
		inQuestInfo.name = "Quest_"+number.ToString();

		GameObject btn_Goto 	 = bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/button_Goto");
		GameObject btn_Award	 = bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/button_Award");
		GameObject obj_btn_ItemCard = bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/button_ItemCard");
		GameObject obj_Awarded	 = bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_Awarded");
		GameObject obj_NoGoto	 = bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_NoGoto");

		UILabel quest_name = bindLabel ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_name");
		UILabel quest_type = bindLabel ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_type");
		UILabel quest_exp = bindLabel ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_exp");
		UILabel quest_coin = bindLabel ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_coin");

		UISprite quest_icon		= bindSprite ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/icon");

		cs_dailyquest_xml xml_info = cs_xml_data.getInstance.GetDailyQuestData (info.getXmlID);
		// 未連線
		if (xml_info.getBlock == 2) {
			btn_Goto.SetActive(false);
			btn_Award.SetActive(false);
			obj_Awarded.SetActive(false);
			obj_NoGoto.SetActive(false);
			obj_btn_ItemCard.SetActive (false);

			bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_coin").SetActive(false);
			bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_exp").SetActive(false);
			
			bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/sprite_exp").SetActive(false);
			

			GameObject quest_WildMagic = bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_WM1");
			quest_WildMagic.SetActive(true);
			quest_WildMagic.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(9089);
			
			quest_WildMagic = bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_WM2");
			quest_WildMagic.SetActive(true);
			if(info.getStatus == 0)
				quest_WildMagic.GetComponent<UILabel>().text = "( "+cs_xml_data.getInstance.getStr(9086)+" )";
			else
				quest_WildMagic.GetComponent<UILabel>().text = "( "+cs_xml_data.getInstance.getStr(9087)+" )";
		}
			
		// Reward type 5 shows only the item card button. Its icon comes from item card data at XML
		// value minus one.
		if (xml_info.getReward_Type == 5) {
			btn_Goto.SetActive(false);
			btn_Award.SetActive(false);
			obj_btn_ItemCard.SetActive (true);
			obj_Awarded.SetActive(false);
			obj_NoGoto.SetActive(false);
			cs_item_card_data_xml item_id = cs_xml_data.getInstance.getItemCardData( xml_info.getValue - 1 );
			obj_btn_ItemCard.transform.Find("background").GetComponent<UISprite>().spriteName = item_id.icon_id;

			bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_coin").SetActive(false);
			bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/label_exp").SetActive(false);
			
			bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/sprite_exp").SetActive(false);
			bindGameObject ("obj_quest_list/obj_scroll_view/grid/"+inQuestInfo.name+"/obj_info/sprite_coin").SetActive(false);

		}

		string quest_value = info.getValue.ToString();
		// For blocks 1 and 8, except XML ID 1, a positive value is shown in cash format. Otherwise
		// the raw integer is shown.
		if(xml_info.getBlock == 1 || xml_info.getBlock == 8)
		{
			if(info.getXmlID != 1)
				if(info.getValue > 0)
					quest_value =  GMethod.conversionCash(info.getValue,2);
		}

		string game_score = GMethod.conversionCash(xml_info.getParam (0),2);
		if(xml_info.getBlock == 1 || xml_info.getBlock == 8)
		{
			if(info.getXmlID != 1)
				if(xml_info.getParam (0) > 0)
					game_score = GMethod.conversionCash(xml_info.getParam (0),2);
		}

		string game_name;
		// Theme IDs above zero map to string 3000 + theme ID. Zero or below leaves the %S3
		// placeholder empty.
		if(info.getThemeID > 0){
            game_name = cs_xml_data.getInstance.getStr(3000 + info.getThemeID);
		}else{
			game_name = string.Empty;
		}
		string PlayHour = GMethod.conversionCash(xml_info.getParam (1),0);

		string iconid = "itemicon_"+xml_info.getIcon_ID.ToString();


		// Both title and content replace the placeholders %S1 to %S4 with the value, score, game
		// name and play hours.
		quest_name.text   = cs_xml_data.getInstance.getStr (xml_info.getList_Title_ID).Replace("%S1",quest_value).Replace("%S2",game_score).Replace("%S3",game_name).Replace("%S4",PlayHour);
		quest_type.text	  = cs_xml_data.getInstance.getStr (xml_info.getList_Content_ID).Replace("%S1",quest_value).Replace("%S2", game_score).Replace("%S3",game_name).Replace("%S4",PlayHour);

		// Exp shows 4% of the XML value, and coin shows the value itself.
		quest_exp.text	  = "+"+GMethod.conversionCash((((double)xml_info.getValue)*0.04),2);
		quest_coin.text	  = "+"+GMethod.conversionCash((xml_info.getValue),2);
		
		// The atlases are checked in order, so the last one that contains the sprite wins. If none
		// contains it, the atlas from the prefab is kept.
		if(_iconAtlas1.GetSprite (iconid) != null )
			quest_icon.atlas = _iconAtlas1;
		
		if(_iconAtlas2.GetSprite (iconid) != null )
			quest_icon.atlas = _iconAtlas2;
		
		if(_iconAtlas3.GetSprite (iconid) != null )
			quest_icon.atlas = _iconAtlas3;

		quest_icon.spriteName = iconid;
		
		// initObject must come before UpdateInfo, which toggles these controls by the stored
		// status.
		info.initObject (btn_Goto,btn_Award,obj_Awarded,obj_NoGoto,obj_btn_ItemCard);
		info.UpdateInfo (info.getStatus);
	}


	/// <summary>
	/// Restarting the timer begins a full second again from now. A count of zero or below goes
	/// straight to onDecSec, which stops the timer.
	/// </summary>
	public void setRemainSec(int sec){

		daily_timer.Stop ();
		daily_timer.Interval = 1000;
		daily_timer.Start ();
		
		_times = sec;

		if(_times <= 0)
			onDecSec(null,null);
	}


	/// <summary>
	/// Each tick removes one second and restarts the timer through setRemainSec. For example, 2
	/// becomes 1, then 0, and setRemainSec(0) calls back here to stop. The label is updated only by
	/// DAILYQUEST 1001.
	/// </summary>
	public void onDecSec(System.Object source, System.Timers.ElapsedEventArgs e)
	{
		if(_times > 0){
			_times -= 1;
			setRemainSec(_times);
		}else{
			daily_timer.Stop();
		}
	}
}

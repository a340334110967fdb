/*
 * Runs a tournament menu that shows three tournament areas side by side. Each area is a row with
 * its playable games, prize and leader labels and a countdown bar; the menu also has an
 * information page and an area-detail page, both built on first use, and a ranking list. V_Create
 * instantiates the three rows and the rank rows. V_OnNguiBridge fills them from tournament and
 * lobby-table notifications, and V_OnNguiWndEvent turns clicks and drags into paging, downloads,
 * scene changes and server requests. Update advances each row's countdown every frame and asks the
 * server for fresh area data every ten seconds. The outer class owns every nested helper and
 * routes events to them by comparing the clicked GameObject with their buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class cs_ngui_tournament_lobby : cs_ngui_base
{
	
	/// <summary>
	/// Scales the per-rank prize values read from XML into a fraction of an area's prize. A value
	/// of 2500 becomes 0.25, so an area prize of 10000 yields 2500.
	/// </summary>
	private const float PRIZE_RATE = 0.0001f;
	/// <summary>
	/// Page ids used by gotoPage; gotoPage rejects anything outside TOURNAMENTS..RANKING.
	/// </summary>
	public const int TOURNAMENTS = 0;
	public const int INFORMATION = 1;
	public const int RANKING = 2;
	/// <summary>
	/// Number of area rows that Update and gotoPage iterate, matching the three rows V_Create
	/// builds.
	/// </summary>
	private const int MAX_TOURNAMENT_ROW_NUM = 3;

	/// <summary>
	/// Tournament type ids 1..3, used by setBgTheme to choose a title sprite and flag colour.
	/// </summary>
	private const int TYPE_GREEN = 1;
	private const int TYPE_BLUE = 2;
	private const int TYPE_RED = 3;

	/// <summary>
	/// Sheet indices of the information page, and also the value Tournament_info.cur_sheet takes.
	/// </summary>
	private const int SHEET_SLOT = 0;
	private const int SHEET_BINGO = 1;
	private const int SHEET_LUCKYSTAR = 2;


	/// <summary>
	/// Map sprite names indexed by (map number - 1), where the map number comes from
	/// getTournamentMap. For example, map 1 selects "world_egypt" and map 22 selects
	/// "world_brazil".
	/// </summary>
	private string[] areaString = new string[] {
		"world_egypt", "world_africa",  //第1-2張圖
		"world_germany", "world_france","world_netherlands", "world_italy", "world_united kingdom", //第3-7張圖
		"world_russia", "world_taiwan","world_japan", "world_hong kong", "world_singapore",	//第8-12張圖
		"world_china", "world_maraysia", "world_south korea",	//13-15圖
		"world_australia", "world_new zealand", //大洋洲 16-17
		"world_canada", "world_united states",	//北美洲 18-19
		"world_argentine",						//南美洲 20
		"world_spain",							//歐洲 21
		"world_brazil"							//南美洲 22
	};

	/// <summary>
	/// One area row. It decides from XML flags whether the area offers slots, scratch cards, bingo
	/// or horse racing, builds the matching game buttons, pages them two per screen, and shows the
	/// leader name, prize and a countdown that falls back to a pending label when the time runs
	/// out.
	/// </summary>
	class Tournament_slots : cs_ngui_select_table_base
	{
		private GameObject _go;
		private double _winnerScore;
		private double _prize;
		private cs_tournament_club_data _cs_tournament_club_data;
		private cs_tournament_person_data _cs_tournament_person_data;
		private int _dataType;
		
		/// <summary>
		/// Remaining seconds of the current round; -1 means no countdown is running, and timeUpdate
		/// then does nothing.
		/// </summary>
		private int _curTime = -1;
		/// <summary>
		/// Length of a full round from XML; it is the denominator of the time-bar fraction.
		/// </summary>
		private int _maxRunTime = 9999;
		
		/// <summary>
		/// Accumulates frame time so the countdown steps once per second.
		/// </summary>
		private float _tempTime;

		private UILabel _label_gold;
		private UILabel _label_name;
		private UILabel _label_title;

		private UILabel _clock_sec;
		private UILabel _clock_secPending;
		private UISprite _timeBar;

		private GameObject _obj_ListAnchor;
		private GameObject _btn_back;
		private GameObject _btn_next;
		private int _curPage;

		private GameObject _bg_theme;

		private GameObject _btn_bingo;
		private GameObject _btn_horseracing;

		/// <summary>
		/// Holds 70000 when the row lists scratch games and 80000 when it holds the horse-racing
		/// button; -1 otherwise. Click handling and findSlotsListRow branch on it.
		/// </summary>
		private int _otherGameID = -1;
		private int _tournamentType;

		private bool _isScratch;

		/// <summary>
		/// Stores the widgets of a freshly instantiated row and calls init right away, so the row
		/// is fully laid out and shows page 0 once construction returns.
		/// </summary>
		public Tournament_slots(GameObject go, int tournamentType, UILabel label_gold, UILabel label_title, UILabel label_name, UILabel label_time, UILabel label_timePending, UISprite timeBar,
			                    GameObject btn_back, GameObject btn_next, GameObject obj_slotsList, GameObject obj_bg_theme, GameObject btn_bingo, GameObject btn_horseracing)
		{
			_go = go;
			_tournamentType = tournamentType;
			_label_gold = label_gold;
			_label_title = label_title;
			_label_name = label_name;
			_clock_sec = label_time;
			_clock_secPending = label_timePending;
			_timeBar = timeBar;
			_btn_back = btn_back;
			_btn_next = btn_next;
			// Game buttons are parented under this anchor; paging moves the anchor instead of the
			// buttons.
			_obj_ListAnchor = obj_slotsList.transform.Find ("list_anchor").gameObject;
			_bg_theme = obj_bg_theme;
			_btn_bingo = btn_bingo;
			_btn_horseracing = btn_horseracing;
			_curTable = 3;

			init ();
		}

		#region - const vars -
		
		public GameObject getGo 
		{
			get { return _go; }
		}

		public cs_tournament_club_data cs_tournament_club_data 
		{
			set { _cs_tournament_club_data = value; }
			get { return _cs_tournament_club_data; }
		} 

		public cs_tournament_person_data cs_tournament_person_data 
		{
			set { _cs_tournament_person_data = value; }
			get { return _cs_tournament_person_data; }
		} 

		public int dataType 
		{
			set { _dataType = value; }
			get { return _dataType; }
		}

		public UILabel label_name 
		{
			get { return _label_name; }
		}

		public GameObject btn_back 
		{
			get { return _btn_back; }
		}

		public GameObject btn_next 
		{
			get { return _btn_next; }
		}

		public int maxPage 
		{
			get { return _maxPage; }
		}

		public int curPage 
		{
			get { return _curPage; }
		}

		public GameObject bg_theme 
		{
			get { return _bg_theme; }
		}

		public GameObject btn_bingo 
		{
			get { return _btn_bingo; }
		}

		public GameObject btn_horseracing 
		{
			get { return _btn_horseracing; }
		}

		public double winnerScore 
		{
			get { return _winnerScore; }
		}

		public double prize 
		{
			get { return _prize; }
		}

		public int OtherGameID 
		{
			get { return _otherGameID; }
			set { _otherGameID = value; }
		}



		#endregion
		/// <summary>
		/// Resets the labels and finds the area's map number and round length. It then reads four
		/// game flags (slot, bingo, horse racing, scratch) and builds only the first enabled kind
		/// in that priority order: slot or scratch, then bingo, then horse racing.
		/// </summary>
		private void init()
		{
			_timeBar.fillAmount = 1;
			_curPage = 0;
			// The map number offsets a string id for the area title below.
			int arenaNum = cs_xml_data.getInstance.getTournamentMap (_tournamentType);
			_label_gold.text = "0";
			_label_name.text = "NoName";
			_label_title.text = cs_xml_data.getInstance.getStr (499 + arenaNum); //區塊名稱
			_clock_sec.text = "0:00:00";
			_clock_secPending.transform.gameObject.SetActive (false);

			_maxRunTime = cs_xml_data.getInstance.getTournamentRunTime (_tournamentType); //最大比賽時間

			//當區域錦標賽只有 一個 10 槽機時，_btn_back _btn_next 預設會顯示，所以這裡要先initial 一下，預設隱藏
			_obj_ListAnchor.transform.parent.gameObject.SetActive (false);
			// Bingo, horse-racing and both arrows start hidden; only the branch chosen below turns
			// the needed ones back on.
			_btn_bingo.gameObject.SetActive(false);
			_btn_horseracing.gameObject.SetActive(false);

			_btn_next.gameObject.SetActive (false);
			_btn_back.gameObject.SetActive (false);

			int _type1 = 0; //老虎機
			int _type2 = 0; //賓果
			int _type3 = 0; //賽馬
			int _type4 = 0; //刮刮樂
			// Index 0..3 selects slot, bingo, horse racing or scratch; a value of 1 means that
			// game kind is enabled for this tournament type.
			_type1 	= cs_xml_data.getInstance.getTournamentGame (_tournamentType, 0);
			_type2 	= cs_xml_data.getInstance.getTournamentGame (_tournamentType, 1);
			_type3 	= cs_xml_data.getInstance.getTournamentGame (_tournamentType, 2);
			_type4 	= cs_xml_data.getInstance.getTournamentGame (_tournamentType, 3);

			_isScratch = _type4 == 1 ? true : false;

			// When both slot and scratch are flagged, the slot bet ids win, because the inner
			// check tests slots first.
			if( _type1 == 1 || _type4 == 1 )
			{
				// 刮刮樂與老虎機設定
				// 設定隱藏所有用來展示slot的object。
				// 但先判斷這個區塊是否有可以玩的遊戲，如果有，把 _btn_back _btn_next 設為顯示
				if (_type1 == 1) {
					this._all_bet_id = cs_xml_data.getInstance.getTournamentSlotsBetIdByType (_tournamentType);
				} else {
					this._all_bet_id = cs_xml_data.getInstance.getTournamentScratchIdByType( _tournamentType );
				}

				// Two games fit on one page, so the page count is the id count divided by two,
				// rounded up. For example, 5 ids give 5 % 2 = 1, so _maxPage = 2 + 1 = 3; 4 ids
				// give exactly 2.
				int dev = _all_bet_id.Count % 2;

				if( dev == 0 )
				{
					_maxPage = _all_bet_id.Count / 2;
				}
				else
				{
					_maxPage = _all_bet_id.Count / 2 + 1;
				}

				_obj_ListAnchor.transform.parent.gameObject.SetActive (true);

				// The arrows appear only when there is more than one page to move between.
				if( _maxPage > 1 )
				{
					_btn_next.gameObject.SetActive (true);
					_btn_back.gameObject.SetActive (true);
				}

				if (_type1 == 1) {
					initTable (_all_bet_id);
				} else {
					// Marks the row as a scratch row before building it; click handling tests
					// OtherGameID == 70000 to take the scratch join path.
					_otherGameID = 70000;
					initScratchTable (_all_bet_id);
				}

			}

			else if (_type2 == 1) {
				// BINGO 設定
				_btn_bingo.gameObject.SetActive (true);


			}

			else if (_type3 == 1) {
				// 賽馬設定

				_btn_horseracing.gameObject.SetActive(true);

				// Flags the horse-racing component as running in tournament mode before the button
				// for it is built.
				cs_main.getInstance.getCsHorseRacing.IsTournament = true;

				_otherGameID = 80000;

				// Builds the single horse-racing game button under the horse-racing button rather
				// than under the paged list anchor.
				initOtherTable( 80000, _btn_horseracing.gameObject );

			}

			else 
			{
				// 雙都沒有，顯示可以玩的遊戲。
				_btn_bingo.gameObject.SetActive (false);
				_btn_horseracing.gameObject.SetActive(false);

				_obj_ListAnchor.transform.parent.gameObject.SetActive (true);
				
				// The fallback shows the list and the arrows using whatever _maxPage already
				// holds, since no bet ids are loaded in this branch. After the branches, the row
				// always opens on page 0 in pending state until the first data update arrives.
				if( _maxPage > 1 )
				{
					_btn_next.gameObject.SetActive (true);
					_btn_back.gameObject.SetActive (true);
				}
			}




			// 不論如何都先顯示第0頁。
			this.setPage(_curPage);

			// 等待發fun。
			pending();
		}

		/// <summary>
		/// Builds one game button per bet id in the given order. The prefab is instantiated under
		/// the list anchor at x = -70 + i*150, so ids 0 and 1 sit at -70 and 80, and each later
		/// pair is one 300-unit page further right.
		/// </summary>
		protected override void initTable(List<int> xmlOpenList)
		{
			//更新出有開啟的slot機台以及輪播按鈕
			for(int i=0; i<xmlOpenList.Count; i++)
			{
				int bet_id = DefSlotID.UNKNOWN_NUMBER_PREFIX + i;
				bet_id = xmlOpenList[i];
				
				GameObject cloneObj;
				// The same lobby game prefab is used for every slot button; only its name and bet
				// id differ.
				UnityEngine.Object obj = ResourcesBundleLoader.Load( "_prefab/ngui/lobby/game_", typeof(GameObject) );
				cloneObj = (GameObject)UnityEngine.Object.Instantiate(obj);
				
				cloneObj.transform.parent = this._obj_ListAnchor.transform;
				cloneObj.transform.localPosition = new Vector3(-70 + i*150, -10, -10);
				cloneObj.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
				// The name must be set before the Find calls below, because they locate children
				// through the path "game_<bet_id>/...".
				cloneObj.name = "game_" + bet_id.ToString();
				// The last entry of an odd-length list is placed at x 0; a single id therefore
				// sits at 0 instead of -70.
				if (xmlOpenList.Count % 2 == 1 && i == xmlOpenList.Count - 1)
				{
					cloneObj.transform.localPosition = new Vector3(0, -10, -10);
				}


				// These child paths must exist in the game prefab, or .gameObject on the null Find
				// result throws.
				GameObject _btn_tobetMenu = _obj_ListAnchor.transform.Find(string.Format("game_{0}/button_table", bet_id)).gameObject;
				GameObject _btn_download = _obj_ListAnchor.transform.Find(string.Format("game_{0}/button_download", bet_id)).gameObject;
				UILabel _label_download_mb = _obj_ListAnchor.transform.Find(string.Format("game_{0}/button_download/Label", bet_id)).GetComponent<UILabel>();
				
				GameObject _obj_lock_sprite = _obj_ListAnchor.transform.Find(string.Format("game_{0}/Sprite_lock", bet_id)).gameObject;
				GameObject unlock_info = null;
				unlock_info = _obj_ListAnchor.transform.Find(string.Format("game_{0}/unlock_obj", bet_id)).gameObject;

				
				// The table is registered in _btn_game under its bet id, which is the key that
				// click handling, setUnlockNum and findSlotsListRow use later.
				cs_table_info table = new cs_table_info();
				table.setBackgroundAtlas(bet_id);
				table.init(bet_id, cloneObj, _btn_tobetMenu, _btn_download, _label_download_mb, _obj_lock_sprite, unlock_info);
				table.hideUnlockInfo();
				
				unlock_info.transform.localPosition = new Vector3(0, -40, unlock_info.transform.localPosition.z);
				
				_btn_game.Add(bet_id, table);
				
				int playerlv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
				
				// 由於 comingsoon 設定先進 if 內執行
				table.isComingsoon = true;
				// The button starts greyed out and disabled; checkDownloadAndUnlocked then decides
				// its real state from the player's level.
				table.getBtn.GetComponent<UIButton>().disabledColor = new Color(0.51764f, 0.51764f, 0.51764f , 1f);
				table.getBtn.GetComponent<UIButton>().isEnabled = false;
				table.checkDownloadAndUnlocked(playerlv , false);

				// A cached bundle marks the game as fully downloaded at once, with progress 100.
				if( checkCacheData( bet_id, false ) )
				{
					table.setProgress(100,true);
				}
				
				// Runs after every button so that any web download that is ready is picked up as
				// each table is added.
				checkReadyWebDownload();
			}
			
		}

		/// <summary>
		/// 更新所有遊戲鎖定顯示等級。
		/// </summary>
		public void setUnlockNum() {
			// A live slot event can override the unlock level of the one bet id it names. Every
			// listed game then redraws its lock number through the delegate that V_Create
			// attaches, so this must run after that assignment.
			cs_slots_event_data_lv_limit tempEvent = cs_main.getInstance.SlotEventData;
			
			for( int i = 0 ; i < this._all_bet_id.Count ; i++ )
			{
				int betID = _all_bet_id[ i ]; 

				// The event applies only when its nBetID matches this game; other games keep their
				// own slot_level.
				if (tempEvent != null && tempEvent.nBetID == betID) {
					_btn_game[ betID ].slot_level = tempEvent.dwLvLimit;
				}
				
				_btn_game[ betID ].createUnLockLv( "share_no_num", _btn_game[ betID ].slot_level, -1f, _btn_game[ betID ].sprite_unlock_info, 8 );
			}
		}

		/// <summary>
		/// Clamps the page into 0.._maxPage-1, slides the list anchor left by 300 units per page
		/// and disables the arrow at either end. For example, with _maxPage 3, setPage(4) clamps to
		/// 2, moves the anchor to x -600 and disables the next arrow.
		/// </summary>
		public void setPage(int page)
		{
			// Clamping makes out-of-range arrow presses and drags harmless; pressing back on page
			// 0 stays on page 0.
			if (page < 0)
			{
				page = 0;
			}

			if (page > _maxPage-1)
			{
				page = _maxPage-1;
			}
			
			// Both arrows are re-enabled first so that only the edge checks below decide which one
			// ends up disabled.
			setBtnEnable(_btn_next, true);
			setBtnEnable(_btn_back, true);

			// Only pages 0 to 2 have an offset here; for any other page the anchor keeps its
			// previous position.
			switch(page)
			{
			case 0:
				_obj_ListAnchor.transform.localPosition = Vector3.zero;
				break;
				
			case 1:
				_obj_ListAnchor.transform.localPosition = new Vector3(-300, 0, 0);
				break;
				
			case 2:
				_obj_ListAnchor.transform.localPosition = new Vector3(-600, 0, 0);
				break;
			}
			
			_curPage = page;
			
			// With _maxPage 0 the clamp above yields -1, which matches this test, so only the next
			// arrow is disabled.
			if (_curPage == maxPage-1)
			{
				setBtnEnable(_btn_next, false);
			}
			
			if (_curPage == 0)
			{
				setBtnEnable(_btn_back, false);
			}
		}

		public GameObject getAnchor()
		{
			return _obj_ListAnchor;
		}

		/// <summary>
		/// Enables or disables the UIButton on the given object, which also switches the button's
		/// disabled colour.
		/// </summary>
		private void setBtnEnable(GameObject btn, bool enable)
		{
			UIButton _btn_back = btn.GetComponent<UIButton>();
			_btn_back.isEnabled = enable;
		}

		public void setGameVisible(int index)
		{
			base.setGameBtnVisible(index);
		}

		/// <summary>
		/// Clears the top label of every game in a tournament row, whatever title type is asked
		/// for.
		/// </summary>
		protected override void setGameTitle( int bet_id, int titleType )
		{
			this._btn_game[bet_id].setTopLabel( -1 );
		}

		/// <summary>
		/// Builds the single horse-racing game button as a child of the target button. Its prefab
		/// name, child paths and table name use the text name looked up from the game id, while
		/// _btn_game is keyed by the numeric id.
		/// </summary>
		void initOtherTable( int _otherGameID, GameObject _target )
		{
			int betID = _otherGameID;
			// The game id must be a key of OTHER_GAME_NAME, otherwise the lookup throws before any
			// object is made.
			string bet_id_word = DefOtherGame.OTHER_GAME_NAME[ betID ];
			
			GameObject cloneObj;
			UnityEngine.Object obj = ResourcesBundleLoader.Load( "_prefab/ngui/lobby/game_", typeof(GameObject) );
			cloneObj = (GameObject)UnityEngine.Object.Instantiate(obj);
			
			// The clone sits at the target's origin with the same 0.65 scale that the slot buttons
			// use.
			cloneObj.transform.parent = _target.transform;
			cloneObj.transform.localPosition = new Vector3(0, 0, -10);
			cloneObj.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
			cloneObj.name = "game_" + bet_id_word;

			GameObject _btn_tobetMenu = _target.transform.Find( string.Format( "game_{0}/button_table" ,bet_id_word ) ).gameObject;
			GameObject _btn_download =_target.transform.Find( string.Format( "game_{0}/button_download" , bet_id_word ) ).gameObject;
			UILabel _label_download_mb =_target.transform.Find( string.Format( "game_{0}/button_download/Label" , bet_id_word ) ).GetComponent<UILabel>();

			GameObject _obj_lock_sprite =_target.transform.Find( string.Format( "game_{0}/Sprite_lock" , bet_id_word ) ).gameObject;
			GameObject unlock_info = null;
			unlock_info = _target.transform.Find( string.Format( "game_{0}/unlock_obj" , bet_id_word ) ).gameObject;

			
			cs_table_info table = new cs_table_info();
			
			table.setBackgroundAtlas(betID);
			table.init( bet_id_word, cloneObj, _btn_tobetMenu, _btn_download, _label_download_mb, _obj_lock_sprite, unlock_info );
			// Level 1 is fixed as the unlock level for this button.
			table.slot_level = 1;
			unlock_info.transform.localPosition = new Vector3(0, -40, unlock_info.transform.localPosition.z);
			
			this._btn_game.Add(betID, table);
			
			// Top label type 2 is set here, unlike slot tables, whose setGameTitle override always
			// passes -1.
			table.setTopLabel(2);
			
			int playerlv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			// Unlock and download state uses the variant for non-slot games and takes the player's
			// main level.
			table.checkDownloadAndUnlockedOther( playerlv );
			
			table.root.SetActive(true);

			if( checkCacheData( betID, false ) )
			{
				table.setProgress(100,true);
			}
			
			checkReadyWebDownload();
			
		}

		/// <summary>
		/// Builds scratch-card buttons the same way initTable builds slot buttons, but from a
		/// scratch prefab. Its unlock level comes from the scratch XML keyed by kind id, which is
		/// the bet id minus 70000.
		/// </summary>
		private void initScratchTable( List<int> openList )
		{
			for(int i=0; i<openList.Count; i++)
			{
				int bet_id = openList[ i ];
				
				// For example, bet id 70003 gives kind id 3, which is used for both the XML lookup
				// and the cache check.
				int kind_id = bet_id - 70000;
				
				GameObject cloneObj;
				// Scratch rows use their own tournament prefab; the child paths below must match
				// it.
				UnityEngine.Object obj = ResourcesBundleLoader.Load( "_prefab/ngui/lobby/game_tournament_scratch_" , typeof(GameObject) );
				cloneObj = (GameObject)UnityEngine.Object.Instantiate(obj);
				
				cloneObj.transform.parent = _obj_ListAnchor.transform;
				cloneObj.transform.localPosition = new Vector3(-70 + i*150, -10, -10);
				cloneObj.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
				cloneObj.name = "game_" + bet_id.ToString();
				if (openList.Count % 2 == 1 && i == openList.Count - 1)
				{
					cloneObj.transform.localPosition = new Vector3(0, -10, -10);
				}

				GameObject _btn_tobetMenu = _obj_ListAnchor.transform.Find( string.Format( "game_{0}/button_table" , bet_id ) ).gameObject;
				GameObject _btn_download = _obj_ListAnchor.transform.Find( string.Format( "game_{0}/button_download" , bet_id ) ).gameObject;
				UILabel _label_download_mb = _obj_ListAnchor.transform.Find( string.Format( "game_{0}/button_download/Label" , bet_id ) ).GetComponent<UILabel>();
				
				GameObject _obj_lock_sprite = _obj_ListAnchor.transform.Find( string.Format( "game_{0}/Sprite_lock" , bet_id ) ).gameObject;
				GameObject unlock_info = null;
				unlock_info = _obj_ListAnchor.transform.Find( string.Format( "game_{0}/unlock_obj" , bet_id ) ).gameObject;

				cs_table_info table = new cs_table_info();
				table.init( bet_id, cloneObj, _btn_tobetMenu, _btn_download, _label_download_mb, _obj_lock_sprite, unlock_info );
				
				// 鎖定不顯示
				table.hideUnlockInfo();
				
				unlock_info.transform.localPosition = new Vector3(0, -40, unlock_info.transform.localPosition.z);
				
				this._btn_game.Add(bet_id, table);

				// 判斷level設為多少可以解鎖。

				cs_scratch_data_xml xml = cs_xml_data.getInstance.getScratchData( kind_id );

				// With no XML entry for the kind, the button keeps the default lock state from
				// init and skips the level check.
				if (xml != null) {

					int playerLv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
					int otherLv = xml.getLevel;
					cs_slots_event_data_lv_limit tempEvent = cs_main.getInstance.SlotEventData;
					
					// The event override applies only to an event with a non-zero game id whose
					// bet id equals this scratch bet id.
					if (tempEvent != null && tempEvent.cGameID != 0 && tempEvent.nBetID == bet_id)
					{
						otherLv = tempEvent.dwLvLimit;
					}

					// A player at or above the required level sees the game unlocked and gets its
					// download state checked; otherwise it is shown locked.
					if(playerLv >= otherLv)
					{
						table.setUnlockLevel(false);
						table.checkDownloadAndUnlockedScratch();
					}
					else 
					{
						table.setUnlockLevel(true);
					}
				}

				// The cache is checked by kind id, with the flag set to true for scratch bundles.
				if( checkCacheData( kind_id, true ) )
				{
					table.setProgress(100,true);
				}
				
				checkReadyWebDownload();
			}
		}

		/// <summary>
		/// Sets the bar to cur/max and colours it by thirds: below 0.33 it turns pink, below 0.66
		/// yellow, and up to 1 green. For example, 1200 of 3600 seconds gives 0.333, which is
		/// yellow.
		/// </summary>
		private void setTimeBar(float cur, float max)
		{
			// A max of 0 makes this division produce a non-finite value, so the colour checks
			// below see no valid fraction.
			this._timeBar.fillAmount = cur/max;
			
			if (this._timeBar.fillAmount < 0.33f)
			{
				this._timeBar.color = new Color32(255,135,191,255);
			}
			else if (this._timeBar.fillAmount < 0.66f)
			{
				this._timeBar.color = new Color32(250,231,62,255);
			}
			else if (this._timeBar.fillAmount <= 1f)
			{
				this._timeBar.color = new Color32(138,227,28,255);
			}
		}
		
		// 更新倒數顯示格式
		public void timeUpdate()
		{
			// A negative _curTime means pending, and the clock stays frozen until updateContent
			// supplies new seconds.
			if (_curTime < 0)
			{
				return;
			}
			
			// Frame time is summed so that the label and bar update once per whole second, not
			// every frame.
			_tempTime += Time.deltaTime;
			
			//1秒跳一次
			if (_tempTime >= 1f)
			{
				_tempTime = 0;
				
				// The bar and label show the current value before it drops, so with 3 seconds left
				// the label reads 3, then 2, then 1, and the next tick switches to pending.
				if (_curTime >= 1)
				{
					setTimeBar(_curTime, _maxRunTime);
					_clock_sec.text = GMethod.getTimeFromSec(_curTime);
					_curTime--;
				}
				else
				{
					// Once the count reaches 0 the row shows the pending label until the next
					// server update.
					pending();
				}
			}
		}
		
		/// <summary>
		/// Applies a server update to the row: it shows the live clock, formats the prize, sets the
		/// leader name, and either starts the countdown from sec or goes to pending when sec is 0.
		/// </summary>
		public void updateContent(double prize, int sec, string name, double wScore)
		{
			// Reverses what pending() did, so that a fresh update always shows the running clock.
			if (_clock_sec.transform.gameObject.activeSelf == false)
				_clock_sec.transform.gameObject.SetActive(true);
			if (_clock_secPending.transform.gameObject.activeSelf == true)
				_clock_secPending.transform.gameObject.SetActive(false);
			
			// The prize is formatted with a "$ " prefix, using 3 as the precision argument and ","
			// as the separator.
			_label_gold.text = "$ " + GMethod.conversionCashPoint(prize, 3, ",");
			
			// 如無名稱，顯示無名稱英雄(那時尚未顯示出實際名字)
			if (name != string.Empty)
			{
				// All three language branches assign the name unchanged.
				if (Localization.language == "Chinese")
				{
					_label_name.text = name;
				}
				else if (Localization.language == "Simplified")
				{
					_label_name.text = name;
				}
				else
				{
					_label_name.text = name;
				}
			}
			else
			{
				// An empty name is replaced by two joined strings. Chinese and Simplified join
				// them directly; other languages put a space between them.
				if ( Localization.language == "Chinese" || Localization.language == "Simplified")
				{
					_label_name.text = cs_xml_data.getInstance.getStr(470) + cs_xml_data.getInstance.getStr(464);
				}
				else
				{
					_label_name.text = cs_xml_data.getInstance.getStr(470) + " " + cs_xml_data.getInstance.getStr(464);
				}
			}

			_winnerScore = wScore;
			_prize = prize;
			
			// Setting the accumulator to 1 makes the next timeUpdate tick at once, so the new time
			// shows without a one-second delay.
			_tempTime = 1f;
			
			// A zero second count is treated as no running round and goes straight to pending.
			if (sec != 0)
				_curTime = sec;	
			else
				pending();
		}
		
		//etc 等待時間
		public void pending()
		{
			// Setting -1 stops timeUpdate from counting until updateContent supplies a new time.
			_curTime = -1;
			
			// An empty bar gives fill 0, which falls in the lowest colour band.
			setTimeBar(0,_maxRunTime);
			_clock_sec.transform.gameObject.SetActive(false);
			_clock_secPending.transform.gameObject.SetActive(true);
			// The pending text comes from the localisation key "285".
			_clock_secPending.text = string.Format( GMethod.getLocalizeString( "285" ));
		}

		// 配置比賽區塊的主題顔色
		public void setBgTheme()
		{
			// Both children must exist under the theme object. Tournament types outside 1..3 leave
			// the sprite and colour unchanged.
			UISlicedSprite tournamentTitleBg =	_bg_theme.transform.Find( "bg_theme_title_bg" ).GetComponent<UISlicedSprite>();
			UISprite tournamentFlag = _bg_theme.transform.Find( "sprite_flag" ).GetComponent<UISprite>();
			
			// The flag colours here match the ones GetColor returns for the same type numbers.
			switch( _tournamentType )
			{
			case TYPE_GREEN:
				tournamentTitleBg.spriteName = "tournament_titlebg_green";
				tournamentFlag.color = new Color32( 162, 255, 0, 255 );
				
				break;
				
			case TYPE_BLUE:
				tournamentTitleBg.spriteName = "tournament_titlebg_blue";
				tournamentFlag.color = new Color32( 0, 150, 255, 255 );
				
				break;
				
			case TYPE_RED:
				tournamentTitleBg.spriteName = "tournament_titlebg_red";
				tournamentFlag.color = new Color32( 255, 102, 0, 255 ); 
				
				break;
			}	
		}


		/// <summary>
		/// Prepares and starts the bingo scene for this area. It chooses the bingo group for the
		/// tournament type, sets the game id and the next scene, and sends the bingo request before
		/// it notifies the lobby and loads the asset-bundle scene.
		/// </summary>
		public void goToBingoScene()
		{
			// The bingo group depends on the tournament type and becomes the bet selection that
			// the bingo component uses.
			int tournamentID = cs_xml_data.getInstance.getBingoGroupByTournamentID( _tournamentType );
			// 進行 BingoBet 切換
			cs_main.getInstance.getCsBingo.BetSelection = tournamentID;
			// Game id 11 is recorded in the table info before the scene change.
			cs_player_self_data.getInstance.table_Info.game_id = 11;
			cs_main.getInstance.getPM.next_scene = "_InGameBingo";
			// The request carries bet index 0 and the tournament type.
			cs_net_sender_bingo.getInstance.SendBingoRequest( 0, _tournamentType );
			
			// The lobby's connect-success handler runs before the loading scene is started.
			cs_lobby_main.getInstance.onSvrConnectSuccess();
			cs_main.getInstance.getPM.runScene("loadBingoWithAssetbundle");
		}

		/// <summary>
		/// Enters horse racing only if the player has enough money to join. next_scene is set first
		/// either way, so a failed money check still leaves it pointing at the horse-bet scene.
		/// </summary>
		public void goToHorseRacingScene()
		{
			cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
			
			if (GMethod.checkMoneyEnoughJoinGame())
			{
				cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
				cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
			}
		}
	}


	/// <summary>
	/// Information page controller that keeps three lists of page objects (slot, bingo and
	/// lucky-star sheets), shows exactly one page of the current sheet and wraps around when paging
	/// past either end.
	/// </summary>
	class Tournament_info
	{
		private const int PAGE_COUNT_TOURNAMENT_INFO = 7;    //老虎機遊戲的張數
		private const int PAGE_COUNT_TOURNAMENT_BINGO = 5;   // BINGO遊戲的張數
		private const int PAGE_COUNT_TOURNAMENT_LUCKYSTAR = 4;   // 方塊王遊戲的張數

		private GameObject _btn_back;
		private GameObject _btn_next;
		private GameObject _btn_close;
		
		private GameObject _btn_slot;
		private GameObject _btn_bingo;
		private GameObject _btn_luckystar;

		/// <summary>
		/// Selected sheet: 0 slot, 1 bingo, 2 lucky star. It chooses which page list the paging and
		/// refresh methods use.
		/// </summary>
		private int    _cur_sheet;

		/// <summary>
		/// Index into the current sheet's page list; SwitchInfoSheet resets it to 0 whenever the
		/// sheet changes.
		/// </summary>
		private int    _cur_pageID;

		private string panel_name;

		/// <summary>
		/// The slot list starts with the club or person match panel, followed by seven normal
		/// pages, so it holds 8 entries.
		/// </summary>
		private List<GameObject> _page_data = new List<GameObject>();
		private List<GameObject> _page_bingo_data = new List<GameObject>();
		private List<GameObject> _page_luckystar_data= new List<GameObject>();

		/// <summary>
		/// Keeps the six buttons and builds the page lists at once; every page path is looked up
		/// relative to the parent of the back button.
		/// </summary>
		public Tournament_info( GameObject btn_back, GameObject btn_next, GameObject btn_close, GameObject btn_slot, GameObject btn_bingo, GameObject btn_luckystar)
		{
			_btn_back = btn_back;
			_btn_next = btn_next;
			_btn_close = btn_close;
			_btn_slot = btn_slot;
			_btn_bingo = btn_bingo;
			_btn_luckystar = btn_luckystar;
			init ();
		}

		#region - const vars -
		public GameObject btn_back 
		{
			get { return _btn_back; }
		} 

		public GameObject btn_next 
		{
			get { return _btn_next; }
		} 

		public GameObject btn_close 
		{
			get { return _btn_close; }
		}  

		public GameObject btn_slot 
		{
			get { return _btn_slot; }
		} 

		public GameObject btn_bingo 
		{
			get { return _btn_bingo; }
		}  

		public GameObject btn_luckystar 
		{
			get { return _btn_luckystar; }
		} 

		public int cur_sheet 
		{
			set { _cur_sheet = value; }
			get { return _cur_sheet; }
		} 

		public int curPageID 
		{
			set { _cur_pageID = value; }
			get { return _cur_pageID; }
		} 

		#endregion

		/// <summary>
		/// Collects the page objects for all three sheets, turning each one on as it is found. It
		/// then lets refreshTable hide all of them except the current one, and refreshButton
		/// highlights the current sheet's tab.
		/// </summary>
		private void init()
		{
			// The match panel depends on the type of tournament 1 only. A type of 0 selects the
			// club panel and 1 the person panel.
			int tournamentTest = 1;
			int _sheet1 = cs_xml_data.getInstance.getTournamentGame(tournamentTest, 0);
			int _sheet2 = cs_xml_data.getInstance.getTournamentGame(tournamentTest, 1);
			
			int _club_type = cs_xml_data.getInstance.getTournamentType(1);
			
			if( _club_type == 0 ) //club競賽
			{
				panel_name = "panel_page_club_match";
			}
			else if( _club_type == 1 )  //個人競賽
			{
				panel_name = "panel_page_person_match";
			}
			
			// If the tournament type is neither 0 nor 1, panel_name is still unset here and the
			// lookup cannot find a panel.
			GameObject _panel_club_match = _btn_back.transform.parent.Find( panel_name ).gameObject;
			_panel_club_match.SetActive( true );
			_page_data.Add( _panel_club_match );

			//PageInfo資訊  7張
			for( int i = 0; i< PAGE_COUNT_TOURNAMENT_INFO ; i++)
			{
				// Pages must be named "panel_normal/page_0" to "page_6" under the same parent.
				GameObject tmp = _btn_back.transform.parent.Find(string.Format( "panel_normal/page_{0}" , i)).gameObject;
				tmp.SetActive (true);
				_page_data.Add (tmp);
			}

			//PageBingo  5 張
			panel_name = "panel_page_bingo_match";

			// The bingo list gets the bingo match panel first, then five bingo pages, so it holds
			// 6 entries.
			GameObject _panel_bingo_match = _btn_back.transform.parent.Find( panel_name ).gameObject;
			_panel_bingo_match.SetActive( true );
			_page_bingo_data.Add( _panel_bingo_match );





			for( int i = 0; i< PAGE_COUNT_TOURNAMENT_BINGO ; i++)
			{
				GameObject tmp = _btn_back.transform.parent.Find(string.Format( "panel_bingo/page_{0}" , i)).gameObject;
				tmp.SetActive (true);
				_page_bingo_data.Add (tmp);
			}

			//PageLuckyStar  4 張
			for( int i = 0; i< PAGE_COUNT_TOURNAMENT_LUCKYSTAR ; i++)
			{
				// The lucky-star list has no match panel, only its four pages.
				GameObject tmp = _btn_back.transform.parent.Find(string.Format( "panel_luckystar/page_{0}" , i)).gameObject;
				tmp.SetActive (true);
				_page_luckystar_data.Add (tmp);
			}

			// refreshTable must run before refreshButton can be trusted; both use cur_sheet, which
			// is 0 at construction.
			refreshTable ();
			refreshButton ();
		}

		/// <summary>
		/// Steps back one page and wraps to the last page of the current sheet. For example, on the
		/// slot sheet with 8 pages, back from 0 goes to 7.
		/// </summary>
		public void page_back()
		{
			_cur_pageID--;
			if (_cur_pageID < 0)
			{
				if( cur_sheet == 0 )
					_cur_pageID = _page_data.Count - 1;
				else if( cur_sheet == 1 )
					_cur_pageID = _page_bingo_data.Count - 1;
				else if( cur_sheet == 2 )
					_cur_pageID = _page_luckystar_data.Count - 1;
			}
			refreshTable ();
		}

		/// <summary>
		/// Steps forward one page and wraps to 0 past the end. For example, on the lucky-star
		/// sheet, next from 3 goes to 0.
		/// </summary>
		public void page_next()
		{
			_cur_pageID++;

			if( cur_sheet == 0 )
			{
				if (_cur_pageID >= _page_data.Count)
					_cur_pageID = 0;
			}
			else if( cur_sheet == 1 )
			{
				if (_cur_pageID >= _page_bingo_data.Count)
					_cur_pageID = 0;
			}
		    else if( cur_sheet == 2 )
			{
				if (_cur_pageID >= _page_luckystar_data.Count)
					_cur_pageID = 0;
			}

			refreshTable ();
		}

		/// <summary>
		/// Hides every page of all three sheets by deactivating it and moving it to y -1000. It
		/// then activates the current page of the current sheet and moves it back to y 0.
		/// </summary>
		public void refreshTable()
		{
			// Returns without change if any of the three lists is empty, so all three must be
			// filled before a page can show.
			if (_page_data == null || _page_data.Count == 0 || _page_bingo_data == null || _page_bingo_data.Count == 0|| _page_luckystar_data == null || _page_luckystar_data.Count == 0)
				return;
			
			foreach (GameObject obj in _page_data)
			{
				obj.SetActive (false);
				obj.transform.localPosition = new Vector3 (0, -1000, -10);
			}
			
			foreach (GameObject obj in _page_bingo_data)
			{
				obj.SetActive (false);
				obj.transform.localPosition = new Vector3 (0, -1000, -10);
			}


			foreach (GameObject obj in _page_luckystar_data)
			{
				obj.SetActive (false);
				obj.transform.localPosition = new Vector3 (0, -1000, -10);
			}


			// _cur_pageID must be inside the current sheet's list; SwitchInfoSheet resets it to 0
			// before calling this for that reason.
			if( cur_sheet == 0 )
			{
				_page_data [_cur_pageID].SetActive (true);
				_page_data [_cur_pageID].transform.localPosition = new Vector3 (0, 0, -10);
			}
			else if( cur_sheet == 1 )
			{
				_page_bingo_data [_cur_pageID].SetActive (true);
				_page_bingo_data [_cur_pageID].transform.localPosition = new Vector3 (0, 0, -10);
			}
			else if( cur_sheet == 2)
			{
				_page_luckystar_data [_cur_pageID].SetActive (true);
				_page_luckystar_data [_cur_pageID].transform.localPosition = new Vector3 (0, 0, -10);
			}
		}

		/// <summary>
		/// Switches off both backgrounds on all three sheet buttons. Then the selected button gets
		/// its chosen background and the other two their normal one; if cur_sheet is not 0..2, no
		/// background is shown.
		/// </summary>
		public void refreshButton()
		{
			_btn_slot.transform.Find ("Background_choose").gameObject.SetActive (false);
			_btn_slot.transform.Find ("Background").gameObject.SetActive (false);
			_btn_bingo.transform.Find ("Background_choose").gameObject.SetActive (false);
			_btn_bingo.transform.Find ("Background").gameObject.SetActive (false);
			_btn_luckystar.transform.Find ("Background_choose").gameObject.SetActive (false);
			_btn_luckystar.transform.Find ("Background").gameObject.SetActive (false);
			
			if( cur_sheet == SHEET_SLOT )
			{
				_btn_slot.transform.Find ("Background_choose").gameObject.SetActive (true);
				_btn_bingo.transform.Find ("Background").gameObject.SetActive (true);
				_btn_luckystar.transform.Find ("Background").gameObject.SetActive (true);
			}
			else if( cur_sheet == SHEET_BINGO )
			{
				_btn_bingo.transform.Find ("Background_choose").gameObject.SetActive (true);
				_btn_slot.transform.Find ("Background").gameObject.SetActive (true);
				_btn_luckystar.transform.Find ("Background").gameObject.SetActive (true);
			}
			else if( cur_sheet == SHEET_LUCKYSTAR )
			{
				_btn_luckystar.transform.Find ("Background_choose").gameObject.SetActive (true);
				_btn_slot.transform.Find ("Background").gameObject.SetActive (true);
				_btn_bingo.transform.Find ("Background").gameObject.SetActive (true);
			}
		}


	}

	/// <summary>
	/// One row of the ranking list. It is built once with a fixed rank number and prize, and
	/// updateData refills the name, score and avatar or club flag.
	/// </summary>
	class Tournament_rank_info
	{
		private UILabel _label_rank;
		private UILabel _label_name;
		private UILabel _label_score;
		private UILabel _label_money;
		private GameObject _gameobject;

		private GameObject _bg;
		private GameObject _star;
		private GameObject _icon;
		private GameObject _clubFlag;
		private GameObject _bg_Frame;

		private int _rankNum;

		/// <summary>
		/// Looks up the star, background, club-flag and frame children by name before init runs, so
		/// the row prefab must contain all four.
		/// </summary>
		public Tournament_rank_info(int irankNum,GameObject obj , UILabel rankNum, UILabel name, UILabel score,UILabel money, GameObject icon)
		{
			_rankNum = irankNum;
			_gameobject = obj;
			_label_rank = rankNum;
			_label_name = name;
			_label_score = score;
			_label_money = money;
			_icon = icon;
			_star = obj.transform.Find("Sprite_star").gameObject;
			_bg = obj.transform.Find("bg_2").gameObject;
			_clubFlag = obj.transform.Find("obj_club_flag").gameObject;
			_bg_Frame = obj.transform.Find("Bg_Frame").gameObject;
			init ();
		}

		/// <summary>
		/// Shows the rank number and this rank's overall prize from XML. Ranks 1 to 3 swap the
		/// number for a star sprite named after the rank, such as "tournament_leaderboard_2".
		/// </summary>
		private void init()
		{
			_label_rank.text = _rankNum.ToString ();

			// The prize for a rank is fixed here; updateData never changes it.
			_label_money.text =  GMethod.conversionCash (cs_xml_data.getInstance.getTournamentOverRallPrizeRank (_rankNum), 1);

			if(_rankNum <4)
			{
				_star.gameObject.SetActive(true);
				_star.GetComponent<UISprite>().spriteName = string.Format("tournament_leaderboard_{0}",_rankNum) ;
				_label_rank.gameObject.SetActive(false);
			}
			_bg_Frame.SetActive (false);

		}

		/// <summary>
		/// Fills the row from one rank entry: the score is formatted without decimals, then the row
		/// shows either a club (name and flag) or a person (name and avatar), depending on the data
		/// type.
		/// </summary>
		public void updateData(cs_tournament_rank_data data)
		{
			_label_score.text = GMethod.conversionCash( data.Score, 0);

			// Type 0 is a club and 1 a person; any other type updates only the score.
			int type = data.DataTpye;
			if(type == 0) // club
			{
				_bg_Frame.SetActive (false);
				_icon.SetActive(false);
				_label_name.text = data.ClubData.ShowClubName;
				GMethod.showClubFlag(_clubFlag ,(int)data.ClubData.ShowClubBanner,(int)data.ClubData.ShowClubPattern, (uint)data.ClubData.ShowClubColor);
				_clubFlag.SetActive(true);
			}
			else if(type == 1) // person
			{
				_clubFlag.SetActive(false);
				_label_name.text = data.PersonData.ShowName;
				// A non-empty UID whose first character is not '\0' loads the web profile image,
				// with the icon renamed to the UID, which is the key showProfileImage works with.
				if( data.PersonData.ShowUID.Length > 0 && data.PersonData.ShowUID[0] != 0 )
				{
					_icon.name = data.PersonData.ShowUID;
					cs_main.getInstance.getCsWS.showProfileImage(_icon, 0);
				}
				else if( data.PersonData.ShowName.Trim('\0').CompareTo("Guest") != 0 )
				{
					// Without a UID, any name other than "Guest" (ignoring padding '\0'
					// characters) shows the local profile image the data names.
					GMethod.showLocalProfileImage(_icon, data.PersonData.ShowProfileImage, 0);
				}
				else
				{
					// Guests always get local image 98.
					GMethod.showLocalProfileImage(_icon, 98, 0 );
				}
			}

		}

		public void SetActive(bool value)
		{
			_gameobject.SetActive (value);
		}

	}

	/// <summary>
	/// Area-detail panel showing the area leader, the player's or club's own standing and the
	/// area's total prize; it is refreshed each time a detail reply arrives.
	/// </summary>
	class Tournament_area_detail
	{
		
		private GameObject _go;
		private GameObject _icon;
		private GameObject _club_flag;

		private GameObject _btn_close;
		
		private UILabel _lab_leader_title;
		private UILabel _lab_leader_name;
		private UILabel _lab_leader_pirze;
		// 分數顯示
		private UILabel _lab_leader_score;


		private UILabel _lab_player_title;
		private UILabel _lab_player_name;
		private UILabel _lab_player_pirze;
		// 分數顯示
		private UILabel _lab_player_score;
		private UILabel _lab_player_rank;
		private UILabel _lab_player_contribution;

		// 該地區獎金總數
		private UILabel _lab_area_prize;

		/// <summary>
		/// Stores the panel and all its labels, then init writes the fixed captions.
		/// </summary>
		public Tournament_area_detail(GameObject go, GameObject icon , GameObject club_flag, GameObject btn_close, 
		                              UILabel lab_area_prize, UILabel lab_leader_title, UILabel lab_leader_name, UILabel lab_leader_pirze, UILabel lab_leader_score,
		                              UILabel lab_player_title, UILabel lab_player_name, UILabel lab_player_pirze, UILabel lab_player_score,
		                              UILabel lab_player_rank,UILabel lab_player_contribution)
		{
			
			_go = go;
			_icon = icon;
			_club_flag = club_flag;
			_btn_close = btn_close;
			
			_lab_area_prize = lab_area_prize;
			_lab_leader_title = lab_leader_title;
			_lab_leader_name = lab_leader_name;
			_lab_leader_pirze = lab_leader_pirze;
			//此區領導人積分
			_lab_leader_score = lab_leader_score;
			
			_lab_player_title = lab_player_title;
			_lab_player_name = lab_player_name;
			_lab_player_pirze = lab_player_pirze;
			_lab_player_score = lab_player_score;
			_lab_player_rank = lab_player_rank;
			_lab_player_contribution = lab_player_contribution;
			
			init();
		}
		
		#region - const vars -
		public GameObject getGo
		{
			get { return _go; }
		}

		public GameObject getIcon
		{
			get { return _icon; }
		}

		public GameObject getClubFlag
		{
			get { return _club_flag; }
		}
		
		public GameObject getBtnClose
		{
			get { return _btn_close; }
		}
		#endregion
		/// <summary>
		/// Writes the fixed captions from string ids; the dynamic labels are filled by the two
		/// update methods.
		/// </summary>
		private void init()
		{
			_go.transform.Find("group_leader/label_tournamentdetail_title").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(466);
			_go.transform.Find("group_leader/label_tournament_leader_score").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(451);
			_go.transform.Find("group_leader/label_tournament_leader_money").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(450);

			_go.transform.Find("group_player/label_tournament_player_score").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(451);
			_go.transform.Find("group_player/label_tournament_player_money").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(450);
		}

		//隨著headTouch改變內容
		public void updateLeaderInfo(int datatype, double prize, double score, double totalPirze , string name)
		{
			// 顯示獎金新增此區分數
			_lab_leader_pirze.text = GMethod.conversionCash(prize, 1);
			// Prize is formatted with 1 as the second argument and score with 0.
			_lab_leader_score.text = GMethod.conversionCash(score,0);

			// The area total uses the comma-separated format with 3 as the precision argument, the
			// same one used on the row's prize label.
			_lab_area_prize.text = GMethod.conversionCashPoint( totalPirze, 3, ",");

			// Both are hidden first, so a data type other than 0 or 1 shows neither icon nor flag.
			_icon.SetActive(false);
			_club_flag.SetActive(false);
			
			if (datatype == 1) //person
			{
				_icon.SetActive(true);
			}
			else if (datatype == 0) //club
			{
				_club_flag.SetActive(true);		
			}
			
			// The default leader name is set first and replaced only when a real name was passed
			// in.
			_lab_leader_name.text = cs_xml_data.getInstance.getStr(470) + cs_xml_data.getInstance.getStr(464);
			
			if (name != string.Empty)
			{
				_lab_leader_name.text = name;
			}
			
		}

		/// <summary>
		/// Fills the player section. Ranks 1 to 999 read "NO. &lt;rank&gt;" and anything else reads
		/// "No. 999+". A person entry hides the contribution label, while a club entry shows what
		/// share of the club score is personal.
		/// </summary>
		public void updatePlayerInfo(int rank, int datatype, double allScore, double personScore, string name, double prize)
		{
			_lab_player_name.text = name;
			
			// Rank 0 and ranks of 1000 or more keep this text.
			string rankNum = "No. 999+";
			if (rank < 1000 && rank > 0)
			{
				rankNum = "NO. " + rank.ToString() ;
			}
			
			// tournament_contribution 的百分比用personal分數算。
			float percent = 0f;
			// If datatype is neither 0 nor 1, the score label ends up empty and the title keeps
			// its previous text.
			string total = string.Empty;
			if (datatype == 1) //person
			{
				_lab_player_title.text = cs_xml_data.getInstance.getStr(471);
				// 分數格式化
				total = GMethod.conversionCash(allScore, 0);
				
				// 選擇個人(percent = 1)時隱藏prefab.
				_lab_player_contribution.transform.gameObject.SetActive(false);
			}
			else if (datatype == 0)
			{
				_lab_player_title.text = cs_xml_data.getInstance.getStr(467);

				// Percent
				if (personScore > 0)
				{
					// The share is truncated to whole percent. For example, 256 of 1000 gives
					// 0.256, which becomes 25 and shows as "25% ".
					percent = (float)(personScore / allScore);
					percent = (int)( percent * 100f );
					
					// The share is capped at 100, so a personal score above the total still shows
					// 100%.
					if (percent > 100f)
						percent = 100f;
				}
				total = GMethod.conversionCash( allScore, 0 );
				_lab_player_contribution.text = "(" + cs_xml_data.getInstance.getStr(468) + ":" + percent.ToString() + "% )";
			}

			// 獎金格式化
			_lab_player_pirze.text = GMethod.conversionCash(prize, 1);
			// 分數格式化
			_lab_player_score.text = total;
			
			_lab_player_rank.text = rankNum.ToString();
		}
	}


	//Tournament Bunch Resource	
	string map_altas_name = "_world_tournament_map";
	/// <summary>
	/// Atlas holding the world map sprites; V_Create loads it from an asset bundle and assigns it
	/// to each area's map sprite.
	/// </summary>
	UIAtlas map_atlas;
	
	Tournament_info _tournament_info;
	Tournament_area_detail _tournament_area_detail;
	
	/// <summary>
	/// Area rows keyed 0..2 in the order V_Create builds them; most code indexes it directly by
	/// that key.
	/// </summary>
	Dictionary<int, Tournament_slots> _tournament_buf = new Dictionary<int, Tournament_slots>();
	/// <summary>
	/// Rank rows keyed by rank, starting at 1, not 0.
	/// </summary>
	Dictionary<int, Tournament_rank_info> _tournament_rank_info = new Dictionary<int, Tournament_rank_info>();
	
	GameObject _btn_pageInformaion;
	GameObject _btn_pageRank;
	GameObject _btn_close;
	GameObject _btn_close_ranking ;

	/// <summary>
	/// Current page id; click handling lets slot buttons react only while this equals TOURNAMENTS.
	/// </summary>
	private int _current_page = -1;
	/// <summary>
	/// Index (0-based) of the area whose detail is shown; requests send it plus 1.
	/// </summary>
	private int _current_area = -1;
	
	private int rankOverRallMember = 10;
	/// <summary>
	/// Seconds since the last periodic refresh request sent by Update.
	/// </summary>
	private float _timerforUpdate = 0f;

	/// <summary>
	/// Per-area map buttons and per-row info buttons; clicking either one opens that area's detail.
	/// </summary>
	private GameObject[] _btn_area = new GameObject[3];
	private GameObject[] _btn_areaInfo = new GameObject[3];

	//頁面
	GameObject _obj_tournaments_page;
	GameObject _obj_informaion_page;
	GameObject _obj_load_page;
	private GameObject _obj_tournament_rank_page;
	
	// 排名label
	private GameObject _label_Ranking;
	private GameObject _label_Name;
	private GameObject _label_Score;
	private GameObject _label_Money;
	private GameObject _label_Description;

	#region - const value -	
	/// <summary>
	/// Names the menu prefab and subscribes to the tournament and lobby-table observers whose
	/// notifications arrive in V_OnNguiBridge.
	/// </summary>
	public cs_ngui_tournament_lobby():base(false, false, null)
	{
		_prefabName = "tournament/new/panel_tournament_menu";
		_pixelPerfect = false;
		
		attachObesrvCb(TournamentObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
		
	}
	#endregion
	/// <summary>
	/// Builds the whole menu once. It loads the map atlas, binds the buttons and captions, creates
	/// three area rows and the rank rows, and attaches the unlock-level delegate to each game. It
	/// then opens the tournaments page and hides the menu.
	/// </summary>
	protected override void V_Create()
	{
		// 載入圖資
		GameObject prefab_map = cs_main.getInstance.getCsAM.getUIAssetbundle ( map_altas_name );		
		// The atlas must be loaded before the loop below assigns it to each map sprite.
		map_atlas = prefab_map.GetComponent<UIAtlas> ();
		
		_btn_pageInformaion = bindGameObject("button_information");
		_btn_pageRank = bindGameObject("button_rank");
		_btn_close = bindGameObject("button_close");
		
		_obj_tournaments_page = bindGameObject("panel_tournament");
		_obj_tournament_rank_page = bindGameObject ("panel_ranking");
		_obj_load_page = bindGameObject("load_page");
		
		_btn_close_ranking = bindGameObject ("panel_ranking/button_close_ranking");
		// 各比賽區塊資訊文字設定
		
		bindLabel("panel_ranking/Banner/Label_Ranking").text = cs_xml_data.getInstance.getStr(472);
		bindLabel("panel_ranking/Banner/Label_Name").text = cs_xml_data.getInstance.getStr(473);
		bindLabel("panel_ranking/Banner/Label_Score").text = cs_xml_data.getInstance.getStr(451);
		bindLabel("panel_ranking/Banner/Label_Money").text = cs_xml_data.getInstance.getStr(450);
		bindLabel("panel_ranking/Banner/Label_Description").text = cs_xml_data.getInstance.getStr(469);
		
		
		// 綁定三個比賽區塊的libel與icon
		for (int i = 0; i < 3; i++)
		{	
			_btn_area[i] = bindGameObject(string.Format("panel_tournament/area/button_area{0}", i.ToString()));
			GMethod.showLocalProfileImage(_btn_area[i].transform.Find("Icon/Sprite").gameObject, i, 0);

			// Area i uses tournament type i+1, and its map number picks the sprite name from
			// areaString.
			int map = cs_xml_data.getInstance.getTournamentMap(i+1);
			_btn_area[i].transform.Find("Map").GetComponent<UISlicedSprite>().atlas = map_atlas;
			_btn_area[i].transform.Find("Map").GetComponent<UISlicedSprite>().spriteName = areaString[map-1];
		}
		
		
		//比賽區塊三個
		for(int i=0; i<3; i++)
		{
			// Each row comes from the same prefab and gets tournament type i+1.
			string prefabName = "_prefab/ngui/tournament/new/list_tournament_row";  
			GameObject prefab = ResourcesBundleLoader.Load( prefabName , typeof(GameObject) ) as GameObject;
			
			// A missing prefab is logged only when GameConfig.DEBUG is set.
			if (prefab == null && GameConfig.DEBUG)
			{
				Debug.LogError(string.Format("missing prefab: {0}", prefabName));
			}
			
			// A row that fails to load is skipped, and then the loops below that index
			// _tournament_buf[0..2] throw KeyNotFoundException.
			if (prefab != null)
			{
				GameObject rowObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
				rowObject.transform.parent = _obj_tournaments_page.transform;
				// Rows are placed at x -360, 0 and 360; setListActive restores the same positions.
				rowObject.transform.localPosition = new Vector3(-360 + 360*i, -180, 0);
				rowObject.transform.localScale = Vector3.one;
				
				// The row finds every widget by its child path in the row prefab, so renaming
				// those children breaks construction.
				Tournament_slots tournament = new Tournament_slots(rowObject, i + 1,
				                                                   rowObject.transform.Find("group_info/Label_coin").gameObject.GetComponent<UILabel>(),
				                                                   rowObject.transform.Find("group_info/Label_title").gameObject.GetComponent<UILabel>(),
				                                                   rowObject.transform.Find("group_info/Label_name").gameObject.GetComponent<UILabel>(),
				                                                   rowObject.transform.Find("TimeBar/Label_time").gameObject.GetComponent<UILabel>(),
				                                                   rowObject.transform.Find("TimeBar/Label_timePending").gameObject.GetComponent<UILabel>(),
				                                                   rowObject.transform.Find("TimeBar/Sprite_timeBar").gameObject.GetComponent<UISprite>(),
				                                                   rowObject.transform.Find("button_arrowL").gameObject,
				                                                   rowObject.transform.Find("button_arrowR").gameObject,
				                                                   rowObject.transform.Find("slots_list").gameObject,
				                                                   rowObject.transform.Find("group_info/bg_theme").gameObject,
				                                                   rowObject.transform.Find("button_bingo").gameObject,
				                                                   rowObject.transform.Find("button_horseracing").gameObject
				                                                   );
				
				_tournament_buf.Add(i, tournament);
				
				_btn_areaInfo[i] = rowObject.transform.Find ("group_info/button_info").gameObject;
			}
		}
		
		// 設定目前可以參賽的遊戲
		for (int i = 0; i < 3; ++i)
		{
			// The unlock delegate must be attached before setUnlockNum, because setUnlockNum draws
			// the lock numbers through it.
			for( int j = 0 ; j < _tournament_buf[ i ].all_bet_id.Count ; j++ )
			{
				if( _tournament_buf[ i ].btn_game.ContainsKey(_tournament_buf[ i ].all_bet_id[ j ]))
					_tournament_buf[i].btn_game[_tournament_buf[ i ].all_bet_id[ j ]].delegateUnlockLv = createNumber; //附加表格的活動限制等級
				else
					Debug.LogError("沒有這個key : " + _tournament_buf[ i ].all_bet_id[ j ]);
			}
			// setBgTheme uses the tournament type given at construction to colour this row.
			_tournament_buf[i].setUnlockNum();
			_tournament_buf[i].setBgTheme();
		}
		
		//排名人數(個數)
		rankOverRallMember = cs_xml_data.getInstance.getTournamentOverRallMember();
		
		
		// One rank row is created per ranked member from XML; their keys 1..N are what
		// updateRankInfo looks up.
		for(int i=0; i<rankOverRallMember ; i++)
		{
			string prefabName = "_prefab/ngui/tournament/new/button_tournament_rank"; 
			GameObject prefab = ResourcesBundleLoader.Load( prefabName , typeof(GameObject) ) as GameObject;
			
			if (prefab == null && GameConfig.DEBUG)
			{
				Debug.LogError(string.Format("missing prefab: {0}", prefabName));
			}
			
			// Unlike the area rows, a missing rank prefab is not skipped here, so Instantiate
			// receives null.
			GameObject rowObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
			rowObject.transform.parent = this._obj_tournament_rank_page.transform.Find("Scroll_btn/UIGrid");
			rowObject.transform.localPosition = new Vector3(0,0,-15);
			rowObject.transform.localScale = Vector3.one; 
			
			// Rank is i+1, so the first row shows rank 1 and the first three rows get stars.
			Tournament_rank_info rank = new Tournament_rank_info(i+1,
			                                                     rowObject,
			                                                     rowObject.transform.Find("Label_Ranking").gameObject.GetComponent<UILabel>(),
			                                                     rowObject.transform.Find("Label_Name").gameObject.GetComponent<UILabel>(),
			                                                     rowObject.transform.Find("Label_Score").gameObject.GetComponent<UILabel>(),
			                                                     rowObject.transform.Find("Label_Money").gameObject.GetComponent<UILabel>(),
			                                                     rowObject.transform.Find("Icon").gameObject);
			// Keys start at 1 to match the rank numbers.
			_tournament_rank_info.Add(i+1,rank);
		}

		// The menu builds fully, shows the tournaments page, then hides itself; V_postVisible
		// later animates it in.
		setOrder(DefNguiOrder.TOURNAMENT_MENU);
		gotoPage(TOURNAMENTS);
		this.visible = false;
	}

	/// <summary>
	/// Builds the information page from its prefab and wraps its six buttons in a Tournament_info.
	/// The click handler calls this only while the page does not exist yet.
	/// </summary>
	private void createInfoPage()
	{
		string _pathInfo = "_prefab/ngui/tournament/new/panel_tournament_info";
		
		// initCloneObject puts the page one depth above the menu panel.
		_obj_informaion_page = this.initCloneObject( _pathInfo, _panelGameObj, Vector3.one, Vector3.zero);
		_tournament_info = new Tournament_info( 
		                                        _obj_informaion_page.transform.Find("button_back").gameObject, 
		                                        _obj_informaion_page.transform.Find("button_next").gameObject, 
		                                        _obj_informaion_page.transform.Find("button_close").gameObject,
		                                        _obj_informaion_page.transform.Find("button_slot").gameObject,
		                                        _obj_informaion_page.transform.Find("button_bingo").gameObject,
		                                        _obj_informaion_page.transform.Find("button_luckystar").gameObject
		                                      );
	}
	
	//開啟Area Detail
	private void createAreaDetailPage()
	{
		// Creates the area-detail panel and wraps its labels. It then requests detail data for
		// area _current_area+1 with client action 41 and sub-action 1.
		string _pathAreaDetail = "_prefab/ngui/tournament/new/panel_tournamentdetail";
		
		GameObject _obj_area_detail_page = this.initCloneObject( _pathAreaDetail, _panelGameObj, Vector3.one, Vector3.zero );
		// The clone is renamed so that the "panel_tournamentdetail/..." paths passed to
		// bindGameObject and bindLabel below match it.
		_obj_area_detail_page.name = "panel_tournamentdetail";
		
		//Area Detail Section
		_tournament_area_detail = new Tournament_area_detail(
		                                                     _obj_area_detail_page , 
		                                                     bindGameObject("panel_tournamentdetail/IconSprite") , 
		                                                     bindGameObject("panel_tournamentdetail/obj_club_flag") ,
		                                                     bindGameObject("panel_tournamentdetail/button_closed_detail"),
		                                                     bindLabel("panel_tournamentdetail/bg_theme_title/Label_coin"),
		                                                     bindLabel("panel_tournamentdetail/group_leader/label_tournamentdetail_title"),
		                                                     bindLabel("panel_tournamentdetail/group_leader/label_tournament_leader"),
		                                                     bindLabel("panel_tournamentdetail/group_leader/label_tournament_rankmoney"),
		                                                     bindLabel("panel_tournamentdetail/group_leader/label_tournament_rankpoint"),
		                                                     bindLabel("panel_tournamentdetail/group_player/label_tournament_player_title"),
		                                                     bindLabel("panel_tournamentdetail/group_player/label_tournament_player_name"),
		                                                     bindLabel("panel_tournamentdetail/group_player/label_tournament_player_getmoney"),
		                                                     bindLabel("panel_tournamentdetail/group_player/label_tournament_player_rankpoint"),
		                                                     bindLabel("panel_tournamentdetail/group_player/label_tournament_player_ranking"),
		                                                     bindLabel("panel_tournamentdetail/group_player/label_tournament_contribution"));
		
		
		//帶入地區代表
		cs_net_sender.getInstance.sendClientAction(41, 1, _current_area+1);
		
	}


	/// <summary>
	/// Instantiates a prefab under the given parent with the given scale and position, and sets its
	/// UIPanel depth one above this menu's panel so it draws on top.
	/// </summary>
	GameObject initCloneObject(string path, GameObject parent, Vector3 scale, Vector3 pos ) 
	{
		
		GameObject cloneObj;
		UnityEngine.Object obj = ResourcesBundleLoader.Load(path, typeof(GameObject));
		cloneObj = (GameObject)UnityEngine.Object.Instantiate(obj);
		
		cloneObj.transform.parent = parent.transform;
		cloneObj.transform.localScale = scale;
		cloneObj.transform.localPosition = pos;
		
		
		// The prefab must have a UIPanel, otherwise GetComponent returns null and this line
		// throws.
		cloneObj.GetComponent<UIPanel>().depth = this._panelGameObj.GetComponent<UIPanel>().depth + 1;
		
		return cloneObj;
	}
	
	#region - handle key event -
	/// <summary>
	/// Handles clicks and drags. Clicks are matched against each known button in turn: close,
	/// information, ranking, info-page controls, detail close and ranking close. Anything else
	/// falls through to the per-row buttons and then the area buttons. Drags on a game button flip
	/// that row's page.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// Closing hides the menu and then sends notifications 1007 and 1034 to the lobby-table
			// and common subjects.
			if (e.fromGameObj.Equals(_btn_close))
			{
				closeTournamentMenu();
				LobbyTableSubject.Instance.SubjectNotify (1007, null);
				CommonSubject.Instance.SubjectNotify(1034, null);
			}
			else if (e.fromGameObj.Equals(_btn_pageInformaion))//sub button
			{ 
				//跳出區域資訊Page
				if (_obj_informaion_page == null)
				{
					// The information page is created on first use; later clicks reuse it and only
					// reset it to page 0.
					createInfoPage ();
				}
				
				_tournament_info.curPageID = 0;
				_tournament_info.refreshTable ();
				
				gotoPage(INFORMATION);
			}
			else if (e.fromGameObj.Equals(_btn_pageRank))//sub button
			{
				//要求Ranking
				cs_net_sender.getInstance.sendClientAction(41, 2, 0);	
				
				// The ranking request is sent before the page switch. The page shows its loading
				// cover until reply 1005 arrives.
				gotoPage(RANKING);
			}
			else if(_tournament_info!=null && e.fromGameObj.Equals(_tournament_info.btn_back))
			{
				// Info-page controls are matched only once the page exists; before that,
				// _tournament_info is null.
				if(GameConfig.DEBUG) Debug.Log("button_pressed ==> _tournament_info.btn_back");
				_tournament_info.page_back ();//上一頁頁
			}
			else if(_tournament_info!=null && e.fromGameObj.Equals(_tournament_info.btn_next))
			{
				if(GameConfig.DEBUG) Debug.Log("button_pressed ==> _tournament_info.btn_next");
				_tournament_info.page_next();//下一頁
			}
			else if(_tournament_info!=null && e.fromGameObj.Equals(_tournament_info.btn_close))
			{
				gotoPage(TOURNAMENTS);
			}
			else if(_tournament_info!=null && e.fromGameObj.Equals(_tournament_info.btn_slot))
			{
				SwitchInfoSheet( SHEET_SLOT );
			}
			else if(_tournament_info!=null && e.fromGameObj.Equals(_tournament_info.btn_bingo))
			{
				SwitchInfoSheet( SHEET_BINGO );
			}
			else if(_tournament_info!=null && e.fromGameObj.Equals(_tournament_info.btn_luckystar))
			{
				SwitchInfoSheet( SHEET_LUCKYSTAR );
			}
			else if(_tournament_area_detail!=null && e.fromGameObj.Equals(_tournament_area_detail.getBtnClose))
			{
				// Closing the detail brings back all three rows at their normal positions.
				_tournament_area_detail.getGo.SetActive(false);
				this.setListActive(true);
			}
			else if( e.fromGameObj.Equals( _btn_close_ranking ))
			{
				// The ranking page is hidden here as well as in gotoPage, which hides it again
				// through hideAllPage.
				this._obj_tournament_rank_page.SetActive ( false );
				gotoPage(TOURNAMENTS);
			}
			else
			{
				//當前比賽的專區機台們(1.2.3)(第幾頁)_按鈕
				for(int i=0;i<3;i++)
				{
					// Rows are checked in order 0..2; arrow clicks return as soon as a row's arrow
					// matches.
					Tournament_slots myTournament = _tournament_buf[i];
					int curPage = myTournament.curPage;
					
					if(e.fromGameObj.Equals(myTournament.btn_back))
					{
						if(GameConfig.DEBUG) Debug.Log("button_pressed ==> btn_back");
						// setPage clamps, so stepping past either end keeps the row on its first
						// or last page.
						myTournament.setPage((curPage-1));
						return true;
					}
					else if(e.fromGameObj.Equals(myTournament.btn_next))
					{
						if(GameConfig.DEBUG) Debug.Log("button_pressed ==> btn_next");
						myTournament.setPage((curPage+1));
						return true;
					}
					else if(e.fromGameObj.Equals(myTournament.btn_bingo))
					{
						// A bingo click does not return, so the loop continues checking the
						// remaining rows.
						myTournament.goToBingoScene();
					}
					else if( myTournament.OtherGameID == 80000 )
					{
						// The horse-racing row handles its own game button and download button,
						// and skips the slot list below.
						if( e.fromGameObj.Equals( myTournament.btn_game[ 80000 ].getBtn ))
						{
							// A downloaded game joins only with enough money; it records game id
							// 16 and loads the horse-bet scene.
							if( myTournament.btn_game[ 80000 ].isDownload )
							{
								if (GMethod.checkMoneyEnoughJoinGame())
								{
									cs_player_self_data.getInstance.table_Info.game_id = 16;
									cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
									cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
								}
							}
							else if( myTournament.btn_game[ 80000 ].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero )
							{
								// Reached from the game button only while the download button's
								// collider size is non-zero; zero size is used here as the sign
								// that no download is offered.
								myTournament.btn_game[ 80000 ].setDownloadState(true);
								cs_main.getInstance.getCsAM.addDownloadFromWeb(80000);
							}
							
							return true;
						}
						else if( myTournament.btn_game.ContainsKey( 80000 ) && e.fromGameObj.Equals( myTournament.btn_game[ 80000 ].getBtnDownload ))
						{
							myTournament.btn_game[ 80000 ].setDownloadState(true);
							cs_main.getInstance.getCsAM.addDownloadFromWeb(80000);
							
							return true;
						}
						
						
					}
					else if( _current_page == TOURNAMENTS )
					{
						// Slot and scratch buttons respond only while the tournaments page is
						// current.
						for(int j=0; j<myTournament.all_bet_id.Count; j++)
						{
							cs_table_info table = myTournament.btn_game[ myTournament.all_bet_id[j] ];
							
							// Rows marked with OtherGameID 70000 list scratch cards and take the
							// scratch join path below.
							bool isScratch = ( myTournament.OtherGameID == 70000 );
							
							if(e.fromGameObj.Equals(table.getBtn))
							{
								if(GameConfig.DEBUG) Debug.Log("button_pressed ==>" + table.getBtn.name);
							
								// A locked game only queues message 1 with picture 2021 and does
								// not join.
								if(myTournament.btn_game[ myTournament.all_bet_id[j] ].isLock )
								{
									ArrayList msg = new ArrayList();
									
									msg.Add(0); //key
									msg.Add(2021); //pic
									msg.Add(false); //auto diminish
									
									cs_main.getInstance.getCsMM.addMessage(1, msg, MsgUniqueType.NORMAL);
									
									if(GameConfig.DEBUG) Debug.LogError("鎖了應該就不能點選 " + myTournament.all_bet_id[j]);
									
								}
								else if(myTournament.btn_game[ myTournament.all_bet_id[j] ].isDownload)
								{
									// Joining needs enough money and closes the menu first.
									if (GMethod.checkMoneyEnoughJoinGame())
									{
										closeTournamentMenu();

										if(!isScratch)
										{
											// Slot games join their area by bet id.
											GMethod.tryJoinGameArea(myTournament.all_bet_id[j]);
										}
										else
										{
											// QuickPlayID = I - 70000
											cs_net_sender.getInstance.sendAskGetScratchAllInfo();

											// A scratch game sets its quick-play id to the bet id
											// minus 70000, so 70002 becomes 2. It then records
											// game id 15 and loads the scratch scene.
											int quickPlayID = myTournament.all_bet_id[ j ] - 70000;
											cs_main.getInstance.getCsScratch.QuickPlayID = quickPlayID;

											cs_player_self_data.getInstance.table_Info.game_id = 15;
											cs_main.getInstance.getPM.next_scene = "_InGameScratch";
											cs_main.getInstance.getPM.runScene("loadScene");
										}
									}
								}
								else if (myTournament.btn_game[ myTournament.all_bet_id[j] ].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)  //玩家等級夠且資源未下載
								{
									// Clicking the game button on a game that is unlocked but not
									// downloaded starts its bundle download.
									myTournament.downloadBundle(j, isScratch);
								}
								
								return true;
							}
						}
						
						// A direct click on a download button also starts the download, using the
						// same scratch flag as the row.
						for(int j=0; j<myTournament.all_bet_id.Count; j++)
						{
							if(e.fromGameObj.Equals(myTournament.btn_game[ myTournament.all_bet_id[j] ].getBtnDownload))
							{
								myTournament.downloadBundle( j, myTournament.OtherGameID == 70000 );
								
								return true;
							}
						}
					}
				}

				//比賽區域三個的 information 按鈕及文字，點擊會顯示 detail
				for(int i = 0; i < 3; i++)
				{
					// Runs after all rows are checked: both the map button and the row's info
					// button open or toggle that area's detail.
					if (e.fromGameObj.Equals(_btn_area[i]) ||  e.fromGameObj.Equals(_btn_areaInfo[i]))
					{
						SwitchAreaInfo(i);						 
					}
				}
			}
			
			// Every click is reported as handled, whether or not anything matched.
			return true;
		}
		else if (e.evnetType == NguiEventType.onDrag)
		{
			// Drags are checked only on game buttons; a drag anywhere else is ignored but still
			// reported as handled.
			for(int i=0;i<3;i++)
			{
				Tournament_slots myTournament = _tournament_buf[i];

				int curPage = myTournament.curPage;
				
				for(int j=0; j<myTournament.all_bet_id.Count; j++)
				{
					cs_table_info table = myTournament.btn_game[ myTournament.all_bet_id[j] ];
					
					if(e.fromGameObj.Equals(table.getBtn))
					{
						Vector2 delta = (Vector2)e.value;
						
						// Drags shorter than one unit are ignored.
						if( delta.magnitude >= 1f )
						{
							// Subtracting the unit vector's x leaves a value below -1 only for a
							// clear leftward drag. For example, delta (-5,0) gives -5 - (-1) = -4,
							// which goes back a page; delta (-1.5,0) gives -0.5, which falls to
							// the else branch and goes forward; delta (3,0) gives 2, which goes
							// forward.
							float horm = delta.x - delta.normalized.x;
							
							if( horm < -1 )
							{
								
								//像左
								myTournament.setPage(curPage-1);
								return true;
							}
							else
							{
								//像右
								myTournament.setPage(curPage+1);
								return true;
							}
						}
						
					}
				}
			}
			
			return true;
		}
		
		return false;
	}
	#endregion
	
	/// <summary>
	/// Applies notifications. Tournament kinds update the three area rows (1000), the detail panel
	/// (1004) and the ranking list (1005). Lobby-table kinds relay download progress, download
	/// completion, unlocks and visibility to whichever row owns the given bet id, and 1007 closes
	/// the menu.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if( suject.getSubjectKind() == SubjectKind.TOURNAMENT )
		{
			switch(notify_kind)
			{
			//主畫面 3 個區域 金額與選手 更新最後傳遞來的資料
			case 1000:
				// Any area data means loading is done, so the loading cover is hidden.
				closeLoading();
				// The server sends a 1-based area number; the rows and area buttons are indexed
				// from 0.
				int tounamentType = (int)args[0] - 1;   
				double prize = (double)args[1];
				int sec = (int)args[2];
				double wScore = (double)args[3];
				int dataType = (int)args[4];
				// The data type is stored on the row because setDetailofArea later reads it to
				// choose club or person data.
				_tournament_buf[ tounamentType ].dataType = dataType;

				switch(dataType)
				{
				// Club leader: the row shows the club name, and the area icon shows the club flag
				// with both avatar children hidden.
				case 0:
					cs_tournament_club_data getClubData = (cs_tournament_club_data)args[5];
					_tournament_buf[ tounamentType ].updateContent(prize, sec, getClubData.ShowClubName, wScore);
					_tournament_buf[ tounamentType ].cs_tournament_club_data = getClubData;
					GameObject showClub = _btn_area[ tounamentType ].transform.Find("Icon/obj_club_flag").gameObject;
					GMethod.showClubFlag( showClub , 
					                     (int)getClubData.ShowClubBanner, 
					                     (int)getClubData.ShowClubPattern, 
					                     (uint)getClubData.ShowClubColor );
					_btn_area[ tounamentType ].transform.Find("Icon/obj_club_flag").gameObject.SetActive(true);
					_btn_area[ tounamentType ].transform.Find("Icon").transform.GetChild(0).gameObject.SetActive(false);
					_btn_area[ tounamentType ].transform.Find("Icon").transform.GetChild(1).gameObject.SetActive(false);
					break;
					
				case 1:
					// Person leader: the avatar child is shown and the flag hidden. A null person
					// passes an empty name, which updateContent replaces with a default name.
					cs_tournament_person_data getPersonData = (cs_tournament_person_data)args[5];
					_tournament_buf[ tounamentType ].updateContent(prize, sec, getPersonData != null ? getPersonData.ShowName : string.Empty, wScore);
					_tournament_buf[ tounamentType ].cs_tournament_person_data = getPersonData;
					_btn_area[ tounamentType ].transform.Find("Icon/obj_club_flag").gameObject.SetActive(false);
					_btn_area[ tounamentType ].transform.Find("Icon").transform.GetChild(0).gameObject.SetActive(true);
					if( getPersonData != null )
					{
						ShowFace( getPersonData , _btn_area[ tounamentType ].transform.Find("Icon").transform.GetChild(0).gameObject);

					}
					else
					{
						// With no person data, the avatar falls back to a local image chosen by
						// the area index.
						GMethod.showLocalProfileImage(_btn_area[ tounamentType ].transform.Find("Icon").transform.GetChild(0).gameObject , tounamentType , 0);
					}
					break;
				}
				break;


	
			case 1004:
				closeLoading();
				// The area here is 1-based, so the row used below is tournamentArea-1.
				int tournamentArea = (int)args[0];  //tournament area id  (可以比對XML)
				int rank = (int)args[1];  // 排名

				int score = (int)args[2];
				
				double areaPrizeGrandTotal = (double)args[3];  //此區Prize總和
				double personFundal = (double)args[4]; // 此區總分(此區範圍排名)
				string clubOrPersonName = (string)args[5]; //自己的Name
				
				//XML 找到對應此區的prize
				cs_tournament_prize_xml[] t_prize_xml = cs_xml_data.getInstance.getTournamentPrizeData(tournamentArea);
				// For a club tournament, the displayed name becomes the player's club title when
				// the player belongs to a club (club_id not 0).
				int t_type = cs_xml_data.getInstance.getTournamentType(tournamentArea);
				
				if (t_type == 0) //若是club  則titleName為club的titleName
				{
					SelfClubInfo club_info = cs_main.getInstance.getCC.myClub;
					
					if (club_info.club_id != 0)
					{
						clubOrPersonName = club_info.title;
					}
				}


				// 以百分比計算此區獎金
				float allArea_prize = cs_xml_data.getInstance.getTournamentPrizeByRank(1, tournamentArea) * PRIZE_RATE;
				// The leader's prize is the area prize times the rank-1 rate. For example, prize
				// 10000 at rate 0.25 gives 2500; values under 1000 are rounded to whole units.
				double area_prize = _tournament_buf[tournamentArea-1].prize * allArea_prize;
				if( area_prize < 1000 )
				{
					area_prize = Mathf.Round( (float)area_prize );
				}
				//帶入此區prize
				setDetailofArea( _current_area, area_prize );


				// Rank 0 or a rank above 100 earns no prize share, so 0 is passed as the prize.
				if (rank > 100 || rank == 0)
				{
					_tournament_area_detail.updatePlayerInfo( rank , score, areaPrizeGrandTotal, personFundal, clubOrPersonName, 0 );
				}
				else
				{
					
					// Other ranks take their own rate from XML, scaled and rounded the same way as
					// the leader's prize.
					float prizeRate = cs_xml_data.getInstance.getTournamentPrizeByRank( rank, tournamentArea) * PRIZE_RATE;
					
					double rankPrize = _tournament_buf[tournamentArea-1].prize * prizeRate;
					
					if( rankPrize < 1000 )
					{
						rankPrize = Mathf.Round( (float)rankPrize );
					}
					
					_tournament_area_detail.updatePlayerInfo( rank , score, areaPrizeGrandTotal, personFundal, clubOrPersonName, rankPrize );
				}
				
				//帶出話茬detail
				_tournament_area_detail.getGo.SetActive (true);
				// The detail panel stays hidden until the first reply fills it.
				break;
				
			case 1005:
				int total = (int)args[0];
				cs_tournament_rank_data[] dataArray = (cs_tournament_rank_data[])args[1];
				// The reply count and array go straight to updateRankInfo, which then hides the
				// loading cover.
				updateRankInfo(total,(cs_tournament_rank_data[])args[1]);
				break;
			} // end event notify broadcast

		}

		if( suject.getSubjectKind() == SubjectKind.LOBBY_TABLE )
		{
			switch(notify_kind)
			{
			case 1000:
				
				// The incoming id is converted to a bet id; when the conversion returns 70000 the
				// raw incoming id is used instead.
				int slotID = cs_xml_data.getInstance.getBetID((int)args[0]);
				
				if(slotID == 70000)
				{
					slotID = (int)args[0];
				}
				
				// Rows that do not list this id are ignored; -1 means no row owns it.
				int bet_id_row = findSlotsListRow(slotID);
				
				if(bet_id_row != -1)
				{
					// Progress goes to that row's table for the id, with the percentage and
					// finished flag taken from the arguments.
					_tournament_buf[bet_id_row].btn_game[slotID].setProgress((int)args[1], (bool)args[2]);
				}
				
				break;
				
			case 1001:
				// Ends the download state for the owning row's table, using the same id conversion
				// as progress updates.
				int slotID2 = cs_xml_data.getInstance.getBetID((int)args[0]);
				
				if(slotID2 == 70000)
				{
					slotID2 = (int)args[0];
				}
				
				int bet_id_row2 = findSlotsListRow(slotID2);
				
				if(bet_id_row2 != -1)
				{
					_tournament_buf[bet_id_row2].btn_game[slotID2].setDownloadState(false);
				}
				
				break;
				
			case 1002:
				// An unlocked game loses its lock and, if its bundle is cached, is marked complete
				// at once.
				int bet_id = (int)args[0];
				int rowIndex = findSlotsListRow(bet_id);
				
				if(rowIndex != -1)
				{
					_tournament_buf[rowIndex].btn_game[bet_id].setUnlockLevel(false);
					
					// Ids strictly between 70000 and 80000 are scratch games: the cache is checked
					// by id minus 70000, and an uncached one gets its scratch download state
					// checked.
					if( bet_id > 70000 && bet_id < 80000 )
					{
						if( _tournament_buf[rowIndex].checkCacheData( bet_id - 70000, true ) )
						{
							_tournament_buf[rowIndex].btn_game[bet_id].setProgress(100, true);
						}
						else
						{
							_tournament_buf[rowIndex].btn_game[bet_id].checkDownloadAndUnlockedScratch();
						}
					}
					else if( _tournament_buf[rowIndex].checkCacheData( bet_id, false ) )
					{
						_tournament_buf[rowIndex].btn_game[bet_id].setProgress(100, true);
					}
					
				}
				
				break;
				
			case 1003:
				
				// Kinds 1003 and 1004 both re-evaluate the visibility of the given game in its
				// row.
				int bet_id_2 = findSlotsListRow((int)args[0]);
				if(bet_id_2 != -1)
				{
					_tournament_buf[bet_id_2].setGameVisible((int)args[0]);
				}
				
				break;
				
			case 1004:
				
				int bet_id_3 = findSlotsListRow((int)args[0]);
				if(bet_id_3 != -1)
				{
					_tournament_buf[bet_id_3].setGameVisible((int)args[0]);
				}
				break;
				
			case 1007:
				
				// Hides the menu and sends notification 1034 on the common subject, as the close
				// button does.
				closeTournamentMenu();
				CommonSubject.Instance.SubjectNotify(1034, null);
				break;
			}
		}
		
		
		
	}

	/// <summary>
	/// Slides the panel to the origin over 0.5 seconds when shown, then reveals the close button
	/// and resets to the tournaments page. When hidden, it shows the loading cover and slides the
	/// panel down to y -1000.
	/// </summary>
	protected override void V_postVisible(bool isVisible)
	{
		if (isVisible)
		{
			// The close button appears only after the slide-in finishes, via the OnComplete
			// callback.
			TweenParms parms = new TweenParms().Prop("localPosition", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutQuad).OnComplete(closeBtnShow);
			HOTween.To(_panelGameObj.transform, 0.5f, parms);
			
			gotoPage(TOURNAMENTS);
		}
		else
		{
			// The loading cover is turned on while hiding, so the next opening stays covered until
			// fresh area data calls closeLoading.
			_obj_load_page.SetActive(true);

			TweenParms parms = new TweenParms().Prop("localPosition", new Vector3(0, -1000, 0)).Ease(EaseType.EaseOutQuad);
			HOTween.To(_panelGameObj.transform, 0.5f, parms);
		}
	}

	private void closeBtnShow()
	{
		this._btn_close.SetActive(true);
	}



	/// <summary>
	/// Shows or hides all three rows. Showing also puts each row back at x -360 + 360*key, undoing
	/// awkaeSlot's move, and shows its info group again.
	/// </summary>
	private void setListActive(bool isActive)
	{
		foreach(KeyValuePair<int, Tournament_slots> kvp in _tournament_buf)
		{
			Tournament_slots tour = kvp.Value;

			tour.getGo.SetActive(isActive);

			if(isActive)
			{
				tour.getGo.transform.localPosition = new Vector3(-360 + 360 * kvp.Key, -180 , 0);
				tour.getGo.transform.Find("group_info").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Moves one row beside the detail panel at (420, -160) and hides its info group, so only the
	/// game list of that area remains visible next to the detail.
	/// </summary>
	private void awkaeSlot( int index )
	{
		GameObject detail_list =  _tournament_buf[index].getGo;
		detail_list.transform.localPosition = new Vector3(420, -160, 0);	
		detail_list.transform.Find("group_info").gameObject.SetActive(false);//真正那一個是false
		detail_list.gameObject.SetActive(true);
	}

	/// <summary>
	/// Fills the leader section of the detail panel from data the row received in notification
	/// 1000. It also colours the panel's flag by area and shows the given area prize beside the
	/// row's full prize.
	/// </summary>
	private void setDetailofArea(int index , double prize)
	{
		int type = _tournament_buf[index].dataType;
		double winnerScore = _tournament_buf[index].winnerScore;
		double getPrize = _tournament_buf[index].prize;
		string getName = string.Empty;
		
		if (type == 1) //person
		{
			// A person row needs its person data set earlier by notification 1000; a null value
			// fails here.
			getName = _tournament_buf[index].cs_tournament_person_data.ShowName;
			
			ShowFace( _tournament_buf[index].cs_tournament_person_data , _tournament_area_detail.getIcon );
		}
		else if (type == 0) //club
		{
			getName = _tournament_buf[index].cs_tournament_club_data.ShowClubName;
			int getClubBanner = _tournament_buf[index].cs_tournament_club_data.ShowClubBanner;
			int getClubPattern = _tournament_buf[index].cs_tournament_club_data.ShowClubPattern;
			uint getClubColor = (uint)_tournament_buf[index].cs_tournament_club_data.ShowClubColor;
			
			GMethod.showClubFlag(_tournament_area_detail.getClubFlag, getClubBanner, getClubPattern , getClubColor);
		}
		
		// The row index is 0-based and the colour table is 1-based, so area 0 takes colour 1.
		int typeNumber = index + 1;
		
		_tournament_area_detail.getGo.transform.Find("background/sprite_flag").gameObject.GetComponent<UISprite>().color = GetColor( typeNumber );
		_tournament_area_detail.updateLeaderInfo( type, prize, winnerScore, getPrize, getName );

	}

	//更新資料
	private void updateRankInfo( int total , cs_tournament_rank_data[] dataArray)
	{
		// The loading cover is shown while rows are refilled and hidden when done.
		_obj_load_page.SetActive(true);
		
		
		// Every rank row is hidden first, then the first total rows are filled and shown. For
		// example, with 10 rows and total 3, rows 1 to 3 appear and rows 4 to 10 stay hidden.
		for(int i=0;i<_tournament_rank_info.Count;i++)
		{
			_tournament_rank_info [i + 1].SetActive (false);
			if(i<total)
			{
				_tournament_rank_info[i+1].updateData(dataArray[i]);
				_tournament_rank_info[i+1].SetActive(true);
			}
		}

		_obj_load_page.SetActive(false);

	}
	//色號設定
	public Color32 GetColor( int index )
	{
		// Colours per tournament type 1..3, the same as setBgTheme uses; any other index gives
		// white.
		switch( index )
		{
		case 3: return new Color32( 255, 102, 0, 255 );
		case 1: return new Color32( 162, 255, 0, 255 );
		case 2: return new Color32( 0, 150, 255, 255 );
		default : return Color.white;
		}
	}
	
	//色號設定
	public static string GetFrameName( int index )
	{
		// One-letter codes per type 1..3; any other index gives null and logs in debug builds.
		switch( index )
		{
		case 1: return "g";
		case 2: return "b";
		case 3: return "r";
		default : 
		{
			if(GameConfig.DEBUG) Debug.Log( "index is out fo range" );
			return null;
		}
		}
	}

	/// <summary>
	/// Picks the avatar source for a person with the same rule as the rank row: web image for a
	/// non-empty UID, local image for a named non-guest, and local image 98 for a guest.
	/// </summary>
	public void ShowFace( cs_tournament_person_data info, GameObject face )
	{
		if( info.ShowUID.Length > 0 && info.ShowUID[ 0 ] != 0 )
		{
			face.name = info.ShowUID;
			
			cs_main.getInstance.getCsWS.showProfileImage(face, 0);
		}
		else if( info.ShowName.Trim('\0').CompareTo("Guest") != 0 )
		{
			GMethod.showLocalProfileImage( face, info.ShowProfileImage , 0 );
		}
		else
		{
			GMethod.showLocalProfileImage( face, 98 , 0);
		}
	}

	// 開啟比賽專區三個的detail
	private void SwitchAreaInfo( int index )
	{
		// The detail panel is built on first use; its creation also sends a request for
		// _current_area+1.
		if (_tournament_area_detail == null)
		{
			//開啟Area_Detail and 送資料 去網路big server 查詢
			createAreaDetailPage();
		}

		// From a hidden detail, the rows are collapsed, the chosen row is moved beside the panel,
		// and that area's data is requested; the reply then shows the panel.
		if (_tournament_area_detail.getGo.activeSelf == false)
		{
			this.setListActive(false);
			awkaeSlot(index);
			
			_current_area = index;
			//傳送資料
			cs_net_sender.getInstance.sendClientAction(41, 1, index+1);
		}
		else if (_tournament_area_detail.getGo.activeSelf == true)
		{
			// Clicking the same area again closes the detail and restores the rows; clicking a
			// different area switches the detail to that area and requests its data.
			if (_current_area == index) 
			{
				this.setListActive(true);
				_tournament_area_detail.getGo.SetActive(!_tournament_area_detail.getGo.activeSelf);
			}
			else 
			{
				this.setListActive(false);
				awkaeSlot(index);
				
				_current_area = index;
				//傳送資料
				cs_net_sender.getInstance.sendClientAction(41, 1, index+1);
			}
		}
	}

	private void SwitchInfoSheet( int index )
	{
		_tournament_info.cur_sheet = index;
		// The page index is reset because the sheets have different page counts; without it, page
		// 7 of the slot sheet would index past the 4 lucky-star pages.
		_tournament_info.curPageID = 0;
		
		_tournament_info.refreshTable ();
		_tournament_info.refreshButton ();
	}

	protected override void V_Destroy()
	{		
	}
	
	/// <summary>
	/// Advances all three countdowns each frame and every ten seconds asks the server for fresh
	/// area data, also asking for detail data while the detail panel is visible.
	/// </summary>
	public void Update()
	{
		// Assumes all three rows were built by V_Create.
		for(int i=0; i<MAX_TOURNAMENT_ROW_NUM; i++)
		{
			_tournament_buf[i].timeUpdate();
		}
		
		this._timerforUpdate += Time.deltaTime;
		
		// act 0 = 外層更新
		if (this._timerforUpdate > 10f)
		{
			// Subtracting instead of resetting keeps the overshoot; 10.3 seconds leaves 0.3 toward
			// the next request.
			this._timerforUpdate -= 10f;
		
			cs_net_sender.getInstance.sendClientAction(41, 0, 0);

			// Detail data is requested only while the panel is active, for the area it shows.
			if(_tournament_area_detail != null && _tournament_area_detail.getGo.activeSelf  )
			{
				cs_net_sender.getInstance.sendClientAction(41, 1, _current_area+1);
			}
			
		}
	}
	
	/// <summary>
	/// Hides the loading cover if it is up; called when area or detail data arrives.
	/// </summary>
	private void closeLoading()
	{
		if (_obj_load_page.activeSelf)
			_obj_load_page.SetActive(false);
	}
	
	/// <summary>
	/// Sends action 41 sub-action 0, the same request Update makes every ten seconds, before hiding
	/// the menu.
	/// </summary>
	private void closeTournamentMenu()
	{
		cs_net_sender.getInstance.sendClientAction(41, 0, 0);
		this.visible = false;
	}
	
	/// <summary>
	/// Hides every page, shows the requested one with its side effects, then re-enables the two tab
	/// colliders and records the page. Ids outside 0..2 are ignored.
	/// </summary>
	private void gotoPage( int page)
	{
		// Returning early also keeps the tab colliders enabled, since hideAllPage has not run yet.
		if (page < TOURNAMENTS || page > RANKING)
			return;
		
		// hideAllPage disables the tab colliders and closes any open detail panel, so switching
		// pages always closes the detail.
		hideAllPage();
		
		switch(page)
		{
		case TOURNAMENTS:
			_obj_tournaments_page.SetActive(true);
			//初始化預設值
			for( int i = 0 ; i < MAX_TOURNAMENT_ROW_NUM ; i++ )
			{
				_tournament_buf[i].setPage(0);
			}
			
			this.setListActive(true);
			
			_btn_close_ranking.gameObject.SetActive (false);
			_btn_pageRank.gameObject.SetActive (true);
			break;

		case INFORMATION:
			// The information page must already exist; the click handler creates it before calling
			// this with INFORMATION.
			_obj_informaion_page.SetActive(true);
			_obj_load_page.SetActive(false);
			break;

		case RANKING:
			_obj_tournament_rank_page.SetActive(true);
			// The ranking page starts covered by the loading page until reply 1005 arrives.
			_obj_load_page.SetActive (true);
			
			_btn_close_ranking.gameObject.SetActive (true);
			_btn_pageRank.gameObject.SetActive (false);
			break;
			
		default:
			if(GameConfig.DEBUG) Debug.LogError("例外頁數: " + page);
			return;
		}
		
		((BoxCollider)_btn_pageInformaion.GetComponent<BoxCollider>()).enabled = true;
		((BoxCollider)_btn_pageRank.GetComponent<BoxCollider>()).enabled = true;
		
		// Stored page id used by click handling to let game buttons work only on the tournaments
		// page.
		_current_page = page;
	}

	/// <summary>
	/// Disables the two tab colliders and hides the tournaments page, the ranking page, and the
	/// information and detail pages if they exist.
	/// </summary>
	private void hideAllPage()
	{
		((BoxCollider)_btn_pageInformaion.GetComponent<BoxCollider>()).enabled = false;
		((BoxCollider)_btn_pageRank.GetComponent<BoxCollider>()).enabled = false;
		
		_obj_tournaments_page.SetActive(false);
		
		if (_obj_informaion_page != null)
			_obj_informaion_page.SetActive(false);
		
		if (_tournament_area_detail != null)
			_tournament_area_detail.getGo.SetActive(false);
		
		_obj_tournament_rank_page.SetActive(false);
	}

	//传入BetID，回传BetID所在机台表格的Index
	private int findSlotsListRow(int bet_id)
	{
		// Returns the first row, in order 0..2, whose bet id list contains the id or whose
		// OtherGameID equals it; -1 if none does.
		int targetSelectedIndex = -1;
		
		for(int i = 0; i < _tournament_buf.Count ; i++)
		{
			for(int j = 0 ; j < _tournament_buf[ i ].all_bet_id.Count ; j++)
			{
				if(bet_id == _tournament_buf[ i ].all_bet_id[ j ])
				{
					targetSelectedIndex = i;
					return targetSelectedIndex;
				}
			}

			// A row is matched by OtherGameID only after its bet id list was searched without a
			// match.
			if(bet_id == _tournament_buf[ i ].OtherGameID)
			{
				targetSelectedIndex = i;

				// A match on the horse-racing id also stores that 1-based area number as the
				// horse-racing tournament id, so this lookup has a side effect.
				if( bet_id == 80000 )
				{
					cs_main.getInstance.getCsHorseRacing.TournamentID = i + 1;
				}

				return targetSelectedIndex;
			}
			
		}
		
		return targetSelectedIndex;
		
	}

}

/*
 * Drives the top bar panel shared by the lobby and game tables. V_Create binds the prefab's
 * buttons and labels and lays out the slide-out settings menu by table mode, language and web
 * type. V_OnNguiWndEvent routes clicks to payment, message, network and scene calls. Observer
 * notifications arriving in V_OnNguiBridge update the level, gold and jackpot displays, start the
 * countdown clock, show or hide the back and coin bank buttons, and drive the lucky star icon. The
 * countdown keeps its remaining seconds in the shared player data PRemainSec, which onDecSec
 * lowers until TimeUp hides the clock. leaveGame picks an exit path by the current scene name and
 * is reached from the back button and a tournament notification.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class cs_ngui_top_bar : cs_ngui_base
{
	private UnityEngine.GameObject _btn_face;


	private UnityEngine.GameObject _face;


	private UnityEngine.GameObject _btn_level;


	private UnityEngine.GameObject _btn_inAppPurchase;


	private UnityEngine.GameObject _btn_set;


	private UnityEngine.GameObject _btn_back;


	private UnityEngine.GameObject _btn_clock;


	private UnityEngine.GameObject _btn_coinbank;


	private UILabel _clock_sec;


	private UnityEngine.GameObject _btn_contect;


	private UnityEngine.GameObject _btn_goFlash;


	private UnityEngine.GameObject _btn_full;


	private UnityEngine.GameObject _btn_sound;


	private UnityEngine.GameObject _btn_rateApp;


	private UnityEngine.GameObject _btn_log_out;


	private UnityEngine.GameObject _btn_bind_fb;


	private UnityEngine.GameObject _btn_fan_page;


	private UnityEngine.GameObject _btn_item;


	private UnityEngine.GameObject _btn_user_id;


	private UnityEngine.GameObject _btn_share;


	private UnityEngine.GameObject _btn_chat;


	private UnityEngine.GameObject _set_move_out;


	/// <summary>
	/// True while the settings sub menu is slid in; setMenuActive() with no argument toggles from
	/// this value.
	/// </summary>
	private bool _set_menu_active;


	private cs_scroll_value _label_gold;


	private UnityEngine.GameObject _label_level;


	private cs_scroll_value _label_jp;


	private UnityEngine.GameObject _sm_set;


	private TweenPosition[] _tps;


	private bool _in_Table;


	private bool _isFull;


	/// <summary>
	/// UTC time of the last report sent by ShowReportProblem; starting at 0 lets the first call
	/// pass the 30 second gap check.
	/// </summary>
	private double _last_report_time;


	/// <summary>
	/// UTC time of the last item-button report; a new report goes out only after more than 5
	/// seconds, so a press 3 seconds after the last one sends nothing.
	/// </summary>
	private double _last_exchange_time;


	/// <summary>
	/// Countdown behind the clock label: configured in V_Create, restarted by StartTimer, stopped
	/// by TimeUp and closed in V_Destroy.
	/// </summary>
	private PELMEVOTimer _timer = new PELMEVOTimer();


	/// <summary>
	/// Read by leaveGame in the scratch scene: 0 loads the lobby at once and resets this to -1, 1
	/// asks the server to leave, and -1 or any other value does nothing there.
	/// </summary>
	private int _scratch_state = -1;


	public UnityEngine.GameObject _jpGO;


	public UnityEngine.GameObject _jpTextGO;


	public UILabel _jpNumGO;


	public UnityEngine.GameObject _jp_LOT_GO;


	public UnityEngine.GameObject _jpText_LOT_GO;


	private UISprite _spCoinBankImage;


	/// <summary>
	/// Drives the delay of the experience popup on level updates; it cycles 0 to 4, giving delays
	/// of 0.0 to 0.4 seconds.
	/// </summary>
	private int timeIndex;


	/// <summary>
	/// Looked up once from the table's bet id in the constructor; V_Create uses it to decide
	/// whether the fullscreen entry and clock appear in a table.
	/// </summary>
	private int slot_id;


	private UISpriteAnimation _spIconAnim;


	private UILabel _label_luckyStar_sec;


	/// <summary>
	/// 0 while the level button shows the level number and opens the level message, 1 while it
	/// shows the lucky star timer and sends client action 61 on click; changed only in
	/// checkLuckyIconState and the resetLuckyStar it calls.
	/// </summary>
	private int _luckyStarIconState;


	private UnityEngine.GameObject _itemcardeffect;


	/// <summary>
	/// Static, so it outlives each panel instance; outside a table the back button picks one of
	/// four lobby notifications by this value, and values other than 0 to 3 send none.
	/// </summary>
	public static int last_house = 0;


	/// <summary>
	/// Reads the table's bet id from the shared player data before any UI exists, and attaches four
	/// observers whose notifications arrive in V_OnNguiBridge sorted by subject kind.
	/// </summary>
	public cs_ngui_top_bar(bool in_Table) : base(false, false, null)
	{
		this._prefabName = "share/panel_top_bar";
		this._pixelPerfect = false;
		this._in_Table = in_Table;
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		this.slot_id = cs_xml_data.getInstance.getSlotID(betID);
		this.attachObesrvCb(PlayInfoObs.Instance);
		this.attachObesrvCb(CommonObs.Instance);
		this.attachObesrvCb(LobbyTableObs.Instance);
		this.attachObesrvCb(TournamentObs.Instance);
	}


	public int ScratchState
	{
		get
		{
			return this._scratch_state;
		}
		set
		{
			this._scratch_state = value;
		}
	}


	/// <summary>
	/// Every child is found by path, so renaming a node in the share/panel_top_bar prefab breaks
	/// the matching lookup here. After binding, it builds the settings menu list, whose order
	/// becomes the vertical order in sortSubSet, then sets icons, the countdown and the draw order.
	/// </summary>
	protected override void V_Create()
	{
		this._btn_face = this.bindGameObject("button_face");
		this._face = this._btn_face.transform.Find("face").gameObject;
		this._itemcardeffect = this._btn_face.transform.Find("itemcardeffect").gameObject;
		this._btn_level = this.bindGameObject("button_level");
		this._btn_inAppPurchase = this.bindGameObject("button_inAppPurchase");
		this._btn_set = this.bindGameObject("button_set");
		this._btn_back = this.bindGameObject("button_back");
		this._btn_clock = this.bindGameObject("button_clock");
		this._clock_sec = this.bindLabel("button_clock/Label");
		this._btn_contect = this.bindGameObject("sub_menu_set/button_contect");
		this._btn_goFlash = this.bindGameObject("sub_menu_set/button_goFlash");
		this._btn_full = this.bindGameObject("sub_menu_set/button_full");
		this._btn_sound = this.bindGameObject("sub_menu_set/button_sound");
		this._btn_rateApp = this.bindGameObject("sub_menu_set/button_rateApp");
		this._btn_log_out = this.bindGameObject("sub_menu_set/button_LogOut");
		this._btn_bind_fb = this.bindGameObject("sub_menu_set/button_BindFB");
		this._btn_fan_page = this.bindGameObject("sub_menu_set/button_fanPage");
		this._btn_item = this.bindGameObject("sub_menu_set/button_item");
		this._btn_user_id = this.bindGameObject("sub_menu_set/button_user_id");
		this._btn_share = this.bindGameObject("sub_menu_set/button_share");
		this._btn_chat = this.bindGameObject("sub_menu_set/button_chat");
		this._set_move_out = this.bindGameObject("sub_menu_set/set_move_out");
		this._label_gold = ((Component)this._panelGameObj.transform.Find("label_gold_num")).GetComponent<cs_scroll_value>();
		this._label_jp = ((Component)this._panelGameObj.transform.Find("label_jp_num")).GetComponent<cs_scroll_value>();
		this._sm_set = this.bindGameObject("sub_menu_set");
		this._jpGO = this.bindGameObject("jp");
		this._jpTextGO = this.bindGameObject("jp_text");
		this._jpNumGO = this.bindGameObject("label_jp_num").GetComponent<UILabel>();
		this._jp_LOT_GO = this.bindGameObject("jp_lottery");
		this._jpText_LOT_GO = this.bindGameObject("jp_text_lottery");
		this._btn_coinbank = this.bindGameObject("button_coinback");
		this._spCoinBankImage = this.bindSprite("button_coinback/Background");
		// The level icon animation stays off until playLevelStarAnimation turns it on; the shine
		// and the lucky star label start hidden so the level number shows first.
		this._spIconAnim = ((Component)this._btn_level.transform.Find("Background")).gameObject.GetComponent<UISpriteAnimation>();
		this._spIconAnim.enabled = false;
		((Component)this._btn_level.transform.Find("BackgroundShine")).gameObject.SetActive(false);
		this._label_luckyStar_sec = this.bindLabel("label_luckystar_time");
		((Component)this._label_luckyStar_sec).gameObject.SetActive(false);
		this.updateProfileImage();
		// Entries here are reparented and stacked by sortSubSet in list order; buttons left out,
		// such as _btn_contect, _btn_goFlash, _btn_fan_page and _btn_share, are not moved or
		// activated here.
		List<UnityEngine.GameObject> list = new List<UnityEngine.GameObject>(new UnityEngine.GameObject[]
		{
			this._btn_sound,
			this._btn_rateApp,
			this._btn_user_id
		});
		// The item button joins only when Localization.language is exactly "Chinese", placed right
		// after the user id button.
		if (Localization.language == "Chinese")
		{
			list.Add(this._btn_item);
		}
		// Sets _isFull to false along with the fullscreen label text; playShares later reads
		// _isFull to pick its coin paths.
		this.changeFullBtnUIDisplaysInfo(false);
		list.Add(this._btn_chat);
		// Outside a table: log out is always listed, bind only for WebType 2, the clock sits at
		// the lobby position with its background, and the back button stays hidden until a lobby
		// notification shows it.
		if (!this._in_Table)
		{
			list.Add(this._btn_log_out);
			if (cs_player_self_data.getInstance.WebType == 2)
			{
				list.Add(this._btn_bind_fb);
			}
			this.setClockPosition(new UnityEngine.Vector3(610f, 255f, 0f));
			((Component)this._btn_clock.transform.Find("Bg")).gameObject.SetActive(true);
			this._btn_back.SetActive(false);
			// Changes the default size on the loaded font asset itself, not on a copy made here.
			UIFont labelFont = ResourcesBundleLoader.Load("_font/DSF_B_label", typeof(UIFont)) as UIFont;
			labelFont.defaultSize = 42;
			// ActivityType -1 leaves the coin bank button as the prefab has it; any other value
			// shows it and picks its sprite.
			int actptype = cs_main.getInstance.getCsCBManager.ActivityType;
			if (actptype != -1)
			{
				this._btn_coinbank.SetActive(true);
				this.updateCoinBankImage();
			}
		}
		else
		{
			// In a table, game ids 4, 5, 9, 15 and 16 and slot ids 83 and 85 get neither the
			// fullscreen entry nor the clock. Any other table inserts fullscreen at index 1, right
			// below sound, and moves the clock without its background. Example non-Chinese list:
			// sound, full, rateApp, user_id, chat.
			if (cs_player_self_data.getInstance.table_Info.game_id != 4 && cs_player_self_data.getInstance.table_Info.game_id != 5 && cs_player_self_data.getInstance.table_Info.game_id != 9 && cs_player_self_data.getInstance.table_Info.game_id != 16 && cs_player_self_data.getInstance.table_Info.game_id != 15 && this.slot_id != 83 && this.slot_id != 85)
			{
				list.Insert(1, this._btn_full);
				this.setClockPosition(new UnityEngine.Vector3(285f, 285f, 0f));
				((Component)this._btn_clock.transform.Find("Bg")).gameObject.SetActive(false);
			}
			else
			{
				this._btn_clock.SetActive(false);
			}
			this._btn_coinbank.SetActive(false);
		}
		// Example: five entries land at y -40, -138, -236, -334 and -432.
		this.sortSubSet(list);
		// The icon matches the current audio state; the sound click handler swaps between the same
		// two sprites.
		if (cs_main.getInstance.getCsAudioM.isOn)
		{
			((Component)this._btn_sound.transform.Find("Background")).GetComponent<UISprite>().spriteName = "pick_list_icon04";
		}
		else
		{
			((Component)this._btn_sound.transform.Find("Background")).GetComponent<UISprite>().spriteName = "pick_list_icon06";
		}
		if (!cs_main.getInstance.getChatMgr.IsStopChat)
		{
			((Component)this._btn_chat.transform.Find("Background")).GetComponent<UISprite>().spriteName = "mainpage_icon_dragmenu_chat";
		}
		else if (cs_main.getInstance.getChatMgr.IsStopChat)
		{
			((Component)this._btn_chat.transform.Find("Background")).GetComponent<UISprite>().spriteName = "mainpage_icon_dragmenu_nochat";
		}
		// Subscribes the tick, sets a one second interval and then stops the timer, so no tick
		// runs until StartTimer is called from notification 1030 or 1031.
		this._timer.Elapsed += new System.Timers.ElapsedEventHandler(this.onDecSec);
		this._timer.Interval = 1000.0;
		this._timer.Enabled = true;
		this._timer.Stop();
		// Restores the stored remaining seconds; a value of 0 or less goes straight through
		// TimeUp, which hides the clock, resets ClockType to -1 and notifies PayMentSubject 1000.
		this.setLuckyPaySec(cs_player_self_data.getInstance.PRemainSec);
		this.setLuckyStarState();
		// A nonzero item card id shows the effect on the face button; notification 1006 toggles it
		// later.
		if (cs_player_self_data.getInstance.itemCardID != 0)
		{
			this._itemcardeffect.SetActive(true);
		}
		this.setOrder(DefNguiOrder.TOP_BAR);
	}


	/// <summary>
	/// Every click or press returns true whether or not it matched a button, and other event types
	/// return false. Click branches compare the sender with each bound button in turn, so only the
	/// first match acts.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(this._btn_face))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_face");
				}
				ArrayList arrayList = new ArrayList();
				arrayList.Add((int)cs_player_self_data.getInstance.full_show_info.accID);
				CommonSubject.Instance.SubjectNotify(1000, arrayList);
			}
			else if (e.fromGameObj.Equals(this._btn_level))
			{
				// Branches on _luckyStarIconState: 0 opens the level message, 1 sends client
				// action 61 and sets the tournament data's IsCallMessage.
				if (this._luckyStarIconState == 0)
				{
					// The local named accID holds main_level and goes after false into message
					// 50's arguments.
					int accID = (int)cs_player_self_data.getInstance.full_show_info.main_level;
					if (GameConfig.DEBUG)
					{
						UnityEngine.Debug.Log("_btn_level");
					}
					ArrayList arrayList2 = new ArrayList();
					arrayList2.Add(false);
					arrayList2.Add(accID);
					cs_main.getInstance.getCsMM.addMessage(50, arrayList2, MsgUniqueType.NORMAL);
				}
				else if (this._luckyStarIconState == 1)
				{
					cs_net_sender.getInstance.sendClientAction(61u, 0, 0);
					cs_main.getInstance.getTournamentData.IsCallMessage = true;
				}
			}
			else if (e.fromGameObj.Equals(this._btn_inAppPurchase))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_inAppPurchase");
				}
				ArrayList arrayList3 = new ArrayList();
				arrayList3.Add(false);
				ChatSubject.Instance.SubjectNotify(1007, arrayList3);
				cs_main.getInstance.getCsIAP.requestPayment();
			}
			else if (e.fromGameObj.Equals(this._btn_set))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_set");
				}
				this.setMenuActive();
			}
			else if (e.fromGameObj.Equals(this._btn_back))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_back");
				}
				// Reset before either path, so a pending table change id does not carry into
				// leaveGame or the lobby notifications.
				cs_main.getInstance.inGameChgTableID = -1;
				if (this._in_Table)
				{
					this.leaveGame();
					return true;
				}
				// Outside a table, last_house picks the lobby notification; case 0 also sends
				// CommonSubject 1034, which is also the COMMON kind that V_OnNguiBridge handles by
				// refreshing the coin bank button.
				switch (cs_ngui_top_bar.last_house)
				{
				case 0:
					LobbyTableSubject.Instance.SubjectNotify(1007, null);
					CommonSubject.Instance.SubjectNotify(1034, null);
					break;
				case 1:
					LobbyTableSubject.Instance.SubjectNotify(1013, null);
					break;
				case 2:
					LobbyTableSubject.Instance.SubjectNotify(1014, null);
					break;
				case 3:
					LobbyTableSubject.Instance.SubjectNotify(1008, null);
					break;
				}
			}
			else if (e.fromGameObj.Equals(this._btn_clock))
			{
				cs_player_self_data instance = cs_player_self_data.getInstance;
				// ClockType is set to 0 or 1 by COMMON notifications 1030 and 1031 and reset to -1
				// by TimeUp, so after time-up a click here requests nothing.
				if (instance.ClockType == 0)
				{
					if (GameConfig.DEBUG)
					{
						UnityEngine.Debug.Log("幸運儲值");
					}
					cs_main.getInstance.getCsIAP.requestLuckyPayment(true, true);
				}
				else if (instance.ClockType == 1)
				{
					if (GameConfig.DEBUG)
					{
						UnityEngine.Debug.Log("首儲");
					}
					cs_main.getInstance.getCsIAP.requestFirstPayment();
				}
			}
			else if (e.fromGameObj.Equals(this._btn_coinbank))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("小豬儲值");
				}
				cs_main.getInstance.getCsIAP.requestCoinBankPayment(true);
			}
			else if (e.fromGameObj.Equals(this._btn_contect))
			{
				this.ShowFanPage();
			}
			else if (e.fromGameObj.Equals(this._btn_log_out))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_log_out");
				}
				// Logging out goes through message 0 with arguments 0, 2018 and false rather than
				// a direct call.
				ArrayList arrayList4 = new ArrayList();
				arrayList4.Add(0);
				arrayList4.Add(2018);
				arrayList4.Add(false);
				cs_main.getInstance.getCsMM.addMessage(0, arrayList4, MsgUniqueType.NORMAL);
			}
			else if (e.fromGameObj.Equals(this._btn_bind_fb))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_bind_fb");
				}
				cs_net_sender.getInstance.sendGetBindToken();
			}
			else if (e.fromGameObj.Equals(this._btn_goFlash))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_goFlash");
				}
			}
			else if (e.fromGameObj.Equals(this._btn_full))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_full");
				}
				// Closes the menu with animation before the page manager resizes; _isFull and the
				// button label change only through changeFullBtnUIDisplaysInfo.
				this.setMenuActive(false, true);
				cs_main.getInstance.getPM.changeSize();
			}
			else if (e.fromGameObj.Equals(this._btn_sound))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_sound");
				}
				// Toggles audio and stores the new state under the PlayerPrefs key "Sound" as 1 or
				// 0, saving immediately.
				if (cs_main.getInstance.getCsAudioM.isOn)
				{
					cs_main.getInstance.getCsAudioM.off();
					((Component)this._btn_sound.transform.Find("Background")).GetComponent<UISprite>().spriteName = "pick_list_icon06";
					UnityEngine.PlayerPrefs.SetInt("Sound", 0);
					UnityEngine.PlayerPrefs.Save();
				}
				else
				{
					cs_main.getInstance.getCsAudioM.on();
					((Component)this._btn_sound.transform.Find("Background")).GetComponent<UISprite>().spriteName = "pick_list_icon04";
					UnityEngine.PlayerPrefs.SetInt("Sound", 1);
					UnityEngine.PlayerPrefs.Save();
				}
			}
			else if (e.fromGameObj.Equals(this._btn_rateApp))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_rateApp");
				}
				GMethod.gotoRateUs();
			}
			else if (e.fromGameObj.Equals(this._btn_fan_page))
			{
				this.ShowFanPage();
			}
			else if (e.fromGameObj.Equals(this._btn_item))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_item");
				}
				// Limited to one report per 5 seconds; the payload of 0, the current UTC time and
				// 6 goes through UjReportMP.
				double nowUTCTime = GMethod.getNowUTCTime();
				if (nowUTCTime - this._last_exchange_time > 5.0)
				{
					cs_web_service webService = cs_main.getInstance.getCsWS;
					ArrayList arrayList5 = new ArrayList();
					arrayList5.Add(0);
					arrayList5.Add(nowUTCTime);
					arrayList5.Add(6);
					webService.UjReportMP(arrayList5);
					this._last_exchange_time = nowUTCTime;
				}
			}
			else if (e.fromGameObj.Equals(this._btn_user_id))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_user_id");
				}
				cs_main.getInstance.getCsMM.addMessage(84, null, MsgUniqueType.NORMAL);
			}
			else if (e.fromGameObj.Equals(this._btn_share))
			{
				if (GameConfig.DEBUG)
				{
					UnityEngine.Debug.Log("_btn_share");
				}
			}
			else if (e.fromGameObj.Equals(this._btn_chat))
			{
				// stopType records the state before the flip: 0 when chat was stopped and is
				// turned back on, 1 when it is being stopped. The icon is swapped, the value is
				// sent as client action 42 with 3, the flag is flipped, and then ChatSubject 1000
				// receives the same value.
				int stopType = -1;
				if (cs_main.getInstance.getChatMgr.IsStopChat)
				{
					if (GameConfig.DEBUG)
					{
						UnityEngine.Debug.Log("_btn_chat_聊天接收");
					}
					stopType = 0;
					((Component)this._btn_chat.transform.Find("Background")).GetComponent<UISprite>().spriteName = "mainpage_icon_dragmenu_chat";
				}
				else if (!cs_main.getInstance.getChatMgr.IsStopChat)
				{
					if (GameConfig.DEBUG)
					{
						UnityEngine.Debug.Log("_btn_chat_聊天關閉");
					}
					stopType = 1;
					((Component)this._btn_chat.transform.Find("Background")).GetComponent<UISprite>().spriteName = "mainpage_icon_dragmenu_nochat";
				}
				// Resizes the sliced sprite to the new sprite's native size after the name change.
				this._btn_chat.GetComponentInChildren<UISlicedSprite>().MakePixelPerfect();
				cs_net_sender.getInstance.sendClientAction(42u, 3, stopType);
				cs_main.getInstance.getChatMgr.IsStopChat = !cs_main.getInstance.getChatMgr.IsStopChat;
				ArrayList arrayList6 = new ArrayList();
				arrayList6.Add(stopType);
				ChatSubject.Instance.SubjectNotify(1000, arrayList6);
			}
			return true;
		}
		if (e.evnetType == NguiEventType.onPress)
		{
			// _set_move_out is active only while the menu is open, so pressing it closes the menu.
			if (e.fromGameObj.Equals(this._set_move_out))
			{
				this.setMenuActive(false, true);
			}
			return true;
		}
		return false;
	}


	/// <summary>
	/// Dispatches by subject kind first, then by notify_kind; kinds and cases not listed are
	/// ignored. Casts on args require each sender's exact boxed types, such as uint for net ids and
	/// double for money.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
		{
			switch (notify_kind)
			{
			case 1000:
			{
				// Only the local player's level updates are shown; args are net id, level and
				// added experience.
				uint uint28 = (uint)args[0];
				if (uint28 == cs_player_self_data.getInstance.net_id)
				{
					// Reset before use, so successive delays run 0.0, 0.1, 0.2, 0.3, 0.4 and back
					// to 0.0 on the sixth update.
					if (this.timeIndex > 4)
					{
						this.timeIndex = 0;
					}
					float time = (float)this.timeIndex * 0.1f;
					this.setLevelNum((uint)args[1], (int)args[2], time);
					// setLevelNum just rebuilt a visible level label, so while the lucky star is
					// in state 2 or 3 the label is hidden again in favour of the timer.
					int luckyStarState = cs_main.getInstance.getTournamentData.LuckyStarState;
					if (luckyStarState == 2 || luckyStarState == 3)
					{
						this.setLevelContent(true);
					}
					this.timeIndex++;
				}
				break;
			}
			case 1001:
			{
				uint uint29 = (uint)args[0];
				if (uint29 == cs_player_self_data.getInstance.net_id)
				{
					this.setMoneyNum((double)args[1]);
				}
				break;
			}
			// One argument means no multiplier; two give the amount and the ratio for the formula
			// label.
			case 1002:
				if (args.Count == 1)
				{
					this.setAddMoneyAnime((double)args[0], 1.0);
				}
				else
				{
					this.setAddMoneyAnime((double)args[0], (double)args[1]);
				}
				break;
			// Normal and lottery jackpot updates share one label: 1003 applies only while the
			// lottery jackpot object is hidden, and 1004 only while it is shown.
			case 1003:
				if (!this._jp_LOT_GO.activeSelf)
				{
					this.setJPNum((double)args[0]);
				}
				break;
			case 1004:
				if (this._jp_LOT_GO.activeSelf)
				{
					this.setJPNum((double)args[0]);
				}
				break;
			case 1005:
				this.getBingoExpInBingoGame();
				break;
			case 1006:
				this._itemcardeffect.SetActive((bool)args[0]);
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch (notify_kind)
			{
			// ClockType 0 makes a clock click request the lucky payment and 1031's ClockType 1 the
			// first payment; both show the clock and restart the countdown from args[0].
			case 1030:
			{
				cs_player_self_data.getInstance.ClockType = 0;
				int sec = (int)args[0];
				this._btn_clock.SetActive(true);
				this.StartTimer();
				this.setLuckyPaySec(sec);
				break;
			}
			case 1031:
			{
				cs_player_self_data.getInstance.ClockType = 1;
				int sec2 = (int)args[0];
				this._btn_clock.SetActive(true);
				this.StartTimer();
				this.setLuckyPaySec(sec2);
				break;
			}
			// Coin sharing animates only in a table; args are position, type, machine, coin count
			// and money.
			case 1032:
				if (this._in_Table)
				{
					this.playShares((int)args[0], (int)args[1], (int)args[2], (int)args[3], (double)args[4]);
				}
				break;
			case 1034:
			{
				int actptype = cs_main.getInstance.getCsCBManager.ActivityType;
				if (actptype != -1)
				{
					this._btn_coinbank.SetActive(true);
					this.updateCoinBankImage();
				}
				break;
			}
			case 1035:
				this._btn_coinbank.SetActive(false);
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
		{
			// The back button shows on these lobby kinds and hides on 1007.
			switch (notify_kind)
			{
			case 1006:
			case 1008:
			case 1010:
			case 1012:
			case 1013:
			case 1014:
				this._btn_back.SetActive(true);
				break;
			case 1007:
				this._btn_back.SetActive(false);
				break;
			}
		}
		else if (suject.getSubjectKind() == SubjectKind.TOURNAMENT)
		{
			switch (notify_kind)
			{
			// Clears the last game type and sets isTournamentStarGo before leaveGame runs;
			// leaveGame's own branches may write lastGameTypeID again, for example to the table's
			// game_id in its default branch.
			case 1008:
				cs_player_self_data.getInstance.lastGameTypeID = 0;
				cs_player_self_data.getInstance.isTournamentStarGo = true;
				this.leaveGame();
				break;
			case 1009:
			case 1010:
			case 1011:
				this.setLuckyStarState();
				break;
			case 1012:
			{
				// While the lucky star state is 0 the label keeps its last text. Otherwise it
				// shows cs_main.LSRemainSec formatted and rechecks the icon, which also switches
				// the icon when the state changed without an animation.
				int nowLSState = cs_main.getInstance.getTournamentData.LuckyStarState;
				if (nowLSState == 0)
				{
					return;
				}
				int LSRemainSec = cs_main.getInstance.LSRemainSec;
				this._label_luckyStar_sec.text = GMethod.getTimeFromSec(LSRemainSec);
				this.checkLuckyIconState();
				break;
			}
			}
		}
	}


	protected override void V_postVisible(bool isVisible)
	{
		this._panelGameObj.SetActive(isVisible);
	}


	/// <summary>
	/// The timer's coroutine runs on a shared host that outlives scenes, so it must be stopped and
	/// closed here or onDecSec keeps firing after the panel is gone.
	/// </summary>
	protected override void V_Destroy()
	{
		this._timer.Stop();
		this._timer.Close();
	}


	/// <summary>
	/// Chooses an exit path by the page manager's scene name. Paths that load the lobby set
	/// next_scene before runScene("loadScene") and record lastGameTypeID afterwards. The default
	/// path only tells the server and records the game and slot, without changing the scene itself.
	/// </summary>
	public void leaveGame()
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("leaveGame");
		}
		// Special music is cleared whatever path follows, even when nothing else happens.
		cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);
		if (this._in_Table)
		{
			if (cs_main.getInstance.getPM.scene_name == "_InGameScratch")
			{
				if (this._scratch_state == 0)
				{
					this._scratch_state = -1;
					cs_player_self_data.getInstance.table_Info.game_id = 0;
					cs_main.getInstance.getPM.next_scene = "_Lobby";
					cs_main.getInstance.getPM.runScene("loadScene");
					cs_player_self_data.getInstance.lastGameTypeID = 15;
				}
				else if (this._scratch_state == 1 && cs_net_sender.getInstance.isNetConnected() && !cs_scratch_main.getInstance.checkLeaveLock())
				{
					// Leaving scratch in state 1 requires a connection and no leave lock;
					// otherwise the press does nothing.
					cs_net_sender.getInstance.sendClientAction(9u, 3, 0);
				}
			}
			else if (cs_main.getInstance.getPM.scene_name == "_InGameLottery")
			{
				cs_player_self_data.getInstance.table_Info.game_id = 0;
				cs_main.getInstance.getPM.next_scene = "_Lobby";
				cs_main.getInstance.getPM.runScene("loadScene");
				cs_player_self_data.getInstance.lastGameTypeID = 63;
			}
			else if (cs_main.getInstance.getPM.scene_name == "_InGameBingo")
			{
				// On bingo page 1, message 0 with 1, 553 and false is queued instead of leaving;
				// on other pages the current bet selection is cancelled with the server before
				// quitting the bingo game.
				if (cs_main.getInstance.getCsBingo.CurPage == 1)
				{
					ArrayList arrayList = new ArrayList();
					arrayList.Add(1);
					arrayList.Add(553);
					arrayList.Add(false);
					cs_main.getInstance.getCsMM.addMessage(0, arrayList, MsgUniqueType.NORMAL);
				}
				else
				{
					cs_net_sender_bingo.getInstance.SendBingoBuyCancel(cs_main.getInstance.getCsBingo.BetSelection);
					cs_main.getInstance.getCsBingo.quitBingoGame();
				}
			}
			else if (cs_main.getInstance.getPM.scene_name == "_InGameHorseBet")
			{
				// While the race loops, message 111 is queued instead; when not looping and
				// offline, nothing happens. The online path clears the table id and game id before
				// loading the lobby.
				if (cs_main.getInstance.getCsHorseRacing.IsLoop)
				{
					ArrayList arrayList2 = new ArrayList();
					arrayList2.Add(0);
					arrayList2.Add(0);
					arrayList2.Add(false);
					cs_main.getInstance.getCsMM.addMessage(111, arrayList2, MsgUniqueType.NORMAL);
				}
				else if (cs_net_sender.getInstance.isNetConnected())
				{
					cs_net_sender.getInstance.sendClientAction(58u, cs_main.getInstance.getCsHorseRacing.tableType, 0);
					cs_main.getInstance.getPM.next_scene = "_Lobby";
					cs_player_self_data.getInstance.table_Info.game_table_id = 0u;
					cs_player_self_data.getInstance.table_Info.game_id = 0;
					cs_main.getInstance.getPM.runScene("loadScene");
					cs_player_self_data.getInstance.lastGameTypeID = 16;
				}
			}
			else
			{
				// Default for other table scenes: the leave request goes only when connected, but
				// the last game type and slot are recorded either way, read from the table info
				// before anything clears it.
				if (cs_net_sender.getInstance.isNetConnected())
				{
					cs_net_sender.getInstance.sendClientAction(9u, 3, 0);
				}
				cs_player_self_data.getInstance.lastGameTypeID = cs_player_self_data.getInstance.table_Info.game_id;
				int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
				cs_player_self_data.getInstance.lastGameSlotID = cs_xml_data.getInstance.getSlotID(betID);
			}
		}
	}


	/// <summary>
	/// Stores the flag that playShares reads and sets the fullscreen button text from localization
	/// key 729 when true and 723 when false.
	/// </summary>
	public void changeFullBtnUIDisplaysInfo(bool isFull)
	{
		this._isFull = isFull;
		if (this._isFull)
		{
			((Component)this._btn_full.transform.Find("Label")).GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("729"), new object[0]);
		}
		else
		{
			((Component)this._btn_full.transform.Find("Label")).GetComponent<UILabel>().text = string.Format(GMethod.getLocalizeString("723"), new object[0]);
		}
	}


	/// <summary>
	/// Destroys the previous number object and builds a new one under the level button at (0, -5)
	/// on each call, so only one level label exists. A positive add_num also spawns an experience
	/// popup, for 25 reading "+ 25 XP"; zero or negative shows none.
	/// </summary>
	public void setLevelNum(uint num, int add_num)
	{
		if (this._label_level != null)
		{
			UnityEngine.Object.Destroy(this._label_level);
			this._label_level = null;
		}
		this._label_level = new UnityEngine.GameObject();
		this._label_level.transform.parent = this._btn_level.transform;
		this._label_level.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		this._label_level.transform.localPosition = new UnityEngine.Vector3(0f, -5f, 0f);
		base.createNumber("share_no_num", (int)num, -1f, this._label_level, 15);
		if (add_num > 0)
		{
			string path = "_prefab/tweens/score/add_exp";
			UnityEngine.GameObject original = GMethod.loadPrefab(path);
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(original) as UnityEngine.GameObject;
			gameObject.transform.parent = this._panelGameObj.transform;
			gameObject.transform.localPosition = new UnityEngine.Vector3(-490f, 300f, 0f);
			gameObject.transform.localScale = UnityEngine.Vector3.one;
			UILabel component = gameObject.transform.Find("tween/Label").GetComponent<UILabel>();
			component.text = "+ " + add_num + " XP";
			FenmeRel_HOTweenAnimation component2 = gameObject.GetComponent<FenmeRel_HOTweenAnimation>();
			component2.showTween(null, null);
		}
	}


	/// <summary>
	/// Same as the two-argument overload, except that the popup's tween start is delayed by _time
	/// seconds; V_OnNguiBridge passes 0.0 to 0.4.
	/// </summary>
	public void setLevelNum(uint num, int add_num, float _time)
	{
		if (this._label_level != null)
		{
			UnityEngine.Object.Destroy(this._label_level);
			this._label_level = null;
		}
		this._label_level = new UnityEngine.GameObject();
		this._label_level.transform.parent = this._btn_level.transform;
		this._label_level.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		this._label_level.transform.localPosition = new UnityEngine.Vector3(0f, -5f, 0f);
		base.createNumber("share_no_num", (int)num, -1f, this._label_level, 15);
		if (add_num > 0)
		{
			string path = "_prefab/tweens/score/add_exp";
			UnityEngine.GameObject original = GMethod.loadPrefab(path);
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(original) as UnityEngine.GameObject;
			gameObject.transform.parent = this._panelGameObj.transform;
			gameObject.transform.localPosition = new UnityEngine.Vector3(-490f, 300f, 0f);
			gameObject.transform.localScale = UnityEngine.Vector3.one;
			UILabel component = gameObject.transform.Find("tween/Label").GetComponent<UILabel>();
			component.text = "+ " + add_num + " XP";
			FenmeRel_HOTweenAnimation component2 = gameObject.GetComponent<FenmeRel_HOTweenAnimation>();
			component2.startTweenDelayTime = _time;
			component2.showTween(null, null);
		}
	}


	public void setMoneyNum(double num)
	{
		this._label_gold.PlayScrollValue(num);
	}


	public void setJPNum(double num)
	{
		this._label_jp.PlayScrollValue(num);
	}


	/// <summary>
	/// Spawns a gold popup only for a positive num. A ratio of 1 or 0 shows "+ num"; any other
	/// ratio shows base, ratio and total, with the base truncated to int, so num 300 and ratio 3
	/// give "+ 100 x 3 = 300".
	/// </summary>
	public void setAddMoneyAnime(double num, double ratio = 1.0)
	{
		if (num > 0.0)
		{
			string path = "_prefab/tweens/score/add_gold";
			UnityEngine.GameObject original = GMethod.loadPrefab(path);
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(original) as UnityEngine.GameObject;
			gameObject.transform.parent = this._panelGameObj.transform;
			gameObject.transform.localPosition = new UnityEngine.Vector3(-293f, 300f, -2f);
			gameObject.transform.localScale = UnityEngine.Vector3.one;
			UILabel component = gameObject.transform.Find("tween/Label").GetComponent<UILabel>();
			if (ratio == 1.0 || ratio == 0.0)
			{
				component.text = "+ " + num;
			}
			else
			{
				component.text = string.Concat(new object[]
				{
					"+ ",
					(int)(num / ratio),
					" x ",
					ratio,
					" = ",
					num
				});
			}
			FenmeRel_HOTweenAnimation component2 = gameObject.GetComponent<FenmeRel_HOTweenAnimation>();
			component2.showTween(null, null);
		}
	}


	/// <summary>
	/// Reparents each entry under the scroll content, stacks them 98 units apart starting at y -40
	/// and activates each one; the list order alone sets the layout.
	/// </summary>
	private void sortSubSet(List<UnityEngine.GameObject> obj)
	{
		UnityEngine.GameObject content = this.bindGameObject("sub_menu_set/Scroll_menu/content");
		for (int i = 0; i < obj.Count; i++)
		{
			obj[i].transform.parent = content.transform;
			obj[i].transform.localPosition = new UnityEngine.Vector3(60f, (float)(-40 - 98 * i), 0f);
			obj[i].SetActive(true);
		}
	}


	public void setMenuActive()
	{
		this.setMenuActive(!this._set_menu_active, true);
	}


	/// <summary>
	/// Open puts the sub menu at x 30 and closed at x 530, both at y 25 and z -200, either tweened
	/// over 0.3 seconds with ease-out or set at once. The overlay and the flag follow value
	/// immediately, even while the tween is still running.
	/// </summary>
	public void setMenuActive(bool value, bool animation = true)
	{
		if (animation)
		{
			TweenPosition tween = TweenPosition.Begin(this._sm_set, 0.3f, new UnityEngine.Vector3((float)((!value) ? 530 : 30), 25f, -200f));
			tween.method = UITweener.Method.EaseOut;
		}
		else
		{
			this._sm_set.transform.localPosition = new UnityEngine.Vector3((float)((!value) ? 530 : 30), 25f, -200f);
		}
		this._set_move_out.SetActive(value);
		this._set_menu_active = value;
	}


	/// <summary>
	/// Writes the seconds back into the shared player data, which onDecSec and V_Create both read,
	/// then formats the label; 0 or less ends the countdown through TimeUp.
	/// </summary>
	private void setLuckyPaySec(int sec)
	{
		cs_player_self_data.getInstance.PRemainSec = sec;
		this._clock_sec.text = GMethod.getTimeFromSec(sec);
		if (sec <= 0)
		{
			this.TimeUp();
		}
	}


	/// <summary>
	/// Called from notifications 1030 and 1031 just before setLuckyPaySec; it stops, sets the
	/// interval and starts again, in that order.
	/// </summary>
	private void StartTimer()
	{
		this._timer.Stop();
		this._timer.Interval = 1000.0;
		this._timer.Start();
	}


	/// <summary>
	/// Runs on the main thread from the timer's coroutine; each tick removes one second until zero,
	/// then calls TimeUp.
	/// </summary>
	private void onDecSec(object source, System.Timers.ElapsedEventArgs e)
	{
		cs_player_self_data instance = cs_player_self_data.getInstance;
		// Example: PRemainSec 2 ticks to 1 and then to 0, and that second call's setLuckyPaySec(0)
		// already runs TimeUp; the else branch covers a tick that finds zero.
		if (instance.PRemainSec > 0)
		{
			instance.PRemainSec--;
			this.setLuckyPaySec(instance.PRemainSec);
		}
		else
		{
			this.TimeUp();
		}
	}


	/// <summary>
	/// Stops the countdown, sets ClockType to -1 so clock clicks request nothing, notifies
	/// PayMentSubject 1000 and hides the clock.
	/// </summary>
	private void TimeUp()
	{
		this._timer.Stop();
		cs_player_self_data.getInstance.ClockType = -1;
		PayMentSubject.Instance.SubjectNotify(1000, null);
		this._btn_clock.SetActive(false);
	}


	/// <summary>
	/// States 0 and 1 close the lucky star and 2 and 3 open it; any other value leaves the icon
	/// alone.
	/// </summary>
	private void setLuckyStarState()
	{
		switch (cs_main.getInstance.getTournamentData.LuckyStarState)
		{
		case 0:
		case 1:
			this.luckyStarClose();
			break;
		case 2:
		case 3:
			this.luckyStarOpen();
			break;
		}
	}


	private void luckyStarOpen()
	{
		this.playLevelStarAnimation();
	}


	/// <summary>
	/// Skips the animation when the icon already shows the level, so only a real change from the
	/// star look animates.
	/// </summary>
	private void luckyStarClose()
	{
		if (this._luckyStarIconState == 0)
		{
			return;
		}
		this.playLevelStarAnimation();
	}


	/// <summary>
	/// Restarts the icon's sprite animation and tweens its scale to one over 0.35 seconds; the icon
	/// state switches only when the tween completes and calls checkLuckyIconState.
	/// </summary>
	private void playLevelStarAnimation()
	{
		this._spIconAnim.enabled = true;
		this._spIconAnim.ResetToBeginning();
		this._spIconAnim.Play();
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms();
		tweenParms.Prop("localScale", UnityEngine.Vector3.one);
		tweenParms.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(this.checkLuckyIconState));
		Holoville.HOTween.HOTween.To(this._spIconAnim.gameObject.transform, 0.35f, tweenParms);
	}


	/// <summary>
	/// Switches the icon only on a change: states 2 and 3 move it to the lucky star look once, and
	/// any other state restores the level look once. Repeated calls with the same state do nothing.
	/// </summary>
	private void checkLuckyIconState()
	{
		int luckyStarState = cs_main.getInstance.getTournamentData.LuckyStarState;
		if (luckyStarState == 2 || luckyStarState == 3)
		{
			if (this._luckyStarIconState != 1)
			{
				this.setLevelContent(true);
				((Component)this._btn_level.transform.Find("BackgroundShine")).gameObject.SetActive(true);
				this._luckyStarIconState = 1;
			}
		}
		else if (this._luckyStarIconState != 0)
		{
			this.resetLuckyStar();
			this._luckyStarIconState = 0;
		}
	}


	/// <summary>
	/// true hides the level number and shows the lucky star timer, false does the reverse; the
	/// level label may not exist yet, hence the null check.
	/// </summary>
	private void setLevelContent(bool isLuckystar)
	{
		if (this._label_level != null)
		{
			this._label_level.SetActive(!isLuckystar);
		}
		((Component)this._label_luckyStar_sec).gameObject.SetActive(isLuckystar);
	}


	/// <summary>
	/// Shows the level number again, restores the star_normal sprite and hides the shine.
	/// </summary>
	private void resetLuckyStar()
	{
		this.setLevelContent(false);
		this._luckyStarIconState = 0;
		((Component)this._btn_level.transform.Find("Background")).gameObject.GetComponent<UISlicedSprite>().spriteName = "star_normal";
		((Component)this._btn_level.transform.Find("BackgroundShine")).gameObject.SetActive(false);
	}


	public void setClockPosition(UnityEngine.Vector3 pos)
	{
		this._btn_clock.transform.localPosition = pos;
	}


	/// <summary>
	/// The scratch lobby uses the lobby's clock position and background; otherwise the clock moves
	/// to (1000, 1000) but stays active.
	/// </summary>
	public void setScratchClockPosition(bool isScratchLobby)
	{
		if (isScratchLobby)
		{
			this.setClockPosition(new UnityEngine.Vector3(610f, 255f, 0f));
			((Component)this._btn_clock.transform.Find("Bg")).gameObject.SetActive(true);
		}
		else
		{
			this.setClockPosition(new UnityEngine.Vector3(1000f, 1000f, 0f));
		}
	}


	/// <summary>
	/// nType 0 to 3 picks gold, silver, copper or diamond coins, and any other value copper. nPos
	/// indexes both the four start positions and the action prefab name, using the _full_ variant
	/// while _isFull is set. Nothing spawns if either prefab fails to load.
	/// </summary>
	public void playShares(int nPos, int nType = 0, int nMachine = 0, int nCoinNum = 0, double fMoney = 0.0)
	{
		string text = "copper";
		switch (nType)
		{
		case 0:
			text = "gold";
			break;
		case 1:
			text = "silver";
			break;
		case 2:
			text = "copper";
			break;
		case 3:
			text = "diamond";
			break;
		}
		UnityEngine.Vector3[] array = new UnityEngine.Vector3[]
		{
			new UnityEngine.Vector3(530f, 200f, -10f),
			new UnityEngine.Vector3(530f, 30f, -10f),
			new UnityEngine.Vector3(530f, -140f, -10f),
			new UnityEngine.Vector3(530f, -310f, -10f)
		};
		string text2;
		if (this._isFull)
		{
			text2 = "share_coin_site_full_" + nPos.ToString();
		}
		else
		{
			text2 = "share_coin_site_" + nPos.ToString();
		}
		UnityEngine.GameObject prefab = GMethod.loadPrefab(string.Format("_prefab/tweens/share_coin/{0}", text));
		UnityEngine.GameObject prefab2 = GMethod.loadPrefab(string.Format("_prefab/tweens/share_coin/action/{0}", text2));
		if (prefab != null && prefab2 != null)
		{
			// Each coin starts within 30 units left or right of its start point, with a delay of 3
			// seconds plus a random 0.3 to 0.6 times its index: coin 0 leaves at 3 s, and coin 2
			// with a draw of 0.5 at 4 s.
			for (int i = 0; i < nCoinNum; i++)
			{
				UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
				gameObject.transform.parent = this._panelGameObj.transform;
				float x = UnityEngine.Random.Range(-30f, 30f);
				gameObject.transform.localPosition = new UnityEngine.Vector3(array[nPos].x + x, array[nPos].y, array[nPos].z);
				gameObject.transform.localScale = UnityEngine.Vector3.one;
				FenmeRel_HOTweenAnimation component = gameObject.GetComponent<FenmeRel_HOTweenAnimation>();
				component.showTweenMediator = prefab2.GetComponent<tween_mediator>();
				float t = UnityEngine.Random.Range(0.3f, 0.6f);
				component.startTweenDelayTime = 3f + t * (float)i;
				// Every coin carries the same fMoney, and onCompleteShares runs once for each
				// coin.
				component.showTween(new HOTweenCallbackFun(this.onCompleteShares), new object[]
				{
					fMoney
				});
			}
		}
	}


	/// <summary>
	/// Three cases: when the login check is true, _face is renamed to the UID before the web
	/// service shows the remote image; a nickname other than "Guest", after trimming NUL
	/// characters, uses the stored profile image index; "Guest" uses the fixed index 98.
	/// </summary>
	public void updateProfileImage()
	{
		if (cs_main.getInstance.getCsGs.isFacebookLogin())
		{
			this._face.name = cs_player_self_data.getInstance.UID;
			cs_main.getInstance.getCsWS.showProfileImage(this._face, 0);
		}
		else if (cs_player_self_data.getInstance.full_show_info.nickname.Trim(new char[1]).CompareTo("Guest") != 0)
		{
			GMethod.showLocalProfileImage(this._face, cs_player_self_data.getInstance.full_show_info.profileImage, 0);
		}
		else
		{
			GMethod.showLocalProfileImage(this._face, 98, 0);
		}
	}


	/// <summary>
	/// Destroys the finished coin, shows its money gain, and sends client action 38 with the money
	/// truncated to int, so 12.7 sends 12.
	/// </summary>
	public void onCompleteShares(HOTweenAnimEvent e)
	{
		UnityEngine.Object.Destroy(e.sourse);
		double num = (double)e.param[0];
		this.setAddMoneyAnime(num, 1.0);
		cs_net_sender.getInstance.sendClientAction(38u, (int)num, 0);
	}


	/// <summary>
	/// Does nothing while the button is hidden. It uses the first coin bank entry: a fill below 0.5
	/// picks the _half sprite and 0.5 or more the _full sprite, so 40 of 100 shows half. A negative
	/// ratio is logged and replaced by about 0.3, which picks _half.
	/// </summary>
	private void updateCoinBankImage()
	{
		if (this._btn_coinbank.activeSelf)
		{
			double nowCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
			double upLimitCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].UpLimitCoin;
			double num = nowCoin / upLimitCoin;
			if (num < 0.0)
			{
				UnityEngine.Debug.LogError("offset is error : " + num);
				num = 0.30000001192092896;
			}
			string textureName = "coinbank";
			int textureType = cs_main.getInstance.getCsCBManager.TextureType;
			// A TextureType above 0 takes the base sprite name from the coin bank xml entry;
			// otherwise the base is "coinbank".
			if (textureType > 0)
			{
				cs_coinbank_data_xml coinBankData = cs_xml_data.getInstance.getCoinBankData(textureType);
				textureName = coinBankData.getLittleTexture;
			}
			UnityEngine.GameObject atlasObject = cs_main.getInstance.getCsAM.getUIAssetbundle("_coinbank_2dui");
			UIAtlas component = atlasObject.GetComponent<UIAtlas>();
			this._spCoinBankImage.atlas = component;
			if (num >= 0.5)
			{
				this._spCoinBankImage.spriteName = textureName + "_full";
			}
			else
			{
				this._spCoinBankImage.spriteName = textureName + "_half";
			}
		}
	}


	/// <summary>
	/// Shows an experience popup without an amount at the level popup's position, delayed 0.4
	/// seconds.
	/// </summary>
	private void getBingoExpInBingoGame()
	{
		string path = "_prefab/tweens/score/add_exp";
		UnityEngine.GameObject original = GMethod.loadPrefab(path);
		UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(original) as UnityEngine.GameObject;
		gameObject.transform.parent = this._panelGameObj.transform;
		gameObject.transform.localPosition = new UnityEngine.Vector3(-490f, 300f, 0f);
		gameObject.transform.localScale = UnityEngine.Vector3.one;
		UILabel component = gameObject.transform.Find("tween/Label").GetComponent<UILabel>();
		component.text = "+ XP";
		FenmeRel_HOTweenAnimation component2 = gameObject.GetComponent<FenmeRel_HOTweenAnimation>();
		component2.startTweenDelayTime = 0.4f;
		component2.showTween(null, null);
	}


	/// <summary>
	/// Both _btn_contect and _btn_fan_page call this.
	/// </summary>
	private void ShowFanPage()
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("_btn_fan_page");
		}
		GMethod.gotoFanPageForApp();
		cs_main.getInstance.CheckFBAppIsOpen();
	}


	/// <summary>
	/// Sends at most one report per 30 seconds, with 0, the UTC time and 5, through UjReportMP.
	/// </summary>
	private void ShowReportProblem()
	{
		if (GameConfig.DEBUG)
		{
			UnityEngine.Debug.Log("_btn_contect");
		}
		double num = GMethod.getNowUTCTime();
		if (num - this._last_report_time > 30.0)
		{
			cs_web_service webService = cs_main.getInstance.getCsWS;
			ArrayList arrayList = new ArrayList();
			arrayList.Add(0);
			arrayList.Add(num);
			arrayList.Add(5);
			webService.UjReportMP(arrayList);
			this._last_report_time = num;
		}
	}
}

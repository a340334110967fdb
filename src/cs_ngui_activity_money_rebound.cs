/*
 * Runs a popup panel that lists tiered payment goals with their coin rewards, shows the player's
 * paid amount against the next goal and counts down the remaining time. V_Create builds one row
 * per reward entry of the starting group. V_OnNguiBridge takes server notifications that set the
 * open flag, switch the group, refresh row states, progress and time, and show or close the panel.
 * FixedUpdate calls onDecSec about once a second while _isTimeOut is false. close plays the hide
 * tween, or skips it, and then reset stops the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 金錢反彈
/// </summary>
public class cs_ngui_activity_money_rebound : cs_ngui_base {

	private GameObject _btn_buy;
	private GameObject _btn_close;
	/// <summary>
	/// Number of rows in use. A state update whose array length differs from this is dropped.
	/// </summary>
	private int _curCount;
	private GameObject _obj_prefab;
	private GameObject _obj_parent;
	private UISprite _spCurProgress;
	private UILabel _labInfo;
	private UILabel _labCurProgress;
	private UILabel _labTime;
	private GameObject _remove;
	private int _remain_sec;
	private GameTimerSimple _update_timer;
	/// <summary>
	/// While true, each countdown tick adds to _maskShowTime. When the show tween ends, its
	/// callback clears this flag.
	/// </summary>
	private bool _isStartMaskTime;
	/// <summary>
	/// Once this reaches 3 ticks, onDecSec calls reset and the panel hides.
	/// </summary>
	private int _maskShowTime;
	private bool _isOpen;
	/// <summary>
	/// Keyed by row index from 0 with no gaps, so index loops can look rows up directly.
	/// </summary>
	private Dictionary<int, ReboundInfo> _reboundInfoBuf = new Dictionary<int, ReboundInfo>();
	/// <summary>
	/// Group whose reward rows are shown. V_Create loads this group's data, and updateContent
	/// replaces it when a notification names another group.
	/// </summary>
	private int _curGuoup = 5;
	private List<cs_investment_reward_xml> _contentXmlDataBuf = new List<cs_investment_reward_xml>();
	/// <summary>
	/// While true, FixedUpdate does not tick. show and setRemainSec clear it and reset sets it.
	/// </summary>
	private bool _isTimeOut = true;

	public cs_ngui_activity_money_rebound() : base(false, false, null) {
		_prefabName = "activity/moneyRebound/panel_activity_moneyRebound";
		_pixelPerfect = false;
		// Subscribes to the common subject, whose notifications arrive in V_OnNguiBridge.
		attachObesrvCb(CommonObs.Instance);
	}

	public bool IsOpen {
		get { return _isOpen; }
	}

	protected override void V_Create() {
		_remove = bindGameObject("remove");
		_remove.SetActive(true);
		createBunnyGirlInCircle(_remove, 30);
		_btn_buy = bindGameObject("content/button_buy");
		_btn_close = bindGameObject("content/button_x");
		_spCurProgress = bindGameObject("content/info/obj_bar_now").GetComponent<UISprite>();
		_labInfo = bindLabel("content/info/label_info");
		_labInfo.text = cs_xml_data.getInstance.getStr(9545);
		_labCurProgress = bindLabel("content/info/label_bar_info");
		_labTime = bindLabel("content/info/label_time");
		_contentXmlDataBuf = cs_xml_data.getInstance.getInvestmentGroupRewardData(_curGuoup);
		_curCount = _contentXmlDataBuf.Count;
		string prefabPath = "_prefab/ngui/activity/moneyRebound/list_moneyRebound";
		_obj_prefab = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;
		// If the row prefab fails to load, addNewReboundInfo creates no rows, and later state
		// updates log a missing row for each index.
		if (_obj_prefab == null && GameConfig.DEBUG)
		{
			Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
		}
		_obj_parent = bindGameObject("content/content/Scroll_panel/anchor");
		// Rows are created inactive and appear only once a state notification reaches them.
		for (int i = 0; i < _curCount; i++)
		{
			addNewReboundInfo(i);
		}
		setOrder(DefNguiOrder.ACTIVITY);
		visible = false;
	}

	/// <summary>
	/// Creates a timer with a 1-second interval on first use. It ticks the countdown only while
	/// _isTimeOut is false.
	/// </summary>
	public void FixedUpdate() {
		if (_update_timer == null)
		{
			_update_timer = new GameTimerSimple();
			_update_timer.Init(1.0f, true);
		}
		if (!_isTimeOut && _update_timer.IsTimeOut())
		{
			onDecSec();
		}
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_close))
			{
				close();
				return true;
			}
			if (e.fromGameObj.Equals(_btn_buy))
			{
				cs_main.getInstance.getCsIAP.requestPayment();
				close();
				return true;
			}
			// Finds which row's accept button was clicked. The loop uses i as the dictionary key,
			// so it depends on keys running 0..Count-1.
			for (int i = 0; i < _reboundInfoBuf.Count; i++)
			{
				if (e.fromGameObj.Equals(_reboundInfoBuf[i].Btn_accept))
				{
					// Each row maps to one bit, for example row 0 gives 1 and row 3 gives 8.
					int flag = (int)Math.Pow(2d, (double)i);
					if (GameConfig.DEBUG)
					{
						Debug.LogWarning("accept index = " + i + " 回傳值 = " + flag);
					}
					cs_net_sender.getInstance.sendClientAction(64u, flag, 0);
				}
			}
		}
		// Every event is reported as handled, including clicks that match no button.
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
		if (suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch (notify_kind)
			{
			case 1050:
				// A value of 1 marks the activity open, and show checks this flag.
				_isOpen = (int)args[0] == 1;
				break;
			case 1049:
			{
				// Argument order: show flag, group id, paid amount, remaining seconds, then one
				// state per row.
				int showFlag = (int)args[0];
				int group = (int)args[1];
				uint payCash = (uint)args[2];
				uint remainSec = (uint)args[3];
				int[] states = (int[])args[4];
				// The group switch runs first so that _curCount matches the new group before the
				// length check.
				if (group != _curGuoup)
				{
					updateContent(group);
				}
				// On a mismatch nothing is applied, so the bar and the timer keep their old
				// values.
				if (_curCount != states.Length)
				{
					Debug.LogError("資料筆數對不上, 目前筆數 = " + _curCount + ",  收到的狀態筆數 = " + states.Length);
					return;
				}
				for (int i = 0; i < states.Length; i++)
				{
					if (_reboundInfoBuf.ContainsKey(i))
					{
						ReboundInfo info = _reboundInfoBuf[i];
						if (!info.Root.activeInHierarchy)
						{
							info.Root.SetActive(true);
						}
						info.setAcceptState(states[i]);
						info.setInfoWord(group);
					}
					else
					{
						Debug.LogError("累積儲值資料更新 沒有這筆資料 index = " + i);
					}
				}
				// The unsigned amounts are cast to int before use.
				setBarProgress((int)payCash);
				setRemainSec((int)remainSec);
				if (showFlag == 1)
				{
					if (!visible)
					{
						show();
					}
					// A content y of 800 counts as off screen, so the show tween plays. Its
					// callback stops the auto-hide tick count.
					if (bindGameObject("content").gameObject.transform.localPosition.y == 800f)
					{
						GMethod.showMsg(_panelGameObj, new HOTweenCallbackFun((HOTweenAnimEvent evt) => {
							_isStartMaskTime = false;
						}), null);
					}
				}
				break;
			}
			case 1051:
				show();
				break;
			case 1052:
				close();
				break;
			}
		}
	}

	protected override void V_postVisible(bool isVisible) {
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy() {
	}

	/// <summary>
	/// Reuses the row at this index if it exists, resetting it and making it active. Otherwise it
	/// creates a new row that stays hidden until a state arrives. Both paths fill in the goal and
	/// the reward from _contentXmlDataBuf[index].
	/// </summary>
	private void addNewReboundInfo(int index) {
		if (_reboundInfoBuf.ContainsKey(index))
		{
			ReboundInfo info = _reboundInfoBuf[index];
			info.clear();
			info.Root.SetActive(true);
			cs_investment_reward_xml xmlData = _contentXmlDataBuf[index];
			info.updateXmlDate(xmlData.GOAL, xmlData.REWARDNUMBER);
			return;
		}
		if (_obj_prefab != null)
		{
			GameObject go = UnityEngine.Object.Instantiate<GameObject>(_obj_prefab);
			go.transform.parent = _obj_parent.transform;
			// Rows stack downward 93 units apart, so index 2 sits at y = -45 - 186 = -231.
			go.transform.localPosition = new Vector3(-32f, (float)(-45 - index * 93), 0f);
			go.transform.localScale = Vector3.one;
			ReboundInfo info = new ReboundInfo();
			info.create(go, index);
			info.Root.SetActive(false);
			cs_investment_reward_xml xmlData = _contentXmlDataBuf[index];
			info.updateXmlDate(xmlData.GOAL, xmlData.REWARDNUMBER);
			_reboundInfoBuf.Add(index, info);
		}
	}

	/// <summary>
	/// Hides the row but keeps it in the dictionary for reuse by a later, larger group.
	/// </summary>
	private void hideReboundInfo(int index) {
		if (_reboundInfoBuf.ContainsKey(index))
		{
			ReboundInfo info = _reboundInfoBuf[index];
			info.clear();
			info.Root.SetActive(false);
		}
	}

	/// <summary>
	/// Calling this while already visible changes nothing, so the tick count and the countdown are
	/// not restarted.
	/// </summary>
	private void show() {
		// When the server has not marked the screen open, close runs and the screen stays hidden.
		if (!_isOpen)
		{
			close();
			return;
		}
		if (!visible)
		{
			visible = true;
			_remove.SetActive(true);
			_isStartMaskTime = true;
			_isTimeOut = false;
		}
	}

	private void close() {
		_remove.SetActive(false);
		// A y of 0 means the content is fully shown, so it tweens out and resets in the callback.
		// Otherwise it resets at once.
		if (bindGameObject("content").gameObject.transform.localPosition.y == 0f)
		{
			GMethod.hideMsg(_panelGameObj, new HOTweenCallbackFun((HOTweenAnimEvent evt) => {
				reset();
			}), null);
		}
		else
		{
			reset();
		}
	}

	private void reset() {
		_isStartMaskTime = false;
		_isTimeOut = true;
		_maskShowTime = 0;
		visible = false;
	}

	/// <summary>
	/// Going from 5 rows to 3 refreshes rows 0 to 2 and hides rows 3 and 4. Going from 3 to 5
	/// refreshes rows 0 to 2 and creates rows 3 and 4.
	/// </summary>
	private void updateContent(int groupID) {
		List<cs_investment_reward_xml> dataList = cs_xml_data.getInstance.getInvestmentGroupRewardData(groupID);
		_contentXmlDataBuf = dataList;
		int newCount = dataList.Count;
		if (newCount >= _curCount)
		{
			for (int i = 0; i < newCount; i++)
			{
				addNewReboundInfo(i);
			}
		}
		else
		{
			for (int i = 0; i < _curCount; i++)
			{
				if (i >= newCount)
				{
					hideReboundInfo(i);
				}
				else
				{
					addNewReboundInfo(i);
				}
			}
		}
		_curGuoup = groupID;
		_curCount = newCount;
	}

	/// <summary>
	/// The target is the first goal above the paid amount, or the last goal if none is above it.
	/// With goals 100, 300 and 500 and 250 paid, the label reads "250/300" and the bar is about
	/// 0.83 full. With 600 paid the target is 500, so the bar is full and shows the finished text.
	/// With no entries the goal stays 0 and the bar is full.
	/// </summary>
	private void setBarProgress(int payCash) {
		int goal = 0;
		bool found = false;
		for (int i = 0; i < _curCount; i++)
		{
			cs_investment_reward_xml xmlData = _contentXmlDataBuf[i];
			int curGoal = xmlData.GOAL;
			if (curGoal > payCash)
			{
				goal = curGoal;
				found = true;
				break;
			}
		}
		if (!found && _contentXmlDataBuf.Count > 0)
		{
			goal = _contentXmlDataBuf[_contentXmlDataBuf.Count - 1].GOAL;
		}
		if (payCash >= goal)
		{
			_labCurProgress.text = cs_xml_data.getInstance.getStr(1316);
			_spCurProgress.fillAmount = 1f;
		}
		else
		{
			_labCurProgress.text = string.Format("{0}/{1}", payCash, goal);
			float progress = (float)payCash / (float)goal;
			_spCurProgress.fillAmount = progress;
		}
	}

	public void setRemainSec(int sec) {
		_remain_sec = sec;
		// Calling this restarts ticking. A value of 0 or less goes straight to onDecSec, which
		// closes the panel.
		_isTimeOut = false;
		if (_remain_sec <= 0)
		{
			onDecSec();
		}
		_labTime.text = GMethod.getTimeFromSec(_remain_sec);
	}

	/// <summary>
	/// Works in mutual recursion with setRemainSec: each tick takes away one second and writes it
	/// back. When the value reaches 0, setRemainSec calls back here and the else branch shows the
	/// end text and closes.
	/// </summary>
	private void onDecSec() {
		if (_isStartMaskTime)
		{
			_maskShowTime++;
		}
		if (_maskShowTime >= 3)
		{
			reset();
		}
		if (_remain_sec > 0)
		{
			_remain_sec--;
			setRemainSec(_remain_sec);
		}
		else
		{
			_labTime.text = cs_xml_data.getInstance.getStr(9547);
			close();
		}
	}

	/// <summary>
	/// Holds one reward row. Its labels and accept button are found by child name under the row
	/// root.
	/// </summary>
	class ReboundInfo {
		private GameObject _root;
		public GameObject Root { get { return _root;} }
		private GameObject _btn_accept;
		public GameObject Btn_accept { get { return _btn_accept; } }
		private UIButton _uiBtn_accept;
		private UILabel _lab_spend_money;
		private UILabel _lab_reward_coin;
		private UILabel _lab_spend_word;
		private int _ID;
		private UISprite _spAccept_bg;
		private UILabel _labAccept_txt;

		public void create(GameObject go, int id) {
			_root = go;
			_ID = id;
			_lab_spend_word = _root.transform.Find("label_info").gameObject.GetComponent<UILabel>();
			_lab_spend_money = _root.transform.Find("label_spend_coin").gameObject.GetComponent<UILabel>();
			_lab_reward_coin = _root.transform.Find("label_reward_coin").gameObject.GetComponent<UILabel>();
			_btn_accept = _root.transform.Find("button_accept").gameObject;
			_uiBtn_accept = _btn_accept.GetComponent<UIButton>();
			_spAccept_bg = _btn_accept.transform.Find("background").gameObject.GetComponent<UISprite>();
			_labAccept_txt = _btn_accept.transform.Find("label").gameObject.GetComponent<UILabel>();
		}

		/// <summary>
		/// Resets the row to a zero goal, a zero reward and the disabled state 1.
		/// </summary>
		private void init() {
			updateXmlDate(0, "0");
			setAcceptState(1);
		}

		/// <summary>
		/// The spend amount always has a fixed currency suffix. The reward text is parsed with
		/// double.Parse, which throws if it is not numeric.
		/// </summary>
		public void updateXmlDate(double spend, string get_coin) {
			string money_type = "THB";
			_lab_spend_money.text = spend + " " + money_type;
			_lab_reward_coin.text = GMethod.conversionCashPoint(double.Parse(get_coin), 3, ",");
		}

		/// <summary>
		/// 1 = 置灰
		/// 2 = 綠色
		/// 3 = 已領取
		/// </summary>
		public void setAcceptState(int state) {
			// Any other state value leaves the button as it is.
			switch (state) {
			case 1: //置灰	
				_spAccept_bg.spriteName = "button_red";
				_labAccept_txt.text = cs_xml_data.getInstance.getStr(9514);
				_uiBtn_accept.isEnabled = false;
				break;
			case 2: //綠色
				_spAccept_bg.spriteName = "button_green";
				_labAccept_txt.text = cs_xml_data.getInstance.getStr(9524);
				_uiBtn_accept.isEnabled = true;
				break;
			case 3: //已領取
				_spAccept_bg.spriteName = "button_profile_unselected3";
				_labAccept_txt.text = cs_xml_data.getInstance.getStr(9515);
				_uiBtn_accept.isEnabled = false;
				break;
			}
		}

		/// <summary>
		/// 設定文字說明
		/// </summary>
		public void setInfoWord(int group) {
			// Sets the default text first. It is replaced only when the first reward entry of the
			// group has type 4.
			_lab_spend_word.text = GMethod.getLocalizeString("43281");
			//抓特殊條件
			cs_investment_reward_xml groupData = cs_xml_data.getInstance.getInvestmentGroupRewardData(group) [0];
			if (groupData != null) {
				int type = groupData.TYPE;
				switch (type) {
				case 4:
					_lab_spend_word.text = GMethod.getLocalizeString("43282");
					break;
				}
			}
		}

		public void clear() {
			init();
		}
	}
}

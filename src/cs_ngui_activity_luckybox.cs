/*
 * Runs the lucky-box activity panel: four box-level pages, each showing six box entries, a
 * progress bar toward the next level and a big-win counter with its button. Common notifications
 * arriving in V_OnNguiBridge drive it, since the player-state notification stores level,
 * experience, big-win count and remaining time, then switches page and shows the panel.
 * FixedUpdate ticks once per interval to count down the remaining time and, while visible outside
 * the "_Lobby" scene and on the player's own level page, asks the server for fresh state every
 * third tick. Clicks in V_OnNguiWndEvent switch pages, close the panel, start the box-opening
 * animation or share a screenshot taken after a big-win message. V_Create must run first, because
 * every other method uses the widgets and box entries it binds.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine.SceneManagement;

public class cs_ngui_activity_luckybox : cs_ngui_base
{
	//--------------------------------------------------
	//  定義
	//--------------------------------------------------
	private const int PAGE_BOX_LEVEL_1 = 1;
	/// <summary>
	/// Page levels run 1 to 4 and match the "button_boxLVn" object names, so page n always uses the
	/// objects under "content/button_boxLVn".
	/// </summary>
	private const int PAGE_BOX_LEVEL_2 = 2;
	private const int PAGE_BOX_LEVEL_3 = 3;
	private const int PAGE_BOX_LEVEL_4 = 4;
	/// <summary>
	/// Pages below this level show a left/right box pair with a progress bar; this page shows one
	/// box and no bar.
	/// </summary>
	private const int PAGE_BOX_LEVLE_MAX = 4;

	/// <summary>
	/// Count of BoxInfo entries built in V_Create; swithchPage fills them from xml indices 0 to
	/// NUM_BOX-1.
	/// </summary>
	private const int NUM_BOX = 6; //普通寶箱 3 + 金寶箱 3
	/// <summary>
	/// Number of timer ticks between LuckyBox requests sent by FixedUpdate.
	/// </summary>
	private const int SEC_UPDATE_EXP_TIME = 3;
	//--------------------------------------------------
	//  產生頁數對應的 Object
	//--------------------------------------------------
	private cs_luckybox_manager _luckyboxManager = null;

	private GameObject _btnPage1 = null;
	private GameObject _btnPage2 = null;
	private GameObject _btnPage3 = null;
	private GameObject _btnPage4 = null;
	private GameObject _btnClose = null;
	private GameObject _btnBigwinGO = null;
	private GameObject _bigwinGoShine = null;
	private GameObject _bigwinGoEffect = null;

	private GameObject _message = null;
	private GameObject _btnMessageClose = null;
	private GameObject _btnMessageShare = null;

	private GameObject _lights = null;

	private GameObject _remove = null;

	private GameObject _mask = null;
	private UILabel _labMask = null;
	private UILabel _labTime = null;

	private UISprite _spBoxLeft = null;
	private UISprite _spBoxRight = null;
	private UISprite _spBoxMax = null;

	private GameObject _curProgressLine = null;
	private UISprite _spCurProgress = null;
	private UILabel _labInfo = null;
	private UILabel _labCurProgress = null;
	private UILabel _labBigWinBtn = null;

	private GameObject _openBoxAnim = null;

	/// <summary>
	/// Set only from the player-state notification and read when the bar and big-win label are
	/// refreshed.
	/// </summary>
	private double _playerExp = 0;
	private int _playerBigWinCount = 0;
	private bool _isTimeOut = false;

	/// <summary>
	/// Countdown value that onDecSec lowers by one per tick and setRemainSec resets from the
	/// server's time-left value.
	/// </summary>
	private int _remain_sec = 0;
	/// <summary>
	/// Created lazily on the first FixedUpdate call.
	/// </summary>
	private GameTimerSimple _update_timer = null;
	/// <summary>
	/// Ticks since the last LuckyBox request; close and a hidden panel reset it to 0.
	/// </summary>
	private int _updateTimer = 0;

	/// <summary>
	/// Keyed 0 to NUM_BOX-1 in the order the entries are placed left to right.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, BoxInfo> _boxInfoBuf = new System.Collections.Generic.Dictionary<int, BoxInfo>();


	//--------------------------------------------------
	//  儲存 xml 資料
	//--------------------------------------------------
	private cs_luckybox_data_xml _luckybox_data_xml = null;


	//--------------------------------------------------
	//  狀態
	//--------------------------------------------------
	private int _curPage = -1;
	/// <summary>
	/// Replaced by the level in each player-state notification; a differing value triggers a page
	/// switch.
	/// </summary>
	private int _playerBoxLv = PAGE_BOX_LEVEL_1;


	//--------------------------------------------------
	//  每個寶箱的資訊 Holder
	//--------------------------------------------------
	private class BoxInfo
	{
		private GameObject _root = null;
		private UILabel _labInfo = null;
		private UISprite _spIcon = null;

		public BoxInfo()
		{

		}

		/// <summary>
		/// Must run before updateContetn, since it resolves the "label_info" and "sprite_icon"
		/// children that updateContetn writes to.
		/// </summary>
		public void create(GameObject go)
		{
			_root = go;
			_labInfo = go.transform.Find("label_info").gameObject.GetComponent<UILabel>();
			_spIcon = go.transform.Find("sprite_icon").gameObject.GetComponent<UISprite>();
			init();
		}

		private void init()
		{
			// Placeholder content shown until swithchPage writes the page's xml values.
			updateContetn(1000, "000");
		}

		/// <summary>
		/// MakePixelPerfect after changing spriteName resizes the icon to the new sprite's native
		/// size, so icons of different sizes are not stretched.
		/// </summary>
		public void updateContetn(long count, string iconID)
		{
			_labInfo.text = GMethod.conversionCashPoint(count);
			_spIcon.spriteName = iconID;
			_spIcon.MakePixelPerfect();
		}

		public void clear()
		{
			init();
		}
	}


	//--------------------------------------------------
	//  數據
	//--------------------------------------------------
	private string _bgName = string.Empty;

	/// <summary>
	/// Set by the state-change notification, where only state 1 counts as open; read when a
	/// show-message notification arrives.
	/// </summary>
	private bool _isOpen = false;
	public bool IsOpen
	{
		get
		{
			return _isOpen;
		}
	}

	//--------------------------------------------------
	//  設定初始值
	//--------------------------------------------------
	public cs_ngui_activity_luckybox() : base(false, false, null)
	{
		_prefabName = "activity/luckyBox/panel_activity_luckybox";
		_pixelPerfect = false;
		// Subscribes to CommonObs so the COMMON notifications handled in V_OnNguiBridge reach this
		// panel.
		attachObesrvCb(CommonObs.Instance);
	}


	/**
     * 產生物件
     */
	override protected void V_Create()
	{
		_remove = bindGameObject("remove");
		// Activated here and deactivated again in close.
		_remove.SetActive(true);
		createBunnyGirlInCircle(_remove, 30);

		_btnPage1 = bindGameObject("content/button_boxLV1");
		_btnPage2 = bindGameObject("content/button_boxLV2");
		_btnPage3 = bindGameObject("content/button_boxLV3");
		_btnPage4 = bindGameObject("content/button_boxLV4");

		_btnClose = bindGameObject("content/button_x");
		_btnBigwinGO = bindGameObject("content/button_GO");
		_bigwinGoShine = bindGameObject("content/button_GO/background_shine");
		_bigwinGoEffect = bindGameObject("content/button_GO/background_effect");

		_message = bindGameObject("content/panel_message");
		// Kept hidden until a big-win message notification opens it.
		_message.SetActive(false);
		_btnMessageClose = bindGameObject("content/panel_message/button_close");
		_btnMessageShare = bindGameObject("content/panel_message/button_share");

		_lights = bindGameObject("content/info/lights");

		_labBigWinBtn = bindLabel("content/button_GO/label");

		_mask = bindGameObject("content/mask");
		_labMask = bindLabel("content/mask/label");

		_spBoxLeft = bindGameObject("content/info/notMaxPage/obj_box_left").GetComponent<UISprite>();
		_spBoxRight = bindGameObject("content/info/notMaxPage/obj_box_right").GetComponent<UISprite>();
		_spBoxMax = bindGameObject("content/info/maxPage/obj_box_max").GetComponent<UISprite>();

		_labTime = bindLabel("content/info/time/label_time");

		_spCurProgress = bindGameObject("content/info/notMaxPage/obj_bar_now").GetComponent<UISprite>();
		_curProgressLine = bindGameObject("content/info/notMaxPage/obj_bar_now/obj_bar_now_line");
		_labInfo = bindLabel("content/info/notMaxPage/label_info");
		_labCurProgress = bindLabel("content/info/notMaxPage/label_bar_info");

		_openBoxAnim = bindGameObject("content/content/boxAnimation");

		//開箱用
		_luckyboxManager = bindGameObject("content/content").GetComponent<cs_luckybox_manager>();
		// A missing manager is only logged; creation continues.
		if (_luckyboxManager == null)
		{
			Debug.LogError("_luckyboxManager = null");
		}
		//開箱動畫
		_openBoxAnim.SetActive(false);


		//產生寶箱掉落個數與圖示
		string prefabPath = "_prefab/ngui/activity/luckyBox/list_luckybox";
		UnityEngine.Object loadAsset = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject));
		GameObject defPrefabGo = loadAsset as GameObject;
		if (defPrefabGo == null)
		{
			Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
		}


		GameObject anchor = bindGameObject("content/content/anchor");
		// Each entry sits at x = -450 + i*180, so the six land at -450, -270, -90, 90, 270 and
		// 450, a row centred on the anchor at y 48.5.
		for (int i = 0; i < NUM_BOX; i++)
		{
			GameObject newGo = GameObject.Instantiate(defPrefabGo);
			// Assigning transform.parent keeps the world scale, so localScale is reset to one
			// right after to undo the parent's scaling.
			newGo.transform.parent = anchor.transform;
			newGo.transform.localPosition = new Vector3(-450 + (i * 180), +48.5f, 0);
			newGo.transform.localScale = Vector3.one;

			BoxInfo info = new BoxInfo();
			info.create(newGo);

			// Dictionary.Add throws on an existing key, so this loop expects an empty buffer.
			_boxInfoBuf.Add(i, info);
		}

		setOrder(DefNguiOrder.ACTIVITY);
		// The panel starts hidden; show makes it visible once the first player-state notification
		// arrives.
		visible = false;
	}


	/**
     * 清除 Ngui 相關物件
     */
	override protected void V_Destroy()
	{
		//回傳給 _luckyboxManager
		_luckyboxManager.clear();
	}


	/**
     * 同步 GameOjbect 狀態
     */
	override protected void V_postVisible(bool isVisible)
	{
		// Keeps the panel's root object active state in step with visible.
		_panelGameObj.SetActive(isVisible);
	}


	//--------------------------------------------------
	//  關閉訊息頁
	//--------------------------------------------------
	private void closeMessage()
	{
		_message.SetActive(false);
		// Also hides the box-opening animation started by the big-win button, so one close clears
		// both.
		_openBoxAnim.gameObject.SetActive(false);
	}


	/**
     * 截圖
     */
	private void takeScreenshot()
	{
		// Timeline: the screenshot is taken at 1.2 s and the share and close buttons return at 2.2
		// s; the big-win message handler hides those buttons before calling this, so they reappear
		// only after the capture.
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));

		seq.AppendInterval(1.2f);

		seq.AppendCallback(new TweenDelegate.TweenCallback(cbPostImage));

		seq.AppendInterval(1.0f);

		seq.AppendCallback(new TweenDelegate.TweenCallback(cbShowMessageBtn));

		seq.Play();
	}

	private void cbPostImage()
	{
		cs_main.getInstance.getCsGs.screenPostImage();
		if (GameConfig.DEBUG)
		{
			Debug.Log("截圖");
		}
	}

	private void cbShowMessageBtn()
	{
		_btnMessageShare.SetActive(true);
		_btnMessageClose.SetActive(true);
	}


	/**
     * 魔法陣光芒效果
     */
	private void callBtnGoEffect()
	{
		// Timeline: the effect root and white flash turn on; after 0.1 s the flash hides and three
		// rings start growing and fading over 0.1, 0.2 and 0.3 s; 0.3 s later the whole effect
		// root is hidden.
		_bigwinGoEffect.SetActive(true);

		GameObject go = bindGameObject("content/button_GO/background_effect/white");
		go.SetActive(true);

		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		seq.AppendInterval(0.1f);
		seq.AppendCallback(new TweenDelegate.TweenCallbackWParms(cbHideGameObject), go);

		// Appended callbacks with no interval between them fire at the same moment; the extra
		// arguments reach tweenScale packed as data.parms.
		seq.AppendCallback(new TweenDelegate.TweenCallbackWParms(tweenScale),
						   bindGameObject("content/button_GO/background_effect/background1"), 0.1f);
		seq.AppendCallback(new TweenDelegate.TweenCallbackWParms(tweenScale),
						   bindGameObject("content/button_GO/background_effect/background2"), 0.2f);
		seq.AppendCallback(new TweenDelegate.TweenCallbackWParms(tweenScale),
					       bindGameObject("content/button_GO/background_effect/background3"), 0.3f);

		seq.AppendInterval(0.3f);
		seq.AppendCallback(new TweenDelegate.TweenCallbackWParms(cbHideGameObject), _bigwinGoEffect);

		seq.Play();
	}

	private void tweenScale(Holoville.HOTween.TweenEvent data)
	{
		// parms holds the values given to AppendCallback in order: index 0 is the ring object,
		// index 1 the tween duration in seconds.
		GameObject go = (GameObject)((object[])data.parms)[0];
		float time = (float)((object[])data.parms)[1];

		go.SetActive(true);
		// Resetting scale and alpha first lets a repeated press restart each ring from full size
		// and full opacity.
		go.transform.localScale = Vector3.one;
		UISprite sp = go.GetComponent<UISprite>();
		sp.alpha = 1;

		TweenParms parms = new TweenParms();
		parms.Prop("localScale", new Vector3(1.15f, 1.15f, 1.15f));
		parms.Ease(EaseType.EaseOutCubic);
		parms.OnComplete(new TweenDelegate.TweenCallbackWParms(cbHideGameObject), go);
		// The scale tween (ease-out cubic to 1.15) and the alpha tween (linear to 0) share one
		// duration; only the scale tween's completion hides the ring.
		HOTween.To(go.transform, time, parms);

		TweenParms parms2 = new TweenParms();
		parms2.Prop("alpha", 0f);
		parms2.Ease(EaseType.Linear);
		HOTween.To(sp, time, parms2);
	}

	private void cbHideGameObject(TweenEvent data)
	{
		GameObject go = (GameObject)((object[])data.parms)[0];

		go.SetActive(false);
	}

	private void setPress(GameObject btn, bool isPress)
	{
		// Each UIButton on the object is checked, and its tweenTarget's name decides the visual
		// change.
		UIButton[] uiButtons = btn.GetComponents<UIButton>();
		if (uiButtons.Length <= 0)
		{
			return;
		}

		foreach (UIButton uiButton in uiButtons)
		{
			// A null button or target ends the whole method, not only this iteration.
			if (uiButton == null) { return; }
			GameObject targetGo = uiButton.tweenTarget;
			if (targetGo == null) { return; }

			if (targetGo.name.Equals("background"))
			{
				UISprite sprite = targetGo.GetComponent<UISprite>();
				string orginName = sprite.spriteName;
				// Swaps the last two characters of the sprite name: for example "go_bg_2" becomes
				// "go_bg_3" on press and back to "go_bg_2" on release; names shorter than two
				// characters would make Substring throw.
				string newName = orginName.Substring(0, orginName.Length - 2);
				if (isPress)
				{
					newName += "_3"; //圖片以結尾取
				}
				else
				{
					newName += "_2";
				}

				if (GameConfig.DEBUG)
				{
					Debug.Log(orginName + " / " + newName);
				}

				sprite.spriteName = newName;
			}
			else if (targetGo.name.Equals("label"))
			{
				if (isPress)
				{
					// The label moves 8 units down on press and 8 up on release, so press and
					// release calls must come in pairs or the label drifts.
					targetGo.transform.localPosition -= new Vector3(0, 8, 0);
				}
				else
				{
					targetGo.transform.localPosition += new Vector3(0, 8, 0);
				}
			}
		}
	}

	private void setBackground()
	{
		int winNum = cs_xml_data.getInstance.getAnnounceNumber();
		// Every announcement with kind 4 and first rule parameter 8 sends its name to
		// showLuckyboxActivityBG; with several matches each is shown and the last one stays in
		// _bgName.
		for (int i = 0; i < winNum; ++i)
		{
			cs_announce_data_xml data_xml = cs_xml_data.getInstance.getAnnounceData(i);
			if (data_xml != null && data_xml.getKind == 4 && data_xml.getRuleParam(0) == 8)
			{
				_bgName = data_xml.getName;
				cs_main.getInstance.getCsWS.showLuckyboxActivityBG(_panelGameObj, _bgName,
					_luckyboxManager, _playerBoxLv);
			}
		}
	}

	private void show()
	{
		visible = true;
		// If no announcement matched, _bgName stays empty and the search repeats on the next show;
		// once a name is known, the panel slides in and the box atlas for the player's level
		// reloads when the animation finishes.
		if (_bgName == string.Empty)
		{
			setBackground();
		}
		else
		{
			GMethod.showMsg(_panelGameObj,
							new HOTweenCallbackFun((e) =>
							   {
								   _luckyboxManager.dlAndChangeBoxAtlas(_playerBoxLv);
							   }),
							null);
		}
	}

	public void close()
	{
		_updateTimer = 0;
		_remove.SetActive(false);
		// With the content at y 0, the panel plays the hide animation and hides only when it ends;
		// otherwise it hides at once.
		if (bindGameObject("content").gameObject.transform.localPosition.y == 0)
		{
			GMethod.hideMsg(_panelGameObj,
							new HOTweenCallbackFun((e2) =>
							   {
								   hide();
							   }),
							null);
		}
		else
		{
			hide();
		}
	}

	private void hide()
	{
		// The close notification is sent before visible turns false.
		CommonSubject.Instance.SubjectNotify((int)enmCommonNotify.NotifyKind_OnLuckyBoxCloseMsg, null);
		visible = false;
	}


	//--------------------
	//  切換到不同頁
	//--------------------

	/**
     * 顯示某頁
     */
	private void swithchPage(int page)
	{
		// Only pages below level 1 are rejected; page numbers pass unchanged into the object paths
		// below.
		if (page < PAGE_BOX_LEVEL_1) { return; }

		_curPage = page;

		//隱藏其它頁
		hideAllPage();

		//顯示當前頁
		string go_path = "content/button_boxLV" + _curPage.ToString() + "/Background";
		// Pages are switched by position, not by SetActive: hideAllPage moves every page's objects
		// to (1000, 1000), and the chosen page's Background and anchor move back to zero. For
		// example page 3 uses "content/button_boxLV3/Background".
		bindGameObject(go_path).transform.localPosition = Vector3.zero;

		go_path = "content/button_boxLV" + _curPage.ToString() + "/anchor";
		bindGameObject(go_path).transform.localPosition = Vector3.zero;

		// _curPage already holds the new page; if no xml data exists, the box entries, labels and
		// bar keep the previous page's values.
		_luckybox_data_xml = cs_xml_data.getInstance.getLuckyBox(_curPage);
		if (_luckybox_data_xml != null)
		{
			//設定寶箱各鑰匙掉落個數
			for (int i = 0; i < NUM_BOX; ++i)
			{
				BoxInfo info = _boxInfoBuf[i];
				info.updateContetn(_luckybox_data_xml.getCount(i), _luckybox_data_xml.getIcon(i));
			}

			//檢查當前頁遮罩與光柱狀態
			checkMaskAndLight();

			//設定升級資訊
			setPageLevelUpInfo(_luckybox_data_xml.getTotalBetLimit, _luckybox_data_xml.getBigWinCount);

			//設定魔法陣資訊
			setBigWinLabelInfo(_playerBigWinCount, _luckybox_data_xml.getBigWinCount);

			//設定進度條資訊
			setBarProgress(_playerExp);


			//設定寶箱圖示
			if (_curPage < PAGE_BOX_LEVLE_MAX) //某階段
			{
				bindGameObject("content/info/maxPage").SetActive(false);
				bindGameObject("content/info/notMaxPage").SetActive(true);

				// For example page 2 shows "luckybox_box_lv2" on the left and "luckybox_box_lv3"
				// on the right.
				_spBoxLeft.spriteName = "luckybox_box_lv" + _curPage.ToString();
				_spBoxRight.spriteName = "luckybox_box_lv" + (_curPage + 1).ToString();
			}
			else  //最高階
			{
				bindGameObject("content/info/maxPage").SetActive(true);
				bindGameObject("content/info/notMaxPage").SetActive(false);

				_spBoxMax.spriteName = "luckybox_box_lv" + PAGE_BOX_LEVLE_MAX.ToString();
				_spBoxMax.MakePixelPerfect();
			}

			// Runs on both branches, so the pair is resized even when only the max-page box is
			// visible.
			_spBoxLeft.MakePixelPerfect();
			_spBoxRight.MakePixelPerfect();
		}
	}


	/**
     * 隱藏其它頁
     */
	private void hideAllPage()
	{
		for (int i = PAGE_BOX_LEVEL_1; i <= PAGE_BOX_LEVLE_MAX; ++i)
		{
			string go_path = "content/button_boxLV" + i.ToString() + "/Background"; //背景與寶箱圖示
			bindGameObject(go_path).transform.localPosition = new Vector3(1000, 1000);

			go_path = "content/button_boxLV" + i.ToString() + "/anchor"; //3個寶箱
			bindGameObject(go_path).transform.localPosition = new Vector3(1000, 1000);
		}
	}


	/**
     * 檢查當前頁遮罩與光柱狀態
     */
	private void checkMaskAndLight()
	{
		_mask.SetActive(true);
		_lights.SetActive(false);

		// The mask covers every page except the player's own level page; only that page shows the
		// lights instead.
		if (_playerBoxLv > _curPage) //高於當前一個階段
		{
			_labMask.text = cs_xml_data.getInstance.getStr(10206).Replace("#n", "\n");
		}
		else if (_playerBoxLv < _curPage) //低於當前一個階段
		{
			_labMask.text = cs_xml_data.getInstance.getStr(10207).Replace("#n", "\n");
		}
		else  //當前階段
		{
			_mask.SetActive(false);
			_lights.SetActive(true);
		}
	}


	/**
     * 設定升級資訊
     */
	private void setPageLevelUpInfo(long betLimit, int bwCount) //下一個箱子升級需求, 魔法陣需求
	{
		//進度條標題
		_labInfo.text = formatString(10204, GMethod.conversionCashPoint(betLimit), bwCount.ToString());

		//最高階標題
		if (_curPage == PAGE_BOX_LEVLE_MAX)
		{
			bindLabel("content/info/maxPage/label_info_max").text = formatString(10205, GMethod.conversionCashPoint(betLimit), bwCount.ToString());
		}
	}

	private string formatString(int strID, string s1, string s2)
	{
		// Steps run in order: "#n" turns into a newline, NUL characters at both ends are trimmed,
		// then %s1 and %s2 are substituted.
		string str = cs_xml_data.getInstance.getStr(strID);
		str = str.Replace("#n", "\n");
		str = str.Trim('\0');
		str = str.Replace("%s1", s1);
		str = str.Replace("%s2", s2);
		return str;
	}


	/**
     * 設定魔法陣資訊
     */
	private void setBigWinLabelInfo(int cur, int max)
	{
		// The localized text is used as a format string with cur as argument 0 and max as argument
		// 1.
		_labBigWinBtn.text = string.Format(GMethod.getLocalizeString("43755"), cur, max);
		checkBigWinBtnState(cur);
	}


	/**
     * 檢查魔法陣內文並調整按鈕狀態
     */
	private void checkBigWinBtnState(int curCount)
	{
		// The button starts disabled, with no shine or effect, on every refresh; only the player's
		// own page with enough big wins enables it, for example a page requiring 5 with a count of
		// 5 or more.
		_btnBigwinGO.GetComponent<UIButton>().isEnabled = false;
		_bigwinGoShine.SetActive(false);
		_bigwinGoEffect.SetActive(false);

		if (_curPage == _playerBoxLv) //只在相同頁才能拿魔法陣
		{
			int bwCount = _luckybox_data_xml.getBigWinCount;
			if (curCount >= bwCount)
			{
				_btnBigwinGO.GetComponent<UIButton>().isEnabled = true;
				_bigwinGoShine.SetActive(true);
			}
		}
	}


	/**
     * 設定進度條資訊
     */
	private void setBarProgress(double cur)
	{
		// The max page has no next level to measure against, and pages below 1 mean no page is set
		// yet, so both return before touching the bar.
		if (_curPage < PAGE_BOX_LEVEL_1 || _curPage >= PAGE_BOX_LEVLE_MAX) { return; }

		_curProgressLine.SetActive(false);

		//當前需求範圍
		double cur_min = _luckybox_data_xml.getNeedPoint;
		// The bar spans from this page's need point to the next page's; for example need points of
		// 1000 and 3000 with 1800 experience give cur 800, range 2000 and a fill of 0.4.
		double cur_max = cs_xml_data.getInstance.getLuckyBox(_curPage + 1).getNeedPoint; //下一頁
		double cur_range = cur_max - cur_min;

		//當前經驗值
		cur -= cur_min;

		// A player above this page sees a full bar labelled cur_max/cur_max; a player below sees
		// an empty bar labelled "0 / range".
		if (_playerBoxLv > _curPage) //高於當前一個階段
		{
			_labCurProgress.text = string.Format("{0}/{0}", cur_max.ToString());
			_spCurProgress.fillAmount = 1;
		}
		else if (_playerBoxLv < _curPage) //低於當前一個階段
		{
			_labCurProgress.text = "0 / " + cur_range.ToString();
			_spCurProgress.fillAmount = 0;
		}
		else  //當前階段
		{
			_labCurProgress.text = string.Format("{0}/{1}", cur, cur_range);

			double pro = cur / cur_range;
			// A small positive fill is raised to 0.035 so a sliver shows; a fill above 0.95 is
			// capped at 0.95, so the current page's bar never shows as full.
			if (pro > 0 && pro < 0.035)
			{
				pro = 0.035;
			}

			if (pro > 0.95)
			{
				pro = 0.95;
			}

			//設定進度
			_spCurProgress.fillAmount = (float)pro;

			//進度條分隔線
			float scaleY = 1;
			// Because pro is at most 0.95 here, the upper bound always holds; for example a
			// 500-wide bar at 0.4 puts the divider at x 200, and a fill of 0 leaves it hidden from
			// the step above.
			if (pro >= 0.035 && pro <= 0.99)
			{
				int barWidth = _spCurProgress.gameObject.GetComponent<UIWidget>().width;
				_curProgressLine.SetActive(true);
				_curProgressLine.transform.localPosition = new Vector3((float)(barWidth * pro), 1, 0);
			}

			if (pro >= 0.888)
			{
				// Near the end the divider shrinks: pro 0.95 gives 1.5 - 0.06*14 = 0.66, and it
				// equals 1 at about pro 0.9257, so between 0.888 and that point it is taller than
				// 1.
				scaleY = (float)(1.5 - ((pro - 0.89) * 14));
			}

			_curProgressLine.transform.localScale = new Vector3(1, scaleY, 1);
		}
	}


	//--------------------
	//  每秒檢查 (即時更新經驗值)
	//--------------------

	/**
     * 設定剩餘時間
     */
	public void setRemainSec(int sec)
	{
		// Clears _isTimeOut, so the tick logic in FixedUpdate keeps running after each server time
		// update.
		this._remain_sec = sec;
		_isTimeOut = false;

		if (this._remain_sec <= 0) //如果剩餘時間 小於 0 , 順便流逝一秒
		{
			onDecSec();
		}

		_labTime.text = GMethod.getTimeFromSec(_remain_sec);
	}


	/**
     * 秒數 update 邏輯
     */
	private void onDecSec()
	{
		// onDecSec and setRemainSec call each other only while the value is positive; for example
		// 1 becomes 0, setRemainSec(0) calls onDecSec, which takes the else branch and stops.
		if (this._remain_sec > 0)
		{
			this._remain_sec--;
			setRemainSec(_remain_sec);
		}
		else
		{
			_labTime.text = cs_xml_data.getInstance.getStr(9547);
		}
	}

	/**
	 * Fixed upd.
	 */
	public void FixedUpdate()
	{
		if (_update_timer == null)
		{
			_update_timer = new GameTimerSimple();
			// Matches the section's per-second check; the timer repeats, so IsTimeOut is polled on
			// every FixedUpdate.
			_update_timer.Init(1, true);
		}

		// In the lobby the tick counter is frozen, and hidden resets it to 0; the countdown
		// advances on every tick in either case.
		if (!_isTimeOut && _update_timer.IsTimeOut())
		{
			if (visible)
			{
				string sceneName = SceneManager.GetActiveScene().name;
				if (sceneName != "_Lobby")
				{
					_updateTimer++;

					//更新每頁面經驗值(當前頁面三秒更新一次，其它頁面面在開啟當下更新)
					if (_updateTimer >= SEC_UPDATE_EXP_TIME &&
						_curPage == _playerBoxLv) //檢查是相同頁, 才能拿金色箱子惹
					{
						cs_net_sender.getInstance.sendClientAction((uint)enumNetClientAction.LuckyBox, 0, 0);
						_updateTimer = 0;
					}
				}
			}
			else
			{
				_updateTimer = 0;
			}
			onDecSec();
		}
	}


	/**
     * 按鈕按下事件
     */
	override protected bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Clicks are matched by the source object; handled and unmatched clicks both return true.
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btnClose))
			{
				close();
				return true;
			}

			if (e.fromGameObj.Equals(_btnMessageClose))
			{
				closeMessage();
				return true;
			}

			if (e.fromGameObj.Equals(_btnMessageShare))
			{
				cs_game_social gs = cs_main.getInstance.getCsGs;
				// Without a login the message just closes; with publish permission the image is
				// posted and the message closes; otherwise a permission login starts and the
				// message stays open for another share press.
				if (!gs.isFacebookLogin())
				{
					closeMessage();
					return true;
				}

				if (gs.checkPublishPermissions())
				{
					gs.postImageToSN();
					closeMessage();
				}
				else
				{
					gs.LogInWithPublishPermissions();
				}

				return true;
			}

			if (e.fromGameObj.Equals(_btnBigwinGO))
			{
				// Only activates the animation; closeMessage hides it again.
				_openBoxAnim.gameObject.SetActive(true); //開箱子動畫
				return true;
			}

			//切換到不同頁
			if (e.fromGameObj.Equals(_btnPage1))
			{
				swithchPage(PAGE_BOX_LEVEL_1);
				return true;
			}
			else if (e.fromGameObj.Equals(_btnPage2))
			{
				swithchPage(PAGE_BOX_LEVEL_2);
				return true;
			}
			else if (e.fromGameObj.Equals(_btnPage3))
			{
				swithchPage(PAGE_BOX_LEVEL_3);
				return true;
			}
			else if (e.fromGameObj.Equals(_btnPage4))
			{
				swithchPage(PAGE_BOX_LEVEL_4);
				return true;
			}
		}
		else if (e.evnetType == NguiEventType.onPress)
		{
			//魔法陣按鈕按下效果
			if ((bool)e.value)
			{
				// A disabled button gets neither the sprite swap nor the ring effect, and the
				// return value follows the pressed flag.
				if (e.fromGameObj.Equals(_btnBigwinGO))
				{
					if (_btnBigwinGO.GetComponent<UIButton>().isEnabled)
					{
						setPress(_btnBigwinGO, true);
						callBtnGoEffect();
					}
				}
			}
			else  //放開時, 還原魔法陣按鈕的狀態
			{
				if (e.fromGameObj.Equals(_btnBigwinGO))
				{
					if (_btnBigwinGO.GetComponent<UIButton>().isEnabled)
					{
						setPress(_btnBigwinGO, false);
					}
				}
			}

			return (bool)e.value;
		}

		return true;
	}


	/**
     * 監聽對話框事件
     */
	override protected void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
	{
		// Notifications from other subject kinds are ignored.
		if (suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch (notify_kind)
			{
				case ((int)enmCommonNotify.NotifyKind_OnLuckyBoxStateChage):
					{
						int state = (int)args[0];
						_isOpen = state == 1;
						if (GameConfig.DEBUG)
						{
							Debug.LogWarning("寶箱抽抽 _isOpen = " + _isOpen);
						}
						break;
					}

				case ((int)enmCommonNotify.NotifyKind_OnLuckyBoxShowMsg):
					{
						// While open, the panel asks the server for its state; if the activity is
						// closed, the panel closes.
						if (_isOpen)
						{
							//檢查活動開啟後, 是否有拿到箱子
							cs_net_sender.getInstance.sendClientAction((uint)enumNetClientAction.LuckyBox, 0, 0);
						}
						else
						{
							close(); //以防萬一
						}

						break;
					}

				case ((int)enmCommonNotify.NotifyKind_OnLuckyBoxPlayerState): //藍色框的資訊
					{
						// Argument order is level, experience, big-win count, time left; each
						// unboxing cast throws InvalidCastException if the boxed type differs
						// (int, double, int, uint).
						int playerLv = (int)args[0];
						_playerExp = (double)args[1];
						_playerBigWinCount = (int)args[2];
						uint timeLeft = (uint)args[3];

						// On a level change the page jumps to the new level, and a visible panel
						// reloads the box atlas at once.
						if (playerLv != _playerBoxLv) //跳轉頁面
						{
							_playerBoxLv = playerLv;
							swithchPage(_playerBoxLv);

							//若開啟中, 直接改變寶箱圖檔與升級進度
							if (visible)
							{
								_luckyboxManager.dlAndChangeBoxAtlas(_playerBoxLv);
							}

						}

						// A hidden panel is shown and switched to the player's page, so one
						// notification may run swithchPage twice.
						if (!visible)
						{
							show();
							swithchPage(_playerBoxLv);
						}

						//魔法陣資訊(可能會跑)
						setBigWinLabelInfo(_playerBigWinCount, _luckybox_data_xml.getBigWinCount);

						//當前進度更新(可能會跑)
						setBarProgress(_playerExp);

						//時間更新
						setRemainSec((int)timeLeft);

						break;
					}

				case ((int)enmCommonNotify.NotifyKind_OnLuckyBoxBigWinMsg):
					{
						// The message text comes from args[0]; the buttons stay hidden until
						// takeScreenshot's timeline brings them back.
						_message.SetActive(true);
						_btnMessageShare.SetActive(false);
						_btnMessageClose.SetActive(false);
						bindLabel("content/panel_message/label").text = (string)args[0];
						takeScreenshot();
						break;
					}

				case ((int)enmCommonNotify.NotifyKind_getBigWinShowMsg):
					{
						if (GameConfig.DEBUG)
						{
							Debug.LogWarning("NotifyKind_LuckyBoxBigWinOverCheck");
						}

						// Sends the LuckyBox action with first parameter 1, where every other
						// request in this panel sends 0.
						cs_net_sender.getInstance.sendClientAction((uint)enumNetClientAction.LuckyBox, 1, 0);
						break;
					}
			}
		}
	}
}

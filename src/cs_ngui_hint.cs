/*
 * Shows a slide-in hint that is either a friend's rank-over notice or a new-achievement notice,
 * driven by HINT subject notifications routed through V_OnNguiBridge. showRankOver and showAchi
 * fill a panel and call onShow, which tweens posAnchor up to y 0 and then starts a frame counter
 * in FixedUpdate. When the counter reaches HINT_LIFE_TIME, onHide tweens the anchor down, and
 * onHideComplete hides both panels and closes the hint through the manager. coin_lock keeps clicks
 * ignored until each slide-in finishes. The achievement's enter button spawns 20 coin prefabs that
 * fly off in two tween steps, and the first coin's finish sends the share-finished request.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Class that represents 'cs_ngui_hint'.
/// </summary>
public sealed class cs_ngui_hint : cs_ngui_base
{
	/// <summary>
	/// Widgets of the rank-over hint, plus acc_id, which names the account whose profile opens when
	/// the face is clicked. hide also deactivates the face object.
	/// </summary>
	public class RankOverPanel
	{
		public GameObject root;
		public GameObject btn_info;
		public GameObject face;
		public GameObject btn_enter;
		public UILabel nickname;
		public UILabel level;
		public int acc_id;
		
		public void show()
		{
			this.root.SetActive(true);
		}
		public void hide()
		{
			this.root.SetActive(false);
			this.face.SetActive(false);
		}
	}
	
	/// <summary>
	/// Widgets of the achievement hint. achi_id is copied into every coin of the burst started by
	/// the enter button.
	/// </summary>
	public class AchiPanel
	{
		public GameObject root;
		public GameObject btn_info;
		public GameObject btn_coin;
		public UISprite ui_coin;
		public GameObject btn_shadow;
		public UISprite ui_shadow;
		public GameObject btn_enter;
		public uint		  achi_id;
		
		public void show()
		{
			this.root.SetActive(true);
		}
		public void hide()
		{
			this.root.SetActive(false);
		}
	}
	
	/// <summary>
	/// One spawned coin. The anchor moves on x while the coin sprite moves on y, and achi_id goes
	/// into the finish request. hide destroys root, so a CoinPanel is not reused.
	/// </summary>
	public class CoinPanel
	{
		public uint achi_id;
		public float random_pos_x;
		public GameObject root;
		public GameObject anchor_coin_x;
		public GameObject obj_coin;
		public UISprite ui_coin;
		public GameObject obj_shadow;
		public UISprite ui_shadow;
		
		public void show()
		{
			this.root.SetActive(true);
		}
		public void hide()
		{
			this.root.SetActive(false);
			GameObject.Destroy(this.root);
		}
	}
	
	public GameObject posAnchor;
	private cs_ngui_hint.RankOverPanel _rank_panel;
	private cs_ngui_hint.AchiPanel _ach_panel;
	
	private cs_hint_manager _hintMag;
	/// <summary>
	/// The lifetime counts FixedUpdate calls, not milliseconds. At Unity's default fixed timestep
	/// of 0.02 s, 3000 steps last 60 seconds.
	/// </summary>
	public const int HINT_LIFE_TIME = 3000;
	private int frame;
	private bool start_timer;
	

	private GameObject coin_pref = null;
	/// <summary>
	/// Starts locked, so clicks are ignored until the first slide-in tween completes.
	/// </summary>
	private bool coin_lock = true;
	
	private string coin_pref_path = "_prefab/ngui/share/panel_coin";
	
	
	/// <summary>
	/// Base durations in seconds for the two coin flight steps. Each use is scaled by a random
	/// factor between 0.85 and 1.15.
	/// </summary>
	private float coin_step1_time = 0.2f;
	private float coin_step2_time = 1;
	
	/// <summary>
	/// Three achievement atlases loaded in V_Create. showAchi picks one of them by icon number.
	/// </summary>
	private UIAtlas[] atlasAch = new UIAtlas[3];
	
	public cs_ngui_hint(cs_hint_manager hintMag) : base(false, false, null)
	{
		this._prefabName = "share/panel_hint";
		this._pixelPerfect = false;
		this._hintMag = hintMag;
		this.attachObesrvCb(HintObs.Instance);
		// A missing prefab is only logged, and construction continues.
		this.coin_pref = ResourcesBundleLoader.Load(coin_pref_path, typeof(GameObject)) as GameObject;
		if(this.coin_pref == null)
		{
			Debug.LogError(string.Format("missing prefab: {0}", coin_pref_path));
		}
	}
	
	protected override void V_Create()
	{
		// map ui component 
		this.posAnchor = bindGameObject("posAnchor");
		
		//
		this._rank_panel = new cs_ngui_hint.RankOverPanel();
		this._rank_panel.root = bindGameObject("posAnchor/rankOver");
		this._rank_panel.btn_info = bindGameObject("posAnchor/rankOver/button_face");
		this._rank_panel.face = bindGameObject("posAnchor/rankOver/button_face/face");
		this._rank_panel.btn_enter = bindGameObject("posAnchor/rankOver/button_x");
		this._rank_panel.nickname = bindLabel("posAnchor/rankOver/label_name");
		this._rank_panel.level = bindLabel("posAnchor/rankOver/label_level");		
		// Both panels start hidden until a notification fills one of them.
		this._rank_panel.hide();
		
		//
		this._ach_panel = new cs_ngui_hint.AchiPanel();
		this._ach_panel.root = bindGameObject("posAnchor/achi");
		this._ach_panel.btn_info = bindGameObject("posAnchor/achi/sprite_achi");
		this._ach_panel.btn_enter = bindGameObject("posAnchor/achi/button_enter");		
		this._ach_panel.hide();

		for(int i = 0; i < atlasAch.Length; i++)
		{
			// For i from 0 to 2, the paths name _achievements1 through _achievements3.
			string atlasPath = "_atlas/_achievements" + (i+1) + "_2dui";
			atlasAch[i] = ResourcesBundleLoader.Load(atlasPath, typeof(UIAtlas)) as UIAtlas;
		}
		
		setOrder(DefNguiOrder.HINT);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			// While locked, clicks return false without being handled.
			if (this.coin_lock) return false;
			if (this._ach_panel.root.activeSelf)
			{
				if(e.fromGameObj.Equals(this._ach_panel.btn_enter))
				{
					// Locks at once so a second click cannot start another burst. The lock stays
					// on until the next onShowComplete.
					this.coin_lock = true;
					GameObject[] gm = new GameObject[20];
					for(int i = 0 ; i < gm.Length; i++)
					{
						gm[i] = GameObject.Instantiate(coin_pref) as GameObject;
						gm[i].transform.parent = _panelGameObj.transform;
						// Each coin starts at the panel origin with unit scale, as a child of the
						// panel root.
						gm[i].transform.localPosition = Vector3.zero;
						gm[i].transform.localScale = Vector3.one;
					}
					
					//achi
					cs_achievement_data_xml achi = cs_xml_data.getInstance.getAchData((int)this._ach_panel.achi_id);
					CoinPanel[] cp = new CoinPanel[gm.Length];
					for(int i = 0 ; i < cp.Length; i++)
					{
						cp[i] = new CoinPanel();
						cp[i].achi_id = this._ach_panel.achi_id;
						// Random.value lies in 0..1, so the x target lies between -50 and 125.
						cp[i].random_pos_x = -50 + Random.value * 175;
						cp[i].root = gm[i];
						cp[i].anchor_coin_x = cp[i].root.transform.Find("anchor_coin_x").gameObject;
						cp[i].obj_coin = cp[i].anchor_coin_x.transform.Find("sprite_coin").gameObject;
						cp[i].ui_coin = cp[i].obj_coin.GetComponent<UISprite>() as UISprite;
						
						cp[i].obj_shadow = cp[i].root.transform.Find("sprite_shadow").gameObject;
						cp[i].ui_shadow = cp[i].obj_shadow.GetComponent<UISprite>() as UISprite;
						
						// The scale tweens and the shadow are turned off, so only the position
						// tweens move the coin.
						cp[i].obj_coin.GetComponent<TweenScale>().enabled = false;
						cp[i].obj_shadow.GetComponent<TweenScale>().enabled = false;
						cp[i].obj_shadow.SetActive(false);
						// Levels 1, 2 and 3 pick copper, silver and gold. Any other level falls
						// back to copper.
						switch(achi.getAchLevel)
						{
						case 1:
							cp[i].ui_coin.spriteName = "oneCopper";
							break;
						case 2:
							cp[i].ui_coin.spriteName = "oneSilver";
							break;
						case 3:
							cp[i].ui_coin.spriteName = "oneGold";
							break;
						default:
							cp[i].ui_coin.spriteName = "oneCopper";
							break;
						}
						
						cp[i].show();
						// Only the first coin carries sendFinish, so the share-finished request
						// goes out once per burst, when that coin's second step completes.
						if(i == 0)
						{
							CoinAnimation2(cp[i], true);
						}
						else
						{
							CoinAnimation2(cp[i]);
						}
						
						
					}
					// hideHint sets the counter to its limit. If the timer is running, the next
					// FixedUpdate starts onHide.
					this.hideHint();
				}
			}
			else if (this._rank_panel.root.activeSelf)
			{
				if(e.fromGameObj.Equals(this._rank_panel.btn_enter))
				{
					this.hideHint();
				}

				else if (e.fromGameObj.Equals(this._rank_panel.btn_info))
				{
				    // An acc_id of 0 means no account is set, so no profile request is sent.
				    if(this._rank_panel.acc_id != 0)
					{
						// ready to open profile
						ArrayList arr = new ArrayList();
						arr.Add(this._rank_panel.acc_id);
						CommonSubject.Instance.SubjectNotify((int)DEF_SUBJECT_NOTIFY.OPEN_PROFILE, arr);
					}
				}
			}
			//
			return true;
		}
		//
		return false;
	}
	
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		// Arguments are read by position: RANK_OVER expects an int account id and an int rank, and
		// NEW_ACHI expects a uint id followed by two bools.
		if (suject.getSubjectKind() == SubjectKind.HINT)
		{
			switch (notify_kind)
			{
			case (int)DEF_SUBJECT_NOTIFY.RANK_OVER:
				showRankOver((int)args[0], (int)args[1]);
				break;
			case (int)DEF_SUBJECT_NOTIFY.NEW_ACHI:
			    showAchi((uint)args[0], (bool)args[1], (bool)args[2]);
				break;
			}
		}
	}
	
	protected override void V_postVisible(bool isVisible)
	{
		if (isVisible)
		{
			// Visibility drives the hint manager, which starts when the panel is shown and stops
			// when it is hidden. The panel root follows the same flag.
			this._hintMag.start(true);
		}
		else
		{
			this._hintMag.stop();
		}
		//
		this._panelGameObj.SetActive(isVisible);
	}
	
	protected override void V_Destroy()
	{
		// Destroying the panel stops the manager and closes the current hint.
		this._hintMag.stop();
		this._hintMag.closeHint();
	}
	
	//
	private void showRankOver(int nFriendAccID, int nFriendRank)
	{
		cs_game_social_user_data theGSUData = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID((uint)nFriendAccID);
		// A missing friend or a rank above 50000 closes the hint without calling onShow, so no
		// slide-in or timer starts.
		if (theGSUData == null) // friend is not found, close hint.
		{
			_hintMag.closeHint();
		}
		else if (nFriendRank > 50000) // not show rank above 50000
		{
			this._hintMag.closeHint();
		}
		else
		{
			this._rank_panel.acc_id = nFriendAccID;
			this._rank_panel.level.text = cs_xml_data.getInstance.getLevelByExp(theGSUData.getMainExp()) + "";
			this._rank_panel.nickname.text = theGSUData.getName();
			// Web type 0 loads the image by uid, carried in the face object's name. Other types
			// show a local image, using 98 when the name equals "Guest" after '\0' characters are
			// trimmed.
			if(theGSUData.getLoginWebType() == 0)
			{
				this._rank_panel.face.name = theGSUData.getUid();
				cs_main.getInstance.getCsWS.showProfileImage(this._rank_panel.face, 1);
			}
			else
			{
				if(theGSUData.getName().Trim(new char[1]).CompareTo("Guest") != 0)
				{
					GMethod.showLocalProfileImage(this._rank_panel.face, theGSUData.getProfileImage(), 1); 	
				}
				else
				{
					GMethod.showLocalProfileImage(this._rank_panel.face, 98, 1);
				}
			}

			this._rank_panel.show();
			this.onShow();
		}
	}
	
	private void showAchi(uint ach_id, bool first_get, bool show_share_with_reward)
	{
		this._ach_panel.achi_id = ach_id;
		cs_achievement_data_xml achi = cs_xml_data.getInstance.getAchData((int)ach_id);
		if (achi == null) // missing achi, close hint.
		{
			this._hintMag.closeHint();
		}
		else
		{
			// The sprite name is "itemicon_" followed by the icon number.
			string iconPath = "itemicon_" + achi.getIcon;
			
			// Icon ranges pick the atlas: below 997813 uses the first, below 998644 the second,
			// and anything else the third. For example, icon 998000 uses atlasAch[1].
			if(achi.getIcon < 997813)
				this._ach_panel.btn_info.GetComponent<UISprite>().atlas = this.atlasAch[0];
			else if(achi.getIcon < 998644)
				this._ach_panel.btn_info.GetComponent<UISprite>().atlas = this.atlasAch[1];
			else
				this._ach_panel.btn_info.GetComponent<UISprite>().atlas = this.atlasAch[2];
			
			this._ach_panel.btn_info.GetComponent<UISprite>().spriteName = iconPath;
			
			this._ach_panel.show();
			this.onShow();
		}
	}
	
	//
	private void onShow()
	{
		// Clicks are locked during the 0.3 s slide-in, which moves only y to 0 and keeps x and z.
		this.coin_lock = true;
		Vector3 pos = new Vector3(posAnchor.transform.localPosition.x, 0, posAnchor.transform.localPosition.z);
		Holoville.HOTween.HOTween.To(
			posAnchor.transform,
			0.3f,
			new Holoville.HOTween.TweenParms()
			.Prop("localPosition", pos)
			.Ease(Holoville.HOTween.EaseType.Linear)
			.OnComplete(this.onShowComplete)
			);
	}
	
	//
	private void onShowComplete()
	{
		// The counter restarts from 0 and starts counting, and clicks are enabled again.
		this.start_timer = true;
		frame = 0;
		this.coin_lock = false;
	}
	
	private void hideHint()
	{
		frame = HINT_LIFE_TIME ;
	}
	
	private void onHide()
	{
		// The slide-out moves y to -170 in 0.1 s, and its completion hides the panels and closes
		// the hint.
		Vector3 pos = new Vector3(posAnchor.transform.localPosition.x, -170, posAnchor.transform.localPosition.z);
		Holoville.HOTween.HOTween.To(
			posAnchor.transform,
			0.1f,
			new Holoville.HOTween.TweenParms()
			.Prop("localPosition", pos)
			.Ease(Holoville.HOTween.EaseType.Linear)
			.OnComplete(this.onHideComplete)
			);
	}
	
	private void onHideComplete()
	{
		this._rank_panel.hide();
		this._ach_panel.hide();
		this._hintMag.closeHint();
	}
	
	public void FixedUpdate()
	{
		if (this.start_timer)
		{
			this.frame++;
			// The >= comparison lets the value preset by hideHint trigger on the very next step.
			if (this.frame >= HINT_LIFE_TIME)
			{
				this.start_timer = false;
				this.onHide();
			}
		}	
	}
	
	public void CoinAnimation2(cs_ngui_hint.CoinPanel _coin_panel, bool sendFinish = false)
	{
		// The speed factor lies between 0.85 and 1.15, and the y target lies between -50 and 125.
		float rnd_step1_speed = 0.85f + Random.value * 0.3f;
		float rnd_step3_pos_y = -50 + Random.value * 175;
		// Step one moves the coin sprite to the random y with ease-out while the anchor moves to
		// random_pos_x linearly, over the same duration. Only the y tween has a callback, and it
		// receives the panel and the flag through parms.
		Holoville.HOTween.HOTween.To(
			_coin_panel.obj_coin.transform,
			coin_step1_time * rnd_step1_speed,
			new Holoville.HOTween.TweenParms()
			.Prop("localPosition", new Vector3(_coin_panel.obj_coin.transform.localPosition.x, rnd_step3_pos_y, _coin_panel.obj_coin.transform.localPosition.z))
			.Ease(Holoville.HOTween.EaseType.EaseOutSine)
			.OnComplete(this.onCoinStep1Complete, new object[]{_coin_panel, sendFinish})
			);
			
		Holoville.HOTween.HOTween.To(
			_coin_panel.anchor_coin_x.transform,
			coin_step1_time * rnd_step1_speed,
			new Holoville.HOTween.TweenParms()
			.Prop("localPosition", new Vector3(_coin_panel.random_pos_x, _coin_panel.anchor_coin_x.transform.localPosition.y, _coin_panel.anchor_coin_x.transform.localPosition.z))
			.Ease(Holoville.HOTween.EaseType.Linear)
			);
	}
	
	public void onCoinStep1Complete(Holoville.HOTween.TweenEvent e)
	{
		float rnd_step2_speed = 0.85f + Random.value * 0.3f;
		
		cs_ngui_hint.CoinPanel _coin_panel = (e.parms as object[])[0] as cs_ngui_hint.CoinPanel;
		bool sendFinish = (bool)(e.parms as object[])[1];
		// Step two sends the anchor to x 78 and the coin sprite to (0, 680) with ease-in, both
		// over one random duration. The callback hangs on the sprite tween.
		Holoville.HOTween.HOTween.To(
			_coin_panel.anchor_coin_x.transform,
			coin_step2_time * rnd_step2_speed,
			new Holoville.HOTween.TweenParms()
			.Prop("localPosition", new Vector3(78, _coin_panel.anchor_coin_x.transform.localPosition.y, -10))
			.Ease(Holoville.HOTween.EaseType.EaseInSine)
			);
		Holoville.HOTween.HOTween.To(
			_coin_panel.obj_coin.transform,
			coin_step2_time * rnd_step2_speed,
			new Holoville.HOTween.TweenParms()
			.Prop("localPosition", new Vector3(0, 680, -10))
			.Ease(Holoville.HOTween.EaseType.EaseInSine)
			.OnComplete(this.onCoinStep2Complete, new object[]{_coin_panel, sendFinish})
			);
	}
	
	public void onCoinStep2Complete(Holoville.HOTween.TweenEvent e)
	{
		cs_ngui_hint.CoinPanel _coin_panel = (e.parms as object[])[0] as cs_ngui_hint.CoinPanel;
		bool sendFinish = (bool)(e.parms as object[])[1];
		// Positions are reset and the sprite is deactivated before hide, which destroys the root
		// instance.
		_coin_panel.obj_coin.transform.localPosition = new Vector3(-110, 4.473541f, -10);
		_coin_panel.obj_shadow.transform.localPosition = new Vector3(-110, -24.57312f, -10);
		_coin_panel.obj_coin.SetActive(false);
		if(sendFinish)
		{
			cs_net_sender.getInstance.sendTryShareFinishedAchi(_coin_panel.achi_id, true);
		}
		_coin_panel.hide();
		_coin_panel = null;
	}
	
}

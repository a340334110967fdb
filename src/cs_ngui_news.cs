/*
 * Shows one announcement banner at a time, fed by news notifications and paused or resumed by
 * game-state notifications. V_OnNguiBridge hands each incoming item to TryShowWnd. TryShowWnd uses
 * CanAllAreaWinOverride to decide whether the item may replace the one on screen, lays out the
 * banner widgets by the item's play area id and starts the fade-in tweens. Refused items go into a
 * one-slot buffer. ShowNextNews and FrameOut are public and are not called within this class:
 * FrameOut starts the fade-out, and ShowNextNews pulls the buffered item, clearing the current one
 * first so the override check is skipped. _newsContent, _state, _isIgnoreNews and _isImmediateMode
 * are the state these methods share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class cs_ngui_news : cs_ngui_base {
	private string _sceneName = string.Empty;

	/// <summary>
	/// Holds at most one pending item, because NewsBufferAddNews, its only enqueue path, clears it
	/// first; a newer refused item replaces an older one.
	/// </summary>
	private Queue<cs_news_content> _newsBuffer = new Queue<cs_news_content>();
	private GameObject _button;
	private UISprite _awardsSprite;
	private UISprite _awardsSprite_other;
	private UISprite _awardsSprite_lottery;
	private GameObject _awardsBG, _awardsBGR;
	private GameObject _winSprite;
	private GameObject _winSprite_lottery_resault;
	private GameObject _winSprite_lottery_cd;
	private GameObject _winSprite_lottery;
	private UILabel _nameLabel;
	private UILabel _numLabel;
	private UILabel _nameLabel_lottery_resault;
	private UILabel _numLabel_lottery_resault;
	private UILabel _numLabel_lottery_cd;
	private UILabel _numLabel_lottery;
	private UILabel _nameLabel_lottery;
	private GameObject _spriteBingoJP;
	private GameObject _spriteBingoNo1;
	private GameObject _spriteScratch;
	private GameObject _spriteLuckybox;
	private GameObject _sp_HorseJP;
	private GameObject _sp_HorseBW;
	private UIAtlas _awardsAtlas;
	private UISprite_MultiLang _lang_script;
	private TweenAlpha[] _tweenAlpha;
	private GameObject Background, BackgroundR;

	/// <summary>
	/// True while the banner uses the shutdown-notice layout set by
	/// ImmediateAnnouncementMode(true); TryShowWnd checks it so it can restore the normal layout
	/// before showing any other item.
	/// </summary>
	private bool _isImmediateMode = false;

	// 狀態機
	public const int NO_SHOW = 0;
	public const int FADE_IN = 1;
	public const int FADE_OUT = 2;
	// The same states by the names the five-card poker scene reads them.
	public enum StateList { WAIT_FOR_MSG = NO_SHOW, FRAME_SMALL = FADE_IN, FRAME_READY_TO_SHOW = FADE_OUT }

	public const int MAX_SHOW_FRAME = 2000;
	public const int FADE_OUT_TIME = 250;

	/// <summary>
	/// FrameIn and FrameOut reset this to 0 and nothing here advances it, so any counting goes
	/// through the public ShowFrame setter.
	/// </summary>
	private int _showFrame = 0;
	/// <summary>
	/// Holds NO_SHOW, FADE_IN or FADE_OUT; FrameIn and FrameOut set the fade states, and
	/// ShowNextNews falls back to NO_SHOW when it has nothing it may show.
	/// </summary>
	private int _state = 0;

	// 是否不接公告。
	private bool _isIgnoreNews = false;
	// 正在顯示的公告。
	private cs_news_content _newsContent = null;

	public int ShowFrame {
		get { return _showFrame; }
		set { _showFrame = value; }
	}

	public int State {
		get{ return _state;}
	}

	/// <summary>
	/// Attaching to NewsObs and GameStateObs is what lets V_OnNguiBridge receive subjects of kind
	/// NEWS and GAME_STATE.
	/// </summary>
	public cs_ngui_news(string sceneName):base(false,false,null) {
		_prefabName = "share/panel_slot_news";
		_pixelPerfect = false;
		this._sceneName = sceneName;
		this.attachObesrvCb (NewsObs.Instance);
		this.attachObesrvCb (GameStateObs.Instance);
	}

	protected override void V_Create() {
		// Every lookup depends on the prefab's child names; if a child is missing, Find returns
		// null and the following .gameObject or GetComponent call throws.
		_button = _panelGameObj.transform.Find("NewsButton").gameObject;
		// Collected once here; FrameIn and FrameOut play these forward and in reverse to fade the
		// banner.
		_tweenAlpha = _button.GetComponentsInChildren<TweenAlpha> ();
		_awardsSprite = _button.transform.Find("SpriteLabel1").GetComponent<UISprite>();
		_awardsSprite_other = _button.transform.Find("SpriteLabel1_other").GetComponent<UISprite>();
		_awardsSprite_lottery = _button.transform.Find("SpriteLabel1_lottery").GetComponent<UISprite>();
		_awardsBG = _button.transform.Find("SpriteLabel1_BG").gameObject;
		_awardsBGR = _button.transform.Find("SpriteLabel1_BGR").gameObject;
		_winSprite = _button.transform.Find("SpriteLabel2").gameObject;
		_winSprite_lottery_resault = _button.transform.Find("SpriteLabel2_lottery_resault").gameObject;
		_winSprite_lottery_cd = _button.transform.Find("SpriteLabel2_lottery_cd").gameObject;
		_winSprite_lottery = _button.transform.Find("SpriteLabel_lottery").gameObject;
		_nameLabel = _button.transform.Find("NameLabel").GetComponent<UILabel>();
		_numLabel = _button.transform.Find("NumLabel").GetComponent<UILabel>();
		_nameLabel_lottery_resault = _button.transform.Find("NameLabel_lottery_resault").GetComponent<UILabel>();
		_numLabel_lottery_resault = _button.transform.Find("NumLabel_lottery_resault").GetComponent<UILabel>();
		_numLabel_lottery_cd = _button.transform.Find("NumLabel_lottery_cd").GetComponent<UILabel>();
		_numLabel_lottery = _button.transform.Find("NumLabel_lottery").GetComponent<UILabel>();
		_nameLabel_lottery = _button.transform.Find("NameLabel_lottery").GetComponent<UILabel>();
		_spriteBingoJP = _button.transform.Find("SpriteLabel1_BingoJP").gameObject;
		_spriteBingoNo1 = _button.transform.Find("SpriteLabel2_BingoNO1").gameObject;
		_spriteScratch = _button.transform.Find("SpriteLabel1_Scratch").gameObject;
		_spriteLuckybox = _button.transform.Find("SpriteLabel1_Luckybox").gameObject;
		_sp_HorseJP = _button.transform.Find("SpriteLabel_HorseJP").gameObject;
		_sp_HorseBW = _button.transform.Find("SpriteLabel_HorseBW").gameObject;
		Background = _button.transform.Find("Background").gameObject;
		BackgroundR = _button.transform.Find("BackgroundR").gameObject;
		// Moves the button within the panel for each scene; lobby_main and bingo_main share one
		// spot, and any scene not listed keeps the prefab position. This is separate from
		// InGmaeTo, which moves the whole panel.
		switch (this._sceneName) {
		case "lobby_main":
			_button.transform.localPosition = new Vector3 (0, 256, -10);
			break;
		case "slot_main":
			_button.transform.localPosition = new Vector3 (-163, -188, 0);
			break;
		case "bingo_main":
			_button.transform.localPosition = new Vector3 (0, 256, -10);
			break;
		case "horsebet_main":
			_button.transform.localPosition = new Vector3 (-205, -148, 0);
			break;
		case "horseracing_main":
			_button.transform.localPosition = new Vector3 (-184, 190, 0);
			break;
		}

		// Starts hidden; only TryShowWnd activates the panel.
		V_postVisible (false);

		// Picks the panel layout from the current table's game id; ids not listed leave the panel
		// transform as created.
		switch (cs_player_self_data.getInstance.table_Info.game_id) {
		case 10://54遊戲
		case 13://XMAS
		case 17://東方神起
		case 3://交響詩PK
			this.InGmaeTo("slot");
			break;
		case 7:
			this.InGmaeTo("mario");
			break;
		case 8:
		case 19:
			this.InGmaeTo("ninesquare");
			break;
		case 14:
			// Game 14 chooses a layout by the slot machine id its bet id maps to: machine 83 gets
			// diamond_classic and any other gets classic3, which matches no branch in InGmaeTo and
			// so leaves the panel transform unchanged.
			int tableID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
			int machineId = cs_xml_data.getInstance.getSlotID(tableID);
			if (machineId == 83) {
				InGmaeTo("diamond_classic");
			}
			else {
				this.InGmaeTo ("classic3");
			}
			break;
		}
		setOrder (DefNguiOrder.SLOT_NEWS);
	}

	/// <summary>
	/// Every click event is reported as handled, whatever object it came from; only a click on the
	/// banner itself whose item has a positive news_acc_id is forwarded, as notify 1000 on
	/// CommonSubject carrying that id.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		switch (e.evnetType) {
		case NguiEventType.onClick:
			if (e.fromGameObj.Equals (_button)) {
				if (_newsContent.news_acc_id > 0) {
					ArrayList args = new ArrayList ();
					args.Add ((int)_newsContent.news_acc_id);
					CommonSubject.Instance.SubjectNotify (1000, args);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// News notify 1000 carries the item in args[0]. While _isIgnoreNews is set, an item that fails
	/// ImportantNewsCheck is buffered without being shown; otherwise the item goes to TryShowWnd
	/// and is buffered only if refused.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
		if (suject.getSubjectKind () == SubjectKind.NEWS && notify_kind == 1000) {
			// 是否只接即將關機公告。
			if (_isIgnoreNews) {
				cs_news_content newsContent = (cs_news_content)args [0];
				if (!this.ImportantNewsCheck (newsContent)) {
					this.NewsBufferAddNews ((cs_news_content)args [0]);
					if (GameConfig.DEBUG)
						Debug.LogError ("▇▇▇_isIgnoreNews▇▇▇___" + newsContent.news_param_str);
					return;
				}
			}
			bool isWndOpened = this.TryShowWnd ((cs_news_content)args [0]);
			if (!isWndOpened) {
				this.NewsBufferAddNews ((cs_news_content)args [0]);
			}
		} else if (suject.getSubjectKind () == SubjectKind.GAME_STATE) {
			switch (notify_kind) {
			// 1014 turns on ignore mode, and if the item on screen fails ImportantNewsCheck it is
			// hidden and dropped, not buffered.
			case 1014:
				this._isIgnoreNews = true;
				if (this._newsContent != null) {
					if (!ImportantNewsCheck (this._newsContent)) {
						this._newsContent = null;
						V_postVisible (false);
					}
				}
				break;
			// 1015 ends ignore mode and offers the buffered item once; it is dequeued before
			// TryShowWnd runs, so if TryShowWnd refuses it, it is not put back.
			case 1015:
				this._isIgnoreNews = false;
				if (this._newsBuffer.Count > 0) {
					cs_news_content newsContent = _newsBuffer.Dequeue ();
					this.TryShowWnd (newsContent);
				}
				break;
			default:
				break;
			}
		}
	}

	protected override void V_postVisible(bool isVisible) {
		_panelGameObj.SetActive (isVisible);
	}

	protected override void V_Destroy() {
	}

	/* 設定要顯示的公告。
	*/
	private void NewsBufferAddNews(cs_news_content newContent) {
		// Clearing before each enqueue keeps only the latest item: buffering A and then B leaves
		// just B.
		this._newsBuffer.Clear ();
		this._newsBuffer.Enqueue (newContent);
	}

	/// <summary>
	/// ImportantNewsCheck compares against this value, and TryShowWnd sets it back to 0 before each
	/// display.
	/// </summary>
	private uint oldWeight = 0;
	/// <summary>
	/// Ranks the item by play area id (8 or 9 gives 4, 4 gives 3, 10 gives 2, anything else gives
	/// 1) and passes it when that rank is at least oldWeight. Example: area 10 ranks 2, and against
	/// an oldWeight of 0 the check returns true.
	/// </summary>
	private bool ImportantNewsCheck(cs_news_content newsContent) {
		uint newWeight = 0;
		if (newsContent.news_play_area_id == 8 || newsContent.news_play_area_id == 9) {
			newWeight = 4;
		}else if (newsContent.news_play_area_id == 4) {
			newWeight = 3;
		} else if (newsContent.news_play_area_id == 10) {
			newWeight = 2;
		} else {
			newWeight = 1;
		}
		if (newWeight >= oldWeight) {
			return true;
		}
		return false;
	}

	/* 試圖要打開公告，回傳 false，表示不執行公告。
	*/
	private bool TryShowWnd(cs_news_content newsContent) {
		// With nothing on screen, the item becomes current at once; otherwise it must win
		// CanAllAreaWinOverride against the current one. The item is recorded as current before
		// the bingo check below, so it stays recorded even when page 1 of bingo makes this return
		// false.
		if (this._newsContent == null) {
			this._newsContent = newsContent;
		} else if (!this.CanAllAreaWinOverride (newsContent, this._newsContent)) {
			return false;
		}

		if (cs_main.getInstance.getCsBingo.CurPage == 1) {
			return false;
		}

		this.oldWeight = 0;
		if (newsContent.news_play_area_id != 1) {
			// Immediate mode is left before the reset block because
			// ImmediateAnnouncementMode(false) re-enables several sprites, and the reset that
			// follows hides them again; in the reverse order those sprites would stay visible.
			if (_isImmediateMode) {
				this.ImmediateAnnouncementMode (false);
			}
			// Restores the default layout (Background, the name and number labels and the win
			// sprite on, every variant off) so nothing from the previous item carries over; each
			// branch below then turns on only its own widgets.
			_awardsSprite.gameObject.SetActive (false);
			_awardsSprite_other.gameObject.SetActive (false);
			_awardsSprite_lottery.gameObject.SetActive (false);
			_awardsBG.SetActive (false);
			_awardsBGR.SetActive (false);

			Background.SetActive (true);
			BackgroundR.SetActive (false);
			_nameLabel.gameObject.SetActive (true);
			_nameLabel_lottery_resault.gameObject.SetActive (false);
			_nameLabel_lottery.gameObject.SetActive (false);
			_numLabel.gameObject.SetActive (true);
			_numLabel_lottery_resault.gameObject.SetActive (false);
			_numLabel_lottery_cd.gameObject.SetActive (false);
			_numLabel_lottery.gameObject.SetActive (false);
			_winSprite.SetActive (true);
			_winSprite_lottery_resault.SetActive (false);
			_winSprite_lottery_cd.SetActive (false);
			_winSprite_lottery.SetActive (false);
			_spriteBingoJP.SetActive (false);
			_spriteBingoNo1.SetActive (false);
			_sp_HorseJP.SetActive (false);
			_sp_HorseBW.SetActive (false);
			_spriteScratch.SetActive (false);
			_spriteLuckybox.SetActive (false);
	
			// play_area_id 不一樣，就設定不同的 game object.
			if (newsContent.news_play_area_id == 4) {
				_awardsSprite.gameObject.SetActive (true);
				_awardsSprite.spriteName = "ingame_jackpot";
				_nameLabel.transform.localPosition = new Vector3 (-90, -3, -5);
				_awardsBG.SetActive (true);
			} else if(newsContent.news_play_area_id == 6
				|| newsContent.news_play_area_id == 7
				|| newsContent.news_play_area_id == 11
			) {
				// The sprite name is built from the area id, news_param_B read as a game id, and
				// the language file name; area 6 with param_B 12 and language name L gives
				// ingame_6_12_L, so a sprite must exist for each such combination.
				_awardsSprite_other.gameObject.SetActive (true);
				string var_lang_string = GMethod.getLanguageFileNameWithSpecialCase();
				int gameID = (int)newsContent.news_param_B;
				if (GameConfig.DEBUG)
					Debug.LogWarning ("========> 全盤公告, play_area_id = " + newsContent.news_play_area_id + "   gameID = " + gameID);
				_awardsSprite_other.spriteName = string.Format("ingame_{0}_{1}_{2}", newsContent.news_play_area_id, gameID, var_lang_string);
				_awardsSprite_other.MakePixelPerfect ();
			}

			else if (newsContent.news_play_area_id == 10 ||
				newsContent.news_play_area_id == 8 ||
				newsContent.news_play_area_id == 9)	//開獎公告
			{
				// Lottery areas swap to the BackgroundR frame and hide the default name and number
				// labels, then fill their own labels from news_param_str.
				_awardsSprite_lottery.gameObject.SetActive (true);

				_awardsBGR.SetActive (true);

				this.Background.SetActive (false);
				this.BackgroundR.SetActive (true);

				this._nameLabel.gameObject.SetActive (false);
				this._numLabel.gameObject.SetActive (false);

				//倒數公告 (時間參數代號A)
				if(newsContent.news_play_area_id == 10){
					this._numLabel_lottery_cd.gameObject.SetActive (true);
					// Area 10 shows news_param_str whole as the countdown text.
					this._numLabel_lottery_cd.text = newsContent.news_param_str;
					this._winSprite.SetActive (false);
					this._winSprite_lottery_cd.SetActive (true);
				}
				//開獎公告 (玩家名稱參數代號B 獎金參數代號C)
				else if(newsContent.news_play_area_id == 8){
					this._nameLabel_lottery_resault.gameObject.SetActive (true);
					this._numLabel_lottery_resault.gameObject.SetActive (true);
					// Area 8 expects name,amount, and the string must contain a comma for index
					// [1] to exist; "abc,500" shows abc and 500, with the amount left unformatted.
					this._nameLabel_lottery_resault.text = newsContent.news_param_str.Split(new char[]{','})[0];
					this._numLabel_lottery_resault.text = newsContent.news_param_str.Split(new char[]{','})[1];
					this._winSprite.SetActive (false);
					this._winSprite_lottery_resault.SetActive (true);
				}
				//抽獎公告 (玩家名稱參數代號D 獎金參數代號E)
				else if(newsContent.news_play_area_id == 9){
					this._nameLabel_lottery.gameObject.SetActive (true);
					this._numLabel_lottery.gameObject.SetActive (true);
					this._winSprite.SetActive (false);
					this._winSprite_lottery.SetActive (true);
					// Area 9 splits at the first comma and fills both labels only when that comma
					// is past position 0. An empty name such as ",500", or no comma at all, leaves
					// the labels with their previous text.
					int commaIndex = newsContent.news_param_str.IndexOf (",");
					if (commaIndex > 0) {
						this._nameLabel_lottery.text = newsContent.news_param_str.Substring (0, commaIndex);
						this._numLabel_lottery.text = GMethod.conversionCashPoint (newsContent.news_param_str.Substring (commaIndex + 1), 3, ",");
					}
				}
			}
			else if (newsContent.news_play_area_id == 12 || newsContent.news_play_area_id == 13) {
				this._awardsBG.SetActive (true);
				if (newsContent.news_play_area_id == 12) {
					this._spriteBingoJP.SetActive (true);
				} else if (newsContent.news_play_area_id == 13) {
					this._spriteBingoNo1.SetActive (true);
				}
			}
			else if (newsContent.news_play_area_id == 14 || newsContent.news_play_area_id == 15 || newsContent.news_play_area_id == 16 || newsContent.news_play_area_id == 17) {
				this._spriteScratch.SetActive (true);
			} else if (newsContent.news_play_area_id == 18 || newsContent.news_play_area_id == 19) {
				this._awardsBG.SetActive (true);
				if (newsContent.news_play_area_id == 18) {
					this._sp_HorseJP.SetActive (true);
				} else if (newsContent.news_play_area_id == 19) {
					this._sp_HorseBW.SetActive (true);
				}
			} else if (newsContent.news_play_area_id == 20) {
				this._spriteLuckybox.SetActive (true);
			}else {
				this._awardsSprite.gameObject.SetActive (true);
				if (newsContent.news_play_area_id != 5) {
					this._awardsSprite.spriteName = "ingame_bigwin";
				} else {
					this._awardsSprite.spriteName = "ingame_megawin";
				}
				if (GameConfig.DEBUG)
					Debug.LogWarning ("-----------------------------=> win公告");
			}

			// Area 4 already placed the name label in its own branch; for every other area its x
			// depends on the scene, -100 in slot_main and -114 elsewhere.
			if (newsContent.news_play_area_id != 4) {
				if (this._sceneName == "slot_main") {
					this._nameLabel.transform.localPosition = new Vector3 (-100, -3, -5);
				} else {
					this._nameLabel.transform.localPosition = new Vector3 (-114, -3, -5);
				}
			}

			this._awardsSprite.MakePixelPerfect ();

			// The generic name,amount pair is parsed for every area here, lottery areas included,
			// although their default labels are hidden. "abc,1200" sets name abc and passes 1200
			// through conversionCashPoint; ",1200" shows Mystery man; a string with fewer than two
			// parts leaves both labels unchanged.
			string[] nameNum = newsContent.news_param_str.Split (new char[]{','});
			if (nameNum.Length >= 2) {
				this._nameLabel.text = nameNum [0];
				if (this._nameLabel.text.Equals (string.Empty)) {
					this._nameLabel.text = "Mystery man";
				}
				this._numLabel.text = GMethod.conversionCashPoint (nameNum [1], 3, ",");
			}

			// The panel is activated, the item recorded, and FrameIn then resets ShowFrame and
			// sets FADE_IN.
			this.V_postVisible (true);
			this._newsContent = newsContent;
			this.FrameIn ();
			return true;
		} else {
			// 關機倒數公告與現行訊息邏輯不同。
			if (GameConfig.DEBUG)
				Debug.Log ("即將關機公告");
			// The shutdown text joins string ids 2326 and 2327 with " , ". If either is empty, the
			// layout and text are left as they were, but the item is still recorded and shown.
			// This branch skips the default reset, so ImmediateAnnouncementMode(true) is what
			// hides the regular widgets.
			string str1 = cs_xml_data.getInstance.getStr (2326);
			string str2 = cs_xml_data.getInstance.getStr (2327);
			string str = str1 + " , " + str2;
			if (string.IsNullOrEmpty (str1) || string.IsNullOrEmpty (str2)) {
				Debug.LogError ("未知的string id " );
			} else {
				this.ImmediateAnnouncementMode (true);
				this._nameLabel.text = str;
			}
			this._newsContent = newsContent;
			this.V_postVisible (true);
			this.FrameIn ();
			return true;
		}
	}

	/// <summary>
	/// true switches to the shutdown layout: the button's BoxCollider is disabled so the banner
	/// takes no clicks, the award and number widgets are hidden, and the name label is widened to
	/// 800. false re-enables them and narrows the label to 280. Both put the label at (0, -3, -5),
	/// so TryShowWnd repositions it afterwards.
	/// </summary>
	private void ImmediateAnnouncementMode(bool bol){
		if (bol) {
			this._button.GetComponent<BoxCollider> ().enabled = false;
			this._awardsSprite.gameObject.SetActive (false);
			this._awardsSprite_other.gameObject.SetActive (false);
			this._awardsBG.SetActive (false);
			this._winSprite.SetActive (false);
			this._numLabel.gameObject.SetActive (false);
			this._nameLabel.transform.localPosition = new Vector3 (0, -3, -5);
			this._nameLabel.width = 800;
		} else {
			this._button.GetComponent<BoxCollider> ().enabled = true;
			this._awardsSprite.gameObject.SetActive (true);
			this._awardsSprite_other.gameObject.SetActive (true);
			this._awardsBG.SetActive (true);
			this._winSprite.SetActive (true);
			this._numLabel.gameObject.SetActive (true);
			this._nameLabel.transform.localPosition = new Vector3 (0, -3, -5);
			this._nameLabel.width = 280;
		}
		this._isImmediateMode = bol;
	}

	private void FrameIn() {
		for (int index = 0; index < this._tweenAlpha.Length; index++) {
			this._tweenAlpha [index].PlayForward ();
		}
		_showFrame = 0;
		_state = FADE_IN;
	}

	/// <summary>
	/// Plays the tweens in reverse and marks FADE_OUT without deactivating the panel; the panel is
	/// hidden by ShowNextNews when the buffer is empty.
	/// </summary>
	public void FrameOut() {
		for (int index = 0; index < this._tweenAlpha.Length; index++) {
			this._tweenAlpha [index].PlayReverse ();
		}
		_showFrame = 0;
		_state = FADE_OUT;
	}

	/// <summary>
	/// Shows the buffered item, if there is one; with an empty buffer it only hides the panel and
	/// leaves _state as it was.
	/// </summary>
	public void ShowNextNews() {
		if (_newsBuffer.Count > 0) {
			cs_news_content newsContent = null;
			// 是否只接即將關機公告。
			if ( _isIgnoreNews ) {
				if (_newsContent != null) {
					_newsContent = null;
					V_postVisible (false);
				}
				newsContent = _newsBuffer.Peek ();
				if (newsContent != null) {
					if (!ImportantNewsCheck (newsContent)) {
						return;
					}
				} else {
					_state = NO_SHOW;
					return;
				}
			}
			
			newsContent = _newsBuffer.Dequeue ();
			if (newsContent == null) {
				_state = NO_SHOW;
				return;
			}
			// After an area 6 or 7 item, a following area 2, 3 or 5 item is discarded, since it is
			// already dequeued, and the state becomes NO_SHOW.
			if (this._newsContent != null && (this._newsContent.news_play_area_id == 6 || this._newsContent.news_play_area_id == 7)) {
				if (newsContent.news_play_area_id == 5 || newsContent.news_play_area_id == 2 || newsContent.news_play_area_id == 3) {
					_state = NO_SHOW;
					return;
				}
			}
			// Clearing the current item makes TryShowWnd adopt the new one without the
			// CanAllAreaWinOverride check.
			this._newsContent = null;
			this.TryShowWnd (newsContent);
		} else {
			V_postVisible (false);
		}
	}

	/* 判斷所有地區出現的不同公告，是否能覆蓋，回傳 true，表示新公告能覆蓋舊公告。
	*  1. 即將關機公告，隨時都能覆蓋所有公告。  
	*/
	private bool CanAllAreaWinOverride(cs_news_content newNewsContent, cs_news_content orgNewsContent) {
		// This returns false when the new item's game id differs from the original's game id.
		if (newNewsContent.news_game_id != orgNewsContent.news_game_id) {
			return false;
		}
		// The game-id check runs first, so it applies to area 1 items as well. After it, a new
		// area 8 or 9 wins outright; then the current area selects an allow list; finally a new
		// area 1, 11 or 20 wins against anything left. Example: current 2 with new 12 is in no
		// list and is not 1, 11 or 20, so the result is false; current 4 with new 2 is also false,
		// because area 4 has no list.
		uint newPlayAreaId = newNewsContent.news_play_area_id;
		uint orgPlayAreaId = orgNewsContent.news_play_area_id;
		if (newPlayAreaId == 8 || newPlayAreaId == 9) {
			return true;
		}
		if(orgPlayAreaId == 2 || orgPlayAreaId == 3 || orgPlayAreaId == 5) { // 當前為megawin或者bigwin或者winEntry，會蓋掉舊的公告
			if(newPlayAreaId == 4 || newPlayAreaId == 2 || newPlayAreaId == 3 || 
				newPlayAreaId == 7 || newPlayAreaId == 6 || newPlayAreaId == 5 || 
				newPlayAreaId == 10 || newPlayAreaId == 14 || newPlayAreaId == 20) { // 當前為jackpot或者freeGame或者megawin或者bigwin或者開獎或者全出鏡或者winEntry。
				return true;
			}
		} else if(orgPlayAreaId == 10) { // 當前為開獎公告
			if(newPlayAreaId == 4 || newPlayAreaId == 7 || newPlayAreaId == 6 || newPlayAreaId == 5 || newPlayAreaId == 14 || newPlayAreaId == 20) { // 當前為jackpot或者freeGame或者megawin或者bigwin或者開獎或者全出鏡或者winEntry。
				return true;
			}
		} else if(orgPlayAreaId == 7 || orgPlayAreaId == 6 || orgPlayAreaId == 20) { // jackpot與全出鏡，只能被jackpot與全出鏡覆蓋
			if(newPlayAreaId == 4 || newPlayAreaId == 7 || newPlayAreaId == 6 || newPlayAreaId == 14) {
				return true;
			}
		}

		if (newPlayAreaId == 1) {									//即將關機公告，隨時都能覆蓋所有公告
			return true;
		}

		if (newPlayAreaId == 11 || newPlayAreaId == 20) {		//公司獎勵池 & luckyBox
			return true;
		}

		return false;
	}

	/// <summary>
	/// Moves and scales the whole panel for a layout name, keeping its z; a name with no branch
	/// leaves it unchanged. Only the two pachislot modes set UIPanel alpha, to 0.6, and no other
	/// mode sets it back.
	/// </summary>
	public void InGmaeTo(string mode){
		if (mode == "bonusGame") {
			this._panelGameObj.transform.localPosition = new Vector3(0,-1000,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "slot"){
			this._panelGameObj.transform.localPosition = new Vector3(0,0,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "fullSlot"){
			this._panelGameObj.transform.localPosition = new Vector3(160,-110,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "paylineMag"){
			this._panelGameObj.transform.localPosition = new Vector3(5,30,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = new Vector3(1.0f,0.8f,1.0f);
		} else if(mode == "fullPaylineMag"){
			this._panelGameObj.transform.localPosition = new Vector3(160,-30,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "mario"){
			this._panelGameObj.transform.localPosition = new Vector3(-12,153,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = new Vector3(0.89f,0.89f,1.0f);
		} else if(mode == "mario2"){
			this._panelGameObj.transform.localPosition = new Vector3(-15,153,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = new Vector3(0.89f,0.89f,1.0f);
		} else if(mode == "fullMario"){
			this._panelGameObj.transform.localPosition = new Vector3(184,117.1f,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = new Vector3(1.1f,1.1f,1.0f);
		} else if(mode == "ninesquare"){
			this._panelGameObj.transform.localPosition = new Vector3(0,470,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "fullNinesquare"){
			this._panelGameObj.transform.localPosition = new Vector3(160,470,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "VPK"){
			this._panelGameObj.transform.localPosition = new Vector3(0,-25,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "fullVPK"){
			this._panelGameObj.transform.localPosition = new Vector3(160,-110,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		} else if(mode == "pachislot"){
			this._panelGameObj.transform.localPosition = new Vector3(0,470,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
			this._panelGameObj.transform.GetComponent<UIPanel> ().alpha = 0.6f;
		} else if(mode == "fullPachislot"){
			this._panelGameObj.transform.localPosition = new Vector3(160,470,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
			this._panelGameObj.transform.GetComponent<UIPanel> ().alpha = 0.6f;
		} else if(mode == "scratch"){
			this._panelGameObj.transform.localPosition = new Vector3(160,440,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = new Vector3(1.0f,0.8f,1.0f);
		} else if(mode == "tournamentScratch"){
			this._panelGameObj.transform.localPosition = new Vector3(-37,440,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = new Vector3(1.0f,0.8f,1.0f);
		} else if (mode == "diamond_classic"){
			this._panelGameObj.transform.localPosition = new Vector3(-37,50,this._panelGameObj.transform.localPosition.z);
			this._panelGameObj.transform.localScale = Vector3.one;
		}
	}
}

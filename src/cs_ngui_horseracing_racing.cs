/// <summary>
/// Runs the in-race panel. It builds a bottom bar with one cloned entry for each nonzero bet in
/// GambleData, then updates rank digits, final-rank banners, jackpot numbers and a double-odds
/// banner as the race goes on. V_Create binds widget references, fills the lottery sprites and
/// calls initPanel; initPanel replaces the bet collections and calls bottomCtrl to populate the
/// bar. The InitPanel coroutine first destroys the previous race's clones and then does the same
/// reset. The Bets dictionary is shared by bar building, paging and the highlight check after each
/// ranking update, and ShowRankCount and FinalRankStringNum carry state across FinalRankPrint calls
/// until the next reset.
/// </summary>
public class cs_ngui_horseracing_racing : cs_ngui_base
{
	private UnityEngine.GameObject _countDownGroup;

	private BroadcastManager _broadcastManager;

	/// <summary>
	/// Rank digit sprites: slot i shows the horse read from _horseRank[i + 1].
	/// </summary>
	private UISprite[] _RankingNum;

	/// <summary>
	/// Bar entries whose highlight child is currently on; BoxOfBottomBetsCheck empties and refills
	/// this list on each ranking update.
	/// </summary>
	private System.Collections.Generic.List<UnityEngine.GameObject> BrightBets;

	/// <summary>
	/// Bar entries keyed by the horse number string for first-win bets or by CombineKey(i, j) for
	/// second-win bets. Its Count sets the divider count and MaxPage, and Add throws on a repeated
	/// key, so the dictionary must be replaced before the bar is rebuilt.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, UnityEngine.GameObject> Bets;

	private UnityEngine.GameObject _firstWin;

	private UnityEngine.GameObject _secondWin;

	private UIGrid _bottomBarGrid;

	/// <summary>
	/// Advanced by dis for each entry added and moved back by dis for each entry destroyed, so it
	/// tracks the end of the bar.
	/// </summary>
	private UnityEngine.Transform _enderPos;

	private UnityEngine.GameObject _btnRight;

	private UnityEngine.GameObject _btnLeft;

	private UnityEngine.Transform _movingThing;

	private UIGrid _bottomDividerGrid;

	/// <summary>
	/// Width of one bar entry, reset to 90 on x; paging moves the bar by ten of these.
	/// </summary>
	public UnityEngine.Vector3 dis;

	private int BottomPages;

	/// <summary>
	/// Index of the next final-rank banner slot to fill.
	/// </summary>
	private int ShowRankCount;

	/// <summary>
	/// Ordinal (1 to 6) for the next banner's rank text; it lags ShowRankCount when DoubleLine
	/// fills two banners under rank 1.
	/// </summary>
	private int FinalRankStringNum;

	/// <summary>
	/// Highest page index, computed as Bets.Count / 10 with integer division; for example, 10
	/// entries give MaxPage 1, so pages 0 and 1.
	/// </summary>
	private int MaxPage;

	private UnityEngine.GameObject[] _finalRankBanner;

	private UISprite _replaySprite;

	private cs_scroll_value _label_jp;

	private UISprite[] _sp_JPnumber;

	private UISprite[] _sp_Ticketnumber;

	private UISprite _sp_doubleOdds;

	private UISprite[] _sp_F_No;

	/// <summary>
	/// Numbers stored by saveJPSerialno and read later by showBell.
	/// </summary>
	private int[] _jp_no;

	private bool _isForeground;

	public cs_ngui_horseracing_racing() : 
			base(false, false, null)
	{
		// Six slots match the loops over horse numbers 1 to 6 used throughout.
		this._RankingNum = new UISprite[6];
		this._finalRankBanner = new UnityEngine.GameObject[6];
		this._sp_JPnumber = new UISprite[6];
		this._sp_Ticketnumber = new UISprite[6];
		this._sp_F_No = new UISprite[6];
		this._jp_no = new int[6];
		this._isForeground = true;
		this._prefabName = "inGameHorseRacing/panel_racing";
		this._pixelPerfect = false;
		// Registering as an observer is what routes notifications into V_OnNguiBridge.
		this.
		attachObesrvCb(PlayInfoObs.Instance);
		this.
		attachObesrvCb(GameStateObs.Instance);
	}

	private void DebugLog(string fmt, params object[] args)
	{
		if (!GameConfig.DEBUG)
		{
			return;
		}
		UnityEngine.Debug.
		Log(string.
		Format(fmt, args));
	}

	/// <summary>
	/// Run as a coroutine between races: it waits one frame, destroys every clone in the current
	/// Bets and moves _enderPos back one step per clone, then resets state like initPanel and
	/// rebuilds the bar. It does not reassign the double-odds sprite name.
	/// </summary>
	public System.Collections.IEnumerator InitPanel()
	{
		yield return null;
		foreach (UnityEngine.GameObject bet in this.Bets.Values)
		{
			// Unity defers Destroy to the end of the frame, so detaching first takes the clone out
			// of the grid before bottomCtrl adds new entries.
			bet.transform.parent = null;
			UnityEngine.Object.Destroy(bet);
			// Uses the current dis before it is reset below, which undoes the advance made when
			// each entry was added.
			this._enderPos.localPosition -= this.dis;
		}
		// Scrolls the bar back to page 0.
		this._movingThing.localPosition = UnityEngine.Vector3.zero;
		this.BrightBets = new System.Collections.Generic.List<UnityEngine.GameObject>();
		this.Bets = new System.Collections.Generic.Dictionary<string, UnityEngine.GameObject>();
		this.dis = new UnityEngine.Vector3(90f, 0f, 0f);
		this.BottomPages = 0;
		this._replaySprite.gameObject.SetActive(false);
		// Zero scale keeps the banner invisible until showDoubleOddsBanner enlarges it.
		this._sp_doubleOdds.
		transform.
		localScale = UnityEngine.Vector3.
		zero;
		this.ShowRankCount = 0;
		this.FinalRankStringNum = 1;
		for (int i = 0; i < 6; i++)
		{
			this._RankingNum[i].
			spriteName = "noSprite";
			this._finalRankBanner[i].
			SetActive(false);
		}
		// Must follow the replacement of Bets, because bottomCtrl adds to it.
		this.bottomCtrl();
	}

	private void initPanel()
	{
		this.BrightBets = new System.Collections.Generic.List<UnityEngine.GameObject>();
		this.Bets = new System.Collections.Generic.Dictionary<string, UnityEngine.GameObject>();
		this.dis = new UnityEngine.Vector3(90f, 0f, 0f);
		this.BottomPages = 0;
		this._replaySprite.gameObject.SetActive(false);
		// The two matching language values select the _tw banner sprite; every other language
		// selects _us.
		if (Localization.language.Equals("Chinese") || Localization.language.Equals("Simplified"))
		{
			this._sp_doubleOdds.
			spriteName = "hourse_payout_double_tw";
		}
		else
		{
			this._sp_doubleOdds.
			spriteName = "hourse_payout_double_us";
		}
		this._sp_doubleOdds.
		transform.
		localScale = UnityEngine.Vector3.
		zero;
		this.ShowRankCount = 0;
		this.FinalRankStringNum = 1;
		for (int i = 0; i < 6; i++)
		{
			this._RankingNum[i].
			spriteName = "noSprite";
			this._finalRankBanner[i].
			SetActive(false);
		}
		this.bottomCtrl();
	}

	/// <summary>
	/// Binds every widget by prefab path, then calls initNumberData and initPanel; both rely on the
	/// arrays filled here, so the binding must come first.
	/// </summary>
	protected override void V_Create()
	{
		this._countDownGroup = this.
		bindGameObject("Group_Center");
		this._countDownGroup.
		SetActive(false);
		for (int i = 0; i < 6; i++)
		{
			this._RankingNum[i] = this.
			bindGameObject("Group_TopRight/Group_Ranking/Group_Number/Sprite_Num" + (i + 1)).
			GetComponent<UISprite>();
		}
		// Looked up by scene object name; every ranking read in this panel goes through this
		// BroadcastManager.
		this._broadcastManager = UnityEngine.GameObject.
		Find("ScriptCtrlMain").
		GetComponent<BroadcastManager>();
		this._firstWin = this.
		bindGameObject("Group_FirstWinBets");
		this._secondWin = this.
		bindGameObject("Group_SecondWinBets");
		this._bottomBarGrid = this.
		bindGameObject("Group_BottomBar/ScrollView/Group_MovingParent/Grid_Bets").
		GetComponent<UIGrid>();
		this._enderPos = this.
		bindGameObject("Group_BottomBar/ScrollView/Group_MovingParent/Empty_EndPos").
		GetComponent<UnityEngine.Transform>();
		this._bottomDividerGrid = this.
		bindGameObject("Group_BottomBar/ScrollView/Group_MovingParent/Grid_Divider").
		GetComponent<UIGrid>();
		this._btnLeft = this.
		bindGameObject("Group_BottomBar/Btn_Left");
		this._btnRight = this.
		bindGameObject("Group_BottomBar/Btn_Right");
		UIEventListener.
		Get(this._btnRight).
		onClick = new UIEventListener.
		VoidDelegate(this.
		OnBottomBtnRightClick);
		UIEventListener.
		Get(this._btnLeft).
		onClick = new UIEventListener.
		VoidDelegate(this.
		OnBottomBtnLeftClick);
		this._movingThing = this.
		bindGameObject("Group_BottomBar/ScrollView/Group_MovingParent").
		GetComponent<UnityEngine.Transform>();
		this._replaySprite = this.
		bindGameObject("Sprite_T_Replay").
		GetComponent<UISprite>();
		for (int i = 1; i <= 6; i++)
		{
			this._finalRankBanner[i - 1] = this.
			bindGameObject("Group_FinalRank/Group_Rank" + i);
		}
		this._label_jp = this.
		bindGameObject("Group_LotteryMoney/Label_Money").
		GetComponent<cs_scroll_value>();
		for (int j = 0; j < this._sp_JPnumber.Length; j++)
		{
			this._sp_JPnumber[j] = this.
			bindSprite("Group_TopRight2/Group_JP/Group_Number/Group_BG/Sprite_No" + (j + 1));
			this._sp_Ticketnumber[j] = this.
			bindSprite("Group_TopRight2/Group_Ticket/Group_Number/Group_BG/Sprite_No" + (j + 1));
		}
		this._sp_doubleOdds = this.
		bindSprite("Sprite_T_Banner");
		// These sprites stay hidden until showBell reveals them one at a time.
		for (int k = 0; k < this._sp_F_No.Length; k++)
		{
			this._sp_F_No[k] = this.
			bindSprite("Group_TopRight2/Group_JP/Group_Number/Group_BG/Sprite_F_No" + (k + 1));
			this._sp_F_No[k].
			gameObject.
			SetActive(false);
		}
		this.
		initNumberData();
		this.
		initPanel();
	}

	/// <summary>
	/// Accepts every window event without acting on it.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
	{
		// Only PLAYER_INFO notifications of kind 1003 are handled. args[0] must be a boxed double,
		// because unboxing any other type throws InvalidCastException.
		if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
		{
			if (notify_kind == 1003)
			{
				this.
				setJPNum((double)args[0]);
			}
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		this._panelGameObj.
		SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	/// <summary>
	/// Each lottery list must hold at most six entries, the size of the sprite arrays; a shorter
	/// list leaves the remaining sprites unchanged.
	/// </summary>
	private void initNumberData()
	{
		int count = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.lotteryNumber.Count;
		for (int i = 0; i < count; i++)
		{
			this._sp_JPnumber[i].
			spriteName = "hourse_number_" + Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.lotteryNumber[i];
		}
		int count2 = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.myLotteryNumber.Count;
		for (int j = 0; j < count2; j++)
		{
			this._sp_Ticketnumber[j].
			spriteName = "hourse_number_" + Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.myLotteryNumber[j];
		}
	}

	/// <summary>
	/// Must be started with StartCoroutine; it shows the countdown group for ten seconds and then
	/// hides it.
	/// </summary>
	public System.Collections.IEnumerator CountDownOnStartCtrl()
	{
		this._countDownGroup.
		SetActive(true);
		yield return new UnityEngine.WaitForSeconds(10f);
		this._countDownGroup.
		SetActive(false);
	}

	/// <summary>
	/// Reads ranks 1 to 6 (index 0 is not read here); for example, _horseRank[1] = 4 sets the first
	/// slot to "hourse_number_4". It then updates the bar highlights.
	/// </summary>
	public void RankingPrint()
	{
		for (int i = 0; i < 6; i++)
		{
			int rank = i + 1;
			this._RankingNum[i].
			spriteName = string.Format("hourse_number_{0}", new object[]
			{
				this._broadcastManager._horseRank[rank]
			});
		}
		this.BoxOfBottomBetsCheck();
	}

	public void setJPNum(double num)
	{
		this._label_jp.
		PlayScrollValue(num);
	}

	/// <summary>
	/// item matches a first-win key (the winner's number) and item2 matches a second-win key built
	/// from the first two places. Any earlier highlights are cleared first, so at most these two
	/// entries stay lit.
	/// </summary>
	private void BoxOfBottomBetsCheck()
	{
		string item = this._broadcastManager._horseRank[1].ToString();
		string item2 = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.CombineKey(this._broadcastManager._horseRank[1], this._broadcastManager._horseRank[2]);
		while (this.
		BrightBets.
		Count > 0)
		{
			this.BrightBets[0].
			transform.
			GetChild(0).
			gameObject.
			SetActive(false);
			this.
			BrightBets.
			RemoveAt(0);
		}
		if (this.
		Bets.
		ContainsKey(item))
		{
			this.Bets[item].
			transform.
			GetChild(0).
			gameObject.
			SetActive(true);
			this.
			BrightBets.
			Add(this.
			Bets[item]);
		}
		if (this.
		Bets.
		ContainsKey(item2))
		{
			this.Bets[item2].
			transform.
			GetChild(0).
			gameObject.
			SetActive(true);
			this.
			BrightBets.
			Add(this.
			Bets[item2]);
		}
	}

	/// <summary>
	/// Fills Bets from both bet kinds, then derives dividers and pages. For example, 3 entries give
	/// 2 dividers and MaxPage 0; an empty bar gives -1 dividers, which hides them all.
	/// </summary>
	public void bottomCtrl()
	{
		this.
		CheckFirstWinBets();
		this.
		CheckSecondWinBets();
		this._bottomBarGrid.
		enabled = true;
		int dividerSum = this.
		Bets.
		Count - 1;
		this.MaxPage = this.
		Bets.
		Count / 10;
		this.
		ShowBottomDivider(dividerSum);
	}

	/// <summary>
	/// Clones the first-win template for each horse from 1 to 6 that has a nonzero bet. Child 1
	/// shows the horse number and child 0 is the highlight, which starts off.
	/// </summary>
	private void CheckFirstWinBets()
	{
		Game.Gamble.GambleData instance = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance;
		for (int i = 1; i <= 6; i++)
		{
			if (instance.bets[i.ToString()] != 0.0)
			{
				UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(this._firstWin);
				gameObject.
				transform.
				parent = this._bottomBarGrid.
				transform;
				// Changing the parent keeps the world transform, so the local scale is set back to
				// one.
				gameObject.
				transform.
				localScale = UnityEngine.Vector3.
				one;
				gameObject.
				transform.
				GetChild(1).
				GetComponent<UISprite>().
				spriteName = string.Format("hourse_number_{0}", new object[]
				{
					i
				});
				gameObject.
				transform.
				GetChild(0).
				gameObject.
				SetActive(false);
				this.
				Bets.
				Add(i.
				ToString(), gameObject);
				this._enderPos.
				localPosition += this.dis;
			}
		}
	}

	/// <summary>
	/// Visits each unordered pair with i &lt; j (15 pairs: 1-2 through 5-6), cloning the second-win
	/// template when that pair's bet is nonzero. Children 1 and 2 show i and j.
	/// </summary>
	private void CheckSecondWinBets()
	{
		Game.Gamble.GambleData instance = Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance;
		for (int i = 1; i <= 5; i++)
		{
			for (int j = i + 1; j <= 6; j++)
			{
				string key = instance.CombineKey(i, j);
				if (instance.bets[key] != 0.0)
				{
					UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(this._secondWin);
					gameObject.
					transform.
					parent = this._bottomBarGrid.
					transform;
					gameObject.
					transform.
					localScale = UnityEngine.Vector3.
					one;
					gameObject.
					transform.
					GetChild(0).
					gameObject.
					SetActive(false);
					gameObject.
					transform.
					GetChild(1).
					GetComponent<UISprite>().
					spriteName = string.Format("hourse_number_{0}", new object[]
					{
						i
					});
					gameObject.
					transform.
					GetChild(2).
					GetComponent<UISprite>().
					spriteName = string.Format("hourse_number_{0}", new object[]
					{
						j
					});
					this.
					Bets.
					Add(key, gameObject);
					this._enderPos.
					localPosition += this.dis;
				}
			}
		}
	}

	/// <summary>
	/// Shifts the bar left by ten entries (900 on x with dis 90). Past MaxPage it wraps to page 0;
	/// for example, with MaxPage 1 the second click returns to position zero.
	/// </summary>
	private void OnBottomBtnRightClick(UnityEngine.GameObject btn)
	{
		this._movingThing.
		localPosition -= this.dis * 10f;
		this._btnLeft.
		SetActive(true);
		this.BottomPages++;
		if (this.BottomPages > this.MaxPage)
		{
			this.BottomPages = 0;
			this._movingThing.
			localPosition = UnityEngine.Vector3.
			zero;
		}
	}

	/// <summary>
	/// Shifts the bar right by ten entries. Below page 0 it wraps to the last page; with MaxPage 2
	/// that places the bar at -1800 on x.
	/// </summary>
	private void OnBottomBtnLeftClick(UnityEngine.GameObject btn)
	{
		this._movingThing.
		localPosition += this.dis * 10f;
		this._btnRight.
		SetActive(true);
		this.BottomPages--;
		if (this.BottomPages < 0)
		{
			this.BottomPages = this.MaxPage;
			this._movingThing.
			localPosition = -this.dis * 10f * (float)this.BottomPages;
		}
	}

	/// <summary>
	/// Activates the first _dividerSum children and hides the rest; a sum larger than the child
	/// count shows them all.
	/// </summary>
	private void ShowBottomDivider(int _dividerSum)
	{
		for (int i = 0; i < this._bottomDividerGrid.
		transform.
		childCount; i++)
		{
			if (i < _dividerSum)
			{
				this._bottomDividerGrid.
				transform.
				GetChild(i).
				gameObject.
				SetActive(true);
			}
			else
			{
				this._bottomDividerGrid.
				transform.
				GetChild(i).
				gameObject.
				SetActive(false);
			}
		}
	}

	/// <summary>
	/// Blinks the replay sprite _time times, 0.5 s on and 0.5 s off, so _time 3 takes about three
	/// seconds. It then invokes cb_ready, immediately if _time is 0 or less.
	/// </summary>
	public System.Collections.IEnumerator ReplayText(int _time, RacingMgr.ReplayReady cb_ready)
	{
		for (int t = 0; t < _time; t++)
		{
			this._replaySprite.
			gameObject.
			SetActive(true);
			yield return new UnityEngine.WaitForSeconds(0.5f);
			this._replaySprite.
			gameObject.
			SetActive(false);
			yield return new UnityEngine.WaitForSeconds(0.5f);
		}
		cb_ready();
	}

	/// <summary>
	/// Each call fills the banner at slot ShowRankCount with rank text FinalRankStringNum. The
	/// value 7 is shown as given; any other value selects a horse from _horseRank. No more than six
	/// banners may be filled before a reset.
	/// </summary>
	public void FinalRankPrint(int _horseID)
	{
		if (_horseID == 7)
		{
			this.
			FinalRankBannerEdit(_horseID, this.FinalRankStringNum);
			this._finalRankBanner[this.ShowRankCount].
			SetActive(true);
			this.ShowRankCount++;
			this.FinalRankStringNum++;
		}
		else
		{
			int num;
			// GodHorse reads _horseRank from index 0; other types read from index 1.
			if (Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.racingType == Game.Gamble.GambleData.RacingType.GodHorse)
			{
				num = this._broadcastManager._horseRank[this.ShowRankCount];
			}
			else
			{
				num = this._broadcastManager._horseRank[this.ShowRankCount + 1];
			}
			this.
			FinalRankBannerEdit(num, this.FinalRankStringNum);
			this._finalRankBanner[this.ShowRankCount].
			SetActive(true);
			this.ShowRankCount++;
			// DoubleLine on its first call also fills a second banner with _horseRank[2] under the
			// same rank 1. The next call then shows _horseRank[3] as rank 2.
			if (Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.racingType == Game.Gamble.GambleData.RacingType.DoubleLine && this.ShowRankCount == 1)
			{
				num = this._broadcastManager._horseRank[this.ShowRankCount + 1];
				this.
				FinalRankBannerEdit(num, this.FinalRankStringNum);
				this._finalRankBanner[this.ShowRankCount].
				SetActive(true);
				this.ShowRankCount++;
			}
			this.FinalRankStringNum++;
		}
	}

	/// <summary>
	/// Writes into the slot at ShowRankCount, so callers must call it before incrementing
	/// ShowRankCount. A _rank outside 1 to 6 leaves the rank label text null.
	/// </summary>
	private void FinalRankBannerEdit(int _horseID, int _rank)
	{
		string text = null;
		switch (_rank)
		{
		case 1:
			text = GMethod.
			getLocalizeString("42008");
			break;
		case 2:
			text = GMethod.
			getLocalizeString("42009");
			break;
		case 3:
			text = GMethod.
			getLocalizeString("42010");
			break;
		case 4:
			text = GMethod.
			getLocalizeString("42011");
			break;
		case 5:
			text = GMethod.
			getLocalizeString("42012");
			break;
		case 6:
			text = GMethod.
			getLocalizeString("42013");
			break;
		}
		this._finalRankBanner[this.ShowRankCount].
		transform.
		GetChild(0).
		GetComponent<UISprite>().
		spriteName = string.Format("hourse_number_{0}", new object[]
		{
			_horseID
		});
		// Horse IDs 1 to 6 look up a name through horseNumber[_horseID - 1]; the value 7 uses a
		// localized string instead, so it never indexes horseNumber.
		if (_horseID != 7)
		{
			this._finalRankBanner[this.ShowRankCount].
			transform.
			GetChild(1).
			GetComponent<UILabel>().
			text = cs_xml_data.getInstance.GetHorseDataName(Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.horseNumber[_horseID - 1]);
		}
		else
		{
			this._finalRankBanner[this.ShowRankCount].
			transform.
			GetChild(1).
			GetComponent<UILabel>().
			text = GMethod.
			getLocalizeString("42014");
		}
		this._finalRankBanner[this.ShowRankCount].
		transform.
		GetChild(2).
		GetComponent<UILabel>().
		text = text;
	}

	/// <summary>
	/// Hides the JP digit for each entry in _data (at most six) and stores the numbers. The
	/// sequence then reveals all six slots 0.3 s apart, using whatever _jp_no holds for each slot.
	/// AutoKill disposes the sequence when it finishes.
	/// </summary>
	public void saveJPSerialno(System.Collections.Generic.List<int> _data)
	{
		for (int i = 0; i < _data.Count; i++)
		{
			this._sp_JPnumber[i].
			enabled = false;
			this._jp_no[i] = _data[i];
		}
		Holoville.HOTween.Sequence sequence = null;
		sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
		for (int j = 0; j < this._sp_JPnumber.Length; j++)
		{
			sequence.
			AppendCallback(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(this.showBell), new object[]
			{
				j
			});
			sequence.
			AppendInterval(0.3f);
		}
		sequence.
		Play();
	}

	private void showBell(Holoville.HOTween.TweenEvent data)
	{
		// AppendCallback passes its object array through parms, and element 0 is the boxed slot
		// index.
		int num = (int)((object[])data.parms)[0];
		this._sp_F_No[num].
		spriteName = "hourse_number_" + this._jp_no[num];
		this._sp_F_No[num].
		gameObject.
		SetActive(true);
	}

	/// <summary>
	/// Starts the banner at five times its size and shrinks it to normal over one second with a
	/// cubic ease-in; endDoubleOddsBanner then runs on completion.
	/// </summary>
	public void showDoubleOddsBanner()
	{
		this._sp_doubleOdds.
		gameObject.
		transform.
		localScale = new UnityEngine.Vector3(5f, 5f, 1f);
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms();
		tweenParms.
		Prop("localScale", UnityEngine.Vector3.
		one);
		tweenParms.
		Ease(Holoville.HOTween.EaseType.EaseInCubic);
		tweenParms.
		OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(this.endDoubleOddsBanner));
		Holoville.HOTween.HOTween.To(this._sp_doubleOdds.
			transform, 1f, tweenParms);
	}

	/// <summary>
	/// Both tweens start at once: the banner bobs 10 units up and down in 0.05 s yoyo loops, then
	/// after a 3 s delay it shrinks to zero scale, hiding it again.
	/// </summary>
	private void endDoubleOddsBanner()
	{
		UnityEngine.Vector3 localPosition = this._sp_doubleOdds.
		gameObject.
		transform.
		localPosition;
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms();
		Holoville.HOTween.TweenParms tweenParms2 = new Holoville.HOTween.TweenParms();
		tweenParms.
		Prop("localScale", UnityEngine.Vector3.
		zero);
		tweenParms.
		Delay(3f);
		tweenParms2.
		Prop("localPosition", new UnityEngine.Vector3(localPosition.x, localPosition.y + 10f, localPosition.z));
		tweenParms2.
		Loops(5, Holoville.HOTween.LoopType.Yoyo);
		Holoville.HOTween.HOTween.
			To(this._sp_doubleOdds.
			transform, 0.05f, tweenParms);
		Holoville.HOTween.HOTween.
			To(this._sp_doubleOdds.
			transform, 0.05f, tweenParms2);
	}
}

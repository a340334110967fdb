/*
 * Runs the in-game scratch card panel. V_Create binds two parallel widget sets, a normal one and a
 * tournament one. initCard parents the card objects into the chosen set, and setShareUI points
 * every _share field at it, so later methods work on one layout without branching. Card logic
 * lives in the cs_scratch_ctrl component added to the panel; it reports touches and drags back
 * through callbacks wired in setScratchData, which move a coin sprite and spawn particle clones
 * that FixedUpdate prunes. HOTween animates the progress bar, the free-count label and card
 * transitions. initCard must run before reset, setBonusProgress or the animations, because the
 * _share fields are null until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

public class cs_ngui_scratch_ingame : cs_ngui_base
{
	private cs_scratch_ctrl _cs_scratch_mgr;

	private GameObject _panelNormal;

	private UISprite _bonusProgressBar;

	private UILabel _labProgress;

	private GameObject _background;

	private GameObject _scratchAnchor;

	private GameObject _scratchResultNone;

	private GameObject _scratchCoin;

	private GameObject _scratchCoinEffect;

	private UILabel _labFreeNum;

	private UILabel _labFreeNumAnim;

	private GameObject _panelTournament;

	private UISprite _tBonusProgressBar;

	private UILabel _tLabProgress;

	private GameObject _tBackground;

	private GameObject _tScratchAnchor;

	private GameObject _tScratchResultNone;

	private GameObject _tScratchCoin;

	private GameObject _tScratchCoinEffect;

	private UILabel _tLabFreeNum;

	private UILabel _tLabFreeNumAnim;

	private UISprite _tProgressFull;

	/// <summary>
	/// Live particle clones created by createCoinParticalEffect. checkEffectAlive prunes them and
	/// reset destroys them all.
	/// </summary>
	private List<GameObject> _effectList = new List<GameObject>();

	/// <summary>
	/// Buffer of dead effect indices, cleared at the start of each checkEffectAlive pass.
	/// </summary>
	private List<int> _deleteIndexList = new List<int>();

	/// <summary>
	/// Set by cbCallCoinMoveEffect; FixedUpdate turns it into one effect after a 10-call delay.
	/// </summary>
	private bool _isAddEffect;

	private int _checkTime;

	/// <summary>
	/// Home position of the card anchor, restored after every slide animation and by clear.
	/// </summary>
	private Vector3 _startAnchorPos;

	/// <summary>
	/// Cumulation count from the scratch XML that corresponds to a full bonus bar.
	/// </summary>
	private int _maxProgressNum;

	/// <summary>
	/// These _share fields alias whichever layout setShareUI selected.
	/// </summary>
	private GameObject _shareAnchor;

	private GameObject _shareScratchGo;

	private UISprite _shareProgressBar;

	private UILabel _shareLabProgress;

	private UILabel _shareLabFreeNum;

	private UILabel _shareLabFreeNumAnim;

	private GameObject _shareSResultNone;

	private GameObject _shareCoin;

	private GameObject _shareCoinEffect;

	/// <summary>
	/// True for the tournament layout. It also selects the flying-label path and enables the
	/// full-bar flash.
	/// </summary>
	private bool _isBetLayout;

	public cs_ngui_scratch_ingame()
		: base(false, false)
	{
		_prefabName = "inGameScratch/panel_scratch_ingame";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		_panelGameObj.AddComponent<cs_scratch_ctrl>();
		_cs_scratch_mgr = _panelGameObj.GetComponent<cs_scratch_ctrl>();
		string text = "type_normal/";
		_panelNormal = bindGameObject(text);
		_bonusProgressBar = bindGameObject(text + "cumulation/sprite_progress").GetComponent<UISprite>();
		_labProgress = bindLabel(text + "cumulation/lab_percentage");
		_background = bindGameObject(text + "background");
		_scratchAnchor = bindGameObject(text + "scratch_anchor");
		_scratchResultNone = bindGameObject(text + "scratch_anchor/panel/sprite_result_none");
		_scratchCoin = bindGameObject(text + "scratch_anchor/coin_anchor/sprite_coin");
		_scratchCoinEffect = bindGameObject(text + "scratch_anchor/coin_anchor/sprite_coin/partical_effect");
		_labFreeNum = bindLabel(text + "cumulation/lab_free_num");
		_labFreeNumAnim = bindLabel(text + "cumulation/lab_free_num_anim");
		// Thai text gets a different x position for the free-count label.
		if (Localization.language == "Thailand")
		{
			_labFreeNum.transform.localPosition = new Vector3(-170f, 88.9f, 0f);
		}
		else
		{
			_labFreeNum.transform.localPosition = new Vector3(-218.4f, 88.9f, 0f);
		}
		_labFreeNumAnim.gameObject.SetActive(false);
		text = "type_tournament/";
		_panelTournament = bindGameObject(text);
		_tBonusProgressBar = bindGameObject(text + "cumulation/sprite_progress").GetComponent<UISprite>();
		_tLabProgress = bindLabel(text + "cumulation/lab_percentage");
		_tBackground = bindGameObject(text + "background");
		_tScratchAnchor = bindGameObject(text + "scratch_anchor");
		_tScratchResultNone = bindGameObject(text + "scratch_anchor/panel/sprite_result_none");
		_tScratchCoin = bindGameObject(text + "scratch_anchor/coin_anchor/sprite_coin");
		_tScratchCoinEffect = bindGameObject(text + "scratch_anchor/coin_anchor/sprite_coin/partical_effect");
		_tLabFreeNum = bindLabel(text + "cumulation/lab_free_num");
		_tLabFreeNumAnim = bindLabel(text + "cumulation/lab_free_num_anim");
		_tProgressFull = _tBonusProgressBar.transform.Find("sprite_progress_full").gameObject.GetComponent<UISprite>();
		_tLabFreeNumAnim.gameObject.SetActive(false);
		// The full-bar overlay starts fully transparent; progressBarFullAnim fades it in and out.
		_tProgressFull.color = new Color(1f, 1f, 1f, 0f);
		_panelGameObj.SetActive(false);
		_startAnchorPos = new Vector3(-608f, 305f, 0f);
	}

	/// <summary>
	/// Reparents the card background and game objects into the chosen layout at fixed offsets,
	/// selects the shared widgets, then initialises the controller with plate. The free-count label
	/// shows the XML present number, and the cumulation number becomes the bar's denominator. If
	/// that number is zero, the float division in setBonusProgress yields NaN or infinity instead
	/// of throwing.
	/// </summary>
	public void initCard(int scratch_id, GameObject bg, GameObject game, GameObject plate, bool betLayout, bool isTest = false)
	{
		_isBetLayout = betLayout;
		bg.transform.parent = ((!betLayout) ? _background.transform : _tBackground.transform);
		bg.transform.localScale = Vector3.one;
		bg.transform.localPosition = new Vector3(-199f, 20f, 0f);
		game.transform.parent = ((!betLayout) ? _scratchAnchor.transform : _tScratchAnchor.transform);
		game.transform.localScale = Vector3.one;
		game.transform.localPosition = new Vector3(409f, -285f, 0f);
		game.transform.localEulerAngles = Vector3.zero;
		setShareUI(betLayout);
		_cs_scratch_mgr.init(scratch_id, plate, betLayout);
		if (isTest)
		{
			forTestData();
		}
		cs_scratch_data_xml scratchData = cs_xml_data.getInstance.getScratchData(scratch_id);
		_maxProgressNum = scratchData.getCumulationNum;
		_shareLabFreeNum.text = scratchData.getPresentNum.ToString();
	}

	private void setShareUI(bool betLayout)
	{
		if (betLayout)
		{
			_shareAnchor = _tScratchAnchor;
			_shareProgressBar = _tBonusProgressBar;
			_shareLabProgress = _tLabProgress;
			_shareLabFreeNum = _tLabFreeNum;
			_shareLabFreeNumAnim = _tLabFreeNumAnim;
			_shareCoinEffect = _tScratchCoinEffect;
			_shareCoin = _tScratchCoin;
			_shareSResultNone = _tScratchResultNone;
		}
		else
		{
			_shareAnchor = _scratchAnchor;
			_shareProgressBar = _bonusProgressBar;
			_shareLabProgress = _labProgress;
			_shareLabFreeNum = _labFreeNum;
			_shareLabFreeNumAnim = _labFreeNumAnim;
			_shareCoinEffect = _scratchCoinEffect;
			_shareCoin = _scratchCoin;
			_shareSResultNone = _scratchResultNone;
		}
		_panelNormal.SetActive(!betLayout);
		_panelTournament.SetActive(betLayout);
		_shareAnchor.transform.localEulerAngles = Vector3.zero;
		// The card's scratch child is looked up again for each layout and its rotation cleared;
		// clear resets it again after animations.
		_shareScratchGo = _shareAnchor.transform.Find("scratch").gameObject;
		_shareScratchGo.transform.localEulerAngles = Vector3.zero;
		// The coin, its effect template and the no-prize sprite start hidden for the new card.
		_shareCoinEffect.SetActive(false);
		_shareCoin.SetActive(false);
		_shareSResultNone.SetActive(false);
	}

	public void forTestData()
	{
		new scratchInGameData();
	}

	public void reset()
	{
		// HOTween.Kill with no target stops every running HOTween tween, including those on other
		// objects.
		HOTween.Kill();
		clear();
		// Empties the bar through the freeNum 0 branch, which divides 0 by _maxProgressNum.
		setBonusProgress(0, 0);
		_shareCoinEffect.SetActive(false);
		_shareCoin.SetActive(false);
		_shareSResultNone.SetActive(false);
		if (_cs_scratch_mgr != null)
		{
			_cs_scratch_mgr.resetCard();
			_cs_scratch_mgr.destroy();
		}
		// Any clone named background(Clone) under either layout is destroyed after 0.1 s, so both
		// layouts are cleared whichever one was in use.
		if (GMethod.CheckChildInParent("background(Clone)", _background.transform))
		{
			UnityEngine.Object.Destroy(_background.transform.Find("background(Clone)").gameObject, 0.1f);
		}
		if (GMethod.CheckChildInParent("background(Clone)", _tBackground.transform))
		{
			UnityEngine.Object.Destroy(_tBackground.transform.Find("background(Clone)").gameObject, 0.1f);
		}
		// Every tracked effect is destroyed and both lists are emptied.
		for (int i = 0; i < _effectList.Count; i++)
		{
			UnityEngine.Object.Destroy(_effectList[i]);
		}
		_deleteIndexList.Clear();
		_effectList.Clear();
	}

	/// <summary>
	/// Each call prunes finished effects. A pending effect request is counted over 10 calls; on the
	/// tenth the scratch sound plays and exactly one coin effect spawns, so requests arriving
	/// during the wait collapse into that one.
	/// </summary>
	public void FixedUpdate()
	{
		if (_effectList.Count > 0)
		{
			checkEffectAlive();
		}
		if (_isAddEffect)
		{
			_checkTime++;
			if (_checkTime >= 10)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("effect_scratch", true);
				_checkTime = 0;
				createCoinParticalEffect();
				_isAddEffect = false;
			}
		}
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		// Every window event is reported as handled, with no other action.
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	public void showInGame(bool isShow)
	{
		_panelGameObj.SetActive(isShow);
	}

	public void updatePirzeContent(double[] prizes)
	{
		_cs_scratch_mgr.updatePirzeContent(prizes);
	}

	/// <summary>
	/// Passes the prizes to the controller. If it then has a scratch base, that base's touch, drag
	/// and effect callbacks are routed to this panel.
	/// </summary>
	public void setScratchData(ScratchBetData data)
	{
		_cs_scratch_mgr.initPrizeAndBase(data.totalPrize, data.scratchPrize);
		if (_cs_scratch_mgr.getScratchBase != null)
		{
			_cs_scratch_mgr.getScratchBase.cb_touchDown = cbOnTouchDown;
			_cs_scratch_mgr.getScratchBase.cb_dragStart = cbOnDragStart;
			_cs_scratch_mgr.getScratchBase.cb_onDrag = cbCallCoinMove;
			_cs_scratch_mgr.getScratchBase.cb_dragEnd = cbOnDragEnd;
			_cs_scratch_mgr.getScratchBase.cb_showEffect = cbCallCoinMoveEffect;
		}
	}

	/// <summary>
	/// A non-zero freeNum means the bar filled: it shows 100%, launches the flying free-count label
	/// (whose completion resets the bar to 0%) and, in the tournament layout, flashes the full
	/// overlay. Otherwise the bar shows curNum over _maxProgressNum; for example, 1 of 4 gives fill
	/// 0.25 and text "25%".
	/// </summary>
	public void setBonusProgress(int curNum, int freeNum)
	{
		if (freeNum != 0)
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_bar_add", true);
			getFreeNumAnim(freeNum);
			_shareLabProgress.text = "100%";
			_shareProgressBar.fillAmount = 1f;
			if (_isBetLayout)
			{
				progressBarFullAnim();
			}
		}
		else
		{
			float num = (float)curNum / (float)_maxProgressNum;
			_shareProgressBar.fillAmount = num;
			_shareLabProgress.text = num * 100f + "%";
		}
	}

	public void setScratchResult(scratchResultData resultData)
	{
		_cs_scratch_mgr.createNewCard(resultData);
	}

	/// <summary>
	/// A total prize of 0 in the shared result data also reveals the no-prize sprite before
	/// auto-scratching stops.
	/// </summary>
	public void callCheckPrize()
	{
		_cs_scratch_mgr.callCheckPrize();
		if (cs_scratch_main.getInstance.getResultData.totalPrize == 0)
		{
			_shareSResultNone.SetActive(true);
		}
		_cs_scratch_mgr.callStopAutoScratchAnim();
	}

	public void callAutoScratchAnim()
	{
		_cs_scratch_mgr.callAutoScratchAnim();
	}

	/// <summary>
	/// Resets the current card before moving on; cbAnimComplete uses this after a card flies out.
	/// </summary>
	public void resetScratch()
	{
		_cs_scratch_mgr.resetCard();
		callNextScratch();
	}

	public void callNextScratch()
	{
		_cs_scratch_mgr.callNextScratch();
	}

	/// <summary>
	/// Snaps the card to its home position, then slides it left to x -1600 in 0.17 s while keeping
	/// y. cbChangeBetAnim then puts it back and requests the next scratch.
	/// </summary>
	public void changeBetAnim()
	{
		_shareCoin.SetActive(false);
		_shareSResultNone.SetActive(false);
		_shareAnchor.transform.localPosition = _startAnchorPos;
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localPosition", new Vector3(-1600f, _shareAnchor.transform.localPosition.y, 0f));
		tweenParms.Ease(EaseType.Linear);
		tweenParms.OnComplete(cbChangeBetAnim);
		HOTween.To(_shareAnchor.transform, 0.17f, tweenParms);
	}

	private void cbChangeBetAnim()
	{
		_shareAnchor.transform.localPosition = _startAnchorPos;
		callNextScratch();
	}

	/// <summary>
	/// Fades the overlay from transparent to white over 4 loops of 0.25 s that alternate direction,
	/// then forces it transparent again on completion.
	/// </summary>
	private void progressBarFullAnim()
	{
		_tProgressFull.color = new Color(1f, 1f, 1f, 0f);
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("color", Color.white);
		tweenParms.Loops(4, LoopType.YoyoInverse);
		tweenParms.Ease(EaseType.Linear);
		tweenParms.OnComplete(cb_setBonusProgress);
		HOTween.To(_tProgressFull, 0.25f, tweenParms);
	}

	private void cb_setBonusProgress()
	{
		_tProgressFull.color = new Color(1f, 1f, 1f, 0f);
	}

	/// <summary>
	/// Three tweens run at once on the flying label: rotation to zero in 0.1 s, scale to 2 in 0.5
	/// s, and a 1 s curved path from its current position through a midpoint to an end point. The
	/// tournament layout uses its own pair of points.
	/// </summary>
	private void getFreeNumAnim(int freeNum)
	{
		_shareLabFreeNumAnim.text = freeNum.ToString();
		_shareLabFreeNumAnim.gameObject.SetActive(true);
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localEulerAngles", Vector3.zero);
		tweenParms.Ease(EaseType.Linear);
		HOTween.To(_shareLabFreeNumAnim.transform, 0.1f, tweenParms);
		TweenParms tweenParms2 = new TweenParms();
		tweenParms2.Prop("localScale", new Vector3(2f, 2f, 2f));
		tweenParms2.Ease(EaseType.EaseInQuad);
		HOTween.To(_shareLabFreeNumAnim.transform, 0.5f, tweenParms2);
		Vector3[] endValueVector3Array = new Vector3[3]
		{
			_shareLabFreeNumAnim.transform.localPosition,
			new Vector3(-450f, 90f, 0f),
			new Vector3(-720f, -330f, 0f)
		};
		if (_isBetLayout)
		{
			endValueVector3Array = new Vector3[3]
			{
				_shareLabFreeNumAnim.transform.localPosition,
				new Vector3(-720f, -45f, 0f),
				new Vector3(-1000f, -355f, 0f)
			};
		}
		TweenParms tweenParms3 = new TweenParms();
		tweenParms3.Prop("localPosition", new PlugVector3Path(endValueVector3Array, PathType.Curved));
		tweenParms3.Ease(EaseType.EaseOutQuad);
		tweenParms3.OnComplete(cbFreeNumAnimComplete);
		HOTween.To(_shareLabFreeNumAnim.transform, 1f, tweenParms3);
	}

	/// <summary>
	/// Returns the flying label, hidden and at scale 1, to the static label's position and rotation
	/// so it is ready for the next run, then empties the bar.
	/// </summary>
	private void cbFreeNumAnimComplete()
	{
		_shareLabFreeNumAnim.gameObject.SetActive(false);
		_shareLabFreeNumAnim.transform.localPosition = _shareLabFreeNum.transform.localPosition;
		_shareLabFreeNumAnim.transform.localEulerAngles = _shareLabFreeNum.transform.localEulerAngles;
		_shareLabFreeNumAnim.transform.localScale = Vector3.one;
		_shareLabProgress.text = "0%";
		_shareProgressBar.fillAmount = 0f;
	}

	/// <summary>
	/// Starts from the home pose. A sequence then tilts the card -30 degrees in 0.1 s and
	/// afterwards moves it to (-1100, -350) in 0.1 s; completion of the move runs cbAnimComplete.
	/// AutoKill disposes of the sequence when it ends.
	/// </summary>
	public void callNextCardAnim()
	{
		_shareCoin.SetActive(false);
		_shareSResultNone.SetActive(false);
		_shareAnchor.transform.localEulerAngles = Vector3.zero;
		_shareAnchor.transform.localPosition = _startAnchorPos;
		TweenParms tweenParms = new TweenParms();
		tweenParms.Prop("localEulerAngles", new Vector3(0f, 0f, -30f));
		tweenParms.Ease(EaseType.EaseInQuad);
		TweenParms tweenParms2 = new TweenParms();
		tweenParms2.Prop("localPosition", new Vector3(-1100f, -350f, 0f));
		tweenParms2.Ease(EaseType.EaseOutQuad);
		tweenParms2.OnComplete(cbAnimComplete);
		Sequence sequence = new Sequence(new SequenceParms().AutoKill());
		sequence.Append(HOTween.To(_shareAnchor.transform, 0.1f, tweenParms));
		sequence.Append(HOTween.To(_shareAnchor.transform, 0.1f, tweenParms2));
		sequence.Play();
	}

	/// <summary>
	/// Order: restore the anchor pose, reset the card and request the next scratch, then tell the
	/// scratch main that the page change has finished.
	/// </summary>
	private void cbAnimComplete()
	{
		clear();
		resetScratch();
		cs_scratch_main.getInstance.callback_scrollpage_finish();
	}

	private void clear()
	{
		if (_shareAnchor != null)
		{
			_shareAnchor.transform.localEulerAngles = Vector3.zero;
			_shareAnchor.transform.localPosition = _startAnchorPos;
		}
		else
		{
			Debug.LogError("scratch cbAnimComplete: _shareAnchor = null ");
		}
		if (_shareScratchGo != null)
		{
			_shareScratchGo.transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// The coin jumps to the touch point and is shown while pressed, hidden on release.
	/// </summary>
	private void cbOnTouchDown(bool isPressed, Vector3 pos)
	{
		_shareCoin.transform.localPosition = pos;
		callCoinActive(isPressed);
	}

	private void cbOnDragStart()
	{
		callCoinActive(true);
	}

	private void cbOnDragEnd()
	{
		callCoinActive(false);
	}

	private void callCoinActive(bool isActive)
	{
		if (!(_shareCoin == null))
		{
			_shareCoin.SetActive(isActive);
		}
	}

	/// <summary>
	/// Indices of dead systems are collected in ascending order and removed from the highest down,
	/// so each removal leaves the lower pending indices valid; for example, dead effects at 1 and 3
	/// remove 3 first, then 1. Remove matches by object, which is the one at that index because
	/// each clone is a distinct object.
	/// </summary>
	private void checkEffectAlive()
	{
		_deleteIndexList.Clear();
		for (int i = 0; i < _effectList.Count; i++)
		{
			if (!_effectList[i].GetComponent<ParticleSystem>().IsAlive())
			{
				_deleteIndexList.Add(i);
			}
		}
		for (int j = _deleteIndexList.Count - 1; j >= 0; j--)
		{
			if (_effectList.Count != 0 && _deleteIndexList[j] >= 0 && _deleteIndexList[j] < _effectList.Count && _effectList.Contains(_effectList[_deleteIndexList[j]]))
			{
				UnityEngine.Object.Destroy(_effectList[_deleteIndexList[j]]);
				_effectList.Remove(_effectList[_deleteIndexList[j]]);
			}
		}
	}

	private void cbCallCoinMove(Vector3 pos)
	{
		if (_shareCoin == null)
		{
			return;
		}
		_shareCoin.transform.localPosition = pos;
	}

	/// <summary>
	/// Only true requests an effect; false leaves any pending request in place.
	/// </summary>
	private void cbCallCoinMoveEffect(bool isShow)
	{
		if (isShow)
		{
			_isAddEffect = true;
		}
	}

	/// <summary>
	/// Clones the hidden effect template under the coin's parent rather than under the coin, so the
	/// burst stays where it spawned as the coin moves. The clone is tracked for pruning.
	/// </summary>
	private void createCoinParticalEffect()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(_shareCoinEffect);
		gameObject.transform.parent = _shareCoin.transform.parent.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = _shareCoin.transform.localPosition;
		gameObject.SetActive(true);
		_effectList.Add(gameObject);
	}
}

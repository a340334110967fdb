/*
 * Basketball VIP show built on the base layers. initShow looks up the main-show sprites, builds
 * two reusable dribble sequences and parks both players, and has to run before any play call.
 * playMainShow places the main anchor at the position chosen by registerVipShow and runs a timed
 * throw, basket, run-away and fade sequence, taking the throw height from _specialIconIndex and
 * the basket animation from _specialIconID. playPlateShow either freezes the special position's
 * clone on its last effect frame or plays the effects of the other clones, and reset parks both
 * players again.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_vipShow_basketball : cs_vipShow_base {

	private GameObject _mainAnchor;

	private GameObject _mainBasket;
	private PackedSprite _mainBasketPS;

	private GameObject _mainBasketForAnim;
	private PackedSprite _mainBasketForAnimPS;

	private GameObject _mainBasketBallPlayer;
	private PackedSprite _mainBasketBallPlayerPS;

	private GameObject _subBasketPlayer;
	private PackedSprite _subBasketPlayerPS;

	/// <summary>
	/// Built once with AutoKill off so playSubShow_before can Restart them on every spin.
	/// </summary>
	private Sequence _seqSubShowFakeNormal;
	private Sequence _seqSubShowFakeFast;
	
	/// <summary>
	/// init
	/// 初始化：先宣告組件，然後在 reset 歸零
	/// </summary>
	public override void initShow()
	{
		if (GameConfig.DEBUG) Debug.LogError("=== init Vip Show ===");


		// -- HOTween Init
		HOTween.Init(true, true, true);


		// -- main
		_mainAnchor				= _mainShowLayer.transform.Find("Anchor").gameObject;
		
		_mainBasket 			= _mainShowLayer.transform.Find("Anchor/basket").gameObject;
		_mainBasketPS 			= _mainBasket.GetComponent<PackedSprite>();

		_mainBasketForAnim 		= _mainShowLayer.transform.Find("Anchor/basketAnim").gameObject;
		_mainBasketForAnimPS 	= _mainBasketForAnim.GetComponent<PackedSprite>();

		_mainBasketBallPlayer 	= _mainShowLayer.transform.Find("Anchor/basketball_player").gameObject;
		_mainBasketBallPlayerPS = _mainBasketBallPlayer.GetComponent<PackedSprite>();

		// resetMain needs the sprites found above, and setSubShow needs the sequences and the sub
		// player, so this order matters.
		resetMain();



		// -- sub
		_seqSubShowFakeNormal = new Sequence(new SequenceParms().AutoKill(false));
		_seqSubShowFakeFast   = new Sequence(new SequenceParms().AutoKill(false));

		_subBasketPlayer 	  = _subShowLayer.transform.Find("basketball_player").gameObject;
		_subBasketPlayerPS    = _subBasketPlayer.GetComponent<PackedSprite>();

		setSubShow();
		resetSub();
	}

	private void resetMain()
	{
		_mainBasket.SetActive(false);
		_mainBasketForAnim.SetActive(false);

		// y -2000 parks the player far below the throw heights -498 to -100.
		_mainBasketBallPlayer.transform.localPosition	= new Vector3 (-485, -2000,0);
		_mainBasketBallPlayerPS.StopAnim();
		_mainBasketBallPlayerPS.Color					= new Color(1,1,1,1);


	}


	private void setSubShow()
	{

		// When a dribble finishes, the sub player's alpha drops to 0; the next run callback sets
		// it back to opaque.
		_subBasketPlayerPS.SetAnimCompleteDelegate(delegate(SpriteBase sb) 
		{
			sb.SetColor(new Color(1,1,1,0));
		});

		// Each sequence only fires its callback and waits 0.1 s; the dribble itself runs on the
		// sprite.
		_seqSubShowFakeNormal.AppendCallback(_callPlayerRunFake);
		_seqSubShowFakeNormal.AppendInterval(0.1f);

		_seqSubShowFakeFast.AppendCallback(_callPlayerRunFakeFast);
		_seqSubShowFakeFast.AppendInterval(0.1f);

	}

	private void resetSub()
	{
		_subBasketPlayerPS.StopAnim();
		_subBasketPlayerPS.Color						= new Color(1,1,1,1);

		_subBasketPlayer.transform.parent 				= _subShowLayer.transform;
		_subBasketPlayer.transform.localPosition		= new Vector3 (-485, -2000,0);
		_subBasketPlayer.SetActive(true);
	}


	/// <summary>
	/// main show
	/// </summary>
	public override void playMainShow()
	{
		_mainShowLayer.SetActive(true);

		// -- 置放主要場景位置
		_mainAnchor.transform.localPosition = this._mainShowPos;
		_mainAnchor.SetActive(true);

		_mainBasket.SetActive(true);
		_mainBasketBallPlayer.transform.localPosition	= new Vector3 (-485, -2000, 0);



		// Timeline: throw at 0 s, basket animation and run-away at 1.1 s, fade at 2.5 s; the 0.3 s
		// fade ends at 2.8 s while the 2.1 s run tween moves the player until 3.2 s.
		Sequence _seq = new Sequence(new SequenceParms().AutoKill(true));
		_seq.AppendCallback(_callPlayerThrowBall);
		_seq.AppendInterval(1.1f);
		_seq.AppendCallback(_callBasketThrowIn);
		_seq.AppendCallback(_callPlayerRunaway);
		_seq.AppendInterval(1.4f);
		_seq.AppendCallback(_callPlayerDisappear);
		_seq.Play();
	}

	public override void playPlateShow(bool isSpecialSymbol = false)
	{
		_plateShowLayer.SetActive(true);
		if (isSpecialSymbol) {
			onSpecialPlateShow();
		} else {
			onOhterPlateShow();
		}
	}

	public override void playSubShow_before(bool isFastspin = false)
	{
		_subShowLayer.SetActive(true);
		if (isFastspin) {
			// Restart replays the prebuilt sequence from its start; fast spins use dribble_02
			// instead of dribble_01.
			_seqSubShowFakeFast.Restart();
		} else {
			_seqSubShowFakeNormal.Restart();
		}
	}

	public override void playSubShow_after(bool isFastspin = false)
	{
		
	}

	public override void reset()
	{
		resetMain();
		resetSub();
	}


	public void _callPlayerRunFake()
	{
		_subBasketPlayer.transform.localPosition = new Vector3 (-485, -300, 0);
		_subBasketPlayerPS.SetColor(new Color(1,1,1,1));
		// loopCycles 0 plays the dribble once, so it completes and the delegate from setSubShow
		// hides the sprite.
		_subBasketPlayerPS.GetAnim("dribble_01").loopCycles = 0;
		_subBasketPlayerPS.PlayAnim("dribble_01");
	}

	public void _callPlayerRunFakeFast()
	{
		_subBasketPlayer.transform.localPosition = new Vector3 (-485, -300, 0);
		_subBasketPlayerPS.SetColor(new Color(1,1,1,1));
		_subBasketPlayerPS.GetAnim("dribble_02").loopCycles = 0;
		_subBasketPlayerPS.PlayAnim("dribble_02");
	}

	public void _callPlayerThrowBall() 
	{
		// Only positions 6, 7 and 8 have a throw, each with its own height and action_01 to
		// action_03; any other index, including -1, leaves the player parked.
		switch (_specialIconIndex) {
			case 6:
				_mainBasketBallPlayer.transform.localPosition = new Vector3 (-485, -498, 0);
				_mainBasketBallPlayerPS.GetAnim("action_01").loopCycles = 0;
				_mainBasketBallPlayerPS.PlayAnim("action_01");
				break;
			case 7:
				_mainBasketBallPlayer.transform.localPosition = new Vector3 (-485, -300, 0);
				_mainBasketBallPlayerPS.GetAnim("action_02").loopCycles = 0;
				_mainBasketBallPlayerPS.PlayAnim("action_02");
				break;

			case 8:
				_mainBasketBallPlayer.transform.localPosition = new Vector3 (-485, -100, 0);
				_mainBasketBallPlayerPS.GetAnim("action_03").loopCycles = 0;
				_mainBasketBallPlayerPS.PlayAnim("action_03");
				break;

			default: break;
		}
	}

	//球進筐
	public void _callBasketThrowIn() 
	{
		_mainBasket.SetActive(false);
		_mainBasketForAnim.SetActive(true);

		string _animId = string.Empty;
		// IDs 8 to 12 map to symbol_6_wild to symbol_10_wild (id minus 2); any other id, including
		// -1, falls back to symbol_6_wild.
		switch (_specialIconID) {
			case 8: _animId = "symbol_6_wild"; break;
			case 9: _animId = "symbol_7_wild"; break;
			case 10: _animId = "symbol_8_wild"; break;
			case 11: _animId = "symbol_9_wild"; break;
			case 12: _animId = "symbol_10_wild"; break;
			default: _animId = "symbol_6_wild"; break;

		}
		 _mainBasketForAnimPS.GetAnim(_animId).loopCycles = 0;
		_mainBasketForAnimPS.PlayAnim(_animId);

		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
	}


	// 球進框框，人物可以休息蕙，跑開的動作
	public void _callPlayerRunaway() 
	{
		// loopCycles -1 keeps the run looping while the tween carries the player to x 580 at its
		// current height.
		_mainBasketBallPlayerPS.GetAnim("run").loopCycles = -1;
		_mainBasketBallPlayerPS.PlayAnim("run");

		TweenParms _parms = new TweenParms();
		_parms.Prop("localPosition", new Vector3(580, _mainBasketBallPlayer.transform.localPosition.y, -5));
		_parms.Ease(EaseType.Linear);
		float _tweenTime = 2.1f;
		HOTween.To(_mainBasketBallPlayer.transform, _tweenTime, _parms);
	}

	// 人物消失
	public void _callPlayerDisappear()
	{
		TweenParms _parms = new TweenParms();
		// Fades the sprite's Color to transparent; resetMain sets it back to opaque white.
		_parms.Prop("Color", new Color(1,1,1,0));
		_parms.Ease(EaseType.Linear);
		float _tweenTime = 0.3f;
		HOTween.To(_mainBasketBallPlayerPS, _tweenTime, _parms);
	}






	private void playSpecialPlate(GameObject symbol_anchor)
	{
		Transform _symbol = symbol_anchor.transform.Find("symbol");
		if (_symbol != null) {
			symbol_anchor.SetActive(true);
			symbol_anchor.transform.localScale = Vector3.one;
			GameObject _symbol2 = _symbol.gameObject;
			PackedSprite _ps	= _symbol2.GetComponent<PackedSprite>();

			_symbol2.SetActive(true);
			UVAnimation _ua = _ps.GetAnim("effect");
			// Jumps to the last frame of effect instead of playing it, so the special position
			// shows its finished state at once.
			_ps.SetFrame("effect", _ua.GetFrameCount()-1);

			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}",2), false);
		}
	}

	private void playOtherPlate(GameObject symbol_anchor)
	{
		Transform _symbol = symbol_anchor.transform.Find("symbol");
		if (_symbol != null) {
			symbol_anchor.SetActive(true);
			symbol_anchor.transform.localScale = Vector3.one;
			GameObject _symbol2 = _symbol.gameObject;
			PackedSprite _ps	= _symbol2.GetComponent <PackedSprite>();

			_symbol2.SetActive(true);
			_ps.PlayAnim("effect");
		}
	}

	private void playPlateWordAnim(GameObject symbol_anchor, bool hasPrizeEffect = true)
	{
		Transform _symbol = symbol_anchor.transform.Find("symbol");
		if (_symbol != null) {
			symbol_anchor.SetActive(true);
			symbol_anchor.transform.localScale = Vector3.one;
			GameObject _symbol2 = _symbol.gameObject;
			PackedSprite _ps	= _symbol2.GetComponent <PackedSprite>();

			_symbol2.SetActive(true);
			_ps.PlayAnim("effect");
		}
	}

	private void onSpecialPlateShow() 
	{
		// If _specialIconIndex is still -1 the name is symbolLoc_-1, no clone matches and nothing
		// is shown.
		string _animLocName = "symbolLoc_" + _specialIconIndex;
		for (int i = 0; i < _plateShowLayer.transform.childCount; i++) {
			GameObject _animObj  = _plateShowLayer.transform.GetChild(i).gameObject;

			if (_animObj.name == _animLocName) {
				playSpecialPlate(_animObj);
			}
		}
	}

	private void onOhterPlateShow() 
	{
		for (int i = 0; i < _plateShowLayer.transform.childCount; i++) {
			GameObject _animObj  = _plateShowLayer.transform.GetChild(i).gameObject;
			// The special position and clones without a word child are skipped.
			string _animLocName = "symbolLoc_" + _specialIconIndex;
			if (_animObj.name != _animLocName) {
				if (_animObj.transform.Find("word") != null)	playOtherPlate(_animObj);
			}

		}

	}

	public override void onPlateShowByIndex(int index)
	{
		// index is the reel position used in the symbolLoc_ names from createSymbolAnimObj.
		string _animLocName = "symbolLoc_" + index;
		for (int i = 0; i < _plateShowLayer.transform.childCount; i++) {
			GameObject _animObj  = _plateShowLayer.transform.GetChild(i).gameObject;

			if (_animObj.name == _animLocName) {
				playPlateWordAnim(_animObj, true);
			}
		}
	}
}

/*
 * Plays a VIP animation with a wolf and a pig, using HOTween sequences and PackedSprite frame
 * animations. initShow must run first because it caches the wolf and pig objects and their
 * sprites, which every play method then uses. Tween callbacks receive their arguments as an
 * object[] in TweenEvent.parms and unpack them by position. The sub shows start a second character
 * from an OnUpdate position check rather than from a fixed delay.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class cs_vipShow_threeLittlePigs : cs_vipShow_base {
	private GameObject _mainWolf;
	private GameObject _subWolf;
	private GameObject _subPig;

	private PackedSprite _subWolfScript;
	private  PackedSprite _subPigScript;

	#region [ Animation Code ]
	/// <summary>
	/// parms holds [GameObject, float x, float duration]; both numbers must be boxed floats (500f,
	/// not 500), because unboxing a boxed int as float throws InvalidCastException. Alpha is reset
	/// to 1 so that the fade in hide can fire again on a replay.
	/// </summary>
	void playAnim_Run(TweenEvent data)
	{
		GameObject _obj = (GameObject)((object[])data.parms)[0];
		_obj.SetActive (true);
		_obj.GetComponent<PackedSprite> ().Color = new Color (1f, 1f, 1f, 1f);
		float _localPosX = (float)((object[])data.parms)[1];
		float _duration = (float)((object[])data.parms)[2];
		
		PackedSprite _obj_script = _obj.GetComponent<PackedSprite> ();

		TweenParms parms = new TweenParms();
		parms.Prop ("localPosition", new Vector3( _localPosX, -280, -30));
		parms.Ease (EaseType.Linear);
		parms.OnUpdate (hide, _obj, _obj_script);

		HOTween.To (_obj.transform, _duration, parms);
	}

	void hide(TweenEvent data)
	{
		GameObject _obj = (GameObject)((object[])data.parms)[0];
		PackedSprite _obj_script = (PackedSprite)((object[])data.parms)[1];
		// hide runs on every update of the move tween. Requiring full alpha starts the 0.2 s fade
		// only once: after the fade has lowered alpha, later updates skip this branch. For the pig
		// going from -800 to 500 in 2.5 s, x reaches 380 after 1180/1300 of the run, about 2.27 s.
		if (_obj_script.Color.a == 1f) {	
			if (_obj.transform.localPosition.x >= 380f) {
				TweenParms parms = new TweenParms ();
				parms.Prop ("Color", new Color (1f, 1f, 1f, 0f));
				parms.Ease (EaseType.Linear);
				HOTween.To (_obj_script, 0.2f, parms);
			}
		}
	}

	void playPackedSpriteAni(TweenEvent data){
		PackedSprite _obj = (PackedSprite)((object[])data.parms)[0];
		int _animID = (int)((object[])data.parms)[1];
		_obj.PlayAnim (_animID);
	}

	void stopPackedSpriteAni(TweenEvent data){
		PackedSprite _obj = (PackedSprite)((object[])data.parms)[0];
		_obj.StopAnim ();
	}

	void playEffectSound(TweenEvent data)
	{
		int _id = (int)((object[])data.parms)[0];
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("vipAnim_{0}", _id), false);
	}

	void destoryAnimObj(TweenEvent data)
	{
		GameObject _obj = (GameObject)((object[])data.parms)[0];
		GameObject.DestroyImmediate (_obj);
	}
	#endregion

	#region [ Main Class Code ]
	public override void initShow()
	{
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== initShow ===");
		}

		// Transform.Find returns null for a missing child, so .gameObject throws
		// NullReferenceException if a layer lacks any of these names.
		_mainWolf = _mainShowLayer.transform.Find ("main_wolf").gameObject;

		_subWolf = _subShowLayer.transform.Find ("sub_wolf").gameObject;
		_subPig = _subShowLayer.transform.Find ("sub_pig").gameObject;

		_subWolfScript = _subWolf.GetComponent<PackedSprite> ();
		_subPigScript = _subPig.GetComponent<PackedSprite> ();
	}

	public override void playMainShow()
	{
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== playMainShow ===");
		}

		// init
		_mainShowLayer.SetActive (true);

		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
		PackedSprite _mainWolf_Script = _mainWolf.GetComponent<PackedSprite> ();

		_mainWolf.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		_mainWolf.transform.localPosition = new Vector3 (-850, -185, -15);

		// Timeline: walk from x -850 to -450 in 1.5 s, stop, pause 0.2 s, switch to animation 1,
		// pause 0.2 s, play sound 2, hold 2 s, then walk to (100, -700) in 1 s, about 4.9 s in
		// all. AutoKill frees the sequence when it completes.
		Sequence _wolfBite = new Sequence (new SequenceParms ().AutoKill (true));
		_wolfBite.AppendCallback (playPackedSpriteAni, _mainWolf_Script, 0);
		_wolfBite.Append (HOTween.To (_mainWolf.transform, 1.5f, new TweenParms ().Prop ("localPosition", new Vector3 (-450, -185, -15)).Ease (EaseType.Linear)));
		_wolfBite.AppendCallback (stopPackedSpriteAni, _mainWolf_Script);
		_wolfBite.AppendInterval (0.2f);

		_wolfBite.AppendCallback (playPackedSpriteAni, _mainWolf_Script, 1);
		_wolfBite.AppendInterval (0.2f);
		_wolfBite.AppendCallback (playEffectSound, 2);
		_wolfBite.AppendInterval (2);
		_wolfBite.AppendCallback (playPackedSpriteAni, _mainWolf_Script, 0);
		_wolfBite.Append (HOTween.To (_mainWolf.transform, 1f, new TweenParms ().Prop ("localPosition", new Vector3 (100, -700, -15)).Ease (EaseType.Linear)));
		_wolfBite.Play ();
	}

	public override void playPlateShow(bool isSpecialSymbol = false)
	{
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== playPlateShow ===");
		}

		_plateShowLayer.SetActive (true);
		// Each plate gets its own sequence: animation 0, then animation 1 after 0.4 s while it
		// slides 300 units right of its current position (the true flag makes the move relative)
		// for 0.6 s, then DestroyImmediate. The loop finishes before any destroy runs, so
		// childCount stays stable while iterating, but later calls find the destroyed plates gone.
		for (int _z = 0; _z < _plateShowLayer.transform.childCount; _z++) {
			GameObject _plate = _plateShowLayer.transform.GetChild (_z).gameObject;
			_plate.SetActive (true);
			PackedSprite _plate_script = _plate.GetComponent<PackedSprite> ();

			Sequence _mainPlateFly = new Sequence (new SequenceParms ().AutoKill (true));
			_mainPlateFly.AppendCallback (playPackedSpriteAni, _plate_script, 0);
			_mainPlateFly.AppendInterval (0.4f);
			_mainPlateFly.AppendCallback (playPackedSpriteAni, _plate_script, 1);
			_mainPlateFly.Append (HOTween.To (_plate.transform, 0.6f, new TweenParms ().Prop ("localPosition", new Vector3 (300, 0, 0), true).Ease (EaseType.Linear)));
			_mainPlateFly.AppendCallback (destoryAnimObj, _plate);
			_mainPlateFly.Play ();
		}
	}

	void initSubShow_before()
	{
		// Killing the tweens on both transforms and both sprites stops any move or fade left from
		// an earlier run, which would otherwise keep overwriting the position or alpha reset
		// below.
		HOTween.Kill (_subPig.transform);
		HOTween.Kill (_subWolf.transform);

		HOTween.Kill (_subPig.GetComponent<PackedSprite> ());
		HOTween.Kill (_subWolf.GetComponent<PackedSprite> ());

		_subPigScript.Color = new Color (1f, 1f, 1f, 1f);
		_subPig.transform.localEulerAngles = Vector3.zero;
		_subPig.transform.localScale = Vector3.one;
		_subPig.transform.localPosition = new Vector3 (-800, -280, -30);

		_subWolfScript.Color = new Color (1, 1, 1, 1f);
		_subWolf.transform.localEulerAngles = Vector3.zero;
		_subWolf.transform.localScale = Vector3.one;
		_subWolf.transform.localPosition = new Vector3 (-1050, -280, -30);
	}

	public override void playSubShow_before(bool isFastspin = false)
	{
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== playSubShow_before ===");
		}

		_subShowLayer.SetActive (true);
		float _speed_ratio = isFastspin ? 0.4f : 1f;

		this.initSubShow_before ();
		Sequence _mainPigFly = new Sequence (new SequenceParms ().AutoKill (true));

		// The pig starts 250 units ahead of the wolf and gets 0.5 s less, so both travel at
		// roughly 517 to 520 units per second and the wolf trails the pig to x 500. Fast spin
		// scales both durations by 0.4, giving 1 s and 1.2 s.
		_mainPigFly.AppendCallback (playAnim_Run, _subPig, 500f, 2.5f * _speed_ratio);
		_mainPigFly.Play();

		Sequence _subWolfFly = new Sequence(new SequenceParms().AutoKill(true));
		_subWolfFly.AppendCallback(playAnim_Run, _subWolf, 500f,  3f * _speed_ratio);
		_subWolfFly.Play();
	}
		
	void initSubShow_after()
	{
		HOTween.Kill (_subPig.transform);
		HOTween.Kill (_subWolf.transform);

		HOTween.Kill (_subPig.GetComponent<PackedSprite> ());
		HOTween.Kill (_subWolf.GetComponent<PackedSprite> ());

		_subPigScript.Color = new Color (1f, 1f, 1f, 1f);
		// Rotating 180 degrees about Y mirrors both sprites for the return run. The wolf starts at
		// alpha 0 because callWolf treats that alpha as its not-yet-started flag.
		_subPig.transform.localEulerAngles = new Vector3 (0, 180, 0);
		_subPig.transform.localScale = Vector3.one;
		_subPig.transform.localPosition = new Vector3 (500, -280, -30);

		_subWolfScript.Color = new Color (1, 1, 1, 0f);
		_subWolf.transform.localEulerAngles = new Vector3 (0, 180, 0);
		_subWolf.transform.localScale = Vector3.one;
		_subWolf.transform.localPosition = new Vector3 (500, -280, -30);
	}

	public override void playSubShow_after(bool isFastspin = false)
	{	
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== playSubShow_after ===");
		}

		_subShowLayer.SetActive (true);
		float _speed_ratio = isFastspin ? 0.4f : 1f;

		this.initSubShow_after ();
		float _duration = 3f * _speed_ratio;
		TweenParms parms = new TweenParms();
		parms.Prop ("localPosition", new Vector3(-800, -280, -30));
		parms.Ease (EaseType.Linear);
		parms.OnUpdate (callWolf, _subPig, _duration);

		HOTween.To (_subPig.transform, _duration, parms);
	}
		
	/// <summary>
	/// parms holds [GameObject pig, float duration]. Once the pig is at or left of x 250, the wolf
	/// is shown and sent to -800 with the pig's full duration. The wolf therefore arrives later by
	/// the time the pig needed to cover 250 of its 1300 units, about 0.58 s at normal speed.
	/// Setting alpha to 1 makes later updates skip the start.
	/// </summary>
	void callWolf(TweenEvent data)
	{
		GameObject _obj = (GameObject)((object[])data.parms)[0];			
		float _duration = (float)((object[])data.parms)[1];

		if (_obj.transform.localPosition.x <= 250f) {
			if (_subWolfScript.Color.a == 0f) {
				_subWolfScript.Color = new Color (1f, 1f, 1f, 1f);

				TweenParms parms = new TweenParms();
				parms.Prop ("localPosition", new Vector3(-800,-280, -30));
				parms.Ease (EaseType.Linear);
				HOTween.To (_subWolf.transform, _duration, parms);
			}

		}
	}

	public override void reset(){
	}

	#endregion
}

/*
 * Plays a sled-and-presents VIP animation with HOTween and PackedSprite. playMainShow moves the
 * sled and, 1.3 s in, calls throwPresents, which throws five presents in two colours and records
 * in _colorDic the colour that landed on each marked position. playPlateShow reads _colorDic to
 * animate each plate in the matching colour, so it needs those presents to have been thrown first.
 * initShow must run before everything else to cache the sleds and the two present templates.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using UnityEngine;
using System.Collections.Generic;
using System;

public class cs_vipShow_xmasRestaurant : cs_vipShow_base {
	private GameObject _mainSled;

	private GameObject _subSled;

	private GameObject _mainPresentBase_Y;

	private PackedSprite _subSledScript;

	/// <summary>
	/// Present templates: index 0 is the _Y child and index 1 the _R child, in the order initShow
	/// adds them, and the same index selects the plate animation in playPlateShow. A second
	/// initShow call appends two more entries, but only indices 0 and 1 are read.
	/// </summary>
	private List<GameObject> _presentBaseList = new List<GameObject>();
	private struct PosInof{
		public int nPosIndex;
		public Vector3 v3Pos;
	}
	private List<PosInof> _presentPosList = new List<PosInof>();
	/// <summary>
	/// Maps a marked position index to the colour index (0 or 1) of the present thrown there.
	/// throwPresents clears it and fills it again on each call.
	/// </summary>
	private Dictionary<int,int> _colorDic = new Dictionary<int, int>();

	#region [ Animation Code ]
	void playAnim_Run(TweenEvent data)
	{
		GameObject _obj = (GameObject)((object[])data.parms)[0];
		_obj.SetActive (true);
		_obj.GetComponent<PackedSprite> ().Color = new Color (1f, 1f, 1f, 1f);
		float _localPosX = (float)((object[])data.parms)[1];
		float _duration = (float)((object[])data.parms)[2];

		PackedSprite _obj_script = _obj.GetComponent<PackedSprite> ();

		TweenParms parms = new TweenParms();
		parms.Prop ("localPosition", new Vector3( _localPosX, 50, -30));
		// The scale is tweened to 1 here as well, so the sub sled grows from the 0.5 set in
		// initSubShow_before while it flies.
		parms.Prop ("localScale", Vector3.one);
		parms.Ease (EaseType.Linear);
		parms.OnUpdate (hide, _obj, _obj_script);

		HOTween.To (_obj.transform, _duration, parms);
	}

	void hide(TweenEvent data)
	{
		GameObject _obj = (GameObject)((object[])data.parms)[0];
		PackedSprite _obj_script = (PackedSprite)((object[])data.parms)[1];
		if (_obj_script.Color.a == 1f) {
			if (_obj.transform.localPosition.x >= 380f) {
				TweenParms parms = new TweenParms ();
				parms.Prop ("Color", new Color (1f, 1f, 1f, 0f));
				parms.Ease (EaseType.Linear);
				HOTween.To (_obj_script, 0.2f, parms);
			}
		}
	}
		
	void throwPresents()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 2), false);

		int[] _arrayList = getReplaceSymbolAry();
		int _index;
		int _listSize = _arrayList.Length;

		_colorDic.Clear ();
		_presentPosList.Clear ();

		// Collects every position whose _replaceSymbol entry isn't -1, together with its _animPos
		// location. The loop bound is the length of the array from getReplaceSymbolAry.
		for (_index = 0; _index < _listSize; _index++) {
			int _currValue = _replaceSymbol [_index];
			if (_currValue != -1) {
				PosInof _posInfo;
				_posInfo = new PosInof ();
				_posInfo.nPosIndex = _index;
				_posInfo.v3Pos = _animPos [_index];
				_presentPosList.Add (_posInfo);
			}
		}

		List<float> _xPosList = new List<float>() { -384f, -192f, 0f, 192f, 384f };
		// The colour pool is {0,0,0,1,1} or {0,0,1,1,1}, because Random.Range with ints excludes
		// its upper bound of 2. Each pass draws a random entry and Remove deletes one occurrence,
		// so the five passes use up the pool without replacement.
		List<int> _presentIndexList = new List<int>() { 0, 0, UnityEngine.Random.Range(0, 2), 1, 1 };
		PackedSprite _presentObj_script;
		float _duration = 1.5f;
		for (_index = 0; _index < 5; _index++) {
			int _currPresentIndex = _presentIndexList[UnityEngine.Random.Range(0, _presentIndexList.Count)];
			_presentIndexList.Remove (_currPresentIndex);

			Vector3[] _path = new Vector3[3];

			GameObject _presentObj = GameObject.Instantiate (_presentBaseList[_currPresentIndex]) as GameObject;
			_presentObj.transform.parent = _mainShowLayer.transform;
			_presentObj.transform.localScale = Vector3.one;
			_presentObj.transform.localPosition = new Vector3 (0, 0, -20);
			_presentObj_script = _presentObj.GetComponent<PackedSprite> ();

			// The first passes go to the collected positions, and only the first five positions
			// can get a present and a _colorDic entry. A present arcs from (0, 50) over a peak at
			// half its target x and height 300, then down to the target, in 1.5 s.
			if (_index < _presentPosList.Count) {
				PosInof _posInfo = _presentPosList [_index];
				_colorDic.Add (_posInfo.nPosIndex, _currPresentIndex);

				_path [0] = new Vector3 (0, 50, -20);
				_path [1] = new Vector3 (_posInfo.v3Pos.x * 0.5f, 300f, -20);
				_path [2] = _posInfo.v3Pos;

				// Removing the target's column keeps later misses off it. The float must match a
				// list entry exactly, or nothing is removed.
				_xPosList.Remove (_posInfo.v3Pos.x);
			} else {
				// Misses fly for 2.5 s, and because targets come first, every later pass is also a
				// miss. _path[0] stays Vector3.zero here. Each pass removes at most one column, so
				// before pass i at least 5 - i columns remain. Example: targets at x -192 and 192
				// leave {-384, 0, 384} for the three misses.
				_duration = 2.5f;
				int _currRemainPresentIndex = UnityEngine.Random.Range (0, _xPosList.Count);
				float _currX = _xPosList [_currRemainPresentIndex];
				_path [1] = new Vector3 (_currX * 0.5f, 300f, -20);
				_path [2] = new Vector3 (_currX, -700f, -20);

				_xPosList.Remove (_currX);
			}

			// The present spins two full turns about Z during the flight. When the tween
			// completes, hidePresent hides it and destroys it 0.5 s later.
			HOTween.To (_presentObj.transform, _duration, new TweenParms ()
				.Prop ("localPosition", new PlugVector3Path (_path, PathType.Curved))
				.Ease (EaseType.Linear)
				.Prop ("localEulerAngles", new Vector3 (0, 0, 720))
				.OnComplete (hidePresent, _presentObj));
		}

		_xPosList = null;
		_presentIndexList = null;
		_presentObj_script = null;
	}
	void hidePresent(TweenEvent data)
	{
		GameObject _obj = (GameObject)((object[])data.parms)[0];
		_obj.SetActive (false);
		GameObject.Destroy (_obj, 0.5f);
	}

	void resetFPS(TweenEvent data)
	{
		PackedSprite _obj = (PackedSprite)((object[])data.parms)[0];
		// The argument must be a boxed int (the caller passes 5); it is unboxed as int and then
		// widened to float.
		float _FPS = (int)((object[])data.parms) [1];
		_obj.SetFramerate ( _FPS );
	}

	void playPackedSpriteAni(TweenEvent data)
	{
		PackedSprite _obj = (PackedSprite)((object[])data.parms)[0];
		int _animID = (int)((object[])data.parms)[1];
		_obj.PlayAnim (_animID);
	}

	void stopPackedSpriteAni(TweenEvent data)
	{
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

		_mainSled = _mainShowLayer.transform.Find ("main_sled").gameObject;

		_subSled = _subShowLayer.transform.Find ("sub_sled").gameObject;

		_presentBaseList.Add( _mainShowLayer.transform.Find ("main_presentBase_Y").gameObject) ;
		_presentBaseList.Add( _mainShowLayer.transform.Find ("main_presentBase_R").gameObject) ;

		_subSledScript = _subSled.GetComponent<PackedSprite> ();
	}

	public override void playMainShow()
	{
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== playMainShow ===");
		}

		// init
		_mainShowLayer.SetActive (true);

		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
		PackedSprite _mainSled_Script = _mainSled.GetComponent<PackedSprite> ();

		_mainSled.transform.localScale = Vector3.one;
		_mainSled.transform.localPosition = new Vector3 (500, 110, -15);

		// Timeline: grow to 1.5x while moving to (100, -30) in 1.3 s, switch to animation 1 and
		// throw the presents, glide to (-250, -130) in 1 s, return to animation 0, then leave to
		// (-850, -185) in 1.7 s, stop and pause 0.2 s, about 4.2 s in all.
		Sequence _wolfBite = new Sequence (new SequenceParms ().AutoKill (true));
		_wolfBite.AppendCallback (playPackedSpriteAni, _mainSled_Script, 0);
		_wolfBite.Append (HOTween.To (_mainSled.transform, 1.3f, new TweenParms ().Prop( "localScale", new Vector3( 1.5f, 1.5f, 1.5f ) ).Prop ("localPosition", new Vector3 (100, -30, -15)).Ease (EaseType.Linear)));

		_wolfBite.AppendCallback (playPackedSpriteAni, _mainSled_Script, 1);
		_wolfBite.AppendCallback (throwPresents);

		_wolfBite.Append (HOTween.To (_mainSled.transform, 1f, new TweenParms ().Prop ("localPosition", new Vector3 (-250, -130, -15)).Ease (EaseType.Linear)));

		_wolfBite.AppendCallback (playPackedSpriteAni, _mainSled_Script, 0);


		_wolfBite.AppendCallback (playPackedSpriteAni, _mainSled_Script, 0);
		_wolfBite.Append (HOTween.To (_mainSled.transform, 1.7f, new TweenParms ().Prop ("localPosition", new Vector3 (-850, -185, -15)).Ease (EaseType.Linear)));
		_wolfBite.AppendCallback (stopPackedSpriteAni, _mainSled_Script);
		_wolfBite.AppendInterval (0.2f);
		_wolfBite.Play ();
	}

	public override void playPlateShow(bool isSpecialSymbol = false)
	{
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== playPlateShow ===");
		}

		_hideSymbolLayer = false;

		_plateShowLayer.SetActive (true);
		for (int _z = 0; _z < _plateShowLayer.transform.childCount; _z++) {
			GameObject _plate = _plateShowLayer.transform.GetChild (_z).gameObject;
			_plate.SetActive (true);
			_plate.transform.localPosition = new Vector3 (_plate.transform.localPosition.x, _plate.transform.localPosition.y-20f, 30);

			// The plate's name from character 10 onward must be its position number for int.Parse
			// to succeed. The _colorDic lookup throws KeyNotFoundException if throwPresents
			// recorded no present for that position.
			int _posIndex = int.Parse(_plate.name.Substring(10));
			int _colorIndex = _colorDic [_posIndex];

			PackedSprite _plate_script = _plate.GetComponent<PackedSprite> ();
			// Starting the colour's animation at frame 0 with framerate 0 holds the first frame.
			// After 0.5 s the animation restarts and resetFPS sets it to 5 frames per second.
			_plate_script.PlayAnim (_colorIndex, 0);
			_plate_script.SetFramerate (0f);

			Sequence _mainPlateFly = new Sequence (new SequenceParms ().AutoKill (true));
			_mainPlateFly.AppendInterval (0.5f);
			_mainPlateFly.AppendCallback (playPackedSpriteAni, _plate_script, (int)_colorIndex);
			_mainPlateFly.AppendCallback (resetFPS, _plate_script, 5);
			_mainPlateFly.Play ();
		}
	}

	void initSubShow_before()
	{
		HOTween.Kill (_subSled.transform);
		HOTween.Kill (_subSled.GetComponent<PackedSprite> ());

		_subSledScript.Color = new Color (1f, 1f, 1f, 1f);
		// The sub sled starts mirrored about Y, at half scale, at (-850, 350); playAnim_Run then
		// brings it to (500, 50) at full scale.
		_subSled.transform.localEulerAngles = new Vector3 (0f, -180, 0);
		_subSled.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		_subSled.transform.localPosition = new Vector3 (-850, 350, -30);
	}

	public override void playSubShow_before(bool isFastspin = false)
	{
		if (GameConfig.DEBUG) {
			Debug.LogError ("=== playSubShow_before ===");
		}

		_subShowLayer.SetActive (true);
		float _speed_ratio = isFastspin ? 0.4f : 1f;

		this.initSubShow_before ();

		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
		Sequence _mainPresentFly = new Sequence (new SequenceParms ().AutoKill (true));

		_mainPresentFly.AppendCallback (playAnim_Run, _subSled, 500f,  2.5f * _speed_ratio);
		_mainPresentFly.Play ();
	}

	public override void playSubShow_after(bool isFastspin = false)
	{		
	}

	public override void reset(){
		// Restores the flag that playPlateShow cleared.
		_hideSymbolLayer = true;
	}

	#endregion
}

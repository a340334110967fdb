/*
 * Italian-cuisine VIP show: initShow finds the rolling pin sprite, playMainShow sweeps it across
 * the main layer, and playPlateShow plays each plate clone once and destroys it. The TweenEvent
 * helpers are HOTween callbacks that read their arguments from data.parms by position, so the
 * values passed with AppendCallback or OnUpdate must match those casts in order and type. Sub
 * shows only switch the sub layer on, and reset does nothing.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_vipShow_italiancusine : cs_vipShow_base {

	private GameObject _rolling_pin;
	private PackedSprite _mainRollingPinScript;

	#region ease function

	/// <summary>
	/// parms: the GameObject, the target x as float, the duration as float; the object runs to (x,
	/// -280, -30) and hide is checked on every update.
	/// </summary>
	private void playAnim_Run(TweenEvent data)
	{
		GameObject _anim 			= (GameObject) data.parms[0];
		_anim.SetActive(true);
		_anim.GetComponent<PackedSprite>().Color 	= new Color(1, 1, 1, 1);

		float _x 					= (float) data.parms[1];
		float _time_tween 			= (float) data.parms[2];

		PackedSprite _ps 			= _anim.GetComponent<PackedSprite>();

		TweenParms _parms = new TweenParms();
		_parms.Prop("localPosition", new Vector3(_x, -280, -30));
		_parms.Ease(EaseType.Linear);
		_parms.OnUpdate(hide, _anim, _ps);
		HOTween.To(_anim.transform, _time_tween, _parms);
	}

	private void hide(TweenEvent data)
	{
		GameObject _anim 			= (GameObject) data.parms[0];
		PackedSprite _ps  			= (PackedSprite) data.parms[1];

		// Once x reaches 380 a 0.2 s fade starts; after alpha falls below 1, later updates start
		// no further fade.
		if (_ps.Color.a == 1) {
			if (_anim.transform.localPosition.x >= 380)
			{
				TweenParms _parms = new TweenParms();
				_parms.Prop("Color", new Color(1,1,1,0));
				_parms.Ease(EaseType.Linear);
				HOTween.To(_ps, 0.2f, _parms);
			}
		}
	}


	private void playPackedSpriteAni(TweenEvent data)
	{
		PackedSprite _ps 	= (PackedSprite) data.parms[0];
		// parms: the PackedSprite, then the animation index as a boxed int.
		int _index 			= (int) data.parms[1];
		_ps.PlayAnim(_index);
	}

	private void stopPackedSpriteAni(TweenEvent data)
	{
		PackedSprite _ps 	= (PackedSprite) data.parms[0];
		_ps.StopAnim();
	}

	private void playEffectSound(TweenEvent data)
	{
		int _effect_index 	= (int) data.parms[0];
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", _effect_index), false);
	}

	private void destoryAnimObj(TweenEvent data)
	{
		GameObject _anim 		= (GameObject) data.parms[0];
		// DestroyImmediate removes the object at once rather than at frame end.
		DestroyImmediate(_anim);
	}
	#endregion

	#region Vip Anim Creator
	protected override void createSymbolAnimObj()
	{
		GameObject _prize_node 	= GameObject.Find("prize_object");
		int _i 					= 1;
		GameObject _prizeObj	= _prize_node.transform.Find("prize" + (_i - 1).ToString()).gameObject;

		for (int i = 0; i < _replaceSymbol.Length; i++) 
		{
			int _replace_symbol = _replaceSymbol[i];
            if (_replace_symbol != -1) {
				GameObject _anim 	= (GameObject) Instantiate(_plateAnimList[_replace_symbol]);
				if (_anim == null) {
					Debug.LogError("anim is Null");
					return;
				}
                _anim.name 			= "symbolLoc_" + i;
				_anim.transform.parent 				= _plateShowLayer.transform;
				_anim.transform.localScale 			= new Vector3(1f, 1f, 1f);
				// The plate clone is shifted by -50 x and -40 y while its prize stays unshifted:
				// _animPos (100, 200, 0) puts the clone at (50, 160, 0).
				_anim.transform.localPosition 		= new Vector3(_animPos[i].x - 50, _animPos[i].y - 40, _animPos[i].z);
				_anim.SetActive(false);

				GameObject _prize 	= (GameObject) Instantiate(_prizeObj);
				_prize.transform.parent 			= _symbolLayer.transform;
				_prize.transform.localScale 		= new Vector3(1f, 1f, 1f);
				_prize.transform.localPosition 		= _animPos[i];
				_trueSymbolList.Add(_prize);
            }
		}
	}
	#endregion


	/// <summary>
	/// init
	/// 初始化：先宣告組件，然後在 reset 歸零
	/// </summary>
	public override void initShow()
	{
		if (GameConfig.DEBUG) Debug.LogError("=== initShow ===");

		_rolling_pin 			= _mainShowLayer.transform.Find("rolling_pin").gameObject;
		_mainRollingPinScript 	= _rolling_pin.GetComponent<PackedSprite>();
	}

	#region playMainShow
	public override void playMainShow()
	{
		if (GameConfig.DEBUG) Debug.LogError("=== playMainShow ===");

		_mainShowLayer.SetActive(true);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1), false);
		// Starts at x 480 scaled 1.2, animates 0.2 s in place, moves to x -650 over 0.8 s with
		// ease-out, then stops the sprite.
		_rolling_pin.transform.localScale 		= new Vector3(1.2f, 1.2f, 1f);
		_rolling_pin.transform.localPosition	= new Vector3(480, 0, -15);

		Sequence _seq = new Sequence(new SequenceParms().AutoKill(true));
		_seq.AppendCallback(playPackedSpriteAni, _mainRollingPinScript, 0);	
		_seq.AppendInterval(0.2f);
		_seq.Append(HOTween.To(_rolling_pin.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(-650, 0, -15)).Ease(EaseType.EaseOutSine)));
		_seq.AppendCallback(stopPackedSpriteAni, _mainRollingPinScript);		
		_seq.Play();
	}
	#endregion

	#region PlateShow
	public override void playPlateShow(bool isSpecialSymbol = false)
	{
		if (GameConfig.DEBUG) Debug.LogError("=== playPlateShow ===");
		_plateShowLayer.SetActive(true);
		
		for (int i = 0; i < _plateShowLayer.transform.childCount; i++) 
		{
			GameObject _animObj  = _plateShowLayer.transform.GetChild(i).gameObject;
			// Each clone root needs its own PackedSprite; every clone, and the prize child
			// attached to it, is destroyed 1.6 s after its animation starts, whatever
			// isSpecialSymbol is.
			_animObj.SetActive(true);
			PackedSprite _anim_node_script = _animObj.GetComponent<PackedSprite>();

			Sequence _seq = new Sequence(new SequenceParms().AutoKill(true));
			_seq.AppendCallback(playPackedSpriteAni, _anim_node_script, 0);	
			_seq.AppendInterval(1.6f);
			_seq.AppendCallback(destoryAnimObj, _animObj);
			_seq.Play();
		}
	}

	#endregion

	#region SubShow
	private void initSubShow_before()
	{

	}

	public override void playSubShow_before(bool isFastspin = false)
	{
		if (GameConfig.DEBUG) Debug.LogError("=== playSubShow_before ===");

		// Both sub shows only activate the sub layer, whatever isFastspin is.
		_subShowLayer.SetActive(true);
		return;
	}

	private void initSubShow_after()
	{
		
	}

	public override void playSubShow_after(bool isFastspin = false)
	{
		if (GameConfig.DEBUG) Debug.LogError("=== playSubShow_after ===");

		_subShowLayer.SetActive(true);
		return;
	}
	#endregion

	public override void reset()
	{

	}

}

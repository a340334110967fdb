/*
 * Drives one light bulb. Awake collects its Color, Color2, Center and Center2 child sprites. The
 * alpha and color properties push values into those sprites. Play turns a Pattern into a HOTween
 * sequence that animates this component's alpha property through rise, hold and fall stages. Tween
 * parameters are cached per alpha value rounded down to a byte.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_pachi_light_bulb : MonoBehaviour
{
	public cs_pachi_light_control lightControl;
	public int bulbID;

	private UISprite[] _lightSpriteArr;
	private UISprite[] _colorSpriteArr;

	/// <summary>
	/// current playing node
	/// </summary>
	public Pattern currentPattern;
	/// <summary>
	/// current temp beaat index
	/// </summary>
	int _beatIndex;

	Dictionary<byte, TweenParms> _twParamCache;
	Tweener _twBegin, _twMid, _twEnd;
	Sequence _seqLight;

	float _alpha;
	Color _color;

	/// <summary>
	/// Writes to every collected sprite, coloured and centre alike, so Awake must have built the
	/// array first.
	/// </summary>
	public float alpha{
		get { return _alpha; }
		set {
			_alpha = value;
			for (int i = _lightSpriteArr.Length - 1; i >= 0; i--)
				_lightSpriteArr[i].alpha = _alpha;
		}
	}
	
	/// <summary>
	/// Only Color and Color2 sprites are tinted; centre sprites keep their own colour.
	/// </summary>
	public Color color{
		get { return _color; }
		set { 
			_color = value; 
			for (int i = _colorSpriteArr.Length - 1; i >= 0; i--)
				_colorSpriteArr[i].color = _color;
		}
	}

	#region Unity lifecycle

	void Awake()
	{
		int nInt = 0;
		int nColorSprite = 0;
		// Sized to the total child count, then trimmed to the named children actually found.
		_lightSpriteArr = new UISprite[this.transform.childCount];
		// Starts empty and grows by one for each coloured child found.
		_colorSpriteArr = new UISprite[nColorSprite];

		Transform t;
		t = this.transform.Find("Color");
		if (t != null)
		{
			_lightSpriteArr[nInt] = t.GetComponent<UISprite>();
			System.Array.Resize(ref _colorSpriteArr, nColorSprite+1);
			_colorSpriteArr[nColorSprite] = this._lightSpriteArr[nInt];
			nInt++;
			nColorSprite++;
		}
		
		t = this.transform.Find("Color2");
		if (t != null)
		{
			_lightSpriteArr[nInt] = t.GetComponent<UISprite>();
			System.Array.Resize(ref _colorSpriteArr, nColorSprite+1);
			_colorSpriteArr[nColorSprite] = this._lightSpriteArr[nInt];
			nInt++;
			nColorSprite++;
		}
		
		t = this.transform.Find("Center");
		if (t != null)
		{
			_lightSpriteArr[nInt] = t.GetComponent<UISprite>();
			nInt++;
		}

		t = this.transform.Find("Center2");
		if (t != null)
		{
			_lightSpriteArr[nInt] = t.GetComponent<UISprite>();
			nInt++;
		}

		// Example: five children with only Color and Center present give a two-element array.
		System.Array.Resize(ref _lightSpriteArr, nInt);
		_twParamCache = new Dictionary<byte, TweenParms>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	#endregion Unity lifecycle
	#region public method

	/// <summary>
	/// Clamps to 0..1 and truncates to a byte key: 0.5 gives 127, so the tween targets 127/255 ≈
	/// 0.498. Later calls with the same key reuse the same TweenParms instance.
	/// </summary>
	private TweenParms GetTweenParms(float alpha)
	{
		if (alpha < 0)	alpha = 0;
		if (alpha > 1)	alpha = 1;
		byte newAlpha = (byte)(alpha * 0xFF);
		if (_twParamCache.ContainsKey(newAlpha))
			return _twParamCache[newAlpha];
		
		TweenParms tw = new TweenParms().Prop("alpha", newAlpha / 255f).Ease(EaseType.Linear);
		_twParamCache.Add(newAlpha, tw);
		return tw;
	}

	public void Play(Pattern pattern)
	{
		currentPattern = pattern;
		Color rgb = GMethod.hexToRGB(currentPattern.nColor);
		// Keeps the current alpha in the colour's alpha channel.
		color = new Color(rgb.r, rgb.g, rgb.b, _alpha);
		
		// Killing the previous sequence stops a running fade before the new one starts.
		if (_seqLight != null)
			_seqLight.Kill();
		
		_seqLight = new Sequence();
		// NoteType_FromTo and other types match none of these branches, so only the colour
		// changes.
		if (currentPattern.nNoteType == NotationEditorDef.NoteType_OnOff || currentPattern.nNoteType == NotationEditorDef.NoteType_On)
		{
			//time to max
			if (currentPattern.fTimeToMax > 0.0001f)	alpha = 0f;
			_twBegin = HOTween.To(this, currentPattern.fTimeToMax, GetTweenParms(currentPattern.fAlpha));
			_seqLight.Append(_twBegin);
		}
		
		if (currentPattern.nNoteType == NotationEditorDef.NoteType_OnOff)
		{
			//time to keep
			_twMid = HOTween.To(this, currentPattern.fTimeToKeep, GetTweenParms(currentPattern.fAlpha));
			_seqLight.Append(_twMid);
		}
		
		if (currentPattern.nNoteType == NotationEditorDef.NoteType_OnOff || currentPattern.nNoteType == NotationEditorDef.NoteType_Off)
		{
			//time to min
			_twEnd = HOTween.To(this, currentPattern.fTimeToMin, GetTweenParms(0f));
			_seqLight.Append(_twEnd);
		}
		
		//update begin play
		_seqLight.PlayForward();
	}
	#endregion
}

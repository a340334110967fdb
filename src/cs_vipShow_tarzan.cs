/*
 * Plays a three-part VIP animation on Unity objects using HOTween tweens and sequences. In the
 * main show, a girl sprite kisses, launches fading lip sprites and fires particles. In the sub
 * show, she runs, a character swings in on a vine and carries her, and everything fades. In the
 * plate show, symbols scale up and their "word" children bounce into place. initShow must run
 * first: it finds every child object by path, caches their PackedSprite components, builds the
 * reusable sub-show sequence and sets both shows to their start state. Sequence callbacks get
 * their extra arguments as an object array in TweenEvent.parms, which the helpers near the end
 * unpack by position.
 */
using UnityEngine;
using Holoville.HOTween;

// Tarzan 人頭馬王朝

public class cs_vipShow_tarzan : cs_vipShow_base 
{
	// Main Object
	private GameObject				_mainAnchor;
	private GameObject				_mainGirl;
	private GameObject				_mainIconBg;
	private GameObject				_mainLip_1;
	private GameObject				_mainLip_2;
	private GameObject				_mainLip_bg;
	private GameObject				_mainParticle_heart;
	private GameObject				_mainParticle_shine;

	/// <summary>
	/// Cached in initShow from the objects above; fades are done by tweening their Color property.
	/// </summary>
	private PackedSprite			_mainGirlScript;
	private PackedSprite			_mainLipScript_1;
	private PackedSprite			_mainLipScript_2;
	private PackedSprite			_mainLipBgScript;

	// Sub Object
	private GameObject				_subVine;
	private GameObject				_subTarzan;
	private GameObject				_subGirl;
	
	/// <summary>
	/// Cached in initShow; onChgSubAllAlpha tweens their Color alpha.
	/// </summary>
	private PackedSprite			_subTarzanScript;
	private PackedSprite			_subGirlScript;

	//Sequence
	private Sequence				_seqSubShow;

	// other
	private GameObject[]			_prize_buffer;

	#region main show
	/// <summary>
	/// Puts the main show back at its start pose: the three lips stacked at (0,100), at triple
	/// scale and fully transparent, with the girl and background hidden and both particle systems
	/// stopped. playMainShow calls it before every run, so a replay starts the same way wherever
	/// the last run stopped.
	/// </summary>
	private void setMainShowDefaultState()
	{
		_mainAnchor.transform.localPosition = _mainShowPos;

		_mainGirl.transform.localPosition 		= new Vector3(0, -70, -5f);

		_mainLip_1.transform.localPosition 		= new Vector3(0, 100, -10f);
		_mainLip_2.transform.localPosition 		= new Vector3(0, 100, -10f);
		_mainLip_bg.transform.localPosition 	= new Vector3(0, 100, -10f);

		_mainLip_1.transform.localScale 		= new Vector3(3, 3, 3);
		_mainLip_2.transform.localScale 		= new Vector3(3, 3, 3);
		_mainLip_bg.transform.localScale 		= new Vector3(3, 3, 3);

		_mainLipScript_1.Color					= new Color( 1, 1, 1, 0);
		_mainLipScript_2.Color					= new Color( 1, 1, 1, 0);
		_mainLipBgScript.Color					= new Color( 1, 1, 1, 0);

		_mainGirl.SetActive(false);
		_mainIconBg.SetActive(false);

		_mainParticle_heart.GetComponent<ParticleSystem>().Stop();
		_mainParticle_shine.GetComponent<ParticleSystem>().Stop();
	}

	private void onMainShow()
	{
		_mainGirl.SetActive(true);

		// AutoKill(true) disposes the sequence once it finishes, so a new one is built on every
		// call.
		Sequence _seqMainShow		= new Sequence( new SequenceParms().AutoKill(true) );

		
		// 女角緩慢出現
		_seqMainShow.AppendCallback( playPackedSpriteAni, _mainGirlScript, 0);
		
		// Callbacks with no interval between them fire at the same moment. The timeline is:
		// animation 0 at 0 s, kiss at 0.5 s, lips and both particles at 0.9 s, animation 2 at 1.4
		// s, then background hidden and animation 3 at 2.3 s.
		_seqMainShow.AppendInterval(0.5f);
		
		// 嘴嘟起來
		_seqMainShow.AppendCallback( callGirlKiss );
		
		// 女角張開嘴
		_seqMainShow.AppendInterval(0.4f);
		
		// 發射嘴巴往上移動
		_seqMainShow.AppendCallback( callGirlLipShow );
		
		// 顯示亮光
		_seqMainShow.AppendCallback( playParticle, _mainParticle_shine);
		
		// 顯示愛心
		_seqMainShow.AppendCallback( playParticle, _mainParticle_heart);

		// 女角正常
		_seqMainShow.AppendInterval(0.5f);
		// The trailing int reaches playPackedSpriteAni as parms[1] and is used as the animation
		// index.
		_seqMainShow.AppendCallback( playPackedSpriteAni, _mainGirlScript, 2);

		// 等待愛心聲音出現
		_seqMainShow.AppendInterval(0.9f);
		_seqMainShow.AppendCallback( callHideBg );

		// 女角專注Idle
		_seqMainShow.AppendCallback( playPackedSpriteAni, _mainGirlScript, 3 );

		// Play starts the timeline and returns at once; the steps run over later frames.
		_seqMainShow.Play();
	}

	private void callGirlKiss()
	{
		// Uses the same "vipAnim_N" sound naming as the playEffectSound helper, with index 2.
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 2 ), false);

		// 顯示背景
		_mainIconBg.SetActive(true);

		_mainGirlScript.PlayAnim( "kiss_1" );

		// The girl's scale rises to 2.5 over 0.6 s, then drops back to 1 over 0.3 s. The lip burst
		// fires 0.4 s after the kiss, so it starts while she is still growing.
		TweenParms pOneParms		= new TweenParms();
		pOneParms.Prop( "localScale", new Vector3(2.5f, 2.5f, 2.5f) )
				 .Ease( EaseType.EaseOutQuart );

		TweenParms pTwoParms		= new TweenParms();
		pTwoParms.Prop( "localScale", new Vector3(1, 1, 1) )
				 .Ease( EaseType.Linear );

		// A separate auto-killed sequence, so this scale pulse runs on its own clock, alongside
		// the main timeline.
		Sequence _seq_tarzanLeftAndRight		= new Sequence( new SequenceParms().AutoKill(true) );
	
		_seq_tarzanLeftAndRight.Append( HOTween.To(_mainGirl.transform, 0.6f, pOneParms ));
		_seq_tarzanLeftAndRight.Append( HOTween.To(_mainGirl.transform, 0.3f, pTwoParms ));

		_seq_tarzanLeftAndRight.Play();
	}

	private void callGirlLipShow()
	{
		// Alpha jumps to 1 instantly, and the tweens below fade it back down.
		_mainLipScript_1.Color		= new Color( 1, 1, 1, 1);
		_mainLipScript_2.Color		= new Color( 1, 1, 1, 1);
		_mainLipBgScript.Color		= new Color( 1, 1, 1, 1);
		
		// lip_bg shrinks from 3 to 1 and fades to 0 over 0.6 s. lip_0 grows from 3 to 6 while
		// heading to alpha 0.4, and lip_1 grows from 3 to 5 while heading to alpha 0.7, each over
		// 0.3 s.
		TweenParms pLip_bg_1		= new TweenParms();
		pLip_bg_1.Prop( "localScale", new Vector3(1f, 1f, 1f) )
				.Ease( EaseType.EaseOutQuad );
		
		TweenParms pLip_bg_2		= new TweenParms();
		pLip_bg_2.Prop( "localScale", new Vector3(6f, 6f, 6f) )
				.Ease( EaseType.EaseOutQuad );
	
		TweenParms pLip_bg_3		= new TweenParms();
		pLip_bg_3.Prop( "localScale", new Vector3(5f, 5f, 5f) )
				.Ease( EaseType.EaseOutQuad );
		
		
		TweenParms pColor_0			= new TweenParms();
		pColor_0.Prop( "Color", new Color(1f, 1f, 1f, 0f ) )
				.Ease( EaseType.EaseOutQuad );
		
		TweenParms pColor_04		= new TweenParms();
		pColor_04.Prop( "Color", new Color(1f, 1f, 1f, 0.4f ) )
				.Ease( EaseType.EaseOutQuad );
		
		TweenParms pColor_07		= new TweenParms();
		// This OnComplete fires at the 0.3 s mark and sets all three lips to alpha 0, while the
		// 0.6 s lip_bg tweens are still running.
		pColor_07.Prop( "Color", new Color(1f, 1f, 1f, 0.7f ) )
				.Ease( EaseType.EaseOutQuad )
				.OnComplete( callGirlLipHide );

		
		float timeCommon			= 0.3f;
		float timeLong				= 0.6f;
		
		HOTween.To(_mainLip_bg.transform, timeLong, pLip_bg_1);
		HOTween.To(_mainLipBgScript, timeLong, pColor_0);
		
		HOTween.To(_mainLip_1.transform, timeCommon, pLip_bg_2);
		HOTween.To(_mainLipScript_1, timeCommon, pColor_04);
		
		HOTween.To(_mainLipScript_2, timeCommon, pColor_07);
		HOTween.To(_mainLip_2.transform, timeCommon, pLip_bg_3);
		
	}

	private void callGirlLipHide()
	{
		_mainLipScript_1.Color		= new Color( 1, 1, 1, 0);
		_mainLipScript_2.Color		= new Color( 1, 1, 1, 0);
		_mainLipBgScript.Color		= new Color( 1, 1, 1, 0);

	}

	/// <summary>
	/// Fired by the main timeline at 2.3 s, together with the final idle animation.
	/// </summary>
	private void callHideBg()
	{
		_mainIconBg.SetActive(false);
	}
	#endregion

	#region sub show
	/// <summary>
	/// Appends the sub-show steps once, from initShow. _seqSubShow uses AutoKill(false), so it
	/// survives completion and playSubShow_before rewinds it; calling this again would append the
	/// steps a second time. The timeline is: run at 0 s, swing at 1.5 s, hold at 2.1 s, fade at 2.6
	/// s, reset at 3.3 s.
	/// </summary>
	private void setSubShow()
	{
		_seqSubShow.AppendCallback( callGirlRun );

		_seqSubShow.AppendInterval(1.5f);
		_seqSubShow.AppendCallback( callTarzanSwing );
	
		_seqSubShow.AppendInterval(0.6f);
		_seqSubShow.AppendCallback( callTarzanHoldGirl );

		_seqSubShow.AppendInterval(0.5f);
		_seqSubShow.AppendCallback( callChgSubAllAlpha );

		// The closing reset restores positions and alpha, so the next GoToAndPlay(0) starts from
		// the same pose.
		_seqSubShow.AppendInterval(0.70000005f);
		_seqSubShow.AppendCallback( setSubShowDefaultState );

	}

	private void setSubShowDefaultState()
	{
		// callTarzanHoldGirl moves the girl under the tarzan object, so she must be re-parented to
		// the layer before her layer-space position is set.
		_subGirl.transform.parent	 				= _subShowLayer.transform;

		// Start x works out to -310 - 390 = -700; the vine goes to (-30, 515) rotated -60 degrees.
		_subGirl.transform.localPosition			= new Vector3( -310f - 390, -243f 					,0);
		_subGirl.transform.localEulerAngles			= Vector3.zero;

		_subTarzan.transform.localEulerAngles		= new Vector3( 0 ,0, 30);

		_subVine.transform.localPosition 			= new Vector3( 260f - 290 ,3258f - 2743 ,0);
		_subVine.transform.localEulerAngles 		= new Vector3(0, 0, -60);

		_subTarzan.transform.localPosition 			= new Vector3(-35f, -100f, 15f);

		_subVine.SetActive(false);
		// Alpha returns to 1 through a 0.3 s tween, not instantly.
		onChgSubAllAlpha(1);
	}

	/// <summary>
	/// The girl runs linearly from x -700 to x 430 (1130 units) over 3.2 s. The hold step at 2.1 s
	/// kills this tween, by which point she has covered about 1130 × 2.1 / 3.2 ≈ 742 units, so she
	/// is near x 42.
	/// </summary>
	private void callGirlRun()
	{
		_subGirlScript.PlayAnim("run");

		TweenParms pRunParms				= new TweenParms();
		pRunParms.Prop("localPosition",  	new Vector3( -310f + 740, -243f ,0) )
				 .Ease( EaseType.Linear );
		
		float time = 3.2f;
		
		HOTween.To(_subGirl.transform, time, pRunParms);
	}

	private void callTarzanSwing()
	{
		// 泰山揮舞藤蔓
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", 1 ), false);

		_subVine.SetActive(true);
		_subTarzanScript.PlayAnim( 0 );

		TweenParms rotateParms				= new TweenParms();
		// The true flag makes the rotation relative, so the vine turns from -60 to 75 degrees. Its
		// OnComplete fires at 1.5 + 1.6 = 3.1 s and hides the layer before the 3.3 s reset step.
		rotateParms.Prop("localEulerAngles",  new Vector3( 0, 0 , 135), true)
				   .Ease( EaseType.EaseOutQuad )
				   .OnComplete( hideSubShowLayer );
		
		float time = 1.6f;
		
		HOTween.To(_subVine.transform, time, rotateParms);
	}

	private void callTarzanHoldGirl()
	{
		// Stops the run tween first, so it does not keep moving her after she is re-parented.
		HOTween.Kill(_subGirl.transform);

		_subTarzan.transform.localEulerAngles	= new Vector3( 0 ,0, 40);
		_subTarzan.transform.localPosition 		= new Vector3(-35f, -130f, 15f);

		_subGirlScript.PlayAnim("smile");
		// After re-parenting, her local position is relative to the tarzan object, so she follows
		// the swinging vine chain.
		_subGirl.transform.parent 				= _subTarzan.transform;

		_subGirl.transform.localPosition 		= new Vector3(-45f, 0, -5f);
		_subGirl.transform.localEulerAngles 	= Vector3.zero;
	}

	private void callChgSubAllAlpha()
	{
		onChgSubAllAlpha(0);
	}

	/// <summary>
	/// Fades the girl, the tarzan object and four vine segments toward the given alpha, all sharing
	/// one TweenParms. The segments are found by following the first child four levels deep from
	/// the vine, so the hierarchy must keep that chain.
	/// </summary>
	private void onChgSubAllAlpha(float alpha)
	{
		// 讓所有的掛件漸漸消失
		TweenParms pAlpha				= new TweenParms();
		pAlpha.Prop("Color",  			new Color( 1f, 1f, 1f, alpha) )
			  .Ease( EaseType.EaseOutQuad );
		
		PackedSprite mVine				= _subVine.transform.GetChild(0).gameObject.GetComponent<PackedSprite>();
		PackedSprite mVine1				= mVine.transform.GetChild(0).gameObject.GetComponent<PackedSprite>();
		PackedSprite mVine2				= mVine1.transform.GetChild(0).gameObject.GetComponent<PackedSprite>();
		PackedSprite mVine3				= mVine2.transform.GetChild(0).gameObject.GetComponent<PackedSprite>();
		
		float time = 0.3f;
		
		HOTween.To(_subGirlScript, time, pAlpha);
		HOTween.To(_subTarzanScript, time, pAlpha);
		HOTween.To(mVine, time, pAlpha);
		HOTween.To(mVine1, time, pAlpha);
		HOTween.To(mVine2, time, pAlpha);
		HOTween.To(mVine3, time, pAlpha);
	}

	/// <summary>
	/// Called only from the vine rotation's OnComplete.
	/// </summary>
	private void hideSubShowLayer()
	{
		_subVine.SetActive(false);
		_subShowLayer.SetActive(false);
	}
	#endregion

	#region plate show
	/// <summary>
	/// Symbols are matched by the name "symbolLoc_" plus the index, and every child with that name
	/// is animated.
	/// </summary>
	private void onSpecialPlateShow()
	{
		string specialName				= "symbolLoc_" + _specialIconIndex;

		for(int i = 0; i < _plateShowLayer.transform.childCount; i++ )
		{
			GameObject symbol			= _plateShowLayer.transform.GetChild(i).gameObject;
			
			if(symbol.name == specialName)
			{
				playPlateWordAnim( symbol );
			}
		}
	}

	/// <summary>
	/// Every other symbol that has a "word" child gets isNeedEffect, so its "prize" child also
	/// plays.
	/// </summary>
	private void onOhterPlateShow()
	{
		for(int i = 0; i < _plateShowLayer.transform.childCount; i++ )
		{
			GameObject symbol			= _plateShowLayer.transform.GetChild(i).gameObject;
			string specialName			= "symbolLoc_" + _specialIconIndex;

			if(symbol.name != specialName && symbol.transform.Find("word") != null)
			{
				playPlateWordAnim( symbol, true );
			}
		}
	}

	/// <summary>
	/// Same matching as onSpecialPlateShow, but with an index from the caller instead of
	/// _specialIconIndex.
	/// </summary>
	public override void onPlateShowByIndex(int index)
	{
		string specialName				= "symbolLoc_" + index;

		for(int i = 0; i < _plateShowLayer.transform.childCount; i++ )
		{
			GameObject symbol			= _plateShowLayer.transform.GetChild(i).gameObject;
			
			if(symbol.name == specialName)
			{
				playPlateWordAnim( symbol );
			}
		}
	}

	/// <summary>
	/// Symbols without a "word" child are skipped. The symbol grows from scale 0 to 1 over 0.5 s
	/// while its word drops from 50 above it to 45 below it with a bounce.
	/// </summary>
	private void playPlateWordAnim( GameObject symbol, bool isNeedEffect = false )
	{
		if(symbol.transform.Find("word") != null )
		{
			symbol.SetActive(true);

			GameObject word				= symbol.transform.Find("word").gameObject;
			// The word is moved to the symbol's parent because setting the symbol's scale to zero
			// would otherwise shrink the word with it; chgWordParentBack re-attaches it
			// afterwards.
			word.transform.parent 		= symbol.transform.parent.transform;

			Vector3 pos					= symbol.transform.localPosition;
			word.transform.localPosition= new Vector3(pos.x, pos.y + 50, pos.z - 5);
			word.transform.localScale  	= Vector3.one;
			word.SetActive(true);

			symbol.transform.localScale = Vector3.zero;

			TweenParms symbolParms 		= new TweenParms();
			symbolParms.Prop("localScale", Vector3.one )
					.Ease( EaseType.Linear );

			TweenParms wordParms		= new TweenParms();
			wordParms.Prop("localPosition", new Vector3(pos.x, pos.y - 45f , pos.z - 5) )
				  .Ease( EaseType.EaseOutBounce )
				  .OnComplete( chgWordParentBack, symbol, word );
		
			float time = 0.5f;

			HOTween.To(symbol.transform, time, symbolParms);
			HOTween.To(word.transform, time, wordParms);

			// 人頭馬 特製圖標需要有粒子
			if(isNeedEffect && symbol.transform.Find("prize") != null)
			{
				GameObject prize		= symbol.transform.Find("prize").gameObject;
				prize.SetActive(true);
				prize.GetComponent<PackedSprite>().PlayAnim(0);
			}
		}
	}

	/// <summary>
	/// parms holds symbol then word, in the order passed to OnComplete in playPlateWordAnim.
	/// </summary>
	private void chgWordParentBack(TweenEvent e)
	{
		GameObject symbol 				= (GameObject)((object[])e.parms)[0];
		GameObject word					= (GameObject)((object[])e.parms)[1];
		word.transform.parent 			= symbol.transform;
	}
	#endregion

	#region other method
	/// <summary>
	/// Expects parms[0] to be a GameObject that has a ParticleSystem.
	/// </summary>
	private void playParticle(TweenEvent data)
	{
		GameObject obj 					= (GameObject)((object[])data.parms)[0];
		obj.GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// Expects parms to be a PackedSprite followed by an int animation index.
	/// </summary>
	private void playPackedSpriteAni(TweenEvent data)
	{
		PackedSprite obj 				= (PackedSprite)((object[])data.parms)[0];
		int id 							= (int)((object[])data.parms)[1];
		
		obj.PlayAnim(id);
	}

	private void stopPackedSpriteAni(TweenEvent data)
	{
		PackedSprite obj 				= (PackedSprite)((object[])data.parms)[0];
		
		obj.StopAnim();
	}

	private void playEffectSound(TweenEvent data)
	{
		int soundIndex 					= (int)((object[])data.parms)[0];

		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("vipAnim_{0}", soundIndex ), false);
	}

	/// <summary>
	/// Expects parms[0] to be the GameObject to destroy, and destroys it at once with
	/// DestroyImmediate.
	/// </summary>
	private void destoryAnimObj(TweenEvent data)
	{
		GameObject obj					= (GameObject)((object[])data.parms)[0];

		DestroyImmediate(obj);
	}
	#endregion

	#region override
	public override void initShow()
	{
		if(GameConfig.DEBUG)
		{
			Debug.LogError("=== init Vip Show ===");
		}

		HOTween.Init(true, true, true);

		// init show
		_mainAnchor						= _mainShowLayer.transform.Find("Anchor").gameObject;
		// Each path lookup returns null when the child is missing, so reading .gameObject would
		// throw here.
		_mainGirl  						= _mainShowLayer.transform.Find("Anchor/girl").gameObject;
		_mainIconBg						= _mainShowLayer.transform.Find("Anchor/bg").gameObject;
		_mainLip_1  					= _mainShowLayer.transform.Find("Anchor/lip_0").gameObject;
		_mainLip_2  					= _mainShowLayer.transform.Find("Anchor/lip_1").gameObject;
		_mainLip_bg  					= _mainShowLayer.transform.Find("Anchor/lip_bg").gameObject;
		
		_mainParticle_heart  			= _mainShowLayer.transform.Find("Anchor/particle_heart").gameObject;
		_mainParticle_shine  			= _mainShowLayer.transform.Find("Anchor/particle_shine").gameObject;

		_mainGirlScript					= _mainGirl.GetComponent<PackedSprite>();
		_mainLipScript_1				= _mainLip_1.GetComponent<PackedSprite>();
		_mainLipScript_2				= _mainLip_2.GetComponent<PackedSprite>();
		_mainLipBgScript				= _mainLip_bg.GetComponent<PackedSprite>();

		setMainShowDefaultState();

		_seqSubShow						= new Sequence( new SequenceParms().AutoKill(false) );
		_subVine						= _subShowLayer.transform.Find("vine").gameObject;
		_subTarzan						= _subVine.transform.Find("node0/node1/node2/node3/tarzan").gameObject;
		_subGirl						= _subShowLayer.transform.Find("girl").gameObject;

		// EffectVine必須手動放好目前位置
		_subVine.transform.localPosition = new Vector3( 260f - 290 ,3258f - 2743 ,0);

		_subTarzanScript				= _subTarzan.GetComponent<PackedSprite>();
		_subGirlScript					= _subGirl.GetComponent<PackedSprite>();
			
		// The steps are built before the default state is applied, and that state tweens the alpha
		// back up to 1.
		setSubShow();
		setSubShowDefaultState();
	}

	public override void playMainShow()
	{
		// set mode
		_mainShowLayer.SetActive(true);
		// Resets the pose before building and playing a fresh main timeline.
		setMainShowDefaultState();
		onMainShow();
	}

	public override void playPlateShow(bool isSpecialSymbol = false)
	{
		// set mode
		_plateShowLayer.SetActive(true);
		
		// show special icon
		if(isSpecialSymbol)
		{
			onSpecialPlateShow();
		}
		
		// show other icon
		else
		{
			onOhterPlateShow();
		}
	}

	public override void playSubShow_before(bool isFastspin = false)
	{
		if(GameConfig.DEBUG)
		{
			Debug.LogError("=== playSubShow_before ===");
		}
		
		// set mode
		_subShowLayer.SetActive(true);
		
		// Rewinds the persistent sub-show sequence and plays it from the start.
		_seqSubShow.GoToAndPlay(0);
	}
	
	/// <summary>
	/// Only writes a debug log; nothing else happens after the sub show.
	/// </summary>
	public override void playSubShow_after(bool isFastspin = false)
	{
		if(GameConfig.DEBUG)
		{
			Debug.LogError("=== playSubShow_after ===");
		}
		
	}

	public override void reset()
	{
	}
	#endregion
}

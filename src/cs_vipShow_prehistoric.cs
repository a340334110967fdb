/*
 * Plays a volcano VIP animation across three layers. initShow caches the volcano sprite, the rock
 * particle systems and the running figure, builds one reusable sub-show sequence and returns every
 * layer to its starting state. playMainShow starts the eruption, fires the left and right rock
 * particles 0.2 s later in random order and turns them off 4 s after that. playSubShow_before
 * replays the sub sequence, which runs the figure across the screen and fades it. playPlateShow
 * and onPlateShowByIndex pick plate children by their symbolLoc_<index> name and drop each one's
 * word label in. The special cell gets a scale-up; the other cells get a rock crash first.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

/// <summary>
/// VIP Show 史前時不時了
/// </summary>
public class cs_vipShow_prehistoric : cs_vipShow_base {

	private GameObject _mainAnchor;				//負責mainShow的elements
	private GameObject _mainVolcano;			//火山
	private PackedSprite _mainVolcanoPS;		//火山effect
	private ParticleSystem _mainRockParticle;	//岩漿
	private ParticleSystem _mainRockParticleL;	//岩漿左效果
	private ParticleSystem _mainRockParticleR;	//岩漿右效果
	/// <summary>
	/// Cached MainModule handles. Unity's modules write through to their particle system, so
	/// setting loop and startDelay on these changes the L and R systems.
	/// </summary>
	private ParticleSystem.MainModule _moduleRockParticleL;
	private ParticleSystem.MainModule _moduleRockParticleR;

	private GameObject _subPeople;
	private PackedSprite _subPeoplePS;
	private Sequence _seqSubShow;



	public override void initShow(){
		if(GameConfig.DEBUG){
			Debug.LogError("=== init Vip Show ===");
		}

		// HOTween is initialised here, before any tween in this class is created.
		HOTween.Init(true, true, true);

		_mainAnchor = _mainShowLayer.transform.Find("Anchor").gameObject;
		_mainVolcano = _mainShowLayer.transform.Find("Anchor/volcano").gameObject;
		_mainRockParticle = _mainShowLayer.transform.Find("Anchor/particle_rock").gameObject.GetComponent<ParticleSystem>();
		_mainRockParticleL = _mainShowLayer.transform.Find("Anchor/particle_rock_L").gameObject.GetComponent<ParticleSystem>();
		_mainRockParticleR = _mainShowLayer.transform.Find("Anchor/particle_rock_R").gameObject.GetComponent<ParticleSystem>();
		_moduleRockParticleL = _mainRockParticleL.main;
		_moduleRockParticleR = _mainRockParticleR.main;

		_mainVolcanoPS = _mainVolcano.GetComponent<PackedSprite>();
		resetMain();

		// 初始化序列動畫
		_seqSubShow = new Sequence(new SequenceParms().AutoKill(false));

		// SubShowLayer
		_subPeople = _subShowLayer.transform.Find("people").gameObject;
		_subPeoplePS = _subPeople.GetComponent<PackedSprite>();
		setSubShow();
		resetSub();
	}
	
	private void resetMain(){
		// Puts both side particle renderers on the SpriteLayer sorting layer at order 1.
		_mainRockParticleL.GetComponent<Renderer>().sortingLayerName = "SpriteLayer";
		_mainRockParticleL.GetComponent<Renderer>().sortingOrder = 1;

		_mainRockParticleR.GetComponent<Renderer>().sortingLayerName = "SpriteLayer";
		_mainRockParticleR.GetComponent<Renderer>().sortingOrder = 1;

		// Everything in the main show starts hidden. playMainShow turns the volcano back on, and
		// the rock callbacks toggle the side particles.
		_mainVolcano.SetActive(false);
		_mainRockParticle.gameObject.SetActive(false);
		_mainRockParticleL.gameObject.SetActive(false);
		_mainRockParticleR.gameObject.SetActive(false);
	}
	
	private void setSubShow(){
		_seqSubShow.AppendCallback(this._callPeopleRun);				// 第一階段，原本的圖示跑出畫面
		// Timeline: the run starts at 0 s with a 3.2 s move, and the fade starts at 2.6 s and
		// lasts 0.3 s. resetSub runs at 2.9 s and kills the move tween 0.3 s before it would reach
		// x 700.
		_seqSubShow.AppendInterval(3.2f - 0.6f);
		_seqSubShow.AppendCallback(this._callPeopleDisappear);			// 第二階段，逐漸的消失
		_seqSubShow.AppendInterval(0.3f);
		_seqSubShow.AppendCallback(this.resetSub);						// 第三階段，回到原點 ... 。
	}
	
	private void resetSub(){
		// Kills the move tween first, so it can't keep pushing the figure after the figure is
		// placed back at the start.
		HOTween.Kill(_subPeople.transform);
		_subPeoplePS.StopAnim();
		_subPeoplePS.Color = new Color(1f,1f,1f,1f);
		_subPeople.transform.parent = _subShowLayer.transform;
		_subPeople.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		// Start point for _callPeopleRun, which moves the figure from here to x 700: 1500 units in
		// 3.2 s.
		_subPeople.transform.localPosition = new Vector3(-800f, -210f, -5f);
		_subPeople.SetActive(true);
	}

	public override void playMainShow(){
		//init
		_mainShowLayer.SetActive(true);
		_mainAnchor.transform.localPosition = _mainShowPos;
		_mainAnchor.SetActive(true);
		_mainVolcano.SetActive(true);
		
		// Timeline: eruption at 0 s, rocks at 0.2 s, rocks off at 4.2 s. AutoKill frees the
		// sequence after one play.
		Sequence seq_MainShow = new Sequence(new SequenceParms().AutoKill(true));
		seq_MainShow.AppendCallback(() => _callVolcanoEruption());			// 火山火花動畫+岩漿+音效
		seq_MainShow.AppendInterval(0.2f);
		seq_MainShow.AppendCallback(() => _callVolcanoEruptionRocks());		// 噴岩漿延遲+岩漿效果
		seq_MainShow.AppendInterval(4f);
		seq_MainShow.AppendCallback(() => _callVolcanoEruptionRocksFinish());	// 岩漿效果結束
		seq_MainShow.Play();
	}
	
	public override void playPlateShow(bool isSpecialSymbol = false){
		_plateShowLayer.SetActive(true);
		if (isSpecialSymbol) {
			onSpecialPlateShow ();
		} else {
			onOhterPlateShow ();
		}
	}
	
	public override void playSubShow_before(bool isFastspin = false){
		_subShowLayer.SetActive(true);
		// The sequence was built with AutoKill off, so it survives its first play and restarts
		// from time 0 on each call.
		_seqSubShow.GoToAndPlay(0);
	}
	
	public override void playSubShow_after(bool isFastspin = false){
		
	}
	
	public override void reset(){
		resetMain();
		resetSub();
	}

	// base function--------------
	private void playPackedSpriteAni(TweenEvent data){
		PackedSprite ps = (PackedSprite)(((object[])data.parms)[0]);
		string _animName = (string)(((object[])data.parms)[1]);
		ps.PlayAnim(_animName);
	}
	// ---------------------------
	
	// call method ---------------
	public void _callPeopleRun()
	{
		//[Audition]"P3_PeopleFleeing_V1.wav", Loop Time:1403786, In:0, Out:0
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("vipAnim_{0}", 2), false);

		// A loopCycles of -1 keeps the run animation cycling for as long as the figure moves.
		_subPeoplePS.GetAnim("runaway").loopCycles = -1;	// 無限播放
		_subPeoplePS.PlayAnim("runaway");
		
		TweenParms rightTweenParms = new TweenParms();
		rightTweenParms.Prop("localPosition", new Vector3(700f, -210, -5)); 
		rightTweenParms.Ease(EaseType.Linear);
		float runTaken_time = 3.2f;
		HOTween.To(_subPeople.transform, runTaken_time, rightTweenParms);
	}
	
	public void _callPeopleDisappear()
	{
		TweenParms rightTweenParms = new TweenParms();
		rightTweenParms.Prop("Color", new Color(1f,1f,1f,0)); 
		rightTweenParms.Ease(EaseType.Linear);
		float runTaken_time = 0.3f;
		HOTween.To(_subPeoplePS, runTaken_time, rightTweenParms);
	}
	
	public void _callVolcanoEruption()
	{
		_mainVolcanoPS.PlayAnim("eruption");
	}
	
	public void _callVolcanoEruptionRocks()
	{
		//[Audition]"P3_MagmaHitsGroundBonusGame_V1.wav", Loop Time:1403786, In:0, Out:0
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("vipAnim_{0}", 1), false);
		
		// Loop is turned off so that each side emits a single cycle per eruption.
		_moduleRockParticleL.loop = false;
		_moduleRockParticleR.loop = false;
		
		// Range(0, 2) on ints returns 0 or 1, so each side leads by 0.2 s half the time.
		if (UnityEngine.Random.Range(0, 2)==0) {
			_moduleRockParticleL.startDelay = 0f;		//curve => graph
			_moduleRockParticleR.startDelay = 0.2f;
		} else {
			_moduleRockParticleL.startDelay = 0.2f;		//curve => graph
			_moduleRockParticleR.startDelay = 0f;
		}
			_mainRockParticleL.gameObject.SetActive(true);
			_mainRockParticleR.gameObject.SetActive(true);
	}
	
	public void _callVolcanoEruptionRocksFinish()
	{
		_mainRockParticleL.gameObject.SetActive(false);
		_mainRockParticleR.gameObject.SetActive(false);
	}
	// ------------------------------
	
	/// <summary>
	/// 播出一般圖示結果.
	/// </summary>
	private void playPlateWordAnim(GameObject symbol, bool hasPrizeEffect = true){
		// Only symbols with a word child are animated. The word moves to the symbol's parent so
		// that scaling the symbol up from zero doesn't scale the word. chgWordParentBack puts the
		// word back under the symbol when its drop ends.
		if (symbol.transform.Find("word")!=null) {
			symbol.SetActive(true);
			
			GameObject word = symbol.transform.Find("word").gameObject;
			word.transform.parent = symbol.transform.parent.transform;
			Vector3 pos = symbol.transform.localPosition;
			// Example: a symbol at y 100 puts the word at y 150, and the tween below brings it to
			// y 55 with a bounce in 0.5 s.
			word.transform.localPosition = new Vector3(pos.x, pos.y+ 50, pos.z - 5);
			word.transform.localScale = Vector3.one;
			word.SetActive(true);
			
			float time = 0.5f;
			if (hasPrizeEffect) {
				// The symbol grows from zero to full scale over the same 0.5 s as the word drop.
				symbol.transform.localScale = Vector3.zero;
				TweenParms prize_parms = new TweenParms();
				prize_parms.Prop("localScale", Vector3.one); 
				prize_parms.Ease(EaseType.Linear);
				HOTween.To(symbol.transform, time, prize_parms);
				if (symbol.transform.Find("prize")!=null) {
					GameObject prize = symbol.transform.Find("prize").gameObject;
					prize.SetActive(true);
					prize.GetComponent<PackedSprite>().PlayAnim(0);
				}
			}
			
			TweenParms word_parms = new TweenParms();
			word_parms.Prop("localPosition", new Vector3(pos.x, pos.y-45, pos.z - 5));
			word_parms.Ease(EaseType.EaseOutBounce);
			word_parms.OnComplete(this.chgWordParentBack, symbol, word);
			HOTween.To(word.transform, time, word_parms);
		}
	}
	
	/// <summary>
	/// 播出其他圖示的動畫
	/// </summary>
	private void playPlateWordAnimWithEffect(GameObject symbol){
		//播出動畫
		// 岩石
		if (symbol.transform.Find("effect")!=null && symbol.transform.Find("rock")!=null) {
			// Needs both effect and rock children. Scale is forced to 1 because effect_DropWord
			// calls playPlateWordAnim without the scale-up.
			symbol.SetActive(true);
			symbol.transform.localScale = Vector3.one;
			
			GameObject effect = symbol.transform.Find("effect").gameObject;
			GameObject rock = symbol.transform.Find("rock").gameObject;
			
			// The crash plays at 0 s; 0.425 s later the rock and effect are hidden and the word
			// drops.
			Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
			seq.AppendCallback(this.effect_RockCrash, rock, effect);
			seq.AppendInterval(0.425f);		// 0.425秒，40幀 / 60 FPS(幀)
			seq.AppendCallback(this.effect_DropWord, symbol, rock, effect);
			seq.Play();
		}
	}
	private void effect_RockFall(TweenEvent e){
		// Places the rock above and to the right, tilted -30 degrees, and slides it to its
		// parent's origin in 0.3 s.
		GameObject rock = (GameObject)(((object[])e.parms)[0]);
		rock.transform.localPosition = new Vector3(400f, 800f, -4f);
		rock.transform.localEulerAngles = new Vector3(0f, 0f, -30f);
		rock.SetActive(true);
		
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", Vector3.zero);
		parms.Ease(EaseType.Linear);
		HOTween.To(rock.transform, 0.3f, parms);
	}
	private void effect_RockCrash(TweenEvent e){
		GameObject rock = (GameObject)(((object[])e.parms)[0]);
		GameObject effect = (GameObject)(((object[])e.parms)[1]);
		PackedSprite ps = effect.GetComponent<PackedSprite>();
		// Kills any tween on the rock, so a fall in progress stops before the rock is hidden.
		HOTween.Kill(rock.transform);
		rock.SetActive(false);
		effect.SetActive(true);
		ps.PlayAnim(0);
	}
	private void effect_DropWord(TweenEvent e){
		GameObject symbol = (GameObject)(((object[])e.parms)[0]);
		GameObject rock = (GameObject)(((object[])e.parms)[1]);
		GameObject effect = (GameObject)(((object[])e.parms)[2]);
		rock.SetActive(false);
		effect.SetActive(false);
		playPlateWordAnim(symbol, false);
	}
	
	/// <summary>
	/// 改變 word 的 parent 回來
	/// </summary>
	private void chgWordParentBack(TweenEvent e){
		// parms are {symbol, word}. Makes the word a child of the symbol again once the drop tween
		// completes.
		GameObject parentObj = (GameObject)(((object[])e.parms)[0]);
		GameObject word = (GameObject)(((object[])e.parms)[1]);
		word.transform.parent = parentObj.transform;
	}
	
	private void onSpecialPlateShow(){
		// Plays only the child named symbolLoc_<_specialIconIndex>, with the prize scale-up.
		string symbolID = "symbolLoc_"+_specialIconIndex;
		for(int i=0; i<_plateShowLayer.transform.childCount; i++)
		{
			GameObject symbol = _plateShowLayer.transform.GetChild(i).gameObject;
			if (symbol.name == symbolID) {
				playPlateWordAnim(symbol);
			}
		}
	}
	
	private void onOhterPlateShow(){
		// Every other child that has a word child gets the rock crash and then the word drop.
		for(int i=0; i<_plateShowLayer.transform.childCount; i++)
		{
			GameObject symbol = _plateShowLayer.transform.GetChild(i).gameObject;
			string symbolID = "symbolLoc_"+_specialIconIndex;
			if (symbol.name != symbolID) {
				if (symbol.transform.Find("word")!=null) {
					playPlateWordAnimWithEffect(symbol);
				}
			}
		}
	}


	// 手機版專用的邏輯處理順序
	public override void onPlateShowByIndex(int index){
	    // Same name match as onSpecialPlateShow, but for a given cell index, with the prize
	    // scale-up.
	    string symbolID = "symbolLoc_" + index;
		for(int i=0; i<_plateShowLayer.transform.childCount; i++)
		{
	        GameObject symbol = _plateShowLayer.transform.GetChild(i).gameObject;
	        if (symbol.name == symbolID)
	        {
	            playPlateWordAnim(symbol);
	        }
	    }
	}
	
}

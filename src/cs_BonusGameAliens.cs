/*
 * Runs a timed bonus round in which enemies walk across three lanes and the player taps to send a
 * UFO after them. Play starts the ChangeStep coroutine, which plays a fly-in cut scene, sets the
 * UFO patrolling, then spawns an enemy every second. A Down touch locks input and starts a tween
 * sequence: the UFO moves over the touched object, the catch succeeds or fails according to the
 * gameRule entry for the current round, that round's gameScore entry is shown, and aniComplete
 * either resumes patrol or ends the game. Init fills those arrays from cs_BonusRewardAliens, and
 * resetOther clears the shared round state between plays.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class cs_BonusGameAliens : cs_AbstractBonusGameBase {

	/// <summary>
	/// States of the ChangeStep coroutine; non means no round is running and is what resetOther
	/// restores.
	/// </summary>
	private enum action {
		idle = 0,
		start = 1,
		wonder = 2,
		gameover = 11,
		non = 99
	}
	private action m_state = action.non;

	/// <summary>
	/// Numeric values become effect sound names through playSound, so FAIL plays "bonus_3".
	/// </summary>
	private enum soundType{
		UFOCUTESENCE = 1,
		ATTACK = 2,
		FAIL = 3,
		FAILTOFLOOR = 4
    }

    private cs_BonusRewardAliens _bonusRewardAliens;

	private ScoreBoard _scoreBoard;

	GameObject music, _totalScore;

	/// <summary>
	/// Per-round outcome flags and scores, both indexed by gameCount and taken from the reward
	/// object in Init; gameRule decides whether the UFO catch succeeds, whichever object was
	/// touched.
	/// </summary>
	private bool[] gameRule;
	private int[] gameScore;
	
	private UFO _ufo;
	private EnemyFactory _enemyFactory;
	private ScoreBoxAni _scoreBoxAni;
	/// <summary>
	/// Start and end points of the three walking lanes, filled in Create; entry i of both arrays
	/// shares y and z, so an enemy walks straight along x from -1000 to 1000.
	/// </summary>
	private Vector3[] wonderPath;
	private Vector3[] wonderEndPath;

	/// <summary>
	/// True from a Down touch until aniComplete resumes patrol; while true TouchAction ignores
	/// input, so only one catch sequence runs at a time.
	/// </summary>
	private bool IsCatchState = false;
	
	private Transform _TAGameInfo; 
	private PackedSprite _psGameInfo;

	/// <summary>
	/// Index of the current round, advanced only at the end of each catch sequence.
	/// </summary>
	private int gameCount = 0;
	private int totalScore = 0;

	/// <summary>
	/// When the scene starts without an outside Init call, sets up a round with level 1, three
	/// plays and fixed reward values.
	/// </summary>
	private void Start(){
		if(!_isCreate){
			int[] tmpReward = { 300, 1, 5000, 30 };
			Init(1, 3, tmpReward, 30);
		}
	}

    /// <summary>
    /// Each state schedules its successor by starting a new coroutine rather than looping inside
    /// this one. Timing: start takes about 2.9 s, idle 1 s, then wonder repeats every second until
    /// aniComplete switches to gameover.
    /// </summary>
    System.Collections.IEnumerator ChangeStep(action step)
	{
		m_state = step;
		switch (m_state)
		{
		case action.start:
			yield return new WaitForSeconds(0.1f);
			playSound(soundType.UFOCUTESENCE);
			_ufo.cutScenes();
            gameInfoAni();
			// The cut scene's own sequence runs 1.5 s (0.4 + 1.1 intervals before the beam sweep),
			// so this wait lets it and the game info fade finish before patrol starts.
			yield return new WaitForSeconds(2.8f);
			m_state = action.idle;
			StartCoroutine(ChangeStep(m_state));
			break;

		case action.idle:
            _ufo.idolAnimation();
			yield return new WaitForSeconds(1.0f);
			m_state = action.wonder;
			StartCoroutine(ChangeStep(m_state));
			break;

		case action.wonder:
			createEnemy();
			yield return new WaitForSeconds(1.0f);
			// Stopping every coroutine on this behaviour before restarting the wonder step keeps a
			// single spawn loop alive; aniComplete's own StopAllCoroutines is what ends that loop
			// at game over.
			StopAllCoroutines();
		     StartCoroutine(ChangeStep(m_state));
			break;
		case action.gameover:
			End ();
			break;
		}
		yield break;
	}

	/// <summary>
	/// Timeline of one catch: at 0 s the UFO starts its 0.2 s move and the enemy reaction begins,
	/// at 1.0 s the round's score or an empty box is shown, at 1.8 s aniComplete decides whether
	/// another round follows.
	/// </summary>
	private void playAniSequence(GameObject _go)
	{
        Sequence mySequence = null;
		mySequence = new Sequence(new SequenceParms().AutoKill(true));
        mySequence.AppendCallback(UFOAni, _go);
		mySequence.AppendCallback(byDamageForEnemy, _go);
		mySequence.AppendInterval(1.0f);
		mySequence.AppendCallback(showScoreAni);
		mySequence.AppendInterval(0.8f);
		mySequence.AppendCallback(aniComplete);
		mySequence.Play();
	}

	private void UFOAni(TweenEvent data)
	{
		// AppendCallback packs the extra arguments into an object array, so the GameObject is
		// element 0.
		GameObject _go = (GameObject)((object[])data.parms)[0];
		Vector3 posTmp = _go.transform.position;
		_ufo.attackAnimation(posTmp);
	}

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so seed picks one of the five enemy
    /// templates and inWhere one of the three lanes. The speed comes from the same index in the
    /// factory's speed table.
    /// </summary>
    private void createEnemy()
	{
		int seed = UnityEngine.Random.Range(0, 5);
		int inWhere = UnityEngine.Random.Range(0, 3);
		int _i_seed = _enemyFactory.speed[seed];
		GameObject goTmp = null;
		goTmp = _enemyFactory.create(seed);
		wonderAnimation(inWhere, _i_seed, goTmp);
	}
	
	/// <summary>
	/// Crossing the full 2000-unit lane takes 40/speed seconds; speed 4 gives 10 s and speed 12
	/// about 3.3 s. When the walk finishes, complete destroys the enemy.
	/// </summary>
	private void wonderAnimation(int _inWhere, int _i_seed, GameObject _go)
	{
		int orgI = _i_seed;
		_go.transform.localPosition = wonderPath[_inWhere];

		TweenParms tp1 = new TweenParms();
		tp1.Prop("localPosition", wonderEndPath[_inWhere]);
		tp1.Ease(EaseType.Linear);
		tp1.OnComplete(complete, _go);
		HOTween.To(_go.transform, 40f/orgI, tp1);
	}
	private void complete(TweenEvent data)
	{
		GameObject _go = (GameObject)((object[])data.parms)[0];
		UnityEngine.Object.Destroy(_go);
	}

    /// <summary>
    /// Reads the catch result that TouchAction copied from gameRule, then kills the enemy's walk
    /// tween so the reaction tweens start from its current position.
    /// </summary>
    private void byDamageForEnemy(TweenEvent data)
	{
		GameObject _go = (GameObject)((object[])data.parms)[0];
        Vector3 startPos = _go.transform.position;
        Vector3 startLocPos = _go.transform.localPosition;

		bool _isCatch = _ufo._IsCatch;
		HOTween.Kill(_go.transform);

        if(_isCatch)
        	catchSuccessAnimation(_go, startPos);
        else
        	catchFailAnimation(_go, startPos, startLocPos);
	}

    /// <summary>
    /// After a 0.5 s delay the enemy rises 220 units while its x scale shrinks to 0.1 over 0.8 s;
    /// enemyType2 destroys it when the squash ends.
    /// </summary>
    private void catchSuccessAnimation(GameObject _go, Vector3 startPos)
    {
    	Vector3 endPos = new Vector3(startPos.x,startPos.y + 220,startPos.z);
        TweenParms tp = new TweenParms();

        TweenParms tp3 = new TweenParms();
        tp.Prop("position", endPos);
        tp.Delay(0.5f);
        tp.OnStart(enemyType, _go);
        tp.Ease(EaseType.Linear);

        tp3.Prop("localScale", new Vector3(0.1f,1f,1f));
        tp3.Delay(0.5f);
        tp3.Ease(EaseType.EaseInOutQuad);
        tp3.OnComplete(enemyType2, _go);

        HOTween.To(_go.transform, .8f, tp);
        HOTween.To(_go.transform, .8f, tp3);
    }
    /// <summary>
    /// The enemy hops 100 units up after 0.5 s, then from 1.0 s drops back to the local position it
    /// had when touched, and resetEnemyType sends it walking again.
    /// </summary>
    private void catchFailAnimation(GameObject _go, Vector3 startPos, Vector3 startLocPos)
    {
		Vector3 endPos = new Vector3(startPos.x,startPos.y + 100,startPos.z);
		TweenParms tp = new TweenParms();
		TweenParms tp2 = new TweenParms();
		tp.Prop("position", endPos);
		tp.Delay(0.5f);
		tp.OnStart(enemyType, _go);
		tp.Ease(EaseType.Linear);
		
		tp2.Prop("localPosition", startLocPos);
		tp2.Delay(1f);
		tp2.Ease(EaseType.EaseInOutQuad);
		tp2.OnComplete(resetEnemyType, _go);
		
		HOTween.To(_go.transform, .6f, tp);
		HOTween.To(_go.transform, .3f, tp2);
    }

	private void enemyType(TweenEvent data)
	{
		GameObject _go = (GameObject)((object[])data.parms)[0];
		_go.GetComponent<PackedSprite>().PlayAnim("byDamage");
	}

	private void enemyType2(TweenEvent data)
	{
		GameObject _go = (GameObject)((object[])data.parms)[0];
        UnityEngine.Object.Destroy(_go);
	}

	/// <summary>
	/// Resumes the walk from the current x at the enemy's original speed. The remaining time scales
	/// the full-lane 40/speed seconds by the share of 2000 units left: at x = 0 with speed 8, xx is
	/// 1000, orgI is 20 and the walk takes 2.5 s. The speed index is parsed from the "Alines_N"
	/// name set by EnemyFactory.create.
	/// </summary>
	private void resetEnemyType(TweenEvent data)
	{
		playSound(soundType.FAILTOFLOOR);
		GameObject _go = (GameObject)((object[])data.parms)[0];
		_go.GetComponent<PackedSprite>().PlayAnim("walk");

		Vector3 endPos1 = _go.transform.localPosition;
		Vector3 endPos2 = new Vector3(1000,endPos1.y,endPos1.z);
		float xx = 1000 - endPos1.x;
		float orgI = 40f * xx/2000;
		string[] index = _go.name.Split('_');
		int after = int.Parse(index[1]);
		int _i_seed = _enemyFactory.speed[after];

		TweenParms tp1 = new TweenParms();
		tp1.Prop("localPosition", endPos2);
		tp1.Ease(EaseType.Linear);
		tp1.OnComplete(complete, _go);
		HOTween.To(_go.transform, orgI/_i_seed, tp1);
	}

    /// <summary>
    /// A positive score for the current round is added to the reward record and the running total
    /// and shown; zero or less lights the next empty score box instead.
    /// </summary>
    private void showScoreAni()
	{
		int getScore = gameScore[gameCount];
		if (getScore > 0)
		{
			_bonusRewardAliens.AddPlayerGotScore(getScore);
			totalScore += getScore;
			showScore2(getScore,totalScore,true);
		}
		else
		{
			_scoreBoxAni.showBoxAni();
		}
	}

	/// <summary>
	/// Fades the info sprite in over 1 s, holds it opaque 0.5 s by tweening to the same color, then
	/// fades it out over 0.5 s; meanwhile, after 1.5 s, the panel slides to x = -700. resetOther
	/// moves it back to (0, 100, 0).
	/// </summary>
	private void gameInfoAni()
	{
		Sequence gameInfoA = new Sequence(new SequenceParms().AutoKill(true));

		Vector3 tmp = _TAGameInfo.transform.localPosition;

		Tweener t2 = HOTween.To(_psGameInfo, 1f, new TweenParms()
            .Prop("Color", new Color(1f, 1f, 1f, 1f))
            .Ease(EaseType.Linear));
		gameInfoA.Append(t2);

		Tweener t3 = HOTween.To(_psGameInfo, 0.5f, new TweenParms()
			.Prop("Color", new Color(1f, 1f, 1f, 1f))
			.Ease(EaseType.Linear));
		gameInfoA.Append(t3);

		Tweener t4 = HOTween.To(_psGameInfo, 0.5f, new TweenParms()
			.Prop("Color", new Color(1f, 1f, 1f, 0f))
			.Ease(EaseType.Linear));
		gameInfoA.Append(t4);

		gameInfoA.Play();

		TweenParms _GI = new TweenParms();
		_GI.Prop("localPosition", new Vector3(-700f, tmp.y, tmp.z));
		_GI.Delay(1.5f);
		HOTween.To(_TAGameInfo, .7f, _GI);
	}

	/// <summary>
	/// With three plays, rounds 0 and 1 resume patrol and reopen input, while round 2 takes the
	/// else branch and ends the game, leaving input locked; the counter is incremented afterwards
	/// either way.
	/// </summary>
	private void aniComplete()
	{
		int gplay = this._bonusRewardAliens.getPlayTotal - 1;
		if (gameCount < gplay)
		{
			_ufo.idolAnimation();
			IsCatchState = false;
		}
		else
		{
			m_state = action.gameover;
			StopAllCoroutines();
			StartCoroutine(ChangeStep(m_state));
		}
		gameCount++;
	}

    private void destoryAllGameObject()
	{
		//檢察子物件有沒有要刪除的
		foreach (Transform tf in this._middle.transform.Find("AlinesObject").gameObject.transform) {
			//如果找到了就刪除它
			string dddd = tf.gameObject.name;
			// Only clones match: EnemyFactory names spawned enemies "Alines_N", while the
			// templates are named "AlinesN" without the underscore and so are kept.
			if (dddd == "Alines_0" || dddd == "Alines_1" || dddd == "Alines_2" || dddd == "Alines_3" || dddd == "Alines_4")
				Destroy(tf.gameObject);
		}
	}

	// 音效轉換

	private void playSound(soundType soundId){
		// For example soundType.ATTACK becomes 2 and plays "bonus_2".
		int playSoundId = (int)soundId;
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",playSoundId), false);
	}

	/// <summary>
	/// Spawns a floating score under the jump-score anchor and updates the total display; scTmp is
	/// the round's score, scTmp2 the new total, and flag picks yellow over purple digits.
	/// </summary>
	private void showScore2(int scTmp,int scTmp2,bool flag)
	{
		int getScore = scTmp;
		int getScore2 = scTmp2;

		GameObject _scoreTmp = (GameObject) Instantiate(_score);
		_scoreTmp.transform.parent = _scoreBoard.anchorJumpScore.transform;
		_scoreTmp.transform.localPosition = Vector3.zero;
		_scoreTmp.transform.localScale = Vector3.one;
		_scoreTmp.transform.name = "Score";

		// Instantiated digit children carry a "(Clone)" suffix; this loop renames each
		// "Number{i}(Clone)" to "Number{i}", so every index up to childCount needs such a child.
		Transform anchor = _scoreTmp.transform.Find("Anchor");
		int _numCount = anchor.childCount;
		for(int i = 0 ; i < _numCount; ++i){
			string _newName = "Number" + i.ToString();
			Transform child =_scoreTmp.transform.Find("Anchor/Number" + i.ToString() + "(Clone)");
			child.name = _newName;
		}

		if (flag)
			SetScoreColorByStr(_scoreTmp, "yellow");
		else
			SetScoreColorByStr(_scoreTmp, "purple");

		ShowScore(_scoreTmp, getScore, "WestEffectPop2");
		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
		ShowScore(_totalScore, getScore2);
	}

    /// <summary>
    /// Clears everything a round changes so Init and Play can run again: spawned enemies, outcome
    /// arrays, input lock, UFO and score boxes, info panel position, counters and state.
    /// </summary>
    private void resetOther()
	{
		destoryAllGameObject();
		gameRule = null;
		gameScore = null;
		IsCatchState = false;
		_ufo.reset();
		_scoreBoxAni.reset();
		_TAGameInfo.localPosition = new Vector3(0, 100, 0);
		gameCount = 0;
		totalScore = 0;
		m_state = action.non;
	}
	
	//
	// 方法： 觸碰遊戲
	// 參數： 觸碰用參數
	// 回傳： void
	//

	public override void TouchAction(cs_TouchBoxParam Param) {

		if(IsCatchState)return;
		
		GameObject _gameObj = Param._gameObject;
		string _mouseMode = Param._mouseMode;
		switch(_mouseMode){
		case "Drag":
			break;
		case "Down":
			IsCatchState = true;
			playSound(soundType.ATTACK);
			// The outcome is fixed by the reward table for this round, not by the touch; it must
			// be set before playAniSequence because both UFO.attackAnimation and byDamageForEnemy
			// read it.
			_ufo._IsCatch = gameRule[gameCount];
			playAniSequence(_gameObj);
			break;
		case "Up":
			break;
		}
	}

	//
	// 方法：初始化遊戲
	// 參數： 遊戲等級表參數
	//	   遊戲關卡數
	//	   獎勵參數組
	//	   獎勵上限
	// 回傳： void
	//
	
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum){

		// Create runs once, building the helpers and lanes; later Init calls reuse them.
		if(!_isCreate){
			Create();
		}
		_bonusRewardAliens = new cs_BonusRewardAliens(gameLevel , gamePlay, rewardParams, maxContainerNum);

		base.Init(gameLevel,gamePlay,rewardParams,maxContainerNum);


		// initGameRule has to run before the getters below are read, since they supply the
		// per-round outcome and score arrays.
		_bonusRewardAliens.initGameRule();
		
		int gplay = _bonusRewardAliens.getPlayTotal;
		
		gameRule = new bool[gplay];
		gameScore = new int[gplay];
		
		// Both arrays are indexed by gameCount, from 0 up to getPlayTotal - 1.
		gameRule = this._bonusRewardAliens.getGameRule1;
		gameScore = this._bonusRewardAliens.getBeerScore;
	}

	//
	// 方法： 創建遊戲基底
	// 參數： 
	// 回傳： void
	//
	
	public override void Create(){
		
		_isStart = false;

		HOTween.Init(true, true, true);

		HideScore(_score, 10);
		
		_enemyFactory = new EnemyFactory();
		_enemyFactory.init(_middle.transform.Find("AlinesObject").gameObject);

		_ufo = new UFO();
		_ufo.init(_middle.transform.Find("UFO").gameObject);

		_scoreBoxAni = new ScoreBoxAni();
		_scoreBoxAni.create(_foreground.transform.Find("ScoreBox").gameObject);

        _TAGameInfo = _foreground.transform.Find("GameInfo");
		_psGameInfo = _TAGameInfo.GetComponent<PackedSprite>();
		// Starts fully transparent so gameInfoAni can fade it in.
		_psGameInfo.Color = new Color(1, 1, 1, 0f);

		_scoreBoard = new ScoreBoard();
		_scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);

		// A persistent score instance for the running total, shown as 0 until the first scoring
		// round.
		_totalScore = (GameObject) Instantiate(_score);
		_totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
		_totalScore.transform.localPosition = Vector3.zero;
		_totalScore.transform.localScale = Vector3.one;
		ShowScore(_totalScore, 0);
		
		wonderPath = new Vector3[3];
		wonderEndPath = new Vector3[3];
		wonderPath[0] = new Vector3(-1000,-450,0);
		wonderPath[1] = new Vector3(-1000,-380,2);
		wonderPath[2] = new Vector3(-1000,-320,4);
		wonderEndPath[0] = new Vector3(1000,-450,0);
		wonderEndPath[1] = new Vector3(1000,-380,2);
		wonderEndPath[2] = new Vector3(1000,-320,4);
		_isCreate = true;
	}

	//
	// 方法： 遊戲進行
	// 參數： 
	// 回傳： void
	//
	
	public override void Play(){
		// Starts the state machine at the cut scene; Init must have run so the outcome arrays
		// exist.
		_isStart = true;
		m_state = action.start;
		StartCoroutine(ChangeStep(m_state));
	}

	//
	// 方法： 遊戲結束
	// 參數： 
	// 回傳： void
	//

	public override void End(){
		// Shows the result panel with the player's score and line bet, reports the collected
		// reward, then starts CheckSkipEnd by name.
		this._bonusGame_info.SetEndInfo(this._bonusRewardAliens.GetPlayerGotScore(), this._bonusRewardAliens.GetLineBet());
		this._bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(this._bonusRewardAliens.GetPlayerNowTotalReward());
		_isStart = false;
		StartCoroutine ("CheckSkipEnd");

	}

	//
	// 方法： 遊戲關閉
	// 參數： 
	// 回傳： void
	//

	public override void Close(){
		Reset();
		// The leave message reads the total reward before the reward object is reset and released,
		// so this order must stay.
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(this._bonusRewardAliens.GetPlayerNowTotalReward());
		_bonusRewardAliens.reset();
		_bonusRewardAliens = null;
		cs_slot_main.getInstance.ShowSlot();
		
	}

	//
	// 方法： 遊戲重設
	// 參數： 
	// 回傳： void
	//
	
	public override void Reset(){
		resetOther();
		ShowScore(_totalScore, 0);
		this._bonusGame_info.SetStartInfo();
	}

	//
	// 方法：直接調用完成計算
	// 回傳： void
	//

	public override void SetAutoEndScore(){
		this._bonusRewardAliens.SetPlayerAutoScore();
	}

	/// <summary>
	/// Drives the UFO and the shared Effects sprite: the fly-in cut scene, the left-right patrol,
	/// moving over a target and the success or failure beam. The outer class sets _IsCatch before
	/// attackAnimation to pick the beam outcome.
	/// </summary>
	private class UFO{
		private GameObject GO;
		private Transform[] TAEx = new Transform[2];
		private MeshRenderer[] MeshEx = new MeshRenderer[2];
		private PackedSprite[] PsEx = new PackedSprite[2];
		private GameObject Effects;
		private float go_Zdis;
		private PackedSprite PsHighlightTex;
		private MeshRenderer MeshHighlightTex;
		public bool _IsCatch = false;

		public UFO(){

		}


        public void init(GameObject _go)
		{
			GO = _go;
			// go_Zdis keeps the UFO's scene depth before reset sets its position, so later tweens
			// stay at that depth. Effects is found by name anywhere in the scene.
			go_Zdis = GO.transform.localPosition.z;
			for(int i = 0;i < 2;i++)
			{
				TAEx[i] = GO.transform.Find("EX"+i).GetComponent<Transform>();
				MeshEx[i] = GO.transform.Find("EX"+i+"/EffectPass"+i).GetComponent<MeshRenderer>();
				PsEx[i] = GO.transform.Find("EX"+i+"/EffectPass"+i).GetComponent<PackedSprite>();
			}
			PsHighlightTex = GO.transform.Find("HighlightTex").GetComponent<PackedSprite>();
			MeshHighlightTex = GO.transform.Find("HighlightTex").GetComponent<MeshRenderer>();
			Effects = UnityEngine.GameObject.Find("Effects");
			reset();
		}
        public void cutScenes()
        {
        	// Plays shiny at 0 s, the fly-in and highlight at 0.4 s, and both beam sweeps at 1.5
        	// s.
        	Sequence _UFOCS = new Sequence(new SequenceParms().AutoKill(true));
        	
        	_UFOCS.AppendCallback(shiny);
			_UFOCS.AppendInterval(0.4f);
        	_UFOCS.AppendCallback(ufoAnim);
        	_UFOCS.AppendCallback(highlightChange);
			_UFOCS.AppendInterval(1.1f);
        	_UFOCS.AppendCallback(leftLightEx);
        	_UFOCS.AppendCallback(rightLightEx);
        	_UFOCS.Play();
        }

        public void shiny()
        {
        	// Pops Effects to full scale in 0.2 s, then shrinks it back to 0.2 from 0.2 s.
        	Effects.GetComponent<PackedSprite>().PlayAnim("UFOEffects",0);
			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
            tp.Prop("localScale", new Vector3(1f, 1f, 1f));
            tp2.Prop("localScale", new Vector3(0.2f, 0.2f, 0.2f));
            tp.Ease(EaseType.Linear);
            tp2.Delay(0.2f);
            tp2.Ease(EaseType.Linear);
            HOTween.To(Effects.transform, .2f, tp);
            HOTween.To(Effects.transform, .2f, tp2);
        }

        public void ufoAnim()
        {
        	// Shows the UFO and flies it along a curve through three points to (0, 300), growing
        	// from 0.1 to 0.8 scale over 1.1 s; the first point matches the x and y where reset
        	// leaves it.
        	Sequence _UFOA = new Sequence(new SequenceParms().AutoKill(true));
            GO.GetComponent<MeshRenderer>().enabled = true;
            Vector3[] lookTarPosition = new Vector3[3];
            lookTarPosition[0] = new Vector3(260, 340, go_Zdis);
            lookTarPosition[1] = new Vector3(326, 320, go_Zdis);
            lookTarPosition[2] = new Vector3(0, 300, go_Zdis);

            Tweener t7 = HOTween.To(GO.transform, 1.1f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(lookTarPosition,PathType.Curved))
                .Prop("localScale", new Vector3(0.8f,0.8f,0.8f))
                .Ease(EaseType.Linear));
            _UFOA.Append(t7);
			
            _UFOA.Play();

			HOTween.showPathGizmos = true;
        }

		public void resetHighlightBlue()
		{
			MeshHighlightTex.enabled = true;
			PsHighlightTex.Color = new Color(1f, 1f, 1f, 0f);
		}

        public void highlightChange()
        {
        	// The highlight fades in to 0.75 alpha over 0.3 s, turns cyan from 0.3 s, then fades
        	// out from 0.6 s over 0.5 s.
        	resetHighlightBlue();
			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
			TweenParms tp3 = new TweenParms();
			tp.Prop("Color", new Color(1f,1f,1f,.75f));
			tp2.Prop("Color", new Color(0.6f,1f,1f,.75f));
			tp2.Delay(.3f);
			tp3.Prop("Color", new Color(0.6f,1f,1f,0f));
			tp3.Delay(.6f);
			HOTween.To(PsHighlightTex, .3f, tp);
			HOTween.To(PsHighlightTex, .3f, tp2);
			HOTween.To(PsHighlightTex, .5f, tp3);
        }
        
        public void leftLightEx()
        {
        	// Swings the left beam from +50 to -50 degrees twice, 0.5 s each, while its alpha
        	// fades twice over 0.6 s; rightLightEx mirrors this.
        	MeshEx[0].enabled = true;
        	TAEx[0].localRotation = Quaternion.Euler(0f,0f,50f);
        	PsEx[0].Color = new Color(0.6f,0.6f,1f,1f);
			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
			tp.Prop("localRotation", Quaternion.Euler(0f,0f,-50f));
			tp.Loops(2,LoopType.Restart);
            tp.Ease(EaseType.Linear);
            tp2.Prop("Color", new Color(0.6f,0.6f,1f,0f));
            tp2.Loops(2,LoopType.Restart);
            tp2.Ease(EaseType.EaseInOutQuad);
            HOTween.To(TAEx[0], .5f, tp);
            HOTween.To(PsEx[0], .6f, tp2);
        }

        public void rightLightEx()
        {
        	MeshEx[1].enabled = true;
        	TAEx[1].localRotation = Quaternion.Euler(0f,0f,-50f);
        	PsEx[1].Color = new Color(0.6f,0.6f,1f,1f);
			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
			tp.Prop("localRotation", Quaternion.Euler(0f,0f,50f));
			tp.Loops(2,LoopType.Restart);
            tp.Ease(EaseType.Linear);
            tp2.Prop("Color", new Color(0.6f,0.6f,1f,0f));
            tp2.Loops(2,LoopType.Restart);
            tp2.Ease(EaseType.EaseInOutQuad);
            HOTween.To(TAEx[1], .5f, tp);
            HOTween.To(PsEx[1], .6f, tp2);
        }

        public void idolAnimation()
        {
			// Moves to the left edge x = -463 at patrol speed, then swings between -463 and 463
			// every 1.5 s forever. The first leg's time scales with distance: from x = 0, xx is
			// 463 and orgI about 0.70 s, and the endless leg waits that long before starting.
			TweenParms tp1 = new TweenParms();
			TweenParms tp2 = new TweenParms();
			float xx = GO.transform.localPosition.x + 463;
            
			float orgI = xx * 0.7f / 460;
			Vector3 pos1 = new Vector3(-463,300,go_Zdis);
			Vector3 pos2 = new Vector3(463,300,go_Zdis);
			tp1.Prop("localPosition", pos1);
			tp1.Ease(EaseType.Linear);
			tp2.Prop("localPosition", pos2);
			tp2.Loops(-1,LoopType.Yoyo);
			tp2.Delay(orgI);
			tp2.Ease(EaseType.Linear);
            HOTween.To(GO.transform, orgI, tp1);
            HOTween.To(GO.transform, 1.5f, tp2);
            
        }

        public void attackAnimation(Vector3 _pos)
        {
            // Kills the patrol, then slides to the target's x in 0.2 s keeping height and depth;
            // the completion callback is chosen from _IsCatch at call time.
            HOTween.Kill(GO.transform);
	        Vector3 pos = new Vector3(_pos.x,GO.transform.localPosition.y,GO.transform.localPosition.z);

			TweenParms tp = new TweenParms();
			tp.Prop("localPosition", pos);
			if(_IsCatch){
				tp.OnComplete(attackSuccess);
			}else{
				tp.OnComplete(attackFail);
			}
            HOTween.To(GO.transform, 60.0f/300, tp);
            
        }
 
        public void attackSuccess()
        {
	      	// Places the beam 300 units below the UFO, widens it in 0.5 s, holds 0.7 s, narrows it
	      	// in 0.3 s, then EffectsComplete parks it.
	      	Effects.GetComponent<PackedSprite>().PlayAnim("UFOEffects",1);
	        Vector3 tmp = GO.transform.localPosition;
            Vector3 tmp2 = new Vector3(tmp.x,tmp.y - 300,Effects.transform.localPosition.z);
	        Effects.transform.localPosition = tmp2;
			Effects.transform.localScale = new Vector3(0.1f, 2f, 2f);
			TweenParms tp1 = new TweenParms();
			TweenParms tp2 = new TweenParms();
			TweenParms tp3 = new TweenParms();

            tp1.Prop("localScale", new Vector3(2f, 2f, 2f));
            tp2.Prop("localScale", new Vector3(2f, 2f, 2f));
            tp3.Prop("localScale", new Vector3(0.1f, 2f, 2f));
            tp3.OnComplete(EffectsComplete);

            tp1.Ease(EaseType.EaseInOutQuad);
            tp3.Ease(EaseType.EaseInOutQuad);
            
			Sequence _UFOA = new Sequence(new SequenceParms().AutoKill(true));
			
			Tweener t7 = HOTween.To(Effects.transform, .5f, tp1);
			_UFOA.Append(t7);
			Tweener t8 = HOTween.To(Effects.transform, .7f, tp2);
			_UFOA.Append(t8);
			Tweener t9 = HOTween.To(Effects.transform, .3f, tp3);
			_UFOA.Append(t9);
			_UFOA.Play();
            
        }

        public void attackFail()
        {
		      	// The beam widens in 0.5 s and plays the fail sound; from 0.5 s its alpha flickers
		      	// four times over 0.8 s; from 1.2 s it narrows, first restoring alpha, and
		      	// EffectsComplete parks it at 1.5 s.
		      	Effects.GetComponent<PackedSprite>().PlayAnim("UFOEffects",1);
	        	Effects.transform.localScale = new Vector3(0.1f, 1f, 1f);
		        Vector3 tmp = GO.transform.localPosition;
	            Vector3 tmp2 = new Vector3(tmp.x,tmp.y - 300,Effects.transform.localPosition.z);
		        Effects.transform.localPosition = tmp2;
				Effects.transform.localScale = new Vector3(0.1f, 2f, 2f);
	            
				TweenParms tp1 = new TweenParms();
				TweenParms tp2 = new TweenParms();
				TweenParms tp3 = new TweenParms();
	            tp1.Prop("localScale", new Vector3(2f, 2f, 2f));
	            tp1.OnComplete(failSound);
	            
	            tp2.Prop("Color", new Color(1f,1f,1f,0f));
	            tp2.Loops(4,LoopType.Restart);
	            tp2.Delay(0.5f);
				
	            tp3.Prop("localScale", new Vector3(0.1f, 2f, 2f));
	            tp3.OnStart(resetEffectsLight);
	            tp3.OnComplete(EffectsComplete);
	            
	            tp3.Delay(1.2f);
            
            HOTween.To(Effects.transform, .5f, tp1);
            HOTween.To(Effects.GetComponent<PackedSprite>(), .2f, tp2);
            HOTween.To(Effects.transform, .3f, tp3);
        }

        public void resetEffectsLight()
        {
			Effects.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f,1f);
        }
        
        public void failSound()
        {
			// The literal 3 matches soundType.FAIL of the outer class.
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",3), false);
        }

        public void EffectsComplete()
        {
            // Parks Effects at the UFO position, tiny and opaque, ready for the next beam.
            Vector3 tmp = GO.transform.localPosition;
            Vector3 tmp2 = new Vector3(tmp.x,tmp.y,Effects.transform.localPosition.z);
        	Effects.GetComponent<PackedSprite>().PlayAnim("UFOEffects",0);
	        Effects.transform.localPosition = tmp2;
			Effects.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			Effects.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f,1f);
        }

        public void reset()
        {
            // Stops UFO tweens and hides the UFO, beams and highlight, leaving it small at (260,
            // 340, 0) for the next cut scene.
            HOTween.Kill(GO.transform);
        	Effects.GetComponent<PackedSprite>().PlayAnim("UFOEffects",0);
			Effects.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			GO.transform.localPosition = new Vector3(260,340,0);
			GO.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			MeshEx[0].enabled = false;
        	MeshEx[1].enabled = false;
			MeshHighlightTex.enabled = false;
			GO.GetComponent<MeshRenderer>().enabled = false;
        }
	}

	/// <summary>
	/// Spawns enemies from five scene templates; speed[i] belongs to template i and sets how fast
	/// its clones walk.
	/// </summary>
	private class EnemyFactory{

		private GameObject GO;
		private GameObject[] go_Idg = new GameObject[5];
		public int[] speed = {10,4,8,12,6};
        
        private GameObject goTmp;
        private float orgZ;

		public EnemyFactory(){

		}


        public void init(GameObject _go)
		{
			GO = _go;
			orgZ = GO.transform.position.z;
			for(int i =0;i < go_Idg.Length;i++)
			{
				
				go_Idg[i] = GO.transform.Find("Alines"+i).gameObject;
			}
		}

		public GameObject create(int _id){
			
			// Clones template _id under AlinesObject, turned 180 degrees and at 0.8 scale; the
			// "Alines_N" name is parsed by resetEnemyType and matched by destoryAllGameObject, and
			// _id must be 0 to 4.
			int _after = _id;
            
			Vector3 startPos = new Vector3(-1000,0,orgZ);
            goTmp = GameObject.Instantiate(go_Idg[_after],startPos, Quaternion.identity) as GameObject;
            goTmp.transform.parent = GO.transform;
            goTmp.transform.name = "Alines_" + _after.ToString();
            goTmp.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
            goTmp.transform.localRotation = Quaternion.Euler(0f,180f,0f);
            
		    goTmp.GetComponent<PackedSprite>().PlayAnim("walk");
		    
            return goTmp;
		}
	}

    /// <summary>
    /// Three score boxes; showBoxAni lights them from the last to the first, one per scoreless
    /// round, and reset returns all to state 0.
    /// </summary>
    private class ScoreBoxAni
	{
		public GameObject GO;
        private PackedSprite[] psBox = new PackedSprite[3];
        private int gameCon = 0;

		public ScoreBoxAni()
		{

		}

        public void create(GameObject _go)
		{
			GO = _go;
			for(int i = 0;i < 3;i++)
			{
				psBox[i] = GO.transform.Find("ScoreTmp"+i).GetComponent<PackedSprite>();
			}
			reset();
		}

        public void showBoxAni()
        {
        	int i = 2 - gameCon;
	       	psBox[i].PlayAnim("State",1);
	        gameCon++;
        }

        public void reset()
        {
	        gameCon = 0;
			for(int i = 0; i < 3; i++)
			{
				psBox[i].PlayAnim("State",0);
			}
        }
	}

	/// <summary>
	/// Holds the anchors under which the floating round score and the total score instances are
	/// parented.
	/// </summary>
	private class ScoreBoard{
		
		private GameObject _Gobj;
		private GameObject _anchorJumpScore;
		private GameObject _anchorTotalScore;
		

		public ScoreBoard(){
			
		}
		public void Create(GameObject scoreboard){
			_Gobj = scoreboard;
			_anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
			_anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;
			Reset();
		}
		
		
		public GameObject anchorJumpScore
		{
			
			get { return _anchorJumpScore;	}
			
		}
		public GameObject anchorTotalScore
		{
			
			get { return _anchorTotalScore;	}
			
		}
		public void Reset(){
			
		}
	}
}

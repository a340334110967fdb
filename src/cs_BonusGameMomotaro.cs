/*
 * Runs a bonus mini-game in which three enemies pop up at random from cover, and each tap on an
 * enemy's touch area throws a riceball from the companion paired with it. After five counted
 * throws the game ends. Create builds NPC and MOMOTARO wrappers from child objects of _middle and
 * score displays from _foreground. Play then steps through ChangeStep (start, then attack) and
 * starts the RandEnemyAppear spawn loop. TouchAction, Process and momotaroAttack handle one throw
 * at a time, gated by isAnimPlay. Each NPC's flags (isAnim, isHit, isEscape, isQuick) coordinate
 * the HOTween tweens and the coroutine timers that move it up and down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Holoville.HOTween;

public class cs_BonusGameMomotaro : cs_AbstractBonusGameBase {

	private PackedSprite _riceball;
	private PackedSprite _effect;

	private GameObject _weedR;
	private GameObject _weedRF;
	private GameObject _rockR;

	private GameObject _weedL;
	private GameObject _weedLF;

	private GameObject _jumpScore;
	private PackedSprite _Hint;

	/// <summary>
	/// _enemy, _momotaro, _touchfield and attackPosition are parallel arrays: index 0 is oniL/bird,
	/// 1 is bear/monkey, 2 is oniR/dog. Static fields are initialised before any instance
	/// initialiser runs, so ENEMY_NUM is already 3 here even though it is declared below.
	/// </summary>
	private NPC[] _enemy = new NPC[ENEMY_NUM];
	private MOMOTARO[] _momotaro = new MOMOTARO[ENEMY_NUM];


	/// <summary>
	/// Counts throws made at an idle enemy. It is passed to GetNumScore before being incremented,
	/// the display shows 5 minus it, and reaching 5 ends the game.
	/// </summary>
	private int riceball_num;
	private static int ENEMY_NUM = 3;
	private GameObject[] _touchfield = new GameObject[ENEMY_NUM];

	private ScoreBoard _scoreBoard;
	private GameObject _totalScore;
	private GameObject _riceNum;
	private GameObject getScore;
	/// <summary>
	/// Blocks new taps while a throw is in progress. TouchAction sets it; momotaroAttack, a tap on
	/// a non-idle enemy, and entering the attack state clear it.
	/// </summary>
	private bool isAnimPlay = false;
	/// <summary>
	/// Stays true until the first accepted tap, which fades out the hint sprite.
	/// </summary>
	private bool firstClick = false;
	private int totalScore;
	private GameObject music;
	private Vector3[] attackPosition = new Vector3[ENEMY_NUM];
	private cs_BonusRewardMomotaro _bonusRewardMomotaro = null;
	/// <summary>
	/// TouchAction accepts taps only in attack, and RandEnemyAppear keeps spawning until this
	/// becomes gameover.
	/// </summary>
	private action m_state = action.non;

	//---------------------------------------------------------------
	//-- Class NPC
	//---------------------------------------------------------------
	private class NPC{
		//GameObject
		public GameObject G_obj;
		public PackedSprite ps_obj;
		//Position
		private Vector3 OrigPosition;
		/// <summary>
		/// isOniR or isOniL picks one of three fixed raised positions in appear; with neither set
		/// the middle position is used. isAnim stays true from appear or back until the back tween
		/// finishes.
		/// </summary>
		public bool isOniR;
		public bool isOniL;
		public bool isAnim;
		public bool isHit;
		public bool isQuick;
		public bool isEscape;

		//--------------------------------
		public NPC () {
		}
		//initial
		public void Init(){
			// Restores the home position captured in create and clears every state flag except the
			// side flags.
			this.G_obj.transform.localPosition = this.OrigPosition;
			this.ps_obj.StopAnim ();
			this.isAnim = false;
			this.isHit = false;
			this.isQuick = false;
			this.isEscape = false;
		}

		//-------------------------------------------
		public void create (GameObject _obj, bool OniR = false,bool OniL =false) {
			this.G_obj = _obj;
			this.isOniL = OniL;
			this.isOniR = OniR;

			// The PackedSprite must be on the same object, so tweens on ps_obj.transform move
			// G_obj. Whatever localPosition the object has at create time becomes its home
			// position.
			this.ps_obj = this.G_obj.GetComponent <PackedSprite> ();
			//get cur position
			Vector3 orig_pos = this.G_obj.transform.localPosition;
			//座標保存position
			this.OrigPosition = orig_pos;
			this.Init ();
		}

		public void setAni (string active)
		{
			// The literal "Stop" stops the sprite; any other string is played as an animation
			// name.
			if (active == "Stop") {
				this.ps_obj.StopAnim ();
			} else {
				this.ps_obj.PlayAnim (active);
			}
		}

		public Vector3 getPosition()
		{ return this.G_obj.transform.localPosition;
		}

		//-------------------------------------------
		void UpComplete()
		{
			this.setAni("idle");
		}
		/// <summary>
		/// Runs when the back tween completes. Clearing isAnim here makes the enemy eligible to be
		/// picked again by RandEnemyAppear.
		/// </summary>
		void DownComplete()	{
			this.isAnim = false;
			this.isHit=false;
			this.isEscape=false;
		}

		/// <summary>
		/// Random.Range(0, 2) returns 0 or 1, so even without quick about half of appearances are
		/// quick: 0.2 s instead of 0.8 s. UpComplete switches to idle when the enemy arrives.
		/// </summary>
		public void appear(bool quick = false){
			this.isAnim =true;

			// ランダムに0か1を返却
			int quickRandom = UnityEngine.Random.Range (0, 2);
			if (quickRandom == 0 || quick) {
				this.isQuick = true;
			} else {
				this.isQuick = false;
			}

			TweenParms parms = new TweenParms();

			if (this.isOniR) {
				parms.Prop ("localPosition",new Vector3 ( 436f, -71f,-5f));
			} else if(this.isOniL){
				parms.Prop ("localPosition", new Vector3(-393f, -4f,-0f));
			}else{
				parms.Prop ("localPosition", new Vector3(9f,59f,10f));
			}

			parms.Ease(EaseType.Linear);
			parms.OnComplete(UpComplete);

			if (this.isQuick) {
				HOTween.To (this.ps_obj.transform, 0.2f, parms);
			} else {
				HOTween.To (this.ps_obj.transform, 0.8f, parms);
			}
		}

		/// <summary>
		/// A hit enemy always retreats over 0.8 s. Otherwise it takes 0.2 s when it rose quickly,
		/// or when quick is set without notquick. For example, loss passes quick=true, so an escape
		/// takes 0.2 s.
		/// </summary>
		public void back(bool quick =false,bool notquick =false){
			this.isAnim =true;
			
			TweenParms parms = new TweenParms();
			parms.Prop ("localPosition", this.OrigPosition);
			parms.Ease(EaseType.Linear);
			parms.OnComplete(DownComplete);

			if (!this.isHit) {
				if (this.isQuick || (quick && !notquick)) {
					HOTween.To (this.ps_obj.transform, 0.2f, parms);
				} else {
					HOTween.To (this.ps_obj.transform, 0.8f, parms);
				}
			} else {
				HOTween.To (this.ps_obj.transform, 0.8f, parms);
			}

		}
		/// <summary>
		/// Returns an empty string when no animation is playing; enemycircle treats that as "at
		/// rest".
		/// </summary>
		public string getCurAnimName()
		{
			if( ps_obj.IsAnimating() )
			{
				return ps_obj.GetCurAnim().name;
			}
			else
			{
				return string.Empty;
			}
		}

		// あと何フレームでバックするかを可変に
		public void changeBackAnimFrame(float speed)
		{
			// Sets the frame rate of the "back" animation so the clip keeps pace with the fast or
			// slow retreat tween.
			this.ps_obj.GetAnim("back").framerate = speed;
		}
	}// End Class NPC

	/// <summary>
	/// Wraps one companion sprite, saving its home position like NPC does. Init also restarts its
	/// idle animation.
	/// </summary>
	private class MOMOTARO{
		//GameObject
		public GameObject G_obj;
		private PackedSprite ps_obj;
		//Position
		private Vector3 OrigPosition;
		
		//--------------------------
		public MOMOTARO (){
		}
		//initial
		public void Init(){
			this.G_obj.transform.localPosition = this.OrigPosition;
			this.setAni("idle");
		}
		
		//-------------------
		public void create (GameObject _obj) {
			this.G_obj = _obj;
			this.ps_obj = this.G_obj.GetComponent <PackedSprite> ();
			//get cur position
			Vector3 orig_pos = this.G_obj.transform.localPosition;
			//座標保存position
			this.OrigPosition = orig_pos;
			this.Init ();
		}
		
		public void setAni (string active)
		{
			if (active == "Stop") {
				this.ps_obj.StopAnim ();
			} else {
				this.ps_obj.PlayAnim (active);
			}
		}

		public Vector3 getPosition()
		{ return this.G_obj.transform.localPosition;
		}
	}  // End Class MOMOTARO
	
	
	//---------------------------------------------------------------
	//-- Class ScoreBoard
	//---------------------------------------------------------------
	private class ScoreBoard{
		//-----------------------------------------------------
		//-- プロパティ
		//-----------------------------------------------------
		public GameObject anchorJumpScore{ // ジャンプスコア表示アンカー
			get{ return this._anchorJumpScore; }
		}
		public GameObject anchorTotalScore{	// 合計スコア表示アンカー
			get{ return this._anchorTotalScore; }
		}
		//-----------------------------------------------------
		//-- メンバ変数
		//-----------------------------------------------------
		private GameObject _Gobj;					// スコアボードのゲームオブジェクト
		private GameObject _anchorJumpScore;		// ジャンプスコア表示アンカー
		private GameObject _anchorTotalScore;		// 合計スコア表示アンカー
		
		/// <summary>
		/// Finds the two anchors by exact child name under the given score board.
		/// </summary>
		public void Create(GameObject scoreboard){
			this._Gobj = scoreboard;
			// ジャンプスコア表示アンカー
			this._anchorJumpScore = this._Gobj.transform.Find ("AnchorJumpScore").gameObject;
			// トータルスコアタイトルの横に表示
			this._anchorTotalScore = this._Gobj.transform.Find ("AnchorTotalScore").gameObject;
			Reset ();
		}
		
		public void Reset(){
		}
	} // End Class ScoreBoard

	private enum action
	{
		idle = 0,
		start = 1,
		attack = 2,
		gameover = 11,
		non = 99,
	}

	void Start(){
		// Only when Init has not run yet, the game initialises itself with fixed default
		// arguments.
		if(!this._isCreate) {
			int[] _tmpArray = {300,1,5000,30};
			Init(1,2,_tmpArray,10);
		}
	}

	//---------------------------------------------------------------
	//-- Public
	//---------------------------------------------------------------
	/// <summary>
	/// Starts the bonus game.
	/// </summary>
	public override void Play () {
		// Start immediately chains to attack, which opens taps and, after 1 s, starts the spawner.
		this._isStart = true;
		StartCoroutine(ChangeStep(action.start));
	}

	private void resetObject()
	{
		this.isAnimPlay =false;
		this.firstClick =true;
		this.totalScore =0;
		this.riceball_num =0;

		// HOTween.Kill stops every running tween first, so none can move an object after Init
		// restores its home position.
		HOTween.Kill ();
		
		for (int i = 0; i < ENEMY_NUM; i++) {
			this._enemy [i].Init ();
			this._momotaro[i].Init ();
		}
		this._Hint.Color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Init the specified gameLevel, gamePlay, rewardParams and maxContainerNum.
	/// </summary>
	/// <param name="gameLevel">Game level.</param>
	/// <param name="gamePlay">Game play.</param>
	/// <param name="rewardParams">Reward parameters.</param>
	/// <param name="maxContainerNum">Max container number.</param>
	public override void Init (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
		// Scene objects are built only once, but each Init call creates a new reward object from
		// its arguments before base.Init runs.
		if(!this._isCreate) { Create(); }

		if (GameConfig.DEBUG) {
			Debug.Log("Play : " + gamePlay);
		}
		this._bonusRewardMomotaro = new cs_BonusRewardMomotaro(gameLevel,gamePlay,rewardParams,maxContainerNum);
		base.Init(gameLevel,gamePlay,rewardParams,maxContainerNum);
	}
	/// <summary>
	/// Create this instance.
	/// </summary>
	public override void Create () {
		// Calls HOTween.Init here, before any tween in this class is created.
		HOTween.Init (true, true, true);
		this.firstClick = true;

		//Init enemys
		NPC ENM;// Enemy(NPC)
		MOMOTARO mmaro;//MOMOTARO
		GameObject touchtmp;
		
		ENM = new NPC();
		// Enemy order matters: the index must match the touch field, the companion, attackPosition
		// and WeedMoveType, where 0 shakes the left weeds, 2 the right ones, and 1 none.
		ENM.create (this._middle.transform.Find ("oniL").gameObject, false, true);
		this._enemy [0] = ENM;
		touchtmp = this._middle.transform.Find ("oniL_touch").gameObject;
		this._touchfield [0] = touchtmp;
		
		ENM = new NPC();
		ENM.create (this._middle.transform.Find ("bear").gameObject, false, false);
		this._enemy [1] = ENM;
		touchtmp = this._middle.transform.Find ("bear_touch").gameObject;
		this._touchfield [1] = touchtmp;
		
		ENM = new NPC();
		ENM.create (this._middle.transform.Find ("oniR").gameObject, true, false);
		this._enemy [2] = ENM;
		touchtmp = this._middle.transform.Find ("oniR_touch").gameObject;
		this._touchfield [2] = touchtmp;
		
		//初期化----------------------
		mmaro = new MOMOTARO();
		// Companions are stored in the same index order as the enemies they attack.
		mmaro.create (this._middle.transform.Find ("bird").gameObject);
		this._momotaro [0] = mmaro;
		
		mmaro = new MOMOTARO();
		mmaro.create (this._middle.transform.Find ("monkey").gameObject);
		this._momotaro [1] = mmaro;
		
		mmaro = new MOMOTARO();
		mmaro.create (this._middle.transform.Find ("dog").gameObject);
		this._momotaro [2] = mmaro;
		
		// 動くものに必要なやつ
		this._weedR = this._middle.transform.Find ("weedR").gameObject;
		this._weedRF = this._middle.transform.Find ("weedRF").gameObject;
		this._rockR = this._middle.transform.Find ("stoneR").gameObject;
		this._weedL = this._middle.transform.Find ("weedL").gameObject;		
		this._weedLF = this._middle.transform.Find ("weedLF").gameObject;
		
		//riceballの読み込み
		this._riceball = this._middle.transform.Find ("riceball").gameObject.GetComponent <PackedSprite>();
		this._effect = this._middle.transform.Find ("effect").gameObject.GetComponent <PackedSprite>();
		this._effect.Hide (true);
		
		//--------------------------------------------------------
		//Score
		//-------------------
		this._jumpScore = this._foreground.transform.Find ("jumpScore").gameObject;
		this._scoreBoard = new ScoreBoard ();
		this._scoreBoard.Create (this._foreground.transform.Find ("ScoreBoard").gameObject);
		//トータルスコア-------------------
		this._totalScore = (GameObject) Instantiate(this._score);
		this._totalScore.transform.parent = this._scoreBoard.anchorTotalScore.transform;
		this._totalScore.transform.localPosition = Vector3.zero;
		this._totalScore.transform.localScale = Vector3.one;
		ShowScore (this._totalScore, 0);


		// 残数のスコア
		this._riceNum = (GameObject) Instantiate(this._score);
		this._riceNum.transform.parent = this._foreground.transform.Find("tmpScore").gameObject.transform;
		this._riceNum.transform.localPosition = Vector3.one;
		this._riceNum.transform.localScale = Vector3.one;
		ShowScore (this._riceNum, 5);

		// 攻撃位置
		Vector3 vec_tmp = new Vector3(-369f,128f,-15);
		// These are the target points for the riceball at each enemy index; the hit effect is
		// placed at the same point with z raised by 5.
		this.attackPosition [0] = vec_tmp;
		vec_tmp = new Vector3(23f,208f,-15);
		this.attackPosition [1] = vec_tmp;
		vec_tmp = new Vector3(396f,65f,-15);
		this.attackPosition [2] = vec_tmp;

		//Hintについて
		this._Hint = this._foreground.transform.Find ("hint").gameObject.GetComponent <PackedSprite>();

		// Marks creation as done so later Start or Init calls do not rebuild the objects.
		this._isCreate = true;
	}
	
	/// <summary>
	/// Touchs the action.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public override void TouchAction (cs_TouchBoxParam param) {
		// isAnimPlay is set before the coroutine starts, so another Down touch arriving before the
		// throw finishes is ignored.
		if(param._mouseMode.Equals("Down") && this.isAnimPlay ==false && this.m_state == action.attack)
		{
			this.isAnimPlay =true;
			StartCoroutine ("Process",param._gameObject);

		}
	}


	//-----------------------------------------------------
	//-- Private ロジック系
	//-----------------------------------------------------
	private void showScore2(int scTmp, int scTmp2, GameObject targetGObj, int setcolor = 0){
		// Places _jumpScore at the target's position (z forced to -5) and pops a new score
		// instance 10,100 above it showing scTmp. The total display is then set to scTmp2.
		int _scoreA = scTmp;
		int _scoreB = scTmp2;

		GameObject jumpScoreObj = (GameObject) Instantiate(this._score);
		Vector3 pos00 = targetGObj.transform.localPosition;

		pos00.z = -5;

		this._jumpScore.transform.localPosition =pos00 ;
		jumpScoreObj.transform.parent = this._jumpScore.transform;
		jumpScoreObj.transform.localPosition = new Vector3(10f,100f, 0.0f);
		jumpScoreObj.transform.localScale = Vector3.one;
		ShowScore (jumpScoreObj, _scoreA,"WestEffectPop");

		SetScoreColor (jumpScoreObj, setcolor);
		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay",false);

		ShowScore (this._totalScore, _scoreB);
	}

	// soundを鳴らす
	private enum soundType{
		ATTACKWITHRICE =1,
		ESCAPE =2,
	}

	//効果音鳴らす
	private void playSound(soundType soundId){
		int tmp = (int)soundId;
		// Builds the sound name from the enum value, for example ESCAPE (2) plays "bonus_2".
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", tmp), false);
	}

	private void WeedMove( bool isR,GameObject weed)
	{
		// Shakes an object along x and returns it to A over 0.5 s. With A.x = 100 and isR true it
		// goes 90, 110, then 100; with isR false it goes 110, 90, then 100.
		Vector3 A = weed.transform.localPosition;

		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		TweenParms parms3 = new TweenParms();
		Sequence seq     = new Sequence();

		float floatX;
		if(isR) floatX = -10;
		else    floatX = 10;

		parms1.Prop("localPosition", new Vector3(A.x+floatX, A.y, A.z)).Ease(EaseType.Linear);
		seq.Append(HOTween.To(weed.transform, 0.2f, parms1));

		parms2.Prop("localPosition", new Vector3(A.x-floatX, A.y, A.z)).Ease(EaseType.Linear);
		seq.Append(HOTween.To(weed.transform, 0.2f, parms2));

		parms3.Prop("localPosition", new Vector3(A.x, A.y, A.z)).Ease(EaseType.Linear);
		seq.Append(HOTween.To(weed.transform, 0.1f, parms3));

		seq.Play();
	}

	IEnumerator WeedMoveType(int num){
		// Index 1 (the middle enemy) has no cover to shake. On each side the front layer follows
		// the back layer after 0.1 s.
		if (num == 0) {
			this.WeedMove(false, this._weedL);
			yield return new WaitForSeconds(0.1f);
			this.WeedMove (false, this._weedLF);
		} else if (num == 2) {
			this.WeedMove(true, this._weedR);
			yield return new WaitForSeconds(0.1f);
			this.WeedMove (true, this._weedRF);
			this.WeedMove (true, this._rockR);
		}

	}
	//---------------
	//circle1回目
	IEnumerator enemycircle (int num) {
		//Circle開始
		NPC enemy = this._enemy[num];
		// A cycle starts only for an enemy that is neither hit nor escaping and is not animating.
		// After the 0.8 s rise it hands over to enemycircle2.
		string nameAnim = enemy.getCurAnimName ();
		if(enemy.isHit == false && enemy.isEscape == false  && nameAnim == string.Empty){
			this.enemyAppear(num, false);
			yield return new WaitForSeconds (0.8f);
			StartCoroutine (enemycircle2 (num));
		}
	}
	//circle2回目
	IEnumerator enemycircle2 (int num) {
		NPC enemy = this._enemy[num];
		string nameAnim = enemy.getCurAnimName ();
		
		if (enemy.isHit == false && enemy.isEscape == false) {
			// If a hit changed the animation in the meantime, the cycle stops here; otherwise the
			// enemy idles for 1.5 s and then may retreat.
			if (nameAnim == "appear" || nameAnim == "idle") {
				enemy.setAni ("idle");
				yield return new WaitForSeconds (1.5f);
				enemycircle3 (num);
			}
		}
	}
	//circle3回目
	void enemycircle3 (int num) {
		NPC enemy = this._enemy[num];
		//back用
		string nameAnim = enemy.getCurAnimName ();
		
		// It retreats only if it is still idle, so a hit or escape during the idle wait takes over
		// the retreat instead.
		if (nameAnim == "idle") {
			this.enemyBack (num, false);	//back
		}
	}
	//---------------
	//出現
	void enemyAppear(int num, bool quick = false) {
		NPC enemy = this._enemy[num];
		enemy.appear(quick);
		enemy.setAni ("appear");
		StartCoroutine (WeedMoveType(num));
	}
	//引っ込む
	void enemyBack(int num,bool quick =false) {
		NPC enemy = this._enemy[num];
		if(quick || enemy.isQuick){
			// A frame rate of 19 pairs with the 0.2 s tween and 6.6 with the 0.8 s one. As in
			// back, quick or isQuick selects the fast value.
			enemy.changeBackAnimFrame(19);
		}else{
			enemy.changeBackAnimFrame(6.6f);
		}
		
		//escapeの場合のみ
		if (enemy.isEscape) {
			// Only retreats started by loss play the escape sound.
			this.playSound(soundType.ESCAPE);
		}
		enemy.back (quick);

		enemy.setAni ("back");
		StartCoroutine (this.WeedMoveType(num));
	}

	//---------------
	//> hit
	IEnumerator enemyHit (int num) {
		// Plays the hit animation, waits 0.5 s, then shakes the cover and retreats. Because isHit
		// is set, back uses the 0.8 s duration.
		NPC enemy = this._enemy[num];
		//hit-animation
		enemy.setAni ("hit");
		string nameAnim = enemy.getCurAnimName ();
		
		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine (this.WeedMoveType(num));
		enemy.back(false, true);
	}
	//---------------

	IEnumerator RandEnemyAppear(){
		
		// Random.Range(0, ENEMY_NUM) excludes its upper bound, so it returns 0 to 2. A busy enemy
		// costs a 0.5 s retry; otherwise a cycle starts after 0.1 s and the loop pauses 1 s more.
		while(this.m_state != action.gameover)
		{
			//ランダム
			int randTmp = UnityEngine.Random.Range(0, ENEMY_NUM);
			NPC enemy = this._enemy[randTmp];
			if(enemy.isAnim){
				yield return new WaitForSeconds(0.5f);
			}else{
				yield return new WaitForSeconds(0.1f);
				StartCoroutine (enemycircle(randTmp));
				randTmp = UnityEngine.Random.Range(1,4);
				float tmTmp = randTmp;
				yield return new WaitForSeconds(1.0f);
			}
		}
	}
	//逃げるとき
	private void loss(int num){
		// Setting isEscape before enemyBack makes it play the escape sound and clears the flag
		// again through DownComplete.
		NPC enemy = this._enemy[num];
		enemy.isEscape = true;
		enemyBack(num,true);
	}

	IEnumerator beHited (int num,int Score) {
		NPC enemy = this._enemy[num];
		// The 0.2 s wait matches the riceball's first flight leg before the hit animation and
		// score popup start. totalScore already includes this score because Process added it
		// first.
		enemy.isHit = true;
		yield return new WaitForSeconds(0.2f);
		
		StartCoroutine(enemyHit(num));
		showScore2(Score,totalScore , enemy.G_obj);
	}

	/// <summary>
	/// Finds the index of the touched field. A touched object that matches no field leaves secNum
	/// at 0.
	/// </summary>
	IEnumerator Process(GameObject targetGObj) {
		//Riceball hit
		int secNum = 0;
		
		//ゲームのobject名を拾う
		for (int i = 0; i < ENEMY_NUM; i++) {
			if(this._touchfield [i] == targetGObj) {
				secNum = i;
				break;
			}
		}
		
		//初期hintについて
		if (this.firstClick) {
			//hint消す
			TweenParms parms7 = new TweenParms();
			parms7.Prop("Color", new Color(1f, 1f, 1f, 0f));
			HOTween.To(this._Hint, 1f, parms7);
			this.firstClick = false;
		}
		
		string nameAnim = this._enemy [secNum].getCurAnimName ();
		// Only a fully raised, idle enemy counts. A tap at any other moment spends no riceball and
		// just reopens the gate.
		if (nameAnim == "idle") {
			// The throw count before increment is passed in, so the first throw asks for index 0.
			// A score of 0 or less takes the miss path in momotaroAttack.
			int Score = this._bonusRewardMomotaro.GetNumScore(this.riceball_num);
			this.riceball_num++;
			
			this.ShowScore (this._riceNum, (5-this.riceball_num));
			
			if(Score > 0)
			{
				// isHit is set at once so the running appear/idle cycle stops and the retreat uses
				// hit timing.
				this._enemy [secNum].isHit = true;
			}

			totalScore += Score;
			//attack
			StartCoroutine (momotaroAttack(secNum,Score));
			if (this.riceball_num == 5)
			{
				// On the fifth throw the state becomes gameover, which rejects further taps and
				// ends the spawn loop at its next check. The current throw still plays out.
				StartCoroutine(ChangeStep(action.gameover));
			}

			yield return new WaitForSeconds(1);
		} else {
			//リセット
			this.isAnimPlay =false;
		}
	}

	IEnumerator ChangeStep(action status)
	{
		// The state is set before the switch, so TouchAction and RandEnemyAppear see the new value
		// at once. Gameover waits 2 s, sends the score, then calls End.
		this.m_state = status;

		switch( m_state )
		{
			case action.start:
				StartCoroutine(ChangeStep(action.attack));
				break;
				
			case action.attack:
				this.isAnimPlay =false;
				yield return new WaitForSeconds(1);
				StartCoroutine("RandEnemyAppear");
				break;

			case action.gameover:
				yield return new WaitForSeconds(2);
				this._bonusRewardMomotaro.sendScore();
				this.End();
				break;
		}

	}

	//attack時、スコアとn番目
	IEnumerator momotaroAttack(int num,int score)
	{
		// Two sequences are built but only one is played: seq for a hit, seq2 for a miss. For
		// target (23, 208), the hit path flies there in 0.2 s, then to (-27, 238) and (-77, 148).
		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		Sequence seq     = new Sequence();
		Sequence seq2    = new Sequence();

		//桃太郎攻撃
		Vector3 vec_src = this._momotaro [num].getPosition ();
		this._riceball.transform.localPosition = vec_src;
		Vector3 vec_tar = this.attackPosition [num];

		//animation開始
		this._momotaro [num].setAni ("attack");

		this._riceball.Color = new Color(1f, 1f, 1f, 1f);

		// 桃太郎
		parms1.Prop("localPosition",vec_tar).Ease(EaseType.Linear);
		seq.Append( HOTween.To(this._riceball.transform, 0.2f, parms1));
		// 一撃目
		parms1 = new TweenParms();
		parms1.Prop("localPosition",new Vector3(vec_tar.x-50, vec_tar.y+30, vec_tar.z))
		.Ease(EaseType.Linear);
		seq.Append( HOTween.To(this._riceball.transform, 0.1f, parms1));
		// 二撃目
		parms1 = new TweenParms();
		parms1.Prop("localPosition",new Vector3(vec_tar.x-100, vec_tar.y-60, vec_tar.z))
		.Ease(EaseType.Linear);
		seq.Append( HOTween.To(this._riceball.transform, 0.1f, parms1));
		
		//end=================================================
		parms1 = new TweenParms();
		parms1.Prop("localPosition",vec_tar).Ease(EaseType.Linear);
		seq2.Append( HOTween.To(this._riceball.transform, 0.2f, parms1));
		parms2 = new TweenParms();
		parms2.Prop("localPosition",new Vector3(vec_tar.x+50, vec_tar.y+20, vec_tar.z))
		.Ease(EaseType.Linear);
		seq2.Append( HOTween.To(this._riceball.transform, 0.2f, parms2));
		
		parms2 = new TweenParms();
		parms2.Prop("localPosition",new Vector3(vec_tar.x+100, vec_tar.y-75, vec_tar.z))
		.Ease(EaseType.Linear);
		seq2.Append( HOTween.To(this._riceball.transform, 0.3f, parms2));
		
		// On a hit the riceball fades after a 0.3 s delay, and the effect appears at the target
		// 0.2 s after the throw for 0.2 s.
		if (score > 0) {
			seq.Play();
			this.playSound(soundType.ATTACKWITHRICE);
			//リセット
			parms2 = new TweenParms();
			parms2.Prop("Color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.Linear).Delay(0.3f);
			HOTween.To(this._riceball, 0.3f, parms2);
			//HitAction
			StartCoroutine (beHited(num, score));

			
			//effect------------------------------
			//point
			Vector3 desposition = vec_tar;
			desposition.z += 5;
			this._effect.transform.localPosition = desposition;
			yield return new WaitForSeconds(0.2f);
			this._effect.Hide (false);
			this._effect.PlayAnim ("hit");
			yield return new WaitForSeconds(0.2f);
			this._effect.Hide (true);
			//effect------------------------------end
			
		} else {
			seq2.Play ();
			this.playSound (soundType.ATTACKWITHRICE);
			//escape呼びます
			this.loss (num);
			//リセット
			parms2 = new TweenParms ();
			parms2.Prop ("Color", new Color(1f, 1f, 1f, 0f)).Ease (EaseType.Linear).Delay (0.2f);
			HOTween.To (this._riceball, 0.2f, parms2);
			yield return new WaitForSeconds (0.4f);
		}
		
		// The companion returns to idle and the gate reopens 0.5 s later. A hit throw occupies
		// about 0.9 s, and a miss about 0.9 s as well (0.4 + 0.5).
		this._momotaro [num].setAni ("idle");
		yield return new WaitForSeconds (0.5f);
		this.isAnimPlay = false;
	}

	/// <summary>
	/// Ends the bonus game.
	/// </summary>
	public override void End () {
		// Reports the player's score and line bet for the end screen, sends the collected total
		// reward, then starts the CheckSkipEnd coroutine by name.
		this._bonusGame_info.SetEndInfo(this._bonusRewardMomotaro.GetPlayerGotScore(), this._bonusRewardMomotaro.GetLineBet());
		this._bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(this._bonusRewardMomotaro.GetPlayerNowTotalReward());
		this._isStart = false;
		StartCoroutine("CheckSkipEnd");
	}
	
	public override void Close() {
		// Reset runs while the reward object still exists; it is cleared after the leave message
		// uses its total reward.
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(this._bonusRewardMomotaro.GetPlayerNowTotalReward());
		this._bonusRewardMomotaro = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	public override void Reset() {
		this.resetObject ();
		// Sets the state to non after resetObject, so taps are refused until Play runs again.
		this.m_state = action.non;
		ShowScore (this._totalScore, 0);
		ShowScore (this._riceNum, 5);
		this._bonusGame_info.SetStartInfo();
	}
	public override void SetAutoEndScore() {
		// Passes the auto-end request on to the reward object created by the last Init.
		this._bonusRewardMomotaro.SetPlayerAutoScore();
	}
}

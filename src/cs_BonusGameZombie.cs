/*
 * Runs a side-view bonus round in which a player figure on the left auto-fires three-way bullets
 * at zombies crossing from the right, while zombies that reach the church bounds raise a damage
 * bar. A coroutine state machine (ChangeStep) moves through an intro, a spawn loop, a bazooka
 * sequence once a killed zombie yields a drop position, and a scoring screen. FixedUpdate polls
 * collisions and watches for that drop position. Nested ZOMBIE, PLAYER, BULLET and HPBAR classes
 * own their sprites and HOTween animations and report back through shared fields, return values
 * and a completion delegate. The base class supplies the Create/Init/Play/End/Close/Reset
 * lifecycle hooks, and Create must run before anything touches the cached scene objects.
 */
using System;
using System.IO;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_BonusGameZombie : cs_AbstractBonusGameBase {
	/// <summary>
	/// Animation and lifecycle states shared by ZOMBIE and PLAYER; a zombie in over has had its
	/// object destroyed and is dropped from the list on the next FixedUpdate.
	/// </summary>
	enum action
	{
		idle,
		appear,
		drop,
		run,
		die,
		stop,
		over,
	}

	/// <summary>
	/// Round phases. FixedUpdate does nothing in ready or gameover, and touch and trigger input are
	/// handled only in start.
	/// </summary>
	enum proc
	{
		ready,
		start,
		getBazooka,//使用
		gameover,
	}

	/// <summary>
	/// Reward model built in Init. It supplies the church HP thresholds (getRateMin/getRateMax),
	/// the per-hit damage and the scores, and Close sets it back to null.
	/// </summary>
	cs_BonusRewardZombie	_bonusRewardZombie =null;
	proc	_state = proc.ready;

	GameObject	_bg;
	GameObject	_hpBar;		//血條
	GameObject	_zombieObjects;
	GameObject	_zombieAnchor;
	GameObject	_bomb;
	GameObject	_church;
	GameObject	_tipsWord;
	GameObject	_tipsFinger;

	/// <summary>
	/// Live zombies; entries are removed only in FixedUpdate, after they reach action.over.
	/// </summary>
	List<ZOMBIE> _zombieList = new List<ZOMBIE>();
	PLAYER		_player = new PLAYER();
	HPBAR		_hp = new HPBAR();

	/// <summary>
	/// World-space Y of the pointer at the previous touch event, used to turn pointer movement into
	/// a vertical offset for the player.
	/// </summary>
	float		_lastPosY = 0f;

	/// <summary>
	/// Incremented before each spawn, so the first zombie gets 1; the ID becomes part of the object
	/// name that TriggerAction parses.
	/// </summary>
	int			_zombieID = 0;
	/// <summary>
	/// True between a Down and an Up touch on the player.
	/// </summary>
	bool		IsDrop = false;

	/// <summary>
	/// Remaining church HP as a percentage; 100 is full, and the bar draws the part that has been
	/// lost.
	/// </summary>
	int			_curScoreBarPercent = 100;	//現在剩餘HP BAR
	int			_decHp = 0;					//BonusGame Lv1
	bool		_isHpWarnSoundPlay = false;

	GameObject _scoreBoard;
	GameObject	_boardScore;

	/// <summary>
	/// Position where a killed zombie dropped a bazooka; Vector3.zero means no drop is pending.
	/// </summary>
	Vector3 _bazookaDropPos = Vector3.zero;
	int[]  _blueZombieIndex = new int[5];

	/// <summary>
	/// Standalone fallback: when nothing has created the game yet, it initialises itself with level
	/// 1, a random gamePlay of 1 to 5 (integer Random.Range excludes the upper bound) and fixed
	/// reward parameters.
	/// </summary>
	void Start()
	{
		if(!_isCreate)
		{
			int[] param = {8000, 4, 100, 8};
			Init (1, UnityEngine.Random.Range (1, 6),param, 10);
		}
		return;
	}

	void FixedUpdate()
	{
		if(_state == proc.ready || _state == proc.gameover)
			return;

		// Destroys bullets whose flight tween has finished.
		_player.checkBulletList ();

		//檢查已登出之Zombie
		for(int i=0;i<_zombieList.Count;i++)
		{
			ZOMBIE z = _zombieList[i];

			if(z._act == action.over)
			{
				//zombie over
				_zombieList.Remove(z);
			}
		}

		//Zombie跟教堂碰撞檢查
		for(int i=0;i<_zombieList.Count;i++)
		{
			ZOMBIE z = _zombieList[i];

			// The flag makes each zombie cost church HP at most once, even though it keeps
			// overlapping the bounds while it walks past.
			if(z._act == action.over || z.isColliderChurch)
				continue;

			Bounds b = z.getGo.transform.GetComponent<BoxCollider>().bounds;

			if(_church.transform.GetComponent<BoxCollider>().bounds.Intersects(b))
			{
				z.isColliderChurch = true;
				//hp 					
				loseScore();
				continue;
			}
		}
			
		// A zombie hit in TriggerAction has set a drop position. Stopping all coroutines ends the
		// spawn loop and PlayerShoot. The getBazooka step has no yield, so it runs to completion
		// inside StartCoroutine. That leaves _state at getBazooka and the position cleared, so
		// this branch fires only once.
		if(_state == proc.start && _bazookaDropPos != Vector3.zero)
		{
			StopAllCoroutines();

			StartCoroutine(ChangeStep(proc.getBazooka));

			//zombies stop
			for(int i=0;i<_zombieList.Count;i++)
			{
				ZOMBIE z = _zombieList[i];
				if(z._act != action.over)
					z.playAction(action.stop);
			}
		}
	}

	/// <summary>
	/// Sets _state before the first yield, so the new phase is visible as soon as StartCoroutine
	/// returns. The ready step's waits line up with the tweens: a 0.3 s delay, then 2.1 s for
	/// mapShow (1 + 0.3 + 0.8), 2 s of tips, the tips hidden, and 0.5 s before the player runs in.
	/// </summary>
	IEnumerator ChangeStep(proc step)
	{
		_state = step;

		switch(step)
		{
		case proc.ready:

			yield return new WaitForSeconds(0.3f);

			mapShow();

			yield return new WaitForSeconds(2.1f);

			showTips();

			yield return new WaitForSeconds(2f);

			_tipsWord.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f,0f);
			_tipsFinger.SetActive(false);

			yield return new WaitForSeconds(0.5f);

			playerShowAndStart();
			break;

		case proc.start:


			// Spawns one zombie every 1.5 s. The loop checks only for gameover; the bazooka path
			// ends it through StopAllCoroutines.
			while(_state != proc.gameover)
			{
				createZombie();

				yield return new WaitForSeconds(1.5f);
			}
			break;

		case proc.getBazooka:
			
			_player.getBazooka(_bazookaDropPos);

			_bazookaDropPos = Vector3.zero;

			// Also stops this coroutine, which has already done its work.
			StopAllCoroutines();
			break;

		case proc.gameover:

			// After 1.5 s the score board appears, and End runs 2.5 s later.
			yield return new WaitForSeconds(1.5f);

			ShowScore();

			yield return new WaitForSeconds(2.5f);

			End();

			break;
		}
	}

	/// <summary>
	/// Fires every 0.8 s after a 0.2 s delay. The state is tested only before each wait, so the
	/// StopAllCoroutines calls in the bazooka and bomb paths are what halt it.
	/// </summary>
	IEnumerator PlayerShoot()
	{
		yield return new WaitForSeconds(0.2f);

		while(_state != proc.gameover && _state != proc.getBazooka)
		{
			yield return new WaitForSeconds(0.8f);

			_player.shoot();
		}

	}

	void Update () 
	{
		
	}
		
	/// <summary>
	/// Pans the background left to x -805 over 1 s, holds it for 0.3 s (a tween to the same
	/// position acts as a pause), then slides it to x 380 over 0.8 s.
	/// </summary>
	void mapShow()
	{
		Vector3 bgAnchor 	= new Vector3 (-805f, 0f, 0f);
		Vector3 bgAnchor2 	= new Vector3 (380f, 0f, 0f);
		float totalTime 	= 1f;

		Sequence mySequence = new Sequence(new SequenceParms());

		mySequence.Append( HOTween.To( _bg.transform, totalTime, new TweenParms().Prop("localPosition", bgAnchor).Ease(EaseType.Linear)) );

		mySequence.Append( HOTween.To(_bg.transform, 	0.3f, 			new TweenParms().Prop("localPosition", bgAnchor)));

		mySequence.Append( HOTween.To( _bg.transform, 	0.8f, 			new TweenParms().Prop("localPosition", bgAnchor2).Ease(EaseType.Linear)));

		mySequence.Play ();
	}
		
	/// <summary>
	/// Fades the tips text from transparent to opaque over 1 s. It also runs the finger from its
	/// reset position (-150, 150) down to (-150, -250) and back, as two inverse-yoyo loops.
	/// </summary>
	void showTips()
	{
		PackedSprite _tipsSprite = _tipsWord.GetComponent<PackedSprite>();

		TweenParms param1 = new TweenParms();
		param1.Prop ("Color", new Color(1f,1f,1f, 1f));
		param1.Ease(EaseType.Linear);

		_tipsFinger.SetActive(true);

		TweenParms param2 = new TweenParms();
		param2.Prop ("localPosition", new Vector3(-150f,-250f,0f));
		param2.Ease(EaseType.Linear);
		param2.Loops(2, LoopType.YoyoInverse);

		HOTween.To(_tipsSprite, 1f, param1);
		HOTween.To(_tipsFinger.transform, 1f, param2);
	}

	void playerShowAndStart()
	{
		// Walks the player on screen to (-400, -136), then starts spawning and auto-fire together.
		_player.run(1);

		StartCoroutine(ChangeStep(proc.start));

		StartCoroutine(PlayerShoot());
	}
		
	/// <summary>
	/// Picks a zombie type from an integer roll of 0..100 inclusive. While church HP is above
	/// getRateMin, 0..35 gives type 1 (36 of 101 values), 36..75 gives type 0 (40) and 76..100
	/// gives type 2 (25). At or below the threshold the mix shifts to mostly type 0: 80..89 gives
	/// type 1 (10), 90..100 gives type 2 (11) and the rest type 0 (80).
	/// </summary>
	void createZombie()
	{
		_zombieID ++;
		ZOMBIE z = new ZOMBIE ();

		int zType = -1;
		bool bIsDropFront = false;
		if(_curScoreBarPercent > _bonusRewardZombie.getRateMin())
		{
			int r = UnityEngine.Random.Range (0, 101);
			if(r <= 35)
			{
				zType = 1;
			}
			else if(r <= 75)
			{
				zType = 0;
			}
			else
			{
				zType = 2;
			}

			int bmOrSpeed = (cs_random.RandomBool(50) ? 0 : 1);
			if(zType == 1 && bmOrSpeed == 0 )
				bIsDropFront = true;
		}
		else
		{
			int r2 = UnityEngine.Random.Range (0, 101);
			if(r2 >= 80 && r2 < 90)
			{
				zType = 1;
			}
			else if(r2 >= 90)
			{
				zType = 2;
			}
			else
			{
				zType = 0;
			}
		}
		// The rate bounds are stored on the zombie and decide in beHit whether its death yields a
		// bazooka.
		z.create(_zombieObjects,zType,bIsDropFront,_zombieID,_bonusRewardZombie.getRateMin(),_bonusRewardZombie.getRateMax());
		z.playAction (action.appear);
		_zombieList.Add (z);
	}

	/// <summary>
	/// Called through PLAYER.onBazookaMoveComplete after the rocket tween ends. It adds 15 to 24
	/// extra zombies in the run animation, placed off to the right at x 850..2199. It then scrolls
	/// the background back to x -805 and shifts the zombie anchor left by the same distance, so the
	/// zombies move with the scene. bomb runs when the background tween ends. Example: a background
	/// at 380 gives x = 1185, so the anchor moves from 0 to -1185.
	/// </summary>
	void finalMapMove()
	{
		int c = UnityEngine.Random.Range (15, 25);

		for(int i= 0;i<c;i++)
		{
			ZOMBIE z = new ZOMBIE ();
			z.create(_zombieObjects,UnityEngine.Random.Range(0, 3));

			_zombieList.Add(z);
		}

		float x = Mathf.Abs(-805 - _bg.transform.localPosition.x);

		// Runs the player off to the left, to x -1000.
		_player.run(2);

		HOTween.To(_bg.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(-805f,0,0)).Ease(EaseType.Linear).OnComplete(bomb));

		HOTween.To(_zombieAnchor.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(_zombieAnchor.transform.localPosition.x - x,0,0)).Ease(EaseType.Linear));
	}
	/// <summary>
	/// Ends the round. Every zombie not yet over, including the ones finalMapMove added, plays its
	/// death animation, the explosion sprite is shown, and the gameover step starts.
	/// </summary>
	void bomb()
	{
		StopAllCoroutines();

		// Bomb!
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);

		for(int i=0;i<_zombieList.Count;i++)
		{
			ZOMBIE z = _zombieList[i] as ZOMBIE;
			if(z._act != action.over)
				z.playAction(action.die);
		}

		_player.hideBazooka();

		//bomb
		_bomb.SetActive(true);
		_bomb.GetComponent<PackedSprite>().PlayAnim(0);

		StartCoroutine(ChangeStep(proc.gameover));
	}

	/// <summary>
	/// Called once per zombie that reaches the church, and acts only during start. Damage is a
	/// random _decHp.._decHp+3; near getRateMin it drops to 1, so the bar creeps toward the
	/// threshold. Example: _decHp 6 rolls 8, and getRateMin is 90. At HP 95 the threshold is 90
	/// plus 5..7, so 95 qualifies and HP becomes 94. At HP 100 it does not qualify, and HP becomes
	/// 92.
	/// </summary>
	void loseScore()
	{
		if(_state != proc.start)
			return;

		//教堂減血(倒數轉彈時，血量不再減)
		int percent = UnityEngine.Random.Range(_decHp,_decHp+4);

		//血低於90時，只有1
		if(_curScoreBarPercent <= _bonusRewardZombie.getRateMin() + UnityEngine.Random.Range(5,percent) )
		{
			percent = 1;
		}

		_curScoreBarPercent -= percent;

		// The bar shows damage taken: HP 92 gives a ratio of 0.08.
		float rate = (1 - (float)_curScoreBarPercent / 100 );
		_hp.SetBarByRatio(rate);

		// Story 1 plays a warning sound once, the first time HP falls to 50 or below; shootBazooka
		// stops it.
		if(_bonusRewardZombie.GetGameStoryID() == 1 && _curScoreBarPercent <= 50 && !_isHpWarnSoundPlay)
		{ // 教堂哭電子聲
			_isHpWarnSoundPlay = true;
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
		}

		Debug.Log("劇本:" + _bonusRewardZombie.GetGameStoryID() + " 扣血!!!!!!!!!! _curScoreBarPercent = " + _curScoreBarPercent + "   ,rate = " + rate + ",  decHp = " + percent);
	}

	/// <summary>
	/// Pops the score board in from double size; scoreJump runs when the bounce finishes.
	/// </summary>
	void ShowScore() 
	{
		_scoreBoard.SetActive (true);
		_scoreBoard.transform.localScale = new Vector3(2, 2, 2);
		HOTween.To(_scoreBoard.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(scoreJump));
	}

	/// <summary>
	/// Adds the round's total to the player's score. It then shows that value on a new popup label,
	/// cloned from _score under AnchorJumpScore, and on the board label.
	/// </summary>
	void scoreJump()
	{
		ShowScore(_boardScore, 0);

		_bonusRewardZombie.AddPlayerGotScore(_bonusRewardZombie.GetTotalScore());

		int _scorToBe = _bonusRewardZombie.GetPlayerGotScore();

		GameObject ScoreJumpToA = _foreground.transform.Find("ScoreBoard/AnchorJumpScore").gameObject;
		GameObject NScoreLabel = (GameObject)UnityEngine.Object.Instantiate(_score);
		NScoreLabel.transform.parent = ScoreJumpToA.transform;
		NScoreLabel.transform.localScale = Vector3.one;
		NScoreLabel.transform.localPosition = Vector3.zero;
		SetScoreColor(NScoreLabel, 0);

		ShowScore(NScoreLabel, _scorToBe, "WestEffectPop"); // ShowLabelScore 跳數字
		ShowScore(_boardScore, _scorToBe);

		// ScorePanel
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 6), false);
	}

	//======================================================================================
	public override void Create() {
		// Caches scene objects by their hierarchy paths under the background, middle and
		// foreground roots and puts them in their starting state, so a renamed child breaks these
		// lookups. Setting _isCreate stops Start and Init from running this twice.
		_isStart = false;

		_isCreate = true;

		HOTween.Init (true, true, true);

		//number initial hide;
		HideScore (_score, 10);

		_bg = _background.transform.Find("Bg").gameObject;

		_zombieObjects = _middle.transform.Find("ZombieObjects").gameObject;
		_zombieAnchor = _zombieObjects.transform.Find("ZombieAnchor").gameObject;

		_bomb = _middle.transform.Find("Bomb").gameObject;
		_bomb.SetActive(false);

		_church = _middle.transform.Find("ChurchBounds").gameObject;

		_tipsWord = _foreground.transform.Find("TipsWord").gameObject;
		_tipsWord.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f, 0f);
		_tipsWord.transform.localPosition = new Vector3(250,100,0);

		_tipsFinger = _foreground.transform.Find("TipsFinger").gameObject;
		_tipsFinger.transform.localPosition = new Vector3(-150,150,0);
		_tipsFinger.SetActive(false);

		_hp = new HPBAR();
		_hp.Create(_foreground.transform.Find("HpBar_out").gameObject);
		_hp.SetBarByRatio(0f);

		_player.create(_middle.transform.Find("Man").gameObject, _middle.transform.Find("BulletObjects").gameObject, _middle.transform.Find("BulletAnchor").gameObject);
		_player.getGO.tag = "Player";
		// The player's bazooka sequence hands control back here to start the closing scroll.
		_player.onBazookaMoveComplete = this.finalMapMove;

		GameObject pScoreA = _foreground.transform.Find("ScoreBoard/AnchorTotalScore").gameObject;
		// The board label is a clone of the _score template, parented to the total-score anchor.
		_boardScore = (GameObject)UnityEngine.Object.Instantiate(_score);
		_boardScore.transform.parent = pScoreA.transform;
		_boardScore.transform.localPosition = Vector3.zero;
		_boardScore.transform.localScale = Vector3.one;

		_scoreBoard = _foreground.transform.Find("ScoreBoard").gameObject;
		ShowScore(_boardScore, 0);
		_scoreBoard.SetActive(false);
	}


	//======================================================================================
	//基底物件Function區

	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
		// Builds the scene bindings on first use, then creates the reward model before base.Init.
		// _decHp is read from the model afterwards and sets the church damage per zombie in
		// loseScore.
		if (!_isCreate) Create();

		_bonusRewardZombie = new cs_BonusRewardZombie(gameLevel, gamePlay, rewardParams, maxContainerNum);

		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

		_decHp = _bonusRewardZombie.getDecAvgHp();
	}

	/// <summary>
	/// Drags the player up and down while a touch that started on "Man" is held, and only during
	/// start. The move block runs before the mode switch. A Down event therefore only records the
	/// starting Y, while an Up event still applies one last move before IsDrop is cleared.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param) {
		GameObject batoutBox = Param._gameObject;

		if(_state != proc.start || batoutBox.name != "Man")
			return;

		if(_state == proc.start && IsDrop)
		{
			Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			float posY = (Camera.main.ScreenToWorldPoint(position)).y;
			float vectorY = posY - _lastPosY;

			float playerNextPosY = _player.getGO.transform.localPosition.y + vectorY;

			// The clamp keeps the player between y -395 and 30.
			if(playerNextPosY < -395)
				playerNextPosY = -395;
			if(playerNextPosY > 30)
				playerNextPosY = 30;


			//配合半身遮罩
			//y -230/130
			//m -75/30
			//b -35/20
			
			float y = ((_player.getGO.transform.localPosition.y + 136)/100);
			
			// X stays at -400. Depth comes from the Y before this move, offset by the player's 136
			// so it lines up with the zombies' y/100 layering: at y -136 the z is 0.
			_player.getGO.transform.localPosition = new Vector3(-400 , playerNextPosY , y);

			_lastPosY = posY;
		}

		switch (Param._mouseMode) {
		case "Drag":

			break;
		case "Down":
			IsDrop = true;

			_player.run(0);
			
			Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

			// Records the starting pointer Y so the first drag does not jump.
			_lastPosY = (Camera.main.ScreenToWorldPoint(position)).y;
			break;
		case "Up":
			IsDrop = false; 

			_player.idle();
			break;
		}
	}

	/// <summary>
	/// Handles entry into a zombie collider. Player and bullet objects are skipped. Any other
	/// object's name is read from the third character on as a zombie ID, which matches the "Z_" +
	/// ID names set in ZOMBIE.create.
	/// </summary>
	public override void TriggerAction(cs_TriggerBoxParam param) 
	{
		GameObject go = param._gameObject;

		if(_state != proc.start)
			return;

		if (param._triggerMode.Equals("Enter")) 
		{
			if(go.tag == "Player" || go.name == "Bullet_Normal")
				return;

			
			int id = int.Parse(go.name.Substring(2)); 

			for(int i=0;i<_zombieList.Count;i++)
			{
				ZOMBIE z = _zombieList[i];
				if(z.getID == id)
				{
					Bounds bound = z.getGo.transform.GetComponent<BoxCollider>().bounds;
					
					// Bullets overlapping this zombie are removed before the cooldown test, so
					// they are used up even when the hit does not count.
					_player.checkBulletCollider(bound);

					if(!z.canBeHit)
						return;

					// A non-zero result is picked up by FixedUpdate, which switches to the bazooka
					// step.
					_bazookaDropPos = z.beHit(_curScoreBarPercent);
				}
			}
		}
	}

	/// <summary>
	/// Starts the intro sequence from ready.
	/// </summary>
	public override void Play() {
		_isStart = true;

		this._state = proc.ready;

		StartCoroutine(ChangeStep(_state));
	}

	/// <summary>
	/// Shows the end panel, reports the collected reward over the network, and starts the base
	/// class's CheckSkipEnd coroutine by name.
	/// </summary>
	public override void End()
	{
		_bonusGame_info.SetEndInfo(_bonusRewardZombie.GetTotalScore(), _bonusRewardZombie.GetLineBet());
		_bonusGame_info.visible = true;
		//讀秒開
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardZombie.GetPlayerNowTotalReward());

		_isStart = false;

		StartCoroutine("CheckSkipEnd"); // 跳過移至GameScene_Main - onLeaveBonusGame():cs_net_sender_slots.getInstance.sendLeaveBonusGame(m_rewardGold);
	}
	/// <summary>
	/// Reset runs first. The leave message reads the reward model before the model is released.
	/// </summary>
	public override void Close() {
		Reset();
		
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardZombie.GetPlayerNowTotalReward());
		
		_bonusRewardZombie = null;
		cs_slot_main.getInstance.ShowSlot();
	}

	/// <summary>
	/// Puts scene objects back to the starting layout that Create and the intro expect: background
	/// at x 810, bar empty, HP 100. It does not change _state or _zombieList.
	/// </summary>
	public override void Reset() 
	{
		IsDrop = false;
		_zombieID = 0;

		_player.reset();

		_bg.transform.localPosition = new Vector3 (810f,0f, _bg.transform.localPosition.z);
		_zombieAnchor.transform.localPosition = Vector3.zero;
		_bomb.transform.localPosition = new Vector3(285,60,-10);
		_bomb.SetActive(false);

		_tipsWord.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f, 0f);
		_tipsFinger.transform.localPosition = new Vector3(-150,150,0);
		_tipsFinger.SetActive(false);

		_curScoreBarPercent = 100;

		_hp.SetBarByRatio(0f);
		_isHpWarnSoundPlay = false;

		ShowScore(_boardScore, 0);
		_scoreBoard.SetActive (false);

		_bonusGame_info.SetStartInfo();
	}

	public override void SetAutoEndScore()
	{
		_bonusRewardZombie.SetPlayerAutoScore();
	}


	//======================================================================================
	class ZOMBIE
	{
		/// <summary>
		/// One zombie sprite with its movement, hit points and hit cooldown; the game reads _act,
		/// getID and canBeHit.
		/// </summary>
		int _ID;
		GameObject _zombie;
		PackedSprite _zombieScript;
		/// <summary>
		/// Started by beHit; after its 500 ms interval, doTime allows hits again.
		/// </summary>
		PELMEVOTimer 	_hitCDTimer = new PELMEVOTimer ();
		int _type;

		int _hp;
		/// <summary>
		/// This value scales move duration, so higher values are slower: type 2 (18) takes twice as
		/// long as type 0 (9).
		/// </summary>
		float _speed;
		/// <summary>
		/// Starts as over until create puts the zombie into a real state.
		/// </summary>
		public action _act = action.over;

		private bool _canBeHit = true;
		private bool _isColliderChurch = false;

		public ZOMBIE() {}

		public int getID { get{ return _ID; } }
		public GameObject getGo { get { return _zombie; } }
		public bool canBeHit { 	get { return _canBeHit;	} }
		public bool isColliderChurch { get { return _isColliderChurch; } set { _isColliderChurch = value; } }

		/// <summary>
		/// Church HP bounds from the reward model, used in beHit for the drop chance.
		/// </summary>
		int churchHpMin, churchHpMax;

		//rate用來控制教堂死亡時的機率
		public void create(GameObject Go, int type, bool dropFront, int ID, int min, int max)
		{
			// Clones template Z1..Z3 (type + 1) and names it "Z_" + ID for TriggerAction.
			// Parenting to ZombieAnchor lets finalMapMove scroll it with the anchor. Type 0 enters
			// from x 900 with 2 HP. Type 1 starts above the screen at y 600 with 3 HP and drops
			// in. Type 2 enters from x 900 with 5 HP.
			_ID = ID;
			churchHpMin = min;
			churchHpMax = max;
			_zombie = (GameObject)UnityEngine.Object.Instantiate(Go.transform.Find("Z"+(type+1).ToString()).gameObject);
			_zombie.name = "Z_" + ID.ToString();
			_zombie.transform.parent = Go.transform.Find("ZombieAnchor").gameObject.transform;
			_zombie.transform.localScale = Vector3.one;

			_zombieScript = _zombie.GetComponent<PackedSprite>();


			if(_zombieScript == null)
			{
				if(GameConfig.DEBUG)
					Debug.Log("could not find the PackedSprite___zombieScript, name = " + _zombie.name);
				
				_zombieScript = _zombie.AddComponent<PackedSprite>();
			}

			float px = 0f, py= 0f , pz = 0f;

			_type = type;

			switch(type)
			{
			case 0:
				px = 900f;
				py = UnityEngine.Random.Range (-235, 245);
				_hp = 2;
				_speed = 9f;
				break;
			case 1:
				px = UnityEngine.Random.Range (400, 650);
				py = 600;

				_hp = 3;
				_speed = 12f;
				break;
			case 2:
				px = 900f;
				py = UnityEngine.Random.Range (-235, 245);
				_hp = 5;
				_speed = 18f;
				break;
			}

			// Z follows Y, so lower zombies sit at smaller z; y -235 gives z -2.35.
			pz = py/100f;

			_zombie.transform.localPosition = new Vector3(px, py, pz);

			init();
		}

		/// <summary>
		/// Variant for the closing scene, with no ID, hit timer or movement tween. The zombie only
		/// plays its run animation and is carried by the anchor until bomb kills it.
		/// </summary>
		public void create(GameObject Go, int type)
		{
			_zombie = (GameObject)UnityEngine.Object.Instantiate(Go.transform.Find("Z"+(type+1).ToString()).gameObject);
			_zombie.transform.parent = Go.transform.Find("ZombieAnchor").gameObject.transform;
			_zombie.transform.localScale = Vector3.one;

			_zombieScript = _zombie.GetComponent<PackedSprite>();

			
			if(_zombieScript == null)
			{
				Debug.Log("could not find the PackedSprite___zombieScript, name = " + _zombie.name);
				_zombieScript = _zombie.AddComponent<PackedSprite>();
			}
			
			float px = UnityEngine.Random.Range (850, 2200);
			float py = UnityEngine.Random.Range (-235, 245);
			float pz = py/100f;

			_zombie.transform.localPosition = new Vector3(px, py, pz);
			_hp = 2;
			_type = type;

		
			switch(type)
			{
			case 0:
				_speed = .75f;
				break;
			case 1:
				_speed = 1.0f;
				break;
			case 2:
				_speed = 1.2f;
				break;
			}

			_zombieScript.PlayAnim ("run");
			_act = action.run;
		}
		
		/// <summary>
		/// Subscribes the cooldown timer but leaves it stopped until the first hit.
		/// </summary>
		void init()
		{
			playAction (action.idle);

			_hitCDTimer.Elapsed+=new ElapsedEventHandler(doTime);
			_hitCDTimer.Interval = 500;
			_hitCDTimer.Enabled = true;
			_hitCDTimer.Stop();
		}

		/// <summary>
		/// Records the new state first. appear resolves to drop for type 1 and to run otherwise.
		/// die and stop kill the movement sequence and the fade by their shared "zombieMove" + ID
		/// id, plus tweens on the transform. That keeps the fade's callOver from destroying a
		/// zombie in the middle of its death animation.
		/// </summary>
		public void playAction(action act)
		{
			_act = act;

			switch(act)
			{
			case action.idle:
				_zombieScript.PlayAnim (0);
				break;

			case action.appear:
				if(_type != 1)
				{
					playAction (action.run);
				}
				else
				{
					playAction (action.drop);
				}
				break;
			case action.run:
				_zombieScript.PlayAnim ("run");
				move();
				break;
			case action.drop:
				_zombieScript.PlayAnim ("drop");
				drop();
				break;
			case action.die:
				HOTween.Kill ("zombieMove" + _ID); // 防FJ;
				HOTween.Kill(_zombie.transform);

				_zombieScript.PlayAnim ("die");
				_zombieScript.SetAnimCompleteDelegate(this.callOver);
				break;
			case action.stop:
				HOTween.Kill ("zombieMove" + _ID); // 防FJ;
				HOTween.Kill(_zombie.transform);

				_zombieScript.StopAnim ();
				break;

			case action.over:
				// Destroys the game object; FixedUpdate then drops the entry.
				clear();
				break;
			}
		}

		/// <summary>
		/// Cooldown callback: re-enables hits and stops the timer, so it fires once per hit.
		/// </summary>
		void doTime(System.Object source, ElapsedEventArgs e)
		{
			_canBeHit = true;
			_hitCDTimer.Stop();
		}

		/// <summary>
		/// Applies one hit, but only while the zombie is running, so dropping zombies are immune.
		/// Returns the position to drop a bazooka at, or Vector3.zero. On a kill with church HP in
		/// (churchHpMin, churchHpMax], the chance is 35 of 101 rolls when churchHpMin is 90 and 60
		/// of 101 otherwise. At or below churchHpMin a kill always drops. Example: bounds 90 and
		/// 100, HP 95: a roll of 0..34 drops.
		/// </summary>
		public Vector3 beHit(int churchNowHp)
		{ 
			if(_act != action.run) 
				return Vector3.zero;

			_hp --;
			// canBeHit stays false until the timer fires, and TriggerAction skips the hit
			// meanwhile.
			_canBeHit = false;
			_hitCDTimer.Start();

			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);

			// Flashes red and back in 0.1 s steps.
			HOTween.To(_zombieScript, 0.1f, new TweenParms().Prop("Color", Color.red).Loops(2,LoopType.Yoyo));
	
			if(_hp <= 0)
			{
				if(_type == 1)
				{
					//bomZombie 角色過長，修改位置 
					_zombie.transform.localPosition = new Vector3(_zombie.transform.localPosition.x , (_zombie.transform.localPosition.y-20) , _zombie.transform.localPosition.z);
				}
				
				playAction (action.die);
				
				//掉落核彈判定
				if((churchNowHp) <= churchHpMax && churchNowHp > churchHpMin)
				{
					int	rate = UnityEngine.Random.Range (0, 101);
					//掉落能量與掉落火箭機率
					//hp90以下為UnityEngine.Random.Range(0, 101)  < 35
					if (churchHpMin == 90) 
					{
						if(rate < 35) //0.35
							return _zombie.transform.localPosition;
					} 
					else 
					{
						if(rate < 60) //0.6
							return _zombie.transform.localPosition;
					}
				}
				else if(churchNowHp <= churchHpMin)
				{
					return _zombie.transform.localPosition;
				}

			}

			return Vector3.zero;
		}

		/// <summary>
		/// Walks to x -400 with time = _speed / 1700 per unit of distance. Example: type 0 from x
		/// 900 takes 9/1700 × 1300 ≈ 6.9 s. It then takes 9/1700 × 350 ≈ 1.9 s more to reach x -750
		/// while it fades out. The fade is delayed by the first leg's time and calls callOver when
		/// it ends.
		/// </summary>
		void move()
		{
			float moveTime = _speed/1700 * (_zombie.transform.localPosition.x - (-400));
			float moveTime2 = _speed/1700 * 350;


			TweenParms parms = new TweenParms();
			parms.Prop ("localPosition", new Vector3 (-400, _zombie.transform.localPosition.y, _zombie.transform.localPosition.z));
			parms.Ease (EaseType.Linear);

			TweenParms parms2 = new TweenParms();
			parms2.Prop ("localPosition", new Vector3 (-750, _zombie.transform.localPosition.y, _zombie.transform.localPosition.z));
			parms2.Ease (EaseType.Linear);

			TweenParms parms3 = new TweenParms();
			parms3.Prop ("Color", new Color(1, 1, 1, 0));
			parms3.Ease (EaseType.Linear);
			parms3.OnComplete(this.callOver);
			parms3.Id("zombieMove" + _ID);

			parms3.Delay(moveTime);


			Sequence mySequence = new Sequence();
			mySequence.id = "zombieMove" + _ID;
			
			mySequence.Append( HOTween.To( _zombie.transform, moveTime, parms));
			mySequence.Append( HOTween.To( _zombie.transform, moveTime2, 	parms2));
			mySequence.Play ();

			HOTween.To(_zombieScript, moveTime2, parms3);
		}

		void moveOutScreen()
		{
			callOver ();
		}
		void callOver()
		{
			playAction(action.over);
		}
		void callOver(SpriteBase sprt)
		{
			playAction(action.over);
		}

		/// <summary>
		/// Glides 300..399 units left to a random Y (-250..119 for type 1) over 0.8 to 1.5 s, then
		/// plays dropStop and starts running from where it landed.
		/// </summary>
		void drop()
		{
			float px = _zombie.transform.localPosition.x - UnityEngine.Random.Range(300, 400);
			float py = UnityEngine.Random.Range(-235, 200);

			if(_type == 1)
			{
				py = UnityEngine.Random.Range(-250, 120);
			}

			HOTween.To(_zombie.transform, UnityEngine.Random.Range(0.8f,1.5f), new TweenParms().Prop ("localPosition", new Vector3 (px, py, _zombie.transform.localPosition.z)).OnComplete(this.dropStop));
		}

		void dropStop()
		{
			_zombieScript.PlayAnim ("dropStop");
			_zombieScript.SetAnimCompleteDelegate(this.callRun);
		}

		/// <summary>
		/// Clears the delegate so the finished dropStop animation does not trigger the run again.
		/// </summary>
		void callRun(SpriteBase sprt) 
		{
			_zombieScript.SetAnimCompleteDelegate(null);
			playAction(action.run);
		}

		void clear()
		{
			UnityEngine.Object.Destroy(_zombie);
			_zombieScript = null;
		}

	}

	//---------------------------------
	class PLAYER
	{
		/// <summary>
		/// The shooter sprite plus its bullets and bazooka. _act is set to over once the bazooka
		/// fires, which stops shootOver from restoring the normal pose.
		/// </summary>
		GameObject _player;
		PackedSprite _playerScript;
		GameObject _bullets;
		GameObject _bulletBazooka;
		GameObject _bulletAnchor;
		GameObject _bazookaIcon;

		List<BULLET> _bulletList = new List<BULLET>();

		/// <summary>
		/// Animation to return to after the shoot animation.
		/// </summary>
		string _animName = "";
		/// <summary>
		/// X to restore after a recoil offset.
		/// </summary>
		Vector3 _playerPos;

		action _act = action.idle;

		public delegate void OnBazookaMoveComplete();
		/// <summary>
		/// The game sets this to finalMapMove; it is called when the rocket reaches its target.
		/// </summary>
		public OnBazookaMoveComplete onBazookaMoveComplete = null;

		public PLAYER() {}
		public GameObject getGO { get { return _player; }}
		public PackedSprite PSprite { get { return _playerScript; } }

		public void create(GameObject Go, GameObject bullets, GameObject bulletAnchor)
		{
			_player = Go;
			_playerScript = _player.GetComponent<PackedSprite>();

			_bullets = bullets;
			_bulletAnchor = bulletAnchor;

			// The bazooka icon and projectile move under the bullet anchor so they share the
			// bullets' coordinate space.
			_bazookaIcon = _bullets.transform.Find("BazookaItem").gameObject;
			_bazookaIcon.transform.parent = bulletAnchor.transform;

			_bulletBazooka = _bullets.transform.Find("Bullet_Bazooka").gameObject;
			_bulletBazooka.transform.parent = bulletAnchor.transform;

			init();
		}

		/// <summary>
		/// Parks the player off screen at (-850, -700) with the bazooka parts hidden; run(1) brings
		/// it in.
		/// </summary>
		void init()
		{
			_act = action.idle;
			_playerScript.PlayAnim("idle");
			_player.transform.localPosition = new Vector3(-850f,-700f,0);

			_bulletBazooka.transform.localPosition = Vector3.zero;
			_bazookaIcon.transform.localPosition = Vector3.zero;

			_bulletBazooka.SetActive(false);
			_bazookaIcon.SetActive(false);
		}

		public void idle()
		{
			
			_playerScript.PlayAnim("idle");
		}

		/// <summary>
		/// act 0 only switches to the run animation, as used while dragging. act 1 walks in to
		/// (-400, -136), and act 2 runs off to the left at x -1000; both tweens return to idle.
		/// </summary>
		public void run(int act = 0)
		{
			_playerScript.PlayAnim ("run");

			if(act == 1)
			{
				HOTween.To(_player.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-400f,-136f, 0f)).Ease(EaseType.Linear).OnComplete(this.idle));

			}
			else if (act == 2)
			{
				HOTween.To(_player.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-1000f,_player.transform.localPosition.y, 0f)).Ease(EaseType.Linear).OnComplete(this.idle));
			}
		}

		/// <summary>
		/// One bullet per lane, starting 200 to the right of and 136 above the player's position.
		/// </summary>
		void creatBullet()
		{
			//have 3 bullet
			for(int i=0;i<3;i++)
			{
				BULLET b = new BULLET ();
				b.create(_bullets, _bulletAnchor, new Vector3(_player.transform.localPosition.x+200, _player.transform.localPosition.y+136, 0), i);

				_bulletList.Add(b);
			}
		}

		/// <summary>
		/// Fires a new spread. Bullets are created in state 0, so only the new ones start flying;
		/// earlier ones are already in flight or finished. The player is set 25 back as recoil
		/// until shootOver.
		/// </summary>
		public void shoot()
		{
			creatBullet();

			_playerPos = _player.transform.localPosition;
			Vector3 p = new Vector3(_player.transform.localPosition.x - 25, _player.transform.localPosition.y, _player.transform.localPosition.z);
			_player.transform.localPosition = p;

			_animName = _playerScript.GetCurAnim().name;

			_playerScript.PlayAnim("shoot");
			_playerScript.SetAnimCompleteDelegate(this.shootOver);

			for(int i=0;i<_bulletList.Count;i++)
			{
				BULLET b = _bulletList[i];

				if(b.GetState == 0)
				{
					b.shoot();
				}
			}
		} 
		/// <summary>
		/// Restores x and the previous animation, unless the bazooka sequence has taken over.
		/// </summary>
		private void shootOver(SpriteBase sprt)
		{
			if(_act == action.over)
				return;

			_playerScript.SetAnimCompleteDelegate(null);
			_player.transform.localPosition = new Vector3(_playerPos.x, _player.transform.localPosition.y, _player.transform.localPosition.z);
			_playerScript.PlayAnim(_animName);
		}

		public void checkBulletList()
		{
			for(int i=0;i<_bulletList.Count;i++)
			{
				BULLET b = _bulletList[i];
				
				// State 2 means the flight tween has finished.
				if(b.GetState == 2)
				{
					b.clear();
					_bulletList.Remove(b);
				}
					
			}
		}
		
		/// <summary>
		/// Destroys every bullet overlapping the given zombie bounds.
		/// </summary>
		public void checkBulletCollider(Bounds box)
		{
			for(int i=0;i<_bulletList.Count;i++)
			{
				BULLET b = _bulletList[i];

				if(b.getGO.transform.GetComponent<BoxCollider>().bounds.Intersects(box))
				{
					b.clear();
					_bulletList.Remove(b);
				}
			}
		}

		/// <summary>
		/// Pops the bazooka icon up at the drop point, scaling it to 0.8 over 0.5 s. It then floats
		/// it 150 up from there over 0.7 s and sends it to (-200, player y + 136) over 0.2 s before
		/// the firing animation starts.
		/// </summary>
		public void getBazooka(Vector3 pos)
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 5), false);
			
			_bazookaIcon.transform.localScale = Vector3.zero;
			_bazookaIcon.transform.localPosition = new Vector3 (pos.x, pos.y+50, -20);
			_bazookaIcon.SetActive(true);

			TweenParms param1 = new TweenParms ();
			param1.Prop ("localScale", new Vector3 (0.8f, 0.8f));
			param1.Ease (EaseType.EaseOutBack);

			TweenParms param2 = new TweenParms ();
			param2.Prop ("localPosition", new Vector3 (0, 150, 0), true);
			param2.Ease (EaseType.Linear);


			TweenParms param3 = new TweenParms ();
			param3.Prop ("localPosition", new Vector3 (-200, _player.transform.localPosition.y+136,_player.transform.localPosition.z+5));
			param3.Ease (EaseType.Linear);

			Sequence mySequence = new Sequence(new SequenceParms().AutoKill (true));
			mySequence.Append (HOTween.To (_bazookaIcon.transform, 0.5f, param1));
			mySequence.Append (HOTween.To (_bazookaIcon.transform, 0.7f, param2));
			mySequence.Append (HOTween.To (_bazookaIcon.transform, 0.2f, param3));
			mySequence.AppendCallback(this.shootBazookaAnim);
			mySequence.Play ();

			Debug.LogError("發射火箭筒!!!");
		}

		/// <summary>
		/// Places the projectile 150 left of the icon, steps the player 200 back into the bazooka
		/// pose, and fires after 0.6 s.
		/// </summary>
		void shootBazookaAnim()
		{
			_act = action.over;
			_bulletBazooka.transform.localPosition = new Vector3 (_bazookaIcon.transform.localPosition.x-150, _bazookaIcon.transform.localPosition.y, _bazookaIcon.transform.localPosition.z);
			_bazookaIcon.SetActive(false);

			_playerPos = _player.transform.localPosition;

			Vector3 p = new Vector3(_player.transform.localPosition.x - 200, _player.transform.localPosition.y, _player.transform.localPosition.z+5);
			_player.transform.localPosition = p;
			
			_playerScript.PlayAnim("bazooka");


			Sequence mySequence = new Sequence(new SequenceParms().AutoKill (true));

			mySequence.AppendInterval (0.6f);
			mySequence.AppendCallback(BazookaActive);
			mySequence.AppendCallback(this.shootBazooka);
			mySequence.Play ();
		}

		void BazookaActive()
		{
			_bulletBazooka.SetActive(true);
		}

		/// <summary>
		/// Stops the church warning sound, freezes the player on frame 9, and flies the rocket to x
		/// 220 over 0.8 s before reporting back to the game.
		/// </summary>
		void shootBazooka()
		{
			cs_main.getInstance.getCsAudioM.stopEffectSound(string.Format("bonus_{0}", 4));
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 2), false);
			
			_playerScript.StopAnim();
			_playerScript.SetCurFrame(9);

			HOTween.To(_bulletBazooka.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(220,_bulletBazooka.transform.localPosition.y,-10)).Ease(EaseType.Linear).OnComplete(this.callMapRun));
		}


		public void hideBazooka() { _bulletBazooka.SetActive(false); }

		void callMapRun() 
		{
			onBazookaMoveComplete();
		}


		/// <summary>
		/// Destroys all bullets and returns to the off-screen idle setup; init also clears the over
		/// state set by the bazooka.
		/// </summary>
		public void reset()
		{
			//clear all bullet
			for(int i=0;i<_bulletList.Count;i++)
			{
				BULLET b = _bulletList[i];
				
				b.clear();
			}
			_bulletList.Clear();

			init();
		}
	}

	//---------------------------------
	class BULLET
	{
		/// <summary>
		/// One bullet of a three-lane spread; _state is 0 when created, 1 in flight and 2 once its
		/// tween completes.
		/// </summary>
		GameObject _bullet;
		int _type;	//0:上 1:中 2:下

		int _state;
		public BULLET() {}

		public GameObject getGO	{ get { return _bullet; } }
		public int GetState { get { return _state; } }
		/// <summary>
		/// Lane 0 is tilted 30° and starts 10 higher; lane 2 is tilted 330° (-30°) and starts 10
		/// lower. The clone is named "Bullet_Normal" so TriggerAction ignores it.
		/// </summary>
		public void create(GameObject bullets, GameObject anchor , Vector3 startPos, int type) 
		{ 
			_type = type;
			Vector3 sPos = startPos;
			
			switch(_type)
			{
			case 0:
				_bullet = (GameObject)UnityEngine.Object.Instantiate(bullets.transform.Find("Bullet_Normal").gameObject);
				_bullet.transform.localEulerAngles = new Vector3(0,0,30);
				sPos.y += 10;
				break;
			case 1:
				_bullet = (GameObject)UnityEngine.Object.Instantiate(bullets.transform.Find("Bullet_Normal").gameObject);
				_bullet.transform.localEulerAngles = Vector3.zero;
				break;
			case 2:
				_bullet = (GameObject)UnityEngine.Object.Instantiate(bullets.transform.Find("Bullet_Normal").gameObject);
				_bullet.transform.localEulerAngles = new Vector3(0,0,330);
				sPos.y -= 10;
				break;
			}

			_bullet.name = "Bullet_Normal";
			_bullet.transform.parent = anchor.transform;
			_bullet.transform.localPosition = sPos;
			_bullet.transform.localScale = Vector3.one;
		}

		/// <summary>
		/// Moves by a relative offset of 600 in x and +350, 0 or -350 in y over 0.8 s, in the
		/// direction of the lane's tilt.
		/// </summary>
		public void shoot()
		{
			Vector3 target = Vector3.zero;
			switch(_type)
			{
			case 0:
				target = new Vector3 (600f, 350f, 0);
				break;
			case 1:
				target = new Vector3 (600f, 0, 0);
				break;
			case 2:
				target = new Vector3 (600f, -350f, 0);
				break;
			default:
				target = Vector3.zero;
				break;
			}

			//tween 
			HOTween.To(_bullet.transform, 0.8f, new TweenParms().Prop("localPosition", target, true).Ease(EaseType.Linear).OnComplete(this.shootOver));
			_state = 1;
		}

		private void shootOver()
		{
			//tween callback
			_state = 2;
		}

		public void clear()
		{
			UnityEngine.Object.Destroy(_bullet);
		}
	}



	//---------------------------------
	class HPBAR
	{
		/// <summary>
		/// The bar object whose x scale shows the damage taken.
		/// </summary>
		GameObject movingbar;
		float baseScale = 1.2f;

		public HPBAR(){}

		public void Create(GameObject go)
		{
			movingbar = go;
		}

		/// <summary>
		/// Scales the bar's x by ratio × 1.2, so 0 hides it and 1 shows its full 1.2 width; Y and Z
		/// keep their values.
		/// </summary>
		public void SetBarByRatio(float ratio)
		{
			movingbar.transform.localScale = new Vector3(ratio * baseScale, movingbar.transform.localScale.y, movingbar.transform.localScale.z);
		}
	}
}

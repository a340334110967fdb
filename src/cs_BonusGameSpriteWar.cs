/*
 * Runs a turn-based bonus mini-game in which the player picks one of five elemental roles, faces a
 * randomly chosen enemy role, and then alternates between choosing an offensive move (Attack or
 * Magic) and a defensive move (DefAtk or DefMag) until one side's accumulated health loss nears
 * 100 percent. The reward object built in Init fixes every per-turn outcome in advance: score
 * lists, blood percentages and whether the player wins. This class only stages those outcomes as
 * animations, sounds, health bars and score pops. Control moves through the ChangeStep state
 * machine, HOTween sequences and delayed coroutines. Touch input through TouchAction advances it
 * at role selection and at each skill choice. FixedUpdate animates the health bars toward target
 * ratios that the turn logic raises.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;
using System.Collections.Generic;

public class cs_BonusGameSpriteWar : cs_AbstractBonusGameBase {
	/// <summary>
	/// Role indices 0 to 4 follow this element order in whichMagicAtkSound and whichMagicDefSound.
	/// </summary>
	private const int FIRE = 0;
	private const int GRASS = 1;
	private const int STONE = 2;
	private const int WATER = 3;
	private const int WIND = 4;

	/// <summary>
	/// Holds the precomputed rules and results for one play. It is created in Init and set to null
	/// in Close.
	/// </summary>
	private cs_BonusRewardSpriteWar _bonusRewardSpriteWar;

	// ==================== Private Variable ==================== //
	// ==================== Action State ==================== //
	private action m_state = action.non;
	private atkMode m_actMode = atkMode.non;

	/// <summary>
	/// Stages: start waits for role choice, showRole brings both roles in, idle starts their
	/// bobbing, selectSkill waits for a button, showTime plays a turn, and gameover pays out and
	/// ends.
	/// </summary>
	private enum action{
		idle=0,
		start=1,
		showRole=2,
		selectSkill=3,
		selectRole=4,
		showTime=5,
		gameover=11,
		non=99        
	}

	/// <summary>
	/// atk and magic are the player's offensive turns, which heroShowTurn animates. defAtk and
	/// defMagic are defensive turns, which enemyShowTurn animates.
	/// </summary>
	private enum atkMode{
		atk=0,
		magic=1,
		defAtk=2,
		defMagic=3,
		non=99
	}

	// ==================== CLASS ==================== //
	private ScoreBoard _scoreBoard;
	/// <summary>
	/// Per-turn score amounts taken from the reward object. Enemy losses are paid to the player
	/// when shown, while hero losses are only displayed. Both are indexed by turn, and the entry at
	/// maxTurn is the extra final entry.
	/// </summary>
	private List<int> _enemyLoseHp = new List<int>();
	private List<int> _heroLoseHp = new List<int>();
	private GameObject music;
	private GameObject _totalScore;

	private Role _role;
	/// <summary>
	/// One role clone per role index. HeroRole and EnemyRole pick from this array, and the magic
	/// effect at the same index in _skillFactory belongs to that role.
	/// </summary>
	private Role[] _roleFactory = new Role[5];
	private Effect _skill;
	private Effect[] _skillFactory = new Effect[5];
	private EffectNormal _atk;
	private EffectNormal _def;
	private EffectNormal _magicDef;
	private GameObject[] _bloodTxt = new GameObject[2];

	private TextCom _txtContorl;

	/// <summary>
	/// Button slots are fixed by Create: 0 Attack, 1 DefAtk, 2 DefMag, 3 Magic. openAtkBtnColl and
	/// openDefBtnColl rely on this order.
	/// </summary>
	private PackedSprite[] _btnSp = new PackedSprite[4];
	private BoxCollider[] _btnBoxColl = new BoxCollider[4];
	private GameObject _selectTable;
	private GameObject _selectTmp;
	private GameObject _selectIcon;
	private GameObject _chooseTxtGo;
	private BloodSystem _heroHP;
	private BloodSystem _enemyHP;
	/// <summary>
	/// Three digit sprites per side. Index 0 shows the ones digit, which is why setHeroBlood fills
	/// them least significant first.
	/// </summary>
	private PackedSprite[] _sp_bloodNum_Hero = new PackedSprite[3];
	private PackedSprite[] _sp_bloodNum_Enemy = new PackedSprite[3];

	// ==================== Int Variable ==================== //
	private int HeroRole = 0;
	private int EnemyRole = 0;
	/// <summary>
	/// A value above 0 means the player wins. That decides which role fades out in changeMode,
	/// which enemy exclusion table TouchAction uses, and whether gameover pays a final bonus.
	/// </summary>
	private int rewardFinal=0;

	// ==================== Float Variable ==================== //
	private bool switchFlag = false;
	private bool showHeroBlood = false;
	private bool showEnemyBlood = false;
	/// <summary>
	/// heroHpTmp and enemyHpTmp are the lost-health ratios currently drawn. FixedUpdate steps them
	/// by offsetX until they pass bloodLimit1 and bloodLimit2, which only grow through
	/// setBloodLimit.
	/// </summary>
	private float heroHpTmp = 0;
	private float enemyHpTmp = 0;
	private float offsetX = 0.01f;
	private float bloodLimit1 = 0f;
	private float bloodLimit2 = 0;
	/// <summary>
	/// Extra pause read into the showTime sequence when it is built, and reset to 0 in changeMode.
	/// </summary>
	private float delayTime=0;
	/// <summary>
	/// Blood-loss fractions carried over from one turn to be applied in the next turn of the other
	/// kind, then cleared when used.
	/// </summary>
	private float bloodCounter_h=0f;
	private float bloodCounter_e=0f;

	// ==================== Int Variable ==================== //
	private int sumHeroScore=0;
	private int sumEnemyScore=0;
	private int maxTurn=0;
	/// <summary>
	/// Starts at -1, and TouchAction raises it before each showTime, so the first played turn uses
	/// index 0.
	/// </summary>
	private int turn=-1;
	private int sumHeroP=0;
	private int sumEnemyP=0;
	private int totalScore=0;
	/// <summary>
	/// Threshold, twice the reward object's average hero damage. Scores at or above it get a large
	/// score pop, a "super" title and a different enemy reaction.
	/// </summary>
	private int scoreAvg=0;
	/// <summary>
	/// The score most recently shown by jumpScore, which showTxtTitle compares against scoreAvg.
	/// </summary>
	private int scoreBase=0;

	// ==================== Vector3 Variable ==================== //
	private Vector3 heroTarget = new Vector3(-366f, -160f,  0f);
	private Vector3 enemyTarget = new Vector3( 214f,    0f,  0f);
	private Vector3 heroExTarget = new Vector3(-366f, -410f,-2f);
	private Vector3 enemyExTarget = new Vector3(214f, -250f, -2f);
	private Vector3 heroExNorTarget = new Vector3(-246f, -310f, -2f);
	private Vector3 enemyExNorTarget = new Vector3(134f, -150f, -2f);
	private Vector3[] selectHeroTarget = new Vector3[5];

	// ==================== Transform Variable ==================== //
	private Transform _heroScoreTarget;
	private Transform _enemyScoreTarget;
	private Transform _heroTxtTarget;
	private Transform _enemyIconTarget;

	// ==================== TweenParms Variable ==================== //
	TweenParms parmsCycle = new TweenParms();

	// ==================== Effect Variable ==================== //
	enum soundType{
		ATTACK_GRASS=1,
		DEFINE_GRASS=2,
		ATTACK_WATER=3,
		DEFINE_WATER=4,
		ATTACK_FIRE =5,
		DEFINE_FIRE =6,
		ATTACK_STONE=7,
		DEFINE_STONE=8,
		ATTACK_WIND =9,
		DEFINE_WIND =10,
		ATTACK_NON  =11,
		DEFINE_NON  =12,
	};

	// ==================== PUBLIC METHOD ==================== //
	private void Start() {
		// Lets the scene run on its own: if no caller has created the game yet, it initialises
		// itself with fixed default parameters.
		if(!_isCreate){
			int[] newRewardParams = new int[]{300 , 1 , 5000 , 30};
			Init(1 , 3 , newRewardParams , 30);
		}
	}

	private void FixedUpdate() {
		// Raises the drawn ratio by 0.01 per physics step until it passes the target. For example,
		// a limit of 0.3 reached from 0 takes 31 steps, and the last value drawn is about 0.30,
		// which shows 70.
		if(showHeroBlood){
			heroHpTmp += offsetX;  
			if( heroHpTmp > bloodLimit1 ){
				showHeroBlood = false;
			}else{
				// Converts the lost ratio into remaining health. Anything under 7 shows as 0, so
				// ratio 0.94 gives 6 and displays 0, and negative results from ratios over 1 also
				// display 0.
				int _blood = 100 - (int)(heroHpTmp*100);
				if(_blood < 7){
					_blood = 0;
				}
				setHeroBlood(_blood);
				_heroHP.SetBarByRatio(heroHpTmp);
			}
		}
		if(showEnemyBlood){
			enemyHpTmp += offsetX;
			if( enemyHpTmp > bloodLimit2 ){
				showEnemyBlood = false;
			}else{
				int _blood = 100 - (int)(enemyHpTmp*100);
				if(_blood < 7){
					_blood = 0;
				}
				setEnemyBlood(_blood);
				_enemyHP.SetBarByRatio(enemyHpTmp);
			}
		}
	}

	/// <summary>
	/// Sets the stage, then performs its entry actions. Some stages chain on by starting a new
	/// ChangeStep coroutine, and others wait for touch input or for a HOTween sequence callback.
	/// </summary>
	IEnumerator ChangeStep(action step){
		m_state = step;

		switch(m_state){
		case action.start:
			_chooseTxtGo.SetActive(true);
			cycleSelectIcon();
			break;
		case action.idle:
			_roleFactory[HeroRole].playIdle();
			_roleFactory[EnemyRole].playIdle();

			_heroHP.setVisible(true);
			_enemyHP.setVisible(true);

			_bloodTxt[0].SetActive(true);
			_bloodTxt[1].SetActive(true);

			// idle is only a pass-through: after starting the bobbing and showing the bars, it
			// moves straight on to skill selection.
			m_state = action.selectSkill;
			StartCoroutine(ChangeStep(m_state));
			break;
		case action.showTime:
			Sequence _openSeq=null;
			// One turn's timeline: the player's action, then the enemy's action 1 s later (0.6 s
			// for story IDs of 4 or more), then the result title, then changeMode decides whether
			// to continue.
			_openSeq = new Sequence( new SequenceParms()
			                        .AutoKill(true)
			                        );
			_openSeq.AppendCallback(heroShowTurn);
			if( _bonusRewardSpriteWar.GetGameStoryID() < 4 ){
				_openSeq.AppendInterval( 1f );
			}else{
				_openSeq.AppendInterval( 0.6f );
			}
			_openSeq.AppendCallback(enemyShowTurn);
			// The interval uses delayTime's value now, while the sequence is being built, and not
			// the value enemyShowTurn sets later in the same sequence.
			_openSeq.AppendInterval( 2 + delayTime );
			_openSeq.AppendCallback(showTxtTitle);
			_openSeq.AppendInterval( 1.5f );
			_openSeq.AppendCallback(changeMode , action.selectSkill);
			_openSeq.Play();
			break;
		case action.showRole:
			// Moves the role selection table off screen. resetOther puts it back at x 0.
			_selectTable.transform.localPosition = new Vector3(1500f , 20f,-8f);
			Sequence _openSeq2=null;
			_openSeq2 = new Sequence( new SequenceParms()
			                         .AutoKill(true)
			                         );
			_openSeq2.AppendCallback(heroShowRole);
			_openSeq2.AppendInterval( 1f );
			_openSeq2.AppendCallback(enemyShowRole);
			_openSeq2.AppendInterval( 1f );
			_openSeq2.AppendCallback(changeModeIdle);
			_openSeq2.Play();
			break;
		// Greys out every button, then enables one pair based on turn parity. With C# remainder,
		// turn -1 gives -1, so the first choice offers the attack pair, turn 0 offers the defence
		// pair, and turn 1 offers the attack pair again.
		case action.selectSkill:
			btnVisible(false);
			int isOdd = turn % 2;
			if(isOdd == 0){
				openDefBtnColl();
				_txtContorl.ShowChooseDefTxt( _heroTxtTarget );
			}else{
				openAtkBtnColl();
				_txtContorl.ShowChooseAtkTxt( _heroTxtTarget );
			}

			break;
		case action.gameover:
			// A winning game pays rewardFinal on top of the per-turn scores before ending after
			// half a second.
			if(rewardFinal>0){
				int _finalReward = rewardFinal;
				_bonusRewardSpriteWar.AddPlayerGotScore( _finalReward );
				totalScore += _finalReward;
				showScore2(_finalReward , totalScore , true );

			}
			yield return new WaitForSeconds(0.5f);
			End();
			break;
		}
		yield break;
	}

	/// <summary>
	/// Starts the health-bar animation for one side only after the hit animation's delay, so the
	/// bar drops when the hit lands.
	/// </summary>
	IEnumerator switchHpFlag(bool _isPlayer , float _delay){
		yield return new WaitForSeconds(_delay);
		if(_isPlayer){
			showHeroBlood = true;
		}else{
			showEnemyBlood = true;
		}
	}

	/// <summary>
	/// Gives the losing role's fade-out time to play before entering gameover.
	/// </summary>
	IEnumerator delayEnd(float _delay){
		yield return new WaitForSeconds(_delay);
		m_state = action.gameover;
		StartCoroutine(ChangeStep(m_state));
	}

	IEnumerator delayShowScore(float _delay){
		yield return new WaitForSeconds(_delay);
		showScoreAni();
	}

	/// <summary>
	/// Stages the enemy's magic effect at the enemy's effect spot after a delay.
	/// delayShowHeroEffect does the same for the hero's counter effect.
	/// </summary>
	IEnumerator delayShowEffect(float _delay){
		yield return new WaitForSeconds(_delay);
		_skillFactory[EnemyRole].setPosition(enemyExTarget);
		_skillFactory[EnemyRole].showEffect();
		whichMagicAtkSound( EnemyRole );
	}

	IEnumerator delayShowHeroEffect(float _delay){
		yield return new WaitForSeconds(_delay);
		_skillFactory[HeroRole].setPosition(heroExTarget);
		_skillFactory[HeroRole].showEffect();
		whichMagicAtkSound( HeroRole );
	}
	IEnumerator delayShowNormal(float _delay){
		yield return new WaitForSeconds(_delay);
		_atk.setPosition(enemyExNorTarget);
		_atk.showEffect();
		playSound( soundType.ATTACK_NON );
	}

	IEnumerator delayShowHeroNormal(float _delay){
		yield return new WaitForSeconds(_delay);
		_atk.setPosition(heroExNorTarget);
		_atk.showEffect();
		playSound( soundType.ATTACK_NON );
	}

	IEnumerator delayMove(float _delay){
		yield return new WaitForSeconds(_delay);
		_roleFactory[EnemyRole].move(false);
	}

	/// <summary>
	/// Shows the magic-defence effect at the enemy spot, using the hero role's defence sound.
	/// </summary>
	IEnumerator delayShowDef(float _delay){
		yield return new WaitForSeconds(_delay);
		Vector3 _enemyExPos = new Vector3(enemyExTarget.x,enemyExTarget.y,0.0f);
		_magicDef.setPosition(_enemyExPos);
		_magicDef.showEffect();
		whichMagicDefSound( HeroRole );
	}

	/// <summary>
	/// Pops a score above a role after a delay and records it in scoreBase for showTxtTitle. Scores
	/// below scoreAvg use normal size and others are doubled. Yellow marks enemy losses and purple
	/// marks hero losses.
	/// </summary>
	IEnumerator jumpScore(int scTmp , bool flag , Transform _tranf , float _delay) {
		yield return new WaitForSeconds(_delay);
		int score = scTmp;
		scoreBase = score;
		
		GameObject tempScore = Instantiate(_score) as GameObject;
		tempScore.transform.parent = _tranf;
		tempScore.transform.localPosition = Vector3.zero;
		if(score < scoreAvg){
			tempScore.transform.localScale = Vector3.one;
		}else{
			tempScore.transform.localScale = new Vector3(2f,2f,2f);
		}

		if(flag){
			SetScoreColorByStr(tempScore , "yellow");
		}else{
			SetScoreColorByStr(tempScore , "purple");
		}
		
		ShowScore(tempScore , score , "WestEffectPop");
	}

	/// <summary>
	/// setPosition hides the role at alpha 0 at its stage place, and runSence then fades it in.
	/// </summary>
	void heroShowRole(){
		_roleFactory[HeroRole].setPosition( heroTarget );
		_roleFactory[HeroRole].runSence();
	}

	void enemyShowRole(){
		_roleFactory[EnemyRole].setPosition( enemyTarget );
		_roleFactory[EnemyRole].runSence();
	}

	/// <summary>
	/// Plays the player's offensive move. It takes the enemy's blood loss for this turn plus any
	/// carried-over loss, and the hero's loss is banked in bloodCounter_h for the next defensive
	/// turn. It only acts in atk and magic modes.
	/// </summary>
	void heroShowTurn(){
		if(m_actMode == atkMode.magic){
			_skillFactory[HeroRole].setPosition(enemyExTarget);
			_skillFactory[HeroRole].showEffect();
			whichMagicAtkSound( HeroRole );
			float _finalTmp = _bonusRewardSpriteWar.getPercentBloodForEnemy(turn) / 100f + bloodCounter_e;
			float _finalTmpPlayer = _bonusRewardSpriteWar.getPercentBloodForHero(turn) / 100f ;
			bloodCounter_e = 0f;
			// Zero enemy loss means the enemy dodges by stepping aside, with no score and no bar
			// change.
			if(_finalTmp==0f){
				_roleFactory[EnemyRole].move(false);
			}else{
				int _rnd = 2;
				_rnd = UnityEngine.Random.Range(0,3);
				// For story IDs under 4, the offensive turn just before maxTurn also folds in the
				// final extra entry. For example, with maxTurn 5 at turn 4, entry 5's score and
				// blood join this hit.
				if( _bonusRewardSpriteWar.GetGameStoryID() < 4 ){
					if(turn == maxTurn - 1){
						sumEnemyScore += _enemyLoseHp[maxTurn];
						_finalTmp += _bonusRewardSpriteWar.getPercentBloodForEnemy(maxTurn) / 100f;
					}
				}
				// The random pick is overwritten here. A score at or above scoreAvg shows a clean
				// hit, and a smaller one shows the enemy defending. Both paths still pay the score
				// and drop the bar.
				if( _enemyLoseHp[turn] + sumEnemyScore >= scoreAvg ){
					_rnd = 0;
				}else{
					_rnd = 1;
				}

				if(_rnd==0 ||_rnd==2){
					_roleFactory[EnemyRole].playByDamage(0.7f);
					StartCoroutine( jumpScore(_enemyLoseHp[turn] + sumEnemyScore , true , _enemyScoreTarget , 0.7f) );
					StartCoroutine( delayShowScore( 0.7f ) );
					setBloodLimit(false , _finalTmp);
					StartCoroutine( switchHpFlag(false , 0.7f) );
					// The hero's loss for this turn is deferred: it is added to the score of the
					// next hero hit that enemyShowTurn shows.
					sumHeroScore += _heroLoseHp[turn];
					bloodCounter_h += _finalTmpPlayer;
				}else if(_rnd==1){
					_txtContorl.ShowMagicDefIcon(_enemyIconTarget);
					Vector3 _enemyExPos = new Vector3(enemyExTarget.x,enemyExTarget.y + 80f,0.0f);
					_magicDef.setPosition(_enemyExPos);
					_magicDef.showEffect();
					whichMagicDefSound( HeroRole );
					StartCoroutine( jumpScore(_enemyLoseHp[turn] + sumEnemyScore , true , _enemyScoreTarget , 0.5f) );
					StartCoroutine( delayShowScore( 0.5f ) );
					setBloodLimit(false , _finalTmp);
					StartCoroutine( switchHpFlag(false , 0.5f) );
					sumHeroScore += _heroLoseHp[turn];
					bloodCounter_h += _finalTmpPlayer;
				}
			}
		}else if(m_actMode == atkMode.atk){
			_atk.setPosition(enemyExNorTarget);
			_atk.showEffect();
			playSound( soundType.ATTACK_NON );
			float _finalTmp = _bonusRewardSpriteWar.getPercentBloodForEnemy(turn) / 100f + bloodCounter_e;
			float _finalTmpPlayer = _bonusRewardSpriteWar.getPercentBloodForHero(turn) / 100f ;
			bloodCounter_e = 0f;
			if(_finalTmp==0f){
				_roleFactory[EnemyRole].move(false);
			}else{
				int _rnd=2;
				_rnd = UnityEngine.Random.Range(0,3);
				if( _bonusRewardSpriteWar.GetGameStoryID() < 4 ){
					if(turn == maxTurn - 1){
						sumEnemyScore += _enemyLoseHp[maxTurn];
						_finalTmp += _bonusRewardSpriteWar.getPercentBloodForEnemy(maxTurn) / 100f;
					}
				}
				if( _enemyLoseHp[turn] + sumEnemyScore >= scoreAvg ){
					_rnd = 0;
				}else{
					_rnd = 1;
				}

				if(_rnd==0 || _rnd==2){
					_roleFactory[EnemyRole].playByDamage(0.3f);
					StartCoroutine( jumpScore(_enemyLoseHp[turn] + sumEnemyScore , true , _enemyScoreTarget , 0.3f) );
					StartCoroutine( delayShowScore( 0.3f ) );
					setBloodLimit(false , _finalTmp);
					StartCoroutine( switchHpFlag(false , 0.3f) );
					sumHeroScore += _heroLoseHp[turn];
					bloodCounter_h += _finalTmpPlayer;
				}else if(_rnd==1){
					_txtContorl.ShowAtkDefIcon(_enemyIconTarget);
					_def.setPosition(enemyExTarget);
					_def.showEffect();
					playSound( soundType.DEFINE_NON );
					StartCoroutine( jumpScore(sumEnemyScore + _enemyLoseHp[turn] , true , _enemyScoreTarget , 0.3f) );
					StartCoroutine( delayShowScore( 0.3f ) );
					setBloodLimit(false , _finalTmp);
					StartCoroutine( switchHpFlag(false , 0.3f) );
					sumHeroScore += _heroLoseHp[turn];
					bloodCounter_h += _finalTmpPlayer;
				}
			}
		}
	}

	/// <summary>
	/// Plays the enemy's response during a defensive turn. The enemy's move type depends on the
	/// hero's pending score against scoreAvg, and the hero either dodges and may counter, or blocks
	/// and takes the carried damage. In offensive modes nothing happens here.
	/// </summary>
	void enemyShowTurn(){
		if(m_actMode == atkMode.defMagic){
			if(_heroLoseHp[turn] + sumHeroScore >= scoreAvg){
				_txtContorl.ShowAtkIcon(_enemyIconTarget);
				_atk.setPosition(heroExNorTarget);
				_atk.showEffect();
				playSound( soundType.ATTACK_NON );
			}else{
				_txtContorl.ShowMagicIcon(_enemyIconTarget);
				_skillFactory[EnemyRole].setPosition(heroExTarget);
				_skillFactory[EnemyRole].showEffect();
				whichMagicAtkSound( EnemyRole );
			}
			// In defMagic, _finalTmp is the hero's loss including the carry, and _finalTmpPlayer
			// is the enemy's loss for this turn.
			float _finalTmp = _bonusRewardSpriteWar.getPercentBloodForHero(turn) / 100f + bloodCounter_h;
			float _finalTmpPlayer = _bonusRewardSpriteWar.getPercentBloodForEnemy(turn) / 100f ;
			bloodCounter_h = 0f;
			// Hero takes nothing, so the hero dodges. A counter is forced whenever the enemy has a
			// loss this turn, and otherwise it depends on a coin flip. A counter with no loss
			// makes the enemy dodge in turn.
			if(_finalTmp == 0f){
				_roleFactory[HeroRole].move( true );
				int _rnd = 2;
				_rnd = UnityEngine.Random.Range(0,2);
				if(_finalTmpPlayer > 0f){
					_rnd = 1;
				}
				if(_rnd==1){
					StartCoroutine( delayShowHeroEffect(1f) );
					if(_finalTmpPlayer==0f){
						StartCoroutine( delayMove( 1f ) );
						delayTime = 2.5f;
					}else{
						// A counter that lands shows the enemy's base score for this turn, and
						// enemyByDamageAni then pays it together with any pending sumEnemyScore.
						StartCoroutine( jumpScore(_enemyLoseHp[turn] , true , _enemyScoreTarget , 1.5f) );
						enemyByDamageAni( _finalTmpPlayer , 1f);
						delayTime = 1f;
					}
				}
			}else{
				Vector3 _heroExPos = new Vector3(heroExTarget.x,heroExTarget.y + 80f,0.0f);
				_magicDef.setPosition(_heroExPos);
				_magicDef.showEffect();
				whichMagicDefSound( EnemyRole );
				// For story IDs above 3 the final extra entry joins the hero's hit on the turn
				// before maxTurn. This mirrors the story-ID-under-4 case in heroShowTurn.
				if( _bonusRewardSpriteWar.GetGameStoryID() > 3 ){
					if(turn == maxTurn - 1){
						sumHeroScore += _heroLoseHp[maxTurn];
						_finalTmp += _bonusRewardSpriteWar.getPercentBloodForHero(maxTurn) / 100f;
					}
				}
				StartCoroutine( jumpScore(_heroLoseHp[turn] + sumHeroScore , false , _heroScoreTarget , 0.7f) );
				_roleFactory[HeroRole].playByDamage(0.7f);
				// The hero's pending score is cleared once shown. It is never paid to the player.
				sumHeroScore = 0;
				int _rnd=0;
				if(_rnd == 1){
					StartCoroutine( delayShowEffect( 0.3f ) );
					if(_finalTmpPlayer==0f){
						StartCoroutine( delayMove( 1f ) );
						delayTime = 1f;
					}else{
						_roleFactory[EnemyRole].playByDamage(1f);
						StartCoroutine( jumpScore(sumEnemyScore+_enemyLoseHp[turn] , true , _enemyScoreTarget , 1.2f) );
						StartCoroutine( delayShowScore( 1 ) );
						setBloodLimit(false , _finalTmpPlayer);
						StartCoroutine( switchHpFlag(false , 1) );
						delayTime = 1f;
					}
				}else{
					// The enemy's loss this turn is deferred to the next offensive turn through
					// sumEnemyScore and bloodCounter_e.
					sumEnemyScore += _enemyLoseHp[turn];
					bloodCounter_e += _finalTmpPlayer;
				}
				setBloodLimit(true , _finalTmp);
				StartCoroutine( switchHpFlag(true , 0.7f) );
			}
		}else if(m_actMode == atkMode.defAtk){
			if(_heroLoseHp[turn] + sumHeroScore >= scoreAvg){
				_txtContorl.ShowMagicIcon(_enemyIconTarget);
				_skillFactory[EnemyRole].setPosition(heroExTarget);
				_skillFactory[EnemyRole].showEffect();
				whichMagicAtkSound( EnemyRole );
			}else{
				_txtContorl.ShowAtkIcon(_enemyIconTarget);
				_atk.setPosition(heroExNorTarget);
				_atk.showEffect();
				playSound( soundType.ATTACK_NON );
			}
			float _finalTmp = _bonusRewardSpriteWar.getPercentBloodForEnemy(turn) / 100f ;
			float _finalTmpPlayer = _bonusRewardSpriteWar.getPercentBloodForHero(turn) / 100f + bloodCounter_h;
			bloodCounter_h = 0f;
			if(_finalTmpPlayer == 0f){
				_roleFactory[HeroRole].move( true );
				int _rnd = 2;
				_rnd = UnityEngine.Random.Range(0,2);
				if(_finalTmp > 0f){
					_rnd = 1;
				}
				if(_rnd==1){
					StartCoroutine( delayShowNormal( 0.5f ) );
					if(_finalTmp==0f){
						StartCoroutine( delayMove( 0.5f ) );
						delayTime = 2;
					}else{
						StartCoroutine( jumpScore(_enemyLoseHp[turn] , true , _enemyScoreTarget , 1) );
						enemyByDamageAni( _finalTmp , 0.5f);
						delayTime = 0.5f;
					}
				}
			}else{
				_def.setPosition(heroExTarget);
				// Passing true mirrors the defence effect 180 degrees so it faces the hero side.
				_def.showEffect(true);
				playSound( soundType.DEFINE_NON );
				if( _bonusRewardSpriteWar.GetGameStoryID() > 3 ){
					if(turn == maxTurn - 1){
						sumHeroScore += _heroLoseHp[maxTurn];
						_finalTmpPlayer += _bonusRewardSpriteWar.getPercentBloodForHero(maxTurn) / 100f;
					}
				}
				StartCoroutine( jumpScore(_heroLoseHp[turn] + sumHeroScore , false , _heroScoreTarget , 0.7f) );
				_roleFactory[HeroRole].playByDamage(0.7f);
				sumHeroScore = 0;
				int _rnd=0;
				if(_rnd == 1){
					StartCoroutine( delayShowNormal( 0.3f ) );
					if(_finalTmp==0f){
						StartCoroutine( delayMove( 0.5f ) );
						delayTime = 0.5f;
					}else{
						_roleFactory[EnemyRole].playByDamage(0.5f);
						StartCoroutine( jumpScore(sumEnemyScore+_enemyLoseHp[turn] , true , _enemyScoreTarget , 0.7f) );
						StartCoroutine( delayShowScore( 0.5f ) );
						setBloodLimit(false , _finalTmp);
						StartCoroutine( switchHpFlag(false , 0.5f) );
						delayTime = 0.5f;
					}
				}else{
					sumEnemyScore += _enemyLoseHp[turn];
					bloodCounter_e += _finalTmp;
				}
				setBloodLimit(true , _finalTmpPlayer);
				StartCoroutine( switchHpFlag(true , 0.5f) );
			}
		}else{
			int _rnd=2;
			if(_rnd==0){
				_skillFactory[EnemyRole].setPosition(heroExTarget);
				_skillFactory[EnemyRole].showEffect();
				whichMagicAtkSound( EnemyRole );
				float _finalTmp = _bonusRewardSpriteWar.getPercentBloodForHero(turn) / 100f ;
				if(_finalTmp==0f){
					_roleFactory[HeroRole].move( true );
				}else{
					StartCoroutine( jumpScore(_heroLoseHp[turn] , false , _heroScoreTarget , 0.7f) );
					_roleFactory[HeroRole].playByDamage(0.7f);
					setBloodLimit(true , _finalTmp);
					StartCoroutine( switchHpFlag(true , 0.7f ) );
				}
			}else if(_rnd==1){
				_atk.setPosition(heroExNorTarget);
				_atk.showEffect();
				playSound( soundType.ATTACK_NON );
				float _finalTmp = _bonusRewardSpriteWar.getPercentBloodForHero(turn) / 100f ;
				if(_finalTmp == 0f){
					_roleFactory[HeroRole].move( true );
				}else{
					StartCoroutine( jumpScore(_heroLoseHp[turn] , false , _heroScoreTarget , 0.3f) );
					_roleFactory[HeroRole].playByDamage(0.3f);
					setBloodLimit(true , _finalTmp);
					StartCoroutine( switchHpFlag(true , 0.3f ) );
				}
			}else if(_rnd==2){
			//PASS
			}
		}
	}

	/// <summary>
	/// Picks the result caption from the last shown score. On defensive turns a small score reads
	/// as a super defence; on offensive turns a large score reads as super effective.
	/// </summary>
	void showTxtTitle(){
		if(scoreBase < scoreAvg){
			if(m_actMode == atkMode.defAtk || m_actMode == atkMode.defMagic){
				_txtContorl.ShowSuperDefEffTxt( );
			}else{
				_txtContorl.ShowNoramlEffTxt( );
			}
		}else{
			if(m_actMode == atkMode.defAtk || m_actMode == atkMode.defMagic){
				_txtContorl.ShowNoramlDefEffTxt( );
			}else{
				_txtContorl.ShowSuperEffTxt( );
			}
		}
	}

	/// <summary>
	/// Maps a role index to its element's attack sound. An index outside 0 to 4 plays nothing.
	/// </summary>
	void whichMagicAtkSound(int _role){
		switch(_role){
		case 0:
			playSound( soundType.ATTACK_FIRE );
			break;
		case 1:
			playSound( soundType.ATTACK_GRASS );
			break;
		case 2:
			playSound( soundType.ATTACK_STONE );
			break;
		case 3:
			playSound( soundType.ATTACK_WATER );
			break;
		case 4:
			playSound( soundType.ATTACK_WIND );
			break;
		}
	}

	void whichMagicDefSound(int _role){
		switch(_role){
		case 0:
			playSound( soundType.DEFINE_FIRE );
			break;
		case 1:
			playSound( soundType.DEFINE_GRASS );
			break;
		case 2:
			playSound( soundType.DEFINE_STONE );
			break;
		case 3:
			playSound( soundType.DEFINE_WATER );
			break;
		case 4:
			playSound( soundType.DEFINE_WIND );
			break;
		}
	}

	/// <summary>
	/// Plays an enemy hit after a base delay. Half the time a magic-defence effect appears first
	/// and the score and bar follow 0.2 s sooner.
	/// </summary>
	void enemyByDamageAni(float blood , float delay){
		int _rnd = UnityEngine.Random.Range(0,2);
		if(_rnd==0){
			_roleFactory[EnemyRole].playByDamage(0.7f + delay);
			StartCoroutine( delayShowScore( 0.7f + delay ) );
			setBloodLimit(false , blood);
			StartCoroutine( switchHpFlag(false , 0.7f + delay) );
		}else if(_rnd==1){
			_roleFactory[EnemyRole].playByDamage(0.7f + delay);
			StartCoroutine( delayShowDef( 0.3f + delay ) );
			StartCoroutine( delayShowScore( 0.5f + delay ) );
			setBloodLimit(false , blood);
			StartCoroutine( switchHpFlag(false , 0.5f + delay) );
		}
	}

	/// <summary>
	/// Runs at the end of each turn. The game ends when either cumulative percentage is within 6 of
	/// 100: for example, totals of 95 or 106 both end it. The losing role fades, and gameover
	/// follows 1 s later. Otherwise the stage passed in the sequence callback, here selectSkill,
	/// resumes.
	/// </summary>
	void changeMode(TweenEvent data){
		sumHeroP += _bonusRewardSpriteWar.getPercentBloodForHero(turn);
		sumEnemyP += _bonusRewardSpriteWar.getPercentBloodForEnemy(turn);
		if(Mathf.Abs(sumHeroP-100)<=6 || Mathf.Abs(sumEnemyP-100)<=6){
			if(rewardFinal>0){
				_roleFactory[EnemyRole].destory();
			}else{
				_roleFactory[HeroRole].destory();
			}
			StartCoroutine( delayEnd(1f) );
		}else{
			m_state = (action)data.parms[0];
			StartCoroutine( ChangeStep(m_state) );
		}
		delayTime = 0;
	}

	void changeModeIdle(){
		m_state = action.idle;
		StartCoroutine( ChangeStep(m_state) );
	}

	/// <summary>
	/// Role index excluded as enemy when the player loses. whoIsEnemyIDont below is its exact
	/// inverse, used when the player wins. Neither maps an index to itself, so removing the hero
	/// and this index always leaves three candidates.
	/// </summary>
	int whoIsEnemy(int _heroID){
		int _enemyID = 0;
		switch(_heroID){
		case 0:
			_enemyID = 1;
			break;
		case 1:
			_enemyID = 2;
			break;
		case 2:
			_enemyID = 4;
			break;
		case 3:
			_enemyID = 0;
			break;
		case 4:
			_enemyID = 3;
			break;
		}
		return _enemyID;
	}

	int whoIsEnemyIDont(int _heroID){
		int _enemyID = 0;
		switch(_heroID){
		case 0:
			_enemyID = 3;
			break;
		case 1:
			_enemyID = 0;
			break;
		case 2:
			_enemyID = 1;
			break;
		case 3:
			_enemyID = 4;
			break;
		case 4:
			_enemyID = 2;
			break;
		}
		return _enemyID;
	}

	/// <summary>
	/// Limits only accumulate within a game. For example, hits of 0.2 then 0.15 take the enemy
	/// target to 0.35, and resetOther returns them to 0.
	/// </summary>
	void setBloodLimit(bool _isPlayer , float _limit){
		if(_isPlayer){
			bloodLimit1 += _limit;
		}else{
			bloodLimit2 += _limit;
		}
	}

	/// <summary>
	/// Pressed look: shrinks the button to 0.9 and greys it over 0.2 s. popBtn reverses both.
	/// </summary>
	void pushBtn(GameObject _go){
		HOTween.Kill(_go);
		PackedSprite _spriteTmp = _go.transform.GetComponent<PackedSprite>();
		TweenParms parmsScale = new TweenParms();
		TweenParms parmsColor = new TweenParms();
		parmsScale.Prop("localScale",new Vector3(0.9f,0.9f,1f));
		parmsColor.Prop("Color", new Color(0.5f,0.5f,0.5f,1f));
		HOTween.To(_go.transform, 0.2f, parmsScale);
		HOTween.To(_spriteTmp, 0.2f, parmsColor);
	}

	void popBtn(GameObject _go){
		HOTween.Kill(_go);
		PackedSprite _spriteTmp = _go.transform.GetComponent<PackedSprite>();
		TweenParms parmsScale = new TweenParms();
		TweenParms parmsColor = new TweenParms();
		parmsScale.Prop("localScale",new Vector3(1f,1f,1f));
		parmsColor.Prop("Color", new Color(1f,1f,1f,1f));
		HOTween.To(_go.transform, 0.2f, parmsScale);
		HOTween.To(_spriteTmp, 0.2f, parmsColor);
	}

	/// <summary>
	/// Restarts the endless yoyo spin of the selection icon using parmsCycle.
	/// </summary>
	void cycleSelectIcon(){
		HOTween.Kill(_selectIcon.transform);
		HOTween.To(_selectIcon.transform, 1f, parmsCycle);
	}

	/// <summary>
	/// Showing only restores colour. Colliders are re-enabled solely by openAtkBtnColl and
	/// openDefBtnColl.
	/// </summary>
	void btnVisible(bool _bShow){
		if(_bShow){
			for(int _idx=0;_idx<_btnSp.Length;_idx++){
				_btnSp[_idx].Color = new Color(1.0f , 1.0f , 1.0f , 1.0f);
			}
		}else{
			for(int _idx=0;_idx<_btnSp.Length;_idx++){
				_btnSp[_idx].Color = new Color(0.5f , 0.5f , 0.5f , 1.0f);
				_btnBoxColl[_idx].enabled = false;
			}
		}
	}
	void openAtkBtnColl(){
		_btnSp[0].Color = new Color(1.0f , 1.0f , 1.0f , 1.0f);
		_btnSp[3].Color = new Color(1.0f , 1.0f , 1.0f , 1.0f);

		_btnBoxColl[0].enabled = true;
		_btnBoxColl[3].enabled = true;
	}
	void openDefBtnColl(){
		_btnSp[1].Color = new Color(1.0f , 1.0f , 1.0f , 1.0f);
		_btnSp[2].Color = new Color(1.0f , 1.0f , 1.0f , 1.0f);

		_btnBoxColl[1].enabled = true;
		_btnBoxColl[2].enabled = true;
	}

	// ==================== PRIVATE METHOD ==================== //
	private void showScoreAni(){
		int _finalReward = _enemyLoseHp[turn] + sumEnemyScore;
		sumEnemyScore = 0;
		if(_finalReward > 0){
			_bonusRewardSpriteWar.AddPlayerGotScore( _finalReward );
			totalScore += _finalReward;
			showScore2(_finalReward , totalScore , true );
		}
	}

	/// <summary>
	/// Pops the gained amount on the score board's jump anchor, plays the coin sound, and redraws
	/// the running total.
	/// </summary>
	private void showScore2(int scTmp , int scTmp2 , bool flag){
		int score = scTmp;
		int tscore = scTmp2;
		GameObject tempScore = Instantiate(_score) as GameObject;
		tempScore.transform.parent = _scoreBoard.anchorJumpScore.transform;
		tempScore.transform.localPosition = Vector3.zero;
		tempScore.transform.localScale = Vector3.one;

		if(flag){
			SetScoreColorByStr(tempScore , "yellow");
		}else{
			SetScoreColorByStr(tempScore , "purple");
		}

		ShowScore(tempScore , score , "WestEffectPop");

		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

		ShowScore(_totalScore , tscore);
	}

	/// <summary>
	/// Turns certain roles 180 degrees about Y so that each faces its opponent: hero roles 2 and 3,
	/// and enemy roles 0, 1 and 4.
	/// </summary>
	private void setGamePlayerRartion(){
		float _heroR = 0f;
		float _enemyR = 0f;
		switch(HeroRole){
		case 0:
			break;
		case 1:
			break;
		case 2:
			_heroR = 180f;
			break;
		case 3:
			_heroR = 180f;
			break;
		case 4:
			break;
		}

		switch(EnemyRole){
		case 0:
			_enemyR = 180f;
			break;
		case 1:
			_enemyR = 180f;
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			_enemyR = 180f;
			break;
		}

		_roleFactory[HeroRole].setRartion(_heroR);
		_roleFactory[EnemyRole].setRartion(_enemyR);
	}

	/// <summary>
	/// Writes a value of 0 to 100 into the three digit sprites. For example, 57 becomes digits
	/// [7,5], which fills slots 0 and 1 and hides slot 2; 0 still shows a single 0. A value above
	/// 999 would need more slots than exist.
	/// </summary>
	private void setHeroBlood(int _blood){
		List<int> _num = new List<int>();
		int bloodBuff = _blood;
		int _idx=0;
		while(true){
			_num.Add( bloodBuff % 10 );
			bloodBuff = bloodBuff/10;
			_idx++;
			if(bloodBuff==0){
				break;
			}
		}

		for(int _id=0;_id<_sp_bloodNum_Hero.Length;_id++){
			_sp_bloodNum_Hero[_id].gameObject.SetActive( false );
		}

		for(int _id=0;_id<_idx;_id++){
			int _final = _num[_id];
			_sp_bloodNum_Hero[_id].gameObject.SetActive( true );
			_sp_bloodNum_Hero[_id].SetFrame("Number" , _final);
		}
	}

	private void setEnemyBlood(int _blood){
		List<int> _num = new List<int>();
		int bloodBuff = _blood;
		int _idx=0;
		while(true){
			_num.Add( bloodBuff % 10 );
			bloodBuff = bloodBuff/10;
			_idx++;
			if(bloodBuff==0){
				break;
			}
		}

		for(int _id=0;_id<_sp_bloodNum_Enemy.Length;_id++){
			_sp_bloodNum_Enemy[_id].gameObject.SetActive( false );
		}

		for(int _id=0;_id<_idx;_id++){
			int _final = _num[_id];
			_sp_bloodNum_Enemy[_id].gameObject.SetActive( true );
			_sp_bloodNum_Enemy[_id].SetFrame("Number" , _final);
		}
	}

	/// <summary>
	/// For example, ATTACK_NON (11) plays "bonus_11".
	/// </summary>
	private void playSound(soundType soundId){
		int _idx= (int)soundId;
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",_idx), false);
	}

	/// <summary>
	/// Returns the game to its pre-play state. Role clones are destroyed and recreated from the
	/// templates, because hits and fades leave them altered. Bars, digits, buttons and every
	/// counter go back to their initial values, including turn -1.
	/// </summary>
	private void resetOther(){

		HOTween.Kill( _selectIcon.transform );
		_selectIcon.transform.localRotation = Quaternion.Euler(0,0 , 0);

		for(int _idx=0;_idx<_roleFactory.Length;_idx++){
			_roleFactory[_idx].reset();
		}

		for(int _idx=0;_idx<5;_idx++){
			_role = new Role();
			_role.Init( _middle.transform.Find("PlayerObject/Player"+_idx).gameObject );
			_roleFactory[_idx] = _role;
		}

		_selectTable.transform.localPosition = new Vector3(0f , 20f ,-8f);
		_enemyLoseHp.Clear();
		_heroLoseHp.Clear();
		_heroHP.SetBarByRatio(0);
		_enemyHP.SetBarByRatio(0);
		setHeroBlood(100);
		setEnemyBlood(100);
		_heroHP.setVisible(false);
		_enemyHP.setVisible(false);
		_chooseTxtGo.SetActive(false);

		_bloodTxt[0].SetActive(false);
		_bloodTxt[1].SetActive(false);

		btnVisible(true);

		HeroRole = 0;
		EnemyRole = 0;
		rewardFinal = 0;
		switchFlag = false;
		showHeroBlood = false;
		showEnemyBlood = false;
		heroHpTmp = 0;
		enemyHpTmp = 0;
		bloodLimit1 = 0f;
		bloodLimit2 = 0;
		delayTime = 0;
		bloodCounter_h = 0f;
		bloodCounter_e = 0f;
		sumHeroScore=0;
		sumEnemyScore=0;
		maxTurn=0;
		turn=-1;
		sumHeroP=0;
		sumEnemyP=0;
		totalScore=0;
		scoreAvg=0;
		scoreBase=0;

		m_actMode = atkMode.non;
		m_state = action.non;
	}
	
	// ==================== Override Function ==================== //
	public override void TouchAction(cs_TouchBoxParam Param){
		if(m_state == action.start){
			switch(Param._gameObject.name){
			case "Attack":
			case "Magic":
			case "DefAtk":
			case "DefMag":
				return;
			}
			switch(Param._mouseMode){
			case "Drag":
				break;
			case "Down":
				// The selectable object's name must have a number from 0 to 4 after its first
				// underscore. That number indexes selectHeroTarget.
				string[] _checkTmp = Param._gameObject.name.Split( '_' );
				int _numTmp = int.Parse( _checkTmp[1] );
				_selectTmp.transform.localPosition = selectHeroTarget[_numTmp];
				break;
			case "Up":
				string[] _check2 = Param._gameObject.name.Split( '_' );
				List<int> tmpRdm = new List<int>();
				for(int _idx=0;_idx<5;_idx++){
					tmpRdm.Add( _idx );
				}
				switch(_check2[1]){
				case "0":
					HeroRole = 0;
					break;
				case "1":
					HeroRole = 1;
					break;
				case "2":
					HeroRole = 2;
					break;
				case "3":
					HeroRole = 3;
					break;
				case "4":
					HeroRole = 4;
					break;
				}
				// Removes the hero and one excluded role from 0 to 4, leaving three, and
				// Random.Range(0, 3) picks one of them. For example, if hero 2 loses, role 4 is
				// excluded and the enemy comes from {0, 1, 3}.
				int _enemyIDTmp = 0;
				if(rewardFinal>0){
					tmpRdm.Remove(HeroRole);
					_enemyIDTmp = whoIsEnemyIDont(HeroRole);
				}else{
					tmpRdm.Remove(HeroRole);
					_enemyIDTmp = whoIsEnemy(HeroRole);
				}
				tmpRdm.Remove(_enemyIDTmp);
				int _idxTmp = UnityEngine.Random.Range(0, 3);
				EnemyRole = tmpRdm[_idxTmp];

				setGamePlayerRartion();

				m_state = action.showRole;
				StartCoroutine( ChangeStep(m_state) );
				break;
			}
		}
		if(m_state == action.selectSkill){
			switch(Param._mouseMode){
			case "Drag":
				break;
			case "Down":
				pushBtn(Param._gameObject);
				switchFlag = true;
				break;
			case "Up":
				if(switchFlag == false){
					return;
				}
				switchFlag = false;
				popBtn(Param._gameObject);

				switch(Param._gameObject.name){
				case "Attack":
					m_actMode = atkMode.atk;
					break;
				case "Magic":
					m_actMode = atkMode.magic;
					break;
				case "DefAtk":
					m_actMode = atkMode.defAtk;
					break;
				case "DefMag":
					m_actMode = atkMode.defMagic;
					break;
				}
				// The turn index advances before showTime, so turn always names the turn now being
				// played.
				turn++;
				btnVisible(false);
				_txtContorl.destoryChooseTxt();
				m_state = action.showTime;
				StartCoroutine( ChangeStep(m_state) );
				break;
			}
		}
	}
	// ==================== Override Function ==================== //
	public override void Init(int gameLevel , int gamePlay , int[] rewardParams , int maxContainerNum){
		// Create must run first because it builds the scene objects. The reward object is then
		// built and its rules initialised before its lists and results are copied here.
		if(!_isCreate){
			Create();
		}
		_bonusRewardSpriteWar = new cs_BonusRewardSpriteWar(gameLevel , gamePlay , rewardParams , maxContainerNum);
		base.Init(gameLevel , gamePlay , rewardParams , maxContainerNum);
		_bonusRewardSpriteWar.initGameRule();

		_enemyLoseHp = _bonusRewardSpriteWar.enemyLoseHp;
		_heroLoseHp = _bonusRewardSpriteWar.heroLoseHp;
		rewardFinal = _bonusRewardSpriteWar.rewardFinal;

		scoreAvg = _bonusRewardSpriteWar.avgHeroDam;
		// The cast applies only to the literal 2, so this just doubles the average. For example,
		// an average of 150 gives a threshold of 300.
		scoreAvg = (int)2*scoreAvg;

		// The last list index is maxTurn, which is the final extra entry folded into the turn
		// before it.
		maxTurn = _enemyLoseHp.Count-1;
	}

	public override void Create() {
		_isStart = false;

		HOTween.Init(true, true, true);
		HideScore( _score , 10 );

		// Each role is a clone of a template under PlayerObject, named Player0 to Player4, so the
		// index must match the role numbering used everywhere else.
		for(int _idx=0;_idx<5;_idx++){
			_role = new Role();
			_role.Init( _middle.transform.Find("PlayerObject/Player"+_idx).gameObject );
			_roleFactory[_idx] = _role;
		}
		for(int _idx=0;_idx<5;_idx++){
			_skill = new Effect();
			_skill.Init( _middle.transform.Find("Skillet/Magic"+_idx).gameObject );
			_skillFactory[_idx] = _skill;
		}

		_atk = new EffectNormal();
		_atk.Init( _middle.transform.Find("Skillet/NormalAtk").gameObject );

		_def = new EffectNormal();
		_def.Init( _middle.transform.Find("Skillet/NormalDef").gameObject );

		_magicDef = new EffectNormal();
		_magicDef.Init( _middle.transform.Find("Skillet/MagicDef").gameObject );

		_txtContorl = new TextCom();
		_txtContorl.Init( _foreground.transform.Find("TxtTmp").gameObject );

		_selectTable = _foreground.transform.Find("SelectTable").gameObject;
		_selectTmp = _foreground.transform.Find("SelectTable/SelectTmp").gameObject;
		_selectIcon = _foreground.transform.Find("SelectTable/SelectTmp/SelectIcon").gameObject;
		_chooseTxtGo = _foreground.transform.Find("SelectTable/SelectText").gameObject;
		_chooseTxtGo.SetActive(false);
		_btnSp[0] = _middle.transform.Find("SkilletBox/Attack").GetComponent<PackedSprite>();
		_btnSp[1] = _middle.transform.Find("SkilletBox/DefAtk").GetComponent<PackedSprite>();
		_btnSp[2] = _middle.transform.Find("SkilletBox/DefMag").GetComponent<PackedSprite>();
		_btnSp[3] = _middle.transform.Find("SkilletBox/Magic").GetComponent<PackedSprite>();
		_btnBoxColl[0] = _middle.transform.Find("SkilletBox/Attack").GetComponent<BoxCollider>();
		_btnBoxColl[1] = _middle.transform.Find("SkilletBox/DefAtk").GetComponent<BoxCollider>();
		_btnBoxColl[2] = _middle.transform.Find("SkilletBox/DefMag").GetComponent<BoxCollider>();
		_btnBoxColl[3] = _middle.transform.Find("SkilletBox/Magic").GetComponent<BoxCollider>();

		selectHeroTarget[0] = new Vector3(414f , 288f , -2f);
		selectHeroTarget[1] = new Vector3(216f , 288f , -2f);
		selectHeroTarget[2] = new Vector3( 11f , 288f , -2f);
		selectHeroTarget[3] = new Vector3(-202.8f , 288f , -2f);
		selectHeroTarget[4] = new Vector3(-415.5f , 288f , -2f);

		_heroHP = new BloodSystem();
		_heroHP.Init(_middle.transform.Find("HeroBlood/BloodMiddle").gameObject );
		_heroHP.SetBarByRatio(0);
		_heroHP.setVisible(false);
		_enemyHP = new BloodSystem();
		_enemyHP.Init(_middle.transform.Find("EnemyBlood/BloodMiddle").gameObject );
		_enemyHP.SetBarByRatio(0);
		_enemyHP.setVisible(false);
		for(int _idx=0;_idx<_sp_bloodNum_Hero.Length;_idx++){
			_sp_bloodNum_Hero[_idx] = _foreground.transform.Find("HeroText/HeroTxt_" + _idx).GetComponent<PackedSprite>();
			_sp_bloodNum_Enemy[_idx] = _foreground.transform.Find("EnemyText/EnemyTxt_" + _idx).GetComponent<PackedSprite>();
		}
		setHeroBlood(100);
		setEnemyBlood(100);
		_bloodTxt[0] = _foreground.transform.Find("HeroText").gameObject;
		_bloodTxt[0].SetActive(false);
		_bloodTxt[1] = _foreground.transform.Find("EnemyText").gameObject;
		_bloodTxt[1].SetActive(false);

		// Spins the selection icon to 180 degrees about Y and back, forever.
		parmsCycle.Prop("localRotation", Quaternion.Euler(0 , 180 , 0));
		parmsCycle.Loops(-1 , LoopType.YoyoInverse);

		_scoreBoard = new ScoreBoard();
		_scoreBoard.Create( _foreground.transform.Find("ScoreBoard").gameObject );

		// A persistent score object for the running total, separate from the temporary pops made
		// by jumpScore and showScore2.
		_totalScore = Instantiate( _score ) as GameObject;
		_totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
		_totalScore.transform.localPosition = Vector3.zero;
		_totalScore.transform.localScale = Vector3.one;
		ShowScore(_totalScore , 0);

		_heroScoreTarget = _foreground.transform.Find("HeroScoreTarget").gameObject.GetComponent<Transform>();
		_enemyScoreTarget = _foreground.transform.Find("EnemyScoreTarget").gameObject.GetComponent<Transform>();
		_heroTxtTarget = _foreground.transform.Find("HeroWordTarget").gameObject.GetComponent<Transform>();
		_enemyIconTarget = _foreground.transform.Find("EnemyIconTarget").gameObject.GetComponent<Transform>();

		_isCreate = true;
	}
	
	/// <summary>
	/// Starts play at role selection. Init must have run first.
	/// </summary>
	public override void Play() {
		_isStart = true;
		m_state = action.start;
		StartCoroutine( ChangeStep(m_state));
	}
	
	/// <summary>
	/// Reports the result, shows the info panel, and sends the collect message. The coroutine is
	/// started by name, so an IEnumerator method called CheckSkipEnd must exist on this component.
	/// </summary>
	public override void End() {
		_bonusGame_info.SetEndInfo(_bonusRewardSpriteWar.GetPlayerGotScore(), _bonusRewardSpriteWar.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardSpriteWar.GetPlayerNowTotalReward());
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}
	
	/// <summary>
	/// Leaves the bonus game. Reset runs while the reward object still exists, and the leave
	/// message reads its total before that object is cleared.
	/// </summary>
	public override void Close() {
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardSpriteWar.GetPlayerNowTotalReward());
		_bonusRewardSpriteWar.reset();
		_bonusRewardSpriteWar = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	
	public override void Reset() {
		resetOther();
		ShowScore(_totalScore, 0);
		_bonusGame_info.SetStartInfo();
	}

	public override void SetAutoEndScore() {
		_bonusRewardSpriteWar.SetPlayerAutoScore();
	}

	/// <summary>
	/// A clone of a role template. It keeps its sprite and a home position that hit, idle and move
	/// tweens return to.
	/// </summary>
	private class Role {
		private GameObject _Gobj;
		private Transform _transformGo;
		private Vector3 _goPos;
		private PackedSprite _goSp;
		TweenParms parmsIdle = new TweenParms();
		
		public Role() {
		}
		
		public void Init(GameObject _go) {
			_Gobj = Create(_go);
			_transformGo = _Gobj.transform;
			_goPos = _Gobj.transform.localPosition;
			_goSp = _Gobj.transform.GetComponent<PackedSprite>();
		}

		/// <summary>
		/// Fades the sprite from the transparent state that setPosition leaves to mid grey over 0.7
		/// s.
		/// </summary>
		public void runSence(){
			TweenParms parms = new TweenParms();
			parms.Prop("Color",new Color(0.5f , 0.5f , 0.5f , 1.0f));
			parms.Ease(EaseType.Linear);
			HOTween.To(_goSp,0.7f,parms);
		}

		public void setRartion(float _rartion){
			_transformGo.localRotation = Quaternion.Euler(0 , _rartion , 0);
		}

		/// <summary>
		/// Also moves the home position, so later idle, hit and move tweens centre on the new
		/// place.
		/// </summary>
		public void setPosition(Vector3 _pos){
			_goSp.Color = new Color(0.5f , 0.5f , 0.5f , 0);
			_transformGo.localPosition = _pos;
			_goPos = _pos;
		}

		/// <summary>
		/// Bobs 20 units up and back forever around the home position.
		/// </summary>
		public void playIdle(){
			HOTween.Kill(_Gobj);
			Vector3 _idlePos = new Vector3(_goPos.x , _goPos.y + 20 , _goPos.z);
			parmsIdle.Prop("localPosition", _idlePos);
			parmsIdle.Loops(-1 , LoopType.YoyoInverse);
			HOTween.To(_transformGo , 0.5f , parmsIdle);
		}

		/// <summary>
		/// After the delay, runs four 0.05 s steps chained by OnComplete: jolt left and down while
		/// flashing white, return grey, jolt left and up while flashing white, then return grey.
		/// </summary>
		public void playByDamage(float _delay){
			HOTween.Kill(_Gobj);
			TweenParms parmsColor = new TweenParms();
			TweenParms parmsNum = new TweenParms();
			parmsColor.Prop("Color", new Color(1f,1f,1f,1f));
			parmsNum.Prop("localPosition", new Vector3(_goPos.x-15 , _goPos.y-10 , _goPos.z));
			parmsColor.Delay(_delay);	
			parmsNum.Delay(_delay);
			parmsNum.OnComplete(playByDamageOrange);
			HOTween.To(_transformGo , 0.05f , parmsNum);
			HOTween.To(_goSp, 0.05f, parmsColor);
		}

		private void playByDamageOrange(){
			TweenParms parmsColor = new TweenParms();
			TweenParms parmsNum = new TweenParms();
			parmsColor.Prop("Color", new Color(0.5f,0.5f,0.5f,1f));
			parmsNum.Prop("localPosition", _goPos);
			parmsNum.OnComplete(playByDamage2);
			HOTween.To(_transformGo , 0.05f , parmsNum);
			HOTween.To(_goSp, 0.05f, parmsColor);
		}

		private void playByDamage2(){
			TweenParms parmsColor = new TweenParms();
			TweenParms parmsNum = new TweenParms();
			parmsColor.Prop("Color", new Color(1f,1f,1f,1f));
			parmsNum.Prop("localPosition", new Vector3(_goPos.x-15 , _goPos.y+10 , _goPos.z));
			parmsNum.OnComplete(playByDamageOrange2);
			HOTween.To(_transformGo , 0.05f , parmsNum);
			HOTween.To(_goSp, 0.05f, parmsColor);
		}

		private void playByDamageOrange2(){
			TweenParms parmsColor = new TweenParms();
			TweenParms parmsNum = new TweenParms();
			parmsColor.Prop("Color", new Color(0.5f,0.5f,0.5f,1f));
			parmsNum.Prop("localPosition", _goPos);
			HOTween.To(_transformGo , 0.05f , parmsNum);
			HOTween.To(_goSp, 0.05f, parmsColor);
		}

		/// <summary>
		/// Pauses the idle bob, steps 100 units outward (left for the player, right for the enemy),
		/// waits 1 s, glides home, and then finishMove resumes paused tweens.
		/// </summary>
		public void move(bool _isPlayer){
			HOTween.Pause(_transformGo);
			TweenParms parms = new TweenParms();
			Vector3 _moveStepOut = Vector3.one;
			if(_isPlayer){
				_moveStepOut = new Vector3(_goPos.x - 100 , _goPos.y , _goPos.z);
			}else{
				_moveStepOut = new Vector3(_goPos.x + 100 , _goPos.y , _goPos.z);
			}
			parms.Prop("localPosition",_moveStepOut);
			parms.Ease(EaseType.EaseOutQuart);
			parms.OnComplete(move2);
			HOTween.To(_transformGo , 0.3f , parms);
		}

		private void move2(){
			TweenParms parms = new TweenParms();
			parms.Prop("localPosition",_goPos);
			parms.Delay(1.0f);
			parms.OnComplete(finishMove);
			HOTween.To(_transformGo , 0.5f , parms);
		}

		private void finishMove(){
			// With no target, this resumes every paused tween, not only this role's.
			HOTween.Play();
		}

		/// <summary>
		/// The clone keeps the template's world position and parent but has its scale and rotation
		/// reset, so setRartion controls facing.
		/// </summary>
		private GameObject Create(GameObject _go) {
			GameObject _createObj = null;

			Vector3 pos = _go.transform.position;
			_createObj = Instantiate( _go , pos , Quaternion.identity ) as GameObject;
			
			_createObj.name = "Role_" + _go.name;
			_createObj.transform.parent = _go.transform.parent;
			_createObj.transform.localScale = Vector3.one;
			_createObj.transform.localRotation = Quaternion.Euler(0 , 0 , 0);
			return _createObj;
		}

		/// <summary>
		/// Fades the role to fully transparent over 1 s to mark it as defeated.
		/// </summary>
		public void destory(){
			TweenParms _tw1 = new TweenParms();
			_tw1.Prop("Color",new Color(0.7f , 0.7f, 0.7f , 0.0f));
			HOTween.To(_goSp, 1.0f, _tw1);
		}

		public void reset() {
			HOTween.Kill(_Gobj);
			Destroy(_Gobj);
		}

	}

	/// <summary>
	/// A magic effect template. Each showEffect spawns a fresh copy at the last position set and
	/// plays its MagicAtk animation.
	/// </summary>
	private class Effect {
		private GameObject _Gobj;
		private Transform _transformGo;
		private Vector3 _goPos;

		public Effect() {
		}
		
		public void Init(GameObject _go) {
			_Gobj = _go;
			_transformGo = _Gobj.transform;
			_goPos = _transformGo.localPosition;
		}

		public void setPosition(Vector3 _pos){
			_goPos = _pos;
		}

		public void showEffect(){
			GameObject _skillTmp = Create(_Gobj);
			PackedSprite _PSp = _skillTmp.transform.GetComponent<PackedSprite>();
			_PSp.PlayAnim("MagicAtk");
		}

		private GameObject Create(GameObject _go) {
			GameObject _createObj = null;
			
			Vector3 pos = _goPos;
			_createObj = Instantiate( _go , pos , Quaternion.identity ) as GameObject;
			
			_createObj.name = "Skill_" + _go.name;
			_createObj.transform.parent = _go.transform.parent;
			_createObj.transform.localPosition = _goPos;
			_createObj.transform.localScale = Vector3.one;
			_createObj.transform.localRotation = Quaternion.Euler(0 , 0 , 0);
			return _createObj;
		}

		public void reset() {
		}
		
	}

	/// <summary>
	/// A normal attack or defence effect template, spawned the same way as Effect but playing Play,
	/// with an optional 180-degree flip.
	/// </summary>
	private class EffectNormal {
		private GameObject _Gobj;
		private Transform _transformGo;
		private Vector3 _goPos;
		
		public EffectNormal() {
		}
		
		public void Init(GameObject _go) {
			_Gobj = _go;
			_transformGo = _Gobj.transform;
			_goPos = _transformGo.localPosition;
		}
		
		public void setPosition(Vector3 _pos){
			_goPos = _pos;
		}
		
		public void showEffect(bool _isPlayer){
			GameObject _skillTmp = Create(_Gobj , _isPlayer);
			PackedSprite _PSp = _skillTmp.transform.GetComponent<PackedSprite>();
			_PSp.PlayAnim("Play");
		}

		public void showEffect(){
			GameObject _skillTmp = Create(_Gobj , false);
			PackedSprite _PSp = _skillTmp.transform.GetComponent<PackedSprite>();
			_PSp.PlayAnim("Play");
		}
		
		private GameObject Create(GameObject _go , bool _isPlayer=false) {
			GameObject _createObj = null;
			
			Vector3 pos = _goPos;
			_createObj = Instantiate( _go , pos , Quaternion.identity ) as GameObject;
			
			_createObj.name = "Skill_" + _go.name;
			_createObj.transform.parent = _go.transform.parent;
			_createObj.transform.localPosition = _goPos;
			_createObj.transform.localScale = Vector3.one;
			if(_isPlayer){
				_createObj.transform.localRotation = Quaternion.Euler(0 , 180 , 0);
			}else{
				_createObj.transform.localRotation = Quaternion.Euler(0 , 0 , 0);
			}
			return _createObj;
		}

		public void reset() {
		}
		
	}

	/// <summary>
	/// Drives one health bar from a lost-health ratio.
	/// </summary>
	private class BloodSystem{
		private GameObject movingbar;
		private PackedSprite movingbarSp;

		public BloodSystem() {
		}

		public void setVisible(bool _bShow){
			movingbar.transform.parent.transform.gameObject.SetActive( _bShow );
		}

		public void Init(GameObject go){
			movingbar = go;
			movingbarSp = movingbar.GetComponent<PackedSprite>();
		}

		/// <summary>
		/// The ratio is the fraction lost. For example, 0.3 scales the bar to 0.7 wide and sets its
		/// bleed compensation to 85.5.
		/// </summary>
		public void SetBarByRatio(float ratio){
			movingbarSp.InitUVs();
			movingbarSp.SetBleedCompensation(285 * ratio,movingbarSp.bleedCompensation.y);
			movingbar.transform.localScale=new Vector3(1f-ratio,1,1);
		}

		public void reset() {
			movingbar.transform.parent.transform.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Spawns caption and icon copies from child templates of the TxtTmp object. Result captions
	/// and icons remove themselves after 1 s. The choose-skill caption stays until
	/// destoryChooseTxt.
	/// </summary>
	private class TextCom {
		private GameObject _chooseAtkTxt;
		private GameObject _chooseDefTxt;
		private GameObject _normalEffectTxt;
		private GameObject _superEffectTxt;
		private GameObject _normalDefEffectTxt;
		private GameObject _superDefEffectTxt;
		private GameObject _atkIcon;
		private GameObject _magicIcon;
		private GameObject _atkDefIcon;
		private GameObject _magicDefIcon;

		private GameObject _goChooseTxt;
		private Transform _transGoBase;
		
		public TextCom() {
		}

		public void Init(GameObject _go) {
			_chooseAtkTxt = _go.transform.Find("ChooseAtkTxt").gameObject;
			_chooseDefTxt = _go.transform.Find("ChooseDefTxt").gameObject;
			_normalEffectTxt = _go.transform.Find("NormalEffectTxt").gameObject;
			_superEffectTxt = _go.transform.Find("SuperEffectTxt").gameObject;
			_normalDefEffectTxt = _go.transform.Find("NormalDefEffectTxt").gameObject;
			_superDefEffectTxt = _go.transform.Find("SuperDefEffectTxt").gameObject;
			_atkIcon = _go.transform.Find("Attack").gameObject;
			_magicIcon = _go.transform.Find("Magic").gameObject;
			_atkDefIcon = _go.transform.Find("DefAtk").gameObject;
			_magicDefIcon = _go.transform.Find("DefMag").gameObject;
			_transGoBase = _go.transform;
		}

		public void ShowChooseAtkTxt(Transform _goTarget) {
			_goChooseTxt = Create(_chooseAtkTxt , _goTarget );
		}

		public void ShowChooseDefTxt(Transform _goTarget) {
			_goChooseTxt = Create(_chooseDefTxt , _goTarget );
		}

		public void ShowNoramlEffTxt( ){
			GameObject _nEffTxt = null;
			_nEffTxt = Create(_normalEffectTxt , _transGoBase );
			Destroy( _nEffTxt , 1f );
		}

		public void ShowNoramlEffTxt( Transform _goTarget){
			GameObject _nEffTxt = null;
			_nEffTxt = Create(_normalEffectTxt , _goTarget );
			Destroy( _nEffTxt , 1f );
		}

		public void ShowSuperEffTxt( ){
			GameObject _sEffTxt = null;
			_sEffTxt = Create(_superEffectTxt , _transGoBase );
			Destroy( _sEffTxt , 1f );
		}

		public void ShowSuperEffTxt(Transform _goTarget ){
			GameObject _sEffTxt = null;
			_sEffTxt = Create(_superEffectTxt , _goTarget );
			Destroy( _sEffTxt , 1f );
		}

		public void ShowNoramlDefEffTxt() {
			GameObject _nEffTxt = null;
			_nEffTxt = Create(_normalDefEffectTxt , _transGoBase );
			Destroy( _nEffTxt , 1f );
		}

		public void ShowNoramlDefEffTxt( Transform _goTarget) {
			GameObject _nEffTxt = null;
			_nEffTxt = Create(_normalDefEffectTxt , _goTarget );
			Destroy( _nEffTxt , 1f );
		}

		public void ShowSuperDefEffTxt( ) {
			GameObject _sDefEffTxt = null;
			_sDefEffTxt = Create(_superDefEffectTxt , _transGoBase );
			Destroy( _sDefEffTxt , 1f );
		}

		public void ShowSuperDefEffTxt(Transform _goTarget ) {
			GameObject _sDefEffTxt = null;
			_sDefEffTxt = Create(_superDefEffectTxt , _goTarget );
			Destroy( _sDefEffTxt , 1f );
		}

		public void ShowAtkIcon(Transform _goTarget ){
			GameObject _Icon = null;
			_Icon = Create(_atkIcon , _goTarget );
			Destroy( _Icon , 1f );
		}

		public void ShowMagicIcon(Transform _goTarget ){
			GameObject _Icon = null;
			_Icon = Create(_magicIcon , _goTarget );
			Destroy( _Icon , 1f );
		}
		
		public void ShowAtkDefIcon(Transform _goTarget ){
			GameObject _Icon = null;
			_Icon = Create(_atkDefIcon , _goTarget );
			Destroy( _Icon , 1f );
		}
		
		public void ShowMagicDefIcon(Transform _goTarget ){
			GameObject _Icon = null;
			_Icon = Create(_magicDefIcon , _goTarget );
			Destroy( _Icon , 1f );
		}

		/// <summary>
		/// The copy is parented to the target and placed at its origin, so the target transform
		/// decides where it appears.
		/// </summary>
		public GameObject Create(GameObject _go , Transform _target) {
			GameObject _createObj = null;
			_createObj = Instantiate( _go ) as GameObject;
			
			_createObj.name = "Txt_" + _go.name;
			_createObj.transform.parent = _target;
			_createObj.transform.localPosition = Vector3.zero;
			_createObj.transform.localScale = Vector3.one;
			return _createObj;
		}

		public void destoryChooseTxt(){
			Destroy( _goChooseTxt );
		}

		public void reset() {
		}
		
	}

	private class ScoreBoard {
		private GameObject _Gobj;
		private GameObject _anchorJumpScore;
		private GameObject _anchorTotalScore;
		
		public ScoreBoard() {
		}

		public GameObject anchorJumpScore{
			get{
				return _anchorJumpScore;
			}
		}

		public GameObject anchorTotalScore{
			get{
				return _anchorTotalScore;
			}
		}
		
		/// <summary>
		/// Looks up the anchors for score pops and for the running total, which showScore2 and
		/// Create use.
		/// </summary>
		public void Create(GameObject scoreboard) {
			_Gobj = scoreboard;
			_anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
			_anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;
			Reset();
		}
		
		public void Reset() {

		}
	}
}

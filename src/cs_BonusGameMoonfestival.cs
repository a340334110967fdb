/*
 * Runs a three-stage bonus mini-game. In stage one a quiver is chosen and suns are shot down. In
 * stage two a box is opened, and in stage three the player picks a left or right flight. The
 * outcome comes from _gamePlay, which Init sets, not from which button the player taps. Play
 * starts the ChangeStep coroutine in the start state. Each Choose state sets up its buttons and
 * sets touchcheck to 1. TouchAction then records the tapped index and starts the matching Play
 * state, which animates, adds the stage score to totalScore and chains to the next state or to
 * gameover. Create must run before Play or Reset, because it looks up every scene object that the
 * other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Fields used but not declared here, such as _score, _foreground, _middle, _background, _isCreate,
/// _isStart and _bonusGame_info, come from cs_AbstractBonusGameBase.
/// </summary>
public class cs_BonusGameMoonfestival : cs_AbstractBonusGameBase
{
	// 遊戲中的圖物件

	private GameObject _stage1;
	private GameObject _stage2;
	private GameObject _stage3;
	private GameObject _bg1;
	private GameObject _bg2;
	private GameObject music;

	/// <summary>
	/// Wrapper for the stage-one character found under _middle as person1.
	/// </summary>
	private cs_BonusGameMoonfestival.Char1 _char1;
	/// <summary>
	/// Wrapper for the stage-three character found under _background as person2; _face is looked up
	/// under its object.
	/// </summary>
	private cs_BonusGameMoonfestival.Char2 _char2;

	private GameObject _face;
	private GameObject _box;
	private GameObject _boxr;
	private GameObject _pavilion;

	private GameObject _cloud1;
	private GameObject _cloud2;

	private GameObject _buttonStage1;
	private GameObject _buttonStage2;
	private GameObject _buttonStage3;

	/// <summary>
	/// Templates from the foreground. TouchAction clones _yx as the marker for the picked quiver
	/// and _px for each of the others.
	/// </summary>
	private GameObject _yx; //yes x
	private GameObject _px; //ps x

	private GameObject _ett;
	private GameObject _star1;
	private GameObject _star2;
	private GameObject _moon;

	private GameObject _scorepoint;

	/// <summary>
	/// Ten suns. resetOther restores their positions because moveIn and down shift them, and
	/// state1Play drops a _gamePlay-dependent number of them.
	/// </summary>
	private cs_BonusGameMoonfestival.Sun[] _sun = new cs_BonusGameMoonfestival.Sun[10];

	/// <summary>
	/// Four stage-one quiver buttons. _arrownum and _arrowx get fresh clones on every stage-one tap
	/// and are parked off screen afterwards rather than destroyed.
	/// </summary>
	private GameObject[] _buttonquiver = new GameObject[4];
	private GameObject[] _arrownum = new GameObject[4];
	private GameObject[] _arrowx = new GameObject[4];

	/// <summary>
	/// _boxbg are three box images parked off screen until stage two moves two of them over the
	/// unchosen buttons. _boxn are three result sprites, of which only index r is shown.
	/// </summary>
	private GameObject[] _boxbg = new GameObject[3];
	private GameObject[] _boxn = new GameObject[3];

	private GameObject[] _buttonbox = new GameObject[3];

	private GameObject[] _buttonarrow = new GameObject[2];

	private GameObject[] _tip = new GameObject[3];

	/// <summary>
	/// Resting rotations captured before the wobble tweens start, so TouchAction can restore them
	/// after killing the loops.
	/// </summary>
	private Quaternion quiverq;
	private Quaternion boxq;

	/// <summary>
	/// Resting positions of the two stage-three arrows, captured before their bounce tweens and
	/// restored when a choice is made.
	/// </summary>
	private Vector3 arrow1v;
	private Vector3 arrow2v;

	// 遊戲需要變數
	private int r;
	/// <summary>
	/// s1select, s2select and s3select hold the index of the tapped button in each stage. r (above)
	/// selects which _boxn is revealed and is set from _gamePlay in TouchAction.
	/// </summary>
	private int s1select;
	private int s2select;
	private int s3select;

	/// <summary>
	/// 1 means the next "Up" touch is accepted. TouchAction clears it at once, so further taps are
	/// ignored until the next Choose state sets it again.
	/// </summary>
	private int touchcheck = 0;

	/// <summary>
	/// tempScore holds the latest stage score. totalScore is the running sum shown on the board and
	/// is cleared in resetOther.
	/// </summary>
	private int tempScore = 0;
	private int _gamePlay;
	private int totalScore;

	/// <summary>
	/// chooselist is a shuffle of 0..3 without the picked value, used to label the three unpicked
	/// quivers. boxlist is a shuffle of 0..2 without r, used to pick which two _boxbg images cover
	/// the unchosen boxes.
	/// </summary>
	private List<int> chooselist;
	private List<int> boxlist;

	private cs_BonusRewardMoonfestival _bonusRewardMoonfestival;
	private ScoreBoard _scoreBoard;
	
	/// <summary>
	/// Clone of _score that shows the running total, parented to the scoreboard's total anchor in
	/// Create.
	/// </summary>
	private GameObject _totalScore;

	//實際
	private action m_state = action.non;

	/// <summary>
	/// Returns a random permutation of 0..i-1 by drawing without replacement. Random.Range with int
	/// arguments excludes its upper bound, so rand is always a valid index into the shrinking
	/// list0. For example, with i=3 and draws 1, 0, 0, list0 goes [0,1,2] → [0,2] → [2] → [],
	/// giving [1,0,2]. With i=0 it returns an empty list.
	/// </summary>
	private List<int> RandomList( int i ) {
		List<int> list0 = new List<int>(); // 用來亂數的
		List<int> list1 = new List<int>();
		int rand;
		int value;
		for (int j = 0; j < i; j++){
			list0.Add( j );
		}
		for (int j = i; j > 0; j--)
		{
			rand = UnityEngine.Random.Range( 0 , j );
			value = list0[rand];
			list0.RemoveAt( rand );
			list1.Add(value);
		}

		return list1;
	}

	/// <summary>
	/// Puts every visual and flag back to its pre-start state so the game can be replayed; it is
	/// called from Reset. It must undo each tween and mirror applied during a run, including sun
	/// drops, the bg2 scroll, the ett/star/moon x-flips and the box and arrow button fades.
	/// </summary>
	private void resetOther(){

		// 加分bug重設
		totalScore = 0;

		//點擊檢查
		touchcheck = 0;


		//bg 燈光
		_stage1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_stage2.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_stage3.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		//tip
		_tip[0].GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_tip[1].GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		_tip[2].GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		_tip[1].GetComponent<PackedSprite>().Hide(true);
		_tip[2].GetComponent<PackedSprite>().Hide(true);

		//role:arrow
		_char1.init();
		_char2.init();

		_face.GetComponent<PackedSprite>().Hide(true);

		//決定objpos,objscale,objhid

		_ett.transform.localPosition = new Vector3(183.0f, 1602.0f, -5.0f);
		_ett.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_ett.GetComponent<PackedSprite>().Hide(true);
		_star1.transform.localPosition = new Vector3(-333.0f, 1739.0f, -5.0f);
		_star1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_star1.GetComponent<PackedSprite>().Hide(true);
		_star2.transform.localPosition = new Vector3(401.0f, 1665.0f, -5.0f);
		_star2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_star2.GetComponent<PackedSprite>().Hide(true);
		_moon.transform.localPosition = new Vector3(150.0f, 1576.0f, -5.0f);
		_moon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_moon.GetComponent<PackedSprite>().Hide(true);
		// Frame 0 of the moon animation is restored because the success branch of state3Play plays
		// animation 1.
		_moon.GetComponent<PackedSprite>().PlayAnim(0);

		// Home positions of the ten suns; Sun.init resets only their sprites, not their positions.
		_sun[0].GO.transform.localPosition = new Vector3(5.0f, 310.0f, 0.0f);
		_sun[1].GO.transform.localPosition = new Vector3(142.0f, 290.0f, 0.0f);
		_sun[2].GO.transform.localPosition = new Vector3(292.0f, 315.0f, 0.0f);
		_sun[3].GO.transform.localPosition = new Vector3(433.0f, 283.0f, 0.0f);
		_sun[4].GO.transform.localPosition = new Vector3(566.0f, 314.0f, 0.0f);
		_sun[5].GO.transform.localPosition = new Vector3(140.0f, 145.0f, 0.0f);
		_sun[6].GO.transform.localPosition = new Vector3(240.0f, 205.0f, 0.0f);
		_sun[7].GO.transform.localPosition = new Vector3(368.0f, 172.0f, 0.0f);
		_sun[8].GO.transform.localPosition = new Vector3(576.0f, 180.0f, 0.0f);
		_sun[9].GO.transform.localPosition = new Vector3(478.0f, 97.0f, 0.0f);
		for (byte i = 0; i < 10; i++){
			_sun[i].init();
		}

		_bg1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		_bg1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// state3Play scrolls bg2 and cloud2 down by 1600, so they are put back at the origin.
		_bg2.transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);

		//cloud
		_cloud1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// The start state slides cloud1 150 to the left from here.
		_cloud1.transform.localPosition = new Vector3(110.0f, 53.0f, 5.0f);
		_cloud2.transform.localPosition = new Vector3(0.0f, 0.0f, 5.0f);

		//pavilion
		_pavilion.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		//box
		_box.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		_box.GetComponent<PackedSprite>().PlayAnim(0);
		_boxn[0].transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		_boxn[1].transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		_boxn[2].transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);

		// Off-screen parking spots. state2Play moves two of these images onto the unchosen box
		// buttons.
		_boxbg[0].transform.localPosition = new Vector3( -1000.0f , 0.0f , 0.0f);
		_boxbg[1].transform.localPosition = new Vector3( -1200.0f , 0.0f , 0.0f);
		_boxbg[2].transform.localPosition = new Vector3( -1400.0f , 0.0f , 0.0f);

		//button

		for (byte i = 0; i < 4; i++){	
			_buttonquiver[i].SetActive(true);
			_buttonquiver[i].transform.Find("quiver").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_buttonquiver[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_buttonquiver[i].SetActive(true);
			_buttonquiver[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_buttonquiver[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>().Hide(true);
		}

		
		// Box and arrow buttons are set to alpha 0 and made inactive, so the Choose states can
		// activate them and fade them in to alpha 1.
		for (byte i = 0; i < 3; i++){
			_buttonbox[i].transform.Find("box").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			_buttonbox[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			_buttonbox[i].SetActive(false);
			_boxn[i].GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_boxn[i].GetComponent<PackedSprite>().Hide(true);
			_boxbg[i].GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}

		for (byte i = 0; i < 2; i++){
			_buttonarrow[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			_buttonarrow[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			_buttonarrow[i].SetActive(false);
		}
	}

	// 顯示分數

	void showScore2(int scTmp , int scTmp2){
		int score = scTmp;
		int score2 = scTmp2;
		
		GameObject anchor1 = (GameObject)GameObject.Instantiate( _score );
		anchor1.transform.parent = _scoreBoard.anchorJumpScore.transform;
		anchor1.transform.localPosition = Vector3.zero;
		anchor1.transform.localScale = Vector3.one;

		GameObject anchor2 = (GameObject)GameObject.Instantiate( _score);
		anchor2.transform.parent = _scorepoint.transform;
		anchor2.transform.localPosition = Vector3.zero;
		anchor2.transform.localScale = Vector3.one;
			
		ShowScore( anchor2 , score , "Pop");

		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

		ShowScore( _totalScore , score2);
		
		_bonusRewardMoonfestival.AddPlayerGotScore( score );
	}

	// Use this for initialization
	void Start () {

		// When the game has not been set up from outside, it initialises itself with fixed
		// defaults. gamePlay 7 makes every stage play and takes the moon branch in stage three.
		if(!_isCreate){
			int[] rewardParm = new int[]{3000,1,5000,30};
			Init( 1 , 7 , rewardParm ,30 );
		}
	}
	
	// AI更動狀態
	private IEnumerator ChangeStep( cs_BonusGameMoonfestival.action step )
	{
		m_state = step;

		switch( m_state )
		{
		case action.start: //start
				
			_stage1.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);//遊戲階段(暗)
			_stage2.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);//遊戲階段(暗)
			_stage3.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);//遊戲階段(暗)

			// A short pause after dimming the stage lights, before the characters and suns move
			// in.
			yield return new WaitForSeconds(0.1f);

			_char1.init();
			_char1.moveIn();
			//sun
			for (byte i = 0; i < 10; i++){
				_sun[i].moveIn();
			}
			TweenParms tp = new TweenParms();
			tp.Prop("localPosition", new Vector3(_cloud1.transform.localPosition.x-150.0f, _cloud1.transform.localPosition.y, _cloud1.transform.localPosition.z));
			tp.Ease(EaseType.EaseInOutSine);
			HOTween.To(_cloud1.transform, 0.5f, tp);

			yield return new WaitForSeconds(0.5f);

			// Enters state1Choose, whose case does nothing. This coroutine keeps running to start
			// the quiver wobble, and only then opens input with touchcheck.
			m_state=action.state1Choose;
			StartCoroutine(ChangeStep(m_state));
			//button1-1箭筒
			quiverq=_buttonquiver[0].transform.Find("quiver").gameObject.transform.localRotation;
			for (byte i = 0; i < 4; i++){
				_buttonquiver[i].transform.Find("quiver").gameObject.transform.localRotation = new Quaternion(quiverq.x, quiverq.y, quiverq.z-0.1f, quiverq.w);
			}
			TweenParms tp2 = new TweenParms();
			tp2.Prop("localRotation", new Quaternion(quiverq.x, quiverq.y, quiverq.z+0.2f, quiverq.w));
			tp2.Ease(EaseType.EaseInOutSine);
			tp2.Loops(-1, LoopType.Yoyo);
			for (byte i = 0; i < 4; i++){
				HOTween.To(_buttonquiver[i].transform.Find("quiver").gameObject.transform, 1.0f, tp2);
			}
				
			// Taps are accepted only from here, after the wobble tweens exist for TouchAction to
			// kill.
			touchcheck = 1;
			break;

		case action.state1Choose: //select1
			break;

		// Fades the first tip, plays the shoot animation and, half a second later, labels each
		// unpicked quiver with a value taken from chooselist.
		case action.state1Play: //first game
			TweenParms tp18 = new TweenParms();
			tp18.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(_tip[0].GetComponent<PackedSprite>(), 0.5f, tp18);

			_char1.shoot();

			yield return new WaitForSeconds(0.5f);

			playSound(soundType.SHOOOT);

			for (byte i = 0; i < 4; i++){
				// chooselist holds exactly three values and exactly three indices differ from
				// s1select, so each unpicked quiver takes one value. With chooselist [2,0,1], the
				// labels are 7, 3 and 5 (value*2+3).
				if (i!=s1select) {
					_buttonquiver[i].transform.Find("quiver").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
					_buttonquiver[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>().Hide(false);
					_buttonquiver[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
					
					ShowScore( _arrownum[i] , chooselist[0]*2+3 );
					_arrownum[i].transform.localPosition = new Vector3(50f, 30f, -5f);
					chooselist.Remove( chooselist[0] );
					// The _px clone made in TouchAction has no parent yet; it is attached to its
					// quiver here.
					_arrowx[i].transform.parent = _buttonquiver[i].transform;
					_arrowx[i].transform.localPosition = new Vector3(10f, 30f, -5f);
					_arrowx[i].transform.localScale = Vector3.one;
				}
			}
			yield return new WaitForSeconds(0.625f);

			_char1.idle();
			
			// A random order of the ten suns; the first dsnum of them are dropped.
			List<int> sunlist = RandomList(10);
			int dsnum;
		
			// The sun count matches the label shown on the picked quiver, chooseID*2+3. _gamePlay
			// 1, 2 and 3 give 3, 5 and 7; any other value gives 9.
			switch (_gamePlay){
			case 1:
				dsnum=3;
				break;

			case 2:
				dsnum=5;
				break;

			case 3:
				dsnum=7;
				break;

			default:
				dsnum=9;
				break;
			}

			for (byte i = 0; i < dsnum; i++){
				_sun[sunlist[i]].down();
			}

			// The stage score comes from the reward object, not from the number of suns dropped.
			tempScore = _bonusRewardMoonfestival.getstage1score();
			totalScore += tempScore ;
			showScore2(tempScore , totalScore);

			// The stage-one light stays dim when the game ends after this stage.
			if (_gamePlay>3){_stage1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);}//遊戲階段(亮)
			yield return new WaitForSeconds(1.0f);

			// Labels and markers are moved off screen to x=2000 instead of being destroyed.
			for (byte i = 0; i < 4; i++){
				_arrownum[i].transform.localPosition = new Vector3(2000f, 0f, 0f);
				_arrowx[i].transform.localPosition = new Vector3(2000f, 0f, 0f);
			}

			// _gamePlay 1 to 3 ends the game after stage one; higher values continue to the box
			// stage.
			if (_gamePlay<4) {
				m_state = action.gameover;
			} else {
				m_state = action.state2Choose;
			}
			StartCoroutine(ChangeStep(m_state));
			break;
			
		// Fades out stage-one scenery and quivers, fades in the three box buttons and starts the
		// box wobble before accepting a tap.
		case action.state2Choose: //side2
			_stage1.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);//遊戲階段(亮)

			_tip[1].GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_tip[1].GetComponent<PackedSprite>().Hide(false);

			_char1.hide();
			for (byte i = 0; i < 10; i++){
				_sun[i].hide();
			}

			TweenParms tp3 = new TweenParms();
			tp3.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(_bg1.GetComponent<PackedSprite>(), 1.0f, tp3);
			HOTween.To(_cloud1.GetComponent<PackedSprite>(), 1.0f, tp3);;
			for (byte i = 0; i < 4; i++){
				HOTween.To(_buttonquiver[i].transform.Find("quiver").gameObject.GetComponent<PackedSprite>(), 1.0f, tp3);
				HOTween.To(_buttonquiver[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>(), 1.0f, tp3);
				HOTween.To(_buttonquiver[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>(), 1.0f, tp3);
			}
			
			TweenParms tp4 = new TweenParms();
			tp4.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
			for (byte i = 0; i < 3; i++){
				_buttonbox[i].SetActive(true);
				HOTween.To(_buttonbox[i].transform.Find("box").gameObject.GetComponent<PackedSprite>(), 1.0f, tp4);
				HOTween.To(_buttonbox[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>(), 1.0f, tp4);
			}
			yield return new WaitForSeconds(1.0f);
			// The quivers are deactivated only after the 1 second fade has finished.
			for (byte i = 0; i < 4; i++){
				_buttonquiver[i].SetActive(false);
			}
				

			//box
			boxq=_buttonbox[0].transform.Find("box").gameObject.transform.localRotation;
			for (byte i = 0; i < 3; i++){
				_buttonbox[i].transform.Find("box").gameObject.transform.localRotation = new Quaternion(boxq.x, boxq.y, boxq.z-0.1f, boxq.w);
			}
			TweenParms tp5 = new TweenParms();
			tp5.Prop("localRotation", new Quaternion(boxq.x, boxq.y, boxq.z+0.2f, boxq.w));
			tp5.Ease(EaseType.EaseInOutSine);
			tp5.Loops(-1, LoopType.Yoyo);
			for (byte i = 0; i < 3; i++){
				HOTween.To(_buttonbox[i].transform.Find("box").gameObject.transform, 1.0f, tp5);
			}
				
			touchcheck = 1;
			break;
			
		// Plays the open animation and reveals result sprite r, which was chosen from _gamePlay
		// and not from the tapped box. The sprite scales to 4.8, rises 180, drops back 180 and
		// then settles 90 higher.
		case action.state2Play: //second game
			TweenParms tp19 = new TweenParms();
			tp19.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(_tip[1].GetComponent<PackedSprite>(), 0.5f, tp19);

			_box.GetComponent<PackedSprite>().PlayAnim( 1 );
			//open box
			_boxr=_boxn[r];
			_boxr.GetComponent<PackedSprite>().Hide(false);
			// _gamePlay 4 and 5 play the fail sound; 6 and above play the success sound.
			if (_gamePlay<6) {playSound(soundType.OPENFAIL);} else {playSound(soundType.OPENSUCCESS);}
		
			TweenParms tp6 = new TweenParms();
			tp6.Prop("localScale", new Vector3(4.8f,4.8f,1.0f));
			tp6.Ease(EaseType.EaseInOutSine);
			TweenParms tp7 = new TweenParms();
			tp7.Prop("localPosition", new Vector3(_boxr.transform.localPosition.x,_boxr.transform.localPosition.y + 180.0f,_boxr.transform.localPosition.z));
			tp7.Ease(EaseType.EaseInOutSine);
			HOTween.To(_boxr.transform, 0.4f, tp6);
			HOTween.To(_boxr.transform, 0.4f, tp7);
			
			yield return new WaitForSeconds(0.4f);
			// boxlist holds two indices and exactly two buttons differ from s2select, so each
			// unchosen button receives one dimmed _boxbg, placed 10 units lower on z than the
			// button.
			for (byte i = 0; i < 3; i++){
				//boxn disappear
				if (s2select!=i) {
					_boxbg[boxlist[0]].transform.localPosition = new Vector3(_buttonbox[i].transform.localPosition.x , _buttonbox[i].transform.localPosition.y , _buttonbox[i].transform.localPosition.z - 10.0f);
					_boxbg[boxlist[0]].GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);

					boxlist.Remove( boxlist[0] );
				}
			}
			TweenParms tp8 = new TweenParms();
			tp8.Prop("localPosition", new Vector3(_boxr.transform.localPosition.x,_boxr.transform.localPosition.y - 180.0f,_boxr.transform.localPosition.z));
			tp8.Ease(EaseType.EaseInOutSine);
			HOTween.To(_boxr.transform, 0.2f, tp8);
			yield return new WaitForSeconds(0.2f);
			tempScore = _bonusRewardMoonfestival.getstage2score();
			totalScore += tempScore ;
			showScore2(tempScore , totalScore);
			
			// The stage-two light is brightened only when stage three follows.
			if (_gamePlay>5){_stage2.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);}//遊戲階段(亮)
			
			TweenParms tp9 = new TweenParms();
			tp9.Prop("localPosition", new Vector3(_boxr.transform.localPosition.x,_boxr.transform.localPosition.y + 90.0f,_boxr.transform.localPosition.z));
			tp9.Ease(EaseType.EaseInOutSine);
			HOTween.To(_boxr.transform, 0.05f, tp9);
			yield return new WaitForSeconds(1.0f);

			// _gamePlay 4 and 5 end the game after stage two.
			if ( _gamePlay<6) {
				m_state = action.gameover;
			} else {
				m_state = action.state3Choose;
			}
			StartCoroutine(ChangeStep(m_state));
			break;
			
		// Shows the third tip, fades out the pavilion and all box visuals, fades in the two arrow
		// buttons, starts their bounce and lifts off the second character before enabling touch.
		case action.state3Choose: //side3

			_tip[2].GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			_tip[2].GetComponent<PackedSprite>().Hide(false);

			TweenParms tp10 = new TweenParms();
			tp10.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(_pavilion.GetComponent<PackedSprite>(), 1.0f, tp10);
			HOTween.To(_box.GetComponent<PackedSprite>(), 1.0f, tp10);
			// _boxr was set in state2Play, so this state must follow it.
			HOTween.To(_boxr.GetComponent<PackedSprite>(), 1.0f, tp10);
			for (byte i = 0; i < 3; i++){
				HOTween.To(_buttonbox[i].transform.Find("box").gameObject.GetComponent<PackedSprite>(), 1.0f, tp10);
				HOTween.To(_buttonbox[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>(), 1.0f, tp10);
				HOTween.To(_boxbg[i].GetComponent<PackedSprite>(), 1.0f, tp10);
			}

			TweenParms tp11 = new TweenParms();
			tp11.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
			for (byte i = 0; i < 2; i++){
				_buttonarrow[i].SetActive(true);
				HOTween.To(_buttonarrow[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>(), 1.0f, tp11);
				HOTween.To(_buttonarrow[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>(), 1.0f, tp11);
			}
			//arrow
			arrow1v=_buttonarrow[0].transform.Find("arrow").gameObject.transform.localPosition;
			TweenParms tp12 = new TweenParms();
			tp12.Prop("localPosition", new Vector3(arrow1v.x+15.0f, arrow1v.y, arrow1v.z));
			tp12.Ease(EaseType.EaseInElastic);
			tp12.Loops(-1, LoopType.Yoyo);
			HOTween.To(_buttonarrow[0].transform.Find("arrow").gameObject.transform, 1.0f, tp12);

			arrow2v=_buttonarrow[1].transform.Find("arrow").gameObject.transform.localPosition;
			TweenParms tp13 = new TweenParms();
			tp13.Prop("localPosition", new Vector3(arrow2v.x-15.0f, arrow2v.y, arrow2v.z));
			tp13.Ease(EaseType.EaseInElastic);
			tp13.Loops(-1, LoopType.Yoyo);
			HOTween.To(_buttonarrow[1].transform.Find("arrow").gameObject.transform, 1.0f, tp13);

			//button3 人物起飛
			_char2.departure();
			yield return new WaitForSeconds(0.6f);
			_char2.fly();
			yield return new WaitForSeconds(0.4f);
			for (byte i = 0; i < 3; i++){
				_buttonbox[i].SetActive(false);
			}

			touchcheck = 1;
			break;
			
		// _gamePlay 6 shows the ett and star scene and ends in the fail branch; any other value
		// shows the moon and ends in the success branch.
		case action.state3Play: //third game
			TweenParms tp20 = new TweenParms();
			tp20.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(_tip[2].GetComponent<PackedSprite>(), 0.5f, tp20);
				
			if ( _gamePlay == 6 ) {
				// When arrow 0 (the left one) is chosen, the target scenery is mirrored by
				// negating its x position and flipping its x scale. resetOther undoes this.
				if (s3select==0){
					_ett.transform.localPosition = new Vector3(_ett.transform.localPosition.x*-1.0f, _ett.transform.localPosition.y, _ett.transform.localPosition.z);
					_ett.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
					_star1.transform.localPosition = new Vector3(_star1.transform.localPosition.x*-1.0f, _star1.transform.localPosition.y, _star1.transform.localPosition.z);
					_star1.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
					_star2.transform.localPosition = new Vector3(_star2.transform.localPosition.x*-1.0f, _star2.transform.localPosition.y, _star2.transform.localPosition.z);
					_star2.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}
				_ett.GetComponent<PackedSprite>().Hide(false);
				_star1.GetComponent<PackedSprite>().Hide(false);
				_star2.GetComponent<PackedSprite>().Hide(false);
			} else {
				if (s3select==0){
					_moon.transform.localPosition = new Vector3(_moon.transform.localPosition.x*-1.0f, _moon.transform.localPosition.y, _moon.transform.localPosition.z);
					_moon.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				}
				_moon.GetComponent<PackedSprite>().Hide(false);
			}

			TweenParms tp14 = new TweenParms();
			tp14.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(_pavilion.GetComponent<PackedSprite>(), 1.0f, tp14);
			for (byte i = 0; i < 2; i++){		
				HOTween.To(_buttonarrow[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>(), 1.0f, tp14);
				HOTween.To(_buttonarrow[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>(), 1.0f, tp14);
			}
		
			// bg2 and cloud2 scroll down 1600 over 5 seconds while the character shrinks to 0.5,
			// which gives the look of a rising flight.
			TweenParms tp15 = new TweenParms();
			tp15.Prop("localPosition", new Vector3(_bg2.transform.localPosition.x,_bg2.transform.localPosition.y - 1600.0f,_bg2.transform.localPosition.z));
			tp15.Ease(EaseType.EaseInOutSine);
			HOTween.To(_bg2.transform, 5.0f, tp15);
			TweenParms tp16 = new TweenParms();
			tp16.Prop("localPosition", new Vector3(_cloud2.transform.localPosition.x,_cloud2.transform.localPosition.y - 1600.0f,_cloud2.transform.localPosition.z));
			tp16.Ease(EaseType.EaseInOutSine);
			HOTween.To(_cloud2.transform, 5.0f, tp16);
			TweenParms tp17 = new TweenParms();
			

			// For the left choice the character is mirrored at once, and its tween target keeps
			// the negative x scale so it stays mirrored.
			if (s3select==0) {
				_char2.GO.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				tp17.Prop("localScale", new Vector3(-0.5f, 0.5f, 1.0f));
			}else{
				tp17.Prop("localScale", new Vector3(0.5f, 0.5f, 1.0f));
			}
			tp17.Ease(EaseType.EaseInOutSine);
			HOTween.To(_char2.GO.transform, 5.0f, tp17);

			yield return new WaitForSeconds(1.0f);
			// The arrow buttons are deactivated after their 1 second fade.
			for (byte i = 0; i < 2; i++){
				_buttonarrow[i].SetActive(false);
			}

			// This wait brings the total to 5 seconds, so the score appears when the scroll ends.
			yield return new WaitForSeconds(4.0f);
			tempScore = _bonusRewardMoonfestival.getstage3score();
			totalScore += tempScore ;
			showScore2(tempScore , totalScore);

			if (_gamePlay == 6) {
				_ett.GetComponent<PackedSprite>().PlayAnim(0);
				_char2.idle();
				_face.GetComponent<PackedSprite>().Hide(false);
				_face.GetComponent<PackedSprite>().PlayAnim(0);
				playSound(soundType.FLYFAIL);
			} else {
				// Success branch: the character moves toward the moon on the chosen side while
				// shrinking and fading, and after 1 second the moon plays animation 1.
				_char2.disappear( s3select );
				yield return new WaitForSeconds(1.0f);
				_moon.GetComponent<PackedSprite>().PlayAnim(1);
				playSound(soundType.FLYSUCCESS);
				_stage3.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);//遊戲階段(亮)
			}
			yield return new WaitForSeconds(1.0f);
			m_state = action.gameover;
			StartCoroutine(ChangeStep(m_state));
			break;
			
		// End reports the result and starts the closing coroutine.
		case action.gameover: //end
			this.End();
			break;
		}

	}

	// Touch 後動作

	public override void TouchAction( cs_TouchBoxParam Param )
	{
		// ButtonScreen 事件
			switch( Param._mouseMode )
			{
			case "Drag":
				break;
			
			case "Down":
				break;
			
			case "Up":
				
				if (touchcheck == 0) {
					break;
				} else {
					if (m_state == action.state1Choose) {
						touchcheck = 0;

						// The picked quiver is always labelled from _gamePlay (1→0, 2→1, 3→2,
						// otherwise 3), whichever quiver was tapped; chooseID*2+3 gives 3, 5, 7 or
						// 9.
						int chooseID=0;
						chooselist = RandomList( 4 );
						switch (_gamePlay){
						case 1:
							chooseID=0;
							break;
						case 2:
							chooseID=1;
							break;
						case 3:
							chooseID=2;
							break;
						default:
							chooseID=3;
							break;
						}
						// Removing chooseID leaves three distinct values for state1Play to spread
						// over the other quivers.
						chooselist.Remove( chooseID );

						for (byte i = 0; i < 4; i++){
							// Kills the endless wobble and restores the rest rotation, so the
							// quivers do not stay tilted.
							HOTween.Kill(_buttonquiver[i].transform.Find("quiver").gameObject.transform);
							_buttonquiver[i].transform.Find("quiver").gameObject.transform.localRotation = quiverq;
							_arrownum[i] = (GameObject)GameObject.Instantiate( _score );
							_arrownum[i].transform.parent = _buttonquiver[i].transform;
							_arrownum[i].transform.localPosition = Vector3.one;
							_arrownum[i].transform.localScale = Vector3.one;

							UnityEngine.Debug.Log( _buttonquiver[i].name + ":" + Param._gameObject.transform.parent.name );
							// If no button name matches, s1select keeps its earlier value and
							// every quiver gets the unpicked treatment.
							if(_buttonquiver[i].name==Param._gameObject.transform.parent.name){
								_buttonquiver[i].transform.Find("quiver").gameObject.GetComponent<PackedSprite>().Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
								_buttonquiver[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>().Hide(false);
								s1select = i;
								ShowScore( _arrownum[i] , chooseID*2+3 );
								_arrownum[i].transform.localPosition = new Vector3(50f, 30f, -5f);
								_arrowx[i] = (GameObject)GameObject.Instantiate( _yx );
								_arrowx[i].transform.parent = _buttonquiver[i].transform;
								_arrowx[i].transform.localPosition = new Vector3(10f, 30f, -5f);
								_arrowx[i].transform.localScale = Vector3.one;

							}else{
								_buttonquiver[i].transform.Find("quiver").gameObject.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
								_buttonquiver[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
								// Unpicked labels are coloured purple now; their numbers are
								// filled in later by state1Play.
								SetScoreColorByStr( _arrownum[i] , "purple");
								_arrowx[i] = (GameObject)GameObject.Instantiate( _px );
							}
						}
						m_state = action.state1Play;
						StartCoroutine(ChangeStep(m_state));
						
					} else if (m_state == action.state2Choose) {
						touchcheck = 0;

						switch (_gamePlay) {
						// The result sprite is fixed by _gamePlay: 4 shows box3, 5 shows box1, and
						// any other value shows box2.
						case 4:r=2;break;
						case 5:r=0;break;
						default:r=1;break;
						}

						// After r is removed, boxlist holds the other two indices in random order.
						boxlist = RandomList( 3 );
						boxlist.Remove( r );
						for (byte i = 0; i < 3; i++){
							HOTween.Kill(_buttonbox[i].transform.Find("box").gameObject.transform);
							_buttonbox[i].transform.Find("box").gameObject.transform.localRotation = boxq;

							if(_buttonbox[i].name==Param._gameObject.transform.parent.name){
								s2select=i;
							}else{
								_buttonbox[i].transform.Find("box").gameObject.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
								_buttonbox[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
							}
						}
						m_state = action.state2Play;
						StartCoroutine(ChangeStep(m_state));
						
					} else if (m_state == action.state3Choose) {
						touchcheck = 0;
						
						//stop arrow
						for (byte i = 0; i < 2; i++){
							HOTween.Kill(_buttonarrow[i].transform.Find("arrow").gameObject.transform);
						}
						_buttonarrow[0].transform.Find("arrow").gameObject.transform.localPosition = arrow1v;
						_buttonarrow[1].transform.Find("arrow").gameObject.transform.localPosition = arrow2v;

						// Both arrow buttons are dimmed, including the chosen one; only s3select
						// records which was tapped.
						for (byte i = 0; i < 2; i++){
							_buttonarrow[i].transform.Find("arrow").gameObject.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
							_buttonarrow[i].transform.Find("buttonframe").gameObject.GetComponent<PackedSprite>().Color = new Color(0.3f, 0.3f, 0.3f, 1.0f);						

							if(_buttonarrow[i].name==Param._gameObject.transform.parent.name){
								s3select = i;
							}
						}
						m_state = action.state3Play;
						StartCoroutine(ChangeStep(m_state));
						
					}
					break;
				}
			}

	}

		// 音效
	void playSound( cs_BonusGameMoonfestival.soundType soundId)
	{
		int soundId2 = (int)soundId;
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format( "bonus_{0}" , soundId2 ) , false );
		
	} 

	// API -- 初始化參數

	public override void Init( int gameLevel , int gamePlay , int[] rewardParams , int maxContainerNum )
	{
		if (!_isCreate)
		{
			Create();
		}

		// 設定獎勵的參數
		_bonusRewardMoonfestival = new cs_BonusRewardMoonfestival( gameLevel , gamePlay , rewardParams , maxContainerNum );
		
		base.Init( gameLevel , gamePlay , rewardParams , maxContainerNum );
		
		_gamePlay = gamePlay;
	}

	// API -- 生成 Bonus 物件

	public override void Create()
	{
		_isStart = false;

		// 初始化 HOTween
		HOTween.Init(true,true,true);

		// score
		HideScore( _score , 10 );

		// 燈光

		_stage1 = _foreground.transform.Find("frame").gameObject.transform.Find("title").gameObject.transform.Find("stage1").gameObject;
		_stage2 = _foreground.transform.Find("frame").gameObject.transform.Find("title").gameObject.transform.Find("stage2").gameObject;
		_stage3 = _foreground.transform.Find("frame").gameObject.transform.Find("title").gameObject.transform.Find("stage3").gameObject;
		//人物
		_char1 = new cs_BonusGameMoonfestival.Char1(_middle.transform.Find("person1").gameObject);
		// The constructors only store references; init sets the start pose.
		_char1.init();
		_char2 = new cs_BonusGameMoonfestival.Char2(_background.transform.Find("person2").gameObject);
		_char2.init();
		_face = _char2.GO.transform.Find("personface").gameObject;

		_box = _background.transform.Find("box").gameObject;
		for (byte i = 0; i < 3; i++){
			_boxn[i] = _background.transform.Find("box"+(i+1)).gameObject;
		}

		//scorepoint
		_scorepoint = _foreground.transform.Find("scorePoint").gameObject;

		//yx
		_yx = _foreground.transform.Find("yx").gameObject;
		_px = _foreground.transform.Find("px").gameObject;

		//button
		_buttonStage1 = _foreground.transform.Find("buttonStage1").gameObject;
		for (byte i = 0; i < 4; i++){
			_buttonquiver[i] = _buttonStage1.transform.Find("buttonquiver"+(i+1)).gameObject;
		}
		
		_buttonStage2 = _foreground.transform.Find("buttonStage2").gameObject;
		for (byte i = 0; i < 3; i++){
			_buttonbox[i] = _buttonStage2.transform.Find("buttonbox"+(i+1)).gameObject;
			_buttonbox[i].SetActive(false);
		}
		
		_buttonStage3 = _foreground.transform.Find("buttonStage3").gameObject;
		for (byte i = 0; i < 2; i++){
			_buttonarrow[i] = _buttonStage3.transform.Find("buttonarrow"+(i+1)).gameObject;
			_buttonarrow[i].SetActive(false);
		}

		//bg
		//cb sun cloud
		
		_bg1 = _middle.transform.Find("bg1").gameObject;
		_bg2 = _background.transform.Find("bg2").gameObject;
		_pavilion = _background.transform.Find("pavilion").gameObject;
		
		//sun
		for (byte i = 0; i < 10; i++){
			_sun[i] = new cs_BonusGameMoonfestival.Sun(_middle.transform.Find("sun"+(i+1)).gameObject);
		}
		
		_cloud1 = _middle.transform.Find("cloud1").gameObject;
		_cloud2 = _background.transform.Find("cloud2").gameObject;
		
		_ett = _bg2.transform.Find("ett").gameObject;
		_star1 = _bg2.transform.Find("starbg1").gameObject;
		_star2 = _bg2.transform.Find("starbg2").gameObject;
		_moon = _bg2.transform.Find("moon").gameObject;

		for (byte i = 0; i < 3; i++){	
			// _boxbg images live under buttonStage2, separate from the _boxn result sprites under
			// _background.
			_boxbg[i] = _buttonStage2.transform.Find("box"+(i+1)).gameObject;
			_tip[i] = _foreground.transform.Find("tip"+(i+1)).gameObject;
		}

		_scoreBoard = new ScoreBoard();
		_scoreBoard.Create( _foreground.transform.Find("ScoreBoard").gameObject );

		// A clone of _score at 0.7 scale shows the running total on the scoreboard.
		_totalScore = (GameObject)GameObject.Instantiate( _score );
		_totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
		_totalScore.transform.localPosition = Vector3.zero;
		_totalScore.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		ShowScore( _totalScore , totalScore);

		// Set last, so Init and Start build the scene only once.
		_isCreate = true;
	}
	
	// API -- 開始
	public override void Play()
	{
		_isStart = true;

		m_state = action.start;
		StartCoroutine(ChangeStep(m_state));
	}
	
	// API -- 結束
	public override void End()
	{
		// 設定結束資訊

		_bonusGame_info.SetEndInfo( _bonusRewardMoonfestival.GetPlayerGotScore() , _bonusRewardMoonfestival.GetLineBet() );
		_bonusGame_info.visible = true;

		cs_net_sender_slots.getInstance.sendCollectBonusGame( _bonusRewardMoonfestival.GetPlayerNowTotalReward() );

		_isStart = false;
		
		StartCoroutine( "CheckSkipEnd" );
		
	}
	
	// API -- 關閉
	public override void Close()
	{
		Reset();
		
		// 結束
		cs_net_sender_slots.getInstance.sendLeaveBonusGame( _bonusRewardMoonfestival.GetPlayerNowTotalReward() );
		_bonusRewardMoonfestival.reset();
		_bonusRewardMoonfestival = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	
	// API -- 重設
	public override void Reset()
	{
		resetOther();
		_char1.init();
		ShowScore( _totalScore , 0);
		_bonusGame_info.SetStartInfo();
	}
	
	// API -- 自動按結束時幫玩家結分
	public override void SetAutoEndScore()
	{
		_bonusRewardMoonfestival.SetPlayerAutoScore();
	}

	// --人物--
	class Char1
	{
		
		private GameObject GO;
		private PackedSprite PS;
		
		public Char1( GameObject assign_go )
		{
			this.GO = assign_go;
			this.PS = GO.GetComponent<PackedSprite>();
		}

		public void init()
		{
			
			GO.transform.localPosition = new Vector3(-551.0f, -181.0f, 0.0f);
			PS.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			PS.PlayAnim( 0 );
			
		}

		public void idle()
		{
			PS.PlayAnim( 0 );
		}

		public void moveIn()
		{
			TweenParms tp = new TweenParms();
			tp.Prop("localPosition", new Vector3(GO.transform.localPosition.x + 100.0f, GO.transform.localPosition.y, GO.transform.localPosition.z));
			tp.Ease(EaseType.EaseInOutSine);
			HOTween.To(GO.transform, 0.5f, tp);

		}

		public void shoot()
		{
			PS.PlayAnim( 1 );
		}

		public void hide()
		{
			TweenParms tp = new TweenParms();
			tp.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(PS, 1.0f, tp);
			
		}
	}

	// --人物--
	class Char2
	{
		
		public GameObject GO;
		private PackedSprite PS;
		
		public Char2( GameObject assign_go )
		{
			this.GO = assign_go;
			this.PS = GO.GetComponent<PackedSprite>();
		}

		public void init()
		{
			
			GO.transform.localPosition = new Vector3(-513.0f, -195.0f, -5.0f);
			GO.transform.localScale = Vector3.one;
			PS.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			PS.PlayAnim( 0 );
			
		}

		public void idle()
		{
			PS.PlayAnim( 0 );
		}

		public void departure()
		{
			PS.PlayAnim( 1 );
			TweenParms tp = new TweenParms();
			// Moves to x=0 and 50 higher over 1 second, whatever the starting x.
			tp.Prop("localPosition", new Vector3(0.0f, GO.transform.localPosition.y +50.0f, GO.transform.localPosition.z));
			tp.Ease(EaseType.EaseInOutSine);
			HOTween.To(GO.transform, 1.0f, tp);
		}

		public void fly()
		{
			PS.PlayAnim( 2 );
		}

		/// <summary>
		/// Side 0 moves toward (-150,0) with a negative x scale so the sprite faces left; any other
		/// value moves toward (150,0). Both shrink to 0.2 and fade out over 1 second.
		/// </summary>
		public void disappear( int s3select)
		{
			TweenParms tp = new TweenParms();
			if (s3select==0) {
				tp.Prop("localPosition", new Vector3(-150.0f, 0.0f, -5.0f));
			}else{
				tp.Prop("localPosition", new Vector3(150.0f, 0.0f, -5.0f));
			}
			tp.Ease(EaseType.EaseInOutSine);
			HOTween.To(GO.transform, 1.0f, tp);
			TweenParms tp2 = new TweenParms();
			if (s3select==0) {
				tp2.Prop("localScale", new Vector3(-0.2f, 0.2f, 1.0f));
			}else{
				tp2.Prop("localScale", new Vector3(0.2f, 0.2f, 1.0f));
			}
			tp2.Ease(EaseType.EaseInOutSine);
			HOTween.To(GO.transform, 1.0f, tp2);
			TweenParms tp3 = new TweenParms();
			tp3.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(PS, 1.0f, tp3);
		}
	}

	// --太陽--
	class Sun
	{

		public GameObject GO;
		private PackedSprite PS;
		private GameObject corona;
		private PackedSprite corona_PS;
		private GameObject fire;
		private PackedSprite fire_PS;

		public Sun( GameObject assign_go )
		{
			GO = assign_go;
			PS = GO.GetComponent<PackedSprite>();
			corona = GO.transform.Find("corona").gameObject;
			corona_PS = corona.GetComponent<PackedSprite>();
			fire = GO.transform.Find("fire").gameObject;
			fire_PS = fire.GetComponent<PackedSprite>();

		}

		public void moveIn()
		{
			TweenParms tp = new TweenParms();
			tp.Prop("localPosition", new Vector3(GO.transform.localPosition.x-100.0f, GO.transform.localPosition.y-50.0f,GO.transform.localPosition.z));
			tp.Ease(EaseType.EaseInOutSine);
			HOTween.To(GO.transform, 0.5f, tp);
		}

		public void down()
		{
			// The corona is deactivated while the fire shows; the sun fades over 1.2 s and the
			// fire over 1 s, so the fire is gone first.
			corona.SetActive(false);
			fire_PS.Hide(false);
			fire_PS.PlayAnim( 0 );

			TweenParms tp = new TweenParms();
			tp.Prop("localPosition", new Vector3(GO.transform.localPosition.x, GO.transform.localPosition.y-300.0f,GO.transform.localPosition.z));
			tp.Ease(EaseType.EaseInOutSine);
			HOTween.To(GO.transform, 1.0f, tp);
			TweenParms tp5 = new TweenParms();
			tp5.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(PS, 1.2f, tp5);
			HOTween.To(fire_PS, 1.0f, tp5);
		}

		public void init()
		{
			corona.SetActive(true);
			fire_PS.Hide(true);

			PS.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			corona_PS.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			fire_PS.Color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}

		public void hide()
		{
			TweenParms tp = new TweenParms();
			tp.Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
			HOTween.To(PS, 1.0f, tp);
			HOTween.To(corona_PS, 1.0f, tp);
			HOTween.To(fire_PS, 1.0f, tp);
			
		}
	}

	/// <summary>
	/// Holds the two score anchors: jump scores from showScore2 and the total display made in
	/// Create.
	/// </summary>
	class ScoreBoard
	{
		private GameObject _Gobj;

		private GameObject _anchorJumpScore;
		public GameObject anchorJumpScore { get { return _anchorJumpScore; } }

		private GameObject _anchorTotalScore;
		public GameObject anchorTotalScore { get { return _anchorTotalScore; } }

		public ScoreBoard()
		{

		}

		public void Create( GameObject scoreboard )
		{
			this._Gobj = scoreboard;

			this._anchorJumpScore = this._Gobj.transform.Find("AnchorJumpScore").gameObject;
			this._anchorTotalScore = this._Gobj.transform.Find("AnchorTotalScore").gameObject;

			this.Reset();
		}

		public void Reset()
		{

		}
	}


	/// <summary>
	/// 遊戲狀態
	/// </summary>
	private enum action
	{
		idle = 0,
		start = 1,
		state1Choose = 2,
		state1Play = 3,
		state2Choose = 4,
		state2Play = 5,
		state3Choose = 6,
		state3Play = 7,

		gameover = 11,
		non = 99
	}

	/// <summary>
	/// Values 1 to 5 become the numeric suffix of the "bonus_" clip names in playSound.
	/// </summary>
	private enum soundType
	{
		SHOOOT = 1,
		OPENSUCCESS,
		OPENFAIL,
		FLYSUCCESS,
		FLYFAIL
	}

}

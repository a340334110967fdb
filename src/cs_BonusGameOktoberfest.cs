/*
 * Runs a bonus mini-game in which the player taps one of five targets to throw a ball at a row of
 * beers, with animations and a score. Init fetches, per throw, a hit/miss rule and a score from a
 * reward object, and Play starts the first round. Each tap in TouchAction builds one HOTween
 * Sequence (playThrowAni) whose timed callbacks play the ball flight, reactions, score and
 * drinking effects. That sequence ends in aniComplete, which either starts the next round or ends
 * the game through the ChangeStep coroutine. Rounds are counted by gameCount, misses by
 * playDrinkCount (which sets how full the drink bar gets), and input is locked by _throw.isAni
 * while a throw is playing. Nested helper classes each own one group of scene objects and the
 * tweens on them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Members such as _isStart, _isCreate, _score, _middle, _foreground, _background and
/// _bonusGame_info are not declared here and come from cs_AbstractBonusGameBase.
/// </summary>
public class cs_BonusGameOktoberfest : cs_AbstractBonusGameBase
{
	private cs_BonusRewardOktoberfest _bonusRewardOktoberfest;
	/// <summary>
	/// Holds the step that ChangeStep is running, as an action value; it stays -1 until Play sets
	/// it.
	/// </summary>
	private int m_state = -1;

	private GIRL _girl;
	private BAR _bar;
	private Target _target;
	private Throw _throw;
	private Beer _beer;
	private ScoreBoard _scoreBoard;
	private ScoreBallAni _scoreBallAni;
	
	private GameObject _wine;
	private GameObject _ballAni;
	private GameObject _winebowl;
	private GameObject _playerDrink;
	private GameObject _wineEx;
	private GameObject _totalScore;
	private Transform _heartEx;
	
	private PackedSprite _psWineEx;
	private PackedSprite _psHeartEx;
	private PackedSprite _psWordEx;
	
	private MeshRenderer _meshHeart;
	private MeshRenderer _meshShock;
	private MeshRenderer _meshFullWineEx;
	private MeshRenderer _meshWordEx;
	
	private Transform[] _bubbleEx = new Transform[3];
	private PackedSprite[] _psBubbleEx = new PackedSprite[3];
	private MeshRenderer[] _meshBubble = new MeshRenderer[3];
	private Vector3[] _bubbleOrgPos = new Vector3[3];	
	private Vector3 _wineOrgPos;
	private Vector3 _heartOrgPos;
	
	/// <summary>
	/// Per-round hit/miss rule, indexed by gameCount; TouchAction copies the current entry into
	/// _throw.isSuccess, so the player's choice of target never decides the result.
	/// </summary>
	private bool[] gameRule;
	/// <summary>
	/// Per-round score, also indexed by gameCount and read when a throw succeeds.
	/// </summary>
	private int[] gameScore;
	/// <summary>
	/// Index (0 to 4) of the tapped target, parsed from the tapped object's name; it picks the
	/// beer, the flight path and the miss reaction.
	/// </summary>
	private int _selectIndex;
	
	/// <summary>
	/// Starts at -1 so that the first start step raises it to 0, the index of the first round.
	/// </summary>
	private int gameCount = -1;
	/// <summary>
	/// Current fill ratio of the drink bar, from 0 to 1; it only increases during a game and is
	/// cleared by resetOther.
	/// </summary>
	private float highTmp;
	private int totalScore;
	/// <summary>
	/// Number of missed throws so far; playerDrink raises it before showBarAni reads
	/// drinkLimit[playDrinkCount-1].
	/// </summary>
	private int playDrinkCount;
	/// <summary>
	/// Round index that counts as the final beer: when gameCount equals 5 (the sixth round), a hit
	/// gets the heart effect.
	/// </summary>
	private const int BEERCOUNT = 5;
	/// <summary>
	/// Bar fill target after the first, second and third miss; the third value, 1, fills the bar.
	/// </summary>
	private float[] drinkLimit = new float[]{0.3f,0.63f,1f};
	/// <summary>
	/// Amount added to highTmp on each 0.03-second bar step; from 0, ten steps reach about 0.3.
	/// </summary>
	private float offsetY = 0.03f;
	
	private GameObject music;
	
	/// <summary>
	/// Lets the scene run standalone: if nothing has created the game yet, it initialises itself
	/// with fixed reward parameters.
	/// </summary>
	void Start()
	{
		if (!_isCreate)
		{
			int[] rewardParams = new int[] {300, 1, 5000, 30} ;
			Init(1, 4, rewardParams, 30);
		}
	}
	/// <summary>
	/// Coroutine that acts on one action step. start opens a round. showbarani raises the bar one
	/// step and then restarts itself, forming a loop. gameover ends the game.
	/// </summary>
	private IEnumerator ChangeStep(int step)
	{
		switch(step)
		{
		case (int)action.start:
			// Moves to the next round index, e.g. from -1 to 0 on the first Play, before the score
			// ball for that round is animated.
			gameCount++;
			_scoreBallAni.showBallAni(gameCount);
			_target.playAnim();
			_throw.playIdol();
			break;
		case (int)action.showbarani:
			// Raises the bar only while it is below the limit for the current miss count. After
			// the first miss the limit is 0.3, so about ten steps from 0 are needed.
			if(highTmp < drinkLimit[playDrinkCount-1])
			{
				highTmp += offsetY;
				_bar.SetBarByRatio(highTmp);
			}
			// Shows the full-glass effect once the bar is within 0.05 of full, which happens after
			// the third miss.
			if((Mathf.Abs(highTmp-1f))<0.05f)
			{
				_meshFullWineEx.enabled = true;
			}
			yield return new WaitForSeconds(0.03f);
			// Stopping every coroutine and starting a new ChangeStep with m_state repeats this
			// case every 0.03 seconds. The loop ends only when aniComplete changes m_state and
			// stops all coroutines again.
			StopAllCoroutines();
			StartCoroutine(ChangeStep(m_state));
			break;
		case (int)action.gameover:
			End();
			break;
		}
	}

	/// <summary>
	/// Builds one auto-killed sequence that times the whole throw from tap to the next round. The
	/// intervals are sized to match the tween lengths in the callbacks, so changing one usually
	/// means changing its neighbour. aniComplete is always the last step.
	/// </summary>
	private void playThrowAni()
	{
		Sequence sq;
		sq = new Sequence(new SequenceParms()
			.AutoKill(true)
			);
		// Waits 1.1 seconds so the ball flight starts when the throw tween in Throw.playThrow
		// lands and hides the ball in the hand.
		sq.AppendInterval(1.1f);
		sq.AppendCallback(ballAni);
		sq.AppendInterval(0.3f);
		sq.AppendCallback(hitMusic);
		sq.AppendInterval(0.55f);
		// isSuccess was set from gameRule in TouchAction before this sequence was built, so each
		// branch is fixed when the tap happens.
		if(_throw.isSuccess)
		{
			sq.AppendCallback(beerAniSuccess);
			sq.AppendInterval(0.25f);
			sq.AppendCallback(showScoreAni);
			sq.AppendInterval(0.25f);
			sq.AppendCallback(girlDrink);
			sq.AppendInterval(0.9f);
			sq.AppendCallback(dropBeer);
			sq.AppendInterval(0.35f);
			// On the round whose index equals BEERCOUNT, the girl shows a heart and bubbles
			// instead of the hair animation.
			if(gameCount==(BEERCOUNT))
			{
				sq.AppendCallback(girlHeart);
				sq.AppendInterval(1.2f);
				sq.AppendCallback(showHeartEx);
				sq.AppendInterval(1.4f);
			}
			else
			{
				sq.AppendCallback(girlHair);
				sq.AppendInterval(0.8f);
			}
		}
		else
		{
			// Chooses the miss reaction by target and by the random m_id (1 or 2). Targets 0 and 3
			// with m_id 1 bounce the ball right along a longer path. The other m_id sends it left
			// with a laugh. Target 1 goes right for m_id 1 and left for m_id 2, and targets 2 and
			// 4 always go left.
			if(_selectIndex == 0 || _selectIndex == 3)
			{
				if(_throw.m_id == 1)
				{
					sq.AppendCallback(beerAniFail2,"right");
					sq.AppendInterval(0.35f);
					sq.AppendInterval(0.3f);
					sq.AppendCallback(closeShockEx);
					sq.AppendInterval(0.7f);
				}
				else
				{
					sq.AppendCallback(beerAniFail, "left");
					sq.AppendInterval(0.6f);
					sq.AppendCallback(girlLaugh);
					sq.AppendInterval(1.4f);
				}
			}
			else if(_selectIndex == 1)
			{
				if(_throw.m_id == 1)
				{
					sq.AppendCallback(beerAniFail, "right");
					sq.AppendInterval(0.6f);
					sq.AppendCallback(girlLaugh);
					sq.AppendInterval(1.4f);
				}
				if(_throw.m_id == 2)
				{
					sq.AppendCallback(beerAniFail, "left");
					sq.AppendInterval(0.6f);
					sq.AppendCallback(girlLaugh);
					sq.AppendInterval(1.4f);
				}
			}
			else
			{
				sq.AppendCallback(beerAniFail, "left");
				sq.AppendInterval(0.6f);
				sq.AppendCallback(girlLaugh);
				sq.AppendInterval(1.4f);
			}
			// Every miss ends the same way: the ball is reset, the player drinks, and the bar
			// rises. aniComplete then stops the bar loop after 0.55 seconds.
			sq.AppendCallback(resetBallAni);
			sq.AppendInterval(0.1f);
			sq.AppendCallback(playerDrink);
			sq.AppendInterval(1.5f);
			sq.AppendCallback(showBarAni);
			sq.AppendInterval(0.55f);
		}
		sq.AppendCallback(aniComplete);
		sq.Play();
	}

	private void hitMusic()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
	}
	
	/// <summary>
	/// Starts the ball flight from the throw position recorded in playThrow.
	/// </summary>
	private void ballAni()
	{
		_throw.followingPath(_ballAni);
	}
	
	/// <summary>
	/// Plays the hit sound, the word effect, a burst at the ball's position and the drop animation
	/// on the chosen beer.
	/// </summary>
	private void beerAniSuccess()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
		// The perfect word is used only when the final beer is hit with no misses at all; every
		// other hit shows good.
		if(gameCount == BEERCOUNT && playDrinkCount == 0)
		{
			openWordEx("prefect");
		}
		else
		{
			openWordEx("good");
		}
		Vector3 Tmp = _ballAni.transform.localPosition;
		showWineEx(Tmp);
		
		_beer.playDropAnim(_selectIndex);
	}
	
	private void girlDrink()
	{
		_girl.PlayAnime((int)action.drink);
	}
	
	/// <summary>
	/// Places the wine bowl at (210,300), then moves it to (400,400) and turns it to -170 degrees
	/// over 0.3 seconds; complete then parks it again.
	/// </summary>
	private void dropBeer()
	{
		TweenParms tp = new TweenParms();
		TweenParms tp2 = new TweenParms();
		_winebowl.transform.localPosition	 = new Vector3(210f, 300f, 0f);
		tp.Prop("localPosition", new Vector3(400f, 400f, 0f));
		tp2.Prop("localRotation",new Vector3(0f,0f,-170f));
		tp2.OnComplete(complete);
		
		HOTween.To(_winebowl.transform, 0.3f, tp);
		HOTween.To(_winebowl.transform, 0.3f, tp2);
	}
	
	private void girlHair()
	{
		_girl.PlayAnime((int)action.hair);
	}
	
	private void girlHit()
	{
		_meshShock.enabled = true;
		_girl.PlayAnime((int)action.hit);
	}
	
	private void girlHeart()
	{
		_girl.PlayAnime((int)action.heart);
		showBubbleEx();
	}
	
	/// <summary>
	/// Parks the ball off-screen at its starting scale and full opacity before the laugh, like
	/// resetBallAni does.
	/// </summary>
	private void girlLaugh()
	{
		_ballAni.transform.localPosition = new Vector3(-1000f,300f,2f);
		_ballAni.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		_ballAni.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f,1f);
		
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 5), false);
		_girl.PlayAnime((int)action.laugh);
	}
	
	/// <summary>
	/// Only a positive score for this round is added to the reward object, the running total and
	/// the display.
	/// </summary>
	private void showScoreAni()
	{
		int drink_score = gameScore[gameCount];
		if(drink_score > 0)
		{
			_bonusRewardOktoberfest.AddPlayerGotScore(drink_score);
			totalScore += drink_score;
			showScore2(drink_score,totalScore, true);
			
		}
	}
	
	/// <summary>
	/// Kills the bowl tweens and returns the bowl to its hidden spot at x -800, with no rotation.
	/// </summary>
	private void complete()
	{
		HOTween.Kill(_winebowl.transform);
		_winebowl.transform.localPosition = new Vector3(-800f,300f,0f);
		_winebowl.transform.localRotation = Quaternion.identity;
	}
	
	private void resetBallAni()
	{
		_ballAni.transform.localPosition = new Vector3(-1000f,300f,2f);
		_ballAni.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		_ballAni.GetComponent<PackedSprite>().Color = new Color(1f,1f,1f,1f);
	}
	
	private void beerAniFail2(TweenEvent data)
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
		openWordEx("miss");
		_beer.playShakeAnim(_selectIndex);
		// HOTween passes the extra AppendCallback arguments as an object array in parms; its first
		// element is the direction string given in playThrowAni.
		string _direction = (string)((object[])data.parms)[0];
		_throw.followingPath2(_ballAni,_direction);
	}
	
	private void beerAniFail(TweenEvent data)
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
		openWordEx("miss");
		_beer.playShakeAnim(_selectIndex);
		string _direction = (string)((object[])data.parms)[0];
		_throw.followingPath1(_ballAni,_direction);
	}
	
	/// <summary>
	/// Counts a miss, then raises the drink from below the screen to y -189.43 over 0.5 seconds,
	/// which triggers drinking. After 0.5 seconds it sinks to -489.43, and after 0.6 seconds it
	/// grows to scale 1.5, each over 1 second. The scale tween's completion parks the drink and
	/// refills the wine. Killing earlier tweens first keeps an unfinished drink animation from
	/// fighting the new one.
	/// </summary>
	private void playerDrink()
	{
		playDrinkCount++;
		HOTween.Kill(_playerDrink.transform);
		_playerDrink.transform.localPosition = new Vector3(-100f,-600f,0f);
		TweenParms tp = new TweenParms();
		TweenParms tp2 = new TweenParms();
		TweenParms tp3 = new TweenParms();
		tp.Prop("localPosition", new Vector3(-100f,-189.43f,0f));
		tp2.Prop("localPosition", new Vector3(-100f,-489.43f,0f));
		tp3.Prop("localScale", new Vector3(1.5f,1.5f,1.5f));
		tp.OnComplete(drinking);
		tp2.Delay(0.50f);
		tp3.OnComplete(resetPlayerDrink);
		tp3.Delay(0.60f);
		HOTween.To(_playerDrink.transform,0.5f,tp);
		HOTween.To(_playerDrink.transform,1f,tp2);
		HOTween.To(_playerDrink.transform,1f,tp3);
	}
	
	private void drinking()
	{
		DrinkWine();
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
	}
	
	/// <summary>
	/// Moves the drink object back off-screen at x -1200, at normal scale, and restores the wine so
	/// the next miss starts full.
	/// </summary>
	private void resetPlayerDrink()
	{
		_playerDrink.transform.localPosition = new Vector3(-1200f,-189.43f,0f);
		_playerDrink.transform.localScale = new Vector3(1f,1f,1f);
		InitWine();
	}
	
	/// <summary>
	/// Starts the bar loop in ChangeStep; stopping all coroutines first ensures only one copy of
	/// the loop runs.
	/// </summary>
	private void showBarAni()
	{
		m_state = (int)action.showbarani;
		StopAllCoroutines();
		StartCoroutine(ChangeStep(m_state));
	}
	
	/// <summary>
	/// Ends every throw: it clears the targets and beers, then chooses the next step. A new round
	/// starts while gameCount is below getPlayTotal-1; otherwise the game is over.
	/// </summary>
	private void aniComplete()
	{
		_ballAni.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		_target.reset();
		_beer.reset();
		// With four plays, for example, the limit is 3, so rounds 0 to 3 are played and the check
		// after round 3 moves to gameover.
		int _totalGame = _bonusRewardOktoberfest.getPlayTotal -1;
		if(gameCount < _totalGame)
		{
			_throw.reset();
			
			m_state = (int)action.start;
			
			_throw.isAni = false;
		}
		else
		{
			m_state = (int)action.gameover;
		}
		
		StopAllCoroutines();
		StartCoroutine(ChangeStep(m_state));
	}
	
	/// <summary>
	/// Plays the burst at the given x and y, with z -2.
	/// </summary>
	private void showWineEx(Vector3 vec)
	{
		_psWineEx.StopAnim();
		Vector3 vecTmp = new Vector3(vec.x, vec.y, -2);
		_wineEx.transform.localPosition = vecTmp;
		_psWineEx.PlayAnim("boom");
		
		TweenParms tp = new TweenParms();
		// Tweening to the position it already has changes nothing visible; it serves as a
		// 0.4-second timer before resetWineEx hides the burst.
		tp.Prop("localPosition", vecTmp);
		tp.OnComplete(resetWineEx);
		HOTween.To(_psWineEx.transform, 0.4f, tp);
	}
	private void resetWineEx()
	{
		_psWineEx.StopAnim();
		_wineEx.transform.localPosition = new Vector3(-800, 0, -2);
	}
	
	/// <summary>
	/// Makes the three bubbles rise 100, 150 and 120 units, starting 0, 0.2 and 0.5 seconds apart.
	/// Each is shown when its tween starts and bursts when it ends, while a parallel tween grows it
	/// to full scale.
	/// </summary>
	private void showBubbleEx()
	{
		TweenParms tp = new TweenParms();
		TweenParms tp2  = new TweenParms();
		TweenParms tp3 = new TweenParms();
		TweenParms tp4 = new TweenParms();
		TweenParms tp5 = new TweenParms();
		TweenParms tp6 = new TweenParms();
		Vector3 vec = new Vector3(_bubbleEx[0].localPosition.x,(_bubbleEx[0].localPosition.y+100),_bubbleEx[0].localPosition.z);
		Vector3 vec2 = new Vector3(_bubbleEx[1].localPosition.x,(_bubbleEx[1].localPosition.y+150),_bubbleEx[1].localPosition.z);
		Vector3 vec3 = new Vector3(_bubbleEx[2].localPosition.x,(_bubbleEx[2].localPosition.y+120),_bubbleEx[2].localPosition.z);
		// The bubble index is passed as a callback argument so that showEnable, showBoom and
		// closeEnable act on the matching array slot.
		tp.OnStart(showEnable,0);
		tp.Prop("localPosition", vec);
		tp.OnComplete(showBoom,0);
		tp2.OnStart(showEnable,1);
		tp2.Prop("localPosition", vec2);
		tp2.OnComplete(showBoom,1);
		tp2.Delay(0.2f);
		tp3.OnStart(showEnable,2);
		tp3.Prop("localPosition", vec3);
		tp3.OnComplete(showBoom,2);
		tp3.Delay(0.5f);
		tp4.Prop("localScale", new Vector3(1f,1f,1f));
		tp5.Prop("localScale", new Vector3(1f,1f,1f));
		tp5.Delay(0.2f);
		tp6.Prop("localScale", new Vector3(1f,1f,1f));
		tp6.Delay(0.5f);
		
		HOTween.To(_bubbleEx[0], 0.3f, tp);
		HOTween.To(_bubbleEx[1], 0.3f, tp2);
		HOTween.To(_bubbleEx[2], 0.3f, tp3);
		HOTween.To(_bubbleEx[0], 0.3f, tp4);
		HOTween.To(_bubbleEx[1], 0.3f, tp5);
		HOTween.To(_bubbleEx[2], 0.3f, tp6);
	}
	
	private void showEnable(TweenEvent data)
	{
		int _i = (int)((object[])data.parms)[0];
		_meshBubble[_i].enabled = true;
	}
	/// <summary>
	/// Returns one bubble to the position cached in Create, with scale 0.5 and full opacity, and
	/// hides it so the effect can replay.
	/// </summary>
	private void closeEnable(TweenEvent data)
	{
		int _i = (int)((object[])data.parms)[0];
		_bubbleEx[_i].localPosition = _bubbleOrgPos[_i];
		_bubbleEx[_i].localScale = new Vector3(0.5f,0.5f,0.5f);
		_psBubbleEx[_i].Color = new Color(1,1,1,1);
		_meshBubble[_i].enabled = false;
	}
	/// <summary>
	/// Over 0.2 seconds the bubble grows to three times its size and fades out; the fade's
	/// completion resets that bubble.
	/// </summary>
	private void showBoom(TweenEvent data)
	{
		int _i = (int)((object[])data.parms)[0];
		TweenParms tp = new TweenParms();
		TweenParms tp2 = new TweenParms();
		tp.Prop("localScale", new Vector3(3f,3f,3f));
		tp2.Prop("Color", new Color(1,1,1,0));
		tp2.OnComplete(closeEnable,_i);
		HOTween.To(_bubbleEx[_i], 0.2f, tp);
		HOTween.To(_psBubbleEx[_i], 0.2f, tp2);
		
	}
	
	/// <summary>
	/// Grows the heart to full size while moving it to its parent's origin over 1 second, then
	/// fades it in heartEx2 and resets it in closeHeartEx.
	/// </summary>
	private void showHeartEx()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 6), false);
		TweenParms tp = new TweenParms();
		TweenParms tp2 = new TweenParms();
		_psHeartEx.Color = new Color(1f,1f,1f,1f);
		_meshHeart.enabled = true;
		tp.Prop("localPosition",Vector3.zero);
		tp2.Prop("localScale", new Vector3(1f,1f,1f));
		tp2.OnComplete(heartEx2);
		HOTween.To(_heartEx,1f,tp);
		HOTween.To(_heartEx,1f,tp2);
	}
	private void heartEx2()
	{
		TweenParms tp = new TweenParms();
		tp.Prop("Color",  new Color(1f,1f,1f,0f));
		tp.OnComplete(closeHeartEx);
		HOTween.To(_psHeartEx, 0.3f, tp);
	}
	/// <summary>
	/// Puts the heart back at its cached position and scale 0.1 with full opacity, so the next
	/// showHeartEx starts from the same state.
	/// </summary>
	private void closeHeartEx()
	{
		_heartEx.localPosition = _heartOrgPos;
		_heartEx.localScale = new Vector3(0.1f,0.1f,0.1f);
		_psHeartEx.Color = new Color(1,1,1,1);
		_meshHeart.enabled = false;
	}
	
	private void closeShockEx()
	{
		_meshShock.enabled = false;
	}
	
	/// <summary>
	/// Scans from the end and returns the index of the last true entry, or -1 when none is true or
	/// the array is empty.
	/// </summary>
	private int checkLastVectory(bool[] _bool)
	{
		int _lastTrueIndex = -1;
		for(int i=_bool.Length-1;i>=0;i--)
		{
			if(_bool[i])
			{
				_lastTrueIndex = i;
				return _lastTrueIndex;
			}
		}
		return _lastTrueIndex;
	}
	
	/// <summary>
	/// Picks frame 2, 1 or 0 of the Ex animation for miss, perfect or good; any other string leaves
	/// the current frame.
	/// </summary>
	private void openWordEx(string str)
	{
		_meshWordEx.enabled = true;
		if(str.Equals("miss"))
		{
			_psWordEx.PlayAnim("Ex",2);
		}
		if(str.Equals("prefect"))
		{
			_psWordEx.PlayAnim("Ex",1);
		}
		if(str.Equals("good"))
		{
			_psWordEx.PlayAnim("Ex",0);
		}
		// Tweening the colour to opaque white acts as a 0.5-second timer that hides the word when
		// it completes.
		TweenParms tp = new TweenParms();
		tp.Prop("Color",  new Color(1f,1f,1f,1f));
		tp.OnComplete(closeWordEx);
		HOTween.To(_psWordEx, 0.5f, tp);
	}
	
	private void closeWordEx()
	{
		_meshWordEx.enabled = false;
	}
	
	/// <summary>
	/// Makes a new copy of the score prefab under the jump anchor for this round's points, yellow
	/// when flag is set and purple otherwise, and writes the running total into the shared total
	/// display.
	/// </summary>
	private void showScore2(int scTmp, int scTmp2, bool flag)
	{
		int _score = scTmp;
		int _nowTotalScore = scTmp2;
		GameObject oScore = GameObject.Instantiate (this._score) as GameObject;
		oScore.transform.parent = _scoreBoard.anchorJumpScore.transform;
		oScore.transform.localPosition = Vector3.zero;
		oScore.transform.localScale = Vector3.one;
		if(flag){SetScoreColorByStr(oScore,"yellow");}
		else{SetScoreColorByStr(oScore,"purple");}
		ShowScore (oScore, _score, "WestEffectPop");
		ShowScore (_totalScore, _nowTotalScore);
	}
	
	/// <summary>
	/// Returns the scene and counters to their pre-game state. The rule and score arrays become
	/// null, so Init has to run again before a tap can be handled.
	/// </summary>
	private void resetOther()
	{
		gameRule = null;
		gameScore = null;
		
		_bar.SetBarByRatio(0);
		
		_target.reset();
		_beer.reset();
		_throw.reset();
		
		_scoreBallAni.reset();
		_ballAni.GetComponent<MeshRenderer>().enabled = true;
		_ballAni.transform.localPosition = new Vector3(-1000f,300f,2f);
		
		_winebowl.transform.localPosition	 = new Vector3(-800f, 300f, 0f);
		_winebowl.transform.localRotation = Quaternion.identity;
		
		_throw.isAni = false;
		highTmp = 0f;
		gameCount = -1;
		_meshFullWineEx.enabled = false;
		totalScore = 0;
		
		playDrinkCount = 0;
	}

	/// <summary>
	/// Only a Down touch does anything, and only while the game is started and no throw is playing.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		if (!_isStart) return;
		
		if(_throw.isAni)
		{
			return;
		}
		
		GameObject _clickObj = Param._gameObject;
		switch (Param._mouseMode) 
		{
		case "Drag":
			break;

		case "Down":
			// Setting isAni first blocks further taps until aniComplete clears it for the next
			// round.
			_throw.isAni = true;
			_throw.isSuccess = gameRule[gameCount];
			// Takes the text after the first ten characters of the object name as the target
			// index; for a name such as ballTarget3 this gives 3.
			_selectIndex = int.Parse(_clickObj.name.Substring(10));
			_throw.m_index = _selectIndex;
			// Random.Range with integers excludes the upper bound, so m_id is 1 or 2. It picks the
			// miss side and offset.
			_throw.m_id = Random.Range(1,3);
			_target.setActive(false);
			_throw.playThrow();
			playThrowAni();
			break;

		case "Up":
			break;
		}
		
	}//TouchAction

	/// <summary>
	/// Creates the scene objects once, makes a new reward object, runs the base setup, then loads
	/// the round rules and scores that drive every throw.
	/// </summary>
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if (!_isCreate) Create();
		_bonusRewardOktoberfest = new cs_BonusRewardOktoberfest(gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		_bonusRewardOktoberfest.initGameRule();
		int _totalGameTmp = _bonusRewardOktoberfest.getPlayTotal;
		gameRule = new bool[_totalGameTmp];
		gameScore = new int[_totalGameTmp];
		// The rule and score arrays come from the reward object after initGameRule has run, and
		// both are indexed by gameCount.
		gameRule = _bonusRewardOktoberfest.getGameRule1;
		gameScore = _bonusRewardOktoberfest.getBeerScore;
	}//Init
	
	/// <summary>
	/// Finds every scene object by path, builds the helper classes, caches original positions for
	/// later resets and hides all effect renderers. It sets _isCreate last.
	/// </summary>
	public override void Create()
	{
		_isStart = false;
		HOTween.Init(true, true, true);
		HideScore(_score, 10);
		
		_girl = new GIRL();
		_girl.Init(_middle.transform.Find("Girl").gameObject,_middle.transform.Find("Girl2").gameObject);
		// Playing idle here also starts the first blink, which creates the eye tween that the
		// other girl animations pause.
		_girl.PlayAnime((int)action.idle);
		
		_bar = new BAR();
		_bar.Init(_foreground.transform.Find("movingbar").gameObject);
		_bar.SetBarByRatio(0);
		
		_target = new Target();
		_target.create(_foreground.transform.Find("Target").gameObject);
		
		_throw = new Throw();
		_throw.create(_foreground.transform.Find("Throw").gameObject);
		
		_beer = new Beer();
		_beer.create(_middle.transform.Find("Beer").gameObject);
		
		_scoreBallAni = new ScoreBallAni();
		_scoreBallAni.create(_foreground.transform.Find("ScoreBallBox").gameObject);
		
		_wine = _foreground.transform.Find("drink/wine").gameObject;
		// The wine's starting position is cached so that InitWine and DrinkWine can work relative
		// to it.
		_wineOrgPos = _wine.transform.localPosition;
		_ballAni = _foreground.transform.Find("BallAni").gameObject;
		_winebowl = _background.transform.Find("WineBowl").gameObject;
		_playerDrink = _foreground.transform.Find("drink").gameObject;
		_playerDrink.transform.localPosition = new Vector3(-1200f,-189.43f,0f);
		_wineEx = _foreground.transform.Find("WineEx").gameObject;
		_wineEx.transform.localPosition = new Vector3(-800, 0, -2);
		_psWineEx = _wineEx.GetComponent<PackedSprite>();
		
		for(int i=0; i < _bubbleEx.Length; i++)
		{
			// Bubble children are named Bubble0 to Bubble2 under UIEx; each one's start position
			// is stored for closeEnable.
			_bubbleEx[i] = _foreground.transform.Find("UIEx/Bubble"+i);
			_bubbleOrgPos[i] = _bubbleEx[i].localPosition;
			_psBubbleEx[i] = _bubbleEx[i].GetComponent<PackedSprite>();
			_meshBubble[i] =_bubbleEx[i].GetComponent<MeshRenderer>();
			_meshBubble[i].enabled = false;
		}
		
		_heartEx = _foreground.transform.Find("UIEx/Heart");
		_heartOrgPos = _heartEx.localPosition;
		_psHeartEx = _heartEx.GetComponent<PackedSprite>();
		_meshHeart = _heartEx.GetComponent<MeshRenderer>();
		_meshHeart.enabled = false;
		
		_meshShock =  _foreground.transform.Find("UIEx/Shock").GetComponent<MeshRenderer>();
		_meshShock.enabled = false;
		
		_meshFullWineEx = _foreground.transform.Find("UIEx/FullWineEx").GetComponent<MeshRenderer>();
		_meshFullWineEx.enabled = false;
		
		_psWordEx = _foreground.transform.Find("UIEx/WordEx").GetComponent<PackedSprite>();
		_meshWordEx = _foreground.transform.Find("UIEx/WordEx").GetComponent<MeshRenderer>();
		_meshWordEx.enabled = false;
		
		_scoreBoard = new ScoreBoard();
		_scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);
		
		// The total-score display is a copy of the score prefab kept for the whole game; Reset
		// sets it back to 0.
		_totalScore = GameObject.Instantiate (_score) as GameObject;
		_totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
		_totalScore.transform.localPosition = Vector3.zero;
		_totalScore.transform.localScale = Vector3.one;
		ShowScore (_totalScore, 0);
		_isCreate = true;
	}//Create
	
	/// <summary>
	/// Opens the first round; gameCount must still be -1 from Create or resetOther so that it
	/// becomes 0.
	/// </summary>
	public override void Play()
	{
		_isStart = true;
		m_state = (int)action.start;
		StartCoroutine(ChangeStep(m_state));
	}//Play
	
	/// <summary>
	/// Shows the result panel with the player's score, sends the collect message with the total
	/// reward, turns off input and starts the base class's CheckSkipEnd coroutine by name.
	/// </summary>
	public override void End()
	{
		_bonusGame_info.SetEndInfo(_bonusRewardOktoberfest.GetPlayerGotScore(), _bonusRewardOktoberfest.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardOktoberfest.GetPlayerNowTotalReward());
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}//End
	
	/// <summary>
	/// The total reward is read for the leave message before the reward object is reset and
	/// released, so Init must build a new one before another game.
	/// </summary>
	public override void Close()
	{
		Reset ();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardOktoberfest.GetPlayerNowTotalReward());
		_bonusRewardOktoberfest.reset ();
		_bonusRewardOktoberfest = null;
		cs_slot_main.getInstance.ShowSlot();
	}//Close
	
	/// <summary>
	/// Clears the game state, sets the total display to 0 and restores the panel's start info.
	/// </summary>
	public override void Reset()
	{
		resetOther();
		ShowScore (_totalScore, 0);
		_bonusGame_info.SetStartInfo();
	}//Reset
	
	/// <summary>
	/// Passes the automatic end-score request on to the reward object.
	/// </summary>
	public override void SetAutoEndScore()
	{
		_bonusRewardOktoberfest.SetPlayerAutoScore();
	}

	/// <summary>
	/// One enum serves two purposes. Values 0 to 5 are girl animations and index FIX_POS_X, and the
	/// values after length are ChangeStep steps.
	/// </summary>
	private enum action
	{
		idle,
		hair,
		laugh,
		drink,
		hit,
		heart,
		length,
		start,
		showbarani,
		/// <summary>
		/// gameover is set to 11, so it does not follow on from showbarani (8).
		/// </summary>
		gameover = 11,
	}
	
	//===============Class===============//
	
	private class GIRL
	{
		private GameObject girl, girl2;
		private GameObject eye;
		private PackedSprite girlPs,girl2Ps;
		private Tweener eyeTween;
		private bool doubleWinkFlag;
		private Sequence IdleSeq;
		Vector3 orgPos;
		/// <summary>
		/// Horizontal offset subtracted from the girl's original x for each animation, indexed by
		/// the action value; hair, for example, shifts her 13.01 units left.
		/// </summary>
		private float[] FIX_POS_X = new float[]{
			0f,
			13.010806f,
			0f,
			80.667f,
			7.8064837f,
			3.9032419f,
		};
		public GIRL(){}
		
		/// <summary>
		/// Caches the two girl sprites and the eye. It sets both sprites to return to idle when any
		/// of their animations finishes, and builds a looping yoyo scale pulse used while idle.
		/// </summary>
		public void Init(GameObject go, GameObject go2)
		{
			girl = go;
			girl2 = go2;
			eye = girl.transform.Find("Eye").gameObject;
			girlPs = girl.GetComponent<PackedSprite>();
			girlPs.SetAnimCompleteDelegate(ReturnToIdle);
			girl2Ps = girl2.GetComponent<PackedSprite>();
			girl2Ps.SetAnimCompleteDelegate(ReturnToIdle);
			doubleWinkFlag = false;
			
			// AutoKill is off so the idle pulse can be paused and played again many times.
			IdleSeq = new Sequence(
				new SequenceParms()
				.AutoKill(false)
				.Loops(-1, LoopType.Yoyo)
				);
			IdleSeq.Append(
				HOTween.To(girl.transform, 1,
					new TweenParms()
					.Prop("localScale", new Vector3(1.256464f, 1.276464f, 1))
					.Ease(EaseType.Linear)
				)
			);
			orgPos = girl.transform.localPosition;
		}
		
		public void ReturnToIdle(SpriteBase sp)
		{
			PlayAnime((int)action.idle);
		}
		
		/// <summary>
		/// Each blink's OnComplete calls Wink again, so blinking continues until the eye is made
		/// inactive; then the eye scale is reset and the chain stops.
		/// </summary>
		public void Wink()
		{
			if(!eye.activeSelf)
			{
				eye.transform.localScale = new Vector3(0.7896f,0.7896f,1);
				return;
			}
			// About 30% of blinks are followed at once by a second, undelayed blink;
			// doubleWinkFlag prevents three in a row. Once eyeTween exists, both branches only
			// restart it, so it keeps the settings it was created with.
			if(Random.value < 0.3f && !doubleWinkFlag)
			{
				if(eyeTween == null)
					eyeTween = HOTween.To(eye.transform, 0.1f,
						new TweenParms()
						.Prop("localScale", new Vector3(0.7896f,0f,1))
						.Loops(2,LoopType.Yoyo)
						.OnComplete(Wink)
						);
				else
					eyeTween.Restart();
				
				doubleWinkFlag = true;
			}
			else
			{
				if(eyeTween == null)
					eyeTween = HOTween.To(eye.transform, 0.1f,
						new TweenParms()
						.Prop("localScale", new Vector3(0.7896f,0f,1))
						.Delay(Random.Range(3f,6f))
						.Loops(2,LoopType.Yoyo)
						.OnComplete(Wink)
						);
				else
					eyeTween.Restart();
				
				doubleWinkFlag = false;
			}
			
		}
		
		/// <summary>
		/// Each case places the shown sprite at orgPos.x minus its offset and chooses between the
		/// two sprites. Every case but idle hides the eye and pauses the blink and the idle pulse;
		/// idle resumes them.
		/// </summary>
		public void PlayAnime(int anime)
		{
			switch(anime)
			{
			case (int)action.idle:
				girl.transform.localPosition = new Vector3(orgPos.x - FIX_POS_X[anime], girl.transform.localPosition.y, girl.transform.localPosition.z);
				eye.SetActive(true);
				girl.SetActive(true);
				girl2.SetActive(false);
				girlPs.RevertToStatic();
				eye.transform.localScale = new Vector3(0.7896f,0.7896f,1);
				Wink();
				girl.transform.localScale = new Vector3(1.266464f, 1.266464f, 1);
				IdleSeq.Play();
				break;
			case (int)action.hair:
				girl.transform.localPosition = new Vector3(orgPos.x - FIX_POS_X[anime], girl.transform.localPosition.y, girl.transform.localPosition.z);
				eye.SetActive(false);
				girl.SetActive(true);
				girl2.SetActive(false);
				// eyeTween is created by the first idle call, so idle must have been played before
				// any other animation.
				eyeTween.Pause();
				IdleSeq.Pause();
				girl.transform.localScale = new Vector3(1.266464f, 1.266464f, 1);
				girlPs.PlayAnim("hair");
				break;
			case (int)action.laugh:
				girl.transform.localPosition = new Vector3(orgPos.x - FIX_POS_X[anime], girl.transform.localPosition.y, girl.transform.localPosition.z);
				eye.SetActive(false);
				girl.SetActive(true);
				girl2.SetActive(false);
				eyeTween.Pause();
				IdleSeq.Pause();
				girl.transform.localScale = new Vector3(1.266464f, 1.266464f, 1);
				girlPs.PlayAnim("laugh");
				break;
			case (int)action.drink:
				// Drink uses the second sprite object, which is moved and shown while the first is
				// hidden.
				girl2.transform.localPosition = new Vector3(orgPos.x - FIX_POS_X[anime], girl.transform.localPosition.y, girl.transform.localPosition.z);
				eye.SetActive(false);
				girl.SetActive(false);
				girl2.SetActive(true);
				eyeTween.Pause();
				IdleSeq.Pause();
				girl.transform.localScale = new Vector3(1.266464f, 1.266464f, 1);
				girl2Ps.PlayAnim("drink");
				break;
			case (int)action.hit:
				girl.transform.localPosition = new Vector3(orgPos.x - FIX_POS_X[anime], girl.transform.localPosition.y, girl.transform.localPosition.z);
				eye.SetActive(false);
				girl.SetActive(true);
				girl2.SetActive(false);
				eyeTween.Pause();
				IdleSeq.Pause();
				girl.transform.localScale = new Vector3(1.266464f, 1.266464f, 1);
				girlPs.PlayAnim("hit");
				break;
			case (int)action.heart:
				girl.transform.localPosition = new Vector3(orgPos.x - FIX_POS_X[anime], girl.transform.localPosition.y, girl.transform.localPosition.z);
				eye.SetActive(false);
				girl.SetActive(true);
				girl2.SetActive(false);
				eyeTween.Pause();
				IdleSeq.Pause();
				girl.transform.localScale = new Vector3(1.266464f, 1.266464f, 1);
				girlPs.PlayAnim("heart");
				break;
			}
		}
	}//GIRL
	/// <summary>
	/// Wraps the drink bar sprite, which is drawn according to a fill ratio.
	/// </summary>
	private class BAR
	{
		private GameObject movingbar;
		private PackedSprite movingbarSp;
		public BAR(){}
		
		public void Init(GameObject go)
		{
			movingbar = go;
			movingbarSp = movingbar.GetComponent<PackedSprite>();
		}
		
		/// <summary>
		/// For ratio r it sets the bleed compensation height to 285*r and the vertical scale to
		/// 1-r; r 0.3 gives 85.5 and 0.7.
		/// </summary>
		public void SetBarByRatio(float ratio)
		{
			movingbarSp.InitUVs();
			movingbarSp.SetBleedCompensation(movingbarSp.bleedCompensation.x,285f*ratio);
			movingbar.transform.localScale = new Vector3(1,(1f-ratio),1);
		}
	}//BAR
	/// <summary>
	/// Holds the five target sprites and the info sprite, with their original positions for reset.
	/// </summary>
	private class Target
	{
		public GameObject GO;
		
		private Transform transTAInfo;
		private Transform[] transTA = new Transform[5];
		private PackedSprite[] psTA = new PackedSprite[5];
		
		private Vector3[] vecOrgTA = new Vector3[5];
		private Vector3 vecOrgTAInfo = Vector3.zero;
		
		public Target()
		{
		}
		public void create(GameObject _go)
		{
			GO = _go;
			
			//Target0 ~ 4
			for(int i=0; i<5; i++)
			{
				transTA[i] = GO.transform.Find("ballTarget"+i).GetComponent<Transform>();
				psTA[i] = GO.transform.Find("ballTarget"+i).GetComponent<PackedSprite>();
				vecOrgTA[i] = transTA[i].localPosition;
			}
			
			//TargetInfo
			transTAInfo = GO.transform.Find("ballTargetInfo").GetComponent<Transform>();
			vecOrgTAInfo = transTAInfo.localPosition;
		}
		
		/// <summary>
		/// Kills old tweens, then slides each target from its current spot to a fixed point every
		/// 0.5 seconds. The loops restart forever until reset kills them.
		/// </summary>
		public void playAnim()
		{
			HOTween.Kill(transTA[0]);
			HOTween.Kill(transTA[1]);
			HOTween.Kill(transTA[2]);
			HOTween.Kill(transTA[3]);
			HOTween.Kill(transTA[4]);
			HOTween.Kill(transTAInfo);
			
			Vector3 vec0 = new Vector3(123,275,0);
			Vector3 vec1 = new Vector3(-10,275,0);
			Vector3 vec2 = new Vector3(-145,275,0);
			Vector3 vec3 = new Vector3(60,180,0);
			Vector3 vec4 = new Vector3(-70,180,0);
			Vector3 vecInfo = new Vector3(-10,300,0);
			
			TweenParms tp0 = new TweenParms();
			TweenParms tp1 = new TweenParms();
			TweenParms tp2 = new TweenParms();
			TweenParms tp3 = new TweenParms();
			TweenParms tp4 = new TweenParms();
			TweenParms tp5 = new TweenParms();
			
			tp0.Prop("localPosition", vec0);
			tp1.Prop("localPosition", vec1);
			tp2.Prop("localPosition", vec2);
			tp3.Prop("localPosition", vec3);
			tp4.Prop("localPosition", vec4);
			tp5.Prop("localPosition", vecInfo);
			
			tp0.Loops(-1,LoopType.Restart);
			tp1.Loops(-1,LoopType.Restart);
			tp2.Loops(-1,LoopType.Restart);
			tp3.Loops(-1,LoopType.Restart);
			tp4.Loops(-1,LoopType.Restart);
			tp5.Loops(-1,LoopType.Restart);
			
			HOTween.To(transTA[0], 0.5f, tp0);
			HOTween.To(transTA[1], 0.5f, tp1);
			HOTween.To(transTA[2], 0.5f, tp2);
			HOTween.To(transTA[3], 0.5f, tp3);
			HOTween.To(transTA[4], 0.5f, tp4);
			HOTween.To(transTAInfo,0.5f, tp5);
		}
		
		/// <summary>
		/// Shows or hides the renderers of all five targets and the info sprite together.
		/// </summary>
		public void setActive(bool _bool)
		{
			bool _flag = _bool;
			if(_flag) 
			{
				transTAInfo.gameObject.GetComponent<MeshRenderer>().enabled = true;
				for(int i=0;i<5;i++)
				{
					psTA[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
				}
			}
			else
			{
				transTAInfo.gameObject.GetComponent<MeshRenderer>().enabled = false;
				for(int i=0;i<5;i++)
				{
					psTA[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
				}
			}
			
		}
		
		/// <summary>
		/// Stops the target loops, restores the cached positions and shows the targets again.
		/// </summary>
		public void reset()
		{	
			HOTween.Kill(transTAInfo);
			transTAInfo.localPosition = vecOrgTAInfo;
			
			for(int i=0; i<transTA.Length; i++)
			{
				HOTween.Kill(transTA[i]);
				transTA[i].localPosition = vecOrgTA[i];
			}
			setActive(true);
		}
	}//Target
	
	/// <summary>
	/// Moves the thrower's hand and computes the ball flight for each target, hit or miss.
	/// </summary>
	private class Throw
	{
		public GameObject GO;
		private Vector3 startTransBallPos = Vector3.zero;
		
		public Transform transThrow;
		private Transform transBall;
		
		/// <summary>
		/// Ball end points per target, indexed by [target, variant]. Variant 0 is the hit point,
		/// and variants 1 and 2 lie 40 units to the right and left, matching m_id on a miss.
		/// </summary>
		private Vector3[,] _hitBeerPos = new Vector3[5,3];
		private Vector3[] firstVPos = new Vector3[5];
		/// <summary>
		/// Apex heights for the two arcs. Row 0 is for the back targets 0 to 2 and row 1 for the
		/// front targets 3 and 4; the second apex is 70%, e.g. 355 * 0.7 = 248.5.
		/// </summary>
		private float[,] TopY = new float[2,2]; 

		public bool isAni;
		public bool isSuccess;
		public int m_index = -1;
		public int m_id = -1;
		public float offset = 35f;
		
		public Throw()
		{
		}
		public void create(GameObject _go)
		{
			GO = _go;
			transThrow = GO.GetComponent<Transform>();
			transBall = GO.transform.Find("Ball").GetComponent<Transform>();
			
			// 0 ~ 4
			_hitBeerPos[0,0]= new Vector3(120f,225f,0f);
			_hitBeerPos[0,1]= new Vector3(160f,225f,0f);
			_hitBeerPos[0,2]= new Vector3(80f,225f,0f);
			
			_hitBeerPos[1,0]= new Vector3(-10f,225f,0f);
			_hitBeerPos[1,1]= new Vector3(30f,225f,0f);
			_hitBeerPos[1,2]= new Vector3(-50f,225f,0f);
			
			_hitBeerPos[2,0]= new Vector3(-140f,225f,0f);
			_hitBeerPos[2,1]= new Vector3(-100f,225f,0f);
			_hitBeerPos[2,2]= new Vector3(-180f,225f,0f);
			
			_hitBeerPos[3,0]= new Vector3(60f,150f,0f);
			_hitBeerPos[3,1]= new Vector3(100f,150f,0f);
			_hitBeerPos[3,2]= new Vector3(20f,150f,0f);
			
			_hitBeerPos[4,0]= new Vector3(-70f,150f,0f);
			_hitBeerPos[4,1]= new Vector3(-30f,150f,0f);
			_hitBeerPos[4,2]= new Vector3(-110f,150f,0f);
			
			TopY[0,0] = 355f;
			TopY[0,1] = TopY[0,0] * 0.7f;
			TopY[1,0] = 270f;
			TopY[1,1] = TopY[1,0] * 0.7f;
			
			// Middle point of each flight, where the first arc ends and the second begins; it
			// shares its x with the hit point.
			firstVPos[0] = new Vector3(120f,0f,0f);
			firstVPos[1] = new Vector3(-10f,0f,0f);
			firstVPos[2] = new Vector3(-140f,0f,0f);
			firstVPos[3] = new Vector3(60f,-40f,0f);
			firstVPos[4] = new Vector3(-70f,-40f,0f);
			
			reset();
		}
		
		/// <summary>
		/// Moves the hand in from y -300 to -330 and then bobs it between those heights forever.
		/// </summary>
		public void playIdol()
		{
			HOTween.Kill(transThrow);
			transThrow.localPosition = new Vector3(30,-300,0);
			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
			tp.Prop("localPosition", new Vector3(30f,-330,0));
			tp2.Prop("localPosition", new Vector3(30f,-300,0));
			tp2.Loops(-1,LoopType.YoyoInverse);
			tp.Ease(EaseType.Linear);
			tp2.Ease(EaseType.Linear);
			tp2.Delay(0.5f);
			HOTween.To(transThrow, 0.5f, tp);
			HOTween.To(transThrow, 0.8f, tp2);
		}

		/// <summary>
		/// Records the hand's position as the flight origin, then plays four overlapping tweens:
		/// wind up, pull back, return to -330 (hiding the held ball at about 1.1 seconds) and drop
		/// off-screen.
		/// </summary>
		public void playThrow()
		{
			HOTween.Kill(transThrow);
			Vector3 vecTmp = transThrow.localPosition;
			startTransBallPos = vecTmp;
			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
			TweenParms tp3 = new TweenParms();
			TweenParms tp4 = new TweenParms();
			tp.Prop("localPosition", new Vector3(vecTmp.x,-250f,0));
			tp.Prop("localScale", new Vector3(0.9f,0.9f,0.9f));
			tp.Ease(EaseType.Linear);
			tp2.Prop("localPosition", new Vector3(vecTmp.x,-500f,0));
			tp2.Prop("localScale", new Vector3(1.1f,1.1f,1.1f));
			tp2.Ease(EaseType.Linear);
			tp2.Delay(0.50f);
			tp3.Prop("localPosition", new Vector3(vecTmp.x,-330,0));
			tp3.Prop("localScale", new Vector3(1,1,1));
			tp3.Ease(EaseType.Linear);
			tp3.Delay(0.90f);
			tp3.OnComplete(setActive);
			tp4.Prop("localPosition", new Vector3(vecTmp.x,-600,0));
			tp4.Prop("localScale", new Vector3(1.1f,1.1f,1.1f));
			tp4.Ease(EaseType.Linear);
			tp4.Delay(1.1f);
			
			HOTween.To(transThrow, 0.6f, tp);
			HOTween.To(transThrow, 0.4f, tp2);
			HOTween.To(transThrow, 0.2f, tp3);
			HOTween.To(transThrow, 0.2f, tp4);
		}
		
		/// <summary>
		/// Builds five points: start (62 above the origin, 120 to the left), first apex, middle,
		/// second apex and end. Each apex x is the midpoint of its neighbours. For target 0 hit
		/// from x 30, the start x is -90 and the middle 120, so the first apex is at x 15, y 355.
		/// </summary>
		public void followingPath(GameObject GO)
		{
			GameObject _go = GO;
			Vector3[] _pathList = new Vector3[5];
			Vector3 vecTmp = startTransBallPos;
			_go.transform.localPosition = new Vector3(vecTmp.x-120f,vecTmp.y,vecTmp.z+2);
			_pathList[0] = new Vector3(vecTmp.x-120f,vecTmp.y+62f,vecTmp.z);
			// A hit aims at the target's middle and hit point. A miss moves the middle 35 units
			// right (m_id 1) or left (m_id 2) and ends at the matching off-target point.
			if(isSuccess)
			{
				_pathList[2] = firstVPos[m_index];
				_pathList[4] = _hitBeerPos[m_index,0];
				float _var = (_pathList[0].x + _pathList[2].x)/2;
				float _var2 = (_pathList[2].x + _pathList[4].x)/2;
				if(m_index < 3)
				{
					_pathList[1] = new Vector3(_var,TopY[0,0],transBall.localPosition.z);
					_pathList[3] = new Vector3(_var2,TopY[0,1],transBall.localPosition.z);
				}
				else
				{
					_pathList[1] = new Vector3(_var,TopY[1,0],transBall.localPosition.z);
					_pathList[3] = new Vector3(_var2,TopY[1,1],transBall.localPosition.z);
				}
			}
			else
			{
				Vector3 vecTmp2 = firstVPos[m_index];
				if(m_id == 1)
				{
					_pathList[2] = new Vector3(vecTmp2.x+offset,vecTmp2.y,vecTmp2.z);
				}
				if(m_id == 2)
				{
					_pathList[2] = new Vector3(vecTmp2.x-offset,vecTmp2.y,vecTmp2.z);
				}
				_pathList[4] = _hitBeerPos[m_index,m_id];
				float _var = (_pathList[0].x + _pathList[2].x)/2;
				float _var2 = (_pathList[2].x + _pathList[4].x)/2;
				if(m_index < 3)
				{
					_pathList[1] = new Vector3(_var,TopY[0,0],transBall.localPosition.z);
					_pathList[3] = new Vector3(_var2,TopY[0,1],transBall.localPosition.z);
				}
				else
				{
					_pathList[1] = new Vector3(_var,TopY[1,0],transBall.localPosition.z);
					_pathList[3] = new Vector3(_var2,TopY[1,1],transBall.localPosition.z);
				}
				
			}
			
			ballAniData(_pathList,_go);
		}
		
		/// <summary>
		/// Flies the ball along two curved legs through points 0-1-2 (0.5 s, shrinking to 0.35) and
		/// 2-3-4 (0.3 s, shrinking to 0.25); on a hit the ball is then hidden.
		/// </summary>
		private void ballAniData(Vector3[] pathList, GameObject GO)
		{
			Sequence s;
			s = new Sequence(new SequenceParms()
				.AutoKill(true)
				);
			
			Vector3[] PATH_TMP = new Vector3[3];
			for(int i=0; i<PATH_TMP.Length;i++) 
			{
				// Sets the first leg's depth to 2, which also places the ball in front of the
				// scene at its starting z.
				Vector3 _tmp = new Vector3(pathList[i].x,pathList[i].y,2);
				PATH_TMP[i]=_tmp;
			}
			
			Tweener tw = HOTween.To(GO.transform, 0.5f,
				new TweenParms()
					.Prop("localPosition", new PlugVector3Path(PATH_TMP,PathType.Curved))
					.Prop("localScale", new Vector3(0.35f,0.35f,0.35f))
					.Ease(EaseType.Linear));
			s.Append(tw);
			
			Vector3[] PATH_TMP2 = new Vector3[3];
			PATH_TMP2[0] = pathList[2];
			PATH_TMP2[1] = pathList[3];
			PATH_TMP2[2] = pathList[4];
			Tweener tw2 = HOTween.To(GO.transform, 0.3f,
				new TweenParms()
					.Prop("localPosition", new PlugVector3Path(PATH_TMP2,PathType.Curved))
					.Prop("localScale", new Vector3(0.25f,0.25f,0.25f))
					.Ease(EaseType.Linear));
			s.Append(tw2);
			if(isSuccess)
			{
				s.AppendCallback(reMoveBallAni,GO);
			}
			s.Play();
			HOTween.showPathGizmos = true;
			GO.GetComponent<MeshRenderer>().enabled = true;
		}
		
		/// <summary>
		/// Bounces a missed ball from its off-target point over an arc to the left or right edge.
		/// </summary>
		public void followingPath1(GameObject GO, string str)
		{
			GameObject _go = GO;
			Vector3[] _pathList = new Vector3[3];
			_pathList[0] = _hitBeerPos[m_index,m_id];
			if(str.Equals("left"))
			{
				_pathList[1] = new Vector3(-260f,285f,2f);
				_pathList[2] = new Vector3(-340f,200f,2f);
			}
			if(str.Equals("right"))
			{
				_pathList[1] = new Vector3(260f,285f,2f);
				_pathList[2] = new Vector3(340f,200f,2f);
			}
			
			ballAniData1(_pathList,_go);
		}
		
		private void ballAniData1(Vector3[] pathList, GameObject GO)
		{
			Sequence s;
			s = new Sequence(new SequenceParms()
				.AutoKill(true)
				);
			
			Vector3[] PATH_TMP = new Vector3[3];
			for(int i=0; i<PATH_TMP.Length;i++) 
			{
				Vector3 _tmp = new Vector3(pathList[i].x,pathList[i].y,2);
				PATH_TMP[i]=_tmp;
			}
			
			Tweener tw = HOTween.To(GO.transform, 0.5f,
				new TweenParms()
					.Prop("localPosition", new PlugVector3Path(PATH_TMP,PathType.Curved))
					.Ease(EaseType.Linear));
			s.Append(tw);
			
			TweenParms tp = new TweenParms();
			tp.Prop("Color",new Color(1,1,1,0));
			s.Play();
			// The fade is a separate tween started with the sequence, so the ball fades out over
			// the same 0.5 seconds as it flies.
			HOTween.To(GO.GetComponent<PackedSprite>(),0.5f,tp);
			HOTween.showPathGizmos = true;
		}
		
		/// <summary>
		/// Longer right bounce used by the first miss branch. The second leg goes through (360,235)
		/// to (440,140), but for m_id 1 the middle point becomes (400,150) and only the first leg
		/// is played.
		/// </summary>
		public void followingPath2(GameObject GO, string str)
		{
			GameObject _go = GO;
			Vector3[] _pathList = new Vector3[5];
			_pathList[0] = _hitBeerPos[m_index,m_id];
			if(str.Equals("left"))
			{
				_pathList[1] = new Vector3(-260f,285f,2f);
				_pathList[2] = new Vector3(-340f,200f,2f);
			}
			if(str.Equals("right"))
			{
				_pathList[1] = new Vector3(260f,285f,2f);
				_pathList[2] = new Vector3(340f,200f,2f);
			}
			_pathList[3] = new Vector3(360f,235f,2f);
			_pathList[4] = new Vector3(440,140,2);
			if(m_id == 1)
			{
				_pathList[2] = new Vector3(400,150,2);
			}
			ballAniData2(_pathList,_go);
		}
		
		private void ballAniData2(Vector3[] pathList, GameObject GO)
		{
			Sequence s;
			s = new Sequence(new SequenceParms()
				.AutoKill(true)
				);
			
			Vector3[] PATH_TMP = new Vector3[3];
			for(int i=0; i<PATH_TMP.Length;i++) 
			{
				Vector3 _tmp = new Vector3(pathList[i].x,pathList[i].y,2);
				PATH_TMP[i]=_tmp;
			}
			
			Tweener tw = HOTween.To(GO.transform, 0.3f,
				new TweenParms()
					.Prop("localPosition", new PlugVector3Path(PATH_TMP,PathType.Curved))
					.Ease(EaseType.Linear));
			s.Append(tw);
			// Only when m_id is not 1 does the ball also fly the second leg, and the fade waits
			// 0.5 seconds instead of 0.1 to allow for it.
			if(m_id != 1)
			{
				Vector3[] PATH_TMP2 = new Vector3[3];
				PATH_TMP2[0] = pathList[2];
				PATH_TMP2[1] = pathList[3];
				PATH_TMP2[2] = pathList[4];
				Tweener tw2 = HOTween.To(GO.transform, 0.3f,
					new TweenParms()
						.Prop("localPosition", new PlugVector3Path(PATH_TMP2,PathType.Curved))
						.Ease(EaseType.Linear));
				s.Append(tw2);
			}
			
			TweenParms tp = new TweenParms();
			tp.Prop("Color",new Color(1,1,1,0));
			float _delay = 0.1f;
			if(m_id != 1)
			{
				_delay = 0.5f;
			}
			tp.Delay(_delay);
			s.Play();
			HOTween.To(GO.GetComponent<PackedSprite>(),0.3f,tp);
			HOTween.showPathGizmos = true;
		}
		
		/// <summary>
		/// Runs at the end of a hit flight: it stops the ball's tweens and hides it until
		/// resetBallAni or resetOther.
		/// </summary>
		private void reMoveBallAni(TweenEvent data)
		{
			GameObject GO = (GameObject)((object[])data.parms)[0];
			HOTween.Kill(GO.transform);
			GO.GetComponent<MeshRenderer>().enabled = false;
		}
		
		/// <summary>
		/// Called when the return tween in playThrow ends; it hides the ball in the hand as the
		/// flying ball takes over.
		/// </summary>
		private void setActive()
		{
			transBall.gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
		
		private void isAniComplete()
		{
			isAni = false;
			transThrow.localScale = new Vector3(1,1,1);
		}
		
		/// <summary>
		/// Parks the hand below the screen, shows the held ball again and clears the flags.
		/// Clearing isAni here is what re-enables taps in aniComplete.
		/// </summary>
		public void reset()
		{
			HOTween.Kill(transThrow);
			transThrow.localPosition = new Vector3(30,-600,0);
			transBall.localPosition = new Vector3(-120,62,2);
			transBall.gameObject.GetComponent<MeshRenderer>().enabled = true;
			startTransBallPos = Vector3.zero;
			isAni = false;
			isSuccess = false;
			m_index = -1;
		}
		
	}//Throw
	
	/// <summary>
	/// Holds the five beer sprites and plays their drop or shake animations.
	/// </summary>
	private class Beer
	{
		public GameObject GO;
		private Transform[] transBr = new Transform[5];
		private PackedSprite[] psBr = new PackedSprite[5];
		/// <summary>
		/// The shaken beer's position before the shake. Only one value is kept, so it is correct
		/// for one shake at a time.
		/// </summary>
		private Vector3 orgTmp = Vector3.zero;
		public Beer()
		{
		}
		public void create(GameObject _go)
		{
			GO = _go;
			for(int i=0; i<5; i++)
			{
				transBr[i] = GO.transform.Find("Beer"+i).GetComponent<Transform>();
				psBr[i] = GO.transform.Find("Beer"+i).GetComponent<PackedSprite>();
			}
			reset();
		}
		
		public void playDropAnim(int index)
		{
			int _i = index;
			psBr[_i].PlayAnim("drop");
		}
		
		/// <summary>
		/// Nudges the beer 5 units right, then shakes it to 5 left and back three times while the
		/// shake frames play; resetBeerPos then restores it.
		/// </summary>
		public void playShakeAnim(int index)
		{
			int _i = index;
			orgTmp = transBr[_i].transform.localPosition;
			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
			tp.Prop("localPosition",new Vector3(orgTmp.x+5,orgTmp.y,orgTmp.z));
			tp2.Prop("localPosition",new Vector3(orgTmp.x-5,orgTmp.y,orgTmp.z));
			tp2.Loops(3,LoopType.YoyoInverse);
			tp2.OnComplete(resetBeerPos,_i);
			HOTween.To(transBr[_i],0.10f,tp);
			HOTween.To(transBr[_i],0.10f,tp2);
			psBr[_i].PlayAnim("shake");
		}
		
		private void resetBeerPos(TweenEvent data)
		{
			int _i = (int)((object[])data.parms)[0];
			transBr[_i].transform.localPosition = orgTmp;
			psBr[_i].StopAnim();
		}
		
		/// <summary>
		/// Stops the animation on all five beers.
		/// </summary>
		public void reset()
		{
			for(int i=0; i<5;i++)
			{
				psBr[i].StopAnim();
			}
		}
	}//Beer
	
	/// <summary>
	/// Holds the six round-counter balls and slides their container as rounds pass.
	/// </summary>
	private class ScoreBallAni
	{
		public GameObject GO;
		private Transform[] transBall = new Transform[6];
		private PackedSprite[] psBall = new PackedSprite[6];
		private Vector3 orgPos = Vector3.zero;

		public ScoreBallAni(){}
		
		public void create(GameObject _go)
		{
			GO = _go;
			for(int i=0; i<6; i++)
			{
				transBall[i] = GO.transform.Find("ScoreBall"+i).GetComponent<Transform>();
				psBall[i] = GO.transform.Find("ScoreBall"+i).GetComponent<PackedSprite>();
			}
			orgPos = GO.transform.localPosition;
		}
		
		public void showBallAni(int gameCon)
		{
			int _i = gameCon;
			// Fades ball gameCon out and moves the container 70 units per round from its origin;
			// round 2, for example, shifts it 210 right.
			float _nowX = 70f * (gameCon+1);
			
			Vector3 _nowPos = new Vector3(orgPos.x+_nowX, orgPos.y, orgPos.z);

			TweenParms tp = new TweenParms();
			TweenParms tp2 = new TweenParms();
			tp.Prop("Color",new Color(1,1,1,0));
			tp2.Prop("localPosition",_nowPos);
			
			HOTween.To(psBall[_i],0.5f,tp);
			HOTween.To(GO.transform, 0.6f, tp2);
		}
		
		/// <summary>
		/// Shows all six balls again and moves the container back to its cached position.
		/// </summary>
		public void reset()
		{
			for(int i=0; i<6;i++)
			{
				psBall[i].Color = new Color(1,1,1,1);
			}
			GO.transform.localPosition = orgPos;
		}
	}//ScoreBallAni
	
	/// <summary>
	/// Gives access to the two anchors that the score displays are parented to.
	/// </summary>
	private class ScoreBoard
	{
		private GameObject _Gobj;
		private GameObject _anchorJumpScore;
		private GameObject _anchorTotalScore;
		
        public GameObject anchorJumpScore
		{
			get{return _anchorJumpScore;}
		}
		
		public GameObject anchorTotalScore
		{
			get{return _anchorTotalScore;}
		}
		
		public ScoreBoard(){}
		
		public void Create(GameObject scoreboard)
		{
			_Gobj = scoreboard;
			_anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
			_anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;			
			Reset ();
		}
		
		public void Reset()
		{

		}

	}//ScoreBoard
	
	//===============Class===============//

	public void InitWine()
	{
		// Refills the glass by restoring the wine's cached position and full scale.
		_wine.transform.localPosition = _wineOrgPos;
		_wine.transform.localScale = Vector3.one;
	}
	public void DrinkWine()
	{
		// Over 1 second, lowers the wine 205.27 units below its cached position and shrinks it to
		// 0.8, as if it were being drunk.
		HOTween.To(_wine.transform, 1f, 
			new TweenParms()
			.Prop("localPosition", _wineOrgPos+new Vector3 (0f, -205.27226f, 0f))
			.Ease(EaseType.Linear)
			);
		HOTween.To(_wine.transform, 1f, 
			new TweenParms()
			.Prop("localScale", new Vector3 (0.8f, 0.8f, 1f))
			.Ease(EaseType.Linear)
			);
	}

}

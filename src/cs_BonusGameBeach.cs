/*
 * Runs a three-round beach ball bonus game: the player taps one of three shoot points, and an
 * animated scene shows the ball being caught or missed. Init builds the reward object, caches the
 * scene's child objects and resets them. Play then starts a chain of HOTween OnComplete callbacks:
 * the round banner, the pulsing shoot points, a wait for a tap in TouchAction, then the thrower,
 * the ball animation and one of three catcher routes. Whether a round succeeds comes from the
 * reward object, not from which point was tapped. Each route ends in actor_girl_L_End, which
 * resets the per-round objects and repeats until three rounds have played; End then reports the
 * result and Close tears the game down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// This subclass of cs_BonusGameBase overrides Create, Init, Play, TouchAction, UnityAnimCompleted,
/// End, Close, Reset and SetAutoEndScore, and defines no Update. Everything else runs through tween
/// callbacks and coroutines.
/// </summary>
public class cs_BonusGameBeach : cs_BonusGameBase
{
	/// <summary>
	/// A new one is created in each Init and set to null in Close. It supplies each round's
	/// success, the round scores and the totals sent to the server.
	/// </summary>
	private cs_BonusRewardBeach _bonusRewardSummerBeach;
	private GameObject music;
	/// <summary>
	/// Parent of three success and three failure markers. ShowRoundScore turns on one per round,
	/// and only ResetObj_EndGame turns them off, so they build up across the three rounds.
	/// </summary>
	private GameObject Right_Top_balls;
	private GameObject Hint_Succ_1;
	private GameObject Hint_Succ_2;
	private GameObject Hint_Succ_3;
	private GameObject Hint_Fail_1;
	private GameObject Hint_Fail_2;
	private GameObject Hint_Fail_3;

	private GameObject Round_Hint;
	private GameObject Round_Hint_1;
	private GameObject Round_Hint_2;
	private GameObject Round_Hint_3;
	/// <summary>
	/// Resting position of the round banner, read in initObj right after the banner is set to a
	/// fixed position. ShowRoundHint and ResetObj put the banner back here after its slide-out
	/// moves it 1000 units left.
	/// </summary>
	private float default_Round_Hint_x;
	private float default_Round_Hint_y;
	private float default_Round_Hint_z;

	private GameObject Choose_hint;
	private GameObject Shoot_Point_1;
	private GameObject Shoot_Point_2;
	private GameObject Shoot_Point_3;

	private GameObject Flying_Ball;
	/// <summary>
	/// Start position of the ball, restored by ResetObj between rounds.
	/// </summary>
	private float default_Flying_Ball_x;
	private float default_Flying_Ball_y;
	private float default_Flying_Ball_z;

	private GameObject Ball_Smoke_1;
	private GameObject Ball_Smoke_2;
	/// <summary>
	/// Both ball smoke puffs share the rest position read from Ball_Smoke_1, and they spread apart
	/// from it in opposite directions.
	/// </summary>
	private float default_Ball_Smoke_x;
	private float default_Ball_Smoke_y;
	private float default_Ball_Smoke_z;
	private PackedSprite _packedSprite_Ball_Smoke_1;
	private PackedSprite _packedSprite_Ball_Smoke_2;

	private GameObject actor_girl_L;
	private PackedSprite _packedSprite_girl_L;
	// 傳球女生的初始座標位置
	private float default_act_girl_L_x;
	private float default_act_girl_L_y;
	private float default_act_girl_L_z;

	private GameObject Surprise_Mark;
	private PackedSprite _packedSprite_Surprise_Mark;

	private GameObject CatchBall_Light;
	private PackedSprite _packedSprite_CatchBall_Light;
	/// <summary>
	/// True while CatchBall_Light sits 50 units below its rest height after a route 2 or route 3
	/// catch. ResetObj uses it to raise the light exactly once, so repeated rounds do not push the
	/// light ever lower.
	/// </summary>
	private bool _bCatchBallLightLowered = false;

	private GameObject Fail_Face;
	private PackedSprite _packedSprite_Fail_Face;

	private GameObject Jump_Smoke_1;
	private GameObject Jump_Smoke_2;
	/// <summary>
	/// Shared rest position for both jump smoke puffs, read from Jump_Smoke_1. The landing tweens
	/// push the puffs 50 units apart from here.
	/// </summary>
	private float default_Jump_Smoke_x;
	private float default_Jump_Smoke_y;
	private float default_Jump_Smoke_z;
	private PackedSprite _packedSprite_Jump_Smoke_1;
	private PackedSprite _packedSprite_Jump_Smoke_2;

	private GameObject actor_girl_R;
	private PackedSprite _packedSprite_girl_R;
	/// <summary>
	/// Start position of the thrower, read from the scene in initObj and written back by ResetObj.
	/// </summary>
	private float default_act_girl_R_x;
	private float default_act_girl_R_y;
	private float default_act_girl_R_z;

	private GameObject StartBall_Light;
	private PackedSprite _packedSprite_StartBall_Light;

	private GameObject Left_Top_Score;
	private GameObject PopScore;
	private GameObject FinalScore;

	/// <summary>
	/// Running sum of the floored round scores, shown in FinalScore and zeroed by initObj.
	/// </summary>
	private int nFinalScoreTotal = 0;

	/// <summary>
	/// Tapped shoot point, 1 to 3, set by StartBall; it selects which catcher route
	/// actor_girl_L_Action starts.
	/// </summary>
	private int _PlayerChooseShoot;
	/// <summary>
	/// Ball animation index, 1 to 6, derived in StartBall. Even values are catches and odd values
	/// are misses, and UnityAnimCompleted branches on that parity.
	/// </summary>
	private int _FlyingBallPath = 0;
	/// <summary>
	/// Outcome of the current round. StartBall fetches it once, and every later step of the round
	/// reads it, including ShowRoundScore.
	/// </summary>
	private bool _bCatchBallThisRound;

	/// <summary>
	/// Zero-based round index, 0 to 2 during play; only actor_girl_L_End advances it.
	/// </summary>
	private int _CurrentRound = 0;
	
	public override void Create()
	{
		// HOTween is initialised here, before any tween in this class starts.
		_isStart = false;

		HOTween.Init(true, true, true);
		HideScore(_score, 10);
		_isCreate = true;
	}
	
	public override void Init(int gameLevel,
	                          int gamePlay,
	                          int[] rewardParams,
	                          int maxContainerNum)
	{
		// Init works even when Create was not called first; _isCreate keeps this setup from
		// running twice.
		if (!_isCreate)
			Create();

		Debug.Log("Play : " + gamePlay);
		// Replaces any reward object left from a previous game before the base class is
		// initialised.
		_bonusRewardSummerBeach = new cs_BonusRewardBeach(gameLevel, gamePlay, rewardParams, maxContainerNum);

		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

		// initObj looks up children of _foreground and captures their default positions, and the
		// two reset methods then put every per-round and per-game object in its starting state.
		// The order matters because ResetObj writes back the defaults that initObj has just
		// captured.
		initObj();
		ResetObj();
		ResetObj_EndGame();
	}

	private void initObj()
	{
		// Zeroing the round and the total here means Reset, which calls initObj, starts the next
		// game from round 0 with no carried score.
		_CurrentRound = 0;
		nFinalScoreTotal = 0;

		Right_Top_balls = _foreground.transform.Find("Right_Top_balls").gameObject;
		Hint_Succ_1 = Right_Top_balls.transform.Find("Hint_Succ_1").gameObject;
		Hint_Succ_2 = Right_Top_balls.transform.Find("Hint_Succ_2").gameObject;
		Hint_Succ_3 = Right_Top_balls.transform.Find("Hint_Succ_3").gameObject;
		Hint_Fail_1 = Right_Top_balls.transform.Find("Hint_Fail_1").gameObject;
		Hint_Fail_2 = Right_Top_balls.transform.Find("Hint_Fail_2").gameObject;
		Hint_Fail_3 = Right_Top_balls.transform.Find("Hint_Fail_3").gameObject;

		Round_Hint = _foreground.transform.Find("Round_Hint").gameObject;
		// Round_Hint and actor_girl_L are forced to fixed positions before their defaults are
		// read, so their rest positions do not depend on where a previous game left them. The
		// other objects' defaults are read from wherever they currently sit.
		Round_Hint.transform.localPosition = new Vector3(-81.58371f, 170.864f, 0.0003030646f);
		default_Round_Hint_x = Round_Hint.transform.localPosition.x;
		default_Round_Hint_y = Round_Hint.transform.localPosition.y;
		default_Round_Hint_z = Round_Hint.transform.localPosition.z;
		Round_Hint_1 = Round_Hint.transform.Find("One").gameObject;
		Round_Hint_2 = Round_Hint.transform.Find("Two").gameObject;
		Round_Hint_3 = Round_Hint.transform.Find("Three").gameObject;

		Shoot_Point_1 = _foreground.transform.Find("Shoot_Point_1").gameObject;
		Shoot_Point_2 = _foreground.transform.Find("Shoot_Point_2").gameObject;
		Shoot_Point_3 = _foreground.transform.Find("Shoot_Point_3").gameObject;
		Choose_hint = _foreground.transform.Find("Choose_hint").gameObject;

		Flying_Ball = _foreground.transform.Find("Flying_Ball").gameObject;
		default_Flying_Ball_x = Flying_Ball.transform.localPosition.x;
		default_Flying_Ball_y = Flying_Ball.transform.localPosition.y;
		default_Flying_Ball_z = Flying_Ball.transform.localPosition.z;
		// smoke
		Ball_Smoke_1 = Flying_Ball.transform.Find("Ball_Smoke_1").gameObject;
		Ball_Smoke_2 = Flying_Ball.transform.Find("Ball_Smoke_2").gameObject;
		default_Ball_Smoke_x = Ball_Smoke_1.transform.localPosition.x;
		default_Ball_Smoke_y = Ball_Smoke_1.transform.localPosition.y;
		default_Ball_Smoke_z = Ball_Smoke_1.transform.localPosition.z;
		_packedSprite_Ball_Smoke_1 = Ball_Smoke_1.GetComponent<PackedSprite>();
		_packedSprite_Ball_Smoke_2 = Ball_Smoke_2.GetComponent<PackedSprite>();

		actor_girl_L = _foreground.transform.Find("Actor_Girl_L").gameObject;
		actor_girl_L.transform.localPosition = new Vector3( -479.0788f, -141.3776f, -1);
		_packedSprite_girl_L = actor_girl_L.GetComponent<PackedSprite>();
		default_act_girl_L_x = actor_girl_L.transform.localPosition.x;
		default_act_girl_L_y = actor_girl_L.transform.localPosition.y;
		default_act_girl_L_z = actor_girl_L.transform.localPosition.z;
		// smoke
		Jump_Smoke_1 = actor_girl_L.transform.Find("Jump_Smoke_1").gameObject;
		Jump_Smoke_2 = actor_girl_L.transform.Find("Jump_Smoke_2").gameObject;
		_packedSprite_Jump_Smoke_1 = Jump_Smoke_1.GetComponent<PackedSprite>();
		_packedSprite_Jump_Smoke_2 = Jump_Smoke_2.GetComponent<PackedSprite>();
		default_Jump_Smoke_x = Jump_Smoke_1.transform.localPosition.x;
		default_Jump_Smoke_y = Jump_Smoke_1.transform.localPosition.y;
		default_Jump_Smoke_z = Jump_Smoke_1.transform.localPosition.z;

		Surprise_Mark = actor_girl_L.transform.Find("Surprise_Mark").gameObject;
		_packedSprite_Surprise_Mark = Surprise_Mark.GetComponent<PackedSprite>();

		CatchBall_Light = actor_girl_L.transform.Find("CatchBall_Light").gameObject;
		_packedSprite_CatchBall_Light = CatchBall_Light.GetComponent<PackedSprite>();

		Fail_Face = actor_girl_L.transform.Find("Fail_Face").gameObject;
		_packedSprite_Fail_Face = Fail_Face.GetComponent<PackedSprite>();
		
		actor_girl_R = _foreground.transform.Find("Actor_Girl_R").gameObject;
		StartBall_Light = actor_girl_R.transform.Find("StartBall_Light").gameObject;
		_packedSprite_StartBall_Light = StartBall_Light.GetComponent<PackedSprite>();
		_packedSprite_girl_R = actor_girl_R.GetComponent<PackedSprite>();
		default_act_girl_R_x = actor_girl_R.transform.localPosition.x;
		default_act_girl_R_y = actor_girl_R.transform.localPosition.y;
		default_act_girl_R_z = actor_girl_R.transform.localPosition.z;

		Left_Top_Score = _foreground.transform.Find("Left_Top_Score").gameObject;
		// FinalScore is a copy of the _score template, parented under _foreground and placed 150
		// units right of Left_Top_Score and one unit lower in z. It starts by showing 0.
		FinalScore = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		FinalScore.transform.parent = _foreground.transform;
		ShowScore(FinalScore, 0);
		FinalScore.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		FinalScore.transform.localPosition = new Vector3(Left_Top_Score.transform.localPosition.x + 150, Left_Top_Score.transform.localPosition.y, Left_Top_Score.transform.localPosition.z - 1);
	}

	private void ResetObj()
	{
		// Restores every per-round object. Positions go back to the captured defaults, both girls
		// return to animation 0, and hints, points, the ball and the effects are hidden. Faded
		// sprites go back to alpha 1 with their RGB kept, because each round's tweens fade them to
		// alpha 0.
		Round_Hint.transform.localPosition = new Vector3(default_Round_Hint_x, default_Round_Hint_y, default_Round_Hint_z);

		Flying_Ball.transform.localPosition = new Vector3(default_Flying_Ball_x, default_Flying_Ball_y, default_Flying_Ball_z);

		actor_girl_L.transform.localPosition = new Vector3(default_act_girl_L_x, default_act_girl_L_y, default_act_girl_L_z);
		actor_girl_R.transform.localPosition = new Vector3(default_act_girl_R_x, default_act_girl_R_y, default_act_girl_R_z);

		Jump_Smoke_1.transform.localPosition = new Vector3(default_Jump_Smoke_x, default_Jump_Smoke_y, default_Jump_Smoke_z);
		Jump_Smoke_2.transform.localPosition = new Vector3(default_Jump_Smoke_x, default_Jump_Smoke_y, default_Jump_Smoke_z);

		Ball_Smoke_1.transform.localPosition = new Vector3(default_Ball_Smoke_x, default_Ball_Smoke_y, default_Ball_Smoke_z);
		Ball_Smoke_2.transform.localPosition = new Vector3(default_Ball_Smoke_x, default_Ball_Smoke_y, default_Ball_Smoke_z);

		_packedSprite_girl_R.PlayAnim(0);
		_packedSprite_girl_L.PlayAnim(0);

		Round_Hint.SetActive(false);
		Shoot_Point_1.SetActive(false);
		Shoot_Point_2.SetActive(false);
		Shoot_Point_3.SetActive(false);
		Choose_hint.SetActive(false);

		Flying_Ball.SetActive(false);

		Jump_Smoke_1.SetActive(false);
		Jump_Smoke_2.SetActive(false);
		_packedSprite_Jump_Smoke_1.color = new Color(_packedSprite_Jump_Smoke_1.color.r, _packedSprite_Jump_Smoke_1.color.g, _packedSprite_Jump_Smoke_1.color.b, 1);
		_packedSprite_Jump_Smoke_2.color = new Color(_packedSprite_Jump_Smoke_2.color.r, _packedSprite_Jump_Smoke_2.color.g, _packedSprite_Jump_Smoke_2.color.b, 1);

		Ball_Smoke_1.SetActive(false);
		Ball_Smoke_2.SetActive(false);
		_packedSprite_Ball_Smoke_1.color = new Color(_packedSprite_Ball_Smoke_1.color.r, _packedSprite_Ball_Smoke_1.color.g, _packedSprite_Ball_Smoke_1.color.b, 1);
		_packedSprite_Ball_Smoke_2.color = new Color(_packedSprite_Ball_Smoke_2.color.r, _packedSprite_Ball_Smoke_2.color.g, _packedSprite_Ball_Smoke_2.color.b, 1);

		Surprise_Mark.SetActive(false);
		_packedSprite_Surprise_Mark.color = new Color(_packedSprite_Surprise_Mark.color.r, _packedSprite_Surprise_Mark.color.g, _packedSprite_Surprise_Mark.color.b, 1);
		CatchBall_Light.SetActive(false);
		// Undoes the 50-unit drop from routes 2 and 3 only when it happened; route 1 rounds leave
		// the light where it is.
		if (_bCatchBallLightLowered)
		{
			CatchBall_Light.transform.localPosition = new Vector3(CatchBall_Light.transform.localPosition.x, CatchBall_Light.transform.localPosition.y + 50, CatchBall_Light.transform.localPosition.z);
			_bCatchBallLightLowered = false;
		}
		_packedSprite_CatchBall_Light.color = new Color(_packedSprite_CatchBall_Light.color.r, _packedSprite_CatchBall_Light.color.g, _packedSprite_CatchBall_Light.color.b, 1);
		Fail_Face.SetActive(false);

		StartBall_Light.SetActive(false);
		_packedSprite_StartBall_Light.color = new Color(_packedSprite_StartBall_Light.color.r, _packedSprite_StartBall_Light.color.g, _packedSprite_StartBall_Light.color.b, 1);
	}

	private void ResetObj_EndGame()
	{
		// Clears the per-round result balls. It is called at game start and in Reset, not between
		// rounds.
		Hint_Fail_1.SetActive(false);
		Hint_Fail_2.SetActive(false);
		Hint_Fail_3.SetActive(false);
		Hint_Succ_1.SetActive(false);
		Hint_Succ_2.SetActive(false);
		Hint_Succ_3.SetActive(false);
	}

	public override void Play()
	{
		// Play only opens round 0. Every later step is chained through tween callbacks, touch
		// input and animation completion.
		_isStart = true;
		ShowRoundHint(0);
	}

	/// <summary>
	/// Shows the banner digit for Round, 0 to 2; any other value leaves the digits as they were.
	/// The banner snaps to its rest position at scale 5 and shrinks to scale 1 over 0.3 s. The
	/// position property targets the spot it already holds, so only the scale visibly changes.
	/// </summary>
	private void ShowRoundHint(int Round)
	{
		TweenParms _tweenParms1 = new TweenParms();


		Round_Hint.SetActive(true);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 5), false);

		if (Round == 0)
		{
			Round_Hint_1.SetActive(true);
			Round_Hint_2.SetActive(false);
			Round_Hint_3.SetActive(false);
		}
		else if (Round == 1)
		{
			Round_Hint_1.SetActive(false);
			Round_Hint_2.SetActive(true);
			Round_Hint_3.SetActive(false);
		}
		else if (Round == 2)
		{
			Round_Hint_1.SetActive(false);
			Round_Hint_2.SetActive(false);
			Round_Hint_3.SetActive(true);
		}

		Round_Hint.transform.localPosition = new Vector3(default_Round_Hint_x, default_Round_Hint_y, default_Round_Hint_z);
		Round_Hint.transform.localScale = new Vector3(5, 5, 5);
		
		_tweenParms1 = _tweenParms1.Prop("localPosition", new Vector3(default_Round_Hint_x, default_Round_Hint_y, default_Round_Hint_z));
		_tweenParms1 = _tweenParms1.Prop("localScale", new Vector3(1, 1, 1));
		HOTween.To(Round_Hint.transform, 0.3f, _tweenParms1.OnComplete(ShowRoundHintPhase_Wait));
	}

	/// <summary>
	/// Tweens the banner to the position it already holds, so the tween only serves as a 0.5 s hold
	/// before the slide-out.
	/// </summary>
	private void ShowRoundHintPhase_Wait()
	{
		TweenParms _tweenParms1 = new TweenParms();

		_tweenParms1 = _tweenParms1.Prop("localPosition", new Vector3(default_Round_Hint_x, default_Round_Hint_y, default_Round_Hint_z));
		HOTween.To(Round_Hint.transform, 0.5f, _tweenParms1.OnComplete(ShowRoundHint_Phase_RunOut));
	}

	private void ShowRoundHint_Phase_RunOut()
	{
		// Slides the banner 1000 units left of its current x over 0.3 s, then reveals the shoot
		// points. For example, from rest x -81.58 it ends near -1081.58.
		HOTween.To(Round_Hint.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(Round_Hint.transform.localPosition.x - 1000, Round_Hint.transform.localPosition.y, Round_Hint.transform.localPosition.z)).OnComplete(ShowShootHint));
	}

	/// <summary>
	/// Shows the three tappable shoot points and their prompt and starts the pulsing loop; play now
	/// waits for TouchAction.
	/// </summary>
	private void ShowShootHint()
	{
		Shoot_Point_1.SetActive(true);
		Shoot_Point_2.SetActive(true);
		Shoot_Point_3.SetActive(true);
		Choose_hint.SetActive(true);
		
		ShowShootPoint();
	}
	
	/// <summary>
	/// ShowShootPoint and ShowShootPoint_2 call each other on completion. The points pulse between
	/// scale 1.2 and 1 and turn a further 160 degrees in each 0.8 s leg until Reset kills their
	/// tweens. The angle is computed from Shoot_Point_1 alone and applied to all three points.
	/// </summary>
	private void ShowShootPoint()
	{
		TweenParms _tweenParms1 = new TweenParms();

		_tweenParms1 = _tweenParms1.Prop("localEulerAngles", new Vector3(0, 0, Shoot_Point_1.transform.localEulerAngles.z - 160));
		_tweenParms1 = _tweenParms1.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f));
		
		HOTween.To(Shoot_Point_1.transform, 0.8f, _tweenParms1);
		HOTween.To(Shoot_Point_2.transform, 0.8f, _tweenParms1);
		// The callback is attached in the third call, so the next leg starts when Shoot_Point_3's
		// tween ends.
		HOTween.To(Shoot_Point_3.transform, 0.8f, _tweenParms1.OnComplete(ShowShootPoint_2));
	}
	
	private void ShowShootPoint_2()
	{
		TweenParms _tweenParms1 = new TweenParms();

		_tweenParms1 = _tweenParms1.Prop("localEulerAngles", new Vector3(0, 0, Shoot_Point_1.transform.localEulerAngles.z - 160));
		_tweenParms1 = _tweenParms1.Prop("localScale", new Vector3(1, 1, 1));
		
		HOTween.To(Shoot_Point_1.transform, 0.8f, _tweenParms1);
		HOTween.To(Shoot_Point_2.transform, 0.8f, _tweenParms1);
		HOTween.To(Shoot_Point_3.transform, 0.8f, _tweenParms1.OnComplete(ShowShootPoint));
	}

	/// <summary>
	/// Only a press ("Down") on an object named Shoot_Point_1, Shoot_Point_2 or Shoot_Point_3
	/// starts a throw; drags, releases and presses elsewhere do nothing.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		switch (Param._mouseMode)
		{
			case "Drag":
				break;
			case "Down":
				if (Param._gameObject.name == "Shoot_Point_1")
				{
					StartBall(1);
				}
				else if (Param._gameObject.name == "Shoot_Point_2")
				{
					StartBall(2);
				}
				else if (Param._gameObject.name == "Shoot_Point_3")
				{
					StartBall(3);
				}
                break;
			case "Up":
				break;
		}
	}

	/// <summary>
	/// Hides the points, records the choice and asks the reward object whether this round succeeds,
	/// then starts the catcher and thrower sequences.
	/// </summary>
	private void StartBall(int nType)
	{
		print("StartBall:" + nType);
		Shoot_Point_1.SetActive(false);
		Shoot_Point_2.SetActive(false);
		Shoot_Point_3.SetActive(false);
		Choose_hint.SetActive(false);

		_PlayerChooseShoot = nType;
		_bCatchBallThisRound = _bonusRewardSummerBeach.IsSuccess(_CurrentRound);

		// Choice n maps to ball path 2n on a catch and 2n-1 on a miss. For example, tapping point
		// 2 gives path 4 if caught and path 3 if missed. A choice outside 1 to 3 leaves the
		// previous path in place.
		if (_bCatchBallThisRound)
		{
			if (_PlayerChooseShoot == 1)
				_FlyingBallPath = 2;
			else if (_PlayerChooseShoot == 2)
				_FlyingBallPath = 4;
			else if (_PlayerChooseShoot == 3)
				_FlyingBallPath = 6;
		}
		else
		{
			if (_PlayerChooseShoot == 1)
				_FlyingBallPath = 1;
			else if (_PlayerChooseShoot == 2)
				_FlyingBallPath = 3;
			else if (_PlayerChooseShoot == 3)
				_FlyingBallPath = 5;
		}

		// The catcher route and the thrower run as two independent tween chains started in the
		// same call; only their fixed durations line them up.
		actor_girl_L_Action();
		actor_girl_R_Step1();
	}
	
	/// <summary>
	/// The thrower plays animation 1 and holds for 1.1 s, using a position tween to her current
	/// spot, before the ball launches. Effect sound 1 is queued for 1 s.
	/// </summary>
	private void actor_girl_R_Step1()
	{
		_packedSprite_girl_R.PlayAnim(1);

		HOTween.To(actor_girl_R.transform, 1.1f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_R.transform.localPosition.x, actor_girl_R.transform.localPosition.y, actor_girl_R.transform.localPosition.z)).OnComplete(actor_girl_R_Step2));
		StartCoroutine(WaitAndPlayMusic(1f, 1));
	}
	private void actor_girl_R_Step2()
	{
		// The ball appears and the launch flash fades out over 0.5 s while the Animation clip for
		// the chosen path plays. UnityAnimCompleted handles Flying_Ball after the clip.
		Flying_Ball.SetActive(true);
		StartBall_Light.SetActive(true);
		HOTween.To(_packedSprite_StartBall_Light, 0.5f, "Color",  new Color(_packedSprite_StartBall_Light.color.r, _packedSprite_StartBall_Light.color.g, _packedSprite_StartBall_Light.color.b, 0));
		if (_FlyingBallPath == 1)
			Flying_Ball.GetComponent<Animation>().Play("SummerBeachPath_1");
		else if (_FlyingBallPath == 2)
			Flying_Ball.GetComponent<Animation>().Play("SummerBeachPath_2");
		else if (_FlyingBallPath == 3)
			Flying_Ball.GetComponent<Animation>().Play("SummerBeachPath_3");
		else if (_FlyingBallPath == 4)
			Flying_Ball.GetComponent<Animation>().Play("SummerBeachPath_4");
		else if (_FlyingBallPath == 5)
			Flying_Ball.GetComponent<Animation>().Play("SummerBeachPath_5");
		else if (_FlyingBallPath == 6)
			Flying_Ball.GetComponent<Animation>().Play("SummerBeachPath_6");
	}

	/// <summary>
	/// Every route starts with the same 120-unit step right over 0.6 s, then branches to the route
	/// for the tapped point.
	/// </summary>
	private void actor_girl_L_Action()
	{
		_packedSprite_girl_L.PlayAnim(1);

		if (_PlayerChooseShoot == 1)
			HOTween.To(actor_girl_L.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 120, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_1_1));
		else if (_PlayerChooseShoot == 2)
			HOTween.To(actor_girl_L.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 120, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_2_1));
		else if (_PlayerChooseShoot == 3)
			HOTween.To(actor_girl_L.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 120, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_3_1));

	}

	/// <summary>
	/// Route 1: after the shared step the catcher moves 40 units more and jumps 100 right and 130
	/// up in 0.4 s. She comes down another 100 right in 0.3 s and lands with smoke, 360 units right
	/// of her start (120+40+100+100). Sound 2 or 3 is queued for 0.6 s depending on the outcome,
	/// and a miss also shows Fail_Face animation 2.
	/// </summary>
	private void actor_girl_L_Choose_1_1()
	{
		_packedSprite_girl_L.PlayAnim(4);
		if (_bCatchBallThisRound)
			StartCoroutine(WaitAndPlayMusic(0.6f, 2));
		else
		{
			StartCoroutine(WaitAndPlayMusic(0.6f, 3));
			Fail_Face.SetActive(true);
			_packedSprite_Fail_Face.PlayAnim(2);
		}

		HOTween.To(actor_girl_L.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 40, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_1_2));
	}

	private void actor_girl_L_Choose_1_2()
	{
		HOTween.To(actor_girl_L.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 100, actor_girl_L.transform.localPosition.y + 130, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_1_3));
	}

	private void actor_girl_L_Choose_1_3()
	{
		// At the top of the jump, a catch fades the catch flash over 0.3 s and switches the
		// thrower to animation 3; a miss fades the surprise mark over 0.2 s instead.
		if (_bCatchBallThisRound)
		{
			CatchBall_Light.SetActive(true);
			HOTween.To(_packedSprite_CatchBall_Light, 0.3f, "Color", new Color(_packedSprite_CatchBall_Light.color.r, _packedSprite_CatchBall_Light.color.g, _packedSprite_CatchBall_Light.color.b, 0));
			_packedSprite_girl_R.PlayAnim(3);
		}
		else
		{
			Surprise_Mark.SetActive(true);
			HOTween.To(_packedSprite_Surprise_Mark, 0.2f, "Color", new Color(_packedSprite_Surprise_Mark.color.r, _packedSprite_Surprise_Mark.color.g, _packedSprite_Surprise_Mark.color.b, 0));
		}
		HOTween.To(actor_girl_L.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 100, actor_girl_L.transform.localPosition.y - 130, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_1_4));
	}

	/// <summary>
	/// On landing, both jump puffs start at half scale and grow to (1.5, 1, 1.2) while moving 50
	/// units apart and fading to alpha 0 in 0.3 s. The round score appears at this landing moment.
	/// </summary>
	private void actor_girl_L_Choose_1_4()
	{
		TweenParms _tweenParms1 = new TweenParms();
		TweenParms _tweenParms2 = new TweenParms();

		Jump_Smoke_1.SetActive(true);
		Jump_Smoke_2.SetActive(true);

		Jump_Smoke_1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Jump_Smoke_2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		_tweenParms1 = _tweenParms1.Prop("localScale", new Vector3(1.5f, 1, 1.2f));
		_tweenParms1 = _tweenParms1.Prop("localPosition", new Vector3(Jump_Smoke_1.transform.localPosition.x - 50, Jump_Smoke_1.transform.localPosition.y, Jump_Smoke_1.transform.localPosition.z));
		_tweenParms2 = _tweenParms2.Prop("localScale", new Vector3(1.5f, 1, 1.2f));
		_tweenParms2 = _tweenParms2.Prop("localPosition", new Vector3(Jump_Smoke_2.transform.localPosition.x + 50, Jump_Smoke_2.transform.localPosition.y, Jump_Smoke_2.transform.localPosition.z));

		HOTween.To(Jump_Smoke_1.transform, 0.3f, _tweenParms1);
		HOTween.To(Jump_Smoke_2.transform, 0.3f, _tweenParms2);
		HOTween.To(_packedSprite_Jump_Smoke_1, 0.3f, "Color", new Color(_packedSprite_Jump_Smoke_1.color.r, _packedSprite_Jump_Smoke_1.color.g, _packedSprite_Jump_Smoke_1.color.b, 0));
		HOTween.To(_packedSprite_Jump_Smoke_2, 0.3f, "Color", new Color(_packedSprite_Jump_Smoke_2.color.r, _packedSprite_Jump_Smoke_2.color.g, _packedSprite_Jump_Smoke_2.color.b, 0));

		if (_bCatchBallThisRound)
			_packedSprite_girl_L.PlayAnim(6);
		else
			_packedSprite_girl_L.PlayAnim(5);
		ShowRoundScore();
		
		// A 0.3 s hold before the final pose.
		HOTween.To(actor_girl_L.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_1_5));
	}

	private void actor_girl_L_Choose_1_5()
	{
		// Only a catch gets the extra animation 7. Both outcomes then hold for 2 s before the
		// round ends.
		if (_bCatchBallThisRound)
			_packedSprite_girl_L.PlayAnim(7);
		HOTween.To(actor_girl_L.transform, 2, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_End));
	}

	/// <summary>
	/// Route 2: the catcher steps 100 units back left in 0.8 s, so she ends 20 units right of her
	/// start after the shared 120-unit step, and she has no jump or landing smoke. Sound 2 or 3 is
	/// queued for 0.5 s, and a miss shows Fail_Face animation 1.
	/// </summary>
	private void actor_girl_L_Choose_2_1()
	{
		_packedSprite_girl_L.PlayAnim(1);
		HOTween.To(actor_girl_L.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x - 100, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_2_2));
	}

	private void actor_girl_L_Choose_2_2()
	{
		_packedSprite_girl_L.PlayAnim(3);
		if (_bCatchBallThisRound)
			StartCoroutine(WaitAndPlayMusic(0.5f, 2));
		else
		{
			StartCoroutine(WaitAndPlayMusic(0.5f, 3));
			Fail_Face.SetActive(true);
			_packedSprite_Fail_Face.PlayAnim(1);
		}
		// Tweening the scale to its current value acts as a 0.6 s wait.
		HOTween.To(actor_girl_L.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(actor_girl_L.transform.localScale.x, actor_girl_L.transform.localScale.y, actor_girl_L.transform.localScale.z)).OnComplete(actor_girl_L_Choose_2_3));
	}

	private void actor_girl_L_Choose_2_3()
	{
		if (_bCatchBallThisRound)
		{
			CatchBall_Light.SetActive(true);
			// The catch flash is moved down 50 units for this route. ResetObj raises it back
			// before the next round.
			CatchBall_Light.transform.localPosition = new Vector3(CatchBall_Light.transform.localPosition.x, CatchBall_Light.transform.localPosition.y - 50, CatchBall_Light.transform.localPosition.z);
			_bCatchBallLightLowered = true;
			HOTween.To(_packedSprite_CatchBall_Light, 0.3f, "Color", new Color(_packedSprite_CatchBall_Light.color.r, _packedSprite_CatchBall_Light.color.g, _packedSprite_CatchBall_Light.color.b, 0));
			HOTween.To(actor_girl_L.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_2_4));
			_packedSprite_girl_R.PlayAnim(3);
		}
		else
		{
			Surprise_Mark.SetActive(true);
			HOTween.To(_packedSprite_Surprise_Mark, 0.2f, "Color", new Color(_packedSprite_Surprise_Mark.color.r, _packedSprite_Surprise_Mark.color.g, _packedSprite_Surprise_Mark.color.b, 0));
			HOTween.To(actor_girl_L.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_2_4));
		}
	}

	private void actor_girl_L_Choose_2_4()
	{
		// Either outcome holds the end pose for 2 s. The score appears as that pose starts, not at
		// a landing.
		if (_bCatchBallThisRound)
		{
			_packedSprite_girl_L.PlayAnim(6);
			HOTween.To(actor_girl_L.transform, 2, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_End));
		}
		else
		{
			_packedSprite_girl_L.PlayAnim(5);
			HOTween.To(actor_girl_L.transform, 2, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_End));
		}
		ShowRoundScore();
	}


	/// <summary>
	/// Route 3: the catcher steps 100 units left and pauses 0.2 s. She then jumps 180 right and 30
	/// up in 0.4 s and drops 50 right and 30 down, ending 250 units right of her start at her
	/// original height (120-100+180+50). Sound 2 or 3 is queued for 0.3 s, and a miss shows
	/// Fail_Face animation 0.
	/// </summary>
	private void actor_girl_L_Choose_3_1()
	{
		_packedSprite_girl_L.PlayAnim(1);
		HOTween.To(actor_girl_L.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x - 100, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_3_2));
	}

	private void actor_girl_L_Choose_3_2()
	{
		_packedSprite_girl_L.PlayAnim(2);
		if (_bCatchBallThisRound)
			StartCoroutine(WaitAndPlayMusic(0.3f, 2));
		else
		{
			StartCoroutine(WaitAndPlayMusic(0.3f, 3));
			Fail_Face.SetActive(true);
			_packedSprite_Fail_Face.PlayAnim(0);
		}
		HOTween.To(actor_girl_L.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_3_3));
	}

	private void actor_girl_L_Choose_3_3()
	{
		// Two tweens run at once. The 0.3 s scale tween to the current scale is only a timer for
		// the mid-jump catch or surprise effect, and the 0.4 s jump leads on to the landing.
		HOTween.To(actor_girl_L.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(actor_girl_L.transform.localScale.x, actor_girl_L.transform.localScale.y, actor_girl_L.transform.localScale.z)).OnComplete(actor_girl_L_Choose_3_4_1));
		HOTween.To(actor_girl_L.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 180, actor_girl_L.transform.localPosition.y + 30, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_3_4_2));
	}

	/// <summary>
	/// Fires 0.1 s before the upward jump finishes (0.4 s minus 0.3 s).
	/// </summary>
	private void actor_girl_L_Choose_3_4_1()
	{
		if (_bCatchBallThisRound)
		{
			CatchBall_Light.SetActive(true);
			// The same 50-unit drop as route 2 applies, and ResetObj likewise undoes it
			// before the next round.
			CatchBall_Light.transform.localPosition = new Vector3(CatchBall_Light.transform.localPosition.x, CatchBall_Light.transform.localPosition.y - 50, CatchBall_Light.transform.localPosition.z);
			_bCatchBallLightLowered = true;
			HOTween.To(_packedSprite_CatchBall_Light, 0.3f, "Color", new Color(_packedSprite_CatchBall_Light.color.r, _packedSprite_CatchBall_Light.color.g, _packedSprite_CatchBall_Light.color.b, 0));
			_packedSprite_girl_R.PlayAnim(3);
		}
		else
		{
			Surprise_Mark.SetActive(true);
			HOTween.To(_packedSprite_Surprise_Mark, 0.2f, "Color", new Color(_packedSprite_Surprise_Mark.color.r, _packedSprite_Surprise_Mark.color.g, _packedSprite_Surprise_Mark.color.b, 0));
		}
	}

	/// <summary>
	/// The same landing puffs as route 1. They start at the top of the jump, so they play during
	/// the 0.4 s drop.
	/// </summary>
	private void actor_girl_L_Choose_3_4_2()
	{
		TweenParms _tweenParms1 = new TweenParms();
		TweenParms _tweenParms2 = new TweenParms();

		Jump_Smoke_1.SetActive(true);
		Jump_Smoke_2.SetActive(true);

		Jump_Smoke_1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Jump_Smoke_2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		_tweenParms1 = _tweenParms1.Prop("localScale", new Vector3(1.5f, 1, 1.2f));
		_tweenParms1 = _tweenParms1.Prop("localPosition", new Vector3(Jump_Smoke_1.transform.localPosition.x - 50, Jump_Smoke_1.transform.localPosition.y, Jump_Smoke_1.transform.localPosition.z));
		_tweenParms2 = _tweenParms2.Prop("localScale", new Vector3(1.5f, 1, 1.2f));
		_tweenParms2 = _tweenParms2.Prop("localPosition", new Vector3(Jump_Smoke_2.transform.localPosition.x + 50, Jump_Smoke_2.transform.localPosition.y, Jump_Smoke_2.transform.localPosition.z));

		HOTween.To(Jump_Smoke_1.transform, 0.3f, _tweenParms1);
		HOTween.To(Jump_Smoke_2.transform, 0.3f, _tweenParms2);
		HOTween.To(_packedSprite_Jump_Smoke_1, 0.3f, "Color", new Color(_packedSprite_Jump_Smoke_1.color.r, _packedSprite_Jump_Smoke_1.color.g, _packedSprite_Jump_Smoke_1.color.b, 0));
		HOTween.To(_packedSprite_Jump_Smoke_2, 0.3f, "Color", new Color(_packedSprite_Jump_Smoke_2.color.r, _packedSprite_Jump_Smoke_2.color.g, _packedSprite_Jump_Smoke_2.color.b, 0));

		HOTween.To(actor_girl_L.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x + 50, actor_girl_L.transform.localPosition.y - 30, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_Choose_3_5));
	}

	/// <summary>
	/// The score appears as the final pose starts, followed by the same 2 s hold as the other
	/// routes.
	/// </summary>
	private void actor_girl_L_Choose_3_5()
	{
		if (_bCatchBallThisRound)
		{
			_packedSprite_girl_L.PlayAnim(6);
			HOTween.To(actor_girl_L.transform, 2, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_End));
		}
		else
		{
			_packedSprite_girl_L.PlayAnim(5);
			HOTween.To(actor_girl_L.transform, 2, new TweenParms().Prop("localPosition", new Vector3(actor_girl_L.transform.localPosition.x, actor_girl_L.transform.localPosition.y, actor_girl_L.transform.localPosition.z)).OnComplete(actor_girl_L_End));
		}
		ShowRoundScore();
	}

	/// <summary>
	/// Called once per round, after the 2 s hold of any route. Rounds 0 and 1 lead to a reset and
	/// the next banner; once the index reaches 3 the game ends.
	/// </summary>
	private void actor_girl_L_End()
	{
		_CurrentRound++;

		if (_CurrentRound < 3)
		{//換回合
			ResetObj();
			ShowRoundHint(_CurrentRound);
		}
		else
		{//結束Game
			End();
		}
	}

	/// <summary>
	/// Spawns a new pop-up copy of _score above the catcher each round; Reset later destroys these
	/// copies by their "(Clone)" suffix. It runs before actor_girl_L_End increments _CurrentRound,
	/// so it reads the round just played.
	/// </summary>
	private void ShowRoundScore()
	{
		PopScore = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		PopScore.transform.parent = _foreground.transform;

		cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

		// The round score is floored before use, so 12.7 becomes 12. The same integer is added to
		// the reward object and to the displayed total.
		int score = Mathf.FloorToInt(_bonusRewardSummerBeach.GetRoundScore(_CurrentRound));
		if (_bCatchBallThisRound)
			StartCoroutine(WaitAndPlayMusic(0.3f, 4));
		_bonusRewardSummerBeach.AddPlayerGotScore(score);

		ShowScore(PopScore, score, "Pop");
		
		PopScore.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		PopScore.transform.localPosition = new Vector3(actor_girl_L.transform.localPosition.x + 50, actor_girl_L.transform.localPosition.y + 100, -2);

		// One result ball per round index; an index outside 0 to 2 would set none.
		if (_CurrentRound == 0)
		{
			if (_bCatchBallThisRound)
				Hint_Succ_1.SetActive(true);
			else
				Hint_Fail_1.SetActive(true);
		}
		else if (_CurrentRound == 1)
		{
			if (_bCatchBallThisRound)
				Hint_Succ_2.SetActive(true);
			else
				Hint_Fail_2.SetActive(true);
		}
		else if (_CurrentRound == 2)
		{
			if (_bCatchBallThisRound)
				Hint_Succ_3.SetActive(true);
			else
				Hint_Fail_3.SetActive(true);
		}

		// 增加上方獲得 totlal point
		nFinalScoreTotal += score;
		// FinalScore is redrawn and placed again each round, at the same spot initObj chose.
		ShowScore(FinalScore, nFinalScoreTotal);
		FinalScore.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		FinalScore.transform.localPosition = new Vector3(Left_Top_Score.transform.localPosition.x + 150, Left_Top_Score.transform.localPosition.y, Left_Top_Score.transform.localPosition.z - 1);
	}

	/// <summary>
	/// Plays effect sound bonus_{nMusic} after fWait seconds; for example, nMusic 2 plays bonus_2.
	/// As a Unity coroutine it stops if the GameObject is deactivated or destroyed before the wait
	/// ends.
	/// </summary>
	private IEnumerator WaitAndPlayMusic(float fWait, int nMusic)
	{
		yield return new WaitForSeconds(fWait);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", nMusic), false);

		yield break;
	}

	private void AnimFinished(SpriteBase sp) 
	{
	}

	/// <summary>
	/// Only Flying_Ball finishing its path is handled. On every path the thrower plays animation 2.
	/// Odd (missed) paths then burst the two ball puffs, and even (caught) paths wait 1 s before
	/// the thrower switches to animation 5.
	/// </summary>
	public override void UnityAnimCompleted(GameObject GObj)
	{
		if (GObj.name == "Flying_Ball")
		{
			TweenParms _tweenParms1 = new TweenParms();
			TweenParms _tweenParms2 = new TweenParms();

			_packedSprite_girl_R.PlayAnim(2);

			if (_FlyingBallPath == 1 || _FlyingBallPath == 3 || _FlyingBallPath == 5)
			{
				Ball_Smoke_1.SetActive(true);
				Ball_Smoke_2.SetActive(true);

				// The puffs are put back at rest first, because a previous round left them 50
				// units apart. They grow from 0.7 to (1.5, 1, 1.2), spread 50 units each way and
				// fade out in 0.3 s.
				Ball_Smoke_1.transform.localPosition = new Vector3(default_Ball_Smoke_x, default_Ball_Smoke_y, default_Ball_Smoke_z);
				Ball_Smoke_2.transform.localPosition = new Vector3(default_Ball_Smoke_x, default_Ball_Smoke_y, default_Ball_Smoke_z);

				Ball_Smoke_1.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				_tweenParms1 = _tweenParms1.Prop("localScale", new Vector3(1.5f, 1, 1.2f));
				_tweenParms1 = _tweenParms1.Prop("localPosition", new Vector3(Ball_Smoke_1.transform.localPosition.x + 50, Ball_Smoke_1.transform.localPosition.y, Ball_Smoke_1.transform.localPosition.z));
				Ball_Smoke_2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				_tweenParms2 = _tweenParms2.Prop("localScale", new Vector3(1.5f, 1, 1.2f));
				_tweenParms2 = _tweenParms2.Prop("localPosition", new Vector3(Ball_Smoke_2.transform.localPosition.x - 50, Ball_Smoke_2.transform.localPosition.y, Ball_Smoke_2.transform.localPosition.z));

				HOTween.To(Ball_Smoke_1.transform, 0.3f, _tweenParms1);
				HOTween.To(Ball_Smoke_2.transform, 0.3f, _tweenParms2);
				HOTween.To(_packedSprite_Ball_Smoke_1, 0.3f, "Color", new Color(_packedSprite_Ball_Smoke_1.color.r, _packedSprite_Ball_Smoke_1.color.g, _packedSprite_Ball_Smoke_1.color.b, 0));
				HOTween.To(_packedSprite_Ball_Smoke_2, 0.3f, "Color", new Color(_packedSprite_Ball_Smoke_2.color.r, _packedSprite_Ball_Smoke_2.color.g, _packedSprite_Ball_Smoke_2.color.b, 0));
			}
			else if (_FlyingBallPath == 2 || _FlyingBallPath == 4 || _FlyingBallPath == 6)
			{
				HOTween.To(actor_girl_R.transform, 1, new TweenParms().Prop("localPosition", new Vector3(actor_girl_R.transform.localPosition.x, actor_girl_R.transform.localPosition.y, actor_girl_R.transform.localPosition.z)).OnComplete(Change_Girl_R_Animate));
			}
		}
	}

	private void Change_Girl_R_Animate()
	{
		_packedSprite_girl_R.PlayAnim(5);
	}


	/// <summary>
	/// Fills the end panel with the player's score and line bet, makes it visible, reports the
	/// total reward to the server and clears _isStart. CheckSkipEnd is started by name as a
	/// coroutine.
	/// </summary>
	public override void End()
	{
		_bonusGame_info.SetEndInfo(_bonusRewardSummerBeach.GetPlayerGotScore(), _bonusRewardSummerBeach.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardSummerBeach.GetPlayerNowTotalReward());
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}

	/// <summary>
	/// Resets the scene, tells the server the player left with the total reward, drops the reward
	/// object and returns to the slot view. The send has to come before the null assignment because
	/// it reads the reward object; a later Init creates a new one.
	/// </summary>
	public override void Close()
	{
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardSummerBeach.GetPlayerNowTotalReward());
		_bonusRewardSummerBeach = null;
		cs_slot_main.getInstance.ShowSlot();
	}

	public override void Reset()
	{
		// The shoot point pulse loops would otherwise keep rescheduling each other.
		HOTween.Kill(Shoot_Point_1.transform);
		HOTween.Kill(Shoot_Point_2.transform);
		HOTween.Kill(Shoot_Point_3.transform);

		// Rebuilds from scratch: cached objects are looked up again, defaults are re-read and a
		// new FinalScore is made, then the per-round and per-game objects are reset.
		_bonusGame_info.SetStartInfo();
		initObj();
		ResetObj();
		ResetObj_EndGame();

		GameObject DestroyObj;
		// Walks the children from last to first and destroys those whose names end in "(Clone)",
		// the suffix Unity gives to Instantiate copies such as the pop-up scores.
		for (int i = _foreground.transform.childCount - 1; i >= 0; i--)
		{
			DestroyObj = _foreground.transform.GetChild(i).gameObject;
			if (DestroyObj.name.EndsWith("(Clone)"))
				Destroy(DestroyObj);
		}
	}

	/// <summary>
	/// Delegates entirely to the reward object, which exists from Init until Close.
	/// </summary>
	public override void SetAutoEndScore()
	{
		_bonusRewardSummerBeach.SetPlayerAutoScore();
	}
}

/*
 * Runs an airplane bonus round as a chain of HOTween tweens, where each tween's OnComplete
 * callback starts the next step. Init builds a cs_BonusRewardAirPlane, finds the scene objects,
 * labels each of the 11 arrows with its stop score and resets positions. Play scrolls the scene
 * in, flies the plane across and sets the clock swinging. A "Down" on btn_flydown reads the stop
 * from the reward object, flies the plane to the matching arrow and halts the clock; landing shows
 * smoke and the won score, and after two smoke rounds End reports the result. Reset destroys the
 * cloned score objects, so Init must run again before another Play.
 */
using UnityEngine;
using System.Collections;


public class cs_BonusGameAirPlane : cs_BonusGameBase
{
	/// <summary>
	/// Sizes both arrays below and sets how many LeftArrow_N children Reset walks; it also appears
	/// as 11 in the final clock swing.
	/// </summary>
	private static int ARROW_NUM = 11;
	private cs_BonusRewardAirPlane _bonusRewardAirplane;
	private GameObject music;

	private GameObject Move;
	private GameObject rotate_clock_parent;
	private GameObject rotate_clock;
	private GameObject actor_airplane;
	private GameObject actor_smoke_1;
	private GameObject actor_smoke_2;
	private GameObject actor_smoke_3;
	private GameObject actor_smoke_4;
	private GameObject actor_wheel_1;
	private GameObject actor_wheel_2;
	private GameObject actor_girl;
	private GameObject talk_bubble;
	private GameObject final_score;

	/// <summary>
	/// Captured in initObj before any tween runs, and restored by ResetAllObj after the flight
	/// tweens have moved the plane.
	/// </summary>
	private float default_actor_airplane_x;
	private float default_actor_airplane_y;
	private float default_actor_airplane_z;




	/// <summary>
	/// While true, loopRotateClock keeps the clock swinging; TouchAction clears it so that the next
	/// swing is the final, partial one.
	/// </summary>
	private bool isClockRotate = true;
	/// <summary>
	/// 1-based stop taken from the reward object on every touch; arrow and score lookups use nStop
	/// - 1, so it must stay within 1 to ARROW_NUM.
	/// </summary>
	private int nStop = 1;
	/// <summary>
	/// Set on landing so that loopRotateWheel queues no further turn.
	/// </summary>
	private bool isFlyDownComplete = false;
	/// <summary>
	/// Gates btn_flydown: true from the end of the sky flight until the first accepted press.
	/// </summary>
	private bool isFlyDownBtnEnable = false;
	/// <summary>
	/// Counts finished smoke rounds; showSmoke calls End once this reaches 2.
	/// </summary>
	private int smokeCnt = 0;

	// 地底分數
	private GameObject[] underGround_score = new GameObject[ARROW_NUM];
	/// <summary>
	/// LeftArrow[nStop - 1] sets the landing x in GetFlyDownX.
	/// </summary>
	private GameObject[] LeftArrow = new GameObject[ARROW_NUM];




	// Use this for initialization
	void Start ()
	{
		// Fallback setup when nothing called Init before Start, using a fixed level, play count,
		// reward parameters and container count.
		if (!_isCreate)
		{
			int[] param = { 100, 1, 0, 0 };
			Init(1, 5, param, 20);
		}
	}

	public override void Create ()
	{
		_isStart = false;

		Holoville.HOTween.HOTween.Init(true, true, true);

		HideScore(_score, 10);

		// Keeps Init from repeating the HOTween setup on later rounds.
		_isCreate = true;

	}

	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if (!_isCreate)
			Create();
		// A new reward object is made on every Init; initObj reads stop scores from it, so it must
		// exist before initObj runs.
		_bonusRewardAirplane = new cs_BonusRewardAirPlane(gameLevel, gamePlay, rewardParams, maxContainerNum);
		_bonusGame_info.visible = true;
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
		initObj();
		ResetAllObj();
	}

	private void initObj()
	{
		actor_girl = _foreground.transform.Find("actor_girl").gameObject;
		talk_bubble = actor_girl.transform.Find("talk_bubble").gameObject;

		Move = _middle.transform.Find("Move").gameObject;
		rotate_clock_parent = _middle.transform.Find("rotate_clock_parent").gameObject;
		actor_airplane = Move.transform.Find("actor_airplane").gameObject;
		actor_smoke_1 = actor_airplane.transform.Find("actor_smoke_1").gameObject;
		actor_smoke_2 = actor_airplane.transform.Find("actor_smoke_2").gameObject;
		actor_smoke_3 = actor_airplane.transform.Find("actor_smoke_3").gameObject;
		actor_smoke_4 = actor_airplane.transform.Find("actor_smoke_4").gameObject;

		actor_wheel_1 = actor_airplane.transform.Find("actor_wheel_1").gameObject;
		actor_wheel_2 = actor_airplane.transform.Find("actor_wheel_2").gameObject;

		default_actor_airplane_x = actor_airplane.transform.localPosition.x;
		default_actor_airplane_y = actor_airplane.transform.localPosition.y;
		default_actor_airplane_z = actor_airplane.transform.localPosition.z;
		
		for (int i = 0; i < LeftArrow.Length; i++)
			LeftArrow[i] = Move.transform.Find("LeftArrow_" + (i + 1).ToString()).gameObject;
		// Cloned from _score and parented to the foreground, so Reset's "(Clone)" sweep destroys
		// it and the next initObj makes a new one.
		final_score = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		final_score.transform.parent = _foreground.transform;
		SetupUnderGroundScore();
		
	}

	/// <summary>
	/// 取得金額並放到對應的箭頭地底
	/// </summary>
	private void SetupUnderGroundScore()
	{
		// The first loop clones all scores and the second labels them, each placed at a fixed
		// offset inside its arrow.
		for (int i = 0; i < underGround_score.Length; i++)
		{
			underGround_score[i] = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
			underGround_score[i].transform.parent = LeftArrow[i].transform;
		}
		for (int i = 0; i < underGround_score.Length; i++)
		{
			// Arrow i shows getStopScore(i), the same value flyDownComplete pays when the plane
			// lands at LeftArrow[nStop - 1].
			ShowScore(underGround_score[i], _bonusRewardAirplane.getStopScore(i));
			SetScoreColorByStr(underGround_score[i], "gray");
			underGround_score[i].transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
			underGround_score[i].transform.localPosition = new Vector3(322, 0, -1);
		}
	}

	private void ResetAllObj()
	{
		rotate_clock_parent.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 80.0f);

		// Negative x scale mirrors the plane; flyOnSkyPhase later sets a positive scale to turn it
		// around.
		actor_airplane.transform.localScale = new Vector3(-0.8f, 0.8f, 0.8f);
		actor_airplane.transform.localPosition = new Vector3(default_actor_airplane_x, default_actor_airplane_y, default_actor_airplane_z);
		ShowScore(final_score, 0);
		final_score.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		final_score.transform.position = _score.transform.position;

		isFlyDownComplete = false;
		isClockRotate = true;
		isFlyDownBtnEnable = false;
		smokeCnt = 0;
		smokeReset();

		talk_bubble.SetActive(false);
	}

	public override void Play()
	{
		_isStart = true;
		// Tweening Move to its own current position changes nothing, so this step is only a 0.25 s
		// pause before SceneMoveWait.
		Holoville.HOTween.HOTween.To
		(
			Move.transform,
			0.25f,
			new Holoville.HOTween.TweenParms().
			Prop("localPosition", Move.transform.localPosition).
			Ease(Holoville.HOTween.EaseType.Linear).
			OnComplete(SceneMoveWait)
		);
	}

	private void SceneMoveWait()
	{
		// Scrolls Move from where Reset left it (x 765) to the origin over 2.5 s.
		Holoville.HOTween.HOTween.To
		(
			Move.transform,
			2.5f,
			new Holoville.HOTween.TweenParms().
			Prop("localPosition", Vector3.zero).
			OnComplete(SceneMoveComplete)
		);
  		
	}

	private void SceneMoveComplete()
	{
		// Moves the plane 1200 right and 250 down from its current position over 3 s.
		Holoville.HOTween.HOTween.To
		(
			actor_airplane.transform,
			3.0f,
			new Holoville.HOTween.TweenParms().
			Prop("localPosition", new Vector3(actor_airplane.transform.localPosition.x + 1200, actor_airplane.transform.localPosition.y - 250, actor_airplane.transform.localPosition.z)).
			OnComplete(flyOnSkyPhase)
		);
	}

	private void flyOnSkyPhase()
	{
		actor_airplane.transform.localScale  = new Vector3(1.5f, 1.5f, 1.5f);
		Holoville.HOTween.HOTween.To
		(
			actor_airplane.transform,
			0.8f,
			new Holoville.HOTween.TweenParms().
			Prop("localPosition", new Vector3(actor_airplane.transform.localPosition.x - 320, actor_airplane.transform.localPosition.y - 10, actor_airplane.transform.localPosition.z)).
			OnComplete(flyOnSkyComplete)
		);
	}
	private void flyOnSkyComplete()
	{
		// Starts the first -160 swing, after which loopRotateClock and loopRotateClock2 alternate;
		// the button and bubble turn on as the swing begins.
		Holoville.HOTween.HOTween.To
		(
			rotate_clock_parent.transform,
			0.2f,
			new Holoville.HOTween.TweenParms().
			Prop("localEulerAngles", new Vector3(0, 0, rotate_clock_parent.transform.localEulerAngles.z - 160)).
			OnComplete(loopRotateClock)
		);
		isFlyDownBtnEnable = true;
		talk_bubble.SetActive(true);
	}

	public override void TouchAction(cs_TouchBoxParam Param)
	{
		GameObject mbox = Param._gameObject;

		// Refreshed for every mouse mode, before the mode is checked.
		nStop = _bonusRewardAirplane.getStop();

		switch (Param._mouseMode)
		{
			case "Drag":
				break;
			case "Down":
				if (mbox.name == "btn_flydown" && isFlyDownBtnEnable)
				{
					isFlyDownBtnEnable = false;
					float tx = GetFlyDownX();
					float ty = GetFlyDownY();
					// destX is how far the target lies left of the plane; moveX starts equal to it
					// and is the share the scene scrolls.
					float destX = actor_airplane.transform.localPosition.x - tx;
					float moveX = actor_airplane.transform.localPosition.x - tx;
					float speed = GetFlyDownTime();
					// Long flights also scroll Move by 0.8 × moveX, capped so that Move.x stays at
					// or below 765; for example, with Move.x 0 and destX 1000, 0 + 800 > 765, so
					// moveX becomes 765 / 0.8 = 956.25 and speed is scaled by 0.95625, keeping the
					// scroll rate unchanged.
					if (destX > 760)
					{
						if (Move.transform.localPosition.x + destX * 0.8f > 765)
						{
							moveX = (765 - Move.transform.localPosition.x) / 0.8f;
							speed = speed * moveX / destX;
						}
						Holoville.HOTween.HOTween.To
						(
							Move.transform,
							speed,
							new Holoville.HOTween.TweenParms().
							Prop("localPosition", new Vector3(Move.transform.localPosition.x + moveX * 0.8f, Move.transform.localPosition.y, Move.transform.localPosition.z)).
							Ease(Holoville.HOTween.EaseType.Linear)
						);
					}

					// The plane itself always takes the full GetFlyDownTime, whether or not the
					// scroll was capped.
					Holoville.HOTween.HOTween.To
						(
						actor_airplane.transform,
						GetFlyDownTime(),
						new Holoville.HOTween.TweenParms().
						Prop("localPosition", new Vector3(tx, ty, actor_airplane.transform.localPosition.z)).
						Ease(Holoville.HOTween.EaseType.Linear).
						OnComplete(airPlaneGoAhead)
						);
					PackedSprite flywheel = actor_girl.GetComponent<PackedSprite>();
					// The girl plays animation 1 on the worst result and 2 otherwise; Reset
					// returns her to animation 0.
					if (_bonusRewardAirplane.isWorst()) {
						flywheel.PlayAnim(1);
					} else {
						flywheel.PlayAnim(2);
					}

					// Lets the current swing finish, then loopRotateClock takes its final branch.
					isClockRotate = false;
					talk_bubble.SetActive(false);
					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
				}
				
				break;
			case "Up":
				break;
		}
	}

	private float GetFlyDownX()
	{
        Debug.Log(nStop - 1);
		// Lands 220 units right of the chosen arrow.
		return LeftArrow[nStop - 1].transform.localPosition.x + 220f;
	}

	private float GetFlyDownY()
	{
		return -20f;
	}

	private float GetFlyDownTime()
	{
		// Longer flights for higher stops: nStop 1 gives 0.9 s and nStop 11 gives 3.9 s.
		return 0.9f + (nStop - 1) * 0.3f;
	}


	private void loopRotateClock()
	{
		// Only this method checks the flag, and loopRotateClock2 always leads back here, so the
		// clock stops only after a -160 swing.
		if (isClockRotate)
		{
			Holoville.HOTween.HOTween.To
			(
				rotate_clock_parent.transform, 
				0.2f,
				new Holoville.HOTween.TweenParms().
				Prop("localEulerAngles", new Vector3(0, 0, rotate_clock_parent.transform.localEulerAngles.z + 160)).
				OnComplete(loopRotateClock2)
			);
		}
		else
		{
			// Final swing of 160 × (11 - stop) / 10 degrees in integer math, with duration scaled
			// the same way: stop 4 gives 1120 / 10 = 112 degrees in 0.14 s, and stop 11 gives 0
			// degrees. There is no OnComplete, so the loop ends here.
			Holoville.HOTween.HOTween.To
			(
				rotate_clock_parent.transform,
				0.2f * (11 - _bonusRewardAirplane.getStop()) / 10,
				new Holoville.HOTween.TweenParms().
				Prop("localEulerAngles", new Vector3(0, 0, rotate_clock_parent.transform.localEulerAngles.z + 160 * (11 - _bonusRewardAirplane.getStop()) / 10))
			);
		}
	}

	private void loopRotateClock2()
	{
		Holoville.HOTween.HOTween.To
		(
			rotate_clock_parent.transform, 
			0.2f,
			new Holoville.HOTween.TweenParms().
			Prop("localEulerAngles", new Vector3(0, 0, rotate_clock_parent.transform.localEulerAngles.z - 160)).
			OnComplete(loopRotateClock)
		);
	}

	private void loopRotateWheel()
	{
		// Only wheel_1's tween re-queues this method, and wheel_2 turns in step with it; spinning
		// ends after the turn that is running when isFlyDownComplete is set.
		if (!isFlyDownComplete)
		{
			Holoville.HOTween.HOTween.To
			(
				actor_wheel_1.transform,
				2.0f,
				new Holoville.HOTween.TweenParms().
				Prop("localEulerAngles", new Vector3(0, 0, actor_wheel_1.transform.localEulerAngles.z + 360)).
				OnComplete(loopRotateWheel)
			);
			Holoville.HOTween.HOTween.To
			(
				actor_wheel_2.transform,
				2.0f,
				new Holoville.HOTween.TweenParms().
				Prop("localEulerAngles", new Vector3(0, 0, actor_wheel_2.transform.localEulerAngles.z + 360))
			);
		}
	}

	private void airPlaneGoAhead()
	{
		// Taxis the plane 150 left over 2.8 s, forcing z to 0, then lands via flyDownComplete.
		Holoville.HOTween.TweenParms airPlaneParms = new Holoville.HOTween.TweenParms().
			Prop("localPosition", new Vector3(actor_airplane.transform.localPosition.x - 150, actor_airplane.transform.localPosition.y, 0)).OnComplete(flyDownComplete);
		Holoville.HOTween.HOTween.To(actor_airplane.transform, 2.8f, airPlaneParms);
		loopRotateWheel();
	}

	private void flyDownComplete()
	{
		// Set first so that the wheel loop stops at the end of its current turn.
		isFlyDownComplete = true;

		showSmoke();


		GameObject get_score = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		// Parented to Move, where Reset finds it by the name "Score(Clone)" and destroys it.
		get_score.transform.parent = Move.transform;
		ShowScore(get_score, _bonusRewardAirplane.getStopScore(nStop - 1), "Pop");
		get_score.transform.localScale = new Vector3(.5f, .5f, .5f);
		get_score.transform.localPosition = new Vector3(actor_airplane.transform.localPosition.x + 50, actor_airplane.transform.localPosition.y + 20, -1.0f);
		if (_bonusRewardAirplane.isPerfect())
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
		else
			cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
		
		// final_score shows the won amount at the _score position; the amount is then added to the
		// player's total, which End reads after the smoke rounds.
		ShowScore(final_score, _bonusRewardAirplane.getStopScore(nStop - 1));
		final_score.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		final_score.transform.position = _score.transform.position;

		_bonusRewardAirplane.AddPlayerGotScore(_bonusRewardAirplane.getStopScore(nStop - 1));
	}

	private void showSmoke()
	{
		// Trace: showSmoke (count 0) → showSmoke_2 sets 1 → reset → showSmoke (1) → showSmoke_2
		// sets 2 → reset → showSmoke (2) → End, so there are exactly two rounds.
		if (smokeCnt >= 2)
		{
			End();
			return;
		}

		PackedSprite tmp_spt;

		Holoville.HOTween.TweenParms tmp_parms1 = new Holoville.HOTween.TweenParms();
		Holoville.HOTween.TweenParms tmp_parms2 = new Holoville.HOTween.TweenParms();

		actor_smoke_1.SetActive(true);
		tmp_spt = actor_smoke_1.GetComponentInChildren<PackedSprite>();
		// Fades the puff to alpha 0 while it grows and drifts right by a random amount.
		Holoville.HOTween.HOTween.To(tmp_spt, 0.4f, "Color", new Color(tmp_spt.color.r, tmp_spt.color.g, tmp_spt.color.b, 0f));
		tmp_parms1 = tmp_parms1.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f));
		tmp_parms1 = tmp_parms1.Prop("localPosition", new Vector3(actor_smoke_1.transform.localPosition.x + RandomIntBy(30, 60), actor_smoke_1.transform.localPosition.y, actor_smoke_1.transform.localPosition.z));
		Holoville.HOTween.HOTween.To(actor_smoke_1.transform, 0.4f, tmp_parms1);

		actor_smoke_2.SetActive(true);
		tmp_spt = actor_smoke_2.GetComponentInChildren<PackedSprite>();
		Holoville.HOTween.HOTween.To(tmp_spt, 0.6f, "Color", new Color(tmp_spt.color.r, tmp_spt.color.g, tmp_spt.color.b, 0f));
		tmp_parms2 = tmp_parms2.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f));
		tmp_parms2 = tmp_parms2.Prop("localPosition", new Vector3(actor_smoke_2.transform.localPosition.x + RandomIntBy(40, 70), actor_smoke_2.transform.localPosition.y, actor_smoke_2.transform.localPosition.z));
		// The longer 0.6 s tween on smoke 2 chains the second pair, so that all of the first pair
		// has finished first.
		Holoville.HOTween.HOTween.To(actor_smoke_2.transform, 0.6f, tmp_parms2.OnComplete(showSmoke_2));
	}

	private void showSmoke_2()
	{
		PackedSprite tmp_spt;

		Holoville.HOTween.TweenParms tmp_parms1 = new Holoville.HOTween.TweenParms();
		Holoville.HOTween.TweenParms tmp_parms2 = new Holoville.HOTween.TweenParms();

		actor_smoke_3.SetActive(true);
		tmp_spt = actor_smoke_3.GetComponentInChildren<PackedSprite>();
		Holoville.HOTween.HOTween.To(tmp_spt, 0.4f, "Color", new Color(tmp_spt.color.r, tmp_spt.color.g, tmp_spt.color.b, 0f));
		tmp_parms1 = tmp_parms1.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f));
		tmp_parms1 = tmp_parms1.Prop("localPosition", new Vector3(actor_smoke_3.transform.localPosition.x, actor_smoke_3.transform.localPosition.y + RandomIntBy(20, 50), actor_smoke_3.transform.localPosition.z));
		Holoville.HOTween.HOTween.To(actor_smoke_3.transform, 0.4f, tmp_parms1);

		actor_smoke_4.SetActive(true);
		tmp_spt = actor_smoke_4.GetComponentInChildren<PackedSprite>();
		Holoville.HOTween.HOTween.To(tmp_spt, 0.6f, "Color", new Color(tmp_spt.color.r, tmp_spt.color.g, tmp_spt.color.b, 0f));
		tmp_parms2 = tmp_parms2.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f));
		tmp_parms2 = tmp_parms2.Prop("localPosition", new Vector3(actor_smoke_4.transform.localPosition.x, actor_smoke_4.transform.localPosition.y + RandomIntBy(30, 70), actor_smoke_4.transform.localPosition.z));

		// Incremented before the last tween is queued, so showSmoke sees the new count when this
		// round ends.
		smokeCnt++;
		// Value 1 tells smokeResetWithParam to start another round after resetting.
		object[] callbackParam = { 1 };
		Holoville.HOTween.HOTween.To(actor_smoke_4.transform, 0.6f, tmp_parms2.OnComplete(smokeResetWithParam, callbackParam));
	}

	private void smokeReset()
	{
		// Restores each puff to scale 1, position (50, -30, 0), full opacity and inactive, ready
		// for the next round.
		actor_smoke_1.transform.localScale = Vector3.one;
		actor_smoke_2.transform.localScale = Vector3.one;
		actor_smoke_3.transform.localScale = Vector3.one;
		actor_smoke_4.transform.localScale = Vector3.one;
		actor_smoke_1.transform.localPosition = new Vector3(50, -30, 0);
		actor_smoke_2.transform.localPosition = new Vector3(50, -30, 0);
		actor_smoke_3.transform.localPosition = new Vector3(50, -30, 0);
		actor_smoke_4.transform.localPosition = new Vector3(50, -30, 0);


		PackedSprite spt = actor_smoke_1.GetComponentInChildren<PackedSprite>();
		if(spt) spt.SetColor(new Color(spt.color.r, spt.color.g, spt.color.b, 1));
		spt = actor_smoke_2.GetComponentInChildren<PackedSprite>();
		if(spt)spt.SetColor(new Color(spt.color.r, spt.color.g, spt.color.b, 1));
		spt = actor_smoke_3.GetComponentInChildren<PackedSprite>();
		if(spt)	spt.SetColor(new Color(spt.color.r, spt.color.g, spt.color.b, 1));
		spt = actor_smoke_4.GetComponentInChildren<PackedSprite>();
		if(spt)	spt.SetColor(new Color(spt.color.r, spt.color.g, spt.color.b, 1));

		actor_smoke_1.SetActive(false);
		actor_smoke_2.SetActive(false);
		actor_smoke_3.SetActive(false);
		actor_smoke_4.SetActive(false);
	}

	private void smokeResetWithParam(Holoville.HOTween.TweenEvent p_callbackData)
	{
		smokeReset();
		// The callback parameter is compared as a string, so only a value that prints as "1"
		// continues the smoke.
		if (p_callbackData.parms[0].ToString() == "1")
			showSmoke();
	}

	private int RandomIntBy(int nFrom, int nTo)
	{
		// Floors Random.value spread over nTo + 1 - nFrom steps; for (30, 60), a value of 0.5
		// gives floor(30 + 15.5) = 45.
		return Mathf.FloorToInt(nFrom + Random.value * (nTo + 1 - nFrom));
	}

	private IEnumerator GameAnimationPerformances()
	{
		yield break;
	}

	private void AnimFinished(SpriteBase sp)
	{
	}

	public override void UnityAnimCompleted(GameObject GObj)
	{
	}

	public override void End()
	{
		// Reports the player's got score and line bet in the info panel, then sends the total
		// reward to the server.
		_bonusGame_info.SetEndInfo(_bonusRewardAirplane.GetPlayerGotScore(), _bonusRewardAirplane.GetLineBet());
		_bonusGame_info.visible = true;

		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardAirplane.GetPlayerNowTotalReward());


		_isStart = false;
		// Started by name, so the string must match a coroutine on this component.
		StartCoroutine("CheckSkipEnd");
	}

	public override void Close()
	{
		Reset();
		// Sent before the reward object is released on the next line, since the message reads the
		// total reward from it.
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardAirplane.GetPlayerNowTotalReward());
		_bonusRewardAirplane = null;
		cs_slot_main.getInstance.ShowSlot();
	}

	public override void Reset()
	{
		_bonusGame_info.SetStartInfo();
		ResetAllObj();

		GameObject destroy_obj;
		// Walks backwards over the foreground children and destroys those whose names end in
		// "(Clone)", including final_score.
		for (int i = _foreground.transform.childCount - 1; i >= 0; i--)
		{
			destroy_obj = _foreground.transform.GetChild(i).gameObject;
			if (destroy_obj.name.EndsWith("(Clone)"))
				Destroy(destroy_obj);
		}


		for (int i = 0; i < ARROW_NUM; i++)
		{
			// Expects every arrow to still hold the score clone made by SetupUnderGroundScore.
			destroy_obj = Move.transform.Find("LeftArrow_" + (i + 1).ToString() + "/Score(Clone)").gameObject;
			Destroy(destroy_obj);
		}
		// Removes the landing score that flyDownComplete parented to Move; Find returns only the
		// first match.
		if(Move.transform.Find("Score(Clone)") != null)
		{
			destroy_obj = Move.transform.Find("Score(Clone)").gameObject;
			Destroy(destroy_obj);
		}
		

		// 765 is both Move's start point for SceneMoveWait and the scroll cap in TouchAction.
		Move.transform.localPosition = new Vector3(765.0f, 0.0f, 0.0f);
		actor_girl.GetComponent<PackedSprite>().PlayAnim(0);

	}

	public override void SetAutoEndScore()
	{
		// Hands the automatic score choice to the reward object.
		_bonusRewardAirplane.SetPlayerAutoScore();
	}

}

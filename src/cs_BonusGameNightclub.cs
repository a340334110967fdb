/*
 * Runs a three-throw dart bonus round. Each tap stops a swinging arrow, and the NIGHTGIRL sprites
 * throw a dart at a target area that the cs_BonusRewardNightclub model has already chosen for that
 * throw number. Init builds the model, and Play wires up the scene objects, the area score labels
 * and the looping hint. TouchAction starts a throw and the GameAnimationPerformances coroutine,
 * which shows and records the won amount, then either rearms the next throw or, after the third,
 * shows the total and calls End. Close clears the cloned objects and sets the model to null, so
 * Init must run again before the next Play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Holoville.HOTween;

public class cs_BonusGameNightclub : cs_BonusGameBase
{	
	#region Object Setting

	private cs_BonusRewardNightclub _bonusRewardNightclub;

	/// <summary>
	/// Nine anchors indexed by hit area: 0-3 come from Out0-Out3, 4-7 from In0-In3, and 8 is
	/// Center. GetHitArea results index both this array and BAR_ANGLE.
	/// </summary>
	private GameObject[] goTargetAnchor;
	/// <summary>
	/// Round1-Round4 board slots: slots 0-2 take each throw's score and slot 3 takes the final
	/// total.
	/// </summary>
	private GameObject[] goBoardAnchor;
	/// <summary>
	/// Index of the current throw, from 0 to 2; only the coroutine raises it, and only after a
	/// non-final throw.
	/// </summary>
	private int shootCount;

	private NIGHTGIRL NightGirl;
	private ARROW Arrow;

	private GameObject StartBtn;

	private GameObject FirstHint;
	private Sequence FirstHintSeq;

	/// <summary>
	/// Arrow stop point per hit area, as a fraction of the full gauge sweep passed to
	/// ARROW.TurnEnd; for example 0.5 maps to 0° and 0.1 to -29.36°.
	/// </summary>
	private float[] BAR_ANGLE = { 0.1f, 0.1f, 0.9f, 0.9f, 0.3f, 0.3f, 0.7f, 0.7f, 0.5f };

	#endregion

	void Start()
	{
		// Lets the scene run on its own: when Create has not run yet, the round starts with fixed
		// sample parameters.
		if (!_isCreate)
		{
			int[] tempRewardParam = { 1200, 1, 1200, 0 };
			Init( 1, 3, tempRewardParam, 20);	// gamelevel - nowGameType
		}
	}

	public override void Create()
	{
		_isStart = false;

		HOTween.Init(true, true, true);

		// _score is only a template that every label is cloned from with Instantiate, so the
		// template itself goes to HideScore here.
		HideScore(_score, 10);

		_isCreate = true;
	}

	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if (!_isCreate) Create();

		if (GameConfig.DEBUG) {
			Debug.Log ("Play : "+gamePlay);
		}

		// The model must exist before base.Init and before Play, which reads area scores and hit
		// areas from it.
		_bonusRewardNightclub = new cs_BonusRewardNightclub(gameLevel, gamePlay, rewardParams, maxContainerNum);

		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}

	public override void Play ()
	{
		_isStart = true;

		NightGirl = new NIGHTGIRL();
		NightGirl.Init( _middle.transform.Find("JigsawNightGirl").gameObject, _middle.transform.Find("Dart").gameObject );

		Arrow = new ARROW();
		Arrow.Init( _foreground.transform.Find("ScaleArrow").transform.Find("TurnArrow").gameObject );
		Arrow.TurnStart();

		GameObject TargetAncher = _middle.transform.Find("TargetAncher").gameObject;
		goTargetAnchor = new GameObject[9];
		goTargetAnchor[8] = TargetAncher.transform.Find("Center").gameObject;
		for(int i=0; i<4; i++)
		{
			goTargetAnchor[4+i] = TargetAncher.transform.Find("In"+i).gameObject;
			goTargetAnchor[i]   = TargetAncher.transform.Find("Out"+i).gameObject;
		}
		// Adds one purple label per area at its anchor. Multi-digit scores are nudged right by 15
		// per extra digit, so 250 moves 30; values of 10000 or more match no branch and are not
		// shifted.
		for(int i = 0; i < goTargetAnchor.Length; i++)
		{
			GameObject tempScore = Instantiate (_score, _score.transform.position, _score.transform.rotation) as GameObject;
			tempScore.transform.parent = _foreground.transform;
			ShowScore (tempScore, _bonusRewardNightclub.GetAreaScore(i));
			SetScoreColorByStr(tempScore, "purple");
			tempScore.transform.localScale = new Vector3(0.6f, 0.6f, 1f );
			tempScore.transform.position = goTargetAnchor[i].transform.position;

			if(_bonusRewardNightclub.GetAreaScore(i) >= 10)
			{
				if( _bonusRewardNightclub.GetAreaScore(i) < 100 )
				{
					tempScore.transform.localPosition += new Vector3(15, 0, 0);
				}
				else if( _bonusRewardNightclub.GetAreaScore(i) < 1000 )
				{
					tempScore.transform.localPosition += new Vector3(30, 0, 0);
				}
				else if( _bonusRewardNightclub.GetAreaScore(i) < 10000 )
				{
					tempScore.transform.localPosition += new Vector3(45, 0, 0);
				}
			}
		}

		GameObject BoardAncher = _middle.transform.Find("BoardAncher").gameObject;
		goBoardAnchor = new GameObject[4];
		for(int i=0; i<goBoardAnchor.Length; i++)
		{
			goBoardAnchor[i] = BoardAncher.transform.Find("Round"+(i+1)).gameObject;
		}
		shootCount = 0;

		if( StartBtn == null )
		{
			StartBtn = _foreground.transform.Find("StartBtn").gameObject;
		}
		StartBtn.SetActive(true);

		if( FirstHint == null )
		{
			FirstHint = _foreground.transform.Find("FirstHint").gameObject;
		}
		FirstHint.SetActive(true);
		// The position is reset before the sequence is built because both tweens capture
		// FirstHint.transform.position at this moment. The hint moves 35 units right and back, 0.4
		// s each way, and loops with -1 until the first throw kills it.
		FirstHint.transform.localPosition = new Vector3(312.1021f, 213.2300f, -1f);
		FirstHintSeq = new Sequence(new SequenceParms().AutoKill(false).Loops (-1));
		FirstHintSeq.Append(HOTween.To (FirstHint.transform, 0.4f, new TweenParms().Prop ("position", FirstHint.transform.position+new Vector3(35f, 0f, 0f)).Ease(EaseType.Linear)));
		FirstHintSeq.Append(HOTween.To (FirstHint.transform, 0.4f, new TweenParms().Prop ("position", FirstHint.transform.position).Ease(EaseType.Linear)));
		FirstHintSeq.Play ();
	}
	
	public override void TouchAction (cs_TouchBoxParam Param)
	{
		switch (Param._mouseMode)
		{
			case "Drag":
				break;
			case "Down":
				// Ignores taps while a throw is animating: playAnim(1) sets the lock and only
				// resetPose clears it.
				if( NightGirl.getAnimLock() ) return;

				cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}", 1), false );
				if(shootCount == 0)
				{
					FirstHintSeq.Pause();
					FirstHintSeq.Kill();
					FirstHint.SetActive(false);
				}

				StartBtn.SetActive(false);

				// The dart lands at the chosen area's anchor plus an integer offset from -25 to 24
				// on x and y, because the int overload of Random.Range excludes its upper bound.
				NightGirl.setDartTarget( goTargetAnchor[_bonusRewardNightclub.GetHitArea(shootCount)].transform.position 
				                         + new Vector3(UnityEngine.Random.Range(-25,25),UnityEngine.Random.Range(-25,25),0));
				// Area 8, the Center anchor, makes the figure finish in the happy pose (state 3).
				if( _bonusRewardNightclub.GetHitArea(shootCount) == 8 )
				{
					NightGirl.playAnim(1, true);
				}
				else
				{
					NightGirl.playAnim(1, false);
				}
				// Adds up to ±0.015 of the sweep, about ±1.1°, so stops for the same area vary
				// slightly.
				Arrow.TurnEnd( BAR_ANGLE[_bonusRewardNightclub.GetHitArea(shootCount)]+UnityEngine.Random.value*0.03f-0.015f );

				StartCoroutine("GameAnimationPerformances");
				break;
			case "Up":
				break;
		}
	}
	IEnumerator GameAnimationPerformances()
	{
		// These waits are counted from the tap, not from the sprite callbacks, so the score
		// appears 0.65 s after the touch.
		yield return new WaitForSeconds( NightGirl.getShootTime() );				// 던지는 모션 덜끝난사이 진행
		yield return new WaitForSeconds( NightGirl.getEmptyLoopTime()/2 );

		cs_main.getInstance.getCsAudioM.playEffectSound( "bonus_get_monay", false );

		// shootCount has not changed yet, so this is the area just thrown at.
		int addScore = _bonusRewardNightclub.GetAreaScore( _bonusRewardNightclub.GetHitArea(shootCount) );
		GameObject tempScore = Instantiate (_score, _score.transform.position, _score.transform.rotation) as GameObject;
		tempScore.transform.parent = _foreground.transform;
		ShowScore(tempScore, addScore, "Pop");
		// The pop label always goes to the Out0 anchor, shifted 25 per extra digit.
		tempScore.transform.position = goTargetAnchor[0].transform.position;
		if( addScore < 10)
		{
		}
		else if( addScore < 100)
		{
			tempScore.transform.localPosition += new Vector3(25, 0, 0);
		}
		else if( addScore < 1000 )
		{
			tempScore.transform.localPosition += new Vector3(50, 0, 0);
		}
		else if( addScore < 10000 )
		{
			tempScore.transform.localPosition += new Vector3(75, 0, 0);
		}

		tempScore = Instantiate (_score, _score.transform.position, _score.transform.rotation) as GameObject;
		tempScore.transform.parent = _foreground.transform;
		ShowScore(tempScore, addScore);
		// The board copy goes to this throw's slot at 0.8 scale, shifted 20 per extra digit.
		tempScore.transform.position = goBoardAnchor[shootCount].transform.position;
		tempScore.transform.localScale = new Vector3(0.8f, 0.8f, 1f );
		if( addScore < 10)
		{
		}
		else if( addScore < 100)
		{
			tempScore.transform.localPosition += new Vector3(20, 0, 0);
		}
		else if( addScore < 1000 )
		{
			tempScore.transform.localPosition += new Vector3(40, 0, 0);
		}
		else if( addScore < 10000 )
		{
			tempScore.transform.localPosition += new Vector3(60, 0, 0);
		}

		_bonusRewardNightclub.AddPlayerGotScore( addScore );

		yield return new WaitForSeconds( NightGirl.getEmptyLoopTime()/2 );
		// Throws 0 and 1 rearm the arrow and the button. shootCount advances only here, after
		// every read of its old value.
		if(shootCount < 2)
		{
			Arrow.TurnStart();
			StartBtn.SetActive(true);
			shootCount++;
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		
			// After the third throw, the model's accumulated total is shown in slot 3, then there
			// is a 1.5 s pause before End.
			int totalScore = _bonusRewardNightclub.GetPlayerGotScore();
			tempScore = Instantiate (_score, _score.transform.position, _score.transform.rotation) as GameObject;
			tempScore.transform.parent = _foreground.transform;
			ShowScore(tempScore, totalScore);
			tempScore.transform.position = goBoardAnchor[3].transform.position;
			tempScore.transform.localScale = new Vector3(0.8f, 0.8f, 1f );
			if( totalScore < 10)
			{
			}
			else if( totalScore < 100)
			{
				tempScore.transform.localPosition += new Vector3(20, 0, 0);
			}
			else if( totalScore < 1000 )
			{
				tempScore.transform.localPosition += new Vector3(40, 0, 0);
			}
			else if( totalScore < 10000 )
			{
				tempScore.transform.localPosition += new Vector3(60, 0, 0);
			}

			yield return new WaitForSeconds(1.5f);

			End ();
		}
	}

	void AnimFinished(SpriteBase sp)
	{
		
	}
	public override void UnityAnimCompleted (GameObject GObj){}

	
	#region Basic Action
	public override void End()
	{
		// Fills the result panel from the model, reports the collected reward through
		// cs_net_sender_slots, and passes control to the CheckSkipEnd coroutine.
		_bonusGame_info.SetEndInfo(_bonusRewardNightclub.GetPlayerGotScore(), _bonusRewardNightclub.GetLineBet());

		_bonusGame_info.visible = true;
		
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardNightclub.GetPlayerNowTotalReward());
		
		_isStart = false;
		
		StartCoroutine("CheckSkipEnd");
	}
	
	public override void Close()
	{
		Reset ();
		// The leave message reads the model, so it is sent before _bonusRewardNightclub is set to
		// null.
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardNightclub.GetPlayerNowTotalReward());
		
		_bonusRewardNightclub = null;
		
		cs_slot_main.getInstance.ShowSlot();
	}
	
	
	public override void Reset ()
	{
		_bonusGame_info.SetStartInfo();
		// Removes only Instantiate copies, whose names Unity suffixes with "(Clone)". These are
		// the score labels under _foreground and the dart clones under _middle; the scene's own
		// objects stay for the next Play.
		for( int i=_foreground.transform.childCount-1; i>=0; i-- )
		{
			GameObject GORemove = _foreground.transform.GetChild(i).gameObject;
			if( GORemove.name.EndsWith("(Clone)") )
			{
				Destroy(GORemove);
			}
		}
		
		for( int i=_middle.transform.childCount-1; i>=0; i-- )
		{
			GameObject GORemove = _middle.transform.GetChild(i).gameObject;
			if( GORemove.name.EndsWith("(Clone)") )
			{
				Destroy(GORemove);
			}
		}
	}

	public override void SetAutoEndScore ()
	{
		_bonusRewardNightclub.SetPlayerAutoScore();
	}
	#endregion Basic Action
	
	
	#region For. Nightclub
	
	/// <summary>
	/// Throw chain: playAnim(1) plays Act2 clip 0, and its completion calls ShootDart. ShootDart
	/// plays clip 1, whose completion calls EndPose, and tweens a dart clone. When the dart tween
	/// ends, a 1 s timer starts and finishes in resetPose.
	/// </summary>
	public class NIGHTGIRL
	{
		private delegate void tempFunc();
		/// <summary>
		/// shootTime is the dart's flight length and emptyLoopTime is the pause after landing
		/// before the idle pose returns; the coroutine reads both to time the score display.
		/// </summary>
		private float shootTime = 0.15f;
		private float emptyLoopTime = 1.0f;
		
		GameObject NightGirlAll;
		GameObject Act2; PackedSprite Act2Script;
		GameObject Body; PackedSprite BodyScript;
		GameObject Face; PackedSprite FaceScript;
		GameObject Hair; PackedSprite HairScript;
		GameObject Hand; PackedSprite HandScript;
		
		GameObject Dart, DartClone; PackedSprite DartScript; Vector3 DartOrgPos;
		Vector3 DartTarget = Vector3.zero;
		
		bool AnimLock;
		private bool isHappy;
		/// <summary>
		/// Tweened by name in EmptyLoop only so that HOTween serves as a timer.
		/// </summary>
		public int tempVal;
		
		public void Init(GameObject GOGirl, GameObject GODart)
		{
			NightGirlAll = GOGirl;

			Act2 = NightGirlAll.transform.Find("Act2").gameObject;
			Act2Script = Act2.GetComponent<PackedSprite>();
			Body = NightGirlAll.transform.Find("Body").gameObject;
			BodyScript = Body.GetComponent<PackedSprite>();
			Face = NightGirlAll.transform.Find("Face").gameObject;
			FaceScript = Face.GetComponent<PackedSprite>();
			Hair = NightGirlAll.transform.Find("Hair").gameObject;
			HairScript = Hair.GetComponent<PackedSprite>();
			Hand = NightGirlAll.transform.Find("Hand").gameObject;
			HandScript = Hand.GetComponent<PackedSprite>();
			
			playAnim( 0 );
			
			Dart = GODart;
			DartOrgPos = GODart.transform.position;
			Dart.SetActive(false);
			
			setAnimLock(false);
		}
		
		// 0 : Idle // 1 : Shoot~ // 2 : After Posing // 3 : HappyAfterPosing
		public void playAnim( int anim, bool happy = false )
		{
			// isHappy is stored before the switch, so it is set even for an unknown state. EndPose
			// reads it after the throw.
			isHappy = happy;
			switch( anim )
			{
				case 0:
				Act2.SetActive(false);
				Body.SetActive(true);
				Face.SetActive(true);
				Hair.SetActive(true);
				Hand.SetActive(true);
				BodyScript.PlayAnim(0);
				FaceScript.PlayAnim(0);
				HairScript.PlayAnim(0);
				HandScript.PlayAnim(0);
				break;
				
				
				case 1:
				Act2.SetActive(true);
				Body.SetActive(false);
				Face.SetActive(false);
				Hair.SetActive(false);
				Hand.SetActive(false);
				// ShootDart replaces this delegate, and EndPose later clears it.
				Act2Script.SetAnimCompleteDelegate(ShootDart);
				Act2Script.PlayAnim(0);
				setAnimLock(true);
				break;
				
				
				case 2:
				Act2.SetActive(false);
				Body.SetActive(true);
				Face.SetActive(true);
				Hair.SetActive(true);
				Hand.SetActive(true);
				BodyScript.PlayAnim(0);
				FaceScript.PlayAnim(0);
				HairScript.PlayAnim(1);
				HandScript.PlayAnim(1);
				
				break;
				case 3:
				Act2.SetActive(false);
				Body.SetActive(true);
				Face.SetActive(true);
				Hair.SetActive(true);
				Hand.SetActive(true);
				BodyScript.PlayAnim(0);
				FaceScript.PlayAnim(1);
				HairScript.PlayAnim(1);
				HandScript.PlayAnim(1);
				break;
				default:
				return;
				
			}
		}
		
		public void setDartTarget( Vector3 target )
		{
			DartTarget = target;
		}
		
		private void ShootDart(SpriteBase sp)
		{
			// With no target set, the chain stops here: no dart is thrown, EndPose is not reached,
			// and AnimLock stays set.
			if( DartTarget == Vector3.zero ) return;
			
			Act2Script.SetAnimCompleteDelegate(EndPose);
			Act2Script.PlayAnim(1);
			
			DartClone = GameObject.Instantiate( Dart ) as GameObject;
			// Depth comes from the target's x: x = -220.5 gives a z offset of 0 and x = 209.5
			// gives 1.
			DartClone.transform.position = DartOrgPos+new Vector3(0f, 0f, ( DartTarget.x - -220.5f) / 430.0f);
			DartClone.SetActive(true);
			DartClone.transform.parent = Dart.transform.parent;
			
			DartScript = DartClone.GetComponent<PackedSprite>();
			HOTween.To(DartClone.transform, shootTime, new TweenParms().Prop("position", new Vector3(DartTarget.x, DartTarget.y, DartClone.transform.position.z)).OnComplete(EndDart));
		}
		
		private void EndDart()
		{
			DartScript.PlayAnim(0);
			EmptyLoop( emptyLoopTime );
		}
		
		private void EndPose(SpriteBase sp)
		{
			// Clears the delegate so that a later replay of Act2 does not call EndPose again.
			Act2Script.SetAnimCompleteDelegate (null);
			if( isHappy )
			{
				playAnim(3, false);
			}
			else
			{
				playAnim(2, false);
			}
		}
		
		public void setAnimLock(bool b)
		{
			AnimLock = b;
		}
		public bool getAnimLock()
		{
			return AnimLock;
		}
		
		private void resetPose()
		{
			playAnim(0, false);
			setAnimLock(false);
			// The landed clone stays on the board at half alpha; DartScript refers to the most
			// recent clone.
			DartScript.Color = new Color(1f, 1f, 1f, 0.5f);
			// Clearing the target makes ShootDart a no-op until setDartTarget runs again.
			DartTarget = Vector3.zero;
		}
		
		private void EmptyLoop( float fTime )
		{
			// Tweens tempVal to 0 only to wait fTime seconds before calling resetPose.
			HOTween.To(this, fTime, new TweenParms().Prop ("tempVal", 0).OnComplete( resetPose ));
		}
		
		public float getShootTime()
		{
			return shootTime;
		}
		public float getEmptyLoopTime()
		{
			return emptyLoopTime;
		}
	}
	
	/// <summary>
	/// Swings TurnArrow's z rotation between ±LIMIT_ANGLE by chaining linear tweens through
	/// OnComplete. TurnEnd only sets fields, so the stop happens when the current swing finishes
	/// and TurnLoop runs once more without chaining.
	/// </summary>
	public class ARROW
	{
		private float LIMIT_ANGLE = 36.7f;
		private int step = 1;
		private float targetAngle;
		private float oneLoopTime = 0.25f;
		private bool isEnd;
		
		private GameObject TurnArrow;
		
		public void Init(GameObject Go)
		{
			TurnArrow = Go;
		}
		
		public void TurnStart()
		{
			isEnd = false;
			TurnLoop();
		}
		
		private void TurnLoop()
		{
			if( !isEnd )
			{
				// step starts at 1, so the first swing heads to -36.7° and later swings alternate
				// sides.
				step *= -1;
				targetAngle = LIMIT_ANGLE*step;
			}
			
			// DeltaAngle handles the 0-360 wrap of localEulerAngles. Duration scales with
			// distance, so a full 73.4° sweep takes oneLoopTime and a 36.7° move takes 0.125 s.
			float diffAngle = Mathf.DeltaAngle( TurnArrow.transform.localEulerAngles.z, targetAngle );
			float loopTime = Mathf.Abs(diffAngle/(LIMIT_ANGLE*2))*oneLoopTime;
			
			if( isEnd )
			{
				// Stops on whichever is nearer, the target or its mirror. From +36.7°, a target of
				// -29.36° is 66.06° away, so the arrow stops at +29.36°, which is 7.34° away.
				if( Mathf.Abs(diffAngle) > LIMIT_ANGLE )
				{
					diffAngle = Mathf.DeltaAngle( TurnArrow.transform.localEulerAngles.z, -targetAngle );
					loopTime = Mathf.Abs(diffAngle/(LIMIT_ANGLE*2))*oneLoopTime;
				}
				HOTween.To(TurnArrow.transform, loopTime, new TweenParms().Prop ("localEulerAngles", TurnArrow.transform.localEulerAngles + new Vector3(0f, 0f, diffAngle)).Ease(EaseType.Linear));
			}
			else
			{
				HOTween.To(TurnArrow.transform, loopTime, new TweenParms().Prop ("localEulerAngles", TurnArrow.transform.localEulerAngles + new Vector3(0f, 0f, diffAngle)).Ease(EaseType.Linear).OnComplete(TurnLoop));
			}
		}
		
		public void TurnEnd( float anglePercent )
		{
			isEnd = true;
			// Maps 0..1 onto -LIMIT_ANGLE..+LIMIT_ANGLE; for example 0.9 gives 73.4*0.9 - 36.7 =
			// 29.36°.
			targetAngle = LIMIT_ANGLE*2*( anglePercent ) - LIMIT_ANGLE;
		}
	}
	#endregion For. Nightclub
}

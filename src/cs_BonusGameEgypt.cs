/*
 * Runs a bonus round in which a trebuchet launches a ball along a scrolling course of trees,
 * treasures and a pyramid, and pays out the win held by cs_BonusRewardEgypt. Init builds the
 * reward object, and Play starts an intro animation whose completion (AnimFinished) unlocks
 * aiming. Dragging sets the arrow angle, and releasing runs GameAnimationPerformances, which asks
 * the reward for a target, derives a launch force from projectile range and follows the ball by
 * scrolling the course. Trigger and collision callbacks pay treasure scores, redirect the ball off
 * trees and end the round on landing, after which End, Close and Reset restore the shared physics
 * gravity and the scene. Each score step adds to totalScore so that the sum of payouts can be
 * checked against the reward total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_BonusGameEgypt : cs_BonusGameBase {

	
	/// <summary>
	/// Starting local x of the two background tiles; Reset puts them back here, one screen width
	/// apart.
	/// </summary>
	private static int[] BACK_POS_X = new int[]{0, 1280};
	
	private GameObject _move;
	
	/// <summary>
	/// Launch origin, taken from the ball's world x in Create; the targets below are world
	/// positions of scene objects.
	/// </summary>
	private float JUMP_START_X;
	private float JUMP_TARGET_TREE_1_X;
	private float JUMP_TARGET_TREE_2_X;
	/// <summary>
	/// Aim point set 400 units short of the pyramid's x; realPyramidLocX keeps the true x for the
	/// rolling limit.
	/// </summary>
	private float PyramidLocX;
	private float realPyramidLocX;
	
	private float JUMP_START_Y;
	private float JUMP_TARGET_TREE_1_Y;
	private float JUMP_TARGET_TREE_2_Y;
	private float PyramidLocY;
	
	/// <summary>
	/// Number of scene children named Tree0, Tree1 that Reset re-enables.
	/// </summary>
	private int TREE_NUM = 2;
	
	private GameObject[] _back = new GameObject[2];
	
	private cs_BonusRewardEgypt _bonusRewardEgypt;
	
	private BAR bar = new BAR();
	private ARROW arrow = new ARROW();
	private BALL ball = new BALL();
	
	private GameObject Egyptians;
	private PackedSprite EgyptiansScript;
	
	/// <summary>
	/// Gravity before the round; fire and Pause overwrite the global Physics.gravity, and End puts
	/// this value back.
	/// </summary>
	private Vector3 orgGravity = Physics.gravity;
	
	/// <summary>
	/// Set once the intro animation has finished, so aiming and release are accepted only after it.
	/// </summary>
	private bool isStart = false;
	
	/// <summary>
	/// Set when the shot is released; further touches are ignored until Reset.
	/// </summary>
	private bool isFire = false;
	
	/// <summary>
	/// Guards the end of the round so the final payout and PreEnd run once.
	/// </summary>
	private bool alreadyEnd = false;
	
	/// <summary>
	/// Once set, tree triggers no longer redirect the ball.
	/// </summary>
	private bool closeTree = false;
	
	private GameObject scoreBoard;
	private GameObject scoreFloor;
	
	private GameObject TreasureLight;
	private PackedSprite TreasureLightScript;
	
	/// <summary>
	/// Amount this class has paid out this round, compared with the reward's total to size the next
	/// payout.
	/// </summary>
	private int totalScore = 0;
	
	/// <summary>
	/// Launch angles are in radians; 0.29 is about 16.6 degrees and the lower clamp for the arrow,
	/// launch and bounce.
	/// </summary>
	public static float MIN_THEDA = 0.29f;
	
	/// <summary>
	/// Upper angle clamp, about 50.4 degrees.
	/// </summary>
	public static float MAX_THEDA = 0.88f;
	
	/// <summary>
	/// Treasures are children of Move named Treasure0 up to Treasure88.
	/// </summary>
	private int TreasureNum = 89;
	
	/// <summary>
	/// Vertical gravity used during flight and in the launch-force formula.
	/// </summary>
	private static float globalGravity = -300f;
	
	/// <summary>
	/// Horizontal travel the reward asks for, set in Play as a share of the distance to the aim
	/// point.
	/// </summary>
	private float allDistance;
	
	private GameObject helpText;
	
	
	/// <summary>
	/// Caches scene objects, reads launch and target positions, and sets up the score displays and
	/// treasures once; Init calls it on first use.
	/// </summary>
	public override void Create() {
		_isStart = false;
		HOTween.Init(true, true, true);
		
		bar.Init(_foreground.transform.Find("Move").Find("ScaleBarMask").gameObject, "BarMask", _foreground.transform.Find("Move").Find("Bar").gameObject);
		
		arrow.Init(_middle.transform.Find("TurnArrow").gameObject, "Arrow");
		
		ball.Init(_foreground.transform.Find("Move").Find("BallCollider").gameObject, "Ball");
		
		Egyptians = _foreground.transform.Find("Move").Find("Egyptians").gameObject;
		EgyptiansScript = Egyptians.GetComponent<PackedSprite>();
		EgyptiansScript.SetAnimCompleteDelegate(AnimFinished);
		
		ball.setTurnTrebuchet(_foreground.transform.Find("Move").Find("TurnTrebuchet").gameObject, "Trebuchet");
		
		JUMP_START_X = ball.getBallX();
		
		
		JUMP_TARGET_TREE_1_X = _foreground.transform.Find("Move").Find("Tree0").gameObject.transform.position.x;
		JUMP_TARGET_TREE_2_X = _foreground.transform.Find("Move").Find("Tree1").gameObject.transform.position.x;
		PyramidLocX = _foreground.transform.Find("Move").Find("Pyramid0").gameObject.transform.position.x - 400f;
		realPyramidLocX = _foreground.transform.Find("Move").Find("Pyramid0").gameObject.transform.position.x;
		
		JUMP_START_Y = ball.getBallY();
		JUMP_TARGET_TREE_1_Y = _foreground.transform.Find("Move").Find("Tree0").gameObject.transform.position.y;
		JUMP_TARGET_TREE_2_Y = _foreground.transform.Find("Move").Find("Tree1").gameObject.transform.position.y;
		PyramidLocY = _foreground.transform.Find("Move").Find("Pyramid0").gameObject.transform.position.y;
		
		_move = _foreground.transform.Find("Move").gameObject;
		
		_back[0] = _background.transform.Find("Bg0").gameObject;
		_back[1] = _background.transform.Find("Bg1").gameObject;
		
		// Running score shown in a fixed corner; a clone, so Reset's clone sweep removes it and
		// then rebuilds it.
		scoreBoard = (GameObject) Instantiate(_score, _score.transform.position, _score.transform.rotation);
		scoreBoard.transform.parent = _foreground.transform;
		ShowScore(scoreBoard, 0);
		scoreBoard.transform.Find("Anchor").transform.localPosition = new Vector3(-395f, 358f, 11f);
		
		scoreFloor = (GameObject) Instantiate(_score, _score.transform.position, _score.transform.rotation);
		// Floor payout popup, parked far off-screen until a landing pays the rest of the win.
		scoreFloor.transform.position = new Vector3(99999f, 99999f, 99999f);
		
		// Hides the template that every score popup is cloned from.
		HideScore(_score, 10);
		
		TreasureLight = _foreground.transform.Find("Move").Find("TreasureLight").gameObject;
		TreasureLightScript = TreasureLight.GetComponent<PackedSprite>();
		TreasureLightScript.SetFrame(0, 6);
		
		// Stops and rewinds each treasure's FadeOut and gives it a random frame from Random.value
		// * 4.
		for(int i = 0; i < TreasureNum; i++) {
			GameObject targetTreasure = _move.transform.Find("Treasure" + i).gameObject;
			targetTreasure.GetComponent<Animation>().Stop();
			targetTreasure.GetComponent<Animation>()["FadeOut"].time = 0f;
			PackedSprite targetTreasureScript = targetTreasure.GetComponent<PackedSprite>();
			targetTreasureScript.SetFrame(0, Mathf.FloorToInt(UnityEngine.Random.value * 4f));
		}
		
		helpText = _foreground.transform.Find("HelpText").gameObject;
		helpText.SetActive(false);
		
		_isCreate = true;
	}
	
	/// <summary>
	/// Creates the scene on first use, builds a new reward object for this play and records the
	/// current gravity for End.
	/// </summary>
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
		if (!_isCreate) {
			Create();
		}
        if (GameConfig.DEBUG) Debug.Log("Play : " + gamePlay);
		_bonusRewardEgypt = new cs_BonusRewardEgypt(gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		orgGravity = Physics.gravity;
	}
	
	/// <summary>
	/// Starts the intro animation; its completion reaches AnimFinished, which unlocks aiming.
	/// </summary>
	public override void Play() {
		
		_isStart = true;
		
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)Egyptians_SOUND.BUILDING), false);
		
		EgyptiansScript.PlayAnim((int)Egyptians_ANIM_ID.GO);
		// Example: aim x 5000, start x -300 and a dest percent of 0.5 give allDistance = 5300 *
		// 0.5 = 2650.
		allDistance = (PyramidLocX - JUMP_START_X) * _bonusRewardEgypt.getDestPositionPercent();
	}
	
	/// <summary>
	/// Input counts only while the intro has finished, the round is running and no shot has been
	/// fired.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param) {
		
		if (!isStart) {
			return;
		}
		
		if (!_isStart) {
			return;
		}
		
		if (isFire) {
			return;
		}
		
		switch (Param._mouseMode) {
		case "Drag":
			// The corrected pointer position turns the arrow, within the angle clamps.
			arrow.setAngleByVec(ClickPositionCorrection(Input.mousePosition));
			break;
		case "Down":
			break;
		// Release fires with the arrow's current angle; isFire, set in the coroutine, blocks
		// further touches.
		case "Up":
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)Egyptians_SOUND.ARROW), false);
			
			StartCoroutine("GameAnimationPerformances");
			helpText.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Trigger hits during flight: treasures pay a share of the win and pause the ball, and trees
	/// may redirect it.
	/// </summary>
	public override void TriggerAction(cs_TriggerBoxParam Param) {
		
		GameObject centerObj = Param._gameObject;
		
		switch (Param._triggerMode) {
		case "Enter":
			// Clamping the length keeps Substring from throwing on names shorter than the prefix.
			if(centerObj.name.Substring(0, Mathf.Clamp(8, 0, centerObj.name.Length)) == "Treasure") {
				cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
				GameObject clone = (GameObject)Instantiate(_score, _score.transform.position, _score.transform.rotation);
				clone.transform.parent = _move.transform;
				// Pays the share earned by the progress so far, at least 1 and at most a random
				// cap. Example: total 1000, progress 1100 over allDistance 2000 gives floor(1000 *
				// 1100 / 2200) - 0 = 500, and with a random value of 0.5 the cap is 10 + floor(0.5
				// * (1000 / 5 - 10)) = 105, so 105 is paid.
				int targetScore = Mathf.Clamp(Mathf.FloorToInt((float)_bonusRewardEgypt.GetTotalScore() * ((ball.getBallLocalX()-JUMP_START_X) / (allDistance*1.1f))) - totalScore, 1, 10 + Mathf.FloorToInt(UnityEngine.Random.value * ((_bonusRewardEgypt.GetTotalScore() - totalScore) / 5 - 10)));
				ShowScore(clone, targetScore, "Pop");
				clone.transform.position = new Vector3(centerObj.transform.position.x, centerObj.transform.position.y + 70f, centerObj.transform.position.z);
				clone.transform.localPosition = new Vector3(clone.transform.localPosition.x, clone.transform.localPosition.y, -20);
				totalScore += targetScore;
				_bonusRewardEgypt.AddPlayerGotScore(targetScore);
				ShowScore(scoreBoard, _bonusRewardEgypt.GetPlayerGotScore());
				
				// Freezes the ball while the popup plays; the Stay case or UnityAnimCompleted
				// resumes it after the countdown.
				ball.Pause(centerObj.name);
				
				TreasureLight.transform.position = centerObj.transform.position;
				TreasureLightScript.PlayAnim(0);
				
				centerObj.GetComponent<Animation>().Play();
				centerObj.GetComponent<PackedSprite>().Hide(true);
			} else if(centerObj.name.Substring(0, Mathf.Clamp(4, 0, centerObj.name.Length)) == "Tree" && !closeTree) {
				
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)Egyptians_SOUND.HIT_PYRAMID), false);
			
				// A reply of -1 sends the ball toward the pyramid and stops later tree bounces; 1
				// sends it toward Tree1; other values leave the flight unchanged.
				int jumpTree = _bonusRewardEgypt.getJumpTree();
				if(jumpTree == -1) {
					closeTree = true;
					// The horizontal distance left to the aim point, plus an offset for the height
					// gap clamped to between -1000 and 0.
					ball.Boncy(-ball.getVelocityAngle(), allDistance - ball.getBallLocalX() + Mathf.Clamp((PyramidLocY - ball.getBallY()) / -Mathf.Tan(ball.getVelocityAngle()), -1000, 0));
				} else if(jumpTree == 1) {
					ball.Boncy(-ball.getVelocityAngle(), JUMP_TARGET_TREE_2_X + Mathf.Clamp((JUMP_TARGET_TREE_2_Y - ball.getBallY()) / -Mathf.Tan(ball.getVelocityAngle()), -1000, 0) - ball.getBallLocalX());
				}
				
				// Disabling the collider lets each tree act once per round; Reset turns it back
				// on.
				centerObj.GetComponent<Collider>().enabled = false;
				PackedSprite centerObjSprite = centerObj.GetComponent<PackedSprite>();
				centerObjSprite.PlayAnim(0);
			}
			break;
		case "Stay":
			// Once the 0.3 s pause is over, the ball resumes and the "done" prefix stops the
			// treasure from matching again; Reset strips the prefix.
			if(centerObj.name.Substring(0, Mathf.Clamp(8, 0, centerObj.name.Length)) == "Treasure" && ball.Countdown()) {
				ball.Play();
				centerObj.name = "done" + centerObj.name;
			}
			break;
		case "Exit":
			break;
		}
	}
	
	/// <summary>
	/// Collisions end the round: a floor landing for a partial win, or a roll past the pyramid for
	/// a full win.
	/// </summary>
	public override void CollisionAction(cs_CollisionBoxParam Param) {
		
		GameObject centerObj = Param._gameObject;
		
		switch (Param._collisionMode) {
		case "Enter":
			// Counts only once the ball is within 1000 units of the requested distance, and only
			// when the win is not a full one.
			if(centerObj.name.Substring(0, Mathf.Clamp(5, 0, centerObj.name.Length)) == "Floor" && ball.getBallLocalX() - JUMP_START_X + 1000 > allDistance && _bonusRewardEgypt.getDestPositionPercent() < 1f) {
				int targetScore = _bonusRewardEgypt.GetTotalScore() - totalScore;
				// The round ends on the first such landing; later floor contacts are ignored.
				if (alreadyEnd) break;
				alreadyEnd = true;
				
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)Egyptians_SOUND.LAND), false);
				
				// With nothing left to pay, only the payout is skipped.
				if (targetScore > 0) {
					scoreFloor.transform.parent = _move.transform;
					ShowScore(scoreFloor, targetScore, "Pop");
					scoreFloor.transform.position = new Vector3(ball.getBallX(), ball.getBallY() + 70f, ball.getBallZ());
					totalScore += targetScore;
					_bonusRewardEgypt.AddPlayerGotScore(targetScore);
					ShowScore(scoreBoard, _bonusRewardEgypt.GetPlayerGotScore());
				}
				
				ball.Stop();
				StartCoroutine("PreEnd");
			}
			break;
		case "Stay":
			// Full win: this branch checks no object name. The ball is kept rolling until it is
			// 300 units past the pyramid, and then the rest of the win is paid.
			if(_bonusRewardEgypt.getDestPositionPercent() == 1f) {
				if(ball.getBallLocalX() < realPyramidLocX + 300f) {
					ball.Roll();
				} else {
					if(!alreadyEnd) {
						alreadyEnd = true;
						
						cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
						cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
						cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)Egyptians_SOUND.GET_BONUS_WIN), false);
						
						int targetScore = _bonusRewardEgypt.GetTotalScore() - totalScore;
						// With nothing left to pay, only the payout is skipped.
						if (targetScore > 0) {
							scoreFloor.transform.parent = _move.transform;
							ShowScore(scoreFloor, targetScore, "Pop");
							scoreFloor.transform.position = new Vector3(ball.getBallX(), ball.getBallY() + 70f, ball.getBallZ() - 2f);
							totalScore += targetScore;
							_bonusRewardEgypt.AddPlayerGotScore(targetScore);
							ShowScore(scoreBoard, _bonusRewardEgypt.GetPlayerGotScore());
						}
						
						ball.Stop();
						StartCoroutine("PreEnd");
					}
				}
			}
			break;
		case "Exit":
			break;
		}
	}
	
	/// <summary>
	/// Fires the shot and then scrolls the course so that the ball stays at the same screen x.
	/// </summary>
	IEnumerator GameAnimationPerformances() {
		isFire = true;
		
		EgyptiansScript.PlayAnim((int)Egyptians_ANIM_ID.ARROW);
		
		// Picks the distance to feed into the force formula: the aim point, Tree0, Tree1, or the
		// plain allDistance for any other reply. Each adds the height gap divided by tan(angle),
		// which is about +200 for a 200-unit gap at 45 degrees.
		int tempTarget = _bonusRewardEgypt.getJumpTree();
		float tempForce = 0f;
		if(tempTarget == -1) {
			tempForce = ball.setFire(arrow.getAngle(), allDistance + (PyramidLocY - JUMP_START_Y) / Mathf.Tan(arrow.getAngle()));
		} else if(tempTarget == 0) {
			tempForce = ball.setFire(arrow.getAngle(), JUMP_TARGET_TREE_1_X - JUMP_START_X + (JUMP_TARGET_TREE_1_Y - JUMP_START_Y) / Mathf.Tan(arrow.getAngle()));
		} else if(tempTarget == 1) {
			tempForce = ball.setFire(arrow.getAngle(), JUMP_TARGET_TREE_2_X - JUMP_START_X + (JUMP_TARGET_TREE_2_Y - JUMP_START_Y) / Mathf.Tan(arrow.getAngle()));
		} else {
			tempForce = ball.setFire(arrow.getAngle(), allDistance);
		}
		bar.stopScallTo(tempForce);
		
		// Matches the 0.2 s trebuchet swing before the ball is released.
		yield return new WaitForSeconds(0.2f);
		
		arrow.unShowArrow();
		
		// Follows the ball each frame until its local x reaches 6134.
		while(ball.getBallLocalX() < 6134f) {
			// With the ball at its reset x of -297.0937 the offset is 0, which is where Reset puts
			// Move.
			_move.transform.localPosition = new Vector3(-ball.getBallLocalX() - 297.0937f, 0f, 20f);
			for(int i=0; i < _back.Length; i++) {
				// Tiles wrap every 2560 units; the 1280 * 10 term keeps the dividend positive for
				// C#'s %. Example: offset -500 puts tile 0 at 12300 % 2560 - 1280 = 780 and tile 1
				// at -500.
				_back[i].transform.localPosition = new Vector3((-ball.getBallLocalX() - 297.0937f + 1280 * (i+10)) % 2560f - 1280f, 0f, 55f);
			}
			yield return 1;
		}
	}
	
	/// <summary>
	/// Stops tree redirects and waits 2 s so that the landing and payout can be seen before End.
	/// </summary>
	IEnumerator PreEnd() {
		closeTree = true;
		yield return new WaitForSeconds(2f);
		End();
	}
	
	/// <summary>
	/// Runs on each Egyptians animation end, but only the first after Reset unlocks aiming: it
	/// starts the power bar loop and shows the bar, arrow and help.
	/// </summary>
	private void AnimFinished(SpriteBase sp) {
		if(isStart) return;
		
		isStart = true;
		bar.StartScall();
		bar.ShowBar();
		arrow.ShowArrow();
		ball.setTrebuchetFram(0);
		helpText.SetActive(true);
	}
	
	/// <summary>
	/// Called when a score popup's animation ends: hides its parent and resumes a paused ball if
	/// the 0.3 s countdown is over.
	/// </summary>
	public override void UnityAnimCompleted(GameObject GObj) {
		HideScore(GObj.transform.parent.gameObject, 10);
		if(ball.Countdown()) {
			ball.Play();
		}
	}
	
	/// <summary>
	/// Reports the player's score and sends the collect request, marks the round stopped and
	/// restores the gravity recorded in Init.
	/// </summary>
	public override void End() {
		_bonusGame_info.SetEndInfo(_bonusRewardEgypt.GetPlayerGotScore(), _bonusRewardEgypt.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardEgypt.GetPlayerNowTotalReward());
		_isStart = false;
		
		Physics.gravity = orgGravity;
		
		StartCoroutine("CheckSkipEnd");
	}
	
	/// <summary>
	/// Resets the scene, sends the leave request and drops the reward object, so Init must run
	/// before the next Play.
	/// </summary>
	public override void Close() {
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardEgypt.GetPlayerNowTotalReward());
		_bonusRewardEgypt = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	
	/// <summary>
	/// Returns every moved object, flag and treasure to its start state so the scene can be played
	/// again.
	/// </summary>
	public override void Reset() {
		
		_bonusGame_info.SetStartInfo();
		
		_move.transform.localPosition = new Vector3(0f, 0f, 20f);
		_move.transform.localEulerAngles = Vector3.zero;
		_move.transform.localScale = Vector3.one;
		
		for(int i=0; i < _back.Length; i++) {
			_back[i].transform.localPosition = new Vector3(BACK_POS_X[i], 0f, 50f);
			_back[i].transform.localEulerAngles = Vector3.zero;
			_back[i].transform.localScale = Vector3.one;
		}
		
		bar.reInit();
		arrow.reInit();
		ball.reInit();
		
		EgyptiansScript.StopAnim();
		
		isStart = false;
		isFire = false;
		alreadyEnd = false;
		closeTree = false;
		
		TreasureLight.transform.localPosition = new Vector3(-113.6299f, 171.0409f, 0f);
		TreasureLight.transform.localEulerAngles = Vector3.zero;
		TreasureLight.transform.localScale = Vector3.one;
		TreasureLightScript.StopAnim();
		TreasureLightScript.SetFrame(0, 6);
		
		for(int i = 0; i < TreasureNum; i++) {
			GameObject targetTreasure;
			// Treasures collected last round carry the "done" prefix; renaming them back lets the
			// Treasure prefix match again.
			if(_move.transform.Find("Treasure" + i) != null) {
				targetTreasure = _move.transform.Find("Treasure" + i).gameObject;
			} else if(_move.transform.Find("doneTreasure" + i) != null) {
				targetTreasure = _move.transform.Find("doneTreasure" + i).gameObject;
				targetTreasure.name = "Treasure" + i;
			} else {
				continue;
			}
			targetTreasure.GetComponent<Animation>().Stop();
			targetTreasure.GetComponent<Animation>()["FadeOut"].time = 0f;
			PackedSprite targetTreasureScript = targetTreasure.GetComponent<PackedSprite>();
			targetTreasureScript.Hide(false);
			targetTreasureScript.SetFrame(0, Mathf.FloorToInt(UnityEngine.Random.value * 4f));
			targetTreasureScript.Color = new Color(1f, 1f, 1f, 1f);
		}
		
		for(int i = 0; i < TREE_NUM; i++) {
			GameObject targetTree = _move.transform.Find("Tree" + i).gameObject;
			targetTree.GetComponent<Collider>().enabled = true;
			PackedSprite targetTreeScript = targetTree.GetComponent<PackedSprite>();
			targetTreeScript.StopAnim();
		}
		
		totalScore = 0;
		
		GameObject tempObj;
		// Removes instantiated popups and scoreboards from the foreground and Move, walking from
		// the last child down.
		for(int i=_foreground.transform.childCount-1; i>=0; i--) {
			tempObj = _foreground.transform.GetChild(i).gameObject;
			if (tempObj.name.EndsWith("(Clone)")) Destroy(tempObj);
		}
		
		GameObject move = _foreground.transform.Find("Move").gameObject;
		for(int i=move.transform.childCount-1; i>=0; i--) {
			tempObj = move.transform.GetChild(i).gameObject;
			if (tempObj.name.EndsWith("(Clone)")) Destroy(tempObj);
		}
		
		// Rebuilds the scoreboard and the parked floor popup exactly as Create does.
		scoreBoard = (GameObject) Instantiate(_score, _score.transform.position, _score.transform.rotation);
		scoreBoard.transform.parent = _foreground.transform;
		ShowScore(scoreBoard, 0);
		scoreBoard.transform.Find("Anchor").transform.localPosition = new Vector3(-395f, 358f, 11f);
		
		scoreFloor = (GameObject) Instantiate(_score, _score.transform.position, _score.transform.rotation);
		scoreFloor.transform.position = new Vector3(99999f, 99999f, 99999f);
	}
	
	public override void SetAutoEndScore() {
		_bonusRewardEgypt.SetPlayerAutoScore();
	}
	
	/// <summary>
	/// Drives the ball's rigidbody flight, its spin, the trebuchet swing and the pause and resume
	/// around treasure hits.
	/// </summary>
	public class BALL {
		
		private GameObject _ball;
		private GameObject _ballChild;
		private Rigidbody _rigidbody;
		private GameObject _turnTrebuchet;
		private GameObject _trebuchet;
		private PackedSprite _trebuchetSprite;
		
		private float _angle;
		
		private float _distance;
		
		private float _force;
		
		private Vector3 nowVelocity;
		
		private float pauseTime;
		
		/// <summary>
		/// Looping spin of the ball sprite, started at launch and paused on Stop.
		/// </summary>
		private Sequence seq;
		
		
		/// <summary>
		/// True between Pause and Play; it keeps a repeated Pause from overwriting the saved
		/// velocity with zero.
		/// </summary>
		private bool isPause = false;
		
		public void Init(GameObject tBGObj, string childName) {
			_ball = tBGObj;
			_rigidbody = _ball.GetComponentInChildren<Rigidbody>();
			_rigidbody.useGravity = false;
			_ballChild = _ball.transform.Find(childName).gameObject;
			_ballChild.GetComponent<PackedSprite>().Hide(true);
			
			// Spins from z 270 to 0 in 1.5 s, jumps to 359 and turns to 270 in 0.5 s, then
			// restarts through BallLoop: about one turn every 2 s.
			seq = new Sequence(new SequenceParms().AutoKill(false));
			seq.Append(HOTween.To(_ballChild.transform, 1.5f, new TweenParms().Prop("eulerAngles", new Vector3 (0f, 0f, 0f)).Ease(EaseType.Linear)));
			seq.Append(HOTween.To(_ballChild.transform, 0f, new TweenParms().Prop("eulerAngles", new Vector3 (0f, 0f, 359f)).Ease(EaseType.Linear)));
			seq.Append(HOTween.To(_ballChild.transform, 0.5f, new TweenParms().Prop("eulerAngles", new Vector3 (0f, 0f, 270f)).Ease(EaseType.Linear).OnComplete(BallLoop)));
			seq.autoKillOnComplete = false;
		}
		
		private void BallLoop() {
			seq.Restart();
			seq.Play();
		}
		
		public void setTrebuchetFram(int frame) {
			_trebuchetSprite.SetFrame(0, frame);
		}
		
		public void setTurnTrebuchet(GameObject tBGObj, string childName) {
			_turnTrebuchet = tBGObj;
			_trebuchet = _turnTrebuchet.transform.Find(childName).gameObject;
			_trebuchetSprite = _trebuchet.GetComponentInChildren<PackedSprite>();
			setTrebuchetFram(1);
		}
		
		/// <summary>
		/// Clamps the angle to the theta range and the distance to between 1000 and 6993.6416,
		/// computes the force and swings the trebuchet for 0.2 s before fire. The force is returned
		/// for the power bar.
		/// </summary>
		public float setFire(float angle, float distance) {
			_angle = Mathf.Clamp(angle, MIN_THEDA, MAX_THEDA);
			_distance = Mathf.Clamp(distance, 1000, 6993.6416f);
			countVelocity();
			HOTween.To(_turnTrebuchet.transform, 0.2f, new TweenParms().Prop("eulerAngles", new Vector3 (0f, 0f, -90f)).Ease(EaseType.Linear).OnComplete(fire));
			return _force;
		}
		
		/// <summary>
		/// Shows the ball, switches to game gravity and sets the launch velocity from the angle and
		/// force.
		/// </summary>
		private void fire() {
			ShowBall();
			seq.Play();
			
			setTrebuchetFram(1);
			
			Physics.gravity = new Vector3(0f, globalGravity, 0f);
			_rigidbody.useGravity = true;
			_rigidbody.velocity = new Vector3(Mathf.Cos(_angle) * _force, Mathf.Sin(_angle) * _force, 0f);
		}
		
		/// <summary>
		/// Re-aims the ball in flight with the same clamps; a negative angle, as the tree hits
		/// pass, clamps up to MIN_THEDA.
		/// </summary>
		public void Boncy(float angle, float distance) {
			_angle = Mathf.Clamp(angle, MIN_THEDA, MAX_THEDA);
			_distance = Mathf.Clamp(distance, 1000, 6993.6416f);
			countVelocity();
			
			_ball.transform.position = new Vector3(_ball.transform.position.x, _ball.transform.position.y, _ball.transform.position.z);
			_rigidbody.velocity = new Vector3(Mathf.Cos(_angle) * _force, Mathf.Sin(_angle) * _force, 0f);
		}
		
		/// <summary>
		/// Leaves the ball alone while it rises faster than 10; otherwise it flattens the motion
		/// and keeps x speed at least 300, so 120 becomes 300 and 450 stays 450.
		/// </summary>
		public void Roll() {
			if(_rigidbody.velocity.y > 10f) {
				return;
			} else {
				_rigidbody.velocity = new Vector3(Mathf.Clamp(_rigidbody.velocity.x, 300f, _rigidbody.velocity.x), 0f, 0f);
			}
		}
		
		/// <summary>
		/// Level-ground range formula solved for speed, v = sqrt(g * d / sin 2θ). Example: d 1000
		/// at 0.29 rad gives sqrt(300000 / 0.548), about 740.
		/// </summary>
		private void countVelocity() {
			_force = Mathf.Pow(Mathf.Abs((-globalGravity * _distance) / (2f * Mathf.Cos(_angle) * Mathf.Sin(_angle))), 0.5f) * 1f;
		}
		
		/// <summary>
		/// The flight angle from the velocity, clamped; a falling ball reports MIN_THEDA.
		/// </summary>
		public float getVelocityAngle() {
			return Mathf.Clamp(Mathf.Atan2(_rigidbody.velocity.y, _rigidbody.velocity.x), MIN_THEDA, MAX_THEDA);
		}
		
		public float getBallX() {
			return _ball.transform.position.x;
		}
		
		public float getBallLocalX() {
			return _ball.transform.localPosition.x;
		}
		
		public float getBallY() {
			return _ball.transform.position.y;
		}
		
		public float getBallZ() {
			return _ball.transform.position.z;
		}
		
		public void ShowBall() {
			_ballChild.GetComponent<PackedSprite>().Hide(false);
		}
		
		/// <summary>
		/// Each hit restarts the 0.3 s timer; velocity is saved only on the first hit of a pause.
		/// </summary>
		public void Pause(string s) {
			pauseTime = Time.time;
			if(!isPause) {
				nowVelocity = _rigidbody.velocity;
			}
			isPause = true;
			_rigidbody.velocity = Vector3.zero;
			Physics.gravity = Vector3.zero;
		}
		
		/// <summary>
		/// Before 0.3 s has passed, it keeps zeroing velocity and gravity so the ball stays frozen
		/// and returns false.
		/// </summary>
		public bool Countdown() {
			if(Time.time > pauseTime + 0.3f) {
				return true;
			}
			_rigidbody.velocity = Vector3.zero;
			Physics.gravity = Vector3.zero;
			return false;
		}
		
		/// <summary>
		/// Restores the saved velocity and game gravity only when the ball is paused.
		/// </summary>
		public void Play() {
			if(!isPause) return;
			isPause = false;
			_rigidbody.velocity = nowVelocity;
			Physics.gravity = new Vector3(0f, globalGravity, 0f);
		}
		
		/// <summary>
		/// Removes vertical speed, halts the spin loop and eases the sprite half a turn over 1 s.
		/// </summary>
		public void Stop() {
			_rigidbody.velocity = new Vector3(_rigidbody.velocity.x, 0f, _rigidbody.velocity.z);
			
			seq.Pause();
			HOTween.To(_ballChild.transform, 1, new TweenParms().Prop("eulerAngles", new Vector3 (0f, 0f, _ballChild.transform.eulerAngles.z - 180f)).Ease(EaseType.EaseOutQuad));
		}
		
		/// <summary>
		/// Puts the ball and trebuchet back at their start transforms, hides the ball, turns
		/// gravity off and rewinds the spin.
		/// </summary>
		public void reInit() {
			
			_ball.transform.localPosition = new Vector3(-297.0937f, 32.019f, 15f);
			_ball.transform.localEulerAngles = Vector3.zero;
			_ball.transform.localScale = Vector3.one;
			
			_ballChild.GetComponent<PackedSprite>().Hide(true);
			_ballChild.transform.localPosition = Vector3.zero;
			_ballChild.transform.localEulerAngles = new Vector3 (0f, 0f, 270f);
			_ballChild.transform.localScale = Vector3.one;
			
			_rigidbody.useGravity = false;
			_rigidbody.velocity = Vector3.zero;
			
			_turnTrebuchet.transform.localPosition = new Vector3(-332.4432f, -244.3105f, -15f);
			_turnTrebuchet.transform.localEulerAngles = Vector3.zero;
			_turnTrebuchet.transform.localScale = Vector3.one;
			
			_trebuchet.transform.localPosition = new Vector3(-148.8835f, 111.9877f, 0f);
			_trebuchet.transform.localEulerAngles = Vector3.zero;
			_trebuchet.transform.localScale = Vector3.one;
			
			setTrebuchetFram(1);
			
			seq.Restart();
			seq.Pause();
			
			isPause = false;
		}
		
	}
	
	/// <summary>
	/// Power bar whose mask x scale cycles continuously and then settles to match the computed
	/// launch force.
	/// </summary>
	public class BAR {
		
		/// <summary>
		/// Forces at or below 1100 map to a full mask scale of 1, and those at or above 1850 to 0.
		/// </summary>
		private static float minForce = 1100f;
		
		private static float maxForce = 1850f;
		
		private GameObject _scallBar;
		private GameObject _barMask;
		private GameObject _bar;
		
		private Sequence seq;
		
		public void Init(GameObject tBGObj, string childName, GameObject realBar) {
			_scallBar = tBGObj;
			_barMask = tBGObj.transform.Find(childName).gameObject;
			_bar = realBar;
			_barMask.GetComponent<PackedSprite>().Hide(true);
			_bar.GetComponent<PackedSprite>().Hide(true);
			
			
			// Shrinks the mask's x scale to 0 in 0.2 s; BarLoop restarts it, so it cycles until
			// stopScallTo.
			seq = new Sequence(new SequenceParms().AutoKill(false));
			seq.Append(HOTween.To(_scallBar.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(0f, 1f, 1f)).Ease(EaseType.Linear).OnComplete(BarLoop)));
			seq.autoKillOnComplete = false;
		}
		
		public void StartScall() {
			seq.Play();
		}
		
		public void BarLoop() {
			seq.Restart();
			seq.Play();
		}
		
		public void ShowBar() {
			_barMask.GetComponent<PackedSprite>().Hide(false);
			_bar.GetComponent<PackedSprite>().Hide(false);
		}
		
		/// <summary>
		/// Maps force to a scale: 1475 gives 1 - 375 / 750 = 0.5, and any force under 1100 clamps
		/// to 1.
		/// </summary>
		public void stopScallTo(float force) {
			float percent = Mathf.Clamp01(1f - (force - minForce)/(maxForce - minForce));
			
			seq.Pause();
			float tempSpeed;
			// Above the target it tweens straight down; equal scales need no tween.
			if(_scallBar.transform.localScale.x > percent) {
				tempSpeed = 0.2f * (percent - _scallBar.transform.localScale.x);
				HOTween.To(_scallBar.transform, tempSpeed, "localScale", new Vector3(percent, 1f, 1f));
			} else if(_scallBar.transform.localScale.x < percent) {
				// Below the target it finishes the cycle to 0, jumps to full and then comes down
				// to the target, as if the loop had carried on.
				Sequence tempSeq = new Sequence(new SequenceParms());
				
				tempSpeed = 0.2f * (_scallBar.transform.localScale.x);
				tempSeq.Append(HOTween.To(_scallBar.transform, tempSpeed, "localScale", new Vector3(0f, 1f, 1f)));
				
				tempSpeed = 0.2f * (percent);
				tempSeq.Append(HOTween.To(_scallBar.transform, 0f, "localScale", new Vector3(1f, 1f, 1f)));
				
				tempSeq.Append(HOTween.To(_scallBar.transform, tempSpeed, "localScale", new Vector3(percent, 1f, 1f)));
				tempSeq.Play();
			}
		}
		
		public void reInit() {
			_scallBar.transform.localPosition = new Vector3(-390.1531f, 129.3498f, 17f);
			_scallBar.transform.localEulerAngles = Vector3.zero;
			_scallBar.transform.localScale = Vector3.one;
			
			_barMask.GetComponent<PackedSprite>().Hide(true);
			_bar.GetComponent<PackedSprite>().Hide(true);
			
			seq.Restart();
			seq.Pause();
		}
	}
	
	/// <summary>
	/// Aiming arrow; it keeps its angle in degrees and gives radians to the launch.
	/// </summary>
	public class ARROW {
		
		private GameObject _turnArrow;
		
		private GameObject _arrow;
		
		private float angle;
		
		public void Init(GameObject tBGObj, string childName) {
			_turnArrow = tBGObj;
			_arrow = _turnArrow.transform.Find(childName).gameObject;
			_arrow.GetComponent<PackedSprite>().Hide(true);
			angle = MIN_THEDA * 180f / 3.14159265359f;
			_turnArrow.transform.eulerAngles = new Vector3(0, 0, angle);
		}
		
		/// <summary>
		/// Angle from the arrow pivot to the pointer. Example: an offset of (100, 100) gives 45,
		/// and (-100, 100) gives 135, which is mirrored to 45.
		/// </summary>
		public void setAngleByVec(Vector3 v) {
			v = v - _turnArrow.transform.position;
			angle = Mathf.Atan2(v.y, v.x) * 180f / 3.14159265359f;
			if(angle > 90f && angle < 180f) {
				angle = 180f - angle;
			}
			
			// Pointers below the pivot give negative angles and clamp to the minimum of about 16.6
			// degrees.
			if(angle < MIN_THEDA * 180f / 3.14159265359f) {
				angle = MIN_THEDA * 180f / 3.14159265359f;
			} else if(angle > MAX_THEDA * 180f / 3.14159265359f) {
				angle = MAX_THEDA * 180f / 3.14159265359f;
			}
			_turnArrow.transform.eulerAngles = new Vector3(0, 0, angle);
		}
		
		public float getAngle() {
			// Converts back to radians for setFire and the distance formulas.
			return angle * 3.14159265359f / 180f;
		}
		
		public void ShowArrow() {
			_arrow.GetComponent<PackedSprite>().Hide(false);
		}
		
		public void unShowArrow() {
			_arrow.GetComponent<PackedSprite>().Hide(true);
		}
		
		public void reInit() {
			angle = MIN_THEDA * 180f / 3.14159265359f;
			_turnArrow.transform.localPosition = new Vector3(-297.5733f, 59.86122f, 18f);
			_turnArrow.transform.localEulerAngles = new Vector3(0, 0, angle);
			_turnArrow.transform.localScale = Vector3.one;
			unShowArrow();
		}
	}
}

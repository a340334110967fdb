/*
 * Runs a scripted bonus round: a player sprite moves along a scrolling road and throws food to
 * people in front of houses. At each intersection the player taps an arrow, and the round then
 * continues, stops at an obstacle, or ends at a restaurant goal before the reward is collected.
 * The outer class is a state machine: Init builds the reward object and hands it to GameManager,
 * and Play starts the GameAnimationPerformances coroutine. Each state either starts a new copy of
 * that coroutine with the next state or waits for TouchAction to pick one. GameManager owns the
 * road, houses, people, trees, crossroads and the remaining-person count, which decides when
 * houses run out and whether the goal is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using System.Xml.Serialization;

public class cs_BonusGameXmasRestaurant : cs_AbstractBonusGameBase
{

	/// <summary>
	/// Scroll distances in local units. BASE_ROAD_SCROLL_X is used for the first stretch of road
	/// and ADD_ROAD_SCROLL_X for each stretch after a crossing.
	/// </summary>
	private const int BASE_ROAD_SCROLL_X = 3780;
	private const int ADD_ROAD_SCROLL_X = 3300;
	private const int GOAL_SCROLL_X = 2100;
	private const int INTERSECTION_CROSS_SCROLL_X = 2000;
	private const int INTERSECTION_STOP_SCROLL_X = 1200;
	/// <summary>
	/// Speeds are units per tenth of a second, used as distance / speed * 0.1 with integer division
	/// first. For example, 3780 / 80 = 47, which gives 4.7 seconds.
	/// </summary>
	private const int ROAD_RUNNING_SPEED = 80;
	private const int CROSS_RUNNING_SPEED = 100;
	private const int STOP_RUNNING_SPEED = 60;
	/// <summary>
	/// The first house sits at x 640 and each later one is 560 further on. The coroutine uses the
	/// same spacing to track how far the player has run.
	/// </summary>
	private const int FIRST_HOUSE_POS_X = 640;
	private const int HOUSE_INTERVAL_X = 560;
	/// <summary>
	/// Upper limits on houses per stretch. GetMaxHouse lowers them further when fewer people
	/// remain.
	/// </summary>
	private const int BASE_ROAD_MAX_HOUSE_NUM = 4;
	private const int ADD_ROAD_MAX_HOUSE_NUM = 3;

	private cs_BonusRewardXmasRestaurant _bonusRewardXmasRestaurant;
	/// <summary>
	/// These helpers are created with the component, so they exist before Create binds them to
	/// scene objects.
	/// </summary>
	private GameManager gameManager = new GameManager();
	private ScoreBoard scoreBoard = new ScoreBoard();
	private Building restaurant = new Building();
	private Player player;
	private Waiter waiter;
	private AudioHelper audioHelper = new AudioHelper();
	/// <summary>
	/// Current state, read by both GameAnimationPerformances and TouchAction.
	/// </summary>
	private enumGameStatus playStatus;
	/// <summary>
	/// Arrow index of the last tap, or -1 when none has been made. It is passed to
	/// Player.RunCrossRoad.
	/// </summary>
	private int last_select = -1;
	/// <summary>
	/// Houses passed in the current stretch. The GOAL state uses it to place the restaurant just
	/// ahead of the player.
	/// </summary>
	private int runningHouseNo = 0;

	#region function
	/// <summary>
	/// Binds the helper objects to named children of the _middle, _background and _foreground
	/// roots. A missing child makes Find return null, and the following .gameObject then throws.
	/// </summary>
	private void CreateBonusGameData()
	{
		//Player
		player = new Player(_middle.transform.Find("player").gameObject);
		GameObject layerObj = _background.transform.Find("houseLayer").gameObject;
		waiter = new Waiter(layerObj.transform.Find("waiter").gameObject);

		restaurant.SetGameObject(layerObj.transform.Find("restaurant").gameObject, true);

		// Both delegates must be set before Setup, because Setup calls setTotalScore(0), which
		// invokes the total-score delegate at once.
		scoreBoard.SetTotalScoreFunc(ShowScore);
		scoreBoard.SetAddScoreFunc(ShowScore);
		// _score is kept as the template that is cloned for each score popup.
		scoreBoard.SetOrgScore(ref _score);
		scoreBoard.Setup(_foreground);

		// Builds the crossroads, houses, people and floor tiles once. Later rounds reuse them
		// through Reset.
		gameManager.SetupObj(_foreground, _middle, _background);
	}

	private void ResetMemberData()
	{
		// Puts the state machine back at the intro state, so the next Play starts from the
		// beginning.
		playStatus = enumGameStatus.REDAY;
		last_select = -1;
	}
	#endregion
	#region override function
	private void Start()
	{
		if (!_isCreate) {
		}
	}

	/// <summary>
	/// _isCreate makes Init build the scene bindings only the first time.
	/// </summary>
	override public void Create()
	{
		_isStart = false;
		HOTween.Init(true, true, true);
		CreateBonusGameData();

		_isCreate = true;
	}

	/// <summary>
	/// Each call makes a fresh reward object. GameManager reads its food count into remainPerson,
	/// and GameManager.Reset does not clear that count, so Init is what refills it.
	/// </summary>
	override public void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if (!_isCreate) {
			Create();
		}
		_bonusRewardXmasRestaurant = new cs_BonusRewardXmasRestaurant(gameLevel, gamePlay, rewardParams, maxContainerNum);

		gameManager.SetRewardData(_bonusRewardXmasRestaurant);

		ResetMemberData();
		InitialMusic();

		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}

	override public void Play()
	{
		// The state is REDAY at this point, so the coroutine begins with the intro.
		_isStart = true;

		_bonusGame_info.visible = false;
		StartCoroutine("GameAnimationPerformances");
	}

	override public void End()
	{
		// Shows the end panel with the score and line bet, then reports the total reward before
		// CheckSkipEnd starts.
		_bonusGame_info.SetEndInfo(_bonusRewardXmasRestaurant.GetPlayerGotScore(), _bonusRewardXmasRestaurant.GetLineBet());
		_bonusGame_info.visible = true;

		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardXmasRestaurant.GetPlayerNowTotalReward());

		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}

	/// <summary>
	/// Reset runs before the leave message. The reward object is then dropped, so End and
	/// SetAutoEndScore need another Init before they can run again.
	/// </summary>
	override public void Close()
	{
		Reset();

		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardXmasRestaurant.GetPlayerNowTotalReward());
		_bonusRewardXmasRestaurant = null;

		cs_slot_main.getInstance.ShowSlot();
	}


	/// <summary>
	/// Returns every helper to its starting layout and state.
	/// </summary>
	override public void Reset()
	{
		_bonusGame_info.SetStartInfo();

		player.Reset();
		waiter.Reset();

		scoreBoard.Reset();
		restaurant.Reset();
		gameManager.Reset();

		ResetMemberData();

		GameObject child;
		// Destroys direct children of the foreground whose names end in "(Clone)", the suffix
		// Unity gives Instantiate copies that were not renamed. The loop walks from the last index
		// down to the first.
		for (int i = _foreground.transform.childCount - 1; i >= 0; i--) {
			child = _foreground.transform.GetChild(i).gameObject;

			if (child.name.EndsWith("(Clone)")) {
				UnityEngine.GameObject.Destroy(child);
			}
		}
	}

	override public void SetAutoEndScore()
	{
		_bonusRewardXmasRestaurant.SetPlayerAutoScore();
	}

	/// <summary>
	/// Only "Up" does anything, and only in the INTERSECTION state, so taps made while an animation
	/// plays are ignored.
	/// </summary>
	override public void TouchAction(cs_TouchBoxParam Param)
	{
		switch (Param._mouseMode) {
		case "Drag":
			break;
		case "Down":
			break;
		case "Up":
			if (playStatus != enumGameStatus.INTERSECTION) {
				return;
			}
			audioHelper.PlaySound(enumEffectSound.SELECT_INTERSECTION);

			// The index comes from the sixth character of the tapped object's name. BuildOneArrow
			// names arrows "arrow0" to "arrow2", so for "arrow2" the result is 2.
			int select = System.Int32.Parse(Param._gameObject.name[5].ToString());
			last_select = select;
			// SelectIntersection decides between crossing and stopping. The arrow only chooses
			// which branch the animation takes.
			if (gameManager.SelectIntersection(select)) {
				playStatus = enumGameStatus.CROSS_INTERSECTION;
			}
			else {
				playStatus = enumGameStatus.STOP_INTERSECTION;
			}
			// A new coroutine is needed here because the RUN_MAIN_ROAD branch ends without one
			// after it sets INTERSECTION.
			StartCoroutine("GameAnimationPerformances");
			break;
		}
	}
	#endregion
	private void InitialMusic()
	{
		audioHelper.PlayMusic();
	}
	/// <summary>
	/// Each call handles one state, and most states finish by starting a fresh copy for the next
	/// state. There is no case for INTERSECTION: the chain stops there until TouchAction restarts
	/// it.
	/// </summary>
	private IEnumerator GameAnimationPerformances()
	{
		// Read once on entry. The CROSS and STOP branches therefore use the type of the stretch
		// just run, because ResetCrossRoad changes it only after RunCrossRoad has started.
		enumRoadType roadType = gameManager.GetRoadType();

		switch (playStatus) {
		case enumGameStatus.REDAY:
			yield return new WaitForSeconds(0.4f);
			player.PlayStart();
			// Trees for every stretch are placed once here, after the reward data has set the
			// person count.
			gameManager.SetupTree();

			playStatus = enumGameStatus.RUN_MAIN_ROAD;
			StartCoroutine("GameAnimationPerformances");
			break;
		case enumGameStatus.RUN_MAIN_ROAD:
			bool bGoal = false;
			bool bRoadEnd = false;
			// cnt is 4 on the base road and 3 otherwise, including GOAL. On a GOAL stretch,
			// remainPerson is 1, so the loop breaks after the first throw.
			bool baseRoad = (gameManager.GetRoadType() == enumRoadType.BASE_SCORE) ? true : false;
			int cnt = baseRoad ? 4 : 3;
			int total_moveX = baseRoad ? BASE_ROAD_SCROLL_X : ADD_ROAD_SCROLL_X;
			int now_moveX = FIRST_HOUSE_POS_X;
			runningHouseNo = 0;

			// Houses get random types first, then the road, house and background layers start
			// scrolling together.
			gameManager.SetupRoad();
			gameManager.ScrollRoad();
			yield return new WaitForSeconds(0.7f);
			// When the remaining people fit within this stretch, the goal road pieces are swapped
			// in early. For example, 3 remaining on an added road with cnt 3 triggers this.
			if (gameManager.GetRemainPerson() <= cnt) {
				gameManager.PrepareGoalRoad();
			}
			for (int i = 0; i < cnt; i++) {
				player.PlayThrowFood();
				yield return new WaitForSeconds(0.2f);
				gameManager.ThrowFoodToPerson(i);
				gameManager.DecRemainPerson();

				// Each throw uses one person and adds the food score before the person reacts.
				scoreBoard.addScore(_bonusRewardXmasRestaurant.GetFoodScore());
				yield return new WaitForSeconds(0.2f);
				gameManager.PersonJump(i);
				gameManager.PersonShowEffect(i);
				now_moveX += HOUSE_INTERVAL_X;
				runningHouseNo++;

				// When nobody remains, a goal reward goes to GOAL, and otherwise the round stops
				// on the road. If the last person is at the last house of the stretch, no break
				// occurs. The round then reaches the intersection, and SelectIntersection stops it
				// there because no houses remain.
				if (gameManager.CheckArriveGoal()) {
					bGoal = true;
					break;
				}
				if (i != (cnt - 1) && gameManager.CheckRoadEnding()) {
					bRoadEnd = true;
					break;
				}
				yield return new WaitForSeconds(0.23f);
			}
			if (bGoal) {
				playStatus = enumGameStatus.GOAL;
				StartCoroutine("GameAnimationPerformances");
			}
			else if (bRoadEnd) {
				playStatus = enumGameStatus.STOP_AT_MAIN_ROAD;
				StartCoroutine("GameAnimationPerformances");
			}
			else {
				// Waits out the rest of the scroll. On the base road, after 4 houses, now_moveX is
				// 640 + 4 * 560 = 2880, and (3780 - 2880) / 80 + 1 = 12, which gives 1.2 seconds.
				// On an added road, after 3 houses, the wait is 1.3 seconds.
				yield return new WaitForSeconds(((total_moveX - now_moveX) / ROAD_RUNNING_SPEED + 1) * 0.1f);
				if (baseRoad) {
					// Only after the first stretch: trims the road to three houses and hides the
					// restaurant and waiter until the goal.
					gameManager.HideUselessObj();
					restaurant.SetActive(false);
					waiter.SetActive(false);
				}
				// Shows the arrows for the current crossroad. The coroutine then ends and waits
				// for a tap.
				gameManager.InitialCrossRoad();
				playStatus = enumGameStatus.INTERSECTION;
			}
			break;
		case enumGameStatus.CROSS_INTERSECTION:
			player.RunCrossRoad(last_select, roadType, false);
			// 2.0 seconds matches the longest passing animation in RunCrossRoad.
			yield return new WaitForSeconds(2.0f);
			gameManager.ResetCrossRoad();
			playStatus = enumGameStatus.RUN_MAIN_ROAD;
			StartCoroutine("GameAnimationPerformances");
			break;
		case enumGameStatus.STOP_INTERSECTION:
			player.RunCrossRoad(last_select, roadType, true);
			yield return new WaitForSeconds(1.0f);
			audioHelper.StopMusic();
			audioHelper.PlaySound(enumEffectSound.FAIL);
			playStatus = enumGameStatus.SCORE_BOARD;
			StartCoroutine("GameAnimationPerformances");
			break;
		// An obstacle appears, the player slides to x -220 over 0.4 seconds, and then snaps to x
		// -120 in the stop pose.
		case enumGameStatus.STOP_AT_MAIN_ROAD:
			yield return new WaitForSeconds(1.2f);
			gameManager.ShowRoadStop();
			yield return new WaitForSeconds(0.1f);
			player.PlayMainRoadStop();
			yield return new WaitForSeconds(0.4f);
			player.PlayStopAhead();
			yield return new WaitForSeconds(0.3f);
			audioHelper.StopMusic();
			audioHelper.PlaySound(enumEffectSound.FAIL);
			playStatus = enumGameStatus.SCORE_BOARD;
			StartCoroutine("GameAnimationPerformances");
			break;
		case enumGameStatus.GOAL:
			gameManager.ChangeToGoalRoad();
			// The restaurant is placed ahead of the houses already passed. For example, with
			// runningHouseNo 1 it sits at 640 + 1440 + 560 = 2640, and the waiter at 3040.
			int posX = FIRST_HOUSE_POS_X + 1440 + runningHouseNo * HOUSE_INTERVAL_X;
			restaurant.SetActive(true);
			restaurant.SetPos(posX, -80, -1);
			waiter.SetActive(true);
			waiter.SetPos(posX + 400, 0, -4);

			// 2100 / 80 = 26 in integer division, so the wait is 2.6 seconds, the same duration
			// ScrollGoal uses for its tween.
			float move_time = GOAL_SCROLL_X / ROAD_RUNNING_SPEED * 0.1f;
			yield return new WaitForSeconds(move_time);

			player.PlayGoodJob();
			waiter.PlayGoodJob();
			yield return new WaitForSeconds(0.5f);

			scoreBoard.addScore(_bonusRewardXmasRestaurant.GetGoalScore());
			waiter.ShowEffect(true);

			yield return new WaitForSeconds(1.3f);
			playStatus = enumGameStatus.SCORE_BOARD;
			StartCoroutine("GameAnimationPerformances");
			break;
		case enumGameStatus.SCORE_BOARD:
			// Holds the final score on screen for three seconds before End.
			yield return new WaitForSeconds(3.0f);
			End();
			break;
		}

		yield break;
	}
	#region class

	/// <summary>
	/// Signatures for the score display callbacks that ScoreBoard calls. The outer class supplies
	/// ShowScore for both.
	/// </summary>
	public delegate void ShowTotalScoreDelegateFunc(GameObject scoreGObj, int score);
	public delegate void ShowAddScoreDelegateFunc(GameObject scoreGObj, int score, string UnityAnimName);

	/// <summary>
	/// States run in the order shown, except that INTERSECTION leads to either CROSS_INTERSECTION
	/// or STOP_INTERSECTION, and a cross returns to RUN_MAIN_ROAD.
	/// </summary>
	private enum enumGameStatus
	{
		REDAY = 1,
		RUN_MAIN_ROAD,
		INTERSECTION,
		CROSS_INTERSECTION,
		STOP_INTERSECTION,
		STOP_AT_MAIN_ROAD,
		GOAL,
		SCORE_BOARD
	}

	/// <summary>
	/// BASE_SCORE applies to the first stretch only. After a crossing, the type becomes ADD_SCORE,
	/// or GOAL when exactly one person remains.
	/// </summary>
	private enum enumRoadType
	{
		BASE_SCORE = 1,
		ADD_SCORE,
		GOAL
	}

	/// <summary>
	/// These values match the digit in arrow names and the index given to RunCrossRoad.
	/// </summary>
	private enum enumArrowIndex
	{
		UP = 0,
		MIDDLE,
		DOWN,
	}

	/// <summary>
	/// A TWO_WAY crossroad hides its middle branch and gets no middle arrow.
	/// </summary>
	private enum enumCrossRoadType
	{
		THREE_WAY = 0,
		TWO_WAY = 1,
	}

	/// <summary>
	/// PlaySound builds the clip name from the numeric value. For example, FAIL plays "bonus_5", so
	/// renumbering these changes which sound plays.
	/// </summary>
	private enum enumEffectSound
	{
		THROW_FOOD = 1,
		SELECT_INTERSECTION,
		STOP,
		GOAL,
		FAIL,
		ADD_SCORE,
	}

	/// <summary>
	/// Wraps one scene object, plus its PackedSprite when one is requested. SetGameObject must run
	/// before any other member, because every member reads Obj.
	/// </summary>
	private class BaseObj
	{
		protected GameObject Obj;
		protected PackedSprite myPS;
		protected Vector3 originPosition;

		public void DestroyGameObject()
		{
			GameObject.Destroy(Obj);
		}

		/// <summary>
		/// With havePS false, myPS stays null, so the sprite members (SetAlpha and the animation
		/// calls in subclasses) cannot be used on that object.
		/// </summary>
		public void SetGameObject(GameObject inObj, bool havePS = true)
		{
			Obj = inObj;
			// Recorded at bind time. ResetPosition returns the object here.
			originPosition = Obj.transform.localPosition;
			if (havePS) {
				myPS = Obj.GetComponent<PackedSprite>();
			}
		}


		protected void ResetPosition()
		{
			Obj.transform.localPosition = originPosition;
		}

		public void SetActive(bool active)
		{
			Obj.SetActive(active);
		}

		public void SetPos(float x, float y, float z)
		{
			Obj.transform.localPosition = new Vector3(x, y, z);
		}

		public void SetPosX(float x)
		{
			Obj.transform.localPosition = new Vector3(x, Obj.transform.localPosition.y, Obj.transform.localPosition.z);
		}

		public void SetAlpha(float alpha)
		{
			myPS.SetColor(new Color(1f, 1f, 1f, alpha));
		}

		public void SetScale(float x, float y, float z)
		{
			Obj.transform.localScale = new Vector3(x, y, z);
		}

		public GameObject GetGameObject()
		{
			return Obj;
		}

		public Transform GetTransform()
		{
			return Obj.transform;
		}

		public float GetPosX()
		{
			return Obj.transform.localPosition.x;
		}

		public float GetPosY()
		{
			return Obj.transform.localPosition.y;
		}

		public float GetPosZ()
		{
			return Obj.transform.localPosition.z;
		}

		public GameObject FindChild(string name)
		{
			return Obj.transform.Find(name).gameObject;
		}

		protected int GetRandomNumber(int min, int max)
		{
			// Random.Range with int arguments excludes the upper bound, so max + 1 makes max
			// reachable. For example, GetRandomNumber(1, 2) returns 1 or 2.
			int ret = UnityEngine.Random.Range(min, max + 1);
			if (ret > max) {
				ret = max;
			}

			return ret;
		}
	}

	/// <summary>
	/// PlayStart and PlayThrowFood arm PlayingCompleteAnimeCallBack. When their animation finishes,
	/// the player goes back to running at (-400, -125, -10), and the callback is replaced by the
	/// empty one, so it fires once per arming.
	/// </summary>
	private class Player : BaseObj
	{
		/// <summary>
		/// Every AudioHelper forwards to the same shared audio manager and holds no state, so
		/// separate instances behave alike.
		/// </summary>
		private AudioHelper audioHelper = new AudioHelper();

		public Player(GameObject inObj)
		{
			SetGameObject(inObj);
			myPS.SetAnimCompleteDelegate(EmptyCompleteAnimeCallBack);
		}

		public void Reset()
		{
			ResetPosition();
			SetScale(1f, 1f, 1f);
			// Leaves the return-to-running callback armed, with animation 0 shown stopped.
			myPS.SetAnimCompleteDelegate(PlayingCompleteAnimeCallBack);
			myPS.PlayAnim(0, 0);
			myPS.StopAnim();
		}

		private void PlayingCompleteAnimeCallBack(SpriteBase sb)
		{
			PlayRunning();
			SetPos(-400f, -125.0f, -10);
			SetScale(1.0f, 1.0f, 1.0f);
			myPS.SetAnimCompleteDelegate(EmptyCompleteAnimeCallBack);
		}

		private void EmptyCompleteAnimeCallBack(SpriteBase sb)
		{
		}

		/// <summary>
		/// Steps 40 units forward, and stops the music so the goal sound plays alone.
		/// </summary>
		public void PlayGoodJob()
		{
			float posX = GetPosX();
			SetPosX(posX + 40f);
			myPS.PlayAnim(3, 0);
			myPS.SetAnimCompleteDelegate(EmptyCompleteAnimeCallBack);

			audioHelper.StopMusic();
			audioHelper.PlaySound(enumEffectSound.GOAL);
		}

		public void PlayStart()
		{
			myPS.PlayAnim(0, 0);
			myPS.SetAnimCompleteDelegate(PlayingCompleteAnimeCallBack);
		}


		public void PlayRunning()
		{
			myPS.PlayAnim(4, 0);
			myPS.SetAnimCompleteDelegate(EmptyCompleteAnimeCallBack);
		}

		/// <summary>
		/// Used as the final callback of the crossroad stop sequences. It pins the player at x -375
		/// in the squashed stop pose.
		/// </summary>
		public void PlayStop()
		{
			SetPosX(-375.0f);
			myPS.PlayAnim(2, 0);
			SetScale(1.4f, 1.1f, 1.0f);
			myPS.SetAnimCompleteDelegate(EmptyCompleteAnimeCallBack);

			audioHelper.PlaySound(enumEffectSound.STOP);
		}

		public void PlayStopAhead()
		{
			SetPosX(-120.0f);
			myPS.PlayAnim(2, 0);
			SetScale(1.4f, 1.1f, 1.0f);
			myPS.SetAnimCompleteDelegate(EmptyCompleteAnimeCallBack);
			audioHelper.PlaySound(enumEffectSound.STOP);
		}

		/// <summary>
		/// Slides to x -220 on a self-destroying sequence. PlayStopAhead, called 0.4 seconds later
		/// by the coroutine, then sets x to -120.
		/// </summary>
		public void PlayMainRoadStop()
		{
			float y = GetPosY();
			float z = GetPosZ();
			var b = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(-220f, y, z))
						.Ease(EaseType.Linear));

			Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
			mySequence.Append(b);
			mySequence.Play();
		}


		/// <summary>
		/// After the throw animation finishes, the armed callback puts the player back into the
		/// running pose.
		/// </summary>
		public void PlayThrowFood()
		{
			myPS.PlayAnim(1, 0);
			SetPosX(-375.0f);
			SetScale(0.9f, 0.98f, 1.0f);
			myPS.SetAnimCompleteDelegate(PlayingCompleteAnimeCallBack);
			audioHelper.PlaySound(enumEffectSound.THROW_FOOD);
		}

		/// <summary>
		/// Moves up 110 units. When passing, it waits 1.2 seconds and then returns to the y
		/// captured at the start, so the whole move takes 0.4 + 1.2 + 0.4 = 2.0 seconds. When
		/// stopping, PlayStop runs 0.6 seconds in.
		/// </summary>
		private void RunUpThreeWay(bool bStop)
		{
			float x = GetPosX();
			float y = GetPosY();
			float z = GetPosZ();
			var tween1 = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(x, y + 110f, z)));
			var tween2 = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z)));
			Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
			mySequence.Append(tween1);
			if (bStop) {
				mySequence.AppendInterval(0.2f);
				mySequence.AppendCallback(PlayStop);
			}
			else {
				mySequence.AppendInterval(1.2f);
				mySequence.Append(tween2);
			}
			mySequence.Play();
		}

		/// <summary>
		/// Same move as RunUpThreeWay, but with a 0.2 second lead-in and a 1.0 second hold, which
		/// again totals 2.0 seconds when passing.
		/// </summary>
		private void RunUpTwoWay(bool bStop)
		{
			float x = GetPosX();
			float y = GetPosY();
			float z = GetPosZ();
			var tween1 = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(x, y + 110f, z)));
			var tween2 = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z)));
			Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
			mySequence.AppendInterval(0.2f);
			mySequence.Append(tween1);
			if (bStop) {
				mySequence.AppendInterval(0.2f);
				mySequence.AppendCallback(PlayStop);
			}
			else {
				mySequence.AppendInterval(1.0f);
				mySequence.Append(tween2);
			}
			mySequence.Play();
		}

		/// <summary>
		/// Moves down 140 units instead of up. It passes in 2.0 seconds, or stops 0.6 seconds in.
		/// </summary>
		private void RunDownThreeWay(bool bStop)
		{
			float x = GetPosX();
			float y = GetPosY();
			float z = GetPosZ();
			var tween1 = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(x, y - 140f, z)));
			var tween2 = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z)));
			Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
			mySequence.Append(tween1);
			if (bStop) {
				mySequence.AppendInterval(0.2f);
				mySequence.AppendCallback(PlayStop);
			}
			else {
				mySequence.AppendInterval(1.2f);
				mySequence.Append(tween2);
			}
			mySequence.Play();
		}

		/// <summary>
		/// Starts 0.3 seconds late and takes 0.5 seconds down. When passing, the total is 0.3 + 0.5
		/// + 0.7 + 0.4 = 1.9 seconds.
		/// </summary>
		private void RunDownTwoWay(bool bStop)
		{
			float x = GetPosX();
			float y = GetPosY();
			float z = GetPosZ();
			var tween1 = HOTween.To(Obj.transform, 0.5f,
					new TweenParms().Prop("localPosition", new Vector3(x, y - 140f, z)));
			var tween2 = HOTween.To(Obj.transform, 0.4f,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z)));
			Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
			mySequence.AppendInterval(0.3f);
			mySequence.Append(tween1);
			if (bStop) {
				mySequence.AppendInterval(0.2f);
				mySequence.AppendCallback(PlayStop);
			}
			else {
				mySequence.AppendInterval(0.7f);
				mySequence.Append(tween2);
			}
			mySequence.Play();
		}

		/// <summary>
		/// Stops in place after 0.5 seconds, with no vertical move.
		/// </summary>
		private void RunMiddleStop()
		{
			Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
			mySequence.AppendInterval(0.5f);
			mySequence.AppendCallback(PlayStop);
			mySequence.Play();
		}

		/// <summary>
		/// Index 0 goes up and index 2 goes down. The type picks the three-way timing for
		/// BASE_SCORE, which is always the first crossroad and the only three-way one. Passing
		/// through the middle needs no move, because the road scrolls under the player.
		/// </summary>
		public void RunCrossRoad(int index, enumRoadType type, bool bStop)
		{
			Debug.Log("index = " + index.ToString());
			Debug.Log("type = " + type.ToString());
			Debug.Log("bStop = " + bStop);
			if (index == 0) {
				if (type == enumRoadType.BASE_SCORE) {
					RunUpThreeWay(bStop);
				}
				else {
					RunUpTwoWay(bStop);
				}
			}
			else if (index == 2) {
				if (type == enumRoadType.BASE_SCORE) {
					RunDownThreeWay(bStop);
				}
				else {
					RunDownTwoWay(bStop);
				}
			}
			else if (index == 1 && bStop == true) {
				if (type == enumRoadType.BASE_SCORE) {
					RunMiddleStop();
				}
			}
		}
	}

	/// <summary>
	/// The restaurant waiter, with a star effect child that stays hidden until the goal.
	/// </summary>
	private class Waiter : BaseObj
	{
		private GameObject effect;

		public Waiter(GameObject inObj)
		{
			SetGameObject(inObj, true);
			effect = Obj.transform.Find("eff_star").gameObject;

			// Hides the star at bind time, so it only appears after the goal score is added.
			ShowEffect(false);
		}

		public void Reset()
		{
			SetActive(true);
			effect.SetActive(false);
			ResetPosition();
		}

		public void PlayGoodJob()
		{
			myPS.PlayAnim(0, 0);
		}

		/// <summary>
		/// Plays the effect animation even when hiding it.
		/// </summary>
		public void ShowEffect(bool show)
		{
			effect.SetActive(show);
			PackedSprite ps = effect.GetComponent<PackedSprite>();
			ps.PlayAnim(0);
		}
	}


	/// <summary>
	/// Keeps a running total in now_score. Each addition redraws the total and spawns a popup
	/// cloned from the template.
	/// </summary>
	private class ScoreBoard : BaseObj
	{
		private GameObject foregroundObj;
		private GameObject total_scoreObj;
		private GameObject get_score_obj;
		private GameObject origin_score;
		private int now_score;
		private ShowTotalScoreDelegateFunc showTotalScoreFunc;
		private ShowAddScoreDelegateFunc showAddScoreFunc;
		private AudioHelper audioHelper = new AudioHelper();

		public void Setup(GameObject foreground)
		{
			foregroundObj = foreground;
			SetGameObject(foregroundObj.transform.Find("score_board").gameObject);
			get_score_obj = foregroundObj.transform.Find("get_score").gameObject;
			total_scoreObj = Obj.transform.Find("score").gameObject;
			setTotalScore(0);
		}

		public void Reset()
		{
			setTotalScore(0);
		}

		
		public void SetTotalScoreFunc(ShowTotalScoreDelegateFunc func)
		{
			showTotalScoreFunc = func;
		}

		public void SetAddScoreFunc(ShowAddScoreDelegateFunc func)
		{
			showAddScoreFunc = func;
		}

		/// <summary>
		/// Stores the object the variable refers to now. Later reassignment of the caller's
		/// variable is not seen here.
		/// </summary>
		public void SetOrgScore(ref GameObject scoreObj)
		{
			origin_score = scoreObj;
		}

		private void setTotalScore(int score)
		{
			now_score = score;
			showTotalScoreFunc(total_scoreObj, score);
			// Forces the position after the delegate runs, so the delegate cannot move the total.
			total_scoreObj.transform.localPosition = (new Vector3(65f, -5f, -10.0f));
		}

		private void printScore(int score)
		{
			// Each popup is a new active clone under get_score, 80 units up, animated by the
			// add-score delegate.
			GameObject body = GameObject.Instantiate(origin_score) as GameObject;
			body.SetActive(true);
			body.transform.parent = get_score_obj.transform;
			body.transform.localPosition = (new Vector3(0f, 80f, 0f));
			showAddScoreFunc(body, score, "WestEffectPop");
		}

		/// <summary>
		/// For example, a total of 300 plus 100 displays 400, and the popup shows 100.
		/// </summary>
		public void addScore(int score)
		{
			now_score += score;
			setTotalScore(now_score);
			printScore(score);

			audioHelper.PlaySound(enumEffectSound.ADD_SCORE);
		}
	}

	/// <summary>
	/// Person index i stands in front of house i. SetHouse gives both the same random type, which
	/// here is the person's animation index.
	/// </summary>
	private class Person : BaseObj
	{
		private GameObject effect;
		private int type;

		public Person(GameObject inObj)
		{
			SetGameObject(inObj);
			effect = Obj.transform.Find("eff_star").gameObject;
		}

		public void Reset()
		{
			effect.SetActive(false);
			RemoveFood();
		}


		/// <summary>
		/// Removes one clone named "food(Clone)", the first thrown copy, which has no destroy
		/// callback and stays attached to the person.
		/// </summary>
		public void RemoveFood()
		{
			Transform food;
			food = Obj.transform.Find("food(Clone)");

			if (food) {
				GameObject.Destroy(food.gameObject);
			}
		}

		public void PlayJump()
		{
			// Replays the animation chosen by the last SetType.
			myPS.PlayAnim(type, 0);
		}

		public void ShowEffect(bool show)
		{
			effect.SetActive(show);
			PackedSprite ps = effect.GetComponent<PackedSprite>();
			ps.PlayAnim(0);
		}

		/// <summary>
		/// Shows the chosen animation stopped until PlayJump plays it.
		/// </summary>
		public void SetType(int type)
		{
			this.type = type;
			myPS.PlayAnim(type);
			myPS.StopAnim();
		}
	}

	/// <summary>
	/// Used for houses, trees and the restaurant. SetType passes the type as the second argument of
	/// PlayAnim on animation 0.
	/// </summary>
	private class Building : BaseObj
	{
		public void CopyGameObject(ref GameObject inObj)
		{
			// The clone's starting position becomes its origin for ResetPosition.
			GameObject body = GameObject.Instantiate(inObj) as GameObject;
			SetGameObject(body);
		}

		public void Reset()
		{
			SetActive(true);
			ResetPosition();
		}

		public void SetType(int type)
		{
			myPS.PlayAnim(0, type);
		}

		public void SetParent(ref GameObject inObj)
		{
			Obj.transform.parent = inObj.transform;
		}
	}

	/// <summary>
	/// A scrolling layer that returns to its bound position on Reset.
	/// </summary>
	private class Layer : BaseObj
	{
		public Layer(GameObject inObj)
		{
			SetGameObject(inObj);
		}

		public void Reset()
		{
			ResetPosition();
		}
	}
	/// <summary>
	/// One intersection. Each of its three branches has an open "med" piece and a blocked "stop"
	/// piece, and exactly one of each pair is shown. Arrows are cloned under the foreground while a
	/// choice is pending.
	/// </summary>
	private class ClossRoad : BaseObj
	{
		private GameObject foreground;
		private GameObject road_up_med;
		private GameObject road_up_stop;
		private GameObject road_med_med;
		private GameObject road_med_stop;
		private GameObject road_down_med;
		private GameObject road_down_stop;
		private GameObject arrowBtn;
		private GameObject choseText;
		private enumCrossRoadType intersectionNum;
		private List<GameObject> arrowList = new List<GameObject>();

		public void SetupObj(GameObject inFg, GameObject inMiddle, GameObject inBg, GameObject inObj)
		{
			foreground = inFg;
			SetGameObject(inObj);
			road_up_med = Obj.transform.Find("road_up_med").gameObject;
			road_up_stop = Obj.transform.Find("road_up_stop").gameObject;
			road_med_med = Obj.transform.Find("road_med_med").gameObject;
			road_med_stop = Obj.transform.Find("road_med_stop").gameObject;
			road_down_med = Obj.transform.Find("road_down_med").gameObject;
			road_down_stop = Obj.transform.Find("road_down_stop").gameObject;
			arrowBtn = inFg.transform.Find("arrowBtn").gameObject;
			choseText = inFg.transform.Find("chose_text").gameObject;
			// Parks the prompt text off screen until SetupArrow brings it in.
			choseText.transform.localPosition = new Vector3(1400.0f, 1050.0f, 0.0f);
		}

		public void Reset()
		{
			ResetPosition();
			ResetUI();
		}

		public void SetIntersectionNum(enumCrossRoadType num)
		{
			intersectionNum = num;
			if (num == enumCrossRoadType.TWO_WAY) {
				road_med_med.SetActive(false);
				road_med_stop.SetActive(false);
			}
			else {
				road_med_med.SetActive(true);
				road_med_stop.SetActive(true);
			}
		}
		/// <summary>
		/// Scrolls left by the same distance and time as the road layers, so the intersection stays
		/// aligned with them.
		/// </summary>
		public void ScrollX(float dispX, float move_time)
		{
			float x = GetPosX() - dispX;
			float y = GetPosY();
			float z = GetPosZ();
			var b1 = HOTween.To(Obj.transform, move_time,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z))
						.Ease(EaseType.Linear));
		}

		private void SetUpRoadActive(bool open)
		{
			road_up_med.SetActive(open);
			road_up_stop.SetActive(!open);
		}

		private void SetMedRoadActive(bool open)
		{
			road_med_med.SetActive(open);
			road_med_stop.SetActive(!open);
		}

		private void SetDownRoadActive(bool open)
		{
			road_down_med.SetActive(open);
			road_down_stop.SetActive(!open);
		}

		/// <summary>
		/// Opens the chosen branch and blocks the others. The middle branch is only touched on
		/// three-way crossroads. Clearing the UI removes the arrows.
		/// </summary>
		public void BuildPassCrossRoad(int chosen_index)
		{
			if (chosen_index == (int)enumArrowIndex.UP) {
				SetUpRoadActive(true);
				if (intersectionNum == enumCrossRoadType.THREE_WAY) {
					SetMedRoadActive(false);
				}
				SetDownRoadActive(false);
			}
			else if (chosen_index == (int)enumArrowIndex.MIDDLE) {
				SetUpRoadActive(false);
				if (intersectionNum == enumCrossRoadType.THREE_WAY) {
					SetMedRoadActive(true);
				}
				SetDownRoadActive(false);
			}
			else if (chosen_index == (int)enumArrowIndex.DOWN) {
				SetUpRoadActive(false);
				if (intersectionNum == enumCrossRoadType.THREE_WAY) {
					SetMedRoadActive(false);
				}
				SetDownRoadActive(true);
			}

			ResetUI();
		}

		/// <summary>
		/// Blocks the chosen branch and opens another. On three-way crossroads, destinationNumber
		/// picks which of the other two opens. On two-way crossroads, the opposite branch opens.
		/// </summary>
		public void BuildStopCrossRoad(int chosen_index)
		{
			int destinationNumber = GetRandomNumber(1, 2);
			if (chosen_index == (int)enumArrowIndex.UP) {
				SetUpRoadActive(false);
				if (intersectionNum == enumCrossRoadType.THREE_WAY) {
					if (destinationNumber == 1) {
						SetMedRoadActive(true);
						SetDownRoadActive(false);
					}
					else {
						SetMedRoadActive(false);
						SetDownRoadActive(true);
					}
				}
				else {
					SetDownRoadActive(true);
				}
			}
			else if (chosen_index == (int)enumArrowIndex.MIDDLE) {
				SetMedRoadActive(false);
				if (destinationNumber == 1) {
					SetUpRoadActive(true);
					SetDownRoadActive(false);
				}
				else {
					SetUpRoadActive(false);
					SetDownRoadActive(true);
				}
			}
			else if (chosen_index == (int)enumArrowIndex.DOWN) {
				SetDownRoadActive(false);
				if (intersectionNum == enumCrossRoadType.THREE_WAY) {
					if (destinationNumber == 1) {
						SetUpRoadActive(true);
						SetMedRoadActive(false);
					}
					else {
						SetUpRoadActive(false);
						SetMedRoadActive(true);
					}
				}
				else {
					SetUpRoadActive(true);
				}
			}

			ResetUI();
		}

		/// <summary>
		/// Arrow y positions are -110, -230 and -350 on a three-way crossroad, and -140 and -340 on
		/// a two-way one, where index 1 is skipped.
		/// </summary>
		public void SetupArrow()
		{
			int distance;
			int start_y;
			if (intersectionNum == enumCrossRoadType.THREE_WAY) {
				start_y = -110;
				distance = -120;
			}
			else {
				start_y = -140;
				distance = -100;
			}

			for (int i = 0; i < 3; i++) {
				if ((intersectionNum == enumCrossRoadType.TWO_WAY) && (i == 1)) {
					continue;
				}
				BuildOneArrow(i, (start_y + i * distance));
			}
			choseText.transform.localPosition = new Vector3(0f, 100f, 0f);
		}

		private void BuildOneArrow(int index, float y)
		{
			GameObject arrowObj = GameObject.Instantiate(arrowBtn) as GameObject;
			arrowObj.transform.parent = foreground.transform;
			arrowObj.transform.localPosition = new Vector3(400f, y, 0f);
			// TouchAction reads the digit back from this name.
			string arrow_name = "arrow" + index.ToString();
			arrowObj.name = arrow_name;
			arrowList.Add(arrowObj);

			// The arrow slides between x 400 and 450, looping until ResetUI destroys it.
			var b1 = HOTween.To(arrowObj.transform, 0.5f,
					new TweenParms().Prop("localPosition", new Vector3(450f, y, 0f)).Loops(-1));
		}

		/// <summary>
		/// Destroys every pending arrow and moves the prompt back off screen.
		/// </summary>
		private void ResetUI()
		{
			for (int i = 0; i < arrowList.Count; i++) {
				GameObject.Destroy(arrowList[i]);
			}
			arrowList.Clear();
			choseText.transform.localPosition = new Vector3(1400.0f, 1050.0f, 0.0f);
		}
	}

	/// <summary>
	/// Central scene model. Obj is the road layer, and the house, background and crossroad layers
	/// scroll with it. remainPerson, roadType and CrossroadNo carry progress between stretches.
	/// </summary>
	private class GameManager : BaseObj
	{
		private GameObject foreground;
		private GameObject background;
		private GameObject middle;
		private GameObject road_hole;
		private GameObject snow_man;
		private GameObject main_road12;
		private GameObject main_road13;
		private GameObject main_road14;
		private GameObject road1_2_2;

		private cs_BonusRewardXmasRestaurant rewardData;

		private Layer houseLayer;
		private Layer bgLayer;

		/// <summary>
		/// Starts at the reward's food count and drops by one per throw. GetMaxHouse,
		/// CheckArriveGoal, CheckRoadEnding and ResetCrossRoad read it.
		/// </summary>
		private int remainPerson;
		

		private List<Building> houseList = new List<Building>();
		private List<Person> personList = new List<Person>();
		private List<Building> treeList = new List<Building>();
		private List<ClossRoad> clossRoadList = new List<ClossRoad>(); 
		private enumRoadType roadType = enumRoadType.BASE_SCORE;
		/// <summary>
		/// Index of the next intersection in clossRoadList. It must stay below 3, the number of
		/// crossroads built.
		/// </summary>
		private int CrossroadNo = 0;

		public void SetRewardData(cs_BonusRewardXmasRestaurant reward)
		{
			rewardData = reward;
			remainPerson = rewardData.GetSendFoodCnt();
		}

		public void SetupObj(GameObject inFg, GameObject inMiddle, GameObject inBg)
		{
			foreground = inFg;
			middle = inMiddle;
			background = inBg;
			SetGameObject(background.transform.Find("roadLayer").gameObject, false);
			houseLayer = new Layer(background.transform.Find("houseLayer").gameObject);
			bgLayer = new Layer(background.transform.Find("bgLayer").gameObject);
			road_hole = background.transform.Find("road_hole").gameObject;
			snow_man = background.transform.Find("snow_man").gameObject;
			GameObject road_obj = background.transform.Find("roadLayer").gameObject;
			main_road12 = road_obj.transform.Find("road_med_med12").gameObject;
			main_road13 = road_obj.transform.Find("road_med_med13").gameObject;
			main_road14 = road_obj.transform.Find("road_med_med14").gameObject;
			road1_2_2 = road_obj.transform.Find("road_1_2_2").gameObject;
			SetupCrossRoad();
			SetupHouse();
			SetupPerson();
			SetupFloor();
			road_hole.SetActive(false);
			snow_man.SetActive(false);
			main_road12.SetActive(false);
			main_road13.SetActive(false);
			main_road14.SetActive(false);
			// Initially the third crossroad and road1_2_2 are shown and the three extra main-road
			// pieces are hidden. PrepareGoalRoad reverses this.
			road1_2_2.SetActive(true);
			clossRoadList[2].SetActive(true);
		}

		/// <summary>
		/// Trees are destroyed because SetupTree builds new ones each round. remainPerson is left
		/// for SetRewardData to refill.
		/// </summary>
		public void Reset()
		{
			ResetPosition();

			for (int i = 0; i < houseList.Count; i++) {
				houseList[i].Reset();
			}

			for (int i = 0; i < personList.Count; i++) {
				personList[i].Reset();
			}
			for (int i = 0; i < treeList.Count; i++) {
				treeList[i].DestroyGameObject();
			}
			treeList.Clear();
			for (int i = 0; i < clossRoadList.Count; i++) {
				clossRoadList[i].Reset();
			}
			houseLayer.Reset();
			bgLayer.Reset();

			ShowUseLessObj();
			CrossroadNo = 0;
			roadType = enumRoadType.BASE_SCORE;
			road_hole.SetActive(false);
			snow_man.SetActive(false);
			main_road12.SetActive(false);
			main_road13.SetActive(false);
			main_road14.SetActive(false);
			road1_2_2.SetActive(true);
			clossRoadList[2].SetActive(true);
		}

		private void SetupFloor()
		{
			// Clones 36 floor tiles into the background layer at x = -650 + i * 568, from -82 for
			// i = 1 to 19798 for i = 36.
			for(int i = 1; i <= 36; i++)
			{
				CopyOneFloor(i, -650 + i*568);
			}
		}

		private void CopyOneFloor(int index, float x)
		{
			GameObject item = bgLayer.FindChild("road_floor1");
			GameObject body = GameObject.Instantiate(item) as GameObject;
			body.transform.parent = bgLayer.GetTransform();
			body.transform.localPosition = new Vector3(x, 0f, 0f);
			string str = "road_floor" + index.ToString();
			body.name = str;
		}

		private void SetupHouse()
		{
			// Binds house0 to house3. List positions match the person list built in SetupPerson.
			for (int i = 0; i < BASE_ROAD_MAX_HOUSE_NUM; i++) {
				string name = "house" + i.ToString();
				Building item = new Building();
				item.SetGameObject(houseLayer
									.FindChild(name));
				houseList.Add(item);
			}
		}

		/// <summary>
		/// Gives a house and its person one shared random type from 0 to 2 and hides the person's
		/// star. Indexes outside the list are ignored.
		/// </summary>
		private void SetHouse(int index)
		{
			if (index >= houseList.Count || index < 0) {
				return;
			}
			int type = GetRandomNumber(0, 2);
			houseList[index].SetType(type);
			personList[index].SetType(type);
			personList[index].ShowEffect(false);
		}

		private void ShowHouse(int index, bool show)
		{
			if (index >= houseList.Count || index < 0) {
				return;
			}
			houseList[index].SetActive(show);
			personList[index].SetActive(show);
		}

		/// <summary>
		/// Removes the entry from both lists together, so house and person indexes stay aligned.
		/// </summary>
		private void DestroyHouse(int index)
		{
			if (index >= houseList.Count || index < 0) {
				return;
			}
			houseList[index].SetActive(false);
			houseList.RemoveAt(index);
			personList[index].SetActive(false);
			personList.RemoveAt(index);
		}

		/// <summary>
		/// Returns the smaller of the road's limit and the people left. For example, 2 remaining on
		/// an ADD_SCORE road gives 2, and 0 remaining gives 0.
		/// </summary>
		private int GetMaxHouse()
		{
			if (!IsRemainPerson()) {
				return 0;
			}
			int max = 0;
			if (roadType == enumRoadType.BASE_SCORE) {
				max = BASE_ROAD_MAX_HOUSE_NUM;
			}
			else if (roadType == enumRoadType.ADD_SCORE) {
				max = ADD_ROAD_MAX_HOUSE_NUM;
			}
			else if (roadType == enumRoadType.GOAL) {
				max = 1;
			}
			if (remainPerson < max) {
				return remainPerson;
			}
			else {
				return max;
			}
		}

		public void ReuseHouse()
		{
			// Moves the house layer to x 2000. The crossing scroll then moves it 2000 left to x 0,
			// so the same houses reappear ahead.
			houseLayer.SetPosX(2000f);
		}

		private void SetupPerson()
		{
			for (int i = 0; i < BASE_ROAD_MAX_HOUSE_NUM; i++) {
				string name = "person" + i.ToString();
				Person item = new Person(houseLayer.FindChild(name));
				personList.Add(item);
			}
		}

		public void ThrowFoodToPerson(int index)
		{
			// Three copies of the food fly the same arc. The two half-transparent copies start
			// 0.05 and 0.1 seconds later as a trail and are destroyed when they land. The first
			// copy stays attached until RemoveFood.
			Vector2 sPos = new Vector2(-440f, -75f);
			Vector2 ePos = new Vector2(0f, personList[index].GetGameObject().transform.position.y + 100f);

			GameObject middle_food = middle.transform.Find("food").gameObject;
			GameObject food1 = (GameObject)GameObject.Instantiate(middle_food);
			food1.transform.parent = personList[index].GetGameObject().transform;
			food1.transform.localPosition = new Vector3(sPos.x, sPos.y, -1.0f);

			GameObject food2 = (GameObject)GameObject.Instantiate(middle_food);
			food2.transform.parent = personList[index].GetGameObject().transform;
			food2.transform.localPosition = new Vector3(sPos.x, sPos.y, -1.0f);
			PackedSprite ps2 = food2.GetComponent<PackedSprite>();
			ps2.SetColor(new Color(1f, 1f, 1f, 0.5f));

			GameObject food3 = (GameObject)GameObject.Instantiate(middle_food);
			food3.transform.parent = personList[index].GetGameObject().transform;
			food3.transform.localPosition = new Vector3(sPos.x, sPos.y, -1.0f);
			PackedSprite ps3 = food3.GetComponent<PackedSprite>();
			ps3.SetColor(new Color(1f, 1f, 1f, 0.5f));

			//图形， 画出 曲线
			Vector3[] path_10 = new Vector3[9];
			float dispX, dispY;  //两点之间的 距离
			dispX = ePos.x - sPos.x;
			dispY = ePos.y - sPos.y;
			path_10[0] = new Vector3(sPos.x, sPos.y);
			path_10[1] = new Vector3(sPos.x + dispX * 1 / 8, sPos.y + dispY * 4 / 8);
			path_10[2] = new Vector3(sPos.x + dispX * 2 / 8, sPos.y + dispY * 6.4f / 8);
			path_10[3] = new Vector3(sPos.x + dispX * 3 / 8, sPos.y + dispY * 8 / 8);
			path_10[4] = new Vector3(sPos.x + dispX * 4 / 8, sPos.y + dispY * 8.6f / 8);
			path_10[5] = new Vector3(sPos.x + dispX * 5 / 8, sPos.y + dispY * 9 / 8);
			path_10[6] = new Vector3(sPos.x + dispX * 6 / 8, sPos.y + dispY * 9 / 8);
			path_10[7] = new Vector3(sPos.x + dispX * 7 / 8, sPos.y + dispY * 8.6f / 8);
			path_10[8] = new Vector3(ePos.x, ePos.y);


			var b1 = HOTween.To(food1.transform, 0.3f,
					new TweenParms().Prop("localPosition", new PlugVector3Path(path_10, PathType.Curved), false)
						.Prop("localScale", new Vector3(0.8f, 0.8f, 1f))
						.Ease(EaseType.Linear));


			TweenParms tp1 = new TweenParms();

			tp1.Prop("localPosition", new PlugVector3Path(path_10, PathType.Curved), false);
			tp1.Prop("localScale", new Vector3(0.8f, 0.8f, 1f));
			tp1.Ease(EaseType.Linear);
			tp1.Delay(0.05f);
			HOTween.To(food2.transform, 0.3f, tp1.OnComplete(FoodFlyEndDestroy, food2));

			TweenParms tp2 = new TweenParms();
			tp2.Prop("localPosition", new PlugVector3Path(path_10, PathType.Curved), false);
			tp2.Prop("localScale", new Vector3(0.8f, 0.8f, 1f));
			tp2.Ease(EaseType.Linear);
			tp2.Delay(0.1f);
			HOTween.To(food3.transform, 0.3f, tp2.OnComplete(FoodFlyEndDestroy, food3));
		}

		private void FoodFlyEndDestroy(TweenEvent data)
		{
			// The object passed to OnComplete arrives as the first element of the parms array.
			GameObject obj = (GameObject)((object[])(data.parms))[0];
			GameObject.Destroy(obj);
		}

		public void RemoveFood()
		{
			for (int i = 0; i < personList.Count; i++) {
				personList[i].RemoveFood();
			}
		}


		public void PersonJump(int index)
		{
			personList[index].PlayJump();
		}

		public void PersonShowEffect(int index)
		{
			personList[index].ShowEffect(true);
		}

		public void ScrollRoad()
		{
			if (roadType == enumRoadType.GOAL) {
				ScrollGoal();
			}
			else {
				ScrollMainRoad();
			}
		}

		private void ScrollMainRoad()
		{
			// Shortens the scroll when fewer than 3 people remain. For example, 2 on the base road
			// gives 3780 * 2 / 3 = 2520 over 3.1 seconds. Multiplying before dividing keeps small
			// counts from becoming zero.
			int dispX = (roadType == enumRoadType.BASE_SCORE) ? BASE_ROAD_SCROLL_X : ADD_ROAD_SCROLL_X;
			if (remainPerson < ADD_ROAD_MAX_HOUSE_NUM) {
				dispX = dispX*remainPerson / ADD_ROAD_MAX_HOUSE_NUM; 
			}
			float move_time = dispX / ROAD_RUNNING_SPEED * 0.1f;
			ScrollRoadHotween(dispX, move_time);
		}

		private void ScrollCrossRoad(int index)
		{
			int dispX = INTERSECTION_CROSS_SCROLL_X;
			float move_time = dispX / CROSS_RUNNING_SPEED * 0.1f;
			ScrollRoadHotween(dispX, move_time);
		}

		public void PrepareGoalRoad()
		{
			// Only a goal reward swaps in the extra main road pieces and hides the third
			// crossroad.
			if (rewardData.IsGoal()) {
				main_road12.SetActive(true);
				main_road13.SetActive(true);
				main_road14.SetActive(true);
				road1_2_2.SetActive(false);
				clossRoadList[2].SetActive(false);
			}
		}

		private void ScrollGoal()
		{
			int dispX = GOAL_SCROLL_X;
			float move_time = dispX / ROAD_RUNNING_SPEED * 0.1f;
			ScrollRoadHotween(dispX, move_time);
		}

		public void ScrollIntersectionStop(int index)
		{
			int dispX = INTERSECTION_STOP_SCROLL_X;
			// 1200 / 100 = 12, so the stop scroll takes 1.2 seconds.
			float move_time = dispX / CROSS_RUNNING_SPEED * 0.1f;
			ScrollRoadHotween(dispX, move_time);
		}

		/// <summary>
		/// Tweens the road, house, background and all three crossroads by the same distance and
		/// time with linear easing, so they stay in register. Targets are computed from current
		/// positions.
		/// </summary>
		private void ScrollRoadHotween(int dispX, float move_time)
		{
			float x, y, z;
			//road
			x = Obj.transform.localPosition.x - dispX;
			y = Obj.transform.localPosition.y;
			z = Obj.transform.localPosition.z;

			var b1 = HOTween.To(Obj.transform, move_time,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z))
					.Ease(EaseType.Linear));

			x = houseLayer.GetPosX() - dispX;
			y = houseLayer.GetPosY();
			z = houseLayer.GetPosZ();

			var b2 = HOTween.To(houseLayer.GetTransform(), move_time,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z))
					.Ease(EaseType.Linear));


			x = bgLayer.GetPosX() - dispX;
			y = bgLayer.GetPosY();
			z = bgLayer.GetPosZ();

			var b3 = HOTween.To(bgLayer.GetTransform(), move_time,
					new TweenParms().Prop("localPosition", new Vector3(x, y, z))
					.Ease(EaseType.Linear));
			for (int i = 0; i < 3; i++) {
				clossRoadList[i].ScrollX(dispX, move_time);
			}
		}

		/// <summary>
		/// For each stretch (one per intersection plus one), there is a 12 in 20 chance of a tree
		/// 40 to 100 units behind each house. A cluster of 2 to 5 trees follows, starting 1500 past
		/// the last house and spaced 200 to 600 apart. For stretch 0 with 4 houses, the cluster
		/// begins at 2320 + 1500 = 3820.
		/// </summary>
		public void SetupTree()
		{
			int house_num = GetMaxHouse();
			int crossroad_num = rewardData.GetInterSectionCnt();
			int rnd = 0;
			int interval;
			int x = 0;
			for (int i = 0; i <= crossroad_num; i++) {
				int start_pos_line = i * 5214;
				for (int j = 0; j < house_num; j++) {
					x = start_pos_line + FIRST_HOUSE_POS_X + j * HOUSE_INTERVAL_X; //560是 统一的 间隔
					rnd = GetRandomNumber(1, 20);
					if (rnd >= 9) {
						interval = GetRandomNumber(40, CROSS_RUNNING_SPEED);
						AddTree(x - interval);
					}
				}
				start_pos_line = x;
				start_pos_line += 1500 * 1;
				int pos_num = GetRandomNumber(2, 5);
				for (int j = 0; j < pos_num; j++) {
					AddTree(start_pos_line);
					interval = GetRandomNumber(200, 600);
					start_pos_line += interval;
				}
			}
		}

		/// <summary>
		/// Randomizes only as many houses as will be served. Houses 1 and 2 are hidden when the
		/// count is low, and house 0 always stays.
		/// </summary>
		public void SetupRoad()
		{
			int house_num = GetMaxHouse();
			for (int i = 0; i < house_num; i++) {
				SetHouse(i);
			}
			if (house_num <= 1) {
				ShowHouse(1, false);
			}
			if (house_num <= 2) {
				ShowHouse(2, false);
			}
		}

		/// <summary>
		/// After the base road, the first two road pieces move 568 right, and the third piece and
		/// house 3 are hidden, leaving the three-house layout of the added roads.
		/// </summary>
		public void HideUselessObj()
		{
			GameObject road_med_med1 = Obj.transform.Find("road_med_med1").gameObject;
			float x = road_med_med1.transform.localPosition.x;
			float y = road_med_med1.transform.localPosition.y;
			float z = road_med_med1.transform.localPosition.z;

			road_med_med1.transform.localPosition = new Vector3(x + 568f, y, z);

			GameObject road_med_med2 = Obj.transform.Find("road_med_med2").gameObject;
			x = road_med_med2.transform.localPosition.x;
			y = road_med_med2.transform.localPosition.y;
			z = road_med_med2.transform.localPosition.z;
			road_med_med2.transform.localPosition = new Vector3(x + 568f, y, z);

			GameObject road_med_med3 = Obj.transform.Find("road_med_med3").gameObject;
			road_med_med3.SetActive(false);
			ShowHouse(3, false);
		}

		/// <summary>
		/// Restores the fixed road piece positions and shows every house for a new round.
		/// </summary>
		private void ShowUseLessObj()
		{
			GameObject road_med_med1 = Obj.transform.Find("road_med_med1").gameObject;
			road_med_med1.transform.localPosition = new Vector3(-650f, -150f, 0f);

			GameObject road_med_med2 = Obj.transform.Find("road_med_med2").gameObject;
			road_med_med2.transform.localPosition = new Vector3(488f, -150f, 0f);

			GameObject road_med_med3 = Obj.transform.Find("road_med_med3").gameObject;
			road_med_med3.SetActive(true);

			for (int i = 0; i < houseList.Count; i++) {
				ShowHouse(i, true);
			}
		}

		/// <summary>
		/// With people left, both checks are false. With none left, a goal reward arrives and any
		/// other reward ends the road.
		/// </summary>
		public bool CheckArriveGoal()
		{
			if (!IsRemainPerson() && rewardData.IsGoal()) {
				return true;
			}
			return false;
		}

		public bool CheckRoadEnding()
		{
			if (IsRemainPerson()) {
				return false;
			}
			if (rewardData.IsGoal()) {
				return false;
			}
			return true;
		}

		public void ShowRoadStop()
		{
			// A value of 1, one chance in three, shows the hole. A value of 2 or 3 shows the snow
			// man.
			int show_hole = GetRandomNumber(1, 3);
			GameObject obj;
			if (show_hole == 1) {
				obj = road_hole;
			}
			else {
				obj = snow_man;
			}
			obj.SetActive(true);
			PackedSprite ps = obj.GetComponent<PackedSprite>();
			ps.PlayAnim(0);
		}

		private void AddTree(int x)
		{
			GameObject origin_tree = background.transform.Find("tree").gameObject;
			// Each tree is a fresh clone of the template with type 1 to 3, parented to the
			// background layer so it scrolls with it.
			int type = GetRandomNumber(1, 3);
			Building tree = new Building();
			tree.CopyGameObject(ref origin_tree);

			tree.SetType(type);
			tree.GetGameObject().transform.parent = bgLayer.GetTransform();
			tree.SetPos(x, -80, -6);
			treeList.Add(tree);
		}

		public enumRoadType GetRoadType()
		{
			return roadType;
		}

		public void DecRemainPerson()
		{
			remainPerson--;
		}

		private bool IsRemainPerson()
		{
			return (remainPerson >= 1) ? true : false;
		}

		public int GetRemainPerson()
		{
			return remainPerson;
		}

		private void SetupCrossRoad()
		{
			// List order is the order in which crossroads are met. Only the first is three-way,
			// which matches the BASE_SCORE check in RunCrossRoad.
			GameObject cross_road_obj1 = background.transform.Find("crossroadLayer1").gameObject;
			ClossRoad cross_road1 = new ClossRoad();
			cross_road1.SetupObj(foreground, middle, background, cross_road_obj1);
			cross_road1.SetIntersectionNum(enumCrossRoadType.THREE_WAY);
			clossRoadList.Add(cross_road1);

			GameObject cross_road_obj2 = background.transform.Find("crossroadLayer2").gameObject;
			ClossRoad cross_road2 = new ClossRoad();
			cross_road2.SetupObj(foreground, middle, background, cross_road_obj2);
			cross_road2.SetIntersectionNum(enumCrossRoadType.TWO_WAY);
			clossRoadList.Add(cross_road2);

			GameObject cross_road_obj3 = background.transform.Find("crossroadLayer3").gameObject;
			ClossRoad cross_road3 = new ClossRoad();
			cross_road3.SetupObj(foreground, middle, background, cross_road_obj3);
			cross_road3.SetIntersectionNum(enumCrossRoadType.TWO_WAY);
			clossRoadList.Add(cross_road3);
		}

		public void InitialCrossRoad()
		{
			clossRoadList[CrossroadNo].SetupArrow();
		}

		/// <summary>
		/// Runs after a successful crossing. It clears the food left on people, advances to the
		/// next intersection, and makes the next stretch GOAL when one person remains, otherwise
		/// ADD_SCORE.
		/// </summary>
		public void ResetCrossRoad()
		{
			RemoveFood();
			CrossroadNo++;
			if (remainPerson != 1) {
				roadType = enumRoadType.ADD_SCORE;
			} else {
				roadType = enumRoadType.GOAL;
			}
		}

		/// <summary>
		/// Scrolls 2100 over 2.6 seconds, the same time the GOAL state waits.
		/// </summary>
		public void ChangeToGoalRoad()
		{
			roadType = enumRoadType.GOAL;
			ScrollGoal();
		}

		/// <summary>
		/// The outcome depends only on whether anyone remains to be served. When nobody is left,
		/// the chosen branch is blocked and the road scrolls only 1200.
		/// </summary>
		public bool SelectIntersection(int arrow_index)
		{
			int max = GetMaxHouse();
			if (max > 0) {
				clossRoadList[CrossroadNo].BuildPassCrossRoad(arrow_index);
				ReuseHouse();
				ScrollCrossRoad(arrow_index);
				return true;
			}
			else {
				clossRoadList[CrossroadNo].BuildStopCrossRoad(arrow_index);
				ScrollIntersectionStop(arrow_index);
				return false;
			}
		}
	}

	/// <summary>
	/// Forwards sound and music requests to the shared audio manager. Music calls pass false as the
	/// immediate flag.
	/// </summary>
	private class AudioHelper
	{
		public AudioHelper()
		{

		}
		public void Initial(GameObject inMusic)
		{
			cs_main.getInstance.getCsAudioM.loadPatchData(inMusic);
		}

		public void PlaySound(enumEffectSound index)
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + ((int)(index)).ToString(), false);
		}

		public void StopMusic()
		{
			bool bImmediate = false;
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(bImmediate);
		}

		public void PlayMusic()
		{
			bool bImmediate = false;
			cs_main.getInstance.getCsAudioM.openBGMusicVol(bImmediate);
		}
	}
	#endregion
}

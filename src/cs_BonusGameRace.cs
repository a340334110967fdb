/*
 * Runs a two-round car race bonus game: the player picks one of five cars, then a lane, watches a
 * scripted race and, if the car places in the top three, picks one of three lanes for a final race
 * that ends on a podium. The player's place in each round comes from
 * cs_BonusRewardRace.getMyPlace. makeFakeRank draws places for the other cars around it, and
 * Car.InitLastPos turns places into finish x positions that RunRush drives each car toward.
 * Control alternates between two methods. TouchAction reacts to a tap, sets _gameMode and locks
 * touch. GameAnimationPerformances then plays that mode's animation and either unlocks touch or
 * advances the mode itself. Init must run before Play, Custom(1) opens the second lane choice, and
 * Custom(0) leaves through Close.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

public class cs_BonusGameRace : cs_BonusGameBase
{
	/// <summary>
	/// Reward state for one play: places, rates and rewards per round, and the running total sent
	/// to the server. It is created in Init and set to null in Close.
	/// </summary>
	private cs_BonusRewardRace _bonusRewardRace;
	

	/// <summary>
	/// Five cars indexed by car number; index i uses the EngineAnchor i object and is paired with
	/// frame i in TouchAction.
	/// </summary>
	private List<Car> _cars;
	/// <summary>
	/// Five selection frames; a tap on frame i selects car i.
	/// </summary>
	private List<CarFrame> _carFrames;

	/// <summary>
	/// Five lanes; round two uses only indices 0 to 2, laid out by setHighwayLocPosY(3).
	/// </summary>
	private List<Highway> _horizontalHighways;

	/// <summary>
	/// Rate labels cloned from _score, one above each frame, created when a car is chosen and
	/// destroyed in Reset.
	/// </summary>
	private GameObject[] _carRate;

	/// <summary>
	/// Two countdown sprites that show the same frame; index 1 starts larger and half transparent
	/// and shrinks onto index 0.
	/// </summary>
	private GameObject[] _reciprocal;
	private PackedSprite[] _reciprocalScript;

	/// <summary>
	/// Labels placed on the lanes of the cars ranked 3 and 4 after round one.
	/// </summary>
	private GameObject[] _outTextBg;
	/// <summary>
	/// Pulsing prompts: index 0 is shown while choosing a car, index 1 while choosing a lane.
	/// </summary>
	private GameObject[] _helpTextBg;
	/// <summary>
	/// Index 0 appears at the first lane choice and stays through round one; index 1 appears at the
	/// second lane choice.
	/// </summary>
	private GameObject[] _infoTextBg;

	/// <summary>
	/// Shown only at the end of round two; kept at the foreground origin.
	/// </summary>
	private GameObject Podium;
	/// <summary>
	/// Score clones for podium places 0 to 2, parented under the podium's reward anchors and
	/// destroyed in Reset.
	/// </summary>
	private GameObject[] PodiumScore = new GameObject[3];

	/// <summary>
	/// Animated figure shown during each countdown and again on the podium.
	/// </summary>
	private GameObject RaceQueen;
	private PackedSprite RaceQueenScript;

	/// <summary>
	/// While true TouchAction ignores every tap; set when a tap is accepted and cleared when an
	/// animation ends waiting for the next choice.
	/// </summary>
	private bool _touchLock = false;

	/// <summary>
	/// Endless pulse tweens started by SetHelpActive; nothing but Reset kills them.
	/// </summary>
	private List<Tweener> HTL = new List<Tweener> ();

	/// <summary>
	/// Mode string read by both TouchAction and GameAnimationPerformances: ChooseCarMode,
	/// ShowCarMode, ChooseHighway1Mode, Round1Mode, then via Custom(1) ChooseHighway2Mode and
	/// Round2Mode; the strings must match exactly in both places.
	/// </summary>
	private string _gameMode = "null";

	/// <summary>
	/// One car: an anchor object that travels along a lane, and a child car sprite that shakes in
	/// place while the engine runs.
	/// </summary>
	public class Car
	{
		/// <summary>
		/// Player's car index, shared by all cars; -1 until a frame is tapped.
		/// </summary>
		private static int _selectedCarIndex = -1;

		private GameObject _carGObj;
		private GameObject _engineAnchorGObj;
		private PackedSprite _carScript;

		private string _pilot;

		private int _carNum;

		private int _speed;

		private int _direction;

		/// <summary>
		/// Finishing place 0 to 4 set by makeFakeRank; it indexes _lastPos and the reward lookups.
		/// </summary>
		private int _ranking;

		private bool _selected;

		/// <summary>
		/// Lane this car was placed on in TouchAction; used to find its lane's y for result labels.
		/// </summary>
		private int _highWayMappingIndex;

		/// <summary>
		/// Seconds of the random jostling phase; the race coroutine waits exactly this long before
		/// calling RunRush.
		/// </summary>
		public static float runTime = 4.25f;
		/// <summary>
		/// The rush tween lasts rushTimeUnit * rushTimeRate = 1.6 s and covers rushTimeRate times
		/// the gap to the finish x, so the car passes its _lastPos after rushTimeUnit = 0.4 s and
		/// keeps going.
		/// </summary>
		public static float rushTimeUnit = 0.4f;
		public static float rushTimeRate = 4f;

		private bool _engineEnable = false;

		/// <summary>
		/// Finish x per place, shared by all cars; each Car.Init allocates a new five-slot array
		/// and InitLastPos fills it before each race.
		/// </summary>
		private static float[] _lastPos;

		/// <summary>
		/// Seconds of RunLoop steps scheduled so far.
		/// </summary>
		private float timeCount;
		/// <summary>
		/// Whether the next RunLoop step holds position instead of moving.
		/// </summary>
		private bool isRest;
		/// <summary>
		/// Becomes false once the step that reaches runTime has been scheduled, ending the callback
		/// chain.
		/// </summary>
		private bool isLoop;

		public static int SelectCarIndex {
			get { return _selectedCarIndex; }
			set { _selectedCarIndex = value; }
		}
		public GameObject CarGObj {
			get { return _carGObj; }
		}
		public GameObject EngineAnchorGObj {
			get { return _engineAnchorGObj; }
		}
		public PackedSprite CarScript {
			get { return _carScript;}
		}
		public string Pilot {
			get { return _pilot; }
			set { _pilot = value; }
		}
		public int CarNum {
			get { return _carNum; }
		}
		public int Speed {
			get { return _speed; }
			set { _speed = value; }
		}
		public int Direction {
			get { return _direction; }
			set { _direction = value; }
		}
		public int Ranking {
			get { return _ranking; }
			set { _ranking = value; }
		}
		public bool Selected {
			get { return _selected; }
			set { _selected = value; }
		}
		public int HighwayMappingIndex {
			get { return _highWayMappingIndex; }
			set { _highWayMappingIndex = value; }
		}
		
		/// <summary>
		/// When shown, the exhaust starts animation 0 at a random frame 0 to 9 so the cars do not
		/// animate in step.
		/// </summary>
		public void ShowSmoke (bool bl){
			_carGObj.transform.Find ("ExhaustEffect").gameObject.SetActive (bl);
			if(bl){
				PackedSprite effectScript = _carGObj.transform.Find ("ExhaustEffect").gameObject.GetComponent<PackedSprite>();
				effectScript.PlayAnim(0, Mathf.FloorToInt(UnityEngine.Random.value * 10f));
			}
		}
		/// <summary>
		/// Repeated calls with the same value return early, so a second enable cannot start a
		/// second shake loop. Enabling tweens the child to local x -1 over a random 0 to 0.4 s,
		/// then EngineLoop takes over; disabling snaps the child back to the anchor's origin.
		/// </summary>
		public void EngineEnable (bool bl){
			if (_engineEnable == bl) {
					return;
			} else {
				_engineEnable = bl;
			}
			if (_engineEnable) {
				HOTween.To (_carGObj.transform, UnityEngine.Random.value * 0.4f, new TweenParms ().Prop ("localPosition", new Vector3(-1,0,0)).OnComplete (EngineLoop));
			} else {
				_carGObj.transform.localPosition = Vector3.zero;
			}
		}
		/// <summary>
		/// Each pass moves to local x 1 and back (two 0.2 s yoyo loops) and then calls itself; the
		/// chain ends at the first pass after _engineEnable becomes false.
		/// </summary>
		private void EngineLoop(){
			if (!_engineEnable) {
				return;
			}
			HOTween.To (_carGObj.transform, 0.2f, new TweenParms ().Prop ("localPosition", new Vector3(1,0,0)).Ease(EaseType.Linear).Loops(2, LoopType.Yoyo).OnComplete (EngineLoop));
		}

		/// <summary>
		/// Place 0 finishes at x 561 and each later place 53 to 106 units behind; in round one
		/// place 3 gets an extra 53 to 107 gap. Example with every random value at 0.5: 561, 481.5,
		/// 402, 242.5, 163. In round two the gaps are 53 to 160 and places 3 and 4 become -1,
		/// because those cars do not run.
		/// </summary>
		public static void InitLastPos(string mode){
			_lastPos [0] = 561;
			if (mode == "Round1Mode") {
				for (int i=1; i<_lastPos.Length; i++) {
					_lastPos [i] = _lastPos [i - 1] - (53 + UnityEngine.Random.value * 53);
					if (i == 3) {
						_lastPos [i] = _lastPos [i] - (53 + UnityEngine.Random.value * 54);
					}
				}
			} else if (mode == "Round2Mode") {
				for (int i=1; i<_lastPos.Length; i++) {
					_lastPos [i] = _lastPos [i - 1] - (53 + UnityEngine.Random.value * 107);
					if (i >= 3) {
						_lastPos [i] = -1;
					}
				}
			}
		}

		/// <summary>
		/// Resets the counters and starts the move/rest chain with a move step.
		/// </summary>
		public void RunStart(){
			timeCount = 0;
			isRest = false;
			isLoop = true;
			RunLoop ();
		}
		/// <summary>
		/// Steps alternate: a move step lasts 0.8 to 1.2 s and a rest step holds the current x for
		/// 0.3 to 1.8 s; each step's completion schedules the next.
		/// </summary>
		private void RunLoop(){
			float delayTime;
			float nowPosX;
			if (isRest) {
				delayTime = 0.3f + UnityEngine.Random.value * 1.5f;
			} else {
				delayTime = 0.8f + UnityEngine.Random.value * 0.4f;
			}
			timeCount += delayTime;
			// Past 95 % of runTime the step is resized so the chain ends exactly at runTime.
			// Example: timeCount 4.3 after a 1.0 s step gives 1.0 - 0.05 = 0.95 s. A total of 4.1
			// after a 0.9 s step stretches it to 1.05 s.
			if (timeCount > runTime * 0.95f) {
				delayTime -= timeCount - runTime; 
				isLoop = false;
			}
			if (isRest) {
				nowPosX = _engineAnchorGObj.transform.localPosition.x;
			} else {
				// The move target's range widens over time: at the start x lies in -422 to -274,
				// at runTime in -422 to -53.
				nowPosX = -422 + UnityEngine.Random.value * (148 + (221 * timeCount / runTime));
			}
			if (isLoop) {
				isRest = !isRest;
				HOTween.To (_engineAnchorGObj.transform, delayTime, new TweenParms ().Prop ("localPosition", new Vector3(nowPosX, _engineAnchorGObj.transform.localPosition.y, _engineAnchorGObj.transform.localPosition.z)).Ease(EaseType.EaseInOutSine).OnComplete (RunLoop));
			} else {
				HOTween.To (_engineAnchorGObj.transform, delayTime, new TweenParms ().Prop ("localPosition", new Vector3(nowPosX, _engineAnchorGObj.transform.localPosition.y, _engineAnchorGObj.transform.localPosition.z)).Ease(EaseType.EaseInOutSine));
			}
		}
		/// <summary>
		/// Example: anchor at x -300, place 0 (561): moveX = 861 * 4 = 3444, so the linear tween
		/// ends at 3144 after 1.6 s and crosses 561 at 0.4 s.
		/// </summary>
		public void RunRush(){
			if (GameConfig.DEBUG) {
				Debug.Log ("RunRush : " + _carNum + " - " + _ranking +" - " +  _lastPos[_ranking]);
			}
			float moveX = (_lastPos [_ranking] - _engineAnchorGObj.transform.localPosition.x) * rushTimeRate;
			HOTween.To (_engineAnchorGObj.transform, rushTimeUnit * rushTimeRate, new TweenParms ().Prop ("localPosition", _engineAnchorGObj.transform.localPosition + new Vector3(moveX, 0, 0)).Ease(EaseType.Linear));

		}
		/// <summary>
		/// scenesCar is the anchor; the sprite is its child named "Car" plus the car number.
		/// </summary>
		public void Init (GameObject scenesCar, int carNum){
			_engineAnchorGObj = scenesCar;
			_carGObj = _engineAnchorGObj.transform.Find ("Car" + carNum.ToString ()).gameObject;
			_carScript = _carGObj.GetComponent<PackedSprite> ();

			_carNum = carNum;
			_pilot = "NPC";
			_selected = false;

			_engineEnable = false;

			_lastPos = new float[5];
		}
		/// <summary>
		/// Stops the shake and parks the anchor at (500 - 250 * carNum, 581, -5).
		/// </summary>
		public void reInit(){
			EngineEnable (false);
			_engineAnchorGObj.transform.localPosition = new Vector3 (500 - _carNum * 250, 581, -5);
		}

	}
	
	/// <summary>
	/// Selectable frame for one car: its BoxCollider receives taps, and its RewardEffect and
	/// TouchEffect children are toggled separately.
	/// </summary>
	public class CarFrame
	{
		private GameObject _carFrameGObj;

		private int _carFrameNum;
		public int CarFrameNum {
			get { return _carFrameNum; }
		}

		public GameObject CarFrameGObj {
			get { return _carFrameGObj; }
		}
		public void Init (GameObject frame, int num){
			_carFrameGObj = frame;
			
			_carFrameNum = num;
		}
		public void TouchEnable (bool bl){
			_carFrameGObj.GetComponent<BoxCollider> ().enabled = bl;
		}
		public void AllEffectEnable (bool bl){
			RewardEffectEnable (bl);
			TouchEffectEnable (bl);
		}
		public void RewardEffectEnable (bool bl){
			_carFrameGObj.transform.Find ("RewardEffect").gameObject.SetActive (bl);
		}
		public void TouchEffectEnable(bool bl){
			_carFrameGObj.transform.Find ("TouchEffect").gameObject.SetActive (bl);
		}
		/// <summary>
		/// Parks the frame off screen to the left at x -1288 - 250 * num.
		/// </summary>
		public void reInit(){
			_carFrameGObj.transform.localPosition = new Vector3 (-1288 - _carFrameNum * 250, -50, 0);
		}
	}
	
	/// <summary>
	/// One lane: a begin/end segment that holds the lane number and start/finish art, several
	/// scrolling segments that move left to suggest speed, and a touch box for choosing the lane.
	/// </summary>
	public class Highway
	{
		/// <summary>
		/// Lane tapped last, shared by all lanes.
		/// </summary>
		private static int _selectedHighwayIndex = -1;

		private List<GameObject> _highwayGObj;

		private GameObject _touchBox;

		private int _highwayNum;

		private bool _selected;

		private int _carMappingIndex;

		private GameObject _beginToEndHighway;
		private PackedSprite _beginToEndHighwayScript;
		private GameObject _beginToEndHighwayNum;
		private bool _isLoop = false;

		/// <summary>
		/// Lane y by lane number for the five-lane layout.
		/// </summary>
		private static float[] _5WayLocPosY = new float[]{0, -105, -210, -315, -420};
		/// <summary>
		/// In the three-lane layout, y 9999 moves lanes 3 and 4 out of view.
		/// </summary>
		private static float[] _3WayLocPosY = new float[]{-55, -210, -365, 9999, 9999};

		public static int SelectHighwayIndex {
			get { return _selectedHighwayIndex; }
			set { _selectedHighwayIndex = value; }
		}

		public List<GameObject> HighwayGObj {
			get { return _highwayGObj; }
		}
		public GameObject TouchBox {
			get { return _touchBox; }
		}
		public int HighwayNum {
			get { return _highwayNum; }
		}
		public bool Selected {
			get { return _selected; }
			set { _selected = value; }
		}
		public int CarMappingIndex{
			get { return _carMappingIndex; }
			set { _carMappingIndex = value; }
		}

		/// <summary>
		/// All segments accelerate 998 units left in 0.5 s; only the begin/end segment's completion
		/// starts RunLoop, so one chain runs per lane.
		/// </summary>
		public void RunStart(){
			_isLoop = true;
			float duration = 0.5f;
			HOTween.To (_beginToEndHighway.transform, duration, new TweenParms().Prop("position", _beginToEndHighway.transform.position - new Vector3(998, 0, 0)).Ease(EaseType.EaseInExpo).OnComplete(RunLoop));
			for (int i=0; i<_highwayGObj.Count; i++) {
				HOTween.To (_highwayGObj[i].transform, duration, new TweenParms().Prop("position", _highwayGObj[i].transform.position - new Vector3(998, 0, 0)).Ease(EaseType.EaseInExpo));
			}

		}
		/// <summary>
		/// While looping, each pass resets the segments to local x -167 and slides them 831 left in
		/// 0.25 s, with segment 0's completion starting the next pass. After RunStop the next pass
		/// brings in the finish: the begin/end segment shows frame 0 and eases from 1643 to 1135.5
		/// while the scrolling segments ease to -674.5.
		/// </summary>
		private void RunLoop(){
			if (_isLoop) {
				float duration = 0.25f;
				for (int i=0; i<_highwayGObj.Count; i++) {
					_highwayGObj [i].transform.localPosition = new Vector3 (-167, _highwayGObj [i].transform.localPosition.y, _highwayGObj [i].transform.localPosition.z);
					if (i == 0) {
						HOTween.To (_highwayGObj [i].transform, duration, new TweenParms ().Prop ("position", _highwayGObj [i].transform.position - new Vector3 (831, 0, 0)).Ease (EaseType.Linear).OnComplete(RunLoop));
					} else {
						HOTween.To (_highwayGObj [i].transform, duration, new TweenParms ().Prop ("position", _highwayGObj [i].transform.position - new Vector3 (831, 0, 0)).Ease (EaseType.Linear));
					}
				}
			} else {
				float duration = 0.5f;
				_beginToEndHighwayScript.SetFrame (0, 0);
				_beginToEndHighway.transform.localPosition = new Vector3(1643, _beginToEndHighway.transform.localPosition.y, -1);
				HOTween.To (_beginToEndHighway.transform, duration, new TweenParms().Prop("localPosition", new Vector3(1135.5f, _beginToEndHighway.transform.localPosition.y, _beginToEndHighway.transform.localPosition.z)).Ease(EaseType.EaseOutExpo));
				for (int i=0; i<_highwayGObj.Count; i++) {
					_highwayGObj[i].transform.localPosition = new Vector3 (-167, _highwayGObj [i].transform.localPosition.y, _highwayGObj [i].transform.localPosition.z);
					HOTween.To (_highwayGObj[i].transform, duration, new TweenParms().Prop("localPosition", new Vector3(-674.5f, _highwayGObj[i].transform.localPosition.y, _highwayGObj[i].transform.localPosition.z)).Ease(EaseType.EaseOutExpo));
				}
			}
		}
		/// <summary>
		/// Takes effect at the next RunLoop pass, up to 0.25 s later.
		/// </summary>
		public void RunStop(){
			_isLoop = false;
			_beginToEndHighwayNum.SetActive (false);
		}
		/// <summary>
		/// Accepts 5 or 3; other values return without change. It also shows the lane number and
		/// sets the begin segment to frame 1, then moves every segment and the touch box to this
		/// lane's y.
		/// </summary>
		public void setHighwayLocPosY(int mode){
			float[] temp;
			if (mode == 5) {
				temp = _5WayLocPosY;
			} else if (mode == 3) {
				temp = _3WayLocPosY;
			} else {
				return;
			}
			_beginToEndHighwayNum.SetActive (true);
			_beginToEndHighwayScript.SetFrame (0, 1);
			_beginToEndHighway.transform.localPosition = new Vector3 (0, temp [_highwayNum], 0);
			for (int i=0; i<_highwayGObj.Count; i++) {
				_highwayGObj [i].transform.localPosition = new Vector3 (0, temp[_highwayNum], 0);
			}
			_touchBox.transform.localPosition = new Vector3(0, temp[_highwayNum], 0);
		}
		
		/// <summary>
		/// The first list entry becomes the begin/end segment and is removed from the caller's
		/// list, which is then kept as the scrolling segments.
		/// </summary>
		public void Init (List<GameObject> horizontalHighway, GameObject highwayTouchBox, int highwayNum){
			_beginToEndHighway = horizontalHighway [0];
			_beginToEndHighwayScript = _beginToEndHighway.GetComponent<PackedSprite> ();
			_beginToEndHighwayNum = _beginToEndHighway.transform.Find ("Num").gameObject;
			horizontalHighway.RemoveAt (0);
			
			_highwayGObj = horizontalHighway;
			_touchBox = highwayTouchBox;
			_highwayNum = highwayNum;
			_selected = false;
			_isLoop = false;
		}
		/// <summary>
		/// Restores the five-lane layout and start art.
		/// </summary>
		public void reInit(){
			setHighwayLocPosY(5);
		}
	}
	
	
	
	/// <summary>
	/// Wraps the scene objects once; Init calls this only while _isCreate is false.
	/// </summary>
	public override void Create ()
	{
		Holoville.HOTween.HOTween.Init (true, true, true);

		int i = 0;

		_cars = new List<Car> ();
		for (i=0; i<5; i++) {
			Car tempCar = new Car();
			// Car i wraps the foreground child EngineAnchor i.
			tempCar.Init(_foreground.transform.Find("EngineAnchor"+i.ToString()).gameObject, i);
			_cars.Add(tempCar);
		}

		_horizontalHighways = new List<Highway> ();
		for (i=0; i<5; i++) {
			List<GameObject> tempHighway = new List<GameObject>();
			
			for (int j=0; j<4; j++){
				// Lane i takes RaceTrack{j}_{i} from each container RaceTracks0 to RaceTracks3;
				// the one from RaceTracks0 becomes the begin/end segment in Highway.Init.
				GameObject temp = _middle.transform.Find ("RaceTracks"+j.ToString()).Find (string.Format("RaceTrack{0}_{1}", j, i)).gameObject;
				tempHighway.Add(temp);
			}
			GameObject tempTouch = _middle.transform.Find ("RaceTracksTouchBox").Find ("TrackTouchBox_" + i.ToString ()).gameObject;
			Highway tempHighway2 = new Highway();
			tempHighway2.Init(tempHighway, tempTouch, i);
			_horizontalHighways.Add(tempHighway2);
		}
		
		_carFrames = new List<CarFrame> ();
		for (i=0; i<5; i++) {
			GameObject tempFrame = _foreground.transform.Find("Frame"+i.ToString()).gameObject;
			CarFrame tempFrame2 = new CarFrame();
			tempFrame2.Init(tempFrame, i);
			_carFrames.Add(tempFrame2);
		}

		Podium = _foreground.transform.Find ("Podium").gameObject;
		// Podium is placed at the origin once here; Reset only hides it.
		Podium.transform.localPosition = Vector3.zero;
		Podium.SetActive (false);

		RaceQueen = _foreground.transform.Find ("RaceQueen").gameObject;
		RaceQueen.SetActive (false);
		RaceQueenScript = RaceQueen.GetComponent<PackedSprite> ();


		_isCreate = true;
	}
	
	void Update ()
	{
	}
	
	/// <summary>
	/// Prepares a fresh play: the reward object is built before base.Init and the mode is reset to
	/// car choice.
	/// </summary>
	public override void Init (int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if (!_isCreate) {
			Create ();
		}
		if (GameConfig.DEBUG) {
			Debug.Log ("Init : " + gamePlay);
		}
		_bonusRewardRace = new cs_BonusRewardRace (gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		base.Init (gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		// ============= Unique init =========================

		_gameMode = "ChooseCarMode";

		_carRate = new GameObject[5];

		// Countdown sprites are looked up on every Init; they are parked off screen only after a
		// countdown.
		_reciprocal = new GameObject[2];
		_reciprocalScript = new PackedSprite[2];
		for (int i=0; i<_reciprocal.Length; i++) {
			_reciprocal [i] = _foreground.transform.Find ("Reciprocal" + i.ToString ()).gameObject;
			_reciprocalScript [i] = _reciprocal [i].GetComponent<PackedSprite> ();
		}

		_outTextBg = new GameObject[2];
		for (int i =0; i<_outTextBg.Length; i++) {
			_outTextBg [i] = _foreground.transform.Find ("OutTextBg" + i.ToString ()).gameObject;
			_outTextBg [i].SetActive (false);
		}

		_helpTextBg = new GameObject[2];
		for (int i =0; i<_helpTextBg.Length; i++) {
			_helpTextBg [i] = _foreground.transform.Find ("HelpTextBg" + i.ToString ()).gameObject;
			SetHelpActive(_helpTextBg [i], false);
		}

		_infoTextBg = new GameObject[2];
		for (int i =0; i<_infoTextBg.Length; i++) {
			_infoTextBg [i] = _foreground.transform.Find ("InfoTextBg" + i.ToString ()).gameObject;
			SetInfoActive(_infoTextBg [i], false);
		}

		// Touch stays locked until the car choice animation finishes.
		_touchLock = true;

		// The _score template stays hidden; visible scores are clones of it.
		HideScore (_score, 10);
	}
	
	/// <summary>
	/// Frame colliders go on here, but _touchLock still blocks taps until the ChooseCarMode
	/// animation clears it.
	/// </summary>
	public override void Play ()
	{
		for (int i=0; i<_carFrames.Count; i++) {
			_carFrames[i].TouchEnable(true);
		}
		StartCoroutine ("GameAnimationPerformances");
	}
	/// <summary>
	/// 0 leaves the game through Close; 1 opens the second lane choice after round one.
	/// </summary>
	public override void Custom (int i)
	{
		if (i == 0) {
			Close();
		} else if (i == 1) {
			_gameMode = "ChooseHighway2Mode";
			SetInfoActive(_infoTextBg [1], true);
			SetHelpActive(_helpTextBg [1], true);
			_touchLock = false;
		}
	}
	/// <summary>
	/// Only Down events count. The three ifs are not chained, but each accepted block changes
	/// _gameMode before the next check, so one tap serves one mode.
	/// </summary>
	public override void TouchAction (cs_TouchBoxParam param)
	{
		if (_touchLock) {
			return;
		}
		if (param._mouseMode == "Down") {
			if (_gameMode == "ChooseCarMode"){
				if (!param._gameObject.name.StartsWith ("Frame")) {
					return;
				}
				// Mode changes before the coroutine starts so it plays the ShowCarMode case.
				_gameMode = "ShowCarMode";
				_touchLock = true;
				SetHelpActive(_helpTextBg [0], false);
				
				for (int i=0; i<_carFrames.Count; i++){
					if (_carFrames[i].CarFrameGObj.Equals(param._gameObject)){
						_cars[i].Selected = true;
						Car.SelectCarIndex = i;
					}else{
						_cars[i].Selected = false;
					}
				}

				// Player's car gets place 0 and the others 1 to 4; these places only pick the
				// rates shown now and are replaced in round one.
				makeFakeRank(-1);

				for (int i=0; i<_carFrames.Count; i++) {
					_carFrames[i].RewardEffectEnable(true);
					
					// Each label goes to its frame's world position one unit nearer, then is
					// shifted to local x + 49, y 125, z -6.
					_carRate[i] = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
					ShowScore(_carRate[i], _bonusRewardRace.getOthersRate(_cars[i].Ranking));
					SetScoreColorByStr(_carRate[i], "purple");
					_carRate[i].transform.parent = _foreground.transform;
					_carRate[i].transform.position = _carFrames[i].CarFrameGObj.transform.position - new Vector3(0, 0, 1);
					_carRate[i].transform.localPosition = new Vector3(_carRate[i].transform.localPosition.x + 49, 125, -6);
				}

				StartCoroutine ("GameAnimationPerformances");
			}
			if (_gameMode == "ChooseHighway1Mode"){
				if (!param._gameObject.name.StartsWith ("TrackTouchBox_")) {
					return;
				}
				_gameMode = "Round1Mode";
				_touchLock = true;
				SetHelpActive(_helpTextBg [1], false);
				
				// Cars fill lanes in order, skipping the player's car. Example: player has car 2
				// and taps lane 0, so lane 0 gets car 2, lanes 1 and 2 get cars 0 and 1, and lanes
				// 3 and 4 get cars 3 and 4.
				int index = 0;
				for (int i=0; i<_horizontalHighways.Count; i++){
					if (_horizontalHighways[i].TouchBox.Equals(param._gameObject)){
						_horizontalHighways[i].Selected = true;
						Highway.SelectHighwayIndex = i;

						_horizontalHighways[i].CarMappingIndex = Car.SelectCarIndex;
						_cars[Car.SelectCarIndex].HighwayMappingIndex = i;

						// Car goes to world x -844 + 30 * lane on the lane's first scrolling
						// segment's y, then one unit nearer in z.
						_cars[Car.SelectCarIndex].EngineAnchorGObj.transform.position = new Vector3(-844+ i * 30, _horizontalHighways[i].HighwayGObj[0].transform.position.y, _cars[Car.SelectCarIndex].EngineAnchorGObj.transform.position.z);
						_cars[Car.SelectCarIndex].EngineAnchorGObj.transform.localPosition -= new Vector3(0, 0,  1);
					}else{
						_horizontalHighways[i].Selected = false;
						
						if(_cars[index].Selected){
							index++;
						}
						
						_horizontalHighways[i].CarMappingIndex = index;
						_cars[index].HighwayMappingIndex = i;
						_cars[index].EngineAnchorGObj.transform.position = new Vector3(-844+ i * 30, _horizontalHighways[i].HighwayGObj[0].transform.position.y, _cars[index].EngineAnchorGObj.transform.position.z);
						_cars[index++].EngineAnchorGObj.transform.localPosition -= new Vector3(0, 0,  1);
					}		
				}
				
				StartCoroutine ("GameAnimationPerformances");
			}
			
			if (_gameMode == "ChooseHighway2Mode"){
				if (!param._gameObject.name.StartsWith ("TrackTouchBox_")) {
					return;
				}
				_gameMode = "Round2Mode";
				_touchLock = true;
				SetHelpActive(_helpTextBg [1], false);

				// Places are drawn before mapping so the loop below can skip cars placed 3 or 4 in
				// round one.
				makeFakeRank(1);
				
				int index = 0;
				// Only lanes 0 to 2 exist in the three-lane layout.
				for (int i=0; i<3; i++){
					if (_horizontalHighways[i].TouchBox.Equals(param._gameObject)){
						_horizontalHighways[i].Selected = true;
						Highway.SelectHighwayIndex = i;
						
						_horizontalHighways[i].CarMappingIndex = Car.SelectCarIndex;
						_cars[Car.SelectCarIndex].HighwayMappingIndex = i;
						_cars[Car.SelectCarIndex].EngineAnchorGObj.transform.position = new Vector3(-844+ i * 30, _horizontalHighways[i].HighwayGObj[0].transform.position.y, _cars[Car.SelectCarIndex].EngineAnchorGObj.transform.position.z);
						_cars[Car.SelectCarIndex].EngineAnchorGObj.transform.localPosition -= new Vector3(0, 0,  1);
					}else{
						_horizontalHighways[i].Selected = false;
						
						// Advance past the player's car and cars out after round one; stop when no
						// car is left.
						while(_cars[index].Selected || _cars[index].Ranking >= 3){
							print (_cars[index].Selected + " <-> " + _cars[index].Ranking);
							index++;
							if (index >= 5){
								break;
							}
						}
						if (index >= 5){
							break;
						}
						print (i + " - " + index);
						_horizontalHighways[i].CarMappingIndex = index;
						_cars[index].HighwayMappingIndex = i;
						_cars[index].EngineAnchorGObj.transform.position = new Vector3(-844+ i * 30, _horizontalHighways[i].HighwayGObj[0].transform.position.y, _cars[index].EngineAnchorGObj.transform.position.z);
						_cars[index++].EngineAnchorGObj.transform.localPosition -= new Vector3(0, 0,  1);
					}		
				}
				
				StartCoroutine ("GameAnimationPerformances");
			}
		}
	}

	// ============= Unique =========================
	
	public override void Close ()
	{
		// Reset runs before reporting so clones and pulse tweens are cleared; then the total is
		// sent, the reward object is dropped and the slot view is shown.
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame (_bonusRewardRace.GetPlayerNowTotalReward ());
		_bonusRewardRace = null;
		cs_slot_main.getInstance.ShowSlot ();
	}
	
	public override void End ()
	{
		
		// Shows (round one + round two reward) x rate x line bet = product. Example: rewards 5 and
		// 10, rate 2, bet 3 give "15 x 2 x 3 = 90". The score added below is rate * rewards = 30,
		// without the line bet.
		_bonusGame_info.SetEndInfo (_bonusRewardRace.GetPlayerGotScore (), _bonusRewardRace.GetLineBet ());
		_bonusGame_info.SetNumLabel (
			GMethod.conversionCashPoint( 
				(_bonusRewardRace.getMyReward (0) + _bonusRewardRace.getMyReward (1)
				).ToString(), 3, ",") + " x " 
			+ GMethod.conversionCashPoint(
				(_bonusRewardRace.getMyRate ()
				).ToString(), 3, ",") + " x " 
			+ GMethod.conversionCashPoint (
				(_bonusRewardRace.GetLineBet ()
				).ToString(), 3, ",") + " = " 
			+ GMethod.conversionCashPoint (
				(_bonusRewardRace.getMyRate () * (
					_bonusRewardRace.getMyReward (0) + _bonusRewardRace.getMyReward (1)
					) * _bonusRewardRace.GetLineBet ()
					).ToString(), 3, ","));
		_bonusGame_info.visible = true;
		
		_bonusRewardRace.AddPlayerGotScore (_bonusRewardRace.getMyRate () * (_bonusRewardRace.getMyReward (0) + _bonusRewardRace.getMyReward (1)));
		cs_net_sender_slots.getInstance.sendCollectBonusGame (_bonusRewardRace.GetPlayerNowTotalReward ());
		_isStart = false;
		
		// CheckSkipEnd is started by name.
		StartCoroutine ("CheckSkipEnd");
	}
	
	public override void Reset ()
	{
		// Restores the start info panel, then parks every car, frame and lane.
		_bonusGame_info.SetStartInfo ();
		
		int i = 0;
		for (i=0; i<_cars.Count; i++) {
			_cars[i].reInit();
		}
		for (i=0; i<_carFrames.Count; i++) {
			_carFrames[i].reInit();
		}
		for (i=0; i<_horizontalHighways.Count; i++) {
			_horizontalHighways[i].reInit();
		}

		// Podium slots are filled only in round two, so empty ones are skipped.
		for (i=0; i<PodiumScore.Length; i++) {
			if (PodiumScore[i] != null){
				Destroy(PodiumScore[i]);
			}
		}

		for (i=0; i<_carRate.Length; i++) {
			Destroy (_carRate[i]);
		}

		// Stops the help pulses, then empties the list so later SetHelpActive calls start fresh.
		for (i=0; i<HTL.Count; i++) {
			HTL[i].Kill();
		}
		HTL.Clear ();

		RaceQueen.SetActive (false);
		Podium.SetActive (false);
	}
	
	public override void SetAutoEndScore ()
	{
		_bonusRewardRace.SetPlayerAutoScore ();
	}
	
	public override void UnityAnimCompleted (GameObject GObj)
	{
	}
	
	/// <summary>
	/// Started by name after each accepted step; plays the animation for the current _gameMode.
	/// </summary>
	IEnumerator GameAnimationPerformances ()
	{
		switch(_gameMode){
		case "ChooseCarMode":
			// Frames start 1000 units apart on the left and slide to x 500 - 250 * i in 0.576 +
			// 0.056 * i s, so frame 4 arrives at 0.8 s.
			float freamSlidInGate = 0.056f;
			float freamSlidInTime = 0.8f - freamSlidInGate*4;
			float carInFrameGate = 0.15f;
			float carInFrameTime = 0.8f;
			
			for (int i=0; i<_carFrames.Count; i++) {
				_carFrames[i].AllEffectEnable(false);
				_carFrames[i].CarFrameGObj.transform.localPosition = new Vector3 (-1288.026f - 1000 * i, -50, 0);
				
				HOTween.To (_carFrames[i].CarFrameGObj.transform, freamSlidInTime + freamSlidInGate * i, new TweenParms ().Prop ("localPosition", new Vector3(500 - 250 * i, -50, 0)));
			}
			
			// Cars start appearing once frame 0 has arrived, while later frames are still sliding.
			yield return new WaitForSeconds(freamSlidInTime);
			
			for (int i=_carFrames.Count-1; i>=0 ; i--) {				
				_cars[i].ShowSmoke(false);
				// Each car starts 20 units left of and above its frame at alpha 0 and slides in
				// while fading up over 0.8 - 0.15 * i s, from 0.8 s for car 0 to 0.2 s for car 4.
				_cars[i].EngineAnchorGObj.transform.position = new Vector3 (500 - 250 * i, -50, -1) - new Vector3 (20, -20, 0);
				_cars[i].EngineAnchorGObj.transform.localPosition = new Vector3(_cars[i].EngineAnchorGObj.transform.localPosition.x, _cars[i].EngineAnchorGObj.transform.localPosition.y, -1);
				_cars[i].CarScript.Color = new Color(1f, 1f, 1f, 0f);

				HOTween.To (_cars[i].EngineAnchorGObj.transform, carInFrameTime - carInFrameGate * i, new TweenParms ().Prop ("position", _cars[i].EngineAnchorGObj.transform.position + new Vector3(20, -20, 0)));
				HOTween.To (_cars[i].CarScript, carInFrameTime - carInFrameGate * i, new TweenParms ().Prop ("Color", new Color(1f, 1f, 1f, 1f)));
			}
			
			// 0.1 s margin after the longest car tween before taps are allowed.
			yield return new WaitForSeconds(carInFrameTime + 0.1f);
			
			for (int i=0; i<_carFrames.Count; i++) {
				_carFrames[i].TouchEnable(true);
			}

			SetHelpActive(_helpTextBg [0], true);

			_touchLock = false;
			
			break;
		case "ShowCarMode":
			float freamSlidOutTime = 0.6f;
			
			// Rate labels stay visible for 1 s.
			yield return new WaitForSeconds(1f);
			
			int tempIndex = -1;
			for (int i=0; i<_carFrames.Count; i++){
				if (!_cars[i].Selected){
					// Unchosen cars, frames and labels are moved to 9999 instead of being
					// deactivated.
					_carRate[i].transform.position = new Vector3(9999, 9999, _carRate[i].transform.position.z);
					_carFrames[i].CarFrameGObj.transform.position = new Vector3(9999, 9999, _carFrames[i].CarFrameGObj.transform.position.z);
					_cars[i].EngineAnchorGObj.transform.position = new Vector3(9999, 9999, _cars[i].EngineAnchorGObj.transform.position.z);
				}else{
					tempIndex = i;
				}
			}
			
			yield return new WaitForSeconds(0.75f);
			
			if (tempIndex != -1) {
				// Only the chosen car, frame and label slide 1280 units left in 0.6 s.
				HOTween.To (_carRate[tempIndex].transform, freamSlidOutTime, new TweenParms ().Prop ("position", _carRate[tempIndex].transform.position - new Vector3 (1280, 0, 0)));
				HOTween.To (_carFrames[tempIndex].CarFrameGObj.transform, freamSlidOutTime, new TweenParms ().Prop ("position", _carFrames[tempIndex].CarFrameGObj.transform.position - new Vector3 (1280, 0, 0)));
				HOTween.To (_cars[tempIndex].EngineAnchorGObj.transform, freamSlidOutTime, new TweenParms ().Prop ("position", _cars[tempIndex].EngineAnchorGObj.transform.position - new Vector3 (1280, 0, 0)));
			}else{
				Debug.LogError("Choosing car Error!");
			}
			
			yield return new WaitForSeconds(freamSlidOutTime);
			
			// Waits for a lane tap; TouchAction then switches to Round1Mode.
			_gameMode = "ChooseHighway1Mode";
			SetInfoActive(_infoTextBg [0], true);
			SetHelpActive(_helpTextBg [1], true);
			_touchLock = false;
			
			break;
		case "Round1Mode":
			
			// Replaces the car choice place with the player's real round one place.
			makeFakeRank(0);
			
			float carInHighwaysGate = 0.05f;
			float carInHighwaysTime = 0.4f;
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 3), false);
			// Every car starts smoking and shaking and drives to x -566, lane i taking 0.4 - 0.05
			// * i s.
			for (int i=0; i<_horizontalHighways.Count; i++){
				_cars[_horizontalHighways[i].CarMappingIndex].ShowSmoke (true);
				_cars[_horizontalHighways[i].CarMappingIndex].EngineEnable(true);
				HOTween.To (_cars[_horizontalHighways[i].CarMappingIndex].EngineAnchorGObj.transform, carInHighwaysTime - carInHighwaysGate * i, new TweenParms ().Prop ("position", new Vector3(-566, _cars[_horizontalHighways[i].CarMappingIndex].EngineAnchorGObj.transform.position.y, _cars[_horizontalHighways[i].CarMappingIndex].EngineAnchorGObj.transform.position.z)));
			}
			
			yield return new WaitForSeconds(carInHighwaysTime);
			
			
			_reciprocal [0].transform.localPosition = new Vector3 (0, 0, -1);
			_reciprocal [1].transform.localPosition = new Vector3 (0, 0, -2);
			RaceQueen.SetActive(true);
			// Four countdown steps using frames 0 to 3; the figure plays animation 0 with one
			// sound on the first three and animation 1 with another on the last.
			for (int i=0; i<4; i++) {
				_reciprocal[0].transform.localScale = new Vector3(2f, 2f, 1f);
				_reciprocal[1].transform.localScale = new Vector3(3f, 3f, 1f);
				_reciprocalScript[1].Color = new Color(1f, 1f, 1f, 0.5f);
				_reciprocalScript[0].SetFrame(0, i);
				_reciprocalScript[1].SetFrame(0, i);
				
				HOTween.To (_reciprocal [0].transform, 0.9f, new TweenParms ().Prop ("localScale", new Vector3(1, 1, 1)));
				HOTween.To (_reciprocal [1].transform, 0.9f, new TweenParms ().Prop ("localScale", new Vector3(1, 1, 1)));
				HOTween.To (_reciprocalScript[1], 0.9f, new TweenParms().Prop("Color",new Color( 1f, 1f, 1f, 1f)));
				if (i < 3) {
					RaceQueenScript.PlayAnim(0);
					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 1), false);
				} else {
					RaceQueenScript.PlayAnim(1);
					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 2), false);
				}
				// Each step lasts exactly 1 s, split into random 0.3 to 1.0 s waits with a sound
				// between them. Example: 0.45 then 0.62 totals 1.07, so the second wait shrinks to
				// 0.55 and no sound follows it.
				float totalDelay = 0;
				while (totalDelay < 1){
					float randomDelay = 0.3f + UnityEngine.Random.value * 0.7f;
					totalDelay += randomDelay;
					if (totalDelay > 1){
						randomDelay -= totalDelay - 1;
					}
					yield return new WaitForSeconds(randomDelay);
					if (totalDelay < 1){
						cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 3), false);
					}
				}
			}
			RaceQueen.SetActive(false);
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 4), false);
			// Countdown sprites are moved to 9999 instead of being deactivated.
			_reciprocal [0].transform.localPosition = new Vector3 (9999, 9999, -1);
			_reciprocal [1].transform.localPosition = new Vector3 (9999, 9999, -2);
			
			for (int i=0; i<_horizontalHighways.Count; i++) {
				_horizontalHighways[i].RunStart();
			}

			// Must follow makeFakeRank(0), since RunRush reads _lastPos by each car's place.
			Car.InitLastPos(_gameMode);

			for (int i=0; i<_cars.Count; i++){
				_cars[i].RunStart();	
			}
			yield return new WaitForSeconds(Car.runTime);
			for (int i=0; i<_cars.Count; i++){
				_cars[i].RunRush();	
			}

			float rushTimeFix = 0.2f;
			// Lanes get the stop signal 0.2 s after the rush starts; the next wait of 1.4 s brings
			// the total to 1.6 s, the length of the rush tween.
			yield return new WaitForSeconds(Car.rushTimeUnit - rushTimeFix);
			for (int i=0; i<_horizontalHighways.Count; i++){
				_horizontalHighways[i].RunStop();
			}

			yield return new WaitForSeconds(Car.rushTimeUnit * (Car.rushTimeRate - 1) + rushTimeFix);
			
			for (int i=0; i<_carFrames.Count; i++) {
				_cars[i].ShowSmoke (false);
				// Cars that end left of x 711 are snapped to 711.
				if(_cars[i].EngineAnchorGObj.transform.localPosition.x < 711){
					_cars[i].EngineAnchorGObj.transform.localPosition = new Vector3(711, _cars[i].EngineAnchorGObj.transform.localPosition.y, _cars[i].EngineAnchorGObj.transform.localPosition.z);
				}
			}

			for (int i=0; i<_outTextBg.Length; i++) {
				for (int j=0; j<_cars.Count; j++) {
					// Label i marks the lane of the car placed i + 3, using the lane segment's
					// world y as its local y.
					if (_cars[j].Ranking == i + 3) {
						_outTextBg [i].SetActive (true);
						_outTextBg [i].transform.localPosition = new Vector3 (0, _horizontalHighways [_cars [j].HighwayMappingIndex].HighwayGObj [0].transform.position.y, -1);
						break;
					}
				}
			}
			
			GameObject[] tempScore = new GameObject[5];
			for (int i=0; i<_horizontalHighways.Count; i++) {
				tempScore[i] = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
				tempScore[i].transform.parent = _foreground.transform;
				for (int j=0; j<_cars.Count; j++){
					// The score for place i goes at x 430, 50 below that car's lane, and is gray
					// unless it is the player's car.
					if (_cars[j].Ranking == i) {
						ShowScore (tempScore[i], _bonusRewardRace.getOthersReward (0, _cars[j].Ranking), "PopIn");
						tempScore[i].transform.localPosition = new Vector3(430, _horizontalHighways[_cars[j].HighwayMappingIndex].HighwayGObj[0].transform.position.y - 50, -1);
						if (j != Car.SelectCarIndex){
							SetScoreColorByStr(tempScore[i], "gray");
						}
						break;
					}
				}
			}
			
			yield return new WaitForSeconds(3f);
			
			
			
			for (int i=0; i<_outTextBg.Length; i++) {
				_outTextBg [i].SetActive (false);
			}
			
			for (int i=0; i<tempScore.Length; i++) {
				Destroy (tempScore[i]);
			}

			// Player placed 3 or 4: only the round one reward is paid. Example: reward 10, rate 2,
			// bet 3 shows "10 x 2 x 3 = 60" and adds 20 to the score. After this, Custom(0) is the
			// way out.
			if (_cars [Car.SelectCarIndex].Ranking >= 3) {
				_bonusGame_info.SetCustomInfo(0, true);
				_bonusGame_info.SetNumLabel (
					GMethod.conversionCashPoint(
						(_bonusRewardRace.getMyReward (0)
						).ToString(), 3, ",") + " x "
					+ GMethod.conversionCashPoint(
						(_bonusRewardRace.getMyRate ()
						).ToString(), 3, ",") + " x " 
					+ GMethod.conversionCashPoint (
						(_bonusRewardRace.GetLineBet ()
						).ToString(), 3, ",") + " = " 
					+ GMethod.conversionCashPoint (
						(_bonusRewardRace.getMyRate () * (
							_bonusRewardRace.getMyReward (0)
							)* _bonusRewardRace.GetLineBet ()
							).ToString(), 3, ","));
				_bonusGame_info.visible = true;
				_bonusRewardRace.AddPlayerGotScore (_bonusRewardRace.getMyRate () * (_bonusRewardRace.getMyReward (0)));
				cs_net_sender_slots.getInstance.sendCollectBonusGame (_bonusRewardRace.GetPlayerNowTotalReward ());
				_isStart = false;
			} else {
				// Player is in the top three: the first info is hidden, custom info 1 is shown and
				// the lanes switch to three, and Custom(1) continues.
				SetInfoActive(_infoTextBg [0], false);
				_bonusGame_info.SetCustomInfo(1, false);
				_bonusGame_info.visible = true;
				for (int i=0; i<_horizontalHighways.Count; i++) {
					_horizontalHighways[i].setHighwayLocPosY(3);
				}
			}
			
			break;
		case "Round2Mode":

			 // These locals were declared in the Round1Mode section; a switch shares one scope, so
			 // here they are only assigned.
			 carInHighwaysGate = 0.05f;
			 carInHighwaysTime = 0.4f;
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 3), false);
			for (int i=0; i<_horizontalHighways.Count; i++){
				// Only top three cars drive in; the others stay where round one left them.
				if (_cars[_horizontalHighways[i].CarMappingIndex].Ranking < 3) {
					_cars[_horizontalHighways[i].CarMappingIndex].ShowSmoke (true);
					_cars [_horizontalHighways [i].CarMappingIndex].EngineEnable(true);
					HOTween.To (_cars[_horizontalHighways[i].CarMappingIndex].EngineAnchorGObj.transform, carInHighwaysTime - carInHighwaysGate * i, new TweenParms ().Prop ("position", new Vector3(-566, _cars[_horizontalHighways[i].CarMappingIndex].EngineAnchorGObj.transform.position.y, _cars[_horizontalHighways[i].CarMappingIndex].EngineAnchorGObj.transform.position.z)));
				}
			}
			
			yield return new WaitForSeconds(carInHighwaysTime);
			
			
			_reciprocal [0].transform.localPosition = new Vector3 (0, 0, -1);
			_reciprocal [1].transform.localPosition = new Vector3 (0, 0, -2);
			RaceQueen.SetActive (true);
			for (int i=0; i<4; i++) {
				_reciprocal[0].transform.localScale = new Vector3(2f, 2f, 1f);
				_reciprocal[1].transform.localScale = new Vector3(3f, 3f, 1f);
				_reciprocalScript[1].Color = new Color(1f, 1f, 1f, 0.5f);
				_reciprocalScript[0].SetFrame(0, i);
				_reciprocalScript[1].SetFrame(0, i);
				
				HOTween.To (_reciprocal [0].transform, 0.9f, new TweenParms ().Prop ("localScale", new Vector3(1, 1, 1)));
				HOTween.To (_reciprocal [1].transform, 0.9f, new TweenParms ().Prop ("localScale", new Vector3(1, 1, 1)));
				HOTween.To (_reciprocalScript[1], 0.9f, new TweenParms().Prop("Color",new Color( 1f, 1f, 1f, 1f)));
				if (i < 3) {
					RaceQueenScript.PlayAnim(0);
					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 1), false);
				} else {
					RaceQueenScript.PlayAnim(1);
					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 2), false);
				}

				float totalDelay = 0;
				while (totalDelay < 1){
					float randomDelay = 0.3f + UnityEngine.Random.value * 0.7f;
					totalDelay += randomDelay;
					if (totalDelay > 1){
						randomDelay -= totalDelay - 1;
					}
					yield return new WaitForSeconds(randomDelay);
					if (totalDelay < 1){
						cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 3), false);
					}
				}
			}
			RaceQueen.SetActive(false);
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int) 4), false);
			_reciprocal [0].transform.localPosition = new Vector3 (9999, 9999, -1);
			_reciprocal [1].transform.localPosition = new Vector3 (9999, 9999, -2);
			
			for (int i=0; i<_horizontalHighways.Count; i++) {
				_horizontalHighways[i].RunStart();
			}

			// Places 3 and 4 get -1 in this mode, and those cars are skipped below.
			Car.InitLastPos(_gameMode);
			
			for (int i=0; i<_cars.Count; i++){
				if (_cars[i].Ranking < 3){
					_cars[i].RunStart();	
				}
			}
			yield return new WaitForSeconds(Car.runTime);
			for (int i=0; i<_cars.Count; i++){
				if (_cars[i].Ranking < 3){
					_cars[i].RunRush();	
				}
			}
			
			rushTimeFix = 0.2f;
			yield return new WaitForSeconds(Car.rushTimeUnit - rushTimeFix);
			for (int i=0; i<_horizontalHighways.Count; i++){
				_horizontalHighways[i].RunStop();
			}
			
			yield return new WaitForSeconds(Car.rushTimeUnit * (Car.rushTimeRate - 1) + rushTimeFix);
			
			for (int i=0; i<_carFrames.Count; i++) {
				_cars[i].ShowSmoke (false);
				if(_cars[i].EngineAnchorGObj.transform.localPosition.x < 711){
					_cars[i].EngineAnchorGObj.transform.localPosition = new Vector3(711, _cars[i].EngineAnchorGObj.transform.localPosition.y, _cars[i].EngineAnchorGObj.transform.localPosition.z);
				}
			}

			// The figure plays animation 2 beside the podium.
			RaceQueen.SetActive (true);
			RaceQueenScript.PlayAnim (2);
			Podium.SetActive (true);

			GameObject[] tempPlace = new GameObject[3];
			PackedSprite[] tempPlaceScript = new PackedSprite[3];
			GameObject[] tempScoreAnchor = new GameObject[3];
			for (int i=0; i<3; i++) {
				print ("i : " + i);
				// Place i shows car frame j, its car index, and starts 80 units left at alpha 0.
				tempPlace[i] = Podium.transform.Find ("Anchor" + i.ToString ()).Find ("Place" + i.ToString ()).gameObject;
				tempPlaceScript[i] = tempPlace[i].GetComponent<PackedSprite>();
				tempScoreAnchor[i] = Podium.transform.Find ("Anchor_Reward" + i.ToString ()).gameObject; 
				for (int j=0; j<_cars.Count; j++) {
					print ("j : " + j);
					if (_cars[j].Ranking == i) {
						print ("    !!");
						tempPlace[i].transform.localPosition = new Vector3(-80, 0, 0);
						tempPlaceScript[i].SetFrame(0, j);
						tempPlaceScript[i].Color = new Color(1f, 1f, 1f, 0f);

						PodiumScore[i] = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
						PodiumScore[i].transform.parent = tempScoreAnchor[i].transform;
						// Score comes from the round two reward lookup for that place; gray unless
						// it is the player's car.
						ShowScore (PodiumScore[i], _bonusRewardRace.getOthersReward(1, _cars[j].Ranking), "PopIn");
						PodiumScore [i].transform.localPosition = new Vector3(0, -50, 0);
						if (j != Car.SelectCarIndex){
							SetScoreColorByStr(PodiumScore[i], "gray");
						}

					}
				}
			}

			yield return new WaitForSeconds(0.7f);

			// Places are revealed third to first, 0.2 s apart, each sliding and fading in over 0.4
			// s.
			for (int i=2; i>=0; i--) {
				for (int j=0; j<_cars.Count; j++) {
					if (_cars[j].Ranking == i) {
						HOTween.To (tempPlace[i].transform, 0.4f, new TweenParms ().Prop ("localPosition", Vector3.zero));
						HOTween.To (tempPlaceScript[i], 0.4f, new TweenParms().Prop("Color",new Color( 1f, 1f, 1f, 1f)));
					}
				}
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.75f);
			// End pays both rounds' rewards.
			End ();
			break;
		}
	}
	/// <summary>
	/// Draws distinct places for the other cars by rejection: a random value in 0.._max - 1 is kept
	/// unless it equals the player's place or an earlier car's, otherwise i-- redraws the same car.
	/// Round -1 gives the player place 0. Round 0 gives the player getMyPlace(0) and the others
	/// fill the remaining places 0 to 4. Any other value returns without change.
	/// </summary>
	private void makeFakeRank(int round){
		int i;
		int _max;
		int[] _selectedRank = new int[5];
		if (round == -1){
			_max = _horizontalHighways.Count;
			_cars[Car.SelectCarIndex].Ranking = 0;
		}else if (round == 0){
			_max = _horizontalHighways.Count;
			_cars[Car.SelectCarIndex].Ranking = _bonusRewardRace.getMyPlace(round);
		}else if (round == 1){
			_max = 3;
			_cars[Car.SelectCarIndex].Ranking = _bonusRewardRace.getMyPlace(round);
			// Places before the redraw, so cars out after round one (3 or 4) are left untouched
			// and keep those places.
			for (i=0; i<_selectedRank.Length; i++){
				_selectedRank[i] = _cars[i].Ranking;
			}
		}else{
			return;
		}
		for (i=0; i<_cars.Count; i++) {
			if (i == Car.SelectCarIndex) {
				continue;
			}
			if (round == 1){
				if (_selectedRank[i] >= 3){
					continue;
				}
			}
			_cars [i].Ranking = Mathf.FloorToInt (UnityEngine.Random.value * _max);
			if (_cars [i].Ranking == _cars [Car.SelectCarIndex].Ranking) {
				i--;
			} else {
				// Only lower indices are checked, because they are already final; skipped cars
				// hold 3 or 4, which a draw in 0 to 2 cannot hit.
				for (int j=0; j<i; j++) {
					if (_cars [i].Ranking == _cars [j].Ranking) {
						i--;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shows or hides a prompt; each call with true adds two endless 0.4 s alpha pulses to HTL, and
	/// hiding does not stop them.
	/// </summary>
	public void SetHelpActive(GameObject go, bool bl){
		PackedSprite infoTextBgScript = go.GetComponent<PackedSprite> ();
		GameObject temp = go.transform.Find ("HelpText").gameObject;
		PackedSprite infoTextScript = temp.GetComponent<PackedSprite> ();

		go.SetActive (bl);
		if (bl) {
			float time = 0.4f;
			HTL.Add(HOTween.To (infoTextBgScript, time, new TweenParms().Prop("Color",new Color( 1f, 1f, 1f, 0.65f)).Ease(EaseType.Linear).Loops(-1, LoopType.Yoyo)));
			HTL.Add(HOTween.To (infoTextScript, time, new TweenParms().Prop("Color",new Color( 1f, 1f, 1f, 0.65f)).Ease(EaseType.Linear).Loops(-1, LoopType.Yoyo)));
		}
	}
	public void SetInfoActive(GameObject go, bool bl) {
		PackedSprite infoTextBgScript = go.GetComponent<PackedSprite> ();
		GameObject temp = go.transform.Find ("InfoText").gameObject;
		PackedSprite infoTextScript = temp.GetComponent<PackedSprite> ();
		// Captured before the 30 unit lift so the tween settles the panel back where it was.
		Vector3 defPos = go.transform.localPosition;

		go.SetActive (bl);
		if (bl) {
			float time = 0.4f;
			// Panel drops 30 units into place while background and text fade from 0 to 1 over 0.4
			// s.
			go.transform.localPosition += new Vector3 (0, 30, 0);
			infoTextBgScript.Color = new Color (1f, 1f, 1f, 0f);
			infoTextScript.Color = new Color (1f, 1f, 1f, 0f);
			HOTween.To (go.transform, time, new TweenParms().Prop("localPosition", defPos));
			HOTween.To (infoTextBgScript, time, new TweenParms().Prop("Color",new Color( 1f, 1f, 1f, 1f)));
			HOTween.To (infoTextScript, time, new TweenParms().Prop("Color",new Color( 1f, 1f, 1f, 1f)));
		}
	}
}

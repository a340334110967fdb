/*
 * Runs a bonus round in which the player picks five of thirty numbered buttons, presses a start
 * button and watches ten numbered balls roll out, after which matching picks are marked and one of
 * six prize scores is awarded. Init looks up the scene objects and builds the reward object, and
 * Play resets the round and starts a coroutine that zooms the scene in. TouchAction then toggles
 * NUM_BTN picks until five are chosen, which zooms back out and shows the start hint. The start
 * button fetches the drawn numbers, and glass-door animation callbacks spawn the balls one at a
 * time before ShowResult scores the round and calls End. The shared animeLock flag blocks touch
 * input during every animation step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/**
 * 轉輪福利關卡邏輯
 */
public class cs_BonusGameCasino : cs_BonusGameBase
{
	//常數
	static int TOTAL_BTN			= 30;
	/// <summary>
	/// Number of picks a round needs; NUM_BTN.OnOff also uses it to refuse a sixth pick.
	/// </summary>
	static int MAX_CHOOSE_NUM		= 5;
	/// <summary>
	/// Number of balls drawn; sizes BallArray and is passed to SetSelection.
	/// </summary>
	static int TOTAL_BALL			= 10;

	//場景物件
	Vector3 SCENE_SCALE_ORIG;
	/// <summary>
	/// Captured from the background layer in Init; ZoomOut tweens all three layers back to these
	/// values.
	/// </summary>
	Vector3 SCENE_POS_ORIG;
    /// <summary>
    /// Background, middle and foreground each have a "SceneScale" child, and every zoom tween is
    /// applied to all three so the layers move together.
    /// </summary>
    GameObject []SceneScale = new GameObject [3];
	GameObject HintArrow;
	GameObject HintText;
    GameObject[] ScoreAnchor = new GameObject[6];
	GameObject[] ScoreFg = new GameObject[6];
	GameObject BallOrig;
	GameObject StartBtn;
	PackedSprite StartBtnScript;
	GameObject Glass2;
	PackedSprite Glass2Script;
	GameObject Glass4;
	PackedSprite Glass4Script;

	//類別成員
	cs_BonusRewardCasino _bonusRewardCasino;

	//遊戲物件群
    NUM_BTN[] Num = new NUM_BTN[30];

	//遊戲成員
	int[] choosedNum = new int[MAX_CHOOSE_NUM];
	/// <summary>
	/// Count of currently picked buttons, kept between 0 and MAX_CHOOSE_NUM by adding OnOff's
	/// return value.
	/// </summary>
	int choosedCount;
	/// <summary>
	/// While true, TouchAction ignores all input; the coroutines and the start button set it.
	/// </summary>
	bool animeLock;
	bool isZoomIn;
	bool isTweenArrow;
	/// <summary>
	/// Indexed by zero-based button index and handed to SetSelection as the player's picks.
	/// </summary>
	bool[] _vbBtnSelected = new bool[TOTAL_BTN]; //保存選擇的數字

	/// <summary>
	/// Balls spawned so far; indexes both BallArray and _vnResultNumber.
	/// </summary>
	int ballCount;
	/// <summary>
	/// Set when a ball is spawned and cleared in BallComplete, so Glass4Loop adds no new ball while
	/// one is still rolling.
	/// </summary>
	bool ballAnimLock;
	GameObject[] BallArray = new GameObject[TOTAL_BALL];
	/// <summary>
	/// Zero-based drawn numbers; code compares value + 1 with the one-based numbers in choosedNum.
	/// </summary>
	int[] _vnResultNumber;

    /**
     * 初始化
     */
    void Start()
	{
		// Runs a default Init only when nothing has created this instance yet.
		if(!_isCreate){
			int[] rewardParams = new int[4] {100, 1, 3, 0}; //{_parWinRate, _parLowerReel, _parUpperReel, _parMiss};
			Init(1, 0, rewardParams, 20);
		}
	}

	//正式初始化
	public override void Create()
    { 
		// Create is meant to run once; setting _isCreate makes later Init calls skip it.
		_isStart = false;
		HOTween.Init(true, true, true);
		HideScore(_score, 10);
		_isCreate = true;
	}
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
		if(!_isCreate){
			Create();
		}

		if(GameConfig.DEBUG){
			Debug.Log("Play : " + gamePlay);
		}

		//初始化類別
		_bonusRewardCasino = new cs_BonusRewardCasino(gameLevel, gamePlay, rewardParams, maxContainerNum);

		//取得場景物件參考
		SceneScale[0] = _background.transform.Find("SceneScale").gameObject;
		SceneScale[1] = _middle.transform.Find("SceneScale").gameObject;
		SceneScale[2] = _foreground.transform.Find("SceneScale").gameObject;
		// ZoomIn moves the layers to unit scale at the origin, so these stored values are the only
		// record of the zoomed-out view.
		SCENE_SCALE_ORIG = SceneScale[0].transform.localScale;
		SCENE_POS_ORIG = SceneScale[0].transform.localPosition;
		HintArrow = (GameObject)SceneScale[0].transform.Find("HintArrow").gameObject;
		HintText = (GameObject)SceneScale[0].transform.Find("HintText").gameObject;
		for(int i=0; i<ScoreAnchor.Length; i++){
			ScoreAnchor[i] = SceneScale[0].transform.Find("ScoreAnchor" + i.ToString()).gameObject;
			ScoreFg[i] = ScoreAnchor[i].transform.Find("ScoreFg").gameObject;
		}
		BallOrig = SceneScale[2].transform.Find("BallOrig").gameObject;
		// Objects are found as "Num1" to "Num30", so Num[i] is button number i+1; TouchAction
		// depends on this mapping.
		for(int i=0; i<Num.Length; i++){
			Num[i] = new NUM_BTN();
			Num[i].Init(SceneScale[2].transform.Find("Num" + (i+1).ToString()).gameObject);
		}
		StartBtn = SceneScale[2].transform.Find("StartBtn").gameObject;
		StartBtnScript = StartBtn.GetComponent<PackedSprite>();
		Glass2 = SceneScale[1].transform.Find("Glass2").gameObject;
		Glass2Script = Glass2.GetComponent<PackedSprite>();
		Glass4 = SceneScale[1].transform.Find("Glass4").gameObject;
		Glass4Script = Glass4.GetComponent<PackedSprite>();

		ShowHint(false);

		// The base Init runs last, after all scene references are filled in.
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}

	/**
	 * 遊戲開始
	 */
	public override void Play()
	{
		_isStart = true;

		choosedCount = 0;
		// Input stays locked until the Start coroutine's zoom-in finishes.
		animeLock = true;
		for(int i=0; i<choosedNum.Length; i++){
			choosedNum[i] = -1;
		}
		isZoomIn = false;
		ballCount = 0;
		ballAnimLock = false;
		for(int i=0; i<_vbBtnSelected.Length; i++){
			_vbBtnSelected[i] = false;
		}
		// Spawns one copy of the _score template per anchor showing that slot's prize; Reset later
		// removes them by their "Score(Clone)" name.
		for(int i=0; i<ScoreAnchor.Length; i++){
			GameObject score = GameObject.Instantiate(_score) as GameObject;
			score.transform.parent = ScoreAnchor[i].transform;
			ShowScore(score, _bonusRewardCasino.GetScoreList(i));
			score.transform.localPosition = new Vector3(0, 0, 0.5f);
			score.transform.localScale = new Vector3(0.65f, 0.65f, 1);
		};

		StartCoroutine(GameAnimationPerformances("Start"));
	}

	/**
	 * 接收觸控資訊
	 */
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		if(animeLock){
			return;
		}

		switch(Param._mouseMode){
			case "Drag":
				break;

			case "Down":
				if(Param._gameObject.name.StartsWith("Num")){ //點到數字
					// While zoomed out, a number tap only zooms in; that tap does not toggle the
					// number.
					if(isZoomIn == false){  //Scene Zoom In
						StartCoroutine(GameAnimationPerformances("ZoomIn"));
						return;
					}

					if(choosedCount > MAX_CHOOSE_NUM){ //拒絕點擊過多的數字
						return;
					}

					// The button index comes from the object name, e.g. "Num12" gives 12 and index
					// 11.
					int index = int.Parse((Param._gameObject.name.Substring("Num".Length))) - 1;
					// OnOff returns +1 on select, -1 on deselect and 0 when refused; a sixth pick
					// returns 0 and changes nothing.
					int offset = Num[index].OnOff(choosedCount);
					choosedCount += offset;
					if(offset > 0){
						// A select fills the first free (-1) slot of choosedNum with the one-based
						// number, and a deselect frees the matching slot for reuse.
						_vbBtnSelected[index] = !_vbBtnSelected[index];
						for(int i=0; i<choosedNum.Length; i++){
							if(choosedNum[i] == -1){
								choosedNum[i] = index+1;
								break;
							}
						}
						cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
					}
					else if(offset < 0){
						_vbBtnSelected[index] = !_vbBtnSelected[index];
						for(int i=0; i<choosedNum.Length; i++){
							if(choosedNum[i] == index+1){
								choosedNum[i] = -1;
								break;
							}
						}
						cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
					}

					// The fifth pick zooms out, and the hint for the start button appears after
					// that; tapping a number again zooms back in first.
					if(choosedCount == MAX_CHOOSE_NUM){  //Scene Zoom Out
						StartCoroutine(GameAnimationPerformances("ZoomOut"));
					}
				}
				else if(Param._gameObject.Equals(StartBtn)){
					// The start button does nothing until exactly five numbers are picked.
					if(choosedCount < MAX_CHOOSE_NUM){
						return;
					}

					// The drawn numbers must exist before the glass animations start, because
					// Glass4Loop reads them for each ball.
					_vnResultNumber = _bonusRewardCasino.SetSelection(_vbBtnSelected, MAX_CHOOSE_NUM, TOTAL_BALL);
					if(_vnResultNumber == null){
						Debug.LogError("cs_BonusRewardCasino.SetSelection return null");
						return;
					}

					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
					animeLock = true;
					ShowHint(false);
					StartBtnScript.SetFrame(0, 2);
					Glass2Script.PlayAnim(0);
					// The completion delegates drive the ball sequence; Glass4Loop spawns a ball
					// on each completion of its door animation.
					Glass2Script.SetAnimCompleteDelegate(Glass2Loop);
					Glass4Script.PlayAnim(0);
					Glass4Script.SetAnimCompleteDelegate(Glass4Loop);
				}
				break;

			case "Up":
				break;
		}
	}

	/**
	 * 遊戲動畫/動態效果
	 */
	IEnumerator GameAnimationPerformances(string pref)
	{
		switch(pref){
			case "Start":
				animeLock = true;
				yield return new WaitForSeconds(0.75f);
				// Start waits 0.75 s and then chains into ZoomIn.
				StartCoroutine(GameAnimationPerformances("ZoomIn"));
				break;
			case "ZoomIn":
				isZoomIn = true;
				animeLock = true;
				ShowHint(false);
				yield return new WaitForSeconds(0.25f);
				ZoomIn();
				yield return new WaitForSeconds(1f);
				// Input is unlocked only after the 1 s zoom tween has had time to finish.
				animeLock = false;
				break;

			case "ZoomOut":
				isZoomIn = false;
				animeLock = true;
				yield return new WaitForSeconds(0.25f);
				ZoomOut();
				yield return new WaitForSeconds(1f);
				ShowHint(true);
				animeLock = false;
				break;

			case "ShowResult":
				animeLock = true;
				// Clearing _isStart first stops later Glass4Loop completions from starting
				// ShowResult again.
				_isStart = false;
				yield return new WaitForSeconds(0.75f);
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
				// A pick counts as correct if any drawn value plus one equals it, e.g. pick 7
				// matches drawn value 6.
				for(int i=0; i<choosedNum.Length; i++){
					bool isCorrect = false;
					for(int j=0; j<_vnResultNumber.Length; j++){
						if(choosedNum[i] == (_vnResultNumber[j] + 1)){
							isCorrect = true;
							break;
						}
					};
					
					if(isCorrect){
						Num[choosedNum[i]-1].SwitchMode("Correct");
					}
					else{
						Num[choosedNum[i]-1].SwitchMode("Incorrect");
					}
				}
				// GetNum chooses the winning score slot; its foreground is hidden and that slot's
				// prize is added to the player's score.
				ScoreFg[_bonusRewardCasino.GetNum].SetActive(false);
				_bonusRewardCasino.AddPlayerGotScore(_bonusRewardCasino.GetScoreList(_bonusRewardCasino.GetNum));
				yield return new WaitForSeconds(3.5f);
				End();
				break;
		}
	}

	/**
	 * 箱子動畫播放結束回呼
	 */
	void AnimFinished(SpriteBase sp)
	{

	}

	/**
	 * Unity動畫結束回呼
	 */
	public override void UnityAnimCompleted(GameObject GObj)
	{

	}

	/**
	 * 結束遊戲
	 */
	public override void End()
	{
		_bonusGame_info.SetEndInfo(_bonusRewardCasino.GetPlayerGotScore(), _bonusRewardCasino.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardCasino.GetPlayerNowTotalReward());

		//請記得淨空所有不重複初始化的參數
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}

	/**
	 * 關閉遊戲
	 */
	public override void Close()
	{
		Reset();
		// Reset runs first, and the leave message is sent before _bonusRewardCasino is dropped,
		// because the message reads its total reward.
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardCasino.GetPlayerNowTotalReward());
		_bonusRewardCasino = null;

		cs_slot_main.getInstance.ShowSlot();
	}

	/**
	 * 重置遊戲
	 */
	public override void Reset()
	{
		//請記得釋放所有資源，不論是Instantiate還是new出來的，釋放之後，要再重新呼叫必須重新初始化
		_bonusGame_info.SetStartInfo();

		for(int i=0; i<ScoreFg.Length; i++){
			ScoreFg[i].SetActive(true);
		};
		for(int i=0; i<Num.Length; i++){
			Num[i].SwitchMode("Normal");
		}
		Glass2Script.RevertToStatic();
		Glass4Script.RevertToStatic();

		ShowHint(false);

		// Walks the foreground children backwards and destroys every "(Clone)" object, which
		// removes the spawned balls.
		for(int i=SceneScale[2].transform.childCount-1; i>=0; --i) {
			var child = SceneScale[2].transform.GetChild(i).gameObject;
			if(child.name.EndsWith("(Clone)")){
				GameObject.Destroy(child);
			}
		}

		// Removes the score labels that Play spawned under each anchor.
		for(int i=0; i<ScoreAnchor.Length; i++){
			Transform score = ScoreAnchor[i].transform.Find("Score(Clone)");
			if(score != null){
				GameObject.Destroy(score.gameObject);
			}
		}
	}

	/**
	 * 當遊戲自動執行完畢
	 */
	public override void SetAutoEndScore()
	{
		_bonusRewardCasino.SetPlayerAutoScore();
	}

	/**
	 * Zoom In場景，方便遊戲動作
	 */
	void ZoomIn()
	{
		for(int i=0; i<SceneScale.Length; i++){
			// Each layer tweens over 1 s to unit scale at the origin.
			HOTween.To(SceneScale[i].transform, 1, new TweenParms().Prop("localScale", Vector3.one)); ;
			HOTween.To(SceneScale[i].transform, 1, new TweenParms().Prop("localPosition", Vector3.zero));
		}
	}

	/**
	 * Zoom Out還原場景
	 */
	void ZoomOut()
	{
		for(int i=0; i<SceneScale.Length; i++){
			HOTween.To(SceneScale[i].transform, 1, new TweenParms().Prop("localScale", SCENE_SCALE_ORIG)); ;
			HOTween.To(SceneScale[i].transform, 1, new TweenParms().Prop("localPosition", SCENE_POS_ORIG));
		}
	}

	/**
	 * 顯示/隱藏提示
	 */
	void ShowHint(bool isShow)
	{
		HintArrow.SetActive(isShow);
		HintText.SetActive(isShow);
		// TweenArrow reschedules itself only while this flag is true, so hiding the hint ends the
		// arrow loop at its next completion.
		isTweenArrow = isShow;
		if(isShow){
			StartBtnScript.PlayAnim(0);
			TweenArrow();
		}
		else{
			StartBtnScript.PauseAnim();
			StartBtnScript.RevertToStatic();
		}
	}

	/**
	 * 呼叫後會使提示箭頭來回移動
	 */
	void TweenArrow()
	{
		if(isTweenArrow == false){
			return;
		}

		// Moves the arrow 20 units up and back over two 0.5 s yoyo loops, then calls itself again
		// from the arrow's current position.
		HOTween.To(HintArrow.transform, 0.5f, new TweenParms().Prop("localPosition", HintArrow.transform.localPosition + (new Vector3(0, 20, 0)))
															  .Ease(EaseType.Linear)
															  .Loops(2, LoopType.YoyoInverse)
															  .OnComplete(TweenArrow));
	}

	/**
	 * 呼叫後會使滑動門播放loop動畫
	 */
	void Glass2Loop(SpriteBase sp)
	{
		if(ballCount < TOTAL_BALL){
			Glass2Script.PlayAnim(1);
		}
		else{
			Glass2Script.PlayAnim(1);
		}
	}

	/**
	 * 呼叫後會使滑動門播放loop動畫, 同時會在剛開始時自動出現一顆球, 之後在走loop時會再自動再出一顆球一顆一顆自動開始全部共10顆
	 */
	void Glass4Loop(SpriteBase sp)
	{
		// Runs on each completion of the Glass4 animation; it adds at most one ball per
		// completion, and only when the previous ball has finished rolling.
		if(ballCount < TOTAL_BALL){
			Glass4Script.PlayAnim(1);

			if(!ballAnimLock){
				ballAnimLock = true;
				BallArray[ballCount] = GameObject.Instantiate(BallOrig, BallOrig.transform.position, BallOrig.transform.rotation);
				BallArray[ballCount].transform.localScale = Vector3.one;
				BallArray[ballCount].transform.parent = SceneScale[2].transform;
				// Gives each ball a random starting spin angle.
				BallArray[ballCount].transform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.value * 360);
				BallArray[ballCount].transform.localPosition = new Vector3(BallArray[ballCount].transform.localPosition.x, 
																		   BallArray[ballCount].transform.localPosition.y,
																		   -2.5f);
				PackedSprite BallArrayScript = BallArray[ballCount].GetComponent<PackedSprite>();
				// The ball's frame is the drawn value, so the ball shows that number.
				BallArrayScript.PlayAnim(0, _vnResultNumber[ballCount]);
				// Plays the win sound when the drawn number is one of the player's picks.
				for(int i=0; i<MAX_CHOOSE_NUM; i++){
					if((_vnResultNumber[ballCount]+1) == choosedNum[i]){
						cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
						break;
					}
				}
				// Later balls roll for a shorter time and spin less: ball 0 takes 0.511 + 1.14 =
				// 1.651 s and turns 100 + 1202.4 = 1302.4 degrees, while ball 9 takes 0.625 s and
				// turns 220.24 degrees.
				HOTween.To(BallArray[ballCount].transform, 0.511f + 0.1140f * (TOTAL_BALL - ballCount), new TweenParms().Prop("localEulerAngles", BallArray[ballCount].transform.localEulerAngles
																															    - new Vector3(0.0f, 0.0f, 100.0f + (1160.4f + 42f) * (TOTAL_BALL - ballCount)/TOTAL_BALL)));
				// Balls stop 114 units apart, from x = 511 for ball 0 to x = -515 for ball 9.
				HOTween.To(BallArray[ballCount].transform, 0.511f + 0.114f * (TOTAL_BALL - ballCount), new TweenParms().Prop("localPosition", new Vector3(511 - 114*ballCount, 
                                                                                                                                                         BallArray[ballCount].transform.localPosition.y,
                                                                                                                                                         BallArray[ballCount].transform.localPosition.z))
                                                                                                                      .OnComplete(BallComplete, new object[] {BallArray[ballCount].transform}));
				ballCount++;
			}
		}
		else{
			Glass4Script.PlayAnim(1);
			// After the tenth ball, _isStart lets only the first completion start ShowResult.
			if(_isStart){
				StartCoroutine(GameAnimationPerformances("ShowResult"));
			}
		}
	}

	/**
	 * 呼叫後會使球在地上滾到停止
	 */
	void BallComplete(TweenEvent e)
	{
		// The tween passes the ball's transform in parms; clearing ballAnimLock lets the next
		// Glass4 completion spawn the next ball.
		if(e.parms == null){
			return;
		}

		Transform target = (e.parms as object[])[0] as Transform;
		ballAnimLock = false;
		// Rotates the ball to the nearest upright angle, e.g. z = 350 gains DeltaAngle 10 and
		// settles at 360.
		HOTween.To(target, 0.6f, new TweenParms().Prop("localEulerAngles", new Vector3(0.0f, 0.0f, target.localEulerAngles.z + Mathf.DeltaAngle(target.localEulerAngles.z, 0.0f))));
    }

	/**
	 * 遊戲物件群
	 */
	public class NUM_BTN
	{
		//場景物件
		GameObject NumBtn;
		PackedSprite NumBtnScript;
		GameObject NumBg;
		PackedSprite NumBgScript;
		GameObject NumFg;

		bool isBgLoop;
		/// <summary>
		/// Changed only by Init and OnOff; the Correct and Incorrect modes set by ShowResult leave
		/// it as it was.
		/// </summary>
		string nowMode;

		public NUM_BTN()
		{
			
		}

		public void Init(GameObject Go)
		{
			NumBtn = Go.transform.Find("Btn").gameObject;
			NumBtnScript = NumBtn.GetComponent<PackedSprite>();
			NumBg = Go.transform.Find("NumBg").gameObject;
			NumBgScript = NumBg.GetComponent<PackedSprite>();
			NumFg = Go.transform.Find("NumFg").gameObject;
			nowMode = "Normal";
			SwitchMode(nowMode);
		}

		/**
		 * Normal, Choosed, Correct, Incorrect
		 */
		public void SwitchMode(string mode)
		{
			// Frame 0 is unpicked, frame 1 is picked or correct and frame 2 is incorrect; only
			// Correct starts the background pulse.
			switch(mode){
				case "Normal":
					NumBg.SetActive(false);
					isBgLoop = false;
					NumFg.SetActive(false);
					NumBtnScript.PlayAnim(0, 0);
					break;

				case "Choosed":
					NumBg.SetActive(true);
					isBgLoop = false;
					NumFg.SetActive(false);
					NumBtnScript.PlayAnim(0, 1);
					break;

				case "Correct":
					NumBg.SetActive(true);
					// The other modes clear isBgLoop, so a running pulse stops at its next
					// completion and restores full alpha.
					isBgLoop = true;
					NumFg.SetActive(false);
					NumBtnScript.PlayAnim(0, 1);
					BgLoop();
					break;

				case "Incorrect":
					NumBg.SetActive(false);
					isBgLoop = false;
					NumFg.SetActive(true);
					NumBtnScript.PlayAnim(0, 2);
					break;
			}
		}

		/**
		 * 當設定為Correct時，不斷淡入淡出NumBg的動畫
		 */
		void BgLoop()
		{
			if(isBgLoop == false){
				NumBgScript.Color = new Color(1, 1, 1, 1);
				return;
			}

			// Fades NumBg to half alpha and back over 0.6 s, then repeats while isBgLoop stays
			// true.
			HOTween.To(NumBgScript, 0.3f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0.5f))
														  .Loops(2, LoopType.Yoyo)
														  .Ease(EaseType.Linear)
														  .OnComplete(BgLoop));
		}

		/**
		 * 若為開啟則回傳1, 若為關閉則回傳-1, 若已達上限或最小則回傳0
		 */
		public int OnOff(int nowNum)
		{
			int offset;
			// An unpicked button can be picked only while fewer than five are chosen, and a picked
			// button can be released only while the count is above zero, e.g. nowNum = 5 on an
			// unpicked button returns 0.
			if(nowMode == "Normal"){
				if(nowNum >= MAX_CHOOSE_NUM){
					return 0;
				}

				nowMode = "Choosed";
				offset = 1;
			}
			else{
				if(nowNum <= 0){
					return 0;
				}

				nowMode = "Normal";
				offset = -1;
			}
			
			SwitchMode(nowMode);
			return offset;
		}
	}
}

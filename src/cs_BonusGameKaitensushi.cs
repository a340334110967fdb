/*
 * Runs the conveyor sushi bonus round as a state machine driven by ChangeStep. Create builds the
 * scene objects once, Init makes a new reward source, and leaving ST_INITIAL copies that source's
 * pick results and scores. Play enters ST_START and Update moves the belts; a touch moves to
 * ST_WAIT, scores the pick and starts the girl's reaction, and when her animation ends
 * CheckFinishEvent calls _CheckGetSushiFinish. That returns to ST_START directly or through
 * ST_SUSHI_EXIT. After five good or three bad picks it goes to ST_SUCCESS or ST_FAILED and then to
 * ST_GAMEOVER, whose End reports the reward. Close resets, reports leaving and shows the slot
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
/// <summary>
/// 回轉壽司
/// </summary>
public partial class cs_BonusGameKaitensushi : cs_AbstractBonusGameBase {
	private cs_BonusRewardKaitensushi m_BonusRewardKaitensushi;
	//GET Sushi Count
	private int m_GetSushiCount;
	//Get Success Sushi
	private int m_GetSushiSuccessCount;
	//Get Failed Sushi
	private int m_FailFaceCount;
	//Get Success Sushi Number to Finish Bonus
	private static int SUCCESS_DISC_NUMBER = 5;
	//Get Failed Sushi Number to Finish Bonus
	private static int FAILED_FACE_NUMBER = 3;
	//This List to check Get Success/Failed Sushi Number
	List<int> m_SushiResultList = new List<int>();
	//Score of each Sushi
	List<int> m_ScoreList = new List<int>();
	//Sushi Current Game State
	EKaitenSushiState m_BunusGameState;
	/// <summary>
	/// Allowed moves between these states are listed in IsAllowChangeStep; m_BunusGameState starts
	/// at ST_INITIAL as the zero value.
	/// </summary>
	enum EKaitenSushiState
	{
		ST_INITIAL,
		ST_START,
		ST_WAIT,
		ST_SUSHI_CHOICE,
		ST_SUSHI_EXIT,
		ST_SUCCESS,
		ST_FAILED,
		ST_GAMEOVER
	}
	//Conveyor Move Type
	enum ConveyorMoveType
	{
		CONTINUOUS,
		TURN
	}
	//Speed control
	int m_ConveyorMoveSpeed = 5;
	/// <summary>
	/// Speeds are units per Update call, not scaled by frame time; TURN mode uses this faster
	/// speed.
	/// </summary>
	int m_ConveyorMoveTurnSpeed = 20;
	//Sushi Move Condition
	ConveyorMoveType m_ConveyorMoveType;
	bool m_IsConveyorMove = false;
	/// <summary>
	/// Cleared after the last allowed pick so sushi in the active band can no longer be clicked;
	/// Reset sets it back.
	/// </summary>
	bool m_InRangeColliderActive = true;
	//Bonus Round Hint
	PackedSprite m_HnitWord;
	//Object List
	Girl m_Girl;
	NPCMan m_ManLeft;
	NPCMan m_ManRight;
	RecordBoard m_DiscBoard;
	RecordBoard m_FaceBoard;
	//Conveyor List
	List<Conveyor> m_ConveyorList = new List<Conveyor>();
	GameObject m_ConveyorMain;
	// 互動時要彈出的分數總表
	int m_nTotalScore = 0;
	ScoreBoard _objScoreBoard;
	//評分數
	ObjectShowScore _SushiScore;
	//Sushi Score Position
	Vector3 m_SushiScorePosition = new Vector3(0f, 0f, 0f);
	//Girl Face Position Offset
	Vector3 m_ReservedScoreOffset = new Vector3(80, 100, 0);
	/// <summary>
	/// Filled in _InitialGameObject as the girl's world position plus m_ReservedScoreOffset.
	/// </summary>
	Vector3 m_ReservedScorePosition = new Vector3(0, 0, 0);
	//預留分數
	int m_FinalReservedScore = 0;
	ObjectShowScore _ReservedScoreObject;
	//遊戲音樂obj
	GameObject music;
	//Finish check event
	public SushiEvent CheckFinishEvent;
	//聲音id
	enum soundType
	{
		GET_SUSHI_SUCCESS = 1,
		GET_SUSHI_FAILED = 2,
	}

	void Start()
	{
		//以下為假資料

		if (!_isCreate)
		{
			// Start builds the game itself only when nothing called Init first.
			int[] ReaSushios = {3000, 1, 5000, 30};
			Init(1, 4, ReaSushios, 30);
		}
	}
	// Update is called once per frame
	void Update() { 
		if(m_IsConveyorMove)
		{
			ConveyorMove();
		}
	}

	void OnLeaveStep(EKaitenSushiState State)
	{
		switch(State)
		{
		case EKaitenSushiState.ST_INITIAL:
			// Fades the hint word in to full alpha; the first touch fades it back out.
			HOTween.To(m_HnitWord, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));
			// Copying happens only when leaving ST_INITIAL, that is, on the move into ST_START.
			m_SushiResultList = new List<int>(m_BonusRewardKaitensushi.GetSushiResult()); //Copy Data
			m_ScoreList = new List<int>(m_BonusRewardKaitensushi.GetScore());
			m_FinalReservedScore = m_BonusRewardKaitensushi.GetFinalReservedScore();
			break;
		case EKaitenSushiState.ST_START:
			break;
		case EKaitenSushiState.ST_WAIT:
			break;
		case EKaitenSushiState.ST_SUSHI_CHOICE:
			break;
		case EKaitenSushiState.ST_SUSHI_EXIT:
			break;
		case EKaitenSushiState.ST_SUCCESS:
			break;
		case EKaitenSushiState.ST_FAILED:
			break;
		case EKaitenSushiState.ST_GAMEOVER:
			break;
		}
	}
	void OnEnterStep(EKaitenSushiState State)
	{
		switch(State)
		{
		case EKaitenSushiState.ST_INITIAL:
			StartCoroutine(ProcStep(State));
			break;
		case EKaitenSushiState.ST_START:
			if(m_ConveyorMoveType == ConveyorMoveType.CONTINUOUS)
			{
				m_IsConveyorMove = true;
			}
			else
			{
				m_IsConveyorMove = true;
				// TURN moves straight on to ST_SUSHI_CHOICE inside this call, so the state is
				// already ST_SUSHI_CHOICE when the ST_START coroutine starts.
				ChangeStep(EKaitenSushiState.ST_SUSHI_CHOICE);
			}
			StartCoroutine(ProcStep(State));
			break;
		case EKaitenSushiState.ST_WAIT:
			StartCoroutine(ProcStep(State));
			break;
		case EKaitenSushiState.ST_SUSHI_CHOICE:
			StartCoroutine(ProcStep(State));
			break;
		case EKaitenSushiState.ST_SUSHI_EXIT:
			StartCoroutine(ProcStep(State));
			break;
		case EKaitenSushiState.ST_SUCCESS:
			StartCoroutine(ProcStep(State));
			break;
		case EKaitenSushiState.ST_FAILED:
			StartCoroutine(ProcStep(State));
			break;
		case EKaitenSushiState.ST_GAMEOVER:
			StartCoroutine(ProcStep(State));
			break;
		}
	}
	/// <summary>
	/// Whitelist of previous states for each target. ST_INITIAL is reachable from any state, and a
	/// refused move logs an error and returns false.
	/// </summary>
	bool IsAllowChangeStep(EKaitenSushiState NextState)
	{
		switch(NextState)
		{
		case EKaitenSushiState.ST_INITIAL:
			return true;
		case EKaitenSushiState.ST_START:
			if(m_BunusGameState == EKaitenSushiState.ST_INITIAL || m_BunusGameState == EKaitenSushiState.ST_WAIT || m_BunusGameState == EKaitenSushiState.ST_SUSHI_EXIT)
			{
				return true;
			}
			break;
		case EKaitenSushiState.ST_WAIT:
			if(m_BunusGameState == EKaitenSushiState.ST_START || m_BunusGameState == EKaitenSushiState.ST_SUSHI_CHOICE)
			{
				return true;
			}
			break;
		case EKaitenSushiState.ST_SUSHI_CHOICE:
			if(m_BunusGameState == EKaitenSushiState.ST_START)
			{
				return true;
			}
			break;
		case EKaitenSushiState.ST_SUSHI_EXIT:
			if(m_BunusGameState == EKaitenSushiState.ST_WAIT)
			{
				return true;
			}
			break;
		case EKaitenSushiState.ST_SUCCESS:
			if(m_BunusGameState == EKaitenSushiState.ST_WAIT || m_BunusGameState == EKaitenSushiState.ST_SUSHI_CHOICE)
			{
				return true;
			}
			break;
		case EKaitenSushiState.ST_FAILED:
			if(m_BunusGameState == EKaitenSushiState.ST_WAIT || m_BunusGameState == EKaitenSushiState.ST_SUSHI_CHOICE)
			{
				return true;
			}
			break;
		case EKaitenSushiState.ST_GAMEOVER:
			if(m_BunusGameState == EKaitenSushiState.ST_SUCCESS || m_BunusGameState == EKaitenSushiState.ST_FAILED)
			{
				return true;
			}
			break;
		}
		Debug.LogError(string.Format("Not Allow Change Step From({0}) To({1})", m_BunusGameState, NextState));
		return false;
	}
	IEnumerator ProcStep(EKaitenSushiState State)
	{
		switch(State)
		{
		case EKaitenSushiState.ST_INITIAL:
			break;
		case EKaitenSushiState.ST_START:
			break;
		case EKaitenSushiState.ST_WAIT:
			// StartCoroutine runs this part at once, before OnClickBallDown increments
			// m_GetSushiCount, so the first pick reads m_ScoreList[0] and the position stored just
			// before.
			_PlayScore(_SushiScore, m_ScoreList[m_GetSushiCount], m_SushiScorePosition, "InitialSushiScore", 1);
			break;
		case EKaitenSushiState.ST_SUSHI_CHOICE:
			break;
		case EKaitenSushiState.ST_SUSHI_EXIT:
			// Reached from _CheckGetSushiFinish in TURN mode; waits 1.5 seconds, then goes back to
			// ST_START.
			yield return new WaitForSeconds(1.5f);
			ChangeStep(EKaitenSushiState.ST_START);
			break;
		case EKaitenSushiState.ST_SUCCESS:
			// Shows the reserved score at the girl and adds it to the total before her success
			// animation.
			_PlayScore(_ReservedScoreObject, m_FinalReservedScore, m_ReservedScorePosition, "InitialSuccessFinalScore", 2);
			yield return new WaitForSeconds(0.2f);
			m_Girl.GirlSuccess();
			yield return new WaitForSeconds(1.5f);
			// StopAllCoroutines before ChangeStep ends this coroutine too, so the final zero-second
			// wait never runs; the ST_GAMEOVER coroutine started inside ChangeStep, and the
			// CheckSkipEnd coroutine its End starts, begin after it and keep running.
			StopAllCoroutines();
			ChangeStep(EKaitenSushiState.ST_GAMEOVER);
			break;
		case EKaitenSushiState.ST_FAILED:
			yield return new WaitForSeconds(0.1f);
			m_Girl.GirlFailed();
			yield return new WaitForSeconds(1.5f);
			StopAllCoroutines();
			ChangeStep(EKaitenSushiState.ST_GAMEOVER);
			break;
		case EKaitenSushiState.ST_GAMEOVER:
			End();
			break;
		}
		yield return new WaitForSeconds(0f);
	}
	
	bool ChangeStep(EKaitenSushiState NextState)
	{
		// Requests for the current state are ignored, so Reset while in ST_INITIAL does nothing
		// here.
		if(m_BunusGameState != NextState)
		{
			if(IsAllowChangeStep(NextState))
			{
				// Leave runs before the state changes and Enter runs after it, and Enter may call
				// ChangeStep again.
				OnLeaveStep(m_BunusGameState);
				m_BunusGameState = NextState;
				OnEnterStep(NextState);
				
				return true;
			}
		}
		return false;
	}
		
	void _InitialCommonObject()
	{
		_foreground = transform.Find("Foreground").gameObject;
		_background = transform.Find("Background").gameObject;
		_middle = transform.Find("Middle").gameObject;
		GameObject Hintword = _foreground.transform.Find("HintWord").gameObject;
		m_HnitWord = Hintword.GetComponent<PackedSprite>();
	}
	void _InitialGameObject()
	{
		// Girl receives CheckFinishEvent's value now, so Create must subscribe
		// _CheckGetSushiFinish before this runs.
		m_Girl = new Girl(_middle.transform.Find("GirlMain").gameObject, CheckFinishEvent);
		m_ManLeft = new NPCMan(_middle.transform.Find("ManLeft").gameObject);
		m_ManRight = new NPCMan(_middle.transform.Find("ManRight").gameObject);
		m_ConveyorMain = _middle.transform.Find("ConveyorMain").gameObject; 
		m_ConveyorList.Add(new Conveyor(m_ConveyorMain.transform.Find("Conveyor1").gameObject));
		m_ConveyorList.Add(new Conveyor(m_ConveyorMain.transform.Find("Conveyor2").gameObject));
		m_DiscBoard = new RecordBoard(_foreground.transform.Find("DiscBoard").gameObject, SUCCESS_DISC_NUMBER);
		m_FaceBoard = new RecordBoard(_foreground.transform.Find("FaceBoard").gameObject, FAILED_FACE_NUMBER);
		// Both score popups share the _score template and the foreground parent.
		_SushiScore = new ObjectShowScore(_score, _foreground, m_SushiScorePosition);
		m_ReservedScorePosition = m_Girl.GirlObject.transform.position + m_ReservedScoreOffset;
		_ReservedScoreObject = new ObjectShowScore(_score, _foreground, m_ReservedScorePosition);
	}
	
	void ConveyorMove()
	{
		int ConveyorSpeed;
		bool SushiColliderState;
		if(m_ConveyorMoveType == ConveyorMoveType.CONTINUOUS)
		{
			ConveyorSpeed = m_ConveyorMoveSpeed;
			SushiColliderState = true;
		}
		else
		{
			ConveyorSpeed = m_ConveyorMoveTurnSpeed;
			SushiColliderState = false;
		}
		for(int i = 0; i < m_ConveyorList.Count; i++)
		{
			// A belt reaching local x 1350 jumps to -1350 and rerolls its sushi with colliders
			// enabled, instead of moving this frame.
			if(m_ConveyorList[i].ConveyorObject.transform.localPosition.x >= 1350f)
			{
				Vector3 FixPosition = m_ConveyorList[i].ConveyorObject.transform.localPosition;
				FixPosition.x = -1350f;
				m_ConveyorList[i].ConveyorObject.transform.localPosition = FixPosition;
				m_ConveyorList[i].SushiReset(true);
				// In TURN mode one wrap ends the pass; the remaining belts still finish this
				// frame's loop.
				if(m_ConveyorMoveType == ConveyorMoveType.TURN)
				{
					m_IsConveyorMove = false;
				}
			}
			else
			{
				m_ConveyorList[i].ConveyorObject.transform.Translate(new Vector3(ConveyorSpeed, 0, 0));
			}
			// CONTINUOUS disables colliders outside the band, while TURN leaves them enabled.
			m_ConveyorList[i].CheckSushiClickActive(m_InRangeColliderActive, SushiColliderState);
		}
	}
	//滑鼠事件
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		switch(Param._mouseMode)
		{
		case "Drag":
			break;
		case "Down":
			OnClickBallDown(Param);
			break;
		case "Up":
			break;
		}
	}
	public void OnClickBallDown(cs_TouchBoxParam Param)
	{
		// Touches after the last allowed pick are ignored.
		if(m_GetSushiCount >= m_SushiResultList.Count)
		{
			return;
		}
		if(m_GetSushiCount == 0)
		{
			HOTween.To(m_HnitWord, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));
		}
		// Stored before ChangeStep because the ST_WAIT step reads it at once.
		m_SushiScorePosition = Param._gameObject.transform.position;
		if(m_BunusGameState == EKaitenSushiState.ST_START)
		{
			ChangeStep(EKaitenSushiState.ST_WAIT);
		}
		else if(m_BunusGameState == EKaitenSushiState.ST_SUSHI_CHOICE)
		{
			ChangeStep(EKaitenSushiState.ST_WAIT);
		}
		else
		{
			// Any other state, including ST_WAIT while the girl's reaction plays, ignores the
			// touch and counts no pick.
			return;
		}
		ShowGetFoodAnimation(Param);
		m_GetSushiCount++;
		if(m_GetSushiCount >= m_SushiResultList.Count)
		{
			m_InRangeColliderActive = false;
		}
	}
	/// <summary>
	/// Runs when the girl's happy or sad animation ends; five successes are checked before three
	/// failures.
	/// </summary>
	void _CheckGetSushiFinish()
	{
		//When Get Success Sushi == 5
		if(m_GetSushiSuccessCount >= SUCCESS_DISC_NUMBER)
		{
			ChangeStep(EKaitenSushiState.ST_SUCCESS);
		}
		//When Get Fail Sushi == 3
		else if(m_FailFaceCount >= FAILED_FACE_NUMBER)
		{
			ChangeStep(EKaitenSushiState.ST_FAILED);
		}
		//Not Finish yet
		else
		{
			//Check Conveyor Speed
			if(m_ConveyorMoveType == ConveyorMoveType.CONTINUOUS)
			{
				ChangeStep(EKaitenSushiState.ST_START);
			}
			else if(m_ConveyorMoveType == ConveyorMoveType.TURN)
			{
				ChangeStep(EKaitenSushiState.ST_SUSHI_EXIT);
			}
			// Clears the girl's completion delegate so this check runs once per pick.
			m_Girl.GirlReady(null);
		}
	}
	void ShowGetFoodAnimation(cs_TouchBoxParam Param)
	{
		// The outcome comes from the preset result list, not from which sushi was touched.
		if(m_SushiResultList[m_GetSushiCount] == 1)
		{
			//Get Success Sushi
			m_Girl.GirlGetFood(Param._gameObject.transform.position.x);
			m_DiscBoard.RecordResult(m_GetSushiSuccessCount, 1);
			m_GetSushiSuccessCount++;
		}
		else
		{
			//Get Failed Sushi
			m_Girl.GirlSad();
			// Uses the same 30 split the girl uses to turn, so a failed pick at an x below 30 goes
			// to the left man.
			if(Param._gameObject.transform.position.x < 30f)
			{
				m_ManLeft.ManGetFood();
			}
			else
			{
				m_ManRight.ManGetFood();
			}
			m_FaceBoard.RecordResult(m_FailFaceCount, 0);
			m_FailFaceCount++;
		}
		
		for(int i = 0; i < m_ConveyorList.Count; i++)
		{
			// Stops at the first belt that owns the touched object.
			if(m_ConveyorList[i].CheckGetSushi(Param._gameObject))
			{
				return;
			}
		}
	}
	void _PlayScore(ObjectShowScore ScoreObject, int AddScore, Vector3 ScorePosition, string InitialFunction, int DisapearTime)
	{
		// A score of zero or less only plays the failure sound; nothing is added and no popup
		// shows.
		if(AddScore <= 0)
		{
			playSound((int)soundType.GET_SUSHI_FAILED);
			return;
		}
		m_nTotalScore += AddScore;
		_objScoreBoard.TotalScore.SetValue(m_nTotalScore);
		m_BonusRewardKaitensushi.AddPlayerGotScore(AddScore);
		ScoreObject.SetScore(AddScore, ScorePosition);
		// Runs the named public method after DisapearTime seconds, so the strings passed in must
		// match InitialSushiScore or InitialSuccessFinalScore exactly.
		Invoke(InitialFunction, DisapearTime);
		playSound((int)soundType.GET_SUSHI_SUCCESS);
	}
	public void InitialSushiScore()
	{
		_SushiScore.InitialScore();
	}
	public void InitialSuccessFinalScore()
	{
		_ReservedScoreObject.InitialScore();
	}
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		// Create runs once per instance, but each Init still replaces the reward source.
		if(!_isCreate)
		{
			Create();
		}

		m_BonusRewardKaitensushi = new cs_BonusRewardKaitensushi(gameLevel, gamePlay, rewardParams, maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}
	public override void Create()
	{
		HOTween.Init(true, true, true);
		_isStart = false;
		// Subscribed before _InitialGameObject so the Girl receives a delegate that includes this
		// handler.
		CheckFinishEvent += _CheckGetSushiFinish;
		_InitialCommonObject();
		_InitialGameObject();
		_isCreate = true;
		// Needs _foreground from _InitialCommonObject, and CreateTotalScore must come before Init.
		_objScoreBoard = new ScoreBoard(_foreground.transform.Find("ScoreBoard").gameObject, new object[]{});
		_objScoreBoard.CreateTotalScore(_score);
		_objScoreBoard.Init(new object[]{});

		_isCreate = true;
	}
	public override void Play()
	{
		_isStart = true;
		ChangeStep(EKaitenSushiState.ST_START);
	}
	public override void End()
	{
		// 把bonusGame的得分塞到player身上
		// 第一個參數是玩家獲得此次bonusGame的總分數
		// 第二個參數是玩家下注值
		_bonusGame_info.SetEndInfo(m_BonusRewardKaitensushi.GetPlayerGotScore(), m_BonusRewardKaitensushi.GetLineBet());
		// _bonusGame_info顯示
		_bonusGame_info.visible = true;
		// 送封包
		cs_net_sender_slots.getInstance.sendCollectBonusGame(m_BonusRewardKaitensushi.GetPlayerNowTotalReward());
		// 應該就不是play中
		_isStart = false;
		// 開始偵測skip
		StartCoroutine("CheckSkipEnd");
	}
	public override void Close()
	{
		Reset();

		//處理Close事件
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(m_BonusRewardKaitensushi.GetPlayerNowTotalReward());
		// The reward source is read for the leave message before it is reset and dropped, so Init
		// must run again before the next round.
		m_BonusRewardKaitensushi.reset();
		m_BonusRewardKaitensushi = null;

		//通知主遊戲繼續
		cs_slot_main.getInstance.ShowSlot();
	}
	public override void SetAutoEndScore()
	{
		m_BonusRewardKaitensushi.SetPlayerAutoScore();
	}
	public override void Reset()
	{
		m_GetSushiCount = 0;
		m_GetSushiSuccessCount = 0;
		m_FailFaceCount = 0;
		m_IsConveyorMove = false;
		m_InRangeColliderActive = true;

		m_DiscBoard.ObjectReset();
		m_FaceBoard.ObjectReset();

		m_nTotalScore = 0;


		// From any other state this enters ST_INITIAL, so the next move into ST_START takes a
		// fresh copy of the results and scores.
		ChangeStep(EKaitenSushiState.ST_INITIAL);

		_bonusGame_info.SetStartInfo();

		// Clears the girl's completion delegate so an animation still ending cannot fire a finish
		// check.
		m_Girl.GirlReady(null);
		m_ManLeft.ResetHair();
		m_ManRight.ResetHair();
		_SushiScore.InitialScore();
		_ReservedScoreObject.InitialScore();

		_objScoreBoard.Init(new object[]{});
	}
    void playSound(int soundId)
    {
        int id = soundId;
        // Sound ids become effect names; for example, 1 plays bonus_1.
        cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}",id), false);
    }
}

/*
 * Runs a five-ball basketball bonus round as a state machine. ChangeStep moves between steps only
 * along the paths IsAllowChangeStep permits, calling OnLeaveStep for the old step and OnEnterStep
 * for the new one, which may start a ProcStep coroutine. Touch down and touch up on the ball drive
 * each shot: its outcome comes from lists fetched from the reward object, and the force bar's
 * frame picks one of four flight paths. Update then steps the BasketBall each frame until it
 * raises its finish event, which returns the game to the start step or, after the fifth ball,
 * moves it to success and game over, where End reports the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_BonusGameBasketball : cs_AbstractBonusGameBase
{
    /// <summary>
    /// Steps of the round. IsAllowChangeStep permits INITIAL to START to SHOOT_BALL to
    /// SHOOT_ANIMATION, then back to START or on to SUCCESS and GAMEOVER, and a jump to INITIAL
    /// from any other step. Since ST_INITIAL is 0, a new instance starts in it.
    /// </summary>
    private enum EBasketballState
    {
        ST_INITIAL = 0,
        ST_START,
        ST_SHOOT_BALL,
        ST_SHOOT_ANIMATION,
        ST_SUCCESS,
        ST_GAMEOVER
    }

    /// <summary>
    /// Values start at 1 and equal BasketBall's BallMoveState plus one, which is the number the
    /// ball raises through its sound event and playSound turns into an effect name.
    /// </summary>
    private enum soundType
    {
        CLEAN_SHOT = 1,
        BANK_SHOT,
        BOARD_LEFT,
        BOARD_RIGHT
    }

    //確實分數接口
    private cs_BonusRewardBasketball m_BonusRewardBasketBall;

    /// <summary>
    /// Number of balls released. It is raised on touch up before the animation step, so
    /// m_ShootBallCount - 1 indexes the current ball in both lists and on the record board.
    /// </summary>
    private int m_ShootBallCount;
    /// <summary>
    /// Per-ball outcome copied from the reward object when leaving the initial step; 0 means a miss
    /// and any other value a goal.
    /// </summary>
    private List<int> m_BallResultList = new List<int>();
    /// <summary>
    /// Per-ball points, copied at the same moment and indexed the same way.
    /// </summary>
    private List<int> m_ScoreList = new List<int>();

    //遊戲狀態機
    private EBasketballState m_BunusGameState;

    /// <summary>
    /// While this is false, Update steps the ball flight each frame. The animation step's coroutine
    /// sets it false, and PlayBall's return sets it back to true on the finishing frame.
    /// </summary>
    private bool m_IsMoveFinish = true;

    //HintWord
    private PackedSprite m_HnitWord;

    //Class for Ball, Basket, GuradPeople, RecordBoard, Farebar
    private BasketBall m_Ball;

    private Basket m_Basket;
    private GoaudPeople m_GuardPeople;
    private RecordBoard m_RecordBoard;
    private ForceBar m_ForceBar;

    /// <summary>
    /// Running sum shown on the score board: it is summed when leaving the shoot step and displayed
    /// when leaving the animation step.
    /// </summary>
    private int m_nTotalScore;

    //ScoreBoard
    private ScoreBoard _objScoreBoard;

    /// <summary>
    /// Local position under the foreground for the per-shot score popup.
    /// </summary>
    private Vector3 BallScoreposition = new Vector3(-160f, 300f, 0f);
    private BasketBallShowScore _BallScore;

    private GameObject music = null;
    /// <summary>
    /// Create subscribes to these before the BasketBall is constructed. The ball stores the
    /// delegate values it is given, so handlers added later would not reach it.
    /// </summary>
    public BasketBallEvent BallSoundEvent;
    public BasketBallEvent BallFinishEvent;


    /// <summary>
    /// Sets itself up with fixed parameters only when Init has not yet been called on this object.
    /// </summary>
    void Start()
    {
        if (false == this._isCreate)
        {
            int[] bonusReward = { 3000, 1, 5000, 30 };

            this.Init(1, 4, bonusReward, 30);
        }
    }

    //Use Update for Ball Moving, when finish, CheckBallFinish Event will be invoked
    void Update()
    {
        if (!m_IsMoveFinish)
        {
            // The force bar is paused on touch up, so IsBigForce returns the same value on every
            // frame of one flight.
            m_IsMoveFinish = m_Ball.PlayBall(m_ForceBar.IsBigForce(), m_BallResultList[m_ShootBallCount - 1]);
        }
    }

    //Separate action by State
    private void OnLeaveStep(EBasketballState State)
    {
        // Handles the step being left, before the new step is stored, so score work tied to the
        // finished step happens here.
        switch (State)
        {
            // Leaving INITIAL happens on the first Play. It fades the hint word in over one second
            // by tweening its Color alpha to 1, and it copies the result and score lists that
            // every later step reads.
            case EBasketballState.ST_INITIAL:
                //HintWords appear
                HOTween.To(m_HnitWord, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));

                //Get Ball Score List From Reward Table
                m_BallResultList = new List<int>(m_BonusRewardBasketBall.GetBallResult());
                m_ScoreList = new List<int>(m_BonusRewardBasketBall.GetScore());

                break;
            case EBasketballState.ST_START:
                break;

            //Accumulate Score when Click Ball
            case EBasketballState.ST_SHOOT_BALL:
                // m_ShootBallCount was already raised in OnClickBallUp, so for the first ball it
                // is 1 and index 0 is read.
                m_nTotalScore = m_nTotalScore + m_ScoreList[m_ShootBallCount - 1];
                break;
            //Update Total Score and Jump Score UI 
            case EBasketballState.ST_SHOOT_ANIMATION:
                // Shows the total only after the flight is over, although it was summed when the
                // shot was released.
                _objScoreBoard.TotalScore.SetValue(m_nTotalScore);

                // Only shots with positive points are credited to the reward object and shown as a
                // popup. Invoke finds InitialBallScore by name and clears the popup after one
                // second, so renaming that method breaks the call.
                if (m_ScoreList[m_ShootBallCount - 1] > 0)
                {
                    m_BonusRewardBasketBall.AddPlayerGotScore(m_ScoreList[m_ShootBallCount - 1]);
                    _BallScore.SetScore(m_ScoreList[m_ShootBallCount - 1]);
                    Invoke("InitialBallScore", 1F);
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay");
                }
                break;
            case EBasketballState.ST_SUCCESS:
                break;
            case EBasketballState.ST_GAMEOVER:
                break;
        }
    }

    //Play UI animation by State
    private void OnEnterStep(EBasketballState State)
    {
        // Runs after the state field holds the new step, so the coroutines it starts see that
        // step.
        switch (State)
        {
            case EBasketballState.ST_INITIAL:
                // Reached only through Reset, because the state field already starts as ST_INITIAL
                // and ChangeStep ignores a move to the same step.
                m_Ball.colliderActive(false);
                _objScoreBoard.SetVisible(true);
                break;
            case EBasketballState.ST_START:
                // Readies a new shot: the ball returns to its start point with its scale tween
                // playing, its collider is switched on, the force bar is hidden and stopped, and
                // the guard stands still.
                m_Ball.BallReady();
                m_Ball.colliderActive(true);
                m_ForceBar.ForceBarReady();
                m_GuardPeople.PeopleStay();
                StartCoroutine(ProcStep(State));
                break;
            case EBasketballState.ST_SHOOT_BALL:
                // The hint word fades out only on the first shot; m_ShootBallCount is still 0 here
                // because it rises on touch up.
                if (m_ShootBallCount == 0)
                {
                    HOTween.To(m_HnitWord, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));
                }
                m_Ball.PlayVibration();
                // The collider is turned off and the force bar starts cycling; the bar's frame at
                // touch up decides whether the shot takes the big-force path.
                m_Ball.colliderActive(false);
                m_ForceBar.ForceBarPlay();
                m_GuardPeople.PeopleMove();
                StartCoroutine(ProcStep(State));
                break;
            case EBasketballState.ST_SHOOT_ANIMATION:
                StartCoroutine(ProcStep(State));
                break;
            case EBasketballState.ST_SUCCESS:
                m_Ball.colliderActive(false);
                StartCoroutine(ProcStep(State));
                break;

            case EBasketballState.ST_GAMEOVER:
                StartCoroutine(ProcStep(State));
                break;
        }
    }

    //Check if Next Step is allow change forward
    private bool IsAllowChangeStep(EBasketballState NextState)
    {
        // Checks NextState against the current step. A refused change is logged as an error and
        // ChangeStep then does nothing. Example: a touch down during SHOOT_ANIMATION asks for
        // SHOOT_BALL, which only START allows, so it is refused.
        switch (NextState)
        {
            case EBasketballState.ST_INITIAL:
                // Any step may return to INITIAL, which Reset relies on.
                return true;

            case EBasketballState.ST_START:
                // START is reached from INITIAL on Play, and from SHOOT_ANIMATION after each of
                // the first four balls.
                if (EBasketballState.ST_INITIAL == m_BunusGameState || EBasketballState.ST_SHOOT_ANIMATION == m_BunusGameState)
                {
                    return true;
                }
                break;

            case EBasketballState.ST_SHOOT_BALL:
                if (EBasketballState.ST_START == m_BunusGameState)
                {
                    return true;
                }
                break;

            case EBasketballState.ST_SHOOT_ANIMATION:
                if (EBasketballState.ST_SHOOT_BALL == m_BunusGameState)
                {
                    return true;
                }
                break;

            case EBasketballState.ST_SUCCESS:
                if (EBasketballState.ST_SHOOT_ANIMATION == m_BunusGameState)
                {
                    return true;
                }
                break;

            case EBasketballState.ST_GAMEOVER:
                if (EBasketballState.ST_SUCCESS == m_BunusGameState)
                {
                    return true;
                }
                break;
        }
        Debug.LogError(string.Format("Not Allow Change Step From({0}) To({1})", m_BunusGameState, NextState));
        return false;
    }

    //Wait Corotine to do some action
    private IEnumerator ProcStep(EBasketballState State)
    {
        // Timed follow-up work for a step, run as a coroutine that OnEnterStep starts; only the
        // animation, success and game-over cases do anything.
        switch (State)
        {
            case EBasketballState.ST_INITIAL:
                break;

            case EBasketballState.ST_START:
                break;

            case EBasketballState.ST_SHOOT_BALL:
                break;

            case EBasketballState.ST_SHOOT_ANIMATION:
                // This is set before the first yield, so Update starts the flight on the next
                // frame while the rest of this case is still waiting.
                m_IsMoveFinish = false;
                _PlayPeopleAction();
                //First, All Goals, Except Bank shot is Clean Shoot
                if (m_BallResultList[m_ShootBallCount - 1] == 1)
                {
                    // For result 1, the basket animation is delayed 0.93 s to follow the ball;
                    // other results skip the wait.
                    yield return new WaitForSeconds(0.93F);
                    m_Basket.BasketPlay();
                }
                // Marks this ball's record board slot as a success or a failure; for result 1 this
                // happens after the delay.
                m_RecordBoard.RecordScore(m_ShootBallCount - 1, m_BallResultList[m_ShootBallCount - 1]);
                break;

            case EBasketballState.ST_SUCCESS:
                // After the last ball, the game waits 1 second, then moves to game over.
                // Coroutines are stopped before the game-over step starts, so the CheckSkipEnd
                // coroutine that End starts there keeps running; this one ends at its next yield.
                yield return new WaitForSeconds(1);
                StopAllCoroutines();
                ChangeStep(EBasketballState.ST_GAMEOVER);
                break;

            case EBasketballState.ST_GAMEOVER:
                End();
                break;
        }
        yield return new WaitForSeconds(0);
    }

    //子類別裡面實作的狀態切換，且會再接到OnLeaveStep處理該狀態離開時相關事件
    private bool ChangeStep(EBasketballState NextState)
    {
        // OnLeaveStep sees the old step in the field and OnEnterStep sees the new one. A move to
        // the same step returns false before any check runs, and a refused move returns false
        // after IsAllowChangeStep logs it.
        if (m_BunusGameState != NextState && IsAllowChangeStep(NextState))
        {
            OnLeaveStep(m_BunusGameState);

            m_BunusGameState = NextState;

            OnEnterStep(NextState);

            return true;
        }
        return false;
    }

    private void _InitialCommonObject()
    {
        // Looks up the three layers by child name; Find returns null for a missing child, and
        // reading .gameObject from that null then throws.
        _foreground = this.transform.Find("Foreground").gameObject;
        _background = this.transform.Find("Background").gameObject;
        _middle = this.transform.Find("Middle").gameObject;

        GameObject WordSprite = _foreground.transform.Find("HintWord").gameObject;

        m_HnitWord = WordSprite.GetComponent<PackedSprite>();
    }

    //For initialGameObject
    private void _InitialGameObject()
    {
        // Each helper wraps a named child. The ball receives the delegates as they stand at this
        // moment, so Create must subscribe its handlers before this runs.
        m_RecordBoard = new RecordBoard(_foreground.transform.Find("RecordBoard").gameObject);
        m_ForceBar = new ForceBar(_foreground.transform.Find("ForceBar").gameObject);
        m_Ball = new BasketBall(_middle.transform.Find("BallMain").gameObject, BallSoundEvent, BallFinishEvent);
        m_Basket = new Basket(_middle.transform.Find("Basket").gameObject);
        m_GuardPeople = new GoaudPeople(_middle.transform.Find("Basketball_people").gameObject);

        _BallScore = new BasketBallShowScore(_score, _foreground, BallScoreposition);

        m_ShootBallCount = 0;
        m_Ball.colliderActive(false);
    }

    #region Override Public Void

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        // Down starts a shot and Up releases it; drags are ignored. Each takes effect only in the
        // step that permits it.
        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                OnClickBallDown();
                break;
            case "Up":
                OnClickBallUp();
                break;
        }
    }

    #endregion Override Public Void

    #region Click Action

    public void OnClickBallDown()
    {
        ChangeStep(EBasketballState.ST_SHOOT_BALL);
    }

    public void OnClickBallUp()
    {
        // The force bar is paused first so IsBigForce reads a fixed frame. The count is raised
        // before the step change so that OnLeaveStep and the animation use this ball's index.
        m_ForceBar.ForceBarStop();
        m_ShootBallCount++;
        ChangeStep(EBasketballState.ST_SHOOT_ANIMATION);
    }


    #endregion Click Action

    /// <summary>
    /// Public so that Invoke can reach it by name one second after a score popup.
    /// </summary>
    public void InitialBallScore()
    {
        _BallScore.InitialBallScore();
    }

    //When Ball Finish Bouncing around
    private void CheckBallFinishState(int arg1)
    {
        // Called through the ball's finish event. PlayBall always passes 0, and the argument is
        // not read. Counts 1 to 4 go back to START; at count 5 the round moves to SUCCESS.
        if (m_ShootBallCount < 5)
        {
            ChangeStep(EBasketballState.ST_START);
        }
        else
        {
            ChangeStep(EBasketballState.ST_SUCCESS);
        }
    }

    //Play JumpAction is the Ball Flying through same people
    private void _PlayPeopleAction()
    {
        //When Ball Is BoardShot 
        if (m_BallResultList[m_ShootBallCount - 1] == 0)
        {
            // On a miss, big force gives the guard's surprised jump and small force the laughing
            // jump.
            if (m_ForceBar.IsBigForce())
            {
                m_GuardPeople.PeopleJumpSurpriced();
            }
            else
            {
                m_GuardPeople.PeopleJumpLaugh();
            }
        }
        //When Ball is CleanShot
        else
        {
            // On a goal, big force also gives the surprised jump; small force plays the surprised
            // animation on the moving sprite without a jump.
            if (m_ForceBar.IsBigForce())
            {
                //通針跳方式
                m_GuardPeople.PeopleJumpSurpriced();
            }
            else
            {
                m_GuardPeople.PeopleSurprice();
            }
        }
    }

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        // Creates the scene objects only once, but builds a fresh reward object on every call,
        // before the base Init runs.
        if (this._isCreate == false)
        {
            this.Create();
        }

        this.m_BonusRewardBasketBall = new cs_BonusRewardBasketball(gameLevel, gamePlay, rewardParams, maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    public override void Create()
    {
        //Hotween Initial
        HOTween.Init(true, true, true);

        this._isStart = false;

        // The handlers must be attached before _InitialGameObject passes these delegates to the
        // BasketBall.
        BallSoundEvent += new BasketBallEvent(playSound);
        BallFinishEvent += new BasketBallEvent(CheckBallFinishState);

        _InitialCommonObject();
        _InitialGameObject();

        this._isCreate = true;
        // CreateTotalScore must come before Init, because Init writes to the numeric that
        // CreateTotalScore makes.
        _objScoreBoard = new ScoreBoard(_foreground.transform.Find("ScoreBoard").gameObject);

        _objScoreBoard.CreateTotalScore(_score);
        _objScoreBoard.Init();

        this._isCreate = true;
    }

    public override void Play()
    {
        this._isStart = true;
        // From the starting INITIAL step, this leaves INITIAL, which fetches the ball lists, and
        // enters START.
        ChangeStep(EBasketballState.ST_START);
    }

    public override void End()
    {
        // Shows the end panel with the player's points and line bet, sends the total reward over
        // the network, marks the game stopped and starts CheckSkipEnd by name.
        this._bonusGame_info.SetEndInfo(
           this.m_BonusRewardBasketBall.GetPlayerGotScore(),
           this.m_BonusRewardBasketBall.GetLineBet()
        );

        this._bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(m_BonusRewardBasketBall.GetPlayerNowTotalReward());
        this._isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    public override void Close()
    {
        // Reset runs while the reward object still exists, and the leave message reads the total
        // before the reward object is reset and dropped. Init must run again before another round.
        this.Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(m_BonusRewardBasketBall.GetPlayerNowTotalReward());

        this.m_BonusRewardBasketBall.reset();
        this.m_BonusRewardBasketBall = null;

        cs_slot_main.getInstance.ShowSlot();
    }

    public override void SetAutoEndScore()
    {
        this.m_BonusRewardBasketBall.SetPlayerAutoScore();
    }

    public override void Reset()
    {
        // Returns the counters, record board, guard and displays to their start values and moves
        // to INITIAL, so the next Play fetches fresh ball lists when it leaves INITIAL.
        m_IsMoveFinish = true;
        m_ShootBallCount = 0;
        m_RecordBoard.BallReset();
        m_GuardPeople.PeopleStay();
        m_nTotalScore = 0;
        ChangeStep(EBasketballState.ST_INITIAL);
        _bonusGame_info.SetStartInfo();
        _BallScore.InitialBallScore();
        _objScoreBoard.Init();
        // Clearing these outer fields leaves the delegates that the BasketBall already holds in
        // place.
        BallSoundEvent = null;
        BallFinishEvent = null;
    }

    private void playSound(int soundId)
    {
        int type = soundId;
        // Builds the effect name from the number the ball sends, 1 to 4, in the form bonus_N.
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", type));
    }

    /*----------------
     * ScoreBoard Class
     --------------- */

    private class ScoreBoard : BonusGameObject
    {
        private GameObject _Gobj;

        private GameObject _anchorJumpScore;
        private BonusGameNumeric _TotalScore;
        private GameObject _anchorTotalScore;

        /// <summary>
        /// Finds the two anchor children and shows the board; the total-score numeric does not
        /// exist until CreateTotalScore is called.
        /// </summary>
        public ScoreBoard(GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {
            this._anchorJumpScore = this.GetChild("AnchorJumpScore");

            this._anchorTotalScore = this.GetChild("AnchorTotalScore");
            this.Visible = true;
        }

        public BonusGameNumeric TotalScore
        {
            get { return this._TotalScore; }
        }

        public GameObject anchorJumpScore
        {
            get { return this._anchorJumpScore; }
        }

        public GameObject anchorTotalScore
        {
            get { return this._anchorTotalScore; }
        }

        public override void Init(params object[] param)
        {
            // Sets the total display to 0; CreateTotalScore must have run first.
            this._TotalScore.SetValue(0);
        }

        public void CreateTotalScore(GameObject template)
        {
            // Builds the total-score numeric under the total anchor from the given template,
            // starting at 0.
            this._TotalScore = new BonusGameNumeric(this._anchorTotalScore, template, 0);
            this._TotalScore.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        }
    }

    /*----------------
     * ShowScore Class
     --------------- */

    public class BasketBallShowScore
    {
        public GameObject ScoreObject;
        private BonusGameNumeric m_ScoreNumber;
        private GameObject m_ParentObject;
        private Vector3 m_ScorePosition;

        /// <summary>
        /// Builds its numeric immediately, so SetScore and InitialBallScore can be called right
        /// after construction.
        /// </summary>
        public BasketBallShowScore(GameObject AssignObject, GameObject ParentObject, Vector3 ScorePosition)
        {
            if (m_ScoreNumber == null)
            {
                ScoreObject = AssignObject;
                Initial(ParentObject, ScorePosition);
            }
        }

        private void Initial(GameObject ParentObject, Vector3 ScorePosition)
        {
            m_ParentObject = ParentObject;
            m_ScorePosition = ScorePosition;
            CreateBallScore();
        }

        public void CreateBallScore()
        {
            // Adds a new child named score under the parent, at the given local position with unit
            // scale, and builds a hidden numeric there from the template.
            GameObject BallShowScoreObject = new GameObject("score");

            BallShowScoreObject.transform.parent = m_ParentObject.transform;
            BallShowScoreObject.transform.localPosition = m_ScorePosition;
            BallShowScoreObject.transform.localScale = Vector3.one;

            m_ScoreNumber = new BonusGameNumeric(BallShowScoreObject, ScoreObject, 0);
            m_ScoreNumber.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
            m_ScoreNumber.SetVisible(false);
        }

        public void SetScore(int Score)
        {
            m_ScoreNumber.SetVisible(true);
            m_ScoreNumber.SetValue(Score);
        }

        /// <summary>
        /// Hides the popup and sets it to zero; it runs one second after each score popup and on
        /// Reset.
        /// </summary>
        public void InitialBallScore()
        {
            m_ScoreNumber.SetVisible(false);
            m_ScoreNumber.SetValue(0);
        }
    }

    /*----------------
     * Ball Class   
     --------------- */

    public class BasketBall
    {
        /// <summary>
        /// Flight path of one ball, chosen in PlayBall from force and result. Small force gives
        /// CLEAN_SHOT for a goal and BOARD_RIGHT for a miss; big force gives BANK_SHOT and
        /// BOARD_LEFT. The value plus one is sent as the sound number.
        /// </summary>
        private enum BallMoveState
        {
            CLEAN_SHOT = 0,
            BANK_SHOT,
            BOARD_LEFT,
            BOARD_RIGHT
        }

        /// <summary>
        /// Local positions for the shot: the start point, the hoop target, the left target used by
        /// BOARD_LEFT, and the low and high curve control points.
        /// </summary>
        private Vector3 m_BallSourceData = new Vector3(260.0F, -280F, -15F);
        private Vector3 m_BallDestinationData = new Vector3(-230.0F, 170F, -5F);
        private Vector3 m_BallLeftDestinationData = new Vector3(-280.0F, 120F, -5F);
        private Vector3 m_CheckPointLowData = new Vector3(0F, 1000F, -15F);
        private Vector3 m_CheckPointHighData = new Vector3(0F, 1600F, -15F);
        /// <summary>
        /// Exit points for the leave phase (straight down, off to the left and off to the right)
        /// and the control points of the side exits.
        /// </summary>
        private Vector3 m_LeavDownPosition = new Vector3(0f, -450f, -5f);
        private Vector3 m_LeaveLeftPosition = new Vector3(-760f, 0f, -5f);
        private Vector3 m_LeaveRightPosition = new Vector3(700f, 60f, -5f);
        private Vector3 m_LeaveLeftCheckPoint = new Vector3(-450f, 450f, -5f);
        private Vector3 m_LeaveRightCheckPoint = new Vector3(350f, -230f, -5f);

        /// <summary>
        /// These are curve parameter limits, not seconds: a phase ends when the parameter, advanced
        /// each frame by deltaTime times a speed, reaches the limit. At speed 1.2, the limit 0.95
        /// takes about 0.79 s and 0.25 about 0.21 s.
        /// </summary>
        private float ShootMaxTime = 0.95F;
        private float BlockShootMaxTime = 0.25F;
        private float LeaveDownTime = 0.5F;
        /// <summary>
        /// Floor for the shrinking scale, and the rates for the straight drop, the shrink and the
        /// curves.
        /// </summary>
        private float BallMinScale = 0.3F;
        private float m_LineMoveSpeed = 3F;
        private float m_ScaleSpeed = 1F;
        private float m_BezierShootSpeed = 1.2F;
        private float m_LeaveLeftSpeed = 0.7f;
        private float m_LeaveRightSpeed = 1.2f;

        /// <summary>
        /// Placement of the shared hit-effect sprite for each of the three non-clean paths.
        /// </summary>
        private Vector3 m_BankShootEffectPosition = new Vector3(-215F, 315F, -15F);
        private Vector3 m_BankShootEffectRotation = new Vector3(0F, 0F, 33F);
        private Vector3 m_BlockShootEffectPosition = new Vector3(210F, 105F, -15F);
        private Vector3 m_BlockShootEffectRotation = new Vector3(0F, 0F, -160F);
        private Vector3 m_BoardLeftEffectPosition = new Vector3(-245F, 290F, -15F);
        private Vector3 m_BoardLeftEffectRotation = new Vector3(0F, 0F, 15F);

        public GameObject BallMainObject;
        public GameObject BallObject;
        public PackedSprite BallSprite;
        public PackedSprite BallShootEffectSprite;

        private BoxCollider m_BallCollider;
        private TweenPosition m_BallTweenPosition;
        private TweenScale m_BallTweenScale;
        /// <summary>
        /// Becomes true when the leave phase ends; PlayBall returns it.
        /// </summary>
        private bool m_IsMoveFinish;

        private BallMoveState m_BallMoveState;
        /// <summary>
        /// Phase flags. Both false means idle; shoot alone means the shot is in flight; leave alone
        /// means the leave phase is pending; both true means the leave phase is in flight.
        /// </summary>
        private bool m_IsInitialShoot;
        private bool m_IsInitialLeave;
        private bool m_IsBezierMove;
        private bool m_IsLineMove;
        /// <summary>
        /// Curve and line parameters; both are reset to 0 at the end of each phase.
        /// </summary>
        private float m_BezierMoveTime;
        private float m_LineMoveTime;
        private Vector3 m_SourcePosition;
        private Vector3 m_DestinationPosition;
        private Vector3 m_CheckPointPosition;
        private float BallPlayTime;
        private float m_BezierMoveSpeed;

        private BasketBallEvent BallSoundEvent;
        private BasketBallEvent BallFinishEvent;

        /// <summary>
        /// Keeps the delegates it is given, which hold the handlers subscribed up to this moment.
        /// </summary>
        public BasketBall(GameObject AssignObject, BasketBallEvent SoundEvent, BasketBallEvent FinishEvent)
        {
            if (BallObject == null)
            {
                BallMainObject = AssignObject;
                BallObject = BallMainObject.transform.Find("Ball").gameObject;
                _Initial();
            }
            BallSoundEvent = SoundEvent;
            BallFinishEvent = FinishEvent;
        }

        private void _Initial()
        {
            BallSprite = BallObject.GetComponent<PackedSprite>();
            GameObject BallShootEffectObject = BallMainObject.transform.Find("BankShootEffect").gameObject;
            BallShootEffectSprite = BallShootEffectObject.GetComponent<PackedSprite>();
            m_BallCollider = BallObject.GetComponent<BoxCollider>();
            m_BallTweenPosition = BallObject.GetComponent<TweenPosition>();
            m_BallTweenScale = BallObject.GetComponent<TweenScale>();
        }

        /// <summary>
        /// Called every frame by the game's Update while a flight is active. The path is chosen
        /// again on each call from the same inputs, and the phase flags decide whether to set up
        /// the shot, set up the leave, or only move. Trace: the first call starts the shot; when
        /// the curve ends, the leave phase becomes pending; the next call sets up the leave; when
        /// that ends, m_IsMoveFinish is true, the finish event fires and true is returned.
        /// </summary>
        public bool PlayBall(bool IsBigForce, int GetScore)
        {
            if (!IsBigForce)
            {
                if (GetScore == 0)
                {
                    m_BallMoveState = BallMoveState.BOARD_RIGHT;
                }
                else
                {
                    m_BallMoveState = BallMoveState.CLEAN_SHOT;
                }
            }
            else
            {
                if (GetScore == 0)
                {
                    m_BallMoveState = BallMoveState.BOARD_LEFT;
                }
                else
                {
                    m_BallMoveState = BallMoveState.BANK_SHOT;
                }
            }

            if (!m_IsInitialShoot && !m_IsInitialLeave)
            {
                _InitialShootMove();
                PlayRotation();
            }
            else if (!m_IsInitialShoot && m_IsInitialLeave)
            {
                _InitialLeaveMove();
            }
            _MoveBall();

            if (m_IsMoveFinish)
            {
                // Fires with 0 on the frame the leave phase ends; after this frame the caller
                // stops calling PlayBall.
                BallFinishEvent(0);
            }
            return m_IsMoveFinish;
        }

        private void _InitialShootMove()
        {
            // Starts the shot: scale returns to 1 with the idle scale tween off, the start and
            // target are set, and the curve speed is reset because the leave phase may have
            // changed it.
            m_IsMoveFinish = false;
            m_IsInitialShoot = true;
            m_IsInitialLeave = false;
            BallObject.transform.localScale = new Vector3(1F, 1F, 1F);
            m_SourcePosition = m_BallSourceData;
            m_DestinationPosition = m_BallDestinationData;
            m_BezierMoveSpeed = m_BezierShootSpeed;
            m_BallTweenScale.enabled = false;

            switch (m_BallMoveState)
            {
                case BallMoveState.CLEAN_SHOT:
                    m_CheckPointPosition = m_CheckPointLowData;
                    BallPlayTime = ShootMaxTime;
                    break;

                case BallMoveState.BANK_SHOT:
                    m_CheckPointPosition = m_CheckPointHighData;
                    BallPlayTime = ShootMaxTime;
                    break;

                case BallMoveState.BOARD_LEFT:
                    m_DestinationPosition = m_BallLeftDestinationData;
                    m_CheckPointPosition = m_CheckPointHighData;
                    BallPlayTime = ShootMaxTime;
                    break;

                // BOARD_RIGHT cuts the curve short at parameter 0.25, so the ball stops partway
                // along the low arc before its leave phase.
                case BallMoveState.BOARD_RIGHT:
                    m_CheckPointPosition = m_CheckPointLowData;
                    BallPlayTime = BlockShootMaxTime;
                    break;
            }

            m_IsBezierMove = true;
            m_IsLineMove = false;
            BallShootEffectSprite.StopAnim();
            // The hit effect from the previous ball is stopped and hidden.
            BallShootEffectSprite.Hide(true);
        }

        /// <summary>
        /// Starts the second phase from wherever the shot ended, and raises the sound event with
        /// the path number plus one, so CLEAN_SHOT sends 1.
        /// </summary>
        private void _InitialLeaveMove()
        {
            m_IsInitialShoot = true;
            m_IsInitialLeave = true;
            m_SourcePosition = BallObject.transform.localPosition;
            BallSoundEvent((int)m_BallMoveState + 1);

            switch (m_BallMoveState)
            {
                case BallMoveState.CLEAN_SHOT:
                    // Goals drop straight down along a line, keeping x and taking the exit's y and
                    // z.
                    m_DestinationPosition = new Vector3(m_SourcePosition.x, m_LeavDownPosition.y, m_LeavDownPosition.z);
                    BallPlayTime = LeaveDownTime;
                    m_IsBezierMove = false;
                    m_IsLineMove = true;
                    break;

                case BallMoveState.BANK_SHOT:
                    m_DestinationPosition = new Vector3(m_SourcePosition.x, m_LeavDownPosition.y, m_LeavDownPosition.z);
                    BallPlayTime = LeaveDownTime;
                    m_IsBezierMove = false;
                    m_IsLineMove = true;
                    break;

                case BallMoveState.BOARD_LEFT:
                    // Misses curve off to the side, at 0.7 for the left exit and at the shot speed
                    // of 1.2 for the right.
                    m_DestinationPosition = m_LeaveLeftPosition;
                    m_CheckPointPosition = m_LeaveLeftCheckPoint;
                    BallPlayTime = ShootMaxTime;
                    m_BezierMoveSpeed = m_LeaveLeftSpeed;
                    m_IsBezierMove = true;
                    m_IsLineMove = false;
                    break;

                case BallMoveState.BOARD_RIGHT:
                    m_DestinationPosition = m_LeaveRightPosition;
                    m_CheckPointPosition = m_LeaveRightCheckPoint;
                    BallPlayTime = ShootMaxTime;
                    m_BezierMoveSpeed = m_LeaveRightSpeed;
                    m_IsBezierMove = true;
                    m_IsLineMove = false;
                    break;
            }
        }

        private void _MoveBall()
        {
            if (m_IsBezierMove)
            {
                _BezierMove();
            }
            else if (m_IsLineMove)
            {
                _LineMove();
            }
        }

        private void _BezierMove()
        {
            // Moves x and y with weights sqrt(1 - t), 2t(1 - t) and sqrt(t) on the start, control
            // point and target, and moves z by a straight lerp. Example for the clean shot at t =
            // 0.5: x ≈ 0.707·260 + 0 + 0.707·(-230) ≈ 21, and y ≈ 0.707·(-280) + 0.5·1000 +
            // 0.707·170 ≈ 422. Every limit is at most 0.95, so 1 - t stays positive inside the
            // branch.
            Vector3 TempVector = BallObject.transform.localPosition;

            m_BezierMoveTime += Time.deltaTime * m_BezierMoveSpeed;
            if (m_BezierMoveTime < BallPlayTime)
            {
                TempVector.x = Mathf.Sqrt(1 - m_BezierMoveTime) * m_SourcePosition.x + 2 * m_BezierMoveTime * (1 - m_BezierMoveTime) * m_CheckPointPosition.x + Mathf.Sqrt(m_BezierMoveTime) * m_DestinationPosition.x;
                TempVector.y = Mathf.Sqrt(1 - m_BezierMoveTime) * m_SourcePosition.y + 2 * m_BezierMoveTime * (1 - m_BezierMoveTime) * m_CheckPointPosition.y + Mathf.Sqrt(m_BezierMoveTime) * m_DestinationPosition.y;
                TempVector.z = Mathf.Lerp(m_SourcePosition.z, m_DestinationPosition.z, m_BezierMoveTime);
                _ScaleBall(BallObject);
            }
            else
            {
                // On the finishing frame the position is written back unchanged, so the ball stays
                // at the last computed point.
                _OnMoveFinish();
            }
            BallObject.transform.localPosition = TempVector;
        }

        private void _LineMove()
        {
            // The parameter grows three times as fast as time. With the limit 0.5, the ball lerps
            // toward the midpoint for about 0.17 s and is then placed at the destination on the
            // frame the limit is reached.
            Vector3 TempVector = Vector3.zero;

            m_LineMoveTime += Time.deltaTime * m_LineMoveSpeed;
            if (m_LineMoveTime < BallPlayTime)
            {
                TempVector = Vector3.Lerp(m_SourcePosition, m_DestinationPosition, m_LineMoveTime);
            }
            else
            {
                TempVector = m_DestinationPosition;
                _OnMoveFinish();
            }
            BallObject.transform.localPosition = TempVector;
        }

        private void _OnMoveFinish()
        {
            // Advances the phase: after the shot it marks the leave phase as pending and shows the
            // hit effect; after the leave phase it clears both flags and marks the flight
            // finished.
            m_BezierMoveTime = 0f;
            m_LineMoveTime = 0f;

            if (m_IsInitialShoot && !m_IsInitialLeave)
            {
                m_IsInitialShoot = false;
                m_IsInitialLeave = true;
                PlayBallEffect();
            }
            else if (m_IsInitialShoot && m_IsInitialLeave)
            {
                m_IsInitialShoot = false;
                m_IsInitialLeave = false;
                m_IsMoveFinish = true;
            }
        }

        /// <summary>
        /// Pauses the sprite animation, switches off both tweens and rewinds them; the other setup
        /// methods call this first.
        /// </summary>
        public void BallReset()
        {
            BallSprite.PauseAnim();
            m_BallTweenPosition.enabled = false;
            m_BallTweenScale.enabled = false;
            m_BallTweenPosition.ResetToBeginning();
            m_BallTweenScale.ResetToBeginning();
        }

        public void BallReady()
        {
            BallReset();
            BallObject.transform.localPosition = m_BallSourceData;
            BallObject.transform.localScale = Vector3.one;
            m_BallTweenScale.enabled = true;
            m_BallTweenScale.PlayForward();
        }

        public void PlayVibration()
        {
            BallReset();
            m_BallTweenPosition.enabled = true;
            m_BallTweenPosition.PlayForward();
        }

        public void PlayRotation()
        {
            BallReset();
            BallSprite.PlayAnim(2);
        }

        /// <summary>
        /// Shrinks x and y by deltaTime on each curve frame while x is above 0.3, so the last step
        /// can take it slightly below. Straight drops do not shrink the ball.
        /// </summary>
        private void _ScaleBall(GameObject MoveObject)
        {
            float m_ScaleTime = Time.deltaTime * m_ScaleSpeed;
            if (MoveObject.transform.localScale.x > BallMinScale)
            {
                MoveObject.transform.localScale -= new Vector3(m_ScaleTime, m_ScaleTime, 0f);
            }
        }

        private void PlayBallEffect()
        {
            // CLEAN_SHOT shows no effect. The other paths move the single effect sprite to their
            // own spot and angle and play its first animation.
            switch (m_BallMoveState)
            {
                case BallMoveState.BANK_SHOT:
                    BallShootEffectSprite.transform.localPosition = m_BankShootEffectPosition;
                    BallShootEffectSprite.transform.localRotation = Quaternion.Euler(m_BankShootEffectRotation);
                    BallShootEffectSprite.Hide(false);
                    BallShootEffectSprite.PlayAnim(0);
                    break;

                case BallMoveState.BOARD_LEFT:
                    BallShootEffectSprite.transform.localPosition = m_BoardLeftEffectPosition;
                    BallShootEffectSprite.transform.localRotation = Quaternion.Euler(m_BoardLeftEffectRotation);
                    BallShootEffectSprite.Hide(false);
                    BallShootEffectSprite.PlayAnim(0);
                    break;

                case BallMoveState.BOARD_RIGHT:
                    BallShootEffectSprite.transform.localPosition = m_BlockShootEffectPosition;
                    BallShootEffectSprite.transform.localRotation = Quaternion.Euler(m_BlockShootEffectRotation);
                    BallShootEffectSprite.Hide(false);
                    BallShootEffectSprite.PlayAnim(0);
                    break;
            }
        }

        public void colliderActive(bool IsTriggerOn)
        {
            m_BallCollider.enabled = IsTriggerOn;
        }
    }

    /*----------------
     * Basket Class
     --------------- */

    public class Basket
    {
        public GameObject BasketObject;
        public PackedSprite BasketSprite;

        public Basket(GameObject AssignObject)
        {
            if (BasketObject == null)
            {
                BasketObject = AssignObject;
                Initial();
            }
        }

        private void Initial()
        {
            BasketSprite = BasketObject.GetComponent<PackedSprite>();
        }

        public void BallReady()
        {
            BasketSprite.PlayAnim(0);
        }

        public void BasketPlay()
        {
            // Plays animation 1; the game calls this 0.93 s into a shot whose result is 1.
            BasketSprite.PlayAnim(1);
        }
    }

    /*----------------
     * GoaudPeople 
     --------------- */

    public class GoaudPeople
    {
        public GameObject PeopleObject;
        public PackedSprite PeopleMoveSprite;
        public PackedSprite PeopleJumpSprite;
        private TweenPosition MoveTweenPosition;

        public GoaudPeople(GameObject AssignObject)
        {
            if (PeopleObject == null)
            {
                PeopleObject = AssignObject;
                Initial();
            }
        }

        /// <summary>
        /// Wraps two child sprites, Move and Jump; every method here leaves exactly one of them
        /// active.
        /// </summary>
        private void Initial()
        {
            GameObject PeopleMoveOBject = PeopleObject.transform.Find("Move").gameObject;
            GameObject PeopleJumpObject = PeopleObject.transform.Find("Jump").gameObject;

            PeopleMoveSprite = PeopleMoveOBject.GetComponent<PackedSprite>();
            PeopleJumpSprite = PeopleJumpObject.GetComponent<PackedSprite>();

            MoveTweenPosition = PeopleMoveOBject.gameObject.GetComponent<TweenPosition>();

            PeopleMoveSprite.gameObject.SetActive(true);
            PeopleJumpSprite.gameObject.SetActive(false);
        }

        public void PeopleStay()
        {
            PeopleMoveSprite.gameObject.SetActive(true);
            PeopleJumpSprite.gameObject.SetActive(false);

            PeopleMoveSprite.StopAnim();
            // Stay and Surprice switch the move tween off; only PeopleMove switches it on.
            MoveTweenPosition.enabled = false;
        }

        public void PeopleMove()
        {
            PeopleMoveSprite.gameObject.SetActive(true);
            PeopleJumpSprite.gameObject.SetActive(false);
            PeopleMoveSprite.PlayAnim(0);
            MoveTweenPosition.enabled = true;
        }

        public void PeopleSurprice()
        {
            PeopleMoveSprite.gameObject.SetActive(true);
            PeopleJumpSprite.gameObject.SetActive(false);
            PeopleMoveSprite.PlayAnim(1);
            MoveTweenPosition.enabled = false;
        }

        public void PeopleJumpLaugh()
        {
            PeopleMoveSprite.gameObject.SetActive(false);
            PeopleJumpSprite.gameObject.SetActive(true);
            PeopleJumpSprite.PlayAnim(0);
        }

        public void PeopleJumpSurpriced()
        {
            PeopleMoveSprite.gameObject.SetActive(false);
            PeopleJumpSprite.gameObject.SetActive(true);
            PeopleJumpSprite.PlayAnim(1);
        }
    }

    /*----------------
     * RecordBoard
     --------------- */

    public class RecordBoard
    {
        public GameObject RecordBoardObject;
        /// <summary>
        /// The array is sized from the static count, which is set before any instance exists.
        /// Initial then replaces it with every PackedSprite under the board object, and the loops
        /// and indexes assume at least five entries.
        /// </summary>
        public PackedSprite[] RecordBallArray = new PackedSprite[BASKETBALL_NUMBER];
        private static int BASKETBALL_NUMBER = 5;

        public RecordBoard(GameObject AssignObject)
        {
            RecordBoardObject = AssignObject;
            Initial();
        }

        private void Initial()
        {
            RecordBallArray = RecordBoardObject.GetComponentsInChildren<PackedSprite>();
            BallReady();
        }

        /// <summary>
        /// The index is the ball number, from 0 to 4. Result 0 plays the failed animation; any
        /// other result plays the success animation.
        /// </summary>
        public void RecordScore(int ShootBallNumber, int GetScore)
        {
            if (GetScore == 0)
            {
                BallFailed(ShootBallNumber);
            }
            else
            {
                BallSuccess(ShootBallNumber);
            }
        }

        public void BallReady()
        {
            // Used at construction to stop every slot; BallReset instead plays animation 0 on
            // every slot when the game resets.
            for (int i = 0; i < BASKETBALL_NUMBER; i++)
            {
                RecordBallArray[i].StopAnim();
            }
        }

        public void BallFailed(int ShootBallNumber)
        {
            RecordBallArray[ShootBallNumber].PlayAnim(1);
        }

        public void BallSuccess(int ShootBallNumber)
        {
            RecordBallArray[ShootBallNumber].PlayAnim(2);
        }

        public void BallReset()
        {
            for (int i = 0; i < BASKETBALL_NUMBER; i++)
            {
                RecordBallArray[i].PlayAnim(0);
            }
        }
    }

    /*----------------
     * ForceBar
     --------------- */

    public class ForceBar
    {
        public GameObject ForceBarObject;
        public PackedSprite ForceBarSprite;

        private int AnimationCurrentFrame;

        public ForceBar(GameObject AssignObject)
        {
            if (ForceBarObject == null)
            {
                ForceBarObject = AssignObject;
                Initial();
            }
        }

        private void Initial()
        {
            ForceBarSprite = ForceBarObject.GetComponent<PackedSprite>();
        }

        public void ForceBarReady()
        {
            ForceBarSprite.Hide(true);
            ForceBarSprite.StopAnim();
        }

        public void ForceBarPlay()
        {
            ForceBarSprite.StopAnim();
            ForceBarSprite.Hide(false);
            ForceBarSprite.PlayAnim(0);
        }

        public void ForceBarStop()
        {
            ForceBarSprite.PauseAnim();
        }

        /// <summary>
        /// Reads the current position of the animation named ForceBar. Positions above 5 count as
        /// big force, so 6 is big and 5 is not. The bar is paused after touch up when this is read.
        /// </summary>
        public bool IsBigForce()
        {
            AnimationCurrentFrame = ForceBarSprite.GetAnim("ForceBar").GetCurPosition();

            if (AnimationCurrentFrame > 5)
            {
                return true;
            }

            return false;
        }
    }
}

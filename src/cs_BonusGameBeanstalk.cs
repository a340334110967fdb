/*
 * Runs a beanstalk-climbing bonus round. A chain of coroutine steps in ChangeStep carries the
 * scene from the climb start, through a scrolling climb where beans are caught, to a two-button
 * choice that ends in a win or lose display, then reports the result. m_state is shared by every
 * part: FixedUpdate scrolls the tree, beans and climber only while it is climb, the touch and
 * trigger callbacks act only in the climb or choose states, and the choose step polls it to pick
 * up the player's choice. Scores, the remaining bean count and the moment the climb may finish all
 * come from the cs_BonusRewardBeanstalk model. Score numbers are drawn with per-digit
 * PackedSprites whose frame encodes both digit and color, and pop-ups use objects from a pre-built
 * queue that are destroyed afterwards. Init builds the scene objects when needed and must precede
 * Play, and Close drops the model, so another round needs a fresh Init.
 */
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_BonusGameBeanstalk : cs_AbstractBonusGameBase
{
    private const int TREE_SPEED = 300;

    private cs_BonusRewardBeanstalk _bonusRewardBeanstalk;

    private ScoreBoard _scoreBoard;

    private GameObject music;

    private BGTree _tree;
    private BGGiantHouse _gianthouse;

    private CharJackClimb _jack_climb;
    private CharJackStand _jack_stand;

    private ButtonChic _btnChic;
    private ButtonHarp _btnHarp;

    private ObjBeanManager _beanmanager;

    private GameObject _totalScore;

    private bool[] gameRule;

    private int[] gameScore;

    private ScoreBoxAni _scoreBoxAni;

    private WinLoseInfo _winloseinfo;

    /// <summary>
    /// Current step of the round. The value non means no round is running, which keeps FixedUpdate
    /// and the input handlers idle after Reset and before Play.
    /// </summary>
    private action m_state = action.non;

    /// <summary>
    /// Score waiting to be shown by showScoreAni. A bean hit or a winning choice sets it from the
    /// model, and it goes back to 0 once displayed.
    /// </summary>
    private int GetScore;

    /// <summary>
    /// Running sum of the scores shown so far, drawn on the total-score display; Reset sets it back
    /// to 0.
    /// </summary>
    private int totalScore;

    /// <summary>
    /// One-shot flag set by a bean hit. The next three-argument ShowScore call consumes it and pops
    /// the number at the bean's position instead of under the jump-score anchor.
    /// </summary>
    private bool is_bean_score;

    /// <summary>
    /// World x and y of the last bean hit, read only while is_bean_score is set.
    /// </summary>
    private Vector2 scoreXY;

    /// <summary>
    /// Prompt objects are placed at the local origin while their phase runs (hitWord1 in idle,
    /// hitWord2 in choose) and moved to y 900 when it ends.
    /// </summary>
    private GameObject _hitWord1;

    private GameObject _hitWord2;

    /// <summary>
    /// Digit slots per score display. Ten covers every non-negative int, since int.MaxValue
    /// (2147483647) has ten digits.
    /// </summary>
    public const byte MAX_SCORE_DIGIT = 10;

    /// <summary>
    /// Pre-built jump-score objects. GetJumpScoreGO takes from the front and never puts them back,
    /// because OnJumpScoreFinish destroys each one after its pop-up.
    /// </summary>
    private Queue<GameObject> _scoreGOQueue;

    /// <summary>
    /// For each score object, its ten digit sprites ordered from the ones place upward, so index 0
    /// holds the last digit of the number.
    /// </summary>
    private Dictionary<GameObject, List<PackedSprite>> _scoreGO2DigitPS;

    /// <summary>
    /// For each score object, the Animation on its Anchor child; the pop-up tweens move that
    /// child's transform.
    /// </summary>
    private Dictionary<GameObject, Animation> _scoreGO2Animation;

    /// <summary>
    /// Color rows used by the digit sprites. A sprite shows frame digit + color * 10, so a purple 7
    /// is frame 27.
    /// </summary>
    public enum SCORE_COLOR : byte
    {
        MIN = 0,
        YELLOW = 0,
        GRAY,
        PURPLE,
        MAX
    }

    /// <summary>
    /// Steps of the round in the order ChangeStep runs them; win and lose are reached only from
    /// choose.
    /// </summary>
    private enum action
    {
        idle,
        start,
        climb_bottom,
        climb,
        climb_top,
        choose,
        win,
        lose,
        gameover,
        non = 99
    }

    /// <summary>
    /// The value feeds playSound's clip name: WIN plays bonus_1 and LOSE plays bonus_2.
    /// </summary>
    private enum soundType
    {
        WIN = 1,
        LOSE
    }

    private void Start()
    {
        // When nothing has called Create before Start, the component sets itself up with level 1,
        // play 3, the fixed parameter set below and a container count of 30.
        if (!this._isCreate)
        {
            int[] rewardParams = new int[]
            {
                300,
                1,
                5000,
                30
            };
            this.Init(1, 3, rewardParams, 30);
        }
    }

    /// <summary>
    /// Moves the climb scene at the fixed physics rate, only in the climb state. The model's
    /// checkGameScoreCanGoNextStep result goes to each mover. While it is false, the tree wraps
    /// around and the climber is held at y -100. Once it is true, the tree stops at -800 and the
    /// climber may rise to the top.
    /// </summary>
    private void FixedUpdate()
    {
        if (this.m_state == action.climb)
        {
            bool isTreeMove = false;
            isTreeMove = this._bonusRewardBeanstalk.checkGameScoreCanGoNextStep();
            // Scroll step of 300 units per second downward; with a 0.02 s fixed step this is -6
            // per call.
            float num = -300f * Time.fixedDeltaTime;
            if (this._tree != null)
            {
                this._tree.UpdateMoveTree(num, isTreeMove);
            }
            if (this._beanmanager != null)
            {
                // Beans get the climber's x and the model's remaining bean count, so they can
                // decide which beans to bring back above the screen.
                this._beanmanager.UpdateMoveBeans(num, this._jack_climb.currentX, this._bonusRewardBeanstalk.leftBeanCount(), isTreeMove);
            }
            if (this._jack_climb != null)
            {
                // The climber rises at its own speed, then its x is re-clamped to the trunk for
                // the new tree offset.
                this._jack_climb.UpdateMoveUp(Time.fixedDeltaTime, this._tree.CurrentTreeY(), isTreeMove);
            }
        }
    }

    /// <summary>
    /// Runs one step of the round, then starts a fresh ChangeStep for the next step, so the round
    /// is a chain of short coroutines rather than one loop. m_state is set first so that
    /// FixedUpdate and the input handlers react to the new step at once.
    /// </summary>
    private IEnumerator ChangeStep(action step)
    {
        this.m_state = step;
        switch (this.m_state)
        {
            case action.start:
                yield return new WaitForSeconds(0.1f);
                this.m_state = action.idle;
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            case action.idle:
                // Swaps the standing climber for the climbing one and shows the first prompt for
                // one second before the climb begins.
                this._jack_stand.visible = false;
                this._jack_climb.visible = true;
                this._hitWord1.transform.localPosition = Vector3.zero;
                yield return new WaitForSeconds(1f);
                this.m_state = action.climb_bottom;
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            case action.climb_bottom:
                this._jack_stand.visible = false;
                this._jack_climb.visible = true;

                // ClimbBottom tweens the climber to y 572 over 3 s. The loop sways him every 0.25
                // s and ends once IsArriveTop sees y >= 572, so it runs about six times.
                this._jack_climb.ClimbBottom();
                while (!this._jack_climb.IsArriveTop())
                {
                    yield return new WaitForSeconds(0.25f);
                    this._jack_climb.Left();
                    yield return new WaitForSeconds(0.25f);
                    this._jack_climb.Right();
                }
                this.m_state = action.climb;
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            case action.climb:
                // Hides the first prompt, shows the scrolling middle of the tree and puts the
                // climber back at y -572. FixedUpdate now moves him up but holds him at -100 until
                // the model lets the climb finish, so this loop cannot end before then.
                this._hitWord1.transform.localPosition = new Vector3(0, 900, 0);
                this._tree.ChangeClimbScene();
                this._jack_climb.Climb();
                while (!this._jack_climb.IsArriveTop())
                {
                    yield return new WaitForSeconds(0.25f);
                    this._jack_climb.Left();
                    yield return new WaitForSeconds(0.25f);
                    this._jack_climb.Right();
                }
                // StopAllCoroutines ends any other coroutine still running on this component, so
                // only the step started below carries on.
                base.StopAllCoroutines();
                // If the model still does not allow the next step, m_state stays climb and the
                // climb step restarts from y -572.
                if (this._bonusRewardBeanstalk.checkGameScoreCanGoNextStep())
                {
                    this.m_state = action.climb_top;
                }
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            case action.climb_top:
                // ClimbTop tweens y from -572 to 100 over 2.5 s, so y passes 0 at about 2.13 s
                // (572 / 672 of the way). With checks every 0.5 s, the loop ends at about 2.5 s.
                this._tree.ChangeClimbTopScene();
                this._jack_climb.ClimbTop();
                while (!this._jack_climb.IsArriveCenter())
                {
                    yield return new WaitForSeconds(0.25f);
                    this._jack_climb.Left();
                    yield return new WaitForSeconds(0.25f);
                    this._jack_climb.Right();
                }
                // After a one-second pause, the tree gives way to the giant's house, the standing
                // climber starts sweating and both choice buttons start pulsing.
                this._jack_climb.visible = false;
                yield return new WaitForSeconds(1f);
                this._tree.visible = false;
                this._gianthouse.visible = true;
                this._gianthouse.PlayShining();
                this._jack_stand.visible = true;
                this._jack_stand.StandInGiantHouse();
                this._jack_stand.PlaySweating();
                this._btnChic.visible = true;
                this._btnChic.tweenStart();
                this._btnHarp.visible = true;
                this._btnHarp.tweenStart();
                this.m_state = action.choose;
                base.StopAllCoroutines();
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            case action.choose:
                // Shows the second prompt and restarts this step every second with the current
                // m_state. TouchAction switches m_state to win or lose, so the next restart runs
                // that branch; a choice therefore takes effect up to one second after the tap.
                this._hitWord2.transform.localPosition = Vector3.zero;
                yield return new WaitForSeconds(1f);
                base.StopAllCoroutines();
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            // Win and lose follow the same pattern: hide the prompt, pop the result panel, play
            // the sound, wait 5 s, then end the round through gameover.
            case action.win:
                this._hitWord2.transform.localPosition = new Vector3(0, 900, 0);
                this._winloseinfo.playWin();
                this.playSound(soundType.WIN);
                yield return new WaitForSeconds(5f);
                this.m_state = action.gameover;
                base.StopAllCoroutines();
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            case action.lose:
                this._hitWord2.transform.localPosition = new Vector3(0, 900, 0);
                this._winloseinfo.playLose();
                this.playSound(soundType.LOSE);
                yield return new WaitForSeconds(5f);
                this.m_state = action.gameover;
                base.StopAllCoroutines();
                base.StartCoroutine(this.ChangeStep(this.m_state));
                break;

            case action.gameover:
                // End reports the result and starts the base class's CheckSkipEnd coroutine.
                this.End();
                break;
        }
        yield break;
    }

    //獲得分數動畫
    private void showScoreAni()
    {
        // Shows a pending score. A positive value is added to the model's tally and to totalScore,
        // popped in yellow and written to the total display; a value of 0 or less only bumps the
        // score box counter. For example, a bean worth 50 with 200 already shown leaves totalScore
        // at 250 and GetScore at 0.
        int beanScore = GetScore;
        if (beanScore > 0)
        {
            this._bonusRewardBeanstalk.AddPlayerGotScore(beanScore);
            this.totalScore += beanScore;
            showScore2(beanScore, this.totalScore, true);

            this.GetScore = 0;
        }
        else
            _scoreBoxAni.showBoxAni();

    }

    /// <summary>
    /// Takes a jump-score object from the queue, colors it yellow when flag is set and purple
    /// otherwise, and pops scTmp on it. It then plays the coin sound and sets the total display to
    /// scTmp2.
    /// </summary>
    private void showScore2(int scTmp, int scTmp2, bool flag)
    {
        int CurrentScore = scTmp;
        int targetScore = scTmp2;

        // SetScoreColor runs before ShowScore because ShowScore keeps whatever color row each
        // digit's current frame already has.
        GameObject jackPotScore = GetJumpScoreGO(_scoreBoard.anchorJumpScore.transform);

        //==判斷是否贏分，改變分數顏色==
        if (flag)
            SetScoreColor(jackPotScore, SCORE_COLOR.YELLOW);
        else
            SetScoreColor(jackPotScore, SCORE_COLOR.PURPLE);

        ShowScore(jackPotScore, CurrentScore, "WestEffectPop");

        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
        ShowScore(_totalScore, targetScore);
    }

    /// <summary>
    /// Rebuilds the jump-score queue with as many objects as the model's MAX_SCORE, parented to the
    /// jump-score anchor. The count is cast to byte, so a value above 255 keeps only its low eight
    /// bits; for example, 260 becomes 4.
    /// </summary>
    private void fullScoreQueue()
    {
        initJumpScoreQueue((byte)this._bonusRewardBeanstalk.MAX_SCORE(), this._scoreBoard.anchorJumpScore.transform);
    }

    /// <summary>
    /// Handles pointer events from the touch boxes by mode name. Drags act only during climb:
    /// dragging the climber sets his x straight to the corrected pointer x, while dragging the top
    /// or bottom areas steps him 11 units toward it. Both moves are clamped to the trunk. A press
    /// during choose settles the round, whatever object was pressed.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {

        switch (Param._mouseMode)
        {
            case "Drag":
                if (this.m_state == action.climb)
                {
                    if (Param._gameObject.name == "jack_climb")
                    {
                        this._jack_climb.ModifyX(ClickPositionCorrection(Input.mousePosition).x, this._tree.CurrentTreeY());
                    }
                    else if (Param._gameObject.name == "top")
                    {
                        this._jack_climb.SideMoveX(ClickPositionCorrection(Input.mousePosition).x, this._tree.CurrentTreeY());
                    }
                    else if (Param._gameObject.name == "bottom")
                    {
                        this._jack_climb.SideMoveX(ClickPositionCorrection(Input.mousePosition).x, this._tree.CurrentTreeY());
                    }
                }
                break;

            case "Down":
                if (this.m_state == action.choose)
                {
                    // A positive win score from the model means a win; it is queued in GetScore
                    // and shown at once, while the choose coroutine picks up the step change. Any
                    // later press no longer matches choose, so the choice is made only once.
                    if (this._bonusRewardBeanstalk.getWinScore > 0)
                    {
                        this.m_state = action.win;
                        GetScore = this._bonusRewardBeanstalk.getWinScore;
                        showScoreAni();
                    }
                    else
                    {
                        this.m_state = action.lose;
                    }
                }
                break;

            case "Up":
                break;
        }
    }

    /// <summary>
    /// During climb, a trigger Enter from any object not named jack_climb counts as a caught bean.
    /// The object is deactivated, which makes ObjBeanManager treat it as free and place it above
    /// the top again, and the bean score pops up at the bean's position.
    /// </summary>
    public override void TriggerAction(cs_TriggerBoxParam Param)
    {
        if (this.m_state == action.climb)
        {
            switch (Param._triggerMode)
            {
                case "Enter":
                    if (Param._gameObject.name != "jack_climb")
                    {
                        Param._gameObject.SetActive(false);
                        GetScore = this._bonusRewardBeanstalk.getBeanScore;
                        this.is_bean_score = true;
                        scoreXY = new Vector2(Param._gameObject.transform.position.x, Param._gameObject.transform.position.y);
                        showScoreAni();
                    }
                    break;

                case "Stay":
                    break;

                case "Exit":
                    break;
            }
        }
    }

    /// <summary>
    /// Creates the scene objects when needed, builds a fresh reward model from the given parameters
    /// and runs the base setup. It then fills the jump-score queue, which must come after the model
    /// is built because the queue size comes from the model.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!this._isCreate)
        {
            this.Create();
        }

        this._bonusRewardBeanstalk = new cs_BonusRewardBeanstalk(gameLevel, gamePlay, rewardParams, maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

        fullScoreQueue();
    }

    /// <summary>
    /// Wraps each named child of the base class's middle, background and foreground objects in its
    /// helper class and initializes it, then builds the total-score display showing 0. Every named
    /// child must exist: Transform.Find returns null for a missing one, and reading .gameObject
    /// then throws.
    /// </summary>
    public override void Create()
    {
        this._isStart = false;
        // Sets up the tween engine before any helper below builds its tweens.
        HOTween.Init(true, true, true);

        //==初始化遊戲上物件==
        this._jack_stand = new CharJackStand(this._middle.transform.Find("jack_stand").gameObject);
        this._jack_stand.init();

        this._jack_climb = new CharJackClimb(this._middle.transform.Find("jack_climb").gameObject);
        this._jack_climb.init();

        this._tree = new BGTree(this._background.transform.Find("tree").gameObject);
        this._tree.init();

        this._beanmanager = new ObjBeanManager(this._middle.transform.Find("beans").gameObject);
        this._beanmanager.init();

        this._gianthouse = new BGGiantHouse(this._background.transform.Find("gianthouse").gameObject);
        this._gianthouse.init();

        this._winloseinfo = new WinLoseInfo(this._foreground.transform.Find("WinLoseInfo").gameObject);
        this._winloseinfo.init();

        this._btnChic = new ButtonChic(this._foreground.transform.Find("button_chic").gameObject);
        this._btnChic.init();

        this._btnHarp = new ButtonHarp(this._foreground.transform.Find("button_harp").gameObject);
        this._btnHarp.init();

        this._hitWord1 = this._foreground.transform.Find("hitWord1").gameObject;
        this._hitWord2 = this._foreground.transform.Find("hitWord2").gameObject;

        this._scoreBoxAni = new ScoreBoxAni();
        this._scoreBoxAni.create(this._foreground.transform.Find("ScoreBox").gameObject);

        this._scoreBoard = new ScoreBoard();
        this._scoreBoard.Create(this._foreground.transform.Find("ScoreBoard").gameObject);
        // The total display is made once here and kept across rounds; the jump-score objects come
        // later from Init.
        initTotalScore(this._scoreBoard.anchorTotalScore.transform, ref this._totalScore);
        ShowScore(this._totalScore, 0);

        this._isCreate = true;
    }

    /// <summary>
    /// Marks the round as started and begins the step chain at start.
    /// </summary>
    public override void Play()
    {
        this._isStart = true;
        this.m_state = action.start;
        base.StartCoroutine(this.ChangeStep(this.m_state));
    }

    /// <summary>
    /// Shows the end panel with the model's score and line bet, and sends the collect message with
    /// the total reward. It also stops the looping tweens of the house, tree, buttons and standing
    /// climber before the base class's CheckSkipEnd coroutine runs.
    /// </summary>
    public override void End()
    {
        this._bonusGame_info.SetEndInfo(this._bonusRewardBeanstalk.GetPlayerGotScore(), this._bonusRewardBeanstalk.GetLineBet());
        this._bonusGame_info.visible = true;
        cs_net_sender_slots.getInstance.sendCollectBonusGame(this._bonusRewardBeanstalk.GetPlayerNowTotalReward());
        this._isStart = false;
        this._gianthouse.end();
        this._tree.end();
        this._btnChic.end();
        this._btnHarp.end();
        this._jack_stand.end();
        base.StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Resets the scene and sends the leave message, which reads the total reward from the model,
    /// so it must run before the model is cleared and dropped. The slot screen is shown last, and
    /// Init must run again before another Play.
    /// </summary>
    public override void Close()
    {
        this.Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(this._bonusRewardBeanstalk.GetPlayerNowTotalReward());
        this._bonusRewardBeanstalk.reset();
        this._bonusRewardBeanstalk = null;

        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Hands the auto-end request to the model without touching the scene.
    /// </summary>
    public override void SetAutoEndScore()
    {
        this._bonusRewardBeanstalk.SetPlayerAutoScore();
    }

    /// <summary>
    /// Puts scores and the scene helpers back to their start layout and sets m_state to non, so
    /// FixedUpdate and the input handlers stay idle until Play. The giant house and the buttons
    /// rebuild here the tween settings that their end methods cleared.
    /// </summary>
    public override void Reset()
    {
        this.GetScore = 0;
        this.totalScore = 0;
        this._jack_stand.init();
        this._jack_climb.init();
        this._tree.init();
        this._gianthouse.init();
        this._winloseinfo.init();
        this._btnChic.init();
        this._btnHarp.init();
        this.m_state = action.non;
        ShowScore(this._totalScore, 0);

        this._bonusGame_info.SetStartInfo();

    }

    /// <summary>
    /// Builds the clip name from the enum value, so each sound type needs a matching bonus_N clip.
    /// </summary>
    private void playSound(soundType soundId)
    {
        int _id = (int)soundId;
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", _id), false);
    }

    /// <summary>
    /// Clones the score template under parent at its origin and unit scale, and returns the clone
    /// through the ref parameter. Its ten digit sprites (made fully transparent) and its Anchor
    /// Animation go into the lookup maps, so ShowScore and SetScoreColor can use it. The maps are
    /// created here if needed because this runs from Create, before initJumpScoreQueue.
    /// </summary>
    protected void initTotalScore(Transform parent, ref GameObject score)
    {
        if (null == this._scoreGO2DigitPS)
        {
            this._scoreGO2DigitPS = new Dictionary<GameObject, List<PackedSprite>>();
        }

        if (null == this._scoreGO2Animation)
        {
            this._scoreGO2Animation = new Dictionary<GameObject, Animation>();
        }

        score = (GameObject)GameObject.Instantiate(this._score);
        score.transform.parent = parent;
        score.transform.localPosition = Vector3.zero;
        score.transform.localScale = Vector3.one;

        this._scoreGO2DigitPS[score] = new List<PackedSprite>();
        for (byte i = 0; i < MAX_SCORE_DIGIT; ++i)
        {
            // Each clone needs children Anchor/Number0(Clone) through Number9(Clone), each with a
            // PackedSprite; a missing one makes Find return null and the call throw.
            PackedSprite ps = (PackedSprite)score.transform.Find("Anchor/Number" + i + "(Clone)").GetComponent<PackedSprite>();
            ps.Color = new Color(1f, 1f, 1f, 0f);
            this._scoreGO2DigitPS[score].Add(ps);
        }

        this._scoreGO2Animation[score] = (Animation)score.transform.Find("Anchor").GetComponent<Animation>();
    }

    /// <summary>
    /// Destroys whatever is left in the queue, so repeated Init calls do not pile up objects. It
    /// then clones queue_count score objects under parent, registers each one's digits and Anchor
    /// Animation as initTotalScore does, and enqueues them.
    /// </summary>
    protected void initJumpScoreQueue(byte queue_count, Transform parent)
    {
        ReleaseScoreGO();
        if (null == this._scoreGOQueue)
        {
            this._scoreGOQueue = new Queue<GameObject>();
        }

        if (null == this._scoreGO2DigitPS)
        {
            this._scoreGO2DigitPS = new Dictionary<GameObject, List<PackedSprite>>();
        }

        if (null == this._scoreGO2Animation)
        {
            this._scoreGO2Animation = new Dictionary<GameObject, Animation>();
        }

        GameObject score;
        for (byte idx = 0; idx < queue_count; ++idx)
        {
            score = (GameObject)GameObject.Instantiate(this._score);
            score.transform.parent = parent;
            this._scoreGO2Animation[score] = (Animation)score.transform.Find("Anchor").GetComponent<Animation>();
            this._scoreGO2Animation[score].Play();
            this._scoreGO2Animation[score].Stop();
            score.transform.localPosition = Vector3.zero;
            score.transform.localScale = Vector3.one;

            this._scoreGO2DigitPS[score] = new List<PackedSprite>();
            for (byte i = 0; i < MAX_SCORE_DIGIT; ++i)
            {
                PackedSprite ps = (PackedSprite)score.transform.Find("Anchor/Number" + i + "(Clone)").GetComponent<PackedSprite>();
                ps.Color = new Color(1f, 1f, 1f, 0f);
                this._scoreGO2DigitPS[score].Add(ps);
            }
            this._scoreGOQueue.Enqueue(score);
        }
    }

    /// <summary>
    /// Hands out the front object of the queue. When the queue is empty, it first builds one more
    /// the same way, so a caller always gets an object. Handed-out objects are not put back.
    /// </summary>
    protected GameObject GetJumpScoreGO(Transform parent)
    {
        if (this._scoreGOQueue.Count == 0)
        {
            GameObject score = (GameObject)GameObject.Instantiate(this._score);
            score.transform.parent = parent;
            this._scoreGO2Animation[score] = (Animation)score.transform.Find("Anchor").GetComponent<Animation>();
            this._scoreGO2Animation[score].Play();
            this._scoreGO2Animation[score].Stop();
            score.transform.localPosition = Vector3.zero;
            score.transform.localScale = Vector3.one;

            this._scoreGO2DigitPS[score] = new List<PackedSprite>();
            for (byte i = 0; i < MAX_SCORE_DIGIT; ++i)
            {
                PackedSprite ps = (PackedSprite)score.transform.Find("Anchor/Number" + i + "(Clone)").GetComponent<PackedSprite>();
                ps.Color = new Color(1f, 1f, 1f, 0f);
                this._scoreGO2DigitPS[score].Add(ps);
            }
            this._scoreGOQueue.Enqueue(score);
        }
        return this._scoreGOQueue.Dequeue();
    }

    /// <summary>
    /// Empties the queue, removing each object's map entries and destroying it; it does nothing
    /// before the queue exists.
    /// </summary>
    protected void ReleaseScoreGO()
    {
        if (null != this._scoreGOQueue)
        {
            while (this._scoreGOQueue.Count > 0)
            {
                GameObject score = this._scoreGOQueue.Dequeue();
                if (this._scoreGO2DigitPS.ContainsKey(score)) this._scoreGO2DigitPS.Remove(score);
                if (this._scoreGO2Animation.ContainsKey(score)) this._scoreGO2Animation.Remove(score);
                Destroy(score);
            }
        }
    }

    /// <summary>
    /// Sets the digits and plays a short pop on the object's Anchor: up 70 units over 0.4 s with an
    /// ease-out, back to 50 over 0.1 s, then a 0.15 s hold. OnJumpScoreFinish then destroys the
    /// object, about 0.65 s after the start.
    /// </summary>
    protected void ShowScore(GameObject scoreGObj, int score, string UnityAnimName)
    {
        // For a bean hit, the Anchor is placed in world space at the bean's x and y, and the rise
        // is measured from that point. Otherwise it rises to local (0, 70, -1) under its parent.
        // The flag is cleared first, so the next pop-up goes back to the anchor.
        if (is_bean_score)
        {
            is_bean_score = false;
            ShowScore(scoreGObj, score);

            this._scoreGO2Animation[scoreGObj].transform.position = new Vector3(scoreXY.x, scoreXY.y, this._scoreGO2Animation[scoreGObj].transform.position.z);

            Sequence seqScore = new Sequence();
            TweenParms tweenScore = new TweenParms();
            TweenParms ActiveAdjust = new TweenParms();

            tweenScore.Prop("position", new Vector3(scoreXY.x, scoreXY.y + 70, this._scoreGO2Animation[scoreGObj].transform.position.z));
            tweenScore.Ease(EaseType.EaseOutSine);
            Tweener moveUp = HOTween.To(this._scoreGO2Animation[scoreGObj].transform, 0.4f, tweenScore);
            seqScore.Append(moveUp);

            ActiveAdjust.Prop("position", new Vector3(scoreXY.x, scoreXY.y + 50, this._scoreGO2Animation[scoreGObj].transform.position.z));
            ActiveAdjust.Ease(EaseType.EaseInSine);
            Tweener AdjustScorePosition = HOTween.To(this._scoreGO2Animation[scoreGObj].transform, 0.1f, ActiveAdjust);
            seqScore.Append(AdjustScorePosition);

            seqScore.AppendInterval(0.15f);
            // The callback is sent to this component by method name, with the score object as its
            // argument.
            seqScore.AppendCallback(this.gameObject, "OnJumpScoreFinish", scoreGObj);
            seqScore.Play();
        }
        else
        {
            Sequence LittleScaleTwee = new Sequence();
            TweenParms littleScaleTweenParms = new TweenParms();
            Tweener LittleScaleUp = HOTween.To(this._scoreGO2Animation[scoreGObj].transform, 0.4f, littleScaleTweenParms.Prop("localPosition", new Vector3(0f, 70f, -1f)).Ease(EaseType.EaseOutSine));
            LittleScaleTwee.Append(LittleScaleUp);
            TweenParms littleScaleTweenParms2 = new TweenParms();
            Tweener Adjust = HOTween.To(this._scoreGO2Animation[scoreGObj].transform, 0.1f, littleScaleTweenParms2.Prop("localPosition", new Vector3(0f, 50f, -1f)).Ease(EaseType.EaseInSine));
            LittleScaleTwee.Append(Adjust);
            LittleScaleTwee.AppendInterval(0.15f);
            LittleScaleTwee.AppendCallback(this.gameObject, "OnJumpScoreFinish", scoreGObj);
            LittleScaleTwee.Play();
            // Setting the digits moves only the root object's x, while the tween drives the Anchor
            // child, so the two do not overwrite each other.
            this.ShowScore(scoreGObj, score);

        }
    }

    /// <summary>
    /// End of a pop-up: destroys the score object passed through the tween callback.
    /// </summary>
    private void OnJumpScoreFinish(object value)
    {
        GameObject.Destroy((GameObject)value);
    }

    /// <summary>
    /// Passes the enum on as its color row number.
    /// </summary>
    protected void SetScoreColor(GameObject scoreGObj, SCORE_COLOR color)
    {
        if ((byte)color >= 0
            && (byte)color <= 3)
        {
            SetScoreColor(scoreGObj, (int)((byte)color));
        }
    }

    /// <summary>
    /// Recolors a score object without changing its digits. Each visible sprite keeps its digit
    /// (current frame mod 10) and jumps to that digit in row transColor; a digit 7 in yellow (frame
    /// 7) becomes frame 27 with transColor 2. Hidden sprites are skipped, and a sprite with no
    /// current animation counts as digit 0. The method returns early for a null object or one
    /// without an Anchor child.
    /// </summary>
    protected void SetScoreColor(GameObject scoreGObj, int transColor)
    {
        if (null == scoreGObj) return;
        if (null == scoreGObj.transform.Find("Anchor")) return;

        int num;

        List<PackedSprite> psList = this._scoreGO2DigitPS[scoreGObj];
        foreach (PackedSprite obj in psList)
        {
            if (obj.IsHidden())
            {
                continue;
            }

            if (obj.GetCurAnim() != null)
            {
                num = obj.GetCurAnim().GetCurPosition() % 10;
            }
            else
            {
                num = 0;
            }

            obj.SetFrame(0, num + transColor * 10);
        }
    }

    /// <summary>
    /// Writes score into the digit sprites from the ones place upward. Each used sprite is shown
    /// opaque and plays frame digit + row * 10, keeping the color row it already had; the unused
    /// ones are stopped, made transparent and hidden. For 305 in purple (row 2), sprites 0, 1 and 2
    /// play frames 25, 20 and 23.
    /// </summary>
    protected void ShowScore(GameObject scoreGObj, int score)
    {
        #region PackedSprite版
        int idx = 0;
        int digitPsStatus = -1;
        float imageWidth;

        string scoreStr = score.ToString();
        int digit = 0;
        PackedSprite ps;

        List<PackedSprite> psList = this._scoreGO2DigitPS[scoreGObj];
        for (idx = 0; idx < MAX_SCORE_DIGIT; ++idx)
        {
            ps = psList[idx];

            if (idx < scoreStr.Length)
            {
                ps.Hide(false);
                if (ps.GetCurAnim() != null)
                {
                    digitPsStatus = Mathf.FloorToInt(ps.GetCurAnim().GetCurPosition() / 10f);
                }
                else
                {
                    digitPsStatus = 0;
                }
                // Characters are read from the end of the string, so index 0 gets the last
                // character.
                digit = scoreStr[scoreStr.Length - idx - 1] - '0';
                ps.PlayAnim(0, digit + digitPsStatus * 10);
                ps.Color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                ps.StopAnim();
                ps.Color = new Color(1f, 1f, 1f, 0f);
                ps.Hide(true);
            }
        }
        // Shifts the object right by half a digit width for each digit after the first. With
        // 40-wide digits, a three-digit score is moved to x = 3 * 20 - 20 = 40; y and z stay as
        // they are.
        imageWidth = psList[0].ImageSize.x;
        float width_half = imageWidth * 0.5f;
        float offset_x = scoreStr.Length * width_half - width_half;

        scoreGObj.transform.localPosition = new Vector3(offset_x, scoreGObj.transform.localPosition.y, scoreGObj.transform.localPosition.z);
        #endregion
    }

    /// <summary>
    /// Wraps the climbing character and its shadow. It provides the tweens for the start and end of
    /// the climb, the per-step rise during the scrolling climb, and the clamping of x to the
    /// trunk's slanting edges.
    /// </summary>
    private class CharJackClimb
    {
        private GameObject GO;
        private PackedSprite PS;
        private GameObject GO_Shadow;
        private PackedSprite PS_Shadow;

        /// <summary>
        /// Rising speed in units per second during the scroll; at a 0.02 s step this is 3 units per
        /// call.
        /// </summary>
        private float move_speed = 150f;

        public CharJackClimb(GameObject assign_go)
        {
            GO = assign_go;
            PS = GO.GetComponent<PackedSprite>();
            GO_Shadow = GO.transform.Find("shadow").gameObject;
            PS_Shadow = GO_Shadow.GetComponent<PackedSprite>();
        }

        /// <summary>
        /// Puts the climber at (-75, 0) at unit scale, active, with an opaque shadow. Resetting the
        /// scale matters because ClimbTop shrinks him.
        /// </summary>
        public void init()
        {
            this.GO.transform.localPosition = new Vector3(-75, 0, 0);
            this.GO.transform.localScale = Vector3.one;
            this.GO.SetActive(true);
            this.PS_Shadow.Color = new Color(1, 1, 1, 1);
        }

        public void end()
        {

        }

        /// <summary>
        /// Reads false once the wrapped object has been destroyed; the setter calls SetActive only
        /// when the state actually changes.
        /// </summary>
        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        //左移
        public void Left()
        {
            // ChangeStep calls Left and Right in turn every 0.25 s to sway the climber. Each sets
            // a facing rotation and puts the shadow at z -1 or z 1.
            this.GO.transform.localRotation = new Quaternion(0f, 180, 0f, 0);
            this.GO_Shadow.transform.localPosition = new Vector3(0, 0, -1);
        }

        //右移
        public void Right()
        {
            this.GO.transform.localRotation = new Quaternion(0f, 0, 0f, 0);
            this.GO_Shadow.transform.localPosition = new Vector3(0, 0, 1);
        }

        /// <summary>
        /// Tweens linearly from wherever the climber is to (-200, 572) over 3 s; the tween is not
        /// stored and runs to its end on its own.
        /// </summary>
        public void ClimbBottom()
        {
            TweenParms param = new TweenParms();
            param.Prop("localPosition", new Vector3(-200, 572, 0f));
            param.Ease(EaseType.Linear);
            Tweener tween = HOTween.To(this.GO.transform, 3f, param);
        }

        public void Climb()
        {
            // Jumps to (-100, -572), the start of the scrolling climb; FixedUpdate moves him up
            // from there.
            this.GO.transform.localPosition = new Vector3(-100, -572, 0f);
        }

        public void ClimbTop()
        {
            // Restarts at (-150, -572) and tweens to (0, 100) over 2.5 s. After a 1 s delay it
            // also shrinks him to a quarter of his size over 2 s.
            this.GO.transform.localPosition = new Vector3(-150, -572, 0f);
            TweenParms param = new TweenParms();
            param.Prop("localPosition", new Vector3(0, 100, 0f));
            param.Ease(EaseType.Linear);
            Tweener tween = HOTween.To(this.GO.transform, 2.5f, param);

            TweenParms param2 = new TweenParms();
            param2.Prop("localScale", new Vector3(0.25f, 0.25f, 0.25f));
            param2.Ease(EaseType.Linear);
            param2.Delay(1f);
            Tweener tween2 = HOTween.To(this.GO.transform, 2f, param2);
        }

        public bool IsArriveTop()
        {
            // The top is y 572, which is both the end point of ClimbBottom and the exit of the
            // scrolling climb.
            if (this.GO.transform.localPosition.y >= 572)
            {
                return true;
            }
            return false;
        }

        public bool IsArriveCenter()
        {
            // Reached during ClimbTop's rise toward y 100.
            if (this.GO.transform.localPosition.y >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds move_speed * deltaTime to y. While is_finish is false, y is capped at -100, so the
        /// climber waits there as the tree scrolls; once it is true, he keeps rising until
        /// ChangeStep sees y 572. From -572 he reaches -100 after about 3.1 s ((572 - 100) / 150).
        /// </summary>
        public void UpdateMoveUp(float deltaTime, float y_offset, bool is_finish)
        {
            Vector3 move = new Vector3(0, move_speed, 0) * deltaTime;
            this.GO.transform.localPosition += move;

            if (!is_finish)
            {
                if (this.GO.transform.localPosition.y > -100)
                {
                    this.GO.transform.localPosition = new Vector3(this.GO.transform.localPosition.x, -100, this.GO.transform.localPosition.z);
                }
            }

            ModifyX(this.GO.transform.localPosition.x, y_offset);
        }

        public float currentX
        {
            get
            {
                return this.GO.transform.localPosition.x;
            }
        }

        /// <summary>
        /// Clamps x to the trunk at the climber's height on the tree. current_y is his y minus the
        /// scroll offset and picks one of four bands. In each band, the allowed range slides
        /// linearly from the start edges to the end edges. For example, with y -100 and offset
        /// -300, current_y is 200 in the first tree band. That gives [-150 + (-200) * 0.5, 150 +
        /// (-175) * 0.5] = [-250, 62.5], so the edges zig-zag up the tree band by band.
        /// </summary>
        public void ModifyX(float correct_x, float offset_y = 0)
        {
            float current_y = this.GO.transform.localPosition.y - offset_y;

            float start_y;
            float end_y;
            float start_min_x;
            float start_max_x;
            float end_min_x;
            float end_max_x;

            //底部
            if (current_y < 0)
            {
                start_y = -572;
                end_y = 0;
                start_min_x = -350;
                start_max_x = -25;
                end_min_x = -150;
                end_max_x = 150;
            }

            //第一棵樹
            else if (current_y >= 0 && current_y < 400)
            {
                start_y = 0;
                end_y = 400;
                start_min_x = -150;
                start_max_x = 150;
                end_min_x = -350;
                end_max_x = -25;
            }

            //第二棵樹
            else if (current_y >= 400 && current_y < 800)
            {
                start_y = 400;
                end_y = 800;
                start_min_x = -350;
                start_max_x = -25;
                end_min_x = -150;
                end_max_x = 150;
            }

            //第三棵樹
            else
            {
                // This band covers every current_y of 800 or more. Above 1200, the same linear
                // formula extends past the band's end edges.
                start_y = 800;
                end_y = 1200;
                start_min_x = -150;
                start_max_x = 150;
                end_min_x = -350;
                end_max_x = -25;
            }

            float min_x = start_min_x + (end_min_x - start_min_x) * (current_y - start_y) / (end_y - start_y);
            float max_x = start_max_x + (end_max_x - start_max_x) * (current_y - start_y) / (end_y - start_y);

            if (correct_x < min_x)
            {
                correct_x = min_x;
            }
            else if (correct_x > max_x)
            {
                correct_x = max_x;
            }

            this.GO.transform.localPosition = new Vector3(correct_x, this.GO.transform.localPosition.y, this.GO.transform.localPosition.z);
        }

        /// <summary>
        /// Steps x 11 units toward the pointer per drag event, then clamps with ModifyX. The step
        /// is not shortened near the pointer: from x 0 with the pointer at 5, the next x is 11.
        /// </summary>
        public void SideMoveX(float mouse_x, float offset_y = 0)
        {
            float next_x = this.GO.transform.localPosition.x;
            if (next_x < mouse_x)
            {
                next_x += 11;
            }
            else if (next_x > mouse_x)
            {
                next_x -= 11;
            }
            ModifyX(next_x, offset_y);
        }
    }

    /// <summary>
    /// Wraps the standing climber shown in the giant's house, together with a sweat drop whose rise
    /// and fade loop until end kills them.
    /// </summary>
    private class CharJackStand
    {
        private GameObject GO;
        private PackedSprite PS;

        private GameObject GO_Sweat;
        private PackedSprite PS_Sweat;

        private Sequence seqPos;
        private Sequence seqAlpha;

        public CharJackStand(GameObject assign_go)
        {
            GO = assign_go;
            PS = GO.GetComponent<PackedSprite>();

            GO_Sweat = assign_go.transform.Find("sweat").gameObject;
            PS_Sweat = GO_Sweat.GetComponent<PackedSprite>();
            // The sweat starts fully transparent, so it appears only through the fade loop.
            PS_Sweat.Color = new Color(1, 1, 1, 0);
        }

        public void init()
        {
            // Hides the climber and the sweat and puts both at their start spots; PlaySweating
            // turns the sweat back on.
            this.GO.transform.localPosition = new Vector3(250, -150, 0);
            this.GO.SetActive(false);

            this.GO_Sweat.transform.localPosition = new Vector3(-20, 150, -1);
            this.GO_Sweat.SetActive(false);
        }

        public void end()
        {
            // Stops the two endless sweat sequences if PlaySweating created them.
            if (this.seqPos != null)
            {
                this.seqPos.Kill();
            }
            if (this.seqAlpha != null)
            {
                this.seqAlpha.Kill();
            }
        }

        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        public void StandTreeTop()
        {
            this.GO.transform.localPosition = new Vector3(330, 75, 0);
        }

        public void StandInGiantHouse()
        {
            this.GO.transform.localPosition = new Vector3(450f, -185, 0f);
        }

        /// <summary>
        /// Loops two sequences forever. The sweat moves from y 150 to 75 over 1 s and snaps back on
        /// each loop, while its alpha goes from 0 to 1 and back to 0 over 1 s.
        /// </summary>
        public void PlaySweating()
        {
            this.GO_Sweat.SetActive(true);
            this.seqPos = new Sequence();

            Tweener posUp = HOTween.To(
                GO_Sweat.transform,
                1,
                new TweenParms().Prop("localPosition",
                new Vector3(-20f, 75, -1))
                .Ease(EaseType.EaseInOutSine));

            this.seqPos.Append(posUp);
            this.seqPos.loopType = LoopType.Restart;
            this.seqPos.loops = -1;

            this.seqAlpha = new Sequence();

            Tweener alphaUp = HOTween.To(
                this.PS_Sweat,
                0.5f,
                new TweenParms().Prop("Color",
                new Color(1, 1, 1, 1f))
                .Ease(EaseType.EaseInOutSine));

            this.seqAlpha.Append(alphaUp);

            Tweener alphaDown = HOTween.To(
                this.PS_Sweat,
                0.5f,
                new TweenParms().Prop("Color",
                new Color(1, 1, 1, 0f))
                .Ease(EaseType.EaseInOutSine));

            this.seqAlpha.Append(alphaDown);

            this.seqAlpha.loopType = LoopType.Restart;
            this.seqAlpha.loops = -1;

            this.seqPos.Play();
            this.seqAlpha.Play();
        }
    }

    /// <summary>
    /// Wraps the three tree parts. The scene methods keep exactly one part active, and the middle
    /// part is the one that scrolls during the climb.
    /// </summary>
    private class BGTree
    {
        private GameObject GO;

        private Transform top;
        private Transform middle_move;
        private Transform bottom;

        private PackedSprite PS;

        private bool start_play;

        public BGTree(GameObject assign_go)
        {
            GO = assign_go;
            PS = GO.GetComponent<PackedSprite>();

            top = GO.transform.Find("tree_top");
            middle_move = GO.transform.Find("tree_middle_move");
            bottom = GO.transform.Find("tree_bottom");
        }

        public void init()
        {
            // Goes back to the bottom scene with all parts at their origin, which also resets the
            // scroll offset returned by CurrentTreeY to 0.
            this.GO.SetActive(true);

            this.top.localPosition = Vector3.zero;
            this.top.gameObject.SetActive(false);

            this.middle_move.localPosition = Vector3.zero;
            this.middle_move.gameObject.SetActive(false);

            this.bottom.localPosition = Vector3.zero;
            this.bottom.gameObject.SetActive(true);
        }

        public void end()
        {
            this.start_play = false;
        }

        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        public float CurrentTreeY()
        {
            // Scroll offset of the middle part, kept between -800 and 0; ModifyX subtracts it from
            // the climber's y.
            return this.middle_move.localPosition.y;
        }

        public void ChangeClimbBottomScene()
        {
            this.top.gameObject.SetActive(false);
            this.middle_move.gameObject.SetActive(false);
            this.bottom.gameObject.SetActive(true);
        }

        public void ChangeClimbScene()
        {
            this.top.gameObject.SetActive(false);
            this.middle_move.gameObject.SetActive(true);
            this.bottom.gameObject.SetActive(false);
        }

        public void StartClimbTree()
        {

        }

        public void ChangeClimbTopScene()
        {
            this.top.gameObject.SetActive(true);
            this.middle_move.gameObject.SetActive(false);
            this.bottom.gameObject.SetActive(false);
        }

        /// <summary>
        /// Moves the middle part by move_y, which is negative, so down. Once it reaches -800, it
        /// stays at -800 when finish is set; otherwise it jumps up by 800 to repeat. For example,
        /// -798 with a -6 step gives -804, which becomes -4, or -800 when finish is set.
        /// </summary>
        public void UpdateMoveTree(float move_y, bool finish = false)
        {
            Vector3 move = new Vector3(0, move_y, 0);
            this.middle_move.localPosition += move;

            if (middle_move.localPosition.y <= -800)
            {
                if (finish)
                {
                    this.middle_move.localPosition = new Vector3(this.middle_move.localPosition.x, -800, this.middle_move.localPosition.z);
                }
                else
                {
                    this.middle_move.localPosition = new Vector3(this.middle_move.localPosition.x, this.middle_move.localPosition.y + 800, this.middle_move.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// Wraps the giant's house and its five shine effects, which pulse in size with random start
    /// delays once PlayShining runs.
    /// </summary>
    private class BGGiantHouse
    {
        private GameObject GO;
        private PackedSprite PS;

        private GameObject shineFX1;
        private GameObject shineFX2;
        private GameObject shineFX3;
        private GameObject shineFX4;
        private GameObject shineFX5;

        private TweenParms tweenParam1;
        private TweenParms tweenParam2;
        private TweenParms tweenParam3;
        private TweenParms tweenParam4;
        private TweenParms tweenParam5;

        public BGGiantHouse(GameObject assign_go)
        {
            GO = assign_go;
            GO.transform.localPosition = Vector3.zero;
            PS = GO.GetComponent<PackedSprite>();

            shineFX1 = GO.transform.Find("shine1").gameObject;
            shineFX2 = GO.transform.Find("shine2").gameObject;
            shineFX3 = GO.transform.Find("shine3").gameObject;
            shineFX4 = GO.transform.Find("shine4").gameObject;
            shineFX5 = GO.transform.Find("shine5").gameObject;
        }

        public void init()
        {
            // Hides the house and the shines, puts the shines at zero scale and z -1, and builds
            // one looping setting per shine. Each setting scales to 1.2 and back forever, with a
            // random delay from 0.3 to 3 s so the shines do not pulse together. init must run
            // again after end, which clears these settings.
            this.GO.SetActive(false);

            this.shineFX1.gameObject.SetActive(false);
            this.shineFX2.gameObject.SetActive(false);
            this.shineFX3.gameObject.SetActive(false);
            this.shineFX4.gameObject.SetActive(false);
            this.shineFX5.gameObject.SetActive(false);

            this.shineFX1.transform.localScale = Vector3.zero;
            this.shineFX2.transform.localScale = Vector3.zero;
            this.shineFX3.transform.localScale = Vector3.zero;
            this.shineFX4.transform.localScale = Vector3.zero;
            this.shineFX5.transform.localScale = Vector3.zero;

            this.shineFX1.transform.localPosition = new Vector3(this.shineFX1.transform.localPosition.x, this.shineFX1.transform.localPosition.y, -1);
            this.shineFX2.transform.localPosition = new Vector3(this.shineFX2.transform.localPosition.x, this.shineFX2.transform.localPosition.y, -1);
            this.shineFX3.transform.localPosition = new Vector3(this.shineFX3.transform.localPosition.x, this.shineFX3.transform.localPosition.y, -1);
            this.shineFX4.transform.localPosition = new Vector3(this.shineFX4.transform.localPosition.x, this.shineFX4.transform.localPosition.y, -1);
            this.shineFX5.transform.localPosition = new Vector3(this.shineFX5.transform.localPosition.x, this.shineFX5.transform.localPosition.y, -1);

            this.tweenParam1 = new TweenParms();
            this.tweenParam1.Prop("localScale", new Vector3(1.2f, 1.2f, 1));
            this.tweenParam1.Ease(EaseType.EaseInOutSine);
            this.tweenParam1.Delay(UnityEngine.Random.Range(0.3f, 3));
            this.tweenParam1.Loops(-1, LoopType.Yoyo);

            this.tweenParam2 = new TweenParms();
            this.tweenParam2.Prop("localScale", new Vector3(1.2f, 1.2f, 1));
            this.tweenParam2.Ease(EaseType.EaseInOutSine);
            this.tweenParam2.Delay(UnityEngine.Random.Range(0.3f, 3));
            this.tweenParam2.Loops(-1, LoopType.Yoyo);

            this.tweenParam3 = new TweenParms();
            this.tweenParam3.Prop("localScale", new Vector3(1.2f, 1.2f, 1));
            this.tweenParam3.Ease(EaseType.EaseInOutSine);
            this.tweenParam3.Delay(UnityEngine.Random.Range(0.3f, 3));
            this.tweenParam3.Loops(-1, LoopType.Yoyo);

            this.tweenParam4 = new TweenParms();
            this.tweenParam4.Prop("localScale", new Vector3(1.2f, 1.2f, 1));
            this.tweenParam4.Ease(EaseType.EaseInOutSine);
            this.tweenParam4.Delay(UnityEngine.Random.Range(0.3f, 3));
            this.tweenParam4.Loops(-1, LoopType.Yoyo);

            this.tweenParam5 = new TweenParms();
            this.tweenParam5.Prop("localScale", new Vector3(1.2f, 1.2f, 1));
            this.tweenParam5.Ease(EaseType.EaseInOutSine);
            this.tweenParam5.Delay(UnityEngine.Random.Range(0.3f, 3));
            this.tweenParam5.Loops(-1, LoopType.Yoyo);
        }

        public void end()
        {
            // Kills every tween on each shine's transform and clears its setting; the null checks
            // make a second call do nothing.
            if (this.tweenParam1 != null)
            {
                HOTween.Kill(this.shineFX1.transform);
                this.tweenParam1 = null;
            }
            if (this.tweenParam2 != null)
            {
                HOTween.Kill(this.shineFX2.transform);
                this.tweenParam2 = null;
            }
            if (this.tweenParam3 != null)
            {
                HOTween.Kill(this.shineFX3.transform);
                this.tweenParam3 = null;
            }
            if (this.tweenParam4 != null)
            {
                HOTween.Kill(this.shineFX4.transform);
                this.tweenParam4 = null;
            }
            if (this.tweenParam5 != null)
            {
                HOTween.Kill(this.shineFX5.transform);
                this.tweenParam5 = null;
            }
        }

        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        public void PlayShining()
        {
            // Shows the shines and starts their tweens, each growing from zero to 1.2 in 0.5 s
            // before yoyo-ing. It relies on the settings built by init.
            this.shineFX1.gameObject.SetActive(true);
            this.shineFX2.gameObject.SetActive(true);
            this.shineFX3.gameObject.SetActive(true);
            this.shineFX4.gameObject.SetActive(true);
            this.shineFX5.gameObject.SetActive(true);

            HOTween.To(this.shineFX1.transform, 0.5f, this.tweenParam1);
            HOTween.To(this.shineFX2.transform, 0.5f, this.tweenParam2);
            HOTween.To(this.shineFX3.transform, 0.5f, this.tweenParam3);
            HOTween.To(this.shineFX4.transform, 0.5f, this.tweenParam4);
            HOTween.To(this.shineFX5.transform, 0.5f, this.tweenParam5);
        }
    }

    /// <summary>
    /// Wraps one bean, with a looping rock on its rotation and helpers to read and set its position
    /// during the climb.
    /// </summary>
    private class ObjBean
    {
        private GameObject GO;
        private PackedSprite PS;
        private TweenParms tweenScale;

        public ObjBean(GameObject assign_go)
        {
            GO = assign_go;
            PS = GO.GetComponent<PackedSprite>();
        }

        public void init()
        {
            // Shows the bean at unit scale and starts an endless yoyo from its current rotation to
            // one with z lowered by 0.2, one second each way.
            this.GO.SetActive(true);
            this.GO.transform.localScale = Vector3.one;

            Quaternion ori_Rotation = this.GO.transform.localRotation;
            this.tweenScale = new TweenParms();
            this.tweenScale.Prop("localRotation", new Quaternion(ori_Rotation.x, ori_Rotation.y, ori_Rotation.z - 0.2f, ori_Rotation.w));
            this.tweenScale.Ease(EaseType.EaseInOutSine);
            this.tweenScale.Loops(-1, LoopType.Yoyo);

            this.tweenStart();
        }

        public void end()
        {
            // Kills all tweens on the bean's transform and clears the setting.
            if (this.tweenScale != null)
            {
                HOTween.Kill(this.GO.transform);
                this.tweenScale = null;
            }
        }

        public float currentX
        {
            get
            {
                return this.GO.transform.localPosition.x;
            }
        }

        public float currentY
        {
            get
            {
                return this.GO.transform.localPosition.y;
            }
        }

        public void SetY(float y)
        {
            // Moves the bean to a new height, keeping x and z; the manager uses it to place beans
            // above the top.
            this.GO.transform.localPosition = new Vector3(this.GO.transform.localPosition.x, y, this.GO.transform.localPosition.z);
        }

        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        private void tweenStart()
        {
            if (this.tweenScale != null)
            {
                HOTween.To(this.GO.transform, 1, this.tweenScale);
            }
        }

        private void tweenStop()
        {
            if (this.tweenScale != null)
            {
                this.tweenScale.Pause();
            }
        }

        public void UpdateMove(float move_y)
        {
            Vector3 move = new Vector3(0, move_y, 0);
            this.GO.transform.localPosition += move;
        }
    }

    /// <summary>
    /// Scrolls the three beans (left, middle, right) with the tree and decides which ones come back
    /// above the top as the model's remaining bean count drops.
    /// </summary>
    private class ObjBeanManager
    {
        private GameObject GO;

        private ObjBean[] beans = new ObjBean[3];
        private Tweener[] bean_move = new Tweener[3];

        public ObjBeanManager(GameObject assign_go)
        {
            GO = assign_go;

            beans[0] = new ObjBean(GO.transform.Find("beanL").gameObject);
            beans[1] = new ObjBean(GO.transform.Find("beanM").gameObject);
            beans[2] = new ObjBean(GO.transform.Find("beanR").gameObject);
        }

        public void init()
        {
            // Starts each bean's rock, then hides all three; UpdateMoveBeans shows them when it
            // places them.
            this.GO.SetActive(true);
            this.beans[0].init();
            this.beans[1].init();
            this.beans[2].init();

            this.beans[0].visible = false;
            this.beans[1].visible = false;
            this.beans[2].visible = false;
        }

        public void end()
        {

        }

        public void Hide()
        {
            this.GO.SetActive(false);
        }

        public void Show()
        {
            this.GO.SetActive(true);
        }

        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        /// <summary>
        /// Places every hidden bean, and every bean below y -572, at a random height above the top,
        /// and shows the hidden ones. Random.Range with ints excludes its maximum, so the new y
        /// runs from 672 to 1171.
        /// </summary>
        public void CheckBeanY()
        {
            for (int i = 0; i < 3; ++i)
            {
                if (!this.beans[i].visible)
                {
                    this.beans[i].SetY(572 + UnityEngine.Random.Range(100, 600));
                    this.beans[i].visible = true;
                }
                else if (this.beans[i].currentY < -572f)
                {
                    this.beans[i].SetY(572 + UnityEngine.Random.Range(100, 600));
                }
            }
        }

        /// <summary>
        /// Moves all beans by move_y, then refills according to left_count. With 3 or more left,
        /// every bean is recycled as in CheckBeanY; with 0 or fewer, all are hidden. With 1 or 2
        /// left, beans are shown only up to the number the model still has.
        /// </summary>
        public void UpdateMoveBeans(float move_y, float jack_x, int left_count, bool finish = false)
        {
            if (left_count >= 3)
            {
                for (int i = 0; i < 3; ++i)
                {
                    this.beans[i].UpdateMove(move_y);
                    if (!this.beans[i].visible)
                    {
                        this.beans[i].SetY(572 + UnityEngine.Random.Range(100, 600));
                        this.beans[i].visible = true;
                    }
                    else if (this.beans[i].currentY < -572f)
                    {
                        this.beans[i].SetY(572 + UnityEngine.Random.Range(100, 600));
                    }
                }
            }
            else if (left_count > 0)
            {
                // Counts beans still on screen and hides any that fell below -572. Every hidden
                // bean joins the list of free slots in index order.
                int active = 0;
                List<int> inactive_idx_list = new List<int>();
                for (int i = 0; i < 3; ++i)
                {
                    this.beans[i].UpdateMove(move_y);
                    if (!this.beans[i].visible)
                    {
                        inactive_idx_list.Add(i);
                    }
                    else if (this.beans[i].currentY < -572f)
                    {
                        this.beans[i].visible = false;
                        inactive_idx_list.Add(i);
                    }
                    else
                    {
                        active++;
                    }
                }

                // inactive_need is how many more beans may appear; zero or less adds nothing this
                // step.
                int inactive_need = left_count - active;
                if (inactive_idx_list.Count < inactive_need)
                {
                    Debug.LogError("Error!!!");
                }
                else if (left_count == 1)
                {
                    // With one bean left and none on screen, the bean nearest the climber in x
                    // comes back above the top. For example, with the climber at -100 and beans at
                    // -200, 0 and 150, the distances are 100, 100 and 250; the strict < keeps the
                    // first, bean 0.
                    if (active == 0)
                    {
                        float min_dis = 999;
                        int move_idx = -1;
                        for (int i = 0; i < 3; ++i)
                        {
                            if (Mathf.Abs(jack_x - this.beans[i].currentX) < min_dis)
                            {
                                min_dis = Mathf.Abs(jack_x - this.beans[i].currentX);
                                move_idx = i;
                            }
                        }

                        if (move_idx != -1)
                        {
                            this.beans[move_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                            this.beans[move_idx].visible = true;
                        }
                    }
                }
                else if (left_count == 2)
                {
                    int select_idx = 0;
                    if (inactive_need == 1)
                    {
                        // One more bean is allowed, so a random free slot is placed above the top
                        // and shown. Every listed slot is hidden at this point, so the first
                        // branch is the one that runs.
                        int rand = UnityEngine.Random.Range(0, inactive_idx_list.Count);
                        select_idx = inactive_idx_list[rand];
                        if (!this.beans[select_idx].visible)
                        {
                            this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                            this.beans[select_idx].visible = true;
                        }
                        else if (this.beans[select_idx].currentY < -572f)
                        {
                            this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                        }
                    }
                    else if (inactive_need == 2)
                    {
                        // Two allowed means none is on screen, so the free list is 0, 1, 2 and
                        // beans 0 and 1 are both placed; the coin flip only changes which one gets
                        // its random height first.
                        int rand = UnityEngine.Random.Range(0, 2);
                        if (rand == 0)
                        {
                            select_idx = inactive_idx_list[0];
                            if (!this.beans[select_idx].visible)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                                this.beans[select_idx].visible = true;
                            }
                            else if (this.beans[select_idx].currentY < -572f)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                            }

                            select_idx = inactive_idx_list[1];
                            if (!this.beans[select_idx].visible)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                                this.beans[select_idx].visible = true;
                            }
                            else if (this.beans[select_idx].currentY < -572f)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                            }
                        }
                        else
                        {
                            select_idx = inactive_idx_list[1];
                            if (!this.beans[select_idx].visible)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                                this.beans[select_idx].visible = true;
                            }
                            else if (this.beans[select_idx].currentY < -572f)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                            }

                            select_idx = inactive_idx_list[0];
                            if (!this.beans[select_idx].visible)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                                this.beans[select_idx].visible = true;
                            }
                            else if (this.beans[select_idx].currentY < -572f)
                            {
                                this.beans[select_idx].SetY(572 + UnityEngine.Random.Range(100, 600));
                            }
                        }
                    }
                }
            }
            else
            {
                // Hidden beans keep their positions until they are placed again.
                for (int i = 0; i < 3; ++i)
                {
                    this.beans[i].visible = false;
                }
            }
        }
    }

    /// <summary>
    /// Wraps the result panel. init hides it and both result images, and playWin or playLose shows
    /// one of them with an elastic grow from zero to full size over 2 s.
    /// </summary>
    private class WinLoseInfo
    {
        private GameObject GO;

        private GameObject GO_Win;
        private GameObject GO_Lose;

        public WinLoseInfo(GameObject assing_go)
        {
            GO = assing_go;
            GO_Win = GO.transform.Find("win").gameObject;
            GO_Lose = GO.transform.Find("lose").gameObject;
        }

        public void init()
        {
            this.GO.transform.localPosition = new Vector3(0, 0, -2);
            this.GO.SetActive(false);

            this.GO_Win.transform.localPosition = Vector3.zero;
            this.GO_Win.SetActive(false);

            this.GO_Lose.transform.localPosition = Vector3.zero;
            this.GO_Lose.SetActive(false);
        }

        public void playWin()
        {
            this.GO.SetActive(true);
            this.GO_Win.SetActive(true);
            this.GO_Win.transform.localScale = Vector3.zero;

            TweenParms param = new TweenParms();
            param.Prop("localScale", new Vector3(1f, 1f, 1f));
            param.Ease(EaseType.EaseOutElastic);
            param.AutoKill(true);

            Tweener moveUp = HOTween.To(this.GO_Win.transform, 2f, param);
        }

        public void playLose()
        {
            this.GO.SetActive(true);
            this.GO_Lose.SetActive(true);
            this.GO_Lose.transform.localScale = Vector3.zero;

            TweenParms param = new TweenParms();
            param.Prop("localScale", new Vector3(1f, 1f, 1f));
            param.Ease(EaseType.EaseOutElastic);
            param.AutoKill(true);

            Tweener moveUp = HOTween.To(this.GO_Lose.transform, 2f, param);
        }

        public void playFinish()
        {

        }
    }
    /// <summary>
    /// Wraps one of the two choice buttons. init places it, hides it and builds an endless pulse to
    /// 1.1 size, which tweenStart plays at 1 s per way. After end clears that setting, init must
    /// run again before tweenStart.
    /// </summary>
    private class ButtonChic
    {
        private GameObject GO;
        private PackedSprite PS;
        private TweenParms tweenScale;

        public ButtonChic(GameObject assign_go)
        {
            GO = assign_go;
            PS = GO.GetComponent<PackedSprite>();
        }

        public void init()
        {
            this.GO.transform.localPosition = new Vector3(162, -212, 0);
            this.GO.SetActive(false);

            this.GO.transform.localScale = Vector3.one;
            this.tweenScale = new TweenParms();
            this.tweenScale.Prop("localScale", new Vector3(1.1f, 1.1f, 1f));
            this.tweenScale.Ease(EaseType.EaseInOutSine);
            this.tweenScale.Loops(-1, LoopType.Yoyo);
        }

        public void end()
        {
            if (this.tweenScale != null)
            {
                HOTween.Kill(this.GO.transform);
                this.tweenScale = null;
            }
        }

        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        public void tweenStart()
        {
            HOTween.To(this.GO.transform, 1, this.tweenScale);
        }

        public void tweenStop()
        {
            this.tweenScale.Pause();
        }
    }

    /// <summary>
    /// Same as ButtonChic, placed at x -181. Its tweenStart and tweenStop do nothing once end has
    /// cleared the setting.
    /// </summary>
    private class ButtonHarp
    {
        private GameObject GO;
        private PackedSprite PS;
        private TweenParms tweenScale;

        public ButtonHarp(GameObject assign_go)
        {
            GO = assign_go;
            PS = GO.GetComponent<PackedSprite>();
        }

        public void init()
        {
            this.GO.transform.localPosition = new Vector3(-181, -212, 0);
            this.GO.SetActive(false);

            this.GO.transform.localScale = Vector3.one;
            this.tweenScale = new TweenParms();
            this.tweenScale.Prop("localScale", new Vector3(1.1f, 1.1f, 1f));
            this.tweenScale.Ease(EaseType.EaseInOutSine);
            this.tweenScale.Loops(-1, LoopType.Yoyo);
        }

        public void end()
        {
            if (this.tweenScale != null)
            {
                HOTween.Kill(this.GO.transform);
                this.tweenScale = null;
            }
        }

        public bool visible
        {
            get
            {
                if (this.GO)
                {
                    return this.GO.activeSelf;
                }
                return false;
            }
            set
            {
                if (this.GO && this.GO.activeSelf != value)
                {
                    this.GO.SetActive(value);
                }
            }
        }

        public void tweenStart()
        {
            if (this.tweenScale != null)
            {
                HOTween.To(this.GO.transform, 1, this.tweenScale);
            }
        }

        public void tweenStop()
        {
            if (this.tweenScale != null)
            {
                this.tweenScale.Pause();
            }
        }
    }

    /// <summary>
    /// Counts how many times showScoreAni had no score to show; create and reset set the count to
    /// 0.
    /// </summary>
    private class ScoreBoxAni
    {
        public GameObject GO;

        private PackedSprite[] psBox = new PackedSprite[3];

        private int gameCon;

        public ScoreBoxAni()
        {

        }

        public void create(GameObject _go)
        {
            GO = _go;
            reset();
        }

        public void showBoxAni()
        {
            gameCon++;
        }

        public void reset()
        {
            gameCon = 0;
        }
    }

    /// <summary>
    /// Holds the score board object and its two anchor children: one for the jump-score pop-ups and
    /// one for the running total.
    /// </summary>
    private class ScoreBoard
    {
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private GameObject _anchorTotalScore;

        public ScoreBoard()
        {
        }

        public GameObject anchorJumpScore
        {
            get
            {
                return _anchorJumpScore;
            }
        }

        public GameObject anchorTotalScore
        {
            get
            {
                return _anchorTotalScore;
            }
        }

        public void Create(GameObject scoreboard)
        {
            _Gobj = scoreboard;
            _anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
            _anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;

            Reset();
        }

        public void Reset()
        {
        }
    }
}

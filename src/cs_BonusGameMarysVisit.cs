/*
 * Runs a bonus round as a step machine: the player taps one of five baskets for a first food
 * score, then presses Go to spin a ten-slot wheel, and each landing that is not the stop symbol
 * awards a food score. Up to four foods can be collected, and a stop landing ends the round as a
 * failure. Touches are routed by object name to button wrappers, whose posted events arrive in
 * OnHandleBonusGameEvent, and the wheel reports its results back the same way. Scores come from a
 * cs_BonusRewardMarysVisit object and pass through m_nGetScore into both that object and the
 * on-screen total. Create must run before Init, Play and Reset. Event-driven step changes go
 * through ChangeStep, while a self-restarting ProcStep coroutine polls the current step every
 * second to launch the success and failure sequences.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_BonusGameMarysVisit : cs_AbstractBonusGameBase , IBonusGameEventListener
{
    /// <summary>
    /// Event IDs start at 1, so no event uses 0. Baskets and the Go button post the first two,
    /// PerformFood posts ON_PERFORM_FINISH to the wheel, and the wheel posts the last two to the
    /// game.
    /// </summary>
    enum eMarysVisitEvent
    {
        ON_SELECT_BASKET = 1,
        ON_PRESS_GO,
        ON_PERFORM_FINISH,
        ON_GETFOOD_FINISH,
        ON_SPIN_STOP,
    }

    /// <summary>
    /// IsAllowChangeStep only permits the order INIT, START, SELECT_BASKET, PRESS_GO, then SUCCESS
    /// or FAILED, then GAMEOVER, and Reset's return to INIT.
    /// </summary>
    enum eMarysVisitStep
    {
        ST_INIT = 0,
        ST_START,                // game start
        ST_SELECT_BASKET,        // select a basket to play first
        ST_PRESS_GO,
        ST_SUCCESS,              // success
        ST_FAILED,               // failed
        ST_GAMEOVER,             // wait for timeout to automatically end the bonus game
    }

    /// <summary>
    /// playSound builds the effect name from this numeric value, so renumbering an entry changes
    /// which clip plays.
    /// </summary>
    enum soundType
    {
        PRESS_GO = 1,
        SPIN_STOP = 2,
        VISIT_CARRA = 3,
    }

    #region control object
    private ScoreBoard _objScoreBoard;

    GameObject music;
    BGForest _slrForest;
    CharMary _sprMary;
    CharCarrara _sprCarrara;
    /// <summary>
    /// Index i holds the basket whose child name and 1-based ID are i + 1.
    /// </summary>
    ButtonBasket[] _btnBasket;
    ButtonGo _btnGo;

    /// <summary>
    /// Keyed by game object name. RegisterButton fills it and TouchAction reads it, and registering
    /// a second button under the same name replaces the first.
    /// </summary>
    private Dictionary<string, IBonusGameEventButton> _Buttons;
    #endregion

    #region moving base
    private RouteManager _RouteMgr;
    /// <summary>
    /// Keeps a moving transform's Y on the polyline through the route's marker nodes while tweens
    /// drive its X; FixedUpdate calls AdjustPosY every physics step.
    /// </summary>
    private class RouteManager
    {
        private UnityEngine.Transform[] nodes;
        private UnityEngine.Transform control_target;
        /// <summary>
        /// Holds -1 when the target lies on no segment; otherwise holds index i of the segment from
        /// nodes[i] to nodes[i + 1].
        /// </summary>
        private int cur_node_index = -1;
        public RouteManager(UnityEngine.Transform trRoute, string sPrefix)
        {
            // GetComponentsInChildren also returns trRoute itself, so the route root becomes a
            // node if its own name starts with the prefix.
            UnityEngine.Transform[] aTransf = trRoute.GetComponentsInChildren<UnityEngine.Transform>();
            System.Collections.Generic.List<UnityEngine.Transform> aNode = new System.Collections.Generic.List<UnityEngine.Transform>();

            foreach (UnityEngine.Transform tr in aTransf)
            {
                if (tr.gameObject.name.StartsWith(sPrefix))
                {
                    aNode.Add(tr);
                }
            }

            // Nodes are ordered by name, not position, so marker names must sort in the same order
            // as their X values; under string comparison "node10" sorts before "node2".
            aNode.Sort(
                delegate(UnityEngine.Transform x, UnityEngine.Transform y)
                {
                    if (x.gameObject.name == null && y.gameObject.name == null) return 0;
                    else if (x.gameObject.name == null) return -1;
                    else if (y.gameObject.name == null) return 1;
                    else return (x.gameObject.name).CompareTo(y.gameObject.name );
                }
                );

            this.nodes = aNode.ToArray();
        }

        /// <summary>
        /// Finds the segment whose left node is at or before the object's X and whose right node is
        /// strictly after it, assuming nodes ascend in X. With nodes at x = -500, -200 and 100, an
        /// object at -300 gives 0, -200 gives 1, and 100, anything beyond it, or anything below
        /// -500 gives -1. A null object or fewer than two nodes also gives -1.
        /// </summary>
        public int CheckNodeIndexByX(UnityEngine.Transform trMovingObject)
        {
            if (trMovingObject != null && nodes.Length >= 2)
            {
                float px = trMovingObject.position.x;
                for (int i = 0; i < nodes.Length - 1; i++)
                {
                    if (px >= nodes[i].transform.position.x)
                    {
                        if (px < nodes[i + 1].transform.position.x)
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// A target outside every segment is dropped, so AdjustPosY then only logs. Call this again
        /// whenever the object is repositioned, as Reset does after Mary's Init moves her back to
        /// the start.
        /// </summary>
        public void SetControlTarget(UnityEngine.Transform trMovingObject)
        {
            cur_node_index = CheckNodeIndexByX(trMovingObject);
            if (cur_node_index >= 0)
            {
                this.control_target = trMovingObject;
            }
            else
            {
                this.control_target = null;
            }
        }

        /// <summary>
        /// Interpolates Y linearly along the current segment. For a segment from (0, 0) to (100,
        /// 50) and a target at x = 40, y becomes 50 * 0.4 = 20, with x and z kept. When x has
        /// passed the segment's right node, the index advances and the method recurses, so a large
        /// step can cross several segments in one call. The index never moves back, and an X left
        /// of the current segment only logs the A warning.
        /// </summary>
        public void AdjustPosY()
        {
            // After the index reaches the last node there is no segment to its right; with no
            // target or at the last node, the call logs the B warning instead of moving anything.
            if (this.control_target && cur_node_index < nodes.Length - 1)
            {
                float px = control_target.position.x;

                float pxFrom = nodes[cur_node_index].position.x;
                float pxTo = nodes[cur_node_index + 1].position.x;


                float pyFrom = nodes[cur_node_index].position.y;
                float pyTo = nodes[cur_node_index + 1].position.y;

     
                if (px >= pxFrom && px < pxTo)
                {
                    float TargetY = UnityEngine.Mathf.Lerp(pyFrom, pyTo, (px - pxFrom) / (pxTo - pxFrom));
                    control_target.position = new UnityEngine.Vector3(px, TargetY, control_target.position.z);
                }
                else if (px >= pxTo)
                {
                    cur_node_index++;
                    this.AdjustPosY();
                }
                else
                {
                    UnityEngine.Debug.LogWarning("AdjustPosY Out Of RangeA!!!");
                }
                
            }
            else
            {

                UnityEngine.Debug.LogWarning("AdjustPosY Out Of RangeB!!!");
            }
        }
    }
    #endregion // moving base

    /// <summary>
    /// Unity calls this. When no caller has already run Init, which runs Create, the game sets
    /// itself up with fixed level, play count, reward parameters and container count.
    /// </summary>
    private void Start()
    {
        if (!this._isCreate)
        {
            int[] rewardParams = new int[] { 3000, 1, 5000, 30 };
            this.Init(1, 4, rewardParams, 30);
        }
    }

    /// <summary>
    /// Two per-physics-step jobs: snapping Mary's move node onto the route, and advancing the
    /// wheel's spin state machine by the fixed time step. Nothing else drives either of them.
    /// </summary>
    private void FixedUpdate()
    {
        if (_RouteMgr != null)
        {
            _RouteMgr.AdjustPosY();
        }
        if (_objWheel != null)
        {
            _objWheel.OnFixedUpdate(UnityEngine.Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// parms carry the chosen basket's 0-based index and its score. Every other basket stops
    /// pulsing, dims, and shows a decoy score of uiScore times a random factor in [0.77, 1.23],
    /// truncated to uint; for a score of 1000, decoys land between 770 and 1230. Decoys are display
    /// only and are never added to any total.
    /// </summary>
    public void ShowOtherBasketScore(TweenEvent evData)
    {
        int iBasketIndex = (int)((object[])evData.parms)[0];
        uint uiScore = (uint)((object[])evData.parms)[1];

        for (int i = 0; i < _btnBasket.Length; i++)
        {
            if (i != iBasketIndex)
            {
                _btnBasket[i].TweenSizeStop();
                _btnBasket[i].TweenDark();

                float fRandomScore = (float)uiScore * UnityEngine.Random.Range((float)0.77, (float)1.23);
                
                _btnBasket[i].Score.SetVisible(true);
                _btnBasket[i].Score.SetValue((uint)fRandomScore);
            }
        }

    }

    /// <summary>
    /// Runs from OnSelectBasket's sequence with the basket and score as parms. It displays the
    /// passed score but credits m_nGetScore, which was set when the sequence was built, to the
    /// reward object and the running total, then zeroes it. No other award may use m_nGetScore
    /// between the selection and this callback.
    /// </summary>
    public void PlayBasketScore(TweenEvent evData)
    {
        cs_BonusGameMarysVisit.ButtonBasket basket = (cs_BonusGameMarysVisit.ButtonBasket)((object[])evData.parms)[0];
        uint uiScore = (uint)((object[])evData.parms)[1];
        
        basket.TweenSizeStop();
        basket.Score.SetVisible(true);
        basket.Score.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        basket.Score.SetValue(uiScore);
        basket.Score.PlayJump(2.5f);

        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

        _bonusRewardMarysVisit.AddPlayerGotScore(m_nGetScore);
        m_nTotalScore += m_nGetScore;
        _objScoreBoard.TotalScore.SetValue(m_nTotalScore);
        m_nGetScore = 0;
    }

    /// <summary>
    /// ID is 1-based as posted by ButtonBasket, and only the upper bound is checked. The sequence
    /// plays the basket performance at 0 s, shows its score at 1.5 s, shows the decoys at 2.0 s,
    /// and requests PRESS_GO at 4.0 s.
    /// </summary>
    public void OnSelectBasket(GameObject go, int ID)
    {
        int iBasketIndex = ID-1;

        if (iBasketIndex < _btnBasket.Length)
        {
            ButtonBasket basket = _btnBasket[iBasketIndex];
            
            Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
            mySequence.AppendCallback(new TweenDelegate.TweenCallback(basket.PlayPerform));
            mySequence.AppendInterval(1.5f);
            // The score is drawn while the sequence is being built, not when it is shown;
            // PlayBasketScore consumes it 1.5 s later.
            m_nGetScore = _bonusRewardMarysVisit.GetFoodScore();

            mySequence.AppendCallback(new TweenDelegate.TweenCallbackWParms(this.PlayBasketScore),
                basket, Convert.ToUInt32(m_nGetScore));
            mySequence.AppendInterval(0.5f);
            mySequence.AppendCallback(new TweenDelegate.TweenCallbackWParms(this.ShowOtherBasketScore), 
                                        iBasketIndex, Convert.ToUInt32(m_nGetScore) ); 
            mySequence.AppendInterval(2.0f);
            mySequence.AppendCallback(delegate(TweenEvent evData)
            {
                // This succeeds only because OnHandleBonusGameEvent sets m_bIsBasketSelected right
                // after OnSelectBasket returns, long before the 4 s mark.
                ChangeStep(eMarysVisitStep.ST_PRESS_GO);
            });

            mySequence.Play();
        }
    }

    /// <summary>
    /// Runs once per completed food landing. It draws the food score, shows it over Mary with a
    /// happy animation, and credits it. It then increments m_nGetFoodCount, which decides whether
    /// Go re-arms.
    /// </summary>
    public void OnGetFoodScore()
    {
        m_nGetScore = _bonusRewardMarysVisit.GetFoodScore();

        _sprMary.Score.SetVisible(true);
        _sprMary.Score.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        _sprMary.Score.SetValue(Convert.ToUInt32(m_nGetScore));
        _sprMary.Score.PlayJump(0.8f);
        _sprMary.PlayHappy(3);

        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

        _bonusRewardMarysVisit.AddPlayerGotScore(m_nGetScore);
        m_nTotalScore += m_nGetScore;
        _objScoreBoard.TotalScore.SetValue(m_nTotalScore);

        m_nGetScore = 0;

        m_nGetFoodCount++;
    }

    /// <summary>
    /// Final award of the success sequence: draws the win score rather than a food score, shows it
    /// over Carrara, and credits it the same way as food scores.
    /// </summary>
    public void PlayMeetCarraraScore()
    {
        this.playSound(soundType.VISIT_CARRA);

        m_nGetScore = _bonusRewardMarysVisit.GetWinScore();

        _sprCarrara.Score.SetVisible(true);
        _sprCarrara.Score.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        _sprCarrara.Score.SetValue(Convert.ToUInt32(m_nGetScore));
        _sprCarrara.Score.PlayJump(1.0f);

        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

        _bonusRewardMarysVisit.AddPlayerGotScore(m_nGetScore);
        m_nTotalScore += m_nGetScore;
        _objScoreBoard.TotalScore.SetValue(m_nTotalScore);

        m_nGetScore = 0;
    }

    /// <summary>
    /// Handles events from the baskets, the Go button and the wheel. The flags make basket
    /// selection and Go one-shot: each is cleared before acting and set again only by OnEnterStep
    /// or the food-finish branch.
    /// </summary>
    public void OnHandleBonusGameEvent(GameObject go, BonusGameEvent ev)
    {
        switch ((eMarysVisitEvent)ev.EventID)
        {
            case eMarysVisitEvent.ON_SELECT_BASKET:
                if (m_bIsAllowSelectBasket)
                {
                    m_bIsAllowSelectBasket = false;

                    // Param[0] is the basket's 1-based ID.
                    this.OnSelectBasket(go, (int)ev.Param[0]);
                    
                    m_bIsBasketSelected = true;
                }
                break;
            case eMarysVisitEvent.ON_PRESS_GO:
                if (m_bIsAllowPressGo)
                {
                    m_bIsAllowPressGo = false;
                    
                    this.playSound(soundType.PRESS_GO);

                    int nIconID = 0;
                    // The reward object picks the landing slot through nIconID and says whether it
                    // is the stop symbol. The outcome is settled here, before the wheel moves; the
                    // wheel only animates toward it.
                    bool bIsStopSymbol = _bonusRewardMarysVisit.GetFood(out nIconID);
                    _objWheel.Spin(nIconID, bIsStopSymbol);

                    _txtHitWord1.SetVisible(false);
                }
                break;
            // Arrives from the wheel once the food performance ends. After the first to third
            // food, Go re-arms; the fourth food decides success or failure from IsVisitSuccess.
            case eMarysVisitEvent.ON_GETFOOD_FINISH:
                this.OnGetFoodScore();
                if (m_nGetFoodCount < 4)
                {
                    m_bIsAllowPressGo = true;
                    // Re-enabling the button restarts its pulse and lets ButtonGo post ON_PRESS_GO
                    // again.
                    _btnGo.SetButtonEnable(true);
                }
                else
                {
                    if (_bonusRewardMarysVisit.IsVisitSuccess)
                    {
                        ChangeStep(eMarysVisitStep.ST_SUCCESS);
                    }
                    else
                    {
                        ChangeStep(eMarysVisitStep.ST_FAILED);
                    }
                }
                break;
            // A stop landing, or a slot index outside the food array, ends the round;
            // IsAllowChangeStep still requires IsGetFoodFinish for the move to FAILED.
            case eMarysVisitEvent.ON_SPIN_STOP:
                this.playSound(soundType.SPIN_STOP);
                ChangeStep(eMarysVisitStep.ST_FAILED);
                break;
            // ON_PERFORM_FINISH is consumed inside the wheel, so it would also end up here only by
            // mistake.
            default:
                UnityEngine.Debug.LogWarning("Non Implement Event ID" + ev.EventID);
                break;
        }
    }
    /// <summary>
    /// Only a release ("Up") acts. The touched object's name is the key, so button objects must be
    /// named "basket1" to "basket5" and "gobtn" to match what Create registers; other names are
    /// ignored.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        string strObjName = Param._gameObject.name;
        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                break;
            case "Up":
                IBonusGameEventButton button;
                if (_Buttons.TryGetValue(strObjName, out button))
                {
                    button.OnPress();
                }
                break;
        }
    }
    public void RegisterButton(string name, IBonusGameEventButton button)
    {
        _Buttons[name] = button;
    }

    #region fish basic function
    /// <summary>
    /// Background scroller parked at x = 667. ScrollToEnd hands Scroll the span from 667 to -453
    /// together with the caller's callback; the success sequence passes Mary's PlayMoveFinal.
    /// </summary>
    private class BGForest : BonusGameScroller
    {
        public BGForest(UnityEngine.GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {

        }
        public override void Init(params object[] param)
        {
            this._tr.localPosition = new UnityEngine.Vector3(667, 0, 0);
        }
        public void ScrollToEnd(TweenDelegate.TweenCallback MoveFinishCallback = null)
        {
            UnityEngine.Vector3 v3Start = new UnityEngine.Vector3(667, 0, 0);
            UnityEngine.Vector3 v3End = new UnityEngine.Vector3(-453, 0, 0);
            this.Scroll(v3Start, v3End, 3, 1, MoveFinishCallback);
        }
    }

    /// <summary>
    /// Mary uses two transforms: the sprite's own transform for per-animation offsets, and
    /// _MoveNode, the parent object passed as param[0], which carries her travel and is the route
    /// target.
    /// </summary>
    private class CharMary : BonusGameSprite
    {
        private BonusGameNumeric _Score;
        public BonusGameNumeric Score { get { return _Score; } }

        private BonusGameObject _MoveNode;
        public BonusGameObject MoveNode { get { return _MoveNode; } }

        public CharMary(UnityEngine.GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {
            _MoveNode = new BonusGameObject((GameObject)param[0]);
        }


        /// <summary>
        /// Must run before Init, which writes to _Score.
        /// </summary>
        public void CreateScore(UnityEngine.GameObject template)
        {
            GameObject go = new GameObject("score");
            go.transform.parent = this._tr;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            _Score = new BonusGameNumeric(go, template, 0);
            _Score.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        }

        public override void Init(params object[] param)
        {
            // This is the route start. Reset re-registers the route target after this line so
            // RouteManager finds a segment for x = -438.
            _MoveNode.TR.localPosition = new UnityEngine.Vector3(-438, -314, 0);
            this._tr.localPosition = new UnityEngine.Vector3(0f, 90f, 0f);
            this.Visible = true;

            _Score.PosZ = -1f;
            _Score.SetValue(0);
            _Score.SetVisible(false);

            this.PlayNormal();
        }

        /// <summary>
        /// Registers BackToNormal as the completion delegate, so the happy animation falls back to
        /// the normal idle.
        /// </summary>
        public void PlayHappy(int loop = 1)
        {
            _tr.localPosition = new UnityEngine.Vector3(11f, 92f, 0f);
            this.PlayPSAni("happy", loop, new SpriteBase.AnimCompleteDelegate(this.BackToNormal));
        }

        public void PlaySad(int loop = 1)
        {
            GO.transform.localPosition = new UnityEngine.Vector3(12f, 89f, 0f);
            this.PlayPSAni("sad", loop);
        }

        public void PlayNormal()
        {
            GO.transform.localPosition = new UnityEngine.Vector3(0f, 90f, 0f);
            this.PlayPSAni("normal", -1);
        }


        public void PlayRun(int loop = 1)
        {
            GO.transform.localPosition = new UnityEngine.Vector3(0f, 100f, 0f);
            this.PlayPSAni("run", loop);
        }

        public void BackToNormal(SpriteBase sb)
        {
            PlayNormal();
        }

        public void BackToNormal()
        {
            PlayNormal();
        }

        public void PlayMoveFinal()
        {
            // Slides the move node from its current X to 0 over 2 s at constant speed while the
            // run animation plays, then returns to idle; meanwhile FixedUpdate's route adjustment
            // sets her Y.
            HOTween.To(this._MoveNode, 2f, new TweenParms().Prop("PosX", 0).Ease(EaseType.Linear)
            .OnComplete(this.BackToNormal)
            );
            PlayRun(-1);
        }
    }

    /// <summary>
    /// Carrara is shown only during the success sequence, which sets Visible and calls MoveForward.
    /// </summary>
    private class CharCarrara : BonusGameSprite
    {
        private BonusGameNumeric _Score;
        public BonusGameNumeric Score { get { return _Score; } }

        public CharCarrara(UnityEngine.GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {

        }

        /// <summary>
        /// Must run before Init, which positions and hides the score.
        /// </summary>
        public void CreateScore(UnityEngine.GameObject template)
        {
            GameObject go = new GameObject("score");
            go.transform.parent = this._tr;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            _Score = new BonusGameNumeric(go, template, 0);
            _Score.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
            _Score.SetValue(0);
        }

        public override void Init(params object[] param)
        {
            // Start point, to the right of the spot MoveForward walks to.
            GO.transform.localPosition = new UnityEngine.Vector3(696f, -157f, 0f);
            this.PlayNormal(1);

            _Score.PosX = -75;
            _Score.PosY = 0;
            _Score.PosZ = -21f;
            _Score.SetValue(0);
            _Score.SetVisible(false);
        }
        public void PlayNormal(int loop = 1)
        {
            this.PlayPSAni("normal", loop);
        }

        public void PlayHappy()
        {
            this.PlayPSAni("happy", -1);
        }


        public void PlayRun(int loop = 1)
        {
            this.PlayPSAni("run", loop);
        }

        public void MoveForward()
        {
            // Walks over 2 s to a fixed point while running, then switches to the happy animation
            // on completion.
            HOTween.To(GO.transform, 2f, new TweenParms().Prop("localPosition", new Vector3(589f, -166f, 0f)).Ease(EaseType.Linear)
            .OnComplete(this.PlayHappy)
            );
            PlayRun(-1);
        }
    }

    /// <summary>
    /// Ten slots 36 degrees apart. _Foods holds slots 0 to 4 on the tops of the stop, candy, donut,
    /// coffee and bread axes and slots 5 to 9 on their bottoms, so slot % 5 gives the axis (0 stop,
    /// 1 candy, 2 donut, 3 coffee, 4 bread). The landing slot comes from outside through Spin,
    /// OnFixedUpdate and a tween animate it, and results go out as events.
    /// </summary>
    private class ObjWheel : BonusGameObject
    {
        #region struct.
        private class ObjectFood : BonusGameSprite
        {
            public ObjectFood(UnityEngine.GameObject assign_go, params object[] param)
                :base(assign_go, param)
            {
            }

            public override void Init(params object[] param)
            {
                this.Visible = true;
            }
        }

        /// <summary>
        /// Pop-up copy of the landed food; its finish event goes to its listener, the wheel.
        /// </summary>
        private class PerformFood : BonusGameSprite
        {
            public PerformFood(UnityEngine.GameObject assign_go, params object[] param)
                : base(assign_go, param)
            {
                _ani = assign_go.GetComponent<UnityEngine.Animation>();
            }

            public override void Init(params object[] param)
            {
                _tr.localScale = Vector3.one;
                this.Visible = false;
            }
            public override void End(params object[] param)
            {
            }

            private UnityEngine.Animation _ani;
            public void SetIcon(int iconID)
            {
                PS.SetFrame(0, (int)iconID);
            }

            /// <summary>
            /// icon_type is slot % 5 and the frame is icon_type - 1, so type 2 (donut) shows frame
            /// 1. The pop-up starts at (0, 150, -5) in front of the wheel.
            /// </summary>
            public void PerformGet(int icon_type)
            {

                this._tr.localScale = Vector3.one;
                this._tr.localPosition = new Vector3(0, 150, -5);
                this.Visible = true;

                this.PS.SetFrame(0, icon_type - 1);

                this.TweenScale();
            }

            /// <summary>
            /// Grows from 0.1 to 1 with elastic easing, X over 0.8 s and Y over 1 s. The longer Y
            /// tween's completion triggers PlayAnimation.
            /// </summary>
            public void TweenScale()
            {
                this.ScaleX = 0.1f;
                this.ScaleY = 0.1f;

                Holoville.HOTween.HOTween.To(this, 0.8f,
                        new TweenParms()
                        .Prop("ScaleX", 1f)
                        .Ease(EaseType.EaseOutElastic));

                Holoville.HOTween.HOTween.To(this, 1f,
                        new TweenParms()
                        .Prop("ScaleY", 1f)
                        .Ease(EaseType.EaseOutElastic)
                        .OnComplete(this.PlayAnimation));
            }
            /// <summary>
            /// Plays the Animation component and posts the finish event 1 s later, about 2 s after
            /// the landing.
            /// </summary>
            public void PlayAnimation()
            {
                this._ani.Play();

                Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
                mySequence.AppendInterval(1);
                mySequence.AppendCallback(this.OnPerformFinish);
                mySequence.Play();
            }
            public void OnPerformFinish()
            {
                this.PostEvent((int)eMarysVisitEvent.ON_PERFORM_FINISH);
            }
        }
        #endregion // struct.

        private BonusGameObject _RotateWheel;
        private BonusGameObject _AxisStop;
        private BonusGameObject _AxisCandy;
        private BonusGameObject _AxisDonut;
        private BonusGameObject _AxisCoffee;
        private BonusGameObject _AxisBread;
        private BonusGameObject _AxisCandyStop;
        private BonusGameObject _AxisDonutStop;
        private BonusGameObject _AxisCoffeeStop;
        private BonusGameObject _AxisBreadStop;
        private BonusGameObject _AxisStopGray;
        private BonusGameObject _AxisCandyGray;
        private BonusGameObject _AxisDonutGray;
        private BonusGameObject _AxisCoffeeGray;
        private BonusGameObject _AxisBreadGray;

        private ObjectFood[] _Foods;
        private BonusGameSprite[] _Stops;

        /// <summary>
        /// Axis type 0 to 4 of the last landing, set in OnSpinFinish and read by SwitchAxis.
        /// </summary>
        private int m_nPerformIconType;
        private PerformFood _PerformFood;

        #region light bling
        private BonusGameObject _Light;
        private BonusGameSprite _LightBlue;
        private BonusGameSprite _LightYellow;
        private Tweener twLightBlink;
        private Sequence seqLightBlink;
        #endregion //light bling

        #region spin state
        private bool m_bIsSpinning;
        private bool m_bIsStopSymbol;
        private int m_nSpinState;
        private int m_nSpinStopIndex = -1;
        /// <summary>
        /// Acceleration in degrees per second squared, and also the top speed of -1080 degrees per
        /// second (three turns a second). The negative value makes AngleZ decrease while spinning.
        /// </summary>
        private float m_fSpinAccelerate = -1080;
        private float m_fSpinSpeed;
        private float m_fSpinElapsedTime;
        #endregion // spin state

        public ObjWheel(UnityEngine.GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {
            _RotateWheel = new BonusGameObject(GetChild("rotate_wheel"));
            #region Init light bling
            _Light = new BonusGameObject(GetChild("frame_base/light"));
            _LightBlue = new BonusGameSprite(GetChild("frame_base/light/blight"));
            _LightYellow = new BonusGameSprite(GetChild("frame_base/light/ylight"));
            // One cycle shows yellow for 0.25 s and then blue for 0.25 s; StartBlink loops it.
            seqLightBlink = new Sequence();
            seqLightBlink.AppendCallback(this.LightYellow);
            seqLightBlink.AppendInterval(0.25f);
            seqLightBlink.AppendCallback(this.LightBlue);
            seqLightBlink.AppendInterval(0.25f);
            #endregion //Init light bling
            _AxisStop = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base/axis_stop"));
            _AxisCandy = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base/axis_candy"));
            _AxisDonut = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base/axis_donut"));
            _AxisCoffee = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base/axis_coffee"));
            _AxisBread = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base/axis_bread"));
            _AxisCandyStop = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_stop/axis_candy"));
            _AxisDonutStop = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_stop/axis_donut"));
            _AxisCoffeeStop = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_stop/axis_coffee"));
            _AxisBreadStop = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_stop/axis_bread"));
            _AxisStopGray = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_gray/axis_stop"));
            _AxisCandyGray = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_gray/axis_candy"));
            _AxisDonutGray = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_gray/axis_donut"));
            _AxisCoffeeGray = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_gray/axis_coffee"));
            _AxisBreadGray = new BonusGameObject(_RotateWheel.GetChild("inner_wheel/axis_base_gray/axis_bread"));

            _PerformFood = new PerformFood(GetChild("perform_sweet"));
            _PerformFood.SetListener(this);

            this._Foods = new ObjectFood[10];

            this._Foods[0] = new ObjectFood(_AxisStop.GetChild("top"));
            this._Foods[1] = new ObjectFood(_AxisCandy.GetChild("top"));
            this._Foods[2] = new ObjectFood(_AxisDonut.GetChild("top"));
            this._Foods[3] = new ObjectFood(_AxisCoffee.GetChild("top"));
            this._Foods[4] = new ObjectFood(_AxisBread.GetChild("top"));

            this._Foods[5] = new ObjectFood(_AxisStop.GetChild("bottom"));
            this._Foods[6] = new ObjectFood(_AxisCandy.GetChild("bottom"));
            this._Foods[7] = new ObjectFood(_AxisDonut.GetChild("bottom"));
            this._Foods[8] = new ObjectFood(_AxisCoffee.GetChild("bottom"));
            this._Foods[9] = new ObjectFood(_AxisBread.GetChild("bottom"));

            this._Stops = new BonusGameSprite[10];

            this._Stops[0] = new BonusGameSprite(_AxisStop.GetChild("top"));
            this._Stops[1] = new BonusGameSprite(_AxisCandyStop.GetChild("top"));
            this._Stops[2] = new BonusGameSprite(_AxisDonutStop.GetChild("top"));
            this._Stops[3] = new BonusGameSprite(_AxisCoffeeStop.GetChild("top"));
            this._Stops[4] = new BonusGameSprite(_AxisBreadStop.GetChild("top"));

            this._Stops[5] = new BonusGameSprite(_AxisStop.GetChild("bottom"));
            this._Stops[6] = new BonusGameSprite(_AxisCandyStop.GetChild("bottom"));
            this._Stops[7] = new BonusGameSprite(_AxisDonutStop.GetChild("bottom"));
            this._Stops[8] = new BonusGameSprite(_AxisCoffeeStop.GetChild("bottom"));
            this._Stops[9] = new BonusGameSprite(_AxisBreadStop.GetChild("bottom"));
        }
        
        /// <summary>
        /// Hides the wheel and the pop-up, shows the normal axes and every food, hides the gray and
        /// stop variants, and turns the lights off; both Create and Reset use it.
        /// </summary>
        public override void Init(params object[] param)
        {
            this.Visible = false;
            this._PerformFood.Init();

            this._AxisCandyGray.SetVisible(false);
            this._AxisDonutGray.SetVisible(false);
            this._AxisCoffeeGray.SetVisible(false);
            this._AxisBreadGray.SetVisible(false);

            this._AxisCandyStop.SetVisible(false);
            this._AxisDonutStop.SetVisible(false);
            this._AxisCoffeeStop.SetVisible(false);
            this._AxisBreadStop.SetVisible(false);

            this._AxisCandy.SetVisible(true);
            this._AxisDonut.SetVisible(true);
            this._AxisCoffee.SetVisible(true);
            this._AxisBread.SetVisible(true);

            for (int i = 0; i < 10; i++)
            {
                _Foods[i].Init();
            }
            LightOff();
        }
        
        public override void End(params object[] param)
        {
        }

        /// <summary>
        /// Only arms the spin; OnFixedUpdate produces the motion. stop_at is a slot from 0 to 9,
        /// and is_stop says whether it holds the stop symbol.
        /// </summary>
        public void Spin(int stop_at, bool is_stop)
        {
            this.m_nSpinStopIndex = stop_at;
            m_bIsStopSymbol = is_stop;
            this.m_bIsSpinning = true;
            this.m_nSpinState = 0;
            this.m_fSpinSpeed = 0;
            this.m_fSpinElapsedTime = 0;
        }

        /// <summary>
        /// C# % keeps the sign, so an angle of -1250 becomes -170. The target is 36 * index - 360,
        /// so slot 3 lands at -252 and slot 0 at -360. A 0.5 s elastic tween settles there and
        /// passes the slot and flag to OnSpinFinish.
        /// </summary>
        public void SpinEnding()
        {
            #region fix angleZ to (0~360f)
            float angleZ = this._RotateWheel.AngleZ;
            this._RotateWheel.AngleZ = angleZ % 360f;
            angleZ = this._RotateWheel.AngleZ;
            #endregion

            float ToAngleZ = (36 * m_nSpinStopIndex) - 360;

            Tweener twSBSpin = Holoville.HOTween.HOTween.To(this._RotateWheel, 0.5f,
                                            new TweenParms()
                                            .Prop("AngleZ", ToAngleZ)
                                            .Ease(EaseType.EaseOutElastic)
                                            .OnComplete(this.OnSpinFinish, m_nSpinStopIndex, m_bIsStopSymbol));
            twSBSpin.Play();
        }

        /// <summary>
        /// parms carry the slot index and the stop flag. Otherwise the landed food is hidden, the
        /// pop-up performs it, and the lights blink; on a stop, or a slot of 10 or more, the wheel
        /// posts ON_SPIN_STOP to the game.
        /// </summary>
        private void OnSpinFinish(TweenEvent ev) 
        {
            m_bIsSpinning = false;
            int index = (int)((object[])ev.parms)[0];
            bool bIsAll = (bool)((object[])ev.parms)[1];
            
            if (!bIsAll && index < _Foods.Length)
            {
                m_nPerformIconType = index % 5;

                this._Foods[index].SetVisible(false);
                this._PerformFood.PerformGet(m_nPerformIconType);

                StartBlink();
            }
            else
            {
                PostEvent((int)eMarysVisitEvent.ON_SPIN_STOP);
            }
        }

        /// <summary>
        /// When the pop-up finishes, the wheel hides it, stops blinking, swaps the collected axis,
        /// and forwards ON_GETFOOD_FINISH to the game.
        /// </summary>
        public override void OnHandleBonusGameEvent(GameObject sender, BonusGameEvent ev)
        {
            eMarysVisitEvent evID = (eMarysVisitEvent)ev.EventID;
            switch (evID)
            {
            	case eMarysVisitEvent.ON_PERFORM_FINISH:
                    _PerformFood.SetVisible(false);
                    StopBlink();
                    SwitchAxis();
                    PostEvent((int)eMarysVisitEvent.ON_GETFOOD_FINISH);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces the collected type's axis with its stop and gray variants. Type 0, the stop
        /// axis, has no case and changes nothing.
        /// </summary>
        private void SwitchAxis()
        {
            switch (m_nPerformIconType)
            {
                case 1 :
                    _AxisCandy.SetVisible(false);
                    _AxisCandyStop.SetVisible(true);
                    _AxisCandyGray.SetVisible(true);
                    break;
                case 2:
                    _AxisDonut.SetVisible(false);
                    _AxisDonutStop.SetVisible(true);
                    _AxisDonutGray.SetVisible(true);
                    break;
                case 3:
                    _AxisCoffee.SetVisible(false);
                    _AxisCoffeeStop.SetVisible(true);
                    _AxisCoffeeGray.SetVisible(true);
                    break;
                case 4:
                    _AxisBread.SetVisible(false);
                    _AxisBreadStop.SetVisible(true);
                    _AxisBreadGray.SetVisible(true);
                    break;
                default:
                    break;
            }
        }

        #region Tween light bling.
        /// <summary>
        /// Loops set to -1 repeat the blink until StopBlink pauses it.
        /// </summary>
        private void StartBlink()
        {
            LightOn();
            seqLightBlink.loops = -1;
            seqLightBlink.loopType = LoopType.Restart;
            seqLightBlink.Play();
        }

        private void StopBlink()
        {
            seqLightBlink.Pause();
            LightOff();
        }
        
        private void LightBlue() 
        {
            _LightBlue.PS.SetColor(new UnityEngine.Color(1f, 1f, 1f, 1f));
            _LightYellow.PS.SetColor(new UnityEngine.Color(1f, 1f, 1f, 0f));
        }

        private void LightYellow() 
        {
            _LightBlue.PS.SetColor(new UnityEngine.Color(1f, 1f, 1f, 0f));
            _LightYellow.PS.SetColor(new UnityEngine.Color(1f, 1f, 1f, 1f));
        }

        private void LightOn()
        {
            _Light.SetVisible(true);
        }

        private void LightOff()
        {
            _Light.SetVisible(false);
        }
        #endregion //Tween light bling.

        /// <summary>
        /// In state 0 the speed starts at 0 and grows by -1080 per second, reaching about -540 at
        /// 0.5 s, when it is forced to -1080 and state 1 begins. State 1 turns at -1080 degrees per
        /// second for 2 s, about six turns, then hands over to SpinEnding. State 2 waits for that
        /// tween, and OnSpinFinish clears m_bIsSpinning.
        /// </summary>
        public override void OnFixedUpdate(float deltaTime)
        {
            if (this.m_bIsSpinning)
            {
                switch (m_nSpinState)
                {
                    case 0://speed up
                        _RotateWheel.AngleZ += (m_fSpinSpeed * deltaTime);
                        m_fSpinSpeed += (deltaTime * m_fSpinAccelerate);

                        if (m_fSpinSpeed < m_fSpinAccelerate)
                        {
                            m_fSpinSpeed = m_fSpinAccelerate;
                        }

                        m_fSpinElapsedTime += deltaTime;

                        if (m_fSpinElapsedTime > 0.5f)
                        {
                            m_fSpinSpeed = m_fSpinAccelerate;
                            m_fSpinElapsedTime = 0;
                            m_nSpinState ++;
                        }
                        break;
                    case 1://full speed
                        _RotateWheel.AngleZ += (m_fSpinSpeed * deltaTime);
                        m_fSpinElapsedTime += deltaTime;

                        if (m_fSpinElapsedTime > 2)
                        {
                            m_nSpinState++;
                            this.SpinEnding();
                        }
                        break;
                    case 2:
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Holds the running-total display at its anchor; hidden until OnEnterStep shows it for
    /// SELECT_BASKET.
    /// </summary>
    private class ScoreBoard : BonusGameObject
    {
        #region constructor and override function
        private UnityEngine.GameObject _Gobj;
        public ScoreBoard(UnityEngine.GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {
            _anchorJumpScore = GetChild("AnchorJumpScore");
            _anchorTotalScore = GetChild("AnchorTotalScore");
            this.Visible = false;
        }

        public override void Init(params object[] param)
        {
            _TotalScore.SetValue(0);
        }
        #endregion

        #region object
        private BonusGameNumeric _TotalScore;
        public BonusGameNumeric TotalScore { get { return _TotalScore; } }

        private UnityEngine.GameObject _anchorJumpScore;
        public UnityEngine.GameObject anchorJumpScore { get { return _anchorJumpScore; } }

        private UnityEngine.GameObject _anchorTotalScore;
        public UnityEngine.GameObject anchorTotalScore { get { return _anchorTotalScore; } }

        /// <summary>
        /// Must run before Init, which sets the value to 0.
        /// </summary>
        public void CreateTotalScore(UnityEngine.GameObject template)
        {
            _TotalScore = new BonusGameNumeric(_anchorTotalScore, template, 0);
            _TotalScore.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        }
        #endregion // object
    }

    /// <summary>
    /// Selectable basket that pulses while idle, posts its ID on press, and shows its own or a
    /// decoy score.
    /// </summary>
    private class ButtonBasket : BonusGameButton
    {
        private int _ID;
        private BonusGameNumeric _Score;
        public BonusGameNumeric Score { get { return _Score; } }

        private BonusGameSprite _Effect;
        public BonusGameSprite Effect { get { return _Effect; } }

        #region constructor override.
        public ButtonBasket(UnityEngine.GameObject assign_go, params object[] param) 
            : base(assign_go, param)
        {
            // param[0] is the 1-based ID that OnPress posts.
            this._ID = Convert.ToInt32(param[0]);
            _Effect = new BonusGameSprite(this._tr.Find("effect").gameObject);

            InitTweener();
        }

        /// <summary>
        /// Restores full brightness and size, hides the score and effect, and restarts the pulse;
        /// CreateScore must have run first.
        /// </summary>
        public override void Init(params object[] param)
        {
            this._tr.localScale = UnityEngine.Vector3.one;
            this._ps.Color = new UnityEngine.Color(1f, 1f, 1f, 1f);

            _Effect.SetVisible(false);
            _Effect.PS.Color = new UnityEngine.Color(1f, 1f, 1f, 1f);

            _Score.SetValue(0);
            _Score.SetTextColor(BonusGameNumeric.SCORE_COLOR.PURPLE);
            _Score.SetVisible(false);
            _Score.Pos2D = UnityEngine.Vector2.zero;
            _Score.PosZ = -2;
            this.TweenSizeStart();
        }
        public override void End(params object[] param)
        {
            this.TweenSizeStop();
        }
        #endregion //constructor override.

        public override void OnPress()
        {
            this.PostEvent((int)eMarysVisitEvent.ON_SELECT_BASKET, this._ID);
        }

        public void CreateScore(UnityEngine.GameObject template)
        {
            GameObject go = new GameObject("score");
            go.transform.parent = this._tr;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            _Score = new BonusGameNumeric(go, template, 0);
        }

        /// <summary>
        /// Dims the sprite to 50% grey over 0.5 s.
        /// </summary>
        public void TweenDark()
        {
            Tweener twDark = Holoville.HOTween.HOTween.To(this._ps, 0.5f, 
                new TweenParms()
                .Prop("Color", new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f)));
        }

        #region tween set.
        /// <summary>
        /// Every TweenSizeStart reuses these parms: scale 1 to 1.1 on X and Y over 1 s, back and
        /// forth without end.
        /// </summary>
        private TweenParms tweenSize;
        private void InitTweener()
        {
            tweenSize = new TweenParms();
            tweenSize.Prop("localScale", new UnityEngine.Vector3(1.1f, 1.1f, 1f));
            tweenSize.Ease(EaseType.EaseInOutSine);
            tweenSize.Loops(-1, LoopType.Yoyo);
        }

        private void TweenSizeStart()
        {
            if (tweenSize != null)
            {
                this.GO.transform.localScale = UnityEngine.Vector3.one;
                Holoville.HOTween.HOTween.To(this.GO.transform, 1f, tweenSize);
            }
        }

        /// <summary>
        /// Kill removes every HOTween tween on this transform, including TweenScaleXY's, and the
        /// scale is then reset to 1.
        /// </summary>
        public void TweenSizeStop()
        {
            if (tweenSize != null)
            {
                Holoville.HOTween.HOTween.Kill(this.GO.transform);
            }
            this._tr.localScale = UnityEngine.Vector3.one;
        }

        private void TweenScaleXY()
        {
            TweenSizeStop();
            this.GO.transform.localScale = UnityEngine.Vector3.one;
            Holoville.HOTween.HOTween.To(this.GO.transform, 0.5f,
                new TweenParms()
                .Prop("localScale", new UnityEngine.Vector3(1.2f, 1.2f, 1.2f))
                .Ease(EaseType.EaseOutElastic));
        }

        private void TweenDisappear()
        {
            Holoville.HOTween.HOTween.To(this.PS, 0.5f,
                new TweenParms()
                .Prop("Color", new UnityEngine.Color(1f, 1f, 1f, 0f))
                .Ease(EaseType.Linear));
        }

        private void PlayEffect()
        {
            this._Effect.Visible = true;
            this._Effect.PS.SetAnimCompleteDelegate(this.PlayEffectFinish);
            this._Effect.PS.PlayAnim(0);
        }

        private void PlayEffectFinish(SpriteBase sb)
        {
            this._Effect.Visible = false;
        }

        /// <summary>
        /// Pops to 1.2 at 0 s, fades to transparent from 0.5 s, and starts the effect animation at
        /// 1.0 s, which hides itself when it completes.
        /// </summary>
        public void PlayPerform()
        {
            Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
            mySequence.AppendCallback(this.TweenScaleXY);
            mySequence.AppendInterval(0.5f);
            mySequence.AppendCallback(this.TweenDisappear);
            mySequence.AppendInterval(0.5f);
            mySequence.AppendCallback(this.PlayEffect);
            mySequence.Play();
        }
        #endregion
    }

    /// <summary>
    /// Go button whose enabled state switches its pulse on and off through V_SetButtonEnable.
    /// </summary>
    private class ButtonGo : BonusGameButton
    {
        public ButtonGo(UnityEngine.GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {
            InitTweener();
        }

        public override void Init(params object[] param)
        {
            SetButtonEnable(true);
        }
        public override void End(params object[] param)
        {
            SetButtonEnable(false);
        }

        /// <summary>
        /// One press per enable: ButtonEnable is cleared before posting, so repeated touches are
        /// ignored until the game re-enables the button after a food.
        /// </summary>
        public override void OnPress()
        {
            if (ButtonEnable)
            {
                ButtonEnable = false;
                this.PostEvent((int)eMarysVisitEvent.ON_PRESS_GO);
            }
        }

        #region tween set.
        private TweenParms tweenSize;
        private void InitTweener()
        {
            tweenSize = new TweenParms();
            tweenSize.Prop("localScale", new Vector3(1.1f, 1.1f, 1f));
            tweenSize.Ease(EaseType.EaseInOutSine);
            tweenSize.Loops(-1, LoopType.Yoyo);
        }

        private void TweenSizeStart()
        {
            if (tweenSize != null)
            {
                this.GO.transform.localScale = Vector3.one;
                Holoville.HOTween.HOTween.To(this.GO.transform, 1f, tweenSize);
            }
        }

        private void TweenSizeStop()
        {
            if (tweenSize != null)
            {
                Holoville.HOTween.HOTween.Kill(this.GO.transform);
            }
        }
        #endregion

        protected override void V_SetButtonEnable(bool enable)
        {
            if (enable)
            {
                TweenSizeStart();
            }
            else
            {
                TweenSizeStop();
            }
        }
    }
    #endregion fish basic function

    /// <summary>
    /// Current step, written by ChangeStep and by ProcStep.
    /// </summary>
    private eMarysVisitStep m_eStep;
    /// <summary>
    /// Only leaving SELECT_BASKET does work: it hides the baskets and the top bar.
    /// </summary>
    private void OnLeaveStep(eMarysVisitStep step)
    {
        switch (step)
        {
            case eMarysVisitStep.ST_START:
                break;
            case eMarysVisitStep.ST_SELECT_BASKET:
                _objBasketGroup.SetVisible(false);
                this._txtTopBar.SetVisible(false);
                break;
            case eMarysVisitStep.ST_PRESS_GO:
                break;
            case eMarysVisitStep.ST_SUCCESS:
                break;
            case eMarysVisitStep.ST_FAILED:
                break;
            case eMarysVisitStep.ST_GAMEOVER:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Entering START launches the ProcStep polling chain, while SELECT_BASKET and PRESS_GO arm
    /// input and show their UI. SUCCESS and FAILED do nothing here; ProcStep runs their sequences.
    /// </summary>
    private void OnEnterStep(eMarysVisitStep step)
    {
        switch (step)
        {
            case eMarysVisitStep.ST_START:
                this.StartCoroutine(this.ProcStep(step));
                break;
            case eMarysVisitStep.ST_SELECT_BASKET:
                m_bIsAllowSelectBasket = true;
                this._txtTopBar.SetVisible(true);
                this._txtTopBar1.SetVisible(false);
                this._objScoreBoard.SetVisible(true);
                this._objBasketGroup.SetVisible(true);
                break;
            case eMarysVisitStep.ST_PRESS_GO:
                m_bIsAllowPressGo = true;
                this._txtTopBar1.SetVisible(true);
                this._objWheel.SetVisible(true);
                break;
            case eMarysVisitStep.ST_SUCCESS:
                break;
            case eMarysVisitStep.ST_FAILED:
                break;
            case eMarysVisitStep.ST_GAMEOVER:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Checks the transition table. SUCCESS also needs at least four foods and IsVisitSuccess, and
    /// FAILED needs IsGetFoodFinish. Any other request logs an error and returns false.
    /// </summary>
    private bool IsAllowChangeStep(eMarysVisitStep new_step)
    {
        switch (new_step)
        {
            case eMarysVisitStep.ST_START:
                if (m_eStep == eMarysVisitStep.ST_INIT)
                {
                    return true;
                }
                break;
            case eMarysVisitStep.ST_SELECT_BASKET:
                if (m_eStep == eMarysVisitStep.ST_START)
                {
                    return true;
                }
                break;
            case eMarysVisitStep.ST_PRESS_GO:
                if (m_eStep == eMarysVisitStep.ST_SELECT_BASKET&& m_bIsBasketSelected)
                {
                    return true;
                }
                break;
            case eMarysVisitStep.ST_SUCCESS:
                if (m_eStep == eMarysVisitStep.ST_PRESS_GO)
                {
                    if (m_nGetFoodCount >= 4 && _bonusRewardMarysVisit.IsVisitSuccess)
                    {
                        return true;
                    }
                    else 
                    {
                        UnityEngine.Debug.LogError(string.Format("Get Food Count {0} IsVisitSuccess{1}",
                                        m_nGetFoodCount,
                                        _bonusRewardMarysVisit.IsVisitSuccess));
                    }
                }
                break;
            case eMarysVisitStep.ST_FAILED:
                if (m_eStep == eMarysVisitStep.ST_PRESS_GO)
                {
                    if (_bonusRewardMarysVisit.IsGetFoodFinish())
                    {
                        return true;
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("IsGetFoodFinish = false!!!");
                    }
                    
                }
                break;
            case eMarysVisitStep.ST_GAMEOVER:
                if (m_eStep == eMarysVisitStep.ST_SUCCESS || m_eStep == eMarysVisitStep.ST_FAILED)
                {
                    return true;
                }
                break;
            case eMarysVisitStep.ST_INIT:
                if (m_eStep == eMarysVisitStep.ST_GAMEOVER)
                {
                    return true;
                }
                break;
            default:
                break;
        }
        UnityEngine.Debug.LogError(
            string.Format("Not Allow Change Step From({0}) To({1})", m_eStep, new_step)
        );
        return false; // default
        
    }

    /// <summary>
    /// These flags gate basket input, record that a basket was chosen (needed for PRESS_GO), and
    /// gate Go; Reset clears them.
    /// </summary>
    private bool m_bIsAllowSelectBasket;
    private bool m_bIsBasketSelected;
    private bool m_bIsAllowPressGo;
    private int m_nGetFoodCount;
    private int m_nGetScore;
    
    /// <summary>
    /// Assigns the given step unchecked and handles it. For SELECT_BASKET and PRESS_GO it waits 1
    /// s, then starts a fresh copy with whatever m_eStep holds by then. A SUCCESS or FAILED set by
    /// the event handler is therefore picked up within about a second.
    /// </summary>
    private IEnumerator ProcStep(eMarysVisitStep step)
    {
        this.m_eStep = step; 
        switch (m_eStep)
        {
            case eMarysVisitStep.ST_START:
                // From START the chain moves straight on to SELECT_BASKET and starts polling it.
                if (ChangeStep(eMarysVisitStep.ST_SELECT_BASKET))
                {
                    this.StartCoroutine(this.ProcStep(m_eStep));
                }
                break;
            case eMarysVisitStep.ST_SELECT_BASKET:
                yield return new WaitForSeconds(1);
                this.StartCoroutine(this.ProcStep(m_eStep));
                break;
            case eMarysVisitStep.ST_PRESS_GO:
                yield return new WaitForSeconds(1);
                this.StartCoroutine(this.ProcStep(m_eStep));
                break;
            // Timeline after the step is picked up: the wheel hides at 1 s, Carrara appears at 5
            // s, Mary's final score comes at 7.5 s, and game over at 10.5 s.
            case eMarysVisitStep.ST_SUCCESS:
                yield return new WaitForSeconds(1);
                _objWheel.SetVisible(false);
                _sprMary.PlayRun(-1);
                _slrForest.ScrollToEnd(this._sprMary.PlayMoveFinal);
                yield return new WaitForSeconds(4);
                _sprCarrara.Visible = true;
                _sprCarrara.MoveForward();
                yield return new WaitForSeconds(2.5f);
                _sprMary.PlayHappy(-1);
                this.PlayMeetCarraraScore();
                yield return new WaitForSeconds(3);
                if (ChangeStep(eMarysVisitStep.ST_GAMEOVER))
                {
                    // Stops the polling chain and this coroutine before launching GAMEOVER, which
                    // calls End at once.
                    this.StopAllCoroutines();
                    this.StartCoroutine(this.ProcStep(eMarysVisitStep.ST_GAMEOVER));
                }
                break;
            case eMarysVisitStep.ST_FAILED:
                _sprMary.PlaySad(-1);
                yield return new WaitForSeconds(3);

                if (ChangeStep(eMarysVisitStep.ST_GAMEOVER))
                {
                    this.StopAllCoroutines();
                    this.StartCoroutine(this.ProcStep(eMarysVisitStep.ST_GAMEOVER));
                }

                break;
            case eMarysVisitStep.ST_GAMEOVER:
                this.End();
                break;
            default:
                break;
        }

        yield break;
    }

    /// <summary>
    /// Asking for the current step is refused silently. OnLeaveStep sees the old step before
    /// m_eStep changes, and OnEnterStep sees the new one.
    /// </summary>
    private bool ChangeStep(eMarysVisitStep new_step)
    {
        if (m_eStep != new_step && IsAllowChangeStep(new_step))
        {
            this.OnLeaveStep(this.m_eStep);
            this.m_eStep = new_step;
            this.OnEnterStep(new_step);
            return true;
        }
        return false;
    }
    
    private ObjWheel _objWheel;
    private UnityEngine.GameObject _totalScore;
    private BonusGameTextSprite _txtHitWord1;
    private BonusGameTextSprite _txtTopBar;
    private BonusGameTextSprite _txtTopBar1;
    private BonusGameObject _objBasketGroup;

    private cs_BonusRewardMarysVisit _bonusRewardMarysVisit;

    /// <summary>
    /// Each call builds a new reward object, so nothing from an earlier round carries over; Create
    /// runs only the first time.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!this._isCreate)
        {
            this.Create();
        }

        _bonusRewardMarysVisit = new cs_BonusRewardMarysVisit(gameLevel, gamePlay, rewardParams, maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    /// <summary>
    /// Finds scene objects by fixed hierarchy paths under the background, middle and foreground
    /// roots, then wraps each one, attaches score displays from the _score template, and
    /// initialises it. The names "basket1" to "basket5" and "gobtn" are used both as child paths
    /// and as button keys.
    /// </summary>
    public override void Create()
    {
        this._isStart = false;
        Holoville.HOTween.HOTween.Init(true, true, true);

        //bg
        this._slrForest = new BGForest(_background.transform.Find("bg").gameObject);
        this._slrForest.Init();

        this._RouteMgr = new RouteManager(_background.transform.Find("bg/route_mary"), "node");

        //mid
        this._sprMary = new CharMary(_middle.transform.Find("node_mary/mary").gameObject, _middle.transform.Find("node_mary").gameObject);
        _sprMary.CreateScore(this._score);
        this._sprMary.Init();

        // Mary's Init has just put her move node at the route start, so a segment is found.
        this._RouteMgr.SetControlTarget(_sprMary.MoveNode.TR);

        this._sprCarrara = new CharCarrara(_background.transform.Find("bg/carra").gameObject);
        _sprCarrara.CreateScore(this._score);
        this._sprCarrara.Init();

        //fg
        this._objWheel = new ObjWheel(_foreground.transform.Find("wheel").gameObject);
        this._objWheel.SetListener(this);
        this._objWheel.Init();

        this._objBasketGroup = new BonusGameObject(_foreground.transform.Find("basket_group").gameObject);

        this._Buttons = new Dictionary<string, IBonusGameEventButton>();
        this._btnBasket = new ButtonBasket[5];
        // IDs are 1-based so they match the child names and OnSelectBasket's ID - 1 indexing.
        for (int i = 0; i < 5; i++)
        {
            int index_plus_one = i + 1;
            this._btnBasket[i] = new ButtonBasket(_foreground.transform.Find("basket_group/basket" + index_plus_one).gameObject, index_plus_one);
            this._btnBasket[i].CreateScore(this._score);
            this._btnBasket[i].SetListener(this);
            this._btnBasket[i].Init();
            this.RegisterButton("basket" + index_plus_one, this._btnBasket[i]);
        }
        this._objBasketGroup.SetVisible(false);

        this._btnGo = new ButtonGo(_foreground.transform.Find("wheel/gobtn").gameObject);
        this._btnGo.SetListener(this);
        this._btnGo.Init();
        this.RegisterButton("gobtn", this._btnGo);

        this._txtHitWord1 = new BonusGameTextSprite(_foreground.transform.Find("hitWord1").gameObject);
        this._txtHitWord1.SetVisible(false);

        this._txtTopBar = new BonusGameTextSprite(_foreground.transform.Find("topbar").gameObject);
        this._txtTopBar.SetVisible(false);
        this._txtTopBar1 = new BonusGameTextSprite(_foreground.transform.Find("topbar1").gameObject);
        this._txtTopBar1.SetVisible(false);

        this._objScoreBoard = new ScoreBoard(_foreground.transform.Find("ScoreBoard").gameObject);
        this._objScoreBoard.CreateTotalScore(this._score);
        this._objScoreBoard.Init();

        this._isCreate = true;
    }

    /// <summary>
    /// Entering START through OnEnterStep starts the ProcStep chain.
    /// </summary>
    public override void Play()
    {
        _isStart = true;
        ChangeStep(eMarysVisitStep.ST_START);
    }

    /// <summary>
    /// Shows the result, reports the total reward over the network, ends the visual components, and
    /// starts the CheckSkipEnd coroutine by name.
    /// </summary>
    public override void End()
    {
        //show end message
        _bonusGame_info.SetEndInfo(_bonusRewardMarysVisit.GetPlayerGotScore(), _bonusRewardMarysVisit.GetLineBet());
        _bonusGame_info.visible = true;

        //network
        cs_net_sender_slots.getInstance.sendCollectBonusGame
        (_bonusRewardMarysVisit.GetPlayerNowTotalReward());

        _isStart = false;

        _slrForest.End();
        _sprMary.End();
        _sprCarrara.End();
        _btnGo.End();
        _objWheel.End();
        for (int i = 0; i < _btnBasket.Length; i++) { _btnBasket[i].End(); }
        _txtHitWord1.SetVisible(false);

        this.StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Resets the visuals, reports leaving, then discards the reward object, so Init must run again
    /// before the next Play.
    /// </summary>
    public override void Close()
    {
        this.Reset();
        //close ui
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardMarysVisit.GetPlayerNowTotalReward());
        _bonusRewardMarysVisit.reset();
        _bonusRewardMarysVisit = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    public override void SetAutoEndScore()
    {
        _bonusRewardMarysVisit.SetPlayerAutoScore();
    }
    
    /// <summary>
    /// Restores every component and clears flags and scores. ChangeStep(ST_INIT) succeeds only from
    /// GAMEOVER; it is silent when the step is already INIT and logs an error from any other step.
    /// </summary>
    public override void Reset()
    {
        this._txtTopBar1.SetVisible(false);

        this._objScoreBoard.Init();
        this._objScoreBoard.SetVisible(false);
        this._slrForest.Init();
        this._sprMary.Init();
        this._sprCarrara.Init();
        this._btnGo.Init();
        this._objWheel.Init();
        // Required after Mary's Init moves her back, or route following would stay stuck at the
        // last segment.
        this._RouteMgr.SetControlTarget(_sprMary.MoveNode.TR);

        for (int i = 0; i < this._btnBasket.Length; i++)
        {
            this._btnBasket[i].Init();
        }

        m_bIsAllowSelectBasket = false;
        m_bIsBasketSelected = false;
        m_bIsAllowPressGo = false;
        m_nGetFoodCount = 0;
        m_nGetScore = 0;
        m_nTotalScore = 0;

        ChangeStep(eMarysVisitStep.ST_INIT);
        _bonusGame_info.SetStartInfo();
    }

    /// <summary>
    /// On-screen running total, kept alongside the reward object's own score.
    /// </summary>
    private int m_nTotalScore;

    /// <summary>
    /// Builds the name from the enum value, so SPIN_STOP (2) plays "bonus_2".
    /// </summary>
    private void playSound(soundType soundId)
    {
        int id = (int)soundId;
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", id), false);
    }
}

/*
 * Runs a five-round baseball bonus game as a chain of coroutine steps. After Play, ChangeStep runs
 * the steps in order and stops at selection until TouchAction reports a tapped hit point. It then
 * resumes through throw, swing, result and end of round, looping until round five ends and End
 * reports the total. Each round asks cs_BonusRewardBaseBall for a result type and a score by round
 * index, and the type decides where the ball lands and which animations play. The nested classes
 * wrap scene objects found by name, and their Reset methods restore them between rounds.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections.Generic;
using Holoville.HOTween.Core;

/// <summary>
/// 角色本身的動畫與角色擊球時的動畫控制
/// </summary>
public class cs_BonusGameBaseBall : cs_AbstractBonusGameBase {
    #region 棒球相關的物件
    /// <summary>
    /// Both NPCs are built from children of _middle named "Hitter" and "Pitcher", and NPC.Create
    /// branches on those exact names.
    /// </summary>
    private NPC _hitter;
    private NPC _pitcher;
    private Ball _ball;
    private HitPointBoard _hitPointBoard;
    private ResultsBoard _resultsBoard;
    private ScoreBoard _scoreBoard;
    private GameObject _homerEffect;
    /// <summary>
    /// Copy of the _score prefab, parented under the score board's total anchor; it shows the
    /// running total after each result and 0 after Reset.
    /// </summary>
    private GameObject _totalScore;
    #endregion

    #region 棒球的狀態
    /// <summary>
    /// Values for _step, run by ChangeStep in this order, except that STEP_SELECT does not advance
    /// by itself and STEP_END_ROUND loops back to STEP_START_ROUND.
    /// </summary>
    private const int STEP_NONE = 0;
    private const int STEP_START = 1;
    private const int STEP_START_ROUND = 2;
    private const int STEP_SELECT = 3;
    private const int STEP_THROW = 4;
    private const int STEP_SWING = 5;
    private const int STEP_RESULT = 6;
    private const int STEP_END_ROUND = 7;
    private const int STEP_GAMEOVER = 8;

    /// <summary>
    /// Arguments for NPC.Position: left and right shift the hitter 60 units from its starting x,
    /// and middle returns it there.
    /// </summary>
    private const int POS_LEFT = 0;
    private const int POS_MIDDLE = 1;
    private const int POS_RIGHT = 2;

    /// <summary>
    /// Set on entry to ChangeStep, so it holds the step currently being run.
    /// </summary>
    private int _step;
    #endregion

    #region 棒球的選項
    /// <summary>
    /// Hit point tapped this round, set by TouchAction; STEP_THROW reads its local x to place the
    /// hitter and passes it to HitPointBoard.Close.
    /// </summary>
    private GameObject _choosePoint;
    /// <summary>
    /// Landing hit point, 0 to 8, chosen by a Ball* method during STEP_THROW and read in
    /// STEP_SWING; it is -1 between rounds.
    /// </summary>
    private int _ballToIndex = -1;
    /// <summary>
    /// Round counter starting at 1; reward and icon lookups use _round - 1, so rounds 1 to 5 map to
    /// indices 0 to 4.
    /// </summary>
    private int _round = 1;
    /// <summary>
    /// Index parsed from the tapped point's name, for example "HitPoint7" gives 7; it is -1 until a
    /// point is chosen.
    /// </summary>
    private int _selectIndex = -1;
    /// <summary>
    /// This round's score, kept from STEP_THROW so STEP_RESULT can show it as the pop-up number.
    /// </summary>
    private int _getScore;
    #endregion
    /////////////////////////////////////////////////////////////////////////////////////

    #region BonusGameBase
    private cs_BonusRewardBaseBall _bonusRewardBaseBall;

    // Use this for initialization
    private void Start () {               
        // When nothing has called Init before the scene starts, the game sets itself up with a
        // fixed level, play mode and reward parameters so it can run on its own.
        if (!_isCreate) {
            int[] _rewardParams = new int[] {480, 1, 5000, 30};
            Init(1, 0, _rewardParams, 30);
        }        
    }

    /// <summary>
    /// Finds every scene part by name under _middle and _foreground and wraps it. A missing child
    /// throws here, because Transform.Find returns null and .gameObject is then read. _isCreate is
    /// set last.
    /// </summary>
    public override void Create() {
        _isStart = false;
        // HOTween is initialised before any tween in this class is created.
        HOTween.Init(true, true, true);

        HideScore(_score, 10);

        _hitter = new NPC();
        _hitter.Create(_middle.transform.Find("Hitter").gameObject);

        _pitcher = new NPC();
        _pitcher.Create(_middle.transform.Find("Pitcher").gameObject);

        _hitPointBoard = new HitPointBoard();
        _hitPointBoard.Create(_foreground.transform.Find("HitPointBoard").gameObject);

        _resultsBoard = new ResultsBoard();
        _resultsBoard.Create(_foreground.transform.Find("ResultsBoard").gameObject);

        _scoreBoard = new ScoreBoard();
        _scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);

        _ball = new Ball();
        _ball.Create(_middle.transform.Find("Ball").gameObject, _middle.transform.Find("Shadow").gameObject, _middle.transform.Find("HomerEffect").gameObject);

        // The total display is a fresh copy of the same prefab used for the per-round pop-up,
        // reparented with zero local position and unit scale so it sits exactly on the anchor.
        _totalScore = (GameObject)Object.Instantiate(_score);
        _totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
        _totalScore.transform.localPosition = Vector3.zero;
        _totalScore.transform.localScale = Vector3.one;
        ShowScore(_totalScore, 0);

        _isCreate = true;
    }

    /// <summary>
    /// Builds the scene only once, but replaces the reward object on every call, so each session
    /// starts from new reward data. The base Init runs only after _bonusRewardBaseBall exists.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
        if (!_isCreate) {
            Create();        
        }

        _bonusRewardBaseBall = new cs_BonusRewardBaseBall(gameLevel, gamePlay, rewardParams, maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    /// <summary>
    /// STEP_START and STEP_START_ROUND do no work of their own and pass straight through to
    /// STEP_SELECT.
    /// </summary>
    public override void Play() {
        _isStart = true;

        StartCoroutine(ChangeStep(STEP_START));
    }

    /// <summary>
    /// Each case does its work, waits with WaitForSeconds where animations need time, and then
    /// starts a new coroutine for the next step instead of looping. STEP_SELECT ends by waiting for
    /// input and STEP_GAMEOVER ends by calling End; every other case starts the step that follows.
    /// </summary>
    private IEnumerator ChangeStep(int step) {
        _step = step;

        switch(_step) {
            case STEP_START:
                StartCoroutine(ChangeStep(STEP_START_ROUND));
                break;
            case STEP_START_ROUND:
                StartCoroutine(ChangeStep(STEP_SELECT));
                break;
            case STEP_SELECT:
                _hitter.Action("wait");
                _pitcher.Action("wait");
                // HitPointBoard.Open zooms the board and pauses 0.6 s before showing help.
                // Colliders are enabled only after this 1 s wait, so taps become possible once the
                // opening animation has run.
                _hitPointBoard.Open();

                yield return new WaitForSeconds(1f);

                _hitPointBoard.SetTouch(true);
                break;
            case STEP_THROW:
                // Fades in this round's ball icon; with rounds 1 to 5 the index stays within the
                // five icons ScoreBoard holds.
                _scoreBoard.ShowBallIcon(_round - 1);
                _hitPointBoard.Close(_choosePoint);

                yield return new WaitForSeconds(0.5f);

                // The chosen point's local x sets the hitter's stance: below -100 moves left,
                // above 100 moves right, and anything between stays in the middle. For example, x
                // = 150 gives POS_RIGHT.
                if (_choosePoint.transform.localPosition.x < -100) {
                    _hitter.Position(POS_LEFT);
                } else if (_choosePoint.transform.localPosition.x > 100) {
                    _hitter.Position(POS_RIGHT);
                } else {
                    _hitter.Position(POS_MIDDLE);
                }

                yield return new WaitForSeconds(1f);

                // The result type comes from the reward object: 1 plays a home run, 2 a ground
                // ball, 3 a fly ball, and any other value a miss. The pitcher also gets it, so
                // type 1 switches its end animation.
                int showType = _bonusRewardBaseBall.GetResultType(_round - 1);
                _pitcher.Action("pitching", showType);

                yield return new WaitForSeconds(0.6f);
                // bonus_2 plays 0.6 s into the pitch, and the ball's flight starts 0.2 s later.
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_2", false);
                yield return new WaitForSeconds(0.2f);

                // The score is fetched and added to the player's total before anything is shown,
                // so the total read in STEP_RESULT already includes this round.
                int score = _bonusRewardBaseBall.GetScore(_round - 1);

                _getScore = score;
                _bonusRewardBaseBall.AddPlayerGotScore(_getScore);

                // Each Ball* method sets _ballToIndex and starts the ball's flight to that point.
                // The type it passes to Ball.ToHitPointBoardIndex picks the follow-up animation
                // that runs when the flight ends.
                switch (showType) {
                    case 1:
                        BallHit();
                        break;
                    case 2:
                        BallTipUp();
                        break;
                    case 3:
                        BallTipDown();
                        break;
                    default:
                        BallMiss();
                        break;
                }

                // STEP_SWING starts at once, so the swing overlaps the 0.4 s ball flight already
                // under way.
                StartCoroutine(ChangeStep(STEP_SWING));
                
                break;
            case STEP_SWING:
                // The swing follows the chosen index, not the landing point: above 5 uses hitDown,
                // below 3 uses hitUp, and 3 to 5 uses hit. Type 4 makes the hitter end with
                // hitFall and the fail effects.
                int showType2 = _bonusRewardBaseBall.GetResultType(_round - 1);
                if (_selectIndex > 5) {
                    _hitter.Action("hitDown", showType2);
                } else if (_selectIndex < 3) {
                    _hitter.Action("hitUp", showType2);
                } else {
                    _hitter.Action("hit", showType2);
                }

                yield return new WaitForSeconds(0.5f);

                // Marks the landing point chosen during STEP_THROW.
                _hitPointBoard.ShowFallingBallPoint(_ballToIndex);

                // Type 1 plays bonus_4, type 4 plays bonus_5, and every other value, including 2
                // and 3, plays bonus_3.
                if(showType2 != 4 && showType2 != 1) {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_3", false);
                } else if(showType2 == 4) {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_5", false);
                } else {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_4", false);
                }

                yield return new WaitForSeconds(1f);

                StartCoroutine(ChangeStep(STEP_RESULT));
                break;
            case STEP_RESULT:
                int showType3 = _bonusRewardBaseBall.GetResultType(_round - 1);

                // Each round makes a new copy of the _score prefab under the jump anchor to pop up
                // this round's score with the WestEffectPop effect.
                GameObject tempScore = (GameObject)GameObject.Instantiate(_score);
                tempScore.transform.parent = _scoreBoard.anchorJumpScore.transform;
                tempScore.transform.localPosition = Vector3.zero;
                tempScore.transform.localScale = Vector3.one;
                ShowScore(tempScore, _getScore, "WestEffectPop");
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

                if(showType3 == 1) {
                    _resultsBoard.ShowAnim("homeRun");
                } else if(showType3 == 2) {
                    _resultsBoard.ShowAnim("groundBall");
                } else if(showType3 == 3) {
                    _resultsBoard.ShowAnim("flyBall");
                } else {
                    _resultsBoard.ShowAnim("miss");
                }
                 
                yield return new WaitForSeconds(0.5f);

                // After 0.5 s, by which time the results board's 0.4 s scale-in has finished, a
                // home run adds an extra sound.
                if(showType3 == 1) {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_6", false);
                }

                // The total refreshes from the reward object's running total, which STEP_THROW
                // already increased.
                ShowScore(_totalScore, _bonusRewardBaseBall.GetPlayerGotScore());

                yield return new WaitForSeconds(1.5f);

                StartCoroutine(ChangeStep(STEP_END_ROUND));
                break;
            case STEP_END_ROUND:
                // The round is advanced first, so the check below sees the next round's number:
                // after round 5, _round becomes 6 and the chain goes to STEP_GAMEOVER.
                _round++;

                // Every part returns to its starting pose, position and hidden state, so each
                // round begins the same way.
                _hitPointBoard.Reset();
                _resultsBoard.Reset();
                _pitcher.Reset();
                _hitter.Reset();
                _ball.Reset();

                _selectIndex = -1;
                _ballToIndex = -1;

                yield return new WaitForSeconds(0.5f);

                if (_round <= 5) {
                    StartCoroutine(ChangeStep(STEP_START_ROUND));
                } else {
                    StartCoroutine(ChangeStep(STEP_GAMEOVER));
                }

                break;
            case STEP_GAMEOVER:
                End();
                break;
        }
    }
    #endregion

    #region 擊球相關動畫與狀態控制
    /// <summary>
    /// A hit lands on the chosen point itself and uses follow-up type 1, the home-run flight.
    /// </summary>
    private void BallHit () {
        _ballToIndex = _selectIndex;
        _ball.ToHitPointBoardIndex(_hitPointBoard.GetHitPointGObj(_ballToIndex), 1);
    }

    /// <summary>
    /// Lands three indices below the choice. Choices 0 to 2 have nothing below, so 1 goes to 0 or 2
    /// at even odds and 0 or 2 go to 1. For example, choosing 5 sends the ball to 2. Follow-up type
    /// 3 plays the fly ball.
    /// </summary>
    private void BallTipDown() {
        if (_selectIndex < 3) {
            if(_selectIndex == 1) {
                _ballToIndex = cs_random.RandomBool(50) ? 0 : 2;
            } else {
                _ballToIndex = 1;
            }
        } else {
            _ballToIndex = _selectIndex - 3;
        }

        _ball.ToHitPointBoardIndex(_hitPointBoard.GetHitPointGObj(_ballToIndex), 3);
    }

    /// <summary>
    /// Mirror of BallTipDown: lands three indices above the choice. For 6 to 8, 7 goes to 6 or 8,
    /// and 6 or 8 go to 7. For example, choosing 2 sends the ball to 5. Follow-up type 2 plays the
    /// ground ball.
    /// </summary>
    private void BallTipUp() {
        if (_selectIndex > 5) {
            if(_selectIndex == 7) {
                _ballToIndex = cs_random.RandomBool(50) ? 6 : 8;
            } else {
                _ballToIndex = 7;
            }
        } else {
            _ballToIndex = _selectIndex + 3;
        }

        _ball.ToHitPointBoardIndex(_hitPointBoard.GetHitPointGObj(_ballToIndex), 2);
    }

    /// <summary>
    /// Drops the chosen index and the indices one and three below and above it, then takes the
    /// first of the shuffled rest. For choice 4 that leaves 0, 2, 6 and 8; for choice 0 the
    /// negative neighbours match nothing, leaving 2, 4, 5, 6, 7 and 8. At most five of nine are
    /// dropped, so the list is never empty. Follow-up type 4 only hides the ball.
    /// </summary>
    private void BallMiss() {
        List<int> tempAry = new List<int>();

        for (int j = 0; j < 9; j++) {
            if (j != _selectIndex && j != _selectIndex - 1 && j != _selectIndex + 1 && j != _selectIndex - 3 && j != _selectIndex + 3) {
                tempAry.Add(j);
            }
        }

        int[] indexAry = tempAry.ToArray();
        cs_random.RandomShuffleVectorInt<int>(indexAry);

        _ballToIndex = indexAry[0];
        _ball.ToHitPointBoardIndex(_hitPointBoard.GetHitPointGObj(_ballToIndex), 4);
    }
    #endregion

    #region 與棒球物件互動的GUI事件
    /// <summary>
    /// Only Up acts. It disables all hit point colliders so no second tap is taken this round, and
    /// it reads the index from the name after the eight-character "HitPoint" prefix that
    /// HitPointBoard.Create looks up.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param) {
        GameObject _go = Param._gameObject;
        switch (Param._mouseMode) {
            case "Drag":
                break;
            case "Down":
                break;
            case "Up":
                _hitPointBoard.SetTouch(false);

                _choosePoint = _go;
                _selectIndex = int.Parse(_choosePoint.name.Substring(8));

                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_1", false);

                StartCoroutine(ChangeStep(STEP_THROW));
                break;
        }
    }
    #endregion

    #region BonusGame遊戲流程事件
    /// <summary>
    /// Shows the end panel with the total and line bet, sends the collect message with the total
    /// reward, and starts the CheckSkipEnd coroutine by name.
    /// </summary>
    public override void End() {
        _bonusGame_info.SetEndInfo(_bonusRewardBaseBall.GetPlayerGotScore(), _bonusRewardBaseBall.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardBaseBall.GetPlayerNowTotalReward());

        _isStart = false;

        StartCoroutine("CheckSkipEnd");
    }

    #endregion

    #region BonusGame遊戲操作事件
    /// <summary>
    /// Prepares a new session: round 1, ball icons hidden, total shown as 0, and the start info
    /// set. The per-round parts are reset separately in STEP_END_ROUND.
    /// </summary>
    public override void Reset () {
        _round = 1;

        _scoreBoard.Reset();

        ShowScore(_totalScore, 0);

        _bonusGame_info.SetStartInfo();
    }

    /// <summary>
    /// After this, Init must run again before Play, because the step chain calls into
    /// _bonusRewardBaseBall, which is set to null here.
    /// </summary>
    public override void Close () {
        // 遊戲離開
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardBaseBall.GetPlayerNowTotalReward());
        // 刪除上次奬勵
        _bonusRewardBaseBall = null;
        
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Hands the automatic-end request to the reward object.
    /// </summary>
    public override void SetAutoEndScore() {
        _bonusRewardBaseBall.SetPlayerAutoScore();
    }
    #endregion

    /////////////////////////////////////////////////////////////////////////////////////

    #region NPC
    class NPC {
        /// <summary>
        /// _GObj is the character root. For the hitter, _GObj2 is its child also named "Hitter",
        /// and its sprite _PSprite2 plays the same animations as _PSprite. _effect is the swing
        /// effect for the hitter and the exclamation effect for the pitcher; _effect1 and _effect2
        /// are set only for the hitter.
        /// </summary>
        private GameObject _GObj;
        private GameObject _GObj2;
        private GameObject _effect;
        private GameObject _effect1;
        private GameObject _effect2;
        private PackedSprite _PSprite;
        private PackedSprite _PSprite2;

        /// <summary>
        /// Local position at Create time, used as the base for Position offsets and by Reset.
        /// </summary>
        private Vector3 _oPos;
        
        public NPC() {

        }
        
        /// <summary>
        /// Fetches role-specific children by the object's name, then records the start position and
        /// calls Reset. Reset reads _effect, so the object must be named "Hitter" or "Pitcher".
        /// </summary>
        public void Create(GameObject people) {
            _GObj = people;
            _PSprite = people.GetComponent<PackedSprite>();

            if (_GObj.name.Equals("Hitter")) {
                _effect = _GObj.transform.Find("SwingEffect").gameObject;
                _effect1 = _GObj.transform.Find("FailEffect1").gameObject;
                _effect2 = _GObj.transform.Find("FailEffect2").gameObject;
                _GObj2 = _GObj.transform.Find("Hitter").gameObject;
                _PSprite2 = _GObj2.GetComponent<PackedSprite>();
            } 

            if (_GObj.name.Equals("Pitcher")) {
                _effect = _GObj.transform.Find("ExclamationEffect").gameObject;
            }

            _oPos = _GObj.transform.localPosition;

            Reset();
        }

        /// <summary>
        /// Stops current animations, chooses what runs when the new animation completes, and then
        /// plays actionName. For swings, the effect appears after 0.5 s and hides 0.3 s later. A
        /// swing of type 4 or a pitch of type 1 routes completion to ActionToSpecialEnd; "wait"
        /// only hides the fail effects and sets no completion handler.
        /// </summary>
        public void Action(string actionName, int showType = -1) {
            _PSprite.StopAnim();

            if (_GObj.name.Equals("Hitter")) {
                _PSprite2.StopAnim();
            }
            
            switch(actionName) {
                case "wait":
                    HideEffect12();
                    break;
                case "hit":
                case "hitUp":
                case "hitDown":
                case "homeRuns":

                    if(showType == 4) {
                        _PSprite.SetAnimCompleteDelegate(ActionToSpecialEnd);
                    } else {
                        _PSprite.SetAnimCompleteDelegate(ActionToEnd);
                    }

                    Sequence showSeq = new Sequence(new SequenceParms().AutoKill(true));
                    showSeq.AppendInterval(0.5f);
                    showSeq.AppendCallback(ShowEffect);
                    showSeq.AppendInterval(0.3f);
                    showSeq.AppendCallback(HideEffect);
                    showSeq.Play();

                    break;
                case "pitching":
                    if(showType == 1) {
                        _PSprite.SetAnimCompleteDelegate(ActionToSpecialEnd);
                    } else {
                        _PSprite.SetAnimCompleteDelegate(ActionToEnd);   
                    }

                    break;
            }

            _PSprite.PlayAnim(actionName);

            if (_GObj.name.Equals("Hitter")) {
                _PSprite2.PlayAnim(actionName);
            }
        }

        /// <summary>
        /// Checks the role by the sprite's object name: the hitter falls and shows both fail
        /// effects, and the pitcher plays homeRuns 0.2 s later. The delegate is then cleared, so
        /// the follow-up animation's completion does not call this again.
        /// </summary>
        public void ActionToSpecialEnd(SpriteBase sb) {
            if (_PSprite.name.Equals("Hitter")) {
                _PSprite.PlayAnim("hitFall");
                _PSprite2.PlayAnim("hitFall");
                ShowEffect12();
            } else if(_PSprite.name.Equals("Pitcher")) {
                Sequence showSeq = new Sequence(new SequenceParms().AutoKill(true));
                showSeq.AppendInterval(0.2f);
                showSeq.AppendCallback(PitcherhomeRun);
                showSeq.Play();
            }

            _PSprite.SetAnimCompleteDelegate(null);
        }

        /// <summary>
        /// Plays homeRuns and shows _effect, which for the pitcher is the exclamation effect.
        /// </summary>
        private void PitcherhomeRun() {
            _PSprite.PlayAnim("homeRuns");

            if (_GObj.name.Equals("Hitter")) {
                _PSprite2.PlayAnim("homeRuns");
            }

            ShowEffect();
        }

        /// <summary>
        /// Regular completion: the hitter's two sprites settle into hitEnd, and any other NPC into
        /// PitchingEnd.
        /// </summary>
        public void ActionToEnd(SpriteBase sb) {
            _PSprite.StopAnim();

            if (_GObj.name.Equals("Hitter")) {
                _PSprite.PlayAnim("hitEnd");

                _PSprite2.StopAnim();
                _PSprite2.PlayAnim("hitEnd");
            } else {
                _PSprite.PlayAnim("PitchingEnd");
            }
        }

        /// <summary>
        /// Only the hitter's effect has a sprite animation to restart; the pitcher's is just
        /// switched on.
        /// </summary>
        private void ShowEffect() {
            _effect.SetActive(true);

            if (_GObj.name.Equals("Hitter")) {
                _effect.GetComponent<PackedSprite>().StopAnim();
                _effect.GetComponent<PackedSprite>().PlayAnim("swingEffect");
            }
        }

        /// <summary>
        /// Returns early for the pitcher, whose _effect1 and _effect2 are null.
        /// </summary>
        private void ShowEffect12() {
            if (!_GObj.name.Equals("Hitter"))
                return;

            _effect1.SetActive(true);
            _effect2.SetActive(true);

            _effect1.GetComponent<PackedSprite>().StopAnim();
            _effect2.GetComponent<PackedSprite>().StopAnim();

            _effect1.GetComponent<PackedSprite>().PlayAnim("failEffect");
            _effect2.GetComponent<PackedSprite>().PlayAnim("failEffect");
        }

        private void HideEffect() {
            if (_GObj.name.Equals("Hitter")) {
                _effect.GetComponent<PackedSprite>().StopAnim();
            }

            _effect.SetActive(false);
        }

        /// <summary>
        /// Called from "wait" for both NPCs, so it must return early for the pitcher, which has no
        /// fail effects.
        /// </summary>
        private void HideEffect12() {
            if (!_GObj.name.Equals("Hitter"))
                return;

            _effect1.GetComponent<PackedSprite>().StopAnim();
            _effect2.GetComponent<PackedSprite>().StopAnim();

            _effect1.SetActive(false);
            _effect2.SetActive(false);
        }

        /// <summary>
        /// Tweens over 0.3 s to the start x shifted by -60, 0 or +60, keeping y and z; any other
        /// value leaves posX at 0.
        /// </summary>
        public void Position (int LOrMOrR) {
            float posX = 0;

            switch (LOrMOrR) {
                case POS_LEFT:
                    posX = _oPos.x - 60;
                    break;
                case POS_MIDDLE:
                    posX = _oPos.x;
                    break;
                case POS_RIGHT:
                    posX = _oPos.x + 60;
                    break;
            }

            HOTween.To(_GObj.transform, 0.3f, "localPosition", new Vector3(posX, _oPos.y, _oPos.z));
        }

        /// <summary>
        /// Snaps back to the start position and hides every effect; the null checks cover the
        /// pitcher.
        /// </summary>
        public void Reset() {
            _PSprite.StopAnim();

            if (_GObj.name.Equals("Hitter")) {
                _PSprite2.StopAnim();
            }

            _GObj.transform.localPosition = _oPos;

            _effect.SetActive(false);

            if(_effect1 != null) {
                _effect1.SetActive(false);
            }

            if(_effect2 != null) {
                _effect2.SetActive(false);
            }
        }
    }
    #endregion

    #region Ball
    /// <summary>
    /// Animates the ball and its shadow: a 0.4 s flight to a hit point, then a follow-up flight
    /// chosen by type, with the homer effect for home runs.
    /// </summary>
    class Ball {
        private GameObject _GObj;
        private GameObject _shadow;
        private GameObject _homerEffect;
        private Vector3 _oPos;
        private Vector3 _shadowOPos;
        private PackedSprite _PSprite;

        public Ball() {
        }

        /// <summary>
        /// Saves the start positions of the ball and shadow for Reset, which then sets both to half
        /// scale and hides all three objects.
        /// </summary>
        public void Create (GameObject ball, GameObject ballShadow, GameObject homerEffect) {
            _GObj = ball;
            _shadow = ballShadow;
            _homerEffect = homerEffect;

            _oPos = _GObj.transform.localPosition;
            _shadowOPos = _shadow.transform.localPosition;
            _PSprite = _GObj.GetComponent<PackedSprite>();

            Reset();
        }

        /// <summary>
        /// Fills two tween parameter sets, [0] for the ball and [1] for the shadow, with a curved
        /// or straight path at even odds. Only the ball tween gets the completion callback: 1 home
        /// run, 2 ground ball, 3 fly ball, 4 miss, and 0 adds none.
        /// </summary>
        public void ToHitPointBoardIndex(GameObject choosePoint, int showType) {
            Show();

            _PSprite.PlayAnim("rotation");

            TweenParms[] TPs = new TweenParms[2];
            TPs[0] = new TweenParms();
            TPs[1] = new TweenParms();

            if(cs_random.RandomBool(50)) {
                Curveball(choosePoint, TPs);
            } else {
                Fastball(choosePoint, TPs);
            }

            switch (showType) {
                case 0:
                    break;
                case 1:
                    TPs[0].OnComplete(ShowHomeRun);
                    break;
                case 2:
                    TPs[0].OnComplete(ShowGroundBall);
                    break;
                case 3:
                    TPs[0].OnComplete(ShowFlyBall);
                    break;
                case 4:
                    TPs[0].OnComplete(ShowMiss);
                    break;
            }

            HOTween.To(_GObj.transform, 0.4f, TPs[0]);
            HOTween.To(_shadow.transform, 0.4f, TPs[1]);
        }

        /// <summary>
        /// The flight bends through a point o placed around the midpoint between ball and target,
        /// at a random distance of 20 to 80 and an angle from -20 to 0 or 180 to 200. Positions are
        /// in world space and keep each object's own z; the shadow uses the same o but ends 300
        /// below the target.
        /// </summary>
        private void Curveball(GameObject choosePoint, TweenParms[] TPs) {
            Vector2 origin = new Vector2(_GObj.transform.position.x, _GObj.transform.position.y);
            Vector2 point = new Vector2(choosePoint.transform.position.x, choosePoint.transform.position.y);

            Vector2 center = new Vector2((origin.x + point.x) / 2, (origin.y + point.y) / 2);
            Vector2 o;

            if (cs_random.RandomBool(50)) {
                o = cs_BonusGameBase.GetPointInCircle(center, Random.Range(20f, 80f), Random.Range(-20f, 0f));
            } else {
                o = cs_BonusGameBase.GetPointInCircle(center, Random.Range(20f, 80f), Random.Range(180f, 200f));
            }

            Vector3[] path = new Vector3[2];

            path[0] = new Vector3(o.x, o.y, _GObj.transform.position.z);
            path[1] = new Vector3(point.x, point.y, _GObj.transform.position.z);

            TPs[0].Prop("position", new PlugVector3Path(path, PathType.Curved));
            TPs[0].Prop("localScale", Vector3.one);
            TPs[0].Ease(EaseType.EaseInQuad);

            Vector3[] shadow_path = new Vector3[2];

            shadow_path[0] = new Vector3(o.x, o.y, _shadow.transform.position.z);
            shadow_path[1] = new Vector3(point.x, point.y - 300, _shadow.transform.position.z);

            TPs[1].Prop("position", new PlugVector3Path(shadow_path, PathType.Curved));
            TPs[1].Prop("localScale", Vector3.one).Ease(EaseType.EaseInQuad);
            TPs[1].Ease(EaseType.EaseInQuad);
        }

        /// <summary>
        /// Straight tween to the target, with the shadow again ending 300 below it.
        /// </summary>
        private void Fastball(GameObject choosePoint, TweenParms[] TPs) {
            TPs[0].Prop("position", new Vector3(choosePoint.transform.position.x, choosePoint.transform.position.y, _GObj.transform.position.z));
            TPs[0].Prop("localScale", Vector3.one);
            TPs[0].Ease(EaseType.EaseInQuad);

            TPs[1].Prop("position", new Vector3(choosePoint.transform.position.x, choosePoint.transform.position.y - 300, _shadow.transform.position.z));
            TPs[1].Prop("localScale", Vector3.one).Ease(EaseType.EaseInQuad);
            TPs[1].Ease(EaseType.EaseInQuad);
        }

        /// <summary>
        /// Builds five points: the ball's current local position, a random first point 185 to 455
        /// to one side, then three shrinking steps using integer division, x by 50/count and y by
        /// 30/count. Going right from (300, 15) gives (325, 30), (341, 40) and (353, 47).
        /// </summary>
        private void ShowFlyBall() {
            int pointCount = 5;
            int count = 0;

            
            bool rdmBool = cs_random.RandomBool(50);

            Vector2[] pointArray = new Vector2[pointCount];
            // Per segment, indexed by count: the curve's control point is offset from the midpoint
            // at angle 90 by these radii, largest first. The durations add up to 3.1 s while the
            // scale shrinks.
            float[] radius = { 3000, 80f, 20f, 0f};

            float[] time = { 1.5f, 0.8f, 0.5f, 0.3f };
            float[] scale = { 0.25f, 0.2f, 0.15f, 0.13f };
            
            pointArray[0] = new Vector2(_GObj.transform.localPosition.x, _GObj.transform.localPosition.y);

            if (rdmBool) {
                pointArray[1] = new Vector2(Random.Range(185f, 455f), Random.Range(9f, 21f));
            } else {
                pointArray[1] = new Vector2(Random.Range(-185f, -455f), Random.Range(9f, 21f));
            }

            count = 2;

            for(; count < pointCount; count++) {
                pointArray[count] = new Vector2(pointArray[count-1].x + (rdmBool ? 50/count : -(50/count)), pointArray[count - 1].y + 30/count);
            }

            // The sequences play the segments back to back. After the last segment (count 3), the
            // ball's sequence stops the spin and hides the ball, shadow and homer effect.
            Sequence mainSeq = new Sequence(new SequenceParms().AutoKill(true));
            Sequence shadowSeq = new Sequence(new SequenceParms().AutoKill(true));

            count = 0;
            for(; count < pointCount - 1; count++) {
                Vector2 center = new Vector2((pointArray[count].x + pointArray[count + 1].x) / 2, (pointArray[count].y + pointArray[count + 1].y) / 2);
                Vector2 o = cs_BonusGameBase.GetPointInCircle(center, radius[count], 90f);

                Vector3[] path = new Vector3[2];
                path[0] = new Vector3(o.x, o.y, _oPos.z);
                path[1] = new Vector3(pointArray[count + 1].x, pointArray[count + 1].y, _oPos.z);

                Tweener tweener1 = HOTween.To(_GObj.transform, time[count], new TweenParms()
                    .Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
                    .Prop("localScale", new Vector3(scale[count], scale[count], scale[count]))
                    .Ease(EaseType.Linear));

                mainSeq.Append(tweener1);

                if (count == pointCount - 2) {
                    mainSeq.AppendCallback(StopAnim);
                    mainSeq.AppendCallback(Hide);
                }

                // The shadow moves straight to the same points, 5 units below them, with matching
                // times so it stays under the ball.
                Tweener tweener2 = HOTween.To(_shadow.transform, time[count], new TweenParms()
                    .Prop("localPosition", new Vector3(pointArray[count + 1].x, pointArray[count + 1].y - 5, _shadowOPos.z))
                    .Prop("localScale", new Vector3(scale[count], scale[count], scale[count]))
                    .Ease(EaseType.Linear));

                shadowSeq.Append(tweener2);
            }

            mainSeq.Play();
            shadowSeq.Play();
        }

        /// <summary>
        /// Even odds between a roll out of bounds and a shorter hop that stays in the field.
        /// </summary>
        private void ShowGroundBall() {
            if(cs_random.RandomBool(50)) {
                OutofBounds();
            } else {
                InTheSector();
            }
        }

        // 內野自由球
        private void InTheSector() {
            // Same five-point scheme as ShowFlyBall, with a lower first point (y -70 to -40),
            // steps of 40/count in both x and y, smaller offsets and 1.5 s in total; only the
            // first segment eases out. Going left from (-300, -50) gives (-320, -30), (-333, -17)
            // and (-343, -7).
            int pointCount = 5;
            int count = 0;

            bool rdmBool = cs_random.RandomBool(50);

            Vector2[] pointArray = new Vector2[pointCount];
            float[] radius = {20f, 10f, 0f, 0f};
            float[] time = {0.5f, 0.3f, 0.3f, 0.4f};
            float[] scale = {0.4f, 0.3f, 0.2f, 0.1f};
            EaseType[] ease = {EaseType.EaseOutQuad, EaseType.Linear, EaseType.Linear, EaseType.Linear};

            pointArray[0] = new Vector2(_GObj.transform.localPosition.x, _GObj.transform.localPosition.y);

            if (rdmBool) {
                pointArray[1] = new Vector2(Random.Range(240f, 430f), Random.Range(-70f, -40f));
            } else {
                pointArray[1] = new Vector2(Random.Range(-240f, -430f), Random.Range(-70f, -40f));
            }

            count = 2;

            for(; count < pointCount; count++) {
                pointArray[count] = new Vector2(pointArray[count-1].x + (rdmBool ? 40/count : -(40/count)), pointArray[count - 1].y + 40/count);
            }

            Sequence mainSeq = new Sequence(new SequenceParms().AutoKill(true));
            Sequence shadowSeq = new Sequence(new SequenceParms().AutoKill(true));

            count = 0;
            for(; count < pointCount - 1; count++) {
                Vector2 center = new Vector2((pointArray[count].x + pointArray[count + 1].x) / 2, (pointArray[count].y + pointArray[count + 1].y) / 2);
                Vector2 o = cs_BonusGameBase.GetPointInCircle(center, radius[count], 90f);

                Vector3[] path = new Vector3[2];
                path[0] = new Vector3(o.x, o.y, _oPos.z);
                path[1] = new Vector3(pointArray[count + 1].x, pointArray[count + 1].y, _oPos.z);
                    
                Tweener tweener1 = HOTween.To(_GObj.transform, time[count], new TweenParms()
                    .Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
                    .Prop("localScale", new Vector3(scale[count], scale[count], scale[count]))
                    .Ease(ease[count]));
                    
                mainSeq.Append(tweener1);

                if (count == pointCount - 2) {
                    mainSeq.AppendCallback(StopAnim);
                    mainSeq.AppendCallback(Hide);
                }
                
                Tweener tweener2 = HOTween.To(_shadow.transform, time[count], new TweenParms()
                    .Prop("localPosition", new Vector3(pointArray[count + 1].x, pointArray[count + 1].y - 8, _shadowOPos.z))
                    .Prop("localScale", new Vector3(scale[count], scale[count], scale[count]))
                    .Ease(ease[count]));
    
                shadowSeq.Append(tweener2);
            }
    
            mainSeq.Play();
            shadowSeq.Play();

            // Turns on HOTween's path gizmo drawing, which shows in the Unity editor's scene view.
            HOTween.showPathGizmos = true;
        }

        // 場外消失 滾地失分
        private void OutofBounds() {
            // rdmBool picks the side for the whole move: true sends the ball to (370, -280) and
            // then (800, -170), false to the mirrored points. It also picks the angle ranges for
            // both control points.
            bool rdmBool = cs_random.RandomBool(50);

            Vector3[] path = new Vector3[2];
            Vector2 origin = new Vector2(_GObj.transform.localPosition.x, _GObj.transform.localPosition.y);

            float[] radius = new float[2];
            radius[0] = rdmBool ? 0 : 150;
            radius[1] = rdmBool ? 30 : 180;

            //這個ball碰觸到地面，目前的最終位置
            Vector2 ballToFloor = new Vector2(rdmBool ? 370 : -370, -280);
            Vector2 center0 = new Vector2((origin.x + ballToFloor.x) / 2, (origin.y + ballToFloor.y) / 2);
            Vector2 o0 = cs_BonusGameBase.GetPointInCircle(center0, Random.Range(20f, 40f), Random.Range(radius[0], radius[1]));

            // The first leg lasts 0.3 s when the ball starts beyond 100 on the side opposite its
            // exit, 0.1 s beyond 100 on the exit side, and 0.2 s otherwise. For example, x = -150
            // exiting right gives 0.3 s; the second leg adds 0.2 s.
            float time;
            if ((_GObj.transform.localPosition.x < -100f && rdmBool) || (_GObj.transform.localPosition.x > 100f && !rdmBool)) {
                time = 0.3f;
            } else if ((_GObj.transform.localPosition.x > 100f && rdmBool) || (_GObj.transform.localPosition.x < -100f && !rdmBool)) {
                time = 0.1f;
            } else {
                time = 0.2f;
            }

            path[0] = new Vector3(o0.x, o0.y, _oPos.z);
            path[1] = new Vector3(ballToFloor.x, ballToFloor.y, _oPos.z);
                
            Tweener tweener1 = HOTween.To(_GObj.transform, time, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
                .Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f))
                .Ease(EaseType.Linear));

            //這個ball碰觸到地面，再反彈出去
            radius[0] = rdmBool ? 60 : 90;
            radius[1] = rdmBool ? 90 : 120;
            Vector2 ballAway = new Vector2(rdmBool ? 800 : -800, -170);
            Vector2 center1 = new Vector2((ballToFloor.x + ballAway.x) / 2, (ballToFloor.y + ballAway.y) / 2);
            // The offset for the rebound arc is drawn between half and all of the ball's current
            // local y.
            Vector2 o1 = cs_BonusGameBase.GetPointInCircle(center1, Random.Range(_GObj.transform.localPosition.y * 0.5f, _GObj.transform.localPosition.y), Random.Range(radius[0], radius[1]));
            
            Vector3[] path1 = new Vector3[2];
            path1[0] = new Vector3(o1.x, o1.y, _oPos.z);
            path1[1] = new Vector3(ballAway.x, ballAway.y, _oPos.z);

            Tweener tweener2 = HOTween.To(_GObj.transform, time + 0.2f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path1, PathType.Curved))
                .Prop("localScale", new Vector3(0.3f, 0.3f, 0.3f))
                .Ease(EaseType.Linear));

            Sequence mainSeq = new Sequence(new SequenceParms().AutoKill(true));

            mainSeq.Append(tweener1);
            mainSeq.Append(tweener2);

            mainSeq.Play();

            //Shadow
            Vector3[] shadowPath = new Vector3[2];
            // The shadow moves in straight lines, 20 below the floor point and then 10 below the
            // exit point, with the ball's timings and scales.
            shadowPath[0] = new Vector3(ballToFloor.x, ballToFloor.y - 20, _shadowOPos.z);
            shadowPath[1] = new Vector3(ballAway.x, ballAway.y - 10, _shadowOPos.z);
            
            tweener1 = HOTween.To(_shadow.transform, time, new TweenParms()
                .Prop("localPosition", shadowPath[0])
                .Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f))
                .Ease(EaseType.Linear));

            tweener2 = HOTween.To(_shadow.transform, time + 0.2f, new TweenParms()
                .Prop("localPosition", shadowPath[1])
                .Prop("localScale", new Vector3(0.3f, 0.3f, 0.3f))
                .Ease(EaseType.Linear));

            Sequence shadowSeq = new Sequence(new SequenceParms().AutoKill(true));

            shadowSeq.Append(tweener1);
            shadowSeq.Append(tweener2);

            shadowSeq.Play();

            HOTween.showPathGizmos = true;
        }

        /// <summary>
        /// Sends the ball in a 0.8 s arc to a random point with x from 380 to 570 and y from 240 to
        /// 310, shrinking it to 0.1 scale. The ball tween's completion stops the spin. The shadow's
        /// completion hides the ball, shadow and homer effect together, which also ends the burst.
        /// </summary>
        private void ShowHomeRun () {
            Vector2 origin = new Vector2(_GObj.transform.localPosition.x, _GObj.transform.localPosition.y);

            // 最終打到的地點
            Vector2 endPoint = new Vector2(Random.Range(380f, 570f), Random.Range(240f, 310f));
            Vector2 center = new Vector2((origin.x + endPoint.x) / 2, (origin.y + endPoint.y) / 2);
            Vector2 o = cs_BonusGameBase.GetPointInCircle(center, Random.Range(50f, 100f), Random.Range(80f, 90f));
            
            Vector3[] path = new Vector3[2];

            path[0] = new Vector3(o.x, o.y, _oPos.z);
            path[1] = new Vector3(endPoint.x, endPoint.y, _oPos.z);

            HOTween.To(_GObj.transform, 0.8f, new TweenParms()
                .Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
                .Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f))
                .Ease(EaseType.EaseOutQuart)
                .OnComplete(StopAnim));

            HOTween.To(_shadow.transform, 0.8f, new TweenParms()
                .Prop("localPosition", new Vector3(endPoint.x, endPoint.y - 240, _shadowOPos.z))
                .Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f))
                .Ease(EaseType.EaseOutQuart)
                .OnComplete(Hide));

            ShowHomeRunEffect(origin, endPoint, center);

            HOTween.showPathGizmos = true;
        }

        /// <summary>
        /// Puts the effect root at the landing point and replays its parts. HitEffect at the origin
        /// grows to 3 and fades in 0.3 s, BreakThrough0, offset 50 in x and y, grows to 2 and
        /// fades, and BreakThrough1 at the midpoint does the same after 0.2 s. After 0.4 s,
        /// LightPoint grows while turning a full circle and Aperture grows. Each part starts again
        /// from zero scale and full alpha.
        /// </summary>
        private void ShowHomeRunEffect(Vector2 origin, Vector2 result, Vector2 center) {
            _homerEffect.SetActive(true);

            _homerEffect.transform.localPosition = new Vector3(result.x, result.y, _homerEffect.transform.localPosition.z);

            Transform firstOne = _homerEffect.transform.Find("HitEffect");
            firstOne.position = new Vector3(origin.x, origin.y, firstOne.position.z);

            firstOne.localScale = Vector3.zero;
            HOTween.To(firstOne, 0.3f, "localScale", new Vector3(3, 3, 3));

            PackedSprite firstPSprite = firstOne.GetComponent<PackedSprite>();
            firstPSprite.Color = new Color(1, 1, 1, 1);
            HOTween.To(firstPSprite, 0.3f, "Color", new Color(1, 1, 1, 0));


            Transform secondOne = _homerEffect.transform.Find("BreakThrough0");
            secondOne.position = new Vector3(origin.x + 50, origin.y + 50, secondOne.position.z);

            secondOne.localScale = Vector3.zero;
            HOTween.To(secondOne, 0.3f, "localScale", new Vector3(2, 2, 2));

            PackedSprite secondPSprite = secondOne.GetComponent<PackedSprite>();
            secondPSprite.Color = new Color(1, 1, 1, 1);
            HOTween.To(secondPSprite, 0.3f, "Color", new Color(1, 1, 1, 0));


            Transform thirdOne = _homerEffect.transform.Find("BreakThrough1");
            thirdOne.position = new Vector3(center.x, center.y, thirdOne.position.z);

            thirdOne.localScale = Vector3.zero;
            HOTween.To(thirdOne, 0.3f, new TweenParms().Prop("localScale", new Vector3(2, 2, 2)).Delay(0.2f));

            PackedSprite thirdPSprite = thirdOne.GetComponent<PackedSprite>();
            thirdPSprite.Color = new Color(1, 1, 1, 1);
            HOTween.To(thirdPSprite, 0.3f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)).Delay(0.2f));
            
            Transform LightPoint = _homerEffect.transform.Find("LightPoint");
            LightPoint.localScale = Vector3.zero;
            HOTween.To(LightPoint, 0.3f, new TweenParms().Prop("localScale", Vector3.one)
                                               .Prop("localEulerAngles", new Vector3(0, 0, LightPoint.localEulerAngles.z - 360)).Delay(0.4f));
            
            Transform Aperture = _homerEffect.transform.Find("Aperture");
            Aperture.localScale = Vector3.zero;
            HOTween.To(Aperture, 0.4f, new TweenParms().Prop("localScale", Vector3.one)
                                       .Delay(0.4f));
        }

        /// <summary>
        /// A miss has no follow-up flight; the ball vanishes where it arrived.
        /// </summary>
        private void ShowMiss() {
            StopAnim();
            Hide();
        }

        private void Show () {
            _GObj.SetActive(true);
            _shadow.SetActive(true);
        }

        private void Hide () {
            _GObj.SetActive(false);
            _shadow.SetActive(false);
            _homerEffect.SetActive(false);
        }

        private void StopAnim() {
            _PSprite.StopAnim();
        }

        /// <summary>
        /// Returns the ball and shadow to their saved positions at half scale and hides them; the
        /// next throw grows them to unit scale.
        /// </summary>
        public void Reset () {
            _GObj.transform.localPosition = _oPos;
            _shadow.transform.localPosition = _shadowOPos;

            _GObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            _shadow.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            Hide();
        }
    }
    #endregion

    #region Point Board
    /// <summary>
    /// Nine tap targets, HitPoint0 to HitPoint8, each with SelectEffect and FallingBallPoint
    /// children and a BoxCollider. Between rounds the board sits shrunk at (0, -170), and it zooms
    /// to full size for choosing.
    /// </summary>
    class HitPointBoard {
        private GameObject _GObj;
        private GameObject _helpGobj;

        private GameObject[] _hitPointArray = new GameObject[9];

        private PackedSprite[] _PSArray;

        private Sequence _openSeq;
        private Sequence _closeSeq;

        public HitPointBoard() {
        }

        public void Create(GameObject hitPointBoard) {
            _GObj = hitPointBoard;

            for(int i = 0; i < _hitPointArray.Length; i++) {
                _hitPointArray[i] = _GObj.transform.Find("HitPoint" + i).gameObject;
            }

            _helpGobj = _GObj.transform.Find("Help").gameObject;

            // The board's PackedSprites are collected once so that SetAlpha can fade them
            // together.
            _PSArray = _GObj.GetComponentsInChildren<PackedSprite>();

            Reset();
        }

        /// <summary>
        /// Returns over 1 s to the same scale and position that Reset sets.
        /// </summary>
        private void Narrow() {
            HOTween.To(_GObj.transform, 1f, "localScale", new Vector3(0.5f, 0.5f, 0.5f));
            HOTween.To(_GObj.transform, 1f, "localPosition", new Vector3(0f, -170f, 0f));
        }

        private void Zoom() {
            HOTween.To(_GObj.transform, 1f, "localScale", Vector3.one);
            HOTween.To(_GObj.transform, 1f, "localPosition", Vector3.zero);
        }

        private void ShowExplanation() {
            _helpGobj.SetActive(true);
        }

        /// <summary>
        /// The alpha arrives as the first callback parameter, 1 from Open and 0.5 from Close; each
        /// sprite tweens to white with that alpha over 0.8 s.
        /// </summary>
        private void SetAlpha(TweenEvent data) {
            float value = (float)((object[])data.parms)[0];

            for (int i = 0; i < _PSArray.Length; i++) {
                HOTween.To(_PSArray[i], 0.8f, "Color", new Color(1, 1, 1, value));
            }
        }

        public void SetTouch(bool bl) {
            for (int i = 0; i < _hitPointArray.Length; i++) {
                _hitPointArray[i].GetComponent<BoxCollider>().enabled = bl;
            }
        }

        private void HideExplanation() {
            _helpGobj.SetActive(false);
        }

        /// <summary>
        /// Zooms in, then after 0.6 s shows the help and fades the board to full opacity.
        /// </summary>
        public void Open() {
            _openSeq = new Sequence(new SequenceParms().AutoKill(true));
            _openSeq.AppendCallback(Zoom);
            _openSeq.AppendInterval(0.6f);
            _openSeq.AppendCallback(ShowExplanation);
            _openSeq.AppendCallback(SetAlpha, 1f);
            _openSeq.Play();
        }

        /// <summary>
        /// The index must be 0 to 8; the -1 held between rounds would throw here.
        /// </summary>
        public void ShowFallingBallPoint(int selectIndex) {
            _hitPointArray[selectIndex].transform.Find("FallingBallPoint").gameObject.SetActive(true);
        }

        /// <summary>
        /// Reads the target object and a show flag from the callback parameters, and toggles
        /// SelectEffect only on the matching hit point.
        /// </summary>
        private void SelectEffect(TweenEvent data) {
            GameObject targetGo = (GameObject)((object[])data.parms)[0];
            bool showOrHide = (bool)((object[])data.parms)[1];

            for (int i = 0; i < _hitPointArray.Length; i++) {
                if (_hitPointArray[i].Equals(targetGo)) {
                    _hitPointArray[i].transform.Find("SelectEffect").gameObject.SetActive(showOrHide);
                }
            }
        }

        public GameObject GetHitPointGObj(int index) {
            return _hitPointArray[index];
        }

        /// <summary>
        /// Hides the help and highlights the chosen point, then after 0.5 s fades the board to half
        /// alpha and shrinks it. The highlight stays on until Reset.
        /// </summary>
        public void Close(GameObject choosePoint) {
            _closeSeq = new Sequence(new SequenceParms().AutoKill(true));
            _closeSeq.AppendCallback(HideExplanation);
            _closeSeq.AppendCallback(SelectEffect, choosePoint, true);
            _closeSeq.AppendInterval(0.5f);
            _closeSeq.AppendCallback(SetAlpha, 0.5f);
            _closeSeq.AppendCallback(Narrow);
            _closeSeq.Play();
        }

        /// <summary>
        /// Snaps to the shrunk layout without tweening, hides the help, falling markers and
        /// highlights, and disables every collider until SetTouch(true).
        /// </summary>
        public void Reset () {
            _GObj.transform.localPosition = new Vector3(0f, -170f, 0f);
            _GObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            HideExplanation();

            for (int i = 0; i < _hitPointArray.Length; i++) {
                _hitPointArray[i].transform.Find("FallingBallPoint").gameObject.SetActive(false);
                _hitPointArray[i].transform.Find("SelectEffect").gameObject.SetActive(false);
                _hitPointArray[i].GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    #endregion

    #region Results Board
    /// <summary>
    /// Shows the round's result animation on a board that pops in, adding the homer effect and a
    /// spinning highlight for home runs.
    /// </summary>
    class ResultsBoard {
        private GameObject _Gobj;
        private GameObject _homerEffect;
        private GameObject _highlightsObj;
        private PackedSprite _PSprite;

        public ResultsBoard() {
        }

        public void Create(GameObject resultsBoard) {
            _Gobj = resultsBoard;

            _homerEffect = _Gobj.transform.Find("HomerEffect").gameObject;
            _highlightsObj = _Gobj.transform.Find("Highlights").gameObject;
            _PSprite = _Gobj.GetComponent<PackedSprite>();

            Reset();
        }

        /// <summary>
        /// The board scales from 0 to 1 over 0.4 s. Highlights are hidden first, and only a home
        /// run turns them back on.
        /// </summary>
        public void ShowAnim(string actionName) {
            _Gobj.SetActive(true);
            _highlightsObj.SetActive(false);

            _PSprite.StopAnim();
            _PSprite.PlayAnim(actionName);

            _Gobj.transform.localScale = Vector3.zero;
            HOTween.To(_Gobj.transform, 0.4f, "localScale", Vector3.one);

            if (actionName.Equals("homeRun")) {
                ShowHomerEffect();
            }
        }

        /// <summary>
        /// Restarts both the sprite animation and the legacy Animation component; the highlight
        /// spin starts after 0.7 s.
        /// </summary>
        private void ShowHomerEffect() {
            _homerEffect.SetActive(true);
            _highlightsObj.SetActive(true);

            _homerEffect.GetComponent<PackedSprite>().StopAnim();
            _homerEffect.GetComponent<PackedSprite>().PlayAnim("homerEffect");

            _homerEffect.GetComponent<Animation>().Play();

            Transform LightPoint = _highlightsObj.transform;
            LightPoint.localScale = Vector3.zero;
            HOTween.To(LightPoint, 0.4f, new TweenParms().Prop("localScale", Vector3.one)
                                                         .Prop("localEulerAngles", new Vector3(0, 0, LightPoint.localEulerAngles.z - 360)).Delay(0.7f));
        }

        /// <summary>
        /// Rewinds the Baseball_Effect clip to its start before hiding, so the next home run plays
        /// from the beginning.
        /// </summary>
        public void Reset () {
            _Gobj.SetActive(false);
            _homerEffect.GetComponent<Animation>()["Baseball_Effect"].time = 0;
            _homerEffect.SetActive(false);
        }
    }
    #endregion

    #region Score Board
    /// <summary>
    /// Holds the two score anchors and five ball icons, one per round.
    /// </summary>
    class ScoreBoard {
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private GameObject _anchorTotalScore;

        private GameObject[] _ballIconArray = new GameObject[5];

        public ScoreBoard() {
        }

        public void Create(GameObject scoreboard) {
            _Gobj = scoreboard;

            _anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
            _anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;

            for(int i = 0; i < _ballIconArray.Length; i++) {
                _ballIconArray[i] = _Gobj.transform.Find("BallIcon" + i).gameObject;
            }

            Reset();
        }

        public GameObject anchorJumpScore {
            get { return _anchorJumpScore; }
        }

        public GameObject anchorTotalScore {
            get { return _anchorTotalScore; }
        }

        /// <summary>
        /// The index is 0 to 4. The icon appears transparent and fades to opaque over 1.5 s, and
        /// stays visible across rounds until Reset at the start of a session.
        /// </summary>
        public void ShowBallIcon(int index) {
            _ballIconArray[index].SetActive(true);
            _ballIconArray[index].GetComponent<PackedSprite>().Color = new Color(1, 1, 1, 0);
            HOTween.To(_ballIconArray[index].GetComponent<PackedSprite>(), 1.5f, "Color", new Color(1, 1, 1, 1));
        }

        public void Reset () {
            for (int i = 0; i < _ballIconArray.Length; i++) {
                _ballIconArray[i].SetActive(false);
            }
        }
    }
    #endregion
}

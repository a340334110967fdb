/*
 * Runs a five-ball higher-or-lower bonus game. An opening number is shown, and each round the
 * player taps an up or down arrow, after which the next ball reveals a number that agrees with an
 * outcome the cs_BonusRewardLuckyGreen model has already decided. The ChangeStep coroutine is a
 * state machine that moves from start to choice to result, and then back to choice, on to win, or
 * to gameover. Each step hands over by calling StartCoroutine, and TouchAction only reacts while
 * the state is choice. The nested GROUP class owns one ball's arrows, sprites and tweens. Create
 * must build the scene objects before Init builds the reward model and Play starts the flow; End
 * reports the result and Close tears everything down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

/// <summary>
/// Bonus game on top of cs_AbstractBonusGameBase, reading its _middle, _foreground, _score and
/// _bonusGame_info members.
/// </summary>
public class cs_BonusGameLuckyGreen : cs_AbstractBonusGameBase
{
    /// <summary>
    /// Wraps one clover-ball slot: its up and down arrows, the ball sprite, and the number sprite.
    /// The number is a child of the clover ball, so scaling the clover ball also scales the number.
    /// </summary>
    private class GROUP
    {
        GameObject _btn_high;
        GameObject _btn_low;
        GameObject _obj_ball;
        GameObject _obj_cloverBall;
        GameObject _obj_number;

        PackedSprite _ballScript;
        PackedSprite _numberScript;

        public GROUP()
        { }

        /// <summary>
        /// Go must have children Arrow_up, Arrow_down and CloverBall, with Ball and Number under
        /// CloverBall; if any is missing, Find returns null and the .gameObject access throws. The
        /// bobbing tweens start before init hides and collapses the slot, so they keep running
        /// across later reset calls.
        /// </summary>
        public void create(GameObject Go)
        {
            _btn_high = Go.transform.Find("Arrow_up").gameObject;
            _btn_low = Go.transform.Find("Arrow_down").gameObject;
            _obj_cloverBall = Go.transform.Find("CloverBall").gameObject;
            _obj_ball = _obj_cloverBall.transform.Find("Ball").gameObject;
            _obj_number = _obj_cloverBall.transform.Find("Number").gameObject;

            _ballScript = _obj_ball.GetComponent<PackedSprite>();
            _numberScript = _obj_number.GetComponent<PackedSprite>();

            defaultAnimation();
            init();
        }

        /// <summary>
        /// Sets the hidden start state: arrows off, number fully transparent, ball opaque, and
        /// clover ball at zero scale so it stays invisible until showCloverBall. It also puts the
        /// number back at scale one after showNumber shrank it.
        /// </summary>
        private void init()
        {
            _btn_high.SetActive(false);
            _btn_low.SetActive(false);
            _numberScript.Color = new Color(1, 1, 1, 0);
            _ballScript.Color = new Color(1, 1, 1, 1);
            _obj_cloverBall.transform.localScale = Vector3.zero;
            _obj_number.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Infinite yoyo loops (-1) bob each arrow 20 units outward and the ball 10 units down from
        /// the positions captured at call time.
        /// </summary>
        private void defaultAnimation()
        {
            HOTween.To(_btn_high.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(_btn_high.transform.localPosition.x, _btn_high.transform.localPosition.y + 20.0f, _btn_high.transform.localPosition.z))
                                                                   .Ease(EaseType.EaseOutQuad).Loops(-1, LoopType.Yoyo));
            HOTween.To(_btn_low.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(_btn_low.transform.localPosition.x, _btn_low.transform.localPosition.y - 20.0f, _btn_low.transform.localPosition.z))
                                                                  .Ease(EaseType.EaseOutQuad).Loops(-1, LoopType.Yoyo));
            HOTween.To(_obj_cloverBall.transform, 1.0f, new TweenParms().Prop("localPosition", new Vector3(_obj_cloverBall.transform.localPosition.x, _obj_cloverBall.transform.localPosition.y - 10.0f, _obj_cloverBall.transform.localPosition.z))
                                                                   .Ease(EaseType.EaseInOutQuad).Loops(-1, LoopType.Yoyo));
        }

        /// <summary>
        /// Grows the clover ball from the zero scale set by init to full size over 0.5 seconds.
        /// </summary>
        public void showCloverBall()
        {
            HOTween.To(_obj_cloverBall.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInOutCubic));
        }

        public void startGuess()
        {
            _btn_high.SetActive(true);
            _btn_low.SetActive(true);
        }

        public void setGuessBtnShow(bool isShow)
        {
            _btn_high.SetActive(isShow);
            _btn_low.SetActive(isShow);
        }

        /// <summary>
        /// num selects the frame of the "number" animation. The ball squashes to 0.5 and then
        /// swells to 2 over one second, while the ball sprite stays opaque for 0.5 s and fades out
        /// over 0.7 s. This uncovers the number, which fades in from 0.5 s. The number's own shrink
        /// to 0.5 from 0.8 s cancels the parent's 2x scale, so it ends at an effective size of 2 ×
        /// 0.5 = 1.
        /// </summary>
        public void showNumber(int num)
        {
            _numberScript.PlayAnim("number", num);

            Sequence ballSeq1 = new Sequence(new SequenceParms());
            ballSeq1.Append(HOTween.To(_obj_cloverBall.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f)).Ease(EaseType.EaseInOutBack)));
            ballSeq1.Append(HOTween.To(_obj_cloverBall.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(2.0f, 2.0f, 2.0f)).Ease(EaseType.EaseInOutCubic)));
            ballSeq1.Play();

            Sequence ballSeq2 = new Sequence(new SequenceParms());
            ballSeq2.Append(HOTween.To(_ballScript, 0.5f, new TweenParms().Prop("Color", new Color(1, 1, 1, 1))));
            ballSeq2.Append(HOTween.To(_ballScript, 0.7f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)).Ease(EaseType.EaseInOutCubic)));
            ballSeq2.Play();

            HOTween.To(_numberScript, 1f, new TweenParms().Prop("Color", new Color(1, 1, 1, 1)).Delay(0.5f));
            HOTween.To(_obj_number.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f)).Delay(0.8f));
        }

        /// <summary>
        /// Restores only visibility, colour and scale; the looping bob tweens from defaultAnimation
        /// keep running.
        /// </summary>
        public void reset()
        {
            init();
        }
    }

    /// <summary>
    /// Steps of the ChangeStep state machine; _state holds the current step and gates touch input.
    /// </summary>
    private enum proc
    {
        start = 0,
        choice = 1,
        result = 2,
        win = 3,
        gameover = 4,
    }

    private cs_BonusRewardLuckyGreen _bonusRewardLuckyGreen;

    /// <summary>
    /// Index 0 shows the opening number, and each round uses the slot at its own round number, so
    /// round 1 uses index 1.
    /// </summary>
    GROUP[] _mainObj = new GROUP[5];

    // VARIABLES
    private const int CHOICE_HIGH = 0;
    /// <summary>
    /// After a tap, _choice holds one of these values; it is -1 before any tap. TouchAction writes
    /// the literals 0 and 1, which match these constants.
    /// </summary>
    private const int CHOICE_LOW  = 1;

    private GameObject _man;
    private GameObject _manShadow;

    private GameObject _treasureBowl;
    private GameObject _moneyAnim;
    private GameObject _moneyAnim1;

    private GameObject _lightEffect_circle;
    private GameObject[] _lightEffect = new GameObject[10];
    /// <summary>
    /// Peak scale for each of the ten _lightEffect objects at the same index, used by the win
    /// pop-in.
    /// </summary>
    private float[] _lightEffectScale = new float[] { 0.5f, 1f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.75f, 1f };

    private GameObject _boardScore;

    private proc _state;
    /// <summary>
    /// Stays 0 while the opening number is shown, then counts up from 1 as the choice step
    /// increments it.
    /// </summary>
    private int _round;
    /// <summary>
    /// Number currently on display; the next draw must land above or below it.
    /// </summary>
    private int _curNum;
    private int _choice = -1;
    /// <summary>
    /// On-screen running tally shown on _boardScore; the reward model keeps its own total through
    /// AddPlayerGotScore.
    /// </summary>
    private int _totalScore;

    // LUCKYGREEN GAME PROCESS
    private void Start()
    {
        // If nothing has created the game by the time Unity calls Start, the game initialises
        // itself with these fixed level, play and reward parameters.
        if (!_isCreate)
        {
            int[] playerParams = new int[] { 800, 4, 100, 8 };
            Init(1, 4, playerParams, 10);
        }
    }

    /// <summary>
    /// Each step ends by starting a fresh ChangeStep coroutine instead of yielding to it, so the
    /// calling coroutine finishes right after handing over. _state is set before the first yield,
    /// so TouchAction sees the new state as soon as StartCoroutine returns.
    /// </summary>
    private IEnumerator ChangeStep(proc step)
    {
        _state = step;
        switch (_state)
        {
            // The man plays his entrance and slides to his stage position. The balls then pop in
            // 0.15 s apart before slot 0 shows the opening number.
            case proc.start:
                yield return new WaitForSeconds(0.5f);
                _man.GetComponent<PackedSprite>().PlayAnim("appear");
                HOTween.To(_man.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(-660.0f, -380.0f, -5.0f)));
                HOTween.To(_manShadow.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(-530.0f, -375.0f, 0.0f)));
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < _mainObj.Length; i++)
                {
                    _mainObj[i].showCloverBall();
                    yield return new WaitForSeconds(0.15f);
                }

                // With _round at 0 the range collapses to one value: for GetTotalSuccessRound 4 or
                // 3 it is 5..5, so the opening number is 5. Integer Random.Range excludes its
                // upper bound, hence the + 1.
                _curNum = UnityEngine.Random.Range((int)getMinAndMaxRange().x, (int)getMinAndMaxRange().y + 1);
                _mainObj[_round].showNumber(_curNum);
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);

                yield return new WaitForSeconds(1f);

                StartCoroutine(ChangeStep(proc.choice));
                break;
            //遊玩
            case proc.choice:
                // Incrementing here moves play onto the next slot. Once _round exceeds
                // GetTotalRound, the game ends without another guess.
                _round = _round + 1;
                if (_round > _bonusRewardLuckyGreen.GetTotalRound)
                {
                    StartCoroutine(ChangeStep(proc.gameover));
                    yield break;
                }
                _mainObj[_round].setGuessBtnShow(true);
                break;
            //判斷
            case proc.result:
                // The arrows are hidden first, so this slot cannot be tapped again while the
                // result plays out.
                _mainObj[_round].setGuessBtnShow(false);

                // The reward model decides whether the guess is right for this round (zero-based,
                // hence _round - 1), not the player's choice. The drawn number is then made to
                // agree with that outcome.
                bool pass = _bonusRewardLuckyGreen.IsSuccess((_round - 1));

                // max is an exclusive bound for Random.Range. For example, with
                // GetTotalSuccessRound 4 and round 1, min is 4 and max is 7 (numbers 4..6); after
                // an opening 5, a passing HIGH draws 6 and a passing LOW draws 4.
                int nextNum = 0;
                int min = (int)getMinAndMaxRange().x;
                int max = (int)getMinAndMaxRange().y + 1;
                if (pass)
                {
                    if (_choice == CHOICE_HIGH)
                        nextNum = UnityEngine.Random.Range(_curNum + 1, max);
                    else if (_choice == CHOICE_LOW)
                        nextNum = UnityEngine.Random.Range(min, _curNum);
                }
                else
                {
                    // On a fail, the number goes the opposite way from the choice: below _curNum
                    // (starting from 1) for HIGH, or above it (up to 9) for LOW. The round range
                    // is ignored.
                    if (_choice == CHOICE_HIGH)
                        nextNum = UnityEngine.Random.Range(1, _curNum);
                    else if (_choice == CHOICE_LOW)
                        nextNum = UnityEngine.Random.Range(_curNum + 1,10);
                }
                if (GameConfig.DEBUG)
                    Debug.LogError("round" + _round + ",  result = " + pass + ",  min = " + min + ",  mzx = " + (max - 1));

                if (GameConfig.DEBUG)
                    Debug.LogError("_curNum(前一次)" + _curNum + ",  nextNum(本次) = " + nextNum);

                // The new number becomes the reference for the next round.
                _curNum = nextNum;
                _mainObj[_round].showNumber(_curNum);

                yield return new WaitForSeconds(1f);

                if (pass)
                {
                    // On a pass, this round's score pops up and is added to the on-screen tally,
                    // and the same amount is added to the model. The man then steps 25 units left
                    // and hops twice, with two 120-unit up-and-back tweens starting at 0.1 s and
                    // 0.6 s.
                    ScoreJump(1, (_round - 1));

                    _bonusRewardLuckyGreen.AddPlayerGotScore(_bonusRewardLuckyGreen.GetScore(_round - 1));

                    _man.transform.localPosition = new Vector3(_man.transform.localPosition.x - 25.0f, _man.transform.localPosition.y, _man.transform.localPosition.z);
                    _man.GetComponent<PackedSprite>().PlayAnim("success");

                    // The hop target is taken from the position after the 25-unit shift, and
                    // Loops(2, YoyoInverse) brings him back down to it.
                    HOTween.To(_man.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(_man.transform.localPosition.x, _man.transform.localPosition.y + 120.0f, _man.transform.localPosition.z)).Delay(0.1f).Loops(2, LoopType.YoyoInverse));
                    HOTween.To(_man.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(_man.transform.localPosition.x, _man.transform.localPosition.y + 120.0f, _man.transform.localPosition.z)).Delay(0.6f).Loops(2, LoopType.YoyoInverse));

                    // The last round goes straight to win without undoing the 25-unit shift, and
                    // the win step moves the man back. Otherwise the shift is undone after the
                    // hops, before the next choice.
                    if (_round == _bonusRewardLuckyGreen.GetTotalRound)
                    {
                        StartCoroutine(ChangeStep(proc.win));
                    }
                    else
                    {
                        yield return new WaitForSeconds(1.25f);
                        _man.transform.localPosition = new Vector3(_man.transform.localPosition.x + 25.0f, _man.transform.localPosition.y, _man.transform.localPosition.z);
                        yield return new WaitForSeconds(0.25f);
                        StartCoroutine(ChangeStep(proc.choice));
                    }
                }
                else
                {
                    // On a fail, the fail score is shown in purple and added to the model. The man
                    // steps 25 units right for the fail animation and back, and then the game
                    // ends.
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
                    ScoreJump(2, 0);

                    _bonusRewardLuckyGreen.AddPlayerGotScore(_bonusRewardLuckyGreen.GetFailScore);

                    _man.transform.localPosition = new Vector3(_man.transform.localPosition.x + 25.0f, _man.transform.localPosition.y, _man.transform.localPosition.z);
                    _man.GetComponent<PackedSprite>().PlayAnim("fail");
                    yield return new WaitForSeconds(1.2f);
                    _man.transform.localPosition = new Vector3(_man.transform.localPosition.x - 25.0f, _man.transform.localPosition.y, _man.transform.localPosition.z);
                    yield return new WaitForSeconds(0.3f);

                    StartCoroutine(ChangeStep(proc.gameover));
                }
                break;
            //成功
            case proc.win:
                // Staggered reward effects: the bowl first, the first money animation 0.75 s
                // later, and the second money animation 0.5 s after that.
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);
                _treasureBowl.GetComponent<PackedSprite>().PlayAnim("anim");
                yield return new WaitForSeconds(0.75f);
                _moneyAnim.GetComponent<PackedSprite>().PlayAnim("anim");
                yield return new WaitForSeconds(0.5f);
                _moneyAnim1.GetComponent<PackedSprite>().PlayAnim("anim");
                // Undoes the 25-unit left step made on the final successful round.
                _man.transform.localPosition = new Vector3(_man.transform.localPosition.x + 25.0f, _man.transform.localPosition.y, _man.transform.localPosition.z);

                anim_lightEffectCircle();
                // Each light pops from zero to its _lightEffectScale value and back to zero (two
                // YoyoInverse loops of 0.3 s each), with starts 0.15 s apart.
                for (int i = 0; i < _lightEffect.Length; i++)
                {
                    float scale = _lightEffectScale[i];
                    HOTween.To(_lightEffect[i].transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(scale, scale, 1)).Loops(2, LoopType.YoyoInverse));
                    yield return new WaitForSeconds(0.15f);
                }

                yield return new WaitForSeconds(1f);

                StartCoroutine(ChangeStep(proc.gameover));
                break;
            //結束
            case proc.gameover:
                // One-second pause before End reports the result.
                yield return new WaitForSeconds(1f);
                End();
                break;
        }
    }

    /// <summary>
    /// Returns the number range allowed for the current round r, with x as the inclusive minimum
    /// and y as the inclusive maximum. For GetTotalSuccessRound 4 the range is 5-r..5+r, so round 1
    /// gives 4..6. Any other value m gives m-r+2..8-m+r, so 3 yields the same range as 4, and 2
    /// gives 4-r..6+r (round 0: 4..6).
    /// </summary>
    private Vector2 getMinAndMaxRange()
    {
        Vector2 result;
        int maxRound = _bonusRewardLuckyGreen.GetTotalSuccessRound;

        if (GameConfig.DEBUG)
            Debug.Log("maxRound = " + maxRound);

        int min = 0;
        int max = 0;

        if (maxRound == 4)
        {
            min = maxRound - (_round - 1);
            max = 9 - maxRound + _round;
        }
        else
        {
            min = maxRound - (_round - 1) + 1;
            max = 9 - maxRound + _round - 1;
        }
        result = new Vector2(min, max);

        return result;
    }
    /// <summary>
    /// Sweeps the circle glow along a curved three-point path while it grows from 0.5 to 2 over 1.5
    /// s, and runs resetEffectCircle when the scale tween completes.
    /// </summary>
    private void anim_lightEffectCircle()
    {
        Vector3[] path = new Vector3[3];
        path[0] = new Vector3(400f, 10f, _lightEffect_circle.transform.localPosition.z);
        path[1] = new Vector3(-60f, 15f, _lightEffect_circle.transform.localPosition.z);
        path[2] = new Vector3(-390f, -300f, _lightEffect_circle.transform.localPosition.z);
        HOTween.To(_lightEffect_circle.transform, 1.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path, PathType.Curved)).Ease(EaseType.Linear));
        HOTween.To(_lightEffect_circle.transform, 1.5f, new TweenParms().Prop("localScale", new Vector3(2f, 2f, 2f)).Ease(EaseType.Linear).OnComplete(resetEffectCircle));
    }

    /// <summary>
    /// Returns the circle to the path's first point and to the 0.5 scale that Create gives it,
    /// ready for the next win.
    /// </summary>
    private void resetEffectCircle()
    {
        _lightEffect_circle.transform.localPosition = new Vector3(400f, 10f, _lightEffect_circle.transform.localPosition.z);
        _lightEffect_circle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }

    #region 加分

    /// <summary>
    /// type 1 shows the success score of the given zero-based round in yellow and plays a sound.
    /// type 2 shows the fail score in purple. Any other type pops a yellow 0. In every case the
    /// amount is added to _totalScore and the board is refreshed.
    /// </summary>
    private void ScoreJump(int type, int round)
    {
        int numberScore = 0;

        switch (type)
        {
            case 1: numberScore = _bonusRewardLuckyGreen.GetScore(round); break;
            case 2: numberScore = _bonusRewardLuckyGreen.GetFailScore; break;
            default: break;
        }

        GameObject scoreAnchor = _foreground.transform.Find("ScoreBoard/AnchorJumpScore").gameObject;

        // A new clone of the _score template is made for each pop and placed at the jump anchor
        // with unit scale.
        GameObject _effectScore = (GameObject)GameObject.Instantiate(_score);
        _effectScore.transform.parent = scoreAnchor.transform;
        _effectScore.transform.localScale = Vector3.one;
        _effectScore.transform.localPosition = Vector3.zero;

        if (type != 2)
            SetScoreColorByStr(_effectScore, "yellow");
        else
            SetScoreColorByStr(_effectScore, "purple");

        ShowScore(_effectScore, numberScore, "WestEffectPop");

        _totalScore += numberScore;
        ShowScore(_boardScore, _totalScore);
        if (type == 1)
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
    }

    #endregion

    // ----- override -----  
    public override void Create()
    {
        // Builds and caches the scene references once; _isCreate lets Start and Init skip a second
        // build.
        _isStart = false;
        _isCreate = true;

        HOTween.Init(true, true, true);

        HideScore(_score, 10);

        // Main
        for (int i = 0; i < _mainObj.Length; i++)
        {
            // Slots are looked up by the names Group01 to Group05 under _middle.
            GameObject tempObj = _middle.transform.Find("Group0" + (i + 1).ToString()).gameObject;
            _mainObj[i] = new GROUP();
            _mainObj[i].create(tempObj);
        }

        _man = _middle.transform.Find("Man").gameObject;
        _manShadow = _middle.transform.Find("Shadow").gameObject;

        _treasureBowl = _middle.transform.Find("TreasureBowl").gameObject;
        _moneyAnim = _middle.transform.Find("MoneyAnim").gameObject;
        _moneyAnim1 = _middle.transform.Find("MoneyAnim1").gameObject;

        for (int i = 0; i < _lightEffect.Length; i++)
        {
            // Names run from 00 to 09. Each light starts at zero scale so it stays hidden until
            // the win pop-in.
            _lightEffect[i] = _middle.transform.Find("LightEffect/0" + i.ToString()).gameObject;
            _lightEffect[i].transform.localScale = Vector3.zero;
        }
        _lightEffect_circle = _middle.transform.Find("LightEffect/Circle").gameObject;
        _lightEffect_circle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        GameObject u1scoreAnchor = _foreground.transform.Find("ScoreBoard/AnchorTotalScore").gameObject;
        // The total-score display is its own clone of the _score template under the total anchor,
        // starting at 0.
        _boardScore = (GameObject)GameObject.Instantiate(_score);
        _boardScore.transform.parent = u1scoreAnchor.transform;
        _boardScore.transform.localPosition = Vector3.zero;
        _boardScore.transform.localScale = Vector3.one;
        ShowScore(_boardScore, 0);

    }

    /// <summary>
    /// Creates the scene on first use, then builds a new reward model from the given parameters
    /// before running the base class initialisation.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate)
            Create();

        _bonusRewardLuckyGreen = new cs_BonusRewardLuckyGreen(gameLevel, gamePlay, rewardParams, maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    /// <summary>
    /// Input is ignored unless the state is choice. Because ChangeStep sets the result state before
    /// its first yield, a second tap in the same round is dropped.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if (_state != proc.choice)
            return;

        GameObject hitGo = Param._gameObject;

        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                // The arrow names are "Arrow_up" and "Arrow_down". Dropping the first six
                // characters leaves "up" or "down", and any other name is ignored.
                string tempname = hitGo.name.Substring(6);
                if (tempname == "up")
                {
                    _choice = 0;
                    StartCoroutine(ChangeStep(proc.result));
                    Debug.Log("touch! UP");
                }
                else if (tempname == "down")
                {
                    _choice = 1;
                    StartCoroutine(ChangeStep(proc.result));
                    Debug.Log("touch! DOWN");
                }
                break;
            case "Up":
                break;
        }
    }

    /// <summary>
    /// Entry point of the flow; Init must have run first so that the reward model exists.
    /// </summary>
    public override void Play()
    {
        _isStart = true;
        _state = proc.start;
        StartCoroutine(ChangeStep(_state));
    }

    /// <summary>
    /// Shows the final score and line bet from the model and sends the collected total. _isStart is
    /// cleared before CheckSkipEnd starts.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(_bonusRewardLuckyGreen.GetPlayerGotScore(), _bonusRewardLuckyGreen.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardLuckyGreen.GetPlayerNowTotalReward());
        _isStart = false;

        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Resets the visuals, sends the leave message, drops the reward model and returns to the slot
    /// view. Init must run again before Play, End or SetAutoEndScore can use the model.
    /// </summary>
    public override void Close()
    {
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardLuckyGreen.GetPlayerNowTotalReward());
        _bonusRewardLuckyGreen = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Restores the pre-play look and counters, and puts the man back at the position the start
    /// step tweens him from. _state is not changed here.
    /// </summary>
    public override void Reset()
    {
        for (int i = 0; i < _mainObj.Length; i++)
        {
            _mainObj[i].reset();
        }

        for (int i = 0; i < _lightEffect.Length; i++)
        {
            _lightEffect[i].transform.localScale = Vector3.zero;
        }

        _man.transform.localPosition = new Vector3(-876f, -210f, 0f);

        _round = 0;
        _curNum = 0;
        _choice = -1;
        _totalScore = 0;
        ShowScore(_boardScore, 0);

        _bonusGame_info.SetStartInfo();
    }

    public override void SetAutoEndScore()
    {
        _bonusRewardLuckyGreen.SetPlayerAutoScore();
    }
}

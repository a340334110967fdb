/*
 * Runs a Unity bonus round in which the player taps one of three driftwood pieces over and over,
 * and each tap either lays a board to the next island and adds a step score or sinks the board and
 * ends the round. Play starts looping wave tweens and then a chain of SetState coroutines; each
 * state waits and then starts the next state's coroutine, and STATE_SELECT ends the chain until
 * TouchAction gets an "Up" touch. Nested helpers own the scene objects: NPC animates the prince
 * and elf, MoveManager scrolls one anchor that carries the islands and boards, and ProgressBar,
 * ScoreBoard and DriftwoodManager drive the interface. cs_BonusRewardSnowWhite holds the step
 * limit and the score. Create must run before any state (Init calls it when needed), and Reset
 * puts every object back in its start layout.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cs_BonusGameSnowWhite : cs_AbstractBonusGameBase {

    /// <summary>
    /// State codes passed to SetState. The flow is APPEAR, IDLE, FLOATWOOD, SELECT, then TRANSITION
    /// after a tap; from there it goes either to WALKING (back to IDLE, or to FINAL at the last
    /// step) or to SHOCK and then LOSE.
    /// </summary>
    private const int STATE_IDLE = 0;
    private const int STATE_APPEAR = 1;
    private const int STATE_FLOATWOOD = 2;
    private const int STATE_SELECT = 3;
    private const int STATE_WALKING = 4;
    private const int STATE_FINAL = 5;
    private const int STATE_SHOCK = 6;
    private const int STATE_LOSE = 7;
    private const int STATE_TRANSITION = 8;

    private int _state = 0;

    /// <summary>
    /// Number of boards laid so far. Only STATE_TRANSITION increments it; it is compared with
    /// _totalSteps (successes allowed) and with _MAX_STEPS (the step that reaches the end island).
    /// </summary>
    private int _steps = 0;
    private int _totalSteps = 0;
    private const int _MAX_STEPS = 9;
    private GameObject _totalScore;
    private GameObject _GobjWin;

    private Transform[] _Waves;
    private Tweener[] _TwWaves;

    /// <summary>
    /// Driftwood index taken from the tapped object's name; stays -1 until the first tap of a
    /// round.
    /// </summary>
    private int _selectIndex = -1;

    /// <summary>
    /// Gap code for the island ahead. It is drawn one board early and serves both as the next
    /// board's length and as the index into MoveManager._islandsX, so it must stay within 0 to 2.
    /// </summary>
    private int _distance = 0;

    // cs_BonusGameSnowWhite元件
    private NPC _prince;
    private NPC _elf;
    private MoveManager _moveManager;
    private ProgressBar _progressBar;
    private ScoreBoard _scoreBoard;
    private DriftwoodManager _driftwoodManager;
    private cs_BonusRewardSnowWhite _bonusRewardSnowWhite;

    void Start() {

        // Without an outside Init before the first frame, the game builds and starts itself with
        // placeholder reward values.
        if (!_isCreate) {
            int[] rewardParams = { 500, 1, 50, 9 };
            Init(1, 0, rewardParams, 30);   // rewardParams：Mock值
        }
	
	}

    //房間載入
    public override void Create() {

        // Finds scene children by name under _middle, _foreground and _background and wraps them
        // in helper objects; each helper's Create also resets it to its start layout.
        _isStart = false;
        HOTween.Init(true, true, true);

        HideScore(_score, 10); //先隱藏，之後會使用

        // cs_BonusGameSnowWhite元件
        _prince = new NPC();
        _prince.Create(_middle.transform.Find("AnchorPrince").Find("Prince").gameObject);

        _elf = new NPC();
        _elf.Create(_foreground.transform.Find("Elf").gameObject);

        _moveManager = new MoveManager();
        _moveManager.Create(
            _middle.transform.Find("AnchorMove"),
            _middle.transform.Find("Island0"),
            _middle.transform.Find("Island1"),
            _middle.transform.Find("Island2"),
            _middle.transform.Find("Wood0"),
            _middle.transform.Find("Wood1"),
            _middle.transform.Find("IslandStart"),
            _middle.transform.Find("IslandEnd"),
            _middle.transform.Find("SprayEffect"),
            _middle.transform.Find("Radiance")
        );

        _progressBar = new ProgressBar();
        _progressBar.Create(_foreground.transform.Find("ProgressBar").gameObject);

        _driftwoodManager = new DriftwoodManager();
        _driftwoodManager.Create(
            _background.transform.Find("Driftwood0").gameObject,
            _background.transform.Find("Driftwood1").gameObject,
            _background.transform.Find("Driftwood2").gameObject
        );

        _scoreBoard = new ScoreBoard();
        _scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);

        // 總分數
        _totalScore = Instantiate(_score) as GameObject;
        // The running total is a copy of the _score template, parented to the score board anchor
        // with zero offset and unit scale, and it starts at 0.
        _totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
        _totalScore.transform.localPosition = Vector3.zero;
        _totalScore.transform.localScale = Vector3.one;
        ShowScore(_totalScore, 0);

        // Win
        _GobjWin = _foreground.transform.Find("Win").gameObject;
        _GobjWin.SetActive(false);

        // Marks creation done so Start and Init do not build the helpers a second time.
        _isCreate = true;

    }

    //重設資料
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {

        // Create runs before the reward object is built, so the first Init on an unbuilt game
        // still finds every helper in place.
        if (!_isCreate) {
            Create();
        }

        _bonusRewardSnowWhite = new cs_BonusRewardSnowWhite(gameLevel, gamePlay, rewardParams, maxContainerNum);

        // The first island gap is fixed at 2; later gaps are drawn after each board.
        _distance = 2;
        // Taps succeed while _steps is below this value. With a value of 9 or more, the round
        // reaches _MAX_STEPS and ends in a win; with a smaller value, the tap after the last
        // success sinks.
        _totalSteps = _bonusRewardSnowWhite.GetTotalSteps();

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

    }

    //遊戲開始
    public override void Play() {

        _isStart = true;

        // Waves start moving before the prince appears; Reset pauses them again.
        WavesManager();
        StartCoroutine(SetState(STATE_APPEAR));

    }

    //setter遊戲流程state
    private IEnumerator SetState(int state) {

        // Each state runs in its own coroutine and hands over by starting a new SetState. The old
        // coroutine ends at its break, so only the newest state's code keeps running.
        _state = state;

        switch (_state) {

            case STATE_IDLE:

                // IDLE is the pause before each new choice: the prince stops bobbing, the elf
                // casts, and then the driftwood rises.
                _prince.Action("wait");
                _elf.Action("cast");

                yield return new WaitForSeconds(0.5f);

                StartCoroutine(SetState(STATE_FLOATWOOD));

                break;

            case STATE_APPEAR:

                // The prince's anchor walks in to its start spot over 2 s; the 2.5 s wait lets
                // that finish before IDLE.
                _prince.Action("move", 1);
                _elf.Action("wait");

                yield return new WaitForSeconds(2.5f);

                StartCoroutine(SetState(STATE_IDLE));

                break;

            case STATE_FLOATWOOD:

                // The pieces surface 0.3 s apart, about 0.6 s in all, so the 1 s wait covers the
                // last one before the hint appears and touch is enabled.
                _driftwoodManager.ShowAll();

                yield return new WaitForSeconds(1f);

                _progressBar.IsShowHelp(true);
                StartCoroutine(SetState(STATE_SELECT));

                break;

            case STATE_SELECT:

                // SELECT starts no further state; the chain resumes only from TouchAction.
                _driftwoodManager.OpenTouch();

                break;

            case STATE_WALKING:

                // At _MAX_STEPS, the anchor scrolls to the end island over 0.75 s while the prince
                // bobs in place; then the prince's own anchor tweens to its end position.
                if (_steps == _MAX_STEPS) {

                    _moveManager.MoveEnd();
                    _prince.Action("move", -1);

                    yield return new WaitForSeconds(0.75f);

                    _prince.Action("move", 0);

                } else {

                    // On a normal step, the prince bobs while the anchor scrolls until the island
                    // just reached sits where the start island stood.
                    _prince.Action("move", -1);
                    _moveManager.Move();

                }

                // The icon advances one 70-unit step per walk, so nine walks move it 630 from its
                // start.
                _progressBar.MoveIcon();

                yield return new WaitForSeconds(1.5f);

                // Leftover driftwood is hidden only after the walk; the chosen piece has already
                // hidden itself when its reverse animation ended.
                _driftwoodManager.HideAll();

                if (_steps == _MAX_STEPS) {

                    StartCoroutine(SetState(STATE_FINAL));

                } else {

                    StartCoroutine(SetState(STATE_IDLE));

                }

                break;

            case STATE_FINAL:

                // 放音效
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

                // 總分數
                _bonusRewardSnowWhite.AddPlayerGotScore(_bonusRewardSnowWhite.GetScorePerStep());
                // The final state adds one more step score on top of the one added in the
                // TRANSITION that laid the ninth board, then shows the total.
                ShowScore(_totalScore, _bonusRewardSnowWhite.GetPlayerGotScore());
                yield return new WaitForSeconds(0.3f);

                //win動畫
                Win();
                yield return new WaitForSeconds(1.5f);

                // Both the win path and LOSE end through End, so reporting and collecting work the
                // same way for either outcome.
                End();

                break;

            case STATE_SHOCK:

                // Shock moves the prince to a fixed spot; NPC.Reset puts it back.
                _prince.Action("shock");

                yield return new WaitForSeconds(1.5f);

                StartCoroutine(SetState(STATE_LOSE));

                break;

            case STATE_LOSE:

                //放音效
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);

                End();

                break;

            case STATE_TRANSITION:

                // Hides the hint and plays the chosen piece's reverse surfacing. After the elf's
                // cast, success is decided by comparing _steps with _totalSteps.
                _progressBar.IsShowHelp(false);

                _driftwoodManager.Select(_selectIndex);

                yield return new WaitForSeconds(0.6f);

                _elf.Action("cast");
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_1", false);

                yield return new WaitForSeconds(0.5f);

                if (_steps < _totalSteps) {

                    // For the first board, ShowBoardwalk fixes the position at 120 whatever length
                    // is drawn; the length still goes to the board's animation call.
                    if (_steps == 0) {
                        //有特別處理，是木頭特別長
                        int len = cs_random.RandomInt(0, 2);
                        _moveManager.ShowBoardwalk(len, _steps);

                    } else {

                        // The board that completes the ninth step always gets length 2, whatever
                        // gap was drawn after the previous board.
                        if (_steps + 1 == _MAX_STEPS) {

                            _distance = 2;

                        }

                        _moveManager.ShowBoardwalk(_distance, _steps);

                    }
                    _steps++;

                    // The gap for the next island is drawn here. After the last allowed success
                    // short of _MAX_STEPS, the range starts at 1 instead of 0; for example, with
                    // _totalSteps 4 the gap after the fourth board comes from RandomInt(1, 2). The
                    // sinking branch later uses this gap minus one as its upper bound.
                    if (_steps == _totalSteps && _steps < _MAX_STEPS) {

                        _distance = cs_random.RandomInt(1, 2);

                    } else {

                        _distance = cs_random.RandomInt(0, 2);

                    }

                    // After eight boards, the end island is placed instead of a normal island; at
                    // nine nothing new is placed, because FINAL follows.
                    if (_steps == (_MAX_STEPS - 1)) {

                        _moveManager.ShowIslandEnd();

                    } else if (_steps < (_MAX_STEPS - 1)) {

                        // Otherwise the next island in the three-island cycle is placed
                        // _islandsX[_distance] to the right of the current one.
                        _moveManager.SetNextIsland(_distance);

                    }

                    yield return new WaitForSeconds(1f);

                    //放音效
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

                    // 總分數
                    _bonusRewardSnowWhite.AddPlayerGotScore(_bonusRewardSnowWhite.GetScorePerStep());
                    ShowScore(_totalScore, _bonusRewardSnowWhite.GetPlayerGotScore());

                    // The score and the total are updated before the walk starts.
                    StartCoroutine(SetState(STATE_WALKING));


                } else {

                    //結束
                    if (_steps + 1 == _MAX_STEPS) {

                        // When the failed board would have been the ninth, the sink length comes
                        // from RandomInt(0, 1).
                        _distance = cs_random.RandomInt(0, 1);
                        _moveManager.ShowBoardwalkDrown(_distance, _steps);

                    } else {

                        // Otherwise the upper bound is one below the gap already drawn for the
                        // island ahead.
                        _distance = cs_random.RandomInt(0, (_distance - 1));
                        _moveManager.ShowBoardwalkDrown(_distance, _steps);

                    }

                    yield return new WaitForSeconds(1f);

                    // The sink takes 0.3 s up and then 0.6 s down, about 0.9 s in all, so the 1 s
                    // wait lets it finish before SHOCK.
                    StartCoroutine(SetState(STATE_SHOCK));

                }

                break;

        }

    }

    //wi~n
    private void Win() {

        // The win sprite fades from transparent to opaque over 0.5 s; STATE_FINAL waits 1.5 s
        // after this before calling End.
        _GobjWin.SetActive(true);
        _GobjWin.GetComponent<PackedSprite>().Color = new Color(1, 1, 1, 0);
        HOTween.To(_GobjWin.GetComponent<PackedSprite>(), 0.5f, "Color", new Color(1, 1, 1, 1));

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);

    }

    //設置waves
    private void WavesManager() {

        int i = 0;

        // Wave transforms and tweens are built once, on the first Play; later calls only restart
        // them.
        if (_Waves == null) {

            _Waves = new Transform[4];
            _TwWaves = new Tweener[_Waves.Length];

            // wave0
            i = 0;
            // Wave0 sits under the foreground and Wave1 to Wave3 under the background. Each drifts
            // 30 units right and back forever, each with its own random duration of 1 to 5 s.
            _Waves[i] = _foreground.transform.Find("Wave" + i.ToString());

            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", new Vector3(_Waves[i].localPosition.x + 30, _Waves[i].localPosition.y, _Waves[i].localPosition.z));
            parms.Ease(EaseType.Linear);
            parms.Loops(-1, LoopType.Yoyo);

            _TwWaves[i] = HOTween.To(_Waves[i], UnityEngine.Random.Range(1f, 5f), parms);

            // wave1 ~ 3
            for (i = 1; i < _Waves.Length; i++) {

                _Waves[i] = _background.transform.Find("Wave" + i.ToString());

                parms = new TweenParms();
                parms.Prop("localPosition", new Vector3(_Waves[i].localPosition.x + 30, _Waves[i].localPosition.y, _Waves[i].localPosition.z));
                parms.Ease(EaseType.Linear);
                parms.Loops(-1, LoopType.Yoyo);

                _TwWaves[i] = HOTween.To(_Waves[i], UnityEngine.Random.Range(1f, 5f), parms);

            }

        }

        // Restart followed by Play returns every wave to its start offset before it moves again.
        for (i = 0; i < _TwWaves.Length; i++) {

            _TwWaves[i].Restart();
            _TwWaves[i].Play();

        }

    }

    public override void TouchAction(cs_TouchBoxParam Param) {

        GameObject Gobj = Param._gameObject;
        switch (Param._mouseMode) {

            case "Drag":

                break;

            case "Down":

                break;

            case "Up":

                _driftwoodManager.CloseTouch();

                // Create names the pieces "Driftwood0" to "Driftwood2", so skipping the first nine
                // characters leaves the index; for example, "Driftwood2" gives 2. The colliders
                // are disabled before the transition, and OpenTouch in the next SELECT turns them
                // back on.
                _selectIndex = int.Parse(Gobj.name.Substring(9));

                StartCoroutine(SetState(STATE_TRANSITION));

                break;

        }

    }

    //done
    public override void End() {

        // Sends the player's score and line bet to the info panel and the total reward to the
        // collect request. It then starts CheckSkipEnd by name, so a coroutine method with that
        // name must exist in this class's hierarchy.
        _bonusGame_info.SetEndInfo(_bonusRewardSnowWhite.GetPlayerGotScore(), _bonusRewardSnowWhite.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardSnowWhite.GetPlayerNowTotalReward());
        _isStart = false;

        StartCoroutine("CheckSkipEnd");

    }

    //reset
    public override void Reset() {

        // Rewinds the play state and scene layout but keeps _totalSteps and the reward object,
        // which only Init replaces.
        _steps = 0;
        _selectIndex = -1;
        _distance = 0;

        _GobjWin.SetActive(false);

        _state = STATE_IDLE;

        _prince.Reset();

        if (_TwWaves != null) {

            for (int i = 0; i < _TwWaves.Length; i++) {

                _TwWaves[i].Pause();

            }

        }

        _elf.Reset();

        _moveManager.Rest();

        _progressBar.Reset();

        _driftwoodManager.Reset();

        ShowScore(_totalScore, 0);

        _bonusGame_info.SetStartInfo();

    }

    //請求關閉Bonus Game。
    public override void Close() {

        // Reset runs first, and the leave request still reads the reward before it is dropped.
        // After this, another Init is needed before any reward method can be used.
        Reset();

        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardSnowWhite.GetPlayerNowTotalReward());

        _bonusRewardSnowWhite = null;

        cs_slot_main.getInstance.ShowSlot();

    }

    //@override
    public override void SetAutoEndScore() {

        _bonusRewardSnowWhite.SetPlayerAutoScore();

    }

    #region kiteSpecial

    // NPC
    private class NPC {

        /// <summary>
        /// Prince anchor targets: Move(1) tweens the anchor to the start position and Move(0) to
        /// the end position. _princeOPos is the prince's offset under the anchor and the base of
        /// its bob.
        /// </summary>
        private Vector3 _anchorStartPos = new Vector3(-350, 0, -10);
        private Vector3 _anchorEndPos = new Vector3(350, 0, -10);
        private Vector3 _princeOPos = new Vector3(0, -70, 0);

        private GameObject _Gobj;
        private PackedSprite _PSEffect;

        private GameObject _anchor;
        private PackedSprite _PSprite;
        private Vector3 _OPos;

        private Tweener _TwMoveEffect;

        public NPC() { }

        public void Create(GameObject NPC) {

            _Gobj = NPC;

            // The kind of NPC is told by its name. "Prince" uses its parent as a moving anchor and
            // stores that anchor's position; any other name keeps its own position and a
            // "Radiance" child effect, which Reset hides.
            if (_Gobj.name.Equals("Prince")) {

                _anchor = _Gobj.transform.parent.gameObject;
                _OPos = _anchor.transform.localPosition;

            } else {

                _OPos = _Gobj.transform.localPosition;
                _PSEffect = _Gobj.transform.Find("Radiance").GetComponent<PackedSprite>();

            }

            _PSprite = _Gobj.GetComponent<PackedSprite>();

            Reset();

        }

        public void Action(string name, int type = -1) {

            // Stops the current animation, applies the action's side effect, and then always plays
            // the animation with the action's name.
            _PSprite.StopAnim();

            if (_Gobj.name.Equals("Elf")) {

                if (name.Equals("wait")) {

                    FloatEffect();

                } else if (name.Equals("cast")) {

                    // On cast, the elf's radiance plays, and when the elf's own cast animation
                    // ends, ElfWait switches it back to waiting.
                    _PSEffect.gameObject.SetActive(true);
                    _PSEffect.PlayAnim(0);
                    _PSprite.SetAnimCompleteDelegate(ElfWait);

                }

            } else if (name.Equals("move")) {

                // Type 1 walks in, type 0 walks out, and any other value (default -1) only bobs.
                // Types 0 and 1 tween _anchor, which only the Prince has.
                Move(type);

            } else if (name.Equals("wait")) {

                FloatEffectStop();

            } else if (name.Equals("shock")) {

                _Gobj.transform.localPosition = new Vector3(-85, -40, 0);

            }

            _PSprite.PlayAnim(name);

        }

        private void ElfWait(SpriteBase sb) {

            Action("wait");
            // The delegate is cleared after Action so later elf animations do not trigger the wait
            // again.
            _PSprite.SetAnimCompleteDelegate(null);

        }

        private void FloatEffect() {

            // The bob tween is built once and then reused. The prince rises 5 units over 0.4 s,
            // the elf 30 units over 1 s, and both yoyo forever.
            if (_TwMoveEffect == null) {

                float add = 0;
                float time = 0;
                Vector3 refPos;

                if (_Gobj.name.Equals("Prince")) {

                    add = 5f;
                    time = 0.4f;
                    refPos = _princeOPos;

                } else {

                    add = 30f;
                    time = 1f;
                    refPos = _OPos;

                }

                TweenParms Parms = new TweenParms()
                    .Prop("localPosition", new Vector3(refPos.x, (refPos.y + add), refPos.z))
                    .Loops(-1, LoopType.Yoyo);

                _TwMoveEffect = HOTween.To(_Gobj.transform, time, Parms);

            }

            _TwMoveEffect.Play();

        }

        private void FloatEffectStop() {

            if (_TwMoveEffect != null) {

                // Restart then Pause leaves the object at the tween's start position. The Prince
                // also returns to its wait animation, which is how the move tweens' OnComplete
                // ends a walk.
                _TwMoveEffect.Restart();
                _TwMoveEffect.Pause();

            }

            if (_Gobj.name.Equals("Prince")) {

                _PSprite.PlayAnim("wait");

            }

        }

        private void Move(int type) {

            if (type == 1) {

                HOTween.To(_anchor.transform, 2f,
                    new TweenParms()
                    .Prop("localPosition", _anchorStartPos)
                    .OnComplete(FloatEffectStop)
                    .Ease(EaseType.Linear)
                );
                FloatEffect();

            } else if (type == 0) {

                HOTween.To(_anchor.transform, 1.5f,
                    new TweenParms()
                    .Prop("localPosition", _anchorEndPos)
                    .OnComplete(FloatEffectStop)
                    .Ease(EaseType.Linear)
                );
                FloatEffect();

            } else {

                FloatEffect();

            }

        }

        public void Reset() {

            // The Prince goes back to its offset under the anchor and the anchor to its stored
            // spot; the elf goes back to its own spot with its effect hidden.
            if (_Gobj.name.Equals("Prince")) {

                _Gobj.transform.localPosition = _princeOPos;

            } else {

                _Gobj.transform.localPosition = _OPos;
                _PSEffect.gameObject.SetActive(false);

            }

            if (_anchor != null) {

                _anchor.transform.localPosition = _OPos;

            }

            FloatEffectStop();
            _PSprite.StopAnim();

        }

    }



    // MoveManager
    private class MoveManager {

        /// <summary>
        /// The anchor that scrolls. Islands and boards parented to it move with it; those under its
        /// parent stay where they are.
        /// </summary>
        private Transform _Tf;
        private Transform[] _islands;
        private Transform[] _woods;

        private Transform _islandStart;
        private Transform _islandEnd;

        private Transform _sprayEffect;
        private Transform _radiance;
        private Vector3 _radianceOPos;
        private Vector3 _sprayEffectOPos;

        private Vector3 _islandStartOPos = new Vector3(-371f, -104f, -4);
        private Vector3 _islandEndPos = new Vector3(371f, -104f, -4);

        private float _islandZ = -4;
        private float _islandY = -290f;

        private float _woodsZ = -6;
        private float _woodsY = -280;

        private float _moveEndX = -371;
        /// <summary>
        /// Distance from the current island to the next one for gap codes 0, 1 and 2.
        /// </summary>
        private float[] _islandsX = { 700f, 825f, 970f };
        private int _nowIsland = 0;
        private int _nextIsland = 0;

        /// <summary>
        /// Round-robin indexes into the three islands and the two boards.
        /// </summary>
        private int _UseTheIsland = 0;
        private int _UseTheWood = 0;

        public MoveManager() { }

        public void Create(
            Transform anchorMove,
            Transform island0,
            Transform island1,
            Transform island2,
            Transform wood0,
            Transform wood1,
            Transform islandStart,
            Transform islandEnd,
            Transform sprayEffect,
            Transform radiance) {

            _Tf = anchorMove;
            _islands = new Transform[] {island0, island1, island2 };
            _woods = new Transform[] {wood0, wood1 };
            _islandStart = islandStart;
            _islandEnd = islandEnd;
            _sprayEffect = sprayEffect;
            _sprayEffectOPos = _sprayEffect.localPosition;
            _radiance = radiance;
            _radianceOPos = _radiance.localPosition;

            Rest();

        }

        //重製好!!
        public void Rest() {

            // Puts the anchor at zero with the start island and island0 (at x 500) on it. The
            // other islands, the boards and the spray are moved to x -2000 or -1500 under the
            // anchor's parent, and the radiance returns to its stored spot.
            _Tf.localPosition = Vector3.zero;

            _islandStart.parent = _Tf;
            _islandStart.localPosition = _islandStartOPos;

            int i = 0;
            _islands[i].parent = _Tf;
            _islands[i].localPosition = new Vector3(500f, _islandY, _islandZ);

            for (i = 1; i < _islands.Length; i++) {

                _islands[i].parent = _Tf.parent;
                _islands[i].localPosition = new Vector3(-2000, _islandY, _islandZ);

            }

            for (i = 0; i < _woods.Length; i++) {

                _woods[i].parent = _Tf.parent;
                _woods[i].localPosition = new Vector3(-1500, _woodsY, _woodsZ);

            }


            _radiance.parent = _Tf.parent;
            _radiance.localPosition = _radianceOPos;

            _sprayEffect.parent = _Tf.parent;
            _sprayEffect.localPosition = new Vector3(-1500, 0, -6);

            _UseTheIsland = 0;
            _UseTheWood = 0;

        }

        //顯示木板子!!
        public void ShowBoardwalk(int length, int steps) {

            // The two boards take turns. The wrap happens before use because ShowSprayEffect, not
            // ShowBoardwalkDrown, advances the index after a sink.
            if (_UseTheWood > (_woods.Length - 1)) {

                _UseTheWood = 0;

            }

            float posX = 0;

            if (steps == 0) {

                posX = 120f;

            } else {

                switch (length) {

                    case 0:

                        posX = -40f;

                        break;

                    case 1:

                        posX = 40f;

                        break;

                    case 2:

                        posX = 100f;

                        break;

                }

            }
           
            _woods[_UseTheWood].parent = _Tf;
            // Adding |_Tf.x| cancels the anchor's scroll, and that x stays at zero or below
            // through the moves shown, so the board appears at posX in the parent's frame. For
            // example, after a scroll to -871, a length-1 board sits at 40 + 871 = 911 on the
            // anchor.
            _woods[_UseTheWood].localPosition = new Vector3((posX + Mathf.Abs(_Tf.localPosition.x)), _woodsY, _woodsZ);
            _woods[_UseTheWood].GetComponent<PackedSprite>().PlayAnim(0, length);
            ShowRadianceEffect(_woods[_UseTheWood]);

            // The two tweens make a short hop: up 30 over 0.3 s, then back down after a 0.3 s
            // delay.
            HOTween.To(_woods[_UseTheWood], 0.3f,
                new TweenParms().Prop("localPosition",
                new Vector3((posX + Mathf.Abs(_Tf.localPosition.x)), (_woodsY + 30), _woodsZ)).Delay(0)
            );

            HOTween.To(_woods[_UseTheWood], 0.3f,
                new TweenParms().Prop("localPosition",
                new Vector3((posX + Mathf.Abs(_Tf.localPosition.x)), (_woodsY), _woodsZ)).Delay(.3f)
            );

            _UseTheWood += 1;

        }

        //放下下一個小島 - index 0 ~ 2
        public void SetNextIsland(int distance) {

            // _nowIsland becomes the island the new board leads to, which Move scrolls to, and the
            // next island is placed after it. For example, from island0 at 500 with gap 1, island1
            // goes to 500 + 825 = 1325.
            _nowIsland = _UseTheIsland;

            _UseTheIsland += 1;

            if (_UseTheIsland > (_islands.Length - 1)) {

                _UseTheIsland = 0;

            }

            _nextIsland = _UseTheIsland;

            _islands[_nextIsland].parent = _Tf;
            _islands[_nextIsland].localPosition = new Vector3((_islands[_nowIsland].localPosition.x + _islandsX[distance]), _islandY, _islandZ);

        }

        //放置終點小島
        public void ShowIslandEnd() {

            // The end island goes 700 + 371 to the right of the current island. The island cycle
            // does not advance, so Move and RemoveTfLink keep using the same index.
            _nowIsland = _UseTheIsland;

            _islandEnd.parent = _Tf;
            _islandEnd.transform.localPosition = new Vector3((_islands[_nowIsland].localPosition.x + _islandsX[0] + _islandEndPos.x), _islandEndPos.y, _islandEndPos.z);

        }

        public void ShowBoardwalkDrown(int length, int steps) {

            if (_UseTheWood > (_woods.Length - 1)) {

                _UseTheWood = 0;

            }

            float posX = 0;

            // A step value of 9 uses the fixed first-board offset; any other step uses the sink
            // offset for the length.
            if (steps == 9) {

                posX = 120f;

            } else {

                switch (length) {

                    case 0:

                        posX = 50f;

                        break;

                    case 1:

                        posX = 80f;

                        break;

                    case 2:

                        posX = 60f;

                        break;

                }

            }

            _woods[_UseTheWood].parent = _Tf;
            _woods[_UseTheWood].localPosition = new Vector3((posX + Mathf.Abs(_Tf.localPosition.x)), _woodsY, _woodsZ);
            _woods[_UseTheWood].GetComponent<PackedSprite>().PlayAnim(0, length);
            ShowRadianceEffect(_woods[_UseTheWood]);

            // The sink hops up 30 over 0.3 s, then drops to 100 below rest over 0.6 s and ends in
            // the spray.
            HOTween.To(_woods[_UseTheWood], 0.3f, "localPosition",
                new Vector3((posX + Mathf.Abs(_Tf.localPosition.x)), (_woodsY + 30), _woodsZ)
            );

            HOTween.To(_woods[_UseTheWood], 0.6f,
                new TweenParms().Prop("localPosition",
                new Vector3((posX + Mathf.Abs(_Tf.localPosition.x)), (_woodsY - 100), _woodsZ)).Delay(.3f)
                .OnComplete(ShowSprayEffect)
            );
        }

        private void ShowSprayEffect() {

            _sprayEffect.parent = _Tf;
            // Spray appears 200 above the sunk board. It reads _woods[_UseTheWood] before
            // advancing so it targets the board that just sank.
            _sprayEffect.localPosition = new Vector3(_woods[_UseTheWood].localPosition.x, (_woods[_UseTheWood].localPosition.y + 200), (_woods[_UseTheWood].localPosition.z));
            _sprayEffect.GetComponent<PackedSprite>().PlayAnim(0);
            _sprayEffect.GetComponent<PackedSprite>().SetAnimCompleteDelegate(HideSprayEffect);

            //放音效
            cs_main.getInstance.getCsAudioM.playEffectSound("bonus_2", false);

            _UseTheWood += 1;

        }

        private void HideSprayEffect(SpriteBase sb) {

            _sprayEffect.parent = _Tf.parent;
            _sprayEffect.localPosition = _sprayEffectOPos;

        }

        private void ShowRadianceEffect(Transform useWood) {

            _radiance.parent = _Tf;
            // The radiance moves onto the board, 2 lower on z, and returns to its stored spot when
            // its animation ends.
            _radiance.localPosition = new Vector3(useWood.localPosition.x, useWood.localPosition.y, useWood.localPosition.z - 2);
            _radiance.GetComponent<PackedSprite>().PlayAnim(0);
            _radiance.GetComponent<PackedSprite>().SetAnimCompleteDelegate(HideRadianceEffect);

        }

        private void HideRadianceEffect(SpriteBase sb) {

            _radiance.parent = _Tf.parent;
            _radiance.localPosition = _radianceOPos;
            _radiance.GetComponent<PackedSprite>().SetAnimCompleteDelegate(null);

        }

        public void Move() {

            // Scrolls until the current island sits at -371, where the start island began. For
            // example, island0 at 500 gives an anchor x of -(500 + 371) = -871.
            HOTween.To(_Tf, 1.5f,
                new TweenParms().Prop("localPosition",
                new Vector3((-(_islands[_nowIsland].localPosition.x + Mathf.Abs(_moveEndX))), _Tf.localPosition.y, _Tf.localPosition.z))
                .OnComplete(RemoveTfLink)
                .Ease(EaseType.Linear)
            );

        }

        public void MoveEnd() {

            // Scrolls so the end island sits 700 to the right of the -371 spot.
            HOTween.To(_Tf, 0.75f,
                new TweenParms().Prop("localPosition",
                new Vector3((-(_islandEnd.localPosition.x - 700 + Mathf.Abs(_moveEndX))), _Tf.localPosition.y, _Tf.localPosition.z))
                .OnComplete(RemoveTfLink)
                .Ease(EaseType.Linear)
            );

        }

        //設搬回之前的小島結束清除母體
        private void RemoveTfLink() {

            // After a scroll, the island before the current one in the 0, 1, 2 cycle is taken off
            // the anchor. Unity's parent setter keeps its world position, so it stays where it was
            // shown and no longer rides along on later scrolls.
            int i = _nowIsland - 1;

            if (i < 0) {

                i = 2;

            }

            _islands[i].parent = _Tf.parent;

        }

    }


    // ProgressBar
    private class ProgressBar {

        private GameObject _Gobj;
        private GameObject _icon;
        private GameObject _help;

        private Vector3 _iconOPos;

        /// <summary>
        /// Distance the icon moves per walk.
        /// </summary>
        private int _PROGRESS_UNIT = 70;

        public ProgressBar() { }

        public void Create(GameObject progressBar) {

            _Gobj = progressBar;
            _icon = _Gobj.transform.Find("Icon").gameObject;
            _iconOPos = _icon.transform.localPosition;
            _help = _Gobj.transform.Find("Help").gameObject;

            Reset();

        }

        public void IsShowHelp(bool bl) {

            _help.SetActive(bl);

        }

        public void MoveIcon() {

            HOTween.To(_icon.transform, 1.5f,
                new TweenParms().Prop("localPosition",
                new Vector3((_icon.transform.localPosition.x + _PROGRESS_UNIT), _icon.transform.localPosition.y, _icon.transform.localPosition.z))
                .Ease(EaseType.Linear)
            );

        }

        public void Reset() {

            IsShowHelp(false);
            _icon.transform.localPosition = _iconOPos;

        }

    }


    // ScoreBoard
    private class ScoreBoard {

        private GameObject _Gobj;
        private GameObject _anchorTotalScore;

        public ScoreBoard() { }

        public GameObject anchorTotalScore {

            get { return _anchorTotalScore; }

        }

        public void Create(GameObject scoreboard) {

            _Gobj = scoreboard;
            _anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;

        }

    }


    // DriftwoodManager
    private class DriftwoodManager {

        /// <summary>
        /// The three pieces, indexed by the digit that ends their names.
        /// </summary>
        private GameObject[] _Gobjs = new GameObject[3];

        public DriftwoodManager() { }

        public void Create(GameObject Driftwood0, GameObject Driftwood1, GameObject Driftwood2) {

            _Gobjs[0] = Driftwood0;
            _Gobjs[1] = Driftwood1;
            _Gobjs[2] = Driftwood2;

            Reset();

        }

        public void Select(int num) {

            // The chosen piece plays "surfaced" in reverse and hides itself when that ends.
            _Gobjs[num].GetComponent<PackedSprite>().PlayAnimInReverse("surfaced");
            _Gobjs[num].GetComponent<PackedSprite>().SetAnimCompleteDelegate(SetHide);

        }

        private void SetHide(SpriteBase sb) {

            // The delegate is cleared so the next PlayAnim("surfaced") in SetShow does not hide
            // the piece again.
            sb.SetAnimCompleteDelegate(null);
            sb.gameObject.SetActive(false);

        }

        public void ShowAll() {

            // The sequence shows pieces 0, 1 and 2 at 0.3 s intervals and is removed once it
            // finishes.
            var tweenParms = new SequenceParms()
                .AutoKill(true);

            var seq = new Sequence(tweenParms);
            seq.AppendCallback(SetShow, 0);
            seq.AppendInterval(.3f);
            seq.AppendCallback(SetShow, 1);
            seq.AppendInterval(.3f);
            seq.AppendCallback(SetShow, 2);

            seq.Play();

        }

        public void OpenTouch() {

            for (int i = 0; i < _Gobjs.Length; i++) {

                _Gobjs[i].GetComponent<BoxCollider>().enabled = true;

            }

        }

        public void CloseTouch() {

            for (int i = 0; i < _Gobjs.Length; i++) {

                _Gobjs[i].GetComponent<BoxCollider>().enabled = false;

            }

        }

        private void SetShow(TweenEvent data) {

            // The piece index arrives as the first callback parameter given in ShowAll.
            int i = (int)(((object[])data.parms)[0]);

            _Gobjs[i].SetActive(true);
            _Gobjs[i].GetComponent<PackedSprite>().PlayAnim("surfaced");

        }

        public void HideAll() {

            for (int i = 0; i < _Gobjs.Length; i++) {

                _Gobjs[i].SetActive(false);

            }

        }

        public void Reset() {

            // Every piece is hidden and made untouchable until the next ShowAll and OpenTouch.
            HideAll();
            CloseTouch();

        }

    } 

    #endregion

}

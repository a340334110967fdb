/*
 *  史前森林Bonus
 * 
 */


using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Runs a bonus mini-game in which the player taps meat pieces, four hanging on vines and four on
/// the ground, and a character either knocks one down or picks one up, with each tap's score drawn
/// from a cs_BonusRewardPrehistoric instance. Create finds the scene objects under _middle and
/// _foreground and wraps them in the nested NPC, MEAT and ScoreBoard helpers, Init builds the
/// reward object, and Play starts ChangeStep, which moves m_state from start to chooseMeat and
/// enables the meat colliders. TouchAction accepts a press only in chooseMeat while no animation
/// runs, and Process asks the reward object for a score, where zero means failure: the trap or
/// mouse and tiger sequences play and the state moves to gameover. Seven seconds after gameover the
/// score is sent and End runs, and Close resets everything and returns to the slot screen.
/// isAnimPlay, firstClick and totalScore are shared by the coroutines and cleared by resetObject.
/// </summary>
public class cs_BonusGamePrehistoric : cs_AbstractBonusGameBase
{
    /**
    *   動作 
    */
    enum action
    {
        idle = 0,
        start ,				//開始1
        chooseMeat,     //選肉 2
        /// <summary>
        /// Only start, chooseMeat and gameover are handled in ChangeStep; the explicit numbers are
        /// never read by this class, which compares members directly.
        /// </summary>
        gameover = 11,
        /// <summary>
        /// m_state starts as non and returns to it in Reset, and TouchAction ignores every press in
        /// this state.
        /// </summary>
        non = 99,
    }

    /**
     *  音效
     */
    enum soundType
    {
        /// <summary>
        /// playSound formats the integer value into the clip name, so each number here picks a
        /// clip, e.g. TIGERHOWL plays "bonus_2".
        /// </summary>
        PITFALL = 1,
        TIGERHOWL = 2,
        MOUSERUN = 3,
    }

    //NPC
    class NPC
    {
        /// <summary>
        /// Public because the coroutines tween this object's transform directly for walking and
        /// shift it in tigerAwake.
        /// </summary>
        public GameObject G_obj;
        private PackedSprite ps_obj;
        /// <summary>
        /// Captured once in create, so Init can put the character back after walks and the scare
        /// shift have moved it.
        /// </summary>
        private Vector3 OrigPosition;

        public void Init()
        {
            G_obj.transform.localPosition = OrigPosition;
            setAni("idle");
        }
        public void create( GameObject _obj )
        {
            G_obj = _obj;
            ps_obj = G_obj.GetComponent<PackedSprite>();
            OrigPosition = G_obj.transform.localPosition;
            Init();
        }
        public void setAni( string active)
        {
            // "Stop" is a reserved value that halts the sprite animation instead of being passed
            // to PlayAnim as an animation name.
            if (active == "Stop")
            {
                ps_obj.StopAnim();
            }
            else
            {
                ps_obj.PlayAnim(active);
            }
        }
        public Vector3 getPosition()
        {
            return G_obj.transform.localPosition;
        }
    }
    
    //果實
    class MEAT
    {
        public GameObject G_obj;
        private PackedSprite ps_obj;
        public GameObject GV_obj;
        private PackedSprite psV_obj;
        private Vector3 OrigPosition;
        /// <summary>
        /// Restores position, full scale, full alpha and visibility, and disables the collider, so
        /// setAllActive must run again before the piece can be tapped; the vine is shown again only
        /// for tree meat, the only kind with psV_obj set.
        /// </summary>
        public void Init( bool onTree)
        {
            G_obj.transform.localPosition = OrigPosition;
            G_obj.GetComponent<BoxCollider>().enabled = false;
            ps_obj.transform.localScale = new Vector3(1, 1, 1);
            ps_obj.Color = new Color(1, 1, 1, 1);
            ps_obj.Hide(false);
            if (onTree)
            {
                psV_obj.Hide(false);
            }
        }
        public Vector3 getPosition()
        {
            return G_obj.transform.localPosition;
        }
        /// <summary>
        /// Tree overload: pairs the meat with its vine sprite so drag can hide the vine when the
        /// meat is pulled down.
        /// </summary>
        public void create(GameObject _obj , GameObject _Vobj)
        {
            G_obj = _obj;
            ps_obj = G_obj.GetComponent<PackedSprite>();
            OrigPosition = G_obj.transform.localPosition;
            G_obj.GetComponent<BoxCollider>().enabled = false;
            GV_obj = _Vobj;
            psV_obj = GV_obj.GetComponent<PackedSprite>();
            Init(true);
        }
        /// <summary>
        /// Ground overload leaves GV_obj and psV_obj unset; drag, which hides the vine, is only
        /// called on tree meat from peopleStampTheTree.
        /// </summary>
        public void create(GameObject _obj)
        {
            G_obj = _obj;
            ps_obj = G_obj.GetComponent<PackedSprite>();
            OrigPosition = G_obj.transform.localPosition;
            G_obj.GetComponent<BoxCollider>().enabled = false;
            Init(false);
        }

        public void setHide()
        {
            ps_obj.Hide(true);
        }
        /**
            拖動動作
         * 
         */
        public void drag() 
        {
            //動作參數
            TweenParms tp = new TweenParms();
            // Two chained tweens: the meat first grows toward 1.5 in 0.1 seconds, then over 0.7
            // seconds shrinks to 0.2 while dropping, and hides when the second tween completes;
            // the vine is hidden at once.
            TweenParms tp2 = new TweenParms();
            Sequence seq = new Sequence();
            //上拉動作,接續位移動作
            tp.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f));
            tp.Loops(1, LoopType.Yoyo);
            tp.Ease(EaseType.Linear);
            seq.Append(HOTween.To(ps_obj.transform, 0.1f, tp));
            //拉下動作
            tp2.Prop("localScale", new Vector3(0.2f, 0.2f, 0.2f));
            // The drop target comes from OrigPosition rather than the current position, so the
            // meat always lands 300 units below where create found it.
            tp2.Prop("localPosition", new Vector3(OrigPosition.x, OrigPosition.y - 300, OrigPosition.z))
                .Ease(EaseType.EaseInQuad).OnComplete(setHide);
            tp2.Ease(EaseType.Linear);
            seq.Append(HOTween.To(ps_obj.transform, 0.7f, tp2));

            seq.Play();
            psV_obj.Hide(true);
        }
        /**
            吃
         * 
         */
        public void catchMeat()
        {
            // Scale to 1.5 and fade to alpha 0 run in parallel over 0.7 seconds; setHide fires
            // when the scale tween completes, so the piece disappears just as it finishes fading.
            TweenParms tp = new TweenParms();
            TweenParms tp2 = new TweenParms();
            tp.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).Ease(EaseType.EaseOutExpo).OnComplete(setHide);
            HOTween.To(ps_obj.transform, 0.7f, tp);
            tp2.Prop("Color", new Color(1, 1, 1, 0)).Ease(EaseType.Linear);
            HOTween.To(ps_obj, 0.7f, tp2);
        }
        /**
            吃失敗
         * 
         */ 
        public void catchMeatFail()
        {
            TweenParms tp = new TweenParms();
            // Two yoyo loops over 0.4 seconds each: the meat swells to 1.75 and shrinks back, a
            // shake that marks the failed grab.
            tp.Prop("localScale", new Vector3(1.75f, 1.75f, 1.75f)).Loops(2, LoopType.Yoyo);
            HOTween.To(ps_obj.transform, 0.4f, tp);
        }
        /**
            常態放大曲線
         * 
         */
        public void continueScale()
        {
            TweenParms tp = new TweenParms();
            // Loops(-1) makes the 1.0 to 1.05 pulse repeat without end every 0.5 seconds; it is
            // started once per piece from Create.
            tp.Prop("localScale", new Vector3(1.05f, 1.05f, 1.05f)).Loops(-1, LoopType.Yoyo)
                .Ease(EaseType.Linear);
            HOTween.To(ps_obj.transform, 0.5f, tp);
        }
    }

    /**
        計分版
     * 
     */
    class ScoreBoard
    {
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private GameObject _anchorTotalScore;

        public GameObject anchorJumpScore { get { return _anchorJumpScore; } }
        public GameObject anchorTotalScore { get { return _anchorTotalScore; } }

        public void Create(GameObject scoreboard)
        {
            _Gobj = scoreboard;
            // Transform.Find returns null for a missing child, so the scoreboard prefab must
            // contain children named AnchorJumpScore and AnchorTotalScore or reading gameObject
            // throws.
            _anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
            _anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;
            Reset();
        }

        public void Reset()
        {
            _anchorTotalScore.transform.localScale = Vector3.one;
        }

        public void SetAnchorTotalScoreSize(float size)
        {
            // Only x and y follow the size; z stays 1.
            _anchorTotalScore.transform.localScale = new Vector3(size, size, 1);
        }
    }
    
    private NPC _people;
    private NPC _tiger;
    private GameObject _mouse;
    private GameObject _bug;
    private PackedSprite _Hint;

    /// <summary>
    /// Index i in both arrays matches the scene object named meat(i+1); Process recovers the tapped
    /// index by comparing each G_obj with the touched object.
    /// </summary>
    private MEAT[] _meat_t = new MEAT[4];
    private MEAT[] _meat_g = new MEAT[4];

    private ScoreBoard _scoreBoard;
    private GameObject _totalScore;     // 總分數
    private GameObject getScore;
    private action m_state = action.non;

    /** 動態設定 */
    bool isAnimPlay = false;
    /// <summary>
    /// Makes the hint sprite fade out on the first accepted tap only.
    /// </summary>
    bool firstClick = true;
    /// <summary>
    /// Running sum of every tap's score, including the fail score, passed to showScore2 for the
    /// total display.
    /// </summary>
    int totalScore = 0;
    private GameObject music;
    cs_BonusRewardPrehistoric _bonusRewardPrehistoric;
    // Use this for initialization

    void Start () {
        // Falls back to default parameters only when nothing called Init before Start, which lets
        // the scene run on its own.
        if (!_isCreate)
        {
            int [] rewardParams = new int[] { 300, 1, 5000, 30 };
            Init(1, 2, rewardParams, 10);
        }

    }

    /**
    * 通知開始
    */
    public override void Play()
    {
        // Marks the game started and enters the start state, which chains straight into
        // chooseMeat.
        _isStart = true;
        StartCoroutine(ChangeStep(action.start));
    }

    /**
        重置物件
     * 
     */
    private void resetObject()
    {
        isAnimPlay = false;
        firstClick = true;
        totalScore = 0;
        // Brings back the start-of-round layout: mouse and trap hidden, every meat restored with
        // its collider off, both characters returned to their saved positions.
        _mouse.GetComponent<PackedSprite>().Hide(true);
        _bug.GetComponent<PackedSprite>().Hide(true);
        for (int i = 0; i < _meat_t.Length; i++)
        {
            _meat_t[i].Init(true);
            _meat_g[i].Init(false);
        }
        _people.Init();
        _tiger.Init();
        // Restores the hint's alpha, which Process fades to 0 on the first tap.
        _Hint.Color = new Color(1, 1, 1, 1);
        
    }

    /**
        果實可選與否
     * 
     */
    private void setAllActive(bool isOn)
    {
        for (int k = 0; k < _meat_t.Length; k++)
        {
            // Tree and ground pieces with the same index are switched together, so all eight
            // colliders share one on or off setting.
            _meat_t[k].G_obj.GetComponent<BoxCollider>().enabled = isOn;
            _meat_g[k].G_obj.GetComponent<BoxCollider>().enabled = isOn;
        }
    }
    //override
    public override void Init(int gameLevel ,int gamePlay , int[] rewardParams , int maxContainerNum)
    {
        // Create runs only once per instance; later Init calls just build a fresh reward object
        // and pass the parameters to the base class.
        if (!_isCreate)
        {
            Create();
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("Play : " + gamePlay);
        }

        _bonusRewardPrehistoric = new cs_BonusRewardPrehistoric(gameLevel , gamePlay ,rewardParams , maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }
    //override
    public override void Create()
    {
        HOTween.Init(true, true, true);
        int i = 0;
        int j = 0;
        GameObject _gobj;
        GameObject _gobjV;
        MEAT _objMeat;
        
        firstClick = true;

        // Tree pieces are found as meat1..meat4 under meat_t, each paired with vine1..vine4;
        // ground pieces come from meat_g without vines.
        for (i = 0; i < _meat_t.Length; i++)
        {
            j = i + 1;
            _objMeat = new MEAT();
            _gobj = _middle.transform.Find("meat_t/meat" + j).gameObject;
            _gobjV = _middle.transform.Find("vine/vine" + j).gameObject;
            _objMeat.create(_gobj, _gobjV);
            _meat_t[i] = _objMeat;
            _meat_t[i].continueScale();  
        }
        for (i = 0; i < _meat_g.Length; i++)
        {
            j = i + 1;
            _objMeat = new MEAT();
            _gobj = _middle.transform.Find("meat_g/meat" + j).gameObject;
            _objMeat.create(_gobj);
            _meat_g[i] = _objMeat;
            _meat_g[i].continueScale(); 
        }
        

        _people = new NPC();
        _people.create(_middle.transform.Find("people").gameObject);
        _tiger = new NPC();
        _tiger.create(_middle.transform.Find("tiger").gameObject);
        _mouse = _middle.transform.Find("mouse").gameObject;
        _mouse.GetComponent<PackedSprite>().Hide(true);
        _bug = _middle.transform.Find("bug").gameObject;
        _bug.GetComponent<PackedSprite>().Hide(true);
        getScore = _foreground.transform.Find("getscore").gameObject;

        _scoreBoard = new ScoreBoard();
        _scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);
        // The running total is a copy of the _score prefab parented to the scoreboard anchor, so
        // SetAnchorTotalScoreSize scales it through its parent.
        _totalScore = Instantiate(_score) as GameObject;
        _totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
        _totalScore.transform.localPosition = Vector3.zero;
        _totalScore.transform.localScale = Vector3.one;
        ShowScore(_totalScore, 0);      

        // 提示圖
        _Hint = _foreground.transform.Find("hint").gameObject.GetComponent<PackedSprite>();

        _isCreate = true;
    }
    //觸碰處理(假設物件有collider)override
    public override void TouchAction(cs_TouchBoxParam param)
    {
        GameObject targetGObj = (GameObject)param._gameObject;
        // A press is accepted only on mouse Down, only in chooseMeat and only while no sequence is
        // running.
        if (param._mouseMode.Equals("Down") && !isAnimPlay && m_state.Equals(action.chooseMeat))
        {//在允許項中檢查是否為指定的control (_enable)
            isAnimPlay = true;
            // Disabling just the tapped collider keeps that piece from being picked again this
            // round, while the other pieces stay tappable once isAnimPlay clears.
            targetGObj.GetComponent<BoxCollider>().enabled = false;
            //處理被按下時的反應

                StartCoroutine("Process", targetGObj);

        }
    }

    /*
     *  show+1
     */
    private void showScore2(int scTmp, int scTmp2 , GameObject targetGObj ,int setcolor = 0) //int setColor (顏色參數, 0黃 1粉)
    {
        int TmpScore = scTmp;
        int TmpScore2 = scTmp2;
        // A new score object is created each time so the pop animation of one tap does not drive
        // the same number as another.
        var score = Instantiate(_score) as GameObject; // 必須每次new一個，否則動畫不只操作到一個值
        var tmp = targetGObj.transform.localPosition;
        tmp.z = -5;
        // getScore is moved to the tapped meat with z set to -5, and the popup sits at a fixed
        // (10, 30) offset inside it.
        getScore.transform.localPosition = tmp;


        score.transform.parent = getScore.transform;
        score.transform.localPosition = new Vector3(10, 30, 0);
        score.transform.localScale = Vector3.one;


        ShowScore(score, TmpScore, "WestEffectPop");
        SetScoreColor(score, setcolor);
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

        ShowScore(_totalScore, TmpScore2);

        // 分數長度
        if (TmpScore2 >= 1000)
        {
            // A total of 1000 or more shrinks the anchor to fit more digits: 950 keeps scale 1.0,
            // 1200 gets 0.8.
            _scoreBoard.SetAnchorTotalScoreSize(0.8f);
        }
        else
        {
            _scoreBoard.SetAnchorTotalScoreSize(1.0f);
        }
    }
    /*
     *  play Sound
     */
    private void playSound(soundType soundId)
    {
        int soundNum = (int)soundId;
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", soundNum), false);
    }

    /**
        陷阱掉落動作
     * 
     */
    private void BugFall()
    {
        // The trap drops from (394, 484) to (394, 64) in 0.6 seconds, then follows three curved
        // path segments lasting 0.35, 0.1 and 0.1 seconds down to (45, -257), 1.15 seconds in all.
        PackedSprite ps = _bug.GetComponent<PackedSprite>();
        ps.transform.localPosition = new Vector3(394, 484, -10);
        ps.Hide(false);

        TweenParms tp = new TweenParms();
        Sequence seq = new Sequence();
        tp.Prop("localPosition", new Vector3(394, 64, -10));
        tp.Ease(EaseType.EaseInQuart).Ease(EaseType.EaseInSine);
        seq.Append(HOTween.To(ps.transform, 0.6f, tp));


        Vector3[] path1 = new Vector3[4];
        path1[0] = new Vector3(226, 60, -10);
        path1[1] = new Vector3(184, 0, -10);
        path1[2] = new Vector3(146, -172, -10);
        path1[3] = new Vector3(130, -257, -10);

        tp = new TweenParms();
        tp.Prop("localPosition", new PlugVector3Path(path1, PathType.Curved)).Ease(EaseType.Linear);

        seq.Append(HOTween.To(ps.transform, 0.35f, tp));

        Vector3[] path2 = new Vector3[2];
        path2[0] = new Vector3(96, -229, -10);
        path2[1] = new Vector3(65, -257, -10);

        tp = new TweenParms();
        tp.Prop("localPosition", new PlugVector3Path(path2, PathType.Curved)).Ease(EaseType.EaseInSine);
        seq.Append(HOTween.To(ps.transform, 0.1f, tp));


        Vector3[] path3 = new Vector3[2];
        path3[0] = new Vector3(55, -243, -10);
        path3[1] = new Vector3(45, -257, -10);

        tp = new TweenParms();
        // The "fall" animation starts only when the last segment completes, so the trap lands
        // before it plays.
        tp.Prop("localPosition", new PlugVector3Path(path3, PathType.Curved)).Ease(EaseType.Linear).OnComplete(setBugAction);
        seq.Append(HOTween.To(ps.transform, 0.1f, tp));

        seq.Play();

        playSound(soundType.PITFALL);
    }
    private void setBugAction()
    {
        PackedSprite ps = _bug.GetComponent<PackedSprite>();
        ps.PlayAnim("fall");
    }
    /**
     * 別人偷到肉，小孩的動作
     * 加動作
        1 生成灰子
        2 動畫
     */
    private IEnumerator mouseRun(Vector3 position )
    {
        
        // Starts from the ground meat's position with z raised by 5, and a piece below y -300 is
        // moved up 70 before the run.
        PackedSprite mouse_ps = _mouse.GetComponent<PackedSprite>();
        position.z += 5;
        if (position.y < -300)
        {
            position.y += 70;
        }
        mouse_ps.transform.localPosition = position;
        mouse_ps.PlayAnim("run");
        mouse_ps.Hide(false);

        TweenParms tp = new TweenParms();
        Sequence seq = new Sequence();
        tp.Prop("localPosition", new Vector3(position.x + 250, position.y, position.z));
        tp.Ease(EaseType.Linear);
        // The mouse darts 250 right in 0.4 seconds, then springs back to +200 with an elastic ease
        // in 0.3 seconds.
        seq.Append(HOTween.To(mouse_ps.transform, 0.4f, tp));


        tp = new TweenParms();
        tp.Prop("localPosition", new Vector3(position.x + 200, position.y, position.z));
        tp.Ease(EaseType.EaseOutElastic);
        seq.Append(HOTween.To(mouse_ps.transform, 0.3f, tp));

        seq.Play();
        // The squeak plays 0.3 seconds in; after one second in all, the mouse runs off to +1000
        // over 1.5 seconds.
        yield return new WaitForSeconds(0.3f);
        playSound(soundType.MOUSERUN);
        yield return new WaitForSeconds(0.7f);
        tp = new TweenParms();
        tp.Prop("localPosition", new Vector3(position.x + 1000, position.y, position.z));
        tp.Ease(EaseType.Linear);
        HOTween.To(mouse_ps.transform, 1.5f, tp);
    }

    /**
        小孩拍樹動動作
     * 
     */
    private IEnumerator peopleStampTheTree(bool isFail, int num , int Score )
    {
        // num indexes the tree array; the two right-hand pieces, 2 and 3, first need a 0.8 second
        // walk of 175 units to the right.
        MEAT meatTemp = _meat_t[num];
        var PeoplePosition = _people.getPosition();
        TweenParms tp = new TweenParms();
        if (num == 2 || num == 3)
        {
            _people.setAni("walk");
            tp.Prop("localPosition", new Vector3(PeoplePosition.x + 175, PeoplePosition.y, PeoplePosition.z))
            .Ease(EaseType.Linear);
            HOTween.To(_people.G_obj.transform, 0.8f, tp);
            yield return new WaitForSeconds(0.8f);
        }
        // Pieces 0 and 2 use the "stamp" animation and pieces 1 and 3 use "stamp2".
        if (num == 0 || num == 2)
        {
            _people.setAni("stamp");
        }
        else
        {
            _people.setAni("stamp2");
        }


        yield return new WaitForSeconds(0.5f);
        totalScore += Score;
        // The popup appears only for a positive score, while totalScore takes the score either
        // way.
        if (Score > 0)
        {
            showScore2(Score, totalScore, meatTemp.G_obj, 0);
        }

        if (isFail)//失敗
        {
            meatTemp.catchMeatFail();
            yield return new WaitForSeconds(0.5f);
            if (num == 2 || num == 3)
            {
                _people.setAni("walk");
                tp = new TweenParms();
                tp.Prop("localPosition", new Vector3(PeoplePosition.x, PeoplePosition.y, PeoplePosition.z))
                .Ease(EaseType.Linear);
                HOTween.To(_people.G_obj.transform, 0.8f, tp);
            }
            // On failure the walk back is not awaited: the trap falls right after the shake, and
            // the tiger sequence starts 0.5 seconds later.
            BugFall();
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(tigerAwake());
        }
        else
        {//成功
            meatTemp.drag();
            yield return new WaitForSeconds(0.5f);
            if (num == 2 || num == 3)
            {
                _people.setAni("walk");
                tp = new TweenParms();
                tp.Prop("localPosition", new Vector3(PeoplePosition.x, PeoplePosition.y, PeoplePosition.z))
                .Ease(EaseType.Linear);
                HOTween.To(_people.G_obj.transform, 0.8f, tp);
                yield return new WaitForSeconds(0.8f);
            }
            // Only the success branch clears isAnimPlay, after the walk back, which reopens input
            // for the next tap.
            isAnimPlay = false;
        }
        _people.setAni("idle");
    }
    /**
        小孩吃肉動作
     * 
     */
    private IEnumerator peopleCatchTheMeat(bool isFail, int num, int Score)
    {
        // Walks 200 units right over 1 second, switches to "catch" at 0.5 seconds and adds the
        // score at 1.2 seconds, showing the popup even when the score is zero.
        MEAT meatTemp = _meat_g[num];
        var position = meatTemp.getPosition();
        var PeoplePosition = _people.getPosition();

        _people.setAni("walk");

        TweenParms tp = new TweenParms();

        tp.Prop("localPosition", new Vector3(PeoplePosition.x + 200, PeoplePosition.y, PeoplePosition.z))
        .Ease(EaseType.Linear);
        HOTween.To(_people.G_obj.transform, 1f, tp);


        yield return new WaitForSeconds(0.5f);

        _people.setAni("catch");

        yield return new WaitForSeconds(0.7f);

        totalScore += Score;

        showScore2(Score, totalScore, meatTemp.G_obj, 0);

        if (isFail)//失敗
        {
            meatTemp.catchMeatFail();
            yield return new WaitForSeconds(0.5f);
            _people.setAni("walk");
            tp = new TweenParms();
            tp.Prop("localPosition", new Vector3(PeoplePosition.x, PeoplePosition.y, PeoplePosition.z))
            .Ease(EaseType.Linear);

            HOTween.To(_people.G_obj.transform, 1, tp);
            // The mouse starts from the meat's saved position, then the tiger wakes 0.5 seconds
            // later, and the character's animation is stopped after another 0.5 seconds.
            StartCoroutine(mouseRun(position));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(tigerAwake());
            yield return new WaitForSeconds(0.5f);
            _people.setAni("Stop");
        }
        else        //成功
        {
            // The meat fades while the character walks back over 1 second; input reopens 0.5
            // seconds after the idle animation starts.
            meatTemp.catchMeat();
            _people.setAni("walk");
            tp = new TweenParms();
            tp.Prop("localPosition", new Vector3(PeoplePosition.x, PeoplePosition.y, PeoplePosition.z))
            .Ease(EaseType.Linear);
            HOTween.To(_people.G_obj.transform, 1f, tp);
            yield return new WaitForSeconds(1f);
            _people.setAni("idle");
            yield return new WaitForSeconds(0.5f);
            isAnimPlay = false;
        }
        
    }

    /**
        猛虎醒動作
     * 
     */
    private IEnumerator tigerAwake()
    {
        // The timing is 1.5 seconds of "awake", then "howl", and 0.6 seconds later the roar plays
        // and the character jumps back by (-160, -70) into "scare", 2.1 seconds in all.
        _tiger.setAni("awake");
        yield return new WaitForSeconds(1.5f);
        _tiger.setAni("howl");
        yield return new WaitForSeconds(0.6f);
        playSound(soundType.TIGERHOWL);
        var position = _people.G_obj.transform.localPosition;
        position.x -= 160;
        position.y -= 70;
        _people.G_obj.transform.localPosition = position;
        _people.setAni("scare");
    }

    /***********
     *  連續流程
     * */
    private IEnumerator Process( GameObject targetGObj )
    {
        bool isFail = false;
        bool onTree = false;
        int num = 0;
        // The tree array is searched first; if the object matches neither array, num stays 0 and
        // the tap is handled as ground piece 0.
        for (int i = 0; i < _meat_t.Length; i++)
        {
            if (_meat_t[i].G_obj == targetGObj)
            {
                onTree = true;
                num = i;
            }
        }
        if (!onTree)
        {
            for (int i = 0; i < _meat_g.Length; i++)
            {
                if (_meat_g[i].G_obj == targetGObj)
                {
                    num = i;
                }
            }
        }
        if (firstClick)
        {
            TweenParms tp = new TweenParms();
            tp.Prop("Color", new Color(1, 1, 1, 0));
            HOTween.To(_Hint, 1f, tp);

            firstClick = false;
        }
        // A zero from GetNumScore means the pick fails; the fail score then replaces it and is
        // still added to the total.
        int Score = _bonusRewardPrehistoric.GetNumScore();
        
        if (Score == 0)
        {
            Score = _bonusRewardPrehistoric.GetFailScore();
            isFail = true;
        }

        if (onTree)
        {
            // The character sequence runs as its own coroutine, so Process does not wait for it.
            StartCoroutine(peopleStampTheTree(isFail, num, Score));
        }
        else
        {
            StartCoroutine(peopleCatchTheMeat(isFail, num, Score));
        }

        if(isFail)//失敗
        {
            // gameover starts in parallel with the failure animation; setting m_state at once
            // blocks further taps, and the 7-second wait outlasts the longest failure sequence of
            // about 4.4 seconds.
            StartCoroutine(ChangeStep(action.gameover));

        }
        yield return new WaitForSeconds(1f);
    }

    /**
        狀態切換
     * 狀態參數介紹
     *      chooseMeat      可選果實
     *      gameover        遊戲結束
     * 
     */
    private IEnumerator ChangeStep(action status)
    {
        // m_state is set before the switch, so TouchAction sees the new state even while a case is
        // still waiting.
        m_state = status;
        switch (m_state)
        {
            case action.start:
                // start has no work of its own and moves straight on to chooseMeat.
                StartCoroutine(ChangeStep(action.chooseMeat));
                break;
            case action.chooseMeat:
                isAnimPlay = false;
                setAllActive(true);
                break;
            case action.gameover:
                yield return new WaitForSeconds(7f);
                // The score is sent before End, which reads the player's results from the same
                // reward object.
                _bonusRewardPrehistoric.sendScore();
                End();
                break;
        }
    }


    //結束遊戲,提示必須點選返回
    override public void End()
    {
        //遊戲結束，取得可領獎項資訊

        _bonusGame_info.SetEndInfo(_bonusRewardPrehistoric.GetPlayerGotScore(), _bonusRewardPrehistoric.GetLineBet());	// 遊戲資訊Reset
        // The info panel is filled with the score won and the line bet before it is made visible,
        // and the collect request carries the total reward.
        _bonusGame_info.visible = true;
        cs_net_sender_slots.getInstance.sendCollectBonusGame( _bonusRewardPrehistoric.GetPlayerNowTotalReward() );

        _isStart = false;

        //回傳結束
        StartCoroutine("CheckSkipEnd");
    }

    //關閉遊戲，回到遊戲主畫面
    override public void Close()
    {
        // Reset runs and the leave request is sent before the reward object is cleared; Init must
        // create a new one before the next round.
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame( _bonusRewardPrehistoric.GetPlayerNowTotalReward() );
        _bonusRewardPrehistoric = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /**
        Reset相關操作
     * 
     */
    override public void Reset()
    {
        resetObject();
        // Returning to non makes TouchAction ignore presses until Play starts a new round.
        m_state = action.non;
        ShowScore(_totalScore, 0);
        _bonusGame_info.SetStartInfo();
    }

    /**
     * 最後自動領獎設定
     */
    public override void SetAutoEndScore()
    {
        // Passes the automatic end-of-game collect on to the reward object, which stores the
        // score.
        _bonusRewardPrehistoric.SetPlayerAutoScore();
    }

}

/*
 * Runs a two-scene bonus minigame built from sprites and HOTween tweens. In scene one the player
 * taps one of six gift boxes, and the box's animation reveals how many pies they get. When that
 * animation finishes, both scenes slide by one background offset and scene two begins. In scene
 * two the player drags a hand along the bottom and releases it to throw a pie at rabbit girls that
 * pop up in five columns. Whether each throw hits, and what it scores, comes from
 * _bonusRewardBakery; the visuals are arranged to match that outcome. Flags shared by the touch
 * handlers and coroutines (IsHitFinish, isClick, isShoot, canPie, nPieHit, nHitTarget) decide
 * which input is accepted at each moment.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween;


/// <summary>
/// The layer roots _background, _middle and _foreground and the _score template come from
/// cs_BonusGameBase. Every child lookup here is a Find by name under them, so renaming a scene
/// child makes Find return null and the following .gameObject throw.
/// </summary>
public class cs_BonusGameBakery : cs_BonusGameBase {

    /// <summary>
    /// Wraps a GameObject, its PackedSprite and a remembered position, ObjPos. reInit moves the
    /// object back to ObjPos.
    /// </summary>
    public class ObjManager
    {
        /// <summary>
        /// Leaves everything null, so Init must run before any member that dereferences Obj or
        /// Script.
        /// </summary>
        public ObjManager()
        {
            Obj = null;
            Script = null;
            ObjPos = Vector3.zero;
        }
        /// <summary>
        /// Captures the world position at construction; go must not be null.
        /// </summary>
        public ObjManager(GameObject go, PackedSprite ps)
        {
            Obj = go;
            Script = ps;
            ObjPos = go.transform.position;
        }
        public GameObject Obj { get; private set; }
        public PackedSprite Script { get; private set; }
        /// <summary>
        /// ObjPos holds a world position here and in reInit, but RabbitGirl stores local positions
        /// in it.
        /// </summary>
        public Vector3 ObjPos { get; set; }

        /// <summary>
        /// Unity's Destroy takes effect at the end of the frame, so Obj stays readable for the rest
        /// of the current frame.
        /// </summary>
        public void DestoryObj()
        {
            GameObject.Destroy(Obj);
            GameObject.Destroy(Script);
            ObjPos = Vector3.zero;
        }

        /// <summary>
        /// Can be called again on the same instance to rebind it to another object; TouchAction
        /// relies on this when it walks over the gift boxes with one manager.
        /// </summary>
        public virtual void Init(GameObject Go)
        {
            Obj = Go;
            Script = Go.GetComponent<PackedSprite>();
            ObjPos = Go.transform.position;
        }
        public virtual void PlayAnime(int i)
        {
            // Skips sprites that have no texture animations, so PlayAnim is never asked for an
            // index on an empty set.
            if(Script.textureAnimations.GetLength(0) > 0)
                Script.PlayAnim(i);
        }
        /// <summary>
        /// Snaps Obj back to the stored world position instantly; csScene.SceneReInit uses this to
        /// undo SceneShift moves.
        /// </summary>
        public void reInit()
        {
            Obj.transform.position = ObjPos;
        }
    }
    /// <summary>
    /// Keeps its own _Clerk and _ClerkScript. Its Init does not call the base Init, so the
    /// inherited Obj, Script and ObjPos stay at their defaults and only the underscore members are
    /// usable.
    /// </summary>
    public class CLERK:ObjManager
    {
        public CLERK() : base() { }
        public GameObject _Clerk
        {
            get;
            private set;
        }
        public PackedSprite _ClerkScript
        {
            get;
            private set;
        }
 
        public override void Init(GameObject Go)
        {
            _Clerk = Go;
            _ClerkScript = _Clerk.GetComponent<PackedSprite>();
            // From now on, every completed animation on the clerk is followed by animation 1, so
            // the PlayAnime(0) in SceneOnePlay plays once and then hands over to animation 1.
            _ClerkScript.SetAnimCompleteDelegate(ClerkAnimFinished);
        }
        public override void PlayAnime(int i)
        {
            _ClerkScript.PlayAnim(i);
        }
        /// <summary>
        /// Also fires when animation 1 itself completes, which restarts animation 1 and keeps it
        /// repeating.
        /// </summary>
        private void ClerkAnimFinished(SpriteBase sp)
        {
            sp.PlayAnim(1);
        } 
    }
    /// <summary>
    /// Drives one pop-up target with two tween sequences built by ReStart: MoveSeq rises and holds,
    /// MoveSeq2 sinks back. _bAlive means a fresh pair is built and not yet played. _isMoving is
    /// true from GirlMove until DownComplete. _canCatch is true from GirlMove until the descent
    /// begins.
    /// </summary>
    public class RabbitGirl
    {
        /// <summary>
        /// LEFT and RIGHT bound the random local x of a fresh start; UP is the local y when risen
        /// and DOWN the hidden local y.
        /// </summary>
        private static int LEFT = -500;
        private static int RIGHT = 500;
        private static int UP = 20;
        private static int DOWN = -300;
        private bool _isMoving;
        private bool _canCatch;
        private bool _bAlive;
        /// <summary>
        /// When false, UpComplete does not start the descent, so the girl stays up. TouchAction
        /// clears it on a planned hit so the pie lands on her, and GirlMove sets it back to true.
        /// </summary>
        public bool _bNeedDown = true;

        public Sequence MoveSeq
        {
            get;
            private set;
        }
        public Sequence MoveSeq2
        {
            get;
            private set;
        }
        public ObjManager _OMRabbitGirl 
        {
            get;
            private set;
        }
        public float _fSpeed
        {
            get;
            private set;
        }

        public RabbitGirl()
        {

        }
        /// <summary>
        /// Random.Range with int arguments excludes the maximum, so the start x is a whole number
        /// from -500 to 499.
        /// </summary>
        public void Init(GameObject Go)
        {
            _OMRabbitGirl = new ObjManager();
            _OMRabbitGirl.Init(Go);
            ReStart(new Vector3(Random.Range(LEFT, RIGHT), DOWN, _OMRabbitGirl.ObjPos.z));
        }
        
        /// <summary>
        /// SceneTwoPlay uses this overload with x = -500 + 207 * index, the same column centres as
        /// rabbitGirlPosX.
        /// </summary>
        public void Init(GameObject Go, Vector3 pos)
        {
            _OMRabbitGirl = new ObjManager();
            _OMRabbitGirl.Init(Go);
            ReStart(pos);
        }

        /// <summary>
        /// Does two separate checks per call. The first plays the prepared MoveSeq once per
        /// ReStart. The second, once MoveSeq2 reports complete, rebuilds both sequences at ObjPos.
        /// The x set by setPosX just before this call therefore only takes effect on a rebuild,
        /// because MoveSeq was built with the older x.
        /// </summary>
        public void GirlMove()
        {
            if (_bAlive)
            {
                _bAlive = false;

                _isMoving = true;
                _canCatch = true;
                MoveSeq.PlayForward();
                _bNeedDown = true;
            }

            // Trace after a full rise and fall: the next pick finds _bAlive false and MoveSeq2
            // complete, so it only rebuilds. It takes a later pick to actually rise again.
            if (MoveSeq2.isComplete)
            {
                MoveSeq = null;
                MoveSeq2 = null;
                ReStart(_OMRabbitGirl.ObjPos);
            }
        }

        public void ReStart()
        {
            ReStart(new Vector3(Random.Range(LEFT, RIGHT), DOWN, _OMRabbitGirl.ObjPos.z));
        }
        /// <summary>
        /// Snaps the girl to pos and builds both sequences without playing them; GirlMove plays
        /// MoveSeq and UpComplete plays MoveSeq2.
        /// </summary>
        public void ReStart(Vector3 pos)
        {
            _bAlive = true;

            // Speed is a random factor from 0.8 to 1 that scales every duration below.
            _fSpeed = Random.Range(0.8f, 1f);
            
            _OMRabbitGirl.ObjPos = pos;
            _OMRabbitGirl.Obj.transform.localPosition = pos;

            MoveSeq = new Sequence(new SequenceParms().AutoKill(true));
            // The rise lasts _fSpeed/4 seconds to (x, UP, -1).
            MoveSeq.Append(HOTween.To(_OMRabbitGirl.Obj.transform, _fSpeed / 4f, new TweenParms().Prop("localPosition", new Vector3(_OMRabbitGirl.ObjPos.x, UP, -1f)).Ease(EaseType.Linear)));
            // Tweening localScale to its current value changes nothing, so this step acts as a
            // hold of _fSpeed * n / 2 seconds, where n is 1 to 4. Example: speed 0.9 and n = 3
            // give a 0.225 s rise and a 1.35 s hold before UpComplete.
            MoveSeq.Append(HOTween.To(_OMRabbitGirl.Obj.transform, _fSpeed * Random.Range(1,5) / 2f , new TweenParms().Prop("localScale", _OMRabbitGirl.Obj.transform.localScale).Ease(EaseType.Linear).OnComplete(UpComplete)));
            MoveSeq2 = new Sequence(new SequenceParms().AutoKill(true));
            // Waits 2 s, then returns to pos over _fSpeed/4 seconds, restoring pos.z, and calls
            // DownComplete.
            MoveSeq2.Append(HOTween.To(_OMRabbitGirl.Obj.transform, _fSpeed / 4f, new TweenParms().Prop("localPosition", _OMRabbitGirl.ObjPos).Ease(EaseType.Linear).Delay(2f).OnComplete(DownComplete)));
        }
        /// <summary>
        /// Ends the catch window only when the descent actually starts. FastDown also calls this
        /// directly.
        /// </summary>
        private void UpComplete()
        {
            if (_bNeedDown)
            {
                MoveSeq2.PlayForward();
                _canCatch = false;
            }
        }
        /// <summary>
        /// Marks the girl idle so RandomShowRabbitGirl may pick her again.
        /// </summary>
        private void DownComplete()
        {
            _isMoving = false;
        }

        /// <summary>
        /// Changes only the stored position, not the transform; the next ReStart(ObjPos) applies
        /// it.
        /// </summary>
        public void setPosX(float posX)
        {
            _OMRabbitGirl.ObjPos = new Vector3(posX, _OMRabbitGirl.ObjPos.y, _OMRabbitGirl.ObjPos.z);
        }
        /// <summary>
        /// Plays the same frame index of the "AllGirl" animation on the body and on the name child,
        /// so the picture and the name label match. Callers pass types 0 to 7.
        /// </summary>
        public void setType(int type)
        {
            PackedSprite script = _OMRabbitGirl.Script;
            script.PlayAnim("AllGirl", type);
            GameObject tmpNameObj = _OMRabbitGirl.Obj.transform.Find("TargetGirlName").gameObject;
            PackedSprite nameScript = tmpNameObj.GetComponent<PackedSprite>();
            
            nameScript.PlayAnim("AllGirl", type);
        }
        public bool isMoving()
        {
            return _isMoving;
        }
        public bool canCatch()
        {
            return _canCatch;
        }
        /// <summary>
        /// Used after a pie hits this girl. It drops her to y -300 at her current x, clears both
        /// flags and rebuilds the sequences, so the next GirlMove plays at once.
        /// </summary>
        public void hardEnd()
        {
            _OMRabbitGirl.Obj.transform.position = new Vector3(_OMRabbitGirl.Obj.transform.position.x, -300, _OMRabbitGirl.Obj.transform.position.z);
            _OMRabbitGirl.ObjPos = _OMRabbitGirl.Obj.transform.position;
            _canCatch = false;
            _isMoving = false;
            ReStart(_OMRabbitGirl.ObjPos);
        }
        /// <summary>
        /// On a planned miss, starts the descent right away if _bNeedDown is still true. It then
        /// clears _bNeedDown so the UpComplete callback at the end of MoveSeq does not start
        /// MoveSeq2 a second time.
        /// </summary>
        public void FastDown()
        {

            UpComplete();
            _bNeedDown = false;
        }
    }

    /// <summary>
    /// Holds one begin callback and one complete callback, each called with the scene itself.
    /// Setting a callback replaces the previous one, and a null callback is skipped.
    /// </summary>
    public class csSceneBase
    {
        public delegate void SceneBeginDelegate(csSceneBase cb);
        protected SceneBeginDelegate _SceneBeginDelegate = null;

        public delegate void SceneCompleteDelegate(csSceneBase cb);
        protected SceneCompleteDelegate _SceneCompleteDelegate = null;

        public csSceneBase()
        {
        }

        public void SetSceneBeginDelegate(SceneBeginDelegate _begin)
        {
            _SceneBeginDelegate = _begin;
        }
        public void SetSceneCompleteDelegate(SceneCompleteDelegate _complete)
        {
            _SceneCompleteDelegate = _complete;
        }
        public void SceneBaseStart()
        {
            if (_SceneBeginDelegate != null)
            {
                _SceneBeginDelegate(this);
            }
        }
        public void SceneBaseEnd()
        {
            if (_SceneCompleteDelegate != null)
            {
                _SceneCompleteDelegate(this);
            }
        }
    }
    /// <summary>
    /// Groups objects that move together as one screen. IsStart gates the class: moves only happen
    /// while started, and restores only happen while stopped.
    /// </summary>
    class csScene : csSceneBase
    {
        /// <summary>
        /// Each entry captures the object's world position when added, which serves as its restore
        /// point.
        /// </summary>
        private List<ObjManager> _ObjList = new List<ObjManager>();
        public csScene() : base()
        { }

        /// <summary>
        /// SceneStart sets this to 0.8, the duration in seconds of each move tween.
        /// </summary>
        public float fSpeed
        {
            get;
            set;
        }
        public float Size
        {
            get;
            private set;
        }
        public bool IsStart
        {
            get;
            private set;
        }

        /// <summary>
        /// The begin callback runs before IsStart becomes true, so code inside it still sees the
        /// scene as not started.
        /// </summary>
        public void SceneStart()
        {
            SceneBaseStart();

            fSpeed = 0.8f;
            IsStart = true;
        }
        /// <summary>
        /// The complete callback runs while IsStart is still true.
        /// </summary>
        public void SceneEnd()
        {
            SceneBaseEnd();

            IsStart = false;
        }
        public void AddObj(GameObject Go)
        {
            _ObjList.Add(new ObjManager(Go, Go.GetComponent("PackedSprite") as PackedSprite));
        }
        /// <summary>
        /// Sends every object to the same absolute position.
        /// </summary>
        public void ObjMove(Vector3 v3)
        {
            if (IsStart)
            {
                for (int i = 0; i < _ObjList.Count; i++)
                {
                    GameObject Obj = _ObjList[i].Obj;
                    HOTween.To(Obj.transform, fSpeed, new TweenParms().Prop("position", v3).Ease(EaseType.Linear));
                }
            }
        }
        /// <summary>
        /// Moves each object by UnitPos from wherever it currently is, over fSpeed seconds. Because
        /// of the IsStart gate, SceneDelay shifts scene one before ending it and scene two after
        /// starting it.
        /// </summary>
        public void SceneShift(Vector3 UnitPos)
        {
            if (IsStart)
            {
                for (int i = 0; i < _ObjList.Count; i++)
                {
                    GameObject Obj = _ObjList[i].Obj;
                    Vector3 v3 = Obj.transform.position + UnitPos;

                    HOTween.To(Obj.transform, fSpeed, new TweenParms().Prop("position", v3).Ease(EaseType.Linear));
                }
            }
        }
        /// <summary>
        /// Snaps objects back to their captured positions; Reset relies on End having stopped both
        /// scenes first.
        /// </summary>
        public void SceneReInit()
        {
            if (!IsStart)
            {
                for (int i = 0; i < _ObjList.Count; i++)
                {
                    _ObjList[i].reInit();
                }
            }
        }
    }

    /// <summary>
    /// Five columns; it sizes _RabbitGirl and rabbitGirlType and matches the five entries of
    /// rabbitGirlPosX.
    /// </summary>
    static int GIRLNUM = 5;

    cs_BonusRewardBakery _bonusRewardBakery;

    /// <summary>
    /// Slots stay null until SceneTwoPlay fills them one by one. RandomShowRabbitGirl waits on the
    /// last slot, and IsHitGirl stops at the first null slot.
    /// </summary>
    RabbitGirl[] _RabbitGirl = new RabbitGirl[GIRLNUM];

    CLERK _Clerk;
    csScene _Scene1;
    csScene _Scene2;
    GameObject music;

    /// <summary>
    /// PlayerHand is the throwing sprite whose completed animation resolves a throw; Hand is its
    /// child, which the throw tweens move and scale.
    /// </summary>
    ObjManager PlayerHand;
    ObjManager Hand;
    /// <summary>
    /// PieObj is the template for the row of remaining pies; PlayerHit holds the pie face, hit
    /// effect and score popup shown for each throw.
    /// </summary>
    GameObject PieObj;
    GameObject PlayerHit;

    GameObject Scene1Text;
    GameObject Scene1HelpText0;
    GameObject Scene1HelpText1;
    /// <summary>
    /// Set in Create to Bg minus Bg2, the offset by which both scenes shift.
    /// </summary>
    Vector3 SceneUnitPos = Vector3.zero;

    int nPieHit;
    bool isEnd;
    GameObject boardScore;

    bool IsHitFinish;
    bool isClick;
    bool isShoot;

    /// <summary>
    /// nHitTarget is the girl index a planned hit will land on, or -1 when it lands on a spawned
    /// TargetGirl clone. nBaseHitTarget is the last column a throw was aimed at, whether or not
    /// that girl was catchable; RandomShowRabbitGirl never picks it.
    /// </summary>
    int nHitTarget = -1;
    int nBaseHitTarget = -1;

    /// <summary>
    /// Type and visibility of the spawned TargetGirl clone, so random pop-ups avoid showing the
    /// same type while it is up.
    /// </summary>
    int targetGirlType;
    bool targetMoving;

    /// <summary>
    /// Becomes true only after SceneTwoPlay has spawned all five girls; every throwing input checks
    /// it.
    /// </summary>
    bool canPie;

    /// <summary>
    /// Column centres are -500, -293, -86, 121 and 328.
    /// </summary>
    float[] rabbitGirlPosX = new float[] { -500, -500 + 207, -500 + 207 * 2, -500 + 207 * 3, -500 + 207 * 4 };
    /// <summary>
    /// Holds -1 until a girl is first shown, which matches no type from 0 to 7.
    /// </summary>
    int[] rabbitGirlType = new int[GIRLNUM];

    /// <summary>
    /// Opens gift selection: TouchAction's scene-one Down branch requires IsHitFinish.
    /// </summary>
    public void SceneOneStart(csSceneBase cb)
    {
        IsHitFinish = true;
        StartCoroutine(SceneOnePlay());
    }
    /// <summary>
    /// Both coroutines start together; RandomShowRabbitGirl polls until SceneTwoPlay has filled the
    /// last girl slot.
    /// </summary>
    public void SceneTwoStart(csSceneBase cb)
    {
        StartCoroutine(SceneTwoPlay());
        StartCoroutine(RandomShowRabbitGirl());
    }

    IEnumerator SceneOnePlay()
    {
        _Clerk.PlayAnime(0);

        // Loops the arrow's Unity Animation for as long as scene one is shown.
        Animation SceneEnter = _middle.transform.Find("Arrow").Find("Arrow2").GetComponent("Animation") as Animation;
        SceneEnter.wrapMode = WrapMode.Loop;
        SceneEnter.Play();

        yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Waits 1 s for the scene slide before setting anything up.
    /// </summary>
    IEnumerator SceneTwoPlay()
    {
        yield return new WaitForSeconds(1f);

        // Clones the score template as the running-total board under _middle. Unity appends
        // "(Clone)" to its name, which is how Reset finds and removes it.
        boardScore = GameObject.Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
        boardScore.transform.parent = _middle.transform;
        ShowScore(boardScore, _bonusRewardBakery.GetPlayerGotScore());
        boardScore.transform.position = _score.transform.position;
        boardScore.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        Vector3 PiePos = new Vector3(-500, -80, -100);
        // Lays out one pie per throw, 0.5 s apart, 160 units apart from x -500. Three pies, for
        // example, land at -500, -340 and -180.
        for (int tmp = 0; tmp < _bonusRewardBakery._nPieNum; tmp++)
        {
            yield return new WaitForSeconds(0.5f);
            GameObject pieObj = GameObject.Instantiate(PieObj, PiePos, transform.rotation) as GameObject;
            pieObj.transform.parent = PieObj.transform.parent;
            PiePos.x += 160;
        }
        // IsHitFinish true with isClick false is the idle state in which a scene-two Down starts
        // aiming.
        IsHitFinish = true;
        isClick = false;

        for(int tmp = 0; tmp < GIRLNUM; tmp++)
        {
            Vector3 initPos = new Vector3(-500, -300, -1);
            yield return new WaitForSeconds(0.1f);
            GameObject rabbitGirlObj = GameObject.Instantiate(_foreground.transform.Find("TargetGirl").gameObject, _foreground.transform.Find("TargetGirl").gameObject.transform.position, transform.rotation) as GameObject;
            rabbitGirlObj.transform.parent = _foreground.transform;
            // These names end in "(Clone)" for Reset but differ from "TargetGirl(Clone)", so
            // ShowPieActAnim's search for a spawned target never removes them.
            rabbitGirlObj.name = "RabbitGirl" + tmp + "(Clone)";
            _RabbitGirl[tmp] = new RabbitGirl();
            initPos.x += tmp * 207;
            _RabbitGirl[tmp].Init(rabbitGirlObj, initPos);
            rabbitGirlType[tmp] = -1;
        }
        
        canPie = true;
    }
    public void SceneOneEnd(csSceneBase cb)
    {

    }
    public void SceneTwoEnd(csSceneBase cb)
    {
        ObjManager[] SceneEnd = new ObjManager[6];
        for(int i = 0; i < 6; i ++)
        {
            SceneEnd[i] = new ObjManager();
            SceneEnd[i].Init(_foreground.transform.Find("TouchBox" + i).gameObject.transform.Find("Gift" + i ).gameObject);
            SceneEnd[i].Script.PlayAnim(0); 
        }
    }


    /// <summary>
    /// Registered in Create as the completion delegate of PlayerHand's sprite, so it fires when the
    /// throw animation started in TouchAction Up ends.
    /// </summary>
    public void PlayerHandAnimEnd(SpriteBase sp)
    {
        StartCoroutine(ShowPieActAnim());
    }
    /// <summary>
    /// Resolves one throw. The outcome is IsPieHit(nPieHit) from the reward model, not the aim.
    /// Input stays closed until IsHitFinish is set at the end, 2.5 s later.
    /// </summary>
    IEnumerator ShowPieActAnim()
    {
        if (nPieHit < _bonusRewardBakery._nPieNum)
        {
            PlayerHand.Obj.SetActive(false);
            Hand.Obj.SetActive(false);

            // Hit or miss is read from the reward model here and again below for the same nPieHit,
            // so all three reads agree.
            ObjManager ShowObj = ShowPlayerHit(_bonusRewardBakery.IsPieHit(nPieHit), PlayerHand.Obj.transform.position);

            ShowPlayerHitScore(nPieHit);

            if(_bonusRewardBakery.IsPieHit(nPieHit))
            {
                // On a hit the pie face fades to transparent and grows over 1.25 s; ShowPlayerHit
                // restores its alpha for the next throw.
                HOTween.To(ShowObj.Script, 1.25f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));
                HOTween.To(ShowObj.Obj.transform, 1.25f, new TweenParms().Prop("Scale", new Vector3(2f, 2f, 1f)));
            }
            yield return new WaitForSeconds(2f);
            
            // Parks PlayerHit below the screen at y -600 until the next throw repositions it.
            PlayerHit.transform.position = new Vector3(PlayerHand.Obj.transform.position.x, -600, PlayerHit.transform.position.z);

            if (_bonusRewardBakery.IsPieHit(nPieHit))
            {
                Debug.Log("_bonusRewardBakery.IsPieHit(nPieHit) : " + nHitTarget);
                PlayerHit.transform.Find("Hit").gameObject.SetActive(false);
                // With no planned girl, the hit was shown on a spawned TargetGirl clone, which is
                // removed here; otherwise the struck girl is dropped and rebuilt.
                if (nHitTarget == -1)
                {
                    for (int tmp = _foreground.transform.childCount - 1; tmp >= 0; --tmp)
                    {
                        GameObject obj = _foreground.transform.GetChild(tmp).gameObject;
                        if (obj.name == "TargetGirl(Clone)")
                        {
                            Destroy(obj);
                            targetMoving = false;
                        }
                    }
                }
                else
                {
                    _RabbitGirl[nHitTarget].hardEnd();
                    nHitTarget = -1;
                }
            }
            ShowObj.Obj.SetActive(false);

            // nPieHit is incremented only after all lookups for the current throw, so every
            // IsPieHit call above refers to the same pie.
            nPieHit++;

            yield return new WaitForSeconds(0.5f);

            IsHitFinish = true;
            isShoot = false;

            // After the last pie, isEnd stops RandomShowRabbitGirl, and GameAnimationPerformances
            // calls End a second later.
            if (nPieHit == _bonusRewardBakery._nPieNum)
            {
                isEnd = true;
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 18), false);

                StartCoroutine("GameAnimationPerformances");
            }

        }
    }
    /// <summary>
    /// Every 0.3 s, picks a random column and shows that girl if she is idle. A pick equal to
    /// nBaseHitTarget retries in the same frame without waiting. An idle-check failure still waits
    /// 0.3 s.
    /// </summary>
    IEnumerator RandomShowRabbitGirl()
    {
        while (_RabbitGirl[GIRLNUM - 1] == null)
            yield return new WaitForSeconds(1f);

        while (!isEnd)
        {
            int nowRabbitGirl = Random.Range(0, GIRLNUM);
            if (nowRabbitGirl != nBaseHitTarget)
            {
                if (_RabbitGirl[nowRabbitGirl] != null && !_RabbitGirl[nowRabbitGirl].isMoving())
                {
                    int type;
                    bool bSame;
                    // Draws types from 0 to 7 until the type is neither the visible TargetGirl's
                    // nor that of any moving girl. The chosen girl is idle, so at most four girls
                    // plus the target block types, which leaves at least three free.
                    do
                    {
                        type = Random.Range(0, 8);
                        bSame = false;
                        if (targetGirlType == type && targetMoving)
                        {
                            bSame = true;
                        }
                        else
                        {
                            for (int tmp = 0; tmp < rabbitGirlType.Length; tmp++)
                            {
                                if (rabbitGirlType[tmp] == type && _RabbitGirl[tmp].isMoving())
                                {
                                    bSame = true;
                                    break;
                                }
                            }
                        }
                    } while (bSame);
                    _RabbitGirl[nowRabbitGirl].setType(type);
                    rabbitGirlType[nowRabbitGirl] = type;

                    // Jitter lies from -30 to 22. For column 2, centred at -86, the girl rises
                    // somewhere between -116 and -64.
                    float randPosX = Random.value * 52f - 30f;
                    _RabbitGirl[nowRabbitGirl].setPosX(rabbitGirlPosX[nowRabbitGirl] + randPosX);

                    _RabbitGirl[nowRabbitGirl].GirlMove();
                }
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
    /// <summary>
    /// Places PlayerHit 172 above and 23 left of the hand, keeping PlayerHit's own z. It reuses the
    /// same PlayerFaild child with its Dish for hits and misses, and returns that manager so
    /// ShowPieActAnim can fade and hide it.
    /// </summary>
    ObjManager ShowPlayerHit(bool IsHit, Vector3 tmpV3)
    {
        ObjManager tmpObjManager = new ObjManager();
        ObjManager tmpDishManger = new ObjManager();
        ObjManager tmpEffectManager = new ObjManager();

        tmpV3.y += 172f;
        tmpV3.x -= 23f;
        tmpV3.z = PlayerHit.transform.position.z;
        PlayerHit.transform.position = tmpV3;
        PlayerHit.SetActive(true);

        if (IsHit)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
        }
        else
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
        }

        tmpObjManager.Init(PlayerHit.transform.Find("PlayerFaild").gameObject);
        tmpDishManger.Init(tmpObjManager.Obj.transform.Find("Dish").gameObject);
        tmpDishManger.Obj.transform.parent = tmpObjManager.Obj.transform;
        tmpObjManager.Obj.transform.parent = PlayerHit.transform;
        tmpObjManager.Obj.SetActive(true);
        // Restores full opacity, because a previous hit faded this sprite to alpha 0.
        tmpObjManager.Script.Color = new Color(1f, 1f, 1f, 1f);

        Animation AnimComponent = tmpObjManager.Obj.GetComponent("Animation") as Animation;
        AnimComponent.Play();

        tmpEffectManager.Init(PlayerHit.transform.Find("Hit").gameObject);
        if (IsHit)
        {
            tmpObjManager.Obj.transform.position = new Vector3(tmpV3.x, tmpV3.y, -97);
            tmpEffectManager.Obj.transform.parent = PlayerHit.transform;

            // A hit on a spawned TargetGirl puts the effect 31.1 right of the throw point; a hit
            // on a planned girl puts it 19.1 right of her current x.
            if (nHitTarget == -1)
            {
                tmpEffectManager.Obj.transform.position = new Vector3(tmpV3.x + 31.1f, tmpV3.y - 16, -18);
            }
            else
            {
                tmpEffectManager.Obj.transform.position = new Vector3(_RabbitGirl[nHitTarget]._OMRabbitGirl.Obj.transform.position.x + 19.1f, tmpV3.y - 16, -18);
            }
            // After the world placement, the local z is zeroed so the effect sits at PlayerHit's
            // depth.
            tmpEffectManager.Obj.transform.localPosition = new Vector3(tmpEffectManager.Obj.transform.localPosition.x, tmpEffectManager.Obj.transform.localPosition.y, 0);
            tmpEffectManager.Obj.SetActive(true);
            tmpEffectManager.Script.PlayAnim(0);
        }
        else
        {
            // A miss pushes the face one unit forward in world z and then sets local z to 15,
            // placing it at a different depth from the hit layout.
            tmpObjManager.Obj.transform.position = tmpV3 + Vector3.forward;
            tmpObjManager.Obj.transform.localPosition = new Vector3(tmpObjManager.Obj.transform.localPosition.x, tmpObjManager.Obj.transform.localPosition.y, 15);
            tmpEffectManager.Obj.SetActive(false);
        }
        return tmpObjManager;
    }
    /// <summary>
    /// Pops up the score for pie nHit at an offset of (25, 100, -25) from PlayerHit, adds it to the
    /// running total and redraws the board. The board position and scale are re-applied after
    /// ShowScore, as in SceneTwoPlay.
    /// </summary>
    void ShowPlayerHitScore(int nHit)
    {
        int nScore = _bonusRewardBakery.GetScore(nHit);
        GameObject tmpScoreObj = PlayerHit.transform.Find("HitScore").gameObject;
        tmpScoreObj.transform.parent = PlayerHit.transform;
        ShowScore(tmpScoreObj, nScore, "PopIn");
        tmpScoreObj.transform.position = PlayerHit.transform.position + new Vector3(25, 100, -25);
        tmpScoreObj.transform.localPosition = new Vector3(tmpScoreObj.transform.localPosition.x, tmpScoreObj.transform.localPosition.y, 0);


        _bonusRewardBakery.AddPlayerGotScore(nScore);
        ShowScore(boardScore, _bonusRewardBakery.GetPlayerGotScore());
        boardScore.transform.position = _score.transform.position;
        boardScore.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }
    /// <summary>
    /// Scans columns in order and takes the first whose centre minus 16.6 lies within 103 of _fx.
    /// Columns are 207 apart and each window is 206 wide, so at most one column matches. Example:
    /// _fx -300 misses column 0 (distance 216.6) and matches column 1 (centre -309.6, distance
    /// 9.6), so nBaseHitTarget becomes 1 and 1 is returned only if that girl can be caught.
    /// </summary>
    int IsHitGirl(float _fx)
    {
        for (int i = 0; i < GIRLNUM; i++)
        {
            if (_RabbitGirl[i] == null)
                break;

            if (Mathf.Abs(_fx - (rabbitGirlPosX[i] - 16.6f)) < 103f)
            {
                nBaseHitTarget = i;
                if (_RabbitGirl[i].canCatch())
                    return i;
                break;
            }
        }
        return -1;
    }


    /// <summary>
    /// Builds the scenes once, wires their callbacks and captures every restore position. Init
    /// calls it only while _isCreate is false.
    /// </summary>
    public override void Create()
    {
        _isStart = false;

        // Initializes HOTween before any tween is created.
        HOTween.Init(true, true, true);

        HideScore(_score, 10);

        _Scene1 = new csScene();
        _Scene2 = new csScene();

        _Scene1.SetSceneBeginDelegate(SceneOneStart);
        _Scene2.SetSceneBeginDelegate(SceneTwoStart);

        _Scene1.SetSceneCompleteDelegate(SceneOneEnd);
        _Scene2.SetSceneCompleteDelegate(SceneTwoEnd);

        // Example: Bg at x 0 and Bg2 at x 1000 give an offset of -1000, so scene two slides from
        // 1000 to 0 while scene one slides from 0 to -1000.
        SceneUnitPos.x = _background.transform.Find("Bg").gameObject.transform.position.x - _background.transform.Find("Bg2").gameObject.transform.position.x;
        SceneUnitPos.y = _background.transform.Find("Bg").gameObject.transform.position.y - _background.transform.Find("Bg2").gameObject.transform.position.y;

        //Scene1
        _Scene1.AddObj(_background.transform.Find("Bg").gameObject);

        Scene1Text = _middle.transform.Find("Text").gameObject;
        _Scene1.AddObj(Scene1Text);
        Scene1HelpText0 = Scene1Text.transform.Find("HelpText0").gameObject;
        Scene1HelpText0.SetActive(true);
        Scene1HelpText1 = Scene1Text.transform.Find("HelpText1").gameObject;
        Scene1HelpText1.SetActive(false);

        // The inclusive bound adds six boxes, TouchBox0 to TouchBox5, matching the six-box loops
        // in TouchAction and SceneTwoEnd.
        for (int tmp = 0; tmp <= 5; tmp++)
            _Scene1.AddObj(_foreground.transform.Find("TouchBox" + tmp).gameObject);

        _Clerk = new CLERK();
        _Clerk.Init(_middle.transform.Find("Clerk1").gameObject);
        // Uses _Clerk._Clerk because CLERK.Init leaves the inherited Obj unset.
        _Scene1.AddObj(_Clerk._Clerk);

        GameObject arrow = _middle.transform.Find("Arrow").gameObject;
        _Scene1.AddObj(arrow);

        PlayerHand = new ObjManager();
        PlayerHand.Init(_foreground.transform.Find("PlayerHand").gameObject);
        Hand = new ObjManager();
        Hand.Init(PlayerHand.Obj.transform.Find("Hand").gameObject);

        // This delegate is what turns a finished throw animation into ShowPieActAnim.
        PlayerHand.Script.SetAnimCompleteDelegate(PlayerHandAnimEnd);
        PlayerHand.Obj.SetActive(false);

        //Scene2
        _Scene2.AddObj(_background.transform.Find("Bg2").gameObject);
        _Scene2.AddObj(PlayerHand.Obj);
        _Scene2.AddObj(_middle.transform.Find("BoardText").gameObject);

        PieObj = _foreground.transform.Find("cake").gameObject;
        PieObj.transform.parent = _foreground.transform;
        PlayerHit = _middle.transform.Find("PlayerHit").gameObject;
        PlayerHit.transform.parent = _middle.transform;

        _isCreate = true;
    }
    /// <summary>
    /// Builds a new reward model on every call, even when Create is skipped, before the base Init
    /// runs.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate)
        {
            Create();
        }
        Debug.Log("Play : " + gamePlay);
        _bonusRewardBakery = new cs_BonusRewardBakery(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    /// <summary>
    /// Resets the per-round throw state, scales the name labels of both girl templates, and starts
    /// scene one.
    /// </summary>
    public override void Play()
    {
        targetGirlType = -1;
        targetMoving = false;

        nHitTarget = nBaseHitTarget = -1;

        canPie = false;

        nPieHit = 0;
        Scene1HelpText0.SetActive(true);
        Scene1HelpText1.SetActive(false);


        // Caps the usable width at 1.6 times the height. For 1920x1080, the ratio 1.78 gives 1728
        // and 726/1728 = 0.42, which clamps to 1.2; only widths under 605 give a scale above 1.2.
        float playScreenWidth = (float)Screen.width / (float)Screen.height < 1.6f ? (float)Screen.width : (float)Screen.height * 1.6f;
        float scale = Mathf.Clamp(726 / playScreenWidth, 1.2f, 2.2f);


        GameObject tmpObj = _foreground.transform.Find("RabbitGirl").gameObject;
        GameObject tmpNameObj = tmpObj.transform.Find("RabbitGirlName").gameObject;
        tmpNameObj.transform.localScale = new Vector3(scale, scale, 1f);
        tmpObj = _foreground.transform.Find("TargetGirl").gameObject;
        tmpNameObj = tmpObj.transform.Find("TargetGirlName").gameObject;
        tmpNameObj.transform.localScale = new Vector3(scale, scale, 1f);

        _isStart = true;
        _Scene1.SceneStart();
    }
    /// <summary>
    /// Input arrives as Drag, Down or Up. The position is corrected from the mouse position, and
    /// only its x is used.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        Vector3 MP = ClickPositionCorrection(Input.mousePosition);

        float fTX = MP.x;

        switch (Param._mouseMode)
        {
            case "Drag":
                // While aiming, the hand follows the touch but only inside the open range from
                // -500 to 350.
                if (_Scene2.IsStart && nPieHit < _bonusRewardBakery._nPieNum && isClick && canPie)
                {
                    if (fTX > -500 && fTX < 350)
                    {
                         PlayerHand.Obj.transform.position = new Vector3(fTX, PlayerHand.Obj.transform.position.y, PlayerHand.Obj.transform.position.z);
                    }
                }
                break;

            case "Down":
                GameObject gObj = Param._gameObject;

                // Scene-one gift pick, accepted once because IsHitFinish is cleared right away.
                if (_Scene1.IsStart && IsHitFinish)
                {
                    IsHitFinish = false;
                    isClick = true;

                    // Reads the box number from the name, so "TouchBox3" gives 3; a non-numeric
                    // suffix makes int.Parse throw.
                    int gObjNum = int.Parse(gObj.name.Substring("TouchBox".Length, gObj.name.Length - "TouchBox".Length));
                    ObjManager tmpObjManager = new ObjManager();

                    GameObject tmpTouchBox;
                    for (int i = 0; i < 6; i++)
                    {
                        tmpTouchBox = _foreground.transform.Find("TouchBox" + i).gameObject;
                        if (!tmpTouchBox.Equals(Param._gameObject))
                        {
                            tmpObjManager.Init(tmpTouchBox.transform.Find("Gift" + i).gameObject);
                            tmpObjManager.Script.StopAnim();
                        }
                    }
                    // selected

                    tmpObjManager.Init(gObj.transform.Find("Gift" + gObjNum).gameObject);
                    // The chosen gift's animation completing triggers AnimFinished and the scene
                    // change.
                    tmpObjManager.Script.SetAnimCompleteDelegate(AnimFinished);

                    int nPieNum = _bonusRewardBakery._nPieNum;
                    // The animation index is the pie count minus 2; three pies, for example, play
                    // index 1.
                    tmpObjManager.Script.PlayAnim(nPieNum - 2);
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);

                    GameObject tmpScore = GameObject.Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
                    tmpScore.transform.parent = _middle.transform.Find("Text").transform;
                    ShowScore(tmpScore, _bonusRewardBakery._nPieNum, "PopIn");
                    tmpScore.transform.position = tmpScore.transform.parent.position + new Vector3(0, -23, -10);
                    tmpScore.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    SetScoreColor(tmpScore, 2);

                    Scene1HelpText0.SetActive(false);
                    Scene1HelpText1.SetActive(true);
                }
                // Scene-two aiming start, which requires the idle state and a touch inside the
                // hand range.
                if (_Scene2.IsStart && nPieHit < _bonusRewardBakery._nPieNum )
                {
                    if (IsHitFinish)
                    {
                        if (!isClick && canPie)
                        {
                            if (fTX > -500 && fTX < 350)
                            {
                                IsHitFinish = false;
                                isClick = true;
                                nHitTarget = -1;
                                PlayerHand.Obj.transform.position = new Vector3(fTX, PlayerHand.Obj.transform.position.y, PlayerHand.Obj.transform.position.z);

                                Vector3 tmpV3 = PlayerHand.Obj.transform.position;
                                // Hand starts 260 below PlayerHand at normal scale, undoing the
                                // scale left by the previous throw.
                                tmpV3.y -= 260;
                                Hand.Obj.transform.localScale = Vector3.one;
                                Hand.Obj.transform.position = tmpV3;
                                Hand.Obj.SetActive(true);
                                PlayerHand.Obj.SetActive(true);

                                // Removes one pie from the remaining row, searching from the last
                                // child, then returns from TouchAction.
                                for (int i = _foreground.transform.childCount - 1; i >= 0; --i)
                                {
                                    GameObject obj = _foreground.transform.GetChild(i).gameObject;
                                    if (obj.name.CompareTo("cake(Clone)") == 0)
                                    {
                                        GameObject.DestroyObject(obj);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case "Up":
                // Release throws the pie. isShoot lets TriggerAction react, and PlayAnim(0) later
                // triggers PlayerHandAnimEnd.
                if (_Scene2.IsStart && nPieHit < _bonusRewardBakery._nPieNum && isClick && canPie)
                {
                    isClick = false;
                    isShoot = true;
                    PlayerHand.Script.PlayAnim(0);

                    TweenParms tmpParam;
                    Sequence aniSeq;

                    tmpParam = new TweenParms();
                    Vector3 tmpV3 = PlayerHand.Obj.transform.position;
                    tmpV3.y -= 350;

                    tmpParam.Prop("position", tmpV3);
                    tmpParam.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f));


                    TweenParms tmpParam2 = new TweenParms();
                    tmpV3 = PlayerHand.Obj.transform.position;
                    tmpParam2.Prop("localScale", Vector3.one);
                    tmpV3.y -= 262;
                    tmpParam2.Prop("position", tmpV3);

                    aniSeq = new Sequence(new SequenceParms().AutoKill(true));
                    // The hand drops 350 and grows to 1.5 over 0.9 s, snaps to 262 below at scale
                    // 1 over 0.135 s, then sinks 100 more over 1 s.
                    aniSeq.Append(HOTween.To(Hand.Obj.transform, 0.9f, tmpParam.Ease(EaseType.Linear)));
                    aniSeq.Append(HOTween.To(Hand.Obj.transform, 0.135f, tmpParam2.Ease(EaseType.Linear)));
                    aniSeq.Append(HOTween.To(Hand.Obj.transform, 1f, new TweenParms().Prop("position", new Vector3(tmpV3.x, tmpV3.y - 100, tmpV3.z)).Ease(EaseType.Linear)));
                    aniSeq.PlayForward();

                    // Clamps the aim so column matching and the spawned target stay within the
                    // hand's range.
                    if (fTX < -500) fTX = -500;
                    if (fTX > 350) fTX = 350;
                    int targetNum = IsHitGirl(fTX);
                    // A planned hit on a catchable girl keeps her up by clearing _bNeedDown. A
                    // planned hit with no catchable girl spawns a TargetGirl clone at the throw x.
                    // A planned miss drops the aimed girl at once.
                    if (_bonusRewardBakery.IsPieHit(nPieHit))
                    {
                        nHitTarget = targetNum;
                        if (nHitTarget == -1)
                        {
                            GameObject newTargetGirlObj = GameObject.Instantiate(_foreground.transform.Find("RabbitGirl").gameObject, _foreground.transform.Find("RabbitGirl").gameObject.transform.position, transform.rotation) as GameObject;
                            newTargetGirlObj.transform.localPosition = new Vector3(fTX, -300, 49);
                            newTargetGirlObj.name = "TargetGirl(Clone)";

                            ObjManager newTargetGirl = new ObjManager();
                            newTargetGirlObj.transform.parent = _foreground.transform;
                            newTargetGirl.Init(newTargetGirlObj);

                            GameObject newTargetGirlNameObj = newTargetGirlObj.transform.Find("RabbitGirlName").gameObject;
                            ObjManager newTargetGirlName = new ObjManager();
                            newTargetGirlName.Init(newTargetGirlNameObj);

                            int type;
                            bool bSame;
                            // Checks only moving girls, at most five, so at least three of the
                            // eight types stay free.
                            do
                            {
                                type = Random.Range(0, 8);
                                bSame = false;
                                for (int tmp = 0; tmp < rabbitGirlType.Length; tmp++)
                                {
                                    if (rabbitGirlType[tmp] == type && _RabbitGirl[tmp].isMoving())
                                    {
                                        bSame = true;
                                        break;
                                    }
                                }
                            } while (bSame);
                            newTargetGirl.Script.PlayAnim("AllGirl", type);
                            newTargetGirlName.Script.PlayAnim("AllGirl", type);
                            targetGirlType = type;

                            Sequence newTargetGirlSeq = new Sequence(new SequenceParms().AutoKill(true));
                            // After 0.66 s the clone rises to local y 20 and z -2, over 0.2 to
                            // 0.25 s. It never descends; ShowPieActAnim destroys it.
                            newTargetGirlSeq.Append(HOTween.To(newTargetGirl.Obj.transform, Random.Range(0.8f, 1f) / 4, new TweenParms().Prop("localPosition", new Vector3(newTargetGirl.ObjPos.x, 20f, -2f)).Ease(EaseType.Linear).Delay(0.66f)));
                            newTargetGirlSeq.PlayForward();
                            targetMoving = true;
                        }else
                        {
                            _RabbitGirl[nHitTarget]._bNeedDown = false;
                        }
                    }
                    else
                    {
                        if (targetNum != -1)
                            _RabbitGirl[targetNum].FastDown();
                    }
                    
                }
                break;
        }
    }
    /// <summary>
    /// During a throw, a trigger entry maps the object's x to a column. Example: x 121 gives
    /// 621/207 = 3. If that column's girl has begun rising and is the entering object, she snaps to
    /// hidden y -300 at her stored x.
    /// </summary>
    public override void TriggerAction(cs_TriggerBoxParam Param)
    {
        switch (Param._triggerMode)
        {
            case "Enter":
                GameObject GObj = Param._gameObject;
                if (isShoot)
                {
                    int targetNum = (int)((Param._gameObject.transform.position.x + 500) / 207);

                    if (_RabbitGirl[targetNum].MoveSeq.hasStarted && GObj == _RabbitGirl[targetNum]._OMRabbitGirl.Obj)
                    {
                        _RabbitGirl[targetNum]._OMRabbitGirl.Obj.transform.localPosition = new Vector3(_RabbitGirl[targetNum]._OMRabbitGirl.ObjPos.x, -300, _RabbitGirl[targetNum]._OMRabbitGirl.ObjPos.z);
                        _RabbitGirl[targetNum]._OMRabbitGirl.ObjPos = _RabbitGirl[targetNum]._OMRabbitGirl.Obj.transform.localPosition;
                    }
                }
                break;
            case "Stay":
                break;
            case "Exit":
                break;
        }
    }
    
    /// <summary>
    /// Gives the last throw's effects 1 s before End.
    /// </summary>
    IEnumerator GameAnimationPerformances()
    {
        yield return new WaitForSeconds(1f);
        End();
        yield break;
    }
    /// <summary>
    /// Completion delegate of the chosen gift, set in TouchAction.
    /// </summary>
    void AnimFinished(SpriteBase sp)
    {
        StartCoroutine(SceneDelay());
    }
    /// <summary>
    /// After 0.5 s, swaps scenes in the order the IsStart gate needs: scene one shifts while still
    /// started, then ends; scene two starts, which also runs SceneTwoStart, and then shifts.
    /// </summary>
    IEnumerator SceneDelay()
    {
        yield return new WaitForSeconds(0.5f);
        _Scene1.SceneShift(SceneUnitPos);
        _Scene1.SceneEnd();
        _Scene2.SceneStart();
        _Scene2.SceneShift(SceneUnitPos);
    }
    
    public override void UnityAnimCompleted(GameObject GObj)
    {
        
    }

    /// <summary>
    /// Shows and reports the final score, sends the collect request, and stops both scenes; ending
    /// scene two plays animation 0 on every gift. CheckSkipEnd is started by name.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(_bonusRewardBakery.GetPlayerGotScore(), _bonusRewardBakery.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardBakery.GetPlayerNowTotalReward());

        _isStart = false;

        _Scene1.SceneEnd();
        _Scene2.SceneEnd();

        StartCoroutine("CheckSkipEnd");
    }
    /// <summary>
    /// Reset runs first. The reward model is still read for the leave request before it is cleared.
    /// </summary>
    public override void Close()
    {
        Reset();

        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardBakery.GetPlayerNowTotalReward());
        _bonusRewardBakery = null;

        cs_slot_main.getInstance.ShowSlot();
    }
    /// <summary>
    /// Returns everything to its pre-round state. Both scenes snap back because End stopped them.
    /// Every "(Clone)" child under Text, _middle and _foreground is destroyed, and the girl slots
    /// are emptied so a new round spawns fresh ones. All coroutines and tweens are then stopped.
    /// IsHitFinish false keeps gift taps closed until SceneOneStart.
    /// </summary>
    public override void Reset()
    {
        _bonusGame_info.SetStartInfo();

        _Scene1.SceneReInit();
        _Scene2.SceneReInit();
        isEnd = false;
        IsHitFinish = false;
        isClick = isShoot = false;
        
        GameObject tmpObj;
        for (int tmp = _middle.transform.Find("Text").childCount - 1; tmp >= 0; tmp--)
        {
            tmpObj = _middle.transform.Find("Text").transform.GetChild(tmp).gameObject;
            if (tmpObj.name.EndsWith("(Clone)"))
            {
                Destroy(tmpObj);
            }
        }
        for (int tmp = _middle.transform.childCount - 1; tmp >= 0; tmp--)
        {
            tmpObj = _middle.transform.GetChild(tmp).gameObject;
            if (tmpObj.name.EndsWith("(Clone)"))
            {
                Destroy(tmpObj);
            }
        }
        for (int tmp = _foreground.transform.childCount - 1; tmp >= 0; tmp--)
        {
            tmpObj = _foreground.transform.GetChild(tmp).gameObject;
            if (tmpObj.name.EndsWith("(Clone)"))
            {
                Destroy(tmpObj);
            }
        }
        for (int tmp = 0; tmp < _RabbitGirl.Length; tmp++)
        {
            _RabbitGirl[tmp] = null;
        }

        StopAllCoroutines();
        HOTween.Kill();
    }

    /// <summary>
    /// Lets the reward model set the score when the game ends automatically.
    /// </summary>
    public override void SetAutoEndScore()
    {
        _bonusRewardBakery.SetPlayerAutoScore();
    }
}

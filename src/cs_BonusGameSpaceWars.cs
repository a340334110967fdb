/*
 * Runs a bonus round in which the player clicks to fire twin lasers at ships crossing three
 * horizontal tracks, with the outcome fixed beforehand by a cs_BonusRewardSpaceWars object. A
 * four-state machine driven by ChangeStep runs the leave handler of the old state, then the enter
 * handler of the new one. Leaving ST_INITIAL copies the scores and hit sequence from the reward
 * object. ST_START launches ships every 0.8 seconds, and each hit shows the next person from that
 * sequence until it is used up. ST_SUCCESS animates the score boards, then after three seconds
 * moves to ST_GAMEOVER, which reports the result through End; Init must run before Play, and Close
 * discards the reward object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Holoville.HOTween;

public class cs_BonusGameSpaceWars : cs_AbstractBonusGameBase
{
    private cs_BonusRewardSpaceWars m_BonusRewardSpaceWars = null;
    /// <summary>
    /// Count of hits shown so far this round; it is the read index into m_HitShipResultList and
    /// reaches its Count exactly when the round succeeds.
    /// </summary>
    private int m_ShowPeopleNumber;
    // One score board a ship: cs_BonusRewardSpaceWars.GetPeopleScore gives a score for each of its 5 ships.
    private int _people_num = 5;
    private enum ESpaceWarsState
    {
        ST_INITIAL = 0,
        ST_START,
        ST_SUCCESS,
        ST_GAMEOVER,
    };
    /// <summary>
    /// ST_INITIAL is 0, the field default, so a new instance starts there without
    /// OnEnterStep(ST_INITIAL) having run; a first Reset's ChangeStep(ST_INITIAL) then returns
    /// false and runs no handler.
    /// </summary>
    private ESpaceWarsState m_BunusGameState;

    /// <summary>
    /// Person index to show for each successive hit, copied from the reward object when leaving
    /// ST_INITIAL; its length is the number of hits that ends the round.
    /// </summary>
    private List<int> m_HitShipResultList = new List<int>();
    /// <summary>
    /// Score for each person board, index 0 to 4, in the same order as _PeopleScore.
    /// </summary>
    private List<int> m_ScoreList = new List<int>();

    private PackedSprite m_HnitWord;

    private Laser m_Laser;
    private People m_People;
    private GameObject m_Explosion;
    private ShipCtrl m_ShipCtrl;
    private BoxCollider m_Touch;

    private Vector3 BallScoreposition = new Vector3(-160f, 300f, 0f);
    /// <summary>
    /// Person score boards keyed 0 to _people_num - 1, filled by Create.
    /// </summary>
    private Dictionary<int, ScoreBoard> _PeopleScore = new Dictionary<int ,ScoreBoard>();
    private int m_nTotalScore;
    private ScoreBoard _objScoreBoard;

    private enum soundType
    {
        LASER_SHOT = 1,
        EXPLOSION,
        GET_SCORE
    }

    GameObject music;

    /// <summary>
    /// When nothing has created the game yet, it initializes itself with fixed arguments so the
    /// scene can run on its own.
    /// </summary>
    void Start()
    {
        if (_isCreate == false)
            Init(1, 4, new int[]{ 3000, 1, 5000, 30 }, 30);
    }

    void Update()
    {
    }

    /// <summary>
    /// Called by ChangeStep for the state being left, before m_BunusGameState changes.
    /// </summary>
    void OnLeaveStep(ESpaceWarsState State)
    {
        switch (State)
        {
            case ESpaceWarsState.ST_INITIAL:

                // Fades the hint word in; ProcLaserHit fades it out again on every shot.
                HOTween.To(m_HnitWord, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)));

                // These reads need m_BonusRewardSpaceWars, so Init has to have run before Play
                // moves the game out of ST_INITIAL.
                m_ScoreList = new List<int>(m_BonusRewardSpaceWars.GetPeopleScore());
                m_nTotalScore = m_BonusRewardSpaceWars.GetTotalScore();
                m_HitShipResultList = new List<int>(m_BonusRewardSpaceWars.GetHitShipResult());
                break;

            case ESpaceWarsState.ST_START:

                // The total is credited once, on leaving ST_START, whether the round moves to
                // success or is reset.
                m_BonusRewardSpaceWars.AddPlayerGotScore(m_nTotalScore);
                break;

            case ESpaceWarsState.ST_SUCCESS:


                break;
            case ESpaceWarsState.ST_GAMEOVER:
                break;
        }
    }

    /// <summary>
    /// Called by ChangeStep after m_BunusGameState already equals State. ST_INITIAL restores a new
    /// round: shows all boards, hides both laser sprites, zeroes the person counters and rebuilds
    /// the ship pool.
    /// </summary>
    void OnEnterStep(ESpaceWarsState State)
    {
        switch (State)
        {
            case ESpaceWarsState.ST_INITIAL:
                _objScoreBoard.SetVisible(true);
                for (int i = 0; i < _people_num; ++i)
                {
                    _PeopleScore[i].SetVisible(true);
                }
                m_Laser.ShootInitial();
                m_People.Initial();
                m_ShipCtrl.Initial();
                break;

            case ESpaceWarsState.ST_START:

                for (int i = 0; i < _people_num; ++i)
                {
                    // m_ScoreList was filled by the ST_INITIAL leave handler, which ChangeStep
                    // runs just before this.
                    _PeopleScore[i].TotalScore.SetValue(m_ScoreList[i]);
                }

                // ProcShipFly loops until the StopAllCoroutines call in the ST_SUCCESS step;
                // ProcStep(ST_START) only yields.
                StartCoroutine(ProcShipFly(0.8f));
                StartCoroutine(ProcStep(State));
                break;

            case ESpaceWarsState.ST_SUCCESS:

                // The total board's scale tween is rewound now but played one second later through
                // Invoke on the tween component, together with the delayed score sound; the
                // winning person's board plays at once.
                TweenScale _mainscale = _objScoreBoard.anchorTotalScore.GetComponent<TweenScale>();
                _mainscale.ResetToBeginning();
                _mainscale.Invoke("Play", 1F);


                TweenScale _tweenscale = _PeopleScore[m_BonusRewardSpaceWars.GetPeopleIndex()].anchorTotalScore.GetComponent<TweenScale>();
                _tweenscale.ResetToBeginning();
                _tweenscale.PlayForward();

                Invoke("playGetScoreSound", 1F);

                _objScoreBoard.TotalScore.SetValue(m_nTotalScore);
                StartCoroutine(ProcStep(State));
                break;
            case ESpaceWarsState.ST_GAMEOVER:
                StartCoroutine(ProcStep(State));
                break;
        }
    }

    /// <summary>
    /// Returns a ship to the free pool once its flight should be over, at its duration plus one
    /// second. m_FlyCount is captured before the wait so that, if the ship was shot and launched
    /// again meanwhile, the stale wait does nothing; a shot ship that was not relaunched is
    /// inactive, so ResetShipToList skips it.
    /// </summary>
    IEnumerator ProcShipAddList(ShipCtrl.Ship ShipObj, float sec)
    {
        int _FlyCount = ShipObj.m_FlyCount;
        yield return new WaitForSeconds(sec);
        if (_FlyCount == ShipObj.m_FlyCount)
            m_ShipCtrl.ResetShipToList(ShipObj);
    }

    /// <summary>
    /// Attempts one launch every sec seconds; when Fly returns null no ship leaves this tick and
    /// the loop simply waits for the next one.
    /// </summary>
    IEnumerator ProcShipFly(float sec)
    {
        while (true)
        {
            ShipCtrl.Ship _TempShip = m_ShipCtrl.Fly();
            if (_TempShip != null)
            {
                StartCoroutine(ProcShipAddList(_TempShip, _TempShip.m_Duration + 1f));
            }
            yield return new WaitForSeconds(sec);
        }
        
    }

    /// <summary>
    /// With sec 0 the hit test still runs after the yield rather than inside the click call. The
    /// hint word fades out on every shot, hit or miss.
    /// </summary>
    IEnumerator ProcLaserHit(float sec, Vector3 HitPos)
    {
        yield return new WaitForSeconds(sec);

        bool _HitShip = m_ShipCtrl.LaserHit(HitPos);

        HOTween.To(m_HnitWord, 1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f)));

        if (_HitShip == true)
        {
            playSound((int)soundType.EXPLOSION);
            // Which person appears comes from the precomputed list, not from the ship that was
            // hit: a list {2, 0, 2} shows person 2, then 0, then 2, and the third hit moves to
            // ST_SUCCESS.
            int _Temp = m_HitShipResultList[m_ShowPeopleNumber++];
            m_People.ShowPeople(_Temp, HitPos);
            
            if (m_ShowPeopleNumber >= m_HitShipResultList.Count)
            {
                ChangeStep(ESpaceWarsState.ST_SUCCESS);
            }
        }
    }

    /// <summary>
    /// Timed work for each state, started from OnEnterStep; only ST_SUCCESS and ST_GAMEOVER act
    /// before the final zero-second wait.
    /// </summary>
    IEnumerator ProcStep(ESpaceWarsState State)
    {
        switch (State)
        {
            case ESpaceWarsState.ST_INITIAL:

                break;

            case ESpaceWarsState.ST_START:

                break;

            case ESpaceWarsState.ST_SUCCESS:

                // Gives the score tweens and sound three seconds before ending. StopAllCoroutines
                // runs before ChangeStep, so the coroutines started by the game-over step keep
                // running.
                yield return new WaitForSeconds(3);
                StopAllCoroutines();
                ChangeStep(ESpaceWarsState.ST_GAMEOVER);

                break;

            case ESpaceWarsState.ST_GAMEOVER:

                End();

                break;
        }

        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// When NextState equals the current state, returns false without calling either handler, so a
    /// repeated request runs no handler twice.
    /// </summary>
    bool ChangeStep(ESpaceWarsState NextState)
    {
        if (m_BunusGameState != NextState)
        {
            OnLeaveStep(m_BunusGameState); //離開狀態初始化
            m_BunusGameState = NextState; //改變狀態
            OnEnterStep(NextState); //進入狀態初始化
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Finds the three layer roots by child name; every later lookup here, in _InitialGameObject
    /// and in Create goes through _foreground or _middle, so this must run first.
    /// </summary>
    void _InitialCommonObject()
    {
        _foreground = this.transform.Find("Foreground").gameObject;
        _background = this.transform.Find("Background").gameObject;
        _middle = this.transform.Find("Middle").gameObject;
        
        GameObject _temp = _foreground.transform.Find("HintWord").gameObject;
        m_HnitWord = _temp.GetComponent<PackedSprite>();

        m_Touch = _middle.transform.Find("Touch").gameObject.GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Builds the helpers from named children: Laser from the two emitters, ShipCtrl from the Ship
    /// container and the Explosion object, People from the figures and their counters.
    /// </summary>
    void _InitialGameObject()
    {
        GameObject _temp = _foreground.transform.Find("Laser").gameObject;
        m_Laser = new Laser(_temp.transform.Find("LaserPos_Left").gameObject, _temp.transform.Find("LaserPos_Right").gameObject);

        m_Explosion = _middle.transform.Find("Explosion").gameObject;
        m_ShipCtrl = new ShipCtrl(_middle.transform.Find("Ship").gameObject, m_Explosion);

        m_People = new People(_middle.transform.Find("People").gameObject, _foreground.transform.Find("PeopleNum").gameObject, 
                              _foreground.transform.Find("PeopleScore").gameObject);
    }

    /// <summary>
    /// Ship count used by ShipCtrl for its array and for the ShipShake_1 to ShipShake_10 lookups.
    /// </summary>
    const int m_ShipNum = 10;

    /// <summary>
    /// Score display bound to one child object with a jump anchor and a total anchor.
    /// CreateTotalScore must come before Init, because Init writes to the numeric that
    /// CreateTotalScore builds.
    /// </summary>
    private class ScoreBoard : BonusGameObject
    {
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private BonusGameNumeric _TotalScore;
        private GameObject _anchorTotalScore;

        public ScoreBoard(GameObject assign_go, params object[] param) : base(assign_go, param)
        {
            _anchorJumpScore = GetChild("AnchorJumpScore");
            _anchorTotalScore = GetChild("AnchorTotalScore");
            Visible = true;
        }

        public BonusGameNumeric TotalScore
        {
            get { return _TotalScore; }
        }

        public GameObject anchorJumpScore
        {
            get { return _anchorJumpScore; }
        }

        public GameObject anchorTotalScore
        {
            get { return _anchorTotalScore; }
        }

        public override void Init(params object[] param)
        {
            _TotalScore.SetValue(0);
        }

        public void CreateTotalScore(GameObject template)
        {
            _TotalScore = new BonusGameNumeric(_anchorTotalScore, template, 0);
            _TotalScore.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        }
    }

    public class ShipCtrl
    {
        /// <summary>
        /// One pooled ship. m_FlyCount rises by one per launch so ProcShipAddList can tell a stale
        /// wait from the current flight; m_Counter and m_Track are kept so the track count can be
        /// undone.
        /// </summary>
        public class Ship
        {
            public GameObject m_Ship;
            public TweenPosition m_ShipTweenPosition;
            public float m_Duration;
            public int m_Counter;
            public int m_Track;            
            public bool m_IsFlying;
            public int m_FlyCount;

            public Ship(GameObject AssignObject)
            {
                m_Ship = AssignObject;
                m_ShipTweenPosition = m_Ship.GetComponent<TweenPosition>();
            }

            public void Fly(Vector3 StartPos, Vector3 EndPos, int Counter, int Track, float Duration)
            {
                m_Ship.SetActive(true);

                // Counter 1 forces the x scale negative and counter 0 forces it positive,
                // mirroring the sprite between the two directions of travel.
                Vector3 _temp = m_Ship.transform.localScale;
                if(Counter == 1)
                {
                    _temp.x = -Mathf.Abs(_temp.x);
                }
                else
                {
                    _temp.x = -1*-Mathf.Abs(_temp.x);
                }
                m_Ship.transform.localScale = _temp;

                m_ShipTweenPosition.ResetToBeginning();
                m_ShipTweenPosition.from = StartPos;
                m_ShipTweenPosition.to = EndPos;
                m_ShipTweenPosition.enabled = true;
                m_ShipTweenPosition.duration = Duration;
                m_Duration = Duration;
                m_Counter = Counter;
                m_Track = Track;
                m_IsFlying = true;
                m_FlyCount++;
            }
        }

        /// <summary>
        /// m_Ships holds every ship by index for hit tests; m_ShipList holds only the ships free to
        /// launch.
        /// </summary>
        public Ship[] m_Ships = new Ship[m_ShipNum];
        /// <summary>
        /// Start and end points in pairs, one pair per track: track t uses entries 2t and 2t+1,
        /// both at that track's height with x at +1000 and -1000.
        /// </summary>
        private Vector3[] m_TweenPos = new Vector3[6]{ new Vector3(1000f, 274f, 0f) ,new Vector3(-1000f, 274f, 0f), 
                                                       new Vector3(1000f, 142f, 0f) ,new Vector3(-1000f, 142f, 0f),
                                                       new Vector3(1000f, 0f, 0f) ,new Vector3(-1000f, 0f, 0f)};

        private List<Ship> m_ShipList = new List<Ship>();
        public GameObject m_Explosion;
        public PackedSprite m_ExplosionSprite;
        public GameObject _AssignObject;
        public GameObject _AssignObject2;

        private int m_ShipToFly;
        /// <summary>
        /// Signed count per track: each ship launched with counter 0 adds 1 and each with counter 1
        /// subtracts 1, so the sign shows which direction is using the track.
        /// </summary>
        private int[] m_Tracks = new int[3];

        public ShipCtrl(GameObject AssignObject, GameObject AssignObject2)
        {
            _AssignObject = AssignObject;
            _AssignObject2 = AssignObject2;
            Initial();
        }

        /// <summary>
        /// Picks a random track, pool ship and direction; returns null when the pool is empty or
        /// the chosen track is busy the other way.
        /// </summary>
        public Ship Fly()
        {
            if (m_ShipList.Count == 0)
                return null;

            int _Track = UnityEngine.Random.Range(0, 3);
            int _Index = UnityEngine.Random.Range(0, m_ShipList.Count);
            int _Counter = UnityEngine.Random.Range(0, 2);
            int _Direction = 1 - (2 * _Counter);

            Ship _Ship = m_ShipList[_Index];

            if (_Ship.m_IsFlying == true)
            {
                return null;
            }
            else if (m_Tracks[_Track] == 0 || (m_Tracks[_Track] * _Direction) > 0)
            {
                m_Tracks[_Track] += _Direction;
            }
            else
            {
                return null;
            }

            // Counter 0 on track 1 starts at (1000, 142) and ends at (-1000, 142); counter 1 swaps
            // the two points.
            Vector3 _StartPos = m_TweenPos[_Track * 2 + _Counter];
            Vector3 _EndPos = m_TweenPos[_Track * 2 + ((_Counter + 1) % 2)];

            _Ship.Fly(_StartPos, _EndPos, _Counter, _Track, 3.5f);
            m_ShipList.Remove(_Ship);

            return _Ship;
        }

        /// <summary>
        /// Undoes Fly: subtracts the same direction from the track count and puts the ship back in
        /// the pool. It acts only on an active ship, so a ship hidden by SetShipExplosion is not
        /// added a second time.
        /// </summary>
        public void ResetShipToList(Ship ShipObj)
        {
            if (ShipObj.m_Ship.activeSelf)
            {
                int _Track = ShipObj.m_Track;
                m_Tracks[_Track] -= (1 - (ShipObj.m_Counter * 2));
                ShipObj.m_IsFlying = false;
                m_ShipList.Add(ShipObj);
            }
        }

        /// <summary>
        /// Rebuilds all ten Ship objects from the children ShipShake_n/Ship_n, so fly counts and
        /// flying flags restart at zero, then clears the track counts and hides the explosion.
        /// </summary>
        public void Initial()
        {
            m_ShipList.Clear();

            for (int i = 0; i < m_ShipNum; ++i)
            {
                GameObject _temp = _AssignObject.transform.Find("ShipShake_" + (i + 1)).gameObject;
                m_Ships[i] = new Ship(_temp.transform.Find("Ship_" + (i + 1)).gameObject);
                m_ShipList.Add(m_Ships[i]);
            }

            for (int i = 0; i < 3; ++i)
            {
                m_Tracks[i] = 0;
            }

            m_Explosion = _AssignObject2;
            m_ExplosionSprite = m_Explosion.GetComponent<PackedSprite>();

            m_Explosion.SetActive(false);
            m_ExplosionSprite.StopAnim();

        }

        /// <summary>
        /// Tests ships in index order and explodes the first active one whose world position lies
        /// within 135 units of HitPos, so one shot destroys at most one ship.
        /// </summary>
        public bool LaserHit(Vector3 HitPos)
        {
            for (int i = 0; i < m_ShipNum; ++i)
            {
                if (Vector3.Distance(m_Ships[i].m_Ship.transform.position, HitPos) <= 135f)
                {
                    if (m_Ships[i].m_Ship.activeSelf)
                    {
                        SetShipExplosion(i);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ResetShipToList runs before SetActive(false) because it acts only on active ships; in
        /// the other order the ship would never return to the pool and its track count would stay
        /// raised.
        /// </summary>
        public void SetShipExplosion(int Index)
        {
            ResetShipToList(m_Ships[Index]);
            GameObject _temp = m_Ships[Index].m_Ship;
            m_Explosion.transform.position = _temp.transform.position;
            _temp.SetActive(false);

            m_Explosion.SetActive(true);
            m_ExplosionSprite.StopAnim();
            m_ExplosionSprite.Hide(false);
            m_ExplosionSprite.PlayAnim(0);
        }

    }

    /// <summary>
    /// Five figures shown on hits, each with a pop-up scale tween, a rise tween and a counter
    /// sprite whose animation index equals how often that figure has appeared.
    /// </summary>
    public class People
    {
        public TweenScale[] _PeopleTweenScale = new TweenScale[5];
        public TweenPosition[] _PeopleTweenPosition = new TweenPosition[5];
        public PackedSprite[] _PeopleNumSprite = new PackedSprite[5];
        private int[] _PeopleNum = new int[5];

        public People(GameObject AssignObject, GameObject AssignObject2, GameObject AssignObject3)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject _temp = AssignObject.transform.Find("People_" + (i + 1)).gameObject;
                _PeopleTweenScale[i] = _temp.GetComponent<TweenScale>();
                _PeopleTweenPosition[i] = _temp.GetComponent<TweenPosition>();

                _PeopleNumSprite[i] = AssignObject2.transform.Find("PeopleNum_" + (i + 1)).gameObject.GetComponent<PackedSprite>();

                _temp = AssignObject3.transform.Find("PeopleScore_" + (i+1)).gameObject;
            }

            Initial();
        }

        public void ShowPeople(int Index, Vector3 HitPos)
        {

            _PeopleTweenScale[Index].ResetToBeginning();
            _PeopleTweenScale[Index].enabled = true;
            // The figure starts its rise 150 units above the hit point.
            HitPos.y += 150f;
            _PeopleTweenPosition[Index].from = HitPos;
            _PeopleTweenPosition[Index].ResetToBeginning();
            _PeopleTweenPosition[Index].enabled = true;
            // The third appearance of a person, for example, plays animation 3 on its counter.
            _PeopleNum[Index]++;
            _PeopleNumSprite[Index].PlayAnim(_PeopleNum[Index]);
        }

        public void Initial()
        {
            for (int i = 0; i < 5; i++)
            {
                _PeopleNum[i] = 0;
                _PeopleNumSprite[i].PlayAnim(_PeopleNum[i]);
            }
        }
    }

    /// <summary>
    /// Score number placed in a new child named "score" under a parent at a given local position,
    /// hidden until SetScore shows it.
    /// </summary>
    public class SpaceWarsShowScore
    {
        public GameObject ScoreObject;
        private BonusGameNumeric m_ScoreNumber;
        private GameObject m_ParentObject;
        private Vector3 m_ScorePosition;

        public SpaceWarsShowScore(GameObject AssignObject, GameObject ParentObject, Vector3 ScorePosition)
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

            CreateScore();
        }

        public void CreateScore()
        {
            GameObject _temp = new GameObject("score");
            _temp.transform.parent = m_ParentObject.transform;
            _temp.transform.localPosition = m_ScorePosition;
            _temp.transform.localScale = Vector3.one;

            m_ScoreNumber = new BonusGameNumeric(_temp, ScoreObject, 0);
            m_ScoreNumber.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
            m_ScoreNumber.SetVisible(false);
        }

        public void SetScore(int Score)
        {
            m_ScoreNumber.SetVisible(true);
            m_ScoreNumber.SetValue(Score);
        }

        public void InitialScore()
        {
            m_ScoreNumber.SetVisible(false);
            m_ScoreNumber.SetValue(0);
        }
    }

    /// <summary>
    /// Two emitters that fire at the same point; each has a beam sprite child and an EndPos child
    /// marking the beam's current reach.
    /// </summary>
    public class Laser
    {
        public GameObject LaserLeftObject;
        public GameObject LaserRightObject;
        public GameObject LaserLeftEnd;
        public GameObject LaserRightEnd;

        public PackedSprite LaserLeftSprite;
        public PackedSprite LaserRightSprite;

        private int AnimationCurrentFrame;

        public Laser(GameObject AssignObject, GameObject AssignObject2)
        {
            LaserLeftObject = AssignObject;
            LaserRightObject = AssignObject2;
            Initial();
        }

        private void Initial()
        {
            LaserLeftSprite = LaserLeftObject.transform.Find("LaserShoot_L").gameObject.GetComponent<PackedSprite>();
            LaserRightSprite = LaserRightObject.transform.Find("LaserShoot_R").gameObject.GetComponent<PackedSprite>();

            LaserLeftEnd = LaserLeftObject.transform.Find("EndPos").gameObject;
            LaserRightEnd = LaserRightObject.transform.Find("EndPos").gameObject;

        }

        public void ShootInitial()
        {
            LaserLeftSprite.Hide(true);
            LaserLeftSprite.StopAnim();
            LaserRightSprite.Hide(true);
            LaserRightSprite.StopAnim();

        }

        /// <summary>
        /// Aims each beam at HitPos by rotating it and stretching its y scale, then restarts both
        /// sprites from animation 0.
        /// </summary>
        public void ShootOne(Vector3 HitPos)
        {
            float _RotateAngleOne = GetRotateAngle(LaserLeftObject.transform.position, HitPos);
            float _RotateAngleTwo = GetRotateAngle(LaserRightObject.transform.position, HitPos);
            float _scaleOne = GetScaleRate(LaserLeftObject.transform.position, LaserLeftEnd.transform.position, HitPos);
            float _scaleTwo = GetScaleRate(LaserRightObject.transform.position, LaserRightEnd.transform.position, HitPos);

            LaserLeftObject.transform.localScale = new Vector3(1f, LaserLeftObject.transform.localScale.y * _scaleOne, 1f);
            LaserRightObject.transform.localScale = new Vector3(1f, LaserRightObject.transform.localScale.y * _scaleTwo, 1f);

            // GetRotateAngle measures from the +x axis; subtracting 90 points the emitter's local
            // up axis at the target, so a target straight above gives 90 and a rotation of 0.
            LaserLeftObject.transform.rotation = Quaternion.Euler(0f, 0f, _RotateAngleOne - 90f);
            LaserRightObject.transform.rotation = Quaternion.Euler(0f, 0f, _RotateAngleTwo - 90f);
            LaserLeftSprite.StopAnim();
            LaserLeftSprite.Hide(false);
            LaserLeftSprite.PlayAnim(0);

            LaserRightSprite.StopAnim();
            LaserRightSprite.Hide(false);
            LaserRightSprite.PlayAnim(0);
        }

        /// <summary>
        /// Ratio of the target distance to the current EndPos distance, which the caller multiplies
        /// into the y scale: EndPos 400 away and target 600 away give 1.5.
        /// </summary>
        float GetScaleRate(Vector3 Origin, Vector3 OriginEnd, Vector3 HitPos)
        {
            Origin.z = 0f;
            float _distance = Vector3.Distance(HitPos, Origin);
            float _distanceOrigin = Vector3.Distance(OriginEnd, Origin);

            return _distance / _distanceOrigin;

        }

        /// <summary>
        /// Angle in degrees from emitter to target, kept in 0 to 360: atan2 gives -180 to 180 and a
        /// negative y adds 360, so direction (0, -1) gives -90 + 360 = 270. The emitter's z is
        /// zeroed first.
        /// </summary>
        float GetRotateAngle(Vector3 Origin, Vector3 HitPos)
        {
            Origin.z = 0f;
            float _x = HitPos.x - Origin.x;
            float _y = HitPos.y - Origin.y;
            float _RotateAngle = 0f;

            if (_y < 0f)
            {
                _RotateAngle = (Mathf.Atan2(_y, _x) / Mathf.PI) * 180f + 360f;
            }
            else
            {
                _RotateAngle = (Mathf.Atan2(_y, _x) / Mathf.PI) * 180f;
            }
            return _RotateAngle;
        }

        public void ShootPause()
        {
            LaserLeftSprite.PauseAnim();
            LaserRightSprite.PauseAnim();
        }
    }

    /// <summary>
    /// Only a press fires; drag and release are ignored.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        switch (Param._mouseMode)
        {
            case "Drag":                
                break;

            case "Down":
                OnClickDown();
                break;

            case "Up":
                break;
        }
    }

    /// <summary>
    /// The click is corrected before any check; it is ignored outside ST_START, and a corrected y
    /// below -90 fires nothing.
    /// </summary>
    public void OnClickDown()
    {
        Vector3 _ClickPosition = Input.mousePosition;
        _ClickPosition = this.ClickPositionCorrection(_ClickPosition);
        if(m_BunusGameState != ESpaceWarsState.ST_START)
        {
            return;
        }

        if (_ClickPosition.y >= -90f)
        {
            Vector3 _HitPos = _ClickPosition;
            m_Laser.ShootOne(_HitPos);
            playSound((int)soundType.LASER_SHOT);
            StartCoroutine(ProcLaserHit(0f, _ClickPosition));
        }
    }

    /// <summary>
    /// Creates the scene objects only once, but builds a fresh reward object on every call before
    /// base.Init.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (_isCreate == false)
        {
            Create();
        }

        m_BonusRewardSpaceWars = new cs_BonusRewardSpaceWars(gameLevel, gamePlay, rewardParams, maxContainerNum);

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    /// <summary>
    /// Helpers are built before the score boards because the ScoreBoard lookups need _foreground,
    /// and each board gets CreateTotalScore before Init.
    /// </summary>
    public override void Create()
    {
        HOTween.Init(true, true, true);
        _isStart = false;
        this._InitialCommonObject();
        this._InitialGameObject();
        _isCreate = true;

        _objScoreBoard = new ScoreBoard(_foreground.transform.Find("ScoreBoard").gameObject);
        _objScoreBoard.CreateTotalScore(_score);
        _objScoreBoard.Init();

        GameObject scores = _foreground.transform.Find("PeopleScore").gameObject;
        for (int i = 0; i < _people_num; ++i)
        {
            _PeopleScore[i] = new ScoreBoard(scores.transform.Find("PeopleScore_" + (i+1)).gameObject);
            _PeopleScore[i].CreateTotalScore(_score);
            _PeopleScore[i].Init();
        }
        _isCreate = true;
    }

    /// <summary>
    /// Entering ST_START first runs the ST_INITIAL leave handler, which loads the round's data; the
    /// touch collider is enabled after that.
    /// </summary>
    public override void Play()
    {
        _isStart = true;
        ChangeStep(ESpaceWarsState.ST_START);
        m_Touch.enabled = true;
    }

    /// <summary>
    /// Reports the final score and line bet to the info panel and sends the collect request with
    /// the reward total before starting CheckSkipEnd.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(m_BonusRewardSpaceWars.GetPlayerGotScore(), m_BonusRewardSpaceWars.GetLineBet());
        _bonusGame_info.visible = true;
        cs_net_sender_slots.getInstance.sendCollectBonusGame(m_BonusRewardSpaceWars.GetPlayerNowTotalReward());
        
        _isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Reset runs before the reward object is cleared, since leaving ST_START credits the total
    /// through it; after this Init has to run again before the next Play.
    /// </summary>
    public override void Close()
    {
        Reset ();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(m_BonusRewardSpaceWars.GetPlayerNowTotalReward());
        m_BonusRewardSpaceWars.reset ();
        m_BonusRewardSpaceWars = null;
        cs_slot_main.getInstance.ShowSlot ();
    }

    public override void SetAutoEndScore()
    {
        m_BonusRewardSpaceWars.SetPlayerAutoScore();
    }

    public override void Reset()
    {
        // Cleared so the next round reads the hit list from its start.
        m_ShowPeopleNumber = 0;
        // Resetting to ST_INITIAL runs the leave handler of the current state first, so a reset
        // from ST_START also credits the total; it is cleared only after that.
        ChangeStep(ESpaceWarsState.ST_INITIAL);
        m_nTotalScore = 0;

        _bonusGame_info.SetStartInfo();
        _objScoreBoard.Init();
        for (int i = 0; i < _people_num; ++i)
        {
            _PeopleScore[i].Init();
        }
    }

    /// <summary>
    /// Builds the effect name from the id: LASER_SHOT (1) plays "bonus_1" and GET_SCORE (3) plays
    /// "bonus_3".
    /// </summary>
    void playSound(int soundId)
    {
        int _itemIndex = soundId;
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", _itemIndex), false);
    }

    /// <summary>
    /// Parameterless wrapper so Invoke can schedule the score sound by name.
    /// </summary>
    void playGetScoreSound()
    {
        playSound((int)soundType.GET_SCORE);
    }
}

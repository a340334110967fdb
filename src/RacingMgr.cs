/*
 * Runs a horse race scene. After a five-second countdown, InitRacingData does the following in
 * order: it picks a game-type strategy, indexes road segments as rabbit baits, attaches HorseCtrl
 * to rider children, and takes the ranking from GambleData. It then starts HorseRunning, a
 * coroutine that restarts itself. Each step pushes a per-horse Z offset and an X drift into
 * RabbitCtrl and sets each horse's animation speed. GetNextBaitForRabbit walks the baits by ID,
 * and each bait's flags change shared state: corner, timers and final-road blending. GetLine
 * handles finishes; after the last ranked horse, a replay restores captured positions, and the
 * second CutFlash callback sets _finish, which FixedUpdate turns into the result panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Data;
using Game.Gamble;
using Game.Racing;

public class RacingMgr : MonoBehaviour
{
    /// <summary>
    /// Root whose children are bait segments; each child's name must hold an index after its first
    /// underscore.
    /// </summary>
    [SerializeField]
    private Transform _roadMain = null;

    /// <summary>
    /// Parent of the horse objects; children whose names contain "rider_" become entries in
    /// _horses, and replay re-activates and repositions this root.
    /// </summary>
    [SerializeField]
    private Transform _horseMain = null;

    /// <summary>
    /// Holds one rabbit per horse id that the horses chase; the camera follow point tracks this
    /// transform.
    /// </summary>
    [SerializeField]
    private RabbitCtrl _rabbitCtrl = null;


    /// <summary>
    /// With the default maxLeadingPackDiff of 60, the leading band starts at 10 and the hind group
    /// at -10.
    /// </summary>
    private const int DiffRangeForLeadingPack = 50;
    private const int DiffRangeForHindGroup = 20;
    public int maxLeadingPackDiff = 60;
    public int minLeadingPackDiff
    {
        get { return maxLeadingPackDiff - DiffRangeForLeadingPack; }
    }
    public int minHindGroupDiff
    {
        get { return minLeadingPackDiff - DiffRangeForHindGroup; }
    }


    public int _replayOreder = 0;

    /// <summary>
    /// Added once per speed level to a base animation speed of 1.0, so level 2 gives 1.1.
    /// </summary>
    public float changeAniSpeedRate = 0.05f;
    public bool _isNeedRankingHorse = true;

    /// <summary>
    /// Smooth time for the camera follow point; LateUpdate eases it toward _newfollowSpeed with a
    /// two-second smooth time.
    /// </summary>
    public float _followSpeed = 0.5f;
    private float _newfollowSpeed = 0.5f;
    private float _fdamp = 0.0f;
    private Vector3 _camSmoothDamp = Vector3.zero;
    /// <summary>
    /// Delay between HorseRunning steps; LateUpdate overwrites it with _newHorsetimer every frame,
    /// so set the new value rather than this field.
    /// </summary>
    public float _Horsetimer = 0.5f;
    private float _newHorsetimer = 0.5f;

    public int rabbitCtrlSpeed = 25;

    /// <summary>
    /// Width of each animation speed level; it stays zero until Init_SpeedRange runs.
    /// </summary>
    private int aniSpeedRange = 0;
    private int aniSpeedSplit = 10;

    /// <summary>
    /// Keyed by the number parsed from each rider child's name.
    /// </summary>
    public Dictionary<int, HorseCtrl> _horses = new Dictionary<int, HorseCtrl>();
    private Dictionary<int, float> _finalDiffZ = new Dictionary<int, float>();
    /// <summary>
    /// Keyed by segment index; GetNextBaitForRabbit advances through it by ID + 1, starting at key
    /// 0.
    /// </summary>
    private Dictionary<int, Bait> _baitsForRabbit = new Dictionary<int, Bait>();
    /// <summary>
    /// After Init_Ranking this is the same list object as GambleData's inGameRank, not a copy; its
    /// order drives each per-horse loop.
    /// </summary>
    public List<int> ranking = new List<int>();

    public int horseAniState = 1;

    /// <summary>
    /// Built by Init_Ranking with one line per place.
    /// </summary>
    public string _guifinalKey = string.Empty;
    /// <summary>
    /// GetLine appends each finishing horse id followed by ", ".
    /// </summary>
    private string _guiRealFinalKey = "最終排名：";


    /// <summary>
    /// Once GetLine sets this, LateUpdate moves the detached camera toward _CamaerEndPlace every
    /// frame.
    /// </summary>
    private bool _isCameraEnd = false;
    private Vector3 _CamaerEndPlace = new Vector3(53.11672f, 0, 75.37926f);

    private ReplayData _replayData = null;
    /// <summary>
    /// Guards that allow a single capture (SetReplayData) and a single replay start (StartReplay).
    /// </summary>
    private bool _settedReplay = false;
    private bool _startReplay = false;
    /// <summary>
    /// Counts CutFlash callbacks; the second one ends the replay.
    /// </summary>
    private int _replayCutTime = 0;
    /// <summary>
    /// Set by StartGame, so pausing before the game starts does not send the player back to the
    /// lobby.
    /// </summary>
    private bool _isEnableCheckPause = false;

    /// <summary>
    /// These flags are set by PassTheSpecialPoint as the rabbit reaches special baits; only
    /// _isCorner is reset, by the next bait.
    /// </summary>
    private bool _throughTheDecbait = false;
    private bool _isChangeToFinalDiffZ = false;
    private bool _isCorner = false;
    private bool _finish = false;
    private bool _slowChange = false;


    public int _selectGameType = 0;
    /// <summary>
    /// Strategy chosen by Init_GameType; it supplies the final Z offsets and the replay and
    /// finish-line camera cuts.
    /// </summary>
    private RacingFuncBase _gameTypeFunc = null;

    public GameObject godHorse = null;
    public CameraEvent _camEvent;
    private GameObject _camFollowPoint;

    private RacingSoundBase _racingSound;

    private BroadcastManager _broadcastManager;

    /// <summary>
    /// Makes FixedUpdate show the result panel only once after _finish is set.
    /// </summary>
    private bool trys = false;

    private void Start()
    {
        // Records the inspector values as the initial targets that LateUpdate eases toward.
        _newfollowSpeed = _followSpeed;
        _newHorsetimer = _Horsetimer;

        _replayData = new ReplayData();

        _racingSound = Game.Core.Common.SingletonBase<DataContainerManager>.Instance.GetRacingSound();
        if (_racingSound != null)
        {
            _racingSound.PlayStartShotMusic();
        }
    }

    private int order = 0;
    /// <summary>
    /// Polls for the end of the replay and opens the settlement panel on the first physics step
    /// after FinishReplay.
    /// </summary>
    void FixedUpdate()
    {
        if(_finish && !trys)
        {
            cs_horseracing_main.getInstance.getPanelsettle.ShowResult();
            cs_horseracing_main.getInstance.getPanelsettle.visible = true;
            trys = true;
        }
    }

    /// <summary>
    /// Leaves the match only when the app is being paused, the player is in game and StartGame has
    /// run.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (cs_player_self_data.getInstance.playerState == RoomRoleState._IN_GAME && _isEnableCheckPause)
            {
                ReturnToLobbyWhenPause();
            }
            else
            {
            }
        }
        else
        {
        }
    }

    private void ReturnToLobbyWhenPause()
    {
        // Notifies the server first, then loads the lobby scene through the loader scene.
        cs_net_sender.getInstance.sendClientAction(60u, 0, 0);
        cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
        cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
    }

    /// <summary>
    /// The camera is moved with the current smoothing time before that time is eased for the next
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        Camera_Follow();
        if(_isCameraEnd)
        {
            EndCameramove();
        }

        _followSpeed = Mathf.SmoothDamp(_followSpeed, _newfollowSpeed, ref _fdamp, 2);
        _Horsetimer = _newHorsetimer;
    }

    private void Camera_Follow()
    {
        // The follow point is only created in Init_Camera, so nothing follows before the race
        // starts.
        if (_camFollowPoint == null)
        {
            return;
        }

        // The camera is parented to this point, so moving the point moves the camera.
        _camFollowPoint.transform.position = Vector3.SmoothDamp(
            _camFollowPoint.transform.position,
            _rabbitCtrl.transform.position,
            ref _camSmoothDamp,
            _followSpeed);
    }

    public void RacingMgrGetPanel()
    {

    }

    /// <summary>
    /// For an inGameRank of [3,1,5], this builds three lines for place 1 horse 3, place 2 horse 1
    /// and place 3 horse 5.
    /// </summary>
    private void Init_Ranking()
    {
        ranking = SingletonBase<GambleData>.Instance.inGameRank;
        int place = 1;
        foreach (int horsenum in ranking)
        {
            _guifinalKey += String.Format("第{0}名  {1}號馬", place, horsenum);
            _guifinalKey += "\n";
            place++;
        }
    }

    /// <summary>
    /// With the defaults, (60 + 10) / 10 gives 7 through integer division, so the levels are spaced
    /// 7 apart from -10.
    /// </summary>
    private void Init_SpeedRange()
    {
        aniSpeedRange = (Mathf.Abs(maxLeadingPackDiff)
            + Mathf.Abs(minHindGroupDiff)) / aniSpeedSplit;
    }

    /// <summary>
    /// For GodHorse, the extra horse is spawned here, before InitHorses, so it is picked up as
    /// rider 7; any other type, such as DoubleOdds, uses the base strategy.
    /// </summary>
    private void Init_GameType()
    {
        switch (SingletonBase<GambleData>.Instance.racingType)
        {
            case GambleData.RacingType.Normal:
                _gameTypeFunc = new RacingFuncBase(this);
                break;
            case GambleData.RacingType.DoubleLine:
                _gameTypeFunc = new DoubleLine(this);
                break;
            case GambleData.RacingType.GodHorse:
                _gameTypeFunc = new GodHorse(this);
                Init_GodHorse();
                break;
            default:
                _gameTypeFunc = new RacingFuncBase(this);
                break;
        }
    }

    private void InitBaitsForRabbit()
    {
        foreach (Transform segment in _roadMain.transform)
        {
            // Splitting "seg_12" on '_' gives index 12; a name without an underscore, a
            // non-numeric part or a repeated index throws.
            int index = Convert.ToInt32(segment.name.Split("_"[0])[1]);
            Bait bait = segment.gameObject.GetComponent<Bait>();
            if (bait == null)
            {
                // A Bait component is added when the segment has none, so every segment becomes a
                // bait.
                bait = segment.gameObject.AddComponent<Bait>();
            }
            bait.SetPathAndID(TYPE_FOR.RABBIT, index);
            _baitsForRabbit.Add(index, bait);
        }
    }

    private void InitHorses()
    {
        foreach (Transform child in _horseMain.transform)
        {
            if (child.name.Contains("rider_"))
            {
                // For "rider_07" the second part "07" parses to 7.
                int index = Convert.ToInt32(child.name.Split("_"[0])[1]);
                HorseCtrl horseCtrl = child.gameObject.AddComponent<HorseCtrl>();
                HorseData horseData = new HorseData { id = index, racingMgr = this };
                horseCtrl.SetData(horseData);
                _horses.Add(index, horseCtrl);
            }
        }
    }

    /// <summary>
    /// Depends on both the strategy and the ranking count, so it must run after Init_GameType and
    /// Init_Ranking.
    /// </summary>
    private void InitFinalDiffZ()
    {
        _finalDiffZ = _gameTypeFunc.GetFinalDiffZ(
            maxLeadingPackDiff,
            minHindGroupDiff,
            ranking.Count);
    }

    private void Init_RabbitCtrl()
    {
        _rabbitCtrl.Init();
    }

    private void Init_Camera()
    {
        // Creates the follow point at the rabbit's position so the camera does not jump, then
        // hangs the camera under it.
        _camFollowPoint = new GameObject();
        _camFollowPoint.name = "CamFollowPoint";
        _camFollowPoint.transform.position = _rabbitCtrl.transform.position;
        _camEvent.transform.parent = _camFollowPoint.transform;
    }

    private void Init_GodHorse()
    {
        Vector3 pos = new Vector3(-12, 0, -1.5f);
        // Spawned far away and inactive, then renamed "rider_07" so that InitHorses parses id 7,
        // the id IsGodHorse checks for.
        GameObject godHorseInit = Instantiate(godHorse, new Vector3(0, 10000, 10000), Quaternion.identity) as GameObject;
        godHorseInit.SetActive(false);
        godHorseInit.name = "rider_07";
        godHorseInit.transform.parent = _horseMain.transform;
        godHorseInit.transform.localPosition = pos;
        godHorseInit.transform.rotation = Quaternion.identity;
        godHorseInit.transform.localScale = Vector3.one;
        godHorseInit.SetActive(true);
    }

    private IEnumerator Running(bool isFirst)
    {
        int rank = 1;
        foreach (int id in ranking)
        {
            int spec;
            if (isFirst)
            {
                spec = GetInitialDiffZ(id);
            }
            else
            {
                if (_throughTheDecbait)
                {
                    spec = GetNextDiffZWhenThroughDecBait(id, rank);
                }
                else
                {
                    spec = GetNextDiffZNormal(id, rank);
                }
            }

            Running_SetHorseAniSpeed(id, spec);
            ChangeRabbitDiffZ(id, spec, id);
            rank++;
        }

        foreach (int id in ranking)
        {
            AddRabbitDiffX(id, GetDiffX(id));
        }

        yield return new WaitForSeconds(_Horsetimer);
        StartCoroutine(Running(false));
    }


    /// <summary>
    /// Counts steps since the final road was reached; after _smoothChangeCountMax (6) steps the
    /// final values are used exactly.
    /// </summary>
    private int _smoothChangeCount = 0;
    private int _smoothChangeCountMax = 6;
    /// <summary>
    /// Each step advances order and either reads that step's Z offset for every ranked horse from
    /// RacingData or blends toward the final offsets. It then sets the animation speed, the rabbit
    /// Z, and the lateral drift. The coroutine waits _Horsetimer and restarts itself while data
    /// remains.
    /// </summary>
    private IEnumerator HorseRunning(bool isFirst)
    {
        order++;
        if (_isChangeToFinalDiffZ)
        {
            _smoothChangeCount++;
        }

        foreach (int id in ranking)
        {
            int spec;
            if (_isChangeToFinalDiffZ)
            {
                spec = GetSmoothChangeFinalDiffZ(id, _smoothChangeCount);
            }
            else
            {
                spec = SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().GetDiffZ(order, id);
            }

            Running_SetHorseAniSpeed(id, spec);
            ChangeRabbitDiffZ(id, spec, id);
        }

        foreach (int id in ranking)
        {
            AddRabbitDiffX(id, GetDiffX(id));
        }

        // Uses the timer as it is when this step yields, so settings from a bait take effect from
        // the next wait.
        yield return new WaitForSeconds(_Horsetimer);

        if (order < SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().GetDiffZDataSize())
        {
            StartCoroutine(HorseRunning(false));
        }
    }

    /// <summary>
    /// Interpolates linearly from the last normal offset to the final one, in steps of one sixth.
    /// For last 20, final 50 and count 2, 30 / 6 * 2 = 10 gives 30. For last 50, final 20 and count
    /// 1, it gives 45. A count of 6 or more returns the final value.
    /// </summary>
    private int GetSmoothChangeFinalDiffZ(int horseId, int smoothChangeCount)
    {
        int finalDiffZ = SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().GetFinalDiffZ(horseId);
        int lastNomalDiffZ = SingletonBase<DataContainerManager>.Instance.GetDataContainer<RacingData>().GetLastNomalDiffZ(horseId);
        int DiffZ = 0;
        if (smoothChangeCount >= _smoothChangeCountMax)
        {
            DiffZ = finalDiffZ;
        }
        else
        {
            if (finalDiffZ >= lastNomalDiffZ)
            {
                float diffLength = (float)(finalDiffZ - lastNomalDiffZ);
                float fDiffZ = (diffLength / (float)_smoothChangeCountMax) * (float)smoothChangeCount;

                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // number.
                int iDiffZ = Convert.ToInt32(fDiffZ);
                DiffZ = lastNomalDiffZ + iDiffZ;
            }
            else
            {
                float diffLength = (float)(lastNomalDiffZ - finalDiffZ);
                float fDiffZ = (diffLength / (float)_smoothChangeCountMax) * (float)smoothChangeCount;

                int iDiffZ = Convert.ToInt32(fDiffZ);
                DiffZ = lastNomalDiffZ - iDiffZ;
            }
        }
        return DiffZ;
    }


    /// <summary>
    /// Returns the lateral change for one step. Rabbit 1 never moves. On straights, the other
    /// rabbits return toward oriDiffX by 0.2 per step, landing exactly on it. On corners they move
    /// 0.3, unless that would pass rabbit 1's X or another rabbit is less than 0.5 ahead.
    /// </summary>
    private float GetDiffX(int rabbitID)
    {
        float _speed = 0.0f;
        RabbitCtrl.Rabbit _rabbit = _rabbitCtrl.rabbits[rabbitID];
        if (rabbitID == 1)
        {
            return 0.0f;
        }

        if (!_isCorner)
        {
            if (_rabbit.curDiffX == _rabbit.oriDiffX)
            {
            }
            else
            {
                _speed = -0.2f;
                if (_rabbit.curDiffX + _speed < _rabbit.oriDiffX)
                {
                    // Clamps the move so a rabbit at 1.1 with an origin of 1.0 moves -0.1 and
                    // stops exactly at its origin.
                    _speed = _rabbit.oriDiffX - _rabbit.curDiffX;
                }
            }
        }
        else
        {
            _speed = 0.3f;
            foreach (int id in _rabbitCtrl.rabbits.Keys)
            {
                RabbitCtrl.Rabbit _checkRabbit = _rabbitCtrl.rabbits[id];
                // For example, a rabbit at 1.0 stays put when rabbit 1 is at 1.2, because 1.3
                // would pass it.
                if (_rabbit.curDiffX + _speed > _rabbitCtrl.rabbits[1].curDiffX)
                {
                    _speed = 0;
                    break;
                }
                float diff = _checkRabbit.curDiffX - _rabbit.curDiffX;
                if (diff > 0 && diff < 0.5f)
                {
                    _speed = 0;
                    break;
                }
            }
        }

        return _speed;
    }

    private int GetInitialDiffZ(int horseID)
    {
        if (IsGodHorse(horseID))
        {
            return UnityEngine.Random.Range(10, 15);
        }
        else
        {
            return UnityEngine.Random.Range(-10, 30);
        }
    }

    private int GetNextDiffZWhenThroughDecBait(int horseID, int rank)
    {
        int curDiffZ = _rabbitCtrl.GetRabbitDiffZ(horseID);
        int DiffZ = curDiffZ;

        if (curDiffZ > _finalDiffZ[rank])
        {
            DiffZ = curDiffZ - 1;
        }
        else if (curDiffZ < _finalDiffZ[rank])
        {
            DiffZ = curDiffZ + 1;
        }

        return DiffZ;
    }

    private int _basicRandRange = 16;
    private int _minusIfExceed = -7;
    private int GetNextDiffZNormal(int horseID, int rank)
    {
        int spec;
        int curDiffZ = _rabbitCtrl.GetRabbitDiffZ(horseID);
        if (_isCorner)
        {
            return curDiffZ;
        }
        int minSpec;
        if (curDiffZ < minLeadingPackDiff)
        {
            minSpec = curDiffZ;
            _basicRandRange = 5;
        }
        else
        {
            if (!_slowChange)
            {
                _basicRandRange = 16;
                _minusIfExceed = -7;
            }
            else
            {
                _basicRandRange = 10;
                _minusIfExceed = -5;
            }

            if (rank <= 2) // 前方集群
            {
                minSpec = curDiffZ + _minusIfExceed < minLeadingPackDiff ?
                    minLeadingPackDiff : curDiffZ + _minusIfExceed;
            }
            else // 后方集群
            {
                minSpec = curDiffZ + _minusIfExceed < minHindGroupDiff ?
                    minHindGroupDiff : curDiffZ + _minusIfExceed;
            }
        }
        int maxSpec = minSpec + _basicRandRange > maxLeadingPackDiff ?
            maxLeadingPackDiff : minSpec + _basicRandRange;

        if (IsGodHorse(horseID))
        {
            minSpec = curDiffZ;
            maxSpec = minSpec + _basicRandRange > _finalDiffZ[1] ?
                (int)_finalDiffZ[1] : minSpec + _basicRandRange;
        }

        spec = UnityEngine.Random.Range(minSpec, maxSpec);

        return spec;
    }

    /// <summary>
    /// Picks the level as one less than the first i where spec &lt; i * aniSpeedRange +
    /// minHindGroupDiff. With range 7 and -10, spec 5 first matches at i = 3, giving level 2 and
    /// speed 1.1. Spec -20 gives level 0. A spec at or above the top boundary keeps the initial
    /// level 1.
    /// </summary>
    private void Running_SetHorseAniSpeed(int _horseID, int _spec)
    {
        int speedLv = 1;

        for (int i = 1; i <= aniSpeedSplit; i++)
        {
            if (_spec < (i * aniSpeedRange) + minHindGroupDiff)
            {
                speedLv = i - 1;
                break;
            }
            else
            {
                continue;
            }
        }

        float _speed = 1.0f + (int)speedLv * changeAniSpeedRate;
        _horses[_horseID].SetAnimationSpeed(_speed);
    }

    private void ChangeRabbitDiffZ(int rabbitID, int diffZ, float lane)
    {
        _rabbitCtrl.ChangeRabbitDiffZ(rabbitID, diffZ, lane);
    }

    private void AddRabbitDiffX(int rabbitID, float diff)
    {
        _rabbitCtrl.AddRabbitDiffX(rabbitID, diff);
    }


    /// <summary>
    /// The order matters: the strategy comes before the final offsets, the speed range before any
    /// animation speed, and the horses and ranking before HorseRunning. HorseRunning's first step
    /// runs synchronously inside StartRacing, before Init_Camera.
    /// </summary>
    public void InitRacingData()
    {
        Init_GameType();
        Init_SpeedRange();
        InitBaitsForRabbit();
        InitHorses();
        Init_Ranking();
        InitFinalDiffZ();
        Init_RabbitCtrl();
        StartRacing();
        StartBroadCast();
        Init_Camera();
    }

    /// <summary>
    /// Also caches the BroadcastManager that ShowFinalRank writes into, so that method needs
    /// StartGame to have run.
    /// </summary>
    public void StartGame()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("RacingMgr::StartGame()");
        }

        _isEnableCheckPause = true;

        StartCoroutine(CountToRacing());

        _broadcastManager = FindObjectOfType<BroadcastManager>();

        if (_racingSound != null)
        {
            _racingSound.PlayReciprocalSound();
        }
    }

    /// <summary>
    /// The loop waits one second for each of the values 5 to 1, so the gun fires after five
    /// seconds, followed by music and racing setup 0.1 s apart.
    /// </summary>
    private IEnumerator CountToRacing()
    {
        cs_horseracing_main.getInstance.CountDownOnStartCtrl();
        int countdown = 5;
        while (countdown >= 0)
        {
            if (countdown > 0)
            {
                yield return new WaitForSeconds(1.0f);
            }
            countdown -= 1;
        }

        // _racingSound is checked for null here, as in Start.
        if (_racingSound != null)
        {
            _racingSound.PlaygunSound();
        }
        yield return new WaitForSeconds(0.1f);
        if (_racingSound != null)
        {
            _racingSound.MusicStart();
            _racingSound.PlaycheerSound();
        }

        yield return new WaitForSeconds(0.1f);
        InitRacingData();

        // DoubleOdds shows its banner 1.5 s after the race starts.
        if (SingletonBase<GambleData>.Instance.racingType == GambleData.RacingType.DoubleOdds)
        {
            yield return new WaitForSeconds(1.5f);
            if (GameConfig.DEBUG)
            {
                Debug.Log("show DoubleOddsBannerShow");
            }
            cs_horseracing_main.getInstance.showDoubleOddsBanner();
        }
        else if (SingletonBase<GambleData>.Instance.racingType == GambleData.RacingType.GodHorse)
        {
            yield return new WaitForSeconds(1.5f);
        }
    }

    public void StartRacing()
    {
        StartRun();
        StartCoroutine(HorseRunning(true));
    }

    private void StartRun()
    {
        foreach(int trun in _horses.Keys)
        {
            _horses[trun].StartRun();
        }
        _rabbitCtrl.StartRacing();
    }

    private void StartBroadCast()
    {
    }

    /// <summary>
    /// Applies the flags of the bait the rabbit has just reached. The slow change and final road
    /// flags stay set once reached. A decision point is handled only the first time. The corner
    /// flag is copied from every bait, so it clears at the next non-corner bait.
    /// </summary>
    private void PassTheSpecialPoint(Bait bait)
    {
        
        if (bait.slowChangePoint)
        _slowChange = true;

        if (bait.deciPoint && !_throughTheDecbait)
        {
            _throughTheDecbait = bait.deciPoint;
            foreach (Transform child in _horseMain.transform)
            {
                // Every child of _horseMain must carry a HorseCtrl here, or GetComponent returns
                // null and this line throws.
                child.GetComponent<HorseCtrl>().closeToRabbitTime = 0.5f;
            }
        }

        _isCorner = bait.isCorner;

        if (bait.settingPoint)
        {
            // Zero on a setting point means "keep the current value".
            if (bait._horseTimer != 0)
            {
                _newHorsetimer = bait._horseTimer;
            }
            if (bait._followTimer != 0)
            {
                _newfollowSpeed = bait._followTimer;
            }
        }

        if(bait.isFinalRoad)
        {
            _isChangeToFinalDiffZ = true;
        }
    }

    private bool IsGodHorse(int _horsesID)
    {
        return _horsesID == 7 && SingletonBase<GambleData>.Instance.racingType == GambleData.RacingType.GodHorse;
    }

    /// <summary>
    /// A null bait returns bait 0 without applying its flags. If the next ID exists, that bait's
    /// flags are applied and it is returned. At the last bait, the same bait is returned and
    /// nothing is re-applied.
    /// </summary>
    public Bait GetNextBaitForRabbit(Bait bait)
    {
        if (bait == null)
            return _baitsForRabbit[0];

        int nextBaitID = bait.ID + 1;
        if (_baitsForRabbit.ContainsKey(nextBaitID))
        {
            PassTheSpecialPoint(_baitsForRabbit[nextBaitID]);
            return _baitsForRabbit[nextBaitID];
        }


        return bait;
    }

    /// <summary>
    /// Ignores _point and returns the bait RabbitCtrl holds for this horse.
    /// </summary>
    public Bait GetNextBaitForHorse(int _horseID, Bait _point)
    {
        return _rabbitCtrl.GetBaitOnRabbit(_horseID);
        
    }

    bool IsNeedShowFianlRank = true;
    /// <summary>
    /// Runs once. It copies six ranks into _horseRank slots 1 to 6; for GodHorse it reads
    /// inGameRank entries 1 to 6, skipping the first entry.
    /// </summary>
    public void ShowFinalRank()
    {
        if (!IsNeedShowFianlRank)
        {
            return;
        }
        IsNeedShowFianlRank = false;

        for (int j = 0; j < 6; j++)
        {
            int index;
            if (SingletonBase<GambleData>.Instance.racingType == GambleData.RacingType.GodHorse)
            {
                index = j + 1;
            }
            else
            {
                index = j;
            }
            _broadcastManager._horseRank[j + 1] = SingletonBase<GambleData>.Instance.inGameRank[index];
        }

        cs_horseracing_main.getInstance.RankingPrint();
    }

    /// <summary>
    /// Captures the root, per-horse local and rabbit positions only once; later calls return at
    /// once.
    /// </summary>
    public void SetReplayData()
    {
        if (_settedReplay)
        {
            return;
        }
        Dictionary<int, Vector3> _horseLocalDic = new Dictionary<int, Vector3>();
        foreach (int playerId in _horses.Keys)
        {
            _horseLocalDic.Add(playerId, _horses[playerId].transform.localPosition);
        }
        _replayData.EditReplayData(
            _horseMain.transform.position, _horseLocalDic, _rabbitCtrl.transform.position);
        _settedReplay = true;
    }

    /// <summary>
    /// Restores the captured positions once. It then slows scaled time to 0.2, which also slows
    /// coroutine waits and physics until FinishReplay restores it.
    /// </summary>
    public void StartReplay()
    {
        if (!_startReplay)
        {
            _startReplay = true;
            _replayCutTime = 0;
            _gameTypeFunc.SetReplayCutHorse();
            _horseMain.transform.gameObject.SetActive(true);
            _horseMain.transform.position = _replayData._horseMainPos;
            _rabbitCtrl.transform.position = _replayData._rabbitMainPos;
            foreach (int _horseId in _replayData._horseLocalPos.Keys)
            {
                _horses[_horseId].transform.localPosition = _replayData._horseLocalPos[_horseId];
            }

            Time.timeScale = 0.2f;

        }
    }

    /// <summary>
    /// Detaches the camera from the follow point, so it stops tracking and starts the end move. The
    /// last ranked horse triggers the replay prompt; in DoubleLine, the first ranked horse opens
    /// the bets box instead.
    /// </summary>
    public void GetLine(int _horseID)
    {
        _camEvent.transform.parent = null;
        _isCameraEnd = true;
        _guiRealFinalKey += String.Format("{0} , ", _horseID);

        _gameTypeFunc.GetFinalLineCut(_horseID);
        if (_horseID == ranking[ranking.Count - 1])
        {
            StartCoroutine(WaitToShowReplayText());
        }
        else if (_horseID == ranking[0] && SingletonBase<GambleData>.Instance.racingType == GambleData.RacingType.DoubleLine)
        {
            cs_horseracing_main.getInstance.BoxOfBottomBetsCtrlForDoubleLine();
        }
    }

    private void EndCameramove()
    {
        // Moves 2% of the way toward the end place each frame, so the camera slows as it
        // approaches.
        _camEvent.transform.position = Vector3.Slerp(_camEvent.transform.position, _CamaerEndPlace, 0.02f);
    }

    /// <summary>
    /// Waits 1.5 s, then hands StartReplay to the main UI as the callback for its three-unit replay
    /// countdown.
    /// </summary>
    private IEnumerator WaitToShowReplayText()
    {
        yield return new WaitForSeconds(1.5f);
        ReplayReady _ready = delegate
        {
            StartReplay();
        };
        cs_horseracing_main.getInstance.WaitReplay(3, _ready);
    }


    public delegate void ReplayReady();
    /// <summary>
    /// Clears the started flags of every horse and the rabbit and calls Freeze(false). The flash
    /// callback sets them back, calls Freeze(true) and counts the cut; the second callback ends the
    /// replay.
    /// </summary>
    public void CutFlash()
    {
        foreach (int _horseID in _horses.Keys)
        {
            _horses[_horseID].Freeze(false);
            _horses[_horseID]._started = false;
        }
        _rabbitCtrl.started = false;
        ReplayReady _ready = delegate
        {
            _rabbitCtrl.started = true;
            _replayCutTime++;
            foreach (int _horseId in _horses.Keys)
            {
                _horses[_horseId].Freeze(true);
                _horses[_horseId]._started = true;
            }
            if (_replayCutTime >= 2)
            {
                FinishReplay();
            }
        };
        _camEvent.GetComponent<CameraFlash>().FinalFlash(_ready);
    }

    /// <summary>
    /// Restores normal time before setting _finish, which FixedUpdate turns into the result panel.
    /// </summary>
    private void FinishReplay()
    {
        Time.timeScale = 1f;
        _finish = true;
    }
}

/*
 * Runs a fish-catching bonus round: eight fish steer across a rectangular field from one edge
 * point to another, and each touch on a fish asks the reward rule object whether it is caught.
 * Init builds the scene through Create and the reward rule, then Play starts ChangeStep, which
 * chains itself through start, ready and run; the run step moves every free fish about every 0.05
 * seconds until IsGameOver is set. A touch sets IsCatchState to block further touches, and a
 * HOTween sequence plays the catch or fail animation and clears it afterwards. Three fails lead to
 * End, and the per-fish arrays plus Fish._catchState are shared by the steering loop, the touch
 * handler and the sequence callbacks.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;
using Holoville.HOTween.Core;

public class cs_BonusGameJapanFestival : cs_AbstractBonusGameBase
{
    #region object
    // rule object
    private cs_BonusRewardJapanFestival _bonusRewardJapanFestival;
    /// <summary>
    /// Points per fish kind, indexed by fishKind (0 to 2), so it must hold at least three entries;
    /// filled from the reward rule in Init.
    /// </summary>
    private int[] rewardFishScore;

    // UI object
    private ScoreBoard _scoreBoard;
    private FishNet _fishNet;
    private WaterEffect _waterEffect;
    /// <summary>
    /// Holds the eight fish objects and their _catchState flags, which the run step, the touch
    /// handler and the catch sequence all read and write.
    /// </summary>
    private Fish _fish;

    private GameObject _masking;
    private GameObject _maskingBg;
    /// <summary>
    /// Three life markers; failCount indexes _psLife, and each failed touch switches the next one
    /// to frame 1.
    /// </summary>
    private GameObject[] _goLife = new GameObject[3];
    private PackedSprite[] _psLife = new PackedSprite[3];
    private GameObject _drift;
    private GameObject _backgroundBgAni;
    private GameObject _totalScore;
    private PackedSprite _psDrift;
    #endregion
    #region ENUM

    /// <summary>
    /// ChangeStep moves start to ready to run, repeats run until game over, then goes to gameover;
    /// choice has an empty case, so nothing happens if m_state is ever set to it.
    /// </summary>
    private enum action { start = 0, run = 1, choice = 2, ready = 3, gameover = 11 };

    #endregion

    #region state variable
    /// <summary>
    /// Holds the step ChangeStep runs next; -1 until Play sets it to start.
    /// </summary>
    private int m_state = -1;
    /// <summary>
    /// True while a catch or fail animation is playing (and after game over); TouchAction ignores
    /// all input while it is set.
    /// </summary>
    private bool IsCatchState = false;
    /// <summary>
    /// Set by fishNetFailEffect after the third fail; read once per run step, which then switches
    /// to gameover.
    /// </summary>
    private bool IsGameOver = false;
    #endregion

    #region Script variable

    /// <summary>
    /// Sizes every per-fish array here and in Fish, and also matches the eight edge points of
    /// findPoint, since Random.Range(0, FISHCOUNT) picks a start point.
    /// </summary>
    private const int FISHCOUNT = 8;
    Fish[] fishArr = new Fish[FISHCOUNT];
    // VECTOR NEEDED
    private Vector3[] forwardArr = new Vector3[FISHCOUNT];
    /// <summary>
    /// Point each fish steers toward, from findPoint(fishEndPos[i]); reaching within 300 units of
    /// it respawns the fish.
    /// </summary>
    private Vector3[] targetPosArr = new Vector3[FISHCOUNT];
    /// <summary>
    /// Current velocity per fish in local units per second; seeded with a length-1000 push by
    /// setEndPoint and clamped to maxspeed on the first update.
    /// </summary>
    private Vector3[] velocityArr = new Vector3[FISHCOUNT];
    private Vector3[] accelerationArr = new Vector3[FISHCOUNT];
    private Vector3[] steering_forceArr = new Vector3[FISHCOUNT];
    private Vector3 p2;
    private Vector3[] p1Arr = new Vector3[FISHCOUNT];

    // Other NEEDED
    float max_force = 120.0f;
    /// <summary>
    /// Steering constants: the force is clamped to max_force (120) and divided by mass (30), so
    /// velocity changes by at most 4 per step; rotation_speed scales the turning slerp and maxspeed
    /// (400) caps the speed.
    /// </summary>
    float mass = 30.0f;
    float rotation_speed = 3.0f;
    float seekAmt = 1.0f;
    float maxspeed = 400;
    float avoid_dist = 200;
    float avoid_y_scalar = 1.5f;
    float AvoidBrakeWeight = 0.2f;
    /// <summary>
    /// Number of failed touches so far; also the index of the next life marker to grey out, and
    /// three or more triggers game over.
    /// </summary>
    private int failCount = 0;
    /// <summary>
    /// Kind of the fish last touched, set by whatKindFish; fishNetEffect2 reads it 0.8 seconds
    /// later to award the points, and no touch can change it in between because IsCatchState is
    /// set.
    /// </summary>
    private int fishKind = 0;
    /// <summary>
    /// Running sum of points awarded in this round, shown on the total score display.
    /// </summary>
    private int totalScore = 0;
    private GameObject music;

    private List<int> seedValue = new List<int>();
    /// <summary>
    /// Edge point indices (0 to 7) where each fish spawned and where it is heading, both passed
    /// through findPoint.
    /// </summary>
    private int[] fishStartPos = new int[FISHCOUNT];
    private int[] fishEndPos = new int[FISHCOUNT];
    /// <summary>
    /// Index of the last touched fish; -1 until the first touch, and read by the catch sequence
    /// callbacks.
    /// </summary>
    private int _selectIndex = -1;
    #endregion

    /// <summary>
    /// When nothing has created the scene by the time Unity calls Start, it builds it with fixed
    /// parameters; it does not call Play.
    /// </summary>
    private void Start()
    {
        if (this._isCreate == false)
        {
            #region test
            // Fixed reward parameters handed to the reward rule when the scene was not created
            // from elsewhere.
            int[] rewardParams = new int[]{
				//hp
				500,
				1,
				5000,
				30
			};

            Init(1, 5, rewardParams, 30);
            #endregion
        }
    }

    // method
    private IEnumerator ChangeStep(int step)
    {
        // Each step runs as its own coroutine and ends by starting the next one with
        // StartCoroutine instead of looping, so only one ChangeStep is meant to be alive at a
        // time.
        switch (step)
        {
            case (int)action.start:
                m_state = (int)action.ready;
                #region animation
                // Short pause before the ready step.
                yield return new WaitForSeconds(0.5f);
                #endregion
                // m_state is already ready here, so this starts the ready step.
                StartCoroutine(ChangeStep(m_state));
                break;

            case (int)action.run:
                // One simulation step: each fish that is not caught gets its steering force, new
                // position, heading and rotation, then is checked against its target.
                for (int i = 0; i < FISHCOUNT; i++)
                {
                    // Caught fish (touched and animating, or mid-respawn) are skipped so the catch
                    // animation can position them freely.
                    if (_fish._catchState[i] == false)
                    {
                        // Integrate physics to calculate a new velocity
                        UpdateVelocity(i);

                        // walk
                        UpdatePosition(i);

                        // Calculate the local coordinates using the new velocity as the heading direction
                        UpdateLocalCoords(i);

                        
                        // Now smoothly adjust the fish's rotation from it's current one
                        // based on the heading direction.
                        _fish._goFish[i].transform.rotation = Quaternion.Slerp(_fish._goFish[i].transform.rotation, Quaternion.LookRotation(forwardArr[i], new Vector3(0f,0f,-1.0f)), Time.deltaTime * rotation_speed);
                        // Drops any x and y rotation from the slerp so the fish only turns about z
                        // and stays flat on the 2D field.
                        _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                        // Respawns the fish with a new start and target once it comes within 300
                        // units of its target.
                        checkIsOverLine(i, _fish._goFish[i].transform.localPosition);
                    }
                }
                // The loop ticks every 0.05 seconds, but UpdatePosition scales by Time.deltaTime,
                // the frame time at resume, not by this interval.
                yield return new WaitForSeconds(0.05f);
                
                // IsCatchState is set so no touch is accepted after the game ends.
                if (IsGameOver == true)
                {
                    m_state = (int)action.gameover;
                    IsCatchState = true;
                    StartCoroutine(ChangeStep(m_state));
                }
                else
                {
                    StartCoroutine(ChangeStep(m_state));
                }
                break;


            // Sets up run, then plays the mask opening; after 1.5 seconds the water tweens start
            // and every fish animation begins before the first run step.
            case (int)action.ready:
                m_state = (int)action.run;
                openShow();
                // openShow's first tween takes 0.8 seconds and the second starts at 1.3 seconds,
                // so this wait covers most of the opening.
                yield return new WaitForSeconds(1.5f);
                waterDrift();
                // transform to run state;
                for (int i = 0; i < FISHCOUNT; ++i)
                {
                    // Starts the swim animation on every fish, caught or not.
                    _fish.play(i);
                }
                StartCoroutine(ChangeStep(m_state));
                break;

            case (int)action.choice:
                break;

            // Reached only from the run step after IsGameOver; End reports the result.
            case (int)action.gameover:
                End();
                break;
        }
    }

    /// <summary>
    /// Integrates one steering step for fish index: seek force clamped to max_force, divided by
    /// mass to get acceleration, added to velocity, which is then clamped to maxspeed.
    /// </summary>
    private void UpdateVelocity(int index)
    {
        int i = index;
        steering_forceArr[i] = calculate(i);
        steering_forceArr[i] = truncate(steering_forceArr[i], max_force);
        // With the force capped at 120 and mass 30, acceleration is at most 4 per step.
        accelerationArr[i] = steering_forceArr[i] / mass;
        // Example: a fresh velocity (1000, -1000, 0) has magnitude about 1414, so after adding
        // acceleration it is scaled down to length 400, about (282.8, -282.8, 0).
        velocityArr[i] = truncate(velocityArr[i] + accelerationArr[i], maxspeed);
    }

    private void UpdatePosition(int index)
    {
        // Moves the fish by velocity times the frame time.
        _fish._goFish[index].transform.localPosition = _fish._goFish[index].transform.localPosition + (velocityArr[index] * Time.deltaTime);
        // Forces z back to the fish's fixed depth from zBuff (1, 3, ..., 15), so fish keep a
        // stable draw order whatever velocity z might hold.
        _fish._goFish[index].transform.localPosition = new Vector3(_fish._goFish[index].transform.localPosition.x, _fish._goFish[index].transform.localPosition.y, _fish.zBuff[index]);
    }

    /// <summary>
    /// Refreshes the heading from the velocity and strips the fish's rotation down to its z part
    /// before the slerp in the run step.
    /// </summary>
    private void UpdateLocalCoords(int index)
    {
        int i = index;
        // If we have a reasonable velocity, make the fins "look at" the direction of movement
        if (velocityArr[i].magnitude >= 0.05f)
        {
            // Below speed 0.05 the previous heading is kept, avoiding a normalized zero vector.
            forwardArr[i] = Vector3.Normalize(velocityArr[i]);
        }

        // Lets make sure we are not position the fish relative to the old "turned" value,
        // so have to assume always moving to the right before positioning local coords.
        _fish._goFish[i].transform.rotation = new Quaternion(0, 0, _fish._goFish[i].transform.rotation.z, _fish._goFish[i].transform.rotation.w);
        // Keeps only the z Euler angle so the fish has no tilt out of the plane.
        _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
    }
    /// <summary>
    /// Total steering force for a fish; only the seek term toward its target is summed, weighted by
    /// seekAmt (1).
    /// </summary>
    private Vector3 calculate(int index)
    {
        int i = index;
        Vector3 force = Vector3.zero;
        force += seek(i, targetPosArr[i]) * seekAmt;

        return force;
    }

    /// <summary>
    /// Seek steering: the desired velocity points from the fish to vec at full maxspeed, and the
    /// force is the difference from the current velocity.
    /// </summary>
    private Vector3 seek(int index, Vector3 vec)
    {
        Vector3 desiredVelocity = Vector3.Normalize(vec-_fish._goFish[index].transform.localPosition) * maxspeed;
        
        // Example: fish at (0,0), target at (400,0), velocity (0,400): desired is (400,0), so the
        // force is (400,-400), later clamped to length 120.
        Vector3 force = desiredVelocity - velocityArr[index];
        // z is zeroed so steering stays in the plane.
        return new Vector3(force.x, force.y, 0);
    }

    private Vector3 avoid(int index)
    {
        Vector3 force = Vector3.zero;
        Vector3[] avoid_p2 = new Vector3[fishArr.Length];
        float[] p2Distance = new float[fishArr.Length];

        p1Arr[index] = _fish._goFishTarget[index].transform.position;
        for (int i = 0; i < fishArr.Length; i++)
        {
            if (i != index)
            {
                avoid_p2[i] = _fish._goFish[i].transform.localPosition;
                p2Distance[i] = Vector3.Magnitude(p1Arr[index] - avoid_p2[i]);
                if (p2Distance[i] < avoid_dist)
                {
                    Vector3 p2 = avoid_p2[i] - _fish._goFish[index].transform.localPosition;
                    Vector3 vel_v4 = _fish._goFish[index].transform.TransformDirection(Vector3.forward * avoid_dist);
                    float dot = Vector3.Dot(vel_v4.normalized, p2.normalized);

                    if (dot == 0)
                    {
                        dot = avoid_dist;
                    }

                    Vector3 ahead = _fish._goFish[index].transform.localPosition + _fish._goFish[0].transform.forward * dot;
                    force = (ahead - avoid_p2[i]) * avoid_y_scalar;
                    force += ((_fish._goFish[index].transform.localPosition - ahead) * AvoidBrakeWeight);
                }
            }
        }

        force = new Vector3(force.x, force.y, 0);
        return Vector3.Normalize(force) * max_force;
    }

    /// <summary>
    /// Returns vec unchanged if its length is at most max, otherwise the same direction scaled to
    /// length max.
    /// </summary>
    public Vector3 truncate(Vector3 vec, float max)
    {
        if (Vector3.Magnitude(vec) > max)
        {
            vec = Vector3.Normalize(vec)*max;
        }
        return vec;
    }
    
    /// <summary>
    /// Handles input on a fish anchor; only a Down event does anything, and only while no catch or
    /// fail animation is playing.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        GameObject _gameObject = Param._gameObject;
        // Drag and Up fall through to empty cases.
        if(IsCatchState == false)
        {
            switch(Param._mouseMode)
            {
                case "Drag":
                {
                    break;
                }
                // Starts one catch attempt: picks the fish from the touched object, asks the
                // reward rule whether it is caught and starts the matching animation.
                case "Down":
                {
                    bool tmp = false;
                    // Set before the sequence starts so further touches are ignored until
                    // setIsCatchState or fishNetFailEffect clears it.
                    IsCatchState = true;
                    // The touched object's name must be "FishAnchor" followed by a number, or
                    // int.Parse throws; for "FishAnchor5" this gives index 5, which whatKindFish
                    // maps to kind 2.
                    _selectIndex = int.Parse(_gameObject.name.Substring("FishAnchor".Length));
                    fishKind = whatKindFish(_selectIndex);
                    // The world position of the fish's Target child is where the net and water
                    // effects are placed.
                    Vector3 tmpPos = _fish._goFishTarget[_selectIndex].transform.position;

                    // The reward rule decides the catch, given the points of this fish kind.
                    tmp = _bonusRewardJapanFestival.IsCatchFish(rewardFishScore[fishKind]);

                        if (tmp == true)
                        {
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
                            catchFishEffect(tmpPos);
                        }
                        else
                        {
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
                            // Greys out life marker failCount; failCount then counts this fail.
                            _psLife[failCount].SetFrame(0, 1);
                            failCount++;
                            failEffect(tmpPos);
                        }
                    break;
                }
                case "Up":
                {
                    break;
                }
            }
        }
    }

    #region extend method
    /// <summary>
    /// Creates the scene on first use, then a fresh reward rule for this round, and copies its fish
    /// scores; Create must have run before Play.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (this._isCreate == false)
        {
            // Create also places the fish with setBehaviorPath, so the first round starts with
            // spawned fish.
            this.Create();
        }

        // A new reward object each time, because Close discards the previous one.
        this._bonusRewardJapanFestival = new cs_BonusRewardJapanFestival(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
        // The rule is initialised after base.Init, and getFishScore is read only after that.
        this._bonusRewardJapanFestival.initGameRule();
        this.rewardFishScore = this._bonusRewardJapanFestival.getFishScore;
    }

    /// <summary>
    /// Looks up every scene object by name under _middle, _foreground and _background and wraps the
    /// net, water effect, fish and score board in their helper classes; sets _isCreate so Start and
    /// Init do not build twice.
    /// </summary>
    public override void Create()
    {
        this._isStart = false;
        #region Holoville.HOTween bug, Some object may not complete its tween and must use this setting to solve it.
        HOTween.Init(
            true,   // use RecyclableTweens (reuses completed tweens for new tweens, preventing unnecessary allocations)
            true,   // allow ease types to be overwritten by custom animation curves
            true    // Prevent HOTween from immediately deleting the first element in a null tween sequence or when there are no usable objects within it (see HOTween.NullRef for more infos)
        );
        #endregion

        HideScore(this._score, 10);

        // FishNet
        this._fishNet = new FishNet();
        this._fishNet.Create(_middle.transform.Find("FishNetAnchor").gameObject);


        // WaterEffect
        this._waterEffect = new WaterEffect();
        this._waterEffect.Create(_middle.transform.Find("WaterExAnchor").gameObject);


        // Fish
        this._fish = new Fish();
        _fish.Create(_middle);
        // Needs _fish created first, since it places each fish object and sets its velocity and
        // target.
        setBehaviorPath();


        // ScoreBoard
        this._scoreBoard = new ScoreBoard();
        this._scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);

        // A clone of the score prefab placed under the board's total anchor, reused for the
        // running total.
        _totalScore = GameObject.Instantiate(this._score);
        _totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
        _totalScore.transform.localPosition = Vector3.zero;
        _totalScore.transform.localScale = Vector3.one;
        ShowScore(_totalScore, 0);



        // Masking
        this._masking = _foreground.transform.Find("Masking").gameObject;
        _maskingBg = _foreground.transform.Find("Bg").gameObject;


        // Lifes
        for (int i = 0; i < _goLife.Length; i++)
        {
            // Looks up objects named Life0, Life1 and Life2.
            this._goLife[i] = _foreground.transform.Find("Life" + i).gameObject;
            this._psLife[i] = this._goLife[i].GetComponent<PackedSprite>();
        }

        // Waters
        this._backgroundBgAni = _background.transform.Find("BgAni").gameObject;
        this._drift = _middle.transform.Find("Drift").gameObject;
        this._psDrift = this._drift.GetComponent<PackedSprite>();


        // Set last, after every lookup succeeded.
        this._isCreate = true;
    }

    /// <summary>
    /// Maps a fish index to its kind: 0 to 1 give kind 0, 2 to 4 kind 1, 5 to 7 kind 2; any other
    /// index leaves fishKind as it was and returns it.
    /// </summary>
    private int whatKindFish(int index)
    {
        switch (index)
        {
            case 0:
            case 1:
                fishKind = 0;
            break;
            case 2:
            case 3:
            case 4:
                fishKind = 1;
            break;
            case 5:
            case 6:
            case 7:
                fishKind = 2;
            break;

        }
        return fishKind;
    }

    /// <summary>
    /// Gives every fish a random start edge point and position, then setEndPoint picks matching
    /// targets and initial velocities.
    /// </summary>
    private void setBehaviorPath()
    {
        seedValue.Clear();
        for (int i = 0; i < FISHCOUNT; i++)
        {
            seedValue.Add(i);
        }

        int seed = 0;
        for (int i = 0; i < FISHCOUNT; i++)
        {
            // Random.Range with ints excludes the upper bound, so seed is 0 to 7; several fish may
            // share a start point.
            seed = Random.Range(0, FISHCOUNT);
            fishStartPos[i] = seed;
            _fish._goFish[i].transform.localPosition = findPoint(seed);
            _fish.setMyPos(i, _fish._goFish[i].transform.localPosition);  
        }
        // Runs after all start points are set, because it reads fishStartPos.
        setEndPoint();
    }

    /// <summary>
    /// For each fish, picks an end point on a roughly opposite part of the rectangle, points the
    /// fish along a 1000-long initial velocity toward the other side, and sets its target.
    /// </summary>
    private void setEndPoint()
    {
        for (int i = 0; i < FISHCOUNT; i++)
        {
            // Start 0 (top-left) picks end 3, 4 or 5 (bottom to right) and pushes down-right; the
            // upper Random.Range bound is exclusive, as in every case below.
            if (fishStartPos[i] == 0)
            {
                fishEndPos[i] = Random.Range(3, 6);
                // Only this case sets localRotation; the other cases set world rotation.
                _fish._goFish[i].transform.localRotation = Quaternion.Euler(0, 0, -135);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(1000, -1000,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }
            if (fishStartPos[i] == 1)
            {
                fishEndPos[i] = Random.Range(4, 7);
                _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, -85);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(1000, 0,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }
            if (fishStartPos[i] == 2)
            {
                fishEndPos[i] = Random.Range(5, 8);
                _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, -45);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(1000, 1000,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }
            if (fishStartPos[i] == 3)
            {
                fishEndPos[i] = Random.Range(5, 8);
                _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 0);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(0, 1000,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }
            if (fishStartPos[i] == 4)
            {
                fishEndPos[i] = Random.Range(0, 2);
                _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 45);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(-1000, 1000,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }
            if (fishStartPos[i] == 5)
            {
                fishEndPos[i] = Random.Range(0, 3);
                _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 85);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(-1000, 0,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }
            if (fishStartPos[i] == 6)
            {
                fishEndPos[i] = Random.Range(1, 4);
                _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 145);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(-1000, -1000,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }
            if (fishStartPos[i] == 7)
            {
                fishEndPos[i] = Random.Range(2, 5);
                _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 165);
                _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
                Vector3 vec = new Vector3(0, -1000,0);
                _fish.setValue(i, vec);
                velocityArr[i] = vec;
            }

            // A second findPoint call, so the target gets its own random offset along that edge.
            targetPosArr[i] = findPoint(fishEndPos[i]);
            _fish.setTarget(i, targetPosArr[i]);
        }
    }

    /// <summary>
    /// Returns a random point on one of eight stretches of the rectangle x in [-1000, 1000], y in
    /// [-700, 700], at z 2: 0 top-left, 1 left edge, 2 bottom-left, 3 bottom, 4 bottom-right, 5
    /// right edge, 6 top-right, 7 top; any other point gives Vector3.zero.
    /// </summary>
    private Vector3 findPoint(int point)
    {
        Vector3 vec = Vector3.zero;
        float Xtmp = 0f;
        float tmp1 = 0f;
        float tmp2 = 0f;

        // Integer range -500 to 499; tmp1 keeps only positive offsets and tmp2 only negative ones,
        // so corner points stay inside the rectangle.
        Xtmp = Random.Range(-500, 500);
        if (Xtmp < 0)
        {
            tmp2 = Xtmp;
        }
        else
        {
            tmp1 = Xtmp;
        }
        // Example with Xtmp = -200: point 0 gives (-1000, 700, 2) because tmp1 stays 0, point 4
        // gives (800, -700, 2), point 5 gives (1000, -200, 2).
        switch (point)
        {
            case 0:
                vec = new Vector3(-1000+tmp1, 700, 2);
                break;
            case 1:
                vec = new Vector3(-1000, Xtmp, 2);
                break;
            case 2:
                vec = new Vector3(-1000+tmp1, -700, 2);
                break;
            case 3:
                vec = new Vector3(Xtmp, -700, 2);
                break;
            case 4:
                vec = new Vector3(1000+tmp2, -700, 2);
                break;
            case 5:
                vec = new Vector3(1000, Xtmp, 2);
                break;
            case 6:
                vec = new Vector3(1000+tmp2, 700, 2);
                break;
            case 7:
                vec = new Vector3(Xtmp, 700, 2);
                break;
        }

        return vec;
    }

    /// <summary>
    /// Shows the net's fail animation 50 units right of the fish target at depth -2, then after 0.6
    /// seconds fishNetFailEffect frees input.
    /// </summary>
    private void failEffect(Vector3 pos)
    {
        Vector3 posTmp = pos;
        posTmp = new Vector3(posTmp.x + 50f, posTmp.y,-2f);
        _fishNet.fail(posTmp);
        Sequence mySequence = null;
        SequenceParms myParms = new SequenceParms();
        myParms.AutoKill(true);
        mySequence = new Sequence(myParms);
        // The 0.6 second interval keeps input blocked while the fail animation plays.
        mySequence.AppendInterval(0.6f);
        mySequence.AppendCallback(fishNetFailEffect);
        mySequence.Play();
    }

    /// <summary>
    /// Ends a failed attempt: reopens input, parks the net, and after the third fail raises
    /// IsGameOver for the run step to pick up.
    /// </summary>
    private void fishNetFailEffect()
    {
        IsCatchState = false;
        _fishNet.Reset();
        // failCount was already increased in TouchAction before this runs.
        if(failCount >= 3)
        {
            IsGameOver = true;
        }
    }

    /// <summary>
    /// Treats a fish within 300 units of its target as arrived and respawns it.
    /// </summary>
    private void checkIsOverLine(int index, Vector3 pos)
    {
        Vector3 posTmp = pos;
        int ind = index;
        // A wide radius, so a fish that moves far in one step still registers near its target.
        float overTime = 300f;  // lag over scope can't effect check.
        float dis = Vector3.Magnitude(pos - targetPosArr[index]);
        
        if (dis < overTime)
        {
            resetPos(ind, posTmp);
        }
    }

    /// <summary>
    /// Marks the fish as caught so the run loop skips it, then respawns it; resetFishBehavior
    /// clears the flag again at its end.
    /// </summary>
    private void resetPos(int index, Vector3 pos)
    {
        int tmp = index;
        _fish._catchState[tmp] = true;
        resetFishBehavior(tmp);
    }

    /// <summary>
    /// Respawns fish index with a new random start point, orientation, initial velocity and target,
    /// the same choices as setEndPoint, then restarts its swim animation.
    /// </summary>
    private void resetFishBehavior(int index)
    {
        int seed = 0;
        int i = index;
        seed = Random.Range(0, FISHCOUNT);
        fishStartPos[i] = seed;
        _fish._goFish[i].transform.localPosition = findPoint(seed);
        _fish.setMyPos(i, _fish._goFish[i].transform.localPosition);
        
        // Same start-to-end mapping and initial velocities as in setEndPoint.
        if (fishStartPos[i] == 0)
        {
            fishEndPos[i] = Random.Range(3, 6);
            _fish._goFish[i].transform.localRotation = Quaternion.Euler(0, 0, -135);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(1000, -1000,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 1)
        {
            fishEndPos[i] = Random.Range(4, 7);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, -85);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(1000, 0,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 2)
        {
            fishEndPos[i] = Random.Range(5, 8);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, -45);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(1000, 1000,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 3)
        {
            fishEndPos[i] = Random.Range(5, 8);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 0);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(0, 1000,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 4)
        {
            fishEndPos[i] = Random.Range(0, 2);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 45);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(-1000, 1000,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 5)
        {
            fishEndPos[i] = Random.Range(0, 3);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 85);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(-1000, 0,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 6)
        {
            fishEndPos[i] = Random.Range(1, 4);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 145);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(-1000, -1000,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 7)
        {
            fishEndPos[i] = Random.Range(2, 5);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 165);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(0, -1000,0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }

        targetPosArr[i] = findPoint(fishEndPos[i]);
        _fish.setTarget(i, targetPosArr[i]);
        _fish.play(i);
        // Makes the fish free again for the run loop at once.
        _fish._catchState[i] = false;
        
    }

    /// <summary>
    /// Catch timeline from the touch: 0 s net appears, 0.3 s water splash and fish lifted, 0.8 s
    /// net and fish moved to the fixed board spot with points awarded, 1.1 s fish respawned and
    /// second splash, 1.6 s input reopened and fish freed.
    /// </summary>
    private void catchFishEffect(Vector3 pos)
    {
        Vector3 posTmp = pos;
        Sequence mySequence = null;
        SequenceParms myParms = new SequenceParms();
        myParms.AutoKill(true);
        mySequence = new Sequence(myParms);
        mySequence.AppendCallback(fishNetEffect,posTmp);
        mySequence.AppendInterval(0.3f);
        mySequence.AppendCallback(waterEx, posTmp);
        mySequence.AppendInterval(0.5f);
        mySequence.AppendCallback(fishNetEffect2);
        mySequence.AppendInterval(0.3f);
        mySequence.AppendCallback(waterEx2);
        mySequence.AppendInterval(0.5f);
        mySequence.AppendCallback(setIsCatchState);
        mySequence.Play();
    }

    /// <summary>
    /// Shows the first net animation 50 units right of the target position passed in through the
    /// sequence, at depth -2.
    /// </summary>
    private void fishNetEffect(TweenEvent data)
    {
        // HOTween delivers the extra AppendCallback argument in parms as an object array; the
        // position is its first element.
        Vector3 posTmp = (Vector3)((object[])data.parms)[0];
        posTmp = new Vector3(posTmp.x + 50f, posTmp.y,-2f);
        _fishNet.byCatch1(posTmp); 
    }

    /// <summary>
    /// Freezes the touched fish, plays the splash 50 units above the catch point and starts the
    /// fish's first caught animation.
    /// </summary>
    private void waterEx(TweenEvent data)
    {
        // From here the run loop stops steering this fish until setIsCatchState clears the flag.
        _fish._catchState[_selectIndex] = true;
        Vector3 posTmp = (Vector3)((object[])data.parms)[0];
        posTmp = new Vector3(posTmp.x, posTmp.y + 50f,-4f);
        _waterEffect.byCatch1(posTmp);
        // Example: a catch at (100, 0) gives the splash at (100, 50, -4) and this fish position
        // (50, 50, -3); Fish.byCatch1 then adds (70, 18).
        Vector3 fishPos = new Vector3(posTmp.x-50f, posTmp.y,-3f);
        _fish.byCatch1(_selectIndex, fishPos);
    }

    /// <summary>
    /// Moves net and fish to fixed spots for the second catch animation and awards the points of
    /// the touched fish's kind.
    /// </summary>
    private void fishNetEffect2()
    {
        Vector3 posTmp = new Vector3(-143f, -85f, -2f);
        Vector3 fishPos = new Vector3(-193f, -85f, -3f);
        _fishNet.byCatch2(posTmp);
        _fish.byCatch2(_selectIndex, fishPos);
        

        // Points are credited to the reward rule and to the local total at the same time, so both
        // stay in step.
        int num = rewardFishScore[fishKind];
        _bonusRewardJapanFestival.AddPlayerGotScore(num);
        totalScore += num;
        showScore2(num, totalScore, true);
    }

    /// <summary>
    /// Respawns the caught fish while it is still flagged as caught, then plays the second splash
    /// at a fixed spot.
    /// </summary>
    private void waterEx2()
    {
        // Calls the overload without an index, which works on _selectIndex and does not clear
        // _catchState.
        resetFishBehavior();
        // WaterEffect
        Vector3 posTmp = new Vector3(-385f, -193f, -3f);
        _waterEffect.byCatch2(posTmp);

    }

    /// <summary>
    /// Last step of a catch: reopens input, parks the net and hands the respawned fish back to the
    /// run loop.
    /// </summary>
    private void setIsCatchState()
    {
        IsCatchState = false;
        _fishNet.Reset();
        // Must come after waterEx2's respawn, so the fish resumes from its new start point.
        _fish._catchState[_selectIndex] = false;

    }

    /// <summary>
    /// Same respawn as resetFishBehavior(int) for _selectIndex, but leaves _catchState set;
    /// setIsCatchState clears it later.
    /// </summary>
    private void resetFishBehavior()
    {
        int seed = 0;
        int i = _selectIndex;
        seed = Random.Range(0, FISHCOUNT);
        fishStartPos[i] = seed;
        _fish._goFish[i].transform.localPosition = findPoint(seed);
        _fish.setMyPos(i, _fish._goFish[i].transform.localPosition);

        if (fishStartPos[i] == 0)
        {
            fishEndPos[i] = Random.Range(3, 6);
            _fish._goFish[i].transform.localRotation = Quaternion.Euler(0, 0, -135);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(1000, -1000, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 1)
        {
            fishEndPos[i] = Random.Range(4, 7);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, -85);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(1000, 0, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 2)
        {
            fishEndPos[i] = Random.Range(5, 8);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, -45);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(1000, 1000, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 3)
        {
            fishEndPos[i] = Random.Range(5, 8);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 0);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(0, 1000, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 4)
        {
            fishEndPos[i] = Random.Range(0, 2);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 45);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(-1000, 1000, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 5)
        {
            fishEndPos[i] = Random.Range(0, 3);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 85);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(-1000, 0, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 6)
        {
            fishEndPos[i] = Random.Range(1, 4);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 145);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(-1000, -1000, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }
        if (fishStartPos[i] == 7)
        {
            fishEndPos[i] = Random.Range(2, 5);
            _fish._goFish[i].transform.rotation = Quaternion.Euler(0, 0, 165);
            _fish._goFish[i].transform.localEulerAngles = new Vector3(0, 0, _fish._goFish[i].transform.localEulerAngles.z);
            Vector3 vec = new Vector3(0, -1000, 0);
            _fish.setValue(i, vec);
            velocityArr[i] = vec;
        }

        targetPosArr[i] = findPoint(fishEndPos[i]);
        _fish.setTarget(i, targetPosArr[i]);
        _fish.play(i);
    }

    /// <summary>
    /// Slides the mask to (-1, 0) over 0.8 seconds, moves the mask background away when that
    /// finishes, then from 1.3 seconds slides the mask to y 720 over 0.5 seconds.
    /// </summary>
    private void openShow()
    {
        TweenParms myTweenParms = new TweenParms();
        TweenParms myTweenParms2 = new TweenParms();
        myTweenParms.Prop("localPosition", new Vector3(-1, 0, -1)); // Move ...
        myTweenParms.OnComplete(maskBgMove);
        myTweenParms2.Prop("localPosition", new Vector3(-1, 720, -1)); // Move ...
        myTweenParms2.Delay(1.3f);
        HOTween.To(_masking.transform, 0.8f, myTweenParms);
        // Both tweens target the same transform; the delay keeps the second from starting until
        // the first is done.
        HOTween.To(_masking.transform, 0.5f, myTweenParms2);
    }

    /// <summary>
    /// Moves the mask background to x -2000.
    /// </summary>
    private void maskBgMove()
    {
        _maskingBg.transform.localPosition = new Vector3(-2000,0,0);
    }

    /// <summary>
    /// Starts the endless water motion: the drift bobs to x -45 and back, its colour fades to alpha
    /// 0.5 and back, each over 1.5 seconds, and the background scrolls linearly to x -1260 over 30
    /// seconds and restarts.
    /// </summary>
    private void waterDrift()
    {
        TweenParms myTweenParms = new TweenParms();
        TweenParms myTweenParms2 = new TweenParms();
        TweenParms myTweenParms3 = new TweenParms();
        myTweenParms.Prop("localPosition", new Vector3(-45, 0, 0)).Loops(-1, LoopType.YoyoInverse);
        myTweenParms2.Prop("Color", new Color(1f, 1f,1f,0.5f)).Loops(-1, LoopType.YoyoInverse);
        // Restart loops jump back to the start position each cycle, which resetOther sets to x
        // 1280.
        myTweenParms3.Prop("localPosition", new Vector3(-1260, 0, 0)).Loops(-1, LoopType.Restart);
        myTweenParms3.Ease(EaseType.Linear);
        HOTween.To(_drift.transform, 1.5f, myTweenParms);
        HOTween.To(_psDrift, 1.5f, myTweenParms2);
        HOTween.To(_backgroundBgAni.transform, 30f, myTweenParms3);
    }

    private void waterCycle()
    {
        
    }

    /// <summary>
    /// Pops the gained points above the board in yellow when flag is true, purple otherwise, plays
    /// the coin sound and refreshes the total display.
    /// </summary>
    private void showScore2(int scTmp, int scTmp2, bool flag)
    {
        int score = scTmp;
        int score2 = scTmp2;
        // Each call makes a new clone of the score prefab under the jump anchor.
        GameObject goTmp2 = GameObject.Instantiate(this._score);
        goTmp2.transform.parent = _scoreBoard.anchorJumpScore.transform;
        goTmp2.transform.localPosition = Vector3.zero;
        goTmp2.transform.localScale = Vector3.one;
        if (flag == true)
        {
            SetScoreColorByStr(goTmp2, "yellow");
        }
        else
        {
            SetScoreColorByStr(goTmp2, "purple");
        }
        ShowScore(goTmp2, score, "WestEffectPop");
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
        ShowScore(_totalScore, score2);
    }

    /// <summary>
    /// Returns the scene to its pre-Play state: parks fish, net and water effect, respawns the fish
    /// paths, puts the mask back, stops the water tweens and restores their start values, and
    /// clears lives and counters.
    /// </summary>
    private void resetOther()
    {
        _fish.Reset();
        _fishNet.Reset();
        _waterEffect.Reset();
        // Runs after _fish.Reset, which moves every fish to (-1000, 0, 2); this then gives each a
        // new spawn point.
        setBehaviorPath();
        _masking.transform.localPosition = new Vector3(-1,600,-1);
        _maskingBg.transform.localPosition = new Vector3(-1,0,-1);
        // Tweens are killed before their targets are repositioned, or the looping tweens would
        // move them again.
        HOTween.Kill(_drift.transform);
        _drift.transform.localPosition = new Vector3(45,0,0);
        HOTween.Kill(_psDrift);
        _psDrift.Color = new Color(1f,1f,1f,0.25f);
        HOTween.Kill(_backgroundBgAni.transform);
        _backgroundBgAni.transform.localPosition = new Vector3(1280,0,0);
        // Counters and flags are cleared last; IsCatchState false reopens input.
        _selectIndex = -1;

        failCount = 0;
        fishKind = 0;
        totalScore = 0;
        for (int i = 0; i < _psLife.Length; i++)
        {
            this._psLife[i].SetFrame(0, 0);
        }
        IsGameOver = false;
        IsCatchState = false;
    }

    /// <summary>
    /// Starts the round: the start step waits 0.5 seconds and hands over to ready.
    /// </summary>
    public override void Play()
    {
        this._isStart = true;
        m_state = (int)action.start;
        StartCoroutine(ChangeStep(m_state));
    }

    /// <summary>
    /// Reports the score and line bet to the info panel, sends the collect request with the total
    /// reward, stops the round and starts CheckSkipEnd by name.
    /// </summary>
    public override void End()
    {
        this._bonusGame_info.SetEndInfo(this._bonusRewardJapanFestival.GetPlayerGotScore(), this._bonusRewardJapanFestival.GetLineBet());
        this._bonusGame_info.visible = true;
        cs_net_sender_slots.getInstance.sendCollectBonusGame(this._bonusRewardJapanFestival.GetPlayerNowTotalReward());
        this._isStart = false;
        StartCoroutine("CheckSkipEnd");
    }


    /// <summary>
    /// Resets the scene, sends the leave request with the total reward, then discards the reward
    /// rule, so Init must run again before the next Play.
    /// </summary>
    public override void Close()
    {
        this.Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(this._bonusRewardJapanFestival.GetPlayerNowTotalReward());
        this._bonusRewardJapanFestival.reset();
        // Set to null only after the send above, which still reads it.
        this._bonusRewardJapanFestival = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Clears the scene and shows a total of 0 on the board.
    /// </summary>
    public override void Reset()
    {
        resetOther();
        ShowScore(this._totalScore, 0);
        this._bonusGame_info.SetStartInfo();
    }

    public override void SetAutoEndScore()
    {
        this._bonusRewardJapanFestival.SetPlayerAutoScore();
    }
    #endregion



    #region other Class
    // Class__Fish
    private class Fish
    {
        #region pubicG&B
        /// <summary>
        /// Per-fish scene objects and data; index i matches the object named FishAnchor i under the
        /// root passed to Create.
        /// </summary>
        public GameObject _Gobj;
        /// <summary>
        /// The anchor objects that the outer class moves and rotates directly.
        /// </summary>
        public GameObject[] _goFish = new GameObject[FISHCOUNT];
        public GameObject[] _goFishTarget = new GameObject[FISHCOUNT];
        /// <summary>
        /// Fixed z depth per fish, set in Create to 1, 3, ..., 15.
        /// </summary>
        public float[] zBuff = new float[FISHCOUNT];
        /// <summary>
        /// <para>PackedSprite to play Animation.</para>
        /// </summary>
        private GameObject[] _goFishT = new GameObject[FISHCOUNT];
        private GameObject[] _goFishH = new GameObject[FISHCOUNT];
        private PackedSprite[] _psFish = new PackedSprite[FISHCOUNT];

        private GameObject[] _goFishColorT = new GameObject[FISHCOUNT];
        private GameObject[] _goFishColorH = new GameObject[FISHCOUNT];
        private PackedSprite[] _psFishColor = new PackedSprite[FISHCOUNT];

        private Vector3[] _pos = new Vector3[FISHCOUNT];
        private Vector3[] _value = new Vector3[FISHCOUNT];
        private float[] _mass = new float[FISHCOUNT];
        private Vector3[] _targetPos = new Vector3[FISHCOUNT];

        /// <summary>
        /// True while a fish is excluded from the run loop's steering; outer code sets and clears
        /// it.
        /// </summary>
        public bool[] _catchState = new bool[FISHCOUNT];
        #endregion

        #region public method
        /// <summary>
        /// Looks up, for each index i, FishAnchor i with its FishScale children and Target i child,
        /// and resets its catch flag and depth.
        /// </summary>
        public void Create(GameObject GO)
        {
            this._Gobj = GO;

            for (int i = 0; i < _goFish.Length; i++)
            {
                this._goFish[i] = _Gobj.transform.Find("FishAnchor" + i).gameObject;
                this._goFishT[i] = this._goFish[i].transform.Find("FishScale/FishT").gameObject;
                this._goFishH[i] = this._goFish[i].transform.Find("FishScale/FishH").gameObject;
                this._psFish[i] = this._goFishT[i].GetComponent<PackedSprite>();

                this._goFishColorT[i] = this._goFish[i].transform.Find("FishScale/ColorT").gameObject;
                this._goFishColorH[i] = this._goFish[i].transform.Find("FishScale/ColorH").gameObject;
                this._psFishColor[i] = this._goFishColorT[i].GetComponent<PackedSprite>();
                

                _goFishTarget[i] = this._goFish[i].transform.Find("Target"+i).gameObject;
                _catchState[i] = false;

                // Odd depths 2 apart: fish 0 is at z 1 and fish 7 at z 15.
                zBuff[i] = i * 2 + 1;
            }
        }

        /// <summary>
        /// Restores the swimming layout of both the body and colour layers (heads shown, anchored
        /// at the upper centre) and plays their Play animation; this undoes byCatch1 and byCatch2.
        /// </summary>
        public void play(int index)
        {
            // play fish Animation
            this._goFishH[index].SetActive(true);
            // The colour layer below is placed at z -1, one step in front of the body.
            this._goFishH[index].transform.localPosition = new Vector3(0, 1, 0);
            this._goFishT[index].transform.localPosition = new Vector3(0, 1, 0);
            this._psFish[index].Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_CENTER;
            this._psFish[index].PlayAnim("Play");

            this._goFishColorH[index].SetActive(true);
            this._goFishColorH[index].transform.localPosition = new Vector3(0, 1, -1);
            this._goFishColorT[index].transform.localPosition = new Vector3(0, 1, -1);
            this._psFishColor[index].Anchor = SpriteRoot.ANCHOR_METHOD.UPPER_CENTER;
            this._psFishColor[index].PlayAnim("Play");
        }

        public void setColor()
        {
        }

        /// <summary>
        /// Switches the fish to its first caught pose: rotation cleared, moved to pos + (70, 18),
        /// heads hidden, sprites re-anchored and ByCatch1 played on both layers.
        /// </summary>
        public void byCatch1(int index, Vector3 pos)
        {
            this._psFish[index].StopAnim();
            this._psFishColor[index].StopAnim();

            this._goFish[index].transform.rotation = Quaternion.identity;
            this._goFish[index].transform.localEulerAngles = new Vector3(0, 0, _goFish[index].transform.localEulerAngles.z);
            // Uses the same (70, 18) offset as WaterEffect.byCatch1, so fish and splash line up.
            this._goFish[index].transform.localPosition = pos + new Vector3(70f, 18f, 0);

            this._goFishH[index].SetActive(false);
            this._goFishT[index].transform.localPosition = new Vector3(0, -105f, 0);
            this._psFish[index].Anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER;
            this._psFish[index].PlayAnim("ByCatch1");

            this._goFishColorH[index].SetActive(false);
            this._goFishColorT[index].transform.localPosition = new Vector3(-134.5f, 0, -1f);
            this._psFishColor[index].Anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT;
            this._psFishColor[index].PlayAnim("ByCatch1");
        }

        /// <summary>
        /// Places the fish at pos with both layers anchored bottom-left and plays ByCatch2.
        /// </summary>
        public void byCatch2(int index, Vector3 pos)
        {
            this._psFish[index].StopAnim();
            this._psFishColor[index].StopAnim();

            this._goFish[index].transform.localPosition = pos;

            this._goFishH[index].SetActive(false);
            this._goFishT[index].transform.localPosition = new Vector3(-225.5f, -171.5f, 0);
            this._psFish[index].Anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT;
            this._psFish[index].PlayAnim("ByCatch2");

            this._goFishColorH[index].SetActive(false);
            this._goFishColorT[index].transform.localPosition = new Vector3(-225.5f, -171.5f, -1f);
            this._psFishColor[index].Anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT;
            this._psFishColor[index].PlayAnim("ByCatch2");
        }

        public void setMyPos(int index, Vector3 pos)
        {
            this._pos[index] = pos;
        }

        public Vector3 getMyPos(int index)
        {
            return this._pos[index];
        }

        public void setValue(int index, Vector3 val)
        {
            this._value[index] = val;
        }

        public Vector3 getValue(int index)
        {
            return this._value[index];
        }

        public void setMass(int index , float ma)
        {
            this._mass[index] = ma;
        }

        public float getMass(int index)
        {
            return this._mass[index];
        }

        public void setTarget(int index ,Vector3 pos)
        {
            this._targetPos[index] = pos;
        }

        public Vector3 getTarget(int index)
        {
            return this._targetPos[index];
        }

        /// <summary>
        /// Parks every fish at (-1000, 0, 2), stops both animations and frees it; heads stay as
        /// they are until play is called.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < FISHCOUNT; i++)
            {
                this._goFish[i].transform.localPosition = new Vector3(-1000, 0, 2);
                this._psFish[i].StopAnim();
                this._psFishColor[i].StopAnim();
                _catchState[i] = false;
            }
        }
        #endregion
    }

    // Class__FishNet
    private class FishNet
    {
        #region private object
        /// <summary>
        /// Net object whose animation runs on the FishNet child sprite; it sits at its parked spot
        /// when idle.
        /// </summary>
        private GameObject _Gobj;
        private PackedSprite _psFishNet;
        #endregion

        #region public method
        /// <summary>
        /// Finds the FishNet child sprite and parks the net straight away.
        /// </summary>
        public void Create(GameObject fishNet)
        {
            this._Gobj = fishNet;
            this._psFishNet = this._Gobj.transform.Find("FishNet").gameObject.GetComponent<PackedSprite>();
            this.Reset();
        }

        public void byCatch1(Vector3 pos)
        {
            this._psFishNet.PlayAnim("ByCatch1");
            this._Gobj.transform.localPosition = pos;
        }

        public void byCatch2(Vector3 pos)
        {
            this._psFishNet.PlayAnim("ByCatch2");
            this._Gobj.transform.localPosition = pos;
        }

        public void fail(Vector3 pos)
        {
            this._psFishNet.PlayAnim("Fail");
            this._Gobj.transform.localPosition = pos;
        }

        /// <summary>
        /// Stops the net animation and moves it to (1000, 0, -2).
        /// </summary>
        public void Reset()
        {
            this._psFishNet.StopAnim();
            this._Gobj.transform.localPosition = new Vector3(1000, 0, -2);
        }
        #endregion
    }

    // Class__WaterEffect
    private class WaterEffect
    {
        #region private object
        /// <summary>
        /// Splash effect: _Gobj is moved around, while the WaterEx child sprite is re-anchored and
        /// offset for each animation.
        /// </summary>
        private GameObject _Gobj;
        private GameObject _GobjInner;
        private PackedSprite _psWatchEffect;
        #endregion

        #region public method
        public void Create(GameObject watchEffect)
        {
            this._Gobj = watchEffect;
            this._GobjInner = this._Gobj.transform.Find("WaterEx").gameObject;
            this._psWatchEffect = this._GobjInner.GetComponent<PackedSprite>();
            this.Reset();
        }

        /// <summary>
        /// Anchors the splash middle-left at x -416 inside its parent and places the parent at pos
        /// + (70, 18), matching the fish offset in Fish.byCatch1.
        /// </summary>
        public void byCatch1(Vector3 pos)
        {
            this._psWatchEffect.Anchor = SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT;
            this._GobjInner.transform.localPosition = new Vector3(-416f, 0, 0);
            this._psWatchEffect.PlayAnim("ByCatch1");
            this._Gobj.transform.localPosition = pos + new Vector3(70f, 18f, 0);
        }

        public void byCatch2(Vector3 pos)
        {
            this._psWatchEffect.Anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER;
            this._GobjInner.transform.localPosition = new Vector3(0, -226f, 0);
            this._psWatchEffect.PlayAnim("ByCatch2");
            this._Gobj.transform.localPosition = pos;
        }

        /// <summary>
        /// Stops the splash and parks it at (-1000, 0, -3).
        /// </summary>
        public void Reset()
        {
            this._psWatchEffect.StopAnim();
            this._Gobj.transform.localPosition = new Vector3(-1000, 0, -3);
        }
        #endregion
    }

    // Class__ScoreBoard
    private class ScoreBoard
    {
        #region private object
        /// <summary>
        /// Holds the two anchors where score displays are attached: one for the pop-up points and
        /// one for the running total.
        /// </summary>
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private GameObject _anchorTotalScore;
        #endregion

        #region get & set method
        public GameObject anchorJumpScore
        {
            get
            {
                return this._anchorJumpScore;
            }
        }

        public GameObject anchorTotalScore
        {
            get
            {
                return this._anchorTotalScore;
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// Looks up AnchorJumpScore and AnchorTotalScore under the board object.
        /// </summary>
        public void Create(GameObject scoreboard)
        {
            this._Gobj = scoreboard;
            this._anchorJumpScore = this._Gobj.transform.Find("AnchorJumpScore").gameObject;
            this._anchorTotalScore = this._Gobj.transform.Find("AnchorTotalScore").gameObject;
            this.Reset();
        }

        public void Reset()
        {
        }
        #endregion
    }
    #endregion
}

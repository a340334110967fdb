/*
 * Runs a five-round penalty-kick bonus game. The player taps one of five goal targets, then stops
 * a sweeping power bar whose marker position picks a normal, ice or fire shot. The ChangeStep
 * coroutine then plays the kick, the keeper's reaction, the ball's path and the score display with
 * HOTween tweens. Whether each shot goes in, and what it scores, comes from the reward object's
 * per-round tables, not from the player's input. TouchAction and ChangeStep share state through
 * m_state, isChoice, _selectIndex, kindball and round, and the nested Ball reads the static
 * IsEnter and IsCatchFly fields set at each kick. Init, which calls Create once, must come before
 * Play; after the fifth round End reports the result, and Close releases the reward object.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class cs_BonusGameSoccer : cs_AbstractBonusGameBase
{
    /// <summary>
    /// Reward object, built fresh in Init and set to null in Close. Its gameRule1 and gameRule2
    /// arrays, indexed by round, decide each kick's outcome and score, so no kick can run after
    /// Close until Init is called again.
    /// </summary>
    cs_BonusRewardSoccer _bonusRewardSoccer;
    /// <summary>
    /// Steps of the game, stored as ints in m_state and passed as raw ints elsewhere. NPC.act
    /// matches 1, 3, 4 and 10 (atk, move, idol, def), and kindball uses 6 to 9 (miss, fireball,
    /// iceball, normal). Renumbering a member therefore changes animations and scoring without any
    /// compile error.
    /// </summary>
    private enum action
    {
        start = 0,
        atk = 1,
        choice = 2,
        move = 3,
        idol = 4,
        score = 5,
        miss = 6,
        fireball = 7, // fire
        iceball = 8, // ice
        normal = 9,
        def = 10,
        gameover = 11,
    }
    /// <summary>
    /// Wraps the Player or Enemy scene object and drives its sprite animations by name. StopAnim
    /// runs before each PlayAnim, so the new clip starts even while another one is playing.
    /// </summary>
    private class NPC
    {

        public GameObject _go = null;
        private PackedSprite _SPsprite = null;

        public NPC()
        {
        }

        /// <summary>
        /// Only objects named exactly Player or Enemy are taken. Any other name leaves _go and
        /// _SPsprite null, and act or reset would then throw. A missing PackedSprite is added at
        /// run time, with a log line, so later PlayAnim calls always have a component to act on.
        /// </summary>
        public void create(GameObject GO)
        {
            if (GO.name.Equals("Player"))
            {
                _go = GO;
                _SPsprite = _go.GetComponent<PackedSprite>();
                if (_SPsprite == null)
                {
                    Debug.Log("could not find the PackedSprite");
                    _SPsprite = _go.AddComponent<PackedSprite>();
                }
            }
            if (GO.name.Equals("Enemy"))
            {
                _go = GO;
                _SPsprite = _go.GetComponent<PackedSprite>();
                if (_SPsprite == null)
                {
                    Debug.Log("could not find the PackedSprite");
                    _SPsprite = _go.AddComponent<PackedSprite>();
                }
            }
        }
        /// <summary>
        /// Case 1 (atk) plays attack and case 4 (idol) plays idol. Case 3 (move) and every other
        /// number change nothing, so the current clip keeps running.
        /// </summary>
        public void act(int type)
        {
            switch (type)
            {
                case 1:
                    _SPsprite.StopAnim();
                    _SPsprite.PlayAnim("attack");
                    break;
                case 3:
                    break;
                case 4:
                    _SPsprite.StopAnim();
                    _SPsprite.PlayAnim("idol");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only type 10 (def) reacts. str must be catch1, catch2, catch3, fail1 or fail2 for a clip
        /// to start; any other string leaves the current clip running. The checks are separate ifs,
        /// but because the names differ, at most one matches.
        /// </summary>
        public void act(int type, string str)
        {
            switch (type)
            {
                case 10:
                    if (str == "catch1")
                    {
                        _SPsprite.StopAnim();
                        _SPsprite.PlayAnim("catch1");
                    }
                    if (str == "catch2")
                    {
                        _SPsprite.StopAnim();
                        _SPsprite.PlayAnim("catch2");
                    }
                    if (str == "catch3")
                    {
                        _SPsprite.StopAnim();
                        _SPsprite.PlayAnim("catch3");
                    }
                    if (str == "fail1")
                    {
                        _SPsprite.StopAnim();
                        _SPsprite.PlayAnim("fail1");
                    }
                    if (str == "fail2")
                    {
                        _SPsprite.StopAnim();
                        _SPsprite.PlayAnim("fail2");
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Selects idol and then stops it, leaving the sprite held on that clip instead of
        /// animating; ChangeStep calls this on both characters before game over.
        /// </summary>
        public void reset()
        {
            _SPsprite.PlayAnim("idol");
            _SPsprite.StopAnim();
        }
    }//end NPC

    /// <summary>
    /// Holds the five ball icons that record each round's result (one per round, filled by index 0
    /// to 4), plus the two anchor objects under which score numbers are parented.
    /// </summary>
    private class ScoreBoard
    {
        private GameObject _Gobj = null;
        private GameObject _anchorJumpScore = null;
        private GameObject _anchorTotalScore = null;
        private GameObject[] _ballIconArray = new GameObject[5];

        public ScoreBoard()
        {
        }
        public GameObject anchorJumpScore
        {
            get { return _anchorJumpScore; }
        }
        public GameObject anchorTotalScore
        {
            get { return _anchorTotalScore; }
        }
        /// <summary>
        /// Expects children AnchorJumpScore, AnchorTotalScore and BallIcon0 to BallIcon4; a missing
        /// child makes Find return null and the following .gameObject throw. The Reset at the end
        /// puts every icon in its unplayed state before the first round.
        /// </summary>
        public void Create(GameObject scoreboard)
        {
            _Gobj = scoreboard;
            _anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
            _anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;

            for (int i = 0; i < _ballIconArray.Length; i++)
            {
                _ballIconArray[i] = _Gobj.transform.Find("BallIcon" + i.ToString()).gameObject;
            }
            Reset();
        }
        /// <summary>
        /// index is round minus one, so 0 to 4; any other value throws on the array. The icon is
        /// first made fully transparent and given animation argument 1 for a goal or 0 for a miss,
        /// then faded to opaque over 1.5 seconds.
        /// </summary>
        public void ShowBallIcon(int index, bool flag)
        {
            _ballIconArray[index].SetActive(true);
            _ballIconArray[index].GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0f);
            if (flag)
            {
                _ballIconArray[index].GetComponent<PackedSprite>().PlayAnim("BallIcon", 1);
            }
            else
            {
                _ballIconArray[index].GetComponent<PackedSprite>().PlayAnim("BallIcon", 0);
            }
            HOTween.To(_ballIconArray[index].GetComponent<PackedSprite>(), 1.5f, "Color", new Color(1f, 1f, 1f, 1f));
        }
        /// <summary>
        /// Argument 2 is the state shown for a round not yet played; both Create and the outer
        /// Reset rely on it to clear the board.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < _ballIconArray.Length; i++)
            {
                _ballIconArray[i].GetComponent<PackedSprite>().PlayAnim("BallIcon", 2);
            }
        }
    }//end ScoreBoard

    /// <summary>
    /// Owns the ball object, its shadow and the fire or ice trail group. It turns a target index
    /// plus a place keyword into HOTween paths. The outer class calls play, PlayBallEx,
    /// sigeForMiddle, reset and display in the order each phase of a kick needs.
    /// </summary>
    private class Ball
    {
        public GameObject _go = null;
        private PackedSprite _SPsprite = null;
        private GameObject _goShadow = null;

        private Holoville.HOTween.HOTween htBall;

        private GameObject _ballEx = null;// Ball root
        private GameObject _exBall = null;//ball
        private GameObject _exGroup = null;//L,M,S
        private GameObject _iceBg = null;
        /// <summary>
        /// Indexed 0 to 2 for Ex_L, Ex_M and Ex_S: _allEx holds the trail pieces, the next two
        /// arrays their positions in the fire and ice layouts, and _exLocalSize the fixed scales
        /// applied once in Init.
        /// </summary>
        private GameObject[] _allEx = new GameObject[3];
        private Vector3[] _exFirePos = new Vector3[3];
        private Vector3[] _exIcePos = new Vector3[3];
        private Vector3[] _exLocalSize = new Vector3[3];
        /// <summary>
        /// Multiplier on the angle the trail group tilts to in flight. TouchAction sets 0.6 for
        /// targets 3 and 4 and 1 otherwise; for example, ballAniData3 tilts to 180 + 30 × 0.6 = 198
        /// degrees.
        /// </summary>
        public float inverseScale = 1f;
        public Ball()
        {
        }

        /// <summary>
        /// GO must be named BallTmp and have children Ball, BallShdow and ExGroup. ExGroup is kept
        /// as _ballEx and also passed to Init, where it becomes _exGroup, so both fields refer to
        /// the same object. ResetExBall needs Init's lookups, which is why it runs after Init.
        /// </summary>
        public void create(GameObject GO)
        {
            if (GO.name.Equals("BallTmp"))
            {
                _go = GO;
                _SPsprite = _go.transform.Find("Ball").GetComponent<PackedSprite>();
                _goShadow = _go.transform.Find("BallShdow").gameObject;
                _ballEx = _go.transform.Find("ExGroup").gameObject;
                Init(_SPsprite.gameObject, _ballEx);
                ResetExBall();
            }
        }
        /// <summary>
        /// Looks up the ice background and the three trail pieces under Go_ex, fills the fire, ice
        /// and scale tables, and applies the scales. It must run before PlayBallEx or ResetExBall,
        /// both of which read these arrays.
        /// </summary>
        public void Init(GameObject Go_ball, GameObject Go_ex)
        {
            _exBall = Go_ball;
            _exGroup = Go_ex;
            _iceBg = _exGroup.transform.Find("Ex_IceBg").gameObject;
            _allEx[0] = _exGroup.transform.Find("Ex_L").gameObject;
            _allEx[1] = _exGroup.transform.Find("Ex_M").gameObject;
            _allEx[2] = _exGroup.transform.Find("Ex_S").gameObject;

            _exFirePos[0] = new Vector3(0f, 115f, -3f);
            _exFirePos[1] = new Vector3(0f, 250f, -2f);
            _exFirePos[2] = new Vector3(0f, 340f, -1f);

            _exIcePos[0] = new Vector3(0f, 0f, -3f);
            _exIcePos[1] = new Vector3(0f, 200f, -2f);
            _exIcePos[2] = new Vector3(0f, 340f, -1f);

            _exLocalSize[0] = new Vector3(2.8f, 2.8f, 2.8f);
            _exLocalSize[1] = new Vector3(1.5f, 1.5f, 1.5f);
            _exLocalSize[2] = new Vector3(0.8f, 0.8f, 0.8f);
            for (int i = 0; i < _allEx.Length; i++)
            {
                _allEx[i].transform.localScale = _exLocalSize[i];
            }
        }
        /// <summary>
        /// place "floor" replays the ball rolling on after it beats the keeper, and "catchfly"
        /// sends it off after a deflection. Any other value (ChangeStep passes "non") flies it from
        /// the kick spot to the chosen target. The object is activated first because display leaves
        /// it hidden.
        /// </summary>
        public void play(int index, string place)
        {
            _go.SetActive(true);
            int t_index = index;
            if (place == "floor")
            {
                followingPathForFloor(t_index);
            }
            else if (place == "catchfly")
            {
                followingCatchFly(t_index);
            }
            else
            {
                followingPath(t_index);
            }
        }
        /// <summary>
        /// Always starts an endless spin of the ball sprite, a relative -180 degrees every 0.15 s,
        /// restarting each loop. Type 9 (normal) stops there. Types 7 and 8 play their sounds and
        /// are mapped to 0 (fire) and 1 (ice); the ball sprite's PlayAnim then receives 0 and type
        /// + 1, and the trail uses layout 0 or 1.
        /// </summary>
        public void PlayBallEx(int type)
        {
            HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));

            if (type.Equals(9)) { return; }

            if (type.Equals(7)) { cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 5)); type = 0; }
            if (type.Equals(8)) { cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 6)); type = 1; }

            _exBall.GetComponent<PackedSprite>().PlayAnim(0, type + 1);
            _exGroup.SetActive(true);
            // Every trail piece is restarted, and the middle piece (i == 1) starts from 5 instead
            // of 0, which offsets it from the other two. Fire hides the ice background and uses
            // _exFirePos; ice shows it and uses _exIcePos. For example, ice puts Ex_L at the group
            // origin, where fire puts it 115 higher.
            for (int i = 0; i < _allEx.Length; i++)
            {
                _allEx[i].SetActive(true);
                _allEx[i].GetComponent<PackedSprite>().StopAnim();
                int t_i = 0;
                if (i == 1) { t_i = 5; }
                _allEx[i].GetComponent<PackedSprite>().PlayAnim(type, t_i);
                if (type == 0)
                {
                    _iceBg.SetActive(false);
                    _allEx[i].transform.localPosition = _exFirePos[i];
                }
                else if (type == 1)
                {
                    _iceBg.SetActive(true);
                    _allEx[i].transform.localPosition = _exIcePos[i];
                }
            }
        }

        /// <summary>
        /// Kills the spin started by PlayBallEx before writing the rotation, because a running
        /// looping tween would keep overwriting it. The group is turned to 180 degrees about z, the
        /// base angle that the ballAniData tilt targets add to.
        /// </summary>
        private void ResetExBall()
        {
            HOTween.Kill(_exBall.transform);
            _exBall.GetComponent<PackedSprite>().PlayAnim(0, 0);
            _exBall.gameObject.transform.localRotation = Quaternion.identity;
            _exBall.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            _exBall.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            _ballEx.gameObject.transform.eulerAngles = new Vector3(0f, 0f, 180f);
            _ballEx.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

            for (int i = 0; i < _allEx.Length; i++)
            {
                _allEx[i].GetComponent<PackedSprite>().StopAnim();
            }
        }

        /// <summary>
        /// Puts the ball at the kick spot (0, -280), which is also the first point of every
        /// followingPath curve, with its shadow 40 below at scale 0.8 and the trail group hidden.
        /// The ball object itself is left active.
        /// </summary>
        public void reset()
        {
            ResetExBall();
            _ballEx.SetActive(false);
            _go.SetActive(true);
            _go.transform.localPosition = new Vector3(0f, -280f, -6f);
            _go.transform.localScale = new Vector3(1f, 1f, 1f);
            _goShadow.SetActive(true);
            _goShadow.transform.localPosition = new Vector3(0f, -40f, _goShadow.transform.localPosition.z);
            _goShadow.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        /// <summary>
        /// Same as reset, then hides the ball. ChangeStep uses this to take the ball off screen
        /// between phases of a kick.
        /// </summary>
        public void display()
        {
            reset();
            _go.SetActive(false);
        }

        /// <summary>
        /// Replays the ball after a goal, starting near where followingPath ended for the same
        /// index, with z fixed at 1. Each index has three joined three-point curves; 0 and 4 mirror
        /// each other in x, as do 1 and 3, and 2 sits near the middle. Indices 0, 1 and 2 spin by
        /// -180 and 3 and 4 by +180. Indices 0 and 4 use floorPathData3 and the rest use
        /// floorPathData2.
        /// </summary>
        private void followingPathForFloor(int p)
        {
            _go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            float tz = 1f;
            if (p == 0)
            {
                _go.transform.localPosition = new Vector3(-316.8f, 122f, tz);
                Vector3[] path = { new Vector3(-316.8f, 122f, tz), new Vector3(-262f, 177f, tz), new Vector3(-192f, 120f, tz), //1
											   		new Vector3(-192f, 120f, tz), new Vector3(-149f, 116f, tz), new Vector3(-122.5f, 128f, tz), //2
											   		new Vector3(-122.5f, 128f, tz), new Vector3(-97.5f, 140f, tz), new Vector3(-55f, 110f, tz), };//3
                HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                floorPathData3(path);
            }
            if (p == 1)
            {
                _go.transform.localPosition = new Vector3(-155f, 253f, tz);
                Vector3[] path = { new Vector3(-155f, 253f, tz ), new Vector3(-100, 305f, tz ), new Vector3(-48.5f, 137f, tz ), 
											   		new Vector3(-48.5f, 137f, tz ), new Vector3(15.2f, 180f, tz ), new Vector3(88.5f, 113f, tz ), 
											   		new Vector3(88.5f, 113f, tz ), new Vector3(155.5f, 140f, tz ), new Vector3(189f, 100f, tz ) };
                HOTween.To(_exBall.transform, 0.1f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                floorPathData2(path);
            }
            if (p == 2)
            {
                _go.transform.localPosition = new Vector3(55f, 145f, tz);
                Vector3[] path = { new Vector3(55f, 145f, tz ), new Vector3(149f, 267f, tz ), new Vector3(210f, 112f, tz ), 
											   		new Vector3(210f, 112f, tz ), new Vector3(274f, 185f, tz ), new Vector3(314f, 118f, tz ), 
											   		new Vector3(314f, 118f, tz ), new Vector3(335f, 148f, tz ), new Vector3(363f, 120f, tz )};
                HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                floorPathData2(path);
            }
            if (p == 3)
            {
                _go.transform.localPosition = new Vector3(155f, 253f, tz);
                Vector3[] path = { new Vector3(155f, 253f, tz ), new Vector3(100, 305f, tz ), new Vector3(48.5f, 137f, tz ), 
											   		new Vector3(48.5f, 137f, tz ), new Vector3(-15.2f, 180f, tz ), new Vector3(-88.5f, 113f, tz ), 
											   		new Vector3(-88.5f, 113f, tz ), new Vector3(-155.5f, 140f, tz ), new Vector3(-189f, 100f, tz ) };
                HOTween.To(_exBall.transform, 0.1f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                floorPathData2(path);
            }
            if (p == 4)
            {
                _go.transform.localPosition = new Vector3(316.8f, 122f, tz);
                Vector3[] path = { new Vector3(316.8f, 122f, tz ), new Vector3(262f, 177f, tz ), new Vector3(192f, 120f, tz ), //1
											   new Vector3(192f, 120f, tz ), new Vector3(149f, 116f, tz ), new Vector3(122.5f, 128f, tz ), //2
											   new Vector3(122.5f, 128f, tz ), new Vector3(97.5f, 140f, tz ), new Vector3(55f, 110f, tz ) };//3
                HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                floorPathData3(path);
            }
        }
        /// <summary>
        /// Flies the ball from the kick spot through a bend point to the target. z is read from the
        /// current position, so it keeps the -6 that reset set. Each index has its own ballAniData
        /// because shadow timing and trail tilt differ per target.
        /// </summary>
        private void followingPath(int p)
        {
            float tz = _go.transform.localPosition.z;
            if (p == 0)
            {
                Vector3[] path = { new Vector3(0f, -280f, tz), new Vector3(-110f, -11f, tz), new Vector3(-315f, 130f, tz) };
                ballAniData0(path);
            }
            if (p == 1)
            {
                Vector3[] path = { new Vector3(0f, -280f, tz), new Vector3(0f, 20f, tz), new Vector3(-150f, 258f, tz) };
                ballAniData1(path);
            }
            if (p == 2)
            {
                Vector3[] path = { new Vector3(0f, -280f, tz), new Vector3(170f, -78f, tz), new Vector3(0f, 135f, tz) };
                ballAniData2(path);
            }
            if (p == 3)
            {
                Vector3[] path = { new Vector3(0f, -280f, tz), new Vector3(187f, -41f, tz), new Vector3(153f, 264f, tz) };
                ballAniData3(path);
            }
            if (p == 4)
            {
                Vector3[] path = { new Vector3(0f, -280f, tz), new Vector3(230f, -20f, tz), new Vector3(306f, 139f, tz) };
                ballAniData4(path);
            }
        }

        /// <summary>
        /// Three sequences play at once: s moves the ball along the curve in 0.5 s while shrinking
        /// it to 0.8, s2 moves the shadow, and s3 tilts the trail group. The shadow goes to the
        /// kick height (-280) in 0.25 s, then to its start y minus 30. Both targets are computed at
        /// call time, so from reset's -40 the second target is -70. The group turns to 180 + 60 ×
        /// inverseScale, which is 240 for this left target.
        /// </summary>
        private void ballAniData0(Vector3[] pathList)
        {
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s2 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s3 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s.Append(t);
            Tweener t2 = HOTween.To(_goShadow.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0f, pathList[0].y, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Ease(EaseType.Linear));
            Tweener t3 = HOTween.To(_goShadow.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0f, _goShadow.transform.localPosition.y - 30f, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s2.Append(t2);
            s2.Append(t3);
            Tweener t4 = HOTween.To(_ballEx.transform, 0.5f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 180f + (60f * inverseScale))).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s3.Append(t4);

            s.Play();
            s2.Play();
            s3.Play();
            HOTween.showPathGizmos = true;
        }//VO1

        /// <summary>
        /// Like ballAniData0, but the shadow makes a single 0.5 s move to the kick height, and the
        /// trail tilts by 30 × inverseScale, reaching 210 degrees for this target.
        /// </summary>
        private void ballAniData1(Vector3[] pathList)
        {
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s2 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s3 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s.Append(t);
            Tweener t2 = HOTween.To(_goShadow.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, pathList[0].y, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Ease(EaseType.Linear));
            s2.Append(t2);
            Tweener t4 = HOTween.To(_ballEx.transform, 0.5f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 180f + (30f * inverseScale))).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s3.Append(t4);

            s.Play();
            s2.Play();
            s3.Play();
            HOTween.showPathGizmos = true;
        } //VO2
        /// <summary>
        /// The shadow drops to -120 in 0.4 s, then rises to -60 in 0.1 s, matching the ball's 0.5 s
        /// flight to the goal centre. The tilt is 70 × inverseScale, so 250 degrees with
        /// inverseScale 1.
        /// </summary>
        private void ballAniData2(Vector3[] pathList)
        {
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s2 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s3 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s.Append(t);
            Tweener t2 = HOTween.To(_goShadow.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(0f, -120f, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Ease(EaseType.Linear));
            s2.Append(t2);
            Tweener t3 = HOTween.To(_goShadow.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(0f, -60f, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Ease(EaseType.Linear));
            s2.Append(t3);
            Tweener t4 = HOTween.To(_ballEx.transform, 0.5f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 180f + (70f * inverseScale))).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s3.Append(t4);

            s.Play();
            s2.Play();
            s3.Play();
            HOTween.showPathGizmos = true;
        } //VO3
        /// <summary>
        /// Mirror of ballAniData1 for target 3. With the inverseScale of 0.6 that TouchAction sets,
        /// the trail tilts only to 198 degrees.
        /// </summary>
        private void ballAniData3(Vector3[] pathList)
        {
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s2 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s3 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s.Append(t);
            Tweener t2 = HOTween.To(_goShadow.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(0f, pathList[0].y, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Ease(EaseType.Linear));
            s2.Append(t2);
            Tweener t4 = HOTween.To(_ballEx.transform, 0.5f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 180f + (30f * inverseScale))).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s3.Append(t4);

            s.Play();
            s2.Play();
            s3.Play();
            HOTween.showPathGizmos = true;
        } //VO4

        /// <summary>
        /// The shadow's second leg depends on the round's outcome, read from the outer class's
        /// statics, so ChangeStep must set IsEnter and IsCatchFly before calling play. From -40 the
        /// shadow first moves to -160, then back to -40 on a goal, to -130 when the ball flies off,
        /// or to -70 when it is held. The tilt tween lasts 0.6 s, longer than the 0.5 s flight.
        /// </summary>
        private void ballAniData4(Vector3[] pathList)
        {
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s2 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s3 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s.Append(t);
            Tweener t2 = HOTween.To(_goShadow.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0f, _goShadow.transform.localPosition.y - 120f, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Ease(EaseType.Linear));
            float tmpy = 0f;
            if (!cs_BonusGameSoccer.IsEnter)
            {
                tmpy = (cs_BonusGameSoccer.IsCatchFly == 1) ? 90f : 30f;
            }
            Tweener t3 = HOTween.To(_goShadow.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0f, _goShadow.transform.localPosition.y - tmpy, _goShadow.transform.localPosition.z)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s2.Append(t2);
            s2.Append(t3);
            Tweener t4 = HOTween.To(_ballEx.transform, 0.6f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 180f + (30f * inverseScale))).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s3.Append(t4);

            s.Play();
            s2.Play();
            s3.Play();
            HOTween.showPathGizmos = true;
        }//VO5
        /// <summary>
        /// The nine points are split into three curves played back to back: 0.8 s at scale 0.7,
        /// then 0.3 s at 0.65, then 0.2 s at 0.6, 1.3 s in all. The shadow is snapped to minus the
        /// start y minus 32, then follows a 1 s path whose points are minus the start y minus 72
        /// and -30. For index 1, with start y 253, that is a snap to -285 and a path through -325
        /// and -30.
        /// </summary>
        private void floorPathData2(Vector3[] pathList)
        {
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s2 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path1 = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.8f, new TweenParms().Prop("localPosition", new PlugVector3Path(path1)).Prop("localScale", new Vector3(0.7f, 0.7f, 0.7f)).Ease(EaseType.Linear));

            Vector3[] path2 = {new Vector3(_goShadow.transform.localPosition.x, -pathList[0].y - 72f, _goShadow.transform.localPosition.z),new Vector3(_goShadow.transform.localPosition.x,-30f,_goShadow.transform.localPosition.z)};
            _goShadow.transform.localPosition = new Vector3(_goShadow.transform.localPosition.x,-pathList[0].y - 32f,_goShadow.transform.localPosition.z);
            Tweener t2 = HOTween.To(_goShadow.transform, 1f, new TweenParms().Prop("localPosition", new PlugVector3Path(path2)).Ease(EaseType.Linear));

            Vector3[] path3 = { pathList[3], pathList[4], pathList[5] };
            Tweener t3 = HOTween.To(_go.transform, 0.3f, new TweenParms().Prop("localPosition", new PlugVector3Path(path3)).Prop("localScale", new Vector3(0.65f, 0.65f, 0.65f)).Ease(EaseType.Linear));
            Vector3[] path4 = { pathList[6], pathList[7], pathList[8] };
            Tweener t4 = HOTween.To(_go.transform, 0.2f, new TweenParms().Prop("localPosition", new PlugVector3Path(path4)).Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Ease(EaseType.Linear));
            s.Append(t);
            s.Append(t3);
            s.Append(t4);
            s2.Append(t2);
            s.Play();
            s2.Play();
            HOTween.showPathGizmos = true;
        }//floor1

        /// <summary>
        /// Same three-part split as floorPathData2, but at a constant scale of 0.8 and lasting 0.5,
        /// 0.3 and 0.2 s. Meanwhile the shadow follows a 0.5 s path through y -110 and -40.
        /// </summary>
        private void floorPathData3(Vector3[] pathList)
        {
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Holoville.HOTween.Sequence s2 = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));

            Vector3[] path1 = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path1)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            Vector3[] path3 = { pathList[3], pathList[4], pathList[5] };
            Tweener t3 = HOTween.To(_go.transform, 0.3f, new TweenParms().Prop("localPosition", new PlugVector3Path(path3)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            Vector3[] path4 = { pathList[6], pathList[7], pathList[8] };
            Tweener t4 = HOTween.To(_go.transform, 0.2f, new TweenParms().Prop("localPosition", new PlugVector3Path(path4)).Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f)).Ease(EaseType.Linear));
            s.Append(t);
            s.Append(t3);
            s.Append(t4);

            Vector3[] path2 = { new Vector3(_goShadow.transform.localPosition.x, -110f, _goShadow.transform.localPosition.z), new Vector3(_goShadow.transform.localPosition.x, -40f, _goShadow.transform.localPosition.z) };
            Tweener t2 = HOTween.To(_goShadow.transform, 0.5f, new TweenParms().Prop("localPosition", new PlugVector3Path(path2)).Ease(EaseType.Linear));
            s2.Append(t2);

            s.Play();
            s2.Play();
            HOTween.showPathGizmos = true;
        }//floor2

        /// <summary>
        /// Used for a middle goal with a normal ball, where no flight is shown: the ball appears
        /// directly at the goal centre (0, 135). The trail ball shrinks to 0.65 while spinning
        /// without end. After a 0.5 s delay, a second tween moves it 50 lower and sets its rotation
        /// over 0.5 s.
        /// </summary>
        public void sigeForMiddle()
        {
            _go.transform.localPosition = new Vector3(0f, 135f, _go.transform.localPosition.z);
            _go.SetActive(true);
            //ex
            HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("localScale", new Vector3(0.65f, 0.65f, 0.65f)).Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
            TweenParms TP_t = new TweenParms();
            TP_t.Prop("localPosition", new Vector3(_exBall.transform.localPosition.x, _exBall.transform.localPosition.y - 50f, _exBall.transform.localPosition.z));
            TP_t.Prop("rotation", new Vector3(0f, 0f, -270f + Time.deltaTime));
            TP_t.Delay(0.5f);
            HOTween.To(_exBall.transform, 0.5f, TP_t);
        }

        /// <summary>
        /// Sends the ball off after a deflection, for the side targets only. There is no branch for
        /// 2, and ChangeStep never requests catchfly for the middle target. Random.Range with ints
        /// returns -50 to 49, so the end x of targets 1 and 3 shifts by -150 to 147; for example,
        /// tRndX 10 ends index 1 at x -151. Indices 0 and 4 move sideways and use the slower
        /// catchFlyData.
        /// </summary>
        private void followingCatchFly(int p)
        {
            float tz = _go.transform.localPosition.z;
            float tRndX = 0f;
            tRndX = Random.Range(-50, 50);
            if (p == 0)
            {
                Vector3[] path = { new Vector3(-296f, 149f, tz), new Vector3(-488f, 127f, tz), new Vector3(-690f, 78f, tz) };
                HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                catchFlyData(path);
            }
            if (p == 1)
            {
                Vector3[] path = { new Vector3(-151f, 286f, tz), new Vector3(-166f, 376f, tz), new Vector3(-181f + tRndX * 3f, 479f, tz) };
                HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                catchFlyData2(path);
            }
            if (p == 3)
            {
                Vector3[] path = { new Vector3(151f, 286f, tz), new Vector3(166f, 376f, tz), new Vector3(181f + tRndX * 3f, 479f, tz) };
                HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                catchFlyData2(path);
            }
            if (p == 4)
            {
                Vector3[] path = { new Vector3(296f, 149f, tz), new Vector3(488f, 127f, tz), new Vector3(690f, 78f, tz) };
                HOTween.To(_exBall.transform, 0.15f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, -180f), true).Loops(-1, LoopType.Restart).Ease(EaseType.Linear));
                catchFlyData(path);
            }

        }

        /// <summary>
        /// Snaps the ball to the first point before the 0.3 s curve, so it always starts from the
        /// path start wherever display left it, and shrinks it to 0.75.
        /// </summary>
        private void catchFlyData(Vector3[] pathList)
        {
            _go.transform.localPosition = pathList[0];
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.3f, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Prop("localScale", new Vector3(0.75f, 0.75f, 0.75f)).Ease(EaseType.Linear));
            s.Append(t);
            s.Play();
            HOTween.showPathGizmos = true;
        }
        /// <summary>
        /// Same as catchFlyData at twice the speed (0.15 s), used for the steeper upward paths of
        /// targets 1 and 3.
        /// </summary>
        private void catchFlyData2(Vector3[] pathList)
        {
            _go.transform.localPosition = pathList[0];
            Holoville.HOTween.Sequence s = new Holoville.HOTween.Sequence(new SequenceParms().AutoKill(true));
            Vector3[] path = { pathList[0], pathList[1], pathList[2] };
            Tweener t = HOTween.To(_go.transform, 0.15f, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Prop("localScale", new Vector3(0.75f, 0.75f, 0.75f)).Ease(EaseType.Linear));
            s.Append(t);
            s.Play();
            HOTween.showPathGizmos = true;
        }
    }//end Ball

    private ScoreBoard _scoreBoard = null;
    private NPC _player = null;
    private NPC _enemy = null;
    private Ball _exBall = null;

    /// <summary>
    /// Current action as an int. TouchAction sets it to choice or atk, and the end of ChangeStep's
    /// atk branch sets it to idol or gameover before starting ChangeStep again.
    /// </summary>
    private int m_state;

    private GameObject _helpGobj = null;

    /// <summary>
    /// The power bar group, the marker that sweeps across it and the button pressed to shoot.
    /// closePowerBar parks the group off screen at x 1200 and the marker at x -340.
    /// </summary>
    private GameObject _powerBar = null;
    private GameObject _powerScrolling = null;
    private GameObject _pushPower = null;
    /// <summary>
    /// One sprite per target, found as HitPointBoard/HitPoint0 to HitPoint4. The digit after the
    /// eight-letter prefix is what TouchAction parses into _selectIndex.
    /// </summary>
    private PackedSprite[] _target = new PackedSprite[5];

    private GameObject _resultsBoard = null;
    private GameObject _goalsEffect = null;
    private GameObject _highlight = null;

    private GameObject _totalScore = null;
    private GameObject _attackEffect = null;
    private PackedSprite[] _attackAni = new PackedSprite[2];
    private GameObject _catchEffect = null;
    private GameObject _ballEffect = null;
    private GameObject _ballEffect2 = null;
    private GameObject _handEffect = null;

    /// <summary>
    /// Created once in Create and reused afterwards: openPowerBar and showCatchAni add properties
    /// to these same objects on every call instead of making new ones.
    /// </summary>
    private Holoville.HOTween.TweenParms[] TP_poswerBar = null;
    private Holoville.HOTween.TweenParms[] TP_catch = null;
    /// <summary>
    /// Most recent keeper dive sequence built by swoopData; it is set to kill itself when it
    /// completes.
    /// </summary>
    private Holoville.HOTween.Sequence seq;

    /// <summary>
    /// In both arrays, element 0 is a local position and element 1 is a set of Euler angles.
    /// Targets 3 and 4 move the keeper to (140, 30), turned 180 degrees about y. setOrangeEnemy
    /// puts it back at (-136, 30) unrotated, the same spot resetSwoop and resetCatchAni use.
    /// </summary>
    private Vector3[] setRightEnemy = new Vector3[2];
    private Vector3[] setOrangeEnemy = new Vector3[2];

    /// <summary>
    /// Rounds played, 0 to 5. It is incremented in the atk step before the kick animates, so
    /// showScore2 reads round - 1 as the current round's index.
    /// </summary>
    private int round = 0;
    /// <summary>
    /// Running sum of the gameRule2 values for the rounds played; each value is added whether or
    /// not the shot scored.
    /// </summary>
    private int totalScore = 0;

    /// <summary>
    /// 0 or 1, drawn at each kick. A value of 1 makes a saved side shot fly off instead of being
    /// held, and shortens the keeper's dive to 0.4 s. Static, and read directly by the nested Ball
    /// in ballAniData4.
    /// </summary>
    public static int IsCatchFly = 0;

    private GameObject music;

    /// <summary>
    /// The current round's gameRule1 entry; true means the shot goes in. It starts true and is read
    /// by Ball.ballAniData4 as well as by ChangeStep.
    /// </summary>
    private static bool IsEnter = true;
    /// <summary>
    /// False while the player is picking a target and true while the power bar runs; TouchAction
    /// uses it to decide whether a release selects a target or shoots.
    /// </summary>
    private bool isChoice = false;
    private int _selectIndex = 0;
    /// <summary>
    /// Shot kind: 9 normal, 8 ice, 7 fire. whatKindBall sets it from the power bar, and it is
    /// overwritten with 6 (miss) when the keeper stops the ball. It is not reset between rounds, so
    /// it keeps its last value until the next power bar reading.
    /// </summary>
    private int kindball = 9;
    /// <summary>
    /// When the scene starts and Init has not created the game yet, Init runs with fixed
    /// parameters. This still gives the object its reward rules and scene references, and Init in
    /// turn calls Create.
    /// </summary>
    void Start()
    {
        if (!_isCreate)
        {
            int[] test_rp = { 480, 1, 220, 30};
            Init(1, 1, test_rp, 30);
        }
    }
	/// <summary>
	/// Coroutine state machine that drives the game. start records idol; idol waits 1 s and shows
	/// the targets; choice swaps the targets for the power bar; atk plays a whole kick; gameover
	/// calls End. Each later step is launched as a new coroutine through StartCoroutine instead of
	/// by looping here.
	/// </summary>
	IEnumerator ChangeStep(int step)
	{
		int _step = step;
		switch (_step)
		{
            // start only records idol and runs nothing; Play starts the idol step directly.
            case (int)action.start:
				m_state = (int)action.idol;
				yield break;
			case (int)action.idol:
				_player.act((int)action.idol);
				_enemy.act((int)action.idol);
                yield return new WaitForSeconds(1f);
                openTarget();
				yield break;
			case (int)action.atk:
				// The int overload of Random.Range excludes its upper bound, so IsCatchFly is 0 or
				// 1 with equal chance.
				IsCatchFly = Random.Range(0, 2); 
                // Score and outcome are fixed before any animation: gameRule2[round] is added to
                // the totals, gameRule1[round] becomes IsEnter, and round moves on. In the first
                // round, for example, round goes from 0 to 1, and showScore2 later uses index 0.
                int m_score = _bonusRewardSoccer.gameRule2[(round)];
                totalScore = totalScore + m_score;
                _bonusRewardSoccer.AddPlayerGotScore(m_score);

                IsEnter = _bonusRewardSoccer.gameRule1[round];
                round = round + 1;
				// Targets are hidden and the marker is frozen where the player stopped it; the bar
				// is removed 0.5 s later, and isChoice is cleared so the next release picks a
				// target again.
				closeTarget();
				pausePowerBar();
				yield return new WaitForSeconds(0.5f);
				closePowerBar();
                isChoice = false;

                yield return new WaitForSeconds(0.5f);
                _player.act((int)action.atk);
                yield return new WaitForSeconds(0.5f);


                // The kick moment: the burst effect, the flight from the kick spot and, for ice or
                // fire, the trail all start together. PlayBallEx reads kindball as whatKindBall
                // set it in TouchAction.
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4));
                showAttackAni();
                _exBall.play(_selectIndex, "non");
                _exBall.PlayBallEx(kindball);


                // The keeper reacts 0.2 s after the kick, plus the 0.1 s wait that opens each
                // target's branch.
                yield return new WaitForSeconds(0.2f);
                /*
                 * ballFly - ballCatch - ballGet
                 */
                #region LeftTop
                if (_selectIndex == 0)
                {
                    // Side targets 0, 1, 3 and 4 share one pattern. On a goal the keeper plays
                    // fail2. On a save the keeper plays fail2 if the ball flies off and catch3
                    // otherwise, and kindball becomes 6. Then the keeper dives, the catch flash
                    // plays in the shot's colour (or frame 0 on a miss), and the ball either
                    // replays on the floor, flies off, or stays hidden.
                    yield return new WaitForSeconds(0.1f);
                    //catch
                    if (IsEnter == true)
                    {
                        _enemy.act((int)action.def, "fail2");
                    }
                    else
                    {
                        if (IsCatchFly == 1)
                        {
                            _enemy.act((int)action.def, "fail2");//anim
                        }
                        else
                        {
                            _enemy.act((int)action.def, "catch3");//anim						
                        }
                        kindball = 6;
                    }

                    
                    // Target 0 dives with Left: 450 units to the left, with an arc radius of 40.
                    showSwoopAni("Left");
                    yield return new WaitForSeconds(0.2f);
                    showCatchEffect(kindball, "non");
                    _exBall.display();
                    if (IsEnter == true)
                    {
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 7));//FireBall
                        _exBall.play(_selectIndex, "floor");
                    }
                    else
                    {
                        if (IsCatchFly == 1) { _exBall.play(_selectIndex, "catchfly"); }
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8));
                    }
                    showScore(kindball);
                    // After the 0.8 s result display, the flash and ball are cleared, the round is
                    // recorded on the scoreboard, and 1 s later the keeper is stopped and returned
                    // to the rest spot.
                    yield return new WaitForSeconds(0.8f);
                    resetCatchEffect();
                    _exBall.display();
                    showScore2(totalScore, IsEnter);
                    yield return new WaitForSeconds(1f);
                    resetSwoop();
                }
                #endregion
                #region Left
                if (_selectIndex == 1)
                {
                    yield return new WaitForSeconds(0.1f);
                    //catch
                    if (IsEnter == true)
                    {
                        _enemy.act((int)action.def, "fail2");
                    }
                    else
                    {
                        if (IsCatchFly == 1)
                        {
                            _enemy.act((int)action.def, "fail2");//anim
                        }
                        else
                        {
                            _enemy.act((int)action.def, "catch3");//anim						
                        }
                        kindball = 6;
                    }

                    
                    // Target 1 dives with UpLeft: 300 units, with the larger arc radius of 100.
                    showSwoopAni("UpLeft");
                    yield return new WaitForSeconds(0.2f);
                    showCatchEffect(kindball, "non");
                    _exBall.display();
                    if (IsEnter == true)
                    {
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 7));//FireBall
                        _exBall.play(_selectIndex, "floor");
                    }
                    else
                    {
                        if (IsCatchFly == 1) { _exBall.play(_selectIndex, "catchfly"); }
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8));
                    }
                    showScore(kindball);
                    yield return new WaitForSeconds(0.8f);
                    resetCatchEffect();
                    _exBall.display();
                    showScore2(totalScore, IsEnter);
                    yield return new WaitForSeconds(1f);
                    resetSwoop();
                }
                #endregion

                #region RightTop
                if (_selectIndex == 3)
                {
                    // For targets 3 and 4, the keeper is first moved to setRightEnemy and turned
                    // 180 degrees about y, so the same sprite faces the other way.
                    // resetEnemyIdenity undoes this at the end of the branch, before resetSwoop.
                    yield return new WaitForSeconds(0.1f);
                    //catch
                    _enemy._go.transform.localPosition = setRightEnemy[0];
                    _enemy._go.transform.eulerAngles = setRightEnemy[1];
                    if (IsEnter == true)
                    {
                        _enemy.act((int)action.def, "fail2");
                    }
                    else
                    {
                        if (IsCatchFly == 1)
                        {
                            _enemy.act((int)action.def, "fail2");//anim
                        }
                        else
                        {
                            _enemy.act((int)action.def, "catch3");//anim						
                        }
                        kindball = 6;
                    }

                    
                    showSwoopAni("UpRight");
                    yield return new WaitForSeconds(0.2f);
                    showCatchEffect(kindball, "non");
                    _exBall.display();
                    if (IsEnter == true)
                    {
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 7));//FireBall
                        _exBall.play(_selectIndex, "floor");
                    }
                    else
                    {
                        if (IsCatchFly == 1) { _exBall.play(_selectIndex, "catchfly"); }
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8));
                    }
                    showScore(kindball);
                    yield return new WaitForSeconds(0.8f);
                    resetCatchEffect();
                    _exBall.display();
                    showScore2(totalScore, IsEnter);
                    yield return new WaitForSeconds(1f);
                    // resetSwoop only resets position and tweens. Without resetEnemyIdenity, the
                    // keeper would stay turned 180 degrees for the next round.
                    resetEnemyIdenity();
                    resetSwoop();
                }
                #endregion
                #region Right
                if (_selectIndex == 4)
                {
                    yield return new WaitForSeconds(0.1f);
                    //catch
                    _enemy._go.transform.localPosition = setRightEnemy[0];
                    _enemy._go.transform.eulerAngles = setRightEnemy[1];
                    if (IsEnter == true)
                    {
                        _enemy.act((int)action.def, "fail2");
                    }
                    else
                    {
                        if (IsCatchFly == 1)
                        {
                            _enemy.act((int)action.def, "fail2");//anim
                        }
                        else
                        {
                            _enemy.act((int)action.def, "catch3");//anim						
                        }
                        kindball = 6;
                    }

                    
                    // Target 4 dives with Right, 450 units, starting from the turned keeper's x of
                    // 140, so the dive ends near x 590.
                    showSwoopAni("Right");
                    yield return new WaitForSeconds(0.2f);
                    showCatchEffect(kindball, "non");
                    _exBall.display();
                    if (IsEnter == true)
                    {
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 7));//FireBall
                        _exBall.play(_selectIndex, "floor");
                    }
                    else
                    {
                        if (IsCatchFly == 1) { _exBall.play(_selectIndex, "catchfly"); }
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8));
                    }
                    showScore(kindball);
                    yield return new WaitForSeconds(0.8f);
                    resetCatchEffect();
                    _exBall.display();
                    showScore2(totalScore, IsEnter);
                    yield return new WaitForSeconds(1f);
                    resetEnemyIdenity();
                    resetSwoop();
                }
                #endregion
                #region middle
                // The middle target is played per shot kind, with separate ifs in the order 9, 8,
                // 7. A branch that sets kindball to 6 stops the later ifs from matching; on a goal
                // kindball keeps its own value, which differs from the later tests. Either way,
                // exactly one branch runs for kindball 7, 8 or 9.
                if (_selectIndex == 2)
                {
                    // Normal shot. On a goal, the keeper plays fail2 and dives Left, and
                    // sigeForMiddle shows the ball sitting in the goal. On a save, the keeper
                    // plays catch1 and shakes briefly, and the round becomes a miss.
                    if (kindball == 9)
                    {
                        if (IsEnter == true)
                        {
                            _enemy.act((int)action.def, "fail2");
                            showSwoopAni("Left");
                            yield return new WaitForSeconds(0.1f);
                            _exBall.display();//but no ball
                            _exBall.sigeForMiddle();
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 7));//FireBall
                            showScore(kindball);
                            yield return new WaitForSeconds(0.6f);
                        }
                        else
                        {
                            yield return new WaitForSeconds(0.1f);
                            _enemy.act((int)action.def, "catch1");
                            yield return new WaitForSeconds(0.1f);
                            _exBall.display();
                            showCatchAni(kindball);
                            yield return new WaitForSeconds(0.3f);
                            resetCatchAni();
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8));
                            kindball = 6;
                            showScore(kindball);
                        }
                    }
                    // Ice shot: the keeper grabs the ball and shakes with the ice effects. On a
                    // goal, againFailEffect ends the grab, the keeper plays fail1 and the ball
                    // rolls on along floor path 2. On a save, againBallEffect turns the ball
                    // effect back and the round becomes a miss.
                    if (kindball == 8)
                    {
                        yield return new WaitForSeconds(0.1f);
                        if (IsEnter == true)
                        {
                            _enemy.act((int)action.def, "catch2");
                            yield return new WaitForSeconds(0.1f);
                            _exBall.display();
                            showCatchAni(kindball);
                            yield return new WaitForSeconds(0.4f);
                            againFailEffect();
                            _enemy.act((int)action.def, "fail1");
                            _exBall.play(_selectIndex, "floor");
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 7));//FireBall
                            showScore(kindball);
                            yield return new WaitForSeconds(1f);
                            resetCatchAni();
                            _exBall.display();
                        }
                        else
                        {
                            _enemy.act((int)action.def, "catch2");
                            yield return new WaitForSeconds(0.1f);
                            _exBall.display();
                            showCatchAni(kindball);
                            yield return new WaitForSeconds(0.4f);
                            againBallEffect();
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8));
                            kindball = 6;
                            showScore(kindball);
                            yield return new WaitForSeconds(1f);
                            resetCatchAni();
                        }
                    }
                    // Fire shot, with the same flow as the ice branch. Only the clips and colours
                    // that kindball 7 selects in showCatchAni, showCatchEffect and showScore
                    // differ.
                    if (kindball == 7)
                    {
                        yield return new WaitForSeconds(0.1f);
                        if (IsEnter == true)
                        {
                            _enemy.act((int)action.def, "catch2");
                            yield return new WaitForSeconds(0.1f);
                            _exBall.display();
                            showCatchAni(kindball);
                            yield return new WaitForSeconds(0.4f);
                            againFailEffect();
                            _enemy.act((int)action.def, "fail1");
                            _exBall.play(_selectIndex, "floor");
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 7));//FireBall
                            showScore(kindball);
                            yield return new WaitForSeconds(1f);
                            resetCatchAni();
                            _exBall.display();
                        }
                        else
                        {
                            _enemy.act((int)action.def, "catch2");
                            yield return new WaitForSeconds(0.1f);
                            _exBall.display();
                            showCatchAni(kindball);
                            yield return new WaitForSeconds(0.4f);
                            againBallEffect();
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 8));
                            kindball = 6;
                            showScore(kindball);
                            yield return new WaitForSeconds(1f);
                            resetCatchAni();
                        }
                    }
                    // Only a normal goal used a dive here, so only then is the keeper reset and
                    // the ball hidden. The ball effect's rotation from the ice or fire spin is
                    // cleared before it is hidden.
                    showScore2(totalScore, IsEnter);
                    yield return new WaitForSeconds(1f);
                    if (kindball == 9) { resetSwoop(); _exBall.display(); }
                    _ballEffect.transform.rotation = Quaternion.identity;
                    _ballEffect.SetActive(false);
                    _handEffect.SetActive(false);
                }
                #endregion
                 

                // Common end of every kick: the ball returns to the kick spot, the burst effect is
                // restored and the result board is hidden. After five rounds both characters are
                // stilled and gameover runs; otherwise the next idol step shows the targets again.
                _exBall.reset();
                resetAttackAni();

                m_state = (int)action.idol;
                _resultsBoard.SetActive(false);
                if (round >= 5)
                {
                    _player.reset();
                    _enemy.reset();
                    m_state = (int)action.gameover;
                    StartCoroutine(ChangeStep(m_state));
                }
                else
                {
                    StartCoroutine(ChangeStep(m_state));
                }
                yield break;
			// Entered when a target is released. The targets give way to the power bar, which
			// moves on screen at (0, 143), and isChoice makes the next release shoot.
			case (int)action.choice:
                closeTarget();
                _powerBar.transform.localPosition = new Vector3(0f, 143f, -6f);
                openPowerBar();
                isChoice = true;
				yield break;
			case (int)action.gameover:
                End();
                yield break;
		}
		yield break;
	}

    private void ballAni(int type)
    {
        
    }
    /// <summary>
    /// Shows the result board for the kick. Type 6 shows only highlight frame 3. Types 9, 8 and 7
    /// also show the goals effect, placed at x -410 for targets 0 to 2 and at 420 for 3 and 4,
    /// using effect frames 0, 2, 1 and highlight frames 0, 1, 2 respectively.
    /// </summary>
    private void showScore(int type)
    {
        int t_idex =_selectIndex;

        if (type.Equals(6))//miss
        {
            _resultsBoard.SetActive(true);
            _goalsEffect.SetActive(false);
            _highlight.GetComponent<PackedSprite>().PlayAnim("Highlights", 3);         
        }
        if (type.Equals(9))//normal
        {
            _resultsBoard.SetActive(true);
            _goalsEffect.SetActive(true);
            if (t_idex == 0 || t_idex == 1 || t_idex == 2)
            {
                _goalsEffect.transform.position = new Vector3(-410f, 225f, -89f);
            }
            else
            {
                _goalsEffect.transform.position = new Vector3(420f, 225f, -89f);
            }
            _goalsEffect.GetComponent<PackedSprite>().PlayAnim("GoalsEffect", 0);
            _highlight.GetComponent<PackedSprite>().PlayAnim("Highlights", 0);
        }
        if (type.Equals(8))//ice
        {
            _resultsBoard.SetActive(true);
            _goalsEffect.SetActive(true);
            if (t_idex == 0 || t_idex == 1 || t_idex == 2)
            {
                _goalsEffect.transform.position = new Vector3(-410f, 225f, -89f);
            }
            else
            {
                _goalsEffect.transform.position = new Vector3(420f, 225f, -89f);
            }
            _goalsEffect.GetComponent<PackedSprite>().PlayAnim("GoalsEffect", 2);
            _highlight.GetComponent<PackedSprite>().PlayAnim("Highlights", 1);
        }
        if (type.Equals(7))//fire
        {
            _resultsBoard.SetActive(true);
            _goalsEffect.SetActive(true);
            if (t_idex == 0 || t_idex == 1 || t_idex == 2)
            {
                _goalsEffect.transform.position = new Vector3(-410f, 225f, -89f);
            }
            else
            {
                _goalsEffect.transform.position = new Vector3(420f, 225f, -89f);
            }
            _goalsEffect.GetComponent<PackedSprite>().PlayAnim("GoalsEffect", 1);
            _highlight.GetComponent<PackedSprite>().PlayAnim("Highlights", 2);
        }
    }

    /// <summary>
    /// Records the current round (index round - 1) on the scoreboard. It spawns a copy of _score on
    /// the jump anchor showing this round's gameRule2 value, in yellow on a goal or purple on a
    /// miss, plays a sound, and then updates the total display with scTmp.
    /// </summary>
    private void showScore2(int scTmp, bool flag)
    {
        int index = round - 1; // 0,1,2
        bool tbl = flag;
        int scVal = scTmp;
        _scoreBoard.ShowBallIcon(index, tbl);

        //+score
        GameObject go = (GameObject)Instantiate(_score);
        go.transform.parent = _scoreBoard.anchorJumpScore.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        if (flag) { SetScoreColorByStr(go, "yellow"); } else { SetScoreColorByStr(go, "purple"); };
        ShowScore(go, _bonusRewardSoccer.gameRule2[index], "WestEffectPop");
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay");

        //update total
        ShowScore(_totalScore,scVal);
    }

    /// <summary>
    /// Down plays a click and enlarges the touched object to 1.2; Drag is ignored. Up advances the
    /// state machine: with isChoice false the touched target is selected, and with isChoice true
    /// the shot is fired. Either way, ChangeStep then runs for the new m_state.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        GameObject gobj = Param._gameObject;
        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3));
                gobj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;
            case "Up":

                if (isChoice)
                {
                    // Shooting: the push button's collider is turned off so it no longer takes
                    // touches, and the marker's world position picks the shot kind before
                    // ChangeStep reads kindball.
                    m_state = (int)action.atk;
                    _pushPower.GetComponent<BoxCollider>().enabled = false;
                    Vector3 scroll_pos = _powerScrolling.transform.position;
                    whatKindBall(scroll_pos);//where the Ball type
                }
                else
                {
                    // Choosing a target: the push button's collider is turned back on and the
                    // targets close. Targets 3 and 4 get inverseScale 0.6, and the rest get 1.
                    m_state = (int)action.choice;
                    _pushPower.GetComponent<BoxCollider>().enabled = true;
                    closeTarget();
                    // Parses the characters after the first eight of the name, so HitPoint3 gives
                    // 3. A touched name without digits in that position would make int.Parse
                    // throw.
                    _selectIndex = int.Parse( gobj.name.Substring(8) );
                    if ( _selectIndex > 2 ) { _exBall.inverseScale = 0.6f; }
                    else { _exBall.inverseScale = 1f; }
                }
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1));
                StartCoroutine(ChangeStep(m_state));
                break;
        }
    }

    /// <summary>
    /// Maps the marker's world x to a shot kind: -340 to 30 gives 9 (normal), above 30 up to 150
    /// gives 8 (ice), and above 150 up to 186 gives 7 (fire). For example, x 100 gives ice. A value
    /// outside -340 to 186 matches nothing and leaves kindball unchanged.
    /// </summary>
    private void whatKindBall(Vector3 pos)
    {
        float tmp_float = 0f;
        tmp_float = pos.x;

        if (tmp_float >= -340f && tmp_float <= 30f) { kindball = 9; }
        if (tmp_float > 30f && tmp_float <= 150f) { kindball = 8; }
        if (tmp_float > 150f && tmp_float <= 186f) { kindball = 7; }
    }

    /// <summary>
    /// The marker sweeps to local x 186 and back, 0.35 s each way, without end, and the push button
    /// pulses between scale 1 and 1.1 every 0.2 s. closePowerBar kills both tweens.
    /// </summary>
    private void openPowerBar()
    {
        TP_poswerBar[0].Prop("localPosition", new Vector3(186f, 0f, -1f)).Loops(-1,LoopType.YoyoInverse);
        HOTween.To(_powerScrolling.transform, 0.35f, TP_poswerBar[0]);

        TP_poswerBar[1].Prop("localScale", new Vector3(1.1f, 1.1f, 1.1f)).Loops(-1,LoopType.YoyoInverse);
        HOTween.To(_pushPower.transform, 0.2f, TP_poswerBar[1]);
    }
    /// <summary>
    /// Freezes both looping tweens where the player stopped them, so the bar stays still during the
    /// 0.5 s before closePowerBar removes it.
    /// </summary>
    private void pausePowerBar()
    {
        HOTween.Pause(_powerScrolling.transform);
        HOTween.Pause(_pushPower.transform);
    }

    /// <summary>
    /// Parks the bar off screen at x 1200, returns the marker to its start x of -340 and the button
    /// to scale 1, and kills their looping tweens.
    /// </summary>
    private void closePowerBar()
    {
        _powerBar.transform.localPosition = new Vector3(1200f, 143f, -6f);
        _powerScrolling.transform.localPosition = new Vector3(-340f, 0f, 0f);
        HOTween.Kill(_powerScrolling.transform);
        _pushPower.transform.localScale = new Vector3(1f, 1f, 1f);
        HOTween.Kill(_pushPower.transform);
    }

    /// <summary>
    /// Each target spins to -180 while growing to 1.5 over 0.5 s. After a 0.3 s delay it returns to
    /// scale 1 at -360, and from 0.8 s it pulses to 1.2 without end. The three TweenParms are
    /// shared by all five targets, and the help object is shown along with them.
    /// </summary>
    private void openTarget()
    {
        TweenParms TP_small = new TweenParms();
        TP_small.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f));
        TP_small.Prop("rotation", new Vector3(0f, 0f, -180f));

        TweenParms TP_big = new TweenParms();
        TP_big.Prop("localScale", new Vector3(1f, 1f, 1f));
        TP_big.Prop("rotation", new Vector3(0f, 0f, -360f));
        TP_big.Delay(0.3f);

        TweenParms TP_blink = new TweenParms();
        TP_blink.Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Loops(-1, LoopType.YoyoInverse);
        TP_blink.Delay(0.8f);

        _helpGobj.SetActive(true);
        for (int i = 0; i < _target.Length; i++)
        {
            _target[i].gameObject.SetActive(true);
            HOTween.To(_target[i].gameObject.transform, 0.5f, TP_small);
            HOTween.To(_target[i].gameObject.transform, 0.5f, TP_big);
            HOTween.To(_target[i].gameObject.transform, 0.5f, TP_blink);
        }

    }
    /// <summary>
    /// Resets rotation before killing the tweens and hiding each target, so a target reopens
    /// upright. The help object is hidden as well.
    /// </summary>
    private void closeTarget()
    {
        _helpGobj.SetActive(false);
        for (int i = 0; i < _target.Length; i++)
        {
            _target[i].transform.rotation = Quaternion.identity; 
            HOTween.Kill(_target[i].transform);
            _target[i].gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Kick burst: both layers fade from their reset alpha of 0.5 to 0 over 0.2 s, while Ani0 turns
	/// to -180 and Ani1 grows to 3.5.
	/// </summary>
	private void showAttackAni()
	{
		_attackEffect.SetActive(true);
            HOTween.To(_attackAni[0],0.2f,"Color",new Color(1f,1f,1f,0f));
            TweenParms TP_t = new TweenParms();
            TP_t.Prop("rotation", new Vector3(0f, 0f, -180f));
            HOTween.To(_attackAni[0].gameObject.transform, 0.2f, TP_t);
            HOTween.To(_attackAni[1], 0.2f, "Color", new Color(1f, 1f, 1f, 0f));
            TweenParms TP_t2 = new TweenParms();
            TP_t2.Prop("localScale", new Vector3(3.5f, 3.5f, 3.5f));
            HOTween.To(_attackAni[1].gameObject.transform, 0.2f, TP_t2);
	}

	/// <summary>
	/// Restores the values that showAttackAni tweened away (alpha 0.5, no rotation, scale 1), so
	/// the next kick's burst starts from the same look.
	/// </summary>
	private void resetAttackAni()
	{
        _attackAni[0].Color = new Color(1f,1,1,0.5f);
        _attackAni[0].gameObject.transform.rotation = Quaternion.identity;
        _attackAni[1].Color = new Color(1f,1,1,0.5f);
        _attackAni[1].gameObject.transform.localScale = new Vector3(1f,1f,1f);
		_attackEffect.SetActive(false);
	}

    /// <summary>
    /// Shakes the keeper between the current x and tmp_v for six yoyo loops. Normal moves to x -133
    /// in 0.03 s steps (0.18 s), while ice and fire move to -125 in 0.05 s steps (0.3 s). Ice and
    /// fire also add a hop to y 45 after 0.2 s, and a move to the keeper's world x at y 30 after
    /// 0.5 s.
    /// </summary>
    private void showCatchAni(int type)
    {

        int t_type = type;
        float tmp_t = 0f;
        float tmp_v = 0f;
        if (t_type == 9)
        {
            tmp_t = 0.03f; tmp_v = -133f;
        }
        if (t_type == 8)
        {
            tmp_t = 0.05f; tmp_v = -125f;
            TP_catch[1].Prop("localPosition", new Vector3(-136f, 45f, 0f)).Loops(1, LoopType.YoyoInverse).Delay(0.2f);
            TP_catch[2].Prop("localPosition", new Vector3(_enemy._go.transform.position.x, 30f, 0f)).Delay(0.5f);
            HOTween.To(_enemy._go.transform, 0.2f, TP_catch[1]);
            HOTween.To(_enemy._go.transform, 0.3f, TP_catch[2]);
        }
        if (t_type == 7)
        {
            tmp_t = 0.05f; tmp_v = -125f;
            TP_catch[1].Prop("localPosition", new Vector3(-136f, 45f, 0f)).Loops(1, LoopType.YoyoInverse).Delay(0.2f);
            TP_catch[2].Prop("localPosition", new Vector3(_enemy._go.transform.position.x, 30f, 0f)).Delay(0.5f);
            HOTween.To(_enemy._go.transform, 0.2f, TP_catch[1]);
            HOTween.To(_enemy._go.transform, 0.3f, TP_catch[2]);
        }
        showCatchEffect(t_type);
        TP_catch[0].Prop("localPosition", new Vector3(tmp_v, 30f, 0f)).Loops(6, LoopType.YoyoInverse);
        HOTween.To(_enemy._go.transform, tmp_t, TP_catch[0]);
        
    }
    /// <summary>
    /// Puts the keeper at rest at (-136, 30), kills the shake and hop tweens, then clears the catch
    /// flash.
    /// </summary>
    private void resetCatchAni()
    {
        _enemy._go.transform.localPosition = new Vector3(-136f, 30f, 0f);
        HOTween.Kill(_enemy._go.transform);
        resetCatchEffect();
    }

    /// <summary>
    /// Catch flash frame: normal 1, fire 2, ice 3, any other type 0. Ice and fire also show the
    /// hand effect and both ball effects, and spin the ball effect to 210 degrees three times at
    /// 0.1 s each. Every call ends with the flash fading to alpha 0 while growing to 3.5 in 0.1 s.
    /// </summary>
    private void showCatchEffect(int type)
    {
        int tmp_t = 0;
        _catchEffect.SetActive(true);
        if (type == 9) { tmp_t = 1; } //normal
        if (type == 8) //ice
        {
            tmp_t = 3;
            _handEffect.SetActive(true);
            _ballEffect.SetActive(true);
            _ballEffect.GetComponent<PackedSprite>().PlayAnim("ballEffect", 1);
            _ballEffect2.SetActive(true);
            _ballEffect2.GetComponent<PackedSprite>().PlayAnim("ballEffect2", 1);

            TweenParms TP_t2 = new TweenParms();
            TP_t2.Prop("rotation", new Vector3(0f, 0f, 210f)).Loops(3, LoopType.Restart);
            HOTween.To(_ballEffect.gameObject.transform, 0.1f, TP_t2);
        }
        if (type == 7) //fire
        {
            tmp_t = 2;
            _handEffect.SetActive(true);
            _ballEffect.SetActive(true);
            _ballEffect.GetComponent<PackedSprite>().PlayAnim("ballEffect", 0);
            _ballEffect2.SetActive(true);
            _ballEffect2.GetComponent<PackedSprite>().PlayAnim("ballEffect2", 0);
            TweenParms TP_t2 = new TweenParms();
            TP_t2.Prop("rotation", new Vector3(0f, 0f, 210f)).Loops(3, LoopType.Restart);
            HOTween.To(_ballEffect.gameObject.transform, 0.1f, TP_t2);
        }
        _catchEffect.GetComponent<PackedSprite>().PlayAnim("catchEffect", tmp_t);
        HOTween.To(_catchEffect.GetComponent<PackedSprite>(), 0.1f, "Color", new Color(1f, 1f, 1f, 0f));
        TweenParms TP_t = new TweenParms();
        TP_t.Prop("localScale", new Vector3(3.5f, 3.5f, 3.5f));
        HOTween.To(_catchEffect.gameObject.transform, 0.1f, TP_t);
    }
    /// <summary>
    /// Plays only the flash, with the same frame choice as the one-argument overload but without
    /// the hand and ball effects. The side targets use it, where kindball 6 gives frame 0.
    /// </summary>
    private void showCatchEffect(int type,string str)
    {
        int tmp_t = 0;
        _catchEffect.SetActive(true);
        if (type == 9) { tmp_t = 1; } //normal
        if (type == 8) //ice
        {
            tmp_t = 3;
        }
        if (type == 7) //fire
        {
            tmp_t = 2;
        }
        _catchEffect.GetComponent<PackedSprite>().PlayAnim("catchEffect", tmp_t);
        HOTween.To(_catchEffect.GetComponent<PackedSprite>(), 0.1f, "Color", new Color(1f, 1f, 1f, 0f));
        TweenParms TP_t = new TweenParms();
        TP_t.Prop("localScale", new Vector3(3.5f, 3.5f, 3.5f));
        HOTween.To(_catchEffect.gameObject.transform, 0.1f, TP_t);
    }
    /// <summary>
    /// Undoes the flash tweens (alpha 0.5, scale 1) and hides the flash. The next showCatchEffect
    /// tweens from whatever values it finds, so this must run before it.
    /// </summary>
    private void resetCatchEffect()
    {
        _catchEffect.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0.5f);
        _catchEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        _catchEffect.SetActive(false);
    }
    /// <summary>
    /// Goal after a grab: the ball effect's spin is killed and all grab effects are hidden, then
    /// the catch flash is reset and played again as a second burst.
    /// </summary>
    private void againFailEffect()
    {
        HOTween.Kill(_ballEffect.transform);
        _ballEffect.SetActive(false);
        _ballEffect2.SetActive(false);
        _handEffect.SetActive(false);
        _catchEffect.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0.5f);
        _catchEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        HOTween.To(_catchEffect.GetComponent<PackedSprite>(), 0.1f, "Color", new Color(1f, 1f, 1f, 0f));
        _catchEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        TweenParms TP_t = new TweenParms();
        TP_t.Prop("localScale", new Vector3(3.5f, 3.5f, 3.5f));
        HOTween.To(_catchEffect.gameObject.transform, 0.1f, TP_t);
    }
    /// <summary>
    /// Save after a grab: the ball effect plays ballEffect with 2 and turns 60 degrees back from
    /// its current z over 0.3 s. ballEffect2 is hidden, and the catch flash replays.
    /// </summary>
    private void againBallEffect()
    {
        //rotaion
        float tmp_float = _ballEffect.transform.eulerAngles.z;
        _ballEffect.GetComponent<PackedSprite>().PlayAnim("ballEffect", 2);
        TweenParms TP_t2 = new TweenParms();
        TP_t2.Prop("rotation", new Vector3(0f, 0f, tmp_float - 60));
        HOTween.To(_ballEffect.gameObject.transform, 0.3f, TP_t2);
        // hide
        _ballEffect2.SetActive(false);
        // catcheffect
        _catchEffect.GetComponent<PackedSprite>().Color = new Color(1f, 1f, 1f, 0.5f);
        _catchEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        HOTween.To(_catchEffect.GetComponent<PackedSprite>(), 0.1f, "Color", new Color(1f, 1f, 1f, 0f));
        _catchEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        TweenParms TP_t = new TweenParms();
        TP_t.Prop("localScale", new Vector3(3.5f, 3.5f, 3.5f));
        HOTween.To(_catchEffect.gameObject.transform, 0.1f, TP_t);
    }

    /// <summary>
    /// Picks the dive end and arc radius relative to the keeper's current local position. UpLeft
    /// and UpRight move 300 units with radius 100; Left and Right move 450 with radius 40.
    /// </summary>
    private void showSwoopAni(string str)
    {
        string t_type = str;
        Vector3 startPos = Vector3.zero; 
        Vector3 endPos=Vector3.zero;
        float tmp_float = 0.0f;
        switch (t_type)
        {
            case "UpLeft":
                startPos = _enemy._go.transform.localPosition;
                endPos = new Vector3(startPos.x - 300f, startPos.y, startPos.z);
                tmp_float = 100f;
                break;
            case "Left":
                startPos = _enemy._go.transform.localPosition;
                endPos = new Vector3(startPos.x - 450f, startPos.y, startPos.z);
                tmp_float = 40f;
                break;
            case "UpRight":
                startPos = _enemy._go.transform.localPosition;
                endPos = new Vector3(startPos.x + 300f, startPos.y, startPos.z);
                tmp_float = 100f;
                break;
            case "Right":
                startPos = _enemy._go.transform.localPosition;
                endPos = new Vector3(startPos.x + 450f, startPos.y, startPos.z);
                tmp_float = 40f;
                break;
        }
        swoopData(startPos, endPos, tmp_float);
        
    }
    /// <summary>
    /// Builds a three-point curve from the keeper, through a point near the midpoint, to the end.
    /// For example, Left from (-136, 30) ends at (-586, 30), with the middle point taken around
    /// (-361, 30) using radius 40. The dive lasts 0.4 s when the ball flies off and 0.5 s
    /// otherwise.
    /// </summary>
    private void swoopData(Vector3 startPos, Vector3 endPos, float hightTmp)
    {
        float sec = 0f;
        seq = new Sequence(new SequenceParms().AutoKill(true));

        // set a random point for the middle of the path
        Vector2 center = new Vector2((startPos.x + endPos.x) / 2, (startPos.y + endPos.y) / 2);
        Vector2 point = cs_BonusGameBase.GetPointInCircle(center, hightTmp, 90f);

        Vector3[] path = { new Vector3(startPos.x, startPos.y, startPos.z), new Vector3(point.x, point.y, startPos.z), new Vector3(endPos.x, endPos.y, endPos.z) };
        if (IsCatchFly == 1)
        {
            sec = 0.4f;
        }
        else
        {
            sec = 0.5f;
        }
        Tweener t = HOTween.To(_enemy._go.transform, sec, new TweenParms().Prop("localPosition", new PlugVector3Path(path)).Ease(EaseType.Linear));
        seq.Append(t);
        seq.Play();
    }
    /// <summary>
    /// Stops any dive or shake and snaps the keeper to (-136, 30, 0), the same spot as
    /// setOrangeEnemy[0]. Rotation is not touched here; resetEnemyIdenity handles it.
    /// </summary>
    private void resetSwoop()
    {
        _enemy._go.transform.localPosition = new Vector3(-136f, 30f, 0f);
        HOTween.Kill(_enemy._go.transform);
    }
    private void resetEnemyIdenity()
    {
        _enemy._go.transform.localPosition = setOrangeEnemy[0];
        _enemy._go.transform.eulerAngles = setOrangeEnemy[1];
    }

    /// <summary>
    /// Builds everything once: HOTween setup, the characters, ball, targets, power bar, result
    /// board, effects, scoreboard, total score display and shared TweenParms. Every child path
    /// under _middle and _foreground must exist, since each Find result is used at once. Setting
    /// _isCreate at the end stops Init and Start from running this again.
    /// </summary>
    public override void Create()
    {
        _isStart = false;
        HOTween.Init(true, true, true);
        HideScore(_score, 10);

        _player = new NPC();
        _player.create(_middle.transform.Find("Player").gameObject);

        _enemy = new NPC();
        _enemy.create(_middle.transform.Find("Enemy").gameObject);
        _exBall = new Ball();
        _exBall.create(_middle.transform.Find("BallTmp").gameObject);
        _exBall.reset();

        m_state = (int)action.idol;
        for (int i = 0; i < _target.Length; i++)
        {
            _target[i] = _foreground.transform.Find("HitPointBoard/HitPoint" + i).GetComponent<PackedSprite>();
            _target[i].gameObject.SetActive(false);
        }

        _helpGobj = _foreground.transform.Find("HitPointBoard/Help").gameObject;
        _helpGobj.SetActive(false);

        _powerBar = _foreground.transform.Find("PowerBarBoard").gameObject;
        _powerScrolling = _foreground.transform.Find("PowerBarBoard/PowerScrolling").gameObject;
        _pushPower = _foreground.transform.Find("PowerBarBoard/PushPower").gameObject;

        _resultsBoard = _foreground.transform.Find("ResultsBoard").gameObject;
        _goalsEffect = _resultsBoard.transform.Find("GoalsEffect").gameObject;
        _highlight = _resultsBoard.transform.Find("Highlights").gameObject;
        _resultsBoard.SetActive(false);

        _attackEffect = _middle.transform.Find("AttackEffect").gameObject;
        for (int i = 0; i < _attackAni.Length; i++)
        {
            _attackAni[i] = _middle.transform.Find("AttackEffect/Ani" + i).GetComponent<PackedSprite>();
        }
        _attackEffect.SetActive(false);

        _catchEffect = _middle.transform.Find("Enemy/CatchEffect").gameObject;
        _catchEffect.SetActive(false);
        _ballEffect = _middle.transform.Find("Enemy/BallEffect").gameObject;
        _ballEffect.SetActive(false);
        _ballEffect2 = _middle.transform.Find("Enemy/BallEffect/BallEffect2").gameObject;
        _ballEffect2.SetActive(false);
        _handEffect = _middle.transform.Find("Enemy/HandEffect").gameObject;
        _handEffect.SetActive(false);

        _scoreBoard = new ScoreBoard();
        _scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);

        #region Score
        _totalScore = (GameObject)Instantiate(_score);
        _totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
        _totalScore.transform.localPosition = Vector3.zero;
        _totalScore.transform.localScale = Vector3.one;
        ShowScore(_totalScore, 0);
        #endregion

        // These shared TweenParms must exist before openPowerBar and showCatchAni run, because
        // those methods only add properties to them.
        TP_poswerBar = new TweenParms[2];
        TP_poswerBar[0] = new TweenParms();
        TP_poswerBar[1] = new TweenParms();
        TP_catch = new TweenParms[3];
        TP_catch[0] = new TweenParms();
        TP_catch[1] = new TweenParms();
        TP_catch[2] = new TweenParms();

        setOrangeEnemy[0] = new Vector3(-136f, 30f, 0f);
        setOrangeEnemy[1] = new Vector3(0f, 0f, 0f);
        setRightEnemy[0] = new Vector3(140f, 30f, 0f);
        setRightEnemy[1] = new Vector3(0f, 180f, 0f);

        _isCreate = true;
    }
    /// <summary>
    /// Create runs only on first use. A new reward object is made on every call, then the base
    /// class is initialised and the reward rule for gamePlay is applied.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate)
        {
            Create();
        }
        _bonusRewardSoccer = new cs_BonusRewardSoccer(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
        _bonusRewardSoccer.setRewardRule(gamePlay);
    }
    /// <summary>
    /// Starts the first round at idol. Init must have run first, because every kick reads
    /// _bonusRewardSoccer.
    /// </summary>
    public override void Play()
    {
        _isStart = true;
        m_state = (int)action.idol;
        StartCoroutine(ChangeStep(m_state));
    }
    /// <summary>
    /// Shows the end info with the player's score and line bet, sends the collect request with the
    /// total reward, clears _isStart and starts CheckSkipEnd by name.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(_bonusRewardSoccer.GetPlayerGotScore(), _bonusRewardSoccer.GetLineBet());
		_bonusGame_info.visible = true;
        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardSoccer.GetPlayerNowTotalReward());
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
    }
    /// <summary>
    /// Clears round, the total and the scoreboard icons, and shows 0 again, so the same scene can
    /// run another five rounds.
    /// </summary>
    public override void Reset()
    {
        round = 0;
        totalScore = 0;
        _scoreBoard.Reset();
        ShowScore(_totalScore, 0);
        _bonusGame_info.SetStartInfo();
    }
    /// <summary>
    /// Resets the board, sends the leave request with the total reward and drops the reward object,
    /// so Init must be called again before Play.
    /// </summary>
    public override void Close()
    {
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardSoccer.GetPlayerNowTotalReward());
        _bonusRewardSoccer = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Hands the auto-end request to the reward object, which must still exist, so this cannot run
    /// after Close.
    /// </summary>
    public override void SetAutoEndScore()
    {
        _bonusRewardSoccer.SetPlayerAutoScore();
    }
}

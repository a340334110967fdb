/*
 * Runs a bonus pick game with four pyramids, a smoke puff and a camel, all built as controllers
 * over children of _middle when the game is created. Each pyramid's fall event moves the smoke
 * under that pyramid and plays the smoke and camel effects. Starting the game drops the pyramids
 * one by one, then starts their idle pulse. The first accepted touch locks input until OnReset,
 * and End is scheduled after the touch's accumulated WaitingTime plus one second. Skipping plays a
 * touch on the fourth pyramid, and the default result also comes from that pyramid.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cs_ScatterGameQueen : cs_AbstructScatterGame
{
    #region Variable

    /// <summary>
    /// Index i holds the controller for child Pyramid_(i+1), so index 3 is the fourth pyramid used
    /// by OnSkip and GetDefaultGameResult.
    /// </summary>
    private Pyramid[] pyramids;
    private Smoke smoke;
    private Camel camel;

    private Pyramid pyramidSelected;
    private GameObject music;
    /// <summary>
    /// Set by the first accepted touch and cleared only in OnReset, so any later touch in the same
    /// round returns at once.
    /// </summary>
    private bool locked;

    #endregion

    #region Override Function

    protected override void OnInit() { }

    // 往back ground add gameobject
    protected override void OnCreate()
    {
        HOTween.Init(true, true, true);
        CreateGameObject();
    }

    protected override IEnumerator OnStarGame()
    {
        // Each drop starts 0.3 s after the previous one. The loop also waits 0.3 s after the last
        // pyramid before the idle pulse starts on all four together.
        foreach(Pyramid pyramid in pyramids)
        {
            pyramid.Play(Pyramid.EffectType.EnterGame);
            yield return new WaitForSeconds(0.3f);
        }

        foreach(Pyramid pyramid in pyramids)
        {
            pyramid.Play(Pyramid.EffectType.Ready);
        }
    }

    protected override void OnPlay() { }

    protected override void OnClose()
    {
        
    }

    protected override void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
    {
        // The lock is set before the base handler runs, so a second touch can't get through while
        // the first one is still being handled.
        if (locked)
            return;

        locked = true;
        base.OnTouchActionDown(obj, e);

        // The delay is whatever WaitingTime holds after the base handler, plus 1 s. For example,
        // if a pyramid's OnTouchDown added its 0.2 s click tween to a WaitingTime of 0, End runs
        // 1.2 s after the touch.
        DelayCall(e.WaitingTime + 1.0f, delegate ()
        {
            End();
        });
    }

    protected override IEnumerator OnSkip()
    {
        TouchDownEvtArg e = new TouchDownEvtArg();

        // Picks the fourth pyramid directly. OnTouchDown stores its 10x / 5-spin result and adds
        // the 0.2 s click tween to e.WaitingTime, and the routine then waits that time plus 1 s.
        pyramids[3].OnTouchDown(e);
        yield return new WaitForSeconds(e.WaitingTime + 1.0f);
    }

    protected override IEnumerator OnEnd(ScatterGameResult gameScript)
    {
        yield break;
    }

    protected override void OnReset()
    {
        locked = false;
    }

    protected override ScatterGameResult GetDefaultGameResult()
    {
        // Falls back to the fourth pyramid, which gives multiplier 10 and 5 spins, and also
        // records it as pyramidSelected.
        pyramidSelected = pyramids[3];
        return pyramidSelected.GetGameResult();
    }

    #endregion

    #region Public Function

    #endregion

    #region Function
    private void CreateGameObject()
    {
        // Transform.Find returns null for a missing child, so a scene without Smoke, Camel or
        // Pyramid/Pyramid_1..4 under _middle throws on .gameObject here.
        smoke = new Smoke(this, _middle.transform.Find("Smoke").gameObject);
        camel = new Camel(this, _middle.transform.Find("Camel").gameObject);

        pyramids = new Pyramid[4];
        for (int i = 0; i < pyramids.Length; i++)
        {
            // The 1-based number matches the child name and is what GetGameResult and
            // GetFallDownTime switch on.
            pyramids[i] = new Pyramid(this, _middle.transform.Find("Pyramid").Find("Pyramid_" + (i + 1)).gameObject, i + 1);
            pyramids[i].OnPyramidFall += (Pyramid p) =>
            {
                // The smoke goes 50 world units below the landed pyramid. The enum values are cast
                // to int because the controllers' Play override takes an int.
                smoke.SetPos(p.Position - new Vector3(0, 50, 0));
                smoke.Play((int)Smoke.EffectType.SmokeDown);
                camel.Play((int)Camel.EffectType.CamelStandby);
            };
        }
    }

    private Pyramid GetPyramidByGameObj(GameObject go)
    {
        // The number after the first underscore picks the pyramid: "Pyramid_3" splits to
        // ["Pyramid","3"] and returns pyramids[2]. A name without an underscore, or with
        // non-numeric text after it, returns null, and the number is expected to be 1–4.
        string[] nameList = go.name.Split('_');

        int number;
        if (nameList.Length >= 2 && int.TryParse(nameList[1], out number))
            return pyramids[number - 1];

        return null;
    }
    #endregion

    #region Class
    /// <summary>
    /// Drives one pyramid through three reusable tweens: the drop on entry, the pop on touch and
    /// the endless idle pulse. It raises OnPyramidFall when the drop lands.
    /// </summary>
    public class Pyramid : ScatterGameObjectController
    {
        public enum EffectType
        {
            EnterGame,
            OnClick,
            Ready
        }

        public int PyramidNumber { get; private set; }
        public delegate void OnPyramidFallHandler(Pyramid target);
        /// <summary>
        /// Raised from the drop tween when the fall step completes, before the small bounce that
        /// follows.
        /// </summary>
        public event OnPyramidFallHandler OnPyramidFall;

        private IHOTweenComponent pyramidDown;
        private IHOTweenComponent pyramidTouch;
        private IHOTweenComponent pyramidScale;

        public Pyramid(cs_ScatterGameBase game, GameObject assignedObj, int pyramidNumber): base(game, assignedObj)
        { 
            PyramidNumber = pyramidNumber;
        }

        /// <summary>
        /// A higher pyramid number trades spins for multiplier (1: 2x/20, 2: 3x/15, 3: 5x/10, 4:
        /// 10x/5). Any other number gets the 2x/20 result.
        /// </summary>
        public ScatterGameResult GetGameResult()
        {
            switch (PyramidNumber)
            {
                case 1: return new ScatterGameResult() { multiplier = 2, spinTimes = 20 };
                case 2: return new ScatterGameResult() { multiplier = 3, spinTimes = 15 };
                case 3: return new ScatterGameResult() { multiplier = 5, spinTimes = 10 };
                case 4: return new ScatterGameResult() { multiplier = 10, spinTimes = 5 };
                default: return new ScatterGameResult() { multiplier = 2, spinTimes = 20 };
            }
        }

        public Vector3 Position { get { return go.transform.position; } }


        public override void Create()
        {
            CreatePyramidDown();
            CreatePyramidTouch();
            CreatePyramidScale();

            // The pyramid stays hidden until the drop tween's first, zero-length step activates
            // it.
            go.SetActive(false);
        }

        public override void Reset()
        {
            go.SetActive(false);
            // Restores scale 1 because the touch tween ends at 0.8 and a paused pulse can leave
            // the scale anywhere between 1 and 1.03.
            go.transform.localScale = new Vector3 (1, 1, 1);
        }

        public override void End()
        {
            Stop();
        }

        public override float Play(int effect = 0)
        {
            IHOTweenComponent sample;

            // Restart replays the chosen sequence from its start, and its duration is returned so
            // callers can wait on it. An unknown effect returns 0 and plays nothing.
            switch ((EffectType)effect)
            {
                case EffectType.EnterGame: sample = pyramidDown; break;
                case EffectType.OnClick:
                    // Pauses the pulse first so the two sequences don't both drive localScale at
                    // once.
                    pyramidScale.Pause();
                    sample = pyramidTouch;
                    break;
                case EffectType.Ready:
                    sample = pyramidScale;
                    break;
                default: return 0.0f;
            }

            sample.Restart();
            return sample.duration;
        }
        
        public override void OnTouchDown(TouchDownEvtArg e)
        {
            // The result is stored before the animation, so the selection counts even if the round
            // ends early. The click tween's length is added to the shared e.WaitingTime that the
            // caller waits on.
            game.GameResult = GetGameResult();
            e.WaitingTime += Play(Pyramid.EffectType.OnClick);
            game.PlaySound((int)SoundType.PYRAMID_SELECTED);
        }

        public float Play(EffectType effect)
        {
            return Play((int)effect);
        }

        public void Stop()
        {
            // Only the pulse is paused because it is the one sequence with infinite loops. The
            // hasStarted check skips a sequence that never ran.
            if (pyramidScale != null && pyramidScale.hasStarted)
                pyramidScale.Pause();
            go.SetActive(false);
        }

        #region Utility Funnction
        /// <summary>
        /// This is the fall duration in seconds: pyramids 1 and 2 take 0.05, 3 takes 0.1 and 4
        /// takes 0.15. With the two 0.05 s bounce steps, pyramid 4's whole drop lasts 0.25 s.
        /// </summary>
        private float GetFallDownTime()
        {
            switch (PyramidNumber)
            {
                case 1:
                case 2: return 0.05f;
                case 3: return 0.1f;
                case 4: return 0.15f;
                default: return 0.0f;
            }
        }
        #endregion
        #region Pyramid part
        private void CreatePyramidDown()
        {
            if (pyramidDown == null)
            {
                Transform transform = go.transform;
                // The local position at creation time is taken as the resting spot, and every
                // restart returns the pyramid to this spot.
                Vector3 pos = transform.localPosition;

                // The local variable shadows the field until the final assignment. Steps: jump
                // instantly 400 units up and show the pyramid, fall back to rest, fire
                // OnPyramidFall, then bounce up 10 units and back.
                Sequence pyramidDown = new Sequence();
                pyramidDown.Append(
                    HOTween.To(transform, 0.0f, new TweenParms()
                        .Prop("localPosition", new Vector3(pos.x, pos.y + 400, pos.z))
                        .OnComplete(() => { go.SetActive(true); })
                    ));
                pyramidDown.Append(
                    HOTween.To(transform, GetFallDownTime(), new TweenParms()
                        .Prop("localPosition", new Vector3(pos.x, pos.y, pos.z))
                        .OnComplete(() =>
                        {
                            if (OnPyramidFall != null)
                                OnPyramidFall(this);
                        })
                    ));
                pyramidDown.Append(
                    HOTween.To(transform, 0.05f, new TweenParms()
                        .Prop("localPosition", new Vector3(pos.x, pos.y + 10, pos.z))
                    ));
                pyramidDown.Append(
                    HOTween.To(transform, 0.05f, new TweenParms()
                    .Prop("localPosition", new Vector3(pos.x, pos.y, pos.z))
                    ));

                pyramidDown.loops = 1;
                // Keeping the finished sequence alive lets Play call Restart on it again in later
                // rounds.
                pyramidDown.autoKillOnComplete = false;
                this.pyramidDown = pyramidDown;
            }
        }

        private void CreatePyramidTouch()
        {
            if (pyramidTouch == null)
            {
                Sequence pyramidTouch = new Sequence();
                // Grows to 1.3 and shrinks to 0.8 in 0.1 s each (0.2 s total). The pyramid stays
                // at 0.8 until Reset.
                pyramidTouch.Append(
                    HOTween.To(go.transform, 0.1f, new TweenParms()
                    .Prop("localScale", new Vector3(1.3f, 1.3f, 1.0f))
                    ));
                pyramidTouch.Append(
                    HOTween.To(go.transform, 0.1f, new TweenParms()
                    .Prop("localScale", new Vector3(0.8f, 0.8f, 1.0f))
                    ));

                pyramidTouch.loops = 1;
                pyramidTouch.autoKillOnComplete = false;
                this.pyramidTouch = pyramidTouch;
            }
        }

        private void CreatePyramidScale()
        {
            if (pyramidScale == null)
            {
                Sequence pyramidScale = new Sequence();
                pyramidScale.Append(
                    HOTween.To(go.transform, 0.5f, new TweenParms()
                        .Prop("localScale", new Vector3(1.03f, 1.03f, 1.0f))
                    ));
                pyramidScale.Append(
                    HOTween.To(go.transform, 0.5f, new TweenParms()
                        .Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f))
                    ));
                // One pulse cycle is 0.5 s up to 1.03, 0.5 s back to 1, then a 0.5 s hold, 1.5 s
                // in all. loops = -1 repeats it until Stop or an OnClick play pauses it.
                pyramidScale.AppendInterval(0.5f);

                pyramidScale.loops = -1;
                pyramidScale.autoKillOnComplete = false;
                this.pyramidScale = pyramidScale;
            }
        }
        #endregion
    }

    /// <summary>
    /// A one-shot smoke effect that is shown for its animation and hidden again by the completion
    /// delegate registered in Create.
    /// </summary>
    public class Smoke : ScatterGameObjectController
    {
        public enum EffectType
        {
            SmokeDown,
        }

        public Smoke(cs_ScatterGameBase game, GameObject assignedObj): base(game, assignedObj) {}

        public void SetPos(Vector3 pos)
        {
            go.transform.position = pos;
        }

        public override void Create()
        {
            ps.SetAnimCompleteDelegate((SpriteBase sprite) => { go.SetActive(false); });
            go.SetActive(false);
        }

        public override void Reset()
        {
            go.SetActive(false);
        }

        /// <summary>
        /// Ignores the effect argument and always starts animation 0. It returns that animation's
        /// length so a caller could wait for it.
        /// </summary>
        public override float Play(int effect = 0)
        {
            go.SetActive(true);
            ps.PlayAnim((int)EffectType.SmokeDown);
            return ps.GetCurAnim().GetLength();
        }

        public override void End()
        {
            // empty
        }

        public override void OnTouchDown(TouchDownEvtArg e)
        {
            // empty
        }
    }

    /// <summary>
    /// The camel reacts to each landing: Play switches to the PyramidDown frame and hops, and Reset
    /// goes back to the standby frame.
    /// </summary>
    public class Camel : ScatterGameObjectController
    {
        public enum EffectType
        {
            CamelStandby,
            PyramidDown,
        }

        #region PyramidFullDown Part
        private IHOTweenComponent pyramidDown;

        #endregion
        public Camel(cs_ScatterGameBase game, GameObject assignedObj): base(game, assignedObj) { }


        public override void Create()
        {
            CreatePyramidFullDownTween();
        }

        public override float Play(int effect = 0)
        {

            // The effect argument is not used, so the CamelStandby value passed from OnPyramidFall
            // still shows frame PyramidDown (1).
            go.SetActive(true);
            ps.SetCurFrame((int)EffectType.PyramidDown);

            pyramidDown.Restart();
            return pyramidDown.duration;
        }

        public override void Reset()
        {
            ps.SetCurFrame((int)EffectType.CamelStandby);
        }

        private void CreatePyramidFullDownTween()
        {
            if (pyramidDown == null)
            {
                Transform transform = go.transform;
                Vector3 pos = transform.localPosition;

                // A 10-unit hop from the position captured at creation, 0.1 s up and 0.1 s down,
                // kept alive for later restarts.
                Sequence pyramidDown = new Sequence();
                pyramidDown.Append(
                    HOTween.To(transform, 0.1f, new TweenParms()
                        .Prop("localPosition", new Vector3(pos.x, pos.y + 10, pos.z))
                    ));
                pyramidDown.Append(
                    HOTween.To(transform, 0.1f, new TweenParms()
                        .Prop("localPosition", new Vector3(pos.x, pos.y, pos.z))
                    ));

                pyramidDown.loops = 1;
                pyramidDown.autoKillOnComplete = false;
                this.pyramidDown = pyramidDown;
            }
        }

        public override void End()
        {
            // empty
        }

        public override void OnTouchDown(TouchDownEvtArg e)
        {
            // empty
        }
    }
    #endregion

    #region Enum

    /// <summary>
    /// The value 1 is what PyramidSelected passes to game.PlaySound.
    /// </summary>
    private enum SoundType
    {
        PYRAMID_SELECTED = 1,
    }

    #endregion
}

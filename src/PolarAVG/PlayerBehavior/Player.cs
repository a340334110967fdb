/*
 * Moves the player sprite from target to target. Jump2Target builds a relative HOTween tween
 * toward a floe, floating plate or shoreside; when it completes, Jump2TargetDoneCb plays a
 * Landing<T> behaviour and shakes the target. Landing ends in LandingDoneCb, which chooses one of
 * four follow-ups: a tumble on a cracked floe that ends the game, or a safe landing that scores
 * the floe and jumps to the next target from GetTerimal. On a plate it plays idle and activates
 * nearby floes after a delay, and on the shore it plays idle while PlayVictory later ends the
 * game. _target, _jumpBehavior and _landingBehavior are replaced at every step, and ModifyAnimPos
 * must run before each PlayAnim.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using PolarAVG.GameBehavior;
using PolarAVG.FloeBehavior;
using PolarAVG.FloatingPlateBehavior;
using PolarAVG.ShoresideBehavior;
using PolarAVG.RippleBehavior;

namespace PolarAVG.PlayerBehavior
{
    /// <summary>
    /// The class is reached from outside only through DelegateRun for a chosen floe, plus Reset and
    /// LocPos.
    /// </summary>
    public sealed class Player
    {
        /// <summary>
        /// 此為協成所需的代理類別
        /// </summary>
        public delegate Coroutine CoroutineDelegate(IEnumerator routine);

        /// <summary>
        /// 此為遊戲結束所需的代理類別
        /// </summary>
        public delegate void GameEndDelegate();

        private GameDataMgr DataMgr = GameDataMgr.Instance;

        //---玩家遊戲物件
        private GameObject _player = null;

        //---相依精靈
        private PackedSprite _ps = null;

        //---玩家初始座標
        private Vector3 _pos = new Vector3();

        //---跳躍實作行為
        private IJumpBehavior _jumpBehavior = null;

        //--落地實作行為
        private ILandingBehavior _landingBehavior = null;

        //---目標
        private object _target = null;

        //---渲染漣漪
        private Ripple _ripple = null;

        //---協程代理
        private CoroutineDelegate _coroutineDel = null;

        //---遊戲結束代理
        private GameEndDelegate _gameEndDel = null;

        public Player(GameObject gObj, Vector3 pos, CoroutineDelegate coroutineDel, Ripple ripple, GameEndDelegate gameEndDel)
        {

            // Places the object at pos straight away and starts idle animation 0; the object needs
            // a PackedSprite.
            _player = gObj;

            _ps = _player.GetComponent<PackedSprite>();

            _pos = pos;

            _coroutineDel = coroutineDel;

            _player.transform.localPosition = pos;

            _ripple = ripple;

            _gameEndDel = gameEndDel;

            _ps.PlayAnim(0);
        }

        public Vector3 LocPos
        {
            get
            {
                return _player.transform.localPosition;
            }
            private set
            {
            }
        }

        /// <summary>
        /// 高度偏移修正
        /// </summary>
        private float ModifyHeightOffset(float sHeight, float dHeight, float offset)
        {
            // Every branch returns dHeight - sHeight + offset. For example, source 100,
            // destination 60 and offset 10 give -40 + 10 = -30, and source 60, destination 100
            // give 50. The result is used as a relative y change for the jump tween.
            if (sHeight > dHeight)
            {
                return -Mathf.Abs(sHeight - dHeight) + offset;
            }
            else if (sHeight < dHeight)
            {
                return Mathf.Abs(sHeight - dHeight) + offset;
            }
            else
            {
                return Mathf.Abs(sHeight - dHeight) + offset;
            }

        }

        /// <summary>
        /// 此為啟動浮冰資訊,並且限制移動範圍
        /// </summary>
        private IEnumerator ActiveFloeStatus(float sec, FloatingPlate obj)
        {
            // Waits sec before showing points and enabling the floes near the plate; LandingDoneCb
            // passes 0.4 s.
            yield return new WaitForSeconds(sec);

            DataMgr.ShowPoint();

            string[] floes = DataMgr.GetFloatingPlateFloeNearby(obj.Name);
            foreach (var floeKey in floes)
            {
                // Each floe listed for the plate gets its collider back on and full colour,
                // undoing Floe.Reset and Floe.DelegateRun.
                Floe floe = DataMgr.GetFloe(floeKey);
                floe.SetColliderAct(true);
                floe.SetFloeColorActive(true);
            }
        }

        /// <summary>
        /// 此為實作落地行為,依傳入目標類型,修改動畫暨位置偏移
        /// </summary>
        private void LandingDoneCb<T>(T obj)
        {
            // Landing<T> calls this with the target it was built for, so the runtime type check
            // chooses the follow-up. On a floe, Crack selects TumbleLandig, whose callback ends
            // the game; otherwise SafeLanding leads on to JumpOffFloe.
            if (obj is Floe)
            {
                Floe floe = obj as Floe;
                if (floe.Crack)
                {
                    _landingBehavior = new TumbleLandig(_player, _ps, ModifyAnimPos, TumbleLandigDoneCb, floe, _ripple);
                    _landingBehavior.Play();

                }
                else
                {
                    _landingBehavior = new SafeLanding(_player, _ps, ModifyAnimPos, SafeLandlingDoneCb, floe);
                    _landingBehavior.Play();
                }
            }
            else if (obj is FloatingPlate)
            {
                // The shift comes before PlayAnim so that the offset is taken from the animation
                // still running.
                ModifyAnimPos(0);
                _ps.PlayAnim(0);
                FloatingPlate floatPlate = obj as FloatingPlate;
                // Started with the sprite's own StartCoroutine, not through _coroutineDel.
                _ps.StartCoroutine(ActiveFloeStatus(0.4f, floatPlate));
            }
            else if (obj is Shoreside)
            {
                ModifyAnimPos(0);
                _ps.PlayAnim(0);
            }
        }

        /// <summary>
        /// 此為設定落地行為
        /// </summary>
        private void SetLandingBehavior<T>(T obj)
        {
            // Stores the landing behaviour without playing it; each caller runs Play immediately
            // after.
            _landingBehavior = new Landing<T>(_player, _ps, ModifyAnimPos, LandingDoneCb, obj);
        }

        /// <summary>
        /// 此為修正玩家跳著座標
        /// </summary>
        private void ModifyAnimPos(int destAnim)
        {
            // The offset depends on both the current and the next animation, so this must run
            // before PlayAnim. Example: idle (0) at (0, 0) going to 1 moves to (-15, 133), and
            // going from 1 back to 0 adds 15 and subtracts 133, returning to the start. Pairs not
            // listed, including 4 to 5, leave the position unchanged.
            Vector3 pos = _player.transform.localPosition;

            switch (_ps.CurAnimIndex)
            {
                case 0:
                    switch (destAnim)
                    {
                        case 1:
                            _player.transform.localPosition = new Vector3(pos.x - 15.0f, pos.y + 133.0f, pos.z);
                            break;
                        case 3:
                            _player.transform.localPosition = new Vector3(pos.x - 10.0f, pos.y, pos.z);
                            break;
                        case 2:
                            _player.transform.localPosition = new Vector3(pos.x - 42.0f, pos.y + 31.0f, pos.z);
                            break;
                        case 4:
                            _player.transform.localPosition = new Vector3(pos.x - 35.0f, pos.y - 5.0f, pos.z);
                            break;
                    }

                    break;
                case 1:
                    switch (destAnim)
                    {
                        case 0:
                            _player.transform.localPosition = new Vector3(pos.x + 15.0f, pos.y - 133.0f, pos.z);
                            break;
                        case 3:
                            _player.transform.localPosition = new Vector3(pos.x + 6.0f, pos.y - 133.0f, pos.z);
                            break;
                    }

                    break;
                case 3:
                    switch (destAnim)
                    {
                        case 0:
                            _player.transform.localPosition = new Vector3(pos.x + 9.0f, pos.y, pos.z);
                            break;
                        case 4:
                            _player.transform.localPosition = new Vector3(pos.x - 35.0f, pos.y - 5.0f, pos.z);
                            break;
                    }

                    break;
                case 4:
                    switch (destAnim)
                    {
                        case 0:
                            _player.transform.localPosition = new Vector3(pos.x + 35.0f, pos.y + 5.0f, pos.z);
                            break;
                        case 5:
                            break;
                    }

                    break;
                case 5:
                    switch (destAnim)
                    {
                        case 7:
                            _player.transform.localPosition = new Vector3(pos.x, pos.y + 5.0f, pos.z);
                            break;

                    }
                    break;
                case 7:
                    switch (destAnim)
                    {
                        case 8:
                            _player.transform.localPosition = new Vector3(pos.x + 14.0f, pos.y - 65.0f, pos.z);
                            break;
                    }

                    break;
                case 6:
                    switch (destAnim)
                    {
                        case 0:
                            _player.transform.localPosition = new Vector3(pos.x + 44.0f, pos.y + 5.0f, pos.z);
                            break;
                        case 1:
                            _player.transform.localPosition = new Vector3(pos.x + 20.0f, pos.y + 133.0f, pos.z);
                            break;
                    }
                    break;
            }

        }

        /// <summary>
        /// 此為實作玩家跳著流程
        /// </summary>
        private void Jump2Target(object obj)
        {
            // Every tween is relative, because Prop's third argument is true, so each vector is
            // added to the current localPosition over 0.5 s. The target is passed as the
            // OnComplete parameter that Jump2TargetDoneCb reads back.
            Vector3 pos = LocPos;

            if (obj is Floe)
            {
                Floe target = obj as Floe;
                // For a floe marked in scrollEnableMap only y changes; x and z keep their current
                // values.
                if (DataMgr.scrollEnableMap[target.Name])
                {
                    Vector3 tpos = target.LocalPos;

                    float tmpHeight = ModifyHeightOffset(pos.y, tpos.y, DataMgr.playerJumpFloeOffset);
                    TweenParms param = new TweenParms().Prop("localPosition", new Vector3(0.0f, tmpHeight, 0.0f), true).Ease(EaseType.Linear).OnComplete(Jump2TargetDoneCb, target);
                    _jumpBehavior = new JumpBehavior(_player, _ps, ModifyAnimPos, 0.5f, param);
                    _jumpBehavior.Jump();

                }
                else
                {
                    // The landing spot is the floe's position inside its parent plus the parent's
                    // own position. For example, parent x 400, floe x 50 and player x 100 give an
                    // x change of 350; pars.z - 1 is added to z.
                    Vector3 pars = target.GetParLocalPos + target.LocalPos;

                    float xpos = pars.x - pos.x;
                    float tmpHeight = ModifyHeightOffset(pos.y, pars.y, DataMgr.playerJumpFloeOffset);
                    TweenParms param = new TweenParms().Prop("localPosition", new Vector3(xpos, tmpHeight, pars.z - 1.0f), true).Ease(EaseType.Linear).OnComplete(Jump2TargetDoneCb, target);
                    _jumpBehavior = new JumpBehavior(_player, _ps, ModifyAnimPos, 0.5f, param);
                    _jumpBehavior.Jump();
                }
            }
            else if (obj is FloatingPlate)
            {
                FloatingPlate target = obj as FloatingPlate;
                if (DataMgr.FloatingPlateScrollEnableMap[target.Name])
                {
                    Vector3 tpos = target.LocalPos;

                    float tmpHeight = ModifyHeightOffset(pos.y, tpos.y, DataMgr.playerJump2FloatingPlateOffsetHeight);
                    TweenParms param = new TweenParms().Prop("localPosition", new Vector3(0.0f, tmpHeight, 0.0f), true).Ease(EaseType.Linear).OnComplete(Jump2TargetDoneCb, target);
                    _jumpBehavior = new JumpBehavior(_player, _ps, ModifyAnimPos, 0.5f, param);
                    _jumpBehavior.Jump();
                }
                else
                {
                    Vector3 pars = target.LocalPos;

                    // Adds the plate's configured distance offset plus a further 15 to the x gap.
                    float xpos = pars.x - pos.x + DataMgr.playerJump2FloatingPlateOffsetDis + 15.0f;
                    float tmpHeight = ModifyHeightOffset(pos.y, pars.y, DataMgr.playerJump2FloatingPlateOffsetHeight);
                    TweenParms param = new TweenParms().Prop("localPosition", new Vector3(xpos, tmpHeight, pars.z - 1.0f), true).Ease(EaseType.Linear).OnComplete(Jump2TargetDoneCb, target);
                    _jumpBehavior = new JumpBehavior(_player, _ps, ModifyAnimPos, 0.5f, param);
                    _jumpBehavior.Jump();
                }
            }
            else if (obj is Shoreside)
            {
                Shoreside target = obj as Shoreside;

                // The shore position is likewise parent plus local, with its own distance and
                // height offsets.
                Vector3 tpos = target.ParLocalPos + target.LocalPos;

                float xpos = tpos.x - pos.x + DataMgr.playerJump2ShorsideOffsetDis;
                float tmpHeight = ModifyHeightOffset(pos.y, tpos.y, DataMgr.playerJump2ShorsideOffsetHeight);
                TweenParms param = new TweenParms().Prop("localPosition", new Vector3(xpos, tmpHeight, tpos.z - 1.0f), true).Ease(EaseType.Linear).OnComplete(Jump2TargetDoneCb, target);
                _jumpBehavior = new JumpBehavior(_player, _ps, ModifyAnimPos, 0.5f, param);
                _jumpBehavior.Jump();
            }
        }

        /// <summary>
        /// 此為實作玩家調到目標後,玩家播放與目標實作動畫
        /// </summary>
        private void Jump2TargetDoneCb(TweenEvent data)
        {
            object[] objs = data.parms;
            // parms[0] is the target handed to OnComplete in Jump2Target.
            object obj = objs[0];
            if (obj is Floe)
            {
                Floe floe = obj as Floe;
                // Both floe branches take the same steps, so the scroll flag changes nothing at
                // this point.
                if (DataMgr.scrollEnableMap[floe.Name])
                {
                    SetLandingBehavior<Floe>(floe);
                    _landingBehavior.Play();
                    floe.PlayShakeAnim();

                }
                else
                {
                    SetLandingBehavior<Floe>(floe);
                    _landingBehavior.Play();
                    floe.PlayShakeAnim();

                }
            }
            else if (obj is FloatingPlate)
            {
                FloatingPlate floate = obj as FloatingPlate;
                SetLandingBehavior<FloatingPlate>(floate);
                _landingBehavior.Play();
                floate.PlayShakeAnim();


            }
            else if (obj is Shoreside)
            {
                Shoreside shor = obj as Shoreside;
                SetLandingBehavior<Shoreside>(shor);
                _landingBehavior.Play();

                // Victory starts 1 s after the shore landing begins, run through _coroutineDel.
                _coroutineDel(PlayVictory(1.0f));
            }

        }

        /// <summary>
        /// 此為播放勝利動畫
        /// </summary>
        private IEnumerator PlayVictory(float sec)
        {
            yield return new WaitForSeconds(sec);

            // Scores the bonus at the player's object and shows the board, then switches to
            // animation 2 with its offset and plays sound 5. It waits 2 s before the game-end
            // delegate, so the pose stays on screen.
            int floeScore = DataMgr.GetBonusRewardFloeScore();
            DataMgr.ScoreMove(_player, floeScore);

            DataMgr.ScoreBoardShow();

            ModifyAnimPos(2);
            _ps.PlayAnim(2);

            DataMgr.MusicPlay(5);

            yield return new WaitForSeconds(2.0f);

            _gameEndDel();
        }

        /// <summary>
        /// 實作玩家當到冰塊
        /// </summary>
        public void DelegateRun(Floe floe)
        {
            // Fits Floe.FloeDelegate: the floe that raised the event becomes the next jump target.
            _target = floe;
            Jump2Target(_target);
        }

        /// <summary>
        /// 實作玩家碎到冰塊
        /// </summary>
        private void TumbleLandigDoneCb()
        {
            // A tumble on a cracked floe ends the game at once; no score is shown here.
            _gameEndDel();
        }

        /// <summary>
        /// 實作當玩家落到冰塊
        /// </summary>
        private void SafeLandlingDoneCb(Floe floe)
        {
            // Starts the 0.1 s pause before the floe is scored and the player leaves it.
            _coroutineDel(JumpOffFloe(0.1f, floe));

        }

        /// <summary>
        /// 實作玩家離開冰塊
        /// </summary>
        private IEnumerator JumpOffFloe(float sec, object target)
        {
            yield return new WaitForSeconds(sec);

            Floe floe = target as Floe;
            // Scores the floe and cracks its neighbours before the next jump begins.
            floe.ShowFloeScore(false);

            if (floe != null)
            {
                // GetTerimal maps the floe name to the next target; a null result is logged and
                // the player stays where it is.
                object obj = DataMgr.GetTerimal(floe.Name);
                if (obj == null)
                {
                    Debug.LogError(string.Format("obj is null, floeName is {0}", floe.Name));

                }
                else
                {
                    // For a plate, the scroll distance is worked out first, so whatever receives
                    // the scroll delegate has the new distance before the jump-off event fires.
                    if (obj is FloatingPlate)
                    {
                        FloatingPlate floatPlate = obj as FloatingPlate;
                        floe.CalFloe2PlateScrollDis(floe, floatPlate);

                    }
                    _target = obj;
                    Jump2Target(_target);


                    // The jump-off event fires after the jump tween has started, and then the floe
                    // shakes as the player leaves it.
                    floe.RunJumpOffFloe();
                    floe.PlayShakeAnim();

                }
            }
        }

        /// <summary>
        /// 此為重置玩家
        /// </summary>
        public void Reset()
        {
            // Restores the constructor position and idle animation; _target and the behaviours are
            // left as they are.
            _player.transform.localPosition = _pos;
            _ps.PlayAnim(0);
        }

    }
}

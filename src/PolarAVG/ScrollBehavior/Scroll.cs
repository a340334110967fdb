/*
 * Slides a GameObject by replaying a relative HOTween tween. SetScrollDis stores a 0.5 s move of
 * -dis along x. DelegateRun and JumpOffDelegate, which match the floe event signatures, each start
 * a fresh tweener with whatever parameters are current.
 */
using Holoville.HOTween;
using PolarAVG.FloeBehavior;
using UnityEngine;

namespace PolarAVG.ScrollBehavior
{
    public sealed class Scroll
    {
        private GameObject _scroll = null;

        private float _duration = 0.0f;

        private Tweener _tweener = null;

        private TweenParms _param = null;

        private Vector3 _initPos = new Vector3(0.0f, 0.0f, 0.0f);

        public Scroll(GameObject obj, float duration, TweenParms param)
        {
            _scroll = obj;
            _param = param;
            _duration = duration;
        }

        public void ResetTweenerParam(float duration,TweenParms param)
        {
            _duration = duration;
            _param = param;
        }

        private void RunTweener()
        {
            // A new tweener is made on every run, and because the move is relative, each run
            // shifts the object again.
            _tweener = HOTween.To(_scroll.transform, _duration, _param);
            _tweener.Play();
        }

        public void DelegateRun(Floe floe)
        {
            RunTweener();
        }

        public void JumpOffDelegate()
        {
            RunTweener();
        }

        public void SetMoveDis(float dis)
        {

        }

        /// <summary>
        /// 此為重置位置
        /// </summary>
        public void Reset()
        {
            // Returns the object to the origin, not to the position it had before any scrolling.
            _scroll.transform.localPosition = _initPos;
        }

        /// <summary>
        /// 此為設定位移量
        /// </summary>
        public void SetScrollDis(float dis)
        {
            // The value is negative, so a distance of 400 moves the object 400 units toward lower
            // x.
            Vector3 scrollTo = new Vector3(-dis, 0.0f, 0.0f);
            TweenParms param = new TweenParms().Prop("localPosition", scrollTo, true).Ease(EaseType.Linear);
            ResetTweenerParam(0.5f, param);
        }
    }
}

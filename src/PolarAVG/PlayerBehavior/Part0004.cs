/*
 * Player jump and landing sequences, each driven by a PackedSprite's animation indexes. Every step
 * calls the animation-position delegate with the same index right before PlayAnim, so the sprite's
 * offset matches the frames it is about to show. The landing classes advance by registering
 * AnimDelegate as the sprite's completion handler: each finished animation selects the next one.
 * The handler is cleared before the final step so no later completion re-enters the chain.
 * JumpBehavior plays animation 1 while HOTween moves the transform.
 */
namespace PolarAVG.PlayerBehavior {
	using UnityEngine;
	using PolarAVG.GameBehavior;
	using PolarAVG.FloeBehavior;
	using PolarAVG.RippleBehavior;
	using Holoville.HOTween;
	
	#region IJumpBehavior
	class JumpBehavior : IJumpBehavior {
		public delegate void ModifyAnimPosDelegate(int animId);
		
		private GameDataMgr DataMgr = GameDataMgr.Instance;
		private float _duration;
		private GameObject _gObj;
		private TweenParms _parms;
		private PackedSprite _ps;
		private ModifyAnimPosDelegate _animPosDel;
		
		#region Constructor
		public JumpBehavior(GameObject gObj, PackedSprite ps, 
		                    ModifyAnimPosDelegate del, float duration, TweenParms param) {
			_gObj = gObj;
			_ps = ps;
			_animPosDel = del;
			_duration = duration;
			_parms = param;
		}
		#endregion
		
		#region IJumpBehavior Method
		/// <summary>
		/// The tween starts in the same call as the animation and sound, so motion and jump frames
		/// begin together; its targets come entirely from the TweenParms given to the constructor.
		/// </summary>
		public void Jump() {
			_animPosDel(1);
			_ps.PlayAnim(1);
			DataMgr.MusicPlay(2);
			HOTween.To(_gObj.transform, _duration, _parms);
		}
		#endregion
	}
	#endregion
	
	#region ILandingBehavior - Landing
	class Landing<T> : ILandingBehavior {
		public delegate void ModifyAnimPosDelegate(int animId);
		public delegate void LandingDoneCbDelegate<U>(T obj);
		private PackedSprite _ps;
		private ModifyAnimPosDelegate _animPosDel;
		private LandingDoneCbDelegate<T> _cbDel;
		private T _obj;
		
		#region Constructor
		public Landing(GameObject gObj, PackedSprite ps, 
		               ModifyAnimPosDelegate AniPosDel, LandingDoneCbDelegate<T> cbDel, T obj) {
			_ps = ps;
			_animPosDel = AniPosDel;
			_cbDel = cbDel;
			_obj = obj;
		}
		#endregion
		
		#region ILandingBehavior Method

		public void Play() {
			_ps.SetAnimCompleteDelegate(AnimDelegate);
			_animPosDel(3);
			_ps.PlayAnim(3);
		}
		
		private void AnimDelegate(SpriteBase sprt) {
			// Ignores completions of any animation other than 3, so the callback fires only when
			// the landing animation itself ends.
			if (_ps.CurAnimIndex != 3)
				return;
			_ps.SetAnimCompleteDelegate(null);
			_cbDel(_obj);
		}
		
		#endregion
	}
	
	#endregion
	
	#region ILandingBehavior - SafeLanding
	class SafeLanding : ILandingBehavior {
		public delegate void ModifyAnimPosDelegate(int animId);
		public delegate void LandingDoneDelegate(Floe floe);
		private PackedSprite _ps;
		private ModifyAnimPosDelegate _animPosDel;
		private LandingDoneDelegate _cbDel;
		private Floe _floe;
		
		#region Constructor
		public SafeLanding(GameObject gObj, PackedSprite ps, 
		                   ModifyAnimPosDelegate AniPosDel, LandingDoneDelegate cbDel, Floe floe) {
			_ps = ps;
			_animPosDel = AniPosDel;
			_cbDel = cbDel;
			_floe = floe;
		}
		#endregion
		
		#region ILandingBehavior Method

		public void Play() {
			_ps.SetAnimCompleteDelegate(AnimDelegate);
			_animPosDel(4);
			_ps.PlayAnim(4);
		}
		
		/// <summary>
		/// Chains 4 → 5 → 6 → 0; index 0 is started before the callback, so the sprite is already
		/// playing it when the caller takes over.
		/// </summary>
		private void AnimDelegate(SpriteBase sprt) {
			switch(sprt.CurAnimIndex) {
			case 4:
				_animPosDel(5);
				// Changes loopCycles on whatever GetCurAnim returns at this moment, before
				// PlayAnim(5) switches animations.
				_ps.GetCurAnim().loopCycles = 1;
				_ps.PlayAnim(5);
				break;
			case 5:
				_animPosDel(6);
				_ps.PlayAnim(6);
				break;
			case 6:
				_animPosDel(0);
				_ps.PlayAnim(0);
				_ps.SetAnimCompleteDelegate(null);
				_cbDel(_floe);
				break;
			default:
				break;
			}
		}

		#endregion
	}
	#endregion
	
	#region ILandingBehavior - TumbleLanding
	internal class TumbleLandig : ILandingBehavior {
		public delegate void ModifyAnimPosDelegate(int animId);
		public delegate void ActionDelegate();
		private GameDataMgr DataMgr = GameDataMgr.Instance;
		private GameObject _gObj;
		private PackedSprite _ps;
		private ModifyAnimPosDelegate _animPosDel;
		private ActionDelegate _cbDel;
		private Floe _floe;
		private Ripple _ripple;	
		
		#region Constructor
		public TumbleLandig(GameObject gObj, PackedSprite ps, 
		                    ModifyAnimPosDelegate AniPosDel, ActionDelegate cbDel, Floe floe, Ripple ripple) {
			_gObj = gObj;
			_ps = ps;
			_animPosDel = AniPosDel;
			_cbDel = cbDel;
			_floe = floe;
			_ripple = ripple;
		}
		#endregion
		
		#region ILandingBehavior Method
		
		public void Play() {
			_ps.SetAnimCompleteDelegate(AnimDelegate);
			_animPosDel(4);
			_ps.PlayAnim(4);
		}
		
		/// <summary>
		/// Chains 4 → 5 → 7; completion of 7 hands off to AnimProc, which later re-registers this
		/// handler for 8, and completion of 8 ends the sequence through TumbleEndProc.
		/// </summary>
		private void AnimDelegate(SpriteBase sprt) {
			switch(sprt.CurAnimIndex) {
			case 4:
				_animPosDel(5);
				_ps.GetCurAnim().loopCycles = 0;
				_ps.PlayAnim(5);
				_floe.PlayCrackAnim();
				break;
			case 5:
				_animPosDel(7);
				_ps.PlayAnim(7);
				break;
			case 7:
				// Clearing the handler after starting the coroutine is fine because AnimProc only
				// waits on its first step; it re-registers the handler itself before playing 8.
				_ps.StartCoroutine(AnimProc(0.1f));
				_ps.SetAnimCompleteDelegate(null);
				break;
			case 8:
				_ps.SetAnimCompleteDelegate(null);
				_ps.StartCoroutine(TumbleEndProc(0.5f));
				break;
			default:
				break;
			}
		}
		#endregion
		
		#region Coroutine
		/// <summary>
		/// Runs after animation 7: after sec seconds it shows the floe score and a single ripple,
		/// waits 1.2 s, plays 8 with sound 4, then adds a double ripple 0.2 s later; with sec 0.1
		/// the double ripple comes 0.1 + 1.2 + 0.2 = 1.5 s in.
		/// </summary>
		private System.Collections.IEnumerator AnimProc(float sec) {
			yield return new WaitForSeconds(sec);
			_floe.ShowFloeScore(true);
			_ripple.PlaySignleRipple(_gObj, new Vector3(100, -200, 0));
			yield return new WaitForSeconds(1.2f);
			_ps.SetAnimCompleteDelegate(AnimDelegate);
			_animPosDel(8);
			_ps.PlayAnim(8);
			DataMgr.MusicPlay(4);
			yield return new WaitForSeconds(0.2f);
			_ripple.PlayDoubleRipple(_gObj, new Vector3(110, -200, 0));
		}
		
		/// <summary>
		/// Delays the done callback by sec seconds after animation 8 finishes.
		/// </summary>
		private System.Collections.IEnumerator TumbleEndProc(float sec) {
			yield return new WaitForSeconds(sec);
			_cbDel();
		}
		#endregion
	}
	#endregion

}

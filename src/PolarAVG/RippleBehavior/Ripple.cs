namespace PolarAVG.RippleBehavior {
	using System.Collections;
	using UnityEngine;

	/// <summary>
	/// Water rings where something falls in: two ring sprites under the water level, ripple_1 and
	/// ripple_2, hidden until played.
	/// </summary>
	public sealed class Ripple {

		public delegate Coroutine CoroutineDelegate(IEnumerator routine);

		//---第二圈漣漪延遲
		private const float DOUBLE_RIPPLE_DELAY = 0.3f;

		private GameObject _waterLevel;
		private PackedSprite[] _ripples;
		private CoroutineDelegate _coroutineDel;

		#region Constructor
		public Ripple(GameObject waterLevel, CoroutineDelegate coroutineDel) {
			_waterLevel = waterLevel;
			_coroutineDel = coroutineDel;

			_ripples = new PackedSprite[2];
			for (int i = 0; i < _ripples.Length; ++i) {
				_ripples[i] = _waterLevel.transform.Find(string.Format("ripple_{0}", i + 1)).GetComponent<PackedSprite>();
				_ripples[i].Hide(true);
			}
		}
		#endregion

		#region Ripple Behavior
		/// <summary>
		/// One ring at the target's place, moved by offset.
		/// </summary>
		public void PlaySignleRipple(GameObject target, Vector3 offset) {
			Play(_ripples[0], target, offset);
		}

		/// <summary>
		/// Two rings, the second a moment after the first.
		/// </summary>
		public void PlayDoubleRipple(GameObject target, Vector3 offset) {
			Play(_ripples[0], target, offset);
			_coroutineDel(PlayLater(DOUBLE_RIPPLE_DELAY, _ripples[1], target, offset));
		}

		private IEnumerator PlayLater(float sec, PackedSprite ripple, GameObject target, Vector3 offset) {
			yield return new WaitForSeconds(sec);
			Play(ripple, target, offset);
		}

		private void Play(PackedSprite ripple, GameObject target, Vector3 offset) {
			ripple.transform.position = target.transform.position;
			ripple.transform.localPosition += offset;
			ripple.Hide(false);
			ripple.SetAnimCompleteDelegate(RippleAnimCompleteDelegate);
			ripple.PlayAnim(0);
		}

		private void RippleAnimCompleteDelegate(SpriteBase sprt) {
			sprt.SetAnimCompleteDelegate(null);
			sprt.Hide(true);
		}
		#endregion
	}
}

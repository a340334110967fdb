namespace PolarAVG.FloatingPlateBehavior {
	using UnityEngine;
	using Holoville.HOTween;
	using PolarAVG.FloeBehavior;
	using PolarAVG.GlacierBehavior;

	/// <summary>
	/// A bobbing ice plate between two floe columns, with the glacier standing on it.
	/// </summary>
	public sealed class FloatingPlate {

		private GameObject _floatingPlate;
		private PackedSprite _ps;
		private Glacier _glacier;
		//---浮動平台卡片行走偏移
		private Floe.ScrollDelegate _scrollDisDel;

		#region Constructor
		public FloatingPlate(GameObject gObj, Vector3 pos, Vector3 rot, float playTime, TweenParms playParms, Floe.ScrollDelegate scrDel) {
			_floatingPlate = gObj;
			_ps = _floatingPlate.GetComponent<PackedSprite>();
			_scrollDisDel = scrDel;
			Name = _floatingPlate.name;

			_floatingPlate.transform.localPosition = pos;
			_floatingPlate.transform.localRotation = Quaternion.Euler(rot);
			// The plate bobs for as long as the scene lives (the parameters loop).
			HOTween.To(_floatingPlate.transform, playTime, playParms);
		}
		#endregion

		#region FloatingPlate Behavior (Method, Property)
		public string Name {
			get;
			private set;
		}

		public Vector3 LocalPos {
			get { return _floatingPlate.transform.localPosition; }
		}

		public void SetGlacierChild(Glacier glacier) {
			_glacier = glacier;
		}

		public void PlayGlacier(float playTime, TweenParms playParms) {
			HOTween.To(_glacier.GetTransform, playTime, playParms);
		}

		/// <summary>
		/// The plate shakes under a landing, then goes back to idle.
		/// </summary>
		public void PlayShakeAnim() {
			_ps.SetAnimCompleteDelegate(ShakeAnimCompleteDelegate);
			_ps.PlayAnim((int)AnimDef.Shake);
		}

		private void ShakeAnimCompleteDelegate(SpriteBase sprt) {
			_ps.SetAnimCompleteDelegate(null);
			_ps.PlayAnim((int)AnimDef.Idle);
		}
		#endregion
	}
}

namespace PolarAVG.ShoresideBehavior {
	using UnityEngine;
	using Holoville.HOTween;
	using PolarAVG.FloeBehavior;
	using PolarAVG.GlacierBehavior;

	/// <summary>
	/// A shore at either end of the water, with its glacier; the far one is the last landing.
	/// </summary>
	public sealed class Shoreside {

		private GameObject _parent;
		private GameObject _shoreside;
		private Glacier _glacier;
		//---岸邊獎勵
		private Floe.RewardDelegate _rewardDel;

		#region Constructor
		public Shoreside(GameObject parent, GameObject gObj, Vector3 pos, Vector3 rot, Floe.RewardDelegate rewardDel) {
			_parent = parent;
			_shoreside = gObj;
			_rewardDel = rewardDel;

			_shoreside.transform.localPosition = pos;
			_shoreside.transform.localRotation = Quaternion.Euler(rot);
		}
		#endregion

		#region Shoreside Behavior (Method, Property)
		/// <summary>
		/// Position in the parent (the water level).
		/// </summary>
		public Vector3 LocalPos {
			get { return _shoreside.transform.localPosition; }
		}

		/// <summary>
		/// Position of the parent, which scrolls.
		/// </summary>
		public Vector3 ParLocalPos {
			get { return _parent.transform.localPosition; }
		}

		public void SetGlacierChild(Glacier glacier) {
			_glacier = glacier;
		}

		public void PlayGlacier(float playTime, TweenParms playParms) {
			HOTween.To(_glacier.GetTransform, playTime, playParms);
		}
		#endregion
	}
}

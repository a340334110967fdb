namespace PolarAVG.SnowflakeBehavior {
	using System.Collections.Generic;
	using UnityEngine;
	using Holoville.HOTween;

	/// <summary>
	/// Snow falling over the whole picture: each flake sprite under the foreground's snowflake node
	/// falls from the top edge of the width x height area to the bottom edge, over and over.
	/// </summary>
	public sealed class Snowflake {

		//---飄落時間 (秒)
		private const float MIN_FALL_TIME = 4.0f;
		private const float MAX_FALL_TIME = 8.0f;

		private float _width;
		private float _height;
		private List<Transform> _flakes = new List<Transform>();
		private List<Vector3> _initPos = new List<Vector3>();
		private List<Tweener> _tweeners = new List<Tweener>();

		#region Constructor
		public Snowflake(GameObject foreground, float width, float height) {
			_width = width;
			_height = height;

			foreach (Transform flake in foreground.transform.Find("snowflake")) {
				_flakes.Add(flake);
				_initPos.Add(flake.localPosition);
			}
		}
		#endregion

		#region Snowflake Behavior
		public void Play() {
			Reset();
			foreach (Transform flake in _flakes) {
				float x = Random.Range(-_width * 0.5f, _width * 0.5f);
				flake.localPosition = new Vector3(x, _height * 0.5f, flake.localPosition.z);
				TweenParms parms = new TweenParms().Prop("localPosition", new Vector3(x, -_height * 0.5f, flake.localPosition.z))
					.Ease(EaseType.Linear).Loops(-1, LoopType.Restart);
				_tweeners.Add(HOTween.To(flake, Random.Range(MIN_FALL_TIME, MAX_FALL_TIME), parms));
			}
		}

		/// <summary>
		/// Stops the snow and puts the flakes back where the scene had them.
		/// </summary>
		public void Reset() {
			foreach (Tweener tweener in _tweeners) {
				tweener.Kill();
			}
			_tweeners.Clear();

			for (int i = 0; i < _flakes.Count; ++i) {
				_flakes[i].localPosition = _initPos[i];
			}
		}
		#endregion
	}
}

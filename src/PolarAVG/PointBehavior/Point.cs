/*
 * Wraps a GameObject's PackedSprite so it can be shown or hidden, and places the object at local
 * (0, 150, -1) when constructed.
 */
namespace PolarAVG.PointBehavior {
	using UnityEngine;

	public sealed class Point {
		
		private GameObject _point;
		private PackedSprite _ps;


		#region Constructor
		public Point(GameObject gObj) {
			_point = gObj;
			_ps = _point.GetComponent<PackedSprite>();
			_point.transform.localPosition = new Vector3(0, 150, -1);
		}
		#endregion

		#region Point Behavior Method

		public void Hide() {
			_ps.Hide(true);
		}

		public void Show() {
			_ps.Hide(false);
		}
		#endregion

	}
}

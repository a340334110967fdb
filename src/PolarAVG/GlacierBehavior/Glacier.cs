/*
 * Wraps a GameObject and places it by local position and local rotation; the constructor applies
 * both once, and GetTransform exposes the wrapped transform.
 */
namespace PolarAVG.GlacierBehavior {
	using UnityEngine;

	public sealed class Glacier {
		
		private GameObject _glacier;
		
		#region Constructor
		public Glacier(GameObject gameObj, Vector3 pPos, Vector3 rPos) {
			_glacier = gameObj;
			SetPos(pPos);
			SetRot(rPos);
		}
		#endregion

		#region Glacier Behavior (Method, Property)
		
		public void SetPos(Vector3 pos) {
			_glacier.transform.localPosition = pos;
		}
		
		public void SetRot(Vector3 pos) {
			// Interprets the vector as Euler angles in degrees.
			_glacier.transform.localRotation = Quaternion.Euler(pos);
		}
		
		public Transform GetTransform {
			get {
				return _glacier.transform;
			}
			private set {
				;
			}
		}
		#endregion
	}
}

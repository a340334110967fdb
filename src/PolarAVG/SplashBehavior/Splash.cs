namespace PolarAVG.SplashBehavior {
	using UnityEngine;

	/// <summary>
	/// The splash sprite under the water level (splash), hidden at the start of the game.
	/// </summary>
	public sealed class Splash {

		private PackedSprite _ps;

		#region Constructor
		public Splash(GameObject waterLevel) {
			_ps = waterLevel.transform.Find("splash").GetComponent<PackedSprite>();
			_ps.Hide(true);
		}
		#endregion
	}
}

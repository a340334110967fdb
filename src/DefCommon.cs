/*
 * Holds a static growth switch and per-style tables for the Toto body, ears and face: an index
 * mapping plus a position, Euler rotation and scale for each part, every table four entries long.
 */
using UnityEngine;

namespace FenralioDll
{
	/// <summary>
	/// Shared constants: the growth switch and the placement of the Toto (bunny girl) body, ears
	/// and face sprites per style id.
	/// </summary>
	public static class DefCommon
	{
		/// <summary>
		/// Growup is a mutable static field, so it starts false and any code can change it for the
		/// whole process.
		/// </summary>
		public static bool Growup = false;

		/// <summary>
		/// Each mapping is the identity for styles 0 to 3; indexing with a style outside 0 to 3
		/// throws IndexOutOfRangeException.
		/// </summary>
		public static readonly int[] TOTO_BODY_MAPPING = { 0, 1, 2, 3 };
		public static readonly int[] TOTO_EARS_MAPPING = { 0, 1, 2, 3 };
		public static readonly int[] TOTO_FACE_MAPPING = { 0, 1, 2, 3 };

		/// <summary>
		/// All positions and rotations are zero and all scales one; readonly fixes only the array
		/// reference, so the elements can still be overwritten.
		/// </summary>
		public static readonly Vector3[] TOTO_BODY_POS = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
		public static readonly Vector3[] TOTO_EARS_POS = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
		public static readonly Vector3[] TOTO_FACE_POS = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };

		public static readonly Vector3[] TOTO_BODY_EUL = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
		public static readonly Vector3[] TOTO_EARS_EUL = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
		public static readonly Vector3[] TOTO_FACE_EUL = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };

		public static readonly Vector3[] TOTO_BODY_SCA = { Vector3.one, Vector3.one, Vector3.one, Vector3.one };
		public static readonly Vector3[] TOTO_EARS_SCA = { Vector3.one, Vector3.one, Vector3.one, Vector3.one };
		public static readonly Vector3[] TOTO_FACE_SCA = { Vector3.one, Vector3.one, Vector3.one, Vector3.one };
	}
}

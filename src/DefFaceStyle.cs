/*
 * Face style codes: 0 is square, 1 is rounded rectangle and 2 is spheric.
 */
using UnityEngine;


internal class DefFaceStyle {
	public const int SQUARE = 0;
	public const int ROUNDED_RECTANGLE = 1;
	public const int SPHERIC = 2;
}

/*
 * One mobile pay way code, WalkCash, with the value 0.
 */
using UnityEngine;

internal class DefMobilePayWay {
	public const int WalkCash = 0; //無人商店
}

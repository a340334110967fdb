/*
 * Touch action strings; the values match MouseMode's Drag, Down and Up.
 */
using UnityEngine;

/// <summary>
/// タッチアクション
/// </summary>
public static class cs_TouchAction
{
	public const string DRAG	= "Drag";
	public const string DOWN	= "Down";
	public const string UP		= "Up";
}

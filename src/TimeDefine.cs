/*
 * Holds a time constant: the number of DateTime ticks, at 100 ns each, in one second.
 */
using UnityEngine;

public static class TimeDefine
{
	public const int DATE_TIME_SEC_PLACE = 10000000; // --1sec分
}

/*
 * Event data for a touch-down: a wait time in seconds.
 */
using System;

public class TouchDownEvtArg : EventArgs
{
	public float WaitingTime;
}

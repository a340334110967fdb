/*
 * A pick game whose rounds end after one touch: the first Down touch locks, is passed to the base
 * handler, and schedules End once the event's waiting time plus 2.5 seconds passes. Reset unlocks,
 * and the default result is entry DefaultResultOrder.
 */
using UnityEngine;

public class cs_ScatterGameFortune : cs_AbstructScatterGame
{
    private GameObject music;
    private bool locked;

    protected override void OnInit()
    {
    }

    protected override void OnCreate()
    {
    }

    protected override System.Collections.IEnumerator OnStarGame()
    {
        yield break;
    }

    protected override void OnPlay()
    {
    }

    protected override void OnClose()
    {
    }

    protected override void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
    {
        // Touches after the first are dropped until OnReset clears the lock.
        if (locked)
        {
            return;
        }

        locked = true;
        base.OnTouchActionDown(obj, e);
        // Example: if handlers added 1.2 seconds of WaitingTime, End runs 3.7 seconds after the
        // touch.
        DelayCall(e.WaitingTime + 2.5f, () =>
            {
                End();
            });
    }

    protected override System.Collections.IEnumerator OnSkip()
    {
        yield break;
    }

    protected override System.Collections.IEnumerator OnEnd(ScatterGameResult gameScript)
    {
        yield break;
    }

    protected override void OnReset()
    {
        this.locked = false;
    }

    protected override ScatterGameResult GetDefaultGameResult()
    {
        // Used by Reset and SkipPlay, so DefaultResultOrder must be a valid index into
        // ScatterGameResultData.
        return GetGameResult(DefaultResultOrder);
    }
}

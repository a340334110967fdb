/*
 * Ends a round after its first touch: a Down touch sets a lock, goes to the base handler, and
 * schedules End after the gathered animation time plus 2.5 seconds. Reset clears the lock, and the
 * default result is entry DefaultResultOrder.
 */
using UnityEngine;

public class cs_ScatterGameFiveDragon : cs_AbstructScatterGame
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
        // Later Down touches are ignored until Reset, so End is scheduled once per round.
        if (locked)
        {
            return;
        }

        locked = true;
        base.OnTouchActionDown(obj, e);
        // Example: with WaitingTime 0.5, End runs 3 seconds after the touch.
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
        // ScatterGameResultData must contain index DefaultResultOrder, since Reset and skips index
        // it directly.
        return GetGameResult(DefaultResultOrder);
    }
}

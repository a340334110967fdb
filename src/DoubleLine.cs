/*
 * Racing variant whose second place finishes a hair ahead of first in final Z. It flashes the
 * camera and flags replay for the horses ranked first and third rather than first and second. The
 * other places get random gaps from descending integer bands.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoubleLine : RacingFuncBase
{
    public DoubleLine(RacingMgr mgr) : base(mgr) { }

    public override Dictionary<int, float> GetFinalDiffZ(int _spacMax, int specMin, int rankingCount)
    {
        // Integer division on the span of the bounds: 100 and 20 over 6 gives a band of 13.
        int diff = (_spacMax - specMin) / rankingCount;
        Dictionary<int, float> result = new Dictionary<int, float>();
        for (int i = 1; i <= mgr.ranking.Count; i++)
        {
            // Second place copies first place's value plus 0.0001. This relies on entry 1 being
            // added on the previous pass, so no random band is drawn for it.
            if (i == 2)
            {
                result.Add(i, result[1] + 0.0001f);
                continue;
            }

            int _min = _spacMax - i * diff;
            int _max = _spacMax - (i - 1) * diff;

            // The integer Random.Range excludes the max. With the example above, place 3 draws
            // from 61 to 73.
            int _temp = Random.Range(_min, _max);
            result.Add(i, _temp);
        }
        return result;

    }

    public override void GetFinalLineCut(int _horseID)
    {
        // Ranking indexes 0 and 2 are first and third, so the ranking must hold at least three
        // entries here and in SetReplayCutHorse.
        if (_horseID == mgr.ranking[0]
        || _horseID == mgr.ranking[2])
            mgr._camEvent.GetComponent<CameraFlash>().StartFlash(null);

    }

    public override void SetReplayCutHorse()
    {
        mgr._horses[mgr.ranking[0]].replay = true;
        mgr._horses[mgr.ranking[2]].replay = true;
    }

}

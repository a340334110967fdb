using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Default race outcome that the variants override. It gives a shuffled finishing order over every
/// horse and a random final Z gap per place from descending bands. Replay and the camera flash go
/// to the first two places.
/// </summary>
public class RacingFuncBase : IGetFinalDiffZ, IGetFinalLine
{
    protected RacingMgr mgr;
    public RacingFuncBase(RacingMgr _mgr) { mgr = _mgr; }

    public virtual List<int> GetRanking()
    {
        List<int> shuff = new List<int>(mgr._horses.Keys);
        UJ_ScriptTool.Shuffle(shuff);

        return shuff;
    }

    public virtual Dictionary<int, float> GetFinalDiffZ(int maxDiff, int minDiff, int rankingCount)
    {
        // The division is integer before the result becomes float. With 100 and 20 over 6, diff is
        // 13 rather than 13.33, so place 1 draws from 87 to 100 and place 2 from 74 to 87.
        float diff = (maxDiff - minDiff) / rankingCount;

        Dictionary<int, float> result = new Dictionary<int, float>();
        // Keys are 1-based places, and the count comes from mgr.ranking rather than rankingCount.
        // Extra places keep stepping below minDiff.
        for (int i = 1; i <= mgr.ranking.Count; i++)
        {

            float _min = maxDiff - i * diff;
            float _max = maxDiff - (i - 1) * diff;

            float _temp = UnityEngine.Random.Range(_min, _max);
            result.Add(i, _temp);
        }

        return result;
    }

    /*把第一名與第二名前鏡頭都切換就好*/
    public virtual void SetReplayCutHorse()
    {
        // Indexes 0 and 1 require at least two ranked horses.
        mgr._horses[mgr.ranking[0]].replay = true;
        mgr._horses[mgr.ranking[1]].replay = true;
    }

    public virtual void GetFinalLineCut(int horseID)
    {
        //一二名
        if (horseID == mgr.ranking[0]
        || horseID == mgr.ranking[1])
            mgr._camEvent.GetComponent<CameraFlash>().StartFlash(null);
    }
}

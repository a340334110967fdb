/*
 * Fixes horse 7 in first place and shuffles the remaining horses behind it. It returns null
 * instead of a ranking when the horse table has no horse 7.
 */
using System.Collections.Generic;
using UnityEngine;


public class GodHorse : RacingFuncBase
{
    public GodHorse(RacingMgr mgr) : base(mgr) { }


    public override List<int> GetRanking()
    {
        //常規處理
        List<int> shuff = new List<int>(mgr._horses.Keys);

        int _Id = 7;

        //無此馬 走預設
        if (!shuff.Contains(_Id))
            return null;


        shuff.Remove(_Id);
        UJ_ScriptTool.Shuffle(shuff);

        List<int> result = new List<int>();
        result.Add(_Id);

        foreach (int id in shuff)
            result.Add(id);

        return result;
    }


}

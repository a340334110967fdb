/*
 * Sets the BroadCastData mode flags from GambleData's racing type in Awake. God horse sets
 * addGodHorse to 1, double line sets isDoubleLine, and any other type clears both, so the static
 * flags from an earlier race never carry over.
 */
using UnityEngine;

public class EventCtrl : MonoBehaviour 
{

    void Awake()
    {
        switch (Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.racingType)
        {
            case Game.Gamble.GambleData.RacingType.GodHorse:
                Game.StringData.BroadCastData.addGodHorse = 1;
                Game.StringData.BroadCastData.isDoubleLine = false;
                break;

            case Game.Gamble.GambleData.RacingType.DoubleLine:
                Game.StringData.BroadCastData.addGodHorse = 0;
                Game.StringData.BroadCastData.isDoubleLine = true;
                break;

            default:
                Game.StringData.BroadCastData.addGodHorse = 0;
                Game.StringData.BroadCastData.isDoubleLine = false;
                break;

        }
  
	}  
}

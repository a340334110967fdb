/*
 * When a collider tagged HorseTrigger leaves this trigger while RacingMgr wants ranking, asks
 * BroadcastManager for the ranking.
 */
using UnityEngine;

public class OutrideCtrl : MonoBehaviour
{
    private BroadcastManager _panelBroadcast;
    private RacingMgr _racingMgr;
    void Start()
    {
        // Both lookups are cached once here, so these objects must exist before this component
        // starts.
        _panelBroadcast = FindObjectOfType(typeof(BroadcastManager)) as BroadcastManager;
        _racingMgr = FindObjectOfType(typeof(RacingMgr)) as RacingMgr;
    }

    /// <summary>
    /// 會離開格子的觸發
    /// </summary>
    /// <param name="_otherHorse"></param>
    void OnTriggerExit(Collider _otherHorse)
    {
        if (_otherHorse.tag == "HorseTrigger" && _racingMgr._isNeedRankingHorse)
        {
            _panelBroadcast.GetRankWhanOutride();
        }
        else
        {
            return;
        }
    }
}

/*
 * At Start, attaches HorseTrigger_i and outrideTrigger_i to rider_0i for each of six riders so
 * they move with them. After 9.5 seconds it adds OutrideCtrl to each outride trigger.
 */
using UnityEngine;

public class HorseTrigger : MonoBehaviour {
    private string _outrideTriggerName;
    void Start()
    {
        for (int i = 1; i <= 6;i++ )
        {
            string riderString = string.Format("rider_0{0}",i);
            string triggerString = string.Format("HorseTrigger_{0}",i);
            _outrideTriggerName = string.Format("outrideTrigger{0}", i);
            GameObject.Find(triggerString).transform.parent = GameObject.Find(riderString).transform;
            GameObject.Find(_outrideTriggerName).transform.parent = GameObject.Find(riderString).transform;          
        }
        // Invoke calls the method by its name string, so renaming SetOutrideTriggerScript breaks
        // this call.
        Invoke("SetOutrideTriggerScript", 9.5f);
    }

    void GetGodHorseTrigger()
    {
        GameObject.Find("HorseTrigger_7").transform.parent = GameObject.Find("rider_07").transform;
    }

    void SetOutrideTriggerScript()
    {
        for (int i = 1; i <= 6; i++)
        {
            _outrideTriggerName = string.Format("outrideTrigger{0}", i);
            GameObject.Find(_outrideTriggerName).AddComponent<OutrideCtrl>();
        }
    }
}

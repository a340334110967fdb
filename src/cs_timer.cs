/*
 * Timer API modelled on System.Timers.Timer and driven by Unity coroutines. On construction, each
 * PELMEVOTimer looks for a host GameObject named cs_timer_instance. When none exists, it creates
 * one that survives scene loads and carries a cs_timer component. Setting Enabled, or changing
 * Interval while enabled, calls into that component, which keeps one running coroutine per timer
 * id in _LiveTimers. Each coroutine waits Interval milliseconds, raises Elapsed, and repeats while
 * AutoReset and Enabled stay true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Timers;

public class cs_timer : MonoBehaviour {
    /// <summary>
    /// Maps each timer id to its running coroutine. An entry exists only while that timer has a
    /// live heartbeat.
    /// </summary>
    private Dictionary<Int32, Coroutine> _LiveTimers;

    void Awake() {
        _LiveTimers = new Dictionary<Int32, Coroutine>();
    }
    /// <summary>
    /// Start a coroutine as a corutine timer
    /// </summary>
    /// <param name="t"></param>
    public void StartCRTimer(PELMEVOTimer t) {
        // Restarting replaces any coroutine already running for this id, so a timer never has two
        // heartbeats and its wait starts over.
        if (_LiveTimers.ContainsKey(t.Id)) {
            var c = _LiveTimers[t.Id];
            if (c != null) {
                this.StopCoroutine(c);
            }
            _LiveTimers.Remove(t.Id);
        }
        _LiveTimers.Add(t.Id, this.StartCoroutine(TimerHeartbeat(t)));
    }
    /// <summary>
    /// Stop a specify coroutine
    /// </summary>
    /// <param name="t"></param>
    public void StopCRTimer(PELMEVOTimer t) {
        if (_LiveTimers.ContainsKey(t.Id)) {
            var c = _LiveTimers[t.Id];
            if (c != null) {
                this.StopCoroutine(c);
            }
            _LiveTimers.Remove(t.Id);
        }
    }

    /// <summary>
    /// The do-while means Elapsed fires once after the first wait even when AutoReset is false.
    /// </summary>
    private IEnumerator TimerHeartbeat(PELMEVOTimer t) {
        // The handle is read from the dictionary after the first wait, because StartCoroutine runs
        // the body up to its first yield before Add stores the handle.
        Coroutine self = null;
        do {
            // Interval is in milliseconds: the default 100 waits 0.1 s, and 1500 waits 1.5 s.
            yield return new WaitForSeconds((float)(t.Interval / 1000d));
            if (self == null)
                _LiveTimers.TryGetValue(t.Id, out self);
            // Handlers receive null as the ElapsedEventArgs, since a plain EventArgs instance is
            // not an ElapsedEventArgs.
            if (t.Elapsed != null)
                t.Elapsed(t, new EventArgs() as ElapsedEventArgs);
        } while (t.AutoReset && t.Enabled);
        Coroutine cur;
        // Removes the entry only if it still belongs to this run. If StartCRTimer replaced it
        // meanwhile, the newer coroutine's entry is kept.
        if (_LiveTimers.TryGetValue(t.Id, out cur) && cur == self)
            _LiveTimers.Remove(t.Id);
    }
}

public class PELMEVOTimer {
    /// <summary>
    /// _sn hands out ids in creation order from 0; _cnt counts finalized timers for the debug log.
    /// </summary>
    private static int _sn;                         //serial number
    private static int _cnt;                        //counter
    private static GameObject _cs_timer_obj = null;    //timer parent gameobject
    private static cs_timer _cs_timer = null;        //coroutine timer
    private bool _autoReset;                        //loop cycle on or off
    private double _interval;                       //time interval
    private bool _enabled;                          //is cycle
    private int _id;                                //id
    public ElapsedEventHandler Elapsed;             //event handler

    public PELMEVOTimer() {
        CreateCsTimerInstance();
        ResetToDefault();
        _id = _sn++;
    }
    public PELMEVOTimer(double interval) {
        CreateCsTimerInstance();
        ResetToDefault();
        _interval = interval;
        _id = _sn++;
    }
    public bool AutoReset {
        get { return _autoReset; }
        set { _autoReset = value; }
    }
    public double Interval {
        get { return _interval; }
        set {
            _interval = value;
            // Changing the interval of a running timer restarts it, so the new period counts from
            // now.
            if (_enabled) {
                if (_cs_timer != null) {
                    _cs_timer.StartCRTimer(this);
                }
            }
        }
    }
    public bool Enabled {
        get { return _enabled; }
        set {
            _enabled = value;
            // Without a held cs_timer component, setting Enabled only stores the flag and nothing
            // runs.
            if (_cs_timer != null) {
                if (_enabled) {
                    _cs_timer.StartCRTimer(this);
                } else {
                    _cs_timer.StopCRTimer(this);
                }
            }
        }
    }
    public Int32 Id {
        get { return _id; }
    }

    private void CreateCsTimerInstance() {
        // The lookup runs only while no host object is cached; DontDestroyOnLoad keeps a created
        // host alive across scene loads.
        if (_cs_timer_obj == null) {
            _cs_timer_obj = GameObject.Find("cs_timer_instance");
            if (_cs_timer_obj == null) {
                _cs_timer_obj = new GameObject();
                _cs_timer_obj.name = "cs_timer_instance";
                _cs_timer = _cs_timer_obj.AddComponent<cs_timer>();
                GameObject.DontDestroyOnLoad(_cs_timer_obj); //survives loading another level.
            }
        }
    }

    private void ResetToDefault() {
        // Defaults are looping on, stopped, and 100 ms.
        _autoReset = true;
        _enabled = false;
        _interval = 100;
    }

    /// <summary>
    /// Stops any coroutine still keyed to this id. In debug builds it logs how many timers remain,
    /// computed as _sn minus _cnt.
    /// </summary>
    ~PELMEVOTimer() {
        if (_cs_timer != null)
            _cs_timer.StopCRTimer(this);
        _cnt++;
        if (GameConfig.DEBUG) {
            if (_sn > _cnt) {
                Debug.Log("LCVTimer destroyed. " + (_sn - _cnt));
            } else if (_sn == _cnt){
                Debug.Log("All LCVTimer destroyed.");
            } else {
                Debug.LogWarning("No way _cnt > _sn.");
            }
        }
    }

    /// <summary>
    /// Start a timer
    /// </summary>
    public void Start() {
        // Start, Stop and Close all go through Enabled, which starts or stops the coroutine.
        Enabled = true;
    }
    /// <summary>
    /// Stop a timer
    /// </summary>
    public void Stop() {
        Enabled = false;
    }
    /// <summary>
    ///  (inherit) Stop a timer
    /// </summary>
    public void Close() {
        Stop();
    }
}

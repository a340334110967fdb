/*
 * Runs one round of a scatter bonus game as a MonoBehaviour. Awake builds a BtnManager when
 * Middle/ButtonMain exists. Init runs OnInit, runs Create only the first time, then StartGame,
 * which starts the music and the button enter effect and calls Play after OnStarGame's coroutine
 * finishes. Play sets IsStart, which TouchAction needs before it dispatches touches, and may start
 * an auto-skip timer. End waits for OnEnd, sends GameResult, raises onEnd and closes, and Close
 * resets everything and shows the slot again. Subclasses extend the flow through the protected On*
 * virtuals, while controllers such as BtnManager follow it through the four events.
 */
using Holoville.HOTween;
using UnityEngine;

public class cs_ScatterGameBase : MonoBehaviour
{
    #region Event Define
    public delegate void OnScatterGameResetHandler();

    public delegate void OnScatterGameCreateHandler();

    public delegate void OnScatterGameEndHandler();

    public delegate void OnScatterGameObjectTouch(GameObject obj, TouchDownEvtArg e);
    #endregion

    #region Event
    public event OnScatterGameResetHandler onReset;

    public event OnScatterGameCreateHandler onCreate;

    public event OnScatterGameEndHandler onEnd;

    public event OnScatterGameObjectTouch onObjTouchDown;
    #endregion

    #region Member
    public int DefaultResultOrder;
    /// <summary>
    /// Its length sets the number of buttons, and button i maps to entry i; the default empty array
    /// gives no buttons.
    /// </summary>
    public ScatterGameResult[] ScatterGameResultData = new ScatterGameResult[0];
    protected bool IsCreate { get; private set; }
    protected bool IsStart { get; private set; }
    /// <summary>
    /// Readable only inside this class but settable by anyone: BtnManager sets it on a click, and
    /// Reset and SkipPlay set the default; EndGameCoroutine sends it.
    /// </summary>
    public ScatterGameResult GameResult { private get; set; }
    public int OnClickSound;
    /// <summary>
    /// Not taken from the inspector; BtnManager computes it from ScatterGameResultData at runtime.
    /// </summary>
    [System.NonSerialized]
    public int ButtonNumber;

    protected GameObject _foreground;
    protected GameObject _middle;
    protected GameObject _background;
    protected BtnManager _btnManager;
    /// <summary>
    /// Handle of the running CheckSkipStart; Play starts one only while this is null, StopSkipPlay
    /// stops it and Reset clears it.
    /// </summary>
    private Coroutine autoSkipGame = null;
    #endregion

    #region ShowEffectType
    public ShowButtonState btnEffectType = new ShowButtonState();
    public ShowLabelState TitleEffectType = new ShowLabelState();
    public ShowEffectState ShowEffectType = new ShowEffectState();
    #endregion

    #region Setup
    private void Awake()
    {
        // Each of these children must exist, since Find returns null and the .gameObject access
        // would throw.
        _foreground = transform.Find("Foreground").gameObject;
        _middle = transform.Find("Middle").gameObject;
        _background = transform.Find("Background").gameObject;

        var btnObj = _middle.transform.Find("ButtonMain");

        if (btnObj != null)
        {
            // Created in Awake so its event subscriptions are in place before Init raises onCreate
            // and onReset.
            _btnManager = new BtnManager(this, btnObj.gameObject);
        }
    }

    private void Start()
    {
    }

    public void Init()
    {
        // Touches are ignored from here until Play sets IsStart.
        IsStart = false;

        OnInit();

        // Only Create sets IsCreate, and nothing in this class clears it, so later Init calls skip
        // Create.
        if (!IsCreate)
        {
            Create();
        }

        StartGame();
    }

    /// <summary>
    /// 初始化遊戲
    /// </summary>
    protected virtual void OnInit()
    {
    }

    /// <summary>
    /// 建立遊戲
    /// </summary>
    public void Create()
    {
        OnCreate();

        if (onCreate != null)
        {
            onCreate();
        }

        // Set after subclass and subscriber setup, so a failure in either leaves the game
        // uncreated for the next Init.
        IsCreate = true;
    }

    protected virtual void OnCreate()
    {
    }

    /// <summary>
    /// 開始遊戲
    /// </summary>
    public void StartGame()
    {
        PlayGameBGM();
        // The coroutine suspends at its first yield, so the button enter effect below starts
        // before Play runs.
        StartCoroutine(StartGameCoroutine());

        if (_btnManager != null)
        {
            _btnManager.Play((int)BtnManager.EffectType.EnterGame);
        }
    }

    public virtual void PlayGameBGM()
    {
        cs_main.getInstance.getCsAudioM.playBGMusic(12);
    }

    private System.Collections.IEnumerator StartGameCoroutine()
    {
        yield return StartCoroutine(OnStarGame());
        Play();
    }

    protected virtual System.Collections.IEnumerator OnStarGame()
    {
        yield break;
    }

    public void Play()
    {
        // Set before OnPlay so touches are accepted from this point.
        IsStart = true;

        if (autoSkipGame == null)
        {
            autoSkipGame = StartCoroutine(CheckSkipStart());
        }

        OnPlay();
    }

    protected virtual void OnPlay()
    {
    }

    /// <summary>
    /// 結束遊戲
    /// </summary>
    public void End()
    {
        // Cleared first so touches arriving while the round ends are ignored.
        IsStart = false;
        StartCoroutine(EndGameCoroutine());
    }

    private System.Collections.IEnumerator EndGameCoroutine()
    {
        yield return StartCoroutine(OnEnd(GameResult));
        // Sent only after the subclass's OnEnd coroutine completes, and before onEnd subscribers
        // run.
        cs_net_sender_slots.getInstance.sendFreeSpinGameResult(GameResult);

        if (onEnd != null)
        {
            onEnd();
        }

        // Close runs in the same step as onEnd, so Reset follows straight after the controllers'
        // end effects start.
        Close();
    }

    protected virtual System.Collections.IEnumerator OnEnd(ScatterGameResult gameScript)
    {
        yield break;
    }

    /// <summary>
    /// 關閉遊戲
    /// </summary>
    public void Close()
    {
        OnClose();
        Reset();
        cs_slot_main.getInstance.ShowSlot();
    }

    protected virtual void OnClose()
    {
    }
    #endregion

    #region Control
    /// <summary>
    /// 重置遊戲
    /// </summary>
    public void Reset()
    {
        // The round result returns to the default until a button press or skip sets it.
        GameResult = GetDefaultGameResult();
        // Clearing the handle lets the next Play start a new skip timer.
        autoSkipGame = null;

        OnReset();

        if (onReset != null)
        {
            onReset();
        }
    }

    protected virtual void OnReset()
    {
    }

    public void TouchAction(cs_TouchBoxParam param)
    {
        if (IsStart)
        {
            // Any accepted touch, whatever its mode, cancels the pending auto-skip.
            StopSkipPlay();

            switch (param._mouseMode)
            {
                case "Down":
                    // A fresh argument per Down touch, so the WaitingTime that handlers add up
                    // belongs to this touch only.
                    TouchDownEvtArg e = new TouchDownEvtArg();
                    OnTouchActionDown(param._gameObject, e);
                    break;

                case "Drag":
                    OnTouchActionDrag(param._gameObject);
                    break;

                case "Up":
                    OnTouchActionUp(param._gameObject);
                    break;
            }
        }
    }

    protected virtual void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
    {
        if (onObjTouchDown != null)
        {
            onObjTouchDown(obj, e);
        }
    }

    protected virtual void OnTouchActionDrag(GameObject obj)
    {
    }

    protected virtual void OnTouchActionUp(GameObject obj)
    {
    }

    public void CollisionAction(cs_CollisionBoxParam param)
    {
        // Unknown mode strings are ignored, as in TriggerAction.
        switch (param._collisionMode)
        {
            case "Enter":
                OnCollisionActionEnter(param._gameObject);
                break;

            case "Stay":
                OnCollisionActionStay(param._gameObject);
                break;

            case "Exit":
                OnCollisionActionExit(param._gameObject);
                break;
        }
    }

    protected virtual void OnCollisionActionEnter(GameObject obj)
    {
    }

    protected virtual void OnCollisionActionStay(GameObject obj)
    {
    }

    protected virtual void OnCollisionActionExit(GameObject obj)
    {
    }

    public void TriggerAction(cs_TriggerBoxParam param)
    {
        switch (param._triggerMode)
        {
            case "Enter":
                OnTriggerActionEnter(param._gameObject);
                break;

            case "Stay":
                OnTriggerActionStay(param._gameObject);
                break;

            case "Exit":
                OnTriggerActionExit(param._gameObject);
                break;
        }
    }

    protected virtual void OnTriggerActionEnter(GameObject obj)
    {
    }

    protected virtual void OnTriggerActionStay(GameObject obj)
    {
    }

    protected virtual void OnTriggerActionExit(GameObject obj)
    {
    }

    //---------------------------------------------------------------------------

    public virtual void UnityAnimCompleted(GameObject GObj)
    {
        // Expects an Animation component. Example: an object named "Anchor", or any object whose
        // parent's name starts with "Anchor", destroys that parent with all its children; anything
        // else destroys only itself, reading the parent's name on the way.
        GObj.GetComponent<Animation>().Stop();

        if (GObj.name.Equals("Anchor"))
        {
            Destroy(GObj.transform.parent.gameObject);
        }
        else
        {
            if (GObj.transform.parent.name.StartsWith("Anchor"))
            {
                Destroy(GObj.transform.parent.gameObject);
            }
            else
            {
                Destroy(GObj);
            }
        }
    }

    protected void SetCloneSuffix(GameObject GObj)
    {
        // Includes GObj itself; the name check below keeps its own PackedSprite name unchanged.
        PackedSprite[] clips = GObj.GetComponentsInChildren<PackedSprite>();

        if (clips == null)
        {
            return;
        }

        for (int i = 0; i < clips.Length; i++)
        {
            // Skipping names that already end in "(Clone)" keeps repeated calls from stacking
            // suffixes, e.g. "Coin" becomes "Coin(Clone)" once.
            if (!clips[i].name.EndsWith("(Clone)") && !clips[i].name.Equals(GObj.name))
            {
                clips[i].name = clips[i].name + "(Clone)";
            }
        }
    }

    /// <summary>
    /// Maps a screen pixel to a 1280x800 design space centred on the origin, cropping the screen to
    /// a 16:10 area. Example on 1920x1080: the ratio 1.78 exceeds 1.6, so width becomes 1728 and
    /// diffX 96; pixel (960, 540) maps to (0, 0) and x = 96 maps to -640.
    /// </summary>
    public Vector3 ClickPositionCorrection(Vector3 pos)
    {
        float width = Screen.width;
        float height = Screen.height;
        float diffX = 0;
        float diffY = 0;

        if ((float)Screen.width / (float)Screen.height < 1.6f)
        {
            height = width / 1.6f;
            diffY = (Screen.height - height) / 2;
        }
        else if ((float)Screen.width / (float)Screen.height > 1.6f)
        {
            width = height * 1.6f;
            diffX = (Screen.width - width) / 2;
        }

        return new Vector3((pos.x - width / 2 - diffX) * (1280f / width), (pos.y - height / 2 - diffY) * (800f / height), pos.z);
    }

    public void PlaySound(int soundId)
    {
        int soundNO = soundId;
        // Example: soundId 3 plays the effect named "freespin_bonus_3".
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", soundNO), false);
    }

    /// <summary>
    /// The callback runs after time seconds, as a coroutine owned by this MonoBehaviour.
    /// </summary>
    public void DelayCall(float time, DelayCallback callback)
    {
        StartCoroutine(delayCallCoroutine(time, callback));
    }

    private System.Collections.IEnumerator delayCallCoroutine(float time, DelayCallback callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }
    #endregion

    #region Skip
    public delegate void DelayCallback();

    private System.Collections.IEnumerator CheckSkipStart()
    {
        // The timer arms only when every listed setting is on and the skip time is positive;
        // otherwise the coroutine ends at once while autoSkipGame still holds its handle.
        if ((cs_main.getInstance.getCsGc.AutoSpinSwitch == true) && (cs_main.getInstance.getCsGc.isAutoSpinSkipMsg == true) &&
                (cs_main.getInstance.getCsGc.isAutoSpinSkip[6] == true) &&
                (cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0))
        {
            yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
            SkipPlay();
        }
    }

    private void SkipPlay()
    {
        // The default result is set before OnSkip and End, so a skipped round sends the default
        // result.
        GameResult = GetDefaultGameResult();
        StartCoroutine(skipCoroutine());
    }

    private System.Collections.IEnumerator skipCoroutine()
    {
        // Yielding the IEnumerator runs OnSkip as a nested coroutine, and End starts only after it
        // finishes.
        yield return OnSkip();
        End();
    }

    protected virtual System.Collections.IEnumerator OnSkip()
    {
        if (_btnManager != null)
        {
            // Uses NoEffect with the OnSkip phase; BtnManager's own ShowButton has no case for
            // that mode.
            _btnManager.ShowButton(DefaultResultOrder, BtnManager.EffectType.OnSkip, ShowButtonState.ShowButtonType.NoEffect);
        }

        yield break;
    }

    protected void StopSkipPlay()
    {
        if (autoSkipGame != null)
        {
            StopCoroutine(autoSkipGame);
            autoSkipGame = null;
        }
    }
    #endregion

    #region Virtual
    /// <summary>
    /// 取得結果
    /// </summary>
    /// <returns></returns>
    public virtual ScatterGameResult GetGameResult(int order)
    {
        // order must be within 0 to Length - 1 or the array access throws.
        return ScatterGameResultData[order];
    }

    /// <summary>
    /// 取得預設結果，可由底層實作
    /// </summary>
    protected virtual ScatterGameResult GetDefaultGameResult()
    {
        // A result with multiplier 0 and spinTimes 0.
        return new ScatterGameResult() { multiplier = 0, spinTimes = 0 };
    }
    #endregion
}

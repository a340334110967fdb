/*
 * Drives one slot reel strip with HOTween sequences so that it looks like it is scrolling without
 * end. The strip slides down from its rest height to the manager's FINAL_Y, jumps at once to
 * READY_Y while its sprite frame is swapped, then slides back to rest. Start caches those three
 * positions and their distances from the parent cs_sherlock_manager, and it must run before Spin
 * or any stop call. Spin builds the looping sequence and records the current leg in m_path.
 * stopByPlayer2 reads m_path to finish the interrupted leg and chains into finish, which plays one
 * landing cycle, bounces and reports to the manager. stopByPlayer and stopByLeavePlayer skip the
 * leg tracking and play one final cycle at once.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_sherlock_plate : MonoBehaviour
{
    /// <summary>
    /// Which leg of a cycle is running: End is the slide down to FINAL_Y, Ready is the moment
    /// between the jump and the next slide, and Init is the slide from READY_Y back to rest.
    /// </summary>
    private enum followingPath
    {
        Ready = 0,
        Init = 1,
        End = 2
    }
    
    /// <summary>
    /// Compared in changeFirstEndPlate with _final_plate_first + 1 when _vipMode is 2.
    /// </summary>
    protected const int SLOTS_SYMBOL_CHANGE_1 = 110;
    protected const int SLOTS_SYMBOL_CHANGE_2 = 111;
    protected const int SLOTS_SYMBOL_CHANGE_3 = 112;
    /// <summary>
    /// Number of down-jump-up cycles in a normal spin; addCycleNum raises it and nothing in this
    /// class lowers it again.
    /// </summary>
    protected int CYCLE_NORMAL = 22;
    protected int CYCLE_FASTSPIN = 20;
    /// <summary>
    /// Cycle count of the spin in progress, set by Spin and read by cycleFinish to repeat the same
    /// speed.
    /// </summary>
    protected int CYCLE;
    /// <summary>
    /// Seconds of tween time per unit of distance: a 300-unit leg lasts 300 * 0.0005 = 0.15 s
    /// normally and 300 * 0.00048 = 0.144 s when fast.
    /// </summary>
    protected const float TIMER = 0.0005f;
    protected const float TIMER_FAST = 0.00048f;
    public GameObject _slot_manager;
    protected cs_sherlock_manager _cs_slot_manager;
    /// <summary>
    /// Rest position read in Start; the FINAL and READY positions share its x and z and take their
    /// y from the manager.
    /// </summary>
    protected Vector3 _original_position;
    protected Vector3 _final_position;
    protected Vector3 _ready_position;


    /// <summary>
    /// Frame index of the landing symbol; -1 makes changeFinalEndPlate pick a random symbol.
    /// </summary>
    [HideInInspector]
    public int _final_plate;
    /// <summary>
    /// Lengths of the down leg (rest to FINAL_Y) and the up leg (READY_Y to rest), used to scale
    /// tween durations.
    /// </summary>
    protected float _oTof;
    protected float _rToo;
	
    /// <summary>
    /// Frame for the landing plate; -1 falls back to changeFinalEndPlate, and spinStop and
    /// spinFinish reset it to -1.
    /// </summary>
    [HideInInspector]
    public int _final_plate_first;

	
    /// <summary>
    /// Value 2 enables the frame substitution in changeFirstEndPlate; Start, spinStop and
    /// spinFinish reset it to -1.
    /// </summary>
    public int _vipMode = -1;
    /// <summary>
    /// Blurred frame shown while spinning, toggled by changePlate; changeFinalEndPlate copies
    /// _final_plate into it.
    /// </summary>
    public int _target_id = -1;
    public bool hideicon = false;
    protected PackedSprite _cs_PackedSprite;

    /// <summary>
    /// Running sequence; each spin or stop call replaces it, and stopByPlayer2 does nothing while
    /// it is null.
    /// </summary>
    private Sequence sequence;

    /// <summary>
    /// Last leg reported by changePath; it starts as Init, which stopByPlayer2 treats as the strip
    /// moving up.
    /// </summary>
    followingPath m_path = followingPath.Init;
	
    // Use this for initialization
    void Start()
    {
        // The reel must be a direct child of the object carrying cs_sherlock_manager, whose
        // FINAL_Y and READY_Y set the travel range.
        _slot_manager = base.gameObject.transform.parent.gameObject;
        _cs_slot_manager = _slot_manager.GetComponent<cs_sherlock_manager>();
        _original_position = base.gameObject.transform.localPosition;
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, _original_position.z);
        _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, _original_position.z);
        // Vector2.Distance drops z and x is shared, so these are the y gaps: rest y 0, FINAL_Y
        // -300 and READY_Y 300 give 300 each.
        _oTof = Vector2.Distance(_original_position, _final_position);
        _rToo = Vector2.Distance(_ready_position, _original_position);

		// Sprite whose frame every plate change sets.
		_cs_PackedSprite = base.gameObject.transform.Find("RotationBase/UnitGroup/UnitPlate1").GetComponent<PackedSprite>();
        _final_plate = -1;
        _final_plate_first = -1;
        _vipMode = -1;
	}

    /// <summary>
    /// Lengthens every later normal spin, because the added cycles stay in CYCLE_NORMAL.
    /// </summary>
    public void addCycleNum(int num)
    {
        CYCLE_NORMAL += num;
    }

    /// <summary>
    /// Each cycle appends three steps. First the strip slides down over _oTof * TIMER_ITEM seconds.
    /// Then it jumps at once to READY_Y, which calls changePlate. Then it slides up over _rToo *
    /// TIMER_ITEM seconds. OnStart and the callback keep m_path in step for stopByPlayer2. With 22
    /// cycles and 300-unit legs, a normal spin lasts 22 * 0.3 = 6.6 s. The sequence ends at rest
    /// with no callback, so landing and reporting happen only through the stop methods.
    /// </summary>
    public virtual void Spin(bool isFastSpin, bool specialIcon = false)
    {
        CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
        float TIMER_ITEM = isFastSpin ? TIMER_FAST : TIMER;


        sequence = null;
        //創建一個序列
        sequence = new Sequence(new SequenceParms());
        //要設定屬性的目標物件
        Transform target = base.gameObject.transform;
        for (int i = 0; i < CYCLE; i++)
        {
            //每個物件的屬性值註解內容 到下個註解之前都是一組動作
            //第一段  移動到最下面位置 (速度跟移動距離有關)
            sequence.Append(
                HOTween.To(target, _oTof * TIMER_ITEM, new TweenParms().
                    Prop("localPosition", _final_position).
                    Ease(EaseType.Linear)
                    .OnStart(changePath, followingPath.End))
                );
            //第二段  馬上移動到上面但是肉眼看不到(過程不花時間)且
            //        每次移動都表示轉輪到最下面時都會換圖(如果在換圖將於先移動到上面時會有閃一下到正常的圖為止)
                sequence.Append(
                    HOTween.To(target, 0f, new TweenParms().
                    Prop("localPosition", _ready_position).
                    Ease(EaseType.Linear)
                    .OnComplete(changePlate))
                );
                //第三段  等待後繼續往下個位置移動(過程有時間) 	
                sequence.AppendCallback(changePath, followingPath.Ready);
			        sequence.Append(
			        HOTween.To(target, _rToo * TIMER_ITEM, new TweenParms().
			                Prop("localPosition", _original_position).
			                Ease(EaseType.Linear)
			                .OnStart(changePath, followingPath.Init))
			        );
        }
        sequence.Play();
    }
	
    /// <summary>
    /// Restarts a spin at the speed the last Spin used, judged by comparing CYCLE with
    /// CYCLE_FASTSPIN.
    /// </summary>
    private void cycleFinish()
    {
        bool isFISFastCycle = CYCLE == CYCLE_FASTSPIN ? true : false;
        Spin(isFISFastCycle);

    }

    /// <summary>
    /// Target of OnStart and AppendCallback; the followingPath passed as the extra parameter
    /// arrives as the first element of data.parms.
    /// </summary>
    private void changePath(TweenEvent data)
    {
        followingPath m_data = (followingPath)((object[])data.parms)[0];
        m_path = m_data;
    }

    /// <summary>
    /// Toggles the blurred frame: 0 becomes a random frame from 1 to 7, since Random.Range excludes
    /// its int upper bound, and anything else becomes 0, so wraps alternate. The -1 left by Start
    /// becomes 0 on the first call.
    /// </summary>
    protected void changePlate()
    {
        int PlateTypeVal = 8;
        if (_target_id == 0)
            _target_id = Random.Range(1, PlateTypeVal);
        else
            _target_id = 0;

        _cs_PackedSprite.SetFrame("freereel_fuzzy", _target_id);
    }


    protected void changePlateWithSpecialIcon()
    {
        // The +1 lets the random frame range over 0 to symbol_type_num inclusive.
        int symbol_type_num = cs_main.getInstance.getCsNSc.getMachineConfig.symbol_type_num + 1;
        int repliaceFrameNo = Random.Range(0,symbol_type_num);
        _cs_PackedSprite.SetFrame("freereel",repliaceFrameNo);
    }

    /// <summary>
    /// Runs when the landing cycle's jump to READY_Y completes, so the landing frame is set before
    /// the strip slides back into view.
    /// </summary>
    public void changeFirstEndPlate()
    {
        if (_final_plate_first == -1)
        {
            changeFinalEndPlate();
        }
        else
        {
            // With _vipMode 2 and _final_plate_first 109, the sum matches SLOTS_SYMBOL_CHANGE_1
            // (110) and the frame becomes symbol_type_num.
            if (_vipMode == 2 && _final_plate_first + 1 == SLOTS_SYMBOL_CHANGE_1)
                _final_plate_first = cs_main.getInstance.getCsNSc.getMachineConfig.symbol_type_num;

            _cs_PackedSprite.SetFrame("freereel", _final_plate_first);   
        }
    }

    /// <summary>
    /// Shows _final_plate, or a random frame from 0 to symbol_type_num - 1 when it is -1.
    /// </summary>
    public virtual void changeFinalEndPlate()
    {
        int PlateTypeVal;
        if (_final_plate == -1)
        {
            PlateTypeVal = Random.Range(0,cs_main.getInstance.getCsNSc.getMachineConfig.symbol_type_num);
            
        }else{
            PlateTypeVal = _final_plate;
        }
        // _target_id takes _final_plate even when that is -1, so the next changePlate call sets
        // frame 0.
        _target_id = _final_plate;
        _cs_PackedSprite.SetFrame("freereel",PlateTypeVal);
    }

    /// <summary>
    /// Same reset as spinStop, but it reports through the manager's superStop instead.
    /// </summary>
    protected virtual void spinFinish()
    {
        _vipMode = -1;
        _final_plate_first = -1;
        base.gameObject.transform.localPosition = _original_position;
        cs_sherlock_manager _cs_manager = _slot_manager.GetComponent<cs_sherlock_manager>();

        _cs_manager.superStop(this.gameObject);
    }

    /// <summary>
    /// Interrupts a running spin and completes the current leg from where the strip stands, chosen
    /// by m_path, then appends finish, which plays the landing cycle. Durations are rescaled with
    /// the normal TIMER from the current position's distance to FINAL_Y or READY_Y.
    /// </summary>
    public void stopByPlayer2()
    {
        if (sequence != null)
        {
            // The old tweens are stopped and dropped before a new sequence takes over the same
            // transform.
            sequence.Pause();
            sequence.Kill();
            sequence = null;

            Debug.Log("==============: "+m_path);

            Vector3 my_pos = base.gameObject.transform.localPosition;
            Vector3 tempFINAL_POS = new Vector3(my_pos.x, _cs_slot_manager.FINAL_Y, _original_position.z);
            Vector3 tempREADY_POS = new Vector3(my_pos.x, _cs_slot_manager.READY_Y, _original_position.z);

            float _tmp_oTof = Vector2.Distance(my_pos, tempFINAL_POS);
            float _tmp_rToo = Vector2.Distance(tempREADY_POS, my_pos);

            float TIMER_ITEM = TIMER;
            Transform target = base.gameObject.transform;
            sequence = new Sequence(new SequenceParms());

            // Init: the strip is sliding up, so it tweens straight to rest.
            if (m_path.Equals(followingPath.Init))
            {
                sequence.Append(
                    HOTween.To(target, _tmp_rToo * TIMER_ITEM, new TweenParms().
                                Prop("localPosition", _original_position).
                                Ease(EaseType.Linear)
                                .OnStart(changePath, followingPath.Init))
                        );
            }
            else if (m_path.Equals(followingPath.End))
            {
                // End: finish the slide down, wrap with changePlate, then run a full up leg so the
                // strip ends at rest.
                sequence.Append(
                    HOTween.To(target, _tmp_oTof * TIMER_ITEM, new TweenParms().
                        Prop("localPosition", _final_position).
                        Ease(EaseType.Linear)
                        .OnStart(changePath, followingPath.End))
                    );

                sequence.Append(
                    HOTween.To(target, 0f, new TweenParms().
                    Prop("localPosition", _ready_position).
                    Ease(EaseType.Linear)
                    .OnComplete(changePlate))
                );

                sequence.AppendCallback(changePath, followingPath.Ready);
                sequence.Append(
                HOTween.To(target, _rToo * TIMER_ITEM, new TweenParms().
                        Prop("localPosition", _original_position).
                        Ease(EaseType.Linear)
                        .OnStart(changePath, followingPath.Init))
                );
            }
            else if (m_path.Equals(followingPath.Ready))
            {
                // Ready: the strip has just jumped, so READY_Y is applied again before the slide
                // up.
                sequence.Append(
                    HOTween.To(target, 0f, new TweenParms().
                                Prop("localPosition", _ready_position).
                                Ease(EaseType.Linear))
                        );

                sequence.AppendCallback(changePath, followingPath.Ready);
                sequence.Append(
                        HOTween.To(target, _tmp_rToo * TIMER_ITEM, new TweenParms().
                                    Prop("localPosition", _original_position).
                                    Ease(EaseType.Linear)
                                    .OnStart(changePath, followingPath.Init))
                            );
            }

            // finish runs once the strip is back at rest and builds a new sequence in place of
            // this one.
            sequence.AppendCallback(finish);
            sequence.Play();
        }
    }




    private void spinStop()
    {
        // Clearing these makes the next stop fall back to changeFinalEndPlate unless new values
        // are assigned; the strip then snaps to rest and the manager learns that this reel
        // stopped.
        _vipMode = -1;
        _final_plate_first = -1;
        base.gameObject.transform.localPosition = _original_position;
        cs_sherlock_manager _cs_manager = _slot_manager.GetComponent<cs_sherlock_manager>();

        _cs_manager.spinStop(this.gameObject);
    }

    //由玩家控制變數主動停止
    public void stopByPlayer()
    {
        if (sequence != null)
        {
            sequence.Pause();
            sequence.Kill();
            sequence = null;
        }

        int tmpSurplus = 1;
        // With one cycle and CYCLE_FASTSPIN at 20 the comparison is false, so TIMER_FAST is
        // chosen.
        bool isFISFastCycle = tmpSurplus == CYCLE_FASTSPIN ? true : false;

        float TIMER_ITEM = isFISFastCycle ? TIMER : TIMER_FAST;
        //要設定屬性的目標物件
        Transform target = base.gameObject.transform;
        sequence = new Sequence(new SequenceParms());
        for (int i = 0; i < tmpSurplus; i++)
        {
            //每個物件的屬性值註解內容 到下個註解之前都是一組動作
            //第一段  移動到最下面位置 (速度跟移動距離有關)
            sequence.Append(
                HOTween.To(target, _oTof * TIMER_ITEM, new TweenParms().
                    Prop("localPosition", _final_position).
                    Ease(EaseType.Linear))
                );
            //第二段  馬上移動到上面但是肉眼看不到(過程不花時間)且
            //        每次移動都表示轉輪到最下面時都會換圖(如果在換圖將於先移動到上面時會有閃一下到正常的圖為止)
            sequence.Append(
                HOTween.To(target, 0f, new TweenParms().
                Prop("localPosition", _ready_position).
                Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate))
            );
            //第三段  等待後繼續往下個位置移動(過程有時間) 	
            sequence.Append(
            HOTween.To(target, _rToo * TIMER_ITEM, new TweenParms().
                    Prop("localPosition", _original_position).
                    Ease(EaseType.Linear))
            );

        }
        // Bounce: 0.1 s down to 60 units below the rest y (with z 0), then 0.1 s back, before
        // spinStop reports the stop.
        sequence.Append(
                HOTween.To(target, 0.1f, new TweenParms().
                        Prop("localPosition", new Vector3(target.localPosition.x, _original_position.y - 60f, 0)).
                        Ease(EaseType.Linear))
                );
        sequence.Append(
                HOTween.To(target, 0.1f, new TweenParms().
                        Prop("localPosition", _original_position).
                        Ease(EaseType.Linear))
                );
        sequence.AppendCallback(spinStop);
        sequence.Play();
    }

    void finish()
    {
        // Plays one landing cycle with changeFirstEndPlate at the wrap, the same bounce, then
        // spinStop; the first leg's duration comes from the current distance to FINAL_Y.
        Vector3 my_pos = base.gameObject.transform.localPosition;
        Vector3 tempFINAL_POS = new Vector3(my_pos.x, _cs_slot_manager.FINAL_Y, _original_position.z);
        Vector3 tempREADY_POS = new Vector3(my_pos.x, _cs_slot_manager.READY_Y, _original_position.z);

        float _tmp_oTof = Vector2.Distance(my_pos, tempFINAL_POS);
        float _tmp_rToo = Vector2.Distance(tempREADY_POS, my_pos);


        int addspin_num = 1;
        float TIMER_ITEM = TIMER;
        //要設定屬性的目標物件
        Transform target = base.gameObject.transform;
        sequence = new Sequence(new SequenceParms());
        for (int i = 0; i < addspin_num; i++)
        {
            //每個物件的屬性值註解內容 到下個註解之前都是一組動作
            //第一段  移動到最下面位置 (速度跟移動距離有關)
            sequence.Append(
                HOTween.To(target, _tmp_oTof * TIMER_ITEM, new TweenParms().
                    Prop("localPosition", _final_position).
                    Ease(EaseType.Linear))
                );
            //第二段  馬上移動到上面但是肉眼看不到(過程不花時間)且
            //        每次移動都表示轉輪到最下面時都會換圖(如果在換圖將於先移動到上面時會有閃一下到正常的圖為止)
            sequence.Append(
                HOTween.To(target, 0f, new TweenParms().
                Prop("localPosition", _ready_position).
                Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate))
            );
            //第三段  等待後繼續往下個位置移動(過程有時間) 	
            sequence.Append(
            HOTween.To(target, _tmp_rToo * TIMER_ITEM, new TweenParms().
                    Prop("localPosition", _original_position).
                    Ease(EaseType.Linear))
            );
        }
        sequence.Append(
                HOTween.To(target, 0.1f, new TweenParms().
                        Prop("localPosition", new Vector3(target.localPosition.x, _original_position.y - 60f, 0)).
                        Ease(EaseType.Linear))
                );
        sequence.Append(
                HOTween.To(target, 0.1f, new TweenParms().
                        Prop("localPosition", _original_position).
                        Ease(EaseType.Linear))
                );
        sequence.AppendCallback(spinStop);
        sequence.Play();
    }


    //由玩家控制變數主動停止
    public void stopByLeavePlayer()
    {
        // Plays one fast landing cycle with no bounce and no spinStop, so the manager is not
        // notified; m_path is set back to Init after Play.
        if (sequence != null)
        {
            // Kill is called without Pause here, unlike the other stop methods.
            sequence.Kill();
            sequence = null;
        }

        int addspin_num = 1;
        float TIMER_ITEM = TIMER_FAST;
        //要設定屬性的目標物件
        Transform target = base.gameObject.transform;
        sequence = new Sequence(new SequenceParms());
        for (int i = 0; i < addspin_num; i++)
        {
            //每個物件的屬性值註解內容 到下個註解之前都是一組動作
            //第一段  移動到最下面位置 (速度跟移動距離有關)
            sequence.Append(
                HOTween.To(target, _oTof * TIMER_ITEM, new TweenParms().
                    Prop("localPosition", _final_position).
                    Ease(EaseType.Linear))
                );
            //第二段  馬上移動到上面但是肉眼看不到(過程不花時間)且
            //        每次移動都表示轉輪到最下面時都會換圖(如果在換圖將於先移動到上面時會有閃一下到正常的圖為止)
            sequence.Append(
                HOTween.To(target, 0f, new TweenParms().
                Prop("localPosition", _ready_position).
                Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate))
            );
            //第三段  等待後繼續往下個位置移動(過程有時間) 	
            sequence.Append(
            HOTween.To(target, _rToo * TIMER_ITEM, new TweenParms().
                    Prop("localPosition", _original_position).
                    Ease(EaseType.Linear))
            );
        }

        sequence.Play();
        m_path = followingPath.Init;

    }
}

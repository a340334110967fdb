/*
 * Drives a pachislot table's movie area. For each step it looks up a setting record (mode, clip
 * name, follow-up clip, wait value, light) from cs_pachislot_movie_form using the server key. It
 * plays that clip on the main MobileMovieTexture, and on each finish it decides whether to replay
 * a loop clip and when to hand control back to cs_pachiSlot_main. A second MobileMovieTexture on
 * its own plane shows overlay clips from BULL_MOVIE, which the event checks show, hide and place.
 * Awake must run first to hook the finish events and fix SlotID for paths, and getServerToMode
 * must run before ChangeStep, because it fills the mode, names, _type and loopCount that
 * ChangeStep and OnFinished read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMT;

public class cs_pachi_moviemode_manager : MonoBehaviour {

	#region VALUE

	public enum Action 
	{
        Idol = 0,
		Little = 1,
		Process = 2,
        SmallSence = 3,
		BonusCheck = 4,
		StrongSence = 5,
        SpecialBonusCheck = 6,
        SpecialBonus = 7,
        Non = 99
    }

    /// <summary>
    /// Values are cast straight from the record's MODE number in getServerToMode, so they must
    /// match that data; Non (99) means the step has no movie.
    /// </summary>
    public enum Mode
    {
        Normal = 0,
        Loop = 1,
        NoramlAndLoop = 2,
        Non = 99
    };

	public enum StrongSenceState
	{
		COMMON = 0,
		AT = 1, 
		LITTLEFAIL = 2,
		BIGFAIL = 3,
		SUCCESS = 4,
        Non = 99
	}

	private Action m_state = Action.Non;

	private StrongSenceState m_StrongSenceState = StrongSenceState.Non;

	private Mode m_mode = Mode.Non;

	public MobileMovieTexture m_movieTexture;
	public MobileMovieTexture m_movieTexture_alpha;

	public GameObject movie_target;


    public GameObject m_movieTexture_alpha_plan;
    private Vector3 orgAlphaScale;
    private Vector3 orgAlphaPos;
    /// <summary>
    /// Left, centre and right spots for the overlay plane, 120 units apart around its original
    /// position; filled in Awake and indexed by setAlphaMoviePosition.
    /// </summary>
    private Vector3[] alphaMoviePos = new Vector3[3];

    cs_pachislot_movie_form _cs_pachislot_movie_form;

    private movieMode m_movie;

    /// <summary>
    /// Step last passed to playMovie; getTypeToSomeThing reads it to pick how control is returned.
    /// </summary>
    private int OpenStep = 0;
    public Action M_STATE
    {
        get { return m_state; }
        set { m_state = value; }
    }

    public StrongSenceState M_STRONG_STATE
    {
        get { return m_StrongSenceState; }
        set { m_StrongSenceState = value; }
    }

    public Mode M_MODE
    {
        get { return m_mode; }
        set { m_mode = value; }
    }

    string Icon = string.Empty;

    string movieName = string.Empty;
    string CallBackmovieName = string.Empty;
    private int _type;
    private float _type_duration;

    /// <summary>
    /// Holds the record's ISWAIT value: 0 means nothing is handed back after the movie, 1 hands
    /// back on the first finish, and larger values are also used as the loop count before handing
    /// back.
    /// </summary>
    public int Type
    {
        get { return _type; }
        set { _type = value; }
    }
    public float Type_Duartion
    {
        get { return _type_duration; }
        set { _type_duration = value; }
    }

    /// <summary>
    /// loopCount is ISWAIT, except that 0 and 1 become -1; OnFinished treats -1 as "no second
    /// finish to wait for".
    /// </summary>
    int movieIdex;

    int loopCount;


    /// <summary>
    /// Small holders for a clip name and a stop flag; movieFactory returns a normal or
    /// normal-and-loop holder and returns null for Loop and Non.
    /// </summary>
    private abstract class movieMode
    {
        public abstract void makemovie(string name);
        public abstract void setIsNeedStop(bool _stop);
        public abstract bool getIsNeedStop();

        private string _name = string.Empty;
        private int _loop = 1;
        private bool _isNeedStop = true;

        protected string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        protected int Loop
        {
            get { return _loop; }
            set { _loop = value; }
        }

        protected bool IsNeedStop
        {
            get { return _isNeedStop; }
            set { _isNeedStop = value; }
        }

    }

    private class normalmovieMode : movieMode
    {
        public override void makemovie(string name)
        {
            Name = name;
        }
        public override void setIsNeedStop(bool _stop)
        {
            IsNeedStop = _stop;
        }
        public override bool getIsNeedStop()
        {
            return IsNeedStop;
        }
    }

    private class normalAndLoopmovieMode : movieMode
    {
        public override void makemovie(string name)
        {
            Name = name;
        }
        public override void setIsNeedStop(bool _stop)
        {
            IsNeedStop = _stop;
        }
        public override bool getIsNeedStop()
        {
            return IsNeedStop;
        }
    }

    private class movieFactory
    {
        public static movieMode createmovie(Mode _modeType) {
            movieMode mode = null;

            switch (_modeType)
            {
                case Mode.Normal:
                    mode = new normalmovieMode();
                    break;
                case cs_pachi_moviemode_manager.Mode.NoramlAndLoop:
                    mode = new normalAndLoopmovieMode();
                    break;
                default:
                    break;
            }
            return mode;
        }
    }
    #endregion

    #region INITAILIZE
    /// <summary>
    /// Hooks both finish events before any clip is played, so every finish goes through OnFinished
    /// or OnAlphaFinished.
    /// </summary>
    void Awake()
    {
        m_movieTexture.onFinished += OnFinished;
        m_movieTexture_alpha.onFinished += OnAlphaFinished;

        _cs_pachislot_movie_form = new cs_pachislot_movie_form();

        orgAlphaPos = m_movieTexture_alpha_plan.transform.localPosition;
        orgAlphaScale = m_movieTexture_alpha_plan.transform.localScale;

        // Example: with the plane at x = 0, the three overlay spots are x = -120, 0 and 120, all
        // at the plane's own y and z.
        float y = orgAlphaPos.y;
        alphaMoviePos[0] = new Vector3(orgAlphaPos.x - 120.0f, y, orgAlphaPos.z);
        alphaMoviePos[1] = new Vector3(orgAlphaPos.x, y, orgAlphaPos.z);
        alphaMoviePos[2] = new Vector3(orgAlphaPos.x + 120.0f, y, orgAlphaPos.z);

        // SlotID names the folder that SetMMTPath puts every movie path under, so it must be set
        // before the first play.
        int betkey = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        SlotID = cs_xml_data.getInstance.getSlotID(betkey);
    }

    /// <summary>
    /// Set when a clip has been restarted with a finite loop count, so that the following finish
    /// returns control instead of restarting the clip again.
    /// </summary>
    bool isPfinish = false;
    private const int continueID = 4;
    int SlotID;
    /// <summary>
    /// Example with ISWAIT 3 in Loop mode: ChangeStep plays the clip once; this first finish
    /// restarts it with LoopCount 3 and sets isPfinish, and the next finish calls
    /// getTypeToSomeThing. With ISWAIT 1, loopCount is -1, so isPfinish stays clear and the _type
    /// == 1 branch at the end hands back at once.
    /// </summary>
    void OnFinished(MMT.MobileMovieTexture sender)
    {
        if (isPfinish)
        {

            getTypeToSomeThing();

            isPfinish = false;
            return;
        }

        switch (m_mode)
        {
            case Mode.Normal:
                m_movieTexture.LoopCount = -1;
                break;
            case Mode.Loop:
                SetMMTPath(m_movieTexture, movieName);
                m_movieTexture.LoopCount = loopCount;
                m_movieTexture.Play();
                if (loopCount != -1)
                {
                    isPfinish = true;
                }
                break;
            // Plays the follow-up clip named in the record, with its sound set to loop, after the
            // first clip ends.
            case Mode.NoramlAndLoop:
                SetMMTPath(m_movieTexture, CallBackmovieName);
                m_movieTexture.LoopCount = loopCount;
                m_movieTexture.Play();
                if (loopCount != -1)
                {
                    isPfinish = true;
                }
                cs_pachiSlot_main.getInstance.setSoundAttributesAndPlay(CallBackmovieName, true);
                break;
            default:
                break;
        }

        // _type 1 always arrives with loopCount -1 (see getServerToMode), so control is handed
        // back on this first finish instead of waiting for another.
        if (_type == 1)
        {
            getTypeToSomeThing();
            isPfinish = false;
        }
    }

    /// <summary>
    /// When a one-shot overlay (behaviour 1) ends, it falls back to the first BULL_MOVIE clip,
    /// played with LoopCount -1.
    /// </summary>
    void OnAlphaFinished(MMT.MobileMovieTexture sender)
    {
        string bulName = _cs_pachislot_movie_form.BULL_MOVIE[0];
        SetMMTPath(m_movieTexture_alpha, bulName);
        m_movieTexture_alpha.LoopCount = -1;
        m_movieTexture_alpha.Play();
    }
    #endregion

    #region Life Cycle

    /// <summary>
    /// Must be called before playback: SetMMTPath builds full persistentDataPath paths, and the
    /// textures must treat Path as absolute.
    /// </summary>
    public void init()
    {
        m_movieTexture.AbsolutePath = true;
        m_movieTexture_alpha.AbsolutePath = true;
    }
    
    /// <summary>
    /// Every mode plays movieName once and records its Duration in Type_Duartion; the follow-up
    /// behaviour is left to OnFinished. A Non mode plays nothing. The coroutine ends at once, so
    /// all of its work happens inside StartCoroutine.
    /// </summary>
    IEnumerator ChangeStep(Action step)
    {
        switch (m_mode)
        {
            case Mode.Normal:
                SetMMTPath(m_movieTexture, movieName);
                m_movieTexture.LoopCount = 1;
                m_movieTexture.Play();

                Type_Duartion = (float)m_movieTexture.Duration;

                break;
            case Mode.Loop:
                SetMMTPath(m_movieTexture, movieName);
                m_movieTexture.LoopCount = 1;
                m_movieTexture.Play();

                Type_Duartion = (float)m_movieTexture.Duration;

                break;
            case Mode.NoramlAndLoop:
                SetMMTPath(m_movieTexture, movieName);
                m_movieTexture.LoopCount = 1;
                m_movieTexture.Play();

                Type_Duartion = (float)m_movieTexture.Duration;

                break;
            default:
                break;
        }

        yield break;
    }

    /// <summary>
    /// Opens the table with step 99; if the record for that step is Non, ChangeStep's default case
    /// plays nothing.
    /// </summary>
    public void MainOpen()
    {
        this.m_state = Action.Idol;
        getServerToMode(99);
        StartCoroutine(ChangeStep(m_state));
    }

    public int getPahciSlotOneHoldNotBingoKey(int _key)
    {
        int notBingoKey = _cs_pachislot_movie_form.getPahciSlotOneHoldNotBingoKey(_key);
        return notBingoKey;
    }

    /// <summary>
    /// The form returns [key, eventID]. Event 2 shows the overlay plane at its original spot and
    /// loops the first overlay clip; events 0, 1, 3, 4 and 5 stop and hide it; any other ID leaves
    /// it as it is. The event is always passed on to cs_pachiSlot_main with the form's JP_INDEX,
    /// and the key is returned.
    /// </summary>
    public int checkSpecialEven(int _key, int _icon, int _cbb_reward = 0)
    {

        int[] result = _cs_pachislot_movie_form.getPachiSlotParams(_key, _icon, _cbb_reward);
        int key = result[0];
        int eventID = result[1];


        switch (eventID)
        {
            case 0:
                stopAlphaMovie();
                break;
            case 1:
                stopAlphaMovie();
                break;
            case 2:
                resetAlphaPlane();
                playAlphaMovie(0, 1, 0);
                break;
            case 3:
                stopAlphaMovie();
                break;
            case 4:
                stopAlphaMovie();
                break;
            case 5:
                stopAlphaMovie();
                break;

            default:
                break;
        }


        cs_pachiSlot_main.getInstance.specialEvenCallBack(eventID, _cs_pachislot_movie_form.JP_INDEX);

        return key;
    }

    public int getBigSpinIcon(int _key)
    {
        int bigSpin = _cs_pachislot_movie_form.getPahciSlotBigSpinIcon(_key);
        return bigSpin;
    }

    public int getBillingIcon(int _key)
    {
        int billingIcon = _cs_pachislot_movie_form.getPachiSlotBillingIcon(_key);
        return billingIcon;
    }

    /// <summary>
    /// OpenStep is stored first because getTypeToSomeThing reads it when the movie finishes; the
    /// clip is only started if the step's record has a mode.
    /// </summary>
    public void playMovie(int _openStep)
    {
        OpenStep = _openStep;
        getServerToMode(OpenStep);
        if (last_mode != Mode.Non)
        {
            StartCoroutine(ChangeStep(m_state));
        }
    }

    /// <summary>
    /// 팬타. 샷 애니 알파 플레이.
    /// </summary>
    /// <param name="_behaviorID"></param>
    /// <param name="_posID"></param>
    /// <param name="_countID"></param>
    public void playAlphaMovie(int _behaviorID, int _posID, int _countID)
    {
        if (!m_movieTexture_alpha_plan.activeSelf)
            m_movieTexture_alpha_plan.SetActive(true);

        string bulName = _cs_pachislot_movie_form.BULL_MOVIE[_behaviorID];
        SetMMTPath(m_movieTexture_alpha, bulName);
        // Behaviour 0 is played with LoopCount -1 and behaviour 1 once, after which
        // OnAlphaFinished switches to clip 0; other IDs keep whatever LoopCount the texture
        // already had.
        if (_behaviorID == 0)
        {
            m_movieTexture_alpha.LoopCount = -1;
        }
        else if (_behaviorID == 1)
        {
            m_movieTexture_alpha.LoopCount = 1;
        }        

        m_movieTexture_alpha.Play();
    }

    /// <summary>
    /// Besides stopping and hiding the overlay, puts the plane back at its original place and
    /// scale, so the next show starts clean.
    /// </summary>
    public void stopAlphaMovie()
    {
        m_movieTexture_alpha.Stop();
        m_movieTexture_alpha_plan.SetActive(false);

        resetAlphaPlane();
    }

    private void resetAlphaPlane()
    {
        m_movieTexture_alpha_plan.transform.localPosition = orgAlphaPos;
        m_movieTexture_alpha_plan.transform.localScale = orgAlphaScale;
    }

    /// <summary>
    /// _posID must be 0, 1 or 2 (left, centre, right), or the array index throws. Scale is 1 + 0.2
    /// × (_countID - 1): a count of 1 keeps the original size, 3 gives 1.4 times, and 0 gives 0.8
    /// times.
    /// </summary>
    public void setAlphaMoviePosition(int _posID, int _countID)
    {
        m_movieTexture_alpha_plan.transform.localPosition = alphaMoviePos[_posID];
        float countScale = 1 + (0.2f * (_countID-1));
        float orgAlpha_ScaleX = orgAlphaScale.x * countScale;
        float orgAlpha_ScaleY = orgAlphaScale.y * countScale;
        float orgAlpha_ScaleZ = orgAlphaScale.z * countScale;
        m_movieTexture_alpha_plan.transform.localScale = new Vector3(orgAlpha_ScaleX, orgAlpha_ScaleY, orgAlpha_ScaleZ);
    }

    private Mode last_mode = Mode.Non;
    /// <summary>
    /// last_mode keeps the looked-up mode even when it is Non, so playMovie can skip playback. In
    /// the Non branch, only _type and loopCount change, and the previous mode and names stay.
    /// </summary>
    private void getServerToMode(int _step)
    {
        int key = cs_pachiSlot_main.getInstance.SERVERKEY;

        cs_pachislot_movie_data data = _cs_pachislot_movie_form.getPachiSlotMovieSettingData(key, _step);

        last_mode = (Mode)data.MODE;

        if (last_mode != Mode.Non)
        {
            m_mode = (Mode)data.MODE;
            movieName = data.NAME;
            CallBackmovieName = data.CALLBACKNAME;
            _type = data.ISWAIT;

            loopCount = _type;
            if (loopCount == 0 || loopCount == 1)
            {
                loopCount = -1;
            }

            // Only Loop mode starts its sound looped; Normal and NoramlAndLoop start it once, and
            // NoramlAndLoop switches to the looped follow-up sound in OnFinished.
            if (m_mode == Mode.Loop)
            {
                cs_pachiSlot_main.getInstance.setSoundAttributesAndPlay(movieName, true);
            }
            else
            {
                cs_pachiSlot_main.getInstance.setSoundAttributesAndPlay(movieName, false);
            }

            // Publishes the record's LIGHT value to PachislotSubject observers under id 1000.
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();

            arrayList.Add(data.LIGHT);
            

            PachislotSubject.Instance.SubjectNotify(1000, arrayList);

        }
        else
        {
            _type = data.ISWAIT;
            loopCount = -1;
        }
    }


    /// <summary>
    /// Does nothing for _type 0. Otherwise, step 0 or continueID (4) sets the continue-auto flag
    /// and moves cs_pachiSlot_main to its next box-collider state, and any other step re-enables
    /// all of its state buttons.
    /// </summary>
    private void getTypeToSomeThing()
    {
        

        if (_type == 0)
        {
        }
        else
        {
            if (OpenStep == 0 || OpenStep == continueID)
            {
                cs_pachiSlot_main.getInstance.IsContinueAutoFlag = true;
                cs_pachiSlot_main.getInstance.nextPrepareBoxColliderState();
            }
            else
            {
                cs_pachiSlot_main.getInstance.setAllStateBtnEnable();
            }
        }
    }

    /// <summary>
    /// Full size shifts the movie target 164 units along x and widens it 1.22 times; otherwise it
    /// is put back at the origin with unit scale.
    /// </summary>
    public void changeSize(bool _isFull)
    {
        if (_isFull)
        {            
            movie_target.transform.localPosition = new Vector3(164.0f, 0.0f, 0.0f);
            movie_target.transform.localScale = new Vector3(1.22f, 1f, 1f);
        }
        else
        {
            movie_target.transform.localPosition = Vector3.zero;
            movie_target.transform.localScale = new Vector3(1f, 1f, 1f);            
        }
    }
    #endregion

    /// <summary>
    /// Example: SlotID 7 and name "a" give persistentDataPath + "/7/a".
    /// </summary>
    private void SetMMTPath(MobileMovieTexture tex, string movieName)
    {
        tex.Path = Application.persistentDataPath + "/" + SlotID + "/" + movieName;
    }
}

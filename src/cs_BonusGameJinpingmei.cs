/*
 * Runs a pick-one bonus round: the player taps one of the necklace sprites, that slot shows the
 * first score from the reward object, the other slot shows the second, and then the round reports
 * the winnings and ends. The flow is a forward-only state machine running ST_INITIAL, ST_START,
 * ST_SUCCESS and ST_GAMEOVER in that order, and entering any state starts ProcStep as a coroutine.
 * Scores are fetched when ST_INITIAL is left, and taps are handled only in ST_START. The
 * cs_BonusRewardJinpingmei made by Init holds the player's score from Init until Close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_BonusGameJinpingmei : cs_AbstractBonusGameSimplifyBase
{
    /// <summary>
    /// Local positions of the two score slots. The array's length sets how many ObjectShowScore and
    /// m_GetScoreList entries exist, so m_NecklaceOrder must be 0 or 1 when it indexes them.
    /// </summary>
    Vector3[] m_ShowScore = new Vector3[] { new Vector3(100, 0, -10), new Vector3(400, 0, -10) };

    cs_BonusRewardJinpingmei m_BonusRewardJinpingmei;
    /// <summary>
    /// Index 0 goes to the chosen slot and index 1 to the other, so at least two entries are needed
    /// by the time a tap arrives.
    /// </summary>
    List<int> m_ScoreList = new List<int>();
    /// <summary>
    /// Per-slot scores, rebuilt on each accepted tap, in the same order as m_ShowScore.
    /// </summary>
    List<int> m_GetScoreList = new List<int>();
    int m_NecklaceOrder;
    /// <summary>
    /// Starts at ST_INITIAL, the enum's default value, so Play can move to ST_START on first use
    /// without a Reset.
    /// </summary>
    EBonusGameState m_BunusGameState;
    Necklace m_Necklace;
    ObjectShowScore[] m_ScoreObject = new ObjectShowScore[2];
    int m_nTotalScore;

    UIFont EndScoreFont;

    GameObject music;

    /// <summary>
    /// 遊戲狀態列舉
    /// ST_INITIAL,//遊戲初始
    /// ST_START,//遊戲進行
    /// ST_SUCCESS,//成功
    /// ST_GAMEOVER//遊戲結束
    /// </summary>
    private enum EBonusGameState
    {
        ST_INITIAL,
        ST_START,
        ST_SUCCESS,
        ST_GAMEOVER
    }

    private enum soundType
    {
        GET_NECKLACE = 1,
    }

    void Start()
    {
        // Runs only when nothing called Init before this component's first frame; it then sets
        // itself up with fixed level, play, reward parameters and container count.
        if (_isCreate == false)
        {
            int[] rewardParams = { 3000, 1, 5000, 30 };
            Init(1, 4, rewardParams, 30);
        }
    }

    void Update()
    {
      
    }

    #region **********Game State**********

    void OnLeaveStep(EBonusGameState State)
    {
        switch (State)
        {
            case EBonusGameState.ST_INITIAL:
                // Copies the scores into a new list on every exit from ST_INITIAL, so each round
                // after Reset reads GetScore again.
                m_ScoreList = new List<int>(m_BonusRewardJinpingmei.GetScore());
                break;
            case EBonusGameState.ST_START:
                break;
            case EBonusGameState.ST_SUCCESS:
                break;
            case EBonusGameState.ST_GAMEOVER:
                break;
        }
    }

    void OnEnterStep(EBonusGameState State)
    {
        switch (State)
        {
            case EBonusGameState.ST_INITIAL:
                StartCoroutine(ProcStep(State));
                break;
            case EBonusGameState.ST_START:
                StartCoroutine(ProcStep(State));
                break;
            case EBonusGameState.ST_SUCCESS:
                StartCoroutine(ProcStep(State));
                break;
            case EBonusGameState.ST_GAMEOVER:
                StartCoroutine(ProcStep(State));
                break;
        }
    }

    /// <summary>
    /// Only the forward chain is allowed, and ST_INITIAL is reachable from any state, which is how
    /// Reset restarts a finished round. Any other jump, for example ST_START to ST_GAMEOVER, is
    /// logged and refused.
    /// </summary>
    bool IsAllowChangeStep(EBonusGameState NextState)
    {
        switch (NextState)
        {
            case EBonusGameState.ST_INITIAL:
                return true;

            case EBonusGameState.ST_START:
                if (m_BunusGameState == EBonusGameState.ST_INITIAL) { return true; }
                break;
            case EBonusGameState.ST_SUCCESS:
                if (m_BunusGameState == EBonusGameState.ST_START) { return true; }
                break;
            case EBonusGameState.ST_GAMEOVER:
                if (m_BunusGameState == EBonusGameState.ST_SUCCESS) { return true; }
                break;
        }
        Debug.LogError(string.Format("Not Allow Change Step From({0}) To({1})", m_BunusGameState, NextState));
        return false;
    }

    IEnumerator ProcStep(EBonusGameState State)
    {
        switch (State)
        {
            case EBonusGameState.ST_INITIAL:
                break;
            case EBonusGameState.ST_START:
                break;
            case EBonusGameState.ST_SUCCESS:
                // Only the chosen slot goes through _PlayScore, so only its value is added to the
                // player's score; the other slot is only displayed.
                cs_slot_main.getInstance.PlayBonusAnimation();
                _PlayScore(m_ScoreObject[m_NecklaceOrder], m_GetScoreList[m_NecklaceOrder], m_ShowScore[m_NecklaceOrder], "InitialFinalScore", 2);

                {
                    yield return new WaitForSeconds(1);
                    
                    // Shows the remaining slot one second after the chosen one and schedules
                    // InitialFinalScore to hide both slots.
                    _PlayOtherScore("InitialFinalScore", 2);
                }
                yield return new WaitForSeconds(2);
                // This stops every coroutine on this component, this one at its next yield. It runs
                // before ST_GAMEOVER is entered, so the CheckSkipEnd coroutine that End starts
                // there keeps running.
                StopAllCoroutines();

                // Entering ST_GAMEOVER starts a new ProcStep, which calls End before
                // StartCoroutine returns, because a coroutine runs up to its first yield at once.
                ChangeStep(EBonusGameState.ST_GAMEOVER);
                break;
            case EBonusGameState.ST_GAMEOVER:
                End();
                break;
        }
        yield return new WaitForSeconds(0);
    }

    bool ChangeStep(EBonusGameState NextState)
    {
        // Asking for the current state returns false without logging; for example, Reset while
        // already in ST_INITIAL does not refetch scores.
        if (m_BunusGameState != NextState)
        {
            if (IsAllowChangeStep(NextState))
            {
                // Leave runs before the state switches and Enter runs after it, so OnLeaveStep
                // gets the old state and ProcStep gets the new one.
                OnLeaveStep(m_BunusGameState);
                m_BunusGameState = NextState;
                OnEnterStep(NextState);
                return true;
            }
        }
        return false;
    }

    #endregion

    void _InitialCommonObject()
    {
        GameObject Word = _foreground.transform.Find("HintWord").gameObject;
    }

    void _InitialGameObject()
    {
        m_Necklace = new Necklace(_middle.transform.Find("Necklace").gameObject);
        for (int i = 0; i < m_ShowScore.Length; i++)
        {
            // Each slot gets its own number object under ShowGetScore, built from the _score
            // template and placed at that slot's position.
            m_ScoreObject[i] = new ObjectShowScore(_score, _foreground.transform.Find("ShowGetScore").gameObject, m_ShowScore[i]);
        }

        // Read only in End, where it styles the final score label.
        EndScoreFont = ResourcesBundleLoader.Load("_font/jinpingmei_font", typeof(UIFont)) as UIFont;;
    }

    #region **********Public Function**********


    public override void TouchAction(cs_TouchBoxParam Param)
    {
        base.TouchAction(Param);

        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                OnClickDown(Param);
                break;
            case "Up":
                break;
        }
    }

    public void OnClickDown(cs_TouchBoxParam Param)
    {
        if (m_BunusGameState == EBonusGameState.ST_START)
        {
            // Returns the index, in child order, of the tapped sprite; a tap that hits no sprite
            // yields 0.
            m_NecklaceOrder = m_Necklace.ShowNecklace(Param._gameObject);

            m_GetScoreList.Clear();
            for (int i = 0; i < m_ShowScore.Length; i++)
            {
                // Example: with sprite 1 tapped, m_GetScoreList becomes [m_ScoreList[1],
                // m_ScoreList[0]].
                if(i == m_NecklaceOrder)
                    m_GetScoreList.Add(m_ScoreList[0]);
                else
                    m_GetScoreList.Add(m_ScoreList[1]);
            }

            // Leaving ST_START stops any further tap from changing the choice.
            ChangeStep(EBonusGameState.ST_SUCCESS);
        }
    }

    void _PlayScore(ObjectShowScore ScoreObject, int AddScore, Vector3 ScorePosition, string InitialFunction, int DisapearTime)
    {
        // A zero or negative score is neither added nor shown, and no sound plays.
        if (AddScore <= 0)
        {
            return;
        }

        m_nTotalScore += AddScore;
        m_BonusRewardJinpingmei.AddPlayerGotScore(AddScore);
        ScoreObject.ShowHighScore(AddScore, ScorePosition);
        playSound((int)soundType.GET_NECKLACE);
    }

    void _PlayOtherScore(string InitialFunction, int DisapearTime)
    {
        for (int i = 0; i < m_ShowScore.Length; i++)
        {
            if (i != m_NecklaceOrder)
            {
                m_ScoreObject[i].ShowLowScore(m_GetScoreList[i], m_ShowScore[i]);
                // Invoke finds the method by its name, so InitialFinalScore must keep that name.
                // One call is scheduled per non-chosen slot, which is one call with two slots.
                Invoke(InitialFunction, DisapearTime);
            }
        }
    }

    public void InitialFinalScore()
    {
        for (int i = 0; i < m_ShowScore.Length; i++)
        {
            m_ScoreObject[i].InitialScore();
        }
    }



    #endregion

    #region **********IBonusGame Function**********

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (_isCreate == false)
        {
            Create();
        }
        // A new reward object is made on every Init, while Create runs only once per component.
        m_BonusRewardJinpingmei = new cs_BonusRewardJinpingmei(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    public override void Create()
    {
        HOTween.Init(true, true, true);
        _isStart = false;
        _InitialCommonObject();
        _InitialGameObject();
        _isCreate = true;
    }

    public override void Play()
    {
        _isStart = true;
        // From ST_INITIAL this fetches the scores and opens the board to taps.
        ChangeStep(EBonusGameState.ST_START);
    }

    public override void End()
    {
        // Fills the end panel with the player's score and the line bet before base.End runs.
        _bonusGame_info.SetEndInfo(m_BonusRewardJinpingmei.GetPlayerGotScore(), m_BonusRewardJinpingmei.GetLineBet());
		_bonusGame_info.SetNumLabelType(EndScoreFont, 128);

        cs_net_sender_slots.getInstance.sendCollectBonusGame(m_BonusRewardJinpingmei.GetPlayerNowTotalReward());
        base.End();
    }

	public override void Close()
	{
		// Reset runs first, so the state, sprites and score slots are back at their start before
		// the reward object is dropped.
		Reset ();
		// The value sent when leaving is the same as the value sent by sendCollectBonusGame in
		// End.
		cs_net_sender_slots.getInstance.sendLeaveBonusGame(m_BonusRewardJinpingmei.GetPlayerNowTotalReward());
        m_BonusRewardJinpingmei.reset();
        // After this, End and SetAutoEndScore need another Init before they can be used.
        m_BonusRewardJinpingmei = null;
        cs_slot_main.getInstance.ShowSlot();
	}

    public override void SetAutoEndScore()
    {
        m_BonusRewardJinpingmei.SetPlayerAutoScore();
    }

    public override void Reset()
    {
        m_nTotalScore = 0;
        // Leaving ST_GAMEOVER does nothing, so this only moves the state back to ST_INITIAL.
        ChangeStep(EBonusGameState.ST_INITIAL);
        _bonusGame_info.SetStartInfo();
        m_Necklace.Reset();
        InitialFinalScore();
    }



    #endregion

    private void playSound(int soundId)
    {
        int i = soundId;


        // The effect name is the id with a prefix; for example, GET_NECKLACE (1) plays bonus_1.
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", i), false);
    }

    /// <summary>
    /// One score slot: a number object under its own "score" child. High and low scores differ only
    /// in text colour.
    /// </summary>
    public class ObjectShowScore
    {
        public GameObject ScoreObject;
        BonusGameNumeric m_ScoreNumber;
        GameObject m_ParentObject;
        Vector3 m_ScorePosition;

        public ObjectShowScore(GameObject AssignObject, GameObject ParentObject, Vector3 ScorePosition)
        {
            // On a new instance m_ScoreNumber is null, so this branch always runs.
            if (m_ScoreNumber == null)
            {
                ScoreObject = AssignObject;
                Initial(ParentObject, ScorePosition);
            }
        }

        void Initial(GameObject ParentObject, Vector3 ScorePosition)
        {
            m_ParentObject = ParentObject;
            m_ScorePosition = ScorePosition;
            CreateScore();
        }

        #region **********Basic Function**********
        public void CreateScore()
        {
            // Each slot makes its own parent at its position, and the number starts hidden in the
            // MIN colour.
            GameObject GetScoreParent = new GameObject("score");
            GetScoreParent.transform.parent = m_ParentObject.transform;
            GetScoreParent.transform.localPosition = m_ScorePosition;
            GetScoreParent.transform.localScale = Vector3.one;

            m_ScoreNumber = new BonusGameNumeric(GetScoreParent, ScoreObject, 0);
            m_ScoreNumber.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
            m_ScoreNumber.SetVisible(false);
        }

        public void ShowHighScore(int Score, Vector3 ScorePosition)
        {
            m_ScoreNumber.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
            SetScore(Score, ScorePosition);
        }

        public void ShowLowScore(int Score, Vector3 ScorePosition)
        {
            m_ScoreNumber.SetTextColor(BonusGameNumeric.SCORE_COLOR.PURPLE);
            SetScore(Score, ScorePosition);
        }

        void SetScore(int Score, Vector3 ScorePosition)
        {
            m_ScorePosition = ScorePosition;
            m_ScoreNumber.Pos = m_ScorePosition;
            m_ScoreNumber.SetVisible(true);
            m_ScoreNumber.SetValue(Score);
            // Moves the number to the given position before showing it, then sets the value and
            // plays the jump.
            m_ScoreNumber.PlayJump(2.5f);
        }

        /// <summary>
        /// Leaves the number hidden with a value of 0, ready for the next round.
        /// </summary>
        public void InitialScore()
        {
            m_ScoreNumber.SetVisible(true);
            m_ScoreNumber.SetValue(0);
            m_ScoreNumber.SetVisible(false);
        }
        #endregion
    }

    /// <summary>
    /// Wraps the tappable sprites and drives their animations: clip 0 at rest, clip 1 for the
    /// tapped sprite and clip 2 for the others.
    /// </summary>
    public class Necklace
    {
        GameObject NecklaceMainObject;
        public PackedSprite[] m_NecklaceSprite;
        Vector3 m_FoodEffectPosition;

        public Necklace(GameObject AssignObject)
        {
            if (NecklaceMainObject == null)
            {
                NecklaceMainObject = AssignObject;
                _Initial();
            }
        }

        #region **********Basic Function**********

        void _Initial()
        {
            // GetComponentsInChildren also includes a PackedSprite on the root object, and the
            // array order sets the indices that ShowNecklace returns.
            m_NecklaceSprite = NecklaceMainObject.GetComponentsInChildren<PackedSprite>();
            Reset();
        }
        #endregion

        #region **********Public Function**********
        public int ShowNecklace(GameObject PressObject)
        {
            int ButtonNumber = 0;
            for (int i = 0; i < m_NecklaceSprite.Length; i++)
            {
                // Every sprite is checked, so the tapped one plays clip 1 and each other one plays
                // clip 2.
                if (m_NecklaceSprite[i].gameObject == PressObject)
                {
                    m_NecklaceSprite[i].PlayAnim(1);
                    ButtonNumber = i;
                }
                else
                {
                    m_NecklaceSprite[i].PlayAnim(2);
                }
            }
            return ButtonNumber;
        }

        public void Reset()
        {
            for (int i = 0; i < m_NecklaceSprite.Length; i++)
            {
                m_NecklaceSprite[i].PlayAnim(0);
            }
        }
        #endregion
    }
}

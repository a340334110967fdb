/*
 * Runs a slot bonus round in which the player picks one of two trainers and then stops a looping
 * force bar once per lift. Each lift's outcome is not decided by the tap: every success or failure
 * and every score are read from the reward object, and the force bar's stop point is moved to
 * match. A single state field and ChangeStep drive the round: each transition runs the leave hook
 * for the old state, then the enter hook, which starts a ProcStep coroutine. That coroutine plays
 * the timed animations and moves to the next state. Init must run before Play, because leaving the
 * initial state copies the results out of the reward object. End sends the collect request, and
 * Close sends the leave request and drops the reward object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
/// <summary>
/// 快樂健身房設定所有參數（因為該bonu僅有三種玩法，因不柔做類別細別）
/// </summary>
public class cs_BonusGameHappyGym : cs_AbstractBonusGameBase
{
    // ---------------------
    // Line Bonus 主要參數
    // ---------------------
    private cs_BonusRewardHappyGym m_BonusRewardHappyGym;                                               // 紀錄玩家所有獎勵值
    /// <summary>
    /// Copied from the reward object when ST_INITIAL is left. Entry i decides lift i: 0 sends the
    /// round to ST_FAILED, anything else to ST_PLAYER_SHOW. Its last entry is the final lift, the
    /// one that can end in ST_SUCCESS.
    /// </summary>
    private List<int> m_GameResultList = new List<int>();                                               // 遊戲結果(0失敗,1成功)
    /// <summary>
    /// Indexed by the same lift counter as m_GameResultList, so it needs at least as many entries
    /// as that counter reaches. Intermediate lifts score their own entry, and the final score uses
    /// the entry at the counter's value when the round ends.
    /// </summary>
    private List<int> m_ScoreList = new List<int>();                                                    // 得分點數(因為每次得分固定，使之能為固定變數)
    /// <summary>
    /// Written into m_nTotalScore at the end of both the success and the failure path, so the
    /// scoreboard always finishes on this value rather than on the sum of the shown pop-ups.
    /// </summary>
    private int m_TotalGameScore;                                                                       // 遊戲總得分點數(最後一次分數)
    /// <summary>
    /// Shown by the two MultipleNumber objects. They only draw the values 130, 170 and 200; any
    /// other value leaves the number hidden.
    /// </summary>
    private int m_HelperRatio;                                                                          // 遊戲輔助倍數(將原本的RATIO_PARAMS S[2]值當做倍數)
    /// <summary>
    /// Starts at ST_INITIAL without OnEnterStep ever running for it, so the first real transition
    /// is Play moving the round to ST_START.
    /// </summary>
    private EHappyGymState m_BunusGameState = EHappyGymState.ST_INITIAL;

    /// <summary>
    /// Set by the first press of the round, whatever was pressed. After that, every press takes the
    /// force bar path in OnClickDown instead.
    /// </summary>
    private bool m_IsChooseTrainer = false;                                                             // 是否已挑選訓練員
    /// <summary>
    /// Number of lifts already shown as successful. It is the current index into m_GameResultList
    /// and m_ScoreList, and the animation index passed to the player sprite.
    /// </summary>
    private int m_WeightliftingCount = 0;                                                               // 記錄啞鈴數次數
    private bool m_GetForceLock = false;                                                                // 暫時怪學方式鎖住

    /// <summary>
    /// Either 0 or 1, as returned by ChooseTrainer.ClickTrainerDown. It indexes m_MoveRatioPosition
    /// and is also used as an animation index by TrainerHelp and SuccessShow.
    /// </summary>
    private int m_ChooseTrainerID;                                                                      // 所選的教練ID
    private ChooseTrainer m_ChooseTrainer;
    private FoeceBar m_FoeceBar;
    private TrainerHelp m_TrainerHelp;
    private GymPlayer m_GymPlayer;
    private SuccessShow m_SuccessShow;
    private MultipleNumber m_HelpRate;
    private MultipleNumber m_MoveRatioObject;

    // ---------------------
    // 分數相關
    // ---------------------    
    private Vector3[] m_MoveRatioPosition = new Vector3[]{new Vector3(180f,280f,0),new Vector3(-200f,280f,0)};
    private Vector3 m_GetScorePosition = new Vector3(510f, 150f, 0);
    /// <summary>
    /// Score shown on the scoreboard. _PlayScore adds each pop-up to it, and the end of the round
    /// overwrites it with m_TotalGameScore.
    /// </summary>
    private int m_nTotalScore;                                                                          // 紀錄總分數
    private ScoreBoard _objScoreBoard = null;                                                           // 紀錄分數版面

    private ObjectShowScore m_GetScoreObject;
    private GameObject music;

    // 動畫音效
    public GymForceBarEvent ForceBarEvent;
    /// <summary>
    /// playSound turns these values into effect names of the form "bonus_N". For example,
    /// GAME_FAILED plays "bonus_5".
    /// </summary>
    private enum soundType{
        CHOOSE_TRAINER = 1,
        CHOOSE_POWER = 2,
        GET_POWER_SUCCESS = 3,
        GAME_SUCCESS = 4,
        GAME_FAILED = 5,
    }

    //---------------------------
    // 起始遊戲狀態
    //---------------------------
    private enum EHappyGymState{
        /// <summary>
        /// This is the only state any other state may move to, which is how Reset returns the round
        /// here.
        /// </summary>
        ST_INITIAL = 0,
        ST_START = 1,
        ST_GET_FORCE = 2,
        ST_PLAYER_SHOW = 3,
        ST_SUCCESS = 4,
        ST_FAILED = 5,
        ST_SUCCESS_SHOW = 6,
        ST_GAMEOVER = 7,
    }
    //---------------------------
    // 教練種類
    //---------------------------
    private enum ETrainerType{
        MAN,
        FEMALE,
    }

    /// <summary>
    /// When nothing else has initialised this object before its first frame, it calls Init with
    /// fixed parameters so the round can run on its own.
    /// </summary>
    void Start()
    {
        if (_isCreate == false)
        {
            int[] rewardParams = { 3000, 1, 200, 30 };
            Init(1, 4, rewardParams, 30);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    // 離開STEP
    private void OnLeaveStep(EHappyGymState State){
        // Only two leave hooks do work. Leaving ST_INITIAL pulls this round's data, which makes
        // Init a precondition of Play. Leaving ST_START readies the lifter sprite.
        switch(State){
            case EHappyGymState.ST_INITIAL:  
                // The lists are copied into new List<int> objects, so later reads use this
                // snapshot. Close sets the reward object to null, so the next round needs a fresh
                // Init before Play.
                m_GameResultList = new List<int>(m_BonusRewardHappyGym.GetGameResult());
                m_ScoreList = new List<int>(m_BonusRewardHappyGym.GetScore());
                m_TotalGameScore = m_BonusRewardHappyGym.GetGameTotalScore();
                m_HelperRatio = m_BonusRewardHappyGym.GetHelpRatio();
                break;
            case EHappyGymState.ST_START:
                // This runs when the trainer choice ends, so the lifter appears with animation 0
                // just as the force bar starts.
                m_GymPlayer.Ready();
                m_GymPlayer.ShowRoleAnimation(0);
                break;
            case EHappyGymState.ST_GET_FORCE:
                break;
            case EHappyGymState.ST_PLAYER_SHOW:
                break;
            case EHappyGymState.ST_SUCCESS:
                break;
            case EHappyGymState.ST_FAILED:
                break;
            case EHappyGymState.ST_SUCCESS_SHOW:
                break;
            case EHappyGymState.ST_GAMEOVER:
                break;
            default:
                break;
        }       
    }
    // 進入STEP
    private void OnEnterStep(EHappyGymState State){
        // Each enter hook starts ProcStep for the new state. ST_GET_FORCE also restarts the force
        // bar first, so the bar is moving before any press is accepted.
        switch(State){
            case EHappyGymState.ST_INITIAL:  
                StartCoroutine(ProcStep(State));
                break;
            case EHappyGymState.ST_START:
                StartCoroutine(ProcStep(State));
                break;
            case EHappyGymState.ST_GET_FORCE:
                // Restarts the bar animation from time 0 at speed 1. ForceBarChoice relies on that
                // speed when it turns a normalized time into seconds.
                m_FoeceBar.ForceBarStart();
                StartCoroutine(ProcStep(State));
                break;
            case EHappyGymState.ST_PLAYER_SHOW:
                StartCoroutine(ProcStep(State));
                break;
            case EHappyGymState.ST_SUCCESS:
                StartCoroutine(ProcStep(State));
                break;
            case EHappyGymState.ST_FAILED:
                StartCoroutine(ProcStep(State));
                break;
            case EHappyGymState.ST_SUCCESS_SHOW:
                StartCoroutine(ProcStep(State));
                break;
            case EHappyGymState.ST_GAMEOVER:
                StartCoroutine(ProcStep(State));
                break;
            default:
                break;
        }       
    }   
    //--------------------------
    // 判斷是否能切換狀態
    //--------------------------
    private bool IsAllowChangeStep(EHappyGymState NextState){
        // This is the transition table. ST_INITIAL is reachable from anywhere. Every other state
        // has fixed predecessors, and together they form the loop ST_GET_FORCE → ST_PLAYER_SHOW →
        // ST_GET_FORCE and the two endings through ST_SUCCESS or ST_FAILED.
        switch(NextState){
            case EHappyGymState.ST_INITIAL:
                return true;
            case EHappyGymState.ST_START:
                if(m_BunusGameState == EHappyGymState.ST_INITIAL)
                    return true;
                break;
            case EHappyGymState.ST_GET_FORCE:
                // ST_START leads here after the trainer is picked, and ST_PLAYER_SHOW leads here
                // after each intermediate lift.
                if(m_BunusGameState == EHappyGymState.ST_START ||
                    m_BunusGameState == EHappyGymState.ST_PLAYER_SHOW)
                    return true;
                break;
            case EHappyGymState.ST_PLAYER_SHOW:
                if(m_BunusGameState == EHappyGymState.ST_GET_FORCE )
                    return true;
                break;
            case EHappyGymState.ST_SUCCESS:
                if(m_BunusGameState == EHappyGymState.ST_PLAYER_SHOW)
                    return true;
                break;
            case EHappyGymState.ST_FAILED:
                if(m_BunusGameState == EHappyGymState.ST_GET_FORCE )
                    return true;
                break;
            case EHappyGymState.ST_SUCCESS_SHOW:
                if(m_BunusGameState == EHappyGymState.ST_SUCCESS )
                    return true;
                break;
            case EHappyGymState.ST_GAMEOVER:
                // Both the success-show path and the failure path must reach ST_GAMEOVER, since
                // only that state's ProcStep calls End.
                if(m_BunusGameState == EHappyGymState.ST_SUCCESS_SHOW  ||
                    m_BunusGameState == EHappyGymState.ST_FAILED )
                    return true;
                break;
        }
        // A refusal is only logged and the state stays unchanged. The caller gets false from
        // ChangeStep, and none of the callers here check it.
        Debug.LogError(string.Format("Not Allow Change Step From({0}) To({1})",m_BunusGameState,NextState));
        return false;
    }

    //--------------------------
    // STEP流程
    //--------------------------  
    IEnumerator ProcStep(EHappyGymState State){
        // The steps chain through ChangeStep calls at the end of the waits. Each call starts a new
        // coroutine while the old one is still finishing its final yield.
        switch(State){
            case EHappyGymState.ST_INITIAL:
                break;
            case EHappyGymState.ST_START:
                // Shows the trainer picker. OnClickDown takes the next press as the trainer
                // choice.
                m_ChooseTrainer.Ready();
                break;
            case EHappyGymState.ST_GET_FORCE:
                break;
            case EHappyGymState.ST_PLAYER_SHOW:
                // After a successful press, the bar stays frozen at its stop point for 0.3 s
                // before the lift is shown.
                yield return new WaitForSeconds(0.3f);
                // Lift indices below Count-1 are intermediate lifts. For example, with three
                // results and the counter at 0 or 1, this branch scores that lift and goes back to
                // ST_GET_FORCE. With the counter at 2, the round moves to ST_SUCCESS.
                if(m_WeightliftingCount < (m_GameResultList.Count-1)){
                    // Scores the current lift before the counter moves on, so lift 0 shows
                    // m_ScoreList[0] and then the lifter plays animation 1.
                    _PlayScore(m_GetScoreObject,m_ScoreList[m_WeightliftingCount],m_GetScorePosition,1f);
                    m_WeightliftingCount++;
                    yield return new WaitForSeconds(0.5f);
                    m_GymPlayer.ShowRoleAnimation(m_WeightliftingCount);
                    playSound((int)soundType.GET_POWER_SUCCESS);
                    yield return new WaitForSeconds(0.5f + 1f);
                    // ChangeStep runs the ST_GET_FORCE enter hook at once, which restarts the
                    // force bar. The lock set by the accepted press is cleared only after that, so
                    // a press is accepted again only once the bar is running.
                    ChangeStep(EHappyGymState.ST_GET_FORCE);   
                    // 暫時怪學方式鎖住
                    m_GetForceLock = false;					
                }else{
                    // The counter is not advanced on this branch, so ShowFinalScoreAnimation in
                    // ST_SUCCESS scores the last entry, m_ScoreList[Count-1].
                    yield return new WaitForSeconds(0.5f);
                    ChangeStep(EHappyGymState.ST_SUCCESS);  
                }
                break;
            case EHappyGymState.ST_SUCCESS:
                // Both endings share one order: a role animation, the final score pop-up, then the
                // scoreboard set to m_TotalGameScore.
                m_GymPlayer.PlayerSuccess();
                playSound((int)soundType.GAME_SUCCESS);
                yield return new WaitForSeconds(1f);
                // _PlayScore queues its own SetTotalScore after 1 s, which shows the running sum.
                // The Invoke below runs later and replaces that with the round total.
                ShowFinalScoreAnimation();
                yield return new WaitForSeconds(1.5f);
                // Overwrites the pop-up sum with the total from the reward object, so the
                // scoreboard always ends on that total.
                m_nTotalScore = m_TotalGameScore;
                // Invoke takes a method name as a string and is not stopped by StopAllCoroutines,
                // so this update still runs after the coroutines are cleared. Renaming
                // SetTotalScore would make this call fail only at run time.
                Invoke("SetTotalScore",2f);
                yield return new WaitForSeconds(2f);
                ChangeStep(EHappyGymState.ST_SUCCESS_SHOW);  
                break;
            case EHappyGymState.ST_FAILED:
                // The failed ProcStep starts without the 0.3 s pause of the success path. It waits
                // 0.75 s so the bar's frozen miss point stays visible.
                yield return new WaitForSeconds(0.75f);
                m_GymPlayer.PlayerFailed();
                playSound((int)soundType.GAME_FAILED);
                yield return new WaitForSeconds(2f);
                ShowFinalScoreAnimation();
                yield return new WaitForSeconds(1.5f);
                m_nTotalScore = m_TotalGameScore;
                Invoke("SetTotalScore",2f);
                yield return new WaitForSeconds(3f);
                // Coroutines are stopped before ST_GAMEOVER is entered, so the CheckSkipEnd
                // coroutine that its End starts keeps running; this one ends at its next yield.
                StopAllCoroutines();             
                ChangeStep(EHappyGymState.ST_GAMEOVER);   
                break;
            case EHappyGymState.ST_SUCCESS_SHOW:
                yield return new WaitForSeconds(1f);
                // Uses the trainer ID as the animation index, so each trainer gets its own success
                // show.
                m_SuccessShow.PlaySuccessShow(m_ChooseTrainerID);
                // 先回復初始畫面
                m_ChooseTrainer.Reset();
                m_TrainerHelp.Reset();
                m_FoeceBar.Reset();
                m_GymPlayer.Reset();

                yield return new WaitForSeconds(1f);
                // The same order as the failure path: coroutines are stopped before the
                // ST_GAMEOVER step is entered.
                StopAllCoroutines();  
                ChangeStep(EHappyGymState.ST_GAMEOVER); 
                break;
            case EHappyGymState.ST_GAMEOVER:
                // End sends the collect request and starts CheckSkipEnd. The ST_GAMEOVER enter
                // hook is the only route to it inside the round.
                End();
                break;
            default:
                break;
        }   
        yield return new WaitForSeconds(0f);     
    }

    //--------------------------
    // 狀態轉換
    //--------------------------
    private bool ChangeStep(EHappyGymState NextState){
        // Asking for the current state does nothing and logs nothing. This lets Reset move to
        // ST_INITIAL without an error when the round is already there.
        if(m_BunusGameState != NextState &&
           IsAllowChangeStep(NextState) == true){
            // The order is leave hook, then assignment, then enter hook. So the leave hook sees
            // the old state, and the enter hook's ProcStep sees the new state.
            OnLeaveStep(m_BunusGameState);
            m_BunusGameState = NextState;
            OnEnterStep(NextState);
            return true;
        }
        return false;
    }

    //--------------------------
    // 初始化遊戲物件
    //--------------------------
    private void _InitialGameObject(){
        // The child names are looked up under _foreground and _middle. A missing child throws
        // here, because .gameObject is read from a null Transform.
        m_FoeceBar = new FoeceBar(_foreground.transform.Find("ForceBar").gameObject,ForceBarEvent);
        m_ChooseTrainer = new ChooseTrainer(_foreground.transform.Find("ChooseTrainer").gameObject);
        m_TrainerHelp = new TrainerHelp(_middle.transform.Find("TrainerHelp").gameObject);
        m_GymPlayer = new GymPlayer(_middle.transform.Find("Role").gameObject,_middle.transform.Find("RoleFinish").gameObject);
        m_SuccessShow = new SuccessShow(_foreground.transform.Find("SuccessFinishSprite").gameObject);
        m_HelpRate = new MultipleNumber(_foreground.transform.Find("HelpRate").gameObject);
        m_MoveRatioObject = new MultipleNumber(_foreground.transform.Find("MoveRate").gameObject);

        // Builds one reusable score pop-up from the _score template. Every lift score and the
        // final score are shown through it.
        m_GetScoreObject = new ObjectShowScore(_score,_foreground,m_GetScorePosition);
    }
    //--------------------------
    // 觸碰時分歧進入的動作
    //--------------------------
    public override void TouchAction(cs_TouchBoxParam Param){
        // Only "Down" does anything. "Drag", "Up" and any other mode string are ignored.
        switch (Param._mouseMode){
            case "Drag":        
                break;
            case "Down":
                    OnClickDown(Param);
                break;
            case "Up":
                break;
        }   
    }
    //--------------------------
    // 顯示倍數
    //--------------------------
    private void _ShowMoveRatio(){
        // Keeps the text's world z before it is moved, so the later position tween changes only x
        // and y.
        float TextObjectPositionZ = m_MoveRatioObject.m_TextObject.transform.position.z;
        m_MoveRatioObject.ShowText(m_HelperRatio);
        // Places the number next to the chosen trainer. The ID is 0 or 1, which matches the two
        // entries of m_MoveRatioPosition.
        m_MoveRatioObject.m_TextObject.transform.localPosition = m_MoveRatioPosition[m_ChooseTrainerID];
        m_MoveRatioObject.m_TextObject.transform.localScale = new Vector3(0.6f,0.6f,1f);
        m_MoveRatioObject.m_TextObject.SetActive(true);

        // The scale-up and scale-down tweens run one after another in the sequence, 0.5 s each:
        // 0.6 → 1.5 → 0.5 over 1 s.
        Tweener ScaleUpTween = HOTween.To(m_MoveRatioObject.m_TextObject.transform,0.5f,
                                               new TweenParms().Prop("localScale",new Vector3(1.5f,1.5f,1f))
                                                               .Ease(EaseType.Linear));

        Tweener ScaleDownTween = HOTween.To(m_MoveRatioObject.m_TextObject.transform,0.5f,
                                                new TweenParms().Prop("localScale",new Vector3(0.5f,0.5f,1f))
                                                                .Ease(EaseType.Linear));
        
        Sequence m_ScaleSequene = new Sequence(new SequenceParms().Id("sequence"));
        m_ScaleSequene.Append(ScaleUpTween);
        m_ScaleSequene.Append(ScaleDownTween);

        // This tween runs alongside the sequence. It starts after 0.5 s, moves for 0.5 s, and
        // hides the number when it completes. It ends at 1 s, just as _DisableChooceTrainer,
        // queued for 1 s, shows the same ratio in m_HelpRate.
        Tweener StayOnScreenTween = HOTween.To(m_MoveRatioObject.m_TextObject.transform,0.5f ,
                                               new TweenParms().Prop("position",new Vector3(330f,320f,TextObjectPositionZ))
                                                               .Ease(EaseType.Linear)
                                                               .Delay(0.5f)
                                                               .OnComplete(m_MoveRatioObject.Reset));

        // The two animations are started at the same moment, so the move starts halfway through
        // the scale sequence.
        m_ScaleSequene.Play();
        StayOnScreenTween.Play();
    }
    //--------------------------
    // 初始化遊戲
    //--------------------------
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        // Create runs only once per object. The reward object is rebuilt on every Init and before
        // base.Init runs, so base.Init already has this round's reward object in place.
        if (_isCreate == false)
        {
            Create();
        }
        // 記錄相關獎勵值
        m_BonusRewardHappyGym = new cs_BonusRewardHappyGym(gameLevel, gamePlay, rewardParams, maxContainerNum);

        // 執行生成特殊獎勵值
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }
    //--------------------------
    // 建立遊戲
    //--------------------------
    public override void Create()
    {
        // The tweens in _ShowMoveRatio and GymPlayer rely on HOTween being initialised here first.
        HOTween.Init(true, true, true);

        _isStart = false;
        
        // The handler is added before _InitialGameObject builds the FoeceBar. Delegates are
        // immutable, so FoeceBar keeps the delegate as it is at construction, and a handler added
        // later would not reach it.
        ForceBarEvent += _StopForceBarCallBack;

        _InitialGameObject();
        
        _isCreate = true;
        
        // for Score
        _objScoreBoard = new ScoreBoard(_foreground.transform.Find("ScoreBoard").gameObject);
        // The total-score numeric must exist before Init is called on the board, because Init sets
        // the numeric's value to 0.
        _objScoreBoard.CreateTotalScore(_score);
        _objScoreBoard.Init();
        _isCreate = true;
    }

    //--------------------------
    // 遊戲開始
    //--------------------------
    public override void Play()
    {
        // Play only works from ST_INITIAL, so a second Play in the same round is refused and
        // logged.
        _isStart = true;
        ChangeStep(EHappyGymState.ST_START);
    }
    //--------------------------
    // 遊戲結束
    //--------------------------
    public override void End()
    {
        // The end info shows the score the reward object has recorded, which SetTotalScore has
        // already aligned with the round total.
        _bonusGame_info.SetEndInfo(m_BonusRewardHappyGym.GetPlayerGotScore(), m_BonusRewardHappyGym.GetLineBet());
        _bonusGame_info.visible = true;
        // 此時才發送一個領獎封包，先離開再返回主盤面
        cs_net_sender_slots.getInstance.sendCollectBonusGame(m_BonusRewardHappyGym.GetPlayerNowTotalReward());
        _isStart = false;
        // Starts the coroutine by name, so an IEnumerator method named CheckSkipEnd must be
        // reachable on this object.
        StartCoroutine("CheckSkipEnd");
    }
    //--------------------------
    // 關閉遊戲
    //--------------------------
    public override void Close()
    {
        // Reset runs while the reward object still exists. The leave request is sent next, and
        // only after that is the reward object reset and set to null.
        Reset();
        // 此時才發送一個離開的封包

        cs_net_sender_slots.getInstance.sendLeaveBonusGame(m_BonusRewardHappyGym.GetPlayerNowTotalReward());
        m_BonusRewardHappyGym.reset();
        // After this, anything that reads m_BonusRewardHappyGym needs a new Init first, and that
        // includes leaving ST_INITIAL.
        m_BonusRewardHappyGym = null;
        // Hands the screen back to the slot view after the leave request has been sent.
        cs_slot_main.getInstance.ShowSlot();
    }
    //--------------------------
    // 自動發送得分
    //--------------------------
    public override void SetAutoEndScore()
    {
        // 自動算回合獎勵(開吧!)
        m_BonusRewardHappyGym.SetPlayerAutoScore();
    }
    //--------------------------
    // 重設遊戲初始值
    //--------------------------
    public override void Reset(){
        // Clearing the trainer flag and the lift counter restarts the round at the trainer choice
        // with lift index 0.
        m_IsChooseTrainer = false;
        m_WeightliftingCount = 0;
        m_nTotalScore = 0;
        // From ST_START this runs its leave hook and readies the lifter. From the other states the
        // leave hook does nothing.
        ChangeStep(EHappyGymState.ST_INITIAL);
        m_GetForceLock = false;
        _bonusGame_info.SetStartInfo();
        m_ChooseTrainer.Reset();
        m_TrainerHelp.Reset();
        m_FoeceBar.Reset();
        m_GymPlayer.Reset();
        m_SuccessShow.Reset();
        m_HelpRate.Reset();
        m_MoveRatioObject.Reset();
        // Sets the scoreboard back to 0 to match m_nTotalScore, which was cleared above.
        _objScoreBoard.Init();
    }
    //--------------------------
    // 玩家點擊按鈕時
    //--------------------------
    public void OnClickDown(cs_TouchBoxParam Param){
        // The first press of a round picks the trainer without checking the state, so presses
        // before Play are taken as the choice too.
        if(!m_IsChooseTrainer){
            m_IsChooseTrainer = true;
            // Any object name other than the male trainer's counts as the female trainer, so the
            // ID is always 0 or 1.
            m_ChooseTrainerID = m_ChooseTrainer.ClickTrainerDown(Param._gameObject.name);
            playSound((int)soundType.CHOOSE_TRAINER);
            _ShowMoveRatio();
            // By this point the flag is already set, so presses during this second fall through to
            // the state check and stop there, since the state is still ST_START.
            Invoke("_DisableChooceTrainer",1f);
            return;
        }
        // Presses are acted on only while the force bar is running.
        if(m_BunusGameState != EHappyGymState.ST_GET_FORCE)
            return;
        // 已鎖住時不允許重複按下
		if(m_GetForceLock == true)
			return;
		// Locks before the state changes, so a second press can never read the same result twice.
		// The lock is cleared again only in ProcStep's intermediate-lift branch.
		m_GetForceLock = true;
        playSound((int)soundType.CHOOSE_POWER);
        // The outcome is taken from the reward data, not from where the bar is. ForceBarChoice
        // then moves the bar so its stop point matches.
        if(m_GameResultList[m_WeightliftingCount] == 0){
            m_FoeceBar.ForceBarChoice(false);
            ChangeStep(EHappyGymState.ST_FAILED);    
        }else{
            m_FoeceBar.ForceBarChoice(true);      
            ChangeStep(EHappyGymState.ST_PLAYER_SHOW);
        }
    }

    //--------------------------
    // 挑選教練後(延遲之後教練消失)
    //--------------------------
    private void _DisableChooceTrainer()
    {
        // Runs 1 s after the trainer pick. It swaps the trainer picker for the chosen trainer's
        // helper sprite and the helper ratio, then starts the first force step.
        m_HelpRate.ShowText(m_HelperRatio);
        m_IsChooseTrainer = true;
        m_ChooseTrainer.Reset();
        m_TrainerHelp.TrainerChoice(m_ChooseTrainerID);
        // Moves the round from ST_START to ST_GET_FORCE. Leaving ST_START readies the lifter, and
        // entering ST_GET_FORCE starts the bar.
        ChangeStep(EHappyGymState.ST_GET_FORCE);
    }    
    //--------------------------
    // 當Stop被使用者請求停止時
    //--------------------------
    private void _StopForceBarCallBack(float DelayTime)
    {
        // The delay that FoeceBar passes in is not used. The bar freezes at once, at the adjusted
        // time FoeceBar stored before raising the event.
        _StopForceBar();
    }
    //--------------------------
    // 當Stop被使用者停止時
    //--------------------------
    private void _StopForceBar()
    {
        m_FoeceBar.ForceBarAnimationStop();
    }
    //-------------------------
    // 執行得分動畫
    //-------------------------
    private void _PlayScore(ObjectShowScore ScoreObject,int AddScore, Vector3 ScorePosition, float DisapearTime)
    {
        // Zero or negative scores are skipped entirely: no pop-up, no sound, and no change to any
        // total.
        if (AddScore <= 0)
            return;
        // The scoreboard is not updated at once. SetTotalScore shows the new sum after
        // DisapearTime seconds, once the pop-up has had time to show.
        m_nTotalScore += AddScore;
        Invoke("SetTotalScore",DisapearTime);
        // Adds the pop-up score to the reward object's own running count, which SetTotalScore
        // later lines up with m_nTotalScore.
        m_BonusRewardHappyGym.AddPlayerGotScore(AddScore);
        ScoreObject.SetScore(AddScore,ScorePosition);
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
    }

    
    //-------------------------
    // 設定總分
    //-------------------------
    public void SetTotalScore()
    {
        // Shows the current total on the board, then lines the reward object up with it.
        _objScoreBoard.TotalScore.SetValue(m_nTotalScore);

        // This passes the gap between the shown total and the score the reward object has
        // recorded. For example, a total of 500 with 300 recorded passes 200, and equal values
        // pass 0.
        int remain = m_nTotalScore - m_BonusRewardHappyGym.GetPlayerGotScore();
        m_BonusRewardHappyGym.AddPlayerGotScore(remain);
    }
    //--------------------------------
    // 顯示最後得分
    //--------------------------------
    public void ShowFinalScoreAnimation()
    {
        // The lift counter still points at the lift that ended the round: the last index on
        // success, or the failed lift's index on failure.
        _PlayScore(m_GetScoreObject,m_ScoreList[m_WeightliftingCount], m_GetScorePosition, 1f);

        // Pulses the helper-ratio number with its scale tween as the final score appears.
        m_HelpRate.TweenScale();
    }
    // 執行音效
    private void playSound(int soundId){
        int SOUND_BONUS_INDEX = soundId;
        // For example, soundId 3 plays "bonus_3".
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",SOUND_BONUS_INDEX), false);
    }
    // 計分版
    private class ScoreBoard : BonusGameObject
    {    	
        private GameObject _Gobj;

        // numeric
        private GameObject _anchorJumpScore = null;
		private BonusGameNumeric _TotalScore = null;    // 總得分
        private GameObject _anchorTotalScore = null;
        public ScoreBoard(GameObject assign_go, params object[] param)
            : base(assign_go, param)
        {
            // Looks up the score anchors as children of the assigned board object.
            // CreateTotalScore attaches the total-score numeric under AnchorTotalScore.
            _anchorJumpScore = GetChild("AnchorJumpScore");
            _anchorTotalScore = GetChild("AnchorTotalScore");

            Visible = true;
        }
		public BonusGameNumeric TotalScore	{	get { return _TotalScore; }	}
        public GameObject anchorJumpScore   {   get { return _anchorJumpScore;    }   }
        public GameObject anchorTotalScore { get { return _anchorTotalScore; } }
       
        /// <summary>
        /// _TotalScore is null until CreateTotalScore runs, so Init must only be called after it.
        /// </summary>
        public override void Init(params object[] param)
        {
			_TotalScore.SetValue(0);
        }

        /// <summary>
        /// Builds the total-score numeric under the anchor from the given template. Create passes
        /// the same _score template that the pop-ups use.
        /// </summary>
        public void CreateTotalScore(GameObject template)
        {
            _TotalScore = new BonusGameNumeric(_anchorTotalScore, template, 0);
            _TotalScore.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        }
    }
    //--------------------------------
    // 顯示分數
    //--------------------------------
    public class ObjectShowScore
    {
        /// <summary>
        /// This is the template object the numeric is built from, not the numeric that is shown.
        /// </summary>
        public GameObject ScoreObject;
        private BonusGameNumeric m_ScoreNumber = null;
        private GameObject m_ParentObject;
        private Vector3 m_ScorePosition;

        /// <summary>
        /// Builds its own child object under ParentObject, so every instance owns one separate
        /// pop-up.
        /// </summary>
        public ObjectShowScore(GameObject AssignObject, GameObject ParentObject, Vector3 ScorePosition)
        {
            if (m_ScoreNumber == null)
            {
                ScoreObject = AssignObject;
                // 產生模板
                Initial(ParentObject,ScorePosition);
            }
        }

        private void Initial(GameObject ParentObject,Vector3 ScorePosition){
            m_ParentObject = ParentObject;
            m_ScorePosition = ScorePosition;
            _CreateScore();
        }

        private void _CreateScore()
        {
            // The new object is parented first, so the local position and scale below are measured
            // against ParentObject.
            GameObject scoreGoJump = new GameObject("score");
            scoreGoJump.transform.parent = m_ParentObject.transform;
            scoreGoJump.transform.localPosition = m_ScorePosition;
            scoreGoJump.transform.localScale = Vector3.one;
            m_ScoreNumber = new BonusGameNumeric(scoreGoJump, ScoreObject, 0);
            m_ScoreNumber.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
            m_ScoreNumber.SetVisible(false);
        }
        /// <summary>
        /// Each call moves the one pop-up, makes it visible and restarts its jump, replacing
        /// anything it was still showing.
        /// </summary>
        public void SetScore(int Score,Vector3 ScorePosition){
            m_ScorePosition = ScorePosition;
            m_ScoreNumber.Pos = m_ScorePosition;
            m_ScoreNumber.SetVisible(true);
            m_ScoreNumber.SetValue(Score);
            // The value passed is the jump duration, 0.6 s.
            m_ScoreNumber.PlayJump(0.6f);
        }

        public void InitialScore(){
            m_ScoreNumber.SetValue(0);
            m_ScoreNumber.SetVisible(false);
        }
    }
    //--------------------
    // 顯示倍數
    //--------------------
    public class MultipleNumber{
        /// <summary>
        /// Holds the two digit sprites, Number0 and Number1, which ShowText sets together.
        /// </summary>
        public GameObject m_TextObject;     
        private TweenScale m_TextScale;
        private PackedSprite m_Sprite0;
        private PackedSprite m_Sprite1;

        /// <summary>
        /// Finds the digit sprites and hides the number, so a new instance starts hidden.
        /// </summary>
        public MultipleNumber(GameObject AssignObject)
        {
            if (m_TextObject == null)
            {
                m_TextObject = AssignObject;
                _Initial();
            }
        }
        private void _Initial(){
            // The TweenScale component is only played by TweenScale(). The scaling in
            // _ShowMoveRatio uses HOTween on the same transform instead.
            m_TextScale = m_TextObject.GetComponent<TweenScale>();
            GameObject Number0 = m_TextObject.transform.Find("Number0").gameObject;
            GameObject Number1 = m_TextObject.transform.Find("Number1").gameObject;
            m_Sprite0 = Number0.GetComponent<PackedSprite>();
            m_Sprite1 = Number1.GetComponent<PackedSprite>();
            Reset();
        }
        public void ShowText(int MultipleText){
            // Only three ratios are drawn, each as a fixed pair of frames on the two digit
            // sprites. For example, 170 sets Number0 to frame 7 and Number1 to frame 1.
            switch(MultipleText){
                case 130:
                    m_TextObject.SetActive(true);
                    m_Sprite0.SetFrame(0,3);
                    m_Sprite1.SetFrame(0,1);
                    break;
                case 170:
                    m_TextObject.SetActive(true);
                    m_Sprite0.SetFrame(0,7);
                    m_Sprite1.SetFrame(0,1);
                    break;
                case 200:
                    m_TextObject.SetActive(true);
                    m_Sprite0.SetFrame(0,0);
                    m_Sprite1.SetFrame(0,2);                    
                    break;
                // Any other ratio clears both frames and hides the object, so an unsupported value
                // shows nothing at all instead of wrong digits.
                default:    
                    Reset();
                    break;
            }
        }
        public void Reset(){
 			m_Sprite0.SetFrame(0,0);
            m_Sprite1.SetFrame(0,0);   
            m_TextObject.SetActive(false);
        }
        /// <summary>
        /// Restarts the component's tween from its start values, so calling it twice replays it
        /// rather than continuing it.
        /// </summary>
        public void TweenScale(){
            m_TextScale.ResetToBeginning();
            m_TextScale.PlayForward();
        }
    }
    //-------------------------
    // 選擇了哪一個訓練師
    //-------------------------
    public class ChooseTrainer{
        /// <summary>
        /// Parent of both trainer choices and the arrow. Showing or hiding it covers the whole
        /// picker.
        /// </summary>
        private GameObject m_TrainerMain;
        private GameObject m_ManTrainer;
        private GameObject m_FemaleTrainer;
        private GameObject m_GymnasiumArrow;

        private PackedSprite m_ManTrainerSprite;
        private PackedSprite m_FemaleTrainerSprite;
        private PackedSprite m_ArrowSprite;
        private TweenPosition m_ArrowTweenPosition;

        /// <summary>
        /// These values are the IDs that OnClickDown stores and that other objects use as position
        /// and animation indexes.
        /// </summary>
        private enum ETrainerType{
            MAN = 0,
            FEMALE = 1,
        }

        public ChooseTrainer(GameObject AssignObject)
        {
            if (m_TrainerMain == null)
            {
                m_TrainerMain = AssignObject;
                _Initial();
            }
        }
        private void _Initial(){
            m_ManTrainer = m_TrainerMain.transform.Find("Man").gameObject;
            m_FemaleTrainer = m_TrainerMain.transform.Find("Female").gameObject;
            m_GymnasiumArrow = m_TrainerMain.transform.Find("GymnasiumArrow").gameObject;

            m_ManTrainerSprite =  m_ManTrainer.GetComponent<PackedSprite>();
            m_FemaleTrainerSprite = m_FemaleTrainer.GetComponent<PackedSprite>();
            m_ArrowSprite = m_GymnasiumArrow.GetComponent<PackedSprite>();
            m_ArrowTweenPosition = m_GymnasiumArrow.GetComponent<TweenPosition>();
            m_ArrowTweenPosition.enabled = false;
            Reset();
        }
        /// <summary>
        /// Shows the picker and starts the arrow moving from the start of its tween, with both
        /// trainers still.
        /// </summary>
        public void Ready(){
            m_TrainerMain.SetActive(true);
            m_ArrowTweenPosition.enabled = true;
            m_ArrowTweenPosition.ResetToBeginning();
            m_ManTrainerSprite.StopAnim();
            m_FemaleTrainerSprite.StopAnim();
        }
        /// <summary>
        /// Only the male object's name is checked. Every other name falls into the female branch.
        /// </summary>
        public int ClickTrainerDown(string TrainerObjectName){
            if( TrainerObjectName == m_ManTrainer.transform.name){
                m_ManTrainerSprite.PlayAnim(1);
                m_FemaleTrainerSprite.PlayAnim(0);
                m_ArrowTweenPosition.enabled = false;
                // Stops the arrow and snaps it to the tween's from point for the male choice, or
                // to its to point for the female choice.
                m_GymnasiumArrow.transform.localPosition = m_ArrowTweenPosition.from;
                return (int)ETrainerType.MAN;
            }else{
                m_ManTrainerSprite.PlayAnim(0);
                m_FemaleTrainerSprite.PlayAnim(1);
                m_ArrowTweenPosition.enabled = false;
                m_GymnasiumArrow.transform.localPosition = m_ArrowTweenPosition.to;
                return (int)ETrainerType.FEMALE;
            }
        }

        /// <summary>
        /// Hides the picker and stops the arrow at its tween start, so the next Ready shows the
        /// same opening pose.
        /// </summary>
        public void Reset(){
            m_TrainerMain.SetActive(false);
            m_ArrowTweenPosition.enabled = false;
            m_ArrowTweenPosition.ResetToBeginning();
            m_ManTrainerSprite.StopAnim();
            m_FemaleTrainerSprite.StopAnim();
        }
    }
    //-------------------------
    // 私人教練
    //-------------------------
    public class TrainerHelp{
        /// <summary>
        /// Shows the chosen trainer next to the lifter. Its animation index is the trainer ID.
        /// </summary>
        private GameObject m_TrainerObject;        
        private PackedSprite m_TrainerSprite;

        public TrainerHelp(GameObject AssignObject)
        {
            if (m_TrainerObject == null)
            {
                m_TrainerObject = AssignObject;
                _Initial();
            }
        }
        private void _Initial(){
             m_TrainerSprite = m_TrainerObject.GetComponent<PackedSprite>();
             Reset();
        }
        /// <summary>
        /// Plays the animation for this ID and shows the sprite. Reset plays animation 0 and hides
        /// it.
        /// </summary>
        public void TrainerChoice(int TrainerID){
            m_TrainerSprite.PlayAnim(TrainerID);
            m_TrainerSprite.Hide(false);
        }
        public void Reset(){
            m_TrainerSprite.PlayAnim(0);
            m_TrainerSprite.Hide(true);
        }
    }
    //-------------------------
    // 舉重物的力量
    //-------------------------
    public class FoeceBar{
        /// <summary>
        /// Wraps the force bar: an Animator state named "ForceBar" on the Arrow child, plus a
        /// finger sprite and a hint word.
        /// </summary>
        private GameObject m_FoeceBarObject;
        private GameObject m_ArrowObject;
        private GameObject m_FingerObject;
        private GameObject m_HintWordObject;

        private Animator m_FoeceBarAnimator;
        private PackedSprite FingerSprite;
        private PackedSprite HintWord;
        private TweenPosition FingerTweenPosition;
        /// <summary>
        /// This is the handler delegate as it was when the bar was built. ForceBarChoice raises it
        /// with a delay in seconds.
        /// </summary>
        private GymForceBarEvent _StopForceBarEvent;
        /// <summary>
        /// The normalized time the bar freezes at. ForceBarChoice computes it, possibly shifted,
        /// and ForceBarAnimationStop reads it.
        /// </summary>
        private float AnimatorNormalizeTime;

        public FoeceBar(GameObject AssignObject,GymForceBarEvent StopForceBarEvent)
        {
            if (m_FoeceBarObject == null){
                m_FoeceBarObject = AssignObject;
                _Initial();
                _StopForceBarEvent = StopForceBarEvent;
            }   
        }
        private void _Initial(){
            m_ArrowObject = m_FoeceBarObject.transform.Find("Arrow").gameObject;
            m_FingerObject = m_FoeceBarObject.transform.Find("ForceBarfinger").gameObject;
            m_HintWordObject = m_FoeceBarObject.transform.Find("HintWord").gameObject;
            m_FoeceBarAnimator = m_ArrowObject.GetComponent<Animator>();
            FingerSprite = m_FingerObject.GetComponent<PackedSprite>();
            HintWord = m_HintWordObject.GetComponent<PackedSprite>();
            FingerTweenPosition = m_FingerObject.GetComponent<TweenPosition>();
            Reset();
        }
        private void _ForceBarReady(){
            m_FoeceBarObject.SetActive(true);
            m_FoeceBarAnimator.Play("ForceBar",0,0f);
            m_FoeceBarAnimator.speed = 0f;
            FingerSprite.StopAnim();
            m_FingerObject.SetActive(false);
            m_HintWordObject.SetActive(false);
            FingerTweenPosition.ResetToBeginning();
        }
        /// <summary>
        /// Runs the bar from its start at normal speed and shows the finger and hint, which invite
        /// the press.
        /// </summary>
        public void ForceBarStart(){
            m_FoeceBarObject.SetActive(true);
            m_FoeceBarAnimator.Play("ForceBar",0,0f);
            // Speed 1 is assumed by ForceBarChoice, which divides by speed to turn normalized time
            // into seconds.
            m_FoeceBarAnimator.speed = 1f;
            FingerSprite.PlayAnim(0);
            m_FingerObject.SetActive(true);
            m_HintWordObject.SetActive(true);
            FingerTweenPosition.ResetToBeginning();            
        }
        /// <summary>
        /// Moves the stop point so it agrees with the predetermined result. A hit zone is any time
        /// within 0.05 of a half-loop boundary.
        /// </summary>
        public void ForceBarChoice(bool Success){
            // Keeping only the fraction gives the position inside the current loop. For example, a
            // normalized time of 2.8 becomes 0.8.
            AnimatorNormalizeTime = (m_FoeceBarAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime) %1.0f;
            // The position within the current half loop. Both 0.3 and 0.8 give 0.3, so the two
            // halves of the bar are treated alike.
            float AnimatorCounterNormalizeTimeOneCount = AnimatorNormalizeTime % 0.5f;
            if(Success == true){
                // The bar is already in a hit zone, so it freezes where it is.
                if(AnimatorCounterNormalizeTimeOneCount < 0.05 ||
                   AnimatorCounterNormalizeTimeOneCount > 0.45){
                    ForceBarAnimationStop();
                }else{
                    // The new half-loop position is 0.46 to 0.51. Values above 0.5 wrap into the
                    // next half's start, so the result always lands within 0.05 of a boundary. For
                    // example, 0.3 with a target of 0.48 gives a delta of 0.18 and a stored time
                    // of 0.48.
                    float NewNormalizeTime = Random.Range(0.46f, 0.51f);
                    float DeltaNormalizeTime = NewNormalizeTime - AnimatorCounterNormalizeTimeOneCount;
                    AnimatorNormalizeTime += DeltaNormalizeTime;
                    // The delay is the delta in seconds, that is, the clip length divided by
                    // speed. The handler connected in Create ignores it and freezes the bar at
                    // once.
                    _StopForceBarEvent(DeltaNormalizeTime * (m_FoeceBarAnimator.GetCurrentAnimatorStateInfo(0).length / m_FoeceBarAnimator.speed));
                }
            }else{
                // On a failure the outcome is reversed: a press inside a hit zone is pushed out of
                // it, and a press outside is left where it is.
                if(AnimatorCounterNormalizeTimeOneCount < 0.05 ||
                   AnimatorCounterNormalizeTimeOneCount > 0.45){
                    // Adding 0.1 to 0.4 always leaves the hit zone. For example, 0.47 + 0.1 =
                    // 0.57, which is 0.07 into the next half, and 0.02 + 0.4 = 0.42.
                    float miss = Random.Range(0.1f, 0.4f);
                    AnimatorNormalizeTime += miss;
                    _StopForceBarEvent(miss * (m_FoeceBarAnimator.GetCurrentAnimatorStateInfo(0).length / m_FoeceBarAnimator.speed));
                }else{
                    ForceBarAnimationStop();
                }
            }
        }
        // 將動畫停止定格在停止點
        public void ForceBarAnimationStop(){
            // Jumps to the stored time and sets speed to 0, so the bar holds at the decided point.
            m_FoeceBarAnimator.Play("ForceBar",0,AnimatorNormalizeTime);
            m_FoeceBarAnimator.speed = 0f;
            m_FingerObject.SetActive(false);
            m_HintWordObject.SetActive(false);            
        }
        public void Reset(){
            m_FoeceBarObject.SetActive(false);        
            m_FoeceBarAnimator.Play("ForceBar",0,0f);
            m_FoeceBarAnimator.speed = 0f;
            FingerSprite.StopAnim();
            m_FingerObject.SetActive(false);
            m_HintWordObject.SetActive(false);
            FingerTweenPosition.ResetToBeginning();
        }
    }
    //-------------------------
    // 玩家
    //-------------------------
    public class GymPlayer{
        /// <summary>
        /// Shows the lifter sprite during the lifts, then the finish object with its own Animator
        /// for the success or failure ending.
        /// </summary>
        private GameObject m_PlayerObject;
        private GameObject m_PlayerFinish;
        private PackedSprite m_PlayerSprite;
        private Animator m_PlayerFinishAnimation;
        /// <summary>
        /// Must equal the number of stars that _Initial adds. Both Reset and the star tween loop
        /// over this count.
        /// </summary>
        private static int STAR_NUMBER = 3;
        private List<PackedSprite> SuccessStarList = new List<PackedSprite>();

        public GymPlayer(GameObject AssignObject,GameObject FinishObject)
        {
            if (m_PlayerObject == null)
            {
                m_PlayerObject = AssignObject;
                m_PlayerFinish = FinishObject;
                _Initial();
            }
        }
        private void _Initial(){
            m_PlayerSprite = m_PlayerObject.GetComponent<PackedSprite>();
            m_PlayerFinishAnimation = m_PlayerFinish.GetComponent<Animator>();
            GameObject RoleSuccess = m_PlayerFinish.transform.Find("RoleSuccess").gameObject;
            GameObject Star = RoleSuccess.transform.Find("Star").gameObject;
            GameObject Star1 = Star.transform.Find("Star1").gameObject;
            GameObject Star2 = Star.transform.Find("Star2").gameObject;
            GameObject Star3 = Star.transform.Find("Star3").gameObject;

            // The list order sets the light-up order. Star2 lights first, then Star1, then Star3.
            SuccessStarList.Add(Star2.GetComponent<PackedSprite>());
            SuccessStarList.Add(Star1.GetComponent<PackedSprite>());
            SuccessStarList.Add(Star3.GetComponent<PackedSprite>());
            Reset();
        }
        public void Ready(){
            m_PlayerSprite.StopAnim();
            m_PlayerSprite.Hide(false);
            m_PlayerFinish.SetActive(false);
        }
        public void ShowRoleAnimation(int AnimationID){
            m_PlayerSprite.PlayAnim(AnimationID);
            m_PlayerSprite.Hide(false);
            m_PlayerFinish.SetActive(false);
        }
        public void PlayerSuccess(){
            m_PlayerSprite.Hide(true);
            // The finish Animator is switched on here and off again in Reset, so it is inactive
            // between rounds.
            m_PlayerFinishAnimation.enabled = true;
            m_PlayerFinish.SetActive(true);
            TweenDisappear();
            m_PlayerFinishAnimation.Play("RoleSuccess",0,0f);
        }
        // 達到成功時，角色閃爍星星的動畫
        private void TweenDisappear(){
            // Each star fades from the alpha 0 set by Reset up to 1 over 0.25 s. They start at 0,
            // 0.25 and 0.5 s, so each begins as the one before it ends.
            for(int i=0;i<STAR_NUMBER;i++){
                HOTween.To(SuccessStarList[i] ,0.25f,
                                new TweenParms().Prop("Color",new Color(1,1,1,1.0f))
                                                    .Ease(EaseType.Linear)
                                                    .Delay(i* 0.25f));
            }
        }
        public void PlayerFailed(){
            m_PlayerSprite.Hide(true);
            m_PlayerFinishAnimation.enabled = true;
            m_PlayerFinish.SetActive(true);
            m_PlayerFinishAnimation.Play("RoleFailed",0,0f);
        }
        /// <summary>
        /// Hides the lifter and the finish object, and sets every star's alpha to 0 so the next
        /// success can fade them in again.
        /// </summary>
        public void Reset(){
            m_PlayerSprite.PlayAnim(0);
            m_PlayerSprite.Hide(true);
            m_PlayerFinishAnimation.enabled = false;
            m_PlayerFinish.SetActive(false);
            for(int i=0;i<STAR_NUMBER;i++){
                SuccessStarList[i].Color = new Color(1,1,1,0f);
            }
        }
    }
    //-------------------------
    // 成功秀版
    //-------------------------
    public class SuccessShow {
        /// <summary>
        /// Shows the closing animation for the chosen trainer.
        /// </summary>
        private GameObject m_SuccessShowObject;
        private PackedSprite m_SuccessShowSprite;

        public SuccessShow(GameObject AssignObject)
        {
            if (m_SuccessShowObject == null)
            {
                m_SuccessShowObject = AssignObject;
                _Initial();
            }
        }
        private void _Initial(){
            m_SuccessShowSprite = m_SuccessShowObject.GetComponent<PackedSprite>();
            Reset();
        }
        /// <summary>
        /// The trainer ID is used directly as the animation index, so IDs 0 and 1 pick different
        /// shows.
        /// </summary>
        public void PlaySuccessShow(int TrainerType){
            m_SuccessShowSprite.PlayAnim(TrainerType);
            m_SuccessShowSprite.Hide(false);
        }
        public void Reset(){
            m_SuccessShowSprite.PlayAnim(0);
            m_SuccessShowSprite.Hide(true);
        }
    }
}

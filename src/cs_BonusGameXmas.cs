/*
 * Runs a Christmas sock-picking bonus game: ten socks roll in from their start spots in four
 * staggered groups, then each tap on a sock reveals either a score or a miss. The reward object
 * decides hit or miss and the score from OpenCount, the number of socks opened so far, so results
 * follow the order of opening rather than which sock was picked. Each miss removes one of three
 * lives. When lives reach zero, GameAnimationPerformances runs again, shows every unopened sock's
 * score, then calls End, which reports the total to the server. Create runs once before Init, Play
 * starts the intro, and Close calls Reset so the board can be reused.
 */
using UnityEngine;
using System.Collections;

public class cs_BonusGameXmas : cs_BonusGameBase
{
    private cs_BonusRewardXmas _bonusRewardXmas;

    /// <summary>
    /// Target local positions for the roll-in, indexed by sock number; SOCK_NUM must match the
    /// length of these arrays and of SockGroup.
    /// </summary>
    private int SOCK_NUM = 10;
    private SOCK[] Sock;

    private float[] SockPosX = new float[] {
                                      -198.9711f, 219.7438f, 443.3584f, -39.79144f, -301.2854f,
                                      -428.6452f, 103.827f, -172.5708f, 305.7058f, 506.147f };
    private float[] SockPosY = new float[] {
                                      315.9616f, 235.3075f, 216.3013f, 160.0029f, 147.809f,
                                      -32.39157f, -14.77801f, -112.3302f, -40.52094f, -76.61409f };
    /// <summary>
    /// SockGroup[j] is the roll-in group of sock j. Group i starts GroupWaitTime[i]*2/3 seconds
    /// after the previous group starts and rolls for GroupRollTime[i]*2/3 seconds. For example,
    /// socks 2, 6 and 9 form group 0, which starts at once and rolls for about 1.33s.
    /// </summary>
    private float[] GroupWaitTime = new float[] { 0f, 0.2f, 0.4f, 0.4f };
    private float[] GroupRollTime = new float[] { 2f, 1.8f, 1.4f, 1f };
    private int[] SockGroup = new int[] { 3, 2, 0, 2, 1, 3, 0, 1, 3, 0 };

    private LIFE Life;

    /// <summary>
    /// isOpen marks socks already revealed so they ignore later taps. AnimeLock blocks taps until
    /// the roll-in has finished.
    /// </summary>
    private bool[] isOpen;
    private bool AnimeLock;

    /// <summary>
    /// Counts revealed socks, hits and misses alike, and serves as the index into the reward
    /// sequence.
    /// </summary>
    private int OpenCount;

    private GameObject BoardScore;

    public cs_BonusGameXmas()
    {
    }

    // Use this for initialization
    private void Start()
    {
        // If nothing has initialised the game before Start, it initialises itself with fixed
        // default parameters.
        if (!_isCreate)
        {
            int[] arrPar = new int[] {
                100, 
                1,
                0,
                0,
            };
            Init(1, 4, arrPar, 20);
        }
    }

    //默认的Create不帶參數(但建構式帶參數) 給關卡編輯器用 來生成內部變數 _isCreate = true, _isStart = false
    public override void Create()
    {
        _isStart = false;
        // HOTween drives every roll, tilt and life-icon tween below, so it is initialised before
        // any socks are built.
        Holoville.HOTween.HOTween.Init(true, true, true);

        Sock = new SOCK[SOCK_NUM];
        for (int i = 0; i < Sock.Length; i++)
        {
            Sock[i] = new SOCK();
            Sock[i].Init(this._middle, i);
        }

        Life = new LIFE();
        Life.Init(_middle.transform.Find("LifeBoard").gameObject);

        isOpen = new bool[SOCK_NUM];
        for (int i = 0; i < isOpen.Length; i++)
        {
            isOpen[i] = false;
        }

        // Taps stay ignored until GameAnimationPerformances clears this lock after the roll-in.
        AnimeLock = true;

        OpenCount = 0;

        // 最後得分顯示器
        BoardScore = (GameObject)Instantiate(_score, _score.transform.position, _score.transform.rotation);
        ShowScore(BoardScore, 0);
        BoardScore.transform.parent = this._foreground.transform;
        BoardScore.transform.position = _score.transform.position;
        HideScore(_score, 10);

        _isCreate = true;
    }

    //初始化 init的參數需要User And Server一起決定 Server送來Init的部分依照這個設定參數
    //傳進來的參數 -> gameLevel -> 賠率倍數, gamePlay -> 遊戲類型, rewardParams -> 參加獎勵(盤面相關, 初始化什麼...等等), maxContainerNum -> 最大點擊次數
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate)
        {
            Create();
        }

        if (GameConfig.DEBUG)
        {
            Debug.Log("Play : " + gamePlay);
        }

        // A fresh reward object is built on each Init, and the player's total lives there.
        _bonusRewardXmas = new cs_BonusRewardXmas(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    public override void Play()
    {
        _isStart = true;
        // With full lives the coroutine takes its roll-in path rather than its game-over path.
        StartCoroutine("GameAnimationPerformances");
    }

    /// <summary>
    /// For each unopened sock, shows the next score in the reward sequence by continuing from
    /// OpenCount, tinted red (per the colour note below). These scores are not added to the
    /// player's total.
    /// </summary>
    private void ShowAllScore()
    {
        for (int i = 0; i < isOpen.Length; i++)
        {
            if (isOpen[i])
            {
                continue;
            }
            int tempScore = _bonusRewardXmas.GetScore(OpenCount);
            GameObject tempScoreGo = (GameObject)Instantiate(_score, _score.transform.position, _score.transform.rotation);
            ShowScore(tempScoreGo, tempScore, "PopIn");
            tempScoreGo.transform.parent = this._foreground.transform;
            // Subtracting this vector moves the label 23.19 right and 135.25 down from the sock,
            // and 1 lower in z.
            tempScoreGo.transform.position = Sock[i].GetSockPos() - new Vector3(-23.18549f, 135.24869f, 1);
            SetScoreColor(tempScoreGo, 2);		//1.灰色  2.紅色
            OpenCount++;
        }
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if (!_isStart)
        {
            return;
        }

        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                if (AnimeLock)
                {
                    return;
                }
                if (Life.isDie())
                {
                    return;
                }

                // The sock index is the single character after "SockBtn" in the touched object's
                // name, so "SockBtn7" gives 7. Only indices 0 to 9 fit this scheme, and a
                // non-digit character makes int.Parse throw.
                int sockIndex = int.Parse(Param._gameObject.name.Substring("SockBtn".Length, 1));
                if (isOpen[sockIndex])
                {
                    return;
                }
                // The sock is marked open before scoring, so a second tap on the same sock returns
                // early.
                isOpen[sockIndex] = true;

                // Whether this tap scores depends on how many socks were opened before it, not on
                // the sock chosen.
                if (_bonusRewardXmas.GetScoreFlag(OpenCount))
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
                    int tempScore = _bonusRewardXmas.GetScore(OpenCount);
                    Sock[sockIndex].PlayAnime(0);
                    GameObject tempScoreGo = (GameObject)Instantiate(_score, _score.transform.position, _score.transform.rotation);
                    ShowScore(tempScoreGo, tempScore, "PopIn");
                    tempScoreGo.transform.parent = this._foreground.transform;
                    tempScoreGo.transform.position = Sock[sockIndex].GetSockPos() - new Vector3(-23.18549f, 135.24869f, 1);

                    // The total grows only on hits, and the board is refreshed from the reward
                    // object's total.
                    _bonusRewardXmas.AddPlayerGotScore(tempScore);
                    ShowScore(BoardScore, _bonusRewardXmas.GetPlayerGotScore());
                    BoardScore.transform.position = _score.transform.position;
                }
                else
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
                    Sock[sockIndex].PlayAnime(1);
                    // SubLife returns the lives left. On the third miss it returns 0, and the
                    // restarted coroutine sees isDie and runs the game-over path; further taps are
                    // already refused by the isDie check above.
                    if (Life.SubLife() == 0)
                    {
                        StartCoroutine("GameAnimationPerformances");
                    }

                }

                OpenCount++;
                break;
            case "Up":
                break;
        }
    }

    /// <summary>
    /// Serves as both the roll-in intro and, once lives are gone, the ending sequence of a pause,
    /// revealing the rest, a pause and End.
    /// </summary>
    private IEnumerator GameAnimationPerformances()
    {
        if (Life.isDie())
        {
            yield return new WaitForSeconds(1);
            ShowAllScore();
            yield return new WaitForSeconds(1);
            End();
            yield break;
        }

        for (int i = 0; i < GroupRollTime.Length; i++)
        {
            // Waits accumulate, so group 3 starts about (0+0.2+0.4+0.4)*2/3 ≈ 0.67s after the
            // first group.
            yield return new WaitForSeconds(GroupWaitTime[i] * 2.0f / 3.0f);
            for (int j = 0; j < SockGroup.Length; j++)
            {
                if (SockGroup[j] == i)
                {
                    // GroupRollTime[SockGroup[j]] is the same value as GroupRollTime[i] here,
                    // because SockGroup[j] equals i.
                    Sock[j].RollToPos(new Vector3(SockPosX[j], SockPosY[j], -1), GroupRollTime[SockGroup[j]] * 2.0f / 3.0f);
                }
            }
        }
        // Group 0 ends near 1.33s and group 3 at about 0.67+0.67s, so waiting for the last group's
        // roll plus the jerk time covers every sock before taps are unlocked.
        yield return new WaitForSeconds(GroupRollTime[GroupRollTime.Length - 1] * 2.0f / 3.0f);
        yield return new WaitForSeconds(SOCK.GetJerkTime());

        AnimeLock = false;
        yield break;
    }

    private void AnimFinished(SpriteBase sp)
    {
        // 動畫播放結束
    }

    public override void UnityAnimCompleted(GameObject GObj)
    {
        // Unity 動畫播放完成
    }

    //執行完所有需要的內部數值計算以及播放結束動畫
    public override void End()
    {
        // Shows the result panel and sends the collect request with the current total, then clears
        // _isStart so further taps are ignored.
        _bonusGame_info.SetEndInfo(_bonusRewardXmas.GetPlayerGotScore(), _bonusRewardXmas.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardXmas.GetPlayerNowTotalReward());

        _isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    //關閉關卡 _isStart調成false 清除上一次在關卡紀錄的內部變數 將關卡回到原狀
    //告訴server我要離開了(斷線重連的情報要寫入server端)
    public override void Close()
    {
        // Reset runs before the reward object is released; the leave message still reads its
        // total.
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardXmas.GetPlayerNowTotalReward());
        _bonusRewardXmas = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    //清除血與棋盤的狀態, 重置內部變數
    public override void Reset()
    {
        _bonusGame_info.SetStartInfo();
        for (int i = 0; i < Sock.Length; i++)
        {
            Sock[i].reInit(i);
        }

        Life.reInit();

        isOpen = new bool[SOCK_NUM];
        for (int i = 0; i < isOpen.Length; i++)
        {
            isOpen[i] = false;
        }

        AnimeLock = true;

        OpenCount = 0;

        // Iterating from the last child backwards keeps the remaining indices valid while the
        // score clones are destroyed. Clones are recognised by Unity's "(Clone)" name suffix,
        // which includes the old BoardScore.
        for (int i = this._foreground.transform.childCount - 1; i >= 0; i--)
        {
            GameObject tempObj = this._foreground.transform.GetChild(i).gameObject;
            if (tempObj.name.EndsWith("(Clone)"))
            {
                Destroy(tempObj);
            }
        }
        // 最後得分顯示器
        BoardScore = (GameObject)Instantiate(_score, _score.transform.position, _score.transform.rotation);
        ShowScore(BoardScore, 0);
        BoardScore.transform.parent = this._foreground.transform;
        BoardScore.transform.position = _score.transform.position;
    }

    public override void SetAutoEndScore()
    {
        _bonusRewardXmas.SetPlayerAutoScore();
    }


    #region 牌子結構
    public class SOCK
    {
        private GameObject SockBtn;
        private GameObject SockPic;
        private PackedSprite SockScript;


        private float OrgPicWidth = 326f;
        private float OrgPicHeight = 315f;

        private float FailPicWidth = 143.0507f;
        private float FailPicHeight = 240.13889f;

        /// <summary>
        /// Start local positions for each sock, restored by reInit. Their x values lie near ±725,
        /// off to the sides of the targets in SockPosX.
        /// </summary>
        private static float[] SOCK_POS_X = new float[] { 
                                      -722.4986f, -725.3303f, -723.0621f, 
                                      726.216f, 728.3479f, -746.986f, 
                                      705.69f, 725.2496f, 726.0151f, -747.3198f };
        private static float[] SOCK_POS_Y = new float[] { 
                                      485.0765f, 486.4983f, 484.9013f,
                                      279.3807f, 277.1349f, 52.16771f, 
                                      82.21646f, 59.2754f, 58.96057f, 52.71185f };

        private static float jerkTime = 0.3f;

        public SOCK()
        {
        }

        public void Init(GameObject Go, int tempIndex)
        {
            SockBtn = Go.transform.Find("SockBtn" + tempIndex).gameObject;
            SockPic = SockBtn.transform.Find("Sock" + tempIndex).gameObject;
            SockScript = SockPic.GetComponent<PackedSprite>();
        }

        /// <summary>
        /// Adds random jitter of up to ±0.05s to the duration so socks in a group do not land at
        /// the same instant. Jerk runs when the sock lands.
        /// </summary>
        public void RollToPos(Vector3 Pos, float time)
        {
            Holoville.HOTween.HOTween.To(
                SockBtn.transform, time + Random.value * 0.1f - 0.05f,
                new Holoville.HOTween.TweenParms()
                    .Prop("localPosition", Pos)
                    .Ease(Holoville.HOTween.EaseType.EaseOutQuad)
                    .OnComplete(Jerk));
        }

        /// <summary>
        /// Tilts the sock 3 degrees in a randomly chosen direction. Two yoyo loops send it back to
        /// its starting angle.
        /// </summary>
        private void Jerk()
        {
            if (Random.value < 0.5)
            {
                Holoville.HOTween.HOTween.To(
                    SockBtn.transform, jerkTime,
                    new Holoville.HOTween.TweenParms()
                        .Prop("localEulerAngles", new Vector3(0, 0, -3.0f))
                        .Ease(Holoville.HOTween.EaseType.Linear)
                        .Loops(2, Holoville.HOTween.LoopType.Yoyo));
            }
            else
            {
                Holoville.HOTween.HOTween.To(
                    SockBtn.transform, jerkTime,
                    new Holoville.HOTween.TweenParms()
                        .Prop("localEulerAngles", new Vector3(0, 0, 3.0f))
                        .Ease(Holoville.HOTween.EaseType.Linear)
                        .Loops(2, Holoville.HOTween.LoopType.Yoyo));
            }
        }

        /// <summary>
        /// Animation 1 is the miss: the sprite shrinks to the fail size and is nudged in world
        /// space so the smaller picture stays in place. reInit undoes the size, position and angle
        /// changes.
        /// </summary>
        public void PlayAnime(int nAnime)
        {
            if (nAnime == 1)
            {
                SockScript.width = FailPicWidth;
                SockScript.height = FailPicHeight;

                SockBtn.transform.position += new Vector3(12.845f, -36.9063f, 0);
            }

            SockScript.PlayAnim(nAnime);
        }

        public static float GetJerkTime()
        {
            return jerkTime;
        }

        public Vector3 GetSockPos()
        {
            return SockBtn.transform.position;
        }

        /// <summary>
        /// Restores start position, rotation, scale and full picture size, then resets the sprite
        /// to animation 0 and stops it, ready for the next roll-in.
        /// </summary>
        public void reInit(int index)
        {
            SockBtn.transform.localPosition = new Vector3(SOCK_POS_X[index], SOCK_POS_Y[index], -1);
            SockBtn.transform.localEulerAngles = Vector3.zero;
            SockBtn.transform.localScale = Vector3.one;

            SockScript.width = OrgPicWidth;
            SockScript.height = OrgPicHeight;

            SockScript.PlayAnim(0, 0);
            SockScript.StopAnim();
        }
    }

    #endregion

    #region 血結構
    public class LIFE
    {
        private GameObject LifeBoard;

        private GameObject[] LifeIcon;
        private PackedSprite[] LifeScript;

        private int LIFE_NUM = 3;
        private int nowLife;

        private float subLifeTime = 1f;


        /// <summary>
        /// Looks up icons Life0 to Life2 under the given board; LIFE_NUM must match the number of
        /// those children.
        /// </summary>
        public void Init(GameObject Go)
        {
            LifeBoard = Go;
            LifeIcon = new GameObject[LIFE_NUM];
            LifeScript = new PackedSprite[LIFE_NUM];

            for (int i = 0; i < LifeIcon.Length; i++)
            {
                LifeIcon[i] = LifeBoard.transform.Find("Life" + i).gameObject;
                LifeScript[i] = LifeIcon[i].GetComponent<PackedSprite>();
            }

            nowLife = LIFE_NUM;
        }

        //回傳 = -1 : 數量不足 回傳 = 0~2 : 尚有機會
        public int SubLife()
        {
            nowLife--;
            if (nowLife < 0)
            {
                return -1;
            }

            Holoville.HOTween.HOTween.To(LifeScript[nowLife], subLifeTime,
                new Holoville.HOTween.TweenParms().Prop("Color", new Color(1, 1, 1, 1)));

            return nowLife;
        }

        public int GetNowLife()
        {
            return nowLife;
        }

        /// <summary>
        /// The player is out once nowLife reaches zero, which happens after the third miss.
        /// </summary>
        public bool isDie()
        {
            if (nowLife <= 0)
            {
                return true;
            }
            return false;
        }

        public void reInit()
        {
            for (int i = 0; i < LifeIcon.Length; i++)
            {
                LifeScript[i].Color = new Color(0, 0, 0, 1);
            }
            nowLife = LIFE_NUM;
        }
    }
    #endregion
}

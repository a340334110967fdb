/*
 * Builds five circus scores rising from param1 toward param2 and orders them by the story ID.
 * During base construction, InitScoreToContainer adds the five values. SetGameStory then moves the
 * story's entry to the front and partly shuffles the rest.
 */
using UnityEngine;

/// <summary>
/// 創作時間:2014/12/05
/// 功用:馬戲表演小遊戲獎勵內容產生
/// </summary>
public class cs_BonusRewardCircus : cs_BonusRewardBase
{
    /*
     * CasinoBonusRewardBase
     * 功用:初始化遊戲獎勵值內容
     */
    /// <summary>
    /// 功用:初始化遊戲獎勵值內容
    /// </summary>
    /// <param name="gameLevel">小遊戲關卡等級</param>
    /// <param name="rewardParams">參數</param>
    /// <param name="maxContainerNum">容器容量</param>
    public cs_BonusRewardCircus(
        int gameLevel,
        int gamePlay,
        int[] rewardParams,
        int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
    }

    /// <summary>
    /// 功用:start
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 功用:逐幀更新
    /// </summary>
    void Update()
    {
    }

    #region
    protected override void InitScoreToContainer()
    {
        Init();
        int remainScore = GetParam1();
        int maxScore = GetParam2();
        _scoreContainer.Add(remainScore);
        // Each step adds a larger share of the gap between the two parameters: param1 100 and
        // param2 500 give 100, 140, 200, 300, 420.
        _scoreContainer.Add(Mathf.FloorToInt(remainScore + (maxScore - remainScore) / 10f));
        _scoreContainer.Add(Mathf.FloorToInt(remainScore + (maxScore - remainScore) / 4f));
        _scoreContainer.Add(Mathf.FloorToInt(remainScore + (maxScore - remainScore) / 2f));
        _scoreContainer.Add(Mathf.FloorToInt(remainScore + (maxScore - remainScore) / 1.25f));
        SetGameStory();
    }

    /// <summary>
    /// SetGameStory
    /// 功用:設置遊戲劇情內容
    /// (1)預防random分數時遇到相同的分數後台會出現錯誤訊息
    /// (2)把<=1的分數設置為前兩項
    /// (3)前兩項的數值相同時就會出現後台的錯誤訊息
    /// (4)把後台分數挑選出來再把分數打散
    /// </summary>
    public void SetGameStory()
    {
        GetGameStoryID();
        int tmpValue = 0;

        // Story IDs 1 to 5 pick which of the five values goes first; story 1 keeps the lowest
        // value in front. With story 3 and the values above, 200 and 100 trade places.
        if (GetGameStoryID() - 1 != 0)
        {
            tmpValue = _scoreContainer[0];
            _scoreContainer[0] = _scoreContainer[GetGameStoryID() - 1];
            _scoreContainer[GetGameStoryID() - 1] = tmpValue;
        }

        // Slot 1 swaps with a random slot from 2 to 4, and slot 2 then swaps with slot 3 or 4,
        // since Random.Range with ints excludes its maximum; slot 0 is left alone.
        tmpValue = _scoreContainer[1];
        int nRandom = Random.Range(2, 5);
        _scoreContainer[1] = _scoreContainer[nRandom];
        _scoreContainer[nRandom] = tmpValue;

        tmpValue = _scoreContainer[2];
        nRandom = Random.Range(3, 5);
        _scoreContainer[2] = _scoreContainer[nRandom];
        _scoreContainer[nRandom] = tmpValue;
    }

    private void Init()
    {
    }
    #endregion
}

/*
 * Builds an eight-slot meal score list at construction time. The constructor records the story and
 * total score, then getStory picks one of four base lists and getRandomList fills it in place. The
 * first five slots carry story + 1 scores that add up to the total. For stories 1 to 3, some of
 * the last three slots get extra scores. GetNumScore reads the result by slot.
 */
using UnityEngine;

public class cs_BonusRewardThanksGiving : cs_BonusRewardBase {

    public int m_gamePlay;          //劇本
    public int myAllScore;
    /// <summary>
    /// In each base list, a 1 in slots 5 to 7 marks a slot that later gets a score. Slots 0 to 4
    /// are either overwritten or left at 0. The filled array becomes ArrayOfscore.
    /// </summary>
    private int[] baseList1 = new int[8] { 1,1,0,0,0,1,1,1};//本局每次所得與基礎掉落清單
    private int[] baseList2 = new int[8] { 1,1,1,0,0,0,1,1};//本局每次所得與基礎掉落清單
    private int[] baseList3 = new int[8] { 1,1,1,1,0,0,0,1};//本局每次所得與基礎掉落清單
    private int[] baseList4 = new int[8] { 1,1,1,1,1,0,0,0};//本局每次所得與基礎掉落清單
    public int[] ArrayOfscore = new int[8];//亂序後清單


    public cs_BonusRewardThanksGiving(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum) 
    {
        m_gamePlay = gamePlay;
        myAllScore = GetTotalScore();
        getStory();
    }

    
    //取得餐點分數陣列(雞肉、肉湯、馬鈴薯泥、雞心配菜)
    public int GetNumScore(int num)
    {        
        // num must be 0 to 7, since there is no bounds check. Stories outside 1 to 4 leave
        // ArrayOfscore as all zeros.
        return ArrayOfscore[num];//回傳陣列
    }

    //決定劇情
    private void getStory()
    {
        switch (m_gamePlay)
        {
            case 1:
                ArrayOfscore = getRandomList(baseList1, m_gamePlay,30);
                break;
            case 2:
                ArrayOfscore = getRandomList(baseList2, m_gamePlay, 30);
                break;
            case 3:
                ArrayOfscore = getRandomList(baseList3, m_gamePlay, 30);
                break;
            case 4:
                ArrayOfscore = getRandomList(baseList4, m_gamePlay, 30);
                break;
            default:
                break;
        }
    }
    //劇本亂數後取得新的獎池
    private int[] getRandomList(int[] scoreArray, int story, int rangeOfScore){
        int i, Index, temp, averageWin;
        int randomRangePosive=rangeOfScore, randomRangeNegative=-rangeOfScore;
        // The integer division happens before CeilToInt, so averageWin is the truncated share of
        // story + 1 parts; a total of 1000 with story 1 gives 500.
        averageWin = Mathf.CeilToInt(myAllScore / (story + 1));

        for (i = 0; i < story; i++)
        {
            // Each draw narrows the range for the next one. A positive percentage lowers the upper
            // bound by that amount, and a zero or negative one raises the lower bound. myAllScore
            // is consumed here, so a second call would start from the remainder.
            int randomScorePlease = Random.Range(randomRangeNegative,randomRangePosive);
            int randomScore = Mathf.CeilToInt(averageWin * randomScorePlease * 0.01f);

            scoreArray[i] = averageWin + randomScore;
            myAllScore -= scoreArray[i];

            if (randomScorePlease > 0) { randomRangePosive -= randomScorePlease; }
            else if (randomScorePlease <= 0) { randomRangeNegative -= randomScorePlease; }
        }
        // The last scored slot takes whatever is left, so slots 0 to story sum to the total: 1000
        // with a +10 draw gives 550 and 450.
        scoreArray[i] = myAllScore;


        //打亂先前的分數
        for (i = 0; i < 5; i++){
            Index = UnityEngine.Random.Range(i, 5);
            if (i == Index) { continue; }
            temp = scoreArray[i];
            scoreArray[i] = scoreArray[Index];
            scoreArray[Index] = temp;
        }

        //當沒有拿到分數的時候運算該格分數
        for (i = 5; i < 8; i++) {
            // The shuffle above never touches slots 5 to 7, so their 1 markers from the base list
            // are still intact. Each marked slot becomes averageWin plus a -30% to +29% offset,
            // independent of the total.
            if (scoreArray[i] == 1) {
                int randomScorePlease = Random.Range(-rangeOfScore, rangeOfScore);
                int randomScore = Mathf.CeilToInt(averageWin * randomScorePlease * 0.01f);
                scoreArray[i] = averageWin + randomScore;
            }
        }

        //再次打亂後三個格子
        for (i = 5; i < 8; i++)
        {
            Index = UnityEngine.Random.Range(i, 8);
            if (i == Index) { continue; }
            temp = scoreArray[i];
            scoreArray[i] = scoreArray[Index];
            scoreArray[Index] = temp;
        }

        return scoreArray;
    }

    public void sendScore() {
        this.AddPlayerGotScore(GetTotalScore());
    }
    

}

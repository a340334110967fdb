/*
 * Precomputes the prehistoric bonus game's stage scores as a queue while the object is built. The
 * total is split into a fail score and story win amounts. GetNumScore dequeues them in order, and
 * the last two are the remainder and then 0.
 */
using UnityEngine;
using System.Collections;

public class cs_BonusRewardPrehistoric : cs_BonusRewardBase {

    public int m_gamePlay;                  //關卡 數
    public int myAllScore;                  //我的點數
    private int FailScose;                  //失敗分數
    public Queue ScoreList = new Queue();   //分數列表

	public cs_BonusRewardPrehistoric(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	:base(gameLevel, gamePlay, rewardParams, maxContainerNum){

        m_gamePlay = gamePlay;
        myAllScore = GetTotalScore();

        getStory();
	}
    //get Queue Score
    public int GetNumScore()
    {
        int score = System.Convert.ToInt32(ScoreList.Dequeue());
        return score;
    }
    public int GetFailScore()
    {
        return FailScose;
    }
    //init Range Score
    void getStory()
    {
        //生成random分数到list中
        getRandomList(m_gamePlay, 30);
    }

    //分數分布在max >= random >= min
    //story : 關卡數
    //rangeOfScore : 上限分數
    void getRandomList(int story, int rangeOfScore)
    {
        int count;
        int maxR;
        int minR;

        int singleScore;
        int tmpScore;
        int randScore;

        //單份可得最大的分數
        singleScore = Mathf.CeilToInt(myAllScore / (story * 2 + 1) * 2);

        //算出失敗一次的分數
        FailScose = myAllScore - singleScore * story;
        myAllScore -= FailScose;

        maxR = rangeOfScore;
        minR = -rangeOfScore;

        if (story > 1)
        {
            for (count = 0; count < story - 1; count++)
            {
                //取的random沒有win的分數
                randScore = UnityEngine.Random.Range(minR, maxR);

                //沒gameover的分數
                //= 最大的分數 * random的浮動值 * 0.01
                tmpScore = Mathf.CeilToInt(singleScore * randScore * 0.01f);

                //取得win的分數
                int allScore = singleScore + tmpScore;
                //將值加入list中
                ScoreList.Enqueue(allScore);

                //剩下的分數
                myAllScore -= allScore;

                //決定下次的最大最小值
                if (randScore > 0)
                    maxR -= randScore;
                else if (randScore <= 0)
                    minR -= randScore;
            }
        }
        //最後一次的值一定是剩下的全部
        ScoreList.Enqueue(myAllScore);
        //最後能加的分數一定是0
        ScoreList.Enqueue(0);
    }

    public void sendScore()
    {
        // Credits the full total, not the sum of the values taken from the queue.
        AddPlayerGotScore(GetTotalScore());
    }
}

/*
 * Splits the base total score at construction into random amounts in a five-entry array, with the
 * story number giving how many slots are filled. GetNumScore reads one slot, and sendScore hands
 * the whole total to the base class in one call.
 */
using UnityEngine;

public class cs_BonusRewardMomotaro : cs_BonusRewardBase {
    public int m_gamePlay;
    public int myAllScore;
    public int[] ArrayOfscore = new int[5];
    int[] baseList = { 1, 0, 0, 0, 0 };
        
    public cs_BonusRewardMomotaro(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        m_gamePlay = gamePlay;
        myAllScore = GetTotalScore();
        getStory();
    }

    public int GetNumScore(int num)
    {
        return ArrayOfscore[num];
    }
    void getStory()
    {
        ArrayOfscore = getRandomList(baseList, m_gamePlay, 30);
    }
    
    int[] getRandomList(int[] scoreArray, int story , int rangeOfScore)
    {
        
        int rnd, t, n, ns;
        int nStart = -1 * rangeOfScore;
        int nEnd = ( rangeOfScore );
        // Story must be 1 to 5 because it counts slots in the five-entry array; ns is the integer
        // quotient, e.g. 900 over story 3 gives 300 per slot before the offset.
        ns = (int)Mathf.CeilToInt( myAllScore / story );

        for (t = 0; t < story - 1; t++)
        {
            int nScorePersent = Random.Range(nStart, nEnd);
            int nScoreAdd = Mathf.CeilToInt(ns * nScorePersent * 0.01f);
            scoreArray[t] = ns + nScoreAdd;
            myAllScore -= scoreArray[t];

            // A positive draw lowers the upper bound and a non-positive one raises the lower
            // bound, so later draws swing less.
            if (nScorePersent > 0)
            {
                nEnd -= nScorePersent;
            } else if (nScorePersent <= 0) {
                nStart -= nScorePersent;
            }
        }
        
        // The last counted slot takes what remains, so the counted slots add up to the total; the
        // swap loop then moves them among all five positions.
        scoreArray[t] = myAllScore;
        
        for (int i = 0; i < 5; i++)
        {
            rnd = Random.Range(i, 5);
            if (i != rnd)
            {
                n = scoreArray[i];
                scoreArray[i] = scoreArray[rnd];
                scoreArray[rnd] = n;
            }
        }
        return scoreArray;
    }
    
    public void sendScore()
    {
        AddPlayerGotScore(GetTotalScore());
    }
}

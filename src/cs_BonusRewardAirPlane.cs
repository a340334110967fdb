/*
 * Chooses one of 11 stops from the game story and scores every stop relative to the chosen one.
 * Story IDs outside 1..6 are first passed to randomStory with that range. A fixed percent curve
 * peaking at stop 6 is then scaled so the chosen stop pays exactly the total. The stop and its
 * per-stop scores are read through the public methods once InitScoreToContainer has run.
 */
using System;
using UnityEngine;

public class cs_BonusRewardAirPlane : cs_BonusRewardBase
{
    private int _nStop = 1;
    private int[] nStopScore = new int[11];
   

    public cs_BonusRewardAirPlane(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
       : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
    }

    void Start()
    {
    }

    
    void Update()
    {
    }

    protected override void InitScoreToContainer()
    {
        SetGameStory();
        Init();
      
    }

    public void SetGameStory()
    {
        switch (GetGameStoryID())
        {
        }
    }
    private void Init()
    {
        float[] percent = new float[11];
        int nMin = 1;
        int nMax = 6;

        if (GetGameStoryID() <= 0 || GetGameStoryID() > 6)
        {
            randomStory(nMin, nMax);
        }

        _nStop = initStopNumber();

        // Curve over stops 1 to 11: highest at stop 6 (1.0) and lowest at the two ends (0.4 and
        // 0.5).
        percent[0] = 0.4f;
        percent[1] = 0.55f;
        percent[2] = 0.6f;
        percent[3] = 0.70f;
        percent[4] = 0.85f;
        percent[5] = 1;
        percent[6] = 0.95f;
        percent[7] = 0.90f;
        percent[8] = 0.80f;
        percent[9] = 0.65f;
        percent[10] = 0.50f;

        // Scales the curve so the chosen stop's entry equals the total: with a total of 1000 and
        // stop 1, temp is 2500, stop 6 gets 2500 and stop 11 gets 1250.
        float temp = GetTotalScore() / percent[getStop() - 1];

        for (int i = 0; i < 11 ; i++ )
        {
            if (i == (getStop() - 1))           // Array[0,...,10] / for loop[1,...,11]
            {
                nStopScore[i] = GetTotalScore();
            }
            else 
            {
                nStopScore[i] = (int)(temp * percent[i]);
            }
        }
    }

    private int initStopNumber()
    {
        int[] arrayMin = new int[11];
        // Stories 1 and 3 give the two end stops and story 2 the peak; stories 4 to 6 pick among
        // stops placed round the peak (2 or 10, 3 or 9, 4/5/7/8), and any other ID yields stop 1.
        switch (GetGameStoryID())
        {
            case 1:
                return 1;

             case 2: 
                return 6;

            case 3: 
                return 11;

            case 4: 
                arrayMin[0] = 2;
                arrayMin[1] = 10;
                return arrayMin[RandomIntBy(0, 1)];

            case 5: 
                arrayMin[0] = 3;
                arrayMin[1] = 9;
                return arrayMin[RandomIntBy(0, 1)];

            case 6: 
                arrayMin[0] = 4;
                arrayMin[1] = 5;
                arrayMin[2] = 7;
                arrayMin[3] = 8;
                return arrayMin[RandomIntBy(0, 3)];
        }
        return 1;
    }

    public int getStop()
    {
        return _nStop;
    }

    public int getStopScore(int nIndex)
    {
        // nIndex is zero-based (stop - 1) and must be 0 to 10.
        return nStopScore[nIndex];
    }

    public bool isPerfect()
    {
        // Stop 6 carries the peak of the percent curve.
        if (_nStop == 6)
            return true;
        else
            return false;
    }

    public bool isWorst()
    {
        // Stops 1 and 11 carry the two lowest percents.
        if (_nStop == 1 || _nStop == 11)
            return true;
        else
            return false;
    }
}

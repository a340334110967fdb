/*
 * Plans a five-slot money-grab bonus plus five further box values. The story ID fixes how many of
 * the five slots are bombs and where they sit. The money slots then split the total score, and the
 * extra boxes are priced from the best slot. DecideBomb runs first, because every later step reads
 * _withMonry and _playerBombNum. Container entries 0 to 4 are the slot scores, and entries 5 to 9
 * are the extra boxes.
 */
using UnityEngine;
using System.Collections.Generic;
public class cs_BonusRewardWest : cs_BonusRewardBase {

    private enum STORY
    {
        PLAY_WEST_NO_BOMB = 1,                 //沒炸彈
        PLAY_WEST_3_BOMBS_FIRST_3 = 2,         //3個炸彈前3個
        PLAY_WEST_3_BOMBS_NOT_FIRST_3 = 3,     //3個炸彈後2個
        PLAY_WEST_2_BOMBS = 4,                 //2個炸彈
        PLAY_WEST_1_BOMB = 5,                  //1個炸彈
    }



    //成功搶到鈔票
    List<bool> _withMonry;
    /// <summary>
    /// Ranges from 0 to 3, so 5 - _playerBombNum is never 0 in the divisions below. In _withMonry,
    /// true marks a money slot and false marks a bomb.
    /// </summary>
    private int _playerBombNum;
    
    public cs_BonusRewardWest(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
      
    }
    void Start()
    {

    }
	
	void Update () 
    {
	
	}

    

    
    /// <summary>
    /// 炸彈不是出現在前三個
    /// </summary>
    void SetBombNotFirst3()
    {
        _withMonry = new List<bool>(5) { false,false,false,false,false};
        int numOfMonry = UnityEngine.Random.Range(1, 3);
       
        for(int i = 0 ; i < 3 ; i ++)
        {
            // numOfMonry is 1 to 2 and gives the count of bombs in slots 0 to 2. Slots 3 and 4
            // then take 3 - numOfMonry bombs, so there are always 3 bombs and at least one sits in
            // slots 3 to 4.
            _withMonry[i] = (i < numOfMonry)? false : true;
        }
        for (int i = 3; i < 5; i++)
        {
            _withMonry[i] = ((i-3) < (3-numOfMonry))? false : true;
        }
        // Swaps stay within slots 0 to 2 and within slots 3 to 4, so each group keeps its bomb
        // count while the positions vary.
        for (int i = 0; i < 3; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 3);
            bool isM = _withMonry[i];
            _withMonry[i] = _withMonry[rnd];
            _withMonry[rnd] = isM;
        }
        for (int i = 3; i <5; i++)
        {
            int rnd = UnityEngine.Random.Range(3, 5);
            bool isM = _withMonry[i];
            _withMonry[i] = _withMonry[rnd];
            _withMonry[rnd] = isM;
        }
    }
    
  
    
    /// <summary>
    /// 根據炸彈數決定每個參數是否有鈔票
    /// </summary>
    /// <param name="bombNum"></param>
    /// 
    void SetBomb(int bombNum)
    {
        _withMonry = new List<bool>(5) { false, false, false, false, false };
        int i = 0;
        for (i = 0; i < 5; i++)
        {
            // The first bombNum slots start as bombs; with no bombs, nothing needs shuffling.
            _withMonry[i] = (i < bombNum)? false : true ;
        }
        if (bombNum == 0)
            return;
        for (i = 0; i < 5; i++)
        {
            // Any slot can swap with any other, so the bombs can end up anywhere.
            int _nSum = UnityEngine.Random.Range(0, 5);
            bool _nBuf = _withMonry[i];
            _withMonry[i] = _withMonry[_nSum];
            _withMonry[_nSum] = _nBuf;
        }
    }

    /// <summary>
    /// 依據遊戲劇本決定炸彈數量
    /// </summary>
    /// 
    void DecideBomb()
    {
        switch (GetGameStoryID())
        {
            case (int)STORY.PLAY_WEST_NO_BOMB:
                _playerBombNum = 0;
                SetBomb(0);
                break;
            case (int)STORY.PLAY_WEST_3_BOMBS_FIRST_3:
                _playerBombNum = 3;
                // Story 2 fixes the bombs in the first three slots, with no randomness.
                _withMonry = new List<bool>(5) { false, false, false, true, true };
                break;
            case (int)STORY.PLAY_WEST_3_BOMBS_NOT_FIRST_3:
                _playerBombNum = 3;
                SetBombNotFirst3();
                break;
            case (int)STORY.PLAY_WEST_2_BOMBS:
                _playerBombNum = 2;
                SetBomb(2);
                break;
            case (int)STORY.PLAY_WEST_1_BOMB:
                _playerBombNum = 1;
                SetBomb(1);
                break;
        }

    }

    /// <summary>
    /// 分配得獎的值
    /// </summary>
    /// 
    protected override void InitScoreToContainer()
    {
        DecideBomb();
        //先取得平均獎分數值
        float ave = (GetTotalScore() / (5 - _playerBombNum)) * 2;

        int i = 0;
        int sum = 0;

        List<int> crtGoldArr = new List<int>(5){0,0,0,0,0};//先建立連續值
        for (i = 0; i < 5; i++)
        {
            if (_withMonry[i])
            {
                // Each money slot gets at least 1; bomb slots stay 0.
                crtGoldArr[i] = (int)(Random.Range(0.2f, 0.8f) * ave);
                if (crtGoldArr[i] < 1)
                {
                    crtGoldArr[i] = 1;
                }
                sum += crtGoldArr[i];
            }
            else
            {
                crtGoldArr[i] = 0;
            }
               
        }

        //再取得連析值分配到5格的數值
        //連續值總和與所在篇區間的差異平均分配至5格的數值
        //差異平均值 = (連續值總和-影片的總分)除以非炸彈的數量
        //平均值之礙分配給基礎值(連續值)
        //最後回傳給5格 = 基礎值(連續值) - 差異平均值

        int totlRest = GetTotalScore();
        // The gap between the drawn sum and the total is split evenly over the money slots with
        // integer division, and whatever that split leaves is tracked in totlRest.
        int diffFromCombo = (sum - GetTotalScore()) / (5 - _playerBombNum);
        int tebg = 0;
        for (i = 0; i < 5; i++)
        {
            _scoreContainer.Add( 0);
            if (_withMonry[i])
            {
                _scoreContainer[i] = RefineScore( crtGoldArr[i] - diffFromCombo,5);
                totlRest -= _scoreContainer[i];
                tebg = i;
            }
        }
        // tebg is the last money slot, and the leftover in totlRest, positive or negative, is
        // added there before going through RefineScore again. At least two slots always carry
        // money, since bombs never exceed 3.
        _scoreContainer[tebg] = RefineScore(_scoreContainer[tebg] +totlRest,5);


     
        SetLeftBoxMoney();


    }

    /// <summary>
    /// 設定未得到的寶箱
    /// </summary>
    void SetLeftBoxMoney()
    {
        //紀錄獎分數值的最大分數
        int i;
        int maxPrize = 0;
        for (i = 0; i < 5 ; i++)
        {
            if (_scoreContainer[i] > maxPrize )
            {
                maxPrize = _scoreContainer[i];
            }
        }

        int notGetItemNum = 3 - _playerBombNum;
        // Five more entries, at indexes 5 to 9, are drawn as growing fractions of the largest slot
        // score.
        _scoreContainer.Add(RefineScore( (int)(Random.Range(0.2f, 0.6f) * maxPrize),5));
        _scoreContainer.Add(RefineScore((int)(Random.Range(0.2f, 0.8f) * maxPrize), 5));
        _scoreContainer.Add(RefineScore((int)(Random.Range(0.4f, 1.2f) * maxPrize), 5));
        _scoreContainer.Add(RefineScore((int)(Random.Range(0.5f, 1.5f) * maxPrize), 5));
        _scoreContainer.Add(RefineScore((int)(Random.Range(0.8f, 1.8f) * maxPrize), 5));
        
        RandomResultByRange(5,10);
        // Between the two RandomResultByRange(5, 10) calls, 3 - _playerBombNum entries counting
        // from index 5 are zeroed: none for 3 bombs, three for no bombs.
        for (i = 0; i < notGetItemNum; i++)
        {
            _scoreContainer[5+i] = 0;
        }

        RandomResultByRange(5,10);
    }

}

/*
 * Plans a balloon-guessing bonus with five prize types. It fixes how many of each type exist and
 * derives a score per type from two reward parameters. It then picks four types to show and orders
 * every balloon so that the target type, given by the story ID, completes its full count within
 * the first _nPlayNum balloons. The three steps must run in order, since CreateItemByStory reads
 * the counts. The getters report which type is on each balloon or display slot, what a type
 * scores, and whether enough picks were made.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class cs_BonusRewardValentine : cs_BonusRewardBase {

    public enum ITEM            //獎品種類
    {
        HEART = 1,
        TIE = 2,
        FLOWER = 3,
        WING = 4,
        SHELL = 5,
        NUM = 6,
    }

    /// <summary>
    /// Indexed by ITEM value; slot 0 is left 0, so type numbers index the list directly.
    /// </summary>
    int[] _vnItemNumList = new int[6];//獎品數量清單
    int[] _nScoreList = new int[6] ;//分數清單
    int[] _vnShowItemList = new int[4];//當局獎品
    List<int> _vnItemList ;//當局獎品選擇清單

    int _nGetItemType;//欲得到的東西
    /// <summary>
    /// The 1-based position of the balloon that completes the target type's count; IsFinish
    /// compares the number of picks against it.
    /// </summary>
    int _nPlayNum;//當次遊戲機會
    int _nBalloomNum;//當次遊戲加總

    public cs_BonusRewardValentine(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
        : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {

    }

	void Start () {
	
	}
	
	void Update () {
	
	}


    protected override void InitScoreToContainer()
    {
        Debug.Log("valentine reward");
        CreateItemNum();//獎品數量清單
        CreateScore();//分數清單
        CreateItemByStory();//當局獎品

    }

    //獎品數量清單
    private void CreateItemNum()
    {
        _vnItemNumList[0] = 0;
        _vnItemNumList[(int)ITEM.HEART] = 3;
        _vnItemNumList[(int)ITEM.TIE] = 4;
        _vnItemNumList[(int)ITEM.FLOWER] = 4;
        _vnItemNumList[(int)ITEM.WING] = 4;
        _vnItemNumList[(int)ITEM.SHELL] = 5;
    }

    //分數清單
    private void CreateScore()
    {
        int nMin,nMax;
        nMin = GetParam1();
        nMax = GetParam2();
        _nScoreList[0] = 0;
        // The step is the range divided by 50, truncated, then multiplied by 10. Min 100 and max
        // 600 give a step of 100, so types 1 to 5 score 100, 200, 300, 400 and 500.
        int nDiff = (nMax - nMin)/50*10;
        for (int i = 1; i < 6; i++)
        {
            _nScoreList[i] = nMin + (nDiff * (i - 1));
        }
    }

    //當局獎品
    private void CreateItemByStory()
    {
        int nShowIndex = 0;
        int nItemIndex = 0;
        _nGetItemType = GetGameStoryID();
        Debug.Log("_nGetItemType : " + _nGetItemType);

        // Random.Range(1, 4) yields 1 to 3, bumped by one when it reaches the target, so the
        // excluded type is never the target. It can reach at most 4, so SHELL is always shown.
        int nRandomType = UnityEngine.Random.Range(1,4);//隨機給出排除的物件
        if (nRandomType >= _nGetItemType)//略過欲給的項目
        {
            nRandomType += 1;
        }

        for (int i = (int)ITEM.HEART; i < (int)ITEM.NUM; i++)
        {
            if(i != nRandomType)
            {
                _vnShowItemList[nShowIndex] = i;//顯示給玩家的4個物件
                nShowIndex++;
            }
        }


        int nNum = 0;
        for (int i = 0; i < 4; i++)
        {
            nNum += GetItemNumByType(_vnShowItemList[i]);
        }
        _vnItemList = new List<int>(nNum);
        _nBalloomNum = nNum;
        // Each shown type contributes its count minus one, which leaves the list one entry short
        // of nMix. The padding 0 fills that entry, and the target overwrites it, so the target
        // gets its full count. For example, target HEART with TIE excluded has 3 + 4 + 4 + 5 = 16
        // balloons and nMix 13.
        int nMix = nNum - 3;
        List<int> vnList = new List<int>(nMix);
        for (int i = 0; i < 4; i++)
        {
            int nLimit = GetItemNumByType(_vnShowItemList[i]) - 1; 
            for (int j = 0; j < nLimit; j++)
            {
                vnList.Add(_vnShowItemList[i]);
            }
        }
        while (vnList.Count < nMix)
        {
            Debug.Log("padfill");
            vnList.Add(0);
        }
        vnList[nMix - 1] = _nGetItemType;//最後一項是欲給予的獎品
        // The swap partner comes from 0 to nMix - 2, because the upper bound is exclusive.
        for (int i = 0; i < nMix; i++)
        {
            int _nSum = UnityEngine.Random.Range(0, nMix - 1);
            int _nBuf = vnList[i];
            vnList[i] = vnList[_nSum];
            vnList[_nSum] = _nBuf;
        }
        
        //獎品排在前幾個
        nNum = 0;
        // _nPlayNum ends one past the position where the last target copy lands, so every target
        // copy sits in the first _nPlayNum entries.
        for (int i = 0; i < nMix; i++)
        {
            if (vnList[i] == _nGetItemType)
            {
                nNum++;
                if (nNum == GetItemNumByType(_nGetItemType))
                {
                    _nPlayNum = i+1;//必贏需要猜的次數
                    break;
                }
                
            }
        }
        //剩餘項目
        List<int> vnArr = new List<int>();
        // The leftovers after _nPlayNum, plus one copy of each non-target shown type, total
        // GetBalloonNum() - _nPlayNum. This gives each non-target type back its full count.
        for (int i = _nPlayNum; i < nMix; i++)
        {
            vnArr.Add(vnList[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            if(_vnShowItemList[i] != _nGetItemType)
                vnArr.Add(_vnShowItemList[i]);
        }

        for (int i = 0; i < GetBalloonNum()-_nPlayNum; i++)
        {
            int _nSum = UnityEngine.Random.Range(0, GetBalloonNum() - _nPlayNum - 1);
            int _nBuf = vnArr[i];
            vnArr[i] = vnArr[_nSum];
            vnArr[_nSum] = _nBuf;
        }

        // The final list keeps the first _nPlayNum entries unchanged and appends the shuffled
        // leftovers. It holds GetBalloonNum() balloons, with each shown type at its listed count.
        for (int i = 0; i < _nPlayNum; i++)
        {
            _vnItemList.Add(vnList[i]);
        }

        for (int i = 0; i < GetBalloonNum() - _nPlayNum; i++)
        {
            _vnItemList.Add(vnArr[i]);
        }
        
    }

    /// <summary>
    /// 由獎品類型取得其數量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    /// 
    public int GetItemNumByType(int type)
    {
        if (type >= (int)ITEM.HEART && type < (int)ITEM.NUM)
        {
            return _vnItemNumList[type];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 得到分配的水球總數量
    /// </summary>
    /// <returns></returns>
    /// 
    public int GetBalloonNum()
    {
        return _nBalloomNum;
    }

    /// <summary>
    /// 是否可達成任務
    /// </summary>
    /// <param name="nSelectTimes"></param>
    /// <returns></returns>
    /// 
    public bool IsFinish(int nSelectTimes)
    {
        // True once nSelectTimes reaches the position of the last target copy in balloon order.
        if (nSelectTimes >= _nPlayNum)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 由物件類型找到其顯示位置
    /// </summary>
    /// <param name="nIconType"></param>
    /// <returns></returns>
    /// 
    public int GetShowIndexByIconType(int nIconType)
    {
        for (int i = 0; i < 4;i++)
        {
            if (_vnShowItemList[i] == nIconType )
            {
                return i;
            }
        }
        // A type that is not shown also returns 0, the same as the first display slot.
        return 0;
    }

    /// <summary>
    /// 得到顯示物件類型
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    /// 
    public int GetItemType(int nIndex)
    {
        if (nIndex >= 0 && nIndex < 4)
        {
            return _vnShowItemList[nIndex];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 依index得到水球上的顯示物件類型
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    /// 
    public int GetBalloonItem(int nIndex)
    {
        if (nIndex >= 0 && nIndex < GetBalloonNum())
        {
            return _vnItemList[nIndex];
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 得到獎品分數
    /// </summary>
    /// <param name="nItemType"></param>
    /// <returns></returns>
    /// 
    public int GetItemScore(int nItemType)
    {
        if (nItemType > 0 && nItemType < 6)
        {
            return _nScoreList[nItemType];
        }
        else
        {
            return 0;
        }
    }


}

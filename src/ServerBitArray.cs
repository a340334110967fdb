/*
 * Stores a growable set of on/off flags packed 32 to a uint in a list, addressed either by whole
 * word through the raw-data methods or by flag number through GetBit and SetBit. Reads outside the
 * stored range return 0 or false, while writes past the end first pad the list with zero words.
 */
using System;
using System.Collections.Generic;

public class ServerBitArray
{
    List<uint> DwordRawData;

    public ServerBitArray()
    {
        DwordRawData = new List<uint>();
    }

    public int GetRawDataNum()          //取得大小
    {
        return DwordRawData.Count;
    }

    /// <summary>
    /// Only Capacity changes, so GetRawDataNum still reports the number of words actually stored.
    /// </summary>
    public void SetRawDataNum(int num)
    {
        DwordRawData.Capacity = num;
    }

    /// <summary>
    /// Negative indexes are ignored; an index past the end appends zero words up to it, e.g. index
    /// 3 on an empty list adds four words and then sets the last.
    /// </summary>
    public void SetRawDataValue(int index, uint value)  //放個值進去
    {
        if (index >= 0 && index < DwordRawData.Count)
        {
            DwordRawData[index] = value;
        }
        else if (index >= DwordRawData.Count)
        {
            while (index >= DwordRawData.Count)
                DwordRawData.Add(0);

            DwordRawData[index] = value;
        }
    }

    public uint GetRawDataValue(int index)      //取得某個陣列位置的值
    {
        if (index >= 0 && index < DwordRawData.Count)
        {
            return DwordRawData[index];
        }
        return 0;
    }

    /// <summary>
    /// Flag 70 lives in word 70/32 = 2 at bit 70%32 = 6, so the mask is 0x40 and the result is true
    /// only if that bit is set.
    /// </summary>
    public bool GetBit(int nID)     //取得此ID的位置是false或true
    {
        int index = nID / 32;
        if (index >= 0 && index < DwordRawData.Count)
        {
            uint bit = (uint)(1 << (nID % 32));
            uint dwordValue = DwordRawData[index];
            uint result = (dwordValue & bit);       //將要求的 bit 專屬的那 1 個bit 和 已知的 32個bit 做比較 決定是否有
            return result == bit;
        }

        return false;
    }

    public void SetBit(int nID, bool bitValue)      //與Getbit相同 但 當沒有此陣列時要新增陣列
    {
        int index = nID / 32;
        if (index >= DwordRawData.Count)
        {
            while (index >= DwordRawData.Count)
                DwordRawData.Add(0);
        }

        if (index >= 0 && index < DwordRawData.Count)
        {
            uint bit = (uint)(1 << (nID % 32));
            if (bitValue)
                DwordRawData[index] = DwordRawData[index] | bit;
            else
                DwordRawData[index] = DwordRawData[index] & (~bit);
        }
    }
}

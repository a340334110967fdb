using UnityEngine;

/// <summary>
/// Mario Light Data
/// </summary>
public class cs_mario_light_data {
    // Light Main
    private int _nMain;
    // Symbol Light - L
    private int _nOddL;
    // Symbol Light - R
    private int _nOddR;

    /// <summary>
    /// Initial
    /// </summary>
    public cs_mario_light_data(int nMain, int nOddL, int nOddR) {
        SetLightMain(nMain);
        SetLightOddL(nOddL);
        SetLightOddR(nOddR);
    } // cs_mario_light_data


    #region ------ Get:: ------
    /// <summary>
    /// 獲取主指標狀態
    /// <returns>0~23</returns>
    /// </summary>
    public int LightMain
    {
        get { return _nMain; }
    }

    /// <summary>
    /// 獲取符號指標狀態
    /// <returns>0~2</returns>
    /// </summary>
    public int LightOddL
    {
        get { return _nOddL; }
    }

    /// <summary>
    /// 獲取符號指標狀態
    /// <returns>0~2</returns>
    /// </summary>
    public int LightOddR
    {
        get { return _nOddR; }
    }
    #endregion


    #region ------ Set:: ------
    /// <summary>
    /// Set Light
    /// </summary>
    public void SetLight(int nMain, int nOddL, int nOddR) {
        SetLightMain(nMain);
        SetLightOddL(nOddL);
        SetLightOddR(nOddR);
    }

    /// <summary>
    /// 設定主指標狀態
    /// <return> 0~23 號 </return>
    /// </summary>
    public void SetLightMain(int nNum) {
        
        // Wraps into 0..23, e.g. 25 becomes 1; negative values are stored as given.
        if (nNum >= 24) {
            nNum %= 24;
        }

        _nMain = nNum;
    }

    /// <summary>
    /// 設定符號指標狀態
    /// <return> 0~2 號 </return>
    /// </summary>
    public void SetLightOddL(int nNum)
    {
        // Adds 3 until non-negative, then wraps into 0..2, e.g. -1 becomes 2 and 7 becomes 1.
        while (nNum < 0) {
            nNum += 3;
        }
        
        if (nNum >= 3)
        {
            nNum %= 3;
        }

        _nOddL = nNum;
    }

    /// <summary>
    /// 設定符號指標狀態
    /// <return> 0~2 號 </return>
    /// </summary>
    public void SetLightOddR(int nNum)
    {
        while (nNum < 0)
        {
            nNum += 3;
        }

        if (nNum >= 3)
        {
            nNum %= 3;
        }

        _nOddR = nNum;
    }
    #endregion
} // cs_mario_light_data

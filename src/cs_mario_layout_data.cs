using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manage Mario Result Data
/// </summary>
public class cs_mario_layout_data {
    // total block number
    private int _nSizeLayout;

    // icon type of each block
    private int[] _nLayoutIconType;
    /// <summary>
    /// Reverse index from icon type (0..13) to every board position holding it; positions are only
    /// appended, so calling SetLayoutIcon twice on one index leaves the old entry in place.
    /// </summary>
    private List<int>[]  _nLayoutMap; // _nLayoutMap[type] = { index 0, index 1,,.....}

    /// <summary>
    /// Initial
    /// </summary>
    public cs_mario_layout_data(int nLayoutType, int nSizeLayout, int nIconNum) {
        // record total block numer
        _nSizeLayout = nSizeLayout;

        // create results map
        _nLayoutIconType = new int[_nSizeLayout];

        // create layout map
        _nLayoutMap = new List<int>[14];	// from 0 to 13 = total 14 type
        for (int i = 0; i < 14; ++i) {
            _nLayoutMap[i] = new List<int>();
        }
    } // cs_mario_layout_data

    #region ------ Get:: ------
    /// <summary>
    /// Return Icon data
    /// </summary>
    /// <returns></returns>
    public int[] Icon{
        get { return _nLayoutIconType; }
    }
    #endregion

    #region ------ Set:: ------
    /// <summary>
    /// 設定輪帶上 各種ICON 位置的出現變數
    /// </summary>
    public void SetLayoutIcon( int nIndex, int nIconType) {
        // 直接更動內部 ICON 設定狀態
        _nLayoutIconType[nIndex] = nIconType;

        // add to map list
        if ( nIconType >= 0 && nIconType < 14 ) {
            _nLayoutMap[nIconType].Add(nIndex);
        }
    }

    public void LogLayoutIcon(){
        for (int i = 0; i < _nLayoutMap.Length; i++) {
            string szShow = "_nLayoutMap[" + i + "]";
            for (int j = 0; j < _nLayoutMap[i].Count; j++) {
                szShow += "              [" + j + "]" + _nLayoutMap[i][j].ToString();
            }
            Debug.Log(szShow);
        }
    }

    #endregion


    #region 獲取特殊資訊

    /// <summary>
    /// 取得該Index 的 Icon 類型
    /// </summary>
    public int GetIconByIndex(int nIndex) {
        if ( nIndex < 0 || nIndex >= _nLayoutIconType.Length )
        {
            Debug.LogError("GetIconByIndex : " + nIndex);
            // 255 marks an invalid index to callers.
            return 255;
        }

        return _nLayoutIconType[nIndex];
    }

    /// <summary>
    /// 隨機取得盤面上該類型 ICON 的位置
    /// </summary>
    public int GetIconRandomIndex(int nIconType, int nSeed = -1) {
        // A negative seed means pick a fresh random seed, so only a given seed is repeatable.
        if (nSeed < 0) {
            nSeed = cs_random.RandomInt(0, 10000);
        }
        // nIconType must be 0..13 or the array access throws.
        int nIconCount = _nLayoutMap[nIconType].Count;
        if ( nIconCount == 0 ) {
            return -1; // 返回無效值
        } else if (nIconCount == 1) {
            return _nLayoutMap[nIconType][0];
        }

        // Assumes RandomIntBySeed includes its upper bound, so nIconCount - 1 is the last valid
        // position.
        int nTargetID = cs_random.RandomIntBySeed(0, nIconCount - 1, nSeed);
        return _nLayoutMap[nIconType][nTargetID];
    } // GetIconRandomIndex

    #endregion
} // cs_mario_layout_data

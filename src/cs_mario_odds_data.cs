using UnityEngine;

/// <summary>
/// Manage Mario Odds Data
/// </summary>
public class cs_mario_odds_data  {
    
    // record size
    private int _nSize;

    // data
    private int[] _nIconOdds;

    /// <summary>
    /// Initial
    /// </summary>
    public cs_mario_odds_data( int nSize) {
        // create map data
        _nSize = nSize;
        // Odds are stored by order slot; writes outside 0..nSize-1 are dropped.
        _nIconOdds = new int[nSize];
    } // cs_mario_odds_data

    #region ------ Get:: ------
    /// <summary>
    /// Return Odds data
    /// </summary>
    public int[] Odds {
        get { return _nIconOdds; }
    }
    #endregion


    #region ------ Set:: ------
    /// <summary>
    /// 設定表格列表
    /// </summary>
    public void SetOddsByOrder(int nOrder, int nOdds) {
        if (nOrder >= 0 && nOrder < _nSize)
        {
            _nIconOdds[nOrder] = nOdds;
        }
    }
    #endregion


}

using UnityEngine;
using System;

/// <summary>
/// Manage Mario Result Data
/// </summary>
public class cs_mario_result_data  {

    private int _nShowType;
    private int _nShowSeed;
    private int _nOddsType;
    private int _nGetIcon;
    private bool[] _bHasBet;
    private int[] _nGetIcons;
    private int _nStopIndex;
    private int _nTrainLength;
    private byte[] _nSlotIcons;
    private bool _bHasSlotBonus;

    public cs_mario_result_data() {
        
    } // cs_mario_result_data

    #region ------ Get:: ------
    /// <summary>
    /// Return Show Type
    /// </summary>
    public int ShowType {
        get { return _nShowType; }
    }

    /// <summary>
    /// Return Show Seed
    /// </summary>
    public int ShowSeed {
        get { return _nShowSeed; }
    }

    /// <summary>
    /// Return Ball Icon
    /// </summary>
    public int GetIcon {
        get { return _nGetIcon; }
    }

    /// <summary>
    /// Return odds level
    /// </summary>
    public int OddsType {
        get { return _nOddsType; }
    }

    /// <summary>
    /// Return Train Stop Index
    /// </summary>
    public int StopIndex {
        get { return _nStopIndex; }
    }

    /// <summary>
    /// Return Train Length
    /// </summary>
    public int TrainLength {
        get { return _nTrainLength; }
    }

    /// <summary>
    /// Return Ball list Icon
    /// </summary>
    public int[] GetIcons{
        get { return _nGetIcons; }
    }

    /// <summary>
    /// Return Slot Icon Type
    /// </summary>
    public byte[] GetSlotIcons
    {
        get { return _nSlotIcons; }
    }
    /// <summary>
    /// Return true when three slot icon are same
    /// </summary>
    public bool HasSlotBonus
    {
        get { return _bHasSlotBonus; }
    }
    #endregion

    #region ------ Set:: ------
    /// <summary>
    /// Set Normal onho data
    /// </summary>
    public void SetNormalData(int nShow, int nOddsType, int nGetIcon, byte[] nSlotIcon = null) {
        // Initial date
        Clear();

        // Show types set here: 2 normal, 3 scatter, 4 train, 5 jackpot; Clear resets it to 0.
        _nShowType = 2;
        _nShowSeed = nShow;
        _nOddsType = nOddsType;

        _nGetIcon = nGetIcon;

        if (nSlotIcon != null)
        {
            // The caller's array is kept by reference, so later changes to it show up here; it is
            // taken as a non-bonus result.
            _nSlotIcons = new byte[3];
            _nSlotIcons = nSlotIcon;
            _bHasSlotBonus = false;
        }
        else {
            // check slot icon bonus
            setSlotResult(_nGetIcon);
        }
        return;
    } // SetNormalData

    /// <summary>
    ///  Set Scatter onho data
    /// </summary>
    public void SetScatterData(int nShow, int nOddsType, int[] nGetIcons) {
        // Initial date
        Clear();

        _nShowType = 3;
        _nShowSeed = nShow;
        _nOddsType = nOddsType;

        // copy data
        int nLength = nGetIcons.Length;
        _nGetIcons = new int[nLength];
        for (int i = 0; i < nLength; ++i)
        {
            _nGetIcons[i] = nGetIcons[i];
        }

        // Scatter, train and jackpot always show three matching slot icons: 12, 11 and 13.
        setSlotResult(12);

        return;
    } // SetScatterData


    /// <summary>
    ///   Set Train Data
    /// </summary>
    public void SetTrainData(int nShow, int nOddsType, int nStopIndex, int nTrainLength) {
        // Initial date
        Clear();

        _nShowType = 4;
        _nShowSeed = nShow;
        _nOddsType = nOddsType;

        _nStopIndex = nStopIndex;
        _nTrainLength = nTrainLength;

        setSlotResult(11);
    } // SetTrainData

    /// <summary>
    /// Set Jackpot Data
    /// </summary>
    public void SetJPData(int nShow)
    {
        // Initial date
        Clear();

        _nShowType = 5;
        _nShowSeed = nShow;

        setSlotResult(13);
    } // SetJPData


    /// <summary>
    /// Set Slot Icon Type
    /// By Scatter is 12
    /// By Train is   11
    /// </summary>
    /// <param name="typeIndex"></param>
    private void setSlotResult(int typeIndex)
    {
        // Clear has just nulled the array, so a fresh three-byte array is made on every call.
        if (_nSlotIcons == null)
        {
            // Initial Data
            _nSlotIcons = new byte[3];
        }
        _bHasSlotBonus = true;
        for(int i = 0; i < 3; ++i)
        {
            _nSlotIcons[i] = (byte)typeIndex;
        }
    }
    #endregion

    #region ------ Get:: ------
    /// <summary>
    /// Was bonus by Bet
    /// </summary>
    public bool HasBet(int nIndex)
    {
        // Out-of-range indexes are clamped to the first or last slot; this throws while _bHasBet
        // is null, and Clear always nulls it.
        if (nIndex >= _bHasBet.Length)
        {
            nIndex = _bHasBet.Length - 1;
        }
        else if (nIndex < 0)
        {
            nIndex = 0;
        }
        return _bHasBet[nIndex];
    } // HasBet
    #endregion

    #region ------ Clear:: ------
    // CLear data
    private void Clear() {
        _nShowType = 0;
        _nShowSeed = 0;
        _nOddsType = 0;
        _nGetIcon = 0;
        _bHasBet = null;
        _nGetIcons = null;
        _nStopIndex = 0;
        _nTrainLength = 0;
        _nSlotIcons = null;
    }
    #endregion
} // cs_mario_result_data

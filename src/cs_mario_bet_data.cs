/*
 * Tracks nine per-item bet multipliers and a selected level in a table of bet bases, and decides
 * whether a level change is allowed. The constructor loads bet settings keyed by bet value from
 * cs_xml_data. SetBetBase must run before any limit, level or base-change call, since those index
 * _nBetBase. BetLevelUp and BetLevelTarget first refresh the limit from the player level, then ask
 * TrySetBet. TrySetBet range-checks the level, and isBetUsable checks the settings' level and VIP
 * condition plus, for large bets outside game IDs 9 and 12, a money reserve. The result picks the
 * new level or a fallback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
///     Manage to mario bet data
/// </summary>
public class cs_mario_bet_data
{
    private const int MARIO_BET_CHANGE_RESULT_NONE = 0;          // Null
    private const int MARIO_BET_CHANGE_RESULT_OK = 1;            // Success
    private const int MARIO_BET_CHANGE_RESULT_FAILED = 2;        // no this bet num or bet can not use
    private const int MARIO_BET_CHANGE_RESULT_TRY_BUY_BET = 3;   // try buy play
    private const int MARIO_BET_CHANGE_RESULT_NOT_SAFE_BET = 4;          // not safe bet

    // 各項押注值,上限為 9
    // 基底機本遊戲押注值
    private int[] _cBetValue = new int[9];

    // 本遊戲押注列表的等級,required
    private int[] _nBetBase;
    // 本遊戲押注上限值,required
    private int _nBetLimit;
    
    // 本遊戲遊戲目前等級,required
    private int _nBetLevel;
    // 本遊戲押注上限等級,required
    private int _nBetLimitLevel;

    /// <summary>
    /// Keyed by bet value, not level; getBetsData looks values up here and any base value missing
    /// from it makes that level unusable.
    /// </summary>
    private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;

    private int _gameID = -1;
    private int _themeID = -1;

    // Initial
    public cs_mario_bet_data(int gameID, int themeID)
    {
        // Every multiplier starts at 1, so right after construction HasBet is true and AllBetValue
        // is 9.
        for (int i = 0; i < 9; i++)
        {
            // Initial Value
            _cBetValue[i] = 1;
        }

        _gameID = gameID;
        _themeID = themeID;

        _betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(_gameID, _themeID);
    }

    #region ------ Get:: ------
    /// <summary>
    /// Get Current Numder of Bet Level
    /// </summary>
    public int BetLevel  {
        get { return _nBetLevel; }
    }
    /// <summary>
    /// Get All Bet Value
    /// </summary>
    public int[] BetValue
    {
        // Hands out the internal array itself, so writes through it bypass the 1-9 range that
        // SetBetValue keeps.
        get { return _cBetValue; }
    }
    /// <summary>
    /// get target index bet value
    /// </summary>
    public int GetBetValue(int nIndex)
    {
        // No bounds check here; an index outside 0-8 throws.
        return _cBetValue[nIndex];
    }
    /// <summary>
    /// Get All Bet Value
    /// </summary>
    public int AllBetValue {
        get
        {
            // Plain sum of all nine multipliers; with every item at 5 the result is 45.
            int nReturnValue = 0;
            for (int i = 0; i < _cBetValue.Length; i++)
            {
                nReturnValue += _cBetValue[i];
            }
            return nReturnValue;
        }
    }
    /// <summary>
    /// 取得整個列表
    /// </summary>
    public int[] BetBaseList
    {
        get { return _nBetBase; }
    }
    /// <summary>
    /// Get Now Bet's Base
    /// </summary>
    public int BetNow
    {
        // 取的目前押注等級中各項押注值
        get { return _nBetBase[_nBetLevel]; }
    }
    /// <summary>
    /// 取的目前押注可上升的Level
    /// </summary>
    public int BetLimitLevel
    {
        get { return _nBetLimitLevel; }
    }
    /// <summary>
    /// 取的目前押注的上限
    /// </summary>
    public int BetLimit
    {
        // This is the base value at the limit level, not the stored _nBetLimit.
        get { return _nBetBase[_nBetLimitLevel]; }
    }
    #endregion
    #region ------ Set:: ------
    /// <summary>
    /// 設定押注總上限,
    /// 這邊需要設定BetLimitLevel
    /// </summary>
    public void SetBetLimit(int nLimit){
        // The stored limit only ever grows, but the limit level below is computed from the
        // argument, not from the stored maximum.
        if (_nBetLimit < nLimit)
        {
            _nBetLimit = nLimit;
        }

        int nLevelNum = _nBetBase.Length;
        int nLevelReturn = 0;
        int nValueReturn = 0;
        // Keeps the highest index whose base fits; bases {100, 500, 1000} with nLimit 600 give
        // level 1, and if nothing fits the level is 0.
        for (int i = 0; i < nLevelNum; i++)
        {
            if (_nBetBase[i] <= nLimit) {
                nLevelReturn = i;
            }
        }

        _nBetLimitLevel = nLevelReturn;
    }
    /// <summary>
    /// 設定各項押注倍數
    /// </summary>
    public void SetBetValue(int nIndex, int nValue)
    {
        // Safety Check
        if (nIndex < 0 || nIndex >= 9)
        {
            return;
        }
        // Safety Check
        if (nValue < 1 || nValue > 10)
        {
            return;
        }

        // A value of 10 wraps to 1, so stored multipliers stay within 1-9; SetBetValue(3, 10)
        // stores 1 at item 3.
        if (nValue == 10)
        {
            nValue = 1;
        }
        _cBetValue[nIndex] = nValue;
    }

    /// <summary>
    /// 設定各項押注倍數
    /// </summary>
    public void SetBetValue(int nValue)
    {
        // Safety Check
        if (nValue < 1 || nValue > 10)
        {
            return;
        }

        if (nValue == 10)
        {
            nValue = 1;
        }

        for (int i = 0; i < 9; i++) {
            _cBetValue[i] = nValue;
        }
    }

    /// <summary>
    /// 設定各遊戲押注等級
    /// </summary>
    public void SetBetBase(int[] vBetBase)
    {
        // A null or empty table keeps the previous one; otherwise the values are copied, so later
        // changes to the caller's array have no effect here.
        if (vBetBase != null)
        {
            int nLength = vBetBase.Length;
            if (nLength > 0)
            {
                _nBetBase = new int[nLength];

                for (int i = 0; i < nLength; i++)
                {
                    _nBetBase[i] = vBetBase[i];
                }
            }
        }

    }
    public void SetBetBase(uint[] vBetBase)
    {
        if (vBetBase != null)
        {
            int nLength = vBetBase.Length;
            if (nLength > 0)
            {
                _nBetBase = new int[nLength];

                for (int i = 0; i < nLength; i++)
                {
                    // A uint above int.MaxValue becomes negative in this cast, and SetBetLevel
                    // then refuses that level because its base is not positive.
                    _nBetBase[i] = (int)vBetBase[i];
                }
            }
        }

    }

    /// <summary>
    /// 設定遊戲的Level為基本押注
    /// </summary>
    public void SetMinLevel()
    {
        SetBetLevel(0);
    }
    /// <summary>
    /// 設定遊戲的Level為最大可押注額度
    /// </summary>
    public void SetLimitLevel()
    {
        SetBetLevel(_nBetLimitLevel);
    }
    /// <summary>
    /// 保持遊戲目前的Level
    /// </summary>
    public void SetLimitLevelSafe()
    {
        // Re-applies the current level, which SetBetLevel keeps only while it is still in range
        // and positive.
        SetBetLevel(_nBetLevel);
    }

    /// <summary>
    /// bet up to next level
    /// </summary>
    /// <param name="dPlayerMoney">by value</param>
    /// <param name="uPlayerLevel">by value</param>
    /// <param name="playerVIPLevel">by value</param>
    public void BetLevelUp(double dPlayerMoney, uint uPlayerLevel, int playerVIPLevel)
    {
        // 取出最近一次遊戲結果回傳的玩家最大押注金額 _nBetLimit
        int nNewLimit = 0;
        // The maximum comes from the player level and this game and theme; it is applied only when
        // it raises the limit.
        nNewLimit = cs_xml_data.getInstance.getMaxLimitBet((int)uPlayerLevel, _gameID, _themeID);
        if (nNewLimit > _nBetLimit)
        {
            SetBetLimit(nNewLimit);
        }

        // Any non-OK result drops to level 0, so stepping past the last level wraps around: with
        // five bases at level 4, trying level 5 fails and the level becomes 0.
        int nNowLevel = _nBetLevel + 1;
        switch (TrySetBet(nNowLevel, dPlayerMoney, playerVIPLevel, (int)uPlayerLevel)) {
            case MARIO_BET_CHANGE_RESULT_OK:
                SetBetLevel(nNowLevel);
                break;
            case MARIO_BET_CHANGE_RESULT_FAILED:
            case MARIO_BET_CHANGE_RESULT_TRY_BUY_BET:
            case MARIO_BET_CHANGE_RESULT_NOT_SAFE_BET:
                SetMinLevel();
                break;

            default:
                SetMinLevel();
                break;
        }


    } // BetLevelUp

    /// <summary>
    /// bet up to next level
    /// </summary>
    /// <param name="dPlayerMoney">by value</param>
    /// <param name="uPlayerLevel">by value</param>
    /// <param name="playerVIPLevel">by value</param>
    /// <param name="nBetLevel">by value</param>
    public void BetLevelTarget(double dPlayerMoney, uint uPlayerLevel, int playerVIPLevel, int nBetLevel)
    {
        // Choosing the current level returns before the limit is refreshed.
        if (nBetLevel == _nBetLevel)
        {
            return;
        }

        // 取出最近一次遊戲結果回傳的玩家最大押注金額 _nBetLimit
        int nNewLimit = 0;
        nNewLimit = cs_xml_data.getInstance.getMaxLimitBet((int)uPlayerLevel, _gameID, _themeID);
        if (nNewLimit > _nBetLimit)
        {
            SetBetLimit(nNewLimit);
        }

        int nNowLevel = nBetLevel;
        bool bLevelUp = false;
        if (nBetLevel > _nBetLevel)
        {
            // level up
            bLevelUp = true;
        }
        else {
            // level down
            bLevelUp = false;
        }
        // On failure, an upward move keeps the current level while a downward move falls to level
        // 0; with no default case, any other result leaves the level unchanged.
        switch (TrySetBet(nNowLevel, dPlayerMoney, playerVIPLevel, (int)uPlayerLevel))
        {
            case MARIO_BET_CHANGE_RESULT_OK:
                SetBetLevel(nNowLevel);
                break;
            case MARIO_BET_CHANGE_RESULT_FAILED:
                if (bLevelUp)
                {
                    SetLimitLevelSafe();
                }
                else {
                    SetMinLevel();
                }
                break;
            case MARIO_BET_CHANGE_RESULT_TRY_BUY_BET:
                if (bLevelUp)
                {
                    SetLimitLevelSafe();
                }
                else {
                    SetMinLevel();
                }
                break;
            case MARIO_BET_CHANGE_RESULT_NOT_SAFE_BET:
                if (bLevelUp)
                {
                    SetLimitLevelSafe();
                }
                else {
                    SetMinLevel();
                }
                break;
        }
    } // BetLevelTarget

    /// <summary>
    /// Out-of-range levels and levels whose base is zero or negative are ignored silently, leaving
    /// _nBetLevel as it was.
    /// </summary>
    private void SetBetLevel(int nBetLevel)
    {
        // Check new level
        if (nBetLevel >= 0 && nBetLevel < _nBetBase.Length)
        {
            // more than zero
            if (_nBetBase[nBetLevel] > 0) {
                _nBetLevel = nBetLevel;
            }
        }

    } // SetBetLevel


    private int TrySetBet(int nTryBetLevel, double dPlayerMoney, int playerVIPLevel, int playerLevel)
    {
        // check more than range & less than 0
        if (nTryBetLevel >= _nBetBase.Length || nTryBetLevel < 0)
        {
            return MARIO_BET_CHANGE_RESULT_FAILED;
        }

        int nTryBet = _nBetBase[nTryBetLevel];


        bool isSafeBettingCheck = true;
        // These two game IDs skip the money reserve check; all other games apply it to bets of
        // 200000 or more.
        if (_gameID == 9 || _gameID == 12)
        {
            isSafeBettingCheck = false;
        }

        // 判斷可以下哪一個下注線
        bool isBetUsableResult = isBetUsable((uint)nTryBet, playerLevel, playerVIPLevel, dPlayerMoney,isSafeBettingCheck);

        if (isBetUsableResult){
            return MARIO_BET_CHANGE_RESULT_OK;
        }else{
            return MARIO_BET_CHANGE_RESULT_FAILED;
        }
    } // TrySetBet

    private bool isBetUsable(uint bet_value, int main_level, int vip_lv, double money, bool isSafeBettingCheck = true)
    {
        // A bet value absent from the settings fails here and logs an error.
        cs_bet_setting_data_xml targetData = getBetsData(bet_value);
        if (null == targetData)
        {
            return false;
        }
            
        // Bets at or below the buy-play bet pass without any level, VIP or money check.
        if (bet_value <= cs_xml_data.getInstance.getBuyPlayBet())
        {
            return true;
        }

        switch (targetData.condition)
        {
            // Condition 1 needs the player level or the VIP level to reach the setting, condition
            // 2 needs both; a failed test breaks out to the final return false.
            case 1:
                if (main_level >= targetData.lv || vip_lv >= targetData.vip_lv)
                {
                    if (isSafeBettingCheck && bet_value >= 200000){
                        return  checkSafeBettingStandard(bet_value,money);
                    }
                    else
                    {
                        return true;
                    }
                }
                break;
            case 2:
                if (main_level >= targetData.lv && vip_lv >= targetData.vip_lv)
                {
                    if (isSafeBettingCheck && bet_value >= 200000)
                    {
                        return checkSafeBettingStandard(bet_value, money);
                    }
                    else
                    {
                        return true;
                    }
                }
                break;
            default:
                Debug.LogError("BetSettingDatas there is no such open condition");
                return false;
                
        }

        return false;
    }

    private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
    {

        if (_betSettingDatas.ContainsKey(targetBetValue))
        {
            return _betSettingDatas[targetBetValue];
        }
        else
        {
            Debug.LogError("_betSettingDatas do not have this bet");
            return null;
        }
    }

    private bool checkSafeBettingStandard(uint bet_value, double money)
    {
        // The reserve test needs money to cover at least 20 standard units of 81 times the bet;
        // for a bet of 200000 the unit is 16,200,000, so money must be at least 324,000,000. The
        // division truncates, so a partial unit does not count.
        uint stand_value = 81u * bet_value;
        int safeBettingTimes = 20;

        int within = (int)(money / stand_value);

        if (within < safeBettingTimes)
        {
            // When the reserve is too small, a global message is queued carrying the required
            // times and the bet value, and the bet is refused.
            ArrayList data = new ArrayList();
            data.Add(0);
            data.Add(2031);
            data.Add(true);
            data.Add(new object[] { safeBettingTimes, bet_value });

            cs_main.getInstance.getCsMM.addMessage((int)Message.ADD_MSG_GLOBAL, data, MsgUniqueType.TOURNAMENT);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 直接選擇要換到的Base
    /// </summary>
    public void ChangeBetBaseTo(double dTargetNum)
    {
        // Picks the level with the largest base not above the target, keeping the first on ties:
        // bases {100, 500, 1000} with target 750 give level 1, and no fitting base gives level 0.
        // The player limit is not consulted.
        int nLevelNum = _nBetBase.Length;
        int nLevelReturn = 0;
        int nValueReturn = 0;
        for (int i = 0; i < nLevelNum; i++)
        {
            if (_nBetBase[i] > nValueReturn && _nBetBase[i] <= dTargetNum)
            {
                nLevelReturn = i;
                nValueReturn = _nBetBase[i];
            }
        }

        SetBetLevel(nLevelReturn);
    } // ChangeBetBaseTo

    /// <summary>
    /// Has any bet
    /// </summary>
    public bool HasBet()
    {
        // True once any multiplier is positive; since the setters keep values within 1-9, this is
        // false only after writes through BetValue.
        for (int i = 0; i < 9; i++) {
            if (_cBetValue[i] > 0) {
                return true;
            }
        }
        return false;
    }
    #endregion
} // cs_mario_bet_data

/* -- 刮刮樂訊息控制 -- */

using System;
using UnityEngine;

public class cs_scratch_control
{
    private bool _autospin_switch = false;
    /// <summary>
    /// Frame count for the auto-spin delay. scratchResult sets it to 20 after every result packet,
    /// whether or not the result was stored, and it can also be read and changed through
    /// AutoSpinDelayFrame.
    /// </summary>
    private int _autospin_delay_frame = 0;
    private int _autospin_timer = 0;
    private bool _is_autospin = false;

    public bool AutoSpinSwitch
    {
        get { return _autospin_switch; }
        set { _autospin_switch = value; }
    }

    public int AutoSpinDelayFrame
    {
        get { return _autospin_delay_frame; }
        set { _autospin_delay_frame = value; }
    }

    public int AutoSpinTimer
    {
        get { return _autospin_timer; }
        set { _autospin_timer = value; }
    }

    public bool isAutoSpin
    {
        get { return _is_autospin; }
        set { _is_autospin = value; }
    }

    /// <summary>
    /// Each data object is created once with this instance and never reassigned. The handlers below
    /// overwrite its fields, so the object returned by a getter or passed to cs_scratch_main stays
    /// the same instance across packets.
    /// </summary>
    private scratchLobbyData   _scratchLobbyData   = new scratchLobbyData();
    private scratchInGameData  _scratchInGameData  = new scratchInGameData();
    private scratchResultData  _scratchResultData  = new scratchResultData();

    public scratchLobbyData   getScratchLobbyData  { get { return _scratchLobbyData;  } }
    public scratchInGameData  getScratchInGameData { get { return _scratchInGameData; } }
    public scratchResultData  getScratchResultData { get { return _scratchResultData; } }

    /// <summary>
    /// Starts at -1 and changes only through QuickPlayID; none of the handlers here change it.
    /// </summary>
    private int _quickPlayID = -1;
    public int QuickPlayID
    {
        get { return _quickPlayID; }
        set { _quickPlayID = value; }
    }

    //--------------------------------------------------------
    // 刮刮樂大廳訊息.
    //--------------------------------------------------------
    public void setScratchLobbyData(TcpNet.FlashResponseBase prt)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("=== 收到刮刮樂大廳資料! ===");
        }

        // The count comes first and sizes all four arrays. Each record then takes four reads in a
        // fixed order: int, int, C_DWORDLONG, C_DWORDLONG. The reads must match the packet layout
        // exactly, or every later field is shifted. A count of zero leaves all four arrays empty.
        int total_num = prt.readInt();

        int  [] info1 = new int  [total_num];
        int  [] info2 = new int  [total_num];
        double[] info3 = new double[total_num];
        double[] info4 = new double[total_num];

        for(int i=0; i<total_num; i++)
        {
            info1[i] = prt.readInt();
            info2[i] = prt.readInt();
            info3[i] = prt.readC_DWORDLONG();
            info4[i] = prt.readC_DWORDLONG();
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("=== 收到刮刮樂大廳資料! === ids[i] = " + info1[i]);
            }
        }

        // The four arrays are parallel, so index i in each one describes the same card. Whole
        // arrays are replaced rather than merged, so cards missing from this packet drop out of
        // the lobby data.
        _scratchLobbyData.lobbyTotalNum = total_num;
        _scratchLobbyData.lobbyAllScratchID        = info1;
        _scratchLobbyData.lobbyAllScratchOwn       = info2;
        _scratchLobbyData.lobbyAllScratchMaxprize  = info3;
        _scratchLobbyData.lobbyAllSalePrice        = info4;

        // The null check lets the packet be stored even when the scratch main screen has no
        // instance. The data can still be read later through getScratchLobbyData.
        if(cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.setScratchLobbyData(_scratchLobbyData);
        }
    }

    //--------------------------------------------------------
    // 參加刮刮樂.
    //--------------------------------------------------------
    public void joinScratch(TcpNet.FlashResponseBase prt)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("=== 參加刮刮樂! ===");
        }

        // The in-game data is reset before any bet level is added, so this join's entries are not
        // added on top of the previous join's entries.
        _scratchInGameData.clear();

        int scratch_id  = prt.readInt();
        // num counts the bet levels. Each level has four header fields followed by play_totalPr[i]
        // pairs of (int prize type, C_DWORDLONG prize). For example, num = 2 with a first
        // totalPrize of 3 reads 4 + 6 values for the first level before the second level's header.
        int num   = prt.readInt();
        uint  []  play_bet      = new uint  [num];
        int   []  play_amount   = new int   [num];
        int   []  play_cumulati = new int   [num];
        int   []  play_totalPr  = new int   [num];

        for(int i=0; i<num; i++)
        {
            play_bet[i]      = prt.readUint();
            play_amount[i]   = prt.readInt();
            play_cumulati[i] = prt.readInt();
            play_totalPr[i]  = prt.readInt();

            string strlg = string.Empty;
            // New arrays are built for each bet level because they are handed to setBetData.
            // Reusing one pair of arrays would let later levels overwrite earlier ones.
            int   [] play_prizeType = new int   [play_totalPr[i]];
            double[] play_prize     = new double[play_totalPr[i]];

            for(int t=0; t<play_totalPr[i]; t++)
            {
                play_prizeType[t]   = prt.readInt();
                play_prize[t]       = prt.readC_DWORDLONG();
                // strlg is built on every pass but is used only in the debug log below.
                strlg = strlg + "__獎項類型 = " + play_prizeType[t] + " ==> " + GMethod.conversionCashPoint(play_prize[t], 3, ",");
            }

            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("playBet(下注金額) = " + GMethod.conversionCashPoint(play_bet[i],3, ",") + 
                                 ",  cumulation(數量) = " + play_cumulati[i] +
                                 ",  totalPrize(獎項數量) = " + play_totalPr[i] +
                                 ",  " + strlg);
            }

            _scratchInGameData.setBetData( play_bet[i], 
                                           play_amount[i], 
                                           play_cumulati[i], 
                                           play_totalPr[i], 
                                           play_prizeType, 
                                           play_prize);
        }

        _scratchInGameData.scratchID = scratch_id  ;
        _scratchInGameData.totalBet  = num;

        // The sort runs only after every level has been added, so the order follows the element
        // type's comparison and not the packet order.
        _scratchInGameData.betBuffer.Sort();

        cs_scratch_main.getInstance.setScratchData(_scratchInGameData);
    }

    //--------------------------------------------------------
    // 離開刮刮樂.
    //--------------------------------------------------------
    public void leaveScratch(TcpNet.FlashResponseBase prt)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("=== 離開刮刮卡回刮刮樂大廳 ===");
        }
        
        // The packet body is not read; receiving it is enough to send the main screen back to the
        // lobby.
        cs_scratch_main.getInstance.goScratchLobby();
    }

    //--------------------------------------------------------
    // 刮刮樂結果.
    //--------------------------------------------------------
    public void scratchResult(TcpNet.FlashResponseBase prt)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("=== 刮刮樂結果! ===");
        } 

        // Six header fields are read in order, then totalPrize prize-type ints follow.
        int   scratchID         = prt.readInt  ();
        uint  bet               = prt.readUint ();
        int   amount            = prt.readInt  ();
        int   cumulation        = prt.readInt  ();
        int   freeNum           = prt.readInt  ();
        int   totalPrize        = prt.readInt  ();
        int[] info5             = new int[totalPrize];

        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("=== 刮刮樂結果! === 中獎數量(totalPrize) = " + totalPrize + ",  下注金額 = " + bet + 
                             ",  持有數量 = " + amount + ",  累計數量 = " + cumulation);
        } 

        for(int i=0; i<totalPrize; i++)
        {
            info5[i] = prt.readInt();
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("=== 刮刮樂結果! === prizeType = " + info5[i]);
            } 
        }

        // A result is stored only when its id matches the card currently joined. On a mismatch, an
        // error is logged and the previous result data stays in place. The delay reset and
        // setScratchRusult below still run in both cases.
        if(scratchID == _scratchInGameData.scratchID)
        {
            _scratchResultData.id             = scratchID;
            _scratchResultData.bet            = bet;
            _scratchResultData.amount         = amount;
            _scratchResultData.cumulation     = cumulation;
            _scratchResultData.freeNum        = freeNum;
            _scratchResultData.totalPrize     = totalPrize;
            _scratchResultData.prizeType      = info5;

            // The new amount and cumulation for this bet level are passed on, so the in-game data
            // matches the result just stored.
            _scratchInGameData.updateBetData(bet, amount, cumulation);
        }
        else
        {
            Debug.LogError("設定刮刮樂結果err，inGame id = " + _scratchInGameData.scratchID + ", result id = " + scratchID);
        }

        // The value is fixed at 20 frames and is set regardless of the id check above.
        _autospin_delay_frame = 20;

        cs_scratch_main.getInstance.setScratchRusult();
    }

    //--------------------------------------------------------
    // 刮刮樂兌獎.
    //--------------------------------------------------------
    public void scratchClaim(TcpNet.FlashResponseBase prt)
    {
        int   info1    = prt.readInt  ();
        uint  info2    = prt.readUint ();
        int   info3    = prt.readInt  ();

        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("=== [刮刮樂對獎] ===, 結果 = " + info3);
        }
    }

    //--------------------------------------------------------
    // 刮刮樂資料.
    //--------------------------------------------------------
    public void scratchInfo(TcpNet.FlashResponseBase prt)
    {
        int   scratch_id   = prt.readInt  ();
        uint  bet          = prt.readUint ();
        int   amount       = prt.readInt  ();
    }

    //--------------------------------------------------------
    // 更新刮刮樂剩餘資料.
    //--------------------------------------------------------
    public void scratchUpdateRemain(TcpNet.FlashResponseBase prt)
    {
        if(GameConfig.DEBUG)
        {
            Debug.LogWarning("=== 刮刮樂更新剩餘資料! ===");
        }

        // Each entry in this packet has three ints and no prize or price, so those values are
        // carried over from the existing lobby data.
        int total_num = prt.readInt();

        int  [] info1 = new int  [total_num];
        int  [] info2 = new int  [total_num];
        int  [] info3 = new int  [total_num];

        for(int i=0; i<total_num; i++)
        {
            info1[i] = prt.readInt();
            info2[i] = prt.readInt();
            info3[i] = prt.readInt();
        }

        int   [] own   = new int   [total_num];
        double[] prize = new double[total_num];
        double[] price = new double[total_num];
        // The old id array is captured before it is overwritten, so prize and price can be looked
        // up by card id. For example, with old ids [5, 7] and new ids [7, 9], id 7 is found at idx
        // 1 and copies that index's prize and price. Id 9 is not found and keeps the default 0.0
        // for both.
        int   [] oldID = _scratchLobbyData.lobbyAllScratchID;

        for(int i=0; i<total_num; i++)
        {
            own[i] = info3[i];
            // A null id array, as before any lobby packet arrives, is treated the same as an id
            // that is not found.
            int idx = (oldID == null) ? -1 : Array.IndexOf(oldID, info1[i]);
            if(idx >= 0)
            {
                prize[i] = _scratchLobbyData.lobbyAllScratchMaxprize[idx];
                price[i] = _scratchLobbyData.lobbyAllSalePrice[idx];
            }
        }

        // As in setScratchLobbyData, whole arrays are swapped in and the count is reset. Cards
        // absent from this update drop out.
        _scratchLobbyData.lobbyTotalNum = total_num;
        _scratchLobbyData.lobbyAllScratchID        = info1;
        _scratchLobbyData.lobbyAllScratchOwn       = own;
        _scratchLobbyData.lobbyAllScratchMaxprize  = prize;
        _scratchLobbyData.lobbyAllSalePrice        = price;

        if(cs_scratch_main.getInstance != null)
        {
            cs_scratch_main.getInstance.setScratchLobbyData(_scratchLobbyData);
        }
    }
}

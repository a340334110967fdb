/*
 * Data holders for scratch cards: the lobby listing, per-bet prize data, the in-game store of
 * those records and a round result. scratchInGameData keeps a dictionary from bet value to
 * ScratchBetData, plus betBuffer, which lists each bet once in the order it was first added. Its
 * lookups return null or 0 for a bet that has not been set.
 */
using System.Collections.Generic;

public class scratchLobbyData
{
    public int lobbyTotalNum;
    public int[] lobbyAllScratchID;
    public int[] lobbyAllScratchOwn;
    public double[] lobbyAllScratchMaxprize;
    public double[] lobbyAllSalePrice;
}

public class ScratchBetData
{
    public uint bet;
    public int amount;
    public int cumulation;
    public int totalPrize;
    public int[] prizeType;
    /// <summary>
    /// Read together with prizeType, position by position, using totalPrize as the count of
    /// entries.
    /// </summary>
    public double[] scratchPrize;
}

public class scratchInGameData
{
    public int scratchID;
    public int totalBet;
    /// <summary>
    /// A bet is appended only the first time setBetData sees it; later updates neither reorder nor
    /// duplicate it.
    /// </summary>
    public List<uint> betBuffer = new List<uint>();
    Dictionary<uint, ScratchBetData> betDataDic = new Dictionary<uint, ScratchBetData>();

    public void setBetData(uint bet, int amount, int cumulation, int totalPrize, int[] prizeType, double[] scratchPrize)
    {
        // An existing record is reused, so callers already holding it through getBetData see the
        // new values.
        ScratchBetData data = (betDataDic.ContainsKey(bet)) ? betDataDic[bet] : new ScratchBetData();

        data.bet = bet;
        data.amount = amount;
        data.cumulation = cumulation;
        data.totalPrize = totalPrize;

        // The arrays are stored by reference, so later changes to the caller's arrays show up
        // here.
        data.prizeType = prizeType;
        data.scratchPrize = scratchPrize;

        if (betDataDic.ContainsKey(bet))
        {
            betDataDic[bet] = data;
            
        }
        else
        {
            betDataDic.Add(bet, data);
            betBuffer.Add(bet);
        }
    }

    public ScratchBetData getBetData(uint bet)
    {
        if (!betDataDic.ContainsKey(bet))
            return null;

        return betDataDic[bet];
    }

    /// <summary>
    /// Unknown bets are ignored rather than added; only amount and cumulation change.
    /// </summary>
    public void updateBetData(uint bet, int amount, int cumulation)
    {
        if (!betDataDic.ContainsKey(bet))
            return;

        ScratchBetData data = betDataDic[bet];
        data.amount = amount;
        data.cumulation = cumulation;
        betDataDic[bet] = data;
    }

    public double[] getPrize(uint bet)
    {
        if (!betDataDic.ContainsKey(bet))
            return null;

        ScratchBetData data = betDataDic[bet];

        return data.scratchPrize;
    }

    public double getPrize(uint bet, int type)
    {
        // Type 0 short-circuits to 0. Otherwise the first match among the first totalPrize entries
        // wins: with prizeType {3, 5} and scratchPrize {100, 500}, type 5 returns 500.
        if (type == 0 || !betDataDic.ContainsKey(bet))
            return 0;
        
        ScratchBetData data = betDataDic[bet];

        for (int i = 0; i < data.totalPrize; i++)
            if (data.prizeType[i] == type)
                return data.scratchPrize[i];

        return 0;
    }

    public int getPrizeType(uint bet, double pirze)
    {
        // This is the reverse lookup and uses exact double equality. With the arrays above, 500
        // returns 5, while 0 or an unmatched amount returns 0.
        if (pirze == 0 || !betDataDic.ContainsKey(bet))
            return 0;

        ScratchBetData data = betDataDic[bet];
        for (int i = 0; i < data.totalPrize; i++)
            if (data.scratchPrize[i] == pirze)
                return data.prizeType[i];

        return 0;
    }
    
    public void clear()
    {
        // Both collections are cleared together so betBuffer and the dictionary stay in step.
        betBuffer.Clear();
        betDataDic.Clear();
    }
}

public class scratchResultData
{
    public int id;
    public uint bet;
    public int amount;
    public int cumulation;
    public int freeNum;
    public int totalPrize;
    public int[] prizeType;
}

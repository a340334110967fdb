/*
 * Holds paged past-result records as parallel lists with one entry per record, plus year, month
 * and page counters; the constructor and LotteryInfo have empty bodies, so callers fill the public
 * fields directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cs_lottery_past_results {
    public int nYear;
    public int nMonth;
    public int nTotalPage;
    public int nNowPage;
    public int numNum;
    public int nDataInPage;

    //每筆數據的數據
    public List<Int64> lotteryTime = new List<Int64>();
    public List<Int64> gold = new List<Int64>();
    public List<int[]> num = new List<int[]>();
    public List<int[]> player = new List<int[]>();
    public List<Int64[]> totalGold = new List<Int64[]>();       //開獎總下注額

    public cs_lottery_past_results() {
    }
    public void LotteryInfo() {

    }
}

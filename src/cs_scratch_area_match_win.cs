/*
 * Fills matching-style scratch areas. On a win, the winning value (money for type 0, symbol for
 * type 1) appears in exactly target_num cells and random non-winning values fill the rest.
 * setAreaResult decides the layout, and setRandomResult draws each filler value from _contents,
 * rejecting any value that would itself reach target_num copies.
 */
using UnityEngine;

/// <summary>
/// 對獎式(金額), 對獎式(圖案)
/// </summary>
public class cs_scratch_area_match_win : cs_scratch_area_base
{
    public cs_scratch_area_match_win() { }

    public override void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum)
    {
        base.init(card_root, plate, areaNum, contents, contentsNum);
    }

    /// <summary>
    /// 確認是否是贏得獎項
    /// </summary>
    /// <param name="area"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    protected override bool checkIsWinSymbol(ScratchAreaInfo area, double result)
    {
        bool isWin = false;
        // Type 0 compares against the money and type 1 against the symbol. Any other type never
        // wins.
        if (area.type == 0 && result == area.win_money)
            isWin = true;

        if (area.type == 1 && result == area.win_type)
            isWin = true;

        return isWin;
    }

    /// <summary>
    /// 設定區塊內容
    /// </summary>
    /// <param name="area"></param>
    protected override void setAreaResult(ScratchAreaInfo area)
    {
        if (area.win_money != 0)
        {
            for (int i = 0; i < area.obj_num; i++)
            {
                // The first target_num cells get the winning value, and the remaining cells get
                // random non-winning values.
                if (i < area.target_num)
                {
                    if (area.type == 0)
                        area.resultList.Add(area.win_money);
                    else if (area.type == 1)
                        area.resultList.Add(area.win_type);
                }
                else
                {
                    setRandomResult(area);
                }
            }
        }
        else // 未中獎
        {
            // When every cell is a target cell on a losing card, the cells get placeholders
            // instead of random values: 0 for money and 999 for symbols.
            if (area.target_num == area.obj_num) // 隱獎中發光模式
            {
                for (int i = 0; i < area.target_num; i++)
                {
                    if (area.type == 0)
                        area.resultList.Add(0);
                    else
                        area.resultList.Add(999);
                }
            }
            else
            {
                for (int i = 0; i < area.obj_num; i++)
                {
                    setRandomResult(area);
                }
            }
        }
    }

    /// <summary>
    /// 設定亂數結果，並確認是否沒有中獎
    /// </summary>
    /// <param name="area"></param>
    protected override void setRandomResult(ScratchAreaInfo area)
    {
        if (area.type == 0)
        {
            double rand = _contents[UnityEngine.Random.Range(0, _content_count)];
            // Rejects 0, the winning amount, and any amount already placed target_num - 1 times.
            while (rand == 0 || (rand == area.win_money || isRandomMoneyOverCount(area, rand)))
            {
                rand = _contents[UnityEngine.Random.Range(0, _content_count)];
            }

            area.resultList.Add(rand);
        }
        else
        {
            double rand = _contents[UnityEngine.Random.Range(0, _content_count)];
            // For symbols, 0 is not rejected; only the winning symbol and over-count values are.
            while (rand == area.win_type || isRandomMoneyOverCount(area, rand))
            {
                rand = _contents[UnityEngine.Random.Range(0, _content_count)];
            }

            area.resultList.Add(rand);
        }
    }

    /// <summary>
    /// 如果已經有一個下標放入獎項了就不能再放另一個獎項
    /// </summary>
    /// <param name="area"></param>
    /// <param name="random"></param>
    /// <returns></returns>
    private bool isRandomMoneyOverCount(ScratchAreaInfo area, double random)
    {
        int number = 0;
        for (int i = 0; i < area.resultList.Count; i++)
        {
            double result = area.resultList[i];
            if (result == random)
                number++;
        }

        // Example: with target_num 3 and two equal values already placed, the count is 2 >= 2, so
        // a third copy is refused. A filler value never completes a match.
        if (number >= area.target_num - 1)
            return true;

        return false;
    }
}

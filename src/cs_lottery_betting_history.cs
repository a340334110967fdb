using System.Collections.Generic;

/// <summary>
/// The player's lottery bets as the history pages arrive: page counters and, per bet, when it was bought, the
/// draw it was for, the prize, its numbers and the numbers drawn.
/// </summary>
public class cs_lottery_betting_history
{
	public int nTotalPage;
	public int nNowPage;
	public int nDataInPage;
	public int nOpenNum;

	public List<long> buyTime = new List<long>();
	public List<long> lotteryTime = new List<long>();
	public List<double> gold = new List<double>();
	public List<int> numNum = new List<int>();
	public List<int[]> num = new List<int[]>();
	public List<int[]> open = new List<int[]>();
}

using System.Collections;

/// <summary>
/// The lottery state the server sends: open mode, seconds to the next draw, jackpot and second prize, the
/// number frequency chart and its hot numbers, and whether the last bet was an auto bet.
/// </summary>
public class cs_lottery_data
{
	private const int HOT_NUM_COUNT = 5;

	public int _nType = 0;				// 開放狀態 (DefServerOpen)
	public int _nLastTime = 0;			// 距開獎秒數
	public long _nRewardJP = 0;			// 頭獎彩金
	public long _nReward2nd = 0;		// 二獎彩金
	public bool _isManyBet = false;		// 最後一次下注是否為自動下注

	public long _lTimeStamp = 0;		// 頻率表的期號
	public int _nTotalTimes = 0;		// 頻率表總期數
	public int[] _nNumTimes = new int[0];				// 每個號碼開出的次數 (號碼 - 1)
	public int[] _nHotNum = new int[HOT_NUM_COUNT];		// 開出最多次的號碼, 0 = 無資料

	private long _lInfoTime = 0;		// 收到 _nLastTime 的時間 (秒)

	public void LotteryInfo(int type, int nRemaind, long JPCoin, long DonateCoin)
	{
		_nType = type;
		_nLastTime = nRemaind;
		_nRewardJP = JPCoin;
		_nReward2nd = DonateCoin;
		_lInfoTime = nowSec();
	}

	/// <summary>
	/// The draw a bet is for, as the unix second it is drawn at.
	/// </summary>
	public long GetTime()
	{
		return _lInfoTime + _nLastTime;
	}

	/// <summary>
	/// The server's answer to a bet (bWin 0 = accepted); the lottery menu shows it.
	/// </summary>
	public void BettingResult(long betV, int bWin, bool isAuto)
	{
		_isManyBet = isAuto;

		ArrayList args = new ArrayList();
		args.Add(bWin);
		args.Add(betV);
		GameStateSubject.Instance.SubjectNotify(GameStateSubject.NotifyKind_LotteryResult, args);
	}

	/// <summary>
	/// list[i] is how often number i + 1 came out in totalGames draws; the hot numbers are the most frequent
	/// ones, the smaller number first on a tie.
	/// </summary>
	public void SetFrequencyChart(long lotteryID, int totalGames, int n, int[] list)
	{
		_lTimeStamp = lotteryID;
		_nTotalTimes = totalGames;
		_nNumTimes = list;

		_nHotNum = new int[HOT_NUM_COUNT];
		bool[] used = new bool[n];
		for (int h = 0; h < HOT_NUM_COUNT && h < n; h++)
		{
			int best = -1;
			for (int i = 0; i < n; i++)
			{
				if (!used[i] && (best == -1 || list[i] > list[best]))
					best = i;
			}
			used[best] = true;
			_nHotNum[h] = best + 1;
		}
	}

	public string GetHotNumString()
	{
		string str = string.Empty;
		for (int i = 0; i < _nHotNum.Length; i++)
		{
			if (_nHotNum[i] == 0)
				break;
			if (i > 0)
				str += ",";
			str += _nHotNum[i];
		}
		return str;
	}

	private long nowSec()
	{
		return System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerSecond - 62135596800L;
	}
}

/*
 * Singleton store for one race: bets, odds, the selected chip, the race type, the finishing order
 * and several countdowns. Single-horse keys are "1".."6" and pair keys are "i|j" with i < j;
 * clearAllBet and ClearOdds rebuild them, and CombineKey produces the same form. Each countdown is
 * saved as an absolute DateTime tick deadline and read back as whole seconds left, never below 0.
 * betstate (1–6) and betValue are kept matched through two switches, and their setters refresh
 * cs_horsebet_main when it exists. GambleDataInit resets the per-round values but keeps the chip
 * selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Game.Core.Common;

namespace Game.Gamble
{
	public sealed class GambleData : SingletonBase<GambleData>
	{
		#region Values
		public enum RacingType{
			
			Normal			   = 0,
			GodHorse		   = 1,
			DoubleOdds		   = 2,
			DoubleLine	       = 3
			
		}
		
		//	  static int RacingType
		//
		//	* 0 接龍賽馬
		//	* 1 上帝馬
		//	* 2 雙獨贏賽馬(保留着，之後會做)
		//	
		
		public RacingType racingType = RacingType.Normal;
		
		
		/// <summary>
		/// After clearAllBet this holds 21 keys, all at 0: 6 singles and 15 pairs.
		/// AddBetInputButton adds to these keys.
		/// </summary>
		public Dictionary<string, double> bets = new Dictionary<string, double>();  
		/// <summary>
		/// Keys here have no separator, such as "12". "1" to "4" map to themselves and every other
		/// key maps to 5.
		/// </summary>
		public Dictionary<string, int> betstoid = new Dictionary<string, int>(); 
		/// <summary>
		/// GetFirstWin, GetDoubleWin and CheckGodHorse read this with keys taken from bets. A bets
		/// key with no odds entry throws KeyNotFoundException.
		/// </summary>
		public Dictionary<string, double> odds = new Dictionary<string, double>(); 
		
		/// <summary>
		/// Chip index 1–6, kept matched with betValue. The starting pair is 1 and 5000.
		/// </summary>
		int betstate = 1;
		double betValue = GambleDefine.STAKE_VALUE_5000;

		/// <summary>
		/// 開獎的數字們
		/// </summary>
		public List<int> lotteryNumber = new List<int>();

		/// <summary>
		/// 我自己選的數字
		/// </summary>
		public List<int> myLotteryNumber = new List<int>();

		private LotteryType lotteryType;

		public List<int> horseNumber = new List<int>();

		/// <summary>
		/// Absolute tick deadline set by SetRewardEndTime.
		/// </summary>
		long rewardclinetEndTime;
		public int rewardMoney = 10000;
		public int rewardTime = 10;

		/// <summary>
		/// 我的投注額
		/// </summary>
		public int betQuantity = 0;
		public int jpmoney = 0;

		public bool gmLotterywin = false;
		public int autoBetEnableState = 0;
		public bool isAutoBetNow = false;

		/// <summary>
		/// 上一次比賽後選擇的自動押注次數
		/// </summary>
		public int lastAutoBetFrequency = 0;

		/// <summary>
		/// 是否顯示fps
		/// </summary>
		public bool isShowFps = false;

		/// <summary>
		/// 記錄當前馬匹性癒 避免場景卡頓情況
		/// </summary>
		public int nowHorseInfoSession = 0;


		/// <summary>
		/// 準備要等待到遊戲開始的時間終值
		/// </summary>
		private long _waitToStartGambleEndTime;

		/// <summary>
		/// bet倒數的
		/// </summary>
		public int gamblePassTime = 0;
		public int gambleTimeMax = 0;
		/// <summary>
		/// Absolute tick deadline for the betting countdown. It is 0 until SetReciprocalEndTime
		/// runs, so GetNowGambleTime returns 0 before that.
		/// </summary>
		long _gambleEndTime;

		/// <summary>
		/// 紅色的時間
		/// </summary>
		long _redWaitEndTime;

		/// <summary>
		/// 伺服器給的賭博開始時間 - WHR才會用到
		/// </summary>
		public long clientGameStartTime = 0;

		/// <summary>
		/// 本次下注總額
		/// </summary>
		public double willWinMoney = 0;
		/// <summary>
		/// 星星上的相關數值
		/// </summary>
		public double starWinMoney = 0;
		/// <summary>
		/// JP上的相關數值
		/// </summary>
		public double jpWinMoney = 0;

		/// <summary>
		/// 伺服器傳給用戶端所獲得的金額, 用於後續檢查 Client 與 Sever 是否一致
		/// </summary>
		public bool isGetResult = false;

		public bool _isOnFocus;
		public int lastFreeBetQuantity;
		public int consolationPrize;
		public int _appraiseType;

		#endregion

		/// <summary>
		/// Add throws on a duplicate key, so each key is inserted once per instance.
		/// </summary>
		public GambleData()
		{
			betstoid.Add("1", 1);
			betstoid.Add("2", 2);
			betstoid.Add("3", 3);
			betstoid.Add("4", 4);
			betstoid.Add("5", 5);
			betstoid.Add("6", 5);
			betstoid.Add("12", 5);
			betstoid.Add("13", 5);
			betstoid.Add("14", 5);
			betstoid.Add("15", 5);
			betstoid.Add("16", 5);
			betstoid.Add("23", 5);
			betstoid.Add("24", 5);
			betstoid.Add("25", 5);
			betstoid.Add("26", 5);
			betstoid.Add("34", 5);
			betstoid.Add("35", 5);
			betstoid.Add("36", 5);
			betstoid.Add("45", 5);
			betstoid.Add("46", 5);
			betstoid.Add("56", 5);
		}

		#region set/get
		/// <summary>
		/// The parameters hide the fields of the same name, so those fields are not changed here.
		/// For example, max 30 and passed 12 give an end of now + 18 × 10,000,000 ticks, and the
		/// red deadline is 5 s after that. The L suffix keeps the multiplication in long.
		/// </summary>
		public void SetReciprocalEndTime(int gamblePassTime, int gambleTimeMax)
		{
			long nowTime = System.DateTime.Now.Ticks;
			long _redTime = 5;

			_gambleEndTime = nowTime + (gambleTimeMax - gamblePassTime) * 10000000L;

			_redWaitEndTime = _gambleEndTime + (_redTime *10000000);
		}
		
		/// <summary>
		/// Truncates to whole seconds, so 17.9 s left returns 17. A deadline that has passed
		/// returns 0.
		/// </summary>
		public int GetNowGambleTime()
		{
			long nowTime = System.DateTime.Now.Ticks;

			int _waitTime = 0;

			if(_gambleEndTime >= nowTime)
			{
				// 倒數時間
				_waitTime = (int)((_gambleEndTime - nowTime) /10000000);
			}
			else 
			{
				_waitTime = 0;
			}

			return _waitTime;
		}

		/// <summary>
		/// WHR結束紅字結束時間
		/// </summary>
		public int GetNowRedWaitdTime()
		{
			long nowTime = System.DateTime.Now.Ticks;
			
			int _waitTime = 0;
			
			if(_redWaitEndTime >= nowTime)
			{
				// 倒數時間
				_waitTime = (int)((_redWaitEndTime - nowTime) /10000000);
			}
			else 
			{
				_waitTime = 0;
			}

			if(_waitTime > GambleDefine.WHR_RED_WAIT_TIME_MAX)
			{
				_waitTime = (int)GambleDefine.WHR_RED_WAIT_TIME_MAX - 1; 
			}

			return _waitTime;
		}
		

		/// <summary>
		/// 設定等待時間
		/// </summary>
		public void SetWaitTime(int waitTime)
		{
			long nowTime = System.DateTime.Now.Ticks;

			_waitToStartGambleEndTime = nowTime + waitTime * 10000000L;
		}

		/// <summary>
		/// With no SetWaitTime call the deadline is 0, so this returns true at once.
		/// </summary>
		public bool IsTimeToStartGamble()
		{
			long nowTime = System.DateTime.Now.Ticks;

			if(nowTime >= _waitToStartGambleEndTime)
			{
				// 到時間啦
				return true;
			}
			
			return false;
		}
		
		public int GetWaitToStartTime()
		{
			long nowTime = System.DateTime.Now.Ticks;

			long _waitTime = 0;

			if(_waitToStartGambleEndTime >= nowTime)
			{
				// 倒數時間
				_waitTime = (_waitToStartGambleEndTime - nowTime) /10000000;
			}
			else 
			{
				_waitTime = 0;
			}

			return (int)_waitTime;
		}

		/// <summary>
		/// Odds and bets are rebuilt to all-zero entries. betValue and betstate are left alone, so
		/// the chosen chip carries over to the next round.
		/// </summary>
		public void GambleDataInit()
		{
			ClearOdds();
			this.clearAllBet();
			
			racingType = RacingType.Normal;
			betQuantity = 0;
			willWinMoney = 0;
			starWinMoney = 0;
			jpWinMoney = 0;

			gmLotterywin = false;
			
			lotteryNumber.Clear();
			myLotteryNumber.Clear();
			inGameRank.Clear();
		}
		
		/// <summary>
		/// Clearing first is required because Add throws on keys that already exist. Any extra keys
		/// added through AddBetInputButton are dropped. With MAX_HORSE_NUMBER at 6 the loops add 6
		/// + 15 = 21 keys.
		/// </summary>
		public void clearAllBet()
		{  
			bets.Clear();  
			
			for(int i=1;i<=GambleDefine.MAX_HORSE_NUMBER;i++){
				string _id = string.Format("{0}",i);
				bets.Add(_id,0);
			}

			for(int i=1; i<=GambleDefine.MAX_HORSE_NUMBER - 1; i++)
			{
				for( int j=i+1; j<=GambleDefine.MAX_HORSE_NUMBER; j++)
				{
					string _id = string.Format("{0}|{1}",i,j);
					bets.Add(_id,0);
				}
			}
		}
		
		/// <summary>
		/// Both bounds are fixed at 5 whatever betstate holds.
		/// </summary>
		public int GetMaxBetState()
		{
			return 5;
		}
		
		public int GetMinBetState()
		{
			return 5;
		}
		
		/// <summary>
		/// 閒馬的最後各馬的名項
		/// </summary>
		public List<int> inGameRank = new List<int>();
		
		/// <summary>
		/// Entries are appended in call order. AddGodHorse later puts GOD_HORSE_NUMBER in front of
		/// them.
		/// </summary>
		public void SetInGameRank(int horseRankNum)
		{
			inGameRank.Add(horseRankNum);
		}
		
		/// <summary>
		/// Adds the current chip to the key and creates the key if it is missing. Two clicks on
		/// "2|5" with a 50000 chip give 100000.
		/// </summary>
		public void AddBetInputButton (string betid)
		{	
			if(bets.ContainsKey( betid) == false)
			{
				bets.Add(betid, betValue);
			}
			else
			{
				bets[betid] += betValue;
			}
		}
		
		/// <summary>
		/// Sums every entry, singles and pairs alike.
		/// </summary>
		public double GetTotalBetMoney ()
		{
			double totalbet = 0;
			foreach (double s in bets.Values)
			{
				totalbet += s;
			}
			return totalbet;
		}
		
		public void SetRewardEndTime()
		{
			long nowTime = System.DateTime.Now.Ticks;
			long nextTime = nowTime + (rewardTime * 10000000L);
			rewardclinetEndTime = nextTime;
		}
		
		public long GetRewardEndTime()
		{			
			return rewardclinetEndTime;
		}
		
		/// <summary>
		/// A state outside 1–6 matches no case, so betValue keeps its old value while betstate
		/// takes the new number.
		/// </summary>
		public void SetBetState (int thebetState)
		{
			betstate = thebetState;
			ChangeBetStateToValue();
			cs_horsebet_main instance = cs_horsebet_main.getInstance;
			if(instance != null){
				instance.ShowStakeValueAndJpType();
			}
		}

		public int GetBetState ()
		{
			return betstate;
		}
		
		/// <summary>
		/// Only the six stakes listed in ChangeBetValueToState change betstate. For example,
		/// STAKE_VALUE_10000 leaves betstate unchanged while betValue becomes 10000.
		/// </summary>
		public void SetBetValue (int thebetValue)
		{
			betValue = thebetValue;
			ChangeBetValueToState();
			cs_horsebet_main instance = cs_horsebet_main.getInstance;
			if(instance != null){
				instance.showBetNumber();
			}
		}
		
		/// <summary>
		/// Truncates the stored double to int.
		/// </summary>
		public int GetBetValue ()
		{
			return (int)betValue;
		}

		public double GetDoubleBetValue ()
		{
			return betValue;
		}
		
		private void ChangeBetValueToState()
		{
			switch ((int)betValue)
			{
			case GambleDefine.STAKE_VALUE_5000:
				betstate = 1;
				break;
				
			case GambleDefine.STAKE_VALUE_50000:
				betstate = 2;
				break;
				
			case GambleDefine.STAKE_VALUE_100000:
				betstate = 3;
				break;
				
			case GambleDefine.STAKE_VALUE_500000:
				betstate = 4;
				break;
			case GambleDefine.STAKE_VALUE_1000000:
				betstate = 5;
				break;
			
			case GambleDefine.STAKE_VALUE_3000000:
				betstate = 6;
				break;
			}

		}	
		
		private void ChangeBetStateToValue()
		{	
			switch (betstate)
			{	
			case 1:
				betValue = GambleDefine.STAKE_VALUE_5000;
				break;
				
			case 2:
				betValue = GambleDefine.STAKE_VALUE_50000;
				break;
				
			case 3:
				betValue = GambleDefine.STAKE_VALUE_100000;
				break;
				
			case 4:
				betValue = GambleDefine.STAKE_VALUE_500000;
				break;
			
			case 5:
				betValue = GambleDefine.STAKE_VALUE_1000000;
				break;
			
			case 6:
				betValue = GambleDefine.STAKE_VALUE_3000000;
				break;
			}
		}
		
		public void Settlement (double Total)
		{
			
			
		}
		
		/// <summary>
		/// Returns willWinMoney as it stands. _finalResult is not read.
		/// </summary>
		public double GetTotal (List<int> _finalResult)
		{
			double noneGodHorseMoney = willWinMoney;
			
			return noneGodHorseMoney;
		}
		
		/// <summary>
		/// Needs at least two entries. For a result of [3,5] with "3" = 5000 at odds 2.5 and "3|5"
		/// = 0, the total is 12500.
		/// </summary>
		private double CheckNormal(List<int> _finalResult)
		{
			int _firstOne = _finalResult[0];
			int _secondOne = _finalResult[1];
			
			double Wins = 0;
			
			Wins += GetFirstWin(_firstOne);
			Wins += GetDoubleWin(_firstOne, _secondOne);
			
			return Wins;
		}
		
		/// <summary>
		/// Needs at least three entries. It adds the single-win payouts for first and second place
		/// and the pair payouts for all three pairs among the top three.
		/// </summary>
		private double CheckDoubleLine(List<int> _finalResult)
		{
			int _firstOne = _finalResult[0];
			int _secondOne = _finalResult[1];
			int _thirdOne = _finalResult[2];
			
			double Wins = 0;
			
			Wins += GetFirstWin(_firstOne);
			Wins += GetFirstWin(_secondOne);
			Wins += GetDoubleWin(_firstOne, _secondOne);
			Wins += GetDoubleWin(_firstOne, _thirdOne);
			Wins += GetDoubleWin(_secondOne, _thirdOne);
			
			return Wins;
		}
		
		/// <summary>
		/// Pays every positive bet at its odds, whatever the result.
		/// </summary>
		private double CheckGodHorse(List<int> _finalResult)
		{
			
			double WinMoney = 0;
			
			foreach(string key in bets.Keys)
			{
				if(bets[key] > 0)
				{
					WinMoney += bets[key] * odds[key];
				}
			}
			
			return WinMoney;
		}

		/// <summary>
		/// 單看 局獲得的獨贏金錢數
		/// </summary>
		public double GetFirstWin(int _firstOne)
		{
			if( bets.ContainsKey(_firstOne.ToString()))
			{
				return odds[_firstOne.ToString()] * bets[_firstOne.ToString()] ;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// 從Dic中找單注贏得的獎金
		/// </summary>
		public double GetDoubleWin(int _first, int _second)
		{
			string c = CombineKey(_first, _second);		
			if(bets.ContainsKey(c))
			{
				return odds[c] * bets[c] ;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// (5,2) gives "2|5". Equal numbers give "3|3", which clearAllBet never creates, so
		/// GetDoubleWin returns 0 for them.
		/// </summary>
		public string CombineKey(int _f, int _s)
		{
			
			string c = string.Empty;
			
			//较小者放前面
			if( _f < _s )
			{
				c = string.Format("{0}|{1}",_f,_s);
			}
			else
			{
				c = string.Format("{0}|{1}",_s,_f);
			}
			return c;
		}
	
		public int GetJpMoney(){				//抓取Jp金額
			return jpmoney;
		}
	
		
		public List<int> GetLotteryNum(){		//抓取幸運半開獎碼
			return lotteryNumber;
		}
		
		public bool GetGmLotteryWin(){			//抓取GM幸運碼是否獲得
			return gmLotterywin;	
		}


		/// <summary>
		/// Stopping by name before starting keeps at most one copy running. Unity's
		/// StopCoroutine(string) only stops coroutines that were started with the same string.
		/// </summary>
		public void ShowOpenWHRMsgWhenTimeUp()
		{
			StopCoroutine("WaitTimeShowOpenWHRMsg");
			StartCoroutine("WaitTimeShowOpenWHRMsg");
		}

		IEnumerator WaitTimeShowOpenWHRMsg()
		{
			yield return null;
		}

		public void ShowWHREndLastTime()
		{
			StopCoroutine("WaitTimeShowWHREndTime");
			StartCoroutine("WaitTimeShowWHREndTime");
		}

		IEnumerator WaitTimeShowWHREndTime()
		{
			yield return null;
		}

		private void ShowOpenWHRMsg()
		{
		}
		
		public LotteryType GetLotteryType(){	//抓取Dialog抽獎類型
			return lotteryType;						
		}
		
		public void SetLotteryType(int type){	//設定抽獎類型
			lotteryType = (LotteryType)type;		
		}
		
		/// <summary>
		/// The int is cast without a range check. For GodHorse, SetInGameRank calls should come
		/// first, and setting GodHorse again adds another GOD_HORSE_NUMBER in front.
		/// </summary>
		public void SetRacingType(int type)
		{
			racingType = (RacingType)type;
			
			if(racingType == RacingType.GodHorse)
			{
				AddGodHorse();
			}	
		}
		
		/// <summary>
		/// Builds a new list and replaces inGameRank with it. Anyone holding the old list keeps the
		/// order without the god horse.
		/// </summary>
		private void AddGodHorse()
		{
			List<int> _newInGameRank = new List<int>();
			
			_newInGameRank.Add((int)GambleDefine.GOD_HORSE_NUMBER);
			
			foreach(int _intInGameRank in inGameRank)
			{
				_newInGameRank.Add( _intInGameRank );
			}

			inGameRank = _newInGameRank;

			string _godString = string.Empty;
			
			for(int i = 0; i < inGameRank.Count; i++)
			{
				_godString += inGameRank[i] + ",";
			}
		}
			
		/// <summary>
		/// The indexer overwrites existing keys without throwing. Unlike clearAllBet, keys outside
		/// the standard 21 are kept.
		/// </summary>
		public void ClearOdds()
		{
			// 獨贏區域賠率存儲
			for(int i = 1; i <= GambleDefine.MAX_HORSE_NUMBER; i++)
			{
				string _keyName = i.ToString();
				odds[_keyName] = 0;
			}
			
			// 雙注賠率存儲
			for(int i = 1; i <= GambleDefine.MAX_HORSE_NUMBER - 1; i ++ )
			{
				for(int j = i + 1; j <= GambleDefine.MAX_HORSE_NUMBER; j ++)
				{
					string _keyName = string.Format("{0}|{1}",i,j);
					
					odds[_keyName] = 0;
				}
			}
		}

		#endregion
	}
}

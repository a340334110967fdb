/*
 * Sets up a round-by-round bonus where the base class's story number picks how many rounds are
 * played and whether the last one fails. InitScoreToContainer sets the win/lose flags first,
 * because SetScoreList sizes its split from the success count computed there. Scores for the
 * successful rounds go into the base class's container, and whatever is left of the total becomes
 * the fail score. IsSuccess and GetScore read results by round index.
 */
using UnityEngine;

public class cs_BonusRewardLuckyGreen : cs_BonusRewardBase {
	int _totalRound;
	int _totalSuccessRound;
	int _failScore;
	bool[] _resultArray;

    private int _falseNum = 1;

    public cs_BonusRewardLuckyGreen(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) : base(gameLevel, gamePlay, rewardParams, maxContainerNum) {
	}

	public int GetTotalRound {
		get {
            return _totalRound;
        }
	}

	public int GetTotalSuccessRound {
		get {
            return _totalSuccessRound;
        }
	}

	public int GetFailScore {
		get {
            return _failScore;
        }
	}

	protected override void InitScoreToContainer()
    {
        SetResoultValue();
		SetScoreList ();
	}

	void SetResoultValue()
    {
        switch(GetGameStoryID())
        {
            case 1:
                _totalRound = 2;
                break;

            case 2:
                _totalRound = 3;
                break;

            case 3:
                _totalRound = 4;
                break;

            case 4:
                _totalRound = 4;
                // Only story 4 has no failed round, so its success count equals its round count.
                _falseNum = 0;
                break;
        }


        _resultArray = new bool[_totalRound];

        // In stories 1 to 3 every round is a success except the last.
        for (int i = 0; i < _totalRound; i++)
        {
            _resultArray[i] = true;
            if (GetGameStoryID() != 4 && i == _totalRound-1)
            {
                _resultArray[i] = false;
            }
        }
        _totalSuccessRound = _totalRound - _falseNum;

    }

    void SetScoreList()
    {
        int avgScore = 0;

        if (GetGameStoryID() == 4)
        {
            avgScore = GetTotalScore() / 4;
        }
        else
        {
            // Outside story 4 the average is twice total/(2*successes+1), so each success gets
            // about two shares and the failure about one. Example: story 2 with a total of 1000
            // has 2 successes and an average of 400, leaving a fail score near 200.
            avgScore = (int)(GetTotalScore() / ((_totalSuccessRound * 2f)+1f) *2f);
        }
        Debug.LogError("劇本 = "+ GetGameStoryID()+ "  ,總分() = "+ GetTotalScore()+ "   ,avgScore = "+ avgScore);

        int ratePercent = 30;
        int size = _totalSuccessRound;

        int[] ary = new int[size];
        int i;
        float total = 0;
        float temp = 0;
        Debug.LogError("RandomIntBy(-ratePercent, ratePercent) = "+ RandomIntBy(-ratePercent, ratePercent));
        // 固定抽法
        for (i = 0; i < size; ++i)
        {
            temp = 0;

            if (i != size - 1)
            {
                // 介於 -ratePercent ~ ratePercent 間，且不含ratePercent
                temp = avgScore * RandomIntBy(-ratePercent, ratePercent) * 0.01f;
            }

            // Each offset is added here and taken back from the next entry, and the last entry has
            // none. The entries therefore sum to about size times the average, apart from
            // truncation by the int casts.
            ary[i] = (int)(avgScore + temp - total);
            total = temp;
        }

        // 亂抽法
        for (i = size; i < ary.Length; ++i)
        {
            // 介於 -ratePercent ~ ratePercent 間，且不含ratePercent
            temp = avgScore + RandomIntBy(-ratePercent, ratePercent) * 0.01f;
            ary[i] = (int)(avgScore + temp);
        }

        // 固定出的總量
        int totalScoreStock = 0;

        // 放到 _scoreContainer 容器裡
        for (i = 0; i < ary.Length; ++i)
        {
            _scoreContainer.Add(ary[i]);
            totalScoreStock += ary[i];
        }
        _failScore = GetTotalScore() - totalScoreStock;
        // Story 4 spreads the whole total over 4 successes, so only rounding is left over; a
        // negative leftover is clamped to 0.
        if (_failScore <= 0) _failScore = 0;

        for (i = 0; i < _scoreContainer.Count; ++i)
        {
            Debug.LogError("_scoreContainer_"+i + "   "+ _scoreContainer[i]);
        }
        Debug.LogError("_failScore" + _failScore);

    }

    public bool IsSuccess(int index)
    {
		if (index >= 0 && index < _totalRound) {
			return _resultArray [index];
		}
        return false;
    }

	public int GetScore(int index)
	{
		if (index >= 0 && index < _totalRound) {
			return _scoreContainer [index];
		}
		return 0;
	}
}

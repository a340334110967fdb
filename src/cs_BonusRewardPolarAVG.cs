/*
 * Splits the total into a sequence of floe scores for the polar bonus game. The constructor maps
 * gamePlay 1 to 4 to a jump limit of 4 down to 1. CreateScoreList then fills jumpLim + 1 entries
 * that add up exactly to the total. Each GetFloeRewardScore call hands out the next entry and
 * credits it to the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_BonusRewardPolarAVG : cs_BonusRewardBase {

    private Dictionary<string, int> _scriptDic;

    private const float _JumpRandRate = 0.45f;
    private const float _MinFakeRandRate = 0.2f;
    private const float _MaxFakeRandRate = 0.8f;

    private int _preScore = 0;
    private int _script; // 玩法
    private int _baseScore; // 總team score
    private int _floeScore; // 單跳分數
    private int _rewardScore; // 遊戲分到的分數
    private int _jumpNum = 0; // 跳到哪裡

    private int _jumpLim;//跳的極限

    private List<int> _scoreList;//分數隨機列表

	public cs_BonusRewardPolarAVG(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	:base(gameLevel, gamePlay, rewardParams, maxContainerNum)
    {
        _scriptDic = new Dictionary<string,int>()
        {
            {"1" , 4},
            {"2" , 3},
            {"3" , 2},
            {"4" , 1},
        };

        _script = gamePlay;

        if (_scriptDic.ContainsKey(_script.ToString()))
        {
            _scoreList = new List<int>();

            _jumpLim = _scriptDic[_script.ToString()];
            _rewardScore = GetTotalScore();
            // Example: a total of 1000 with gamePlay 4 gives jumpLim 1 and a base score of 500.
            _baseScore = _rewardScore / (_jumpLim + 1);
            _floeScore = _baseScore;
            Debug.Log(string.Format("[PolarAVG] script({0}), jumpLim({1}),  reward({2}), base_score({3})",_script,_jumpLim,_rewardScore,_baseScore));
            CreateScoreList();
        }
        else
        {
            Debug.LogError(string.Format("key({0}) not in _scriptDic",_script.ToString()));
        }
	}

    

    private void CreateScoreList()
    {
        int _cumScore = 0;
        for (int i = 0; i <= _jumpLim; i++)
        {
            if (i != _jumpLim)
            {
                int _thisMax = (int)(_baseScore * _JumpRandRate);
                int _thisMin = (int)(_baseScore * (-_JumpRandRate));
                int _this = Random.Range(_thisMin, _thisMax);
                // Each entry adds its own offset and cancels the previous one, so the offsets
                // telescope. The last entry takes whatever is left. With base 500 the offset lies
                // from -225 to 224.
                int _thisScore = _baseScore + _this + _preScore * (-1);
                
                _preScore = _this;

                _cumScore = _cumScore + _thisScore;

                _scoreList.Add(_thisScore);
            }
            else
            {
                _scoreList.Add(_rewardScore - _cumScore);
            }
        }

        _scoreList.Sort();

        // After the ascending sort, every script except 1 moves the smallest entry to the end.
        // Script 1 keeps the list in ascending order.
        if (_script != 1)
        {
            int _thisScore = _scoreList[0];
            _scoreList.RemoveAt(0);
            _scoreList.Add(_thisScore);
        }
    }

    public int GetFloeRewardScore()
    {
        // Entries are handed out in list order, and there are jumpLim + 1 of them to hand out.
        int _thisScore = _scoreList[_jumpNum];
        AddPlayerGotScore(_thisScore);
        _jumpNum = _jumpNum + 1;
        return _thisScore;
    }

    public int GetScriptResult { get { return _scriptDic[_script.ToString()]; } private set { } }

    public int GetCumScore { get { return GetPlayerGotScore(); } private set { } }

    public int GetNearbyScore { get {         
        // A decoy value from 20% up to, but not including, 80% of the base score. For base 500
        // that is 100 to 399, since the integer Range excludes its maximum.
        int _thisMin = (int)(_floeScore * _MinFakeRandRate);
        int _thisMax = (int)(_floeScore * _MaxFakeRandRate);

        return Random.Range(_thisMin, _thisMax);
    } private set{} }
}

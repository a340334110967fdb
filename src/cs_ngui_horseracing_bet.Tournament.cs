/*
 * Handles the tournament side of the betting panel. It slides the tournament panel in and out,
 * places a ten-ticket random fast bet, and keeps the three ranking rows in _tournament_buf
 * current. updateRank sorts a ranking array and refills the rows, updatePrize pushes a new pool to
 * each row, and reSetTournamentbuf empties them. The three showTurnTournament methods and
 * delayTurnTournament form an endless tween loop that scrolls the rows through fixed vertical
 * slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;


public partial class cs_ngui_horseracing_bet : cs_ngui_base {

	/// <summary>
	/// Current slot of each row target, stored in reverse order: entry 2 belongs to target 0, entry
	/// 1 to target 1 and entry 0 to target 2.
	/// </summary>
	int[] _tournamentAniId = { 0, 1, 2 };
	Transform[] _tournamentTarget = new Transform[3];
	

	//新彩池
	Dictionary<int, Tournament_rankInfo> _tournament_buf = new Dictionary<int, Tournament_rankInfo>();
	

	public void autoShowTournametUI() {
        if (explainGroup.activeSelf) { hideExplainGroup(); }
        showTournamentAni();
	}
	#region btn tournament


	/// <summary>
	/// Grows the button to full scale over 0.5 seconds and activates it when the tween finishes.
	/// </summary>
	private void showBtnTournamet() {

        TweenParms parms = new TweenParms();
        parms.Prop("localScale", Vector3.one);
        parms.Ease(EaseType.Linear);
        parms.OnComplete(btnTournamentCallback);
        HOTween.To(_btn_tournament.transform, 0.5f, parms);
	}

    private void btnTournamentCallback() {
        _btn_tournament.SetActive(true);
    }
	/// <summary>
	/// Toggles the panel using isShow. Hiding slides the panel to x -1300 and shrinks the timer.
	/// Showing slides it to x -946, moves the help button and disables the horse book collider. The
	/// tournament button stays inactive until showTournamentAniCallback places it for the new
	/// state.
	/// </summary>
	private void showTournamentAni() {


        GameObject _obj = cs_horsebet_main.getInstance.getNguiTournamentInGame.panelGo;
		_btn_tournament.SetActive(false);

        if (isShow) {
            
            isShow = false;


            _go_timeTarget.transform.localPosition = new Vector3(126, 190, 0);
            _go_timeTarget.transform.localScale = new Vector3(0.6f, 0.6f, 1f);

            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", new Vector3(-1300, 0, 0));
            parms.Ease(EaseType.Linear);
            parms.OnComplete(showTournamentAniCallback);
            HOTween.To(_obj.transform, 0.5f, parms);
        }
        else {
            isShow = true;

            _btn_explainTarget.transform.localPosition = new Vector3(1350, -359, 0);
            _btn_horseBook.enabled = false;
            

            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", new Vector3(-946, 0, 0));
            parms.Ease(EaseType.Linear);
            parms.OnComplete(showTournamentAniCallback);
            HOTween.To(_obj.transform, 0.5f, parms);
        }



	}

    private void showTournamentAniCallback() {

        if (isShow) {
            _go_timeTarget.transform.localPosition = new Vector3(350, 138, 0);
            _go_timeTarget.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            _btn_tournament.transform.localPosition = new Vector3(362, -143, 0);

        }
        else {


            _btn_tournament.transform.localPosition = new Vector3(66, -143, 0);


            _btn_explainTarget.transform.localPosition = new Vector3(1209, -359, 0);
            _btn_horseBook.enabled = true;
        }

        _btn_tournament.SetActive(true);
    }



    /// <summary>
    /// Tweens the button to the same x that showTournamentAniCallback uses for the current isShow.
    /// </summary>
    private void showBtnTournament() {
        if (isShow) {
            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", new Vector3(362, -143, 0));
            parms.Ease(EaseType.EaseInOutQuad);
            HOTween.To(_btn_tournament.transform, 0.6f, parms);
        }
        else {
            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", new Vector3(66, -143, 0));
            parms.Ease(EaseType.Linear);
            HOTween.To(_btn_tournament.transform, 0.42f, parms);
        }
    }
	#endregion
	
	//final fast bet
	
	void showFastBetData() {


		// _arry_type lists the single keys 1 to 6 first, and only those six entries are used below
		// to tell single bets from pairs.
		int[] _arry_type = {1,2,3,4,5,6,        //單勝
			12, 13,14,15,16, 23,24,25,26, 34,35,36, 45,46, 56}; //雙贏
		
		int[] _alone = {1, 2, 3, 4, 5, 6};
		int[] _doubleWin = {12, 13,14,15,16,
			23,24,25,26, 34,35,36,
			45,46, 56};
		
		
		const int _betCount = 10;  //固定10張: 1組單勝+9組雙贏
		string[] _betManPaiArray = new string[_betCount];
		Dictionary<string, int> _overlapMap = new Dictionary<string, int>();
		
		
		// The single-win pick is counted in _overlapMap, so repeated picks merge into one entry
		// with a higher count.
		for (int i=0 ; i < 1 ; i++) { //單勝
			int _array_random = UnityEngine.Random.Range(0,6);
			int _horse = _alone[_array_random];
			_betManPaiArray[i] = _horse.ToString();
			
			//KEY去除重複
			if (_overlapMap.ContainsKey(_betManPaiArray[i]) == false) {
				_overlapMap.Add(_betManPaiArray[i], 1);
			} else {
				_overlapMap[_betManPaiArray[i]] ++;
			} }
		
		
		
		// The pair loop reuses _betManPaiArray slots 0 to 8 as scratch space; only _overlapMap
		// carries the picks forward.
		for (int i=0 ; i<9 ; i++) { //雙贏
			
			int _array_random = UnityEngine.Random.Range(0,15);
			int _horseNum = _doubleWin[_array_random];
			
			
			// A pair number such as 35 becomes the key 3|5, matching the bet board keys.
			_betManPaiArray[i] = string.Format("{0}|{1}", (_horseNum/10), (_horseNum%10));  //key改存horse1與horse2
			
			if (_overlapMap.ContainsKey(_betManPaiArray[i]) == false) {
				_overlapMap.Add(_betManPaiArray[i], 1);
			} else {
				_overlapMap[_betManPaiArray[i]] ++;
			} }
		
		
		
		// One entry per distinct pick, so the count sent is between 2 and 10, while the ticket
		// counts always add up to 10.
		int _realCount = _overlapMap.Count;
		var _arry_horseNum = new int[_realCount];
		var _arry_horseValue = new int[_realCount];
		
		int _tmp_mark = 0;
		
		int _stakeValue = (int)Game.Core.Common.SingletonBase<Game.Gamble.GambleData>.Instance.GetBetValue();        
        foreach (KeyValuePair<string, int> pair in _overlapMap) {
            if (pair.Value == 0) {
                continue;
            }

            if (pair.Key.Equals(_arry_type[0].ToString()) || pair.Key.Equals(_arry_type[1].ToString()) ||
                pair.Key.Equals(_arry_type[2].ToString()) || pair.Key.Equals(_arry_type[3].ToString()) ||
                pair.Key.Equals(_arry_type[4].ToString()) || pair.Key.Equals(_arry_type[5].ToString())) {

                _arry_horseNum[_tmp_mark] = int.Parse(pair.Key);
            }
            else { //雙贏 原本準備改（by Horse1 + Horse2） ，但因應client顯示方式（數字放一起）所以改回
                string[] _horseSplit = pair.Key.Split('|');  //key拆成Horse1 &　Horse2
                int _horse1 = int.Parse(_horseSplit[0]);
                int _horse2 = int.Parse(_horseSplit[1]);
                // Pair keys turn back into two-digit numbers: 3|5 gives 3 * 10 + 5 = 35.
                _arry_horseNum[_tmp_mark] = _horse1 * 10 + _horse2;  //將經由by Horse1 + Horse2轉回 數字相放的方式
            }




            int _paiCount = pair.Value;
            _arry_horseValue[_tmp_mark] = _paiCount;


            _tmp_mark++;
        }
		
		//送下注訊息
        _gambleBehavior.SendBetData(_realCount, (true), _arry_horseNum, _arry_horseValue);
	}


	#region 彩池排行
	/// <summary>
	/// Picks the all-player or the in-club ranking by the button type. Any other type leaves
	/// _rank_ary_info as it was.
	/// </summary>
	private void checkTournament() {
		int _clubType = cs_horsebet_main.getInstance.getNguiTournamentInGame.BtnrankofClubType;
		if (_clubType == RANK_OF_CLUB_TYPE_NO) {
			_rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
		}
		else if (_clubType == RANK_OF_CLUB_TYPE_YES) {
			_rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
		}
	}

	public void showTurnTournament1() {
		// Each call advances the slot and moves the row 70 units per slot after a 1 second pause.
		// From the starting values, target 0 goes to slot 3 (y = -160 + 3 * 70 = 50), target 1 to
		// slot 2 (y = -20) and target 2 to slot 1 (y = -90).
		int _id = _tournamentAniId[2] += 1;
		float _duration = 0.5f;
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(-25, -160 + _id * 70, 0));
		parms.Delay(1f);
		parms.Ease(EaseType.Linear);
		parms.OnComplete(delayTurnTournament, _tournamentTarget[0], _id);
		HOTween.To(_tournamentTarget[0], _duration, parms);
	}

	public void showTurnTournament2() {
		int _id = _tournamentAniId[1] += 1;
		float _duration = 0.5f;
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(-25, -160 + _id * 70, 0));
		parms.Delay(1f);
		parms.Ease(EaseType.Linear);
		parms.OnComplete(delayTurnTournament, _tournamentTarget[1], _id);
		HOTween.To(_tournamentTarget[1], _duration, parms);
	}

	public void showTurnTournament3() {
		int _id = _tournamentAniId[0] += 1;
		float _duration = 0.5f;
		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(-25, -160 + _id * 70, 0));
		parms.Delay(1f);
		parms.Ease(EaseType.Linear);
		parms.OnComplete(delayTurnTournament, _tournamentTarget[2], _id);
		HOTween.To(_tournamentTarget[2], _duration, parms);
	}

	//轉到底後回到第一格，再接著輪播
	private void delayTurnTournament(TweenEvent data) {
		Transform _target = (Transform)((object[])data.parms)[0];
		int _id = (int)((object[])data.parms)[1];
		float _duration = 0.1f;

		// Past slot 2 the row jumps back to slot 0 (y = -160) before the short 0.1 second tween.
		// Then the matching showTurnTournament call carries on, so the loop never stops by itself.
		if (_id > 2) {
			_id = 0;
			_target.localPosition = new Vector3(-25, -160 + _id * 70, 0);
		}

		TweenParms parms = new TweenParms();
		parms.Prop("localPosition", new Vector3(-25, -160 + _id * 70, 0));
		parms.Ease(EaseType.Linear);

		if (_target.Equals(_tournamentTarget[0])) {
			_tournamentAniId[2] = _id;
			parms.OnComplete(showTurnTournament1);
		}
		else if (_target.Equals(_tournamentTarget[1])) {
			_tournamentAniId[1] = _id;
			parms.OnComplete(showTurnTournament2);
		}
		else if (_target.Equals(_tournamentTarget[2])) {
			_tournamentAniId[0] = _id;
			parms.OnComplete(showTurnTournament3);
		}
		HOTween.To(_target, _duration, parms);
	}

	public void updateRank(cs_tournament_rank_data[] info_data_array) {
		if (info_data_array == null) {
			return;
		}

		cs_tournament_rank_data[] _sorted = new cs_tournament_rank_data[info_data_array.Length];
		Array.Copy(info_data_array, _sorted, info_data_array.Length);

		if (GameConfig.DEBUG)
			Debug.Log("更新玩家排行資訊_count = " + _sorted.Length);

		//最後一筆排名為0時不參與排序
		int _lastRank = _sorted[_sorted.Length - 1].Rank;
		// The array must not be empty, since its last entry is read. Example: ranks 2, 1, 3, 0
		// sort only the first three entries, giving 1, 2, 3, 0.
		int _sortCount = (_lastRank != 0) ? _sorted.Length : _sorted.Length - 1;

		// Ascending bubble sort by Rank over the first _sortCount entries.
		for (int i = 0; i < _sortCount; i++) {
			for (int j = 0; j < _sortCount - 1 - i; j++) {
				if (_sorted[j].Rank > _sorted[j + 1].Rank) {
					cs_tournament_rank_data _tmp = _sorted[j];
					_sorted[j] = _sorted[j + 1];
					_sorted[j + 1] = _tmp;
				}
			}
		}

		// The loops treat the dictionary keys as 0 to Count - 1, as V_Create sets them up.
		for (int i = 0; i < _tournament_buf.Count; i++) {
			_tournament_buf[i].clean();
		}

		for (int i = 0; i < _sorted.Length; i++) {
			// Only the first three sorted entries with a non-zero rank fill rows; rows past them
			// stay cleaned. The club rank and score come from the last entry of the unsorted
			// input.
			if (i < 3 && _sorted[i].Rank != 0) {
				_tournament_buf[i].updateContent(_sorted[i], GetClubRank(info_data_array), GetClubScore(info_data_array));
			}
		}
	}

	public int GetClubRank(cs_tournament_rank_data[] _rank_ary_info) {
		if (_rank_ary_info == null) {
			return 0;
		}
		// Reads the last entry, which updateRank treats as the club's own row. An empty array
		// throws here.
		return _rank_ary_info[_rank_ary_info.Length - 1].Rank;
	}

	public double GetClubScore(cs_tournament_rank_data[] _rank_ary_info) {
		if (_rank_ary_info == null) {
			return 0;
		}
		return _rank_ary_info[_rank_ary_info.Length - 1].Score;
	}

	private void updatePrize(double prize) {
		for (int i = 0; i < _tournament_buf.Count; i++) {
			_tournament_buf[i].setPrizePool(prize);
		}
	}

	public void reSetTournamentbuf() {
		for (int i = 0; i < _tournament_buf.Count; i++) {
			_tournament_buf[i].reSet();
		}
	}
	#endregion
}

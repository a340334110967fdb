/*
 * Holds a copy of a reward table and a nine-cell plate, and tests which reward lines the plate's
 * symbols complete. The constructor copies the table, and init then gathers and sorts the entries
 * whose first three values are not all equal as special rewards, so init must run before any
 * lookup that reaches checkSpicalData. Line lookups read three cells through getBingoPlate and
 * compare them sorted, so symbol order within a line does not matter. A separate array, filled by
 * setPlateData and reset by clearBigSpinPlateData, tracks which cells are already set before a big
 * spin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cs_pachi_plate_check {
	private Dictionary<int, int[]> dict_rewardData;
	private List<int[]> list_spicalRewardData;
	/// <summary>
	/// Entries are 1-based cell numbers; getBingoPlate subtracts 1 to index the plate array, while
	/// now_platedata is indexed by the cell number itself. Under setPlateData's layout cells 1-3
	/// belong to _arrow 0, 4-6 to _arrow 1 and 7-9 to _arrow 2.
	/// </summary>
	private int[] bingo_up = new int[] {1, 5, 9}; //斜め
	private int[] bingo_middle = new int[] {2, 5, 8}; //タテ
	private int[] bingo_down = new int[] {3, 5, 7}; //斜め
	private int[] bingo_up_line = new int[] {1, 4, 7};
	private int[] bingo_do_line = new int[] {3, 6, 9};
	/// <summary>
	/// Starts as three zeros and, after a match in checkPlateIsBingo, refers to the matched line
	/// array itself rather than a copy.
	/// </summary>
	public int[] bingo_line = new int[3];
  //メダルの数値
   private int[] now_platedata = new int[10];

	/// <summary>
	/// Each reward array is copied, so later sorting never touches the caller's arrays.
	/// </summary>
	public cs_pachi_plate_check(Dictionary<int, int[]> data) {
		dict_rewardData = new Dictionary<int, int[]> ();
		foreach(KeyValuePair<int, int[]> item in data) {
      int[] temp = new int[item.Value.Length];
			Array.Copy(item.Value,temp,temp.Length);
			dict_rewardData.Add(item.Key, temp);
		}
	}
	public void init() {
		list_spicalRewardData = new List<int[]> ();
		checkSpical ();
		for(int i=0;i<list_spicalRewardData.Count;i++) {
			// The list holds the same arrays as dict_rewardData, so this sort also reorders those
			// stored entries.
			sortArray (list_spicalRewardData [i]); // ＝＝条件判断のため sort
		}
	}
	private void checkSpical() { //checkSpical, デフォルト的には sort決定役を確認
		foreach(KeyValuePair<int, int[]> item in dict_rewardData) {
			// Only the first three values are compared; a reward like {4,4,4} stays out, while
			// {1,2,3} is taken as special.
			if (item.Value[0] != item.Value[1] || item.Value[0] != item.Value[2]) {
				list_spicalRewardData.Add (item.Value);
			}
		}
	}
	public bool checkPlateIsBingo(int[] _plateData, int _rewardKey) { // メダルの色check
		bool isBingo = false;
		// A missing key throws KeyNotFoundException, and only the first three entries of the
		// reward are compared below.
		int num = dict_rewardData[_rewardKey].Length; // 決まっている C
		int[] check = null; // メダルのcheck
    // デフォルトの役のデータをcopy
    int[] checkData = new int[num];
    for(int i=0;i<num;i++) {
      checkData[i] = dict_rewardData [_rewardKey][i];
    }
    // Sorting both sides makes the match order-free: plate symbols {3,1,2} on a line match reward
    // {2,3,1}, as both become {1,2,3}.
    sortArray (checkData);
		// Lines are tried in the order up diagonal, middle, down diagonal, and the first match
		// wins.
		check = getBingoPlate (bingo_up, _plateData);
		if (check [0] == checkData [0]
		   && check [1] == checkData [1]
		   && check [2] == checkData [2]) {
			isBingo = true;
			bingo_line = bingo_up;
			return isBingo;
		}
		check = null;
		check = getBingoPlate (bingo_middle, _plateData);
		if (check [0] == checkData [0]
		   && check [1] == checkData [1]
		   && check [2] == checkData [2]) {
			isBingo = true;
			bingo_line = bingo_middle;
			return isBingo;
		}
		check = null;
		check = getBingoPlate (bingo_down, _plateData);
		if (check [0] == checkData [0]
		   && check [1] == checkData [1]
		   && check [2] == checkData [2]) {
			isBingo = true;
			bingo_line = bingo_down;
			return isBingo;
		}
		check = null;

		return isBingo;
	}

	private bool getIsBingo(int[] _bingo_plate, int[] _plateData) {
		bool isBingo = false;
		int[] check = null;
		check = getBingoPlate (_bingo_plate, _plateData);
    // c가 다른 값이 있는지 없는지 check,
		if (check [0] == check [1]) {
			if (check [1] == check [2]) {
				isBingo = true;
				return isBingo;
			}
			check = null;
		}
		return isBingo;
	}

	/// <summary>
	/// Example: _bingo {1,5,9} reads _plate[0], _plate[4] and _plate[8]. With isSort false the
	/// result keeps the line's order, which the icon methods rely on when indexing positions
	/// _plate_i and _plate_j.
	/// </summary>
	private int[] getBingoPlate(int[] _bingo, int[] _plate, bool isSort = true) {
		int[] copy = new int[3];
		for(int i=0;i<_bingo.Length;i++) {
			int ind = _bingo [i] - 1;
			copy [i] = _plate [ind];
		}
		if (isSort) {
			sortArray (copy);
		}
		return copy;
	}
	/// <summary>
	/// Ascending insertion sort in place: {3,1,2} becomes {1,3,2} after i=1 and {1,2,3} after i=2;
	/// the inner loop stops as soon as the left neighbour is not larger.
	/// </summary>
	private void sortArray(int[] array) {
		int[] sortArray = array;
    int temp = 0;
    int counter = 0;
		for(int i=1, lengh = sortArray.Length ; i<lengh ; ++i) {
			for (int j = i; j > 0; j--) {
				counter++;
				if (sortArray[j-1] > sortArray[j]) {
          temp = array[j-1];
					sortArray[j-1] = sortArray[j];
					sortArray[j] = temp;
				} else {
					break;
				}
			}
		}
	}
	// 揃ったPlateのアイコンを取得
	public List<int[]> getPlateIconIsBingo(int[] _plateData, int _plate_i, int _plate_j) {
		int[] data = null;
		int[] plate = null;
		List<int[]> list_iconId = new List<int[]>();
		//出力イメージ 0:想定数値 1:想定するプレート矢印位置　　例）0:1 1:1 2:1
		int who_plate = 0; // 上か下かのプレート
		int spical_num = 0; // 増加分を確認するための変数
		// who_plate 下上下上 に指定
		if (_plate_i == 1) {
			who_plate = 0;
		} else {
			who_plate = 1;
		}
		// For each line in turn, adds {shared symbol, row hint} when positions _plate_i and
		// _plate_j of that line hold the same symbol, and for the diagonals and middle line also
		// adds any special reward the two symbols could complete, so several entries can come
		// back.
		plate = getBingoPlate (bingo_up, _plateData,false);
		if (plate [_plate_i] == plate [_plate_j]) {
			data = new int[2]{-1, -1};
			data [0] = plate [_plate_i];
			if (who_plate == 0) {
				data [1] = 3;
			} else {
				data [1] = 1;
			}
			list_iconId.Add (data);
		}
		data = null;
		// Runs on the unsorted line values, so _plate_i and _plate_j pick the same cells as the
		// equality test above.
		spical_num = checkSpicalData (plate, _plate_i, _plate_j);
		if(spical_num != 0) {
			data = new int[2]{-1,-1};
			data [0] = spical_num;
			if (who_plate == 0) {
				data [1] = 3;
			} else {
				data [1] = 1;
			}
			list_iconId.Add (data);
		}
		data = null;
		plate = null;
		plate = getBingoPlate (bingo_down, _plateData, false);
		if (plate[_plate_i] == plate[_plate_j]) {
			data = new int[2]{-1, -1};
			data [0] = plate [_plate_i];
			if (who_plate == 0) {
				data [1] = 1;
			} else {
				data [1] = 3;
			}
			list_iconId.Add (data);
		}
		data = null;
		spical_num = checkSpicalData (plate, _plate_i, _plate_j);
		if(spical_num != 0) {
			data = new int[2]{-1,-1};
			data [0] = spical_num;
			if (who_plate == 0) {
				data [1] = 1;
			} else {
				data [1] = 3;
			}
			list_iconId.Add (data);
		}
		data = null;
		plate = null;
		plate = getBingoPlate (bingo_middle, _plateData, false);
		if (plate [_plate_i] == plate [_plate_j]) {
			data = new int[2]{-1,-1};
			data [0] = plate[_plate_i];
			data [1] = 2;
			list_iconId.Add (data);
		}

    // middle spical data 

		data = null;

    spical_num = checkSpicalData (plate, _plate_i, _plate_j);
    if(spical_num != 0) {
      data = new int[2]{-1, -1};
			data [0] = spical_num;
			data [1] = 2;
			list_iconId.Add (data);
    }
    data = null;

		plate = null;
		// For the straight lines the hint is _index+1 of that row under setPlateData: cells 1,4,7
		// are _index 2 giving 3, cells 3,6,9 are _index 0 giving 1, and the middle cells give 2.
		plate = getBingoPlate (bingo_up_line, _plateData, false);
		if (plate [_plate_i] == plate [_plate_j]) {
			data = new int[2]{-1, -1};
			data [0] = plate [_plate_i];
			data [1] = 3;
			list_iconId.Add (data);
		}
		data = null;
		plate = null;
		plate = getBingoPlate (bingo_do_line, _plateData, false);
		if (plate [_plate_i] == plate [_plate_j]) {
			data = new int[2]{-1, -1};
			data [0] = plate [_plate_i];
			data [1] = 1;
			list_iconId.Add (data);
		}
		return list_iconId;
	}

  /// <summary>
  /// Returns one slot per line (up diagonal, middle, down diagonal), holding the shared symbol when
  /// positions _plate_i and _plate_j agree and -1 otherwise; e.g. a middle line reading {5,5,2}
  /// with _plate_i 0 and _plate_j 1 sets slot 1 to 5.
  /// </summary>
  public int[] getPlateIconIsBingoForMiddle(int[] _plateData, int _plate_i, int _plate_j) {
    int[] ids = new int[]{-1,-1,-1}; 
    int[] plate = null;
    plate = getBingoPlate (bingo_up, _plateData,false);
    if (plate [_plate_i] == plate [_plate_j]) {
      ids [0] = plate [_plate_i];
    }
    plate = null;
    plate = getBingoPlate (bingo_middle, _plateData,false);
    if (plate [_plate_i] == plate [_plate_j]) {
      ids [1] = plate [_plate_i];
    }
    plate = null;
    plate = getBingoPlate (bingo_down, _plateData,false);
    if (plate [_plate_i] == plate [_plate_j]) {
      ids [2] = plate [_plate_i];
    }
    return ids;
  }
  //check speical case payTable
  private int checkSpicalData(int[] _plateData, int _plate_i, int _plate_j) {
    //指定した場所以外の場所
    int spical_num = 0;
    // list_spicalRewardData is created in init, so init must have run before this count is read.
    int num = list_spicalRewardData.Count;
    int[] copy = new int[3];
    for(int i=0;i<3;i++) {
      if(i == _plate_i) {
        copy [0] = _plateData [i];
      } else if(i == _plate_j) {
        copy [1] = _plateData [i];
      }
    }
    List<int> wrongList = new List<int>{0,1,2};
    wrongList.Remove (_plate_i);
    wrongList.Remove (_plate_j);
    int wrong_i = wrongList[0];
    // Each special reward's own symbols are tried as the third value. Example: known symbols 2 and
    // 3 against the sorted reward {1,2,3}: candidate 1 sorts to {1,2,3} and matches, so 1 is
    // returned; the element-wise test only works because init left the reward sorted.
    for(int i=0;i<num;i++) {
        for (int j = 0; j < 3; j++) {
          copy [0] = _plateData [_plate_i];
          copy [1] = _plateData [_plate_j];
          copy [2] = list_spicalRewardData [i] [j];
          // The known symbols are put back before each sort, so every candidate is checked
          // against the same two values.
          sortArray (copy);
          if(copy[0] == list_spicalRewardData[i][0] && copy[1] == list_spicalRewardData[i][1] && copy[2] == list_spicalRewardData[i][2]) {
            // On a match this returns the candidate that filled the missing position; 0 means no
            // special combination fits.
            spical_num = list_spicalRewardData [i] [j];
            return spical_num;
          }
        }
    }
    return spical_num;
  }

	/// <summary>
	/// Same up and down line checks as the end of getPlateIconIsBingo, without the diagonal, middle
	/// or special lookups.
	/// </summary>
	public List<int[]> getPlateUpDownIconIsBingo(int[] _plateData, int _plate_i, int _plate_j) {
		List<int[]> list_iconId = new List<int[]>();
		int[] data = null;
		int[] plate = null;
		plate = getBingoPlate (bingo_up_line, _plateData, false);
		if (plate [_plate_i] == plate [_plate_j]) {
			data = new int[2];
			data [0] = plate [_plate_i];
			data [1] = 3;
			list_iconId.Add (data);
		}
		data = null;
		plate = null;
		plate = getBingoPlate (bingo_do_line, _plateData, false);
		if (plate [_plate_i] == plate [_plate_j]) {
			data = new int[2];
			data [0] = plate [_plate_i];
			data [1] = 1;
			list_iconId.Add (data);
		}
		return list_iconId;
	}

	public void setPlateData(int _arrow, int _index, string _value) {
		// Throws FormatException when _value is not an integer.
		int value = int.Parse (_value);
		// Cell number is _arrow*3 + (3 - _index), so _arrow 0..2 with _index 0..2 (0 bottom, 2 top)
		// fills cells 1..9; e.g. _arrow 1, _index 1 gives 3+2 = 5, the centre. Slot 0 of
		// now_platedata is never written this way.
		int index = (_arrow * 3) + (3 - _index);
		now_platedata [index] = value;
	}

	/// <summary>
	/// True when any of the three lines through the centre cell has exactly two non-zero cells; a
	/// line with all three set does not count. Example: cells 1 and 5 set with 9 still zero gives
	/// count 2 on bingo_up.
	/// </summary>
	public bool checkBigSpinPlateData() { // MiddleSpinをする前に, check 
    // bigspinをする前の現状のcheck
    int count = 0;
		for(int i=0; i<bingo_up.Length;i++) {
			if (now_platedata [bingo_up [i]] != 0) {
        count++;
			}
		}
    if (count == 2) {
      return true;
    }
    // Reset so each line is counted on its own.
    count = 0;

    for(int i=0; i<bingo_middle.Length;i++) {
      if (now_platedata [bingo_middle [i]] != 0) {
        count++;
			}
		}
    if (count == 2) {
      return true;
    }
    count = 0;

    for(int i=0; i<bingo_down.Length;i++) {
      if (now_platedata [bingo_down [i]] != 0) {
        count++;
			}
		}
    if (count == 2) {
      return true;
    }
		return false;
	}
	public void clearBigSpinPlateData() { //bigSpinをやった後, terminate
		// Slot 0 is cleared too, so every value returns to the zero that checkBigSpinPlateData
		// treats as an empty cell.
		for(int i=0; i<now_platedata.Length;i++) {
			now_platedata [i] = 0;
		}
	}
}

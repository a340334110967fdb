/*
 * Renders a "larger number wins" scratch card. For each money slot, two distinct numbers from 5 to
 * 50 are drawn: the plate shows one, the area's pos1 label shows the other, and pos2 shows the
 * prize. A winning slot shows the larger number on the plate, and a losing slot shows the smaller
 * one with a random prize from the currency list. Each slot appends
 * "plateNumber,otherNumber,prize;" to the shared layout log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cs_scratch_area_larger_number_wins : cs_scratch_area_base
{
	/// <summary>
	/// 區1Label_NumberB
	/// </summary>
	private List<UILabel> _labNumBList = new List<UILabel>();
	/// <summary>
	/// 區2Label_Prize
	/// </summary>
	private List<UILabel> _labPrizeList = new List<UILabel>();

	/// <summary>
	/// The labels are stored per area and later read by area.id, so ids must be 0-based and follow
	/// the area order.
	/// </summary>
	public override void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum)
	{
		base.init(card_root, plate, areaNum, contents, contentsNum);
		for (int i=0; i<areaNum; ++i)
		{
			var pos = string.Format("content_anchor/area{0}", i + 1);

			// 區1Label_NumberB
			UILabel labTurnOver = _root.transform.Find(pos + "/pos1/Label").gameObject.GetComponent<UILabel>();
			_labNumBList.Add(labTurnOver);
			// 區2Label_Prize
			UILabel labPrize = _root.transform.Find(pos + "/pos2/Label").gameObject.GetComponent<UILabel>();
			_labPrizeList.Add(labPrize);
		}
	}

	protected override bool checkIsWinSymbol(ScratchAreaInfo area, double result) {
		bool isWinSymbol = false;
		// A slot counts as a win only in a money area whose result equals the area's win_money.
		if (area.type == 0 && result == area.win_money) {
			isWinSymbol = true;
		}

		return isWinSymbol;
	}

	// 設定獎項
	protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex)
	{
		if (area.type == 0) {
			obj.transform.Find("list_label").gameObject.SetActive(true);

			// Reseeds Unity's global generator from a fresh GUID hash on every call, before the
			// two draws.
			UnityEngine.Random.InitState(Guid.NewGuid().GetHashCode());
			
			// Random.Range(5, 51) gives 5 to 50, and the loop redraws until the two numbers
			// differ.
			int temp1 = UnityEngine.Random.Range(5, 51);
			int temp2 = UnityEngine.Random.Range(5, 51);
			while(temp1 == temp2) {
				temp2 = UnityEngine.Random.Range(5, 51);
			}

			int big = 0, small = 0;
			double prize;
			int symA = 0, symB = 0;
			string log = string.Empty;

			// For example, draws of 12 and 37 give big = 37 and small = 12. A losing slot then
			// shows 12 on the plate against 37, and the log gets "12,37,<prize>;".
			big = temp1 > temp2 ? temp1 : temp2;
			small = temp1 < temp2 ? temp1 : temp2;

			if (result == 0) {
				// 都不中獎
				prize = _contents[UnityEngine.Random.Range(0, _content_count)];

				obj.transform.Find ("list_label").GetComponent<UILabel> ().text = small.ToString();


				_labNumBList[area.id].text = big.ToString();
				symA = small;
				symB = big;

			} else {
				// 有中獎
				prize = result;

				obj.transform.Find ("list_label").GetComponent<UILabel> ().text = big.ToString();


				// For win type 11 both labels show the larger number, so the two numbers tie.
				// Every other win shows the larger number on the plate against the smaller one.
				if (area.win_type == 11) {
					_labNumBList[area.id].text = big.ToString();
					symA = big;
					symB = big;

				} else {
					_labNumBList[area.id].text = small.ToString();
					symA = big;
					symB = small;
				}
			}
			log = GMethod.conversionCash(prize, 1);


			// Label_Prize
			_labPrizeList[area.id].text = "$" + GMethod.conversionCash(prize, 1);

			// 各種顏色 cs_scratch_SixPocket  cs_scratch_WonIExited
			int prizeType = cs_scratch_main.getInstance.getCurInGameData.getPrizeType(cs_scratch_main.getInstance.getCurBet, prize);
			UILabel label = _labPrizeList[area.id];
			if (prizeType == 11) {
				label.fontStyle = FontStyle.Bold;
				label.color = new Color(1.0f, 0, 0, 1.0f);
				label.effectStyle = UILabel.Effect.Shadow;;
			} else if (prizeType == 1 || prizeType == 2 || prizeType == 3) {
				label.fontStyle = FontStyle.Bold;
				label.color = Color.blue;
				label.effectStyle = UILabel.Effect.Shadow;
			} else {
				label.fontStyle = FontStyle.Normal;
				label.color = Color.black;
				label.effectStyle = UILabel.Effect.None;
			}

			if (GameConfig.DEBUG) {
				Debug.Log("area id = " + area.id + ",  大數字 = " + big + ",  小數字 = " + small + ",  獎項類型(real) = " + area.win_type + ",  獎項類型(包含隨機) = " + prizeType + ",  錢 = " + prize);
			}
			_strLog = _strLog + symA + "," + symB + "," + log + ";";

		}
		return obj;
	}

	/// <summary>
	/// Adds win_money (or 0 when there is no win) for the first target_num slots, only in money
	/// areas. Rendering needs obj_num entries, so target_num must be at least obj_num.
	/// </summary>
	protected override void setAreaResult(ScratchAreaInfo area) {
		// 設定中獎結果
		if (area.win_money != 0) {
			for (int i = 0; i < area.obj_num; i++) {
				if (i < area.target_num) {
					if (area.type == 0) {
						area.resultList.Add(area.win_money);
					}
				}
			}
		} else {
			// 設定未中獎結果 沒中獎則直接等於目標數
			for (int i = 0; i < area.obj_num; i++) {
				if (i < area.target_num) {
					if (area.type == 0) {
						area.resultList.Add(0);
					}
				}
			}
		}
	}

	public override void clear()
	{
		// Also blanks the number and prize labels that the base class doesn't own.
		base.clear();
		for (int i=0; i<_labNumBList.Count; ++i)
		{
			_labNumBList[i].text = string.Empty;
		}
		for (int i = 0; i < _labPrizeList.Count; ++i)
		{
			_labPrizeList[i].text = string.Empty;
		}
	}
}

/*
 * Renders a lucky-symbol scratch card: createCard receives the main symbol, shows it as
 * "symbol_q_<n>", and each plate shows "symbol_a_<result>". Winning areas get target_num copies of
 * the main symbol, and any remaining slots get random other symbols. A plate is marked when its
 * symbol equals the main symbol.
 */
using UnityEngine;

public class cs_scratch_area_lucky_symbol : cs_scratch_area_base {
		
	private GameObject _goMainSymbol;
	private int _mainSymbol;

	public override void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum) {
		base.init (card_root, plate, areaNum, contents, contentsNum);
		_goMainSymbol = _root.transform.Find ("content_anchor/sprite_mainSymbol").gameObject;
	}

	public override void createCard(int mainSymbol) {
		// Must be set before the base createCard, since setAreaResult and setRandomResult read it.
		_mainSymbol = mainSymbol;
		createCard ();
		_goMainSymbol.GetComponent<UISprite>().spriteName = "symbol_q_" + _mainSymbol.ToString();
	}

	protected override bool checkIsWinSymbol(ScratchAreaInfo area, double result) {
		if (area.type == 1 && result == _mainSymbol) {
			return true;
		}
		return false;
	}

	protected override GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex) {
		obj.transform.Find("list_img").gameObject.SetActive(true);
		obj.transform.Find("list_img").GetComponent<UISprite>().spriteName = "symbol_a_" + result;
		return obj;
	}

	protected override void setAreaResult(ScratchAreaInfo area) {
		// For example, with obj_num 5, target_num 2 and a win: two main symbols, then three random
		// non-main symbols, which the base then shuffles. A losing area whose target_num equals
		// obj_num is filled with zeros; any other losing area gets only non-main symbols.
		area.resultList.Clear ();
		// 設定中獎結果
		if (area.win_money != 0) {
			for (int i = 0; i < area.obj_num; i++) {
				if (i < area.target_num) {
						area.resultList.Add(_mainSymbol);
				} else {
					setRandomResult(area);
				}
			}
		} else {
			if (area.target_num == area.obj_num) {
				// 設定未中獎結果 沒中獎則直接等於目標數
				for (int j=0; j<area.target_num; ++j) {
					area.resultList.Add(0);
				}
			} else {
				for (int i = 0; i < area.obj_num; i++) {
					setRandomResult(area);
				}
			}
		}
	}

	protected override void setRandomResult(ScratchAreaInfo area) {
		// The int overload returns 1 to _content_count, stored as a double, so a result of 4
		// renders as "symbol_a_4". Any draw equal to the main symbol is redrawn.
		double result = UnityEngine.Random.Range (1, _content_count + 1);
		while (result == _mainSymbol) {
			result = UnityEngine.Random.Range (1, _content_count + 1);
		}
		area.resultList.Add (result);
	}
}

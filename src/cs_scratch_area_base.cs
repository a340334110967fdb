/*
 * Builds and shows the contents of a scratch card's areas, leaving the result rules to subclasses.
 * The steps run in order: init caches the card root, plate template and currency list and hides
 * each area's reward label. bindGameobject copies the area infos and clones one plate per object
 * slot. The setScratchAreaPrize overloads set the prizes, then createCard fills each area's
 * resultList, shuffles it, renders every plate from its result and sends the accumulated layout
 * log. showWinMark and showWinMoney reveal the outcome, clear empties everything for the next
 * card, and destroy also drops the area infos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// resultList and objList are read by the same index, one entry per object, and both must reach
/// obj_num before the card is rendered or marked.
/// </summary>
public class ScratchAreaInfo
{
	public int id;					// id
	public int type;				// 0=貨幣、1=圖形
	public int obj_num;				// 此組物件個數
	public int target_num;			// 獎項後台給的數量
	public double win_money;		// 獎項後台給的錢
	public int win_type;			// 獎項後台給的型態
	public List<double> resultList = new List<double>();			// 轉到的結果(獎項到達數量+後台獎項型態)
	public List<GameObject> objList = new List<GameObject>();		// 此組gameobject
}

/// <summary>
/// 刮刮卡每個區塊的效果基底
/// </summary>
public class cs_scratch_area_base : MonoBehaviour {

	protected GameObject _root;
	protected GameObject _plateBase;
	protected double[] _contents;			// 所有可能的貨幣型態
	protected int _content_count;			// _contents的數量

	protected int _areaNum;			// 區塊數量
	protected List<ScratchAreaInfo> _areaList = new List<ScratchAreaInfo>();	// 各個區塊的資料
	protected List<GameObject> _winResult = new List<GameObject>();				// goDroot/win_text/lab_area(n)
	protected Dictionary<int, GameObject> _areaObjDic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Subclasses append to this while rendering. createCard sends it once if it is non-empty, and
	/// clear empties it.
	/// </summary>
	protected string _strLog = string.Empty;

	/// <summary>
	/// Replaces only the array. _content_count keeps its old value, and subclasses use that value
	/// as the random index range.
	/// </summary>
	public virtual double[] setContents {
		set {
			_contents = value;
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="card_root">goDroot/content_anchor(刮開效果用)</param>
	/// <param name="plate">物件樣板</param>
	/// <param name="areaNum">區塊數</param>
	/// <param name="contents">可用貨幣</param>
	/// <param name="contentsNum">貨幣數</param>
	public virtual void init(GameObject card_root, GameObject plate, int areaNum, double[] contents, int contentsNum) {
		_root = card_root;
		_plateBase = plate;
		_contents = contents;
		_content_count = contentsNum;

		_areaNum = areaNum;
		// Reward labels are looked up as reward_anchor/lab_area1, lab_area2 and so on, and indexed
		// by area position, so showWinMoney and clear use _winResult[i] for area i.
		for (int i = 0; i < areaNum; ++i) {
			GameObject go_result = _root.transform.Find("reward_anchor/lab_area" + (i + 1).ToString()).gameObject;
			go_result.SetActive(false);
			_winResult.Add(go_result);
		}
	}

	/// <summary>
	/// 取得此卡片的所有物件
	/// </summary>
	/// <param name="areaList">參數為共有幾組物件</param>
	public void bindGameobject(List<ScratchAreaInfo> areaList) {
		// Appends without clearing, so a second call without destroy stacks more areas after the
		// first ones. createAreaObject still builds plates only for the first _areaNum.
		for (int i = 0; i < areaList.Count; i++) {
			_areaList.Add(areaList[i]);
		}

		createAreaObject(_areaNum);
	}

    public void setScratchAreaPrize(int win_type, double win_money, int target_num = 0) {
        // Changes only the first area. A target_num of 0 keeps the area's existing target.
        ScratchAreaInfo area = _areaList[0];
        area.win_type = win_type;
        area.win_money = win_money;

        if (target_num != 0)
        {
            area.target_num = target_num;
        }
    }

    /// <summary>
    /// 設定獎金 v20
    /// </summary>
    public void setScratchAreaPrize(double[] win_money)
    {
        // win_money needs at least one entry per bound area, matched by index.
        for (int i = 0; i < _areaList.Count; i++)
        {
            ScratchAreaInfo area = _areaList[i];
            area.win_money = win_money[i];
        }
    }
    
    /// <summary>
    /// 設定獎項類別及獎金 v21
    /// </summary>
    public void setScratchAreaPrize(int[] win_type, double[] win_money)
    {
        // If either array length differs from the area count, it logs an error and changes no
        // area.
        if (_areaList.Count != win_type.Length || _areaList.Count != win_money.Length)
        {
            Debug.LogError("setScratchAreaPrize error, 資料數量對不起來");
            return;
        }

        for (int i = 0; i < _areaList.Count; i++)
        {
            ScratchAreaInfo area = _areaList[i];
            area.win_type = win_type[i];
            area.win_money = win_money[i];
        }
    }

    /// <summary>
    /// 設定及建立卡片
    /// </summary>
    public void createCard() {
		// Results must exist before setAreaContent, because it reads resultList[j] for each plate.
		// doSomething runs after the plates are filled.
		createAreaInfo(_areaNum);
		setAreaContent(_areaNum);
		doSomething();

		if (_strLog != string.Empty) {
			if (GameConfig.DEBUG) { 
				Debug.LogWarning("log = " + _strLog);
			}
			cs_scratch_main.getInstance.sendScratchLayoutLog(_strLog);
		}
	}

	public virtual void createCard(int mainSymbol) {
		// The base ignores mainSymbol; subclasses that need it override this overload.
		createCard ();
	}

	public virtual void setWinTypeAndMoney(int[] winType, double[] winMoney) {
	}

	/// <summary>
	/// 標記中獎項目
	/// </summary>
	public virtual void showWinMark() {
		for (int i = 0; i < _areaList.Count; i++) {
			var area = _areaList[i];

			// Only areas with money are checked. checkIsWinSymbol returns false in the base, so
			// marks appear only with a subclass override.
			if (area.win_money > 0) {
				for (int j = 0; j < area.obj_num; j++) {
					var result = area.resultList [j];
					if (checkIsWinSymbol (area, result)) {
						var obj = area.objList [j];
						obj.transform.Find ("win_mark").gameObject.SetActive (true);
					}
				}
			}
		}
	}

	protected virtual bool checkIsWinSymbol(ScratchAreaInfo area, double result) {
		return false;
	}

	/// <summary>
	/// 顯示贏得金額
	/// </summary>
	public virtual void showWinMoney() {
        int countWins = 0;

        for (int i = 0; i < _areaList.Count; i++) {
            var area = _areaList[i];

            if (area.win_money > 0) {
                countWins ++;

                var go_result = _winResult[i];

                go_result.gameObject.SetActive(true);
                // The label shows "$" plus the amount formatted with three as the second argument
                // and comma separators. It starts at scale 2 and settles to 1 over 0.3 s with an
                // overshooting ease, giving a pop.
                go_result.GetComponent<UILabel>().text = "$" + GMethod.conversionCashPoint(area.win_money, 3, ",");

                go_result.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);

                HOTween.To(go_result.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseInOutBack)  );
            }
        }
    }

	/// <summary>
	/// 產生此卡片的所有物件(包含位置定義、類型定義、動態圖)
	/// </summary>
	/// <param name="areaNum"></param>
	protected virtual void createAreaObject(int areaNum)
	{
		for (int i = 0; i < areaNum; ++i) {

			ScratchAreaInfo area = _areaList[i];

			for (int j = 0; j < area.obj_num; ++j) {
				// Areas are numbered from 1 but slots from 0. For example, i = 0 and j = 2 gives
				// "content_anchor/area1/pos2".
				var pos = string.Format ("content_anchor/area{0}/pos{1}", i + 1, j);
				GameObject target = _root.transform.Find(pos).gameObject;

                GameObject plateObj = GameObject.Instantiate(_plateBase) as GameObject;
                plateObj.transform.parent = target.transform;
                plateObj.transform.localScale = Vector3.one;
                plateObj.transform.localPosition = Vector3.zero;

				// Hides every optional child that exists, so createObject can switch on only the
				// one its area type needs.
				if (GMethod.CheckChildInParent ("list_label", plateObj.transform)) {
	                plateObj.transform.Find("list_label").gameObject.SetActive(false);
				}
				if (GMethod.CheckChildInParent ("list_img", plateObj.transform)) {
					plateObj.transform.Find("list_img").gameObject.SetActive(false);	
				}
				if (GMethod.CheckChildInParent ("win_mark", plateObj.transform)) {
	                plateObj.transform.Find("win_mark").gameObject.SetActive(false);
				}

				area.objList.Add(plateObj);
			}
		}
	}

	/// <summary>
	///  依物件設定內容(如數值、類型、動態圖)
	/// </summary>
	/// <param name="areaNum"></param>
	protected void setAreaContent(int areaNum) {

		for (int i = 0; i < areaNum; ++i) {
			var area = _areaList[i];
			for (int j = 0; j < area.obj_num; ++j) {
				// Each plate is activated here because clear deactivates it between cards.
				area.objList[j].SetActive(true);
				createObject (area, area.objList[j], area.resultList [j], j);
			}
		}
	}

	protected virtual GameObject createObject(ScratchAreaInfo area, GameObject obj, double result, int objIndex) {
		if (area.type == 0) {

			obj.transform.Find("list_label").gameObject.SetActive(true);

			// Type 0 shows money: a result of 0 prints "$0", and any other result prints the
			// formatted amount with a style picked from its prize type for the current bet.
			if (result == 0) {
				obj.transform.Find ("list_label").GetComponent<UILabel> ().text = "$0";
				//  沒中獎項
			} else { //錢
				obj.transform.Find("list_label").GetComponent<UILabel>().text = "$" + GMethod.conversionCash(result, 1);

				// 各種顏色 cs_scratch_SixPocket  cs_scratch_WonIExited
				int prizeType = cs_scratch_main.getInstance.getCurInGameData.getPrizeType(cs_scratch_main.getInstance.getCurBet, result);
				UILabel  label = obj.transform.Find("list_label").GetComponent<UILabel>();
				// Prize type 11 is red bold with a shadow, types 1–3 are blue bold with a shadow,
				// and everything else is reset to black normal. The reset matters because plates
				// are reused and would keep the last card's style.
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
			}

		} else if (area.type  == 1) {
			// 圖型
			obj.transform.Find("list_img").gameObject.SetActive(true);
			// The double result is formatted straight into the name, so a result of 3 gives
			// "prize_type_3".
			obj.transform.Find("list_img").GetComponent<UISprite>().spriteName = string.Format("prize_type_{0}", result);
		}

		return obj;
	}

	protected void createAreaInfo(int areaNum) {
		for (int i = 0; i < areaNum; ++i) {
			var area = _areaList[i];
			setAreaResult(area);
			// The shuffle comes after filling because subclasses add winning values first, which
			// would otherwise group them in the first slots.
			randomShuffleArray<double>(area.resultList);
		}
	}

	protected virtual void doSomething() { }

	protected virtual void setAreaResult(ScratchAreaInfo area) {
		Debug.LogError("setAreaResult");


	}

	protected virtual void setRandomResult(ScratchAreaInfo area) { }

	protected void randomShuffleArray<T>(List<T> list) {
		int count = list.Count;
		// Performs Count swaps between two indices drawn from 0 to Count-1 (the int Range excludes
		// its maximum). Drawing the same index twice makes that step a no-op, and an empty list
		// does nothing.
		for (int i = 0; i < count; ++i) {
			int randomA = UnityEngine.Random.Range(0, count);
			int randomB = UnityEngine.Random.Range(0, count);

			T temp = list[randomA];
			list[randomA] = list[randomB];
			list[randomB] = temp;
		}
	}

	public virtual void clear() {
		_strLog = string.Empty;
		for (int i = 0; i < _areaList.Count; ++i) {
			var area = _areaList[i];
			for (int j = 0; j < area.objList.Count; ++j) {
				var obj = area.objList[j];
				// Assumes every plate has a win_mark child. Plates are only hidden so the next
				// card can reuse them.
				obj.transform.Find("win_mark").gameObject.SetActive(false);
				obj.SetActive(false);
			}
			_areaList[i].resultList.Clear();
			_winResult[i].SetActive(false);
		}
	}

	public virtual void callNextScratch() { }

	public void destroy() {
		clear();
		// After this, bindGameobject must run again before another createCard.
		_areaList.Clear();
	}
}

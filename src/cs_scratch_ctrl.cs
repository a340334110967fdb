/*
 * Sets up and runs one scratch card for a configured game. init reads the card's configuration,
 * picks the normal or tournament card object and attaches a cs_scratch_base to it.
 * initPrizeAndBase then attaches the area component chosen by the play type and builds the
 * per-area descriptors it binds to. For each server result, createNewCard turns prize types into
 * amounts through the in-game data and passes them to the area component. callCheckPrize then
 * hides the cover and shows the win mark, and half a second later the won amount. The Def classes
 * hold fixed per-area counts used by play types 1 and 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class DefScratchMatchAndWin3Area
{
	/// <summary>
	/// Indexed by area position in createScratchAreaInfo, so play type 1 works with at most three
	/// areas: area 0 holds 1 object needing 1 match, area 2 holds 6 needing 3.
	/// </summary>
	public static readonly int[] obj_num 	= new int[]{ 1, 5, 6 };
	public static readonly int[] target_num = new int[]{ 1, 2, 3 };
}
class DefScratchLuckySymbol
{
	public const int obj_num = 12;

	//    EQ.0至資金3000  以LS1總數為準
	//    EQ.1            以LS1總數為準
	//    EQ.2            以LS2總數為準:  8個
	//    EQ.3            以LS3總數為準:  7個
	//    EQ.4            以LS4總數為準:  6個
	//    EQ.5            以LS5總數為準:  5個
	//    EQ.6            以LS6總數為準:  4個
	//    EQ.7            以LS7總數為準:  3個
	//    EQ.8            以LS8總數為準:  2個
	//    EQ.9            以LS9總數為準:  1個
	//    EQ.10           以LS10總數為準: 無以及數
	public static readonly double[] target_num = new double[]{ 0, 12, 10, 8, 7, 6, 5, 4, 3, 2, 1 };

	/// <summary>
	/// Maps a prize type to a target count: type 1 gives 12, types 2 to 9 give 8 down to 1, type 11
	/// gives 10, and 0, 10 or any unlisted type give 0. It does not read target_num, which play
	/// type 2 passes to the area component as its content table.
	/// </summary>
	public static int getTargetNum(int prizeType)
	{
		int target = 0;
		switch(prizeType)
		{
		case 0:
			target = 0;
			break;
		case 1: //total is 12
			target = obj_num;
			break;
		case 2:
			target = 8;
			break;
		case 3:
			target = 7;
			break;
		case 4:
			target = 6;
			break;
		case 5:
			target = 5;
			break;
		case 6:
			target = 4;
			break;
		case 7:
			target = 3;
			break;
		case 8:
			target = 2;
			break;
		case 9:
			target = 1;
			break;
		case 11:
			target = 10;
			break;
		}

		return target;
	}
}
public class cs_scratch_ctrl : MonoBehaviour 
{
	private cs_scratch_area_base _areaBase;
	private cs_scratch_base _cs_scratch_base;
	private GameObject _plate;
	private GameObject _card;

	private List<ScratchAreaInfo> _areaList = new List<ScratchAreaInfo>();

	private double[] contents;

	private cs_scratch_data_xml _cs_scratch_data_xml = null;
	private scratchInGameData _scratchInGameData = null;

	public cs_scratch_base getScratchBase
	{
		get{return _cs_scratch_base;}
	}

	//-----------------	

	/// <summary>
	/// 初始化
	/// </summary>
	public void init(int scratch_id, GameObject plate, bool betLayout)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log ("刮刮樂 init");
		}

		//取得指定刮刮樂設定資料
		_cs_scratch_data_xml = cs_xml_data.getInstance.getScratchData(scratch_id);
		_scratchInGameData = cs_main.getInstance.getCsScratch.getScratchInGameData;

		_plate = plate;

		// betLayout selects the tournament card object instead of the normal one.
		string _type = "type_normal/scratch_anchor/scratch";
		if(betLayout)
		{
			_type = "type_tournament/scratch_anchor/scratch";
		}

		GameObject card = gameObject.transform.Find(_type).gameObject;

		//綁定刮刮證基本設定
		card.AddComponent<cs_scratch_base> ();
		// The base is added to the card object itself, so destroying _card in destroy also
		// destroys it and runs its OnDestroy, which releases its render texture.
		_cs_scratch_base = card.GetComponent<cs_scratch_base> ();
		_cs_scratch_base.Init ();

		_card = card;
	}

	/// <summary>
	/// 設定 獎項種類 與 刮刮卡內容 初始化
	/// </summary>
	public void initPrizeAndBase(int prizeNum, double[] prizes)
	{
		if(GameConfig.DEBUG)
		{
			Debug.Log ("刮刮樂 initPrize");
		}

		//綁定刮刮卡種類
		switch(_cs_scratch_data_xml.getPlayType)
		{
		// Only play types 1, 2, 3, 5 and 6 attach an area component, and createScratchAreaInfo
		// below calls into _areaBase, so the play type must be one of these.
		case 1:	//配中即贏
			_card.AddComponent<cs_scratch_area_match_win>();
			_areaBase = _card.GetComponent<cs_scratch_area_base>();
			_areaBase.init(_card, _plate, _cs_scratch_data_xml.getAreaNum, prizes, prizeNum);
			break;
		case 2:	//幸運符號配中2個即可獲得獎項
			_card.AddComponent<cs_scratch_area_lucky_symbol>();
			_areaBase = _card.GetComponent<cs_scratch_area_base>();
			int luckySymbolNum = cs_xml_data.getInstance.getLuckySymbolNum(_cs_scratch_data_xml.getId);
			// Lucky symbol cards get the fixed target_num table and the number of symbol kinds
			// from the XML data instead of the server prizes.
			_areaBase.init(_card, _plate, _cs_scratch_data_xml.getAreaNum, DefScratchLuckySymbol.target_num, luckySymbolNum);
			break;
		case 3:	//找出兩組相同卡面，即可獲得該獎項
			_card.AddComponent<cs_scratch_area_mahjong>();
			_areaBase = _card.GetComponent<cs_scratch_area_mahjong>();
			// The mahjong card always uses one area and the mazu card below uses three, whatever
			// area count is configured.
			_areaBase.init(_card, _plate, 1, prizes, prizeNum);
			break;
		case 5:	//配中大數字
			_card.AddComponent<cs_scratch_area_larger_number_wins>();
			_areaBase = _card.GetComponent<cs_scratch_area_larger_number_wins>();
			_areaBase.init(_card, _plate, _cs_scratch_data_xml.getAreaNum, prizes, prizeNum);
			break;
		case 6:	//收集三個中獎指定指定符號
			_card.AddComponent<cs_scratch_area_mazu>();
			_areaBase = _card.GetComponent<cs_scratch_area_mazu>();
			_areaBase.init(_card, _plate, 3, prizes, prizeNum);
			break;
		default:
			break;
		}

		createScratchAreaInfo();
	}

	private void createScratchAreaInfo()
	{
		// Appends to _areaList without clearing it; only resetCard and destroy clear it, so a
		// second initPrizeAndBase without them adds duplicate descriptors.
		for(int c=0; c<_cs_scratch_data_xml.getAreaNum; c++)
		{
			ScratchAreaInfo sai = new ScratchAreaInfo();
			sai.id = c;
			sai.type = _cs_scratch_data_xml.getAreaObjType;
			
			switch(_cs_scratch_data_xml.getPlayType)
			{
			case 1:
				sai.obj_num = DefScratchMatchAndWin3Area.obj_num[c];
				sai.target_num = DefScratchMatchAndWin3Area.target_num[c];
				break;
			case 2:
				sai.obj_num = DefScratchLuckySymbol.obj_num;
				break;
			case 3:
				// Pairing cards keep only the first area, with 9 objects, even when more areas are
				// configured.
				if(c > 0)
				{
					continue;
				}
				sai.obj_num = 9;
				break;
			case 5:
				sai.obj_num = 1;
				sai.target_num = 1;
				break;
			case 6:
				sai.obj_num = 3;
				break;
			default:
				break;
			}

			_areaList.Add(sai);
		}

		_areaBase.bindGameobject(_areaList);
	}

	/// <summary>
	/// 串接後端回傳的 獎項內容
	/// </summary>
	/// <param name="prizes">一格放置金額數 陣列</param>
	public void updatePirzeContent(double[] prizes)
	{
		// Lucky symbol contents stay on the fixed table set in initPrizeAndBase, so server prizes
		// are ignored for play type 2.
		if(_cs_scratch_data_xml.getPlayType != 2)
		{
			_areaBase.setContents = prizes;
		}
	}

	/// <summary>
	/// 重置刮刮卡
	/// </summary>
	public void resetCard()
	{
		_areaBase.clear ();
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.reset();
		}

		_areaList.Clear();
	}
	/// <summary>
	/// 找到未刮開
	/// </summary>
	public void callNextScratch()
	{
		_areaBase.callNextScratch();
	}
	/// <summary>
	/// 創建刮刮樂卡片
	/// </summary>
	/// <param name="resultData"></param>
	public void createNewCard(scratchResultData resultData)
	{
		switch(_cs_scratch_data_xml.getPlayType)
		{
		case 1:
			createNewCard_MatchWin(resultData);
			break;
		case 2:
			createNewCard_LuckySymbol(resultData);
			break;
		case 3:
			createNewCard_Pairing(resultData);
			break;
		case 5:
			createNewCard_LargeNumWins(resultData);
			break;
		case 6:
			createNewCard_Multiplier(resultData);
			break;
		default:
			break;
		}
	}

	private void createNewCard_MatchWin(scratchResultData resultData)
	{
		//區塊數
		int num = _cs_scratch_data_xml.getAreaNum;
		//中獎數
		int[] prizeType = new int[resultData.totalPrize];
		double[] prizeMoney = new double[resultData.totalPrize];
		for(int i=0; i<resultData.totalPrize; i++)
		{
			prizeType[i] = resultData.prizeType[i];
			// Amounts come from the in-game data for the bet and prize type; resultData.prizeType
			// must hold at least totalPrize entries.
			prizeMoney[i] = _scratchInGameData.getPrize(resultData.bet, prizeType[i]);	//獎項資訊
		}

		//如果中獎數小於區塊數 其他區塊放置隨機中獎數 不設定那些送零
		prizeMoney = randomWinValue(num, prizeMoney);

		// randomWinValue has padded the wins to one value per area and shuffled them: 3 areas with
		// one win of 100 become, for example, [0, 100, 0].
		_areaBase.setScratchAreaPrize(prizeMoney);

		_areaBase.createCard();
	}

	private void createNewCard_LuckySymbol(scratchResultData resultData)
	{
		int prizeType = 0;
		int target_num = 0;
		// Only the first prize type counts. With no win, type 0 and target 0 are used, and the
		// amount is still looked up for type 0.
		if(resultData.totalPrize != 0)//有中獎
		{
			prizeType = resultData.prizeType[0];
			target_num = DefScratchLuckySymbol.getTargetNum(prizeType);
		}

		_areaBase.setScratchAreaPrize(prizeType, _scratchInGameData.getPrize(resultData.bet, prizeType), target_num);

		int luckySymbolNum = cs_xml_data.getInstance.getLuckySymbolNum(_cs_scratch_data_xml.getId);
		// Random.Range with ints excludes the upper bound, so the symbol index runs from 1 to
		// luckySymbolNum.
		int symbolIndex = UnityEngine.Random.Range(1, luckySymbolNum + 1);
		_areaBase.createCard(symbolIndex);
	}
	
	private void createNewCard_LargeNumWins(scratchResultData resultData)
	{
		//區塊數
		int num = _cs_scratch_data_xml.getAreaNum;
		//中獎數
		int[] prizeType = new int[resultData.totalPrize];
		double[] prizeMoney = new double[resultData.totalPrize];
		for(int i=0; i<resultData.totalPrize; i++)
		{
			prizeType[i] = resultData.prizeType[i];

			prizeMoney[i] = _scratchInGameData.getPrize(resultData.bet, prizeType[i]);
		}
		
		//如果中獎數小於區塊數 其他區塊放置隨機中獎數 不設定那些送零
		prizeMoney = randomWinValue(num, prizeMoney);
		
		int[] prizes = new int[num];
		for(int c=0; c<num; c++)
		{
			// Each shuffled amount, zeros included, is mapped back to a prize type, so the types
			// and amounts passed below stay paired per area.
			prizes[c] = cs_scratch_main.getInstance.getCurInGameData.getPrizeType(resultData.bet, prizeMoney[c]);
		}
		
		_areaBase.setScratchAreaPrize(prizes, prizeMoney);
		
		_areaBase.createCard();
	}

	private void createNewCard_Pairing(scratchResultData resultData)
	{
		//中獎數
		int[] prizeType = new int[resultData.totalPrize];
		double[] prizeMoney = new double[resultData.totalPrize];
		for(int k=0; k<resultData.totalPrize; k++)
		{
			prizeType[k] = resultData.prizeType[k];
			prizeMoney[k] = _scratchInGameData.getPrize(resultData.bet, prizeType[k]);	//獎項資訊
		}

		// Pairing cards get the server's types and amounts as they are, with no padding or
		// shuffle.
		_areaBase.setWinTypeAndMoney (prizeType, prizeMoney);
		_areaBase.createCard();
	}

	private void createNewCard_Multiplier(scratchResultData resultData)
	{
		//區塊數
		int num = _cs_scratch_data_xml.getAreaNum;
		//中獎數
		int[] prizeType = new int[resultData.totalPrize];
		double[] prizeMoney = new double[resultData.totalPrize];
		for(int i=0; i<resultData.totalPrize; i++)
		{
			prizeType[i] = resultData.prizeType[i];
			prizeMoney[i] = _scratchInGameData.getPrize(resultData.bet, prizeType[i]);	//獎項資訊
		}

		//如果中獎數小於區塊數 其他區塊放置隨機中獎數 不設定那些送零
		prizeMoney = randomWinValue(num, prizeMoney);
		_areaBase.setScratchAreaPrize(prizeMoney);
		_areaBase.createCard();
	}

	/// <summary>
	/// 呼叫自動刮刮，讓Base進入Coroutine
	/// </summary>
	public void callAutoScratchAnim()
	{
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.callAutoScratchAnim();
		}
	}

	/// <summary>
	/// 呼叫 停止自動刮刮動畫，讓Base停止Coroutin
	/// </summary>
	public void callStopAutoScratchAnim()
	{
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.callStopAutoScrathAnim();
		}
	}

	/// <summary>
	/// 刮開 判斷有無中獎
	/// </summary>
	public void callCheckPrize()
	{
		if(_cs_scratch_base != null)
		{
			// Hiding the scratch cover exposes the whole card.
			_cs_scratch_base._mainTexture.SetActive (false);
		}

		//有中獎 球形擴散顯示動畫
		_areaBase.showWinMark ();
		
		//下一個區塊 擴散動畫
		StartCoroutine ("showWinMoney");
	}
	/// <summary>
	/// 顯示贏得多少金額
	/// </summary>
	private IEnumerator showWinMoney()
	{
		// Started by name in callCheckPrize, so the amount appears half a second after the win
		// mark starts.
		yield return new WaitForSeconds (0.5f);

		_areaBase.showWinMoney ();
	}

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public void destroy()
	{
		if(_cs_scratch_base != null)
		{
			_cs_scratch_base.reset();
			_cs_scratch_base = null;
		}
		
		_areaList.Clear();
		
		//執行每種玩法的破壞物件
		if(_areaBase != null)
		{
			// Each play type's own cleanup runs before the card object, which hosts both
			// components, is destroyed.
			_areaBase.destroy ();
		}
		
		if(_card != null)
		{
			GameObject.Destroy(_card);
		}
	}

	/// <summary>
	/// randomWinValue
	/// </summary>
	/// <returns>The win value.</returns>
	/// <param name="areaNum">區塊總數量</param>
	/// <param name="win_money">中獎金額</param>
	private double[] randomWinValue(int areaNum, double[] win_money)
	{
		// Wins fill the first slots and the rest stay 0; wins beyond areaNum are dropped.
		double[] val = new double[areaNum];
		
		for (int row = 0; row < areaNum; row++) 
		{
			double _tmp = 0;
			if(row < win_money.Length)
			{
				_tmp = win_money[row];
			}
			val[row] = _tmp;
			
		}
		
		//將陣列內的得獎値進行亂數交換
		for (int k=0; k < val.Length; k++) 
		{
			// Makes areaNum swaps of two random slots, which may be the same slot, so some values
			// can stay in place.
			int j = UnityEngine.Random.Range (0, val.Length);
			int i = UnityEngine.Random.Range (0, val.Length);
			double temp = val [j];
			val [j] = val [i];
			val [i] = temp;
		}
		
		return val;
	}
}

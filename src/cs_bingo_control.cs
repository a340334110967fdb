/*
 * Holds the client-side state of a bingo session: chosen card count, game state, drawn numbers,
 * the player's cards keyed by index, ranks, prizes, item and auto-play settings, and robot
 * settings. Most of it is exposed through plain get/set properties. Drawn numbers collect in the
 * result list through AddNewNumber, and CheckAnswer, CheckBingo and GetSpecailNumber compare that
 * list against the cards. InitGame clears prize, ranks and results between rounds, while
 * RemoveResult also empties the cards. Helper methods map numbers and states to sprite names,
 * localized strings and sound clips. quitBingoGame resets the shared bingo settings and loads the
 * lobby.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// bingo遊戲的控制資料
/// </summary>
public class cs_bingo_control
{
    #region Field
    private int _cardsAmount;
    private int _groupID;

    private int _state;  // bingo 遊戲狀態 0:wait start 1:choose card 2:start play 3: result 4: result end
    private int _stateParam1; // 記錄狀態參數

    private int _totalCards;

    private double _myPrize; // 記錄該次玩戲總獎金

    private int[] _itemNumbers;

    private int _AutoTimes;
    private int _AutoCD;

    private int _SpinResult;
    private int[] _DrawNumber;

    private cs_bingo_player_data[] _TotalWinners;

    private List<int> _myRank = new List<int>();  // 暫定第一版只有一種玩法 沒有得過獎或只參加 就為 -1

    private List<cs_bingo_group_info> _group_info = new List<cs_bingo_group_info>();

    private int _slotItemRedStar;
    private int _slotItemExp;
    private double _slotItemMoney;

	private bool _bingoRobot;
	/// <summary>
	/// Starts at 999, and quitBingoGame restores the same value on the shared instance.
	/// </summary>
	private int _bingoRobotPlayTimes = 999;
	private bool _startBignoRobot = true;//控制只打一次
	private int _bingoRobotBuyCardAmount;
	
	
    private int _betSelection = 1;

    /// <summary>
    /// Cards in play keyed by index. GetCardInformation, GetBingoCardIndexByCardID and the
    /// special-number methods read it, and RemoveResult empties it.
    /// </summary>
    private Dictionary<int, cs_bingo_card_data> _playCards = new Dictionary<int, cs_bingo_card_data>();
    private Dictionary<int, ResponseFun> _bingo_ctrl_response_func = new Dictionary<int, ResponseFun>();

    private int _itemIndex = 0;

    private const int _maxBingoLine = 12;
    /// <summary>
    /// Index of the middle cell of a 25-cell card (5 by 5). GetSpecailNumber never picks index 12
    /// as a candidate.
    /// </summary>
    private const int _center = 12;

    /// <summary>
    /// Starts at 1. quitBingoGame sets it to 0 on the shared instance.
    /// </summary>
    private int _autoPlay = 1;

    private bool _itemsHaveColdDown = true;
    #endregion

    public enum soundType
    {
        Start = 1, // 遊戲開始音效
        Win = 2, // 勝利
        Lose = 3, // 輸
        Bingo = 4, // Bingo
        OpenBox = 5, // 開寶箱
        BuyItem = 6, // 購買道具
        Freeze = 7, // 凝結道具音效
        ClickNumber = 8, // 點擊號碼音效
        Cooling = 9, // 冷卻道具音效
        Xp = 10, // 經驗值道具
        Instant = 11, // 立即道具
        Remind = 12, // 提示道具
        Prize = 13, // 獎勵情報道具
        PowerUp = 14, // 號碼增加道具
        RankCountDown = 15, // 最後10秒前倒數計時的音效
        Wave = 16, // 波浪效果音效
        JP = 17,
        SomeOneBingo = 18
    }


    #region Getter Setter
	public int CardAmount  // 玩家選擇的卡片數量
    {
        get { return this._cardsAmount; }
        set { this._cardsAmount = value; }
    }

	public int GroupID
    {
        get { return this._groupID; }
        set { this._groupID = value; }
    }

	public int GameState  // 當前遊戲狀態
    {
        get { return this._state; }
        set { this._state = value; }
    }


    public int TotalPlayers
    {
        get { return this._totalCards; }
        set { this._totalCards = value; }
    }

    public double MyTotalPrize
    {
        get { return this._myPrize; }
        set { this._myPrize = value; }
    }


	public List<int> PlayerSelfRank // 玩家當場的所有排名
    {
        get { return this._myRank; }
    }


	public int GameStateParam1 // Game State 第一個參數
    {
        get { return this._stateParam1; }
        set { this._stateParam1 = value; }
    }


	public int[] ItemNumbers // 玩遊戲中 顯示哪些開獎號道具的數字
    {
        get { return this._itemNumbers; }
        set { this._itemNumbers = value; }
    }


	public int AutoTimes // 規則：剩餘的時間比AutoCD大，一次加AutoTimes個步驟，反之加1個步驟
    {
        get { return this._AutoTimes; }
        set { this._AutoTimes = value; }
    }
	
	public int AutoCD // 請同上
    {
        get { return this._AutoCD; }
        set { this._AutoCD = value; }
    }


	public int SpinResult // 玩遊戲 是否有開到轉帲輪獎勵
    {
        get { return this._SpinResult; }
        set { this._SpinResult = value; }
    }


	public int[] DrawNumbers // 每一局開出哪些數字
    {
        get { return this._DrawNumber; }
        set { this._DrawNumber = value; }
    }


	public cs_bingo_player_data[] TotalWinners // Result時告訴client 有中獎的玩家和贏得了多少金額
    {
        get { return this._TotalWinners; }
        set { this._TotalWinners = value; }
    }

    public int SlotItemRedStar
    {
        get { return this._slotItemRedStar; }
        set { this._slotItemRedStar = value; }
    }

    public int SlotItemExp
    {
        get { return this._slotItemExp; }
        set { this._slotItemExp = value; }
    }

    public double SlotItemMoney
    {
        get { return this._slotItemMoney; }
        set { this._slotItemMoney = value; }
    }

    public bool BingoRobot
    {
        get 
		{ 
			return this._bingoRobot; 
		}
        set 
		{ 
			this._bingoRobot = value; 
		}
    }
	public bool StartBingoRobot
	{
		get 
		{ 
			return this._startBignoRobot; 
		}
		set 
		{ 
			this._startBignoRobot = value; 
		}
	}
	public int BingoRobotPlayTimes
	{
		get 
		{ 
			return this._bingoRobotPlayTimes; 
		}
		set 
		{ 
			this._bingoRobotPlayTimes = value; 
		}
	}
	public int BingoRobotBuyCardAmount
	{
		get 
		{ 
			return this._bingoRobotBuyCardAmount; 
		}
		set 
		{ 
			this._bingoRobotBuyCardAmount = value; 
		}
	}
    /// <summary>
    /// Returns the value at the given column of the line array that cs_xml_data returns for the
    /// given row. An out-of-range column throws.
    /// </summary>
    public int BingoLineContent(int row, int column)
    {
        return cs_xml_data.getInstance.getBingoLines(row)[column];
    }

    public List<cs_bingo_group_info> Group_Info
    {
        get { return this._group_info; }
        set { this._group_info = value; }
    }

    public int BetSelection
    {
        get { return this._betSelection; }
        set { this._betSelection = value; }
    }

    public int ItemIndex
    {
        get { return this._itemIndex; }
        set { this._itemIndex = value; }
    }

    public int maxLine
    {
        get { return _maxBingoLine; }
    }

    public int Center
    {
        get { return _center; }
    }

    private int _curpage;
    public int CurPage
    {
        get { return this._curpage; }
        set { this._curpage = value; }
    }

    private int _itemPackageIndex;
    public int ItemPackageIndex
    {
        get { return this._itemPackageIndex; }
        set { this._itemPackageIndex = value; }
    }

    /// <summary>
    /// Side length of a card, so a card holds 5 × 5 = 25 cells.
    /// </summary>
    public const int _bingoSize = 5; //bingo cardㄉsize size*size

    public Dictionary<int, cs_bingo_card_data> PlayCards
    {
        get
        {
            return this._playCards;
        }
        set
        {
            this._playCards = value;
        }
    }

    private int _currentClick = 0;
    public int CurrentClick
    {
        get
        {
            return _currentClick;
        }
        set
        {
            _currentClick = value;
        }
    }

    public bool ItemColdDown
    {
        get
        {
            return this._itemColdDown;
        }
        set
        {
            this._itemColdDown = value;
        }
    }

    public int AutoPlay
    {
        get
        {
            return this._autoPlay;
        }
        set
        {
            this._autoPlay = value;
        }
    }

    public bool ItemsHaveColdDown
    {
        get
        {
            return this._itemsHaveColdDown;
        }
        set
        {
            this._itemsHaveColdDown = value;
        }
    }

    private bool _itemColdDown = false;

    private bool _helper = false;
    public bool Helper
    {
        get { return _helper; }
        set { _helper = value; }
    }

    /// <summary>
    /// Returns the live result list itself, not a copy, so changes by the caller change this
    /// object's draw history. GetAllResult does the same.
    /// </summary>
    public List<int> ResultList
    {
        get { return this._resultList; }
    }

    #endregion

    #region Method

    //初始化遊戲
    public void InitGame() {
		// Cards are kept here, so the same cards can carry into the next round. RemoveResult is
		// the method that also clears the cards.
		this._myPrize = 0;
		this._myRank.Clear ();
        this._resultList.Clear();
    }

    //初始化個人排名紀錄
    public void InitPlayerSelfRank()
    {
        this._myRank.Clear();
    }

    //添加一則個人的排名進入清單裡
    public void AddToPlayerSelfRank( int rank )
    {
        this._myRank.Add(rank);
    }


    
    //下面一部分為數字處理
    private List<int> _resultList = new List<int>();

    public int GetResultCount()
    {
        return this._resultList.Count;
    }

    /// <summary>
    /// Reads the most recently added number. Call it only when GetResultCount() is above zero,
    /// because an empty list has no last element.
    /// </summary>
    public int GetLastNumber()
    {
        return this._resultList[this._resultList.Count - 1];
    }

    public void AddNewNumber(int number)
    {
        this._resultList.Add(number);
    }


    //輸出result
    public List<int> GetAllResult()
    {
        return this._resultList;
    }

    //根據初始化給出的key，返回對應的牌盤
    public cs_bingo_card_data GetCardInformation(int index)
    {
        // Returns the card stored under index, or null when no card has that key, including when
        // the dictionary is empty.
        foreach (KeyValuePair<int, cs_bingo_card_data> kvp in this._playCards)
        {
            if (this._playCards.ContainsKey(index))
            {
                return this._playCards[index];
            }
        }

        return null;
    }

    /// <summary>
    /// Exact match on the card's ID across all cards. When nothing matches, it logs in debug builds
    /// and returns 0.
    /// </summary>
    public int GetBingoCardIndexByCardID(double cardID)
    {
        foreach (KeyValuePair<int, cs_bingo_card_data> kvp in this._playCards)
        {
            if (kvp.Value.cardID == cardID)
            {
                return kvp.Key;
            }
        }
        if(GameConfig.DEBUG)
            Debug.Log("Wrong CardID.");
        return 0;
    }
    
    //从当前卡片中随机挑NOW个与结果号码不符的数字，并换其itemType为TYPE
    public void GetSpecailNumber(int cardIndex, int type, int value = 1)
    {
        // Marks up to value random cells on one card with item type type. Example: with draws {3,
        // 8} and a card whose undrawn, non-center cells with itemType 0 hold 5, 9 and 14, value 2
        // marks two of those three, and the same cell is never picked twice.
        List<cs_bingo_content_data> _numberCanbeChoose = new List<cs_bingo_content_data>();
        cs_bingo_content_data _highlightNumber = new cs_bingo_content_data();

        for (int i = 0; i < this._playCards[cardIndex].bingoCard.Length; ++i)
        {
            // A cell is a candidate only if its number is not yet drawn, it is not the center
            // cell, and it carries no item type yet (0).
            if (!this._resultList.Contains(this._playCards[cardIndex].bingoCard[i].number) && i != 12 && this._playCards[cardIndex].bingoCard[i].itemType == 0)
            {
                _numberCanbeChoose.Add(this._playCards[cardIndex].bingoCard[i]);
            }
        }

        for (int i = 0; i < _numberCanbeChoose.Count; ++i)
        {
            Debug.Log("Can be Choose :" + _numberCanbeChoose[i].number);
        }

        for (int i = 0; i < value && _numberCanbeChoose.Count > 0; ++i)
        {
            // Stops early when fewer candidates remain than value.
            _highlightNumber = _numberCanbeChoose[UnityEngine.Random.Range(0, _numberCanbeChoose.Count)];
            this._playCards[cardIndex].GetContentByNumber(_highlightNumber.number).itemType = type;
            _numberCanbeChoose.Remove(_highlightNumber);
        }
    }
    //找到對的號碼並把它更換成指定的道具類型(itemType)
    public void SetSpecailNumber(int cardIndex, int type, int numberindex)
    {
        // Unlike GetSpecailNumber, numberindex here is the cell's position in the card array, not
        // the number printed on the cell.
        this._playCards[cardIndex].bingoCard[numberindex].itemType = type;
    }
    //回傳這個數至buyResutl的結果是否有匹配到玩家的卡片
    public bool CheckAnswer(int value)
    {
        return this._resultList.Contains(value);
    }

    //檢查清單中的號碼是否都已開出
    public bool CheckBingo(List<int> checkList)
    {
        // Returns true only when every number in checkList has been drawn. An empty list therefore
        // returns true.
        for (int i = 0; i < checkList.Count; ++i)
        {
            if (!this._resultList.Contains(checkList[i]))
            {
                return false;
            }
        }

        return true;
    }

    //bingo遊戲GOOD BYE時 清除查詢過數字result清單
    public void RemoveResult()
    {
        this._resultList.Clear();
        this._playCards.Clear();
    }

    public string GetItemSpriteNameByIndex(int number)
    {
        // 1 to 7 map to item_01 to item_07, 8 maps to item_12 and 9 maps to item_11. Any other
        // value returns null, so callers must handle null.
        switch (number)
        {
            case 1:
                return "item_01";
            case 2:
                return "item_02";
            case 3:
                return "item_03";
            case 4:
                return "item_04";
            case 5:
                return "item_05";
            case 6:
                return "item_06";
            case 7:
                return "item_07";
            case 8:
                return "item_12";
            case 9:
                return "item_11";
            default:
                return null;
        }
    }

    public string ShowGameStateInfoString(int state, int para)
    {
        // The states match the _state field's values 0 to 4. For states 1, 3 and 4, the
        // placeholder %2 in the localized text is replaced with para. Any other state gets a
        // default string.
        switch (state)
        {
            case 0:
                return cs_xml_data.getInstance.getStr(7964);
            case 1:
                return cs_xml_data.getInstance.getStr(7953).Replace("%2", para.ToString());
            case 2:
                return cs_xml_data.getInstance.getStr(7951);
            case 3:
                return cs_xml_data.getInstance.getStr(7973).Replace("%2", para.ToString());
            case 4:
                return cs_xml_data.getInstance.getStr(7952).Replace("%2", para.ToString());
            default:
                return cs_xml_data.getInstance.getStr(7931);
        }
    }

    public string ShowGameCardsStandBy(int value)
    {
        return string.Format(GMethod.getLocalizeString("40104"), value);
    }

    public string GetBingoNumberBackGround(int content)
    {
        // The ranges are 1–15 red, 16–30 yellow, 31–45 green and 46–60 blue. Example: 37 gives
        // green. Zero, negative numbers and numbers above 60 all give purple.
        if (content > 0 && content <= 15)
            return "bingo_ball_red";
        if (content > 15 && content <= 30)
            return "bingo_ball_yellow";
        if (content > 30 && content <= 45)
            return "bingo_ball_green";
        if (content > 45 && content <= 60)
            return "bingo_ball_blue";

        return "bingo_ball_purple";
    }

    public void playSound(soundType soundId)
    {
        // The clip name comes from the enum's numeric value. Example: soundType.Bingo plays
        // "bonus_4".
        int _SoundID = (int)soundId;
        cs_main.getInstance.getCsAudioM.playBingoEffectSound(string.Format("bonus_{0}", _SoundID), false);
    }

    public void playNumberSound(int index)
    {
        // Example: index 7 plays "effect_bingo_7".
        cs_main.getInstance.getCsAudioM.playBingoEffectSound(string.Format("effect_bingo_{0}", index), false);
    }

    #endregion

    public void quitBingoGame()
    {
        // These resets go through the shared bingo instance held by cs_main, not necessarily this
        // object.
        cs_main.getInstance.getCsBingo.CardAmount = 0;
        cs_main.getInstance.getCsBingo.AutoPlay = 0;
        cs_main.getInstance.getCsBingo.CurPage = 0;

        // next_scene is set before runScene("loadScene") is called, so that the lobby scene is set
        // as the one to load next.
        cs_main.getInstance.getPM.next_scene = "_Lobby";
        cs_player_self_data.getInstance.table_Info.game_id = 0;
        cs_main.getInstance.getPM.runScene("loadScene");
        cs_player_self_data.getInstance.lastGameTypeID = 11;
        cs_main.getInstance.getTournamentData.tournamentRankInfo = null;

        cs_net_sender_bingo.getInstance.SendBingoRequest(1, 0);

        // These four values match the field initializers, so the next session starts with robot
        // play off and its default counts.
        cs_main.getInstance.getCsBingo.StartBingoRobot = true;
        cs_main.getInstance.getCsBingo.BingoRobotPlayTimes = 999;
        cs_main.getInstance.getCsBingo.BingoRobotBuyCardAmount = 0;
        cs_main.getInstance.getCsBingo.BingoRobot = false;
    }
	
	public int SwtichIconIndex(int index)
	{
		// 1 to 4 map to themselves, then 5→9, 6→7, 7→6, 8→5 and 9→8. Any other index returns 0.
		switch(index)
		{
		case 1: return 1;
		case 2: return 2;
		case 3: return 3;
		case 4: return 4;
		case 5: return 9;
		case 6: return 7;
		case 7: return 6;
		case 8: return 5;
		case 9: return 8;
		default: return 0;
		}
	}
}

/*
 * Keeps per-seat betting state for a blackjack table and forwards each change to GameUI, which
 * must be assigned before any method that reaches it. _betVect holds one uint per seat and pile,
 * where 0 means the pile has no chips and any other value marks it taken. The amount arrays hold
 * each seat's main, any-pair and insurance totals, the player's own bets and the amounts recorded
 * for rebetting. Callers report bets, splits, awards, losses and pushes; the methods update the
 * stored totals before refreshing chip texts, most of which show the main total minus insurance.
 */
using System.Collections.Generic;

public class cs_blackjack_tablebet_manager
{
	//玩家數量
	private int SeatNum;//玩家座位數
	private int pileTagNum;//每個座位壓注區域
	
	//此類別屬性
	private int _uid;//玩家Point
	private int _seatID;//玩家座位編號
	private int _pileID;//下注區域編號
	
	//筹码类的数量
	public const int CHIP_BUTTON_NUM = 5;
	
	private double[] _vRebet;//記錄下注(每個人)
    private double[] _vRebetAnyPair;//記錄一對邊　邊注
	
	private double[] _vSelfBet = null; //記錄自己主注,存每個人的下注值
	private double[] _vSelfAnyPair = null; //記錄自己的 ANY Pair 邊注
	
	/// <summary>
	/// _vRebet, _vRebetAnyPair and the self arrays are sized by seatNum, but these three are fixed
	/// at 5, so seats passed to addBetData and its siblings must be 0 to 4 whatever seatNum is.
	/// </summary>
	private double[] _bet_data = new double[5];		//	每位玩家的　主注　金額
	private double[] _pair_data = new double[5];		//	每位玩家的　邊注　金額
	private double[] _insu_data = new double[5];		//	每位玩家的　保險　金額
	
	//所有下注区域的筹码list //筹码分主赌注与边注
	private List<uint[]> _betVect = new List<uint[]>();
	
	public cs_ngui_blackjack_game GameUI;//ngui_blackjack_game
	
	
	public cs_blackjack_tablebet_manager(int seatNum, int pileNum)
	{
		this.SeatNum = seatNum;
		this.pileTagNum = pileNum;
		
		// initBetVect reads SeatNum and pileTagNum, so the two assignments above must come first.
		initBetVect();
		
		_vRebet = new double[seatNum];
		_vRebetAnyPair = new double[seatNum];
		_vSelfBet = new double[seatNum];
		_vSelfAnyPair = new double[seatNum]; 
		
		for (int i = 0; i < seatNum; i++) {
            _vSelfBet[i] = 0;
            _vRebet[i]	 = 0;
            _vRebetAnyPair[i] = 0;
        }
	}

	
	//使用者UID
	public int betUID{
		get {
			return (this._uid);
		}
		set {
			_uid = value;
		}
	}
	
	public int seatID{
		get {
			return (this._seatID);
		}
		set {
			_seatID = value;
		}
	}
	
	public int pileID{
		get {
			return (_pileID);
		}
		set {
			_pileID = value;
		}
	}
	//	主賭注
	public void addBetData(int _index , double _bet)
	{
		// Negative amounts are stored as 0; an _index outside 0 to 4 throws
		// IndexOutOfRangeException.
		double __bet = _bet;
		if( __bet < 0 ) {
			__bet = 0;
		}
		this._bet_data[_index] = __bet;
	}

	
	/**
	 * @param _index
	 * @param _bet
	 * 	邊賭注
	 */
	public void addPairData(int _index , double _bet)
	{
		double __bet = _bet;
		if( __bet < 0 ) {
			__bet = 0;
		}
		this._pair_data[_index] = __bet;
	}
	
	/**
	 * @param _index
	 * @param _bet
	 * 	保險注
	 */
	public void addInsuData(int _index , double _bet)
	{
		double __bet = _bet;
		if( __bet < 0 ) {
			__bet = 0;
		}
		this._insu_data[_index] = __bet;
	}

	/**
	 * @param _index
	 * @return
	 */
	public double getBetData(int _index) {
		return this._bet_data[_index];
	}

	
	/**
	 * @param _index
	 * @return
	 */
	public double getPairData(int _index) {
		return this._pair_data[_index];
	}
	
	/**
	 * @param _index
	 * @return
	 */
	public double getInsuData(int _index) {
		return this._insu_data[_index];
	}
	
	
	public void addObject(uint betObjUID, int seat, int pileTagID)
	{
		// Stores a real chip-object uid, where the onSet and onAdd methods store the marker 1;
		// either non-zero value counts as taken.
		this._betVect[seat][pileTagID] = betObjUID;
	}
		
	private void initBetVect()
	{
		for (int i = 0; i < SeatNum; i++)
		{
			this._betVect.Add(new uint[pileTagNum]);
		}
	}
	
	/// <summary>
	/// Clears every pile marker of the seat and its own main bet, but leaves its any-pair self bet
	/// and the totals in the 5-slot arrays.
	/// </summary>
	public void clearSeatUID(int seatID)
	{
		for (int i = 0; i < pileTagNum; i++)
		{
			this._betVect[seatID][i] = 0;
		}
		resetSelfBet(seatID);
	}		
	
	public uint getUID(int _seat, int _pileTagID)
	{
		uint[] _vSeatBet = null;
		uint _uid = 0;
		
		_vSeatBet = this._betVect[_seat];
		_uid = _vSeatBet[_pileTagID];
		
		return _uid;
	}
	
	public uint[] getBetUIDBySeatID(int _seatID)
	{
		return _betVect[_seatID];	
	}
	
	
	#region 金額部分
	
	/// <summary>
	/// 自己下注總額
	/// </summary>
	public double selfBetSum()
	{
		double sum = 0;
        // Adds main and any-pair self bets over every seat; resetSelfBet clears only the main
        // part, so any-pair amounts stay in the sum until setSelfAnyPair or removeSeatBets zeroes
        // them.
        for (int i = 0; i < SeatNum; i++) 
		{
            sum += _vSelfBet[i];
			sum += _vSelfAnyPair[i];
        }
        return sum;
	}
	
	public void resetSelfBet(int _seatID)
	{
		_vSelfBet[_seatID] = 0;
	}
	
	public void setSelfBet(int _seatID, double _bet)
	{
		_vSelfBet[_seatID] = _bet;
	}

	public void setSelfAnyPair(int _seatID, double _bet)
	{
		_vSelfAnyPair[_seatID] = _bet;
	}
        
	// 自己 all-in, 其他人 allin, AI all-in, 都會用到
	public uint getBetUID(int seatID, int pileTagID)
	{		
		// Negative ids return 0, read as an empty pile; ids past the ends still throw.
		if(seatID < 0 || pileTagID < 0)
            return 0;
		
		return _betVect[seatID][pileTagID];
	}
	#endregion
	
	// 壓 只有贏的主壓或 any pair 會用到
	public void onSetBet(int _seat, double _setBet)
	{
		// Takes the seat's new main total, not an increment. On an empty pile 0 it marks the pile
		// and shows the whole amount, animated when IsCheckAllChipType accepts it, else as a rebet
		// chip of kind 0. On a taken pile only the difference is animated: stored 100 and _setBet
		// 250 animate 150.
		int pileTagID = 0;
		uint uid = getUID(_seat, pileTagID);
		
		double setBet = 0;
		if(uid == 0)
		{
			_betVect[_seat][pileTagID] = 1;
			
			setBet = _setBet;
			
			
			if(GameUI.IsCheckAllChipType(setBet))
			{
				GameUI.addBetWithAnimation(_seat ,_setBet, setBet);
			}else{
				GameUI.createRebetChip(_seat , pileTagID , setBet, 0);
			}

		}else{
			setBet = _setBet  - getBetData(_seat);
			GameUI.addBetWithAnimation(_seat , _setBet, setBet);
		}
		
		// The total is stored after the animation so the difference above uses the old value;
		// reading it back yields the clamped amount, and a zero total leaves the text unchanged.
		addBetData(_seat, _setBet);
		setBet = getBetData(_seat);
		if(setBet > 0)
		{
			GameUI.setChipsUpText(_seat, setBet);
		}
		
	}
	
	public void resetBetVect(int seatID)
	{		
		for (int i = 0; i < pileTagNum; i++)
		{			
			_betVect[seatID][i] = 0;
		}
	}
	
	public void onSetAnyPair(int _seat, double _setBet)
	{
		// Mirrors onSetBet on pile 6 with the any-pair totals and rebet kind 1, so pileNum must be
		// at least 7.
		int _pileTagID = 6;
		uint uid = getUID(_seat, _pileTagID);
		double setBet = 0;
		
		if(uid == 0)
		{
			_betVect[_seat][_pileTagID] = 1;
			
			setBet = _setBet;
			
			if(GameUI.IsCheckAllChipType(setBet))
			{
				GameUI.addBetWithAnimation(_seat ,_setBet, setBet, _pileTagID);
			}else{
				GameUI.createRebetChip(_seat , _pileTagID , setBet, 1);
			}

		}else{
			setBet = _setBet - getPairData(_seat);
			GameUI.addBetWithAnimation(_seat, _setBet, setBet, _pileTagID);
		}
		
		addPairData(_seat, _setBet);
		setBet = getPairData(_seat);
		
		if(setBet > 0){
			//down text 是 anyPair 下注區
			GameUI.setChipsDownText(_seat, setBet);
		}
	}
	//设置筹码
	public void onAddBet(int seat, int pileTagID, double addBet)
	{
		uint uid = this._betVect[seat][pileTagID];
		// Every pile, insurance pile 5 included, adds addBet to the seat's main total; this is why
		// the texts subtract the insurance amount.
		double _setBet = getBetData(seat) + addBet;
		addBetData(seat, _setBet);
		double _insuBet = _insu_data[seat];
		
		if(uid == 0)
			this._betVect[seat][pileTagID] = 1;
		
		if(pileTagID == 0)
		{
			GameUI.setChipsUp2Text(seat, _setBet - _insuBet);
		}
		else if(pileTagID == 1)
		{
			GameUI.setChipsUp2Text(seat, _setBet - _insuBet);
		}
		else if(pileTagID == 2)
		{
			// 壓第一次 車 倍 後 場上 籌碼狀態改變
			if(_setBet != addBet * 2)
			{
				// Pile 2 keeps the addition only when the new total is exactly twice addBet:
				// stored 100 plus 100 gives 200 and stays, while stored 150 plus 100 gives 250 and
				// goes back to 150.
				_setBet = _setBet - addBet;
				addBetData(seat, _setBet);
			}
			GameUI.setChipsDown2Text(seat, _setBet - _insuBet);
		}else if(pileTagID == 5)
		{
			// Insurance is overwritten with addBet rather than added to.
			this.addInsuData(seat,addBet);
		}

		GameUI.onAddBet(seat , pileTagID , addBet);
	}
	
	public void onSplitBet(int seat)
	{
		uint _uid0 = this._betVect[seat][0];
		uint _uid1 = this._betVect[seat][1];
		uint _uid2 = this._betVect[seat][2];
		double _bet = 0;
		
		
		// Nothing happens unless pile 0 holds chips. Piles 1 and 2 are created and marked only
		// when empty, so a repeated call does not create them twice; the original chip object is
		// then removed and both piles are positioned.
		if(_uid0 == 0) return;
		
		_bet = getBetData(seat);
		double _insuBet = this._insu_data[seat];
		
		//同時賭注區寫數值
		//指第二區域
		GameUI.setChipsDown2Text(seat, _bet - _insuBet);
		
		if(_uid1 == 0) {
			GameUI.createGameBet(seat , 1);
			this._betVect[seat][1] = 1;
		}	
		if(_uid2 == 0) {
			GameUI.createGameBet(seat , 2);	//創造對 後賭注 (主、邊賭)
			this._betVect[seat][2] = 1;
		}
		
		//修改原始主籌碼為下注區
		GameUI.removeChipObject(seat);			
		//位子移動
		GameUI.setGameBetPos(seat , 1);	//(上	賭注)	
		GameUI.setGameBetPos(seat , 2);	//(下賭注)
	}
	
	/**
	 * 取得此桌下注區上限
	 * @param _seat
	 * @return
	 */
	private double getBetValue(int _seat) {
		double _bet = cs_blackjack_main.getInstance.getBetValue(_seat);
		return _bet;
	}
	
	
	public void onSetInsure(int _seat, double _setBet)
	{
	}
	
	/**
	 * 繪製下注區籌碼
	 * @param nRefValue
	 */
	public void loadSymbol_BaseChip(double nRefValue)
	{
		// Finds nRefValue by exact equality among the first 20 base chip values; when it is not
		// found, no button or level changes.
		int i_Target_StartIndex = -1;
		
		for( int i = 0; i < 20; i ++ ) {
			
			if( GameBetDef.BASE_CHIP_VALUE[i] == nRefValue ) {
				i_Target_StartIndex = i;
				break;
			}
			
		}
		
		if( i_Target_StartIndex != -1 ) {
			double[] tmp_count = new double[CHIP_BUTTON_NUM];
			// The five buttons take consecutive values from the found index, so the table must
			// hold at least index + 5 entries.
			for(int i = 0; i < CHIP_BUTTON_NUM; i ++ ) {
				
				double data = GameBetDef.BASE_CHIP_VALUE[i_Target_StartIndex+i];
				
				GameUI.setChipBoxTexture(i);
				GameUI.setChipBoxValue(i, i_Target_StartIndex+i);
				tmp_count[i] = data;
			}
			GameUI.chipCount = tmp_count;
			
			// Each level is how many of one chip make the next, truncated to int; the last
			// compares the top chip with maxBet. Example: chips 10, 50, 100, 500, 1000 and maxBet
			// 20000 give 5, 2, 5, 2, 20. The return at i 4 ends the loop before tmp_count[5] would
			// be read.
			double tmp_level = 0;
			for(int i=0; i<tmp_count.Length; i++)
			{	
				if(i == 4)
				{
					tmp_level = (cs_blackjack_main.getInstance.gameInfo.maxBet / tmp_count[i]);
					GameUI.chipLevel[i] = (int)tmp_level;
					return;
				}
				
				tmp_level = (tmp_count[i + 1] / tmp_count[i]);
				int tmp_Level  = (int)tmp_level;
				GameUI.chipLevel[i] = tmp_Level;

			}

		}
	}
	
	//記錄下注(每個人)
	public void recordBet(int seat, double bet)
	{
		_vRebet[seat] = bet;
	}
	
	//記錄ANY Pair下注(每個人)
	public void recordAnyPair(int seat, double bet)
	{
		_vRebetAnyPair[seat] = bet;
	}
	
	//取下注額
	public double getRebetValue(int seat)
	{
		// Out-of-range seats give 0 instead of throwing.
		if (seat < 0 || seat >= SeatNum)
			return 0;
		return _vRebet[seat];
	}
	
	//取下注額（全部）
	public double[] getRebetBet()
	{
		// Returns the stored array itself, so a caller's writes change the recorded rebet values.
		return _vRebet;
	}
	
	public double[] getRebetAnyPair()
	{
		return _vRebetAnyPair;
	}
	public double getRebetAniPairValue(int seat)
	{
		if (seat < 0 || seat >= SeatNum)
            return 0;
        return _vRebetAnyPair[seat];
	}
	
	//清除下注額
	public void resetRebet()
	{
		for (int i = 0; i < SeatNum; i++) 
		{
            _vRebet[i] = 0;
			_vRebetAnyPair[i] = 0;
        }
	}
	
	/**
	 * 移除座位上所有玩家籌碼
	 * @param seat
	 */
	public void removeSeatBets(int seat)
	{
		// Every pile of the seat is cleared, i being the pile id.
		for (int i = 0; i < pileTagNum; i++)
		{
			// loseAllBet only asks GameUI to clear each pile; the markers in _betVect stay set
			// until resetBetVect or clearSeatUID clears them. The five-slot totals are zeroed
			// afterwards, so seat must be 0 to 4 here.
			loseAllBet(seat,  i);		
		}
	
		_vSelfBet[seat] = 0;
		_vSelfAnyPair[seat] = 0;
		_bet_data[seat] = 0;
		_pair_data[seat] = 0;
		_insu_data[seat] = 0;
	}
	
	/**
	 * 顯示其他玩家的位置金額
	 * @param seat
	 * @param pileTagID
	 * @param addBet
	 */
	public void showOtherPlayerBet(int seat, int pileTagID, double addBet)
	{
		uint _uid = this._betVect[seat][pileTagID];
		// For piles other than 5 this overwrites the stored amount with addBet, unlike onAddBet, which adds to it.
		if(pileTagID != 5)
			this.addBetData(seat, addBet);
		double _insuBet = _insu_data[seat];
	
		if(_uid == 0)
			this._betVect[seat][pileTagID] = 1;
		
		// Pile 0 sets the first text and calls changeBetShow; pile 5 stores insurance without
		// touching the main total.
		if(pileTagID == 0)
		{
			GameUI.setChipsUpText(seat, addBet - _insuBet);
			GameUI.changeBetShow(seat);		
		}
		else if(pileTagID == 1)
		{
			GameUI.setChipsUp2Text(seat, addBet - _insuBet);
			
		}
		else if(pileTagID == 2)
		{
			GameUI.setChipsDown2Text(seat, addBet - _insuBet);
		}else if(pileTagID == 5)
		{
			GameUI.changeBetShow(seat);
			this.addInsuData(seat,addBet);
		}		
	}
	

	
	public void award ( int _seat, int _pileTagID, double addBet)
	{
		// Shows the stored total plus addBet minus insurance but does not store it; the chips
		// themselves move through GameUI.award. An empty pile is skipped.
		uint _uid = this._betVect[_seat][_pileTagID];
		
		if(_uid == 0) {
			return;
		}
		
		double _setBet = this.getBetData(_seat) + addBet;
		double _insuBet = _insu_data[_seat];
		
		if(_pileTagID == 0) 
		{
			GameUI.setChipsUp2Text(_seat, _setBet - _insuBet);
		} else if(_pileTagID == 1) 
		{
			GameUI.setChipsUp2Text(_seat, _setBet - _insuBet);
		} else if(_pileTagID == 2) 
		{
			GameUI.setChipsDown2Text(_seat, _setBet - _insuBet);			
		}
		
		GameUI.award(_seat,  _pileTagID , addBet);
	}
	
	public void loseBet (int _seat, int _pileTagID, double _bet)
	{
		uint _uid = this._betVect[_seat][_pileTagID];
		
		if(_uid == 0) {
			return;
		}
		
		// The text shows _bet as given, without subtracting insurance, and GameUI.loseBet always
		// receives 5 as its last argument.
		int tempPos = 5;
		
		if(_pileTagID == 0) 
		{
			GameUI.setChipsUp2Text(_seat, _bet);			
		} else if(_pileTagID == 1) 
		{
			GameUI.setChipsUp2Text(_seat, _bet);		
		} else if(_pileTagID == 2) 
		{
			GameUI.setChipsDown2Text(_seat, _bet);		
		}	
		
		GameUI.loseBet (_seat,  _pileTagID , tempPos);
	}
	
	public void pushBet ( int _seat, int _pileTagID )
	{
		// Piles without chips are skipped; the stored totals are left as they are.
		uint _uid = this._betVect[_seat][_pileTagID];
		
		if(_uid == 0) {
			return;
		}

		GameUI.pushBet (_seat,   _pileTagID );
	}
	
	/**
	 * 移除下注區所有籌碼
	 * @param _seat
	 * @param _pileTagID
	 */
	public void loseAllBet(int seat, int pileTagID)
	{
		GameUI.loseAllBet(seat, pileTagID);
	}
}

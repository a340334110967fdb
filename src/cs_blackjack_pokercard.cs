/*
 * Holds one playing card's state (id, suit index, rank, blackjack score, face-down and enabled
 * flags) and drives its NGUI sprite and HOTween movement. init(GameObject) must run first, since
 * it binds the UISprite that every drawing method writes to; Init() and changeCardID reset values
 * without rebinding. changeCardID decodes a 1-based card number into type, value and score,
 * drawCardIcon picks face or back from _dark and _enable, and creatIcon builds the sprite name.
 * The move methods parse target positions and tween localPosition while keeping z. On completion
 * they may chain removeCard or a callback into cs_blackjack_main.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_blackjack_pokercard
{
	/// <summary>
	/// 紙牌 ID
	/// </summary>
	private int _pCardID;
	
	/// <summary>
	/// 紙牌類別
	/// </summary>
	private int _pCardType;
	
	/// <summary>
	/// 紙牌數值 (J,Q,K 都算 11)
	/// </summary>
	private int _pCardValue;
	
	/// <summary>
	/// 紙牌點數 (J,Q,K 都算 10)
	/// </summary>
	private int _pCardScore;
	
	/// <summary>
	/// 控制卡牌是否可以顯示
	/// </summary>
	private bool _enable;
	
	/// <summary>
	/// 控制卡牌顯示正反面
	/// </summary>
	private bool _dark;
	
	/// <summary>
	/// 卡牌寬度
	/// </summary>
	private float _cardWidth;
	
	/// <summary>
	/// 卡牌長度
	/// </summary>
	private float _cardHeight;
	
	/// <summary>
	/// 卡牌 UID
	/// </summary>
	private int _uid;
	
	/// <summary>
	/// 卡牌反面名稱
	/// </summary>
	private string _cardBackName;
	
	/// <summary>
	/// 卡牌
	/// </summary>
	private GameObject _cardAni;
	
	/// <summary>
	/// 卡牌 sprite
	/// </summary>
	private UISprite _cardSprite;
	
	/// <summary>
	/// 建構
	/// </summary>
	/// <param name="cardUID">卡牌 UID</param>
	/// <param name="plane">卡牌於哪個平面上</param>
	/// <param name="cardBackName">哪一套牌的背面</param>
	public cs_blackjack_pokercard(int cardUID, uint plane, string cardBackName)
	{
		// Only the uid and back suffix are kept; sprite, size and card values stay at their
		// defaults until init(GameObject) runs.
		_uid = cardUID;
		
		_cardBackName = cardBackName;
		
	}
	
	#region 卡牌屬性
	
	/// <summary>
	/// _cardID 卡牌 ID
	/// </summary>
	public int pCardID	{
		get {
			return _pCardID;			}
		set {			_pCardID = value;	}}
	
	/// <summary>
	/// _cardType 卡牌類別
	/// </summary>
	public int pCardType{
		get { return _pCardType; }
		set { _pCardType= value; }	
	}
	
	/// <summary>
	/// _cardValue 卡牌數值
	/// </summary>
	public int pCardValue{
		get {	return _pCardValue;	}
		set {	_pCardValue = value;	}	
	}
	
	/// <summary>
	/// _cardScore 卡牌點數
	/// </summary>
	public int pCardScore
	{
		get {	return _pCardScore;	}
		set { _pCardScore = value; }
	}
	
	/// <summary>
	/// 控制卡牌是否可顯示
	/// </summary>
	public bool enable{
		get {	return _enable;	}
		set { _enable = value; }
	}
	
	/// <summary>
	/// 卡牌長寬資訊
	/// </summary>
	public float oriW{
		get {return _cardWidth;}
		set {_cardWidth = value;}
	}
	public float oriH
	{
		get {	return _cardHeight; }
		set {	_cardHeight = value; }
	}
	
	public int uid{
		get {
			return _uid;
		}
			set {
			_uid = value;
		}
	}
	
	public GameObject cardAni{
			get{
			return (this._cardAni);
		}
	}

	public bool isPlay()
	{
		return false;
	}
	/// <summary>
	/// Binds the card to its scene object and caches its UISprite; it must run before any method
	/// that reads _cardSprite or _cardAni, or those throw NullReferenceException.
	/// </summary>
	public void init(GameObject _go)
	{
		_cardWidth = 87;
		_cardHeight = 101;
		_enable = false;
		_dark = true;
		_pCardID = 0;
		_pCardType = 0;
		_pCardValue = 0;
		_pCardScore = 0;
		_cardAni = _go;
		_cardSprite = _cardAni.GetComponent<UISprite>();	
	}
	/// <summary>
	/// 初始化卡牌
	/// </summary>
	public void Init()
	{
		// Resets the same fields as init(GameObject) but keeps the bound object and sprite;
		// changeCardID calls it first, so a new card starts face-down and disabled.
		_cardWidth = 87;
		_cardHeight = 101;
		_enable = false;
		_dark = true;
		_pCardID = 0;
		_pCardType = 0;
		_pCardValue = 0;
		_pCardScore = 0;
	}
	
	public void destroy()
	{
		UnityEngine.Object.DestroyObject(_cardAni);
	}
	private void resetCard()
	{
		_cardSprite.spriteName = null;
	}
	
	public string getTypeChar()
	{
		// Types 0, 1 and 2 map to letters; any other value, negatives included, falls through to
		// "C".
		if(_pCardType == 0)
			return "S";
		if(_pCardType == 1)
			return "B";
		if(_pCardType == 2)
			return "D";
		return "C";
	}
	public string getCardSign(int cardId)
	{
		// Takes a 0-based index, unlike changeCardID's 1-based input; the division is integer
		// division. Example: cardId 37 gives type 2 and value 11, so "DJ".
		int type = Mathf.FloorToInt(cardId / 13);
		int value = cardId - type * 13;	
		string cardSign = string.Empty;
		
		if(type == 0)
			cardSign = "S";
		else if(type == 1)
			cardSign = "H";
		else if(type == 2)
			cardSign = "D";
		else
			cardSign = "C";
		
		// Values 0 to 9 are appended as digits, so cardId 0 gives "S0"; 10, 11 and 12 become T, J
		// and Q, and anything else K.
		if(value < 10)
			cardSign +=(value).ToString();
		else if(value == 10)
			cardSign += "T";
		else if(value == 11)
			cardSign += "J";
		else if(value == 12)
			cardSign += "Q";
		else
			cardSign += "K";
		return cardSign;
	}
	
	public float x{
		get {
			return _cardAni.transform.localPosition.x;
		}
	}
	
	public float y{
		get {
			return _cardAni.transform.localPosition.y;
		}
	}
	
	public void setShow(bool bShow)
	{
		// Toggles the sprite directly, bypassing the _enable check in drawCardIcon.
		_cardSprite.enabled = bShow;
	}
	
	public void setEnable(bool bShow)
	{	
		// Only stores the flag; the sprite follows at the next drawCardIcon call.
		_enable = bShow;
	}
	
	public void setDark(bool bDark)
	{
		_dark = bDark;
	}
	
	public bool getDark()
	{
		return _dark;
	}
	
	public void revealCard()
	{
		// Both flags must be set before drawing, since drawCardIcon hides the sprite when _enable
		// is false and shows the back when _dark is true.
		_dark = false;
		_enable = true;
		drawCardIcon(true);
	}
	
	/// <summary>
	/// A face-down card redraws its back at once. A face-up card keeps its face, and the new back takes effect the
	/// next time the back is drawn.
	/// </summary>
	public void changeCardBack(int color)
	{
		_cardBackName = "_" + color;
		if(_dark){
			_cardSprite.spriteName = creatIcon(0,0);
		}
	}
	
	public void changeCardID(int cardPID)
	{
		// Init clears the previous card's values, so a cardPID of 0 or less leaves id, type, value
		// and score at 0. It also sets _dark to true, so the final branch below draws the back;
		// the face appears after revealCard.
		Init();
		if(cardPID > 0)
		{
			// Example: cardPID 24 gives _pCardID 23, type 1, value 10 and score 10; cardPID 1
			// gives value 0 and score 1. Values 9 to 12 all score 10.
			_pCardID = cardPID - 1;
			_pCardType = Mathf.FloorToInt((float)_pCardID / 13);
			_pCardValue = _pCardID % 13; //0~12
			if(_pCardValue >= 9)//10~12
				_pCardScore = 10;
			else
				_pCardScore = _pCardValue + 1;
			// creatIcon receives value + 1, so face sprites are numbered 1 to 13 and 0 stays
			// reserved for the back.
			_cardSprite.spriteName = creatIcon(pCardValue + 1,_pCardType);
		}else{
			_cardSprite.spriteName = creatIcon(0,0);
		}
		if(_dark)
			_cardSprite.spriteName = creatIcon(0,0);
		else
			_cardSprite.spriteName = creatIcon(pCardValue + 1,_pCardType);
		
		
	}
	public void removeCard()
	{
		// drawCardIcon(false) always hides the sprite. Only the id and flags are cleared; type,
		// value and score keep the old card's values until Init or changeCardID.
		drawCardIcon(false);
		_pCardID = 0;
		_dark = true;
		_enable = false;
	}
	
	public void drawCardIcon(bool bShow)
	{
		// A card is drawn only when both bShow and _enable are true; otherwise the sprite is
		// hidden whatever _dark holds.
		if((bShow)&&(_enable)){
			if(_dark)
				_cardSprite.spriteName = creatIcon(0,0);
			else
				_cardSprite.spriteName = creatIcon(pCardValue + 1,_pCardType);
			
			_cardSprite.enabled = bShow;
		}else{
			_cardSprite.enabled = false;
		}
		
	}
	//設置顯示平面
	public void setPlane(uint plane)
	{
		// The uint is cast to int for the NGUI depth; under C#'s default unchecked conversion a
		// value above int.MaxValue turns negative.
		int _plane = (int)plane;
		_cardSprite.depth = _plane;
		
	}
	public string creatIcon(int num,int type)
	{
		string AniName = string.Empty;
		// num 0 selects the back, whose name ends with _cardBackName: after changeCardBack(3) it
		// is "poker_0_0_3". Otherwise num 11 and type 1 give "poker_11_1"; type is ignored for the
		// back.
		if(num == 0)//顯示牌背
			AniName = "poker_" + 0 + "_"+ 0 + _cardBackName;
		else//顯示牌面
			AniName = "poker_" + num + "_"+ type;
		return AniName;
	}
	
	public void briefStop()
	{
		
	}
	
	/// <param name='time'>執行時間</param>
	public void moveToAndClear(float time, object toObject, object fromObj = null)
    {		
		// Returns without a bound object or target. OnComplete calls removeCard, so the card is
		// hidden and reset when it arrives, not when the move starts.
		if( (cardAni == null) || (toObject == null) )
            return;
		
		// get to Obj 之 座標
		string[] toPos = ((string)toObject).Split(',');
        string[] toPosArray_X = toPos[0].Split(':');
        string[] toPosArray_Y = toPos[1].Split(':');
        float toPosX = float.Parse(toPosArray_X[1]);
        float toPosY = float.Parse(toPosArray_Y[1]);
		
		// z is copied from the current position so the tween moves the card only in x and y.
		float tmpZ = cardAni.transform.localPosition.z;
		
		Vector3 toPos3 = new Vector3(toPosX, toPosY, tmpZ);
		
		TweenParms parms = new TweenParms();
        parms.Prop("localPosition", toPos3);
		parms.OnComplete(removeCard);
	
		HOTween.To(cardAni.transform, time, parms);
	}
	
	public void moveToSimple(float time, object toObject, object fromObj = null)
    {		
		// Unlike moveToAndClear, toObject is required here and the card is neither redrawn nor
		// cleared; a fromObj in the same string format snaps the card to its start before
		// tweening.
		if(cardAni == null)
            return;
		if(fromObj != null)
		{
			string[] fromPos = ((string)fromObj).Split(',');
	        string[] fromPosArray_X = fromPos[0].Split(':');
	        string[] fromPosArray_Y = fromPos[1].Split(':');
	        float fromPosX = float.Parse(fromPosArray_X[1]);
	        float fromPosY = float.Parse(fromPosArray_Y[1]);
			float fromZ = cardAni.transform.localPosition.z;
			Vector3 fromPos3 = new Vector3(fromPosX, fromPosY, fromZ);
			cardAni.transform.localPosition = fromPos3;
		}
		// get to Obj 之 座標
		string[] toPos = ((string)toObject).Split(',');
        string[] toPosArray_X = toPos[0].Split(':');
        string[] toPosArray_Y = toPos[1].Split(':');
        float toPosX = float.Parse(toPosArray_X[1]);
        float toPosY = float.Parse(toPosArray_Y[1]);		
		float tmpZ = cardAni.transform.localPosition.z;		
		Vector3 toPos3 = new Vector3(toPosX, toPosY, tmpZ);
		
		TweenParms parms = new TweenParms();
        parms.Prop("localPosition", toPos3);
		HOTween.To(cardAni.transform, time, parms);
	}

	/// <param name='time'> 執行時間</param>
	/// <param name='playerID'> 玩家 ID</param>
	/// <param name='toObject'> 運送目的端</param>
	/// <param name='fromObj'> 運送起始端</param>
	public void moveTo(float time, int playerID, object toObject, object fromObj = null)
    {
		// A negative playerID returns before anything is drawn or moved; the id is used for
		// nothing else here.
		if(playerID < 0)
            return;
		
		// The card's face or back is drawn before it moves, so an enabled card is visible for the whole glide.
		drawCardIcon(true);
		
		Vector3 toPos3;
		// 沒有設定可以自己填 0, 0
		if (toObject == null){
			// 原位置
			float tmpZ = cardAni.transform.localPosition.z;
			 toPos3 = new Vector3(0,0, tmpZ);
		}else{
			// get to Obj 之 座標
			string[] toPos = ((string)toObject).Split(',');
	        string[] toPosArray_X = toPos[0].Split(':');
	        string[] toPosArray_Y = toPos[1].Split(':');
	        float toPosX = float.Parse(toPosArray_X[1]);
	        float toPosY = float.Parse(toPosArray_Y[1]);		
			float tmpZ = cardAni.transform.localPosition.z;		
			toPos3 = new Vector3(toPosX, toPosY, tmpZ);
		}
		// The start snap comes after the target is computed; both keep the current z, so the order
		// does not change the result.
		if(fromObj != null)
		{
			string[] fromPos = ((string)fromObj).Split(',');
	        string[] fromPosArray_X = fromPos[0].Split(':');
	        string[] fromPosArray_Y = fromPos[1].Split(':');
	        float fromPosX = float.Parse(fromPosArray_X[1]);
	        float fromPosY = float.Parse(fromPosArray_Y[1]);
			float tmpZ = cardAni.transform.localPosition.z;
			Vector3 fromPos3 = new Vector3(fromPosX, fromPosY, tmpZ);
			cardAni.transform.localPosition = fromPos3;
		}
		
		TweenParms parms = new TweenParms();
	 
        parms.Prop("localPosition", toPos3);
	 
		HOTween.To(cardAni.transform, time, parms);
	}
	
	/// <summary>
	/// Same flow as moveTo with positions as object arrays. Elements 0 and 1 must be boxed floats
	/// and 4 and 5 boxed ints, since unboxing to a different type throws InvalidCastException;
	/// elements 2 and 3 are not read. The default duration is 0.4 seconds.
	/// </summary>
	public void MoveTo(int playerID, object[] toObject, object[] fromObject = null, float time = 0.4f)
    {
		if(playerID < 0)
            return;
		
		drawCardIcon(true);
		
		Vector3 toPos3;
		float tmpZ = cardAni.transform.localPosition.z;
		// 沒有設定可以自己填 0, 0
		if (toObject == null){
			// 原位置
			toPos3 = new Vector3(0,0, tmpZ);
		}else{
		float toPosX = (float)toObject[0];
		float toPosY = (float)toObject[1];		
		
		toPos3 = new Vector3(toPosX, toPosY, tmpZ);
		
		}
		// Elements 4 and 5 become the completion callback's parameters; with a null toObject no
		// callback is attached.
		object[] _toObject = (toObject == null) ? null : new object[2]{(int)toObject[4], (int)toObject[5]};
		
		Vector3 fromPos3 ;
		
		if(fromObject != null)
		{
		float fromPosX	= (float)fromObject[0];
		float fromPosY	= (float)fromObject[1];
		fromPos3 = new Vector3(fromPosX, fromPosY,	tmpZ);
		cardAni.transform.localPosition = fromPos3;
		}
		
		
		
		TweenParms parms = new TweenParms();	
        parms.Prop("localPosition", toPos3);
		
		if(_toObject != null)
			parms.OnComplete(miCardTween, _toObject);
	 
		HOTween.To(cardAni.transform, time, parms);
	}
	
	private void miCardTween(TweenEvent dat)
    {
		// dat.parms is the two-element array built in MoveTo, so id is toObject[4] and index
		// toObject[5], forwarded to the main game singleton once the tween finishes.
		int id = (int)((object[])dat.parms)[0];
        int index = (int)((object[])dat.parms)[1];
		
		cs_blackjack_main.getInstance.reg_miCardTween(id, index);
	}
	
	#endregion
}

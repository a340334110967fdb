/*
 * Holds the view and decoded data of one poker card drawn with six NGUI sprites: five face parts
 * found as children named 0 to 4 and one back/base sprite at index 5. A card id packs a hold flag,
 * suit and value; changeCardID decodes it and either puts the back or a joker on sprite 5 or fills
 * the face parts from the decoded suit and value. Visibility is handled separately, by activating
 * or deactivating the card object.
 */
using System.Security.Cryptography;
using Holoville.HOTween;
using UnityEngine;

public class cs_5Poker_pokercard
{
		//目前為翻開狀態
		int _pCardID = 0;
		int _pCardType = 0;
		int _pCardValue = 0;
		bool _enable;
		bool _hold = false;
		bool _needHold = false;
		int _cardno;
		bool _dark;
		/// <summary>
		/// Static, so all cards share one depth value; the constructor and init of any card
		/// overwrite it for every card.
		/// </summary>
		static int CARD_DEPTH = 1;
		float _cardWidth = 1;
		float _cardHeight = 1;
		
		GameObject _cardAni;

		int _cardState = (int)state.CLOSE;
		int cardChild = 5;

		/// <summary>
		/// Six slots: 0 to 4 for face parts, 5 (cardChild) for the back or the plain face base.
		/// </summary>
		UISprite[] _cardSprite = new UISprite[6];
		UIWidget[] _cardWidget = new UIWidget[6];

		string _cardBackName = "poker_back";
		string _cardWhiteName = "vpk_poker_bg";

		private enum state { OPENING, OPEN, CLOSE }

		/// <summary>
		/// init must run before any method that touches sprites or the object, since only init
		/// fills the sprite arrays and _cardAni.
		/// </summary>
		public cs_5Poker_pokercard(int cardUID, uint plane, string cardBackName)
		{
			pCardID = cardUID;
			_cardBackName = cardBackName;
			CARDDEPTH = (int)plane;
		}
		
		public int cardState
		{
			get { return _cardState;	}
			set	{ _cardState = value;	}
		}
		//控制最高層
		public int CARDDEPTH
		{
			get { return CARD_DEPTH; }
			set { CARD_DEPTH = value; }
		}
		
		public int pCardID
		{
			get { return _pCardID; }
			set	{ _pCardID = value;	}
		}
		
		public int pCardType
		{
			get	{ return _pCardType; }
			set { _pCardType = value; }
		}
		
		public int pCardValue
		{
			get	{ return _pCardValue;	}
			set	{ _pCardValue = value;	}
		}
		
		public bool enable
		{
			get	{ return _enable;	}
			set	{ _enable = value;	}
		}
		public bool hold
		{
			get	{	return _hold;	}
			set	{ _hold = value;	}
		}
		public bool needHold
		{
			get { return _needHold; }
			set { _needHold = value; }
		}
		public int cardNo
		{
			get	{ return _cardno;	}
			set	{_cardno = value;	}
		}
		
		public float cardWidth
		{
			get	{ return _cardWidth;	}
			set	{ _cardWidth = value;	}
		}
		
		public float cardHeight
		{
			get	{ return _cardHeight;	}
			set	{ _cardHeight = value;	}
		}
		
		public GameObject cardAni
		{
			get { return _cardAni;	}
		}

		//--------------------- 卡牌初始化 ---------------------
		// 在外部類別中，實例化卡牌後要做的初始化
		public void init(GameObject _go, int _index)
		{
			_cardWidth = 1;
			_cardHeight = 1;
			CARDDEPTH = 1;
			_enable = false;
			_dark = true;
			_cardno = _index;
			_pCardID = 0;
			_pCardType = 0;
			_pCardValue = 0;
			_cardAni = _go;

			// 初始化花色&卡面
			for (int i = 0; i < cardChild; i++)
			{
				// Throws if the object lacks a child with one of these names.
				_cardSprite[i] = _cardAni.transform.Find("" + i).GetComponent<UISprite>();
				_cardWidget[i] = _cardAni.transform.Find("" + i).GetComponent<UIWidget>();
			}
			// 初始化卡背
			_cardSprite[cardChild] = _cardAni.transform.Find("cardBack").GetComponent<UISprite>();
			_cardWidget[cardChild] = _cardAni.transform.Find("cardBack").GetComponent<UIWidget>();
		}

		//暫時沒啥用
		public void destroy()
		{
			GameObject.DestroyObject(_cardAni);
		}

		private void resetCard()
		{
			for (int i = 0; i <= cardChild; i++)
			{
				_cardSprite[i].spriteName = null;
			}
		}

		public string getTypeChar()
		{
			if (_pCardType == 0) return "spade_s";
			if (_pCardType == 1) return "heart_s";
			if (_pCardType == 2) return "club_s";
			return "diamond_s";
		}

		/// <summary>
		/// Spades (0) and clubs (2) are black, any other suit red, and values below 10 get a
		/// leading zero: hearts 5 gives Red_05, spades 12 gives Black_12.
		/// </summary>
		public string getCardSign()
		{
			string chString = string.Empty;
			if (_pCardType == 0 || _pCardType == 2)
			{
				if (_pCardValue < 10) chString = "0" + _pCardValue;
				else chString = "" + _pCardValue;
				chString = "Black_" + chString;
			}
			else
			{
				if (_pCardValue < 10) chString = "0" + _pCardValue;
				else chString = "" + _pCardValue;
				chString = "Red_" + chString;
			}
			return chString;
		}

		public string getCardMiddle()
		{
			string chString = string.Empty;
			//設定牌中間的圖片 與 位置調整
			if (_pCardValue > 10)
			{
				if (_pCardType == 0) chString = "spade_" + getNumber();
				else if (_pCardType == 1) chString = "heart_" + getNumber();
				else if (_pCardType == 2) chString = "club_" + getNumber();
				else chString = "diamon_" + getNumber();

				_cardWidget[2].width = 104;
				_cardWidget[2].height = 163;
				_cardSprite[2].transform.localPosition = new Vector3(-2, 2, 0);
			}
			else
			{
				if (_pCardType == 0) chString = "spade_b";
				else if (_pCardType == 1) chString = "heart_b";
				else if (_pCardType == 2) chString = "club_b";
				else chString = "diamond_b";

				_cardWidget[2].width = 111;
				_cardWidget[2].height = 98;
				_cardSprite[2].transform.localPosition = new Vector3(-6, 0, 0);
			}

			return chString;
		}
		public string getNumber()
		{
			string tmpString = string.Empty;
			// 11 gives J, 12 Q, any higher value K; values up to 10 get a leading 0.
			if (_pCardValue > 10)
			{
				if (_pCardValue == 11) tmpString = "J";
				else if (_pCardValue == 12) tmpString = "Q";
				else tmpString = "K";
			}
			else
			{
				tmpString = "0" + _pCardValue;
			}

			return tmpString;
		}


		public float x { get { return _cardAni.transform.localPosition.x; } }
		public float y { get { return _cardAni.transform.localPosition.y; } }
		public Vector3 pos { set { _cardAni.transform.localPosition = value; } }

		public void setShow(bool bShow)
		{
			// A card hidden by setEnable(false) stays hidden even when asked to show.
			bool bShow2 = (bShow && _enable);
			for (int i = 0; i <= cardChild; i++)
			{
				_cardSprite[i].enabled = bShow2;
			}
		}

		public void setEnable(bool bShow)
		{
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

		// 拿到卡牌之後，翻出來
		public void revealCard()
		{
			_dark = false;
			_enable = true;
			_cardAni.SetActive(true);
		}
		// 改變卡牌時，輸入 0 就是蓋牌
		public void changeCardID(int cardPID)
		{
			// 先檢查 id 是否為 0，如果是蓋牌並返回（會露底色，很醜）
			if (cardPID <= 0)
			{
				_cardSprite[5].spriteName = _cardBackName;
				_cardSprite[5].depth = 7;
				return;
			}

			// 如果不是 0，就開始翻牌
			_pCardID = cardPID;
			//計算出持牌、花色、值
			_needHold = (cardPID >> 6) == 1 ? true : false;
			_pCardType = (cardPID >> 4) & 3;
			_pCardValue = (cardPID) & 15;

			// Values 14 and 15 are jokers drawn entirely on sprite 5; the face part sprites keep
			// whatever names they had.
			if (_pCardValue == 14)  //JOKER
			{
				_cardSprite[5].spriteName = "Joker_01";
				_cardSprite[5].depth = 7;

				return;
			}
			if (_pCardValue == 15)
			{
				_cardSprite[5].spriteName = "Joker_02";
				_cardSprite[5].depth = 7;
				return;
			}
			string[] tmpArr = createIcon();
			for (int i = 0; i < cardChild; i++)
			{
				_cardSprite[i].spriteName = tmpArr[i];
			}
			_cardSprite[5].spriteName = _cardWhiteName;
			_cardSprite[5].depth = 1;
		}

		// 隱藏卡牌（不開放）
		public void enableCard()
		{
			// Hides the card: deactivates the object and clears _enable, the reverse of
			// revealCard.
			_dark = true;
			_enable = false;
			_cardAni.SetActive(false);
		}

		// 翻牌動畫中的折到一半的卡牌
		public void turnCardIcon(int turnID)
		{
			// 0 shows the half-turned back; any other value shows the half-turned face for the
			// suit and value already decoded, so changeCardID must have decoded the card first.
			if (turnID == 0)
			{
				_cardSprite[5].spriteName = "turn_poker_back";
			}
			else
			{
				_cardSprite[5].spriteName = turnIconName();
			}
		}

		private string turnIconName()
		{
			string turnImageName = string.Empty;
			if (this._pCardValue == 14)  //JOKER
			{
				turnImageName = "turn_Joker_01";
				return turnImageName;
			}
			if (this._pCardValue == 15)
			{
				turnImageName = "turn_Joker_02";
				return turnImageName;
			}

			string _num = "" + this._pCardValue;
			if (this._pCardValue < 10)
			{
				_num = "0" + this._pCardValue;
			}
			if (this._pCardType == 0)
			{
				return "turn_spade_" + _num;
			}
			else if (this._pCardType == 1)
			{
				return "turn_heart_" + _num;
			}
			else if (this._pCardType == 2)
			{
				return "turn_club_" + _num;
			}
			else
			{
				return "turn_diamond_" + _num;
			}
		}
		//初始化卡面狀態
		private string[] createIcon()
		{
			// Slots 0 and 4 hold the corner number, 1 and 3 the small suit mark, 2 the centre
			// picture, matching children 0 to 4 found in init.
			string[] imgName = new string[5]; ;
			imgName[0] = getCardSign(); //卡號
			imgName[1] = getTypeChar(); //花色1
			imgName[2] = getCardMiddle(); //中心
			imgName[3] = getTypeChar(); //花色2
			imgName[4] = getCardSign(); //卡號
			return imgName;
		}
}

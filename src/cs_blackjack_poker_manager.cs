/// <summary>
/// Manages the card objects and hand scores for a blackjack table. Card objects live in a pool
/// indexed by a numeric uid, and the nested SerialNumProducer hands out and recycles those uids. A
/// table layout object records which uids sit in each seat and pile. Dealing takes a uid, sets the
/// card's face, records it on the table, updates the running total for the hand's token (seat * 2 +
/// pile), and starts a move animation and a sound. Clearing a pile queues its uids and then
/// releases them together. The banker's hidden card is revealed by a chain of HOTween tweens whose
/// completion callbacks read object arrays, so each array's layout must match between the code that
/// builds it and the callback that reads it.
/// </summary>
public class cs_blackjack_poker_manager
{
	/// <summary>
	/// Issues positive uint ids and reuses released ids before minting new ones. Released ids below
	/// the current maximum are kept as a stack in _dirtyUID, with _dtCnt as the stack top; the list
	/// keeps its slots so later pushes overwrite them instead of growing it.
	/// </summary>
	public class SerialNumProducer
	{
		/// <summary>
		/// Number of live entries at the front of _dirtyUID; entries at or past this index are
		/// stale.
		/// </summary>
		private int _dtCnt;

		/// <summary>
		/// Highest id minted so far; 0 means none has been issued.
		/// </summary>
		private uint _counter;

		private System.Collections.Generic.List<uint> _dirtyUID;

		/// <summary>
		/// len only presizes the capacity of the recycled-id list.
		/// </summary>
		public SerialNumProducer(int len = 0)
		{
			_counter = 0u;
			_dtCnt = 0;
			_dirtyUID = new System.Collections.Generic.List<uint>(len);
		}

		/// <summary>
		/// Pops the most recently released id first. Otherwise it increments the counter; if that
		/// wraps from uint.MaxValue to 0, the recycled list is replaced and counting restarts at 1,
		/// so 0 is never returned. Example: after ids 1, 2, 3 and releaseID(2), the next calls
		/// return 2 and then 4.
		/// </summary>
		public uint getID()
		{
			if (_dtCnt > 0)
			{
				_dtCnt--;
				return _dirtyUID[_dtCnt];
			}
			_counter++;
			if (_counter == 0)
			{
				_dirtyUID = null;
				_dirtyUID = new System.Collections.Generic.List<uint>();
				_counter = 1u;
			}
			return _counter;
		}

		/// <summary>
		/// Releasing the newest id only lowers the counter, so that id is minted again next: with
		/// ids 1..3 out, releaseID(3) sets the counter to 2 and the next getID returns 3. Any other
		/// id goes on the recycled stack.
		/// </summary>
		public void releaseID(uint id)
		{
			if (id == _counter)
			{
				_counter--;
			}
			else
			{
				addDirtyID(id);
			}
		}

		public void reset()
		{
			_counter = 0u;
			_dtCnt = 0;
			_dirtyUID = null;
			_dirtyUID = new System.Collections.Generic.List<uint>();
		}

		public uint getMaxID()
		{
			return _counter;
		}

		/// <summary>
		/// Appends only when every existing slot is in use; otherwise it overwrites the stale slot
		/// at _dtCnt.
		/// </summary>
		private void addDirtyID(uint id)
		{
			if (_dirtyUID.Count <= _dtCnt)
			{
				_dtCnt++;
				_dirtyUID.Add(id);
			}
			else
			{
				_dirtyUID[_dtCnt] = id;
				_dtCnt++;
			}
		}
	}

	/// <summary>
	/// Cards indexed directly by uid; slot 0 stays empty because uids start at 1.
	/// </summary>
	private cs_blackjack_pokercard[] _cardPool;

	private cs_blackjack_tablecards _tableCards;

	protected int _cardNum;

	protected int _packNum;

	protected int _seatNum;

	protected int _pileNum;

	protected int _tokenNum;

	private bool _bankerMiCard;

	private int _bankerMiCardID;

	private int[] _score;

	private int[] _ace;

	private SerialNumProducer _cardUid;

	/// <summary>
	/// Top index of the manager's pending-release list; -1 means empty. Slots are reused in the
	/// same way as in addDirtyID.
	/// </summary>
	private int _dirtyUIDIdx;

	private System.Collections.Generic.List<uint> _dirtyUID;

	private string dealCardStyle;

	private uint _plane;

	private string _style;

	/// <summary>
	/// Index, within the banker's pile 0, of the face-down card that showCard, miCardTween and
	/// filpBankerCard act on.
	/// </summary>
	private int _hideCardID = 1;

	private global::cs_audio_manager _audio = global::cs_main.getInstance.getCsAudioM;

	/// <summary>
	/// Sound numbers are formatted into effect names of the form "bonus_&lt;n&gt;".
	/// </summary>
	private int _soundDeal = 12;

	private int _soundCollect = 13;

	/// <summary>
	/// Derives the card count as 52 per pack and the token count as seats times piles, then builds
	/// 100 pooled cards before creating the table layout. createAllCard reads _plane and _style, so
	/// both must be set before it runs.
	/// </summary>
	public cs_blackjack_poker_manager(int _vPackNum, int _vSeatNum, int _vPileNum)
	{
		_packNum = _vPackNum;
		_cardNum = _vPackNum * 52;
		_pileNum = _vPileNum;
		_seatNum = _vSeatNum;
		_tokenNum = _vSeatNum * _vPileNum;
		_plane = 10u;
		_dirtyUIDIdx = -1;
		_cardUid = new SerialNumProducer();
		_dirtyUID = new System.Collections.Generic.List<uint>();
		int color = 1;
		// color is fixed at 1 here, so _style starts as "_1"; setColor replaces it later.
		_style = ((color > 0) ? ("_" + color.ToString()) : string.Empty);
		int maxCardNum = 100;
		createAllCard(_packNum, maxCardNum);
		initial();
	}

	/// <summary>
	/// Clears the banker flag and the pending card id that miCardTween depends on.
	/// </summary>
	public void setHostHide(bool bHide)
	{
		_bankerMiCard = false;
		_bankerMiCardID = 0;
	}

	/// <summary>
	/// Replaces the table layout with an empty one and zeroes every score; cards already on screen
	/// are left as they are.
	/// </summary>
	public void initial()
	{
		_tableCards = new cs_blackjack_tablecards(_seatNum, _pileNum);
		initScore();
		dealCardStyle = "bj_deal_style_moveto";
	}

	/// <summary>
	/// Updates the style used by cards built later and swaps the back of each card already in the
	/// pool.
	/// </summary>
	public void setColor(int _color)
	{
		_style = "_" + _color;
		for (int i = 0; i < _cardPool.Length; i++)
		{
			if (_cardPool[i] != null)
			{
				_cardPool[i].changeCardBack(_color);
			}
		}
	}

	/// <summary>
	/// Pending uids are returned to the producer first; then each pooled card object is destroyed.
	/// </summary>
	public void destroy()
	{
		clearDirtyUID();
		cs_blackjack_pokercard[] cardPool = _cardPool;
		foreach (cs_blackjack_pokercard card in cardPool)
		{
			if (card != null)
			{
				card.destroy();
			}
		}
	}

	/// <summary>
	/// Queues a uid for clearDirtyUID. Slots from earlier rounds are overwritten, so the list grows
	/// only to the largest batch seen.
	/// </summary>
	public void pushDirty(uint uid)
	{
		_dirtyUIDIdx++;
		if (_dirtyUIDIdx >= _dirtyUID.Count)
		{
			_dirtyUID.Add(uid);
		}
		else
		{
			_dirtyUID[_dirtyUIDIdx] = uid;
		}
	}

	/// <summary>
	/// The array has max(packs * 52, maxCardNum) + 1 slots so that the index equals the uid. With 1
	/// pack that is max(52, 100) + 1 = 101 slots, and slots 1..100 are filled here.
	/// </summary>
	public void createAllCard(int packNum, int maxCardNum)
	{
		int cardCount = packNum * 52;
		_cardPool = new cs_blackjack_pokercard[System.Math.Max(cardCount, maxCardNum) + 1];
		for (int i = 1; i <= maxCardNum; i++)
		{
			_cardPool[i] = new cs_blackjack_pokercard(i, _plane, _style);
			// Each card's scene object comes from the main game object, keyed by the same index.
			UnityEngine.GameObject gameObject = cs_blackjack_main.getInstance.creatPokerModelToNGUI(i);
			_cardPool[i].init(gameObject);
		}
	}

	/// <summary>
	/// Uids past the array end give null; otherwise the slot's content is returned as it is.
	/// </summary>
	public cs_blackjack_pokercard getCardByUID(uint uid)
	{
		if (uid < 0 || uid >= _cardPool.Length)
		{
			return null;
		}
		int index = (int)uid;
		return _cardPool[index];
	}

	/// <summary>
	/// Takes the next uid from the producer. When that uid is past the array end, the pool grows by
	/// one slot and a card is built for it; the card's face is then set to cardID. A uid that casts
	/// to zero or below gives null.
	/// </summary>
	public cs_blackjack_pokercard getCard(int cardID, bool bShow = true, bool bDark = false)
	{
		int uid = (int)_cardUid.getID();
		if (uid <= 0)
		{
			return null;
		}
		if (uid >= _cardPool.Length)
		{
			System.Array.Resize(ref _cardPool, uid + 1);
			_cardPool[uid] = new cs_blackjack_pokercard(uid, _plane, _style);
			UnityEngine.GameObject gameObject = cs_blackjack_main.getInstance.creatPokerModelToNGUI(uid);
			_cardPool[uid].init(gameObject);
		}
		cs_blackjack_pokercard card = _cardPool[uid];
		card.changeCardID(cardID);
		return card;
	}

	/// <summary>
	/// A uid goes back to the producer only when its slot holds a card.
	/// </summary>
	private void releaseCard(uint uid)
	{
		if (!(_cardPool[uid] == null))
		{
			_cardUid.releaseID(uid);
		}
	}

	/// <summary>
	/// Releases queued uids from newest to oldest and leaves _dirtyUIDIdx at -1. With uids 1, 2, 3
	/// queued in that order and the counter at 3, the reverse walk lowers the counter to 0 and
	/// stacks nothing.
	/// </summary>
	private void clearDirtyUID()
	{
		if (_dirtyUIDIdx >= 0)
		{
			while (_dirtyUIDIdx >= 0)
			{
				releaseCard(_dirtyUID[_dirtyUIDIdx]);
				_dirtyUIDIdx--;
			}
		}
	}

	/// <summary>
	/// Both arrays are sized seats times piles; entries use the seat * 2 + pile token, so seat 3,
	/// pile 1 is token 7.
	/// </summary>
	public void initScore()
	{
		int token = 0;
		_score = new int[_tokenNum];
		_ace = new int[_tokenNum];
		for (int i = 0; i < _seatNum; i++)
		{
			for (int j = 0; j < _pileNum; j++)
			{
				token = i * 2 + j;
				_score[token] = 0;
				_ace[token] = 0;
			}
		}
	}

	public void resetScore(int token)
	{
		_score[token] = 0;
		_ace[token] = 0;
	}

	/// <summary>
	/// _score counts each ace as 1. When the hand holds an ace, the soft total (+10) is shown as
	/// well if it stays within 21. Examples: 7 with an ace gives "7/17"; 11 with an ace gives "21";
	/// 15 with an ace has a soft total of 25, so the text is just "15".
	/// </summary>
	public string getScoreText(int token)
	{
		int score = getScore(token);
		string result = score.ToString();
		if (score == 21)
		{
			result = "21";
		}
		else
		{
			int aceScore = score;
			if (bAce(token))
			{
				aceScore = score + 10;
			}
			if (bAce(token))
			{
				if (aceScore < 21)
				{
					result = score + "/" + aceScore;
				}
				else if (aceScore == 21)
				{
					result = "21";
				}
			}
		}
		return result;
	}

	/// <summary>
	/// An added value of 1 counts an ace and -1 removes one (splitCard passes negated scores). Both
	/// values are floored at 0. Adding 1 and then 10 gives a score of 11 with one ace.
	/// </summary>
	public void addScore(int token, int score)
	{
		_score[token] += score;
		if (score == 1)
		{
			_ace[token]++;
		}
		else if (score == -1)
		{
			_ace[token]--;
		}
		if (_score[token] < 0)
		{
			_score[token] = 0;
		}
		if (_ace[token] < 0)
		{
			_ace[token] = 0;
		}
	}

	public int getScore(int token)
	{
		return _score[token];
	}

	private bool bAce(int token)
	{
		if (_ace[token] > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Does nothing when the pile has no list. Otherwise it resets the hand's score, pops each uid,
	/// sends its card to the box tag, queues the uid and plays the collect sound once per card,
	/// then releases all queued uids together. Seat 5 always uses token 10 for its score board and
	/// skips the bet reset.
	/// </summary>
	public void clearCard(int seat, int pile)
	{
		float boxX = _tableCards.boxTagX();
		float boxY = _tableCards.boxTagY();
		System.Collections.Generic.List<uint> cardUIDVect = _tableCards.getCardUIDVect(seat, pile);
		if (cardUIDVect == null)
		{
			return;
		}
		resetScore(seat * 2 + pile);
		while (_tableCards.getCardUIDVect(seat, pile).Count > 0)
		{
			uint uid = _tableCards.popCard(seat, pile);
			cs_blackjack_pokercard cardByUID = getCardByUID(uid);
			if (cardByUID != null)
			{
				// Position strings use the "x:..,y:.." form that the card's move methods take.
				object toObj = "x:" + boxX + ",y:" + boxY;
				cardByUID.moveToAndClear(0.4f, toObj, null);
			}
			pushDirty(uid);
			_audio.playEffectSound($"bonus_{_soundCollect}");
		}
		clearDirtyUID();
		if (seat == 5)
		{
			pile = 0;
		}
		cs_blackjack_main.getInstance.setScoreBoardsText(seat * 2 + pile, string.Empty);
		cs_blackjack_main.getInstance.setScoreBoardsShow(seat * 2 + pile, false);
		if (seat != 5)
		{
			cs_blackjack_main.getInstance.resetBetShow(seat);
		}
	}

	/// <summary>
	/// Shows the board for the token with getScoreText's text. For seat 5, a total above 21
	/// schedules sound 18 after 20 frames.
	/// </summary>
	public void showCardScore(int seat, int pile)
	{
		int token = seat * 2 + pile;
		int score = getScore(token);
		cs_blackjack_main.getInstance.setScoreBoardsShow(token, true);
		cs_blackjack_main.getInstance.setScoreBoardsText(token, getScoreText(token));
		if (seat == 5 && score > 16 && score > 21)
		{
			delay(20, 18);
		}
	}

	/// <summary>
	/// Unlike dealCard, rebuilds the hand's score by summing every card in the pile after the new
	/// card is added. A cardPID of 0 or below is logged as a hidden card and drawn dark. The new
	/// card slides in from 5 units left of its slot while shiftCardPile realigns the others.
	/// </summary>
	public void addCardTo(int seat, int pile, int _cardIdex, int cardPID)
	{
		int token = seat * 2 + pile;
		if (cardPID <= 0)
		{
			UnityEngine.Debug.Log("Add Hide Card : " + seat + ", " + pile + ", " + cardPID);
		}
		cs_blackjack_pokercard card = getCard(cardPID);
		uint uid = (uint)card.uid;
		int cardIdx = _tableCards.addCard(seat, pile, uid);
		System.Collections.Generic.List<uint> cardUIDVect = _tableCards.getCardUIDVect(seat, pile);
		resetScore(token);
		for (int i = 0; i < cardUIDVect.Count; i++)
		{
			// A uid of 0 marks an empty slot.
			if (cardUIDVect[i] <= 0)
			{
				continue;
			}
			cs_blackjack_pokercard cardByUID = getCardByUID(cardUIDVect[i]);
			if (cardByUID != null)
			{
				UnityEngine.Debug.Log("Score id: " + cardByUID.pCardID + ", score : " + cardByUID.pCardScore);
				addScore(token, cardByUID.pCardScore);
			}
		}
		card.setEnable(true);
		if (cardPID <= 0)
		{
			card.setDark(bDark: true);
		}
		else
		{
			card.setDark(bDark: false);
		}
		card.drawCardIcon(bShow: true);
		shiftCardPile(seat, pile, uid);
		float x = _tableCards.getCardX(seat, pile, cardIdx);
		float y = _tableCards.getCardY(seat, pile, cardIdx);
		object toObj = "x:" + x + ",y:" + y;
		object fromObj = "x:" + (x - 5f) + ",y:" + y;
		card.moveToSimple(0.2f, toObj, fromObj);
		_audio.playEffectSound($"bonus_{_soundDeal}");
	}

	/// <summary>
	/// Draw depth. The banker (seat 5) gets 10 + cardIdx. Other seats get 10 + (6 - seat) * 15 plus
	/// cardIdx, and seats 0 and 1 subtract cardIdx instead. Seat 2, index 3 gives 73; seat 1, index
	/// 3 gives 82.
	/// </summary>
	public uint getCardPlane(int seat, int cardIdx)
	{
		int offset = cardIdx;
		int plane = 10;
		switch (seat)
		{
		case 0:
		case 1:
			offset = -cardIdx;
			break;
		}
		if (seat == 5)
		{
			plane += offset;
		}
		else
		{
			plane += (6 - seat) * 15 + offset;
		}
		return (uint)plane;
	}

	/// <summary>
	/// Takes a pooled card, records it in the pile and adds its score only when face up (cardPID
	/// &gt; 0). A hidden card is drawn dark and scored later in flipCardToFront. In the default
	/// style, MoveTo animates the card and is handed a completion event name with the seat and
	/// pile; shiftCardPile then re-layers the pile.
	/// </summary>
	public void dealCard(int seat, int pile, int cardPID)
	{
		int token = seat * 2 + pile;
		cs_blackjack_pokercard card = getCard(cardPID);
		uint uid = (uint)card.uid;
		int cardIdx = _tableCards.addCard(seat, pile, uid);
		// Plane 0 while the card moves; shiftCardPile then sets it to 10 plus its index.
		card.setPlane(0u);
		card.setEnable(true);
		if (cardPID <= 0)
		{
			card.setDark(bDark: true);
		}
		else
		{
			card.setDark(bDark: false);
		}
		card.drawCardIcon(bShow: true);
		if (cardPID > 0)
		{
			addScore(token, card.pCardScore);
		}
		float x = _tableCards.getCardX(seat, pile, cardIdx);
		float y = _tableCards.getCardY(seat, pile, cardIdx);
		if (dealCardStyle == "bj_deal_style_moveto")
		{
			object[] aCallPara = new object[6]
			{
				x,
				y,
				"onComplete:_proc.dispatchUI",
				"onCompleteParams:BlackjackUIEvent.ANI_CARD_DEAL_COMPLETE",
				seat,
				pile
			};
			object[] objStayPara = new object[2]
			{
				-100f,
				450f
			};
			card.MoveTo(seat, aCallPara, objStayPara, 0.4f);
		}
		_audio.playEffectSound($"bonus_{_soundDeal}");
		shiftCardPile(seat, pile, uid);
	}

	/// <summary>
	/// Gives each card plane 10 plus its index, so later cards draw on top, and slides every card
	/// except the new one to its slot. The loop stops at the first uid with no card.
	/// </summary>
	public void shiftCardPile(int seat, int pile, uint newCardUID)
	{
		float x = 0f;
		float y = 0f;
		System.Collections.Generic.List<uint> cardUIDVect = _tableCards.getCardUIDVect(seat, pile);
		if (cardUIDVect != null)
		{
			for (int i = 0; i < cardUIDVect.Count; i++)
			{
				cs_blackjack_pokercard cardByUID = getCardByUID(cardUIDVect[i]);
				if (cardByUID == null)
				{
					break;
				}
				cardByUID.setPlane((uint)(10 + i));
				if (cardByUID.uid != (int)newCardUID)
				{
					x = _tableCards.getCardX(seat, pile, i);
					y = _tableCards.getCardY(seat, pile, i);
					object toObj = "x:" + x + ",y:" + y;
					cardByUID.moveToSimple(0.3f, toObj, null);
				}
			}
		}
	}

	public float getPileCenterX(int seatID, int pileID)
	{
		return _tableCards.getCardPileCenterX(seatID, pileID);
	}

	public float getPileCenterY(int seatID, int pileID)
	{
		return _tableCards.getCardPileCenterY(seatID, pileID);
	}

	public float getCardPileWidth(int seatID, int pileID)
	{
		return _tableCards.getCardPileWidth(seatID, pileID);
	}

	public float getCardPileHeight(int seatID, int pileID)
	{
		return _tableCards.getCardPileHeight(seatID, pileID);
	}

	public void setSplitCard(int seatID, bool bSplit)
	{
		_tableCards.setSplitFlag(seatID, bSplit);
	}

	public bool getSplitCard(int seatID)
	{
		return _tableCards.getSplitFlag(seatID);
	}

	/// <summary>
	/// Moves the card that popCard takes from pile 0 into pile 1 and shifts its score from token
	/// seat * 2 to seat * 2 + 1; the negated add also lowers the ace count when the card is an ace.
	/// The moved card goes 12 units per index right of pile 1's tag, and the card left at index 0
	/// of pile 0 moves to pile 0's tag.
	/// </summary>
	public void splitCard(int seatID)
	{
		uint cardUID = _tableCards.popCard(seatID, 0);
		int cardIdx = _tableCards.addCard(seatID, 1, cardUID);
		int token = seatID * 2;
		int token2 = seatID * 2 + 1;
		cs_blackjack_pokercard cardByUID = getCardByUID(cardUID);
		float cardTagX = _tableCards.getCardTagX(seatID, 1);
		float cardTagY = _tableCards.getCardTagY(seatID, 1);
		addScore(token, -cardByUID.pCardScore);
		addScore(token2, cardByUID.pCardScore);
		float x = cardTagX + (float)(cardIdx * 12);
		float y = cardTagY;
		cardByUID.setPlane(getCardPlane(cardIdx, 0));
		object toObj = "x:" + x + ",y:" + y;
		cardByUID.moveToSimple(0.2f, toObj, null);
		_audio.playEffectSound($"bonus_{_soundDeal}");
		cardUID = _tableCards.getCardUID(seatID, 0, 0);
		cardByUID = getCardByUID(cardUID);
		cardByUID.setPlane(getCardPlane(seatID, 0));
		cardTagX = _tableCards.getCardTagX(seatID, 0);
		cardTagY = _tableCards.getCardTagY(seatID, 0);
		if (cardByUID != null)
		{
			toObj = "x:" + cardTagX + ",y:" + cardTagY;
			cardByUID.moveToSimple(0.2f, toObj, null);
		}
		cardTagX = _tableCards.getScoreX(seatID, 0, 2);
		cardTagY = _tableCards.getScoreY(seatID, 0, 2);
		cardTagX = _tableCards.getScoreX(seatID, 1, 2);
		cardTagY = _tableCards.getScoreY(seatID, 1, 2);
	}

	/// <summary>
	/// Reveals the banker's card at _hideCardID with face cardPID through filpBankerCard; does
	/// nothing if that slot has no card.
	/// </summary>
	public void showCard(int seat, int cardPID)
	{
		uint cardUID = _tableCards.getCardUID(seat, 0, _hideCardID);
		cs_blackjack_pokercard cardByUID = getCardByUID(cardUID);
		if (!(cardByUID == null))
		{
			filpBankerCard(seat, cardByUID, cardPID);
		}
	}

	/// <summary>
	/// Runs only for seat 5 and only while the flag set by miCard is on; the flag is cleared first,
	/// so repeat calls do nothing. The shared list holds [0] delay, [1..2] the lifted x and y,
	/// [3..4] the y and z rotation, [5] a name, [6] the seat, [7] the card and, appended after,
	/// [8..9] the slot position. Step 1 lifts and tilts the card; then step 2 (hidden id) returns
	/// it, or step 3 flips it to cardID.
	/// </summary>
	public void miCardTween(int seatID, int pile)
	{
		if (!_bankerMiCard || seatID != 5)
		{
			return;
		}
		_bankerMiCard = false;
		int seat = 5;
		int cardID = _bankerMiCardID;
		cs_blackjack_pokercard card = getCard(seat, 0, 1);
		if (!(card == null))
		{
			float x = _tableCards.getCardX(seat, 0, _hideCardID);
			float y = _tableCards.getCardY(seat, 0, _hideCardID);
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList
			{
				1f,
				x + 25f,
				y + 30f,
				30f,
				15f,
				"holdMiCard",
				seat,
				card
			};
			Holoville.HOTween.Sequence sequence = null;
			sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(autoKillOnComplete: true));
			arrayList.Add(x);
			arrayList.Add(y);
			Holoville.HOTween.Tweener t = miCardStep1(arrayList, card.cardAni);
			sequence.Append(t);
			if (cardID <= 0)
			{
				Holoville.HOTween.Tweener t2 = miCardStep2(0.8f, arrayList, card.cardAni);
				sequence.Append(t2);
			}
			else
			{
				Holoville.HOTween.Tweener t3 = miCardStep3(seat, cardID, arrayList, card.cardAni);
				sequence.Append(t3);
			}
			sequence.Play();
		}
	}

	/// <summary>
	/// Snaps the card to its slot (indices 8 and 9), then after the index-0 delay tweens it over
	/// 1.5 s to the lifted position and rotation, keeping z.
	/// </summary>
	private Holoville.HOTween.Tweener miCardStep1(System.Collections.ArrayList toObj, UnityEngine.GameObject cardObj)
	{
		float delayTime = (float)toObj[0];
		float toX = (float)toObj[1];
		float toY = (float)toObj[2];
		float rotY = (float)toObj[3];
		float rotZ = (float)toObj[4];
		float fromX = (float)toObj[8];
		float fromY = (float)toObj[9];
		float z = cardObj.transform.localPosition.z;
		cardObj.transform.localPosition = new UnityEngine.Vector3(fromX, fromY, z);
		float duration = 1.5f;
		Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms().Prop("localPosition", (object)new UnityEngine.Vector3(toX, toY, z)).Prop("localRotation", (object)UnityEngine.Quaternion.Euler(0f, rotY, rotZ)).Delay(delayTime).Ease(Holoville.HOTween.EaseType.Linear);
		return Holoville.HOTween.HOTween.To(cardObj.transform, duration, parms);
	}

	/// <summary>
	/// Tweens scale to 1,1,1 over 1 + stopTime seconds (1.8 s from miCardTween); its completion
	/// calls InsateMoveToSimple with the card, the slot x and y, and zero rotations.
	/// </summary>
	private Holoville.HOTween.Tweener miCardStep2(float stopTime, System.Collections.ArrayList toObj, UnityEngine.GameObject cardObj)
	{
		global::cs_blackjack_pokercard card = (global::cs_blackjack_pokercard)toObj[7];
		float x = (float)toObj[8];
		float y = (float)toObj[9];
		object[] aCallPara = new object[5]
		{
			card,
			x,
			y,
			0f,
			0f
		};
		float duration = 1f + stopTime;
		Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms().Prop("localScale", (object)new UnityEngine.Vector3(1f, 1f, 1f)).OnComplete(InsateMoveToSimple, aCallPara).Ease(Holoville.HOTween.EaseType.Linear);
		return Holoville.HOTween.HOTween.To(cardObj.transform, duration, parms);
	}

	/// <summary>
	/// Reads the five-element array built in miCardStep2 and tweens the card back to x and y at its
	/// current z over 0.5 s.
	/// </summary>
	private void InsateMoveToSimple(Holoville.HOTween.TweenEvent data)
	{
		global::cs_blackjack_pokercard card = (global::cs_blackjack_pokercard)((object[])data.parms)[0];
		float x = (float)((object[])data.parms)[1];
		float y = (float)((object[])data.parms)[2];
		float z = card.cardAni.transform.localPosition.z;
		float rotX = (float)((object[])data.parms)[3];
		float rotY = (float)((object[])data.parms)[4];
		Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms().Prop("localPosition", (object)new UnityEngine.Vector3(x, y, z)).Prop("localRotation", (object)UnityEngine.Quaternion.Euler(rotX, rotY, 0f)).Ease(Holoville.HOTween.EaseType.Linear);
		Holoville.HOTween.HOTween.To(card.cardAni.transform, 0.5f, parms);
	}

	/// <summary>
	/// Same scale tween, lasting 1 s; on completion InsateFilpBankerCard flips the card to cardID.
	/// </summary>
	private Holoville.HOTween.Tweener miCardStep3(int seat, int cardID, System.Collections.ArrayList toObj, UnityEngine.GameObject cardObj)
	{
		global::cs_blackjack_pokercard card = (global::cs_blackjack_pokercard)toObj[7];
		object[] aCallPara = new object[3] { seat, cardID, card };
		float duration = 1f;
		Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms().Prop("localScale", (object)new UnityEngine.Vector3(1f, 1f, 1f)).OnComplete(InsateFilpBankerCard, aCallPara).Ease(Holoville.HOTween.EaseType.Linear);
		return Holoville.HOTween.HOTween.To(cardObj.transform, duration, parms);
	}

	private void InsateFilpBankerCard(Holoville.HOTween.TweenEvent data)
	{
		int seat = (int)((object[])data.parms)[0];
		int cardID = (int)((object[])data.parms)[1];
		cs_blackjack_pokercard card = (cs_blackjack_pokercard)((object[])data.parms)[2];
		filpBankerCard(seat, card, cardID);
	}

	/// <summary>
	/// Stores the pending card id and turns on the flag that miCardTween checks.
	/// </summary>
	public void miCard(int seat, int cardID)
	{
		_bankerMiCardID = cardID;
		_bankerMiCard = true;
		miCardTween(seat, cardID);
	}

	/// <summary>
	/// A uid of 0 from the table means an empty slot and gives null.
	/// </summary>
	public cs_blackjack_pokercard getCard(int seat, int pile, int idx)
	{
		uint cardUID = _tableCards.getCardUID(seat, pile, idx);
		if (cardUID == 0)
		{
			return null;
		}
		return getCardByUID(cardUID);
	}

	public void holdMiCard(Holoville.HOTween.TweenEvent data)
	{
		global::cs_blackjack_pokercard card = (global::cs_blackjack_pokercard)((object[])data.parms)[1];
		if (!(card == null))
		{
			Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms().Prop("x", (object)card.x);
			Holoville.HOTween.HOTween.To(card.cardAni.transform.localPosition, 1f, parms);
		}
	}

	/// <summary>
	/// Captures the hidden slot's position, the card's oriW and the seat for flipCardToFront, in
	/// the order [cardID, x, y, oriW, seat]. The card is then tweened to 5 units right of and 3
	/// below its current x and y; any toObject passed in is replaced. Invariant culture keeps the
	/// string parsable by tween.
	/// </summary>
	public void filpBankerCard(int seat, cs_blackjack_pokercard cardModel, int cardID, object toObject = null)
	{
		if (cardModel == null)
		{
			return;
		}
		float x = _tableCards.getCardX(seat, 0, _hideCardID);
		float y = _tableCards.getCardY(seat, 0, _hideCardID);
		float oriW = cardModel.oriW;
		object[] parms = new object[5] { cardID, x, y, oriW, seat };
		if (toObject == null)
		{
			toObject = new object();
		}
		System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
		toObject = "x:" + (cardModel.x + 5f).ToString(invariant) + ",y:" + (cardModel.y - 3f).ToString(invariant) + ",w:" + 20f.ToString(invariant);
		tween(0.2f, toObject, parms, cardModel);
	}

	/// <summary>
	/// Does nothing for a null target or a negative time. Otherwise it parses the "x:..,y:..,w:.."
	/// string, which needs three comma-separated parts each holding a colon, and tweens position,
	/// unit scale and zero rotation. flipCardToFront runs on completion.
	/// </summary>
	public void tween(float time, object to, object[] parms, cs_blackjack_pokercard card)
	{
		if (to != null && !(time < 0f))
		{
			UnityEngine.Vector3 vector = default(UnityEngine.Vector3);
			System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
			string[] array = ((string)to).Split(',');
			string obj = array[0];
			string obj2 = array[1];
			string obj3 = array[2];
			float x = float.Parse(obj.Split(':')[1], invariant);
			float y = float.Parse(obj2.Split(':')[1], invariant);
			float z = card.cardAni.transform.localPosition.z;
			float result = float.Parse(obj3.Split(':')[1], invariant);
			vector = new UnityEngine.Vector3(x, y, z);
			Holoville.HOTween.TweenParms parms2 = new Holoville.HOTween.TweenParms().Prop("localPosition", (object)vector);
			parms2.Prop("localScale", (object)new UnityEngine.Vector3(1f, 1f, 1f));
			parms2.Prop("localRotation", (object)UnityEngine.Quaternion.Euler(0f, 0f, 0f));
			parms2.OnComplete(flipCardToFront, parms);
			Holoville.HOTween.HOTween.To(card.cardAni.transform, time, parms2);
		}
	}

	/// <summary>
	/// Looks up the hidden card again by seat, sets its face to cardID, reveals it, adds its score
	/// to token seat * 2 and refreshes the board, then tweens it to the slot position over 0.3 s.
	/// </summary>
	private void flipCardToFront(Holoville.HOTween.TweenEvent data)
	{
		int seat = (int)((object[])data.parms)[4];
		uint cardUID = _tableCards.getCardUID(seat, 0, _hideCardID);
		cs_blackjack_pokercard cardByUID = getCardByUID(cardUID);
		if (!(cardByUID == null))
		{
			int cardID = (int)((object[])data.parms)[0];
			float x = (float)((object[])data.parms)[1];
			float y = (float)((object[])data.parms)[2];
			float z = (float)((object[])data.parms)[3];
			cardByUID.changeCardID(cardID);
			cardByUID.revealCard();
			int pCardScore = cardByUID.pCardScore;
			addScore(seat * 2, pCardScore);
			showCardScore(seat, 0);
			float z2 = cardByUID.cardAni.transform.localPosition.z;
			UnityEngine.Vector3 vector = new UnityEngine.Vector3(x, y, z2);
			Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms().Prop("localPosition", (object)vector);
			parms.Prop("localScale", (object)new UnityEngine.Vector3(1f, 1f, 1f));
			Holoville.HOTween.HOTween.To(cardByUID.cardAni.transform, 0.3f, parms);
		}
	}

	/// <summary>
	/// Converts frames at 30 per second, so 20 frames is about 0.67 s, then calls audioSound with
	/// the type.
	/// </summary>
	public void delay(int frame, int auidoType)
	{
		float time = (float)frame / 30f;
		Holoville.HOTween.Sequence sequence = null;
		sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(autoKillOnComplete: true));
		sequence.AppendInterval(time);
		sequence.AppendCallback(audioSound, new object[1] { auidoType });
		sequence.Play();
	}

	/// <summary>
	/// Only type 18 plays a sound.
	/// </summary>
	private void audioSound(Holoville.HOTween.TweenEvent data)
	{
		int audioType = (int)((object[])data.parms)[0];
		if (audioType == 18)
		{
			_audio.playEffectSound($"bonus_{18}");
		}
	}
}

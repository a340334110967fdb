/*
 * Tracks the card IDs dealt to each seat's piles at a card table and turns them into screen
 * positions for cards and score labels. Piles sit in one flat list indexed by seat times pile
 * count plus pile. A per-seat split flag is kept in step with pile 1 by addCard and popCard. The
 * constructor builds each seat's fixed anchor points, alignment letters and score offsets once.
 * getCardX/Y combine an anchor from getCardTag with a shift index from the seat's alignment, and
 * the pile-center, size and score-label methods build on those two.
 */
using System.Collections.Generic;

public class cs_blackjack_tablecards {
  /// <summary>
  /// Mutable x/y pair. Getters such as boxTag and getCardTag return the stored instance, so calling
  /// setXY on the result moves the stored anchor itself.
  /// </summary>
  public class TagPoint {
    public float x;
    public float y;

    public TagPoint(float _x , float _y) {
      x = _x;
      y = _y;
    }

    public string toString() {
      return x + ", " + y;
    }

    public void setXY(float _x , float _y) {
      x = _x;
      y = _y;
    }
  }

  public static uint CARD_ALIGN_LEFT = 0;
  public static uint CARD_ALIGN_CENTER = 1;
  public static uint CARD_ALIGN_OUTSIDE = 2;
  public static uint CARD_ALIGN_NUM = 3;

  private int _seatNum;
  private int _pileNum;
  private int _tokenNum;

  /// <summary>
  /// One list of card IDs per pile, flat-indexed by seat * _pileNum + pile and created with
  /// _tokenNum entries.
  /// </summary>
  private List<List<uint>> _cardPile;   //pile[x]
  /// <summary>
  /// Anchor points per seat row. Column 0 is used while a seat is unsplit, and columns 1 and 2 hold
  /// its two piles once it is split.
  /// </summary>
  private List<List<TagPoint>> _cardTags; //pileTags[x][0]

  private TagPoint[] _scoreShift; //shift vector for offest
  private TagPoint[] _scoreOffest;//offest for adding the score label

  private float _cardDx = 35f;
  /// <summary>
  /// Never assigned, so it stays 0. All cards in a pile therefore share the anchor's y, and pile
  /// height is always _cardHeight.
  /// </summary>
  private float _cardDy;
  private float _cardWidth = 30f;
  private float _cardHeight = 40f;

  /// <summary>
  /// One letter per seat: "r" stacks cards leftward from the anchor, "c" centers them on it, and
  /// "l" stacks them rightward.
  /// </summary>
  private string[] _alignArrCard;  //local in pile alignment
  private string[] _alignArrScore;  //local in pile alignment

  /// <summary>
  /// Per seat. Set once pile 1 receives a card, and cleared when popCard empties pile 1.
  /// </summary>
  private bool[] _bSplit;
  private TagPoint _cardBoxTag; //cardBox

  /// <summary>
  /// seatNumber must be at least six, because initCardTags writes row 5 and initScoreTags writes
  /// index 5 of arrays sized seatNumber.
  /// </summary>
  public cs_blackjack_tablecards(int seatNumber , int pileNumber) {
    _seatNum = seatNumber;
    _pileNum = pileNumber;
    _tokenNum = _seatNum * _pileNum;
    init();
  }

  public TagPoint[] scoreShift {
    get { return _scoreShift; }
  }

  public TagPoint[] scoreOffest {
    get { return _scoreOffest; }
  }

  public TagPoint boxTag() {
    return _cardBoxTag;
  }

  public float boxTagX() {
    return _cardBoxTag.x;
  }

  public float boxTagY() {
    return _cardBoxTag.y;
  }

  public void setSplitFlag(int seatID , bool split) { _bSplit[seatID] = split; }
  public bool getSplitFlag(int seatID) { return _bSplit[seatID]; }

  /// <summary>
  /// A seat counts as split if pile 1 holds cards or its flag is set. Example for seat 0: unsplit,
  /// pile 0 uses (520,173); after a split, pile 0 uses (450,133) and pile 1 uses (450,255).
  /// </summary>
  public TagPoint getCardTag(int seat , int pile) {
    //inorder to have only three pile tags
    int pileID = seat * _pileNum + 1;
    if(_cardPile[pileID].Count > 0 || _bSplit[seat])
      return _cardTags[seat][pile + 1];
    else
      return _cardTags[seat][pile];
  }

  /// <summary>
  /// Same anchor selection as getCardTag, returning only one coordinate.
  /// </summary>
  public float getCardTagX(int seat , int pile) {
    int pileID = seat * _pileNum + 1;
    if(_cardPile[pileID].Count > 0 || _bSplit[seat])
      return _cardTags[seat][pile + 1].x;
    else
      return _cardTags[seat][pile].x;
  }

  public float getCardTagY(int seat , int pile) {
    int pileID = seat * _pileNum + 1;
    if(_cardPile[pileID].Count > 0 || _bSplit[seat])
      return _cardTags[seat][pile + 1].y;
    else
      return _cardTags[seat][pile].y;
  }

  /// <summary>
  /// The field initializers for _cardDx and _cardDy have already run, so initScoreTags can read
  /// them. _bSplit is allocated only after the tag tables are built.
  /// </summary>
  private void init() {
    _cardBoxTag = new TagPoint(-250f , 242f);   //box tag

    initCardVect();
    initCardTags();
    initScoreTags();

    _bSplit = new bool[_seatNum];

    for(int i = 0 ; i < _seatNum ; ++i) {
      _bSplit[i] = false;
    }

    _alignArrCard = new string[] { "r" , "r" , "c" , "l" , "l" , "c" };
    _alignArrScore = new string[] { "r" , "r" , "c" , "l" , "l" , "c" };
  }

  public string getSeatAlign(int seat) {
    return _alignArrCard[seat];
  } //seat align

  public string getScoreAlign(int seat) {
    return _alignArrScore[seat];
  } //socre align

  public void destroy() {
  }

  /// <summary>
  /// Returns 0 before the piles exist; otherwise it indexes with a stride of two per seat.
  /// </summary>
  public int getCardNum(int seat , int pile) {
    if(_cardPile == null)
      return 0;
    else
      return _cardPile[seat * 2 + pile].Count;
  }

  /// <summary>
  /// Midpoint of the first and last card's x, or 0 for an empty pile. Example: an "r" seat with
  /// anchor 520 and two cards at 485 and 520 gives 502.5.
  /// </summary>
  public float getCardPileCenterX(int seat , int pile) {
    int cardCount = _cardPile[seat * 2 + pile].Count;

    if(cardCount <= 0) {
      return 0f;
    } else if(cardCount == 1) {
      return getCardX(seat , pile , 0);
    } else {
      //(right+left)/2
      return (getCardX(seat , pile , 0) + getCardX(seat , pile , cardCount - 1)) / 2f;
    }
  }

  public float getCardPileCenterY(int seat , int pile) {
    int cardCount = _cardPile[seat * 2 + pile].Count;

    if(cardCount <= 0) {
      return 0f;
    } else if(cardCount == 1) {
      return getCardY(seat , pile , 0);
    } else {
      return (getCardY(seat , pile , 0) + getCardY(seat , pile , cardCount - 1)) / 2f;
    }
  }

  private void initCardVect() {
    _cardPile = new List<List<uint>>();

    for(int i = 0 ; i < _tokenNum ; ++i) {
      _cardPile.Add(new List<uint>());
    }
  }

  private void initCardTags() {
    _cardTags = new List<List<TagPoint>>();

    // Builds _seatNum+1 rows of _seatNum+1 zero points, then overwrites columns 0 to 2 of rows 0
    // to 5. Rows 0/4 and 1/3 mirror each other across x = 0.
    for(int i = 0 ; i <= _seatNum ; ++i) {
      _cardTags.Add(new List<TagPoint>());

      //there's assumption here that one seat has maximum 2 handers...
      for(int j = 0 ; j < _seatNum + 1 ; ++j) {
        _cardTags[i].Add(new TagPoint(0 , 0));
      }
    }

    //0 ******
    _cardTags[0][0] = new TagPoint(520f , 173f);
    _cardTags[0][1] = new TagPoint(450f , 133f);
    _cardTags[0][2] = new TagPoint(450f , 255f);

    _cardTags[4][0] = new TagPoint(-520f , 173f);
    _cardTags[4][1] = new TagPoint(-450f , 133f);
    _cardTags[4][2] = new TagPoint(-450f , 255f);

    //1 ******
    _cardTags[1][0] = new TagPoint(270f , -67f);
    _cardTags[1][1] = new TagPoint(250f , -67f);
    _cardTags[1][2] = new TagPoint(250f , 55f);

    _cardTags[3][0] = new TagPoint(-270f , -67f);
    _cardTags[3][1] = new TagPoint(-250f , -67f);
    _cardTags[3][2] = new TagPoint(-250f , 55f);

    //2 ******
    _cardTags[2][0] = new TagPoint(0f , -97f);
    _cardTags[2][1] = new TagPoint(-70f , -97f);
    _cardTags[2][2] = new TagPoint(-70f , 25f);

    //Split cards for human player only
    _cardTags[5][0] = new TagPoint(0f , 205f);
    _cardTags[5][1] = new TagPoint(0f , 205f);
    _cardTags[5][2] = new TagPoint(0f , 205f);
  }

  private void initScoreTags() {
    // Both arrays are filled only here and exposed through the properties. With _cardDy at 0,
    // every shift's y is 0.
    _scoreShift = new TagPoint[_seatNum]; //the kind of Vec2 for moving the card into pad's grid
    _scoreOffest = new TagPoint[_seatNum];  //the offest for adding the score label

    //b.right-middle							
    //a.right-left,a.left-left,a.center(right)
    _scoreShift[0] = new TagPoint(-_cardDx , 0); //1layer

    //b.right-middle
    //a.right-left,a.left-left,a.center(right)					
    _scoreShift[1] = new TagPoint(-_cardDx , -_cardDy); //2layers/cards

    //a.right-left,a.center-center,a.left-right (if there's a pile2 left-right else left-left)
    _scoreShift[2] = new TagPoint(0 , 0); //3layers/cards

    //b.left-middle						
    //a.left-right,a.left-right,a.center(left)
    _scoreShift[3] = new TagPoint(_cardDx , -_cardDy); //4layers

    //b.left-middle
    //a.left-right,a.right-right,a.center(left)					
    _scoreShift[4] = new TagPoint(_cardDx , 0); //5layers

    //a.center,a.center,a.right center					
    _scoreShift[5] = new TagPoint(0 , 0);

    _scoreOffest[0] = new TagPoint(-45f , -20f);
    _scoreOffest[1] = new TagPoint(-45f , -20f);
    _scoreOffest[2] = new TagPoint(-15f , -40f);
    _scoreOffest[3] = new TagPoint(17f , -20f);
    _scoreOffest[4] = new TagPoint(17f , -20f);
    _scoreOffest[5] = new TagPoint(-15f , +22f);
  }

  /// <summary>
  /// Only "l" seats get a nonzero x offset (-20). Every known letter gives a y offset of minus half
  /// the card height (-20), and any other letter gives 0.
  /// </summary>
  public float getScoreOffsetX(int seat) {
    switch(_alignArrScore[seat]) {
    case "l": //left align, right stack
      return -20f;
    case "c": //center align, middle stack
      return 0;
    case "r": //right align, left stack
      return 0;
    default:
      return 0;
    }
  }

  public float getScoreOffsetY(int seat) {
    switch(_alignArrScore[seat]) {
    case "l":   //left align, right stack
      return -(_cardHeight / 2f);
    case "c":   //center align, middle stack
      return -(_cardHeight / 2f);
    case "r":   //right align, left stack
      return -(_cardHeight / 2f);
    default:
      return 0;
    }
  }

  /// <summary>
  /// A card on pile 1 marks the seat split before it is stored, so getCardTag switches to the split
  /// anchors. On an "r" seat, every card after the first is inserted at index 0 and 0 is returned;
  /// otherwise the card is appended and its index returned. Example: an "r" pile [A] plus B becomes
  /// [B, A] and returns 0.
  /// </summary>
  public int addCard(int seat , int pile , uint cardUID) {
    int pileID = seat * _pileNum + pile;

    if(pile == 1) {
      _bSplit[seat] = true;
    }

    if(_cardPile[pileID].Count > 0 && _alignArrCard[seat] == "r") {
      Splice(_cardPile[pileID] , 0 , 0 , cardUID);
      return 0;
    } else {
      Push(_cardPile[pileID] , cardUID);
      int cardIdx = _cardPile[pileID].Count - 1;
      return cardIdx;
    }
  }

  /// <summary>
  /// Returns the stored list itself, so changes made through it alter the pile. Returns null before
  /// the piles exist.
  /// </summary>
  public List<uint> getCardUIDVect(int seat , int pile) {
    if(_cardPile == null)
      return null;
    else
      return _cardPile[seat * _pileNum + pile];
  }

  public uint getCardUID(int seat , int pile , int idx) {
    int pileID = seat * _pileNum + pile;

    // An index at or past the pile's count yields 0 instead of throwing.
    if(_cardPile[pileID].Count <= idx)
      return 0;

    return _cardPile[pileID][idx];
  }

  /// <summary>
  /// Removes the last element. On an "r" seat that is the first card added, since later cards went
  /// to the front. An empty pile returns 0, and emptying pile 1 clears the seat's split flag.
  /// </summary>
  public uint popCard(int seat , int pile) {
    uint cardUID = 0;
    int pileID = seat * _pileNum + pile;

    if(_cardPile[pileID].Count > 0 && _cardPile[pileID] != null) {
      cardUID = Pop(_cardPile[pileID]);
    }

    if(pile == 1 && _cardPile[pileID].Count == 0) {
      _bSplit[seat] = false;
    }

    return cardUID;
  }

  /// <summary>
  /// Works like getCardShiftIdx, except that "c" always yields 0.
  /// </summary>
  public float getScoreShiftIdx(int seat , int pile , int idx) {
    int cardCount = _cardPile[seat * 2 + pile].Count;

    switch(_alignArrScore[seat]) {
    case "r":
      return idx - cardCount + 1;
    case "c":
      return 0;
    default: //case "l":
      return idx;
    }
  }

  /// <summary>
  /// Gives card idx's offset from the anchor in card steps. For "r" the last card sits at 0: with 3
  /// cards, idx 0,1,2 give -2,-1,0. For "c", (cardCount-1)/2 is integer division: 3 cards give
  /// -1,0,1 and 4 cards give -1,0,1,2. For "l" the offset is idx itself.
  /// </summary>
  public float getCardShiftIdx(int seat , int pile , int idx) {
    int cardCount = _cardPile[seat * 2 + pile].Count;

    switch(_alignArrCard[seat]) {
    case "r":
      return idx - cardCount + 1;
    case "c":
      return idx - (cardCount - 1) / 2;
    default: //case "l":
      return idx;
    }
  }

  /// <summary>
  /// Anchor x plus shift times _cardDx (35). Example: anchor 520 on an "r" seat with 3 cards puts
  /// idx 0 at 450.
  /// </summary>
  public float getCardX(int seat , int pile , int idx) {
    float fCardShiftIdx = getCardShiftIdx(seat , pile , idx);

    TagPoint cardTag = getCardTag(seat , pile);

    return cardTag.x + fCardShiftIdx * _cardDx;
  }

  /// <summary>
  /// Because _cardDy is 0, this always returns the anchor's y.
  /// </summary>
  public float getCardY(int seat , int pile , int idx) {
    float fCardShiftIdx = getCardShiftIdx(seat , pile , idx);

    TagPoint cardTag = getCardTag(seat , pile);

    return cardTag.y + fCardShiftIdx * _cardDy;
  }

  /// <summary>
  /// Spans the first card's left edge to the last card's right edge: 30 plus 35 per extra card, so
  /// 2 cards give 65. With no cards this yields -5.
  /// </summary>
  public float getCardPileWidth(int seat , int pile) {
    int cardNumber = getCardNum(seat , pile);
    return _cardWidth + _cardDx * (cardNumber - 1);
  }

  public float getCardPileHeight(int seat , int pile) {
    int cardNumber = getCardNum(seat , pile);
    return _cardHeight + _cardDy * (cardNumber - 1);
  }

  /// <summary>
  /// Seats 0 and 1 put the label at the pile's right edge, seats 3 and 4 at its left edge, and all
  /// others at its center. Example: center 502.5 and width 65 on seat 0 give 535.
  /// </summary>
  public float getScoreX(int seat , int pile , int idx) {
    //(center pile)

    float centerX = getCardPileCenterX(seat , pile);
    float halfWidth = getCardPileWidth(seat , pile) / 2f;

    switch(seat) {
    case 0:
    case 1: //right; center align (x,y)(right.center,21.50,16)  
      return centerX + halfWidth;
    case 2: //	//center
      return centerX;
    case 3:
    case 4: //left; center align (x,y)(left.center,-21.50,16)
      return centerX - halfWidth;
    default:
      return centerX;
    }
  }

  /// <summary>
  /// Subtracts half the pile height plus 7 from the center y. With _cardDy at 0 this is anchor y
  /// minus 27, so an anchor y of 173 gives 146.
  /// </summary>
  public float getScoreY(int seat , int pile , int idx) {
    //(center pile)
    float centerY = getCardPileCenterY(seat , pile);
    float halfHeight = getCardPileHeight(seat , pile) / 2f;
    return centerY - halfHeight - 7f;
  }

  /// <summary>
  /// Removes dsum items at sidx when dsum is positive, then inserts addItem at sidx. addCard passes
  /// (0, 0) to prepend a card.
  /// </summary>
  public static void Splice(List<uint> theList , int sidx , int dsum , uint addItem) {
    if(dsum > 0)
      theList.RemoveRange(sidx , dsum);

    theList.Insert(sidx , addItem);
  }

  /// <summary>
  /// Returns and removes the last item. On an empty list the indexer throws
  /// ArgumentOutOfRangeException, so popCard checks Count before calling this.
  /// </summary>
  public static uint Pop(List<uint> theList) {
    uint retItem = theList[theList.Count - 1];

    theList.RemoveAt(theList.Count - 1);

    return retItem;
  }

  public static void Push(List<uint> theList , uint addItem) {
    theList.Add(addItem);
  }
}

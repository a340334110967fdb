/*
 * A Unity NGUI panel for a five-seat blackjack table. V_Create binds every per-seat widget, then
 * hides them so the table starts empty; it must run before any public method, because they all
 * index the arrays it fills. Clicks go to the cs_blackjack_main singleton through
 * V_OnNguiWndEvent, and level and money updates arrive through V_OnNguiBridge. Chip stacks are
 * cloned sprites kept in 25 lists keyed by seat and pile tag (0, 1, 2, 5, 6), which
 * whichOneChipModelData selects. The create methods break an amount into the five denominations
 * held in _chipCount, so that array must be filled first. Turn timers are HOTween tweens that are
 * killed and restarted on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// Seat indexes 0 to 4 select an element of every five-element array below. Row 5 of betTags and
/// arrowTags is the only position outside the seats.
/// </summary>
public class cs_ngui_blackjack_game : cs_ngui_base {
  /// <summary>
  /// Per-seat bet display roots, with their "bet_money_up" and "bet_money_down" children. The *2
  /// arrays point to the chips_1 and chips_2 labels under poker/poker_N.
  /// </summary>
  private GameObject[] bet_chips = new GameObject[5];
  private GameObject[] bet_chipUp = new GameObject[5];
  private GameObject[] bet_chipDown = new GameObject[5];
  private GameObject[] bet_chipUp2 = new GameObject[5];
  private GameObject[] bet_chipDown2 = new GameObject[5];
  private UILabel[] bet_chipsTxtUp = new UILabel[5];
  private UILabel[] bet_chipsTxtDown = new UILabel[5];
  private UILabel[] bet_chipsTxtUp2 = new UILabel[5];
  private UILabel[] bet_chipsTxtDown2 = new UILabel[5];
  private Transform pokerTag;
  private GameObject pokerUI;
  private GameObject btn_chips_black;
  private GameObject btn_chips_orange;
  private GameObject btn_chips_pink;
  private GameObject btn_chips_purple;
  private GameObject btn_chips_yellow;
  private GameObject btn_rebet;
  private BoxCollider _rebetCollider;
  private GameObject btn_double;
  private BoxCollider _doubleCollider;
  private GameObject btn_hit;
  private BoxCollider _hitCollider;
  private GameObject btn_split;
  private BoxCollider _splitCollider;
  private GameObject btn_stand;
  private BoxCollider _standCollider;
  private GameObject btn_surrander;
  private BoxCollider _surranderCollider;
  /// <summary>
  /// Bet-area buttons. Their object names end in the seat number, which V_OnNguiWndEvent parses
  /// back out.
  /// </summary>
  private GameObject[] btn_bethere = new GameObject[5];
  private UISprite[] bethere_Light = new UISprite[5];
  private UISprite[] bethere_bg = new UISprite[5];
  private BoxCollider[] bethere_Collider = new BoxCollider[5];
  private GameObject[] info = new GameObject[5];
  private GameObject[] info_x = new GameObject[5];
  private GameObject[] _btn_face = new GameObject[5];
  private GameObject[] _face = new GameObject[5];
  private UISprite[] info_Clock = new UISprite[5];
  private UISprite[] info_ClockBlack = new UISprite[5];
  private cs_scroll_value[] info_PlayMoney = new cs_scroll_value[5];
  private UILabel[] info_PlayLevel = new UILabel[5];
  private UILabel[] info_PlayName = new UILabel[5];
  private Transform[] chipsDown = new Transform[5];
  private Transform[] chipsUp = new Transform[5];
  /// <summary>
  /// Chip buttons in denomination order: purple, black, yellow, pink, orange. An index here matches
  /// the same index in _chipCount, _vChipsLight and setChipPic.
  /// </summary>
  private GameObject[] _vChips = new GameObject[5];
  private GameObject[] _vChipsLight = new GameObject[5];
  private GameObject chipModel;
  private GameObject pokerModel;
  private GameObject arrowModel;
  /// <summary>
  /// The rebet button tints three sprites. The other control buttons tint two (Background and
  /// Sprite).
  /// </summary>
  private UISprite[] _rebetSprite = new UISprite[3];
  private UISprite[] _doubleSprite = new UISprite[2];
  private UISprite[] _hitSprite = new UISprite[2];
  private UISprite[] _splitSprite = new UISprite[2];
  private UISprite[] _standSprite = new UISprite[2];
  private UISprite[] _surranderSprite = new UISprite[2];
  /// <summary>
  /// One list per seat and pile. The first digit is the seat. The suffix is the pile tag, and no
  /// suffix means pile 0. Only whichOneChipModelData hands these lists out.
  /// </summary>
  private List<GameObject> chipModelData0 = new List<GameObject>();
  private List<GameObject> chipModelData0_1 = new List<GameObject>();
  private List<GameObject> chipModelData0_2 = new List<GameObject>();
  private List<GameObject> chipModelData0_5 = new List<GameObject>();
  private List<GameObject> chipModelData0_6 = new List<GameObject>();
  private List<GameObject> chipModelData1 = new List<GameObject>();
  private List<GameObject> chipModelData1_1 = new List<GameObject>();
  private List<GameObject> chipModelData1_2 = new List<GameObject>();
  private List<GameObject> chipModelData1_5 = new List<GameObject>();
  private List<GameObject> chipModelData1_6 = new List<GameObject>();
  private List<GameObject> chipModelData2 = new List<GameObject>();
  private List<GameObject> chipModelData2_1 = new List<GameObject>();
  private List<GameObject> chipModelData2_2 = new List<GameObject>();
  private List<GameObject> chipModelData2_5 = new List<GameObject>();
  private List<GameObject> chipModelData2_6 = new List<GameObject>();
  private List<GameObject> chipModelData3 = new List<GameObject>();
  private List<GameObject> chipModelData3_1 = new List<GameObject>();
  private List<GameObject> chipModelData3_2 = new List<GameObject>();
  private List<GameObject> chipModelData3_5 = new List<GameObject>();
  private List<GameObject> chipModelData3_6 = new List<GameObject>();
  private List<GameObject> chipModelData4 = new List<GameObject>();
  private List<GameObject> chipModelData4_1 = new List<GameObject>();
  private List<GameObject> chipModelData4_2 = new List<GameObject>();
  private List<GameObject> chipModelData4_5 = new List<GameObject>();
  private List<GameObject> chipModelData4_6 = new List<GameObject>();
  /// <summary>
  /// Per-seat rows of five counters. In this class they are only zeroed, by resetChipType.
  /// </summary>
  private int[,] chipType = new int[5,5];
  /// <summary>
  /// Shared scratch reference, reassigned by each public method to whichever seat/pile list it
  /// works on. onAddBet's tag-6 branch works on chipAnyPairList instead.
  /// </summary>
  private List<GameObject> chipList;
  /// <summary>
  /// Any-pair counterpart of chipType. It is zeroed by resetChipAnyPairType.
  /// </summary>
  private int[,] chipAnyPairType = new int[5,5];
  /// <summary>
  /// Scratch reference for pile lists handled off the main path: tag 6 in onAddBet and
  /// removeChipAnyPairObject, any tag above 0 in createNeedChip, and targetID != 0 in
  /// createRebetChip.
  /// </summary>
  private List<GameObject> chipAnyPairList;
  /// <summary>
  /// Chip denominations, one per chip button. The create methods refuse to build stacks while
  /// element 0 is still 0. Their breakdown reads slots 4 down to 0.
  /// </summary>
  private double[] _chipCount = new double[5];
  private int[] _chipLevel = new int[5];
  private int[] _coolDown = new int[5];
  /// <summary>
  /// Score boards. Seat k owns indexes 2k and 2k+1, one per hand, and index 10 is the banker's. For
  /// example, seat 3's second hand is 7.
  /// </summary>
  private GameObject[] cardNumEnable = new GameObject[11];
  private UILabel[] cardNum = new UILabel[11];
  /// <summary>
  /// First index is the seat (0 to 4) or 5; second is a pile column. Column 0 is where award,
  /// loseBet and pushBet fly chips. Columns 1 and 2 are where setGameBetPos stacks split piles.
  /// </summary>
  private Vector3[,] betTags = new Vector3[6,3];
  /// <summary>
  /// Arrow positions, indexed like betTags. Row 5 sits at x = 1000.
  /// </summary>
  private Vector3[,] arrowTags = new Vector3[6,3];
  /// <summary>
  /// True until the first bet-area click on that seat. That click hides the light and sends
  /// notification 1050 once. Nothing in this class sets a flag back to true.
  /// </summary>
  private bool[] _once = new[] {
    true, true, true, true, true
  };
  /// <summary>
  /// The getter returns the live array, so callers writing through it change the denominations used
  /// here. The setter swaps in a new array reference.
  /// </summary>
  public double[] chipCount {
    get {
      return _chipCount;
    }
    set {
      _chipCount = value;
    }
  }
  public int[] chipLevel {
    get {
      return _chipLevel;
    }
    set {
      _chipLevel = value;
    }
  }
  public int[] coolDown {
    get {
      return _coolDown;
    }
    set {
      _coolDown = value;
    }
  }
  /// <summary>
  /// Read-only property, but it returns the live array, so callers can still reset individual
  /// flags.
  /// </summary>
  public bool[] once {
    get {
      return _once;
    }
  }
  /// <summary>
  /// Attaches to PlayInfoObs.Instance, whose notifications V_OnNguiBridge then filters for
  /// SubjectKind.PLAYER_INFO.
  /// </summary>
  public cs_ngui_blackjack_game() : base(false, false) {
    _prefabName = "inGameBlackJack/panel_blackjack_game";
    _pixelPerfect = false;
    attachObesrvCb(PlayInfoObs.Instance);
  }
  
  /// <summary>
  /// Binds the widgets by hierarchy path, so renaming a prefab child breaks the matching Find or
  /// bindGameObject call here. The loop handles the five seats. The rest binds the shared buttons,
  /// score boards and position tables.
  /// </summary>
  protected override void V_Create() {
    for (var i = 0; i < 5; i++) {
      bet_chips[i] = bindGameObject("bets_chips/bets_chips" + i);
      bet_chipUp[i] = bet_chips[i].transform.Find("bet_money_up").gameObject;
      bet_chipDown[i] = bet_chips[i].transform.Find("bet_money_down").gameObject;
      bet_chipsTxtUp[i] = bet_chips[i].transform.Find("bet_money_up/Label").GetComponent<UILabel>();
      bet_chipsTxtDown[i] = bet_chips[i].transform.Find("bet_money_down/Label").GetComponent<UILabel>();
      bet_chipUp2[i] = bindGameObject("poker/poker_" + i + "/chips_1");
      bet_chipDown2[i] = bindGameObject("poker/poker_" + i + "/chips_2");
      bet_chipsTxtUp2[i] = bet_chipUp2[i].transform.Find("Label").GetComponent<UILabel>();
      bet_chipsTxtDown2[i] = bet_chipDown2[i].transform.Find("Label").GetComponent<UILabel>();
      chipsUp[i] = bindGameObject("bets_chips/bets_chips" + i + "/chips_up").GetComponent<Transform>();
      chipsDown[i] = bet_chips[i].transform.Find("chips_down");
      btn_bethere[i] = bindGameObject("btn_bethere/btn_bethere_" + i);
      bethere_Light[i] = btn_bethere[i].transform.Find("SpriteLight").GetComponent<UISprite>();
      bethere_bg[i] = btn_bethere[i].transform.Find("Background").GetComponent<UISprite>();
      bethere_Collider[i] = btn_bethere[i].transform.GetComponent<BoxCollider>();
      info[i] = bindGameObject("info/info_" + i);
      info_x[i] = info[i].transform.Find("btn_x").gameObject;
      info_Clock[i] = info[i].transform.Find("SpriteClock").GetComponent<UISprite>();
      info_ClockBlack[i] = info[i].transform.Find("SpriteBlack").GetComponent<UISprite>();
      info_PlayMoney[i] = info[i].transform.Find("Label_money").GetComponent<cs_scroll_value>();
      info_PlayLevel[i] = info[i].transform.Find("Label_level").GetComponent<UILabel>();
      info_PlayName[i] = info[i].transform.Find("Label_name").GetComponent<UILabel>();
      _btn_face[i] = info[i].transform.Find("button_face").gameObject;
      _face[i] = _btn_face[i].transform.Find("face").gameObject;
      // Everything per seat starts hidden. The bet-area collider is also disabled, so the area
      // can't be clicked until enableBetHere turns it on.
      bet_chipUp[i].SetActive(false);
      bet_chipDown[i].SetActive(false);
      bet_chipUp2[i].SetActive(false);
      bet_chipDown2[i].SetActive(false);
      bethere_Light[i].enabled = false;
      bethere_bg[i].enabled = false;
      bethere_Collider[i].enabled = false;
      info[i].SetActive(false);
      _btn_face[i].SetActive(false);
      _face[i].SetActive(false);
    }
    btn_chips_black = bindGameObject("btn_chips/btn_chips_black");
    btn_chips_orange = bindGameObject("btn_chips/btn_chips_orange");
    btn_chips_pink = bindGameObject("btn_chips/btn_chips_pink");
    btn_chips_purple = bindGameObject("btn_chips/btn_chips_purple");
    btn_chips_yellow = bindGameObject("btn_chips/btn_chips_yellow");
    btn_double = bindGameObject("btn_game/btn_double");
    _doubleSprite[0] = btn_double.transform.Find("Background").GetComponent<UISprite>();
    _doubleSprite[1] = btn_double.transform.Find("Sprite").GetComponent<UISprite>();
    _doubleCollider = btn_double.GetComponent<BoxCollider>();
    btn_hit = bindGameObject("btn_game/btn_hit");
    _hitSprite[0] = btn_hit.transform.Find("Background").GetComponent<UISprite>();
    _hitSprite[1] = btn_hit.transform.Find("Sprite").GetComponent<UISprite>();
    _hitCollider = btn_hit.GetComponent<BoxCollider>();
    btn_split = bindGameObject("btn_game/btn_split");
    _splitSprite[0] = btn_split.transform.Find("Background").GetComponent<UISprite>();
    _splitSprite[1] = btn_split.transform.Find("Sprite").GetComponent<UISprite>();
    _splitCollider = btn_split.GetComponent<BoxCollider>();
    btn_stand = bindGameObject("btn_game/btn_stand");
    _standSprite[0] = btn_stand.transform.Find("Background").GetComponent<UISprite>();
    _standSprite[1] = btn_stand.transform.Find("Sprite").GetComponent<UISprite>();
    _standCollider = btn_stand.GetComponent<BoxCollider>();
    btn_surrander = bindGameObject("btn_game/btn_surrander");
    _surranderSprite[0] = btn_surrander.transform.Find("Background").GetComponent<UISprite>();
    _surranderSprite[1] = btn_surrander.transform.Find("Sprite").GetComponent<UISprite>();
    _surranderCollider = btn_surrander.GetComponent<BoxCollider>();
    btn_double.SetActive(false);
    btn_hit.SetActive(false);
    btn_split.SetActive(false);
    btn_stand.SetActive(false);
    btn_surrander.SetActive(false);
    btn_rebet = bindGameObject("btn_chips/btn_rebet");
    _rebetSprite[0] = btn_rebet.transform.Find("Background").GetComponent<UISprite>();
    _rebetSprite[1] = btn_rebet.transform.Find("Forward").GetComponent<UISprite>();
    _rebetSprite[2] = btn_rebet.transform.Find("Label").GetComponent<UISprite>();
    _rebetCollider = btn_rebet.GetComponent<BoxCollider>();
    pokerUI = bindGameObject("poker");
    pokerTag = pokerUI.GetComponent<Transform>();
    chipModel = bindGameObject("_ChipsModel");
    pokerModel = bindGameObject("_PokerModel");
    arrowModel = bindGameObject("ArrowTarget");
    _vChips[0] = btn_chips_purple;
    _vChips[1] = btn_chips_black;
    _vChips[2] = btn_chips_yellow;
    _vChips[3] = btn_chips_pink;
    _vChips[4] = btn_chips_orange;
    _vChipsLight[0] = btn_chips_purple.transform.Find("Light").gameObject;
    _vChipsLight[1] = btn_chips_black.transform.Find("Light").gameObject;
    _vChipsLight[2] = btn_chips_yellow.transform.Find("Light").gameObject;
    _vChipsLight[3] = btn_chips_pink.transform.Find("Light").gameObject;
    _vChipsLight[4] = btn_chips_orange.transform.Find("Light").gameObject;
    for (var j = 0; j < _vChipsLight.Length; j++) {
      _vChipsLight[j].SetActive(false);
    }
    // After all lights are cleared, slot 0 (purple) is lit so the highlight matches the first
    // denomination.
    _vChipsLight[0].SetActive(true);
    btn_chips_black.SetActive(false);
    btn_chips_orange.SetActive(false);
    btn_chips_pink.SetActive(false);
    btn_chips_purple.SetActive(false);
    btn_chips_yellow.SetActive(false);
    // Greys out and disables the rebet collider before hiding it, so showBetBox later reveals it
    // in the disabled state.
    enableRebet(false);
    btn_rebet.SetActive(false);
    // Runs 0..9 across the nested loops, giving seat k the boards 2k and 2k+1 from its chipsNum_1
    // and chipsNum_2 children.
    var scoreSeatID = 0;
    for (var k = 0; k < 5; k++) {
      var scoreParent = bindGameObject("poker/poker_" + k);
      for (var num = 1; num < 3; num++) {
        cardNumEnable[scoreSeatID] = scoreParent.transform.Find("chipsNum_" + num).gameObject;
        cardNum[scoreSeatID] = cardNumEnable[scoreSeatID].transform.Find("label").GetComponent<UILabel>();
        cardNumEnable[scoreSeatID].SetActive(false);
        scoreSeatID++;
      }
    }
    var banker = bindGameObject("poker/Banker");
    cardNumEnable[10] = banker.transform.Find("chipsNum_1").gameObject;
    cardNum[10] = cardNumEnable[10].transform.Find("label").GetComponent<UILabel>();
    cardNumEnable[10].SetActive(false);
    // Column 0 holds the fly-off targets. Rows 0 and 4 are at the table edges (x ±700), rows 1 to
    // 3 below (y -450), and row 5 at (-100, 450).
    betTags[0, 0] = new Vector3(700, 90, 0);
    betTags[1, 0] = new Vector3(370, -450, 0);
    betTags[2, 0] = new Vector3(-100, -450, 0);
    betTags[3, 0] = new Vector3(-370, -450, 0);
    betTags[4, 0] = new Vector3(-700, 90, 0);
    betTags[5, 0] = new Vector3(-100, 450, 0);
    betTags[0, 1] = new Vector3(45, -30, 0);
    betTags[1, 1] = new Vector3(45, -120, 0);
    betTags[2, 1] = new Vector3(45, -120, 0);
    betTags[3, 1] = new Vector3(45, -120, 0);
    betTags[4, 1] = new Vector3(45, -30, 0);
    betTags[5, 1] = new Vector3(-100, 450, 0);
    betTags[0, 2] = new Vector3(45, 50, 0);
    betTags[1, 2] = new Vector3(45, 0, 0);
    betTags[2, 2] = new Vector3(45, 0, 0);
    betTags[3, 2] = new Vector3(45, 0, 0);
    betTags[4, 2] = new Vector3(45, 50, 0);
    betTags[5, 2] = new Vector3(-100, 450, 0);
    // z = -2 on every entry.
    arrowTags[0, 0] = new Vector3(270, 200, -2);
    arrowTags[1, 0] = new Vector3(350, -25, -2);
    arrowTags[2, 0] = new Vector3(100, -25, -2);
    arrowTags[3, 0] = new Vector3(-180, -25, -2);
    arrowTags[4, 0] = new Vector3(-270, 200, -2);
    arrowTags[5, 0] = new Vector3(1000, 0, -2);
    arrowTags[0, 1] = new Vector3(300, 170, -2);
    arrowTags[1, 1] = new Vector3(350, -25, -2);
    arrowTags[2, 1] = new Vector3(100, -100, -2);
    arrowTags[3, 1] = new Vector3(-180, -25, -2);
    arrowTags[4, 1] = new Vector3(-300, 170, -2);
    arrowTags[5, 1] = new Vector3(1000, 0, -2);
    arrowTags[0, 2] = new Vector3(270, 280, -2);
    arrowTags[1, 2] = new Vector3(350, 85, -2);
    arrowTags[2, 2] = new Vector3(100, 0, -2);
    arrowTags[3, 2] = new Vector3(-180, 85, -2);
    arrowTags[4, 2] = new Vector3(-270, 280, -2);
    arrowTags[5, 2] = new Vector3(1000, 0, -2);
  }

  /// <summary>
  /// Each check is a separate if, so a click can trigger at most the branches whose object it
  /// matches. The method always returns true.
  /// </summary>
  protected override bool V_OnNguiWndEvent(aNguiEvent e) {
    if (e.evnetType == NguiEventType.onClick) {
      // Bet-area names have the form btn_bethere_N. For example, "btn_bethere_3" splits into
      // {"btn", "bethere", "3"}, giving seatID 3.
      var objName = e.fromGameObj.name.Split('_');
      if (objName[0].Equals("btn") && objName[1].Equals("bethere")) {
        int seatID = int.Parse(objName[2]);
        // The bet is registered on every click. The light and the 1050 notification follow only on
        // the first click per seat.
        cs_blackjack_main.getInstance.hitBetArea(seatID);
        if (_once[seatID]) {
          showBetHereLight(seatID, false);
          ArrayList nty_args = new ArrayList();
          nty_args.Add(seatID);
          GameStateSubject.Instance.SubjectNotify(1050, nty_args);
          _once[seatID] = false;
        }
      }
      if (e.fromGameObj.Equals(btn_chips_purple)) {
        // Selecting a chip sets the amount later bets add, using the denomination in the matching
        // _chipCount slot, and moves the highlight to it.
        cs_blackjack_main.getInstance.setAddBetValue(_chipCount[0]);
        showChipsLight(0);
      }
      if (e.fromGameObj.Equals(btn_chips_black)) {
        cs_blackjack_main.getInstance.setAddBetValue(_chipCount[1]);
        showChipsLight(1);
      }
      if (e.fromGameObj.Equals(btn_chips_yellow)) {
        cs_blackjack_main.getInstance.setAddBetValue(_chipCount[2]);
        showChipsLight(2);
      }
      if (e.fromGameObj.Equals(btn_chips_pink)) {
        cs_blackjack_main.getInstance.setAddBetValue(_chipCount[3]);
        showChipsLight(3);
      }
      if (e.fromGameObj.Equals(btn_chips_orange)) {
        cs_blackjack_main.getInstance.setAddBetValue(_chipCount[4]);
        showChipsLight(4);
      }
      if (e.fromGameObj.Equals(btn_hit)) {
        cs_blackjack_main.getInstance.cmdCtrl(1); //hit
        // Hit and split keep the control box on screen but grey every button, because mode 0
        // clears all flags. Stand, double and surrender hide the box instead.
        setAvalibleBtns(0);
      }
      if (e.fromGameObj.Equals(btn_stand)) {
        cs_blackjack_main.getInstance.cmdCtrl(2); //stand
        showControlBox(false);
      }
      if (e.fromGameObj.Equals(btn_split)) {
        cs_blackjack_main.getInstance.cmdCtrl(3); //split
        setAvalibleBtns(0);
      }
      if (e.fromGameObj.Equals(btn_double)) {
        cs_blackjack_main.getInstance.cmdCtrl(4); //double
        showControlBox(false);
      }
      if (e.fromGameObj.Equals(btn_surrander)) {
        cs_blackjack_main.getInstance.cmdCtrl(5); //surrender
        showControlBox(false);
      }
      if (e.fromGameObj.Equals(btn_rebet)) {
        cs_blackjack_main.getInstance.onRebet();
      }
      for (var i = 0; i < 5; i++) {
        if (e.fromGameObj.Equals(info_x[i])) {
          // The close button on a seat's info panel asks to stand that seat up.
          cs_blackjack_main.getInstance.cmdTryStandUp(i);
        }
      }
    }
    return true;
  }

  /// <summary>
  /// The unboxing casts need args[0] to be a boxed uint, and args[1] a boxed uint for 1000 or a
  /// boxed double for 1001; any other boxed type throws InvalidCastException. One net id can map to
  /// several seats, and each one is updated.
  /// </summary>
  protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
    if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO) {
      switch (notify_kind) {
      case 1000:
        var netPlayerID_level = (uint)args[0];
        var playLevel = (uint)args[1];
        var seatIDs_level = cs_blackjack_main.getInstance.getSeatIdFromNetId(netPlayerID_level);
        for (var i = 0; i < seatIDs_level.Count; i++) {
          setPlayLevel(seatIDs_level[i], (int)playLevel);
        }
        break;
      case 1001:
        var netPlayerID_money = (uint)args[0];
        var playMoney = (double)args[1];
        var seatIDs_money = cs_blackjack_main.getInstance.getSeatIdFromNetId(netPlayerID_money);
        for (var i = 0; i < seatIDs_money.Count; i++) {
          setPlayMoeny(seatIDs_money[i], playMoney);
        }
        break;
      }
    }
  }
  /// <summary>
  /// Showing or hiding the panel toggles the whole panel object.
  /// </summary>
  protected override void V_postVisible(bool isVisible) {
    _panelGameObj.SetActive(isVisible);
  }

  protected override void V_Destroy() {
  }
  
  /// <summary>
  /// The face button is shown and its image cleared. When web_type is 0, the image object is
  /// renamed to the uid and filled through the web service. Otherwise it is filled with a local
  /// image, and a name equal to "Guest" after trimming trailing NUL characters uses fixed index 98.
  /// </summary>
  public void showFace(int seatID, int web_type, string uid, int profileImage, string name) {
    _btn_face[seatID].SetActive(true);
    _face[seatID].SetActive(false);
    //web
    if (web_type == 0) {
      _face[seatID].SetActive(true);
      _face[seatID].name = uid;
      cs_main.getInstance.getCsWS.showProfileImage(_face[seatID], 0);
    }
    else {
      if (name.Trim('\0').CompareTo("Guest") != 0) {  //not guest
        GMethod.showLocalProfileImage(_face[seatID], profileImage);
      }
      else {  //guest
        GMethod.showLocalProfileImage(_face[seatID], 98);
      }
    }
  }
  
  /// <summary>
  /// true : can open betHere; false : can't open
  /// </summary>
  public void showBetHere(int _index, bool _bShow) {
    bethere_bg[_index].enabled = _bShow;
  }
  
  public void showBetHereLight(int _index, bool bShow) {
    bethere_Light[_index].enabled = bShow;
  }

  public void enableBetHere(int _index, bool _bShow) {
    bethere_Collider[_index].enabled = _bShow;
  }

  /// <summary>
  /// Hiding zeroes both fills and kills their tweens. Showing only enables the sprites and starts
  /// no countdown; showClock does that.
  /// </summary>
  public void setClockState(int _index, bool bShow) {
    var showClock = bShow;
    if (!bShow) {
      info_Clock[_index].fillAmount = 0f;
      HOTween.Kill(info_Clock[_index]);
      info_ClockBlack[_index].fillAmount = 0f;
      HOTween.Kill(info_ClockBlack[_index]);
    }
    info_Clock[_index].enabled = showClock;
    info_ClockBlack[_index].enabled = showClock;
  }

  public void setBtnSitDown(int _index, bool bShow) {
    info[_index].SetActive(bShow);
  }

  /// <summary>
  /// Restores full opacity and the collider before setting visibility, undoing any fade-out left by
  /// setLeaveBtn.
  /// </summary>
  public void showXbox(int _index, bool bShow) {
    info_x[_index].GetComponent<BoxCollider>().enabled = true;
    info_x[_index].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
    info_x[_index].SetActive(bShow);
  }

  /// <summary>
  /// Showing fades the X to opaque over 0.5 s, and the collider is re-enabled only when that fade
  /// completes (finishBtnX). Hiding disables the collider at once and then fades to transparent, so
  /// the button can't be clicked mid-fade.
  /// </summary>
  public void setLeaveBtn(int _index, bool bShow) {
    var xSprite = info_x[_index].GetComponent<UISprite>();
    if (bShow) {
      var para1 = new TweenParms();
      para1.Prop("color", new Color(1f, 1f, 1f, 1f));
      para1.OnComplete(finishBtnX, _index, bShow);
      HOTween.To(xSprite, 0.5f, para1);
    }
    else {
      info_x[_index].GetComponent<BoxCollider>().enabled = bShow;
      var para1 = new TweenParms();
      para1.Prop("color", new Color(1f, 1f, 1f, 0f));
      HOTween.To(xSprite, 0.5f, para1);
    }
  }

  private void finishBtnX(TweenEvent data) {
    // parms holds the values passed to OnComplete in order: index first, then bShow.
    var _index = (int)((object[])data.parms)[0];
    var bShow = (bool)((object[])data.parms)[1];
    info_x[_index].GetComponent<BoxCollider>().enabled = bShow;
  }

  /// <summary>
  /// A negative index does nothing. Any _cd other than 12 or 5 only toggles visibility. For 12 or
  /// 5, fills are reset and old tweens killed first, so repeated calls restart cleanly. fillAmount
  /// then runs 0 to 1 linearly over _cd seconds. Your own seat starts green and shades to orange
  /// and then red, while other seats stay grey. Both then flash by tweening depth.
  /// </summary>
  public void showClock(int _index, int _cd, bool bShow, bool isSelf) {
    if (_index < 0) {
      return;
    }
    info_Clock[_index].enabled = bShow;
    info_ClockBlack[_index].enabled = bShow;
    if (isSelf) {
      if (_cd == 12) {
        info_Clock[_index].fillAmount = 0.0f;
        info_ClockBlack[_index].fillAmount = 0.0f;
        info_Clock[_index].color = new Color(0.0f, 1f, 0.16f);
        info_Clock[_index].depth = 13;
        HOTween.Kill(info_Clock[_index]);
        HOTween.Kill(info_ClockBlack[_index]);
        // Prop receives flash's value at the time of the call, so setting flash to 13 below leaves
        // para3 tweening depth toward 0.
        var value = 1f;

        var para0 = new TweenParms();

        para0.Prop("fillAmount", value);
        para0.Ease(EaseType.Linear);
        // When the fill completes, finishFun kills the remaining tweens and restores the idle
        // look.
        para0.OnComplete(finishFun, _index);

        var para1 = new TweenParms();
        para1.Prop("color", new Color(1.0f, 0.6f, 0.0f));
        para1.Ease(EaseType.Linear);

        var para2 = new TweenParms();
        para2.Prop("color", new Color(1f, 0f, 0f));
        para2.Ease(EaseType.Linear);
        // Red starts 6 s in, after the 6 s orange tween. The flash loops at 9 s take 4 × 0.25 = 1
        // s, so the second set starts at 10 s and its 10 × 0.2 = 2 s ends at 12 s, matching the
        // fill.
        para2.Delay(6);

        var para3 = new TweenParms();
        var flash = 0;
        para3.Prop("depth", flash);
        para3.Loops(4, LoopType.Restart);
        para3.Delay(9);
        flash = 13;
        var para4 = new TweenParms();
        para4.Prop("depth", flash);
        para4.Loops(10, LoopType.Restart);
        para4.Delay(10);

        HOTween.To(info_Clock[_index], (float)_cd, para0);
        HOTween.To(info_Clock[_index], 6, para1);
        HOTween.To(info_Clock[_index], 6, para2);
        HOTween.To(info_Clock[_index], 0.25f, para3);
        HOTween.To(info_Clock[_index], 0.2f, para4);
        // The same para0 also drives the black overlay, so both fills finish together.
        HOTween.To(info_ClockBlack[_index], (float)_cd, para0);
      }
      else if (_cd == 5) {
        info_Clock[_index].fillAmount = 0.0f;
        info_ClockBlack[_index].fillAmount = 0.0f;
        info_Clock[_index].color = new Color(0.0f, 1f, 0.16f);
        info_Clock[_index].depth = 13;
        HOTween.Kill(info_Clock[_index]);
        HOTween.Kill(info_ClockBlack[_index]);
        var value = 1f;
        var para0 = new TweenParms();
        para0.Prop("fillAmount", value);
        para0.Ease(EaseType.Linear);
        para0.OnComplete(finishFun, _index);

        var para1 = new TweenParms();
        para1.Prop("color", new Color(1.0f, 0.6f, 0.0f));
        para1.Ease(EaseType.Linear);

        var para2 = new TweenParms();
        para2.Prop("color", new Color(1f, 0f, 0f));
        para2.Ease(EaseType.Linear);
        para2.Delay(2.5f);

        var para3 = new TweenParms();
        var flash = 0;
        para3.Prop("depth", flash);
        para3.Loops(4, LoopType.Restart);
        para3.Delay(2.5f);
        flash = 13;
        var para4 = new TweenParms();
        para4.Prop("depth", flash);
        para4.Loops(10, LoopType.Restart);
        para4.Delay(3.5f);

        HOTween.To(info_Clock[_index], (float)_cd, para0);
        HOTween.To(info_Clock[_index], 2.5f, para1);
        HOTween.To(info_Clock[_index], 2.5f, para2);
        HOTween.To(info_Clock[_index], 0.25f, para3);
        HOTween.To(info_Clock[_index], 0.2f, para4);
        HOTween.To(info_ClockBlack[_index], (float)_cd, para0);
      }
    }
    else {

      // Other seats get the fill and flashes but no color tweens, so they stay grey throughout.
      if (_cd == 12) {
        info_Clock[_index].fillAmount = 0.0f;
        info_ClockBlack[_index].fillAmount = 0.0f;
        info_Clock[_index].color = new Color(0.67f, 0.67f, 0.67f);
        info_Clock[_index].depth = 13;
        HOTween.Kill(info_Clock[_index]);
        HOTween.Kill(info_ClockBlack[_index]);
        var value = 1f;
        var para0 = new TweenParms();
        para0.Prop("fillAmount", value);
        para0.Ease(EaseType.Linear);
        para0.OnComplete(finishFun, _index);

        var para3 = new TweenParms();
        var flash = 0;
        para3.Prop("depth", flash);
        para3.Loops(4, LoopType.Restart);
        para3.Delay(9);
        flash = 13;
        var para4 = new TweenParms();
        para4.Prop("depth", flash);
        para4.Loops(10, LoopType.Restart);
        para4.Delay(10);

        HOTween.To(info_Clock[_index], (float)_cd, para0);
        HOTween.To(info_Clock[_index], 0.25f, para3);
        HOTween.To(info_Clock[_index], 0.2f, para4);
        HOTween.To(info_ClockBlack[_index], (float)_cd, para0);
      }
      else if (_cd == 5) {
        info_Clock[_index].fillAmount = 0.0f;
        info_ClockBlack[_index].fillAmount = 0.0f;
        info_Clock[_index].color = new Color(0.67f, 0.67f, 0.67f);
        info_Clock[_index].depth = 13;
        HOTween.Kill(info_Clock[_index]);
        HOTween.Kill(info_ClockBlack[_index]);
        var value = 1f;
        var para0 = new TweenParms();
        para0.Prop("fillAmount", value);
        para0.Ease(EaseType.Linear);
        para0.OnComplete(finishFun, _index);

        var para3 = new TweenParms();
        var flash = 0;
        para3.Prop("depth", flash);
        para3.Loops(4, LoopType.Restart);
        para3.Delay(2.5f);
        flash = 13;
        var para4 = new TweenParms();
        para4.Prop("depth", flash);
        para4.Loops(10, LoopType.Restart);
        para4.Delay(3.5f);

        HOTween.To(info_Clock[_index], (float)_cd, para0);
        HOTween.To(info_Clock[_index], 0.25f, para3);
        HOTween.To(info_Clock[_index], 0.2f, para4);
        HOTween.To(info_ClockBlack[_index], (float)_cd, para0);
      }
    }
  }

  /// <summary>
  /// Kills every tween left on both sprites, including depth and color, and restores green, zero
  /// fill and depth 13. Other seats are reset to green too; the next showClock repaints them grey.
  /// </summary>
  private void finishFun(TweenEvent data) {
    var _index = (int)((object[])data.parms)[0];
    HOTween.Kill(info_Clock[_index]);
    HOTween.Kill(info_ClockBlack[_index]);
    info_Clock[_index].color = new Color(0.0f, 1f, 0.16f);
    info_Clock[_index].fillAmount = 0.0f;
    info_Clock[_index].depth = 13;
    info_ClockBlack[_index].fillAmount = 0.0f;
  }
  
  /// <summary>
  /// Same reset as setClockState(false), but the sprites stay enabled.
  /// </summary>
  public void resetClock(int _id) {
    info_Clock[_id].fillAmount = 0.0f;
    HOTween.Kill(info_Clock[_id]);
    info_ClockBlack[_id].fillAmount = 0.0f;
    HOTween.Kill(info_ClockBlack[_id]);
  }
  
  public void setPlayLevel(int _index, int _lv) {
    // Concatenating with an empty string gives the plain decimal form, e.g. 12 gives "12".
    string showLevel = string.Empty + _lv;
    info_PlayLevel[_index].text = showLevel;
  }
  
  public void setPlayMoeny(int _index, double _money) {
    info_PlayMoney[_index].PlayScrollValue(_money);
  }
  
  public void setPlayName(int _index, string _name) {
    info_PlayName[_index].text = _name;
  }
  
  /// <summary>
  /// Values of 1,000,000 or more become value/1e6 + "M", e.g. 2,500,000 gives "2.5M". Values of
  /// 1,000 or more become value/1e3 + "K", e.g. 1,500 gives "1.5K". Smaller values print as they
  /// are, e.g. 999. There is no rounding, so 1,234,567 gives "1.234567M", and the decimal separator
  /// follows the current culture. The label is then shown.
  /// </summary>
  public void setChipsUpText(int _index, double _bet) {
    var value = _bet / 1000000d;
    var num = (int)value;
    var showNumber = string.Empty;
    if (num == 0) {
      value = _bet / 1000d;
      num = (int)value;
      if (num == 0) {
        showNumber = _bet + string.Empty;
      }
      else {
        showNumber = value + "K";
      }
    }
    else {
      showNumber = value + "M";
    }
    bet_chipsTxtUp[_index].text = showNumber;
    bet_chipUp[_index].SetActive(true);
  }

  /// <summary>
  /// Same formatting as setChipsUpText. It writes to the chips_1 label under poker/poker_N.
  /// </summary>
  public void setChipsUp2Text(int _index, double _bet) {
    var value = _bet / 1000000d;
    var num = (int)value;
    var showNumber = string.Empty;
    if (num == 0) {
      value = _bet / 1000d;
      num = (int)value;
      if (num == 0) {
        showNumber = _bet + string.Empty;
      }
      else {
        showNumber = value + "K";
      }
    }
    else {
      showNumber = value + "M";
    }
    bet_chipsTxtUp2[_index].text = showNumber;
    bet_chipUp2[_index].SetActive(true);
  }
  
  /// <summary>
  /// Same formatting, written to the seat's bet_money_down label.
  /// </summary>
  public void setChipsDownText(int _index, double _bet) {
    var value = _bet / 1000000d;
    var num = (int)value;
    var showNumber = string.Empty;
    if (num == 0) {
      value = _bet / 1000d;
      num = (int)value;
      if (num == 0) {
        showNumber = _bet + string.Empty;
      }
      else {
        showNumber = value + "K";
      }
    }
    else {
      showNumber = value + "M";
    }
    bet_chipsTxtDown[_index].text = showNumber;
    bet_chipDown[_index].SetActive(true);
  }

  /// <summary>
  /// Same formatting, written to the chips_2 label under poker/poker_N. createInsureChip calls it.
  /// </summary>
  public void setChipsDown2Text(int _index, double _bet) {
    var value = _bet / 1000000d;
    var num = (int)value;
    var showNumber = string.Empty;
    if (num == 0) {
      value = _bet / 1000d;
      num = (int)value;
      if (num == 0) {
        showNumber = _bet + string.Empty;
      }
      else {
        showNumber = value + "K";
      }
    }
    else {
      showNumber = value + "M";
    }
    bet_chipsTxtDown2[_index].text = showNumber;
    bet_chipDown2[_index].SetActive(true);
  }
  
  /// <summary>
  /// Resetting writes "0" and hides the label. The matching Set*Text call shows it again.
  /// </summary>
  public void resetChipsUpText(int _index) {
    bet_chipsTxtUp[_index].text = "0";
    bet_chipUp[_index].SetActive(false);
  }
  
  public void resetChipsDownText(int _index) {
    bet_chipsTxtDown[_index].text = "0";
    bet_chipDown[_index].SetActive(false);
  }

  public void resetChipsDown2Text(int _index) {
    bet_chipsTxtDown2[_index].text = "0";
    bet_chipDown2[_index].SetActive(false);
  }
  
  /// <summary>
  /// The sign of _addBet picks the action. Zero does nothing. A negative value clears pile 0's
  /// label, counters and chip objects. A positive value rebuilds pile 0 from the full total _bet,
  /// not the increment.
  /// </summary>
  public void addBetWithAnimation(int _index, double _bet, double _addBet) {
    if (_addBet == 0) {
      return;
    }
    else if (_addBet < 0) {
      resetChipsUpText(_index);
      resetChipType(_index);
      removeChipObject(_index);
    }
    else {
      createNeedChip(_index, 0, _bet);
    }
  }
  /// <summary>
  /// A negative value clears the down label and the tag-6 pile whatever pileTagID is. A positive
  /// value rebuilds the pile named by pileTagID from the total _bet.
  /// </summary>
  public void addBetWithAnimation(int _index, double _bet, double _addBet, int pileTagID) {
    if (_addBet == 0) {
      return;
    }
    else if (_addBet < 0) {
      resetChipsDownText(_index);
      resetChipAnyPairType(_index);
      removeChipAnyPairObject(_index);
    }
    else {
      createNeedChip(_index, pileTagID, _bet);
    }
  }
  
  /// <summary>
  /// The clone's local position is zeroed, and rotation and scale are copied from the source.
  /// Callers that need a position set it afterwards; createGameBet doesn't, so its clones wait at
  /// the parent's origin for setGameBetPos.
  /// </summary>
  private GameObject bindGameObject(GameObject _go, Transform parent, string name) {
    var go = UnityEngine.Object.Instantiate(_go) as GameObject;
    go.transform.parent = parent;
    go.transform.localPosition = Vector3.zero;
    go.transform.localRotation = _go.transform.localRotation;
    go.transform.localScale = _go.transform.localScale;
    go.transform.name = name;
    return go;
  }
  /// <summary>
  /// Returns null for a seat outside 0 to 4 or a tag outside {0, 1, 2, 5, 6}. Tags 3 and 4 have no
  /// lists. Only pushBet checks for null; the other callers need a valid seat and tag.
  /// </summary>
  private List<GameObject> whichOneChipModelData(int _iSeat, int _pileTagID) {
    List<GameObject> useChipModelData = null;
    if (_pileTagID == 0) {
      switch (_iSeat) {
      case 0:
        useChipModelData = chipModelData0;
        break;
      case 1:
        useChipModelData = chipModelData1;
        break;
      case 2:
        useChipModelData = chipModelData2;
        break;
      case 3:
        useChipModelData = chipModelData3;
        break;
      case 4:
        useChipModelData = chipModelData4;
        break;
      }
    }
    if (_pileTagID == 1) {
      switch (_iSeat) {
      case 0:
        useChipModelData = chipModelData0_1;
        break;
      case 1:
        useChipModelData = chipModelData1_1;
        break;
      case 2:
        useChipModelData = chipModelData2_1;
        break;
      case 3:
        useChipModelData = chipModelData3_1;
        break;
      case 4:
        useChipModelData = chipModelData4_1;
        break;
      }
    }
    if (_pileTagID == 2) {
      switch (_iSeat) {
      case 0:
        useChipModelData = chipModelData0_2;
        break;
      case 1:
        useChipModelData = chipModelData1_2;
        break;
      case 2:
        useChipModelData = chipModelData2_2;
        break;
      case 3:
        useChipModelData = chipModelData3_2;
        break;
      case 4:
        useChipModelData = chipModelData4_2;
        break;
      }
    }
    if (_pileTagID == 5) {
      switch (_iSeat) {
      case 0:
        useChipModelData = chipModelData0_5;
        break;
      case 1:
        useChipModelData = chipModelData1_5;
        break;
      case 2:
        useChipModelData = chipModelData2_5;
        break;
      case 3:
        useChipModelData = chipModelData3_5;
        break;
      case 4:
        useChipModelData = chipModelData4_5;
        break;
      }
    }
    if (_pileTagID == 6) {
      switch (_iSeat) {
      case 0:
        useChipModelData = chipModelData0_6;
        break;
      case 1:
        useChipModelData = chipModelData1_6;
        break;
      case 2:
        useChipModelData = chipModelData2_6;
        break;
      case 3:
        useChipModelData = chipModelData3_6;
        break;
      case 4:
        useChipModelData = chipModelData4_6;
        break;
      }
    }
    return useChipModelData;
  }
  /// <summary>
  /// Matches by exact double equality and returns the first slot with that denomination, or -1 when
  /// none matches.
  /// </summary>
  private int findChipKind(double _chip) {
    var chipKind = -1;
    for (var i = 0; i < 5; i++) {
      if (_chipCount[i] == _chip) {
        chipKind = i;
        break;
      }
    }
    return chipKind;
  }
  /// <summary>
  /// Maps a denomination slot (0 to 4) to a chip sprite name. Any other id gives an empty string.
  /// </summary>
  private string setChipPic(int _id) {
    var chipPic = string.Empty;
    switch (_id) {
    case 0:
      chipPic = "chips_red";
      break;
    case 1:
      chipPic = "chips_black";
      break;
    case 2:
      chipPic = "chips_yellow";
      break;
    case 3:
      chipPic = "chips_pink";
      break;
    case 4:
      chipPic = "chips_orange";
      break;
    }
    return chipPic;
  }

  public void resetChipType(int _id) {
    for (var i = 0; i < 5; i++) {
      chipType[_id, i] = 0;
    }
  }

  public void resetChipAnyPairType(int _id) {
    for (var i = 0; i < 5; i++) {
      chipAnyPairType[_id, i] = 0;
    }
  }

  /// <summary>
  /// Object.Destroy takes effect at the end of the frame, but the list is cleared at once, so later
  /// calls in this frame already see an empty pile.
  /// </summary>
  public void removeChipObject(int _id) {
    chipList = whichOneChipModelData(_id, 0);
    if (chipList.Count == 0) {
      return;
    }
    for (var i = 0; i < chipList.Count; i++) {
      UnityEngine.Object.Destroy(chipList[i]);
    }
    chipList.Clear();
  }
  
  /// <summary>
  /// Same as removeChipObject, for the tag-6 pile.
  /// </summary>
  public void removeChipAnyPairObject(int _id) {
    chipAnyPairList = whichOneChipModelData(_id, 6);
    if (chipAnyPairList.Count == 0) {
      return;
    }
    for (var i = 0; i < chipAnyPairList.Count; i++) {
      UnityEngine.Object.Destroy(chipAnyPairList[i]);
    }
    chipAnyPairList.Clear();
  }
  
  /// <summary>
  /// The five chip buttons and rebet share one visibility switch.
  /// </summary>
  public void showBetBox(bool _bShow) {
    var canBet = _bShow;
    for (var i = 0; i < _vChips.Length; i++) {
      _vChips[i].SetActive(canBet);
    }
    btn_rebet.SetActive(_bShow);
  }
  
  public void showControlBox(bool _bShow) {
    var canControl = _bShow;
    btn_double.SetActive(canControl);
    btn_hit.SetActive(canControl);
    btn_split.SetActive(canControl);
    btn_stand.SetActive(canControl);
    btn_surrander.SetActive(canControl);
  }
  
  public void setChipBoxTexture(int _id) {
  }
  /// <summary>
  /// _type indexes GameBetDef.BASE_CHIP_TEXTURE, and the chosen sprite is shown on chip button _id.
  /// </summary>
  public void setChipBoxValue(int _id, int _type) {
    var valueName = GameBetDef.BASE_CHIP_TEXTURE[_type];
    var chipsValue = _vChips[_id].transform.Find("ChipValue").GetComponent<UISprite>();
    chipsValue.spriteName = valueName;
  }
  
  /// <summary>
  /// Clears all highlights first, so exactly one chip button stays lit.
  /// </summary>
  private void showChipsLight(int _id) {
    for (var i = 0; i < _vChipsLight.Length; i++) {
      _vChipsLight[i].SetActive(false);
    }
    _vChipsLight[_id].SetActive(true);
  }
  
  /// <summary>
  /// Disabled means a 0.6 grey tint plus a disabled collider, so the button both looks and acts
  /// inactive. The five enable methods below follow the same pattern.
  /// </summary>
  public void enableRebet(bool _bShow) {
    var enable = _bShow;
    if (enable) {
      _rebetSprite[0].color = new Color(1f, 1f, 1f, 1f);
      _rebetSprite[1].color = new Color(1f, 1f, 1f, 1f);
      _rebetSprite[2].color = new Color(1f, 1f, 1f, 1f);
    }
    else {
      _rebetSprite[0].color = new Color(0.6f, 0.6f, 0.6f, 1f);
      _rebetSprite[1].color = new Color(0.6f, 0.6f, 0.6f, 1f);
      _rebetSprite[2].color = new Color(0.6f, 0.6f, 0.6f, 1f);
    }
    _rebetCollider.enabled = enable;
  }

  public void enableDouble(bool _bShow) {
    var enable = _bShow;
    if (enable) {
      _doubleSprite[0].color = new Color(1f, 1f, 1f, 1f);
      _doubleSprite[1].color = new Color(1f, 1f, 1f, 1f);
    }
    else {
      _doubleSprite[0].color = new Color(0.6f, 0.6f, 0.6f, 1f);
      _doubleSprite[1].color = new Color(0.6f, 0.6f, 0.6f, 1f);
    }
    _doubleCollider.enabled = enable;
  }
  public void enableHit(bool _bShow) {
    var enable = _bShow;
    if (enable) {
      _hitSprite[0].color = new Color(1f, 1f, 1f, 1f);
      _hitSprite[1].color = new Color(1f, 1f, 1f, 1f);
    }
    else {
      _hitSprite[0].color = new Color(0.6f, 0.6f, 0.6f, 1f);
      _hitSprite[1].color = new Color(0.6f, 0.6f, 0.6f, 1f);
    }
    _hitCollider.enabled = enable;
  }
  public void enableSplit(bool _bShow) {
    var enable = _bShow;
    if (enable) {
      _splitSprite[0].color = new Color(1f, 1f, 1f, 1f);
      _splitSprite[1].color = new Color(1f, 1f, 1f, 1f);
    }
    else {
      _splitSprite[0].color = new Color(0.6f, 0.6f, 0.6f, 1f);
      _splitSprite[1].color = new Color(0.6f, 0.6f, 0.6f, 1f);
    }
    _splitCollider.enabled = enable;
  }
  public void enableStand(bool _bShow) {
    var enable = _bShow;
    if (enable) {
      _standSprite[0].color = new Color(1f, 1f, 1f, 1f);
      _standSprite[1].color = new Color(1f, 1f, 1f, 1f);
    }
    else {
      _standSprite[0].color = new Color(0.6f, 0.6f, 0.6f, 1f);
      _standSprite[1].color = new Color(0.6f, 0.6f, 0.6f, 1f);
    }
    _standCollider.enabled = enable;
  }
  public void enableSurrander(bool _bShow) {
    var enable = _bShow;
    if (enable) {
      _surranderSprite[0].color = new Color(1f, 1f, 1f, 1f);
      _surranderSprite[1].color = new Color(1f, 1f, 1f, 1f);
    }
    else {
      _surranderSprite[0].color = new Color(0.6f, 0.6f, 0.6f, 1f);
      _surranderSprite[1].color = new Color(0.6f, 0.6f, 0.6f, 1f);
    }
    _surranderCollider.enabled = enable;
  }
  
  /// <summary>
  /// Clones the card template under the poker root at (-100, 450), the same x and y as betTags row
  /// 5, with z = 3. Each card is named "Poker" plus the index. The caller keeps the returned
  /// object.
  /// </summary>
  public GameObject createPokerModel(int index) {
    var targetName = "Poker" + index;
    var newPoker = UnityEngine.Object.Instantiate(pokerModel) as GameObject;
    newPoker.transform.parent = pokerTag;
    newPoker.transform.localPosition = new Vector3(-100, 450, 3);
    newPoker.transform.localRotation = pokerModel.transform.localRotation;
    newPoker.transform.localScale = pokerModel.transform.localScale;
    newPoker.transform.name = targetName;
    return newPoker;
  }
  
  /// <summary>
  /// idx follows the layout of cardNum: 2 × seat + hand for the players, and 10 for the banker.
  /// </summary>
  public void setScoreBoardsText(int idx, string str) {
    cardNum[idx].text = str;
  }

  public void setScoreBoardsEnable(int idx, bool bShow) {
    cardNumEnable[idx].SetActive(bShow);
  }
  
  /// <summary>
  /// Tag 6 duplicates the seat's any-pair pile onto chipsDown. Tag 5 rebuilds the insurance stack
  /// from doubleBet. Any other tag duplicates that pile onto chipsUp. Each copy is shifted +10 x
  /// and -10 y, so a 3-chip pile becomes 6. newTag only affects the clones' names.
  /// </summary>
  public void onAddBet(int seatID, int pileTagID, double doubleBet) {
    var newChipList = new List<GameObject>();
    var newTag = string.Empty;
    if (pileTagID == 6) {
      newTag = "Anypair";
      chipAnyPairList = whichOneChipModelData(seatID, pileTagID);
      var chipsParent = chipsDown[seatID];
      // This loop walks the any-pair list just fetched. It copies that pile, offset by +10 x and
      // -10 y, onto the seat's chipsDown parent.
      for (var i = 0; i < chipAnyPairList.Count; i++) {
        var xPos = chipAnyPairList[i].transform.localPosition.x + 10;
        var yPos = chipAnyPairList[i].transform.localPosition.y - 10;
        var zPos = chipAnyPairList[i].transform.localPosition.z;
        var newPos = new Vector3(xPos, yPos, zPos);
        
        var sideHolder = bindGameObject(chipAnyPairList[i], chipsParent, "chips" + newTag);
        sideHolder.transform.localPosition = newPos;
        newChipList.Add(sideHolder);
      }
      // Clones are appended only after the copy loop, because that loop rereads Count on each pass
      // and would otherwise keep copying its own clones.
      for (var j = 0; j < newChipList.Count; j++) {
        chipAnyPairList.Add(newChipList[j]);
      }
    }
    else if (pileTagID == 5) {
      newTag = "Insure";
      createInsureChip(seatID, pileTagID, doubleBet);
    }
    else {
      newTag = "Double";
      // This branch works through chipList and uses chipsUp as the parent.
      chipList = whichOneChipModelData(seatID, pileTagID);
      var chipsParent = chipsUp[seatID];
      for (var i = 0; i < chipList.Count; i++) {
        var xPos = chipList[i].transform.localPosition.x + 10;
        var yPos = chipList[i].transform.localPosition.y - 10;
        var zPos = chipList[i].transform.localPosition.z;
        var newPos = new Vector3(xPos, yPos, zPos);
        
        var sideHolder = bindGameObject(chipList[i], chipsParent, "chips" + newTag);
        sideHolder.transform.localPosition = newPos;
        newChipList.Add(sideHolder);
      }
      for (var j = 0; j < newChipList.Count; j++) {
        chipList.Add(newChipList[j]);
      }
    }
  }
  
  /// <summary>
  /// Breaks addBets greedily from slot 4 down. With denominations {100, 500, 1000, 5000, 10000},
  /// 6700 gives one 5000, one 1000, one 500 and two 100s. Any remainder below the smallest
  /// denomination is dropped, so 150 gives one 100. If no denomination fits, one slot-0 chip is
  /// shown. The old pile is destroyed before the _chipCount check, so the error path leaves it
  /// empty.
  /// </summary>
  private void createInsureChip(int _index, int pileTagID, double addBets) {
    int[] useChipsNum = new int[5]; // 0 1 2 3 4
    var bet = addBets;
    var bcount = 0;
    if (bet == 0) {
      return;
    }
    chipList = whichOneChipModelData(_index, pileTagID);
    for (var i = 0; i < chipList.Count; i++) {
      UnityEngine.Object.Destroy(chipList[i]);
    }
    chipList.Clear();
    var chipsParent = chipsUp[_index];
    if (_chipCount[0] == 0) {
      Debug.LogError("no init bet list!!");
      return;
    }
    // bcount counts the denominations used. It stays 0 only when the amount is smaller than every
    // denomination.
    for (var i = 4; i >= 0; i--) {
      if (_chipCount[i] <= bet) {
        while (_chipCount[i] <= bet) {
          useChipsNum[i]++;
          bet -= _chipCount[i];
        }
        bcount++;
      }
    }
    if (bcount == 0) {
      useChipsNum[0] = 1;
    }
    var chipNum = 0;
    float newLocalPosY = 0;
    // The largest denominations go at the bottom, each chip 10 units above the last. With the 6700
    // example, the five chips sit at y offsets 0, 10, 20, 30 and 40.
    for (var i = 4; i >= 0; i--) {
      if (useChipsNum[i] != 0) {
        for (var j = 0; j < useChipsNum[i]; j++) {
          newLocalPosY = chipNum * 10f;
          var newChip = bindGameObject(chipModel, chipsParent, "chipsInsure");
          var y = newChip.transform.localPosition.y + newLocalPosY;
          // Insurance chips sit 60 units right of the seat's main stack, on the same chipsUp
          // parent.
          newChip.transform.localPosition = new Vector3(newChip.transform.localPosition.x + 60, y, newChip.transform.localPosition.z);
          var chipPic = setChipPic(i);
          var chipSprite = newChip.GetComponent<UISprite>();
          chipSprite.spriteName = chipPic;
          chipList.Add(newChip);
          chipNum++;
        }
      }
    }
    // The label shows the full amount, not the sum of chips drawn.
    setChipsDown2Text(_index, addBets);
  }

  /// <summary>
  /// pileTagID chooses the list. targetID chooses the scratch reference and parent: 0 uses chipList
  /// on chipsUp, and anything else uses chipAnyPairList on chipsDown. The breakdown and stacking
  /// match createInsureChip, without the x shift.
  /// </summary>
  public void createRebetChip(int _index, int pileTagID, double addBets, int targetID = 0) {
    int[] useChipsNum = new int[5]; // 0 1 2 3 4
    var bets = addBets;
    var bcount = 0;
    if (bets == 0) {
      return;
    }
    if (targetID == 0) {
      chipList = whichOneChipModelData(_index, pileTagID);
      for (var i = 0; i < chipList.Count; i++) {
        UnityEngine.Object.Destroy(chipList[i]);
      }
      chipList.Clear();
    }
    else {
      chipAnyPairList = whichOneChipModelData(_index, pileTagID);
      for (var i = 0; i < chipAnyPairList.Count; i++) {
        UnityEngine.Object.Destroy(chipAnyPairList[i]);
      }
      chipAnyPairList.Clear();
    }
    Transform chipsParent = null;
    if (targetID == 0) {
      chipsParent = chipsUp[_index];
    }
    else {
      chipsParent = chipsDown[_index];
    }
    if (_chipCount[0] == 0) {
      Debug.LogError("no init bet list!!");
      return;
    }
    for (var i = 4; i >= 0; i--) {
      if (_chipCount[i] <= bets) {
        while (_chipCount[i] <= bets) {
          useChipsNum[i]++;
          bets -= _chipCount[i];
        }
        bcount++;
      }
    }
    if (bcount == 0) {
      useChipsNum[0] = 1;
    }
    var chipNum = 0;
    float newLocalPosY = 0;
    for (var i = 4; i >= 0; i--) {
      if (useChipsNum[i] != 0) {
        for (var j = 0; j < useChipsNum[i]; j++) {
          newLocalPosY = chipNum * 10f;
          var newChip = bindGameObject(chipModel, chipsParent, "chipsRebet");
          var y = newChip.transform.localPosition.y + newLocalPosY;
          newChip.transform.localPosition = new Vector3(newChip.transform.localPosition.x, y, newChip.transform.localPosition.z);
          var chipPic = setChipPic(i);
          var chipSprite = newChip.GetComponent<UISprite>();
          chipSprite.spriteName = chipPic;
          if (targetID == 0) {
            chipList.Add(newChip);
          }
          else {
            chipAnyPairList.Add(newChip);
          }
          chipNum++;
        }
      }
    }
  }
  
  /// <summary>
  /// Rebuilds one pile from the total addBets with the same greedy breakdown as createInsureChip.
  /// Piles above tag 0 go through chipAnyPairList, with tag 2 parented to chipsUp and the others to
  /// chipsDown. Pile 0 goes through chipList on chipsUp.
  /// </summary>
  public void createNeedChip(int _index, int pileTagID, double addBets) {
    int[] useChipsNum = new int[5]; // 0 1 2 3 4
    var bets = addBets;
    var bcount = 0;
    if (bets == 0) {
      return;
    }
    if (pileTagID > 0) {
      chipAnyPairList = whichOneChipModelData(_index, pileTagID);
      for (var i = 0; i < chipAnyPairList.Count; i++) {
        UnityEngine.Object.Destroy(chipAnyPairList[i]);
      }
      chipAnyPairList.Clear();
      Transform chipsParent = null;
      if (pileTagID == 2) {
        chipsParent = chipsUp[_index];
      }
      else {
        chipsParent = chipsDown[_index];
      }
      if (_chipCount[0] == 0) {
        Debug.LogError("no init bet list!!");
        return;
      }
      for (var i = 4; i >= 0; i--) {
        if (_chipCount[i] <= bets) {
          while (_chipCount[i] <= bets) {
            useChipsNum[i]++;
            bets -= _chipCount[i];
          }
          bcount++;
        }
      }
      if (bcount == 0) {
        useChipsNum[0] = 1;
      }
      var chipNum = 0;
      float newLocalPosY = 0;
      for (var i = 4; i >= 0; i--) {
        if (useChipsNum[i] != 0) {
          for (var j = 0; j < useChipsNum[i]; j++) {
            newLocalPosY = chipNum * 10f;
            // Naming clones "chips" + tag, e.g. "chips6", keeps piles distinguishable in the
            // hierarchy.
            var newChip = bindGameObject(chipModel, chipsParent, "chips" + pileTagID);
            var y = newChip.transform.localPosition.y + newLocalPosY;
            newChip.transform.localPosition = new Vector3(newChip.transform.localPosition.x, y, newChip.transform.localPosition.z);
            var chipPic = setChipPic(i);
            var chipSprite = newChip.GetComponent<UISprite>();
            chipSprite.spriteName = chipPic;
            chipAnyPairList.Add(newChip);
            chipNum++;
          }
        }
      }
    }
    else {
      chipList = whichOneChipModelData(_index, pileTagID);
      for (var i = 0; i < chipList.Count; i++) {
        UnityEngine.Object.Destroy(chipList[i]);
      }
      chipList.Clear();
      var chipsParent = chipsUp[_index];
      if (_chipCount[0] == 0) {
        Debug.LogError("no init bet list!!");
        return;
      }
      for (var i = 4; i >= 0; i--) {
        if (_chipCount[i] <= bets) {
          while (_chipCount[i] <= bets) {
            useChipsNum[i]++;
            bets -= _chipCount[i];
          }
          bcount++;
        }
      }
      if (bcount == 0) {
        useChipsNum[0] = 1;
      }
      var chipNum = 0;
      float newLocalPosY = 0;
      for (var i = 4; i >= 0; i--) {
        if (useChipsNum[i] != 0) {
          for (var j = 0; j < useChipsNum[i]; j++) {
            newLocalPosY = chipNum * 10f;
            var newChip = bindGameObject(chipModel, chipsParent, "chips");
            var y = newChip.transform.localPosition.y + newLocalPosY;
            newChip.transform.localPosition = new Vector3(newChip.transform.localPosition.x, y, newChip.transform.localPosition.z);
            var chipPic = setChipPic(i);
            var chipSprite = newChip.GetComponent<UISprite>();
            chipSprite.spriteName = chipPic;
            chipList.Add(newChip);
            chipNum++;
          }
        }
      }
    }
  }

  /// <summary>
  /// Clones the pile, offset +15 x and +25 y, to show the payout beside the bet. Then it tweens
  /// originals and clones toward betTags[seat, 0] after a 1 s delay and schedules their
  /// destruction. The list is cleared at once, so the pile is empty for the next round.
  /// </summary>
  public void award(int seat, int pileTagID, double awardBet) {
    var newChipList = new List<GameObject>();
    chipList = whichOneChipModelData(seat, pileTagID);
    var chipsParent = chipsUp[seat];
    for (var i = 0; i < chipList.Count; i++) {
      var xPos = chipList[i].transform.localPosition.x + 15;
      var yPos = chipList[i].transform.localPosition.y + 25;
      var zPos = chipList[i].transform.localPosition.z;
      var newPos = new Vector3(xPos, yPos, zPos);
      
      var sideHolder = bindGameObject(chipList[i], chipsParent, "chipsAward");
      sideHolder.transform.localPosition = newPos;
      newChipList.Add(sideHolder);
    }
    
    var targetPos = betTags[seat, 0];
    var para0 = new TweenParms();
    para0.Prop("localPosition", targetPos);
    para0.Delay(1.0f);
    // Each tween built from para0 gets playSound as its start callback.
    para0.OnStart(playSound);
    for (var i = 0; i < chipList.Count; i++) {
      HOTween.To(chipList[i].transform, 1.0f, para0);
      UnityEngine.Object.Destroy(chipList[i], 1.1f);
      HOTween.To(newChipList[i].transform, 1.0f, para0);
      UnityEngine.Object.Destroy(newChipList[i], 1.1f);
    }
    chipList.Clear();
  }
  
  /// <summary>
  /// Chips fly to betTags[toID, 0], so toID may be any row 0 to 5, including row 5 at (-100, 450).
  /// </summary>
  public void loseBet(int seat, int pileTagID, int toID) {
    chipList = whichOneChipModelData(seat, pileTagID);
    var targetPos = betTags[toID, 0];
    var para0 = new TweenParms();
    para0.Prop("localPosition", targetPos);
    para0.Delay(1.0f);
    para0.OnStart(playSound);
    for (var i = 0; i < chipList.Count; i++) {
      HOTween.To(chipList[i].transform, 1.2f, para0);
      UnityEngine.Object.Destroy(chipList[i], 1.3f);
    }
    chipList.Clear();
  }

  /// <summary>
  /// Sends the pile back to the seat's own column-0 position. Tag 5 also sends pile 0, so an
  /// insurance result clears both the insurance and main stacks.
  /// </summary>
  public void pushBet(int seat, int pileTagID) {
    chipList = whichOneChipModelData(seat, pileTagID);
    if (chipList == null) {
      return;
    }
    var targetPos = betTags[seat, 0];
    var para0 = new TweenParms();
    para0.Prop("localPosition", targetPos);
    para0.Delay(1.0f);
    para0.OnStart(playSound);
    for (var i = 0; i < chipList.Count; i++) {
      HOTween.To(chipList[i].transform, 1f, para0);
      UnityEngine.Object.Destroy(chipList[i], 1.1f);
    }
    chipList.Clear();
    if (pileTagID == 5) {
      chipList = whichOneChipModelData(seat, 0);
      for (var i = 0; i < chipList.Count; i++) {
        HOTween.To(chipList[i].transform, 1f, para0);
        UnityEngine.Object.Destroy(chipList[i], 1.1f);
      }
      chipList.Clear();
    }
  }
  
  /// <summary>
  /// Plays the effect named "bonus_9".
  /// </summary>
  private void playSound(TweenEvent data) {
    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 9));
  }

  /// <summary>
  /// Clears pile 0's counters and chips at once, with no tween, whatever pileTagID is.
  /// </summary>
  public void loseAllBet(int seat, int pileTagID) {
    resetChipType(seat);
    removeChipObject(seat);
  }

  /// <summary>
  /// Moves the displayed amount from the seat's bet_money_up label to its chips_1 label under
  /// poker/poker_N. The text is copied as it stands, with no reformatting.
  /// </summary>
  public void changeBetShow(int seat) {
    var _text = bet_chipsTxtUp[seat].text;
    bet_chipUp[seat].SetActive(false);
    bet_chipsTxtUp2[seat].text = _text;
    bet_chipUp2[seat].SetActive(true);
  }

  /// <summary>
  /// Writes "0" to, and hides, the up label, the chips_1 label and the chips_2 label.
  /// </summary>
  public void resetBetShow(int seat) {
    bet_chipsTxtUp[seat].text = "0";
    bet_chipsTxtUp2[seat].text = "0";
    bet_chipUp[seat].SetActive(false);
    bet_chipUp2[seat].SetActive(false);
    resetChipsDown2Text(seat);
  }

  /// <summary>
  /// Copies pile 0 into the pile named by pileTagID, and pile 0 keeps its chips. The clones sit at
  /// the chipsUp origin until setGameBetPos moves them.
  /// </summary>
  public void createGameBet(int seatID, int pileTagID) {
    var newChipList = new List<GameObject>();
    chipList = whichOneChipModelData(seatID, 0);
    var chipsParent = chipsUp[seatID];
    for (var i = 0; i < chipList.Count; i++) {
      var sideHolder = bindGameObject(chipList[i], chipsParent, "chipsSplit_" + pileTagID);
      newChipList.Add(sideHolder);
    }
    chipList = whichOneChipModelData(seatID, pileTagID);
    for (var i = 0; i < newChipList.Count; i++) {
      chipList.Add(newChipList[i]);
    }
  }
  
  /// <summary>
  /// pileTagID indexes betTags' second dimension, so it must be 0 to 2. Chips stack 10 units apart;
  /// seat 1, tag 1 with three chips puts them at y = -120, -110 and -100.
  /// </summary>
  public void setGameBetPos(int seatID, int pileTagID) {
    var heightStack = 0;
    var pos = betTags[seatID, pileTagID];
    chipList = whichOneChipModelData(seatID, pileTagID);
    for (var i = 0; i < chipList.Count; i++) {
      var yPos = heightStack * 10f;
      chipList[i].transform.localPosition = new Vector3(pos.x, pos.y + yPos, pos.z);
      heightStack++;
    }
  }

  public void setArrowTarget(int seatID, int pileTagID) {
    var pos = arrowTags[seatID, pileTagID];
    // Seat 0 turns the arrow 180 degrees about Y. Every other row uses no rotation.
    if (seatID == 0) {
      arrowModel.transform.localRotation = Quaternion.Euler(0, 180, 0);
    }
    else {
      arrowModel.transform.localRotation = Quaternion.identity;
    }
    arrowModel.transform.localPosition = pos;
  }

  public void resetArrow() {
    // Moves the arrow to (900, 300, 0) rather than hiding it.
    arrowModel.transform.localPosition = new Vector3(900, 300, 0);
  }

  /// <summary>
  /// Bit 2 is stand, 4 hit, 8 split, 16 double and 32 surrender; bit 1 is not read. For example, 22
  /// = 16 + 4 + 2 enables double, hit and stand, and greys split and surrender. Mode 0 greys all
  /// five.
  /// </summary>
  public void setAvalibleBtns(uint nMode) {
    var canDouble = (nMode & 16u) != 0 ? true : false;
    var canStand = (nMode & 2u) != 0 ? true : false;
    var canSplit = (nMode & 8u) != 0 ? true : false;
    var canHit = (nMode & 4u) != 0 ? true : false;
    var canSurrander = (nMode & 32u) != 0 ? true : false;
    enableDouble(canDouble);
    // Each flag drives its own button.
    enableHit(canHit);
    enableSplit(canSplit);
    enableStand(canStand);
    enableSurrander(canSurrander);
  }

  /// <summary>
  /// Exact double comparison over every _chipCount slot. It returns true only when the amount
  /// equals a denomination.
  /// </summary>
  public bool IsCheckAllChipType(double chips) {
    var include = false;
    for (var i = 0; i < _chipCount.Length; i++) {
      if (_chipCount[i] == chips) {
        include = true;
        break;
      }
    }
    return include;
  }
}

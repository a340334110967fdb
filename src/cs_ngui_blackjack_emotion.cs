/*
 * Runs the in-game overlay of a blackjack table: emotion animations per seat, brief status tags
 * per seat and pile, total-bet and insurance dialogs, and floating win or loss amounts. V_Create
 * binds the objects by path and starts them hidden or transparent. Public methods called by the
 * game then show them. Clicks are decoded mostly from the clicked object's name and forwarded to
 * cs_blackjack_main or the network sender. Notifications from the emotion subject toggle the
 * emotion picker. Temporary visuals are faded or scaled with HOTween and then hidden or destroyed
 * in completion callbacks.
 */
using System;

using System.Collections;
using UnityEngine;
using GameStateMachine;
using Holoville.HOTween;

public class cs_ngui_blackjack_emotion : cs_ngui_base {
  private GameObject _dlgInsurrance;
  private GameObject _dlgTotalbet;
  private GameObject _btn_clear_insurrance;
  private GameObject _btn_deal_insurrance;
  private GameObject _btn_clear_bet;
  private GameObject _btn_deal_bet;
  private GameObject _btn_clearAll_insurrance;
  private GameObject _btn_dealAll_insurrance;
  private UILabel _dlgTotalBetTxt;
  private GameObject _list_emotion;

  /// <summary>
  /// Emotion animations indexed by seat (rows 0–4) and emotion type (columns 0–7).
  /// </summary>
  private GameObject[,] _aniEmotion = new GameObject[5, 8];

  /// <summary>
  /// Status tags for the first pile, with rows for seats 0–5 and columns 0–6 for objects tag_514 to
  /// tag_520. _tag2 is the same for pile 1 but covers seats 0–4 only.
  /// </summary>
  private GameObject[,] _tag = new GameObject[6, 7];
  private GameObject[,] _tag2 = new GameObject[5, 7];
  private UISprite[,] _tagSpriteTex = new UISprite[6, 7];
  private UISprite[,] _tagSpriteGg = new UISprite[6, 7];
  private UISprite[,] _tagSpriteTex2 = new UISprite[5, 7];
  private UISprite[,] _tagSpriteGg2 = new UISprite[5, 7];

  private GameObject[] _singleInsurrance = new GameObject[5];

  /// <summary>
  /// Fetched from the cs_main singleton when this panel object is constructed; setState uses it.
  /// </summary>
  private cs_audio_manager _audio =cs_main.getInstance.getCsAudioM;
  /// <summary>
  /// Local positions where setAddMoneyAnime places the floating amount for seats 0–4.
  /// </summary>
  private Vector3[] moneyTags = new Vector3[5];

	public cs_ngui_blackjack_emotion():base(false,false,null)
  {
		_prefabName = "inGameBlackJack/panel_emotion";
		_pixelPerfect = false;
		
		// Subscribes to the emotion subject, whose notifications reach V_OnNguiBridge.
		attachObesrvCb(EmotionObs.Instance);
	}
	
	protected override void V_Create()
  {
    for (int seatID = 0; seatID < 5; ++seatID)
    {
      for (int index = 0; index < 8; ++index)
      {
        _aniEmotion[seatID, index] = bindGameObject("ani_emotion/motion" + seatID + "/motion" + (index + 1) + "_1");
        _aniEmotion[seatID, index].SetActive(false);
      }
    }

    for (int i = 0; i < 6; ++i)
    {
      for (int j = 0; j < 7; ++j)
      {
        _tag[i, j] = bindGameObject("tag/tag_" + i + "/tag_" + (514 + j));
        _tagSpriteTex[i, j] = _tag[i, j].transform.Find("Sprite").GetComponent<UISprite>();
        _tagSpriteGg[i, j] = _tag[i, j].transform.Find("background").GetComponent<UISprite>();
        // Tags start transparent rather than inactive; setState shows one by raising alpha to 1
        // and fading it out again.
        _tagSpriteTex[i, j].color = new Color(1f, 1f, 1f, 0f);
        _tagSpriteGg[i, j].color = new Color(1f, 1f, 1f, 0f);
      }
    }

    for (int i = 0; i < 5; ++i)
    {
      for (int j = 0; j < 7; ++j)
      {
        _tag2[i, j] = bindGameObject("tag/tag_" + i + "_1/tag_" + (514 + j));
        _tagSpriteTex2[i, j] = _tag2[i, j].transform.Find("Sprite").GetComponent<UISprite>();
        _tagSpriteGg2[i, j] = _tag2[i, j].transform.Find("background").GetComponent<UISprite>();
        _tagSpriteTex2[i, j].color = new Color(1f, 1f, 1f, 0f);
        _tagSpriteGg2[i, j].color = new Color(1f, 1f, 1f, 0f);
      }
    }

    _list_emotion = bindGameObject("tween");
    _list_emotion.SetActive(false);

    _dlgInsurrance = bindGameObject("dlg_insurrance");
    _btn_clear_insurrance = _dlgInsurrance.transform.Find("btngroup/btn_clear_insurrance").gameObject;
    _btn_deal_insurrance = _dlgInsurrance.transform.Find("btngroup/btn_deal_insurrance").gameObject;
    _btn_clearAll_insurrance = _dlgInsurrance.transform.Find("btngroup/btn_clearAll_insurrance").gameObject;
    _btn_dealAll_insurrance = _dlgInsurrance.transform.Find("btngroup/btn_dealAll_insurrance").gameObject;

    for (int i = 0; i < 5; ++i)
    {
      _singleInsurrance[i] = bindGameObject("insurrance_s/insurrance_" + i);
      _singleInsurrance[i].SetActive(false);
    }

    _dlgInsurrance.SetActive(false);

    _dlgTotalbet = bindGameObject("dlg_totalbet");
    _btn_clear_bet = _dlgTotalbet.transform.Find("btngroup/btn_clear_bet").gameObject;
    _btn_deal_bet = _dlgTotalbet.transform.Find("btngroup/btn_deal_bet").gameObject;
    _dlgTotalBetTxt = _dlgTotalbet.transform.Find("Label").GetComponent<UILabel>();
    _dlgTotalbet.SetActive(false);

    moneyTags[0] = new Vector3(475, 170, -7);
    moneyTags[1] = new Vector3(275, -90, -7);
    moneyTags[2] = new Vector3(-30, -130, -7);
    moneyTags[3] = new Vector3(-275, -90, -7);
    moneyTags[4] = new Vector3(-475, 170, -7);
	}
	
	protected override Boolean V_OnNguiWndEvent(aNguiEvent e)
  {
		if(e.evnetType == NguiEventType.onClick)
    {
      // Routing relies on object names split on underscores. parts[1] is read for every click, so
      // each clickable object here needs at least one underscore in its name. A name of the form
      // x_emotion_3 sends emotion type 3.
      string[] parts = e.fromGameObj.name.Split(new Char[] { '_' });

      if (parts[1].Equals("emotion"))
      {
        int type = Int32.Parse(parts[2]);
        cs_blackjack_main.getInstance.sendMyEmotion(type);
        hideLangList();
      }

      // Per-seat answers are named insurrance_no_N or insurrance_yes_N. Seat N goes to sendActive
      // with 0 for no or 1 for yes, and then that seat's prompt and panel are hidden.
      if (parts[0].Equals("insurrance"))
      {
        if (parts[1].Equals("no"))
        {
          int seat = Int32.Parse(parts[2]);
          cs_net_sender_blackjack.getInstance.sendActive(9, seat, 0);
          showSingleInsurrance(seat, false);
          cs_blackjack_main.getInstance.hidePanel(seat);
        }
        else if (parts[1].Equals("yes"))
        {
          int seat = Int32.Parse(parts[2]);
          cs_net_sender_blackjack.getInstance.sendActive(9, seat, 1);
          showSingleInsurrance(seat, false);
          cs_blackjack_main.getInstance.hidePanel(seat);
        }

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
      }

      if (e.fromGameObj.Equals(_btn_clear_bet))
      {
        cs_blackjack_main.getInstance.clearAllBet();
      }

      if (e.fromGameObj.Equals(_btn_deal_bet))
      {
        cs_blackjack_main.getInstance.cmdBetDeal();
      }

      if (e.fromGameObj.Equals(_btn_clear_insurrance) || e.fromGameObj.Equals(_btn_clearAll_insurrance))
      {
        // Seat -1 in place of a seat index answers for all seats at once. Afterwards the dialog
        // and every single-seat prompt are closed.
        cs_net_sender_blackjack.getInstance.sendActive(9, -1, 0);
        showDlgInsurranceBox(false);
        closeSingleAllInsurrance();
      }

      if (e.fromGameObj.Equals(_btn_deal_insurrance) || e.fromGameObj.Equals(_btn_dealAll_insurrance))
      {
        cs_net_sender_blackjack.getInstance.sendActive(9, -1, 1);
        showDlgInsurranceBox(false);
        closeSingleAllInsurrance();
      }
    }
		return true;
	}
	
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
  {
    if (suject.getSubjectKind() == SubjectKind.EMOTION)
    {
			switch(notify_kind)
      {
      // 999 toggles the picker depending on whether the list is currently active; 1000 only logs.
      case 999:
        if (_list_emotion.activeSelf)
        {
          hideLangList();
        }
        else
        {
          showLangList();
        }
				break;
			case 1000:
				Debug.Log("select emo!!");
				break;
			default:break;
			}			
		}
	}
	
	protected override void V_postVisible(bool isVisible){
		_panelGameObj.SetActive(isVisible);
	}
	
	protected override void V_Destroy(){}

	//----------------------------------------
	public void hideLangList()
  {
		// The list is deactivated only when the shrink completes, so it stays visible during the
		// 0.3 second tween.
		HOTween.To(_list_emotion.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)).OnComplete(onComplete));
	}

	private void onComplete()
  {
		_list_emotion.SetActive(false);
	}
	
	public void showLangList()
  {
		// Activated before tweening so the grow animation can be seen.
		_list_emotion.SetActive(true);
		HOTween.To(_list_emotion.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
	}

  public void showMyEmotion(int _i_Seat, int _ItemID)
  {
    // Seat 5 is skipped because _aniEmotion has rows for seats 0–4 only.
    if (_i_Seat == 5)
      return;

    // One-based IDs 1–8 are decremented to columns 0–7; for example, ID 3 shows motion3_1 at
    // column 2.
    if (_ItemID <= 8)
    {
      int[] p3 = new int[2];
      --_ItemID;
      this._aniEmotion[_i_Seat, _ItemID].SetActive(true);

      p3[0] = _i_Seat;
      p3[1] = _ItemID;

      // After a 2 second hold the sprite fades to transparent over 0.5 seconds. The seat and
      // column travel to finishEmotion as completion parameters.
      var tp = new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Delay(2f).OnComplete(finishEmotion, p3[0], p3[1]);
      HOTween.To(_aniEmotion[_i_Seat, _ItemID].GetComponent<UISprite>(), 0.5f, tp);
    }
  }

  public void finishEmotion(TweenEvent data)
  {
    int index = (int)((object[])data.parms)[0];
    int index2 = (int)((object[])data.parms)[1];

    // Opacity is restored before hiding so the next showing does not start transparent.
    _aniEmotion[index, index2].GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
    _aniEmotion[index, index2].SetActive(false);
  }
	
	public void setTotalBet(double num)
  {
		string sNum = ""+num;
		_dlgTotalBetTxt.text = sNum;
	}

	public void addTotalBet(double num)
  {
		string nowNum = _dlgTotalBetTxt.text;
		// Reads the running total back from the label text that setTotalBet and earlier calls
		// write as a plain number. A negative result is clamped, so 100 plus -150 shows 0.
		double nowTotalbet = double.Parse(nowNum);
		nowTotalbet += num;
		if(nowTotalbet < 0)
    {
			nowTotalbet = 0;
		}
		_dlgTotalBetTxt.text = ""+nowTotalbet;
	}
	
	public void showDlgBox(Boolean _bShow)
  {
    Boolean p2 = _bShow;
    _dlgTotalbet.SetActive(p2);
  }
	
	public void setDlgAllInsurrance(String strName)
  {
    // "All" shows the clear-all and deal-all buttons, and "Single" shows the per-seat pair. Any
    // other string changes nothing.
    if (strName.Equals("All"))
    {
      _btn_clear_insurrance.SetActive(false);
      _btn_deal_insurrance.SetActive(false);
      _btn_clearAll_insurrance.SetActive(true);
      _btn_dealAll_insurrance.SetActive(true);
    }
    else if (strName.Equals("Single"))
    {
      _btn_clear_insurrance.SetActive(true);
      _btn_deal_insurrance.SetActive(true);
      _btn_clearAll_insurrance.SetActive(false);
      _btn_dealAll_insurrance.SetActive(false);
    }
  }

  public void showDlgInsurranceBox(Boolean _bShow)
  {
    Boolean p2 = _bShow;
    _dlgInsurrance.SetActive(p2);
  }

  public void showSingleInsurrance(int seatID, Boolean bShow)
  {
    _singleInsurrance[seatID].SetActive(bShow);
  }

  public void closeSingleAllInsurrance()
  {
    for (int i = 0; i < 5; ++i)
    {
      _singleInsurrance[i].SetActive(false);
    }
  }
	
	public void playAutoEmotion(int _seatID, int _emoType)
  {
    this.showMyEmotion(_seatID, _emoType);
	}
	
	public void showInfo(int seat, int pile, int hint)
  {
    bool bSound = true;

    // HINT_NONE shows nothing. Seat 5 mutes only the bust sound; the turn voice in setState plays
    // regardless of bSound.
    if (hint == (int)NoticeHint.HINT_NONE)
      return;

    if (seat == 5)
      bSound = false;

    setState(seat, pile, hint, bSound);
	}

  public void setAddMoneyAnime(int seatID, double num, double ratio = 1)
  {
    String m = "_prefab/tweens/score/" + "add_gold";

    // load prefab
    GameObject pf = null;
    pf = GMethod.loadPrefab(m);
    // Each call makes a new copy of the add_gold prefab under the panel; onCompleteDelay destroys
    // it once its tween ends.
    GameObject go = GameObject.Instantiate(pf) as GameObject;
    go.transform.parent = _panelGameObj.transform;
    go.transform.localPosition = moneyTags[seatID];
    go.transform.localScale = Vector3.one;

    UILabel tagLb = go.transform.Find("tween/Label").GetComponent<UILabel>();

    // Positive amounts keep the prefab's label colour and a "+ " prefix, and zero shows white as
    // "+ 0". Negative amounts are red and already carry their minus sign, so -50 shows as -50.
    if (num > 0)
    {
      tagLb.text = "+ " + num;
    }
    else if (num == 0)
    {
      tagLb.color = Color.white;
      tagLb.text = "+ " + num;
    }
    else
    {
      tagLb.color = Color.red;
      tagLb.text = "" + num;
    }

    FenmeRel_HOTweenAnimation script = go.GetComponent<FenmeRel_HOTweenAnimation>();
    script.showTween(onCompleteDelay, null);
  }

  public void onCompleteDelay(HOTweenAnimEvent e)
  {
    // The copy is removed 0.8 seconds after the animation reports completion.
    GameObject.Destroy(e.sourse as GameObject, 0.8f);
  }

  private void setState(int seatID, int pileTagID, int newState, bool bSound)
  {
    if (newState == (int)NoticeHint.HINT_TURN)
    {
      _audio.playEffectSound("voice_blackjack", false);
    }
    else if (newState == (int)NoticeHint.HINT_BUST)  // 패 터짐
    {
      if (bSound)
        _audio.playEffectSound(string.Format("bonus_{0}", 18), false);
    }

    // Reduces to newState - 1, mapping hint values onto tag columns. Hint 3 selects column 2, the
    // object tag_516, so valid hints are 1–7.
    int tempV = 513 + newState - 514;

    // Pile 1 uses the second tag set, which has no row for seat 5; any other pile value uses the
    // first set.
    if (pileTagID == 1)
    {
      _tagSpriteTex2[seatID, tempV].color = new Color(1f, 1f, 1f, 1f);
      _tagSpriteGg2[seatID, tempV].color = new Color(1f, 1f, 1f, 1f);

      // Shown opaque, held for 1 second, then faded over 0.2 seconds. The same parameters drive
      // both the icon and its background.
      var tp = new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Delay(1f);
      HOTween.To(_tagSpriteTex2[seatID, tempV], 0.2f, tp);
      HOTween.To(_tagSpriteGg2[seatID, tempV], 0.2f, tp);
    }
    else
    {
      _tagSpriteTex[seatID, tempV].color = new Color(1f, 1f, 1f, 1f);
      _tagSpriteGg[seatID, tempV].color = new Color(1f, 1f, 1f, 1f);

      var tp = new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Delay(1f);
      HOTween.To(_tagSpriteTex[seatID, tempV], 0.2f, tp);
      HOTween.To(_tagSpriteGg[seatID, tempV], 0.2f, tp);
    }
  }
}

/*
 * Shows the bingo standby panel while a round is pending: the round message, the player count, the
 * price of the selected cards and the auto-play state or countdown. A small random bingo ball hops
 * across the panel in a looping HOTween animation. The panel listens to the game-state subject:
 * general updates refresh the labels, and the compressor-state notification moves the game to the
 * match page. Each time the panel becomes visible, the animation is reset and restarted. The close
 * button cancels the purchase and returns to the selection page.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class cs_ngui_bingo_standby : cs_ngui_base
{
    
    /// <summary>
    /// Number of the next hop (0 to 3), used to index the four path and timing arrays. It is 4
    /// after the last hop's tweens are queued, and it goes back to 0 on reset.
    /// </summary>
    int index = 0;
    GameObject _btnCloseStandBy;
    GameObject _goAutoTimer;
    GameObject _goAuto;
    UILabel _label_StandBy_Message;
    UILabel _label_StandBy_title;
    UILabel _label_cardsPrice;
    UILabel _labelAutos;
    UILabel _labelAutoTimer;
    GameObject _goBingoNumber;
    GameObject[] _goStandByCards = new GameObject[4];
    /// <summary>
    /// Hop paths are chained: each end point equals the next hop's start point, so the ball moves
    /// continuously from x -550 to x -25.
    /// </summary>
    Vector3[] _startPoint = new Vector3[] { new Vector3(-550, -200, 0),  new Vector3(-350, -200, 0), new Vector3(-200, -200, 0), new Vector3(-100, -200, 0) };
    Vector3[] _midPoint = new Vector3[] { new Vector3(-450, -100, 0), new Vector3(-275, -125, 0), new Vector3(-150, -150, 0), new Vector3(-75, -175, 0) };
    Vector3[] _endPoint = new Vector3[] { new Vector3(-350, -200, 0), new Vector3(-200, -200, 0), new Vector3(-100, -200, 0), new Vector3(-25, -200, 0) };
    /// <summary>
    /// Each delay is 0.1 s shorter than its hop time, and the squash tween lasts 0.1 s. So the ball
    /// finishes squashing as it lands, for example 0.18 + 0.1 = 0.28 for hop 0.
    /// </summary>
    float[] _spendTime = new float[] { 0.28f, 0.36f, 0.24f, 0.2f };
    float[] _delayTime = new float[] { 0.18f, 0.26f, 0.14f, 0.1f };

    /// <summary>
    /// The observer is attached here, before V_Create binds any widgets, so notifications can
    /// arrive while the labels are still null.
    /// </summary>
    public cs_ngui_bingo_standby() : base(false, false, null){
		_prefabName = "inGameBingo/panel_bingo_standby";
		_pixelPerfect = false;
        
		attachObesrvCb(GameStateObs.Instance);
	}
	
	protected override void V_Create(){
        _btnCloseStandBy = bindGameObject("button_stand_by_close");
        _goAutoTimer = bindGameObject("auto_timer");
        _goAuto = bindGameObject("auto_state");
        _label_StandBy_Message = bindGameObject("content/Message/label_message").gameObject.GetComponent<UILabel>();
        _label_StandBy_title = bindGameObject("content/label_title").gameObject.GetComponent<UILabel>();
        _label_cardsPrice = bindGameObject("content/cards_info/label_cardsPrice").gameObject.GetComponent<UILabel>();
        _labelAutoTimer = bindGameObject("auto_timer/label_auto").gameObject.GetComponent<UILabel>();
        _labelAutos = _goAuto.transform.Find("label_auto").GetComponent<UILabel>();

        _goBingoNumber = bindGameObject("content/item_bingo_number");

        for (int i = 0; i < 4; i++)
        {
            _goStandByCards[i] = bindGameObject(string.Format("content/cards_info/card_group/card_{0}", (i + 1)));
        }

        // Sets the panel's draw order to the bingo menu layer.
        setOrder(DefNguiOrder.BINGO_MENU);
    }


	/// <summary>
	/// Every click is reported as handled, but only the close button acts. A press returns the
	/// pressed flag carried in e.value.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e){
		if(e.evnetType == NguiEventType.onClick)
        {
            
			if(e.fromGameObj.Equals(_btnCloseStandBy)){
                Debug.Log("取消買票");
                // The cancel request carries the current bet selection. The page switch and the
                // animation stop then follow locally.
                cs_net_sender_bingo.getInstance.SendBingoBuyCancel(cs_main.getInstance.getCsBingo.BetSelection);
                cs_bingo_main.getInstance.GotoSelectionPage();

                //從準備頁返回選擇頁，重置小數字
                BingoNumberResetandQuit();
            }

			return true;
		}
		else if(e.evnetType == NguiEventType.onPress){
			return (bool)e.value;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only game-state subjects are handled; other subjects and notification kinds are ignored.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject , int notify_kind , ArrayList args){
		if(suject.getSubjectKind() == SubjectKind.GAME_STATE){
			switch(notify_kind){
				case ObserverType.GameState:
					this.Update();
					break;

                case ObserverType.cs_compressor_state:
                    cs_bingo_main.getInstance.GotoMatchPage();
                    break;

				default:
					break;
			}
		}
	}
	
	protected override void V_postVisible(bool isVisible){
		// The animation is stopped and reset first, so a fresh loop starts from hop 0 at the start
		// point and no earlier tweens are still running.
		if(isVisible){
            //從準備到選號再到準備，小數字跳跳
            BingoNumberResetandQuit();
            Update();
            ShowStandByCards(cs_main.getInstance.getCsBingo.CardAmount);
            BingoNumberMove();
        }
        _panelGameObj.SetActive(isVisible);
    }

	protected override void V_Destroy (){}

    public void Update()
    {
        // Returns early while the labels are still unbound, for example when a notification
        // arrives before V_Create has run.
        if (_label_StandBy_Message == null ||
            _label_StandBy_title == null )
        {
            return;
        }
        _label_StandBy_Message.text = cs_main.getInstance.getCsBingo.ShowGameStateInfoString(cs_main.getInstance.getCsBingo.GameState, cs_main.getInstance.getCsBingo.GameStateParam1);
        _label_StandBy_title.text = cs_main.getInstance.getCsBingo.ShowGameCardsStandBy(cs_main.getInstance.getCsBingo.TotalPlayers);

        ShowAutoTimer();
    }

    /// <summary>
    /// Expects cards from 0 to 4. All four groups are hidden first, then only card_{cards} is
    /// shown, so at most one group is visible.
    /// </summary>
    void ShowStandByCards(int cards)
    {
        for (int i = 0;i < 4; i++)
        {
            _goStandByCards[i].SetActive(false);
        }

        //cards = 0時不顯示
        if (cards == 0)
        {
            return;
        }

        //cards = 1~4時顯示出來
        _goStandByCards[cards -1].SetActive(true);

        cs_bingo_group_info_data_xml bingoGroupInfo = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);
        // Total price is the group's bet times the card count; for example, a bet of 100 with 3
        // cards shows 300.
        double times = bingoGroupInfo.bet * cards;
        _label_cardsPrice.text = " " + GMethod.conversionCash(times, 0);

    }

    /// <summary>
    /// A positive AutoTimes shows the auto-play badge, and zero shows the countdown built from
    /// AutoCD. A negative value changes neither object.
    /// </summary>
    void ShowAutoTimer()
    {
        int item = cs_main.getInstance.getCsBingo.AutoTimes;

        if (item > 0)
        {
            _goAutoTimer.SetActive(false);
            _goAuto.SetActive(true);

            _labelAutos.text = "Auto " + item.ToString();

            InitGameObjectAuto();
        }
        else if (cs_main.getInstance.getCsBingo.AutoTimes == 0)
        {
            _goAutoTimer.SetActive(true);
            _goAuto.SetActive(false);

            _labelAutoTimer.text = GMethod.getTimeFromSec(cs_main.getInstance.getCsBingo.AutoCD);
        }
    }

    /// <summary>
    /// The label text is replaced with the localized format filled with AutoTimes. AutoPlay 1 gives
    /// the larger selected style, 0 the smaller off style, and any other value leaves the sprite as
    /// it is.
    /// </summary>
    void InitGameObjectAuto()
    {
        UISlicedSprite spriteBackGround = _goAuto.transform.Find("sprite_Background").GetComponent<UISlicedSprite>();

        _labelAutos.text = string.Format(GMethod.getLocalizeString("40140"), cs_main.getInstance.getCsBingo.AutoTimes);

        if (cs_main.getInstance.getCsBingo.AutoPlay == 1)
        {
            spriteBackGround.gameObject.transform.localPosition = Vector3.up * -2;
            _labelAutos.gameObject.transform.localPosition = Vector3.up * -10;
            _labelAutos.effectColor = new Color32(26, 214, 107, 255);
            spriteBackGround.spriteName = "button_auto_selected";
            spriteBackGround.width = 520;
            spriteBackGround.height = 120;
        }
        else if (cs_main.getInstance.getCsBingo.AutoPlay == 0)
        {
            spriteBackGround.gameObject.transform.localPosition = Vector3.up * -5;
            _labelAutos.gameObject.transform.localPosition = Vector3.up * -8;
            _labelAutos.effectColor = new Color32(255, 115, 48, 255);
            spriteBackGround.spriteName = "button_auto_off";
            spriteBackGround.width = 460;
            spriteBackGround.height = 80;
        }
    }

    void InitBingoNumber()
    {

        // The integer overload excludes the upper bound, so the number is between 1 and 75.
        int newBingoIndex = UnityEngine.Random.Range(1, 76);

        //設置背景
        UISprite ss = _goBingoNumber .transform.Find("sprite_Background").GetComponent<UISprite>();
        ss.spriteName = cs_main.getInstance.getCsBingo.GetBingoNumberBackGround(newBingoIndex);

        //拆解號碼
        int intTen = newBingoIndex / 10;
        int intDigit = newBingoIndex % 10;


        //設置數字
        if (intTen < 1)
        {
            _goBingoNumber.transform.Find("sprite_tens").gameObject.SetActive(false);
            _goBingoNumber.transform.Find("sprite_digits").localPosition = Vector3.zero;
            _goBingoNumber.transform.Find("sprite_digits").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", intDigit);
        }
        else
        {
            _goBingoNumber.transform.Find("sprite_tens").gameObject.SetActive(true);
            _goBingoNumber.transform.Find("sprite_digits").localPosition = new Vector3(16, 0, 0);
            _goBingoNumber.transform.Find("sprite_tens").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", intTen);
            _goBingoNumber.transform.Find("sprite_digits").GetComponent<UISprite>().spriteName = string.Format("number_0{0}", intDigit);
        }


    }

    /// <summary>
    /// Starts the loop: it picks a new number and runs hop 0 with a delayed squash, then chains
    /// into BingoNumberJump. The index is advanced after the tweens are queued, so the callback
    /// reads the next hop.
    /// </summary>
    void BingoNumberMove()
    {
        InitBingoNumber();
        
        _goBingoNumber.SetActive(true);
        Vector3[] wayPointBingoNumber = new Vector3[]
        {
            _startPoint[index],
            _midPoint[index],
            _endPoint[index]
        };

        TweenParms tParmsOriginPoint = new TweenParms();
        tParmsOriginPoint.Prop("localPosition", new PlugVector3Path(wayPointBingoNumber, PathType.Curved));

        tParmsOriginPoint.OnComplete(BingoNumberJump);

        HOTween.To(_goBingoNumber.transform, _spendTime[index], tParmsOriginPoint);


        TweenParms tParmsNumberScale = new TweenParms();
        tParmsNumberScale.Prop("localScale", new Vector3(1.0f, 0.8f, 1.0f));
        tParmsNumberScale.Delay(_delayTime[index]);
        index++;
        HOTween.To(_goBingoNumber.transform, 0.1f, tParmsNumberScale);

    }

    /// <summary>
    /// Each hop first restores full scale, then squashes again before landing. Hops 1 and 2 chain
    /// to themselves, and hop 3 (index + 1 == 4) hands off to BingoMoveOut.
    /// </summary>
    void BingoNumberJump()
    {
        Vector3[] wayPointBingoNumber = new Vector3[]
        {
            _startPoint[index],
            _midPoint[index],
            _endPoint[index]
        };

        TweenParms tParmsOriginPoint = new TweenParms();
        tParmsOriginPoint.Prop("localPosition", new PlugVector3Path(wayPointBingoNumber, PathType.Curved));
        tParmsOriginPoint.Ease(EaseType.Linear);
        if (index + 1 < 4)
        {
            tParmsOriginPoint.OnComplete(BingoNumberJump);
        }
        else
        {
            tParmsOriginPoint.OnComplete(BingoMoveOut);
        }
        HOTween.To(_goBingoNumber.transform, _spendTime[index], tParmsOriginPoint);

        TweenParms tParmsNumberScale1 = new TweenParms();
        tParmsNumberScale1.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));
        HOTween.To(_goBingoNumber.transform, 0.1f, tParmsNumberScale1);

        TweenParms tParmsNumberScale = new TweenParms();
        tParmsNumberScale.Prop("localScale", new Vector3(1.0f, 0.8f, 1.0f));
        tParmsNumberScale.Delay(_delayTime[index]);
        index++;
        HOTween.To(_goBingoNumber.transform, 0.1f, tParmsNumberScale);


    }

    /// <summary>
    /// 將停在第一個機率數字的數字揮出去
    /// </summary>
    void BingoMoveOut()
    {
        // Slides the ball off to the right over one second at constant speed, then resets it for
        // the next loop.
        TweenParms tparmOrigin = new TweenParms();
        tparmOrigin.Prop("localPosition", new Vector3(600, -200, 0));
        tparmOrigin.Ease(EaseType.Linear);
        tparmOrigin.OnComplete(BingoNumberReset);
        HOTween.To(_goBingoNumber.transform, 1, tparmOrigin);

        TweenParms tParmsNumberScale = new TweenParms();
        tParmsNumberScale.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));
        HOTween.To(_goBingoNumber.transform, 0.1f, tParmsNumberScale);
    }

    /// <summary>
    /// 停在一旁，大降0.1秒之後，關閭小數字，返回第一個點，
    /// 小數字出現，然後開始等待
    /// </summary>
    void BingoNumberReset()
    {
        _goBingoNumber.SetActive(false);
        index = 0;
        TweenParms tparmOrigin = new TweenParms();
        tparmOrigin.Prop("localPosition", new Vector3(-550, -200, 0));
        tparmOrigin.OnComplete(BingoNumberMove);
        HOTween.To(_goBingoNumber.transform, 0.1f, tparmOrigin);
    }

    void BingoNumberResetandQuit()
    {
        // With no arguments these calls pause and kill all HOTween tweens, not only this ball's,
        // which stops the chained callbacks from restarting the loop.
        HOTween.Pause();
        HOTween.Kill();
        _goBingoNumber.SetActive(false);
        index = 0;
        // Puts the ball back at hop 0's start point so the next BingoNumberMove begins from a
        // consistent position.
        _goBingoNumber.transform.localPosition = new Vector3(-550, -200, 0);
    }
}
